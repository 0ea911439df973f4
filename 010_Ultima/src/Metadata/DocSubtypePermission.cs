/*
 * Maps one row of KERNEL.DOC_ST_PERMISSIONS to a change-tracked entity: three long columns (role,
 * document subtype, operation) form the composite primary key, and a bool Revoked column is the
 * one non-key value. Each column lives in its own EditableValue wrapper, and every entity-level
 * operation fans out to all four wrappers in the same fixed order: change checks, accept/reject,
 * begin/cancel/end edit, equality, hashing and serialization. Typed setters raise PropertyChanging
 * and PropertyChanged around a real change. The string indexer reads and writes the same wrappers
 * but raises no events. Class metadata is rebuilt as a new LinkTableDescriptor on every request
 * and exported through MEF both as a static property and as an ID lookup.
 */
namespace Ultima.Metadata
{
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Data;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Drawing;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Runtime.Serialization;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;
	using Ultima.Linq;
	using IEntity = Ultima.EditableObjects.IEntity;

	/// <summary>
	/// Document subtype permissions.
	/// </summary>
	[Table(Name = "KERNEL.DOC_ST_PERMISSIONS")]
	[LocalizedDisplayName(typeof(DocSubtypePermission), "Ultima.Metadata.Classes.Resources", "DocSubtypePermission")]
	[Serializable]
	public class DocSubtypePermission : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocSubtypePermission>
	{
		#region Properties' names

		/// <summary>
		/// These names are the keys shared by the event arguments, the switch statements in
		/// IsPropertyChanged, GetPropertyValue and SetPropertyValue, and the descriptor
		/// FilterProperties. Renaming a property without updating its constant would make the
		/// indexer throw ArgumentOutOfRangeException for the new name.
		/// </summary>
		private const string roleIDPropertyName = "RoleID";
		private const string docSubtypeIDPropertyName = "DocSubtypeID";
		private const string operationIDPropertyName = "OperationID";
		private const string revokedPropertyName = "Revoked";

		#endregion

		#region Property change event arguments

		/// <summary>
		/// The event argument objects are created once per type and reused for every notification,
		/// so a property change allocates nothing. Listeners must not expect a fresh instance per
		/// event.
		/// </summary>
		private static readonly PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		private static readonly PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
		private static readonly PropertyChangingEventArgs docSubtypeIDPropertyChangingArgs = new PropertyChangingEventArgs(docSubtypeIDPropertyName);
		private static readonly PropertyChangedEventArgs docSubtypeIDPropertyChangedArgs = new PropertyChangedEventArgs(docSubtypeIDPropertyName);
		private static readonly PropertyChangingEventArgs operationIDPropertyChangingArgs = new PropertyChangingEventArgs(operationIDPropertyName);
		private static readonly PropertyChangedEventArgs operationIDPropertyChangedArgs = new PropertyChangedEventArgs(operationIDPropertyName);
		private static readonly PropertyChangingEventArgs revokedPropertyChangingArgs = new PropertyChangingEventArgs(revokedPropertyName);
		private static readonly PropertyChangedEventArgs revokedPropertyChangedArgs = new PropertyChangedEventArgs(revokedPropertyName);

		#endregion

		#region Other constants

		/// <summary>
		/// Format parameters are properties of the class.
		/// </summary>
		public const string ValueDisplayFormat = "";

		#endregion

		#region Data

		/// <summary>
		/// Role ID.
		/// </summary>
		private EditableValue<long> roleIDValue;

		/// <summary>
		/// Document subtype ID.
		/// </summary>
		private EditableValue<long> docSubtypeIDValue;

		/// <summary>
		/// Operation ID.
		/// </summary>
		private EditableValue<long> operationIDValue;

