/*
 * Holds one web service record as an editable entity with change tracking. Each of its eight
 * column values sits in an EditableValue, which reports IsChanged and supports accept, reject and
 * edit transactions. The property setters, the string indexer, the IRevertibleChangeTracking
 * members and the IEditableObject members all act on those eight holders. The Parameters and Tags
 * child tables also take part in change tracking, equality, copying and serialization, but not in
 * BeginEdit, CancelEdit or EndEdit. Setters raise PropertyChanging before a real change and
 * PropertyChanged after it, and any list edit in a child table is relayed as PropertyChanged with
 * that table's name. Two static members build the same metadata descriptor (class ID 207), which
 * lists the columns, references, child lists and lookup fields.
 */
namespace Ultima.Metadata
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Diagnostics;
	using System.Drawing;
	using System.Runtime.Serialization;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;

	/// <summary>
	/// Web services.
	/// </summary>
	[Table(Name = "KERNEL.VWEB_SERVICES")]
	[Serializable]
	[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService")]
	public class WebService : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<WebService>
	{
		/// <summary>
		/// These names are the keys that IsPropertyChanged, GetPropertyValue, SetPropertyValue and
		/// the indexer accept, and the names carried by the cached event arguments and the
		/// descriptors. Renaming one changes which string callers must pass; for example
		/// this["Name"] reaches nameValue only while namePropertyName is exactly "Name". The ID
		/// name also serves as the database column name in the Column attribute and in the ID
		/// property descriptor.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string scriptIDPropertyName = "ScriptID";
		private const string groupIDPropertyName = "GroupID";
		private const string namePropertyName = "Name";
		private const string routesPropertyName = "Routes";
		private const string attributesPropertyName = "Attributes";
		private const string devCommentsPropertyName = "DevComments";
		private const string listResponsePropertyName = "ListResponse";

		/// <summary>
		/// This is the primary key, so Equals and GetHashCode also depend on it. The Parameters and
		/// Tags associations join their child rows on it through WebServiceID and RefObjectID.
		/// </summary>
		[Column(Name = idPropertyName, IsPrimaryKey = true, CanBeNull = false)]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_ID")]
		[Browsable(true)]
		public Int64 ID
		{
			get
			{
				return this.idValue.Value;
			}
			set
			{
				// NotEqualsTo skips the write and both events when the new value matches the
				// current one. Assigning the same ID twice therefore raises events only once.
				// Every column setter below follows the same changing, write, changed order.
				if (this.idValue.NotEqualsTo(value))
				{
					// PropertyChanging fires while the old value is still readable, and
					// PropertyChanged fires only after the holder has the new value.
					this.OnPropertyChanging(WebService.idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(WebService.idPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// This column is nullable, unlike GroupID, so the holder is EditableValue&lt;Int64?&gt;
		/// and SetPropertyValue casts to Int64? and accepts null. The Script association reads this
		/// key.
		/// </summary>
		[Column(Name = "SCRIPT_OBJ_ID", CanBeNull = true)]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_ScriptID")]
		[Browsable(true)]
		public Int64? ScriptID
		{
			get
			{
				return this.scriptIDValue.Value;
			}
			set
			{
				if (this.scriptIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(WebService.scriptIDPropertyChangingArgs);
					this.scriptIDValue.Value = value;
					this.OnPropertyChanged(WebService.scriptIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// This column cannot be null. Until a value is assigned, the parameterless constructor
		/// leaves it at -1, which matches the DefaultValue "-1" in the GroupID property descriptor.
		/// </summary>
		[Column(Name = "SCRIPT_GROUP_ID", CanBeNull = false)]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_GroupID")]
		[Browsable(true)]
		public Int64 GroupID
		{
			get
			{
				return this.groupIDValue.Value;
			}
			set
			{
				if (this.groupIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(WebService.groupIDPropertyChangingArgs);
					this.groupIDValue.Value = value;
					this.OnPropertyChanged(WebService.groupIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Name is the property that ValueDisplayFormat and DefaultSearchProperty point at, so
		/// ToString and searches use it.
		/// </summary>
		[Column(Name = "NAME", CanBeNull = true)]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_Name")]
		[Browsable(true)]
		public String Name
		{
			get
			{
				return this.nameValue.Value;
			}
			set
			{
				if (this.nameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(WebService.namePropertyChangingArgs);
					this.nameValue.Value = value;
					this.OnPropertyChanged(WebService.namePropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Nothing in this class parses or checks Routes; it is stored and compared only as an
		/// opaque string.
		/// </summary>
		[Column(Name = "ROUTES", CanBeNull = true)]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_Routes")]
		[Browsable(true)]
		public String Routes
		{
			get
			{
				return this.routesValue.Value;
			}
			set
			{
				if (this.routesValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(WebService.routesPropertyChangingArgs);
					this.routesValue.Value = value;
					this.OnPropertyChanged(WebService.routesPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Like Routes, Attributes is kept as raw text with no parsing here.
		/// </summary>
		[Column(Name = "ATTRIBUTES", CanBeNull = true)]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_Attributes")]
		[Browsable(true)]
		public String Attributes
		{
			get
			{
				return this.attributesValue.Value;
			}
			set
			{
				if (this.attributesValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(WebService.attributesPropertyChangingArgs);
					this.attributesValue.Value = value;
					this.OnPropertyChanged(WebService.attributesPropertyChangedArgs);
				}
			}
		}
		[Column(Name = "DEV_COMMENT", CanBeNull = true)]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_DevComments")]
		[Browsable(true)]
		public String DevComments
		{
			get
			{
				return this.devCommentsValue.Value;
			}
			set
			{
				if (this.devCommentsValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(WebService.devCommentsPropertyChangingArgs);
					this.devCommentsValue.Value = value;
					this.OnPropertyChanged(WebService.devCommentsPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// This is a non-nullable Boolean column, so the parameterless constructor leaves it at the
		/// EditableValue&lt;Boolean&gt; default. The descriptor marks it as required.
		/// </summary>
		[Column(Name = "LIST_RESPONSE", CanBeNull = false)]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_ListResponse")]
		[Browsable(true)]
		public Boolean ListResponse
		{
			get
			{
				return this.listResponseValue.Value;
			}
			set
			{
				if (this.listResponseValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(WebService.listResponsePropertyChangingArgs);
					this.listResponseValue.Value = value;
					this.OnPropertyChanged(WebService.listResponsePropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// This is a plain field with no change tracking. Assigning it raises no events, does not
		/// affect IsChanged or Equals, and is not carried over by the copy constructor. Its key
		/// comes from ScriptID.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_Script")]
		public Script Script
		{
			get
			{
				return this.script;
			}
			set
			{
				this.script = value;
			}
		}
		/// <summary>
		/// As with Script, this reference is a bare field outside change tracking and equality,
		/// keyed by GroupID.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "GroupID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(WebService), "Ultima.Metadata.Classes.Resources", "WebService_ScriptGroup")]
		public ScriptGroup ScriptGroup
		{
			get
			{
				return this.scriptGroup;
			}
			set
			{
				this.scriptGroup = value;
			}
		}
		/// <summary>
		/// These are the child rows whose WebServiceID equals this ID. The setter is private, so
		/// only the constructors replace the table. Each constructor hooks its ListChanged event to
		/// raise PropertyChanged("Parameters").
		/// </summary>
		[Association(ThisKey = "ID", OtherKey = "WebServiceID", IsForeignKey = true)]
		public DictionaryTable<WebServiceParameter> Parameters
		{
			get
			{
				return this.parameters;
			}
			private set
			{
				this.parameters = value;
			}
		}
		/// <summary>
		/// These are the tag rows whose RefObjectID equals this ID. They are handled like
		/// Parameters in tracking, equality, copying and serialization.
		/// </summary>
		[Association(ThisKey = "ID", OtherKey = "RefObjectID", IsForeignKey = true)]
		public DictionaryTable<MetadataTag> Tags
		{
			get
			{
				return this.tags;
			}
			private set
			{
				this.tags = value;
			}
		}
		/// <summary>
		/// Identity.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsIDChanged
		{
			// Each Is...Changed flag reads its EditableValue's own IsChanged, so it reports one
			// column only. The combined IsChanged below also includes the child tables.
			get
			{
				return this.idValue.IsChanged;
			}
		}
		/// <summary>
		/// Script identity.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsScriptIDChanged
		{
			get
			{
				return this.scriptIDValue.IsChanged;
			}
		}
		/// <summary>
		/// Script group identity.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsGroupIDChanged
		{
			get
			{
				return this.groupIDValue.IsChanged;
			}
		}
		/// <summary>
		/// Name.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsNameChanged
		{
			get
			{
				return this.nameValue.IsChanged;
			}
		}
		/// <summary>
		/// Routes.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsRoutesChanged
		{
			get
			{
				return this.routesValue.IsChanged;
			}
		}
		/// <summary>
		/// Attributes.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsAttributesChanged
		{
			get
			{
				return this.attributesValue.IsChanged;
			}
		}
		/// <summary>
		/// Developer's comments.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsDevCommentsChanged
		{
			get
			{
				return this.devCommentsValue.IsChanged;
			}
		}
		/// <summary>
		/// Returns list of response class instances.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsListResponseChanged
		{
			get
			{
				return this.listResponseValue.IsChanged;
			}
		}

		/// <summary>
		/// Each holder and child table is created fresh, so instances never share state. The relay
		/// handlers are attached here because the deserialization constructor does not call this
		/// one and wires its own.
		/// </summary>
		public WebService()
		{
			this.idValue = new EditableValue<Int64>();
			this.scriptIDValue = new EditableValue<Int64?>();
			// The -1 starting value mirrors the descriptor's DefaultValue "-1". The other holders
			// start at their type defaults (0, null or false).
			this.groupIDValue = new EditableValue<Int64>(-1);
			this.nameValue = new EditableValue<String>();
			this.routesValue = new EditableValue<String>();
			this.attributesValue = new EditableValue<String>();
			this.devCommentsValue = new EditableValue<String>();
			this.listResponseValue = new EditableValue<Boolean>();
			this.Parameters = new DictionaryTable<WebServiceParameter>();
			// Any add, remove or item change in the table surfaces as
			// PropertyChanged("Parameters"). Binding code that only watches this entity therefore
			// still sees child edits.
			this.Parameters.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Parameters"));
			this.Tags = new DictionaryTable<MetadataTag>();
			this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
		}

		/// <summary>
		/// The copy constructor calls this() first, so a null argument still yields a fully
		/// initialized default instance. When other is non-null, every holder and both tables built
		/// by this() are replaced. Script, ScriptGroup, Saved and Initialized are not copied and
		/// stay at their defaults.
		/// </summary>
		public WebService(WebService other) : this()
		{
			if (other != null)
			{
				// Each holder is rebuilt from the source holder rather than shared, so later edits
				// on the copy leave the original untouched.
				this.idValue = new EditableValue<Int64>(other.idValue);
				this.scriptIDValue = new EditableValue<Int64?>(other.scriptIDValue);
				this.groupIDValue = new EditableValue<Int64>(other.groupIDValue);
				this.nameValue = new EditableValue<String>(other.nameValue);
				this.routesValue = new EditableValue<String>(other.routesValue);
				this.attributesValue = new EditableValue<String>(other.attributesValue);
				this.devCommentsValue = new EditableValue<String>(other.devCommentsValue);
				this.listResponseValue = new EditableValue<Boolean>(other.listResponseValue);
				// A new table replaces the one made by this(). The ListChanged relay is attached
				// only after CopyFrom, which presumably keeps the bulk copy from raising a
				// PropertyChanged("Parameters") on the new instance.
				this.Parameters = new DictionaryTable<WebServiceParameter>();
				// Each child row is copied through its own copy constructor, so the copy owns
				// separate WebServiceParameter objects rather than references to the source rows.
				this.Parameters.CopyFrom(other.Parameters, x => new WebServiceParameter(x));
				this.Parameters.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Parameters"));
				this.Tags = new DictionaryTable<MetadataTag>();
				this.Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WebService"/> class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected WebService(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not call this(); every field is read back from info. The keys
			// "S" and "I" must match those written in GetObjectData.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The numbers 0 to 7 passed as the context's extra data match the numbers
			// GetObjectData uses for the same fields. Keep both lists in the same order when
			// adding or removing a column.
			this.idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			this.scriptIDValue = new EditableValue<Int64?>(info, new StreamingContext(context.State, 1));
			this.groupIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));
			this.nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 3));
			this.routesValue = new EditableValue<String>(info, new StreamingContext(context.State, 4));
			this.attributesValue = new EditableValue<String>(info, new StreamingContext(context.State, 5));
			this.devCommentsValue = new EditableValue<String>(info, new StreamingContext(context.State, 6));
			this.listResponseValue = new EditableValue<Boolean>(info, new StreamingContext(context.State, 7));
			// The child tables are deserialized as whole objects, and the PropertyChanged relays
			// are attached afterwards, because the event wiring from the parameterless constructor
			// does not exist on this path.
			this.Parameters = (DictionaryTable<WebServiceParameter>)info.GetValue("Parameters", typeof(DictionaryTable<WebServiceParameter>));
			this.Parameters.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Parameters"));
			this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			// Script and ScriptGroup are read here because GetObjectData writes them explicitly.
			// With ISerializable the [NonSerialized] marks on their fields do not decide what is
			// stored.
			this.Script = (Script)info.GetValue("Script", typeof(Script));
			this.ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
		}

		#region ISerializable Members

		/// <summary>
		/// ISerializable implementation.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Together with the protected deserialization constructor, this fully defines the
			// serialized form. Any field added to the class must be written here and read back
			// there under the same key or number.
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			// Each holder writes itself into the shared info, told apart by the index 0 to 7 in
			// the context it receives.
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.groupIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 3));
			this.routesValue.GetObjectData(info, new StreamingContext(context.State, 4));
			this.attributesValue.GetObjectData(info, new StreamingContext(context.State, 5));
			this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 6));
			this.listResponseValue.GetObjectData(info, new StreamingContext(context.State, 7));
			// The tables and references are stored under their property names, which are the same
			// keys the deserialization constructor reads.
			info.AddValue("Parameters", this.Parameters);
			info.AddValue("Tags", this.Tags);
			info.AddValue("Script", this.Script);
			info.AddValue("ScriptGroup", this.ScriptGroup);
		}

		#endregion

		#region ICloneable Members

		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor. The clone therefore has copied holders
			// and child rows, but no Script or ScriptGroup reference and default Saved and
			// Initialized flags.
			return new WebService(this);
		}

		#endregion

		#region IRevertibleChangeTracking Members

		/// <summary>
		/// IRevertibleChangeTracking implementation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// The method does nothing when nothing changed, so no events fire in that case.
			// Otherwise it raises one all-properties changing event, reverts all eight holders and
			// both tables, then raises one all-properties changed event.
			if (this.IsChanged)
			{
				// The arguments carry a null property name, which by the INotifyPropertyChanged
				// convention means every property may have changed. Listeners get one pair of
				// notifications instead of one per column.
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.scriptIDValue.RejectChanges();
				this.groupIDValue.RejectChanges();
				this.nameValue.RejectChanges();
				this.routesValue.RejectChanges();
				this.attributesValue.RejectChanges();
				this.devCommentsValue.RejectChanges();
				this.listResponseValue.RejectChanges();
				// The child tables revert through their own RejectChanges, so added, removed or
				// edited rows are undone together with the column values.
				this.Parameters.RejectChanges();
				this.Tags.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// IRevertibleChangeTracking implementation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// This mirrors RejectChanges: guarded by IsChanged, with one all-properties event
			// pair. Each holder and table commits its current values as the new baseline, so
			// afterwards IsChanged reports false.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.AcceptChanges();
				this.scriptIDValue.AcceptChanges();
				this.groupIDValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				this.routesValue.AcceptChanges();
				this.attributesValue.AcceptChanges();
				this.devCommentsValue.AcceptChanges();
				this.listResponseValue.AcceptChanges();
				this.Parameters.AcceptChanges();
				this.Tags.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// IRevertibleChangeTracking implementation.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsChanged
		{
			get
			{
				// The single-bar OR evaluates every holder and both tables before combining them.
				// The result is the same as with short-circuiting: true if any column or child
				// table reports a change.
				return
				this.idValue.IsChanged |
				this.scriptIDValue.IsChanged |
				this.groupIDValue.IsChanged |
				this.nameValue.IsChanged |
				this.routesValue.IsChanged |
				this.attributesValue.IsChanged |
				this.devCommentsValue.IsChanged |
				this.listResponseValue.IsChanged |
				this.Parameters.IsChanged |
				this.Tags.IsChanged;
			}
		}

		#endregion

		#region IEditableObject Members

		/// <summary>
		/// The edit transaction covers only the eight column holders. Parameters and Tags are not
		/// included, and no property events are raised here.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			this.idValue.BeginEdit();
			this.scriptIDValue.BeginEdit();
			this.groupIDValue.BeginEdit();
			this.nameValue.BeginEdit();
			this.routesValue.BeginEdit();
			this.attributesValue.BeginEdit();
			this.devCommentsValue.BeginEdit();
			this.listResponseValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Each holder is asked to cancel its pending edit. No PropertyChanged is raised here,
			// so bound views are not told that values may have reverted.
			this.idValue.CancelEdit();
			this.scriptIDValue.CancelEdit();
			this.groupIDValue.CancelEdit();
			this.nameValue.CancelEdit();
			this.routesValue.CancelEdit();
			this.attributesValue.CancelEdit();
			this.devCommentsValue.CancelEdit();
			this.listResponseValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Each holder ends its edit transaction. Child tables and events are again left out.
			this.idValue.EndEdit();
			this.scriptIDValue.EndEdit();
			this.groupIDValue.EndEdit();
			this.nameValue.EndEdit();
			this.routesValue.EndEdit();
			this.attributesValue.EndEdit();
			this.devCommentsValue.EndEdit();
			this.listResponseValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The event is raised only when at least one handler is attached.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, args);
			}
		}

		#endregion

		#region INotifyPropertyChanging Members

		public event PropertyChangingEventHandler PropertyChanging;

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, args);
			}
		}

		#endregion

		#region IEntity Members

		/// <summary>
		/// This is a plain flag outside change tracking. Setting it raises no events and does not
		/// count toward IsChanged or Equals. Serialization stores it under "S", but the copy
		/// constructor does not copy it.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean Saved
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

		/// <summary>
		/// This is an explicit interface member, so it is reachable only through an IEntity
		/// reference. It is serialized under "I" and not copied by the copy constructor.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		Boolean IEntity.Initialized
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

		#region Indexer

		/// <summary>
		/// The indexer gives name-based access to the eight column values only. Names such as
		/// "Parameters" or "Script" throw ArgumentOutOfRangeException. Writes go through
		/// SetPropertyValue, not the public setters, so they raise no change events.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				return this.GetPropertyValue(propertyName);
			}
			set
			{
				this.SetPropertyValue(propertyName, value);
			}
		}

		#endregion // Indexer

		#endregion // IEntity Members

		#region IBusinessObject Members

		/// <summary>
		/// Only the eight column names are recognized; any other name, including child table names,
		/// throws ArgumentOutOfRangeException. The match is case sensitive, so "name" throws while
		/// "Name" works.
		/// </summary>
		public Boolean IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case WebService.idPropertyName:
					return this.IsIDChanged;
				case WebService.scriptIDPropertyName:
					return this.IsScriptIDChanged;
				case WebService.groupIDPropertyName:
					return this.IsGroupIDChanged;
				case WebService.namePropertyName:
					return this.IsNameChanged;
				case WebService.routesPropertyName:
					return this.IsRoutesChanged;
				case WebService.attributesPropertyName:
					return this.IsAttributesChanged;
				case WebService.devCommentsPropertyName:
					return this.IsDevCommentsChanged;
				case WebService.listResponsePropertyName:
					return this.IsListResponseChanged;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// The value is returned boxed as object. A null ScriptID yields null, and ListResponse
		/// yields a boxed Boolean.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case WebService.idPropertyName:
					return this.idValue.Value;
				case WebService.scriptIDPropertyName:
					return this.scriptIDValue.Value;
				case WebService.groupIDPropertyName:
					return this.groupIDValue.Value;
				case WebService.namePropertyName:
					return this.nameValue.Value;
				case WebService.routesPropertyName:
					return this.routesValue.Value;
				case WebService.attributesPropertyName:
					return this.attributesValue.Value;
				case WebService.devCommentsPropertyName:
					return this.devCommentsValue.Value;
				case WebService.listResponsePropertyName:
					return this.listResponseValue.Value;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// The method writes straight into the holder, with no NotEqualsTo check and no
		/// PropertyChanging or PropertyChanged. The unboxing casts require the exact type:
		/// this["GroupID"] = 5L works, but this["GroupID"] = 5 (a boxed Int32) throws
		/// InvalidCastException. Passing null works for ScriptID and the string columns, but throws
		/// NullReferenceException for ID, GroupID and ListResponse.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case WebService.idPropertyName:
					this.idValue.Value = (Int64)value;
					break;
				case WebService.scriptIDPropertyName:
					this.scriptIDValue.Value = (Int64?)value;
					break;
				case WebService.groupIDPropertyName:
					this.groupIDValue.Value = (Int64)value;
					break;
				case WebService.namePropertyName:
					this.nameValue.Value = (String)value;
					break;
				case WebService.routesPropertyName:
					this.routesValue.Value = (String)value;
					break;
				case WebService.attributesPropertyName:
					this.attributesValue.Value = (String)value;
					break;
				case WebService.devCommentsPropertyName:
					this.devCommentsValue.Value = (String)value;
					break;
				case WebService.listResponsePropertyName:
					this.listResponseValue.Value = (Boolean)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion // IBusinessObject Members

		#region General

		/// <summary>
		/// Any object that is not a WebService becomes null through the as cast and compares
		/// unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return this.Equals(other as WebService);
		}

		public bool Equals(WebService other)
		{
			// Comparison runs column by column and stops at the first difference. Script,
			// ScriptGroup, Saved and Initialized are not compared.
			if (other == null)
			{
				return false;
			}
			else if (!other.idValue.Equals(this.idValue))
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
			else if (!other.nameValue.Equals(this.nameValue))
			{
				return false;
			}
			else if (!other.routesValue.Equals(this.routesValue))
			{
				return false;
			}
			else if (!other.attributesValue.Equals(this.attributesValue))
			{
				return false;
			}
			else if (!other.devCommentsValue.Equals(this.devCommentsValue))
			{
				return false;
			}
			else if (!other.listResponseValue.Equals(this.listResponseValue))
			{
				return false;
			}
			else if ((other.Parameters == null) != (this.Parameters == null))
			{
				return false;
			}
			else if (other.Parameters != null)
			{
				// The count check rejects tables of different sizes cheaply before SequenceEqual.
				// SequenceEqual is order sensitive, so the same rows in a different order make the
				// two entities unequal.
				if (other.Parameters.Count != this.Parameters.Count)
				{
					return false;
				}
				if (!other.Parameters.SequenceEqual(this.Parameters))
				{
					return false;
				}
			}
			// The Tags comparison runs only after the Parameters checks pass, with the same null,
			// count and ordered element tests.
			if ((other.Tags == null) != (this.Tags == null))
			{
				return false;
			}
			else if (other.Tags != null)
			{
				if (other.Tags.Count != this.Tags.Count)
				{
					return false;
				}
				if (!other.Tags.SequenceEqual(this.Tags))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The hash XORs a fixed seed with the hashes of the eight column holders. The child tables
		/// are left out, which still keeps equal objects hashing equal, since Equals also requires
		/// equal columns. Because the hash follows mutable values, changing a column on an instance
		/// stored in a hash-based collection leaves it under the wrong bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return
			19088743 ^
			this.idValue.GetHashCode() ^
			this.scriptIDValue.GetHashCode() ^
			this.groupIDValue.GetHashCode() ^
			this.nameValue.GetHashCode() ^
			this.routesValue.GetHashCode() ^
			this.attributesValue.GetHashCode() ^
			this.devCommentsValue.GetHashCode() ^
			this.listResponseValue.GetHashCode();
		}

		/// <summary>
		/// Gets service class descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			// The instance property returns the static descriptor, which builds a new object on
			// each call.
			get
			{
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Gets static class descriptor.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Each access builds and fills a new DictionaryDescriptor, so callers get independent
			// objects and changes to one are not seen by the next caller. The Export attribute
			// makes this descriptor available to composition consumers under the "AllDescriptors"
			// contract.
			get
			{
				// Create class descriptor manually.
				DictionaryDescriptor classDescriptor = new DictionaryDescriptor();
				// Fill class properties descriptor.
				classDescriptor.ID = 207;
				// This name, together with ID 207, is what GetDescriptorByID reproduces. The two
				// must stay identical for both lookups to describe the same class.
				classDescriptor.Name = "WebService";
				classDescriptor.Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService");
				classDescriptor.Type = typeof(WebService);
				classDescriptor.ImplementedInterfaces = new List<String> { "IDictionaryRecord" };
				// TableName and MapObjectName differ. MapObjectName is the same name the [Table]
				// attribute on this class maps to.
				classDescriptor.TableName = "KERNEL.WEB_SERVICES";
				classDescriptor.MapObjectName = "KERNEL.VWEB_SERVICES";
				classDescriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
				classDescriptor.Comments = "Web services.";
				// This is a fixed identifier repeated in GetDescriptorByID; the two copies must
				// stay the same.
				classDescriptor.Guid = new Guid("bd42accc-1873-788d-ef8b-9c6b24f4262c");
				// This is the same "{Name}" format that ToString uses, so lists built from the
				// descriptor show the same text as ToString.
				classDescriptor.DisplayFormat = WebService.ValueDisplayFormat;
				classDescriptor.IsCached = false;
				classDescriptor.IsSmall = false;
				classDescriptor.IsKernel = true;
				classDescriptor.TransparentTranslation = false;
				classDescriptor.NotificationEnabled = true;
				// Name is the default search field, and it also appears among the lookup
				// properties below.
				classDescriptor.DefaultSearchProperty = WebService.namePropertyName;
				classDescriptor.ParentProperty = string.Empty;
				// All eight columns are listed as filterable. A new column would need to be added
				// here and in the matching list in GetDescriptorByID.
				classDescriptor.FilterProperties = new List<string>
				{
					idPropertyName, scriptIDPropertyName, groupIDPropertyName, namePropertyName, routesPropertyName, attributesPropertyName, devCommentsPropertyName, listResponsePropertyName
				};
				classDescriptor.IconName = null;
				classDescriptor.LargeIconName = null;
				classDescriptor.Icon = null;
				classDescriptor.LargeIcon = null;

				// Fill properties descriptors.
				classDescriptor.Properties = new List<DictionaryPropertyDescriptor>
				{
					new DictionaryPropertyDescriptor()
					{
						// Each entry's Name matches a property name constant and its ColumnName
						// matches the Column attribute on that property. IsRequired is true for
						// exactly the three non-nullable columns: ID, GroupID and ListResponse.
						// ScriptID is typed Int64 here even though the property is nullable, and
						// IsRequired = false carries that difference.
						ID = 0,
						Name = WebService.idPropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_ID"),
						Type = PropertyTypes.Int64,
						ColumnName = WebService.idPropertyName,
						DefaultValue = "",
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = WebService.scriptIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_ScriptID"),
						Type = PropertyTypes.Int64,
						ColumnName = "SCRIPT_OBJ_ID",
						DefaultValue = "",
						Comments = "Script identity.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = WebService.groupIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_GroupID"),
						Type = PropertyTypes.Int64,
						ColumnName = "SCRIPT_GROUP_ID",
						DefaultValue = "-1",
						Comments = "Script group identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = WebService.namePropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Name"),
						Type = PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = "",
						Comments = "Name.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = WebService.routesPropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Routes"),
						Type = PropertyTypes.String,
						ColumnName = "ROUTES",
						DefaultValue = "",
						Comments = "Routes.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = WebService.attributesPropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Attributes"),
						Type = PropertyTypes.String,
						ColumnName = "ATTRIBUTES",
						DefaultValue = "",
						Comments = "Attributes.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = WebService.devCommentsPropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_DevComments"),
						Type = PropertyTypes.String,
						ColumnName = "DEV_COMMENT",
						DefaultValue = "",
						Comments = "Developer's comments.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = WebService.listResponsePropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_ListResponse"),
						Type = PropertyTypes.Boolean,
						ColumnName = "LIST_RESPONSE",
						DefaultValue = "",
						Comments = "Returns list of response class instances.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
				};

				// Fill references descriptors.
				classDescriptor.References = new List<DictionaryReferenceDescriptor>
				{
					new DictionaryReferenceDescriptor()
					{
						// ThisKey repeats the key of each Association attribute.
						// GetClassDescriptor is a lambda, so building this descriptor does not
						// build the Script or ScriptGroup descriptors until someone invokes it.
						ID = 0,
						Name = "Script",
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Script"),
						Type = "Script",
						ThisKey = "ScriptID",
						Comments = "Script.",
						GetClassDescriptor = () => Script.StaticClassDescriptor
					},
					new DictionaryReferenceDescriptor()
					{
						ID = 0,
						Name = "ScriptGroup",
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_ScriptGroup"),
						Type = "ScriptGroup",
						ThisKey = "GroupID",
						Comments = "Script group.",
						GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor
					},
				};

				// Fill lists descriptors.
				classDescriptor.Lists = new List<DictionaryListDescriptor>
				{
					new DictionaryListDescriptor()
					{
						// OtherKey names the child column that points back at this ID, matching
						// the Association attributes on Parameters and Tags. The related
						// descriptors are again produced lazily through lambdas.
						Name = "Parameters",
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Parameters"),
						Type = "WebServiceParameter",
						OtherKey = "WebServiceID",
						Comments = "Parameters.",
						GetClassDescriptor = () => WebServiceParameter.StaticClassDescriptor
					},
					new DictionaryListDescriptor()
					{
						Name = "Tags",
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Tags"),
						Type = "MetadataTag",
						OtherKey = "RefObjectID",
						Comments = "Metadata tags.",
						GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
					},
				};

				// Fill lookup properties descriptors.
				classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
				{
					new LookupPropertyDescriptor()
					{
						// Only ID and Name are offered as lookup fields. Their captions come from
						// separate resource keys with a Lookup__ prefix.
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor()
					{
						ID = 0,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Lookup__Name"),
						Comments = null
					}
				};

				// Return result.
				return classDescriptor;
			}
		}

		/// <summary>
		/// This static method is exported under the "DescriptorLocator" contract, so composition
		/// code can ask it for a descriptor by numeric ID. It is private, so it is reached only
		/// through that export.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Return class descriptor by specified ID.
			switch (id)
			{
				// The body for ID 207 repeats StaticClassDescriptor field for field rather than
				// calling it. Any change made in one place must be copied to the other, or the two
				// lookups will disagree.
				case 207:
					// Create class descriptor manually.
					DictionaryDescriptor classDescriptor = new DictionaryDescriptor();
					// Fill class properties descriptor.
					classDescriptor.ID = 207;
					classDescriptor.Name = "WebService";
					classDescriptor.Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService");
					classDescriptor.Type = typeof(WebService);
					classDescriptor.ImplementedInterfaces = new List<String> { "IDictionaryRecord" };
					classDescriptor.TableName = "KERNEL.WEB_SERVICES";
					classDescriptor.MapObjectName = "KERNEL.VWEB_SERVICES";
					classDescriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
					classDescriptor.Comments = "Web services.";
					classDescriptor.Guid = new Guid("bd42accc-1873-788d-ef8b-9c6b24f4262c");
					classDescriptor.DisplayFormat = WebService.ValueDisplayFormat;
					classDescriptor.IsCached = false;
					classDescriptor.IsSmall = false;
					classDescriptor.IsKernel = true;
					classDescriptor.TransparentTranslation = false;
					classDescriptor.NotificationEnabled = true;
					classDescriptor.DefaultSearchProperty = WebService.namePropertyName;
					classDescriptor.ParentProperty = string.Empty;
					classDescriptor.FilterProperties = new List<string>
					{
						idPropertyName, scriptIDPropertyName, groupIDPropertyName, namePropertyName, routesPropertyName, attributesPropertyName, devCommentsPropertyName, listResponsePropertyName
					};
					classDescriptor.IconName = null;
					classDescriptor.LargeIconName = null;
					classDescriptor.Icon = null;
					classDescriptor.LargeIcon = null;

					// Fill properties descriptors.
					classDescriptor.Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = WebService.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = WebService.idPropertyName,
							DefaultValue = "",
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = WebService.scriptIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_ScriptID"),
							Type = PropertyTypes.Int64,
							ColumnName = "SCRIPT_OBJ_ID",
							DefaultValue = "",
							Comments = "Script identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = WebService.groupIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_GroupID"),
							Type = PropertyTypes.Int64,
							ColumnName = "SCRIPT_GROUP_ID",
							DefaultValue = "-1",
							Comments = "Script group identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = WebService.namePropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = "",
							Comments = "Name.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = WebService.routesPropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Routes"),
							Type = PropertyTypes.String,
							ColumnName = "ROUTES",
							DefaultValue = "",
							Comments = "Routes.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = WebService.attributesPropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Attributes"),
							Type = PropertyTypes.String,
							ColumnName = "ATTRIBUTES",
							DefaultValue = "",
							Comments = "Attributes.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = WebService.devCommentsPropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_DevComments"),
							Type = PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = "",
							Comments = "Developer's comments.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = WebService.listResponsePropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_ListResponse"),
							Type = PropertyTypes.Boolean,
							ColumnName = "LIST_RESPONSE",
							DefaultValue = "",
							Comments = "Returns list of response class instances.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
					};

					// Fill references descriptors.
					classDescriptor.References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor()
						{
							ID = 0,
							Name = "Script",
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Script"),
							Type = "Script",
							ThisKey = "ScriptID",
							Comments = "Script.",
							GetClassDescriptor = () => Script.StaticClassDescriptor
						},
						new DictionaryReferenceDescriptor()
						{
							ID = 0,
							Name = "ScriptGroup",
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_ScriptGroup"),
							Type = "ScriptGroup",
							ThisKey = "GroupID",
							Comments = "Script group.",
							GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor
						},
					};

					// Fill lists descriptors.
					classDescriptor.Lists = new List<DictionaryListDescriptor>
					{
						new DictionaryListDescriptor()
						{
							Name = "Parameters",
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Parameters"),
							Type = "WebServiceParameter",
							OtherKey = "WebServiceID",
							Comments = "Parameters.",
							GetClassDescriptor = () => WebServiceParameter.StaticClassDescriptor
						},
						new DictionaryListDescriptor()
						{
							Name = "Tags",
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = "Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
						},
					};

					// Fill lookup properties descriptors.
					classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = namePropertyName,
							Caption = ResourceHelper.GetString(typeof(WebService).Assembly, "Ultima.Metadata.Classes.Resources", "WebService_Lookup__Name"),
							Comments = null
						}
					};

					// Return result.
					return classDescriptor;
				// Any ID other than 207 belongs to some other class, so this locator returns null
				// instead of throwing, which lets callers try other locators.
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// FormatWith fills the {Name} placeholder from this instance. A null Name presumably
			// gives an empty or null fragment rather than an error.
			try
			{
				return WebService.ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException exception)
			{
				// A FormatException is logged to the trace output and turned into a readable
				// message, so ToString does not throw for this case.
				Trace.WriteLine(exception.ToString());
				return "WebService.DisplayFormat references a property that doesn't exist. " + exception.Message;
			}
		}
		/// <summary>
		/// This constant is shared by ToString and the descriptor's DisplayFormat, so changing it
		/// changes both the display text and the descriptor.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}";

		#endregion // General

		#region IDictionaryRecord Members

		/// <summary>
		/// The store is created on first access and then reused. It routes reads and writes to
		/// GetLinkTable and SetLinkTable.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
			}
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// The switch has only a default branch, so every link table name, valid-looking or
			// not, throws ArgumentOutOfRangeException. This class exposes no link tables.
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

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// The store is created lazily like the link table store, and maps the names
				// "Parameters" and "Tags" onto the two child tables.
				return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
			}
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				// Incoming records are copied into the existing table instead of replacing it, so
				// the ListChanged relay stays attached. The copy does raise
				// PropertyChanged("Parameters") through that relay.
				case "Parameters":
					this.Parameters.CopyFrom(dictionaryTableRecords);
					// AcceptChanges marks the loaded rows as the baseline, so a freshly filled
					// list does not make IsChanged report true.
					this.Parameters.AcceptChanges();
					break;
				case "Tags":
					this.Tags.CopyFrom(dictionaryTableRecords);
					this.Tags.AcceptChanges();
					break;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				// The live table is returned, not a copy, so edits made through the store change
				// this entity and raise its PropertyChanged relays.
				case "Parameters":
					return this.Parameters;
				case "Tags":
					return this.Tags;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion // IDictionaryRecord Members

		#region Private Data

		// Database columns store.
		private EditableValue<Int64> idValue;
		/// <summary>
		/// ScriptID is the only nullable column holder. The others hold non-nullable Int64 or
		/// Boolean values, or strings.
		/// </summary>
		private EditableValue<Int64?> scriptIDValue;
		private EditableValue<Int64> groupIDValue;
		private EditableValue<String> nameValue;
		private EditableValue<String> routesValue;
		private EditableValue<String> attributesValue;
		private EditableValue<String> devCommentsValue;
		private EditableValue<Boolean> listResponseValue;

		// State values.
		private Boolean saved;
		/// <summary>
		/// Both state flags are written by GetObjectData and read back by the deserialization
		/// constructor, but the copy constructor does not copy them.
		/// </summary>
		private Boolean initialized;

		// Change tracking arguments.
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(WebService.idPropertyName);
		/// <summary>
		/// The event arguments are static and shared by all instances, so setters raise events
		/// without allocating. Each argument object carries one fixed property name.
		/// </summary>
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(WebService.idPropertyName);
		private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(WebService.scriptIDPropertyName);
		private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(WebService.scriptIDPropertyName);
		private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs(WebService.groupIDPropertyName);
		private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs(WebService.groupIDPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(WebService.namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(WebService.namePropertyName);
		private static PropertyChangingEventArgs routesPropertyChangingArgs = new PropertyChangingEventArgs(WebService.routesPropertyName);
		private static PropertyChangedEventArgs routesPropertyChangedArgs = new PropertyChangedEventArgs(WebService.routesPropertyName);
		private static PropertyChangingEventArgs attributesPropertyChangingArgs = new PropertyChangingEventArgs(WebService.attributesPropertyName);
		private static PropertyChangedEventArgs attributesPropertyChangedArgs = new PropertyChangedEventArgs(WebService.attributesPropertyName);
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(WebService.devCommentsPropertyName);
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(WebService.devCommentsPropertyName);
		private static PropertyChangingEventArgs listResponsePropertyChangingArgs = new PropertyChangingEventArgs(WebService.listResponsePropertyName);
		private static PropertyChangedEventArgs listResponsePropertyChangedArgs = new PropertyChangedEventArgs(WebService.listResponsePropertyName);
		/// <summary>
		/// A null property name signals that all properties changed. RejectChanges and
		/// AcceptChanges use this pair for their single notification.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		// Association stores.
		private KeyValueStore<string, ILinkTable> linkTableStore;
		/// <summary>
		/// The link table store and this one stay null until first accessed through
		/// IDictionaryRecord, and they are not serialized by GetObjectData.
		/// </summary>
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		/// <summary>
		/// With ISerializable in use, this attribute does not stop GetObjectData from writing the
		/// value. The reference is still stored and restored under the key "Script".
		/// </summary>
		[NonSerialized]
		private Script script;
		[NonSerialized]
		private ScriptGroup scriptGroup;
		/// <summary>
		/// These backing fields are set only by the constructors, through the private setters, and
		/// each table is always paired with its ListChanged relay.
		/// </summary>
		private DictionaryTable<WebServiceParameter> parameters;
		private DictionaryTable<MetadataTag> tags;

		#endregion // Private Data
	}
}
