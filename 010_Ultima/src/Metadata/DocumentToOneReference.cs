/*
 * Maps one row of a document-to-one reference table to an editable, change-tracked object, and
 * describes that table to the metadata layer. Each of the seven mapped columns is held in its own
 * EditableValue. The public setters, change flags, accept and reject, the edit methods, the string
 * indexer, equality and serialization all walk those seven fields in the same order. The
 * CaptionTranslations child table joins change tracking, equality and serialization, but not the
 * edit methods. Two exported static members build the same class descriptor, and CreateDescriptor
 * turns a record whose Property and RefDictionary are loaded into a DocumentReferenceDescriptor.
 */
namespace Ultima.Metadata {
    using System;
    using System.Reflection;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Linq;
    using System.Runtime.Serialization;
    using Ultima.ClassDescriptors;
    using Ultima.EditableObjects;
    using Ultima.Localization;
    using ComponentModel = System.ComponentModel;
    using Ultima.Toolbox;
    
    
    #region UserChanges
    ///<summary>
    ///Document references.
    ///</summary>
    #endregion
    [Serializable()]
    [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference")]
    [Table(Name = "KERNEL.VDOC_TOONEREFS")]
    public class DocumentToOneReference
        : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable,
          IRevertibleChangeTracking, IChangeTracking, IEditableObject,
          INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentToOneReference>
        { 
        
        #region Mapped properties
        
        /// <summary>
        /// This constant serves as the key's LINQ column name, as a switch label in the indexer
        /// helpers, and as the first filter and lookup property of both descriptors.
        /// CreateDescriptor also passes it to TrimTrailing, so changing its text changes all of
        /// these at once.
        /// </summary>
        const string idPropertyName = "ID";
        
        #region UserChanges
        ///<summary>
        ///Identity.
        ///</summary>
        #endregion
        [ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_ID")]
        [Column(Name = idPropertyName, IsPrimaryKey = true, CanBeNull = false)]
        public long ID {
            get {
                // Returns only the current value; whether it differs from the accepted value is
                // reported separately by IsIDChanged.
                return idValue.Value;
            }
            set {
                // Only a differing value goes through, so assigning the same ID raises no events
                // and leaves the change flag alone. PropertyChanging fires before the store, so
                // listeners still read the old value, and PropertyChanged fires after it. If a
                // PropertyChanged handler throws, the new value is already stored; if a
                // PropertyChanging handler throws, it is not. The other six setters follow the
                // same order with their own cached arguments.
                if (idValue.NotEqualsTo(value)) {
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        
        const string namePropertyName = "Name";
        
        #region UserChanges
        ///<summary>
        ///System name.
        ///</summary>
        #endregion
        [ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Name")]
        [Column(Name = "NAME", CanBeNull = false)]
        public string Name {
            get {
                return nameValue.Value;
            }
            set {
                // Same compare, notify, store, notify order as ID, using the cached "Name"
                // arguments; the descriptors name this property as DefaultSearchProperty.
                if (nameValue.NotEqualsTo(value)) {
                    OnPropertyChanging(namePropertyChangingArgs);
                    nameValue.Value = value;
                    OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }
        
        const string captionPropertyName = "Caption";
        
        #region UserChanges
        ///<summary>
        ///Localized name.
        ///</summary>
        #endregion
        [ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Caption")]
        [Column(Name = "CAPTION", CanBeNull = false)]
        public string Caption {
            get {
                return captionValue.Value;
            }
            set {
                // Caption is the only property the descriptors mark as translatable; its
                // per-language texts live in CaptionTranslations, which this setter does not
                // touch.
                if (captionValue.NotEqualsTo(value)) {
                    OnPropertyChanging(captionPropertyChangingArgs);
                    captionValue.Value = value;
                    OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }
        
        const string devCommentsPropertyName = "DevComments";
        
        #region UserChanges
        ///<summary>
        ///Comments for developers.
        ///</summary>
        #endregion
        [ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DevComments")]
        [Column(Name = "DEV_COMMENT")]
        public string DevComments {
            get {
                return devCommentsValue.Value;
            }
            set {
                // DevComments is the only mapped column without CanBeNull = false, and the only
                // property the descriptors mark as not required. When it is null, CreateDescriptor
                // uses Caption in its place.
                if (devCommentsValue.NotEqualsTo(value)) {
                    OnPropertyChanging(devCommentsPropertyChangingArgs);
                    devCommentsValue.Value = value;
                    OnPropertyChanged(devCommentsPropertyChangedArgs);
                }
            }
        }
        
        const string documentTypeIDPropertyName = "DocumentTypeID";
        
        #region UserChanges
        ///<summary>
        ///Document type identity.
        ///</summary>
        #endregion
        [ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DocumentTypeID")]
        [Column(Name = "DOC_TYPE_OBJ_ID", CanBeNull = false)]
        public long DocumentTypeID {
            get {
                return documentTypeIDValue.Value;
            }
            set {
                // Changing this ID does not update the DocumentType reference property, which is a
                // plain auto-property, so the two can disagree until the reference is loaded
                // again.
                if (documentTypeIDValue.NotEqualsTo(value)) {
                    OnPropertyChanging(documentTypeIDPropertyChangingArgs);
                    documentTypeIDValue.Value = value;
                    OnPropertyChanged(documentTypeIDPropertyChangedArgs);
                }
            }
        }

        const string propertyIDPropertyName = "PropertyID";

        #region UserChanges
        ///<summary>
        ///Referencing property.
        ///</summary>
        #endregion
        [ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_PropertyID")]
        [Column(Name = "PROP_OBJ_ID", CanBeNull = false)]
        public long PropertyID {
            get {
                return propertyIDValue.Value;
            }
            set {
                // CreateDescriptor reads Property.Name from the loaded reference, not this ID, so
                // changing only the ID has no effect on the descriptor it produces.
                if (propertyIDValue.NotEqualsTo(value)) {
                    OnPropertyChanging(propertyIDPropertyChangingArgs);
                    propertyIDValue.Value = value;
                    OnPropertyChanged(propertyIDPropertyChangedArgs);
                }
            }
        }

        const string refDictionaryIDPropertyName = "RefDictionaryID";

        #region UserChanges
        ///<summary>
        ///Referenced dictionary ID.
        ///</summary>
        #endregion
        [ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_RefDictionaryID")]
        [Column(Name = "REF_DICT_OBJ_ID", CanBeNull = false)]
        public long RefDictionaryID {
            get {
                return refDictionaryIDValue.Value;
            }
            set {
                // As with PropertyID, CreateDescriptor works from the loaded RefDictionary object;
                // this ID only feeds the association join and change tracking.
                if (refDictionaryIDValue.NotEqualsTo(value)) {
                    OnPropertyChanging(refDictionaryIDPropertyChangingArgs);
                    refDictionaryIDValue.Value = value;
                    OnPropertyChanged(refDictionaryIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// ToString formats this pattern against the record. Both descriptors repeat the same text
        /// as DisplayFormat, so the three must be kept identical by hand.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}, {Caption}";

        #endregion
        
        #region Mapped references
        
        #region UserChanges
        ///<summary>
        ///Document type.
        ///</summary>
        #endregion
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DocumentType")]
        [Association(IsForeignKey = true, ThisKey = "DocumentTypeID", OtherKey = "ID")]
        public DocumentType DocumentType { get; set; }

        #region UserChanges
        ///<summary>
        ///Property.
        ///</summary>
        #endregion
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Property")]
        [Association(IsForeignKey = true, ThisKey = "PropertyID", OtherKey = "ID")]
        public DocumentProperty Property { get; set; }

        #region UserChanges
        ///<summary>
        ///Referenced dictionary.
        ///</summary>
        #endregion
        [LocalizedDisplayName(typeof(DocumentToOneReference), "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_RefDictionary")]
        [Association(IsForeignKey = true, ThisKey = "RefDictionaryID", OtherKey = "ID")]
        public Dictionary RefDictionary { get; set; }

        #region UserChanges
        ///<summary>
        ///Caption translations.
        ///</summary>
        #endregion
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

        #endregion
        
        #region Changed flags
        
        /// <summary>
        /// Each change flag reports only its own EditableValue. IsPropertyChanged maps the string
        /// names onto these flags, and IsChanged combines them with the flag of the translation
        /// table.
        /// </summary>
        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsIDChanged {
            get {
                return idValue.IsChanged;
            }
        }
        
        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsNameChanged {
            get {
                return nameValue.IsChanged;
            }
        }
        
        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged {
            get {
                return captionValue.IsChanged;
            }
        }
        
        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsDevCommentsChanged {
            get {
                return devCommentsValue.IsChanged;
            }
        }
        
        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsDocumentTypeIDChanged {
            get {
                return documentTypeIDValue.IsChanged;
            }
        }

        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsPropertyIDChanged {
            get {
                return propertyIDValue.IsChanged;
            }
        }

        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsRefDictionaryIDChanged {
            get {
                return refDictionaryIDValue.IsChanged;
            }
        }
        #endregion
        #region Initialization
        
        /// <summary>
        /// Starts with an empty translation table and forwards every ListChanged as a
        /// PropertyChanged named "CaptionTranslations", so a binding on the record notices edits to
        /// the child list. No PropertyChanging is raised for list edits. The lambda captures this
        /// record, so the table's handler keeps the record reachable for as long as the table is.
        /// </summary>
        public DocumentToOneReference() {
            CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }

        #region Private fields
        EditableValue<long> idValue;
        EditableValue<string> nameValue;
        EditableValue<string> captionValue;
        EditableValue<string> devCommentsValue;
        /// <summary>
        /// The three foreign keys start at -1, the same value both descriptors give as their
        /// DefaultValue, so a new record holds -1 in each until it is assigned.
        /// </summary>
        EditableValue<long> documentTypeIDValue = new EditableValue<long>(-1L);
        EditableValue<long> propertyIDValue = new EditableValue<long>(-1L);
        EditableValue<long> refDictionaryIDValue = new EditableValue<long>(-1L);
        /// <summary>
        /// These two flags sit outside change tracking. They are serialized as "S" and "I", but
        /// Equals, GetHashCode, IsChanged and the copy constructor ignore them, so a copy starts
        /// with both false.
        /// </summary>
        bool saved;
        bool initialized;
        #endregion

        #endregion
        
        #region Copy constructor

        /// <summary>
        /// Runs the default constructor first, so a null argument yields a record exactly like a
        /// default-constructed one. Otherwise each EditableValue is rebuilt from the other's. The
        /// DocumentType, Property and RefDictionary references are not copied and stay null, so a
        /// copy cannot call CreateDescriptor until they are set.
        /// </summary>
        public DocumentToOneReference(DocumentToOneReference other)
            : this() {
            if (other != null) {
                idValue = new EditableValue<long>(other.idValue);
                nameValue = new EditableValue<string>(other.nameValue);
                captionValue = new EditableValue<string>(other.captionValue);
                devCommentsValue = new EditableValue<string>(other.devCommentsValue);
                documentTypeIDValue = new EditableValue<long>(other.documentTypeIDValue);
                propertyIDValue = new EditableValue<long>(other.propertyIDValue);
                refDictionaryIDValue = new EditableValue<long>(other.refDictionaryIDValue);
                // The table created by this() is replaced here. The new table needs its own
                // subscription, which is why the ListChanged line is repeated below.
                CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                // Every row is copied with the MetadataTranslation copy constructor, so editing a
                // translation in the copy leaves the original's rows as they were.
                CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            }
        }

        #endregion
        
        #region Serialization constructor
        /// <summary>
        /// Does not chain to this(), so it builds and subscribes the translation table itself. Each
        /// EditableValue receives the incoming context state with a distinct index from 0 to 6 as
        /// additional data. The pairing of index and field must match GetObjectData exactly, or a
        /// value would be restored from another field's entries.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DocumentToOneReference(SerializationInfo info, StreamingContext context) {
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            documentTypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            propertyIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
            refDictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
            // The table and the three references are read back whole with GetValue under the same
            // keys GetObjectData writes. The cast throws if a stored object has a different type.
            CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            DocumentType = (DocumentType)info.GetValue("DocumentType", typeof(DocumentType));
            Property = (DocumentProperty)info.GetValue("Property", typeof(DocumentProperty));
            RefDictionary = (Dictionary)info.GetValue("RefDictionary", typeof(Dictionary));
        }

        /// <summary>
        /// Writes the two flags, then the seven values with indexes 0 to 6, then the translation
        /// table and the three references. Serializing a record therefore also serializes whatever
        /// DocumentType, Property and RefDictionary it currently holds, including null. Being an
        /// explicit implementation, it is reached only through ISerializable.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
            documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            propertyIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
            refDictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
            info.AddValue("CaptionTranslations", CaptionTranslations);
            info.AddValue("DocumentType", DocumentType);
            info.AddValue("Property", Property);
            info.AddValue("RefDictionary", RefDictionary);
        }
        #endregion
        
        #region IClonable members
        
        /// <summary>
        /// Delegates to the copy constructor, so a clone has its own translation rows, no
        /// references, and both flags reset to false.
        /// </summary>
        object ICloneable.Clone() {
            return new DocumentToOneReference(this);
        }
        #endregion
        
        #region IChangeTracking members
        
        /// <summary>
        /// Does nothing when IsChanged is false. Otherwise it brackets the rollback of all seven
        /// values and the translation table between one PropertyChanging and one PropertyChanged
        /// with a null name. A null name means all properties, so no per-property events are raised
        /// for the values that revert.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges() {
            if (IsChanged) {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                nameValue.RejectChanges();
                captionValue.RejectChanges();
                devCommentsValue.RejectChanges();
                documentTypeIDValue.RejectChanges();
                propertyIDValue.RejectChanges();
                refDictionaryIDValue.RejectChanges();
                CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Mirrors RejectChanges: a no-op when nothing has changed; otherwise it commits every
        /// value and the translation table inside the same pair of all-property events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges() {
            if (IsChanged) {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                nameValue.AcceptChanges();
                captionValue.AcceptChanges();
                devCommentsValue.AcceptChanges();
                documentTypeIDValue.AcceptChanges();
                propertyIDValue.AcceptChanges();
                refDictionaryIDValue.AcceptChanges();
                CaptionTranslations.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsChanged {
            get {
                // The non-short-circuit | reads every flag, but the result is the same as with ||:
                // true when any of the seven values or the translation table reports a change.
                // Because SetDictionaryTable accepts changes right after loading, loaded
                // translations alone do not make a record changed.
                return idValue.IsChanged |
                    nameValue.IsChanged |
                    captionValue.IsChanged |
                    devCommentsValue.IsChanged |
                    documentTypeIDValue.IsChanged |
                    propertyIDValue.IsChanged |
                    refDictionaryIDValue.IsChanged |
                    CaptionTranslations.IsChanged;
            }
        }
        #endregion
        
        #region IEditableObject members
        
        /// <summary>
        /// Forwards only to the seven values; the translation table is not part of the edit. It
        /// raises no PropertyChanging or PropertyChanged, and neither do CancelEdit or EndEdit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit() {
            idValue.BeginEdit();
            nameValue.BeginEdit();
            captionValue.BeginEdit();
            devCommentsValue.BeginEdit();
            documentTypeIDValue.BeginEdit();
            propertyIDValue.BeginEdit();
            refDictionaryIDValue.BeginEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit() {
            // Reaches the same seven values and nothing else, so translation rows added or removed
            // after BeginEdit are not undone here.
            idValue.CancelEdit();
            nameValue.CancelEdit();
            captionValue.CancelEdit();
            devCommentsValue.CancelEdit();
            documentTypeIDValue.CancelEdit();
            propertyIDValue.CancelEdit();
            refDictionaryIDValue.CancelEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit() {
            // Ends the edit on the seven values only, in the same order as BeginEdit. The
            // translation table keeps its own change state, which only AcceptChanges or
            // RejectChanges settles.
            idValue.EndEdit();
            nameValue.EndEdit();
            captionValue.EndEdit();
            devCommentsValue.EndEdit();
            documentTypeIDValue.EndEdit();
            propertyIDValue.EndEdit();
            refDictionaryIDValue.EndEdit();
        }
        #endregion

        #region INotifyPropertyChanged members

        /// <summary>
        /// Backing delegate for PropertyChanged. It is null while nobody is subscribed, which is
        /// what OnPropertyChanged checks.
        /// </summary>
        ComponentModel.PropertyChangedEventHandler propertyChanged;

        public event ComponentModel.PropertyChangedEventHandler PropertyChanged {
            // Lock-free subscribe: the current delegate is read and combined with the new handler,
            // and the result is swapped in only if the field still holds what was read. If another
            // thread changed it meanwhile, CompareExchange returns that newer delegate and the
            // loop retries with it, so concurrent subscriptions are not lost.
            add {
                ComponentModel.PropertyChangedEventHandler handler = propertyChanged;
                ComponentModel.PropertyChangedEventHandler value2;
                do {
                    value2 = handler;
                    ComponentModel.PropertyChangedEventHandler value3 = 
                        (ComponentModel.PropertyChangedEventHandler)Delegate.Combine(value2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value3, value2);
                }
                while ((object)handler != (object)value2);
            }
            // Same retry loop using Delegate.Remove. Removing a handler that was never added
            // leaves the list unchanged, and removing the last one sets the field back to null.
            remove {
                ComponentModel.PropertyChangedEventHandler handler = propertyChanged;
                ComponentModel.PropertyChangedEventHandler value2;
                do {
                    value2 = handler;
                    ComponentModel.PropertyChangedEventHandler value3 = 
                        (ComponentModel.PropertyChangedEventHandler)Delegate.Remove(value2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value3, value2);
                }
                while ((object)handler != (object)value2);
            }
        }

        /// <summary>
        /// Raises the event synchronously on the caller's thread, with this record as sender. With
        /// no subscribers it does nothing, and handler exceptions propagate to whichever setter or
        /// method called it.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args) {
            if (null != propertyChanged) {
                propertyChanged(this, args);
            }
        }
        #endregion

        #region INotifyPropertyChanging members

        /// <summary>
        /// Backing delegate for PropertyChanging, managed the same way as propertyChanged.
        /// </summary>
        ComponentModel.PropertyChangingEventHandler propertyChanging;

        
        public event ComponentModel.PropertyChangingEventHandler PropertyChanging {
            // Same compare-and-swap loop as PropertyChanged.add, so subscriptions from several
            // threads all end up in the combined delegate.
            add {
                ComponentModel.PropertyChangingEventHandler handler = propertyChanging;
                ComponentModel.PropertyChangingEventHandler value2;
                do {
                    value2 = handler;
                    ComponentModel.PropertyChangingEventHandler value3 =
                        (ComponentModel.PropertyChangingEventHandler)Delegate.Combine(value2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanging, value3, value2);
                }
                while ((object)handler != (object)value2);
            }
            // Same retry loop with Delegate.Remove; an unknown handler leaves the list as it was.
            remove {
                ComponentModel.PropertyChangingEventHandler handler = propertyChanging;
                ComponentModel.PropertyChangingEventHandler value2;
                do {
                    value2 = handler;
                    ComponentModel.PropertyChangingEventHandler value3 =
                        (ComponentModel.PropertyChangingEventHandler)Delegate.Remove(value2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanging, value3, value2);
                }
                while ((object)handler != (object)value2);
            }
        }
        
        /// <summary>
        /// Called before a value is stored. A handler that throws stops the setter, so the old
        /// value remains.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args) {
            if (null != propertyChanging) {
                propertyChanging(this, args);
            }
        }
        #endregion
        
        #region IEntity members

        /// <summary>
        /// A plain flag with no events and no change tracking. A copy starts false, while
        /// serialization preserves it under "S".
        /// </summary>
        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        public bool Saved {
            get {
                return saved;
            }
            set {
                saved = value;
            }
        }

        /// <summary>
        /// Explicit IEntity implementation, reachable only through that interface; stored under "I"
        /// when serialized.
        /// </summary>
        [ComponentModel.Browsable(false)]
        [ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
        bool IEntity.Initialized {
            get {
                return initialized;
            }
            set {
                initialized = value;
            }
        }

        /// <summary>
        /// Gets and sets the seven mapped values by their property-name constants. Any other name,
        /// including "CaptionTranslations" and the three reference names, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public object this[string propertyName] {
            get {
                return GetPropertyValue(propertyName);
            }
            set {
                SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Accepts the same seven names as the indexer. The translation list has no entry here, so
        /// its changes can be seen only through IsChanged.
        /// </summary>
        public bool IsPropertyChanged(string propertyName) {
            switch (propertyName) {
                case idPropertyName:
                    return IsIDChanged;
                case namePropertyName:
                    return IsNameChanged;
                case captionPropertyName:
                    return IsCaptionChanged;
                case devCommentsPropertyName:
                    return IsDevCommentsChanged;
                case documentTypeIDPropertyName:
                    return IsDocumentTypeIDChanged;
                case propertyIDPropertyName:
                    return IsPropertyIDChanged;
                case refDictionaryIDPropertyName:
                    return IsRefDictionaryIDChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the value as object, so the three ID fields and the foreign keys arrive as boxed
        /// long values and the other three as string or null.
        /// </summary>
        private object GetPropertyValue(string propertyName) {
            switch (propertyName) {
                case idPropertyName:
                    return idValue.Value;
                case namePropertyName:
                    return nameValue.Value;
                case captionPropertyName:
                    return captionValue.Value;
                case devCommentsPropertyName:
                    return devCommentsValue.Value;
                case documentTypeIDPropertyName:
                    return documentTypeIDValue.Value;
                case propertyIDPropertyName:
                    return propertyIDValue.Value;
                case refDictionaryIDPropertyName:
                    return refDictionaryIDValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Writes straight into the EditableValue, skipping the NotEqualsTo check and both events,
        /// so a binding is not told about changes made through the indexer. For the long fields,
        /// the casts need a boxed long: 5L works, while a boxed int 5 throws InvalidCastException
        /// and null throws NullReferenceException. The string fields accept null, but any
        /// non-string value throws InvalidCastException.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value) {
            switch (propertyName) {
                case idPropertyName:
                    idValue.Value = (long)value;
                    break;
                case namePropertyName:
                    nameValue.Value = (string)value;
                    break;
                case captionPropertyName:
                    captionValue.Value = (string)value;
                    break;
                case devCommentsPropertyName:
                    devCommentsValue.Value = (string)value;
                    break;
                case documentTypeIDPropertyName:
                    documentTypeIDValue.Value = (long)value;
                    break;
                case propertyIDPropertyName:
                    propertyIDValue.Value = (long)value;
                    break;
                case refDictionaryIDPropertyName:
                    refDictionaryIDValue.Value = (long)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion
        
        #region Object.Equals/GetHashCode override
        
        /// <summary>
        /// The as cast yields null for null or for any object that is not a DocumentToOneReference,
        /// and Equals(DocumentToOneReference) returns false for that.
        /// </summary>
        public override bool Equals(object other) {
            return Equals(other as DocumentToOneReference);
        }

        /// <summary>
        /// Value equality over the seven EditableValues, compared with their own Equals, followed
        /// by the translation lists. The flags and the three references are not compared, so two
        /// records loaded with different reference objects can still be equal.
        /// </summary>
        public bool Equals(DocumentToOneReference other) {
            if (other == null) {
                return false;
            }

            if (!other.idValue.Equals(idValue)) {
                return false;
            }

            if (!other.nameValue.Equals(nameValue)) {
                return false;
            }

            if (!other.captionValue.Equals(captionValue)) {
                return false;
            }

            if (!other.devCommentsValue.Equals(devCommentsValue)) {
                return false;
            }

            if (!other.documentTypeIDValue.Equals(documentTypeIDValue)) {
                return false;
            }

            if (!other.propertyIDValue.Equals(propertyIDValue)) {
                return false;
            }

            if (!other.refDictionaryIDValue.Equals(refDictionaryIDValue)) {
                return false;
            }

            // Unequal when exactly one side has no table; both sides null counts as equal and
            // moves on to the true result.
            if ((other.CaptionTranslations == null) != (CaptionTranslations == null)) {
                return false;
            }

            if (other.CaptionTranslations != null) {
                // Different counts exit early, before the element-by-element comparison.
                if (other.CaptionTranslations.Count != CaptionTranslations.Count) {
                    return false;
                }

                // SequenceEqual compares rows in order using MetadataTranslation's Equals, so the
                // same translations in a different order make the records unequal.
                if (!other.CaptionTranslations.SequenceEqual(CaptionTranslations)) {
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// XOR of a fixed seed with the seven values' hashes. Leaving the translation list out
        /// still keeps equal records hashing alike, as long as EditableValue's Equals and
        /// GetHashCode agree. The hash follows mutable values, so a record edited while stored in a
        /// hash-based collection is not found again under its new hash.
        /// </summary>
        public override int GetHashCode() {
            return 19088743 ^
                idValue.GetHashCode() ^
                nameValue.GetHashCode() ^
                captionValue.GetHashCode() ^
                devCommentsValue.GetHashCode() ^
                documentTypeIDValue.GetHashCode() ^
                propertyIDValue.GetHashCode() ^
                refDictionaryIDValue.GetHashCode();
        }
        #endregion
        
        #region Serializable data

        /// <summary>
        /// Event arguments are created once per type and shared by all instances. Each carries one
        /// fixed property name and is never modified here, so reusing them avoids an allocation on
        /// every set.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("ID");
        
        private static System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("ID");
        
        private static System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("Name");
        
        private static System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("Name");
        
        private static System.ComponentModel.PropertyChangingEventArgs captionPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("Caption");
        
        private static System.ComponentModel.PropertyChangedEventArgs captionPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("Caption");
        
        private static System.ComponentModel.PropertyChangingEventArgs devCommentsPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("DevComments");
        
        private static System.ComponentModel.PropertyChangedEventArgs devCommentsPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("DevComments");
        
        private static System.ComponentModel.PropertyChangingEventArgs documentTypeIDPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("DocumentTypeID");
        
        private static System.ComponentModel.PropertyChangedEventArgs documentTypeIDPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("DocumentTypeID");
        
        private static System.ComponentModel.PropertyChangingEventArgs propertyIDPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("PropertyID");
        
        private static System.ComponentModel.PropertyChangedEventArgs propertyIDPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("PropertyID");
        
        private static System.ComponentModel.PropertyChangingEventArgs refDictionaryIDPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("RefDictionaryID");
        
        private static System.ComponentModel.PropertyChangedEventArgs refDictionaryIDPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("RefDictionaryID");
        
        /// <summary>
        /// A null property name tells listeners that all properties may have changed; only
        /// RejectChanges and AcceptChanges use these two.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs(null);

        private static System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs(null);
        #endregion
        
        #region IClassDescriptorProvider members 
        
        /// <summary>
        /// Instance access to the static descriptor. Each read builds a new descriptor object, so
        /// two reads never return the same instance.
        /// </summary>
        [ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        [ComponentModel.Browsable(false)]
        public IClassDescriptor ClassDescriptor {
            get {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Exported under the "AllDescriptors" contract. The Table attribute on the class names the
        /// same object as MapObjectName here, not TableName.
        /// </summary>
        [System.ComponentModel.Composition.Export("AllDescriptors")]
        [ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor {
            get {
                // The ID 133 must equal the case label in GetDescriptorByID. DisplayFormat must
                // match ValueDisplayFormat, and FilterProperties lists all seven mapped names in
                // class order.
                DictionaryDescriptor descriptor = new DictionaryDescriptor {
                    ID = 133L, 
                    Name = "DocumentToOneReference", 
                    Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference"), 
                    Type = typeof(DocumentToOneReference), 
                    ImplementedInterfaces = new List<string> {
                            "IDictionaryRecord"}, 
                    TableName = "KERNEL.DOC_TOONEREFS", 
                    MapObjectName = "KERNEL.VDOC_TOONEREFS", 
                    SequenceName = "KERNEL.OBJECTS_SEQ", 
                    Comments = "Document references.", 
                    Guid = new System.Guid("cde0f129-b032-27b0-3a83-49c4e8acf86d"), 
                    DisplayFormat = "{Name}, {Caption}", 
                    IsCached = false, 
                    IsSmall = false, 
                    IsKernel = true, 
                    TransparentTranslation = false, 
                    NotificationEnabled = false, 
                    DefaultSearchProperty = "Name", 
                    ParentProperty = string.Empty, 
                    FilterProperties = 
                            new List<string> {
                                    idPropertyName, 
                                    namePropertyName, 
                                    captionPropertyName, 
                                    devCommentsPropertyName, 
                                    documentTypeIDPropertyName, 
                                    propertyIDPropertyName, 
                                    refDictionaryIDPropertyName}, 
                    IconName = null, 
                    LargeIconName = null, 
                    Icon = null, 
                    LargeIcon = null};
                // One entry per mapped column, in class order, each with entry ID 0. ColumnName
                // repeats the Column attributes, DefaultValue "-1" mirrors the foreign-key field
                // initializers, and IsRequired follows CanBeNull, with DevComments the only
                // optional entry.
                descriptor.Properties = 
                    new List<DictionaryPropertyDescriptor> {
                            new DictionaryPropertyDescriptor {
                                    ID = 0L, 
                                    Name = idPropertyName, 
                                    Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_ID"), 
                                    Type = PropertyTypes.Long, 
                                    ColumnName = idPropertyName, 
                                    DefaultValue = string.Empty, 
                                    Comments = "Identity.", 
                                    StringSize = 0, 
                                    IsRequired = true, 
                                    IsTranslatable = false}, 
                            new DictionaryPropertyDescriptor {
                                    ID = 0L, 
                                    Name = namePropertyName, 
                                    Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Name"), 
                                    Type = PropertyTypes.String, 
                                    ColumnName = "NAME", 
                                    DefaultValue = string.Empty, 
                                    Comments = "System name.", 
                                    StringSize = 0, 
                                    IsRequired = true, 
                                    IsTranslatable = false}, 
                            new DictionaryPropertyDescriptor {
                                    ID = 0L, 
                                    Name = captionPropertyName, 
                                    Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Caption"), 
                                    Type = PropertyTypes.String, 
                                    ColumnName = "CAPTION", 
                                    DefaultValue = string.Empty, 
                                    Comments = "Localized name.", 
                                    StringSize = 0, 
                                    IsRequired = true, 
                                    IsTranslatable = true}, 
                            new DictionaryPropertyDescriptor {
                                    ID = 0L, 
                                    Name = devCommentsPropertyName, 
                                    Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DevComments"), 
                                    Type = PropertyTypes.String, 
                                    ColumnName = "DEV_COMMENT", 
                                    DefaultValue = string.Empty, 
                                    Comments = "Comments for developers.", 
                                    StringSize = 0, 
                                    IsRequired = false, 
                                    IsTranslatable = false}, 
                            new DictionaryPropertyDescriptor {
                                    ID = 0L, 
                                    Name = documentTypeIDPropertyName, 
                                    Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DocumentTypeID"), 
                                    Type = PropertyTypes.Long, 
                                    ColumnName = "DOC_TYPE_OBJ_ID", 
                                    DefaultValue = "-1", 
                                    Comments = "Document type identity.", 
                                    StringSize = 0, 
                                    IsRequired = true, 
                                    IsTranslatable = false}, 
                            new DictionaryPropertyDescriptor {
                                    ID = 0L, 
                                    Name = propertyIDPropertyName, 
                                    Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_PropertyID"), 
                                    Type = PropertyTypes.Long, 
                                    ColumnName = "PROP_OBJ_ID", 
                                    DefaultValue = "-1", 
                                    Comments = "Referencing property.", 
                                    StringSize = 0, 
                                    IsRequired = true, 
                                    IsTranslatable = false}, 
                            new DictionaryPropertyDescriptor {
                                    ID = 0L, 
                                    Name = refDictionaryIDPropertyName, 
                                    Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_RefDictionaryID"), 
                                    Type = PropertyTypes.Long, 
                                    ColumnName = "REF_DICT_OBJ_ID", 
                                    DefaultValue = "-1", 
                                    Comments = "Referenced dictionary ID.", 
                                    StringSize = 0, 
                                    IsRequired = true, 
                                    IsTranslatable = false}};
                // One entry per reference property, with ThisKey naming the local key property.
                // GetClassDescriptor is a lambda, so a referenced type's descriptor is built only
                // when requested, not while this one is being built.
                descriptor.References = new List<DictionaryReferenceDescriptor> {
                    new DictionaryReferenceDescriptor {
                        ID = 0L, 
                        Name = "DocumentType", 
                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DocumentType"), 
                        Type = "DocumentType", 
                        ThisKey = documentTypeIDPropertyName, 
                        Comments = "Document type.", 
                        GetClassDescriptor = () => DocumentType.StaticClassDescriptor}, 
                    new DictionaryReferenceDescriptor {
                        ID = 0L, 
                        Name = "Property", 
                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Property"), 
                        Type = "DocumentProperty", 
                        ThisKey = propertyIDPropertyName, 
                        Comments = "Property.", 
                        GetClassDescriptor = () => DocumentProperty.StaticClassDescriptor}, 
                    new DictionaryReferenceDescriptor {
                        ID = 0L, 
                        Name = "RefDictionary", 
                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_RefDictionary"), 
                        Type = "Dictionary", 
                        ThisKey = refDictionaryIDPropertyName, 
                        Comments = "Referenced dictionary.", 
                        GetClassDescriptor = () => Dictionary.StaticClassDescriptor}};
                // Describes CaptionTranslations as a child list joined on the child's RefObjectID,
                // the same key as the association on the property. The name must match the one
                // GetDictionaryTable and SetDictionaryTable accept.
                descriptor.Lists = new List<DictionaryListDescriptor> {
                    new DictionaryListDescriptor {
                        Name = "CaptionTranslations", 
                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_CaptionTranslations"), 
                        Type = "MetadataTranslation", 
                        OtherKey = "RefObjectID", 
                        Comments = "Caption translations.", 
                        GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor}};
                // Lookup properties are ID, Name and Caption, with captions from their own
                // Lookup__ resource keys rather than the property captions.
                descriptor.LookupProperties = new List<LookupPropertyDescriptor> {
                    new LookupPropertyDescriptor {
                        ID = 0L, 
                        Name = idPropertyName, 
                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Lookup__ID"), 
                        Comments = null}, 
                    new LookupPropertyDescriptor {
                        ID = 0L, 
                        Name = namePropertyName, 
                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Lookup__Name"), 
                        Comments = null}, 
                    new LookupPropertyDescriptor {
                        ID = 0L, 
                        Name = captionPropertyName, 
                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Lookup__Caption"), 
                        Comments = null}};
                // Returns the newly built descriptor; nothing is cached between reads.
                return descriptor;
            }
        }

        /// <summary>
        /// Exported under the "DescriptorLocator" contract. For id 133 it builds the same
        /// descriptor as StaticClassDescriptor; for any other id it returns null. The two builders
        /// are separate code, so any change to one must be repeated in the other.
        /// </summary>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        static IBaseDescriptor GetDescriptorByID(long id) {
            switch (id) {
                case 133L:
                    // Same header fields as StaticClassDescriptor, including ID, tables, sequence,
                    // Guid and display format.
                    DictionaryDescriptor descriptor = new DictionaryDescriptor {
                        ID = 133L, 
                        Name = "DocumentToOneReference", 
                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference"), 
                        Type = typeof(DocumentToOneReference), 
                        ImplementedInterfaces = new List<string> {
                                "IDictionaryRecord"}, 
                        TableName = "KERNEL.DOC_TOONEREFS", 
                        MapObjectName = "KERNEL.VDOC_TOONEREFS", 
                        SequenceName = "KERNEL.OBJECTS_SEQ", 
                        Comments = "Document references.", 
                        Guid = new System.Guid("cde0f129-b032-27b0-3a83-49c4e8acf86d"), 
                        DisplayFormat = "{Name}, {Caption}", 
                        IsCached = false, 
                        IsSmall = false, 
                        IsKernel = true, 
                        TransparentTranslation = false, 
                        NotificationEnabled = false, 
                        DefaultSearchProperty = "Name", 
                        ParentProperty = string.Empty, 
                        FilterProperties = 
                                new List<string> {
                                        idPropertyName, 
                                        namePropertyName, 
                                        captionPropertyName, 
                                        devCommentsPropertyName, 
                                        documentTypeIDPropertyName, 
                                        propertyIDPropertyName, 
                                        refDictionaryIDPropertyName}, 
                        IconName = null, 
                        LargeIconName = null, 
                        Icon = null, 
                        LargeIcon = null};
                    // Property entries identical to those in StaticClassDescriptor, in the same
                    // order and with the same defaults and flags.
                    descriptor.Properties = 
                        new List<DictionaryPropertyDescriptor> {
                                new DictionaryPropertyDescriptor {
                                        ID = 0L, 
                                        Name = idPropertyName, 
                                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_ID"), 
                                        Type = PropertyTypes.Long, 
                                        ColumnName = idPropertyName, 
                                        DefaultValue = string.Empty, 
                                        Comments = "Identity.", 
                                        StringSize = 0, 
                                        IsRequired = true, 
                                        IsTranslatable = false}, 
                                new DictionaryPropertyDescriptor {
                                        ID = 0L, 
                                        Name = namePropertyName, 
                                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Name"), 
                                        Type = PropertyTypes.String, 
                                        ColumnName = "NAME", 
                                        DefaultValue = string.Empty, 
                                        Comments = "System name.", 
                                        StringSize = 0, 
                                        IsRequired = true, 
                                        IsTranslatable = false}, 
                                new DictionaryPropertyDescriptor {
                                        ID = 0L, 
                                        Name = captionPropertyName, 
                                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Caption"), 
                                        Type = PropertyTypes.String, 
                                        ColumnName = "CAPTION", 
                                        DefaultValue = string.Empty, 
                                        Comments = "Localized name.", 
                                        StringSize = 0, 
                                        IsRequired = true, 
                                        IsTranslatable = true}, 
                                new DictionaryPropertyDescriptor {
                                        ID = 0L, 
                                        Name = devCommentsPropertyName, 
                                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DevComments"), 
                                        Type = PropertyTypes.String, 
                                        ColumnName = "DEV_COMMENT", 
                                        DefaultValue = string.Empty, 
                                        Comments = "Comments for developers.", 
                                        StringSize = 0, 
                                        IsRequired = false, 
                                        IsTranslatable = false}, 
                                new DictionaryPropertyDescriptor {
                                        ID = 0L, 
                                        Name = documentTypeIDPropertyName, 
                                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DocumentTypeID"), 
                                        Type = PropertyTypes.Long, 
                                        ColumnName = "DOC_TYPE_OBJ_ID", 
                                        DefaultValue = "-1", 
                                        Comments = "Document type identity.", 
                                        StringSize = 0, 
                                        IsRequired = true, 
                                        IsTranslatable = false}, 
                                new DictionaryPropertyDescriptor {
                                        ID = 0L, 
                                        Name = propertyIDPropertyName, 
                                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_PropertyID"), 
                                        Type = PropertyTypes.Long, 
                                        ColumnName = "PROP_OBJ_ID", 
                                        DefaultValue = "-1", 
                                        Comments = "Referencing property.", 
                                        StringSize = 0, 
                                        IsRequired = true, 
                                        IsTranslatable = false}, 
                                new DictionaryPropertyDescriptor {
                                        ID = 0L, 
                                        Name = refDictionaryIDPropertyName, 
                                        Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_RefDictionaryID"), 
                                        Type = PropertyTypes.Long, 
                                        ColumnName = "REF_DICT_OBJ_ID", 
                                        DefaultValue = "-1", 
                                        Comments = "Referenced dictionary ID.", 
                                        StringSize = 0, 
                                        IsRequired = true, 
                                        IsTranslatable = false}};
                    // The reference entries match StaticClassDescriptor's. The fully qualified
                    // DocumentType type name resolves to the type, not to the instance property of
                    // the same name.
                    descriptor.References = new List<DictionaryReferenceDescriptor> {
                        new DictionaryReferenceDescriptor {
                            ID = 0L, 
                            Name = "DocumentType", 
                            Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_DocumentType"), 
                            Type = "DocumentType", 
                            ThisKey = documentTypeIDPropertyName, 
                            Comments = "Document type.", 
                            GetClassDescriptor = () => Ultima.Metadata.DocumentType.StaticClassDescriptor}, 
                        new DictionaryReferenceDescriptor {
                            ID = 0L, 
                            Name = "Property", 
                            Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Property"), 
                            Type = "DocumentProperty", 
                            ThisKey = propertyIDPropertyName, 
                            Comments = "Property.", 
                            GetClassDescriptor = () => DocumentProperty.StaticClassDescriptor}, 
                        new DictionaryReferenceDescriptor {
                            ID = 0L, 
                            Name = "RefDictionary", 
                            Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_RefDictionary"), 
                            Type = "Dictionary", 
                            ThisKey = refDictionaryIDPropertyName, 
                            Comments = "Referenced dictionary.", 
                            GetClassDescriptor = () => Dictionary.StaticClassDescriptor}};
                    // Same single list entry as in StaticClassDescriptor, keyed by RefObjectID.
                    descriptor.Lists = new List<DictionaryListDescriptor> {
                        new DictionaryListDescriptor {
                            Name = "CaptionTranslations", 
                            Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_CaptionTranslations"), 
                            Type = "MetadataTranslation", 
                            OtherKey = "RefObjectID", 
                            Comments = "Caption translations.", 
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor}};
                    // Same three lookup properties as in StaticClassDescriptor.
                    descriptor.LookupProperties = new List<LookupPropertyDescriptor> {
                        new LookupPropertyDescriptor {
                            ID = 0L, 
                            Name = idPropertyName, 
                            Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Lookup__ID"), 
                            Comments = null}, 
                        new LookupPropertyDescriptor {
                            ID = 0L, 
                            Name = namePropertyName, 
                            Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Lookup__Name"), 
                            Comments = null}, 
                        new LookupPropertyDescriptor {
                            ID = 0L, 
                            Name = captionPropertyName, 
                            Caption = ResourceHelper.GetString(typeof(DocumentToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentToOneReference_Lookup__Caption"), 
                            Comments = null}};
                    // Returns from inside the case, so only id 133 produces a descriptor.
                    return descriptor;
            }

            // Any id other than 133 ends here with null.
            return null;
        }
        #endregion
        
        #region To string

        public override string ToString() {
            // FormatWith fills the pattern from this record's properties.
            try {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException exc) {
                // A FormatException is written to Trace and turned into a readable message instead
                // of being thrown; any other exception propagates to the caller.
                System.Diagnostics.Trace.WriteLine(exc.ToString());
                return "DocumentToOneReference.DisplayFormat references a property that doesn't exist. " + exc.Message;
            }
        }
        #endregion
        
        #region IDictionaryRecord members
        #region LinkTables

        #region LinkTables members
        /// <summary>
        /// Creates the store on first access and reuses it afterwards. It forwards to GetLinkTable
        /// and SetLinkTable, which throw for every name, so any link-table lookup or assignment on
        /// this record fails.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables {
            get {
                return linkTableStore ?? (linkTableStore = 
                    new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
            // Throws for every name; no link table can be assigned to this record.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable(string linkTableName) {
            // Throws for every name; no link table can be read from this record.
            throw new ArgumentOutOfRangeException("linkTableName");
        }
        #endregion
        #endregion
        #region DictionaryLists

        #region DictionaryLists members
        /// <summary>
        /// Same lazy pattern as LinkTables, with a store forwarding to the two methods below, which
        /// know only "CaptionTranslations".
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists {
            get {
                return dictionaryTableStore ?? (dictionaryTableStore = 
                    new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        /// <summary>
        /// Only "CaptionTranslations" is accepted; any other name throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
            switch (dictionaryTableName) {
                case "CaptionTranslations":
                    // Copies the rows into the existing table rather than replacing it, so the
                    // ListChanged subscription and any binding to the table stay attached.
                    CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    // Accepts the copied rows straight away, so loaded translations are not
                    // reported as pending changes by IsChanged.
                    CaptionTranslations.AcceptChanges();
                    return;
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
            switch (dictionaryTableName) {
                case "CaptionTranslations":
                    // Returns the live table, so edits made through the store are edits to this
                    // record and show up in IsChanged.
                    return CaptionTranslations;
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Null until IDictionaryRecord.LinkTables is first read, then reused.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        
        /// <summary>
        /// Null until IDictionaryRecord.DictionaryLists is first read, then reused.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        /// <summary>
        /// Creates a document reference descriptor from this record.
        /// </summary>
        public Ultima.ClassDescriptors.DocumentReferenceDescriptor CreateDescriptor() {
            // Both references must be loaded objects; the IDs alone are not enough. RefDictionary
            // is checked first, so when both are missing the exception names RefDictionary.
            if (RefDictionary == null) {
                throw new ArgumentNullException("RefDictionary");
            } else if (Property == null) {
                throw new ArgumentNullException("Property");
            } else {
                DocumentReferenceDescriptor descriptor = new DocumentReferenceDescriptor();
                descriptor.ID = ID;
                // Name and Caption are each passed to TrimTrailing together with the "ID" key-name
                // constant and true.
                descriptor.Name = Name.TrimTrailing(idPropertyName, true);
                descriptor.Caption = Caption.TrimTrailing(idPropertyName, true);
                // ?? falls back only on null, so an empty DevComments gives empty Comments rather
                // than the caption.
                descriptor.Comments = DevComments ?? Caption;
                // ThisKey comes from the loaded Property's Name and Type from RefDictionary's
                // Name; PropertyID and RefDictionaryID are not read here.
                descriptor.ThisKey = Property.Name;
                descriptor.Type = RefDictionary.Name;
                // The method group binds this RefDictionary instance now, but its CreateDescriptor
                // runs only when the class descriptor is requested, using the dictionary's state
                // at that time.
                descriptor.GetClassDescriptor = RefDictionary.CreateDescriptor;
                return descriptor;
            }
        }
    }

}
