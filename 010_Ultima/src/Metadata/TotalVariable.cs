/*
 * Holds one record of the KERNEL.VTOTAL_VARIABLES mapping as seven change-tracked column values
 * plus two child tables of tags and caption translations, and describes that record type to the
 * metadata layer. Every typed setter writes through an EditableValue wrapper and raises
 * PropertyChanging before a real change and PropertyChanged after it, while the child tables
 * forward their ListChanged events as PropertyChanged under their own names. Edit scoping is
 * layered: BeginEdit, CancelEdit and EndEdit act on the scalar wrappers only, whereas IsChanged,
 * AcceptChanges and RejectChanges also cover both tables. Serialization, the copy constructor,
 * Equals and the string-keyed indexer each list the same seven fields, so adding a column means
 * touching each of those lists. Two static builders produce the class descriptor (table names,
 * column mapping, defaults, filter and lookup properties, the Total reference and the child
 * lists), exported by id and among all descriptors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	/// The LINQ mapping reads rows from KERNEL.VTOTAL_VARIABLES, the same name the descriptor gives
	/// as MapObjectName, while the descriptor's TableName is a different object,
	/// KERNEL.TOTAL_VARIABLES, so the two strings cannot be swapped for one another when editing
	/// either.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.VTOTAL_VARIABLES")]
	[LocalizedDisplayName(typeof(Ultima.Metadata.TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable")]
	public class TotalVariable: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<TotalVariable>
	{
		/// <summary>
		/// These constants are the public property names used as case labels in the indexer helpers
		/// and as entries in the descriptor lists; they must match the property names exactly,
		/// because matching is a case-sensitive string switch and an unknown name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string captionPropertyName = "Caption";
		private const string columnNamePropertyName = "ColumnName";
		private const string isOperationalPropertyName = "IsOperational";
		private const string totalIDPropertyName = "TotalID";
		private const string devCommentsPropertyName = "DevComments";

		/// <summary>
		/// Named-placeholder format used by ToString; both descriptor builders repeat the same text
		/// as a literal DisplayFormat instead of referring to this constant, so a change here has
		/// to be copied there by hand.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}, {Caption}";
		
		/// <summary>
		/// Each column lives in an EditableValue wrapper whose state is read by IsChanged,
		/// RejectChanges, AcceptChanges and the BeginEdit, CancelEdit and EndEdit trio; the public
		/// properties only read or write its Value.
		/// </summary>
		private EditableValue<Int64> idValue;
		private EditableValue<String> nameValue;
		private EditableValue<String> captionValue;
		private EditableValue<String> columnNameValue;
		private EditableValue<Boolean> isOperationalValue;
		private EditableValue<Int64> totalIDValue;
		private EditableValue<String> devCommentsValue;

		/// <summary>
		/// Bookkeeping flags exposed through Saved and the explicit IEntity.Initialized; they
		/// travel through serialization under the keys "S" and "I" but take no part in change
		/// tracking, equality or the copy constructor.
		/// </summary>
		private Boolean saved;
		private Boolean initialized;

		/// <summary>
		/// Primary key column; the Tags and CaptionTranslations associations use it as ThisKey
		/// against RefObjectID on the child rows.
		/// </summary>
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]        
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable_ID")]
				public Int64 ID {

			get
			{
				return idValue.Value;
			}

			set
			{
				// NotEqualsTo guards the write, so assigning the value already held raises neither
				// event; the same guard is repeated in every typed setter below.
				if (idValue.NotEqualsTo(value))
				{
					// PropertyChanging fires before the wrapper is updated and PropertyChanged
					// after it, so a handler of the first still reads the old value through the
					// getter.
					this.OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					this.OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

				/// <summary>
				/// Name is the descriptor's DefaultSearchProperty and the first placeholder of
				/// ValueDisplayFormat.
				/// </summary>
				[Column(Name = "NAME", CanBeNull = false)]        
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable_Name")]
				public String Name {
		
			get
			{
				return nameValue.Value;
			}

			set
			{
				if (nameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					this.OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

				[Column(Name = "CAPTION", CanBeNull = false)]        
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable_Caption")]
				public String Caption {
		
			get
			{
				return captionValue.Value;
			}

			set
			{
				if (captionValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(captionPropertyChangingArgs);
					captionValue.Value = value;
					this.OnPropertyChanged(captionPropertyChangedArgs);
				}
			}
		}

				[Column(Name = "COLUMN_NAME", CanBeNull = false)]        
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable_ColumnName")]
				public String ColumnName {
		
			get
			{
				return columnNameValue.Value;
			}

			set
			{
				if (columnNameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(columnNamePropertyChangingArgs);
					columnNameValue.Value = value;
					this.OnPropertyChanged(columnNamePropertyChangedArgs);
				}
			}
		}

				/// <summary>
				/// A new record starts with true here, matching the descriptor's DefaultValue
				/// "true" for this property.
				/// </summary>
				[Column(Name = "IS_OPERATIONAL", CanBeNull = false)]        
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable_IsOperational")]
				public Boolean IsOperational {
		
			get
			{
				return isOperationalValue.Value;
			}

			set
			{
				if (isOperationalValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(isOperationalPropertyChangingArgs);
					isOperationalValue.Value = value;
					this.OnPropertyChanged(isOperationalPropertyChangedArgs);
				}
			}
		}

				/// <summary>
				/// Stored in TOTAL_OBJ_ID; the Total association matches it against Total.ID, and a
				/// new record starts at -1, the descriptor's DefaultValue for this property.
				/// </summary>
				[Column(Name = "TOTAL_OBJ_ID", CanBeNull = false)]        
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable_TotalID")]
				public Int64 TotalID {

			get
			{
				return totalIDValue.Value;
			}

			set
			{
				if (totalIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(totalIDPropertyChangingArgs);
					totalIDValue.Value = value;
					this.OnPropertyChanged(totalIDPropertyChangedArgs);
				}
			}
		}

				/// <summary>
				/// The only column mapped with CanBeNull = true; CreateDescriptor falls back to
				/// Caption when this value is null.
				/// </summary>
				[Column(Name = "DEV_COMMENT", CanBeNull = true)]        
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable_DevComments")]
				public String DevComments {
		
			get
			{
				return devCommentsValue.Value;
			}

			set
			{
				if (devCommentsValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(devCommentsPropertyChangingArgs);
					devCommentsValue.Value = value;
					this.OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}

		/// <summary>Total</summary>        
		[LocalizedDisplayName(typeof(TotalVariable), "Ultima.Metadata.Classes.Resources", "TotalVariable_Total")]
				[Association(IsForeignKey = true, ThisKey = "TotalID", OtherKey = "ID")]
				public Total Total { get; set; }

		/// <summary>Metadata tags</summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags { get; private set; }

		/// <summary>Caption translations</summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

		/// <summary>
		/// Creates empty child tables and forwards each table's ListChanged as PropertyChanged
		/// carrying the table's name, so a listener on this record sees list edits as changes of
		/// this record.
		/// </summary>
		public TotalVariable()
		{
			Tags = new DictionaryTable<MetadataTag>();
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			// Only IsOperational and TotalID get explicit initial values here, true and -1,
			// mirroring the DefaultValue strings in the descriptor.
			this.isOperationalValue = new EditableValue<Boolean>(true);			this.totalIDValue = new EditableValue<Int64>(-1);		}

		/// <summary>
		/// Runs the default constructor first; when other is null the result is the same as a
		/// freshly constructed record, and Total, Saved and Initialized are never copied from
		/// other.
		/// </summary>
		public TotalVariable(TotalVariable other)
			: this()
		{
			if (other != null)
			{
				// Every wrapper is a new instance built from the other's wrapper rather than a
				// shared reference, so later edits to one record do not land in the other's
				// wrapper.
				this.idValue = new EditableValue<Int64>(other.idValue);
				this.nameValue = new EditableValue<String>(other.nameValue);
				this.captionValue = new EditableValue<String>(other.captionValue);
				this.columnNameValue = new EditableValue<String>(other.columnNameValue);
				this.isOperationalValue = new EditableValue<Boolean>(other.isOperationalValue);
				this.totalIDValue = new EditableValue<Int64>(other.totalIDValue);
				this.devCommentsValue = new EditableValue<String>(other.devCommentsValue);
				Tags = new DictionaryTable<MetadataTag>();
				// Each tag is copied element by element through new MetadataTag(x), and the
				// ListChanged forwarding is attached only after CopyFrom has filled the table, so
				// populating the copy raises no PropertyChanged for Tags; CaptionTranslations
				// follows the same order.
				Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
				CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
				CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			}
		}

		/// <summary>
		/// Deserialization constructor; it does not chain to the default constructor, so every
		/// wrapper, both child tables and the Total reference come from info, and the child-table
		/// forwarding is attached anew here.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected TotalVariable(SerializationInfo info, StreamingContext context)
		{
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The second StreamingContext argument is the field's index, 0 to 6, handed to the
			// wrapper together with info; GetObjectData writes each field with the same index, so
			// the two lists must keep the same pairing of field and index.
			this.idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			this.nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 1));
			this.captionValue = new EditableValue<String>(info, new StreamingContext(context.State, 2));
			this.columnNameValue = new EditableValue<String>(info, new StreamingContext(context.State, 3));
			this.isOperationalValue = new EditableValue<Boolean>(info, new StreamingContext(context.State, 4));
			this.totalIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 5));
			this.devCommentsValue = new EditableValue<String>(info, new StreamingContext(context.State, 6));
			// The tables are restored as whole objects from the stream rather than created empty,
			// so their rows come from the serialized data.
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			// Total is read back as it was written, which includes null when no related record was
			// attached.
			this.Total = (Ultima.Metadata.Total)info.GetValue("Total", typeof(Ultima.Metadata.Total));

		}

		/// <summary>
		/// Writes the two flags under "S" and "I", then the seven wrappers with their indices, then
		/// both child tables and the Total reference by name; the deserialization constructor reads
		/// exactly these keys.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.columnNameValue.GetObjectData(info, new StreamingContext(context.State, 3));
			this.isOperationalValue.GetObjectData(info, new StreamingContext(context.State, 4));
			this.totalIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 6));
			info.AddValue("Tags", Tags);
			info.AddValue("CaptionTranslations", CaptionTranslations);
			info.AddValue("Total", this.Total);

		}

		/// <summary>
		/// Cloning goes through the copy constructor, so the clone gets its own wrappers and
		/// per-element copies of tags and translations, but no Total reference, no flags and no
		/// event subscribers.
		/// </summary>
		object ICloneable.Clone()
		{
			return new TotalVariable (this);
		}
		
		/// <summary>
		/// Does nothing when IsChanged is false; otherwise it brackets the rollback of all seven
		/// wrappers and both child tables between one PropertyChanging and one PropertyChanged
		/// whose property name is null, the usual sign that every property may have changed,
		/// instead of one event per field.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				columnNameValue.RejectChanges();
				isOperationalValue.RejectChanges();
				totalIDValue.RejectChanges();
				devCommentsValue.RejectChanges();
				
				Tags.RejectChanges();
				CaptionTranslations.RejectChanges();
				
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Skips all work and raises no events when IsChanged is false; otherwise it commits every
		/// wrapper and both child tables under the same null-named changing and changed pair as
		/// RejectChanges.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				columnNameValue.AcceptChanges();
				isOperationalValue.AcceptChanges();
				totalIDValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				
				Tags.AcceptChanges();
				CaptionTranslations.AcceptChanges();
				
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		/// <summary>
		/// True when any of the seven wrappers or either child table reports a change; Total, Saved
		/// and Initialized are not consulted, so assigning a different Total object on its own
		/// leaves this false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsChanged
		{
		    get
		    {
				return idValue.IsChanged || nameValue.IsChanged || captionValue.IsChanged || columnNameValue.IsChanged || isOperationalValue.IsChanged || totalIDValue.IsChanged || devCommentsValue.IsChanged || Tags.IsChanged || CaptionTranslations.IsChanged;
		    }
		}

		/// <summary>
		/// The per-field flags below each read a single wrapper and back IsPropertyChanged; there
		/// is no such flag for the two child tables.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsIDChanged
		{
		    get
		    {
				return idValue.IsChanged;
		    }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsNameChanged
		{
		    get
		    {
				return nameValue.IsChanged;
		    }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsCaptionChanged
		{
		    get
		    {
				return captionValue.IsChanged;
		    }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsColumnNameChanged
		{
		    get
		    {
				return columnNameValue.IsChanged;
		    }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsIsOperationalChanged
		{
		    get
		    {
				return isOperationalValue.IsChanged;
		    }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsTotalIDChanged
		{
		    get
		    {
				return totalIDValue.IsChanged;
		    }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsDevCommentsChanged
		{
		    get
		    {
				return devCommentsValue.IsChanged;
		    }
		}

		/// <summary>
		/// Starts an edit on the seven scalar wrappers only; Tags and CaptionTranslations are
		/// outside this IEditableObject scope, and no events are raised.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			columnNameValue.BeginEdit();
			isOperationalValue.BeginEdit();
			totalIDValue.BeginEdit();
			devCommentsValue.BeginEdit();
		}

		/// <summary>
		/// Cancels the pending edit in each wrapper without raising PropertyChanging or
		/// PropertyChanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			columnNameValue.CancelEdit();
			isOperationalValue.CancelEdit();
			totalIDValue.CancelEdit();
			devCommentsValue.CancelEdit();
		}

		/// <summary>
		/// Ends the edit on each scalar wrapper in the same order as BeginEdit, again without
		/// raising events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			columnNameValue.EndEdit();
			isOperationalValue.EndEdit();
			totalIDValue.EndEdit();
			devCommentsValue.EndEdit();
		}
		/// <summary>
		/// Raised by the typed setters, by RejectChanges and AcceptChanges with a null name, and by
		/// the child tables' forwarding with "Tags" or "CaptionTranslations"; writes through the
		/// indexer do not raise it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, args);
			}
		}

		/// <summary>
		/// Raised by the typed setters before a value is stored and by RejectChanges and
		/// AcceptChanges with a null name; child-table edits and indexer writes raise no changing
		/// event.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, args);
			}
		}
		/// <summary>
		/// Event argument objects are created once for the type and shared by every instance, so a
		/// setter allocates nothing per change; the null-named pair at the end stands for all
		/// properties at once.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");
		private static PropertyChangingEventArgs columnNamePropertyChangingArgs = new PropertyChangingEventArgs("ColumnName");
		private static PropertyChangedEventArgs columnNamePropertyChangedArgs = new PropertyChangedEventArgs("ColumnName");
		private static PropertyChangingEventArgs isOperationalPropertyChangingArgs = new PropertyChangingEventArgs("IsOperational");
		private static PropertyChangedEventArgs isOperationalPropertyChangedArgs = new PropertyChangedEventArgs("IsOperational");
		private static PropertyChangingEventArgs totalIDPropertyChangingArgs = new PropertyChangingEventArgs("TotalID");
		private static PropertyChangedEventArgs totalIDPropertyChangedArgs = new PropertyChangedEventArgs("TotalID");
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs("DevComments");
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs("DevComments");
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// Plain flag with no change notification; it is serialized but neither copied by the copy
		/// constructor nor compared in Equals.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean Saved
		{
			get
			{
				return saved;
			}
			set
			{
				saved = value;
			}
		}

		/// <summary>
		/// Implemented explicitly, so it is reachable only through an IEntity reference; like Saved
		/// it raises no events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		Boolean IEntity.Initialized
		{
			get
			{
				return initialized;
			}
			set
			{
				initialized = value;
			}
		}

		/// <summary>
		/// <para>Gets or sets the value of a property.</para>
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		public Object this[string propertyName]
		{
			// Dispatches on the exact property name; only the seven column names are accepted, and
			// names such as Tags, CaptionTranslations or Total throw ArgumentOutOfRangeException.
			get
			{
				return GetPropertyValue(propertyName);
			}
			// SetPropertyValue stores straight into the wrapper, so unlike the typed setters this
			// skips the NotEqualsTo guard and raises neither PropertyChanging nor PropertyChanged.
			set
			{
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// <para>Gets whether a property has changed.</para>
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <returns><see langword="true" /> if the value of the property has changed; otherwise, <see langword="false" />.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// Case-sensitive match against the name constants: "TotalID" returns IsTotalIDChanged,
			// while "totalid" or "Tags" throws, even though Tags does contribute to IsChanged.
			switch (propertyName)
			{
				case idPropertyName:
					return IsIDChanged;

				case namePropertyName:
					return IsNameChanged;

				case captionPropertyName:
					return IsCaptionChanged;

				case columnNamePropertyName:
					return IsColumnNameChanged;

				case isOperationalPropertyName:
					return IsIsOperationalChanged;

				case totalIDPropertyName:
					return IsTotalIDChanged;

				case devCommentsPropertyName:
					return IsDevCommentsChanged;

				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}

		}

		/// <summary>
		/// Returns the wrapper value boxed as Object, so ID and TotalID come back as boxed Int64
		/// and IsOperational as boxed Boolean.
		/// </summary>
		private Object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName:
					return idValue.Value;

				case namePropertyName:
					return nameValue.Value;

				case captionPropertyName:
					return captionValue.Value;

				case columnNamePropertyName:
					return columnNameValue.Value;

				case isOperationalPropertyName:
					return isOperationalValue.Value;

				case totalIDPropertyName:
					return totalIDValue.Value;

				case devCommentsPropertyName:
					return devCommentsValue.Value;

				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}

		}

		/// <summary>
		/// The casts are unboxing conversions: ID and TotalID need a boxed Int64 exactly, so a
		/// boxed Int32 such as 5 throws InvalidCastException, and null throws
		/// NullReferenceException for the three value-type fields while the four string fields
		/// accept null.
		/// </summary>
		private void SetPropertyValue(string propertyName, Object value)
		{
			switch (propertyName)
			{
				case idPropertyName:
					idValue.Value = (Int64)value;
					break;

				case namePropertyName:
					nameValue.Value = (String)value;
					break;

				case captionPropertyName:
					captionValue.Value = (String)value;
					break;

				case columnNamePropertyName:
					columnNameValue.Value = (String)value;
					break;

				case isOperationalPropertyName:
					isOperationalValue.Value = (Boolean)value;
					break;

				case totalIDPropertyName:
					totalIDValue.Value = (Int64)value;
					break;

				case devCommentsPropertyName:
					devCommentsValue.Value = (String)value;
					break;

				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}

		}

		/// <summary>
		/// Delegates to the typed overload; null or an object of another type becomes null through
		/// the as cast and therefore compares unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as TotalVariable);
		}

		/// <summary>
		/// Compares the seven wrappers through their own Equals and returns false at the first
		/// mismatch, then checks both child tables; Saved, Initialized and Total are never
		/// compared.
		/// </summary>
		public bool Equals(TotalVariable other)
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

			if (!other.captionValue.Equals(this.captionValue))
			{
				return false;
			}

			if (!other.columnNameValue.Equals(this.columnNameValue))
			{
				return false;
			}

			if (!other.isOperationalValue.Equals(this.isOperationalValue))
			{
				return false;
			}

			if (!other.totalIDValue.Equals(this.totalIDValue))
			{
				return false;
			}

			if (!other.devCommentsValue.Equals(this.devCommentsValue))
			{
				return false;
			}

			// The first test rejects the case where exactly one side has a null table; the count
			// check is an early exit before SequenceEqual, which compares elements pairwise with
			// their Equals and in order, so the same tags in a different order make the records
			// unequal.
			if (!((other.Tags == null) == (this.Tags == null)))
			{
				return false;
			}
			if (other.Tags != null)
			{
				if (!(other.Tags.Count == this.Tags.Count))
				{
					return false;
				}

				if (!other.Tags.SequenceEqual(this.Tags))
				{
					return false;
				}
			}
			if (!((other.CaptionTranslations == null) == (this.CaptionTranslations == null)))
			{
				return false;
			}
			if (other.CaptionTranslations != null)
			{
				if (!(other.CaptionTranslations.Count == this.CaptionTranslations.Count))
				{
					return false;
				}

				if (!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// XORs a fixed seed with the seven wrapper hashes only; records that differ just in their
		/// child tables share a hash, which is consistent with Equals because equal records must
		/// have equal wrappers, and since XOR ignores which field a hash came from, records whose
		/// wrapper hashes are merely permuted also collide.
		/// </summary>
		public override int GetHashCode()
		{
			return 0x1234567 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ captionValue.GetHashCode() ^ columnNameValue.GetHashCode() ^ isOperationalValue.GetHashCode() ^ totalIDValue.GetHashCode() ^ devCommentsValue.GetHashCode();
		}

		/// <summary>
		/// Instance access to StaticClassDescriptor, so each read builds a new descriptor object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				return TotalVariable.StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Exported under the "DescriptorLocator" contract; it returns a descriptor only for id
		/// 190, which is also the ID set on the descriptor itself.
		/// </summary>
		[System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 190:
				{
					// These values duplicate the StaticClassDescriptor getter entry for entry;
					// both must be kept in step so that a lookup by id and one through the type
					// describe the same class.
					var classDescriptor = new DictionaryDescriptor()
					{
						ID = 190,
						Name = "TotalVariable",
						Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable"),
						Type = typeof(Ultima.Metadata.TotalVariable),
						ImplementedInterfaces = new System.Collections.Generic.List<string>()
						{
							"IDictionaryRecord",
						}
						,
						TableName = "KERNEL.TOTAL_VARIABLES",
						MapObjectName = "KERNEL.VTOTAL_VARIABLES",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Total variables.",
						Guid = new Guid("a85f7f1a-ccaf-a7bb-c927-fecf82f87326"),
						DisplayFormat = "{Name}, {Caption}",
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = Ultima.Metadata.TotalVariable.namePropertyName,
						ParentProperty = ""
						,
						FilterProperties = new System.Collections.Generic.List<string>()
						{
							Ultima.Metadata.TotalVariable.idPropertyName,
							Ultima.Metadata.TotalVariable.namePropertyName,
							Ultima.Metadata.TotalVariable.captionPropertyName,
							Ultima.Metadata.TotalVariable.columnNamePropertyName,
							Ultima.Metadata.TotalVariable.isOperationalPropertyName,
							Ultima.Metadata.TotalVariable.totalIDPropertyName,
							Ultima.Metadata.TotalVariable.devCommentsPropertyName,
						}
						,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null
					};
					// One property descriptor per column in declaration order; every entry's ID is
					// 0, DefaultValue repeats the constructor defaults ("true" for IsOperational,
					// "-1" for TotalID), and DevComments alone is typed Text and not required,
					// matching its nullable column.
					classDescriptor.Properties = new System.Collections.Generic.List<DictionaryPropertyDescriptor>()
					{
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_ID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
							ColumnName = "ID",
							DefaultValue = "",
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.namePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Name"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = "",
							Comments = "Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Caption"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = "",
							Comments = "Caption.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.columnNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_ColumnName"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "COLUMN_NAME",
							DefaultValue = "",
							Comments = "Column name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.isOperationalPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_IsOperational"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Boolean,
							ColumnName = "IS_OPERATIONAL",
							DefaultValue = "true",
							Comments = "Is operational.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.totalIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_TotalID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
							ColumnName = "TOTAL_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Total identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.devCommentsPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_DevComments"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Text,
							ColumnName = "DEV_COMMENT",
							DefaultValue = "",
							Comments = "Dev comments.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}
						,
					};
					// The single reference ties TotalID to the Total class; its descriptor is
					// supplied through a lambda, so Total.StaticClassDescriptor is built only when
					// GetClassDescriptor is invoked, not while this descriptor is assembled.
					classDescriptor.References = new System.Collections.Generic.List<DictionaryReferenceDescriptor>()
					{
						new DictionaryReferenceDescriptor()
						{
							ID = 0,
							Name = "Total",
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Total"),
							Type = "Total",
							ThisKey = Ultima.Metadata.TotalVariable.totalIDPropertyName,
							Comments = "Total.",
							GetClassDescriptor = () => Total.StaticClassDescriptor
						}
						,
					}
					;
					// Two child lists, each joined through the child's RefObjectID as in the
					// Association attributes on Tags and CaptionTranslations, with the child
					// descriptors again supplied lazily.
					classDescriptor.Lists = new System.Collections.Generic.List<DictionaryListDescriptor>()
					{
						new DictionaryListDescriptor()
						{
							Name = "Tags",
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = "Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
						}
						,
						new DictionaryListDescriptor()
						{
							Name = "CaptionTranslations",
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = "Caption translations.",
							GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
						}
						,
					}
					;
					// Lookup display uses four of the seven properties, ID, Name, Caption and
					// ColumnName, while FilterProperties lists all seven.
					classDescriptor.LookupProperties = new System.Collections.Generic.List<LookupPropertyDescriptor>()
					{
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Lookup__ID"),
							Comments = null
						}
						,
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.namePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Lookup__Name"),
							Comments = null
						}
						,
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Lookup__Caption"),
							Comments = null
						}
						,
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.columnNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Lookup__ColumnName"),
							Comments = null
						}
						,
					}
					;
					return classDescriptor;
				}

			}

			// Reached for any id other than 190.
			return null;

		}

		/// <summary>
		/// <para>Gets the class descriptor.</para>
		/// </summary>
		/// <value>The class descriptor.</value>
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Exported under "AllDescriptors"; the getter builds a new DictionaryDescriptor on
			// every read, so two reads give distinct objects, and every caption is fetched from
			// the resources again each time.
			get
			{
				{
					var classDescriptor = new DictionaryDescriptor()
					{
						ID = 190,
						Name = "TotalVariable",
						Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable"),
						Type = typeof(Ultima.Metadata.TotalVariable),
						ImplementedInterfaces = new System.Collections.Generic.List<string>()
						{
							"IDictionaryRecord",
						}
						,
						TableName = "KERNEL.TOTAL_VARIABLES",
						MapObjectName = "KERNEL.VTOTAL_VARIABLES",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Total variables.",
						Guid = new Guid("a85f7f1a-ccaf-a7bb-c927-fecf82f87326"),
						DisplayFormat = "{Name}, {Caption}",
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = Ultima.Metadata.TotalVariable.namePropertyName,
						ParentProperty = ""
						,
						FilterProperties = new System.Collections.Generic.List<string>()
						{
							Ultima.Metadata.TotalVariable.idPropertyName,
							Ultima.Metadata.TotalVariable.namePropertyName,
							Ultima.Metadata.TotalVariable.captionPropertyName,
							Ultima.Metadata.TotalVariable.columnNamePropertyName,
							Ultima.Metadata.TotalVariable.isOperationalPropertyName,
							Ultima.Metadata.TotalVariable.totalIDPropertyName,
							Ultima.Metadata.TotalVariable.devCommentsPropertyName,
						}
						,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null
					};
					// Same property list as in GetDescriptorByID, with the same defaults and
					// required flags.
					classDescriptor.Properties = new System.Collections.Generic.List<DictionaryPropertyDescriptor>()
					{
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_ID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
							ColumnName = "ID",
							DefaultValue = "",
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.namePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Name"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = "",
							Comments = "Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Caption"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = "",
							Comments = "Caption.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.columnNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_ColumnName"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "COLUMN_NAME",
							DefaultValue = "",
							Comments = "Column name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.isOperationalPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_IsOperational"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Boolean,
							ColumnName = "IS_OPERATIONAL",
							DefaultValue = "true",
							Comments = "Is operational.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.totalIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_TotalID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
							ColumnName = "TOTAL_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Total identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
						,
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.devCommentsPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_DevComments"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Text,
							ColumnName = "DEV_COMMENT",
							DefaultValue = "",
							Comments = "Dev comments.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}
						,
					};
					classDescriptor.References = new System.Collections.Generic.List<DictionaryReferenceDescriptor>()
					{
						new DictionaryReferenceDescriptor()
						{
							ID = 0,
							Name = "Total",
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Total"),
							Type = "Total",
							ThisKey = Ultima.Metadata.TotalVariable.totalIDPropertyName,
							Comments = "Total.",
							GetClassDescriptor = () => Total.StaticClassDescriptor
						}
						,
					}
					;
					classDescriptor.Lists = new System.Collections.Generic.List<DictionaryListDescriptor>()
					{
						new DictionaryListDescriptor()
						{
							Name = "Tags",
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = "Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
						}
						,
						new DictionaryListDescriptor()
						{
							Name = "CaptionTranslations",
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = "Caption translations.",
							GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
						}
						,
					}
					;
					classDescriptor.LookupProperties = new System.Collections.Generic.List<LookupPropertyDescriptor>()
					{
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Lookup__ID"),
							Comments = null
						}
						,
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.namePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Lookup__Name"),
							Comments = null
						}
						,
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Lookup__Caption"),
							Comments = null
						}
						,
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = Ultima.Metadata.TotalVariable.columnNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(TotalVariable).Assembly, "Ultima.Metadata.Classes.Resources", "TotalVariable_Lookup__ColumnName"),
							Comments = null
						}
						,
					}
					;
					return classDescriptor;
				}
			}
		}

		/// <summary>
		/// Fills ValueDisplayFormat with this record's values through the FormatWith extension; a
		/// FormatException is traced and turned into explanatory text instead of escaping, while
		/// exceptions of any other type still propagate.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "TotalVariable.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		/// <summary>
		/// Created on first access and cached; the store routes reads and writes to GetLinkTable
		/// and SetLinkTable, which reject every name because this record declares no link tables.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		/// <summary>
		/// With only a default case, any name, null included, throws ArgumentOutOfRangeException.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}


		private ILinkTable GetLinkTable(string linkTableName)
		{
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Store over the two child tables keyed by "Tags" and "CaptionTranslations"; the cache
		/// field is not serialized, so a deserialized record builds it again on first use.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		/// <summary>
		/// Copies the given records into the existing table instance rather than replacing it, so
		/// the ListChanged forwarding set up by the constructors stays attached, then accepts
		/// changes so the loaded rows become the unchanged baseline instead of making IsChanged
		/// true.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				case "Tags":
					this.Tags.CopyFrom(dictionaryTableRecords);
					this.Tags.AcceptChanges();
					break;
				case "CaptionTranslations":
					this.CaptionTranslations.CopyFrom(dictionaryTableRecords);
					this.CaptionTranslations.AcceptChanges();
					break;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// Returns the live table instances, so edits made through the returned table show up
		/// directly in Tags or CaptionTranslations.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				case "Tags":
					return Tags;
				case "CaptionTranslations":
					return CaptionTranslations;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		/// <summary>
		/// Projects the record into a TotalVariableDescriptor; Comments takes DevComments and falls
		/// back to Caption only when DevComments is null, so a null DevComments with Caption
		/// "Sales" gives "Sales" while an empty DevComments stays empty, and TotalID and the child
		/// tables are not carried over.
		/// </summary>
		public TotalVariableDescriptor CreateDescriptor()
		{
			var descriptor = new TotalVariableDescriptor();
			descriptor.ID = this.ID;
			descriptor.Name = this.Name;
			descriptor.Caption = this.Caption;
			descriptor.ColumnName = this.ColumnName;
			descriptor.Comments = this.DevComments ?? this.Caption;
			descriptor.IsOperational = this.IsOperational;
			return descriptor;
		}
		/// <summary>
		/// Cache fields for the two key-value stores, assigned on first access to LinkTables or
		/// DictionaryLists and left null until then.
		/// </summary>
		private IKeyValueStore<string, ILinkTable> linkTableStore;
		private IKeyValueStore<string, IDictionaryTable> dictionaryTableStore;
	}
}
