/*
 * Holds one row of the KERNEL.ACC_OPERATIONS table (ID, Name, SqlStatement) as an editable record
 * with change tracking, and describes that table to the rest of the system through class
 * descriptors. Each column value lives in an EditableValue, which keeps its own changed and edit
 * state. The public setters raise PropertyChanging before the write and PropertyChanged after it,
 * and only when the value really differs. Edit, accept and reject calls fan out to all three
 * values at once. The static descriptor members build the table, sequence, filter and lookup
 * metadata on every call and publish it through MEF exports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Permissions;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata.Serialization;
using System.ComponentModel.Composition;
using System.Drawing;

namespace Ultima.Metadata
{
	/// <summary>
	/// Access operation.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(Ultima.Metadata.AccOperation), "Ultima.Metadata.Classes.Resources", "AccOperation")]
	[Table(Name = "KERNEL.ACC_OPERATIONS")]
	public class AccOperation: IDictionaryRecord
	{
		/// <summary>
		/// These strings name the properties in the cached event args below and must match the
		/// property names, because the indexer and IsPropertyChanged switch on the same literal
		/// text.
		/// </summary>
		const string idPropertyName = "ID";
		const string namePropertyName = "Name";
		const string sqlStatementPropertyName = "SqlStatement";

		/// <summary>
		/// Each brace token names a property of this class. ToString fills the template from it,
		/// and both descriptors expose it as DisplayFormat, so renaming a property here breaks all
		/// three.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {Name}, {SqlStatement}";
		
		/// <summary>
		/// Every constructor assigns all three values, and every member dereferences them without a
		/// null check.
		/// </summary>
		EditableValue<long> idValue;
		EditableValue<string> nameValue;
		EditableValue<string> sqlStatementValue;

		#region [ ID property. ]
	
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.AccOperation), "Ultima.Metadata.Classes.Resources", "AccOperation_ID")]
		[Browsable(true)]
		public long ID
		{
			get { return idValue.Value; }
			set
			{
				// The guard stops events from firing on a no-op assignment. Setting ID to 5 when
				// it already holds 5 raises neither PropertyChanging nor PropertyChanged.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The args are static and read-only in use, so all instances share one allocation per
		/// property.
		/// </summary>
		static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

		/// <summary>
		/// Reports the flag kept by the value object itself, so it reflects what EditableValue
		/// counts as a change, not what the setter guard compares.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			get { return idValue.IsChanged; }
		}
	
		#endregion

		#region [ Name property. ]
	
		[Column(Name = "NAME", CanBeNull = false)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.AccOperation), "Ultima.Metadata.Classes.Resources", "AccOperation_Name")]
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

		static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged
		{
			get { return nameValue.IsChanged; }
		}
	
		#endregion

		#region [ SqlStatement property. ]
	
		[Column(Name = "SQL_STATEMENT", CanBeNull = false)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.AccOperation), "Ultima.Metadata.Classes.Resources", "AccOperation_SqlStatement")]
		[Browsable(true)]
		public string SqlStatement
		{
			get { return sqlStatementValue.Value; }
			set
			{
				if (sqlStatementValue.NotEqualsTo(value))
				{
					OnPropertyChanging(sqlStatementPropertyChangingArgs);
					sqlStatementValue.Value = value;
					OnPropertyChanged(sqlStatementPropertyChangedArgs);
				}
			}
		}

		static PropertyChangingEventArgs sqlStatementPropertyChangingArgs = new PropertyChangingEventArgs(sqlStatementPropertyName);
		static PropertyChangedEventArgs sqlStatementPropertyChangedArgs = new PropertyChangedEventArgs(sqlStatementPropertyName);

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsSqlStatementChanged
		{
			get { return sqlStatementValue.IsChanged; }
		}
	
		#endregion

		#region [ Default constructor. ]
		
		/// <summary>
		/// Starts each value as a new EditableValue, the state that IsChanged and the edit methods
		/// work from.
		/// </summary>
		public AccOperation()
		{
			idValue = new EditableValue<long>();
			nameValue = new EditableValue<string>();
			sqlStatementValue = new EditableValue<string>();
		}

		#endregion

		#region [ Copy constructor. ]
		
		/// <summary>
		/// The chained default constructor first makes fresh values, and a non-null source then
		/// replaces them with copies. A null source leaves an empty record. The saved and
		/// initialized flags are not copied, so a copy starts with both false.
		/// </summary>
		public AccOperation(AccOperation other)
			: this()
		{
			if (other != null)
			{
				idValue = new EditableValue<long>(other.idValue);
				nameValue = new EditableValue<string>(other.nameValue);
				sqlStatementValue = new EditableValue<string>(other.sqlStatementValue);
			}
		}
		
		#endregion

		#region [ Serialization constructor. ]

		/// <summary>
		/// This constructor does not chain to the default one, so it must assign every field
		/// itself. The indexes 0, 1 and 2 passed in the context must match the ones GetObjectData
		/// writes with.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected AccOperation(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			sqlStatementValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
		}

		#endregion

		#region [ ISerializable Members ]

		/// <summary>
		/// The "S" and "I" keys and the per-field context indexes form the stream layout that the
		/// serialization constructor reads back. Changing a key or an index on one side alone
		/// breaks round-tripping.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			sqlStatementValue.GetObjectData(info, new StreamingContext(context.State, 2));
		}

		#endregion
		
		#region ICloneable Members
		
		/// <summary>
		/// Cloning goes through the copy constructor, so a clone also starts with Saved and
		/// Initialized false.
		/// </summary>
		object ICloneable.Clone()
		{
			return new AccOperation(this);
		}
		
		#endregion

		#region [ IEditableObject Members ]
		
		/// <summary>
		/// Runs only when some value is changed. It brackets the rollback with all-properties
		/// events so bound views refresh every column at once.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				sqlStatementValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Follows the same pattern as RejectChanges, but commits each value's current state
		/// instead of restoring it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				sqlStatementValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// A null property name in these args signals that all properties of the object changed.
		/// </summary>
		static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get 
			{
				// True as soon as any one of the three values reports a change.
				return idValue.IsChanged || nameValue.IsChanged || sqlStatementValue.IsChanged ;
			}
		}

		/// <summary>
		/// The call is forwarded to each value in turn. No events are raised here; whatever edit
		/// state exists lives inside each EditableValue.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			idValue.BeginEdit();
			nameValue.BeginEdit();
			sqlStatementValue.BeginEdit();
		}

		/// <summary>
		/// Forwards the cancel to each value in the same order as BeginEdit, with no change events
		/// raised by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			 idValue.CancelEdit();
			 nameValue.CancelEdit();
			 sqlStatementValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			 idValue.EndEdit();
			 nameValue.EndEdit();
			 sqlStatementValue.EndEdit();
		}
		#endregion
		
		#region [ Event handling infrastructure. ]

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Handlers get this instance as sender, and the shared static args from the caller.
		/// </summary>
		void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
  				PropertyChanged(this, args);
		}

		public event PropertyChangingEventHandler PropertyChanging;

		void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
  				PropertyChanging(this, args);
		}

		#endregion

		#region [ IJournaledObject Member ]

		/// <summary>
		/// Carried through serialization but not read or changed by any other member here. Outside
		/// code sets it through Saved.
		/// </summary>
		bool saved;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}
	
		#endregion

		#region [ IEntity Members ]

		/// <summary>
		/// Exposed only through the explicit IEntity implementation and kept across serialization
		/// with the "I" key.
		/// </summary>
		bool initialized;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}
		#endregion

		#region [ IBusinessObject Members ]

		/// <summary>
		/// Property access by name is checked against the exact, case-sensitive property names.
		/// "Name" works, while the column name "NAME" throws ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Uses the same names as the indexer and gives each one its IsXxxChanged result. An
		/// unknown name throws instead of returning false.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case "ID":
					return IsIDChanged;
				case "Name":
					return IsNameChanged;
				case "SqlStatement":
					return IsSqlStatementChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Reads the backing values directly, so ID comes back as a boxed long.
		/// </summary>
		object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case "ID":
					return idValue.Value;
				case "Name":
					return nameValue.Value;
				case "SqlStatement":
					return sqlStatementValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Writes straight to the backing value, skipping the setter guard, so no PropertyChanging
		/// or PropertyChanged event is raised for changes made through the indexer.
		/// </summary>
		void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case "ID":
					// The unboxing cast needs an exact boxed long. A boxed int 5 throws
					// InvalidCastException, and null throws NullReferenceException, while null is
					// accepted for the two string cases.
					idValue.Value = (long)value;
					return;
				case "Name":
					nameValue.Value = (string)value;
					return;
				case "SqlStatement":
					sqlStatementValue.Value = (string)value;
					return;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion

		#region [ IEquatable<AccOperation> Members ]

        /// <summary>
        /// The as-cast makes any non-AccOperation argument arrive as null, so it compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as AccOperation);
        }

		/// <summary>
		/// Compares the three EditableValue objects field by field and stops at the first
		/// difference. Equality therefore means whatever EditableValue.Equals compares, not just
		/// the public property values.
		/// </summary>
		public bool Equals(AccOperation other)
		{
			if (other == null)
				return false;
            else if (!other.idValue.Equals(idValue))
                return false;
            else if (!other.nameValue.Equals(nameValue))
                return false;
            else if (!other.sqlStatementValue.Equals(sqlStatementValue))
                return false;

			return true;
		}

		#endregion

		#region [ object Members ]
		
		/// <summary>
		/// XORs a fixed seed with the three value hashes, so the result does not depend on the
		/// order of the fields. It changes whenever a value's hash changes, which matters for
		/// records kept in hashed collections.
		/// </summary>
		public override int GetHashCode()
		{
			return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ sqlStatementValue.GetHashCode();
		}
		
		#endregion

		#region [ IHasClassDescriptor ]
		
		/// <summary>
		/// Instance access to the same metadata, so each read builds a new descriptor object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get { return StaticClassDescriptor; }
		}
		
		#endregion

		#region [ IHasStaticClassDescriptor ]
		
		/// <summary>
		/// Exported under the "AllDescriptors" contract. Each get builds a new DictionaryDescriptor
		/// from scratch, so callers should not rely on getting the same instance twice.
		/// GetDescriptorByID builds an equal one, and the two must be kept matching.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
		
			get 
			{
				return new DictionaryDescriptor
					{
						#region [ Base properties. ]
						ID = 101,
						Name = "AccOperation",
						Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation"),
						Type = typeof(Ultima.Metadata.AccOperation),
						ImplementedInterfaces = new List<string>{"IDictionaryRecord"},
						TableName = "KERNEL.ACC_OPERATIONS",
						MapObjectName = "KERNEL.ACC_OPERATIONS",
						SequenceName = "KERNEL.ACC_OPERATIONS_SEQ",
						Comments = "Access operation.",
						Guid = new Guid("42c964a0-7f7a-8611-be05-eff0aa4f8a50"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = true,
						IsKernel = true,
						TransparentTranslation = true,
						NotificationEnabled = false,
						#endregion

						#region [ DictionaryDescriptor properties. ]
						DefaultSearchProperty = "Name",
						ParentProperty = "",
						#endregion

						FilterProperties = new List<string>{"ID", "Name", "SqlStatement"},
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,

						#region [ Properties. ]
						Properties = new List<DictionaryPropertyDescriptor>
						{
							new DictionaryPropertyDescriptor
							{
								// One entry per mapped property, with Name and ColumnName pairing
								// each property with the column in its Column attribute.
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_ID"),
								Type = PropertyTypes.Long,
								ColumnName = "ID",
								DefaultValue = "",
								Comments = "Operation id.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "Name",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_Name"),
								Type = PropertyTypes.String,
								ColumnName = "NAME",
								DefaultValue = "",
								Comments = "Operation name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "SqlStatement",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_SqlStatement"),
								Type = PropertyTypes.String,
								ColumnName = "SQL_STATEMENT",
								DefaultValue = "",
								Comments = "Sql statement.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							}
						},
						#endregion

						#region [ Lookup properties. ]
						LookupProperties = new List<LookupPropertyDescriptor>
						{
							new LookupPropertyDescriptor
							{
								// Lookup entries name the same three properties, each with its own
								// lookup caption resource key.
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_Lookup__ID"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "Name",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_Lookup__Name"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "SqlStatement",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_Lookup__SqlStatement"),
								Comments = null
							}
						},
						#endregion
					};
			}
		}
		
		/// <summary>
		/// Exported under the "DescriptorLocator" contract. It answers only for this class's
		/// descriptor ID, 101, with a descriptor equal to StaticClassDescriptor; any other ID gets
		/// null so other locators can be tried.
		/// </summary>
		[Export("DescriptorLocator")]
		static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 101:
				#region [ DictionaryDescriptor ]
					return new DictionaryDescriptor
					{
						#region [ Base properties. ]
						ID = 101,
						Name = "AccOperation",
						Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation"),
						Type = typeof(Ultima.Metadata.AccOperation),
						ImplementedInterfaces = new List<string>{"IDictionaryRecord"},
						TableName = "KERNEL.ACC_OPERATIONS",
						MapObjectName = "KERNEL.ACC_OPERATIONS",
						SequenceName = "KERNEL.ACC_OPERATIONS_SEQ",
						Comments = "Access operation.",
						Guid = new Guid("42c964a0-7f7a-8611-be05-eff0aa4f8a50"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = true,
						IsKernel = true,
						TransparentTranslation = true,
						NotificationEnabled = false,
						#endregion

						#region [ DictionaryDescriptor properties. ]
						DefaultSearchProperty = "Name",
						ParentProperty = "",
						#endregion

						FilterProperties = new List<string>{"ID", "Name", "SqlStatement"},
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,

						#region [ Properties. ]
						Properties = new List<DictionaryPropertyDescriptor>
						{
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_ID"),
								Type = PropertyTypes.Long,
								ColumnName = "ID",
								DefaultValue = "",
								Comments = "Operation id.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "Name",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_Name"),
								Type = PropertyTypes.String,
								ColumnName = "NAME",
								DefaultValue = "",
								Comments = "Operation name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "SqlStatement",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_SqlStatement"),
								Type = PropertyTypes.String,
								ColumnName = "SQL_STATEMENT",
								DefaultValue = "",
								Comments = "Sql statement.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							}
						},
						#endregion

						#region [ Lookup properties. ]
						LookupProperties = new List<LookupPropertyDescriptor>
						{
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_Lookup__ID"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "Name",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_Lookup__Name"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "SqlStatement",
								Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.AccOperation).Assembly, "Ultima.Metadata.Classes.Resources", "AccOperation_Lookup__SqlStatement"),
								Comments = null
							}
						},
						#endregion
					};
				#endregion

				// Any ID other than 101, including 0 or a negative one, yields null rather than an
				// exception.
				default:
					return null;
			}			
		}
		#endregion
		#region [ Debug helpers ]
		/// <summary>
		/// The formatting error is traced and turned into a message rather than rethrown, so a bad
		/// token in ValueDisplayFormat shows up as text in debugger and log output.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);		
			}
			catch(FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "AccOperation.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		#endregion
			
		/// <summary>
		/// Both stores stay null until first asked for and are not copied, cloned or serialized.
		/// </summary>
		KeyValueStore<string, ILinkTable> linkTableStore;
		KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		#region [ IDictionaryRecord Members ]

		/// <summary>
		/// Creates the store once and reuses it, wiring it to the get and set delegates below.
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
		/// The record has no link tables, so any name given to this delegate throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// Built lazily in the same way as LinkTables, and reused after the first read.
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
		/// The record has no dictionary lists either, so this delegate and its getter throw
		/// ArgumentOutOfRangeException for any name.
		/// </summary>
		void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		#endregion
	}
}
