using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Reflection;
using Ultima.Collections;
using Ultima.Serialization;
using Ultima.Properties;

namespace Ultima.Collections
{
    [Serializable]
    public class SettingCollection : DynamicObject, ISerializable, IUltimaSerializable
    {
        #region Private fields
        private Dictionary<String, Object> data = new Dictionary<String, Object>();
        private static readonly Type[] AllowedTypes = new Type[] {
            typeof(Boolean), typeof(Byte), typeof(SByte), typeof(Char),
            typeof(Decimal), typeof(Double), typeof(Single), typeof(Int32),
            typeof(UInt32), typeof(Int64), typeof(UInt64), typeof(Int16),
            typeof(UInt16), typeof(String), typeof(Enum), typeof(DateTime),
            typeof(TimeSpan), typeof(Guid), typeof(Point), typeof(Size), typeof(Rectangle), typeof(IDList),
            typeof(SettingCollection)
        };
        #endregion

        #region Public property Count

        /// <summary>Gets the number of items contained in the collection.</summary>
        /// <value> The number of items contained in the collection. </value>
        public int Count { get { return this.data.Count; } }
        #endregion

        /// <summary> Default constructor. </summary>
        public SettingCollection() { }

        /// <summary> Deserialization constructor </summary>
        /// <param name="info"> Info for serializing. </param>
        /// <param name="context"> Context for streaming. </param>
        public SettingCollection(SerializationInfo info, StreamingContext context) 
        {
            info.Load(this);
        }

        /// <summary> Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with the data needed to serialize the target object. </summary>
        /// <param name="info"> The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data. </param>
        /// <param name="context"> The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"></see>) for this serialization. </param>
        public void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
            info.Save(this);
        }

        public void Serialize(BinaryWriter bw, UltimaSerializationContext context)
        {
            // Layout is the entry count as a 7-bit encoded int, then each key followed by its
            // value. Deserialize reads in the same order.
            bw.Write7BitEncodedInt(this.Count);
            foreach (var kvp in  this.data)
            {
                bw.Write(kvp.Key);
                bw.Write(kvp.Value, context);
            }
        }

        public void Deserialize(BinaryReader br, UltimaSerializationContext context)
        {
            var length = br.Read7BitEncodedInt();
            // Replaces all existing entries. Values read here are not passed through type
            // validation.
            this.data = new Dictionary<string, object>();
            for (var i = 0; i < length; i++)
            {
                var key = br.ReadString();
                // A repeated key keeps the last value read.
                this.data[key] = br.Read(context);
            }
        }
       
        /// <summary> Removes all items from the collection. </summary>
        public void Clear() { this.data.Clear(); }

        /// <summary>
        /// Use this method to retrieve a setting
        /// </summary>
        public object this[string name]
        {
            get 
            {
                object result = null;
                this.data.TryGetValue(name, out result);
                return result;
            }
            set 
            {
                // Null is accepted. Enum values need the IsEnum check, because GetType returns the
                // concrete enum type, never Enum.
                ValidateType(value);
                // An anonymous object is stored as a nested collection with one entry per
                // property.
                if (value != null && this.IsAnonymousType(value.GetType()))
                {
                    value = this.ParseAnonymousType(value);
                }

                this.data[name] = value;
            }
        }

        /// <summary>
        /// Tries to return a value as the specified type T.  If the name is not
        /// present then defaultValue is returned.
        /// </summary>
        public T GetValue<T>(string name, T defaultValue = default(T))
        {
            this.ValidateType<T>();
            object result;
            // Only an absent key yields the default. A key explicitly set to null is present.
            if (!this.data.TryGetValue(name, out result))
            {
                return defaultValue;
            }
            // A stored value already of type T is returned as it is. Anything else must be
            // converted below.
            if (result == null || typeof(T).IsAssignableFrom(result.GetType()))
            {
                return (T)result;
            }
            // An IDList stored in another form, such as text, is parsed from its string form.
            if (typeof(T) == typeof(IDList))
            {
                return result == null || result is IDList 
                    ? (T)result 
                    : (T)(object)IDList.Parse(result.ToString(), true);
            }
            // An enum is produced from its stored integral value.
            if (typeof(T).IsEnum)
            {
                return (T)Enum.ToObject(typeof(T), result);
            }
            // Converts between simple types, e.g. a stored Int32 5 read as Int64 gives 5L. An
            // unconvertible value throws.
            return (T)Convert.ChangeType(result, typeof(T));
        }

        /// <summary>
        /// Simple hashing.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Simple equality by values
        /// </summary>
        public override bool Equals(object obj)
        {
            if(base.Equals(obj))
            {
                return true;
            }
            var other = obj as SettingCollection;
            if(other == null)
            {
                return false;
            }
            // With equal counts and every key of the other present here, both key sets are equal.
            if(other.Count != this.Count)
            {
                return false;
            }
            var badKeys =
                from k in other.data.Keys
                where
                    this.data.ContainsKey(k) == false ||
                    !(this[k] != null ? this[k].Equals(other[k]) : other[k] == null)
                select k;
            // The query is lazy, so the loop stops at the first mismatching key.
            foreach (var k in badKeys)
            {
                return false;
            }
            return true;
        }

