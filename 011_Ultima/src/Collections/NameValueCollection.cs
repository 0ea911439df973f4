/*
 * A string-keyed dictionary of arbitrary objects that writes each entry as its own named value in
 * SerializationInfo and rebuilds itself from those values. GetValue reads an entry back as a
 * requested type, converting it when needed. Equality compares the contents of two collections.
 * The nested Serialized class holds the collection as a byte array, and implicit conversions move
 * between the two forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ultima.Collections {
    [Serializable]
    public class NameValueCollection :
        Dictionary<string, object> {

        public NameValueCollection()
            : base() {
        }

        /// <summary>
        /// Copies every name/value pair from info into the dictionary. This matches the flat
        /// one-value-per-key layout that GetObjectData writes.
        /// </summary>
        public NameValueCollection(SerializationInfo info, StreamingContext context)
            : base() {
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext()) {
                var entry = enumerator.Current;
                base[entry.Name] = entry.Value;
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {

            foreach (var element in this) {
                info.AddValue(element.Key, element.Value);
            }
        }

        /// <summary>
        /// A missing key gives defaultValue. A null or directly assignable value is cast as it is.
        /// An IDList target parses the value's string form. Any other value goes through
        /// Convert.ChangeType, so a stored "5" read as int returns 5.
        /// </summary>
        public T GetValue<T>(string name, T defaultValue = default(T)) {
            object storedValue;
            if (!TryGetValue(name, out storedValue)) {
                return defaultValue;
            }
            if (storedValue == null || typeof(T).IsAssignableFrom(storedValue.GetType())) {
                return (T)storedValue;
            }
            if(typeof(T) == typeof(IDList)) {
                if(storedValue == null || storedValue is IDList) {
                    return (T)storedValue;
                }
                return (T)(object)IDList.Parse(storedValue.ToString(), true);
            }
            return (T)Convert.ChangeType(storedValue, typeof(T));
        }

        #region 重写

        /// <summary>
        /// A null left operand is equal only to a null right operand. Otherwise the result comes
        /// from Equals.
        /// </summary>
        public static bool operator ==(NameValueCollection left, NameValueCollection right) {
            if (ReferenceEquals(left, null)) {
                return ReferenceEquals(right, null);
            }
            return left.Equals(right);
        }

        public static bool operator !=(NameValueCollection left, NameValueCollection right) {
            if (ReferenceEquals(left, null)) {
                return !ReferenceEquals(right, null);
            }
            return !left.Equals(right);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Matching references succeed at once. Otherwise the collections must have equal counts
        /// and every key of other must exist here. Together these guarantee identical key sets.
        /// Values compare with Equals, and null matches only null.
        /// </summary>
        public override bool Equals(object obj) {
            if (base.Equals(obj)) {
                return true;
            }
            var other = obj as NameValueCollection;
            if (other == null) {
                return false;
            }
            if (other.Count != Count) {
                return false;
            }
            // Select is lazy, so the loop below stops evaluating keys at the first mismatch.
            var equalityList = other.Keys.Select(k => {
                if (!ContainsKey(k)) {
                    return false;
                }
                var thisV = this[k];
                var otherV = other[k];
                if (thisV == null) {
                    return otherV == null;
                } else {
                    return thisV.Equals(otherV);
                }
            });
            foreach (var equal in equalityList) {
                if (!equal) {
                    return false;
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Serializes the collection through FormatServices into a byte array.
        /// </summary>
        public static implicit operator Serialized(NameValueCollection collection) {
            return new Serialized(collection);
        }

        #region 序列化包装
        [Serializable]
        public class Serialized {
            public Serialized(byte[] data = null) {
                Data = data;
            }

            public Serialized(NameValueCollection data) {
                Data = Toolbox.FormatServices.Serialize(data);
            }

            private byte[] mc_data;
            public byte[] Data {
                get {
                    return mc_data;
                }
                private set {
                    mc_data = value;
                }
            }

            /// <summary>
            /// A null wrapper, null data or an empty array yields a new empty collection instead of
            /// being deserialized.
            /// </summary>
            public static implicit operator NameValueCollection(Serialized serialized) {
                if (serialized == null || serialized.Data == null || serialized.Data.Length == 0) {
                    return new NameValueCollection();
                }
                return Toolbox.FormatServices.Deserialize<NameValueCollection>(serialized.Data);
            }

        }
        #endregion
    }

}
