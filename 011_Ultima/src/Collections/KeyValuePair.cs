/*
 * Builds KeyValuePair values with inferred type arguments. It makes either one pair or a lazy
 * sequence of pairs from a first key and value followed by alternating keys and values in an
 * object array.
 */
using System.Collections.Generic;

namespace Ultima.Collections
{
    public static class KeyValuePair
    {
        public static KeyValuePair<TKey, TValue> Create<TKey, TValue>(TKey key, TValue value)
        {
            return new KeyValuePair<TKey, TValue>(key, value);
        }

        public static IEnumerable<KeyValuePair<TKey, TValue>> CreateMany<TKey, TValue>(
            TKey key,
            TValue value,
            params object[] others)
        {
            // The first pair is always yielded, even when others is null or empty.
            yield return new KeyValuePair<TKey, TValue>(key, value);
            if (others != null)
            {
                var enumerator = others.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // Each item is cast to TKey or TValue when enumeration reaches it, so a wrong
                    // type throws InvalidCastException only at that point.
                    key = (TKey)enumerator.Current;
                    if (!enumerator.MoveNext())
                    {
                        // An odd count in others leaves a trailing key, which is paired with
                        // default(TValue): ("a", 1, "b", 2, "c") yields a:1, b:2, c:0.
                        yield return new KeyValuePair<TKey, TValue>(key, default(TValue));
                        break;
                    }

                    value = (TValue)enumerator.Current;
                    yield return new KeyValuePair<TKey, TValue>(key, value);
                }
            }
        }
    }
}
