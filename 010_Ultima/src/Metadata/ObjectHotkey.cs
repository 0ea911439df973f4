using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Drawing;
using System.Data.Linq.Mapping;
using System.Diagnostics.Contracts;
using System.Xml.XPath;
using Ultima;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using System.Linq;
using Ultima.Metadata;



namespace Ultima.Metadata
{
	/// <summary>Object hotkeys.</summary>
    [Serializable]
    [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(ObjectHotkey), "Ultima.Metadata.Classes.Resources", "ObjectHotkey")]
    [System.Data.Linq.Mapping.TableAttribute(Name="KERNEL.VOBJECT_HOTKEYS")]
	public class ObjectHotkey : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable,
		System.ComponentModel.IRevertibleChangeTracking, System.ComponentModel.IChangeTracking, System.ComponentModel.IEditableObject,
		System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEquatable<ObjectHotkey>
	{
		/// <summary>
		/// These strings are the switch cases, the event argument names and the descriptor names,
		/// so each must stay equal to its property's name. Listeners match on them.
		/// </summary>
		private const String idPropertyName = "ID";
		private const String objectIDPropertyName = "ObjectID";
		private const String hotKeyIDPropertyName = "HotKeyID";
		
		/// <summary>Container that holds the disk-backed Table and LinkTable instances that are linked from this record.</summary>
        private KeyValueStore<String, ILinkTable> linkTableStore;
		/// <summary>Container that holds the disk-backed Table and LinkTable instances that are linked from this record.</summary>
        private KeyValueStore<String, IDictionaryTable> dictionaryTableStore;

        /// <summary>Initializes a new blank instance of the ObjectHotkey class.</summary>
		public ObjectHotkey()
		{
			// ID starts at the store's default, while ObjectID and HotKeyID start at -1. This
			// matches the descriptor, where DefaultValue is "-1" for those two and empty for ID.
			idValue = new EditableValue<Int64>();
			objectIDValue = new EditableValue<Int64>(-1);
			hotKeyIDValue = new EditableValue<Int64>(-1);
		}
		
		/// <summary>Initializes a new deep copy of the ObjectHotkey class.</summary>
		/// <param name="other">Object that will be cloned to create a new instance of the ObjectHotkey class.</param>
		public ObjectHotkey(ObjectHotkey other)
			: this()
		{
			// A null source leaves the blank values set by this(). Only the three stored values
			// are copied; Saved, Initialized, HotKey and RefObject keep their blank defaults.
			if (other != null)
			{
				idValue = new EditableValue<Int64>(other.idValue);
				objectIDValue = new EditableValue<Int64>(other.objectIDValue);
				hotKeyIDValue = new EditableValue<Int64>(other.hotKeyIDValue);
			}
		}
		
        /// <summary>Hotkey identity.</summary>
        [System.Data.Linq.Mapping.ColumnAttribute(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
        [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(ObjectHotkey), "Ultima.Metadata.Classes.Resources", "ObjectHotkey_ID")]
        [Browsable(true)]
        public Int64 ID
        { 
            set
            { 
                // Events are raised only when the value really differs. Setting the same value
                // again changes nothing and notifies nobody. PropertyChanging fires before the
                // assignment, so its listeners can still read the old value.
                if (this.idValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }

            get
            { 
                return this.idValue.Value; 
            }
        }

        /// <summary>Object identity.</summary>
        [Browsable(true)]
        [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(ObjectHotkey), "Ultima.Metadata.Classes.Resources", "ObjectHotkey_ObjectID")]
        [System.Data.Linq.Mapping.ColumnAttribute(Name="REF_OBJ_ID", CanBeNull=false)]
        public Int64 ObjectID
        { 
            set
            { 
                // Same rule as ID: no events when the value is unchanged, and Changing fires
                // before the store is written.
                if (this.objectIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(objectIDPropertyChangingArgs);
                    objectIDValue.Value = value;
                    OnPropertyChanged(objectIDPropertyChangedArgs);
                }
            }

            get
            { 
                return this.objectIDValue.Value; 
            }
        }

        /// <summary>Hot key identity.</summary>
        [System.Data.Linq.Mapping.ColumnAttribute(Name="HOTKEY_ID", CanBeNull=false)]
        [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(ObjectHotkey), "Ultima.Metadata.Classes.Resources", "ObjectHotkey_HotKeyID")]
        [Browsable(true)]
        public Int64 HotKeyID
        { 
            set
            { 
                // Same rule as ID: no events when the value is unchanged, and Changing fires
                // before the store is written.
                if (this.hotKeyIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(hotKeyIDPropertyChangingArgs);
                    hotKeyIDValue.Value = value;
                    OnPropertyChanged(hotKeyIDPropertyChangedArgs);
                }
            }

            get
            { 
                return this.hotKeyIDValue.Value; 
            }
        }

        /// <summary>Hot key.</summary>
        [System.Data.Linq.Mapping.Association(IsForeignKey=true, ThisKey="HotKeyID", OtherKey="ID")]
        [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(ObjectHotkey), "Ultima.Metadata.Classes.Resources", "ObjectHotkey_HotKey")]
        public Ultima.Metadata.HotKey HotKey { get; set; }

        /// <summary>Hot key object.</summary>
        [Ultima.Localization.LocalizedDisplayNameAttribute(typeof(ObjectHotkey), "Ultima.Metadata.Classes.Resources", "ObjectHotkey_RefObject")]
        [System.Data.Linq.Mapping.Association(IsForeignKey=true, ThisKey="ObjectID", OtherKey="ID")]
        public Ultima.Metadata.MetadataObject RefObject { get; set; }
		
        //-- Change tracking.
		
		/// <summary>Gets a value indicating whether the value of the ID property has been edited.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { get { return this.idValue.IsChanged; } }
		
		/// <summary>Gets a value indicating whether the value of the ObjectID property has been edited.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsObjectIDChanged { get { return this.objectIDValue.IsChanged; } }
		
		/// <summary>Gets a value indicating whether the value of the HotKeyID property has been edited.</summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsHotKeyIDChanged { get { return this.hotKeyIDValue.IsChanged; } }

        /// <summary>Gets or sets a value indicating whether the record has ever been saved to the database.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved { get; set; }

        /// <summary>
        ///     A protected constructor only used by classes that derive this 
        ///     class to autogenerate binary serialize, so that new deserialized instances
        ///     of this class are have the correct class descriptor and entity set.
        /// </summary>
        /// <param name="info">The object that holds all the serialized data it serialized from.</param>
        /// <param name="context">The context the deserialization is occurring in.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected ObjectHotkey(SerializationInfo info, StreamingContext context)
        {
            // The keys "S" and "I" must be the same strings GetObjectData writes. A missing key
            // makes GetBoolean throw a SerializationException.
            this.Saved = info.GetBoolean("S");
            ((IEntity)this).Initialized = info.GetBoolean("I");
            
            // The number in each StreamingContext's additional field tells the three stores apart
            // inside one SerializationInfo. Field 0 is ID, 1 is ObjectID and 2 is HotKeyID, and
            // they must match the numbers used in GetObjectData, or values load into the wrong
            // property.
            this.idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
            this.objectIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 1));
            this.hotKeyIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));

            // The references are restored by type from the same keys written in GetObjectData. A
            // null stored there comes back as null.
            this.HotKey = (HotKey)info.GetValue("HotKey", typeof(HotKey));
            this.RefObject = (MetadataObject)info.GetValue("RefObject", typeof(MetadataObject));
        }

        /// <summary>
        ///     Used to set the values of the serialization info object with
        ///     serialized values created from properties of this object.
        /// </summary>
        /// <param name="info">The object to store serialization values.</param>
        /// <param name="context">The context the serialization is occurring in.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Saved and Initialized are written under short keys that the protected constructor
            // reads back. Rename a key in both places or in neither.
            info.AddValue("S", Saved);
            info.AddValue("I", ((IEntity)this).Initialized);
            
            // These indexes must match the deserialization constructor: 0 for ID, 1 for ObjectID
            // and 2 for HotKeyID. Renumbering one side alone swaps or loses values on load.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.objectIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.hotKeyIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            
            // The referenced HotKey and RefObject travel with the record as whole object graphs.
            // Each must be null or of a serializable type, or serialization throws.
            info.AddValue("HotKey", this.HotKey);
            info.AddValue("RefObject", this.RefObject);
        }

        /// <summary>Creates a deep copy of this object.</summary>
        object ICloneable.Clone()
        {
            // The clone goes through the copy constructor, so it carries the three stored values
            // but not Saved, Initialized or the two references.
            return new ObjectHotkey(this);
        }

        /// <summary>Reverts all property values to their last accepted state.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Nothing is raised when no store is changed. Otherwise a single pair of events with a
            // null property name replaces three per-property notifications.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                objectIDValue.RejectChanges();
                hotKeyIDValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>Accepts the current property values as their original state.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // As in RejectChanges, a record with no edits raises no events. One null-named pair
            // then covers all three properties.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                objectIDValue.AcceptChanges();
                hotKeyIDValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>Gets a value indicating whether any property value has been edited.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsChanged
        {
            // All three flags are read. The result is true if any one store has been edited since
            // it was last accepted.
            get { return idValue.IsChanged | objectIDValue.IsChanged | hotKeyIDValue.IsChanged; }
        }

        /// <summary>Begins an edit on all property values.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // All three stores begin an edit together, so CancelEdit and EndEdit act on the whole
            // record at once.
            idValue.BeginEdit();
            objectIDValue.BeginEdit();
            hotKeyIDValue.BeginEdit();
        }

        /// <summary>Discards the changes made since the last BeginEdit call.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Each store goes back to its value at BeginEdit.
            idValue.CancelEdit();
            objectIDValue.CancelEdit();
            hotKeyIDValue.CancelEdit();
        }

        /// <summary>Commits the changes made since the last BeginEdit call.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Each store keeps its current value and ends the edit.
            idValue.EndEdit();
            objectIDValue.EndEdit();
            hotKeyIDValue.EndEdit();
        }

		
