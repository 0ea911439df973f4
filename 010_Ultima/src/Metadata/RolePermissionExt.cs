/*
 * Maps one row of the KERNEL.ROLE_PERMISSIONS_EXT link table, whose composite primary key is
 * ROLE_ID plus PERMISSION_ID, to an editable LINQ to SQL entity. Each column is held in an
 * EditableValue<long>, and the change-tracking, edit-transaction, serialization, equality and
 * hashing members all forward to those two fields in the same order. Typed setters raise
 * PropertyChanging before and PropertyChanged after the store, while the string indexer reaches
 * the same fields without raising events. Static descriptors exported through MEF describe the
 * table and its columns to the metadata layer.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml.Linq;
		 
using System.Linq.Expressions;
		 
using System.Reflection;
using System.Reflection.Emit;

using System.Security.Cryptography;

using System.ComponentModel.Composition;
		 
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq.Mapping;
using System.Data.Linq;

using System.Runtime.Serialization;

using Zyan.Communication;
using Zyan.Communication.Notification;

using Ultima.Util;
using Ultima.Localization;
using Ultima.ClassDescriptors;
using Ultima.Helpers;

using Ultima.EditableObjects;


namespace Ultima.Metadata
{
	//  ENTITY: RolePermissionExt.

	[Table(Name = "KERNEL.ROLE_PERMISSIONS_EXT")]
	[Serializable]
	[LocalizedDisplayName(typeof(Ultima.Metadata.RolePermissionExt), "Ultima.Metadata.Classes.Resources", "RolePermissionExt")]
	public class RolePermissionExt : ILinkTableRecord, Ultima.EditableObjects.IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RolePermissionExt>
	{
		// Property names
		private const string roleIDPropertyName = "RoleID";
		private const string permissionIDPropertyName = "PermissionID";
		
		// Property values
		private Ultima.EditableObjects.EditableValue<long> roleIDValue;
		/// <summary>
		/// Backing stores for the two key columns. The public properties, the indexer, change
		/// tracking and serialization all read and write these fields rather than plain longs.
		/// </summary>
		private Ultima.EditableObjects.EditableValue<long> permissionIDValue;
		/// <summary>
		/// Template that ToString passes to FormatWith together with this object. Because it is a
		/// public const, other assemblies compile its value into their own code.
		/// </summary>
		public const string ValueDisplayFormat = "";


		// Events
		private PropertyChangedEventHandler PropertyChangedEvent;
		/// <summary>
		/// Delegate fields behind the two events. The custom add and remove accessors update them
		/// by compare-and-swap, and OnPropertyChanged and OnPropertyChanging invoke them.
		/// </summary>
		private PropertyChangingEventHandler PropertyChangingEvent;

		// State flags
		private bool saved;
		/// <summary>
		/// Both flags are written under the keys "S" and "I" during serialization. The copy
		/// constructor leaves them false, and IsChanged and Equals ignore them.
		/// </summary>
		private bool initialized;


		// Properties
		[Column(Name = "ROLE_ID",
			CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.RolePermissionExt), "Ultima.Metadata.Classes.Resources", "RolePermissionExt_RoleID")]
		[Browsable(true)]
		public long RoleID
		{
			get
			{
				return roleIDValue.Value;
			}
			set
			{
				// Events are raised only when NotEqualsTo reports a difference, so assigning the
				// current value again notifies no one. Changing is raised before the store and
				// Changed after it, so handlers of the first still see the old value.
				if (roleIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Together with ROLE_ID this column forms the composite key. A row is therefore identified
		/// only by the pair, and neither column is unique on its own.
		/// </summary>
		[Column(Name = "PERMISSION_ID",
			CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.RolePermissionExt), "Ultima.Metadata.Classes.Resources", "RolePermissionExt_PermissionID")]
		[Browsable(true)]
		public long PermissionID
		{
			get
			{
				return permissionIDValue.Value;
			}
			set
			{
				if (permissionIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(permissionIDPropertyChangingArgs);
					permissionIDValue.Value = value;
					OnPropertyChanged(permissionIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Was RoleID modified since last load/save
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged
		{
			get { return roleIDValue.IsChanged; }
		}

		/// <summary>
		/// Was PermissionID modified since last load/save
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPermissionIDChanged
		{
			get { return permissionIDValue.IsChanged; }
		}


		// Constructors

		public RolePermissionExt() : base()
		{
			// Both values must exist before any property, indexer, equality or change-tracking
			// call, because all of them dereference these fields without a null check.
			roleIDValue = new EditableValue<long>();
			permissionIDValue = new EditableValue<long>();

		}


		// Copy constructor
		public RolePermissionExt(RolePermissionExt other)
			: this()
		{
			// A null source leaves the fresh values that this() created, so the copy behaves like
			// a new default instance instead of throwing.
			if (other == null) return;

			// Only the two column values are copied. Event subscribers are not carried over, and
			// Saved and Initialized stay false in the copy.
			roleIDValue = new EditableValue<long>(other.roleIDValue);
			permissionIDValue = new EditableValue<long>(other.permissionIDValue);

		}

		// Serialization methods
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RolePermissionExt(SerializationInfo info, StreamingContext context) : base()
		{
			// The keys read here must match those written in GetObjectData. The context's
			// additional value, 0 for RoleID and 1 for PermissionID, is handed to each
			// EditableValue, so the indexes must be the same on write and read.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			permissionIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			// The additional value 0 or 1 tells the two EditableValue writes apart. Renumbering
			// them here without changing the deserialization constructor would swap or lose the
			// stored values.
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			permissionIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
		}

		// Methods
		object ICloneable.Clone()
		{
			// The clone is built by the copy constructor. It therefore has no subscribers and its
			// Saved flag is false.
			return new RolePermissionExt(this);
		}

		#region IRevertibleChangeTracking Members

		/// <summary>
		/// Reverts object state to loaded (original) values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, no events are raised. Otherwise a single Changing/Changed
			// pair with a null property name is raised, which by the INotifyPropertyChanged
			// convention tells listeners that every property may have changed.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				permissionIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accept changes since last load or save.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges: the same guard and the same all-properties events are raised
			// around AcceptChanges on both values.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				permissionIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Check whether property values were changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | reads both flags, and the leading false only starts the
				// chain. The result is true if either column reports a change.
				return false |
					roleIDValue.IsChanged |
					permissionIDValue.IsChanged
					;
			}
		}
		#endregion


		#region IEditableObject Members
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Edit transactions are forwarded to both values in the same order. BeginEdit,
			// CancelEdit and EndEdit raise no property events themselves.
			roleIDValue.BeginEdit();
			permissionIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			roleIDValue.CancelEdit();
			permissionIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			roleIDValue.EndEdit();
			permissionIDValue.EndEdit();
		}
		#endregion

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Lock-free subscription: the loop reads the current delegate, builds a combined
				// one, and swaps it in only if the field still holds what was read. If another
				// thread has changed it in between, the loop retries with the newer delegate, so
				// no subscription is lost.
				PropertyChangedEventHandler eventHandler = PropertyChangedEvent;
				PropertyChangedEventHandler comparand;
				do
				{
					comparand = eventHandler;
					PropertyChangedEventHandler newEventHandler = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, newEventHandler, comparand);
				}
				while (eventHandler != comparand);
			}
			remove
			{
				PropertyChangedEventHandler eventHandler = PropertyChangedEvent;
				PropertyChangedEventHandler comparand;
				do
				{
					comparand = eventHandler;
					// The same compare-and-swap loop as add, using Delegate.Remove. Removing a
					// handler that was never added leaves the list as it was.
					PropertyChangedEventHandler newEventHandler = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, newEventHandler, comparand);
				}
				while (eventHandler != comparand);
			}
		}

		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChangedEvent != null)
			{
				PropertyChangedEvent(this, args);
			}
		}
		#endregion
		#region INotifyPropertyChanging
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler eventHandler = PropertyChangingEvent;
				PropertyChangingEventHandler comparand;
				do
				{
					comparand = eventHandler;
					PropertyChangingEventHandler newEventHandler = (PropertyChangingEventHandler)Delegate.Combine(comparand, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref PropertyChangingEvent, newEventHandler, comparand);
				}
				while (eventHandler != comparand);
			}
			remove
			{
				PropertyChangingEventHandler eventHandler = PropertyChangingEvent;
				PropertyChangingEventHandler comparand;
				do
				{
					comparand = eventHandler;
					PropertyChangingEventHandler newEventHandler = (PropertyChangingEventHandler)Delegate.Remove(comparand, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref PropertyChangingEvent, newEventHandler, comparand);
				}
				while (eventHandler != comparand);
			}
		}

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChangingEvent != null)
			{
				PropertyChangingEvent(this, args);
			}
		}
		#endregion


		/// <summary>
		/// Was the entity object loaded from the database or previously saved to the database using method Save()
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get
			{
				return this.saved;
			}
			set
			{
				saved = value;
			}
		}

		/// <summary>
		/// Explicit interface implementation, so the flag can be reached only through an IEntity
		/// reference. It is serialized under "I" but is not otherwise read in this class.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool Ultima.EditableObjects.IEntity.Initialized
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




		// Indexer
		public object this[string propertyName]
		{
			get
			{
				// Name-based access for generic code. The getter returns the long boxed as object,
				// and an unknown name throws ArgumentOutOfRangeException.
				return GetPropertyValue(propertyName);
			}
			set
			{
				SetPropertyValue(propertyName, value);
			}
		}

		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				// Names are matched exactly and case-sensitively against the property-name
				// constants. "roleid", for example, falls to default and throws.
				case roleIDPropertyName: return IsRoleIDChanged;
				case permissionIDPropertyName: return IsPermissionIDChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case roleIDPropertyName: return this.roleIDValue.Value;
				case permissionIDPropertyName: return this.permissionIDValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				// The setter writes the value straight into the EditableValue, so unlike the typed
				// setters it raises no PropertyChanging or PropertyChanged events. Unboxing
				// requires a boxed long: a boxed int such as 5 throws InvalidCastException, and
				// null throws NullReferenceException.
				case roleIDPropertyName: this.roleIDValue.Value = (long)value; break;
				case permissionIDPropertyName: this.permissionIDValue.Value = (long)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#region Equals and ToString and GetHashCode

		public override bool Equals(object other)
		{
			// A non-RolePermissionExt argument becomes null through the as-cast and therefore
			// compares unequal.
			return Equals(other as RolePermissionExt);
		}

		public bool Equals(RolePermissionExt other)
		{
			if (other == null) return false;
			// Equality rests solely on each EditableValue's Equals. The flags and event
			// subscribers play no part.
			if (!other.roleIDValue.Equals(roleIDValue)) return false;
			if (!other.permissionIDValue.Equals(permissionIDValue)) return false;
			return true;
		}

		public override int GetHashCode()
		{
			// The fixed seed is XOR-ed with the hashes of both values, the same two fields that
			// Equals compares. Because XOR is order-independent, swapping the two hash
			// contributions gives the same result.
			int result = 0x01234567;
			result = result ^ roleIDValue.GetHashCode();
			result = result ^ permissionIDValue.GetHashCode();
			return result;
		}

		#endregion
		#region Descriptor stuff

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

		#region StaticClassDescriptor
		/// <summary>
		/// Each read of this property builds a new LinkTableDescriptor, so callers get separate
		/// instances. It is exported to MEF under the "AllDescriptors" contract. Both column
		/// descriptors are marked required and primary key, in line with the Column attributes on
		/// the properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor { get { return new LinkTableDescriptor { ID = 312L, Name = "RolePermissionExt", Caption = ResourceHelper.GetString(typeof(RolePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermissionExt"), Type = typeof(RolePermissionExt), ImplementedInterfaces = new List<string> { "ILinkTableRecord" }, TableName = "KERNEL.ROLE_PERMISSIONS_EXT", MapObjectName = "KERNEL.ROLE_PERMISSIONS_EXT", Comments = "Role to permission link (role — permission on any level).", Properties = new List<LinkTablePropertyDescriptor>
{ new LinkTablePropertyDescriptor {  ID = 0L, Name = "RoleID", Caption = ResourceHelper.GetString(typeof(RolePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermissionExt_RoleID"), Type = PropertyTypes.Integer,  ColumnName = "ROLE_ID", DefaultValue = @"", Comments = @"Role ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true},
new LinkTablePropertyDescriptor {  ID = 0L, Name = "PermissionID", Caption = ResourceHelper.GetString(typeof(RolePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermissionExt_PermissionID"), Type = PropertyTypes.Integer,  ColumnName = "PERMISSION_ID", DefaultValue = @"", Comments = @"Permission ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}},FilterProperties = new List<string> { roleIDPropertyName, permissionIDPropertyName}, DisplayFormat = @"", IsKernel = true, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null };} }
		#endregion
		#region GetDescriptorByID

		/// <summary>
		/// Exported under "DescriptorLocator" so that a locator can resolve a descriptor by numeric
		/// ID. For 312L it builds a descriptor with the same contents as StaticClassDescriptor, so
		/// the two literals must be edited together.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 312L: return new LinkTableDescriptor { ID = 312L, Name = "RolePermissionExt", Caption = ResourceHelper.GetString(typeof(RolePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermissionExt"), Type = typeof(RolePermissionExt), ImplementedInterfaces = new List<string> { "ILinkTableRecord" }, TableName = "KERNEL.ROLE_PERMISSIONS_EXT", MapObjectName = "KERNEL.ROLE_PERMISSIONS_EXT", Comments = "Role to permission link (role — permission on any level).", Properties = new List<LinkTablePropertyDescriptor>
{ new LinkTablePropertyDescriptor {  ID = 0L, Name = "RoleID", Caption = ResourceHelper.GetString(typeof(RolePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermissionExt_RoleID"), Type = PropertyTypes.Integer,  ColumnName = "ROLE_ID", DefaultValue = @"", Comments = @"Role ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true},
new LinkTablePropertyDescriptor {  ID = 0L, Name = "PermissionID", Caption = ResourceHelper.GetString(typeof(RolePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermissionExt_PermissionID"), Type = PropertyTypes.Integer,  ColumnName = "PERMISSION_ID", DefaultValue = @"", Comments = @"Permission ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}},FilterProperties = new List<string> { roleIDPropertyName, permissionIDPropertyName}, DisplayFormat = @"", IsKernel = true, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null };
			}
			// Any other ID is reported as null instead of throwing, so the caller can try other
			// locators.
			return null;
		}
		#endregion
		#region ToString

		public override string ToString()
		{
			try
			{
				// FormatWith fills ValueDisplayFormat from this object's members. Only a
				// FormatException, such as a reference to a missing property, is caught, traced
				// and turned into a readable message. Any other exception propagates.
				return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
			}
			catch (FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "RolePermissionExt.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		#endregion

		#endregion

		#region Predefined property change event args

		/// <summary>
		/// Shared instances, so each setter reuses a single args object instead of allocating one
		/// per change. They depend only on the name constants, so initialization order is not a
		/// concern.
		/// </summary>
		private static readonly PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		private static readonly PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);

		private static readonly PropertyChangingEventArgs permissionIDPropertyChangingArgs = new PropertyChangingEventArgs(permissionIDPropertyName);
		private static readonly PropertyChangedEventArgs permissionIDPropertyChangedArgs = new PropertyChangedEventArgs(permissionIDPropertyName);

		/// <summary>
		/// A null property name is used by RejectChanges and AcceptChanges to signal that all
		/// properties changed at once.
		/// </summary>
		private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		#endregion

	}
}
