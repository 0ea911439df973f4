/*
 * Represents one row of the KERNEL.TASK_EVENTS table as an editable, change-tracked record with
 * two values, an ID and a Name, each held in its own EditableValue. The typed setters,
 * RejectChanges and AcceptChanges raise PropertyChanging before a write and PropertyChanged after
 * it. The string indexer, IsPropertyChanged and the class descriptors reach the same two
 * properties through the shared name constants. Serialization, copying, equality and hashing all
 * work on the two EditableValue fields. StaticClassDescriptor and GetDescriptorByID each build the
 * same descriptor for ID 193 and are published under the composition contracts AllDescriptors and
 * DescriptorLocator.
 */
namespace Ultima.Metadata
{
    /// <summary>
    /// The business object class for the UltimaTaskEvent type.
    /// </summary>
    [global::System.Serializable]
    [global::System.Data.Linq.Mapping.Table(Name="KERNEL.TASK_EVENTS")]
    [Ultima.Localization.LocalizedDisplayName(typeof(global::Ultima.Metadata.UltimaTaskEvent), "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent")]
    public class UltimaTaskEvent : IDictionaryRecord, global::Ultima.EditableObjects.IBusinessObject, global::Ultima.EditableObjects.IEntity, global::System.Runtime.Serialization.ISerializable, global::System.ICloneable, global::System.ComponentModel.IRevertibleChangeTracking, global::System.ComponentModel.IChangeTracking, global::System.ComponentModel.IEditableObject, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, global::System.IEquatable<UltimaTaskEvent>
    {
        /// <summary>
        /// The two name constants are the one place the property names live: the event args below,
        /// the switch statements and the descriptor lists all use them. Changing a value here
        /// changes every lookup at once, and a caller still passing the old string to the indexer
        /// would then get ArgumentOutOfRangeException.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        /// <summary>
        /// Each event argument object is created once per type and shared by all instances, so the
        /// setters raise notifications without allocating anything.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(idPropertyName);
        private static global::System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(idPropertyName);
        private static global::System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(namePropertyName);
        private static global::System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(namePropertyName);
        /// <summary>
        /// A null property name is the System.ComponentModel convention for "all properties
        /// changed". RejectChanges and AcceptChanges use it because they touch every field at once.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(null);
        private static global::System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(null);
        /// <summary>
        /// Identity. Type: Long.
        /// </summary>
        [global::System.ComponentModel.Browsable(true)]
        [global::System.Data.Linq.Mapping.Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
        [Ultima.Localization.LocalizedDisplayName(typeof(global::Ultima.Metadata.UltimaTaskEvent), "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_ID")]
        public long ID
        {
            get
            {
                return this.idValue.Value;
            }

            set
            {
                // The write and both events happen only when NotEqualsTo reports a difference, so
                // assigning the current ID again raises nothing. The assignment sits between the
                // two calls, so PropertyChanging handlers still read the old value and
                // PropertyChanged handlers read the new one.
                if (this.idValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Name. Type: String.
        /// </summary>
        [global::System.Data.Linq.Mapping.Column(Name="NAME", CanBeNull=false)]
        [global::System.ComponentModel.Browsable(true)]
        [Ultima.Localization.LocalizedDisplayName(typeof(global::Ultima.Metadata.UltimaTaskEvent), "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_Name")]
        public string Name
        {
            get
            {
                return this.nameValue.Value;
            }

            set
            {
                // Same pattern as ID. A null string is passed straight to NotEqualsTo, which
                // decides whether it counts as a change.
                if (this.nameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    this.OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// These two fields hold all per-property state of the record. IsChanged, the edit methods,
        /// serialization, equality and hashing all work on them directly rather than through the
        /// public properties.
        /// </summary>
        private global::Ultima.EditableObjects.EditableValue<long> idValue;
        private global::Ultima.EditableObjects.EditableValue<string> nameValue;
        /// <summary>
        /// Tells if the ID property has been changed.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                // Reads the flag kept by the ID EditableValue. IsChanged combines it with the Name
                // flag.
                return this.idValue.IsChanged;
            }
        }

        /// <summary>
        /// Tells if the Name property has been changed.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        {
            get
            {
                return this.nameValue.IsChanged;
            }
        }

        /// <summary>
        /// Creates a new instance of the UltimaTaskEvent class.
        /// </summary>
        public UltimaTaskEvent()
            : base()
        {
            // Both fields are created here, so an instance built through this constructor or the
            // copy constructor has non-null values from the start.
            idValue = new global::Ultima.EditableObjects.EditableValue<long>();
            nameValue = new global::Ultima.EditableObjects.EditableValue<string>();
        }

        /// <summary>
        /// Creates a new instance of the UltimaTaskEvent class using another similar instance as source.
        /// </summary>
        /// <param name="other">The UltimaTaskEvent instance that is the source for the current instance.</param>
        public UltimaTaskEvent(UltimaTaskEvent other)
            : this()
        {
            // A null source is allowed and keeps the fresh values from the default constructor, so
            // new UltimaTaskEvent(null) behaves like new UltimaTaskEvent(). Only the two values
            // are copied, through EditableValue's copy constructor. The saved and initialized
            // flags keep their default of false on the copy.
            if (other != null)
            {
                idValue = new global::Ultima.EditableObjects.EditableValue<long>(other.idValue);
                nameValue = new global::Ultima.EditableObjects.EditableValue<string>(other.nameValue);
            }
        }

        /// <summary>
        /// Creates a new instance of the UltimaTaskEvent class using serialized data.
        /// </summary>
        /// <param name="info">The serialized data.</param>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected UltimaTaskEvent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Reads the two flags under the keys "S" and "I" that GetObjectData writes, then
            // rebuilds each value from the same SerializationInfo. The default constructor is not
            // chained, so the fields come only from the stream. The second StreamingContext
            // argument (0 for ID, 1 for Name) is handed to each EditableValue and must equal the
            // number GetObjectData uses for the same field.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            this.idValue = new global::Ultima.EditableObjects.EditableValue<long>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 0));
            this.nameValue = new global::Ultima.EditableObjects.EditableValue<string>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 1));
        }

        /// <summary>
        /// Mirrors the serialization constructor: the flags first, then each EditableValue with its
        /// own context number. A new property has to be added on both sides with a new, unused
        /// number, and the same number in both places.
        /// </summary>
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 1));
        }

        /// <summary>
        /// Creates a new instance of the UltimaTaskEvent class that is a copy of the current instance.
        /// </summary>
        /// <returns>A new instance of the UltimaTaskEvent class that is a copy of this instance.</returns>
        object global::System.ICloneable.Clone()
        {
            // Cloning goes through the copy constructor, so the clone follows the same rules: the
            // values are copied, but the flags and the link and dictionary stores are not.
            return new UltimaTaskEvent(this);
        }

        /// <summary>
        /// Undoes all change made to the object since the last AcceptChanges call.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Nothing is raised when neither field is changed. Otherwise one PropertyChanging and
            // one PropertyChanged, both with a null name, bracket the two rejections, so listeners
            // refresh every property once instead of once per field.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.nameValue.RejectChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accept changes made to the object. This resets the object state to unchanged.
        /// </summary>
        /// <remarks>
        /// In N-Tier programming this should be called when it can be assumed that the object
        /// state matches the database. If you want to reject any changes use RejectChanges instead.
        /// </remarks>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Uses the same bracketing as RejectChanges. Saved is not touched here, so persistence
            // state is kept apart from change tracking and must be set separately.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.nameValue.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Tells if the object has unsaved changes.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // The record counts as changed if either field is. For example, after setting only
                // Name, IsNameChanged is true, IsIDChanged is false, and this returns true.
                return this.idValue.IsChanged || this.nameValue.IsChanged;
            }
        }

        /// <summary>
        /// Supports change during initialization.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Forwards to ID first, then to Name, with no events and no checks of its own.
            idValue.BeginEdit();
            nameValue.BeginEdit();
        }

        /// <summary>
        /// CancelEdit and EndEdit forward to both fields in the same order as BeginEdit. Unlike
        /// RejectChanges, they raise no PropertyChanging or PropertyChanged events, even when
        /// values go back.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            nameValue.CancelEdit();
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            nameValue.EndEdit();
        }

        #region Notification Events.
        /// <summary>
        /// Backing delegate for PropertyChanged. It is null while no handler is attached, and the
        /// add and remove accessors below only ever replace it as a whole.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler __PropertyChanged;
        /// <summary>
        /// Fires when a property has changed
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Adds a handler without a lock. It builds a combined delegate from a snapshot and
            // publishes it with Interlocked.CompareExchange only if the field still holds that
            // snapshot. If another thread changed the field in between, CompareExchange returns
            // the newer delegate and the loop retries with it, so no concurrent add is lost.
            add
            {
                global::System.ComponentModel.PropertyChangedEventHandler h = __PropertyChanged;
                global::System.ComponentModel.PropertyChangedEventHandler h2;
                do
                {
                    h2 = h;
                    global::System.ComponentModel.PropertyChangedEventHandler h3 = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(h2, value);
                    h = global::System.Threading.Interlocked.CompareExchange(ref __PropertyChanged, h3, h2);
                }
                while ((object)h != (object)h2);
            }

            // Uses the same compare-and-swap loop with Delegate.Remove. Removing a handler that is
            // not attached leaves the delegate as it was, and removing the last one sets the field
            // back to null.
            remove
            {
                global::System.ComponentModel.PropertyChangedEventHandler h = __PropertyChanged;
                global::System.ComponentModel.PropertyChangedEventHandler h2;
                do
                {
                    h2 = h;
                    global::System.ComponentModel.PropertyChangedEventHandler h3 = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(h2, value);
                    h = global::System.Threading.Interlocked.CompareExchange(ref __PropertyChanged, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }

        /// <summary>
        /// Runs after the value has been stored, so an exception thrown by a handler reaches the
        /// caller of the setter while the new value stays in place. Handlers run synchronously on
        /// the calling thread, and with no subscribers this method does nothing.
        /// </summary>
        private void OnPropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs args)
        {
            if ((object)__PropertyChanged != null) __PropertyChanged(this, args);
        }

        /// <summary>
        /// Backing delegate for PropertyChanging, managed by the same lock-free add and remove loop
        /// as PropertyChanged.
        /// </summary>
        private global::System.ComponentModel.PropertyChangingEventHandler __PropertyChanging;
        /// <summary>
        /// Fires when a property is changing
        /// </summary>
        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                global::System.ComponentModel.PropertyChangingEventHandler h = __PropertyChanging;
                global::System.ComponentModel.PropertyChangingEventHandler h2;
                do
                {
                    h2 = h;
                    global::System.ComponentModel.PropertyChangingEventHandler h3 = (global::System.ComponentModel.PropertyChangingEventHandler)global::System.Delegate.Combine(h2, value);
                    h = global::System.Threading.Interlocked.CompareExchange(ref __PropertyChanging, h3, h2);
                }
                while ((object)h != (object)h2);
            }

            remove
            {
                global::System.ComponentModel.PropertyChangingEventHandler h = __PropertyChanging;
                global::System.ComponentModel.PropertyChangingEventHandler h2;
                do
                {
                    h2 = h;
                    global::System.ComponentModel.PropertyChangingEventHandler h3 = (global::System.ComponentModel.PropertyChangingEventHandler)global::System.Delegate.Remove(h2, value);
                    h = global::System.Threading.Interlocked.CompareExchange(ref __PropertyChanging, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }

        /// <summary>
        /// Runs before the write, so a handler reading the property still sees the old value. An
        /// exception thrown here escapes before the assignment and leaves the value unchanged.
        /// </summary>
        private void OnPropertyChanging(global::System.ComponentModel.PropertyChangingEventArgs args)
        {
            if ((object)__PropertyChanging != null) __PropertyChanging(this, args);
        }

        #endregion
        #region Entity Interface.
        /// <summary>
        /// A plain flag with no events and no effect on IsChanged. It travels through serialization
        /// under "S" but is not copied by the copy constructor or Clone.
        /// </summary>
        private bool saved;
        /// <summary>
        /// States if an object is saved.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get
            {
                return this.saved;
            }

            set
            {
                this.saved = value;
            }
        }

        /// <summary>
        /// Backs IEntity.Initialized and is serialized under "I". The property is implemented
        /// explicitly, so it can be reached only through the IEntity interface.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// States if an entity has been initialized.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        bool global::Ultima.EditableObjects.IEntity.Initialized
        {
            get
            {
                return this.initialized;
            }

            set
            {
                this.initialized = value;
            }
        }

        /// <summary>
        /// Gets or sets a property value by its name.
        /// </summary>
        public object this[string propertyName]
        {
            // Both accessors route through GetPropertyValue and SetPropertyValue, so the indexer
            // accepts only "ID" and "Name" as exact, case-sensitive names.
            get
            {
                return this.GetPropertyValue(propertyName);
            }

            set
            {
                this.SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Checks if a property value has been changed.
        /// </summary>
        /// <param name="propertyName">The name of the property to check.</param>
        /// <returns>true if the property is changed; otherwise false.</returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // Names must match the constants exactly: "Name" works, but "name" or "NAME" falls to
            // the default branch. A null name also reaches the default branch, because a switch on
            // a null string matches no case. Both cases throw ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case namePropertyName:
                    return this.IsNameChanged;
                case idPropertyName:
                    return this.IsIDChanged;
                default:
                    throw new global::System.ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Gets a property value by its name.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            // Returns the current value as object. The ID comes back as a boxed long, so callers
            // must unbox it to long, not int.
            switch (propertyName)
            {
                case namePropertyName:
                    return this.nameValue.Value;
                case idPropertyName:
                    return this.idValue.Value;
                default:
                    throw new global::System.ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Sets a property value by its name.
        /// </summary>
        /// <param name="propertyName">The name of the property to set.</param>
        /// <param name="value">The new value.</param>
        private void SetPropertyValue(string propertyName, object value)
        {
            // The incoming object is cast to the property's exact type. ID needs a boxed long: a
            // boxed int such as 5 throws InvalidCastException, and null throws
            // NullReferenceException on unboxing. Name accepts null. The write goes straight to
            // the EditableValue instead of through the typed property setter.
            switch (propertyName)
            {
                case namePropertyName:
                    this.nameValue.Value = (string)value;
                    break;
                case idPropertyName:
                    this.idValue.Value = (long)value;
                    break;
                default:
                    throw new global::System.ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion
        #region Equality Members.
        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="other">The System.Object to compare with the current System.Object.</param>
        /// <returns>true if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
        public override bool Equals(object other)
        {
            // Any object that is not an UltimaTaskEvent, including null, becomes null through the
            // as cast and so compares unequal. An instance of a subclass passes the cast and is
            // compared by its fields.
            return this.Equals(other as UltimaTaskEvent);
        }

        /// <summary>
        /// Determines whether this instance of UltimaTaskEvent and another specified UltimaTaskEvent object have the same value.
        /// </summary>
        /// <param name="other">The UltimaTaskEvent to compare to.</param>
        /// <returns>true if the value of the value parameter is the same as the value of this instance; otherwise, false.</returns>
        public bool Equals(UltimaTaskEvent other)
        {
            // Compares field by field with EditableValue.Equals and stops at the first difference,
            // so equality is exactly what EditableValue defines for each field. The saved and
            // initialized flags play no part.
            if (other == null)
            {
                return false;
            }

            if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }

            if (!other.nameValue.Equals(this.nameValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets a hash code based on all properties.
        /// </summary>
        public override int GetHashCode()
        {
            // XORs a fixed seed with the two field hashes, which keeps it consistent with Equals
            // because both read the same fields. XOR ignores order and cancels equal inputs: if
            // both field hashes are the same number h, then h ^ h is 0 and the result is the seed
            // alone. The hash follows mutable values, so ID and Name must not change while the
            // object is a key in a hash-based collection.
            return 19088743 ^ this.idValue.GetHashCode() ^ this.nameValue.GetHashCode();
        }

        #endregion
        #region Type descriptor.
        /// <summary>
        /// Gets the class descriptor for this type.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
        {
            get
            {
                // Delegates to the static property, so every read here also builds a new
                // descriptor.
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// State the descriptor for this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.ComponentModel.Composition.Export("AllDescriptors")]
        public static global::Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // A new DictionaryDescriptor is built on every get, so two reads never return the
                // same instance and edits to one are not seen by later callers. The table, map
                // object and sequence names, the display format and the ID 193 must agree with
                // GetDescriptorByID, which repeats the same values.
                global::Ultima.ClassDescriptors.DictionaryDescriptor result = new global::Ultima.ClassDescriptors.DictionaryDescriptor();
                result.ID = 193;
                result.Name = "UltimaTaskEvent";
                result.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent");
                result.Type = typeof(global::Ultima.Metadata.UltimaTaskEvent);
                result.ImplementedInterfaces = new global::System.Collections.Generic.List<string>() { "IDictionaryRecord" };
                result.TableName = "KERNEL.TASK_EVENTS";
                result.MapObjectName = "KERNEL.TASK_EVENTS";
                result.SequenceName = "KERNEL.TASK_EVENTS_SEQ";
                result.Comments = "Task Events.";
                result.Guid = new global::System.Guid("4d0f9841-e84b-4ddd-88b0-3bb11b9e2e75");
                // Matches ValueDisplayFormat, which ToString uses; both refer to the Name
                // property.
                result.DisplayFormat = @"{Name}";
                result.IsCached = false;
                result.IsSmall = false;
                result.IsKernel = true;
                result.TransparentTranslation = false;
                result.NotificationEnabled = false;
                // The default search property and the filter list use the same name constants as
                // the indexer, so they stay aligned with GetPropertyValue and IsPropertyChanged.
                result.DefaultSearchProperty = namePropertyName;
                result.ParentProperty = string.Empty;
                result.FilterProperties = new global::System.Collections.Generic.List<string>() { idPropertyName, namePropertyName };
                result.IconName = null;
                result.LargeIconName = null;
                result.Icon = null;
                result.LargeIcon = null;
                // Lists the two mapped properties in the order ID, then Name. Both entries carry
                // ID 0, and both are marked required, which matches CanBeNull=false on the two
                // Column attributes.
                result.Properties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor>()
                {
                    new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
                    {
                        // The ID column name comes from the constant "ID". The Name entry instead
                        // uses the literal "NAME" from its Column attribute, so only Name has a
                        // column name that differs from its property name.
                        ID = 0,
                        Name = idPropertyName,
                        Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_ID"),
                        Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
                        ColumnName = idPropertyName,
                        DefaultValue = string.Empty,
                        Comments = "Identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = namePropertyName,
                        Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_Name"),
                        Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
                        ColumnName = "NAME",
                        DefaultValue = string.Empty,
                        Comments = "Name.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                };
                // The lookup entries reuse the property names but take their captions from
                // separate resource keys that contain "_Lookup__".
                result.LookupProperties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.LookupPropertyDescriptor>()
                {
                    new global::Ultima.ClassDescriptors.LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = idPropertyName,
                        Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_Lookup__ID"),
                        Comments = null,
                    },
                    new global::Ultima.ClassDescriptors.LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = namePropertyName,
                        Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_Lookup__Name"),
                        Comments = null,
                    },
                };
                return result;
            }
        }

        /// <summary>
        /// Get class descriptor by id.
        /// </summary>
        [global::System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static global::Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
        {
            // Maps an ID to a descriptor. Only 193 produces one, built field by field exactly like
            // StaticClassDescriptor; any other value, including 0 or a negative number, returns
            // null. A change to either descriptor has to be made in both places.
            switch (id)
            {
                case 193:
                    global::Ultima.ClassDescriptors.DictionaryDescriptor result = new global::Ultima.ClassDescriptors.DictionaryDescriptor();
                    result.ID = 193;
                    result.Name = "UltimaTaskEvent";
                    result.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent");
                    result.Type = typeof(global::Ultima.Metadata.UltimaTaskEvent);
                    result.ImplementedInterfaces = new global::System.Collections.Generic.List<string>() { "IDictionaryRecord" };
                    result.TableName = "KERNEL.TASK_EVENTS";
                    result.MapObjectName = "KERNEL.TASK_EVENTS";
                    result.SequenceName = "KERNEL.TASK_EVENTS_SEQ";
                    result.Comments = "Task Events.";
                    result.Guid = new global::System.Guid("4d0f9841-e84b-4ddd-88b0-3bb11b9e2e75");
                    result.DisplayFormat = @"{Name}";
                    result.IsCached = false;
                    result.IsSmall = false;
                    result.IsKernel = true;
                    result.TransparentTranslation = false;
                    result.NotificationEnabled = false;
                    result.DefaultSearchProperty = namePropertyName;
                    result.ParentProperty = string.Empty;
                    result.FilterProperties = new global::System.Collections.Generic.List<string>() { idPropertyName, namePropertyName };
                    result.IconName = null;
                    result.LargeIconName = null;
                    result.Icon = null;
                    result.LargeIcon = null;
                    result.Properties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor>()
                    {
                        new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_ID"),
                            Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
                            ColumnName = idPropertyName,
                            DefaultValue = string.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = namePropertyName,
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_Name"),
                            Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
                            ColumnName = "NAME",
                            DefaultValue = string.Empty,
                            Comments = "Name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                    };
                    result.LookupProperties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.LookupPropertyDescriptor>()
                    {
                        new global::Ultima.ClassDescriptors.LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_Lookup__ID"),
                            Comments = null,
                        },
                        new global::Ultima.ClassDescriptors.LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = namePropertyName,
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UltimaTaskEvent).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskEvent_Lookup__Name"),
                            Comments = null,
                        },
                    };
                    return result;
            }

            // Reached for every id other than 193.
            return null;
        }

        #endregion
        #region To String.
        public override string ToString()
        {
            // Only FormatException is caught: it is written to the trace listeners and turned into
            // a readable message instead of a thrown error. Any other exception from FormatWith
            // still reaches the caller.
            try
            {
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            }
            catch (global::System.FormatException e)
            {
                global::System.Diagnostics.Trace.WriteLine(e.ToString());
                return "UltimaTaskEvent.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }

        #endregion
        #region Display Name.
        /// <summary>
        /// Object display format.
        /// </summary>
        public const string ValueDisplayFormat = @"{Name}";
        #endregion
        #region Link Tables.
        /// <summary>
        /// Created on the first read of LinkTables and reused for the life of the object. It wraps
        /// GetLinkTable and SetLinkTable as its read and write callbacks.
        /// </summary>
        private global::Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
        global::Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                return this.linkTableStore ?? ( this.linkTableStore = new global::Ultima.EditableObjects.KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
            }
        }

        /// <summary>
        /// The switch has only a default branch, so this type defines no link tables and every
        /// name, including null, throws ArgumentOutOfRangeException. Adding a link table needs a
        /// matching case here and in GetLinkTable.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            switch (linkTableName)
            {
                default:
                    throw new global::System.ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Mirrors SetLinkTable: every read throws ArgumentOutOfRangeException.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {
                default:
                    throw new global::System.ArgumentOutOfRangeException("linkTableName");
            }
        }

        #endregion
        #region Dictionary Tables.
        /// <summary>
        /// Built lazily like the link-table store and backed by GetDictionaryTable and
        /// SetDictionaryTable.
        /// </summary>
        private global::Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        global::Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                return this.dictionaryTableStore ?? ( this.dictionaryTableStore = new global::Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
            }
        }

        /// <summary>
        /// As with link tables, there are no dictionary lists, so every name throws
        /// ArgumentOutOfRangeException. A list added later needs a matching case in both this
        /// method and GetDictionaryTable.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                default:
                    throw new global::System.ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Mirrors SetDictionaryTable: every read throws ArgumentOutOfRangeException.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                default:
                    throw new global::System.ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        #endregion
    }
}