//-- IEntity and IBusinessObject startup code. --------------------------------
		
        private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        /// <summary>
        /// The argument objects are static and immutable, so all instances share them instead of
        /// allocating one per change.
        /// </summary>
        private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static readonly PropertyChangingEventArgs objectIDPropertyChangingArgs = new PropertyChangingEventArgs(objectIDPropertyName);
        private static readonly PropertyChangedEventArgs objectIDPropertyChangedArgs = new PropertyChangedEventArgs(objectIDPropertyName);
        private static readonly PropertyChangingEventArgs hotKeyIDPropertyChangingArgs = new PropertyChangingEventArgs(hotKeyIDPropertyName);
        private static readonly PropertyChangedEventArgs hotKeyIDPropertyChangedArgs = new PropertyChangedEventArgs(hotKeyIDPropertyName);
        /// <summary>
        /// A null property name in these arguments means all properties may have changed, so bound
        /// listeners refresh every value.
        /// </summary>
        private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        
        #region IBusinessObject Members

        /// <summary>Connects to an event listener delegate when this member is added, and disconnects it when it is removed.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Calls the event listeners connected to the PropertyChanged event if they are connected.</summary>
        /// <param name="args">Event argument object specifying which property of this object has changed.</param>
        void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // With no listeners attached, the event is skipped rather than invoked on null.
            if (PropertyChanged != null) 
                PropertyChanged(this, args);
        }

        /// <summary>Connects to an event listener delegate when this member is added, and disconnects it when it is removed.</summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>Calls the event listeners connected to the PropertyChanging event if they are connected.</summary>
        /// <param name="args">Event argument object specifying which property of this object has changed.</param>
        void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // With no listeners attached, the event is skipped rather than invoked on null.
            if (PropertyChanging != null) 
                PropertyChanging(this, args);
        }

        #endregion
        
        #region IEntity Members

        /// <summary>Gets or set whether the object has been initialized.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        bool IEntity.Initialized { get; set; }

        #endregion
		
