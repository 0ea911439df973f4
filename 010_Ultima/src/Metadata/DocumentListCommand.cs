/*
 * Holds one row of document list commands as an editable, change-tracked record. Each of the eight
 * column properties reads and writes an EditableValue wrapper. The setters, the string indexer,
 * the IsXxxChanged flags, equality, hashing, copying and serialization all share those wrappers.
 * The three child lists are DictionaryTable instances whose ListChanged events are re-raised as
 * PropertyChanged. BeginEdit, CancelEdit and EndEdit reach only the column wrappers, while
 * AcceptChanges and RejectChanges also reach the lists. A class descriptor listing columns,
 * references, lists and lookups is rebuilt on every request and exported through two MEF
 * contracts.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Runtime.Serialization;
using Ultima.Localization;
using Ultima.EditableObjects;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Drawing;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata
{
    /// <summary>Document list commands.</summary>
    [Serializable]
    [Table(Name = "KERNEL.VDOCLIST_COMMANDS")]
    [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand")]
    public class DocumentListCommand : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentListCommand>, ICommandInfo
    {
        #region property names
        /// <summary>
        /// Names accepted by IsPropertyChanged, GetPropertyValue and SetPropertyValue, and so by
        /// the indexer. The switches compare them case-sensitively, so each must equal the public
        /// property name exactly. For example, "ScriptId" instead of "ScriptID" falls to the
        /// default branch and throws ArgumentOutOfRangeException. The PropertyChanging and
        /// PropertyChanged args below use their own string literals, so renaming a property means
        /// updating both places.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string captionPropertyName = "Caption";
        private const string scriptIDPropertyName = "ScriptID";
        private const string groupIDPropertyName = "GroupID";
        private const string parameterModeIDPropertyName = "ParameterModeID";
        private const string parameterFormPropertyName = "ParameterForm";
        private const string devCommentPropertyName = "DevComment";
        private const string iconPropertyName = "Icon";
        #endregion

        /// <summary>Display format used by ToString.</summary>
        public const string ValueDisplayFormat = "{ID}, {Caption}";

        #region fields
        /// <summary>
        /// Backing store for the eight column properties; each wrapper holds a column's value and
        /// its change state. The typed setters, the indexer, the change flags, Equals, GetHashCode,
        /// the copy constructor and the serialization pair all read or replace these fields
        /// directly. A new column therefore needs a wrapper here and an entry in every one of those
        /// places.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> captionValue;
        /// <summary>
        /// Nullable because SCRIPT_OBJ_ID allows null. The indexer setter casts with (long?), so
        /// passing null clears it.
        /// </summary>
        private EditableValue<long?> scriptIDValue;
        /// <summary>
        /// The default constructor starts this at -1, matching the "-1" DefaultValue text in both
        /// descriptor builders.
        /// </summary>
        private EditableValue<long> groupIDValue;
        /// <summary>
        /// The default constructor starts this at ParameterMode.Constants.None; the descriptors
        /// record the same default as the literal text "ParameterMode.Constants.None".
        /// </summary>
        private EditableValue<long> parameterModeIDValue;
        private EditableValue<string> parameterFormValue;
        private EditableValue<string> devCommentValue;
        /// <summary>
        /// Raw bytes for the ICON column. The descriptors declare it as PropertyTypes.Image and
        /// leave it out of FilterProperties.
        /// </summary>
        private EditableValue<byte[]> iconValue;
        /// <summary>
        /// Read and written only through Saved, and restored from key "S" on deserialization. The
        /// edit and change-tracking methods leave it alone, and Equals ignores it.
        /// </summary>
        private bool saved;
        /// <summary>
        /// Backs the explicit IEntity.Initialized property and is serialized under key "I". Like
        /// saved, it is untouched by AcceptChanges, RejectChanges, the edit methods and the copy
        /// constructor.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Created on the first read of IDictionaryRecord.LinkTables and never serialized, so a
        /// deserialized or cloned instance builds its own store on demand.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        /// <summary>
        /// Created on the first read of IDictionaryRecord.DictionaryLists; it routes name-based
        /// reads and writes to GetDictionaryTable and SetDictionaryTable.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        #endregion

        /// <summary>Identity.</summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_ID")]
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        public long ID
        {
            get { return idValue.Value; }
            set
            {
                // NotEqualsTo guards the notifications: assigning the value already held raises
                // neither event and leaves the wrapper untouched. The order is changing, then
                // assign, then changed, so listeners see the old value during PropertyChanging and
                // the new one during PropertyChanged. Every column setter below follows these same
                // three steps.
                if (idValue.NotEqualsTo(value))
                {
                    // Uses the static cached args rather than allocating new ones on each change.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>Caption.</summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_Caption")]
        [Column(Name = "CAPTION", CanBeNull = false)]
        public string Caption
        {
            get { return captionValue.Value; }
            set
            {
                // Caption is the translatable column and the default search property in the
                // descriptor. Its per-language texts live in CaptionTranslations, which this
                // setter does not touch.
                if (captionValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(captionPropertyChangingArgs);
                    captionValue.Value = value;
                    OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }

        /// <summary>Script identity.</summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_ScriptID")]
        [Column(Name = "SCRIPT_OBJ_ID", CanBeNull = true)]
        public long? ScriptID
        {
            get { return scriptIDValue.Value; }
            set
            {
                // Changing ScriptID does not update the Script association property. The two stay
                // in step only if whoever assigns one also assigns the other.
                if (scriptIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(scriptIDPropertyChangingArgs);
                    scriptIDValue.Value = value;
                    OnPropertyChanged(scriptIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>Script group identity.</summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_GroupID")]
        [Column(Name = "SCRIPT_GROUP_ID", CanBeNull = false)]
        public long GroupID
        {
            get { return groupIDValue.Value; }
            set
            {
                // GroupID and the ScriptGroup association are likewise independent; this setter
                // leaves ScriptGroup as it was.
                if (groupIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(groupIDPropertyChangingArgs);
                    groupIDValue.Value = value;
                    OnPropertyChanged(groupIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>Parameter mode ID.</summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_ParameterModeID")]
        [Column(Name = "PARAM_MODE_ID", CanBeNull = false)]
        public long ParameterModeID
        {
            get { return parameterModeIDValue.Value; }
            set
            {
                // Before any assignment, the getter returns the value the default constructor
                // seeded, ParameterMode.Constants.None.
                if (parameterModeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(parameterModeIDPropertyChangingArgs);
                    parameterModeIDValue.Value = value;
                    OnPropertyChanged(parameterModeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>Parameter form.</summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_ParameterForm")]
        [Column(Name = "PARAM_FORM", CanBeNull = true)]
        public string ParameterForm
        {
            get { return parameterFormValue.Value; }
            set
            {
                // Nullable text column (CanBeNull = true), marked not required in the descriptor,
                // so null is an expected value here.
                if (parameterFormValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(parameterFormPropertyChangingArgs);
                    parameterFormValue.Value = value;
                    OnPropertyChanged(parameterFormPropertyChangedArgs);
                }
            }
        }

        /// <summary>Developer comments.</summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_DevComment")]
        [Column(Name = "DEV_COMMENT", CanBeNull = true)]
        public string DevComment
        {
            get { return devCommentValue.Value; }
            set
            {
                // Nullable free-text column, not required and not translatable according to the
                // descriptor.
                if (devCommentValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(devCommentPropertyChangingArgs);
                    devCommentValue.Value = value;
                    OnPropertyChanged(devCommentPropertyChangedArgs);
                }
            }
        }

        /// <summary>Icon.</summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_Icon")]
        [Column(Name = "ICON", CanBeNull = true)]
        public byte[] Icon
        {
            get { return iconValue.Value; }
            set
            {
                // For the byte array, NotEqualsTo alone decides whether a newly assigned array
                // counts as a change; the setter adds no comparison of its own.
                if (iconValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(iconPropertyChangingArgs);
                    iconValue.Value = value;
                    OnPropertyChanged(iconPropertyChangedArgs);
                }
            }
        }

        #region ID PropertyChangingEventArgs / PropertyChangedEventArgs.
        /// <summary>
        /// Shared by every instance and reused on each change instead of being allocated. The
        /// string must equal the property name, because listeners match on it.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        #endregion
        #region Caption PropertyChangingEventArgs / PropertyChangedEventArgs.
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");
        #endregion
        #region ScriptID PropertyChangingEventArgs / PropertyChangedEventArgs.
        private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs("ScriptID");
        private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs("ScriptID");
        #endregion
        #region GroupID PropertyChangingEventArgs / PropertyChangedEventArgs.
        private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs("GroupID");
        private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs("GroupID");
        #endregion
        #region ParameterModeID PropertyChangingEventArgs / PropertyChangedEventArgs.
        private static PropertyChangingEventArgs parameterModeIDPropertyChangingArgs = new PropertyChangingEventArgs("ParameterModeID");
        private static PropertyChangedEventArgs parameterModeIDPropertyChangedArgs = new PropertyChangedEventArgs("ParameterModeID");
        #endregion
        #region ParameterForm PropertyChangingEventArgs / PropertyChangedEventArgs.
        private static PropertyChangingEventArgs parameterFormPropertyChangingArgs = new PropertyChangingEventArgs("ParameterForm");
        private static PropertyChangedEventArgs parameterFormPropertyChangedArgs = new PropertyChangedEventArgs("ParameterForm");
        #endregion
        #region DevComment PropertyChangingEventArgs / PropertyChangedEventArgs.
        private static PropertyChangingEventArgs devCommentPropertyChangingArgs = new PropertyChangingEventArgs("DevComment");
        private static PropertyChangedEventArgs devCommentPropertyChangedArgs = new PropertyChangedEventArgs("DevComment");
        #endregion
        #region Icon PropertyChangingEventArgs / PropertyChangedEventArgs.
        private static PropertyChangingEventArgs iconPropertyChangingArgs = new PropertyChangingEventArgs("Icon");
        private static PropertyChangedEventArgs iconPropertyChangedArgs = new PropertyChangedEventArgs("Icon");
        #endregion
        #region All properties PropertyChangingEventArgs / PropertyChangedEventArgs.
        /// <summary>
        /// A null property name is the INotifyPropertyChanged convention for "every property
        /// changed". AcceptChanges and RejectChanges raise these once around a bulk reset instead
        /// of one event per column.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion

        #region Associations

        /// <summary>Script.</summary>
        [Association(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_Script")]
        public Script Script { get; set; }

        /// <summary>Script group.</summary>
        [Association(IsForeignKey = true, ThisKey = "GroupID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DocumentListCommand), "Ultima.Metadata.Classes.Resources", "DocumentListCommand_ScriptGroup")]
        public ScriptGroup ScriptGroup { get; set; }

        /// <summary>Metadata tags.</summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags { get; private set; }

        /// <summary>Command document types.</summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "DocumentListCommandID")]
        public DictionaryTable<DocumentListCommandToType> DocumentTypes { get; private set; }

        /// <summary>Caption translations.</summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }
        #region Table lists

        /// <summary>
        /// Item copiers used by the copy constructor. Each builds a new item through its type's
        /// copy constructor, so the cloned tables do not hold the source's item objects. They
        /// capture nothing, so a single static delegate serves every instance.
        /// </summary>
        private static Func<MetadataTag, MetadataTag> copyTags = new Func<MetadataTag, MetadataTag>(x => new MetadataTag(x));
        private static Func<DocumentListCommandToType, DocumentListCommandToType> copyDocumentTypes = new Func<DocumentListCommandToType, DocumentListCommandToType>(x => new DocumentListCommandToType(x));
        private static Func<MetadataTranslation, MetadataTranslation> copyCaptionTranslations = new Func<MetadataTranslation, MetadataTranslation>(x => new MetadataTranslation(x));
        #endregion
        #endregion
        #region change tracking

        /// <summary>Identity.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            // Reports only this column's wrapper. IsChanged ORs it with the other columns and the
            // three lists, and IsPropertyChanged("ID") lands here.
            get { return idValue.IsChanged; }
        }

        /// <summary>Caption.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged
        {
            get { return captionValue.IsChanged; }
        }

        /// <summary>Script identity.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsScriptIDChanged
        {
            // Tracks the key column only; replacing the Script association object is not reflected
            // here.
            get { return scriptIDValue.IsChanged; }
        }

        /// <summary>Script group identity.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsGroupIDChanged
        {
            // Tracks GroupID only; the ScriptGroup object is not watched.
            get { return groupIDValue.IsChanged; }
        }

        /// <summary>Parameter mode ID.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsParameterModeIDChanged
        {
            get { return parameterModeIDValue.IsChanged; }
        }

        /// <summary>Parameter form.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsParameterFormChanged
        {
            get { return parameterFormValue.IsChanged; }
        }

        /// <summary>Developer comments.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDevCommentChanged
        {
            get { return devCommentValue.IsChanged; }
        }

        /// <summary>Icon.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIconChanged
        {
            // Reads the Icon wrapper; both IsChanged and IsPropertyChanged("Icon") depend on it.
            get { return iconValue.IsChanged; }
        }
        #endregion

        #region default constructor

        /// <summary>Document list commands.</summary>
        public DocumentListCommand()
        {
            // Only these two wrappers are seeded here. Their values, -1 and
            // ParameterMode.Constants.None, match the DefaultValue texts in both descriptor
            // builders, so a changed default should be mirrored in both places.
            groupIDValue = new EditableValue<long>(-1);
            parameterModeIDValue = new EditableValue<long>(ParameterMode.Constants.None);
            Tags = new DictionaryTable<MetadataTag>();
            // The lambda turns any change to the list into PropertyChanged("Tags"), so one
            // listener on this object sees both column and list edits. The handler is created per
            // instance, unlike the cached column args.
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            DocumentTypes = new DictionaryTable<DocumentListCommandToType>();
            // Relayed under "DocumentTypes"; each relayed name must equal its property name for
            // bindings to the lists to refresh.
            DocumentTypes.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("DocumentTypes"));
            CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }
        #endregion

        #region copy constructor

        /// <summary>Document list commands.</summary>
        public DocumentListCommand(DocumentListCommand other)
            : this()
        {
            // A null source leaves the instance exactly as the default constructor built it.
            // Otherwise the fields are replaced directly rather than through the setters, so no
            // PropertyChanging or PropertyChanged is raised while copying. Script, ScriptGroup,
            // saved and initialized are not copied, so the new instance starts with null
            // associations and both flags false, even when ScriptID and GroupID are set.
            if (other != null)
            {
                // Each wrapper is built from the source wrapper rather than from its Value, so
                // whatever EditableValue's copy constructor carries over comes along.
                idValue = new EditableValue<long>(other.idValue);
                captionValue = new EditableValue<string>(other.captionValue);
                scriptIDValue = new EditableValue<long?>(other.scriptIDValue);
                // This overwrites the -1 that this() seeded, so the copy carries the source's
                // GroupID, not the default.
                groupIDValue = new EditableValue<long>(other.groupIDValue);
                parameterModeIDValue = new EditableValue<long>(other.parameterModeIDValue);
                parameterFormValue = new EditableValue<string>(other.parameterFormValue);
                devCommentValue = new EditableValue<string>(other.devCommentValue);
                iconValue = new EditableValue<byte[]>(other.iconValue);
                // A fresh table replaces the one made by this(), and that earlier table is dropped
                // together with its relay handler. The handler is attached only after filling, so
                // any list changes during CopyFrom are not relayed as PropertyChanged("Tags").
                Tags = new DictionaryTable<MetadataTag>();
                Tags.CopyFrom(other.Tags, copyTags);
                Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                DocumentTypes = new DictionaryTable<DocumentListCommandToType>();
                // copyDocumentTypes gives each entry its own DocumentListCommandToType object;
                // subscribing after the fill follows the same order as Tags.
                DocumentTypes.CopyFrom(other.DocumentTypes, copyDocumentTypes);
                DocumentTypes.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("DocumentTypes"));
                CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                CaptionTranslations.CopyFrom(other.CaptionTranslations, copyCaptionTranslations);
                CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            }
        }
        #endregion

        #region Serialization constructor

        /// <summary>Document list commands.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DocumentListCommand(SerializationInfo info, StreamingContext context)
        {
            // This constructor does not chain to the default one, so every field and every list
            // handler has to be set here. The keys "S" and "I" must match what GetObjectData
            // writes.
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");

            // Each column gets its own index in StreamingContext.Additional, from 0 for ID up to 7
            // for Icon. GetObjectData passes the same index for the same column, so keep both
            // lists identical when adding or reordering columns. A mismatch would read one
            // column's entries into another column's wrapper.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            scriptIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 2));
            groupIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
            parameterModeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            parameterFormValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
            devCommentValue = new EditableValue<string>(info, new StreamingContext(context.State, 6));
            iconValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 7));

            // The lists come back as whole objects. Their relay handlers are attached here, as in
            // the other constructors, so list edits after deserialization are reported again.
            Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            DocumentTypes = (DictionaryTable<DocumentListCommandToType>)info.GetValue("DocumentTypes", typeof(DictionaryTable<DocumentListCommandToType>));
            DocumentTypes.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("DocumentTypes"));
            CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

            // The associations are restored as they were stored, so unlike the copy constructor,
            // deserialization keeps Script and ScriptGroup.
            Script = (Script)info.GetValue("Script", typeof(Script));
            ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
        }
        #endregion

        #region GetObjectData method

        /// <summary>Document list commands.</summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo is keyed by name, so write order does not matter. Only the keys
            // and the per-column indexes must match the serialization constructor.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            captionValue.GetObjectData(info, new StreamingContext(context.State, 1));
            scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            groupIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            parameterModeIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            parameterFormValue.GetObjectData(info, new StreamingContext(context.State, 5));
            devCommentValue.GetObjectData(info, new StreamingContext(context.State, 6));
            iconValue.GetObjectData(info, new StreamingContext(context.State, 7));

            // The tables are added as objects, so each one is serialized by its own type together
            // with its items.
            info.AddValue("Tags", Tags);
            info.AddValue("DocumentTypes", DocumentTypes);
            info.AddValue("CaptionTranslations", CaptionTranslations);

            // The associations are also stored as whole objects; a null association is stored as
            // null and read back as null.
            info.AddValue("Script", Script);
            info.AddValue("ScriptGroup", ScriptGroup);
        }
        #endregion

        #region ICloneable implementation
        /// <summary>Document list commands.</summary>
        object ICloneable.Clone()
        {
            // Goes through the copy constructor. The clone therefore gets new wrappers and new
            // tables holding copied items, but no associations, and saved and initialized keep
            // their defaults.
            return new DocumentListCommand(this);
        }
        #endregion

        #region IRevertibleChangeTracking implementation
        /// <summary>Document list commands.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Nothing happens when IsChanged is false, so an unchanged record raises no events.
            // Otherwise one all-properties PropertyChanging comes before the resets and one
            // PropertyChanged after them, instead of per-column events.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                // Reverts every column wrapper and then each list. Unlike CancelEdit, this also
                // reaches Tags, DocumentTypes and CaptionTranslations.
                idValue.RejectChanges();
                captionValue.RejectChanges();
                scriptIDValue.RejectChanges();
                groupIDValue.RejectChanges();
                parameterModeIDValue.RejectChanges();
                parameterFormValue.RejectChanges();
                devCommentValue.RejectChanges();
                iconValue.RejectChanges();
                Tags.RejectChanges();
                DocumentTypes.RejectChanges();
                CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>Document list commands.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Uses the same guard and event bracket as RejectChanges. Each wrapper and table keeps
            // its current contents as accepted instead of reverting them.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                captionValue.AcceptChanges();
                scriptIDValue.AcceptChanges();
                groupIDValue.AcceptChanges();
                parameterModeIDValue.AcceptChanges();
                parameterFormValue.AcceptChanges();
                devCommentValue.AcceptChanges();
                iconValue.AcceptChanges();
                Tags.AcceptChanges();
                DocumentTypes.AcceptChanges();
                CaptionTranslations.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>Document list commands.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // A short-circuit OR, so the first changed column or list ends the check. A list
                // reporting IsChanged makes the whole record changed even when no column moved,
                // and that is enough to let AcceptChanges and RejectChanges run.
                return idValue.IsChanged
                    || captionValue.IsChanged
                    || scriptIDValue.IsChanged
                    || groupIDValue.IsChanged
                    || parameterModeIDValue.IsChanged
                    || parameterFormValue.IsChanged
                    || devCommentValue.IsChanged
                    || iconValue.IsChanged
                    || Tags.IsChanged
                    || DocumentTypes.IsChanged
                    || CaptionTranslations.IsChanged
                ;
            }
        }
        #endregion

        #region IEditableObject methods
        /// <summary>Document list commands.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit on the eight column wrappers only. The lists and associations sit
            // outside the edit, so a later CancelEdit does not undo list changes made in between.
            idValue.BeginEdit();
            captionValue.BeginEdit();
            scriptIDValue.BeginEdit();
            groupIDValue.BeginEdit();
            parameterModeIDValue.BeginEdit();
            parameterFormValue.BeginEdit();
            devCommentValue.BeginEdit();
            iconValue.BeginEdit();
        }

        /// <summary>Document list commands.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Reverts each wrapper's pending edit. No PropertyChanging or PropertyChanged is
            // raised here, so listeners learn of the restored values only by reading them again.
            idValue.CancelEdit();
            captionValue.CancelEdit();
            scriptIDValue.CancelEdit();
            groupIDValue.CancelEdit();
            parameterModeIDValue.CancelEdit();
            parameterFormValue.CancelEdit();
            devCommentValue.CancelEdit();
            iconValue.CancelEdit();
        }

        /// <summary>Document list commands.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ends the edit on each wrapper in the same column order, again without raising any
            // event of its own.
            idValue.EndEdit();
            captionValue.EndEdit();
            scriptIDValue.EndEdit();
            groupIDValue.EndEdit();
            parameterModeIDValue.EndEdit();
            parameterFormValue.EndEdit();
            devCommentValue.EndEdit();
            iconValue.EndEdit();
        }
        #endregion

        #region INotifyPropertyChanged implementation
        /// <summary>Document list commands.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when there are no subscribers. Every column setter, the three list relays
        /// and the bulk accept and reject paths all pass through here.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }
        #endregion

        #region INotifyPropertyChanging implementation
        /// <summary>Document list commands.</summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// The counterpart raised before a value changes. The column setters and the bulk accept
        /// and reject paths call it, while the list relays raise only PropertyChanged.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, args);
            }
        }
        #endregion

        #region IEntity implementation
        /// <summary>Document list commands.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            // A plain flag with no notification. Setting it raises no event and has no effect on
            // IsChanged or Equals.
            get { return saved; }
            set { saved = value; }
        }

        /// <summary>
        /// An explicit implementation, so Initialized is reachable only through an IEntity
        /// reference; it reads and writes the initialized flag without any notification.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            get { return initialized; }
            set { initialized = value; }
        }
        #endregion

        #region IBusinessObject implementation

        /// <summary>Document list commands.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            // Returns StaticClassDescriptor, so each read builds a new descriptor object and two
            // reads never return the same instance.
            get { return StaticClassDescriptor; }
        }

        /// <summary>Document list commands.</summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get {
                // A new descriptor is built on every get, and the result is exported under the
                // "AllDescriptors" contract. Its content must stay identical to the copy that
                // GetDescriptorByID builds for the same ID.
                var d = new DictionaryDescriptor();
                // 127 is the class identifier that GetDescriptorByID also matches. Changing it
                // here without changing that case makes the two lookups disagree.
                d.ID = 127;
                d.Name = "DocumentListCommand";
                // Captions are read on every build from the resource set
                // "Ultima.Metadata.Classes.Resources" in this class's assembly.
                d.Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand");
                d.Type = typeof(DocumentListCommand);
                d.ImplementedInterfaces = new List<string>{"IDictionaryRecord"};
                // TableName and MapObjectName differ. MapObjectName matches the Table attribute on
                // the class (KERNEL.VDOCLIST_COMMANDS), while TableName names
                // KERNEL.DOCLIST_COMMANDS; keep each in step with the attribute and the schema.
                d.TableName = "KERNEL.DOCLIST_COMMANDS";
                d.MapObjectName = "KERNEL.VDOCLIST_COMMANDS";
                // Records the sequence name for new identities; this class only stores the name
                // and never reads it.
                d.SequenceName = "KERNEL.OBJECTS_SEQ";
                d.Comments = @"Document list commands.";
                d.Guid = new Guid("2e8335a6-975c-b799-221b-6c20c11fef13");
                // Shares ValueDisplayFormat with ToString, and the LookupProperties below name the
                // same two properties, ID and Caption.
                d.DisplayFormat = ValueDisplayFormat;
                d.IsCached = false;
                d.IsSmall = false;
                d.IsKernel = true;
                d.TransparentTranslation = false;
                d.NotificationEnabled = false;
                // Caption is the default search property and the only column marked
                // IsTranslatable.
                d.DefaultSearchProperty = "Caption";
                d.ParentProperty = "";
                // Seven of the eight columns are filterable; only Icon, the image column, is left
                // out.
                d.FilterProperties = new List<string>{"ID","Caption","ScriptID","GroupID","ParameterModeID","ParameterForm","DevComment"};
                // Relative icon file names are stored next to the Image objects loaded from
                // resources. The (Image) cast throws InvalidCastException if the resource holds
                // some other type.
                d.IconName = "ClassIcons\\DocumentListCmd.png";
                d.LargeIconName = "ClassIcons\\DocumentListCmdLarge.png";
                d.Icon = (Image)ResourceHelper.GetObject(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_CmdIcon");
                d.LargeIcon = (Image)ResourceHelper.GetObject(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_LargeCmdIcon");
                // One entry per column, in declaration order, mirroring each Column attribute.
                // ColumnName equals the attribute's Name, and IsRequired is the opposite of
                // CanBeNull. For example, ScriptID maps to SCRIPT_OBJ_ID with CanBeNull = true and
                // so IsRequired = false, while GroupID maps to SCRIPT_GROUP_ID with CanBeNull =
                // false and so IsRequired = true.
                d.Properties = new List<DictionaryPropertyDescriptor>
                {
                    new DictionaryPropertyDescriptor
                    {
                        // Every property entry has ID 0 and StringSize 0. Only GroupID and
                        // ParameterModeID carry a non-empty DefaultValue, matching the two
                        // wrappers the default constructor seeds.
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ID"),
                        Type = PropertyTypes.Int64,
                        ColumnName = "ID",
                        DefaultValue = "",
                        Comments = @"Identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "Caption",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Caption"),
                        Type = PropertyTypes.String,
                        ColumnName = "CAPTION",
                        DefaultValue = "",
                        Comments = @"Caption.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = true,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "ScriptID",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ScriptID"),
                        Type = PropertyTypes.Int64,
                        ColumnName = "SCRIPT_OBJ_ID",
                        DefaultValue = "",
                        Comments = @"Script identity.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "GroupID",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_GroupID"),
                        Type = PropertyTypes.Int64,
                        ColumnName = "SCRIPT_GROUP_ID",
                        DefaultValue = "-1",
                        Comments = @"Script group identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "ParameterModeID",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ParameterModeID"),
                        Type = PropertyTypes.Int64,
                        ColumnName = "PARAM_MODE_ID",
                        DefaultValue = "ParameterMode.Constants.None",
                        Comments = @"Parameter mode ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "ParameterForm",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ParameterForm"),
                        Type = PropertyTypes.String,
                        ColumnName = "PARAM_FORM",
                        DefaultValue = "",
                        Comments = @"Parameter form.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "DevComment",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_DevComment"),
                        Type = PropertyTypes.String,
                        ColumnName = "DEV_COMMENT",
                        DefaultValue = "",
                        Comments = @"Developer comments.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = "Icon",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Icon"),
                        Type = PropertyTypes.Image,
                        ColumnName = "ICON",
                        DefaultValue = "",
                        Comments = @"Icon.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false,
                    },
                };
                // Each reference pairs a foreign-key property with the class it points to.
                // GetClassDescriptor is a lambda, so the target class's descriptor is built only
                // when the lambda is invoked, not while this descriptor is being built.
                d.References = new List<DictionaryReferenceDescriptor>
                {
                    new DictionaryReferenceDescriptor
                    {
                        ID = 0,
                        Name = "Script",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Script"),
                        Type = "Script",
                        ThisKey = "ScriptID",
                        Comments = @"Script.",
                        GetClassDescriptor = () => Script.StaticClassDescriptor,
                    },
                    new DictionaryReferenceDescriptor
                    {
                        ID = 0,
                        Name = "ScriptGroup",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ScriptGroup"),
                        Type = "ScriptGroup",
                        ThisKey = "GroupID",
                        Comments = @"Script group.",
                        GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor,
                    },
                };
                // Describes the three child tables. Each OtherKey equals the OtherKey of the
                // matching Association attribute: DocumentTypes joins on DocumentListCommandID,
                // while Tags and CaptionTranslations both join on RefObjectID.
                d.Lists = new List<DictionaryListDescriptor>
                {
                    new DictionaryListDescriptor
                    {
                        Name = "Tags",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Tags"),
                        Type = "MetadataTag",
                        OtherKey = "RefObjectID",
                        Comments = @"Metadata tags.",
                        GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                    },
                    new DictionaryListDescriptor
                    {
                        Name = "DocumentTypes",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_DocumentTypes"),
                        Type = "DocumentListCommandToType",
                        OtherKey = "DocumentListCommandID",
                        Comments = @"Command document types.",
                        GetClassDescriptor = () => DocumentListCommandToType.StaticClassDescriptor,
                    },
                    new DictionaryListDescriptor
                    {
                        Name = "CaptionTranslations",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_CaptionTranslations"),
                        Type = "MetadataTranslation",
                        OtherKey = "RefObjectID",
                        Comments = @"Caption translations.",
                        GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                    },
                };
                // The lookup entries name the ID and Caption properties, each with its own
                // resource caption and no comment text.
                d.LookupProperties = new List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Lookup__ID"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = "Caption",
                        Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Lookup__Caption"),
                        Comments = null,
                    },
                };
                return d;
            }
        }

        /// <summary>Document list commands.</summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(Int64 id)
        {
            // Exported as "DescriptorLocator", so callers can resolve a descriptor by numeric ID.
            // Only 127 is known here; any other ID returns null rather than throwing. For example,
            // id 127 yields a descriptor with the same content as StaticClassDescriptor, and id
            // 128 yields null.
            switch (id)
            {
                case 127:
                {
                    // This body repeats StaticClassDescriptor field for field instead of calling
                    // it, so any edit to one builder must be copied to the other to keep both
                    // lookups consistent.
                    var d = new DictionaryDescriptor();
                    d.ID = 127;
                    d.Name = "DocumentListCommand";
                    d.Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand");
                    d.Type = typeof(DocumentListCommand);
                    d.ImplementedInterfaces = new List<string>{"IDictionaryRecord"};
                    d.TableName = "KERNEL.DOCLIST_COMMANDS";
                    d.MapObjectName = "KERNEL.VDOCLIST_COMMANDS";
                    d.SequenceName = "KERNEL.OBJECTS_SEQ";
                    d.Comments = @"Document list commands.";
                    d.Guid = new Guid("2e8335a6-975c-b799-221b-6c20c11fef13");
                    d.DisplayFormat = ValueDisplayFormat;
                    d.IsCached = false;
                    d.IsSmall = false;
                    d.IsKernel = true;
                    d.TransparentTranslation = false;
                    d.NotificationEnabled = false;
                    d.DefaultSearchProperty = "Caption";
                    d.ParentProperty = "";
                    d.FilterProperties = new List<string>{"ID","Caption","ScriptID","GroupID","ParameterModeID","ParameterForm","DevComment"};
                    d.IconName = "ClassIcons\\DocumentListCmd.png";
                    d.LargeIconName = "ClassIcons\\DocumentListCmdLarge.png";
                    d.Icon = (Image)ResourceHelper.GetObject(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_CmdIcon");
                    d.LargeIcon = (Image)ResourceHelper.GetObject(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_LargeCmdIcon");
                    d.Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "ID",
                            DefaultValue = "",
                            Comments = @"Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "Caption",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Caption"),
                            Type = PropertyTypes.String,
                            ColumnName = "CAPTION",
                            DefaultValue = "",
                            Comments = @"Caption.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = true,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ScriptID",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ScriptID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "SCRIPT_OBJ_ID",
                            DefaultValue = "",
                            Comments = @"Script identity.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "GroupID",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_GroupID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "SCRIPT_GROUP_ID",
                            DefaultValue = "-1",
                            Comments = @"Script group identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ParameterModeID",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ParameterModeID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "PARAM_MODE_ID",
                            DefaultValue = "ParameterMode.Constants.None",
                            Comments = @"Parameter mode ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ParameterForm",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ParameterForm"),
                            Type = PropertyTypes.String,
                            ColumnName = "PARAM_FORM",
                            DefaultValue = "",
                            Comments = @"Parameter form.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "DevComment",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_DevComment"),
                            Type = PropertyTypes.String,
                            ColumnName = "DEV_COMMENT",
                            DefaultValue = "",
                            Comments = @"Developer comments.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "Icon",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Icon"),
                            Type = PropertyTypes.Image,
                            ColumnName = "ICON",
                            DefaultValue = "",
                            Comments = @"Icon.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                    };
                    d.References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "Script",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Script"),
                            Type = "Script",
                            ThisKey = "ScriptID",
                            Comments = @"Script.",
                            GetClassDescriptor = () => Script.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "ScriptGroup",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_ScriptGroup"),
                            Type = "ScriptGroup",
                            ThisKey = "GroupID",
                            Comments = @"Script group.",
                            GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor,
                        },
                    };
                    d.Lists = new List<DictionaryListDescriptor>
                    {
                        new DictionaryListDescriptor
                        {
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = @"Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                        },
                        new DictionaryListDescriptor
                        {
                            Name = "DocumentTypes",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_DocumentTypes"),
                            Type = "DocumentListCommandToType",
                            OtherKey = "DocumentListCommandID",
                            Comments = @"Command document types.",
                            GetClassDescriptor = () => DocumentListCommandToType.StaticClassDescriptor,
                        },
                        new DictionaryListDescriptor
                        {
                            Name = "CaptionTranslations",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_CaptionTranslations"),
                            Type = "MetadataTranslation",
                            OtherKey = "RefObjectID",
                            Comments = @"Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                        },
                    };
                    d.LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Lookup__ID"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "Caption",
                            Caption = ResourceHelper.GetString(typeof(DocumentListCommand).Assembly,"Ultima.Metadata.Classes.Resources","DocumentListCommand_Lookup__Caption"),
                            Comments = null,
                        },
                    };
                    return d;
                }
                // Unknown IDs break out of the switch and reach the null return below.
                default:
                    break;
            }
            return null;
        }
        #endregion

        #region Indexers
        /// <summary>Document list commands.</summary>
        public object this[string propertyName]
        {
            // Reads go through GetPropertyValue and return the column value boxed as object.
            get { return GetPropertyValue(propertyName); }
            // Writes go through SetPropertyValue, which skips the typed setters' NotEqualsTo check
            // and raises no PropertyChanging or PropertyChanged. A binding that listens for change
            // events will not see values assigned this way.
            set { SetPropertyValue(propertyName, value); }
        }
        #endregion

        #region Helper methods

        /// <summary>Indicates whether particular property was changed.</summary>
        /// <param name="propertyName">Name of the property to check for modification.</param>
        /// <returns>True if the property was changed, false otherwise.</returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // Covers the eight columns only. Asking about "Tags", "DocumentTypes" or
            // "CaptionTranslations" throws ArgumentOutOfRangeException, so list changes have to be
            // checked through each table's own IsChanged.
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case captionPropertyName:
                    return IsCaptionChanged;
                case scriptIDPropertyName:
                    return IsScriptIDChanged;
                case groupIDPropertyName:
                    return IsGroupIDChanged;
                case parameterModeIDPropertyName:
                    return IsParameterModeIDChanged;
                case parameterFormPropertyName:
                    return IsParameterFormChanged;
                case devCommentPropertyName:
                    return IsDevCommentChanged;
                case iconPropertyName:
                    return IsIconChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Backs the indexer getter and reads each wrapper directly. ScriptID comes back as a boxed
        /// long or as null, and Icon as the array reference the wrapper holds.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return idValue.Value;
                case captionPropertyName:
                    return captionValue.Value;
                case scriptIDPropertyName:
                    return scriptIDValue.Value;
                case groupIDPropertyName:
                    return groupIDValue.Value;
                case parameterModeIDPropertyName:
                    return parameterModeIDValue.Value;
                case parameterFormPropertyName:
                    return parameterFormValue.Value;
                case devCommentPropertyName:
                    return devCommentValue.Value;
                case iconPropertyName:
                    return iconValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        private void SetPropertyValue(string propertyName, object value)
        {
            // Casts the object to the column's exact type, and unboxing is strict. A boxed int 5
            // passed for "ID" throws InvalidCastException even though the value fits, so callers
            // must supply a long. For "ScriptID", null clears the value and a boxed long sets it.
            switch (propertyName)
            {
                case idPropertyName:
                    idValue.Value = (long)value;
                    break;
                case captionPropertyName:
                    // The (string) and (byte[]) casts let null through and throw
                    // InvalidCastException for any other type.
                    captionValue.Value = (string)value;
                    break;
                case scriptIDPropertyName:
                    scriptIDValue.Value = (long?)value;
                    break;
                case groupIDPropertyName:
                    groupIDValue.Value = (long)value;
                    break;
                case parameterModeIDPropertyName:
                    parameterModeIDValue.Value = (long)value;
                    break;
                case parameterFormPropertyName:
                    parameterFormValue.Value = (string)value;
                    break;
                case devCommentPropertyName:
                    devCommentValue.Value = (string)value;
                    break;
                case iconPropertyName:
                    iconValue.Value = (byte[])value;
                    break;
                default:
                    // Unknown names, including the three list names, throw with "propertyName" as
                    // the reported parameter.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>Returns true if other is a document list command with equal values.</summary>
        public override bool Equals(object other)
        {
            // The as-cast yields null for null or for any other type, and the typed overload
            // returns false for null.
            return Equals(other as DocumentListCommand);
        }
        #endregion

        #region Equality methods
        /// <summary>Returns true if all property values and lists are equal.</summary>
        /// <returns>
        /// True if other is not null and all property values and lists are equal, false otherwise.
        /// </returns>
        public bool Equals(DocumentListCommand other)
        {
            // Compares the column wrappers first, then the lists. Saved, Initialized and the
            // Script and ScriptGroup associations take no part. Each call runs on other's wrapper
            // with this instance's wrapper as the argument.
            if (other == null)
            {
                return false;
            }
            // Each column is compared through EditableValue.Equals, so equality means whatever the
            // wrapper defines, and the first difference returns false.
            if (!other.idValue.Equals(idValue))
            {
                return false;
            }
            if (!other.captionValue.Equals(captionValue))
            {
                return false;
            }
            if (!other.scriptIDValue.Equals(scriptIDValue))
            {
                return false;
            }
            if (!other.groupIDValue.Equals(groupIDValue))
            {
                return false;
            }
            if (!other.parameterModeIDValue.Equals(parameterModeIDValue))
            {
                return false;
            }
            if (!other.parameterFormValue.Equals(parameterFormValue))
            {
                return false;
            }
            if (!other.devCommentValue.Equals(devCommentValue))
            {
                return false;
            }
            if (!other.iconValue.Equals(iconValue))
            {
                return false;
            }
            // Both tables must be null or both present; one null and one present counts as
            // unequal. Counts and items are compared only when both exist.
            if ((other.Tags == null) != (Tags == null))
            {
                return false;
            }
            if (other.Tags != null)
            {
                // The count test is a cheap early exit before walking the items.
                if (other.Tags.Count != Tags.Count)
                {
                    return false;
                }
                // SequenceEqual compares item by item, in order, using each item's Equals. The
                // same tags in a different order therefore make the commands unequal: [A, B]
                // against [B, A] fails at the first position.
                if (!other.Tags.SequenceEqual(Tags))
                {
                    return false;
                }
            }
            if ((other.DocumentTypes == null) != (DocumentTypes == null))
            {
                return false;
            }
            if (other.DocumentTypes != null)
            {
                if (other.DocumentTypes.Count != DocumentTypes.Count)
                {
                    return false;
                }
                if (!other.DocumentTypes.SequenceEqual(DocumentTypes))
                {
                    return false;
                }
            }
            // Caption translations follow the same null, count and order rules as the other two
            // lists.
            if ((other.CaptionTranslations == null) != (CaptionTranslations == null))
            {
                return false;
            }
            if (other.CaptionTranslations != null)
            {
                if (other.CaptionTranslations.Count != CaptionTranslations.Count)
                {
                    return false;
                }
                if (!other.CaptionTranslations.SequenceEqual(CaptionTranslations))
                {
                    return false;
                }
            }
            // Reached only when all eight columns and all three lists have matched.
            return true;
        }

        /// <summary>Returns hash code built on the property values.</summary>
        public override int GetHashCode()
        {
            // XORs a fixed seed with the eight wrapper hashes. The lists are left out, so two
            // commands that differ only in their lists share a hash while Equals still tells them
            // apart. XOR does not depend on order, so the sequence in which the columns are
            // combined does not affect the result.
            return 19088743 ^ idValue.GetHashCode() ^ captionValue.GetHashCode() ^ scriptIDValue.GetHashCode() ^ groupIDValue.GetHashCode() ^ parameterModeIDValue.GetHashCode() ^ parameterFormValue.GetHashCode() ^ devCommentValue.GetHashCode() ^ iconValue.GetHashCode();
        }
        #endregion

        #region ToString method

        /// <summary>Returns string representation of this object in display format specified by ValueDisplayFormat constant.</summary>
        /// <returns>String representation of this object in display format specified by ValueDisplayFormat constant.</returns>
        public override string ToString()
        {
            try
            {
                // FormatWith fills ValueDisplayFormat from this object. Only FormatException is
                // caught, so any other exception from it reaches the caller.
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // The exception is written to Trace, and a message naming the class is returned
                // instead of rethrowing, so a broken display format never makes ToString throw a
                // FormatException.
                Trace.WriteLine(ex.ToString());
                return "DocumentListCommand.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        #endregion

        #region Key-value based access to table collections
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            // Created once on first access and then reused. It wires reads and writes to
            // GetLinkTable and SetLinkTable, both of which throw for every name because this
            // record declares no link tables.
            get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
        }

        void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // Every name is rejected, whatever records are passed.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            // Created lazily, like LinkTables. Here lookups succeed for "Tags", "DocumentTypes"
            // and "CaptionTranslations" and throw ArgumentOutOfRangeException for any other name.
            get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
        }

        void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                // Copies the given records into the existing table instead of replacing it, so the
                // relay handler and any outside references to Tags stay attached to the same
                // object. The AcceptChanges that follows marks the loaded contents as accepted.
                case "Tags": Tags.CopyFrom(dictionaryTableRecords); Tags.AcceptChanges(); break;
                case "DocumentTypes": DocumentTypes.CopyFrom(dictionaryTableRecords); DocumentTypes.AcceptChanges(); break;
                case "CaptionTranslations": CaptionTranslations.CopyFrom(dictionaryTableRecords); CaptionTranslations.AcceptChanges(); break;
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                // Returns the live table, not a copy, so edits through the returned reference act
                // on this record's own list.
                case "Tags": return Tags;
                case "DocumentTypes": return DocumentTypes;
                case "CaptionTranslations": return CaptionTranslations;
                default: throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        #endregion
    }
}
