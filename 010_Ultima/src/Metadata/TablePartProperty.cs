/*
 * Holds one editable TablePartProperty record: eleven scalar columns, each wrapped in an
 * EditableValue, plus the Tags and CaptionTranslations child tables and two association objects.
 * Public setters compare first, then raise PropertyChanging before storing and PropertyChanged
 * after; the string indexer reads and writes the same values by name with no events. IsChanged
 * combines every value's and both tables' flags, AcceptChanges and RejectChanges act on all of
 * them, and the IEditableObject methods act on the scalar values only. Serialization writes each
 * value under a numbered StreamingContext that the deserialization constructor reads back with the
 * same numbers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Runtime.Serialization;

using Ultima.Localization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;

namespace Ultima.Metadata
{
    /// <summary>
    /// Table part properties.
    /// </summary>
    [Serializable]
    [Table(Name = "KERNEL.VTBLPART_PROPERTIES")]
    [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty")]
    public partial class TablePartProperty : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<TablePartProperty>
    {
        // ID property name
        private const string idPropertyName = "ID";
        /// <summary>
        /// Each scalar column is held in an EditableValue rather than a plain field. The
        /// Is...Changed properties, the change-tracking and edit methods, serialization, equality
        /// and hashing all work through these wrappers.
        /// </summary>
        private EditableValue<long> idValue;
        // Name property name
        private const string namePropertyName = "Name";
        private EditableValue<string> nameValue;
        // Caption property name
        private const string captionPropertyName = "Caption";
        private EditableValue<string> captionValue;
        // DevComments property name
        private const string devCommentsPropertyName = "DevComments";
        /// <summary>
        /// DevComments and DefaultValue are the two columns whose Column attributes allow null.
        /// </summary>
        private EditableValue<string> devCommentsValue;
        // TablePartID property name
        private const string tablePartIDPropertyName = "TablePartID";
        private EditableValue<long> tablePartIDValue;
        // ColumnName property name
        private const string columnNamePropertyName = "ColumnName";
        private EditableValue<string> columnNameValue;
        // TypeID property name
        private const string typeIDPropertyName = "TypeID";
        private EditableValue<long> typeIDValue;
        // IsRequired property name
        private const string isRequiredPropertyName = "IsRequired";
        private EditableValue<bool> isRequiredValue;
        // IsVisible property name
        private const string isVisiblePropertyName = "IsVisible";
        private EditableValue<bool> isVisibleValue;
        // DefaultValue property name
        private const string defaultValuePropertyName = "DefaultValue";
        private EditableValue<string> defaultValueValue;
        // StringSize property name
        private const string stringSizePropertyName = "StringSize";
        /// <summary>
        /// StringSize is the only int column, while ID, TablePartID and TypeID are long. This
        /// matters for the exact unboxing casts in SetPropertyValue.
        /// </summary>
        private EditableValue<int> stringSizeValue;

        /// <summary>
        /// These are plain flags exposed through Saved and IEntity.Initialized. They are serialized
        /// but take no part in change tracking, equality or the copy constructor.
        /// </summary>
        private bool saved;
        private bool initialized;
        /// <summary>
        /// Both stores are created on first use by the IDictionaryRecord members. They are neither
        /// serialized nor copied.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        #region property changing/changed arguments
        /// <summary>
        /// The event argument objects are static and shared by every instance, so each setter
        /// raises its events without allocating new arguments. They hold only a property name.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
        private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
        private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
        private static PropertyChangingEventArgs tablePartIDPropertyChangingArgs = new PropertyChangingEventArgs(tablePartIDPropertyName);
        private static PropertyChangedEventArgs tablePartIDPropertyChangedArgs = new PropertyChangedEventArgs(tablePartIDPropertyName);
        private static PropertyChangingEventArgs columnNamePropertyChangingArgs = new PropertyChangingEventArgs(columnNamePropertyName);
        private static PropertyChangedEventArgs columnNamePropertyChangedArgs = new PropertyChangedEventArgs(columnNamePropertyName);
        private static PropertyChangingEventArgs typeIDPropertyChangingArgs = new PropertyChangingEventArgs(typeIDPropertyName);
        private static PropertyChangedEventArgs typeIDPropertyChangedArgs = new PropertyChangedEventArgs(typeIDPropertyName);
        private static PropertyChangingEventArgs isRequiredPropertyChangingArgs = new PropertyChangingEventArgs(isRequiredPropertyName);
        private static PropertyChangedEventArgs isRequiredPropertyChangedArgs = new PropertyChangedEventArgs(isRequiredPropertyName);
        private static PropertyChangingEventArgs isVisiblePropertyChangingArgs = new PropertyChangingEventArgs(isVisiblePropertyName);
        private static PropertyChangedEventArgs isVisiblePropertyChangedArgs = new PropertyChangedEventArgs(isVisiblePropertyName);
        private static PropertyChangingEventArgs defaultValuePropertyChangingArgs = new PropertyChangingEventArgs(defaultValuePropertyName);
        private static PropertyChangedEventArgs defaultValuePropertyChangedArgs = new PropertyChangedEventArgs(defaultValuePropertyName);
        private static PropertyChangingEventArgs stringSizePropertyChangingArgs = new PropertyChangingEventArgs(stringSizePropertyName);
        private static PropertyChangedEventArgs stringSizePropertyChangedArgs = new PropertyChangedEventArgs(stringSizePropertyName);
        /// <summary>
        /// A null property name is the System.ComponentModel convention for "all properties".
        /// AcceptChanges and RejectChanges use it around their batch updates.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion property changing/changed arguments

        #region constructors

        /// <summary>
        /// Creates a record with default values.
        /// </summary>
        public TablePartProperty()
        {
            // Only the five columns with non-trivial defaults are set here: TablePartID -1, TypeID
            // 1, IsRequired false, IsVisible true and StringSize 256. These are the same values
            // the class descriptor lists as defaults.
            tablePartIDValue = new EditableValue<long>(-1L);
            typeIDValue = new EditableValue<long>(1L);
            isRequiredValue = new EditableValue<bool>(false);
            isVisibleValue = new EditableValue<bool>(true);
            stringSizeValue = new EditableValue<int>(256);
            // The child tables start empty.
            Tags = new DictionaryTable<MetadataTag>();
            // Each table forwards its ListChanged event as a PropertyChanged carrying the table's
            // name, so PropertyChanged subscribers also hear about list edits.
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"Tags"));
            CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            // The translations table is wired the same way, under its own name.
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"CaptionTranslations"));
        }

        /// <summary>
        /// Creates a copy of another record.
        /// </summary>
        public TablePartProperty(TablePartProperty other)
            : this()
        {
            // A null source leaves the record exactly as the parameterless constructor made it,
            // defaults included.
            if (other != null)
            {
                // Each EditableValue is rebuilt from the source's wrapper instead of sharing the
                // wrapper object. Saved, Initialized, TablePart and Type are not copied, so they
                // stay false or null.
                idValue = new EditableValue<long>(other.idValue);
                nameValue = new EditableValue<string>(other.nameValue);
                captionValue = new EditableValue<string>(other.captionValue);
                devCommentsValue = new EditableValue<string>(other.devCommentsValue);
                tablePartIDValue = new EditableValue<long>(other.tablePartIDValue);
                columnNameValue = new EditableValue<string>(other.columnNameValue);
                typeIDValue = new EditableValue<long>(other.typeIDValue);
                isRequiredValue = new EditableValue<bool>(other.isRequiredValue);
                isVisibleValue = new EditableValue<bool>(other.isVisibleValue);
                defaultValueValue = new EditableValue<string>(other.defaultValueValue);
                stringSizeValue = new EditableValue<int>(other.stringSizeValue);
                // The tables created by this() are replaced, and their handlers go with them. The
                // new table receives item-by-item copies made by the MetadataTag copy constructor.
                // Its handler is attached after CopyFrom, so the copy itself raises no
                // PropertyChanged on the new record.
                Tags = new DictionaryTable<MetadataTag>();
                Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"Tags"));
                CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                // Translations are cloned item by item the same way, through the
                // MetadataTranslation copy constructor, before the handler is attached.
                CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"CaptionTranslations"));
            }
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected TablePartProperty(SerializationInfo info, StreamingContext context)
        {
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // Each value reads its part of the stream under a StreamingContext whose additional
            // data is its slot number, 0 to 10 in declaration order. GetObjectData writes with the
            // same numbers, so adding, removing or reordering a column means changing both places
            // together.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            tablePartIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            columnNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
            typeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
            isRequiredValue = new EditableValue<bool>(info, new StreamingContext(context.State, 7));
            isVisibleValue = new EditableValue<bool>(info, new StreamingContext(context.State, 8));
            defaultValueValue = new EditableValue<string>(info, new StreamingContext(context.State, 9));
            stringSizeValue = new EditableValue<int>(info, new StreamingContext(context.State, 10));
            // The tags table is read back as a whole object under its property name and then wired
            // to PropertyChanged, as in the other constructors.
            Tags = (DictionaryTable<MetadataTag>)info.GetValue(@"Tags", typeof(DictionaryTable<MetadataTag>));
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"Tags"));
            // The translations table is restored and wired the same way.
            CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue(@"CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"CaptionTranslations"));
            // The association objects are restored here too, although the copy constructor leaves
            // them null.
            this.TablePart = (TablePartType)info.GetValue(@"TablePart", typeof(TablePartType));
            this.Type = (PropertyType)info.GetValue(@"Type", typeof(PropertyType));
        }

        #endregion constructors

        /// <summary>
        /// Identity.
        /// </summary>
        [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_ID")]
        [Browsable(true)]
        public long ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // Setters compare first with NotEqualsTo, so assigning the current value raises
                // neither event. Otherwise PropertyChanging fires before the store and
                // PropertyChanged after it. Every scalar setter below follows this same order.
                if (idValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(idPropertyChangingArgs);
                    // Storing before PropertyChanged means handlers that read ID in response see
                    // the new value.
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        [Column(Name = "NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_Name")]
        [Browsable(true)]
        public string Name
        {
            get
            {
                return nameValue.Value;
            }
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

        /// <summary>
        /// Caption.
        /// </summary>
        [Column(Name = "CAPTION", CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_Caption")]
        [Browsable(true)]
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

        /// <summary>
        /// Comments for developers.
        /// </summary>
        [Column(Name = "DEV_COMMENT", CanBeNull = true)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_DevComments")]
        [Browsable(true)]
        public string DevComments
        {
            get
            {
                return devCommentsValue.Value;
            }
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

        /// <summary>
        /// Table part identity.
        /// </summary>
        [Column(Name = "TP_TYPE_OBJ_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_TablePartID")]
        [Browsable(true)]
        public long TablePartID
        {
            get
            {
                return tablePartIDValue.Value;
            }
            set
            {
                // Setting TablePartID does not update or clear the TablePart object. The two stay
                // in step only if whoever assigns them keeps them so.
                if (tablePartIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(tablePartIDPropertyChangingArgs);
                    tablePartIDValue.Value = value;
                    OnPropertyChanged(tablePartIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// DB name.
        /// </summary>
        [Column(Name = "COLUMN_NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_ColumnName")]
        [Browsable(true)]
        public string ColumnName
        {
            get
            {
                return columnNameValue.Value;
            }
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

        /// <summary>
        /// Type identity.
        /// </summary>
        [Column(Name = "TYPE_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_TypeID")]
        [Browsable(true)]
        public long TypeID
        {
            get
            {
                return typeIDValue.Value;
            }
            set
            {
                // TypeID is the value CreateDescriptor casts to PropertyTypes, and the Type
                // association joins on it.
                if (typeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(typeIDPropertyChangingArgs);
                    typeIDValue.Value = value;
                    OnPropertyChanged(typeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Is required.
        /// </summary>
        [Column(Name = "IS_REQUIRED", CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_IsRequired")]
        [Browsable(true)]
        public bool IsRequired
        {
            get
            {
                return isRequiredValue.Value;
            }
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

        /// <summary>
        /// Is visible.
        /// </summary>
        [Column(Name = "IS_VISIBLE", CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_IsVisible")]
        [Browsable(true)]
        public bool IsVisible
        {
            get
            {
                return isVisibleValue.Value;
            }
            set
            {
                if (isVisibleValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(isVisiblePropertyChangingArgs);
                    isVisibleValue.Value = value;
                    OnPropertyChanged(isVisiblePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Default value for the property.
        /// </summary>
        [Column(Name = "DEFAULT_VALUE", CanBeNull = true)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_DefaultValue")]
        [Browsable(true)]
        public string DefaultValue
        {
            get
            {
                return defaultValueValue.Value;
            }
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

        /// <summary>
        /// Max size (for string properties only).
        /// </summary>
        [Column(Name = "STRING_SIZE", CanBeNull = false)]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_StringSize")]
        [Browsable(true)]
        public int StringSize
        {
            get
            {
                return stringSizeValue.Value;
            }
            set
            {
                // No range check is made here, so StringSize accepts any int, including zero or
                // negative values.
                if (stringSizeValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(stringSizePropertyChangingArgs);
                    stringSizeValue.Value = value;
                    OnPropertyChanged(stringSizePropertyChangedArgs);
                }
            }
        }

        #region scalar properties setters/getters
        /// <summary>
        /// The association fields are plain storage. Their setters raise no events, and they take
        /// no part in change tracking, copying or equality, though they are serialized.
        /// </summary>
        private TablePartType _TablePart;
        /// <summary>
        /// Table part.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "TablePartID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_TablePart")]
        public TablePartType TablePart
        {
            get { return _TablePart; }
            set { _TablePart = value; }
        }
        /// <summary>
        /// Setting Type leaves TypeID untouched, and changing TypeID leaves this object untouched.
        /// </summary>
        private PropertyType _Type;
        /// <summary>
        /// Property type.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "TypeID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(TablePartProperty), "Ultima.Metadata.Classes.Resources", "TablePartProperty_Type")]
        public PropertyType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        #endregion scalar properties setters/getters

        #region dictionary list properties setters/getters

        /// <summary>
        /// Property value for RefObject for property Tags.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags { get; private set; }

        /// <summary>
        /// Property value for RefObject for property CaptionTranslations.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

        #endregion dictionary list properties setters/getters

        /// <summary>
        /// Indicates whether property ID has been changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                // Reports only the ID wrapper's flag. ID is also the key that both child tables
                // join on through RefObjectID.
                return idValue.IsChanged;
            }
        }

        /// <summary>
        /// Indicates whether property Name has been changed.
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
        /// Indicates whether property Caption has been changed.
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
        /// Indicates whether property DevComments has been changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDevCommentsChanged
        {
            get
            {
                return devCommentsValue.IsChanged;
            }
        }

        /// <summary>
        /// Indicates whether property TablePartID has been changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsTablePartIDChanged
        {
            get
            {
                return tablePartIDValue.IsChanged;
            }
        }

        /// <summary>
        /// Indicates whether property ColumnName has been changed.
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
        /// Indicates whether property TypeID has been changed.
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
        /// Indicates whether property IsRequired has been changed.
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
        /// Indicates whether property IsVisible has been changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIsVisibleChanged
        {
            get
            {
                return isVisibleValue.IsChanged;
            }
        }

        /// <summary>
        /// Indicates whether property DefaultValue has been changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDefaultValueChanged
        {
            get
            {
                return defaultValueValue.IsChanged;
            }
        }

        /// <summary>
        /// Indicates whether property StringSize has been changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsStringSizeChanged
        {
            get
            {
                return stringSizeValue.IsChanged;
            }
        }

        #region ISerializable, ICloneable

        /// <summary>
        /// Implemented explicitly, so only the listed parts are serialized: the two flags, the
        /// eleven values in numbered slots, both child tables and both association objects. The
        /// lazily created stores and event subscribers are not written.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The flags go first, under the short keys read back by the deserialization
            // constructor.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
            tablePartIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            columnNameValue.GetObjectData(info, new StreamingContext(context.State, 5));
            typeIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
            isRequiredValue.GetObjectData(info, new StreamingContext(context.State, 7));
            isVisibleValue.GetObjectData(info, new StreamingContext(context.State, 8));
            defaultValueValue.GetObjectData(info, new StreamingContext(context.State, 9));
            stringSizeValue.GetObjectData(info, new StreamingContext(context.State, 10));
            // The tables and associations are added as whole objects under their property names.
            // The deserialization constructor reads them back with the same names.
            info.AddValue(@"Tags", Tags);
            info.AddValue(@"CaptionTranslations", CaptionTranslations);
            info.AddValue(@"TablePart", this.TablePart);
            info.AddValue(@"Type", this.Type);
        }

        /// <summary>
        /// Cloning goes through the copy constructor. The clone therefore gets fresh values and
        /// tables, but false flags and null associations.
        /// </summary>
        object ICloneable.Clone()
        {
            return new TablePartProperty(this);
        }

        #endregion ISerializable, ICloneable

        #region IRevertibleChangeTracking, IEditableObject

        /// <summary>
        /// Reverts all changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Does nothing, and raises no events, when nothing has changed.
            if (IsChanged)
            {
                // One all-properties Changing and Changed pair brackets the whole batch, instead
                // of one pair per property.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                nameValue.RejectChanges();
                captionValue.RejectChanges();
                devCommentsValue.RejectChanges();
                tablePartIDValue.RejectChanges();
                columnNameValue.RejectChanges();
                typeIDValue.RejectChanges();
                isRequiredValue.RejectChanges();
                isVisibleValue.RejectChanges();
                defaultValueValue.RejectChanges();
                stringSizeValue.RejectChanges();
                // The child tables are reverted along with the scalar values.
                Tags.RejectChanges();
                CaptionTranslations.RejectChanges();
                // Raised only after every value and table has been reverted, so handlers see the
                // restored state.
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts all changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Mirrors RejectChanges: it calls AcceptChanges on each value and both tables, again
            // only when something has changed, with one pair of all-properties events.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                nameValue.AcceptChanges();
                captionValue.AcceptChanges();
                devCommentsValue.AcceptChanges();
                tablePartIDValue.AcceptChanges();
                columnNameValue.AcceptChanges();
                typeIDValue.AcceptChanges();
                isRequiredValue.AcceptChanges();
                isVisibleValue.AcceptChanges();
                defaultValueValue.AcceptChanges();
                stringSizeValue.AcceptChanges();
                Tags.AcceptChanges();
                CaptionTranslations.AcceptChanges();
                // Raised only after every value and table has accepted its changes.
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Indicates whether any property has been changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // The non-short-circuit | evaluates every flag even after one is true. Any single
                // changed value or table makes the whole record report as changed.
                return idValue.IsChanged | nameValue.IsChanged | captionValue.IsChanged | devCommentsValue.IsChanged |
                    tablePartIDValue.IsChanged | columnNameValue.IsChanged | typeIDValue.IsChanged | isRequiredValue.IsChanged |
                    isVisibleValue.IsChanged | defaultValueValue.IsChanged | stringSizeValue.IsChanged |
                    Tags.IsChanged | CaptionTranslations.IsChanged;
            }
        }

        /// <summary>
        /// Begins editing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Edit sessions cover the eleven scalar values only. Tags and CaptionTranslations take
            // no part in BeginEdit, CancelEdit or EndEdit, and none of the three raises property
            // events.
            idValue.BeginEdit();
            nameValue.BeginEdit();
            captionValue.BeginEdit();
            devCommentsValue.BeginEdit();
            tablePartIDValue.BeginEdit();
            columnNameValue.BeginEdit();
            typeIDValue.BeginEdit();
            isRequiredValue.BeginEdit();
            isVisibleValue.BeginEdit();
            defaultValueValue.BeginEdit();
            stringSizeValue.BeginEdit();
        }

        /// <summary>
        /// Cancels editing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Cancelling is delegated to each value's own CancelEdit. Edits made to the child
            // tables during the session are not undone here.
            idValue.CancelEdit();
            nameValue.CancelEdit();
            captionValue.CancelEdit();
            devCommentsValue.CancelEdit();
            tablePartIDValue.CancelEdit();
            columnNameValue.CancelEdit();
            typeIDValue.CancelEdit();
            isRequiredValue.CancelEdit();
            isVisibleValue.CancelEdit();
            defaultValueValue.CancelEdit();
            stringSizeValue.CancelEdit();
        }

        /// <summary>
        /// Ends editing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ending the edit is likewise done per value, in the same order as BeginEdit.
            idValue.EndEdit();
            nameValue.EndEdit();
            captionValue.EndEdit();
            devCommentsValue.EndEdit();
            tablePartIDValue.EndEdit();
            columnNameValue.EndEdit();
            typeIDValue.EndEdit();
            isRequiredValue.EndEdit();
            isVisibleValue.EndEdit();
            defaultValueValue.EndEdit();
            stringSizeValue.EndEdit();
        }

        #endregion IRevertibleChangeTracking, IEditableObject

        #region INotifyPropertyChanged, INotifyPropertyChanging

        /// <summary>
        /// Occurs when a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local first means that an unsubscribe on another thread,
            // between the null check and the call, cannot turn the call into a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Uses the same local-copy pattern as OnPropertyChanged.
            PropertyChangingEventHandler handler = PropertyChanging;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #endregion INotifyPropertyChanged, INotifyPropertyChanging

        #region IEntity, IBusinessObject

        /// <summary>
        /// Indicates whether the record has been saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            // A plain flag with no change event, serialized under S.
            get { return saved; }
            set { saved = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            // Implemented explicitly, so it is reachable only through an IEntity reference. It is
            // serialized under I.
            get { return initialized; }
            set { initialized = value; }
        }

        /// <summary>
        /// Gets or sets a property value by its name.
        /// </summary>
        public object this[string propertyName]
        {
            // Goes through GetPropertyValue and SetPropertyValue, which know only the eleven
            // scalar names. Tags, CaptionTranslations, TablePart and Type cannot be reached this
            // way.
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Indicates whether the given property has been changed.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            // Names are matched exactly and case-sensitively against the property-name constants,
            // so "id" or "Tags" throws ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case idPropertyName:
                    // Each case delegates to the matching Is...Changed property, so both paths
                    // report the same flag.
                    return IsIDChanged;
                case namePropertyName:
                    return IsNameChanged;
                case captionPropertyName:
                    return IsCaptionChanged;
                case devCommentsPropertyName:
                    return IsDevCommentsChanged;
                case tablePartIDPropertyName:
                    return IsTablePartIDChanged;
                case columnNamePropertyName:
                    return IsColumnNameChanged;
                case typeIDPropertyName:
                    return IsTypeIDChanged;
                case isRequiredPropertyName:
                    return IsIsRequiredChanged;
                case isVisiblePropertyName:
                    return IsIsVisibleChanged;
                case defaultValuePropertyName:
                    return IsDefaultValueChanged;
                case stringSizePropertyName:
                    return IsStringSizeChanged;
                default:
                    // The child tables have no entry here; their own IsChanged has to be asked
                    // instead.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Value types come back boxed: this["StringSize"] returns a boxed int and this["ID"] a
        /// boxed long.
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
                case tablePartIDPropertyName:
                    return tablePartIDValue.Value;
                case columnNamePropertyName:
                    return columnNameValue.Value;
                case typeIDPropertyName:
                    return typeIDValue.Value;
                case isRequiredPropertyName:
                    return isRequiredValue.Value;
                case isVisiblePropertyName:
                    return isVisibleValue.Value;
                case defaultValuePropertyName:
                    return defaultValueValue.Value;
                case stringSizePropertyName:
                    return stringSizeValue.Value;
                default:
                    // Unknown names throw instead of returning null.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Writes go straight to the EditableValue, skipping the NotEqualsTo check and both
        /// property events. Listeners are therefore not notified of changes made through the
        /// indexer.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // These casts are unboxing conversions and need the exact type. Assigning a
                    // boxed int such as 5 to "ID" throws InvalidCastException, so 5L must be
                    // passed, while StringSize needs an int. A null value for a long, bool or int
                    // column throws NullReferenceException.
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
                case tablePartIDPropertyName:
                    tablePartIDValue.Value = (long)value;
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
                case isVisiblePropertyName:
                    isVisibleValue.Value = (bool)value;
                    break;
                case defaultValuePropertyName:
                    defaultValueValue.Value = (string)value;
                    break;
                case stringSizePropertyName:
                    stringSizeValue.Value = (int)value;
                    break;
                default:
                    // Unknown names throw, and nothing is written.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Class descriptor of this record.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            // Returns StaticClassDescriptor, which builds a new descriptor on every read.
            get { return StaticClassDescriptor; }
        }

        #endregion IEntity, IBusinessObject

        #region IEquatable

        /// <summary>
        /// Compares with another object.
        /// </summary>
        public override bool Equals(object other)
        {
            // The as cast yields null for a null argument or any other type, and the typed Equals
            // returns false for null.
            return Equals(other as TablePartProperty);
        }

        /// <summary>
        /// Compares with another record.
        /// </summary>
        public bool Equals(TablePartProperty other)
        {
            if (other == null) return false;
            // Scalar values are compared through the EditableValue wrappers' own Equals. The flags
            // and association objects are not compared.
            if (!other.idValue.Equals(idValue)) return false;
            if (!other.nameValue.Equals(nameValue)) return false;
            if (!other.captionValue.Equals(captionValue)) return false;
            if (!other.devCommentsValue.Equals(devCommentsValue)) return false;
            if (!other.tablePartIDValue.Equals(tablePartIDValue)) return false;
            if (!other.columnNameValue.Equals(columnNameValue)) return false;
            if (!other.typeIDValue.Equals(typeIDValue)) return false;
            if (!other.isRequiredValue.Equals(isRequiredValue)) return false;
            if (!other.isVisibleValue.Equals(isVisibleValue)) return false;
            if (!other.defaultValueValue.Equals(defaultValueValue)) return false;
            if (!other.stringSizeValue.Equals(stringSizeValue)) return false;

            // A table present on one side and absent on the other makes the records unequal, while
            // two absent tables count as equal.
            if ((other.Tags == null) != (Tags == null)) return false;
            if (other.Tags != null)
            {
                // Comparing counts first rejects tables of different size before SequenceEqual
                // walks both.
                if (other.Tags.Count != Tags.Count) return false;
                // SequenceEqual is order-sensitive and uses each item's Equals, so the same tags
                // in a different order make the records unequal.
                if (!other.Tags.SequenceEqual(Tags)) return false;
            }

            if ((other.CaptionTranslations == null) != (CaptionTranslations == null)) return false;
            if (other.CaptionTranslations != null)
            {
                if (other.CaptionTranslations.Count != CaptionTranslations.Count) return false;
                if (!other.CaptionTranslations.SequenceEqual(CaptionTranslations)) return false;
            }

            // Reaching here means all eleven values and both tables matched.
            return true;
        }

        /// <summary>
        /// Hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // XORs the hashes of the eleven scalar values with a fixed seed. The child tables are
            // left out, which still gives equal records equal hashes, since Equals compares those
            // same values. The hash changes whenever a scalar value changes, so a record must not
            // be modified while it serves as a key in a hashed collection.
            return 0x01234567 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ captionValue.GetHashCode() ^
                devCommentsValue.GetHashCode() ^ tablePartIDValue.GetHashCode() ^ columnNameValue.GetHashCode() ^
                typeIDValue.GetHashCode() ^ isRequiredValue.GetHashCode() ^ isVisibleValue.GetHashCode() ^
                defaultValueValue.GetHashCode() ^ stringSizeValue.GetHashCode();
        }

        #endregion IEquatable
    }
}
