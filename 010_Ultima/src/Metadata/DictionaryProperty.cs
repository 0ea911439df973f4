/*
 * Represents one property of a metadata dictionary as an editable, change-tracked record, mapped
 * through LINQ to SQL attributes onto a kernel view. Each scalar column lives in its own
 * EditableValue wrapper. The typed setters, the string indexer, equality, hashing, serialization
 * and the accept, reject and edit methods all walk those thirteen wrappers in the same fixed
 * order. The record owns two child tables, Tags and CaptionTranslations, and re-raises their
 * ListChanged events as PropertyChanged. A static class descriptor, rebuilt on every access,
 * describes the same columns, defaults, references and lists, and CreateDescriptor turns a live
 * record into a property descriptor.
 */
namespace Ultima.Metadata
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.ComponentModel.Composition;
    using System.Drawing;

    using Ultima.EditableObjects;
    using Ultima.Metadata;
    using Ultima.ClassDescriptors;
    using Ultima.Localization;

    /// <summary>
    /// Dictionary property.
    /// </summary>
    [Serializable]
    [Table(Name = "KERNEL.VDICT_PROPERTIES")]
    [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty")]
    public class DictionaryProperty : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryProperty>
    {

        /// <summary>
        /// These string names are the keys for the cached change event arguments, the string
        /// indexer, IsPropertyChanged and the descriptor's filter, search and property entries.
        /// Renaming a property means changing its constant here, or those lookups stop matching.
        /// Only the ID constant doubles as a database column name in a Column attribute; the other
        /// columns use their own upper-case names such as NAME.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string captionPropertyName = "Caption";
        private const string devCommentsPropertyName = "DevComments";
        private const string dictionaryIDPropertyName = "DictionaryID";
        private const string columnNamePropertyName = "ColumnName";
        private const string typeIDPropertyName = "TypeID";
        private const string isRequiredPropertyName = "IsRequired";
        private const string isFilterPropertyPropertyName = "IsFilterProperty";
        private const string isLookupPropertyPropertyName = "IsLookupProperty";
        private const string defaultValuePropertyName = "DefaultValue";
        private const string stringSizePropertyName = "StringSize";
        private const string isMultilanguagePropertyName = "IsMultilanguage";

        /// <summary>
        /// One EditableValue per scalar column holds the current value together with its change and
        /// edit state. Every path in the class reads and writes these wrappers rather than plain
        /// backing fields. A new column therefore needs a wrapper here and a matching entry in each
        /// per-field sequence below: constructors, serialization, accept and reject, edit methods,
        /// IsChanged, the indexer, Equals, GetHashCode and the descriptor.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> nameValue;
        private EditableValue<string> captionValue;
        private EditableValue<string> devCommentsValue;
        private EditableValue<long> dictionaryIDValue;
        private EditableValue<string> columnNameValue;
        private EditableValue<long> typeIDValue;
        private EditableValue<bool> isRequiredValue;
        private EditableValue<bool> isFilterPropertyValue;
        private EditableValue<bool> isLookupPropertyValue;
        private EditableValue<string> defaultValueValue;
        private EditableValue<int> stringSizeValue;
        private EditableValue<bool> isMultilanguageValue;

        /// <summary>
        /// These are plain flags carried through serialization under the keys S and I. The copy
        /// constructor does not copy them, so a clone starts with both false. AcceptChanges and
        /// RejectChanges leave them untouched.
        /// </summary>
        private bool saved;
        private bool initialized;
        

        /// <summary>
        /// Property ID.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_ID")]
        [Column(Name = DictionaryProperty.idPropertyName, CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        public long ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // Events are raised and the value is stored only when NotEqualsTo reports a
                // difference, so assigning the current ID again raises nothing. On a real change
                // the order is changing event, store, changed event, so PropertyChanging handlers
                // that read ID still get the old value.
                if (idValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    // PropertyChanged goes out only after the wrapper holds the new value, so
                    // handlers reading the getter see the updated ID.
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Name")]
        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true)]
        public string Name
        {
            get
            {
                return nameValue.Value;
            }
            set
            {
                // Name is the descriptor's default search property and the only placeholder in
                // ValueDisplayFormat, so ToString output follows it. Assignments use the same
                // guarded sequence of changing event, store and changed event as ID.
                if (nameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(namePropertyChangingArgs);
                    nameValue.Value = value;
                    this.OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Caption.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Caption")]
        [Column(Name = "CAPTION", CanBeNull = false)]
        [Browsable(true)]
        public string Caption
        {
            get
            {
                return captionValue.Value;
            }
            set
            {
                // Caption is the only scalar marked translatable in the class descriptor.
                // CreateDescriptor also uses it as the fallback for Comments when DevComments is
                // null.
                if (captionValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(captionPropertyChangingArgs);
                    captionValue.Value = value;
                    this.OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Comments for developers.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_DevComments")]
        [Column(Name = "DEV_COMMENT", CanBeNull = true)]
        [Browsable(true)]
        public string DevComments
        {
            get
            {
                return devCommentsValue.Value;
            }
            set
            {
                // This column is nullable. CreateDescriptor uses it as the descriptor's Comments
                // and substitutes Caption only when it is null, so an empty string is kept as
                // empty comments.
                if (devCommentsValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(devCommentsPropertyChangingArgs);
                    devCommentsValue.Value = value;
                    this.OnPropertyChanged(devCommentsPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Dictionary this property belongs to.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_DictionaryID")]
        [Column(Name = "DICT_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        public long DictionaryID
        {
            get
            {
                return dictionaryIDValue.Value;
            }
            set
            {
                // The constructor starts this at -1, matching the descriptor default "-1".
                // Changing it does not touch the Dictionary navigation property, which keeps
                // whatever object was assigned or deserialized.
                if (dictionaryIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(dictionaryIDPropertyChangingArgs);
                    dictionaryIDValue.Value = value;
                    this.OnPropertyChanged(dictionaryIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Database column name.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_ColumnName")]
        [Column(Name = "COLUMN_NAME", CanBeNull = false)]
        [Browsable(true)]
        public string ColumnName
        {
            get
            {
                return columnNameValue.Value;
            }
            set
            {
                // The value is stored as given; no check ties it to the Column attribute names
                // this class itself uses.
                if (columnNameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(columnNamePropertyChangingArgs);
                    columnNameValue.Value = value;
                    this.OnPropertyChanged(columnNamePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Property type ID.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_TypeID")]
        [Column(Name = "TYPE_ID", CanBeNull = false)]
        [Browsable(true)]
        public long TypeID
        {
            get
            {
                return typeIDValue.Value;
            }
            set
            {
                // This starts at 1, matching the descriptor default "1". CreateDescriptor casts it
                // straight to PropertyTypes, and nothing here checks that the value names a
                // defined member.
                if (typeIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(typeIDPropertyChangingArgs);
                    typeIDValue.Value = value;
                    this.OnPropertyChanged(typeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Whether the property is required.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_IsRequired")]
        [Column(Name = "IS_REQUIRED", CanBeNull = false)]
        [Browsable(true)]
        public bool IsRequired
        {
            get
            {
                return isRequiredValue.Value;
            }
            set
            {
                // The value is copied unchanged into the IsRequired of the descriptor built by
                // CreateDescriptor.
                if (isRequiredValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(isRequiredPropertyChangingArgs);
                    isRequiredValue.Value = value;
                    this.OnPropertyChanged(isRequiredPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Whether the property have default filter in a list form.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_IsFilterProperty")]
        [Column(Name = "IS_FILTER_PROPERTY", CanBeNull = false)]
        [Browsable(true)]
        public bool IsFilterProperty
        {
            get
            {
                return isFilterPropertyValue.Value;
            }
            set
            {
                // No member of this class reads this flag except equality, hashing, serialization,
                // change tracking and the indexer; CreateDescriptor does not carry it over.
                if (isFilterPropertyValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(isFilterPropertyPropertyChangingArgs);
                    isFilterPropertyValue.Value = value;
                    this.OnPropertyChanged(isFilterPropertyPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Whether the property is lookup.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_IsLookupProperty")]
        [Column(Name = "IS_LOOKUP_PROPERTY", CanBeNull = false)]
        [Browsable(true)]
        public bool IsLookupProperty
        {
            get
            {
                return isLookupPropertyValue.Value;
            }
            set
            {
                // Like IsFilterProperty, this flag is tracked and compared but not passed on by
                // CreateDescriptor.
                if (isLookupPropertyValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(isLookupPropertyPropertyChangingArgs);
                    isLookupPropertyValue.Value = value;
                    this.OnPropertyChanged(isLookupPropertyPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Default value for the property.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_DefaultValue")]
        [Column(Name = "DEFAULT_VALUE", CanBeNull = true)]
        [Browsable(true)]
        public string DefaultValue
        {
            get
            {
                return defaultValueValue.Value;
            }
            set
            {
                // The column is nullable, and CreateDescriptor passes this string through
                // unchanged. The constructor's wrapper takes the string type's default.
                if (defaultValueValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(defaultValuePropertyChangingArgs);
                    defaultValueValue.Value = value;
                    this.OnPropertyChanged(defaultValuePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Max size (for string properties only).
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_StringSize")]
        [Column(Name = "STRING_SIZE", CanBeNull = false)]
        [Browsable(true)]
        public int StringSize
        {
            get
            {
                return stringSizeValue.Value;
            }
            set
            {
                // This starts at 256, matching the descriptor default "256". The setter has no
                // range check, so zero or negative sizes are stored as given.
                if (stringSizeValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(stringSizePropertyChangingArgs);
                    stringSizeValue.Value = value;
                    this.OnPropertyChanged(stringSizePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Whether the property is localizable (for string properties only).
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_IsMultilanguage")]
        [Column(Name = "IS_MULTILANGUAGE", CanBeNull = false)]
        [Browsable(true)]
        public bool IsMultilanguage
        {
            get
            {
                return isMultilanguageValue.Value;
            }
            set
            {
                // This starts false and becomes IsTranslatable in the descriptor built by
                // CreateDescriptor.
                if (isMultilanguageValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(isMultilanguagePropertyChangingArgs);
                    isMultilanguageValue.Value = value;
                    this.OnPropertyChanged(isMultilanguagePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Dictionary this property belongs to.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Dictionary")]
        [Association(IsForeignKey = true, ThisKey = "DictionaryID", OtherKey = "ID")]
        public Dictionary Dictionary
        {
            // This is a plain auto-property with no change tracking and no events. It is carried
            // through serialization but not copied by the copy constructor, not compared in Equals
            // and not reset by RejectChanges.
            get;
            set;
        }


        /// <summary>
        /// Property type.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryProperty), "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Type")]
        [Association(IsForeignKey = true, ThisKey = "TypeID", OtherKey = "ID")]
        public PropertyType Type
        {
            // Like Dictionary, this navigation value follows TypeID only through its Association
            // attribute; setting TypeID does not update it.
            get;
            set;
        }

        // Dictionary tables.




        /// <summary>
        /// Metadata tags
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags { get; private set; }
        /// <summary>
        /// The copy constructor hands this factory to CopyFrom, so each tag in the clone is a new
        /// MetadataTag built from the source's record.
        /// </summary>
        static Func<MetadataTag, MetadataTag> createTagsRecord = (x) => new MetadataTag(x);

        /// <summary>
        /// Caption translations
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }
        /// <summary>
        /// This serves the same role for CaptionTranslations, building each copied translation
        /// through MetadataTranslation's copy constructor.
        /// </summary>
        static Func<MetadataTranslation, MetadataTranslation> createCaptionTranslationsRecord = (x) => new MetadataTranslation(x);


        /// <summary>
        /// Property ID has unsaved changes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                // Each per-field flag is read straight from its wrapper. IsPropertyChanged maps
                // the string names onto these getters, and IsChanged combines the same wrapper
                // flags with the two child tables.
                return idValue.IsChanged;
            }
        }

        /// <summary>
        /// Name has unsaved changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsNameChanged
        {
            get
            {
                return nameValue.IsChanged;
            }
        }

        /// <summary>
        /// Caption has unsaved changes.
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
        /// Comments for developers has unsaved changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDevCommentsChanged
        {
            get
            {
                return devCommentsValue.IsChanged;
            }
        }

        /// <summary>
        /// Dictionary this property belongs to has unsaved changes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDictionaryIDChanged
        {
            get
            {
                return dictionaryIDValue.IsChanged;
            }
        }

        /// <summary>
        /// Database column name has unsaved changes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsColumnNameChanged
        {
            get
            {
                return columnNameValue.IsChanged;
            }
        }

        /// <summary>
        /// Property type ID has unsaved changes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsTypeIDChanged
        {
            get
            {
                return typeIDValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether the property is required has unsaved changes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIsRequiredChanged
        {
            get
            {
                return isRequiredValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether the property have default filter in a list form has unsaved changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIsFilterPropertyChanged
        {
            get
            {
                return isFilterPropertyValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether the property is lookup has unsaved changes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIsLookupPropertyChanged
        {
            get
            {
                return isLookupPropertyValue.IsChanged;
            }
        }

        /// <summary>
        /// Default value for the property has unsaved changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDefaultValueChanged
        {
            get
            {
                return defaultValueValue.IsChanged;
            }
        }

        /// <summary>
        /// Max size (for string properties only) has unsaved changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsStringSizeChanged
        {
            get
            {
                return stringSizeValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether the property is localizable (for string properties only) has unsaved changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIsMultilanguageChanged
        {
            get
            {
                return isMultilanguageValue.IsChanged;
            }
        }

        /// <summary>
        /// ToString uses this format string, and so does the descriptor's DisplayFormat. Its single
        /// placeholder names the Name property, so changing it alters both.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";


        public DictionaryProperty()
        {
			// Most wrappers start at their type's default value. DictionaryID starts at -1, TypeID
			// at 1, StringSize at 256 and IsMultilanguage at false, the same values the descriptor
			// lists as strings in its DefaultValue entries, so the two places must be changed
			// together.
			idValue = new EditableValue<long>();
			nameValue = new EditableValue<string>();
			captionValue = new EditableValue<string>();
			devCommentsValue = new EditableValue<string>();
			dictionaryIDValue = new EditableValue<long>(-1);
			columnNameValue = new EditableValue<string>();
			typeIDValue = new EditableValue<long>(1);
			isRequiredValue = new EditableValue<bool>();
			isFilterPropertyValue = new EditableValue<bool>();
			isLookupPropertyValue = new EditableValue<bool>();
			defaultValueValue = new EditableValue<string>();
			stringSizeValue = new EditableValue<int>(256);
			isMultilanguageValue = new EditableValue<bool>(false);

			// The child tables are created before their handlers are attached.
			Tags = new DictionaryTable<MetadataTag>();

			// Whenever the table raises ListChanged, the record raises PropertyChanged with the
			// name Tags, so a binder watching only the record still hears about list edits.
			Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));

 			// Same pattern as Tags, reported under the name CaptionTranslations.
 			CaptionTranslations = new DictionaryTable<MetadataTranslation>();

			CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

        }

        /// <summary>
        /// Chaining to the default constructor means a null source yields a record with default
        /// values and empty tables instead of throwing. For a real source, every wrapper is rebuilt
        /// from the source's wrapper. The tables made by the default constructor are replaced by
        /// fresh ones filled through CopyFrom, and handlers are hooked on the new tables. Saved,
        /// Initialized, Dictionary, Type and event subscribers are not copied.
        /// </summary>
        public DictionaryProperty(DictionaryProperty other) : this()
        {
            if (other != null)
            {
				// Each wrapper is built through EditableValue's copy constructor from the matching
				// source wrapper, replacing the default wrapper created a moment earlier.
				idValue = new EditableValue<long>(other.idValue);
				nameValue = new EditableValue<string>(other.nameValue);
				captionValue = new EditableValue<string>(other.captionValue);
				devCommentsValue = new EditableValue<string>(other.devCommentsValue);
				dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);
				columnNameValue = new EditableValue<string>(other.columnNameValue);
				typeIDValue = new EditableValue<long>(other.typeIDValue);
				isRequiredValue = new EditableValue<bool>(other.isRequiredValue);
				isFilterPropertyValue = new EditableValue<bool>(other.isFilterPropertyValue);
				isLookupPropertyValue = new EditableValue<bool>(other.isLookupPropertyValue);
				defaultValueValue = new EditableValue<string>(other.defaultValueValue);
				stringSizeValue = new EditableValue<int>(other.stringSizeValue);
				isMultilanguageValue = new EditableValue<bool>(other.isMultilanguageValue);


				Tags = new DictionaryTable<MetadataTag>();

				// Passing the factory makes CopyFrom put new MetadataTag objects into this table
				// rather than the source's own records.
				Tags.CopyFrom(other.Tags, createTagsRecord);

				// The handler must be attached to this new table; the one hooked in the default
				// constructor belongs to the table that was just replaced.
				Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));

				CaptionTranslations = new DictionaryTable<MetadataTranslation>();

				CaptionTranslations.CopyFrom(other.CaptionTranslations, createCaptionTranslationsRecord);

				CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

            }
        }

        #region Serialization

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DictionaryProperty(SerializationInfo info, StreamingContext context)
        {
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");

			// A new StreamingContext keeps the caller's State but swaps in the field's index,
			// giving each of the thirteen wrappers its own slot within the shared
			// SerializationInfo.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
			columnNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
			typeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
			isRequiredValue = new EditableValue<bool>(info, new StreamingContext(context.State, 7));
			isFilterPropertyValue = new EditableValue<bool>(info, new StreamingContext(context.State, 8));
			isLookupPropertyValue = new EditableValue<bool>(info, new StreamingContext(context.State, 9));
			defaultValueValue = new EditableValue<string>(info, new StreamingContext(context.State, 10));
			stringSizeValue = new EditableValue<int>(info, new StreamingContext(context.State, 11));
			isMultilanguageValue = new EditableValue<bool>(info, new StreamingContext(context.State, 12));

			// The tables come back as whole serialized objects, so their ListChanged handlers are
			// attached again here. Subscribers to the record's own events are never written, so
			// they start empty after deserialization.
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));

			Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));

			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));

			CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

  
			// The navigation objects are restored by name; they were written under the same keys
			// in GetObjectData.
			this.Dictionary = (Dictionary)info.GetValue("Dictionary", typeof(Dictionary));
			this.Type = (PropertyType)info.GetValue("Type", typeof(PropertyType));

        }

        /// <summary>
        /// This explicit implementation writes the two flags first, then each wrapper under its
        /// index, then the two tables and the two navigation objects by name. Event subscribers and
        /// the lazily built link and list stores are not written.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);

			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
			dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			columnNameValue.GetObjectData(info, new StreamingContext(context.State, 5));
			typeIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
			isRequiredValue.GetObjectData(info, new StreamingContext(context.State, 7));
			isFilterPropertyValue.GetObjectData(info, new StreamingContext(context.State, 8));
			isLookupPropertyValue.GetObjectData(info, new StreamingContext(context.State, 9));
			defaultValueValue.GetObjectData(info, new StreamingContext(context.State, 10));
			stringSizeValue.GetObjectData(info, new StreamingContext(context.State, 11));
			isMultilanguageValue.GetObjectData(info, new StreamingContext(context.State, 12));

			info.AddValue("Tags", this.Tags);
			info.AddValue("CaptionTranslations", this.CaptionTranslations);

			info.AddValue("Dictionary", this.Dictionary);
			info.AddValue("Type", this.Type);

        }

        #endregion

        /// <summary>
        /// Clone goes through the copy constructor and follows the same rules: copied wrappers and
        /// new child records, but no flags, navigation objects or subscribers.
        /// </summary>
        object ICloneable.Clone()
        {
            return new DictionaryProperty(this);
        }

        #region Editing support

        /// <summary>
        /// Nothing happens, and no event is raised, when IsChanged is false. Otherwise one
        /// PropertyChanging with a null name is raised before rolling back and one PropertyChanged
        /// with a null name after, which binding clients treat as all properties changed, instead
        /// of one event per field. Both child tables are rolled back as well.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (this.IsChanged)
            {
                // Support PropertyChanged event
                this.OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				devCommentsValue.RejectChanges();
				dictionaryIDValue.RejectChanges();
				columnNameValue.RejectChanges();
				typeIDValue.RejectChanges();
				isRequiredValue.RejectChanges();
				isFilterPropertyValue.RejectChanges();
				isLookupPropertyValue.RejectChanges();
				defaultValueValue.RejectChanges();
				stringSizeValue.RejectChanges();
				isMultilanguageValue.RejectChanges();


				// If a table raises ListChanged while rolling back, the constructor hooks add a
				// named PropertyChanged between the changing and changed events with a null name.
				Tags.RejectChanges();

				CaptionTranslations.RejectChanges();


                // Support PropertyChanged event
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// This mirrors RejectChanges. It is guarded by IsChanged, bracketed by the pair of events
        /// with a null name, and commits each wrapper and both tables. Saved is not touched here,
        /// so callers keep that flag in step themselves.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (this.IsChanged)
            {
                // Support PropertyChanged event
                this.OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				dictionaryIDValue.AcceptChanges();
				columnNameValue.AcceptChanges();
				typeIDValue.AcceptChanges();
				isRequiredValue.AcceptChanges();
				isFilterPropertyValue.AcceptChanges();
				isLookupPropertyValue.AcceptChanges();
				defaultValueValue.AcceptChanges();
				stringSizeValue.AcceptChanges();
				isMultilanguageValue.AcceptChanges();


				// Committing the tables is needed, because IsChanged also reads their state and
				// would otherwise stay true after this call.
				Tags.AcceptChanges();

				CaptionTranslations.AcceptChanges();


                // Support PropertyChanged event
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

		/// <summary>
		/// This is true when any of the thirteen wrappers or either child table reports a change,
		/// and evaluation stops at the first true term. Because AcceptChanges and RejectChanges
		/// test it first, a change that exists only in a table still lets them run.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // The trailing false only closes the chain of || operators, so each real term can
                // end with the same operator.
                return

					idValue.IsChanged ||
					nameValue.IsChanged ||
					captionValue.IsChanged ||
					devCommentsValue.IsChanged ||
					dictionaryIDValue.IsChanged ||
					columnNameValue.IsChanged ||
					typeIDValue.IsChanged ||
					isRequiredValue.IsChanged ||
					isFilterPropertyValue.IsChanged ||
					isLookupPropertyValue.IsChanged ||
					defaultValueValue.IsChanged ||
					stringSizeValue.IsChanged ||
					isMultilanguageValue.IsChanged ||

					Tags.IsChanged || 
					CaptionTranslations.IsChanged || 
					false;
            }
        }

        /// <summary>
        /// Only the scalar wrappers take part in an edit. Tags and CaptionTranslations are left
        /// out, so CancelEdit does not undo table edits made in between. None of BeginEdit,
        /// CancelEdit or EndEdit raises PropertyChanging or PropertyChanged, even when values
        /// revert.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {

			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			devCommentsValue.BeginEdit();
			dictionaryIDValue.BeginEdit();
			columnNameValue.BeginEdit();
			typeIDValue.BeginEdit();
			isRequiredValue.BeginEdit();
			isFilterPropertyValue.BeginEdit();
			isLookupPropertyValue.BeginEdit();
			defaultValueValue.BeginEdit();
			stringSizeValue.BeginEdit();
			isMultilanguageValue.BeginEdit();



        }

        /// <summary>
        /// Each wrapper is told to cancel; the record raises no change event, so bound views learn
        /// of reverted values only by reading again.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {

			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			devCommentsValue.CancelEdit();
			dictionaryIDValue.CancelEdit();
			columnNameValue.CancelEdit();
			typeIDValue.CancelEdit();
			isRequiredValue.CancelEdit();
			isFilterPropertyValue.CancelEdit();
			isLookupPropertyValue.CancelEdit();
			defaultValueValue.CancelEdit();
			stringSizeValue.CancelEdit();
			isMultilanguageValue.CancelEdit();



        }

        /// <summary>
        /// Ends the edit on each wrapper in the same order as BeginEdit; the child tables are again
        /// left out.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {

			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			devCommentsValue.EndEdit();
			dictionaryIDValue.EndEdit();
			columnNameValue.EndEdit();
			typeIDValue.EndEdit();
			isRequiredValue.EndEdit();
			isFilterPropertyValue.EndEdit();
			isLookupPropertyValue.EndEdit();
			defaultValueValue.EndEdit();
			stringSizeValue.EndEdit();
			isMultilanguageValue.EndEdit();
		}

        #endregion

        #region PropertyChanged, PropertyChanging

        /// <summary>
        /// One argument object per property is created once and shared by all instances, because
        /// each setter always raises the same name. The two instances at the end carry a null name,
        /// used by AcceptChanges and RejectChanges to signal that every property changed.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
        private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
        private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
        private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(dictionaryIDPropertyName);
        private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(dictionaryIDPropertyName);
        private static PropertyChangingEventArgs columnNamePropertyChangingArgs = new PropertyChangingEventArgs(columnNamePropertyName);
        private static PropertyChangedEventArgs columnNamePropertyChangedArgs = new PropertyChangedEventArgs(columnNamePropertyName);
        private static PropertyChangingEventArgs typeIDPropertyChangingArgs = new PropertyChangingEventArgs(typeIDPropertyName);
        private static PropertyChangedEventArgs typeIDPropertyChangedArgs = new PropertyChangedEventArgs(typeIDPropertyName);
        private static PropertyChangingEventArgs isRequiredPropertyChangingArgs = new PropertyChangingEventArgs(isRequiredPropertyName);
        private static PropertyChangedEventArgs isRequiredPropertyChangedArgs = new PropertyChangedEventArgs(isRequiredPropertyName);
        private static PropertyChangingEventArgs isFilterPropertyPropertyChangingArgs = new PropertyChangingEventArgs(isFilterPropertyPropertyName);
        private static PropertyChangedEventArgs isFilterPropertyPropertyChangedArgs = new PropertyChangedEventArgs(isFilterPropertyPropertyName);
        private static PropertyChangingEventArgs isLookupPropertyPropertyChangingArgs = new PropertyChangingEventArgs(isLookupPropertyPropertyName);
        private static PropertyChangedEventArgs isLookupPropertyPropertyChangedArgs = new PropertyChangedEventArgs(isLookupPropertyPropertyName);
        private static PropertyChangingEventArgs defaultValuePropertyChangingArgs = new PropertyChangingEventArgs(defaultValuePropertyName);
        private static PropertyChangedEventArgs defaultValuePropertyChangedArgs = new PropertyChangedEventArgs(defaultValuePropertyName);
        private static PropertyChangingEventArgs stringSizePropertyChangingArgs = new PropertyChangingEventArgs(stringSizePropertyName);
        private static PropertyChangedEventArgs stringSizePropertyChangedArgs = new PropertyChangedEventArgs(stringSizePropertyName);
        private static PropertyChangingEventArgs isMultilanguagePropertyChangingArgs = new PropertyChangingEventArgs(isMultilanguagePropertyName);
        private static PropertyChangedEventArgs isMultilanguagePropertyChangedArgs = new PropertyChangedEventArgs(isMultilanguagePropertyName);
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        /// <summary>
        /// This is the backing delegate for PropertyChanged; add and remove update it without
        /// taking a lock.
        /// </summary>
        private PropertyChangedEventHandler _PropertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Subscribing is lock-free. The code reads the current delegate, builds the combined
            // one, and publishes it with CompareExchange only if the field still holds what was
            // read. If another thread changed it in between, CompareExchange returns that newer
            // delegate, prev differs from handler, and the loop retries on the fresh value, so no
            // concurrent subscription is lost.
            add
            {
                System.ComponentModel.PropertyChangedEventHandler handler;
                System.ComponentModel.PropertyChangedEventHandler prev;
                do
                {
                    handler = _PropertyChanged;
                    var newHandler = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Combine(handler, value);
                    prev = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, newHandler, handler);
                }
                while (prev != handler);
            }
            // Same retry loop using Delegate.Remove. Removing a handler that was never added
            // yields the unchanged list, and the exchange normally succeeds on the first pass.
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler handler;
                System.ComponentModel.PropertyChangedEventHandler prev;
                do
                {
                    handler = _PropertyChanged;
                    var newHandler = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Remove(handler, value);
                    prev = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, newHandler, handler);
                }
                while (prev != handler);
            }        
        }

        /// <summary>
        /// PropertyChanged is raised with this record as sender when any handler is attached. The
        /// setters, the table hooks and AcceptChanges and RejectChanges all raise it through here.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// This backs PropertyChanging, the notice given before a value changes.
        /// </summary>
        private PropertyChangingEventHandler _PropertyChanging;
        /// <summary>
        /// Subscription uses the same compare-and-retry scheme as PropertyChanged.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                System.ComponentModel.PropertyChangingEventHandler handler;
                System.ComponentModel.PropertyChangingEventHandler prev;
                do
                {
                    handler = _PropertyChanging;
                    var newHandler = (System.ComponentModel.PropertyChangingEventHandler)Delegate.Combine(handler, value);
                    prev = System.Threading.Interlocked.CompareExchange(ref _PropertyChanging, newHandler, handler);
                }
                while (prev != handler);
            }
            remove
            {
                System.ComponentModel.PropertyChangingEventHandler handler;
                System.ComponentModel.PropertyChangingEventHandler prev;
                do
                {
                    handler = _PropertyChanging;
                    var newHandler = (System.ComponentModel.PropertyChangingEventHandler)Delegate.Remove(handler, value);
                    prev = System.Threading.Interlocked.CompareExchange(ref _PropertyChanging, newHandler, handler);
                }
                while (prev != handler);
            }        
        }
        /// <summary>
        /// Only the setters and AcceptChanges and RejectChanges call this; the string indexer and
        /// the table hooks raise no changing notice.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (_PropertyChanging != null)
            {
                _PropertyChanging(this, args);
            }
        }

        /// <summary>
        /// Whether the object represents new or changed data.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			// The getter returns the plain field.
			get
			{
				return saved;
			}
			// Setting Saved raises no event and is not part of IsChanged, so it neither marks the
			// record changed nor notifies binders.
			set
			{
				this.saved = value;
			}
		}

		/// <summary>
		/// Whether missing fields of the object have been loaded.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
        {
            // This explicit implementation over the initialized field is reachable only through
            // IEntity and is serialized under key I.
            get
            {
                return initialized;
            }
            set
            {
                this.initialized = value;
            }
        }

        #endregion


        #region Custom property access

        /// <summary>
        /// This gives string-keyed access to the thirteen scalar columns. Unlike the typed setters,
        /// writes go straight into the wrapper with no NotEqualsTo check and no PropertyChanging or
        /// PropertyChanged events. Unknown names, including Tags and CaptionTranslations, throw
        /// ArgumentOutOfRangeException.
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
        /// Returns true if the specified property has unsaved changes.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            // Each name constant maps to its per-field flag. Matching is ordinal and
            // case-sensitive, so "name" throws ArgumentOutOfRangeException rather than returning
            // false.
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
                case dictionaryIDPropertyName:
                    return IsDictionaryIDChanged;
                case columnNamePropertyName:
                    return IsColumnNameChanged;
                case typeIDPropertyName:
                    return IsTypeIDChanged;
                case isRequiredPropertyName:
                    return IsIsRequiredChanged;
                case isFilterPropertyPropertyName:
                    return IsIsFilterPropertyChanged;
                case isLookupPropertyPropertyName:
                    return IsIsLookupPropertyChanged;
                case defaultValuePropertyName:
                    return IsDefaultValueChanged;
                case stringSizePropertyName:
                    return IsStringSizeChanged;
                case isMultilanguagePropertyName:
                    return IsIsMultilanguageChanged;

                default:
                    // The two child tables have no entry here; their change state is visible only
                    // through IsChanged or their own IsChanged.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Values come back boxed in their column type: a long for ID, DictionaryID and TypeID, an
        /// int for StringSize, a bool for the flags and a string otherwise.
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
				case dictionaryIDPropertyName:
					return dictionaryIDValue.Value;
				case columnNamePropertyName:
					return columnNameValue.Value;
				case typeIDPropertyName:
					return typeIDValue.Value;
				case isRequiredPropertyName:
					return isRequiredValue.Value;
				case isFilterPropertyPropertyName:
					return isFilterPropertyValue.Value;
				case isLookupPropertyPropertyName:
					return isLookupPropertyValue.Value;
				case defaultValuePropertyName:
					return defaultValueValue.Value;
				case stringSizePropertyName:
					return stringSizeValue.Value;
				case isMultilanguagePropertyName:
					return isMultilanguageValue.Value;

                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// The value is unboxed to the exact column type. Passing a boxed int 5 for ID throws
        /// InvalidCastException, because only a boxed long unboxes to long. Null for a numeric or
        /// bool column throws NullReferenceException, while null is accepted for the string
        /// columns.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
				case idPropertyName:
					// This writes the primary key wrapper directly; no PropertyChanging or
					// PropertyChanged is raised for the ID change.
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
				case dictionaryIDPropertyName:
					dictionaryIDValue.Value = (long)value;
					break;
				case columnNamePropertyName:
					columnNameValue.Value = (string)value;
					break;
				case typeIDPropertyName:
					typeIDValue.Value = (long)value;
					break;
				case isRequiredPropertyName:
					isRequiredValue.Value = (bool)value;
					break;
				case isFilterPropertyPropertyName:
					isFilterPropertyValue.Value = (bool)value;
					break;
				case isLookupPropertyPropertyName:
					isLookupPropertyValue.Value = (bool)value;
					break;
				case defaultValuePropertyName:
					defaultValueValue.Value = (string)value;
					break;
				case stringSizePropertyName:
					stringSizeValue.Value = (int)value;
					break;
				case isMultilanguagePropertyName:
					isMultilanguageValue.Value = (bool)value;
					break;

                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region Equals and GetHashCode implementation
 
        /// <summary>
        /// Any object that is not a DictionaryProperty, including null, becomes null through the as
        /// cast and so compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return this.Equals(other as DictionaryProperty);
        }

        /// <summary>
        /// Equality runs over every wrapper in declaration order, then both child tables. The
        /// navigation properties, Saved and Initialized are not compared. The first differing field
        /// ends the check with false.
        /// </summary>
        public bool Equals(DictionaryProperty other)
        {
            if (other == null)
            {
                return false;
            }
            // Each comparison is delegated to EditableValue.Equals, so what counts as equal for a
            // column is decided by the wrapper.
            if (!(other.idValue.Equals(this.idValue)))
            {
                return false;
            }
            if (!(other.nameValue.Equals(this.nameValue)))
            {
                return false;
            }
            if (!(other.captionValue.Equals(this.captionValue)))
            {
                return false;
            }
            if (!(other.devCommentsValue.Equals(this.devCommentsValue)))
            {
                return false;
            }
            if (!(other.dictionaryIDValue.Equals(this.dictionaryIDValue)))
            {
                return false;
            }
            if (!(other.columnNameValue.Equals(this.columnNameValue)))
            {
                return false;
            }
            if (!(other.typeIDValue.Equals(this.typeIDValue)))
            {
                return false;
            }
            if (!(other.isRequiredValue.Equals(this.isRequiredValue)))
            {
                return false;
            }
            if (!(other.isFilterPropertyValue.Equals(this.isFilterPropertyValue)))
            {
                return false;
            }
            if (!(other.isLookupPropertyValue.Equals(this.isLookupPropertyValue)))
            {
                return false;
            }
            if (!(other.defaultValueValue.Equals(this.defaultValueValue)))
            {
                return false;
            }
            if (!(other.stringSizeValue.Equals(this.stringSizeValue)))
            {
                return false;
            }
            if (!(other.isMultilanguageValue.Equals(this.isMultilanguageValue)))
            {
                return false;
            }

            // A null table on exactly one side fails at once; when both are null the table counts
            // as equal and the check moves on.
            if ((other.Tags == null) != (this.Tags == null))
            {
                return false;
            }

            if ((other.Tags != null))
            {
                // Comparing the counts first rejects tables of different size without walking
                // their elements.
                if (other.Tags.Count != this.Tags.Count)
                {
                    return false;
                }
                // SequenceEqual compares element by element in order, so two tables holding the
                // same tags in a different order are unequal.
                if (!other.Tags.SequenceEqual(this.Tags))
                {
                    return false;
                }
            }
            // Same null, count and order rules as for Tags.
            if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null))
            {
                return false;
            }

            if ((other.CaptionTranslations != null))
            {
                if (other.CaptionTranslations.Count != this.CaptionTranslations.Count)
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

        /// <summary>
        /// The hash starts from a fixed seed and XORs in each wrapper's hash in the same order
        /// Equals walks them. The child tables are left out, so records that differ only in Tags or
        /// CaptionTranslations share a hash, and Equals tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 19088743;
            result ^= idValue.GetHashCode();
            result ^= nameValue.GetHashCode();
            result ^= captionValue.GetHashCode();
            result ^= devCommentsValue.GetHashCode();
            result ^= dictionaryIDValue.GetHashCode();
            result ^= columnNameValue.GetHashCode();
            result ^= typeIDValue.GetHashCode();
            result ^= isRequiredValue.GetHashCode();
            result ^= isFilterPropertyValue.GetHashCode();
            result ^= isLookupPropertyValue.GetHashCode();
            result ^= defaultValueValue.GetHashCode();
            result ^= stringSizeValue.GetHashCode();
            result ^= isMultilanguageValue.GetHashCode();
           return result;
        }

        #endregion

		#region IBusinessClass implementation

        #region ClassDescriptor

		/// <summary>
		/// ClassDescriptor.
		/// </summary>
		/// <remarks>Returns a generic <see cref="IClassDescriptor"/> interface to describe
		/// the IBusinessClass class.</remarks> 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            // Every read returns the result of StaticClassDescriptor, which is built anew each
            // time, so two reads give different objects.
            get
            {
                return StaticClassDescriptor;
            }
        }

		/// <summary>
		/// A fresh descriptor is built on every get, including a resource lookup for each caption.
		/// It is exported through MEF under the AllDescriptors contract. Its ID 120 is the one
		/// GetDescriptorByID answers to, so the two must change together.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // MapObjectName equals the name in the class's Table attribute, while TableName
                // names a separate object. The filter list holds all thirteen scalar names, and
                // DefaultSearchProperty and DisplayFormat both point at Name.
                var descriptor = new DictionaryDescriptor
                {
                    ID = 120, 
                    Name = "DictionaryProperty", 
                    Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty"), 
                    ImplementedInterfaces = new List<string> {"IDictionaryRecord"},
                    Type = typeof(DictionaryProperty), 
                    TableName = "KERNEL.DICT_PROPERTIES", 
                    MapObjectName = "KERNEL.VDICT_PROPERTIES", 
                    SequenceName = "KERNEL.OBJECTS_SEQ", 
                    Comments = "Dictionary property.",
                    Guid = new Guid("32e2a42c-650a-6edc-d53d-013b69031252"),
                    
                    DisplayFormat = ValueDisplayFormat, 
                    IsCached = false, 
                    IsSmall = false, 
                    IsKernel = true, 
                    TransparentTranslation = false, 
                    NotificationEnabled = false, 
                    DefaultSearchProperty = namePropertyName, 
                    ParentProperty = String.Empty, 
                    FilterProperties = new List<string>{ idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, dictionaryIDPropertyName, columnNamePropertyName, typeIDPropertyName, isRequiredPropertyName, isFilterPropertyPropertyName, isLookupPropertyPropertyName, defaultValuePropertyName, stringSizePropertyName, isMultilanguagePropertyName}, 
                    IconName = null, 
                    LargeIconName = null, 
                    Icon = null, 
                    LargeIcon = null
                 };

				// There is one entry per scalar column, in field order. Name and ColumnName mirror
				// the name constants and Column attributes, DefaultValue holds the constructor's
				// defaults as strings, and StringSize is 0 in every entry. IsRequired is false
				// only for DevComments and DefaultValue, the two columns whose Column attribute
				// allows null.
				descriptor.Properties = new List<DictionaryPropertyDescriptor>
				{
					new DictionaryPropertyDescriptor
					{
						// The ID entry takes its column name from the constant "ID", matching the
						// primary key Column attribute on the ID property.
						ID = 0, 
						Name = idPropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_ID"), 
						ColumnName = idPropertyName,
						DefaultValue = String.Empty,
						Comments = "Property ID.",
						StringSize = 0,
						Type = PropertyTypes.Long,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = namePropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Name"), 
						ColumnName = "NAME",
						DefaultValue = String.Empty,
						Comments = "Name.",
						StringSize = 0,
						Type = PropertyTypes.String,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = captionPropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Caption"), 
						ColumnName = "CAPTION",
						DefaultValue = String.Empty,
						Comments = "Caption.",
						StringSize = 0,
						Type = PropertyTypes.String,
						IsRequired = true,
						IsTranslatable = true
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = devCommentsPropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_DevComments"), 
						ColumnName = "DEV_COMMENT",
						DefaultValue = String.Empty,
						Comments = "Comments for developers.",
						StringSize = 0,
						Type = PropertyTypes.String,
						IsRequired = false,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = dictionaryIDPropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_DictionaryID"), 
						ColumnName = "DICT_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Dictionary this property belongs to.",
						StringSize = 0,
						Type = PropertyTypes.Long,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = columnNamePropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_ColumnName"), 
						ColumnName = "COLUMN_NAME",
						DefaultValue = String.Empty,
						Comments = "Database column name.",
						StringSize = 0,
						Type = PropertyTypes.String,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = typeIDPropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_TypeID"), 
						ColumnName = "TYPE_ID",
						DefaultValue = "1",
						Comments = "Property type ID.",
						StringSize = 0,
						Type = PropertyTypes.Long,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = isRequiredPropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_IsRequired"), 
						ColumnName = "IS_REQUIRED",
						DefaultValue = String.Empty,
						Comments = "Whether the property is required.",
						StringSize = 0,
						Type = PropertyTypes.Boolean,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = isFilterPropertyPropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_IsFilterProperty"), 
						ColumnName = "IS_FILTER_PROPERTY",
						DefaultValue = String.Empty,
						Comments = "Whether the property have default filter in a list form.",
						StringSize = 0,
						Type = PropertyTypes.Boolean,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = isLookupPropertyPropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_IsLookupProperty"), 
						ColumnName = "IS_LOOKUP_PROPERTY",
						DefaultValue = String.Empty,
						Comments = "Whether the property is lookup.",
						StringSize = 0,
						Type = PropertyTypes.Boolean,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = defaultValuePropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_DefaultValue"), 
						ColumnName = "DEFAULT_VALUE",
						DefaultValue = String.Empty,
						Comments = "Default value for the property.",
						StringSize = 0,
						Type = PropertyTypes.String,
						IsRequired = false,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = stringSizePropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_StringSize"), 
						ColumnName = "STRING_SIZE",
						DefaultValue = "256",
						Comments = "Max size (for string properties only).",
						StringSize = 0,
						Type = PropertyTypes.Int,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new DictionaryPropertyDescriptor
					{
						ID = 0, 
						Name = isMultilanguagePropertyName, 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_IsMultilanguage"), 
						ColumnName = "IS_MULTILANGUAGE",
						DefaultValue = "false",
						Comments = "Whether the property is localizable (for string properties only).",
						StringSize = 0,
						Type = PropertyTypes.Boolean,
						IsRequired = true,
						IsTranslatable = false
					}
				};

				// Each reference matches one navigation property, and ThisKey names the local id
				// column it follows. GetClassDescriptor is a lambda, so the target class's
				// descriptor is built only when a caller invokes it, not while this one is built.
				descriptor.References = new List<DictionaryReferenceDescriptor>
				{
					new DictionaryReferenceDescriptor
					{
						// The Dictionary reference follows DictionaryID, as the Association
						// attribute on the Dictionary property does.
						ID = 0, 
						Name = "Dictionary", 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Dictionary"), 
						Type = "Dictionary",
						ThisKey = dictionaryIDPropertyName, 
						Comments = "Dictionary this property belongs to.",
						GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor
					}, 
					new DictionaryReferenceDescriptor
					{
						ID = 0, 
						Name = "Type", 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Type"), 
						Type = "PropertyType",
						ThisKey = typeIDPropertyName, 
						Comments = "Property type.",
						GetClassDescriptor = () => PropertyType.StaticClassDescriptor
					}
				};


				// The two list entries describe the child tables, joined on RefObjectID, the same
				// key as their Association attributes.
				descriptor.Lists = new List<DictionaryListDescriptor>
				{
					new DictionaryListDescriptor
					{
						// The name matches the string that GetDictionaryTable and
						// SetDictionaryTable switch on.
						Name = "Tags", 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Tags"), 
						Type = "MetadataTag",
						OtherKey = "RefObjectID", 
						Comments = "Metadata tags.",
						GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
					}, 
					new DictionaryListDescriptor
					{
						Name = "CaptionTranslations", 
						Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_CaptionTranslations"), 
						Type = "MetadataTranslation",
						OtherKey = "RefObjectID", 
						Comments = "Caption translations.",
						GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
					}
				};

				// ID, Name and Caption are the lookup properties; each caption comes from a
				// resource key with a double underscore after Lookup.
				descriptor.LookupProperties = new List<LookupPropertyDescriptor>
				{
					new LookupPropertyDescriptor { ID = 0, Name = "ID", Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Lookup__ID"), Comments = null},
					new LookupPropertyDescriptor { ID = 0, Name = "Name", Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Lookup__Name"), Comments = null},
					new LookupPropertyDescriptor { ID = 0, Name = "Caption", Caption = ResourceHelper.GetString(typeof(DictionaryProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryProperty_Lookup__Caption"), Comments = null}
				};


                // The caller receives a new descriptor, so changes made to it affect no other
                // reader.
                return descriptor;
            }
        }

        /// <summary>
        /// This MEF-exported lookup returns this class's descriptor only for id 120 and null for
        /// any other id.
        /// </summary>
        [Export("DescriptorLocator")]
        static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 120:
                    return StaticClassDescriptor;
            }
            return null;

        }

        #endregion

        #endregion

		#region Lookup properties 

		/// <summary>
		/// Returns display string according to Display format specified in ClassDescriptor.
		/// </summary>
		public override string ToString()
		{
			// Formatting goes through the FormatWith extension with the record itself as the
			// source of the placeholder values.
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException e)
			{
				// A FormatException is written to the trace listeners and turned into an
				// explanatory string. A bad ValueDisplayFormat then shows up as that text wherever
				// ToString is used, while other exception types still propagate.
				Trace.WriteLine(e.ToString());
				return "DictionaryProperty.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
        }


		/// <summary>
		/// The store is created on first access through LinkTables and then reused.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore = null;

		/// <summary>
		/// Both callbacks throw ArgumentOutOfRangeException for every name, so this record offers
		/// no link tables through the store.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				return
					linkTableStore ?? 
					(linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		
		/// <summary>
		/// The store is created on first access through DictionaryLists and then reused, wrapping
		/// the two switch methods below.
		/// </summary>
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore = null;
		
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return 
					dictionaryTableStore ?? 
					(dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}
		
		/// <summary>
		/// The given records are copied into the named child table and then accepted, so freshly
		/// loaded children count as unchanged and do not make IsChanged true. The name must be
		/// exactly Tags or CaptionTranslations; anything else throws.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				case "Tags":
					// CopyFrom here takes no record factory, unlike the copy constructor's calls.
					Tags.CopyFrom(dictionaryTableRecords);
					Tags.AcceptChanges();
					break;

				case "CaptionTranslations":
					CaptionTranslations.CopyFrom(dictionaryTableRecords);
					CaptionTranslations.AcceptChanges();
					break;

				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		/// <summary>
		/// The live table instance is returned, so edits made through it are tracked by this record
		/// and raise its PropertyChanged.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				case "Tags":
					return Tags;
				case "CaptionTranslations":
					return CaptionTranslations;

				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion

		#region Descriptor members
        /// <summary>
        /// Creates a descriptor corresponding to the class instance.
        /// </summary>
		public DictionaryPropertyDescriptor CreateDescriptor()
        {
            // CreateDescriptor takes a snapshot of the current values, so later edits to the
            // record do not reach the descriptor. TypeID is cast to PropertyTypes without
            // validation.
            var type = (PropertyTypes)TypeID;

            // IsMultilanguage becomes IsTranslatable. Comments takes DevComments, or Caption when
            // DevComments is null: with DevComments null and Caption "Total", Comments is "Total".
            return new DictionaryPropertyDescriptor
            {
                ID = ID,
                Name = Name,
                Caption = Caption,
                Comments = DevComments ?? Caption,
                ColumnName = ColumnName,
                DefaultValue = DefaultValue,
                IsRequired = IsRequired,
                StringSize = StringSize,
                IsTranslatable = IsMultilanguage,
                Type = type
            };
        }
        #endregion
    }
}
