/*
 * Holds one row of a lookup-property table as an editable, change-tracked record. Its four scalar
 * fields map to database columns, and its Tags and CaptionTranslations child lists are keyed by
 * its ID. Each scalar lives in an EditableValue, and the property setters, the string indexer, the
 * edit methods, accept/reject and serialization all work through those four holders in the same
 * ID, Name, Caption, DictionaryID order. Setters, child-list changes and accept/reject raise
 * PropertyChanging/PropertyChanged to subscribers kept in private delegate fields. Two static
 * members build the same class descriptor: one is exported as the full descriptor and one is found
 * by the numeric ID 212, so the two must be edited together. The IDictionaryRecord members let a
 * loader reach the child lists by name.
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
using System.Xml.Serialization;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
   /// <summary>
   /// The Table attribute maps the class to the object the descriptor records as MapObjectName,
   /// while the descriptor's TableName names a different object. The Column attributes on the four
   /// scalar properties give the column names that the descriptors repeat as ColumnName.
   /// </summary>
   [Localization.LocalizedDisplayName(typeof(DictionaryLookupProperty), "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty")]
   [Serializable]
   [System.Data.Linq.Mapping.Table(Name = "KERNEL.VDICT_LOOKUP_PROPERTIES")]
   public class DictionaryLookupProperty : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryLookupProperty>
   {
      #region Constants

      /// <summary>
      /// These property names are the keys used by the indexer, IsPropertyChanged, the cached event
      /// args, both descriptors and the association ThisKey values. If a property is renamed, its
      /// constant must change with it, or the name-based lookups throw ArgumentOutOfRangeException
      /// for the new name.
      /// </summary>
      private const string idPropertyName = "ID";
      private const string namePropertyName = "Name";
      private const string captionPropertyName = "Caption";
      private const string dictionaryIDPropertyName = "DictionaryID";
      /// <summary>
      /// This template names the Name and Caption properties in braces. ToString uses it, and both
      /// descriptors use it as DisplayFormat. If it names something FormatWith cannot resolve,
      /// ToString catches the FormatException and returns an error text instead of throwing.
      /// </summary>
      public const string ValueDisplayFormat = "{Name}: {Caption}";

      #endregion Constants

      #region EditableValues

      /// <summary>
      /// These are the backing holders for the four scalar properties. The getters, setters,
      /// BeginEdit/CancelEdit/EndEdit, AcceptChanges/RejectChanges, IsChanged, the copy
      /// constructor, serialization, Equals and GetHashCode all go through these objects rather
      /// than through separate plain fields.
      /// </summary>
      private EditableValue<long> idValue;
      private EditableValue<string> nameValue;
      private EditableValue<string> captionValue;
      private EditableValue<long> dictionaryIDValue;

      #endregion EditableValues

      #region ReferenceProperties

      /// <summary>
      /// ID is the primary key column; the Tags and CaptionTranslations associations use it as
      /// their key. Like the other three setters, this one first checks NotEqualsTo, so assigning
      /// the same value raises no events and writes nothing. Otherwise it raises PropertyChanging,
      /// stores the value, then raises PropertyChanged, so handlers of the first event still read
      /// the old value.
      /// </summary>
      [Browsable(true)]
      [Localization.LocalizedDisplayName(typeof(DictionaryLookupProperty), "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_ID")]
      [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
      public long ID
      {
         get { return idValue.Value; }
         set
         {
            // Equal values stop here, so rebinding a control that writes back an unchanged value
            // causes no notifications.
            if (idValue.NotEqualsTo(value))
            {
               this.OnPropertyChanging(idPropertyChangingArgs);
               idValue.Value = value;
               this.OnPropertyChanged(idPropertyChangedArgs);
            }
         }
      }

      /// <summary>
      /// Name is the descriptor's DefaultSearchProperty and fills the {Name} placeholder of
      /// ValueDisplayFormat.
      /// </summary>
      [Browsable(true)]
      [Localization.LocalizedDisplayName(typeof(DictionaryLookupProperty), "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Name")]
      [Column(Name = "NAME", CanBeNull = false)]
      public string Name
      {
         get { return nameValue.Value; }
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

      /// <summary>
      /// Caption is the only scalar marked IsTranslatable in the descriptors. Its translations sit
      /// in CaptionTranslations, which is joined on this record's ID rather than on the caption
      /// text.
      /// </summary>
      [Browsable(true)]
      [Localization.LocalizedDisplayName(typeof(DictionaryLookupProperty), "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Caption")]
      [Column(Name = "CAPTION", CanBeNull = false)]
      public string Caption
      {
         get { return captionValue.Value; }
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

      /// <summary>
      /// DictionaryID is the foreign key that the Dictionary association joins to Dictionary.ID.
      /// The default constructor starts it at -1, the same value the descriptor gives as
      /// DefaultValue, so a new record carries -1 until a dictionary ID is assigned.
      /// </summary>
      [Browsable(true)]
      [Localization.LocalizedDisplayName(typeof(DictionaryLookupProperty), "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_DictionaryID")]
      [Column(Name = "DICT_OBJ_ID", CanBeNull = false)]
      public long DictionaryID
      {
         get { return dictionaryIDValue.Value; }
         set
         {
            if (dictionaryIDValue.NotEqualsTo(value))
            {
               this.OnPropertyChanging(dictionaryIDPropertyChangingArgs);
               dictionaryIDValue.Value = value;
               this.OnPropertyChanged(dictionaryIDPropertyChangedArgs);
            }
         }
      }

      /// <summary>
      /// If the Dictionary property is null, then the reference must be solved in another context.
      /// If a context does not provide this reference, this Dictionary property is null.
      /// </summary>
      [Association(IsForeignKey = true, ThisKey = dictionaryIDPropertyName, OtherKey = "ID")]
      [Ultima.Localization.LocalizedDisplayName(typeof(DictionaryLookupProperty), "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Dictionary")]
      public Dictionary Dictionary { get; set; }

      /// <summary>
      /// If the Tags property is null, then the reference must be solved in another context.
      /// </summary>
      [Association(IsForeignKey = true, ThisKey = idPropertyName, OtherKey = "RefObjectID")]
      public DictionaryTable<MetadataTag> Tags { get; private set; }

      /// <summary>
      /// If the CaptionTranslations property is null, then the reference must be solved in another context.
      /// </summary>
      [Association(IsForeignKey = true, ThisKey = idPropertyName, OtherKey = "RefObjectID")]
      public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

      #endregion ReferenceCollections

      #region IsChangedProperties

      /// <summary>
      /// These per-field flags read straight from each EditableValue and ignore the child lists.
      /// IsChanged, by contrast, also includes Tags and CaptionTranslations.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Browsable(false)]
      public bool IsIDChanged { get { return idValue.IsChanged; } }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Browsable(false)]
      public bool IsNameChanged { get { return nameValue.IsChanged; } }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Browsable(false)]
      public bool IsCaptionChanged { get { return captionValue.IsChanged; } }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Browsable(false)]
      public bool IsDictionaryIDChanged { get { return dictionaryIDValue.IsChanged; } }

      #endregion IsChangedProperties

      #region Constructors

      /// <summary>
      /// dictionaryIDValue is given -1 as its starting value; the other three holders keep their
      /// field defaults. Each child list's ListChanged event is forwarded as a PropertyChanged
      /// carrying the list's name. A subscriber bound to this record therefore sees additions,
      /// removals and edits in a list as a change of the Tags or CaptionTranslations property.
      /// </summary>
      public DictionaryLookupProperty()
      {
         dictionaryIDValue = new EditableValue<long>(-1);

         this.Tags = new DictionaryTable<MetadataTag>();
         this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
         this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
         this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
      }

      /// <summary>
      /// Copy constructor.
      /// </summary>
      /// <param name="other">Other instance to copy.</param>
      public DictionaryLookupProperty(DictionaryLookupProperty other)
         : this()
      {
         // A null argument leaves the object exactly as the default constructor built it.
         // Otherwise each scalar gets a new EditableValue built from the source's holder, so later
         // sets on the copy don't write into the source's holders. The Dictionary reference is not
         // copied, so a copy starts with Dictionary null.
         if (other != null)
         {
            this.idValue = new EditableValue<long>(other.idValue);
            this.nameValue = new EditableValue<string>(other.nameValue);
            this.captionValue = new EditableValue<string>(other.captionValue);
            this.dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);

            // The tables made by this() are replaced with new tables holding new MetadataTag and
            // MetadataTranslation objects built from each source item. Edits to the copy's
            // children therefore don't reach the source's children. ListChanged forwarding is
            // attached again because these are new tables; without it, list changes on the copy
            // would raise no PropertyChanged.
            this.Tags = new DictionaryTable<MetadataTag>();
            this.Tags.CopyFrom(other.Tags,  x => new MetadataTag(x));
            this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));

            this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            this.CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
            this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
         }
      }

      /// <summary>
      /// Constructor that allows deserialization.
      /// </summary>
      /// <param name="info">The serialization info.</param>
      /// <param name="context">The streaming context.</param>
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected DictionaryLookupProperty(SerializationInfo info, StreamingContext context)
      {
         // This constructor reads back what GetObjectData wrote, using the same keys. It does not
         // chain to the default constructor, so every field, including the child lists, comes from
         // the stream, and the ListChanged forwarding must be attached here.
         this.saved = info.GetBoolean("S");
         this.initialized = info.GetBoolean("I");

         // The second StreamingContext argument gives each holder the index it was written with in
         // GetObjectData: ID 0, Name 1, Caption 2, DictionaryID 3. Changing an index on only one
         // side breaks the pairing between write and read.
         this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
         this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
         this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
         this.dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));

         // The list comes back as a whole serialized table, and GetValue's result is cast to the
         // exact table type that was written.
         this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
         this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));

         this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
         this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

         // The Dictionary reference is read back with the record, so a deserialized record keeps
         // whatever reference it had when it was written.
         this.Dictionary = (Dictionary)info.GetValue("Dictionary", typeof(Dictionary));
      }

      /// <summary>
      /// Writes the saved and initialized flags under "S" and "I", then each EditableValue through
      /// its own GetObjectData with the indices 0 to 3, then the two lists and the Dictionary
      /// reference. Event subscribers and the lazily built key/value stores are not written, so a
      /// deserialized record starts with no subscribers and builds its stores again on first use.
      /// </summary>
      void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("S", this.saved);
         info.AddValue("I", this.initialized);

         idValue.GetObjectData(info, new StreamingContext(context.State, 0));
         nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
         captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
         dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 3));

         // These keys must match the ones read in the deserialization constructor.
         info.AddValue("Tags", this.Tags);
         info.AddValue("CaptionTranslations", this.CaptionTranslations);
         info.AddValue("Dictionary", this.Dictionary);
      }

      /// <summary>
      /// Cloning goes through the copy constructor. A clone therefore has its own value holders and
      /// its own child items, and starts with Dictionary null and no event subscribers.
      /// </summary>
      object ICloneable.Clone()
      {
         return new DictionaryLookupProperty(this);
      }

      #endregion Constructors

      #region IRevertibleChangeTracking

      /// <summary>
      /// When IsChanged is false this does nothing and raises no events. Otherwise it wraps the
      /// rollback of all four values and both lists in one PropertyChanging and one PropertyChanged
      /// whose property name is null. For PropertyChanged, a null name tells bound listeners to
      /// refresh every property.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public void RejectChanges()
      {
         if (this.IsChanged)
         {
            // One bracketing pair of events replaces up to six per-field notifications.
            this.OnPropertyChanging(allPropertiesChangingArgs);

            idValue.RejectChanges();
            nameValue.RejectChanges();
            captionValue.RejectChanges();
            dictionaryIDValue.RejectChanges();

            this.Tags.RejectChanges();
            this.CaptionTranslations.RejectChanges();

            this.OnPropertyChanged(allPropertiesChangedArgs);
         }
      }

      /// <summary>
      /// Same shape as RejectChanges, but it makes the current values and list contents the new
      /// baseline, so IsChanged reports false afterwards. It is skipped entirely when nothing has
      /// changed.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public void AcceptChanges()
      {
         if (this.IsChanged)
         {
            this.OnPropertyChanging(allPropertiesChangingArgs);

            idValue.AcceptChanges();
            nameValue.AcceptChanges();
            captionValue.AcceptChanges();
            dictionaryIDValue.AcceptChanges();

            this.Tags.AcceptChanges();
            this.CaptionTranslations.AcceptChanges();

            this.OnPropertyChanged(allPropertiesChangedArgs);
         }
      }

      /// <summary>
      /// True if any scalar holder or either child list reports a change.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Browsable(false)]
      public bool IsChanged
      {
         get
         {
            // The non-short-circuit | reads every operand even after one is true, and gives the
            // same result as ||.
            return idValue.IsChanged |
                   nameValue.IsChanged |
                   captionValue.IsChanged |
                   dictionaryIDValue.IsChanged |
                   this.Tags.IsChanged |
                   this.CaptionTranslations.IsChanged;
         }
      }

      #endregion IRevertibleChangeTracking

      #region IEditableObject

      /// <summary>
      /// Edit sessions cover only the four scalar values; Tags and CaptionTranslations get no
      /// BeginEdit here, so CancelEdit cannot undo list changes. None of the three edit methods
      /// calls OnPropertyChanging or OnPropertyChanged, so a cancelled edit is not announced to
      /// subscribers.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public void BeginEdit()
      {
         idValue.BeginEdit();
         nameValue.BeginEdit();
         captionValue.BeginEdit();
         dictionaryIDValue.BeginEdit();
      }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public void CancelEdit()
      {
         // The values are reverted in the same field order that BeginEdit used, and each holder
         // works from its own state.
         idValue.CancelEdit();
         nameValue.CancelEdit();
         captionValue.CancelEdit();
         dictionaryIDValue.CancelEdit();
      }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public void EndEdit()
      {
         // Ends the session on each holder; any change made during it stays pending until
         // AcceptChanges or RejectChanges.
         idValue.EndEdit();
         nameValue.EndEdit();
         captionValue.EndEdit();
         dictionaryIDValue.EndEdit();
      }

      #endregion IEditableObject

      #region INotifyPropertyChanged/PropertyChanging

      /// <summary>
      /// The combined handler list. Delegate.Combine and Delegate.Remove return new delegates, so a
      /// handler added twice is called twice, and removing it once leaves one copy. This field is
      /// not serialized.
      /// </summary>
      private PropertyChangedEventHandler propertyChangedSubscribers;

      public event PropertyChangedEventHandler PropertyChanged
      {
         add { this.propertyChangedSubscribers = (PropertyChangedEventHandler)Delegate.Combine(this.propertyChangedSubscribers, value); }
         remove { this.propertyChangedSubscribers = (PropertyChangedEventHandler)Delegate.Remove(this.propertyChangedSubscribers, value); }
      }

      /// <summary>
      /// Sends this record as the sender. When there are no subscribers the field is null and
      /// nothing is called.
      /// </summary>
      private void OnPropertyChanged(PropertyChangedEventArgs args)
      {
         if (this.propertyChangedSubscribers != null)
         {
            this.propertyChangedSubscribers(this, args);
         }
      }

      /// <summary>
      /// Holds PropertyChanging handlers, combined and removed the same way as the PropertyChanged
      /// list above.
      /// </summary>
      private PropertyChangingEventHandler propertyChangingSubscribers;

      public event PropertyChangingEventHandler PropertyChanging
      {
         add { this.propertyChangingSubscribers = (PropertyChangingEventHandler)Delegate.Combine(this.propertyChangingSubscribers, value); }
         remove { this.propertyChangingSubscribers = (PropertyChangingEventHandler)Delegate.Remove(this.propertyChangingSubscribers, value); }
      }

      /// <summary>
      /// Raised before a value changes, so handlers can still read the old value through the
      /// getters.
      /// </summary>
      private void OnPropertyChanging(PropertyChangingEventArgs args)
      {
         if (this.propertyChangingSubscribers != null)
         {
            this.propertyChangingSubscribers(this, args);
         }
      }

      /// <summary>
      /// These flags are only stored in the shown code and round-trip through serialization as "S"
      /// and "I". saved is public as Saved; initialized is reachable only through the IEntity
      /// interface.
      /// </summary>
      private bool saved;
      private bool initialized;

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Browsable(false)]
      public bool Saved { get { return this.saved; } set { this.saved = value; } }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Browsable(false)]
      bool IEntity.Initialized { get { return this.initialized; } set { this.initialized = value; } }

      #endregion INotifyPropertyChanged/PropertyChanging

      #region Indexer

      /// <summary>
      /// Gives name-based access to the four scalar fields. Names must match the constants exactly,
      /// case included. Any other name, such as "Tags" or "Dictionary", throws
      /// ArgumentOutOfRangeException.
      /// </summary>
      public object this[string propertyName]
      {
         get { return this.GetPropertyValue(propertyName); }
         set { this.SetPropertyValue(propertyName, value); }
      }

      /// <summary>
      /// Answers only for the four scalar names; list names throw like any unknown name.
      /// </summary>
      public bool IsPropertyChanged(string propertyName)
      {
         switch (propertyName)
         {
            case idPropertyName:
               return this.IsIDChanged;
            case namePropertyName:
               return this.IsNameChanged;
            case captionPropertyName:
               return this.IsCaptionChanged;
            case dictionaryIDPropertyName:
               return this.IsDictionaryIDChanged;
            default:
               throw new ArgumentOutOfRangeException("propertyName");
         }
      }

      /// <summary>
      /// Returns the value boxed: a long for ID and DictionaryID, a string for Name and Caption.
      /// </summary>
      private object GetPropertyValue(string propertyName)
      {
         switch (propertyName)
         {
            case idPropertyName:
               return this.idValue.Value;
            case namePropertyName:
               return this.nameValue.Value;
            case captionPropertyName:
               return this.captionValue.Value;
            case dictionaryIDPropertyName:
               return this.dictionaryIDValue.Value;
            default:
               throw new ArgumentOutOfRangeException("propertyName");
         }
      }

      /// <summary>
      /// Writes the holder directly, skipping the NotEqualsTo check and both property events, so an
      /// indexer write is not announced to subscribers. The casts are unboxing casts. For example,
      /// this["ID"] = 5 passes a boxed int and throws InvalidCastException, while 5L works. Null
      /// for a long field throws NullReferenceException, and a non-string for Name throws
      /// InvalidCastException.
      /// </summary>
      private void SetPropertyValue(string propertyName, object value)
      {
         switch (propertyName)
         {
            case idPropertyName:
               this.idValue.Value = (long)value;
               break;
            case namePropertyName:
               this.nameValue.Value = (string)value;
               break;
            case captionPropertyName:
               this.captionValue.Value = (string)value;
               break;
            case dictionaryIDPropertyName:
               this.dictionaryIDValue.Value = (long)value;
               break;
            default:
               throw new ArgumentOutOfRangeException("propertyName");
         }
      }

      #endregion Indexer

      #region IEquatable<DictionaryLookupProperty>

      /// <summary>
      /// These event-argument objects are created once and reused on every notification instead of
      /// being allocated per set. The pair with a null name is used by AcceptChanges and
      /// RejectChanges for the all-properties notification.
      /// </summary>
      private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
      private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
      private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
      private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
      private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
      private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
      private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(dictionaryIDPropertyName);
      private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(dictionaryIDPropertyName);
      private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
      private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

      public override bool Equals(object other)
      {
         // An object that is not a DictionaryLookupProperty, or null, becomes null through as, so
         // Equals returns false.
         return this.Equals(other as DictionaryLookupProperty);
      }

      /// <summary>
      /// Compares the four holders with their own Equals, then both child lists item by item, in
      /// order. Two tables holding the same items in different order are unequal, and two null
      /// lists count as equal. Saved, Initialized and the Dictionary reference take no part.
      /// </summary>
      public bool Equals(DictionaryLookupProperty other)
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
         else if (!other.captionValue.Equals(this.captionValue))
         {
            return false;
         }
         else if (!other.dictionaryIDValue.Equals(this.dictionaryIDValue))
         {
            return false;
         }
         else if ((other.Tags == null) != (this.Tags == null))
         {
            return false;
         }
         else if (other.Tags != null)
         {
            // Comparing Count first gives a cheap early exit before SequenceEqual walks every
            // element.
            if (other.Tags.Count != this.Tags.Count)
            {
               return false;
            }

            // SequenceEqual uses MetadataTag's default equality, so item equality is whatever that
            // type's Equals defines.
            if (!other.Tags.SequenceEqual<MetadataTag>(this.Tags))
            {
               return false;
            }
         }

         // CaptionTranslations is checked the same way as Tags, after Tags has passed.
         if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null))
         {
            return false;
         }

         if (other.CaptionTranslations != null)
         {
            if (other.CaptionTranslations.Count != this.CaptionTranslations.Count)
            {
               return false;
            }

            if (!other.CaptionTranslations.SequenceEqual<MetadataTranslation>(this.CaptionTranslations))
            {
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// XORs a fixed seed with the hashes of the four holders. The child lists are left out, so
      /// adding a tag changes Equals but not the hash, while any scalar change can change it.
      /// </summary>
      public override int GetHashCode()
      {
         return 0x01234567 ^
                idValue.GetHashCode() ^
                nameValue.GetHashCode() ^
                captionValue.GetHashCode() ^
                dictionaryIDValue.GetHashCode();
      }

      #endregion IEquatable<DictionaryLookupProperty>

      #region Class Descriptor

      /// <summary>
      /// Gives per-instance access to the same descriptor as StaticClassDescriptor; each read
      /// builds a new object.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Browsable(false)]
      public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

      /// <summary>
      /// Builds a new DictionaryDescriptor on every get, so captions are fetched from resources
      /// again each time and callers never share one instance. It is exported under
      /// "AllDescriptors" for MEF composition. Its content must stay identical to the 212 branch of
      /// GetDescriptorByID.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      [Export("AllDescriptors")]
      public static IClassDescriptor StaticClassDescriptor
      {
         get
         {
            // ID 212 must equal the case label in GetDescriptorByID. FilterProperties lists all
            // four scalars, and DefaultSearchProperty is Name.
            var dictionaryDescriptor = new DictionaryDescriptor
               {
                  ID = 212,
                  Name = "DictionaryLookupProperty",
                  Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty"),
                  Type = typeof (DictionaryLookupProperty),
                  ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                  TableName = "KERNEL.DICT_LOOKUP_PROPERTIES",
                  MapObjectName = "KERNEL.VDICT_LOOKUP_PROPERTIES",
                  SequenceName = "KERNEL.OBJECTS_SEQ",
                  Comments = "Dictionary lookup properties.",
                  Guid = new Guid(0x21ae6b24, 0x7193, 0x1b5e,
                                             0xb4, 0x17, 0x55, 0xa1, 0x08, 0xcb, 0xcf, 0x05),
                  DisplayFormat = ValueDisplayFormat,
                  IsCached = false,
                  IsSmall = false,
                  IsKernel = true,
                  TransparentTranslation = false,
                  NotificationEnabled = false,
                  DefaultSearchProperty = namePropertyName,
                  ParentProperty = string.Empty,
                  FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, dictionaryIDPropertyName },
                  IconName = null,
                  LargeIconName = null,
                  Icon = null,
                  LargeIcon = null,
                  Properties = new List<DictionaryPropertyDescriptor>
                     {
                        new DictionaryPropertyDescriptor
                           {
                              // Property descriptors here keep ID 0. Name reuses the property-name
                              // constants, and ColumnName repeats each property's Column
                              // attribute. A renamed column must therefore change in the
                              // attribute, here and in GetDescriptorByID.
                              ID = 0,
                              Name = idPropertyName,
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_ID"),
                              Type = PropertyTypes.Long,
                              ColumnName = idPropertyName,
                              DefaultValue = string.Empty,
                              Comments = "Identity.",
                              StringSize = 0,
                              IsRequired = true,
                              IsTranslatable = false,
                           },
                        new DictionaryPropertyDescriptor
                           {
                              ID = 0,
                              Name = namePropertyName,
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Name"),
                              Type = PropertyTypes.String,
                              ColumnName = "NAME",
                              DefaultValue = string.Empty,
                              Comments = "Name.",
                              StringSize = 0,
                              IsRequired = true,
                              IsTranslatable = false,
                           },
                        new DictionaryPropertyDescriptor
                           {
                              ID = 0,
                              Name = captionPropertyName,
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Caption"),
                              Type = PropertyTypes.String,
                              ColumnName = "CAPTION",
                              DefaultValue = string.Empty,
                              Comments = "Caption.",
                              StringSize = 0,
                              IsRequired = true,
                              IsTranslatable = true,
                           },
                        new DictionaryPropertyDescriptor
                           {
                              ID = 0,
                              Name = dictionaryIDPropertyName,
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_DictionaryID"),
                              Type = PropertyTypes.Long,
                              ColumnName = "DICT_OBJ_ID",
                              DefaultValue = "-1",
                              Comments = "Dictionary identity.",
                              StringSize = 0,
                              IsRequired = true,
                              IsTranslatable = false,
                           },
                     },
                  References = new List<DictionaryReferenceDescriptor>
                     {
                        new DictionaryReferenceDescriptor
                           {
                              // The only reference links DictionaryID to the Dictionary class.
                              // GetClassDescriptor is a lambda, so
                              // Dictionary.StaticClassDescriptor is built only when asked for. A
                              // descriptor that points back to this class therefore doesn't
                              // recurse while this one is being built.
                              ID = 0,
                              Name = "Dictionary",
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Dictionary"),
                              Type = "Dictionary",
                              ThisKey = dictionaryIDPropertyName,
                              Comments = "Dictionary.",
                              GetClassDescriptor = () => Dictionary.StaticClassDescriptor,
                           },
                     },
                  Lists = new List<DictionaryListDescriptor>
                     {
                        new DictionaryListDescriptor
                           {
                              // These list descriptors correspond to the Tags and
                              // CaptionTranslations properties. Their OtherKey RefObjectID matches
                              // the Association attributes, where this record's ID is the key.
                              Name = "Tags",
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Tags"),
                              Type = "MetadataTag",
                              OtherKey = "RefObjectID",
                              Comments = "Metadata tags.",
                              GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                           },
                        new DictionaryListDescriptor
                           {
                              Name = "CaptionTranslations",
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_CaptionTranslations"),
                              Type = "MetadataTranslation",
                              OtherKey = "RefObjectID",
                              Comments = "Caption translations.",
                              GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                           },
                     },
                  LookupProperties = new List<LookupPropertyDescriptor>
                     {
                        new LookupPropertyDescriptor
                           {
                              // The lookup properties are ID, Name and Caption, without
                              // DictionaryID. Their captions come from separate "_Lookup__"
                              // resource keys, not the property captions.
                              ID = 0,
                              Name = idPropertyName,
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Lookup__ID"),
                              Comments = null
                           },
                        new LookupPropertyDescriptor
                           {
                              ID = 0,
                              Name = namePropertyName,
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Lookup__Name"),
                              Comments = null
                           },
                        new LookupPropertyDescriptor
                           {
                              ID = 0,
                              Name = captionPropertyName,
                              Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Lookup__Caption"),
                              Comments = null
                           },
                     },
               };

            // A fresh descriptor is returned; nothing is cached between calls.
            return dictionaryDescriptor;
         }
      }

      /// <summary>
      /// Exported under "DescriptorLocator". MEF can export private members, so composition reaches
      /// this method despite its private access. It answers only ID 212 and returns null for every
      /// other ID.
      /// </summary>
      [Export("DescriptorLocator")]
      // ReSharper disable UnusedMember.Local
      private static IBaseDescriptor GetDescriptorByID(long id)
      // ReSharper restore UnusedMember.Local
      {
         // The 212 branch builds the same descriptor as StaticClassDescriptor, field for field.
         switch (id)
         {
            case 212:
               return new DictionaryDescriptor
                  {
                     ID = 212,
                     Name = "DictionaryLookupProperty",
                     Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty"),
                     Type = typeof (DictionaryLookupProperty),
                     ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                     TableName = "KERNEL.DICT_LOOKUP_PROPERTIES",
                     MapObjectName = "KERNEL.VDICT_LOOKUP_PROPERTIES",
                     SequenceName = "KERNEL.OBJECTS_SEQ",
                     Comments = "Dictionary lookup properties.",
                     Guid = new Guid(0x21ae6b24, 0x7193, 0x1b5e,
                                                0xb4, 0x17, 0x55, 0xa1, 0x08, 0xcb, 0xcf, 0x05),
                     DisplayFormat = ValueDisplayFormat,
                     IsCached = false,
                     IsSmall = false,
                     IsKernel = true,
                     TransparentTranslation = false,
                     NotificationEnabled = false,
                     DefaultSearchProperty = namePropertyName,
                     ParentProperty = string.Empty,
                     FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, dictionaryIDPropertyName },
                     IconName = null,
                     LargeIconName = null,
                     Icon = null,
                     LargeIcon = null,
                     Properties = new List<DictionaryPropertyDescriptor>
                        {
                           new DictionaryPropertyDescriptor
                              {
                                 // Same property descriptors, in the same order, as in
                                 // StaticClassDescriptor: ID, Name, Caption, DictionaryID.
                                 ID = 0,
                                 Name = idPropertyName,
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_ID"),
                                 Type = PropertyTypes.Long,
                                 ColumnName = idPropertyName,
                                 DefaultValue = string.Empty,
                                 Comments = "Identity.",
                                 StringSize = 0,
                                 IsRequired = true,
                                 IsTranslatable = false,
                              },
                           new DictionaryPropertyDescriptor
                              {
                                 ID = 0,
                                 Name = namePropertyName,
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Name"),
                                 Type = PropertyTypes.String,
                                 ColumnName = "NAME",
                                 DefaultValue = string.Empty,
                                 Comments = "Name.",
                                 StringSize = 0,
                                 IsRequired = true,
                                 IsTranslatable = false,
                              },
                           new DictionaryPropertyDescriptor
                              {
                                 ID = 0,
                                 Name = captionPropertyName,
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Caption"),
                                 Type = PropertyTypes.String,
                                 ColumnName = "CAPTION",
                                 DefaultValue = string.Empty,
                                 Comments = "Caption.",
                                 StringSize = 0,
                                 IsRequired = true,
                                 IsTranslatable = true,
                              },
                           new DictionaryPropertyDescriptor
                              {
                                 ID = 0,
                                 Name = dictionaryIDPropertyName,
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_DictionaryID"),
                                 Type = PropertyTypes.Long,
                                 ColumnName = "DICT_OBJ_ID",
                                 DefaultValue = "-1",
                                 Comments = "Dictionary identity.",
                                 StringSize = 0,
                                 IsRequired = true,
                                 IsTranslatable = false,
                              },
                        },
                     References = new List<DictionaryReferenceDescriptor>
                        {
                           new DictionaryReferenceDescriptor
                              {
                                 // Same Dictionary reference as in StaticClassDescriptor, again
                                 // resolved lazily through the lambda.
                                 ID = 0,
                                 Name = "Dictionary",
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Dictionary"),
                                 Type = "Dictionary",
                                 ThisKey = dictionaryIDPropertyName,
                                 Comments = "Dictionary.",
                                 GetClassDescriptor = () => Dictionary.StaticClassDescriptor,
                              },
                        },
                     Lists = new List<DictionaryListDescriptor>
                        {
                           new DictionaryListDescriptor
                              {
                                 // Same Tags and CaptionTranslations list descriptors, keyed on
                                 // RefObjectID.
                                 Name = "Tags",
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Tags"),
                                 Type = "MetadataTag",
                                 OtherKey = "RefObjectID",
                                 Comments = "Metadata tags.",
                                 GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                              },
                           new DictionaryListDescriptor
                              {
                                 Name = "CaptionTranslations",
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_CaptionTranslations"),
                                 Type = "MetadataTranslation",
                                 OtherKey = "RefObjectID",
                                 Comments = "Caption translations.",
                                 GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                              },
                        },
                     LookupProperties = new List<LookupPropertyDescriptor>
                        {
                           new LookupPropertyDescriptor
                              {
                                 // Same three lookup properties, again leaving out DictionaryID.
                                 ID = 0,
                                 Name = idPropertyName,
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Lookup__ID"),
                                 Comments = null
                              },
                           new LookupPropertyDescriptor
                              {
                                 ID = 0,
                                 Name = namePropertyName,
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Lookup__Name"),
                                 Comments = null
                              },
                           new LookupPropertyDescriptor
                              {
                                 ID = 0,
                                 Name = captionPropertyName,
                                 Caption = ResourceHelper.GetString(typeof (DictionaryLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryLookupProperty_Lookup__Caption"),
                                 Comments = null
                              },
                        },
                  };
         }

         // Reached for every ID other than 212.
         return null;
      }

      #endregion Class Descriptor

      #region ToString

      /// <summary>
      /// Fills ValueDisplayFormat from this record through FormatWith. A FormatException is written
      /// to the trace output and turned into a message string, so that exception doesn't reach
      /// callers; other exceptions still pass through.
      /// </summary>
      public override string ToString()
      {
         try
         {
            return ValueDisplayFormat.FormatWith(this);
         }
         catch (FormatException e)
         {
            // The full exception text goes to trace listeners, while the returned string carries
            // only the message.
            Trace.WriteLine(e.ToString());
            return "DictionaryLookupProperty.DisplayFormat references a property that doesn't exist. " + e.Message;
         }
      }

      #endregion ToString

      #region IDictionaryRecord

      /// <summary>
      /// Created on first access to IDictionaryRecord.LinkTables and reused after that. It sends
      /// reads to GetLinkTable and writes to SetLinkTable.
      /// </summary>
      private KeyValueStore<string, ILinkTable> linkTableStore;

      IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
      {
         get { return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable)); }
      }

      // ReSharper disable UnusedParameter.Local
      private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
      {
         // This record type has no link tables, so every name is rejected on write.
         throw new ArgumentOutOfRangeException("linkTableName");
      }
      // ReSharper restore UnusedParameter.Local

      private ILinkTable GetLinkTable(string linkTableName)
      {
         // Reads fail for every name as well.
         throw new ArgumentOutOfRangeException("linkTableName");
      }

      /// <summary>
      /// Created lazily like linkTableStore. It maps the names "Tags" and "CaptionTranslations" to
      /// the two child lists through GetDictionaryTable and SetDictionaryTable.
      /// </summary>
      private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

      IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
      {
         get { return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable)); }
      }

      // ReSharper disable UnusedParameter.Local
      private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
      {
         // A write copies the given records into the existing table instead of replacing it, so
         // the ListChanged forwarding attached in the constructors stays in place. AcceptChanges
         // then makes the loaded contents the baseline, so filling a list this way leaves it
         // unchanged for IsChanged and drops any earlier pending changes in that list.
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
               // Names are matched case-sensitively; any other name throws
               // ArgumentOutOfRangeException.
               throw new ArgumentOutOfRangeException("dictionaryTableName");
         }
      }
      // ReSharper restore UnusedParameter.Local

      private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
      {
         // Returns the live tables rather than copies, so edits through the returned table show up
         // in this record and raise its PropertyChanged.
         switch (dictionaryTableName)
         {
            case "Tags":
               return this.Tags;
            case "CaptionTranslations":
               return this.CaptionTranslations;
            default:
               throw new ArgumentOutOfRangeException("dictionaryTableName");
         }
      }

      #endregion IDictionaryRecord

      /// <summary>
      /// Builds a lookup-property descriptor from this record's current ID, Name and Caption, using
      /// Caption for both the Caption and the Comments fields.
      /// </summary>
      public LookupPropertyDescriptor CreateDescriptor()
      {
         return new LookupPropertyDescriptor
            {
               ID = this.ID,
               Name = this.Name,
               Caption = this.Caption,
               Comments = this.Caption,
            };
      }
   }
}
