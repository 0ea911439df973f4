/*
 * Represents one row of the KERNEL.EXCEPTION_TRANSLATIONS table and its linked per-language texts,
 * and turns that row into an ExceptionTranslationRule through CreateRule. The row holds a
 * description, a type pattern, a message pattern, a regex flag and a sort index. Each of these six
 * columns lives in an EditableValue field. The typed property setters, change tracking, the
 * BeginEdit/CancelEdit/EndEdit cycle, serialization, equality, hashing and the name-based indexer
 * all delegate to those same six fields. Setters raise PropertyChanging before a real change and
 * PropertyChanged after it, and every ListChanged on Texts is forwarded as a PropertyChanged named
 * "Texts". A DictionaryDescriptor is built anew on each request and exported through MEF in two
 * places, a static property and an ID lookup method, and it describes the columns, the link table
 * and the lookup fields to the rest of the framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Data.Linq.Mapping;
using Ultima.ClassDescriptors;
using Ultima.Collections;
using Ultima.EditableObjects;
using Ultima.Exceptions;
using Ultima.Localization;
using Ultima.Queries;

namespace Ultima.Metadata
{
    /// <summary>
    /// Exception translations.
    /// </summary>
    [Serializable]
    [LocalizedDisplayName(typeof(ExceptionTranslation), "Ultima.Metadata.Classes.Resources", "ExceptionTranslation")]
    [Table(Name = "KERNEL.EXCEPTION_TRANSLATIONS")]
    public class ExceptionTranslation : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, System.ComponentModel.IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<ExceptionTranslation>
    {
        #region Static fields and constants
        // Names of the properties.
        private const string idPropertyName = "ID";
        /// <summary>
        /// These name constants, including the ID one above, serve as the case labels in
        /// IsPropertyChanged, GetPropertyValue and SetPropertyValue, as the Name of each descriptor
        /// entry, and as the PropertyName carried by the cached event args. Each must equal the
        /// public property name, because binding consumers match change notifications against the
        /// real property names.
        /// </summary>
        private const string descriptionPropertyName = "Description";
        private const string typePatternPropertyName = "TypePattern";
        private const string messagePatternPropertyName = "MessagePattern";
        private const string useRegexpPropertyName = "UseRegexp";
        private const string sortIndexPropertyName = "SortIndex";
        /// <summary>
        /// Format to use when displaying the object's <see cref="M:System.Object.ToString" /> representation. <para/>
        /// This is used in the <see cref="M:System.Object.ToString" /> method.
        /// </summary>
        public const string ValueDisplayFormat = "{Description}";

        // Event arguments for the change notifications.
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        /// <summary>
        /// The event args are static and built once, so every instance shares them and a setter
        /// allocates nothing when it raises its notification. The Texts notification does not use
        /// this cache and creates new args for each list change.
        /// </summary>
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs(descriptionPropertyName);
        private static PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs(descriptionPropertyName);
        private static PropertyChangingEventArgs typePatternPropertyChangingArgs = new PropertyChangingEventArgs(typePatternPropertyName);
        private static PropertyChangedEventArgs typePatternPropertyChangedArgs = new PropertyChangedEventArgs(typePatternPropertyName);
        private static PropertyChangingEventArgs messagePatternPropertyChangingArgs = new PropertyChangingEventArgs(messagePatternPropertyName);
        private static PropertyChangedEventArgs messagePatternPropertyChangedArgs = new PropertyChangedEventArgs(messagePatternPropertyName);
        private static PropertyChangingEventArgs useRegexpPropertyChangingArgs = new PropertyChangingEventArgs(useRegexpPropertyName);
        private static PropertyChangedEventArgs useRegexpPropertyChangedArgs = new PropertyChangedEventArgs(useRegexpPropertyName);
        private static PropertyChangingEventArgs sortIndexPropertyChangingArgs = new PropertyChangingEventArgs(sortIndexPropertyName);
        private static PropertyChangedEventArgs sortIndexPropertyChangedArgs = new PropertyChangedEventArgs(sortIndexPropertyName);
        /// <summary>
        /// A null property name means "all properties" to PropertyChanging and PropertyChanged
        /// listeners. RejectChanges and AcceptChanges use these two args to announce a whole batch
        /// at once instead of one event per column.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion

        #region Fields
        // State.
        private EditableValue<long> idValue;
        /// <summary>
        /// Each column is wrapped in an EditableValue that exposes the current Value and also
        /// answers IsChanged, RejectChanges, AcceptChanges and the edit calls. Serialization gives
        /// these six fields fixed indexes 0 to 5, in the order they are declared here.
        /// </summary>
        private EditableValue<string> descriptionValue;
        private EditableValue<string> typePatternValue;
        private EditableValue<string> messagePatternValue;
        private EditableValue<bool> useRegexpValue;
        private EditableValue<long> sortIndexValue;

        /// <summary>
        /// These delegate fields back the two events. They change only through the compare-and-swap
        /// loops in the event accessors, and they are never written by GetObjectData, so
        /// subscribers do not survive serialization or cloning.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        private PropertyChangingEventHandler propertyChanging;

        /// <summary>
        /// This flag is exposed through Saved and written to serialization under the key "S".
        /// Nothing in this class reads it to make a decision.
        /// </summary>
        private bool saved;
        /// <summary>
        /// This flag is exposed only through the explicit IEntity.Initialized and is serialized
        /// under the key "I".
        /// </summary>
        private bool initialized;

        /// <summary>
        /// The two stores are created on first access and then cached. They are not serialized, so
        /// after deserialization they are null until something reads LinkTables or DictionaryLists.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        // Link tables.
        private LinkTable<ExceptionTranslationTexts> texts;
        #endregion

        #region Properties
        /// <summary>
        /// Translation ID.
        /// <para>The unique object ID.</para>
        /// </summary>
        [LocalizedDisplayName(typeof(ExceptionTranslation), "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_ID")]
        [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
        [Browsable(true)]
        public long ID
        {
            get
            {
                return this.idValue.Value;
            }
            set
            {
                // The NotEqualsTo guard makes assigning the current value a no-op. For example,
                // setting ID to 5 when it is already 5 raises no events and leaves the field
                // untouched.
                if (this.idValue.NotEqualsTo(value))
                {
                    // The order is fixed: PropertyChanging fires while the old value can still be
                    // read, then the value is assigned, then PropertyChanged fires. A
                    // PropertyChanging handler that throws therefore aborts the set with the old
                    // value kept.
                    OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Translation description.
        /// </summary>
        [LocalizedDisplayName(typeof(ExceptionTranslation), "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Description")]
        [Column(Name = "DESCRIPTION", CanBeNull = false)]
        [Browsable(true)]
        public string Description
        {
            get
            {
                return this.descriptionValue.Value;
            }
            set
            {
                if (this.descriptionValue.NotEqualsTo(value))
                {
                    // This follows the same guarded changing, assign, changed sequence as ID.
                    // Description is also the property that ValueDisplayFormat and
                    // DefaultSearchProperty name.
                    OnPropertyChanging(descriptionPropertyChangingArgs);
                    this.descriptionValue.Value = value;
                    OnPropertyChanged(descriptionPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Type pattern.
        /// </summary>
        [LocalizedDisplayName(typeof(ExceptionTranslation), "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_TypePattern")]
        [Column(Name = "TYPE_PATTERN", CanBeNull = false)]
        [Browsable(true)]
        public string TypePattern
        {
            get
            {
                return this.typePatternValue.Value;
            }
            set
            {
                if (this.typePatternValue.NotEqualsTo(value))
                {
                    // TypePattern is passed unchanged as the first argument of the rule built by
                    // CreateRule.
                    OnPropertyChanging(typePatternPropertyChangingArgs);
                    this.typePatternValue.Value = value;
                    OnPropertyChanged(typePatternPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Message pattern.
        /// </summary>
        [LocalizedDisplayName(typeof(ExceptionTranslation), "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_MessagePattern")]
        [Column(Name = "MESSAGE_PATTERN", CanBeNull = false)]
        [Browsable(true)]
        public string MessagePattern
        {
            get
            {
                return this.messagePatternValue.Value;
            }
            set
            {
                if (this.messagePatternValue.NotEqualsTo(value))
                {
                    // MessagePattern is passed unchanged as the second argument of the rule built
                    // by CreateRule.
                    OnPropertyChanging(messagePatternPropertyChangingArgs);
                    this.messagePatternValue.Value = value;
                    OnPropertyChanged(messagePatternPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Whether use regular expression.
        /// </summary>
        [LocalizedDisplayName(typeof(ExceptionTranslation), "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_UseRegexp")]
        [Column(Name = "USE_REGEXP", CanBeNull = false)]
        [Browsable(true)]
        public bool UseRegexp
        {
            get
            {
                return this.useRegexpValue.Value;
            }
            set
            {
                if (this.useRegexpValue.NotEqualsTo(value))
                {
                    // UseRegexp is passed unchanged to CreateRule, alongside the two patterns.
                    OnPropertyChanging(useRegexpPropertyChangingArgs);
                    this.useRegexpValue.Value = value;
                    OnPropertyChanged(useRegexpPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Sort index.
        /// </summary>
        [LocalizedDisplayName(typeof(ExceptionTranslation), "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_SortIndex")]
        [Column(Name = "SORT_INDEX", CanBeNull = false)]
        [Browsable(true)]
        public long SortIndex
        {
            get
            {
                return this.sortIndexValue.Value;
            }
            set
            {
                if (this.sortIndexValue.NotEqualsTo(value))
                {
                    // SortIndex is passed unchanged to CreateRule as the rule's last argument.
                    OnPropertyChanging(sortIndexPropertyChangingArgs);
                    this.sortIndexValue.Value = value;
                    OnPropertyChanged(sortIndexPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Translation texts.
        /// </summary>
        [Association(ThisKey = "ID", OtherKey = "TranslationID", IsForeignKey = true)]
        public LinkTable<ExceptionTranslationTexts> Texts
        {
            get
            {
                // The getter returns the live LinkTable instance, so callers that edit it change
                // this record directly. Those edits surface through ListChanged as a "Texts"
                // property change.
                return this.texts;
            }
            // The setter is private and only the constructors assign a new table. SetLinkTable
            // copies rows into the existing instance instead, so the ListChanged subscription and
            // the Association mapping keep pointing at the same list.
            private set
            {
                this.texts = value;
            }
        }

        /// <summary>
        /// Whether value of the object's <see cref="ID" /> property has been changed since the object was last saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                // This delegates to the ID field's own tracking. The other Is…Changed properties
                // below follow the same pattern for their own fields.
                return this.idValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether value of the object's <see cref="Description" /> property has been changed since the object was last saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDescriptionChanged
        {
            get
            {
                return this.descriptionValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether value of the object's <see cref="TypePattern" /> property has been changed since the object was last saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsTypePatternChanged
        {
            get
            {
                return this.typePatternValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether value of the object's <see cref="MessagePattern" /> property has been changed since the object was last saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsMessagePatternChanged
        {
            get
            {
                return this.messagePatternValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether value of the object's <see cref="UseRegexp" /> property has been changed since the object was last saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsUseRegexpChanged
        {
            get
            {
                return this.useRegexpValue.IsChanged;
            }
        }

        /// <summary>
        /// Whether value of the object's <see cref="SortIndex" /> property has been changed since the object was last saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsSortIndexChanged
        {
            get
            {
                return this.sortIndexValue.IsChanged;
            }
        }
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ExceptionTranslation()
        {
            // A new record starts with an empty Texts table. The six EditableValue fields are left
            // at their default values here.
            Texts = new LinkTable<ExceptionTranslationTexts>();
            // Every ListChanged event on Texts is re-raised as PropertyChanged("Texts"), with new
            // args each time. The lambda captures this, so the list holds a reference to the
            // record for as long as the list itself is reachable.
            texts.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Texts"));
        }

        /// <summary>
        /// Initializes a new instance that is a copy of other.
        /// </summary>
        /// <param name="other">The other object.</param>
        public ExceptionTranslation(ExceptionTranslation other)
            : this()
        {
            // When other is null, the copy is just a default-constructed record produced by the
            // chained this() call.
            if (other != null)
            {
                // Each column is copied through EditableValue's copy constructor into a new
                // instance, so the copy and the source never share an EditableValue object.
                this.idValue = new EditableValue<long>(other.idValue);
                this.descriptionValue = new EditableValue<string>(other.descriptionValue);
                this.typePatternValue = new EditableValue<string>(other.typePatternValue);
                this.messagePatternValue = new EditableValue<string>(other.messagePatternValue);
                this.useRegexpValue = new EditableValue<bool>(other.useRegexpValue);
                this.sortIndexValue = new EditableValue<long>(other.sortIndexValue);
                // This replaces the empty table created by this(). The handler attached there
                // stays on that earlier table, which this record no longer references.
                Texts = new LinkTable<ExceptionTranslationTexts>();
                // Each row is copied through the ExceptionTranslationTexts copy constructor, so
                // the two records hold distinct row objects.
                Texts.CopyFrom(other.Texts, x => new ExceptionTranslationTexts(x));
                // The forwarding handler is attached to the new table, so edits to the copy's
                // texts raise "Texts" notifications on the copy.
                texts.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Texts"));
            }
        }

        /// <summary>
        /// Initializes a new instance that is generated from <paramref name="info" />.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected ExceptionTranslation(SerializationInfo info, StreamingContext context)
        {
            // This constructor does not chain to this(), so every field it needs is set here. The
            // keys "S" and "I" must match the ones written in GetObjectData.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");

            // Each column reads its entries using a StreamingContext whose Additional value is the
            // column's index, 0 to 5. These indexes must equal the ones GetObjectData uses for the
            // same column, or data serialized earlier will load into the wrong field.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.descriptionValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.typePatternValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            this.messagePatternValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            this.useRegexpValue = new EditableValue<bool>(info, new StreamingContext(context.State, 4));
            this.sortIndexValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));

            // Texts is restored as a whole object under the key "Texts". The cast requires the
            // stored value to be exactly a LinkTable of ExceptionTranslationTexts.
            this.Texts = (LinkTable<ExceptionTranslationTexts>)info.GetValue("Texts", typeof(LinkTable<ExceptionTranslationTexts>));
            #region Internal Events

            // Event subscriptions are not part of the serialized state, so the forwarding handler
            // has to be attached again to the restored table.
            this.texts.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Texts"));
            #endregion
        }

        /// <summary>
        /// Serializes the object into an instance of <see cref="SerializationInfo" />.
        /// </summary>
        /// <param name="info">The object that stores the serialization data.</param>
        /// <param name="context">The preferred context of serialization.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo looks values up by name, so the order of these AddValue calls does
            // not matter. What matters are the names and the context index given to each column.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);

            // Each EditableValue writes its own entries, told apart by the index carried in the
            // context. The indexes must stay in step with the deserializing constructor.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.descriptionValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.typePatternValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.messagePatternValue.GetObjectData(info, new StreamingContext(context.State, 3));
            this.useRegexpValue.GetObjectData(info, new StreamingContext(context.State, 4));
            this.sortIndexValue.GetObjectData(info, new StreamingContext(context.State, 5));

            // Only the Texts table is written besides the flags and the columns. Event handlers
            // and the two lazily built stores are left out.
            info.AddValue("Texts", texts);
        }

        /// <summary>
        /// Clone goes through the copy constructor. The result has copied columns and copied rows,
        /// but none of the original's event subscribers.
        /// </summary>
        object ICloneable.Clone()
        {
            return new ExceptionTranslation(this);
        }
            #endregion
            #region Change management
        /// <summary>
        /// Discards any changes that have been made since the object was created or last saved.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // The IsChanged guard means calling RejectChanges on an unchanged record raises no
            // events at all.
            if (IsChanged)
            {
                // One all-properties notification pair brackets the whole rollback, instead of a
                // separate event for each column.
                OnPropertyChanging(allPropertiesChangingArgs);

                this.idValue.RejectChanges();
                this.descriptionValue.RejectChanges();
                this.typePatternValue.RejectChanges();
                this.messagePatternValue.RejectChanges();
                this.useRegexpValue.RejectChanges();
                this.sortIndexValue.RejectChanges();

                // Texts is rolled back together with the columns, unlike
                // BeginEdit/CancelEdit/EndEdit, which leave Texts alone.
                Texts.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts the current value as the object's original value. <para/>
        /// This mehtod doesn't save the object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // This uses the same guard and the same all-properties event pair as RejectChanges,
            // and it includes Texts. It does not touch the Saved flag.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);

                this.idValue.AcceptChanges();
                this.descriptionValue.AcceptChanges();
                this.typePatternValue.AcceptChanges();
                this.messagePatternValue.AcceptChanges();
                this.useRegexpValue.AcceptChanges();
                this.sortIndexValue.AcceptChanges();

                Texts.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Whether any changes have been made to the object.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // The non-short-circuit | evaluates every IsChanged getter, and the result is true
                // if any one is true. For example, a record whose only change is an added text row
                // still reports true.
                return this.idValue.IsChanged |
                       this.descriptionValue.IsChanged |
                       this.typePatternValue.IsChanged |
                       this.messagePatternValue.IsChanged |
                       this.useRegexpValue.IsChanged |
                       this.sortIndexValue.IsChanged |
                       Texts.IsChanged;
            }
        }

        /// <summary>
        /// Should be called to indicate the beginning of an edit operation.<para/>
        /// Call the <see cref="EndEdit" /> method to finish the edit or the <see cref="CancelEdit" /> method to cancel edit and restore original state;
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // The edit cycle covers only the six columns. Texts is not included, and no
            // PropertyChanging or PropertyChanged events are raised here.
            this.idValue.BeginEdit();
            this.descriptionValue.BeginEdit();
            this.typePatternValue.BeginEdit();
            this.messagePatternValue.BeginEdit();
            this.useRegexpValue.BeginEdit();
            this.sortIndexValue.BeginEdit();
        }

        /// <summary>
        /// Cancels edit(IEditableObject) and restores original state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // CancelEdit raises no change notifications itself, so bound views learn of the
            // restored values only through whatever EditableValue does or through a later refresh.
            this.idValue.CancelEdit();
            this.descriptionValue.CancelEdit();
            this.typePatternValue.CancelEdit();
            this.messagePatternValue.CancelEdit();
            this.useRegexpValue.CancelEdit();
            this.sortIndexValue.CancelEdit();
        }

        /// <summary>
        /// Finishes edit(IEditableObject) and applies the changed data.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // EndEdit forwards to each column in the same order as BeginEdit. It also raises no
            // notifications and leaves Texts alone.
            this.idValue.EndEdit();
            this.descriptionValue.EndEdit();
            this.typePatternValue.EndEdit();
            this.messagePatternValue.EndEdit();
            this.useRegexpValue.EndEdit();
            this.sortIndexValue.EndEdit();
        }

        /// <summary>
        /// Occurs when a property value is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Delegates are immutable, so subscribing means building a combined delegate and
                // publishing it atomically. The loop reads the current handler, combines it with
                // the new one, and tries to swap the result in.
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                    // CompareExchange returns the value it found in the field. If that differs
                    // from assumed, another thread changed the subscriber list in the meantime,
                    // and the loop retries with the fresher value.
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, newHandler, assumed);
                }
                while (handler != assumed);
            }
            remove
            {
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    // Delegate.Remove removes the last matching entry. If value is not subscribed
                    // it returns the list unchanged, so the swap stores the same delegate back and
                    // the loop ends.
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, newHandler, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// This raises synchronously on the caller's thread, and only when there is at least one
        /// subscriber. Setters call it after the assignment, so a handler that throws leaves the
        /// new value in place.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (propertyChanged != null)
                propertyChanged(this, args);
        }

        /// <summary>
        /// Occurs when a property value is to be changed. <para/>
        /// That is before <see cref="PropertyChanged" /> is called.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                PropertyChangingEventHandler handler = propertyChanging;
                PropertyChangingEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref propertyChanging, newHandler, assumed);
                }
                while (handler != assumed);
            }
            remove
            {
                PropertyChangingEventHandler handler = propertyChanging;
                PropertyChangingEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref propertyChanging, newHandler, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// This raises synchronously before a setter assigns. An exception from a handler
        /// propagates out of the setter, and the old value is kept.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (propertyChanging != null)
                propertyChanging(this, args);
        }
        #endregion

        #region Persistance management
        /// <summary>
        /// Gets/sets whether the object has been saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            // Saved is a plain flag with no side effects. Apart from this setter, only the
            // deserializing constructor assigns it.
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
        /// Initialized is reachable only through the IEntity interface. It is serialized under the
        /// key "I" alongside Saved.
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
        #endregion

        #region Reflection
        /// <summary>
        /// Gets/sets the property with the specified name.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                // The indexer accepts only the six column names. "Texts" or any other name throws
                // ArgumentOutOfRangeException from GetPropertyValue.
                return GetPropertyValue(propertyName);
            }
            set
            {
                // Writes through the indexer bypass the typed setters, so they raise no
                // PropertyChanging or PropertyChanged events and skip the NotEqualsTo guard.
                SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Whether the value of specified property has changed since it was created or saved.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            // C# string switches compare ordinally and case-sensitively, so "id" or "Id" is
            // rejected with ArgumentOutOfRangeException, and only "ID" matches.
            switch (propertyName)
            {
                case idPropertyName: return IsIDChanged;
                case descriptionPropertyName: return IsDescriptionChanged;
                case typePatternPropertyName: return IsTypePatternChanged;
                case messagePatternPropertyName: return IsMessagePatternChanged;
                case useRegexpPropertyName: return IsUseRegexpChanged;
                case sortIndexPropertyName: return IsSortIndexChanged;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// This reads straight from the fields. The long and bool values come back boxed as object.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName: return this.idValue.Value;
                case descriptionPropertyName: return this.descriptionValue.Value;
                case typePatternPropertyName: return this.typePatternValue.Value;
                case messagePatternPropertyName: return this.messagePatternValue.Value;
                case useRegexpPropertyName: return this.useRegexpValue.Value;
                case sortIndexPropertyName: return this.sortIndexValue.Value;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// This assigns straight to EditableValue.Value, so it raises no notifications and performs
        /// no equality check.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                // Unboxing needs the exact type. Setting "SortIndex" to a boxed int 5 throws
                // InvalidCastException, so 5L must be passed, and null for a long or bool column
                // throws NullReferenceException.
                case idPropertyName: this.idValue.Value = (long)value; break;
                case descriptionPropertyName: this.descriptionValue.Value = (string)value; break;
                case typePatternPropertyName: this.typePatternValue.Value = (string)value; break;
                case messagePatternPropertyName: this.messagePatternValue.Value = (string)value; break;
                case useRegexpPropertyName: this.useRegexpValue.Value = (bool)value; break;
                case sortIndexPropertyName: this.sortIndexValue.Value = (long)value; break;
                // An unknown name throws before any field is touched, so a failed call leaves the
                // record unchanged.
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion

        #region Equality
        /// <summary>
        /// Whether this instance is equal to other.
        /// </summary>
        public override bool Equals(object other)
        {
            // The as cast yields null for null and for any other type, and the typed Equals then
            // returns false.
            return Equals(other as ExceptionTranslation);
        }

        /// <summary>
        /// Whether this instance is equal to other.
        /// </summary>
        /// <param name="other">The other object.</param>
        public bool Equals(ExceptionTranslation other)
        {
            if (other == null)
                return false;

            // The columns are compared one by one through EditableValue.Equals, and the first
            // mismatch returns false.
            if (!other.idValue.Equals(this.idValue))
                return false;
            if (!other.descriptionValue.Equals(this.descriptionValue))
                return false;
            if (!other.typePatternValue.Equals(this.typePatternValue))
                return false;
            if (!other.messagePatternValue.Equals(this.messagePatternValue))
                return false;
            if (!other.useRegexpValue.Equals(this.useRegexpValue))
                return false;
            if (!other.sortIndexValue.Equals(this.sortIndexValue))
                return false;
            // Both records must either have Texts or both lack it. When both are null, equality
            // rests on the columns alone.
            if ((other.Texts == null) != (Texts == null))
                return false;
            if (other.Texts != null)
            {
                // Comparing counts first is a cheap early exit before walking the lists.
                if (other.Texts.Count != Texts.Count)
                    return false;

                // SequenceEqual compares the rows in order using ExceptionTranslationTexts
                // equality, so the same rows in a different order make the records unequal.
                if (!other.Texts.SequenceEqual(Texts))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Calculates the object's hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash XORs a fixed seed with the six column hashes and leaves Texts out, so
            // records that differ only in texts collide. The hash changes whenever a column
            // changes, so a record should not be mutated while it is held as a key in a hash-based
            // collection.
            return 19088743 ^ idValue.GetHashCode() ^ descriptionValue.GetHashCode() ^ typePatternValue.GetHashCode() ^ messagePatternValue.GetHashCode() ^ useRegexpValue.GetHashCode() ^ sortIndexValue.GetHashCode();
        }
        #endregion

        #region Class Descriptor
        /// <summary>
        /// An <see cref="IClassDescriptor" /> instance describing the class.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                // Each call builds a new descriptor through StaticClassDescriptor. Two calls
                // return different objects, and each call reloads the captions and icons through
                // ResourceHelper.
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// An <see cref="IClassDescriptor" /> instance describing the class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // This is exported under the "AllDescriptors" contract so MEF imports can collect
                // it. It lists all six columns as filter properties, names Description as the
                // default search property, and lists four of the columns as lookup properties.
                return new DictionaryDescriptor()
                {
                    ID = 136,
                    Name = "ExceptionTranslation",
                    Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation"),
                    Type = typeof(ExceptionTranslation),
                    ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
                    TableName = "KERNEL.EXCEPTION_TRANSLATIONS",
                    MapObjectName = "KERNEL.EXCEPTION_TRANSLATIONS",
                    SequenceName = "KERNEL.EXCEPTION_TRANSLATIONS_SEQ",
                    Comments = "Exception translations.",
                    Guid = Guid.Parse("e525542a-58f6-420e-34ae-146f534759e7"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = true,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = true,
                    DefaultSearchProperty = descriptionPropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>() { idPropertyName, descriptionPropertyName, typePatternPropertyName, messagePatternPropertyName, useRegexpPropertyName, sortIndexPropertyName },
                    IconName = "ClassIcons\\ExceptionTranslation.png",
                    LargeIconName = "ClassIcons\\ExceptionTranslationLarge.png",
                    Icon = ResourceHelper.GetObject(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_CmdIcon") as System.Drawing.Image,
                    LargeIcon = ResourceHelper.GetObject(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_LargeCmdIcon") as System.Drawing.Image,
                    Properties = new List<DictionaryPropertyDescriptor>()
                    {
                    new DictionaryPropertyDescriptor()
                    {
                        // Property descriptor IDs are all 0 here. The ID column reuses the name
                        // constant, which matches its Column attribute; the other column names are
                        // literals that must be kept in step with the Column attributes on the
                        // properties.
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_ID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = idPropertyName,
                        DefaultValue = string.Empty,
                        Comments = "Translation ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = descriptionPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Description"),
                        Type = PropertyTypes.String,
                        ColumnName = "DESCRIPTION",
                        DefaultValue = string.Empty,
                        Comments = "Translation description.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = typePatternPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_TypePattern"),
                        Type = PropertyTypes.String,
                        ColumnName = "TYPE_PATTERN",
                        DefaultValue = string.Empty,
                        Comments = "Type pattern.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = messagePatternPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_MessagePattern"),
                        Type = PropertyTypes.String,
                        ColumnName = "MESSAGE_PATTERN",
                        DefaultValue = string.Empty,
                        Comments = "Message pattern.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = useRegexpPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_UseRegexp"),
                        Type = PropertyTypes.Boolean,
                        ColumnName = "USE_REGEXP",
                        DefaultValue = string.Empty,
                        Comments = "Whether use regular expression.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = sortIndexPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_SortIndex"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "SORT_INDEX",
                        DefaultValue = string.Empty,
                        Comments = "Sort index.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    },
                    LinkTables = new List<DictionaryLinkTableDescriptor>()
                    {
                    new DictionaryLinkTableDescriptor()
                    {
                        // OtherKey "TranslationID" matches the Association attribute on Texts.
                        // GetClassDescriptor is a lambda, so the descriptor for the texts class is
                        // built only when something asks for it.
                        ID = 0,
                        Name = "Texts",
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Texts"),
                        Type = "ExceptionTranslationTexts",
                        OtherKey = "TranslationID",
                        Comments = "Translation texts.",
                        GetClassDescriptor = () => ExceptionTranslationTexts.StaticClassDescriptor,
                    },
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>()
                    {
                    new LookupPropertyDescriptor()
                    {
                        // Only ID, Description, TypePattern and MessagePattern are lookup
                        // properties. UseRegexp and SortIndex appear as filter properties but not
                        // here.
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Lookup__ID"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = descriptionPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Lookup__Description"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = typePatternPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Lookup__TypePattern"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = messagePatternPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Lookup__MessagePattern"),
                        Comments = null,
                    },
                    },
                };
            }
        }

        /// <summary>
        /// This private static method is exported to MEF under the "DescriptorLocator" contract. It
        /// returns a descriptor for id 136 and null for any other id.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                // This builds the same descriptor as StaticClassDescriptor, field for field, so
                // any change to one must be repeated in the other.
                case 136: return new DictionaryDescriptor()
                {
                    ID = 136,
                    Name = "ExceptionTranslation",
                    Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation"),
                    Type = typeof(ExceptionTranslation),
                    ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
                    TableName = "KERNEL.EXCEPTION_TRANSLATIONS",
                    MapObjectName = "KERNEL.EXCEPTION_TRANSLATIONS",
                    SequenceName = "KERNEL.EXCEPTION_TRANSLATIONS_SEQ",
                    Comments = "Exception translations.",
                    Guid = Guid.Parse("e525542a-58f6-420e-34ae-146f534759e7"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = true,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = true,
                    DefaultSearchProperty = descriptionPropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>() { idPropertyName, descriptionPropertyName, typePatternPropertyName, messagePatternPropertyName, useRegexpPropertyName, sortIndexPropertyName },
                    IconName = "ClassIcons\\ExceptionTranslation.png",
                    LargeIconName = "ClassIcons\\ExceptionTranslationLarge.png",
                    Icon = ResourceHelper.GetObject(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_CmdIcon") as System.Drawing.Image,
                    LargeIcon = ResourceHelper.GetObject(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_LargeCmdIcon") as System.Drawing.Image,
                    Properties = new List<DictionaryPropertyDescriptor>()
                    {
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_ID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = idPropertyName,
                        DefaultValue = string.Empty,
                        Comments = "Translation ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = descriptionPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Description"),
                        Type = PropertyTypes.String,
                        ColumnName = "DESCRIPTION",
                        DefaultValue = string.Empty,
                        Comments = "Translation description.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = typePatternPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_TypePattern"),
                        Type = PropertyTypes.String,
                        ColumnName = "TYPE_PATTERN",
                        DefaultValue = string.Empty,
                        Comments = "Type pattern.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = messagePatternPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_MessagePattern"),
                        Type = PropertyTypes.String,
                        ColumnName = "MESSAGE_PATTERN",
                        DefaultValue = string.Empty,
                        Comments = "Message pattern.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = useRegexpPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_UseRegexp"),
                        Type = PropertyTypes.Boolean,
                        ColumnName = "USE_REGEXP",
                        DefaultValue = string.Empty,
                        Comments = "Whether use regular expression.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor()
                    {
                        ID = 0,
                        Name = sortIndexPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_SortIndex"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "SORT_INDEX",
                        DefaultValue = string.Empty,
                        Comments = "Sort index.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    },
                    LinkTables = new List<DictionaryLinkTableDescriptor>()
                    {
                    new DictionaryLinkTableDescriptor()
                    {
                        ID = 0,
                        Name = "Texts",
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Texts"),
                        Type = "ExceptionTranslationTexts",
                        OtherKey = "TranslationID",
                        Comments = "Translation texts.",
                        GetClassDescriptor = () => ExceptionTranslationTexts.StaticClassDescriptor,
                    },
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>()
                    {
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Lookup__ID"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = descriptionPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Lookup__Description"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = typePatternPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Lookup__TypePattern"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = messagePatternPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ExceptionTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslation_Lookup__MessagePattern"),
                        Comments = null,
                    },
                    },
                };

                // Any id other than 136 yields null rather than an exception.
                default: return null;
            }
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Gets a <see cref="string" />.
        /// </summary>
        public override string ToString()
        {
            // FormatWith fills the ValueDisplayFormat template from this record, so the displayed
            // text is built from the Description property that the template names.
            try
            {
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            }
            catch (FormatException e)
            {
                // A FormatException is written to Trace in full, and its message is returned
                // inside the text, so ToString does not throw for a bad format. Other exception
                // types still propagate.
                Trace.WriteLine(e.ToString());
                return "ExceptionTranslation.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }
        #endregion

        #region Link Tables
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is created on the first read and then reused. It wraps GetLinkTable
                // and SetLinkTable, so every read or write through it reaches the switch below.
                return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        /// <summary>
        /// Only "Texts" is accepted here; any other link table name throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            switch (linkTableName)
            {
                // The rows are copied into the existing Texts instance, which keeps its
                // ListChanged subscription. AcceptChanges is then called so the loaded rows form
                // the accepted baseline instead of counting as pending changes.
                case "Texts": Texts.CopyFrom(linkTableRecords); Texts.AcceptChanges(); break;
                default: throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// This returns the live Texts list, not a copy, so changes made through the returned
        /// interface affect this record.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {
                case "Texts": return Texts;
                default: throw new ArgumentOutOfRangeException("linkTableName");
            }
        }
        #endregion

        #region Dictionary Tables
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // This uses the same lazy pattern as LinkTables. The record has no dictionary
                // tables, so any get or set through this store throws.
                return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        /// <summary>
        /// No names are accepted, so every call throws ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// No names are accepted, so every read throws ArgumentOutOfRangeException.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        #endregion

        /// <summary>
        /// Creates a new <see cref="ExceptionTranslationRule"/> basing on this translation.
        /// </summary>
        /// <returns>
        /// The new <see cref="ExceptionTranslationRule"/> instance.
        /// </returns>
        public ExceptionTranslationRule CreateRule()
        {
            // Texts becomes a new dictionary that maps LanguageID to Text. For example, rows (1,
            // "A") and (2, "B") give {1: "A", 2: "B"}, and empty Texts gives an empty dictionary.
            // Two rows with the same LanguageID make ToDictionary throw ArgumentException, and
            // later edits to Texts do not affect a rule that has already been built.
            return new ExceptionTranslationRule(TypePattern, MessagePattern, Texts.ToDictionary(t => t.LanguageID, t => t.Text), UseRegexp, SortIndex);
        }
    }
}
