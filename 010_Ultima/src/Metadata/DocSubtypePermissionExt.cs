/*
 * Represents one row of a link table whose composite primary key is a role, a document subtype and
 * an operation, with each of the three Int64 values held in an EditableValue wrapper that tracks
 * changes and edits. The public setters write to the wrappers and raise PropertyChanging before
 * the write and PropertyChanged after it. The change-tracking, edit and serialization members pass
 * each call on to the three wrappers in the same fixed order. Runtime serialization stores the
 * Saved and Initialized flags plus each wrapper under its own context index (0, 1 or 2), and the
 * deserializing constructor must read them back with the same indexes. Metadata for the table is
 * built as a fresh LinkTableDescriptor both by StaticClassDescriptor and by GetDescriptorByID for
 * ID 304, and both are exported through MEF.
 */
using System;
using Ultima.EditableObjects;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Data.Linq.Mapping;
using System.ComponentModel.Composition;
using Ultima.ClassDescriptors;
using System.Diagnostics;
using System.Drawing;

namespace Ultima.Metadata
{
	/// <summary>
	/// Document subtype permissions.
	/// </summary>
	[Serializable]
	[Ultima.Localization.LocalizedDisplayName(typeof(DocSubtypePermissionExt), "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt")]
	[Table(Name = "KERNEL.DOCST_PERMISSIONS_EXT")]
	public class DocSubtypePermissionExt : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocSubtypePermissionExt>
	{
		/// <summary>
		/// Shared by the descriptor's DisplayFormat, every property descriptor's DefaultValue and
		/// ToString, so changing it affects all three.
		/// </summary>
		public const string ValueDisplayFormat = "";

		#region Fields and properties

