/*
 * Change-tracking record for a two-column link table, mapped with LINQ to SQL attributes, whose
 * composite primary key pairs a role id with a total id. Each column value lives in an
 * EditableValue<long> holder that keeps its change and edit state. The property setters,
 * AcceptChanges and RejectChanges raise PropertyChanging before a change and PropertyChanged after
 * it, while the edit methods pass straight through to both holders. Serialization stores the Saved
 * and Initialized flags and lets each holder write itself under its own context index. A string
 * indexer reads and writes values by name, and static members publish the class descriptor (id
 * 320) through MEF exports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Reflection;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	/// Role to total permission link (role — permission on any level).
	/// </summary>
	[Table(Name = "KERNEL.TOTAL_PERMISSIONS_EXT")]
	[LocalizedDisplayNameAttribute(typeof(RoleTotalPermissionExt), "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt")]
	[Serializable]
	public class RoleTotalPermissionExt : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RoleTotalPermissionExt>
	{
		#region Constants

		/// <summary>
		/// These names are keys for the indexer, IsPropertyChanged, the cached event args and the
		/// descriptor's FilterProperties, so they must match the public property names exactly.
		/// </summary>
		private const string roleIDPropertyName = "RoleID";
		private const string totalIDPropertyName = "TotalID";

		/// <summary>
		/// An empty format is what ToString passes to FormatWith.
		/// </summary>
		public const string ValueDisplayFormat = "";

		#endregion

		#region Private fields

		/// <summary>
		/// Holds the current role id plus its change and edit state; RoleID reads and writes its
		/// Value.
		/// </summary>
		private EditableValue<long> roleIDValue;
		[Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayNameAttribute(typeof(RoleTotalPermissionExt), "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt_RoleID")]
		[Browsable(true)]
		public Int64 RoleID
		{
			get { return roleIDValue.Value; }
			set
			{
				// Assigning the value the property already holds raises no events.
				if (roleIDValue.NotEqualsTo(value))
				{
					// The order is changing event, then the write, then changed event, so
					// PropertyChanging handlers still see the old value.
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Holder for the total id, used the same way as roleIDValue.
		/// </summary>
		private EditableValue<long> totalIDValue;
		[Browsable(true)]
		[Column(Name = "TOTAL_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayNameAttribute(typeof(RoleTotalPermissionExt), "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt_TotalID")]
		public Int64 TotalID
		{
			get { return totalIDValue.Value; }
			set
			{
				if (totalIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(totalIDPropertyChangingArgs);
					totalIDValue.Value = value;
					OnPropertyChanged(totalIDPropertyChangedArgs);
				}
			}
		}
		#endregion

		#region Changes management

		/// <summary>
		/// Reads the holder's own changed flag; IsPropertyChanged("RoleID") returns the same
		/// result.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsRoleIDChanged { get { return roleIDValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTotalIDChanged { get { return totalIDValue.IsChanged; } }
		#endregion

		#region Constructors

		/// <summary>
		/// Both holders are always created here, so the later members never meet a null holder.
		/// </summary>
		public RoleTotalPermissionExt()
		{
			roleIDValue = new EditableValue<long>();
			totalIDValue = new EditableValue<long>();
		}

		/// <summary>
		/// Copies both holders from other; with a null other the empty holders from this() remain.
		/// Saved and Initialized are not copied, so the new record starts with both false.
		/// </summary>
		public RoleTotalPermissionExt(RoleTotalPermissionExt other): this()
		{
			if (other != null)
			{
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				totalIDValue = new EditableValue<long>(other.totalIDValue);
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Initializes a new instance of the <see cref="RoleTotalPermissionExt"/> class.
		/// This constructor is used during deserialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RoleTotalPermissionExt(SerializationInfo info, StreamingContext context)
		{
			// The keys "S" and "I" must match those written in GetObjectData.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// The additional context 0 and 1 must pair with the same index for the same holder in
			// GetObjectData, or the two ids would be read back crossed.
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			totalIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the flags first, then each holder under its fixed index (0 for role, 1 for
			// total).
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			totalIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
		}
		#endregion

		#region Cloning

		/// <summary>
		/// Goes through the copy constructor, so the clone carries both holders' state but not the
		/// Saved and Initialized flags.
		/// </summary>
		object ICloneable.Clone()
		{
			return new RoleTotalPermissionExt(this);
		}

		#endregion

		#region Changes management

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Events fire only when at least one holder has changes; the shared args with a null
			// name tell listeners that every property may have changed.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				totalIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				totalIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | reads both holders; the result equals the || of the two
				// flags.
				return roleIDValue.IsChanged
					| totalIDValue.IsChanged;
			}
		}
		#endregion

		#region Editing

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Only forwards to the holders; no change events are raised here.
			roleIDValue.BeginEdit();
			totalIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Forwards to both holders in the same role-then-total order as BeginEdit.
			roleIDValue.CancelEdit();
			totalIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			roleIDValue.EndEdit();
			totalIDValue.EndEdit();
		}

		#endregion

		#region PropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// Checks for subscribers before invoking, so raising the event with no handlers does
			// nothing.
			if (PropertyChanged != null)
				PropertyChanged(this, args);
		}
		#endregion

		#region PropertyChanging

		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raised by the setters, AcceptChanges and RejectChanges before they modify a holder.
		/// </summary>
		void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
				PropertyChanging(this, args);
		}
		#endregion

		#region IEntity members

		/// <summary>
		/// Determines whether entity is saved in storage.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			// A plain flag: nothing in this class sets it except this setter and deserialization.
			get { return saved; }
			set { saved = value; }
		}
		private bool saved;

		/// <summary>
		/// Determines whether object initialization finished.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}
		private bool initialized;
		#endregion

		#region Dynamic properties

		/// <summary>
		/// Gets or sets the value of property by its name.
		/// </summary>
		public Object this[string propertyName]
		{
			// Delegates to the private name switch; unknown names throw
			// ArgumentOutOfRangeException.
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Determines whether property has been changed.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			// Matching is exact and case-sensitive, so "roleid" throws rather than returning a
			// flag.
			switch (propertyName)
			{
				case RoleTotalPermissionExt.roleIDPropertyName:
					return IsRoleIDChanged;
				case RoleTotalPermissionExt.totalIDPropertyName:
					return IsTotalIDChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private Object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case roleIDPropertyName:
					return roleIDValue.Value;
				case totalIDPropertyName:
					return totalIDValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes the holder's Value directly, skipping the NotEqualsTo check and both change
		/// events.
		/// </summary>
		private void SetPropertyValue(string propertyName, Object value)
		{
			switch (propertyName)
			{
				case roleIDPropertyName:
					// The unbox needs a boxed long: a boxed int throws InvalidCastException and
					// null throws NullReferenceException.
					roleIDValue.Value = (Int64)value;
					return;
				case totalIDPropertyName:
					totalIDValue.Value = (Int64)value;
					return;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion

		#region Equality comparison

		public override bool Equals(Object other)
		{
			// A non-null object of another type becomes null through as, so the typed Equals
			// returns false.
			return this.Equals(other as RoleTotalPermissionExt);
		}

		/// <summary>
		/// Compares the holders with their own Equals, so the result rests on how EditableValue
		/// compares, not only on the two ids.
		/// </summary>
		public bool Equals(RoleTotalPermissionExt other)
		{
			if (other == null)
				return false;
			if (!other.roleIDValue.Equals(roleIDValue))
				return false;
			if (!other.totalIDValue.Equals(totalIDValue))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// A fixed seed XORed with both holder hashes; since XOR ignores order, records
				// with the two ids swapped hash alike whenever the holders hash equal values
				// equally.
				var result = 19088743;
				result ^= roleIDValue.GetHashCode();
				result ^= totalIDValue.GetHashCode();
				return result;
			}
		}	
		#endregion

		#region IHasDescriptor

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			// Each read returns a new descriptor object built by StaticClassDescriptor.
			get { return StaticClassDescriptor; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get	
			{
				// Builds a new descriptor on every call: id 320, both columns Int64, required and
				// part of the primary key, with captions looked up from the resources.
				return new LinkTableDescriptor { ID = 320, Name = "RoleTotalPermissionExt", Caption = ResourceHelper.GetString(typeof(RoleTotalPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt"), Type = typeof(RoleTotalPermissionExt), ImplementedInterfaces = new List<string> { "ILinkTableRecord" }, TableName = "KERNEL.TOTAL_PERMISSIONS_EXT", MapObjectName = "KERNEL.TOTAL_PERMISSIONS_EXT", Comments = "Role to total permission link (role — permission on any level).", FilterProperties = new List<string>() { roleIDPropertyName, totalIDPropertyName }, DisplayFormat = string.Empty, IsKernel = true, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null, Properties = new List<LinkTablePropertyDescriptor> { new LinkTablePropertyDescriptor { ID = 0, Name = "RoleID", Caption = ResourceHelper.GetString(typeof(RoleTotalPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt_RoleID"), Type = PropertyTypes.Int64, ColumnName = "ROLE_ID", DefaultValue = string.Empty, Comments = "Role ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true} , new LinkTablePropertyDescriptor { ID = 0, Name = "TotalID", Caption = ResourceHelper.GetString(typeof(RoleTotalPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt_TotalID"), Type = PropertyTypes.Int64, ColumnName = "TOTAL_OBJ_ID", DefaultValue = string.Empty, Comments = "Total ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}  }  };
			}
		}

		/// <summary>
		/// Returns the same descriptor literal as StaticClassDescriptor for id 320 and null for any
		/// other id; the two literals are written out separately and must be edited together.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 320:
					return new LinkTableDescriptor { ID = 320, Name = "RoleTotalPermissionExt", Caption = ResourceHelper.GetString(typeof(RoleTotalPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt"), Type = typeof(RoleTotalPermissionExt), ImplementedInterfaces = new List<string> { "ILinkTableRecord" }, TableName = "KERNEL.TOTAL_PERMISSIONS_EXT", MapObjectName = "KERNEL.TOTAL_PERMISSIONS_EXT", Comments = "Role to total permission link (role — permission on any level).", FilterProperties = new List<string>() { roleIDPropertyName, totalIDPropertyName }, DisplayFormat = string.Empty, IsKernel = true, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null, Properties = new List<LinkTablePropertyDescriptor> { new LinkTablePropertyDescriptor { ID = 0, Name = "RoleID", Caption = ResourceHelper.GetString(typeof(RoleTotalPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt_RoleID"), Type = PropertyTypes.Int64, ColumnName = "ROLE_ID", DefaultValue = string.Empty, Comments = "Role ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true} , new LinkTablePropertyDescriptor { ID = 0, Name = "TotalID", Caption = ResourceHelper.GetString(typeof(RoleTotalPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTotalPermissionExt_TotalID"), Type = PropertyTypes.Int64, ColumnName = "TOTAL_OBJ_ID", DefaultValue = string.Empty, Comments = "Total ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}  }  };
				default:
					return null;
			}
		}
		#endregion

		/// <summary>
		/// With the empty ValueDisplayFormat, the result is whatever FormatWith produces for an
		/// empty format.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
			}
			catch (FormatException ex)
			{
				// A FormatException is traced and turned into a message string rather than thrown,
				// so ToString does not throw for that exception.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "RoleTotalPermissionExt.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}	
		#region Static changed args instances
		
		/// <summary>
		/// The setters reuse these static instances instead of allocating args on every change.
		/// </summary>
		private static readonly PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		private static readonly PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
		private static readonly PropertyChangingEventArgs totalIDPropertyChangingArgs = new PropertyChangingEventArgs(totalIDPropertyName);
		private static readonly PropertyChangedEventArgs totalIDPropertyChangedArgs = new PropertyChangedEventArgs(totalIDPropertyName);
		/// <summary>
		/// A null property name means all properties; AcceptChanges and RejectChanges raise events
		/// with these args.
		/// </summary>
		private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		#endregion
	}
}
