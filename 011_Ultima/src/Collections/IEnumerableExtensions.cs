/*
 * Adds LINQ-style helpers to any sequence. The ForEach forms run an action on each item,
 * optionally filtered by a predicate and optionally given a running index. Unlike the lazy LINQ
 * operators, they enumerate immediately and return nothing. EmptyIfNull and WhereIf cover null
 * sequences and filters that apply only when a flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ultima.Toolbox;

namespace Ultima.Collections
{
    public static class IEnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> list, Action<T> action)
        {
            // Guard.NotNull checks the arguments before any item is visited, so a bad argument
            // fails before any action runs.
            Guard.NotNull(() => list, list);
            Guard.NotNull(() => action, action);

            foreach (T item in list)
                action(item);
        }

        public static void ForEach<T>(this IEnumerable<T> list, Action<T, int> action)
        {
            Guard.NotNull(() => list, list);
            Guard.NotNull(() => action, action);

            // The index starts at 0 and rises by one per item, in enumeration order.
            int i = 0;
            foreach (T item in list)
                action(item, i++);
        }

        public static void ForEach<T>(this IEnumerable<T> list, Func<T, bool> predicate, Action<T> action)
        {
            Guard.NotNull(() => list, list);
            Guard.NotNull(() => predicate, predicate);
            Guard.NotNull(() => action, action);

            foreach (T item in list.Where(predicate))
                action(item);
        }

        public static void ForEach<T>(this IEnumerable<T> list, Func<T, bool> predicate, Action<T, int> action)
        {
            Guard.NotNull(() => list, list);
            Guard.NotNull(() => predicate, predicate);
            Guard.NotNull(() => action, action);

            // The index counts only items that pass the predicate: for {5, 6, 7} with an odd-only
            // filter, 5 gets 0 and 7 gets 1.
            int i = 0;
            foreach (T item in list.Where(predicate))
                action(item, i++);
        }

        /// <summary>
        /// Lets callers enumerate a possibly null sequence without a null check.
        /// </summary>
        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }

        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition,
            Func<T, bool> predicate)
        {
            // When condition is false, the source is returned as is, with no filtering cost, and a
            // null source passes through. When condition is true, the source is filtered lazily.
            return condition ? source.Where(predicate) : source;
        }

        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition,
            Func<T, int, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }
    }
}
