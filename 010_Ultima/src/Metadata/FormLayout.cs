/*
 * Defines a change-tracked, data-bindable record for one form layout row mapped to
 * KERNEL.VFORM_LAYOUTS, with four long columns and a binary payload. Each column lives in an
 * EditableValue holder. The typed setters and the string indexer both write through these holders,
 * and change tracking, edit transactions, equality, hashing and serialization all go over the same
 * five holders in a fixed order. Typed setters raise PropertyChanging before a write and
 * PropertyChanged after it, while the indexer writes without events. Two static members build a
 * class descriptor of table, columns, filters and lookups, exported through MEF contracts.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

#endregion

namespace Ultima.Metadata
{
    ///<summary>
    /// Form layouts.
    ///</summary>
    [Serializable]
    [Table(Name = "KERNEL.VFORM_LAYOUTS")]
    [LocalizedDisplayName(typeof(FormLayout), "Ultima.Metadata.Classes.Resources", "FormLayout")]
    public class FormLayout : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<FormLayout>
    {
        /// <summary>
        /// These five name constants serve as the switch labels in IsPropertyChanged,
        /// GetPropertyValue and SetPropertyValue, as the names inside the shared event args, and as
        /// descriptor property names. Each must therefore equal the C# property name exactly.
        /// Switching on strings is case-sensitive, so "id" is rejected where "ID" is accepted.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string referencedObjectIDPropertyName = "ReferencedObjectID";
        private const string typeIDPropertyName = "TypeID";
        private const string languageIDPropertyName = "LanguageID";
        private const string dataPropertyName = "Data";

        /// <summary>
        /// Composite format designed for human-readable object identification in selection lists and elsewhere.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {LanguageID}, {ReferencedObjectID}, {TypeID}";

        /// <summary>
        /// Args with a null property name are raised by RejectChanges and AcceptChanges. They
        /// follow the INotifyPropertyChanged convention for "every property may have changed", so a
        /// bulk reset sends one event pair instead of one pair per field.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        /// <summary>
        /// saved backs Saved and initialized backs IEntity.Initialized. Both round-trip through
        /// serialization under keys "S" and "I". Neither is copied by the copy constructor, so a
        /// copy starts with both false.
        /// </summary>
        private bool saved;
        private bool initialized;

        /// <summary>
        /// Holder for the ID column. The static args below are created once and shared by every
        /// instance and every change, so setting a property allocates no event args.
        /// </summary>
        private EditableValue<long> idValue;
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        
        ///<summary> 
        /// Object identity.
        ///</summary>
        [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(FormLayout), "Ultima.Metadata.Classes.Resources", "FormLayout_ID")]
        public long ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // Events fire only when NotEqualsTo reports a difference, so assigning the value
                // already held raises nothing. Listeners get PropertyChanging while the old value
                // is still readable and PropertyChanged once the new value is stored.
                if (idValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Same holder-plus-shared-args arrangement as ID, for the REF_OBJ_ID column.
        /// </summary>
        private EditableValue<long> referencedObjectIDValue;
        private static PropertyChangingEventArgs referencedObjectIDPropertyChangingArgs = new PropertyChangingEventArgs(referencedObjectIDPropertyName);
        private static PropertyChangedEventArgs referencedObjectIDPropertyChangedArgs = new PropertyChangedEventArgs(referencedObjectIDPropertyName);
        
        ///<summary> 
        /// Metadata object layout belongs to.
        ///</summary>
        [Column(Name = "REF_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(FormLayout), "Ultima.Metadata.Classes.Resources", "FormLayout_ReferencedObjectID")]
        public long ReferencedObjectID
        {
            get
            {
                return referencedObjectIDValue.Value;
            }
            set
            {
                // Same guard as the ID setter: an equal value is ignored without events, and a
                // different one is bracketed by PropertyChanging and PropertyChanged.
                if (referencedObjectIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(referencedObjectIDPropertyChangingArgs);
                    referencedObjectIDValue.Value = value;
                    OnPropertyChanged(referencedObjectIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Holder and shared args for the TYPE_ID column, following the ID pattern.
        /// </summary>
        private EditableValue<long> typeIDValue;
        private static PropertyChangingEventArgs typeIDPropertyChangingArgs = new PropertyChangingEventArgs(typeIDPropertyName);
        private static PropertyChangedEventArgs typeIDPropertyChangedArgs = new PropertyChangedEventArgs(typeIDPropertyName);
        
        ///<summary> 
        /// Layout type.
        ///</summary>
        [Column(Name = "TYPE_ID", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(FormLayout), "Ultima.Metadata.Classes.Resources", "FormLayout_TypeID")]
        public long TypeID
        {
            get
            {
                return typeIDValue.Value;
            }
            set
            {
                if (typeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(typeIDPropertyChangingArgs);
                    typeIDValue.Value = value;
                    OnPropertyChanged(typeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Holder and shared args for the LANG_ID column, following the ID pattern.
        /// </summary>
        private EditableValue<long> languageIDValue;
        private static PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs(languageIDPropertyName);
        private static PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs(languageIDPropertyName);
        
        ///<summary> 
        /// Language.
        ///</summary>
        [Column(Name = "LANG_ID", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(FormLayout), "Ultima.Metadata.Classes.Resources", "FormLayout_LanguageID")]
        public long LanguageID
        {
            get
            {
                return languageIDValue.Value;
            }
            set
            {
                if (languageIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(languageIDPropertyChangingArgs);
                    languageIDValue.Value = value;
                    OnPropertyChanged(languageIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Data is the only column that is not a long. The descriptor lists it as Binary, and it
        /// appears in neither the filter list nor the lookup list.
        /// </summary>
        private EditableValue<byte[]> dataValue;
        private static PropertyChangingEventArgs dataPropertyChangingArgs = new PropertyChangingEventArgs(dataPropertyName);
        private static PropertyChangedEventArgs dataPropertyChangedArgs = new PropertyChangedEventArgs(dataPropertyName);
        
        ///<summary> 
        /// Layout data.
        ///</summary>
        [Column(Name = "LAYOUT_DATA", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(FormLayout), "Ultima.Metadata.Classes.Resources", "FormLayout_Data")]
        public byte[] Data
        {
            get
            {
                return dataValue.Value;
            }
            set
            {
                // Whether two arrays count as different here is left entirely to
                // EditableValue.NotEqualsTo. The event pair is raised only when it reports a
                // difference.
                if (dataValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(dataPropertyChangingArgs);
                    dataValue.Value = value;
                    OnPropertyChanged(dataPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Each IsXChanged flag reads its holder's IsChanged directly. IsPropertyChanged maps a
        /// name onto these flags, and IsChanged ORs all five. Browsable(false) keeps them out of
        /// property grids.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged { get { return idValue.IsChanged; } }
      
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsReferencedObjectIDChanged { get { return referencedObjectIDValue.IsChanged; } }
      
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsTypeIDChanged { get { return typeIDValue.IsChanged; } }
      
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLanguageIDChanged { get { return languageIDValue.IsChanged; } }
      
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDataChanged { get { return dataValue.IsChanged; } }
      

      
        /// <summary> 
        /// Constructor which initializes to the default values.
        /// </summary>
        public FormLayout()
        {
            
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public FormLayout(FormLayout other) 
            : this()
        {
            // A null source leaves all five holders at their field defaults, the same state the
            // parameterless constructor leaves. Otherwise each holder is rebuilt through
            // EditableValue's copy constructor, so the new object gets holder instances of its own
            // rather than sharing the source's.
            if (other != null)
            {
                idValue = new EditableValue<long>(other.idValue);
                referencedObjectIDValue = new EditableValue<long>(other.referencedObjectIDValue);
                typeIDValue = new EditableValue<long>(other.typeIDValue);
                languageIDValue = new EditableValue<long>(other.languageIDValue);
                dataValue = new EditableValue<byte[]>(other.dataValue);
            }
        }


        /// <summary>
        /// Deserialization constructor required by ISerializable. It must read the same keys and
        /// the same per-field context index that GetObjectData writes: 0 is ID, 1
        /// ReferencedObjectID, 2 TypeID, 3 LanguageID and 4 Data. Renumbering in only one of the
        /// two places would load values into the wrong property or fail to find them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected FormLayout(SerializationInfo info, StreamingContext context)
        {
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.referencedObjectIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            this.typeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
            this.languageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
            this.dataValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 4));
        }

        /// <summary>
        /// Writes the two flags, then hands each holder a StreamingContext. That context keeps the
        /// caller's State but carries the field's slot index as additional context. The indices and
        /// their order must stay in step with the deserialization constructor.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The deserialization constructor reads these keys back with GetBoolean, so they must
            // stay booleans under exactly these names.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.referencedObjectIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.typeIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.languageIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            this.dataValue.GetObjectData(info, new StreamingContext(context.State, 4));
        }

        /// <summary>
        /// Explicit ICloneable implementation, so it is reachable only through the interface. The
        /// clone comes from the copy constructor, which means its Saved and Initialized flags are
        /// false whatever the source held.
        /// </summary>
        object ICloneable.Clone()
        {
            return new FormLayout(this);
        }

        /// <summary>
        /// Reject all changes on properties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Guarded by IsChanged, so an unchanged object raises no events. Otherwise a single
            // PropertyChanging and PropertyChanged pair with a null name brackets the reset of all
            // five holders. Per-property events are not raised.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                referencedObjectIDValue.RejectChanges();
                typeIDValue.RejectChanges();
                languageIDValue.RejectChanges();
                dataValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accept changes to all properties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Same shape as RejectChanges. Nothing happens unless at least one holder reports a
            // change, and the commit of all five holders is bracketed by one all-properties event
            // pair.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                referencedObjectIDValue.AcceptChanges();
                typeIDValue.AcceptChanges();
                languageIDValue.AcceptChanges();
                dataValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
      
        /// <summary>
        /// Check if object has changes on properties.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // True as soon as any one holder reports IsChanged; the short-circuit OR stops at
                // the first. For example, if only Data was set, the first four checks are false
                // and the result comes from dataValue.
                return (idValue.IsChanged || referencedObjectIDValue.IsChanged || typeIDValue.IsChanged || languageIDValue.IsChanged || dataValue.IsChanged);
            }
        }

        /// <summary>
        /// Begin an edit on an object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // BeginEdit, CancelEdit and EndEdit forward to the five holders in the same order and
            // raise no property events, unlike RejectChanges and AcceptChanges. A binding that
            // cancels an edit therefore gets no change notification from this class.
            idValue.BeginEdit();
            referencedObjectIDValue.BeginEdit();
            typeIDValue.BeginEdit();
            languageIDValue.BeginEdit();
            dataValue.BeginEdit();
        }

        /// <summary>
        /// Discards changes since the last BeginEdit call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            referencedObjectIDValue.CancelEdit();
            typeIDValue.CancelEdit();
            languageIDValue.CancelEdit();
            dataValue.CancelEdit();
        }

        /// <summary>
        /// Pushes changes since the last BeginEdit or IsChanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            referencedObjectIDValue.EndEdit();
            typeIDValue.EndEdit();
            languageIDValue.EndEdit();
            dataValue.EndEdit();
        }

        

        /// <summary>
        /// Backing delegate for PropertyChanged. The event accessors below update it without locks.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedDelegate;
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free add: read the current delegate, build the combined one, then publish it
            // with Interlocked.CompareExchange only if the field still holds what was read. If
            // another thread replaced it in between, CompareExchange returns that newer delegate
            // and the loop retries against it. Remove follows the same loop with Delegate.Remove.
            add { PropertyChangedEventHandler handler2, handler = this.propertyChangedDelegate; do { handler2 = handler; PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value); handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedDelegate, value2, handler2);  } while (handler != handler2); }
            remove { PropertyChangedEventHandler handler2, handler = this.propertyChangedDelegate; do { handler2 = handler; PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value); handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedDelegate, value2, handler2); } while (handler != handler2); }
        }
        /// <summary>
        /// Invokes handlers synchronously on the calling thread and does nothing when there are no
        /// subscribers. A handler exception propagates out of the setter after the new value has
        /// already been stored.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (propertyChangedDelegate != null)
                propertyChangedDelegate(this, args);
        }

        /// <summary>
        /// Backing delegate for PropertyChanging, maintained with the same compare-and-swap loop as
        /// PropertyChanged.
        /// </summary>
        private PropertyChangingEventHandler propertyChangingDelegate;
        public event PropertyChangingEventHandler PropertyChanging
        {
            add { PropertyChangingEventHandler handler2, handler = this.propertyChangingDelegate; do { handler2 = handler; PropertyChangingEventHandler value2 = (PropertyChangingEventHandler)Delegate.Combine(handler2, value); handler = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingDelegate, value2, handler2);  } while (handler != handler2); }
            remove { PropertyChangingEventHandler handler2, handler = this.propertyChangingDelegate; do { handler2 = handler; PropertyChangingEventHandler value2 = (PropertyChangingEventHandler)Delegate.Remove(handler2, value); handler = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingDelegate, value2, handler2); } while (handler != handler2); }
        }
        /// <summary>
        /// Runs before a holder is written. An exception thrown by a handler leaves the setter
        /// before the write happens, so the old value stays in place.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (propertyChangingDelegate != null)
                propertyChangingDelegate(this, args);
        }
        
        /// <summary>
        /// Goes to the database upon false
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved { get { return saved; } set { saved = value; } }
        /// <summary>
        /// Explicit IEntity implementation: Initialized is readable and writable only through an
        /// IEntity reference, not on a FormLayout variable.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized { get { return initialized; } set { initialized = value; } }
        /// <summary>
        /// Name-based access for generic code. The getter returns boxed values, and the setter goes
        /// through SetPropertyValue, which skips the equality check and events of the typed
        /// setters.
        /// </summary>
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
        }

        /// <summary>
        /// Maps a property name onto its IsXChanged flag. A name that is unknown or differently
        /// cased throws ArgumentOutOfRangeException rather than returning false.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch(propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case referencedObjectIDPropertyName:
                    return IsReferencedObjectIDChanged;
                case typeIDPropertyName:
                    return IsTypeIDChanged;
                case languageIDPropertyName:
                    return IsLanguageIDChanged;
                case dataPropertyName:
                    return IsDataChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the holder value for a known name. For example, "TypeID" yields a boxed long and
        /// "Data" yields a byte[] or null; any other name throws ArgumentOutOfRangeException.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch(propertyName)
            {
                case idPropertyName:
                    return idValue.Value;
                case referencedObjectIDPropertyName:
                    return referencedObjectIDValue.Value;
                case typeIDPropertyName:
                    return typeIDValue.Value;
                case languageIDPropertyName:
                    return languageIDValue.Value;
                case dataPropertyName:
                    return dataValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
      
        /// <summary>
        /// Writes straight into the holder with no NotEqualsTo check and no PropertyChanging or
        /// PropertyChanged, so bound views are not told. The long casts are unboxing casts and
        /// accept only a boxed long: a boxed int 5 throws InvalidCastException, and null throws
        /// NullReferenceException. For Data, null passes the cast, while any other non-byte[]
        /// object throws InvalidCastException.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch(propertyName)
            {
                case idPropertyName:
                    idValue.Value = (long)value;
                    break;
                case referencedObjectIDPropertyName:
                    referencedObjectIDValue.Value = (long)value;
                    break;
                case typeIDPropertyName:
                    typeIDValue.Value = (long)value;
                    break;
                case languageIDPropertyName:
                    languageIDValue.Value = (long)value;
                    break;
                case dataPropertyName:
                    dataValue.Value = (byte[])value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// An object that is not a FormLayout, including null, becomes null through the as cast and
        /// so compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as FormLayout);
        }

        /// <summary>
        /// Compares the five holders in field order and returns false at the first difference.
        /// Equality rests entirely on EditableValue.Equals for each holder; Saved and Initialized
        /// play no part.
        /// </summary>
        public bool Equals(FormLayout other)
        {
            if (other == null)
            {
                return false;
            }

            if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }

            if (!other.referencedObjectIDValue.Equals(this.referencedObjectIDValue))
            {
                return false;
            }

            if (!other.typeIDValue.Equals(this.typeIDValue))
            {
                return false;
            }

            if (!other.languageIDValue.Equals(this.languageIDValue))
            {
                return false;
            }

            if (!other.dataValue.Equals(this.dataValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XORs a fixed seed with the five holder hashes, so it covers exactly the fields Equals
        /// compares. Equal objects hash alike as long as EditableValue's Equals and GetHashCode
        /// agree. Because the hash follows field values, a FormLayout used as a dictionary or set
        /// key must not be edited while stored there.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743
                ^ idValue.GetHashCode()
                ^ referencedObjectIDValue.GetHashCode()
                ^ typeIDValue.GetHashCode()
                ^ languageIDValue.GetHashCode()
                ^ dataValue.GetHashCode()
            ;
        }
    
        /// <summary>
        /// Instance route to the same descriptor as StaticClassDescriptor. Each read builds a fresh
        /// object, so two reads never return the same reference.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Exported under the "AllDescriptors" contract for MEF. Every call constructs a new
        /// DictionaryDescriptor and looks up every caption from resources again. TableName is the
        /// base table, while MapObjectName matches the Table attribute on the class. ID 137 and the
        /// Guid identify the class and must agree with GetDescriptorByID. FilterProperties names
        /// four properties and leaves out Data.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                return new DictionaryDescriptor
                {
                    ID = 137,
                    Name = "FormLayout",
                    Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout"), 
                    Comments = "Form layouts.", 
                    Type = typeof(FormLayout) ,
                    ImplementedInterfaces = new List<string>() {"IDictionaryRecord"} ,
                    TableName = "KERNEL.FORM_LAYOUTS",
                    MapObjectName = "KERNEL.VFORM_LAYOUTS",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Guid = new Guid("eff8f06d-213a-a8e3-af07-91becf237ffd") ,
                    DisplayFormat = FormLayout.ValueDisplayFormat ,
                    IsCached = false ,
                    IsSmall = false, 
                    IsKernel = true,
                    TransparentTranslation  = false ,
                    NotificationEnabled = false ,
                    DefaultSearchProperty = null ,
                    ParentProperty = string.Empty,

                    FilterProperties = new List<string>() {idPropertyName, referencedObjectIDPropertyName, typeIDPropertyName, languageIDPropertyName  } ,

                    IconName = null,
                    LargeIconName = null,

                    Icon = null, 
                    LargeIcon = null,

                    Properties =  new List<DictionaryPropertyDescriptor>()
                    {
                        new DictionaryPropertyDescriptor 
                        { 
                            // Every property descriptor here carries ID 0, DefaultValue
                            // string.Empty and StringSize 0. All five are required and none is
                            // translatable. Data is the only Binary entry; the other four are
                            // Long, matching the C# property types.
                            ID = 0, 
                            Name = idPropertyName, 
                            Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_ID"), 
                            Comments = "Object identity.", 
                            Type = PropertyTypes.Long,
                            ColumnName = "ID", 
                            DefaultValue = string.Empty,
                            StringSize = 0,
                            IsRequired = true ,
                            IsTranslatable = false 
                        } ,
                        new DictionaryPropertyDescriptor 
                        { 
                            ID = 0, 
                            Name = referencedObjectIDPropertyName, 
                            Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_ReferencedObjectID"), 
                            Comments = "Metadata object layout belongs to.", 
                            Type = PropertyTypes.Long,
                            ColumnName = "REF_OBJ_ID", 
                            DefaultValue = string.Empty,
                            StringSize = 0,
                            IsRequired = true ,
                            IsTranslatable = false 
                        } ,
                        new DictionaryPropertyDescriptor 
                        { 
                            ID = 0, 
                            Name = typeIDPropertyName, 
                            Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_TypeID"), 
                            Comments = "Layout type.", 
                            Type = PropertyTypes.Long,
                            ColumnName = "TYPE_ID", 
                            DefaultValue = string.Empty,
                            StringSize = 0,
                            IsRequired = true ,
                            IsTranslatable = false 
                        } ,
                        new DictionaryPropertyDescriptor 
                        { 
                            ID = 0, 
                            Name = languageIDPropertyName, 
                            Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_LanguageID"), 
                            Comments = "Language.", 
                            Type = PropertyTypes.Long,
                            ColumnName = "LANG_ID", 
                            DefaultValue = string.Empty,
                            StringSize = 0,
                            IsRequired = true ,
                            IsTranslatable = false 
                        } ,
                        new DictionaryPropertyDescriptor 
                        { 
                            ID = 0, 
                            Name = dataPropertyName, 
                            Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Data"), 
                            Comments = "Layout data.", 
                            Type = PropertyTypes.Binary,
                            ColumnName = "LAYOUT_DATA", 
                            DefaultValue = string.Empty,
                            StringSize = 0,
                            IsRequired = true ,
                            IsTranslatable = false 
                        } 
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>()
                    {
                        new LookupPropertyDescriptor { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Lookup__ID") , Comments = null }, 
                        new LookupPropertyDescriptor { ID = 0, Name = referencedObjectIDPropertyName, Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Lookup__ReferencedObjectID") , Comments = null }, 
                        new LookupPropertyDescriptor { ID = 0, Name = typeIDPropertyName, Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Lookup__TypeID") , Comments = null }, 
                        new LookupPropertyDescriptor { ID = 0, Name = languageIDPropertyName, Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Lookup__LanguageID") , Comments = null }
                    }
                };
            }
        }

        /// <summary>
        /// Exported under the "DescriptorLocator" contract. Only ID 137 yields a descriptor, and
        /// any other ID falls through to null. Its body repeats StaticClassDescriptor field by
        /// field, so any change to one must be copied to the other, or the two lookups will
        /// describe the class differently.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch(id)
            {
                // 137 is the same class ID that StaticClassDescriptor assigns.
                case 137:
                {
                    return new DictionaryDescriptor
                    {
                        ID = 137,
                        Name = "FormLayout",
                        Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout"), 
                        Comments = "Form layouts.", 
                        Type = typeof(FormLayout) ,
                        ImplementedInterfaces = new List<string>() {"IDictionaryRecord"} ,
                        TableName = "KERNEL.FORM_LAYOUTS",
                        MapObjectName = "KERNEL.VFORM_LAYOUTS",
                        SequenceName = "KERNEL.OBJECTS_SEQ",
                        Guid = new Guid("eff8f06d-213a-a8e3-af07-91becf237ffd") ,
                        DisplayFormat = FormLayout.ValueDisplayFormat ,
                        IsCached = false ,
                        IsSmall = false, 
                        IsKernel = true,
                        TransparentTranslation  = false ,
                        NotificationEnabled = false ,
                        DefaultSearchProperty = null ,
                        ParentProperty = string.Empty,

                        FilterProperties = new List<string>() {idPropertyName, referencedObjectIDPropertyName, typeIDPropertyName, languageIDPropertyName  } ,

                        IconName = null,
                        LargeIconName = null,

                        Icon = null, 
                        LargeIcon = null,

                        Properties =  new List<DictionaryPropertyDescriptor>()
                        {
                            new DictionaryPropertyDescriptor 
                            { 
                                // Same property list as StaticClassDescriptor: the same names,
                                // columns, types and flags in the same order.
                                ID = 0, 
                                Name = idPropertyName, 
                                Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_ID"), 
                                Comments = "Object identity.", 
                                Type = PropertyTypes.Long,
                                ColumnName = "ID", 
                                DefaultValue = string.Empty,
                                StringSize = 0,
                                IsRequired = true ,
                                IsTranslatable = false 
                            } ,
                            new DictionaryPropertyDescriptor 
                            { 
                                ID = 0, 
                                Name = referencedObjectIDPropertyName, 
                                Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_ReferencedObjectID"), 
                                Comments = "Metadata object layout belongs to.", 
                                Type = PropertyTypes.Long,
                                ColumnName = "REF_OBJ_ID", 
                                DefaultValue = string.Empty,
                                StringSize = 0,
                                IsRequired = true ,
                                IsTranslatable = false 
                            } ,
                            new DictionaryPropertyDescriptor 
                            { 
                                ID = 0, 
                                Name = typeIDPropertyName, 
                                Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_TypeID"), 
                                Comments = "Layout type.", 
                                Type = PropertyTypes.Long,
                                ColumnName = "TYPE_ID", 
                                DefaultValue = string.Empty,
                                StringSize = 0,
                                IsRequired = true ,
                                IsTranslatable = false 
                            } ,
                            new DictionaryPropertyDescriptor 
                            { 
                                ID = 0, 
                                Name = languageIDPropertyName, 
                                Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_LanguageID"), 
                                Comments = "Language.", 
                                Type = PropertyTypes.Long,
                                ColumnName = "LANG_ID", 
                                DefaultValue = string.Empty,
                                StringSize = 0,
                                IsRequired = true ,
                                IsTranslatable = false 
                            } ,
                            new DictionaryPropertyDescriptor 
                            { 
                                ID = 0, 
                                Name = dataPropertyName, 
                                Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Data"), 
                                Comments = "Layout data.", 
                                Type = PropertyTypes.Binary,
                                ColumnName = "LAYOUT_DATA", 
                                DefaultValue = string.Empty,
                                StringSize = 0,
                                IsRequired = true ,
                                IsTranslatable = false 
                            } 
                        },
                        LookupProperties = new List<LookupPropertyDescriptor>()
                        {
                            new LookupPropertyDescriptor { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Lookup__ID") , Comments = null }, 
                            new LookupPropertyDescriptor { ID = 0, Name = referencedObjectIDPropertyName, Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Lookup__ReferencedObjectID") , Comments = null }, 
                            new LookupPropertyDescriptor { ID = 0, Name = typeIDPropertyName, Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Lookup__TypeID") , Comments = null }, 
                            new LookupPropertyDescriptor { ID = 0, Name = languageIDPropertyName, Caption = ResourceHelper.GetString(typeof(FormLayout).Assembly, "Ultima.Metadata.Classes.Resources", "FormLayout_Lookup__LanguageID") , Comments = null }
                        }
                    };
                }
            }
            // Reached for every ID other than 137.
            return null;
        }
        
        /// <summary>
        /// Builds the display text by handing ValueDisplayFormat, with its {ID}, {LanguageID},
        /// {ReferencedObjectID} and {TypeID} placeholders, and this object to the FormatWith
        /// extension.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException e)
            {
                // Only a FormatException is caught. It is written to trace output and turned into
                // a readable message, so a bad placeholder shows up as text instead of an
                // exception; any other exception from FormatWith still propagates.
                System.Diagnostics.Trace.WriteLine(e.ToString());
                return "FormLayout.DisplayFormat references a property that doesn't exist. " + e.Message;
            }

        }

        #region IDictionaryRecord implementation

        /// <summary>
        /// The link-table store is created on first access and cached in linkTableStore. It is
        /// wired to GetLinkTable and SetLinkTable, and both throw ArgumentOutOfRangeException for
        /// every name, so this record offers no link tables. The explicit implementation keeps the
        /// member off FormLayout's public surface.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables { get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); } } 
        private KeyValueStore<string, ILinkTable> linkTableStore;
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
             // Every name is rejected, because this record has no link tables to store into.
             throw new ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
             // Every name is rejected, because this record has no link tables to read.
             throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Same arrangement for dictionary lists: created on first access, cached in
        /// dictionaryTableStore, and backed by two delegates that reject every name.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists { get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); } } 
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
             // Every name is rejected; there are no dictionary lists to store.
             throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
             // Every name is rejected; there are no dictionary lists to read.
             throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
        #endregion IDictionaryRecord implementation
    }
}