        #region Private methods
        private void ValidateType<T>()
        {
            // Validation runs before the lookup, so an unsupported T throws even when the key is
            // absent and the default would otherwise be returned.
            if (AllowedTypes.Contains(typeof(T))
                || typeof(T).IsEnum
                || this.IsAnonymousType(typeof(T)))
            {
                return;
            }
            throw new InvalidOperationException(Strings.SettingCollection.InvalidOperation);
        }

        private void ValidateType(object value)
        {
            if (value == null
                || AllowedTypes.Contains(value.GetType())
                || value.GetType().IsEnum
                || this.IsAnonymousType(value.GetType()))
            {
                return;
            }
            throw new InvalidOperationException(Strings.SettingCollection.InvalidOperation);
        }

        /// <summary>
        /// Attempts to get a member from the collection
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this[binder.Name];
            // Every int read through a dynamic member is wrapped, so it can be assigned straight
            // to an enum variable. Code that needs a plain int must convert it explicitly, for
            // example with a cast.
            if (result is int)
            {
                result = new EnumAutoConvertor((int)result);
            }
            // Always reports success, so a missing name reads as null rather than raising a binder
            // error.
            return true;
        }
        /// <summary>
        /// Attempts to set a member in the collection
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this[binder.Name] = value;
            return true;
        }

        private bool IsAnonymousType(Type type)
        {
            // Anonymous types are recognised by being generic and compiler-generated and by having
            // "anon" in their name.
            return type != null 
                && type.IsGenericType 
                && type.IsDefined(typeof(CompilerGeneratedAttribute), false) 
                && type.Name.ToLower().Contains("anon");
        }

        private SettingCollection ParseAnonymousType(object value)
        {
            var result = new SettingCollection();
            var properties = value.GetType().GetProperties();
            foreach (var property in properties)
            {
                var propertyValue = property.GetValue(value, null);
                // Goes through the indexer, so every property value is validated, and a nested
                // anonymous object becomes a nested collection too.
                result[property.Name] = propertyValue;
            }
            return result;
        }
        #endregion

        #region Conversions
        /// <summary>
        /// Makes it easy to serialize/deserialize a settings collection.
        /// </summary>
        public static implicit operator Serialized(SettingCollection collection)
        {
            // The bytes are taken at conversion time, so later changes to the collection are not
            // reflected.
            return new Serialized(collection);
        }

        /// <summary>
        /// Represents a serialized version of SettingCollection
        /// </summary>
        [Serializable]
        public class Serialized
        {
            /// <summary>
            /// Construct from serialized data (as byte[])
            /// </summary>
            public Serialized(Byte[] data = null)
            {
                this.Data = data;
            }
            /// <summary>
            ///  Construct from a SettingCollection
            /// </summary>
            public Serialized(SettingCollection settings)
                : this(Ultima.Toolbox.FormatServices.ToByteArray<SettingCollection>(settings))
            {
            }
            /// <summary>
            /// The byte array that holds the serialized data.
            /// </summary>
            public Byte[] Data { get; private set; }
            /// <summary>
            /// Convert a serialized setting collection (as byte[]) back into a 
            /// SettingCollection
            /// </summary>
            public static implicit operator SettingCollection(Serialized serialized)
            {
                // Null or empty data gives an empty collection rather than an error.
                if(serialized == null || serialized.Data == null || serialized.Data.Length == 0)
                {
                    return new SettingCollection();
                }
                var result = Ultima.Toolbox.FormatServices.Deserialize<SettingCollection>(serialized.Data);
                return result ?? new SettingCollection();
            }
        }

        private class EnumAutoConvertor : DynamicObject
        {
            private int Value { get; set; }
            public EnumAutoConvertor(int value)
            {
                this.Value = value;
            }
            public override bool TryConvert(ConvertBinder binder, out object result)
            {
                // Covers int itself and any type an int can be assigned to, such as object.
                if(binder.ReturnType.IsAssignableFrom(typeof(int)))
                {
                    result = this.Value;
                    return true;
                }
                if(binder.ReturnType.IsEnum)
                {
                    var values = Enum.GetValues(binder.ReturnType).OfType<Object>().ToArray();
                    // Matches the enum member with the same integer value, e.g. 2 against { A = 1,
                    // B = 2 } gives B. A value with no defined member yields null.
                    result = (from value in values where Convert.ToInt32(value) == this.Value select value).FirstOrDefault();
                    // Returning false when nothing matches makes the runtime report a failed
                    // conversion instead of producing null.
                    return result != null;
                }
                result = null;
                return false;
            }
        }
        #endregion
    }
}
