/*
 * Represents one row of the KERNEL.SPELL_CHK_DICT_TYPES table as an editable, serializable object
 * that tracks changes to its three columns: ID, Name and Description. Each value lives in an
 * EditableValue wrapper. The property setters, the string indexer, the copy and serialization
 * constructors, equality and the accept, reject and edit methods all work by delegating to those
 * three wrappers, in the same ID, Name, Description order. Setters raise PropertyChanging before a
 * real change and PropertyChanged after it, while AcceptChanges and RejectChanges raise one pair
 * for all properties. Two MEF exports build identical class descriptors that describe the table,
 * columns, lookups and display format to the wider framework.
 */
namespace Ultima.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using Ultima.Annotations;
    using Ultima.EditableObjects;
    using Ultima.ClassDescriptors;
    using Ultima.Helpers;
    using Ultima.Linq.Helpers;
    using System.Drawing;
    using System.Diagnostics;
    using Ultima.Localization;
    
    /// <summary>
    /// Метаданные класса "Типы словарей для проверки правописания" [SpellCheckDictionaryType].
    /// Spell checker dictionary types.
    /// </summary>
    [Serializable]
    [LocalizedDisplayNameAttribute(typeof(SpellCheckDictionaryType), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType")]  
    [Table(Name="KERNEL.SPELL_CHK_DICT_TYPES")]
    public class SpellCheckDictionaryType : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<SpellCheckDictionaryType>
    {
        #region private constant string names of properties
        /// <summary>
        /// Property-name keys shared by IsPropertyChanged, the indexer's get and set switches and
        /// the descriptor builders. Each must equal its property's name, because the switches
        /// compare case-sensitively, so "id" or "name" falls through to
        /// ArgumentOutOfRangeException.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string descriptionPropertyName = "Description";
        #endregion // private constant string names of properties
    
        /// <summary>
        /// Placeholder template used by ToString and as DisplayFormat in both descriptors. Its
        /// braces name properties, and ToString treats a FormatException from it as a reference to
        /// a property that does not exist.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {Name}, {Description}";
    
        #region Свойства значений
        /// <summary>
        /// This is a static metadata property.
        /// Идентификатор.
        /// Identity.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(SpellCheckDictionaryType), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_ID")]
        [Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
        public long ID
        {
           // Returns the wrapper's current value; the Column mapping makes this the non-null
           // primary key of the table.
           get { return idValue.Value; }
           set { 
               // The NotEqualsTo guard means assigning the current value raises no events and
               // leaves the wrapper untouched. Otherwise PropertyChanging fires before the write
               // and PropertyChanged after it, so handlers of the first can still read the old
               // value.
               if(idValue.NotEqualsTo(value))
               {
                   OnPropertyChanging(idPropertyChangingArgs);
                   this.idValue.Value = value;
                   OnPropertyChanged(idPropertyChangedArgs);
               }
           }
        }
        /// <summary>
        /// Backing wrapper holding the ID's value and its change state. The copy and serialization
        /// constructors replace it rather than mutate it, which is why it is not readonly.
        /// </summary>
        private Ultima.EditableObjects.EditableValue<long> idValue = new Ultima.EditableObjects.EditableValue<long>();
        /// <summary>
        /// This is a static metadata property.
        /// Наименование.
        /// Name.
        /// </summary>
        [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(SpellCheckDictionaryType), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Name")]
        [System.ComponentModel.Browsable(true)]
        [Column(Name="NAME", CanBeNull=false)]
        public string Name
        {
           // Returns the wrapper's current value; the NAME column is mapped as non-null, matching
           // IsRequired=true in both descriptors.
           get { return nameValue.Value; }
           set { 
               // Same guard-then-notify sequence as the ID setter: no events when the value is
               // unchanged, Changing before and Changed after a real write.
               if(nameValue.NotEqualsTo(value))
               {
                   OnPropertyChanging(namePropertyChangingArgs);
                   this.nameValue.Value = value;
                   OnPropertyChanged(namePropertyChangedArgs);
               }
           }
        }
        private Ultima.EditableObjects.EditableValue<string> nameValue = new Ultima.EditableObjects.EditableValue<string>();
        /// <summary>
        /// This is a static metadata property.
        /// Описание.
        /// Description.
        /// </summary>
        [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(SpellCheckDictionaryType), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Description")]
        [System.ComponentModel.Browsable(true)]
        [Column(Name="DESCR", CanBeNull=true)]
        public string Description
        {
           // Returns the wrapper's current value, which may be null since DESCR is the one
           // nullable column.
           get { return descriptionValue.Value; }
           set { 
               // DESCR's nullability matches IsRequired=false in its descriptor entry; apart from
               // that the setter behaves like the ID setter.
               if(descriptionValue.NotEqualsTo(value))
               {
                   OnPropertyChanging(descriptionPropertyChangingArgs);
                   this.descriptionValue.Value = value;
                   OnPropertyChanged(descriptionPropertyChangedArgs);
               }
           }
        }
        private Ultima.EditableObjects.EditableValue<string> descriptionValue = new Ultima.EditableObjects.EditableValue<string>();
        #endregion
    
        #region Свойства признака значения свойства изменены
        /// <summary>
        /// Защищенный доступ к значению признака изменения поля ID "Идентификатор".
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        { 
            // Per-field change flags read straight from the wrappers; IsChanged ORs all three, and
            // IsPropertyChanged selects one of them by name.
            get { return idValue.IsChanged; } 
        }
        
        /// <summary>
        /// Защищенный доступ к значению признака изменения поля Name "Наименование".
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        { 
            get { return nameValue.IsChanged; } 
        }
        
        /// <summary>
        /// Защищенный доступ к значению признака изменения поля Description "Описание".
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDescriptionChanged
        { 
            get { return descriptionValue.IsChanged; } 
        }
        
        #endregion
 
         #region Constructors
       
        /// <summary>
        /// Default Constructor.
        /// Конструктор без параметров.
        /// </summary>
        public SpellCheckDictionaryType()
        {
        }
        
        /// <summary>
        /// Copy constructor.
        /// Конструктор копирования.
        /// </summary>
        public SpellCheckDictionaryType(SpellCheckDictionaryType other)
            : this()
        {
            // A null source leaves the three default wrappers from the field initializers, giving
            // a blank instance. Otherwise each wrapper is rebuilt from the source's wrapper, so
            // source and copy hold separate wrapper objects. Event handlers and the Saved and
            // initialized flags are not copied, so the copy starts with both flags false.
            if (other != null)
            {
                this.idValue = new Ultima.EditableObjects.EditableValue<long>(other.idValue);
                this.nameValue = new Ultima.EditableObjects.EditableValue<string>(other.nameValue);
                this.descriptionValue = new Ultima.EditableObjects.EditableValue<string>(other.descriptionValue);
            }
        }
        
        /// <summary>
        /// Serialization constructor.
        /// Конструктор сериализации.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        protected SpellCheckDictionaryType(SerializationInfo info, StreamingContext context)
        {
            // Reads the flags under keys "S" and "I", then each wrapper with its own index 0, 1 or
            // 2 as the context's additional object. These keys and indexes must match the ones
            // GetObjectData writes for the same field.
            this.Saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.descriptionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
        }
        
        /// <summary>
        /// ISerializable implementation.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the flags explicitly. Because the type implements ISerializable, the
            // NonSerialized marks on their fields do not stop Saved and initialized from
            // travelling. Each wrapper then writes itself with the index the serialization
            // constructor reads back.
            info.AddValue("S", this.Saved);
            info.AddValue("I", this.initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            descriptionValue.GetObjectData(info, new StreamingContext(context.State, 2));
        }
        
        /// <summary>
        /// ICloneable implementation.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        object ICloneable.Clone()
        {
            // Clone is the copy constructor, so it follows the same rules: fresh wrappers, no
            // handlers, and both flags reset to false.
            return new SpellCheckDictionaryType(this);
        }
        #endregion
        #region IRevertibleChangeTracking implementation
        /// <summary>
        /// Rejects the changes since the last AcceptChanges call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        { 
            // Does nothing and raises no events when no field has changed. Otherwise one
            // PropertyChanging/PropertyChanged pair with a null name brackets the three wrapper
            // reverts; by the standard convention, a null name tells bound listeners that all
            // properties may have changed.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges(); 
                this.nameValue.RejectChanges(); 
                this.descriptionValue.RejectChanges(); 
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        
        /// <summary>
        /// Clears the change-tracking state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Same structure as RejectChanges: it is skipped when IsChanged is false, and
            // otherwise the three wrappers accept their current values between one all-properties
            // notification pair.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges(); 
                this.nameValue.AcceptChanges(); 
                this.descriptionValue.AcceptChanges(); 
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        
        /// <summary>
        /// Returns whether the object has changed since the change-tracking state was last cleared.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // True if any of the three wrappers reports a change. The guards in AcceptChanges
                // and RejectChanges depend on it, so a new field would have to be added to this
                // expression too.
                return ( 
   idValue.IsChanged                 ) || (nameValue.IsChanged                 ) || (descriptionValue.IsChanged                 );
            }
        }
        #endregion
        #region IEditableObject implementation
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit on each wrapper in ID, Name, Description order. Unlike AcceptChanges
            // and RejectChanges, none of the three edit methods raises property notifications
            // itself.
            this.idValue.BeginEdit();
            this.nameValue.BeginEdit();
            this.descriptionValue.BeginEdit();
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Passes the cancel to every wrapper, in the same order as BeginEdit, with no change
            // notification from here.
            this.idValue.CancelEdit();
            this.nameValue.CancelEdit();
            this.descriptionValue.CancelEdit();
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Passes the end of the pending edit to every wrapper, again without raising any
            // property notification.
            this.idValue.EndEdit();
            this.nameValue.EndEdit();
            this.descriptionValue.EndEdit();
        }
        #endregion
        #region INotifyPropertyChanged implementation
        /// <summary>
        /// The handler list is excluded from field-based serialization, and GetObjectData never
        /// writes it, so a deserialized instance starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called by the setters and by Accept/RejectChanges after the wrappers are updated; the
        /// null check skips raising when nobody has subscribed.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
               	PropertyChanged(this, args);
            }
        }
        #endregion
        #region INotifyPropertyChanging implementation
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Raised by setters before the write and by Accept/RejectChanges before the wrappers
        /// change, so subscribers can still read the old values.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
            {
               	PropertyChanging(this, args);
            }
        }
        #endregion
        #region Interface IEntity
        /// <summary>
        /// Explicit IEntity member, reachable only through an IEntity reference; it exposes the
        /// initialized flag that serialization saves and restores.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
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
        /// Plain flag with no notification. The serialization constructor sets it through this
        /// property and GetObjectData reads it, while the copy constructor leaves it false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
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
        
        [NonSerialized]
        private bool saved = false;
        [NonSerialized]
        private bool initialized = false;

        #endregion
        
        /// <summary>
        /// Indexed property access.
        /// </summary>
        public object this[string propertyName]
        {
            // Name-based access routed through GetPropertyValue and SetPropertyValue. It accepts
            // exactly "ID", "Name" and "Description" and throws ArgumentOutOfRangeException for
            // any other key.
            get
            {
                return GetPropertyValue(propertyName);
            }
            set
            {
                SetPropertyValue(propertyName, value);
            }
        }
        
        #region PropertyChangingEventArgs cached instances
        /// <summary>
        /// Event-argument objects are created once for the type and shared by all instances, since
        /// they carry only a property name. The two with a null name serve as the all-properties
        /// signal.
        /// </summary>
        private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private static readonly PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
        private static readonly PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
        private static readonly PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs("Description");
        private static readonly PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs("Description");
        private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion
        
        /// <summary>
        /// Verifies whether property value changed.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            // Example: "Name" returns IsNameChanged, while "name" or "DESCR" throws
            // ArgumentOutOfRangeException, because the cases use property names, not column names.
            switch(propertyName)
            {
                case idPropertyName :
                    return this.IsIDChanged;
                case namePropertyName :
                    return this.IsNameChanged;
                case descriptionPropertyName :
                    return this.IsDescriptionChanged;
                default :
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        
        /// <summary>
        /// Returns property value.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            // Returns the raw wrapper value boxed as object, so ID comes back as a boxed long and
            // Description may be null.
            switch(propertyName)
            {
                case idPropertyName :
                    return this.idValue.Value;
                case namePropertyName :
                    return this.nameValue.Value;
                case descriptionPropertyName :
                    return this.descriptionValue.Value;
                default :
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        
        /// <summary>
        /// Sets property value.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            // Writes the wrapper directly, skipping the NotEqualsTo guard and both change events
            // that the typed setters raise. The casts need the exact type: this["ID"] = 5 passes a
            // boxed int and throws InvalidCastException, so 5L is required, and null for ID throws
            // NullReferenceException. Null is accepted for Name and Description.
            switch (propertyName)
            {
                case idPropertyName :
                    this.idValue.Value = (long)value;
                    return;
                case namePropertyName :
                    this.nameValue.Value = (string)value;
                    return;
                case descriptionPropertyName :
                    this.descriptionValue.Value = (string)value;
                    return;
                default :
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object other)
        {
            // The as cast turns null, and objects of any unrelated type, into null, which the
            // typed overload reports as unequal.
            return Equals(other as SpellCheckDictionaryType);
        }
        
        public bool Equals(SpellCheckDictionaryType other)
        {
            // Compares the wrapper objects, not their Value properties, so EditableValue's Equals
            // decides what counts as equal for each field. All three must match for a true result.
            if (other == null) return false;
            if (!other.idValue.Equals(this.idValue)) return false;
            if (!other.nameValue.Equals(this.nameValue)) return false;
            if (!other.descriptionValue.Equals(this.descriptionValue)) return false;
            return true;
        }
        
        public override int GetHashCode()
        {
            // XORs a fixed seed with the three wrapper hashes. It stays consistent with Equals as
            // long as EditableValue's Equals and GetHashCode agree with each other.
            return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ descriptionValue.GetHashCode() ;
        }
        #endregion
        #region Implementation of interface member ClassDescriptor
        /// <summary>
        /// The object metadata.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
        {
            get 
            {
                // Instance access to the static descriptor. Each read builds a new descriptor
                // object, so two reads do not return the same reference.
                return StaticClassDescriptor; 
            }
        }
        
        /// <summary>
        /// The object metadata.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Composition.Export("AllDescriptors")]
        public static Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Built fresh on every call and exported to MEF under the "AllDescriptors"
                // contract. ID 182 and the table, map object and sequence names must match
                // GetDescriptorByID, and the table name must match the Table attribute.
                // DefaultSearchProperty and FilterProperties reuse the name constants, so they
                // stay aligned with the name switches.
                var descriptor = new Ultima.ClassDescriptors.DictionaryDescriptor()
                {
                    ID = 182,
                    Name = "SpellCheckDictionaryType",
                    Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType"),
                    Type = typeof(Ultima.Metadata.SpellCheckDictionaryType),
                    ImplementedInterfaces = new List<string>{"IDictionaryRecord"},
                    TableName = "KERNEL.SPELL_CHK_DICT_TYPES",
                    MapObjectName = "KERNEL.SPELL_CHK_DICT_TYPES",
                    SequenceName = "KERNEL.SPELL_CHK_DICT_TYPES_SEQ",
                    
                    Comments = "Spell checker dictionary types.",
                    Guid = new Guid("5000eafa-cbf9-2dbd-82b2-d5f9a1754a2d"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = true,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = namePropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>{idPropertyName, namePropertyName, descriptionPropertyName, },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                };
                
                // One DictionaryPropertyDescriptor per mapped column, in ID, Name, Description
                // order. Type, ColumnName and IsRequired mirror the Column attributes; for
                // example, DESCR is the only optional one. Every entry uses ID 0, an empty
                // DefaultValue and StringSize 0.
                var props = new List<DictionaryPropertyDescriptor>();
                {
                    // ColumnName reuses the property-name constant, which lines up with the
                    // mapping only because the property and the column are both called "ID".
                    props.Add(new DictionaryPropertyDescriptor()
                    {
                      ID = 00,
                      Name = idPropertyName,
                      Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_ID"),
                      Type = PropertyTypes.Int64,
                      ColumnName = idPropertyName,
                      DefaultValue = string.Empty,
                      
                      Comments = "Identity.",
                      StringSize = 0,
                      IsRequired = true,
                      IsTranslatable = false,
                    });
                };
                {
                    // Name maps to the NAME column and is required, matching CanBeNull=false on
                    // the property.
                    props.Add(new DictionaryPropertyDescriptor()
                    {
                      ID = 00,
                      Name = namePropertyName,
                      Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Name"),
                      Type = PropertyTypes.String,
                      ColumnName = "NAME",
                      DefaultValue = string.Empty,
                      
                      Comments = "Name.",
                      StringSize = 0,
                      IsRequired = true,
                      IsTranslatable = false,
                    });
                };
                {
                    // Description maps to DESCR and is not required, matching CanBeNull=true on
                    // the property.
                    props.Add(new DictionaryPropertyDescriptor()
                    {
                      ID = 00,
                      Name = descriptionPropertyName,
                      Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Description"),
                      Type = PropertyTypes.String,
                      ColumnName = "DESCR",
                      DefaultValue = string.Empty,
                      
                      Comments = "Description.",
                      StringSize = 0,
                      IsRequired = false,
                      IsTranslatable = false,
                    });
                };
                
                // Attaches the column descriptors in the same field order used throughout the
                // class.
                descriptor.Properties = props;
                // Lookup entries name the same three properties with their own resource captions
                // under Lookup__ keys; all carry ID 0 and no comments.
                var lookProps = new List<LookupPropertyDescriptor>();
                {
                    lookProps.Add(new LookupPropertyDescriptor()
                    {
                      ID = 0, 
                      Name = idPropertyName,
                      Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Lookup__ID"),
                      
                      Comments = null,
                    });
                }
                {
                    lookProps.Add(new LookupPropertyDescriptor()
                    {
                      ID = 0, 
                      Name = namePropertyName,
                      Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Lookup__Name"),
                      
                      Comments = null,
                    });
                }
                {
                    lookProps.Add(new LookupPropertyDescriptor()
                    {
                      ID = 0, 
                      Name = descriptionPropertyName,
                      Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Lookup__Description"),
                      
                      Comments = null,
                    });
                }
                
                descriptor.LookupProperties = lookProps;
                
                return descriptor;
            }
        }
        
        /// <summary>
        /// Exported to MEF under the "DescriptorLocator" contract. For id 182 it repeats the
        /// StaticClassDescriptor construction, and it returns null for any other id.
        /// </summary>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 182:
                    // Must stay identical to StaticClassDescriptor. A change to either copy needs
                    // the same change in the other, or the two exports will describe the type
                    // differently.
                    var descriptor = new Ultima.ClassDescriptors.DictionaryDescriptor()
                    {
                        ID = 182,
                        Name = "SpellCheckDictionaryType",
                        Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType"),
                        Type = typeof(Ultima.Metadata.SpellCheckDictionaryType),
                        ImplementedInterfaces = new List<string>{"IDictionaryRecord"},
                        TableName = "KERNEL.SPELL_CHK_DICT_TYPES",
                        MapObjectName = "KERNEL.SPELL_CHK_DICT_TYPES",
                        SequenceName = "KERNEL.SPELL_CHK_DICT_TYPES_SEQ",
                        
                        Comments = "Spell checker dictionary types.",
                        Guid = new Guid("5000eafa-cbf9-2dbd-82b2-d5f9a1754a2d"),
                        DisplayFormat = ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = true,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = false,
                        DefaultSearchProperty = namePropertyName,
                        ParentProperty = string.Empty,
                        FilterProperties = new List<string>{idPropertyName, namePropertyName, descriptionPropertyName, },
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null,
                    };
                    
                    var props = new List<DictionaryPropertyDescriptor>();
                    {
                        props.Add(new DictionaryPropertyDescriptor()
                        {
                          ID = 00,
                          Name = idPropertyName,
                          Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_ID"),
                          Type = PropertyTypes.Int64,
                          ColumnName = idPropertyName,
                          DefaultValue = string.Empty,
                          
                          Comments = "Identity.",
                          StringSize = 0,
                          IsRequired = true,
                          IsTranslatable = false,
                        });
                    };
                    {
                        props.Add(new DictionaryPropertyDescriptor()
                        {
                          ID = 00,
                          Name = namePropertyName,
                          Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Name"),
                          Type = PropertyTypes.String,
                          ColumnName = "NAME",
                          DefaultValue = string.Empty,
                          
                          Comments = "Name.",
                          StringSize = 0,
                          IsRequired = true,
                          IsTranslatable = false,
                        });
                    };
                    {
                        props.Add(new DictionaryPropertyDescriptor()
                        {
                          ID = 00,
                          Name = descriptionPropertyName,
                          Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Description"),
                          Type = PropertyTypes.String,
                          ColumnName = "DESCR",
                          DefaultValue = string.Empty,
                          
                          Comments = "Description.",
                          StringSize = 0,
                          IsRequired = false,
                          IsTranslatable = false,
                        });
                    };
                    
                    descriptor.Properties = props;
                    var lookProps = new List<LookupPropertyDescriptor>();
                    {
                        lookProps.Add(new LookupPropertyDescriptor()
                        {
                          ID = 0, 
                          Name = idPropertyName,
                          Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Lookup__ID"),
                          
                          Comments = null,
                        });
                    }
                    {
                        lookProps.Add(new LookupPropertyDescriptor()
                        {
                          ID = 0, 
                          Name = namePropertyName,
                          Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Lookup__Name"),
                          
                          Comments = null,
                        });
                    }
                    {
                        lookProps.Add(new LookupPropertyDescriptor()
                        {
                          ID = 0, 
                          Name = descriptionPropertyName,
                          Caption = ResourceHelper.GetString(typeof(SpellCheckDictionaryType).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionaryType_Lookup__Description"),
                          
                          Comments = null,
                        });
                    }
                    
                    descriptor.LookupProperties = lookProps;
                    
                    return descriptor;
                // Unknown ids leave the switch and reach the null return below.
                default:
                    break;
            }
            return null;
        }
        #endregion
        #region Text representation
        public override string ToString()
        {
            try
            {
                // Fills the ValueDisplayFormat placeholders from this instance. A FormatException
                // is written to the trace listeners and turned into an explanatory string, so
                // ToString does not throw in that case; other exceptions still propagate.
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            }
            catch(FormatException e)
            {
                Trace.WriteLine(e.ToString());
                return @"SpellCheckDictionaryType.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }
        #endregion

        #region IDictionaryRecord implementation
        /// <summary>
        /// Created on the first read of LinkTables and reused after that; its get and set delegates
        /// are the two methods below.
        /// </summary>
        private IKeyValueStore<string, ILinkTable> linkTableStore;
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        /// <summary>
        /// Both link-table delegates throw ArgumentOutOfRangeException whatever the name or value,
        /// so no link table can be read or stored through this record.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private IKeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Same lazy pattern as the link-table store, built once and then reused.
                return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        /// <summary>
        /// Rejects every assignment, whatever the name or table.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Rejects every lookup, so DictionaryLists yields no readable entry for this type.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
        #endregion
    }
}
