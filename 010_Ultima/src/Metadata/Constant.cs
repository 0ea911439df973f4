/*
 * Maps one row of the KERNEL.VCONSTANTS view to an editable business object: a named constant
 * whose typed value sits in one of several nullable columns, picked by ConstantTypeID and read
 * back through Value. Each column property is backed by an EditableValue wrapper, and each setter
 * raises PropertyChanging before the write and PropertyChanged after it. AcceptChanges,
 * RejectChanges, IsChanged and the BeginEdit/CancelEdit/EndEdit trio fan out to the wrappers, and
 * the first three also reach the Tags list, which forwards its list changes as a "Tags" property
 * change. Serialization, copying, equality, hashing and the name-keyed indexer all walk the same
 * thirteen wrapped fields, so a field added to one of them belongs in all of them.
 * StaticClassDescriptor restates the same columns, references and lists as metadata for the
 * framework.
 */
namespace Ultima.Metadata
{	
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Diagnostics;
	using System.Drawing;
	using System.Runtime.Serialization;
	using System.Threading;
	using Ultima.Localization;
	using Ultima.Translation;
	using Ultima.Customization;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Collections;
	using Ultima.Collections.Filter;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Collections.Generic;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data.Common;
	using Ultima.Remoting.Linq;
	using Ultima.Linq;
	using Ultima.Linq.Remoting;

