/*
 * Represents one dictionary link record as a change-tracked entity mapped with LINQ to SQL
 * attributes, and supplies the metadata descriptor for its columns, references and child lists.
 * Each of the seven mapped columns is backed by an EditableValue field. The typed setters raise
 * PropertyChanging and PropertyChanged around each write, while the string indexer, the edit
 * methods and accept/reject work on the same fields directly. Two child lists, Tags and
 * CaptionTranslations, re-raise their ListChanged events as property notifications and take part
 * in change tracking, equality and serialization. The descriptor is built with identical content
 * in two places, StaticClassDescriptor and the exported ID lookup, and CreateDescriptor turns a
 * record whose LinkTable and LinkProperty are loaded into a DictionaryLinkTableDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Toolbox;

namespace Ultima.Metadata
{
    /// <summary>
    /// Entity mapped to KERNEL.VDICT_LINKTABLES, the name the descriptor also gives as
    /// MapObjectName; the descriptor's TableName is KERNEL.DICT_LINKTABLES. Column state lives in
    /// seven EditableValue fields. LinkTable and LinkProperty are plain auto-properties with no
    /// tracking, so changes to them never appear in IsChanged and are not undone by RejectChanges.
    /// </summary>
    [Serializable]
    [Table(Name = "KERNEL.VDICT_LINKTABLES")]
    [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable")]
    public class DictionaryLinkTable : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryLinkTable>
    {
        #region Fields

        /// <summary>
        /// Property names used by the descriptor builders for Name, ThisKey, DefaultSearchProperty,
        /// FilterProperties and the lookups. They must match the public property names and the
        /// string literals in the IsPropertyChanged, GetPropertyValue and SetPropertyValue
        /// switches, which spell the same names again.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string captionPropertyName = "Caption";
        private const string devCommentsPropertyName = "DevComments";
        private const string dictionaryIDPropertyName = "DictionaryID";
        private const string linkTableIDPropertyName = "LinkTableID";
        private const string linkPropertyIDPropertyName = "LinkPropertyID";

        /// <summary>
        /// Display template shared by ToString and both descriptor copies. Its only placeholder is
        /// {Name}, so renaming the Name property without updating this string makes ToString hit
        /// its FormatException path.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";

        /// <summary>
        /// Backing stores for the seven mapped columns. Reads, writes, change flags, edit sessions,
        /// equality, hashing and serialization all go through these fields. A new column therefore
        /// needs a field here and a matching entry in each of those places, including a new
        /// serialization slot number.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> nameValue;
        private EditableValue<string> captionValue;
        private EditableValue<string> devCommentsValue;
        private EditableValue<long> dictionaryIDValue;
        private EditableValue<long> linkTableIDValue;
        private EditableValue<long> linkPropertyIDValue;

        /// <summary>
        /// Entity flags exposed through Saved and IEntity.Initialized. They are serialized under
        /// the keys S and I. They are not compared in Equals, and the copy constructor does not
        /// carry them over.
        /// </summary>
        private bool saved;
        private bool initialized;

        /// <summary>
        /// Wrappers returned by the IDictionaryRecord LinkTables and DictionaryLists properties.
        /// Each is created on first access and the same instance is returned afterwards.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        /// <summary>
        /// Event-argument objects created once for the type and reused by every setter, so raising
        /// a column notification allocates nothing per call.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");
        private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs("DevComments");
        private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs("DevComments");
        private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs("DictionaryID");
        private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs("DictionaryID");
        private static PropertyChangingEventArgs linkTableIDPropertyChangingArgs = new PropertyChangingEventArgs("LinkTableID");
        private static PropertyChangedEventArgs linkTableIDPropertyChangedArgs = new PropertyChangedEventArgs("LinkTableID");
        private static PropertyChangingEventArgs linkPropertyIDPropertyChangingArgs = new PropertyChangingEventArgs("LinkPropertyID");
        private static PropertyChangedEventArgs linkPropertyIDPropertyChangedArgs = new PropertyChangedEventArgs("LinkPropertyID");
        /// <summary>
        /// A null property name in a change notification means that every property may have
        /// changed. AcceptChanges and RejectChanges raise these because they can alter all columns
        /// and both lists at once.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        #endregion

        #region Properties

        /// <summary>
        /// Primary key column. Like every scalar setter, it first checks NotEqualsTo, so assigning
        /// the current value raises no event. Otherwise PropertyChanging fires before the store is
        /// written and PropertyChanged after, which lets listeners see the old value in the first
        /// event and the new one in the second.
        /// </summary>
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_ID")]
        public long ID
        {
            get { return idValue.Value; }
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

        /// <summary>
        /// Required NAME column. It is the descriptor's default search property and the only
        /// placeholder in ValueDisplayFormat, so it determines what ToString shows.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Name")]
        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true)]
        public string Name
        {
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

        /// <summary>
        /// The only column the descriptor marks translatable. Its per-language variants are held as
        /// rows in CaptionTranslations, not in this string.
        /// </summary>
        [Browsable(true)]
        [Column(Name = "CAPTION", CanBeNull = false)]
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Caption")]
        public string Caption
        {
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

        /// <summary>
        /// The only column mapped with CanBeNull true, matching IsRequired false in the descriptor.
        /// CreateDescriptor uses Caption instead when this is null.
        /// </summary>
        [Column(Name = "DEV_COMMENT", CanBeNull = true)]
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_DevComments")]
        [Browsable(true)]
        public string DevComments
        {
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

        /// <summary>
        /// Mapped to DICT_OBJ_ID. The descriptor describes it as the dictionary this link belongs
        /// to and marks it required.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_DictionaryID")]
        [Column(Name = "DICT_OBJ_ID", CanBeNull = false)]
        public long DictionaryID
        {
            get { return dictionaryIDValue.Value; }
            set
            {
                if (dictionaryIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(dictionaryIDPropertyChangingArgs);
                    dictionaryIDValue.Value = value;
                    OnPropertyChanged(dictionaryIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Foreign key behind the LinkTable association. The parameterless constructor seeds it
        /// with -1, the same value the descriptor declares as DefaultValue, and the two must be
        /// changed together.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkTableID")]
        [Column(Name = "LINK_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        public long LinkTableID
        {
            get { return linkTableIDValue.Value; }
            set
            {
                if (linkTableIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(linkTableIDPropertyChangingArgs);
                    linkTableIDValue.Value = value;
                    OnPropertyChanged(linkTableIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Foreign key behind the LinkProperty association. It is seeded with -1 like LinkTableID,
        /// matching the descriptor's DefaultValue of -1.
        /// </summary>
        [Column(Name = "PROP_OBJ_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkPropertyID")]
        [Browsable(true)]
        public long LinkPropertyID
        {
            get { return linkPropertyIDValue.Value; }
            set
            {
                if (linkPropertyIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(linkPropertyIDPropertyChangingArgs);
                    linkPropertyIDValue.Value = value;
                    OnPropertyChanged(linkPropertyIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Navigation to the link table whose ID equals LinkTableID. Assigning it neither updates
        /// LinkTableID nor raises notifications. CreateDescriptor throws while it is null.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "LinkTableID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkTable")]
        public LinkTable LinkTable { get; set; }

        /// <summary>
        /// Navigation to the property whose ID equals LinkPropertyID. It is independent of that ID
        /// in the same way as LinkTable, and CreateDescriptor also requires it to be set.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "LinkPropertyID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DictionaryLinkTable), "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkProperty")]
        public LinkProperty LinkProperty { get; set; }

        /// <summary>
        /// Child rows whose RefObjectID equals this record's ID. The setter is private so the list
        /// created by a constructor, with its ListChanged forwarding, stays in place.
        /// SetDictionaryTable refills this list rather than replacing it.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags { get; private set; }

        /// <summary>
        /// Translation rows joined on the same RefObjectID key as Tags. This is the list that holds
        /// variants of the translatable Caption column.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

        /// <summary>
        /// Per-column change flags read directly from the backing stores. IsPropertyChanged
        /// dispatches to these by name, and IsChanged combines them with the two list flags.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged
        {
            get { return idValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        {
            get { return nameValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged
        {
            get { return captionValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDevCommentsChanged
        {
            get { return devCommentsValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDictionaryIDChanged
        {
            get { return dictionaryIDValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLinkTableIDChanged
        {
            get { return linkTableIDValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLinkPropertyIDChanged
        {
            get { return linkPropertyIDValue.IsChanged; }
        }

        #endregion

        #region Constructors, copy constructor, serialization

        /// <summary>
        /// Seeds both link IDs with -1 and creates empty child lists. Each ListChanged raised by a
        /// list is re-raised as PropertyChanged carrying that list's property name, so listeners on
        /// this record hear about list activity. A fresh PropertyChangedEventArgs is built per
        /// event here, unlike the cached ones the setters use.
        /// </summary>
        public DictionaryLinkTable()
        {
            linkTableIDValue = new EditableValue<long>(-1);
            linkPropertyIDValue = new EditableValue<long>(-1);

            Tags = new DictionaryTable<MetadataTag>();
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }

        /// <summary>
        /// Builds an independent copy. Each column store goes through EditableValue's copy
        /// constructor, and each child row goes through the MetadataTag or MetadataTranslation copy
        /// constructor. With a null source the result is just what the parameterless constructor
        /// built. LinkTable, LinkProperty and the saved and initialized flags are not copied, so a
        /// copy starts with null navigation properties and both flags false.
        /// </summary>
        public DictionaryLinkTable(DictionaryLinkTable other)
            : this()
        {
            if (other != null)
            {
                idValue = new EditableValue<long>(other.idValue);
                nameValue = new EditableValue<string>(other.nameValue);
                captionValue = new EditableValue<string>(other.captionValue);
                devCommentsValue = new EditableValue<string>(other.devCommentsValue);
                dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);
                linkTableIDValue = new EditableValue<long>(other.linkTableIDValue);
                linkPropertyIDValue = new EditableValue<long>(other.linkPropertyIDValue);


                // The lists created by this() are replaced with fresh ones filled from the source.
                // The forwarding handler has to be attached again because the earlier subscription
                // belongs to the discarded lists.
                Tags = new DictionaryTable<MetadataTag>();
                Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

            }
        }

        /// <summary>
        /// Rebuilds state from the keys GetObjectData writes. It does not chain to the
        /// parameterless constructor, so the -1 seeding does not apply and the ListChanged
        /// forwarding must be attached here for the deserialized lists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DictionaryLinkTable(SerializationInfo info, StreamingContext context)
        {
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // Each store reads the slot selected by the context's additional value, numbered 0 to
            // 6 in declaration order. A field must use the same number here and in GetObjectData,
            // or its value is read into the wrong column.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            linkTableIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
            linkPropertyIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));

            // The lists come back as whole serialized objects under the keys Tags and
            // CaptionTranslations, which must match the AddValue keys in GetObjectData.
            Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

            // Unlike the copy constructor, serialization carries the LinkTable and LinkProperty
            // references, so a deserialized record can still call CreateDescriptor without
            // reloading them.
            this.LinkTable = (LinkTable)info.GetValue("LinkTable", typeof(LinkTable));
            this.LinkProperty = (LinkProperty)info.GetValue("LinkProperty", typeof(LinkProperty));
        }

        /// <summary>
        /// Writes the two flags, the seven stores in slots 0 to 6, both lists and both navigation
        /// references. The key names and slot numbers are the contract the protected constructor
        /// reads back, so any change here needs the same change there.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
            dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            linkTableIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
            linkPropertyIDValue.GetObjectData(info, new StreamingContext(context.State, 6));

            info.AddValue("Tags", Tags);
            info.AddValue("CaptionTranslations", CaptionTranslations);
            info.AddValue("LinkTable", this.LinkTable);
            info.AddValue("LinkProperty", this.LinkProperty);
        }
        #endregion


        #region ICloneable

        /// <summary>
        /// Delegates to the copy constructor. The clone owns its own copies of the child rows and
        /// has no LinkTable or LinkProperty.
        /// </summary>
        object ICloneable.Clone()
        {
            return new DictionaryLinkTable(this);
        }
        #endregion

        #region IRevertibleChangeTracking

        /// <summary>
        /// Restores every store and both lists through their own RejectChanges, between one
        /// all-properties changing notification and one changed notification. When IsChanged is
        /// false it returns without raising anything. This also covers the case where only a list
        /// has changed.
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
                dictionaryIDValue.RejectChanges();
                linkTableIDValue.RejectChanges();
                linkPropertyIDValue.RejectChanges();
                Tags.RejectChanges();
                CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        #endregion

        #region IChangeTracking

        /// <summary>
        /// Makes the current values the new baseline for all seven stores and both lists, with one
        /// pair of all-properties notifications. SetDictionaryTable calls a list's own
        /// AcceptChanges after loading rows, so freshly loaded children do not count as edits.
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
                dictionaryIDValue.AcceptChanges();
                linkTableIDValue.AcceptChanges();
                linkPropertyIDValue.AcceptChanges();
                Tags.AcceptChanges();
                CaptionTranslations.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Uses the non-short-circuit | operator, so every flag getter runs on each read. The
        /// result is true when any store or either list reports a change. For example, if only
        /// Tags.IsChanged is true, this returns true while IsPropertyChanged returns false for all
        /// seven column names.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                return
                    idValue.IsChanged |
                    nameValue.IsChanged |
                    captionValue.IsChanged |
                    devCommentsValue.IsChanged |
                    dictionaryIDValue.IsChanged |
                    linkTableIDValue.IsChanged |
                    linkPropertyIDValue.IsChanged |
                    Tags.IsChanged |
                    CaptionTranslations.IsChanged;
            }
        }

        #endregion

        #region IEditableObject

        /// <summary>
        /// Starts an edit session on the seven column stores only. The child lists take no part in
        /// BeginEdit, CancelEdit or EndEdit, and none of the three raises property notifications.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {

            idValue.BeginEdit();
            nameValue.BeginEdit();
            captionValue.BeginEdit();
            devCommentsValue.BeginEdit();
            dictionaryIDValue.BeginEdit();
            linkTableIDValue.BeginEdit();
            linkPropertyIDValue.BeginEdit();
        }

        /// <summary>
        /// Applies CancelEdit to the same seven stores as BeginEdit. Because the lists are not
        /// included, changes made to Tags or CaptionTranslations during the session remain after a
        /// cancel.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            nameValue.CancelEdit();
            captionValue.CancelEdit();
            devCommentsValue.CancelEdit();
            dictionaryIDValue.CancelEdit();
            linkTableIDValue.CancelEdit();
            linkPropertyIDValue.CancelEdit();
        }

        /// <summary>
        /// Closes the edit session on the seven column stores. Whether the edited values then count
        /// as changed is left to AcceptChanges and RejectChanges, which this method does not call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            nameValue.EndEdit();
            captionValue.EndEdit();
            devCommentsValue.EndEdit();
            dictionaryIDValue.EndEdit();
            linkTableIDValue.EndEdit();
            linkPropertyIDValue.EndEdit();
        }
        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised after a write. A notification with a null name, from AcceptChanges or
        /// RejectChanges, tells binding code to refresh every property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by the typed setters, accept/reject and the list-forwarding lambdas. It does
        /// nothing when no handler is attached.
        /// </summary>
        void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null) PropertyChanged(this, args);
        }
        #endregion

        #region INotifyPropertyChanging

        /// <summary>
        /// Raised before a write, so handlers can still read the old value through the property
        /// getter.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Called by the typed setters and by accept/reject before they modify anything. It does
        /// nothing without subscribers.
        /// </summary>
        void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null) PropertyChanging(this, args);
        }

        #endregion

        #region IEntity

        /// <summary>
        /// Plain flag with no notification and no change tracking. Within this class it is only
        /// read and written by its accessors and by serialization.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            get { return saved; }
            set { saved = value; }
        }

        /// <summary>
        /// Explicit interface implementation, so Initialized is reachable only through an IEntity
        /// reference.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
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
        #endregion

        #region IBusinessObject

        /// <summary>
        /// Name-based access for generic code. A read returns the stored value boxed. A write goes
        /// straight to the store and skips both the NotEqualsTo check and the two notifications
        /// that the typed setters perform.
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
        /// Covers only the seven mapped columns, matched case-sensitively. Asking about Tags,
        /// CaptionTranslations, LinkTable or LinkProperty, or any misspelled name, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "ID":
                    return IsIDChanged;
                case "Name":
                    return IsNameChanged;
                case "Caption":
                    return IsCaptionChanged;
                case "DevComments":
                    return IsDevCommentsChanged;
                case "DictionaryID":
                    return IsDictionaryIDChanged;
                case "LinkTableID":
                    return IsLinkTableIDChanged;
                case "LinkPropertyID":
                    return IsLinkPropertyIDChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Accepts the same seven names as IsPropertyChanged and throws ArgumentOutOfRangeException
        /// for any other.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "ID": return idValue.Value;
                case "Name": return nameValue.Value;
                case "Caption": return captionValue.Value;
                case "DevComments": return devCommentsValue.Value;
                case "DictionaryID": return dictionaryIDValue.Value;
                case "LinkTableID": return linkTableIDValue.Value;
                case "LinkPropertyID": return linkPropertyIDValue.Value;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// The casts unbox exactly. A boxed int passed for a long column throws
        /// InvalidCastException, and null for a long column throws NullReferenceException. The
        /// three string columns accept null.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case "ID": idValue.Value = (long)value;  break;
                case "Name": nameValue.Value = (string)value;  break;
                case "Caption": captionValue.Value = (string)value;  break;
                case "DevComments": devCommentsValue.Value = (string)value;  break;
                case "DictionaryID": dictionaryIDValue.Value = (long)value;  break;
                case "LinkTableID": linkTableIDValue.Value = (long)value;  break;
                case "LinkPropertyID": linkPropertyIDValue.Value = (long)value;  break;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// For a non-null object of an unrelated type, the as cast gives null, so the typed
        /// overload returns false.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as DictionaryLinkTable);
        }

        /// <summary>
        /// Compares the seven stores through their Equals, then each list by count and then element
        /// by element in order. The same tags in a different order therefore make two records
        /// unequal. LinkTable, LinkProperty, saved and initialized are not compared.
        /// </summary>
        public bool Equals(DictionaryLinkTable other)
        {

            if (other == null) return false;
            if (other.idValue.Equals(idValue) == false) return false;
            if (other.nameValue.Equals(nameValue) == false) return false;
            if (other.captionValue.Equals(captionValue) == false) return false;
            if (other.devCommentsValue.Equals(devCommentsValue) == false) return false;
            if (other.dictionaryIDValue.Equals(dictionaryIDValue) == false) return false;
            if (other.linkTableIDValue.Equals(linkTableIDValue) == false) return false;
            if (other.linkPropertyIDValue.Equals(linkPropertyIDValue) == false) return false;

            // The first check requires both lists to be null or both non-null. After that, only
            // other's list needs testing, because the two sides are known to match in nullness.
            // The count comparison gives a quick exit before SequenceEqual walks the elements.
            if ((other.Tags == null) != (Tags == null)) return false;
            if (other.Tags != null)
            {
                if (other.Tags.Count != Tags.Count) return false;
                if (!other.Tags.SequenceEqual(Tags)) return false;
            }

            if ((other.CaptionTranslations == null) != (CaptionTranslations == null)) return false;
            if (other.CaptionTranslations != null)
            {
                if (other.CaptionTranslations.Count != CaptionTranslations.Count) return false;
                if (!other.CaptionTranslations.SequenceEqual(CaptionTranslations)) return false;
            }

            return true;
        }

        /// <summary>
        /// Combines a fixed seed with the hashes of the seven stores by XOR. The child lists and
        /// navigation properties are left out, so adding or editing tags or translations never
        /// changes a record's hash while it sits in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return
                19088743 ^
                idValue.GetHashCode() ^
                nameValue.GetHashCode() ^
                captionValue.GetHashCode() ^
                devCommentsValue.GetHashCode() ^
                dictionaryIDValue.GetHashCode() ^
                linkTableIDValue.GetHashCode() ^
                linkPropertyIDValue.GetHashCode();
        }
        #endregion

        #region CLASS DESCRIPTOR

        /// <summary>
        /// Instance access to the static descriptor. Because that getter constructs a new object,
        /// each read here returns a different descriptor instance.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Exported for composition under the contract name AllDescriptors. Each get constructs a
        /// new DictionaryDescriptor and looks up every caption through ResourceHelper again, so
        /// callers that use it repeatedly should keep the result. The same content is repeated in
        /// GetDescriptorByID, and the two must be edited together.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [global::System.ComponentModel.Composition.Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                return new DictionaryDescriptor
                {
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                         new DictionaryPropertyDescriptor
                         {
                             #region ID ID
                             // Property entries follow the order of the mapped properties.
                             // ColumnName repeats each Column attribute's Name, and IsRequired
                             // mirrors CanBeNull, with DevComments the only optional entry. The
                             // DefaultValue of -1 on the two link IDs matches the constructor's
                             // seeding.
                             ID = 0,
                             Name = idPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_ID"),
                             Type = PropertyTypes.Long,
                             ColumnName = "ID",
                             Comments = "Link ID.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region Name ID
                             ID = 0,
                             Name = namePropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Name"),
                             Type = PropertyTypes.String,
                             ColumnName = "NAME",
                             Comments = "Name.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region Caption ID
                             ID = 0,
                             Name = captionPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Caption"),
                             Type = PropertyTypes.String,
                             ColumnName = "CAPTION",
                             Comments = "Caption.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = true,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region DevComments ID
                             ID = 0,
                             Name = devCommentsPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_DevComments"),
                             Type = PropertyTypes.String,
                             ColumnName = "DEV_COMMENT",
                             Comments = "Comments for developers.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = false,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region DictionaryID ID
                             ID = 0,
                             Name = dictionaryIDPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_DictionaryID"),
                             Type = PropertyTypes.Long,
                             ColumnName = "DICT_OBJ_ID",
                             Comments = "Dictionary this link belongs to.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region LinkTableID ID
                             ID = 0,
                             Name = linkTableIDPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkTableID"),
                             Type = PropertyTypes.Long,
                             ColumnName = "LINK_OBJ_ID",
                             Comments = "Referencing link table.",
                             DefaultValue = "-1",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region LinkPropertyID ID
                             ID = 0,
                             Name = linkPropertyIDPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkPropertyID"),
                             Type = PropertyTypes.Long,
                             ColumnName = "PROP_OBJ_ID",
                             Comments = "Referencing property.",
                             DefaultValue = "-1",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                    },
                    References = new List<DictionaryReferenceDescriptor>
                    {
                         new DictionaryReferenceDescriptor
                         {
                               #region LinkTable ID
                            // Each reference pairs a navigation property with the foreign-key
                            // property named in ThisKey, matching the Association attributes on
                            // LinkTable and LinkProperty. GetClassDescriptor is a lambda, so the
                            // target's descriptor is only built when someone asks for it.
                            ID = 0,
                            Name = "LinkTable",
                            Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkTable"),
                            Type = "LinkTable",
                            ThisKey = linkTableIDPropertyName,
                            Comments = "Link table.",
                            GetClassDescriptor = () => LinkTable.StaticClassDescriptor,
                            #endregion
                        },

                         new DictionaryReferenceDescriptor
                         {
                               #region LinkProperty ID
                            ID = 0,
                            Name = "LinkProperty",
                            Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkProperty"),
                            Type = "LinkProperty",
                            ThisKey = linkPropertyIDPropertyName,
                            Comments = "Link table property.",
                            GetClassDescriptor = () => LinkProperty.StaticClassDescriptor,
                            #endregion
                        },

                    },
                    Lists = new List<DictionaryListDescriptor>
                    {
                         new DictionaryListDescriptor
                         {
                               #region Tags ID
                            // Lists are joined on RefObjectID, like the Tags and
                            // CaptionTranslations associations, whose key on this side is ID. Type
                            // names the row class, and GetClassDescriptor defers building that
                            // class's descriptor.
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = "Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                            #endregion
                        },

                         new DictionaryListDescriptor
                         {
                               #region CaptionTranslations ID
                            Name = "CaptionTranslations",
                            Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_CaptionTranslations"),
                            Type = "MetadataTranslation",
                            OtherKey = "RefObjectID",
                            Comments = "Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                            #endregion
                        },

                    },
                    #region Class
                    Type = typeof(DictionaryLinkTable),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.DICT_LINKTABLES",
                    MapObjectName = "KERNEL.VDICT_LINKTABLES",
                    SequenceName = @"KERNEL.OBJECTS_SEQ",
                    ID = 117,
                    Name = "DictionaryLinkTable",
                    Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable"),
                    Comments = "Dictionary link tables.",
                    Guid = new Guid("9c6addb8-ea16-68fe-bd08-ed4dc8bd1ac0"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = namePropertyName,
                    ParentProperty = String.Empty,
                    FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, dictionaryIDPropertyName, linkTableIDPropertyName, linkPropertyIDPropertyName},
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,


                    LookupProperties = new List<LookupPropertyDescriptor> 
                    {
#region Lookup ID
    new LookupPropertyDescriptor
    {
        // Lookup entries are ID, Name and Caption. Each has its own Lookup__ resource caption,
        // separate from the column caption.
        ID = 0,
        Name = idPropertyName,
        Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Lookup__ID"),
        Comments = null,
    },
#endregion
#region Lookup Name
    new LookupPropertyDescriptor
    {
        ID = 0,
        Name = namePropertyName,
        Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Lookup__Name"),
        Comments = null,
    },
#endregion
#region Lookup Caption
    new LookupPropertyDescriptor
    {
        ID = 0,
        Name = captionPropertyName,
        Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Lookup__Caption"),
        Comments = null,
    },
#endregion

                    },

                    #endregion
                };
            }
        }

        /// <summary>
        /// Exported under the contract name DescriptorLocator as a lookup from class ID to
        /// descriptor. Only 117, the ID set in the class section, returns a descriptor, built with
        /// the same values as StaticClassDescriptor. Any other ID falls through to null.
        /// </summary>
        [global::System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {

                case 117: return new DictionaryDescriptor
                {
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                         new DictionaryPropertyDescriptor
                         {
                             #region ID ID
                             // Property entries identical to those in StaticClassDescriptor, in
                             // the same order. An edit to either copy must be repeated in the
                             // other.
                             ID = 0,
                             Name = idPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_ID"),
                             Type = PropertyTypes.Long,
                             ColumnName = "ID",
                             Comments = "Link ID.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region Name ID
                             ID = 0,
                             Name = namePropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Name"),
                             Type = PropertyTypes.String,
                             ColumnName = "NAME",
                             Comments = "Name.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region Caption ID
                             ID = 0,
                             Name = captionPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Caption"),
                             Type = PropertyTypes.String,
                             ColumnName = "CAPTION",
                             Comments = "Caption.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = true,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region DevComments ID
                             ID = 0,
                             Name = devCommentsPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_DevComments"),
                             Type = PropertyTypes.String,
                             ColumnName = "DEV_COMMENT",
                             Comments = "Comments for developers.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = false,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region DictionaryID ID
                             ID = 0,
                             Name = dictionaryIDPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_DictionaryID"),
                             Type = PropertyTypes.Long,
                             ColumnName = "DICT_OBJ_ID",
                             Comments = "Dictionary this link belongs to.",
                             DefaultValue = "",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region LinkTableID ID
                             ID = 0,
                             Name = linkTableIDPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkTableID"),
                             Type = PropertyTypes.Long,
                             ColumnName = "LINK_OBJ_ID",
                             Comments = "Referencing link table.",
                             DefaultValue = "-1",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                         new DictionaryPropertyDescriptor
                         {
                             #region LinkPropertyID ID
                             ID = 0,
                             Name = linkPropertyIDPropertyName,
                             Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkPropertyID"),
                             Type = PropertyTypes.Long,
                             ColumnName = "PROP_OBJ_ID",
                             Comments = "Referencing property.",
                             DefaultValue = "-1",
                             StringSize = 0,
                             IsRequired = true,
                             IsTranslatable = false,
                             #endregion
                         },

                    },
                    References = new List<DictionaryReferenceDescriptor>
                    {
                         new DictionaryReferenceDescriptor
                         {
                               #region LinkTable ID
                            // Reference entries repeated unchanged from StaticClassDescriptor,
                            // keyed through the same ThisKey property names.
                            ID = 0,
                            Name = "LinkTable",
                            Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkTable"),
                            Type = "LinkTable",
                            ThisKey = linkTableIDPropertyName,
                            Comments = "Link table.",
                            GetClassDescriptor = () => LinkTable.StaticClassDescriptor,
                            #endregion
                        },

                         new DictionaryReferenceDescriptor
                         {
                               #region LinkProperty ID
                            ID = 0,
                            Name = "LinkProperty",
                            Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_LinkProperty"),
                            Type = "LinkProperty",
                            ThisKey = linkPropertyIDPropertyName,
                            Comments = "Link table property.",
                            GetClassDescriptor = () => LinkProperty.StaticClassDescriptor,
                            #endregion
                        },

                    },
                    Lists = new List<DictionaryListDescriptor>
                    {
                         new DictionaryListDescriptor
                         {
                               #region Tags ID
                            // List entries repeated unchanged from StaticClassDescriptor, joined
                            // on RefObjectID.
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = "Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                            #endregion
                        },

                         new DictionaryListDescriptor
                         {
                               #region CaptionTranslations ID
                            Name = "CaptionTranslations",
                            Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_CaptionTranslations"),
                            Type = "MetadataTranslation",
                            OtherKey = "RefObjectID",
                            Comments = "Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                            #endregion
                        },

                    },
                    #region Class
                    Type = typeof(DictionaryLinkTable),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.DICT_LINKTABLES",
                    MapObjectName = "KERNEL.VDICT_LINKTABLES",
                    SequenceName = @"KERNEL.OBJECTS_SEQ",
                    ID = 117,
                    Name = "DictionaryLinkTable",
                    Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable"),
                    Comments = "Dictionary link tables.",
                    Guid = new Guid("9c6addb8-ea16-68fe-bd08-ed4dc8bd1ac0"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = namePropertyName,
                    ParentProperty = String.Empty,
                    FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, dictionaryIDPropertyName, linkTableIDPropertyName, linkPropertyIDPropertyName},
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,

                    LookupProperties = new List<LookupPropertyDescriptor> 
                    {
#region Lookup ID
    new LookupPropertyDescriptor
    {
        // Lookup entries repeated unchanged from StaticClassDescriptor.
        ID = 0,
        Name = idPropertyName,
        Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Lookup__ID"),
        Comments = null,
    },
#endregion
#region Lookup Name
    new LookupPropertyDescriptor
    {
        ID = 0,
        Name = namePropertyName,
        Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Lookup__Name"),
        Comments = null,
    },
#endregion
#region Lookup Caption
    new LookupPropertyDescriptor
    {
        ID = 0,
        Name = captionPropertyName,
        Caption = ResourceHelper.GetString(typeof(DictionaryLinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLinkTable_Lookup__Caption"),
        Comments = null,
    },
#endregion

                    },

                    #endregion
                };

            }

            // Returned for every ID other than 117, so callers must treat null as meaning this
            // class does not describe that ID.
            return null;
        }

        #endregion

        #region CUSTOM CODE

        /// <summary>
        /// Formats ValueDisplayFormat against this record through FormatWith. Only FormatException
        /// is caught: it is written to trace output and turned into a readable message, so ToString
        /// does not throw for that case. Any other exception from FormatWith still propagates to
        /// the caller.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                Trace.WriteLine(ex.ToString());
                return "DictionaryLinkTable.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        /// <summary>
        /// Created on first access with GetLinkTable and SetLinkTable as its accessors. Both throw
        /// ArgumentOutOfRangeException for every name, so no link table can be read or stored
        /// through it for this record.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                if (linkTableStore == null)
                    linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable);
                return linkTableStore;
            }
        }

        /// <summary>
        /// Rejects every name, because this record defines no link tables.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Rejects every name for the same reason as SetLinkTable.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Created on first access over GetDictionaryTable and SetDictionaryTable. These accept
        /// exactly the names Tags and CaptionTranslations, matched case-sensitively.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                if (dictionaryTableStore == null)
                    dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable);
                return dictionaryTableStore;
            }
        }

        /// <summary>
        /// Loads rows into the existing list instead of assigning a new one, which keeps the
        /// ListChanged forwarding attached by the constructor. AcceptChanges right after CopyFrom
        /// makes the loaded rows the baseline, so a freshly loaded record does not report IsChanged
        /// because of them. Any other name throws ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    Tags.CopyFrom(dictionaryTableRecords);
                    Tags.AcceptChanges();
                    break;
                case "CaptionTranslations":
                    CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    CaptionTranslations.AcceptChanges();
                    break;
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so edits made through the returned table are
        /// seen by this record's IsChanged and are undone by RejectChanges.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    return Tags;
                case "CaptionTranslations":
                    return CaptionTranslations;
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Turns this record into a list descriptor for the link table it points at. Both
        /// navigation properties must be loaded first; otherwise it throws ArgumentNullException
        /// with the missing property's name. Type and OtherKey come from the linked objects' Name
        /// values, not from the IDs stored in this record.
        /// </summary>
        public DictionaryLinkTableDescriptor CreateDescriptor()
        {
            if (LinkTable == null) throw new ArgumentNullException("LinkTable");
            if (LinkProperty == null) throw new ArgumentNullException("LinkProperty");
            // Comments uses the ?? operator, so only a null DevComments falls back to Caption; an
            // empty DevComments stays as an empty comment. GetClassDescriptor is bound to the
            // LinkTable instance present at this call, so assigning a different LinkTable later
            // does not change which object's CreateDescriptor it invokes.
            return new DictionaryLinkTableDescriptor
            {
                ID = this.ID,
                Name = Name.TrimTrailing(idPropertyName, true),
                Caption = Caption.TrimTrailing(idPropertyName, true),
                Comments = DevComments ?? Caption,
                Type = LinkTable.Name,
                OtherKey = LinkProperty.Name,
                GetClassDescriptor = LinkTable.CreateDescriptor,
            };
        }
        #endregion
    }
}
