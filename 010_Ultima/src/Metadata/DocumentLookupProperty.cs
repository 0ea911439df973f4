/*
 * Holds one document lookup property record: an ID, a name, a caption and the owning document type
 * ID. LINQ to SQL attributes map the record to KERNEL.VDOC_LOOKUP_PROPERTIES, and two child tables
 * of tags and caption translations join back to it through RefObjectID. Each scalar lives in an
 * EditableValue, and the property setters, IsChanged, AcceptChanges/RejectChanges and the
 * IEditableObject methods all work by forwarding to those four values. The table-level methods
 * forward to the two DictionaryTable instances. Setters raise PropertyChanging and PropertyChanged
 * around each real change, and list changes in either table surface as PropertyChanged under the
 * table's name. The class also publishes a metadata descriptor with class ID 213 through two MEF
 * exports, so generic code can find its columns, references and lists by name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Document lookup properties.
    /// </summary>
    [LocalizedDisplayName(typeof(DocumentLookupProperty), "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty")]
    [Table(Name = "KERNEL.VDOC_LOOKUP_PROPERTIES")]
    [Serializable]
    public class DocumentLookupProperty : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentLookupProperty>
    {
        /// <summary>
        /// Identity.
        /// </summary>
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentLookupProperty), "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_ID")]
        public long ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // NotEqualsTo gates the whole setter, so assigning the current ID raises no
                // events. Only a different value goes through the changing, assign and changed
                // sequence.
                if (idValue.NotEqualsTo(value))
                {
                    // Changing is raised before the write and Changed after it, so
                    // PropertyChanging handlers still see the old ID and PropertyChanged handlers
                    // see the new one.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentLookupProperty), "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Name")]
        public string Name
        {
            get
            {
                return nameValue.Value;
            }
            set
            {
                // Same guarded pattern as ID: a string that NotEqualsTo reports as unchanged is
                // ignored, so repeated assignments from a bound editor raise nothing.
                if (nameValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(namePropertyChangingArgs);
                    nameValue.Value = value;
                    OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Caption.
        /// </summary>
        [Column(Name = "CAPTION", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentLookupProperty), "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Caption")]
        public string Caption
        {
            get
            {
                return captionValue.Value;
            }
            set
            {
                // Caption follows the same changing, assign, changed order. The separate
                // CaptionTranslations table is not touched when Caption itself changes.
                if (captionValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(captionPropertyChangingArgs);
                    captionValue.Value = value;
                    OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Document type identity.
        /// </summary>
        [Column(Name = "DOCTYPE_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentLookupProperty), "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_DocumentTypeID")]
        public long DocumentTypeID
        {
            get
            {
                return documentTypeIDValue.Value;
            }
            set
            {
                // The default constructor starts this value at -1, so DocumentTypeID reads -1
                // until a type is assigned. Setting it does not update the DocumentType reference,
                // which is a separate auto-property.
                if (documentTypeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(documentTypeIDPropertyChangingArgs);
                    documentTypeIDValue.Value = value;
                    OnPropertyChanged(documentTypeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Document type.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "DocumentTypeID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DocumentLookupProperty), "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_DocumentType")]
        public DocumentType DocumentType { get; set; }

        /// <summary>
        /// Metadata tags.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags { get; private set; }

        /// <summary>
        /// Caption translations.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

        /// <summary>
        /// Returns true if ID is changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                // Reads only the change flag kept by the ID's EditableValue. It ignores the tables
                // and the other three fields.
                return idValue.IsChanged;
            }
        }

        /// <summary>
        /// Returns true if Name is changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        {
            get
            {
                return nameValue.IsChanged;
            }
        }

        /// <summary>
        /// Returns true if Caption is changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged
        {
            get
            {
                return captionValue.IsChanged;
            }
        }

        /// <summary>
        /// Returns true if DocumentTypeID is changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDocumentTypeIDChanged
        {
            get
            {
                return documentTypeIDValue.IsChanged;
            }
        }

        #region IBusinessObject

        /// <summary>
        /// Creates and initializes a new instance of the <see cref="DocumentLookupProperty"/> class.
        /// </summary>
        public DocumentLookupProperty()
        {
            // Only the document type ID gets an explicit starting value here. -1 is the same
            // default the descriptor gives for DOCTYPE_OBJ_ID.
            documentTypeIDValue = new EditableValue<long>(-1);
            this.Tags = new DictionaryTable<MetadataTag>();
            // Any ListChanged from the tags table is re-raised as PropertyChanged "Tags" on this
            // record, so listeners bound to the record hear about tag edits without subscribing to
            // the table. No PropertyChanging is raised for table edits.
            this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            // Same forwarding for caption translations, reported under the name
            // "CaptionTranslations".
            this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }

        /// <summary>
        /// Creates a copy of <see cref="DocumentLookupProperty"/>.
        /// </summary>
        public DocumentLookupProperty(DocumentLookupProperty other) : this()
        {
            // A null source leaves the object as the default constructor built it: empty tables
            // and a document type ID of -1. Only the four editable values and the two tables are
            // copied, so Saved, the Initialized flag and the DocumentType reference keep their
            // defaults in the copy.
            if (other != null)
            {
                // Each field gets a new EditableValue built from the source's EditableValue rather
                // than from its Value, so later edits to the copy do not go through the source's
                // value objects.
                this.idValue = new EditableValue<long>(other.idValue);
                this.nameValue = new EditableValue<string>(other.nameValue);
                this.captionValue = new EditableValue<string>(other.captionValue);
                this.documentTypeIDValue = new EditableValue<long>(other.documentTypeIDValue);
                // The tables created by this() are replaced here, so the ListChanged forwarding
                // has to be attached again to the new instances. Without it, edits to the copy's
                // tags would raise no PropertyChanged.
                this.Tags = new DictionaryTable<MetadataTag>();
                // Each tag is copied through the MetadataTag copy constructor, so the two records
                // do not share tag objects.
                this.Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                // Translations are copied item by item the same way, through the
                // MetadataTranslation copy constructor.
                this.CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            }
        }

        /// <summary>
        /// Deserialization constructor used through ISerializable. It does not chain to this(), so
        /// every field and both table subscriptions must be set up here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DocumentLookupProperty(SerializationInfo info, StreamingContext context)
        {
            // "S" and "I" are the keys GetObjectData writes for saved and initialized. Renaming a
            // key on one side only stops the other side from finding it.
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // Each EditableValue reads from the shared SerializationInfo with its own index, 0 to
            // 3, passed as the context's additional object. The index for each field must stay
            // equal to the one used in GetObjectData, and a new field needs an index of its own.
            this.idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
            this.nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 1));
            this.captionValue = new EditableValue<String>(info, new StreamingContext(context.State, 2));
            this.documentTypeIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 3));
            // Tags and CaptionTranslations come back as whole serialized tables. The ListChanged
            // forwarding is attached after each one because this constructor builds no tables of
            // its own.
            this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            // DocumentType is stored as its own entry and comes back null if it was null when
            // written.
            this.DocumentType = (DocumentType)info.GetValue("DocumentType", typeof(DocumentType));
        }

        /// <summary>
        /// Writes the same keys and indexes that the deserializing constructor reads, so the two
        /// must change together. It is implemented explicitly, so it is reachable only through the
        /// ISerializable interface.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            info.AddValue("Tags", this.Tags);
            info.AddValue("CaptionTranslations", this.CaptionTranslations);
            info.AddValue("DocumentType", this.DocumentType);
        }

        /// <summary>
        /// Clone goes through the copy constructor. It copies the values and both tables item by
        /// item, but not the DocumentType reference or the Saved flag.
        /// </summary>
        object ICloneable.Clone()
        {
            return new DocumentLookupProperty(this);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // The IsChanged guard means an unchanged record raises no events. Otherwise a single
            // PropertyChanging/PropertyChanged pair with a null name wraps the whole rollback,
            // which by the INotifyPropertyChanged convention tells listeners that every property
            // may have changed.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                // Rolls back each scalar and both tables. This reaches further than CancelEdit,
                // which leaves the tables alone.
                idValue.RejectChanges();
                nameValue.RejectChanges();
                captionValue.RejectChanges();
                documentTypeIDValue.RejectChanges();
                Tags.RejectChanges();
                CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Same guard and null-named notification pair as RejectChanges. Afterwards the current
            // values and rows become the accepted state, so IsChanged reads false until the next
            // edit.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                nameValue.AcceptChanges();
                captionValue.AcceptChanges();
                documentTypeIDValue.AcceptChanges();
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
                // Uses the non-short-circuit | operator, so every operand is read even after one
                // is true; the result is the same as with ||. Table changes count here, so
                // IsChanged can be true while all four IsXChanged properties are false.
                return
                    idValue.IsChanged |
                    nameValue.IsChanged |
                    captionValue.IsChanged |
                    documentTypeIDValue.IsChanged |
                    Tags.IsChanged |
                    CaptionTranslations.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit on the four scalar values only. The tags and translations tables are
            // outside the IEditableObject scope, so CancelEdit will not undo list edits made after
            // BeginEdit.
            idValue.BeginEdit();
            nameValue.BeginEdit();
            captionValue.BeginEdit();
            documentTypeIDValue.BeginEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Restores the four scalars from the edit begun by BeginEdit. This method raises no
            // PropertyChanging or PropertyChanged of its own, unlike RejectChanges.
            idValue.CancelEdit();
            nameValue.CancelEdit();
            captionValue.CancelEdit();
            documentTypeIDValue.CancelEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ends the edit on the same four values that BeginEdit started and leaves the tables
            // untouched.
            idValue.EndEdit();
            nameValue.EndEdit();
            captionValue.EndEdit();
            documentTypeIDValue.EndEdit();
        }

        /// <summary>
        /// Storage behind ID, Name, Caption and DocumentTypeID. Every member of the class that
        /// reads, writes, tracks, compares or serializes a scalar goes through these four fields.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> nameValue;
        private EditableValue<string> captionValue;
        private EditableValue<long> documentTypeIDValue;

        /// <summary>
        /// These names are shared by the property switches, the static event args and both
        /// descriptors. Renaming a property without changing its constant makes the indexer and
        /// IsPropertyChanged throw for the new name.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string captionPropertyName = "Caption";
        private const string documentTypeIDPropertyName = "DocumentTypeID";

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when someone has subscribed. A null name in args is used for
        /// whole-record notifications.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Counterpart raised before a change, so handlers can still read the old value.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, args);
            }
        }

        /// <summary>
        /// Plain flag with no change tracking. It takes no part in IsChanged, AcceptChanges or
        /// Equals, and it is carried through serialization under "S" but not through the copy
        /// constructor.
        /// </summary>
        private bool saved;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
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
        /// Backing field for the explicit IEntity.Initialized. Like saved, it is serialized under
        /// "I" but neither copied by the copy constructor nor compared by Equals.
        /// </summary>
        private bool initialized;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool Ultima.EditableObjects.IEntity.Initialized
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

        /// <summary>
        /// Late-bound access by property name. Only "ID", "Name", "Caption" and "DocumentTypeID"
        /// are accepted, compared case-sensitively by the switches, and any other name, including
        /// "Tags", throws ArgumentOutOfRangeException.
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

        /// <summary>
        /// Maps a property name to its individual change flag. Table names are not accepted;
        /// IsChanged covers the tables.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName: return IsIDChanged;
                case namePropertyName: return IsNameChanged;
                case captionPropertyName: return IsCaptionChanged;
                case documentTypeIDPropertyName: return IsDocumentTypeIDChanged;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the stored value boxed as object, so ID and DocumentTypeID come back as boxed
        /// long.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName: return idValue.Value;
                case namePropertyName: return nameValue.Value;
                case captionPropertyName: return captionValue.Value;
                case documentTypeIDPropertyName: return documentTypeIDValue.Value;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Writes straight into the EditableValue, without the NotEqualsTo check and without the
        /// PropertyChanging or PropertyChanged that the public setters raise. The unboxing casts
        /// need the exact type: a boxed long works for ID, but a boxed int such as (object)5 throws
        /// InvalidCastException, and null throws NullReferenceException. For Name or Caption, null
        /// is stored as is.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName: idValue.Value = (Int64)value; break;
                case namePropertyName: nameValue.Value = (String)value; break;
                case captionPropertyName: captionValue.Value = (String)value; break;
                case documentTypeIDPropertyName: documentTypeIDValue.Value = (Int64)value; break;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        public override bool Equals(object other)
        {
            // Any object that is not a DocumentLookupProperty, including null, becomes null
            // through the as cast and therefore compares unequal.
            return Equals(other as DocumentLookupProperty);
        }

        public bool Equals(DocumentLookupProperty other)
        {
            // Scalars are compared first through EditableValue.Equals, then both tables, and the
            // first difference returns false.
            if (other == null)
            {
                return false;
            }
            // Primitive types must be equal.
            if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }
            if (!other.nameValue.Equals(this.nameValue))
            {
                return false;
            }
            if (!other.captionValue.Equals(this.captionValue))
            {
                return false;
            }
            if (!other.documentTypeIDValue.Equals(this.documentTypeIDValue))
            {
                return false;
            }
            // Dictionaries must have the same count and every item must be equal.
            if (!((other.Tags == null) == (this.Tags == null)))
            {
                return false;
            }
            if (other.Tags != null)
            {
                // Count is compared before SequenceEqual so that tables of different sizes fail
                // fast. SequenceEqual then compares items in order, so the same tags in a
                // different order make two records unequal.
                if (!(other.Tags.Count == this.Tags.Count))
                {
                    return false;
                }
                if (!other.Tags.SequenceEqual(this.Tags))
                {
                    return false;
                }
            }
            // Dictionaries must have the same count and every item must be equal.
            if (!((other.CaptionTranslations == null) == (this.CaptionTranslations == null)))
            {
                return false;
            }
            // Same null, count and ordered-sequence rules as for Tags. Saved, Initialized and
            // DocumentType take no part in equality.
            if (other.CaptionTranslations != null)
            {
                if (!(other.CaptionTranslations.Count == this.CaptionTranslations.Count))
                {
                    return false;
                }
                if (!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            // XORs only the four scalar values onto a fixed seed. Leaving the tables out agrees
            // with Equals, because equal records always have equal scalars. The hash follows the
            // current values, so a record used as a dictionary or set key must not be edited while
            // stored.
            return
                0x1234567 ^
                idValue.GetHashCode() ^
                nameValue.GetHashCode() ^
                captionValue.GetHashCode() ^
                documentTypeIDValue.GetHashCode();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
        {
            get
            {
                // Delegates to the static property, which builds a new descriptor on every read.
                // Compare descriptors by content or ID, not by reference.
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Exported to MEF under the "AllDescriptors" contract, so a composition container can
        /// gather this descriptor together with others. Each read rebuilds it, including every
        /// localized caption lookup.
        /// </summary>
        [System.ComponentModel.Composition.Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // The class's Table attribute uses the MapObjectName string, not TableName.
                // SequenceName is passed along as a plain string for other code to use.
                return new Ultima.ClassDescriptors.DictionaryDescriptor
                {
                    ID = 213,
                    Name = "DocumentLookupProperty",
                    Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty"),
                    Type = typeof(DocumentLookupProperty),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.DOC_LOOKUP_PROPERTIES",
                    MapObjectName = "KERNEL.VDOC_LOOKUP_PROPERTIES",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = "Document lookup properties.",
                    Guid = new Guid("ba864dd7-390a-a04a-41ff-8627f0621a3a"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = namePropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>
                    { 
                        idPropertyName, 
                        namePropertyName,
                        captionPropertyName,
                        documentTypeIDPropertyName
                    },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>
                        {
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor
                            {
                                // All four property descriptors have ID 0, and their Name values
                                // reuse the private constants, so the descriptor and the indexer
                                // agree on spelling. ID's ColumnName is the constant "ID",
                                // matching its Column attribute, and Caption is the only property
                                // marked translatable.
                                ID = 0,
                                Name = idPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_ID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
                                ColumnName = idPropertyName,
                                DefaultValue = String.Empty,
                                Comments = "Identity.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Name"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.String,
                                ColumnName = "NAME",
                                DefaultValue = String.Empty,
                                Comments = "Name.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = captionPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Caption"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.String,
                                ColumnName = "CAPTION",
                                DefaultValue = String.Empty,
                                Comments = "Caption.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = true
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = documentTypeIDPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_DocumentTypeID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
                                ColumnName = "DOCTYPE_OBJ_ID",
                                DefaultValue = "-1",
                                Comments = "Document type identity.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            }
                        },
                    References = new List<Ultima.ClassDescriptors.DictionaryReferenceDescriptor>
                        {
                            new Ultima.ClassDescriptors.DictionaryReferenceDescriptor
                            {
                                // The reference links DocumentTypeID to DocumentType's ID.
                                // GetClassDescriptor is a lambda, so DocumentType's descriptor is
                                // built only when asked for, not while this one is built.
                                ID = 0,
                                Name = "DocumentType",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_DocumentType"),
                                Type = "DocumentType",
                                ThisKey = documentTypeIDPropertyName,
                                Comments = "Document type.", 
                                GetClassDescriptor = () => Metadata.DocumentType.StaticClassDescriptor
                            }
                        },
                    Lists = new List<Ultima.ClassDescriptors.DictionaryListDescriptor>
                        {
                            new Ultima.ClassDescriptors.DictionaryListDescriptor
                            {
                                // Both lists use RefObjectID as OtherKey, matching the Association
                                // attributes on Tags and CaptionTranslations. Their Name values
                                // are the same keys that SetDictionaryTable and GetDictionaryTable
                                // switch on.
                                Name = "Tags",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Tags"),
                                Type = "MetadataTag",
                                OtherKey = "RefObjectID",
                                Comments = "Metadata tags.", 
                                GetClassDescriptor = () => Metadata.MetadataTag.StaticClassDescriptor
                            },
                            new Ultima.ClassDescriptors.DictionaryListDescriptor
                            {
                                Name = "CaptionTranslations",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_CaptionTranslations"),
                                Type = "MetadataTranslation",
                                OtherKey = "RefObjectID",
                                Comments = "Caption translations.", 
                                GetClassDescriptor = () => Metadata.MetadataTranslation.StaticClassDescriptor
                            }
                        },
                    LookupProperties = new List<Ultima.ClassDescriptors.LookupPropertyDescriptor>
                        {
                            new Ultima.ClassDescriptors.LookupPropertyDescriptor
                            {
                                // Three lookup properties are listed: ID, Name and Caption.
                                // DocumentTypeID is a filter property but not a lookup property.
                                ID = 0,
                                Name = idPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Lookup__ID"),
                                Comments = null
                            }, 
                            new Ultima.ClassDescriptors.LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Lookup__Name"),
                                Comments = null
                            }, 
                            new Ultima.ClassDescriptors.LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = captionPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Lookup__Caption"),
                                Comments = null
                            }
                        }
                };
            }
        }

        /// <summary>
        /// Exported to MEF under the "DescriptorLocator" contract as a lookup by class ID. Its
        /// descriptor repeats StaticClassDescriptor field for field, so a change to one must be
        /// made to the other.
        /// </summary>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                // 213 is the same class ID that StaticClassDescriptor reports.
                case 213:
                    return new Ultima.ClassDescriptors.DictionaryDescriptor
                    {
                        ID = 213,
                        Name = "DocumentLookupProperty",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty"),
                        Type = typeof(DocumentLookupProperty),
                        ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                        TableName = "KERNEL.DOC_LOOKUP_PROPERTIES",
                        MapObjectName = "KERNEL.VDOC_LOOKUP_PROPERTIES",
                        SequenceName = "KERNEL.OBJECTS_SEQ",
                        Comments = "Document lookup properties.",
                        Guid = new Guid("ba864dd7-390a-a04a-41ff-8627f0621a3a"),
                        DisplayFormat = ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = false,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = false,
                        DefaultSearchProperty = namePropertyName,
                        ParentProperty = string.Empty,
                        FilterProperties = new List<string>
                    { 
                        idPropertyName, 
                        namePropertyName,
                        captionPropertyName,
                        documentTypeIDPropertyName
                    },
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null,
                        Properties = new List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>
                        {
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor
                            {
                                // Same property list as in StaticClassDescriptor, with identical
                                // names, columns, defaults and translatable flags.
                                ID = 0,
                                Name = idPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_ID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
                                ColumnName = idPropertyName,
                                DefaultValue = String.Empty,
                                Comments = "Identity.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Name"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.String,
                                ColumnName = "NAME",
                                DefaultValue = String.Empty,
                                Comments = "Name.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = captionPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Caption"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.String,
                                ColumnName = "CAPTION",
                                DefaultValue = String.Empty,
                                Comments = "Caption.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = true
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = documentTypeIDPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_DocumentTypeID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
                                ColumnName = "DOCTYPE_OBJ_ID",
                                DefaultValue = "-1",
                                Comments = "Document type identity.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            }
                        },
                        References = new List<Ultima.ClassDescriptors.DictionaryReferenceDescriptor>
                        {
                            new Ultima.ClassDescriptors.DictionaryReferenceDescriptor
                            {
                                // Same DocumentType reference as in StaticClassDescriptor, also
                                // resolved lazily through its lambda.
                                ID = 0,
                                Name = "DocumentType",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_DocumentType"),
                                Type = "DocumentType",
                                ThisKey = documentTypeIDPropertyName,
                                Comments = "Document type.", 
                                GetClassDescriptor = () => Metadata.DocumentType.StaticClassDescriptor
                            }
                        },
                        Lists = new List<Ultima.ClassDescriptors.DictionaryListDescriptor>
                        {
                            new Ultima.ClassDescriptors.DictionaryListDescriptor
                            {
                                // Same two lists, with RefObjectID as OtherKey, as in
                                // StaticClassDescriptor.
                                Name = "Tags",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Tags"),
                                Type = "MetadataTag",
                                OtherKey = "RefObjectID",
                                Comments = "Metadata tags.", 
                                GetClassDescriptor = () => Metadata.MetadataTag.StaticClassDescriptor
                            },
                            new Ultima.ClassDescriptors.DictionaryListDescriptor
                            {
                                Name = "CaptionTranslations",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_CaptionTranslations"),
                                Type = "MetadataTranslation",
                                OtherKey = "RefObjectID",
                                Comments = "Caption translations.", 
                                GetClassDescriptor = () => Metadata.MetadataTranslation.StaticClassDescriptor
                            }
                        },
                        LookupProperties = new List<Ultima.ClassDescriptors.LookupPropertyDescriptor>
                        {
                            new Ultima.ClassDescriptors.LookupPropertyDescriptor
                            {
                                // Same three lookup properties as in StaticClassDescriptor.
                                ID = 0,
                                Name = idPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Lookup__ID"),
                                Comments = null
                            }, 
                            new Ultima.ClassDescriptors.LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Lookup__Name"),
                                Comments = null
                            }, 
                            new Ultima.ClassDescriptors.LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = captionPropertyName,
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(DocumentLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLookupProperty_Lookup__Caption"),
                                Comments = null
                            }
                        }
                    };
            }
            // Reached for every ID other than 213.
            return null;
        }
        
        public override string ToString()
        {
            // FormatWith is given this record to fill ValueDisplayFormat's placeholders. A
            // FormatException is traced and turned into a message string, so that case does not
            // throw; other exception types still propagate.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException e)
            {
                Trace.WriteLine(e.ToString());
                // The returned text carries the exception message, so a bad placeholder shows up
                // wherever the record is displayed.
                return "DocumentLookupProperty.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }

        private EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
        EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is created on first access and reused afterwards. It routes reads and
                // writes through GetLinkTable and SetLinkTable.
                return linkTableStore ?? (linkTableStore = new EditableObjects.KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // The switch has no cases, so every link table name is rejected with
            // ArgumentOutOfRangeException; this record has no link tables.
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            // Same empty switch as SetLinkTable, so any name throws.
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        private EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Created on first access and cached like the link table store, with
                // GetDictionaryTable and SetDictionaryTable as its accessors.
                return dictionaryTableStore ?? (dictionaryTableStore = new EditableObjects.KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    // Copies the incoming records into the existing table instance rather than
                    // replacing it, so the ListChanged forwarding set up by the constructor keeps
                    // working.
                    this.Tags.CopyFrom(dictionaryTableRecords);
                    // AcceptChanges right after the copy makes the loaded rows the table's
                    // accepted state, so filling the table this way is not reported as a change by
                    // IsChanged.
                    this.Tags.AcceptChanges();
                    break;
                case "CaptionTranslations":
                    this.CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    this.CaptionTranslations.AcceptChanges();
                    break;
                default:
                    // Only "Tags" and "CaptionTranslations" are accepted, matching the list names
                    // in the descriptor.
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    // Returns the live table, so edits made through the store go straight into
                    // this record and are forwarded as PropertyChanged.
                    return this.Tags;
                case "CaptionTranslations":
                    return this.CaptionTranslations;
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        public Ultima.ClassDescriptors.LookupPropertyDescriptor CreateDescriptor()
        {
            // Builds a lookup descriptor from this record's current values. Comments is filled
            // with the caption, since the record has no separate comment field.
            return new Ultima.ClassDescriptors.LookupPropertyDescriptor
            {
                ID = this.ID,
                Name = this.Name,
                Caption = this.Caption,
                Comments = this.Caption,
            };
        }

        /// <summary>
        /// Public, so the descriptors' DisplayFormat and ToString share one pattern. Each
        /// placeholder in braces names a property of this class, and naming a missing one leads to
        /// the FormatException handled in ToString.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}: {Caption}";

        /// <summary>
        /// Event args are allocated once for the type and shared by every instance and every raise.
        /// </summary>
        private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static readonly PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
        private static readonly PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
        private static readonly PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
        private static readonly PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
        private static readonly PropertyChangingEventArgs documentTypeIDPropertyChangingArgs = new PropertyChangingEventArgs(documentTypeIDPropertyName);
        private static readonly PropertyChangedEventArgs documentTypeIDPropertyChangedArgs = new PropertyChangedEventArgs(documentTypeIDPropertyName);
        /// <summary>
        /// A null property name marks a notification about all properties. AcceptChanges and
        /// RejectChanges use this pair.
        /// </summary>
        private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion
    }
}