	/// <summary>
	/// The LINQ mapping reads from the view name, which the descriptor below also gives as
	/// MapObjectName; the descriptor's TableName names a different object.
	/// </summary>
	[Table(Name="KERNEL.VCONSTANTS")]
	[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant")]
	[Serializable()]
	public class Constant : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<Constant>
	{
		#region Private Members
		
		/// <summary>
		/// These texts are the keys accepted by the indexer and by IsPropertyChanged, and the
		/// descriptor uses them as property names, so each must equal the name of the C# property
		/// it stands for.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string displayValuePropertyName = "DisplayValue";
		private const string groupIDPropertyName = "GroupID";
		private const string constantTypeIDPropertyName = "ConstantTypeID";
		private const string referencedDictionaryIDPropertyName = "ReferencedDictionaryID";
		private const string numberValuePropertyName = "NumberValue";
		private const string dateTimeValuePropertyName = "DateTimeValue";
		private const string dateValuePropertyName = "DateValue";
		private const string textValuePropertyName = "TextValue";
		private const string stringValuePropertyName = "StringValue";
		private const string largeTextValuePropertyName = "LargeTextValue";
		private const string devCommentsPropertyName = "DevComments";
		
		/// <summary>
		/// Every column property keeps its current value and its change and edit state in one
		/// EditableValue wrapper; the public properties, the Is...Changed flags and the edit
		/// methods all read or drive these wrappers.
		/// </summary>
		private EditableValue<Int64> idValue;
		
		private EditableValue<String> nameValue;
		
		private EditableValue<String> displayValueValue;
		
		/// <summary>
		/// Only this wrapper is built by a field initializer; the default constructor leaves it
		/// alone, so a new Constant starts with GroupID -1, matching the "-1" default in the
		/// descriptor. The copy and deserialization constructors replace it.
		/// </summary>
		private EditableValue<Int64> groupIDValue = new EditableValue<Int64>(-1);
		
		private EditableValue<Int64> constantTypeIDValue;
		
		private EditableValue<long?> referencedDictionaryIDValue;
		
		private EditableValue<decimal?> numberValueValue;
		
		private EditableValue<DateTime?> dateTimeValueValue;
		
		private EditableValue<DateTime?> dateValueValue;
		
		private EditableValue<String> textValueValue;
		
		private EditableValue<String> stringValueValue;
		
		private EditableValue<String> largeTextValueValue;
		
		private EditableValue<String> devCommentsValue;
		
		/// <summary>
		/// Navigation objects set only through their properties or by deserialization; they are
		/// outside change tracking, Equals and GetHashCode, and changing GroupID or
		/// ReferencedDictionaryID does not refresh them.
		/// </summary>
		private ConstantGroup constantGroup;
		
		private Dictionary referencedDictionary;
		
		/// <summary>
		/// Replaced by every constructor; each replacement has this object's ListChanged forwarder
		/// attached right after it is assigned.
		/// </summary>
		private DictionaryTable<MetadataTag> tags;

		#endregion

		#region Public Properties

		/// <summary>
		/// Primary key column of the mapping; the descriptor marks it required and gives it the
		/// column name "ID".
		/// </summary>
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_ID")] 
		[Browsable(true)]
		[Column(Name="ID", IsPrimaryKey=true, CanBeNull=false)]
		public Int64 ID
		{
			get { return this.idValue.Value; }
			set
			{
				// NotEqualsTo guards the write, so assigning the value already held raises no
				// events and leaves the change flag as it is; the same pattern repeats in every
				// column setter below.
				if (this.idValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_Name")] 
		[Browsable(true)]
		[Column(Name="NAME", CanBeNull=false)]
		public String Name
		{
			get { return this.nameValue.Value; }
			set
			{
				if (this.nameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(namePropertyChangingArgs);
					this.nameValue.Value = value;
					this.OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_DisplayValue")] 
		[Browsable(true)]
		[Column(Name="DISPLAY_VALUE", CanBeNull=false)]
		public String DisplayValue
		{
			get { return this.displayValueValue.Value; }
			set
			{
				if (this.displayValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(displayValuePropertyChangingArgs);
					this.displayValueValue.Value = value;
					this.OnPropertyChanged(displayValuePropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_GroupID")] 
		[Browsable(true)]
		[Column(Name="GROUP_ID", CanBeNull=false)]
		public Int64 GroupID
		{
			get { return this.groupIDValue.Value; }
			set
			{
				// Only the key changes here; the ConstantGroup navigation property is not reloaded
				// or cleared, so the two can disagree until the data layer sets it again.
				if (this.groupIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(groupIDPropertyChangingArgs);
					this.groupIDValue.Value = value;
					this.OnPropertyChanged(groupIDPropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_ConstantTypeID")] 
		[Browsable(true)]
		[Column(Name="CONSTANT_TYPE_ID", CanBeNull=false)]
		public Int64 ConstantTypeID
		{
			get { return this.constantTypeIDValue.Value; }
			set
			{
				if (this.constantTypeIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(constantTypeIDPropertyChangingArgs);
					this.constantTypeIDValue.Value = value;
					this.OnPropertyChanged(constantTypeIDPropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_ReferencedDictionaryID")] 
		[Browsable(true)]
		[Column(Name="REF_DICT_OBJ_ID", CanBeNull=true)]
		public long? ReferencedDictionaryID
		{
			get { return this.referencedDictionaryIDValue.Value; }
			set
			{
				// Nullable key to a Dictionary record; Flush resets it to null along with the
				// value columns.
				if (this.referencedDictionaryIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(referencedDictionaryIDPropertyChangingArgs);
					this.referencedDictionaryIDValue.Value = value;
					this.OnPropertyChanged(referencedDictionaryIDPropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_NumberValue")] 
		[Browsable(true)]
		[Column(Name="NUMBER_VALUE", CanBeNull=true)]
		public decimal? NumberValue
		{
			get { return this.numberValueValue.Value; }
			set
			{
				// NumberValue is shared by four constant types in Value: Integer, Decimal, Flag
				// and DictionaryRecordID each read it and convert it differently.
				if (this.numberValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(numberValuePropertyChangingArgs);
					this.numberValueValue.Value = value;
					this.OnPropertyChanged(numberValuePropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_DateTimeValue")] 
		[Browsable(true)]
		[Column(Name="DATE_TIME_VALUE", CanBeNull=true)]
		public DateTime? DateTimeValue
		{
			get { return this.dateTimeValueValue.Value; }
			set
			{
				if (this.dateTimeValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(dateTimeValuePropertyChangingArgs);
					this.dateTimeValueValue.Value = value;
					this.OnPropertyChanged(dateTimeValuePropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_DateValue")] 
		[Browsable(true)]
		[Column(Name="DATE_VALUE", CanBeNull=true)]
		public DateTime? DateValue
		{
			get { return this.dateValueValue.Value; }
			set
			{
				// Stored as given, time of day included; Value drops the time part only when it
				// reads this column for the Date type.
				if (this.dateValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(dateValuePropertyChangingArgs);
					this.dateValueValue.Value = value;
					this.OnPropertyChanged(dateValuePropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_TextValue")] 
		[Browsable(true)]
		[Column(Name="TEXT_VALUE", CanBeNull=true)]
		public String TextValue
		{
			get { return this.textValueValue.Value; }
			set
			{
				// Read by Value for the Text type; the descriptor caps it at 2048 characters.
				if (this.textValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(textValuePropertyChangingArgs);
					this.textValueValue.Value = value;
					this.OnPropertyChanged(textValuePropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_StringValue")] 
		[Browsable(true)]
		[Column(Name="STRING_VALUE", CanBeNull=true)]
		public String StringValue
		{
			get { return this.stringValueValue.Value; }
			set
			{
				// Holds the value for both the String and RecordsIDList types, and IDListValue
				// parses and writes this same column.
				if (this.stringValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(stringValuePropertyChangingArgs);
					this.stringValueValue.Value = value;
					this.OnPropertyChanged(stringValuePropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_LargeTextValue")] 
		[Browsable(true)]
		[Column(Name="LARGE_TEXT_VALUE", CanBeNull=true)]
		public String LargeTextValue
		{
			get { return this.largeTextValueValue.Value; }
			set
			{
				// Read by Value for the HTML type; the descriptor types it as Text with no size
				// limit.
				if (this.largeTextValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(largeTextValuePropertyChangingArgs);
					this.largeTextValueValue.Value = value;
					this.OnPropertyChanged(largeTextValuePropertyChangedArgs);
				}
			}
		}
		
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_DevComments")] 
		[Browsable(true)]
		[Column(Name="DEV_COMMENT", CanBeNull=true)]
		public String DevComments
		{
			get { return this.devCommentsValue.Value; }
			set
			{
				if (this.devCommentsValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(devCommentsPropertyChangingArgs);
					this.devCommentsValue.Value = value;
					this.OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Joins GroupID to ConstantGroup.ID; the plain getter and setter raise no change events.
		/// </summary>
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_ConstantGroup")] 
		[Association(IsForeignKey = true, OtherKey = "ID", ThisKey = "GroupID")]
		public ConstantGroup ConstantGroup { get { return this.constantGroup; } set { this.constantGroup = value; } }
		
		[LocalizedDisplayName(typeof(Constant), "Ultima.Metadata.Classes.Resources", "Constant_ReferencedDictionary")] 
		[Association(IsForeignKey = true, OtherKey = "ID", ThisKey = "ReferencedDictionaryID")]
		public Dictionary ReferencedDictionary { get { return this.referencedDictionary; } set { this.referencedDictionary = value; } }
		
		/// <summary>
		/// Joins MetadataTag.RefObjectID to this ID; the private setter means only the constructors
		/// swap the table.
		/// </summary>
		[Association(IsForeignKey = true, OtherKey = "RefObjectID", ThisKey = "ID")]
		public DictionaryTable<MetadataTag> Tags { get { return this.tags; } private set { this.tags = value; } }
		
		
		#endregion

		#region Editable Object Implementation

		/// <summary>
		/// Cached event-argument instances, one pair per property, reused on every notification
		/// instead of allocating new ones; each name must match its property for bound listeners to
		/// react.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
		
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
		
		private static PropertyChangingEventArgs displayValuePropertyChangingArgs = new PropertyChangingEventArgs("DisplayValue");
		private static PropertyChangedEventArgs displayValuePropertyChangedArgs = new PropertyChangedEventArgs("DisplayValue");
		
		private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs("GroupID");
		private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs("GroupID");
		
		private static PropertyChangingEventArgs constantTypeIDPropertyChangingArgs = new PropertyChangingEventArgs("ConstantTypeID");
		private static PropertyChangedEventArgs constantTypeIDPropertyChangedArgs = new PropertyChangedEventArgs("ConstantTypeID");
		
		private static PropertyChangingEventArgs referencedDictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs("ReferencedDictionaryID");
		private static PropertyChangedEventArgs referencedDictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs("ReferencedDictionaryID");
		
		private static PropertyChangingEventArgs numberValuePropertyChangingArgs = new PropertyChangingEventArgs("NumberValue");
		private static PropertyChangedEventArgs numberValuePropertyChangedArgs = new PropertyChangedEventArgs("NumberValue");
		
		private static PropertyChangingEventArgs dateTimeValuePropertyChangingArgs = new PropertyChangingEventArgs("DateTimeValue");
		private static PropertyChangedEventArgs dateTimeValuePropertyChangedArgs = new PropertyChangedEventArgs("DateTimeValue");
		
		private static PropertyChangingEventArgs dateValuePropertyChangingArgs = new PropertyChangingEventArgs("DateValue");
		private static PropertyChangedEventArgs dateValuePropertyChangedArgs = new PropertyChangedEventArgs("DateValue");
		
		private static PropertyChangingEventArgs textValuePropertyChangingArgs = new PropertyChangingEventArgs("TextValue");
		private static PropertyChangedEventArgs textValuePropertyChangedArgs = new PropertyChangedEventArgs("TextValue");
		
		private static PropertyChangingEventArgs stringValuePropertyChangingArgs = new PropertyChangingEventArgs("StringValue");
		private static PropertyChangedEventArgs stringValuePropertyChangedArgs = new PropertyChangedEventArgs("StringValue");
		
		private static PropertyChangingEventArgs largeTextValuePropertyChangingArgs = new PropertyChangingEventArgs("LargeTextValue");
		private static PropertyChangedEventArgs largeTextValuePropertyChangedArgs = new PropertyChangedEventArgs("LargeTextValue");
		
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs("DevComments");
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs("DevComments");
		
		/// <summary>
		/// A null property name tells listeners that every property may have changed; RejectChanges
		/// and AcceptChanges use this pair around their bulk updates.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// Each flag reads its wrapper's IsChanged; IsPropertyChanged maps property names onto
		/// these flags.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { get { return this.idValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged { get { return this.nameValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDisplayValueChanged { get { return this.displayValueValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsGroupIDChanged { get { return this.groupIDValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsConstantTypeIDChanged { get { return this.constantTypeIDValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsReferencedDictionaryIDChanged { get { return this.referencedDictionaryIDValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNumberValueChanged { get { return this.numberValueValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDateTimeValueChanged { get { return this.dateTimeValueValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDateValueChanged { get { return this.dateValueValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTextValueChanged { get { return this.textValueValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsStringValueChanged { get { return this.stringValueValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsLargeTextValueChanged { get { return this.largeTextValueValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDevCommentsChanged { get { return this.devCommentsValue.IsChanged; } }

		/// <summary>
		/// The group ID wrapper is not created here because its field initializer already built it
		/// with -1.
		/// </summary>
		public Constant()
		{
			this.idValue = new EditableValue<Int64>();
			this.nameValue = new EditableValue<String>();
			this.displayValueValue = new EditableValue<String>();
			this.constantTypeIDValue = new EditableValue<Int64>();
			this.referencedDictionaryIDValue = new EditableValue<long?>();
			this.numberValueValue = new EditableValue<decimal?>();
			this.dateTimeValueValue = new EditableValue<DateTime?>();
			this.dateValueValue = new EditableValue<DateTime?>();
			this.textValueValue = new EditableValue<String>();
			this.stringValueValue = new EditableValue<String>();
			this.largeTextValueValue = new EditableValue<String>();
			this.devCommentsValue = new EditableValue<String>();
			this.Tags = new DictionaryTable<MetadataTag>();
			// A new event-argument object is created per list change, so any edit to Tags reaches
			// PropertyChanged listeners as a change of "Tags".
			this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
		}
		/// <summary>
		/// this() runs first and builds a default object, so a null argument yields the same state
		/// as new Constant(). Saved, Initialized, ConstantGroup and ReferencedDictionary are not
		/// copied, so the copy starts with false and null for them.
		/// </summary>
		public Constant(Constant other) : this()
		{
			if (other != null)
			{
				// Each wrapper is rebuilt from the source's wrapper, so the two objects hold
				// separate wrappers and later edits to one do not touch the other.
				this.idValue = new EditableValue<Int64>(other.idValue);
				this.nameValue = new EditableValue<String>(other.nameValue);
				this.displayValueValue = new EditableValue<String>(other.displayValueValue);
				this.groupIDValue = new EditableValue<Int64>(other.groupIDValue);
				this.constantTypeIDValue = new EditableValue<Int64>(other.constantTypeIDValue);
				this.referencedDictionaryIDValue = new EditableValue<long?>(other.referencedDictionaryIDValue);
				this.numberValueValue = new EditableValue<decimal?>(other.numberValueValue);
				this.dateTimeValueValue = new EditableValue<DateTime?>(other.dateTimeValueValue);
				this.dateValueValue = new EditableValue<DateTime?>(other.dateValueValue);
				this.textValueValue = new EditableValue<String>(other.textValueValue);
				this.stringValueValue = new EditableValue<String>(other.stringValueValue);
				this.largeTextValueValue = new EditableValue<String>(other.largeTextValueValue);
				this.devCommentsValue = new EditableValue<String>(other.devCommentsValue);
				// The table made by this() is dropped here; its forwarder still points at this
				// object, but nothing else refers to that table.
				this.Tags = new DictionaryTable<MetadataTag>();
				// The factory builds a new MetadataTag from each source tag, so the copy's tags
				// are separate objects rather than shared ones.
				this.Tags.CopyFrom(other.Tags, (MetadataTag x) => new MetadataTag(x));
				this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			}
		}

		#region Serialization

		/// <summary>
		/// Does not chain to this(), so every field, the group ID wrapper included, comes from the
		/// stream and nothing is reset to its default afterwards.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected Constant(SerializationInfo info, StreamingContext context)
		{
			// Key names "S" and "I" must match those written by GetObjectData.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The context's extra value (0 to 12) is the only thing that differs between the
			// wrappers' calls, and GetObjectData passes the same number for the same field;
			// reordering the numbers in one method alone breaks the round trip.
			this.idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			this.nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 1));
			this.displayValueValue = new EditableValue<String>(info, new StreamingContext(context.State, 2));
			this.groupIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 3));
			this.constantTypeIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 4));
			this.referencedDictionaryIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 5));
			this.numberValueValue = new EditableValue<decimal?>(info, new StreamingContext(context.State, 6));
			this.dateTimeValueValue = new EditableValue<DateTime?>(info, new StreamingContext(context.State, 7));
			this.dateValueValue = new EditableValue<DateTime?>(info, new StreamingContext(context.State, 8));
			this.textValueValue = new EditableValue<String>(info, new StreamingContext(context.State, 9));
			this.stringValueValue = new EditableValue<String>(info, new StreamingContext(context.State, 10));
			this.largeTextValueValue = new EditableValue<String>(info, new StreamingContext(context.State, 11));
			this.devCommentsValue = new EditableValue<String>(info, new StreamingContext(context.State, 12));
			// The table comes back as a stored object, but this object's ListChanged forwarder is
			// attached only by constructors, so it is attached again on the next line.
			this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			this.ConstantGroup = (ConstantGroup)info.GetValue("ConstantGroup", typeof(ConstantGroup));
			this.ReferencedDictionary = (Dictionary)info.GetValue("ReferencedDictionary", typeof(Dictionary));
		}

		/// <summary>
		/// Writes the flags, the thirteen wrappers with indices 0 to 12, the Tags table and both
		/// navigation objects; each key and index must line up with the deserialization
		/// constructor.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.displayValueValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.groupIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			this.constantTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			this.referencedDictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			this.numberValueValue.GetObjectData(info, new StreamingContext(context.State, 6));
			this.dateTimeValueValue.GetObjectData(info, new StreamingContext(context.State, 7));
			this.dateValueValue.GetObjectData(info, new StreamingContext(context.State, 8));
			this.textValueValue.GetObjectData(info, new StreamingContext(context.State, 9));
			this.stringValueValue.GetObjectData(info, new StreamingContext(context.State, 10));
			this.largeTextValueValue.GetObjectData(info, new StreamingContext(context.State, 11));
			this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 12));

			info.AddValue("Tags", this.Tags);
			info.AddValue("ConstantGroup", this.ConstantGroup);
			info.AddValue("ReferencedDictionary", this.ReferencedDictionary);
		}

		#endregion Serialization
		
		/// <summary>
		/// Goes through the copy constructor, so the clone has its own wrappers and its own copied
		/// tags.
		/// </summary>
		object ICloneable.Clone()
		{
			return new Constant(this);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed the method returns at once and raises no events.
			if (this.IsChanged)
			{
				// One all-properties notification pair brackets the whole rollback rather than one
				// pair per property.
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.nameValue.RejectChanges();
				this.displayValueValue.RejectChanges();
				this.groupIDValue.RejectChanges();
				this.constantTypeIDValue.RejectChanges();
				this.referencedDictionaryIDValue.RejectChanges();
				this.numberValueValue.RejectChanges();
				this.dateTimeValueValue.RejectChanges();
				this.dateValueValue.RejectChanges();
				this.textValueValue.RejectChanges();
				this.stringValueValue.RejectChanges();
				this.largeTextValueValue.RejectChanges();
				this.devCommentsValue.RejectChanges();
				// Tags is rolled back too, and IsChanged also counts Tags, so list edits alone are
				// enough to pass the guard above.
				this.Tags.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same guard and notification pattern as RejectChanges; after this call every wrapper
			// and Tags report no change.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				this.displayValueValue.AcceptChanges();
				this.groupIDValue.AcceptChanges();
				this.constantTypeIDValue.AcceptChanges();
				this.referencedDictionaryIDValue.AcceptChanges();
				this.numberValueValue.AcceptChanges();
				this.dateTimeValueValue.AcceptChanges();
				this.dateValueValue.AcceptChanges();
				this.textValueValue.AcceptChanges();
				this.stringValueValue.AcceptChanges();
				this.largeTextValueValue.AcceptChanges();
				this.devCommentsValue.AcceptChanges();
				this.Tags.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Uses non-short-circuit | so every wrapper's IsChanged is evaluated; true when any column
		/// wrapper or the Tags table reports a change.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged { get { return this.idValue.IsChanged | this.nameValue.IsChanged | this.displayValueValue.IsChanged | this.groupIDValue.IsChanged | this.constantTypeIDValue.IsChanged | this.referencedDictionaryIDValue.IsChanged | this.numberValueValue.IsChanged | this.dateTimeValueValue.IsChanged | this.dateValueValue.IsChanged | this.textValueValue.IsChanged | this.stringValueValue.IsChanged | this.largeTextValueValue.IsChanged | this.devCommentsValue.IsChanged | this.Tags.IsChanged; } }
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Opens an edit scope on each column wrapper; Tags is not part of this scope, and no
			// change events are raised here.
			this.idValue.BeginEdit();
			this.nameValue.BeginEdit();
			this.displayValueValue.BeginEdit();
			this.groupIDValue.BeginEdit();
			this.constantTypeIDValue.BeginEdit();
			this.referencedDictionaryIDValue.BeginEdit();
			this.numberValueValue.BeginEdit();
			this.dateTimeValueValue.BeginEdit();
			this.dateValueValue.BeginEdit();
			this.textValueValue.BeginEdit();
			this.stringValueValue.BeginEdit();
			this.largeTextValueValue.BeginEdit();
			this.devCommentsValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Each wrapper handles its own rollback; this method raises no PropertyChanging or
			// PropertyChanged events, and Tags is not included.
			this.idValue.CancelEdit();
			this.nameValue.CancelEdit();
			this.displayValueValue.CancelEdit();
			this.groupIDValue.CancelEdit();
			this.constantTypeIDValue.CancelEdit();
			this.referencedDictionaryIDValue.CancelEdit();
			this.numberValueValue.CancelEdit();
			this.dateTimeValueValue.CancelEdit();
			this.dateValueValue.CancelEdit();
			this.textValueValue.CancelEdit();
			this.stringValueValue.CancelEdit();
			this.largeTextValueValue.CancelEdit();
			this.devCommentsValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Ends the scope on each column wrapper; Tags is not included and no events are
			// raised.
			this.idValue.EndEdit();
			this.nameValue.EndEdit();
			this.displayValueValue.EndEdit();
			this.groupIDValue.EndEdit();
			this.constantTypeIDValue.EndEdit();
			this.referencedDictionaryIDValue.EndEdit();
			this.numberValueValue.EndEdit();
			this.dateTimeValueValue.EndEdit();
			this.dateValueValue.EndEdit();
			this.textValueValue.EndEdit();
			this.stringValueValue.EndEdit();
			this.largeTextValueValue.EndEdit();
			this.devCommentsValue.EndEdit();
		}

		/// <summary>
		/// Backing delegate for PropertyChanged; the custom accessors below update it without a
		/// lock.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;
		public event PropertyChangedEventHandler PropertyChanged
		{
			// Compare-and-swap loop: it builds the combined delegate from the value last read and
			// stores it only if the field still holds that value; if another thread changed the
			// field in between, CompareExchange returns the newer value and the loop tries again
			// with it.
			add
			{
				PropertyChangedEventHandler handler2;
				PropertyChangedEventHandler handler = this.propertyChanged;
				do
				{
					handler2 = handler;
					PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, handler3, handler2);
				}
				while (handler != handler2);
			}
			// Same retry loop as add, using Delegate.Remove; removing a handler that is not
			// subscribed leaves the list unchanged.
			remove
			{
				PropertyChangedEventHandler handler2;
				PropertyChangedEventHandler handler = this.propertyChanged;
				do
				{
					handler2 = handler;
					PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, handler3, handler2);
				}
				while (handler != handler2);
			}
		}
		/// <summary>
		/// Does nothing when no listener is subscribed.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (this.propertyChanged != null)
			{
				this.propertyChanged(this, args);
			}
		}

		/// <summary>
		/// Backing delegate for PropertyChanging, updated by the same lock-free loop as
		/// PropertyChanged.
		/// </summary>
		private PropertyChangingEventHandler propertyChanging;
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler handler2;
				PropertyChangingEventHandler handler = this.propertyChanging;
				do
				{
					handler2 = handler;
					PropertyChangingEventHandler handler3 = (PropertyChangingEventHandler)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChanging, handler3, handler2);
				}
				while (handler != handler2);
			}
			remove
			{
				PropertyChangingEventHandler handler2;
				PropertyChangingEventHandler handler = this.propertyChanging;
				do
				{
					handler2 = handler;
					PropertyChangingEventHandler handler3 = (PropertyChangingEventHandler)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChanging, handler3, handler2);
				}
				while (handler != handler2);
			}
		}
		/// <summary>
		/// Raised by the setters before the wrapper is written, so listeners still see the old
		/// value.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (this.propertyChanging != null)
			{
				this.propertyChanging(this, args);
			}
		}

		#endregion

		/// <summary>
		/// Not part of change tracking or equality; serialization keeps it under key "S", and the
		/// copy constructor leaves it false.
		/// </summary>
		bool saved;
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get { return this.saved; }
			set { this.saved = value; }
		}

		/// <summary>
		/// Reachable only through the IEntity interface; serialized under key "I", and the copy
		/// constructor leaves it false.
		/// </summary>
		bool initialized;
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			get { return this.initialized; }
			set { this.initialized = value; }
		}

		/// <summary>
		/// Name-based access to the thirteen column properties; other names, "Tags" among them,
		/// throw ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get { return this.GetPropertyValue(propertyName); }
			set { this.SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Accepts the same thirteen names as the indexer; any other name, "Tags" included, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case Constant.idPropertyName : return this.IsIDChanged;
				case Constant.namePropertyName : return this.IsNameChanged;
				case Constant.displayValuePropertyName : return this.IsDisplayValueChanged;
				case Constant.groupIDPropertyName : return this.IsGroupIDChanged;
				case Constant.constantTypeIDPropertyName : return this.IsConstantTypeIDChanged;
				case Constant.referencedDictionaryIDPropertyName : return this.IsReferencedDictionaryIDChanged;
				case Constant.numberValuePropertyName : return this.IsNumberValueChanged;
				case Constant.dateTimeValuePropertyName : return this.IsDateTimeValueChanged;
				case Constant.dateValuePropertyName : return this.IsDateValueChanged;
				case Constant.textValuePropertyName : return this.IsTextValueChanged;
				case Constant.stringValuePropertyName : return this.IsStringValueChanged;
				case Constant.largeTextValuePropertyName : return this.IsLargeTextValueChanged;
				case Constant.devCommentsPropertyName : return this.IsDevCommentsChanged;
				default : throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Returns the wrapper value boxed; a nullable column with no value comes back as null.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case Constant.idPropertyName : return this.idValue.Value;
				case Constant.namePropertyName : return this.nameValue.Value;
				case Constant.displayValuePropertyName : return this.displayValueValue.Value;
				case Constant.groupIDPropertyName : return this.groupIDValue.Value;
				case Constant.constantTypeIDPropertyName : return this.constantTypeIDValue.Value;
				case Constant.referencedDictionaryIDPropertyName : return this.referencedDictionaryIDValue.Value;
				case Constant.numberValuePropertyName : return this.numberValueValue.Value;
				case Constant.dateTimeValuePropertyName : return this.dateTimeValueValue.Value;
				case Constant.dateValuePropertyName : return this.dateValueValue.Value;
				case Constant.textValuePropertyName : return this.textValueValue.Value;
				case Constant.stringValuePropertyName : return this.stringValueValue.Value;
				case Constant.largeTextValuePropertyName : return this.largeTextValueValue.Value;
				case Constant.devCommentsPropertyName : return this.devCommentsValue.Value;
				default : throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes the wrapper directly, skipping the NotEqualsTo check and raising no
		/// PropertyChanging or PropertyChanged events. Each cast is an exact unbox: a boxed int
		/// passed for "ID" throws InvalidCastException, while a boxed long or, for a nullable
		/// column, null is accepted.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case Constant.idPropertyName : this.idValue.Value = (Int64)value; break;
				case Constant.namePropertyName : this.nameValue.Value = (String)value; break;
				case Constant.displayValuePropertyName : this.displayValueValue.Value = (String)value; break;
				case Constant.groupIDPropertyName : this.groupIDValue.Value = (Int64)value; break;
				case Constant.constantTypeIDPropertyName : this.constantTypeIDValue.Value = (Int64)value; break;
				case Constant.referencedDictionaryIDPropertyName : this.referencedDictionaryIDValue.Value = (long?)value; break;
				case Constant.numberValuePropertyName : this.numberValueValue.Value = (decimal?)value; break;
				case Constant.dateTimeValuePropertyName : this.dateTimeValueValue.Value = (DateTime?)value; break;
				case Constant.dateValuePropertyName : this.dateValueValue.Value = (DateTime?)value; break;
				case Constant.textValuePropertyName : this.textValueValue.Value = (String)value; break;
				case Constant.stringValuePropertyName : this.stringValueValue.Value = (String)value; break;
				case Constant.largeTextValuePropertyName : this.largeTextValueValue.Value = (String)value; break;
				case Constant.devCommentsPropertyName : this.devCommentsValue.Value = (String)value; break;
				default : throw new ArgumentOutOfRangeException("propertyName");
			}
		}



		#region Equality

		/// <summary>
		/// For null or any other type the as cast yields null, which the typed overload turns into
		/// false.
		/// </summary>
		public override bool Equals(object other)
		{
			return this.Equals(other as Constant);
		}

		/// <summary>
		/// Compares the thirteen wrappers and then the tags in order; Saved, Initialized and the
		/// navigation objects play no part.
		/// </summary>
		public bool Equals(Constant other)
		{
			if (other == null) return false;
			
			if (!other.idValue.Equals(this.idValue)) return false;
			if (!other.nameValue.Equals(this.nameValue)) return false;
			if (!other.displayValueValue.Equals(this.displayValueValue)) return false;
			if (!other.groupIDValue.Equals(this.groupIDValue)) return false;
			if (!other.constantTypeIDValue.Equals(this.constantTypeIDValue)) return false;
			if (!other.referencedDictionaryIDValue.Equals(this.referencedDictionaryIDValue)) return false;
			if (!other.numberValueValue.Equals(this.numberValueValue)) return false;
			if (!other.dateTimeValueValue.Equals(this.dateTimeValueValue)) return false;
			if (!other.dateValueValue.Equals(this.dateValueValue)) return false;
			if (!other.textValueValue.Equals(this.textValueValue)) return false;
			if (!other.stringValueValue.Equals(this.stringValueValue)) return false;
			if (!other.largeTextValueValue.Equals(this.largeTextValueValue)) return false;
			if (!other.devCommentsValue.Equals(this.devCommentsValue)) return false;

			// Tags equal only if both tables are null or both are present.
			if ((other.Tags == null) != (this.Tags == null)) return false;

			if (other.Tags != null)
			{
				// Different counts settle it without walking the lists; SequenceEqual then
				// compares tag by tag with MetadataTag's own equality.
				if (other.Tags.Count != this.Tags.Count) return false;
				if (!other.Tags.SequenceEqual(this.Tags)) return false;
			}

			return true;
		}

		/// <summary>
		/// XORs the thirteen wrapper hashes onto a fixed seed; Tags are not mixed in, which still
		/// keeps equal objects hashing equally since Equals also requires every wrapper to match.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 19088743;
			hash ^= this.idValue.GetHashCode();
			hash ^= this.nameValue.GetHashCode();
			hash ^= this.displayValueValue.GetHashCode();
			hash ^= this.groupIDValue.GetHashCode();
			hash ^= this.constantTypeIDValue.GetHashCode();
			hash ^= this.referencedDictionaryIDValue.GetHashCode();
			hash ^= this.numberValueValue.GetHashCode();
			hash ^= this.dateTimeValueValue.GetHashCode();
			hash ^= this.dateValueValue.GetHashCode();
			hash ^= this.textValueValue.GetHashCode();
			hash ^= this.stringValueValue.GetHashCode();
			hash ^= this.largeTextValueValue.GetHashCode();
			hash ^= this.devCommentsValue.GetHashCode();

			return hash;
		}
		#endregion Equality

		#region Descriptors

		/// <summary>
		/// Instance access to the same descriptor that StaticClassDescriptor builds.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get { return StaticClassDescriptor; }
		}

		/// <summary>
		/// Also the descriptor's DisplayFormat; ToString fills in the placeholders from this
		/// object.
		/// </summary>
		public const string ValueDisplayFormat = "{Name} = {DisplayValue}";

		/// <summary>
		/// Used as the StringSize of DisplayValue in the descriptor.
		/// </summary>
		public const int MaxDisplayValueLength = 256;

		/// <summary>
		/// Returns the static class descriptor.
		/// </summary>
		[Export("AllDescriptors"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// A new descriptor, with captions and icons fetched from resources, is built on
				// every read of this property; nothing is cached.
				IClassDescriptor classDescriptor = new DictionaryDescriptor()
				{
					ID = 113,
					Name = "Constant",
					Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant"), 
					Type = typeof(Constant),
					ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
					TableName = "KERNEL.CONSTANTS",
					MapObjectName = "KERNEL.VCONSTANTS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Constants.",
					Guid = new Guid("9f8617cb-10e5-b548-a5c4-c6106551a255"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = true,
					DefaultSearchProperty = Constant.namePropertyName,
					ParentProperty = "",
					FilterProperties = new List<string>()
					{
						Constant.namePropertyName,
						Constant.displayValuePropertyName
					},
					IconName = "ClassIcons\\Constant.png",
					LargeIconName = "ClassIcons\\ConstantLarge.png",
					Icon = (Image)ResourceHelper.GetObject(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_CmdIcon"),
					LargeIcon = (Image)ResourceHelper.GetObject(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_LargeCmdIcon"),
					Properties = new List<DictionaryPropertyDescriptor>() {
					 	new DictionaryPropertyDescriptor()
						{
							// Every property descriptor here has ID 0; names come from the
							// constants above and column names match the Column attributes on the
							// properties.
							ID = 0,
							Name = Constant.idPropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_ID"),
							Type = PropertyTypes.Int64, 
							ColumnName = Constant.idPropertyName, 
							DefaultValue = "", 
 							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.namePropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_Name"),
							Type = PropertyTypes.String, 
							ColumnName = "NAME", 
							DefaultValue = "", 
 							Comments = "Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.displayValuePropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_DisplayValue"),
							Type = PropertyTypes.String, 
							ColumnName = "DISPLAY_VALUE", 
							DefaultValue = "", 
 							Comments = "Display value.",
							StringSize = Constant.MaxDisplayValueLength,
							IsRequired = true,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.groupIDPropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_GroupID"),
							Type = PropertyTypes.Int64, 
							ColumnName = "GROUP_ID", 
							DefaultValue = "-1", 
 							Comments = "Constant group ID.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.constantTypeIDPropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_ConstantTypeID"),
							Type = PropertyTypes.Int64, 
							ColumnName = "CONSTANT_TYPE_ID", 
							DefaultValue = "", 
 							Comments = "Constant type ID.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.referencedDictionaryIDPropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_ReferencedDictionaryID"),
							Type = PropertyTypes.Int64, 
							ColumnName = "REF_DICT_OBJ_ID", 
							DefaultValue = "", 
 							Comments = "Referenced dictionary ID.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.numberValuePropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_NumberValue"),
							Type = PropertyTypes.Decimal, 
							ColumnName = "NUMBER_VALUE", 
							DefaultValue = "", 
 							Comments = "Value of numeric type.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.dateTimeValuePropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_DateTimeValue"),
							Type = PropertyTypes.DateTime, 
							ColumnName = "DATE_TIME_VALUE", 
							DefaultValue = "", 
 							Comments = "Value of DateTime type.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.dateValuePropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_DateValue"),
							Type = PropertyTypes.DateTime, 
							ColumnName = "DATE_VALUE", 
							DefaultValue = "", 
 							Comments = "Absolute value of Date type.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.textValuePropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_TextValue"),
							Type = PropertyTypes.String, 
							ColumnName = "TEXT_VALUE", 
							DefaultValue = "", 
 							Comments = "Value of multi-line string type.",
							StringSize = 2048,
							IsRequired = false,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.stringValuePropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_StringValue"),
							Type = PropertyTypes.String, 
							ColumnName = "STRING_VALUE", 
							DefaultValue = "", 
 							Comments = "Value of single-line string type.",
							StringSize = 2048,
							IsRequired = false,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.largeTextValuePropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_LargeTextValue"),
							Type = PropertyTypes.Text, 
							ColumnName = "LARGE_TEXT_VALUE", 
							DefaultValue = "", 
 							Comments = "Value of large string type.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false							
						},
					 	new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Constant.devCommentsPropertyName, 
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_DevComments"),
							Type = PropertyTypes.String, 
							ColumnName = "DEV_COMMENT", 
							DefaultValue = "", 
 							Comments = "Comments for developers.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false							
						},
					},
					References = new List<DictionaryReferenceDescriptor>() { 
						new DictionaryReferenceDescriptor()
						{						
							// ThisKey names the local foreign-key property and GetClassDescriptor
							// defers to the target class, matching the Association attributes on
							// ConstantGroup and ReferencedDictionary.
							ID = 0,
							Name = "ConstantGroup",
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_ConstantGroup"),
							Type = "ConstantGroup", //ConstantGroup
							ThisKey = "GroupID", //ID 
							Comments = "Constant group.",
							GetClassDescriptor = () => ConstantGroup.StaticClassDescriptor							
						},
						new DictionaryReferenceDescriptor()
						{						
							ID = 0,
							Name = "ReferencedDictionary",
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_ReferencedDictionary"),
							Type = "Dictionary", //Dictionary
							ThisKey = "ReferencedDictionaryID", //ID 
							Comments = "Referenced dictionary.",
							GetClassDescriptor = () => Dictionary.StaticClassDescriptor							
						},
					},
					Lists = new List<DictionaryListDescriptor>() { 
						new DictionaryListDescriptor()
						{
							// OtherKey names the MetadataTag property that holds this constant's
							// ID, as in the Association on Tags; SetDictionaryTable and
							// GetDictionaryTable answer to this same name "Tags".
							Name = "Tags",
							Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID", //ID
							Comments = "Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor							
						},
					},
					LookupProperties = new List<LookupPropertyDescriptor>() {
						new LookupPropertyDescriptor() { ID = 0, Name = Constant.idPropertyName, Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_Lookup__ID"), Comments = null },
						new LookupPropertyDescriptor() { ID = 0, Name = Constant.namePropertyName, Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_Lookup__Name"), Comments = null },
						new LookupPropertyDescriptor() { ID = 0, Name = Constant.displayValuePropertyName, Caption = ResourceHelper.GetString(typeof(Constant).Assembly, "Ultima.Metadata.Classes.Resources", "Constant_Lookup__DisplayValue"), Comments = null },
						},
				};

				// Callers each receive their own instance, so changing one does not affect
				// descriptors returned by later reads.
				return classDescriptor;
			}
		}

		/// <summary>
		/// Exported lookup from a descriptor ID to this class's descriptor; 113 matches the ID set
		/// in StaticClassDescriptor, and any other ID returns null.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 113 : return Constant.StaticClassDescriptor;
				default : return null;
			}
		}

		/// <summary>
		/// A FormatException while filling ValueDisplayFormat is traced and turned into a message
		/// string, so ToString itself does not throw for that case.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return Constant.ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException e)
			{
				Trace.WriteLine(e.ToString());
				return "Constant.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}

		#endregion

		/// <summary>
		/// The store is created on first access and then reused; it routes reads and writes to
		/// GetLinkTable and SetLinkTable.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get { return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable)); }
		}

		/// <summary>
		/// This class defines no link tables, so every name is rejected.
		/// </summary>
		void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// Same as SetLinkTable: every name throws.
		/// </summary>
		ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		KeyValueStore<string, ILinkTable> linkTableStore;

		/// <summary>
		/// Created on first access and reused; routes to GetDictionaryTable and SetDictionaryTable
		/// by list name.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get { return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable)); }
		}

		void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				// The records are copied into the existing table rather than replacing it, so the
				// ListChanged forwarder stays attached; AcceptChanges then marks the loaded list
				// as unchanged.
				case "Tags": this.Tags.CopyFrom(dictionaryTableRecords); this.Tags.AcceptChanges(); break;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				// Returns the live table, so edits through the store change this object's Tags
				// directly.
				case "Tags": return this.Tags;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		/// <summary>
		/// Private view of ConstantTypeID as the ConstantTypes enum; the setter goes through the
		/// public setter, so change events still fire.
		/// </summary>
		ConstantTypes Type { get { return (ConstantTypes)this.ConstantTypeID; } set { this.ConstantTypeID = (int)value; } }

		/// <summary>
		/// Picks the column from Type and converts it; every nullable case returns null when its
		/// column is empty, and the result is boxed.
		/// </summary>
		public object Value
		{
			get
			{
				switch (this.Type)
				{
					// Convert.ToInt32 rounds a decimal to the nearest integer with ties to even:
					// 2.5 gives 2 and 3.5 gives 4; a value outside the Int32 range throws
					// OverflowException.
					case ConstantTypes.Integer: return this.NumberValue.HasValue ? Convert.ToInt32(this.NumberValue.Value) : (int?)null;
					case ConstantTypes.Decimal: return this.NumberValue.HasValue ? this.NumberValue.Value : (decimal?)null;
					case ConstantTypes.Text: return this.TextValue;
					case ConstantTypes.String: return this.StringValue;
					case ConstantTypes.HTML: return this.LargeTextValue;
					case ConstantTypes.DateTime: return this.DateTimeValue.HasValue ? this.DateTimeValue.Value : (DateTime?)null;
					// Drops the time of day, so a stored value with a time part comes back as
					// midnight of the same day.
					case ConstantTypes.Date: return this.DateValue.HasValue ? this.DateValue.Value.Date : (DateTime?)null;
					// Like the other numeric cases, a null NumberValue gives null.
					// Any nonzero number gives true:
					// 0 gives false, while 1 and -3 give true.
					case ConstantTypes.Flag: return this.NumberValue.HasValue ? Convert.ToBoolean(this.NumberValue.Value) : (bool?)null;
					// Returns the raw text; IDListValue is the parsed form of the same column.
					case ConstantTypes.RecordsIDList: return this.StringValue;
					// Rounds like the Integer case but to Int64; a number outside the Int64 range
					// throws OverflowException.
					case ConstantTypes.DictionaryRecordID: return this.NumberValue.HasValue ? Convert.ToInt64(this.NumberValue.Value) : (Int64?)null;
					// Any ConstantTypeID that has no case above, including one outside the enum's
					// named values, throws here.
					default: throw new NotSupportedException();
				}
			}
		}

		/// <summary>
		/// Reads by parsing StringValue each time; the setter stores value.ToString() through the
		/// StringValue setter, so a null value throws NullReferenceException.
		/// </summary>
		public IDList IDListValue
		{
			get { return IDList.Parse(this.StringValue, true); }
			set { this.StringValue = value.ToString(); }
		}

	    /// <summary>
	    /// Clears every value column and the referenced dictionary key through their public
	    /// setters, so each one that held a value raises its change events. Name, DisplayValue,
	    /// GroupID, ConstantTypeID and DevComments are kept.
	    /// </summary>
	    public void Flush()
	    {
            this.NumberValue = null;
            this.TextValue = null;
            this.StringValue = null;
            this.LargeTextValue = null;
            this.DateTimeValue = null;
            this.DateValue = null;
            this.ReferencedDictionaryID = null;
	    }
    }
}
