/*
 * Defines PrintTaskState, a dictionary record that LINQ to SQL maps to the
 * KERNEL.PRINT_TASK_STATES table, with an ID key, a Name column and the nested state codes
 * NotBuilt, Built and Error. Each property is held in an EditableValue, and the change-tracking,
 * edit and serialization members pass each call to both values, ID first, then Name. The property
 * setters raise PropertyChanging before and PropertyChanged after a real change, while bulk accept
 * and reject raise one pair of events for all properties. The class also publishes a description
 * of itself through two exports, a static property and a lookup by ID, which build the same
 * content.
 */
namespace Ultima.Metadata {
	#region using
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Runtime.Serialization;
	using Ultima.Localization;
	using Ultima.EditableObjects;
	using Ultima.ClassDescriptors;
	using System.ComponentModel.Composition;
	using System.Drawing;
	using Ultima;
	using System.Diagnostics;
	#endregion

	#region PrintTaskState

	/// <summary>
	/// Print task states.
	/// </summary>
	[Serializable, System.Data.Linq.Mapping.Table(Name = "KERNEL.PRINT_TASK_STATES")]
	[LocalizedDisplayName(typeof(Ultima.Metadata.PrintTaskState), "Ultima.Metadata.Classes.Resources", "PrintTaskState")]
	public class PrintTaskState
		: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintTaskState>
	{
		#region PropertyNames

		/// <summary>
		/// Keys used by the indexer, IsPropertyChanged and the descriptor lists; a C# string switch
		/// compares ordinally and case-sensitively, so "id" or "name" are rejected.
		/// </summary>
		private const string idPropertyName = "ID";

		private const string namePropertyName = "Name";

		/// <summary>
		/// Shared by ToString and the descriptor's DisplayFormat; the braced names must stay equal
		/// to property names of this class.
		/// </summary>
		public const string ValueDisplayFormat = @"{ID}, {Name}";

		#endregion

		#region Constructor

		#region PrintTaskState()

		/// <summary>
		/// Both values start fresh here, and the copy constructor calls this first, so a null
		/// source still leaves usable values.
		/// </summary>
		public PrintTaskState()
			: base()
		{
			this.idValue           = new EditableValue<long>();
			this.nameValue         = new EditableValue<string>();
		}

		#endregion

		#region PrintTaskState(PrintTaskState other)

		/// <summary>
		/// Copies only the two property values; with a null source the defaults from this() remain,
		/// and saved and initialized stay false in either case.
		/// </summary>
		public PrintTaskState(PrintTaskState other)
			: this()
		{
			// initialize to other or defaults

			if (other != null) {
				this.idValue = new EditableValue<long>(other.idValue);
				this.nameValue = new EditableValue<string>(other.nameValue);
			}
		}

		#endregion

		#region PrintTaskState(SerializationInfo info, StreamingContext context)

		/// <summary>
		/// Used by the formatter instead of the default constructor, so every field it needs,
		/// including both values, is rebuilt from info here.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected PrintTaskState(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// The additional context object, 0 for ID and 1 for Name, keeps the two values'
			// entries apart inside one SerializationInfo and must match the numbers used in
			// GetObjectData.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
		}

