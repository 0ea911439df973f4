namespace Ultima.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Runtime.Serialization;
	using System.Reflection;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Linq;
	using System.Text;
	using Ultima;
	using Ultima.EditableObjects;
	using Ultima.ClassDescriptors;
	using Ultima.Localization;

	/// <summary>
	/// Script groups.
	/// </summary>
	[Serializable()]
	[Table(Name = "KERNEL.SCRIPT_GROUPS")]
	[LocalizedDisplayName(typeof(ScriptGroup), "Ultima.Metadata.Classes.Resources", "ScriptGroup")]
	public class ScriptGroup : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<ScriptGroup>
	{
		// Private property name constants

		private const string idPropertyName = "ID";
		/// <summary>
		/// These strings serve as switch labels, descriptor property names and notification names.
		/// Each must equal its C# property name, or binding and the indexer stop matching.
		/// </summary>
		private const string namePropertyName = "Name";
		private const string parentIDPropertyName = "ParentID";

		// Public constants

		public static class Constants
		{
			/// <summary>
			/// These ids are also published by both descriptor builders. Changing or adding one
			/// here means changing both Constants lists as well.
			/// </summary>
			public const long CustomReports = 58;			// Custom reports
			public const long ColumnProviders = 60;			// Column providers
			public const long Default = 1;					// Default
			public const long Dictionaries = 50;			// Dictionary event scripts
			public const long DictionaryCommand = 12;		// Commands for dictionary records
			public const long DictionaryListCommand = 16;	// Commands for dictionary lists
			public const long Documents = 51;				// Document event scripts
			public const long DocumentCommand = 18;			// Document command
			public const long DocumentListCommand = 19;		// Commands for document lists
			public const long Interface = 8;				// General-purpose service interfaces
			public const long MobileInterface = 73;			// Mobile interface
			public const long MobileService = 74;			// Mobile service
			public const long PrintForm = 6;				// Print form
			public const long Service = 7;					// General-purpose services
			public const long Task = 22;					// Scheduled tasks
			public const long Totals = 53;					// Total event scripts
			public const long TotalDrivers = 77;			// Total drivers
			public const long Transactions = 70;			// Transaction scripts
			public const long TransactionValidator = 79;	// Transaction validator
			public const long UserCommand = 5;				// User command
			public const long WebService = 9;				// Web service
		}

		// Value constants

		public const string ValueDisplayFormat = "{Name}";

		// Value holders

		private EditableValue<long> idValue;
		/// <summary>
		/// Each holder keeps its current value and change state. The property setters, IsChanged
		/// and the edit methods all go through these holders.
		/// </summary>
		private EditableValue<string> nameValue;
		private EditableValue<long?> parentIDValue;

		// Entity state

		private bool saved;
		/// <summary>
		/// This is serialized under the key "I" but not carried over by the copy constructor.
		/// </summary>
		private bool initialized;

		// Key value stores

		private KeyValueStore<string, ILinkTable> linkTableStore;
		/// <summary>
		/// This stays null until DictionaryLists is first read.
		/// </summary>
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		// Associations

		private ScriptGroup parent;

		// Public properties

		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(ScriptGroup), "Ultima.Metadata.Classes.Resources", "ScriptGroup_ID")]
		[Browsable(true)]
		public long ID
		{
			get { return this.idValue.Value; }
			set {
				// The guard keeps an unchanged value from raising events. When the value does
				// change, PropertyChanging fires before the write and PropertyChanged fires after
				// it.
				if (this.idValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(ScriptGroup.idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(ScriptGroup.idPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// The column name "NAME" must match the ColumnName in both descriptors. The same holds for
		/// "PARENT_ID" below.
		/// </summary>
		[Column(Name = "NAME", CanBeNull = false)]
		[LocalizedDisplayName(typeof(ScriptGroup), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Name")]
		[Browsable(true)]
		public string Name
		{
			get { return this.nameValue.Value; }
			set {
				if (this.nameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(ScriptGroup.namePropertyChangingArgs);
					this.nameValue.Value = value;
					this.OnPropertyChanged(ScriptGroup.namePropertyChangedArgs);
				}
			}
		}
		[Column(Name = "PARENT_ID", CanBeNull = true)]
		[LocalizedDisplayName(typeof(ScriptGroup), "Ultima.Metadata.Classes.Resources", "ScriptGroup_ParentID")]
		[Browsable(true)]
		public long? ParentID
		{
			get { return this.parentIDValue.Value; }
			set {
				if (this.parentIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(ScriptGroup.parentIDPropertyChangingArgs);
					this.parentIDValue.Value = value;
					this.OnPropertyChanged(ScriptGroup.parentIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// The association joins ParentID to ID. Setting Parent changes neither ParentID nor the
		/// dirty state, and it raises no notifications.
		/// </summary>
		[LocalizedDisplayName(typeof(ScriptGroup), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Parent")]
		[Association(IsForeignKey = true, ThisKey = "ParentID", OtherKey = "ID")]
		public ScriptGroup Parent {
			get { return this.parent; }
			set { this.parent = value; }
		}
		#region Property IsChanged

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			get { return this.idValue.IsChanged; }
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged
		{
			get { return this.nameValue.IsChanged; }
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsParentIDChanged
		{
			get { return this.parentIDValue.IsChanged; }
		}
		#endregion

		/// <summary>
		/// Default constructor.
		/// </summary>

		public ScriptGroup()
		{
			// Initialize value holders

			this.idValue = new EditableValue<long>();
			this.nameValue = new EditableValue<string>();
			this.parentIDValue = new EditableValue<long?>();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="other">Object to initialize values from.</param>
		public ScriptGroup(ScriptGroup other)	: this()
		{
			// Copy property values

			// NOTE: Do not (shallow) copy entity relations

			if (other != null)
			{
				// Only the value holders are copied. Parent, Saved and Initialized are not, so a
				// copy, including one made by Clone, starts with Parent null and Saved false. A
				// null argument leaves the empty holders made by this().
				this.idValue = new EditableValue<long>(other.idValue);
				this.nameValue = new EditableValue<string>(other.nameValue);
				this.parentIDValue = new EditableValue<long?>(other.parentIDValue);
			}
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">Serialization data.</param>
		/// <param name="context">Serialization context.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected ScriptGroup(SerializationInfo info, StreamingContext context)
		{
			// Retrieve if saved to database

			this.saved = info.GetBoolean("S");

			// Retrieve if initialized

			this.initialized = info.GetBoolean("I");

			// Initialize value holders

			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			// The second StreamingContext argument is the slot index each value holder uses for
			// its entries: 0 for ID, 1 for Name, 2 for ParentID. GetObjectData writes with the
			// same indices, so the two lists must change together and keep the same numbering.
			this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			// The Parent association is serialized as a whole object below. Each ancestor in the
			// chain is written along with this group.
			this.parentIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 2));

			// Retrieve associations

			this.Parent = (ScriptGroup) info.GetValue("Parent", typeof(ScriptGroup));
		}

		/// <summary>
		/// Make data available for serialization
		/// </summary>
		/// <param name="info">Serialization data</param>
		/// <param name="context">Serialization context</param>
		[SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.StreamingContext.#ctor(System.Runtime.Serialization.StreamingContextStates,System.Object)")]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Extract if saved to database

			info.AddValue("S", this.saved);

			// Extract if initialized

			info.AddValue("I", this.initialized);

			// Extract value holders

			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			// The slot indices must match the serialization constructor, which reads ID from 0,
			// Name from 1 and ParentID from 2. Adding a property means giving it the next free
			// index in both places.
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.parentIDValue.GetObjectData(info, new StreamingContext(context.State, 2));

			// Extract associations

			info.AddValue("Parent", this.Parent);
		}

		/// <summary>
		/// Clone this object.
		/// </summary>
		/// <returns>A copy of this object.</returns>
		object ICloneable.Clone()
		{
			// Invoke type safe clone

			return new ScriptGroup(this);
		}

		#region Changes

		/// <summary>
		/// Rejects changes made since the last AcceptChanges call.
		/// </summary>
		/// <remarks>
		/// AcceptChanges calls occur automatically after successfully persisting
		/// a dirty (added or changed) object. Explicit calls to AcceptChanges can
		/// also be made to accept changes made up to that point. Explicit calls to
		/// RejectChanges rollback changes made since the last explicit or implicit
		/// call to AcceptChanges. The rollback will not attempt to recover the
		/// initial property values of objects retrieved from the database. However,
		/// collection properties will be resynchronized to the current value of their
		/// initialized members.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// If any changes

			if (this.IsChanged)
			{
				// Announce all properties changing

				this.OnPropertyChanging(ScriptGroup.allPropertiesChangingArgs);

				// Reject changes for all property holders

				this.idValue.RejectChanges();
				// Events are raised only when something is dirty. Calling this on an unchanged
				// object does nothing.
				this.nameValue.RejectChanges();
				this.parentIDValue.RejectChanges();

				// Announce all properties changed

				this.OnPropertyChanged(ScriptGroup.allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// AcceptChanges clears the dirty state of an object since either
		/// initialization or the last time AcceptChanges was called.
		/// </summary>
		/// <remarks>
		/// AcceptChanges calls occur automatically after successfully persisting
		/// a dirty (added or changed) object. Explicit calls to AcceptChanges can
		/// also be made to accept changes made up to that point. Explicit calls to
		/// RejectChanges rollback changes made since the last explicit or implicit
		/// call to AcceptChanges.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// If any changes

			if (this.IsChanged)
			{
				// Announce all properties changing

				this.OnPropertyChanging(ScriptGroup.allPropertiesChangingArgs);

				// Accept changes for all property holders

				this.idValue.AcceptChanges();
				// The values stay as they are, but the IsXChanged flags reset. That is why the
				// all-properties notifications are still raised around this step.
				this.nameValue.AcceptChanges();
				this.parentIDValue.AcceptChanges();

				// Announce all properties changed

				this.OnPropertyChanged(ScriptGroup.allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Determines if this object is dirty (added or changed since Load/AcceptChanges).
		/// </summary>
		/// <returns>True if AcceptChanges has not been called since last change.</returns>
		/// <remarks>
		/// By default, only changed (and added) objects are written to the database. To override
		/// this behavior explicitly call the Save method (since db.Save honors this flag).
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			// The trailing false only closes the chain of ORs and does not affect the result. A
			// new property needs its holder's IsChanged added here.
			get  {
				return
					this.idValue.IsChanged ||
					this.nameValue.IsChanged ||
					this.parentIDValue.IsChanged ||
				false;
			}
		}

		#region Transaction Support

		/// <summary>
		/// Each holder is forwarded the call in turn. None of these edit methods raise property
		/// notifications, unlike RejectChanges.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Begin edit in all property holders

			this.idValue.BeginEdit();
			this.nameValue.BeginEdit();
			this.parentIDValue.BeginEdit();
		}

		/// <summary>
		/// Values are restored inside the holders without PropertyChanging or PropertyChanged being
		/// raised.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Cancel edit in all property holders

			this.idValue.CancelEdit();
			this.nameValue.CancelEdit();
			this.parentIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// End edit in all property holders

			this.idValue.EndEdit();
			this.nameValue.EndEdit();
			this.parentIDValue.EndEdit();
		}

		#endregion

		// Events

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// Raise property changed event

			if (this.PropertyChanged != null) this.PropertyChanged(this, args);
		}

		public event PropertyChangingEventHandler PropertyChanging;

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// Raise property changing event

			if (this.PropertyChanging != null) this.PropertyChanging(this, args);
		}

		#endregion

		#region IEntity Members

		// NOTE: These members are not browsable in UI and not intended for general use

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]	// Intentionally "false"
		public bool Saved {
			// This is serialized under the key "S". A copy made by the copy constructor starts
			// with false.
			get { return this.saved; }
			set { this.saved = value; }
		}
		[Browsable(false)]	// Intentionally "false"
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized {
			get { return this.initialized; }
			set { this.initialized = value; }
		}

		#endregion

		#region IDictionaryRecord Members

		/// <summary>
		/// The store is created on first access and reused after that. Its delegates route to
		/// GetLinkTable and SetLinkTable.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// Return key value store

				return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
			}
		}

		/// <summary>
		/// No link table names are mapped, so every name throws ArgumentOutOfRangeException.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// Assign link table records per name

			switch (linkTableName)
			{
			default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Every name reaches the default case and throws ArgumentOutOfRangeException.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			// Return link table records per name

			switch (linkTableName)
			{
			default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// The store is created on first access. Its delegates route to GetDictionaryTable and
		/// SetDictionaryTable.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// Return key value store

				return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
			}
		}

		/// <summary>
		/// No dictionary list names are mapped, so assignments through DictionaryLists always
		/// throw.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			// Assign dictionary table records per name

			switch (dictionaryTableName)
			{
			default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// Every name reaches the default case and throws ArgumentOutOfRangeException.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			// Return dictionary table records per name

			switch (dictionaryTableName)
			{
			default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion

		#region Property Helpers

		/// <summary>
		/// Dynamic property accessor (same as GetPropertyValue/SetPropertyValue methods).
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		public object this[string propertyName]
		{
			// An unknown name throws ArgumentOutOfRangeException. The setter raises no change
			// notifications, unlike the typed properties.
			get { return this.GetPropertyValue(propertyName); }
			set { this.SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Determines if the value of a given property has changed since load/save.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>True if the value of the given property has changed, otherwise false.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// Names are matched exactly and are case-sensitive against the private name constants.
			// Anything else throws ArgumentOutOfRangeException.
			switch (propertyName)
			{
			case ScriptGroup.idPropertyName: return this.IsIDChanged;
			case ScriptGroup.namePropertyName: return this.IsNameChanged;
			case ScriptGroup.parentIDPropertyName: return this.IsParentIDChanged;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			// Return selected property

			switch (propertyName)
			{
			// The value is returned boxed, and a ParentID with no parent comes back as null.
			case ScriptGroup.idPropertyName: return this.idValue.Value;
			case ScriptGroup.namePropertyName: return this.nameValue.Value;
			case ScriptGroup.parentIDPropertyName: return this.parentIDValue.Value;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// This writes straight into the value holders, so it skips the NotEqualsTo check and
		/// raises no PropertyChanging or PropertyChanged events. A value of the wrong type throws
		/// InvalidCastException. A null value for ID throws on unboxing, while null is accepted for
		/// Name and ParentID.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			// Assign selected property

			switch (propertyName)
			{
			case ScriptGroup.idPropertyName: this.idValue.Value = (long) value; return;
			case ScriptGroup.namePropertyName: this.nameValue.Value = (string) value; return;
			case ScriptGroup.parentIDPropertyName: this.parentIDValue.Value = (long?) value; return;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion

		#region Object Semantics

		// Equality semantics defined as same type with same values (even if different instances)

		public override bool Equals(object other)
		{
			// Safe conversion of argument to strong type

			return this.Equals(other as ScriptGroup);
		}

		/// <summary>
		/// Only the three value holders are compared. Parent, Saved and Initialized are ignored, so
		/// two instances with equal values are equal even if they are separate objects.
		/// </summary>
		public bool Equals(ScriptGroup other)
		{
			// If no object

			if (other == null) return false;

			// If any value different

			if (!other.idValue.Equals(this.idValue)) return false;
			if (!other.nameValue.Equals(this.nameValue)) return false;
			if (!other.parentIDValue.Equals(this.parentIDValue)) return false;

			// Else all values same

			return true;
		}

		/// <summary>
		/// The hash code follows the same holders that Equals compares, so equal objects hash
		/// alike. Because it tracks current values, an instance must not be edited while it is a
		/// key in a hash-based collection.
		/// </summary>
		public override int GetHashCode()
		{
			// Composite of entity type and value hash codes

			return

				0x01234567 ^

				this.idValue.GetHashCode() ^
				this.nameValue.GetHashCode() ^
				this.parentIDValue.GetHashCode() ^
			0;
		}

		#endregion

		#region IBusinessObject Members

		/// <summary>
		/// Class descriptor (same as GetClassDescriptor method).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]	// Intentionally "false"
		public IClassDescriptor ClassDescriptor
		{
			// This returns a freshly built descriptor on each read, the same as
			// StaticClassDescriptor.
			get { return StaticClassDescriptor; }
		}

		/// <summary>
		/// Static class descriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]

		[Export("AllDescriptors")]			// NOTE: The MEF for 4.5 requires Object or a fwd declared [Import] attribute

		public static IClassDescriptor StaticClassDescriptor
		{
			// Every read builds a new descriptor and looks up all of its captions again. Callers
			// get separate instances, so a change made to one is not seen through another.
			[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
			get
			{
				// Return new instance of this objects descriptor

				return new DictionaryDescriptor
				{
					// Build metadata

					ID = 174,
					Name = "ScriptGroup",
					Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup"),
					Type = typeof(ScriptGroup),
					ImplementedInterfaces = new List<string>
					{
						"IDictionaryRecord",
					},
					// Additional metadata

					TableName = "KERNEL.SCRIPT_GROUPS",
					MapObjectName = "KERNEL.SCRIPT_GROUPS",
					SequenceName = "KERNEL.SCRIPT_GROUPS_SEQ",
					Comments = "Script groups.",
					Guid = new Guid("5300889f-3f22-6011-b8d3-4723bac07183"),
					DisplayFormat = ValueDisplayFormat,

					// Descriptor extensions

					IsCached = false,
					IsSmall = true,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = ScriptGroup.namePropertyName,
					ParentProperty = ScriptGroup.parentIDPropertyName,
					FilterProperties = new List<string>
					{
						ScriptGroup.idPropertyName, 
						ScriptGroup.namePropertyName, 
						ScriptGroup.parentIDPropertyName, 
					},

					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					// Property descriptors

					Properties = new List<DictionaryPropertyDescriptor>
					{
						// Scalar properties

						new DictionaryPropertyDescriptor
						{
							// Scalar

							ID = 0,
							Name = ScriptGroup.idPropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = ScriptGroup.idPropertyName,
							DefaultValue = string.Empty,
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							// Scalar

							ID = 0,
							Name = ScriptGroup.namePropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Name"),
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
							// Scalar

							ID = 0,
							Name = ScriptGroup.parentIDPropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_ParentID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PARENT_ID",
							DefaultValue = string.Empty,
							Comments = "Parent identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
					},

					// Reference descriptors

					References = new List<DictionaryReferenceDescriptor>
					{
						// Reference property (implementation detail: a lambda is used to reference StaticClassDescriptor before its declaration)

						new DictionaryReferenceDescriptor		// ScriptGroup Parent
						{
							// GetClassDescriptor is a lambda, so the parent's descriptor is built
							// only when it is asked for. Building it here directly would recurse
							// without end, because Parent refers back to this same type.
							ID = 0,
							Name = "Parent",
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Parent"),
							Type = "ScriptGroup",
							ThisKey = ScriptGroup.parentIDPropertyName,
							Comments = "Parent group.",
							GetClassDescriptor = () => StaticClassDescriptor,
						},
					},

					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							// ID and Name are the properties listed for lookup, each with its own
							// localized caption key.
							ID = 0,
							Name = ScriptGroup.idPropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Lookup__ID"),
							Comments = null,
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = ScriptGroup.namePropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Lookup__Name"),
							Comments = null,
						},
					},
					
					Constants = new List<DictionaryConstantDescriptor>
					{
						new DictionaryConstantDescriptor
						{
							// Each Name and Value pair here must match the Constants class, for
							// example CustomReports = 58. The same list is repeated in
							// GetDescriptorByID.
							ID = 0,
							Name = "CustomReports",
							Comments = "Custom reports",
							Value = ScriptGroup.Constants.CustomReports,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "ColumnProviders",
							Comments = "Column providers",
							Value = ScriptGroup.Constants.ColumnProviders,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Default",
							Comments = "Default",
							Value = ScriptGroup.Constants.Default,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Dictionaries",
							Comments = "Dictionary event scripts",
							Value = ScriptGroup.Constants.Dictionaries,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "DictionaryCommand",
							Comments = "Commands for dictionary records",
							Value = ScriptGroup.Constants.DictionaryCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "DictionaryListCommand",
							Comments = "Commands for dictionary lists",
							Value = ScriptGroup.Constants.DictionaryListCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Documents",
							Comments = "Document event scripts",
							Value = ScriptGroup.Constants.Documents,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "DocumentCommand",
							Comments = "Document command",
							Value = ScriptGroup.Constants.DocumentCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "DocumentListCommand",
							Comments = "Commands for document lists",
							Value = ScriptGroup.Constants.DocumentListCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Interface",
							Comments = "General-purpose service interfaces",
							Value = ScriptGroup.Constants.Interface,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "MobileInterface",
							Comments = "Mobile interface",
							Value = ScriptGroup.Constants.MobileInterface,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "MobileService",
							Comments = "Mobile service",
							Value = ScriptGroup.Constants.MobileService,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "PrintForm",
							Comments = "Print form",
							Value = ScriptGroup.Constants.PrintForm,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Service",
							Comments = "General-purpose services",
							Value = ScriptGroup.Constants.Service,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Task",
							Comments = "Scheduled tasks",
							Value = ScriptGroup.Constants.Task,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Totals",
							Comments = "Total event scripts",
							Value = ScriptGroup.Constants.Totals,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "TotalDrivers",
							Comments = "Total drivers",
							Value = ScriptGroup.Constants.TotalDrivers,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Transactions",
							Comments = "Transaction scripts",
							Value = ScriptGroup.Constants.Transactions,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "TransactionValidator",
							Comments = "Transaction validator",
							Value = ScriptGroup.Constants.TransactionValidator,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "UserCommand",
							Comments = "User command",
							Value = ScriptGroup.Constants.UserCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "WebService",
							Comments = "Web service",
							Value = ScriptGroup.Constants.WebService,
						},
					},
				};
			}
		}

		// Sync static/late descriptors

		[Export("DescriptorLocator")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// This rebuilds the same descriptor as StaticClassDescriptor for ID 174, and the two
			// copies must be kept identical by hand. Any other ID returns null.
			switch (id)
			{

			// Return descriptor by first instance

			case 174: return new DictionaryDescriptor
				{
					// Build metadata

					ID = 174,
					Name = "ScriptGroup",
					Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup"),
					Type = typeof(ScriptGroup),
					ImplementedInterfaces = new List<string>
					{
						"IDictionaryRecord",
					},
					// Additional metadata

					TableName = "KERNEL.SCRIPT_GROUPS",
					MapObjectName = "KERNEL.SCRIPT_GROUPS",
					SequenceName = "KERNEL.SCRIPT_GROUPS_SEQ",
					Comments = "Script groups.",
					Guid = new Guid("5300889f-3f22-6011-b8d3-4723bac07183"),
					DisplayFormat = ValueDisplayFormat,

					// Descriptor extensions

					IsCached = false,
					IsSmall = true,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = ScriptGroup.namePropertyName,
					ParentProperty = ScriptGroup.parentIDPropertyName,
					FilterProperties = new List<string>
					{
						ScriptGroup.idPropertyName, 
						ScriptGroup.namePropertyName, 
						ScriptGroup.parentIDPropertyName, 
					},

					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					// Property descriptors

					Properties = new List<DictionaryPropertyDescriptor>
					{
						// Scalar properties

						new DictionaryPropertyDescriptor
						{
							// Scalar

							ID = 0,
							Name = ScriptGroup.idPropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = ScriptGroup.idPropertyName,
							DefaultValue = string.Empty,
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							// Scalar

							ID = 0,
							Name = ScriptGroup.namePropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Name"),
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
							// Scalar

							ID = 0,
							Name = ScriptGroup.parentIDPropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_ParentID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PARENT_ID",
							DefaultValue = string.Empty,
							Comments = "Parent identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
					},

					// Reference descriptors

					References = new List<DictionaryReferenceDescriptor>
					{
						// Reference property (implementation detail: a lambda is used to reference StaticClassDescriptor before its declaration)

						new DictionaryReferenceDescriptor		// ScriptGroup Parent
						{
							ID = 0,
							Name = "Parent",
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Parent"),
							Type = "ScriptGroup",
							ThisKey = ScriptGroup.parentIDPropertyName,
							Comments = "Parent group.",
							GetClassDescriptor = () => StaticClassDescriptor,
						},
					},

					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = ScriptGroup.idPropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Lookup__ID"),
							Comments = null,
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = ScriptGroup.namePropertyName,
							Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "ScriptGroup_Lookup__Name"),
							Comments = null,
						},
					},
					
					Constants = new List<DictionaryConstantDescriptor>
					{
						new DictionaryConstantDescriptor
						{
							// This must stay identical to the constants list in
							// StaticClassDescriptor and to the Constants class.
							ID = 0,
							Name = "CustomReports",
							Comments = "Custom reports",
							Value = ScriptGroup.Constants.CustomReports,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "ColumnProviders",
							Comments = "Column providers",
							Value = ScriptGroup.Constants.ColumnProviders,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Default",
							Comments = "Default",
							Value = ScriptGroup.Constants.Default,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Dictionaries",
							Comments = "Dictionary event scripts",
							Value = ScriptGroup.Constants.Dictionaries,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "DictionaryCommand",
							Comments = "Commands for dictionary records",
							Value = ScriptGroup.Constants.DictionaryCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "DictionaryListCommand",
							Comments = "Commands for dictionary lists",
							Value = ScriptGroup.Constants.DictionaryListCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Documents",
							Comments = "Document event scripts",
							Value = ScriptGroup.Constants.Documents,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "DocumentCommand",
							Comments = "Document command",
							Value = ScriptGroup.Constants.DocumentCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "DocumentListCommand",
							Comments = "Commands for document lists",
							Value = ScriptGroup.Constants.DocumentListCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Interface",
							Comments = "General-purpose service interfaces",
							Value = ScriptGroup.Constants.Interface,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "MobileInterface",
							Comments = "Mobile interface",
							Value = ScriptGroup.Constants.MobileInterface,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "MobileService",
							Comments = "Mobile service",
							Value = ScriptGroup.Constants.MobileService,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "PrintForm",
							Comments = "Print form",
							Value = ScriptGroup.Constants.PrintForm,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Service",
							Comments = "General-purpose services",
							Value = ScriptGroup.Constants.Service,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Task",
							Comments = "Scheduled tasks",
							Value = ScriptGroup.Constants.Task,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Totals",
							Comments = "Total event scripts",
							Value = ScriptGroup.Constants.Totals,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "TotalDrivers",
							Comments = "Total drivers",
							Value = ScriptGroup.Constants.TotalDrivers,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Transactions",
							Comments = "Transaction scripts",
							Value = ScriptGroup.Constants.Transactions,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "TransactionValidator",
							Comments = "Transaction validator",
							Value = ScriptGroup.Constants.TransactionValidator,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "UserCommand",
							Comments = "User command",
							Value = ScriptGroup.Constants.UserCommand,
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "WebService",
							Comments = "Web service",
							Value = ScriptGroup.Constants.WebService,
						},
					},
				};
			

			// Unknown

			default: return null;
			}
		}

		#endregion

		/// <summary>
		/// Returns a string representation of this instance using the current DisplayFormat property,
		/// or the default format if none specified. In either case, formats are evaluated using the
		/// Ultima string extensions.
		/// </summary>
		/// <returns>A string representation of this instance.</returns>
		public override string ToString()
		{
			// Return formatted display value

			try { return ValueDisplayFormat.FormatWith(this); }
			catch (FormatException exception) { Trace.WriteLine(exception.ToString()); return "ScriptGroup.DisplayFormat references a property that" + " doesn't exist. " + exception.Message; }
		}

		#region Property Change Arguments

		// Property name change notification arguments

		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(ScriptGroup.idPropertyName);
		/// <summary>
		/// These argument objects are static and shared by every instance and every change, so no
		/// new one is allocated for each property set.
		/// </summary>
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(ScriptGroup.idPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(ScriptGroup.namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(ScriptGroup.namePropertyName);
		private static PropertyChangingEventArgs parentIDPropertyChangingArgs = new PropertyChangingEventArgs(ScriptGroup.parentIDPropertyName);
		private static PropertyChangedEventArgs parentIDPropertyChangedArgs = new PropertyChangedEventArgs(ScriptGroup.parentIDPropertyName);

		/// <summary>
		/// A null property name in these arguments tells listeners that every property may have
		/// changed. RejectChanges and AcceptChanges use them because all the IsXChanged flags can
		/// flip together.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#endregion
	}
}
