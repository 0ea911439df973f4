/*
 * Holds one dictionary-list metadata row as an editable, change-tracked entity. Seven scalar
 * columns are each kept in an EditableValue, and two child tables, Tags and CaptionTranslations,
 * are tied to the row by its ID. Each typed setter compares the new value first and, only when it
 * differs, raises PropertyChanging, stores the value, then raises PropertyChanged; edits inside
 * either child table are forwarded as PropertyChanged under that table's name. The same seven
 * fields appear, in the same order, in the copy constructor, serialization, equality, change
 * tracking and the string-keyed switches, so adding a column means extending each of them.
 * CreateDescriptor turns a loaded row whose RefDictionary and RefProperty are set into a list
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.ComponentModel.Composition;
using Ultima.Binary;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Exceptions;
using Ultima.Localization;
using Ultima.Toolbox;

namespace Ultima.Metadata
{
	/// <summary>
	/// The LINQ Table mapping names the same object as MapObjectName in StaticClassDescriptor, not
	/// its TableName, so queries go through that mapped object while the descriptor still reports
	/// the base table separately.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.VDICT_LISTS")]
	[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList")]
	public class DictionaryList
		: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryList>
	{
		/// <summary>
		/// Display format of the record.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}";

		#region ID

		/// <summary>
		/// These name constants are reused as event-argument names, switch labels in the indexer
		/// and IsPropertyChanged, and descriptor entries, so renaming one changes every lookup
		/// keyed by it.
		/// </summary>
		private const string idPropertyName = "ID";

		/// <summary>
		/// Row identifier.
		/// </summary>
		/// <returns></returns>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_ID")]
		[Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
		public Int64 ID
		{
			get { return idValue.Value; }
			set
			{
				// NotEqualsTo gates the whole setter, so assigning the current value raises
				// neither PropertyChanging nor PropertyChanged. The changing event always fires
				// before the store and the changed event after it, so a handler on
				// PropertyChanging still sees the old value.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Holds the ID value for the get, set, change-tracking, serialization and equality paths;
		/// unlike refDictionaryIDValue, it has no initializer here.
		/// </summary>
		private EditableValue<Int64> idValue;
		/// <summary>
		/// Static, so one args instance is shared by every DictionaryList and reused on each ID
		/// change instead of being allocated per call.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

		#endregion

		#region Name

		private const string namePropertyName = "Name";

		/// <summary>
		/// List name.
		/// </summary>
		/// <returns></returns>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_Name")]
		[Column(Name = "NAME", CanBeNull = false)]
		public String Name
		{
			get { return nameValue.Value; }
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

		private EditableValue<String> nameValue;
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);

		#endregion

		#region Caption

		private const string captionPropertyName = "Caption";

		/// <summary>
		/// Language-dependant text.
		/// </summary>
		/// <returns></returns>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_Caption")]
		[Column(Name = "CAPTION", CanBeNull = false)]
		public String Caption
		{
			get { return captionValue.Value; }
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

		private EditableValue<String> captionValue;
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);

		#endregion

		#region DevComments

		private const string devCommentsPropertyName = "DevComments";

		/// <summary>
		/// Comments for developers.
		/// <strong>
		/// <font color="darkred">NOT LOCALIZED. Don't use this.
		/// </font>
		/// </strong>
		/// </summary>
		/// <returns></returns>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_DevComments")]
		[Column(Name = "DEV_COMMENT", CanBeNull = true)]
		public String DevComments
		{
			get { return devCommentsValue.Value; }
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

		private EditableValue<String> devCommentsValue;
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);

		#endregion

		#region DictionaryID

		private const string dictionaryIDPropertyName = "DictionaryID";

		/// <summary>
		/// Dictionary.
		/// </summary>
		/// <returns></returns>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_DictionaryID")]
		[Column(Name = "DICT_OBJ_ID", CanBeNull = false)]
		public Int64 DictionaryID
		{
			get { return dictionaryIDValue.Value; }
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

		private EditableValue<Int64> dictionaryIDValue;
		private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(dictionaryIDPropertyName);
		private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(dictionaryIDPropertyName);

		#endregion

		#region RefDictionaryID

		private const string refDictionaryIDPropertyName = "RefDictionaryID";

		/// <summary>
		/// Referencing dictionary identity.
		/// </summary>
		/// <returns></returns>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_RefDictionaryID")]
		[Column(Name = "REF_DICT_OBJ_ID", CanBeNull = false)]
		public Int64 RefDictionaryID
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
		/// Starts at -1, which matches the DefaultValue "-1" that StaticClassDescriptor declares
		/// for RefDictionaryID. The copy and deserialization constructors replace this instance.
		/// </summary>
		private EditableValue<Int64> refDictionaryIDValue = new EditableValue<Int64>(-1);
		private static PropertyChangingEventArgs refDictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(refDictionaryIDPropertyName);
		private static PropertyChangedEventArgs refDictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(refDictionaryIDPropertyName);

		#endregion

		#region RefPropertyID

		private const string refPropertyIDPropertyName = "RefPropertyID";

		/// <summary>
		/// Referencing property identity.
		/// </summary>
		/// <returns></returns>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_RefPropertyID")]
		[Column(Name = "PROP_OBJ_ID", CanBeNull = false)]
		public Int64 RefPropertyID
		{
			get { return refPropertyIDValue.Value; }
			set
			{
				if (refPropertyIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(refPropertyIDPropertyChangingArgs);
					refPropertyIDValue.Value = value;
					OnPropertyChanged(refPropertyIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Starts at -1, matching the DefaultValue "-1" that StaticClassDescriptor lists for
		/// RefPropertyID.
		/// </summary>
		private EditableValue<Int64> refPropertyIDValue = new EditableValue<Int64>(-1);
		private static PropertyChangingEventArgs refPropertyIDPropertyChangingArgs = new PropertyChangingEventArgs(refPropertyIDPropertyName);
		private static PropertyChangedEventArgs refPropertyIDPropertyChangedArgs = new PropertyChangedEventArgs(refPropertyIDPropertyName);

		#endregion

		#region Constructors (3)

		/// <summary>
		/// Creates both child tables empty and subscribes to their ListChanged events, so any
		/// change in either table reaches PropertyChanged listeners on this object.
		/// </summary>
		public DictionaryList()
		{
			Tags = new DictionaryTable<MetadataTag>();
			// Allocates a new args object per list change, unlike the scalar properties, which
			// reuse their static args.
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(tagsPropertyName));

			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(captionTranslationsPropertyName));

		}

		/// <summary>
		/// Chains to the default constructor and then overwrites its work with copies of other's
		/// state. When other is null, the result is just a default-constructed object.
		/// RefDictionary, RefProperty, saved and initialized are not copied, so the copy starts
		/// with both references null and both flags false.
		/// </summary>
		public DictionaryList(DictionaryList other) :this()
		{
			if (other != null)
			{
				// Each field gets a new EditableValue built from other's instance rather than
				// sharing it, so edits to the copy do not pass through to other's value holders.
				idValue = new EditableValue<Int64>(other.idValue);
				nameValue = new EditableValue<String>(other.nameValue);
				captionValue = new EditableValue<String>(other.captionValue);
				devCommentsValue = new EditableValue<String>(other.devCommentsValue);
				dictionaryIDValue = new EditableValue<Int64>(other.dictionaryIDValue);
				refDictionaryIDValue = new EditableValue<Int64>(other.refDictionaryIDValue);
				refPropertyIDValue = new EditableValue<Int64>(other.refPropertyIDValue);
				// Replaces the table made by this(), which is dropped along with its handler. Each
				// tag is copied through MetadataTag's copy constructor, and the handler is
				// attached after CopyFrom, so filling the new table raises no PropertyChanged on
				// this object.
				Tags = new DictionaryTable<MetadataTag>();
				Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(tagsPropertyName));

				CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
				CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(captionTranslationsPropertyName));

			}
		}

		/// <summary>
		/// Used by runtime serialization. It does not chain to this(), so it must rebuild every
		/// field and reattach both ListChanged handlers itself; it reads back exactly what
		/// GetObjectData writes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DictionaryList(SerializationInfo info, StreamingContext context)
		{
			// "S" and "I" are the keys GetObjectData uses for saved and initialized; both sides
			// must keep the same keys.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// The second StreamingContext argument is a per-field slot number, 0 to 6, which lets
			// each EditableValue keep its entries apart within the shared SerializationInfo. Each
			// number must match the one passed for the same field in GetObjectData; swapping two
			// would load one column's data into another.
			idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 1));
			captionValue = new EditableValue<String>(info, new StreamingContext(context.State, 2));
			devCommentsValue = new EditableValue<String>(info, new StreamingContext(context.State, 3));
			dictionaryIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 4));
			refDictionaryIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 5));
			refPropertyIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 6));
			// The tables come back as whole objects, so their handlers are attached here after
			// deserialization rather than carried over in the stream.
			Tags = (DictionaryTable<MetadataTag>)info.GetValue(tagsPropertyName, typeof(DictionaryTable<MetadataTag>));
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(tagsPropertyName));
			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue(captionTranslationsPropertyName, typeof(DictionaryTable<MetadataTranslation>));
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(captionTranslationsPropertyName));
			// Unlike the clone path, serialization keeps both reference objects, stored under
			// their property names.
			RefDictionary = (Dictionary)info.GetValue(refDictionaryPropertyName, typeof(Dictionary));
			RefProperty = (DictionaryProperty)info.GetValue(refPropertyPropertyName, typeof(DictionaryProperty));
		}

		/// <summary>
		/// Writes the two entity flags, the seven EditableValues in slot order 0 to 6, both child
		/// tables and both references; the protected constructor reads them back in the same shape.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
			dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			refDictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			refPropertyIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
			info.AddValue(tagsPropertyName, Tags);
			info.AddValue(captionTranslationsPropertyName, CaptionTranslations);
			info.AddValue(refDictionaryPropertyName, RefDictionary);
			info.AddValue(refPropertyPropertyName, RefProperty);
		}

		/// <summary>
		/// Cloning goes through the copy constructor, so the clone has the same omissions: no
		/// RefDictionary, no RefProperty, and both entity flags false.
		/// </summary>
		object ICloneable.Clone()
		{
			return new DictionaryList(this);
		}

		#endregion

		#region References

		/// <summary>
		/// RefDictionary and RefProperty are plain auto-properties with no change events or
		/// tracking; the LINQ associations link them through RefDictionaryID and RefPropertyID to
		/// the target's ID.
		/// </summary>
		private const string refDictionaryPropertyName = "RefDictionary";

		/// <summary>
		/// Referencing dictionary.
		/// </summary>
		/// <value>The ref dictionary.</value>
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_RefDictionary")]
		[Association(IsForeignKey = true, ThisKey = "RefDictionaryID", OtherKey = "ID")]
		public Dictionary RefDictionary { get; set; }

		private const string refPropertyPropertyName = "RefProperty";

		/// <summary>
		/// Referencing property.
		/// </summary>
		/// <value>The ref property.</value>
		[Association(IsForeignKey = true, ThisKey = "RefPropertyID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(DictionaryList), "Ultima.Metadata.Classes.Resources", "DictionaryList_RefProperty")]
		public DictionaryProperty RefProperty { get; set; }

		#endregion

		#region DictionaryProperties

		#region Tags

		/// <summary>
		/// The association selects child rows whose RefObjectID equals this row's ID;
		/// CaptionTranslations uses the same key pair.
		/// </summary>
		private const string tagsPropertyName = "Tags";

		/// <summary>
		/// Metadata tags.
		/// </summary>
		/// <value>The tags collection.</value>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags {get; private set; }

		#endregion

		#region CaptionTranslations

		private const string captionTranslationsPropertyName = "CaptionTranslations";

		/// <summary>
		/// Caption translations.
		/// </summary>
		/// <value>The translations collection.</value>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

        #endregion

		#endregion

		#region Change-tracking

		/// <summary>
		/// Whether value of ID was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsIDChanged { get { return idValue.IsChanged; } }

		/// <summary>
		/// Whether value of Name was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsNameChanged { get { return nameValue.IsChanged; } }

		/// <summary>
		/// Whether value of Caption was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsCaptionChanged { get { return captionValue.IsChanged; } }

		/// <summary>
		/// Whether value of DevComments was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsDevCommentsChanged { get { return devCommentsValue.IsChanged; } }

		/// <summary>
		/// Whether value of DictionaryID was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsDictionaryIDChanged { get { return dictionaryIDValue.IsChanged; } }

		/// <summary>
		/// Whether value of RefDictionaryID was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsRefDictionaryIDChanged { get { return refDictionaryIDValue.IsChanged; } }

		/// <summary>
		/// Whether value of RefPropertyID was changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsRefPropertyIDChanged { get { return refPropertyIDValue.IsChanged; } }

		/// <summary>
		/// Does nothing when IsChanged is false. Otherwise it rolls back all seven values and both
		/// tables between one PropertyChanging and one PropertyChanged, instead of raising an event
		/// per property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				// A null property name in these shared args follows the INotifyPropertyChanged
				// convention for "all properties changed", so bound listeners refresh everything
				// at once.
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				devCommentsValue.RejectChanges();
				dictionaryIDValue.RejectChanges();
				refDictionaryIDValue.RejectChanges();
				refPropertyIDValue.RejectChanges();
				Tags.RejectChanges();
				CaptionTranslations.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Mirrors RejectChanges in shape and order but keeps the current values; it is skipped
		/// when nothing is changed, so it raises no events in that case.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				dictionaryIDValue.AcceptChanges();
				refDictionaryIDValue.AcceptChanges();
				refPropertyIDValue.AcceptChanges();
				Tags.AcceptChanges();
				CaptionTranslations.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Indicates whether the property values of this class have changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean IsChanged
		{
			get
			{
				// True when any of the seven values or either child table reports a change, so an
				// edit that only adds a tag still makes the whole record count as changed.
				return
					   idValue.IsChanged
					|| nameValue.IsChanged
					|| captionValue.IsChanged
					|| devCommentsValue.IsChanged
					|| dictionaryIDValue.IsChanged
					|| refDictionaryIDValue.IsChanged
					|| refPropertyIDValue.IsChanged
					|| Tags.IsChanged
					|| CaptionTranslations.IsChanged
					;
			}
		}

		/// <summary>
		/// Only the seven scalar values enter edit mode here; Tags and CaptionTranslations are not
		/// touched by BeginEdit, CancelEdit or EndEdit, and none of the three raises property
		/// events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			devCommentsValue.BeginEdit();
			dictionaryIDValue.BeginEdit();
			refDictionaryIDValue.BeginEdit();
			refPropertyIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			devCommentsValue.CancelEdit();
			dictionaryIDValue.CancelEdit();
			refDictionaryIDValue.CancelEdit();
			refPropertyIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			devCommentsValue.EndEdit();
			dictionaryIDValue.EndEdit();
			refDictionaryIDValue.EndEdit();
			refPropertyIDValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when one of properties has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Copies nothing and checks the delegate for null, so with no subscribers a property
		/// change only updates the stored value.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}

		/// <summary>
		/// Occurs when one of properties is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}

		/// <summary>
		/// Shared by RejectChanges and AcceptChanges; their null name marks a change to every
		/// property.
		/// </summary>
		static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#endregion

		#region IEntity Members

		/// <summary>
		/// saved backs the public Saved property and initialized backs the explicit
		/// IEntity.Initialized; both are written to the stream as "S" and "I" but are reset by
		/// copying.
		/// </summary>
		private bool saved;
		private bool initialized;

		/// <summary>
		/// Whether this entity was already saved into the database.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean Saved
		{
			get { return saved; }
			set { saved = value; }
		}

		/// <summary>
		/// Whether all references of the entity were initialized. 
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Boolean IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}

		#endregion

		#region IBusinessObject Members

		/// <summary>
		/// String property indexer.
		/// </summary>
		public Object this[String propertyName]
		{
			// The getter and setter both go through a switch over the seven scalar names; Tags,
			// CaptionTranslations and the reference properties are not reachable here and throw
			// ArgumentOutOfRangeException.
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}


		/// <summary>
		/// Determines whether value of a property has changed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>
		/// 	<c>true</c> if value of the specified property has changed; otherwise, <c>false</c>.
		/// </returns>
		public Boolean IsPropertyChanged(String propertyName)
		{
			// Covers the same seven names as the indexer; any other name, including the
			// child-table names, throws rather than returning false.
			switch (propertyName)
		    {
                case idPropertyName: return IsIDChanged;
                case namePropertyName: return IsNameChanged;
                case captionPropertyName: return IsCaptionChanged;
                case devCommentsPropertyName: return IsDevCommentsChanged;
                case dictionaryIDPropertyName: return IsDictionaryIDChanged;
                case refDictionaryIDPropertyName: return IsRefDictionaryIDChanged;
                case refPropertyIDPropertyName: return IsRefPropertyIDChanged;
				default: throw new ArgumentOutOfRangeException(nameof(propertyName));
            }
		}

		#endregion

		#region object Members

		/// <summary>
		/// Returns the boxed value straight from the EditableValue, the same value the typed getter
		/// reads.
		/// </summary>
		object GetPropertyValue(String propertyName)
		{
			switch (propertyName)
		    {
                case idPropertyName: return idValue.Value;
                case namePropertyName: return nameValue.Value;
                case captionPropertyName: return captionValue.Value;
                case devCommentsPropertyName: return devCommentsValue.Value;
                case dictionaryIDPropertyName: return dictionaryIDValue.Value;
                case refDictionaryIDPropertyName: return refDictionaryIDValue.Value;
                case refPropertyIDPropertyName: return refPropertyIDValue.Value;
                default: throw new ArgumentOutOfRangeException(nameof(propertyName));
            }
		}

		/// <summary>
		/// Writes to the EditableValue directly, without the NotEqualsTo check or the
		/// PropertyChanging/PropertyChanged pair used by the typed setters.
		/// </summary>
		void SetPropertyValue(String propertyName, Object value)
		{
			switch (propertyName)
		    {
                // The cast unboxes the object, so a value of another type such as an Int32 throws
                // InvalidCastException, and a null for an Int64 property throws
                // NullReferenceException.
                case idPropertyName: idValue.Value = ((Int64)value); break;
                case namePropertyName: nameValue.Value = ((String)value); break;
                case captionPropertyName: captionValue.Value = ((String)value); break;
                case devCommentsPropertyName: devCommentsValue.Value = ((String)value); break;
                case dictionaryIDPropertyName: dictionaryIDValue.Value = ((Int64)value); break;
                case refDictionaryIDPropertyName: refDictionaryIDValue.Value = ((Int64)value); break;
                case refPropertyIDPropertyName: refPropertyIDValue.Value = ((Int64)value); break;
                default: throw new ArgumentOutOfRangeException(nameof(propertyName));
            }
		}

		#endregion
		
		#region IEquatable<DictionaryList> Members

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="other">The object to compare with the current object.</param>
		/// <returns>
		/// true if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		public override Boolean Equals(Object other)
		{
			// The as cast yields null for any non-DictionaryList argument, so the typed overload
			// returns false for it.
			return Equals(other as DictionaryList);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="other">The object to compare with the current object.</param>
		/// <returns>
		/// true if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		public Boolean Equals(DictionaryList other)
		{
			// Compares the seven values first and then both tables; it stops at the first
			// difference.
			if (other == null)
				return false;
			if (!other.idValue.Equals(this.idValue))
				return false;
			if (!other.nameValue.Equals(this.nameValue))
				return false;
			if (!other.captionValue.Equals(this.captionValue))
				return false;
			if (!other.devCommentsValue.Equals(this.devCommentsValue))
				return false;
			if (!other.dictionaryIDValue.Equals(this.dictionaryIDValue))
				return false;
			if (!other.refDictionaryIDValue.Equals(this.refDictionaryIDValue))
				return false;
			if (!other.refPropertyIDValue.Equals(this.refPropertyIDValue))
				return false;
			// One side having a table and the other not counts as unequal; two missing tables
			// count as equal.
			if ((other.Tags == null) != (Tags == null))
				return false;
			if (other.Tags != null)
			{
				// The count check is a cheap early exit before the element-by-element comparison.
				if (other.Tags.Count != Tags.Count)
					return false;
				// SequenceEqual is order-sensitive and uses the element type's default equality,
				// so the same tags in a different order make the records unequal.
				if (!other.Tags.SequenceEqual(Tags))
					return false;
			}
			if ((other.CaptionTranslations == null) != (CaptionTranslations == null))
				return false;
			if (other.CaptionTranslations != null)
			{
				if (other.CaptionTranslations.Count != CaptionTranslations.Count)
					return false;
				if (!other.CaptionTranslations.SequenceEqual(CaptionTranslations))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current Object.
		/// </returns>
		public override int GetHashCode()
		{
			// XORs only the seven scalar values into a fixed seed; leaving out the child tables
			// still keeps records that Equals calls equal hashing alike. The hash changes whenever
			// one of those values is set.
			return	19088743
			^	idValue.GetHashCode()
			^	nameValue.GetHashCode()
			^	captionValue.GetHashCode()
			^	devCommentsValue.GetHashCode()
			^	dictionaryIDValue.GetHashCode()
			^	refDictionaryIDValue.GetHashCode()
			^	refPropertyIDValue.GetHashCode();
		}

		#endregion

		#region Class descriptor

		/// <summary>
		/// Gets the class descriptor of the record.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get { return StaticClassDescriptor; }
		}

		/// <summary>
		/// Gets the class descriptor of the DictionaryList class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Builds a fresh descriptor, with fresh resource lookups, on every get; callers
			// holding two results get different instances. The MEF Export under "AllDescriptors"
			// exposes this property to composition.
			get
			{
				const string resources = "Ultima.Metadata.Classes.Resources";
				var assembly = typeof(DictionaryList).Assembly;

				// ID 118 must match the case in GetDescriptorByID, and DisplayFormat reuses
				// ValueDisplayFormat, so ToString and the descriptor show records the same way.
				// FilterProperties lists all seven scalar names, and DefaultSearchProperty is
				// Name.
				var result = new DictionaryDescriptor
				{
					ID = 118,
					Name = "DictionaryList",
					Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList"),
					Type = typeof(DictionaryList),
					ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
					TableName = "KERNEL.DICT_LISTS",
					MapObjectName = "KERNEL.VDICT_LISTS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Dictionary lists.",
					Guid = new Guid("6b2c916c-0f39-52d0-8b6a-f51d02f1936e"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = namePropertyName,
					ParentProperty = string.Empty,
					FilterProperties = new List<string>
					{
						idPropertyName,
						namePropertyName,
						captionPropertyName,
						devCommentsPropertyName,
						dictionaryIDPropertyName,
						refDictionaryIDPropertyName,
						refPropertyIDPropertyName
					},
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null
				};

				// One entry per scalar column, in the same order as the class fields. ColumnName
				// values repeat the Column attributes, and DefaultValue "-1" for the two reference
				// IDs matches their field initializers. Caption is the only entry with
				// IsTranslatable set, matching the CaptionTranslations table.
				result.Properties = new List<DictionaryPropertyDescriptor>
				{
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_ID"),
						Type = PropertyTypes.Int64,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_Name"),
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
						ID = 0,
						Name = captionPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_Caption"),
						Type = PropertyTypes.String,
						ColumnName = "CAPTION",
						DefaultValue = string.Empty,
						Comments = "Caption.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = true
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = devCommentsPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_DevComments"),
						Type = PropertyTypes.String,
						ColumnName = "DEV_COMMENT",
						DefaultValue = string.Empty,
						Comments = "Comments for developers.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = dictionaryIDPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_DictionaryID"),
						Type = PropertyTypes.Int64,
						ColumnName = "DICT_OBJ_ID",
						DefaultValue = string.Empty,
						Comments = "Dictionary.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = refDictionaryIDPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_RefDictionaryID"),
						Type = PropertyTypes.Int64,
						ColumnName = "REF_DICT_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Referencing dictionary identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = refPropertyIDPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_RefPropertyID"),
						Type = PropertyTypes.Int64,
						ColumnName = "PROP_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Referencing property identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}
				};

				// Describes RefDictionary and RefProperty. Each ThisKey names the local ID
				// property, and GetClassDescriptor is a lambda, so the target's descriptor is only
				// built when it is asked for.
				result.References = new List<DictionaryReferenceDescriptor>
				{
					new DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = refDictionaryPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_RefDictionary"),
						Type = "Dictionary",
						ThisKey = refDictionaryIDPropertyName,
						Comments = "Referencing dictionary.",
						GetClassDescriptor = () => Dictionary.StaticClassDescriptor
					},
					new DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = refPropertyPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_RefProperty"),
						Type = "DictionaryProperty",
						ThisKey = refPropertyIDPropertyName,
						Comments = "Referencing property.",
						GetClassDescriptor = () => DictionaryProperty.StaticClassDescriptor
					}
				};

				// Describes the two child tables, both keyed by the children's RefObjectID,
				// matching the Association attributes on Tags and CaptionTranslations.
				result.Lists = new List<DictionaryListDescriptor>
				{
					new DictionaryListDescriptor
					{
						Name = tagsPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_Tags"),
						Type = "MetadataTag",
						OtherKey = "RefObjectID",
						Comments = "Metadata tags.",
						GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
					},
					new DictionaryListDescriptor
					{
						Name = captionTranslationsPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_CaptionTranslations"),
						Type = "MetadataTranslation",
						OtherKey = "RefObjectID",
						Comments = "Caption translations.",
						GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
					}
				};

				// Only ID, Name and Caption are offered as lookup columns, each with its own
				// resource key that is separate from the property captions.
				result.LookupProperties = new List<LookupPropertyDescriptor>
				{
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_Lookup__Name"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = captionPropertyName,
						Caption = ResourceHelper.GetString(assembly, resources, "DictionaryList_Lookup__Caption"),
						Comments = null
					}
				};

				return result;
			}
		}

		/// <summary>
		/// Exported under "DescriptorLocator"; it answers only for 118, the ID set in
		/// StaticClassDescriptor, and returns null for any other ID so that other locators can be
		/// tried.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 118:
					return StaticClassDescriptor;
			}
			return null;
		}

		#endregion

		/// <summary>
		/// Never lets a FormatException escape: the exception is written to the trace output and an
		/// explanatory string is returned in place of the display text.
		/// </summary>
		public override string ToString()
		{
			try
			{
				// ValueDisplayFormat is "{Name}", so the displayed text depends on the Name
				// property through FormatWith.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch(FormatException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "DictionaryList.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		#region IDictionaryRecord Members

		/// <summary>
		/// Created lazily on first access to LinkTables and then reused. Its get and set delegates
		/// both throw, since this record defines no link tables.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		/// <summary>
		/// Every name is rejected, including the child-table names, which are served through
		/// DictionaryLists instead.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException(nameof(linkTableName));
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException(nameof(linkTableName));
		}

		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		/// <summary>
		/// Used as the setter delegate of DictionaryLists; only the names "Tags" and
		/// "CaptionTranslations" are accepted, and anything else throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				case tagsPropertyName:
					Tags.CopyFrom(dictionaryTableRecords);
					// Accepting right after the copy makes the loaded rows the baseline, so
					// IsChanged stays false after a load. The copy still raises ListChanged, so
					// PropertyChanged fires for the table's name.
					Tags.AcceptChanges();
					return;
				case captionTranslationsPropertyName:
					CaptionTranslations.CopyFrom(dictionaryTableRecords);
					CaptionTranslations.AcceptChanges();
					return;
			}
			throw new ArgumentOutOfRangeException(nameof(dictionaryTableName));
		}

		/// <summary>
		/// Returns the live table objects, not copies, so a caller that edits them changes this
		/// record and its IsChanged result.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				case tagsPropertyName:
					return Tags;
				case captionTranslationsPropertyName:
					return CaptionTranslations;
			}
			throw new ArgumentOutOfRangeException(nameof(dictionaryTableName));
		}

		/// <summary>
		/// Both references must be loaded first; a missing one throws ArgumentNullException
		/// carrying the reference property's name.
		/// </summary>
		public DictionaryListDescriptor CreateDescriptor()
		{
			if (RefDictionary == null)
				throw new ArgumentNullException(refDictionaryPropertyName);
			if (RefProperty == null)
				throw new ArgumentNullException(refPropertyPropertyName);

			// Name and Caption pass through TrimTrailing with "ID" and true. Comments falls back
			// to Caption only when DevComments is null, so an empty string is kept. Type and
			// OtherKey come from the referenced dictionary's and property's names.
			// GetClassDescriptor is bound as a method group to this RefDictionary instance, so its
			// CreateDescriptor runs when the delegate is invoked, not here.
			return new DictionaryListDescriptor()
			             	{
			             		ID = ID,
			             		Name = Name.TrimTrailing(idPropertyName, true),
			             		Caption = Caption.TrimTrailing(idPropertyName, true),
			             		Comments = DevComments ?? Caption,
			             		Type = RefDictionary.Name,
			             		OtherKey = RefProperty.Name,
			             		GetClassDescriptor = RefDictionary.CreateDescriptor
			             	};
		}

		#endregion
	}
}
