/*
 * Represents one row of a hot-key table as an editable, change-tracked entity with an ID, a key
 * string, and Ctrl, Shift, Alt and Reserved flags. Each column lives in its own EditableValue
 * wrapper. Setters, edit calls, accept/reject, serialization, cloning, equality and hashing each
 * work through the six wrappers in the same fixed order. Typed setters raise PropertyChanging
 * before and PropertyChanged after a write, and only when the wrapper reports a different value;
 * bulk accept and reject raise a single pair of events with a null property name. Static
 * descriptor members publish table, sequence, column and lookup metadata through MEF exports, and
 * GetCaption builds a readable shortcut string such as "Ctrl+Shift+S".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
    /// <summary>
    /// Mapped by LINQ to SQL attributes to KERNEL.HOTKEYS; the same table name is repeated in both
    /// descriptor builders below, so a rename has to be made in all three places.
    /// </summary>
    [Serializable]
    [LocalizedDisplayName(typeof(HotKey), "Ultima.Metadata.Classes.Resources", "HotKey")]
    [System.Data.Linq.Mapping.Table(Name = "KERNEL.HOTKEYS")]
    public class HotKey : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<HotKey>
    {
        #region Property names

        /// <summary>
        /// The name constants serve several roles: switch labels in the indexer helpers, filter,
        /// lookup and default-search names in the descriptors, and, for Ctrl, Alt and Shift, the
        /// words GetCaption prints. Renaming one changes all of these at once.
        /// </summary>
        private const string idPropertyName = "ID";

        private const string keyPropertyName = "Key";

        private const string ctrlPropertyName = "Ctrl";

        private const string shiftPropertyName = "Shift";

        private const string altPropertyName = "Alt";

        /// <summary>
        /// Reserved is tracked, serialized and compared like the others but never appears in
        /// GetCaption.
        /// </summary>
        private const string reservedPropertyName = "Reserved";

        #endregion

        #region Value fields

        /// <summary>
        /// One wrapper per mapped column. Each wrapper holds the current value together with the
        /// state that IsChanged, AcceptChanges, RejectChanges and the edit methods query and reset.
        /// </summary>
        private EditableValue<long> idValue;

        private EditableValue<string> keyValue;

        private EditableValue<bool> ctrlValue;

        private EditableValue<bool> shiftValue;

        private EditableValue<bool> altValue;

        private EditableValue<bool> reservedValue;

        /// <summary>
        /// Created lazily on first access to IDictionaryRecord.LinkTables and reused after that;
        /// neither store is serialized, compared or copied by the copy constructor.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;

        /// <summary>
        /// Built lazily by IDictionaryRecord.DictionaryLists in the same way as linkTableStore.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        #endregion

        #region Record properties

        /// <summary>
        /// Identity.
        /// </summary>
        [System.Data.Linq.Mapping.Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(HotKey), "Ultima.Metadata.Classes.Resources", "HotKey_ID")]
        [Browsable(true)]
        public long ID
        {
            get
            { return idValue.Value; }
            set
            {
                // NotEqualsTo guards the whole write, so assigning the value already held raises
                // no events and leaves the change state as it was.
                if ( idValue.NotEqualsTo(value) )
                {
                    // Changing fires before the store, so handlers reading ID still see the old
                    // value. Changed fires afterwards, when the getter returns the new one.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Key.
        /// </summary>
        [LocalizedDisplayName(typeof(HotKey), "Ultima.Metadata.Classes.Resources", "HotKey_Key")]
        [System.Data.Linq.Mapping.Column(Name = "KEY", CanBeNull = false)]
        [Browsable(true)]
        public string Key
        {
            get
            { return keyValue.Value; }
            set
            {
                // Same guard, notify, store, notify sequence as the ID setter.
                if ( keyValue.NotEqualsTo(value) )
                {
                    OnPropertyChanging(keyPropertyChangingArgs);
                    keyValue.Value = value;
                    OnPropertyChanged(keyPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Ctrl.
        /// </summary>
        [LocalizedDisplayName(typeof(HotKey), "Ultima.Metadata.Classes.Resources", "HotKey_Ctrl")]
        [System.Data.Linq.Mapping.Column(Name = "CTRL", CanBeNull = false)]
        [Browsable(true)]
        public bool Ctrl
        {
            get
            { return ctrlValue.Value; }
            set
            {
                // Same sequence as the ID setter, using the cached Ctrl event arguments.
                if ( ctrlValue.NotEqualsTo(value) )
                {
                    OnPropertyChanging(ctrlPropertyChangingArgs);
                    ctrlValue.Value = value;
                    OnPropertyChanged(ctrlPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Shift.
        /// </summary>
        [LocalizedDisplayName(typeof(HotKey), "Ultima.Metadata.Classes.Resources", "HotKey_Shift")]
        [System.Data.Linq.Mapping.Column(Name = "SHIFT", CanBeNull = false)]
        [Browsable(true)]
        public bool Shift
        {
            get
            { return shiftValue.Value; }
            set
            {
                // Same sequence as the ID setter, using the cached Shift event arguments.
                if ( shiftValue.NotEqualsTo(value) )
                {
                    OnPropertyChanging(shiftPropertyChangingArgs);
                    shiftValue.Value = value;
                    OnPropertyChanged(shiftPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Alt.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(HotKey), "Ultima.Metadata.Classes.Resources", "HotKey_Alt")]
        [System.Data.Linq.Mapping.Column(Name = "ALT", CanBeNull = false)]
        public bool Alt
        {
            get
            { return altValue.Value; }
            set
            {
                // Same sequence as the ID setter, using the cached Alt event arguments.
                if ( altValue.NotEqualsTo(value) )
                {
                    OnPropertyChanging(altPropertyChangingArgs);
                    altValue.Value = value;
                    OnPropertyChanged(altPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Reserved.
        /// </summary>
        [System.Data.Linq.Mapping.Column(Name = "RESERVED", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(HotKey), "Ultima.Metadata.Classes.Resources", "HotKey_Reserved")]
        public bool Reserved
        {
            get
            { return reservedValue.Value; }
            set
            {
                // Same sequence as the ID setter, using the cached Reserved event arguments.
                if ( reservedValue.NotEqualsTo(value) )
                {
                    OnPropertyChanging(reservedPropertyChangingArgs);
                    reservedValue.Value = value;
                    OnPropertyChanged(reservedPropertyChangedArgs);
                }
            }
        }

        #endregion

        #region IsXChanged properties

        /// <summary>
        /// Indicates whether there are any pending changes for the ID property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged
        { get { return idValue.IsChanged; } }

        /// <summary>
        /// Indicates whether there are any pending changes for the Key property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsKeyChanged
        { get { return keyValue.IsChanged; } }

        /// <summary>
        /// Indicates whether there are any pending changes for the Ctrl property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsCtrlChanged
        { get { return ctrlValue.IsChanged; } }

        /// <summary>
        /// Indicates whether there are any pending changes for the Shift property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsShiftChanged
        { get { return shiftValue.IsChanged; } }

        /// <summary>
        /// Indicates whether there are any pending changes for the Alt property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsAltChanged
        { get { return altValue.IsChanged; } }

        /// <summary>
        /// Indicates whether there are any pending changes for the Reserved property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsReservedChanged
        { get { return reservedValue.IsChanged; } }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HotKey" /> class.
        /// </summary>
        public HotKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotKey" /> class.
        /// </summary>
        /// <param name="other">The HotKey to copy.</param>
        public HotKey(HotKey other) : this()
        {
            // With a null source the new instance keeps the fields' default values instead of
            // throwing.
            if ( other != null )
            {
                // Each wrapper is rebuilt from the source's wrapper, in the same column order used
                // everywhere else. The saved and initialized flags are not copied and stay false.
                idValue = new EditableValue<long>(other.idValue);
                keyValue = new EditableValue<string>(other.keyValue);
                ctrlValue = new EditableValue<bool>(other.ctrlValue);
                shiftValue = new EditableValue<bool>(other.shiftValue);
                altValue = new EditableValue<bool>(other.altValue);
                reservedValue = new EditableValue<bool>(other.reservedValue);
            }
        }

        /// <summary>
        /// Initializes a new instance of this class with serialized data.  Used for Cross-AppDomain serialization/deserialization.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object that contains the information required to serialize the new <see cref="HotKey"/> instance.</param>
        /// <param name="context">A <see cref="StreamingContext"/> object that contains the source and destination of the serialized stream associated with the new <see cref="HotKey"/> instance.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected HotKey(SerializationInfo info, StreamingContext context)
        {
            // Keys "S" and "I" must match the ones GetObjectData writes.
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // Each wrapper reads from the shared SerializationInfo with a context whose extra
            // value is its index, 0 for ID through 5 for Reserved. GetObjectData hands out the
            // same indices, so both lists must be kept identical when columns are added or
            // reordered.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            keyValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            ctrlValue = new EditableValue<bool>(info, new StreamingContext(context.State, 2));
            shiftValue = new EditableValue<bool>(info, new StreamingContext(context.State, 3));
            altValue = new EditableValue<bool>(info, new StreamingContext(context.State, 4));
            reservedValue = new EditableValue<bool>(info, new StreamingContext(context.State, 5));
        }

        // Explicit interface implementation to support Serializable.
        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the two IEntity flags first, then the six wrappers with indices 0 to 5, in
            // the order the deserialization constructor reads them back.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            keyValue.GetObjectData(info, new StreamingContext(context.State, 1));
            ctrlValue.GetObjectData(info, new StreamingContext(context.State, 2));
            shiftValue.GetObjectData(info, new StreamingContext(context.State, 3));
            altValue.GetObjectData(info, new StreamingContext(context.State, 4));
            reservedValue.GetObjectData(info, new StreamingContext(context.State, 5));
        }

        // Explicit interface implementation to support ICloneable.
        /// <summary>
        /// Creates a new object that is a copy of the current instance. 
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        object ICloneable.Clone()
        {
            // Goes through the copy constructor, so the clone carries the column wrappers but
            // starts with Saved and Initialized false and with no event subscribers.
            return new HotKey(this);
        }

        #region IEditableObject

        /// <summary>
        /// Resets the object’s state to unchanged in the change-tracker.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Skipped when nothing is pending, so an unchanged object raises no events.
            if ( IsChanged )
            {
                // A single changing/changed pair with a null property name stands for every
                // property. Binding clients treat this as a full refresh, in place of six separate
                // notifications.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                keyValue.RejectChanges();
                ctrlValue.RejectChanges();
                shiftValue.RejectChanges();
                altValue.RejectChanges();
                reservedValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Resets the object’s changed-tracking state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Mirrors RejectChanges: the same IsChanged guard and the same single null-name event
            // pair around the per-wrapper AcceptChanges calls.
            if ( IsChanged )
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                keyValue.AcceptChanges();
                ctrlValue.AcceptChanges();
                shiftValue.AcceptChanges();
                altValue.AcceptChanges();
                reservedValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are any pending changes that are not represented in the current property values.
        /// </summary>
        /// <value>If true, there are pending changes.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            // True as soon as any one of the six wrappers reports a change; the || chain stops at
            // the first true.
            get
            { return ( idValue.IsChanged || keyValue.IsChanged || ctrlValue.IsChanged || shiftValue.IsChanged || altValue.IsChanged || reservedValue.IsChanged ); }
        }

        /// <summary>
        /// Begins an edit on an object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit on all six wrappers without raising any event. CancelEdit and EndEdit
            // pass through to the same six, so the whole record moves through one edit together.
            idValue.BeginEdit();
            keyValue.BeginEdit();
            ctrlValue.BeginEdit();
            shiftValue.BeginEdit();
            altValue.BeginEdit();
            reservedValue.BeginEdit();
        }

        /// <summary>
        /// Discards changes since the last BeginEdit call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Raises no PropertyChanging or PropertyChanged, so bound views get no notification
            // from this call.
            idValue.CancelEdit();
            keyValue.CancelEdit();
            ctrlValue.CancelEdit();
            shiftValue.CancelEdit();
            altValue.CancelEdit();
            reservedValue.CancelEdit();
        }

        /// <summary>
        /// Pushes changes since the last BeginEdit or IBindingList.AddNew call into the underlying object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Like CancelEdit, raises no events and leaves saved and initialized untouched.
            idValue.EndEdit();
            keyValue.EndEdit();
            ctrlValue.EndEdit();
            shiftValue.EndEdit();
            altValue.EndEdit();
            reservedValue.EndEdit();
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when this object changes.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local means a subscriber removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ( handler != null )
                handler(this, args);
        }

        #endregion

        #region INotifyPropertyChanging

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Called when an object is changing.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Same local-copy pattern as OnPropertyChanged.
            PropertyChangingEventHandler handler = PropertyChanging;
            if ( handler != null )
                handler(this, args);
        }

        #endregion

        #region IEntity

        /// <summary>
        /// IEntity flag. It is written to serialization under "S" but takes no part in IsChanged,
        /// Equals or GetHashCode, and the copy constructor does not copy it.
        /// </summary>
        private bool saved;

        /// <summary>
        /// A plain flag: setting it raises no change notification and does not affect IsChanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            get
            { return saved; }
            set
            { saved = value; }
        }

        /// <summary>
        /// Serialized under "I"; like saved, it is left out of the copy constructor, equality and
        /// change tracking.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IEntity reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            get
            { return initialized; }
            set
            { initialized = value; }
        }

        #endregion

        #region Indexers

        /// <summary>
        /// Gets or sets the specified property by its name.
        /// </summary>
        /// <value>The value of the specified property.</value>
        /// <param name="propertyName">The name of a property.</param>
        public object this[string propertyName]
        {
            // Reads go straight to the wrapper values through GetPropertyValue.
            get
            { return GetPropertyValue(propertyName); }
            // Writes go through SetPropertyValue, which assigns the wrapper directly. Unlike the
            // typed setters, it does no NotEqualsTo check and raises no PropertyChanging or
            // PropertyChanged events.
            set
            { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Indicates whether there are any pending changes for the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property to query.</param>
        /// <returns>True of the specified property has pending changes.</returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // Matching is exact and case-sensitive against the name constants, so "id" or "key"
            // reach the default branch and throw ArgumentOutOfRangeException.
            switch ( propertyName )
            {
                case idPropertyName:
                    return IsIDChanged;
                case keyPropertyName:
                    return IsKeyChanged;
                case ctrlPropertyName:
                    return IsCtrlChanged;
                case shiftPropertyName:
                    return IsShiftChanged;
                case altPropertyName:
                    return IsAltChanged;
                case reservedPropertyName:
                    return IsReservedChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// ID and the four flags come back boxed as long and bool; an unknown name throws instead
        /// of returning null.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch ( propertyName )
            {
                case idPropertyName:
                    return idValue.Value;
                case keyPropertyName:
                    return keyValue.Value;
                case ctrlPropertyName:
                    return ctrlValue.Value;
                case shiftPropertyName:
                    return shiftValue.Value;
                case altPropertyName:
                    return altValue.Value;
                case reservedPropertyName:
                    return reservedValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// The casts are unboxing conversions. A boxed int passed for ID throws
        /// InvalidCastException rather than widening, and null for a long or bool column throws
        /// NullReferenceException; null is accepted for Key.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch ( propertyName )
            {
                case idPropertyName:
                    idValue.Value = (long) value;
                    break;
                case keyPropertyName:
                    keyValue.Value = (string) value;
                    break;
                case ctrlPropertyName:
                    ctrlValue.Value = (bool) value;
                    break;
                case shiftPropertyName:
                    shiftValue.Value = (bool) value;
                    break;
                case altPropertyName:
                    altValue.Value = (bool) value;
                    break;
                case reservedPropertyName:
                    reservedValue.Value = (bool) value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region IEquatable<HotKey>

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object. </param>
        /// <returns>True if the specified object  is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object other)
        {
            // A non-HotKey argument becomes null through as, and the typed overload reports that
            // as unequal.
            return Equals(other as HotKey);
        }

        /// <summary>
        /// Determines whether the specified HotKey is equal to the current object.
        /// </summary>
        /// <param name="other">The HotKey to compare with the current object. </param>
        /// <returns>True if the specified HotKey is equal to the current object; otherwise, false.</returns>
        public bool Equals(HotKey other)
        {
            if ( other == null )
                return false;

            // Compares the wrappers themselves rather than only their Value properties, so the
            // result depends on what EditableValue.Equals includes. All six columns must match,
            // and saved and initialized are not consulted.
            if ( !other.idValue.Equals(idValue) )
                return false;

            if ( !other.keyValue.Equals(keyValue) )
                return false;

            if ( !other.ctrlValue.Equals(ctrlValue) )
                return false;

            if ( !other.shiftValue.Equals(shiftValue) )
                return false;

            if ( !other.altValue.Equals(altValue) )
                return false;

            if ( !other.reservedValue.Equals(reservedValue) )
                return false;

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // XORs a fixed seed with the hashes of the same six wrappers that Equals compares.
            // Because XOR is order-independent, the column order in this expression does not
            // affect the result.
            return 19088743 ^ idValue.GetHashCode() ^ keyValue.GetHashCode() ^ ctrlValue.GetHashCode() ^ shiftValue.GetHashCode() ^ altValue.GetHashCode() ^ reservedValue.GetHashCode();
        }

        #endregion

        #region IHaveClassDescriptor

        /// <summary>
        /// The class descriptor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        { get { return StaticClassDescriptor; } }

        /// <summary>
        /// Gets the static class descriptor.
        /// </summary>
        /// <value>The class descriptor.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Class ID 140 must match the case label in GetDescriptorByID, which builds the
                // same descriptor again by hand. Each read of this property creates a fresh
                // descriptor and repeats the resource lookups for the caption and both icons.
                const long classID = 140;
                DictionaryDescriptor classDescriptor = new DictionaryDescriptor
                {
                  ID = classID,
                  Name = "HotKey",
                  Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey"),
                  Type = typeof (HotKey),
                  ImplementedInterfaces = new List<string> {"IDictionaryRecord"},
                  TableName = "KERNEL.HOTKEYS",
                  MapObjectName = "KERNEL.HOTKEYS",
                  SequenceName = "KERNEL.HOTKEYS_SEQ",
                  Comments = "Hot keys.",
                  Guid = new Guid("3d2ad6f8-822d-3ab1-c789-b16bf0f2fc41"),
                  DisplayFormat = ValueDisplayFormat,
                  IsCached = false,
                  IsSmall = false,
                  IsKernel = true,
                  TransparentTranslation = false,
                  NotificationEnabled = false,
                  DefaultSearchProperty = keyPropertyName,
                  ParentProperty = string.Empty,
                  FilterProperties = new List<string> {
idPropertyName,
keyPropertyName,
ctrlPropertyName,
shiftPropertyName,
altPropertyName,
reservedPropertyName},
                  IconName = "ClassIcons\\HotKey.png",
                  LargeIconName = "ClassIcons\\HotKeyLarge.png",
                  Icon = (Image) ResourceHelper.GetObject(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_CmdIcon"),
                  LargeIcon = (Image) ResourceHelper.GetObject(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_LargeCmdIcon"),
                  Properties = new List<DictionaryPropertyDescriptor> {
new DictionaryPropertyDescriptor {
// Every property descriptor here carries ID 0 and is identified by its Name constant. The
// ColumnName values match the Column attributes on the typed properties.
ID = 0,
Name = idPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_ID"),
Type = PropertyTypes.Identificator,
ColumnName = idPropertyName,
DefaultValue = "",
Comments = "Identity.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = keyPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Key"),
Type = PropertyTypes.CLOB,
ColumnName = "KEY",
DefaultValue = "",
Comments = "Key.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = ctrlPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Ctrl"),
Type = PropertyTypes.Boolean,
ColumnName = "CTRL",
DefaultValue = "",
Comments = "Ctrl.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = shiftPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Shift"),
Type = PropertyTypes.Boolean,
ColumnName = "SHIFT",
DefaultValue = "",
Comments = "Shift.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = altPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Alt"),
Type = PropertyTypes.Boolean,
ColumnName = "ALT",
DefaultValue = "",
Comments = "Alt.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = reservedPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Reserved"),
Type = PropertyTypes.Boolean,
ColumnName = "RESERVED",
DefaultValue = "",
Comments = "Reserved.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false}},
                  LookupProperties = new List<LookupPropertyDescriptor> {
new LookupPropertyDescriptor {
// Lookup captions come from their own HotKey_Lookup__ resource keys rather than the property
// captions; there is one entry for each of the six columns.
ID = 0,
Name = idPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__ID"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = keyPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Key"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = ctrlPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Ctrl"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = shiftPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Shift"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = altPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Alt"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = reservedPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Reserved"),
Comments = null}}
                };

                // The caller receives a newly built instance on every access.
                return classDescriptor;
            }
        }

        /// <summary>
        /// Gets a class descriptor by its ID.
        /// </summary>
        /// <param name="id">Class descriptor ID.</param>
        /// <returns>The class descriptor.</returns>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Resolves only ID 140; any other ID falls through to the final return null.
            switch ( id )
            {
                case 140:
                {
                    // Duplicates StaticClassDescriptor field for field. A change made to one
                    // builder must be copied to the other, or the two exported lookup paths will
                    // disagree.
                    DictionaryDescriptor classDescriptor = new DictionaryDescriptor
                    {
                      ID = 140,
                      Name = "HotKey",
                      Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey"),
                      Type = typeof (HotKey),
                      ImplementedInterfaces = new List<string> {"IDictionaryRecord"},
                      TableName = "KERNEL.HOTKEYS",
                      MapObjectName = "KERNEL.HOTKEYS",
                      SequenceName = "KERNEL.HOTKEYS_SEQ",
                      Comments = "Hot keys.",
                      Guid = new Guid("3d2ad6f8-822d-3ab1-c789-b16bf0f2fc41"),
                      DisplayFormat = ValueDisplayFormat,
                      IsCached = false,
                      IsSmall = false,
                      IsKernel = true,
                      TransparentTranslation = false,
                      NotificationEnabled = false,
                      DefaultSearchProperty = keyPropertyName,
                      ParentProperty = string.Empty,
                      FilterProperties = new List<string> {
idPropertyName,
keyPropertyName,
ctrlPropertyName,
shiftPropertyName,
altPropertyName,
reservedPropertyName},
                      IconName = "ClassIcons\\HotKey.png",
                      LargeIconName = "ClassIcons\\HotKeyLarge.png",
                      Icon = (Image) ResourceHelper.GetObject(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_CmdIcon"),
                      LargeIcon = (Image) ResourceHelper.GetObject(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_LargeCmdIcon"),
                      Properties = new List<DictionaryPropertyDescriptor> {
new DictionaryPropertyDescriptor {
ID = 0,
Name = idPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_ID"),
Type = PropertyTypes.Identificator,
ColumnName = idPropertyName,
DefaultValue = "",
Comments = "Identity.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = keyPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Key"),
Type = PropertyTypes.CLOB,
ColumnName = "KEY",
DefaultValue = "",
Comments = "Key.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = ctrlPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Ctrl"),
Type = PropertyTypes.Boolean,
ColumnName = "CTRL",
DefaultValue = "",
Comments = "Ctrl.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = shiftPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Shift"),
Type = PropertyTypes.Boolean,
ColumnName = "SHIFT",
DefaultValue = "",
Comments = "Shift.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = altPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Alt"),
Type = PropertyTypes.Boolean,
ColumnName = "ALT",
DefaultValue = "",
Comments = "Alt.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false},
new DictionaryPropertyDescriptor {
ID = 0,
Name = reservedPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Reserved"),
Type = PropertyTypes.Boolean,
ColumnName = "RESERVED",
DefaultValue = "",
Comments = "Reserved.", 
StringSize = 0,
IsRequired = true,
IsTranslatable = false}},
                      LookupProperties = new List<LookupPropertyDescriptor> {
new LookupPropertyDescriptor {
ID = 0,
Name = idPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__ID"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = keyPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Key"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = ctrlPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Ctrl"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = shiftPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Shift"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = altPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Alt"),
Comments = null},
new LookupPropertyDescriptor {
ID = 0,
Name = reservedPropertyName,
Caption = ResourceHelper.GetString(typeof (HotKey).Assembly, "Ultima.Metadata.Classes.Resources", "HotKey_Lookup__Reserved"),
Comments = null}}
                    };
                    return classDescriptor;
                }
            }

            // Null tells the caller that this class does not supply the requested descriptor ID.
            return null;
        }

        #endregion

        /// <summary>
        /// The display format for the StringFormat() extension method that returns a string representation of the object.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {Alt}, {Ctrl}, {Key}, {Reserved}, {Shift}";

        /// <summary>
        /// Returns a string representation of the object. To format the string, enclose the property name in curly brackets. Example: "{First} {Last}"
        /// </summary>
        /// <returns>String that represents the object.</returns>
        public override string ToString()
        {
            try
            {
                // FormatWith fills each {Name} placeholder in ValueDisplayFormat from this object.
                // Only FormatException is caught here, for example from a placeholder naming no
                // property; any other exception propagates.
                return ValueDisplayFormat.FormatWith(this);
            }
            catch ( FormatException ex )
            {
                // The full exception text goes to Trace listeners, while the caller gets a
                // readable message instead of an exception.
                Trace.WriteLine(ex.ToString());
                return "HotKey.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        #region IDictionaryRecord

        /// <summary>
        /// The getter and setter delegates given to the store throw ArgumentOutOfRangeException for
        /// every name, so no link-table name resolves on this class.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        { get { return linkTableStore ?? ( linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable) ); } }

        /// <summary>
        /// Throws for every name; no link table can be assigned.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        { throw new ArgumentOutOfRangeException("linkTableName"); }

        /// <summary>
        /// Throws for every name; no link table can be read.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Built lazily like LinkTables; its delegates also throw for every name.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        { get { return dictionaryTableStore ?? ( dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable) ); } }

        /// <summary>
        /// Throws for every name; no dictionary list can be assigned.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        { throw new ArgumentOutOfRangeException("dictionaryTableName"); }

        /// <summary>
        /// Throws for every name; no dictionary list can be read.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        #endregion

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public string GetCaption()
        {
            // Labels are added in the fixed order Ctrl, Alt, Shift, then the key, independent of
            // ValueDisplayFormat; Reserved never appears.
            List<string> caption = new List<string>();

            if (Ctrl)
                caption.Add(ctrlPropertyName);

            if (Alt)
                caption.Add(altPropertyName);

            if (Shift)
                caption.Add(shiftPropertyName);

            // A null or empty Key is left out, so a record with only Ctrl set yields "Ctrl".
            if (!String.IsNullOrEmpty(Key))
                caption.Add(Key);

            // Example: Ctrl and Shift true, Alt false, Key "F5" yields "Ctrl+Shift+F5". With no
            // flags and an empty key the result is an empty string.
            return String.Join("+", caption);
        }

        #region Event argument caches

        /// <summary>
        /// Static instances shared by every HotKey, so a property change allocates no event
        /// arguments; handlers receive the same object on every notification for that property.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");

        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

        private static PropertyChangingEventArgs keyPropertyChangingArgs = new PropertyChangingEventArgs("Key");

        private static PropertyChangedEventArgs keyPropertyChangedArgs = new PropertyChangedEventArgs("Key");

        private static PropertyChangingEventArgs ctrlPropertyChangingArgs = new PropertyChangingEventArgs("Ctrl");

        private static PropertyChangedEventArgs ctrlPropertyChangedArgs = new PropertyChangedEventArgs("Ctrl");

        private static PropertyChangingEventArgs shiftPropertyChangingArgs = new PropertyChangingEventArgs("Shift");

        private static PropertyChangedEventArgs shiftPropertyChangedArgs = new PropertyChangedEventArgs("Shift");

        private static PropertyChangingEventArgs altPropertyChangingArgs = new PropertyChangingEventArgs("Alt");

        private static PropertyChangedEventArgs altPropertyChangedArgs = new PropertyChangedEventArgs("Alt");

        private static PropertyChangingEventArgs reservedPropertyChangingArgs = new PropertyChangingEventArgs("Reserved");

        private static PropertyChangedEventArgs reservedPropertyChangedArgs = new PropertyChangedEventArgs("Reserved");

        /// <summary>
        /// A null property name is the standard signal that all properties changed; only
        /// AcceptChanges and RejectChanges use these two.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);

        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        #endregion
    }
}
