/*
 * Defines a change-tracked record that maps one row of document-property metadata, mirrored in
 * code by DocumentProperty. Each scalar column lives in its own EditableValue, and the public
 * setters raise PropertyChanging and PropertyChanged around each write. The two child lists, Tags
 * and CaptionTranslations, raise PropertyChanged whenever their contents change. Accept, reject,
 * edit and IsChanged all fan out to every value and list in a fixed order. Serialization, copying,
 * equality and a name-keyed indexer all walk the same eleven columns. Two static members build a
 * descriptor of the class, and CreateDescriptor turns an instance into a
 * DocumentPropertyDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ClassDescriptors;
namespace Ultima.Metadata
{
    /// <summary>
    /// A row entity combining several contracts: LINQ to SQL column mapping through the Table and
    /// Column attributes, custom ISerializable serialization, ICloneable through the copy
    /// constructor, and IRevertibleChangeTracking and IEditableObject forwarded to each field's
    /// EditableValue. It also provides property-change notification with its own event accessors
    /// and value equality over all columns and both lists. Every column setter follows the same
    /// pattern as ID.
    /// </summary>
    [Serializable]
    [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty")]
    [Table(Name = "KERNEL.VDOC_PROPERTIES")]
    public class DocumentProperty : global::Ultima.IDictionaryRecord, global::Ultima.EditableObjects.IBusinessObject, global::Ultima.EditableObjects.IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentProperty>
    { 	
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_ID")]
        public global::System.Int64 ID
        {
            get { return idValue.Value; }
            // Events fire only when NotEqualsTo reports a difference, so assigning the current
            // value again is silent. PropertyChanging goes out before the write and
            // PropertyChanged after it, so a listener on Changing still reads the old value
            // through the getter. The cached static event args are reused on every call instead of
            // allocating new ones.
            set
            {
                if (idValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_Name")]
        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true)]
        public global::System.String Name
        {
            // Name is the default search property in the class descriptor and is the first
            // placeholder in ValueDisplayFormat, so it appears in ToString output.
            get { return nameValue.Value; }
            set
            {
                if (nameValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(namePropertyChangingArgs);
                    nameValue.Value = value;
                    OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }

        [Browsable(true)]
        [Column(Name = "CAPTION", CanBeNull = false)]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_Caption")]
        public global::System.String Caption
        {
            // In the descriptor, Caption is the only column with IsTranslatable set, and
            // CaptionTranslations holds its per-language entries. It is also used as the fallback
            // for Comments in CreateDescriptor.
            get { return captionValue.Value; }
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

        [Column(Name = "DEV_COMMENT", CanBeNull = true)]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_DevComments")]
        [Browsable(true)]
        public global::System.String DevComments
        {
            // DevComments is one of the nullable columns, CanBeNull is true. CreateDescriptor uses
            // it as Comments only when it is null-free. A null value falls back to Caption, while
            // an empty string is passed through unchanged.
            get { return devCommentsValue.Value; }
            set
            {
                if (devCommentsValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(devCommentsPropertyChangingArgs);
                    devCommentsValue.Value = value;
                    OnPropertyChanged(devCommentsPropertyChangedArgs);
                }
            }
        }

        [Browsable(true)]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_DocumentTypeID")]
        [Column(Name = "DOC_TYPE_OBJ_ID", CanBeNull = false)]
        public global::System.Int64 DocumentTypeID
        {
            // The parameterless constructor starts this at -1, which matches the DefaultValue "-1"
            // in both descriptor listings. This is the foreign key that the DocumentType
            // association joins on; setting it does not touch the DocumentType reference.
            get { return documentTypeIDValue.Value; }
            set
            {
                if (documentTypeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(documentTypeIDPropertyChangingArgs);
                    documentTypeIDValue.Value = value;
                    OnPropertyChanged(documentTypeIDPropertyChangedArgs);
                }
            }
        }

        [Browsable(true)]
        [Column(Name = "COLUMN_NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_ColumnName")]
        public global::System.String ColumnName
        {
            // Maps to COLUMN_NAME and is copied straight into the descriptor built by
            // CreateDescriptor. It is also one of the four lookup properties listed in the class
            // descriptor.
            get { return columnNameValue.Value; }
            set
            {
                if (columnNameValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(columnNamePropertyChangingArgs);
                    columnNameValue.Value = value;
                    OnPropertyChanged(columnNamePropertyChangedArgs);
                }
            }
        }

        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_TypeID")]
        [Column(Name = "TYPE_ID", CanBeNull = false)]
        [Browsable(true)]
        public global::System.Int64 TypeID
        {
            // The constructor starts this at 1, matching the descriptor's DefaultValue "1".
            // CreateDescriptor casts it to the PropertyTypes enum. The Type association joins on
            // it, and that reference is not refreshed when this value changes.
            get { return typeIDValue.Value; }
            set
            {
                if (typeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(typeIDPropertyChangingArgs);
                    typeIDValue.Value = value;
                    OnPropertyChanged(typeIDPropertyChangedArgs);
                }
            }
        }

        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_IsRequired")]
        [Column(Name = "IS_REQUIRED", CanBeNull = false)]
        [Browsable(true)]
        public global::System.Boolean IsRequired
        {
            // The constructor starts this at false, as the descriptor's DefaultValue "false"
            // states. This column is distinct from the descriptor-level IsRequired flag that
            // describes the column itself.
            get { return isRequiredValue.Value; }
            set
            {
                if (isRequiredValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(isRequiredPropertyChangingArgs);
                    isRequiredValue.Value = value;
                    OnPropertyChanged(isRequiredPropertyChangedArgs);
                }
            }
        }

        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_IsMultilanguage")]
        [Column(Name = "IS_MULTILANGUAGE", CanBeNull = false)]
        [Browsable(true)]
        public global::System.Boolean IsMultilanguage
        {
            // The constructor starts this at false. CreateDescriptor copies it into the
            // descriptor's IsMultilanguage.
            get { return isMultilanguageValue.Value; }
            set
            {
                if (isMultilanguageValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(isMultilanguagePropertyChangingArgs);
                    isMultilanguageValue.Value = value;
                    OnPropertyChanged(isMultilanguagePropertyChangedArgs);
                }
            }
        }

        [Column(Name = "DEFAULT_VALUE", CanBeNull = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_DefaultValue")]
        public global::System.String DefaultValue
        {
            // Stored as text, whatever the property's real type is. CreateDescriptor passes the
            // string on unparsed, and null stays null.
            get { return defaultValueValue.Value; }
            set
            {
                if (defaultValueValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(defaultValuePropertyChangingArgs);
                    defaultValueValue.Value = value;
                    OnPropertyChanged(defaultValuePropertyChangedArgs);
                }
            }
        }

        [Browsable(true)]
        [Column(Name = "STRING_SIZE", CanBeNull = false)]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_StringSize")]
        public global::System.Int32 StringSize
        {
            // The constructor starts this at 256, matching DefaultValue "256" in both descriptor
            // listings. If one of those defaults changes, the constructor, the static descriptor
            // and GetDescriptorByID all need the same edit.
            get { return stringSizeValue.Value; }
            set
            {
                if (stringSizeValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(stringSizePropertyChangingArgs);
                    stringSizeValue.Value = value;
                    OnPropertyChanged(stringSizePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// A plain reference with no events, no change tracking and no part in Equals or
        /// GetHashCode. Setting it does not update DocumentTypeID, so the key and the loaded object
        /// can disagree until one is reassigned. It is carried through serialization under the key
        /// "DocumentType".
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "DocumentTypeID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_DocumentType")]
        public global::Ultima.Metadata.DocumentType DocumentType
        {
            get { return documentTypeValue; }
            set { documentTypeValue = value; }
        }

        /// <summary>
        /// Like DocumentType, this is an untracked reference keyed by TypeID. It is serialized
        /// under "Type" and is not copied by the copy constructor.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "TypeID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentProperty), "Ultima.Metadata.Classes.Resources", "DocumentProperty_Type")]
        public global::Ultima.Metadata.PropertyType Type
        {
            get { return typeValue; }
            set { typeValue = value; }
        }

        /// <summary>
        /// Backing fields for the two association references. The deserialization constructor fills
        /// them, and the parameterless and copy constructors leave them null.
        /// </summary>
        private global::Ultima.Metadata.DocumentType documentTypeValue;
        private global::Ultima.Metadata.PropertyType typeValue;

        /// <summary>
        /// Tags has a private setter and is assigned only in the constructors. Each assignment is
        /// followed by hooking ListChanged, so any list change raises PropertyChanged named "Tags".
        /// It takes part in IsChanged, AcceptChanges, RejectChanges and Equals, but not in
        /// GetHashCode.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags { get; private set; }
        /// <summary>
        /// CaptionTranslations is managed the same way as Tags and raises PropertyChanged named
        /// "CaptionTranslations" on any list change. Both lists are reached by name through
        /// DictionaryLists, using the keys "Tags" and "CaptionTranslations".
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }
        /// <summary>
        /// The Is…Changed properties each report one column's own IsChanged flag. They are hidden
        /// from designers and used by IsPropertyChanged to answer by name. There is no such flag
        /// for the Tags or CaptionTranslations lists, whose state is seen only through the
        /// aggregate IsChanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged
        {
            get { return idValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsNameChanged
        {
            get { return nameValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsCaptionChanged
        {
            get { return captionValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDevCommentsChanged
        {
            get { return devCommentsValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDocumentTypeIDChanged
        {
            get { return documentTypeIDValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsColumnNameChanged
        {
            get { return columnNameValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsTypeIDChanged
        {
            get { return typeIDValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIsRequiredChanged
        {
            get { return isRequiredValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIsMultilanguageChanged
        {
            get { return isMultilanguageValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDefaultValueChanged
        {
            get { return defaultValueValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsStringSizeChanged
        {
            get { return stringSizeValue.IsChanged; }
        }
        /// <summary>
        /// Only the columns with a non-null default get a value here: DocumentTypeID -1, TypeID 1,
        /// IsRequired false, IsMultilanguage false and StringSize 256. Both lists are created empty
        /// and hooked so their changes surface as PropertyChanged.
        /// </summary>
        public DocumentProperty()
        {
            ListChangedEventHandler dictionaryTableChanged;
            Tags = new DictionaryTable<MetadataTag>();
            // The lambda ignores sender and args and always names the list property. Because of
            // that, adds, removes and item edits all look the same to a listener.
            Tags.ListChanged += dictionaryTableChanged = (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            CaptionTranslations.ListChanged += dictionaryTableChanged = (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            documentTypeIDValue = new EditableValue<global::System.Int64>(-1);
            typeIDValue = new EditableValue<global::System.Int64>(1);
            isRequiredValue = new EditableValue<global::System.Boolean>(false);
            isMultilanguageValue = new EditableValue<global::System.Boolean>(false);
            stringSizeValue = new EditableValue<global::System.Int32>(256);
        

        }

        /// <summary>
        /// Chains to the parameterless constructor first, so a null argument yields an instance
        /// with the defaults and empty lists. For non-null input, each column's EditableValue is
        /// rebuilt from the source's EditableValue. Saved, Initialized, DocumentType and Type are
        /// not carried over.
        /// </summary>
        public DocumentProperty(DocumentProperty other) : this()
        {
            ListChangedEventHandler dictionaryTableChanged;
            if (other != null)
            {
                idValue = new EditableValue<global::System.Int64>(other.idValue);
                nameValue = new EditableValue<global::System.String>(other.nameValue);
                captionValue = new EditableValue<global::System.String>(other.captionValue);
                devCommentsValue = new EditableValue<global::System.String>(other.devCommentsValue);
                documentTypeIDValue = new EditableValue<global::System.Int64>(other.documentTypeIDValue);
                columnNameValue = new EditableValue<global::System.String>(other.columnNameValue);
                typeIDValue = new EditableValue<global::System.Int64>(other.typeIDValue);
                isRequiredValue = new EditableValue<global::System.Boolean>(other.isRequiredValue);
                isMultilanguageValue = new EditableValue<global::System.Boolean>(other.isMultilanguageValue);
                defaultValueValue = new EditableValue<global::System.String>(other.defaultValueValue);
                stringSizeValue = new EditableValue<global::System.Int32>(other.stringSizeValue);
                // Replaces the list created by this() with a fresh one. Each source tag is passed
                // through the MetadataTag copy constructor, so the two records do not share tag
                // objects. The handler is attached only after CopyFrom, so the copy itself raises
                // no PropertyChanged.
                Tags = new DictionaryTable<MetadataTag>();
                Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                Tags.ListChanged += dictionaryTableChanged = (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                CaptionTranslations.ListChanged += dictionaryTableChanged = (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            }
        }
        /// <summary>
        /// Rebuilds the object from data written by GetObjectData and does not run the
        /// parameterless constructor. Every column therefore comes from the stream rather than from
        /// the defaults. The ListChanged handlers are attached again here because event subscribers
        /// were never written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DocumentProperty(SerializationInfo info, StreamingContext context)
        {
            ListChangedEventHandler dictionaryTableChanged;
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // The integer given to each StreamingContext is the column's slot, 0 for ID through 10
            // for StringSize. Each slot must match the number used for the same column in
            // GetObjectData, so inserting a column means renumbering both sides together.
            idValue = new EditableValue<global::System.Int64>(info, new StreamingContext(context.State, 0));
            nameValue = new EditableValue<global::System.String>(info, new StreamingContext(context.State, 1));
            captionValue = new EditableValue<global::System.String>(info, new StreamingContext(context.State, 2));
            devCommentsValue = new EditableValue<global::System.String>(info, new StreamingContext(context.State, 3));
            documentTypeIDValue = new EditableValue<global::System.Int64>(info, new StreamingContext(context.State, 4));
            columnNameValue = new EditableValue<global::System.String>(info, new StreamingContext(context.State, 5));
            typeIDValue = new EditableValue<global::System.Int64>(info, new StreamingContext(context.State, 6));
            isRequiredValue = new EditableValue<global::System.Boolean>(info, new StreamingContext(context.State, 7));
            isMultilanguageValue = new EditableValue<global::System.Boolean>(info, new StreamingContext(context.State, 8));
            defaultValueValue = new EditableValue<global::System.String>(info, new StreamingContext(context.State, 9));
            stringSizeValue = new EditableValue<global::System.Int32>(info, new StreamingContext(context.State, 10));

            Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            Tags.ListChanged += dictionaryTableChanged = (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            CaptionTranslations.ListChanged += dictionaryTableChanged = (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            DocumentType = (global::Ultima.Metadata.DocumentType)info.GetValue("DocumentType", typeof(global::Ultima.Metadata.DocumentType));
            Type = (global::Ultima.Metadata.PropertyType)info.GetValue("Type", typeof(global::Ultima.Metadata.PropertyType));

        }

        /// <summary>
        /// Writes the Saved and Initialized flags under "S" and "I", then has each EditableValue
        /// write itself under its slot number. The lists and the two association references are
        /// written last as whole objects. Event subscribers are not written.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
            documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            columnNameValue.GetObjectData(info, new StreamingContext(context.State, 5));
            typeIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
            isRequiredValue.GetObjectData(info, new StreamingContext(context.State, 7));
            isMultilanguageValue.GetObjectData(info, new StreamingContext(context.State, 8));
            defaultValueValue.GetObjectData(info, new StreamingContext(context.State, 9));
            stringSizeValue.GetObjectData(info, new StreamingContext(context.State, 10));

            info.AddValue("Tags", Tags);
            info.AddValue("CaptionTranslations", CaptionTranslations);
            info.AddValue("DocumentType", DocumentType);
            info.AddValue("Type", Type);

        }
        /// <summary>
        /// Cloning goes through the copy constructor, so the clone has its own EditableValues and
        /// list items. Its Saved and Initialized flags are false, and its association references
        /// are null.
        /// </summary>
        object ICloneable.Clone()
        {
            return new DocumentProperty(this);
        }
        /// <summary>
        /// Does nothing when IsChanged is false, so a clean object raises no events. Otherwise one
        /// PropertyChanging and one PropertyChanged with a null name bracket the whole reset. Under
        /// the INotifyPropertyChanged convention, a null name means every property may have
        /// changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                nameValue.RejectChanges();
                captionValue.RejectChanges();
                devCommentsValue.RejectChanges();
                documentTypeIDValue.RejectChanges();
                columnNameValue.RejectChanges();
                typeIDValue.RejectChanges();
                isRequiredValue.RejectChanges();
                isMultilanguageValue.RejectChanges();
                defaultValueValue.RejectChanges();
                stringSizeValue.RejectChanges();
                Tags.RejectChanges();
                CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Uses the same gating and the same pair of whole-object events as RejectChanges. The
        /// difference is that each column and both lists keep their current values as the new
        /// baseline instead of reverting. After this call, IsChanged reports false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                nameValue.AcceptChanges();
                captionValue.AcceptChanges();
                devCommentsValue.AcceptChanges();
                documentTypeIDValue.AcceptChanges();
                columnNameValue.AcceptChanges();
                typeIDValue.AcceptChanges();
                isRequiredValue.AcceptChanges();
                isMultilanguageValue.AcceptChanges();
                defaultValueValue.AcceptChanges();
                stringSizeValue.AcceptChanges();
                Tags.AcceptChanges();
                CaptionTranslations.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // Short-circuit OR across all eleven columns and then both lists; the leading
                // false is neutral. For example, with only one caption translation edited, every
                // column term is false and CaptionTranslations.IsChanged makes the result true.
                return false
                    || idValue.IsChanged || nameValue.IsChanged || captionValue.IsChanged || devCommentsValue.IsChanged || documentTypeIDValue.IsChanged || columnNameValue.IsChanged || typeIDValue.IsChanged || isRequiredValue.IsChanged || isMultilanguageValue.IsChanged || defaultValueValue.IsChanged || stringSizeValue.IsChanged || Tags.IsChanged || CaptionTranslations.IsChanged;
            }
        }

        /// <summary>
        /// IEditableObject support covers only the eleven columns. Tags and CaptionTranslations are
        /// left out, so CancelEdit will not undo list changes made after BeginEdit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            idValue.BeginEdit();
            nameValue.BeginEdit();
            captionValue.BeginEdit();
            devCommentsValue.BeginEdit();
            documentTypeIDValue.BeginEdit();
            columnNameValue.BeginEdit();
            typeIDValue.BeginEdit();
            isRequiredValue.BeginEdit();
            isMultilanguageValue.BeginEdit();
            defaultValueValue.BeginEdit();
            stringSizeValue.BeginEdit();
        }

        /// <summary>
        /// Forwards CancelEdit to each column's EditableValue and raises no events of its own, so
        /// bound listeners are not told about values that change back.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            nameValue.CancelEdit();
            captionValue.CancelEdit();
            devCommentsValue.CancelEdit();
            documentTypeIDValue.CancelEdit();
            columnNameValue.CancelEdit();
            typeIDValue.CancelEdit();
            isRequiredValue.CancelEdit();
            isMultilanguageValue.CancelEdit();
            defaultValueValue.CancelEdit();
            stringSizeValue.CancelEdit();
        }

        /// <summary>
        /// Forwards EndEdit to each column in the same order used by BeginEdit and CancelEdit, and
        /// raises no events itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            nameValue.EndEdit();
            captionValue.EndEdit();
            devCommentsValue.EndEdit();
            documentTypeIDValue.EndEdit();
            columnNameValue.EndEdit();
            typeIDValue.EndEdit();
            isRequiredValue.EndEdit();
            isMultilanguageValue.EndEdit();
            defaultValueValue.EndEdit();
            stringSizeValue.EndEdit();
        }

        /// <summary>
        /// Holds the combined invocation list for PropertyChanged. It is changed only through the
        /// custom add and remove accessors below.
        /// </summary>
        private PropertyChangedEventHandler emitsPropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe. A new combined delegate is built from the snapshot and
            // published with CompareExchange only if the field still holds that snapshot. If
            // another thread changed it in the meantime, CompareExchange returns the newer value
            // and the loop retries from it. For example, if two threads add handlers A and B at
            // once, the losing thread sees A already present and builds A+B rather than
            // overwriting it.
            add
            {
                PropertyChangedEventHandler current = emitsPropertyChanged;
                PropertyChangedEventHandler previous;
                do
                {
                    previous = current;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref emitsPropertyChanged, combined, previous);
                } while (current != previous);
            }
            // Unsubscribes with the same retry loop. Delegate.Remove drops the last matching
            // occurrence, and removing a handler that was never added leaves the list unchanged.
            remove
            {
                PropertyChangedEventHandler current = emitsPropertyChanged;
                PropertyChangedEventHandler previous;
                do
                {
                    previous = current;
                    PropertyChangedEventHandler remaining = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref emitsPropertyChanged, remaining, previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Invokes every PropertyChanged subscriber synchronously on the calling thread with this
        /// instance as the sender. It is a no-op when there are no subscribers.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (emitsPropertyChanged != null)
            {
                emitsPropertyChanged(this, args);
            }
        }
        /// <summary>
        /// Holds the combined invocation list for PropertyChanging, maintained the same way as the
        /// PropertyChanged field.
        /// </summary>
        private PropertyChangingEventHandler emitsPropertyChanging;
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                PropertyChangingEventHandler current = emitsPropertyChanging;
                PropertyChangingEventHandler previous;
                do
                {
                    previous = current;
                    PropertyChangingEventHandler combined = (PropertyChangingEventHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref emitsPropertyChanging, combined, previous);
                } while (current != previous);
            }
            remove
            {
                PropertyChangingEventHandler current = emitsPropertyChanging;
                PropertyChangingEventHandler previous;
                do
                {
                    previous = current;
                    PropertyChangingEventHandler remaining = (PropertyChangingEventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref emitsPropertyChanging, remaining, previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Invokes every PropertyChanging subscriber synchronously. The column setters call it
        /// before the new value is stored.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (emitsPropertyChanging != null)
            {
                emitsPropertyChanging(this, args);
            }
        }
        /// <summary>
        /// A plain flag with no events and no part in IsChanged or Equals. It travels through
        /// serialization under "S", and the copy constructor does not copy it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            get { return saved; }
            set
            {
                saved = value;
            }
        }

        private bool saved;

        /// <summary>
        /// Exposed only through IEntity, so callers must cast to that interface to reach it. The
        /// value is serialized under "I", and like Saved it has no events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            get { return initialized; }
            set
            {
                initialized = value;
            }
        }
        private bool initialized;

        /// <summary>
        /// Name-keyed access to the eleven columns only; "Tags" or any other name throws
        /// ArgumentOutOfRangeException. Writes go through SetPropertyValue to the EditableValue
        /// directly rather than through the public property setters.
        /// </summary>
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Matches names case-sensitively against the same constants the setters use for their
        /// event names. So "ID" answers with IsIDChanged, while "id" throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {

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
                case columnNamePropertyName:
                    return IsColumnNameChanged;
                case typeIDPropertyName:
                    return IsTypeIDChanged;
                case isRequiredPropertyName:
                    return IsIsRequiredChanged;
                case isMultilanguagePropertyName:
                    return IsIsMultilanguageChanged;
                case defaultValuePropertyName:
                    return IsDefaultValueChanged;
                case stringSizePropertyName:
                    return IsStringSizeChanged;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// Returns each column value boxed as object, for example a long for ID and a bool for
        /// IsRequired. An unknown name throws rather than returning null.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {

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
                case columnNamePropertyName:
                    return columnNameValue.Value;
                case typeIDPropertyName:
                    return typeIDValue.Value;
                case isRequiredPropertyName:
                    return isRequiredValue.Value;
                case isMultilanguagePropertyName:
                    return isMultilanguageValue.Value;
                case defaultValuePropertyName:
                    return defaultValueValue.Value;
                case stringSizePropertyName:
                    return stringSizeValue.Value;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// Each case unboxes to the column's exact type. A boxed int 5 written to "ID" therefore
        /// throws InvalidCastException, because unboxing to Int64 needs a boxed long. A null
        /// written to a value-type column throws NullReferenceException, while null is accepted for
        /// the string columns.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {

                case idPropertyName:
                    idValue.Value = (global::System.Int64)value;
                    return;
                case namePropertyName:
                    nameValue.Value = (global::System.String)value;
                    return;
                case captionPropertyName:
                    captionValue.Value = (global::System.String)value;
                    return;
                case devCommentsPropertyName:
                    devCommentsValue.Value = (global::System.String)value;
                    return;
                case documentTypeIDPropertyName:
                    documentTypeIDValue.Value = (global::System.Int64)value;
                    return;
                case columnNamePropertyName:
                    columnNameValue.Value = (global::System.String)value;
                    return;
                case typeIDPropertyName:
                    typeIDValue.Value = (global::System.Int64)value;
                    return;
                case isRequiredPropertyName:
                    isRequiredValue.Value = (global::System.Boolean)value;
                    return;
                case isMultilanguagePropertyName:
                    isMultilanguageValue.Value = (global::System.Boolean)value;
                    return;
                case defaultValuePropertyName:
                    defaultValueValue.Value = (global::System.String)value;
                    return;
                case stringSizePropertyName:
                    stringSizeValue.Value = (global::System.Int32)value;
                    return;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// Any object that is not a DocumentProperty turns into null through the as-cast and
        /// compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as DocumentProperty);
        }

        /// <summary>
        /// Compares the eleven EditableValues in declaration order and returns false at the first
        /// difference. It then checks both lists for matching null-ness, count and
        /// element-by-element order. The same tags in a different order make two records unequal.
        /// Saved, Initialized and the two association references are ignored.
        /// </summary>
        public bool Equals(DocumentProperty other)
        {
            if (other == null)
            {
                return false;
            }
            if (!other.idValue.Equals(idValue))
            {
                return false;
            }

            if (!other.nameValue.Equals(nameValue))
            {
                return false;
            }

            if (!other.captionValue.Equals(captionValue))
            {
                return false;
            }

            if (!other.devCommentsValue.Equals(devCommentsValue))
            {
                return false;
            }

            if (!other.documentTypeIDValue.Equals(documentTypeIDValue))
            {
                return false;
            }

            if (!other.columnNameValue.Equals(columnNameValue))
            {
                return false;
            }

            if (!other.typeIDValue.Equals(typeIDValue))
            {
                return false;
            }

            if (!other.isRequiredValue.Equals(isRequiredValue))
            {
                return false;
            }

            if (!other.isMultilanguageValue.Equals(isMultilanguageValue))
            {
                return false;
            }

            if (!other.defaultValueValue.Equals(defaultValueValue))
            {
                return false;
            }

            if (!other.stringSizeValue.Equals(stringSizeValue))
            {
                return false;
            }

            if ((other.Tags == null ) != (Tags == null))
            {
                return false;
            }
            if (other.Tags != null)
            {
                // The Count check is only a shortcut; SequenceEqual would also fail on lists of
                // different length.
                if (other.Tags.Count != Tags.Count)
                {
                    return false;
                }
        
                if (!other.Tags.SequenceEqual(Tags))
                {
                    return false;
                }
            }

            if ((other.CaptionTranslations == null ) != (CaptionTranslations == null))
            {
                return false;
            }
            if (other.CaptionTranslations != null)
            {
                if (other.CaptionTranslations.Count != CaptionTranslations.Count)
                {
                    return false;
                }
        
                if (!other.CaptionTranslations.SequenceEqual(CaptionTranslations))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// XORs a fixed seed with the hash of each of the eleven EditableValues. The lists are left
        /// out, which keeps equal objects on equal hashes, because Equals also requires equal
        /// columns. Editing a column changes the hash, so a record should not be mutated while it
        /// is a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743
                ^ idValue.GetHashCode()
                ^ nameValue.GetHashCode()
                ^ captionValue.GetHashCode()
                ^ devCommentsValue.GetHashCode()
                ^ documentTypeIDValue.GetHashCode()
                ^ columnNameValue.GetHashCode()
                ^ typeIDValue.GetHashCode()
                ^ isRequiredValue.GetHashCode()
                ^ isMultilanguageValue.GetHashCode()
                ^ defaultValueValue.GetHashCode()
                ^ stringSizeValue.GetHashCode()
            ;
        }
        /// <summary>
        /// Returns the static descriptor, which builds a new DictionaryDescriptor each time it is
        /// read, so repeated calls do not share one instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Exported to MEF under the contract "AllDescriptors". Every get allocates a fresh
        /// descriptor and repeats all resource lookups for captions, so callers that need it often
        /// should keep the result. Its content has to stay identical to the copy built in
        /// GetDescriptorByID.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Composition.Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get{
                return new DictionaryDescriptor
                {ID = 129,
                Name = "DocumentProperty",
                Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty"),
                Type = typeof(global::Ultima.Metadata.DocumentProperty),
                ImplementedInterfaces = new List<String>
                {
                    "IDictionaryRecord"
                },
                TableName = @"KERNEL.DOC_PROPERTIES",
                MapObjectName = @"KERNEL.VDOC_PROPERTIES",
                SequenceName = @"KERNEL.OBJECTS_SEQ",
                Comments = "Document properties.",
                Guid = new Guid("BBC5C041-D531-C557-2B16-5F512C75D324"),
                DisplayFormat = ValueDisplayFormat,
                IsCached = false,
                IsSmall = false,
                IsKernel = true,
                TransparentTranslation = false,
                NotificationEnabled = false,
                DefaultSearchProperty = namePropertyName,
                ParentProperty = string.Empty,
                FilterProperties = new List<String>
                {
                    "ID", "Name", "Caption", "DevComments", "DocumentTypeID", "ColumnName", "TypeID", "IsRequired", "IsMultilanguage", "DefaultValue", "StringSize"
                },
                IconName = null,
                LargeIconName = null,
                Icon = null,
                LargeIcon = null,
                Properties = new List<DictionaryPropertyDescriptor>
        		{
        			new DictionaryPropertyDescriptor
        			{
        				// Each column descriptor repeats a column's name, database column, default
        				// and required flag. These must stay aligned with the Column attributes,
        				// the constructor defaults and the property-name constants; for example,
        				// DocumentTypeID's "-1" matches the constructor.
        				ID = 0,
        				Name = idPropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_ID"),
        				Type = PropertyTypes.Integer,
                        ColumnName = idPropertyName,
        				DefaultValue = string.Empty,
        				Comments = "Identity.",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = namePropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Name"),
        				Type = PropertyTypes.Text,
                        ColumnName = @"NAME",
        				DefaultValue = string.Empty,
        				Comments = "Name.",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = captionPropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Caption"),
        				Type = PropertyTypes.Text,
                        ColumnName = @"CAPTION",
        				DefaultValue = string.Empty,
        				Comments = "Caption.",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = true
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = devCommentsPropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_DevComments"),
        				Type = PropertyTypes.Text,
                        ColumnName = @"DEV_COMMENT",
        				DefaultValue = string.Empty,
        				Comments = "Comments for developers.",
        				StringSize = 0,
        				IsRequired = false,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = documentTypeIDPropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_DocumentTypeID"),
        				Type = PropertyTypes.Integer,
                        ColumnName = @"DOC_TYPE_OBJ_ID",
        				DefaultValue = "-1",
        				Comments = "Document type identity.",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = columnNamePropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_ColumnName"),
        				Type = PropertyTypes.Text,
                        ColumnName = @"COLUMN_NAME",
        				DefaultValue = string.Empty,
        				Comments = "Database column name.",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = typeIDPropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_TypeID"),
        				Type = PropertyTypes.Integer,
                        ColumnName = @"TYPE_ID",
        				DefaultValue = "1",
        				Comments = "Type identity.",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = isRequiredPropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_IsRequired"),
        				Type = PropertyTypes.Boolean,
                        ColumnName = @"IS_REQUIRED",
        				DefaultValue = "false",
        				Comments = "Is required.",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = isMultilanguagePropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_IsMultilanguage"),
        				Type = PropertyTypes.Boolean,
                        ColumnName = @"IS_MULTILANGUAGE",
        				DefaultValue = "false",
        				Comments = "Is multilanguage.",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = defaultValuePropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_DefaultValue"),
        				Type = PropertyTypes.Text,
                        ColumnName = @"DEFAULT_VALUE",
        				DefaultValue = string.Empty,
        				Comments = "Default value for the property.",
        				StringSize = 0,
        				IsRequired = false,
                        IsTranslatable = false
        			},
        			new DictionaryPropertyDescriptor
        			{
        				ID = 0,
        				Name = stringSizePropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_StringSize"),
        				Type = PropertyTypes.Byte,
                        ColumnName = @"STRING_SIZE",
        				DefaultValue = "256",
        				Comments = "Max size (for string properties only).",
        				StringSize = 0,
        				IsRequired = true,
                        IsTranslatable = false
        			},
        		},
                References = new List<DictionaryReferenceDescriptor>
        		{
                    new DictionaryReferenceDescriptor
                    {
                    	// Each reference points at another class's StaticClassDescriptor through a
                    	// delegate. That descriptor is built only when the delegate is invoked,
                    	// not while this descriptor is being constructed.
                    	ID = 0,
                    	Name = "DocumentType",
                    	Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_DocumentType"),
                    	Type = "DocumentType",
                        ThisKey = documentTypeIDPropertyName,
                    	Comments = "Document type.",
                    	GetClassDescriptor = delegate { return global::Ultima.Metadata.DocumentType.StaticClassDescriptor; }
                    },
                    new DictionaryReferenceDescriptor
                    {
                    	ID = 0,
                    	Name = "Type",
                    	Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Type"),
                    	Type = "PropertyType",
                        ThisKey = typeIDPropertyName,
                    	Comments = "Property type.",
                    	GetClassDescriptor = delegate { return global::Ultima.Metadata.PropertyType.StaticClassDescriptor; }
                    }
                },
                Lists = new List<DictionaryListDescriptor>
        		{
        			new DictionaryListDescriptor
        			{
        				// Each list is linked to this record through the child's RefObjectID,
        				// matching the OtherKey given in the Association attributes on Tags and
        				// CaptionTranslations.
        				Name = "Tags",
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Tags"),
        				Type = "MetadataTag",
                        OtherKey = @"RefObjectID",
        				Comments = "Metadata tags.",
        				GetClassDescriptor = delegate { return global::Ultima.Metadata.MetadataTag.StaticClassDescriptor; }
        			},
        			new DictionaryListDescriptor
        			{
        				Name = "CaptionTranslations",
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_CaptionTranslations"),
        				Type = "MetadataTranslation",
                        OtherKey = @"RefObjectID",
        				Comments = "Caption translations.",
        				GetClassDescriptor = delegate { return global::Ultima.Metadata.MetadataTranslation.StaticClassDescriptor; }
        			},
        		},
                LookupProperties = new List<LookupPropertyDescriptor>
        		{
        			new LookupPropertyDescriptor
        			{
        				// The four lookup properties, ID, Name, Caption and ColumnName, each get a
        				// caption from the resource keys prefixed with
        				// "DocumentProperty_Lookup__".
        				ID = 0,
        				Name = idPropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Lookup__ID"),
        				Comments = null,
        			},
        			new LookupPropertyDescriptor
        			{
        				ID = 0,
        				Name = namePropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Lookup__Name"),
        				Comments = null,
        			},
        			new LookupPropertyDescriptor
        			{
        				ID = 0,
        				Name = captionPropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Lookup__Caption"),
        				Comments = null,
        			},
        			new LookupPropertyDescriptor
        			{
        				ID = 0,
        				Name = columnNamePropertyName,
        				Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Lookup__ColumnName"),
        				Comments = null,
        			},
        		}   
        };
            }
        }

        /// <summary>
        /// Exported to MEF as "DescriptorLocator" even though it is private. It answers only for id
        /// 129, the same ID the static descriptor carries, and returns null for any other id so a
        /// locator can try the next exporter.
        /// </summary>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID (long id)
        {
			switch (id)
			{
				// This branch rebuilds the same descriptor as StaticClassDescriptor field for
				// field. A change in one copy has to be repeated in the other.
				case 129:
					return new DictionaryDescriptor
			{ID = 129,
			Name = "DocumentProperty",
			Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty"),
			Type = typeof(global::Ultima.Metadata.DocumentProperty),
			ImplementedInterfaces = new List<String>
			{
				"IDictionaryRecord"
			},
			TableName = @"KERNEL.DOC_PROPERTIES",
			MapObjectName = @"KERNEL.VDOC_PROPERTIES",
			SequenceName = @"KERNEL.OBJECTS_SEQ",
			Comments = "Document properties.",
			Guid = new Guid("BBC5C041-D531-C557-2B16-5F512C75D324"),
			DisplayFormat = ValueDisplayFormat,
			IsCached = false,
			IsSmall = false,
			IsKernel = true,
			TransparentTranslation = false,
			NotificationEnabled = false,
			DefaultSearchProperty = namePropertyName,
			ParentProperty = string.Empty,
			FilterProperties = new List<String>
			{
				"ID", "Name", "Caption", "DevComments", "DocumentTypeID", "ColumnName", "TypeID", "IsRequired", "IsMultilanguage", "DefaultValue", "StringSize"
			},
			IconName = null,
			LargeIconName = null,
			Icon = null,
			LargeIcon = null,
			Properties = new List<DictionaryPropertyDescriptor>
			{
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = idPropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_ID"),
					Type = PropertyTypes.Integer,
                ColumnName = idPropertyName,
					DefaultValue = string.Empty,
					Comments = "Identity.",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = namePropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Name"),
					Type = PropertyTypes.Text,
                ColumnName = @"NAME",
					DefaultValue = string.Empty,
					Comments = "Name.",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = captionPropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Caption"),
					Type = PropertyTypes.Text,
                ColumnName = @"CAPTION",
					DefaultValue = string.Empty,
					Comments = "Caption.",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = true
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = devCommentsPropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_DevComments"),
					Type = PropertyTypes.Text,
                ColumnName = @"DEV_COMMENT",
					DefaultValue = string.Empty,
					Comments = "Comments for developers.",
					StringSize = 0,
					IsRequired = false,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = documentTypeIDPropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_DocumentTypeID"),
					Type = PropertyTypes.Integer,
                ColumnName = @"DOC_TYPE_OBJ_ID",
					DefaultValue = "-1",
					Comments = "Document type identity.",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = columnNamePropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_ColumnName"),
					Type = PropertyTypes.Text,
                ColumnName = @"COLUMN_NAME",
					DefaultValue = string.Empty,
					Comments = "Database column name.",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = typeIDPropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_TypeID"),
					Type = PropertyTypes.Integer,
                ColumnName = @"TYPE_ID",
					DefaultValue = "1",
					Comments = "Type identity.",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = isRequiredPropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_IsRequired"),
					Type = PropertyTypes.Boolean,
                ColumnName = @"IS_REQUIRED",
					DefaultValue = "false",
					Comments = "Is required.",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = isMultilanguagePropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_IsMultilanguage"),
					Type = PropertyTypes.Boolean,
                ColumnName = @"IS_MULTILANGUAGE",
					DefaultValue = "false",
					Comments = "Is multilanguage.",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = defaultValuePropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_DefaultValue"),
					Type = PropertyTypes.Text,
                ColumnName = @"DEFAULT_VALUE",
					DefaultValue = string.Empty,
					Comments = "Default value for the property.",
					StringSize = 0,
					IsRequired = false,
                IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = stringSizePropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_StringSize"),
					Type = PropertyTypes.Byte,
                ColumnName = @"STRING_SIZE",
					DefaultValue = "256",
					Comments = "Max size (for string properties only).",
					StringSize = 0,
					IsRequired = true,
                IsTranslatable = false
				},
			},
		References = new List<DictionaryReferenceDescriptor>
			{
							new DictionaryReferenceDescriptor
				{
					ID = 0,
					Name = "DocumentType",
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_DocumentType"),
					Type = "DocumentType",
                ThisKey = documentTypeIDPropertyName,
					Comments = "Document type.",
					GetClassDescriptor = delegate { return global::Ultima.Metadata.DocumentType.StaticClassDescriptor; }
				},
							new DictionaryReferenceDescriptor
				{
					ID = 0,
					Name = "Type",
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Type"),
					Type = "PropertyType",
                ThisKey = typeIDPropertyName,
					Comments = "Property type.",
					GetClassDescriptor = delegate { return global::Ultima.Metadata.PropertyType.StaticClassDescriptor; }
				},
			},
		Lists = new List<DictionaryListDescriptor>
			{
							new DictionaryListDescriptor
				{
					Name = "Tags",
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Tags"),
					Type = "MetadataTag",
                OtherKey = @"RefObjectID",
					Comments = "Metadata tags.",
					GetClassDescriptor = delegate { return global::Ultima.Metadata.MetadataTag.StaticClassDescriptor; }
				},
							new DictionaryListDescriptor
				{
					Name = "CaptionTranslations",
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_CaptionTranslations"),
					Type = "MetadataTranslation",
                OtherKey = @"RefObjectID",
					Comments = "Caption translations.",
					GetClassDescriptor = delegate { return global::Ultima.Metadata.MetadataTranslation.StaticClassDescriptor; }
				},
			},
		LookupProperties = new List<LookupPropertyDescriptor>
			{
							new LookupPropertyDescriptor
				{
					ID = 0,
					Name = idPropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Lookup__ID"),
					Comments = null,
				},
							new LookupPropertyDescriptor
				{
					ID = 0,
					Name = namePropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Lookup__Name"),
					Comments = null,
				},
							new LookupPropertyDescriptor
				{
					ID = 0,
					Name = captionPropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Lookup__Caption"),
					Comments = null,
				},
							new LookupPropertyDescriptor
				{
					ID = 0,
					Name = columnNamePropertyName,
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentProperty_Lookup__ColumnName"),
					Comments = null,
				},
			},
};
			}
			// Reached for every id other than 129.
			return null;
		}

        /// <summary>
        /// Renders ValueDisplayFormat against this instance through FormatWith. If formatting
        /// throws FormatException, the exception is written to the trace and a fixed explanation
        /// plus its message is returned, so ToString itself never throws that exception.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return "DocumentProperty.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        /// <summary>
        /// The display pattern used by ToString and passed as DisplayFormat in both descriptors.
        /// Its placeholders must name real properties, or ToString falls into its FormatException
        /// branch.
        /// </summary>
        public const string ValueDisplayFormat = @"{Name}, {Caption}";
        /// <summary>
        /// One EditableValue per mapped column, declared in the same order used by serialization
        /// slots, accept, reject, edit, Equals and GetHashCode. The parameterless constructor
        /// assigns only DocumentTypeID, TypeID, IsRequired, IsMultilanguage and StringSize.
        /// </summary>
        private global::Ultima.EditableObjects.EditableValue<global::System.Int64> idValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.String> nameValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.String> captionValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.String> devCommentsValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.Int64> documentTypeIDValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.String> columnNameValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.Int64> typeIDValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.Boolean> isRequiredValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.Boolean> isMultilanguageValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.String> defaultValueValue;
        private global::Ultima.EditableObjects.EditableValue<global::System.Int32> stringSizeValue;
        /// <summary>
        /// The name constants serve as switch labels in the indexer helpers and as Name entries in
        /// the descriptors. Each one must equal the public property's name, and the matching static
        /// event args carry the same text.
        /// </summary>
        private const string idPropertyName = "ID";
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private const string namePropertyName = "Name";
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
        private const string captionPropertyName = "Caption";
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");
        private const string devCommentsPropertyName = "DevComments";
        private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs("DevComments");
        private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs("DevComments");
        private const string documentTypeIDPropertyName = "DocumentTypeID";
        private static PropertyChangingEventArgs documentTypeIDPropertyChangingArgs = new PropertyChangingEventArgs("DocumentTypeID");
        private static PropertyChangedEventArgs documentTypeIDPropertyChangedArgs = new PropertyChangedEventArgs("DocumentTypeID");
        private const string columnNamePropertyName = "ColumnName";
        private static PropertyChangingEventArgs columnNamePropertyChangingArgs = new PropertyChangingEventArgs("ColumnName");
        private static PropertyChangedEventArgs columnNamePropertyChangedArgs = new PropertyChangedEventArgs("ColumnName");
        private const string typeIDPropertyName = "TypeID";
        private static PropertyChangingEventArgs typeIDPropertyChangingArgs = new PropertyChangingEventArgs("TypeID");
        private static PropertyChangedEventArgs typeIDPropertyChangedArgs = new PropertyChangedEventArgs("TypeID");
        private const string isRequiredPropertyName = "IsRequired";
        private static PropertyChangingEventArgs isRequiredPropertyChangingArgs = new PropertyChangingEventArgs("IsRequired");
        private static PropertyChangedEventArgs isRequiredPropertyChangedArgs = new PropertyChangedEventArgs("IsRequired");
        private const string isMultilanguagePropertyName = "IsMultilanguage";
        private static PropertyChangingEventArgs isMultilanguagePropertyChangingArgs = new PropertyChangingEventArgs("IsMultilanguage");
        private static PropertyChangedEventArgs isMultilanguagePropertyChangedArgs = new PropertyChangedEventArgs("IsMultilanguage");
        private const string defaultValuePropertyName = "DefaultValue";
        private static PropertyChangingEventArgs defaultValuePropertyChangingArgs = new PropertyChangingEventArgs("DefaultValue");
        private static PropertyChangedEventArgs defaultValuePropertyChangedArgs = new PropertyChangedEventArgs("DefaultValue");
        private const string stringSizePropertyName = "StringSize";
        private static PropertyChangingEventArgs stringSizePropertyChangingArgs = new PropertyChangingEventArgs("StringSize");
        private static PropertyChangedEventArgs stringSizePropertyChangedArgs = new PropertyChangedEventArgs("StringSize");
        /// <summary>
        /// Shared args with a null property name, used only by AcceptChanges and RejectChanges to
        /// signal that every property may have changed.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        /// <summary>
        /// Created lazily on the first read of LinkTables and reused afterward. Its getter and
        /// setter both reject every name, because this class has no link tables.
        /// </summary>
        private global::Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;

        global::Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
        }

        /// <summary>
        /// This class exposes no link tables, so any name throws ArgumentOutOfRangeException.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// There are no link tables to return, so every lookup throws ArgumentOutOfRangeException.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }
        /// <summary>
        /// Created lazily on the first read of DictionaryLists. Its getter and setter route to
        /// GetDictionaryTable and SetDictionaryTable.
        /// </summary>
        private global::Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        global::Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
        }

        /// <summary>
        /// Loads a list by name. The incoming records are copied into the existing list instance,
        /// so the ListChanged subscription made in the constructor stays attached. AcceptChanges
        /// then marks the loaded contents as the baseline, so IsChanged stays false afterward. Any
        /// name other than "Tags" or "CaptionTranslations" throws.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case @"Tags":
                    Tags.CopyFrom(dictionaryTableRecords);
                    Tags.AcceptChanges();
                    return;
                case @"CaptionTranslations":
                    CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    CaptionTranslations.AcceptChanges();
                    return;
            }
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Returns the live list objects, not copies, so edits through the result are tracked by
        /// this record. An unknown name throws ArgumentOutOfRangeException.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case @"Tags":
                    return Tags;
                case @"CaptionTranslations":
                    return CaptionTranslations;
            }
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
        /// <summary>
        /// Builds a descriptor snapshot from the current values; later edits to this record do not
        /// reach it. For example, TypeID 1 is cast to PropertyTypes with no range check, and
        /// DevComments null with Caption "Amount" gives Comments "Amount".
        /// </summary>
        public DocumentPropertyDescriptor CreateDescriptor()
        {
            PropertyTypes propType = (PropertyTypes)TypeID;
            return new global::Ultima.ClassDescriptors.DocumentPropertyDescriptor
            {
                ID = this.ID,
                Name = this.Name,
                Caption = this.Caption,
                Comments = this.DevComments ?? this.Caption,
                ColumnName = this.ColumnName,
                DefaultValue = this.DefaultValue,
                IsRequired = this.IsRequired,
                IsMultilanguage = this.IsMultilanguage,
                StringSize = this.StringSize,
                Type = propType,
            };
        }
    }

}