		/// <summary>
		/// Revoked.
		/// </summary>
		private EditableValue<bool> revokedValue;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Property changed callback.
		/// </summary>
		/// <param name="args">Event arguments.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The delegate is copied to a local first, so a handler that unsubscribes on another
			// thread between the null check and the call cannot cause a NullReferenceException.
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, args);
		}

		/// <summary>
		/// Property changing callback.
		/// </summary>
		/// <param name="args">Event arguments.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			var handler = PropertyChanging;
			if (handler != null)
				handler(this, args);
		}

		#endregion

		/// <summary>
		/// LINQ to SQL foreign-key association whose ThisKey points at a member named DictionaryID.
		/// The same reference is described again in the class descriptor's References list, and it
		/// is written and read by name during serialization.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "DictionaryID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(DocSubtypePermission), "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_Dictionary")]
		public Dictionary Dictionary { get; set; }

		/// <summary>
		/// <para>Role ID.</para>
		/// </summary>
		[LocalizedDisplayName(typeof(DocSubtypePermission), "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_RoleID")]
		[Browsable(true)]
		[Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
		public long RoleID
		{
			// Reads the current value held by the wrapper, which may be an uncommitted edit or a
			// pending change rather than the value loaded from the database.
			get { return roleIDValue.Value; }
			set
			{
				// The events fire only when NotEqualsTo reports a difference. Assigning the same
				// value, for example 5 to a RoleID that is already 5, raises nothing and leaves
				// the change flag as the wrapper keeps it.
				if (roleIDValue.NotEqualsTo(value))
				{
					// The Changing event fires while the old value is still readable, the wrapper
					// is updated, and only then does Changed fire. This order lets listeners
					// capture the value before and after the change.
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// <para>Document subtype ID.</para>
		/// </summary>
		[LocalizedDisplayName(typeof(DocSubtypePermission), "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_DocSubtypeID")]
		[Browsable(true)]
		[Column(Name = "DOC_ST_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)]
		public long DocSubtypeID
		{
			get { return docSubtypeIDValue.Value; }
			set
			{
				if (docSubtypeIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(docSubtypeIDPropertyChangingArgs);
					docSubtypeIDValue.Value = value;
					OnPropertyChanged(docSubtypeIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// <para>Operation ID.</para>
		/// </summary>
		[LocalizedDisplayName(typeof(DocSubtypePermission), "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_OperationID")]
		[Browsable(true)]
		[Column(Name = "OPERATION_ID", CanBeNull = false, IsPrimaryKey = true)]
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
		/// <para>Revoked.</para>
		/// </summary>
		[LocalizedDisplayName(typeof(DocSubtypePermission), "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_Revoked")]
		[Browsable(true)]
		[Column(Name = "REVOKED", CanBeNull = false)]
		public bool Revoked
		{
			get { return revokedValue.Value; }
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


		#region IsChanged

		/// <summary>
		/// <para>Role ID.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsRoleIDChanged
		{
			// Reflects only this column's wrapper. The entity-wide IsChanged property is the OR of
			// all four of these flags.
			get { return roleIDValue.IsChanged; }
		}

		/// <summary>
		/// <para>Document subtype ID.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsDocSubtypeIDChanged
		{
			get { return docSubtypeIDValue.IsChanged; }
		}

		/// <summary>
		/// <para>Operation ID.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsOperationIDChanged
		{
			get { return operationIDValue.IsChanged; }
		}

		/// <summary>
		/// <para>Revoked.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsRevokedChanged
		{
			get { return revokedValue.IsChanged; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public DocSubtypePermission()
		{

		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public DocSubtypePermission(DocSubtypePermission other)
			: this()
		{
			// A null source returns early and leaves the fields as the parameterless constructor
			// left them, so cloning null does not throw.
			if (other == null)
				return;
			// Each wrapper is built from the source's wrapper, so edit and change state is
			// duplicated field by field. Saved, Initialized and Dictionary are not copied, so a
			// clone starts with saved and initialized false and no Dictionary.
			roleIDValue = new EditableValue<long>(other.roleIDValue);
			docSubtypeIDValue = new EditableValue<long>(other.docSubtypeIDValue);
			operationIDValue = new EditableValue<long>(other.operationIDValue);
			revokedValue = new EditableValue<bool>(other.revokedValue);
		}

		/// <summary>
		/// De-serialization constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocSubtypePermission(SerializationInfo info, StreamingContext context)
		{
			// The keys "S" and "I" must match those written in GetObjectData. The two flags are
			// restored first, independent of the column wrappers.
			Saved = info.GetBoolean("S");
			((IEntity)this).Initialized = info.GetBoolean("I");

			// Each wrapper reads its own data using the StreamingContext's additional-context slot
			// as an index, 0 to 3. These indexes must match, in the same order, the ones passed in
			// GetObjectData, or values would be restored into the wrong columns.
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			docSubtypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			operationIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			revokedValue = new EditableValue<bool>(info, new StreamingContext(context.State, 3));

			// Restored by the same "Dictionary" key under which GetObjectData stores it. The cast
			// assumes the stored object is a Dictionary or null.
			Dictionary = (Dictionary)info.GetValue("Dictionary", typeof(Dictionary));
		}

		#endregion

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Single-letter keys for the two entity flags. They pair with the reads in the
			// deserialization constructor.
			info.AddValue("S", Saved);
			info.AddValue("I", ((IEntity)this).Initialized);

			// Each wrapper serializes itself, given a context whose additional slot is its column
			// index. This keeps four values of the same type apart within one SerializationInfo.
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			docSubtypeIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			operationIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			revokedValue.GetObjectData(info, new StreamingContext(context.State, 3));

			// The associated Dictionary object is serialized with the entity, so it must itself be
			// serializable when set.
			info.AddValue("Dictionary", Dictionary);
		}

		#endregion

		#region ICloneable Members

		object ICloneable.Clone()
		{
			// Delegates to the copy constructor, so a clone carries the column values and their
			// change state but not Saved, Initialized or Dictionary.
			return new DocSubtypePermission(this);
		}

		#endregion

		#region IRevertibleChangeTracking Members

		/// <summary>
		/// A null property name in these event arguments signals to data-binding listeners that all
		/// properties may have changed. One pair of notifications therefore covers all four columns
		/// during accept or reject.
		/// </summary>
		static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// Reverts all pending changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, no events are raised and no wrapper is touched. Listeners
			// see the bulk notification only when a revert actually happens.
			if (IsChanged)
			{
				// The notification wraps the whole batch, so bound views refresh once after all
				// four columns revert, not four times with a partly reverted row.
				OnPropertyChanging(allPropertiesChangingArgs);

				roleIDValue.RejectChanges();
				docSubtypeIDValue.RejectChanges();
				operationIDValue.RejectChanges();
				revokedValue.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Commits pending changes in every column wrapper. It uses the same guard and the same
		/// single pair of all-property events as RejectChanges, so afterwards IsChanged is expected
		/// to read false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// The guard reads IsChanged before any wrapper is committed, so a row with no changes
			// raises no notifications.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				roleIDValue.AcceptChanges();
				docSubtypeIDValue.AcceptChanges();
				operationIDValue.AcceptChanges();
				revokedValue.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Entity-level dirty flag. It is true as soon as any one column wrapper reports a change,
		/// for example when only Revoked was flipped.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// Short-circuit OR: the wrappers are checked in column order and evaluation stops
				// at the first one that reports a change.
				return roleIDValue.IsChanged || docSubtypeIDValue.IsChanged || operationIDValue.IsChanged || revokedValue.IsChanged;
			}
		}

		#endregion

		#region IEditableObject Members

		/// <summary>
		/// Starts an edit transaction on every column, in the same order used elsewhere. It raises
		/// no property events itself; those come from the setters during the edit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			roleIDValue.BeginEdit();
			docSubtypeIDValue.BeginEdit();
			operationIDValue.BeginEdit();
			revokedValue.BeginEdit();
		}

		/// <summary>
		/// Rolls back to the values held at BeginEdit in each wrapper. Unlike RejectChanges, it
		/// raises no PropertyChanging or PropertyChanged, so bound listeners are not told of the
		/// rollback.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			roleIDValue.CancelEdit();
			docSubtypeIDValue.CancelEdit();
			operationIDValue.CancelEdit();
			revokedValue.CancelEdit();
		}

		/// <summary>
		/// Ends the edit transaction on all four wrappers. The entity-level change tracking still
		/// reports the edited columns until AcceptChanges or RejectChanges is called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			roleIDValue.EndEdit();
			docSubtypeIDValue.EndEdit();
			operationIDValue.EndEdit();
			revokedValue.EndEdit();
		}

		#endregion

		#region IEntity Members

		/// <summary>
		/// Backing field for Saved. It is kept outside the column wrappers, so it takes no part in
		/// change tracking, edit transactions, equality or cloning.
		/// </summary>
		bool saved;

		/// <summary>
		/// Indicates whether the object has been saved in the database yet.
		/// This helps determine whether to perform an INSERT or an UPDATE.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool Saved
		{
			get { return saved; }
			set
			{
				saved = value;
			}
		}

		/// <summary>
		/// Indicates whether the object's property values have been loaded from the database.
		/// </summary>
		bool initialized;

		/// <summary>
		/// Explicit interface implementation, so the flag is reachable only through an IEntity
		/// reference, as the deserialization constructor and GetObjectData do by casting.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set
			{
				initialized = value;
			}
		}


		/// <summary>
		/// Gets or sets the specified property.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Value of the property.</returns>
		public object this[string propertyName]
		{
			// Name-based read access. An unknown name, including one with different letter case,
			// throws ArgumentOutOfRangeException from GetPropertyValue.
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
		/// Returns true if the specified property is changed.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>True if the property is changed.</returns>
		public bool IsPropertyChanged(string propertyName)
		{

			// Matching is exact and case-sensitive against the property name constants, for
			// example "RoleID" matches and "roleid" throws.
			switch (propertyName)
			{
				case roleIDPropertyName: return IsRoleIDChanged;
				case docSubtypeIDPropertyName: return IsDocSubtypeIDChanged;
				case operationIDPropertyName: return IsOperationIDChanged;
				case revokedPropertyName: return IsRevokedChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}


		/// <summary>
		/// Returns current value of the specified property.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>Property value.</returns>
		private object GetPropertyValue(string propertyName)
		{

			switch (propertyName)
			{
				// Values come back boxed: long for the three ID columns and bool for Revoked.
				case roleIDPropertyName: return roleIDValue.Value;
				case docSubtypeIDPropertyName: return docSubtypeIDValue.Value;
				case operationIDPropertyName: return operationIDValue.Value;
				case revokedPropertyName: return revokedValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}


		/// <summary>
		/// Sets value of the specified property.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <param name="value">Property value.</param>
		private void SetPropertyValue(string propertyName, object value)
		{

			// Writes straight into the wrappers and bypasses the typed setters, so no
			// PropertyChanging or PropertyChanged event is raised and there is no equality check
			// before the assignment.
			switch (propertyName)
			{
				// The unboxing cast requires the exact boxed type. A boxed int such as 5 rather
				// than 5L throws InvalidCastException, and a null throws NullReferenceException.
				case roleIDPropertyName: roleIDValue.Value = (long)value; break;
				case docSubtypeIDPropertyName: docSubtypeIDValue.Value = (long)value; break;
				case operationIDPropertyName: operationIDValue.Value = (long)value; break;
				case revokedPropertyName: revokedValue.Value = (bool)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="DocSubtypePermission"/> is equal to the current <see cref="DocSubtypePermission"/>.
		/// </summary>
		/// <param name="other">The object to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object other)
		{
			// An object of another type, or null, becomes null through the as-cast, and the typed
			// overload then returns false.
			return Equals(other as DocSubtypePermission);
		}


		/// <summary>
		/// Determines whether the specified <see cref="DocSubtypePermission"/> is equal to the current <see cref="DocSubtypePermission"/>.
		/// </summary>
		/// <param name="other">The object to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public bool Equals(DocSubtypePermission other)
		{
			// The columns are compared by their wrappers in column order, returning false at the
			// first mismatch. Saved, Initialized and Dictionary take no part in equality.
			if (other == null)
				return false;

			if (!other.roleIDValue.Equals(roleIDValue))
				return false;

			if (!other.docSubtypeIDValue.Equals(docSubtypeIDValue))
				return false;

			if (!other.operationIDValue.Equals(operationIDValue))
				return false;

			if (!other.revokedValue.Equals(revokedValue))
				return false;

			return true;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="DocSubtypePermission"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash XORs a fixed seed with each wrapper's hash, matching the four fields that
			// Equals compares. Because XOR is order-independent, two rows whose wrapper hashes are
			// swapped between columns produce the same hash.
			return 19088743 ^ roleIDValue.GetHashCode() ^ docSubtypeIDValue.GetHashCode() ^ operationIDValue.GetHashCode() ^ revokedValue.GetHashCode();
		}


		#region Class descriptor

		/// <summary>
		/// Gets class descriptor for the current instance of the class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			// Returns the static descriptor, so each read builds a new descriptor object rather
			// than a shared cached instance.
			get { return StaticClassDescriptor; }
		}

		/// <summary>
		/// Gets class descriptor for the class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// The getter constructs a new LinkTableDescriptor on every call, with captions
				// looked up from resources at that moment. Reference comparisons between two
				// descriptors obtained separately will fail.
				var descriptor = new LinkTableDescriptor
				{
					ID = 303,
					Name = "DocSubtypePermission",
					Caption = ResourceHelper.GetString(typeof(DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission"),
					Type = typeof(DocSubtypePermission),
					ImplementedInterfaces = new List<string>
					{
						"ILinkTableRecord"
					},
					TableName = "KERNEL.DOC_ST_PERMISSIONS",
					MapObjectName = "KERNEL.DOC_ST_PERMISSIONS",
					Comments = "Document subtype permissions.",
					FilterProperties = new List<string>
					{
						roleIDPropertyName,
						docSubtypeIDPropertyName,
						operationIDPropertyName,
						revokedPropertyName
					},
					DisplayFormat = "",
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null
				};

				#region Property descriptors

				// The four property descriptors mirror the Column attributes above: column names,
				// types, required flags, and primary-key flags for the three ID columns.
				descriptor.Properties = new List<LinkTablePropertyDescriptor>
				{
					new LinkTablePropertyDescriptor
					{
						// Every property descriptor here carries the ID 0, so these entries are
						// told apart by Name and ColumnName rather than by ID.
						ID = 0,
						Name = roleIDPropertyName,
						Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_RoleID"),
						Type = PropertyTypes.Long,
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
						Name = docSubtypeIDPropertyName,
						Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_DocSubtypeID"),
						Type = PropertyTypes.Long,
						ColumnName = "DOC_ST_OBJ_ID",
						DefaultValue = "",
						Comments = "Document subtype ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
					new LinkTablePropertyDescriptor
					{
						ID = 0,
						Name = operationIDPropertyName,
						Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_OperationID"),
						Type = PropertyTypes.Long,
						ColumnName = "OPERATION_ID",
						DefaultValue = "",
						Comments = "Operation ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
					new LinkTablePropertyDescriptor
					{
						ID = 0,
						Name = revokedPropertyName,
						Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_Revoked"),
						Type = PropertyTypes.Boolean,
						ColumnName = "REVOKED",
						DefaultValue = "",
						Comments = "Revoked.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = false
					}
				};

				#endregion
				#region Reference descriptors
				// The single reference descriptor mirrors the Dictionary association attribute,
				// including its ThisKey value.
				descriptor.References = new List<LinkTableReferenceDescriptor>
				{
					new LinkTableReferenceDescriptor
					{
						// The target descriptor is resolved lazily through a delegate, so
						// Dictionary's static descriptor is built only when a caller asks for it.
						ID = 0,
						Name = "Dictionary",
						Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_Dictionary"),
						Type = "Dictionary",
						ThisKey = "DictionaryID",
						Comments = "Dictionary.",
						GetClassDescriptor = () => Metadata.Dictionary.StaticClassDescriptor
					}
				};
				#endregion

				return descriptor;
			}
		}

		/// <summary>
		/// Exported to MEF as a descriptor locator. Callers pass a class ID, and only the ID that
		/// matches this class yields a descriptor.
		/// </summary>
		[Export("DescriptorLocator")]
		static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				#region Cases

				// This case builds the same descriptor as StaticClassDescriptor, field for field,
				// including ID 303. Any change to one copy must be repeated in the other to keep
				// the two lookups consistent.
				case 303:
				{
					var descriptor = new LinkTableDescriptor
					{
						ID = 303,
						Name = "DocSubtypePermission",
						Caption = ResourceHelper.GetString(typeof(DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission"),
						Type = typeof(DocSubtypePermission),
						ImplementedInterfaces = new List<string>
						{
							"ILinkTableRecord"
						},
						TableName = "KERNEL.DOC_ST_PERMISSIONS",
						MapObjectName = "KERNEL.DOC_ST_PERMISSIONS",
						Comments = "Document subtype permissions.",
						FilterProperties = new List<string>
						{
							roleIDPropertyName,
							docSubtypeIDPropertyName,
							operationIDPropertyName,
							revokedPropertyName
						},
						DisplayFormat = "",
						IsKernel = true,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null
					};

#region Property descriptors

					descriptor.Properties = new List<LinkTablePropertyDescriptor>
					{
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = roleIDPropertyName,
							Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_RoleID"),
							Type = PropertyTypes.Long,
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
							Name = docSubtypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_DocSubtypeID"),
							Type = PropertyTypes.Long,
							ColumnName = "DOC_ST_OBJ_ID",
							DefaultValue = "",
							Comments = "Document subtype ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = operationIDPropertyName,
							Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_OperationID"),
							Type = PropertyTypes.Long,
							ColumnName = "OPERATION_ID",
							DefaultValue = "",
							Comments = "Operation ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = revokedPropertyName,
							Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_Revoked"),
							Type = PropertyTypes.Boolean,
							ColumnName = "REVOKED",
							DefaultValue = "",
							Comments = "Revoked.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = false
						}
					};

#endregion
#region Reference descriptors
					descriptor.References = new List<LinkTableReferenceDescriptor>
					{
						new LinkTableReferenceDescriptor
						{
							ID = 0,
							Name = "Dictionary",
							Caption = ResourceHelper.GetString(typeof (DocSubtypePermission).Assembly, "Ultima.Metadata.Classes.Resources", "DocSubtypePermission_Dictionary"),
							Type = "Dictionary",
							ThisKey = "DictionaryID",
							Comments = "Dictionary.",
							GetClassDescriptor = () => Metadata.Dictionary.StaticClassDescriptor
						}
					};
#endregion

					return descriptor;
				}
				#endregion
				// Any other ID returns null rather than throwing, which lets a caller try several
				// exported locators in turn.
				default:
					return null;
			}
		}


		#endregion

		#endregion
		#region Object overrides

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// ToString formats ValueDisplayFormat against this instance through FormatWith.
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException x)
			{
				// A FormatException from FormatWith is written to the trace output and turned into
				// a message string. ToString therefore does not throw for that exception type,
				// while any other exception still propagates.
				System.Diagnostics.Trace.WriteLine(x.ToString());

				return "DocSubtypePermission.DisplayFormat references a property that doesn't exist. " + x.Message; 
			}
		}
		#endregion
	}
}
