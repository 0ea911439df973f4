/*
 * Holds one metadata record for a to-one reference between dictionaries: its own ID, name, caption
 * and developer comments, and the IDs of the owning dictionary, of the property that carries the
 * key and of the referenced dictionary. Each scalar lives in an EditableValue, and the typed
 * setters, the string indexer, the change tracking members and the edit members all work over the
 * same seven values. The CaptionTranslations table takes part in change tracking but not in
 * BeginEdit, CancelEdit or EndEdit, and edits to it surface as a PropertyChanged for
 * "CaptionTranslations". Custom ISerializable code writes each value under its own context index,
 * and the serialization constructor reads them back with the same indices. Two static builders
 * produce the class descriptor exported for discovery, and CreateDescriptor turns a record whose
 * RefDictionary and Property are loaded into a reference descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ClassDescriptors;
using Ultima.Toolbox;
namespace Ultima.Metadata
{
	/// <summary>
	/// The LINQ to SQL table mapping names the view, which is the same string the descriptor below
	/// stores as MapObjectName, while the descriptor's TableName holds a different object name.
	/// </summary>
	[Table(Name = "KERNEL.VDICT_TOONEREFS")]
	[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference")]
	[Serializable]
	public class DictionaryToOneReference : IDictionaryRecord, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryToOneReference>
	{
		/// <summary>
		/// Event argument objects are built once per type and shared by every instance, so a
		/// property set does not allocate a new args object for each notification.
		/// </summary>
		[NonSerialized]
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);

		[NonSerialized]
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

		[NonSerialized]
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);

		[NonSerialized]
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);

		[NonSerialized]
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);

		[NonSerialized]
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);

		[NonSerialized]
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);

		[NonSerialized]
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);

		[NonSerialized]
		private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(dictionaryIDPropertyName);

		[NonSerialized]
		private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(dictionaryIDPropertyName);

		[NonSerialized]
		private static PropertyChangingEventArgs propertyIDPropertyChangingArgs = new PropertyChangingEventArgs(propertyIDPropertyName);

		[NonSerialized]
		private static PropertyChangedEventArgs propertyIDPropertyChangedArgs = new PropertyChangedEventArgs(propertyIDPropertyName);

		[NonSerialized]
		private static PropertyChangingEventArgs refDictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(refDictionaryIDPropertyName);

		[NonSerialized]
		private static PropertyChangedEventArgs refDictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(refDictionaryIDPropertyName);

		/// <summary>
		/// A null property name in these args is the INotifyPropertyChanging/INotifyPropertyChanged
		/// convention for "all properties changed"; RejectChanges and AcceptChanges raise these
		/// instead of one event per field.
		/// </summary>
		[NonSerialized]
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);

		[NonSerialized]
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// These names are the single source for event args, the indexer switch, IsPropertyChanged
		/// and the descriptor property lists, so renaming a property means changing its constant to
		/// keep all of them in step.
		/// </summary>
		private const string idPropertyName = "ID";

		private const string namePropertyName = "Name";

		private const string captionPropertyName = "Caption";

		private const string devCommentsPropertyName = "DevComments";

		private const string dictionaryIDPropertyName = "DictionaryID";

		private const string propertyIDPropertyName = "PropertyID";

		private const string refDictionaryIDPropertyName = "RefDictionaryID";

		/// <summary>
		/// Format template passed to FormatWith in ToString and stored as the descriptor
		/// DisplayFormat, so with a Name of "Owner" the record displays as "Owner".
		/// </summary>
		public const string ValueDisplayFormat = "{Name}";

		/// <summary>
		/// Backing store for ID; the seven EditableValue fields hold every scalar, and the change
		/// and edit members below work over exactly these seven.
		/// </summary>
		private EditableValue<long> idValue;

		private EditableValue<string> nameValue;

		private EditableValue<string> captionValue;

		private EditableValue<string> devCommentsValue;

		private EditableValue<long> dictionaryIDValue;

		private EditableValue<long> propertyIDValue;

		private EditableValue<long> refDictionaryIDValue;

		/// <summary>
		/// Subscriber lists are excluded from serialization, so a deserialized instance starts with
		/// no listeners.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler propertyChanged;

		[NonSerialized]
		private PropertyChangingEventHandler propertyChanging;

		/// <summary>
		/// Both flags are written to and read from the serialized data under the keys "S" and "I";
		/// the class only stores them and exposes them through Saved and IEntity.Initialized.
		/// </summary>
		private bool saved;

		private bool initialized;

		/// <summary>
		/// Lazily created stores backing the IDictionaryRecord LinkTables and DictionaryLists
		/// properties; they are never serialized and are rebuilt on first access.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;

		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		/// <summary>
		/// Navigation objects for the three foreign keys; they are plain fields, not
		/// EditableValues, so they are not change tracked, raise no events and are not compared in
		/// Equals.
		/// </summary>
		private Dictionary dictionary;

		private DictionaryProperty property;

		private Dictionary refDictionary;

		/// <summary>
		/// Child rows holding translations of Caption; each constructor assigns it and hooks its
		/// ListChanged event.
		/// </summary>
		private DictionaryTable<MetadataTranslation> captionTranslations;

		/// <summary>
		/// Primary key column; the descriptor below maps it to a column that is also named "ID".
		/// </summary>
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_ID")]
		[Browsable(true)]
		public long ID
		{
			get
			{
				return idValue.Value;
			}

			set
			{
				// NotEqualsTo guards the notification, so assigning the current value raises
				// neither PropertyChanging nor PropertyChanged.
				if (idValue.NotEqualsTo(value))
				{
					// Listeners get PropertyChanging while the old value is still readable, the
					// store happens, and then PropertyChanged reports the new value.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Name")]
		[Browsable(true)]
		[Column(Name = "NAME", CanBeNull = false)]
		public string Name
		{
			get
			{
				return nameValue.Value;
			}

			set
			{
				if (nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Caption")]
		[Column(Name = "CAPTION", CanBeNull = false)]
		[Browsable(true)]
		public string Caption
		{
			get
			{
				return captionValue.Value;
			}

			set
			{
				if (captionValue.NotEqualsTo(value))
				{
					OnPropertyChanging(captionPropertyChangingArgs);
					captionValue.Value = value;
					OnPropertyChanged(captionPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// DEV_COMMENT is the only nullable column; CreateDescriptor falls back to Caption when
		/// this value is null.
		/// </summary>
		[Column(Name = "DEV_COMMENT", CanBeNull = true)]
		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_DevComments")]
		[Browsable(true)]
		public string DevComments
		{
			get
			{
				return devCommentsValue.Value;
			}

			set
			{
				if (devCommentsValue.NotEqualsTo(value))
				{
					OnPropertyChanging(devCommentsPropertyChangingArgs);
					devCommentsValue.Value = value;
					OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The three key IDs start at -1 in the default constructor, matching the "-1" default
		/// values declared for them in the descriptor.
		/// </summary>
		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_DictionaryID")]
		[Column(Name = "DICT_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public long DictionaryID
		{
			get
			{
				return dictionaryIDValue.Value;
			}

			set
			{
				if (dictionaryIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(dictionaryIDPropertyChangingArgs);
					dictionaryIDValue.Value = value;
					OnPropertyChanged(dictionaryIDPropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_PropertyID")]
		[Column(Name = "PROP_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public long PropertyID
		{
			get
			{
				return propertyIDValue.Value;
			}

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

		[Column(Name = "REF_DICT_OBJ_ID", CanBeNull = false)]
		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_RefDictionaryID")]
		[Browsable(true)]
		public long RefDictionaryID
		{
			get
			{
				return refDictionaryIDValue.Value;
			}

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
		/// LINQ to SQL association that joins DictionaryID here to the ID of a Dictionary record.
		/// </summary>
		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Dictionary")]
		[Association(IsForeignKey = true, ThisKey = "DictionaryID",OtherKey="ID")]
		public Dictionary Dictionary
		{
		  get
		  {
		    return dictionary;
		  }

		  // Assigning the navigation object leaves DictionaryID untouched; the key and the object
		  // are kept in step by whatever sets them.
		  set
		  {
		      dictionary = value;
		  }
		}

		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Property")]
		[Association(IsForeignKey = true,ThisKey = "PropertyID",OtherKey="ID")]
		public DictionaryProperty Property
		{
		  get
		  {
		    return property;
		  }

		  set
		  {
		      property = value;
		  }
		}

		[LocalizedDisplayName(typeof (DictionaryToOneReference), "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_RefDictionary")]
		[Association(IsForeignKey = true, ThisKey = "RefDictionaryID",OtherKey="ID")]
		public Dictionary RefDictionary
		{
		  get
		  {
		    return refDictionary;
		  }

		  set
		  {
		      refDictionary = value;
		  }
		}

		/// <summary>
		/// Association from this record's ID to the RefObjectID of each translation row, so the
		/// list holds the translations whose RefObjectID equals ID.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations
		{
			get
			{
				return captionTranslations;
			}

			// The private setter lets only this class's constructors replace the table instance.
			private set
			{
				captionTranslations = value;
			}
		}

		/// <summary>
		/// Per-field flags read straight from each EditableValue; IsPropertyChanged maps a property
		/// name onto these same flags.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			get
			{
				return idValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged
		{
			get
			{
				return nameValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsCaptionChanged
		{
			get
			{
				return captionValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDevCommentsChanged
		{
			get
			{
				return devCommentsValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDictionaryIDChanged
		{
			get
			{
				return dictionaryIDValue.IsChanged;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPropertyIDChanged
		{
			get
			{
				return propertyIDValue.IsChanged;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRefDictionaryIDChanged
		{
			get
			{
				return refDictionaryIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Only the three key IDs are created here, with -1 as their starting value, while the
		/// other four EditableValue fields keep their default state.
		/// </summary>
		public DictionaryToOneReference()
		{
			dictionaryIDValue = new EditableValue<long>(-1L);
			propertyIDValue = new EditableValue<long>(-1L);
			refDictionaryIDValue = new EditableValue<long>(-1L);
			// Any change to the translation list is reported as a PropertyChanged for
			// "CaptionTranslations", so bindings watching the record also see list edits.
			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
		}

		/// <summary>
		/// Copy constructor, also used by Clone; a null source leaves the defaults set up by
		/// this().
		/// </summary>
		public DictionaryToOneReference(DictionaryToOneReference other) : this()
		{
			if(other == null)
			{
				return;
			}

			// Each EditableValue is built from the source's value through its own constructor, so
			// the copy carries whatever state that constructor copies across.
			idValue = new EditableValue<long>(other.idValue);
			nameValue = new EditableValue<string>(other.nameValue);
			captionValue = new EditableValue<string>(other.captionValue);
			devCommentsValue = new EditableValue<string>(other.devCommentsValue);
			dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);
			propertyIDValue = new EditableValue<long>(other.propertyIDValue);
			refDictionaryIDValue = new EditableValue<long>(other.refDictionaryIDValue);

			// A fresh table replaces the one made in this(), and the handler below hooks the table
			// that is actually kept.
			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			// Each translation row is copied with new MetadataTranslation(x), so the clone holds
			// its own row objects; Dictionary, Property and RefDictionary are not copied and stay
			// null.
			CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
			CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
		}

		/// <summary>
		/// Serialization constructor; it does not chain to this(), so every field it needs is read
		/// from info here.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DictionaryToOneReference(SerializationInfo info, StreamingContext context)
		{
			// Keys and the context indices 0 to 6 must match GetObjectData exactly; reading with a
			// different index or order pulls another field's entries.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The extra context value tells each EditableValue which slot of the shared
			// SerializationInfo it owns, which lets seven values with the same inner layout sit
			// side by side.
			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			this.devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			this.dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
			this.propertyIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
			this.refDictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
			// The table is read as a whole object and then given a fresh ListChanged handler,
			// since the record's own propertyChanged field is not serialized and starts empty
			// here.
			this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
			this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

			// Navigation objects travel with the record, so a deserialized instance keeps its
			// loaded Dictionary, Property and RefDictionary.
			this.Dictionary = (Dictionary)info.GetValue("Dictionary", typeof(Dictionary));
			this.Property = (DictionaryProperty)info.GetValue("Property", typeof(DictionaryProperty));
			this.RefDictionary = (Dictionary)info.GetValue("RefDictionary", typeof(Dictionary));
		}

		/// <summary>
		/// Writes the fields in the same order and under the same keys and context indices that the
		/// serialization constructor reads.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
			this.dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			this.propertyIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			this.refDictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
			// Translations, navigation objects and the two flags are stored, but the link and list
			// stores are not, so they are rebuilt lazily after deserialization.
			info.AddValue("CaptionTranslations", this.CaptionTranslations);

			info.AddValue("Dictionary", this.Dictionary);
			info.AddValue("Property", this.Property);
			info.AddValue("RefDictionary", this.RefDictionary);
		}

		/// <summary>
		/// Clone goes through the copy constructor, so it shares its rules: row copies for
		/// translations and no navigation objects.
		/// </summary>
		object ICloneable.Clone()
		{
			return new DictionaryToOneReference(this);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Does nothing, and raises no events, when nothing is reported changed.
			if(IsChanged)
			{
				// One all-properties Changing and one Changed bracket the whole reset, so
				// listeners refresh once rather than once per field.
				OnPropertyChanging(DictionaryToOneReference.allPropertiesChangingArgs);

				this.idValue.RejectChanges();
				this.nameValue.RejectChanges();
				this.captionValue.RejectChanges();
				this.devCommentsValue.RejectChanges();
				this.dictionaryIDValue.RejectChanges();
				this.propertyIDValue.RejectChanges();
				this.refDictionaryIDValue.RejectChanges();
				// The translation table is reset together with the scalars, so a reject also
				// undoes list edits.
				this.CaptionTranslations.RejectChanges();

				OnPropertyChanged(DictionaryToOneReference.allPropertiesChangedArgs);
			}

		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges: the same guard, the same single pair of all-properties
			// events, and the translation table is accepted along with the seven values.
			if(IsChanged)
			{
				OnPropertyChanging(DictionaryToOneReference.allPropertiesChangingArgs);

				this.idValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				this.captionValue.AcceptChanges();
				this.devCommentsValue.AcceptChanges();
				this.dictionaryIDValue.AcceptChanges();
				this.propertyIDValue.AcceptChanges();
				this.refDictionaryIDValue.AcceptChanges();
				this.CaptionTranslations.AcceptChanges();

				OnPropertyChanged(DictionaryToOneReference.allPropertiesChangedArgs);
			}

		}

		/// <summary>
		/// True when any of the seven values or the translation table reports a change;
		/// RejectChanges and AcceptChanges use it as their guard.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				return this.idValue.IsChanged
				 || this.nameValue.IsChanged
				 || this.captionValue.IsChanged
				 || this.devCommentsValue.IsChanged
				 || this.dictionaryIDValue.IsChanged
				 || this.propertyIDValue.IsChanged
				 || this.refDictionaryIDValue.IsChanged
				 || this.CaptionTranslations.IsChanged;
			}
		}

		/// <summary>
		/// Edit members cover the seven scalars only; the translation table and the navigation
		/// objects are outside BeginEdit, CancelEdit and EndEdit, and these methods raise no
		/// events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			this.idValue.BeginEdit();
			this.nameValue.BeginEdit();
			this.captionValue.BeginEdit();
			this.devCommentsValue.BeginEdit();
			this.dictionaryIDValue.BeginEdit();
			this.propertyIDValue.BeginEdit();
			this.refDictionaryIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			this.idValue.CancelEdit();
			this.nameValue.CancelEdit();
			this.captionValue.CancelEdit();
			this.devCommentsValue.CancelEdit();
			this.dictionaryIDValue.CancelEdit();
			this.propertyIDValue.CancelEdit();
			this.refDictionaryIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			this.idValue.EndEdit();
			this.nameValue.EndEdit();
			this.captionValue.EndEdit();
			this.devCommentsValue.EndEdit();
		  	this.dictionaryIDValue.EndEdit();
			this.propertyIDValue.EndEdit();
			this.refDictionaryIDValue.EndEdit();
		}

		/// <summary>
		/// Custom accessors update the delegate field without a lock.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler priorHandler;
				PropertyChangedEventHandler newHandler;

				// Read the current list, build a combined list, and publish it only if the field
				// still holds what was read; if another thread changed it in between, the loop
				// retries with the newer list.
				do
				{
					priorHandler = propertyChanged;
					newHandler = (PropertyChangedEventHandler)Delegate.Combine(priorHandler, value);
				}
				while(Interlocked.CompareExchange(ref propertyChanged, newHandler, priorHandler) != priorHandler);
			}

			remove
			{
				PropertyChangedEventHandler priorHandler;
				PropertyChangedEventHandler newHandler;

				do
				{
					priorHandler = propertyChanged;
					newHandler = (PropertyChangedEventHandler)Delegate.Remove(priorHandler, value);
				}
				while(Interlocked.CompareExchange(ref propertyChanged, newHandler, priorHandler) != priorHandler);
			}
		}

		/// <summary>
		/// Raised only when at least one handler is attached; with no subscribers, setters just
		/// store the value.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if(propertyChanged != null)
			{
				propertyChanged(this, args);
			}
		}

		/// <summary>
		/// Same compare-exchange pattern as PropertyChanged, applied to the changing event.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler priorHandler;
				PropertyChangingEventHandler newHandler;

				do
				{
					priorHandler = propertyChanging;
					newHandler = (PropertyChangingEventHandler)Delegate.Combine(priorHandler, value);
				}
				while(Interlocked.CompareExchange(ref propertyChanging, newHandler, priorHandler) != priorHandler);
			}

			remove
			{
				PropertyChangingEventHandler priorHandler;
				PropertyChangingEventHandler newHandler;

				do
				{
					priorHandler = propertyChanging;
					newHandler = (PropertyChangingEventHandler)Delegate.Remove(priorHandler, value);
				}
				while(Interlocked.CompareExchange(ref propertyChanging, newHandler, priorHandler) != priorHandler);
			}
		}

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if(propertyChanging != null)
			{
				propertyChanging(this, args);
			}
		}

		/// <summary>
		/// Plain flag with no change event and no effect on IsChanged.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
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

		/// <summary>
		/// Explicit implementation, reachable only through the IEntity interface; it is serialized
		/// under the key "I".
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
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
		/// Untyped access by property name; the getter boxes the value, and the setter goes through
		/// SetPropertyValue, which skips the change events.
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
		/// Unlike the indexer, this answers for the seven names in the switch; anything else,
		/// including "CaptionTranslations" or a name in other casing, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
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
				case dictionaryIDPropertyName:
					return IsDictionaryIDChanged;
				case propertyIDPropertyName:
					return IsPropertyIDChanged;
				case refDictionaryIDPropertyName:
					return IsRefDictionaryIDChanged;
			}

			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// Reads EditableValue.Value directly; an unknown name throws ArgumentOutOfRangeException,
		/// just as in IsPropertyChanged.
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
				case dictionaryIDPropertyName:
					return dictionaryIDValue.Value;
				case propertyIDPropertyName:
					return propertyIDValue.Value;
				case refDictionaryIDPropertyName:
					return refDictionaryIDValue.Value;
			}

			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// Writes directly to each EditableValue, so unlike the public setters it raises neither
		/// PropertyChanging nor PropertyChanged and performs no equality check first.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName)
			{
				case idPropertyName:
					// The unboxing cast needs a boxed long: this["ID"] = 5 boxes an int and throws
					// InvalidCastException, while 5L works; a null value throws for the long
					// fields and is stored as null for the string fields.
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
				case dictionaryIDPropertyName:
					dictionaryIDValue.Value = (long)value;
					break;
				case propertyIDPropertyName:
					propertyIDValue.Value = (long)value;
					break;
				case refDictionaryIDPropertyName:
					refDictionaryIDValue.Value = (long)value;
					break;

				// Unknown names fail loudly rather than being ignored.
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}

		}

		/// <summary>
		/// Any object that is not a DictionaryToOneReference, and null, ends in the null check of
		/// the typed overload and returns false.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as DictionaryToOneReference);
		}

		/// <summary>
		/// Compares the seven EditableValues and the translation rows; navigation objects and the
		/// saved and initialized flags do not take part.
		/// </summary>
		public bool Equals(DictionaryToOneReference other)
		{
			if(other == null)
			{
				return false;
			}

			if(!other.idValue.Equals(this.idValue))
			{
				return false;
			}

			if(!other.nameValue.Equals(this.nameValue))
			{
				return false;
			}

			if(!other.captionValue.Equals(this.captionValue))
			{
				return false;
			}

			if(!other.devCommentsValue.Equals(this.devCommentsValue))
			{
				return false;
			}

			if(!other.dictionaryIDValue.Equals(this.dictionaryIDValue))
			{
				return false;
			}

			if(!other.propertyIDValue.Equals(this.propertyIDValue))
			{
				return false;
			}

			if(!other.refDictionaryIDValue.Equals(this.refDictionaryIDValue))
			{
				return false;
			}

			// Two records are unequal when only one of them has a translation table.
			if((other.CaptionTranslations == null) != (this.CaptionTranslations == null))
			{
				return false;
			}

			if(other.CaptionTranslations != null)
			{
				// A count mismatch returns before SequenceEqual walks the rows, which then
				// compares them in order with their own Equals, so the same rows in a different
				// order are unequal.
				if(other.CaptionTranslations.Count != this.CaptionTranslations.Count)
				{
					return false;
				}

				if(!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Combines the same seven values that Equals compares, leaving out the translations;
		/// records that are equal therefore hash the same, and records that differ only in
		/// translations share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			// XOR of the parts means that swapping equal hashes between two fields, such as the
			// same number in DictionaryID and RefDictionaryID, leaves the result unchanged.
			return 19088743 ^ idValue.GetHashCode() ^
				nameValue.GetHashCode() ^
				captionValue.GetHashCode() ^
				devCommentsValue.GetHashCode() ^
				dictionaryIDValue.GetHashCode() ^
				propertyIDValue.GetHashCode() ^
				refDictionaryIDValue.GetHashCode();
		}

		/// <summary>
		/// The instance descriptor is the static one, so each read builds a new descriptor object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Exported through MEF under the "AllDescriptors" contract, so the composition container
		/// can gather it along with other classes' descriptors.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Builds a new descriptor on every get; callers that compare descriptors by reference
			// will see different objects each time.
			get
			{
				DictionaryDescriptor descriptor;
				// The contents here must stay identical to the case in GetDescriptorByID, which
				// repeats every assignment.
				descriptor = new DictionaryDescriptor();
				descriptor.ID = 121;
				descriptor.Name = "DictionaryToOneReference";
				descriptor.Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference");
				descriptor.Type = typeof(DictionaryToOneReference);
				descriptor.ImplementedInterfaces = new List<string>
				{
					"IDictionaryRecord"
				};
				// TableName and MapObjectName differ; the class's own Table attribute uses the
				// MapObjectName value.
				descriptor.TableName = "KERNEL.DICT_TOONEREFS";
				descriptor.MapObjectName = "KERNEL.VDICT_TOONEREFS";
				descriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
				descriptor.Comments = "Dictionary to-one references.";
				// Fixed identity for this class; the same GUID appears in GetDescriptorByID.
				descriptor.Guid = new Guid("c321aad1-8169-2b41-1267-a9dff8260750");
				descriptor.DisplayFormat = ValueDisplayFormat;
				descriptor.IsCached = false;
				descriptor.IsSmall = false;
				descriptor.IsKernel = true;
				descriptor.TransparentTranslation = false;
				descriptor.NotificationEnabled = false;
				// Name is the default search field, and all seven scalars are listed as
				// filterable.
				descriptor.DefaultSearchProperty = namePropertyName;
				descriptor.ParentProperty = String.Empty;
				descriptor.FilterProperties = new List<string>
				{
					idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, dictionaryIDPropertyName, propertyIDPropertyName, refDictionaryIDPropertyName
				};
				descriptor.IconName = null;
				descriptor.LargeIconName = null;
				descriptor.Icon = null;
				descriptor.LargeIcon = null;

				// One entry per scalar column; the three key IDs declare "-1" as their default,
				// which matches the constructor, and only Caption is marked translatable.
				var properties = new List<DictionaryPropertyDescriptor>();
				properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_ID") ,Type = PropertyTypes.Integer, ColumnName = idPropertyName, DefaultValue = String.Empty, Comments = "Identity.", StringSize = 0, IsRequired = true, IsTranslatable = false });
				properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Name") ,Type = PropertyTypes.String, ColumnName = "NAME", DefaultValue = String.Empty, Comments = "System name.", StringSize = 0, IsRequired = true, IsTranslatable = false });
				properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Caption") ,Type = PropertyTypes.String, ColumnName = "CAPTION", DefaultValue = String.Empty, Comments = "Localized name.", StringSize = 0, IsRequired = true, IsTranslatable = true });
				properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = devCommentsPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_DevComments") ,Type = PropertyTypes.String, ColumnName = "DEV_COMMENT", DefaultValue = String.Empty, Comments = "Comments for developers.", StringSize = 0, IsRequired = false, IsTranslatable = false });
				// Property descriptors here carry ID 0; the class descriptor itself uses 121.
				properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = dictionaryIDPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_DictionaryID") ,Type = PropertyTypes.Integer, ColumnName = "DICT_OBJ_ID", DefaultValue = "-1", Comments = "Dictionary this to-one-reference belongs to.", StringSize = 0, IsRequired = true, IsTranslatable = false });
				properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = propertyIDPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_PropertyID") ,Type = PropertyTypes.Integer, ColumnName = "PROP_OBJ_ID", DefaultValue = "-1", Comments = "Dictionary property used by this to-one-reference.", StringSize = 0, IsRequired = true, IsTranslatable = false });
				properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = refDictionaryIDPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_RefDictionaryID") ,Type = PropertyTypes.Integer, ColumnName = "REF_DICT_OBJ_ID", DefaultValue = "-1", Comments = "Referenced dictionary ID.", StringSize = 0, IsRequired = true, IsTranslatable = false });
				descriptor.Properties = properties;

				// Each reference pairs a key property with the target class's descriptor, fetched
				// lazily through a delegate so that building this descriptor does not build the
				// others.
				var references = new List<DictionaryReferenceDescriptor>();
				references.Add(new DictionaryReferenceDescriptor() { ID = 0, Name = "Dictionary", Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Dictionary") ,Type = "Dictionary", ThisKey = dictionaryIDPropertyName, Comments = "Dictionary.", GetClassDescriptor = () => Dictionary.StaticClassDescriptor });
				references.Add(new DictionaryReferenceDescriptor() { ID = 0, Name = "Property", Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Property") ,Type = "DictionaryProperty", ThisKey = propertyIDPropertyName, Comments = "Property.", GetClassDescriptor = () => DictionaryProperty.StaticClassDescriptor });
				references.Add(new DictionaryReferenceDescriptor() { ID = 0, Name = "RefDictionary", Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_RefDictionary") ,Type = "Dictionary", ThisKey = refDictionaryIDPropertyName, Comments = "Referenced dictionary.", GetClassDescriptor = () => Dictionary.StaticClassDescriptor });
				descriptor.References = references;

				// Describes the CaptionTranslations child list, joined on RefObjectID, matching
				// the Association attribute on the property.
				var lists = new List<DictionaryListDescriptor>();
				lists.Add(new DictionaryListDescriptor() { Name = "CaptionTranslations", Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_CaptionTranslations") ,Type = "MetadataTranslation", OtherKey = "RefObjectID", Comments = "Caption translations.", GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor });
				descriptor.Lists = lists;

				// ID, Name and Caption form the lookup columns.
				var lookupProperties = new List<LookupPropertyDescriptor>();
				lookupProperties.Add(new LookupPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Lookup__ID"), Comments = null });
				lookupProperties.Add(new LookupPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Lookup__Name"), Comments = null });
				lookupProperties.Add(new LookupPropertyDescriptor() { ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Lookup__Caption"), Comments = null });
				descriptor.LookupProperties = lookupProperties;


				return descriptor;
			}
		}

		/// <summary>
		/// Exported through MEF under the "DescriptorLocator" contract; it answers only for ID 121
		/// and returns null for every other ID, so a locator can try it alongside other classes.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// A separate copy of the StaticClassDescriptor body; any edit there must be repeated
			// here or the two descriptors will differ.
			switch(id)
			{
				case 121:
					{
						DictionaryDescriptor descriptor;
						descriptor = new DictionaryDescriptor();
						descriptor.ID = 121;
						descriptor.Name = "DictionaryToOneReference";
						descriptor.Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference");
						descriptor.Type = typeof(DictionaryToOneReference);
						descriptor.ImplementedInterfaces = new List<string>
						{
							"IDictionaryRecord"
						};
						descriptor.TableName = "KERNEL.DICT_TOONEREFS";
						descriptor.MapObjectName = "KERNEL.VDICT_TOONEREFS";
						descriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
						descriptor.Comments = "Dictionary to-one references.";
						descriptor.Guid = new Guid("c321aad1-8169-2b41-1267-a9dff8260750");
						descriptor.DisplayFormat = ValueDisplayFormat;
						descriptor.IsCached = false;
						descriptor.IsSmall = false;
						descriptor.IsKernel = true;
						descriptor.TransparentTranslation = false;
						descriptor.NotificationEnabled = false;
						descriptor.DefaultSearchProperty = namePropertyName;
						descriptor.ParentProperty = String.Empty;
						descriptor.FilterProperties = new List<string>
						{
							idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, dictionaryIDPropertyName, propertyIDPropertyName, refDictionaryIDPropertyName
						};
						descriptor.IconName = null;
						descriptor.LargeIconName = null;
						descriptor.Icon = null;
						descriptor.LargeIcon = null;

						var properties = new List<DictionaryPropertyDescriptor>();
						properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_ID") ,Type = PropertyTypes.Integer, ColumnName = idPropertyName, DefaultValue = String.Empty, Comments = "Identity.", StringSize = 0, IsRequired = true, IsTranslatable = false });
						properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Name") ,Type = PropertyTypes.String, ColumnName = "NAME", DefaultValue = String.Empty, Comments = "System name.", StringSize = 0, IsRequired = true, IsTranslatable = false });
						properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Caption") ,Type = PropertyTypes.String, ColumnName = "CAPTION", DefaultValue = String.Empty, Comments = "Localized name.", StringSize = 0, IsRequired = true, IsTranslatable = true });
						properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = devCommentsPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_DevComments") ,Type = PropertyTypes.String, ColumnName = "DEV_COMMENT", DefaultValue = String.Empty, Comments = "Comments for developers.", StringSize = 0, IsRequired = false, IsTranslatable = false });
						properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = dictionaryIDPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_DictionaryID") ,Type = PropertyTypes.Integer, ColumnName = "DICT_OBJ_ID", DefaultValue = "-1", Comments = "Dictionary this to-one-reference belongs to.", StringSize = 0, IsRequired = true, IsTranslatable = false });
						properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = propertyIDPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_PropertyID") ,Type = PropertyTypes.Integer, ColumnName = "PROP_OBJ_ID", DefaultValue = "-1", Comments = "Dictionary property used by this to-one-reference.", StringSize = 0, IsRequired = true, IsTranslatable = false });
						properties.Add(new DictionaryPropertyDescriptor() { ID = 0, Name = refDictionaryIDPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_RefDictionaryID") ,Type = PropertyTypes.Integer, ColumnName = "REF_DICT_OBJ_ID", DefaultValue = "-1", Comments = "Referenced dictionary ID.", StringSize = 0, IsRequired = true, IsTranslatable = false });
						descriptor.Properties = properties;

						var references = new List<DictionaryReferenceDescriptor>();
						references.Add(new DictionaryReferenceDescriptor() { ID = 0, Name = "Dictionary", Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Dictionary") ,Type = "Dictionary", ThisKey = dictionaryIDPropertyName, Comments = "Dictionary.", GetClassDescriptor = () => Dictionary.StaticClassDescriptor });
						references.Add(new DictionaryReferenceDescriptor() { ID = 0, Name = "Property", Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Property") ,Type = "DictionaryProperty", ThisKey = propertyIDPropertyName, Comments = "Property.", GetClassDescriptor = () => DictionaryProperty.StaticClassDescriptor });
						references.Add(new DictionaryReferenceDescriptor() { ID = 0, Name = "RefDictionary", Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_RefDictionary") ,Type = "Dictionary", ThisKey = refDictionaryIDPropertyName, Comments = "Referenced dictionary.", GetClassDescriptor = () => Dictionary.StaticClassDescriptor });
						descriptor.References = references;

						var lists = new List<DictionaryListDescriptor>();
						lists.Add(new DictionaryListDescriptor() { Name = "CaptionTranslations", Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_CaptionTranslations") ,Type = "MetadataTranslation", OtherKey = "RefObjectID", Comments = "Caption translations.", GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor });
						descriptor.Lists = lists;

						var lookupProperties = new List<LookupPropertyDescriptor>();
						lookupProperties.Add(new LookupPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Lookup__ID"), Comments = null });
						lookupProperties.Add(new LookupPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Lookup__Name"), Comments = null });
						lookupProperties.Add(new LookupPropertyDescriptor() { ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof (DictionaryToOneReference).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryToOneReference_Lookup__Caption"), Comments = null });
						descriptor.LookupProperties = lookupProperties;


						return descriptor;
					}

			}

			// Null tells the caller that this class does not own the requested ID.
			return null;
		}

		/// <summary>
		/// Formats ValueDisplayFormat against this record.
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
				// A FormatException is traced and turned into a readable message, so ToString does
				// not throw for that case, for example during debugging or data binding.
				return "DictionaryToOneReference.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		#region IDictionaryRecord Members

		/// <summary>
		/// Created on first access with the get and set methods below as delegates.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// With no link tables defined, every name given to this store ends in
				// ArgumentOutOfRangeException, on both get and set.
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		/// <summary>
		/// No link tables exist for this record, so every name is out of range.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// Created lazily with GetDictionaryTable and SetDictionaryTable as its delegates.
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		/// <summary>
		/// Only "CaptionTranslations" is accepted; its rows are copied into the existing table, so
		/// the ListChanged handler stays attached.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				case "CaptionTranslations":
					this.CaptionTranslations.CopyFrom(dictionaryTableRecords);
					// AcceptChanges runs on the table right after the copy, so rows loaded this
					// way are not reported through IsChanged.
					this.CaptionTranslations.AcceptChanges();
					return;
			}

			// Any other list name throws, as in GetDictionaryTable.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				case "CaptionTranslations":
					return this.CaptionTranslations;
			}

			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		#endregion

		/// <summary>
		/// Builds a reference descriptor from this record; RefDictionary and Property must be
		/// loaded first or it throws ArgumentNullException naming the missing one.
		/// </summary>
		public DictionaryReferenceDescriptor CreateDescriptor()
		{
			if (RefDictionary == null)
			{
				throw new ArgumentNullException("RefDictionary");
			}

			if (Property == null)
			{
				throw new ArgumentNullException("Property");
			}

			var descriptor = new DictionaryReferenceDescriptor();
			descriptor.ID = ID;
			// Name and Caption go through TrimTrailing with the "ID" constant and true, so if
			// TrimTrailing removes that suffix, a Name of "OwnerID" gives a reference named
			// "Owner".
			descriptor.Name = Name.TrimTrailing(idPropertyName, true);
			descriptor.Caption = Caption.TrimTrailing(idPropertyName, true);
			// Only a null DevComments falls back to Caption; an empty string is kept as it is.
			descriptor.Comments = DevComments ?? Caption;
			descriptor.ThisKey = Property.Name;
			descriptor.Type = RefDictionary.Name;
			// The method group is bound to this RefDictionary instance, so the target descriptor
			// is only built when GetClassDescriptor is invoked, and it comes from that loaded
			// object.
			descriptor.GetClassDescriptor = RefDictionary.CreateDescriptor;
			return descriptor;
		}
	}
}