		/// <summary>
		/// Role ID.
		/// </summary>
		[Browsable(true)]
		[Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocSubtypePermissionExt), "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_RoleID")]
		public Int64 RoleID
		{
			get
			{
				return this.roleIDValue.Value;
			}
			set
			{
				// When the new value equals the stored one, no events fire and the wrapper is not
				// written.
				if (this.roleIDValue.NotEqualsTo(value))
				{
					// PropertyChanging is raised before the write, so its handlers still read the
					// old value through the getter.
					this.OnPropertyChanging(roleIDPropertyChangingArgs);
					this.roleIDValue.Value = value;
					this.OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Holds the current role ID together with its change and edit state. IsRoleIDChanged,
		/// IsChanged, the edit methods, equality, hashing and serialization all read this wrapper.
		/// </summary>
		private EditableValue<Int64> roleIDValue;
		private const string roleIDPropertyName = "RoleID";
		/// <summary>
		/// One args instance per type is reused for every RoleID notification on every object, so
		/// no allocation happens per set.
		/// </summary>
		private static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(DocSubtypePermissionExt.roleIDPropertyName);
		private static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(DocSubtypePermissionExt.roleIDPropertyName);
		/// <summary>
		/// Document subtype ID.
		/// </summary>
		[Browsable(true)]
		[Column(Name = "DOC_ST_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocSubtypePermissionExt), "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_DocSubtypeID")]
		public Int64 DocSubtypeID
		{
			get
			{
				return this.docSubtypeIDValue.Value;
			}
			set
			{
				// Same guard as RoleID: assigning an equal value raises no events.
				if (this.docSubtypeIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(docSubtypeIDPropertyChangingArgs);
					this.docSubtypeIDValue.Value = value;
					this.OnPropertyChanged(docSubtypeIDPropertyChangedArgs);
				}
			}
		}

		private EditableValue<Int64> docSubtypeIDValue;
		private const string docSubtypeIDPropertyName = "DocSubtypeID";
		private static PropertyChangingEventArgs docSubtypeIDPropertyChangingArgs = new PropertyChangingEventArgs(DocSubtypePermissionExt.docSubtypeIDPropertyName);
		private static PropertyChangedEventArgs docSubtypeIDPropertyChangedArgs = new PropertyChangedEventArgs(DocSubtypePermissionExt.docSubtypeIDPropertyName);
		/// <summary>
		/// Operation ID.
		/// </summary>
		[Browsable(true)]
		[Column(Name = "OPERATION_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(DocSubtypePermissionExt), "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_OperationID")]
		public Int64 OperationID
		{
			get
			{
				return this.operationIDValue.Value;
			}
			set
			{
				// Same guard as the other keys: assigning an equal value raises no events.
				if (this.operationIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(operationIDPropertyChangingArgs);
					this.operationIDValue.Value = value;
					this.OnPropertyChanged(operationIDPropertyChangedArgs);
				}
			}
		}

		private EditableValue<Int64> operationIDValue;
		private const string operationIDPropertyName = "OperationID";
		private static PropertyChangingEventArgs operationIDPropertyChangingArgs = new PropertyChangingEventArgs(DocSubtypePermissionExt.operationIDPropertyName);
		private static PropertyChangedEventArgs operationIDPropertyChangedArgs = new PropertyChangedEventArgs(DocSubtypePermissionExt.operationIDPropertyName);

		/// <summary>
		/// Per-field change flags read straight from the wrappers; IsPropertyChanged dispatches to
		/// these by property name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public bool IsRoleIDChanged { get { return this.roleIDValue.IsChanged; } }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public bool IsDocSubtypeIDChanged { get { return this.docSubtypeIDValue.IsChanged; } }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public bool IsOperationIDChanged { get { return this.operationIDValue.IsChanged; } }

		#endregion

		#region Constructors

		/// <summary>
		/// The saved and initialized flags are not set here, so a new instance starts with both
		/// false.
		/// </summary>
		public DocSubtypePermissionExt()
			: base()
		{
			this.roleIDValue = default(EditableValue<Int64>);
			this.docSubtypeIDValue = default(EditableValue<Int64>);
			this.operationIDValue = default(EditableValue<Int64>);
		}

		/// <summary>
		/// Because this() runs first, a null argument yields the same state as the default
		/// constructor. Only the three wrappers are copied, and saved and initialized stay false
		/// even when the source has them set.
		/// </summary>
		public DocSubtypePermissionExt(DocSubtypePermissionExt other) : this()
		{
			if (other != null)
			{
				this.roleIDValue = new EditableValue<Int64>(other.roleIDValue);
				this.docSubtypeIDValue = new EditableValue<Int64>(other.docSubtypeIDValue);
				this.operationIDValue = new EditableValue<Int64>(other.operationIDValue);
			}
		}

		#endregion

		#region Runtime serialization

		/// <summary>
		/// This constructor does not chain to this(), so every field is assigned here. The keys "S"
		/// and "I" and the wrapper indexes 0, 1, 2 must match GetObjectData exactly, or a wrapper
		/// would read another field's data.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocSubtypePermissionExt(SerializationInfo info, StreamingContext context)
		{
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			this.roleIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			this.docSubtypeIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 1));
			this.operationIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));
		}

		/// <summary>
		/// Explicit interface implementation, reachable only through ISerializable. Each wrapper
		/// receives a new StreamingContext that keeps the caller's State but carries a distinct
		/// index for that wrapper.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.docSubtypeIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.operationIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Goes through the copy constructor, so the clone's Saved and Initialized flags are false
		/// whatever the source holds.
		/// </summary>
		object ICloneable.Clone()
		{
			return new DocSubtypePermissionExt(this);
		}

		#endregion

		#region IRevertibleChangeTracking Members

		/// <summary>
		/// A null property name in these args tells listeners that every property may have changed.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public void RejectChanges()
		{
			// Nothing happens, and no events fire, when no wrapper reports a change.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				// All three wrappers are reverted between a single Changing/Changed pair, so
				// listeners see one notification for the whole record.
				this.roleIDValue.RejectChanges();
				this.docSubtypeIDValue.RejectChanges();
				this.operationIDValue.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public void AcceptChanges()
		{
			// As in RejectChanges, nothing happens and no events fire when nothing changed.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.roleIDValue.AcceptChanges();
				this.docSubtypeIDValue.AcceptChanges();
				this.operationIDValue.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// True when any key field differs from its accepted value; the check stops at the
				// first changed wrapper.
				return
					this.roleIDValue.IsChanged ||
					this.docSubtypeIDValue.IsChanged ||
					this.operationIDValue.IsChanged;
			}
		}
		#endregion

		#region IEditableObject Members

		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public void BeginEdit()
		{
			// Raises no property events; the wrappers alone keep the edit state.
			this.roleIDValue.BeginEdit();
			this.docSubtypeIDValue.BeginEdit();
			this.operationIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public void CancelEdit()
		{
			// Reverting an edit raises no PropertyChanging or PropertyChanged from this class,
			// even when values go back.
			this.roleIDValue.CancelEdit();
			this.docSubtypeIDValue.CancelEdit();
			this.operationIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public void EndEdit()
		{
			// Commits the pending edit in each wrapper, in the same order as BeginEdit, without
			// raising events.
			this.roleIDValue.EndEdit();
			this.docSubtypeIDValue.EndEdit();
			this.operationIDValue.EndEdit();
		}
		#endregion

		#region Implementation of INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// PropertyChanged event invocation method.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// With no subscribers the call does nothing.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, args);
			}
		}

		#endregion

		#region INotifyPropertyChanging Implementation		

		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// PropertyChanging event invocation method.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// With no subscribers the call does nothing.
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, args);
			}
		}
		#endregion
		#region IEntity Members

		/// <summary>
		/// Set from outside through Saved and carried through serialization under key "S".
		/// </summary>
		private bool saved;
		/// <summary>
		/// If object is loaded from database - this property is true.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get
			{
				return saved;
			}
			set
			{
				this.saved = value;
			}
		}
		/// <summary>
		/// When entity is loaded or object is created initialized flag is true.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized { 
			// Explicit implementation, so this flag is reachable only through an IEntity
			// reference; it is serialized under key "I".
			get {
				return this.initialized;
			}
			set {
				this.initialized = value;
			}
		}
		private bool initialized;

		#endregion

		/// <summary>
		/// Alternative property accessor 
		/// </summary>
		/// <param name="propertyName">Property name</param>
		public object this[string propertyName]
		{
			// Reads and writes by name through the name switches below, so only "RoleID",
			// "DocSubtypeID" and "OperationID" are accepted.
			get
			{ 
				return this.GetPropertyValue(propertyName);
			}
			set
			{
				this.SetPropertyValue(propertyName, value);
			}
		}
		/// <summary>
		/// Indicates whether property vas changed or is not.
		/// </summary>
		/// <returns><c>true</c> if property was changed; otherwise, <c>false</c>.</returns>
		/// <param name="propertyName">Property name.</param>
		/// <exception cref='ArgumentOutOfRangeException'>
		/// Is thrown when the name of the argument is out of range.
		/// </exception>
		public bool IsPropertyChanged(string propertyName)
		{
			// Matching is exact and case-sensitive against the name constants; for example
			// "roleid" falls to the default branch and throws.
			switch (propertyName)
			{
			case roleIDPropertyName:
				return this.IsRoleIDChanged;
			case docSubtypeIDPropertyName:
				return this.IsDocSubtypeIDChanged;
			case operationIDPropertyName:
				return this.IsOperationIDChanged;
			default:
				throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		/// <summary>
		/// Returns the boxed Int64 from the wrapper, so callers receive a long inside an object.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
			case roleIDPropertyName:
				return roleIDValue.Value;
			case docSubtypeIDPropertyName:
				return docSubtypeIDValue.Value;
			case operationIDPropertyName:
				return operationIDValue.Value;
			default:
				throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		/// <summary>
		/// Writes the wrapper directly and skips the public setters, so no equality check is made
		/// and no PropertyChanging or PropertyChanged is raised.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
			case roleIDPropertyName:
				// Unboxing requires a boxed long exactly: a boxed int such as (object)5 throws
				// InvalidCastException, and null throws NullReferenceException.
				this.roleIDValue.Value = (Int64)value;
				break;
			case docSubtypeIDPropertyName:
				this.docSubtypeIDValue.Value = (Int64)value;
				break;
			case operationIDPropertyName:
				this.operationIDValue.Value = (Int64)value;
				break;
			default:
				throw new ArgumentOutOfRangeException("propertyName");
			}
		}


		#region IEquatable Implementation

		public override bool Equals(object other)
		{
			// The as-cast gives null for a null argument or any other type, and the typed overload
			// then returns false.
			return this.Equals(other as DocSubtypePermissionExt);
		}

		/// <summary>
		/// Compares DocSubtypePermissionExt with another DocSubtypePermissionExt for equality.
		/// </summary>
		/// <param name="other">Document subtype permissions. for comparison.</param>
		/// <returns>true, if values of the all properties
		/// of compared DocSubtypePermissionExt instances are equal; otherwise false.</returns>
		public bool Equals(DocSubtypePermissionExt other)
		{
			if (other == null)
			{
				return false;
			}
			// Compares field by field with the wrappers' own Equals and returns false at the first
			// mismatch.
			if (!other.roleIDValue.Equals(this.roleIDValue))
			{
				return false;
			}
			if (!other.docSubtypeIDValue.Equals(this.docSubtypeIDValue))
			{
				return false;
			}
			if (!other.operationIDValue.Equals(this.operationIDValue))
			{
				return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			// XORs a fixed seed with the three wrapper hashes. The result is derived from the
			// mutable key fields, so it changes whenever any ID is set.
			var hashCode = 19088743;
            
			hashCode ^= this.roleIDValue.GetHashCode();
			hashCode ^= this.docSubtypeIDValue.GetHashCode();
			hashCode ^= this.operationIDValue.GetHashCode();
            
			return hashCode;
		}

		/// <summary>
		/// Provides IClassDescriptor instance of the DocSubtypePermissionExt class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Returns the static descriptor, which is rebuilt on every access, so two calls
				// yield different instances.
				return DocSubtypePermissionExt.StaticClassDescriptor;
			}
		}

		/// <summary>
		/// List of class properties, values of which are persisted to database.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Each access allocates a new descriptor and looks up every caption from the
				// resources again. The MEF export under "AllDescriptors" makes this descriptor
				// discoverable by contract name.
				LinkTableDescriptor descriptor; 
				List<LinkTablePropertyDescriptor> properties; 
				// ID 304 must match the case in GetDescriptorByID so that both paths describe the
				// same class.
				descriptor = new LinkTableDescriptor
				{	ID = 304,
					Name = "DocSubtypePermissionExt",
					Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DocSubtypePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt"),
					Type = typeof(Ultima.Metadata.DocSubtypePermissionExt),
					ImplementedInterfaces = new List<string>{"ILinkTableRecord"},
					TableName = "KERNEL.DOCST_PERMISSIONS_EXT",
					MapObjectName = "KERNEL.DOCST_PERMISSIONS_EXT",
					Comments = "Document subtype permissions.",
					FilterProperties = new List<string>{"RoleID", "DocSubtypeID", "OperationID"},
					DisplayFormat = DocSubtypePermissionExt.ValueDisplayFormat,
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null
				};
				// Each Name must match a property name and a FilterProperties entry, and each
				// ColumnName must match the Column attribute on that property; all three are
				// marked as required primary-key columns.
				properties = new List<LinkTablePropertyDescriptor>
				{
					new LinkTablePropertyDescriptor
					{	ID = 0,
						Name = "RoleID",
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DocSubtypePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_RoleID"),
						Type = PropertyTypes.Int64,
						ColumnName = "ROLE_ID",
						DefaultValue = DocSubtypePermissionExt.ValueDisplayFormat,
						Comments = "Role ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
					new LinkTablePropertyDescriptor
					{	ID = 0,
						Name = "DocSubtypeID",
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DocSubtypePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_DocSubtypeID"),
						Type = PropertyTypes.Int64,
						ColumnName = "DOC_ST_OBJ_ID",
						DefaultValue = DocSubtypePermissionExt.ValueDisplayFormat,
						Comments = "Document subtype ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
					new LinkTablePropertyDescriptor
					{	ID = 0,
						Name = "OperationID",
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DocSubtypePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_OperationID"),
						Type = PropertyTypes.Int64,
						ColumnName = "OPERATION_ID",
						DefaultValue = DocSubtypePermissionExt.ValueDisplayFormat,
						Comments = "Operation ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
				};
				descriptor.Properties = properties;
				return descriptor;
			}
		}


		/// <summary>
		/// This method provides all class descriptors for the DocSubtypePermissionExt to the dependency injection container.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Exported as a method under "DescriptorLocator"; only ID 304 returns a descriptor,
			// and any other ID returns null.
			switch (id)
			{
				case 304:
					LinkTableDescriptor descriptor;
					List<LinkTablePropertyDescriptor> properties; 
					// Builds the same descriptor that StaticClassDescriptor builds, so a change to
					// a column or caption must be made in both places.
					descriptor = new LinkTableDescriptor
					{	ID = 304,
						Name = "DocSubtypePermissionExt",
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DocSubtypePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt"),
						Type = typeof(Ultima.Metadata.DocSubtypePermissionExt),
						ImplementedInterfaces = new List<string>{"ILinkTableRecord"},
						TableName = "KERNEL.DOCST_PERMISSIONS_EXT",
						MapObjectName = "KERNEL.DOCST_PERMISSIONS_EXT",
						Comments = "Document subtype permissions.",
						FilterProperties = new List<string>{"RoleID", "DocSubtypeID", "OperationID"},
						DisplayFormat = DocSubtypePermissionExt.ValueDisplayFormat,
						IsKernel = true,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null
					};
					properties = new List<LinkTablePropertyDescriptor>
					{
						new LinkTablePropertyDescriptor
						{	ID = 0,
							Name = "RoleID",
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DocSubtypePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_RoleID"),
							Type = PropertyTypes.Int64,
							ColumnName = "ROLE_ID",
							DefaultValue = DocSubtypePermissionExt.ValueDisplayFormat,
							Comments = "Role ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{	ID = 0,
							Name = "DocSubtypeID",
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DocSubtypePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_DocSubtypeID"),
							Type = PropertyTypes.Int64,
							ColumnName = "DOC_ST_OBJ_ID",
							DefaultValue = DocSubtypePermissionExt.ValueDisplayFormat,
							Comments = "Document subtype ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{	ID = 0,
							Name = "OperationID",
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DocSubtypePermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermissionExt_OperationID"),
							Type = PropertyTypes.Int64,
							ColumnName = "OPERATION_ID",
							DefaultValue = DocSubtypePermissionExt.ValueDisplayFormat,
							Comments = "Operation ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
					};
					descriptor.Properties = properties;
					return descriptor;
				default:
					return null;
			}
		}
		#endregion
		public override string ToString()
		{
			try
			{
				// Formats ValueDisplayFormat against this object. Only a FormatException is
				// caught: it is written to Trace and turned into a message string, while other
				// exception types still propagate.
				return DocSubtypePermissionExt.ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException e)
			{
				Trace.WriteLine(e.ToString());
				return "DocSubtypePermissionExt.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}
	}

}
