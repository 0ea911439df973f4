/*
 * Holds one editable record that links a document type to a script by their identities and gives
 * it a display name. It also describes that record to the rest of the system through class
 * descriptors exported with MEF. Each of the four stored values lives in its own EditableValue.
 * The class-level edit, change-tracking, equality and serialization members fan out over them in
 * one fixed order: ID, DocumentTypeID, ScriptID, DisplayName. Typed setters raise PropertyChanging
 * and PropertyChanged, while the string indexer writes values without events. Serialization writes
 * flags, values and references, and the deserializing constructor reads them back in the same
 * order.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.DataAccess;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Drawing;
using Ultima.Localization;
using Ultima.EditableObjects;
using System.ComponentModel.Composition;

namespace Ultima.Metadata
{
	/// <summary>
	/// Document type transaction scripts.
	/// </summary>
	[Serializable]
	[Ultima.Localization.LocalizedDisplayName(typeof(DocumentTypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript")]
	[global::System.Data.Linq.Mapping.Table(Name = "KERNEL.VDOC_TYPE_TSCRIPTS")]
	public class DocumentTypeTransactionScript : Ultima.IDictionaryRecord
	{
		#region Static members

		#region Field name constants

		/// <summary>
		/// ID field name.
		/// </summary>
		private const string idPropertyName = "ID";

		/// <summary>
		/// Document type identity field name.
		/// </summary>
		private const string documentTypeIDPropertyName = "DocumentTypeID";

		/// <summary>
		/// Script identity field name.
		/// </summary>
		private const string scriptIDPropertyName = "ScriptID";

		/// <summary>
		/// Display name field name.
		/// </summary>
		private const string displayNamePropertyName = "DisplayName";

		/// <summary>
		/// Display format.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {DisplayName}, {DocumentTypeID}, {ScriptID}";

		#endregion

		#endregion

		#region Member variables

		/// <summary>
		/// ID.
		/// </summary>
		private EditableValue<long> idValue = new EditableValue<long>();

		/// <summary>
		/// Document type identity.
		/// </summary>
		private EditableValue<long> documentTypeIDValue = new EditableValue<long>(-1);

		/// <summary>
		/// Script identity.
		/// </summary>
		private EditableValue<long> scriptIDValue = new EditableValue<long>(-1);

		/// <summary>
		/// Display name.
		/// </summary>
		private EditableValue<string> displayNameValue = new EditableValue<string>();

		/// <summary>
		/// Document type.
		/// </summary>
		private global::Ultima.Metadata.DocumentType documentType;

		/// <summary>
		/// Script.
		/// </summary>
		private global::Ultima.Metadata.Script script;


		#endregion

		#region Static class descriptor

		/// <summary>
		/// Class descriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Every read builds a new DictionaryDescriptor, so two reads return equal content but
			// different instances; nothing is cached here.
			get
			{
				// ID 135 matches the case in GetDescriptorByID, which builds the same descriptor
				// separately, so both builders must be changed together by hand. The Table
				// attribute on the class uses the MapObjectName value, not TableName.
				var oClassDescriptor = new DictionaryDescriptor
				{
					ID = 135,
					Name = "DocumentTypeTransactionScript",
					Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript"),
					Type = typeof(DocumentTypeTransactionScript),
					ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
					TableName = "KERNEL.DOC_TYPE_TSCRIPTS",
					MapObjectName = "KERNEL.VDOC_TYPE_TSCRIPTS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Document type transaction scripts.",
					Guid = new Guid("d3e2c767-bb00-b3db-6902-209831c41687"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = displayNamePropertyName,
					ParentProperty = string.Empty,
					FilterProperties = new List<string> {idPropertyName, documentTypeIDPropertyName, scriptIDPropertyName, displayNamePropertyName},
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							// Property descriptors follow the order of the field name constants.
							// ID uses its property name as ColumnName, while the other three use
							// the same column names as the Column attributes on the properties.
							// The "-1" default of the two identity columns matches the -1 their
							// EditableValue fields start with.
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_ID"),
							Type = PropertyTypes.Integer,
							ColumnName = idPropertyName, DefaultValue = string.Empty, 
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true, 
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = documentTypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DocumentTypeID"),
							Type = PropertyTypes.Integer,
							ColumnName = "DOCTYPE_OBJ_ID", DefaultValue = "-1", 
							Comments = "Document type identity.",
							StringSize = 0,
							IsRequired = true, 
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = scriptIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_ScriptID"),
							Type = PropertyTypes.Integer,
							ColumnName = "SCRIPT_OBJ_ID", DefaultValue = "-1", 
							Comments = "Script identity.",
							StringSize = 0,
							IsRequired = true, 
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = displayNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DisplayName"),
							Type = PropertyTypes.String,
							ColumnName = "DISPLAY_NAME", DefaultValue = string.Empty, 
							Comments = "Display name.",
							StringSize = 0,
							IsRequired = true, 
							IsTranslatable = false
						}
					},
					References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							// Each reference ties a key property of this record (ThisKey) to the
							// descriptor of the referenced class. GetClassDescriptor is a lambda,
							// so the DocumentType and Script descriptors are only built when the
							// reference is followed, not each time this descriptor is built.
							ID = 0,
							Name = "DocumentType",
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DocumentType"),
							Type = "DocumentType",
							ThisKey = documentTypeIDPropertyName,
							Comments = "Document type.",
							GetClassDescriptor = () => Metadata.DocumentType.StaticClassDescriptor
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "Script",
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Script"),
							Type = "Script",
							ThisKey = scriptIDPropertyName,
							Comments = "Script.",
							GetClassDescriptor = () => Metadata.Script.StaticClassDescriptor
						},
					},
					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							// Lookup properties name the same four properties as FilterProperties,
							// each with its own caption key marked "Lookup__".
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = documentTypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Lookup__DocumentTypeID"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = scriptIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Lookup__ScriptID"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = displayNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Lookup__DisplayName"),
							Comments = null
						}
					}
				};

				return oClassDescriptor;
			}
		}

		#region Descriptor by ID

		/// <summary>
		/// Class Descriptor locator by ID.
		/// </summary>
		[Export("DescriptorLocator")]
		static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Exported as a DescriptorLocator; the only id recognised is 135.
			switch(id)
			{
				// This case rebuilds the descriptor field for field instead of calling
				// StaticClassDescriptor, so edits to one copy are not seen in the other.
				case 135:
				{
					var oClassDescriptor = new DictionaryDescriptor
					{
						ID = 135,
						Name = "DocumentTypeTransactionScript",
						Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript"),
						Type = typeof(DocumentTypeTransactionScript),
						ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
						TableName = "KERNEL.DOC_TYPE_TSCRIPTS",
						MapObjectName = "KERNEL.VDOC_TYPE_TSCRIPTS",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Document type transaction scripts.",
						Guid = new Guid("d3e2c767-bb00-b3db-6902-209831c41687"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = displayNamePropertyName,
						ParentProperty = string.Empty,
						FilterProperties = new List<string> {idPropertyName, documentTypeIDPropertyName, scriptIDPropertyName, displayNamePropertyName},
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<DictionaryPropertyDescriptor>
						{
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_ID"),
								Type = PropertyTypes.Integer,
								ColumnName = idPropertyName, DefaultValue = string.Empty, 
								Comments = "Identity.",
								StringSize = 0, 
								IsRequired = true, 
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = documentTypeIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DocumentTypeID"),
								Type = PropertyTypes.Integer,
								ColumnName = "DOCTYPE_OBJ_ID", DefaultValue = "-1", 
								Comments = "Document type identity.",
								StringSize = 0, 
								IsRequired = true, 
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = scriptIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_ScriptID"),
								Type = PropertyTypes.Integer,
								ColumnName = "SCRIPT_OBJ_ID", DefaultValue = "-1", 
								Comments = "Script identity.",
								StringSize = 0, 
								IsRequired = true, 
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = displayNamePropertyName,
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DisplayName"),
								Type = PropertyTypes.String,
								ColumnName = "DISPLAY_NAME", DefaultValue = string.Empty, 
								Comments = "Display name.",
								StringSize = 0, 
								IsRequired = true, 
								IsTranslatable = false
							}
						},
						References = new List<DictionaryReferenceDescriptor>
						{
							new DictionaryReferenceDescriptor
							{
								ID = 0,
								Name = "DocumentType",
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DocumentType"),
								Type = "DocumentType",
								ThisKey = documentTypeIDPropertyName,
								Comments = "Document type.",
								GetClassDescriptor = () => Metadata.DocumentType.StaticClassDescriptor
							},
							new DictionaryReferenceDescriptor
							{
								ID = 0,
								Name = "Script",
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Script"),
								Type = "Script",
								ThisKey = scriptIDPropertyName,
								Comments = "Script.",
								GetClassDescriptor = () => Metadata.Script.StaticClassDescriptor
							},
						},
						LookupProperties = new List<LookupPropertyDescriptor>
						{
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Lookup__ID"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = documentTypeIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Lookup__DocumentTypeID"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = scriptIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Lookup__ScriptID"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = displayNamePropertyName,
								Caption = ResourceHelper.GetString(typeof(global::Ultima.Metadata.DocumentTypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Lookup__DisplayName"),
								Comments = null
							}
						}
					};


					// Returns from inside the case block, so id 135 never reaches the null return
					// below.
					return oClassDescriptor;
				}
			}
			
			// Returned for every id other than 135, so callers must handle null.
			return null;
		}

		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DocumentTypeTransactionScript()
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public DocumentTypeTransactionScript(DocumentTypeTransactionScript other) : this()
		{
			// A null source leaves all four values as the field initializers created them, so
			// passing null behaves like the default constructor.
			if(other != null)
			{
				// Each value is copied through EditableValue's own copy constructor; the
				// DocumentType and Script references and the saved and initialized flags are not
				// copied, so a copy starts with null references and false flags.
				idValue = new EditableValue<long>(other.idValue);
				documentTypeIDValue = new EditableValue<long>(other.documentTypeIDValue);
				scriptIDValue = new EditableValue<long>(other.scriptIDValue);
				displayNameValue = new EditableValue<string>(other.displayNameValue);
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Deserializing constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocumentTypeTransactionScript(SerializationInfo info, StreamingContext context)
		{
			// i numbers the streaming contexts 0, 1, 2, 3 for ID, DocumentTypeID, ScriptID and
			// DisplayName. GetObjectData hands out the same numbers in the same order, so adding
			// or reordering a value needs the same change in both methods.
			var i = 0;
			// The flags use the short keys "S" and "I", the same keys GetObjectData writes.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");

			idValue = new EditableValue<long>(info, new StreamingContext(context.State, i++));
			documentTypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, i++));
			scriptIDValue = new EditableValue<long>(info, new StreamingContext(context.State, i++));
			displayNameValue = new EditableValue<string>(info, new StreamingContext(context.State, i++));

			// References are restored through the property setters, which only store the field and
			// raise no events; a reference written as null comes back as null.
			DocumentType = (global::Ultima.Metadata.DocumentType)info.GetValue("DocumentType", typeof(global::Ultima.Metadata.DocumentType));
			Script = (global::Ultima.Metadata.Script)info.GetValue("Script", typeof(global::Ultima.Metadata.Script));
		}

		/// <summary>
		/// Serialize DocumentTypeTransactionScript.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Mirrors the deserializing constructor: flags first, then the four values with
			// contexts 0 to 3, then the two references. The reader depends on these keys and on
			// this order of context numbers.
			var i = 0;
			info.AddValue("S", saved);
			info.AddValue("I", initialized);

			idValue.GetObjectData(info, new StreamingContext(context.State, i++));
			documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, i++));
			scriptIDValue.GetObjectData(info, new StreamingContext(context.State, i++));
			displayNameValue.GetObjectData(info, new StreamingContext(context.State, i++));

			// The whole DocumentType and Script objects are written, not just their ids, so they
			// take part in the serialized graph and must themselves be serializable by the
			// formatter in use.
			info.AddValue("DocumentType", DocumentType);
			info.AddValue("Script", Script);
		}

		#endregion


		#region Duplicate object

		object ICloneable.Clone()
		{
			// Goes through the copy constructor, so the clone gets new EditableValue instances and
			// none of the references or flags.
			return new DocumentTypeTransactionScript(this);
		}

		#endregion

		#region IChangeTracking implementation

		/// <summary>
		/// Reject changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Guarded by IsChanged, so listeners hear nothing when no value reports a change.
			if (IsChanged)
			{
				// A null property name in the args is the usual INotifyPropertyChanged signal that
				// any property may have changed; one pair of events covers all four values instead
				// of four pairs.
				OnPropertyChanging(allPropertiesChangingArgs);

				// Each value rolls back through its own EditableValue, and no per-property events
				// are raised for these steps.
				idValue.RejectChanges();
				documentTypeIDValue.RejectChanges();
				scriptIDValue.RejectChanges();
				displayNameValue.RejectChanges();

				// Raised only after all four values are rolled back, so a handler reads the final
				// state of every value.
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accept changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Follows the same pattern as RejectChanges: nothing happens and no event fires unless
			// IsChanged is true.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				documentTypeIDValue.AcceptChanges();
				scriptIDValue.AcceptChanges();
				displayNameValue.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Returns true, if any property has been changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// True if any one of the four values reports a change. The DocumentType and Script
				// references are not tracked, so assigning them never makes the record changed.
				return idValue.IsChanged || documentTypeIDValue.IsChanged || scriptIDValue.IsChanged || displayNameValue.IsChanged;
			}
		}

		#endregion

		#region IEditableObject implementation

		/// <summary>
		/// Begin edit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// There is no object-level edit flag; edit state lives in each EditableValue, and
			// CancelEdit and EndEdit close it for all four together.
			idValue.BeginEdit();
			documentTypeIDValue.BeginEdit();
			scriptIDValue.BeginEdit();
			displayNameValue.BeginEdit();
		}

		/// <summary>
		/// Cancel edit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Unlike RejectChanges, this raises no property events, even when values revert.
			idValue.CancelEdit();
			documentTypeIDValue.CancelEdit();
			scriptIDValue.CancelEdit();
			displayNameValue.CancelEdit();
		}

		/// <summary>
		/// End edit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Also raises no property events.
			idValue.EndEdit();
			documentTypeIDValue.EndEdit();
			scriptIDValue.EndEdit();
			displayNameValue.EndEdit();
		}

		#endregion

		#region PropertyChanged event handling

		/// <summary>
		/// PropertyChanged event.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// On property changed.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The null check means a record with no subscribers raises nothing; the null-named
			// args used by AcceptChanges and RejectChanges pass through unchanged.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}

		#endregion

		#region PropertyChanging event handling

		/// <summary>
		/// PropertyChanging event.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// On property changing.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// Every typed property setter calls this before storing the new value and
			// OnPropertyChanged after it.
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}

		#endregion

		#region IBusinessObject implementation

		/// <summary>
		/// Saved flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			// Saved is a plain flag; apart from this setter, only the deserializing constructor
			// assigns it, restoring it from key "S".
			get
			{
				return saved;
			}
			set
			{
				saved = value;
			}
		}

		#endregion

		#region IEntity implementation

		/// <summary>
		/// Initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized { get { return initialized;}set{initialized = value;} }

		#endregion

		#region Binding support

		/// <summary>
		/// Property by name.
		/// </summary>
		public object this[string propertyName]
		{
			// An unknown name throws ArgumentOutOfRangeException from GetPropertyValue; values
			// come back boxed, for example a long for "ID".
			get { return GetPropertyValue(propertyName); }
			// Writes go straight into the EditableValue. Unlike the typed setters, this raises no
			// PropertyChanging or PropertyChanged events and does not skip equal values.
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Is property changed.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			// Names are matched exactly and case-sensitively against the constants, so "ID"
			// matches but "Id" throws.
			switch(propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case documentTypeIDPropertyName: return IsDocumentTypeIDChanged;
				case scriptIDPropertyName: return IsScriptIDChanged;
				case displayNamePropertyName: return IsDisplayNameChanged;
			}

			throw new ArgumentOutOfRangeException("propertyName");
		}


		/// <summary>
		/// Gets property value by property name.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			// Reads through the typed getters, so the indexer and the properties always agree.
			switch(propertyName)
			{
			case idPropertyName: return ID;
			case documentTypeIDPropertyName: return DocumentTypeID;
			case scriptIDPropertyName: return ScriptID;
			case displayNamePropertyName: return DisplayName;
			}

			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// Sets property value by property name.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			// The casts unbox exactly: the three identity names need a boxed long and DisplayName
			// needs a string or null. A boxed int such as 5 passed for "ID" throws
			// InvalidCastException rather than converting.
			switch(propertyName)
			{
			case idPropertyName: idValue.Value = (long)value; return;
			case documentTypeIDPropertyName: documentTypeIDValue.Value = (long)value; return;
			case scriptIDPropertyName: scriptIDValue.Value = (long)value; return;
			case displayNamePropertyName: displayNameValue.Value = (string)value; return;
			}

			// Reached only for a name that matches none of the four constants.
			throw new ArgumentOutOfRangeException("propertyName");
		}
		#endregion

		#region Properties

		/// <summary>
		/// ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name = idPropertyName, CanBeNull = false, IsPrimaryKey = true, IsDbGenerated = false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocumentTypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_ID")]
		[Browsable(true)]
		public long ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				
				// NotEqualsTo guards the events, so assigning the current value again raises
				// neither event and stores nothing.
				if (idValue.NotEqualsTo(value))
				{
					// Raised before the store, so a PropertyChanging handler still reads the old
					// value through ID; PropertyChanged follows once the new value is in place.
					OnPropertyChanging(idPropertyChangingArgs);
			
					idValue.Value = value;
					
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether ID was changed.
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

		/// <summary>
		/// Document type identity.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name = "DOCTYPE_OBJ_ID", CanBeNull = false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocumentTypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DocumentTypeID")]
		[Browsable(true)]
		public long DocumentTypeID
		{
			get
			{
				return documentTypeIDValue.Value;
			}
			set
			{
				
				// Uses the same guard and event order as ID; the field starts at -1, the default
				// the descriptor declares for this column.
				if (documentTypeIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(documentTypeIDPropertyChangingArgs);
			
					documentTypeIDValue.Value = value;
					
					OnPropertyChanged(documentTypeIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether DocumentTypeID was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDocumentTypeIDChanged
		{
			get
			{
				return documentTypeIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Script identity.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name = "SCRIPT_OBJ_ID", CanBeNull = false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocumentTypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_ScriptID")]
		[Browsable(true)]
		public long ScriptID
		{
			get
			{
				return scriptIDValue.Value;
			}
			set
			{
				
				// Follows the same guard and event order as DocumentTypeID, for the script
				// identity.
				if (scriptIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(scriptIDPropertyChangingArgs);
			
					scriptIDValue.Value = value;
					
					OnPropertyChanged(scriptIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether ScriptID was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsScriptIDChanged
		{
			get
			{
				return scriptIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Display name.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name = "DISPLAY_NAME", CanBeNull = false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocumentTypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DisplayName")]
		[Browsable(true)]
		public string DisplayName
		{
			get
			{
				return displayNameValue.Value;
			}
			set
			{
				
				// Uses the same guard and event order as the identity properties; the comparison
				// of strings is left to NotEqualsTo inside EditableValue.
				if (displayNameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(displayNamePropertyChangingArgs);
			
					displayNameValue.Value = value;
					
					OnPropertyChanged(displayNamePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether DisplayName was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDisplayNameChanged
		{
			get
			{
				return displayNameValue.IsChanged;
			}
		}


		/// <summary>
		/// Document type.
		/// </summary>
		[global::System.Data.Linq.Mapping.Association(OtherKey = "ID", IsForeignKey = true, ThisKey = documentTypeIDPropertyName)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocumentTypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_DocumentType")]
		public global::Ultima.Metadata.DocumentType DocumentType { get => this.documentType; set => this.documentType = value; }

		/// <summary>
		/// Script.
		/// </summary>
		[global::System.Data.Linq.Mapping.Association(OtherKey = "ID", IsForeignKey = true, ThisKey = scriptIDPropertyName)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocumentTypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentTypeTransactionScript_Script")]
		public global::Ultima.Metadata.Script Script { get => this.script; set => this.script = value; }

		#endregion

		#region Equality members

		/// <summary>
		/// Equals.
		/// </summary>
		public override bool Equals(object other)
		{
			// Anything that is not a DocumentTypeTransactionScript, including null, becomes null
			// through the as cast and so compares unequal.
			return Equals(other as DocumentTypeTransactionScript);
		}

		/// <summary>
		/// Typed Equals.
		/// </summary>
		public bool Equals(DocumentTypeTransactionScript other)
		{
			// Compares only the four EditableValue fields and stops at the first difference;
			// DocumentType, Script and the saved and initialized flags play no part.
			if(other == null) { return false; }
			if(!other.idValue.Equals(idValue)) { return false; }
			if(!other.documentTypeIDValue.Equals(documentTypeIDValue)) { return false; }
			if(!other.scriptIDValue.Equals(scriptIDValue)) { return false; }
			if(!other.displayNameValue.Equals(displayNameValue)) { return false; }

			return true;
		}


		/// <summary>
		/// Hash code.
		/// </summary>
		public override int GetHashCode()
		{
			// XORs a fixed seed with the hashes of the same four fields Equals compares, so
			// records equal under Equals hash alike. Since the values are editable, the hash
			// changes with them, so a record must not be edited while it is a key in a hash-based
			// collection.
			return 19088743
				^ idValue.GetHashCode()
				^ documentTypeIDValue.GetHashCode()
				^ scriptIDValue.GetHashCode()
				^ displayNameValue.GetHashCode();
		}

		#endregion

		#region IEntity implementation

		/// <summary>
		/// Class Descriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Returns a newly built descriptor on every read, through StaticClassDescriptor.
				return StaticClassDescriptor;
			}
		}
		#endregion

		#region Object to string conversion

		/// <summary>
		/// Returns string representation of the object.
		/// </summary>
		public override string ToString()
		{
			try
			{
				// The placeholders in ValueDisplayFormat name the four properties of this class,
				// and this object is passed as their source.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException exception)
			{
				// A FormatException is traced and turned into a message string, so ToString does
				// not throw it; other exception types still pass through.
				System.Diagnostics.Trace.WriteLine(exception.ToString());
				return "DocumentTypeTransactionScript.DisplayFormat references a property that doesn't exist. " + exception.Message;
			}
		}

		#endregion

		#region Link tables and dictionary lists

		/// <summary>
		/// Gets key value store of link tables.
		/// </summary>
		Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The store is created on first read and reused afterwards; both of its delegates
				// reject every name, since this record declares no link tables.
				return linkTableStore ?? (linkTableStore = new Ultima.EditableObjects.KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// Throws for any name, so any write through LinkTables fails.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			// Throws for any name, so any read through LinkTables fails.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// Gets key value store of dictionary lists.
		/// </summary>
		Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// Created lazily and reused like LinkTables; its delegates reject every name,
				// since this record has no dictionary lists.
				return dictionaryTableStore ?? (dictionaryTableStore = new Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			// Throws for any name, so any write through DictionaryLists fails.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			// Throws for any name, so any read through DictionaryLists fails.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		/// <summary>
		/// Both stores start null and are filled on first use by the two explicit interface
		/// properties above. They are neither serialized nor copied by the copy constructor.
		/// </summary>
		private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
		private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		#endregion

		#region PropertyChangingEventArgs implementation

		/// <summary>
		/// These args are static and shared by all instances, built once per type, so raising an
		/// event allocates no new args; each pair carries one of the field name constants.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs documentTypeIDPropertyChangingArgs = new PropertyChangingEventArgs(documentTypeIDPropertyName);
		private static PropertyChangedEventArgs documentTypeIDPropertyChangedArgs = new PropertyChangedEventArgs(documentTypeIDPropertyName);
		private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(scriptIDPropertyName);
		private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(scriptIDPropertyName);
		private static PropertyChangingEventArgs displayNamePropertyChangingArgs = new PropertyChangingEventArgs(displayNamePropertyName);
		private static PropertyChangedEventArgs displayNamePropertyChangedArgs = new PropertyChangedEventArgs(displayNamePropertyName);
		/// <summary>
		/// A null property name stands for all properties; only AcceptChanges and RejectChanges use
		/// this pair.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#endregion

		#region Member variables

		/// <summary>
		/// Saved flag.
		/// </summary>
		private bool saved;

		/// <summary>
		/// Initialized flag.
		/// </summary>
		private bool initialized;

		#endregion
	}
}
