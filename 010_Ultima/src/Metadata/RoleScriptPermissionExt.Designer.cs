namespace Ultima.Metadata {
	using System;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Linq.Expressions;
	using System.Runtime.Serialization;
	using System.Diagnostics;
	using System.ComponentModel.Composition;
	using System.Drawing;
	using System.Threading;
	using System.Xml.Serialization;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;
	using Ultima.Containers.ModelingData;


	/// <summary>
	/// Role to script permission link (role — permission on any level).
	/// </summary>
	[Table(Name = "KERNEL.SCRIPT_PERMISSIONS_EXT")
	, LocalizedDisplayName(typeof(RoleScriptPermissionExt), "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt")
	, Serializable]
	public class RoleScriptPermissionExt : ILinkTableRecord, IEntity, IChangeTracking, ICloneable, IRevertibleChangeTracking, ISerializable, INotifyPropertyChanged, INotifyPropertyChanging, IEditableObject, IEquatable<RoleScriptPermissionExt> {
		#region Descriptor
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor {
			get {
				var result = new LinkTableDescriptor() {
					ID = 318, Name = "RoleScriptPermissionExt", Caption = ResourceHelper.GetString(typeof(RoleScriptPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt"), Type = typeof(RoleScriptPermissionExt), ImplementedInterfaces = new List<string>() {"ILinkTableRecord"}, TableName = "KERNEL.SCRIPT_PERMISSIONS_EXT", MapObjectName = "KERNEL.SCRIPT_PERMISSIONS_EXT", Comments = "Role to script permission link (role — permission on any level).", FilterProperties = new List<string>() { "RoleID", "ScriptID" }, DisplayFormat = "", IsKernel = true, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null}
				;
				result.Properties = new List<LinkTablePropertyDescriptor>() {
					new LinkTablePropertyDescriptor() {
						ID = 0, Name = "RoleID", Caption = ResourceHelper.GetString(typeof(RoleScriptPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt_RoleID"), Type = PropertyTypes.Int64, ColumnName = "ROLE_ID", DefaultValue = "", Comments = "Role ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}
					,
					new LinkTablePropertyDescriptor() {
						ID = 0, Name = "ScriptID", Caption = ResourceHelper.GetString(typeof(RoleScriptPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt_ScriptID"), Type = PropertyTypes.Int64, ColumnName = "SCRIPT_OBJ_ID", DefaultValue = "", Comments = "Script ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}
				}
				;
				return result;
			}
		}

		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id) {
			switch (id) {
				case 318:
					LinkTableDescriptor classDescriptor = new LinkTableDescriptor() {
						ID = 318, Name = "RoleScriptPermissionExt", Caption = ResourceHelper.GetString(typeof(RoleScriptPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt"), Type = typeof(RoleScriptPermissionExt), ImplementedInterfaces = new List<string>() {"ILinkTableRecord"}, TableName = "KERNEL.SCRIPT_PERMISSIONS_EXT", MapObjectName = "KERNEL.SCRIPT_PERMISSIONS_EXT", Comments = "Role to script permission link (role — permission on any level).", FilterProperties = new List<string>() { "RoleID", "ScriptID" }, DisplayFormat = "", IsKernel = true, IconName = null, LargeIconName = null, Icon = null, LargeIcon = null}
					;
					List<LinkTablePropertyDescriptor> classPropertyDescriptors = new List<LinkTablePropertyDescriptor>() {
						new LinkTablePropertyDescriptor() {
							ID = 0, Name = "RoleID", Caption = ResourceHelper.GetString(typeof(RoleScriptPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt_RoleID"), Type = PropertyTypes.Int64, ColumnName = "ROLE_ID", DefaultValue = "", Comments = "Role ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}
						,
						new LinkTablePropertyDescriptor() {
							ID = 0, Name = "ScriptID", Caption = ResourceHelper.GetString(typeof(RoleScriptPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt_ScriptID"), Type = PropertyTypes.Int64, ColumnName = "SCRIPT_OBJ_ID", DefaultValue = "", Comments = "Script ID.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}
					}
					;
					classDescriptor.Properties = classPropertyDescriptors;
					return classDescriptor; 
			}
			return null;
		}
		#endregion Descriptor
		#region Properties
		#region Changing & Changed EventArgs
		private static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs("RoleID");
		private static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs("RoleID");
		private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs("ScriptID");
		private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs("ScriptID");
		#endregion Changing & Changed EventArgs
		#region RoleID property
		private const string roleIDPropertyName = "RoleID";
		private EditableValue<long> roleIDValue;
		[Browsable(true)
		, Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)
		, LocalizedDisplayName(typeof(RoleScriptPermissionExt), "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt_RoleID")
		]
		public long RoleID {
			get { return roleIDValue.Value; }
			set {
				if (roleIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged { get { return roleIDValue.IsChanged; } }
		#endregion RoleID property
		#region ScriptID property
		private const string scriptIDPropertyName = "ScriptID";
		private EditableValue<long> scriptIDValue;
		[Browsable(true)
		, Column(Name = "SCRIPT_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)
		, LocalizedDisplayName(typeof(RoleScriptPermissionExt), "Ultima.Metadata.Classes.Resources", "RoleScriptPermissionExt_ScriptID")
		]
		public long ScriptID {
			get { return scriptIDValue.Value; }
			set {
				if (scriptIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(scriptIDPropertyChangingArgs);
					scriptIDValue.Value = value;
					OnPropertyChanged(scriptIDPropertyChangedArgs);
				}
			}
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsScriptIDChanged { get { return scriptIDValue.IsChanged; } }
		#endregion ScriptID property
		#endregion Properties
		#region Methods
		#region Construction
		public RoleScriptPermissionExt() : base() {
			roleIDValue = default(EditableValue<long>);
			scriptIDValue = default(EditableValue<long>);
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		public RoleScriptPermissionExt(RoleScriptPermissionExt other) : this() {
			if (other != null) {
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				scriptIDValue = new EditableValue<long>(other.scriptIDValue);
			}
		}
		#endregion Construction
		#region ISerializable Members
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RoleScriptPermissionExt(SerializationInfo info, StreamingContext context) {
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			scriptIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
		}
		#endregion ISerializable Members
		#region ICloneable Members
		object ICloneable.Clone() {
			return new RoleScriptPermissionExt(this);
		}
		#endregion ICloneable Members
		#region IRevertibleChangeTracking
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges() {
			if (IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				scriptIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges() {
			if (IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				scriptIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged {
			get { return roleIDValue.IsChanged || scriptIDValue.IsChanged; }
		}
		#endregion IRevertibleChangeTracking
		#region IEditableObject Members
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit() {
			roleIDValue.BeginEdit();
			scriptIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit() {
			roleIDValue.CancelEdit();
			scriptIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit() {
			roleIDValue.EndEdit();
			scriptIDValue.EndEdit();
		}
		#endregion IEditableObject Members
		#region Equality
		public override bool Equals(object other) {
			return Equals(other as RoleScriptPermissionExt);
		}

		public bool Equals(RoleScriptPermissionExt other) {
			if (other == null) return false;
			if (!other.roleIDValue.Equals(roleIDValue)) return false;
			if (!other.scriptIDValue.Equals(scriptIDValue)) return false;
			return true;
		}
		#endregion Equality
		#region INotifyPropertyChanged Members
		private PropertyChangedEventHandler propertyChangedHandler;
		public event PropertyChangedEventHandler PropertyChanged {
			add {
				PropertyChangedEventHandler handlerPre;
				PropertyChangedEventHandler handlerCurrent = propertyChangedHandler;
				do {
					handlerPre = handlerCurrent;
					PropertyChangedEventHandler handlerNew = (PropertyChangedEventHandler)Delegate.Combine(handlerPre, value);
					handlerCurrent = Interlocked.CompareExchange(ref propertyChangedHandler, handlerNew, handlerPre);
				} while (handlerCurrent != handlerPre);
			}
			remove {
				PropertyChangedEventHandler handlerPre;
				PropertyChangedEventHandler handlerCurrent = propertyChangedHandler;
				do {
					handlerPre = handlerCurrent;
					PropertyChangedEventHandler handlerNew = (PropertyChangedEventHandler)Delegate.Remove(handlerPre, value);
					handlerCurrent = Interlocked.CompareExchange(ref propertyChangedHandler, handlerNew, handlerPre);
				} while (handlerCurrent != handlerPre);
			}
		}

		private void OnPropertyChanged(PropertyChangedEventArgs args) {
			if (propertyChangedHandler != null) propertyChangedHandler(this, args);
		}
		#endregion INotifyPropertyChanged Members
		#region INotifyPropertyChanging Members
		private PropertyChangingEventHandler propertyChangingHandler;
		public event PropertyChangingEventHandler PropertyChanging {
			add {
				PropertyChangingEventHandler handlerPre;
				PropertyChangingEventHandler handlerCurrent = propertyChangingHandler;
				do {
					handlerPre = handlerCurrent;
					PropertyChangingEventHandler handlerNew = (PropertyChangingEventHandler)Delegate.Combine(handlerPre, value);
					handlerCurrent = Interlocked.CompareExchange(ref propertyChangingHandler, handlerNew, handlerPre);
				} while (handlerCurrent != handlerPre);
			}
			remove {
				PropertyChangingEventHandler handlerPre;
				PropertyChangingEventHandler handlerCurrent = propertyChangingHandler;
				do {
					handlerPre = handlerCurrent;
					PropertyChangingEventHandler handlerNew = (PropertyChangingEventHandler)Delegate.Remove(handlerPre, value);
					handlerCurrent = Interlocked.CompareExchange(ref propertyChangingHandler, handlerNew, handlerPre);
				} while (handlerCurrent != handlerPre);
			}
		}

		private void OnPropertyChanging(PropertyChangingEventArgs args) {
			if (propertyChangingHandler != null) propertyChangingHandler(this, args);
		}
		#endregion INotifyPropertyChanging Members
		#region IEntity interface members
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool Saved {
			get { return saved; }
			set { saved = value; }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized {
			get { return initialized; }
			set { initialized = value; }
		}

		public object this[string propertyName] {
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		public bool IsPropertyChanged(string propertyName) {
			switch(propertyName) {
				case roleIDPropertyName: return IsRoleIDChanged;
				case scriptIDPropertyName: return IsScriptIDChanged;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		private object GetPropertyValue(string propertyName) {
			switch(propertyName) {
				case roleIDPropertyName: return roleIDValue.Value;
				case scriptIDPropertyName: return scriptIDValue.Value;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		private void SetPropertyValue(string propertyName, object value) {
			switch(propertyName) {
				case roleIDPropertyName: roleIDValue.Value = (long)value;
					break;
				case scriptIDPropertyName: scriptIDValue.Value = (long)value;
					break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#region IChangeTracking implement

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor {
			get { return StaticClassDescriptor; }
		}

		bool saved;
		bool initialized;
		static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		#endregion IChangeTracking implement
		#endregion IEntity interface members
		public override int GetHashCode() {
			return 19088743 ^ roleIDValue.GetHashCode() ^ scriptIDValue.GetHashCode();
		}
		#endregion Methods

		public const string ValueDisplayFormat = "";

		/// <summary>
		/// Returns string made of properties referenced in <see cref="ValueDisplayFormat"/>
		/// </summary>
		/// <returns>Made by <see cref="ValueDisplayFormat"/> string</returns>
		public override string ToString() {
			try {
				return ValueDisplayFormat.FormatWith(this);
			} catch(FormatException ex) {
				Trace.WriteLine(ex.ToString());
				return "RoleScriptPermissionExt.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
	} // class RoleScriptPermissionExt
} // namespace Ultima.Metadata
