/*
 * Defines a data-bound record for one document subtype row, mapped by LINQ to SQL attributes to
 * the KERNEL.VDOC_SUBTYPES view, with six scalar columns, a DocumentType reference and three child
 * tables. Each scalar lives in an EditableValue, and the setters, the name-keyed indexer,
 * IsChanged and the accept, reject and edit methods all work through those six fields, while the
 * child tables track their own changes. Setters and the tables' ListChanged handlers feed
 * PropertyChanging and PropertyChanged, and every constructor wires those handlers onto the tables
 * it ends up holding. Two static builders produce the same class descriptor for the metadata
 * system, one by type and one by numeric ID. The record also exposes its child tables by name
 * through IDictionaryRecord.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Data.Linq.SqlClient;
using System.Runtime.Serialization;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel.Composition;
using Ultima;
using Ultima.EditableObjects;
using Ultima.Localization;
		
namespace Ultima.Metadata
{
	#region DocumentSubtype
	/// <summary>
	/// Document subtypes.
	/// </summary>
	[Serializable()]
	[LocalizedDisplayName(typeof(DocumentSubtype), "Ultima.Metadata.Classes.Resources", "DocumentSubtype")]
	[Table(Name="KERNEL.VDOC_SUBTYPES")]
	public class DocumentSubtype : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentSubtype>
	{
		/// <summary>
		/// Property name keys shared by the cached event arguments, the name-based switches in
		/// IsPropertyChanged, GetPropertyValue and SetPropertyValue, and both class descriptors;
		/// each must equal the C# property name it stands for, since listeners and indexer callers
		/// match on that text.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string captionPropertyName = "Caption";
		private const string devCommentsPropertyName = "DevComments";
		private const string documentTypeIDPropertyName = "DocumentTypeID";
		private const string isInitialPropertyName = "IsInitial";
		/// <summary>
		/// Display format.
		/// </summary>
		public const string ValueDisplayFormat = "{Caption}";
		
		/// <summary>
		/// Identity.
		/// </summary>
		private EditableValue<long> idValue;

		/// <summary>
		/// System name.
		/// </summary>
		private EditableValue<string> nameValue;

		/// <summary>
		/// Caption.
		/// </summary>
		private EditableValue<string> captionValue;

		/// <summary>
		/// Comments for developers.
		/// </summary>
		private EditableValue<string> devCommentsValue;

		/// <summary>
		/// Document type identity.
		/// </summary>
		private EditableValue<long> documentTypeIDValue;

		/// <summary>
		/// Whether subtype is initial.
		/// </summary>
		private EditableValue<bool> isInitialValue;

		/// <summary>
		/// Record saved flag.
		/// </summary>
		private bool saved;

		/// <summary>
		/// Initialization flag.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// Event argument objects are built once per property and reused on every change, so
		/// raising PropertyChanging and PropertyChanged from a setter allocates nothing.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
		private static PropertyChangingEventArgs documentTypeIDPropertyChangingArgs = new PropertyChangingEventArgs(documentTypeIDPropertyName);
		private static PropertyChangedEventArgs documentTypeIDPropertyChangedArgs = new PropertyChangedEventArgs(documentTypeIDPropertyName);
		private static PropertyChangingEventArgs isInitialPropertyChangingArgs = new PropertyChangingEventArgs(isInitialPropertyName);
		private static PropertyChangedEventArgs isInitialPropertyChangedArgs = new PropertyChangedEventArgs(isInitialPropertyName);
		/// <summary>
		/// A null property name tells listeners that every property may have changed; RejectChanges
		/// and AcceptChanges raise this pair once after touching all fields, instead of one event
		/// per field.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		/// <summary>
		/// Identity.
		/// </summary>
		[LocalizedDisplayName(typeof(DocumentSubtype), "Ultima.Metadata.Classes.Resources", "DocumentSubtype_ID")]
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)]
		public long ID {
			get {
				return idValue.Value;
			}
			set {
				// Only a real change raises events: PropertyChanging fires before the new value is
				// stored, so listeners can still read the old one, and PropertyChanged fires
				// after. Assigning the current value does nothing and raises nothing.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// System name.
		/// </summary>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DocumentSubtype), "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Name")]
		[Column(Name="NAME", CanBeNull=false)]
		public string Name {
			get {
				return nameValue.Value;
			}
			set {
				// Same pattern as ID: a value that NotEqualsTo reports as equal leaves the field
				// untouched and raises no events.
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
		[Browsable(true)]
		[Column(Name="CAPTION", CanBeNull=false)]
		[LocalizedDisplayName(typeof(DocumentSubtype), "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Caption")]
		public string Caption {
			get {
				return captionValue.Value;
			}
			set {
				// Caption follows the same compare, notify, store, notify order; in the
				// descriptors it is the only column marked translatable, next to the list named
				// CaptionTranslations.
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
		[LocalizedDisplayName(typeof(DocumentSubtype), "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DevComments")]
		[Column(Name="DEV_COMMENT", CanBeNull=true)]
		[Browsable(true)]
		public string DevComments {
			get {
				return devCommentsValue.Value;
			}
			set {
				// DEV_COMMENT is the only text column the Column attribute allows to be null
				// (CanBeNull=true); null passes through NotEqualsTo like any other value.
				if (devCommentsValue.NotEqualsTo(value))
				{
					OnPropertyChanging(devCommentsPropertyChangingArgs);
					devCommentsValue.Value = value;
					OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Document type identity.
		/// </summary>
		[Browsable(true)]
		[Column(Name="DOC_TYPE_OBJ_ID", CanBeNull=false)]
		[LocalizedDisplayName(typeof(DocumentSubtype), "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DocumentTypeID")]
		public long DocumentTypeID {
			get {
				return documentTypeIDValue.Value;
			}
			set {
				// The setter leaves the DocumentType field unchanged, so after a new ID is
				// assigned the reference can disagree with this key until it is reassigned.
				if (documentTypeIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(documentTypeIDPropertyChangingArgs);
					documentTypeIDValue.Value = value;
					OnPropertyChanged(documentTypeIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Whether subtype is initial.
		/// </summary>
		[Column(Name="IS_INITIAL", CanBeNull=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DocumentSubtype), "Ultima.Metadata.Classes.Resources", "DocumentSubtype_IsInitial")]
		public bool IsInitial {
			get {
				return isInitialValue.Value;
			}
			set {
				// IS_INITIAL allows NULL in its column, yet the property is a plain bool, so the
				// value held here is only ever true or false.
				if (isInitialValue.NotEqualsTo(value))
				{
					OnPropertyChanging(isInitialPropertyChangingArgs);
					isInitialValue.Value = value;
					OnPropertyChanged(isInitialPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Backing field for the referenced document type; it has no change tracking and takes no
		/// part in Equals, GetHashCode, IsChanged or the copy constructor, but serialization writes
		/// and reads it.
		/// </summary>
		private DocumentType document_type;
		/// <summary>
		/// Document type.
		/// </summary>
		[LocalizedDisplayName(typeof(DocumentSubtype), "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DocumentType")]
		[Association(IsForeignKey=true, ThisKey="DocumentTypeID", OtherKey="ID")]
		public DocumentType DocumentType {
			// Plain get and set: assigning a DocumentType raises no PropertyChanged and sets no
			// change flag.
			get => document_type;
			set => document_type = value;
		}
		
		/// <summary>
		/// Child rows whose DocumentSubtypeID matches this record's ID, per the Association. The
		/// private setter means only the constructors swap the table instance; other code changes
		/// its contents.
		/// </summary>
		private DictionaryTable<DocumentSubtypeTransactionScript> transactionScripts;
		[Association(IsForeignKey=true, ThisKey="ID", OtherKey="DocumentSubtypeID")]
		public DictionaryTable<DocumentSubtypeTransactionScript> TransactionScripts {
			get => transactionScripts;
			private set => transactionScripts = value;
		}
		
		/// <summary>
		/// Tags and CaptionTranslations both join on RefObjectID against this record's ID, so they
		/// relate to it through the same kind of key.
		/// </summary>
		private DictionaryTable<MetadataTag> tags;
		[Association(IsForeignKey=true, ThisKey="ID", OtherKey="RefObjectID")]
		public DictionaryTable<MetadataTag> Tags {
			get => tags;
			private set => tags = value;
		}
		
		private DictionaryTable<MetadataTranslation> captionTranslations;
		[Association(IsForeignKey=true, ThisKey="ID", OtherKey="RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations {
			get => captionTranslations;
			private set => captionTranslations = value;
		}

		/// <summary>
		/// Returns true if ID was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged {
			// Per-column change flags read straight from each EditableValue; IsPropertyChanged
			// dispatches to these by name.
			get {
				return idValue.IsChanged;
			}
		}

		/// <summary>
		/// Returns true if Name was changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged {
			get {
				return nameValue.IsChanged;
			}
		}

		/// <summary>
		/// Returns true if Caption was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsCaptionChanged {
			get {
				return captionValue.IsChanged;
			}
		}

		/// <summary>
		/// Returns true if DevComments was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDevCommentsChanged {
			get {
				return devCommentsValue.IsChanged;
			}
		}

		/// <summary>
		/// Returns true if DocumentTypeID was changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDocumentTypeIDChanged {
			get {
				return documentTypeIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Returns true if IsInitial was changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIsInitialChanged {
			get {
				return isInitialValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public DocumentSubtype()
			: base()
		{
			// Only DocumentTypeID gets an explicit starting value here, -1, which matches the "-1"
			// DefaultValue given for it in both descriptors.
			documentTypeIDValue = new EditableValue<long>(-1L);
			// Each child table starts empty and its ListChanged is forwarded as PropertyChanged
			// named after the collection, so a view bound to this record sees any add, remove or
			// edit inside a table as a change of that property.
			TransactionScripts = new DictionaryTable<DocumentSubtypeTransactionScript>();
			TransactionScripts.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("TransactionScripts"));
			Tags = new DictionaryTable<MetadataTag>();
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="other">Source object.</param>
		public DocumentSubtype(DocumentSubtype other)
			: this()
		{
			// With a null source the copy stays as the default constructor left it. Otherwise
			// every EditableValue is copied, and each child table is rebuilt through its row
			// type's copy constructor, so the clone holds new row objects rather than the
			// source's.
			if (other != null) {
				idValue = new EditableValue<long>(other.idValue);
				nameValue = new EditableValue<string>(other.nameValue);
				captionValue = new EditableValue<string>(other.captionValue);
				devCommentsValue = new EditableValue<string>(other.devCommentsValue);
				documentTypeIDValue = new EditableValue<long>(other.documentTypeIDValue);
				isInitialValue = new EditableValue<bool>(other.isInitialValue);
				// The tables created by this() are replaced here, so ListChanged forwarding is
				// attached again to the new ones. The saved and initialized flags and the
				// DocumentType reference keep their default values in the copy.
				TransactionScripts = new DictionaryTable<DocumentSubtypeTransactionScript>();
				TransactionScripts.CopyFrom(other.TransactionScripts, x => new DocumentSubtypeTransactionScript(x));
				TransactionScripts.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("TransactionScripts"));
				Tags = new DictionaryTable<MetadataTag>();
				Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
				CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
				CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			}
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocumentSubtype(SerializationInfo info, StreamingContext context)
		{
			// Reads exactly what GetObjectData writes: the two flags under keys "S" and "I", then
			// each EditableValue from the shared SerializationInfo with a StreamingContext whose
			// additional context is a slot number from 0 to 5. The slot numbers pair each field
			// with its writer call, so reader and writer must keep the same numbering.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			documentTypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
			isInitialValue = new EditableValue<bool>(info, new StreamingContext(context.State, 5));
			// This constructor does not run the default one, so the deserialized tables get their
			// ListChanged forwarding attached here; this record's own event subscribers are not
			// restored, since GetObjectData never stores them.
			TransactionScripts = (DictionaryTable<DocumentSubtypeTransactionScript>)info.GetValue("TransactionScripts", typeof(DictionaryTable<DocumentSubtypeTransactionScript>));
			TransactionScripts.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("TransactionScripts"));
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			document_type = (DocumentType)info.GetValue("DocumentType", typeof(DocumentType));
		}

		/// <summary>
		/// Sets the serialization data.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Keys and slot numbers mirror the serialization constructor; a new column needs a
			// matching write here and read there, under a new slot.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
			documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			isInitialValue.GetObjectData(info, new StreamingContext(context.State, 5));
			// Child tables and DocumentType are stored as whole objects, so their types must
			// themselves be serializable for this call to succeed.
			info.AddValue("TransactionScripts", TransactionScripts);
			info.AddValue("Tags", Tags);
			info.AddValue("CaptionTranslations", CaptionTranslations);
			info.AddValue("DocumentType", DocumentType);				
		}

		/// <summary>
		/// Clones the object.
		/// </summary>
		/// <returns>Cloned object.</returns>
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so a clone carries exactly what that
			// constructor copies.
			return new DocumentSubtype(this);
		}

		/// <summary>
		/// Rejects changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Does nothing and raises no events when nothing is changed. Otherwise every column
			// and child table is rejected between one all-properties PropertyChanging and one
			// PropertyChanged.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				devCommentsValue.RejectChanges();
				documentTypeIDValue.RejectChanges();
				isInitialValue.RejectChanges();
				TransactionScripts.RejectChanges();
				Tags.RejectChanges();
				CaptionTranslations.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accepts changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirror of RejectChanges: when anything is changed, each column and table accepts its
			// current state, bracketed by the same all-properties events.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				documentTypeIDValue.AcceptChanges();
				isInitialValue.AcceptChanges();
				TransactionScripts.AcceptChanges();
				Tags.AcceptChanges();
				CaptionTranslations.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Returns true if any property was changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged { 
			// True when any of the six columns or any of the three child tables reports a change;
			// the || chain stops at the first that does.
			get { 
				return
					idValue.IsChanged ||
					nameValue.IsChanged ||
					captionValue.IsChanged ||
					devCommentsValue.IsChanged ||
					documentTypeIDValue.IsChanged ||
					isInitialValue.IsChanged ||
					TransactionScripts.IsChanged ||
					Tags.IsChanged ||
					CaptionTranslations.IsChanged;
			}
		}

		/// <summary>
		/// Begin edit operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Edit cycles cover only the six columns; the child tables and DocumentType take no
			// part in BeginEdit, CancelEdit or EndEdit.
			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			devCommentsValue.BeginEdit();
			documentTypeIDValue.BeginEdit();
			isInitialValue.BeginEdit();
		}

		/// <summary>
		/// Cancel edit operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Calls go straight to the EditableValue objects, bypassing the property setters, so
			// this method raises no PropertyChanging or PropertyChanged for any values it puts
			// back.
			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			devCommentsValue.CancelEdit();
			documentTypeIDValue.CancelEdit();
			isInitialValue.CancelEdit();
		}

		/// <summary>
		/// End edit operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// EndEdit likewise only forwards to the six columns and raises no events.
			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			devCommentsValue.EndEdit();
			documentTypeIDValue.EndEdit();
			isInitialValue.EndEdit();
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Occurs when a property has been changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged event.
		/// </summary>
		/// <param name="args">Event parameters.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// With no subscribers the event field is null, so the check avoids a
			// NullReferenceException; handlers run synchronously on the caller's thread.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}

		/// <summary>
		/// Occurs when a property is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raises PropertyChanging event.
		/// </summary>
		/// <param name="args">Event parameters.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// Same null check as OnPropertyChanged; setters call this before storing the new
			// value.
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}
		#endregion

		/// <summary>
		/// Record saved flag.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved {
			get {
				return saved; 
			}
			set {
				// Plain flag with no change tracking or events; it is serialized under "S",
				// ignored by Equals, and not carried over by the copy constructor.
				saved = value;
			}
		}

		/// <summary>
		/// Initialization flag.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized {
			// Explicit IEntity member, so it is reachable only through that interface; serialized
			// under "I".
			get {
				return initialized; 
			}
			set {
				initialized = value;
			}
		}

		/// <summary>
		/// Returns or sets property value by property name.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>Property value.</returns>
		public object this[string propertyName] {
			// Name-based access for generic code: this["Caption"] returns the Caption value, and
			// any name other than the six constants, child table names included, throws
			// ArgumentOutOfRangeException.
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Returns true if a proprty value has changed.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		public bool IsPropertyChanged(string propertyName)
		{
			// Matching is exact and case-sensitive on the constant names; "Name" returns
			// IsNameChanged, while "name" throws rather than returning false.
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
				case isInitialPropertyName:
					return IsIsInitialChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Returns property value by property name.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>Property value.</returns>
		private object GetPropertyValue(string propertyName)
		{
			// Returns the stored value boxed and unconverted: the ID, DocumentTypeID and IsInitial
			// columns come back as a boxed long or bool.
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
				case isInitialPropertyName:
					return isInitialValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Sets property value by property name.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <param name="value">Value to set.</param>
		private void SetPropertyValue(string propertyName, object value)
		{
			// Writes straight into the EditableValue, skipping the NotEqualsTo check and the
			// events the property setters raise, so bound views get no notice of changes made
			// through the indexer. The casts unbox: for ID a boxed int 5 throws
			// InvalidCastException, only a boxed 5L works, and null for a long or bool column
			// throws NullReferenceException.
			switch (propertyName)
			{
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
				case isInitialPropertyName:
					isInitialValue.Value = (bool)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Compare objects.
		/// </summary>
		/// <param name="other">Object to compare to.</param>
		/// <returns>True if objects are equal.</returns>
		public override bool Equals(object other)
		{
			// Anything that is not a DocumentSubtype, or null, becomes null through as, and the
			// typed overload then returns false.
			return Equals(other as DocumentSubtype);
		}

		/// <summary>
		/// Compares objects.
		/// </summary>
		/// <param name="other">Object to compare to.</param>
		/// <returns>True if objects are equal.</returns>
		public bool Equals(DocumentSubtype other)
		{
			// Compares the six columns through EditableValue.Equals, then each child table: both
			// null or both present, same Count, and the same rows in the same order by element
			// Equals. DocumentType, Saved and Initialized play no part in the result.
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
			if (!other.isInitialValue.Equals(isInitialValue))
			{
				return false;
			}
			// A table that is null on one side only makes the records unequal; past this check, a
			// non-null table on the other record means this one is non-null too.
			if ((other.TransactionScripts == null) != (TransactionScripts == null))
			{
				return false;
			}
			if (other.TransactionScripts != null)
			{
				// The Count test is a cheap early exit before SequenceEqual walks the rows pair by
				// pair.
				if (other.TransactionScripts.Count != TransactionScripts.Count)
				{
					return false;
				}
				if (!other.TransactionScripts.SequenceEqual(TransactionScripts))
				{
					return false;
				}
			}
			if ((other.Tags == null) != (Tags == null))
			{
				return false;
			}
			if (other.Tags != null)
			{
				if (other.Tags.Count != Tags.Count)
				{
					return false;
				}
				if (!other.Tags.SequenceEqual(Tags))
				{
					return false;
				}
			}
			if ((other.CaptionTranslations == null) != (CaptionTranslations == null))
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
		/// Calculates the hash code.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			// Combines only the six column hashes by XOR with a fixed seed. The child tables are
			// left out, and equal records still get equal hashes because Equals requires equal
			// columns. Editing any column changes the hash, so a record must not be edited while
			// it is a dictionary key or held in a hash set.
			return 
			19088743 ^
			idValue.GetHashCode() ^
				nameValue.GetHashCode() ^
				captionValue.GetHashCode() ^
				devCommentsValue.GetHashCode() ^
				documentTypeIDValue.GetHashCode() ^
				isInitialValue.GetHashCode();
		}
		
		/// <summary>
		/// Retrieves class descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor {
			// Instance access to the same descriptor as the static property; each read builds a
			// fresh descriptor object.
			get {
				return StaticClassDescriptor;
			}
		}


		/// <summary>
		/// Retrieves class descriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor {
			// Builds this class's metadata descriptor on every call and exports it under the
			// "AllDescriptors" contract. TableName names KERNEL.DOC_SUBTYPES, while MapObjectName
			// matches the view in the Table attribute. It lists the six columns with their
			// database names and required flags, the DocumentType reference keyed by
			// DocumentTypeID, the three child lists, and the lookup fields.
			get {
				Ultima.ClassDescriptors.DictionaryDescriptor kernel = new Ultima.ClassDescriptors.DictionaryDescriptor()
				{
					ID = 130L,
					Name = "DocumentSubtype",
					Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype"),
					Type = typeof(Ultima.Metadata.DocumentSubtype),
					ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
					TableName = "KERNEL.DOC_SUBTYPES",
					MapObjectName = "KERNEL.VDOC_SUBTYPES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = @"Document subtypes.",
					Guid = new System.Guid("e852af3d-0ff2-5b74-e1ae-06420a3ff47e"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = true,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = namePropertyName,
					ParentProperty = "",
					FilterProperties = new List<string>() { idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, documentTypeIDPropertyName, isInitialPropertyName },
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>() 
					{
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						// Each entry's Name reuses the property name constants, so the descriptor
						// follows any change made through those constants.
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_ID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Long,
						ColumnName = "ID",
						DefaultValue = @"",
						Comments = @"Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Name"),
						Type = Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = @"",
						Comments = @"System name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = captionPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Caption"),
						Type = Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "CAPTION",
						DefaultValue = @"",
						Comments = @"Caption.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = true
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = devCommentsPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DevComments"),
						Type = Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "DEV_COMMENT",
						DefaultValue = @"",
						Comments = @"Comments for developers.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = documentTypeIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DocumentTypeID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Long,
						ColumnName = "DOC_TYPE_OBJ_ID",
						DefaultValue = @"-1",
						Comments = @"Document type identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = isInitialPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_IsInitial"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Boolean,
						ColumnName = "IS_INITIAL",
						DefaultValue = "",
						Comments = @"Whether subtype is initial.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					},
					References = new List<Ultima.ClassDescriptors.DictionaryReferenceDescriptor>() 
					{
					new Ultima.ClassDescriptors.DictionaryReferenceDescriptor()
					{
						// GetClassDescriptor is a delegate rather than a stored descriptor, so the
						// referenced class's descriptor is built only when it is asked for.
						ID = 0,
						Name = "DocumentType",
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DocumentType"),
						Type = "DocumentType",
						ThisKey = documentTypeIDPropertyName,
						Comments = @"Document type.",
						GetClassDescriptor = delegate () { return Ultima.Metadata.DocumentType.StaticClassDescriptor; }
					},
					},
					Lists = new List<Ultima.ClassDescriptors.DictionaryListDescriptor>() 
					{
					new Ultima.ClassDescriptors.DictionaryListDescriptor()
					{
						// These OtherKey values agree with the Association attributes on the
						// matching properties: DocumentSubtypeID for transaction scripts,
						// RefObjectID for tags and caption translations.
						Name = "TransactionScripts",
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_TransactionScripts"),
						Type = "DocumentSubtypeTransactionScript",
						OtherKey = "DocumentSubtypeID",
						Comments = @"Transaction scripts.",
						GetClassDescriptor = delegate () { return DocumentSubtypeTransactionScript.StaticClassDescriptor; }
					},
					new Ultima.ClassDescriptors.DictionaryListDescriptor()
					{
						Name = "Tags",
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Tags"),
						Type = "MetadataTag",
						OtherKey = "RefObjectID",
						Comments = @"Metadata tags.",
						GetClassDescriptor = delegate () { return MetadataTag.StaticClassDescriptor; }
					},
					new Ultima.ClassDescriptors.DictionaryListDescriptor()
					{
						Name = "CaptionTranslations",
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_CaptionTranslations"),
						Type = "MetadataTranslation",
						OtherKey = "RefObjectID",
						Comments = @"Caption translations.",
						GetClassDescriptor = delegate () { return MetadataTranslation.StaticClassDescriptor; }
					},
					},
					 LookupProperties = new List<Ultima.ClassDescriptors.LookupPropertyDescriptor>()
					{
					new Ultima.ClassDescriptors.LookupPropertyDescriptor()
					{
						// Lookup fields are ID and Caption, while DisplayFormat shows only
						// {Caption} and DefaultSearchProperty is Name.
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Lookup__ID"),
						Comments = null,
					},
					new Ultima.ClassDescriptors.LookupPropertyDescriptor()
					{
						ID = 0,
						Name = captionPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Lookup__Caption"),
						Comments = null,
					},
					}
				};
				return kernel;
			}
		}
		/// <summary>
		/// Exported under the "DescriptorLocator" contract as a lookup from numeric class ID to
		/// descriptor; only 130 is recognized here.
		/// </summary>
		[Export("DescriptorLocator")]
		static Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 130L:
				{
					// Builds a descriptor with the same content as StaticClassDescriptor, so an
					// edit to one builder needs the same edit to the other for lookups by type and
					// by ID to agree.
					Ultima.ClassDescriptors.DictionaryDescriptor kernel = new Ultima.ClassDescriptors.DictionaryDescriptor()
					{
						ID = 130L,
						Name = "DocumentSubtype",
						Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype"),
						Type = typeof(Ultima.Metadata.DocumentSubtype),
						ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
						TableName = "KERNEL.DOC_SUBTYPES",
						MapObjectName = "KERNEL.VDOC_SUBTYPES",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = @"Document subtypes.",
						Guid = new System.Guid("e852af3d-0ff2-5b74-e1ae-06420a3ff47e"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = true,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = namePropertyName,
						ParentProperty = "",
						FilterProperties = new List<string>() { idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, documentTypeIDPropertyName, isInitialPropertyName },
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>() 
						{
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_ID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Long,
							ColumnName = "ID",
							DefaultValue = @"",
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = namePropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Name"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = @"",
							Comments = @"System name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Caption"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = @"",
							Comments = @"Caption.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = true
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = devCommentsPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DevComments"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = @"",
							Comments = @"Comments for developers.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = documentTypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DocumentTypeID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Long,
							ColumnName = "DOC_TYPE_OBJ_ID",
							DefaultValue = @"-1",
							Comments = @"Document type identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = isInitialPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_IsInitial"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Boolean,
							ColumnName = "IS_INITIAL",
							DefaultValue = "",
							Comments = @"Whether subtype is initial.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						},
						References = new List<Ultima.ClassDescriptors.DictionaryReferenceDescriptor>() 
						{
						new Ultima.ClassDescriptors.DictionaryReferenceDescriptor()
						{
							ID = 0,
							Name = "DocumentType",
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_DocumentType"),
							Type = "DocumentType",
							ThisKey = documentTypeIDPropertyName,
							Comments = @"Document type.",
							GetClassDescriptor = delegate () { return Ultima.Metadata.DocumentType.StaticClassDescriptor; }
						},
						},
						Lists = new List<Ultima.ClassDescriptors.DictionaryListDescriptor>() 
						{
						new Ultima.ClassDescriptors.DictionaryListDescriptor()
						{
							// Child list entries match those in StaticClassDescriptor one for one,
							// including their OtherKey columns.
							Name = "TransactionScripts",
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_TransactionScripts"),
							Type = "DocumentSubtypeTransactionScript",
							OtherKey = "DocumentSubtypeID",
							Comments = @"Transaction scripts.",
							GetClassDescriptor = delegate () { return DocumentSubtypeTransactionScript.StaticClassDescriptor; }
						},
						new Ultima.ClassDescriptors.DictionaryListDescriptor()
						{
							Name = "Tags",
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = @"Metadata tags.",
							GetClassDescriptor = delegate () { return MetadataTag.StaticClassDescriptor; }
						},
						new Ultima.ClassDescriptors.DictionaryListDescriptor()
						{
							Name = "CaptionTranslations",
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = @"Caption translations.",
							GetClassDescriptor = delegate () { return MetadataTranslation.StaticClassDescriptor; }
						},
						},
						 LookupProperties = new List<Ultima.ClassDescriptors.LookupPropertyDescriptor>()
						{
						new Ultima.ClassDescriptors.LookupPropertyDescriptor()
						{
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Lookup__ID"),
							Comments = null,
						},
						new Ultima.ClassDescriptors.LookupPropertyDescriptor()
						{
							ID = 0,
							Name = captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtype_Lookup__Caption"),
							Comments = null,
						},
						}
					};
					// A new descriptor object is returned on every call, as with the static
					// property.
					return kernel;
				}
			}
			// Any ID other than 130 falls out of the switch to null, so callers of the locator
			// must handle null.
			return null;
		}
		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>String representation of object.</returns>
		public override string ToString()
		{
			try
			{
				// FormatWith receives the "{Caption}" format and this record. A FormatException is
				// written to Trace and turned into a returned message, so ToString does not throw
				// it; other exception types still propagate.
				return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
			}
			catch(System.FormatException e)
			{
				Trace.WriteLine(e.ToString());
				return "DocumentSubtype.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}


		/// <summary>
		/// Created on first use and then reused; the store routes reads to GetLinkTable and writes
		/// to SetLinkTable.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables {
			get {
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}
		private KeyValueStore<string, ILinkTable> linkTableStore;
		/// <summary>
		/// This record defines no link tables: every name, whether read or written, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
			switch (linkTableName) {
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		private ILinkTable GetLinkTable(string linkTableName) {
			switch (linkTableName) {
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		/// <summary>
		/// Created on first use and then reused; maps the three child table names to the tables
		/// this record holds.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists {
			get {
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		/// <summary>
		/// Passes the records to CopyFrom on the existing table instead of replacing it, so the
		/// ListChanged forwarding attached in the constructors stays in place. AcceptChanges then
		/// makes the loaded rows the baseline, so they do not show up as changes in IsChanged.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
			switch (dictionaryTableName) {
				case "TransactionScripts":
					TransactionScripts.CopyFrom(dictionaryTableRecords);
					TransactionScripts.AcceptChanges();
					return;
				case "Tags":
					Tags.CopyFrom(dictionaryTableRecords);
					Tags.AcceptChanges();
					return;
				case "CaptionTranslations":
					CaptionTranslations.CopyFrom(dictionaryTableRecords);
					CaptionTranslations.AcceptChanges();
					return;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		/// <summary>
		/// Returns the live table instance, not a copy, so changes made through it show up in this
		/// record's IsChanged. Names are case-sensitive, and unknown ones throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
			switch (dictionaryTableName) {
				case "TransactionScripts":
					return TransactionScripts;
				case "Tags":
					return Tags;
				case "CaptionTranslations":
					return CaptionTranslations;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

	}
	#endregion DocumentSubtype
}
