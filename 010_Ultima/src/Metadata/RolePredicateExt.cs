/*
 * Maps one row of the KERNEL.ROLE_PREDICATES_EXT table, whose four long columns together form the
 * primary key, to an editable object with change tracking. Each key value lives in its own
 * EditableValue<long>. The typed setters, the string indexer, change tracking, edit sessions,
 * equality and serialization all work by delegating to those four fields in the same order. The
 * class also builds a LinkTableDescriptor that describes the table, its columns and its three
 * foreign-key references. That descriptor is published through MEF exports, once as a static
 * property and once as a lookup by ID.
 */
namespace Ultima.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Runtime.Serialization;
	using System.Text;
	using Ultima.ClassDescriptors;
	using Ultima.Collections;
	using Ultima.Collections.Extensions;
	using Ultima.ComponentModel;
	using Ultima.EditableObjects;
	using Ultima.EditableObjects.Validation;
	using Ultima.EditableObjects.Extensions;
	using Ultima.Globalization;
	using Ultima.Linq;
	using Ultima.Localization;
	using Ultima.Metadata.Extensions;
	using Ultima.Metadata.Validation;
	using Ultima.Serialization;
	using Ultima.Packaging;
	using Ultima.Workflow.Client;
	using System.Data.Linq.Mapping;
	using Ultima.Assertion;
	using Ultima.Extensions;

	/// <summary>
	/// All four Column attributes set IsPrimaryKey, so the key is composite: a row is identified
	/// only by the combination of access object, predicate, role and operation IDs.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.ROLE_PREDICATES_EXT")]
	[LocalizedDisplayName(typeof(RolePredicateExt), "Ultima.Metadata.Classes.Resources", "RolePredicateExt")]
	public class RolePredicateExt :
		ILinkTableRecord,
		IEntity,
		ISerializable,
		ICloneable,
		IRevertibleChangeTracking,
		IChangeTracking,
		IEditableObject,
		INotifyPropertyChanging,
		INotifyPropertyChanged,
		IEquatable<RolePredicateExt>
	{
		/// <summary>
		/// Each name constant is used as the event argument name, as a switch label in
		/// IsPropertyChanged, GetPropertyValue and SetPropertyValue, and in the descriptors.
		/// Renaming a property therefore means renaming its constant too.
		/// </summary>
		const string accessObjectIDPropertyName = "AccessObjectID";
		/// <summary>
		/// These event args are static and cached, so every instance reuses the same objects
		/// instead of allocating new ones on each change.
		/// </summary>
		static PropertyChangingEventArgs accessObjectIDPropertyChangingArgs =
			new PropertyChangingEventArgs(accessObjectIDPropertyName);
		static PropertyChangedEventArgs accessObjectIDPropertyChangedArgs =
			new PropertyChangedEventArgs(accessObjectIDPropertyName);

		const string predicateIDPropertyName = "PredicateID";
		static PropertyChangingEventArgs predicateIDPropertyChangingArgs =
			new PropertyChangingEventArgs(predicateIDPropertyName);
		static PropertyChangedEventArgs predicateIDPropertyChangedArgs =
			new PropertyChangedEventArgs(predicateIDPropertyName);

		const string roleIDPropertyName = "RoleID";
		static PropertyChangingEventArgs roleIDPropertyChangingArgs =
			new PropertyChangingEventArgs(roleIDPropertyName);
		static PropertyChangedEventArgs roleIDPropertyChangedArgs =
			new PropertyChangedEventArgs(roleIDPropertyName);

		const string operationIDPropertyName = "OperationID";
		static PropertyChangingEventArgs operationIDPropertyChangingArgs =
			new PropertyChangingEventArgs(operationIDPropertyName);
		static PropertyChangedEventArgs operationIDPropertyChangedArgs =
			new PropertyChangedEventArgs(operationIDPropertyName);

		/// <summary>
		/// ToString and both descriptor builders read this format, so changing it affects display
		/// text and the metadata together.
		/// </summary>
		public const string ValueDisplayFormat = "";

		/// <summary>
		/// By the usual data-binding convention, a null property name means every property may have
		/// changed. RejectChanges and AcceptChanges raise these args instead of one event per
		/// field.
		/// </summary>
		static PropertyChangingEventArgs allPropertiesChangingArgs =
			new PropertyChangingEventArgs(null);
		static PropertyChangedEventArgs allPropertiesChangedArgs =
			new PropertyChangedEventArgs(null);

		/// <summary>
		/// This field holds the current value behind AccessObjectID. The setter, the indexer, the
		/// change-tracking members and serialization all read or write it.
		/// </summary>
		EditableValue<long>
			accessObjectIDValue;

		EditableValue<long>
			predicateIDValue;

		EditableValue<long>
			roleIDValue;

		EditableValue<long>
			operationIDValue;

		/// <summary>
		/// Saved is only stored, serialized and exposed through the Saved property. Nothing else in
		/// this class reads it.
		/// </summary>
		bool saved;

		bool initialized;

		/// <summary>
		/// The three navigation fields are independent of the ID fields. Assigning Predicate, Role
		/// or Operation does not change PredicateID, RoleID or OperationID, and the reverse is also
		/// true.
		/// </summary>
		Predicate predicateField;

		Role roleField;

		AccOperation operationField;

		[Browsable(true)]
		[LocalizedDisplayName(typeof(RolePredicateExt), "Ultima.Metadata.Classes.Resources", "RolePredicateExt_AccessObjectID")]
		[Column(Name="ACCESS_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)]
		public long AccessObjectID
		{
			get
			{
				return accessObjectIDValue.Value;
			}
			set
			{
				// Events fire only when the new value differs from the stored one, so setting the
				// same value twice raises nothing.
				if (accessObjectIDValue.NotEqualsTo(value))
				{
					// PropertyChanging is raised before the write and PropertyChanged after it, so
					// handlers see the old value first and the new value second.
					OnPropertyChanging(accessObjectIDPropertyChangingArgs);
					accessObjectIDValue.Value = value;
					OnPropertyChanged(accessObjectIDPropertyChangedArgs);
				}
			}
		}

		[Browsable(true)]
		[LocalizedDisplayName(typeof(RolePredicateExt), "Ultima.Metadata.Classes.Resources", "RolePredicateExt_PredicateID")]
		[Column(Name="PREDICATE_ID", CanBeNull = false, IsPrimaryKey = true)]
		public long PredicateID
		{
			get
			{
				return predicateIDValue.Value;
			}
			set
			{
				if (predicateIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(predicateIDPropertyChangingArgs);
					predicateIDValue.Value = value;
					OnPropertyChanged(predicateIDPropertyChangedArgs);
				}
			}
		}

		[Browsable(true)]
		[LocalizedDisplayName(typeof(RolePredicateExt), "Ultima.Metadata.Classes.Resources", "RolePredicateExt_RoleID")]
		[Column(Name="ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
		public long RoleID
		{
			get
			{
				return roleIDValue.Value;
			}
			set
			{
				if (roleIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		[Browsable(true)]
		[LocalizedDisplayName(typeof(RolePredicateExt), "Ultima.Metadata.Classes.Resources", "RolePredicateExt_OperationID")]
		[Column(Name="OPERATION_ID", CanBeNull = false, IsPrimaryKey = true)]
		public long OperationID
		{
			get
			{
				return operationIDValue.Value;
			}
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
		/// The Association maps PredicateID onto the other table's ID column. The setter only
		/// stores the object and raises no change events.
		/// </summary>
		[LocalizedDisplayName(typeof(RolePredicateExt), "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Predicate")]
		[Association(IsForeignKey = true, ThisKey = "PredicateID", OtherKey = "ID")]
		public Predicate Predicate
		{
			get { return predicateField; }
			set { predicateField = value; }
		}
		
		/// <summary>
		/// The Association maps RoleID onto the other table's ID column. This setter also raises no
		/// events.
		/// </summary>
		[LocalizedDisplayName(typeof(RolePredicateExt), "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Role")]
		[Association(IsForeignKey = true, ThisKey = "RoleID", OtherKey = "ID")]
		public Role Role
		{
			get { return roleField; }
			set { roleField = value; }
		}
		
		/// <summary>
		/// The Association maps OperationID onto the other table's ID column. The property is typed
		/// AccOperation, matching the descriptor's Type string.
		/// </summary>
		[LocalizedDisplayName(typeof(RolePredicateExt), "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Operation")]
		[Association(IsForeignKey = true, ThisKey = "OperationID", OtherKey = "ID")]
		public AccOperation Operation
		{
			get { return operationField; }
			set { operationField = value; }
		}

		/// <summary>
		/// The Is...Changed properties report the flag of their own EditableValue field.
		/// IsPropertyChanged dispatches to them by name.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsAccessObjectIDChanged
		{
			get{ return accessObjectIDValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsPredicateIDChanged
		{
			get{ return predicateIDValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsRoleIDChanged
		{
			get{ return roleIDValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsOperationIDChanged
		{
			get{ return operationIDValue.IsChanged; }
		}


		/// <summary>
		/// AccessObjectID starts from the parameterless EditableValue, while the other three IDs
		/// start at -1. This matches the DefaultValue entries in the descriptor: "" for the first
		/// and "-1" for the rest.
		/// </summary>
		public RolePredicateExt()
		{
			accessObjectIDValue = new EditableValue<long>();
			predicateIDValue = new EditableValue<long>(-1L);
			roleIDValue = new EditableValue<long>(-1L);
			operationIDValue = new EditableValue<long>(-1L);
		}

		/// <summary>
		/// this() runs first, so a null argument leaves the defaults in place. Only the four ID
		/// fields are copied. Saved, Initialized and the Predicate, Role and Operation references
		/// keep their new-instance values.
		/// </summary>
		public RolePredicateExt(RolePredicateExt other) :
			this()
		{
			if (other != null)
			{
				accessObjectIDValue = new EditableValue<long>(other.accessObjectIDValue);
				predicateIDValue = new EditableValue<long>(other.predicateIDValue);
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				operationIDValue = new EditableValue<long>(other.operationIDValue);
			}
		}

		/// <summary>
		/// This constructor does not chain to this(). Every field is read back from the
		/// SerializationInfo, so it depends on GetObjectData having written all of them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RolePredicateExt(SerializationInfo info, StreamingContext context)
		{
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The additional-context indices 0 to 3 pair each field with the data written for it
			// in GetObjectData. Both methods must keep the same field-to-index mapping, or values
			// will load into the wrong field.
			accessObjectIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			predicateIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			operationIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
			// The navigation objects are read under the same names that GetObjectData uses
			// ("Predicate", "Role", "Operation"), with matching declared types.
			predicateField = (Predicate) info.GetValue("Predicate", typeof(Predicate));
			roleField = (Role) info.GetValue("Role", typeof(Role));
			operationField = (AccOperation) info.GetValue("Operation", typeof(AccOperation));
		}
		
		/// <summary>
		/// Unlike the copy constructor, this serializes Saved, Initialized and the three navigation
		/// objects along with the four key fields.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			accessObjectIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			predicateIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			operationIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			
			info.AddValue("Predicate", this.predicateField);
			info.AddValue("Role", this.roleField);
			info.AddValue("Operation", this.operationField);
		}
		
		/// <summary>
		/// Clone goes through the copy constructor. The clone therefore has the same IDs but no
		/// Predicate, Role or Operation objects, and Saved and Initialized are false.
		/// </summary>
		object ICloneable.Clone()
		{
			return new RolePredicateExt(this);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// If nothing has changed, no events are raised at all. Otherwise listeners get one
			// all-properties notification around the four resets.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				accessObjectIDValue.RejectChanges();
				predicateIDValue.RejectChanges();
				roleIDValue.RejectChanges();
				operationIDValue.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// This mirrors RejectChanges: it raises nothing when IsChanged is false, and raises
			// one pair of all-properties events when it is true.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				accessObjectIDValue.AcceptChanges();
				predicateIDValue.AcceptChanges();
				roleIDValue.AcceptChanges();
				operationIDValue.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// The || chain stops at the first changed field. For example, if only RoleID
				// changed, the first two fields are checked and RoleID returns true without
				// looking at OperationID.
				return accessObjectIDValue.IsChanged
					|| predicateIDValue.IsChanged
					|| roleIDValue.IsChanged
					|| operationIDValue.IsChanged
				;
			}
		}
		
		/// <summary>
		/// The edit-session methods forward to every field in the same order and raise no property
		/// events, unlike RejectChanges and AcceptChanges.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			accessObjectIDValue.BeginEdit();
			predicateIDValue.BeginEdit();
			roleIDValue.BeginEdit();
			operationIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// CancelEdit raises no PropertyChanging or PropertyChanged events, so any UI bound to
			// these properties is not notified by this call.
			accessObjectIDValue.CancelEdit();
			predicateIDValue.CancelEdit();
			roleIDValue.CancelEdit();
			operationIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			accessObjectIDValue.EndEdit();
			predicateIDValue.EndEdit();
			roleIDValue.EndEdit();
			operationIDValue.EndEdit();
		}
	
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The null check prevents a NullReferenceException when no handler is subscribed.
		/// </summary>
		void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, args);
		}

		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// This matches OnPropertyChanged: nothing is raised when no one is subscribed.
		/// </summary>
		void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
				PropertyChanging(this, args);
		}

		/// <summary>
		/// The Saved flag is a plain field with no events and no effect on IsChanged or Equals.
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
		/// This is implemented explicitly, so Initialized can only be reached through an IEntity
		/// reference.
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

		/// <summary>
		/// Names must exactly match one of the four ID constants, because the switch is
		/// case-sensitive. Any other name, including "Predicate" or "Role", throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				return GetPropertyValue(propertyName);
			}
			set
			{
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// The method accepts only the four key property names and throws
		/// ArgumentOutOfRangeException for anything else, including null.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case accessObjectIDPropertyName:
					return IsAccessObjectIDChanged;
				case predicateIDPropertyName:
					return IsPredicateIDChanged;
				case roleIDPropertyName:
					return IsRoleIDChanged;
				case operationIDPropertyName:
					return IsOperationIDChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// The result is a boxed long, so callers have to unbox it as long rather than int.
		/// </summary>
		object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case accessObjectIDPropertyName:
					return accessObjectIDValue.Value;
				case predicateIDPropertyName:
					return predicateIDValue.Value;
				case roleIDPropertyName:
					return roleIDValue.Value;
				case operationIDPropertyName:
					return operationIDValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Unlike the typed setters, this writes Value directly. It skips the NotEqualsTo check and
		/// raises no PropertyChanging or PropertyChanged events.
		/// </summary>
		void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case accessObjectIDPropertyName:
					// Unboxing requires a boxed long. A boxed int throws InvalidCastException, and
					// null throws NullReferenceException.
					accessObjectIDValue.Value = (long)value;
					break;
				case predicateIDPropertyName:
					predicateIDValue.Value = (long)value;
					break;
				case roleIDPropertyName:
					roleIDValue.Value = (long)value;
					break;
				case operationIDPropertyName:
					operationIDValue.Value = (long)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// If the argument is not a RolePredicateExt, the as-cast yields null, and the typed
		/// overload returns false.
		/// </summary>
		public override bool Equals(object other)
		{
			return
				Equals(other as RolePredicateExt);
		}

		/// <summary>
		/// Equality compares only the four key EditableValue fields, using their own Equals. Saved,
		/// Initialized and the navigation objects are ignored.
		/// </summary>
		public bool Equals(RolePredicateExt other)
		{
			if (other == null)
				return
					false;
		
			if (!other.accessObjectIDValue.Equals(accessObjectIDValue))
				return
					false;
		
			if (!other.predicateIDValue.Equals(predicateIDValue))
				return
					false;
		
			if (!other.roleIDValue.Equals(roleIDValue))
				return
					false;
		
			if (!other.operationIDValue.Equals(operationIDValue))
				return
					false;
		
			return
				true;
		}

		/// <summary>
		/// The constant is XORed with the hash codes of the same four fields that Equals compares.
		/// </summary>
		public override int GetHashCode()
		{
			return
				19088743
				^ accessObjectIDValue.GetHashCode()
				^ predicateIDValue.GetHashCode()
				^ roleIDValue.GetHashCode()
				^ operationIDValue.GetHashCode()
				;
		}

		/// <summary>
		/// Each read returns the result of StaticClassDescriptor, which builds a fresh object every
		/// time.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// The getter constructs a new LinkTableDescriptor and new lists on every access. Callers
		/// that compare descriptors by reference, or that mutate one, will not see a shared
		/// instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				return
					new LinkTableDescriptor()
					{
						ID = 314,
						Name = "RolePredicateExt",
						Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt"),
						Type = typeof(RolePredicateExt),
						ImplementedInterfaces = new List<string>() { "ILinkTableRecord" },
						TableName = "KERNEL.ROLE_PREDICATES_EXT",
						MapObjectName = "KERNEL.ROLE_PREDICATES_EXT",
						Comments = @"Role predicate ext.",
						FilterProperties =
							new List<string>() {accessObjectIDPropertyName, predicateIDPropertyName, roleIDPropertyName, operationIDPropertyName },
						Properties =
							new List<LinkTablePropertyDescriptor>()
							{
								
								new LinkTablePropertyDescriptor()
								{
									// Each property entry mirrors its Column attribute: the column
									// name, IsRequired matching CanBeNull = false, and
									// IsPrimaryKey. The two must be changed together.
									ID = 0,
									Name = accessObjectIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_AccessObjectID"),
									Type = PropertyTypes.Int64,
									ColumnName = "ACCESS_OBJ_ID",
									DefaultValue = "",
									Comments = @"Access object id.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
								
								new LinkTablePropertyDescriptor()
								{
									ID = 0,
									Name = predicateIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_PredicateID"),
									Type = PropertyTypes.Int64,
									ColumnName = "PREDICATE_ID",
									DefaultValue = "-1",
									Comments = @"Predicate id.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
								
								new LinkTablePropertyDescriptor()
								{
									ID = 0,
									Name = roleIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_RoleID"),
									Type = PropertyTypes.Int64,
									ColumnName = "ROLE_ID",
									DefaultValue = "-1",
									Comments = @"Role id.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
								
								new LinkTablePropertyDescriptor()
								{
									ID = 0,
									Name = operationIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_OperationID"),
									Type = PropertyTypes.Int64,
									ColumnName = "OPERATION_ID",
									DefaultValue = "-1",
									Comments = @"Operation id.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
								
							},
						References =
							new List<LinkTableReferenceDescriptor>()
							{

								new LinkTableReferenceDescriptor()
								{
									// GetClassDescriptor is a lambda, so the other class's
									// descriptor is built only when it is invoked, not while this
									// descriptor is being built.
									ID = 0,
									Name = "Predicate",
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Predicate"),
									Type = "Predicate",
									ThisKey = predicateIDPropertyName,
									Comments = @"Predicate.",
									GetClassDescriptor =() => Predicate.StaticClassDescriptor,
								},
		
								new LinkTableReferenceDescriptor()
								{
									ID = 0,
									Name = "Role",
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Role"),
									Type = "Role",
									ThisKey = roleIDPropertyName,
									Comments = @"Role.",
									GetClassDescriptor = () => Role.StaticClassDescriptor,
								},
		
								new LinkTableReferenceDescriptor()
								{
									ID = 0,
									Name = "Operation",
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Operation"),
									Type = "AccOperation",
									ThisKey = operationIDPropertyName,
									Comments = @"Operation.",
									GetClassDescriptor = () => AccOperation.StaticClassDescriptor,
								},
		
							},
						IsKernel = true, 
						DisplayFormat = RolePredicateExt.ValueDisplayFormat,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
				};
			}
		}

		/// <summary>
		/// This builds a descriptor with the same content as StaticClassDescriptor for ID 314. The
		/// two initializers are separate copies, so any edit to one must be repeated in the other.
		/// </summary>
		[Export("DescriptorLocator")]
		static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 314:
					return
						new LinkTableDescriptor()
						{
							ID = 314,
							Name = "RolePredicateExt",
							Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt"),
							Type = typeof(RolePredicateExt),
							ImplementedInterfaces = new List<string>() { "ILinkTableRecord" },
							TableName = "KERNEL.ROLE_PREDICATES_EXT",
							MapObjectName = "KERNEL.ROLE_PREDICATES_EXT",
							Comments = @"Role predicate ext.",
							FilterProperties =
								new List<string>() {accessObjectIDPropertyName, predicateIDPropertyName, roleIDPropertyName, operationIDPropertyName },
						Properties =
							new List<LinkTablePropertyDescriptor>()
							{
								
								new LinkTablePropertyDescriptor()
								{
									ID = 0,
									Name = accessObjectIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_AccessObjectID"),
									Type = PropertyTypes.Int64,
									ColumnName = "ACCESS_OBJ_ID",
									DefaultValue = "",
									Comments = @"Access object id.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
								
								new LinkTablePropertyDescriptor()
								{
									ID = 0,
									Name = predicateIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_PredicateID"),
									Type = PropertyTypes.Int64,
									ColumnName = "PREDICATE_ID",
									DefaultValue = "-1",
									Comments = @"Predicate id.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
								
								new LinkTablePropertyDescriptor()
								{
									ID = 0,
									Name = roleIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_RoleID"),
									Type = PropertyTypes.Int64,
									ColumnName = "ROLE_ID",
									DefaultValue = "-1",
									Comments = @"Role id.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
								
								new LinkTablePropertyDescriptor()
								{
									ID = 0,
									Name = operationIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_OperationID"),
									Type = PropertyTypes.Int64,
									ColumnName = "OPERATION_ID",
									DefaultValue = "-1",
									Comments = @"Operation id.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
								
							},
						References =
							new List<LinkTableReferenceDescriptor>()
							{

								new LinkTableReferenceDescriptor()
								{
									ID = 0,
									Name = "Predicate",
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Predicate"),
									Type = "Predicate",
									ThisKey = predicateIDPropertyName,
									Comments = @"Predicate.",
									GetClassDescriptor = () => Predicate.StaticClassDescriptor,
								},
		
								new LinkTableReferenceDescriptor()
								{
									ID = 0,
									Name = "Role",
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Role"),
									Type = "Role",
									ThisKey = roleIDPropertyName,
									Comments = @"Role.",
									GetClassDescriptor = () => Role.StaticClassDescriptor,
								},
		
								new LinkTableReferenceDescriptor()
								{
									ID = 0,
									Name = "Operation",
									Caption = ResourceHelper.GetString(typeof(RolePredicateExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicateExt_Operation"),
									Type = "AccOperation",
									ThisKey = operationIDPropertyName,
									Comments = @"Operation.",
									GetClassDescriptor = () => AccOperation.StaticClassDescriptor,
								},
		
							},
							IsKernel = true,
							DisplayFormat = RolePredicateExt.ValueDisplayFormat,
							IconName = null,
							LargeIconName = null,
							Icon = null,
							LargeIcon = null,
						};

			}
			// Any ID other than 314 falls out of the switch and yields null, which lets the
			// locator tell callers that this class does not own the requested ID.
			return
				null;
		}

		/// <summary>
		/// The display string comes from FormatWith applied to ValueDisplayFormat and this object.
		/// Only a FormatException is caught; other exceptions propagate.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				// The exception is written to the trace listeners before a readable message is
				// returned, so the failure is logged but ToString does not throw.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "RolePredicateExt.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
	}
}
