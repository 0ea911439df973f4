/*
 * Stores a set of 64-bit IDs that can be built from arrays, sequences, nullable values or
 * delimited text. The + and - operators always return a new clone and leave both operands
 * untouched. There are two persistence paths: the ISerializable constructor and GetObjectData hand
 * the whole set to the SerializationInfo Load and Save helpers, while Serialize and Deserialize
 * write and read a 7-bit-encoded count followed by each value. Equality is by content, and
 * ToString emits comma-separated text that Parse reads back. The extension class turns sequences
 * of ints, longs or their nullable forms into a set, dropping nulls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Ultima.Serialization;

namespace Ultima.Collections
{
    [Serializable]
    public partial class IDList : HashSet<long>, ISerializable, IUltimaSerializable
    {
        /// <summary>
        /// Token separators for Parse. Because '.' is among them, "1.5" yields the two IDs 1 and 5
        /// rather than a failure. '-' is not among them, so "-3" stays a single negative ID.
        /// </summary>
        public static readonly char[] Delimiters = ",;. \t\r\n\u000B".ToCharArray();

        public IDList()
        {
        }

        /// <summary>
        /// A null array yields an empty set, and duplicates in values collapse to one entry, as in
        /// any HashSet.
        /// </summary>
        public IDList(params long[] values)
            : base(values ?? new long[0])
        {
        }

        public IDList(IEnumerable<long> values)
            : base(values ?? new long[0])
        {
        }

        /// <summary>
        /// The runtime formatter calls this constructor; the set starts empty and is filled from
        /// info.
        /// </summary>
        public IDList(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
        {
            info.Load(this);
        }

        void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
        {
            info.Save(this);
        }

        public void Serialize(System.IO.BinaryWriter writer, UltimaSerializationContext context)
        {
            // The count goes first so Deserialize knows how many values follow. The values then go
            // out in HashSet enumeration order, which Deserialize does not depend on.
            UltimaSerializer.Write7BitEncodedInt(writer, Count);
            this.ForEach(value => UltimaSerializer.Write7BitEncodedLong(writer, value));
        }

        public void Deserialize(System.IO.BinaryReader reader, UltimaSerializationContext context)
        {
            // Reads exactly as many values as Serialize wrote. Add merges into existing contents,
            // so calling this on a non-empty list yields the union with what was stored.
            int count = UltimaSerializer.Read7BitEncodedInt(reader);
            for(int i = 0; i < count; i++)
            {
                Add(UltimaSerializer.Read7BitEncodedLong(reader));
            }
        }

        /// <summary>
        /// Returns an empty set for null or blank text. With ignoreErrors true, unparsable tokens
        /// are skipped, so "1, 2;x" gives {1, 2}; with false, the same input throws FormatException
        /// on "x".
        /// </summary>
        public static IDList Parse(string list, bool ignoreErrors = true)
        {
            if (string.IsNullOrWhiteSpace(list))
                return new IDList();

            // remove whitespaces and empty tokens
            var args = list.Split(Delimiters, StringSplitOptions.RemoveEmptyEntries).Where(s => !string.IsNullOrWhiteSpace(s));

            // convert strings into longs and prepend a boolean indicating successfull conversions
            var convert = args.Select(s =>
                {
                    long n = 0;
                    bool success = long.TryParse(s, out n);
                    // The query is lazy, so this throw happens only when the IDList constructor
                    // below enumerates values, not while the query is built.
                    if (!success && !ignoreErrors)
                        throw new FormatException();
                    return new { Valid = success, Value = n};
                });

            // filter out failed conversions
            var values = convert.Where(pi => pi.Valid).Select(pi => pi.Value);
            
            // return a new IDList result
            return new IDList(values);
        }

        /// <summary>
        /// Treats null and a zero-count set alike, so callers need no separate null check.
        /// </summary>
        public static bool IsNullOrEmpty(IDList list)
        {
            return list == null || list.IsEmpty;
        }

        /// <summary>
        /// Either argument being null gives false. Otherwise Any stops at the first common ID, so
        /// list1 is scanned only until a match is found.
        /// </summary>
        public static bool HasIntersections(IEnumerable<long> list1, IEnumerable<long> list2)
        {
            // return false (basically) for empty or null arguments
            if (list1 == null || list2 == null)
                return false;

            // otherwise return true if there are any matches
            return list1.Intersect(list2).Any();
        }

        public bool IsEmpty
        {
            get { return Count == 0; }
        }

        /// <summary>
        /// Copies the IDs into a new set; the operators build on this so their left operand is
        /// never changed.
        /// </summary>
        public IDList Clone()
        {
            return new IDList(this);
        }

        #region Operators

        /// <summary>
        /// Left must be non-null because Clone is called on it. A null right makes UnionWith throw
        /// ArgumentNullException, unlike the array overloads, which accept null.
        /// </summary>
        public static IDList operator +(IDList left, IDList right)
        {
            var result = left.Clone();
            result.UnionWith(right);
            return result;
        }

        public static IDList operator +(IDList left, long[] right)
        {
            var result = left.Clone();
            // A null or empty array leaves the clone unchanged, so the result equals left.
            if(right != null && right.Length > 0)
                right.ForEach(id => result.Add(id));
            return result;
        }

        public static IDList operator +(IDList left, int[] right)
        {
            var result = left.Clone();
            if (right != null && right.Length > 0)
                right.ForEach(id => result.Add(id));
            return result;
        }

        public static IDList operator +(IDList left, long right)
        {
            var result = left.Clone();
            result.Add(right);
            return result;
        }

        public static IDList operator +(IDList left, int right)
        {
            var result = left.Clone();
            result.Add(right);
            return result;
        }

        /// <summary>
        /// Removes every ID in right and ignores IDs that are absent from left; for example,
        /// {1,2,3} - {2,4} gives {1,3}.
        /// </summary>
        public static IDList operator -(IDList left, IDList right)
        {
            var result = left.Clone();
            result.ExceptWith(right);
            return result;
        }

        public static IDList operator -(IDList left, long[] right)
        {
            var result = left.Clone();
            if (right != null && right.Length > 0)
                right.ForEach(id => result.Remove(id));
            return result;
        }

        public static IDList operator -(IDList left, int[] right)
        {
            var result = left.Clone();
            if (right != null && right.Length > 0)
                right.ForEach(id => result.Remove(id));
            return result;
        }

        public static IDList operator -(IDList left, long right)
        {
            var result = left.Clone();
            result.Remove(right);
            return result;
        }

        public static IDList operator -(IDList left, int right)
        {
            var result = left.Clone();
            result.Remove(right);
            return result;
        }

        public static implicit operator IDList(long value) 
        {
            return new IDList(value);
        }

        /// <summary>
        /// A null nullable converts to an empty set rather than to null, so the result can always
        /// be used.
        /// </summary>
        public static implicit operator IDList(long? value) 
        {
            if (value == null)
                return new IDList();
            return new IDList(value.Value);
        }

        /// <summary>
        /// A null array reaches the params constructor as null and becomes an empty set.
        /// </summary>
        public static implicit operator IDList(long[] value)
        {
            return new IDList(value);
        }

        public static implicit operator IDList(int value)
        {
            return new IDList(value);
        }

        public static implicit operator IDList(int? value)
        {
            if (value == null)
                return new IDList();
            return new IDList(value.Value);
        }

        /// <summary>
        /// EmptyIfNull turns a null array into an empty set, matching the long[] conversion, and
        /// each int widens to long.
        /// </summary>
        public static implicit operator IDList(int[] value)
        {
            return new IDList(value.EmptyIfNull().Select(v => (long)v));
        }

        /// <summary>
        /// Two nulls are equal, and null never equals a set; otherwise Equals compares contents.
        /// </summary>
        public static bool operator ==(IDList left, IDList right)
        {
            if (object.ReferenceEquals(left, null))
                return object.ReferenceEquals(right, null);

            return left.Equals(right);
        }

        public static bool operator !=(IDList left, IDList right)
        {
            if (object.ReferenceEquals(left, null))
                return !object.ReferenceEquals(right, null);

            return !left.Equals(right);
        }

        #endregion // Operators

        /// <summary>
        /// Sums each ID truncated to int, so the result depends only on the contents and not on
        /// enumeration order, which keeps equal sets on equal hashes. For example, {1, 2} gives
        /// 439041101 + 1 + 2 = 439041104.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 439041101;
            this.ForEach(id => hashCode += (int)id);
            return hashCode;
        }

        /// <summary>
        /// The same reference short-circuits to true. Otherwise equal counts and SetEquals must
        /// both hold, so {1,2} equals {2,1} but not {1,2,3}.
        /// </summary>
        public override bool Equals(object obj)
        {
            IDList other = obj as IDList;
            if (other == null)
                return false;

            if(base.Equals(obj))
                return true;

            return (this.Count == other.Count) && this.SetEquals(other);
        }

        public override string ToString()
        {
            // Order follows HashSet enumeration, so equal sets may print differently; the
            // comma-separated output parses back through Parse.
            return string.Join(",", this.Select(c => c.ToString()).ToArray());
        }
    }

    /// <summary>
    /// Conversions from sequences to IDList. The int forms widen each value, and the nullable forms
    /// drop entries without a value.
    /// </summary>
    public static class IDListRelatedExtensions
    {
        public static IDList ToIDList(this IEnumerable<long> enumerable)
        {
            return new IDList(enumerable);
        }

        public static IDList ToIDList(this IEnumerable<int> enumerable)
        {
            return new IDList(enumerable.Select(n => (long)n));
        }

        /// <summary>
        /// For example, {1, null, 3} gives {1, 3}.
        /// </summary>
        public static IDList ToIDList(this IEnumerable<long?> enumerable)
        {
            return new IDList(enumerable.Where(n => n.HasValue).Select(n => n.Value));
        }

        public static IDList ToIDList(this IEnumerable<int?> enumerable)
        {
            return new IDList(enumerable.Where(n => n.HasValue).Select(n => (long)n.Value));
        }

        private static IDList ToIDList(this IEnumerable<Ultima.EditableObjects.IBusinessObject> enumerable)
        {
            return ToIDList(enumerable.Select(r => r.ID));
        }

        /// <summary>
        /// The selector overloads project each element and pass the result to the matching
        /// non-generic conversion above, so null results from the nullable selectors are dropped
        /// the same way.
        /// </summary>
        public static IDList ToIDList<T>(this IEnumerable<T> enumerable, Func<T, long> selector)
        {
            return ToIDList(enumerable.Select(selector));
        }

        public static IDList ToIDList<T>(this IEnumerable<T> enumerable, Func<T, int> selector)
        {
            return ToIDList(enumerable.Select(selector));
        }

        public static IDList ToIDList<T>(this IEnumerable<T> enumerable, Func<T, long?> selector)
        {
            return ToIDList(enumerable.Select(selector));
        }

        public static IDList ToIDList<T>(this IEnumerable<T> enumerable, Func<T, int?> selector)
        {
            return ToIDList(enumerable.Select(selector));
        }
    }
}
