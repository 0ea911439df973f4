using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Xml.Serialization;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using System.Runtime;
using System.Runtime.Serialization;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	/// Document list commands for document types.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.VDL_CMD_TO_DOCTYPES")]
	[LocalizedDisplayName(typeof(DocumentListCommandToType), "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType")]
	public class DocumentListCommandToType : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentListCommandToType>
	{		
		// String constants.
		private const string idPropertyName = "ID";
		/// <summary>
		/// These names must match the property names exactly. They feed the Association attributes,
		/// the name switches and FilterProperties, and they must stay compile-time constants to be
		/// usable in attributes.
		/// </summary>
		private const string documentListCommandIDPropertyName = "DocumentListCommandID";
		private const string documentTypeIDPropertyName = "DocumentTypeID";
		/// <summary>
		/// Each placeholder in braces names a property that FormatWith fills in. ToString catches
		/// the FormatException and returns an explanatory text instead of throwing.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {DocumentListCommandID}, {DocumentTypeID}";
		
		// Value containers.
		private EditableValue<long> idValue;
		private EditableValue<long> documentListCommandIDValue;
		private EditableValue<long> documentTypeIDValue;

		/// <summary>
		/// Identity.
		/// </summary>									
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(DocumentListCommandToType), "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_ID")]
		[Browsable(true)]
		public long ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				// Assigning the current value raises no events.
				if (idValue.NotEqualsTo(value))
				{
					// Changing is raised before the store and Changed after it, so listeners can
					// read the old value first.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Document list command identity.
		/// </summary>									
		[Browsable(true)]
		[Column(Name = "DL_CMD_OBJ_ID", CanBeNull = false)]
		[LocalizedDisplayName(typeof(DocumentListCommandToType), "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_DocumentListCommandID")]
		public long DocumentListCommandID
		{
			get
			{
				return documentListCommandIDValue.Value;
			}
			set
			{
				if (documentListCommandIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(documentListCommandIDPropertyChangingArgs);
					documentListCommandIDValue.Value = value;
					OnPropertyChanged(documentListCommandIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Document type identity.
		/// </summary>									
		[Column(Name = "DOC_TYPE_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DocumentListCommandToType), "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_DocumentTypeID")]
		public long DocumentTypeID
		{
			get
			{
				return documentTypeIDValue.Value;
			}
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

		/// <summary>
		/// Document list command.
		/// </summary>		
		[LocalizedDisplayName(typeof(DocumentListCommandToType), "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_DocumentListCommand")]
		[Association(IsForeignKey = true, ThisKey = documentListCommandIDPropertyName, OtherKey = idPropertyName)]
		public DocumentListCommand DocumentListCommand
		{
			// This navigation property is independent of DocumentListCommandID. Setting either one
			// leaves the other unchanged, and neither change tracking nor Equals looks at it.
			get;
			set;
		}

		/// <summary>
		/// Document type.
		/// </summary>		
		[Association(IsForeignKey = true, ThisKey = documentTypeIDPropertyName, OtherKey = idPropertyName)]
		[LocalizedDisplayName(typeof(DocumentListCommandToType), "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_DocumentType")]
		public DocumentType DocumentType
		{
			get;
			set;
		}

		/// <summary>
		/// Metadata tags.
		/// </summary>		
		[Association(IsForeignKey = true, ThisKey = idPropertyName, OtherKey = "RefObjectID")]		
		public DictionaryTable<MetadataTag> Tags
		{
			get;
			// Only the constructors assign Tags. Elsewhere the table is changed in place, which
			// keeps the ListChanged subscription.
			private set;
		}

		/// <summary>
		/// Whether or not the ID value has changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged
		{
			get
			{
				return idValue.IsChanged;
			}
		}

		/// <summary>
		/// Whether or not the DocumentListCommandID value has changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDocumentListCommandIDChanged
		{
			get
			{
				return documentListCommandIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Whether or not the DocumentTypeID value has changed.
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

		/// <summary>
		/// Default constructor.
		/// </summary>		
		public DocumentListCommandToType()
		{
			// Value initializations.
			
			// Identity.
			idValue = new EditableValue<long>();
			
			// Document list command identity.
			documentListCommandIDValue = new EditableValue<long>(-1);
			
			// Document type identity.
			documentTypeIDValue = new EditableValue<long>(-1);
			
			// Collection initializations.
			Tags = new DictionaryTable<MetadataTag>();
			// Collection edits surface as a PropertyChanged for "Tags", so bindings on the record
			// see them.
			this.Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
		
		}

		/// <summary>
		/// When other is null, the result keeps the defaults from the parameterless constructor.
		/// The DocumentListCommand and DocumentType references are never copied, so a copy starts
		/// with both null.
		/// </summary>
		public DocumentListCommandToType(DocumentListCommandToType other) : this()
		{
			if (other != null)
			{
				// Identity.
				idValue = new EditableValue<long>(other.idValue);
				// Document list command identity.
				documentListCommandIDValue = new EditableValue<long>(other.documentListCommandIDValue);
				// Document type identity.
				documentTypeIDValue = new EditableValue<long>(other.documentTypeIDValue);
				// Metadata tags.
				Tags = new DictionaryTable<MetadataTag>();											
				// Each tag is rebuilt with new MetadataTag, so the copy does not share tag
				// instances with other.
				Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				// Tags now points to a new table, so the ListChanged handler has to be attached
				// again. The one attached in the parameterless constructor is on the table that
				// was replaced.
				this.Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			
			}
		}

		/// <summary>
		/// This constructor does not chain to the parameterless one, so it assigns every field the
		/// stream provides itself. linkTableStore and dictionaryTableStore stay null until their
		/// first access.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocumentListCommandToType(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			
			// Identity.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			// Document list command identity.
			documentListCommandIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			// Document type identity.
			documentTypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			// Metadata tags.
			this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			// Subscribe here as the other constructors do, so tag edits on a deserialized record
			// still raise PropertyChanged for "Tags".
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			
			this.DocumentListCommand = (DocumentListCommand)info.GetValue("DocumentListCommand", typeof(DocumentListCommand));
			this.DocumentType = (DocumentType)info.GetValue("DocumentType", typeof(DocumentType));
		}

		/// <summary>
		/// The three editable values share one SerializationInfo and are told apart only by the
		/// number passed as the StreamingContext's additional value (0, 1, 2). The serialization
		/// constructor must use the same numbers for the same fields, or values load into the wrong
		/// properties.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The keys "S" and "I" must match the names read back in the serialization
			// constructor.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			
			// Identity.
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			// Document list command identity.
			documentListCommandIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			// Document type identity.
			documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			// Metadata tags.
			info.AddValue("Tags", this.Tags);
			// The referenced objects are written into the same stream, so serializing a record
			// also serializes whatever DocumentListCommand and DocumentType it holds, null
			// included.
			info.AddValue("DocumentListCommand", this.DocumentListCommand);
			info.AddValue("DocumentType", this.DocumentType);
		}

		object ICloneable.Clone()
		{
			return new DocumentListCommandToType(this);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, no events are raised at all.
			if (IsChanged)
			{
				// A null property name tells listeners that all properties may have changed. One
				// pair of events is raised around the whole batch rather than one per field.
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				documentListCommandIDValue.RejectChanges();
				documentTypeIDValue.RejectChanges();
				Tags.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				documentListCommandIDValue.AcceptChanges();
				documentTypeIDValue.AcceptChanges();
				Tags.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// Tags counts toward IsChanged, so a tag edit alone makes Accept and Reject do
				// their work.
				return idValue.IsChanged || documentListCommandIDValue.IsChanged || documentTypeIDValue.IsChanged || Tags.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Only the three ID values take part in BeginEdit, CancelEdit and EndEdit. Tag changes
			// made during an edit are not undone by CancelEdit, although RejectChanges does undo
			// them.
			idValue.BeginEdit();
			documentListCommandIDValue.BeginEdit();
			documentTypeIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			documentListCommandIDValue.CancelEdit();
			documentTypeIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			documentListCommandIDValue.EndEdit();
			documentTypeIDValue.EndEdit();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}
		public event PropertyChangingEventHandler PropertyChanging;

		void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}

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
				// Saved is not part of change tracking or equality. It is only carried through
				// serialization.
				saved = value;
			}
		}

		private bool initialized;
		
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
		/// Gets/sets a named property value.
		/// </summary>		
		/// <param name="propertyName">Name of property whose value is to be retrieved/modified.</param>
		/// <returns>Property value.</returns>
		/// <exception cref="ArgumentOutOfRangeException">A property with the given name doesn't exist.</exception>
		public object this[string propertyName]
		{
			get
			{
				return GetPropertyValue(propertyName);
			}
			set
			{
				// Assigning through the indexer raises no change events, unlike assigning the
				// typed properties.
				SetPropertyValue(propertyName, value);
			}
		}

		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				// Only the three scalar properties are known here. "Tags", null or any other name
				// throws ArgumentOutOfRangeException, because a switch on a null string falls to
				// default.
				case idPropertyName: return IsIDChanged;
				case documentListCommandIDPropertyName: return IsDocumentListCommandIDChanged;
				case documentTypeIDPropertyName: return IsDocumentTypeIDChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Gets a named property value.
		/// </summary>		
		/// <param name="propertyName">Name of property to retrieve value of.</param>
		/// <returns>Property value.</returns>
		/// <exception cref="ArgumentOutOfRangeException">A property with the given name doesn't exist.</exception>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				// Identity.
				case idPropertyName: return idValue.Value;
				// Document list command identity.
				case documentListCommandIDPropertyName: return documentListCommandIDValue.Value;
				// Document type identity.
				case documentTypeIDPropertyName: return documentTypeIDValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Sets a named property value.
		/// </summary>		
		/// <param name="propertyName">Name of property to set value for.</param>
		/// <param name="value">Value to set.</param>
		/// <exception cref="ArgumentOutOfRangeException">A property with the given name doesn't exist.</exception>
		private void SetPropertyValue(string propertyName, object value)
		{
			// The fields are written directly, bypassing the property setters. No PropertyChanging
			// or PropertyChanged events are raised. The value must be a boxed long: a boxed int
			// throws InvalidCastException, and null throws NullReferenceException.
			switch (propertyName)
			{
				// Identity.
				case idPropertyName: this.idValue.Value = (long)value; break;
				// Document list command identity.
				case documentListCommandIDPropertyName: this.documentListCommandIDValue.Value = (long)value; break;
				// Document type identity.
				case documentTypeIDPropertyName: this.documentTypeIDValue.Value = (long)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		public override bool Equals(object other)
		{
			// Any object that is not a DocumentListCommandToType becomes null here and compares
			// unequal.
			return Equals(other as DocumentListCommandToType);
		}

		public bool Equals(DocumentListCommandToType other)
		{
			// Comparison to null isn't meaningful in this context, the instances are never equal.
			if (other == null)
			{
				return false;
			}

			// Compare current property values.
			if (!other.idValue.Equals(idValue))
			{
				return false;
			}
			if (!other.documentListCommandIDValue.Equals(documentListCommandIDValue))
			{
				return false;
			}
			if (!other.documentTypeIDValue.Equals(documentTypeIDValue))
			{
				return false;
			}
			
			// This check passes only when both Tags are null or both are non-null.
			if (!(other.Tags == null == (Tags == null)))
			{
				return false;
			}
			if (other.Tags != null)
			{
				// The count check is a cheap early exit before SequenceEqual walks both lists
				// using MetadataTag's own Equals.
				if (other.Tags.Count != Tags.Count)
				{
					return false;
				}
				if (!other.Tags.SequenceEqual(Tags))
				{
					return false;
				}
			}

			return true;									
		}

		// GetHashCode is implemented such that value-equal instances produce the same hash code. Since the instances are mutable, an instance's hashcode
		// may not be the same throughout the instance's lifetime (or while it's in a dictionary, etc.). But client code should be considering business object
		// identity anyway.
		public override int GetHashCode()
		{
			// Tags are left out of the hash even though Equals compares them. Equal instances
			// still hash alike because their ID values match.
			return 19088743 ^
			idValue.GetHashCode() ^
			documentListCommandIDValue.GetHashCode() ^
			documentTypeIDValue.GetHashCode();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// StaticClassDescriptor builds a new descriptor on every access, so each call
				// returns a separate instance.
				return StaticClassDescriptor;
			}
		}
		
		/// <summary>
		/// Static class descriptor creation.
		/// </summary>
		/// <returns>Class descriptor.</returns>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]		
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// The ID 128 must match the case in GetDescriptorByID, or the locator will not
				// find this descriptor.
				DictionaryDescriptor classDescriptor = new DictionaryDescriptor();
				// Class descriptor.
				classDescriptor.ID = 128;
				classDescriptor.Name = "DocumentListCommandToType";
				classDescriptor.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType");
				classDescriptor.Type = typeof(DocumentListCommandToType);
				classDescriptor.ImplementedInterfaces = new List<string>{ "IDictionaryRecord" };
				// The Table attribute on the class names the MapObjectName value, not TableName.
				// Keep both in step with that attribute.
				classDescriptor.TableName = "KERNEL.DL_CMD_TO_DOCTYPES";
				classDescriptor.MapObjectName ="KERNEL.VDL_CMD_TO_DOCTYPES";
				classDescriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
				classDescriptor.Comments = "Document list commands for document types.";
				classDescriptor.Guid = new Guid("d2529bf3-49b6-06d8-d6c9-347ed4060f71");
				// DisplayFormat shares ValueDisplayFormat with ToString, so its placeholders must
				// name existing properties.
				classDescriptor.DisplayFormat = DocumentListCommandToType.ValueDisplayFormat;
				classDescriptor.IsCached = false;
				classDescriptor.IsSmall = false;
				classDescriptor.IsKernel = true;
				classDescriptor.TransparentTranslation = false;
				classDescriptor.NotificationEnabled = false;
				classDescriptor.DefaultSearchProperty = null;
				classDescriptor.ParentProperty = String.Empty;
				classDescriptor.FilterProperties = new List<string> { DocumentListCommandToType.idPropertyName, DocumentListCommandToType.documentListCommandIDPropertyName, DocumentListCommandToType.documentTypeIDPropertyName };
				classDescriptor.IconName = null;
				classDescriptor.LargeIconName = null;
				classDescriptor.Icon = null;
				classDescriptor.LargeIcon = null;
		
				// Properties.
				List<DictionaryPropertyDescriptor> properties = new List<DictionaryPropertyDescriptor>();
				DictionaryPropertyDescriptor idProperty = new DictionaryPropertyDescriptor();
				// Identity.
				idProperty.ID = 0;
				idProperty.Name = "ID";
				idProperty.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_ID");
				idProperty.Type = PropertyTypes.Int64;
				idProperty.ColumnName = "ID";
				// An empty default matches the parameterless EditableValue used for ID in the
				// constructor.
				idProperty.DefaultValue = string.Empty;
				idProperty.Comments = "Identity.";
				idProperty.StringSize = 0;
				idProperty.IsRequired = true;
				idProperty.IsTranslatable = false;
							
				properties.Add(idProperty);
				
				DictionaryPropertyDescriptor documentListCommandIDProperty = new DictionaryPropertyDescriptor();
				// Document list command identity.
				documentListCommandIDProperty.ID = 0;
				documentListCommandIDProperty.Name = "DocumentListCommandID";
				documentListCommandIDProperty.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_DocumentListCommandID");
				documentListCommandIDProperty.Type = PropertyTypes.Int64;
				documentListCommandIDProperty.ColumnName = "DL_CMD_OBJ_ID";
				// "-1" mirrors the initial value given to this field in the parameterless
				// constructor. Change both together.
				documentListCommandIDProperty.DefaultValue = "-1";
				documentListCommandIDProperty.Comments = "Document list command identity.";
				documentListCommandIDProperty.StringSize = 0;
				documentListCommandIDProperty.IsRequired = true;
				documentListCommandIDProperty.IsTranslatable = false;
							
				properties.Add(documentListCommandIDProperty);
				
				DictionaryPropertyDescriptor documentTypeIDProperty = new DictionaryPropertyDescriptor();
				// Document type identity.
				documentTypeIDProperty.ID = 0;
				documentTypeIDProperty.Name = "DocumentTypeID";
				documentTypeIDProperty.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_DocumentTypeID");
				documentTypeIDProperty.Type = PropertyTypes.Int64;
				documentTypeIDProperty.ColumnName = "DOC_TYPE_OBJ_ID";
				// "-1" mirrors the initial value given to this field in the parameterless
				// constructor. Change both together.
				documentTypeIDProperty.DefaultValue = "-1";
				documentTypeIDProperty.Comments = "Document type identity.";
				documentTypeIDProperty.StringSize = 0;
				documentTypeIDProperty.IsRequired = true;
				documentTypeIDProperty.IsTranslatable = false;
							
				properties.Add(documentTypeIDProperty);
				
				classDescriptor.Properties = properties;
		
				// References.
				List<DictionaryReferenceDescriptor> references = new List<DictionaryReferenceDescriptor>();

				DictionaryReferenceDescriptor documentListCommandReference = new DictionaryReferenceDescriptor();
				// DocumentListCommand.
				documentListCommandReference.ID = 0;
				documentListCommandReference.Name = "DocumentListCommand";
				documentListCommandReference.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_DocumentListCommand");
				documentListCommandReference.Type = "DocumentListCommand";
				// ThisKey is a literal here but a constant in the Association attribute. Both must
				// name the same property.
				documentListCommandReference.ThisKey = "DocumentListCommandID";
				documentListCommandReference.Comments = "Document list command.";
				// The lambda defers the lookup, so building this descriptor does not also build
				// the DocumentListCommand descriptor.
				documentListCommandReference.GetClassDescriptor = () => DocumentListCommand.StaticClassDescriptor;
				
				references.Add(documentListCommandReference);
				
				DictionaryReferenceDescriptor documentTypeReference = new DictionaryReferenceDescriptor();
				// DocumentType.
				documentTypeReference.ID = 0;
				documentTypeReference.Name = "DocumentType";
				documentTypeReference.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_DocumentType");
				documentTypeReference.Type = "DocumentType";
				documentTypeReference.ThisKey = "DocumentTypeID";
				documentTypeReference.Comments = "Document type.";
				// Deferred like the DocumentListCommand reference, so the DocumentType descriptor
				// is only built on request.
				documentTypeReference.GetClassDescriptor = () => DocumentType.StaticClassDescriptor;
				
				references.Add(documentTypeReference);
				
				classDescriptor.References = references;

				// Lists.
				List<DictionaryListDescriptor> lists = new List<DictionaryListDescriptor>();
		
				// MetadataTag.
				DictionaryListDescriptor tagsList = new DictionaryListDescriptor();
				tagsList.Name = "Tags";
				tagsList.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_Tags");
				tagsList.Type = "MetadataTag";
				// This must match the OtherKey of the Association attribute on Tags.
				tagsList.OtherKey = "RefObjectID";
				tagsList.Comments = "Metadata tags.";
				tagsList.GetClassDescriptor = () => MetadataTag.StaticClassDescriptor;
				
				lists.Add(tagsList);
				
				classDescriptor.Lists = lists;
		
				// Lookups.
				List<LookupPropertyDescriptor> lookupProperties = new List<LookupPropertyDescriptor>();

				// Lookups cover the same three properties as FilterProperties.
				LookupPropertyDescriptor idLookup = new LookupPropertyDescriptor();
				idLookup.ID = 0;
				idLookup.Name = "ID";
				idLookup.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_Lookup__ID");
				idLookup.Comments = null;
						
				lookupProperties.Add(idLookup);
				LookupPropertyDescriptor documentListCommandIDLookup = new LookupPropertyDescriptor();
				documentListCommandIDLookup.ID = 0;
				documentListCommandIDLookup.Name = "DocumentListCommandID";
				documentListCommandIDLookup.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_Lookup__DocumentListCommandID");
				documentListCommandIDLookup.Comments = null;
						
				lookupProperties.Add(documentListCommandIDLookup);
				LookupPropertyDescriptor documentTypeIDLookup = new LookupPropertyDescriptor();
				documentTypeIDLookup.ID = 0;
				documentTypeIDLookup.Name = "DocumentTypeID";
				documentTypeIDLookup.Caption = ResourceHelper.GetString(typeof(DocumentListCommandToType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentListCommandToType_Lookup__DocumentTypeID");
				documentTypeIDLookup.Comments = null;
						
				lookupProperties.Add(documentTypeIDLookup);
				
				classDescriptor.LookupProperties = lookupProperties;
				
				return classDescriptor;
			}
		}

		/// <summary>
		/// This is exported through MEF. It returns this class's descriptor only for id 128 and
		/// null for every other id.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 128: return StaticClassDescriptor;
			}		
			return null;
		}

		public override string ToString()
		{
			try
			{
				// FormatWith resolves the placeholders against this instance's properties.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "DocumentListCommandToType.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		/// <summary>
		/// Child Link tables (instance of ILinkTable<T>) stored by name (e.g. field name, property name). This is a complement to the
		/// other child tables, such as the Properties collection.
		/// </summary>
		private IKeyValueStore<string, ILinkTable> linkTableStore;
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The store is created on first access and reused afterwards. Its callbacks are
				// this record's Get and Set methods.
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
			}
		}

		/// <summary>
		/// Called whenever a link table is updated.
		/// </summary>
		/// <param name="linkTableName">Name of link table.</param>
		/// <param name="linkTableRecords">The new instance of ILinkTable<T>.</param>
		/// <exception cref="ArgumentOutOfRangeException">If linkTableName unknown.</exception>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// This record has no link tables, so every name throws ArgumentOutOfRangeException.
			switch (linkTableName)
			{
				default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Called whenever a link table needs to be retrieved.
		/// </summary>
		/// <param name="linkTableName">Name of link table.</param>
		/// <returns>Instance of ILinkTable<T>.</returns>
		/// <exception cref="ArgumentOutOfRangeException">If linkTableName unknown.</exception>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			// Every name throws, since no link tables are defined for this record.
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Each instance of IDictionaryTable<T> mirrors the corresponding DictionaryList<T> property value, since each
		/// needs to be stored in a base class so it can be exposed polymorphically by IDictionaryRecord (sans generics). The 
		/// instances of IDictionaryTable<T> are handles to the same instances of DictionaryList<T> that the properties point to, so there is 
		/// no performance penalty or duplication when setting/getting the list here versus the "native" property. 
		/// </summary>
		private IKeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));					
			}
		}

		/// <summary>
		/// Sets an IDictionaryTable<T> instance, which updates the corresponding DictionaryList<T> property.
		/// </summary>
		/// <param name="dictionaryTableName">Name of the list (e.g. property name).</param>
		/// <param name="dictionaryTableRecords">The IDictionaryTable<T> instance. handle to the underlying collection we're mirroring.</param>
		/// <exception cref="ArgumentOutOfRangeException">If dictionaryTableName unknown.</exception>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				// The incoming records are copied into the existing Tags instance rather than
				// replacing it, which keeps the ListChanged subscription. AcceptChanges then marks
				// the loaded tags as unchanged, so loading alone leaves IsChanged false.
				case "Tags": this.Tags.CopyFrom(dictionaryTableRecords); this.Tags.AcceptChanges(); break;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// Retrieves an IDictionaryTable<T> instance.
		/// </summary>
		/// <param name="dictionaryTableName">Name of the list (e.g. property name).</param>
		/// <returns>The IDictionaryTable<T> instance. handle to the underlying collection we're mirroring.</returns>
		/// <exception cref="ArgumentOutOfRangeException">If dictionaryTableName unknown.</exception>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				// This returns the live Tags instance, so edits made through DictionaryLists
				// change this record's Tags directly.
				case "Tags": return this.Tags;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		
		/// <summary>
		/// These argument instances are static and shared by every record, one pair per property.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");		
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
		
		private static PropertyChangingEventArgs documentListCommandIDPropertyChangingArgs = new PropertyChangingEventArgs("DocumentListCommandID");		
		private static PropertyChangedEventArgs documentListCommandIDPropertyChangedArgs = new PropertyChangedEventArgs("DocumentListCommandID");
		
		private static PropertyChangingEventArgs documentTypeIDPropertyChangingArgs = new PropertyChangingEventArgs("DocumentTypeID");		
		private static PropertyChangedEventArgs documentTypeIDPropertyChangedArgs = new PropertyChangedEventArgs("DocumentTypeID");
		
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
	}
}
