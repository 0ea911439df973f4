/*
 * Holds one row of the total-dimensions table as an editable, change-tracked record and describes
 * that table's shape to the rest of the system. Each column value lives in an EditableValue field.
 * The typed setters compare the new value, raise PropertyChanging, write, then raise
 * PropertyChanged, while the string indexer reads and writes the same fields by name.
 * AcceptChanges, RejectChanges and IsChanged fan out over all eight values plus the Tags and
 * CaptionTranslations tables, but BeginEdit, CancelEdit and EndEdit cover only the eight values.
 * Two static members build the same dictionary descriptor, ID 188, for composition exports, and
 * CreateDescriptor turns a loaded record into a TotalDimensionDescriptor once RefDictionary has
 * been set.
 */
namespace Ultima.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Linq.Mapping;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.Serialization;
    using Ultima.ClassDescriptors;
    using Ultima.EditableObjects;
    using Ultima.Localization;

    
    /// <summary>
    /// Two persistence paths are declared here. The Table attribute maps the class to
    /// KERNEL.VTOTAL_DIMENSIONS, which is the name the descriptor below gives as MapObjectName, not
    /// its TableName. Serializable together with ISerializable sends serialization through
    /// GetObjectData and the protected constructor instead of the default field-by-field copy.
    /// </summary>
    [global::System.Serializable, LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension"), Table(Name="KERNEL.VTOTAL_DIMENSIONS")]
    public class TotalDimension : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<global::Ultima.Metadata.TotalDimension>
    {
        /// <summary>
        /// These eight names are the only keys accepted by the string indexer and
        /// IsPropertyChanged, and they fill the descriptor's property lists. Each one must equal
        /// its public property's name exactly, because callers pass those names in. Tags and
        /// CaptionTranslations have no constant, so the name-based access paths reject them.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string captionPropertyName = "Caption";
        private const string columnNamePropertyName = "ColumnName";
        private const string isOperationalPropertyName = "IsOperational";
        private const string totalIDPropertyName = "TotalID";
        private const string refDictionaryIDPropertyName = "RefDictionaryID";
        private const string devCommentsPropertyName = "DevComments";

        /// <summary>
        /// Формат отображения для записей class TotalDimension.
        /// </summary>
        public const string ValueDisplayFormat = @"{Name}, {Caption}";

        /// <summary>
        /// Backing storage for each mapped column. Getters, setters, the indexer, change tracking,
        /// edit sessions, equality, hashing and serialization all read these eight fields one by
        /// one, so adding a column means extending every one of those members and both descriptor
        /// builders.
        /// </summary>
        private Ultima.EditableObjects.EditableValue<long> idValue;
        private Ultima.EditableObjects.EditableValue<string> nameValue;
        private Ultima.EditableObjects.EditableValue<string> captionValue;
        private Ultima.EditableObjects.EditableValue<string> columnNameValue;
        private Ultima.EditableObjects.EditableValue<bool> isOperationalValue;
        private Ultima.EditableObjects.EditableValue<long> totalIDValue;
        private Ultima.EditableObjects.EditableValue<long> refDictionaryIDValue;
        private Ultima.EditableObjects.EditableValue<string> devCommentsValue;
        /// <summary>
        /// Both stores are created on first use by the IDictionaryRecord getters further down.
        /// Neither is serialized or carried over by the copy constructor, so a clone or a
        /// deserialized record builds its own store the first time it is asked.
        /// </summary>
        private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
        private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        /// <summary>
        /// Gets or sets the 'ID' value.
        /// </summary>
        [Browsable(true), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_ID"), Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
        public long ID
        {
            get { return this.idValue.Value; }
            set
            {
                // NotEqualsTo guards the notification pair, so assigning the value already held
                // raises neither event. For example, setting ID to 42 when it already holds 42
                // does nothing at all.
                if (this.idValue.NotEqualsTo(value))
                {
                    // PropertyChanging fires before the write, so handlers still read the old
                    // value through the getter. PropertyChanged fires after the write, when the
                    // getter already returns the new value.
                    this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Name' value.
        /// </summary>
        [Browsable(true), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_Name"), Column(Name="NAME", CanBeNull=false)]
        public string Name
        {
            get { return this.nameValue.Value; }
            set
            {
                // The setter has no null check of its own even though the Column attribute says
                // CanBeNull=false, so a null passes through as long as NotEqualsTo reports a
                // difference.
                if (this.nameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Caption' value.
        /// </summary>
        [Browsable(true), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_Caption"), Column(Name="CAPTION", CanBeNull=false)]
        public string Caption
        {
            get { return this.captionValue.Value; }
            set
            {
                // Same compare, notify, write, notify sequence as ID. Only Caption's own change
                // flag is affected, which IsCaptionChanged and IsChanged read.
                if (this.captionValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.captionPropertyChangingArgs);
                    this.captionValue.Value = value;
                    this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.captionPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'ColumnName' value.
        /// </summary>
        [Browsable(true), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_ColumnName"), Column(Name="COLUMN_NAME", CanBeNull=false)]
        public string ColumnName
        {
            get { return this.columnNameValue.Value; }
            set
            {
                // ColumnName is one of the four properties listed as lookup properties in the
                // descriptor, and CreateDescriptor copies it onto the descriptor.
                if (this.columnNameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.columnNamePropertyChangingArgs);
                    this.columnNameValue.Value = value;
                    this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.columnNamePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'IsOperational' value.
        /// </summary>
        [Browsable(true), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_IsOperational"), Column(Name="IS_OPERATIONAL", CanBeNull=false)]
        public bool IsOperational
        {
            get { return this.isOperationalValue.Value; }
            set
            {
                // A fresh record starts at true, set by the parameterless constructor, so
                // assigning true to a new record raises no events.
                if (this.isOperationalValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.isOperationalPropertyChangingArgs);
                    this.isOperationalValue.Value = value;
                    this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.isOperationalPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'TotalID' value.
        /// </summary>
        [Browsable(true), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_TotalID"), Column(Name="TOTAL_OBJ_ID", CanBeNull=false)]
        public long TotalID
        {
            get { return this.totalIDValue.Value; }
            set
            {
                // Only the key changes here. The Total association is a separate auto-property,
                // and it is neither updated nor cleared when TotalID changes.
                if (this.totalIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.totalIDPropertyChangingArgs);
                    this.totalIDValue.Value = value;
                    this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.totalIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'RefDictionaryID' value.
        /// </summary>
        [Browsable(true), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_RefDictionaryID"), Column(Name="REF_DICT_OBJ_ID", CanBeNull=false)]
        public long RefDictionaryID
        {
            get { return this.refDictionaryIDValue.Value; }
            set
            {
                // CreateDescriptor reads the RefDictionary object, not this id. Changing
                // RefDictionaryID alone therefore leaves any descriptor built afterwards bound to
                // whatever object RefDictionary still holds.
                if (this.refDictionaryIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyChangingArgs);
                    this.refDictionaryIDValue.Value = value;
                    this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'DevComments' value.
        /// </summary>
        [Browsable(true), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_DevComments"), Column(Name="DEV_COMMENT", CanBeNull=true)]
        public string DevComments
        {
            get { return this.devCommentsValue.Value; }
            set
            {
                // DevComments is the only column mapped with CanBeNull=true. A null here makes
                // CreateDescriptor fall back to Caption for the descriptor's comments.
                if (this.devCommentsValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.devCommentsPropertyChangingArgs);
                    this.devCommentsValue.Value = value;
                    this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.devCommentsPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Total' linked item.
        /// </summary>
        [Association(IsForeignKey=true, ThisKey="TotalID", OtherKey="ID"), LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_Total")]
        public global::Ultima.Metadata.Total Total { get; set; }

        /// <summary>
        /// Gets or sets the 'RefDictionary' linked item.
        /// </summary>
        [LocalizedDisplayName(typeof(global::Ultima.Metadata.TotalDimension), "Ultima.Metadata.Classes.Resources", "TotalDimension_RefDictionary"), Association(IsForeignKey=true, ThisKey="RefDictionaryID", OtherKey="ID")]
        public global::Ultima.Metadata.Dictionary RefDictionary { get; set; }

        /// <summary>
        /// Gets 'Tags' associated items.
        /// </summary>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RefObjectID")]
        public DictionaryTable<global::Ultima.Metadata.MetadataTag> Tags { get; private set; }

        /// <summary>
        /// Gets 'CaptionTranslations' associated items.
        /// </summary>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RefObjectID")]
        public DictionaryTable<global::Ultima.Metadata.MetadataTranslation> CaptionTranslations { get; private set; }

        /// <summary>
        /// Returns true, if the value of the 'ID' property is changed.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged { get { return this.idValue.IsChanged; } }

        /// <summary>
        /// Returns true, if the value of the 'Name' property is changed.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged { get { return this.nameValue.IsChanged; } }

        /// <summary>
        /// Returns true, if the value of the 'Caption' property is changed.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged { get { return this.captionValue.IsChanged; } }

        /// <summary>
        /// Returns true, if the value of the 'ColumnName' property is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsColumnNameChanged { get { return this.columnNameValue.IsChanged; } }

        /// <summary>
        /// Returns true, if the value of the 'IsOperational' property is changed.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIsOperationalChanged { get { return this.isOperationalValue.IsChanged; } }

        /// <summary>
        /// Returns true, if the value of the 'TotalID' property is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsTotalIDChanged { get { return this.totalIDValue.IsChanged; } }

        /// <summary>
        /// Returns true, if the value of the 'RefDictionaryID' property is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsRefDictionaryIDChanged { get { return this.refDictionaryIDValue.IsChanged; } }

        /// <summary>
        /// Returns true, if the value of the 'DevComments' property is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsDevCommentsChanged { get { return this.devCommentsValue.IsChanged; } }

        /// <summary>
        /// Seeds the defaults that the descriptor advertises: IsOperational true and both
        /// foreign-key ids -1, with every other value left at its default. Both tables start empty.
        /// Their ListChanged events are forwarded as PropertyChanged carrying the table's name, so
        /// a binding sees a tag being added or removed the same way it sees a column edit.
        /// </summary>
        public TotalDimension()
        {
            this.idValue = default(Ultima.EditableObjects.EditableValue<long>);
            this.nameValue = default(Ultima.EditableObjects.EditableValue<string>);
            this.captionValue = default(Ultima.EditableObjects.EditableValue<string>);
            this.columnNameValue = default(Ultima.EditableObjects.EditableValue<string>);
            this.isOperationalValue = new Ultima.EditableObjects.EditableValue<bool>(true);
            // The -1 here and on the next line matches the "-1" DefaultValue strings the
            // descriptor lists for TOTAL_OBJ_ID and REF_DICT_OBJ_ID. If one is changed, the other
            // should change with it.
            this.totalIDValue = new Ultima.EditableObjects.EditableValue<long>(-1);
            this.refDictionaryIDValue = new Ultima.EditableObjects.EditableValue<long>(-1);
            this.devCommentsValue = default(Ultima.EditableObjects.EditableValue<string>);

            this.Tags = new DictionaryTable<global::Ultima.Metadata.MetadataTag>();
            // The lambda captures this, so the table keeps the record reachable for as long as the
            // table itself is. Every constructor repeats this subscription because each one
            // assigns a fresh table.
            this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags")); 
            this.CaptionTranslations = new DictionaryTable<global::Ultima.Metadata.MetadataTranslation>();
            this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations")); 
        }

        /// <summary>
        /// Builds a detached copy. Each EditableValue is rebuilt from the source's, and tags and
        /// translations are copied item by item through their own copy constructors. Chaining to
        /// this() first means a null argument still yields an ordinary default record. Total,
        /// RefDictionary, Saved and the initialized flag are not copied, so the copy starts with
        /// null associations and both flags false.
        /// </summary>
        public TotalDimension(global::Ultima.Metadata.TotalDimension other)
            : this()
        {
            if (other != null)
            {
                // Every field is rebuilt through the EditableValue constructor that takes another
                // EditableValue, rather than by reading the source's Value, so whatever state that
                // constructor carries over comes along with the value.
                this.idValue = new Ultima.EditableObjects.EditableValue<long>(other.idValue);
                this.nameValue = new Ultima.EditableObjects.EditableValue<string>(other.nameValue);
                this.captionValue = new Ultima.EditableObjects.EditableValue<string>(other.captionValue);
                this.columnNameValue = new Ultima.EditableObjects.EditableValue<string>(other.columnNameValue);
                this.isOperationalValue = new Ultima.EditableObjects.EditableValue<bool>(other.isOperationalValue);
                this.totalIDValue = new Ultima.EditableObjects.EditableValue<long>(other.totalIDValue);
                this.refDictionaryIDValue = new Ultima.EditableObjects.EditableValue<long>(other.refDictionaryIDValue);
                this.devCommentsValue = new Ultima.EditableObjects.EditableValue<string>(other.devCommentsValue);

                // A new table replaces the one this() created, so the ListChanged forwarding has
                // to be attached again below. The table made by this() is no longer referenced by
                // this record.
                this.Tags = new DictionaryTable<global::Ultima.Metadata.MetadataTag>();
                // The projection hands CopyFrom a new MetadataTag built from each source tag,
                // rather than the source tag itself. Edits to the copy's tags therefore stay out
                // of the source record.
                this.Tags.CopyFrom(other.Tags, x => new global::Ultima.Metadata.MetadataTag(x));
                this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags")); 
                this.CaptionTranslations = new DictionaryTable<global::Ultima.Metadata.MetadataTranslation>();
                // Translations are copied the same way through the MetadataTranslation copy
                // constructor, before the handler is attached. Events raised while the table is
                // filled therefore do not reach this record's PropertyChanged.
                this.CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new global::Ultima.Metadata.MetadataTranslation(x));
                this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations")); 
            }
        }

        /// <summary>
        /// Deserialization counterpart of GetObjectData. It reads the same keys and gives each
        /// field the same context index. It does not chain to this(), so every field is assigned
        /// here, and the ListChanged forwarding must be attached again to the tables read from the
        /// stream.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected TotalDimension(SerializationInfo info, StreamingContext context)
        {
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // The second StreamingContext argument passes each EditableValue its own index from 0
            // to 7 while all eight share one SerializationInfo. Each index here must match the one
            // the same field uses in GetObjectData.
            this.idValue = new Ultima.EditableObjects.EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.nameValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.captionValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 2));
            this.columnNameValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 3));
            this.isOperationalValue = new Ultima.EditableObjects.EditableValue<bool>(info, new StreamingContext(context.State, 4));
            // TotalID is index 5 and RefDictionaryID is index 6. Swapping them on only one side
            // would load each key into the other property.
            this.totalIDValue = new Ultima.EditableObjects.EditableValue<long>(info, new StreamingContext(context.State, 5));
            this.refDictionaryIDValue = new Ultima.EditableObjects.EditableValue<long>(info, new StreamingContext(context.State, 6));
            this.devCommentsValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 7));

            // The two tables come back as whole objects from the formatter. The cast throws if
            // something of another type was stored under the Tags key.
            this.Tags = (DictionaryTable<global::Ultima.Metadata.MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<global::Ultima.Metadata.MetadataTag>));
            this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            this.CaptionTranslations = (DictionaryTable<global::Ultima.Metadata.MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<global::Ultima.Metadata.MetadataTranslation>));
            this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            // Total and RefDictionary come back null when they were null at write time, because
            // SerializationInfo stores a null value and GetValue returns it.
            this.Total = (global::Ultima.Metadata.Total)info.GetValue("Total", typeof(global::Ultima.Metadata.Total));
            this.RefDictionary = (global::Ultima.Metadata.Dictionary)info.GetValue("RefDictionary", typeof(global::Ultima.Metadata.Dictionary));
        }

        /// <summary>
        /// Writes the two flags, then each EditableValue under its own context index, then both
        /// tables and both associated objects. The protected constructor reads them back by the
        /// same keys and indices, so any change to a key or index has to be made on both sides.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            // The indices run 0 to 7 in field declaration order, mirroring the serialization
            // constructor.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.columnNameValue.GetObjectData(info, new StreamingContext(context.State, 3));
            this.isOperationalValue.GetObjectData(info, new StreamingContext(context.State, 4));
            this.totalIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
            this.refDictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
            this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 7));

            info.AddValue("Tags", this.Tags);
            info.AddValue("CaptionTranslations", this.CaptionTranslations);
            // Serializing Total and RefDictionary puts those objects, and anything they reference,
            // into the same stream as this record.
            info.AddValue("Total", this.Total);
            info.AddValue("RefDictionary", this.RefDictionary);
        }

        /// <summary>
        /// This is an explicit ICloneable implementation, so it is reachable only through an
        /// ICloneable reference. It returns the detached copy built by the copy constructor, so
        /// Total and RefDictionary are left null.
        /// </summary>
        object ICloneable.Clone()
        {
            return new global::Ultima.Metadata.TotalDimension(this);
        }

        /// <summary>
        /// Does nothing, and raises no events, when IsChanged is false. Otherwise it wraps the
        /// rollback of all eight values and both tables in one changing/changed pair instead of one
        /// notification per field.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (this.IsChanged)
            {
                // Changing is raised before any value is rolled back, so listeners can still read
                // the uncommitted values at that point.
                this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.nameValue.RejectChanges();
                this.captionValue.RejectChanges();
                this.columnNameValue.RejectChanges();
                this.isOperationalValue.RejectChanges();
                this.totalIDValue.RejectChanges();
                this.refDictionaryIDValue.RejectChanges();
                this.devCommentsValue.RejectChanges();
                this.Tags.RejectChanges();
                this.CaptionTranslations.RejectChanges();
                // Changed is raised only after both tables are also rolled back, so listeners see
                // the record fully restored.
                this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Same shape as RejectChanges, but it commits the current values and table contents as the
        /// new baseline. Under the IChangeTracking contract, IsChanged reads false afterwards.
        /// Saved and the initialized flag are left untouched.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (this.IsChanged)
            {
                this.OnPropertyChanging(global::Ultima.Metadata.TotalDimension.allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.nameValue.AcceptChanges();
                this.captionValue.AcceptChanges();
                this.columnNameValue.AcceptChanges();
                this.isOperationalValue.AcceptChanges();
                this.totalIDValue.AcceptChanges();
                this.refDictionaryIDValue.AcceptChanges();
                this.devCommentsValue.AcceptChanges();
                this.Tags.AcceptChanges();
                this.CaptionTranslations.AcceptChanges();
                this.OnPropertyChanged(global::Ultima.Metadata.TotalDimension.allPropertiesChangedArgs);
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // Uses the non-short-circuit | operator, so every IsChanged getter is evaluated
                // even after one returns true. The result is true when any of the eight values or
                // either table reports a change. Total, RefDictionary and the Saved flag play no
                // part.
                return this.idValue.IsChanged | this.nameValue.IsChanged | this.captionValue.IsChanged
                    | this.columnNameValue.IsChanged | this.isOperationalValue.IsChanged | this.totalIDValue.IsChanged
                    | this.refDictionaryIDValue.IsChanged | this.devCommentsValue.IsChanged | this.Tags.IsChanged
                    | this.CaptionTranslations.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // The IEditableObject session covers only the eight values. Tags and translations
            // edited during the session are not touched by CancelEdit or EndEdit.
            this.idValue.BeginEdit();
            this.nameValue.BeginEdit();
            this.captionValue.BeginEdit();
            this.columnNameValue.BeginEdit();
            this.isOperationalValue.BeginEdit();
            this.totalIDValue.BeginEdit();
            this.refDictionaryIDValue.BeginEdit();
            this.devCommentsValue.BeginEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Each value's own CancelEdit runs, and this class raises no PropertyChanging or
            // PropertyChanged here, even when values revert.
            this.idValue.CancelEdit();
            this.nameValue.CancelEdit();
            this.captionValue.CancelEdit();
            this.columnNameValue.CancelEdit();
            this.isOperationalValue.CancelEdit();
            this.totalIDValue.CancelEdit();
            this.refDictionaryIDValue.CancelEdit();
            this.devCommentsValue.CancelEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ends the session on each of the eight values in declaration order, again without any
            // notification from this class.
            this.idValue.EndEdit();
            this.nameValue.EndEdit();
            this.captionValue.EndEdit();
            this.columnNameValue.EndEdit();
            this.isOperationalValue.EndEdit();
            this.totalIDValue.EndEdit();
            this.refDictionaryIDValue.EndEdit();
            this.devCommentsValue.EndEdit();
        }

        /// <summary>
        /// Holds the combined subscriber list. It is only replaced as a whole by the
        /// compare-and-exchange loops below and is never changed in place.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedHandler;
        /// <summary>
        /// Lock-free add and remove: each pass combines or removes against a snapshot and publishes
        /// the result only if the field still holds that snapshot. If another thread changed the
        /// field in the meantime, CompareExchange returns the newer list and the loop tries again
        /// with it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged { add { PropertyChangedEventHandler current = this.propertyChangedHandler; PropertyChangedEventHandler previous; do { previous = current; PropertyChangedEventHandler combined = (PropertyChangedEventHandler)System.Delegate.Combine(previous, value); current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, combined, previous); } while ((object)current != (object)previous); } remove { PropertyChangedEventHandler current = this.propertyChangedHandler; PropertyChangedEventHandler previous; do { previous = current; PropertyChangedEventHandler combined = (PropertyChangedEventHandler)System.Delegate.Remove(previous, value); current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, combined, previous); } while ((object)current != (object)previous); } }
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the field to a local first means a concurrent unsubscribe between the null
            // check and the call cannot leave a null delegate to invoke.
            System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
            if ((object)handler != null)
            {
                // The sender is always this record, including when the notification comes from a
                // Tags or CaptionTranslations list change.
                handler(this, args);
            }
        }

        private PropertyChangingEventHandler propertyChangingHandler;
        /// <summary>
        /// Same lock-free add and remove scheme as PropertyChanged, applied to the changing
        /// handler.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging { add { PropertyChangingEventHandler current = this.propertyChangingHandler; PropertyChangingEventHandler previous; do { previous = current; PropertyChangingEventHandler combined = (PropertyChangingEventHandler)System.Delegate.Combine(previous, value); current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangingHandler, combined, previous); } while ((object)current != (object)previous); } remove { PropertyChangingEventHandler current = this.propertyChangingHandler; PropertyChangingEventHandler previous; do { previous = current; PropertyChangingEventHandler combined = (PropertyChangingEventHandler)System.Delegate.Remove(previous, value); current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangingHandler, combined, previous); } while ((object)current != (object)previous); } }
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Same snapshot-then-invoke pattern as OnPropertyChanged, for the same reason.
            System.ComponentModel.PropertyChangingEventHandler handler = this.propertyChangingHandler;
            if ((object)handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Serialized under key S. Apart from the serialization constructor, only the public setter
        /// writes it. Equals, IsChanged, AcceptChanges and the copy constructor all ignore it.
        /// </summary>
        private bool saved;
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved { get { return this.saved; } set { this.saved = value; } }

        /// <summary>
        /// Reachable only through an IEntity reference because the property is an explicit
        /// interface implementation. It is serialized under key I.
        /// </summary>
        private bool initialized;
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized { get { return this.initialized; } set { this.initialized = value; } }

        /// <summary>
        /// Name-based access to the eight column values only. Names are matched case-sensitively
        /// against the constants at the top, and any other name, such as Tags, Total or a
        /// differently cased name, throws ArgumentOutOfRangeException.
        /// </summary>
        public object this[string propertyName]
        {
            get { return this.GetPropertyValue(propertyName); }
            // Unlike the typed setters, this path writes straight into the EditableValue with no
            // NotEqualsTo check and without PropertyChanging or PropertyChanged, so subscribers
            // are not told about the change.
            set { this.SetPropertyValue(propertyName, value); }
        }
        
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                // Reports change state per column through the IsXChanged properties. The tables
                // have no case here, so asking about Tags throws instead of returning a value.
                case global::Ultima.Metadata.TotalDimension.idPropertyName: return this.IsIDChanged;
                case global::Ultima.Metadata.TotalDimension.namePropertyName: return this.IsNameChanged;
                case global::Ultima.Metadata.TotalDimension.captionPropertyName: return this.IsCaptionChanged;
                case global::Ultima.Metadata.TotalDimension.columnNamePropertyName: return this.IsColumnNameChanged;
                case global::Ultima.Metadata.TotalDimension.isOperationalPropertyName: return this.IsIsOperationalChanged;
                case global::Ultima.Metadata.TotalDimension.totalIDPropertyName: return this.IsTotalIDChanged;
                case global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName: return this.IsRefDictionaryIDChanged;
                case global::Ultima.Metadata.TotalDimension.devCommentsPropertyName: return this.IsDevCommentsChanged;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                // Values come back boxed: ID, TotalID and RefDictionaryID as long and
                // IsOperational as bool. Callers must unbox them with exactly those types.
                case global::Ultima.Metadata.TotalDimension.idPropertyName: return this.idValue.Value;
                case global::Ultima.Metadata.TotalDimension.namePropertyName: return this.nameValue.Value;
                case global::Ultima.Metadata.TotalDimension.captionPropertyName: return this.captionValue.Value;
                case global::Ultima.Metadata.TotalDimension.columnNamePropertyName: return this.columnNameValue.Value;
                case global::Ultima.Metadata.TotalDimension.isOperationalPropertyName: return this.isOperationalValue.Value;
                case global::Ultima.Metadata.TotalDimension.totalIDPropertyName: return this.totalIDValue.Value;
                case global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName: return this.refDictionaryIDValue.Value;
                case global::Ultima.Metadata.TotalDimension.devCommentsPropertyName: return this.devCommentsValue.Value;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Each case casts value to the column's exact type. Unboxing demands an exact match, so a
        /// boxed int 5 passed for ID throws InvalidCastException even though 5 fits in a long. A
        /// null for ID, TotalID, RefDictionaryID or IsOperational throws NullReferenceException,
        /// while the four string columns accept null.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case global::Ultima.Metadata.TotalDimension.idPropertyName: this.idValue.Value = (long)value;
                    break;
                case global::Ultima.Metadata.TotalDimension.namePropertyName: this.nameValue.Value = (string)value;
                    break;
                case global::Ultima.Metadata.TotalDimension.captionPropertyName: this.captionValue.Value = (string)value;
                    break;
                case global::Ultima.Metadata.TotalDimension.columnNamePropertyName: this.columnNameValue.Value = (string)value;
                    break;
                case global::Ultima.Metadata.TotalDimension.isOperationalPropertyName: this.isOperationalValue.Value = (bool)value;
                    break;
                case global::Ultima.Metadata.TotalDimension.totalIDPropertyName: this.totalIDValue.Value = (long)value;
                    break;
                case global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName: this.refDictionaryIDValue.Value = (long)value;
                    break;
                case global::Ultima.Metadata.TotalDimension.devCommentsPropertyName: this.devCommentsValue.Value = (string)value;
                    break;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Determines whether other instance is equal to the current instance by comparing all property values.
        /// </summary>
        public override bool Equals(object other)
        {
            // An argument of another type becomes null through the as cast and so compares
            // unequal. The typed overload does the actual comparison.
            return this.Equals(other as global::Ultima.Metadata.TotalDimension);
        }

        /// <summary>
        /// Determines whether other instance is equal to the current instance by comparing all property values.
        /// </summary>
        public bool Equals(global::Ultima.Metadata.TotalDimension other)
        {
            // A null argument is never equal. Past this check, the comparison stops at the first
            // difference it finds.
            if (other == null)
            {
                return false;
            }
            // Each column is compared through EditableValue.Equals on the wrapper, not on the
            // unwrapped Value, so that type's own notion of equality decides the result.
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
            if (!other.columnNameValue.Equals(this.columnNameValue))
            {
                return false;
            }
            if (!other.isOperationalValue.Equals(this.isOperationalValue))
            {
                return false;
            }
            if (!other.totalIDValue.Equals(this.totalIDValue))
            {
                return false;
            }
            if (!other.refDictionaryIDValue.Equals(this.refDictionaryIDValue))
            {
                return false;
            }
            if (!other.devCommentsValue.Equals(this.devCommentsValue))
            {
                return false;
            }
            // Both tables must be null or both non-null. Because == is left-associative, the
            // expression reads as (other.Tags == null) == (this.Tags == null).
            if (!(other.Tags == null == (this.Tags == null)))
            {
                return false;
            }
            if (other.Tags != null)
            {
                // Count is compared first as a cheap early exit before SequenceEqual walks both
                // lists. Order matters, so the same tags in a different order make the records
                // unequal.
                if (!(other.Tags.Count == this.Tags.Count))
                {
                    return false;
                }
                if (!other.Tags.SequenceEqual(this.Tags))
                {
                    return false;
                }
            }
            // Same null-state, count and order rules as for Tags.
            if (!(other.CaptionTranslations == null == (this.CaptionTranslations == null)))
            {
                return false;
            }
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
            // All columns and both lists matched. Total, RefDictionary, Saved and the initialized
            // flag never took part in the comparison.
            return true;
        }

        /// <summary>
        /// Calculates the hash code combining value hash codes from all properties.
        /// </summary>
        public override int GetHashCode()
        {
            // XORs a fixed constant with the eight column hashes. The tables are left out, which
            // still keeps equal records on equal hashes because Equals compares these fields and
            // more. XOR ignores order, so two records whose wrappers' hashes are swapped between
            // columns get the same code. Any column edit changes the result, so a record should
            // not be edited while it is a key in a hashed collection.
            unchecked
            {
                return 0x1234567 ^ this.idValue.GetHashCode() ^ this.nameValue.GetHashCode() ^ this.captionValue.GetHashCode()
                    ^ this.columnNameValue.GetHashCode() ^ this.isOperationalValue.GetHashCode()
                    ^ this.totalIDValue.GetHashCode() ^ this.refDictionaryIDValue.GetHashCode()
                    ^ this.devCommentsValue.GetHashCode();
            }
        }

        /// <summary>
        /// Gets class descriptor for the TotalDimension class.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public ClassDescriptors.IClassDescriptor ClassDescriptor { get { return global::Ultima.Metadata.TotalDimension.StaticClassDescriptor; } }

        /// <summary>
        /// Builds a fresh DictionaryDescriptor on every read, including a resource lookup for each
        /// caption, so callers needing it repeatedly should keep the result. The Export attribute
        /// publishes it under the AllDescriptors contract for composition. Its content is
        /// duplicated in GetDescriptorByID, and the two must be edited together.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), System.ComponentModel.Composition.Export("AllDescriptors")]
        public static ClassDescriptors.IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // ID 188 is the key GetDescriptorByID answers to. The ID property's ColumnName
                // reuses the property-name constant, which equals the Column attribute's ID. The
                // DefaultValue strings "true" and "-1" mirror the parameterless constructor.
                // References and Lists wrap the related classes' StaticClassDescriptor in lambdas,
                // so those descriptors are only built when asked for. LookupProperties lists just
                // ID, Name, Caption and ColumnName.
                return new ClassDescriptors.DictionaryDescriptor() { ID = 188, Name = "TotalDimension", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension"), Type = typeof(global::Ultima.Metadata.TotalDimension), ImplementedInterfaces = new System.Collections.Generic.List<string>() { "IDictionaryRecord" }, TableName = "KERNEL.TOTAL_DIMENSIONS", MapObjectName = "KERNEL.VTOTAL_DIMENSIONS", SequenceName = "KERNEL.OBJECTS_SEQ", Comments = "Total dimensions.", Guid = new System.Guid("eb82ff8f-d017-75a8-1e73-cfe271984f0a"), DisplayFormat = global::Ultima.Metadata.TotalDimension.ValueDisplayFormat, IsCached = false, IsSmall = false, IsKernel = true, TransparentTranslation = false, NotificationEnabled = false, DefaultSearchProperty = global::Ultima.Metadata.TotalDimension.namePropertyName, ParentProperty = string.Empty, FilterProperties = new System.Collections.Generic.List<string>() { global::Ultima.Metadata.TotalDimension.idPropertyName, global::Ultima.Metadata.TotalDimension.namePropertyName, global::Ultima.Metadata.TotalDimension.captionPropertyName, global::Ultima.Metadata.TotalDimension.columnNamePropertyName, global::Ultima.Metadata.TotalDimension.isOperationalPropertyName, global::Ultima.Metadata.TotalDimension.totalIDPropertyName, global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName, global::Ultima.Metadata.TotalDimension.devCommentsPropertyName }, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null, Properties = new System.Collections.Generic.List<ClassDescriptors.DictionaryPropertyDescriptor>() { new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.idPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_ID"), Type = ClassDescriptors.PropertyTypes.INTEGER, ColumnName = global::Ultima.Metadata.TotalDimension.idPropertyName, DefaultValue = string.Empty, Comments = "Identity.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.namePropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Name"), Type = ClassDescriptors.PropertyTypes.STRING, ColumnName = @"NAME", DefaultValue = string.Empty, Comments = "Name.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.captionPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Caption"), Type = ClassDescriptors.PropertyTypes.STRING, ColumnName = @"CAPTION", DefaultValue = string.Empty, Comments = "Caption.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.columnNamePropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_ColumnName"), Type = ClassDescriptors.PropertyTypes.STRING, ColumnName = @"COLUMN_NAME", DefaultValue = string.Empty, Comments = "Column name.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.isOperationalPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_IsOperational"), Type = ClassDescriptors.PropertyTypes.BOOLEAN, ColumnName = @"IS_OPERATIONAL", DefaultValue = @"true", Comments = "Is operational.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.totalIDPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_TotalID"), Type = ClassDescriptors.PropertyTypes.INTEGER, ColumnName = @"TOTAL_OBJ_ID", DefaultValue = @"-1", Comments = "Total identity.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_RefDictionaryID"), Type = ClassDescriptors.PropertyTypes.INTEGER, ColumnName = @"REF_DICT_OBJ_ID", DefaultValue = @"-1", Comments = "Dictionary identity.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.devCommentsPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_DevComments"), Type = ClassDescriptors.PropertyTypes.Memo, ColumnName = @"DEV_COMMENT", DefaultValue = string.Empty, Comments = "Dev comments.", StringSize = 0, IsRequired = false, IsTranslatable = false } }, References = new System.Collections.Generic.List<ClassDescriptors.DictionaryReferenceDescriptor>() { new ClassDescriptors.DictionaryReferenceDescriptor() { ID = 0, Name = "Total", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Total"), Type = "Total", ThisKey = global::Ultima.Metadata.TotalDimension.totalIDPropertyName, Comments = "Total.", GetClassDescriptor = () => global::Ultima.Metadata.Total.StaticClassDescriptor }
            , new ClassDescriptors.DictionaryReferenceDescriptor() { ID = 0, Name = "RefDictionary", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_RefDictionary"), Type = "Dictionary", ThisKey = global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName, Comments = "Dictionary.", GetClassDescriptor = () => global::Ultima.Metadata.Dictionary.StaticClassDescriptor }
            }, Lists = new System.Collections.Generic.List<ClassDescriptors.DictionaryListDescriptor>() { new ClassDescriptors.DictionaryListDescriptor() { Name = "Tags", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Tags"), Type = "MetadataTag", OtherKey = "RefObjectID", Comments = "Metadata tags.", GetClassDescriptor = () => global::Ultima.Metadata.MetadataTag.StaticClassDescriptor }
            , new ClassDescriptors.DictionaryListDescriptor() { Name = "CaptionTranslations", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_CaptionTranslations"), Type = "MetadataTranslation", OtherKey = "RefObjectID", Comments = "Caption translations.", GetClassDescriptor = () => global::Ultima.Metadata.MetadataTranslation.StaticClassDescriptor }
            }, LookupProperties = new System.Collections.Generic.List<ClassDescriptors.LookupPropertyDescriptor>() { new ClassDescriptors.LookupPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.idPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Lookup__ID"), Comments = null }
            , new ClassDescriptors.LookupPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.namePropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Lookup__Name"), Comments = null }
            , new ClassDescriptors.LookupPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.captionPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Lookup__Caption"), Comments = null }
            , new ClassDescriptors.LookupPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.columnNamePropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Lookup__ColumnName"), Comments = null }
            } };
            }
        }

        /// <summary>
        /// Private, yet published through the DescriptorLocator composition export. Given 188 it
        /// returns a descriptor with the same content as StaticClassDescriptor, and for any other
        /// id it returns null.
        /// </summary>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id) 
        {
            switch (id) 
            {
                case 188:
                    // Same object graph as StaticClassDescriptor, rebuilt on every call, so a
                    // change made on one side must be copied to the other.
                    return new ClassDescriptors.DictionaryDescriptor() { ID = 188, Name = "TotalDimension", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension"), Type = typeof(global::Ultima.Metadata.TotalDimension), ImplementedInterfaces = new System.Collections.Generic.List<string>() { "IDictionaryRecord" }, TableName = "KERNEL.TOTAL_DIMENSIONS", MapObjectName = "KERNEL.VTOTAL_DIMENSIONS", SequenceName = "KERNEL.OBJECTS_SEQ", Comments = "Total dimensions.", Guid = new System.Guid("eb82ff8f-d017-75a8-1e73-cfe271984f0a"), DisplayFormat = global::Ultima.Metadata.TotalDimension.ValueDisplayFormat, IsCached = false, IsSmall = false, IsKernel = true, TransparentTranslation = false, NotificationEnabled = false, DefaultSearchProperty = global::Ultima.Metadata.TotalDimension.namePropertyName, ParentProperty = string.Empty, FilterProperties = new System.Collections.Generic.List<string>() { global::Ultima.Metadata.TotalDimension.idPropertyName, global::Ultima.Metadata.TotalDimension.namePropertyName, global::Ultima.Metadata.TotalDimension.captionPropertyName, global::Ultima.Metadata.TotalDimension.columnNamePropertyName, global::Ultima.Metadata.TotalDimension.isOperationalPropertyName, global::Ultima.Metadata.TotalDimension.totalIDPropertyName, global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName, global::Ultima.Metadata.TotalDimension.devCommentsPropertyName }, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null, Properties = new System.Collections.Generic.List<ClassDescriptors.DictionaryPropertyDescriptor>() { new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.idPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_ID"), Type = ClassDescriptors.PropertyTypes.INTEGER, ColumnName = global::Ultima.Metadata.TotalDimension.idPropertyName, DefaultValue = string.Empty, Comments = "Identity.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.namePropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Name"), Type = ClassDescriptors.PropertyTypes.STRING, ColumnName = @"NAME", DefaultValue = string.Empty, Comments = "Name.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.captionPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Caption"), Type = ClassDescriptors.PropertyTypes.STRING, ColumnName = @"CAPTION", DefaultValue = string.Empty, Comments = "Caption.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.columnNamePropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_ColumnName"), Type = ClassDescriptors.PropertyTypes.STRING, ColumnName = @"COLUMN_NAME", DefaultValue = string.Empty, Comments = "Column name.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.isOperationalPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_IsOperational"), Type = ClassDescriptors.PropertyTypes.BOOLEAN, ColumnName = @"IS_OPERATIONAL", DefaultValue = @"true", Comments = "Is operational.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.totalIDPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_TotalID"), Type = ClassDescriptors.PropertyTypes.INTEGER, ColumnName = @"TOTAL_OBJ_ID", DefaultValue = @"-1", Comments = "Total identity.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_RefDictionaryID"), Type = ClassDescriptors.PropertyTypes.INTEGER, ColumnName = @"REF_DICT_OBJ_ID", DefaultValue = @"-1", Comments = "Dictionary identity.", StringSize = 0, IsRequired = true, IsTranslatable = false }, new ClassDescriptors.DictionaryPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.devCommentsPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_DevComments"), Type = ClassDescriptors.PropertyTypes.Memo, ColumnName = @"DEV_COMMENT", DefaultValue = string.Empty, Comments = "Dev comments.", StringSize = 0, IsRequired = false, IsTranslatable = false } }, References = new System.Collections.Generic.List<ClassDescriptors.DictionaryReferenceDescriptor>() { new ClassDescriptors.DictionaryReferenceDescriptor() { ID = 0, Name = "Total", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Total"), Type = "Total", ThisKey = global::Ultima.Metadata.TotalDimension.totalIDPropertyName, Comments = "Total.", GetClassDescriptor = () => global::Ultima.Metadata.Total.StaticClassDescriptor }
                , new ClassDescriptors.DictionaryReferenceDescriptor() { ID = 0, Name = "RefDictionary", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_RefDictionary"), Type = "Dictionary", ThisKey = global::Ultima.Metadata.TotalDimension.refDictionaryIDPropertyName, Comments = "Dictionary.", GetClassDescriptor = () => global::Ultima.Metadata.Dictionary.StaticClassDescriptor }
                }, Lists = new System.Collections.Generic.List<ClassDescriptors.DictionaryListDescriptor>() { new ClassDescriptors.DictionaryListDescriptor() { Name = "Tags", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Tags"), Type = "MetadataTag", OtherKey = "RefObjectID", Comments = "Metadata tags.", GetClassDescriptor = () => global::Ultima.Metadata.MetadataTag.StaticClassDescriptor }
                , new ClassDescriptors.DictionaryListDescriptor() { Name = "CaptionTranslations", Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_CaptionTranslations"), Type = "MetadataTranslation", OtherKey = "RefObjectID", Comments = "Caption translations.", GetClassDescriptor = () => global::Ultima.Metadata.MetadataTranslation.StaticClassDescriptor }
                }, LookupProperties = new System.Collections.Generic.List<ClassDescriptors.LookupPropertyDescriptor>() { new ClassDescriptors.LookupPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.idPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Lookup__ID"), Comments = null }
                , new ClassDescriptors.LookupPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.namePropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Lookup__Name"), Comments = null }
                , new ClassDescriptors.LookupPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.captionPropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Lookup__Caption"), Comments = null }
                , new ClassDescriptors.LookupPropertyDescriptor() { ID = 0, Name = global::Ultima.Metadata.TotalDimension.columnNamePropertyName, Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.TotalDimension).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDimension_Lookup__ColumnName"), Comments = null }
                } };
            }

            // Reached for every id except 188.
            return null;
        }

        public override string ToString() 
        {
            try 
            {
                // Fills ValueDisplayFormat from this instance through the FormatWith extension.
                return global::Ultima.Metadata.TotalDimension.ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex) 
            {
                // Only a FormatException is caught. It is written to Trace and its message is
                // returned inside a fixed sentence, so a broken format shows up as text rather
                // than an exception. Other exceptions from FormatWith propagate.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return "TotalDimension.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // Created on first access and reused afterwards. The store routes reads and writes
                // to GetLinkTable and SetLinkTable.
                if (this.linkTableStore == null) this.linkTableStore = new Ultima.EditableObjects.KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable);
                return this.linkTableStore;
            }
        }

        /// <summary>
        /// Both link-table accessors throw ArgumentOutOfRangeException for any name, so every read
        /// or write through LinkTables fails.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) { throw new ArgumentOutOfRangeException("linkTableName"); }
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Created lazily like LinkTables, but backed by the two real tables through
                // GetDictionaryTable and SetDictionaryTable.
                if (this.dictionaryTableStore == null) this.dictionaryTableStore = new Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable);
                return this.dictionaryTableStore;
            }
        }

        /// <summary>
        /// Loads records into the existing table instead of replacing it, so the ListChanged
        /// forwarding attached in the constructor stays in place. AcceptChanges right after makes
        /// the loaded rows the baseline, so loading alone does not leave IsChanged true. Any name
        /// other than the two table names throws ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "Tags": this.Tags.CopyFrom(dictionaryTableRecords); this.Tags.AcceptChanges(); break;
                case "CaptionTranslations": this.CaptionTranslations.CopyFrom(dictionaryTableRecords); this.CaptionTranslations.AcceptChanges(); break;
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Returns the live table, not a copy, so edits made through the result are edits to this
        /// record's own table.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case "Tags": return this.Tags;
                case "CaptionTranslations": return this.CaptionTranslations;
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Creates a Ultima.ClassDescriptors.TotalDimensionDescriptor instance that holds metadata about the properties.
        /// </summary>
        /// <returns>A new Ultima.ClassDescriptors.TotalDimensionDescriptor instance.</returns>
        public Ultima.ClassDescriptors.TotalDimensionDescriptor CreateDescriptor()
        {
            // Checked before anything is built, so a missing RefDictionary yields
            // ArgumentNullException and no partial descriptor. The name passed in the exception is
            // the property's name.
            if (this.RefDictionary == null) throw new ArgumentNullException("RefDictionary");

            var descriptor = new Ultima.ClassDescriptors.TotalDimensionDescriptor();
            // Only ID, Name, Caption, ColumnName, the comments and IsOperational reach the
            // descriptor. TotalID, RefDictionaryID and the two tables are not copied.
            descriptor.ID = this.ID;
            descriptor.Name = this.Name;
            descriptor.Caption = this.Caption;
            descriptor.ColumnName = this.ColumnName;
            // A null DevComments falls back to Caption, but an empty string is kept as it is,
            // because ?? tests only for null. For example, DevComments null and Caption "Net
            // amount" give Comments "Net amount".
            descriptor.Comments = this.DevComments ?? this.Caption;
            descriptor.IsOperational = this.IsOperational;
            // A method-group delegate bound to the RefDictionary object held right now. Assigning
            // a different RefDictionary later does not change what this descriptor calls, and the
            // target's descriptor is built only when the delegate runs.
            descriptor.GetClassDescriptor = this.RefDictionary.CreateDescriptor;

            return descriptor;
        }

        #region PropertyChanged event arguments

        /// <summary>
        /// Each argument object is created once per type and shared by every instance and every
        /// raise, so setters allocate nothing per notification. Each string must match its property
        /// name exactly for listeners to react.
        /// </summary>
        private static readonly global::System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ID");
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ID");

        private static readonly global::System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("Name");
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("Name");

        private static readonly global::System.ComponentModel.PropertyChangingEventArgs captionPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("Caption");
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs captionPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("Caption");

        private static readonly global::System.ComponentModel.PropertyChangingEventArgs columnNamePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ColumnName");
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs columnNamePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ColumnName");

        private static readonly global::System.ComponentModel.PropertyChangingEventArgs isOperationalPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("IsOperational");
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs isOperationalPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("IsOperational");

        private static readonly global::System.ComponentModel.PropertyChangingEventArgs totalIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("TotalID");
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs totalIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("TotalID");

        private static readonly global::System.ComponentModel.PropertyChangingEventArgs refDictionaryIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("RefDictionaryID");
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs refDictionaryIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("RefDictionaryID");

        private static readonly global::System.ComponentModel.PropertyChangingEventArgs devCommentsPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("DevComments");
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs devCommentsPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("DevComments");

        /// <summary>
        /// A null property name tells INotifyPropertyChanged and INotifyPropertyChanging listeners
        /// that all properties may have changed. RejectChanges and AcceptChanges raise these around
        /// their bulk updates.
        /// </summary>
        private static readonly global::System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(null);
        private static readonly global::System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(null);

        #endregion
    }
}
