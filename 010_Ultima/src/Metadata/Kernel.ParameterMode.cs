using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Ultima.ClassDescriptors;
using Ultima.Localization;
using Ultima.EditableObjects;
using System.Diagnostics;
using System.Runtime.Serialization;




namespace Ultima.Metadata
{
    /// <summary>
    /// Represents the editable, serializable object for the <see cref="ParameterMode"/> entity in Ultima.
    /// </summary>
    [Serializable]
    [Table(Name = "KERNEL.PARAM_MODES")]
    [LocalizedDisplayName(typeof(ParameterMode), "Ultima.Metadata.Classes.Resources", "ParameterMode")]
    public class ParameterMode :
        IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IRevertibleChangeTracking, IEquatable<ParameterMode>
    {
        #region Properties
        /// <summary>
        /// These names are used in switch labels, in PropertyChanged and PropertyChanging args, and
        /// in the descriptor. They must stay equal to the C# property names, because listeners
        /// match on them.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";

        /// <summary>
        /// The wrapper holds the current value and its change tracking. IsIDChanged, BeginEdit,
        /// AcceptChanges and RejectChanges all work through it.
        /// </summary>
        private EditableValue<long> idValue;
        /// <summary>
        /// Object's identity..
        /// Required. Maps to column ID in table KERNEL.PARAM_MODES. Identity.
        /// </summary>
        [Browsable(true),
        LocalizedDisplayName(typeof(ParameterMode), "Ultima.Metadata.Classes.Resources", "ParameterMode_ID"),
        Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
        public long ID
        {
            get
            {
                return this.idValue.Value;
            }
            set
            {
                // The events fire only when the new value differs from the current one, so
                // assigning the same value is silent.
                if (idValue.NotEqualsTo(value))
                {
                    // PropertyChanging must come before the write and PropertyChanged after it, so
                    // handlers see the old value first and the new value second.
                    OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        private EditableValue<string> nameValue;
        /// <summary>
        /// Name..
        /// Required. Maps to column NAME in table KERNEL.PARAM_MODES. Name.
        /// </summary>
        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(ParameterMode), "Ultima.Metadata.Classes.Resources", "ParameterMode_Name")]
        public string Name
        {
            get
            {
                return this.nameValue.Value;
            }
            set
            {
                if (nameValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }



        /// <summary>
        /// Readonly property indicating whether ID has been changed to a value
        /// different from the value stored in the database.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get { return this.idValue.IsChanged; }
        }

        /// <summary>
        /// Readonly property indicating whether Name has been changed to a value
        /// different from the value stored in the database.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        {
            get { return this.nameValue.IsChanged; }
        }

        #endregion
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterMode"/> class.
        /// </summary>
        public ParameterMode() : base()
        {
            this.idValue = new EditableValue<long>();

            this.nameValue = new EditableValue<string>();

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterMode"/> class. This is a copy constructor.
        /// </summary>
        /// <param name="other">The instance that is to be copied.</param>
        public ParameterMode(ParameterMode other) : this()
        {
            // A null source leaves the defaults set by this(). Only the two values are carried
            // over; Saved and Initialized start false on the copy.
            if (other != null)
            {
                // New wrapper objects are created, so edits on the copy go to different
                // EditableValue instances than the source's.
                this.idValue = new EditableValue<long>(other.idValue);

                this.nameValue = new EditableValue<string>(other.nameValue);

            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterMode"/> class.
        /// This constructor used by the serialization engine during deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected ParameterMode(SerializationInfo info, StreamingContext context)
        {
            // The keys "S" and "I" must match those written in GetObjectData. This constructor
            // does not chain to this(), so every field it needs is set here; linkTableStore and
            // dictionaryTableStore stay null until first use.
            saved = info.GetBoolean("S");

            initialized = info.GetBoolean("I");

            // The second argument of each StreamingContext is an index (0 for ID, 1 for Name) that
            // tells the two EditableValue wrappers apart inside the one SerializationInfo.
            // GetObjectData passes the same indexes, so changing or reordering them on one side
            // only would make a wrapper read the other's data.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));

            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));

        }
        #endregion

#region ISerializable Members 
        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {

            // Saved and Initialized travel under the short keys "S" and "I". Renaming a key here
            // breaks reading of data written with the old key.
            info.AddValue("S", saved);

            info.AddValue("I", initialized);
            // Pairs with the deserialization constructor: ID is written with index 0 and Name with
            // index 1. A new column needs its own unused index here and the same index in that
            // constructor.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));

            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));

        }

#endregion ISerializable Members 

        #region ICloneable Members 

        /// <summary>
        /// Creates a clone of this object.
        /// </summary>
        /// <returns>A new object that is a copy of this instance</returns>
        object ICloneable.Clone()
        {
            // Goes through the copy constructor, so the clone has the same ID and Name values but
            // Saved and Initialized are false.
            return new ParameterMode(this);
        }

        #endregion //ICloneable Members 

        #region IRevertibleChangeTracking Members


        /// <summary>
        /// The row has been rejected. For each item that is changed we will call 
        /// beginedit for that item this will cause the value to revert to the last
        /// known good record. 
        /// In the case where the object has been added and not saved, rejectchanges 
        /// would mean that the item would be removed, the older version of the framework
        /// handled this by actually removing it but this violates the entire basis of 
        /// having a rejectchanges. As such if the item is not current the changetracking
        /// will remain for that row. However each item will have been rejected. Its up 
        /// the implementing codebase to handle rows that are not current.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (IsChanged)
            {
                // Event args with a null property name tell listeners that every property may have
                // changed. The IsChanged guard above means an unchanged object raises no events at
                // all.
                OnPropertyChanging(allPropertiesChangingArgs);

                // Each wrapper reverts on its own, so after this call IsChanged is false only if
                // both wrappers report no change.
                this.idValue.RejectChanges();
                this.nameValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts all changes made to the object. For 
        /// each item with changes, calls acceptchanges.
        /// The row should be saved already since acceptchanges
        /// does not guarantee objectstate is set appropriately. 
        /// Framework should take care of it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Skipped entirely when nothing is changed, so no events are raised in that case.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);

                this.idValue.AcceptChanges();
                this.nameValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// check to see if our item is changed and we are annotated
        /// to be using change tracking.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // The non-short-circuit | evaluates both wrappers; the result is true if either
                // one reports a change.
                return this.idValue.IsChanged |
                        this.nameValue.IsChanged;
            }
        }

        #endregion

#region IEditableObject Members

        /// <summary>
        /// column vales being edited in a transaction.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
        {
            // Each column keeps its own edit state. A new column must be added here, in
            // CancelEdit, in EndEdit, in AcceptChanges, in RejectChanges and in IsChanged.
            this.idValue.BeginEdit();
            this.nameValue.BeginEdit();
        }

        /// <summary>
        /// cancel changes to column values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
        {
            this.idValue.CancelEdit();
            this.nameValue.CancelEdit();
        }

        /// <summary>
        /// end edit to current column values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
        {
            this.idValue.EndEdit();
            this.nameValue.EndEdit();
        }

        #endregion
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="args">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        #endregion
        #region INotifyPropertyChanging Members

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises the <see cref="PropertyChanging"/> event.
        /// </summary>
        /// <param name="args">The <see cref="PropertyChangingEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, args);
            }
        }
        
        #endregion

        #region IDictionaryRecord Members

        /// <summary>
        /// Serialized under key "S" and not copied by the copy constructor.
        /// </summary>
        private bool saved;
        /// <summary>
        /// Sets or gets whether the instance has been saved to the server.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get { return saved; }
            set { saved = value; }
        }

        /// <summary>
        /// Serialized under key "I". It is reachable only through the IEntity interface because the
        /// property is implemented explicitly.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Sets or gets whether the instance has been initialized.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            get { return initialized; }
            set { initialized = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property with the specified key.
        /// </summary>
        /// <value>property value.</value>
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
        /// Determine whether the specified property is changed.
        /// </summary>
        /// <returns><c>true</c> if changed, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentOutOfRangeException">property not found.</exception>
        public bool IsPropertyChanged(string propertyName)
        {
            // Names must match the constants exactly and are case-sensitive. "id", null or an
            // unknown name throws ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;

                case namePropertyName:
                    return IsNameChanged;

                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="propertyName">property name.</param>
        /// <returns>property value.</returns>
        /// <exception cref="ArgumentOutOfRangeException">property not found.</exception>
        private object GetPropertyValue(string propertyName)
        {
            // Reads the wrapper directly; unknown names, including null, throw
            // ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case idPropertyName:
                    return this.idValue.Value;
                
                case namePropertyName:
                    return this.nameValue.Value;
                
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Sets the property value.
        /// </summary>
        /// <param name="propertyName">property name.</param>
        /// <param name="value">property value.</param>
        /// <exception cref="ArgumentOutOfRangeException">property not found.</exception>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // Writes straight to the wrapper, so no PropertyChanging or PropertyChanged
                    // event is raised on this path. Unboxing null throws NullReferenceException,
                    // and a boxed int or any other non-long throws InvalidCastException.
                    idValue.Value = (long)value;
                    return;
                
                case namePropertyName:
                    // A null value is accepted; a non-string value throws InvalidCastException.
                    nameValue.Value = (string)value;
                    return;
                
                default :
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion

        #region Equals

        /// <summary>
        /// Determines whether this instance and another object have the same value.
        /// </summary>
        /// <param name="other">Another object to compare to.</param>
        /// <returns>
        /// true if obj and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        public override bool Equals(object other)
        {
            // A null argument or an object of any other type makes the cast yield null, so the
            // result is false.
            return this.Equals(other as ParameterMode);
        }

        /// <summary>
        /// Determines whether this instance and another instance have the same value.
        /// </summary>
        /// <param name="other">Another instance to compare to.</param>
        /// <returns>
        /// true if obj and this instance are the same instance; otherwise, false.
        /// </returns>
        public bool Equals(ParameterMode other)
        {
            // With no == overload in this class this is a reference test for null.
            if (other == null)
            {
                return false;
            }
            else if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }
            else if (!other.nameValue.Equals(this.nameValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the same two wrappers that Equals compares, so equal instances give equal
            // hashes. The XOR with a fixed seed leaves the result dependent on the current values.
            // Editing ID or Name changes the hash, so an instance held as a key in a hash set or
            // dictionary must not be edited.
            return 19088743 ^ this.idValue.GetHashCode() ^
                this.nameValue.GetHashCode();
        }

        #endregion

        #region Class Descriptor

        /// <summary>
        /// The class descriptor for table KERNEL.PARAM_MODES.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// The class descriptor for table KERNEL.PARAM_MODES.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced),
        Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // A new descriptor object is built on every get, so two reads are never the same
                // reference. Callers must compare descriptors by ID or Guid, not by reference, and
                // changes made to a returned descriptor are lost.
                return new DictionaryDescriptor
                {
                    ID = 155,
                    Name = "ParameterMode",
                    Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode"),
                    Type = typeof(ParameterMode),
                    ImplementedInterfaces = new List<string>{"IDictionaryRecord", },
                    TableName = "KERNEL.PARAM_MODES",
                    MapObjectName = "KERNEL.PARAM_MODES",
                    SequenceName = "KERNEL.PARAM_MODES_SEQ",
                    Comments = @"Parameter modes.",
                    Guid = new Guid("4967fd41-489b-be2f-4905-7e7014d01131"),

                    DisplayFormat = ValueDisplayFormat,
                    IsCached = true,
                    IsSmall = true,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = namePropertyName,
                    ParentProperty = string.Empty,

                    FilterProperties =
                        new List<string>
                        {
                            idPropertyName, 
                            namePropertyName, 
                        },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,

                    Properties =
                        new List<DictionaryPropertyDescriptor>
                        {
                            new DictionaryPropertyDescriptor
                            {
                                // The lookup descriptors below list the same two property names,
                                // ID and Name.
                                ID = 0,
                                Name = idPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode_ID"),
                                Type = PropertyTypes.Integer,
                                ColumnName = idPropertyName,
                                DefaultValue = string.Empty,
                                Comments = @"Identity.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            }, 
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode_Name"),
                                Type = PropertyTypes.String,
                                ColumnName = @"NAME",
                                DefaultValue = string.Empty,
                                Comments = @"Name.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = true
                            }
                        },
                    LookupProperties =
                        new List<LookupPropertyDescriptor> 
                        {
                            new LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = idPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode_Lookup__ID"),
                                Comments = null
                            }, 
                                   new LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode_Lookup__Name"),
                                Comments = null
                            }
                        },
                    Constants =
                        new List<DictionaryConstantDescriptor>()
                        {
                            new DictionaryConstantDescriptor
                            {
                                // The Value entries are taken from the Constants class (1, 2 and
                                // 3), so the descriptor follows any change there.
                                ID = 0,
                                Name = "None",
                                Value =  ParameterMode.Constants.None,
                                Comments = @"The script doesn't support parameters"
                            }
                            ,
                            new DictionaryConstantDescriptor
                            {
                                ID = 0,
                                Name = "UseParameters",
                                Value =  ParameterMode.Constants.UseParameters,
                                Comments = @"The script uses parameters"
                            }
                            ,
                            new DictionaryConstantDescriptor
                            {
                                ID = 0,
                                Name = "UseForm",
                                Value =  ParameterMode.Constants.UseForm,
                                Comments = @"The script uses custom parameter form"
                            }
                        }
                };
            }
        }
        #endregion

        #region Functions

        #region DescriptorLocator

        /// <summary>
        /// Exported through MEF under "DescriptorLocator" as a function from id to descriptor. Only
        /// id 155, the ID of this class's descriptor, is answered here.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                // The value 155 matches the ID set in the descriptor below; the case label and the
                // ID must change together.
                case 155:
                    // Builds the same descriptor as StaticClassDescriptor. The two initializers
                    // must be kept identical, or discovery through "AllDescriptors" and lookup by
                    // id will describe the class differently.
                    return new DictionaryDescriptor
                    {
                        ID = 155,
                        Name = "ParameterMode",
                        Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode"),
                        Type = typeof(ParameterMode),
                        ImplementedInterfaces = new List<string>{"IDictionaryRecord", },
                        TableName = "KERNEL.PARAM_MODES",
                        MapObjectName = "KERNEL.PARAM_MODES",
                        SequenceName = "KERNEL.PARAM_MODES_SEQ",
                        Comments = @"Parameter modes.",
                        Guid = new Guid("4967fd41-489b-be2f-4905-7e7014d01131"),

                        DisplayFormat = ValueDisplayFormat,
                        IsCached = true,
                        IsSmall = true,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = false,
                        DefaultSearchProperty = namePropertyName,
                        ParentProperty = string.Empty,

                        FilterProperties =
                            new List<string>
                            {
                                idPropertyName, 
                                namePropertyName, 
                            },
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null,

                        Properties =
                            new List<DictionaryPropertyDescriptor>
                            {
                                new DictionaryPropertyDescriptor
                                {
                                    ID = 0,
                                    Name = idPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode_ID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = idPropertyName,
                                    DefaultValue = string.Empty,
                                    Comments = @"Identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false
                                }, 
                                new DictionaryPropertyDescriptor
                                {
                                    ID = 0,
                                    Name = namePropertyName,
                                    Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode_Name"),
                                    Type = PropertyTypes.String,
                                    ColumnName = @"NAME",
                                    DefaultValue = string.Empty,
                                    Comments = @"Name.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = true
                                }
                            },
                        LookupProperties =
                            new List<LookupPropertyDescriptor> 
                            {
                                new LookupPropertyDescriptor
                                {
                                    ID = 0,
                                    Name = idPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode_Lookup__ID"),
                                    Comments = null
                                }, 
                                       new LookupPropertyDescriptor
                                {
                                    ID = 0,
                                    Name = namePropertyName,
                                    Caption = ResourceHelper.GetString(typeof(ParameterMode).Assembly, "Ultima.Metadata.Classes.Resources", "ParameterMode_Lookup__Name"),
                                    Comments = null
                                }
                            },
                        Constants =
                            new List<DictionaryConstantDescriptor>()
                            {
                                new DictionaryConstantDescriptor
                                {
                                    ID = 0,
                                    Name = "None",
                                    Value =  ParameterMode.Constants.None,
                                    Comments = @"The script doesn't support parameters"
                                }
                                ,
                                new DictionaryConstantDescriptor
                                {
                                    ID = 0,
                                    Name = "UseParameters",
                                    Value =  ParameterMode.Constants.UseParameters,
                                    Comments = @"The script uses parameters"
                                }
                                ,
                                new DictionaryConstantDescriptor
                                {
                                    ID = 0,
                                    Name = "UseForm",
                                    Value =  ParameterMode.Constants.UseForm,
                                    Comments = @"The script uses custom parameter form"
                                }
                            }
                    };
            }

            // Any id other than 155 gets null, not an exception.
            return null;
        } 
        #endregion DescriptorLocator

        #region IComparableEntity Members

        /// <summary>
        /// Gets the friendly display format string for this instance.
        /// </summary>
        /// <returns>The name or unable to display friendly string.</returns>
        /// <seealso cref="IComparableEntity.DisplayFormat" />
        public override string ToString()
        {
            try
            {
                // This instance is the source for the placeholders in ValueDisplayFormat, "{Name}"
                // here. A FormatException is traced and turned into a message so ToString does not
                // throw for a bad format; any other exception still propagates.
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            }
            catch (FormatException ex)
            {
                Trace.WriteLine(ex.ToString());
                // Returned as the display text in place of a formatted value.
                return string.Format("ParameterMode.DisplayFormat references a property that doesn't exist. {0}", ex.Message);
            }
        }
        #endregion

        #region constants


        /// <summary>
        /// Display Format String.
        /// </summary>
        public const string ValueDisplayFormat = @"{Name}";

        /// <summary>
        /// Constants defined on this class.
        /// </summary>
        public static class Constants
        {

            /// <summary>
            /// The script doesn't support parameters
            /// </summary>
            public const long None = 1L;

            /// <summary>
            /// The script uses parameters
            /// </summary>
            public const long UseParameters = 2L;

            /// <summary>
            /// The script uses custom parameter form
            /// </summary>
            public const long UseForm = 3L;

        }
        #endregion

        #region Relations

        #region DictionaryList References

        /// <summary>
        /// Gets the dictionary tables defined for entity this.
        /// </summary>
        /// <returns>The dictionary table list.</returns>
        /// <seealso cref="ILinkTable" />
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // Created on first access and reused afterwards. The deserialization constructor
                // does not set it, so a deserialized instance creates its own on first access.
                if (linkTableStore == null)
                {
                    linkTableStore = new KeyValueStore<string, ILinkTable>(
                        this.GetLinkTable,
                        this.SetLinkTable);
                }

                return linkTableStore;
            }
        }
        private KeyValueStore<string, ILinkTable> linkTableStore;

        /// <summary>
        /// Sets the link table.
        /// </summary>
        /// <param name="linkTableName">Name of the link table.</param>
        /// <param name="linkTableRecords">The link table records.</param>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // No link tables are defined for this class, so every name, including null, throws
            // ArgumentOutOfRangeException.
            switch (linkTableName)
            {

                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            // The same rule holds when reading: every link table name throws.
            switch (linkTableName)
            {

                default:
                    throw new ArgumentOutOfRangeException("linkTableName");

            }
        }
        #endregion

        #region DictionaryList References

        /// <summary>
        /// Gets the dictionary tables defined for entity this.
        /// </summary>
        /// <returns>The dictionary table list.</returns>
        /// <seealso cref="IDictionaryTable" />
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Created once on first access and then reused, like linkTableStore.
                if (dictionaryTableStore == null)
                {
                    dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(
                        GetDictionaryTable,
                        SetDictionaryTable);
                }

                return dictionaryTableStore;
            }
        }
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        /// <summary>
        /// Sets the link table.
        /// </summary>
        /// <param name="dictionaryTableName">Name of the dictionary table.</param>
        /// <param name="dictionaryTableRecords">The dictionary table records.</param>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // No dictionary lists are defined for this class, so every name throws
            // ArgumentOutOfRangeException.
            switch (dictionaryTableName)
            {

                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            // The same rule holds when reading: every dictionary list name throws.
            switch (dictionaryTableName)
            {

                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        #endregion



        #endregion


        #endregion

        /// <summary>
        /// The event args are created once and shared by every instance. They hold only the
        /// property name, so one object serves every raise.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);

        /// <summary>
        /// A null property name is the standard signal for "all properties"; RejectChanges and
        /// AcceptChanges use these.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    }
}
