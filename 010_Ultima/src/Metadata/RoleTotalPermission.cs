/*
 * Maps one row of a role-to-total permission link table for LINQ to SQL, with a composite key of
 * role ID and total ID plus a revoked flag. Each column value sits in an EditableValue wrapper
 * that tracks whether it changed and supports edit transactions. The public setters raise
 * PropertyChanging before a write and PropertyChanged after it, while the accept, reject and edit
 * methods pass the call on to all three wrappers. Binary serialization round-trips the saved and
 * initialized flags, the three wrappers and the Total reference. Two MEF exports publish the same
 * metadata: a class descriptor under "AllDescriptors" and a lookup by numeric ID under
 * "DescriptorLocator".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Diagnostics;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Drawing;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;



namespace Ultima.Metadata
{
	/// <summary>
	/// Role to total permission link.
	/// </summary>
	[Serializable]
	[Table(Name=TableName)]
	[LocalizedDisplayName(typeof(RoleTotalPermission), ResourceBaseName, "RoleTotalPermission")]
	public class RoleTotalPermission : ILinkTableRecord, ISerializable
	{
		/// <summary>
		/// Used only by the Table attribute; both descriptor builders repeat this table name as
		/// literal strings, so a rename must be made in all three places.
		/// </summary>
		private const string TableName = "KERNEL.TOTAL_PERMISSIONS";
		/// <summary>
		/// Base name handed to LocalizedDisplayName and ResourceHelper.GetString when localized
		/// captions are looked up.
		/// </summary>
		private const string ResourceBaseName = "Ultima.Metadata.Classes.Resources";


		#region PropertyNames

		/// <summary>
		/// These names act as keys in several places: the cached event args, the indexer and
		/// IsPropertyChanged switches, and the descriptors' Name and FilterProperties. Renaming one
		/// changes the string that the indexer accepts.
		/// </summary>
		private const string roleIDPropertyName = "RoleID";
		private const string totalIDPropertyName = "TotalID";
		private const string revokedPropertyName = "Revoked";
		#endregion PropertyNames

		/// <summary>
		/// The event args are static and shared by all instances, so a setter does not allocate new
		/// args each time it raises an event.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs roleIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(roleIDPropertyName);
		private static System.ComponentModel.PropertyChangedEventArgs roleIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(roleIDPropertyName);
		private static System.ComponentModel.PropertyChangingEventArgs totalIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(totalIDPropertyName);
		private static System.ComponentModel.PropertyChangedEventArgs totalIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(totalIDPropertyName);
		private static System.ComponentModel.PropertyChangingEventArgs revokedPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(revokedPropertyName);
		private static System.ComponentModel.PropertyChangedEventArgs revokedPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(revokedPropertyName);
		/// <summary>
		/// A null property name tells listeners that every property may have changed; RejectChanges
		/// and AcceptChanges raise these.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(null);
		private static System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(null);

		/// <summary>
		/// The format to use in the ToString method.
		/// </summary>
		public const string ValueDisplayFormat = @"";

		/// <summary>
		/// The wrappers hold the column values and their change and edit state; IsChanged, Equals
		/// and GetHashCode all go through them.
		/// </summary>
		private EditableValue<long> roleIDValue;
		private EditableValue<long> totalIDValue;
		private EditableValue<bool> revokedValue;

		/// <summary>
		/// These are plain flags exposed through IEntity. Change tracking leaves them alone and the
		/// copy constructor does not copy them, but serialization does keep them.
		/// </summary>
		private bool saved;
		private bool initialized;

		/// <summary>
		/// Navigation object for the foreign key. It is not change-tracked, not copied by the copy
		/// constructor, and not part of Equals or GetHashCode, though it is serialized.
		/// </summary>
		private Total totalValue;

		/// <summary>
		/// Role ID.
		/// </summary>
		/// <exclude />
		[Browsable(true)]
		[LocalizedDisplayName(typeof(RoleTotalPermission), ResourceBaseName, "RoleTotalPermission_RoleID")]
		[Column(Name="ROLE_ID", CanBeNull=false, IsPrimaryKey=true)]
		public long RoleID
		{
			get
			{
				return roleIDValue.Value;
			}
			set
			{
				// Events fire only when NotEqualsTo reports a difference, so assigning the current
				// value raises nothing. Changing fires before the write so handlers can still read
				// the old value.
				if (roleIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Total ID.
		/// </summary>
		/// <exclude />
		[Browsable(true)]
		[LocalizedDisplayName(typeof(RoleTotalPermission), ResourceBaseName, "RoleTotalPermission_TotalID")]
		[Column(Name="TOTAL_OBJ_ID", CanBeNull=false, IsPrimaryKey=true)]
		public long TotalID
		{
			get
			{
				return totalIDValue.Value;
			}
			set
			{
				// TotalID is the ThisKey of the Total association, but assigning it neither
				// reloads nor clears the Total object.
				if (totalIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(totalIDPropertyChangingArgs);
					totalIDValue.Value = value;
					OnPropertyChanged(totalIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Revoked.
		/// </summary>
		/// <exclude />
		[Browsable(true)]
		[LocalizedDisplayName(typeof(RoleTotalPermission), ResourceBaseName, "RoleTotalPermission_Revoked")]
		[Column(Name="REVOKED", CanBeNull=false)]
		public bool Revoked
		{
			get
			{
				return revokedValue.Value;
			}
			set
			{
				if (revokedValue.NotEqualsTo(value))
				{
					OnPropertyChanging(revokedPropertyChangingArgs);
					revokedValue.Value = value;
					OnPropertyChanged(revokedPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Total.
		/// </summary>
		/// <exclude />
		[LocalizedDisplayName(typeof(RoleTotalPermission), ResourceBaseName, "RoleTotalPermission_Total")]
		[Association(IsForeignKey=true, ThisKey="TotalID", OtherKey = "ID")]
		public Total Total
		{
			get
			{
				return totalValue;
			}
			set
			{
				// Setting Total leaves TotalID untouched and raises no events, so the object and
				// the key can point at different rows.
				totalValue = value;
			}
		}

		/// <exclude />
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged
		{
			get
			{
				return roleIDValue.IsChanged;
			}
		}

		/// <exclude />
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTotalIDChanged
		{
			get
			{
				return totalIDValue.IsChanged;
			}
		}

		/// <exclude />
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRevokedChanged
		{
			get
			{
				return revokedValue.IsChanged;
			}
		}


		#region Constructors

		
		/// <summary>
		/// Initializes a new instance of the <see cref="RoleTotalPermission" /> class.
		/// </summary>
		public RoleTotalPermission()
		{
			// TotalID starts at -1, which matches the "-1" DefaultValue in the descriptors; RoleID
			// and Revoked start from the wrapper type's default.
			roleIDValue = default(EditableValue<long>);
			totalIDValue = new EditableValue<long>(-1);
			revokedValue = default(EditableValue<bool>);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RoleTotalPermission" /> class by copying another instance.
		/// </summary>
		/// <param name="other">The other Role to total permission link.</param>
		public RoleTotalPermission(RoleTotalPermission other): this()
		{
			// If other is null, the defaults set by this() remain. Total, saved and initialized
			// are never copied, so a copy starts unsaved and without its Total.
			if (other != null)
			{
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				totalIDValue = new EditableValue<long>(other.totalIDValue);
				revokedValue = new EditableValue<bool>(other.revokedValue);
			}
		}

		#endregion Constructors

		#region Serialization

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RoleTotalPermission(SerializationInfo info, StreamingContext context)
		{
			// The keys "S" and "I" must match the ones written in GetObjectData.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");

			// The only thing that differs between the three wrapper calls is the
			// StreamingContext's additional value (0, 1, 2). Each field must use the same index
			// here and in GetObjectData.
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			totalIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			revokedValue = new EditableValue<bool>(info, new StreamingContext(context.State, 2));
			// Read back under the key "Total". Reading or writing entries in a different order
			// from GetObjectData is fine, because SerializationInfo looks values up by name.
			this.Total = (Total)info.GetValue("Total", typeof(Total));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes happen in the same layout the deserializing constructor reads: the flags
			// first, then the wrappers with indices 0 to 2, then Total.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0)); ;
			totalIDValue.GetObjectData(info, new StreamingContext(context.State, 1)); ;
			revokedValue.GetObjectData(info, new StreamingContext(context.State, 2)); ;
			info.AddValue("Total", this.Total);
		}

		#endregion Serialization

		#region ICloneable Members

		object ICloneable.Clone()
		{
			// The clone comes from the copy constructor, so it has the same column values but no
			// Total, and both its flags are false.
			return new RoleTotalPermission(this);
		}

		#endregion ICloneable Members

		#region IRevertibleChangeTracking

		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, the wrappers are not touched and no notification is
			// raised. Otherwise one pair of all-properties events surrounds the reset of all three
			// values.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				totalIDValue.RejectChanges();
				revokedValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges: it marks the current values as accepted and raises one pair
			// of all-properties events, but only if some value had changed.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				totalIDValue.AcceptChanges();
				revokedValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// True as soon as any one of the three column wrappers reports a change.
				return roleIDValue.IsChanged || totalIDValue.IsChanged || revokedValue.IsChanged;
			}
		}

		#endregion IRevertibleChangeTracking

		#region IEditableObject

		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit calls only pass through to the wrappers and raise no property events,
			// unlike RejectChanges.
			roleIDValue.BeginEdit();
			totalIDValue.BeginEdit();
			revokedValue.BeginEdit();
		}

		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Values restored by CancelEdit produce no PropertyChanging or PropertyChanged
			// notification.
			roleIDValue.CancelEdit();
			totalIDValue.CancelEdit();
			revokedValue.CancelEdit();
		}


		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			roleIDValue.EndEdit();
			totalIDValue.EndEdit();
			revokedValue.EndEdit();
		}

		#endregion IEditableObject

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Backing delegate for the event. The accessors below update it without a lock.
		/// </summary>
		private PropertyChangedEventHandler PropertyChangedEvent;
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Compare-and-swap loop. It combines the snapshot with the new handler and stores
				// the result only if the field still equals the snapshot. Example: if another
				// thread adds a handler between the read and the exchange, CompareExchange returns
				// that newer delegate, the loop sees handler != snapshot, and it retries from the
				// newer value so neither handler is lost.
				PropertyChangedEventHandler handler = PropertyChangedEvent;
				PropertyChangedEventHandler snapshot;
				do
				{
					snapshot = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, snapshot + value, snapshot);
				} while (handler != snapshot);
			}
			remove
			{
				// The same retry loop as add, but it subtracts the handler; removing a handler
				// that was never added leaves the delegate unchanged.
				PropertyChangedEventHandler handler = PropertyChangedEvent;
				PropertyChangedEventHandler snapshot;
				do
				{
					snapshot = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, snapshot - value, snapshot);
				} while (handler != snapshot);
			}
		}

		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChangedEvent != null)
			{
				PropertyChangedEvent(this, args);
			}
		}

		#endregion INotifyPropertyChanged Members

		#region INotifyPropertyChanging Members

		private PropertyChangingEventHandler PropertyChangingEvent;
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				// Identical lock-free add for the PropertyChanging delegate.
				PropertyChangingEventHandler handler = PropertyChangingEvent;
				PropertyChangingEventHandler snapshot;
				do
				{
					snapshot = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref PropertyChangingEvent, snapshot + value, snapshot);
				} while (handler != snapshot);
			}
			remove
			{
				PropertyChangingEventHandler handler = PropertyChangingEvent;
				PropertyChangingEventHandler snapshot;
				do
				{
					snapshot = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref PropertyChangingEvent, snapshot - value, snapshot);
				} while (handler != snapshot);
			}
		}

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChangingEvent != null)
			{
				PropertyChangingEvent(this, args);
			}
		}

		#endregion INotifyPropertyChanging Members

		#region IEntity Members

		/// <exclude />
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
				saved = value;
			}
		}

		/// <summary>
		/// Implemented explicitly, so Initialized is reachable only through an IEntity reference.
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

		/// <exclude />
		public object this[string propertyName]
		{
			// The string indexer dispatches on exact, case-sensitive matches of the three
			// property-name constants. Any other name throws ArgumentOutOfRangeException.
			get
			{
				return GetPropertyValue(propertyName);
			}
			set
			{
				SetPropertyValue(propertyName, value);
			}
		}

		/// <exclude />
		public bool IsPropertyChanged(string propertyName)
		{
			// Uses the same name set as the indexer, so "roleid" throws instead of returning
			// false.
			switch (propertyName)
			{
				case roleIDPropertyName: return IsRoleIDChanged;
				case totalIDPropertyName: return IsTotalIDChanged;
				case revokedPropertyName: return IsRevokedChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				// Values come back boxed as long or bool.
				case roleIDPropertyName: return this.RoleID;
				case totalIDPropertyName: return this.TotalID;
				case revokedPropertyName: return this.Revoked;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes go straight to the wrappers and skip the public setters, so no PropertyChanging
		/// or PropertyChanged event fires. Unboxing needs the exact type: this["RoleID"] = 5 boxes
		/// an int, and the (long) unbox then throws InvalidCastException; a null value throws
		/// NullReferenceException.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case roleIDPropertyName:
					roleIDValue.Value = (long)value;
					break;
				case totalIDPropertyName:
					totalIDValue.Value = (long)value;
					break;
				case revokedPropertyName:
					revokedValue.Value = (bool)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion IEntity Members

		#region IEquatable<RoleTotalPermission>

		/// <exclude />
		public override bool Equals(object other)
		{
			// The as-cast turns any object of another type into null, which the typed overload
			// reports as not equal.
			return Equals(other as RoleTotalPermission);
		}

		/// <exclude />
		public bool Equals(RoleTotalPermission other)
		{
			if (other == null)
			{
				return false;
			}

			// Compares the wrappers themselves rather than their Value properties, so what counts
			// as equal is decided by EditableValue.Equals. Total, saved and initialized take no
			// part.
			if (!other.roleIDValue.Equals(this.roleIDValue))
			{
				return false;
			}
			if (!other.totalIDValue.Equals(this.totalIDValue))
			{
				return false;
			}
			if (!other.revokedValue.Equals(this.revokedValue))
			{
				return false;
			}

			return true;
		}

		/// <exclude />
		public override int GetHashCode()
		{
			unchecked
			{
				// The constant is XOR-ed with the three wrapper hashes inside unchecked. Because
				// XOR is symmetric, two records with their role and total IDs swapped get the same
				// hash whenever those wrappers hash alike.
				const int prime = 19088743;

				return prime ^ this.roleIDValue.GetHashCode() ^ this.totalIDValue.GetHashCode() ^ this.revokedValue.GetHashCode();
			}
		}
		#endregion IEquatable

		/// <summary>
		/// Gets the class descriptor.
		/// </summary>
		/// <value>The class descriptor.</value>
		/// <exclude />
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Delegates to the static property, which builds a fresh descriptor object on
				// every read.
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Gets the class descriptor.
		/// </summary>
		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		static public IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Nothing is cached: each get creates new descriptor and list instances, so two
				// reads are different objects and changes made to one are not seen through the
				// other.
				var descriptor = new LinkTableDescriptor
				{
					ID = 319,
					Name = "RoleTotalPermission", 
					Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission"),
					Type = typeof(RoleTotalPermission),
					ImplementedInterfaces = new List<string>{"ILinkTableRecord"},
					TableName = "KERNEL.TOTAL_PERMISSIONS",
					MapObjectName = "KERNEL.TOTAL_PERMISSIONS",
					Comments = "Role to total permission link.",
					FilterProperties = new List<string>{roleIDPropertyName, totalIDPropertyName, revokedPropertyName},
					DisplayFormat = "",
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
				};

				// RoleID and TotalID are flagged IsPrimaryKey, matching their Column attributes.
				// TotalID's "-1" default matches the constructor, and every property descriptor
				// here uses ID 0.
				descriptor.Properties = new List<LinkTablePropertyDescriptor>
				{
					new LinkTablePropertyDescriptor
					{
						ID = 0,
						Name = roleIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission_RoleID"),
						Type = PropertyTypes.LongInteger,
						ColumnName = "ROLE_ID",
						DefaultValue = @"",
						Comments = "Role ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true,
					},
					new LinkTablePropertyDescriptor
					{
						ID = 0,
						Name = totalIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission_TotalID"),
						Type = PropertyTypes.LongInteger,
						ColumnName = "TOTAL_OBJ_ID",
						DefaultValue = @"-1",
						Comments = "Total ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true,
					},
					new LinkTablePropertyDescriptor
					{
						ID = 0,
						Name = revokedPropertyName,
						Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission_Revoked"),
						Type = PropertyTypes.Boolean,
						ColumnName = "REVOKED",
						DefaultValue = @"",
						Comments = "Revoked.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = false,
					},
				};

				// ThisKey "TotalID" matches the Association attribute. The lambda defers building
				// the Total descriptor until GetClassDescriptor is called.
				descriptor.References = new List<LinkTableReferenceDescriptor>
				{
					new LinkTableReferenceDescriptor
					{
						ID = 0,
						Name = "Total",
						Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission_Total"),
						Type = "Total",
						ThisKey = "TotalID",
						Comments = "Total.",
						GetClassDescriptor = () => Total.StaticClassDescriptor,
					},
				};

				return descriptor;
			}
		}
		
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Only ID 319 produces a descriptor; every other ID returns null. The body repeats
			// StaticClassDescriptor field for field, so metadata edits must be made in both
			// places.
			switch (id)
			{
				case 319:
				{
					var descriptor = new LinkTableDescriptor
					{
						ID = 319,
						Name = "RoleTotalPermission", 
						Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission"),
						Type = typeof(RoleTotalPermission),
						ImplementedInterfaces = new List<string>{"ILinkTableRecord"},
						TableName = "KERNEL.TOTAL_PERMISSIONS",
						MapObjectName = "KERNEL.TOTAL_PERMISSIONS",
						Comments = "Role to total permission link.",
						FilterProperties = new List<string>{roleIDPropertyName, totalIDPropertyName, revokedPropertyName},
						DisplayFormat = "",
						IsKernel = true,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
					};

					descriptor.Properties = new List<LinkTablePropertyDescriptor>
					{
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = roleIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission_RoleID"),
							Type = PropertyTypes.LongInteger,
							ColumnName = "ROLE_ID",
							DefaultValue = @"",
							Comments = "Role ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true,
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = totalIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission_TotalID"),
							Type = PropertyTypes.LongInteger,
							ColumnName = "TOTAL_OBJ_ID",
							DefaultValue = @"-1",
							Comments = "Total ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true,
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = revokedPropertyName,
							Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission_Revoked"),
							Type = PropertyTypes.Boolean,
							ColumnName = "REVOKED",
							DefaultValue = @"",
							Comments = "Revoked.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = false,
						},
					};

					descriptor.References = new List<LinkTableReferenceDescriptor>
					{
						new LinkTableReferenceDescriptor
						{
							ID = 0,
							Name = "Total",
							Caption = ResourceHelper.GetString(typeof(RoleTotalPermission).Assembly, ResourceBaseName, "RoleTotalPermission_Total"),
							Type = "Total",
							ThisKey = "TotalID",
							Comments = "Total.",
							GetClassDescriptor = () => Total.StaticClassDescriptor,
						},
					};

					return descriptor;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents the current object.
		/// </summary>
		/// <exclude />
		public override string ToString()
		{
			// FormatWith fills ValueDisplayFormat from this object's properties. A FormatException
			// is written to Trace and turned into an explanatory string, so ToString does not
			// throw it.
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
            catch (FormatException exc)
            {
				Trace.WriteLine(exc.ToString());
                return "RoleTotalPermission.DisplayFormat references a property that doesn't exist. " + exc.Message;
            }
		}
	}
}
