/*
 * A link-table record pairs a role ID with a module ID and maps to KERNEL.ROLE_MODULES_EXT, where
 * the two columns together form the primary key. Each ID lives in an EditableValue<long>, and the
 * class passes every change-tracking and edit-session call to both holders, so the record counts
 * as changed when either one is. Property setters raise PropertyChanging before a write and
 * PropertyChanged after it, while the accept and reject calls raise both events with a null name.
 * Serialization stores the saved and initialized flags under short keys and lets each holder write
 * itself, using context numbers 0 and 1 to keep them apart. Static descriptors are exported
 * through MEF so the metadata layer can find this type by descriptor ID 310.
 */
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace Ultima.Metadata
{
	[Serializable()]
	[Table(Name="KERNEL.ROLE_MODULES_EXT")]
	[LocalizedDisplayName(typeof(RoleModuleExt), "Ultima.Metadata.Classes.Resources", "RoleModuleExt")]
	public class RoleModuleExt : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RoleModuleExt>
	{
		/// <summary>
		/// These strings are shared by the indexer switches, the cached event args and the
		/// descriptor filter lists, so they must match the public property names exactly.
		/// </summary>
		private const string roleIDPropertyName = "RoleID";

		private const string moduleIDPropertyName = "ModuleID";

		public const string ValueDisplayFormat = "";

		/// <summary>
		/// Holds the role ID together with its change-tracking and edit-session state, which
		/// IsRoleIDChanged, IsChanged and the accept, reject and edit calls read or update.
		/// </summary>
		private EditableValue<long> roleIDValue;

		private EditableValue<long> moduleIDValue;

		[Column(Name="ROLE_ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(RoleModuleExt), "Ultima.Metadata.Classes.Resources", "RoleModuleExt_RoleID")]
		public long RoleID
		{
			get {
				return roleIDValue.Value;
			}
			set {
				// Events fire only when NotEqualsTo reports a difference, so assigning the current
				// value again raises neither PropertyChanging nor PropertyChanged.
				if (roleIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		[Column(Name="MODULE_OBJ_ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(RoleModuleExt), "Ultima.Metadata.Classes.Resources", "RoleModuleExt_ModuleID")]
		public long ModuleID
		{
			get {
				return moduleIDValue.Value;
			}
			set {
				if (moduleIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(moduleIDPropertyChangingArgs);
					moduleIDValue.Value = value;
					OnPropertyChanged(moduleIDPropertyChangedArgs);
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged
		{
			get {
				return roleIDValue.IsChanged;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsModuleIDChanged
		{
			get {
				return moduleIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Both holders are created fresh, so a new record has default IDs of 0 and the saved and
		/// initialized flags are false.
		/// </summary>
		public RoleModuleExt()
		{
			roleIDValue = new EditableValue<long>();
			moduleIDValue = new EditableValue<long>();
		}

		/// <summary>
		/// Chaining to this() first means a null argument still gives a usable empty record; only
		/// the two value holders are copied, so saved and initialized keep their defaults in the
		/// copy.
		/// </summary>
		public RoleModuleExt(RoleModuleExt other)
			: this()
		{
			if (other != null)
			{
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				moduleIDValue = new EditableValue<long>(other.moduleIDValue);
			}
		}

		/// <summary>
		/// This does not chain to this(). The context numbers 0 and 1 must match the ones
		/// GetObjectData uses, or each holder would read the other's entries from the shared
		/// SerializationInfo.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RoleModuleExt(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			moduleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
		}

		/// <summary>
		/// The keys "S" and "I" must stay in step with the deserialization constructor above.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			moduleIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
		}

		/// <summary>
		/// The clone is built by the copy constructor, so it carries both IDs and their tracking
		/// state but not the Saved or initialized flags.
		/// </summary>
		object ICloneable.Clone()
		{
			return new RoleModuleExt(this);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Nothing is raised when neither value has changed. Otherwise both holders are
			// reverted between a single pair of null-named events, which listeners treat as all
			// properties changing.
			if ( IsChanged )
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				moduleIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// This mirrors RejectChanges, but each holder keeps its current value as the new
			// baseline instead of reverting.
			if ( IsChanged )
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				moduleIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get {
				// The non-short-circuit | evaluates both holders' IsChanged; the result is true
				// when either ID differs from its accepted value.
				return roleIDValue.IsChanged
					| moduleIDValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Edit-session calls go to each holder in turn. A matching EndEdit or CancelEdit is
			// expected after BeginEdit so both values leave the session together.
			roleIDValue.BeginEdit();
			moduleIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			roleIDValue.CancelEdit();
			moduleIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			roleIDValue.EndEdit();
			moduleIDValue.EndEdit();
		}

		private PropertyChangedEventHandler propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			add {
				// Lock-free subscribe: the delegate is read, a combined delegate is built, and
				// CompareExchange installs it only if the field still holds the snapshot. If
				// another thread swapped it in between, the loop retries with the newer value.
				PropertyChangedEventHandler propertyChanged = this.propertyChanged;
				PropertyChangedEventHandler snapshot;
				do
				{
					snapshot = propertyChanged;
					PropertyChangedEventHandler newValue = (PropertyChangedEventHandler) Delegate.Combine(snapshot, value);
					propertyChanged = Interlocked.CompareExchange(ref this.propertyChanged, newValue, snapshot);
				} while (!ReferenceEquals(propertyChanged, snapshot));
			}
			remove {
				PropertyChangedEventHandler propertyChanged = this.propertyChanged;
				PropertyChangedEventHandler snapshot;
				do
				{
					snapshot = propertyChanged;
					PropertyChangedEventHandler newValue = (PropertyChangedEventHandler) Delegate.Remove(snapshot, value);
					propertyChanged = Interlocked.CompareExchange(ref this.propertyChanged, newValue, snapshot);
				} while (!ReferenceEquals(propertyChanged, snapshot));
			}
		}

		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// Handlers are invoked only when at least one is subscribed.
			if ( propertyChanged != null )
				this.propertyChanged(this, args);
		}

		private PropertyChangingEventHandler propertyChanging;

		public event PropertyChangingEventHandler PropertyChanging
		{
			add {
				PropertyChangingEventHandler propertyChanging = this.propertyChanging;
				PropertyChangingEventHandler snapshot;
				do
				{
					snapshot = propertyChanging;
					PropertyChangingEventHandler newValue = (PropertyChangingEventHandler) Delegate.Combine(snapshot, value);
					propertyChanging = Interlocked.CompareExchange(ref this.propertyChanging, newValue, snapshot);
				} while (!ReferenceEquals(propertyChanging, snapshot));
			}
			remove {
				PropertyChangingEventHandler propertyChanging = this.propertyChanging;
				PropertyChangingEventHandler snapshot;
				do
				{
					snapshot = propertyChanging;
					PropertyChangingEventHandler newValue = (PropertyChangingEventHandler) Delegate.Remove(snapshot, value);
					propertyChanging = Interlocked.CompareExchange(ref this.propertyChanging, newValue, snapshot);
				} while (!ReferenceEquals(propertyChanging, snapshot));
			}
		}

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if ( propertyChanging != null )
				this.propertyChanging(this, args);
		}

		/// <summary>
		/// This flag is set from outside or restored by deserialization. Neither AcceptChanges nor
		/// RejectChanges touches it, and the copy constructor does not carry it over.
		/// </summary>
		private bool saved;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			get {
				return this.saved;
			}
			set {
				this.saved = value;
			}
		}

		/// <summary>
		/// This is exposed only through the explicit IEntity.Initialized implementation, so callers
		/// need an IEntity reference to read or set it.
		/// </summary>
		private bool initialized;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			get {
				return this.initialized;
			}
			set {
				this.initialized = value;
			}
		}

		/// <summary>
		/// This gives access by name. An unknown name throws ArgumentOutOfRangeException, and
		/// unlike the typed setters, the set path raises no PropertyChanging or PropertyChanged
		/// events.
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
		/// Only "RoleID" and "ModuleID" are recognised; any other name, including null, throws.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case roleIDPropertyName: return IsRoleIDChanged;
				case moduleIDPropertyName: return IsModuleIDChanged;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case roleIDPropertyName: return roleIDValue.Value;
				case moduleIDPropertyName: return moduleIDValue.Value;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case roleIDPropertyName:
					// The value is unboxed straight to long, so a boxed int such as (object)5
					// throws InvalidCastException instead of widening.
					roleIDValue.Value = (long) value;
					return;
				case moduleIDPropertyName:
					moduleIDValue.Value = (long) value;
					return;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// These event-args instances are static, so every record and every change reuses the same
		/// objects instead of allocating new ones.
		/// </summary>
		private static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		private static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
		private static PropertyChangingEventArgs moduleIDPropertyChangingArgs = new PropertyChangingEventArgs(moduleIDPropertyName);
		private static PropertyChangedEventArgs moduleIDPropertyChangedArgs = new PropertyChangedEventArgs(moduleIDPropertyName);
		/// <summary>
		/// A null property name tells listeners that every property may have changed; the accept
		/// and reject paths use these.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		public override bool Equals(object other)
		{
			// Objects that are not RoleModuleExt become null through the as cast and so compare
			// unequal.
			return Equals(other as RoleModuleExt);
		}

		/// <summary>
		/// Equality is decided by EditableValue.Equals on both holders, checked role first and
		/// module second, with the first mismatch returning false.
		/// </summary>
		public bool Equals(RoleModuleExt other)
		{
			if (other == null)     // can't be equal to null
				return false;
			else if (!other.roleIDValue.Equals(this.roleIDValue))
				return false;
			else if (!other.moduleIDValue.Equals(this.moduleIDValue))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// The constant is XOR-combined with both holder hashes, which are the same holders
			// that Equals compares.
			return 19088743 ^ this.roleIDValue.GetHashCode() ^ this.moduleIDValue.GetHashCode();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get {
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Each read builds a new descriptor and looks up the captions in the resources again; the
		/// Export attribute publishes it under the "AllDescriptors" contract. Both properties are
		/// flagged as required primary-key Int64 columns.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get {
				return new LinkTableDescriptor() { ID = 310, Name = "RoleModuleExt", Caption = ResourceHelper.GetString(typeof(RoleModuleExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModuleExt"), Type = typeof(RoleModuleExt), ImplementedInterfaces = new List<string>() { "ILinkTableRecord" }, TableName = "KERNEL.ROLE_MODULES_EXT", MapObjectName = "KERNEL.ROLE_MODULES_EXT", Comments = "Role modules.", FilterProperties = new List<string>() { roleIDPropertyName, moduleIDPropertyName }, DisplayFormat = String.Empty, IsKernel = true, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null, Properties = new List<LinkTablePropertyDescriptor> { 
						new LinkTablePropertyDescriptor() { ID = 0, Name = roleIDPropertyName, Caption = ResourceHelper.GetString(typeof(RoleModuleExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModuleExt_RoleID"), Type = PropertyTypes.Int64, ColumnName = "ROLE_ID", DefaultValue = String.Empty, Comments = "Role ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true },
						new LinkTablePropertyDescriptor() { ID = 0, Name = moduleIDPropertyName, Caption = ResourceHelper.GetString(typeof(RoleModuleExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModuleExt_ModuleID"), Type = PropertyTypes.Int64, ColumnName = "MODULE_OBJ_ID", DefaultValue = String.Empty, Comments = "Module ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true }
					}
				};
			}
		}

		/// <summary>
		/// This is exported as a "DescriptorLocator" part even though it is private. It returns a
		/// descriptor built the same way as StaticClassDescriptor for ID 310 and null for any other
		/// ID.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 310: return new LinkTableDescriptor() { ID = 310, Name = "RoleModuleExt", Caption = ResourceHelper.GetString(typeof(RoleModuleExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModuleExt"), Type = typeof(RoleModuleExt), ImplementedInterfaces = new List<string>() { "ILinkTableRecord" }, TableName = "KERNEL.ROLE_MODULES_EXT", MapObjectName = "KERNEL.ROLE_MODULES_EXT", Comments = "Role modules.", FilterProperties = new List<string>() { roleIDPropertyName, moduleIDPropertyName }, DisplayFormat = String.Empty, IsKernel = true, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null, Properties = new List<LinkTablePropertyDescriptor> { 
						new LinkTablePropertyDescriptor() { ID = 0, Name = roleIDPropertyName, Caption = ResourceHelper.GetString(typeof(RoleModuleExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModuleExt_RoleID"), Type = PropertyTypes.Int64, ColumnName = "ROLE_ID", DefaultValue = String.Empty, Comments = "Role ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true },
						new LinkTablePropertyDescriptor() { ID = 0, Name = moduleIDPropertyName, Caption = ResourceHelper.GetString(typeof(RoleModuleExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModuleExt_ModuleID"), Type = PropertyTypes.Int64, ColumnName = "MODULE_OBJ_ID", DefaultValue = String.Empty, Comments = "Module ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true }
					}
				};
			}
			return null;
		}

		public override string ToString()
		{
			try
			{
				// The empty pattern is formatted against this record through FormatWith.
				return "".FormatWith(this);
			}
			catch (System.FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "RoleModuleExt.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
	}
}
