/*
 * Holds one row of the KERNEL.VTOTAL_DRIVERS view as an editable, change-tracked, serializable
 * record, and describes its own schema to a metadata layer. Each of the seven column properties
 * keeps its value in its own EditableValue wrapper. Setters raise PropertyChanging and
 * PropertyChanged around a store only when the wrapper reports a different value. IsChanged,
 * AcceptChanges and RejectChanges combine all seven wrappers with the Tags table. Serialization
 * writes and reads the wrappers in numbered slots 0 to 6, which must stay in the same order on
 * both sides. Two MEF exports, a static descriptor property and a lookup by descriptor ID, each
 * build the same schema description from identical literals.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Ultima.Localization;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata
{
	/// <summary>
	/// The Table attribute maps the class to KERNEL.VTOTAL_DRIVERS, which the descriptors below
	/// list as MapObjectName, while their TableName names KERNEL.TOTAL_DRIVERS; the Column
	/// attribute on each property gives the column used in that mapping.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver")]
	[Table(Name = "KERNEL.VTOTAL_DRIVERS")]
	public class TotalDriver: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<TotalDriver>
	{
		#region Private members

		/// <summary>
		/// These name constants are the keys matched by IsPropertyChanged, GetPropertyValue and
		/// SetPropertyValue, and they are carried by the cached event args below, so each must
		/// equal its public property name exactly. String switches compare ordinally, so "id" or
		/// "name" does not match.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string baseClassNamePropertyName = "BaseClassName";
		private const string descriptionPropertyName = "Description";
		private const string scriptIDPropertyName = "ScriptID";
		private const string groupIDPropertyName = "GroupID";
		private const string devCommentsPropertyName = "DevComments";
		/// <summary>
		/// Because it is public and const, other assemblies compile its value into their own code.
		/// ToString expands it against this record, and both descriptors repeat the same text as
		/// DisplayFormat, so the three must change together.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}";
		/// <summary>
		/// Each wrapper supplies the value, its IsChanged flag, AcceptChanges, RejectChanges,
		/// BeginEdit/CancelEdit/EndEdit and its own serialization. The class holds no second copy
		/// of any column value, so every path below goes through these seven fields.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<string> nameValue;
		private EditableValue<string> baseClassNameValue;
		private EditableValue<string> descriptionValue;
		private EditableValue<long?> scriptIDValue;
		private EditableValue<long> groupIDValue;
		private EditableValue<string> devCommentsValue;
		/// <summary>
		/// No logic in this class reads either flag. They are exposed through Saved and
		/// IEntity.Initialized and serialized as "S" and "I", and a copy built by the copy
		/// constructor starts with both false.
		/// </summary>
		private bool saved;
		private bool initialized;

		#endregion

		#region Public properties

		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_ID")]
		[Browsable(true)]
		[Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
		public long ID
		{
			get { return this.idValue.Value; }
			set
			{
				// The events fire only when the wrapper reports a different value, so assigning
				// the current ID again raises nothing. PropertyChanging is raised before the store
				// and PropertyChanged after it, so a PropertyChanging handler still reads the old
				// value through the getter.
				if (this.idValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_Name")]
		[Browsable(true)]
		[Column(Name = "NAME", CanBeNull = false)]
		public string Name
		{
			get { return this.nameValue.Value; }
			set
			{
				// Name is the only placeholder in ValueDisplayFormat and the descriptors'
				// DefaultSearchProperty, so a change here also changes what ToString returns.
				if (this.nameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(namePropertyChangingArgs);
					this.nameValue.Value = value;
					this.OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_BaseClassName")]
		[Browsable(true)]
		[Column(Name = "BASE_CLASS_NAME", CanBeNull = false)]
		public string BaseClassName
		{
			get { return this.baseClassNameValue.Value; }
			set
			{
				// A new record starts with "DefaultTotalDriver" here, set by the constructor. The
				// descriptors state the same default as a quoted string, and the two have to be
				// kept in step by hand.
				if (this.baseClassNameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(baseClassNamePropertyChangingArgs);
					this.baseClassNameValue.Value = value;
					this.OnPropertyChanged(baseClassNamePropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_Description")]
		[Browsable(true)]
		[Column(Name = "DESCRIPTION", CanBeNull = true)]
		public string Description
		{
			get { return this.descriptionValue.Value; }
			set
			{
				// Description, ScriptID and DevComments are the three columns marked CanBeNull =
				// true and IsRequired = false; the other four are required in both places.
				if (this.descriptionValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(descriptionPropertyChangingArgs);
					this.descriptionValue.Value = value;
					this.OnPropertyChanged(descriptionPropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_ScriptID")]
		[Browsable(true)]
		[Column(Name = "SCRIPT_OBJ_ID", CanBeNull = true)]
		public long? ScriptID
		{
			get { return this.scriptIDValue.Value; }
			set
			{
				// ScriptID is nullable, so null means no linked script. It is the ThisKey of the
				// Script association, but setting it does not touch the Script property, which
				// keeps whatever object was last assigned.
				if (this.scriptIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(scriptIDPropertyChangingArgs);
					this.scriptIDValue.Value = value;
					this.OnPropertyChanged(scriptIDPropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_GroupID")]
		[Browsable(true)]
		[Column(Name = "SCRIPT_GROUP_ID", CanBeNull = false)]
		public long GroupID
		{
			get { return this.groupIDValue.Value; }
			set
			{
				// GroupID starts at -1 from the constructor and, unlike ScriptID, cannot be null.
				// It keys the ScriptGroup association, and the ScriptGroup property is likewise
				// not updated when it changes.
				if (this.groupIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(groupIDPropertyChangingArgs);
					this.groupIDValue.Value = value;
					this.OnPropertyChanged(groupIDPropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_DevComments")]
		[Browsable(true)]
		[Column(Name = "DEV_COMMENT", CanBeNull = true)]
		public string DevComments
		{
			get { return this.devCommentsValue.Value; }
			set
			{
				// DevComments follows the same guarded pattern and maps to the DEV_COMMENT column,
				// the same column name the descriptors use.
				if (this.devCommentsValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(devCommentsPropertyChangingArgs);
					this.devCommentsValue.Value = value;
					this.OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Script is a plain auto-property with no change events. It is left out of IsChanged,
		/// AcceptChanges, RejectChanges, Equals and GetHashCode and is not copied by the copy
		/// constructor, but it is written and read during serialization.
		/// </summary>
		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_Script")]
		[Association(OtherKey = "ID", ThisKey = "ScriptID", IsForeignKey = true)]
		public Script Script { get; set; }

		/// <summary>
		/// ScriptGroup is handled like Script: it has no events and no change tracking, takes no
		/// part in equality, is not copied by the copy constructor, but is serialized.
		/// </summary>
		[LocalizedDisplayName(typeof(TotalDriver), "Ultima.Metadata.Classes.Resources", "TotalDriver_ScriptGroup")]
		[Association(OtherKey = "ID", ThisKey = "GroupID", IsForeignKey = true)]
		public ScriptGroup ScriptGroup { get; set; }

		/// <summary>
		/// Tags is assigned only inside the constructors, and each one attaches a ListChanged
		/// handler that raises PropertyChanged for "Tags". The table takes part in IsChanged,
		/// AcceptChanges, RejectChanges and Equals, but not in GetHashCode or the
		/// BeginEdit/CancelEdit/EndEdit methods.
		/// </summary>
		[Association(OtherKey = "RefObjectID", ThisKey = "ID", IsForeignKey = true)]
		public DictionaryTable<MetadataTag> Tags { get; private set; }
		#endregion

		#region Generated members

		/// <summary>
		/// Gets a value indicating whether the <see cref="ID"/> property value has been changed within this object.
		/// </summary>
		/// <value>True if the <see cref="ID"/> property value has been changed within this object; otherwise false.</value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { get { return this.idValue.IsChanged; } }

		/// <summary>
		/// Gets a value indicating whether the <see cref="Name"/> property value has been changed within this object.
		/// </summary>
		/// <value>True if the <see cref="Name"/> property value has been changed within this object; otherwise false.</value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged { get { return this.nameValue.IsChanged; } }

		/// <summary>
		/// Gets a value indicating whether the <see cref="BaseClassName"/> property value has been changed within this object.
		/// </summary>
		/// <value>True if the <see cref="BaseClassName"/> property value has been changed within this object; otherwise false.</value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsBaseClassNameChanged { get { return this.baseClassNameValue.IsChanged; } }

		/// <summary>
		/// Gets a value indicating whether the <see cref="Description"/> property value has been changed within this object.
		/// </summary>
		/// <value>True if the <see cref="Description"/> property value has been changed within this object; otherwise false.</value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDescriptionChanged { get { return this.descriptionValue.IsChanged; } }

		/// <summary>
		/// Gets a value indicating whether the <see cref="ScriptID"/> property value has been changed within this object.
		/// </summary>
		/// <value>True if the <see cref="ScriptID"/> property value has been changed within this object; otherwise false.</value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsScriptIDChanged { get { return this.scriptIDValue.IsChanged; } }

		/// <summary>
		/// Gets a value indicating whether the <see cref="GroupID"/> property value has been changed within this object.
		/// </summary>
		/// <value>True if the <see cref="GroupID"/> property value has been changed within this object; otherwise false.</value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsGroupIDChanged { get { return this.groupIDValue.IsChanged; } }

		/// <summary>
		/// Gets a value indicating whether the <see cref="DevComments"/> property value has been changed within this object.
		/// </summary>
		/// <value>True if the <see cref="DevComments"/> property value has been changed within this object; otherwise false.</value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDevCommentsChanged { get { return this.devCommentsValue.IsChanged; } }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TotalDriver"/> class.
		/// </summary>
		public TotalDriver()
		{
			// Only BaseClassName and GroupID get explicit starting values, "DefaultTotalDriver"
			// and -1, which match the DefaultValue entries in the descriptors; the other five
			// wrappers use their parameterless constructors.
			this.idValue = new EditableValue<long>();
			this.nameValue = new EditableValue<string>();
			this.baseClassNameValue = new EditableValue<string>("DefaultTotalDriver");
			this.descriptionValue = new EditableValue<string>();
			this.scriptIDValue = new EditableValue<long?>();
			this.groupIDValue = new EditableValue<long>(-1L);
			this.devCommentsValue = new EditableValue<string>();
			
			// The handler raises PropertyChanged with a fresh args object named "Tags" for each
			// list change, but never PropertyChanging, so listeners learn of tag edits only after
			// they happen.
			this.Tags = new DictionaryTable<MetadataTag>();
			this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TotalDriver"/> class
		/// as a copy of an existing entity.
		/// </summary>
		/// <param name="other">The <see cref="TotalDriver"/> instance from which to copy values.</param>
		public TotalDriver(TotalDriver other): this()
		{
			// The chained this() runs first, so a null other yields a record in the same state as
			// a newly built one. Otherwise every wrapper is rebuilt from the matching wrapper of
			// other, and the Tags table made by this() is discarded along with its handler.
			// Script, ScriptGroup, Saved and Initialized are not copied, and no event subscribers
			// carry over.
			if (other != null)
			{
				this.idValue = new EditableValue<long>(other.idValue);
				this.nameValue = new EditableValue<string>(other.nameValue);
				this.baseClassNameValue = new EditableValue<string>(other.baseClassNameValue);
				this.descriptionValue = new EditableValue<string>(other.descriptionValue);
				this.scriptIDValue = new EditableValue<long?>(other.scriptIDValue);
				this.groupIDValue = new EditableValue<long>(other.groupIDValue);
				this.devCommentsValue = new EditableValue<string>(other.devCommentsValue);
				
				this.Tags = new DictionaryTable<MetadataTag>();
				// The factory builds a new MetadataTag from each source tag, so the copy does not
				// share tag objects with other.
				this.Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				// The handler is attached to the new table; the one attached by this() stays on
				// the discarded table.
				this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			}
		}
		
		/// <summary>
		/// Runs during deserialization and does not chain to this(), so every field must be set
		/// here. Each wrapper reads from the shared SerializationInfo under a StreamingContext
		/// whose extra context is its slot number, 0 to 6. Those numbers must match the ones
		/// GetObjectData gives the same field, so adding or reordering a column means editing both
		/// methods in step.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected TotalDriver(SerializationInfo info, StreamingContext context)
		{
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");

			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			this.baseClassNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			this.descriptionValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			this.scriptIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 4));
			this.groupIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
			this.devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 6));
			// Because this constructor does not chain to this(), the Tags handler has to be
			// attached here; without it, tag edits on a deserialized record would raise no
			// PropertyChanged.
			this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			// Unlike the copy constructor, deserialization restores Script and ScriptGroup, so a
			// serialization round trip keeps the related objects while Clone drops them.
			this.Script = (Script)info.GetValue("Script", typeof(Script));
			this.ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
		}
		
		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only by casting to
		/// ISerializable. The keys "S", "I", "Tags", "Script" and "ScriptGroup" and the slot
		/// numbers 0 to 6 are exactly the ones the deserialization constructor reads back.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);

			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.baseClassNameValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.descriptionValue.GetObjectData(info, new StreamingContext(context.State, 3));
			this.scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			this.groupIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 6));
			info.AddValue("Tags", this.Tags);
			info.AddValue("Script", this.Script);
			info.AddValue("ScriptGroup", this.ScriptGroup);
		}
		
		/// <summary>
		/// Returns a copy-constructor result, so the clone carries the column values and copied
		/// tags but not Script, ScriptGroup, Saved, Initialized or any subscribers.
		/// </summary>
		object ICloneable.Clone()
		{
			return new TotalDriver(this);
		}
		
		/// <summary>
		/// Does nothing and raises nothing when IsChanged is false. Otherwise it raises
		/// PropertyChanging and PropertyChanged once each, with a null property name, around the
		/// rollback of the seven wrappers and the Tags table; by ComponentModel convention a null
		/// name means all properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				
				this.idValue.RejectChanges();
				this.nameValue.RejectChanges();
				this.baseClassNameValue.RejectChanges();
				this.descriptionValue.RejectChanges();
				this.scriptIDValue.RejectChanges();
				this.groupIDValue.RejectChanges();
				this.devCommentsValue.RejectChanges();
				this.Tags.RejectChanges();

				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		/// <summary>
		/// Mirrors RejectChanges but commits instead of rolling back, with the same early exit when
		/// nothing changed and the same pair of null-name events around the seven wrappers and
		/// Tags.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				
				this.idValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				this.baseClassNameValue.AcceptChanges();
				this.descriptionValue.AcceptChanges();
				this.scriptIDValue.AcceptChanges();
				this.groupIDValue.AcceptChanges();
				this.devCommentsValue.AcceptChanges();
				this.Tags.AcceptChanges();

				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// Uses the non-short-circuit | so every IsChanged getter runs; the result is the
				// same as with ||. A record whose only change is a tag edit reports true here even
				// though all seven IsXChanged properties are false.
				return (this.idValue.IsChanged	| this.nameValue.IsChanged	| this.baseClassNameValue.IsChanged	| this.descriptionValue.IsChanged	| this.scriptIDValue.IsChanged	| this.groupIDValue.IsChanged	| this.devCommentsValue.IsChanged	| this.Tags.IsChanged);
			}
		}
		
		/// <summary>
		/// Forwards to the seven wrappers only. Tags is not included, so CancelEdit does not undo
		/// tag edits made after BeginEdit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			this.idValue.BeginEdit();
			this.nameValue.BeginEdit();
			this.baseClassNameValue.BeginEdit();
			this.descriptionValue.BeginEdit();
			this.scriptIDValue.BeginEdit();
			this.groupIDValue.BeginEdit();
			this.devCommentsValue.BeginEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// CancelEdit raises neither PropertyChanging nor PropertyChanged, so, unlike
			// RejectChanges, listeners are not notified when values revert through this path.
			this.idValue.CancelEdit();
			this.nameValue.CancelEdit();
			this.baseClassNameValue.CancelEdit();
			this.descriptionValue.CancelEdit();
			this.scriptIDValue.CancelEdit();
			this.groupIDValue.CancelEdit();
			this.devCommentsValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// EndEdit also raises no events; what each wrapper keeps afterwards is decided inside
			// EditableValue.
			this.idValue.EndEdit();
			this.nameValue.EndEdit();
			this.baseClassNameValue.EndEdit();
			this.descriptionValue.EndEdit();
			this.scriptIDValue.EndEdit();
			this.groupIDValue.EndEdit();
			this.devCommentsValue.EndEdit();
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanged with this record as sender and does nothing when there are no
		/// subscribers. The setters, the Tags handlers, AcceptChanges and RejectChanges all route
		/// through here.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, args);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Counterpart of OnPropertyChanged for PropertyChanging. Only the setters, AcceptChanges
		/// and RejectChanges call it; the Tags handler does not.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, args);
			}
		}
		
		/// <summary>
		/// These event args are created once per type and shared by every instance, which works
		/// because they carry only the property name. Each is built from the same constant the
		/// matching switch cases use.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		private static PropertyChangingEventArgs baseClassNamePropertyChangingArgs = new PropertyChangingEventArgs(baseClassNamePropertyName);
		private static PropertyChangedEventArgs baseClassNamePropertyChangedArgs = new PropertyChangedEventArgs(baseClassNamePropertyName);
		private static PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs(descriptionPropertyName);
		private static PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs(descriptionPropertyName);
		private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(scriptIDPropertyName);
		private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(scriptIDPropertyName);
		private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs(groupIDPropertyName);
		private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs(groupIDPropertyName);
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
		/// <summary>
		/// A null property name tells listeners that all properties may have changed; AcceptChanges
		/// and RejectChanges raise this pair.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		/// <summary>
		/// Saved is a plain flag with no effect inside this class. It is serialized as "S" but not
		/// copied by the copy constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			get { return this.saved; }
			set { this.saved = value; }
		}
		
		/// <summary>
		/// This is an explicit interface member, so callers must go through IEntity. Like Saved, it
		/// only stores the flag, which is serialized as "I".
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			get { return this.initialized; }
			set { this.initialized = value; }
		}
		
		/// <summary>
		/// Reaches the seven column properties by name. The setter writes the wrapper directly,
		/// skipping the NotEqualsTo check and both events. Values must be boxed as the exact type:
		/// this["ID"] = 5 boxes an int, and unboxing it as long throws InvalidCastException, while
		/// 5L works. Names outside the seven, such as "Tags" or "Script", throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get { return this.GetPropertyValue(propertyName); }
			set { this.SetPropertyValue(propertyName, value); }
		}
		
		/// <summary>
		/// Maps a name to the matching IsXChanged property, with exact, case-sensitive matching. A
		/// null name falls to the default branch like any unknown name and throws
		/// ArgumentOutOfRangeException, as does "Tags", whose changes show only in IsChanged.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case TotalDriver.idPropertyName:
				return this.IsIDChanged;
				case TotalDriver.namePropertyName:
				return this.IsNameChanged;
				case TotalDriver.baseClassNamePropertyName:
				return this.IsBaseClassNameChanged;
				case TotalDriver.descriptionPropertyName:
				return this.IsDescriptionChanged;
				case TotalDriver.scriptIDPropertyName:
				return this.IsScriptIDChanged;
				case TotalDriver.groupIDPropertyName:
				return this.IsGroupIDChanged;
				case TotalDriver.devCommentsPropertyName:
				return this.IsDevCommentsChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Returns the wrapper value boxed as object: ID and GroupID come back as boxed long, and
		/// ScriptID as a boxed long or null.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case TotalDriver.idPropertyName: return this.idValue.Value;
				case TotalDriver.namePropertyName: return this.nameValue.Value;
				case TotalDriver.baseClassNamePropertyName: return this.baseClassNameValue.Value;
				case TotalDriver.descriptionPropertyName: return this.descriptionValue.Value;
				case TotalDriver.scriptIDPropertyName: return this.scriptIDValue.Value;
				case TotalDriver.groupIDPropertyName: return this.groupIDValue.Value;
				case TotalDriver.devCommentsPropertyName: return this.devCommentsValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// These are plain casts without conversion. A string for "ID" throws InvalidCastException,
		/// and null for "ID" or "GroupID" throws NullReferenceException, before anything is stored.
		/// Null is accepted for ScriptID and the string columns.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case TotalDriver.idPropertyName: this.idValue.Value = (long)value; break;
				case TotalDriver.namePropertyName: this.nameValue.Value = (string)value; break;
				case TotalDriver.baseClassNamePropertyName: this.baseClassNameValue.Value = (string)value; break;
				case TotalDriver.descriptionPropertyName: this.descriptionValue.Value = (string)value; break;
				case TotalDriver.scriptIDPropertyName: this.scriptIDValue.Value = (long?)value; break;
				case TotalDriver.groupIDPropertyName: this.groupIDValue.Value = (long)value; break;
				case TotalDriver.devCommentsPropertyName: this.devCommentsValue.Value = (string)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// A non-TotalDriver argument becomes null through the as cast and compares unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return this.Equals(other as TotalDriver);
		}
		
		/// <summary>
		/// Compares the seven wrappers with EditableValue.Equals and then Tags, stopping at the
		/// first difference. Script, ScriptGroup, Saved and Initialized play no part in the result.
		/// </summary>
		public bool Equals(TotalDriver other)
		{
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
			else if (!other.baseClassNameValue.Equals(this.baseClassNameValue))
			{
				return false;
			}
			else if (!other.descriptionValue.Equals(this.descriptionValue))
			{
				return false;
			}
			else if (!other.scriptIDValue.Equals(this.scriptIDValue))
			{
				return false;
			}
			else if (!other.groupIDValue.Equals(this.groupIDValue))
			{
				return false;
			}
			else if (!other.devCommentsValue.Equals(this.devCommentsValue))
			{
				return false;
			}			
			else if ((other.Tags == null) != (this.Tags == null))
			{
				// Reached when exactly one side has a null Tags table; two null tables count as
				// equal and skip the element comparison.
				return false;
			}
			else if (other.Tags != null)
			{
				// The count check is a cheap exit before SequenceEqual.
				if (other.Tags.Count != this.Tags.Count)
				{
					return false;
				}
				// SequenceEqual walks both tables in order using MetadataTag equality, so the same
				// tags in a different order make the records unequal.
				if (!other.Tags.SequenceEqual(this.Tags))
				{
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// XORs the seven wrapper hashes with a fixed seed and leaves Tags out, so records that
		/// differ only in tags share a hash code and are told apart by Equals. The result moves
		/// whenever a column changes, so a record must not be edited while it is a dictionary key
		/// or a hash set member.
		/// </summary>
		public override int GetHashCode()
		{
			return unchecked(19088743
				^ this.idValue.GetHashCode()
				^ this.nameValue.GetHashCode()
				^ this.baseClassNameValue.GetHashCode()
				^ this.descriptionValue.GetHashCode()
				^ this.scriptIDValue.GetHashCode()
				^ this.groupIDValue.GetHashCode()
				^ this.devCommentsValue.GetHashCode()
				);
		}
		
		/// <summary>
		/// Forwards to StaticClassDescriptor, whose getter builds a new descriptor on every call,
		/// including resource lookups for every caption and both icons. Each caller therefore gets
		/// a distinct object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor { get { return TotalDriver.StaticClassDescriptor; } }

		/// <summary>
		/// The MEF Export attribute publishes this static property under the "AllDescriptors"
		/// contract, so a composition container importing that contract receives it.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor { get
		{
				// These values must match case 189 of GetDescriptorByID exactly, since each builds
				// the descriptor from its own literal copy. TableName and MapObjectName name
				// different objects, the latter matching the Table attribute, and DisplayFormat
				// repeats ValueDisplayFormat.
				return new DictionaryDescriptor
				{
					ID = 189L,
					Name = "TotalDriver",
					Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver"),
					Type = typeof(TotalDriver),
					ImplementedInterfaces = new List<string> {"IDictionaryRecord"},
					TableName = "KERNEL.TOTAL_DRIVERS",
					MapObjectName = "KERNEL.VTOTAL_DRIVERS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Total drivers.",
					Guid = new Guid("ea6f8736-9299-0825-0c66-d555fef7ff59"),
					DisplayFormat = "{Name}",
					IsCached = false,
					IsSmall = true,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = TotalDriver.namePropertyName,
					ParentProperty = string.Empty,
					FilterProperties = new List<string>
					{
						TotalDriver.idPropertyName,
						TotalDriver.namePropertyName,
						TotalDriver.baseClassNamePropertyName,
						TotalDriver.descriptionPropertyName,
						TotalDriver.scriptIDPropertyName,
						TotalDriver.groupIDPropertyName,
						TotalDriver.devCommentsPropertyName
					},
					IconName = "ClassIcons\\TotalDriver.png",
					LargeIconName = "ClassIcons\\TotalDriverLarge.png",
					Icon = (System.Drawing.Image)(Ultima.Localization.ResourceHelper.GetObject(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_CmdIcon")),
					LargeIcon = (System.Drawing.Image)(Ultima.Localization.ResourceHelper.GetObject(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_LargeCmdIcon")),
					Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							// Every property entry has ID 0, and the entries appear in the same
							// order as the serialization slots and FilterProperties. ColumnName
							// must agree with the Column attribute on the property. The
							// DefaultValue texts for BaseClassName (a quoted string) and GroupID
							// ("-1") restate what the parameterless constructor sets.
							ID = 0L,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = idPropertyName,
							DefaultValue = string.Empty,
							Comments = "Total driver identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = namePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = string.Empty,
							Comments = "Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = baseClassNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_BaseClassName"),
							Type = PropertyTypes.String,
							ColumnName = "BASE_CLASS_NAME",
							DefaultValue = @"""DefaultTotalDriver""",
							Comments = "Base class name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = descriptionPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Description"),
							Type = PropertyTypes.String,
							ColumnName = "DESCRIPTION",
							DefaultValue = string.Empty,
							Comments = "Description.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = scriptIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_ScriptID"),
							Type = PropertyTypes.Int64,
							ColumnName = "SCRIPT_OBJ_ID",
							DefaultValue = string.Empty,
							Comments = "Script identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = groupIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_GroupID"),
							Type = PropertyTypes.Int64,
							ColumnName = "SCRIPT_GROUP_ID",
							DefaultValue = "-1",
							Comments = "Script group identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = devCommentsPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_DevComments"),
							Type = PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = string.Empty,
							Comments = "Developer's comments.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}
					
					},
					References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							// GetClassDescriptor is a lambda, so the Script and ScriptGroup
							// descriptors are built only when a caller invokes it, not while this
							// descriptor is being built. ThisKey names the property on this record
							// that holds the foreign key, as in the Association attributes.
							ID = 0L,
							Name = "Script",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Script"),
							Type = "Script",
							ThisKey = "ScriptID",
							Comments = "Script.",
							GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0L,
							Name = "ScriptGroup",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_ScriptGroup"),
							Type = "ScriptGroup",
							ThisKey = "GroupID",
							Comments = "Script group.",
							GetClassDescriptor = () => Ultima.Metadata.ScriptGroup.StaticClassDescriptor
						}
					
					},
					Lists = new List<DictionaryListDescriptor>
					{
						new DictionaryListDescriptor
						{
							// OtherKey RefObjectID matches the Association attribute on the Tags
							// property: tags belong to this record through their RefObjectID.
							Name = "Tags",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = "Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
						}
					
					},
					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							// The lookup list names ID, Name and Description with plain strings
							// rather than the name constants, and its captions come from resource
							// keys with a Lookup__ prefix.
							ID = 0L,
							Name = "ID",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = "Name",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Lookup__Name"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = "Description",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Lookup__Description"),
							Comments = null
						}
					}
				
				};
		}}
		
		/// <summary>
		/// Exported as a method under the "DescriptorLocator" contract, so importers call it with a
		/// descriptor ID. It returns a descriptor only for 189, the ID used in
		/// StaticClassDescriptor, and like that property it builds a new object on each call.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				// This literal duplicates StaticClassDescriptor field for field. A change to one
				// must be made to the other, or the two exports will describe the record
				// differently.
				case 189L: return new DictionaryDescriptor
				{
					ID = 189L,
					Name = "TotalDriver",
					Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver"),
					Type = typeof(TotalDriver),
					ImplementedInterfaces = new List<string> {"IDictionaryRecord"},
					TableName = "KERNEL.TOTAL_DRIVERS",
					MapObjectName = "KERNEL.VTOTAL_DRIVERS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Total drivers.",
					Guid = new Guid("ea6f8736-9299-0825-0c66-d555fef7ff59"),
					DisplayFormat = "{Name}",
					IsCached = false,
					IsSmall = true,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = TotalDriver.namePropertyName,
					ParentProperty = string.Empty,
					FilterProperties = new List<string>
					{
						TotalDriver.idPropertyName,
						TotalDriver.namePropertyName,
						TotalDriver.baseClassNamePropertyName,
						TotalDriver.descriptionPropertyName,
						TotalDriver.scriptIDPropertyName,
						TotalDriver.groupIDPropertyName,
						TotalDriver.devCommentsPropertyName
					},
					IconName = "ClassIcons\\TotalDriver.png",
					LargeIconName = "ClassIcons\\TotalDriverLarge.png",
					Icon = (System.Drawing.Image)(Ultima.Localization.ResourceHelper.GetObject(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_CmdIcon")),
					LargeIcon = (System.Drawing.Image)(Ultima.Localization.ResourceHelper.GetObject(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_LargeCmdIcon")),
					Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							// Same seven property entries, order and defaults as in
							// StaticClassDescriptor.
							ID = 0L,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = idPropertyName,
							DefaultValue = string.Empty,
							Comments = "Total driver identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = namePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = string.Empty,
							Comments = "Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = baseClassNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_BaseClassName"),
							Type = PropertyTypes.String,
							ColumnName = "BASE_CLASS_NAME",
							DefaultValue = @"""DefaultTotalDriver""",
							Comments = "Base class name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = descriptionPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Description"),
							Type = PropertyTypes.String,
							ColumnName = "DESCRIPTION",
							DefaultValue = string.Empty,
							Comments = "Description.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = scriptIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_ScriptID"),
							Type = PropertyTypes.Int64,
							ColumnName = "SCRIPT_OBJ_ID",
							DefaultValue = string.Empty,
							Comments = "Script identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = groupIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_GroupID"),
							Type = PropertyTypes.Int64,
							ColumnName = "SCRIPT_GROUP_ID",
							DefaultValue = "-1",
							Comments = "Script group identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = devCommentsPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_DevComments"),
							Type = PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = string.Empty,
							Comments = "Developer's comments.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}
					
					},
					References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							// Same two references, with deferred GetClassDescriptor lambdas, as in
							// StaticClassDescriptor.
							ID = 0L,
							Name = "Script",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Script"),
							Type = "Script",
							ThisKey = "ScriptID",
							Comments = "Script.",
							GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0L,
							Name = "ScriptGroup",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_ScriptGroup"),
							Type = "ScriptGroup",
							ThisKey = "GroupID",
							Comments = "Script group.",
							GetClassDescriptor = () => Ultima.Metadata.ScriptGroup.StaticClassDescriptor
						}
					
					},
					Lists = new List<DictionaryListDescriptor>
					{
						new DictionaryListDescriptor
						{
							// Same Tags list entry as in StaticClassDescriptor.
							Name = "Tags",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = "Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
						}
					
					},
					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							// Same three lookup properties as in StaticClassDescriptor.
							ID = 0L,
							Name = "ID",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = "Name",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Lookup__Name"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = "Description",
							Caption = ResourceHelper.GetString(typeof(TotalDriver).Assembly, "Ultima.Metadata.Classes.Resources", "TotalDriver_Lookup__Description"),
							Comments = null
						}
					}
				
				};
				// Any ID other than 189 yields null rather than an exception.
				default: return null;
			}
		}
		
		/// <summary>
		/// Expands ValueDisplayFormat against this record through the FormatWith extension. Only
		/// FormatException is caught: it is written to the Trace listeners and replaced by a fixed
		/// message plus the exception text, so a FormatException never escapes ToString. Other
		/// exceptions still propagate.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return TotalDriver.ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "TotalDriver.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		
		/// <summary>
		/// Created on the first LinkTables access and reused after that.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The store is given GetLinkTable and SetLinkTable as its read and write
				// callbacks.
				return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}
		
		/// <summary>
		/// Every write that reaches this callback throws ArgumentOutOfRangeException, whatever the
		/// name, so this record accepts no link tables.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		
		/// <summary>
		/// Every read that reaches this callback throws as well, null name included, so this record
		/// exposes no link tables.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		
		/// <summary>
		/// Created lazily and reused like the link-table store, but backed by callbacks that
		/// recognize the single list name "Tags".
		/// </summary>
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}
		
		/// <summary>
		/// For "Tags", the incoming records are copied into the existing table, so the same
		/// instance and its ListChanged handler stay in place. Tags.AcceptChanges is then called so
		/// the copied records become its accepted state. This CopyFrom overload takes no
		/// MetadataTag factory, unlike the one in the copy constructor. Any other name throws.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				case "Tags":
				this.Tags.CopyFrom(dictionaryTableRecords);
				this.Tags.AcceptChanges();
				return;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		/// <summary>
		/// Returns the live Tags table, not a copy, so edits made through the returned table act on
		/// this record and show up in IsChanged through Tags.IsChanged.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				case "Tags":
				return this.Tags;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		#endregion
	}
}
