/*
 * Holds one editable, change-tracked record mapped onto KERNEL.VMOBILE_SERVICES, with six column
 * values, three foreign-key references and a list of metadata tags. Each column lives in its own
 * EditableValue wrapper, and the typed properties, the string indexer,
 * IsChanged/AcceptChanges/RejectChanges, the BeginEdit/CancelEdit/EndEdit trio, Equals/GetHashCode
 * and binary serialization all work through those six wrappers in the same fixed order. Property
 * setters raise PropertyChanging before and PropertyChanged after a real change, while the bulk
 * accept and reject raise one event with a null property name. Static descriptor members describe
 * the class, its columns, references, tag list and lookups, and are exported under contract names
 * so other code can find them by name or by class ID 210.
 */
namespace Ultima.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Diagnostics;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Security;
	using System.Security.Permissions;

	using Ultima;
	using Ultima.Attributes;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;

	using Expression = System.Linq.Expressions.Expression;

	/// <summary>
	/// LINQ to SQL maps this class onto the view KERNEL.VMOBILE_SERVICES, which is the descriptor's
	/// MapObjectName; the descriptor's TableName names KERNEL.MOBILE_SERVICES instead.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.VMOBILE_SERVICES")]
	[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService")]
	public class MobileService : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<MobileService>
	{
		/// <summary>
		/// These names drive the case-sensitive switches in the indexer, IsPropertyChanged,
		/// GetPropertyValue and SetPropertyValue, and the cached event args, so they must match the
		/// property names exactly; "id" in place of "ID" throws ArgumentOutOfRangeException.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string interfaceIDPropertyName = "InterfaceID";
		private const string scriptIDPropertyName = "ScriptID";
		private const string groupIDPropertyName = "GroupID";
		private const string namePropertyName = "Name";
		private const string devCommentsPropertyName = "DevComments";


		/// <summary>
		/// Braced names refer to properties of this record; the same string serves ToString and the
		/// descriptor's DisplayFormat, so a renamed property must be renamed here too.
		/// </summary>
		public const string ValueDisplayFormat = @"{Name}";
		/// <summary>
		/// One wrapper per column holds the current value and its change state; the public
		/// properties read and write only through these wrappers, and all bulk operations visit
		/// them in the order ID, InterfaceID, ScriptID, GroupID, Name, DevComments.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<long> interfaceIDValue;
		private EditableValue<long?> scriptIDValue;
		private EditableValue<long> groupIDValue;
		private EditableValue<string> nameValue;
		private EditableValue<string> devCommentsValue;

		/// <summary>
		/// A new record starts with ID 0, InterfaceID and GroupID at -1, ScriptID null and both
		/// strings null; the Tags handler turns any list change into a "Tags" PropertyChanged
		/// notification.
		/// </summary>
		public MobileService()
		{
			idValue = new EditableValue<long>();
			// The -1 starting values match the DefaultValue "-1" given for InterfaceID and GroupID
			// in the class descriptor.
			interfaceIDValue = new EditableValue<long>(-1L);
			scriptIDValue = new EditableValue<Nullable<long>>();
			groupIDValue = new EditableValue<long>(-1L);
			nameValue = new EditableValue<string>();
			devCommentsValue = new EditableValue<string>();
			Tags = new DictionaryTable<MetadataTag>();
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
		}
		
		/// <summary>
		/// Copies the six column wrappers and the tags from other; with a null other the result
		/// equals a freshly constructed record. Script, ScriptGroup, Interface, Saved and
		/// Initialized are not copied, so they stay null or false on the copy.
		/// </summary>
		public MobileService(MobileService other)
			: this()
		{
			if (other != null) {
				idValue = new EditableValue<long>(other.idValue);
				interfaceIDValue = new EditableValue<long>(other.interfaceIDValue);
				scriptIDValue = new EditableValue<Nullable<long>>(other.scriptIDValue);
				groupIDValue = new EditableValue<long>(other.groupIDValue);
				nameValue = new EditableValue<string>(other.nameValue);
				devCommentsValue = new EditableValue<string>(other.devCommentsValue);
				// this() has already created and hooked a Tags table, so a new table is created
				// here and hooked again; only this second table is reachable through Tags
				// afterwards. Each source tag is passed through the MetadataTag copy constructor,
				// so the copy's list holds new MetadataTag objects.
				Tags = new DictionaryTable<MetadataTag>();
				Tags.CopyFrom(other.Tags, (x) => new MetadataTag(x));
				Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			}
		}

		/// <summary>
		/// ISerializable constructor
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected MobileService(SerializationInfo info, StreamingContext context) {
			// This constructor does not chain to this(), so every wrapper, the tag table and its
			// handler must be set up here explicitly.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The Additional value of each StreamingContext is a field index from 0 to 5, letting
			// the six wrappers share one SerializationInfo; each index must match the one
			// GetObjectData uses for the same field, or values load into the wrong wrapper.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			interfaceIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			scriptIDValue = new EditableValue<Nullable<long>>(info, new StreamingContext(context.State, 2));
			groupIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 4));
			devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			// Without this hook a deserialized record would stop reporting tag-list changes as
			// "Tags" property changes.
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			// The referenced objects are read back as whole objects under the same keys
			// GetObjectData writes.
			Script = (Script)info.GetValue("Script", typeof(Script));
			ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
			Interface = (MobileInterface)info.GetValue("Interface", typeof(MobileInterface));
		}

		/// <summary>
		/// Writes the Saved and Initialized flags under "S" and "I", then each wrapper with its
		/// field index 0 to 5, then the tags and the three references; the deserializing
		/// constructor reads the same keys and indices back.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			interfaceIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			groupIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 4));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 5));
			info.AddValue("Tags", Tags);
			info.AddValue("Script", this.Script);
			info.AddValue("ScriptGroup", this.ScriptGroup);
			info.AddValue("Interface", this.Interface);
		}

		/// <summary>
		/// Cloning goes through the copy constructor, so a clone carries the columns and tags but
		/// no Script, ScriptGroup or Interface reference and no Saved or Initialized flag.
		/// </summary>
		object ICloneable.Clone()
		{
			return new MobileService(this);
		}

		#region Properties

		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_ID")]
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		public long ID {
			get { return idValue.Value; }
			// The NotEqualsTo guard means assigning the current value raises no events; otherwise
			// PropertyChanging fires before the wrapper is written and PropertyChanged after, so
			// listeners see the old value first and the new value second.
			set {
				if (idValue.NotEqualsTo(value)) {
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		[Column(Name = "INTERFACE_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_InterfaceID")]
		public long InterfaceID {
			get { return interfaceIDValue.Value; }
			set {
				if (interfaceIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(interfaceIDPropertyChangingArgs);
					interfaceIDValue.Value = value;
					OnPropertyChanged(interfaceIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The only nullable column; null means no Script is referenced, and the descriptor marks
		/// it as not required.
		/// </summary>
		[Column(Name = "SCRIPT_OBJ_ID", CanBeNull = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_ScriptID")]
		public long? ScriptID {
			get { return scriptIDValue.Value; }
			set {
				if (scriptIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(scriptIDPropertyChangingArgs);
					scriptIDValue.Value = value;
					OnPropertyChanged(scriptIDPropertyChangedArgs);
				}
			}
		}

		[Browsable(true)]
		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_GroupID")]
		[Column(Name = "SCRIPT_GROUP_ID", CanBeNull = false)]
		public long GroupID {
			// GroupID is the key of the ScriptGroup reference, not of a group of services in this
			// class.
			get { return groupIDValue.Value; }
			set {
				if (groupIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(groupIDPropertyChangingArgs);
					groupIDValue.Value = value;
					OnPropertyChanged(groupIDPropertyChangedArgs);
				}
			}
		}

		[Column(Name = "NAME", CanBeNull = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_Name")]
		public string Name {
			get { return nameValue.Value; }
			set {
				if (nameValue.NotEqualsTo(value)) {
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		[Browsable(true)]
		[Column(Name = "DEV_COMMENT", CanBeNull = true)]
		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_DevComments")]
		public string DevComments {
			get { return devCommentsValue.Value; }
			set {
				if (devCommentsValue.NotEqualsTo(value)) {
					OnPropertyChanging(devCommentsPropertyChangingArgs);
					devCommentsValue.Value = value;
					OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Each IsXChanged flag reflects only its own wrapper's change state and raises no event.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged {
			get { return idValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsInterfaceIDChanged {
			get { return interfaceIDValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsScriptIDChanged {
			get { return scriptIDValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsGroupIDChanged {
			get { return groupIDValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged {
			get { return nameValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDevCommentsChanged {
			get { return devCommentsValue.IsChanged; }
		}

		#endregion
	   
		/// <summary>
		/// Restores every wrapper and the tag list in one pass and raises a single changing/changed
		/// pair with a null name, instead of one pair per property; nothing happens, not even
		/// events, when IsChanged is false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				interfaceIDValue.RejectChanges();
				scriptIDValue.RejectChanges();
				groupIDValue.RejectChanges();
				nameValue.RejectChanges();
				devCommentsValue.RejectChanges();
				Tags.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Makes the current values of every wrapper and the tag list the new baseline, so
		/// IsChanged reports false afterwards; like RejectChanges it raises one null-named event
		/// pair only when something had changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				interfaceIDValue.AcceptChanges();
				scriptIDValue.AcceptChanges();
				groupIDValue.AcceptChanges();
				nameValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				Tags.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Unlike IsPropertyChanged, this also counts tag-list changes, so adding a tag alone makes
		/// the record report as changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged {
			get {
				return idValue.IsChanged || interfaceIDValue.IsChanged || scriptIDValue.IsChanged || groupIDValue.IsChanged || nameValue.IsChanged || devCommentsValue.IsChanged || Tags.IsChanged ;
			}
		}
		
		/// <summary>
		/// Only the six column wrappers take part in an edit session; tag edits made between
		/// BeginEdit and CancelEdit are not undone by CancelEdit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			idValue.BeginEdit();
			interfaceIDValue.BeginEdit();
			scriptIDValue.BeginEdit();
			groupIDValue.BeginEdit();
			nameValue.BeginEdit();
			devCommentsValue.BeginEdit();
		}
		
		/// <summary>
		/// Cancels the edit session on every column wrapper in the same order as BeginEdit; the tag
		/// list is left as it is.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			interfaceIDValue.CancelEdit();
			scriptIDValue.CancelEdit();
			groupIDValue.CancelEdit();
			nameValue.CancelEdit();
			devCommentsValue.CancelEdit();
		}
		
		/// <summary>
		/// Ends the edit session on every column wrapper; the tag list is not touched.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			interfaceIDValue.EndEdit();
			scriptIDValue.EndEdit();
			groupIDValue.EndEdit();
			nameValue.EndEdit();
			devCommentsValue.EndEdit();
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged only when at least one handler is subscribed.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null) {
				PropertyChanged(this, args);
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Raises PropertyChanging only when at least one handler is subscribed.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null) {
				PropertyChanging(this, args);
			}
		}
		
		/// <summary>
		/// A null property name is the usual data-binding signal that all properties may have
		/// changed, which is how the bulk accept and reject notify listeners.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// A plain flag with no change tracking or events; it is carried through serialization
		/// under "S" but not through cloning.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved {
			get { return saved; }
			set {
				saved = value;
			}
		}
		private bool saved = false;

		/// <summary>
		/// Reachable only through an IEntity reference; serialized under "I" and reset to false by
		/// the copy constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized {
			get { return initialized; }
			set { initialized = value; }
		}
		private bool initialized = false;
		
		/// <summary>
		/// Reads and writes by property name through GetPropertyValue and SetPropertyValue; unlike
		/// the typed setters, writes through the indexer raise no PropertyChanging or
		/// PropertyChanged events.
		/// </summary>
		public object this[string propertyName]
		{
			get {
				return GetPropertyValue(propertyName);
			}
			set {
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// Covers only the six column names; asking about "Tags" or any other name throws
		/// ArgumentOutOfRangeException, even though IsChanged does count tag changes.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch(propertyName) {
				case idPropertyName: return IsIDChanged;
				case interfaceIDPropertyName: return IsInterfaceIDChanged;
				case scriptIDPropertyName: return IsScriptIDChanged;
				case groupIDPropertyName: return IsGroupIDChanged;
				case namePropertyName: return IsNameChanged;
				case devCommentsPropertyName: return IsDevCommentsChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#region PropertyChanging EventArgs

		/// <summary>
		/// One shared instance per property and direction, reused on every set so a property change
		/// allocates no new event args.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		
		private static PropertyChangingEventArgs interfaceIDPropertyChangingArgs = new PropertyChangingEventArgs(interfaceIDPropertyName);
		private static PropertyChangedEventArgs interfaceIDPropertyChangedArgs = new PropertyChangedEventArgs(interfaceIDPropertyName);
		
		private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(scriptIDPropertyName);
		private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(scriptIDPropertyName);
		
		private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs(groupIDPropertyName);
		private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs(groupIDPropertyName);
		
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);

		/// <summary>
		/// Value-type columns come back boxed, and a ScriptID with no value comes back as null.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch(propertyName) {
				case idPropertyName: return idValue.Value;
				case interfaceIDPropertyName: return interfaceIDValue.Value;
				case scriptIDPropertyName: return scriptIDValue.Value;
				case groupIDPropertyName: return groupIDValue.Value;
				case namePropertyName: return nameValue.Value;
				case devCommentsPropertyName: return devCommentsValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Each cast unboxes to the exact column type, so this["ID"] = 5 with a boxed int throws
		/// InvalidCastException while 5L works; ScriptID accepts null. The wrapper is written
		/// directly, so no change events fire.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName) {
				case idPropertyName: idValue.Value = (long)value; break;
				case interfaceIDPropertyName: interfaceIDValue.Value = (long)value; break;
				case scriptIDPropertyName: scriptIDValue.Value = (long?)value; break;
				case groupIDPropertyName: groupIDValue.Value = (long)value; break;
				case namePropertyName: nameValue.Value = (string)value; break;
				case devCommentsPropertyName: devCommentsValue.Value = (string)value; break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion

		#region Equals And Hashcode Implementation

		/// <summary>
		/// Any object that is not a MobileService, including null, becomes null through the as cast
		/// and so compares unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as MobileService);
		}
		
		/// <summary>
		/// Two records are equal when every column wrapper compares equal and their tag lists hold
		/// equal tags in the same order; references, Saved and Initialized are not compared.
		/// </summary>
		public bool Equals(MobileService	other)
		{
			if (other == null) {
			  return false;
			}
			if (!other.idValue.Equals(this.idValue)) {
				return false;
			}
			if (!other.interfaceIDValue.Equals(this.interfaceIDValue)) {
				return false;
			}
			if (!other.scriptIDValue.Equals(this.scriptIDValue)) {
				return false;
			}
			if (!other.groupIDValue.Equals(this.groupIDValue)) {
				return false;
			}
			if (!other.nameValue.Equals(this.nameValue)) {
				return false;
			}
			if (!other.devCommentsValue.Equals(this.devCommentsValue)) {
				return false;
			}
			if ((null == other.Tags) != (null == this.Tags)) {
				return false;
			}
			// Counts are compared first so lists of different lengths fail before SequenceEqual
			// walks them; two lists holding tags A,B and B,A are unequal because the order
			// matters.
			if ((null != other.Tags) 
					&& ((other.Tags.Count != this.Tags.Count) 
					|| (!other.Tags.SequenceEqual(this.Tags)))) {
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// The hash XORs a fixed seed with the six wrapper hashes; Tags are left out, which keeps
		/// equal records at equal hashes but means a record whose columns change gets a new hash
		/// and should not be changed while it sits in a hash-based collection.
		/// </summary>
		public override int GetHashCode()
		{
			return 19088743
				^ idValue.GetHashCode()
				^ interfaceIDValue.GetHashCode()
				^ scriptIDValue.GetHashCode()
				^ groupIDValue.GetHashCode()
				^ nameValue.GetHashCode()
				^ devCommentsValue.GetHashCode()
				;
		}

		#endregion

		#region IClassDescriptor Implementation

		/// <summary>
		/// Returns the same description as StaticClassDescriptor for this instance's class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

		/// <summary>
		/// Each read builds a new descriptor and repeats every resource lookup, so callers that
		/// need it often should keep the result. It is exported under the contract name
		/// "AllDescriptors", and its ID 210 is the one GetDescriptorByID recognizes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor { get { return new DictionaryDescriptor() {
			ID = 210,
			Name = @"MobileService",
			Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService"),
			Type = typeof(MobileService),
			ImplementedInterfaces = new List<string> () { "IDictionaryRecord" },
			TableName = "KERNEL.MOBILE_SERVICES",
			MapObjectName = "KERNEL.VMOBILE_SERVICES",
			SequenceName = "KERNEL.OBJECTS_SEQ",
			Comments = @"Mobile services.",
			Guid = new Guid(@"6dcbd222d6f8342d3b73b25ae1bd399b"),
			DisplayFormat = ValueDisplayFormat,
			IsCached = false,
			IsSmall = false,
			IsKernel = true,
			TransparentTranslation = false,
			NotificationEnabled = true,
			DefaultSearchProperty = @"Name",
			ParentProperty = String.Empty,
			FilterProperties = new List<string> () { "ID", "InterfaceID", "ScriptID", "GroupID", "Name", "DevComments" },
			IconName = @"ClassIcons\Service.png",
			LargeIconName = @"ClassIcons\ServiceLarge.png",
			Icon = global::Ultima.Localization.ResourceHelper.GetObject(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_CmdIcon") as System.Drawing.Bitmap,
			LargeIcon = global::Ultima.Localization.ResourceHelper.GetObject(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_LargeCmdIcon") as System.Drawing.Bitmap,
			Properties = new List<DictionaryPropertyDescriptor>() {
				new DictionaryPropertyDescriptor() {
					// Property entries follow the same order as the wrappers and FilterProperties;
					// both long and string columns are listed, the long ones under
					// PropertyTypes.Int, and the DefaultValue "-1" on InterfaceID and GroupID
					// matches the constructor.
					ID = 0,
					Name = @"ID",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_ID"),
					Type = PropertyTypes.Int,
					ColumnName = @"ID",
					DefaultValue = String.Empty,
					Comments = @"Identity.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor() {
					ID = 0,
					Name = @"InterfaceID",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_InterfaceID"),
					Type = PropertyTypes.Int,
					ColumnName = @"INTERFACE_OBJ_ID",
					DefaultValue = @"-1",
					Comments = @"Interface identity.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor() {
					ID = 0,
					Name = @"ScriptID",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_ScriptID"),
					Type = PropertyTypes.Int,
					ColumnName = @"SCRIPT_OBJ_ID",
					DefaultValue = String.Empty,
					Comments = @"Script identity.",
					StringSize = 0,
					IsRequired = false,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor() {
					ID = 0,
					Name = @"GroupID",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_GroupID"),
					Type = PropertyTypes.Int,
					ColumnName = @"SCRIPT_GROUP_ID",
					DefaultValue = @"-1",
					Comments = @"Script group identity.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor() {
					ID = 0,
					Name = @"Name",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Name"),
					Type = PropertyTypes.String,
					ColumnName = @"NAME",
					DefaultValue = String.Empty,
					Comments = @"Name.",
					StringSize = 0,
					IsRequired = false,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor() {
					ID = 0,
					Name = @"DevComments",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_DevComments"),
					Type = PropertyTypes.String,
					ColumnName = @"DEV_COMMENT",
					DefaultValue = String.Empty,
					Comments = @"Developer's comments.",
					StringSize = 0,
					IsRequired = false,
					IsTranslatable = false
				}
			},
			References = new List<DictionaryReferenceDescriptor> () {
				new DictionaryReferenceDescriptor() {
					// ThisKey names the property on this class that holds the foreign key,
					// matching the Association attributes on Script, ScriptGroup and Interface;
					// the GetClassDescriptor lambdas defer building the other class's descriptor
					// until it is asked for.
					ID = 0,
					Name = @"Script",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Script"),
					Type = @"Script",
					ThisKey = @"ScriptID",
					Comments = @"Script.",
					GetClassDescriptor = () => global::Ultima.Metadata.Script.StaticClassDescriptor
				},
				new DictionaryReferenceDescriptor() {
					ID = 0,
					Name = @"ScriptGroup",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_ScriptGroup"),
					Type = @"ScriptGroup",
					ThisKey = @"GroupID",
					Comments = @"Script group.",
					GetClassDescriptor = () => global::Ultima.Metadata.ScriptGroup.StaticClassDescriptor
				},
				new DictionaryReferenceDescriptor() {
					ID = 0,
					Name = @"Interface",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Interface"),
					Type = @"MobileInterface",
					ThisKey = @"InterfaceID",
					Comments = @"Interface.",
					GetClassDescriptor = () => MobileInterface.StaticClassDescriptor
				}
			},
			Lists = new List<DictionaryListDescriptor>() {
				new DictionaryListDescriptor() {
					// Tags are linked through RefObjectID on MetadataTag, the same key the
					// Association attribute on the Tags property uses against this record's ID.
					Name = @"Tags",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Tags"),
					Type = "MetadataTag",
					OtherKey = "RefObjectID",
					Comments = @"Metadata tags.",
					GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
				}
			},
			LookupProperties = new List<LookupPropertyDescriptor>() {
				new LookupPropertyDescriptor() {
					// The lookup shows ID and Name, with Name also being the DefaultSearchProperty
					// and the only field in the display format.
					ID = 0,
					Name = @"ID",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Lookup__ID"),
					Comments = null
				},
				new LookupPropertyDescriptor() {
					ID = 0,
					Name = @"Name",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Lookup__Name"),
					Comments = null
				}
			}
		}; } }

		/// <summary>
		/// Exported under the contract name "DescriptorLocator" so other code can resolve a
		/// descriptor from a class ID; the body for 210 repeats StaticClassDescriptor entry for
		/// entry, so any change to one must be made to the other or the two lookups would disagree.
		/// </summary>
		[System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
		   // Only ID 210 is known here; every other ID falls through the switch.
		   switch(id) {
			case  210: {
				return new DictionaryDescriptor() {
					ID = 210,
					Name = @"MobileService",
					Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService"),
					Type = typeof(MobileService),
					ImplementedInterfaces = new List<string> () { "IDictionaryRecord" },
					TableName = "KERNEL.MOBILE_SERVICES",
					MapObjectName = "KERNEL.VMOBILE_SERVICES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = @"Mobile services.",
					Guid = new Guid(@"6dcbd222d6f8342d3b73b25ae1bd399b"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = true,
					DefaultSearchProperty = @"Name",
					ParentProperty = String.Empty,
					FilterProperties = new List<string> () { "ID", "InterfaceID", "ScriptID", "GroupID", "Name", "DevComments" },
					IconName = @"ClassIcons\Service.png",
					LargeIconName = @"ClassIcons\ServiceLarge.png",
					Icon = global::Ultima.Localization.ResourceHelper.GetObject(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_CmdIcon") as System.Drawing.Bitmap,
					LargeIcon = global::Ultima.Localization.ResourceHelper.GetObject(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_LargeCmdIcon") as System.Drawing.Bitmap,
					Properties = new List<DictionaryPropertyDescriptor>() {
						new DictionaryPropertyDescriptor() {
							ID = 0,
							Name = @"ID",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_ID"),
							Type = PropertyTypes.Int,
							ColumnName = @"ID",
							DefaultValue = String.Empty,
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor() {
							ID = 0,
							Name = @"InterfaceID",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_InterfaceID"),
							Type = PropertyTypes.Int,
							ColumnName = @"INTERFACE_OBJ_ID",
							DefaultValue = @"-1",
							Comments = @"Interface identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor() {
							ID = 0,
							Name = @"ScriptID",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_ScriptID"),
							Type = PropertyTypes.Int,
							ColumnName = @"SCRIPT_OBJ_ID",
							DefaultValue = String.Empty,
							Comments = @"Script identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor() {
							ID = 0,
							Name = @"GroupID",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_GroupID"),
							Type = PropertyTypes.Int,
							ColumnName = @"SCRIPT_GROUP_ID",
							DefaultValue = @"-1",
							Comments = @"Script group identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor() {
							ID = 0,
							Name = @"Name",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Name"),
							Type = PropertyTypes.String,
							ColumnName = @"NAME",
							DefaultValue = String.Empty,
							Comments = @"Name.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor() {
							ID = 0,
							Name = @"DevComments",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_DevComments"),
							Type = PropertyTypes.String,
							ColumnName = @"DEV_COMMENT",
							DefaultValue = String.Empty,
							Comments = @"Developer's comments.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}
					},
					References = new List<DictionaryReferenceDescriptor> () {
						new DictionaryReferenceDescriptor() {
							ID = 0,
							Name = @"Script",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Script"),
							Type = @"Script",
							ThisKey = @"ScriptID",
							Comments = @"Script.",
							GetClassDescriptor = () => global::Ultima.Metadata.Script.StaticClassDescriptor
						},
						new DictionaryReferenceDescriptor() {
							ID = 0,
							Name = @"ScriptGroup",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_ScriptGroup"),
							Type = @"ScriptGroup",
							ThisKey = @"GroupID",
							Comments = @"Script group.",
							GetClassDescriptor = () => global::Ultima.Metadata.ScriptGroup.StaticClassDescriptor
						},
						new DictionaryReferenceDescriptor() {
							ID = 0,
							Name = @"Interface",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Interface"),
							Type = @"MobileInterface",
							ThisKey = @"InterfaceID",
							Comments = @"Interface.",
							GetClassDescriptor = () => MobileInterface.StaticClassDescriptor
						}
					},
					Lists = new List<DictionaryListDescriptor>() {
						new DictionaryListDescriptor() {
							Name = @"Tags",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = @"Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
						}
					},
					LookupProperties = new List<LookupPropertyDescriptor>() {
						new LookupPropertyDescriptor() {
							ID = 0,
							Name = @"ID",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor() {
							ID = 0,
							Name = @"Name",
							Caption = ResourceHelper.GetString(typeof(MobileService).Assembly, "Ultima.Metadata.Classes.Resources", "MobileService_Lookup__Name"),
							Comments = null
						}
					}
				};
			}
		   }
			// A null result tells the caller that this class does not own the requested ID.
			return null;
		}

		#endregion
		
		#region ToString
		
		/// <summary>
		/// Formats ValueDisplayFormat against this record, so with the current format the text
		/// comes from Name; a FormatException is written to the trace and turned into an
		/// explanatory string instead of being thrown.
		/// </summary>
		public override string ToString()
		{
			try {
				return ValueDisplayFormat.FormatWith(this);
			} catch (FormatException ex) {
				Trace.WriteLine(ex.ToString());
				return "MobileService.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		
		#endregion

		#region IDictionaryRecord Members

		/// <summary>
		/// The store is created on first access and reused afterwards; both of its delegates throw
		/// ArgumentOutOfRangeException for every name, so this record exposes no link tables.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get {
				if (this.linkTableStore == null)
				{
					this.linkTableStore = new KeyValueStore<string, ILinkTable>(
						this.GetLinkTable,
						this.SetLinkTable);
				}
				return this.linkTableStore;
			}
		}

		private KeyValueStore<string, ILinkTable> linkTableStore;
			   
		/// <summary>
		/// Any link table name is rejected.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// Any link table name is rejected.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)	 
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// Created on first access and reused; reads and writes go to GetDictionaryTable and
		/// SetDictionaryTable, where "Tags" is the only accepted name.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get {
				if (this.dictionaryTableStore == null)
				{
					this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(
						this.GetDictionaryTable,
						this.SetDictionaryTable);
				}
				return this.dictionaryTableStore;
			}
		}

		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		/// <summary>
		/// Loads the given records into the existing Tags table rather than replacing it, so the
		/// ListChanged handler stays attached; AcceptChanges right after makes the loaded tags the
		/// baseline, so later RejectChanges returns to them.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName) {
				case "Tags": Tags.CopyFrom(dictionaryTableRecords);
									 Tags.AcceptChanges();
								break;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// Returns the live Tags table, so changes made through the result show up in this record's
		/// IsChanged.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName) {
				case "Tags": return this.Tags;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion

		/// <summary>
		/// A plain field with no change tracking or events; setting Script does not update
		/// ScriptID, and it is serialized but not copied by Clone.
		/// </summary>
		private Script Script_ = null;
		[Association(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_Script")]
		public Script Script {
			get { return Script_; }
			set { Script_ = value; }
		}

		/// <summary>
		/// Like Script, this is not kept in step with GroupID and raises no events when set.
		/// </summary>
		private ScriptGroup ScriptGroup_ = null;
		[Association(IsForeignKey = true, ThisKey = "GroupID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_ScriptGroup")]
		public ScriptGroup ScriptGroup {
			get { return ScriptGroup_; }
			set { ScriptGroup_ = value; }
		}

		/// <summary>
		/// Like Script, this is not kept in step with InterfaceID and raises no events when set.
		/// </summary>
		private MobileInterface Interface_ = null;
		[Association(IsForeignKey = true, ThisKey = "InterfaceID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(MobileService), "Ultima.Metadata.Classes.Resources", "MobileService_Interface")]
		public MobileInterface Interface {
			get { return Interface_; }
			set { Interface_ = value; }
		}

		/// <summary>
		/// Set only by the constructors; each constructor also subscribes its ListChanged handler,
		/// so outside code can change the list's contents but not replace it.
		/// </summary>
		private DictionaryTable<MetadataTag> Tags_;

		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags {
			get { return Tags_; }
			private set { Tags_ = value; }
		}
	}
}
