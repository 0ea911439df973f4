/*
 * Represents one lookup property row of a table part, mapped by LINQ to SQL attributes to the
 * KERNEL.VTBLPART_LOOKUP_PROPERTIES view. It holds four scalar columns, a foreign-key reference to
 * TablePartType, and two child lists of tags and caption translations. Each scalar lives in an
 * EditableValue wrapper that the setters, edit methods, accept/reject methods, serialization and
 * equality all go through, so change and edit state is kept in those wrappers. Setters raise
 * PropertyChanging then PropertyChanged, and any list change is relayed as PropertyChanged for
 * that list's name. A class descriptor, built on demand and exported through MEF, describes the
 * same columns, lists and lookup properties to metadata consumers.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Generic;

using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata
{
    /// <summary>
    /// Table part lookup property.
    /// </summary>
    [Serializable]
    [Table(Name = "KERNEL.VTBLPART_LOOKUP_PROPERTIES")]
    [LocalizedDisplayName(typeof(TablePartLookupProperty), "Ultima.Metadata.Classes.Resources", "TablePartLookupProperty")]
    public class TablePartLookupProperty : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<TablePartLookupProperty>
    {
        #region Property names

        /// <summary>
        /// These names key the string indexer, IsPropertyChanged, the shared event args and the
        /// descriptor's property and filter lists, so changing one changes the key callers must
        /// pass to all of them.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string captionPropertyName = "Caption";
        private const string tablePartIDPropertyName = "TablePartID";

        #endregion

        #region Template

        /// <summary>
        /// Возможные значения: "{ID} {Name} {Caption} {TablePartID}" (без кавычек).
        /// </summary>
        public const string ValueDisplayFormat =
        /*<property name="ValueDisplayFormat">*/"{Name}: {Caption}"/*</property>*/;

        #endregion

        #region Values

        /// <summary>
        /// Backing wrapper for ID, holding the value together with the state that IsIDChanged,
        /// BeginEdit and RejectChanges read.
        /// </summary>
        private EditableValue<long> idValue;

        [LocalizedDisplayName(typeof(TablePartLookupProperty), "Ultima.Metadata.Classes.Resources", "TablePartLookupProperty_ID")]
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        public long ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // NotEqualsTo guards the notifications, so assigning an equal value raises neither
                // event. Changing fires before the write and Changed after it, so PropertyChanging
                // handlers still see the old ID.
                if (idValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        private EditableValue<string> nameValue;

        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(TablePartLookupProperty), "Ultima.Metadata.Classes.Resources", "TablePartLookupProperty_Name")]
        public string Name
        {
            get
            {
                return nameValue.Value;
            }
            set
            {
                // Same pattern as ID: no events for an equal value, with Changing before the write
                // and Changed after it.
                if (nameValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(namePropertyChangingArgs);
                    nameValue.Value = value;
                    OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }

        private EditableValue<string> captionValue;

        [LocalizedDisplayName(typeof(TablePartLookupProperty), "Ultima.Metadata.Classes.Resources", "TablePartLookupProperty_Caption")]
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
                if (captionValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(captionPropertyChangingArgs);
                    captionValue.Value = value;
                    OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }

        private EditableValue<long> tablePartIDValue;

        [LocalizedDisplayName(typeof(TablePartLookupProperty), "Ultima.Metadata.Classes.Resources", "TablePartLookupProperty_TablePartID")]
        [Column(Name = "TBLPART_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        public long TablePartID
        {
            get
            {
                return tablePartIDValue.Value;
            }
            set
            {
                if (tablePartIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(tablePartIDPropertyChangingArgs);
                    tablePartIDValue.Value = value;
                    OnPropertyChanged(tablePartIDPropertyChangedArgs);
                }
            }
        }

        #endregion

        #region References

        /// <summary>
        /// Set through the Association on TablePartID. The setter only stores the object: it raises
        /// no events and does not touch TablePartID, so the caller keeps the two matched.
        /// </summary>
        private TablePartType tablePart;
        
        [Association(IsForeignKey = true, ThisKey = "TablePartID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(TablePartLookupProperty), "Ultima.Metadata.Classes.Resources", "TablePartLookupProperty_TablePart")]
        public TablePartType TablePart
        {
            get
            {
                return tablePart;
            }
            set
            {
                tablePart = value;
            }
        }

        #endregion

        #region Lists

        /// <summary>
        /// Both lists are created in every constructor, and each gets a ListChanged handler there.
        /// The private setters keep callers from swapping in a list that lacks that handler.
        /// </summary>
        private DictionaryTable<MetadataTag> tags;
        private DictionaryTable<MetadataTranslation> captionTranslations;

        /// <summary>
        /// Rows whose RefObjectID equals this record's ID.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags
        {
            get
            {
                return tags;
            }
            private set
            {
                tags = value;
            }
        }

        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations
        {
            get
            {
                return captionTranslations;
            }
            private set
            {
                captionTranslations = value;
            }
        }
        #endregion

        #region ChangedFlags

        /// <summary>
        /// Read straight from the wrappers, these flags cover only the scalar values; the lists
        /// report only through IsChanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged
        {
            get
            {
                return idValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        {
            get
            {
                return nameValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged
        {
            get
            {
                return captionValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsTablePartIDChanged
        {
            get
            {
                return tablePartIDValue.IsChanged;
            }
        }

        #endregion

        #region Ctors

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TablePartLookupProperty()
        {
            // init defaults
            idValue = default(EditableValue<long>);
            // ID, Name and Caption start from default(EditableValue<T>), while TablePartID gets an
            // explicit -1, the same value the descriptor lists as its DefaultValue.
            nameValue = default(EditableValue<string>);
            captionValue = default(EditableValue<string>);
            tablePartIDValue = new EditableValue<long>(-1);


            // Any ListChanged on a list is forwarded as PropertyChanged with the list's name, so
            // bindings on Tags or CaptionTranslations hear about list changes as well.
            Tags = new DictionaryTable<MetadataTag>();
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TablePartLookupProperty(TablePartLookupProperty other)
            : this()
        {
            // With a null other, the result is just the default-constructed instance. Otherwise
            // each wrapper is rebuilt from the other's wrapper, and the lists made by this() are
            // replaced by new lists filled by copying each item through the MetadataTag and
            // MetadataTranslation copy constructors. TablePart, Saved and Initialized are not
            // copied, so they stay at null and false.
            if (other != null)
            {
                this.idValue = new EditableValue<long>(other.idValue);
                this.nameValue = new EditableValue<string>(other.nameValue);
                this.captionValue = new EditableValue<string>(other.captionValue);
                this.tablePartIDValue = new EditableValue<long>(other.tablePartIDValue);
                
                Tags = new DictionaryTable<MetadataTag>();
                Tags.CopyFrom(other.Tags, (x) => new MetadataTag(x));
                // The handler is attached to the new list here, because the handler hooked in
                // this() stays on the list being replaced.
                Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                CaptionTranslations.CopyFrom(other.CaptionTranslations, (x) => new MetadataTranslation(x));
                CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            }
        }

        #endregion

        #region ISerializable members

        /// <summary>
        /// This deserialization constructor does not chain to this(). Every field it needs,
        /// including both lists and their ListChanged handlers, is therefore set up here from the
        /// keys written by GetObjectData.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected TablePartLookupProperty(SerializationInfo info, StreamingContext context)
        {
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");

            // Each wrapper reads with its own context index, 0 to 3. The pairing of index and
            // field must stay identical here and in GetObjectData.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            this.tablePartIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
            
            Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            
            // TablePart is serialized with the record, so a deserialized record keeps the
            // reference it had.
            this.TablePart = (TablePartType)info.GetValue("TablePart", typeof(TablePartType));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);

            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.tablePartIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            
            info.AddValue("Tags", Tags);
            info.AddValue("CaptionTranslations", CaptionTranslations);
            info.AddValue("TablePart", TablePart);
        }

        #endregion

        #region ICloneable members

        /// <summary>
        /// Clone goes through the copy constructor and follows its rules: fresh wrappers and lists,
        /// no TablePart, and Saved and Initialized reset to false.
        /// </summary>
        object ICloneable.Clone()
        {
            return new TablePartLookupProperty(this);
        }

        #endregion

        #region Accept/reject changes

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // The IsChanged guard means an unchanged record raises no events. When something has
            // changed, a single PropertyChanging and a single PropertyChanged are raised with a
            // null property name, the usual signal that all properties may have changed, rather
            // than one pair per field.
            if (this.IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                nameValue.RejectChanges();
                captionValue.RejectChanges();
                tablePartIDValue.RejectChanges();
                Tags.RejectChanges();
                CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Same shape as RejectChanges: nothing happens unless something changed, and the lists
            // are accepted together with the four wrappers.
            if (this.IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                nameValue.AcceptChanges();
                captionValue.AcceptChanges();
                tablePartIDValue.AcceptChanges();
                Tags.AcceptChanges();
                CaptionTranslations.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // True if any wrapper or either list reports a change, so a change to a single tag
                // is enough to mark the record changed and let AcceptChanges and RejectChanges
                // run.
                return idValue.IsChanged || nameValue.IsChanged || captionValue.IsChanged || tablePartIDValue.IsChanged || 
                    Tags.IsChanged || CaptionTranslations.IsChanged;
            }
        }

        #endregion

        #region IEditableObject members

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Edit sessions cover only the four scalar wrappers. Tags and CaptionTranslations take
            // no part in BeginEdit, CancelEdit or EndEdit.
            idValue.BeginEdit();
            nameValue.BeginEdit();
            captionValue.BeginEdit();
            tablePartIDValue.BeginEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // CancelEdit calls the wrappers directly and raises no PropertyChanging or
            // PropertyChanged of its own.
            idValue.CancelEdit();
            nameValue.CancelEdit();
            captionValue.CancelEdit();
            tablePartIDValue.CancelEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            nameValue.EndEdit();
            captionValue.EndEdit();
            tablePartIDValue.EndEdit();
        }

        #endregion

        #region INotifyPropertyChanged & INotifyPropertyChanging members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises only when at least one handler is subscribed.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, args);
            }
        }

        #endregion

        #region IEntity members

        private bool saved;
        private bool initialized;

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

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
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

        /// <summary>
        /// The indexer reaches only ID, Name, Caption and TablePartID, by the exact names in the
        /// constants. Any other name, such as "Tags", throws ArgumentOutOfRangeException.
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
        /// Answers from the same four wrappers as the IsXChanged flags. Names are matched
        /// case-sensitively, and unknown names throw.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:	    return this.IsIDChanged;
                case namePropertyName:	    return this.IsNameChanged;
                case captionPropertyName:	return this.IsCaptionChanged;
                case tablePartIDPropertyName:	return this.IsTablePartIDChanged;
            }

            throw new ArgumentOutOfRangeException("propertyName");
        }

        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                // The value comes back boxed as object, so ID and TablePartID are returned as
                // boxed long.
                case idPropertyName:	return this.ID;
                case namePropertyName:	return this.Name;
                case captionPropertyName:	return this.Caption;
                case tablePartIDPropertyName:	return this.TablePartID;
            }

            throw new ArgumentOutOfRangeException("propertyName");
        }

        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                // Unlike the property setters, these assignments skip the NotEqualsTo check and
                // raise no PropertyChanging or PropertyChanged. The casts need exactly long or
                // string: a boxed int for ID throws InvalidCastException, and null for a long
                // field throws NullReferenceException on unboxing.
                case idPropertyName:	idValue.Value = (long)value; return;
                case namePropertyName:	nameValue.Value = (string)value; return;
                case captionPropertyName:	captionValue.Value = (string)value; return;
                case tablePartIDPropertyName:	tablePartIDValue.Value = (long)value; return;
            }

            throw new ArgumentOutOfRangeException("propertyName");
        }
        #endregion

        #region IEquatable<TablePartLookupProperty> members

        /// <summary>
        /// Any object that is not a TablePartLookupProperty becomes null through the as cast and so
        /// compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as TablePartLookupProperty);
        }

        public bool Equals(TablePartLookupProperty other)
        {
            if (other == null)
            {
                return false;
            }

            // Scalars are compared through each wrapper's own Equals, so the result follows
            // whatever EditableValue counts as equal.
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
            if (!other.tablePartIDValue.Equals(this.tablePartIDValue))
            {
                return false;
            }
            // Two lists count as equal when both are null, or when both are present with the same
            // count and equal items in the same order. The Count check only ends the comparison
            // early before SequenceEqual.
            if ((other.Tags == null) != (this.Tags == null))
            {
                return false;
            }
            if (other.Tags != null)
            {
                if (other.Tags.Count != this.Tags.Count)
                {
                    return false;
                }
                if (!other.Tags.SequenceEqual(this.Tags))
                {
                    return false;
                }
            }
            if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null))
            {
                return false;
            }
            if (other.CaptionTranslations != null)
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

        public override int GetHashCode()
        {
            // The hash mixes only the four wrappers by XOR with a fixed seed and leaves the lists
            // out. Records that are Equal still get the same hash, as long as the wrappers' hashes
            // agree with their Equals, because Equals also requires equal wrappers.
            return 19088743
                ^ idValue.GetHashCode()
                ^ nameValue.GetHashCode()
                ^ captionValue.GetHashCode()
                ^ tablePartIDValue.GetHashCode();
        }

        #endregion

        #region Class descriptor

        /// <summary>
        /// Identifier that GetDescriptorByID matches and that the descriptor carries as its ID.
        /// </summary>
        private const long classID = 215;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Each read builds a new descriptor, including every resource lookup, and no instance is
        /// cached here. The Export places it under the MEF contract AllDescriptors.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                return CreateClassDescriptor();
            }
        }

        /// <summary>
        /// Exported as a method under the DescriptorLocator contract. It builds the descriptor only
        /// for classID and returns null for any other id.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            if (id == classID)
            {
                return CreateClassDescriptor();
            }

            return null;
        }

        /// <summary>
        /// Builds the metadata description of this class. It covers the mapping names, the four
        /// properties with their columns and defaults, the TablePart reference keyed by
        /// TablePartID, the two lists keyed by RefObjectID, and three lookup properties.
        /// MapObjectName matches the Table attribute on the class, while TableName names a
        /// different object. Captions come from the Ultima.Metadata.Classes.Resources resources of
        /// this assembly.
        /// </summary>
        private static DictionaryDescriptor CreateClassDescriptor()
        {
            var assembly = typeof(TablePartLookupProperty).Assembly;
            const string resources = "Ultima.Metadata.Classes.Resources";

            return new DictionaryDescriptor
            {
                ID = classID,
                Name = "TablePartLookupProperty",
                Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty"),
                Type = typeof(TablePartLookupProperty),
                ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                TableName = "KERNEL.TBLPART_LOOKUP_PROPERTIES",
                MapObjectName = "KERNEL.VTBLPART_LOOKUP_PROPERTIES",
                SequenceName = "KERNEL.OBJECTS_SEQ",
                Comments = "Table part lookup property.",
                Guid = new Guid("14676009-61c7-14b4-511a-5a66b2bb4d5c"),
                DisplayFormat = ValueDisplayFormat,
                IsCached = false,
                IsSmall = false,
                IsKernel = true,
                TransparentTranslation = false,
                NotificationEnabled = false,
                DefaultSearchProperty = namePropertyName,
                ParentProperty = string.Empty,
                FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, tablePartIDPropertyName },
                IconName = null,
                LargeIconName = null,
                Icon = null,
                LargeIcon = null,
                Properties = new List<DictionaryPropertyDescriptor>
                {
                    new DictionaryPropertyDescriptor
                    {
                        // Of the four properties, only Caption is marked translatable, matching
                        // the CaptionTranslations list. TablePartID is the only one with a
                        // non-empty DefaultValue, -1, as in the constructor.
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_ID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = idPropertyName,
                        DefaultValue = string.Empty,
                        Comments = "Identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = namePropertyName,
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_Name"),
                        Type = PropertyTypes.String,
                        ColumnName = "NAME",
                        DefaultValue = string.Empty,
                        Comments = "Name.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = captionPropertyName,
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_Caption"),
                        Type = PropertyTypes.String,
                        ColumnName = "CAPTION",
                        DefaultValue = string.Empty,
                        Comments = "Caption.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = true,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = tablePartIDPropertyName,
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_TablePartID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "TBLPART_OBJ_ID",
                        DefaultValue = "-1",
                        Comments = "Table part identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                },
                References = new List<DictionaryReferenceDescriptor>
                {
                    new DictionaryReferenceDescriptor
                    {
                        // The referenced class descriptor is fetched from
                        // TablePartType.StaticClassDescriptor only when GetClassDescriptor is
                        // invoked, not while this descriptor is built.
                        ID = 0,
                        Name = "TablePart",
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_TablePart"),
                        Type = "TablePartType",
                        ThisKey = tablePartIDPropertyName,
                        Comments = "Table part.",
                        GetClassDescriptor = () => TablePartType.StaticClassDescriptor,
                    },
                },
                Lists = new List<DictionaryListDescriptor>
                {
                    new DictionaryListDescriptor
                    {
                        // Both lists join on RefObjectID, the same OtherKey as the Association
                        // attributes on the Tags and CaptionTranslations properties.
                        Name = "Tags",
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_Tags"),
                        Type = "MetadataTag",
                        OtherKey = "RefObjectID",
                        Comments = "Metadata tags.",
                        GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                    },
                    new DictionaryListDescriptor
                    {
                        Name = "CaptionTranslations",
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_CaptionTranslations"),
                        Type = "MetadataTranslation",
                        OtherKey = "RefObjectID",
                        Comments = "Caption translations.",
                        GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                    },
                },
                LookupProperties = new List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
                        // Three lookup properties are listed, ID, Name and Caption; TablePartID is
                        // not among them.
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_Lookup__ID"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = namePropertyName,
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_Lookup__Name"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = captionPropertyName,
                        Caption = ResourceHelper.GetString(assembly, resources, "TablePartLookupProperty_Lookup__Caption"),
                        Comments = null,
                    },
                },
            };
        }

        #endregion

        /// <summary>
        /// Fills the placeholders of ValueDisplayFormat from this record. With Name "Amount" and
        /// Caption "Sum", the format "{Name}: {Caption}" gives "Amount: Sum". A FormatException is
        /// written to Trace and turned into a message string, so ToString does not throw in that
        /// case.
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
                return "TablePartLookupProperty.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        #region IDictionaryRecord members

        /// <summary>
        /// Both stores are created on first access through their IDictionaryRecord property and
        /// reused afterwards.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		/// <summary>
		/// See <see cref="IDictionaryRecord.LinkTables"/>.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// Every name passed to this store throws ArgumentOutOfRangeException from
				// GetLinkTable or SetLinkTable, because the record exposes no link tables.
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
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
		/// See <see cref="IDictionaryRecord.DictionaryLists"/>.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				// The records are copied into the existing list instead of replacing it, which
				// keeps the constructor's ListChanged handler attached. AcceptChanges then runs on
				// that list, just as the record's own AcceptChanges calls it.
				case "Tags": Tags.CopyFrom(dictionaryTableRecords); Tags.AcceptChanges(); return;
				case "CaptionTranslations": CaptionTranslations.CopyFrom(dictionaryTableRecords); CaptionTranslations.AcceptChanges(); return;
			}

			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				// Returns the live lists, so changes made through the store show up in Tags and
				// CaptionTranslations and in IsChanged.
				case "Tags": return Tags;
				case "CaptionTranslations": return CaptionTranslations;
			}

			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
        #endregion

        #region Метод для создания дескриптора с информацией о себе.

        /// <summary>
        /// Copies ID, Name and Caption into a new LookupPropertyDescriptor. Comments also receives
        /// Caption, since the record has no comment field of its own.
        /// </summary>
        public LookupPropertyDescriptor CreateDescriptor()
        {
            LookupPropertyDescriptor d = new LookupPropertyDescriptor();
            d.ID = this.ID;
            d.Name = this.Name;
            d.Caption = this.Caption;
            d.Comments = this.Caption;
            return d;
        }

        #endregion

        /// <summary>
        /// The event args are static and shared by all instances because they carry only a property
        /// name. Each setter reuses its pair instead of allocating new ones per change.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
        private static PropertyChangingEventArgs tablePartIDPropertyChangingArgs = new PropertyChangingEventArgs(tablePartIDPropertyName);
        private static PropertyChangedEventArgs tablePartIDPropertyChangedArgs = new PropertyChangedEventArgs(tablePartIDPropertyName);

        /// <summary>
        /// A null property name is what RejectChanges and AcceptChanges send to say that every
        /// property may have changed.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    }
}
