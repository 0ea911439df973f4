/*
 * Defines LinkProperty, an editable and change-tracked record for one row of
 * KERNEL.VLINK_PROPERTIES, with twelve scalar values and two child lists, Tags and
 * CaptionTranslations. Each scalar is held in an EditableValue, and the typed setters, per-field
 * change flags, IsChanged, AcceptChanges/RejectChanges, BeginEdit/CancelEdit/EndEdit, equality and
 * serialization all delegate to those twelve holders in the same fixed order. Setters raise
 * PropertyChanging before a real change and PropertyChanged after it, and list edits are forwarded
 * as PropertyChanged for the list's name. Name-based access goes through switches on the same name
 * constants the class descriptors use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Utils;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
    /// <summary>
    /// Link table property.
    /// </summary>
    [Table(Name = "KERNEL.VLINK_PROPERTIES")]
    [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty")]
    [Serializable]
    public class LinkProperty: IDictionaryRecord, IEquatable<LinkProperty>
    {
    
    #region Property metadata
    
        /// <summary>
        /// These strings are the keys the name-based members switch on: the indexer,
        /// IsPropertyChanged, GetPropertyValue, SetPropertyValue, FilterProperties and the
        /// descriptor entries. Each one equals the public property name. Matching is an exact,
        /// case-sensitive string comparison, so a caller must pass exactly these spellings.
        /// Renaming a public property without changing its constant leaves the name-based paths
        /// answering to the old name.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string captionPropertyName = "Caption";
        private const string devCommentsPropertyName = "DevComments";
        private const string linkTableIDPropertyName = "LinkTableID";
        private const string columnNamePropertyName = "ColumnName";
        private const string typeIDPropertyName = "TypeID";
        private const string isPrimaryKeyPropertyName = "IsPrimaryKey";
        private const string isRequiredPropertyName = "IsRequired";
        private const string defaultValuePropertyName = "DefaultValue";
        private const string stringSizePropertyName = "StringSize";
        private const string isMultilanguagePropertyName = "IsMultilanguage";
        /// <summary>
        /// String format used to display objects of this type. Its' string properties are
        /// values of objects' properties which names are specified in curly braces.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";

    #endregion
                
    #region Fields

		/// <summary>
		/// Each column value is held in its own EditableValue, which carries the edit and change
		/// state the tracking methods forward to. The constructor arguments -1, 1 and 256 on
		/// LinkTableID, TypeID and StringSize match the DefaultValue strings "-1", "1" and "256" in
		/// the property descriptors below. If one of these defaults changes, both places need the
		/// same edit.
		/// </summary>
		EditableValue<long> idValue = new EditableValue<long>();
        EditableValue<string> nameValue = new EditableValue<string>();
        EditableValue<string> captionValue = new EditableValue<string>();
        EditableValue<string> devCommentsValue = new EditableValue<string>();
        EditableValue<long> linkTableIDValue = new EditableValue<long>(-1);
        EditableValue<string> columnNameValue = new EditableValue<string>();
        EditableValue<long> typeIDValue = new EditableValue<long>(1);
        EditableValue<bool> isPrimaryKeyValue = new EditableValue<bool>();
        EditableValue<bool> isRequiredValue = new EditableValue<bool>();
        EditableValue<string> defaultValueValue = new EditableValue<string>();
        EditableValue<int> stringSizeValue = new EditableValue<int>(256);
        EditableValue<bool> isMultilanguageValue = new EditableValue<bool>();
        /// <summary>
        /// These two plain flags are outside change tracking and equality. Saved and
        /// IEntity.Initialized expose them. Serialization stores them under the keys "S" and "I".
        /// The copy constructor does not copy them, so a clone starts with both flags false.
        /// </summary>
        private bool saved;
        private bool initialized;

    #endregion
        
    #region Constructors
        /// <summary>
        /// Creates empty Tags and CaptionTranslations lists and forwards each list's ListChanged to
        /// PropertyChanged under the list's own name. Binding clients therefore see a row added to
        /// or removed from a list as a change of that property. The scalar fields keep their
        /// initializer values.
        /// </summary>
        public LinkProperty()
        {
            //DictionaryTable lists initialization.
			Tags = new DictionaryTable<MetadataTag>();
            // A new PropertyChangedEventArgs is allocated for each list event, unlike the scalar
            // setters, which reuse the cached static args.
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LinkProperty"/>
        /// class by copying values from other <see cref="LinkProperty"/>
        /// object.
        /// </summary>
        /// <param name="other">Object to copy values from.</param>
        public LinkProperty(LinkProperty other)
            : this()
        {
            // A null source leaves the object exactly as this() built it, with defaults and empty
            // lists. Otherwise each of the twelve holders is replaced with a new EditableValue
            // built from the source's holder. The two objects therefore never share a value
            // holder, and setting a value on one does not touch the other.
            if (other != null) {
                idValue = new EditableValue<long>(other.idValue);
                nameValue = new EditableValue<string>(other.nameValue);
                captionValue = new EditableValue<string>(other.captionValue);
                devCommentsValue = new EditableValue<string>(other.devCommentsValue);
                linkTableIDValue = new EditableValue<long>(other.linkTableIDValue);
                columnNameValue = new EditableValue<string>(other.columnNameValue);
                typeIDValue = new EditableValue<long>(other.typeIDValue);
                isPrimaryKeyValue = new EditableValue<bool>(other.isPrimaryKeyValue);
                isRequiredValue = new EditableValue<bool>(other.isRequiredValue);
                defaultValueValue = new EditableValue<string>(other.defaultValueValue);
                stringSizeValue = new EditableValue<int>(other.stringSizeValue);
                isMultilanguageValue = new EditableValue<bool>(other.isMultilanguageValue);
				// The empty lists made by this() are replaced here. That is why ListChanged
				// forwarding is attached again: the new list objects have no handlers. CopyFrom
				// builds each element through its copy constructor, so the copy holds different
				// MetadataTag and MetadataTranslation instances from the source. LinkTable and
				// Type are not copied and stay null.
				Tags = new DictionaryTable<MetadataTag>();
                Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            };
        }
    #endregion
        

    #region SerializationConstructor

		/// <summary>
		/// Rebuilds an instance from data written by GetObjectData. This constructor does not chain
		/// to this(), so the lists come from the stream and their ListChanged forwarding has to be
		/// attached here. GetValue throws SerializationException when a key such as "Tags" is
		/// missing, so the keys read here must stay in step with the keys written below.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        protected LinkProperty(SerializationInfo info, StreamingContext context)            
        {
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
			// Each holder reads its data through a StreamingContext whose additional object is
			// that field's index, 0 for ID through 11 for IsMultilanguage. GetObjectData passes
			// the same index for the same field. Keeping these index pairs identical on both sides
			// is what lets each holder find its own data again.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            linkTableIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            columnNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
            typeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
            isPrimaryKeyValue = new EditableValue<bool>(info, new StreamingContext(context.State, 7));
            isRequiredValue = new EditableValue<bool>(info, new StreamingContext(context.State, 8));
            defaultValueValue = new EditableValue<string>(info, new StreamingContext(context.State, 9));
            stringSizeValue = new EditableValue<int>(info, new StreamingContext(context.State, 10));
            isMultilanguageValue = new EditableValue<bool>(info, new StreamingContext(context.State, 11));
			// The lists and the two references are stored as whole objects under their property
			// names and cast back on the way in. Tags and CaptionTranslations must be present,
			// because a handler is attached to them immediately after the cast.
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            LinkTable = (LinkTable)info.GetValue("LinkTable", typeof(LinkTable));
            Type = (PropertyType)info.GetValue("Type", typeof(PropertyType));
        }
        
        /// <summary>
        /// Writes the two flags, then the twelve holders by index, then the two lists and the two
        /// references. The serialization constructor reads exactly these keys, so a new persisted
        /// field needs a matching entry in both places. The lazily built key-value stores are not
        /// written; a deserialized object creates them again on first use.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
            linkTableIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            columnNameValue.GetObjectData(info, new StreamingContext(context.State, 5));
            typeIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
            isPrimaryKeyValue.GetObjectData(info, new StreamingContext(context.State, 7));
            isRequiredValue.GetObjectData(info, new StreamingContext(context.State, 8));
            defaultValueValue.GetObjectData(info, new StreamingContext(context.State, 9));
            stringSizeValue.GetObjectData(info, new StreamingContext(context.State, 10));
            isMultilanguageValue.GetObjectData(info, new StreamingContext(context.State, 11));
            info.AddValue("Tags", Tags);
            info.AddValue("CaptionTranslations", CaptionTranslations);
            info.AddValue("LinkTable", LinkTable);
            info.AddValue("Type", Type);
        }

#endregion
        
	#region ICloneable

        /// <summary>
        /// Clone goes through the copy constructor and follows its rules. Values and list elements
        /// are copied into new instances, while the LinkTable and Type references and the Saved and
        /// Initialized flags are left at their defaults.
        /// </summary>
        object ICloneable.Clone()
        {
            return new LinkProperty(this);
        }

    #endregion
        
	#region IChangeTracking

        /// <summary>
        /// Returns every scalar holder and both lists to their last accepted state. When IsChanged
        /// is false, nothing runs and no event fires. Otherwise the event pair carries a null
        /// property name, which INotifyPropertyChanged treats as "all properties". One notification
        /// before the reset and one after it therefore cover every field.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges() 
        {
            if (IsChanged) {
                // PropertyChanging fires before any value moves, and PropertyChanged fires only
                // after all fourteen parts are reset. A listener reading the object during the
                // second event sees it fully restored.
                OnPropertyChanging(allPropertiesChangingArgs);
            	idValue.RejectChanges();
                nameValue.RejectChanges();
                captionValue.RejectChanges();
                devCommentsValue.RejectChanges();
                linkTableIDValue.RejectChanges();
                columnNameValue.RejectChanges();
                typeIDValue.RejectChanges();
                isPrimaryKeyValue.RejectChanges();
                isRequiredValue.RejectChanges();
                defaultValueValue.RejectChanges();
                stringSizeValue.RejectChanges();
                isMultilanguageValue.RejectChanges();
                // The lists are reset after the scalar values. Any ListChanged they raise is
                // forwarded as a per-list PropertyChanged between the two all-properties
                // notifications.
                Tags.RejectChanges();
                CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        
        /// <summary>
        /// Makes the current values the new baseline for all twelve holders and both lists, in the
        /// same order as RejectChanges. The same IsChanged guard and the same null-named event pair
        /// apply, so an object with nothing pending raises no events here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (IsChanged) {
                OnPropertyChanging(allPropertiesChangingArgs);
            	idValue.AcceptChanges();
                nameValue.AcceptChanges();
                captionValue.AcceptChanges();
                devCommentsValue.AcceptChanges();
                linkTableIDValue.AcceptChanges();
                columnNameValue.AcceptChanges();
                typeIDValue.AcceptChanges();
                isPrimaryKeyValue.AcceptChanges();
                isRequiredValue.AcceptChanges();
                defaultValueValue.AcceptChanges();
                stringSizeValue.AcceptChanges();
                isMultilanguageValue.AcceptChanges();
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
                // An OR over all fourteen parts: the result is true as soon as any holder or
                // either list reports a change, and false only when every one reports none. A
                // scalar setter call with an equal value never reaches the holder because of the
                // NotEqualsTo guard, so such a call cannot affect this result.
                return idValue.IsChanged || nameValue.IsChanged || captionValue.IsChanged || devCommentsValue.IsChanged || linkTableIDValue.IsChanged || columnNameValue.IsChanged || typeIDValue.IsChanged || isPrimaryKeyValue.IsChanged || isRequiredValue.IsChanged || defaultValueValue.IsChanged || stringSizeValue.IsChanged || isMultilanguageValue.IsChanged || Tags.IsChanged || CaptionTranslations.IsChanged;
            }
        }
     
    #endregion
        
        
    #region IEditableObject

        /// <summary>
        /// Forwards IEditableObject to the twelve scalar holders only. Tags and CaptionTranslations
        /// are not part of an edit session. No change events are raised by this method or by the
        /// two that follow.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            idValue.BeginEdit();
            nameValue.BeginEdit();
            captionValue.BeginEdit();
            devCommentsValue.BeginEdit();
            linkTableIDValue.BeginEdit();
            columnNameValue.BeginEdit();
            typeIDValue.BeginEdit();
            isPrimaryKeyValue.BeginEdit();
            isRequiredValue.BeginEdit();
            defaultValueValue.BeginEdit();
            stringSizeValue.BeginEdit();
            isMultilanguageValue.BeginEdit();
        }

        /// <summary>
        /// Each holder cancels on its own, in field order. No PropertyChanging or PropertyChanged
        /// event is raised here, so a view that needs the reverted values must re-read them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            nameValue.CancelEdit();
            captionValue.CancelEdit();
            devCommentsValue.CancelEdit();
            linkTableIDValue.CancelEdit();
            columnNameValue.CancelEdit();
            typeIDValue.CancelEdit();
            isPrimaryKeyValue.CancelEdit();
            isRequiredValue.CancelEdit();
            defaultValueValue.CancelEdit();
            stringSizeValue.CancelEdit();
            isMultilanguageValue.CancelEdit();
        }

        /// <summary>
        /// Completes the edit session on the twelve holders in field order. The lists are
        /// untouched, and no events fire.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            nameValue.EndEdit();
            captionValue.EndEdit();
            devCommentsValue.EndEdit();
            linkTableIDValue.EndEdit();
            columnNameValue.EndEdit();
            typeIDValue.EndEdit();
            isPrimaryKeyValue.EndEdit();
            isRequiredValue.EndEdit();
            defaultValueValue.EndEdit();
            stringSizeValue.EndEdit();
            isMultilanguageValue.EndEdit();
        }

    #endregion
            
#region Properties

         /// <summary>
        /// Property ID.
        /// </summary>
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_ID")]
        [Browsable(true)]
        public Int64 ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // The NotEqualsTo guard means that assigning the current value raises no events
                // and leaves the holder's change state alone. When the value does differ,
                // PropertyChanging fires before the store and PropertyChanged after it, both using
                // the cached static args for "ID". Every typed setter below follows this same
                // three-step pattern.
                if (idValue.NotEqualsTo(value)) {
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
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_Name")]
        [Browsable(true)]
        public string Name
        {
            get
            {
                return nameValue.Value;
            }
            set
            {
                // Name is the DefaultSearchProperty in the descriptors, and ValueDisplayFormat
                // refers to it, so ToString output follows this value.
                if (nameValue.NotEqualsTo(value)) {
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
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_Caption")]
        [Browsable(true)]
        public string Caption
        {
            get
            {
                return captionValue.Value;
            }
            set
            {
                // Caption is the only property whose descriptor is marked translatable. Its
                // translations are kept in CaptionTranslations, and this setter does not update
                // them.
                if (captionValue.NotEqualsTo(value)) {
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
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_DevComments")]
        [Browsable(true)]
        public string DevComments
        {
            get
            {
                return devCommentsValue.Value;
            }
            set
            {
                // The Column attribute allows null here. CreateDescriptor substitutes Caption only
                // when this value is null, not when it is an empty string.
                if (devCommentsValue.NotEqualsTo(value)) {
                    OnPropertyChanging(devCommentsPropertyChangingArgs);
                    devCommentsValue.Value = value;
                    OnPropertyChanged(devCommentsPropertyChangedArgs);
                }
            }
        }

		/// <summary>
        /// Dictionary this property belongs to.
        /// </summary>
        [Column(Name = "LINK_OBJ_ID", CanBeNull = false)]
		[LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_LinkTableID")]
		[Browsable(true)]
		public Int64 LinkTableID
		{
            get
            {
                return linkTableIDValue.Value;
            }
            set
            {
                // Changing LinkTableID does not change the LinkTable reference. The Association
                // attribute on LinkTable relates the two through LinkTableID and LinkTable.ID, and
                // it is up to the caller to keep them in agreement.
                if (linkTableIDValue.NotEqualsTo(value)) {
                    OnPropertyChanging(linkTableIDPropertyChangingArgs);
                    linkTableIDValue.Value = value;
                    OnPropertyChanged(linkTableIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Database column name.
        /// </summary>
        [Column(Name = "COLUMN_NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_ColumnName")]
        [Browsable(true)]
        public string ColumnName
        {
            get
            {
                return columnNameValue.Value;
            }
            set
            {
                if (columnNameValue.NotEqualsTo(value)) {
                    OnPropertyChanging(columnNamePropertyChangingArgs);
                    columnNameValue.Value = value;
                    OnPropertyChanged(columnNamePropertyChangedArgs);
                }
            }
        }

		/// <summary>
        /// Property type ID.
        /// </summary>
        [Column(Name = "TYPE_ID", CanBeNull = false)]
		[LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_TypeID")]
		[Browsable(true)]
		public Int64 TypeID
		{
            get
            {
                return typeIDValue.Value;
            }
            set
            {
                // TypeID is the key for the Type reference, which this setter does not update.
                // CreateDescriptor casts this value directly to PropertyTypes.
                if (typeIDValue.NotEqualsTo(value)) {
                    OnPropertyChanging(typeIDPropertyChangingArgs);
                    typeIDValue.Value = value;
                    OnPropertyChanged(typeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Is primary key.
        /// </summary>
        [Column(Name = "IS_PRIMARY_KEY", CanBeNull = false)]
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_IsPrimaryKey")]
        [Browsable(true)]
        public bool IsPrimaryKey
        {
            get
            {
                return isPrimaryKeyValue.Value;
            }
            set
            {
                if (isPrimaryKeyValue.NotEqualsTo(value)) {
                    OnPropertyChanging(isPrimaryKeyPropertyChangingArgs);
                    isPrimaryKeyValue.Value = value;
                    OnPropertyChanged(isPrimaryKeyPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Whether the property is required.
        /// </summary>
        [Column(Name = "IS_REQUIRED", CanBeNull = false)]
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_IsRequired")]
        [Browsable(true)]
        public bool IsRequired
        {
            get
            {
                return isRequiredValue.Value;
            }
            set
            {
                if (isRequiredValue.NotEqualsTo(value)) {
                    OnPropertyChanging(isRequiredPropertyChangingArgs);
                    isRequiredValue.Value = value;
                    OnPropertyChanged(isRequiredPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Default value for the property.
        /// </summary>
        [Column(Name = "DEFAULT_VALUE", CanBeNull = true)]
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_DefaultValue")]
        [Browsable(true)]
        public string DefaultValue
        {
            get
            {
                return defaultValueValue.Value;
            }
            set
            {
                // The default is stored as text whatever TypeID says, and the Column attribute
                // allows null. No parsing against the property's type happens here.
                if (defaultValueValue.NotEqualsTo(value)) {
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
		[LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_StringSize")]
		[Browsable(true)]
		public Int32 StringSize
		{
            get
            {
                return stringSizeValue.Value;
            }
            set
            {
                // The value is stored as given, with no range check in this setter. A new object
                // starts at 256 from the field initializer.
                if (stringSizeValue.NotEqualsTo(value)) {
                    OnPropertyChanging(stringSizePropertyChangingArgs);
                    stringSizeValue.Value = value;
                    OnPropertyChanged(stringSizePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Whether the property is localizable (for string properties only).
        /// </summary>
        [Column(Name = "IS_MULTILANGUAGE", CanBeNull = false)]
        [LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_IsMultilanguage")]
        [Browsable(true)]
        public bool IsMultilanguage
        {
            get
            {
                return isMultilanguageValue.Value;
            }
            set
            {
                if (isMultilanguageValue.NotEqualsTo(value)) {
                    OnPropertyChanging(isMultilanguagePropertyChangingArgs);
                    isMultilanguageValue.Value = value;
                    OnPropertyChanged(isMultilanguagePropertyChangedArgs);
                }
            }
        }

		/// <summary>
        /// Dictionary.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "LinkTableID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_LinkTable")]
		public LinkTable LinkTable
		{
			// A plain auto-property with no change tracking and no events. It is restored by
			// deserialization but not copied by the copy constructor. IsChanged, Equals and
			// GetHashCode all ignore it.
			get;
			set;
		}

		/// <summary>
        /// Property type.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "TypeID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(LinkProperty), "Ultima.Metadata.Classes.Resources", "LinkProperty_Type")]
		public PropertyType Type
		{
			// Like LinkTable, this reference is untracked, is left out of equality and hashing,
			// and is not synchronised with TypeID.
			get;
			set;
		}

		#region Lists

		/// <summary>
        /// Metadata tags.
        /// </summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags
		{
			// The setter is private, so only the constructors assign the list object. The
			// ListChanged handler attached there therefore stays in place for the object's
			// lifetime. Outside code replaces list contents through DictionaryLists, which copies
			// into this same list object.
			get;
			private set;
		}

		/// <summary>
        /// Caption translations.
        /// </summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations
		{
			get;
			private set;
		}

        #endregion
        #region Change trackers
        
        /// <summary>
        /// Each IsXChanged property reads one holder's change flag directly. IsPropertyChanged maps
        /// a name constant to one of these twelve properties.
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

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsNameChanged
        {
            get
            {
                return nameValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsCaptionChanged
        {
            get
            {
                return captionValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDevCommentsChanged
        {
            get
            {
                return devCommentsValue.IsChanged;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsLinkTableIDChanged
        {
            get
            {
                return linkTableIDValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsColumnNameChanged
        {
            get
            {
                return columnNameValue.IsChanged;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsTypeIDChanged
        {
            get
            {
                return typeIDValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIsPrimaryKeyChanged
        {
            get
            {
                return isPrimaryKeyValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIsRequiredChanged
        {
            get
            {
                return isRequiredValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDefaultValueChanged
        {
            get
            {
                return defaultValueValue.IsChanged;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsStringSizeChanged
        {
            get
            {
                return stringSizeValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIsMultilanguageChanged
        {
            get
            {
                return isMultilanguageValue.IsChanged;
            }
        }
#endregion
#endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached. The typed setters,
        /// the list forwarding and AcceptChanges/RejectChanges all use it.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null) {
                PropertyChanged(this, args);
            }
        }

        #endregion

        #region INotifyPropertyChanging
        /// <summary>
        /// The args are static and shared by every instance, because they carry nothing except the
        /// property name. Each setter passes its own pair, so the names raised always match the
        /// name constants.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");
        private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs("DevComments");
        private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs("DevComments");
        private static PropertyChangingEventArgs linkTableIDPropertyChangingArgs = new PropertyChangingEventArgs("LinkTableID");
        private static PropertyChangedEventArgs linkTableIDPropertyChangedArgs = new PropertyChangedEventArgs("LinkTableID");
        private static PropertyChangingEventArgs columnNamePropertyChangingArgs = new PropertyChangingEventArgs("ColumnName");
        private static PropertyChangedEventArgs columnNamePropertyChangedArgs = new PropertyChangedEventArgs("ColumnName");
        private static PropertyChangingEventArgs typeIDPropertyChangingArgs = new PropertyChangingEventArgs("TypeID");
        private static PropertyChangedEventArgs typeIDPropertyChangedArgs = new PropertyChangedEventArgs("TypeID");
        private static PropertyChangingEventArgs isPrimaryKeyPropertyChangingArgs = new PropertyChangingEventArgs("IsPrimaryKey");
        private static PropertyChangedEventArgs isPrimaryKeyPropertyChangedArgs = new PropertyChangedEventArgs("IsPrimaryKey");
        private static PropertyChangingEventArgs isRequiredPropertyChangingArgs = new PropertyChangingEventArgs("IsRequired");
        private static PropertyChangedEventArgs isRequiredPropertyChangedArgs = new PropertyChangedEventArgs("IsRequired");
        private static PropertyChangingEventArgs defaultValuePropertyChangingArgs = new PropertyChangingEventArgs("DefaultValue");
        private static PropertyChangedEventArgs defaultValuePropertyChangedArgs = new PropertyChangedEventArgs("DefaultValue");
        private static PropertyChangingEventArgs stringSizePropertyChangingArgs = new PropertyChangingEventArgs("StringSize");
        private static PropertyChangedEventArgs stringSizePropertyChangedArgs = new PropertyChangedEventArgs("StringSize");
        private static PropertyChangingEventArgs isMultilanguagePropertyChangingArgs = new PropertyChangingEventArgs("IsMultilanguage");
        private static PropertyChangedEventArgs isMultilanguagePropertyChangedArgs = new PropertyChangedEventArgs("IsMultilanguage");
		
		/// <summary>
		/// A null property name marks "all properties changed". Only AcceptChanges and
		/// RejectChanges use this pair.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises PropertyChanging only when a handler is attached. Every call site raises it
        /// before the matching PropertyChanged.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null) {
                PropertyChanging(this, args);
            }
        }
        #endregion

    #region IBusinessObject

        /// <summary>
        /// A plain flag with no events or change tracking, and it is not compared by Equals.
        /// Outside code reads and sets it, and serialization carries it under the key "S".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved { 
            get {return saved;} 
            set {saved = value;} 
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized 
        {
            // Backs IEntity.Initialized through the initialized field, which serialization stores
            // under the key "I".
            get {return initialized;} 
            set {initialized = value;} 
        }

    #endregion

    #region IDictionaryRecord Members

        /// <summary>
        /// Gets or sets a property value.
        /// </summary>
        /// <value>
        /// Property value.
        /// </value>
        public object this[String propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            // Reads go through GetPropertyValue and writes through SetPropertyValue. Writing by
            // name therefore skips the NotEqualsTo check and both change events that the typed
            // setters provide.
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Gets the property change state.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// The change state:
        /// true, if the property has been changed, otherwise - false.
        /// </returns>
        public bool IsPropertyChanged(String propertyName)
        {
            // Only the twelve scalar names are accepted. "Tags", "CaptionTranslations",
            // "LinkTable", "Type", any unknown name and null all fall through to default and throw
            // ArgumentOutOfRangeException.
            switch (propertyName) {
                case idPropertyName: return IsIDChanged;
                case namePropertyName: return IsNameChanged;
                case captionPropertyName: return IsCaptionChanged;
                case devCommentsPropertyName: return IsDevCommentsChanged;
                case linkTableIDPropertyName: return IsLinkTableIDChanged;
                case columnNamePropertyName: return IsColumnNameChanged;
                case typeIDPropertyName: return IsTypeIDChanged;
                case isPrimaryKeyPropertyName: return IsIsPrimaryKeyChanged;
                case isRequiredPropertyName: return IsIsRequiredChanged;
                case defaultValuePropertyName: return IsDefaultValueChanged;
                case stringSizePropertyName: return IsStringSizeChanged;
                case isMultilanguagePropertyName: return IsIsMultilanguageChanged;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        private object GetPropertyValue(String propertyName)
        {
            // Returns the holder's current value boxed as its declared type. For example,
            // StringSize comes back as a boxed int, while ID, LinkTableID and TypeID come back as
            // boxed longs. Unknown names throw.
            switch (propertyName) {
                case idPropertyName: return idValue.Value;
                case namePropertyName: return nameValue.Value;
                case captionPropertyName: return captionValue.Value;
                case devCommentsPropertyName: return devCommentsValue.Value;
                case linkTableIDPropertyName: return linkTableIDValue.Value;
                case columnNamePropertyName: return columnNameValue.Value;
                case typeIDPropertyName: return typeIDValue.Value;
                case isPrimaryKeyPropertyName: return isPrimaryKeyValue.Value;
                case isRequiredPropertyName: return isRequiredValue.Value;
                case defaultValuePropertyName: return defaultValueValue.Value;
                case stringSizePropertyName: return stringSizeValue.Value;
                case isMultilanguagePropertyName: return isMultilanguageValue.Value;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Assigns straight into the holder, without the NotEqualsTo guard and without raising
        /// events. Each cast unboxes, so the boxed type must match exactly: a boxed int 5 passed
        /// for "ID" throws InvalidCastException because it is not a long. Null passed for a long,
        /// int or bool property throws NullReferenceException, while null is accepted for the
        /// string properties.
        /// </summary>
        private void SetPropertyValue(String propertyName, object value)
        {
            switch (propertyName) {
				case idPropertyName: idValue.Value = (long)value; break;
                case namePropertyName: nameValue.Value = (string)value; break;
                case captionPropertyName: captionValue.Value = (string)value; break;
                case devCommentsPropertyName: devCommentsValue.Value = (string)value; break;
                case linkTableIDPropertyName: linkTableIDValue.Value = (long)value; break;
                case columnNamePropertyName: columnNameValue.Value = (string)value; break;
                case typeIDPropertyName: typeIDValue.Value = (long)value; break;
                case isPrimaryKeyPropertyName: isPrimaryKeyValue.Value = (bool)value; break;
                case isRequiredPropertyName: isRequiredValue.Value = (bool)value; break;
                case defaultValuePropertyName: defaultValueValue.Value = (string)value; break;
                case stringSizePropertyName: stringSizeValue.Value = (int)value; break;
                case isMultilanguagePropertyName: isMultilanguageValue.Value = (bool)value; break;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region IEquatable Members

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// Compares values of the properties and tables(lists).
        /// </summary>
        /// <param name="other">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(Object other)
        {
            // The as cast yields null both for a null argument and for any object that is not a
            // LinkProperty, and the typed overload answers false for both.
            return Equals(other as LinkProperty);
        }

        /// <summary>
        /// Determines whether the specified <see cref="LinkProperty" />, is equal to this instance.
        /// Compares values of the properties and tables(lists).
        /// </summary>
        /// <param name="other">The <see cref="LinkProperty" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="LinkProperty" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(LinkProperty other)
        {
            // Compares the twelve holders in field order and returns false at the first mismatch.
            // Each holder decides equality through its own Equals. Saved, Initialized, LinkTable
            // and Type are never compared.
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
            if (!other.linkTableIDValue.Equals(linkTableIDValue)) {
                return false;
            }
            if (!other.columnNameValue.Equals(columnNameValue)) {
                return false;
            }
            if (!other.typeIDValue.Equals(typeIDValue)) {
                return false;
            }
            if (!other.isPrimaryKeyValue.Equals(isPrimaryKeyValue)) {
                return false;
            }
            if (!other.isRequiredValue.Equals(isRequiredValue)) {
                return false;
            }
            if (!other.defaultValueValue.Equals(defaultValueValue)) {
                return false;
            }
            if (!other.stringSizeValue.Equals(stringSizeValue)) {
                return false;
            }
            if (!other.isMultilanguageValue.Equals(isMultilanguageValue)) {
                return false;
            }
            // The lists must be both null or both present. The counts are then compared as an
            // early exit. SequenceEqual matches elements pairwise in order using each element's
            // Equals. The same two tags stored in opposite order therefore make two objects
            // unequal.
            if ((other.Tags == null) != (Tags == null)) {
                return false;
            }
            if (other.Tags != null) {
                if (other.Tags.Count != Tags.Count) {
                    return false;
                }
                if (!other.Tags.SequenceEqual(Tags)) {
                    return false;
                }
            }
            if ((other.CaptionTranslations == null) != (CaptionTranslations == null)) {
                return false;
            }
            if (other.CaptionTranslations != null) {
                if (other.CaptionTranslations.Count != CaptionTranslations.Count) {
                    return false;
                }
                if (!other.CaptionTranslations.SequenceEqual(CaptionTranslations)) {
                    return false;
                }
            }
            return true;
        }

        #endregion
                
		public override Int32 GetHashCode()
		{
			// Combines a fixed seed with the hashes of the twelve holders using XOR, leaving the
			// lists out. Objects that Equals treats as equal have equal holders, so they hash
			// alike, provided EditableValue's own Equals and GetHashCode agree. Because the hash
			// follows mutable values, an instance changed while it is a key in a hash-based
			// collection will not be found there again.
			return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ captionValue.GetHashCode() ^ devCommentsValue.GetHashCode() ^ 
			linkTableIDValue.GetHashCode() ^ columnNameValue.GetHashCode() ^ typeIDValue.GetHashCode() ^ 
			isPrimaryKeyValue.GetHashCode() ^ isRequiredValue.GetHashCode() ^ defaultValueValue.GetHashCode() ^ 
			stringSizeValue.GetHashCode() ^ isMultilanguageValue.GetHashCode();
		}

        #region IStatic

        /// <summary>
        /// Gets the class descriptor of this instance.
        /// </summary>
        /// <value>The class descriptor.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

        /// <summary>
        /// Gets the class descriptor of this type.
        /// </summary>
        /// <value>The class descriptor.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            // Builds a new DictionaryDescriptor on every read, resolving captions through
            // ResourceHelper at that moment. Each caller therefore gets a separate instance with
            // captions from the resources current at the time of the call. It is exported to MEF
            // under the contract "AllDescriptors". The content must stay identical to case 143 of
            // GetDescriptorByID.
            get
            {
				// ID 143 matches the case label in GetDescriptorByID. MapObjectName repeats the
				// name in the class's Table attribute, while TableName names a different object,
				// KERNEL.LINK_PROPERTIES. DisplayFormat reuses ValueDisplayFormat, and
				// FilterProperties lists all twelve scalar names in field order.
				var result = new DictionaryDescriptor
                {
                	ID = 143,
                	Name = "LinkProperty",
                	Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty"),
                	Type = typeof(LinkProperty),
                	ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                	TableName = "KERNEL.LINK_PROPERTIES",
                	MapObjectName = "KERNEL.VLINK_PROPERTIES",
                	SequenceName = "KERNEL.OBJECTS_SEQ",
                	Comments = "Link table property.",
                	Guid = new Guid("3a9b6cb5-b562-f3b3-28e6-9ab566177147"),
                	DisplayFormat = ValueDisplayFormat,
                	IsCached = false,
                	IsSmall = false,
                	IsKernel = true,
                	TransparentTranslation = false,
                	NotificationEnabled = false,
                	DefaultSearchProperty = namePropertyName,
                	ParentProperty = String.Empty,
                	FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, linkTableIDPropertyName, columnNamePropertyName, typeIDPropertyName, isPrimaryKeyPropertyName, isRequiredPropertyName, defaultValuePropertyName, stringSizePropertyName, isMultilanguagePropertyName },
                	IconName = null,
                	LargeIconName = null,
                	Icon = null,
                	LargeIcon = null,
                	Properties = new List<DictionaryPropertyDescriptor>
                	{
                		new DictionaryPropertyDescriptor
                		{
                			// There is one entry per scalar property, in field order. Name uses
                			// the constants, so it matches the indexer's keys. ColumnName matches
                			// each property's Column attribute; for ID, the constant "ID" happens
                			// to equal the column name. Caption is the only property marked
                			// translatable, pairing with the CaptionTranslations list.
                			ID = 0,
                			Name = idPropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_ID"),
                			Type = PropertyTypes.Int64,
                			ColumnName = idPropertyName,
                			DefaultValue = String.Empty,
                			Comments = "Property ID.",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = namePropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Name"),
                			Type = PropertyTypes.String,
                			ColumnName = "NAME",
                			DefaultValue = String.Empty,
                			Comments = "Name.",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = captionPropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Caption"),
                			Type = PropertyTypes.String,
                			ColumnName = "CAPTION",
                			DefaultValue = String.Empty,
                			Comments = "Caption.",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = true
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = devCommentsPropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_DevComments"),
                			Type = PropertyTypes.String,
                			ColumnName = "DEV_COMMENT",
                			DefaultValue = String.Empty,
                			Comments = "Comments for developers.",
                			StringSize = 0,
                			IsRequired = false,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = linkTableIDPropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_LinkTableID"),
                			Type = PropertyTypes.Int64,
                			ColumnName = "LINK_OBJ_ID",
                			DefaultValue = "-1",
                			Comments = "Dictionary this property belongs to.",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = columnNamePropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_ColumnName"),
                			Type = PropertyTypes.String,
                			ColumnName = "COLUMN_NAME",
                			DefaultValue = String.Empty,
                			Comments = "Database column name.",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = typeIDPropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_TypeID"),
                			Type = PropertyTypes.Int64,
                			ColumnName = "TYPE_ID",
                			DefaultValue = "1",
                			Comments = "Property type ID.",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = isPrimaryKeyPropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_IsPrimaryKey"),
                			Type = PropertyTypes.Boolean,
                			ColumnName = "IS_PRIMARY_KEY",
                			DefaultValue = String.Empty,
                			Comments = "Is primary key.",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = isRequiredPropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_IsRequired"),
                			Type = PropertyTypes.Boolean,
                			ColumnName = "IS_REQUIRED",
                			DefaultValue = String.Empty,
                			Comments = "Whether the property is required.",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = defaultValuePropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_DefaultValue"),
                			Type = PropertyTypes.String,
                			ColumnName = "DEFAULT_VALUE",
                			DefaultValue = String.Empty,
                			Comments = "Default value for the property.",
                			StringSize = 0,
                			IsRequired = false,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = stringSizePropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_StringSize"),
                			Type = PropertyTypes.Int32,
                			ColumnName = "STRING_SIZE",
                			DefaultValue = "256",
                			Comments = "Max size (for string properties only).",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                		new DictionaryPropertyDescriptor
                		{
                			ID = 0,
                			Name = isMultilanguagePropertyName,
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_IsMultilanguage"),
                			Type = PropertyTypes.Boolean,
                			ColumnName = "IS_MULTILANGUAGE",
                			DefaultValue = String.Empty,
                			Comments = "Whether the property is localizable (for string properties only).",
                			StringSize = 0,
                			IsRequired = true,
                			IsTranslatable = false
                		},
                	},
                	References = new List<DictionaryReferenceDescriptor>
                	{
                		new DictionaryReferenceDescriptor
                		{
                			// Each reference names the local key property and supplies the
                			// target's descriptor through a lambda. The target's descriptor is
                			// therefore built only when GetClassDescriptor is invoked, not while
                			// this descriptor is being assembled.
                			ID = 0,
                			Name = "LinkTable",
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_LinkTable"),
                			Type = "LinkTable",
                			ThisKey = linkTableIDPropertyName,
                			Comments = "Dictionary.",
                			GetClassDescriptor = () => LinkTable.StaticClassDescriptor
                		},
                		new DictionaryReferenceDescriptor
                		{
                			ID = 0,
                			Name = "Type",
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Type"),
                			Type = "PropertyType",
                			ThisKey = typeIDPropertyName,
                			Comments = "Property type.",
                			GetClassDescriptor = () => PropertyType.StaticClassDescriptor
                		},
                	},
                	Lists = new List<DictionaryListDescriptor>
                	{
                		new DictionaryListDescriptor
                		{
                			// Both lists name RefObjectID as the key on the child side. This
                			// agrees with the Association attributes on Tags and
                			// CaptionTranslations, which join this object's ID to RefObjectID.
                			Name = "Tags",
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Tags"),
                			Type = "MetadataTag",
                			OtherKey = "RefObjectID",
                			Comments = "Metadata tags.",
                			GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                		},
                		new DictionaryListDescriptor
                		{
                			Name = "CaptionTranslations",
                			Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_CaptionTranslations"),
                			Type = "MetadataTranslation",
                			OtherKey = "RefObjectID",
                			Comments = "Caption translations.",
                			GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                		},
                	},
                	LookupProperties = new List<LookupPropertyDescriptor>
                	{
						new LookupPropertyDescriptor { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Lookup__ID"), Comments = null },
						new LookupPropertyDescriptor { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Lookup__Name"), Comments = null },
						new LookupPropertyDescriptor { ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Lookup__Caption"), Comments = null },
					},
				};

				return result;
            }
        }

		/// <summary>
		/// Exported to MEF under the contract "DescriptorLocator". For id 143 it builds a
		/// descriptor with the same content as StaticClassDescriptor, again freshly allocated with
		/// captions resolved at call time.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(Int64 id)
		{
			switch (id) {
				case 143:
					var result = new DictionaryDescriptor
					{
						ID = 143,
						Name = "LinkProperty",
						Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty"),
						Type = typeof(LinkProperty),
						ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
						TableName = "KERNEL.LINK_PROPERTIES",
						MapObjectName = "KERNEL.VLINK_PROPERTIES",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Link table property.",
						Guid = new Guid("3a9b6cb5-b562-f3b3-28e6-9ab566177147"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = namePropertyName,
						ParentProperty = String.Empty,
						FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, linkTableIDPropertyName, columnNamePropertyName, typeIDPropertyName, isPrimaryKeyPropertyName, isRequiredPropertyName, defaultValuePropertyName, stringSizePropertyName, isMultilanguagePropertyName },
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<DictionaryPropertyDescriptor>
						{
							new DictionaryPropertyDescriptor
							{
								// This property list duplicates the one in StaticClassDescriptor
								// entry for entry. A column change has to be made in both.
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_ID"),
								Type = PropertyTypes.Int64,
								ColumnName = idPropertyName,
								DefaultValue = String.Empty,
								Comments = "Property ID.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = namePropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Name"),
								Type = PropertyTypes.String,
								ColumnName = "NAME",
								DefaultValue = String.Empty,
								Comments = "Name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = captionPropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Caption"),
								Type = PropertyTypes.String,
								ColumnName = "CAPTION",
								DefaultValue = String.Empty,
								Comments = "Caption.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = true
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = devCommentsPropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_DevComments"),
								Type = PropertyTypes.String,
								ColumnName = "DEV_COMMENT",
								DefaultValue = String.Empty,
								Comments = "Comments for developers.",
								StringSize = 0,
								IsRequired = false,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = linkTableIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_LinkTableID"),
								Type = PropertyTypes.Int64,
								ColumnName = "LINK_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Dictionary this property belongs to.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = columnNamePropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_ColumnName"),
								Type = PropertyTypes.String,
								ColumnName = "COLUMN_NAME",
								DefaultValue = String.Empty,
								Comments = "Database column name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = typeIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_TypeID"),
								Type = PropertyTypes.Int64,
								ColumnName = "TYPE_ID",
								DefaultValue = "1",
								Comments = "Property type ID.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = isPrimaryKeyPropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_IsPrimaryKey"),
								Type = PropertyTypes.Boolean,
								ColumnName = "IS_PRIMARY_KEY",
								DefaultValue = String.Empty,
								Comments = "Is primary key.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = isRequiredPropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_IsRequired"),
								Type = PropertyTypes.Boolean,
								ColumnName = "IS_REQUIRED",
								DefaultValue = String.Empty,
								Comments = "Whether the property is required.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = defaultValuePropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_DefaultValue"),
								Type = PropertyTypes.String,
								ColumnName = "DEFAULT_VALUE",
								DefaultValue = String.Empty,
								Comments = "Default value for the property.",
								StringSize = 0,
								IsRequired = false,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = stringSizePropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_StringSize"),
								Type = PropertyTypes.Int32,
								ColumnName = "STRING_SIZE",
								DefaultValue = "256",
								Comments = "Max size (for string properties only).",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = isMultilanguagePropertyName,
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_IsMultilanguage"),
								Type = PropertyTypes.Boolean,
								ColumnName = "IS_MULTILANGUAGE",
								DefaultValue = String.Empty,
								Comments = "Whether the property is localizable (for string properties only).",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
						},
						References = new List<DictionaryReferenceDescriptor>
						{
							new DictionaryReferenceDescriptor
							{
								// The same two references as in StaticClassDescriptor, with the
								// lambdas deferring the lookup of the target descriptors.
								ID = 0,
								Name = "LinkTable",
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_LinkTable"),
								Type = "LinkTable",
								ThisKey = linkTableIDPropertyName,
								Comments = "Dictionary.",
								GetClassDescriptor = () => LinkTable.StaticClassDescriptor
							},
							new DictionaryReferenceDescriptor
							{
								ID = 0,
								Name = "Type",
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Type"),
								Type = "PropertyType",
								ThisKey = typeIDPropertyName,
								Comments = "Property type.",
								GetClassDescriptor = () => PropertyType.StaticClassDescriptor
							},
						},
						Lists = new List<DictionaryListDescriptor>
						{
							new DictionaryListDescriptor
							{
								// The same two list descriptors as in StaticClassDescriptor, both
								// keyed by RefObjectID.
								Name = "Tags",
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Tags"),
								Type = "MetadataTag",
								OtherKey = "RefObjectID",
								Comments = "Metadata tags.",
								GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
							},
							new DictionaryListDescriptor
							{
								Name = "CaptionTranslations",
								Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_CaptionTranslations"),
								Type = "MetadataTranslation",
								OtherKey = "RefObjectID",
								Comments = "Caption translations.",
								GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
							},
						},
						LookupProperties = new List<LookupPropertyDescriptor>
						{
							new LookupPropertyDescriptor { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Lookup__ID"), Comments = null },
							new LookupPropertyDescriptor { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Lookup__Name"), Comments = null },
							new LookupPropertyDescriptor { ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof(LinkProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkProperty_Lookup__Caption"), Comments = null },
						},
					};

					return result;
				// Any other id, including 0 or a negative value, yields null rather than an
				// exception.
				default: return null;
			}
		}

        #endregion

        /// <summary>
        /// Returns <see cref="ValueDisplayFormat"/> with values assigned to their
        /// property name in curly braces.
        /// </summary>
        /// <example>
        /// If <see cref="ValueDisplayFormat"/> is equal to "{Name}", then calling on the object
        /// with Name  property value "Object name" will return "Object name".
        /// </example>
        /// <returns>Formatted string representation of the current object.</returns>
        public override String ToString()
        {
            // Fills ValueDisplayFormat with values from this object through FormatWith. A
            // FormatException is written to Trace and turned into an explanatory string, so
            // ToString returns text in that case instead of throwing. Exceptions of other types
            // still propagate to the caller.
            try {
                return ValueDisplayFormat.FormatWith(this);
            } catch (FormatException e) {
                Trace.WriteLine(e.ToString());
                return "LinkProperty.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }

        #region IDictionaryRecord Members


        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get 
            {
                // The store is created on first access and cached in linkTableStore, with its
                // reads and writes wired to GetLinkTable and SetLinkTable.
                return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        /// <summary>
        /// No link table name is handled, so every name, null included, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            switch (linkTableName)
            {
                default: throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Like SetLinkTable, this method throws ArgumentOutOfRangeException for every name,
        /// because the switch has only a default branch.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {
                default: throw new ArgumentOutOfRangeException("linkTableName");
            }
        }
        /// <summary>
        /// Built lazily by the interface property above. Serialization does not store it, so a
        /// deserialized object creates it again on first use.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get 
            {
                // Created on first access and cached in dictionaryTableStore, with reads and
                // writes routed to GetDictionaryTable and SetDictionaryTable.
                return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                // Copies the incoming rows into the existing list instead of replacing the list
                // object, so the ListChanged forwarding attached in the constructors keeps
                // working. AcceptChanges afterwards makes the loaded rows the baseline, so they
                // are not reported as pending changes through IsChanged.
                case "Tags": 
                    Tags.CopyFrom(dictionaryTableRecords); 
                    Tags.AcceptChanges();
                    break;
                case "CaptionTranslations": 
                    CaptionTranslations.CopyFrom(dictionaryTableRecords); 
                    CaptionTranslations.AcceptChanges();
                    break;
                // Only "Tags" and "CaptionTranslations" are accepted; any other name, or null,
                // throws ArgumentOutOfRangeException.
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                // Returns the live list, not a copy. Edits made through it raise the forwarded
                // PropertyChanged and show up in IsChanged through the list's own flag.
                case "Tags": return Tags;
                case "CaptionTranslations": return CaptionTranslations;
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        /// <summary>
        /// Lazily created by DictionaryLists and not serialized, in the same way as linkTableStore.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        #endregion


        public LinkTablePropertyDescriptor CreateDescriptor()
        {
            // TypeID is cast directly to PropertyTypes. The default TypeID of 1 therefore becomes
            // the enum member whose numeric value is 1. A C# enum cast does not check range, so an
            // unknown id passes through as an unnamed value.
            var type = (PropertyTypes)TypeID;

            // Copies the identity, naming, key and requirement fields into a new descriptor.
            // StringSize, IsMultilanguage and LinkTableID are not carried over. Comments falls
            // back to Caption only when DevComments is null, so an empty DevComments string is
            // kept as it is.
            return new LinkTablePropertyDescriptor
            {
            	ID = this.ID,
            	Name = this.Name,
            	Caption = this.Caption,
            	Comments = this.DevComments ?? this.Caption, // Comment is mandatory property
            	ColumnName = this.ColumnName,
				DefaultValue = this.DefaultValue,        
            	IsPrimaryKey = this.IsPrimaryKey,
            	IsRequired = this.IsRequired,
            	Type = type,                                         
            };
        }
    }
}
