//-------------------------------------
// File: GeneratedSource.cs
// Auto-generated code
// Do not modify this file!
//-------------------------------------
namespace Ultima.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Ultima.ClassDescriptors;
    using Ultima.EditableObjects;
    using Ultima.Localization;
    using Ultima.Metadata;
    
    /// <summary>
    /// Represents a(n) GeneratedSource.
    /// </summary>
    [
    Serializable,
    Table(Name = "KERNEL.VGENERATED_SOURCES"),
    LocalizedDisplayName(typeof(GeneratedSource), "Ultima.Metadata.Classes.Resources", "GeneratedSource")
    ]
    public class GeneratedSource : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<GeneratedSource>
    {
        /// <summary>
        /// Default format for ToString.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}";
        
        // The name of the property that corresponds to the ID property in code.
        private const string idPropertyName = "ID";
        
        // The value of the ID property.
        private EditableValue<long> idValue;
        
        // Fast access for the PropertyChanging event args of the ID property.
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        
        // Fast access for the PropertyChanged event hargs of the ID property.
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        
        #region public long ID Property
        /// <summary>
        /// ID
        /// </summary>
        [
        Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true),
        Browsable(true),
        LocalizedDisplayName(typeof(GeneratedSource), "Ultima.Metadata.Classes.Resources", "GeneratedSource_ID")
        ]
        public long ID
        {
            get
            {
                return this.idValue.Value;
            }
            set
            {
                // Events fire only when EditableValue.NotEqualsTo reports a difference, so
                // assigning the current value raises nothing. PropertyChanging is raised before
                // the store and PropertyChanged after, so a PropertyChanging handler still reads
                // the old value through the getter.
                if (this.idValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        #endregion
        
        // The name of the property that corresponds to the Source property in code.
        private const string sourcePropertyName = "Source";
        
        // The value of the Source property.
        private EditableValue<string> sourceValue;
        
        // Fast access for the PropertyChanging event args of the Source property.
        private static PropertyChangingEventArgs sourcePropertyChangingArgs = new PropertyChangingEventArgs(sourcePropertyName);
        
        // Fast access for the PropertyChanged event hargs of the Source property.
        private static PropertyChangedEventArgs sourcePropertyChangedArgs = new PropertyChangedEventArgs(sourcePropertyName);
        
        #region public string Source Property
        /// <summary>
        /// SOURCE
        /// </summary>
        [
        Column(Name = "SOURCE", CanBeNull = false),
        Browsable(true),
        LocalizedDisplayName(typeof(GeneratedSource), "Ultima.Metadata.Classes.Resources", "GeneratedSource_Source")
        ]
        public string Source
        {
            get
            {
                return this.sourceValue.Value;
            }
            set
            {
                // Same compare, notify, store, notify order as ID.
                if (this.sourceValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(sourcePropertyChangingArgs);
                    this.sourceValue.Value = value;
                    this.OnPropertyChanged(sourcePropertyChangedArgs);
                }
            }
        }
        #endregion
        
        // The name of the property that corresponds to the NeutralResource property in code.
        private const string neutralResourcePropertyName = "NeutralResource";
        
        // The value of the NeutralResource property.
        private EditableValue<string> neutralResourceValue;
        
        // Fast access for the PropertyChanging event args of the NeutralResource property.
        private static PropertyChangingEventArgs neutralResourcePropertyChangingArgs = new PropertyChangingEventArgs(neutralResourcePropertyName);
        
        // Fast access for the PropertyChanged event hargs of the NeutralResource property.
        private static PropertyChangedEventArgs neutralResourcePropertyChangedArgs = new PropertyChangedEventArgs(neutralResourcePropertyName);
        
        #region public string NeutralResource Property
        /// <summary>
        /// NEUTRAL_RESOURCE
        /// </summary>
        [
        Column(Name = "NEUTRAL_RESOURCE", CanBeNull = false),
        Browsable(true),
        LocalizedDisplayName(typeof(GeneratedSource), "Ultima.Metadata.Classes.Resources", "GeneratedSource_NeutralResource")
        ]
        public string NeutralResource
        {
            get
            {
                return this.neutralResourceValue.Value;
            }
            set
            {
                // Same compare, notify, store, notify order as ID.
                if (this.neutralResourceValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(neutralResourcePropertyChangingArgs);
                    this.neutralResourceValue.Value = value;
                    this.OnPropertyChanged(neutralResourcePropertyChangedArgs);
                }
            }
        }
        #endregion
        /// <summary>
        /// Value indicating whether the ID property has been changed since it was last accepted.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false)
        ]
        public bool IsIDChanged
        {
            get
            {
                return this.idValue.IsChanged;
            }
        }
        /// <summary>
        /// Value indicating whether the Source property has been changed since it was last accepted.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false)
        ]
        public bool IsSourceChanged
        {
            get
            {
                return this.sourceValue.IsChanged;
            }
        }
        /// <summary>
        /// Value indicating whether the NeutralResource property has been changed since it was last accepted.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false)
        ]
        public bool IsNeutralResourceChanged
        {
            get
            {
                return this.neutralResourceValue.IsChanged;
            }
        }
        /// <summary>
        /// Creates an instance of GeneratedSource.
        /// </summary>
        public GeneratedSource()
        {
            // Every member uses these three wrappers without a null check, so they must exist
            // before anything else runs. The copy and deserializing constructors chain here first
            // and then replace them.
            this.idValue = new Ultima.EditableObjects.EditableValue<long>();
            this.sourceValue = new Ultima.EditableObjects.EditableValue<string>();
            this.neutralResourceValue = new Ultima.EditableObjects.EditableValue<string>();
        }
        /// <summary>
        /// Creates an instance of GeneratedSource using another such object as a prototype.
        /// </summary>
        /// <param name="other">The prototypical object.</param>
        public GeneratedSource(GeneratedSource other)
            : this()
        {
            // Since we can't be guaranteed that our private members are the same type as another instance's,
            // we must use the constructors. The getters and setters are a waste of time here since the values
            // are coming from another instance - just copy them over.
            if (other != null)
            {
                // Only the three values are copied. Saved, Initialized, the link stores and event
                // subscribers are not, so a copy always starts with both flags false. With a null
                // prototype the empty values created by this() remain.
                this.idValue = new EditableValue<long>(other.idValue);
                this.sourceValue = new EditableValue<string>(other.sourceValue);
                this.neutralResourceValue = new EditableValue<string>(other.neutralResourceValue);
            }
        }
        #region Serialization
        /// <summary>
        /// Deserializes an instance of GeneratedSource.
        /// </summary>
        /// <param name="info">The serialization object into which we serialize our values.</param>
        /// <param name="context">The context under which the serialization took place.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected GeneratedSource(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Restores the Saved and IEntity.Initialized flags, which sit outside change tracking
            // and so are serialized on their own.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // Indices 0, 1 and 2 pair each field with the one written under the same index in
            // GetObjectData; reordering or renumbering either side mixes up the values. The
            // link-table and dictionary-list stores are not serialized and are created again on
            // first use.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.sourceValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.neutralResourceValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
        }
        /// <summary>
        /// Serializes an instance of GeneratedSource.
        /// </summary>
        /// <param name="info">The serialization object into which we serialize our values.</param>
        /// <param name="context">The context under which the serialization takes place.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            // Each field writes into the same SerializationInfo under a StreamingContext whose
            // extra state is its own index, 0, 1 or 2. The deserializing constructor must use the
            // same index for each field and the same keys "S" and "I", or a stream written here
            // cannot be read back.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.sourceValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.neutralResourceValue.GetObjectData(info, new StreamingContext(context.State, 2));
        }
        #endregion
        /// <summary>
        /// Clones this object using the copy constructor.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        object ICloneable.Clone()
        {
            // The clone has the copy constructor's limits: its Saved and Initialized flags are
            // false whatever this instance holds, and no event handlers are carried over.
            return new GeneratedSource(this);
        }
        /// <summary>
        /// Reverts changes to this instance since the last call to AcceptChanges.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Only do this if necessary since it might fire events.
            if (this.IsChanged)
            {
                // A null property name is the INotifyPropertyChanged convention for "all
                // properties", so one notification pair covers the three reverts. The IsChanged
                // guard keeps a record with no pending changes from raising any event.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.sourceValue.RejectChanges();
                this.neutralResourceValue.RejectChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        /// <summary>
        /// Accepts changes to this instance since the last call to AcceptChanges.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Only do this if necessary since it might fire events.
            if (this.IsChanged)
            {
                // Same all-properties notification pair as in RejectChanges, and likewise nothing
                // is raised when no field has changed.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.sourceValue.AcceptChanges();
                this.neutralResourceValue.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        /// <summary>
        /// Gets a value indicating whether any value in this instance has been changed since the last call to AcceptChanges.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false)
        ]
        public bool IsChanged
        {
            get
            {
                // Any single tracked field counts. Saved and Initialized are not part of this.
                return this.idValue.IsChanged
                || this.sourceValue.IsChanged
                || this.neutralResourceValue.IsChanged;
            }
        }
        /// <summary>
        /// Stores the current value of each property in progress, in case the edit is canceled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // BeginEdit, CancelEdit and EndEdit only forward to each field and raise no property
            // events here, so listeners are not told when CancelEdit restores earlier values.
            this.idValue.BeginEdit();
            this.sourceValue.BeginEdit();
            this.neutralResourceValue.BeginEdit();
        }
        /// <summary>
        /// Discards changes since the last <see cref="BeginEdit"/> call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            this.idValue.CancelEdit();
            this.sourceValue.CancelEdit();
            this.neutralResourceValue.CancelEdit();
        }
        /// <summary>
        /// Completes the edit process.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            this.idValue.EndEdit();
            this.sourceValue.EndEdit();
            this.neutralResourceValue.EndEdit();
        }
        /// <summary>
        /// Raised when a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event-args objects are read-only once created, so one static instance can serve
        /// every record.
        /// </summary>
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local means a handler removed on another thread after the
            // null check cannot cause a NullReferenceException at the call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            {    
                if (handler != null)
                {
                    handler(this, args);
                }
            }
        }
        /// <summary>
        /// Raised before a property value is changed.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            PropertyChangingEventHandler handler = this.PropertyChanging;
            {    
                if (handler != null)
                {
                    handler(this, args);
                }
            }
        }
        /// <summary>
        /// A plain flag changed only through Saved. It is not part of IsChanged, is not reset by
        /// AcceptChanges or RejectChanges, and raises no events.
        /// </summary>
        private bool saved;
        /// <summary>
        /// Gets/sets a flag indicating whether this object has been saved to persistent storage (initialized).
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false)
        ]
        public bool Saved
        {
            get
            {
                return this.saved;
            }
            set
            {
                this.saved = value;
            }
        }
        private bool initialized;
        /// <summary>
        /// Gets/sets a flag indicating whether this object has all required properties initialized.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false)
        ]
        bool IEntity.Initialized
        {
            get
            {
                return this.initialized;
            }
            set
            {
                this.initialized = value;
            }
        }
        /// <summary>
        /// Gets/sets the value of the specified property.
        /// </summary>
        /// <param name="propertyName">Name of the property being accessed.</param>
        /// <returns>The property value.</returns>
        public object this[string propertyName]
        {
            get
            {
                // Goes through GetPropertyValue and SetPropertyValue, so setting a value by name
                // raises no change notification. An ID read this way comes back as a boxed long.
                return this.GetPropertyValue(propertyName);
            }
            set
            {
                this.SetPropertyValue(propertyName, value);
            }
        }
        /// <summary>
        /// Gets a value indicating whether the specified property has been changed since the last call to <see cref="AcceptChanges"/>.
        /// </summary>
        /// <param name="propertyName">Name of the property being accessed.</param>
        /// <returns>Whether the property has been changed.</returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // Names are matched case-sensitively against the property-name constants. An unknown
            // name, including null, throws ArgumentOutOfRangeException.
            switch (propertyName)
            {
            case idPropertyName:
                return this.IsIDChanged;
            case sourcePropertyName:
                return this.IsSourceChanged;
            case neutralResourcePropertyName:
                return this.IsNeutralResourceChanged;
            default:
                throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
            case idPropertyName:
                return this.idValue.Value;
            case sourcePropertyName:
                return this.sourceValue.Value;
            case neutralResourcePropertyName:
                return this.neutralResourceValue.Value;
            default:
                throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        /// <summary>
        /// Writes the backing values directly, so unlike the property setters it raises no
        /// PropertyChanging or PropertyChanged events and does not compare with the current value
        /// first. The casts follow C# unboxing rules: a null for "ID" throws
        /// NullReferenceException, and a boxed int such as 5 throws InvalidCastException because it
        /// is not a boxed long. The two string properties accept null, and any other type throws
        /// InvalidCastException.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
            case idPropertyName:
                this.idValue.Value = (long)value;
                break;
            case sourcePropertyName:
                this.sourceValue.Value = (string)value;
                break;
            case neutralResourcePropertyName:
                this.neutralResourceValue.Value = (string)value;
                break;
            default:
                throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        /// <summary>
        /// Determines whether this instance equals another object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>Indicates whether this instance equals another object.</returns>
        public override bool Equals(object other)
        {
            return this.Equals(other as GeneratedSource);
        }
        /// <summary>
        /// Determines whether this instance equals another instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>Indicates whether this instance equals another instance.</returns>
        public bool Equals(GeneratedSource other)
        {
            // Equals(object) casts with "as", so an object of any other type arrives here as null
            // and yields false.
            if (other == null)
            {
                return false;
            }
            // Compares the EditableValue wrappers rather than their Value properties, so equality
            // follows whatever EditableValue.Equals compares. All three fields must match.
            if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }
            if (!other.sourceValue.Equals(this.sourceValue))
            {
                return false;
            }
            if (!other.neutralResourceValue.Equals(this.neutralResourceValue))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gets a hash code for the in-memory values of this instance.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // XOR ignores order. If Source and NeutralResource were swapped the hash would not
            // change, and if their wrappers hashed equally they would cancel, leaving 19088743 ^
            // idValue's hash. Because the hash follows the current values, an instance must not be
            // edited while it is a key in a hashed collection.
            int hash = 19088743;
            hash = hash ^ this.idValue.GetHashCode();
            hash = hash ^ this.sourceValue.GetHashCode();
            hash = hash ^ this.neutralResourceValue.GetHashCode();
            return hash;
        }
        /// <summary>
        /// Gets the descriptor that describes the metadata for this class.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false)
        ]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                return StaticClassDescriptor;
            }
        }
        /// <summary>
        /// Gets the static class descriptor for this class type.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Export("AllDescriptors")
        ]
        public static IClassDescriptor StaticClassDescriptor
        {
            // A new descriptor, with new lists and freshly looked-up captions, is built on every
            // read, so callers never share an instance and changes to one result do not reach the
            // next. TableName and MapObjectName differ on purpose: the Table attribute on the
            // class maps LINQ to SQL onto the map object KERNEL.VGENERATED_SOURCES, while
            // TableName names the base table.
            get
            {
                ////////////////////////
                // Dictionary descriptors
                ////////////////////////
                DictionaryDescriptor result =
                    new DictionaryDescriptor
                    {
                        ID = 139,
                        Name = "GeneratedSource",
                        Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource"),
                        Type = typeof(GeneratedSource),
                        ImplementedInterfaces = 
                            new System.Collections.Generic.List<string> 
                            {
                                "IDictionaryRecord"
                            },
                        TableName = "KERNEL.GENERATED_SOURCES",
                        MapObjectName = "KERNEL.VGENERATED_SOURCES",
                        SequenceName = "KERNEL.GENERATED_SOURCES_SEQ",
                        Comments = @"Metadata culture-neutral sources.",
                        Guid = new Guid("599748cc-4036-eab4-26bf-229386e1dfc4"),
                        DisplayFormat = ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = false,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = false,
                        DefaultSearchProperty = null,
                        ParentProperty = @"",
                        FilterProperties = 
                            new System.Collections.Generic.List<string> 
                            {
                                "ID",
                                "Source"
                            },
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null
                    };
                // Name and ColumnName repeat the code property names and the Column attribute
                // names. Renaming a property or column means updating them here and in
                // GetDescriptorByID.
                result.Properties = new List<DictionaryPropertyDescriptor>
                {
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource_ID"),
                        Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                        ColumnName = "ID",
                        DefaultValue = @"",
                        Comments = @"Object identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "Source",
                        Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource_Source"),
                        Type = Ultima.ClassDescriptors.PropertyTypes.String,
                        ColumnName = "SOURCE",
                        DefaultValue = @"",
                        Comments = @"Generated source.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "NeutralResource",
                        Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource_NeutralResource"),
                        Type = Ultima.ClassDescriptors.PropertyTypes.Text,
                        ColumnName = "NEUTRAL_RESOURCE",
                        DefaultValue = @"",
                        Comments = @"Generated culture-neutral resource.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    }
                };
                result.LookupProperties = new List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource_Lookup__ID"),
                        Comments = null
                    }
                };
                return result;
            }
        }
        /// <summary>
        /// Gets the descriptor with the specified ID.
        /// </summary>
        /// <param name="id">The object ID.</param>
        /// <returns>The object.</returns>
        [
        Export("DescriptorLocator")
        ]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Exported to MEF under the "DescriptorLocator" contract. Only ID 139 is known here;
            // every other ID falls through to return null.
            switch (id)
            {
            // This case builds the same descriptor as StaticClassDescriptor. A change to one must
            // be repeated in the other, or callers that find descriptors by ID see different
            // metadata from callers of StaticClassDescriptor.
            case 139:
                {
                    ////////////////////////
                    // Dictionary descriptors
                    ////////////////////////
                    DictionaryDescriptor result =
                        new DictionaryDescriptor
                        {
                            ID = 139,
                            Name = "GeneratedSource",
                            Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource"),
                            Type = typeof(GeneratedSource),
                            ImplementedInterfaces = 
                                new System.Collections.Generic.List<string> 
                                {
                                    "IDictionaryRecord"
                                },
                            TableName = "KERNEL.GENERATED_SOURCES",
                            MapObjectName = "KERNEL.VGENERATED_SOURCES",
                            SequenceName = "KERNEL.GENERATED_SOURCES_SEQ",
                            Comments = @"Metadata culture-neutral sources.",
                            Guid = new Guid("599748cc-4036-eab4-26bf-229386e1dfc4"),
                            DisplayFormat = ValueDisplayFormat,
                            IsCached = false,
                            IsSmall = false,
                            IsKernel = true,
                            TransparentTranslation = false,
                            NotificationEnabled = false,
                            DefaultSearchProperty = null,
                            ParentProperty = @"",
                            FilterProperties = 
                                new System.Collections.Generic.List<string> 
                                {
                                    "ID",
                                    "Source"
                                },
                            IconName = null,
                            LargeIconName = null,
                            Icon = null,
                            LargeIcon = null
                        };
                    result.Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource_ID"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                            ColumnName = "ID",
                            DefaultValue = @"",
                            Comments = @"Object identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "Source",
                            Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource_Source"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.String,
                            ColumnName = "SOURCE",
                            DefaultValue = @"",
                            Comments = @"Generated source.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "NeutralResource",
                            Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource_NeutralResource"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.Text,
                            ColumnName = "NEUTRAL_RESOURCE",
                            DefaultValue = @"",
                            Comments = @"Generated culture-neutral resource.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                    };
                    result.LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(GeneratedSource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedSource_Lookup__ID"),
                            Comments = null
                        }
                    };
                    return result;
                }
            }
            return null;
        }
        /// <summary>
        /// Retrieves a string representation of the current object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            try
            {
                // ValueDisplayFormat "{ID}" is resolved against this instance. A FormatException
                // is traced and turned into a message string, so that exception does not escape
                // ToString.
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException fe)
            {
                Trace.WriteLine(fe.ToString());
                return "GeneratedSource.DisplayFormat references a property that doesn't exist. " + fe.Message;
            }
        }
        #region LinkTable(s)
        /// <summary>
        /// LinkTables on this record.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is created on first access and kept for the life of the instance,
                // built around GetLinkTable and SetLinkTable.
                return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
            }
        }
        KeyValueStore<string, ILinkTable> linkTableStore;
        void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // This record has no link tables, so every name, including null, throws
            // ArgumentOutOfRangeException.
            switch (linkTableName)
            {
            default:
                throw new ArgumentOutOfRangeException("linkTableName");
            }
        }
        ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {
            default:
                throw new ArgumentOutOfRangeException("linkTableName");
            }
        }
        #endregion
        #region DictionaryList(s)
        /// <summary>
        /// DictionaryLists on this record.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
            }
        }
        KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // This record has no dictionary lists, so every name, including null, throws
            // ArgumentOutOfRangeException.
            switch (dictionaryTableName)
            {
            default:
                throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
            default:
                throw new ArgumentOutOfRangeException("dictionaryTableName"); 
            }
        }
        #endregion
    }
}
