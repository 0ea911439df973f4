/*
 * Represents one row linking a document command to a document subtype. It keeps three long
 * identities, each wrapped in an EditableValue for change and edit tracking, plus a Tags child
 * list and plain references to the two parent objects. Property setters raise PropertyChanging
 * before the store and PropertyChanged after it, and only when the new value differs. Any change
 * to the Tags list is forwarded as a PropertyChanged for "Tags". AcceptChanges and RejectChanges
 * act on the scalars and Tags together, while BeginEdit, CancelEdit and EndEdit touch only the
 * three scalars. Static descriptor metadata is built anew on each request, both from
 * StaticClassDescriptor and from GetDescriptorByID for id 124.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Data.Linq.Mapping;
using System.ComponentModel.Composition;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
    /// <summary>
    /// Document commands for document subtypes.
    /// <para>DocumentCommandToSubtype</para>
    /// </summary>
    [Serializable]
    [Localization.LocalizedDisplayName(typeof(DocumentCommandToSubtype), "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype")]
    [System.Data.Linq.Mapping.Table(Name = "KERNEL.VDOC_CMD_TO_SUBTYPES")]
    public class DocumentCommandToSubtype : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentCommandToSubtype>
    {
        // Property names.
        private const string idPropertyName = "ID";
        /// <summary>
        /// These names are the only keys accepted by the string indexer and IsPropertyChanged, and
        /// they also name the descriptor properties, so each must match its public property name
        /// exactly; "ID" follows the same rule.
        /// </summary>
        private const string documentCommandIDPropertyName = "DocumentCommandID";
        private const string documentSubtypeIDPropertyName = "DocumentSubtypeID";

        /// <summary>
        /// Property value combination for use within format specifications.
        /// <para>DocumentCommandToSubtype</para>
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {DocumentCommandID}, {DocumentSubtypeID}";

        // Property values.

        private EditableValue<long> idValue;               // Identity.
        /// <summary>
        /// Both foreign identities start at -1 in the parameterless constructor, which matches the
        /// DefaultValue "-1" given for them in the descriptors.
        /// </summary>
        private EditableValue<long> documentCommandIDValue; // Document command identity.
        private EditableValue<long> documentSubtypeIDValue; // Document subtype identity.

        // Event members.
        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Backing delegates for the two events; subscribers are added and removed through
        /// lock-free compare-exchange loops in the event accessors, not by plain assignment.
        /// </summary>
        private PropertyChangingEventHandler propertyChanging;

        /// <summary>
        /// Set only through the Saved property and round-tripped under key "S" during
        /// serialization; nothing in this class reads it for change tracking or equality.
        /// </summary>
        bool saved = false;

        /// <summary>
        /// Reachable only through the explicit IEntity.Initialized member and round-tripped under
        /// key "I"; it plays no part in IsChanged or Equals.
        /// </summary>
        bool initialized = false;

        /// <summary>
        /// Both stores start null and are created on the first read of LinkTables or
        /// DictionaryLists, after which the same store instance is reused.
        /// </summary>
        KeyValueStore<string, ILinkTable> linkTableStore;
        KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        // Parent object references.


        private DocumentCommand documentCommand; // Document command.

        /// <summary>
        /// The parent references are plain fields: setting them raises no event, and they are left
        /// out of IsChanged, Equals and GetHashCode; the copy constructor does not copy them, but
        /// serialization writes and reads them.
        /// </summary>
        private DocumentSubtype documentSubtype; // Document subtype.

        /// <summary>
        /// Only the constructors assign this list, and each one that replaces it attaches a fresh
        /// ListChanged handler, because a handler stays with the list it was attached to.
        /// </summary>
        private DictionaryTable<MetadataTag> tags; // Metadata tags.

        /// <summary>
        /// Identity.
        /// <para>DocumentCommandToSubtype.ID</para>
        /// </summary>
        [Localization.LocalizedDisplayName(typeof(DocumentCommandToSubtype), "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_ID")]
        [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)] // Key column.
        [Browsable(true)]
        public long ID
        {
            // Reads the current value held by the EditableValue, which includes any edit not yet
            // accepted.
            get { return idValue.Value; }
            set
            {
                // Assigning a value equal to the current one skips everything below, so no event
                // is raised and the stored value is not written.
                if (idValue.NotEqualsTo(value))
                {
                    // PropertyChanging is raised before the store so handlers reading ID still see
                    // the old value; the event args are static and shared by all instances.
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    // Raised after the store, so handlers reading ID see the new value.
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        ///<summary>
        /// Document command identity.
        /// <para>DocumentCommandToSubtype.DocumentCommandID</para>
        /// </summary>
        [Localization.LocalizedDisplayName(typeof(DocumentCommandToSubtype), "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentCommandID")]
        [Column(Name = "DOC_CMD_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        public long DocumentCommandID
        {
            // Returns the current, possibly unaccepted, command identity; a fresh instance returns
            // -1 here.
            get { return documentCommandIDValue.Value; }
            set
            {
                // Same guard as ID: an equal value raises no events and leaves the stored value
                // alone.
                if (documentCommandIDValue.NotEqualsTo(value))
                {
                    // Changing before the write and Changed after it, as for ID, so handlers see
                    // old then new.
                    this.OnPropertyChanging(documentCommandIDPropertyChangingArgs);
                    documentCommandIDValue.Value = value;
                    this.OnPropertyChanged(documentCommandIDPropertyChangedArgs);
                }
            }
        }

        ///<summary>
        /// Document subtype identity.
        /// <para>DocumentCommandToSubtype.DocumentSubtypeID</para>
        /// </summary>
        [Localization.LocalizedDisplayName(typeof(DocumentCommandToSubtype), "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentSubtypeID")]
        [Column(Name = "DOC_SUBTYPE_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        public long DocumentSubtypeID
        {
            // Returns the current, possibly unaccepted, subtype identity; a fresh instance returns
            // -1 here.
            get { return documentSubtypeIDValue.Value; }
            set
            {
                // An equal value skips both events and the write.
                if (documentSubtypeIDValue.NotEqualsTo(value))
                {
                    // Event order matches the other scalar setters: Changing, store, then Changed.
                    this.OnPropertyChanging(documentSubtypeIDPropertyChangingArgs);
                    documentSubtypeIDValue.Value = value;
                    this.OnPropertyChanged(documentSubtypeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Document command.
        /// <para>DocumentCommandToSubtype.DocumentCommand.</para>
        /// <para>DocumentCommandToSubtype.DocumentCommand</para>
        /// </summary>
        [Localization.LocalizedDisplayName(typeof(DocumentCommandToSubtype), "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentCommand")]
		[Association(IsForeignKey = true, ThisKey = "DocumentCommandID", OtherKey = "ID")]
        public DocumentCommand DocumentCommand
        {
            // The reference and DocumentCommandID are not kept in step here: setting either one
            // leaves the other unchanged, and no change event is raised.
            get { return documentCommand; }
            set { documentCommand = value; }
        }

        /// <summary>
        /// Document subtype.
        /// <para>DocumentCommandToSubtype.DocumentSubtype.</para>
        /// <para>DocumentCommandToSubtype.DocumentSubtype</para>
        /// </summary>
        [Localization.LocalizedDisplayName(typeof(DocumentCommandToSubtype), "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentSubtype")]
		[Association(IsForeignKey = true, ThisKey = "DocumentSubtypeID", OtherKey = "ID")]
        public DocumentSubtype DocumentSubtype
        {
            // As with DocumentCommand, this reference is independent of DocumentSubtypeID and
            // raises no events when set.
            get { return documentSubtype; }
            set { documentSubtype = value; }
        }

		/// <summary>
		/// Metadata tags.
		/// <para>DocumentCommandToSubtype.Tags</para>
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags
		{
			// Returns the live list, so edits made through it change this record and raise
			// PropertyChanged "Tags" through the handler attached in the constructor.
			get { return tags; }
			// The private setter lets only the constructors replace the list; callers can edit its
			// contents but cannot swap it.
			private set { tags = value; }
		}

        /// <summary>
        /// Each of these flags reads IsChanged of one EditableValue; IsPropertyChanged answers
        /// through them by name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged { get { return idValue.IsChanged; } }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDocumentCommandIDChanged { get { return documentCommandIDValue.IsChanged; } }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDocumentSubtypeIDChanged { get { return documentSubtypeIDValue.IsChanged; } }
        #region Constructors.
        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public DocumentCommandToSubtype()
        {
            // Initialize properties.
            this.idValue = new EditableValue<long>();
            // The two foreign identities start at -1, while ID uses the EditableValue default
            // constructor.
            this.documentCommandIDValue = new EditableValue<long>(-1L);
            this.documentSubtypeIDValue = new EditableValue<long>(-1L);
            // Assigned through the private property setter so every constructor follows the same
            // path.
            this.Tags = new DictionaryTable<MetadataTag>();
            // Any list change is turned into a PropertyChanged named "Tags", so a listener on this
            // record also hears about edits to its tags.
            this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">Value to copy.</param>
        public DocumentCommandToSubtype(DocumentCommandToSubtype other) : this()
        {
            // With a null argument the result is the same as the parameterless constructor: ID
            // default, both foreign identities -1 and an empty Tags list.
            if (other != null)
            {
                // Each scalar is built from the other's whole EditableValue, not just from its
                // Value, so what the copy carries over is decided by EditableValue's copy
                // constructor.
                this.idValue = new EditableValue<long>(other.idValue);
                this.documentCommandIDValue = new EditableValue<long>(other.documentCommandIDValue);
                this.documentSubtypeIDValue = new EditableValue<long>(other.documentSubtypeIDValue);
                // Replaces the list made by this(); that list and its handler are dropped.
                this.Tags = new DictionaryTable<MetadataTag>();
                // Every tag is cloned through new MetadataTag(x), so the copy holds its own tag
                // objects and editing them leaves the original's tags untouched.
                this.Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                // Reattached because the handler added by this() belongs to the discarded list.
                this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            }
        }
        #endregion

        #region Serialization.
        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Deserialization info.</param>
        /// <param name="context">Streaming context.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DocumentCommandToSubtype(SerializationInfo info, StreamingContext context)
        {
            // This constructor does not chain to this(), so every field that needs a value has to
            // be set here; the keys "S" and "I" must match those written in GetObjectData.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");

            // Each scalar reads its data using its own index in the context's additional slot (0,
            // 1, 2); GetObjectData writes with the same index per field, so the pairing has to
            // stay in step on both sides.
            this.idValue =
                new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.documentCommandIDValue =
                new EditableValue<long>(info, new StreamingContext(context.State, 1));
            this.documentSubtypeIDValue =
                new EditableValue<long>(info, new StreamingContext(context.State, 2));

            // Tags comes back as a whole list object, so the ListChanged handler has to be
            // attached again here.
            this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            // Event subscribers are never written by GetObjectData, so a deserialized record
            // starts with none; only this internal handler is restored.
            this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));

            // Parent references are read back from the stream, unlike in the copy constructor,
            // which leaves them null.
            this.DocumentCommand = (DocumentCommand)info.GetValue("DocumentCommand", typeof(DocumentCommand));

            this.DocumentSubtype = (DocumentSubtype)info.GetValue("DocumentSubtype", typeof(DocumentSubtype));

        }

        /// <summary>
        /// Serialization method.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the two flags under the same short keys the deserialization constructor
            // reads.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);

            // Index 0, 1 and 2 select the per-field slot; changing an index here without changing
            // the constructor would make a field read another field's data.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.documentCommandIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.documentSubtypeIDValue.GetObjectData(info, new StreamingContext(context.State, 2));

            // Tags and both parent references are added as objects, so the serialized graph
            // includes the parent objects as well as this record.
            info.AddValue("Tags", this.Tags);

            info.AddValue("DocumentCommand", this.DocumentCommand);

            info.AddValue("DocumentSubtype", this.DocumentSubtype);

        }
        #endregion

        #region Value members.
        /// <summary>
        /// Value copy.  Child object references are not copied.
        /// </summary>
        /// <returns>Copy of this instance.</returns>
        object ICloneable.Clone()
        {
            // Clone goes through the copy constructor, so the result has deep-copied tags, null
            // parent references and no event subscribers.
            return new DocumentCommandToSubtype(this);
        }

        /// <summary>
        /// Undo all changes.  An EditOld event is raised for each changed property of each descendent list.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // When nothing has changed the method does nothing, not even raise events.
            if (this.IsChanged)
            {
                // The shared args carry a null property name, which under the
                // INotifyPropertyChanged convention means all properties may have changed.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.documentCommandIDValue.RejectChanges();
                this.documentSubtypeIDValue.RejectChanges();
                // Tags are reverted along with the scalars, unlike in CancelEdit, which does not
                // touch Tags.
                this.Tags.RejectChanges();
                // Raised once after every part has been reverted, so handlers never see a
                // half-reverted record.
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Discard undo information.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Skips all work and events when IsChanged is false.
            if (this.IsChanged)
            {
                // Uses the same null-name args as RejectChanges, so listeners treat accepting as a
                // change to every property.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.documentCommandIDValue.AcceptChanges();
                this.documentSubtypeIDValue.AcceptChanges();
                // Accepting Tags too keeps IsChanged false afterwards, since IsChanged also reads
                // Tags.IsChanged.
                this.Tags.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// === IChangeTracking implementation ===
        /// <para>Is this value instance changed from the the prior state?</para>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // True if any scalar or the Tags list reports a change; the parent references,
                // Saved and Initialized are not part of this answer.
                return this.idValue.IsChanged ||
                       this.documentCommandIDValue.IsChanged ||
                       this.documentSubtypeIDValue.IsChanged ||
                       this.Tags.IsChanged;
            }
        }

        /// <summary>
        /// === IEditableObject implementation ===
        /// <para>Start a change transaction.</para>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit only on the three scalars; Tags is not part of the transaction, and
            // no events are raised.
            idValue.BeginEdit();
            documentCommandIDValue.BeginEdit();
            documentSubtypeIDValue.BeginEdit();
        }

        /// <summary>
        /// === IEditableObject implementation ===
        /// <para>Cancel the transaction and revert to the undo value.</para>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Reverts the three scalars without raising PropertyChanging or PropertyChanged from
            // this class.
            idValue.CancelEdit();
            documentCommandIDValue.CancelEdit();
            documentSubtypeIDValue.CancelEdit();
        }

        /// <summary>
        /// === IEditableObject implementation ===
        /// <para>Accept the change.</para>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Commits the scalar edit on each EditableValue; no events are raised here either.
            idValue.EndEdit();
            documentCommandIDValue.EndEdit();
            documentSubtypeIDValue.EndEdit();
        }

        #region INotifyPropertyChanged  implementation.
        /// <summary>
        /// Occurs when a value has changed for a property in this instance.
        /// <para>DocumentCommandToSubtype.PropertyChanged</para>
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free add: read the field, combine the new handler into it, and publish with
            // CompareExchange only if the field still holds what was read. If another thread
            // replaced it in between, the loop reads the newer value and combines again, so
            // concurrent adds do not lose a handler.
            add
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler value2;
                PropertyChangedEventHandler current = this.propertyChanged;
                do
                {
                    original = current;
                    value2 = (PropertyChangedEventHandler)Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, value2, original);
                }
                while ((object)current != (object)original);
            }
            // Mirror of add using Delegate.Remove; removing the last handler leaves the field
            // null, and removing one that is absent leaves the list unchanged.
            remove
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler value2;
					PropertyChangedEventHandler current = this.propertyChanged;
                do
                {
                    original = current;
                    value2 = (PropertyChangedEventHandler)Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, value2, original);
                }
                while ((object)current != (object)original);
            }
        }

        /// <summary>
        /// Raise a PropertyChanged event.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // With no subscribers nothing is raised; the setters, AcceptChanges, RejectChanges and
            // the Tags handler all funnel through here.
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, args);
            }
        }
        #endregion

        #region INotifyPropertyChanging implementation.
        /// <summary>
        /// This event is raised to allow attached handlers to take action before the value is changed.
        /// </summary>
        ///<seealso cref="Ultima.Metadata.DocumentCommandToSubtype.PropertyChanging"/>
        public event PropertyChangingEventHandler PropertyChanging
        {
            // Same compare-exchange loop as PropertyChanged.add, on the changing delegate.
            add
            {
                PropertyChangingEventHandler original;
                PropertyChangingEventHandler value2;
                PropertyChangingEventHandler current = this.propertyChanging;
                do
                {
                    original = current;
                    value2 = (PropertyChangingEventHandler)Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChanging, value2, original);
                }
                while ((object)current != (object)original);
            }
            // Same retry loop as the other remove accessor, using Delegate.Remove on the changing
            // delegate.
            remove
            {
                PropertyChangingEventHandler original;
                PropertyChangingEventHandler value2;
					PropertyChangingEventHandler current = this.propertyChanging;
                do
                {
                    original = current;
                    value2 = (PropertyChangingEventHandler)Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChanging, value2, original);
                }
                while ((object)current != (object)original);
            }
        }

        /// <summary>
        /// Raise a PropertyChanging event.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Only the scalar setters, AcceptChanges and RejectChanges raise this event; Tags list
            // changes raise only PropertyChanged.
            if (this.propertyChanging != null)
            {
                this.propertyChanging(this, args);
            }
        }
        #endregion

        /// <summary>
        /// === IEntity implementation ===
        /// <para>Is this entity persisted or new?</para>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            // A plain flag with no change event; it is not counted by IsChanged and not compared
            // by Equals.
            get { return this.saved; }
            set { this.saved = value; }
        }

        /// <summary>
        /// === IEntity implementation ===
        /// <para>Is this entity data required from the database already initialized?</para>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            // Explicit interface member, so it is reachable only through an IEntity reference.
            get { return this.initialized; }
            set { this.initialized = value; }
        }
        #endregion

        #region Property accessors.
        /// <summary>
        /// Name-based access limited to "ID", "DocumentCommandID" and "DocumentSubtypeID"; any
        /// other name, "Tags" included, throws ArgumentOutOfRangeException. Writes go straight to
        /// the EditableValue, so they bypass the property setters and raise no events.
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

        /// <summary>
        /// === IBusinessObject implementation ===
        /// </summary>
        /// <param name="propertyName">Can't be null.</param>
        /// <returns>True is the value has been changed since the last AcceptChanges.</returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // A null name falls to the default branch and throws, as does "Tags", since only the
            // three scalar names have cases.
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case documentCommandIDPropertyName:
                    return IsDocumentCommandIDChanged;
                case documentSubtypeIDPropertyName:
                    return IsDocumentSubtypeIDChanged;
                default:
                    {
                        throw new ArgumentOutOfRangeException("propertyName");
                    }
            }
        }

        /// <summary>
        /// Backs the indexer's getter; the long result is returned boxed as object.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // Reads the EditableValue directly, which yields the same value as the public
                    // getter.
                    return this.idValue.Value;
                case documentCommandIDPropertyName:
                    return this.documentCommandIDValue.Value;
                case documentSubtypeIDPropertyName:
                    return this.documentSubtypeIDValue.Value;
                default:
                    {
                        throw new ArgumentOutOfRangeException("propertyName");
                    }
            }
        }

        /// <summary>
        /// Backs the indexer's setter; it has no equality guard and raises no events.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // The cast unboxes, so the value must be a boxed long: a boxed int throws
                    // InvalidCastException and null throws NullReferenceException.
                    this.idValue.Value = (long)value;
                    break;
                case documentCommandIDPropertyName:
                    this.documentCommandIDValue.Value = (long)value;
                    break;
                case documentSubtypeIDPropertyName:
                    this.documentSubtypeIDValue.Value = (long)value;
                    break;
                default:
                    {
                        throw new ArgumentOutOfRangeException("propertyName");
                    }
            }
        }
        #endregion

        #region Object members.
        /// <summary>
        /// Check for equality.
        /// </summary>
        /// <param name="other">Value to compare.</param>
        /// <returns></returns>
        public override bool Equals(object other)
        {
            // The as-cast turns any object of another type, or null, into null, which the typed
            // overload answers with false.
            return (this.Equals(other as DocumentCommandToSubtype));
        }

        /// <summary>
        /// Check for equality.
        /// </summary>
        /// <param name="other">Value to compare.</param>
        /// <returns></returns>
        public bool Equals(DocumentCommandToSubtype other)
        {
            // Checks run from cheapest to most costly: null, the three scalar EditableValues, then
            // the Tags list.
            if (other == null)
            {
                return false;
            }
            else if (!other.idValue.Equals(this.idValue))
            {
                // Compares whole EditableValue objects, so what counts as equal here is decided by
                // EditableValue.Equals.
                return false;
            }
            else if (!other.documentCommandIDValue.Equals(this.documentCommandIDValue))
            {
                return false;
            }
            else if (!other.documentSubtypeIDValue.Equals(this.documentSubtypeIDValue))
            {
                return false;
            }
            // Child lists.
            else if ((other.Tags == null) != (this.Tags == null))
            {
                // One side having a null list while the other has one is treated as unequal.
                return false;
            }
            else if (other.Tags != null)
            {
                // item count.
                if (other.Tags.Count != this.Tags.Count)
                {
                    // Different counts exit early before the element-by-element comparison.
                    return false;
                }
                // data.
                if (!other.Tags.SequenceEqual(this.Tags))
                {
                    // SequenceEqual compares tags pairwise in list order with their default
                    // equality, so the same tags in a different order make the records unequal.
                    return false;
                }
            }
            // Parent references, Saved and Initialized play no part in equality.
            return true;
        }

        /// <summary>
        /// Hash function.
        /// </summary>
        /// <returns>Something that is unlikely to be duplicated by another value.</returns>
        public override int GetHashCode()
        {
            // XORs a fixed constant with the three scalar hashes; Tags are left out. Because XOR
            // ignores order, records whose three component hashes are a permutation of each other
            // get the same hash, and two equal component hashes cancel out.
            return 19088743 ^ idValue.GetHashCode() ^ documentCommandIDValue.GetHashCode() ^ documentSubtypeIDValue.GetHashCode();
        }
        #endregion

        #region Metadata
        // Metadata.

        // Meta-property for the class.
        private static System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("ID");
        /// <summary>
        /// Each of these args objects is static and reused for every raise of its event, so raising
        /// it allocates nothing.
        /// </summary>
        private static System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("ID");
        private static System.ComponentModel.PropertyChangingEventArgs documentCommandIDPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("DocumentCommandID");
        private static System.ComponentModel.PropertyChangedEventArgs documentCommandIDPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("DocumentCommandID");
        private static System.ComponentModel.PropertyChangingEventArgs documentSubtypeIDPropertyChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs("DocumentSubtypeID");
        private static System.ComponentModel.PropertyChangedEventArgs documentSubtypeIDPropertyChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs("DocumentSubtypeID");
        /// <summary>
        /// A null property name in both args marks a change to all properties; RejectChanges and
        /// AcceptChanges use them.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs =
            new System.ComponentModel.PropertyChangingEventArgs(null);
        private static System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs =
            new System.ComponentModel.PropertyChangedEventArgs(null);

        // Metadata.
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                // The instance accessor forwards to the static one, so each read builds a new
                // descriptor rather than returning a cached one.
                return DocumentCommandToSubtype.StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Static information about the class, obtained from all the descendants.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        static public IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // The Export attribute offers this descriptor to composition under
                // "AllDescriptors", and every read constructs it anew. The class-level Table
                // attribute uses the MapObjectName value, while TableName holds a different name.
                // ID 124 here must match the case in GetDescriptorByID.
                DictionaryDescriptor classDescriptor = new DictionaryDescriptor
                {
                    ID = 124,
                    Name = "DocumentCommandToSubtype",
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype"),
                    Type = typeof(DocumentCommandToSubtype),
                    ImplementedInterfaces = new List<string> { {"IDictionaryRecord"}},
                    TableName = "KERNEL.DOC_CMD_TO_SUBTYPES",
                    MapObjectName = "KERNEL.VDOC_CMD_TO_SUBTYPES",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = @"Document commands for document subtypes.",
                    Guid = new Guid("26c93307-5ca9-f62c-61b9-5aa6b8ca91bb"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = null,
                    ParentProperty = "",
                    FilterProperties = new List<string> {idPropertyName,documentCommandIDPropertyName,documentSubtypeIDPropertyName},
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null
                };


                // Scalar descriptors follow declaration order; the two foreign identities have
                // DefaultValue "-1", matching the constructor's initial values.
                List<DictionaryPropertyDescriptor> scalarProperties = new List<DictionaryPropertyDescriptor>();

                // The ID column name is the property name itself, in step with Column(Name =
                // "ID"), while the other two use the database column names from their Column
                // attributes.
                DictionaryPropertyDescriptor idPropertyDescriptor = new DictionaryPropertyDescriptor
                {
                    ID = 0,
                    Name = DocumentCommandToSubtype.idPropertyName,
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_ID"),
                    Type = PropertyTypes.Integer, // PropertyTypes.Integer
                    ColumnName = DocumentCommandToSubtype.idPropertyName,
                    DefaultValue = "",
                    Comments = @"Identity.",
                    StringSize = 0,
                    IsRequired = true, // Not-null
                    IsTranslatable = false
                };
                // Each descriptor is added as soon as it is built, so the list order is ID,
                // command, subtype.
                scalarProperties.Add(idPropertyDescriptor);

                DictionaryPropertyDescriptor documentCommandIDPropertyDescriptor = new DictionaryPropertyDescriptor
                {
                    ID = 0,
                    Name = DocumentCommandToSubtype.documentCommandIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentCommandID"),
                    Type = PropertyTypes.Integer,
                    ColumnName = "DOC_CMD_OBJ_ID",
                    DefaultValue = "-1",
                    Comments = @"Document command identity.",
                    StringSize = 0,
                    IsRequired = true, // Not-null
                    IsTranslatable = false
                };
                // Column name "DOC_CMD_OBJ_ID" must stay equal to the Column attribute on
                // DocumentCommandID.
                scalarProperties.Add(documentCommandIDPropertyDescriptor);

                DictionaryPropertyDescriptor documentSubtypeIDPropertyDescriptor = new DictionaryPropertyDescriptor
                {
                    ID = 0,
                    Name = DocumentCommandToSubtype.documentSubtypeIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentSubtypeID"),
                    Type = PropertyTypes.Integer,
                    ColumnName = "DOC_SUBTYPE_OBJ_ID",
                    DefaultValue = "-1",
                    Comments = @"Document subtype identity.",
                    StringSize = 0,
                    IsRequired = true, // Not-null
                    IsTranslatable = false
                };
                // Column name "DOC_SUBTYPE_OBJ_ID" must stay equal to the Column attribute on
                // DocumentSubtypeID.
                scalarProperties.Add(documentSubtypeIDPropertyDescriptor);

                // Assigned only after all three scalar descriptors have been added.
                classDescriptor.Properties = scalarProperties;


                // Each reference names in ThisKey the local property that holds the foreign
                // identity, matching ThisKey in the Association attributes.
                List<DictionaryReferenceDescriptor> references = new List<DictionaryReferenceDescriptor>();

                // GetClassDescriptor is a lambda, so the DocumentCommand descriptor is built only
                // when something invokes it, not while this descriptor is being built.
                DictionaryReferenceDescriptor documentCommandReferenceDescriptor = new DictionaryReferenceDescriptor
                {
                    ID = 0,
                    Name = "DocumentCommand",
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentCommand"),
                    Type = "DocumentCommand",
                    ThisKey = documentCommandIDPropertyName,
                    Comments = @"Document command.",
                    GetClassDescriptor = () => DocumentCommand.StaticClassDescriptor
                };
                // The command reference is added before the subtype reference, so the list order
                // is command then subtype.
                references.Add(documentCommandReferenceDescriptor);
                // Same lazy lambda pattern for DocumentSubtype, keyed by DocumentSubtypeID.
                DictionaryReferenceDescriptor documentSubtypeReferenceDescriptor = new DictionaryReferenceDescriptor
                {
                    ID = 0,
                    Name = "DocumentSubtype",
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentSubtype"),
                    Type = "DocumentSubtype",
                    ThisKey = documentSubtypeIDPropertyName,
                    Comments = @"Document subtype.",
                    GetClassDescriptor = () => DocumentSubtype.StaticClassDescriptor
                };
                // Adds the subtype reference as the second entry.
                references.Add(documentSubtypeReferenceDescriptor);
                // The references list is assigned once, after both references have been added.
                classDescriptor.References = references;


                // The one child list, Tags, links back through RefObjectID, the same OtherKey as
                // the Association on the Tags property.
                List<DictionaryListDescriptor> lists = new List<DictionaryListDescriptor>();

                // The list caption uses its own resource key, and the MetadataTag descriptor is
                // built only when the lambda is called.
                DictionaryListDescriptor tagsListDescriptor = new DictionaryListDescriptor
                {
                    Name = "Tags",
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_Tags"),
                    Type = "MetadataTag",
                    OtherKey = "RefObjectID",
                    Comments = @"Metadata tags.",
                    GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                };
                // Tags is the only entry added, so the Lists collection holds exactly one
                // descriptor.
                lists.Add(tagsListDescriptor);

                // Assigned only after the Tags descriptor has been added.
                classDescriptor.Lists = lists;


                // Lookup properties cover the same three names as FilterProperties, each with its
                // own "Lookup__" caption key.
                List<LookupPropertyDescriptor> lookupProperties = new List<LookupPropertyDescriptor>();

                LookupPropertyDescriptor idLookupPropertyDescriptor = new LookupPropertyDescriptor
                {
                    ID = 0,
                    Name = idPropertyName,
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_Lookup__ID"),
                    Comments = null
                };
                // ID is added as the first lookup entry.
                lookupProperties.Add(idLookupPropertyDescriptor);

                LookupPropertyDescriptor documentCommandIDLookupPropertyDescriptor = new LookupPropertyDescriptor
                {
                    ID = 0,
                    Name = documentCommandIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_Lookup__DocumentCommandID"),
                    Comments = null
                };
                // The command identity is added as the second lookup entry.
                lookupProperties.Add(documentCommandIDLookupPropertyDescriptor);

                LookupPropertyDescriptor documentSubtypeIDLookupPropertyDescriptor = new LookupPropertyDescriptor
                {
                    ID = 0,
                    Name = documentSubtypeIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_Lookup__DocumentSubtypeID"),
                    Comments = null
                };
                // The subtype identity is added last, matching the order in FilterProperties.
                lookupProperties.Add(documentSubtypeIDLookupPropertyDescriptor);

                // Assigned only after all three lookup descriptors have been added.
                classDescriptor.LookupProperties = lookupProperties;

                // The caller receives a fresh object on each call, so changes made to it do not
                // affect later reads.
                return classDescriptor;
            }
        }

        /// <summary>
        /// DocumentCommandToSubtype-specific version of ClassDescriptor.GetDescriptorByID().
        /// </summary>
        [Export("DescriptorLocator")]
        static private IBaseDescriptor GetDescriptorByID(long id)
        {
            // Exported as "DescriptorLocator". Its body duplicates StaticClassDescriptor field by
            // field, so any change to one must be repeated in the other or the two will drift
            // apart.
            switch (id)
            {
                case 124:
                    {
                        // This instance is independent of any returned by StaticClassDescriptor;
                        // the two compare equal in content only while both bodies are kept
                        // identical.
                        DictionaryDescriptor classDescriptor = new DictionaryDescriptor
                        {
                            ID = 124,
                            Name = "DocumentCommandToSubtype",
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype"),
                            Type = typeof(DocumentCommandToSubtype),
                            ImplementedInterfaces = new List<string> { {"IDictionaryRecord"}},
                            TableName = "KERNEL.DOC_CMD_TO_SUBTYPES",
                            MapObjectName = "KERNEL.VDOC_CMD_TO_SUBTYPES",
                            SequenceName = "KERNEL.OBJECTS_SEQ",
                            Comments = @"Document commands for document subtypes.",
                            Guid = new Guid("26c93307-5ca9-f62c-61b9-5aa6b8ca91bb"),
                            DisplayFormat = ValueDisplayFormat,
                            IsCached = false,
                            IsSmall = false,
                            IsKernel = true,
                            TransparentTranslation = false,
                            NotificationEnabled = false,
                            DefaultSearchProperty = null,
                            ParentProperty = "",
                            FilterProperties = new List<string> {idPropertyName,documentCommandIDPropertyName,documentSubtypeIDPropertyName},
                            IconName = null,
                            LargeIconName = null,
                            Icon = null,
                            LargeIcon = null
                        };


                        // Same scalar descriptors, defaults and column names as in
                        // StaticClassDescriptor.
                        List<DictionaryPropertyDescriptor> scalarProperties = new List<DictionaryPropertyDescriptor>();

                        DictionaryPropertyDescriptor idPropertyDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = DocumentCommandToSubtype.idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_ID"),
                            Type = PropertyTypes.Integer, // PropertyTypes.Integer
                            ColumnName = DocumentCommandToSubtype.idPropertyName,
                            DefaultValue = "",
                            Comments = @"Identity.",
                            StringSize = 0,
                            IsRequired = true, // Not-null
                            IsTranslatable = false
                        };
                        // Added first, as in StaticClassDescriptor.
                        scalarProperties.Add(idPropertyDescriptor);

                        DictionaryPropertyDescriptor documentCommandIDPropertyDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = DocumentCommandToSubtype.documentCommandIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentCommandID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "DOC_CMD_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = @"Document command identity.",
                            StringSize = 0,
                            IsRequired = true, // Not-null
                            IsTranslatable = false
                        };
                        // Added second, with column "DOC_CMD_OBJ_ID".
                        scalarProperties.Add(documentCommandIDPropertyDescriptor);

                        DictionaryPropertyDescriptor documentSubtypeIDPropertyDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = DocumentCommandToSubtype.documentSubtypeIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentSubtypeID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "DOC_SUBTYPE_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = @"Document subtype identity.",
                            StringSize = 0,
                            IsRequired = true, // Not-null
                            IsTranslatable = false
                        };
                        // Added third, with column "DOC_SUBTYPE_OBJ_ID".
                        scalarProperties.Add(documentSubtypeIDPropertyDescriptor);

                        // Assigned only after the three scalar descriptors are in the list.
                        classDescriptor.Properties = scalarProperties;


                        // Same two lazily resolved references, with the same ThisKey values.
                        List<DictionaryReferenceDescriptor> references = new List<DictionaryReferenceDescriptor>();

                        DictionaryReferenceDescriptor documentCommandReferenceDescriptor = new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "DocumentCommand",
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentCommand"),
                            Type = "DocumentCommand",
                            ThisKey = documentCommandIDPropertyName,
                            Comments = @"Document command.",
                            GetClassDescriptor = () => DocumentCommand.StaticClassDescriptor
                        };
                        // The command reference comes first, as in the static property.
                        references.Add(documentCommandReferenceDescriptor);
                        DictionaryReferenceDescriptor documentSubtypeReferenceDescriptor = new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "DocumentSubtype",
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_DocumentSubtype"),
                            Type = "DocumentSubtype",
                            ThisKey = documentSubtypeIDPropertyName,
                            Comments = @"Document subtype.",
                            GetClassDescriptor = () => DocumentSubtype.StaticClassDescriptor
                        };
                        // The subtype reference comes second.
                        references.Add(documentSubtypeReferenceDescriptor);
                        // Assigned once, after both references have been added.
                        classDescriptor.References = references;


                        // The single Tags list descriptor, again keyed by RefObjectID.
                        List<DictionaryListDescriptor> lists = new List<DictionaryListDescriptor>();

                        DictionaryListDescriptor tagsListDescriptor = new DictionaryListDescriptor
                        {
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = @"Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                        };
                        // Tags is the only entry in this list.
                        lists.Add(tagsListDescriptor);

                        // Assigned only after the Tags descriptor has been added.
                        classDescriptor.Lists = lists;


                        // Same three lookup descriptors in the same order.
                        List<LookupPropertyDescriptor> lookupProperties = new List<LookupPropertyDescriptor>();

                        LookupPropertyDescriptor idLookupPropertyDescriptor = new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_Lookup__ID"),
                            Comments = null
                        };
                        // ID is the first lookup entry.
                        lookupProperties.Add(idLookupPropertyDescriptor);

                        LookupPropertyDescriptor documentCommandIDLookupPropertyDescriptor = new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = documentCommandIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_Lookup__DocumentCommandID"),
                            Comments = null
                        };
                        // The command identity is the second lookup entry.
                        lookupProperties.Add(documentCommandIDLookupPropertyDescriptor);

                        LookupPropertyDescriptor documentSubtypeIDLookupPropertyDescriptor = new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = documentSubtypeIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(DocumentCommandToSubtype).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommandToSubtype_Lookup__DocumentSubtypeID"),
                            Comments = null
                        };
                        // The subtype identity is the last lookup entry.
                        lookupProperties.Add(documentSubtypeIDLookupPropertyDescriptor);

                        // Assigned only after all three lookup descriptors have been added.
                        classDescriptor.LookupProperties = lookupProperties;

                        // Returns the freshly built descriptor for id 124.
                        return classDescriptor;
                    }
                default:
                    // Any id other than 124 gives null rather than throwing.
                    return null;
            }
        }


        #endregion

        #region Miscellaneous
        /// <summary>
        /// Format a string with the current values.
        /// <para>DocumentCommandToSubtype.ToString</para>
        /// </summary>
        /// <returns>String representation of the current value.</returns>
        public override string ToString()
        {
            try
            {
                // The format's placeholders name the three scalar properties, and FormatWith fills
                // them from this instance.
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            }
            catch (System.FormatException e)
            {
                // Only FormatException is caught: it is traced, and a message is returned in place
                // of the formatted text, so ToString does not throw for a bad placeholder; other
                // exceptions still propagate.
                Trace.WriteLine(e.ToString());
                return "DocumentCommandToSubtype.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }

        #endregion

        #region Dynamic ILinkTablename and IDictionaryTablename properties that are of no use when in the concrete object class.
        /// <summary>
        /// Explicit IDictionaryRecord member, reachable only through that interface.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is created on first access, wired to the private get and set methods,
                // and reused afterwards.
                return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
            }
        }

        /// <summary>
        /// This class has no link tables, so every name, null included, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            switch (linkTableName)
            {
                default:
                    {
                        throw new ArgumentOutOfRangeException("linkTableName");
                    }
            }
        }

        /// <summary>
        /// Like SetLinkTable, every name reaches the default branch and throws.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {
                default:
                    {
                        throw new ArgumentOutOfRangeException("linkTableName");
                    }
            }
        }

        /// <summary>
        /// Explicit IDictionaryRecord member; it exposes Tags by name through the lazily created
        /// store.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Created on first access and kept, in the same way as the link-table store.
                return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
            }
        }

        /// <summary>
        /// "Tags" is the only name accepted; any other name throws ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    {
                        // Copies the records into the existing list instead of replacing it, so
                        // the ListChanged handler set up by the constructor stays attached.
                        this.Tags.CopyFrom(dictionaryTableRecords);
                        // Accepting right after the copy makes the loaded tags the unchanged
                        // baseline, so IsChanged does not report them as edits.
                        this.Tags.AcceptChanges();
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException("dictionaryTableName");
                    }
            }
        }

        /// <summary>
        /// Read side of the DictionaryLists store, used for name-based access to the child list.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    {
                        // Returns the live list, so edits through it change this record directly.
                        return this.Tags;
                    }
                default:
                    {
                        // Every name other than "Tags", null included, throws
                        // ArgumentOutOfRangeException.
                        throw new ArgumentOutOfRangeException("dictionaryTableName");
                    }
            }
        }

        #endregion
    }
}
