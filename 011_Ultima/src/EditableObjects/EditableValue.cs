using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Ultima.Toolbox;

namespace Ultima.EditableObjects
{
    /// <summary>
    /// Provides creation of <see cref="EditableValue{T}"/>
    /// </summary>
    public class EditableValue
    {
        /// <summary>
        /// Creates value.
        /// </summary>
        /// <typeparam name="T">Type of value to create</typeparam>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static EditableValue<T> Create<T>(T value)
        {
            // This lets the compiler infer T from the argument.
            return new EditableValue<T>(value);
        }
    }

    /// <summary>
    /// This is the special edit-able value. It tracks changes to it and can rollback to previous state.
    /// It is immutable <b>struct</b>, full copy is created when object is copied in memory.
    /// </summary>
    /// <typeparam name="T">Type of tracked value</typeparam>
    [Serializable]
    public struct EditableValue<T> : 
        ISerializable,
        ICloneable,
        IRevertibleChangeTracking,
        IEditableObject,
        IEquatable<EditableValue<T>>
    {
        /// <summary>
        /// These suffixes follow an optional context prefix. Writer and reader must use the same
        /// names, so they must stay distinct and unchanged.
        /// </summary>
        private const string ChangedFlagKey = "!";
        private const string EditingFlagKey = "#";
        private const string CurrentValueKey = "$";
        private const string OriginalValueKey = "@";
        private const string RollbackValueKey = "%";

        private T originalValue;
        private T currentValue;
        private T rollbackValue;

        private bool editing;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableValue{T}"/> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        public EditableValue(T value)
        {
            // All three fields start equal, so a new value reports IsChanged false and holds no
            // pending edit.
            this.rollbackValue = this.currentValue = this.originalValue = value;
            this.editing = false;
        }

        /// <summary>
        /// Copy contructor as a struct.
        /// </summary>
        /// <param name="value"></param>
        public EditableValue(EditableValue<T> value)
        {
            // This is a field-by-field copy. For a reference type T, both copies point to the same
            // object.
            originalValue = value.originalValue;
            currentValue = value.currentValue;
            rollbackValue = value.rollbackValue;
            editing = value.editing;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableValue{T}"/> struct.
        /// This is serialization-aware constructor.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public EditableValue(SerializationInfo info, StreamingContext context)
        {
            // An int in StreamingContext.Context becomes a key prefix. This lets several values
            // share one SerializationInfo. Example: Context 3 gives "3$" for the current value.
            // Any other context formats null as empty, giving "$".
            var ctx = context.Context is int ? context.Context : null;
            var changed = info.GetBoolean(string.Format("{0}{1}", ctx, ChangedFlagKey));
            editing = info.GetBoolean(string.Format("{0}{1}", ctx, EditingFlagKey));

            currentValue = (T)info.GetValue(string.Format("{0}{1}", ctx, CurrentValueKey), typeof(T));
            // The original is written only when changed, so when it is absent it equals the
            // current value.
            originalValue = changed
                ? (T)info.GetValue(string.Format("{0}{1}", ctx, OriginalValueKey), typeof(T))
                : currentValue;

            // The rollback value is written only while editing. Otherwise it is rebuilt from the
            // current value.
            rollbackValue = editing
                ? (T)info.GetValue(string.Format("{0}{1}", ctx, RollbackValueKey), typeof(T))
                : currentValue;
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            var ctx = context.Context is int ? context.Context : null;
            // The flags written here tell the reader which optional keys follow, so they must
            // match the AddValue calls below.
            info.AddValue(string.Format("{0}{1}", ctx, ChangedFlagKey), this.IsChanged);
            info.AddValue(string.Format("{0}{1}", ctx, EditingFlagKey), editing);

            info.AddValue(string.Format("{0}{1}", ctx, CurrentValueKey), this.currentValue);
            if (this.IsChanged)
            {
                info.AddValue(string.Format("{0}{1}", ctx, OriginalValueKey), this.originalValue);
            }

            if (this.Editing)
            {
                info.AddValue(string.Format("{0}{1}", ctx, RollbackValueKey), this.rollbackValue);
            }
        }

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        object ICloneable.Clone()
        {
            return new EditableValue<T>(this);
        }

        #endregion

        #region Object override

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = 0x0BADFACE;
            hash ^= currentValue?.GetHashCode() ?? 0xDEAD;
            if (IsChanged)
            {
                // Original is mixed in only when changed, so an unchanged value hashes from
                // current alone. This stays consistent with Equals, because equal values have
                // equal IsChanged.
                hash ^= 455884110;
                hash ^= originalValue?.GetHashCode() ?? 0xFACE;
            }

            if (Editing)
            {
                // Rollback counts only while editing, matching Equals and serialization.
                hash ^= 1062100332;
                hash ^= rollbackValue?.GetHashCode() ?? 0xCAFE;
            }
            
            return hash;
        }

        #endregion

        #region Implementation of IEquatable<EditableValue<T>>

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(EditableValue<T> other)
        {
            // The method group binds to the static object.Equals(object, object), so T values are
            // boxed and compared through their own Equals.
            Func<object, object, bool> compare = Equals;
            // byte[] is compared element by element. Other arrays go through object.Equals per
            // element, so nested arrays are compared by reference.
            if (typeof(T) == typeof(byte[]))
            {
                compare = CompareByteArrays;
            }
            else if (typeof(T).IsArray)
            {
                compare = CompareArrays;
            }

            // Rollback is compared only while editing, because outside an edit it is not part of
            // the state.
            if (!compare(originalValue, other.originalValue)
                || !compare(currentValue, other.currentValue)
                || editing != other.editing
                || editing && !compare(rollbackValue, other.rollbackValue))
            {
                return false;
            }

            return true;
        }

        private static bool CompareByteArrays(object left, object right)
        {
            if (left == null)
            {
                return right == null;
            }

            // Left is non-null here, so this always returns false.
            if (right == null)
            {
                return left == null;
            }

            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            var leftBytes = (byte[])left;
            var rightBytes = (byte[])right;
            if (leftBytes.Length != rightBytes.Length)
            {
                return false;
            }

            for (int idx = 0; idx < leftBytes.Length; idx++)
            {
                if (leftBytes[idx] != rightBytes[idx])
                {
                    return false;
                }
            }

            return true;
        }

        private static bool CompareArrays(object left, object right)
        {
            if (left == null)
            {
                return right == null;
            }

            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            var leftArray = (Array)left;
            var rightArray = (Array)right;
            if (rightArray == null || leftArray.Length != rightArray.Length)
            {
                return false;
            }

            for (int idx = 0; idx < leftArray.Length; idx++)
            {
                // Elements are compared one level deep only.
                if (!object.Equals(leftArray.GetValue(idx), rightArray.GetValue(idx)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // special case 
            if (!(obj is EditableValue<T>))
            {
                return false;
            }

            var other = (EditableValue<T>)obj;
            return this.Equals(other);
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return this.Value?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Gets the tracked value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public T Value
        {
            get
            {
                return this.currentValue;
            }

            // Setting Value leaves originalValue alone, so IsChanged stays true until
            // AcceptChanges, RejectChanges or an assignment back to the original. Because this is
            // a struct, a setter or mutating method called on a copy changes only that copy.
            set
            {
                this.currentValue = value;
            }
        }

        /// <summary>
        /// Checks whether provided value is not equal withing this object.
        /// </summary>
        /// <param name="newValue">The value to check.</param>
        /// <returns><c>true</c> if values are not equal, otherwise <c>false</c>.</returns>
        public bool NotEqualsTo(T newValue)
        {
            // This uses T.Equals directly, not the array comparers. For arrays, IsChanged is
            // therefore reference-based: an equal but distinct array counts as changed.
            var current = this.currentValue;
            var result = false;
            // For a non-nullable value type T, this test is always false.
            if (current == null)
            {
                result = newValue != null;
            }
            else
            {
                result = !current.Equals(newValue);
            }

            return result;
        }

        #region Implementation of IRevertibleChangeTracking

        /// <summary>
        /// Rejects changes since the last call to <see cref="M:System.ComponentModel.IChangeTracking.AcceptChanges"/>.
        /// </summary>
        public void RejectChanges()
        {
            // This leaves edit mode and the rollback value untouched.
            this.currentValue = this.originalValue;
        }

        #endregion

        #region Implementation of IChangeTracking

        /// <summary>
        /// Resets the object’s state to unchanged by accepting the modifications.
        /// </summary>
        public void AcceptChanges()
        {
            // This does not end an edit in progress.
            this.originalValue = this.currentValue;
        }

        /// <summary>
        /// Gets a value indicating whether the object has been changed.
        /// </summary>
        /// <returns>
        /// true if the object's content has been changed; otherwise, false.
        /// </returns>
        public bool IsChanged
        {
            get
            {
                // Change is derived by comparison, not stored. Assigning the original value back
                // clears it.
                return this.NotEqualsTo(this.originalValue);
            }
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is in edit.
        /// </summary>
        /// <value>
        ///   <c>true</c> if editing; otherwise, <c>false</c>.
        /// </value>
        public bool Editing
        {
            get
            {
                return editing;
            }

            private set
            {
                editing = value;
            }
        }

        #region Implementation of IEditableObject

        /// <summary>
        /// Begins the edit.
        /// </summary>
        public void BeginEdit()
        {
            // Nested BeginEdit calls do nothing, so the rollback value is always taken from the
            // first call.
            if (!Editing)
            {
                Editing = true;
                this.rollbackValue = this.currentValue;
            }
        }

        /// <summary>
        /// Cancels the edit.
        /// </summary>
        public void CancelEdit()
        {
            if (Editing)
            {
                Editing = false;
                // This restores the value from BeginEdit. The original is untouched, so IsChanged
                // can still be true.
                this.currentValue = this.rollbackValue;
            }
        }

        /// <summary>
        /// Pushes changes to underlying object.
        /// </summary>
        public void EndEdit()
        {
            if (Editing)
            {
                Editing = false;
                // Rollback is aligned with current, so the finished edit leaves nothing to compare
                // or serialize.
                this.rollbackValue = this.currentValue;
            }
        }

        #endregion
    }
}