		/// <summary>
		/// Writes the flags under "S" and "I" and then each value with the same 0 and 1 context as
		/// the deserialization constructor reads them back.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
		}

		#endregion

		#region Clone()

		/// <summary>
		/// Cloning goes through the copy constructor, so the clone shares the property values but
		/// not the Saved flag or any event subscribers.
		/// </summary>
		object ICloneable.Clone()
		{
			return new PrintTaskState(this);
		}

		#endregion

		#endregion

		#region Editing (EditableObjects)

		/// <summary>
		/// A null property name in these args is the usual binding signal that every property may
		/// have changed, which is what bulk accept and reject send.
		/// </summary>
		private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#region RejectChanges()

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// With nothing changed no events are raised at all; otherwise one changing/changed
			// pair brackets the reset of both values.
			if (this.IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				nameValue.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		#endregion

		#region AcceptChanges()

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same guard and single event pair as RejectChanges, but each value keeps its current
			// content as the new baseline.
			if (this.IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				nameValue.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		#endregion

		#region IsChanged

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsChanged
		{
			// True when either value reports a change, so one edited property is enough for
			// AcceptChanges and RejectChanges to act.
			get { return idValue.IsChanged || nameValue.IsChanged; }
		}

		#endregion

		#region BeginEdit()

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The three edit methods only forward to the values and raise no property events
			// themselves.
			idValue.BeginEdit();
			nameValue.BeginEdit();
		}

		#endregion

		#region CancelEdit()

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			nameValue.CancelEdit();
		}

		#endregion

		#region EndEdit()

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
		}

		#endregion
		#endregion
		#region INotifyPropertyChanged implementation (INotifyPropertyChanged)
		
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// An event with no subscribers is null, so the check keeps raising it from throwing.
			if (PropertyChanged != null)
				PropertyChanged(this, args);
		}

		#endregion
		#region INotifyPropertyChanging implementation (INotifyPropertyChanging)

		public event PropertyChangingEventHandler PropertyChanging;

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
				PropertyChanging(this, args);
		}

		#endregion

		#region Saved

		/// <summary>
		/// Only set from outside and by deserialization; serialized under "S" together with
		/// initialized under "I".
		/// </summary>
		private bool saved = false;

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool Saved
		{
			get { return saved; }
			set { this.saved = value; }
		}

		#endregion
		#region Initialized

		private bool initialized = false;

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { this.initialized = value; }
		}

		#endregion

		#region ID

		private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

		private EditableValue<long> idValue;

		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true), Browsable(true), LocalizedDisplayName(typeof(Ultima.Metadata.PrintTaskState), "Ultima.Metadata.Classes.Resources", "PrintTaskState_ID")]
		public long ID
		{
			get { return idValue.Value; }
			set
			{
				// Setting ID to 2 when it is already 2 raises nothing; setting it to 3 raises
				// PropertyChanging for "ID", stores 3, then raises PropertyChanged, in that order.
				if (idValue.NotEqualsTo(value)) {
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsIDChanged
		{
			get { return idValue.IsChanged; }
		}
		#endregion
		#region Name

		private static readonly PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
		private static readonly PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");

		private EditableValue<string> nameValue;

		[Column(Name = "NAME", CanBeNull = false), Browsable(true), LocalizedDisplayName(typeof(Ultima.Metadata.PrintTaskState), "Ultima.Metadata.Classes.Resources", "PrintTaskState_Name")]
		public string Name
		{
			get { return nameValue.Value; }
			set
			{
				// Same no-op-on-equal rule and event order as the ID setter.
				if (nameValue.NotEqualsTo(value)) {
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsNameChanged
		{
			get { return nameValue.IsChanged; }
		}
		#endregion
		#region this[Name]

		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Unknown names, null included, fall through the switch and throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName) {
				case idPropertyName: return IsIDChanged;
				case namePropertyName: return IsNameChanged;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName) {
				case idPropertyName: return this.idValue.Value;
				case namePropertyName: return this.nameValue.Value;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// Writes straight into the values, with no equality check and no PropertyChanging or
		/// PropertyChanged; the casts unbox exactly, so a boxed int 2 for "ID" throws
		/// InvalidCastException and null for "ID" throws NullReferenceException.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName) {
				case idPropertyName: this.idValue.Value = (long)value; return;
				case namePropertyName: this.nameValue.Value = (string)value; return;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		#endregion

		#region Equals(object other), Equals(PrintTaskState other), GetHashCode()

		public override bool Equals(object other)
		{
			// A null or non-PrintTaskState argument becomes null through "as" and so compares
			// unequal.
			return this.Equals(other as PrintTaskState);
		}

		public bool Equals(PrintTaskState other)
		{
			if (other == null)
				return false;
			// Two records are equal only when both their ID and their Name values compare equal.
			if (!other.idValue.Equals(this.idValue))
				return false;
			if (!other.nameValue.Equals(this.nameValue))
				return false;
			
			return true;
		}

		public override int GetHashCode()
		{
			// Mixes both value hashes into a fixed seed with XOR, so records that Equals treats as
			// equal yield the same hash as long as the values hash consistently.
			return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode();
		}

		#endregion
		#region ClassDescriptor

		#region StaticClassDescriptor

		#region IEntity Members

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			// Instance access to the same descriptor, which is built anew on every read.
			get { return StaticClassDescriptor; }
		}

		#endregion
		
		/// <summary>
		/// Exported under the "AllDescriptors" contract; each get builds a new
		/// DictionaryDescriptor, so callers should not rely on instance identity.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				DictionaryDescriptor result;
				result = new DictionaryDescriptor();
				// This ID must equal the case value in GetDescriptorByID so both exports describe
				// the same class.
				result.ID = 170;
				result.Name = "PrintTaskState";
				result.Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState");
				result.Type = typeof(Ultima.Metadata.PrintTaskState);
result.ImplementedInterfaces = new List<string>() {"IDictionaryRecord"};
result.TableName = "KERNEL.PRINT_TASK_STATES";
result.MapObjectName = "KERNEL.PRINT_TASK_STATES";
result.SequenceName = "KERNEL.PRINT_TASK_STATES_SEQ";
result.Comments = "Print task states.";
result.Guid = new Guid("1994F916-3AEB-55B1-AEE8-CE0648DA1BE2");
result.DisplayFormat = ValueDisplayFormat;
result.IsCached = false;
result.IsSmall = true;
result.IsKernel = true;
result.TransparentTranslation = false;
result.NotificationEnabled = false;
result.DefaultSearchProperty = namePropertyName;
result.ParentProperty = String.Empty;
result.FilterProperties = new List<string>() {idPropertyName, namePropertyName};
result.IconName = null;
result.LargeIconName = null;
result.Icon = null;
result.LargeIcon = null;
// Column names here mirror the Column attributes: "ID" for the key and "NAME" for Name.
result.Properties = new List<DictionaryPropertyDescriptor>() {
new DictionaryPropertyDescriptor() {
ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState_ID"), Type = PropertyTypes.Integer
, ColumnName = idPropertyName, DefaultValue = String.Empty, Comments = "Identity."
, StringSize = 0, IsRequired = true, IsTranslatable = false
},
new DictionaryPropertyDescriptor() {
ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState_Name"), Type = PropertyTypes.String
, ColumnName = "NAME", DefaultValue = String.Empty, Comments = "Name."
, StringSize = 0, IsRequired = true, IsTranslatable = false
}};
result.LookupProperties = new List<LookupPropertyDescriptor>() {new LookupPropertyDescriptor() {
ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState_Lookup__ID"), Comments = null},
new LookupPropertyDescriptor() {
ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState_Lookup__Name"), Comments = null}};
// Must list the same names and values as the nested Constants class.
result.Constants = new List<DictionaryConstantDescriptor>() {new DictionaryConstantDescriptor() {
ID = 0, Name = "NotBuilt", Value = PrintTaskState.Constants.NotBuilt, Comments = "Task is not built"},
new DictionaryConstantDescriptor() {
ID = 0, Name = "Built", Value = PrintTaskState.Constants.Built, Comments = "Task is built"},
new DictionaryConstantDescriptor() {
ID = 0, Name = "Error", Value = PrintTaskState.Constants.Error, Comments = "Task is invalid"}};
				return result;
			}
		}
		
		/// <summary>
		/// Exported as "DescriptorLocator"; only ID 170 is recognised, and its content must be kept
		/// identical to StaticClassDescriptor.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			DictionaryDescriptor result;
			switch (id) {
				case 170:
result = new DictionaryDescriptor();
result.ID = 170;
result.Name = "PrintTaskState";
result.Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState");
result.Type = typeof(Ultima.Metadata.PrintTaskState);
result.ImplementedInterfaces = new List<string>() {"IDictionaryRecord"};
result.TableName = "KERNEL.PRINT_TASK_STATES";
result.MapObjectName = "KERNEL.PRINT_TASK_STATES";
result.SequenceName = "KERNEL.PRINT_TASK_STATES_SEQ";
result.Comments = "Print task states.";
result.Guid = new Guid("1994F916-3AEB-55B1-AEE8-CE0648DA1BE2");
result.DisplayFormat = ValueDisplayFormat;
result.IsCached = false;
result.IsSmall = true;
result.IsKernel = true;
result.TransparentTranslation = false;
result.NotificationEnabled = false;
result.DefaultSearchProperty = namePropertyName;
result.ParentProperty = String.Empty;
result.FilterProperties = new List<string>() {idPropertyName, namePropertyName};
result.IconName = null;
result.LargeIconName = null;
result.Icon = null;
result.LargeIcon = null;
result.Properties = new List<DictionaryPropertyDescriptor>() {
new DictionaryPropertyDescriptor() {
ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState_ID"), Type = PropertyTypes.Integer
, ColumnName = idPropertyName, DefaultValue = String.Empty, Comments = "Identity."
, StringSize = 0, IsRequired = true, IsTranslatable = false
},
new DictionaryPropertyDescriptor() {
ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState_Name"), Type = PropertyTypes.String
, ColumnName = "NAME", DefaultValue = String.Empty, Comments = "Name."
, StringSize = 0, IsRequired = true, IsTranslatable = false
}};
result.LookupProperties = new List<LookupPropertyDescriptor>() {new LookupPropertyDescriptor() {
ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState_Lookup__ID"), Comments = null},
new LookupPropertyDescriptor() {
ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.PrintTaskState).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskState_Lookup__Name"), Comments = null}};
result.Constants = new List<DictionaryConstantDescriptor>() {new DictionaryConstantDescriptor() {
ID = 0, Name = "NotBuilt", Value = PrintTaskState.Constants.NotBuilt, Comments = "Task is not built"},
new DictionaryConstantDescriptor() {
ID = 0, Name = "Built", Value = PrintTaskState.Constants.Built, Comments = "Task is built"},
new DictionaryConstantDescriptor() {
ID = 0, Name = "Error", Value = PrintTaskState.Constants.Error, Comments = "Task is invalid"}};
					return result;
				// Any other ID returns null, leaving it to other locators to recognise it.
				default:
					return null;
			}
		}
		#endregion

		#endregion

		#region ToString()

		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		/// <returns>Formats PrintTaskState.DisplayFormat</returns>
		public override string ToString()
		{
			// A FormatException from FormatWith is traced and turned into an explanatory string,
			// so ToString does not throw for that case.
			try {
				return ValueDisplayFormat.FormatWith(this);
			} catch (FormatException fe) {
				Trace.WriteLine(fe.ToString());
				return "PrintTaskState.DisplayFormat references a property that doesn't exist. " +fe.Message;
			}
		}

		#endregion

		#region Metadata

		#region LinkTables

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The store is created on first access and then reused for this instance.
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// Both callbacks given to the store throw for any name, because this record has no
			// link tables.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		KeyValueStore<string, ILinkTable> linkTableStore;

		#endregion
		#region DictionaryTables

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// Created lazily like the link-table store; its callbacks likewise throw for any
				// name.
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		#endregion

		#endregion

	/// <summary>
	/// State codes 1, 2 and 3 that the descriptor publishes as NotBuilt, Built and Error.
	/// </summary>
	public static class Constants {
		public const long NotBuilt = 1;
		public const long Built = 2;
		public const long Error = 3;
		}
	}

	#endregion

}
