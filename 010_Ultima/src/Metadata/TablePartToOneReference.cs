/*
 * Holds one record that links a table-part property to a referenced dictionary: seven scalar
 * columns (identity, name, caption, developer comments and three foreign-key IDs), three
 * association objects and a list of caption translations. Each scalar lives in an EditableValue
 * wrapper; the typed setters write through the wrapper and raise PropertyChanging before the write
 * and PropertyChanged after it, while the edit, accept and reject methods fan out to every
 * wrapper. The serialization constructor and GetObjectData must read and write the same keys in
 * step. StaticClassDescriptor and GetDescriptorByID publish matching descriptors of the record's
 * shape, and CreateDescriptor turns a loaded record into a TablePartReferenceDescriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Ultima.ClassDescriptors;
using Ultima.Localization;
using Ultima.EditableObjects;
using Ultima.Toolbox;

namespace Ultima.Metadata
{
	/// <summary>
	/// Table part references.
	/// </summary>
	[Serializable]
	[Table(Name="KERNEL.VTBLPART_TOONEREFS")]
	[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference")]
	public class TablePartToOneReference : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IEquatable<TablePartToOneReference>
	{	
		/// <summary>
		/// Resource base name shared by every LocalizedDisplayName attribute and every
		/// ResourceHelper.GetString call in this class, so all captions and display names resolve
		/// from the same resource set.
		/// </summary>
		private const string resourceBaseName = "Ultima.Metadata.Classes.Resources";
		
		/// <summary>
		/// Display format of the record.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}, {Caption}";
		
		/// <summary>
		/// Property-name constants like this one serve as switch labels in IsPropertyChanged,
		/// GetPropertyValue and SetPropertyValue, as keys in the Association attributes and as
		/// names in both descriptors, so renaming a property means changing only the constant for
		/// those uses to stay consistent.
		/// </summary>
		private const string idPropertyName = "ID";
		/// <summary>
		/// Identity.
		/// </summary>
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_ID")]
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)]
		public long ID
		{
			get { return idValue.Value; }
			set
			{
				// The setter pattern repeated for every scalar property: when NotEqualsTo reports
				// the new value equal to the stored one, nothing is written and neither event
				// fires, so assigning the same ID twice raises the events once.
				if (idValue.NotEqualsTo(value))
				{
					// PropertyChanging is raised before the wrapper is updated, so a handler that
					// reads ID at this point still sees the old value; PropertyChanged then fires
					// after the write.
					OnPropertyChanging(idPropertyChangingArgs);	
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Backing wrapper for ID; the getter, setter, edit methods, change tracking, equality,
		/// hash code and serialization all go through this wrapper rather than a plain field.
		/// </summary>
		private EditableValue<long> idValue;
		/// <summary>
		/// Reports only the wrapper's own IsChanged flag; IsPropertyChanged returns this for the
		/// "ID" name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { get { return idValue.IsChanged; } }
		
		/// <summary>
		/// Used as DefaultSearchProperty in both descriptors and listed among the lookup
		/// properties, besides the switch labels.
		/// </summary>
		private const string namePropertyName = "Name";
		/// <summary>
		/// System name.
		/// </summary>
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_Name")]
		[Column(Name="NAME", CanBeNull=false)]
		[Browsable(true)]
		public string Name
		{
			get { return nameValue.Value; }
			set
			{
				// Same guard as the ID setter; for strings the comparison is done by the wrapper's
				// NotEqualsTo, so whether null and empty count as different is decided there.
				if (nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);	
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Backing wrapper for Name; read by ToString through the "{Name}" placeholder and passed
		/// through TrimTrailing by CreateDescriptor.
		/// </summary>
		private EditableValue<string> nameValue;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged { get { return nameValue.IsChanged; } }
		
		private const string captionPropertyName = "Caption";
		/// <summary>
		/// Localized name.
		/// </summary>
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_Caption")]
		[Column(Name="CAPTION", CanBeNull=false)]
		[Browsable(true)]
		public string Caption
		{
			get { return captionValue.Value; }
			set
			{
				// Caption is the only property marked IsTranslatable in the descriptors; its
				// translations are kept separately in CaptionTranslations.
				if (captionValue.NotEqualsTo(value))
				{
					OnPropertyChanging(captionPropertyChangingArgs);	
					captionValue.Value = value;
					OnPropertyChanged(captionPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Backing wrapper for Caption; CreateDescriptor also uses it as the fallback for Comments
		/// when DevComments is null.
		/// </summary>
		private EditableValue<string> captionValue;
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsCaptionChanged { get { return captionValue.IsChanged; } }
		
		private const string devCommentsPropertyName = "DevComments";
		/// <summary>
		/// Developers' comments.
		/// </summary>
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_DevComments")]
		[Column(Name="DEV_COMMENT", CanBeNull=true)]
		[Browsable(true)]
		public string DevComments
		{
			get { return devCommentsValue.Value; }
			set
			{
				// DevComments is the only column mapped with CanBeNull=true and the only property
				// with IsRequired=false in the descriptors.
				if (devCommentsValue.NotEqualsTo(value))
				{
					OnPropertyChanging(devCommentsPropertyChangingArgs);	
					devCommentsValue.Value = value;
					OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}
		private EditableValue<string> devCommentsValue;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDevCommentsChanged { get { return devCommentsValue.IsChanged; } }
		
		/// <summary>
		/// Used as ThisKey of the TablePart association, tying the TablePart object to this
		/// foreign-key column.
		/// </summary>
		private const string tablePartIDPropertyName = "TablePartID";
		/// <summary>
		/// Table part identity.
		/// </summary>
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_TablePartID")]
		[Column(Name="TBLPART_OBJ_ID", CanBeNull=false)]
		[Browsable(true)]
		public long TablePartID
		{
			get { return tablePartIDValue.Value; }
			set
			{
				if (tablePartIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(tablePartIDPropertyChangingArgs);	
					tablePartIDValue.Value = value;
					OnPropertyChanged(tablePartIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Starts at -1 rather than 0, matching the DefaultValue "-1" declared for this property in
		/// both descriptors; a new record therefore reports TablePartID as -1 until it is assigned.
		/// </summary>
		private EditableValue<long> tablePartIDValue = new EditableValue<long>(-1L);
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsTablePartIDChanged { get { return tablePartIDValue.IsChanged; } }
		
		private const string propertyIDPropertyName = "PropertyID";
		/// <summary>
		/// Table part property used by this to-one-reference.
		/// </summary>
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_PropertyID")]
		[Column(Name="PROP_OBJ_ID", CanBeNull=false)]
		[Browsable(true)]
		public long PropertyID
		{
			get { return propertyIDValue.Value; }
			set
			{
				if (propertyIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(propertyIDPropertyChangingArgs);	
					propertyIDValue.Value = value;
					OnPropertyChanged(propertyIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Starts at -1, matching the descriptors' DefaultValue "-1"; the Property association is
		/// keyed on this value.
		/// </summary>
		private EditableValue<long> propertyIDValue = new EditableValue<long>(-1L);
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPropertyIDChanged { get { return propertyIDValue.IsChanged; } }
		
		private const string refDictionaryIDPropertyName = "RefDictionaryID";
		/// <summary>
		/// Referenced dictionary ID.
		/// </summary>
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_RefDictionaryID")]
		[Column(Name="REF_DICT_OBJ_ID", CanBeNull=false)]
		[Browsable(true)]
		public long RefDictionaryID
		{
			get { return refDictionaryIDValue.Value; }
			set
			{
				if (refDictionaryIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(refDictionaryIDPropertyChangingArgs);	
					refDictionaryIDValue.Value = value;
					OnPropertyChanged(refDictionaryIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Starts at -1, matching the descriptors' DefaultValue "-1"; the RefDictionary association
		/// is keyed on this value.
		/// </summary>
		private EditableValue<long> refDictionaryIDValue = new EditableValue<long>(-1L);
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRefDictionaryIDChanged { get { return refDictionaryIDValue.IsChanged; } }
		
		/// <summary>
		/// Table part.
		/// </summary>
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_TablePart")]
		[Association(IsForeignKey=true, ThisKey=tablePartIDPropertyName, OtherKey=idPropertyName)]
		public TablePartType TablePart { get; set; }
		
		/// <summary>
		/// Property.
		/// </summary>
		[Association(IsForeignKey=true, ThisKey=propertyIDPropertyName, OtherKey=idPropertyName)]
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_Property")]
		public TablePartProperty Property { get; set; }
		
		/// <summary>
		/// Referenced dictionary.
		/// </summary>
		[Association(IsForeignKey=true, ThisKey=refDictionaryIDPropertyName, OtherKey=idPropertyName)]
		[LocalizedDisplayName(typeof(TablePartToOneReference), resourceBaseName, "TablePartToOneReference_RefDictionary")]
		public Dictionary RefDictionary { get; set; }
		
		/// <summary>
		/// Caption translations.
		/// </summary>
		[Association(IsForeignKey=true, ThisKey=idPropertyName, OtherKey=@"RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public TablePartToOneReference() : base()
		{
			// Every new record gets an empty translation table; RejectChanges, AcceptChanges,
			// IsChanged, Equals and the DictionaryLists store all read this table without a null
			// check, so the constructor must set it.
			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			// Any change to the translation list is reported to this record's listeners as a
			// change of the "CaptionTranslations" property, so bound views refresh when a
			// translation is added, removed or edited.
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
		}
		
		/// <summary>
		/// Copy constructor.
		/// </summary>
		public TablePartToOneReference(TablePartToOneReference other) : this()
		{
			// With a null source the result is just a default-constructed record; with a source,
			// every wrapper is rebuilt from the source's wrapper through its copy constructor, so
			// later edits to the copy go to its own wrappers.
			if (other != null)
			{
				idValue = new EditableValue<long>(other.idValue);
				nameValue = new EditableValue<string>(other.nameValue);
				captionValue = new EditableValue<string>(other.captionValue);
				devCommentsValue = new EditableValue<string>(other.devCommentsValue);
				tablePartIDValue = new EditableValue<long>(other.tablePartIDValue);
				propertyIDValue = new EditableValue<long>(other.propertyIDValue);
				refDictionaryIDValue = new EditableValue<long>(other.refDictionaryIDValue);
				// Replaces the empty table made by the chained default constructor; that first
				// table and its subscription are simply dropped.
				CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				// Each MetadataTranslation is passed through its own copy constructor, so the copy
				// holds new translation objects rather than the source's instances.
				CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
				// The handler has to be attached again because it was only attached to the table
				// that was just replaced.
				CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			}
		}
		
		/// <summary>
		/// Serialization constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected TablePartToOneReference(SerializationInfo info, StreamingContext context)
		{
			// Does not chain to the default constructor, so every field it needs, including
			// CaptionTranslations and its handler, is set here; the "S" and "I" keys must match
			// those written by GetObjectData.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Each wrapper is given the same info object and a context whose additional value is
			// its index (0 to 6), so the wrappers can keep their entries apart; the index for each
			// field must match the one used in GetObjectData.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			tablePartIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
			propertyIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
			refDictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
			// The table is restored as a whole and then subscribed, just as the other constructors
			// do, so list changes after deserialization still raise PropertyChanged.
			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			// The three associations are read back as serialized; any of them may come back null
			// if it was null when written.
			TablePart = (TablePartType)info.GetValue("TablePart", typeof(TablePartType));
			Property = (TablePartProperty)info.GetValue("Property", typeof(TablePartProperty));
			RefDictionary = (Dictionary)info.GetValue("RefDictionary", typeof(Dictionary));
		}
		
		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
		/// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the two flags, then lets each wrapper write its own entries under contexts 0
			// to 6, then adds the translation table and the three associations; the serialization
			// constructor reads the same keys with the same indices.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
			tablePartIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			propertyIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			refDictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
			// The whole translation table and each association object are handed to the
			// serializer, so those types must be serializable for this call to succeed.
			info.AddValue("CaptionTranslations", CaptionTranslations);
			info.AddValue("TablePart", TablePart);
			info.AddValue("Property", Property);
			info.AddValue("RefDictionary", RefDictionary);
		}
		
		/// <summary>
		/// Creates a copy of the record.
		/// </summary>
		object ICloneable.Clone()
		{
			// Cloning is the copy constructor: wrappers and translations are rebuilt, while
			// TablePart, Property and RefDictionary are left unset on the clone.
			return new TablePartToOneReference(this);
		}
		
		/// <summary>
		/// Event-argument objects are created once per type and reused on every property change
		/// instead of being allocated in each setter.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
		private static PropertyChangingEventArgs tablePartIDPropertyChangingArgs = new PropertyChangingEventArgs(tablePartIDPropertyName);
		private static PropertyChangedEventArgs tablePartIDPropertyChangedArgs = new PropertyChangedEventArgs(tablePartIDPropertyName);
		private static PropertyChangingEventArgs propertyIDPropertyChangingArgs = new PropertyChangingEventArgs(propertyIDPropertyName);
		private static PropertyChangedEventArgs propertyIDPropertyChangedArgs = new PropertyChangedEventArgs(propertyIDPropertyName);
		private static PropertyChangingEventArgs refDictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(refDictionaryIDPropertyName);
		private static PropertyChangedEventArgs refDictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(refDictionaryIDPropertyName);
		/// <summary>
		/// A null property name in PropertyChanging and PropertyChanged args signals that all
		/// properties may have changed, which is what RejectChanges and AcceptChanges raise.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		
		/// <summary>
		/// Initializes the record for editing purposes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Starts an edit on each of the seven wrappers; the translation table is not included,
			// and no change events are raised here.
			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			devCommentsValue.BeginEdit();
			tablePartIDValue.BeginEdit();
			propertyIDValue.BeginEdit();
			refDictionaryIDValue.BeginEdit();
		}
		
		/// <summary>
		/// Reverses the changes made to record after the last call to the BeginEdit method.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Calls CancelEdit on each of the seven wrappers without raising PropertyChanging or
			// PropertyChanged, so bound views are not told that values may have reverted.
			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			devCommentsValue.CancelEdit();
			tablePartIDValue.CancelEdit();
			propertyIDValue.CancelEdit();
			refDictionaryIDValue.CancelEdit();
		}
		
		/// <summary>
		/// Pushes the changes that have been made to the record since the last call to the BeginEdit method.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Calls EndEdit on each of the seven wrappers; like BeginEdit and CancelEdit it leaves
			// CaptionTranslations alone.
			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			devCommentsValue.EndEdit();
			tablePartIDValue.EndEdit();
			propertyIDValue.EndEdit();
			refDictionaryIDValue.EndEdit();
		}
		
		/// <summary>
		/// Rolls back all changes made since the last call to AcceptChanges. Implementation of <see cref="T:System.ComponentModel.IRevertibleChangeTracking"/> interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Does nothing when nothing is changed; otherwise it rolls back all seven wrappers and
			// the translation table between one pair of all-properties events.
			if (IsChanged)
			{
				// One all-properties notification is raised around the whole rollback instead of
				// one per field.
				OnPropertyChanging(allPropertiesChangingArgs);	
				idValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				devCommentsValue.RejectChanges();
				tablePartIDValue.RejectChanges();
				propertyIDValue.RejectChanges();
				refDictionaryIDValue.RejectChanges();
				// The translation table is rolled back along with the scalars; its own ListChanged
				// events may also reach this record's PropertyChanged through the handler set in
				// the constructors.
				CaptionTranslations.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		/// <summary>
		/// Resets the object state to unchanged by accepting the modifications.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirror of RejectChanges: when IsChanged is true, every wrapper and the translation
			// table accept their current values, wrapped in a single all-properties event pair.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				tablePartIDValue.AcceptChanges();
				propertyIDValue.AcceptChanges();
				refDictionaryIDValue.AcceptChanges();
				CaptionTranslations.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the object has been changed. Implementation of <see cref="T:System.ComponentModel.IChangeTracking"/> interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// True when any scalar wrapper or the translation table reports a change;
				// AcceptChanges and RejectChanges skip all work, events included, when this is
				// false.
				return idValue.IsChanged
				    || nameValue.IsChanged
				    || captionValue.IsChanged
				    || devCommentsValue.IsChanged
				    || tablePartIDValue.IsChanged
				    || propertyIDValue.IsChanged
				    || refDictionaryIDValue.IsChanged
				    || CaptionTranslations.IsChanged;
			}
		}
		
		/// <summary>
		/// Holds the combined PropertyChanged delegate; the custom accessors below update it
		/// without a lock.
		/// </summary>
		private PropertyChangedEventHandler propertyChangedHandler;
		/// <summary>
		/// Occurs when a property value changes. Implementation of <see cref="T:System.ComponentModel.INotifyPropertyChanged"/> interface.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Reads the current delegate, builds a combined one and swaps it in only if the
				// field still holds what was read; when another thread changed it in between, the
				// loop retries with the new value.
				PropertyChangedEventHandler original;
				PropertyChangedEventHandler current = propertyChangedHandler;
				do
				{
					original = current;
					PropertyChangedEventHandler updated = (PropertyChangedEventHandler)Delegate.Combine(original, value);
					// CompareExchange returns the value that was in the field; equality with
					// original means the swap happened and the loop ends.
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChangedHandler, updated, original);
				} while (current != original);
			}
			remove
			{
				PropertyChangedEventHandler original;
				PropertyChangedEventHandler current = propertyChangedHandler;
				do
				{
					original = current;
					// Removal uses the same retry loop; Delegate.Remove returns null when the last
					// handler is removed, leaving the field null.
					PropertyChangedEventHandler updated = (PropertyChangedEventHandler)Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChangedHandler, updated, original);
				} while (current != original);
			}
		}
		/// <summary>
		/// Raises PropertyChanged only when at least one handler is attached; called from every
		/// setter, from the translation-list handler and from AcceptChanges and RejectChanges.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (propertyChangedHandler != null)
			{
				propertyChangedHandler(this, args);
			}
		}

		/// <summary>
		/// Holds the combined PropertyChanging delegate, managed by the same lock-free add and
		/// remove loops as PropertyChanged.
		/// </summary>
		private PropertyChangingEventHandler propertyChangingHandler;
		/// <summary>
		/// Occurs before the value of a property changes. Implementation of <see cref="T:System.ComponentModel.INotifyPropertyChanging"/> interface.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler original;
				PropertyChangingEventHandler current = propertyChangingHandler;
				do
				{
					original = current;
					PropertyChangingEventHandler updated = (PropertyChangingEventHandler)Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref propertyChangingHandler, updated, original);
				} while (current != original);
			}
			remove
			{
				PropertyChangingEventHandler original;
				PropertyChangingEventHandler current = propertyChangingHandler;
				do
				{
					original = current;
					PropertyChangingEventHandler updated = (PropertyChangingEventHandler)Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref propertyChangingHandler, updated, original);
				} while (current != original);
			}
		}
		/// <summary>
		/// Raises PropertyChanging when a handler is attached; setters call it before the value is
		/// stored.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (propertyChangingHandler != null)
			{
				propertyChangingHandler(this, args);
			}
		}
		
		/// <summary>
		/// Indicates whether this record has been saved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			// Plain flag with no change tracking or events; it is carried through serialization
			// under the "S" key but not through the copy constructor.
			get { return saved; }
			set { saved = value; }
		}
		private bool saved;
		
		/// <summary>
		/// Indicates whether this record has been initialized.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			// Exposed only through the IEntity interface; serialized under the "I" key and, like
			// Saved, not copied by the copy constructor.
			get { return initialized; }
			set { initialized = value; }
		}
		private bool initialized;

		/// <summary>
		/// Gets or sets a value of the property that is identified by the string.
		/// </summary>
		/// <param name="propertyName">Specified property name.</param>
		public object this[string propertyName]
		{
			// Routes string-keyed access to GetPropertyValue and SetPropertyValue, so it accepts
			// only the seven scalar property names.
			get { return GetPropertyValue(propertyName); }	
			set	{ SetPropertyValue(propertyName, value); }
		}
		
		/// <summary>
		/// Indicates whether a specified property has been changed.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		public bool IsPropertyChanged(string propertyName)
		{
			// Accepts only the seven scalar property names; "CaptionTranslations", association
			// names and null all fall to the default branch.
			switch(propertyName)
			{
				case idPropertyName:
					return IsIDChanged;
				case namePropertyName:
					return IsNameChanged;
				case captionPropertyName:
					return IsCaptionChanged;
				case devCommentsPropertyName:
					return IsDevCommentsChanged;
				case tablePartIDPropertyName:
					return IsTablePartIDChanged;
				case propertyIDPropertyName:
					return IsPropertyIDChanged;
				case refDictionaryIDPropertyName:
					return IsRefDictionaryIDChanged;
				default:
					// Unknown names throw rather than returning false, so callers must pass one of
					// the property-name constants.
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Reads straight from the wrappers; the long values come back boxed, so callers must unbox
		/// them as long.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch(propertyName)
			{
				case idPropertyName:
					return idValue.Value;
				case namePropertyName:
					return nameValue.Value;
				case captionPropertyName:
					return captionValue.Value;
				case devCommentsPropertyName:
					return devCommentsValue.Value;
				case tablePartIDPropertyName:
					return tablePartIDValue.Value;
				case propertyIDPropertyName:
					return propertyIDValue.Value;
				case refDictionaryIDPropertyName:
					return refDictionaryIDValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes straight into the wrappers, skipping NotEqualsTo and both change events, so a
		/// value set through the indexer is not announced to listeners.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName)
			{
				case idPropertyName:
					// The unboxing cast needs a boxed long: a boxed int throws
					// InvalidCastException and null throws NullReferenceException.
					idValue.Value = (long)value;
					break;
				case namePropertyName:
					nameValue.Value = (string)value;
					break;
				case captionPropertyName:
					captionValue.Value = (string)value;
					break;
				case devCommentsPropertyName:
					devCommentsValue.Value = (string)value;
					break;
				case tablePartIDPropertyName:
					tablePartIDValue.Value = (long)value;
					break;
				case propertyIDPropertyName:
					propertyIDValue.Value = (long)value;
					break;
				case refDictionaryIDPropertyName:
					refDictionaryIDValue.Value = (long)value;
					break;
				default:
					// Names outside the seven scalars are rejected with
					// ArgumentOutOfRangeException, as in the getter.
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Determines whether two Object instances are equal.
		/// </summary>
		/// <param name="other">The object to compare with the current Object.</param>
		/// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
		public override bool Equals(object other)
		{
			// Any argument that is not a TablePartToOneReference, including null, becomes null
			// through the "as" cast and so compares unequal.
			return Equals(other as TablePartToOneReference);
		}
			
		/// <summary>
		/// Determines whether two TablePartToOneReference instances are equal.
		/// </summary>
		/// <param name="other">The object to compare with the current Object.</param>
		/// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
		public bool Equals(TablePartToOneReference other)
		{
			// Compares the seven wrappers one by one through their own Equals, then the
			// translation tables; Saved, Initialized and the three association objects play no
			// part in equality.
			if (other == null)
			{
				return false;
			}
			else if(!other.idValue.Equals(idValue))
			{
				return false;
			}
			else if(!other.nameValue.Equals(nameValue))
			{
				return false;
			}
			else if(!other.captionValue.Equals(captionValue))
			{
				return false;
			}
			else if(!other.devCommentsValue.Equals(devCommentsValue))
			{
				return false;
			}
			else if(!other.tablePartIDValue.Equals(tablePartIDValue))
			{
				return false;
			}
			else if(!other.propertyIDValue.Equals(propertyIDValue))
			{
				return false;
			}
			else if(!other.refDictionaryIDValue.Equals(refDictionaryIDValue))
			{
				return false;
			}
			else if((other.CaptionTranslations == null) != (CaptionTranslations == null))
			{
				// Only one side having a translation table makes the records unequal; both null
				// counts as equal for this step.
				return false;
			}
			else if(other.CaptionTranslations != null)
			{
				// The count check returns early before the element-by-element comparison.
				if(other.CaptionTranslations.Count != CaptionTranslations.Count)
				{
					return false;
				}
				
				// SequenceEqual compares translations in order using their Equals, so the same
				// translations in a different order make the records unequal.
				if(!other.CaptionTranslations.SequenceEqual(CaptionTranslations))
				{
					return false;
				}
			}
			
			// Reached only when every wrapper and the translation list matched.
			return true;
		}
		
		/// <summary>
		/// Gets the hash code.
		/// </summary>
		public override int GetHashCode()
		{
			// XOR of a fixed seed with the seven wrapper hashes; the translations are left out,
			// which still keeps equal records at equal hashes. Because the hash follows mutable
			// values, a record changed while stored in a hash-based collection may no longer be
			// found there.
			return unchecked
			(
				19088743
				^ idValue.GetHashCode()
				^ nameValue.GetHashCode()
				^ captionValue.GetHashCode()
				^ devCommentsValue.GetHashCode()
				^ tablePartIDValue.GetHashCode()
				^ propertyIDValue.GetHashCode()
				^ refDictionaryIDValue.GetHashCode()
			);
		}
		
		/// <summary>
		/// Instance access to the same descriptor as StaticClassDescriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Each read goes through the static getter, which builds a new descriptor object
				// every time.
				return TablePartToOneReference.StaticClassDescriptor;
			}
		}
		
		/// <summary>
		/// Returns the ClassDescriptor for TablePartToOneReference
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export(@"AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Exported to the composition container under "AllDescriptors"; each call builds a
			// fresh DictionaryDescriptor and loads its captions from resources, so callers wanting
			// one shared instance must cache it.
			get
			{
				// The descriptor's ID 185 is the same ID GetDescriptorByID answers to, and
				// MapObjectName matches the Table attribute on the class; the contents below are
				// repeated in GetDescriptorByID and the two must be changed together.
				return new DictionaryDescriptor()
				{
					ID = 185,
					Name = "TablePartToOneReference",
					Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference"),
					ImplementedInterfaces = new List<string>{"IDictionaryRecord"},
					Type = typeof(Ultima.Metadata.TablePartToOneReference),
					TableName = "KERNEL.TBLPART_TOONEREFS",
					MapObjectName = "KERNEL.VTBLPART_TOONEREFS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Table part references.",
					Guid = new System.Guid("{32069ECB-0907-51C6-69B2-EDB4AD19279F}"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = Metadata.TablePartToOneReference.namePropertyName,
					ParentProperty = string.Empty,
					FilterProperties = new List<string> {idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, tablePartIDPropertyName, propertyIDPropertyName, refDictionaryIDPropertyName},
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<DictionaryPropertyDescriptor>{
						new DictionaryPropertyDescriptor()
						{
							// The seven property entries follow the order of the class properties;
							// DefaultValue "-1" on the three foreign keys matches their wrappers'
							// initial values, and IsRequired mirrors CanBeNull on the Column
							// attributes.
							ID = 0,
							Name = Metadata.TablePartToOneReference.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = "ID",
							DefaultValue = "",
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Metadata.TablePartToOneReference.namePropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = "",
							Comments = "System name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Metadata.TablePartToOneReference.captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Caption"),
							Type = PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = "",
							Comments = "Localized name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = true
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Metadata.TablePartToOneReference.devCommentsPropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_DevComments"),
							Type = PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = "",
							Comments = "Developers' comments.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Metadata.TablePartToOneReference.tablePartIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_TablePartID"),
							Type = PropertyTypes.Int64,
							ColumnName = "TBLPART_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Table part identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Metadata.TablePartToOneReference.propertyIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_PropertyID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PROP_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Table part property used by this to-one-reference.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Metadata.TablePartToOneReference.refDictionaryIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_RefDictionaryID"),
							Type = PropertyTypes.Int64,
							ColumnName = "REF_DICT_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Referenced dictionary ID.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
					},
					References = new List<DictionaryReferenceDescriptor>{
						new DictionaryReferenceDescriptor()
						{
							// Each reference names its key property through the constants and
							// defers loading the target descriptor through a lambda, so the target
							// descriptor is only built when asked for.
							ID = 0,
							Name = "TablePart",
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_TablePart"),
							Type = "TablePartType",
							ThisKey = Metadata.TablePartToOneReference.tablePartIDPropertyName,
							Comments = "Table part.",
							GetClassDescriptor = () => TablePartType.StaticClassDescriptor
						},
						new DictionaryReferenceDescriptor()
						{
							ID = 0,
							Name = "Property",
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Property"),
							Type = "TablePartProperty",
							ThisKey = Metadata.TablePartToOneReference.propertyIDPropertyName,
							Comments = "Property.",
							GetClassDescriptor = () => TablePartProperty.StaticClassDescriptor
						},
						new DictionaryReferenceDescriptor()
						{
							ID = 0,
							Name = "RefDictionary",
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_RefDictionary"),
							Type = "Dictionary",
							ThisKey = Metadata.TablePartToOneReference.refDictionaryIDPropertyName,
							Comments = "Referenced dictionary.",
							GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor
						}
					},
					Lists = new List<DictionaryListDescriptor>{
						new Ultima.ClassDescriptors.DictionaryListDescriptor
						{
							// OtherKey "RefObjectID" matches the Association attribute on
							// CaptionTranslations; the name must also match the key handled by
							// GetDictionaryTable and SetDictionaryTable.
							Name = "CaptionTranslations",
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = "Caption translations.",
							GetClassDescriptor = () => Ultima.Metadata.MetadataTranslation.StaticClassDescriptor
						}
					},
					LookupProperties = new List<LookupPropertyDescriptor>{
						new LookupPropertyDescriptor
						{
							// Lookup properties are ID, Name and Caption, each with its own
							// "Lookup__" resource key.
							ID = 0,
							Name = Metadata.TablePartToOneReference.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = Metadata.TablePartToOneReference.namePropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Lookup__Name"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = Metadata.TablePartToOneReference.captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Lookup__Caption"),
							Comments = null
						}
					}
				};
			}
		}
				
		/// <summary>
		/// Exported as a "DescriptorLocator" function: it returns a descriptor for ID 185 and null
		/// for every other ID, so a caller can ask each locator in turn.
		/// </summary>
		[System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch(id)
			{
				// The descriptor built here repeats StaticClassDescriptor field for field; any
				// change to one must be made in the other.
				case 185:
					return new DictionaryDescriptor()
					{
						ID = 185,
						Name = "TablePartToOneReference",
						Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference"),
						ImplementedInterfaces = new List<string>{"IDictionaryRecord"},
						Type = typeof(Ultima.Metadata.TablePartToOneReference),
						TableName = "KERNEL.TBLPART_TOONEREFS",
						MapObjectName = "KERNEL.VTBLPART_TOONEREFS",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Table part references.",
						Guid = new System.Guid("{32069ECB-0907-51C6-69B2-EDB4AD19279F}"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = Metadata.TablePartToOneReference.namePropertyName,
						ParentProperty = string.Empty,
						FilterProperties = new List<string> {idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, tablePartIDPropertyName, propertyIDPropertyName, refDictionaryIDPropertyName},
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<DictionaryPropertyDescriptor>{
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.idPropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_ID"),
								Type = PropertyTypes.Int64,
								ColumnName = "ID",
								DefaultValue = "",
								Comments = "Identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.namePropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Name"),
								Type = PropertyTypes.String,
								ColumnName = "NAME",
								DefaultValue = "",
								Comments = "System name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.captionPropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Caption"),
								Type = PropertyTypes.String,
								ColumnName = "CAPTION",
								DefaultValue = "",
								Comments = "Localized name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = true
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.devCommentsPropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_DevComments"),
								Type = PropertyTypes.String,
								ColumnName = "DEV_COMMENT",
								DefaultValue = "",
								Comments = "Developers' comments.",
								StringSize = 0,
								IsRequired = false,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.tablePartIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_TablePartID"),
								Type = PropertyTypes.Int64,
								ColumnName = "TBLPART_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Table part identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.propertyIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_PropertyID"),
								Type = PropertyTypes.Int64,
								ColumnName = "PROP_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Table part property used by this to-one-reference.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.refDictionaryIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_RefDictionaryID"),
								Type = PropertyTypes.Int64,
								ColumnName = "REF_DICT_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Referenced dictionary ID.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							}
						},
						References = new List<DictionaryReferenceDescriptor>{
							new DictionaryReferenceDescriptor()
							{
								ID = 0,
								Name = "TablePart",
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_TablePart"),
								Type = "TablePartType",
								ThisKey = Metadata.TablePartToOneReference.tablePartIDPropertyName,
								Comments = "Table part.",
								GetClassDescriptor = () => TablePartType.StaticClassDescriptor
							},
							new DictionaryReferenceDescriptor()
							{
								ID = 0,
								Name = "Property",
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Property"),
								Type = "TablePartProperty",
								ThisKey = Metadata.TablePartToOneReference.propertyIDPropertyName,
								Comments = "Property.",
								GetClassDescriptor = () => TablePartProperty.StaticClassDescriptor
							},
							new DictionaryReferenceDescriptor()
							{
								ID = 0,
								Name = "RefDictionary",
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_RefDictionary"),
								Type = "Dictionary",
								ThisKey = Metadata.TablePartToOneReference.refDictionaryIDPropertyName,
								Comments = "Referenced dictionary.",
								GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor
							}
						},
						Lists = new List<DictionaryListDescriptor>{
							new Ultima.ClassDescriptors.DictionaryListDescriptor
							{
								Name = "CaptionTranslations",
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_CaptionTranslations"),
								Type = "MetadataTranslation",
								OtherKey = "RefObjectID",
								Comments = "Caption translations.",
								GetClassDescriptor = () => Ultima.Metadata.MetadataTranslation.StaticClassDescriptor
							}
						},
						LookupProperties = new List<LookupPropertyDescriptor>{
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.idPropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Lookup__ID"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.namePropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Lookup__Name"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = Metadata.TablePartToOneReference.captionPropertyName,
								Caption = ResourceHelper.GetString(typeof(TablePartToOneReference).Assembly, resourceBaseName, "TablePartToOneReference_Lookup__Caption"),
								Comments = null
							}
						}
					};
				default:
					// Null means this class does not own the requested descriptor ID.
					return null;
			}
		}
		
		/// <summary>
		/// Renders the record with ValueDisplayFormat "{Name}, {Caption}"; the placeholders name
		/// properties of this class.
		/// </summary>
		public override string ToString()
		{
			try
			{
				// FormatWith fills the placeholders from this record; a format that names a
				// missing property raises FormatException.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch(FormatException e)
			{
				// The exception is traced and turned into a message string, so ToString does not
				// throw for a bad display format.
				Trace.WriteLine(e.ToString());
				return $"{nameof(TablePartToOneReference)}.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}
		
		#region Associations
		/// <summary>
		/// Built on first access and reused afterwards; it forwards reads and writes to
		/// GetLinkTable and SetLinkTable.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables => linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
		private KeyValueStore<string, ILinkTable> linkTableStore;
		
		/// <summary>
		/// This record has no link tables, so every name is rejected.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			switch(linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		
		/// <summary>
		/// Every name is rejected here too, so reading any entry from LinkTables throws.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			switch(linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Created lazily like the link-table store; "CaptionTranslations" is the only list it can
		/// get or set.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists => dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
				
		/// <summary>
		/// Loading the list goes through this setter rather than replacing the table.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch(dictionaryTableName)
			{
				case "CaptionTranslations":
					// Copies into the existing table, so the ListChanged handler attached in the
					// constructor stays attached.
					CaptionTranslations.CopyFrom(dictionaryTableRecords);
					// Accepting right after the copy makes the loaded translations the baseline,
					// so IsChanged does not report them as edits.
					CaptionTranslations.AcceptChanges();
					return;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		/// <summary>
		/// Returns the live table, so edits made through the returned object affect this record and
		/// its IsChanged.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch(dictionaryTableName)
			{
				case "CaptionTranslations":
					return CaptionTranslations;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		#endregion
		
		/// <summary>
		/// Creates ClassDescriptor from the data in the table part to-one reference.
		/// </summary>
		public TablePartReferenceDescriptor CreateDescriptor()
		{	
			// The associations must be loaded, not just their IDs, before a descriptor can be
			// built; a missing RefDictionary or Property throws ArgumentNullException naming it.
			if(RefDictionary == null)
			{
				throw new ArgumentNullException("RefDictionary");
			}
			
			if(Property == null)
			{
				throw new ArgumentNullException("Property");
			}

			// Name and Caption are passed through TrimTrailing with the "ID" constant; Comments
			// falls back to Caption only when DevComments is null, so a DevComments of "" stays
			// "". GetClassDescriptor is bound to the loaded RefDictionary object's
			// CreateDescriptor method.
			return new TablePartReferenceDescriptor()
			{
				ID = ID,
				Name = this.Name.TrimTrailing(Metadata.TablePartToOneReference.idPropertyName, true),
				Caption = Caption.TrimTrailing(Metadata.TablePartToOneReference.idPropertyName, true),
				Comments = DevComments ?? Caption,
				ThisKey = Property.Name,
				Type = RefDictionary.Name,
				GetClassDescriptor = RefDictionary.CreateDescriptor,
			};
		}
	}
}
