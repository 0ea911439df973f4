/*
 * Defines a dictionary record with two fields, a numeric ID and a Name, that a data layer can map
 * to a table or view and that a UI can bind to. Each field sits in an EditableValue wrapper, and
 * the class hands the wrapper its edit, accept, reject and serialization work. It raises
 * PropertyChanging and PropertyChanged only around real value changes, and it also offers
 * name-based access to fields through an indexer. Static descriptor members build metadata about
 * the class on demand and export it for discovery by id. Link tables and dictionary lists are
 * exposed as stores, but any lookup on them throws.
 */
namespace Ultima.Metadata
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Data.Linq.Mapping;
    using System.Drawing;
    using System.Runtime.Serialization;
    using Ultima.ClassDescriptors;
    using Ultima.EditableObjects;
    using Ultima.Localization;

    /// <summary>
    /// Type of the attachment.
    /// </summary>
    [Table(Name = "KERNEL.VATTACHMENT_TYPES")]
    [LocalizedDisplayName(typeof(AttachmentType), "Ultima.Metadata.Classes.Resources", "AttachmentType")]
    [Serializable]
    public class AttachmentType : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<AttachmentType>
    {
        /// <summary>
        /// Event-argument objects are created once and reused on every change notification, so a
        /// property set does not allocate new arguments.
        /// </summary>
        private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private static readonly PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
        private static readonly PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");

        /* PropertyChangingEventArgs & PropertyChangedEventArgs */
        private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        /// <summary>
        /// Format used to display the instance.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {Name}";

        #region Field names

        /// <summary>
        /// These constants are the case labels in IsPropertyChanged, GetPropertyValue and
        /// SetPropertyValue, so they must match the public property names exactly, including case.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";

        #endregion Field names

        #region Field values

        /// <summary>
        /// Holds the ID value together with its change and edit state; ID reads and writes go
        /// through this wrapper, never a plain field.
        /// </summary>
        private EditableValue<long> idValue;

        /// <summary>
        /// The Name counterpart of idValue; it follows the same rules for change tracking, editing
        /// and serialization.
        /// </summary>
        private EditableValue<string> nameValue;

        #endregion Field values


        #region PropertyChanged & PropertyChanging events

        /// <summary>
        /// Backing delegate for the custom PropertyChanged accessors below; null means there are no
        /// subscribers.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;

        private PropertyChangingEventHandler propertyChanging;

        #endregion PropertyChanged & PropertyChanging events

        /// <summary>
        /// Stored only for the Saved property and for serialization; nothing else in this class
        /// reads it to make a decision.
        /// </summary>
        private bool saved;

        /// <summary>
        /// Reached only through the explicit IEntity.Initialized property and kept across
        /// serialization under the key "I".
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Created on the first access to IDictionaryRecord.LinkTables and reused after that; it
        /// stays null until then.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;

        /// <summary>
        /// Created on the first access to IDictionaryRecord.DictionaryLists and reused after that.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        #region Fields

        /// <summary>
        /// Attachment type ID.
        /// </summary>
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(AttachmentType), "Ultima.Metadata.Classes.Resources", "AttachmentType_ID")]
        public long ID
        {
            get
            {
                return this.idValue.Value;
            }

            set
            {
                // Only a real difference raises events, so assigning the current value again
                // leaves listeners and the wrapper untouched. The order of changing event, then
                // store, then changed event lets a PropertyChanging handler still read the old ID.
                if (this.idValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(AttachmentType.idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(AttachmentType.idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Attachment type name.
        /// </summary>
        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(AttachmentType), "Ultima.Metadata.Classes.Resources", "AttachmentType_Name")]
        public string Name
        {
            get
            {
                return this.nameValue.Value;
            }

            set
            {
                // Same pattern as ID: compare through the wrapper, then raise changing, store the
                // value, and raise changed, so handlers see the old Name first and the new Name
                // after.
                if (this.nameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(AttachmentType.namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    this.OnPropertyChanged(AttachmentType.namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets a bool indicating whether the ID field has been set.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                // Reports the wrapper's own change flag, which the wrapper's AcceptChanges and
                // RejectChanges reset.
                return this.idValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a bool indicating whether the Name field has been set.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        {
            get
            {
                return this.nameValue.IsChanged;
            }
        }

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the AttachmentType class.
        /// </summary>
        public AttachmentType()
        {
            // Every other member reads these wrappers without checking for null, so every
            // constructor has to assign both.
            this.idValue = new EditableValue<long>();

            this.nameValue = new EditableValue<string>();
        }

        /// <summary>
        /// Initializes a new instance of the AttachmentType class as a copy of the source values.
        /// </summary>
        /// <param name="other">AttachmentType instance that will serve as a source of values.</param>
        public AttachmentType(AttachmentType other) : this()
        {
            // A null source leaves the defaults set by the chained parameterless constructor. Only
            // the two field wrappers are copied: the saved and initialized flags, the event
            // subscribers and the lazily built stores start fresh on the copy.
            if (other != null)
            {
                this.idValue = new EditableValue<long>(other.idValue);

                this.nameValue = new EditableValue<string>(other.nameValue);
            }
        }

        #region ISerializable

        /// <summary>
        /// Initializes a new instance of the AttachmentType class as a copy of a serialized instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected AttachmentType(SerializationInfo info, StreamingContext context)
        {
            // The keys "S" and "I" must match the ones GetObjectData writes, or deserialization
            // fails to find them.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");

            // Each wrapper gets a context whose additional value is its own index (0 for ID, 1 for
            // Name) within the shared SerializationInfo. GetObjectData uses the same indices, so
            // the two methods must stay in step when fields are added or reordered.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));

            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
        }

        /// <summary>
        /// Implements the ISerializable interface.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The write order mirrors the deserializing constructor: the two flags first, then
            // each wrapper with the same index it is read back with.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);

            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));

            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
        }

        #endregion ISerializable

        #region ICloneable

        object ICloneable.Clone()
        {
            // Clone goes through the copy constructor, so the clone has equal field wrappers but
            // no subscribers and unset saved and initialized flags.
            return new AttachmentType(this);
        }

        #endregion ICloneable

        #region IRevertibleChangeTracking

        /// <summary>
        /// Reverts all changes made since the object was created, loaded, saved or since the last AcceptChanges method call, whichever one came last.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // The guard means calling this on an unchanged object raises no events. When fields
            // are changed, one null-named changing and changed pair brackets the reset of both
            // wrappers, so listeners refresh everything once.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(AttachmentType.allPropertiesChangingArgs);
                this.idValue.RejectChanges();

                this.nameValue.RejectChanges();

                this.OnPropertyChanged(AttachmentType.allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Removes all change tracking information and treats the current object state as the original one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Like RejectChanges, this raises events only if some field reports a change, and
            // brackets the accept calls on both wrappers with one all-properties notification.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(AttachmentType.allPropertiesChangingArgs);
                this.idValue.AcceptChanges();

                this.nameValue.AcceptChanges();

                this.OnPropertyChanged(AttachmentType.allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Gets a bool indicating whether any field of the object has been changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // True as soon as either wrapper reports a change; with the short-circuit, Name is
                // not consulted when ID already has changed.
                return this.idValue.IsChanged || this.nameValue.IsChanged;
            }
        }

        #endregion IRevertibleChangeTracking

        #region IEditableObject

        /// <summary>
        /// Begins an edit on an object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // The edit calls only pass through to each wrapper and raise no property events, so a
            // CancelEdit that restores values does not notify bound listeners through this class.
            this.idValue.BeginEdit();

            this.nameValue.BeginEdit();
        }

        /// <summary>
        /// Discards changes since the last BeginEdit call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            this.idValue.CancelEdit();

            this.nameValue.CancelEdit();
        }

        /// <summary>
        /// Pushes changes since the last BeginEdit or IBindingList.AddNew call into the underlying object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            this.idValue.EndEdit();

            this.nameValue.EndEdit();
        }

        #endregion IEditableObject

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe: read the current delegate, build a combined one, and swap
                // it in only if the field still holds what was read. If another thread changed it
                // in between, CompareExchange returns that newer delegate, and the loop retries
                // with it until a swap succeeds.
                PropertyChangedEventHandler oldHandler, comparand;
                oldHandler = this.propertyChanged;
                do
                {
                    comparand = oldHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, newHandler, comparand);
                }
                while (oldHandler != comparand);
            }

            remove
            {
                // Unsubscribe uses the same compare-and-swap retry loop with Delegate.Remove;
                // removing a handler that is not subscribed leaves the list as it was.
                PropertyChangedEventHandler oldHandler, comparand;
                oldHandler = this.propertyChanged;
                do
                {
                    comparand = oldHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, newHandler, comparand);
                }
                while (oldHandler != comparand);
            }
        }

        /// <summary>
        /// Raises PropertyChanged event.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The field is read once for the null check and again for the call, so the handler
            // list used is whatever the field holds at the moment of the call.
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, args);
            }
        }

        #endregion INotifyPropertyChanged

        #region INotifyPropertyChanging

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                // Same compare-and-swap subscribe loop as PropertyChanged, applied to the
                // changing-event delegate.
                PropertyChangingEventHandler oldHandler, comparand;
                oldHandler = this.propertyChanging;
                do
                {
                    comparand = oldHandler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Combine(comparand, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChanging, newHandler, comparand);
                }
                while (oldHandler != comparand);
            }

            remove
            {
                PropertyChangingEventHandler oldHandler, comparand;
                oldHandler = this.propertyChanging;
                do
                {
                    comparand = oldHandler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Remove(comparand, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChanging, newHandler, comparand);
                }
                while (oldHandler != comparand);
            }
        }

        /// <summary>
        /// Raises PropertyChanging event.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Raised before a value is stored, so handlers observe the value as it was before the
            // change.
            if (this.propertyChanging != null)
            {
                this.propertyChanging(this, args);
            }
        }

        #endregion INotifyPropertyChanging

        #region IEntity (for internal usage only)
        /// <summary>
        /// Gets or sets a bool indicating whether the object has been saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            // This public flag is a plain stored bool, set by outside callers; this class neither
            // sets it nor checks it.
            get
            {
                return this.saved;
            }

            set
            {
                this.saved = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating whether the object has been initialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            // This is an explicit interface implementation, so the flag is reachable only through
            // an IEntity reference.
            get
            {
                return this.initialized;
            }

            set
            {
                this.initialized = value;
            }
        }

        #endregion IEntity (for internal usage only)

        /// <summary>
        /// Gets or sets the value of the field with the given name.
        /// </summary>
        public object this[string propertyName]
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
            get
            {
                // The indexer reads through the name switch in GetPropertyValue, so only "ID" and
                // "Name" are accepted and any other name throws ArgumentOutOfRangeException.
                return this.GetPropertyValue(propertyName);
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
            set
            {
                // Writes through SetPropertyValue, which assigns the wrapper directly. Unlike the
                // typed properties, this path skips the equality check and raises no
                // PropertyChanging or PropertyChanged events.
                this.SetPropertyValue(propertyName, value);
            }
        }


        /// <summary>
        /// Gets a bool indicating whether the given field has been changed.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            // A C# string switch is an exact, case-sensitive match, so "id" or "name" fall through
            // to the default and throw.
            switch (propertyName)
            {
                case AttachmentType.idPropertyName:
                    return this.IsIDChanged;

                case AttachmentType.namePropertyName:
                    return this.IsNameChanged;

                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Gets the value of the field with the given name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case AttachmentType.idPropertyName:
                    // The long value is boxed into an object here; callers must unbox it as long,
                    // not as int.
                    return this.idValue.Value;

                case AttachmentType.namePropertyName:
                    return this.nameValue.Value;

                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Sets the value of the field with the given name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
        private void SetPropertyValue(string propertyName, object value)
        {

            switch (propertyName)
            {
                case AttachmentType.idPropertyName:
                    // The unbox needs a boxed long: a boxed int throws InvalidCastException, and
                    // null throws NullReferenceException. For Name, any non-string value throws
                    // InvalidCastException, while null is accepted.
                    this.idValue.Value = (long)value;
                    return;

                case AttachmentType.namePropertyName:
                    this.nameValue.Value = (string)value;
                    return;

                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #region IEquatable<AttachmentType>

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public override bool Equals(object other)
        {
            // The as cast turns any object of another type, or null, into null, which the typed
            // overload then answers with false.
            return this.Equals(other as AttachmentType);
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public bool Equals(AttachmentType other)
        {
            // Null is never equal. Apart from that, equality is decided wrapper by wrapper through
            // EditableValue.Equals, and the first mismatch returns false.
            if (other == null)
            {
                return false;
            }

            if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }
            if (!other.nameValue.Equals(this.nameValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the two wrapper hashes with a constant seed by XOR, so the result
                // follows what the wrappers consider equal, matching Equals. Because XOR does not
                // depend on order, swapping the two hashes gives the same result.
                return 19088743 ^ this.idValue.GetHashCode() ^ this.nameValue.GetHashCode();
            }
        }

        #endregion IEquatable<AttachmentType>

        #region Metadata

        /// <summary>
        /// Gets the ClassDescriptor for this instance.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                // The instance property returns the static one, so every read builds a new
                // descriptor object rather than sharing a cached instance.
                return AttachmentType.StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Gets a ClassDescriptor describing the AttachmentType class.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // A new descriptor and new lists are built on every get, so callers can modify
                // what they receive without affecting later reads.
                DictionaryDescriptor descriptor = new DictionaryDescriptor();

                // This class id matches the case 105 in GetDescriptorByID, which builds the same
                // descriptor; change both places together.
                descriptor.ID = 105;

                descriptor.Name = "AttachmentType";

                descriptor.Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType");

                descriptor.Type = typeof(AttachmentType);

                descriptor.ImplementedInterfaces = new System.Collections.Generic.List<string>
                {
                    "IDictionaryRecord",
                };
                // The query side uses MapObjectName, which matches the name in the class's Table
                // attribute, while TableName and SequenceName name separate database objects.
                descriptor.TableName = "KERNEL.ATTACHMENT_TYPES";

                descriptor.MapObjectName = "KERNEL.VATTACHMENT_TYPES";

                descriptor.SequenceName = "KERNEL.ATTACHMENT_TYPES_SEQ";

                descriptor.Comments = "Type of the attachment.";

                descriptor.Guid = new Guid("fe82b214-1faa-cbae-8535-241c4bfec2d3");

                // This matches the ValueDisplayFormat constant, which ToString uses, so both need
                // to change together.
                descriptor.DisplayFormat = "{ID}, {Name}";

                descriptor.IsCached = false;

                descriptor.IsSmall = true;

                descriptor.IsKernel = true;

                descriptor.TransparentTranslation = true;

                descriptor.NotificationEnabled = false;

                descriptor.DefaultSearchProperty = "Name";

                descriptor.ParentProperty = string.Empty;

                // The filter properties list both mapped fields by their property names, which
                // also key the indexer and IsPropertyChanged.
                descriptor.FilterProperties = new System.Collections.Generic.List<string>
                {
                    "ID",
                    "Name",
                };
                descriptor.IconName = null;
                descriptor.LargeIconName = null;
                descriptor.Icon = null;
                descriptor.LargeIcon = null;
                // Property descriptors mirror the Column attributes: ID maps to column "ID" and is
                // not translatable, and Name maps to "NAME" and is translatable. GetDescriptorByID
                // resolves only the Name entry (id 56).
                descriptor.Properties = new System.Collections.Generic.List<DictionaryPropertyDescriptor>
                {
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_ID"),
                        Type = PropertyTypes.Scalar,
                        ColumnName = "ID",
                        DefaultValue = string.Empty,
                        Comments = "Attachment type ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 56,
                        Name = "Name",
                        Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_Name"),
                        Type = PropertyTypes.String,
                        ColumnName = "NAME",
                        DefaultValue = string.Empty,
                        Comments = "Attachment type name.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = true,
                    },
                };
                // Both lookup entries carry id 0 and are told apart by Name; their captions come
                // from their own resource keys.
                descriptor.LookupProperties = new System.Collections.Generic.List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_Lookup__ID"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = "Name",
                        Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_Lookup__Name"),
                        Comments = null,
                    },
                };

                return descriptor;
            }
        }

        /// <summary>
        /// Gets a DictionaryDescriptor by its id.
        /// </summary>
        [Export("DescriptorLocator")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1502:ElementMustNotBeOverlyComplex", Justification = "This is a generated method.")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Dispatches on id: 105 yields the class descriptor, 56 the Name property descriptor,
            // and any other id, including the 0 used for the ID property, returns null. Each case
            // repeats the matching descriptor built in StaticClassDescriptor, so edits must be
            // kept in step in both places.
            switch (id)
            {
                case 105:
                    {
                        // Builds a fresh copy identical to StaticClassDescriptor, field for field,
                        // including the property and lookup lists.
                        DictionaryDescriptor descriptor = new DictionaryDescriptor();

                        descriptor.ID = 105;

                        descriptor.Name = "AttachmentType";

                        descriptor.Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType");

                        descriptor.Type = typeof(AttachmentType);

                        descriptor.ImplementedInterfaces = new System.Collections.Generic.List<string>
                        {
                            "IDictionaryRecord",
                        };
                        descriptor.TableName = "KERNEL.ATTACHMENT_TYPES";

                        descriptor.MapObjectName = "KERNEL.VATTACHMENT_TYPES";

                        descriptor.SequenceName = "KERNEL.ATTACHMENT_TYPES_SEQ";

                        descriptor.Comments = "Type of the attachment.";

                        descriptor.Guid = new Guid("fe82b214-1faa-cbae-8535-241c4bfec2d3");

                        descriptor.DisplayFormat = "{ID}, {Name}";

                        descriptor.IsCached = false;

                        descriptor.IsSmall = true;

                        descriptor.IsKernel = true;

                        descriptor.TransparentTranslation = true;

                        descriptor.NotificationEnabled = false;

                        descriptor.DefaultSearchProperty = "Name";

                        descriptor.ParentProperty = string.Empty;

                        descriptor.FilterProperties = new System.Collections.Generic.List<string>
                        {
                            "ID",
                            "Name",
                        };
                        descriptor.IconName = null;
                        descriptor.LargeIconName = null;
                        descriptor.Icon = null;
                        descriptor.LargeIcon = null;
                        descriptor.Properties = new System.Collections.Generic.List<DictionaryPropertyDescriptor>
                        {
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = "ID",
                                Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_ID"),
                                Type = PropertyTypes.Scalar,
                                ColumnName = "ID",
                                DefaultValue = string.Empty,
                                Comments = "Attachment type ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false,
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 56,
                                Name = "Name",
                                Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_Name"),
                                Type = PropertyTypes.String,
                                ColumnName = "NAME",
                                DefaultValue = string.Empty,
                                Comments = "Attachment type name.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = true,
                            },
                        };
                        descriptor.LookupProperties = new System.Collections.Generic.List<LookupPropertyDescriptor>
                        {
                            new LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = "ID",
                                Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_Lookup__ID"),
                                Comments = null,
                            },
                            new LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = "Name",
                                Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_Lookup__Name"),
                                Comments = null,
                            },
                        };

                        return descriptor;
                    }

                case 56:
                    {
                        // Built as a standalone property descriptor with the same values as the
                        // Name entry in the class descriptor's Properties list.
                        DictionaryPropertyDescriptor descriptor = new DictionaryPropertyDescriptor();
                        descriptor.ID = 56;
                        descriptor.Name = "Name";
                        descriptor.Caption = ResourceHelper.GetString(typeof(AttachmentType).Assembly, "Ultima.Metadata.Classes.Resources", "AttachmentType_Name");
                        descriptor.Type = PropertyTypes.String;
                        descriptor.ColumnName = "NAME";
                        descriptor.DefaultValue = string.Empty;
                        descriptor.Comments = "Attachment type name.";
                        descriptor.StringSize = 0;
                        descriptor.IsRequired = true;
                        descriptor.IsTranslatable = true;

                        return descriptor;
                    }

                default:
                    // Unknown ids give null rather than an exception, so callers must check the
                    // result.
                    return null;
            }
        }

        #endregion Metadata

        /// <summary>
        /// Returns a String representation of the instance.
        /// </summary>
        public override string ToString()
        {
            try
            {
                // Fills the "{ID}, {Name}" template from this instance's properties. For example,
                // ID 3 and Name "Scan" are expected to give "3, Scan".
                return AttachmentType.ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException e)
            {
                // Only a FormatException is caught: it is traced and turned into a readable
                // message so that ToString does not throw; other exception types still propagate.
                System.Diagnostics.Trace.WriteLine(e.ToString());
                return "AttachmentType.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }

        #region IUltimateObject

        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is built once with the getter and setter below as its callbacks, and
                // the same instance is returned on later reads.
                return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
            }
        }

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // This type declares no link tables, so any name passed here is out of range and
            // throws.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            // Every name is rejected, so a read through the LinkTables store that reaches this
            // callback always throws ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // The same lazy pattern as LinkTables: it is built on first read with the
                // dictionary-table callbacks and then reused.
                return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
            }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // No dictionary lists exist on this type, so every assignment that reaches this
            // callback throws.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            // Every lookup that reaches this callback throws, because this record declares no
            // dictionary tables under any name.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        #endregion IUltimateObject
    }
}
