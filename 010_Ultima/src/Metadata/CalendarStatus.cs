/*
 * Represents one calendar status record (an ID, a name and an integer color) mapped to the
 * KERNEL.VCALENDAR_STATUSES view and described to the wider metadata system. Each property value
 * lives in its own EditableValue wrapper, and the typed setters, edit methods, change tracking,
 * equality, hashing and custom serialization all work by forwarding to those three wrappers in the
 * same ID, Name, Color order. Setters raise PropertyChanging and PropertyChanged only when the
 * wrapper reports a different value, while AcceptChanges and RejectChanges raise a single
 * notification for all properties. A string-keyed indexer gives dynamic access by property name.
 * Static descriptor members build the class metadata that is exported for composition under the
 * "AllDescriptors" and "DescriptorLocator" contracts.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Calendar statuses.
    /// </summary>
    [Serializable]
    [Table(Name = "KERNEL.VCALENDAR_STATUSES")]
    [LocalizedDisplayName(typeof(CalendarStatus), "Ultima.Metadata.Classes.Resources", "CalendarStatus")]
    public class CalendarStatus : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<CalendarStatus>
    {
        #region Properties
        /// <summary>
        /// Status id.
        /// </summary>
        [Browsable(true)]
        [Column(Name = IDPropertyName, CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(CalendarStatus), "Ultima.Metadata.Classes.Resources", "CalendarStatus_ID")]
        
        
        
        
        public long ID
        {
            get
            {
                // The value is read from the wrapper, so it reflects any edit in progress and not
                // only the last accepted value.
                return this.idValue.Value;
            }
            set
            {
                // The events fire only when the wrapper reports a difference, so assigning the
                // current ID again raises no PropertyChanging or PropertyChanged notification.
                if (this.idValue.NotEqualsTo(value))
                {
                    // Changing is raised before the write and Changed after it, so listeners see
                    // the old value in the first event and the new value in the second.
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Status name.
        /// </summary>
        [Browsable(true)]
        [Column(Name = "NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(CalendarStatus), "Ultima.Metadata.Classes.Resources", "CalendarStatus_Name")]
        
        
        
        
        public string Name
        {
            get
            {
                return this.nameValue.Value;
            }
            set
            {
                // The same guard as the ID setter applies here: notifications are raised only when
                // NotEqualsTo reports a difference from the stored name.
                if (this.nameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    this.OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Status color.
        /// </summary>
        [Browsable(true)]
        [Column(Name = "COLOR", CanBeNull = false)]
        [LocalizedDisplayName(typeof(CalendarStatus), "Ultima.Metadata.Classes.Resources", "CalendarStatus_Color")]
        
        
        
        
        public int Color
        {
            get
            {
                return this.colorValue.Value;
            }
            set
            {
                // The color is stored as a plain int; a listener receives the shared color event
                // args, which carry only the property name and not the old or new value.
                if (this.colorValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(colorPropertyChangingArgs);
                    this.colorValue.Value = value;
                    this.OnPropertyChanged(colorPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Status id changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged
        {
            get
            {
                // This reflects only the ID wrapper's own flag; IsChanged combines it with the
                // flags of the other two properties.
                return this.idValue.IsChanged;
            }
        }	
        
        /// <summary>
        /// Status name changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsNameChanged
        {
            get
            {
                return this.nameValue.IsChanged;
            }
        }	
        
        /// <summary>
        /// Status color changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsColorChanged
        {
            get
            {
                return this.colorValue.IsChanged;
            }
        }	
        #endregion

        #region Lifecycle
        /// <summary>
        /// Every wrapper is created here, so the other members can use idValue, nameValue and
        /// colorValue without null checks on a default-constructed instance.
        /// </summary>
        public CalendarStatus()
        {
            this.idValue = new EditableValue<long>();
            this.nameValue = new EditableValue<string>();
            this.colorValue = new EditableValue<int>();
        }

        /// <summary>
        /// The constructor chains to this() first, so a null argument still yields a usable default
        /// instance instead of throwing.
        /// </summary>
        public CalendarStatus(CalendarStatus other)
            : this()
        {
            if (other != null)
            {
                // The fresh wrappers from this() are replaced with copies built from the other
                // instance's wrappers. The saved and initialized flags are not copied and stay
                // false.
                this.idValue = new EditableValue<long>(other.idValue);
                this.nameValue = new EditableValue<string>(other.nameValue);
                this.colorValue = new EditableValue<int>(other.colorValue);
            }
        }

        #region Serializable Pattern
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected CalendarStatus(SerializationInfo info, StreamingContext context)
        {
            // These keys and the per-field context indexes must match GetObjectData exactly, or
            // the values would be read back into the wrong fields or fail to be found.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // The index placed in the context's Additional slot (0 for ID, 1 for Name, 2 for
            // Color) is the only thing telling the three wrappers apart while they read from one
            // SerializationInfo.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.colorValue = new EditableValue<int>(info, new StreamingContext(context.State, 2));
        }

        /// <summary>
        /// The class implements ISerializable, so the formatter calls this method and the
        /// [NonSerialized] marks on the fields do not decide what is stored. This method writes the
        /// two flags under "S" and "I", then lets each wrapper add its own entries.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            // The order and the indexes 0, 1 and 2 mirror the deserialization constructor; adding
            // a property means adding it to both methods with a new, unused index.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.colorValue.GetObjectData(info, new StreamingContext(context.State, 2));
        }
        #endregion

        #region ICloneable
        object ICloneable.Clone()
        {
            // The clone is built by the copy constructor, so it gets new wrapper objects built
            // from this instance's wrappers and starts with saved and initialized both false.
            return new CalendarStatus(this);
        }
        #endregion

        #region IRevertibleChangeTracking
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // If nothing has changed, no events are raised, so calling this on an unchanged record
            // does nothing at all.
            if (this.IsChanged)
            {
                // Passing args with a null property name signals that all properties may have
                // changed, because several values can be restored at once.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.nameValue.RejectChanges();
                this.colorValue.RejectChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        #endregion

        #region IChangeTracking
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // This has the same guard and the same all-properties notification as RejectChanges,
            // but each wrapper keeps its current value instead of restoring the earlier one.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.nameValue.AcceptChanges();
                this.colorValue.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // The non-short-circuit | evaluates all three flags; the result is true when at
                // least one property has changed.
                return this.idValue.IsChanged |
                       this.nameValue.IsChanged |
                       this.colorValue.IsChanged;
            }
        }
        #endregion

        #region IEditableObject
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // The three wrappers are forwarded in ID, Name, Color order. None of the three edit
            // methods raises property notifications, unlike AcceptChanges and RejectChanges.
            this.idValue.BeginEdit();
            this.nameValue.BeginEdit();
            this.colorValue.BeginEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // A cancelled edit raises no PropertyChanged, so bound listeners are not told when
            // values revert through this path.
            this.idValue.CancelEdit();
            this.nameValue.CancelEdit();
            this.colorValue.CancelEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            this.idValue.EndEdit();
            this.nameValue.EndEdit();
            this.colorValue.EndEdit();
        }
        #endregion

        #region Notify Property Changed Pattern
        /// <summary>
        /// These args objects are static and shared by every instance, so each setter call reuses
        /// one object instead of building a new one.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(IDPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(IDPropertyName);
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(NamePropertyName);
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(NamePropertyName);
        private static PropertyChangingEventArgs colorPropertyChangingArgs = new PropertyChangingEventArgs(ColorPropertyName);
        private static PropertyChangedEventArgs colorPropertyChangedArgs = new PropertyChangedEventArgs(ColorPropertyName);
        /// <summary>
        /// A null property name tells listeners that all properties are affected; only
        /// AcceptChanges and RejectChanges use these two args.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // No handler is invoked when nothing has subscribed to the event.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }
        public event PropertyChangingEventHandler PropertyChanging;
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // This mirrors OnPropertyChanged, using the PropertyChanging event instead.
            if (this.PropertyChanging != null)
            {
                PropertyChanging(this, args);
            }
        }
        #endregion
        #endregion

        #region IBusinessObject
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            get
            {
                // This is a plain flag with no notification and no effect on IsChanged. It is
                // stored with the object under the "S" key when serialized.
                return this.saved;
            }
            set
            {
                this.saved = value;
            }
        }
        #endregion

        #region IEntity
        /// <summary>
        /// IEntity.Initialized.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            get
            {
                // The interface is implemented explicitly, so this flag is reachable only through
                // an IEntity reference; it is serialized under the "I" key.
                return this.initialized;
            }
            set
            {
                this.initialized = value;
            }
        }
        #endregion

        #region Dynamic Properties
        /// <summary>
        /// Convenience indexer to access properties dynamically.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The property value.</returns>
        public object this[string propertyName]
        {
            get
            {
                // An unknown name throws ArgumentOutOfRangeException from GetPropertyValue instead
                // of returning null.
                return this.GetPropertyValue(propertyName);
            }
            set
            {
                // Unlike the typed properties, this path writes directly to the wrapper through
                // SetPropertyValue, without the NotEqualsTo check and without PropertyChanging or
                // PropertyChanged events.
                this.SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Checks whether provided property was changed since last save.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns><b>True</b> if the property was changed.</returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // Names are matched exactly and case-sensitively against the constants, so "name" or
            // "NAME" falls to the default and throws.
            switch (propertyName)
            {
                case IDPropertyName:
                    return this.IsIDChanged;
                case NamePropertyName:
                    return this.IsNameChanged;
                case ColorPropertyName:
                    return this.IsColorChanged;
                default:
                    throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }

        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case IDPropertyName:
                    // Value-type results come back boxed, so ID is returned as a boxed long and
                    // Color as a boxed int.
                    return this.idValue.Value;
                case NamePropertyName:
                    return this.nameValue.Value;
                case ColorPropertyName:
                    return this.colorValue.Value;
                default:
                    throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Each cast requires the exact runtime type. For example, a boxed int passed for "ID"
        /// throws InvalidCastException, because unboxing to long needs a boxed long, and a null for
        /// "ID" or "Color" throws NullReferenceException.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case IDPropertyName:
                    this.idValue.Value = (long)value;
                    return;
                case NamePropertyName:
                    // A null passes this cast, so the name can be set to null through the indexer.
                    this.nameValue.Value = (string)value;
                    return;
                case ColorPropertyName:
                    this.colorValue.Value = (int)value;
                    return;
                default:
                    throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Provides string representation of this object by replacing each property name in <see cref="ValueDisplayFormat"/> with its value.
        /// </summary>
        /// <returns>String representation of this object.</returns>
        public override string ToString()
        {
            try
            {
                // FormatWith fills each {Property} placeholder from this object. With the format
                // "{Name}" and a Name of "Open", the result is "Open".
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                Trace.WriteLine(ex.ToString());
                return "CalendarStatus.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        #endregion

        #region Link and Dictionary Collections
        /// <summary>
        /// The store is created on first access and then reused. Its getter and setter delegates
        /// route to the two methods below.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                return this.linkTableStore ??
                       (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
            }
        }

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // Every name throws, so the store accepts no assignments.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

		private ILinkTable GetLinkTable(string linkTableName)
        {
            // The switch has no cases, so any name, including null, falls to the default and
            // throws.
            switch (linkTableName)
            {
                default:
		            throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // This has the same lazy creation as LinkTables, backed by the dictionary-table
                // getter and setter below.
                return this.dictionaryTableStore ??
                       (this.dictionaryTableStore =
                        new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
            }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // Every dictionary table name is rejected, in the same way as SetLinkTable.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            // With only a default branch, every lookup throws ArgumentOutOfRangeException.
            switch (dictionaryTableName)
            {
                default:
		            throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        #endregion

        #region Standard
        /// <summary>
        /// Two records are equal only when all three wrappers compare equal; the check stops at the
        /// first property that differs.
        /// </summary>
        public bool Equals(CalendarStatus other)
        {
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

            if (!other.colorValue.Equals(this.colorValue))
            {
                return false;
            }
            return true;
        }

        public override bool Equals(object other)
        {
            // The as cast turns a null or an object of any other type into null, which the typed
            // overload answers with false.
            return this.Equals(other as CalendarStatus);
        }

        public override int GetHashCode()
        {
            // The seed is XORed with the hash of each wrapper, so the hash is built from the same
            // three wrappers that Equals compares.
            return 19088743
                   ^ this.idValue.GetHashCode()
                   ^ this.nameValue.GetHashCode()
                   ^ this.colorValue.GetHashCode();
        }

        #region Class Metadata
        /// <summary>
        /// Returns the class descriptor for the run-time type.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            // This returns the static descriptor, which builds a new descriptor object on every
            // access.
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Returns the class descriptor of this type.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
			get
			{
				// A new descriptor is built, with captions loaded again from resources, on every
				// call. The attribute maps the class to the view named here as MapObjectName,
				// while TableName names a different table. GetDescriptorByID repeats this same
				// descriptor, so any change here must be made there as well.
				return new DictionaryDescriptor
                {
                    ID = 107,
                    Name = "CalendarStatus",
                    Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus"),
                    Type = typeof(CalendarStatus),
                    ImplementedInterfaces = new List<string>( new string[] { "IDictionaryRecord" }) ,
                    TableName = "KERNEL.CALENDAR_STATUSES",
                    MapObjectName = "KERNEL.VCALENDAR_STATUSES",
                    SequenceName = "KERNEL.CALENDAR_STATUSES_SEQ",
                    Comments = "Calendar statuses.",
                    Guid = new Guid("9ce48145-0480-6fee-47ae-1f8e1e98050c"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = true,
                    IsKernel = true,
                    TransparentTranslation = true,
                    NotificationEnabled = false,
                    DefaultSearchProperty = NamePropertyName,
                    ParentProperty = string.Empty,
                    LookupProperties = new List<LookupPropertyDescriptor>()
                    {
                        new LookupPropertyDescriptor()
                        {
                            // Each of the two lookup entries, for ID and Name, has ID 0; their
                            // captions come from the "_Lookup__" resource keys, not the property
                            // captions.
                            ID = 0,
                            Name = IDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Lookup__ID"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = NamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Lookup__Name"),
                            Comments = null,
                        },
                    },
                    FilterProperties = new List<string>() { IDPropertyName, NamePropertyName, ColorPropertyName },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<DictionaryPropertyDescriptor> 
                    {
                                new DictionaryPropertyDescriptor()
                                {
                                    // ID is declared here with type Integer and a column named by
                                    // the same constant as the property; the Name descriptor below
                                    // carries ID 0x0B, the value GetDescriptorByID answers for
                                    // that property.
                                    ID = 0,
                                    Name = IDPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_ID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = IDPropertyName,
                                    DefaultValue = string.Empty,
                                    Comments = "Status id.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0x0B,
                                    Name = NamePropertyName,
                                    Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Name"),
                                    Type = PropertyTypes.String,
                                    ColumnName = "NAME",
                                    DefaultValue = string.Empty,
                                    Comments = "Status name.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = true,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = ColorPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Color"),
                                    Type = PropertyTypes.Decimal,
                                    ColumnName = "COLOR",
                                    DefaultValue = string.Empty,
                                    Comments = "Status color.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                    }
                };
            }
        }

        /// <summary>
        /// The method is private but exported under the "DescriptorLocator" contract, so callers
        /// reach it through composition and not by direct calls. Any ID it does not recognise
        /// returns null.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
		        // 0x6B is 107, the ID in the class descriptor, so this branch returns a fresh copy
		        // of the same descriptor that StaticClassDescriptor builds.
		        case 0x6B:
                    // referenced metaclass
                    return
						new DictionaryDescriptor
                        {
                            ID = 107,
                            Name = "CalendarStatus",
                            Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus"),
                            Type = typeof(CalendarStatus),
                            ImplementedInterfaces = new List<string>( new string[] { "IDictionaryRecord" }) ,
                            TableName = "KERNEL.CALENDAR_STATUSES",
                            MapObjectName = "KERNEL.VCALENDAR_STATUSES",
                            SequenceName = "KERNEL.CALENDAR_STATUSES_SEQ",
                            Comments = "Calendar statuses.",
                            Guid = new Guid("9ce48145-0480-6fee-47ae-1f8e1e98050c"),
                            DisplayFormat = ValueDisplayFormat,
                            IsCached = false,
                            IsSmall = true,
                            IsKernel = true,
                            TransparentTranslation = true,
                            NotificationEnabled = false,
                            DefaultSearchProperty = NamePropertyName,
                            ParentProperty = string.Empty,
                            LookupProperties = new List<LookupPropertyDescriptor>()
                            {
                                new LookupPropertyDescriptor()
                                {
                                    // These lookup entries repeat the ones in
                                    // StaticClassDescriptor and must be kept in step with them.
                                    ID = 0,
                                    Name = IDPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Lookup__ID"),
                                    Comments = null,
                                },
                                new LookupPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = NamePropertyName,
                                    Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Lookup__Name"),
                                    Comments = null,
                                },
                            },
                            FilterProperties = new List<string>() { IDPropertyName, NamePropertyName, ColorPropertyName },
                            IconName = null,
                            LargeIconName = null,
                            Icon = null,
                            LargeIcon = null,
                            Properties = new List<DictionaryPropertyDescriptor> 
                            {
                                        new DictionaryPropertyDescriptor()
                                        {
                                            // This property list is a second copy of the one in
                                            // StaticClassDescriptor; editing a column, type or
                                            // flag in one copy without the other makes the two
                                            // lookups disagree.
                                            ID = 0,
                                            Name = IDPropertyName,
                                            Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_ID"),
                                            Type = PropertyTypes.Integer,
                                            ColumnName = IDPropertyName,
                                            DefaultValue = string.Empty,
                                            Comments = "Status id.",
                                            StringSize = 0,
                                            IsRequired = true,
                                            IsTranslatable = false,
                                        },
                                        new DictionaryPropertyDescriptor()
                                        {
                                            ID = 0x0B,
                                            Name = NamePropertyName,
                                            Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Name"),
                                            Type = PropertyTypes.String,
                                            ColumnName = "NAME",
                                            DefaultValue = string.Empty,
                                            Comments = "Status name.",
                                            StringSize = 0,
                                            IsRequired = true,
                                            IsTranslatable = true,
                                        },
                                        new DictionaryPropertyDescriptor()
                                        {
                                            ID = 0,
                                            Name = ColorPropertyName,
                                            Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Color"),
                                            Type = PropertyTypes.Decimal,
                                            ColumnName = "COLOR",
                                            DefaultValue = string.Empty,
                                            Comments = "Status color.",
                                            StringSize = 0,
                                            IsRequired = true,
                                            IsTranslatable = false,
                                        },
                            }
                       };

                // 0x0B is 11, the ID given to the Name property, so this branch returns a
                // standalone descriptor for the name property alone.
                case 0x0B:
					// referenced property
					return
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0x0B,
                            Name = NamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(CalendarStatus).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarStatus_Name"),
                            Type = PropertyTypes.String,
                            ColumnName = "NAME",
                            DefaultValue = string.Empty,
                            Comments = "Status name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = true,
                        };
            }

            // Every ID other than the two handled above ends up here.
            return null;
        }
        #endregion

        /// <summary>
        /// These constants serve as switch labels, event args names, descriptor names and, for ID,
        /// the column name in the mapping attribute, so renaming one changes all of these at once.
        /// </summary>
        const string IDPropertyName = "ID";
        const string NamePropertyName = "Name";
        const string ColorPropertyName = "Color";
        #region ValueDisplayFormat
        /// <summary>
        /// This format drives both ToString and the descriptor's DisplayFormat. Because it is a
        /// public const, other assemblies copy its value when they are compiled.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";
        #endregion

        #region Generated private variables
        /// <summary>
        /// The wrappers are written and read only through the ISerializable members, so this
        /// attribute does not affect what gets stored.
        /// </summary>
        [NonSerialized]
        private EditableValue<long> idValue;
        [NonSerialized]
        private EditableValue<string> nameValue;
        [NonSerialized]
        private EditableValue<int> colorValue;
        [NonSerialized]
        private bool saved;

        // IEntity
        [NonSerialized]
        private bool initialized;
        #endregion

        #region Generated Link variables
        /// <summary>
        /// This is created lazily by the LinkTables getter and is null until then; it is not
        /// serialized, so it is rebuilt after deserialization.
        /// </summary>
        [NonSerialized]
        private KeyValueStore<string, ILinkTable> linkTableStore;
        #endregion

        #region Generated Dictionary variables
        /// <summary>
        /// This is created lazily by the DictionaryLists getter and is rebuilt on first access
        /// after deserialization.
        /// </summary>
        [NonSerialized]
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        #endregion

        #endregion
    }
}
