/*
 * Holds one editable record that links a print form identifier to a document type identifier,
 * mapped to KERNEL.VPF_TO_DOC_TYPES through LINQ to SQL attributes. Each of the three long fields
 * lives in an EditableValue wrapper, and the class forwards every tracking and edit call (change
 * tracking, accept, reject, begin, cancel, end) to all three wrappers. Public setters raise
 * PropertyChanging before the write and PropertyChanged after it. The string indexer writes
 * straight to the wrappers and raises no events. Custom serialization stores two flags, the three
 * wrappers and the two referenced objects. Two static members export the same hand-built metadata
 * descriptor through MEF, one as a property and one as an ID lookup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Drawing;
using System.Data.Linq.Mapping;
using System.Data.Linq;

using Ultima.ClassDescriptors;
using Ultima.Localization;
using Ultima.EditableObjects;

namespace Ultima.Metadata
{
    using ClassDescriptorExports = System.Func<System.Collections.Generic.IEnumerable<Ultima.ClassDescriptors.IClassDescriptor>>;
    using DescriptorLocatorExport = System.Func<long, Ultima.ClassDescriptors.IBaseDescriptor>;

    /// <summary>
    /// A dictionary record with an ID and two foreign keys, PrintFormID and DocumentTypeID. The
    /// PrintForm and DocumentType properties are plain object references and are kept apart from
    /// those keys.
    /// </summary>
    [Serializable]
    [LocalizedDisplayName(typeof(PrintFormToDocumentType), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType")]
    [Table(Name = "KERNEL.VPF_TO_DOC_TYPES")]
    public class PrintFormToDocumentType : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintFormToDocumentType>
    {
		/// <summary>
		/// These names are used as switch labels in the indexer helpers, in the cached event
		/// arguments and in the descriptors, so renaming a property means changing its constant as
		/// well.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string printFormIDPropertyName = "PrintFormID";
		private const string documentTypeIDPropertyName = "DocumentTypeID";
		/// <summary>
		/// ToString uses this format, and the descriptors publish it as DisplayFormat. A
		/// placeholder naming a property that does not exist makes ToString return an error text
		/// instead of throwing.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {DocumentTypeID}, {PrintFormID}";
		
		/// <summary>
		/// The parameterless constructor builds this wrapper with no explicit default, while the
		/// two foreign key wrappers start at -1.
		/// </summary>
		private EditableValue<long> idValue;
		[LocalizedDisplayName(typeof(PrintFormToDocumentType), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_ID")]
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		public long ID
		{
			get { return idValue.Value; }
			set
			{
				// The value is written and events are raised only when the wrapper reports a
				// difference, so assigning the current value again does nothing.
				if(idValue.NotEqualsTo(value))
				{
					// Subscribers see PropertyChanging while the old value is still in place and
					// PropertyChanged once the new value has been stored.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Starts at -1, which matches the DefaultValue "-1" in the descriptor for
		/// PRINT_FORM_OBJ_ID.
		/// </summary>
		private EditableValue<long> printFormIDValue;
		[LocalizedDisplayName(typeof(PrintFormToDocumentType), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_PrintFormID")]
		[Column(Name = "PRINT_FORM_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public long PrintFormID
		{
			get { return printFormIDValue.Value; }
			set
			{
				if(printFormIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(printFormIDPropertyChangingArgs);
					printFormIDValue.Value = value;
					OnPropertyChanged(printFormIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Starts at -1, which matches the DefaultValue "-1" in the descriptor for DOCUMENT_OBJ_ID.
		/// </summary>
		private EditableValue<long> documentTypeIDValue;
		[LocalizedDisplayName(typeof(PrintFormToDocumentType), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_DocumentTypeID")]
		[Column(Name = "DOCUMENT_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public long DocumentTypeID
		{
			get { return documentTypeIDValue.Value; }
			set
			{
				if(documentTypeIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(documentTypeIDPropertyChangingArgs);
					documentTypeIDValue.Value = value;
					OnPropertyChanged(documentTypeIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Joins PrintFormID to PrintForm.ID. The setter only stores the reference, so assigning an
		/// object does not update PrintFormID and raises no events.
		/// </summary>
		[Association(ThisKey="PrintFormID", OtherKey="ID", IsForeignKey=true)]
		[LocalizedDisplayName(typeof(PrintFormToDocumentType), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_PrintForm")]
		public PrintForm PrintForm { get { return printFormValue; } set { printFormValue = value; } }
		
		/// <summary>
		/// Joins DocumentTypeID to DocumentType.ID. Like PrintForm, the setter leaves the key and
		/// the change events untouched.
		/// </summary>
		[Association(ThisKey="DocumentTypeID", OtherKey="ID", IsForeignKey=true)]
		[LocalizedDisplayName(typeof(PrintFormToDocumentType), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_DocumentType")]
		public DocumentType DocumentType { get { return documentTypeValue; } set { documentTypeValue = value; } }
		/// <summary>
		/// Reports whether the ID wrapper holds a change that has not been accepted.
		/// IsPropertyChanged("ID") answers through this property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			get { return idValue.IsChanged; }
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsPrintFormIDChanged
		{
			get { return printFormIDValue.IsChanged; }
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDocumentTypeIDChanged
		{
			get { return documentTypeIDValue.IsChanged; }
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="PrintFormToDocumentType"/>-class.
		/// </summary>
		public PrintFormToDocumentType()
		{
			// The foreign keys are set to -1 explicitly, matching the descriptor defaults. The ID
			// wrapper uses its own parameterless default.
			idValue = new EditableValue<long>();
			printFormIDValue =  new EditableValue<long>(-1);
			documentTypeIDValue =  new EditableValue<long>(-1);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="PrintFormToDocumentType"/>-class
		/// by copying the details of another <see cref="PrintFormToDocumentType"/>-object.
		/// <remarks>Only scalar values are copied; objects referenced are not new instantiated.</remarks>
		/// </summary>
		/// <param name="other">The object to copy the values from.</param>
		public PrintFormToDocumentType(PrintFormToDocumentType other)
			: this()
		{
			// If other is null, the defaults from this() stay in place and no exception is thrown.
			if (other != null)
			{
				// Only the three wrappers are copied. The saved and initialized flags and the
				// PrintForm and DocumentType references keep their defaults in the new object.
				this.idValue = new EditableValue<long>(other.idValue);
				this.printFormIDValue = new EditableValue<long>(other.printFormIDValue);
				this.documentTypeIDValue = new EditableValue<long>(other.documentTypeIDValue);
			}
		}
		/// <summary>
		/// Deserialization constructor. It must read the same keys, "S", "I", "PrintForm" and
		/// "DocumentType", that GetObjectData writes, and give each wrapper the same context index,
		/// 0, 1 or 2.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected PrintFormToDocumentType(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			
			// The extra context value, the index, tells the three wrappers apart inside one
			// SerializationInfo. Swapping two indexes here without swapping them in GetObjectData
			// would swap field values on round trip.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			printFormIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			documentTypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			
			this.PrintForm = (PrintForm)info.GetValue("PrintForm", typeof(PrintForm));
			this.DocumentType = (DocumentType)info.GetValue("DocumentType", typeof(DocumentType));
		}
		/// <summary>
		/// Writes the flags first, then each wrapper under its index, then both references. Any key
		/// or index added here must also be read back in the protected constructor.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			printFormIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			info.AddValue("PrintForm", this.PrintForm);
			info.AddValue("DocumentType", this.DocumentType);
		}
        #region ICloneable Members
		/// <summary>
		/// Cloning goes through the copy constructor, so the clone carries the three field values
		/// but no references and default saved and initialized flags.
		/// </summary>
		object ICloneable.Clone()
		{
			return new PrintFormToDocumentType(this);
		}
		#endregion
		#region IDataObject Members
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// The IsChanged guard means a record with no changes raises no events. A single pair
			// of null-named event arguments announces that every property may have changed.
			if(this.IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				printFormIDValue.RejectChanges();
				documentTypeIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges, with the same guard and the same all-properties events around
			// the three AcceptChanges calls.
			if(this.IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				printFormIDValue.AcceptChanges();
				documentTypeIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			// The non-short-circuit | reads all three flags, but the result is the same as with
			// ||: true if any wrapper has changed.
			get { return idValue.IsChanged | printFormIDValue.IsChanged | documentTypeIDValue.IsChanged; }
		}
		#endregion
		#region IRevertibleChangeHandling
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// BeginEdit, CancelEdit and EndEdit only forward to the wrappers and raise no property
			// events, so a bound view is not told about values restored by CancelEdit.
			idValue.BeginEdit();
			printFormIDValue.BeginEdit();
			documentTypeIDValue.BeginEdit();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			printFormIDValue.CancelEdit();
			documentTypeIDValue.CancelEdit();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			printFormIDValue.EndEdit();
			documentTypeIDValue.EndEdit();
		}
		#endregion
        public event PropertyChangedEventHandler PropertyChanged;
        
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
			// Events go out only when at least one handler is attached.
			if(PropertyChanged != null) PropertyChanged(this, args);
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
			if(PropertyChanging != null) PropertyChanging(this, args);
        }
        #region IEntity Members
		/// <summary>
		/// Stored and serialized as "S". The copy constructor does not copy it.
		/// </summary>
		private bool saved;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved { get { return saved; } set { saved = value; } }
		/// <summary>
		/// Exposed only through the explicit IEntity.Initialized, and serialized as "I".
		/// </summary>
		private bool initialized;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized { get { return initialized; } set { initialized = value; } }
		#endregion
		#region IDataObject Members
		/// <summary>
		/// Routes by exact, case-sensitive name. "ID", "PrintFormID" and "DocumentTypeID" are
		/// accepted, and any other name, "id" for example, throws ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get { return this.GetPropertyValue(propertyName); }
			set { this.SetPropertyValue(propertyName, value); }
		}
		/// <summary>
		/// Accepts the same three names as the indexer and throws for any other name, including
		/// null.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch(propertyName)
			{
				case idPropertyName:
					return this.IsIDChanged;
				case printFormIDPropertyName:
					return this.IsPrintFormIDChanged;
				case documentTypeIDPropertyName:
					return this.IsDocumentTypeIDChanged;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}
		/// <summary>
		/// Returns the value boxed as a long.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch(propertyName)
			{
				case idPropertyName:
					return idValue.Value;
				case printFormIDPropertyName:
					return printFormIDValue.Value;
				case documentTypeIDPropertyName:
					return documentTypeIDValue.Value;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}
		/// <summary>
		/// Writes straight to the wrapper, skipping the public setter, so no PropertyChanging or
		/// PropertyChanged event is raised.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName)
			{
				case idPropertyName:
					// The unboxing cast needs a boxed long. A boxed int such as 5 throws
					// InvalidCastException, and null throws NullReferenceException.
					idValue.Value = (long)value;
					return;
				case printFormIDPropertyName:
					printFormIDValue.Value = (long)value;
					return;
				case documentTypeIDPropertyName:
					documentTypeIDValue.Value = (long)value;
					return;
			}
			// Reached only for an unrecognized name, because each matched case returns first.
			throw new ArgumentOutOfRangeException("propertyName");
		}
		#endregion
		#region IEquatable<PrintFormToDocumentType> Members
		public override bool Equals(object other)
		{
			// Any object that is not a PrintFormToDocumentType becomes null here and compares
			// unequal.
			return this.Equals(other as PrintFormToDocumentType);
		}
		/// <summary>
		/// Compares the three wrappers field by field using the wrappers' own Equals. The
		/// references and the saved and initialized flags play no part.
		/// </summary>
		public bool Equals(PrintFormToDocumentType other)
		{
			if (other == null) return false;
			if (!other.idValue.Equals(idValue)) return false;
			if (!other.printFormIDValue.Equals(printFormIDValue)) return false;
			if (!other.documentTypeIDValue.Equals(documentTypeIDValue)) return false;
			return true;
		}
		public override int GetHashCode()
		{
			// XORs a fixed seed with the three wrapper hashes, so the hash uses the same fields
			// that Equals compares.
			return 19088743 ^
				idValue.GetHashCode() ^
				printFormIDValue.GetHashCode() ^
				documentTypeIDValue.GetHashCode();
		}
		#endregion
        
        /// <summary>
        /// Forwards to the static property, which builds a new descriptor on every access.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }
        
		/// <summary>
		/// Exported under the contract "AllDescriptors" so a MEF container can gather it. Nothing
		/// is cached, and each read allocates a full descriptor along with its resource lookups.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// ID 165 must match the case in GetDescriptorByID. TableName differs from
				// MapObjectName, and the Table attribute on the class uses the MapObjectName
				// value.
				return new DictionaryDescriptor
				{
					ID = 165,
					Name = "PrintFormToDocumentType",
					Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType"),
					Type = typeof(PrintFormToDocumentType),
					ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
					TableName = "KERNEL.PF_TO_DOC_TYPES",
					MapObjectName = "KERNEL.VPF_TO_DOC_TYPES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Print forms for document types.",
					Guid = new System.Guid("41cbcb90-bee7-ce41-42b5-73f4c92149b5"),
        			DisplayFormat = PrintFormToDocumentType.ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = null,
					ParentProperty = string.Empty,
					FilterProperties = new List<string> { PrintFormToDocumentType.idPropertyName, PrintFormToDocumentType.printFormIDPropertyName, PrintFormToDocumentType.documentTypeIDPropertyName },
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<DictionaryPropertyDescriptor>
					{						
						new DictionaryPropertyDescriptor
						{
							// The Name and ColumnName values here must match the constants and the
							// Column attributes on the properties: ID maps to "ID", and the
							// foreign keys map to PRINT_FORM_OBJ_ID and DOCUMENT_OBJ_ID.
							ID = 0,							
							Name = PrintFormToDocumentType.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = PrintFormToDocumentType.idPropertyName,
							DefaultValue = string.Empty,
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,							
							Name = PrintFormToDocumentType.printFormIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_PrintFormID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PRINT_FORM_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Print form identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,							
							Name = PrintFormToDocumentType.documentTypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_DocumentTypeID"),
							Type = PropertyTypes.Int64,
							ColumnName = "DOCUMENT_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Document type identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
					},
					References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							// ThisKey names the local key property. The lambda fetches the target
							// class's descriptor only when it is invoked, so building this
							// descriptor does not build the referenced ones.
							ID = 0,							
							Name = "PrintForm",
							Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_PrintForm"),
							Type = "PrintForm",
							ThisKey = PrintFormToDocumentType.printFormIDPropertyName,
							Comments = "Print form.",
							GetClassDescriptor = () => PrintForm.StaticClassDescriptor,
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0,							
							Name = "DocumentType",
							Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_DocumentType"),
							Type = "DocumentType",
							ThisKey = PrintFormToDocumentType.documentTypeIDPropertyName,
							Comments = "Document type.",
							GetClassDescriptor = () => DocumentType.StaticClassDescriptor,
						},
					},
					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							// The lookup entries cover all three fields, each with its own
							// "_Lookup__" caption resource.
							ID = 0,							
							Name = PrintFormToDocumentType.idPropertyName,
							Caption =  ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_Lookup__ID"),
							Comments = null,
						},
						new LookupPropertyDescriptor
						{
							ID = 0,							
							Name = PrintFormToDocumentType.printFormIDPropertyName,
							Caption =  ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_Lookup__PrintFormID"),
							Comments = null,
						},
						new LookupPropertyDescriptor
						{
							ID = 0,							
							Name = PrintFormToDocumentType.documentTypeIDPropertyName,
							Caption =  ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_Lookup__DocumentTypeID"),
							Comments = null,
						},
					},
				};
			}
		}
		/// <summary>
		/// Exported as a DescriptorLocatorExport, a function from long to descriptor. It duplicates
		/// the content of StaticClassDescriptor, so any change to one copy has to be made in the
		/// other.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 165:				
					// This case builds a fresh DictionaryDescriptor on every call, the same as
					// StaticClassDescriptor.
					return new DictionaryDescriptor
					{
						ID = 165,
						Name = "PrintFormToDocumentType",
						Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType"),
						Type = typeof(PrintFormToDocumentType),
						ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
						TableName = "KERNEL.PF_TO_DOC_TYPES",
						MapObjectName = "KERNEL.VPF_TO_DOC_TYPES",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Print forms for document types.",
						Guid = new System.Guid("41cbcb90-bee7-ce41-42b5-73f4c92149b5"),
        			DisplayFormat = PrintFormToDocumentType.ValueDisplayFormat,
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = null,
						ParentProperty = string.Empty,
						FilterProperties = new List<string> { PrintFormToDocumentType.idPropertyName, PrintFormToDocumentType.printFormIDPropertyName, PrintFormToDocumentType.documentTypeIDPropertyName },
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<DictionaryPropertyDescriptor>
						{								
							new DictionaryPropertyDescriptor
							{
								// The same property list as in StaticClassDescriptor, with
								// identical names, columns and defaults.
								ID = 0,							
								Name = PrintFormToDocumentType.idPropertyName,
								Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_ID"),
								Type = PropertyTypes.Int64,
								ColumnName = PrintFormToDocumentType.idPropertyName,
								DefaultValue = string.Empty,
								Comments = "Identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,							
								Name = PrintFormToDocumentType.printFormIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_PrintFormID"),
								Type = PropertyTypes.Int64,
								ColumnName = "PRINT_FORM_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Print form identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,							
								Name = PrintFormToDocumentType.documentTypeIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_DocumentTypeID"),
								Type = PropertyTypes.Int64,
								ColumnName = "DOCUMENT_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Document type identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
						},
						References = new List<DictionaryReferenceDescriptor>
						{
							new DictionaryReferenceDescriptor
							{
								// The same references as in StaticClassDescriptor, resolved lazily
								// through their lambdas.
								ID = 0,							
								Name = "PrintForm",
								Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_PrintForm"),
								Type = "PrintForm",
								ThisKey = PrintFormToDocumentType.printFormIDPropertyName,
								Comments = "Print form.",
								GetClassDescriptor = () => PrintForm.StaticClassDescriptor,
							},
							new DictionaryReferenceDescriptor
							{
								ID = 0,							
								Name = "DocumentType",
								Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_DocumentType"),
								Type = "DocumentType",
								ThisKey = PrintFormToDocumentType.documentTypeIDPropertyName,
								Comments = "Document type.",
								GetClassDescriptor = () => DocumentType.StaticClassDescriptor,
							},
						},
						LookupProperties = new List<LookupPropertyDescriptor>
						{
							new LookupPropertyDescriptor
							{
								// The same lookup properties as in StaticClassDescriptor.
								ID = 0,							
								Name = PrintFormToDocumentType.idPropertyName,
								Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_Lookup__ID"),
								Comments = null,
							},
							new LookupPropertyDescriptor
							{
								ID = 0,							
								Name = PrintFormToDocumentType.printFormIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_Lookup__PrintFormID"),
								Comments = null,
							},
							new LookupPropertyDescriptor
							{
								ID = 0,							
								Name = PrintFormToDocumentType.documentTypeIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(PrintFormToDocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentType_Lookup__DocumentTypeID"),
								Comments = null,
							},
						},
					};
			}
			// Any ID other than 165, 166 for example, returns null.
			return null;
		}
		#region Object Overrides
		/// <summary>
		/// These event argument objects are created once per type and shared by every instance, so
		/// setters allocate nothing when they raise events.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs printFormIDPropertyChangingArgs = new PropertyChangingEventArgs(printFormIDPropertyName);
		private static PropertyChangedEventArgs printFormIDPropertyChangedArgs = new PropertyChangedEventArgs(printFormIDPropertyName);
		private static PropertyChangingEventArgs documentTypeIDPropertyChangingArgs = new PropertyChangingEventArgs(documentTypeIDPropertyName);
		private static PropertyChangedEventArgs documentTypeIDPropertyChangedArgs = new PropertyChangedEventArgs(documentTypeIDPropertyName);
		/// <summary>
		/// A null property name is the PropertyChanged convention for "all properties", and
		/// RejectChanges and AcceptChanges use it.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		public override string ToString()
		{
			// Fills ValueDisplayFormat from this object's properties, in the order ID,
			// DocumentTypeID, PrintFormID.
			try { return ValueDisplayFormat.FormatWith(this); }
			catch (FormatException exception)
			{
				// Only FormatException is handled: it is traced and turned into a readable text.
				// Any other exception from FormatWith propagates.
				Trace.WriteLine(exception.ToString());
				return "PrintFormToDocumentType.DisplayFormat references a property that doesn't exist. " + exception.Message;
			}
		}
		#endregion
		#region IDictionaryRecord Members
		/// <summary>
		/// The store is created on first access with this class's getter and setter delegates. The
		/// record has no link tables, so every get or set through it throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
		}
		private KeyValueStore<string, ILinkTable> linkTableStore;
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		/// <summary>
		/// Built lazily like LinkTables. The record has no dictionary lists, so every lookup or
		/// assignment throws ArgumentOutOfRangeException.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		#endregion
		/// <summary>
		/// Backing fields for the two association properties. The serializer writes them, and the
		/// copy constructor leaves them null.
		/// </summary>
		private PrintForm printFormValue;
		private DocumentType documentTypeValue;
    }
}
