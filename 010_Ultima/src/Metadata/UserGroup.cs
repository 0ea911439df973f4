/*
 * Maps one row of the KERNEL.USER_GROUPS table to an editable object with three columns: ID, Name
 * and the nullable ParentID, plus a Parent reference to another group of the same type. Each
 * column value lives in its own EditableValue, and every change-tracking, edit, equality,
 * serialization and indexer member forwards to those three fields in the same ID, Name, ParentID
 * order. Property setters raise PropertyChanging before the write and PropertyChanged after it,
 * while RejectChanges and AcceptChanges raise one pair of events for all properties at once. The
 * class also builds a metadata descriptor of the table, exported through MEF both as a static
 * property and as a lookup method keyed by descriptor ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;


namespace Ultima.Metadata
{
    /// <summary>
    /// User groups.
    /// </summary>
    [Serializable]
    [Table(Name="KERNEL.USER_GROUPS")]
    [Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.UserGroup), "Ultima.Metadata.Classes.Resources", "UserGroup")]
    public class UserGroup : IDictionaryRecord, Ultima.EditableObjects.IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<UserGroup>
    {
        /// <summary>
        /// These names are the only keys that IsPropertyChanged, GetPropertyValue and
        /// SetPropertyValue accept; the switch matches them exactly and case-sensitively, so "id"
        /// or "name" falls through to ArgumentOutOfRangeException.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string parentIDPropertyName = "ParentID";


        /// <summary>
        /// Display format string.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";


        /// <summary>
        /// System users group.
        /// </summary>
        /// <remarks>
        /// Contains all system users.
        /// </remarks>
        public const long SystemUsersGroup = 5L;


        /// <summary>
        /// Each column is held in its own EditableValue, which carries both the current value and
        /// the change state read by IsChanged, IsIDChanged and the other flags; adding a column
        /// means updating every member that lists these three fields.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> nameValue;
        private EditableValue<long?> parentIDValue;
        /// <summary>
        /// Backing delegates for the PropertyChanged and PropertyChanging events, replaced only
        /// through the CompareExchange loops in the event accessors.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedHandler;
        private PropertyChangingEventHandler propertyChangingHandler;
        /// <summary>
        /// Exposed through Saved and IEntity.Initialized and serialized under the keys "S" and "I";
        /// the copying constructor leaves both false in the copy.
        /// </summary>
        private bool saved;
        private bool initialized;
        /// <summary>
        /// Created on first access by the IDictionaryRecord properties and then reused for the life
        /// of the object.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        /// <summary>
        /// A plain reference that nothing here keeps in step with ParentID; setting one does not
        /// change the other and raises no events.
        /// </summary>
        private UserGroup parent;


        /// <summary>
        /// Identity.
        /// </summary>
        [Column(CanBeNull = false,
            IsPrimaryKey = true,
            Name = "ID")]
        [Browsable(true)]
        [Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.UserGroup), "Ultima.Metadata.Classes.Resources", "UserGroup_ID")]
        public long ID
        {
            get
            { return this.idValue.Value; }
            set
            {
                // The events fire only when the value really differs, so assigning the same ID
                // twice raises nothing. Changing is raised before the write, so handlers still
                // read the old value; Changed is raised after it.
                if (this.idValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }


        /// <summary>
        /// Name.
        /// </summary>
        [Column(CanBeNull = false,
            Name = "NAME")]
        [Browsable(true)]
        [Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.UserGroup), "Ultima.Metadata.Classes.Resources", "UserGroup_Name")]
        public string Name
        {
            get
            { return this.nameValue.Value; }
            set
            {
                // Same pattern as ID: no events for an unchanged value, and the old Name is still
                // readable while PropertyChanging runs.
                if (this.nameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    this.OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }


        /// <summary>
        /// Parent id.
        /// </summary>
        [Column(CanBeNull = true,
            Name = "PARENT_ID")]
        [Browsable(true)]
        [Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.UserGroup), "Ultima.Metadata.Classes.Resources", "UserGroup_ParentID")]
        public long? ParentID
        {
            get
            { return this.parentIDValue.Value; }
            set
            {
                // A null ParentID marks a group with no parent; going from null to 5 or from 5 to
                // null counts as a change and raises both events.
                if (this.parentIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(parentIDPropertyChangingArgs);
                    this.parentIDValue.Value = value;
                    this.OnPropertyChanged(parentIDPropertyChangedArgs);
                }
            }
        }


        /// <summary>
        /// Parent group.
        /// </summary>
        [Association(IsForeignKey = true,
            OtherKey = "ID", ThisKey = "ParentID")]
        [Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.UserGroup), "Ultima.Metadata.Classes.Resources", "UserGroup_Parent")]
        public Ultima.Metadata.UserGroup Parent
        {
            // Both accessors only read or write the field, so assigning Parent neither updates
            // ParentID nor raises property events.
            get { return this.parent; }
            set { this.parent = value; }
        }


        #region EditableObject properties


        /// <summary>
        /// Determines whether the ID was modified after loading from database or from <see cref="Linq.IEditable.AcceptChanges()"/> call.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged { get { return this.idValue.IsChanged; } }


        /// <summary>
        /// Determines whether the Name was modified after loading from database or from <see cref="Linq.IEditable.AcceptChanges()"/> call.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged { get { return this.nameValue.IsChanged; } }


        /// <summary>
        /// Determines whether the ParentID was modified after loading from database or from <see cref="Linq.IEditable.AcceptChanges()"/> call.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsParentIDChanged { get { return this.parentIDValue.IsChanged; } }


        #endregion
        /// <summary>
        /// Every instance starts with three fresh EditableValues, so the property getters and
        /// IsChanged never see a null field after construction.
        /// </summary>
        public UserGroup()
        {
            this.idValue = new EditableValue<long>();
            this.nameValue = new EditableValue<string>();
            this.parentIDValue = new EditableValue<long?>();
        }
        /// <summary>
        /// Copying constructor.
        /// </summary>
        public UserGroup(UserGroup other)
            : this()
        {
            // A null source leaves the empty values from this(). Otherwise only the three column
            // values are copied; saved, initialized, Parent, the lazy stores and all event
            // subscribers are left at their defaults.
            if (other != null)
            {
                this.idValue = new EditableValue<long>(other.idValue);
                this.nameValue = new EditableValue<string>(other.nameValue);
                this.parentIDValue = new EditableValue<long?>(other.parentIDValue);
            }
        }
        #region ISerializable members


        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected UserGroup(SerializationInfo info, StreamingContext context)
        {
            // Reads the two flags, then rebuilds each column from the same SerializationInfo,
            // passing a context whose extra argument is 0, 1 or 2. Those indexes must stay paired
            // with the same fields as in GetObjectData, or values would be restored into the wrong
            // properties.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.parentIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 2));
            this.Parent = (UserGroup)info.GetValue("Parent", typeof(UserGroup));
        }
        /// <summary>
        /// Writes the data in the layout the serialization constructor reads back: flags under "S"
        /// and "I", then each column under its index 0, 1 or 2. Parent is written as a whole
        /// object, so a chain of parent groups is serialized along with this one.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.parentIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            info.AddValue("Parent", this.Parent);
        } 
        #endregion
        #region ICloneable Members


        /// <summary>
        /// Cloning goes through the copying constructor, so a clone has the same column values but
        /// not the Saved or Initialized flags, the Parent reference or any subscribers.
        /// </summary>
        object ICloneable.Clone() { return new UserGroup(this); }


        #endregion
        #region IEditable and IChangeTracking Members


        /// <summary>
        /// Reject changes since load from database or since <see cref="Linq.IEditable.AcceptChanges()"/> call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // When nothing has changed, no events are raised at all. Otherwise one
            // Changing/Changed pair with a null property name brackets the three rollbacks, which
            // by the INotifyPropertyChanged convention tells listeners that every property may now
            // differ.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.nameValue.RejectChanges();
                this.parentIDValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }


        /// <summary>
        /// Accept changes made since load from database or since last <see cref="Linq.IEditable.AcceptChanges()"/> call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Same bracketing as RejectChanges; after this call IsChanged is false, so a second
            // call right away raises nothing.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.nameValue.AcceptChanges();
                this.parentIDValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }


        /// <summary>
        /// Determines whether any relevant property value was changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        { get { return this.idValue.IsChanged || this.nameValue.IsChanged || this.parentIDValue.IsChanged; } }


        /// <summary>
        /// Puts all properties into editable state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Forwards to each column in turn and raises no property notifications, unlike
            // RejectChanges and AcceptChanges.
            this.idValue.BeginEdit();
            this.nameValue.BeginEdit();
            this.parentIDValue.BeginEdit();
        }


        /// <summary>
        /// Cancels editable state of all properties and restores the latest values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Also raises no notifications, so bound listeners are not told that values may have
            // been restored.
            this.idValue.CancelEdit();
            this.nameValue.CancelEdit();
            this.parentIDValue.CancelEdit();
        }


        /// <summary>
        /// Accepts values of all properties and puts them into non-editable state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Forwards to each column; no events are raised here either.
            this.idValue.EndEdit();
            this.nameValue.EndEdit();
            this.parentIDValue.EndEdit();
        }
        #endregion
        #region INotifyPropertyChanged Members


        /// <exclude />
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscription: take the current delegate, combine it with the new
                // handler, and publish only if the field still holds what was read. If another
                // thread swapped it meanwhile, CompareExchange returns that newer delegate and the
                // loop retries from it, so no concurrent subscription is lost.
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler currentHandler = this.propertyChangedHandler;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the delegate as it was.
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler currentHandler = this.propertyChangedHandler;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }
        /// <exclude />
        private void OnPropertyChanged(PropertyChangedEventArgs args)  {
            // Raises only when there are subscribers; with none the call does nothing.
            if (this.propertyChangedHandler != null) {
                this.propertyChangedHandler(this, args);
            }
        }


        #endregion
        #region INotifyPropertyChanging Members


        /// <exclude />
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                // Same lock-free compare-and-retry loop as the PropertyChanged accessors, applied
                // to the PropertyChanging delegate.
                PropertyChangingEventHandler oldHandler;
                PropertyChangingEventHandler currentHandler = this.propertyChangingHandler;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                PropertyChangingEventHandler oldHandler;
                // Lock-free removal, mirroring the PropertyChanged remove accessor.
                PropertyChangingEventHandler currentHandler = this.propertyChangingHandler;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }


        /// <exclude />
        private void OnPropertyChanging(PropertyChangingEventArgs args) {
            // Called before each write, so subscribers still see the old value.
            if (this.propertyChangingHandler != null) {
                this.propertyChangingHandler(this, args);
            }
        } 
        #endregion


        #region IEntity implementation


        /// <summary>
        /// Determines whether this is new value over the one in the database.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            // Only stored here; nothing in this class reads the flag except serialization.
            get { return this.saved; }
            set { this.saved = value; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            // Implemented explicitly, so it is reachable only through an IEntity reference.
            get { return this.initialized; }
            set { this.initialized = value; }
        }
        /// <summary>
        /// Gets or sets value of a property.
        /// </summary>
        public object this[string propertyName]
        {
            // Name-based access to the three columns. Reads box the value, and writes go through
            // SetPropertyValue, which skips the equality check and raises no PropertyChanging or
            // PropertyChanged events.
            get { return this.GetPropertyValue(propertyName); }
            set { this.SetPropertyValue(propertyName, value); }
        }
        /// <summary>
        /// Determines whether the property was modified after loading from database or from <see cref="Linq.IEditable.AcceptChanges()"/> call.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            // Maps a column name to its change flag; any other name, including "Parent" and null,
            // throws ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case idPropertyName:
                    return this.IsIDChanged;
                case namePropertyName:
                    return this.IsNameChanged;
                case parentIDPropertyName:
                    return this.IsParentIDChanged;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }
        private object GetPropertyValue(string propertyName)
        {
            // Returns the value boxed as object: ID as a boxed long, ParentID as null or a boxed
            // long.
            switch (propertyName)
            {
                case idPropertyName:
                    return this.idValue.Value;
                case namePropertyName:
                    return this.nameValue.Value;
                case parentIDPropertyName:
                    return this.parentIDValue.Value;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }
        private void SetPropertyValue(string propertyName, object value)
        {
            // The casts need the exact boxed type: this["ID"] = 5L works, but this["ID"] = 5 (a
            // boxed int) throws InvalidCastException, and null for ID throws
            // NullReferenceException. ParentID accepts null or a boxed long, and Name accepts null
            // or a string.
            switch (propertyName)
            {
                case idPropertyName:
                    this.idValue.Value = (long)value;
                    return;
                case namePropertyName:
                    this.nameValue.Value = (string)value;
                    return;
                case parentIDPropertyName:
                    this.parentIDValue.Value = (long?)value;
                    return;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        } 
        #endregion
        #region IEquatable implementation


        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object other)
        { return this.Equals(other as UserGroup); }
        /// <summary>
        /// Determines whether the specified <see cref="UserGroup"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="UserGroup"/> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="UserGroup"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(UserGroup other)
        {
            // A null argument, or anything Equals(object) cannot cast to UserGroup, gives false;
            // otherwise the three EditableValues are compared in order and the first mismatch
            // returns false. GetHashCode below XORs a fixed constant with the same three per-field
            // hashes, so both depend on the mutable column values only, not on Parent or the
            // flags.
            if (other == null)
            { return false; }
            else if (!other.idValue.Equals(this.idValue))
            { return false; }
            else if (!other.nameValue.Equals(this.nameValue))
            { return false; }
            else if (!other.parentIDValue.Equals(this.parentIDValue))
            { return false; }
            else return true;
        }


        /// <summary>
        /// Returns a hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </summary>
        public override int GetHashCode()
        { return 19088743 ^ this.idValue.GetHashCode() ^ this.nameValue.GetHashCode() ^ this.parentIDValue.GetHashCode(); } 
        #endregion


        /// <summary>
        /// Descriptor of a class.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        { get { return StaticClassDescriptor; } }


        /// <summary>
        /// Static descriptor of a class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Composition.Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Each read builds a brand-new descriptor and resolves every caption from
                // resources again, so callers get separate objects and no state is shared between
                // them.
                var descriptor = new DictionaryDescriptor();
                descriptor.ID = 197L;
                descriptor.Name = "UserGroup";
                descriptor.Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup");
                descriptor.Type = typeof(Ultima.Metadata.UserGroup);
                descriptor.ImplementedInterfaces = new List<String> { "IDictionaryRecord" };
                descriptor.TableName = "KERNEL.USER_GROUPS";
                descriptor.MapObjectName = "KERNEL.USER_GROUPS";
                descriptor.SequenceName = "KERNEL.USER_GROUPS_SEQ";
                descriptor.Comments = "User groups.";
                descriptor.Guid = new Guid("7db0dd84-ca15-efbb-ecb3-7c79122a197c");
                descriptor.DisplayFormat = "{Name}";
                descriptor.IsCached = false;
                descriptor.IsSmall = true;
                descriptor.IsKernel = true;
                descriptor.TransparentTranslation = false;
                descriptor.NotificationEnabled = false;
                descriptor.DefaultSearchProperty = "Name";
                descriptor.ParentProperty = "ParentID";
                descriptor.FilterProperties = new List<String> { "ID", "Name", "ParentID" };
                descriptor.IconName = null;
                descriptor.LargeIconName = null;
                descriptor.Icon = null;
                descriptor.LargeIcon = null;
                // Column descriptors, in the same order as the mapped properties; ParentID is the
                // only one with IsRequired false, matching its nullable column.
                descriptor.Properties = new List<DictionaryPropertyDescriptor>
                {
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = "ID",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_ID"),
                        Type = PropertyTypes.Int64,
                        ColumnName = "ID",
                        DefaultValue = String.Empty,
                        Comments = "Identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = "Name",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_Name"),
                        Type = PropertyTypes.String,
                        ColumnName = "NAME",
                        DefaultValue = String.Empty,
                        Comments = "Name.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = "ParentID",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_ParentID"),
                        Type = PropertyTypes.Int64,
                        ColumnName = "PARENT_ID",
                        DefaultValue = String.Empty,
                        Comments = "Parent id.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false,
                    },
                };
                // The Parent reference points back to this same class. GetClassDescriptor is a
                // lambda so the descriptor is fetched only when asked for; building it eagerly
                // here would read StaticClassDescriptor inside its own getter and recurse without
                // end.
                descriptor.References = new List<DictionaryReferenceDescriptor>
                {
                    new DictionaryReferenceDescriptor
                    {
                        ID = 0L,
                        Name = "Parent",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_Parent"),
                        Type = "UserGroup",
                        ThisKey = "ParentID",
                        Comments = "Parent group.",
                        GetClassDescriptor = () => StaticClassDescriptor,
                    },
                };
                // Lookup columns are ID and Name only; ParentID is not offered as a lookup column.
                descriptor.LookupProperties = new List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
                        ID = 0L,
                        Name = "ID",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_Lookup__ID"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0L,
                        Name = "Name",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_Lookup__Name"),
                        Comments = null,
                    },
                };
                return descriptor;
            }
        }


        /// <summary>
        /// Exported under the "DescriptorLocator" contract so a caller can ask for a descriptor by
        /// its numeric ID.
        /// </summary>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(Int64 id)
        {
            switch (id)
            {
                case 197L:
                {
                    // Builds the same descriptor, field by field, as StaticClassDescriptor; a
                    // change to one copy has to be made in the other, or the two ways of reaching
                    // the descriptor will disagree.
                    var descriptor = new DictionaryDescriptor();
                    descriptor.ID = 197L;
                    descriptor.Name = "UserGroup";
                    descriptor.Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup");
                    descriptor.Type = typeof(Ultima.Metadata.UserGroup);
                    descriptor.ImplementedInterfaces = new List<String> { "IDictionaryRecord" };
                    descriptor.TableName = "KERNEL.USER_GROUPS";
                    descriptor.MapObjectName = "KERNEL.USER_GROUPS";
                    descriptor.SequenceName = "KERNEL.USER_GROUPS_SEQ";
                    descriptor.Comments = "User groups.";
                    descriptor.Guid = new Guid("7db0dd84-ca15-efbb-ecb3-7c79122a197c");
                    descriptor.DisplayFormat = "{Name}";
                    descriptor.IsCached = false;
                    descriptor.IsSmall = true;
                    descriptor.IsKernel = true;
                    descriptor.TransparentTranslation = false;
                    descriptor.NotificationEnabled = false;
                    descriptor.DefaultSearchProperty = "Name";
                    descriptor.ParentProperty = "ParentID";
                    descriptor.FilterProperties = new List<String> { "ID", "Name", "ParentID" };
                    descriptor.IconName = null;
                    descriptor.LargeIconName = null;
                    descriptor.Icon = null;
                    descriptor.LargeIcon = null;
                    descriptor.Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = "ID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_ID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "ID",
                            DefaultValue = String.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = "Name",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_Name"),
                            Type = PropertyTypes.String,
                            ColumnName = "NAME",
                            DefaultValue = String.Empty,
                            Comments = "Name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = "ParentID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_ParentID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "PARENT_ID",
                            DefaultValue = String.Empty,
                            Comments = "Parent id.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                    };
                    // As in StaticClassDescriptor, the self-reference is resolved lazily through
                    // the lambda.
                    descriptor.References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0L,
                            Name = "Parent",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_Parent"),
                            Type = "UserGroup",
                            ThisKey = "ParentID",
                            Comments = "Parent group.",
                            GetClassDescriptor = () => StaticClassDescriptor,
                        },
                    };
                    // Same two lookup columns as in StaticClassDescriptor.
                    descriptor.LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            ID = 0L,
                            Name = "ID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_Lookup__ID"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0L,
                            Name = "Name",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.UserGroup).Assembly, "Ultima.Metadata.Classes.Resources", "UserGroup_Lookup__Name"),
                            Comments = null,
                        },
                    };
                    return descriptor;
                }
            }
            // Any ID other than the single handled case yields null rather than an exception.
            return null;
        }


        /// <exclude />
        public override string ToString()
        {
            // Formats ValueDisplayFormat against this instance, so a group with Name "Admins"
            // displays as "Admins".
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException fe)
            {
                // A FormatException is traced and turned into a message string, so ToString does
                // not throw for a bad format.
                Trace.WriteLine(fe.ToString());
                return "UserGroup.DisplayFormat references a property that doesn't exist. " + fe.Message;
            }
        }


        #region IDictionaryRecord members


        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // Created on first read and cached in the field. Both delegates throw for every
                // name, so any read or write through this store fails with
                // ArgumentOutOfRangeException.
                return this.linkTableStore ??
                       (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
            }
        }
        /// <summary>
        /// Every name is rejected, so no link table can be stored on a user group.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
            { throw new ArgumentOutOfRangeException("linkTableName"); }
        /// <summary>
        /// No link table names are handled, so any lookup throws.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Same lazy creation as LinkTables; every lookup or write through this store
                // throws as well.
                return this.dictionaryTableStore ??
                       (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
            }
        }
        /// <summary>
        /// Rejects every name, so no dictionary list can be stored.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
            { throw new ArgumentOutOfRangeException("dictionaryTableName"); }
        /// <summary>
        /// No dictionary list names are handled, so any lookup throws.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }


        #endregion
        #region Auxilliary static fields


        /// <summary>
        /// Shared event argument instances, created once per type and reused on every change
        /// instead of being allocated per call.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("ID");
        private static System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("ID");
        private static System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("Name");
        private static System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("Name");
        private static System.ComponentModel.PropertyChangingEventArgs parentIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("ParentID");
        private static System.ComponentModel.PropertyChangedEventArgs parentIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("ParentID");
        /// <summary>
        /// A null property name marks a change to all properties; only RejectChanges and
        /// AcceptChanges use these two.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(null);
        private static System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(null);
        #endregion
    }
}