//-- IBusinessObject Members Code. --------------------------------------------

		/// <summary>Gets or sets a property by its name as a string.</summary>
		public object this[string propertyName]
		{
			// Names are matched exactly and case-sensitively against "ID", "ObjectID" and
			// "HotKeyID". Any other name, including null, throws ArgumentOutOfRangeException.
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>Gets a value indicating whether the value of the property indicated has been changed.</summary>
		public bool IsPropertyChanged(String propertyName)
		{
			// Names are matched exactly, as in the indexer. An unknown name throws instead of
			// returning false.
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case objectIDPropertyName: return IsObjectIDChanged;
				case hotKeyIDPropertyName: return IsHotKeyIDChanged;

				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>Returns the value of a property by its property name in a string.</summary>
		/// <param name="propertyName">Name of the property to return the value of.</param>
		/// <returns>Value of the property that was referenced by name in the property name string.</returns>
		object GetPropertyValue(String propertyName)
		{
			switch (propertyName)
			{
				// The value comes back boxed as Int64, so callers must unbox it as Int64, not as
				// Int32.
				case idPropertyName: return this.idValue.Value;
				case objectIDPropertyName: return this.objectIDValue.Value;
				case hotKeyIDPropertyName: return this.hotKeyIDValue.Value;

				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>Sets the value of a property by its name in a string.</summary>
		/// <param name="propertyName">The name of the property to set the value of.</param>
		/// <param name="value">The value to set the property by name to.</param>
		void SetPropertyValue(String propertyName, object value)
		{
			switch (propertyName)
			{
				// This writes the store directly and bypasses the property setter, so no
				// PropertyChanging or PropertyChanged event is raised. The cast is an unboxing, so
				// the value must be a boxed Int64. A boxed Int32 throws InvalidCastException, and
				// null throws NullReferenceException.
				case idPropertyName: this.idValue.Value = (Int64)value; break;
				case objectIDPropertyName: this.objectIDValue.Value = (Int64)value; break;
				case hotKeyIDPropertyName: this.hotKeyIDValue.Value	= (Int64)value; break;

				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>Internal store for the ID property.</summary>
        private EditableValue<Int64> idValue;
		
		/// <summary>Internal store for the ObjectID property.</summary>
        private EditableValue<Int64> objectIDValue;
		
		/// <summary>Internal store for the HotKeyID property.</summary>
        private EditableValue<Int64> hotKeyIDValue;
		
        /// <summary>
        /// Object Referential Equality between two different object instances using all their properties.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        /// <returns>
        /// true if equal and false if not equal.
        /// </returns>
        public override bool Equals(object other)
        {
            return this.Equals(other as ObjectHotkey);
        }

        /// <summary>
        /// Check all properties between two different object instances for Value Equality.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        /// <returns>
        /// True if equal and false if not equal.
        /// </returns>
        public bool Equals(ObjectHotkey other)
        {
            if (other == null)
                return false;
            // The stores themselves are compared, not only their Value properties. What counts as
            // equal is decided by EditableValue.Equals.
            if (!other.idValue.Equals(this.idValue))
                return false;
            if (!other.objectIDValue.Equals(this.objectIDValue))
                return false;
            if (!other.hotKeyIDValue.Equals(this.hotKeyIDValue))
                return false;

            return true;
        }

        /// <summary>
        ///     Value Hash Code.
        /// </summary>
        /// <returns>
        ///     The integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is built from the same three stores that Equals compares, so equal records
            // hash alike. Because the values are settable, changing one while the record is a key
            // in a hashed collection leaves it under its old hash.
            return 
                19088743
                ^ this.idValue.GetHashCode()
                ^ this.objectIDValue.GetHashCode()
                ^ this.hotKeyIDValue.GetHashCode();
        }





		
		#region IDictionaryRecord members.
        
        /// <summary>Display format of the record.</summary>
		public const String ValueDisplayFormat = "{ID}, {HotKeyID}, {ObjectID}";
        
		#region ClassDescriptors
		
        /// <summary>Gets the ClassDescriptor for this object.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; }}
        
        /// <summary>Gets the ClassDescriptor for this object without creating an instance of the object.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // A new descriptor, with new lists and fresh resource lookups, is built on every
                // get. Callers therefore never share an instance, and changes to one copy do not
                // reach another. ClassDescriptor returns the same kind of new object on each call.
                return new DictionaryDescriptor()
                {
					ID = 203,
					Name = "ObjectHotkey",
					Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey"),
					Type = typeof(ObjectHotkey),
					ImplementedInterfaces = new List<String>(){"IDictionaryRecord"},
					TableName = "KERNEL.OBJECT_HOTKEYS",
					MapObjectName = "KERNEL.VOBJECT_HOTKEYS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Object hotkeys.",
					Guid = new Guid("e5a03427-c368-3cc4-36bd-cd17c3acc6e4"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = null,
					ParentProperty = String.Empty,
					FilterProperties = new List<String>(){idPropertyName, objectIDPropertyName, hotKeyIDPropertyName},
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<DictionaryPropertyDescriptor>()
					{
                        new DictionaryPropertyDescriptor()
                        {
                            // ColumnName must equal the Name in the matching ColumnAttribute. For
                            // ID the property name is reused because the column is also called
                            // "ID"; the other two use their literal column names.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_ID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = idPropertyName,
                            DefaultValue = String.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = objectIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_ObjectID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "REF_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Object identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = hotKeyIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_HotKeyID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "HOTKEY_ID",
                            DefaultValue = "-1",
                            Comments = "Hot key identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        }
					},
					References = new List<DictionaryReferenceDescriptor>()
					{
                        new DictionaryReferenceDescriptor()
                        {
                            // ThisKey must name the same property as the ThisKey of the matching
                            // Association attribute. GetClassDescriptor is a lambda, so the other
                            // class's descriptor is built only when asked for rather than while
                            // this one is built.
                            ID = 0,
                            Name = "HotKey",
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_HotKey"),
                            Type = "HotKey",
                            ThisKey = hotKeyIDPropertyName,
                            Comments = "Hot key.",
                            GetClassDescriptor = () => Ultima.Metadata.HotKey.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = "RefObject",
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_RefObject"),
                            Type = "MetadataObject",
                            ThisKey = objectIDPropertyName,
                            Comments = "Hot key object.",
                            GetClassDescriptor = () => MetadataObject.StaticClassDescriptor,
                        }
					},
					LookupProperties = new List<LookupPropertyDescriptor>()
					{
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_Lookup__ID"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = objectIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_Lookup__ObjectID"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = hotKeyIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_Lookup__HotKeyID"),
                            Comments = null
                        }
					},
				};
            }
        }
        #endregion ClassDescriptors
        
		#region ClassDescriptor Locater
		/// <summary>
		/// A method for getting Descriptors given their unique ID.
		/// </summary>
		/// <param name="id">Id of the class whose descriptor to get.</param>
		/// <returns>The descriptor with the given ID, or null if this class does not have it.</returns>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
			// This builds the same descriptor as StaticClassDescriptor, field for field. A change
			// to one must be copied to the other, or records found by ID will describe the class
			// differently.
			switch (id)
			{
				case 203: return new DictionaryDescriptor()
                {
					ID = 203,
					Name = "ObjectHotkey",
					Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey"),
					Type = typeof(ObjectHotkey),
					ImplementedInterfaces = new List<String>(){"IDictionaryRecord"},
					TableName = "KERNEL.OBJECT_HOTKEYS",
					MapObjectName = "KERNEL.VOBJECT_HOTKEYS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Object hotkeys.",
					Guid = new Guid("e5a03427-c368-3cc4-36bd-cd17c3acc6e4"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = null,
					ParentProperty = String.Empty,
					FilterProperties = new List<String>(){idPropertyName, objectIDPropertyName, hotKeyIDPropertyName},
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<DictionaryPropertyDescriptor>()
					{
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_ID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = idPropertyName,
                            DefaultValue = String.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = objectIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_ObjectID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "REF_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Object identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0,
                            Name = hotKeyIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_HotKeyID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "HOTKEY_ID",
                            DefaultValue = "-1",
                            Comments = "Hot key identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        }
					},
					References = new List<DictionaryReferenceDescriptor>()
					{
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = "HotKey",
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_HotKey"),
                            Type = "HotKey",
                            ThisKey = hotKeyIDPropertyName,
                            Comments = "Hot key.",
                            GetClassDescriptor = () => Ultima.Metadata.HotKey.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = "RefObject",
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_RefObject"),
                            Type = "MetadataObject",
                            ThisKey = objectIDPropertyName,
                            Comments = "Hot key object.",
                            GetClassDescriptor = () => MetadataObject.StaticClassDescriptor,
                        }
					},
					LookupProperties = new List<LookupPropertyDescriptor>()
					{
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_Lookup__ID"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = objectIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_Lookup__ObjectID"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = hotKeyIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ObjectHotkey).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectHotkey_Lookup__HotKeyID"),
                            Comments = null
                        }
					},
				};
			}
			// Any ID other than 203 returns null rather than throwing.
			return null;
		}
		#endregion
		
        #region ToString

        /// <summary>
        ///     Evaluates generic display format string of this object.
        /// </summary>
        /// <returns>
        ///     The ToString() representation of this object in a user friendly format.
        /// </returns>
        public override string ToString()
        {
            try
            {
                // The braces in ValueDisplayFormat name properties of this record.
                return ObjectHotkey.ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException exception)
            {
                // Only a FormatException is caught and turned into a message string; any other
                // exception from formatting still reaches the caller.
                Trace.WriteLine(exception.ToString());
                return "ObjectHotkey.DisplayFormat references a property that doesn't exist. " + exception.Message;
            }
        }
        #endregion ToString

        /// <summary>
        /// Gets the container that stores linked tables and link tables and retrieves them from the
        /// database as they are requested.
        /// </summary>
        IKeyValueStore<String, ILinkTable> IDictionaryRecord.LinkTables
        {
            // The store is created on first use and then reused. Its getter and setter both throw
            // for every name, because this record has no link tables.
            get { return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable)); }
        }

        /// <summary>
        /// Setter for linked tables; this record has none.
        /// </summary>
        void SetLinkTable(String linkTableName, ILinkTable linkTableRecords)
        {
            // Every name is rejected, since this record has no link tables.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Gets the link table instance referenced in the expression by name.
        /// </summary>
        /// <param name="linkTableName">Name of the link table instance to get.</param>
        /// <returns>LinkTable instance referenced in the expression by name.</returns>
        ILinkTable GetLinkTable(String linkTableName)
        {
            // Every name is rejected, since this record has no link tables.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Gets the container that stores dictionary lists and sources them from the
        /// database as they are requested.
        /// </summary>
        IKeyValueStore<String, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            // The store is created on first use and then reused. Its getter and setter both throw
            // for every name, because this record has no dictionary lists.
            get { return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable)); }
        }

        /// <summary>
        /// Setter for dictionary lists; this record has none.
        /// </summary>
        void SetDictionaryTable(String dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // Every name is rejected, since this record has no dictionary lists.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Gets the dictionary table instance referenced in the expression by name.
        /// </summary>
        /// <param name="dictionaryTableName">Name of the dictionary table instance to get.</param>
        /// <returns>Dictionary table instance referenced in the expression by name.</returns>
        IDictionaryTable GetDictionaryTable(String dictionaryTableName)
        {
            // Every name is rejected, since this record has no dictionary lists.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
		#endregion
    }
}
