using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;
using System.Threading;

using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using Ultima;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	/// Permission groups.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.PERMISSION_GROUPS")]
	[LocalizedDisplayName(typeof(PermissionGroup), "Ultima.Metadata.Classes.Resources", "PermissionGroup")]
	public class PermissionGroup : Ultima.IDictionaryRecord, Ultima.EditableObjects.IBusinessObject, Ultima.EditableObjects.IEntity, System.Runtime.Serialization.ISerializable, System.ICloneable, System.ComponentModel.IRevertibleChangeTracking, System.ComponentModel.IChangeTracking, System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, System.IEquatable<PermissionGroup>
	{

		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PermissionGroup"/> class.
		/// </summary>
		public PermissionGroup()
		: base()
		{
			// Each field is reset explicitly, so the other constructors start from these defaults
			// before copying.
			idValue = default(EditableValue<long>);
			parentIDValue = default(EditableValue<Nullable<long>>);
			nameValue = default(EditableValue<string>);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PermissionGroup"/> class.
		/// </summary>
		public PermissionGroup(PermissionGroup other)
		: this()
		{
			// A null source leaves the defaults from this(). Saved, the initialized flag, event
			// subscribers and the stores are never copied.
			if (other != null)
			{
				idValue = new EditableValue<long>(other.idValue);
				parentIDValue = new EditableValue<Nullable<long>>(other.parentIDValue);
				nameValue = new EditableValue<string>(other.nameValue);
			}
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="PermissionGroup"/> class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected PermissionGroup(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not chain to this(). Every field it needs is set here, and
			// event subscribers and the lazily built stores start out null.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// The context indices 0, 1 and 2 must stay paired with the same fields in
			// GetObjectData. Changing or swapping them stops earlier serialized data from being
			// read back into the right fields.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			parentIDValue = new EditableValue<Nullable<long>>(info, new StreamingContext(context.State, 1));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
		}
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			// Keys "S" and "I" and the indices 0–2 here must match the deserialization constructor
			// exactly.
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			parentIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 2));
		}
		object ICloneable.Clone()
		{
			// The clone comes from the copy constructor, so Saved and the initialized flag are not
			// carried over.
			return new PermissionGroup(this);
		}

		#endregion
		
		#region Public methods

		/// <summary>
		/// Rejects all changes that have been made to the object since the last time <see cref="AcceptChanges()" /> was called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Nothing happens and no events fire when no field has pending changes.
			if (IsChanged)
			{
				// Passing null as the property name signals that all properties may have changed.
				// Handlers therefore refresh everything instead of one field.
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				parentIDValue.RejectChanges();
				nameValue.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accepts all changes since the last <see cref="AcceptChanges()" /> or <see cref="BeginEdit()" /> call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// As with RejectChanges, the notifications are raised only when at least one field is
			// changed.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				parentIDValue.AcceptChanges();
				nameValue.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this object is changed.
		/// </summary>
		/// <value><c>true</c> if this instance is changed; otherwise, <c>false</c>.</value>
		[Browsable(false)][EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | evaluates all three fields, and any single changed field
				// makes the whole record changed.
				return idValue.IsChanged | parentIDValue.IsChanged | nameValue.IsChanged;
			}
		}

		#region Transactions

		/// <summary>
		/// Starts a new transaction.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The transaction calls raise no change notifications, even when CancelEdit restores
			// earlier values.
			idValue.BeginEdit();
			parentIDValue.BeginEdit();
			nameValue.BeginEdit();
		}

		/// <summary>
		/// Discards the current transaction by restoring the state of the object to its state when <see cref="BeginEdit()" /> was called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			parentIDValue.CancelEdit();
			nameValue.CancelEdit();
		}

		/// <summary>
		/// Commits the current transaction and clears the copy of the object's state that was saved when <see cref="BeginEdit()" /> was called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			parentIDValue.EndEdit();
			nameValue.EndEdit();
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the value of a property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler current = propertyChanged;
				PropertyChangedEventHandler initial;
				do
				{
					initial = current;
					PropertyChangedEventHandler combined =
						(PropertyChangedEventHandler)Delegate.Combine(initial, value);
					// This retries until no other thread has replaced the delegate between the
					// read and the swap, so concurrent subscriptions are not lost.
					current = Interlocked.CompareExchange(ref propertyChanged, combined, initial);
				} while (current != initial);
			}
			remove
			{
				PropertyChangedEventHandler current = propertyChanged;
				PropertyChangedEventHandler initial;
				do
				{
					initial = current;
					PropertyChangedEventHandler combined =
						(PropertyChangedEventHandler)Delegate.Remove(initial, value);
					// This uses the same compare-and-swap retry as add, so a removal racing with
					// another add or remove is not lost.
					current = Interlocked.CompareExchange(ref propertyChanged, combined, initial);
				} while (current != initial);
			}
		}

		/// <summary>
		/// Raises the <see cref="PropertyChanged" /> event.
		/// </summary>
		/// <param name="args">A <see cref="PropertyChangedEventArgs" /> that contains the argument values used to raise the event.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if ((this.propertyChanged != null))
			{
				propertyChanged(this, args);
			}
		}

		/// <summary>
		/// Occurs before the value of a property changes.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler current = propertyChanging;
				PropertyChangingEventHandler initial;
				do
				{
					initial = current;
					PropertyChangingEventHandler combined =
						(PropertyChangingEventHandler)Delegate.Combine(initial, value);
					current = Interlocked.CompareExchange(ref propertyChanging, combined, initial);
				} while (current != initial);
			}
			remove
			{
				PropertyChangingEventHandler current = propertyChanging;
				PropertyChangingEventHandler initial;
				do
				{
					initial = current;
					PropertyChangingEventHandler combined =
						(PropertyChangingEventHandler)Delegate.Remove(initial, value);
					current = Interlocked.CompareExchange(ref propertyChanging, combined, initial);
				} while (current != initial);
			}
		}

		/// <summary>
		/// Raises the <see cref="PropertyChanging" /> event.
		/// </summary>
		/// <param name="args">A <see cref="PropertyChangingEventArgs" /> that contains the argument values used to raise the event.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if ((this.propertyChanging != null))
			{
				propertyChanging(this, args);
			}
		}

		#endregion


		/// <summary>
		/// Get or sets a value indicating if this instance is marked as saved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)][Browsable(false)]
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating if this instance was initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)][Browsable(false)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}

		/// <summary>
		/// Gets or sets the value using the member name name.
		/// </summary>
		public object this[string propertyName]
		{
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
		/// Determines if the specified property has been changed for this instance.
		/// </summary>
		/// <param name="propertyName">The name of the property to check.</param>
		public bool IsPropertyChanged(string propertyName)
		{
			// Only the three mapped property names are accepted, and any other name throws
			// ArgumentOutOfRangeException.
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case parentIDPropertyName: return IsParentIDChanged;
				case namePropertyName: return IsNameChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			// Names are matched case-sensitively against the property constants. Any other name,
			// including null, throws ArgumentOutOfRangeException.
			switch (propertyName)
			{
				case idPropertyName:
					return idValue.Value;
				case parentIDPropertyName:
					return parentIDValue.Value;
				case namePropertyName:
					return nameValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				// Indexer writes go straight to the editable value. They skip the NotEqualsTo
				// check and raise no PropertyChanging or PropertyChanged, unlike the typed
				// setters.
				case idPropertyName:
					// Unboxing null to long throws here. A boxed value of another numeric type
					// such as int throws InvalidCastException, even though it would convert
					// implicitly.
					idValue.Value = (long)value;
					break;
				case parentIDPropertyName:
					parentIDValue.Value = (Nullable<long>)value;
					break;
				case namePropertyName:
					nameValue.Value = (string)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Compares the current instance with another <see cref="PermissionGroup" />.
		/// </summary>
		/// <param name="other">The other <see cref="PermissionGroup" /> instance to compare to.</param>
		public override bool Equals(object other)
		{
			// A null or a value of any other type becomes null through as, and then compares
			// unequal.
			return Equals(other as PermissionGroup);
		}

		/// <summary>
		/// Compares the current instance with another <see cref="PermissionGroup" />.
		/// </summary>
		/// <param name="other">The other <see cref="PermissionGroup" /> instance to compare to.</param>
		public bool Equals(PermissionGroup other)
		{
			// other is typed as PermissionGroup and no == operator is declared here, so this is a
			// reference null check. Fields are compared in order, and the first mismatch returns
			// false.
			if (other == null)
			{
				return false;
			}
			else if (!other.idValue.Equals(this.idValue))
			{
				return false;
			}
			else if (!other.parentIDValue.Equals(this.parentIDValue))
			{
				return false;
			}
			else if (!other.nameValue.Equals(this.nameValue))
			{
				return false;
			}
			else
				return true;
		}

		/// <summary>
		/// Gets the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// All three fields are combined, so the hash changes whenever any property is set. The
			// fixed seed is XORed with the field hashes, so it is the same for every instance.
			return 19088743 ^
				idValue.GetHashCode() ^
				parentIDValue.GetHashCode() ^
				nameValue.GetHashCode();
		}

		/// <summary>
		/// Gets an <see cref="IClassDescriptor" /> instance that describes this entity.
		/// </summary>
		[Browsable(false)][EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				return StaticClassDescriptor;
			}
		}
		
		/// <summary>
		/// These argument objects are shared and immutable, so one static instance per property is
		/// reused for every notification instead of allocating each time.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs parentIDPropertyChangingArgs = new PropertyChangingEventArgs(parentIDPropertyName);
		private static PropertyChangedEventArgs parentIDPropertyChangedArgs = new PropertyChangedEventArgs(parentIDPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		/// <summary>
		/// A null property name means all properties. These are used by AcceptChanges and
		/// RejectChanges.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#endregion
		
		#region Properties
		
		/// <summary>
		/// Gets or sets the property value.
		/// </summary>
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)][LocalizedDisplayName(typeof(PermissionGroup), "Ultima.Metadata.Classes.Resources", "PermissionGroup_ID")][Browsable(true)]
		public long ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				// When the new value equals the current one, no events fire and the value is not
				// touched. This keeps the field from being marked changed by a no-op assignment.
				if (idValue.NotEqualsTo(value))
				{
					// Changing is raised before the write and Changed after it, so handlers can
					// read the old value, and then the new one.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		private const string idPropertyName = "ID";
		
		/// <summary>
		/// Gets a value indicating whether the <see cref="ID" /> property is changed.
		/// </summary>
		[Browsable(false)][EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged
		{
			get
			{
				return idValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the property value.
		/// </summary>
		[Column(Name = "PARENT_ID", CanBeNull = true)][LocalizedDisplayName(typeof(PermissionGroup), "Ultima.Metadata.Classes.Resources", "PermissionGroup_ParentID")][Browsable(true)]
		public Nullable<long> ParentID
		{
			get
			{
				return parentIDValue.Value;
			}
			set
			{
				// Assigning null is allowed here because PARENT_ID is mapped as nullable.
				if (parentIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(parentIDPropertyChangingArgs);
					parentIDValue.Value = value;
					OnPropertyChanged(parentIDPropertyChangedArgs);
				}
			}
		}
		private const string parentIDPropertyName = "ParentID";
		
		/// <summary>
		/// Gets a value indicating whether the <see cref="ParentID" /> property is changed.
		/// </summary>
		[Browsable(false)][EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsParentIDChanged
		{
			get
			{
				return parentIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the property value.
		/// </summary>
		[Column(Name = "NAME", CanBeNull = false)][LocalizedDisplayName(typeof(PermissionGroup), "Ultima.Metadata.Classes.Resources", "PermissionGroup_Name")][Browsable(true)]
		public string Name
		{
			get
			{
				return nameValue.Value;
			}
			set
			{
				// The setter does not reject null, although the NAME column is mapped as CanBeNull
				// = false.
				if (nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}
		private const string namePropertyName = "Name";
		
		/// <summary>
		/// Gets a value indicating whether the <see cref="Name" /> property is changed.
		/// </summary>
		[Browsable(false)][EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged
		{
			get
			{
				return nameValue.IsChanged;
			}
		}

		private EditableValue<long> idValue;
		private EditableValue<Nullable<long>> parentIDValue;
		private EditableValue<string> nameValue;
		
		#endregion
		
		#region Static properties and methods

		/// <summary>
		/// Gets static class descriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			// A new descriptor, with captions read from resources, is built on every call. Callers
			// get separate instances, and changes to one do not affect later reads.
			get
			{
				DictionaryDescriptor ret = new DictionaryDescriptor()
				{
					ID = 157,
					Name = "PermissionGroup",
					Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup"),
					Type = typeof(PermissionGroup),
					ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
					TableName = "KERNEL.PERMISSION_GROUPS",
					MapObjectName = "KERNEL.PERMISSION_GROUPS",
					SequenceName = "KERNEL.PERMISSION_GROUPS_SEQ",
					Comments = "Permission groups.",
					Guid = new Guid("f43ec605-5f1f-5f95-807f-831d2694caed"),
					DisplayFormat = PermissionGroup.ValueDisplayFormat,
					IsCached = false,
					IsSmall = true,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = namePropertyName,
					ParentProperty = parentIDPropertyName,

					FilterProperties = new List<string>() { idPropertyName, parentIDPropertyName, namePropertyName },
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					Properties = new List<DictionaryPropertyDescriptor>() {
				new DictionaryPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_ID"), Type = PropertyTypes.Blob, ColumnName = idPropertyName, DefaultValue = string.Empty, Comments = "Id.", StringSize = 0, IsRequired = true, IsTranslatable = false},
				new DictionaryPropertyDescriptor() { ID = 0, Name = parentIDPropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_ParentID"), Type = PropertyTypes.Blob, ColumnName = "PARENT_ID", DefaultValue = string.Empty, Comments = "Parent id.", StringSize = 0, IsRequired = false, IsTranslatable = false},
				new DictionaryPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_Name"), Type = PropertyTypes.ShortString, ColumnName = "NAME", DefaultValue = string.Empty, Comments = "Name.", StringSize = 0, IsRequired = true, IsTranslatable = false},
					},
					LookupProperties = new List<LookupPropertyDescriptor>() {
				new LookupPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_Lookup__ID"), Comments = null},
				new LookupPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_Lookup__Name"), Comments = null},
					},
				};
				
				return ret;
			}
		}

		/// <summary>
		/// This is exported to the MEF contract "DescriptorLocator". It must return the same
		/// descriptor content as StaticClassDescriptor for ID 157, and it returns null for any
		/// other id.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 157:
					{
						// This block repeats StaticClassDescriptor field for field, so any change
						// made in one place must be made in the other.
						DictionaryDescriptor ret = new DictionaryDescriptor()
						{
							ID = 157,
							Name = "PermissionGroup",
							Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup"),
							Type = typeof(PermissionGroup),
							ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
							TableName = "KERNEL.PERMISSION_GROUPS",
							MapObjectName = "KERNEL.PERMISSION_GROUPS",
							SequenceName = "KERNEL.PERMISSION_GROUPS_SEQ",
							Comments = "Permission groups.",
							Guid = new Guid("f43ec605-5f1f-5f95-807f-831d2694caed"),
							DisplayFormat = PermissionGroup.ValueDisplayFormat,
							IsCached = false,
							IsSmall = true,
							IsKernel = true,
							TransparentTranslation = false,
							NotificationEnabled = false,
							DefaultSearchProperty = namePropertyName,
							ParentProperty = parentIDPropertyName,

							FilterProperties = new List<string>() { idPropertyName, parentIDPropertyName, namePropertyName },
							IconName = null,
							LargeIconName = null,
							Icon = null,
							LargeIcon = null,

							Properties = new List<DictionaryPropertyDescriptor>() {
						new DictionaryPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_ID"), Type = PropertyTypes.Blob, ColumnName = idPropertyName, DefaultValue = string.Empty, Comments = "Id.", StringSize = 0, IsRequired = true, IsTranslatable = false},
						new DictionaryPropertyDescriptor() { ID = 0, Name = parentIDPropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_ParentID"), Type = PropertyTypes.Blob, ColumnName = "PARENT_ID", DefaultValue = string.Empty, Comments = "Parent id.", StringSize = 0, IsRequired = false, IsTranslatable = false},
						new DictionaryPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_Name"), Type = PropertyTypes.ShortString, ColumnName = "NAME", DefaultValue = string.Empty, Comments = "Name.", StringSize = 0, IsRequired = true, IsTranslatable = false},
							},
							LookupProperties = new List<LookupPropertyDescriptor>() {
						new LookupPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_Lookup__ID"), Comments = null},
						new LookupPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(PermissionGroup).Assembly, "Ultima.Metadata.Classes.Resources", "PermissionGroup_Lookup__Name"), Comments = null},
							},
						};
						
						return ret;
					}
			}
			return null;
		}
		#endregion
		
		#region Display format
		/// <summary>
		/// Display format used when <see cref="PermissionGroup"> values are formatted. See <see cref="string.Format(string,object[])">formatting</see> and <see cref="MemberAttribute">members</see> for more details.
		/// </summary>
		public const string ValueDisplayFormat = @"{Name}";
		
		/// <summary>
		/// Returns a <see cref="System.String">string</see> that represents the current <see cref="PermissionGroup"> record.
		/// </summary>
		/// <returns>A <see cref="string">string</see> that represents the current <see cref="PermissionGroup"> record.</returns>
		public override string ToString()
		{
			try
			{
				// FormatWith fills the {Name} placeholder from this instance. A FormatException is
				// caught and turned into a message string, so ToString does not throw it, but
				// other exceptions still propagate.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "PermissionGroup.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		#endregion

		#region LinkTable and DictionaryTable accessors (IDictionaryRecord specific)
		
		Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// The store is created on first access and reused after that.
			get { return linkTableStore ?? (linkTableStore = new Ultima.EditableObjects.KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
		}

		/// <summary>
		/// This record has no link tables, so every name is rejected with
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) => throw new ArgumentOutOfRangeException("linkTableName");

		private ILinkTable GetLinkTable(string linkTableName) => throw new ArgumentOutOfRangeException("linkTableName");
		
		Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get { return dictionaryTableStore ?? (dictionaryTableStore = new Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}

		/// <summary>
		/// This record has no dictionary lists, so every name is rejected.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) => throw new ArgumentOutOfRangeException("dictionaryTableName");

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName) => throw new ArgumentOutOfRangeException("dictionaryTableName");
		
		#endregion
		
		/// <summary>
		/// saved and initialized take no part in Equals or GetHashCode. They are serialized under
		/// "S" and "I".
		/// </summary>
		private bool saved;
		private bool initialized;

		private PropertyChangedEventHandler propertyChanged;
		private PropertyChangingEventHandler propertyChanging;

		private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
		private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
	}
}
