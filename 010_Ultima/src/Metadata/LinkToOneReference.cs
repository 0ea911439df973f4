/*
 * Maps one row of the KERNEL.VLINK_TOONEREFS view to a metadata record for a link table's to-one
 * reference: three foreign keys (link table, link property, referenced dictionary), a name, a
 * caption and developer comments, plus child lists of tags and caption translations. Each scalar
 * is held in an EditableValue, and the setters, string indexer, change tracking, IEditableObject
 * edit scopes, equality, hashing and custom serialization all walk those same seven fields in one
 * fixed order. Setters raise PropertyChanging and PropertyChanged around each real change, and
 * edits to either list surface as PropertyChanged carrying the list's name. Static descriptor
 * members publish the type's schema through MEF exports, and CreateDescriptor turns a loaded
 * record into a LinkTableReferenceDescriptor once Property and RefDictionary are set.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Drawing;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ClassDescriptors;
using Ultima.Toolbox;

namespace Ultima.Metadata
{
    /// <summary>
    /// The Table attribute maps the class to the view KERNEL.VLINK_TOONEREFS, while the class
    /// descriptor further down names KERNEL.LINK_TOONEREFS as TableName and the view as
    /// MapObjectName. Column and Association attributes on the members below carry the database
    /// column names and key pairs that LINQ to SQL uses for reads and joins.
    /// </summary>
    [Table(Name = "KERNEL.VLINK_TOONEREFS")]
    [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference")]
    [Serializable]
    public class LinkToOneReference : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<LinkToOneReference>
    {
        #region Property names
        /// <summary>
        /// These name constants are the single source for property names across the class. They
        /// feed the cached event args, the switch statements in the indexer helpers and
        /// IsPropertyChanged, and the descriptor's Name and filter lists, so renaming a property
        /// means changing its constant here as well.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string captionPropertyName = "Caption";
        private const string devCommentsPropertyName = "DevComments";
        private const string linkTableIDPropertyName = "LinkTableID";
        private const string propertyIDPropertyName = "PropertyID";
        private const string refDictionaryIDPropertyName = "RefDictionaryID";
        #endregion

        #region Property "change" args
        /// <summary>
        /// The event args are built once and stored in static fields, so each setter reuses one
        /// immutable instance instead of allocating on every change. Each pair carries the same
        /// property-name constant, which lets listeners match notifications against the public
        /// property names.
        /// </summary>
        private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static readonly PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
        private static readonly PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
        private static readonly PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
        private static readonly PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
        private static readonly PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
        private static readonly PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
        private static readonly PropertyChangingEventArgs linkTableIDPropertyChangingArgs = new PropertyChangingEventArgs(linkTableIDPropertyName);
        private static readonly PropertyChangedEventArgs linkTableIDPropertyChangedArgs = new PropertyChangedEventArgs(linkTableIDPropertyName);
        private static readonly PropertyChangingEventArgs propertyIDPropertyChangingArgs = new PropertyChangingEventArgs(propertyIDPropertyName);
        private static readonly PropertyChangedEventArgs propertyIDPropertyChangedArgs = new PropertyChangedEventArgs(propertyIDPropertyName);
        private static readonly PropertyChangingEventArgs refDictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(refDictionaryIDPropertyName);
        private static readonly PropertyChangedEventArgs refDictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(refDictionaryIDPropertyName);
        /// <summary>
        /// A null property name follows the INotifyPropertyChanged convention for "every property
        /// may have changed". RejectChanges and AcceptChanges raise these args because they reset
        /// all fields at once.
        /// </summary>
        private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion

        #region Fields
        /// <summary>
        /// Each EditableValue holds one column's value together with its change state. IsChanged,
        /// AcceptChanges, RejectChanges and the edit-scope methods of the whole record are built by
        /// calling the same member on each of these seven fields in turn.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> nameValue;
        private EditableValue<string> captionValue;
        private EditableValue<string> devCommentsValue;
        private EditableValue<long> linkTableIDValue;
        private EditableValue<long> propertyIDValue;
        private EditableValue<long> refDictionaryIDValue;
        /// <summary>
        /// Plain flags that back IEntity.Saved and IEntity.Initialized. They take no part in change
        /// tracking, equality or hashing, but they are serialized under the keys "S" and "I".
        /// </summary>
        private bool saved;
        private bool initialized;
        #endregion

        #region Properties

        /// <summary>
        /// ID is the primary key in the column mapping. GetHashCode and Equals include it along
        /// with every other scalar, so two records that share an ID but differ in any other field
        /// are not equal.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_ID")]
        [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
        public long ID
        {
            get { return this.idValue.Value; }
            set
            {
                // A value equal to the stored one leaves the record untouched and raises no
                // events. Only a differing value triggers the Changing, assign, Changed sequence.
                if (this.idValue.NotEqualsTo(value))
                {
                    // Changing is raised before the assignment so that listeners can still read
                    // the old value, and Changed is raised after it, once the getter returns the
                    // new value.
                    OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Name is the default search property and the source of ToString's display text.
        /// CreateDescriptor also uses it as the base name of the generated reference descriptor.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Name")]
        [Column(Name = "NAME", CanBeNull = false)]
        public string Name
        {
            get { return this.nameValue.Value; }
            set
            {
                if (this.nameValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Caption is the localized display name. The descriptor marks it as translatable, and its
        /// translations live in the CaptionTranslations list rather than in this field.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Caption")]
        [Column(Name = "CAPTION", CanBeNull = false)]
        public string Caption
        {
            get { return this.captionValue.Value; }
            set
            {
                if (this.captionValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(captionPropertyChangingArgs);
                    this.captionValue.Value = value;
                    OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// DevComments is the only column mapped with CanBeNull = true, and the descriptor marks it
        /// as not required. CreateDescriptor falls back to Caption when this value is null.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_DevComments")]
        [Column(Name = "DEV_COMMENT", CanBeNull = true)]
        public string DevComments
        {
            get { return this.devCommentsValue.Value; }
            set
            {
                if (this.devCommentsValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(devCommentsPropertyChangingArgs);
                    this.devCommentsValue.Value = value;
                    OnPropertyChanged(devCommentsPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// LinkTableID, PropertyID and RefDictionaryID are the foreign keys behind the LinkTable,
        /// Property and RefDictionary associations. A new instance starts each of them at -1, the
        /// same DefaultValue the descriptor declares.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_LinkTableID")]
        [Column(Name = "LINK_OBJ_ID", CanBeNull = false)]
        public long LinkTableID
        {
            get { return this.linkTableIDValue.Value; }
            set
            {
                if (this.linkTableIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(linkTableIDPropertyChangingArgs);
                    this.linkTableIDValue.Value = value;
                    OnPropertyChanged(linkTableIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Holds the ID of the LinkProperty this reference uses. CreateDescriptor reads the Name of
        /// the loaded Property object, not this ID, so the object must be present as well.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_PropertyID")]
        [Column(Name = "PROP_OBJ_ID", CanBeNull = false)]
        public long PropertyID
        {
            get { return this.propertyIDValue.Value; }
            set
            {
                if (this.propertyIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(propertyIDPropertyChangingArgs);
                    this.propertyIDValue.Value = value;
                    OnPropertyChanged(propertyIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Holds the ID of the referenced Dictionary. CreateDescriptor takes its Type and
        /// class-descriptor factory from the loaded RefDictionary object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_RefDictionaryID")]
        [Column(Name = "REF_DICT_OBJ_ID", CanBeNull = false)]
        public long RefDictionaryID
        {
            get { return this.refDictionaryIDValue.Value; }
            set
            {
                if (this.refDictionaryIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(refDictionaryIDPropertyChangingArgs);
                    this.refDictionaryIDValue.Value = value;
                    OnPropertyChanged(refDictionaryIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>Gets or sets a reference to a <see cref="Ultima.Metadata.LinkTable"/>. The <see cref="Ultima.Metadata.LinkToOneReference.LinkTableID"/> property must match the <see cref="Ultima.Metadata.LinkTable.ID"/> property of this instance.</summary>
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_LinkTable")]
        [Association(IsForeignKey = true, ThisKey = "LinkTableID", OtherKey = "ID")]
        public LinkTable LinkTable
        {
            // A plain auto-property with no change notification. Setting it does not update
            // LinkTableID, and setting LinkTableID does not reload it, so the caller must keep the
            // object and the key consistent.
            get;
            set;
        }

        /// <summary>Gets or sets a reference to a <see cref="Ultima.Metadata.LinkProperty"/> required by the link table reference. The <see cref="Ultima.Metadata.LinkToOneReference.PropertyID"/> property must match the <see cref="Ultima.Metadata.LinkProperty.ID"/> property of this instance.</summary>
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Property")]
        [Association(IsForeignKey = true, ThisKey = "PropertyID", OtherKey = "ID")]
        public LinkProperty Property
        {
            // Like LinkTable, this reference is neither change-tracked nor compared in Equals.
            // CreateDescriptor throws if it is null.
            get;
            set;
        }

        /// <summary>Gets or sets a reference to a <see cref="Ultima.Metadata.Dictionary"/> required by the link table reference. The <see cref="Ultima.Metadata.LinkToOneReference.RefDictionaryID"/> property must match the <see cref="Ultima.Metadata.Dictionary.ID"/> property of this instance.</summary>
        [LocalizedDisplayName(typeof(LinkToOneReference), "Ultima.Metadata.Classes.Resources", "LinkToOneReference_RefDictionary")]
        [Association(IsForeignKey = true, ThisKey = "RefDictionaryID", OtherKey = "ID")]
        public Dictionary RefDictionary
        {
            // CreateDescriptor needs this reference to be loaded and throws ArgumentNullException
            // when it is null.
            get;
            set;
        }

        #region EditableDictionary fields

        /// <summary>Gets the <see cref="Ultima.Metadata.MetadataTag"/> list.</summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags
        {
            // The private setter means the list object is replaced only by the constructors.
            // SetDictionaryTable refills the existing table instead, so the ListChanged handler
            // attached at construction stays in place.
            get;
            private set;
        }

        /// <summary>Gets the <see cref="Ultima.Metadata.MetadataTranslation"/> list.</summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations
        {
            // CaptionTranslations follows the same pattern as Tags: it joins on RefObjectID equal
            // to this ID, and the constructors create it and subscribe to it.
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// These per-field flags read straight from each EditableValue. IsPropertyChanged maps a
        /// property-name string onto them, and they cover only the scalars, not the two lists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsIDChanged
        {
            get { return this.idValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsNameChanged
        {
            get { return this.nameValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsCaptionChanged
        {
            get { return this.captionValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsDevCommentsChanged
        {
            get { return this.devCommentsValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsLinkTableIDChanged
        {
            get { return this.linkTableIDValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsPropertyIDChanged
        {
            get { return this.propertyIDValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsRefDictionaryIDChanged
        {
            get { return this.refDictionaryIDValue.IsChanged; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The default constructor sets only the three foreign-key values, each to -1, and creates
        /// both lists with handlers that forward ListChanged as PropertyChanged for the list's
        /// name. The other four EditableValue fields are not assigned here.
        /// </summary>
        public LinkToOneReference()
            : base()
        {
            // -1 matches the descriptor's DefaultValue "-1" for these keys, so a new record has a
            // recognizable "not yet linked" key.
            this.linkTableIDValue = new EditableValue<long>(-1);
            this.propertyIDValue = new EditableValue<long>(-1);
            this.refDictionaryIDValue = new EditableValue<long>(-1);
            this.Tags = new DictionaryTable<MetadataTag>();
            // An anonymous delegate is used so that any ListChanged event, whatever its kind,
            // surfaces to binding clients as a PropertyChanged named "Tags".
            this.Tags.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("Tags")); };
            this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            this.CaptionTranslations.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations")); };
        }

        /// <summary>
        /// The copy constructor runs the default constructor first, so a null argument yields a
        /// plain new instance. When other is non-null, each EditableValue is rebuilt from its
        /// counterpart through EditableValue's copy constructor, and both lists are replaced by new
        /// tables filled with per-item copies. LinkTable, Property, RefDictionary, Saved and
        /// Initialized are not carried over.
        /// </summary>
        public LinkToOneReference(LinkToOneReference other)
            : this()
        {
            if (other != null)
            {
                this.idValue = new EditableValue<long>(other.idValue);
                this.nameValue = new EditableValue<string>(other.nameValue);
                this.captionValue = new EditableValue<string>(other.captionValue);
                this.devCommentsValue = new EditableValue<string>(other.devCommentsValue);
                this.linkTableIDValue = new EditableValue<long>(other.linkTableIDValue);
                this.propertyIDValue = new EditableValue<long>(other.propertyIDValue);
                this.refDictionaryIDValue = new EditableValue<long>(other.refDictionaryIDValue);
                this.Tags = new DictionaryTable<MetadataTag>();
                // CopyFrom is given a projection that builds a new MetadataTag from each source
                // item, so the new list holds copies made by MetadataTag's own copy constructor
                // rather than the source's item instances.
                this.Tags.CopyFrom(other.Tags, (x) => new MetadataTag(x));
                // The handler must be attached again because this table replaces the one the
                // default constructor created and subscribed to.
                this.Tags.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("Tags")); };
                this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                this.CaptionTranslations.CopyFrom(other.CaptionTranslations, (x) => new MetadataTranslation(x));
                this.CaptionTranslations.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations")); };
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserialization does not chain to the default constructor, so it restores every field
        /// and attaches the list handlers itself. The keys and context indices it reads must match,
        /// one for one, what GetObjectData writes.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected LinkToOneReference(SerializationInfo info, StreamingContext context)
        {
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // Each EditableValue reads itself from the shared SerializationInfo with a context
            // whose Additional value is its fixed index, 0 for ID through 6 for RefDictionaryID.
            // GetObjectData uses the same index for each field, so the two index sequences must
            // stay in step.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            this.devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            this.linkTableIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            this.propertyIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
            this.refDictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
            // The lists come back as whole serialized tables, and the handlers are attached right
            // after, because event subscriptions are not part of the stored data.
            this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            this.Tags.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("Tags")); };
            this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            this.CaptionTranslations.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations")); };
            // Unlike the copy constructor, serialization round-trips the three association
            // objects, so a deserialized record keeps its loaded references.
            this.LinkTable = (LinkTable)info.GetValue("LinkTable", typeof(LinkTable));
            this.Property = (LinkProperty)info.GetValue("Property", typeof(LinkProperty));
            this.RefDictionary = (Dictionary)info.GetValue("RefDictionary", typeof(Dictionary));
        }

        /// <summary>
        /// Implemented explicitly, so it is reached only through ISerializable. It writes the
        /// flags, then the seven values with context indices 0 to 6, then both lists and the three
        /// references, matching what the protected constructor reads.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
            this.linkTableIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            this.propertyIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
            this.refDictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
            info.AddValue("Tags", this.Tags);
            info.AddValue("CaptionTranslations", this.CaptionTranslations);
            info.AddValue("LinkTable", this.LinkTable);
            info.AddValue("Property", this.Property);
            info.AddValue("RefDictionary", this.RefDictionary);
        }

        /// <summary>
        /// Clone delegates to the copy constructor, so it copies the values and list items but not
        /// the association references or the Saved and Initialized flags.
        /// </summary>
        object ICloneable.Clone()
        {
            return new LinkToOneReference(this);
        }

        #endregion

        #region Change tracking

        /// <summary>
        /// RejectChanges does nothing when IsChanged is false, so no events fire for an unchanged
        /// record. Otherwise it reverts all seven values and both lists inside a single
        /// all-properties Changing/Changed pair.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (this.IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.nameValue.RejectChanges();
                this.captionValue.RejectChanges();
                this.devCommentsValue.RejectChanges();
                this.linkTableIDValue.RejectChanges();
                this.propertyIDValue.RejectChanges();
                this.refDictionaryIDValue.RejectChanges();
                // The lists are reverted along with the scalars because IsChanged also reads their
                // state. Leaving them out would keep the record reporting changes after a reject.
                this.Tags.RejectChanges();
                this.CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// AcceptChanges mirrors RejectChanges: it is guarded by IsChanged, commits all seven
        /// values and both lists, and wraps the work in one all-properties notification pair.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (this.IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.nameValue.AcceptChanges();
                this.captionValue.AcceptChanges();
                this.devCommentsValue.AcceptChanges();
                this.linkTableIDValue.AcceptChanges();
                this.propertyIDValue.AcceptChanges();
                this.refDictionaryIDValue.AcceptChanges();
                this.Tags.AcceptChanges();
                this.CaptionTranslations.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // The non-short-circuit | operator evaluates every IsChanged getter, including
                // both lists, even after one has already returned true. The result is true if any
                // field or list reports a change.
                return this.idValue.IsChanged | this.nameValue.IsChanged | this.captionValue.IsChanged | this.devCommentsValue.IsChanged | this.linkTableIDValue.IsChanged | this.propertyIDValue.IsChanged | this.refDictionaryIDValue.IsChanged | this.Tags.IsChanged | this.CaptionTranslations.IsChanged;
            }
        }

        /// <summary>
        /// BeginEdit, CancelEdit and EndEdit forward only to the seven scalar values, so list edits
        /// made inside an edit scope are not undone by CancelEdit. These methods raise no property
        /// events of their own.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            this.idValue.BeginEdit();
            this.nameValue.BeginEdit();
            this.captionValue.BeginEdit();
            this.devCommentsValue.BeginEdit();
            this.linkTableIDValue.BeginEdit();
            this.propertyIDValue.BeginEdit();
            this.refDictionaryIDValue.BeginEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            this.idValue.CancelEdit();
            this.nameValue.CancelEdit();
            this.captionValue.CancelEdit();
            this.devCommentsValue.CancelEdit();
            this.linkTableIDValue.CancelEdit();
            this.propertyIDValue.CancelEdit();
            this.refDictionaryIDValue.CancelEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            this.idValue.EndEdit();
            this.nameValue.EndEdit();
            this.captionValue.EndEdit();
            this.devCommentsValue.EndEdit();
            this.linkTableIDValue.EndEdit();
            this.propertyIDValue.EndEdit();
            this.refDictionaryIDValue.EndEdit();
        }

        /// <summary>Notifies whenever a property on an <see cref="Ultima.Metadata.IDictionaryRecord"/> changes. Occurrences of EditableValue-type properties will trigger this event.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The (object) cast makes the null check a plain reference comparison on the delegate
        /// field. With no subscribers, notifications are silently skipped.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if ((object)this.PropertyChanged != null)
            {
                this.PropertyChanged(this, args);
            }
        }

        /// <summary>Notifies whenever a property on an <see cref="Ultima.Metadata.IDictionaryRecord"/> is about to change. Occurrences of EditableValue-type properties will trigger this event.</summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raised before a value changes, and with all-properties args before a reject or accept.
        /// It follows the same null-guard pattern as OnPropertyChanged.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if ((object)this.PropertyChanging != null)
            {
                this.PropertyChanging(this, args);
            }
        }

        #endregion

        #region IEntity members

        /// <summary>
        /// Saved is a plain flag with no notification and no effect on IsChanged. Its meaning is
        /// defined by IEntity consumers outside this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool Saved
        {
            get { return this.saved; }
            set { this.saved = value; }
        }

        /// <summary>
        /// Explicitly implemented, so it is reachable only through an IEntity reference. It is
        /// serialized under the key "I".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        bool IEntity.Initialized
        {
            get { return this.initialized; }
            set { this.initialized = value; }
        }

        #endregion

        #region Other Members

        /// <summary>
        /// The indexer gives name-based access to the seven scalar properties through the two
        /// helpers below. Any other name, including "Tags" or a different letter case, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public object this[string propertyName]
        {
            get { return this.GetPropertyValue(propertyName); }
            set { this.SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// IsPropertyChanged matches the name exactly, case-sensitively, against the property-name
        /// constants and returns that field's flag. Unknown names fall through the switch to the
        /// throw.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return this.IsIDChanged;
                case namePropertyName:
                    return this.IsNameChanged;
                case captionPropertyName:
                    return this.IsCaptionChanged;
                case devCommentsPropertyName:
                    return this.IsDevCommentsChanged;
                case linkTableIDPropertyName:
                    return this.IsLinkTableIDChanged;
                case propertyIDPropertyName:
                    return this.IsPropertyIDChanged;
                case refDictionaryIDPropertyName:
                    return this.IsRefDictionaryIDChanged;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// Reads the raw EditableValue contents, so a long comes back boxed as an object.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return this.idValue.Value;
                case namePropertyName:
                    return this.nameValue.Value;
                case captionPropertyName:
                    return this.captionValue.Value;
                case devCommentsPropertyName:
                    return this.devCommentsValue.Value;
                case linkTableIDPropertyName:
                    return this.linkTableIDValue.Value;
                case propertyIDPropertyName:
                    return this.propertyIDValue.Value;
                case refDictionaryIDPropertyName:
                    return this.refDictionaryIDValue.Value;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// The setter writes straight to the EditableValue, bypassing the public property's
        /// NotEqualsTo check and its OnPropertyChanging/OnPropertyChanged calls, so binding clients
        /// get no notification for indexer writes.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // The (long) cast is an unboxing conversion, so the value must be a boxed
                    // long. For example, passing the boxed int 5 throws InvalidCastException
                    // rather than storing 5L.
                    this.idValue.Value = (long)(value);
                    break;
                case namePropertyName:
                    this.nameValue.Value = (string)(value);
                    break;
                case captionPropertyName:
                    this.captionValue.Value = (string)(value);
                    break;
                case devCommentsPropertyName:
                    this.devCommentsValue.Value = (string)(value);
                    break;
                case linkTableIDPropertyName:
                    this.linkTableIDValue.Value = (long)(value);
                    break;
                case propertyIDPropertyName:
                    this.propertyIDValue.Value = (long)(value);
                    break;
                case refDictionaryIDPropertyName:
                    this.refDictionaryIDValue.Value = (long)(value);
                    break;
                // Unknown names throw here, inside the switch, since every valid case ends with
                // break.
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        public override bool Equals(object other)
        {
            // The as cast turns a null or a non-LinkToOneReference argument into null, which the
            // typed overload then rejects by returning false.
            return this.Equals(other as LinkToOneReference);
        }

        /// <summary>
        /// Equality is by value: all seven EditableValue fields must match through their own
        /// Equals, and then both lists must hold equal items in the same order. The association
        /// objects, Saved and Initialized are ignored.
        /// </summary>
        public bool Equals(LinkToOneReference other)
        {
            if (other == null)
            {
                return false;
            }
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
            if (!other.devCommentsValue.Equals(this.devCommentsValue))
            {
                return false;
            }
            if (!other.linkTableIDValue.Equals(this.linkTableIDValue))
            {
                return false;
            }
            if (!other.propertyIDValue.Equals(this.propertyIDValue))
            {
                return false;
            }
            if (!other.refDictionaryIDValue.Equals(this.refDictionaryIDValue))
            {
                return false;
            }
            // Both sides must agree on whether the list is null before any counting, so one null
            // and one non-null list compare as unequal instead of throwing.
            if ((other.Tags == null) != (this.Tags == null))
            {
                return false;
            }
            if (other.Tags != null)
            {
                // Comparing counts first is a cheap shortcut. For example, lists of 2 and 3 tags
                // fail here without walking either list.
                if (other.Tags.Count != this.Tags.Count)
                {
                    return false;
                }
                // SequenceEqual compares items in order using their default equality, so the same
                // tags in a different order make the records unequal.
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

        /// <summary>
        /// The hash XORs a fixed seed with the hash of each of the seven values and leaves the
        /// lists out. Records that are equal therefore hash alike. Because XOR is used, two fields
        /// that contribute the same hash cancel each other out.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 19088743;
            hashCode ^= this.idValue.GetHashCode();
            hashCode ^= this.nameValue.GetHashCode();
            hashCode ^= this.captionValue.GetHashCode();
            hashCode ^= this.devCommentsValue.GetHashCode();
            hashCode ^= this.linkTableIDValue.GetHashCode();
            hashCode ^= this.propertyIDValue.GetHashCode();
            hashCode ^= this.refDictionaryIDValue.GetHashCode();
            return hashCode;
        }

        #region ClassDescriptor

        /// <summary>Gets the classdescriptor instance for this type.</summary>
        /// <value>The classdescriptor instance that is associated with this type.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            // The instance property returns the static descriptor, and each read builds a new
            // descriptor object.
            get { return LinkToOneReference.StaticClassDescriptor; }
        }

        /// <summary>Gets the classdescriptor instance for this type.</summary>
        /// <value>The classdescriptor instance that is associated with this type.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            // No instance is cached, so every access rebuilds the whole descriptor graph and looks
            // up each caption through ResourceHelper at that moment. The MEF "AllDescriptors"
            // export publishes the type to whatever gathers those descriptors.
            get
            {
                // ID 145 must equal the case handled in GetDescriptorByID. DisplayFormat reuses
                // ValueDisplayFormat, DefaultSearchProperty is Name, and FilterProperties lists
                // all seven scalars.
                return new DictionaryDescriptor()
                {
                    ID = 145,
                    Name = "LinkToOneReference",
                    Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference"),
                    Type = typeof(LinkToOneReference),
                    ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
                    TableName = "KERNEL.LINK_TOONEREFS",
                    MapObjectName = "KERNEL.VLINK_TOONEREFS",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = "Link table to-one references.",
                    Guid = new Guid("a3a6e9f2-7a31-5199-158f-6e511dee903d"),
                    DisplayFormat = LinkToOneReference.ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = LinkToOneReference.namePropertyName,
                    ParentProperty = String.Empty,
                    FilterProperties = new List<string>() { LinkToOneReference.idPropertyName, LinkToOneReference.namePropertyName, LinkToOneReference.captionPropertyName, LinkToOneReference.devCommentsPropertyName, LinkToOneReference.linkTableIDPropertyName, LinkToOneReference.propertyIDPropertyName, LinkToOneReference.refDictionaryIDPropertyName },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<DictionaryPropertyDescriptor>()
                    {
                        new DictionaryPropertyDescriptor()
                        {
                            // There is one property descriptor per scalar, in field order. Each
                            // has ID 0, and the three foreign keys declare DefaultValue "-1",
                            // matching the constructor. ID's ColumnName comes from the name
                            // constant, which equals its mapped column "ID".
                            ID = 0,
                            Name = LinkToOneReference.idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_ID"),
                            Type = PropertyTypes.Int,
                            ColumnName = LinkToOneReference.idPropertyName,
                            DefaultValue = String.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Name"),
                            Type = PropertyTypes.Text,
                            ColumnName = "NAME",
                            DefaultValue = String.Empty,
                            Comments = "System name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.captionPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Caption"),
                            Type = PropertyTypes.Text,
                            ColumnName = "CAPTION",
                            DefaultValue = String.Empty,
                            Comments = "Localized name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = true,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.devCommentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_DevComments"),
                            Type = PropertyTypes.Text,
                            ColumnName = "DEV_COMMENT",
                            DefaultValue = String.Empty,
                            Comments = "Comments for developers.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.linkTableIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_LinkTableID"),
                            Type = PropertyTypes.Int,
                            ColumnName = "LINK_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Dictionary this to-one-reference belongs to.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.propertyIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_PropertyID"),
                            Type = PropertyTypes.Int,
                            ColumnName = "PROP_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Dictionary property used by this to-one-reference.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.refDictionaryIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_RefDictionaryID"),
                            Type = PropertyTypes.Int,
                            ColumnName = "REF_DICT_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Referenced dictionary ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                    },
                    References = new List<DictionaryReferenceDescriptor>()
                    {
                        new DictionaryReferenceDescriptor()
                        {
                            // Each reference pairs a navigation property with its key property
                            // through ThisKey. GetClassDescriptor is a lambda, so the target
                            // type's descriptor is built only when called, not while this one is
                            // being built.
                            ID = 0,
                            Name = "LinkTable",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_LinkTable"),
                            Type = "LinkTable",
                            ThisKey = LinkToOneReference.linkTableIDPropertyName,
                            Comments = "Link table.",
                            GetClassDescriptor = () => LinkTable.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = "Property",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Property"),
                            Type = "LinkProperty",
                            ThisKey = LinkToOneReference.propertyIDPropertyName,
                            Comments = "Property.",
                            GetClassDescriptor = () => LinkProperty.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = "RefDictionary",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_RefDictionary"),
                            Type = "Dictionary",
                            ThisKey = LinkToOneReference.refDictionaryIDPropertyName,
                            Comments = "Referenced dictionary.",
                            GetClassDescriptor = () => Dictionary.StaticClassDescriptor,
                        },
                    },
                    Lists = new List<DictionaryListDescriptor>()
                    {
                        new DictionaryListDescriptor()
                        {
                            // OtherKey "RefObjectID" matches the Association attribute on the Tags
                            // and CaptionTranslations properties, which join child rows whose
                            // RefObjectID equals this record's ID.
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = "Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                        },
                        new DictionaryListDescriptor()
                        {
                            Name = "CaptionTranslations",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_CaptionTranslations"),
                            Type = "MetadataTranslation",
                            OtherKey = "RefObjectID",
                            Comments = "Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                        },
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>()
                    {
                        new LookupPropertyDescriptor()
                        {
                            // The lookup columns are ID, Name and Caption, each with its own
                            // "_Lookup__" resource key for the caption.
                            ID = 0,
                            Name = LinkToOneReference.idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Lookup__ID"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Lookup__Name"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.captionPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Lookup__Caption"),
                            Comments = null,
                        },
                    },

                };
            }
        }

        /// <summary>
        /// Exported to MEF as "DescriptorLocator". Given 145 it returns a new descriptor built from
        /// the same values as StaticClassDescriptor, and any other ID gives null. The two
        /// initializers are separate code, so a change to one must be repeated in the other.
        /// </summary>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 145:
                    return new DictionaryDescriptor()
                    {
                        ID = 145,
                        Name = "LinkToOneReference",
                        Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference"),
                        Type = typeof(LinkToOneReference),
                        ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
                        TableName = "KERNEL.LINK_TOONEREFS",
                        MapObjectName = "KERNEL.VLINK_TOONEREFS",
                        SequenceName = "KERNEL.OBJECTS_SEQ",
                        Comments = "Link table to-one references.",
                        Guid = new Guid("a3a6e9f2-7a31-5199-158f-6e511dee903d"),
                        DisplayFormat = LinkToOneReference.ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = false,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = false,
                        DefaultSearchProperty = LinkToOneReference.namePropertyName,
                        ParentProperty = String.Empty,
                        FilterProperties = new List<string>() { LinkToOneReference.idPropertyName, LinkToOneReference.namePropertyName, LinkToOneReference.captionPropertyName, LinkToOneReference.devCommentsPropertyName, LinkToOneReference.linkTableIDPropertyName, LinkToOneReference.propertyIDPropertyName, LinkToOneReference.refDictionaryIDPropertyName },
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null,
                        Properties = new List<DictionaryPropertyDescriptor>()
                        {
                        new DictionaryPropertyDescriptor()
                        {
                            // These property, reference, list and lookup entries repeat the ones
                            // in StaticClassDescriptor, entry for entry.
                            ID = 0,
                            Name = LinkToOneReference.idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_ID"),
                            Type = PropertyTypes.Int,
                            ColumnName = LinkToOneReference.idPropertyName,
                            DefaultValue = String.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Name"),
                            Type = PropertyTypes.Text,
                            ColumnName = "NAME",
                            DefaultValue = String.Empty,
                            Comments = "System name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.captionPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Caption"),
                            Type = PropertyTypes.Text,
                            ColumnName = "CAPTION",
                            DefaultValue = String.Empty,
                            Comments = "Localized name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = true,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.devCommentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_DevComments"),
                            Type = PropertyTypes.Text,
                            ColumnName = "DEV_COMMENT",
                            DefaultValue = String.Empty,
                            Comments = "Comments for developers.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.linkTableIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_LinkTableID"),
                            Type = PropertyTypes.Int,
                            ColumnName = "LINK_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Dictionary this to-one-reference belongs to.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.propertyIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_PropertyID"),
                            Type = PropertyTypes.Int,
                            ColumnName = "PROP_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Dictionary property used by this to-one-reference.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.refDictionaryIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_RefDictionaryID"),
                            Type = PropertyTypes.Int,
                            ColumnName = "REF_DICT_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Referenced dictionary ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        },
                        References = new List<DictionaryReferenceDescriptor>()
                        {
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = "LinkTable",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_LinkTable"),
                            Type = "LinkTable",
                            ThisKey = LinkToOneReference.linkTableIDPropertyName,
                            Comments = "Link table.",
                            GetClassDescriptor = () => LinkTable.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = "Property",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Property"),
                            Type = "LinkProperty",
                            ThisKey = LinkToOneReference.propertyIDPropertyName,
                            Comments = "Property.",
                            GetClassDescriptor = () => LinkProperty.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = "RefDictionary",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_RefDictionary"),
                            Type = "Dictionary",
                            ThisKey = LinkToOneReference.refDictionaryIDPropertyName,
                            Comments = "Referenced dictionary.",
                            GetClassDescriptor = () => Dictionary.StaticClassDescriptor,
                        },

                        },
                        Lists = new List<DictionaryListDescriptor>()
                        {
                        new DictionaryListDescriptor()
                        {
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = "Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                        },
                        new DictionaryListDescriptor()
                        {
                            Name = "CaptionTranslations",
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_CaptionTranslations"),
                            Type = "MetadataTranslation",
                            OtherKey = "RefObjectID",
                            Comments = "Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                        },

                        },
                        LookupProperties = new List<LookupPropertyDescriptor>()
                        {
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Lookup__ID"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Lookup__Name"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = LinkToOneReference.captionPropertyName,
                            Caption = ResourceHelper.GetString(typeof(LinkToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "LinkToOneReference_Lookup__Caption"),
                            Comments = null,
                        },

                        },

                    };
            }
            // Returning null rather than throwing lets a caller try this locator with an ID of
            // another type and move on.
            return null;
        }

        #endregion

        /// <summary>Display format for instances of this type.</summary>
        public const string ValueDisplayFormat = "{Name}";
        /// <summary>
        /// ToString expands ValueDisplayFormat, "{Name}", against this instance through the
        /// FormatWith extension, so the display text is built from the Name property.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return LinkToOneReference.ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ffException)
            {
                // A FormatException is traced and turned into a readable string instead of
                // escaping, so ToString does not throw for that case. Other exception types are
                // not caught here.
                System.Diagnostics.Trace.WriteLine(ffException.ToString());
                return "LinkToOneReference.DisplayFormat references a property that doesn't exist. " + ffException.Message;
            }
        }

        #endregion

        #region IDictionaryRecord members

        /// <summary>
        /// The store is created lazily on first access and reused after that. Its getter and setter
        /// delegates both reject every name, since this type has no link tables.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get { return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable)); }
        }
        private KeyValueStore<string, ILinkTable> linkTableStore;

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // Every name is rejected with ArgumentOutOfRangeException, so any lookup or assignment
            // through IDictionaryRecord.LinkTables throws.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            // This store is lazily created like the link-table one. It exposes the two child lists
            // by name through GetDictionaryTable and SetDictionaryTable.
            get { return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable)); }
        }
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        /// <summary>
        /// Incoming records are copied into the existing table rather than replacing it, which
        /// keeps the list object and its ListChanged subscription intact. Names other than "Tags"
        /// and "CaptionTranslations" throw.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    this.Tags.CopyFrom(dictionaryTableRecords);
                    // AcceptChanges right after the copy marks the loaded rows as the unchanged
                    // baseline, so filling the list does not make the record report IsChanged.
                    this.Tags.AcceptChanges();
                    return;
                case "CaptionTranslations":
                    this.CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    this.CaptionTranslations.AcceptChanges();
                    return;
            }
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    // The live table is returned, so callers that modify it raise ListChanged and
                    // change this record's IsChanged state.
                    return this.Tags;
                case "CaptionTranslations":
                    return this.CaptionTranslations;
            }
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        #endregion

        #region Dictionary export (meta)

        /// <summary>
        /// CreateDescriptor requires both Property and RefDictionary to be loaded and throws
        /// ArgumentNullException naming whichever is missing, checking RefDictionary first. The key
        /// IDs alone are not enough.
        /// </summary>
        public LinkTableReferenceDescriptor CreateDescriptor()
        {
            if (this.RefDictionary == null)
            {
                throw new ArgumentNullException("RefDictionary");
            }
            if (this.Property == null)
            {
                throw new ArgumentNullException("Property");
            }
            // Name and Caption are passed through TrimTrailing with the ID property name. Comments
            // uses DevComments and falls back to Caption only when it is null, not when it is
            // empty. GetClassDescriptor is bound to this RefDictionary's CreateDescriptor and runs
            // only when the delegate is invoked.
            return new LinkTableReferenceDescriptor()
            {
                ID = ID,
                Name = Name.TrimTrailing(LinkToOneReference.idPropertyName, true),
                Caption = Caption.TrimTrailing(LinkToOneReference.idPropertyName, true),
                Comments = DevComments ?? Caption,
                ThisKey = Property.Name,
                Type = RefDictionary.Name,
                GetClassDescriptor = RefDictionary.CreateDescriptor
            };
        }
#endregion

    }
}
