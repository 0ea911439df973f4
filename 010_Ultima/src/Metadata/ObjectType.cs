/*
 * Represents one row of the KERNEL.OBJECT_TYPES table as an editable business object. It also
 * carries the static metadata that describes this record type. Each property value lives in one of
 * four change-tracked EditableValue fields. Property setters, the string indexer, accept/reject,
 * begin/cancel/end edit, serialization, equality and hashing all work on those same four fields in
 * the same order, and the property setters and AcceptChanges/RejectChanges raise PropertyChanging
 * before a change and PropertyChanged after it. Two static members build the descriptor for class
 * id 154: one exposes it as a property and one looks it up by id. A static table maps the numeric
 * metadata type ids named in the nested Constants class to CLR types.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Linq;

using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	///	Тип объекта.
	/// </summary>
	[Serializable()]
	[Localization.LocalizedDisplayName(typeof(ObjectType), "Ultima.Metadata.Classes.Resources", "ObjectType")]
	[System.Data.Linq.Mapping.Table(Name="KERNEL.OBJECT_TYPES")]
	public class ObjectType: IDictionaryRecord, EditableObjects.IBusinessObject, EditableObjects.IEntity, System.Runtime.Serialization.ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<ObjectType>
	{
		/// <summary>
		/// These are the four property names that the string switches and the static event args
		/// also spell out as literals. Renaming a property means changing every one of these spots
		/// together. Otherwise the indexer and IsPropertyChanged throw ArgumentOutOfRangeException
		/// for the new name, and bound listeners receive notifications under the old name.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string tableNamePropertyName = "TableName";
		private const string descriptionPropertyName = "Description";

		/// <summary>
		/// Each public property keeps its value in one of these wrappers, which also answer
		/// IsChanged and receive the AcceptChanges, RejectChanges, BeginEdit, CancelEdit and
		/// EndEdit calls. No other instance state holds property values, so copying, serializing,
		/// comparing and hashing an object all come down to these four fields, always in the order
		/// ID, Name, TableName, Description.
		/// </summary>
		private EditableObjects.EditableValue<Int64> idValue;
		private EditableObjects.EditableValue<String> nameValue;
		private EditableObjects.EditableValue<String> tableNameValue;
		private EditableObjects.EditableValue<String> descriptionValue;

		/// <summary>
		/// saved backs the Saved property and initialized backs the explicit IEntity.Initialized
		/// property. Both are written to and read from the serialization stream under the keys "S"
		/// and "I". Neither is copied by the copy constructor or examined by Equals and
		/// GetHashCode, so a clone starts with both false, and two objects with different flags can
		/// still compare equal.
		/// </summary>
		private bool saved;
		private bool initialized;

		#region Конструкторы
		
		/// <summary>
		/// This parameterless constructor is used directly and also as the first step of the copy
		/// constructor. It sets each wrapper to its type's default value and leaves saved and
		/// initialized at false.
		/// </summary>
		public ObjectType()
		{
			idValue = default(EditableObjects.EditableValue<Int64>);
			nameValue = default(EditableObjects.EditableValue<String>);
			tableNameValue = default(EditableObjects.EditableValue<String>);
			descriptionValue = default(EditableObjects.EditableValue<String>);
		}
	    
		/// <summary>
		/// Builds a copy by constructing a new EditableValue from each of the other object's four
		/// wrappers, so the copy holds its own wrappers rather than sharing them. A null source is
		/// accepted and simply keeps the defaults set by the parameterless constructor. The saved
		/// and initialized flags, the event subscribers and the lazily created link and dictionary
		/// stores are not carried over.
		/// </summary>
		public ObjectType(ObjectType other): this()
		{
			if (other != null)
			{
				idValue = new EditableObjects.EditableValue<Int64>(other.idValue);
				nameValue = new EditableObjects.EditableValue<String>(other.nameValue);
				tableNameValue = new EditableObjects.EditableValue<String>(other.tableNameValue);
				descriptionValue = new EditableObjects.EditableValue<String>(other.descriptionValue);
			}
		}
		
		/// <summary>
		/// The formatter calls this deserialization constructor through ISerializable. It reads "S"
		/// and "I" first, then rebuilds each wrapper from the same SerializationInfo. Each wrapper
		/// gets a StreamingContext that keeps the incoming state and puts an index from 0 to 3 in
		/// the Additional slot. GetObjectData writes the same index for the same field (0 for ID, 1
		/// for Name, 2 for TableName, 3 for Description), so the two methods must keep these pairs
		/// identical.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected ObjectType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new EditableObjects.EditableValue<Int64>(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
			nameValue = new EditableObjects.EditableValue<String>(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
			tableNameValue = new EditableObjects.EditableValue<String>(info, new System.Runtime.Serialization.StreamingContext(context.State, 2));
			descriptionValue = new EditableObjects.EditableValue<String>(info, new System.Runtime.Serialization.StreamingContext(context.State, 3));
		}
	#endregion		

	    #region Методы
		
		/// <summary>
		/// Writes the object for ISerializable. The two flags go in under "S" and "I", and then
		/// each wrapper writes itself into the shared SerializationInfo with its own index in the
		/// context's Additional slot. That index runs from 0 for ID to 3 for Description and
		/// matches the reads in the deserialization constructor.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
			tableNameValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 2));
			descriptionValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 3));
		}
		
		/// <summary>
		/// This explicit ICloneable implementation goes through the copy constructor. A clone
		/// therefore has the same four values, no event handlers and false saved and initialized
		/// flags, and callers must cast the object result back to ObjectType.
		/// </summary>
		object ICloneable.Clone()
		{ 
			return new ObjectType(this); 
		}
		#endregion

	   	/// <summary>
	   	/// Отменяет изменение всех свойств бизнес-объекта на значения, загруженные с сервера.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// The IsChanged guard means an unchanged object raises no events at all. When
			// something has changed, PropertyChanging fires once with a null property name,
			// meaning every property, then all four wrappers are reverted, and PropertyChanged
			// fires once with a null name. Listeners therefore see one pair of notifications
			// rather than one per property, even if only one value actually moves back.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				tableNameValue.RejectChanges();
				descriptionValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
	   	/// <summary>
	   	/// Фиксирует изменение всех свойств бизнес-объекта на текущие значения.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Uses the same pattern as RejectChanges. Nothing happens and no events fire when
			// IsChanged is false. Otherwise there is one all-properties PropertyChanging, then
			// AcceptChanges on each wrapper in field order, then one all-properties
			// PropertyChanged.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				tableNameValue.AcceptChanges();
				descriptionValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

	   	/// <summary>
	   	/// Получает значение, показывающее, было ли изменено значение хотя бы одного из свойств бизнес-объекта.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public bool IsChanged
		{ 
			// The non-short-circuit | evaluates all four wrappers' IsChanged getters on every
			// read. The result is true when any of them reports a change. For example, editing
			// only Description gives false | false | false | true, which is true.
			get { return idValue.IsChanged | nameValue.IsChanged | tableNameValue.IsChanged | descriptionValue.IsChanged; } 
		}

	   	/// <summary>
	   	/// Начинает пакетный режим внесения изменений в бизнес-объекте.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void BeginEdit() 
		{
			// Forwards to the four wrappers in field order. None of BeginEdit, CancelEdit or
			// EndEdit raises PropertyChanging or PropertyChanged, so values that CancelEdit puts
			// back are not announced to bound listeners by this class, unlike AcceptChanges and
			// RejectChanges.
			idValue.BeginEdit();
			nameValue.BeginEdit();
			tableNameValue.BeginEdit();
			descriptionValue.BeginEdit();
		}

	   	/// <summary>
	   	/// Отменяет все внесенные с момента BeginEdit изменения в бизнес-объект.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void CancelEdit() 
		{
			// Forwards the cancel to each wrapper in field order. No notification is raised here,
			// whatever values the wrappers restore.
			idValue.CancelEdit();
			nameValue.CancelEdit();
			tableNameValue.CancelEdit();
			descriptionValue.CancelEdit();
		}

	   	/// <summary>
	   	/// Заканчивает пакетный режим внесения изменений в бизнес-объекте.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void EndEdit() 
		{
			// Forwards the end of the edit to each wrapper in the same order. It raises no
			// notifications and leaves saved and initialized untouched.
			idValue.EndEdit();
			nameValue.EndEdit();
			tableNameValue.EndEdit();
			descriptionValue.EndEdit();
		}
		
		/// <summary>
		/// Each property's event args are created once and shared by every instance, so raising a
		/// notification allocates nothing. The string in each pair must match its public property
		/// name exactly, because listeners compare against that name.
		/// </summary>
		private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

		private static readonly PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
		private static readonly PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");

		private static readonly PropertyChangingEventArgs tableNamePropertyChangingArgs = new PropertyChangingEventArgs("TableName");
		private static readonly PropertyChangedEventArgs tableNamePropertyChangedArgs = new PropertyChangedEventArgs("TableName");

		private static readonly PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs("Description");
		private static readonly PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs("Description");

		/// <summary>
		/// A null property name is the INotifyPropertyChanged convention for "every property
		/// changed". AcceptChanges and RejectChanges use these two so that one event pair covers
		/// all four values.
		/// </summary>
		private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
	    
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged only when at least one handler is attached. With no subscribers
		/// the call does nothing.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if(PropertyChanged != null)
				PropertyChanged(this, args);
		}
		
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raises PropertyChanging only when a handler is attached. The setters and
		/// Accept/RejectChanges call it before touching any wrapper, so handlers still read the old
		/// values.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if(PropertyChanging != null)
				PropertyChanging(this, args);
		}
		
	    #region Свойства

	   	/// <summary>
	   	/// Вызов процедур записи происходит.
	   	/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool Saved
		{
			// A plain flag with no change notification and no effect on IsChanged. It is
			// serialized under "S", but Equals ignores it and the copy constructor and Clone drop
			// it.
			get { return saved; }
			set { saved = value; }
		}


		/// <summary>
		/// Explicit IEntity implementation over the initialized field, reachable only through that
		/// interface. Like Saved, it raises no events, is serialized under "I", and is not copied
		/// by the copy constructor.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		bool EditableObjects.IEntity.Initialized
		{
			get{ return initialized; }
			set{ initialized = value; }
		}

		/// <summary>
		/// Provides string-keyed access to the four properties through the switch helpers below.
		/// The names match exactly and case-sensitively: "ID", "Name", "TableName", "Description".
		/// Any other name, including "id" or null, throws ArgumentOutOfRangeException. The setter
		/// writes the wrapper directly and bypasses the public setters. It therefore skips the
		/// NotEqualsTo check and raises neither PropertyChanging nor PropertyChanged, although the
		/// wrapper can still report IsChanged afterwards.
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
		/// Looks up the per-property change flag using the same four names as the indexer. An
		/// unknown name throws ArgumentOutOfRangeException rather than returning false, so callers
		/// iterating over arbitrary names must stay within these four.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch(propertyName)
			{
				case "ID":
					return IsIDChanged;
				case "Name":
					return IsNameChanged;
				case "TableName":
					return IsTableNameChanged;
				case "Description":
					return IsDescriptionChanged;
			}
			// Reached for any name no case matched, including null, since a switch on a null
			// string matches no case label.
			throw new ArgumentOutOfRangeException("propertyName");
		}
		
		/// <summary>
		/// Returns the wrapper's current value boxed as object. ID comes back as a boxed Int64 and
		/// the other three as strings, which may be null.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch(propertyName)
			{
				case "ID":
					return idValue.Value;
				case "Name":
					return nameValue.Value;
				case "TableName":
					return tableNameValue.Value;
				case "Description":
					return descriptionValue.Value;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}
		
		/// <summary>
		/// The casts decide which values this accepts. "ID" needs a boxed Int64: a boxed int such
		/// as 5 throws InvalidCastException, and null throws NullReferenceException on unboxing.
		/// The three string properties take any string or null. Unknown names reach the default
		/// branch and throw ArgumentOutOfRangeException before anything is stored.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName)
			{
				case "ID":
					idValue.Value = (Int64)value;
					break;
				case "Name":
					nameValue.Value = (String)value;
					break;
				case "TableName":
					tableNameValue.Value = (String)value;
					break;
				case "Description":
					descriptionValue.Value = (String)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// The as-cast turns null and any argument that is not an ObjectType into null, which the
		/// typed overload then reports as not equal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as ObjectType);
		}

	   	/// <summary>
	   	/// Определяет, идентичен ли данный экземпляр типа Metadata.ObjectType другому экземпляру.
	   	/// </summary>
		public bool Equals(ObjectType other)
		{	
			// The null test is a reference comparison, since the class declares no == operator.
			if( other == null )
				return false;
			
			// Compares only the four wrappers, in field order, and stops at the first mismatch.
			// What counts as equal for a wrapper is decided by EditableValue.Equals. The saved and
			// initialized flags play no part, so an object and its clone compare equal when their
			// wrappers do.
			if( !other.idValue.Equals(idValue) )
				return false;
			if( !other.nameValue.Equals(nameValue) )
				return false;
			if( !other.tableNameValue.Equals(tableNameValue) )
				return false;
			if( !other.descriptionValue.Equals(descriptionValue) )
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// XORs a fixed seed with the four wrapper hashes. Objects whose wrappers are all equal
			// get the same result, provided EditableValue keeps its Equals and GetHashCode
			// consistent. The hash is derived from the current values, so it changes whenever a
			// property is set through either the setters or the indexer.
			return 0x1234567 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ tableNameValue.GetHashCode() ^ descriptionValue.GetHashCode();
		}

	   	/// <summary>
	   	/// Номер объекта.
	   	/// </summary>
		[System.ComponentModel.Browsable(true)]
	    [System.Data.Linq.Mapping.Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Localization.LocalizedDisplayName(typeof(ObjectType), "Ultima.Metadata.Classes.Resources", "ObjectType_ID")]
		public Int64 ID
		{
			get { return idValue.Value; }
			set 
			{ 
				// Assigning the value already held does nothing: no events fire and IsIDChanged
				// stays as it was. Otherwise PropertyChanging fires while the old value is still
				// readable, the wrapper is updated, and then PropertyChanged fires.
				if(idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

	   	/// <summary>
	   	/// Показывает, было ли изменено значение свойства ID.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public bool IsIDChanged
		{
			// Reads only the ID wrapper. IsChanged combines this flag with the other three.
			get{ return idValue.IsChanged; }
		}

	   	/// <summary>
	   	/// Имя класса
	   	/// </summary>
		[System.ComponentModel.Browsable(true)]
	    [System.Data.Linq.Mapping.Column(Name="NAME", CanBeNull=false)]
		[Localization.LocalizedDisplayName(typeof(ObjectType), "Ultima.Metadata.Classes.Resources", "ObjectType_Name")]
		public String Name
		{
			get { return nameValue.Value; }
			set 
			{ 
				// Uses the same guard, notify, store, notify order as ID. Whether two strings
				// count as different, for example by case or culture, is decided inside
				// NotEqualsTo, not here.
				if(nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

	   	/// <summary>
	   	/// Показывает, было ли изменено значение свойства Name.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public bool IsNameChanged
		{
			// Reflects only the Name wrapper's tracking; assigning the same string again leaves it
			// untouched because the setter returns early.
			get{ return nameValue.IsChanged; }
		}

	   	/// <summary>
	   	/// Имя таблицы
	   	/// </summary>
		[System.ComponentModel.Browsable(true)]
	    [System.Data.Linq.Mapping.Column(Name="TABLE_NAME", CanBeNull=false)]
		[Localization.LocalizedDisplayName(typeof(ObjectType), "Ultima.Metadata.Classes.Resources", "ObjectType_TableName")]
		public String TableName
		{
			get { return tableNameValue.Value; }
			set 
			{ 
				// Uses the same pattern as Name. The value is stored unchanged, with no trimming
				// or validation of the table name.
				if(tableNameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(tableNamePropertyChangingArgs);
					tableNameValue.Value = value;
					OnPropertyChanged(tableNamePropertyChangedArgs);
				}
			}
		}

	   	/// <summary>
	   	/// Показывает, было ли изменено значение свойства TableName.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public bool IsTableNameChanged
		{
			// Reads only the TableName wrapper's flag.
			get{ return tableNameValue.IsChanged; }
		}

	   	/// <summary>
	   	/// Описание
	   	/// </summary>
		[System.ComponentModel.Browsable(true)]
	    [System.Data.Linq.Mapping.Column(Name="DESCRIPTION", CanBeNull=false)]
		[Localization.LocalizedDisplayName(typeof(ObjectType), "Ultima.Metadata.Classes.Resources", "ObjectType_Description")]
		public String Description
		{
			get { return descriptionValue.Value; }
			set 
			{ 
				// Uses the same guard and event order as the other setters. Listeners receive the
				// shared Description args, so every instance reports the same property name
				// string.
				if(descriptionValue.NotEqualsTo(value))
				{
					OnPropertyChanging(descriptionPropertyChangingArgs);
					descriptionValue.Value = value;
					OnPropertyChanged(descriptionPropertyChangedArgs);
				}
			}
		}

	   	/// <summary>
	   	/// Показывает, было ли изменено значение свойства Description.
	   	/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public bool IsDescriptionChanged
		{
			// Reads only the Description wrapper's flag.
			get{ return descriptionValue.IsChanged; }
		}

		#endregion
		
		/// <summary>
		/// Display template whose brace names refer to properties of this class. ToString uses it
		/// through FormatWith, and each descriptor built below uses it as DisplayFormat. A renamed
		/// Name or TableName property must therefore be renamed here too, which the ToString error
		/// text ties to a property that does not exist.
		/// </summary>
		public const string ValueDisplayFormat = "{Name} — {TableName}";

		#region Дескриптор сущности

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
		{
			// Instance access to the same descriptor that StaticClassDescriptor builds. Each read
			// creates a new descriptor object, so two reads return distinct instances with equal
			// contents.
			get{ return StaticClassDescriptor; }
		}
		
		/// <summary>
		/// Exported to MEF under the contract name "AllDescriptors", so a container importing that
		/// contract receives this descriptor alongside others exported under the same name. The
		/// getter caches nothing: every read allocates the descriptor and all its lists, parses the
		/// GUID and looks up each caption again. Callers that need the descriptor often should keep
		/// the returned object.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		public static Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor
		{
			get
			{
				Ultima.ClassDescriptors.DictionaryDescriptor descriptor = new Ultima.ClassDescriptors.DictionaryDescriptor();
				// Class id 154 must match the case label in GetDescriptorByID. That method builds
				// the same descriptor from its own separately written body, so the two bodies have
				// to be edited together.
				descriptor.ID = 154;
				descriptor.Name = "ObjectType";
				// The caption comes from the "Ultima.Metadata.Classes.Resources" resource set in
				// this assembly under the key "ObjectType". The LocalizedDisplayName attribute on
				// the class uses the same key.
				descriptor.Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType");
				descriptor.Type = typeof(ObjectType);
				descriptor.ImplementedInterfaces = new System.Collections.Generic.List<string>(){@"IDictionaryRecord"};
				// The table, map object and sequence names all refer to KERNEL.OBJECT_TYPES, the
				// same table named in the LINQ Table attribute on the class. Keeping them in step
				// keeps descriptor-driven access and the mapped class on one table.
				descriptor.TableName = "KERNEL.OBJECT_TYPES";
				descriptor.MapObjectName = "KERNEL.OBJECT_TYPES";
				descriptor.SequenceName = "KERNEL.OBJECT_TYPES_SEQ";
				descriptor.Comments = "Object types.";
				// The GUID literal is parsed on every read of the property. It is written
				// identically in GetDescriptorByID.
				descriptor.Guid = Guid.Parse(@"57374cb7-dc31-c650-62d6-ce08befe2db0");
				// Reuses ValueDisplayFormat, so descriptor-based displays and ToString show
				// records with the same template.
				descriptor.DisplayFormat = ValueDisplayFormat;
				// Of the five flags set here, only IsKernel is true; caching, small, transparent
				// translation and notification are all off for this record type.
				descriptor.IsCached = false;
				descriptor.IsSmall = false;
				descriptor.IsKernel = true;
				descriptor.TransparentTranslation = false;
				descriptor.NotificationEnabled = false;
				// Default searches use Name, and all four properties are offered as filters.
				// ParentProperty is the empty string, so no parent property is named.
				descriptor.DefaultSearchProperty = "Name";
				descriptor.ParentProperty = String.Empty;
				descriptor.FilterProperties = new System.Collections.Generic.List<string>(){@"ID", @"Name", @"TableName", @"Description"};
				descriptor.IconName = null;
				descriptor.LargeIconName = null;
				descriptor.Icon = null;
				descriptor.LargeIcon = null;
				// Holds one entry per public property, in field order. Each ColumnName repeats the
				// Column attribute name on the matching property (ID, NAME, TABLE_NAME,
				// DESCRIPTION). Each Type follows the property's CLR type: Integer for the Int64
				// ID and String for the other three. A new property needs an entry here and in
				// GetDescriptorByID.
				descriptor.Properties = new System.Collections.Generic.List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>()
				{
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						// Every nested descriptor in these lists gets ID 0, and only the class
						// descriptor carries a real id, 154. All four properties have StringSize 0
						// and an empty DefaultValue, and IsRequired is true for each, in line with
						// CanBeNull=false on their columns.
						ID = 0,
						Name = @"ID",
						Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_ID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = @"ID",
						DefaultValue = @"",
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = @"Name",
						Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Name"),
						Type = Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = @"NAME",
						DefaultValue = @"",
						Comments = "Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = @"TableName",
						Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_TableName"),
						Type = Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = @"TABLE_NAME",
						DefaultValue = @"",
						Comments = "Table name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = @"Description",
						Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Description"),
						Type = Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = @"DESCRIPTION",
						DefaultValue = @"",
						Comments = "Description.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}
				};
				// The lookup entries cover the same four properties. Their captions use resource
				// keys of the form "ObjectType_Lookup__" plus the property name, which are
				// separate from the captions of the plain property entries above.
				descriptor.LookupProperties = new System.Collections.Generic.List<Ultima.ClassDescriptors.LookupPropertyDescriptor>()
				{
					new Ultima.ClassDescriptors.LookupPropertyDescriptor()
					{
						ID = 0,
						Name = @"ID",
						Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Lookup__ID"),
						Comments = null
					},
					new Ultima.ClassDescriptors.LookupPropertyDescriptor()
					{
						ID = 0,
						Name = @"Name",
						Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Lookup__Name"),
						Comments = null
					},
					new Ultima.ClassDescriptors.LookupPropertyDescriptor()
					{
						ID = 0,
						Name = @"TableName",
						Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Lookup__TableName"),
						Comments = null
					},
					new Ultima.ClassDescriptors.LookupPropertyDescriptor()
					{
						ID = 0,
						Name = @"Description",
						Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Lookup__Description"),
						Comments = null
					}
				};
				// Lists every field of the nested Constants class with its value, in the same
				// order as that class. A constant added there appears in the descriptor only once
				// it is also listed here and in GetDescriptorByID. Some entries, such as
				// CustomReportView with 65, have no type in MetadataObjectTypes.
				descriptor.Constants = new System.Collections.Generic.List<Ultima.ClassDescriptors.DictionaryConstantDescriptor>()
				{
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						// Each constant descriptor has ID 0, a Name equal to the Constants field
						// name, and a Value read from that field, so the stored number is the
						// compiled constant. For example, ClientAppModule carries 48.
						ID = 0,
						Name = @"ClientAppModule",
						Comments = "Client app module",
						Value = ObjectType.Constants.ClientAppModule
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ClientApplication",
						Comments = "Client application",
						Value = ObjectType.Constants.ClientApplication
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ClientAssembly",
						Comments = "Client assembly",
						Value = ObjectType.Constants.ClientAssembly
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ClientModule",
						Comments = "Client module",
						Value = ObjectType.Constants.ClientModule
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"Constant",
						Comments = "Constant",
						Value = ObjectType.Constants.Constant
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"CustomReport",
						Comments = "Custom report",
						Value = ObjectType.Constants.CustomReport
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"CustomReportView",
						Comments = "Custom report view",
						Value = ObjectType.Constants.CustomReportView
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"Dictionary",
						Comments = "Dictionary",
						Value = ObjectType.Constants.Dictionary
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DictionaryCommand",
						Comments = "Dictionary command",
						Value = ObjectType.Constants.DictionaryCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DictionaryConstant",
						Comments = "Dictionary constant",
						Value = ObjectType.Constants.DictionaryConstant
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DictionaryLinkTable",
						Comments = "Dictionary link table",
						Value = ObjectType.Constants.DictionaryLinkTable
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DictionaryList",
						Comments = "Dictionary list",
						Value = ObjectType.Constants.DictionaryList
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DictionaryListCommand",
						Comments = "Dictionary list command",
						Value = ObjectType.Constants.DictionaryListCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DictionaryLookupProperty",
						Comments = "Dictionary lookup property",
						Value = ObjectType.Constants.DictionaryLookupProperty
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DictionaryProperty",
						Comments = "Dictionary property",
						Value = ObjectType.Constants.DictionaryProperty
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DictionaryToOneReference",
						Comments = "Dictionary to one reference",
						Value = ObjectType.Constants.DictionaryToOneReference
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentCommand",
						Comments = "Document command",
						Value = ObjectType.Constants.DocumentCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentCommandToSubtype",
						Comments = "Document command to subtype",
						Value = ObjectType.Constants.DocumentCommandToSubtype
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentInterface",
						Comments = "Document interface",
						Value = ObjectType.Constants.DocumentInterface
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentListCommand",
						Comments = "Document list command",
						Value = ObjectType.Constants.DocumentListCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentListCommandToType",
						Comments = "Document list command to type",
						Value = ObjectType.Constants.DocumentListCommandToType
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentLookupProperty",
						Comments = "Document lookup property",
						Value = ObjectType.Constants.DocumentLookupProperty
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentProperty",
						Comments = "Document property",
						Value = ObjectType.Constants.DocumentProperty
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentSubtype",
						Comments = "Document subtype",
						Value = ObjectType.Constants.DocumentSubtype
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentSubtypeTransactionScript",
						Comments = "Document subtype transaction script",
						Value = ObjectType.Constants.DocumentSubtypeTransactionScript
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentTablePart",
						Comments = "Document table part",
						Value = ObjectType.Constants.DocumentTablePart
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentToOneReference",
						Comments = "Document to one reference",
						Value = ObjectType.Constants.DocumentToOneReference
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentType",
						Comments = "Document type",
						Value = ObjectType.Constants.DocumentType
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"DocumentTypeTransactionScript",
						Comments = "Document type transaction script",
						Value = ObjectType.Constants.DocumentTypeTransactionScript
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"FormLayout",
						Comments = "Form layout",
						Value = ObjectType.Constants.FormLayout
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"Interface",
						Comments = "Interface",
						Value = ObjectType.Constants.Interface
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"LinkLookupProperty",
						Comments = "Link lookup property",
						Value = ObjectType.Constants.LinkLookupProperty
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"LinkProperty",
						Comments = "Link property",
						Value = ObjectType.Constants.LinkProperty
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"LinkTable",
						Comments = "Link table",
						Value = ObjectType.Constants.LinkTable
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"LinkToOneReference",
						Comments = "Link to one reference",
						Value = ObjectType.Constants.LinkToOneReference
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"MetadataTag",
						Comments = "Metadata tag",
						Value = ObjectType.Constants.MetadataTag
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"MetadataTranslation",
						Comments = "Metadata translation",
						Value = ObjectType.Constants.MetadataTranslation
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"MetadataUserComment",
						Comments = "Metadata user comment",
						Value = ObjectType.Constants.MetadataUserComment
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"MobileInterface",
						Comments = "Mobile interface",
						Value = ObjectType.Constants.MobileInterface
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"MobileService",
						Comments = "Mobile service",
						Value = ObjectType.Constants.MobileService
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ObjectHotkey",
						Comments = "Object hotkey",
						Value = ObjectType.Constants.ObjectHotkey
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"PrintForm",
						Comments = "Print form",
						Value = ObjectType.Constants.PrintForm
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"PrintFormSubTemplate",
						Comments = "Print form sub template",
						Value = ObjectType.Constants.PrintFormSubTemplate
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"PrintFormToDictionary",
						Comments = "Print form to dictionary",
						Value = ObjectType.Constants.PrintFormToDictionary
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"PrintFormToDictionaryList",
						Comments = "Print form to dictionary list",
						Value = ObjectType.Constants.PrintFormToDictionaryList
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"PrintFormToDocumentSubType",
						Comments = "Print form to document sub type",
						Value = ObjectType.Constants.PrintFormToDocumentSubType
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"PrintFormToDocumentType",
						Comments = "Print form to document type",
						Value = ObjectType.Constants.PrintFormToDocumentType
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ReportView",
						Comments = "Report view",
						Value = ObjectType.Constants.ReportView
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"Script",
						Comments = "Script",
						Value = ObjectType.Constants.Script
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ScriptResource",
						Comments = "Script resource",
						Value = ObjectType.Constants.ScriptResource
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ScriptServerAssemblyReference",
						Comments = "Script server assembly reference",
						Value = ObjectType.Constants.ScriptServerAssemblyReference
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ScriptType",
						Comments = "Script type",
						Value = ObjectType.Constants.ScriptType
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ScriptTypeServerAssemblyReference",
						Comments = "Script type server assembly reference",
						Value = ObjectType.Constants.ScriptTypeServerAssemblyReference
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ScriptUserParameter",
						Comments = "Script user parameter",
						Value = ObjectType.Constants.ScriptUserParameter
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"ServerAssembly",
						Comments = "Server assembly",
						Value = ObjectType.Constants.ServerAssembly
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"Service",
						Comments = "Service",
						Value = ObjectType.Constants.Service
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"TablePartLookupProperty",
						Comments = "Table part lookup property",
						Value = ObjectType.Constants.TablePartLookupProperty
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"TablePartProperty",
						Comments = "Table part property",
						Value = ObjectType.Constants.TablePartProperty
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"TablePartToOneReference",
						Comments = "Table part to one reference",
						Value = ObjectType.Constants.TablePartToOneReference
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"TablePartType",
						Comments = "Table part type",
						Value = ObjectType.Constants.TablePartType
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"Task",
						Comments = "Task",
						Value = ObjectType.Constants.Task
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"Total",
						Comments = "Total",
						Value = ObjectType.Constants.Total
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"TotalDimension",
						Comments = "Total dimension",
						Value = ObjectType.Constants.TotalDimension
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"TotalDriver",
						Comments = "Total driver",
						Value = ObjectType.Constants.TotalDriver
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"TotalReportView",
						Comments = "Total report view",
						Value = ObjectType.Constants.TotalReportView
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"TotalVariable",
						Comments = "Total variable",
						Value = ObjectType.Constants.TotalVariable
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"UserCommand",
						Comments = "User command",
						Value = ObjectType.Constants.UserCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"VirtualTotal",
						Comments = "Virtual total",
						Value = ObjectType.Constants.VirtualTotal
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"VirtualTotalPredicate",
						Comments = "Virtual total predicate",
						Value = ObjectType.Constants.VirtualTotalPredicate
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"VirtualTotalReportView",
						Comments = "Virtual total report view",
						Value = ObjectType.Constants.VirtualTotalReportView
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"WebService",
						Comments = "Web service",
						Value = ObjectType.Constants.WebService
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
					{
						ID = 0,
						Name = @"WebServiceParameter",
						Comments = "Web service parameter",
						Value = ObjectType.Constants.WebServiceParameter
					}
				};
				// Returns the newly built descriptor; the class keeps no reference to it.
				return descriptor;
			}
		}
		#endregion

		#region Дескриптор сущности

		/// <summary>
		/// Exported to MEF under "DescriptorLocator" as a method, so a container can call it with a
		/// class id even though the method is private. Only id 154 is answered. Every other id
		/// returns null, including the metadata type ids in Constants.
		/// </summary>
		[System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 154:
					// Builds the same descriptor as StaticClassDescriptor, field for field, and
					// creates a new instance on each call.
					Ultima.ClassDescriptors.DictionaryDescriptor descriptor = new Ultima.ClassDescriptors.DictionaryDescriptor();
					descriptor.ID = 154;
					descriptor.Name = "ObjectType";
					descriptor.Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType");
					descriptor.Type = typeof(ObjectType);
					descriptor.ImplementedInterfaces = new System.Collections.Generic.List<string>(){@"IDictionaryRecord"};
					descriptor.TableName = "KERNEL.OBJECT_TYPES";
					descriptor.MapObjectName = "KERNEL.OBJECT_TYPES";
					descriptor.SequenceName = "KERNEL.OBJECT_TYPES_SEQ";
					descriptor.Comments = "Object types.";
					descriptor.Guid = Guid.Parse(@"57374cb7-dc31-c650-62d6-ce08befe2db0");
					descriptor.DisplayFormat = ValueDisplayFormat;
					descriptor.IsCached = false;
					descriptor.IsSmall = false;
					descriptor.IsKernel = true;
					descriptor.TransparentTranslation = false;
					descriptor.NotificationEnabled = false;
					descriptor.DefaultSearchProperty = "Name";
					descriptor.ParentProperty = String.Empty;
					descriptor.FilterProperties = new System.Collections.Generic.List<string>(){@"ID", @"Name", @"TableName", @"Description"};
					descriptor.IconName = null;
					descriptor.LargeIconName = null;
					descriptor.Icon = null;
					descriptor.LargeIcon = null;
					// Same four property entries as StaticClassDescriptor. Column names, types and
					// the required flags must agree with that list and with the Column attributes.
					descriptor.Properties = new System.Collections.Generic.List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>()
					{
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = @"ID",
							Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_ID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
							ColumnName = @"ID",
							DefaultValue = @"",
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = @"Name",
							Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Name"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = @"NAME",
							DefaultValue = @"",
							Comments = "Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = @"TableName",
							Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_TableName"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = @"TABLE_NAME",
							DefaultValue = @"",
							Comments = "Table name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = @"Description",
							Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Description"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = @"DESCRIPTION",
							DefaultValue = @"",
							Comments = "Description.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
					};
					// Same lookup entries and caption keys as in StaticClassDescriptor.
					descriptor.LookupProperties = new System.Collections.Generic.List<Ultima.ClassDescriptors.LookupPropertyDescriptor>()
					{
						new Ultima.ClassDescriptors.LookupPropertyDescriptor()
						{
							ID = 0,
							Name = @"ID",
							Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Lookup__ID"),
							Comments = null
						},
						new Ultima.ClassDescriptors.LookupPropertyDescriptor()
						{
							ID = 0,
							Name = @"Name",
							Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Lookup__Name"),
							Comments = null
						},
						new Ultima.ClassDescriptors.LookupPropertyDescriptor()
						{
							ID = 0,
							Name = @"TableName",
							Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Lookup__TableName"),
							Comments = null
						},
						new Ultima.ClassDescriptors.LookupPropertyDescriptor()
						{
							ID = 0,
							Name = @"Description",
							Caption = ResourceHelper.GetString(typeof(ObjectType).Assembly, "Ultima.Metadata.Classes.Resources", "ObjectType_Lookup__Description"),
							Comments = null
						}
					};
					// Same constant list as in StaticClassDescriptor, in the same order and with
					// values taken from the Constants class.
					descriptor.Constants = new System.Collections.Generic.List<Ultima.ClassDescriptors.DictionaryConstantDescriptor>()
					{
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ClientAppModule",
							Comments = "Client app module",
							Value = ObjectType.Constants.ClientAppModule
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ClientApplication",
							Comments = "Client application",
							Value = ObjectType.Constants.ClientApplication
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ClientAssembly",
							Comments = "Client assembly",
							Value = ObjectType.Constants.ClientAssembly
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ClientModule",
							Comments = "Client module",
							Value = ObjectType.Constants.ClientModule
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"Constant",
							Comments = "Constant",
							Value = ObjectType.Constants.Constant
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"CustomReport",
							Comments = "Custom report",
							Value = ObjectType.Constants.CustomReport
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"CustomReportView",
							Comments = "Custom report view",
							Value = ObjectType.Constants.CustomReportView
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"Dictionary",
							Comments = "Dictionary",
							Value = ObjectType.Constants.Dictionary
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DictionaryCommand",
							Comments = "Dictionary command",
							Value = ObjectType.Constants.DictionaryCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DictionaryConstant",
							Comments = "Dictionary constant",
							Value = ObjectType.Constants.DictionaryConstant
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DictionaryLinkTable",
							Comments = "Dictionary link table",
							Value = ObjectType.Constants.DictionaryLinkTable
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DictionaryList",
							Comments = "Dictionary list",
							Value = ObjectType.Constants.DictionaryList
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DictionaryListCommand",
							Comments = "Dictionary list command",
							Value = ObjectType.Constants.DictionaryListCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DictionaryLookupProperty",
							Comments = "Dictionary lookup property",
							Value = ObjectType.Constants.DictionaryLookupProperty
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DictionaryProperty",
							Comments = "Dictionary property",
							Value = ObjectType.Constants.DictionaryProperty
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DictionaryToOneReference",
							Comments = "Dictionary to one reference",
							Value = ObjectType.Constants.DictionaryToOneReference
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentCommand",
							Comments = "Document command",
							Value = ObjectType.Constants.DocumentCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentCommandToSubtype",
							Comments = "Document command to subtype",
							Value = ObjectType.Constants.DocumentCommandToSubtype
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentInterface",
							Comments = "Document interface",
							Value = ObjectType.Constants.DocumentInterface
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentListCommand",
							Comments = "Document list command",
							Value = ObjectType.Constants.DocumentListCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentListCommandToType",
							Comments = "Document list command to type",
							Value = ObjectType.Constants.DocumentListCommandToType
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentLookupProperty",
							Comments = "Document lookup property",
							Value = ObjectType.Constants.DocumentLookupProperty
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentProperty",
							Comments = "Document property",
							Value = ObjectType.Constants.DocumentProperty
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentSubtype",
							Comments = "Document subtype",
							Value = ObjectType.Constants.DocumentSubtype
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentSubtypeTransactionScript",
							Comments = "Document subtype transaction script",
							Value = ObjectType.Constants.DocumentSubtypeTransactionScript
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentTablePart",
							Comments = "Document table part",
							Value = ObjectType.Constants.DocumentTablePart
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentToOneReference",
							Comments = "Document to one reference",
							Value = ObjectType.Constants.DocumentToOneReference
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentType",
							Comments = "Document type",
							Value = ObjectType.Constants.DocumentType
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"DocumentTypeTransactionScript",
							Comments = "Document type transaction script",
							Value = ObjectType.Constants.DocumentTypeTransactionScript
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"FormLayout",
							Comments = "Form layout",
							Value = ObjectType.Constants.FormLayout
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"Interface",
							Comments = "Interface",
							Value = ObjectType.Constants.Interface
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"LinkLookupProperty",
							Comments = "Link lookup property",
							Value = ObjectType.Constants.LinkLookupProperty
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"LinkProperty",
							Comments = "Link property",
							Value = ObjectType.Constants.LinkProperty
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"LinkTable",
							Comments = "Link table",
							Value = ObjectType.Constants.LinkTable
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"LinkToOneReference",
							Comments = "Link to one reference",
							Value = ObjectType.Constants.LinkToOneReference
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"MetadataTag",
							Comments = "Metadata tag",
							Value = ObjectType.Constants.MetadataTag
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"MetadataTranslation",
							Comments = "Metadata translation",
							Value = ObjectType.Constants.MetadataTranslation
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"MetadataUserComment",
							Comments = "Metadata user comment",
							Value = ObjectType.Constants.MetadataUserComment
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"MobileInterface",
							Comments = "Mobile interface",
							Value = ObjectType.Constants.MobileInterface
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"MobileService",
							Comments = "Mobile service",
							Value = ObjectType.Constants.MobileService
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ObjectHotkey",
							Comments = "Object hotkey",
							Value = ObjectType.Constants.ObjectHotkey
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"PrintForm",
							Comments = "Print form",
							Value = ObjectType.Constants.PrintForm
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"PrintFormSubTemplate",
							Comments = "Print form sub template",
							Value = ObjectType.Constants.PrintFormSubTemplate
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"PrintFormToDictionary",
							Comments = "Print form to dictionary",
							Value = ObjectType.Constants.PrintFormToDictionary
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"PrintFormToDictionaryList",
							Comments = "Print form to dictionary list",
							Value = ObjectType.Constants.PrintFormToDictionaryList
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"PrintFormToDocumentSubType",
							Comments = "Print form to document sub type",
							Value = ObjectType.Constants.PrintFormToDocumentSubType
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"PrintFormToDocumentType",
							Comments = "Print form to document type",
							Value = ObjectType.Constants.PrintFormToDocumentType
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ReportView",
							Comments = "Report view",
							Value = ObjectType.Constants.ReportView
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"Script",
							Comments = "Script",
							Value = ObjectType.Constants.Script
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ScriptResource",
							Comments = "Script resource",
							Value = ObjectType.Constants.ScriptResource
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ScriptServerAssemblyReference",
							Comments = "Script server assembly reference",
							Value = ObjectType.Constants.ScriptServerAssemblyReference
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ScriptType",
							Comments = "Script type",
							Value = ObjectType.Constants.ScriptType
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ScriptTypeServerAssemblyReference",
							Comments = "Script type server assembly reference",
							Value = ObjectType.Constants.ScriptTypeServerAssemblyReference
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ScriptUserParameter",
							Comments = "Script user parameter",
							Value = ObjectType.Constants.ScriptUserParameter
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"ServerAssembly",
							Comments = "Server assembly",
							Value = ObjectType.Constants.ServerAssembly
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"Service",
							Comments = "Service",
							Value = ObjectType.Constants.Service
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"TablePartLookupProperty",
							Comments = "Table part lookup property",
							Value = ObjectType.Constants.TablePartLookupProperty
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"TablePartProperty",
							Comments = "Table part property",
							Value = ObjectType.Constants.TablePartProperty
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"TablePartToOneReference",
							Comments = "Table part to one reference",
							Value = ObjectType.Constants.TablePartToOneReference
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"TablePartType",
							Comments = "Table part type",
							Value = ObjectType.Constants.TablePartType
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"Task",
							Comments = "Task",
							Value = ObjectType.Constants.Task
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"Total",
							Comments = "Total",
							Value = ObjectType.Constants.Total
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"TotalDimension",
							Comments = "Total dimension",
							Value = ObjectType.Constants.TotalDimension
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"TotalDriver",
							Comments = "Total driver",
							Value = ObjectType.Constants.TotalDriver
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"TotalReportView",
							Comments = "Total report view",
							Value = ObjectType.Constants.TotalReportView
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"TotalVariable",
							Comments = "Total variable",
							Value = ObjectType.Constants.TotalVariable
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"UserCommand",
							Comments = "User command",
							Value = ObjectType.Constants.UserCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"VirtualTotal",
							Comments = "Virtual total",
							Value = ObjectType.Constants.VirtualTotal
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"VirtualTotalPredicate",
							Comments = "Virtual total predicate",
							Value = ObjectType.Constants.VirtualTotalPredicate
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"VirtualTotalReportView",
							Comments = "Virtual total report view",
							Value = ObjectType.Constants.VirtualTotalReportView
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"WebService",
							Comments = "Web service",
							Value = ObjectType.Constants.WebService
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = @"WebServiceParameter",
							Comments = "Web service parameter",
							Value = ObjectType.Constants.WebServiceParameter
						}
					};
					// Returns from inside the case, so the switch never falls through to the null
					// return for id 154.
					return descriptor;
			}
			// Reached for any id other than 154, for example 1 or 155.
			return null;
		}
		#endregion Дескриптор сущности

		public override string ToString()
		{
			try
			{
				// Formats ValueDisplayFormat against this instance. Only FormatException is
				// caught, so other exceptions from FormatWith still leave ToString.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch(FormatException ex)
			{
				// The full exception text, including the stack trace, goes to the trace listeners.
				// The returned string carries only the message, so ToString yields text instead of
				// throwing.
				Trace.WriteLine(ex.ToString());
				return "ObjectType.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		#region Связи с таблицами связывания

		/// <summary>
		/// Store behind IDictionaryRecord.LinkTables. It stays null until the property is first
		/// read.
		/// </summary>
		private EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;

		EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The ?? creates the store on first access and reuses it afterwards within this
				// instance. The store is built over GetLinkTable and SetLinkTable, and both reject
				// every name, so no link table name is accepted for this record type.
				return linkTableStore ?? (linkTableStore = new EditableObjects.KeyValueStore<string, ILinkTable>(
					GetLinkTable, SetLinkTable));
			}
		}
	
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// Rejects any name, including null, with an ArgumentOutOfRangeException whose
			// parameter name is "linkTableName".
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			// Like the setter, refuses every name, so a read through the store always ends in
			// ArgumentOutOfRangeException.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		#endregion

		#region Справочные таблицы

		/// <summary>
		/// Store behind IDictionaryRecord.DictionaryLists. It stays null until the property is
		/// first read.
		/// </summary>
		private EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// Follows the same lazy pattern as LinkTables: one store per instance, created on
				// the first read and built over two delegates that refuse every name.
				return dictionaryTableStore ?? (dictionaryTableStore = new EditableObjects.KeyValueStore<string, IDictionaryTable>(
					GetDictionaryTable, SetDictionaryTable));
			}
		}
	
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			// Rejects any name with an ArgumentOutOfRangeException whose parameter name is
			// "dictionaryTableName".
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			// Refuses every name, so no dictionary list can be read for this record type.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		#endregion

		#region Полиморфный список
		
		/// <summary>
		/// Maps metadata type ids to CLR types, with keys taken from the values in the Constants
		/// class. For example, 38 (Constants.Task) maps to UltimaTask. The table holds 66 pairs
		/// while Constants declares 72 ids, so 45, 46, 52, 53, 65 and 67 have no type here. The
		/// collection initializer calls Add, so a repeated key would throw during type
		/// initialization and leave the whole class unusable.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<long, Type> MetadataObjectTypes = new System.Collections.Generic.Dictionary<long, Type>()
		{
			{ 1, typeof(ClientApplication) },
			{ 48, typeof(ClientAppModule) },
			{ 2, typeof(ClientAssembly) },
			{ 28, typeof(ClientModule) },
			{ 4, typeof(Constant) },
			{ 5, typeof(CustomReport) },
			{ 7, typeof(Dictionary) },
			{ 6, typeof(DictionaryCommand) },
			{ 75, typeof(DictionaryConstant) },
			{ 8, typeof(DictionaryLinkTable) },
			{ 11, typeof(DictionaryList) },
			{ 9, typeof(DictionaryListCommand) },
			{ 71, typeof(DictionaryLookupProperty) },
			{ 10, typeof(DictionaryProperty) },
			{ 61, typeof(DictionaryToOneReference) },
			{ 50, typeof(DocumentCommandToSubtype) },
			{ 49, typeof(DocumentListCommandToType) },
			{ 63, typeof(DocumentToOneReference) },
			{ 51, typeof(DocumentInterface) },
			{ 17, typeof(DocumentCommand) },
			{ 12, typeof(DocumentListCommand) },
			{ 73, typeof(DocumentLookupProperty) },
			{ 13, typeof(DocumentProperty) },
			{ 14, typeof(DocumentSubtype) },
			{ 56, typeof(DocumentSubtypeTransactionScript) },
			{ 15, typeof(DocumentTablePart) },
			{ 16, typeof(DocumentType) },
			{ 55, typeof(DocumentTypeTransactionScript) },
			{ 18, typeof(FormLayout) },
			{ 25, typeof(Interface) },
			{ 72, typeof(LinkLookupProperty) },
			{ 26, typeof(LinkProperty) },
			{ 27, typeof(LinkTable) },
			{ 62, typeof(LinkToOneReference) },
			{ 54, typeof(MetadataTag) },
			{ 59, typeof(MetadataTranslation) },
			{ 60, typeof(MetadataUserComment) },
			{ 69, typeof(MobileInterface) },
			{ 70, typeof(MobileService) },
			{ 58, typeof(ObjectHotkey) },
			{ 33, typeof(PrintForm) },
			{ 31, typeof(PrintFormSubTemplate) },
			{ 30, typeof(PrintFormToDictionary) },
			{ 29, typeof(PrintFormToDictionaryList) },
			{ 35, typeof(PrintFormToDocumentSubtype) },
			{ 32, typeof(PrintFormToDocumentType) },
			{ 47, typeof(ReportView) },
			{ 20, typeof(Script) },
			{ 19, typeof(ScriptResource) },
			{ 21, typeof(ScriptType) },
			{ 22, typeof(ScriptUserParameter) },
			{ 34, typeof(ServerAssembly) },
			{ 24, typeof(Service) },
			{ 74, typeof(TablePartLookupProperty) },
			{ 39, typeof(TablePartProperty) },
			{ 64, typeof(TablePartToOneReference) },
			{ 37, typeof(TablePartType) },
			{ 38, typeof(UltimaTask) },
			{ 42, typeof(Total) },
			{ 40, typeof(TotalDimension) },
			{ 41, typeof(TotalDriver) },
			{ 66, typeof(TotalReportView) },
			{ 43, typeof(TotalVariable) },
			{ 44, typeof(UserCommand) },
			{ 23, typeof(WebService) },
			{ 68, typeof(WebServiceParameter) }
		};

		/// <summary>
		/// Reverse map from type to id, built from the forward table during type initialization.
		/// ToDictionary throws ArgumentException if a type appears under two ids, so each type may
		/// be listed only once in the forward table. Static field initializers run in text order,
		/// so this field must stay after MetadataObjectTypes; otherwise it would read null.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<Type, long> MetadataObjectTypeIdentities = MetadataObjectTypes.ToDictionary(kv => kv.Value, kv => kv.Key);
		
		public static Type GetMetadataObjectType(long typeId)
		{
			// The dictionary indexer throws KeyNotFoundException for an id with no entry, such as
			// 65 or 154, rather than returning null as GetDescriptorByID does.
			return MetadataObjectTypes[typeId];
		}

		#endregion

		#region Include type declarations
		
		/// <summary>
		/// Numeric ids of the metadata object kinds, declared as compile-time constants. They are
		/// the keys of MetadataObjectTypes and the values in the descriptor's constant list.
		/// Because they are const, other assemblies copy the numbers in at compile time and must be
		/// rebuilt after a value changes.
		/// </summary>
		public static class Constants
		{
			/// <summary>
			/// Each of the 72 values appears exactly once. They fall between 1 and 75, with 3, 36
			/// and 57 unused, and are listed by name rather than by number.
			/// </summary>
			public const long ClientAppModule = 48;
			public const long ClientApplication = 1;
			public const long ClientAssembly = 2;
			public const long ClientModule = 28;
			public const long Constant = 4;
			public const long CustomReport = 5;
			/// <summary>
			/// CustomReportView (65) is listed in the descriptor but has no type in
			/// MetadataObjectTypes, so GetMetadataObjectType throws for it.
			/// </summary>
			public const long CustomReportView = 65;
			public const long Dictionary = 7;
			public const long DictionaryCommand = 6;
			public const long DictionaryConstant = 75;
			public const long DictionaryLinkTable = 8;
			public const long DictionaryList = 11;
			public const long DictionaryListCommand = 9;
			public const long DictionaryLookupProperty = 71;
			public const long DictionaryProperty = 10;
			public const long DictionaryToOneReference = 61;
			public const long DocumentCommand = 17;
			public const long DocumentCommandToSubtype = 50;
			public const long DocumentInterface = 51;
			public const long DocumentListCommand = 12;
			public const long DocumentListCommandToType = 49;
			public const long DocumentLookupProperty = 73;
			public const long DocumentProperty = 13;
			public const long DocumentSubtype = 14;
			public const long DocumentSubtypeTransactionScript = 56;
			public const long DocumentTablePart = 15;
			public const long DocumentToOneReference = 63;
			public const long DocumentType = 16;
			public const long DocumentTypeTransactionScript = 55;
			public const long FormLayout = 18;
			public const long Interface = 25;
			public const long LinkLookupProperty = 72;
			public const long LinkProperty = 26;
			public const long LinkTable = 27;
			public const long LinkToOneReference = 62;
			public const long MetadataTag = 54;
			public const long MetadataTranslation = 59;
			public const long MetadataUserComment = 60;
			public const long MobileInterface = 69;
			public const long MobileService = 70;
			public const long ObjectHotkey = 58;
			public const long PrintForm = 33;
			public const long PrintFormSubTemplate = 31;
			public const long PrintFormToDictionary = 30;
			public const long PrintFormToDictionaryList = 29;
			public const long PrintFormToDocumentSubType = 35;
			public const long PrintFormToDocumentType = 32;
			public const long ReportView = 47;
			public const long Script = 20;
			public const long ScriptResource = 19;
			/// <summary>
			/// ScriptServerAssemblyReference (52) and ScriptTypeServerAssemblyReference (53)
			/// likewise have descriptor entries but no mapped type.
			/// </summary>
			public const long ScriptServerAssemblyReference = 52;
			public const long ScriptType = 21;
			public const long ScriptTypeServerAssemblyReference = 53;
			public const long ScriptUserParameter = 22;
			public const long ServerAssembly = 34;
			public const long Service = 24;
			public const long TablePartLookupProperty = 74;
			public const long TablePartProperty = 39;
			public const long TablePartToOneReference = 64;
			public const long TablePartType = 37;
			/// <summary>
			/// Task is 38, which MetadataObjectTypes maps to the UltimaTask type rather than to a
			/// type named Task.
			/// </summary>
			public const long Task = 38;
			public const long Total = 42;
			public const long TotalDimension = 40;
			public const long TotalDriver = 41;
			public const long TotalReportView = 66;
			public const long TotalVariable = 43;
			public const long UserCommand = 44;
			/// <summary>
			/// VirtualTotal (45), VirtualTotalPredicate (46) and VirtualTotalReportView (67) are
			/// also absent from MetadataObjectTypes, so looking them up by id throws
			/// KeyNotFoundException.
			/// </summary>
			public const long VirtualTotal = 45;
			public const long VirtualTotalPredicate = 46;
			public const long VirtualTotalReportView = 67;
			public const long WebService = 23;
			public const long WebServiceParameter = 68;
		}
		#endregion
	}
}
