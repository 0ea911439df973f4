/*
 * Maps one row of KERNEL.DICT_PERMISSIONS_EXT, keyed by three long IDs (role, dictionary and
 * operation), to an editable entity that tracks changes. Each property is backed by an
 * EditableValue<long> that keeps its own change and edit state. The class forwards every tracking,
 * editing, serialization and equality call to the three values in the same fixed order, and raises
 * changing and changed events around setters and around bulk accept or reject. Late-bound callers
 * reach the same values through a string indexer keyed by the property-name constants. A
 * descriptor for ID 302 describes the table and its columns at runtime. It is exported under
 * "AllDescriptors" and is also returned by the exported "DescriptorLocator" lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;


namespace Ultima.Metadata
{
	/// <summary>
	/// Dictionary permissions.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.DICT_PERMISSIONS_EXT")]
	[LocalizedDisplayName(typeof(DictionaryPermissionExt), "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt")]
	public class DictionaryPermissionExt : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryPermissionExt>
	{
		#region Property names
		/// <summary>
		/// These constants are reused as event-argument names, as switch labels in
		/// IsPropertyChanged, GetPropertyValue and SetPropertyValue, and as FilterProperties in
		/// both descriptors. Renaming one changes which strings the indexer accepts.
		/// </summary>
		private const string roleIDPropertyName      = "RoleID";
		private const string dictionaryIDPropertyName      = "DictionaryID";
		private const string operationIDPropertyName      = "OperationID";
		#endregion


		/// <summary>
		/// The format used to build the string representation of this object.
		/// </summary>
		public const string ValueDisplayFormat = "";


		#region Constructors
		// Parameterless constructor required by the deserializer.
		public DictionaryPermissionExt()
		{
			// Default values
			roleIDValue = default(EditableValue<long>);
			dictionaryIDValue = default(EditableValue<long>);
			operationIDValue = default(EditableValue<long>);
		}


		// Copy constructor (copies immediate property values only)
		public DictionaryPermissionExt(DictionaryPermissionExt other) : this()
		{
			// With a null source the new object keeps the defaults from the parameterless
			// constructor instead of throwing. Only the three values are copied, so saved and
			// initialized stay false.
			if (other != null)
			{
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);
				operationIDValue = new EditableValue<long>(other.operationIDValue);
			}
		}


		// Custom serialization
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DictionaryPermissionExt(SerializationInfo info, StreamingContext context)
		{
			// The keys "S" and "I" and the index paired with each field (0 for role, 1 for
			// dictionary, 2 for operation, passed as the context's additional data) must stay
			// identical to GetObjectData. Otherwise stored data would be read back into the wrong
			// property.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			operationIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
		}


		// Custom serialization
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the same keys and field-to-index pairing that the protected deserializing
			// constructor reads.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			operationIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
		}


		// Clone
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so the clone starts with saved and
			// initialized false and with no event subscribers.
			return new DictionaryPermissionExt(this);
		}
		#endregion


		#region IChangeTracking implementation
		/// <summary>
		/// Reverts changes since the last Saved call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed the method returns without raising events. Otherwise it
			// raises a single changing/changed pair around reverting all three values, with a null
			// property name that tells listeners every property may differ.
			if (this.IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				dictionaryIDValue.RejectChanges();
				operationIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}


		/// <summary>
		/// Registers values set since the last Saved call as the base for any subsequent
		/// reversions.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges: a single changing/changed pair with a null name surrounds
			// committing all three values, and nothing is raised when IsChanged is false.
			if (this.IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				dictionaryIDValue.AcceptChanges();
				operationIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}


		/// <summary>
		/// True if one or more properties have been changed since the last Saved call.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			// The non-short-circuit | evaluates all three getters. The result is the same as ||:
			// true if any one value reports a change.
			get { return roleIDValue.IsChanged | dictionaryIDValue.IsChanged | operationIDValue.IsChanged; }
		}
		#endregion


		#region IEditableObject implementation
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit methods only forward to each value in order. Unlike the setters and
			// RejectChanges, none of them raises PropertyChanging or PropertyChanged.
			roleIDValue.BeginEdit();
			dictionaryIDValue.BeginEdit();
			operationIDValue.BeginEdit();
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			roleIDValue.CancelEdit();
			dictionaryIDValue.CancelEdit();
			operationIDValue.CancelEdit();
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			roleIDValue.EndEdit();
			dictionaryIDValue.EndEdit();
			operationIDValue.EndEdit();
		}
		#endregion


		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Fires whenever a property of this object changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;


		// Property changed notification helper
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// Copying the delegate to a local means a handler removed on another thread between
			// the null check and the call cannot leave a null to invoke.
			PropertyChangedEventHandler handler = this.PropertyChanged; // avoid race condition
			if (handler != null)
				handler(this, args);
		}
		#endregion


		#region INotifyPropertyChanging implementation
		/// <summary>
		/// Fires whenever a property of this object is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;


		// Property changing notification helper
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// Same local-copy pattern as OnPropertyChanged, for the changing event.
			PropertyChangingEventHandler handler = this.PropertyChanging; // avoid race condition
			if (handler != null)
				handler(this, args);
		}
		#endregion


		#region IEntity implementation
		/// <summary>
		/// Saved is plain flag storage. Within this class only the deserializing constructor
		/// assigns it besides this setter.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}


		/// <summary>
		/// An explicit interface implementation, so Initialized is reachable only through an
		/// IEntity reference.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}


		private bool saved;
		private bool initialized;
		#endregion


		#region IDynamicObject implementation
		/// <summary>
		/// Gets or sets the properties of this object by property name. Supports late-bound
		/// clients who don't know what the properties of this object are at compile time,
		/// but may know them at runtime.
		/// </summary>
		public object this[string propertyName]
		{
			// Unknown names throw ArgumentOutOfRangeException. Unlike the typed setters, assigning
			// through the indexer raises no events and skips the NotEqualsTo check.
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}
		#endregion


		#region Properties
		/// <summary>
		/// The Role.
		/// </summary>
		[Localization.LocalizedDisplayName(typeof(DictionaryPermissionExt), "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_RoleID")]
		[Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		public long RoleID
		{
			get { return roleIDValue.Value; }
			set
			{
				// Assigning the current value does nothing. On a real change, PropertyChanging
				// fires before the value is stored and PropertyChanged fires after it.
				if (roleIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}


		/// <summary>
		/// True if this property has been changed since the last Saved call.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged
		{
			get { return roleIDValue.IsChanged; }
		}


		/// <summary>
		/// The dictionary.
		/// </summary>
		[Column(Name = "DICT_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryPermissionExt), "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_DictionaryID")]
		public long DictionaryID
		{
			get { return dictionaryIDValue.Value; }
			set
			{
				if (dictionaryIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(dictionaryIDPropertyChangingArgs);
					dictionaryIDValue.Value = value;
					OnPropertyChanged(dictionaryIDPropertyChangedArgs);
				}
			}
		}


		/// <summary>
		/// True if this property has been changed since the last Saved call.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDictionaryIDChanged
		{
			get { return dictionaryIDValue.IsChanged; }
		}


		/// <summary>
		/// The operation.
		/// </summary>
		[Column(Name = "OPERATION_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryPermissionExt), "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_OperationID")]
		public long OperationID
		{
			get { return operationIDValue.Value; }
			set
			{
				if (operationIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(operationIDPropertyChangingArgs);
					operationIDValue.Value = value;
					OnPropertyChanged(operationIDPropertyChangedArgs);
				}
			}
		}


		/// <summary>
		/// True if this property has been changed since the last Saved call.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsOperationIDChanged
		{
			get { return operationIDValue.IsChanged; }
		}
		#endregion


		#region Property data
		/// <summary>
		/// These static argument objects are allocated once and shared by every instance, so
		/// raising an event allocates nothing.
		/// </summary>
		private static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		private static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
		private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(dictionaryIDPropertyName);
		private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(dictionaryIDPropertyName);
		private static PropertyChangingEventArgs operationIDPropertyChangingArgs = new PropertyChangingEventArgs(operationIDPropertyName);
		private static PropertyChangedEventArgs operationIDPropertyChangedArgs = new PropertyChangedEventArgs(operationIDPropertyName);
		/// <summary>
		/// A null property name signals that all properties changed. RejectChanges and
		/// AcceptChanges use these.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);


		/// <summary>
		/// Each backing value holds the current value together with its own change and edit
		/// tracking, which IsChanged and the Is...Changed properties read.
		/// </summary>
		private EditableValue<long> roleIDValue;
		private EditableValue<long> dictionaryIDValue;
		private EditableValue<long> operationIDValue;
		#endregion


		#region Equality
		// Equality override
		public override bool Equals(object other)
		{
			// The as cast yields null for any other type, and the typed overload returns false for
			// null.
			return Equals(other as DictionaryPermissionExt);
		}


		// Equality override
		public bool Equals(DictionaryPermissionExt other)
		{
			if (other == null)
				return false;
			// Compares the wrapped EditableValue objects with their own Equals, not the Value
			// properties. Whatever that Equals includes decides equality here.
			if (!other.roleIDValue.Equals(roleIDValue))
				return false;
			if (!other.dictionaryIDValue.Equals(dictionaryIDValue))
				return false;
			if (!other.operationIDValue.Equals(operationIDValue))
				return false;
			return true;
		}


		// AKA GetHashCode
		public override int GetHashCode()
		{
			// XORs a fixed seed with the three value hashes, which keeps it consistent with Equals
			// over the same fields. Because XOR ignores order, two records whose role and
			// dictionary hashes are swapped get the same hash code.
			return 19088743 ^
					roleIDValue.GetHashCode() ^
					dictionaryIDValue.GetHashCode() ^
					operationIDValue.GetHashCode();
		}


		/// <summary>
		/// Gets a value indicating if a particular property has been changed.
		/// </summary>
		/// <param name="propertyName">The name of the property to check.</param>
		/// <returns>True if the property has been changed since the last Saved call.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// A null or unknown name falls to the default case and throws, instead of returning
			// false.
			switch (propertyName)
			{
				case roleIDPropertyName:
					return IsRoleIDChanged;
				case dictionaryIDPropertyName:
					return IsDictionaryIDChanged;
				case operationIDPropertyName:
					return IsOperationIDChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}


		// Gets the value of a given property
		private object GetPropertyValue(string propertyName)
		{
			// Returns the long boxed as object, which the indexer getter passes straight to its
			// caller.
			switch (propertyName)
			{
				case roleIDPropertyName:
					return roleIDValue.Value;
				case dictionaryIDPropertyName:
					return dictionaryIDValue.Value;
				case operationIDPropertyName:
					return operationIDValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}


		// Sets the value of a given property
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case roleIDPropertyName:
					// (long)value is an unboxing cast, so it needs a boxed long exactly. For
					// example, this["RoleID"] = 5L works, but a boxed int 5 throws
					// InvalidCastException and null throws NullReferenceException.
					roleIDValue.Value = (long)value;
					break;
				case dictionaryIDPropertyName:
					dictionaryIDValue.Value = (long)value;
					break;
				case operationIDPropertyName:
					operationIDValue.Value = (long)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion


		#region Runtime metadata
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			// Delegates to StaticClassDescriptor, so every read returns a freshly built
			// descriptor.
			get { return StaticClassDescriptor; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{

			// Every get builds a new LinkTableDescriptor and looks the captions up again, so two
			// reads never return the same instance. ID 302 must match the case in
			// GetDescriptorByID.
			get {
					return new LinkTableDescriptor
					{
						ID = 302,
						Name = "DictionaryPermissionExt",
						Caption = ResourceHelper.GetString(typeof(DictionaryPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt"),
						Type = typeof(DictionaryPermissionExt),
						ImplementedInterfaces = new List<string>() { "ILinkTableRecord" },
						TableName = "KERNEL.DICT_PERMISSIONS_EXT",
						MapObjectName = "KERNEL.DICT_PERMISSIONS_EXT",
						Comments = "Dictionary permissions.",
						FilterProperties = new List<string>() { roleIDPropertyName, dictionaryIDPropertyName, operationIDPropertyName },
						DisplayFormat = ValueDisplayFormat,
						IsKernel = true,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<LinkTablePropertyDescriptor>
						{ 
							new LinkTablePropertyDescriptor
							{
								// All three property descriptors use ID 0. Each is required and a
								// primary key, matching the IsPrimaryKey and CanBeNull settings in
								// the Column attributes on the properties.
								ID = 0,
								Name = "RoleID",
								Caption = ResourceHelper.GetString(typeof(DictionaryPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_RoleID"),
								Type = PropertyTypes.Scalar,
								ColumnName = "ROLE_ID",
								DefaultValue = "",
								Comments = "Role ID.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							},
							new LinkTablePropertyDescriptor
							{
								ID = 0,
								Name = "DictionaryID",
								Caption = ResourceHelper.GetString(typeof(DictionaryPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_DictionaryID"),
								Type = PropertyTypes.Scalar,
								ColumnName = "DICT_OBJ_ID",
								DefaultValue = "",
								Comments = "Dictionary ID.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							},
							new LinkTablePropertyDescriptor
							{
								ID = 0,
								Name = "OperationID",
								Caption = ResourceHelper.GetString(typeof(DictionaryPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_OperationID"),
								Type = PropertyTypes.Scalar,
								ColumnName = "OPERATION_ID",
								DefaultValue = "",
								Comments = "Operation ID.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							}
						}
					};
			}
		}
		
		[Export("DescriptorLocator")]
		static private IBaseDescriptor GetDescriptorByID(long id)
		{
			// Only ID 302 is recognised. Any other id skips the switch and gets null.
			switch (id)
			{
				case 302:
					return new LinkTableDescriptor
					{
						ID = 302,
						Name = "DictionaryPermissionExt",
						Caption = ResourceHelper.GetString(typeof(DictionaryPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt"),
						Type = typeof(DictionaryPermissionExt),
						ImplementedInterfaces = new List<string>() { "ILinkTableRecord" },
						TableName = "KERNEL.DICT_PERMISSIONS_EXT",
						MapObjectName = "KERNEL.DICT_PERMISSIONS_EXT",
						Comments = "Dictionary permissions.",
						FilterProperties = new List<string>() { roleIDPropertyName, dictionaryIDPropertyName, operationIDPropertyName },
						DisplayFormat = ValueDisplayFormat,
						IsKernel = true,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<LinkTablePropertyDescriptor>
						{ 
							new LinkTablePropertyDescriptor
							{
								// This literal repeats StaticClassDescriptor field by field. A
								// change to a column, caption or flag must be made in both places
								// or the two lookups will disagree.
								ID = 0,
								Name = "RoleID",
								Caption = ResourceHelper.GetString(typeof(DictionaryPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_RoleID"),
								Type = PropertyTypes.Scalar,
								ColumnName = "ROLE_ID",
								DefaultValue = "",
								Comments = "Role ID.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							},
							new LinkTablePropertyDescriptor
							{
								ID = 0,
								Name = "DictionaryID",
								Caption = ResourceHelper.GetString(typeof(DictionaryPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_DictionaryID"),
								Type = PropertyTypes.Scalar,
								ColumnName = "DICT_OBJ_ID",
								DefaultValue = "",
								Comments = "Dictionary ID.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							},
							new LinkTablePropertyDescriptor
							{
								ID = 0,
								Name = "OperationID",
								Caption = ResourceHelper.GetString(typeof(DictionaryPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermissionExt_OperationID"),
								Type = PropertyTypes.Scalar,
								ColumnName = "OPERATION_ID",
								DefaultValue = "",
								Comments = "Operation ID.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							}
						}
					};
			}
			// Reached for every id other than 302.
			return null;
		}
		#endregion Runtime metadata

		
		#region DisplayFormat implementation
		/// <summary>
		/// Gets the string representation of this object.
		/// </summary>
		/// <returns>The string representation of this object.</returns>
		public override string ToString()
		{
			// A FormatException from FormatWith is written to Trace and turned into an explanatory
			// string, so ToString does not throw for that case. Any other exception type still
			// propagates.
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (System.FormatException fe)
			{
				Trace.WriteLine(fe.ToString());
				return "DictionaryPermissionExt.DisplayFormat references a property that doesn't exist. " + fe.Message;
			}
		}
		#endregion
	}
}
