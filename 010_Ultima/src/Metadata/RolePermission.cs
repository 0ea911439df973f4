/*
 * Models one row of the KERNEL.ROLE_PERMISSIONS link table (a role ID, a permission ID and a
 * revoked flag) as a LINQ to SQL mapped entity with change tracking for each field. Each column
 * value lives in an EditableValue wrapper. The typed setters, the string indexer, the edit, accept
 * and reject methods, equality and serialization all work on those three wrappers. Setters raise
 * PropertyChanging before and PropertyChanged after storing a new value, while AcceptChanges and
 * RejectChanges raise one pair of events covering all properties. StaticClassDescriptor and
 * GetDescriptorByID build the same metadata descriptor and are exported by name through MEF
 * attributes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Runtime.Serialization;

using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	/// Role to permission link.
	/// </summary>
	[Table(Name="KERNEL.ROLE_PERMISSIONS")]
	[LocalizedDisplayName(typeof(RolePermission), "Ultima.Metadata.Classes.Resources", "RolePermission")]
	[Serializable]
	public class RolePermission : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RolePermission>
	{
		#region Property Name Declarations
		/// <summary>
		/// These names are shared by the cached event args, the switch cases in the indexer helpers
		/// and the descriptor's FilterProperties, so each must stay equal to its public property
		/// name.
		/// </summary>
		const string roleIDPropertyName = "RoleID";
		const string permissionIDPropertyName = "PermissionID";
		const string revokedPropertyName = "Revoked";
		#endregion

		#region Property Change Event Arguments
		/// <summary>
		/// The event args are built once and reused for every notification, so a setter allocates
		/// nothing when it raises events.
		/// </summary>
		static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
		static PropertyChangingEventArgs permissionIDPropertyChangingArgs = new PropertyChangingEventArgs(permissionIDPropertyName);
		static PropertyChangedEventArgs permissionIDPropertyChangedArgs = new PropertyChangedEventArgs(permissionIDPropertyName);
		static PropertyChangingEventArgs revokedPropertyChangingArgs = new PropertyChangingEventArgs(revokedPropertyName);
		static PropertyChangedEventArgs revokedPropertyChangedArgs = new PropertyChangedEventArgs(revokedPropertyName);
		/// <summary>
		/// A null property name in these args is the INotifyPropertyChanged convention for "every
		/// property changed", used by AcceptChanges and RejectChanges.
		/// </summary>
		static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		#endregion

		#region Declarations
		/// <summary>
		/// Each column value is held in an EditableValue, which holds the change-tracking and edit
		/// state that IsChanged, AcceptChanges, RejectChanges and the edit methods use.
		/// </summary>
		EditableValue<long> roleIDValue;
		EditableValue<long> permissionIDValue;
		EditableValue<bool> revokedValue;
		/// <summary>
		/// Empty display format consumed by ToString through FormatWith.
		/// </summary>
		public const string ValueDisplayFormat = "";
		#endregion

		#region Public Properties
		/// <summary>
		/// Role ID.
		/// </summary>
		[Column(Name="ROLE_ID", CanBeNull=false, IsPrimaryKey=true)]
		[LocalizedDisplayName(typeof(RolePermission), "Ultima.Metadata.Classes.Resources", "RolePermission_RoleID")]
		[Browsable(true)]
		public long RoleID
		{
			get
			{
                return roleIDValue.Value;
			}
			set
			{
                // The setter does nothing when the value is unchanged, so assigning the same
                // RoleID twice raises no events.
                if (roleIDValue.NotEqualsTo(value))
                {
                    // Changing is raised before the assignment so handlers can still read the old
                    // RoleID; Changed follows once the new value is stored.
                    OnPropertyChanging(roleIDPropertyChangingArgs);
                    roleIDValue.Value = value;
                    OnPropertyChanged(roleIDPropertyChangedArgs);
                }
			}
		}

		/// <summary>
		/// Permission ID.
		/// </summary>
		[Column(Name="PERMISSION_ID", CanBeNull=false, IsPrimaryKey=true)]
		[LocalizedDisplayName(typeof(RolePermission), "Ultima.Metadata.Classes.Resources", "RolePermission_PermissionID")]
		[Browsable(true)]
		public long PermissionID
		{
			get
			{
                return permissionIDValue.Value;
			}
			set
			{
                // Same pattern as RoleID: compare first, then Changing, store, Changed.
                if (permissionIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(permissionIDPropertyChangingArgs);
                    permissionIDValue.Value = value;
                    OnPropertyChanged(permissionIDPropertyChangedArgs);
                }
			}
		}

		/// <summary>
		/// Revoked.
		/// </summary>
		[Column(Name="REVOKED", CanBeNull=false)]
		[LocalizedDisplayName(typeof(RolePermission), "Ultima.Metadata.Classes.Resources", "RolePermission_Revoked")]
		[Browsable(true)]
		public bool Revoked
		{
			get
			{
                return revokedValue.Value;
			}
			set
			{
                // Same compare, Changing, store, Changed sequence as the other two columns.
                if (revokedValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(revokedPropertyChangingArgs);
                    revokedValue.Value = value;
                    OnPropertyChanged(revokedPropertyChangedArgs);
                }
			}
		}

		/// <summary>
		/// Permission.
		/// </summary>
		[LocalizedDisplayName(typeof(RolePermission), "Ultima.Metadata.Classes.Resources", "RolePermission_Permission")]
		[Association(IsForeignKey=true, ThisKey="PermissionID", OtherKey="ID")]
		public Permission Permission
		{
			// The association is resolved through PermissionID matching Permission.ID; this
			// property is not tracked by IsChanged and is not part of Equals or GetHashCode.
			get;
			set;
		}

		/// <summary>
		/// Determines whether the <see cref="RoleID"/> value has changed since last entity save (true) or not (false).
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged
		{
			get
			{
				// Reports only the wrapper's own flag; IsChanged combines all three.
				return roleIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="PermissionID"/> value has changed since last entity save (true) or not (false).
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPermissionIDChanged
		{
			get
			{
				return permissionIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Revoked"/> value has changed since last entity save (true) or not (false).
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRevokedChanged
		{
			get
			{
				return revokedValue.IsChanged;
			}
		}
		#endregion


		#region Construction and Serialization
		/// <summary>
		/// Initializes a new instance of the <see cref="RolePermission"/> class.
		/// </summary>
		public RolePermission()
		{
			// PermissionID starts at -1, which matches DefaultValue "-1" in both descriptor
			// builders below.
			this.permissionIDValue = new EditableValue<long>(-1L);
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public RolePermission(RolePermission other)
			: this()
		{
			// With a null source the new object keeps the defaults from the chained parameterless
			// constructor; otherwise each wrapper is rebuilt from the source's wrapper.
			if (other != null)
			{
				this.roleIDValue = new EditableValue<long>(other.roleIDValue);
				this.permissionIDValue = new EditableValue<long>(other.permissionIDValue);
                this.revokedValue = new EditableValue<bool>(other.revokedValue);
			}
		}

		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RolePermission(SerializationInfo info, StreamingContext context)
		{
			// Keys "S" and "I" carry the saved and initialized flags and must match the names
			// written in GetObjectData.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");

			// Each wrapper reads its part using context index 0, 1 or 2; these indexes must pair
			// with the ones GetObjectData uses, or one column would be restored into another.
			this.roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			this.permissionIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			this.revokedValue = new EditableValue<bool>(info, new StreamingContext(context.State, 2));
			// Permission is stored as a whole object under the "Permission" key, so a loaded
			// Permission travels with the link record.
			this.Permission = (Permission)info.GetValue("Permission", typeof(Permission));
		}

		// Serialization implementation.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Written in the same key and index layout that the deserialization constructor reads
			// back.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);

			// Index 0 is RoleID, 1 is PermissionID and 2 is Revoked, matching the constructor
			// above.
			this.roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.permissionIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.revokedValue.GetObjectData(info, new StreamingContext(context.State, 2));
			info.AddValue("Permission", this.Permission);
		}

		/// <summary>
		/// Implement ICloneable.Clone.
		/// </summary>
		object ICloneable.Clone()
		{
			// Cloning uses the copy constructor, so the clone gets new wrappers built from this
			// object's wrappers while the Permission reference and the saved and initialized flags
			// are not copied.
			return new RolePermission(this);
		}

		/// <summary>
		/// Reject changes on an entity.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Events fire only when at least one wrapper reports a change, so rejecting on an
			// unchanged entity is silent.
			if (IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.roleIDValue.RejectChanges();
				this.permissionIDValue.RejectChanges();
				this.revokedValue.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accept changes on an entity.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Like RejectChanges, but each wrapper is asked to accept its current value; an
			// unchanged entity raises no events.
			if (IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.roleIDValue.AcceptChanges();
				this.permissionIDValue.AcceptChanges();
				this.revokedValue.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Determines whether the entity has changed since last entity save.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// True if any one of the three wrappers reports a change; for example, toggling
				// only Revoked makes the whole entity changed.
				return this.roleIDValue.IsChanged
					|| this.permissionIDValue.IsChanged
					|| this.revokedValue.IsChanged;
			}
		}

		/// <summary>
		/// Start editing the entity.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
            // Each wrapper begins its own edit; no property events are raised here or in
            // CancelEdit and EndEdit.
            this.roleIDValue.BeginEdit();
            this.permissionIDValue.BeginEdit();
            this.revokedValue.BeginEdit();
		}

		/// <summary>
		/// Cancel changes and end edit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
            // Cancellation is delegated to each wrapper in turn and raises no PropertyChanged
            // events, so bound views are not notified here.
            this.roleIDValue.CancelEdit();
            this.permissionIDValue.CancelEdit();
            this.revokedValue.CancelEdit();
		}

		/// <summary>
		/// End editing the entity.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
            // Ends the edit on each wrapper in the same order as BeginEdit.
            this.roleIDValue.EndEdit();
            this.permissionIDValue.EndEdit();
            this.revokedValue.EndEdit();
		}
		#endregion


		#region Event Handling
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The null check skips raising when no handler is attached.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raises the PropertyChanging event. OnPropertyChanging is called before a changing value is actually changed, so that
		/// any event handlers can get the original values for the properties that are changing.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}
		#endregion

		#region IEntity Members
		/// <summary>
		/// Backing flag for Saved; it is serialized under "S" but ignored by Equals and
		/// GetHashCode.
		/// </summary>
		bool saved;
		/// <summary>
		/// The value is <b>true</b> if the entity has been saved and it hasn't changed since the save operation.
		/// </summary>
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
		/// Backing flag for the explicitly implemented IEntity.Initialized, serialized under "I".
		/// </summary>
		bool initialized;
		/// <summary>
		/// The value is true if the entity is completely initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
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
		#endregion

		#region Factory
		/// <summary>
		/// Gets or sets the value of the property specified by <paramref name="propertyName"/>.
		/// </summary>
		/// <param name="propertyName">The name of the property to get or set a value for.</param>
		/// <returns>Value of the property.</returns>
		public object this[string propertyName]
		{
			get
			{
				// Reads and writes go through the switch-based helpers below, so only "RoleID",
				// "PermissionID" and "Revoked" are accepted.
				return GetPropertyValue(propertyName);
			}

			set
			{
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// Determines whether a particular property value has changed since the last entity save.
		/// </summary>
		/// <param name="propertyName">Property name of the value to check.</param>
		/// <returns>True if the property value has changed; otherwise, False.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// An unknown name, including null, falls to default and throws
			// ArgumentOutOfRangeException.
			switch (propertyName)
			{
				case roleIDPropertyName: return IsRoleIDChanged;
				case permissionIDPropertyName: return IsPermissionIDChanged;
				case revokedPropertyName: return IsRevokedChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Gets the value of the property specified by <paramref name="propertyName"/>.
		/// </summary>
		/// <param name="propertyName">The name of the property to get the value for.</param>
		/// <returns>Value of the property.</returns>
		object GetPropertyValue(string propertyName)
		{
			// Values come back boxed: long for the two IDs and bool for Revoked.
			switch (propertyName)
			{
				case roleIDPropertyName: return roleIDValue.Value;
				case permissionIDPropertyName: return permissionIDValue.Value;
				case revokedPropertyName: return revokedValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Sets the value of the property specified by <paramref name="propertyName"/>.
		/// </summary>
		/// <param name="propertyName">The name of the property to set value for.</param>
		/// <param name="value">The value to set for the property.</param>
		void SetPropertyValue(string propertyName, object value)
		{
			// Unlike the public setters, this path skips the equality check and raises no
			// PropertyChanging or PropertyChanged events.
			switch (propertyName)
			{
				// The cast is an unbox, so the boxed value must be exactly a long; a boxed int
				// throws InvalidCastException and null throws NullReferenceException.
				case roleIDPropertyName: this.roleIDValue.Value = (long)value; break;
				case permissionIDPropertyName: this.permissionIDValue.Value = (long)value; break;
				case revokedPropertyName: this.revokedValue.Value = (bool)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion



		#region ILinkTableRecord Members
		public override bool Equals(object other)
		{
			// Any object that is not a RolePermission becomes null through the as cast and so
			// compares unequal.
			return this.Equals(other as RolePermission);
		}

		public bool Equals(RolePermission other)
		{
			// Two records are equal only when all three wrappers are equal; Saved, Initialized and
			// Permission take no part.
			if (other == null)
			{
				return false;
			}
			if (!other.roleIDValue.Equals(this.roleIDValue))
			{
				return false;
			}
			if (!other.permissionIDValue.Equals(this.permissionIDValue))
			{
				return false;
			}
			if (!other.revokedValue.Equals(this.revokedValue))
			{
				return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			// Starts from a fixed seed and XORs in each wrapper's hash, using the same three
			// fields that Equals compares.
			int hash = 19088743;
			hash = hash ^ this.roleIDValue.GetHashCode();
			hash = hash ^ this.permissionIDValue.GetHashCode();
			hash = hash ^ this.revokedValue.GetHashCode();
			return hash;
		}

        /// <summary>
        /// Gets the <see cref="IClassDescriptor"/> object connected to this instance.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                // Every call returns a newly built descriptor from the static property.
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Gets the <see cref="IClassDescriptor"/> object connected to this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // A new descriptor is built on each access, so resource captions are looked up
                // again each time.
                LinkTableDescriptor descriptor = new LinkTableDescriptor();
                // ID 311 is the same number GetDescriptorByID answers to; the two must stay in
                // step.
                descriptor.ID = 311L;
                descriptor.Name = "RolePermission";
                descriptor.Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission");
                descriptor.Type = typeof(RolePermission);
                descriptor.ImplementedInterfaces = new List<string>() { "ILinkTableRecord" };
                descriptor.TableName = "KERNEL.ROLE_PERMISSIONS";
                descriptor.MapObjectName = "KERNEL.ROLE_PERMISSIONS";
                descriptor.Comments = "Role to permission link.";
                // All three columns are offered as filter properties.
                descriptor.FilterProperties = new List<string>() { roleIDPropertyName, permissionIDPropertyName, revokedPropertyName };
                descriptor.DisplayFormat = string.Empty;
                descriptor.IsKernel = true;
                descriptor.IconName = null;
                descriptor.LargeIconName = null;
                descriptor.Icon = null;
                descriptor.LargeIcon = null;
                // Both IDs are required primary key columns, matching the Column attributes on
                // RoleID and PermissionID; Revoked is required but not part of the key.
                descriptor.Properties = new List<LinkTablePropertyDescriptor>()
                {
                    new LinkTablePropertyDescriptor()
                    {
                        ID = 0L,
                        Name = "RoleID",
                        Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission_RoleID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "ROLE_ID",
                        DefaultValue = string.Empty,
                        Comments = "Role ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    },
                    new LinkTablePropertyDescriptor()
                    {
                        ID = 0L,
                        Name = "PermissionID",
                        Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission_PermissionID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "PERMISSION_ID",
                        DefaultValue = "-1",
                        Comments = "Permission ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    },
                    new LinkTablePropertyDescriptor()
                    {
                        ID = 0L,
                        Name = "Revoked",
                        Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission_Revoked"),
                        Type = PropertyTypes.Boolean,
                        ColumnName = "REVOKED",
                        DefaultValue = string.Empty,
                        Comments = "Revoked.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = false,
                    },
                };
                // The Permission reference uses PermissionID as its key and returns Permission's
                // descriptor lazily through a delegate, so the two classes' descriptors are not
                // built together.
                descriptor.References = new List<LinkTableReferenceDescriptor>()
                {
                    new LinkTableReferenceDescriptor()
                    {
                        ID = 0L,
                        Name = "Permission",
                        Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission_Permission"),
                        Type = "Permission",
                        ThisKey = "PermissionID",
                        Comments = "Permission.",
                        GetClassDescriptor = () => Permission.StaticClassDescriptor,
                    },
                };
                return descriptor;
            }
        }

        /// <summary>
        /// Gets the descriptor with the specified ID, or null if it doesn't belong to this class.
        /// </summary>
        [Export("DescriptorLocator")]
        static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Answers only for this class's ID; any other ID returns null so other locators can be
            // asked.
            switch (id)
            {
                // This branch builds the same descriptor as StaticClassDescriptor, so a change
                // made to one builder has to be repeated in the other.
                case 311L:
                    {
                        LinkTableDescriptor descriptor = new LinkTableDescriptor();
                        descriptor.ID = 311L;
                        descriptor.Name = "RolePermission";
                        descriptor.Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission");
                        descriptor.Type = typeof(RolePermission);
                        descriptor.ImplementedInterfaces = new List<string>() { "ILinkTableRecord" };
                        descriptor.TableName = "KERNEL.ROLE_PERMISSIONS";
                        descriptor.MapObjectName = "KERNEL.ROLE_PERMISSIONS";
                        descriptor.Comments = "Role to permission link.";
                        descriptor.FilterProperties = new List<string>() { roleIDPropertyName, permissionIDPropertyName, revokedPropertyName };
                        descriptor.DisplayFormat = string.Empty;
                        descriptor.IsKernel = true;
                        descriptor.IconName = null;
                        descriptor.LargeIconName = null;
                        descriptor.Icon = null;
                        descriptor.LargeIcon = null;
                        descriptor.Properties = new List<LinkTablePropertyDescriptor>()
                        {
                            new LinkTablePropertyDescriptor()
                            {
                                ID = 0L,
                                Name = "RoleID",
                                Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission_RoleID"),
                                Type = PropertyTypes.Integer,
                                ColumnName = "ROLE_ID",
                                DefaultValue = string.Empty,
                                Comments = "Role ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = true,
                            },
                            new LinkTablePropertyDescriptor()
                            {
                                ID = 0L,
                                Name = "PermissionID",
                                Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission_PermissionID"),
                                Type = PropertyTypes.Integer,
                                ColumnName = "PERMISSION_ID",
                                DefaultValue = "-1",
                                Comments = "Permission ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = true,
                            },
                            new LinkTablePropertyDescriptor()
                            {
                                ID = 0L,
                                Name = "Revoked",
                                Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission_Revoked"),
                                Type = PropertyTypes.Boolean,
                                ColumnName = "REVOKED",
                                DefaultValue = string.Empty,
                                Comments = "Revoked.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = false,
                            },
                        };
                        descriptor.References = new List<LinkTableReferenceDescriptor>()
                        {
                            new LinkTableReferenceDescriptor()
                            {
                                ID = 0L,
                                Name = "Permission",
                                Caption = ResourceHelper.GetString(typeof(RolePermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePermission_Permission"),
                                Type = "Permission",
                                ThisKey = "PermissionID",
                                Comments = "Permission.",
                                GetClassDescriptor = () => Permission.StaticClassDescriptor,
                            },
                        };
                        return descriptor;
                    }

                // Any ID other than 311 is not this class's descriptor.
                default:
                    return null;
            }
        }
		#endregion

		#region StringFormatWithExtension
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
            // Formatting failures are caught so ToString never throws a FormatException to its
            // caller.
            try
            {
                // FormatWith applies ValueDisplayFormat to this instance's properties.
                return RolePermission.ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // The exception is written to the trace output and its message is returned inside
                // the text in place of a formatted value.
                Trace.WriteLine(ex.ToString());
                return "RolePermission.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
		}
		#endregion
	}
}
