/*
 * Represents one row of KERNEL.ROLE_TREE_EXT, linking an ancestor role ID to a descendant role ID;
 * the two columns together form the composite primary key. Each ID is held in an
 * EditableValue<long>, and the class passes every change-tracking, edit-transaction, serialization
 * and equality call on to those two fields, ancestor first. The typed setters raise
 * PropertyChanging before a real change and PropertyChanged after it. The string indexer reaches
 * the same fields through switches on the shared property-name constants. A static descriptor
 * publishes the table, column and lookup metadata under the "AllDescriptors" export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Расширенная связь предка и потомка ролей.
    /// </summary>
    [LocalizedDisplayName(typeof(RoleTreeExt), "Ultima.Metadata.Classes.Resources", "RoleTreeExt")]
    [Serializable]
    [Table(Name = "KERNEL.ROLE_TREE_EXT")]
	public class RoleTreeExt : IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RoleTreeExt>
	{
        #region Property names.
        /// <summary>
        /// These names are reused as switch labels, event argument names, descriptor names and
        /// display-format placeholders, so each must match the public property name exactly;
        /// renaming a property without changing its constant breaks the indexer, ToString and the
        /// descriptor.
        /// </summary>
        private const string ancestorIDPropertyName = "AncestorID";
        private const string descendantIDPropertyName = "DescendantID";
        #endregion

        /// <summary>
        /// Value display format. UPDATE WITH EACH ENTITY SCHEMA CHANGE!!!
        /// </summary>
        public const string ValueDisplayFormat = "{" + ancestorIDPropertyName + "}" + ", " + "{" + descendantIDPropertyName + "}" + "";

        #region Property fields.
        /// <summary>
        /// Backing holders for the two key columns. All value access, change state and edit
        /// transactions for the IDs go through these holders rather than plain fields.
        /// </summary>
        private EditableValue<long> ancestorIDValue;
        private EditableValue<long> descendantIDValue;
        #endregion

        /// <summary>
        /// Persistence flags exposed through IEntity; they are serialized under "S" and "I" but are
        /// not copied by the copy constructor.
        /// </summary>
        private bool saved;
        private bool initialized;

        #region Changing and changed event arguments.
        /// <summary>
        /// Cached once per type and shared by every instance, so raising an event allocates no new
        /// argument objects.
        /// </summary>
        private static PropertyChangingEventArgs ancestorIDPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs(ancestorIDPropertyName);
        private static PropertyChangedEventArgs ancestorIDPropertyChangedArgs = 
            new System.ComponentModel.PropertyChangedEventArgs(ancestorIDPropertyName);
        private static PropertyChangingEventArgs descendantIDPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs(descendantIDPropertyName);
        private static PropertyChangedEventArgs descendantIDPropertyChangedArgs = 
            new System.ComponentModel.PropertyChangedEventArgs(descendantIDPropertyName);

        /// <summary>
        /// A null property name in these arguments is the standard ComponentModel signal that every
        /// property may have changed; RejectChanges and AcceptChanges use it.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(null);
        #endregion

        #region Events.
        /// <summary>
        /// Generates when some of the properties is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler ev = this.PropertyChanged;
            if (ev != null) ev(this, args);
        }

        /// <summary>
        /// Generates when some of the properties is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Same local-copy pattern as OnPropertyChanged, for the pre-change notification.
            PropertyChangingEventHandler ev = this.PropertyChanging;
            if (ev != null) ev(this, args);
            return;
        }
        #endregion

		/// <summary>
        /// Constructor
        /// </summary>
		public RoleTreeExt()
		{
			// Both holders start at their type's default; the copy and serialization constructors
			// then replace them.
			ancestorIDValue = default(EditableValue<long>);
			descendantIDValue = default(EditableValue<long>);
		}

		/// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">Instance to copy.</param>
		public RoleTreeExt(RoleTreeExt other)
            : this()
		{
			// A null source leaves the defaults set by this(), so new RoleTreeExt(null) behaves
			// like the parameterless constructor.
			if (other != null)
			{
				// Each holder is rebuilt from the source's holder, so the copy and the original do
				// not share holder objects; saved and initialized are not copied and stay false.
				ancestorIDValue = new EditableValue<long>(other.ancestorIDValue);
				descendantIDValue = new EditableValue<long>(other.descendantIDValue);
			}
		}

        #region ISerializable Members
        
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected RoleTreeExt(SerializationInfo info, StreamingContext context)
		{
			// The "S" and "I" keys must match those written in GetObjectData, or deserialization
			// fails looking up a missing value.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Each holder reads from the same SerializationInfo, told apart by the additional
			// context number: 0 for the ancestor, 1 for the descendant. These numbers must pair
			// with the ones used in GetObjectData.
			ancestorIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			descendantIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
        }

		/// <summary>
        /// Writes serialization data.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // Writes the two flags, then each holder with its own context index (ancestor 0,
            // descendant 1), mirroring the serialization constructor.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            ancestorIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
            descendantIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Performs deep copy of the RoleTreeExt instance.
        /// </summary>
        /// <returns>Deep copy of the RoleTreeExt instance.</returns>
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so the clone carries both IDs but reports
			// Saved and Initialized as false.
			return new RoleTreeExt(this);
		}
        #endregion

        #region IRevertibleChangeTracking Members
        /// <summary>
        /// Reverts all changes in the RoleTreeExt instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
		{
            // When nothing has changed, the method returns without raising any events, so
            // listeners are not refreshed needlessly.
            if (this.IsChanged)
            {
                // Listeners see an all-properties changing notice before either holder reverts and
                // an all-properties changed notice after both have, never a half-reverted state.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                ancestorIDValue.RejectChanges();
                descendantIDValue.RejectChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts all changes in the RoleTreeExt instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
		{
            // Mirrors RejectChanges: no events fire unless a holder reports a change, and both
            // holders commit between one changing notice and one changed notice.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                ancestorIDValue.AcceptChanges();
                descendantIDValue.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

		/// <summary>
		/// Gets a value indicating whether the RoleTreeExt instance has been changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
                // The non-short-circuit | evaluates both holders' IsChanged; the result is true if
                // either ID differs from its accepted value.
                return ancestorIDValue.IsChanged |
                    descendantIDValue.IsChanged;
            }
		}
        #endregion

        #region IEditableObject Members
        /// <summary>
        /// Begins a transation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
		{
            // Opens an edit transaction on each holder in turn; no property events are raised
            // here.
            ancestorIDValue.BeginEdit();
            descendantIDValue.BeginEdit();
        }

        /// <summary>
        /// Cancels a transation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
		{
            // Passes the cancel on to both holders in the same order as BeginEdit and raises no
            // change events itself.
            ancestorIDValue.CancelEdit();
            descendantIDValue.CancelEdit();
        }

        /// <summary>
        /// End a transation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
		{
            // Ends the edit on both holders; whether values become accepted is left to
            // EditableValue.
            ancestorIDValue.EndEdit();
            descendantIDValue.EndEdit();
        }
        #endregion

        #region IEntity Members
        /// <summary>
        /// Строка была успешно сохранена в базу данных.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get
            {
                // Plain flag with no event; it is serialized but not cloned.
                return saved;
            }

            set
            {
                saved = value;
            }
        }

        /// <summary>
        /// Был выполнен запрос расширенных данных или параметры отсутствуют.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            get
            {
                // Explicit interface implementation, so this flag is reachable only through an
                // IEntity reference.
                return initialized;
            }

            set
            {
                initialized = value;
            }
        }
        #endregion

        #region Property accessors
        #region AncestorID
        /// <summary>
        /// Ancestor role ID.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(RoleTreeExt), "Ultima.Metadata.Classes.Resources", "RoleTreeExt_AncestorID")]
		[Column(Name = "ANCESTOR_ID", CanBeNull = false, IsPrimaryKey=true)]
		public long AncestorID
		{
			get
			{
            	return ancestorIDValue.Value;
			}
			set
			{
                // The guard skips both events when the value is unchanged: if AncestorID is
                // already 5, assigning 5 raises neither PropertyChanging nor PropertyChanged.
                if (ancestorIDValue.NotEqualsTo(value))
                {
                    // PropertyChanging is raised while the old value is still readable, then the
                    // holder is updated, then PropertyChanged is raised.
                    this.OnPropertyChanging(ancestorIDPropertyChangingArgs);
                    ancestorIDValue.Value = value;
                    this.OnPropertyChanged(ancestorIDPropertyChangedArgs);
                }
			}
		}

        /// <summary>
        /// Determines whether the AncestorID property was modified.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsAncestorIDChanged
		{
			get
			{
				return ancestorIDValue.IsChanged;
			}
        }
        #endregion

        #region DescendantID
        /// <summary>
        /// Descendant role ID.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(RoleTreeExt), "Ultima.Metadata.Classes.Resources", "RoleTreeExt_DescendantID")]
		[Column(Name = "DESCENDANT_ID", CanBeNull = false, IsPrimaryKey=true)]
		public long DescendantID
		{
			get
			{
            	return descendantIDValue.Value;
			}
			set
			{
                // Same guard and event order as AncestorID, using the descendant's cached
                // arguments.
                if (descendantIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(descendantIDPropertyChangingArgs);
                    descendantIDValue.Value = value;
                    this.OnPropertyChanged(descendantIDPropertyChangedArgs);
                }
			}
		}

        /// <summary>
        /// Determines whether the DescendantID property was modified.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDescendantIDChanged
		{
			get
			{
				return descendantIDValue.IsChanged;
			}
        }
        #endregion
        #endregion

        #region Index accessors
        /// <summary>
        /// Index accessor.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns>Property value.</returns>
        public object this[string propertyName]
        {
            // Reads go through the name switch in GetPropertyValue; an unknown name throws
            // ArgumentOutOfRangeException.
            get { return this.GetPropertyValue(propertyName); }
            // Writes go through SetPropertyValue, which assigns the holder directly and raises no
            // PropertyChanging or PropertyChanged events, unlike the typed setters.
            set { this.SetPropertyValue(propertyName, value); }
        }
        #endregion

        #region other
        /// <summary>
        /// Determines whether the specified property was changed.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns>true if the specified property was changed; otherwise, false.</returns>
        public bool IsPropertyChanged(string propertyName)
        { switch (propertyName)
            {
            	// Matching is exact and case-sensitive: "AncestorID" works, while "ancestorId"
            	// falls through to the exception.
            	case ancestorIDPropertyName: return IsAncestorIDChanged;
            	case descendantIDPropertyName: return IsDescendantIDChanged;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Gets a value of the specified property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns>Property value.</returns>
        private object GetPropertyValue(string propertyName)
        { switch (propertyName)
            {
            	// Returns the long boxed as object; the indexer getter relies on this.
            	case ancestorIDPropertyName: return ancestorIDValue.Value;
            	case descendantIDPropertyName: return descendantIDValue.Value;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Sets a new value to the specified property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="value">Property value.</param>
        private void SetPropertyValue(string propertyName, object value)
        { switch (propertyName)
            {
            	// The unboxing cast needs a boxed long: a boxed int 5 throws InvalidCastException
            	// even though 5 fits, and null throws NullReferenceException.
            	case ancestorIDPropertyName: ancestorIDValue.Value = (long)value; break;
            	case descendantIDPropertyName: descendantIDValue.Value = (long)value; break;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion

        #region IEquatable<RoleTreeExt> Members
        /// <summary>
        /// Определяет, равны ли RoleTreeExt по значению.
        /// </summary>
        /// <param name="other">RoleTreeExt для сравнения со значением текущего RoleTreeExt.</param>
        /// <returns>true, если текущий RoleTreeExt равен другому; в противном случае — false.</returns>
        public override bool Equals(object other)
        {
            // The as-cast turns any non-RoleTreeExt argument, and null, into null, which the typed
            // overload answers with false.
            return Equals(other as RoleTreeExt);
        }

        /// <summary>
        /// Определяет, равны ли RoleTreeExt по значению.
        /// </summary>
        /// <param name="other">RoleTreeExt для сравнения со значением текущего RoleTreeExt.</param>
        /// <returns>true, если текущий RoleTreeExt равен другому; в противном случае — false.</returns>
        public bool Equals(RoleTreeExt other)
        {
            // A null argument is unequal rather than an error.
            if (other == null) return false;
            // Equality is decided by the holders' own Equals, compared pairwise, ancestor first;
            // instances with matching holders compare equal whatever their Saved or Initialized
            // flags.
            if (!other.ancestorIDValue.Equals(ancestorIDValue)) return false;
            if (!other.descendantIDValue.Equals(descendantIDValue)) return false;
            return true;
        }

        /// <summary>
        /// Вычисляет и возвращает хэш-код для RoleTreeExt.
        /// </summary>
        /// <returns>Хэш-код.</returns>
        public override int GetHashCode()
        {
            // Combines the hashes of the same two holders that Equals compares, so instances equal
            // under Equals produce the same hash as long as EditableValue's Equals and GetHashCode
            // agree.
            return 0x01234567
 ^ ancestorIDValue.GetHashCode()
 ^ descendantIDValue.GetHashCode();
        }
        #endregion

        #region Static readonly property descriptor
        /// <summary>
        /// Returns the RoleTreeExt descriptor.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            // Returns StaticClassDescriptor, which builds a new descriptor on every read, so two
            // reads never return the same object reference.
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Statically returns the RoleTreeExt descriptor.
        /// </summary>
        [System.ComponentModel.Composition.Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            // Each access allocates a fresh ClassDescriptor and looks up the resource captions
            // again; callers that need one shared instance must cache it.
            get
            { return new ClassDescriptor()
                {
                    Name = "RoleTreeExt",
                    Caption = ResourceHelper.GetString(typeof(RoleTreeExt).Assembly,
                        "Ultima.Metadata.Classes.Resources", "RoleTreeExt"),
                    Type = typeof(RoleTreeExt),
                    ImplementedInterfaces = new List<string>(),
                    TableName = "ROLE_TREE_EXT",
                    MapObjectName = "KERNEL.ROLE_TREE_EXT",
                    Comments = "Role to role extended link (ancestor — descendant on any level).",
                    Guid = new Guid("97c5204a-a4a8-3edd-0227-7a2d67de7b24"),
                    DisplayFormat = ValueDisplayFormat,
                    FilterProperties = new List<string>() { ancestorIDPropertyName, descendantIDPropertyName },
                    IsKernel = true,
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<ScalarPropertyDescriptor>()
                    {
                    	new ScalarPropertyDescriptor()
                        {
                            // Descriptor names come from the same constants as the properties, so
                            // the metadata stays in step with the indexer and display format; both
                            // descriptors mark their columns as required primary-key parts.
                            Name = ancestorIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleTreeExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeExt_AncestorID"),
                            Type = PropertyTypes.Long,
                            ColumnName = "ANCESTOR_ID",
                            DefaultValue = string.Empty,
                            Comments = "Ancestor role ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true,
                        },
                        new ScalarPropertyDescriptor()
                        {
                            Name = descendantIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleTreeExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeExt_DescendantID"),
                            Type = PropertyTypes.Long,
                            ColumnName = "DESCENDANT_ID",
                            DefaultValue = string.Empty,
                            Comments = "Descendant role ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true,
                    	},
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>()
                    {
				        new LookupPropertyDescriptor()
                        {
                            // Both lookup entries carry ID 0 and differ only by Name and Caption.
                            ID = 0,
                            Name = ancestorIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleTreeExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeExt_Lookup__AncestorID"),
                            Comments = null,
                        },
				        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = descendantIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleTreeExt).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeExt_Lookup__DescendantID"),
                            Comments = null,
                        },
                    },
                };

            }
        }
        #endregion

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // ValueDisplayFormat is the compile-time string "{AncestorID}, {DescendantID}", and
            // FormatWith fills its placeholders from this instance.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // A format error is traced and turned into a readable message instead of being
                // thrown, so ToString does not raise a FormatException.
                Trace.WriteLine(ex.ToString());
                return "RoleTreeExt.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
    }

}
