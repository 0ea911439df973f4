/*
 * Defines a data-bound record for one translation row with four columns, mapped for LINQ to SQL
 * and described to the rest of the program through a class descriptor. Each column lives in an
 * EditableValue wrapper; the typed setters skip equal values and otherwise raise PropertyChanging,
 * store the value and raise PropertyChanged. The change-tracking, edit and serialization members
 * fan out to the same four wrappers in a fixed order. A string-keyed indexer and IsPropertyChanged
 * route names through switches over the property-name constants, so adding a column means touching
 * every switch, both descriptor builders, Equals, GetHashCode and the serialization pair. Two MEF
 * exports hand out freshly built descriptors, one as a static property and one by numeric id.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;

using Ultima;
using Ultima.Localization;

using Ultima.EditableObjects;

namespace Ultima.Metadata
{
    #region item definition
    /// <summary>
    /// The LINQ mapping targets the object that the descriptor below calls MapObjectName, while its
    /// TableName names a different object. The class exposes one record both through typed
    /// properties and through the string-keyed IDictionaryRecord members.
    /// </summary>
    [Serializable, LocalizedDisplayName(typeof(MetadataTranslation), "Ultima.Metadata.Classes.Resources", "MetadataTranslation")]
    [System.Data.Linq.Mapping.Table(Name = "KERNEL.VMETADATA_TRANSLATIONS")]
    public class MetadataTranslation : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, System.ComponentModel.IRevertibleChangeTracking, System.ComponentModel.IChangeTracking, System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEquatable<MetadataTranslation>
    {
        #region property names
        /// <summary>
        /// These strings serve as switch labels in the indexer and IsPropertyChanged, as names in
        /// the cached event arguments, and as Name and filter entries in the descriptors. Renaming
        /// one changes all of those at once.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string refObjectIDPropertyName = "RefObjectID";
        private const string languageIDPropertyName = "LanguageID";
        private const string captionPropertyName = "Caption";
        #endregion
        /// <summary>Formats the display value of this instance.</summary>
        public const string ValueDisplayFormat = @"{Caption}";
        #region item fields
        /// <summary>
        /// Each column value is held in its own EditableValue. The public properties only read and
        /// write its Value, while the change-tracking, edit, equality and serialization members
        /// work on the wrapper itself.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<long> refObjectIDValue;
        private EditableValue<long> languageIDValue;
        private EditableValue<string> captionValue;
        #endregion
        /// <summary>
        /// Primary-key column ID, which may not be null in the mapping.
        /// </summary>
        [LocalizedDisplayName(typeof(MetadataTranslation), "Ultima.Metadata.Classes.Resources", "MetadataTranslation_ID")]
        [System.Data.Linq.Mapping.Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
        [System.ComponentModel.Browsable(true)]
        public long ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // Assigning the value already held raises nothing. For example, with ID at 7,
                // setting 7 does nothing, while setting 8 raises Changing("ID"), stores 8 and
                // raises Changed("ID").
                if (idValue.NotEqualsTo(value))
                {
                    // Changing fires before the store, so a handler that reads ID still sees the
                    // old value, and a handler that throws stops the assignment.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Maps to column REF_OBJ_ID and uses the same compare, notify, store, notify sequence as
        /// ID.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.Data.Linq.Mapping.Column(Name = "REF_OBJ_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(MetadataTranslation), "Ultima.Metadata.Classes.Resources", "MetadataTranslation_RefObjectID")]
        public long RefObjectID
        {
            get
            {
                return refObjectIDValue.Value;
            }
            set
            {
                if (refObjectIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(refObjectIDPropertyChangingArgs);
                    refObjectIDValue.Value = value;
                    OnPropertyChanged(refObjectIDPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Maps to column LANG_ID, with the same setter sequence as ID.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.Data.Linq.Mapping.Column(Name = "LANG_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(MetadataTranslation), "Ultima.Metadata.Classes.Resources", "MetadataTranslation_LanguageID")]
        public long LanguageID
        {
            get
            {
                return languageIDValue.Value;
            }
            set
            {
                if (languageIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(languageIDPropertyChangingArgs);
                    languageIDValue.Value = value;
                    OnPropertyChanged(languageIDPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Maps to column CAPTION. ValueDisplayFormat, DefaultSearchProperty and the lookup list in
        /// the descriptors all refer to this property.
        /// </summary>
        [System.Data.Linq.Mapping.Column(Name = "CAPTION", CanBeNull = false)]
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(MetadataTranslation), "Ultima.Metadata.Classes.Resources", "MetadataTranslation_Caption")]
        public string Caption
        {
            get
            {
                return captionValue.Value;
            }
            set
            {
                if (captionValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(captionPropertyChangingArgs);
                    captionValue.Value = value;
                    OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }
        #region change tracking properties
        /// <summary>
        /// These per-column flags read straight from the wrappers. IsPropertyChanged dispatches to
        /// them by name.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced), System.ComponentModel.Browsable(false)]
        public bool IsIDChanged
        {
            get { return idValue.IsChanged; }
        }
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsRefObjectIDChanged
        {
            get { return refObjectIDValue.IsChanged; }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced), System.ComponentModel.Browsable(false)]
        public bool IsLanguageIDChanged
        {
            get { return languageIDValue.IsChanged; }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced), System.ComponentModel.Browsable(false)]
        public bool IsCaptionChanged
        {
            get { return captionValue.IsChanged; }
        }
        #endregion change tracking properties
        /// <summary>Initializes a new instance of the MetadataTranslation class.</summary>
        public MetadataTranslation()
        {
        }
        /// <summary>Initializes a new instance of the MetadataTranslation class by using another instance as a prototype.</summary>
        public MetadataTranslation(MetadataTranslation other) : this()
        {
            // With a null prototype, every wrapper is left at its field default.
            if (other != null)
            {
                // Each wrapper is built from the prototype's wrapper. The saved and initialized
                // flags, event subscribers and table stores are not copied, so the new instance
                // starts with none of them.
                this.idValue = new EditableValue<long>(other.idValue);
                this.refObjectIDValue = new EditableValue<long>(other.refObjectIDValue);
                this.languageIDValue = new EditableValue<long>(other.languageIDValue);
                this.captionValue = new EditableValue<string>(other.captionValue);
            }
        }
        /// <summary>
        /// Deserialization constructor, which reads back exactly what GetObjectData writes.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected MetadataTranslation(SerializationInfo info, StreamingContext context)
        {
            // The flags come back under the same "S" and "I" keys that GetObjectData writes.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // Each wrapper gets a context whose additional value is its own index, 0 to 3. The
            // index for each field must match the one used in GetObjectData, or a field would read
            // another field's data.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.refObjectIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            this.languageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
            this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
        }
        /// <summary>
        /// Writes the two flags, then lets each wrapper write itself with the field's index, 0 for
        /// ID through 3 for Caption, in step with the deserialization constructor.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.refObjectIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.languageIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.captionValue.GetObjectData(info, new StreamingContext(context.State, 3));
        }
        #region ICloneable
        /// <summary>
        /// The clone holds separate wrappers built from this instance's wrappers. It starts with no
        /// subscribers and with default saved and initialized flags.
        /// </summary>
        object ICloneable.Clone()
        {
            // This goes through the copy constructor above.
            return new MetadataTranslation(this);
        }
        #endregion ICloneable
        #region IRevertibleChangeTracking
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // When nothing has changed, no events are raised at all.
            if (this.IsChanged)
            {
                // Event arguments with a null property name signal that every property may have
                // changed. Each wrapper is reverted between that single pair of events rather than
                // raising four separate pairs.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                refObjectIDValue.RejectChanges();
                languageIDValue.RejectChanges();
                captionValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Like RejectChanges, this does nothing unless a column has changed, and it surrounds
            // the four per-wrapper calls with one all-properties Changing and Changed pair.
            if (this.IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                refObjectIDValue.AcceptChanges();
                languageIDValue.AcceptChanges();
                captionValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced), System.ComponentModel.Browsable(false)]
        public bool IsChanged
        {
            get 
            {
                // The OR short-circuits. The result is false only when all four wrappers report no
                // change. The saved and initialized flags play no part here.
                return this.idValue.IsChanged
                    || this.refObjectIDValue.IsChanged
                    || this.languageIDValue.IsChanged
                    || this.captionValue.IsChanged;
            }
        }
        #endregion IRevertibleChangeTracking
        #region IEditableObject
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Forwards to each wrapper in column order. Unlike RejectChanges and AcceptChanges,
            // the edit methods raise no change events themselves.
            this.idValue.BeginEdit();
            this.refObjectIDValue.BeginEdit();
            this.languageIDValue.BeginEdit();
            this.captionValue.BeginEdit();
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Cancels the edit on each wrapper in the same column order, with no events raised.
            this.idValue.CancelEdit();
            this.refObjectIDValue.CancelEdit();
            this.languageIDValue.CancelEdit();
            this.captionValue.CancelEdit();
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ends the edit on each wrapper in the same column order, again without raising
            // events.
            this.idValue.EndEdit();
            this.refObjectIDValue.EndEdit();
            this.languageIDValue.EndEdit();
            this.captionValue.EndEdit();
        }
        #endregion IEditableObject
        #region INotifyPropertyChanged
        /// <summary>
        /// The argument objects are cached as statics so that each notification reuses them instead
        /// of allocating. The final pair carries a null name, used for the all-properties
        /// notifications.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(idPropertyName);
        private static readonly System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(idPropertyName);
        private static readonly System.ComponentModel.PropertyChangingEventArgs refObjectIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(refObjectIDPropertyName);
        private static readonly System.ComponentModel.PropertyChangedEventArgs refObjectIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(refObjectIDPropertyName);
        private static readonly System.ComponentModel.PropertyChangingEventArgs languageIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(languageIDPropertyName);
        private static readonly System.ComponentModel.PropertyChangedEventArgs languageIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(languageIDPropertyName);
        private static readonly System.ComponentModel.PropertyChangingEventArgs captionPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(captionPropertyName);
        private static readonly System.ComponentModel.PropertyChangedEventArgs captionPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(captionPropertyName);
        private static readonly System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(null);
        private static readonly System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(null);

        /// <summary>
        /// Backing delegate for PropertyChanged. It is changed only by the compare-and-swap loops
        /// in the accessors below.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler oldHandler;
                // Lock-free subscribe. Read the current delegate, combine, and swap only if the
                // field still holds what was read. If another thread swapped in between,
                // CompareExchange returns that newer delegate, which differs from oldHandler, so
                // the loop retries with it.
                System.ComponentModel.PropertyChangedEventHandler currentHandler = _PropertyChanged;
                do
                {
                    oldHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(
                        ref _PropertyChanged, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                // Unsubscribe uses the same compare-and-swap retry, with Delegate.Remove in place
                // of Combine.
                System.ComponentModel.PropertyChangedEventHandler oldHandler;
                System.ComponentModel.PropertyChangedEventHandler currentHandler = _PropertyChanged;
                do
                {
                    oldHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(
                        ref _PropertyChanged, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }
        private void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Handlers run synchronously on the caller's thread. An exception from one escapes the
            // setter after the new value has already been stored.
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, args);
            }
        }
        #endregion INotifyPropertyChanged
        #region INotifyPropertyChanging
        /// <summary>
        /// Backing delegate for PropertyChanging, updated by the same compare-and-swap pattern as
        /// _PropertyChanged.
        /// </summary>
        System.ComponentModel.PropertyChangingEventHandler _PropertyChanging;

        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                System.ComponentModel.PropertyChangingEventHandler oldHandler;
                // Same lock-free retry as PropertyChanged.add: combine and swap until no other
                // thread has replaced the field in between.
                System.ComponentModel.PropertyChangingEventHandler currentHandler = _PropertyChanging;
                do
                {
                    oldHandler = currentHandler;
                    System.ComponentModel.PropertyChangingEventHandler newHandler = (System.ComponentModel.PropertyChangingEventHandler)System.Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangingEventHandler>(
                        ref _PropertyChanging, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                System.ComponentModel.PropertyChangingEventHandler oldHandler;
                // Same lock-free retry as PropertyChanged.remove.
                System.ComponentModel.PropertyChangingEventHandler currentHandler = _PropertyChanging;
                do
                {
                    oldHandler = currentHandler;
                    System.ComponentModel.PropertyChangingEventHandler newHandler = (System.ComponentModel.PropertyChangingEventHandler)System.Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangingEventHandler>(
                        ref _PropertyChanging, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }
        private void OnPropertyChanging(System.ComponentModel.PropertyChangingEventArgs args)
        {
            // This runs before each store, so an exception from a handler leaves the old value in
            // place.
            if (_PropertyChanging != null)
            {
                _PropertyChanging(this, args);
            }
        }
        #endregion INotifyPropertyChanging
        #region IEntity
        /// <summary>
        /// Plain flags outside the wrappers. IsChanged, AcceptChanges and RejectChanges do not
        /// touch them, and they are serialized under "S" and "I".
        /// </summary>
        private bool saved;
        private bool initialized;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced), System.ComponentModel.Browsable(false)]
        public bool Saved
        {
            get
            {
                return saved;
            }
            set
            {
                saved = value;
            }
        }
        /// <summary>
        /// Reachable only through the IEntity interface, unlike Saved, which is public.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced), System.ComponentModel.Browsable(false)]
        bool IEntity.Initialized
        {
            get
            {
                return initialized;
            }
            set
            {
                initialized = value;
            }
        }
        #endregion IEntity
        #region IDictionaryRecord
        /// <summary>
        /// The getter goes through the public properties. The setter goes through SetPropertyValue.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                return GetPropertyValue(propertyName);
            }
            set
            {
                SetPropertyValue(propertyName, value);
            }
        }
        public bool IsPropertyChanged(string propertyName)
        {
            // String switches compare exactly. "Caption" returns IsCaptionChanged, while "caption"
            // or an unknown name throws ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case refObjectIDPropertyName:
                    return IsRefObjectIDChanged;
                case languageIDPropertyName:
                    return IsLanguageIDChanged;
                case captionPropertyName:
                    return IsCaptionChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        private object GetPropertyValue(string propertyName)
        {
            // Values come back boxed: ID, RefObjectID and LanguageID as long, and Caption as
            // string. Unknown names throw ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case idPropertyName:
                    return ID;
                case refObjectIDPropertyName:
                    return RefObjectID;
                case languageIDPropertyName:
                    return LanguageID;
                case captionPropertyName:
                    return Caption;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        private void SetPropertyValue(string propertyName, object value)
        {
            // Unlike the typed setters, this writes straight to the wrapper with no equality check
            // and raises no PropertyChanging or PropertyChanged events. Unboxing needs the exact
            // type, so passing a boxed int 5 for "ID" throws InvalidCastException, while 5L works.
            switch (propertyName)
            {
                case idPropertyName:
                    idValue.Value = (long)value;
                    break;
                case refObjectIDPropertyName:
                    refObjectIDValue.Value = (long)value;
                    break;
                case languageIDPropertyName:
                    languageIDValue.Value = (long)value;
                    break;
                case captionPropertyName:
                    captionValue.Value = (string)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion IDictionaryRecord

        /// <summary>
        /// A null or an object of any other type becomes null through 'as', so the result is false.
        /// </summary>
        public override bool Equals(object other)
        {
            return this.Equals(other as MetadataTranslation);
        }
        public bool Equals(MetadataTranslation other)
        {
            if (other == null)
                return false;
            // Compares the wrapper objects with their own Equals rather than their Value
            // properties. All four columns must match, checked in column order, and the check
            // stops at the first mismatch.
            if (!other.idValue.Equals(this.idValue))
                return false;
            if (!other.refObjectIDValue.Equals(this.refObjectIDValue))
                return false;
            if (!other.languageIDValue.Equals(this.languageIDValue))
                return false;
            if (!other.captionValue.Equals(this.captionValue))
                return false;
            return true;
        }
        public override int GetHashCode()
        {
            // Starts from a fixed seed and XORs in each wrapper's hash. XOR ignores order, so two
            // records whose wrapper hashes trade places get the same hash, while Equals still
            // tells them apart.
            return 19088743 ^
                this.idValue.GetHashCode() ^
                this.refObjectIDValue.GetHashCode() ^
                this.languageIDValue.GetHashCode() ^
                this.captionValue.GetHashCode();
        }
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
        {
            // Builds a new descriptor on every access, because StaticClassDescriptor caches
            // nothing.
            get
            {
                return StaticClassDescriptor;
            }
        }
        /// <summary>
        /// Exported to MEF under the contract name "AllDescriptors". Each get builds a new
        /// descriptor.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Descriptor id 150. The display format is the same "{Caption}" used by ToString,
                // and the filter list covers all four columns.
                var descriptor = new Ultima.ClassDescriptors.DictionaryDescriptor {
                    ID = 150,
                    Name = "MetadataTranslation",
                    Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation"),
                    Type = typeof(Ultima.Metadata.MetadataTranslation),
                    ImplementedInterfaces = new System.Collections.Generic.List<string>() { "IDictionaryRecord" },
                    TableName = "KERNEL.METADATA_TRANSLATIONS",
                    MapObjectName = "KERNEL.VMETADATA_TRANSLATIONS",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = "Metadata translations.",
                    Guid = new Guid("2b089ea9-f0f7-d6c0-0583-e8de57a83da8"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled=false,
                    DefaultSearchProperty = captionPropertyName,
                    ParentProperty = String.Empty,
                    FilterProperties = new System.Collections.Generic.List<string>() { idPropertyName, refObjectIDPropertyName, languageIDPropertyName, captionPropertyName },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                };
                // Property entries follow column order, and each ColumnName matches the Column
                // attribute on its property. Only Caption is typed String.
                var properties = new System.Collections.Generic.List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>();
                properties.Add(new Ultima.ClassDescriptors.DictionaryPropertyDescriptor { ID = 0, Name = idPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_ID"), Type = Ultima.ClassDescriptors.PropertyTypes.Int64, ColumnName = "ID", DefaultValue = String.Empty, Comments = "Identity.", StringSize = 0, IsRequired = true, IsTranslatable = false });
                properties.Add(new Ultima.ClassDescriptors.DictionaryPropertyDescriptor { ID = 0, Name = refObjectIDPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_RefObjectID"), Type = Ultima.ClassDescriptors.PropertyTypes.Int64, ColumnName = "REF_OBJ_ID", DefaultValue = String.Empty, Comments = "Translated object identity.", StringSize = 0, IsRequired = true, IsTranslatable = false });
                properties.Add(new Ultima.ClassDescriptors.DictionaryPropertyDescriptor { ID = 0, Name = languageIDPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_LanguageID"), Type = Ultima.ClassDescriptors.PropertyTypes.Int64, ColumnName = "LANG_ID", DefaultValue = String.Empty, Comments = "Language identity.", StringSize = 0, IsRequired = true, IsTranslatable = false });
                properties.Add(new Ultima.ClassDescriptors.DictionaryPropertyDescriptor { ID = 0, Name = captionPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_Caption"), Type = Ultima.ClassDescriptors.PropertyTypes.String, ColumnName = "CAPTION", DefaultValue = String.Empty, Comments = "Caption.", StringSize = 0, IsRequired = true, IsTranslatable = false });
                descriptor.Properties = properties;
                // Lookup entries cover only ID and Caption.
                var lookupProperties = new System.Collections.Generic.List<Ultima.ClassDescriptors.LookupPropertyDescriptor>();
                lookupProperties.Add(new Ultima.ClassDescriptors.LookupPropertyDescriptor { ID = 0, Name = idPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_Lookup__ID"), Comments=null });
                lookupProperties.Add(new Ultima.ClassDescriptors.LookupPropertyDescriptor { ID = 0, Name = captionPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_Lookup__Caption"), Comments=null });
                descriptor.LookupProperties = lookupProperties;
                return descriptor;
            }
        }
#pragma warning disable RECS0154
        /// <summary>
        /// Exported as a MEF method under the contract name "DescriptorLocator". Id 150 yields a
        /// descriptor of this class, while any other id, such as 151, yields null.
        /// </summary>
        [Export("DescriptorLocator")]
        private static Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 150:
                    // Builds the same descriptor as StaticClassDescriptor, field for field. A
                    // change to either builder must be copied to the other so that both routes
                    // describe the class the same way.
                    var descriptor = new Ultima.ClassDescriptors.DictionaryDescriptor {
                        ID = 150,
                        Name = "MetadataTranslation",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation"),
                        Type = typeof(Ultima.Metadata.MetadataTranslation),
                        ImplementedInterfaces = new System.Collections.Generic.List<string>() { "IDictionaryRecord" },
                        TableName = "KERNEL.METADATA_TRANSLATIONS",
                        MapObjectName = "KERNEL.VMETADATA_TRANSLATIONS",
                        SequenceName = "KERNEL.OBJECTS_SEQ",
                        Comments = "Metadata translations.",
                        Guid = new Guid("2b089ea9-f0f7-d6c0-0583-e8de57a83da8"),
                        DisplayFormat = ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = false,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled=false,
                        DefaultSearchProperty = captionPropertyName,
                        ParentProperty = String.Empty,
                        FilterProperties = new System.Collections.Generic.List<string>() { idPropertyName, refObjectIDPropertyName, languageIDPropertyName, captionPropertyName },
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null,
                    };
                    var properties = new System.Collections.Generic.List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>();
                    properties.Add(new Ultima.ClassDescriptors.DictionaryPropertyDescriptor { ID = 0, Name = idPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_ID"), Type = Ultima.ClassDescriptors.PropertyTypes.Int64, ColumnName = "ID", DefaultValue = String.Empty, Comments = "Identity.", StringSize = 0, IsRequired = true, IsTranslatable = false });
                    properties.Add(new Ultima.ClassDescriptors.DictionaryPropertyDescriptor { ID = 0, Name = refObjectIDPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_RefObjectID"), Type = Ultima.ClassDescriptors.PropertyTypes.Int64, ColumnName = "REF_OBJ_ID", DefaultValue = String.Empty, Comments = "Translated object identity.", StringSize = 0, IsRequired = true, IsTranslatable = false });
                    properties.Add(new Ultima.ClassDescriptors.DictionaryPropertyDescriptor { ID = 0, Name = languageIDPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_LanguageID"), Type = Ultima.ClassDescriptors.PropertyTypes.Int64, ColumnName = "LANG_ID", DefaultValue = String.Empty, Comments = "Language identity.", StringSize = 0, IsRequired = true, IsTranslatable = false });
                    properties.Add(new Ultima.ClassDescriptors.DictionaryPropertyDescriptor { ID = 0, Name = captionPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_Caption"), Type = Ultima.ClassDescriptors.PropertyTypes.String, ColumnName = "CAPTION", DefaultValue = String.Empty, Comments = "Caption.", StringSize = 0, IsRequired = true, IsTranslatable = false });
                    descriptor.Properties = properties;
                    var lookupProperties = new System.Collections.Generic.List<Ultima.ClassDescriptors.LookupPropertyDescriptor>();
                    lookupProperties.Add(new Ultima.ClassDescriptors.LookupPropertyDescriptor { ID = 0, Name = idPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_Lookup__ID"), Comments=null });
                    lookupProperties.Add(new Ultima.ClassDescriptors.LookupPropertyDescriptor { ID = 0, Name = captionPropertyName, Caption = Ultima.Localization.ResourceHelper.GetString(typeof(MetadataTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTranslation_Lookup__Caption"), Comments=null });
                    descriptor.LookupProperties = lookupProperties;
                    return descriptor;
                // Any id other than 150 returns null, so callers must check the result.
                default:
                    return null;
            }
        }
#pragma warning restore RECS0154
        public override string ToString()
        {
            try
            {
                // Fills ValueDisplayFormat from this instance, so a record normally prints as its
                // Caption.
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            }
            catch (System.FormatException e)
            {
                // A FormatException is traced and turned into a message string, so ToString does
                // not throw it.
                System.Diagnostics.Trace.WriteLine(e.ToString());
                return String.Format("MetadataTranslation.DisplayFormat references a property that doesn't exist. {0}", e.Message);
            }
        }
        #region IDictionaryRecord
        /// <summary>
        /// Both stores are created lazily by the interface properties below. Until then they stay
        /// null.
        /// </summary>
        private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
        private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // With only a default case, every table name passed in throws
            // ArgumentOutOfRangeException.
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }
        /// <summary>
        /// Like SetLinkTable, this has no named cases, so any lookup throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }
        Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // Created on first access and reused afterward. The store is handed the two switch
                // methods above as its getter and setter.
                return linkTableStore ?? (linkTableStore = new Ultima.EditableObjects.KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }
        /// <summary>
        /// Has no named cases, so every dictionary table name throws ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
         /// <summary>
         /// Also has no named cases, so any dictionary table lookup throws
         /// ArgumentOutOfRangeException.
         /// </summary>
         private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Created lazily in the same way as LinkTables, and wired to the two
                // dictionary-table switch methods above.
                return dictionaryTableStore ?? (dictionaryTableStore = new Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }
        #endregion IDictionaryRecord
    }
    #endregion item definition
}
