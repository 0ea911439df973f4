/*
 * Defines the persisted record for a user command: a row of the KERNEL.VUSER_COMMANDS table
 * holding a caption, a Guid string, links to a script, a script group and a parameter mode, two
 * icons, a parameter form and developer comments, plus child lists of tags and caption
 * translations. Each scalar column sits in its own EditableValue, and the record fans every
 * change-tracking, edit, serialization and equality call out to those ten values and, where the
 * code says so, to the two lists. Property setters raise PropertyChanging and then PropertyChanged
 * around the write, and list edits are turned into PropertyChanged for the list name. A static
 * descriptor built from the same names, columns and defaults describes the record to the
 * framework, and name-keyed accessors let generic code read, write and check properties and child
 * lists by string.
 */
using Ultima.EditableObjects;
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.ComponentModel.Composition;
using Ultima.ClassDescriptors;
using Ultima.Localization;

namespace Ultima.Metadata
{
    #region UserCommand class


    /// <summary>
    /// UserCommand class.
    /// </summary>
    [
    Serializable(),
    LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand"),
    Table(Name = "KERNEL.VUSER_COMMANDS")
    ]
    public class UserCommand :
        ICommandInfo,
        IDictionaryRecord,
        ISerializable,
        ICloneable,
        IRevertibleChangeTracking,
        IEditableObject,
        INotifyPropertyChanged,
        INotifyPropertyChanging,
        IEquatable<UserCommand>
    {
        #region Private instance fields
        #region Private "persistent" instance fields

        private EditableValue<long> idValue = default;
        /// <summary>
        /// New records start with this caption. The descriptor's DefaultValue text for Caption
        /// repeats the same literal, so change both together.
        /// </summary>
        private EditableValue<string> captionValue = new EditableValue<string>("Untitled command");
        /// <summary>
        /// A fresh Guid string is generated per instance. Two records built by the default
        /// constructor therefore differ in Guid and are not Equal even when nothing else was set.
        /// The copy and deserialization constructors overwrite this value with the source's.
        /// </summary>
        private EditableValue<string> guidValue = new EditableValue<string>(System.Guid.NewGuid().ToString());
        private EditableValue<long?> scriptIDValue = default;
        /// <summary>
        /// GroupID starts at -1, the same value the descriptor lists as the GroupID default.
        /// </summary>
        private EditableValue<long> groupIDValue = new EditableValue<long>(-1);
        private EditableValue<byte[]> iconValue = default;
        private EditableValue<byte[]> largeIconValue = default;
        /// <summary>
        /// The parameter mode starts at ParameterMode.Constants.None. The descriptor's DefaultValue
        /// text names that same constant, so the two stay paired.
        /// </summary>
        private EditableValue<long> parameterModeIDValue = new EditableValue<long>(ParameterMode.Constants.None);
        private EditableValue<string> parameterFormValue = default;
        private EditableValue<string> devCommentsValue = default;
        #endregion
        #region Private change notification fields

        /// <summary>
        /// Saved and initialized are not read by anything in this class beyond their accessors.
        /// They are written into and read back from the serialized form under the keys "S" and "I".
        /// </summary>
        private bool saved = false;
        private bool initialized = false;

        /// <summary>
        /// Backing delegates for the two events. They are changed only through the compare-and-swap
        /// loops in the event accessors, and each raise method invokes them directly.
        /// </summary>
        private PropertyChangedEventHandler __propertyChanged;
        private PropertyChangingEventHandler __propertyChanging;
        #endregion
        #region Private key/value stores

        /// <summary>
        /// Both stores start as null and are created on first access by the LinkTables and
        /// DictionaryLists getters, which then keep and reuse the same instance.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore = null;
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore = null;
        #endregion
        #endregion
        #region Private static helper fields

        #region ID property change notification helpers

        /// <summary>
        /// The event-argument objects are static and shared by every instance, so a setter that
        /// raises an event allocates nothing. Each holds the same text as the matching name
        /// constant.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs =
            new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs =
            new PropertyChangedEventArgs("ID");
        #endregion
        #region Caption property change notification helpers

        private static PropertyChangingEventArgs captionPropertyChangingArgs =
            new PropertyChangingEventArgs("Caption");
        private static PropertyChangedEventArgs captionPropertyChangedArgs =
            new PropertyChangedEventArgs("Caption");
        #endregion
        #region Guid property change notification helpers

        private static PropertyChangingEventArgs guidPropertyChangingArgs =
            new PropertyChangingEventArgs("Guid");
        private static PropertyChangedEventArgs guidPropertyChangedArgs =
            new PropertyChangedEventArgs("Guid");
        #endregion
        #region ScriptID property change notification helpers

        private static PropertyChangingEventArgs scriptIDPropertyChangingArgs =
            new PropertyChangingEventArgs("ScriptID");
        private static PropertyChangedEventArgs scriptIDPropertyChangedArgs =
            new PropertyChangedEventArgs("ScriptID");
        #endregion
        #region GroupID property change notification helpers

        private static PropertyChangingEventArgs groupIDPropertyChangingArgs =
            new PropertyChangingEventArgs("GroupID");
        private static PropertyChangedEventArgs groupIDPropertyChangedArgs =
            new PropertyChangedEventArgs("GroupID");
        #endregion
        #region Icon property change notification helpers

        private static PropertyChangingEventArgs iconPropertyChangingArgs =
            new PropertyChangingEventArgs("Icon");
        private static PropertyChangedEventArgs iconPropertyChangedArgs =
            new PropertyChangedEventArgs("Icon");
        #endregion
        #region LargeIcon property change notification helpers

        private static PropertyChangingEventArgs largeIconPropertyChangingArgs =
            new PropertyChangingEventArgs("LargeIcon");
        private static PropertyChangedEventArgs largeIconPropertyChangedArgs =
            new PropertyChangedEventArgs("LargeIcon");
        #endregion
        #region ParameterModeID property change notification helpers

        private static PropertyChangingEventArgs parameterModeIDPropertyChangingArgs =
            new PropertyChangingEventArgs("ParameterModeID");
        private static PropertyChangedEventArgs parameterModeIDPropertyChangedArgs =
            new PropertyChangedEventArgs("ParameterModeID");
        #endregion
        #region ParameterForm property change notification helpers

        private static PropertyChangingEventArgs parameterFormPropertyChangingArgs =
            new PropertyChangingEventArgs("ParameterForm");
        private static PropertyChangedEventArgs parameterFormPropertyChangedArgs =
            new PropertyChangedEventArgs("ParameterForm");
        #endregion
        #region DevComments property change notification helpers

        private static PropertyChangingEventArgs devCommentsPropertyChangingArgs =
            new PropertyChangingEventArgs("DevComments");
        private static PropertyChangedEventArgs devCommentsPropertyChangedArgs =
            new PropertyChangedEventArgs("DevComments");
        #endregion
        #region All properties change notification helpers

        /// <summary>
        /// A null property name tells PropertyChanged and PropertyChanging listeners that every
        /// property may have changed. RejectChanges and AcceptChanges raise these as one
        /// notification instead of ten.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs =
            new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs =
            new PropertyChangedEventArgs(null);
        #endregion
        #endregion
        #region Private properties

        /// <summary>
        /// These hold the associated Script, ScriptGroup and ParameterMode objects. The code never
        /// loads them from ScriptID, GroupID or ParameterModeID, and setting the IDs does not touch
        /// them.
        /// </summary>
        private Script __script;
        private ScriptGroup __scriptGroup;
        private ParameterMode __parameterMode;

        #region Tags record list

        /// <summary>
        /// Every constructor assigns this table and subscribes to its ListChanged event, so code
        /// that reads Tags can rely on it being non-null after construction.
        /// </summary>
        private DictionaryTable<MetadataTag> __tags;
        #endregion
        #region CaptionTranslations record list

        /// <summary>
        /// The list behind CaptionTranslations. It is created, subscribed to and serialized in the
        /// same way as the Tags list.
        /// </summary>
        private DictionaryTable<MetadataTranslation> __captionTranslations;
        #endregion
        #endregion
        #region Private constants

        #region ID property string constant

        /// <summary>
        /// These constants are the case labels of every string switch below and the Name of each
        /// property descriptor. A renamed property needs its constant changed too, or the
        /// name-based accessors will throw for it.
        /// </summary>
        private const string idPropertyName = "ID";
        #endregion
        #region Caption property string constant

        private const string captionPropertyName = "Caption";
        #endregion
        #region Guid property string constant

        private const string guidPropertyName = "Guid";
        #endregion
        #region ScriptID property string constant

        private const string scriptIDPropertyName = "ScriptID";
        #endregion
        #region GroupID property string constant

        private const string groupIDPropertyName = "GroupID";
        #endregion
        #region Icon property string constant

        private const string iconPropertyName = "Icon";
        #endregion
        #region LargeIcon property string constant

        private const string largeIconPropertyName = "LargeIcon";
        #endregion
        #region ParameterModeID property string constant

        private const string parameterModeIDPropertyName = "ParameterModeID";
        #endregion
        #region ParameterForm property string constant

        private const string parameterFormPropertyName = "ParameterForm";
        #endregion
        #region DevComments property string constant

        private const string devCommentsPropertyName = "DevComments";
        #endregion
        #endregion
        #region Public constants

        /// <summary>
        /// Display format with cite keys for <see cref="UserCommand"/> values.
        /// </summary>
        public const string ValueDisplayFormat = "{Caption}: {Guid}";
        #endregion
        #region Public constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UserCommand()
            : base()
        {
            // Initialize the record lists.
            this.Tags = new DictionaryTable<MetadataTag>();
            // Hook up an event handler to make sure the list changes are considered changes to this record.
            this.Tags.ListChanged += (s, e) =>
                this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            // The Tags table was just created and hooked the same way. Any ListChanged from either
            // list surfaces as PropertyChanged named "Tags" or "CaptionTranslations". No
            // PropertyChanging is raised for list edits, and the scalar properties' change flags
            // are not affected.
            this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            // Hook up an event handler to make sure the list changes are considered changes to this record.
            this.CaptionTranslations.ListChanged += (s, e) =>
                this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">The source for the copy.</param>
        public UserCommand(UserCommand other)
            : this()
        {
            // When other is null, the result is just a default-constructed record with a new Guid
            // and empty lists. Passing null does not throw.
            if (other != null)
            {
                // Each field gets a new EditableValue built from the source's wrapper rather than
                // sharing it, so editing or accepting changes on the copy leaves the source's
                // wrappers alone. The saved and initialized flags, the associated Script,
                // ScriptGroup and ParameterMode objects, and event subscribers are not carried
                // over. The copy keeps false, null and no subscribers for these.
                idValue = new EditableValue<long>(other.idValue);
                captionValue = new EditableValue<string>(other.captionValue);
                guidValue = new EditableValue<string>(other.guidValue);
                scriptIDValue = new EditableValue<long?>(other.scriptIDValue);
                groupIDValue = new EditableValue<long>(other.groupIDValue);
                iconValue = new EditableValue<byte[]>(other.iconValue);
                largeIconValue = new EditableValue<byte[]>(other.largeIconValue);
                parameterModeIDValue = new EditableValue<long>(other.parameterModeIDValue);
                parameterFormValue = new EditableValue<string>(other.parameterFormValue);
                devCommentsValue = new EditableValue<string>(other.devCommentsValue);

                // Copy the record list Tags
                this.Tags = new DictionaryTable<MetadataTag>();
                // The lists made by this() are replaced here by new tables. CopyFrom fills the new
                // table by passing each source tag to the MetadataTag constructor. The ListChanged
                // handler is attached only after the copy, so filling the list raises no
                // PropertyChanged on the new record.
                this.Tags.CopyFrom(other.Tags, (x) => new MetadataTag(x));
                // Hook up an event handler to make sure the list changes are considered changes to this record.
                this.Tags.ListChanged += (s, e) =>
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                // Copy the record list CaptionTranslations
                this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                // The source's translations are passed one by one to the MetadataTranslation
                // constructor, and only then is the handler attached. The order is the same as for
                // Tags.
                this.CaptionTranslations.CopyFrom(other.CaptionTranslations, (x) => new MetadataTranslation(x));
                // Hook up an event handler to make sure the list changes are considered changes to this record.
                this.CaptionTranslations.ListChanged += (s, e) =>
                    this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            }
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">Serialization information object.</param>
        /// <param name="context">Streaming context object.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected UserCommand(SerializationInfo info, StreamingContext context)
            : base()
        {
            // Deserialize the change notification module.
            saved = info.GetBoolean("S");
            // Read under the same "S" and "I" keys that GetObjectData writes. Renaming a key on
            // one side breaks reading of data written by the other.
            initialized = info.GetBoolean("I");
            // Deserialize the business object dependencies.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            // Each field is read with the same integer index it was written with in GetObjectData,
            // for example 1 for caption and 9 for devComments. Reordering or renumbering these
            // must be done on both sides at once.
            captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            guidValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            scriptIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 3));
            groupIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            iconValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 5));
            largeIconValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 6));
            parameterModeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 7));
            parameterFormValue = new EditableValue<string>(info, new StreamingContext(context.State, 8));
            devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 9));

            // Deserialize the record lists.
            this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            // Hook up an event handler to make sure the list changes are considered changes to this record.
            this.Tags.ListChanged += (s, e) =>
                this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            // Unlike the default constructor, the lists come out of the serialized data rather
            // than being created new. A handler is then attached, so edits after deserialization
            // are again reported as PropertyChanged.
            this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            // Hook up an event handler to make sure the list changes are considered changes to this record.
            this.CaptionTranslations.ListChanged += (s, e) =>
                this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

            // Deserialize associated records.
            this.Script = (Script)info.GetValue("Script", typeof(Script));
            // The associated objects go through their plain setters, so restoring them raises no
            // events. A record serialized without them gets back null for each.
            this.ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
            this.ParameterMode = (ParameterMode)info.GetValue("ParameterMode", typeof(ParameterMode));
        }

        /// <summary>
        /// Method to serialize data to populate a <see cref="SerializationInfo"/> with the data needed to serialize the object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> for this serialization.</param>
        /// <exception cref="SecurityException">The caller does not have the required permission.</exception>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize the change notification module.
            info.AddValue("S", saved);
            // The keys written here are the ones the deserialization constructor reads: "S", "I",
            // the ten indexed field entries, "Tags", "CaptionTranslations", "Script",
            // "ScriptGroup" and "ParameterMode".
            info.AddValue("I", initialized);
            // Serialize the business object dependencies.
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            // The index in the StreamingContext's additional data matches the field's position in
            // the deserialization constructor: 0 for id up through 9 for devComments.
            captionValue.GetObjectData(info, new StreamingContext(context.State, 1));
            guidValue.GetObjectData(info, new StreamingContext(context.State, 2));
            scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            groupIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            iconValue.GetObjectData(info, new StreamingContext(context.State, 5));
            largeIconValue.GetObjectData(info, new StreamingContext(context.State, 6));
            parameterModeIDValue.GetObjectData(info, new StreamingContext(context.State, 7));
            parameterFormValue.GetObjectData(info, new StreamingContext(context.State, 8));
            devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 9));

            // Serialize the record lists.
            info.AddValue("Tags", this.Tags);
            // Both lists are added as whole objects, so their own serialization decides how their
            // records are stored.
            info.AddValue("CaptionTranslations", this.CaptionTranslations);

            // Serialize associated records.
            info.AddValue("Script", this.Script);
            // The associated records are serialized in full along with this record, not just their
            // keys. A null value is written as null and read back as null.
            info.AddValue("ScriptGroup", this.ScriptGroup);
            info.AddValue("ParameterMode", this.ParameterMode);
        }
        #endregion
        #region ICloneable implementation/overrides

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>
        /// <returns>The copy.</returns>
        object ICloneable.Clone()
        {
            // Clone goes through the copy constructor. The clone gets new wrappers and new child
            // lists but none of the original's event subscribers, saved or initialized flags, or
            // associated Script, ScriptGroup and ParameterMode objects.
            return new UserCommand(this);
        }
        #endregion
        #region IRevertibleChangeTracking implementation/overrides

        /// <summary>
        /// Rejects all changes and resets modified properties to their original values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Nothing happens, and no event is raised, when IsChanged is false. Otherwise
            // listeners see one all-properties PropertyChanging before any value is reset.
            if (IsChanged)
            {
                // The ten scalar values, then Tags, then CaptionTranslations are rolled back. The
                // individual setters are bypassed, so no per-property events fire, only the pair
                // of all-properties notifications around the block.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                captionValue.RejectChanges();
                guidValue.RejectChanges();
                scriptIDValue.RejectChanges();
                groupIDValue.RejectChanges();
                iconValue.RejectChanges();
                largeIconValue.RejectChanges();
                parameterModeIDValue.RejectChanges();
                parameterFormValue.RejectChanges();
                devCommentsValue.RejectChanges();

                // Reject changes in the Tags list.
                this.Tags.RejectChanges();

                // Reject changes in the CaptionTranslations list.
                this.CaptionTranslations.RejectChanges();
                // A single PropertyChanged with a null name follows the rollback, so bound
                // listeners re-read every property at once.
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts all changes and commits the current values of all properties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // The IsChanged guard means a record with no pending changes raises no events. After
            // this call IsChanged is false, as long as each wrapper and list clears its own change
            // flag when it accepts.
            if (IsChanged)
            {
                // This is the same pattern as RejectChanges: one all-properties PropertyChanging,
                // then the ten values and both lists commit, then one all-properties
                // PropertyChanged.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                captionValue.AcceptChanges();
                guidValue.AcceptChanges();
                scriptIDValue.AcceptChanges();
                groupIDValue.AcceptChanges();
                iconValue.AcceptChanges();
                largeIconValue.AcceptChanges();
                parameterModeIDValue.AcceptChanges();
                parameterFormValue.AcceptChanges();
                devCommentsValue.AcceptChanges();
                // Accept changes in the Tags list.
                this.Tags.AcceptChanges();

                // Accept changes in the CaptionTranslations list.
                this.CaptionTranslations.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object has changes that have not yet been accepted.
        /// </summary>
        /// <returns>true if the object has changes that have not yet been accepted; otherwise, false.</returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // The bitwise | evaluates every operand with no short-circuit and is true if any
                // of the ten values or either list reports a change. For example, editing only
                // Caption, or only adding a tag, makes the whole record changed.
                return (idValue.IsChanged | captionValue.IsChanged | guidValue.IsChanged | scriptIDValue.IsChanged | groupIDValue.IsChanged | iconValue.IsChanged | largeIconValue.IsChanged | parameterModeIDValue.IsChanged | parameterFormValue.IsChanged | devCommentsValue.IsChanged | this.Tags.IsChanged | this.CaptionTranslations.IsChanged);
            }
        }
        #endregion
        #region IEditableObject implementation/overrides

        /// <summary>
        /// Begins an edit on an object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit on the ten scalar values only. The Tags and CaptionTranslations lists
            // are not told about the edit, and no events are raised here.
            idValue.BeginEdit();
            captionValue.BeginEdit();
            guidValue.BeginEdit();
            scriptIDValue.BeginEdit();
            groupIDValue.BeginEdit();
            iconValue.BeginEdit();
            largeIconValue.BeginEdit();
            parameterModeIDValue.BeginEdit();
            parameterFormValue.BeginEdit();
            devCommentsValue.BeginEdit();
        }

        /// <summary>
        /// Discards changes since the last BeginEdit call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Only the ten scalar values are handed CancelEdit. List edits made since BeginEdit
            // stay in place, and this method itself raises no PropertyChanged.
            idValue.CancelEdit();
            captionValue.CancelEdit();
            guidValue.CancelEdit();
            scriptIDValue.CancelEdit();
            groupIDValue.CancelEdit();
            iconValue.CancelEdit();
            largeIconValue.CancelEdit();
            parameterModeIDValue.CancelEdit();
            parameterFormValue.CancelEdit();
            devCommentsValue.CancelEdit();
        }

        /// <summary>
        /// Pushes changes since the last BeginEdit call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ends the edit on each scalar value in the same order as BeginEdit. The lists are not
            // involved here either.
            idValue.EndEdit();
            captionValue.EndEdit();
            guidValue.EndEdit();
            scriptIDValue.EndEdit();
            groupIDValue.EndEdit();
            iconValue.EndEdit();
            largeIconValue.EndEdit();
            parameterModeIDValue.EndEdit();
            parameterFormValue.EndEdit();
            devCommentsValue.EndEdit();
        }
        #endregion
        #region INotifyPropertyChanged implementation/overrides

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // This is a lock-free subscribe. The code reads the current delegate, builds the
                // combined delegate, and stores it only if the field still holds what was read. If
                // another thread changed the field in between, CompareExchange returns that newer
                // delegate and the loop retries with it.
                PropertyChangedEventHandler handler = this.__propertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)System.Delegate.Combine(comparand, value);
                    // CompareExchange returns the field's value before the swap. The loop ends
                    // once that value equals the comparand, which means the swap actually
                    // happened.
                    handler = Interlocked.CompareExchange(ref this.__propertyChanged, newHandler, comparand);
                } while (handler != comparand);
            }
            remove
            {
                // Unsubscribing uses the same retry loop with Delegate.Remove. Removing a handler
                // that was never added leaves the delegate as it was.
                PropertyChangedEventHandler handler = this.__propertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)System.Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange(ref this.__propertyChanged, newHandler, comparand);
                } while (handler != comparand);
            }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="args">A <see cref="PropertyChangedEventArgs"/> that contains the event data.</param>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // When nobody has subscribed, the field is null and no event is raised. Otherwise
            // every subscriber is called synchronously with this record as sender.
            if (this.__propertyChanged != null)
            {
                this.__propertyChanged(this, args);
            }
        }

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                // This mirrors the PropertyChanged accessors, with the same compare-and-swap loop
                // on the changing delegate.
                PropertyChangingEventHandler handler = this.__propertyChanging;
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = handler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)System.Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange(ref this.__propertyChanging, newHandler, comparand);
                } while (handler != comparand);
            }
            remove
            {
                PropertyChangingEventHandler handler = this.__propertyChanging;
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = handler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)System.Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange(ref this.__propertyChanging, newHandler, comparand);
                } while (handler != comparand);
            }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanging"/> event.
        /// </summary>
        /// <param name="args">A <see cref="PropertyChangingEventArgs"/> that contains the event data.</param>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Called by the setters before a value is written, so subscribers can still read the
            // old value during this event.
            if (this.__propertyChanging != null)
            {
                this.__propertyChanging(this, args);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the record has been saved.
        /// </summary>
        /// <value>
        /// <c>true</c> if the record has been saved; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            // A plain flag with no notification. Setting it does not change IsChanged, and
            // IsChanged does not set it.
            get { return saved; }
            set { saved = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the record has been initialized.
        /// </summary>
        /// <value>
        /// <c>true</c> if the record has been initialized; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            // An explicit IEntity member, reachable only through an IEntity reference. It is not
            // on the class's public surface.
            get { return initialized; }
            set { initialized = value; }
        }
        #endregion
        #region Property getters/setters

        #region ID getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.ID"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.ID"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_ID")]
        [Column(Name="ID", IsPrimaryKey=true, CanBeNull=false)]
        [Browsable(true)]
        public long ID
        {
            get
            {
                // Reads the current value held by the editable wrapper. A value set inside an edit
                // is what comes back here.
                return idValue.Value;
            }
            set
            {
                // When the new value is equal to the current one, no event fires and the change
                // flag is left as is. Setting ID to 5 twice raises the event pair only the first
                // time.
                if (idValue.NotEqualsTo(value))
                {
                    // PropertyChanging fires before the write and PropertyChanged after it, so
                    // listeners see the old value first and then the new one. Every property
                    // setter in this class keeps this order.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region Caption getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.Caption"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.Caption"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_Caption")]
        [Column(Name="CAPTION", CanBeNull=false)]
        [Browsable(true)]
        public string Caption
        {
            get
            {
                return captionValue.Value;
            }
            set
            {
                // Caption is the property marked translatable in the descriptor and the default
                // search property. Its translations live in CaptionTranslations, which this setter
                // does not update.
                if (captionValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(captionPropertyChangingArgs);
                    captionValue.Value = value;
                    OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region Guid getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.Guid"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.Guid"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_Guid")]
        [Column(Name="GUID", CanBeNull=false)]
        [Browsable(true)]
        public string Guid
        {
            get
            {
                return guidValue.Value;
            }
            set
            {
                // The Guid is held as a string and is not checked for format here. Any string,
                // including null, is passed on to the wrapper.
                if (guidValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(guidPropertyChangingArgs);
                    guidValue.Value = value;
                    OnPropertyChanged(guidPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region ScriptID getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.ScriptID"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.ScriptID"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_ScriptID")]
        [Column(Name="SCRIPT_OBJ_ID", CanBeNull=true)]
        [Browsable(true)]
        public long? ScriptID
        {
            get
            {
                // Nullable, so a command with no script returns null. The Script association joins
                // on this value.
                return scriptIDValue.Value;
            }
            set
            {
                // Setting ScriptID changes only the key. The Script object in __script is not
                // reloaded or cleared.
                if (scriptIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(scriptIDPropertyChangingArgs);
                    scriptIDValue.Value = value;
                    OnPropertyChanged(scriptIDPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region GroupID getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.GroupID"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.GroupID"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_GroupID")]
        [Column(Name="SCRIPT_GROUP_ID", CanBeNull=false)]
        [Browsable(true)]
        public long GroupID
        {
            get
            {
                return groupIDValue.Value;
            }
            set
            {
                // Changing the group ID leaves the cached ScriptGroup object as it was, and that
                // object may now describe a different group.
                if (groupIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(groupIDPropertyChangingArgs);
                    groupIDValue.Value = value;
                    OnPropertyChanged(groupIDPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region Icon getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.Icon"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.Icon"/></value>
        [Column(Name="ICON", CanBeNull=true)]
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_Icon")]
        [Browsable(true)]
        public byte[] Icon
        {
            get
            {
                return iconValue.Value;
            }
            set
            {
                // The same guarded pattern applies to the byte array. Whether two arrays count as
                // equal is decided by the wrapper's NotEqualsTo.
                if (iconValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(iconPropertyChangingArgs);
                    iconValue.Value = value;
                    OnPropertyChanged(iconPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region LargeIcon getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.LargeIcon"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.LargeIcon"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_LargeIcon")]
        [Column(Name="LARGE_ICON", CanBeNull=true)]
        [Browsable(true)]
        public byte[] LargeIcon
        {
            get
            {
                return largeIconValue.Value;
            }
            set
            {
                if (largeIconValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(largeIconPropertyChangingArgs);
                    largeIconValue.Value = value;
                    OnPropertyChanged(largeIconPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region ParameterModeID getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.ParameterModeID"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.ParameterModeID"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterModeID")]
        [Column(Name="PARAM_MODE_ID", CanBeNull=false)]
        [Browsable(true)]
        public long ParameterModeID
        {
            get
            {
                return parameterModeIDValue.Value;
            }
            set
            {
                // ParameterModeID is the key for the ParameterMode association. As with the other
                // keys, the associated object is not updated.
                if (parameterModeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(parameterModeIDPropertyChangingArgs);
                    parameterModeIDValue.Value = value;
                    OnPropertyChanged(parameterModeIDPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region ParameterForm getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.ParameterForm"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.ParameterForm"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterForm")]
        [Column(Name="PARAM_FORM", CanBeNull=true)]
        [Browsable(true)]
        public string ParameterForm
        {
            get
            {
                return parameterFormValue.Value;
            }
            set
            {
                // ParameterForm is nullable in its column mapping and optional in the descriptor,
                // so null is a valid value.
                if (parameterFormValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(parameterFormPropertyChangingArgs);
                    parameterFormValue.Value = value;
                    OnPropertyChanged(parameterFormPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region DevComments getters/setters

        /// <summary>
        /// Gets or sets the value of <see cref="UserCommand.DevComments"/>.
        /// </summary>
        /// <value>The value for <see cref="UserCommand.DevComments"/></value>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_DevComments")]
        [Column(Name="DEV_COMMENT", CanBeNull=true)]
        [Browsable(true)]
        public string DevComments
        {
            get
            {
                return devCommentsValue.Value;
            }
            set
            {
                // DevComments follows the same guarded setter pattern. It maps to the DEV_COMMENT
                // column and is optional.
                if (devCommentsValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(devCommentsPropertyChangingArgs);
                    devCommentsValue.Value = value;
                    OnPropertyChanged(devCommentsPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region Script getters/setters

        /// <summary>
        /// Gets the associated <see cref="Script"/> record(s).
        /// </summary>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_Script")]
        [Association(IsForeignKey=true, ThisKey="ScriptID", OtherKey="ID")]
        public Script Script
        {
            // A plain field accessor with no events and no change tracking. Setting Script does
            // not update ScriptID, IsChanged or any serialized key field.
            get { return this.__script; }
            set { this.__script = value; }
        }
        #endregion
        #region ScriptGroup getters/setters

        /// <summary>
        /// Gets the associated <see cref="ScriptGroup"/> record(s).
        /// </summary>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_ScriptGroup")]
        [Association(IsForeignKey=true, ThisKey="GroupID", OtherKey="ID")]
        public ScriptGroup ScriptGroup
        {
            // Same pattern as Script: a plain field store, joined by GroupID to the group's ID.
            get { return this.__scriptGroup; }
            set { this.__scriptGroup = value; }
        }
        #endregion
        #region ParameterMode getters/setters

        /// <summary>
        /// Gets the associated <see cref="ParameterMode"/> record(s).
        /// </summary>
        [LocalizedDisplayName(typeof(UserCommand), "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterMode")]
        [Association(IsForeignKey=true, ThisKey="ParameterModeID", OtherKey="ID")]
        public ParameterMode ParameterMode
        {
            // Stores the associated parameter mode object. It does not alter ParameterModeID.
            get { return this.__parameterMode; }
            set { this.__parameterMode = value; }
        }
        #endregion
        #region Tags getters/setters

        /// <summary>
        /// Tags records.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags
        {
            // Only the constructors assign Tags, through the private setter. SetDictionaryTable
            // refills the existing table rather than replacing it.
            get { return this.__tags; }
            private set { this.__tags = value; }
        }
        #endregion
        #region CaptionTranslations getters/setters

        /// <summary>
        /// Caption translations records.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations
        {
            // CaptionTranslations follows the same rule as Tags, with a private setter used only
            // by the constructors.
            get { return this.__captionTranslations; }
            private set { this.__captionTranslations = value; }
        }
        #endregion
        #endregion
        #region IsPropertyChanged getters/setters

        #region IsIDChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.ID"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.ID"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            // Each IsXChanged getter reports only its own wrapper's flag. IsChanged is the one
            // that also covers the lists.
            get { return idValue.IsChanged; }
        }
        #endregion
        #region IsCaptionChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.Caption"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.Caption"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged
        {
            get { return captionValue.IsChanged; }
        }
        #endregion
        #region IsGuidChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.Guid"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.Guid"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsGuidChanged
        {
            get { return guidValue.IsChanged; }
        }
        #endregion
        #region IsScriptIDChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.ScriptID"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.ScriptID"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsScriptIDChanged
        {
            get { return scriptIDValue.IsChanged; }
        }
        #endregion
        #region IsGroupIDChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.GroupID"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.GroupID"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsGroupIDChanged
        {
            get { return groupIDValue.IsChanged; }
        }
        #endregion
        #region IsIconChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.Icon"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.Icon"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIconChanged
        {
            get { return iconValue.IsChanged; }
        }
        #endregion
        #region IsLargeIconChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.LargeIcon"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.LargeIcon"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLargeIconChanged
        {
            get { return largeIconValue.IsChanged; }
        }
        #endregion
        #region IsParameterModeIDChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.ParameterModeID"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.ParameterModeID"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsParameterModeIDChanged
        {
            get { return parameterModeIDValue.IsChanged; }
        }
        #endregion
        #region IsParameterFormChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.ParameterForm"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.ParameterForm"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsParameterFormChanged
        {
            get { return parameterFormValue.IsChanged; }
        }
        #endregion
        #region IsDevCommentsChanged getter

        /// <summary>
        /// Gets a value indicating whether <see cref="UserCommand.DevComments"/> is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value of <see cref="UserCommand.DevComments"/> is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDevCommentsChanged
        {
            get { return devCommentsValue.IsChanged; }
        }
        #endregion
        #endregion
        #region IBusinessObject implementation/overrides

        /// <summary>
        /// Gets or sets the value of the property with the given name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        public object this[string propertyName]
        {
            // The string indexer routes through GetPropertyValue and SetPropertyValue, so it
            // accepts only the ten scalar names. For example, this["Caption"] works, while
            // this["caption"] or this["Tags"] throws ArgumentOutOfRangeException.
            get { return GetPropertyValue(propertyName); }
            // Writes through the indexer skip the typed setters. They raise no PropertyChanging or
            // PropertyChanged and do not check for an unchanged value.
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the property with the given name is changed.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns><c>true</c> if the property is changed; otherwise, <c>false</c>.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="propertyName"/> is out of range. </exception>
        public bool IsPropertyChanged(string propertyName)
        {
            // The C# string switch is ordinal and case-sensitive. Only the ten scalar names are
            // known here, and list or association names fall to the default case.
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case captionPropertyName:
                    return IsCaptionChanged;
                case guidPropertyName:
                    return IsGuidChanged;
                case scriptIDPropertyName:
                    return IsScriptIDChanged;
                case groupIDPropertyName:
                    return IsGroupIDChanged;
                case iconPropertyName:
                    return IsIconChanged;
                case largeIconPropertyName:
                    return IsLargeIconChanged;
                case parameterModeIDPropertyName:
                    return IsParameterModeIDChanged;
                case parameterFormPropertyName:
                    return IsParameterFormChanged;
                case devCommentsPropertyName:
                    return IsDevCommentsChanged;
                default:
                    // Unknown names throw rather than returning false, so callers must pass one of
                    // the ten property names.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Gets the value of the property with the given name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The property value.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="propertyName"/> is out of range. </exception>
        private object GetPropertyValue(string propertyName)
        {
            // Returns the wrapper's value boxed as object. For ScriptID a null value comes back as
            // null, not as a boxed long.
            switch (propertyName)
            {
                case idPropertyName:
                    return idValue.Value;
                case captionPropertyName:
                    return captionValue.Value;
                case guidPropertyName:
                    return guidValue.Value;
                case scriptIDPropertyName:
                    return scriptIDValue.Value;
                case groupIDPropertyName:
                    return groupIDValue.Value;
                case iconPropertyName:
                    return iconValue.Value;
                case largeIconPropertyName:
                    return largeIconValue.Value;
                case parameterModeIDPropertyName:
                    return parameterModeIDValue.Value;
                case parameterFormPropertyName:
                    return parameterFormValue.Value;
                case devCommentsPropertyName:
                    return devCommentsValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Sets the value of the property with the given name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The property value.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="propertyName"/> is out of range. </exception>
        private void SetPropertyValue(string propertyName, object value)
        {
            // Each case casts value to the property's exact type. A wrong type throws
            // InvalidCastException. For example, this["ID"] = 5 passes a boxed int and throws,
            // while 5L works. Null for ID, GroupID or ParameterModeID throws
            // NullReferenceException on unboxing, but null is accepted for the reference-typed and
            // nullable properties.
            switch (propertyName)
            {
                case idPropertyName:
                    // This writes the wrapper directly, unlike the ID setter, so no notifications
                    // reach bound listeners. The wrapper's own change tracking decides whether
                    // IsIDChanged becomes true.
                    idValue.Value = (long)value;
                    break;
                case captionPropertyName:
                    captionValue.Value = (string)value;
                    break;
                case guidPropertyName:
                    guidValue.Value = (string)value;
                    break;
                case scriptIDPropertyName:
                    // Casting to long? accepts both null and a boxed long, so a script link can be
                    // cleared through the indexer.
                    scriptIDValue.Value = (long?)value;
                    break;
                case groupIDPropertyName:
                    groupIDValue.Value = (long)value;
                    break;
                case iconPropertyName:
                    iconValue.Value = (byte[])value;
                    break;
                case largeIconPropertyName:
                    largeIconValue.Value = (byte[])value;
                    break;
                case parameterModeIDPropertyName:
                    parameterModeIDValue.Value = (long)value;
                    break;
                case parameterFormPropertyName:
                    parameterFormValue.Value = (string)value;
                    break;
                case devCommentsPropertyName:
                    devCommentsValue.Value = (string)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion
        #region IEquatable implementation/overrides

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        /// <returns><c>true</c> if the objects are equal; otherwise, <c>false</c>.</returns>
        public override bool Equals(object other)
        {
            // The as cast turns any non-UserCommand argument, including null, into null, and the
            // typed overload then returns false.
            return Equals(other as UserCommand);
        }

        /// <summary>
        /// Determines whether the specified record is equal to this instance.
        /// </summary>
        /// <param name="other">The record to compare with.</param>
        /// <returns><c>true</c> if the records are equal; otherwise, <c>false</c>.</returns>
        public bool Equals(UserCommand other)
        {
            // Comparison stops at the first difference, field by field in declaration order, then
            // Tags, then CaptionTranslations.
            if (other == null)
                return false;
            // Each wrapper is compared using the wrapper type's own Equals, which decides what
            // counts as equal for these values, including the byte arrays.
            if (!other.idValue.Equals(idValue))
                return false;
            if (!other.captionValue.Equals(captionValue))
                return false;
            if (!other.guidValue.Equals(guidValue))
                return false;
            if (!other.scriptIDValue.Equals(scriptIDValue))
                return false;
            if (!other.groupIDValue.Equals(groupIDValue))
                return false;
            if (!other.iconValue.Equals(iconValue))
                return false;
            if (!other.largeIconValue.Equals(largeIconValue))
                return false;
            if (!other.parameterModeIDValue.Equals(parameterModeIDValue))
                return false;
            if (!other.parameterFormValue.Equals(parameterFormValue))
                return false;
            if (!other.devCommentsValue.Equals(devCommentsValue))
                return false;

            // Compare the Tags list.
            if ((other.Tags == null) != (this.Tags == null))
                return false;
            // Reaching this point means both lists are null or both are non-null, so checking
            // other.Tags alone is enough to know this.Tags is non-null too.
            if (other.Tags != null)
            {
                // The count check is a quick exit. SequenceEqual then compares the tags pairwise
                // in list order, so the same tags in a different order make the records unequal.
                if (other.Tags.Count != this.Tags.Count)
                    return false;
                // SequenceEqual compares elements with their default equality, so how MetadataTag
                // defines Equals decides the result.
                if (!other.Tags.SequenceEqual(this.Tags))
                    return false;
            }

            // Compare the CaptionTranslations list.
            if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null))
                return false;
            // CaptionTranslations is checked the same way as Tags: null-ness, then count, then
            // element-by-element order.
            if (other.CaptionTranslations != null)
            {
                if (other.CaptionTranslations.Count != this.CaptionTranslations.Count)
                    return false;
                if (!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations))
                    return false;
            }
            // True only when all ten values and both lists, in order, match.
            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash XORs a fixed constant with the ten wrapper hashes. Neither list
            // contributes, so records differing only in tags or translations get the same hash but
            // are not Equal. Any setter changes the hash, so a record used as a dictionary key
            // must not be edited while stored there.
            return 0x01234567 ^ idValue.GetHashCode() ^ captionValue.GetHashCode() ^ guidValue.GetHashCode() ^ scriptIDValue.GetHashCode() ^ groupIDValue.GetHashCode() ^ iconValue.GetHashCode() ^ largeIconValue.GetHashCode() ^ parameterModeIDValue.GetHashCode() ^ parameterFormValue.GetHashCode() ^ devCommentsValue.GetHashCode();
        }
        #endregion
        #region IDictionaryRecord implementation/overrides
        #region ClassDescriptor getter

        /// <summary>
        /// Gets the static dictionary table class descriptor for the business object.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            // The instance property returns the static descriptor, which is rebuilt on every call.
            get { return StaticClassDescriptor; }
        }
        #endregion
        #region StaticClassDescriptor getter

        /// <summary>
        /// Gets the dynamic dictionary table class descriptor for the business object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            // Each get builds a new DictionaryDescriptor with new lists and new resource lookups.
            // Nothing is cached, so callers that need it repeatedly should keep the result. The
            // MEF Export attribute publishes this property under the contract name
            // "AllDescriptors".
            get
            {
                // Create property descriptors.
                List<DictionaryPropertyDescriptor> propertyDescriptors =
                    new List<DictionaryPropertyDescriptor>()
                    {
                        new DictionaryPropertyDescriptor()
                        {
                            // Each DefaultValue is a text form of the matching field initializer,
                            // for example "\"Untitled command\"", "-1",
                            // "ParameterMode.Constants.None" and
                            // "System.Guid.NewGuid().ToString()". Empty text is used where the
                            // field has no explicit initializer. Keep these in step with the
                            // initializers.
                            ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ID"), Type = PropertyTypes.Int64, ColumnName = idPropertyName, DefaultValue = "", Comments = "Object identity.", StringSize = 0, IsRequired = true, IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Caption"), Type = PropertyTypes.String, ColumnName = "CAPTION", DefaultValue = "\"Untitled command\"", Comments = "Caption.", StringSize = 0, IsRequired = true, IsTranslatable = true
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = guidPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Guid"), Type = PropertyTypes.String, ColumnName = "GUID", DefaultValue = "System.Guid.NewGuid().ToString()", Comments = "Guid.", StringSize = 0, IsRequired = true, IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = scriptIDPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ScriptID"), Type = PropertyTypes.Int64, ColumnName = "SCRIPT_OBJ_ID", DefaultValue = "", Comments = "Script identity.", StringSize = 0, IsRequired = false, IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = groupIDPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_GroupID"), Type = PropertyTypes.Int64, ColumnName = "SCRIPT_GROUP_ID", DefaultValue = "-1", Comments = "Script group identity.", StringSize = 0, IsRequired = true, IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = iconPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Icon"), Type = PropertyTypes.ByteArray, ColumnName = "ICON", DefaultValue = "", Comments = "Icon.", StringSize = 0, IsRequired = false, IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = largeIconPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_LargeIcon"), Type = PropertyTypes.ByteArray, ColumnName = "LARGE_ICON", DefaultValue = "", Comments = "Large icon.", StringSize = 0, IsRequired = false, IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = parameterModeIDPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterModeID"), Type = PropertyTypes.Int64, ColumnName = "PARAM_MODE_ID", DefaultValue = "ParameterMode.Constants.None", Comments = "Parameters mode identity.", StringSize = 0, IsRequired = true, IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = parameterFormPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterForm"), Type = PropertyTypes.String, ColumnName = "PARAM_FORM", DefaultValue = "", Comments = "Parameters form.", StringSize = 0, IsRequired = false, IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                            ID = 0, Name = devCommentsPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_DevComments"), Type = PropertyTypes.String, ColumnName = "DEV_COMMENT", DefaultValue = "", Comments = "Comments for developers.", StringSize = 0, IsRequired = false, IsTranslatable = false
                        }
                    };


                // Create reference descriptors.
                List<DictionaryReferenceDescriptor> referenceDescriptors =
                    new List<DictionaryReferenceDescriptor>()
                    {
                        new DictionaryReferenceDescriptor()
                        {
                            // Each reference ties a key property (ScriptID, GroupID,
                            // ParameterModeID) to another class. The GetClassDescriptor lambdas
                            // are not run here, so the other classes' descriptors are built only
                            // when a caller invokes them.
                            ID = 0, Name = "Script", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Script"), Type = "Script", ThisKey = scriptIDPropertyName, Comments = "Script.", GetClassDescriptor = () => Metadata.Script.StaticClassDescriptor
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0, Name = "ScriptGroup", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ScriptGroup"), Type = "ScriptGroup", ThisKey = groupIDPropertyName, Comments = "Script group.", GetClassDescriptor = () => Metadata.ScriptGroup.StaticClassDescriptor
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0, Name = "ParameterMode", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterMode"), Type = "ParameterMode", ThisKey = parameterModeIDPropertyName, Comments = "Parameter mode.", GetClassDescriptor = () => Metadata.ParameterMode.StaticClassDescriptor
                        }
                    };


                // Create list descriptors.
                List<DictionaryListDescriptor> listDescriptors =
                    new List<DictionaryListDescriptor>()
                    {
                        new DictionaryListDescriptor()
                        {
                            // Both lists join their child records' RefObjectID to this record's
                            // ID, matching the Association attributes on Tags and
                            // CaptionTranslations.
                            Name = "Tags", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Tags"), Type = "MetadataTag", OtherKey = "RefObjectID", Comments = "Metadata tags.", GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                        },
                        new DictionaryListDescriptor()
                        {
                            Name = "CaptionTranslations", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_CaptionTranslations"), Type = "MetadataTranslation", OtherKey = "RefObjectID", Comments = "Caption translations.", GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                        }
                    };


                // Create lookup property descriptors.
                List<LookupPropertyDescriptor> lookupPropertyDescriptors =
                    new List<LookupPropertyDescriptor>()
                    {
                        new LookupPropertyDescriptor()
                        {
                            // ID and Caption are the two lookup columns. Caption is also the
                            // DefaultSearchProperty set below.
                            ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Lookup__ID"), Comments = null
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Lookup__Caption"), Comments = null
                        }
                    };

                // The descriptor pairs TableName KERNEL.USER_COMMANDS with MapObjectName
                // KERNEL.VUSER_COMMANDS, the table name given in the class's Table attribute.
                // FilterProperties lists eight of the ten properties and leaves out Icon and
                // LargeIcon. ID 196 must equal the case value in GetDescriptorByID.
                return new DictionaryDescriptor()
                {
                    ID = 196, Name = "UserCommand", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand"), Type = typeof(UserCommand), ImplementedInterfaces = new List<string>() { "IDictionaryRecord" }, TableName = "KERNEL.USER_COMMANDS", MapObjectName = "KERNEL.VUSER_COMMANDS", SequenceName = "KERNEL.OBJECTS_SEQ", Comments = "User commands.", Guid = new Guid("3617b0fb-f5e3-c448-d97e-07b941ed0a50"), DisplayFormat = UserCommand.ValueDisplayFormat, IsCached = false, IsSmall = false, IsKernel = true, TransparentTranslation = false, NotificationEnabled = false, DefaultSearchProperty = captionPropertyName, ParentProperty = String.Empty, FilterProperties = new List<string>() { idPropertyName, captionPropertyName, guidPropertyName, scriptIDPropertyName, groupIDPropertyName, parameterModeIDPropertyName, parameterFormPropertyName, devCommentsPropertyName }, IconName = "ClassIcons\\UserCommand.png", LargeIconName = "ClassIcons\\UserCommandLarge.png", Icon = (Bitmap)ResourceHelper.GetObject(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_CmdIcon"), LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_LargeCmdIcon"), Properties = propertyDescriptors, References = referenceDescriptors, Lists = listDescriptors, LookupProperties = lookupPropertyDescriptors
                };
            }
        }

        /// <summary>
        /// Gets the dynamic dictionary table class descriptor for the business object given its ID.
        /// </summary>
        /// <param name="id">The descriptor ID.</param>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Exported to MEF as "DescriptorLocator". It builds the same descriptor as
            // StaticClassDescriptor, but only for a matching ID.
            switch (id)
            {
                // The body repeats StaticClassDescriptor's construction field for field. Any
                // change to names, columns, defaults or flags there has to be made here too, or
                // lookup by ID will describe the class differently.
                case 196:
                    // Create property descriptors.
                    List<DictionaryPropertyDescriptor> propertyDescriptors =
                        new List<DictionaryPropertyDescriptor>()
                        {
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ID"), Type = PropertyTypes.Int64, ColumnName = idPropertyName, DefaultValue = "", Comments = "Object identity.", StringSize = 0, IsRequired = true, IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Caption"), Type = PropertyTypes.String, ColumnName = "CAPTION", DefaultValue = "\"Untitled command\"", Comments = "Caption.", StringSize = 0, IsRequired = true, IsTranslatable = true
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = guidPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Guid"), Type = PropertyTypes.String, ColumnName = "GUID", DefaultValue = "System.Guid.NewGuid().ToString()", Comments = "Guid.", StringSize = 0, IsRequired = true, IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = scriptIDPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ScriptID"), Type = PropertyTypes.Int64, ColumnName = "SCRIPT_OBJ_ID", DefaultValue = "", Comments = "Script identity.", StringSize = 0, IsRequired = false, IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = groupIDPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_GroupID"), Type = PropertyTypes.Int64, ColumnName = "SCRIPT_GROUP_ID", DefaultValue = "-1", Comments = "Script group identity.", StringSize = 0, IsRequired = true, IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = iconPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Icon"), Type = PropertyTypes.ByteArray, ColumnName = "ICON", DefaultValue = "", Comments = "Icon.", StringSize = 0, IsRequired = false, IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = largeIconPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_LargeIcon"), Type = PropertyTypes.ByteArray, ColumnName = "LARGE_ICON", DefaultValue = "", Comments = "Large icon.", StringSize = 0, IsRequired = false, IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = parameterModeIDPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterModeID"), Type = PropertyTypes.Int64, ColumnName = "PARAM_MODE_ID", DefaultValue = "ParameterMode.Constants.None", Comments = "Parameters mode identity.", StringSize = 0, IsRequired = true, IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = parameterFormPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterForm"), Type = PropertyTypes.String, ColumnName = "PARAM_FORM", DefaultValue = "", Comments = "Parameters form.", StringSize = 0, IsRequired = false, IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor()
                            {
                                ID = 0, Name = devCommentsPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_DevComments"), Type = PropertyTypes.String, ColumnName = "DEV_COMMENT", DefaultValue = "", Comments = "Comments for developers.", StringSize = 0, IsRequired = false, IsTranslatable = false
                            }
                        };


                    // Create reference descriptors.
                    List<DictionaryReferenceDescriptor> referenceDescriptors =
                        new List<DictionaryReferenceDescriptor>()
                        {
                            new DictionaryReferenceDescriptor()
                            {
                                ID = 0, Name = "Script", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Script"), Type = "Script", ThisKey = scriptIDPropertyName, Comments = "Script.", GetClassDescriptor = () => Metadata.Script.StaticClassDescriptor
                            },
                            new DictionaryReferenceDescriptor()
                            {
                                ID = 0, Name = "ScriptGroup", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ScriptGroup"), Type = "ScriptGroup", ThisKey = groupIDPropertyName, Comments = "Script group.", GetClassDescriptor = () => Metadata.ScriptGroup.StaticClassDescriptor
                            },
                            new DictionaryReferenceDescriptor()
                            {
                                ID = 0, Name = "ParameterMode", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_ParameterMode"), Type = "ParameterMode", ThisKey = parameterModeIDPropertyName, Comments = "Parameter mode.", GetClassDescriptor = () => Metadata.ParameterMode.StaticClassDescriptor
                            }
                        };


                    // Create list descriptors.
                    List<DictionaryListDescriptor> listDescriptors =
                        new List<DictionaryListDescriptor>()
                        {
                            new DictionaryListDescriptor()
                            {
                                Name = "Tags", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Tags"), Type = "MetadataTag", OtherKey = "RefObjectID", Comments = "Metadata tags.", GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                            },
                            new DictionaryListDescriptor()
                            {
                                Name = "CaptionTranslations", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_CaptionTranslations"), Type = "MetadataTranslation", OtherKey = "RefObjectID", Comments = "Caption translations.", GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                            }
                        };


                    // Create lookup property descriptors.
                    List<LookupPropertyDescriptor> lookupPropertyDescriptors =
                        new List<LookupPropertyDescriptor>()
                        {
                            new LookupPropertyDescriptor()
                            {
                                ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Lookup__ID"), Comments = null
                            },
                            new LookupPropertyDescriptor()
                            {
                                ID = 0, Name = captionPropertyName, Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_Lookup__Caption"), Comments = null
                            }
                        };

                    // Returns a new descriptor whose ID, 196, is the value this case matched.
                    return new DictionaryDescriptor()
                    {
                        ID = 196, Name = "UserCommand", Caption = ResourceHelper.GetString(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand"), Type = typeof(UserCommand), ImplementedInterfaces = new List<string>() { "IDictionaryRecord" }, TableName = "KERNEL.USER_COMMANDS", MapObjectName = "KERNEL.VUSER_COMMANDS", SequenceName = "KERNEL.OBJECTS_SEQ", Comments = "User commands.", Guid = new Guid("3617b0fb-f5e3-c448-d97e-07b941ed0a50"), DisplayFormat = UserCommand.ValueDisplayFormat, IsCached = false, IsSmall = false, IsKernel = true, TransparentTranslation = false, NotificationEnabled = false, DefaultSearchProperty = captionPropertyName, ParentProperty = String.Empty, FilterProperties = new List<string>() { idPropertyName, captionPropertyName, guidPropertyName, scriptIDPropertyName, groupIDPropertyName, parameterModeIDPropertyName, parameterFormPropertyName, devCommentsPropertyName }, IconName = "ClassIcons\\UserCommand.png", LargeIconName = "ClassIcons\\UserCommandLarge.png", Icon = (Bitmap)ResourceHelper.GetObject(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_CmdIcon"), LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(UserCommand).Assembly, "Ultima.Metadata.Classes.Resources", "UserCommand_LargeCmdIcon"), Properties = propertyDescriptors, References = referenceDescriptors, Lists = listDescriptors, LookupProperties = lookupPropertyDescriptors
                    };

            }
            // Any ID other than 196, for example 197, gets null, so the caller can move on to
            // another locator.
            return null;
        }
        #endregion
        #region ToString implementation/overrides

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // ValueDisplayFormat names record properties inside braces, here Caption and Guid, and
            // the text is built by the FormatWith extension applied to this record.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // Only FormatException is caught. It is written to Trace, and the message is
                // returned as the string instead of being rethrown, so ToString does not throw for
                // that case.
                Trace.WriteLine(ex.ToString());
                return "UserCommand.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        #endregion
        #region LinkTables getter

        /// <summary>
        /// Gets a key/value store of link tables for the record.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is created lazily on first access and reused afterwards. It routes
                // reads and writes to GetLinkTable and SetLinkTable.
                return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        /// <summary>
        /// Sets the specified link table.
        /// </summary>
        /// <param name="linkTableName">The link table name.</param>
        /// <param name="linkTableRecords">The link table records.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="linkTableName"/> is out of range. </exception>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // The switch holds only a default case, so every link table name, whatever its value,
            // throws ArgumentOutOfRangeException.
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Gets the specified link table.
        /// </summary>
        /// <param name="linkTableName">The link table name.</param>
        /// <returns>The link table.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="linkTableName"/> is out of range. </exception>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            // There are no cases here either, so any read through LinkTables throws.
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");

            }
        }
        #endregion
        #region DictionaryLists getter

        /// <summary>
        /// Gets a key/value store of dictionary tables for the record.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Created lazily like the link table store. Names are routed to GetDictionaryTable
                // and SetDictionaryTable, which know only "Tags" and "CaptionTranslations".
                return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        /// <summary>
        /// Sets the specified dictionary table.
        /// </summary>
        /// <param name="dictionaryTableName">The dictionary table name.</param>
        /// <param name="dictionaryTableRecords">The dictionary table records.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="dictionaryTableName"/> is out of range. </exception>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // The names are matched with a case-sensitive switch. Any other name, including one
            // differing only in case, throws ArgumentOutOfRangeException.
            switch (dictionaryTableName)
            {
                case "Tags":
                    // The given records go to CopyFrom on the existing Tags table instead of
                    // replacing it. That keeps the ListChanged subscription made in the
                    // constructor attached.
                    this.Tags.CopyFrom(dictionaryTableRecords);
                    // Accepting right after loading clears the table's change state, so records
                    // set this way do not make IsChanged true on their own.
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
        /// Gets the specified dictionary table.
        /// </summary>
        /// <param name="dictionaryTableName">The dictionary table name.</param>
        /// <returns>The dictionary table.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="dictionaryTableName"/> is out of range. </exception>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            // Returns the record's live table rather than a copy. Changes made through the result
            // raise this record's PropertyChanged for that list.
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
        #endregion
        #endregion
    }
    #endregion //UserCommand
}
