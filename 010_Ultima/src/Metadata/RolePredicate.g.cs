namespace Ultima.Metadata
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Data.Linq.Mapping;
	using System.Diagnostics;
	using System.Runtime.Serialization;

	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;

	#endregion Namespaces

	/// <summary>
	/// Role predicate.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.ROLE_PREDICATES")]
	[LocalizedDisplayNameAttribute(typeof(RolePredicate), "Ultima.Metadata.Classes.Resources", "RolePredicate")]
	public partial class RolePredicate
		: ILinkTableRecord,
		  IEntity,
		  ISerializable,
		  ICloneable,
		  IRevertibleChangeTracking,
		  IEditableObject,
		  INotifyPropertyChanging,
		  INotifyPropertyChanged,
		  IEquatable<RolePredicate>
	{
		#region Instance field declarations
		private const string roleIDPropertyName = "RoleID";
		private const string predicateIDPropertyName = "PredicateID";
		private const string operationIDPropertyName = "OperationID";
		private const string revokedPropertyName = "Revoked";
		private EditableValue<long> roleIDValue;
		private EditableValue<long> predicateIDValue;
		private EditableValue<long> operationIDValue;
		private EditableValue<bool> revokedValue;

		private event PropertyChangedEventHandler propertyChanged;
		private event PropertyChangingEventHandler propertyChanging;
		private bool saved;
		private bool initialized;
		private Predicate predicate;
		private AccOperation operation;
		#endregion Instance field declarations

		#region Public properties

		/// <summary>
		/// Role ID.
		/// </summary>
		[Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[LocalizedDisplayNameAttribute(typeof(RolePredicate), "Ultima.Metadata.Classes.Resources", "RolePredicate_RoleID")]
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

		/// <summary>
		/// Predicate id.
		/// </summary>
		[Column(Name = "PREDICATE_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[LocalizedDisplayNameAttribute(typeof(RolePredicate), "Ultima.Metadata.Classes.Resources", "RolePredicate_PredicateID")]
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

		/// <summary>
		/// Operation id.
		/// </summary>
		[Column(Name = "OPERATION_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[LocalizedDisplayNameAttribute(typeof(RolePredicate), "Ultima.Metadata.Classes.Resources", "RolePredicate_OperationID")]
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
		/// Revoked.
		/// </summary>
		[Column(Name = "REVOKED", CanBeNull = false)]
		[Browsable(true)]
		[LocalizedDisplayNameAttribute(typeof(RolePredicate), "Ultima.Metadata.Classes.Resources", "RolePredicate_Revoked")]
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
		/// Predicate.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "PredicateID", OtherKey = "ID")]
		[LocalizedDisplayNameAttribute(typeof(RolePredicate), "Ultima.Metadata.Classes.Resources", "RolePredicate_Predicate")]
		public Predicate Predicate
		{
			get
			{
				return predicate;
			}
			set
			{
				predicate = value;
			}
		}

		/// <summary>
		/// Operation.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "OperationID", OtherKey = "ID")]
		[LocalizedDisplayNameAttribute(typeof(RolePredicate), "Ultima.Metadata.Classes.Resources", "RolePredicate_Operation")]
		public AccOperation Operation
		{
			get
			{
				return operation;
			}
			set
			{
				operation = value;
			}
		}
		#endregion Public properties

		#region Check Change Methods

		/// <summary>
		/// Is RoleID changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged
		{
			get { return roleIDValue.IsChanged; }
		}

		/// <summary>
		/// Is PredicateID changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsPredicateIDChanged
		{
			get { return predicateIDValue.IsChanged; }
		}

		/// <summary>
		/// Is OperationID changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsOperationIDChanged
		{
			get { return operationIDValue.IsChanged; }
		}

		/// <summary>
		/// Is Revoked changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsRevokedChanged
		{
			get { return revokedValue.IsChanged; }
		}

		#endregion Check Change Methods

		#region Default Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public RolePredicate()
		{
			roleIDValue = new EditableValue<long>();
			predicateIDValue = new EditableValue<long>(-1);
			operationIDValue = new EditableValue<long>(-1);
			revokedValue = new EditableValue<bool>();
		} // RolePredicate()

		/// <summary>
		/// Copying constructor.
		/// </summary>
		/// <param name="other">Other.</param>
		public RolePredicate(RolePredicate other) : this()
		{
			if (other != null)
			{
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				predicateIDValue = new EditableValue<long>(other.predicateIDValue);
				operationIDValue = new EditableValue<long>(other.operationIDValue);
				revokedValue = new EditableValue<bool>(other.revokedValue);
			}
		} // RolePredicate(RolePredicate other)

		#endregion Default Constructor

		#region ISerializable Members

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">Info.</param>
		/// <param name="context">Context.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RolePredicate(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			predicateIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			operationIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			revokedValue = new EditableValue<bool>(info, new StreamingContext(context.State, 3));
			Predicate = (Predicate)info.GetValue("Predicate", typeof(Predicate));
			Operation = (AccOperation)info.GetValue("Operation", typeof(AccOperation));
		} // RolePredicate(SerializationInfo info, StreamingContext context)

		/// <summary>
		/// Gets serialization information.
		/// </summary>
		/// <param name="info">Info.</param>
		/// <param name="context">Context.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			predicateIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			operationIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			revokedValue.GetObjectData(info, new StreamingContext(context.State, 3));
			info.AddValue("Predicate", Predicate);
			info.AddValue("Operation", Operation);
		} // void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)

		#endregion ISerializable Members

		#region Implementation of ICloneable

		object ICloneable.Clone()
		{
			return new RolePredicate(this);
		} // object ICloneable.Clone()

		#endregion // ICloneable

		#region Implementation of IRevertibleChangeTracking

		/// <summary>
		/// Reject changes.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				predicateIDValue.RejectChanges();
				operationIDValue.RejectChanges();
				revokedValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		} // void RejectChanges()

		/// <summary>
		/// Accept changes.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				predicateIDValue.AcceptChanges();
				operationIDValue.AcceptChanges();
				revokedValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		} // void AcceptChanges()

		/// <summary>
		/// Is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				return roleIDValue.IsChanged || predicateIDValue.IsChanged || operationIDValue.IsChanged || revokedValue.IsChanged;
			}
		} // bool IsChanged

		#endregion Implementation of IRevertibleChangeTracking

		#region Implementation of IEditableObject

		/// <summary>
		/// Begin edit.
		/// </summary>
		/// <remarks>
		/// This edit function doesn't send any notification to any object.
		/// </remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			roleIDValue.BeginEdit();
			predicateIDValue.BeginEdit();
			operationIDValue.BeginEdit();
			revokedValue.BeginEdit();
		} // void BeginEdit()

		/// <summary>
		/// Cancel edit.
		/// </summary>
		/// <remarks>
		/// This edit function doesn't send any notification to any object.
		/// </remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			roleIDValue.CancelEdit();
			predicateIDValue.CancelEdit();
			operationIDValue.CancelEdit();
			revokedValue.CancelEdit();
		} // void CancelEdit()

		/// <summary>
		/// End edit.
		/// </summary>
		/// <remarks>
		/// This edit function doesn't send any notification to any object.
		/// </remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			roleIDValue.EndEdit();
			predicateIDValue.EndEdit();
			operationIDValue.EndEdit();
			revokedValue.EndEdit();
		} // void EndEdit()

		#endregion Implementation of IEditableObject

		#region Property Notification System

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		} // event PropertyChangedEventHandler PropertyChanged

		/// <summary>
		/// On property has been changed.
		/// </summary>
		/// <param name="args">Property arguments.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (propertyChanged != null)
			{
				propertyChanged(this, args);
			}
		} // void OnPropertyChanged(PropertyChangedEventArgs args)

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add { propertyChanging += value; }
			remove { propertyChanging -= value; }
		} // event PropertyChangingEventHandler PropertyChanging

		/// <summary>
		/// On changing property.
		/// </summary>
		/// <param name="args">Property arguments.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (propertyChanging != null)
			{
				propertyChanging(this, args);
			}
		} // void OnPropertyChanging(PropertyChangingEventArgs args)

		#endregion Property Notification System

		#region Combined Fields

		/// <summary>
		/// Is the record already saved.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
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
		} // bool Saved

		/// <summary>
		/// Is initialized.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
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
		} // bool IEntity.Initialized

		#endregion Combined Fields

		#region Dynamic property access

		/// <summary>
		/// Gets or sets property value.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>Value.</returns>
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
		} // object this[string propertyName] { get; set; }

		/// <summary>
		/// Is property changed.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>Returns true if property is changed.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case roleIDPropertyName:
					return IsRoleIDChanged;
				case predicateIDPropertyName:
					return IsPredicateIDChanged;
				case operationIDPropertyName:
					return IsOperationIDChanged;
				case revokedPropertyName:
					return IsRevokedChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		} // bool IsPropertyChanged(string propertyName)

		/// <summary>
		/// Gets property value.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>Return property value.</returns>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case roleIDPropertyName:
					return roleIDValue.Value;
				case predicateIDPropertyName:
					return predicateIDValue.Value;
				case operationIDPropertyName:
					return operationIDValue.Value;
				case revokedPropertyName:
					return revokedValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		} // object GetPropertyValue(string propertyName)

		/// <summary>
		/// Sets property value.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <param name="value">Value to set.</param>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case roleIDPropertyName:
					roleIDValue.Value = (long)value;
					break;
				case predicateIDPropertyName:
					predicateIDValue.Value = (long)value;
					break;
				case operationIDPropertyName:
					operationIDValue.Value = (long)value;
					break;
				case revokedPropertyName:
					revokedValue.Value = (bool)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		} // void SetPropertyValue(string propertyName, object value)

		#endregion Dynamic property access

		#region Equals and HashCode Members

		/// <summary>
		/// Compares with other object.
		/// </summary>
		/// <param name="other">Other object.</param>
		/// <returns>Returns true if objects are equal.</returns>
		public override bool Equals(object other)
		{
			return Equals(other as RolePredicate);
		} // bool Equals(object other)

		/// <summary>
		/// Compares with other object.
		/// </summary>
		/// <param name="other">Other object.</param>
		/// <returns>Returns true if objects are equal.</returns>
		public bool Equals(RolePredicate other)
		{
			if (other == null)
			{
				return false;
			}
			if (!other.roleIDValue.Equals(roleIDValue))
			{
				return false;
			}
			if (!other.predicateIDValue.Equals(predicateIDValue))
			{
				return false;
			}
			if (!other.operationIDValue.Equals(operationIDValue))
			{
				return false;
			}
			if (!other.revokedValue.Equals(revokedValue))
			{
				return false;
			}
			return true;
		} // bool Equals(RolePredicate other)

		/// <summary>
		/// Gets hash code for class.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			return 19088743 ^ roleIDValue.GetHashCode() ^ predicateIDValue.GetHashCode() ^ operationIDValue.GetHashCode() ^ revokedValue.GetHashCode();
		}

		#endregion Equals and HashCode Members

		#region Implementation of ILinkTableRecord

		/// <summary>
		/// Gets descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				return StaticClassDescriptor;
			}
		} // Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor { get; }

		/// <summary>
		/// Gets descriptor.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				return new LinkTableDescriptor
					{
						ID = 313,
						Name = "RolePredicate",
						Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate"),
						Type = typeof(RolePredicate),
						ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
						TableName = "KERNEL.ROLE_PREDICATES",
						MapObjectName = "KERNEL.ROLE_PREDICATES",
						Comments = "Role predicate.",
						FilterProperties = new List<string> { roleIDPropertyName, predicateIDPropertyName, operationIDPropertyName, revokedPropertyName },
						DisplayFormat = ValueDisplayFormat,
						IsKernel = true
					,IconName = null
					,LargeIconName = null
					,Icon = null
					,LargeIcon = null
					,Properties = new List<LinkTablePropertyDescriptor>	{
										new LinkTablePropertyDescriptor
										{
											ID = 0,
											Name = roleIDPropertyName,
											Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_RoleID"),
											Type = PropertyTypes.Long,
											ColumnName = "ROLE_ID",
											DefaultValue = string.Empty,
											Comments = "Role ID.",
											StringSize = 0,
											IsRequired = true,
											IsPrimaryKey = true,
										}
										,
										new LinkTablePropertyDescriptor
										{
											ID = 0,
											Name = predicateIDPropertyName,
											Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_PredicateID"),
											Type = PropertyTypes.Long,
											ColumnName = "PREDICATE_ID",
											DefaultValue = "-1",
											Comments = "Predicate id.",
											StringSize = 0,
											IsRequired = true,
											IsPrimaryKey = true,
										}
										,
										new LinkTablePropertyDescriptor
										{
											ID = 0,
											Name = operationIDPropertyName,
											Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_OperationID"),
											Type = PropertyTypes.Long,
											ColumnName = "OPERATION_ID",
											DefaultValue = "-1",
											Comments = "Operation id.",
											StringSize = 0,
											IsRequired = true,
											IsPrimaryKey = true,
										}
										,
										new LinkTablePropertyDescriptor
										{
											ID = 0,
											Name = revokedPropertyName,
											Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_Revoked"),
											Type = PropertyTypes.Boolean,
											ColumnName = "REVOKED",
											DefaultValue = string.Empty,
											Comments = "Revoked.",
											StringSize = 0,
											IsRequired = true,
											IsPrimaryKey = false,
										}
										}
					,References = new List<LinkTableReferenceDescriptor>	{
										new LinkTableReferenceDescriptor
										{
											ID = 0,
											Name = "Predicate",
											Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_Predicate"),
											Type = "Predicate",
											ThisKey = predicateIDPropertyName,
											Comments = "Predicate.",
											GetClassDescriptor = () => Ultima.Metadata.Predicate.StaticClassDescriptor,
										}
										,
										new LinkTableReferenceDescriptor
										{
											ID = 0,
											Name = "Operation",
											Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_Operation"),
											Type = "AccOperation",
											ThisKey = operationIDPropertyName,
											Comments = "Operation.",
											GetClassDescriptor = () => Ultima.Metadata.AccOperation.StaticClassDescriptor,
										}
										}
					};
			}
		} // static IClassDescriptor StaticClassDescriptor { get; }

		/// <summary>
		/// Gets the <see cref="IBaseDescriptor"/> object of the interface by a given descriptor ID.
		/// </summary>
		/// <param name="id">
		/// Descriptor ID.
		/// </param>
		/// <returns>
		/// Returns base descriptor.
		/// </returns>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 313:
					return new LinkTableDescriptor
						{
							ID = 313,
							Name = "RolePredicate",
							Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate"),
							Type = typeof(RolePredicate),
							ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
							TableName = "KERNEL.ROLE_PREDICATES",
							MapObjectName = "KERNEL.ROLE_PREDICATES",
							Comments = "Role predicate.",
							FilterProperties = new List<string> { roleIDPropertyName, predicateIDPropertyName, operationIDPropertyName, revokedPropertyName },
							DisplayFormat = ValueDisplayFormat,
							IsKernel = true
						,IconName = null
						,LargeIconName = null
						,Icon = null
						,LargeIcon = null
						,Properties = new List<LinkTablePropertyDescriptor>	{
											new LinkTablePropertyDescriptor
											{
												ID = 0,
												Name = roleIDPropertyName,
												Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_RoleID"),
												Type = PropertyTypes.Long,
												ColumnName = "ROLE_ID",
												DefaultValue = string.Empty,
												Comments = "Role ID.",
												StringSize = 0,
												IsRequired = true,
												IsPrimaryKey = true,
											}
											,
											new LinkTablePropertyDescriptor
											{
												ID = 0,
												Name = predicateIDPropertyName,
												Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_PredicateID"),
												Type = PropertyTypes.Long,
												ColumnName = "PREDICATE_ID",
												DefaultValue = "-1",
												Comments = "Predicate id.",
												StringSize = 0,
												IsRequired = true,
												IsPrimaryKey = true,
											}
											,
											new LinkTablePropertyDescriptor
											{
												ID = 0,
												Name = operationIDPropertyName,
												Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_OperationID"),
												Type = PropertyTypes.Long,
												ColumnName = "OPERATION_ID",
												DefaultValue = "-1",
												Comments = "Operation id.",
												StringSize = 0,
												IsRequired = true,
												IsPrimaryKey = true,
											}
											,
											new LinkTablePropertyDescriptor
											{
												ID = 0,
												Name = revokedPropertyName,
												Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_Revoked"),
												Type = PropertyTypes.Boolean,
												ColumnName = "REVOKED",
												DefaultValue = string.Empty,
												Comments = "Revoked.",
												StringSize = 0,
												IsRequired = true,
												IsPrimaryKey = false,
											}
											}
						,References = new List<LinkTableReferenceDescriptor>	{
											new LinkTableReferenceDescriptor
											{
												ID = 0,
												Name = "Predicate",
												Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_Predicate"),
												Type = "Predicate",
												ThisKey = predicateIDPropertyName,
												Comments = "Predicate.",
												GetClassDescriptor = () => Ultima.Metadata.Predicate.StaticClassDescriptor,
											}
											,
											new LinkTableReferenceDescriptor
											{
												ID = 0,
												Name = "Operation",
												Caption = ResourceHelper.GetString(typeof(RolePredicate).Assembly, "Ultima.Metadata.Classes.Resources", "RolePredicate_Operation"),
												Type = "AccOperation",
												ThisKey = operationIDPropertyName,
												Comments = "Operation.",
												GetClassDescriptor = () => Ultima.Metadata.AccOperation.StaticClassDescriptor,
											}
											}
						};
			}
			return null;
		}

		#endregion Implementation of ILinkTableRecord

		#region DefaultString

		/// <summary>
		/// Default string.
		/// </summary>
		/// <returns>Returns default string.</returns>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "RolePredicate.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		#endregion DefaultString

		static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
		static PropertyChangingEventArgs predicateIDPropertyChangingArgs = new PropertyChangingEventArgs(predicateIDPropertyName);
		static PropertyChangedEventArgs predicateIDPropertyChangedArgs = new PropertyChangedEventArgs(predicateIDPropertyName);
		static PropertyChangingEventArgs operationIDPropertyChangingArgs = new PropertyChangingEventArgs(operationIDPropertyName);
		static PropertyChangedEventArgs operationIDPropertyChangedArgs = new PropertyChangedEventArgs(operationIDPropertyName);
		static PropertyChangingEventArgs revokedPropertyChangingArgs = new PropertyChangingEventArgs(revokedPropertyName);
		static PropertyChangedEventArgs revokedPropertyChangedArgs = new PropertyChangedEventArgs(revokedPropertyName);

		static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
	} // RolePredicate
} // Ultima.Metadata
