/*
 * Holds one dictionary-list-command record as an editable, change-tracked entity: nine column
 * values, three foreign-key references and two child tables of tags and caption translations. Each
 * scalar column lives in its own EditableValue field. Edit sessions, accept/reject, equality,
 * hashing and serialization all walk those nine fields in the same order, so a new column has to
 * be added to every one of those lists. Property setters raise PropertyChanging and
 * PropertyChanged around a real change, and the two child tables forward their ListChanged events
 * as PropertyChanged. Name-based access through the indexer, IsPropertyChanged and the
 * DictionaryLists store uses string switches built on the property-name constants near the end.
 * Two static members, exported for composition, build the same metadata descriptor describing
 * columns, references, lists and lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
    /// <summary>
    /// The Table attribute maps the class to KERNEL.VDICTLIST_COMMANDS, while the descriptor
    /// records KERNEL.DICTLIST_COMMANDS as its table and the former as its map object. Because the
    /// class implements ISerializable, the formatter uses GetObjectData and the protected
    /// constructor rather than field-by-field serialization, so only what GetObjectData writes
    /// survives a round trip.
    /// </summary>
    [Serializable()]
    [Table(Name = "KERNEL.VDICTLIST_COMMANDS")]
    [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand")]
    public class DictionaryListCommand : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryListCommand>, ICommandInfo
    {
        #region FieldData

        /// <summary>
        /// Backing store for ID. Like every EditableValue field here, the class reads and writes it
        /// through Value and asks it for IsChanged, edit-session and accept/reject behaviour.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> captionValue;
        /// <summary>
        /// Starts at -1 rather than 0, matching the DefaultValue "-1" declared for DictionaryID in
        /// the descriptor. The copy and serialization constructors overwrite this initial value.
        /// </summary>
        private EditableValue<long> dictionaryIDValue = new EditableValue<long>(-1);
        /// <summary>
        /// Nullable because the SCRIPT_OBJ_ID column allows null. A record with no script is a
        /// valid state, and the descriptor marks ScriptID as not required.
        /// </summary>
        private EditableValue<long?> scriptIDValue;
        /// <summary>
        /// Same -1 start as dictionaryIDValue, mirrored by the descriptor's DefaultValue "-1" for
        /// GroupID.
        /// </summary>
        private EditableValue<long> groupIDValue = new EditableValue<long>(-1);
        /// <summary>
        /// Defaults to ParameterMode.Constants.None. The descriptor repeats this default only as
        /// the literal text "ParameterMode.Constants.None", so changing the initializer does not
        /// update the descriptor.
        /// </summary>
        private EditableValue<long> parameterModeIDValue = new EditableValue<long>(ParameterMode.Constants.None);
        private EditableValue<string> parameterFormValue;
        private EditableValue<string> devCommentValue;
        /// <summary>
        /// Raw bytes of the ICON column, described as PropertyTypes.Image in the descriptor. An
        /// array is stored as given.
        /// </summary>
        private EditableValue<byte[]> iconValue;

        #endregion
        #region Properties
        #region DataProperties
        /// <summary>
        /// Primary key. Every data property follows one pattern: the setter returns at once unless
        /// NotEqualsTo reports a different value. Otherwise it raises PropertyChanging while the
        /// old value is still stored, writes the new value, then raises PropertyChanged.
        /// PropertyChanging handlers can therefore read the old value, and PropertyChanged handlers
        /// the new one.
        /// </summary>
        [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ID")]
        public long ID
        {
            get { return idValue.Value; }
            set
            {
                // Assigning a value that NotEqualsTo treats as equal ends here with no event and
                // no write.
                if (idValue.NotEqualsTo(value))
                {
                    // The args object is a single static instance shared by every record and every
                    // call, so handlers should not keep it as if it were per-event.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Required caption column. It is the only property the descriptor marks translatable, and
        /// its translations live in the CaptionTranslations table rather than in this field.
        /// </summary>
        [Column(Name = "CAPTION", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Caption")]
        public string Caption
        {
            get { return captionValue.Value; }
            set
            {
                // Same guard as ID, so rebinding the same text raises no events.
                if (captionValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(captionPropertyChangingArgs);
                    captionValue.Value = value;
                    OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Foreign key to the owning Dictionary record. The Dictionary association below pairs this
        /// property with that record's ID.
        /// </summary>
        [Column(Name = "DICT_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_DictionaryID")]
        public long DictionaryID
        {
            get { return dictionaryIDValue.Value; }
            set
            {
                // Changing DictionaryID does not touch the Dictionary reference property; the two
                // are independent fields.
                if (dictionaryIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(dictionaryIDPropertyChangingArgs);
                    dictionaryIDValue.Value = value;
                    OnPropertyChanged(dictionaryIDPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Optional foreign key to a Script. CanBeNull is true here, unlike the other key columns,
        /// so null is a normal value.
        /// </summary>
        [Column(Name = "SCRIPT_OBJ_ID", CanBeNull = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ScriptID")]
        public long? ScriptID
        {
            // Returns null when no script is assigned.
            get { return scriptIDValue.Value; }
            set
            {
                if (scriptIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(scriptIDPropertyChangingArgs);
                    scriptIDValue.Value = value;
                    OnPropertyChanged(scriptIDPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Maps to SCRIPT_GROUP_ID, the key the ScriptGroup association uses. The property name
        /// GroupID differs from the column name, so name-based lookups and the indexer must use
        /// GroupID.
        /// </summary>
        [Column(Name = "SCRIPT_GROUP_ID", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_GroupID")]
        public long GroupID
        {
            get { return groupIDValue.Value; }
            set
            {
                if (groupIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(groupIDPropertyChangingArgs);
                    groupIDValue.Value = value;
                    OnPropertyChanged(groupIDPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Parameter-mode key whose initial value comes from ParameterMode.Constants.None through
        /// the field initializer.
        /// </summary>
        [Column(Name = "PARAM_MODE_ID", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ParameterModeID")]
        public long ParameterModeID
        {
            get { return parameterModeIDValue.Value; }
            set
            {
                if (parameterModeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(parameterModeIDPropertyChangingArgs);
                    parameterModeIDValue.Value = value;
                    OnPropertyChanged(parameterModeIDPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Optional string column. A null is accepted and compared by NotEqualsTo like any other
        /// value.
        /// </summary>
        [Column(Name = "PARAM_FORM", CanBeNull = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ParameterForm")]
        public string ParameterForm
        {
            get { return parameterFormValue.Value; }
            set
            {
                if (parameterFormValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(parameterFormPropertyChangingArgs);
                    parameterFormValue.Value = value;
                    OnPropertyChanged(parameterFormPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Optional developer note. The descriptor lists it among the filter properties but not as
        /// translatable.
        /// </summary>
        [Column(Name = "DEV_COMMENT", CanBeNull = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_DevComment")]
        public string DevComment
        {
            get { return devCommentValue.Value; }
            set
            {
                if (devCommentValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(devCommentPropertyChangingArgs);
                    devCommentValue.Value = value;
                    OnPropertyChanged(devCommentPropertyChangedArgs);
                }
            }
        }
        
        /// <summary>
        /// Image bytes stored with the record. Icon is the only data property left out of the
        /// descriptor's FilterProperties.
        /// </summary>
        [Column(Name = "ICON", CanBeNull = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Icon")]
        public byte[] Icon
        {
            get { return iconValue.Value; }
            set
            {
                if (iconValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(iconPropertyChangingArgs);
                    iconValue.Value = value;
                    OnPropertyChanged(iconPropertyChangedArgs);
                }
            }
        }
        #endregion
        #region ReferenceProperties
        
        /// <summary>
        /// Reference properties are plain fields. Setting one raises no event, is not counted by
        /// IsChanged, plays no part in Equals or GetHashCode, and does not update the matching key
        /// property. ScriptID and Script stay consistent only if whoever assigns them keeps them
        /// so.
        /// </summary>
        private Script _Script;
        [Association(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Script")]
        public Script Script
        {
            get { return _Script; }
            set { _Script = value; }
        }
        
        /// <summary>
        /// Pairs GroupID with the ScriptGroup record's ID, with the same untracked behaviour as
        /// Script.
        /// </summary>
        private ScriptGroup _ScriptGroup;
        [Association(IsForeignKey = true, ThisKey = "GroupID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ScriptGroup")]
        public ScriptGroup ScriptGroup
        {
            get { return _ScriptGroup; }
            set { _ScriptGroup = value; }
        }
        
        /// <summary>
        /// Pairs DictionaryID with the Dictionary record's ID. All three references are written and
        /// read by serialization, but the copy constructor leaves them unset.
        /// </summary>
        private Dictionary _Dictionary;
        [Association(IsForeignKey = true, ThisKey = "DictionaryID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DictionaryListCommand), "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Dictionary")]
        public Dictionary Dictionary
        {
            get { return _Dictionary; }
            set { _Dictionary = value; }
        }
        #endregion
        #region ListProperties
        
        /// <summary>
        /// Child table of tags whose RefObjectID equals this record's ID. The private setter means
        /// only constructors replace the table. Elsewhere its contents change in place, which keeps
        /// the ListChanged handler attached.
        /// </summary>
        private DictionaryTable<MetadataTag> _Tags;
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags
        {
            get { return _Tags; }
            private set { _Tags = value; }
        }
        
        /// <summary>
        /// Child table of caption translations joined on RefObjectID, handled exactly like Tags.
        /// </summary>
        private DictionaryTable<MetadataTranslation> _CaptionTranslations;
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations
        {
            get { return _CaptionTranslations; }
            private set { _CaptionTranslations = value; }
        }
        
        #endregion
        #endregion
        #region Misc
        #region DefaultConstructors
        /// <summary>
        /// Creates empty child tables and forwards any change in either one as a PropertyChanged
        /// event named after that table. A binding therefore sees list edits as property changes.
        /// Scalar fields keep their initializers: -1 for DictionaryID and GroupID, and None for the
        /// parameter mode.
        /// </summary>
        public DictionaryListCommand()
        {
            this.Tags = new DictionaryTable<MetadataTag>();
            // The anonymous handler captures this instance. No reference to it is kept, so it
            // cannot be removed later.
            this.Tags.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("Tags")); };
            this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            this.CaptionTranslations.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations")); };
        }

        /// <summary>
        /// Copy constructor, also used by Clone. this() runs first, so a null other yields a plain
        /// default record. For a non-null other, each EditableValue is rebuilt from the other's one
        /// and both child tables are refilled with per-item copies. The saved and initialized flags
        /// stay false, and the Script, ScriptGroup and Dictionary references stay null.
        /// </summary>
        public DictionaryListCommand(DictionaryListCommand other) : this()
        {
            if (other != null)
            {
                // Each field is rebuilt through EditableValue's copy constructor, so this record
                // holds new EditableValue objects rather than the other record's ones.
                this.idValue = new EditableValue<long>(other.idValue);
                this.captionValue = new EditableValue<string>(other.captionValue);
                this.dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);
                this.scriptIDValue = new EditableValue<long?>(other.scriptIDValue);
                this.groupIDValue = new EditableValue<long>(other.groupIDValue);
                this.parameterModeIDValue = new EditableValue<long>(other.parameterModeIDValue);
                this.parameterFormValue = new EditableValue<string>(other.parameterFormValue);
                this.devCommentValue = new EditableValue<string>(other.devCommentValue);
                this.iconValue = new EditableValue<byte[]>(other.iconValue);
                // The table built by this() is replaced with a new one before copying, and the
                // forwarding handler is attached to this new table.
                this.Tags = new DictionaryTable<MetadataTag>();
                // CopyFrom receives a factory that builds each item through new MetadataTag(x), so
                // this table holds new tag objects rather than the other record's.
                this.Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                this.Tags.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("Tags")); };
                this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                // Same per-item copying for translations, through new MetadataTranslation(x).
                this.CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                this.CaptionTranslations.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations")); };
            }
        }
        #endregion
        #region SerializationConstructors
        /// <summary>
        /// Deserialization constructor, called by the formatter through ISerializable. It reads
        /// values in the order GetObjectData writes them, passing each field's index (0 to 8) as
        /// the StreamingContext's additional data. Each field's index must match in both methods,
        /// so a new field needs a new index in both places. It does not call this(); the tables
        /// come straight from the stored data.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DictionaryListCommand(SerializationInfo info, StreamingContext context)
        {
            // Keys "S" and "I" are the ones GetObjectData writes for saved and initialized.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // Index 0 is ID, the same index GetObjectData passes when writing idValue.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
            this.scriptIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 3));
            this.groupIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            this.parameterModeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
            this.parameterFormValue = new EditableValue<string>(info, new StreamingContext(context.State, 6));
            this.devCommentValue = new EditableValue<string>(info, new StreamingContext(context.State, 7));
            this.iconValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 8));
            // The stored table must be present, because the next line subscribes to its
            // ListChanged event. Event handlers are not part of the stored data, so the forwarding
            // is attached again here.
            this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            this.Tags.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("Tags")); };
            // The same precondition and re-subscription apply to CaptionTranslations.
            this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            this.CaptionTranslations.ListChanged += delegate { OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations")); };
            // The references are restored as they were written, so a record serialized with its
            // Script loaded gets it back.
            this.Script = (Script)info.GetValue("Script", typeof(Script));
            this.ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
            this.Dictionary = (Dictionary)info.GetValue("Dictionary", typeof(Dictionary));
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Writes the two flags, each EditableValue under its index, both child tables and the
        /// three references. Subscribers of PropertyChanged and PropertyChanging are not written,
        /// so a deserialized record starts with none.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Written first, but key-based lookup means the constructor's read order does not
            // depend on this order.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            // Each EditableValue writes itself into the same SerializationInfo. The context index
            // is what the serialization constructor passes back to tell the nine fields apart.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.captionValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            this.groupIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            this.parameterModeIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
            this.parameterFormValue.GetObjectData(info, new StreamingContext(context.State, 6));
            this.devCommentValue.GetObjectData(info, new StreamingContext(context.State, 7));
            this.iconValue.GetObjectData(info, new StreamingContext(context.State, 8));
            // The tables are written as whole objects and read back with GetValue under the same
            // names.
            info.AddValue("Tags", this.Tags);
            info.AddValue("CaptionTranslations", this.CaptionTranslations);
            info.AddValue("Script", this.Script);
            info.AddValue("ScriptGroup", this.ScriptGroup);
            info.AddValue("Dictionary", this.Dictionary);
        }
        #endregion
        #region ICloneable Members
        /// <summary>
        /// Explicit ICloneable implementation. The clone comes from the copy constructor, so it has
        /// new tag and translation items, no references, and both flags false.
        /// </summary>
        object ICloneable.Clone()
        {
            return new DictionaryListCommand(this);
        }
        #endregion
        #region IRevertibleChangeTracking Members
        /// <summary>
        /// Reverts all nine scalar values and both child tables. Nothing happens, not even an
        /// event, unless IsChanged is true. Otherwise one PropertyChanging and one PropertyChanged
        /// with a null property name bracket the whole revert, which the component model treats as
        /// all properties changing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (this.IsChanged)
            {
                // One event pair covers the whole batch instead of one pair per field.
                OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.captionValue.RejectChanges();
                this.dictionaryIDValue.RejectChanges();
                this.scriptIDValue.RejectChanges();
                this.groupIDValue.RejectChanges();
                this.parameterModeIDValue.RejectChanges();
                this.parameterFormValue.RejectChanges();
                this.devCommentValue.RejectChanges();
                this.iconValue.RejectChanges();
                // Tables are reverted after the scalar values, before the single PropertyChanged
                // goes out.
                this.Tags.RejectChanges();
                this.CaptionTranslations.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        #endregion
        #region IChangeTracking Members
        /// <summary>
        /// Makes the current values of all nine fields and both tables the accepted state, with the
        /// same all-properties event pair as RejectChanges. It does nothing when IsChanged is
        /// false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (this.IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.captionValue.AcceptChanges();
                this.dictionaryIDValue.AcceptChanges();
                this.scriptIDValue.AcceptChanges();
                this.groupIDValue.AcceptChanges();
                this.parameterModeIDValue.AcceptChanges();
                this.parameterFormValue.AcceptChanges();
                this.devCommentValue.AcceptChanges();
                this.iconValue.AcceptChanges();
                // Tables accept their changes too, so a later IsChanged reflects them only if they
                // change again.
                this.Tags.AcceptChanges();
                this.CaptionTranslations.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// True when any of the nine values or either table reports a change; the OR stops at the
        /// first true member. The references and the saved and initialized flags do not count.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                return this.idValue.IsChanged
                    || this.captionValue.IsChanged
                    || this.dictionaryIDValue.IsChanged
                    || this.scriptIDValue.IsChanged
                    || this.groupIDValue.IsChanged
                    || this.parameterModeIDValue.IsChanged
                    || this.parameterFormValue.IsChanged
                    || this.devCommentValue.IsChanged
                    || this.iconValue.IsChanged
                    || this.Tags.IsChanged
                    || this.CaptionTranslations.IsChanged;
            }
        }
        #endregion
        #region IEditableObject Members
        /// <summary>
        /// Starts an edit session on the nine scalar values only. Tags and CaptionTranslations take
        /// no part, so CancelEdit does not undo list edits; RejectChanges does. No events are
        /// raised.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            this.idValue.BeginEdit();
            this.captionValue.BeginEdit();
            this.dictionaryIDValue.BeginEdit();
            this.scriptIDValue.BeginEdit();
            this.groupIDValue.BeginEdit();
            this.parameterModeIDValue.BeginEdit();
            this.parameterFormValue.BeginEdit();
            this.devCommentValue.BeginEdit();
            this.iconValue.BeginEdit();
        }
        
        /// <summary>
        /// Cancels the session on each scalar value. No PropertyChanged is raised here, so bound
        /// views get no event for the values CancelEdit puts back.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            this.idValue.CancelEdit();
            this.captionValue.CancelEdit();
            this.dictionaryIDValue.CancelEdit();
            this.scriptIDValue.CancelEdit();
            this.groupIDValue.CancelEdit();
            this.parameterModeIDValue.CancelEdit();
            this.parameterFormValue.CancelEdit();
            this.devCommentValue.CancelEdit();
            this.iconValue.CancelEdit();
        }
        
        /// <summary>
        /// Ends the session on each scalar value in the same order as BeginEdit. No event is raised
        /// and IsChanged is not reset; that is AcceptChanges' job.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            this.idValue.EndEdit();
            this.captionValue.EndEdit();
            this.dictionaryIDValue.EndEdit();
            this.scriptIDValue.EndEdit();
            this.groupIDValue.EndEdit();
            this.parameterModeIDValue.EndEdit();
            this.parameterFormValue.EndEdit();
            this.devCommentValue.EndEdit();
            this.iconValue.EndEdit();
        }
        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged if anyone subscribed. The setters, the table forwarding handlers
        /// and Accept/RejectChanges all go through here.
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

        /// <summary>
        /// Raises PropertyChanging if anyone subscribed. Only setters and Accept/RejectChanges call
        /// it, so list edits raise no PropertyChanging.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, args);
            }
        }
        #endregion

        /// <summary>
        /// Exposed as Saved and serialized as "S". This class only stores it: nothing here sets it,
        /// and copying leaves it false.
        /// </summary>
        private bool saved;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get { return this.saved; }
            set { this.saved = value; }
        }

        /// <summary>
        /// Reachable only through IEntity.Initialized, so callers need an IEntity reference.
        /// Serialized as "I".
        /// </summary>
        private bool initialized;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            get { return this.initialized; }
            set { this.initialized = value; }
        }
        #endregion
        #region Attributes
        /// <summary>
        /// Untyped access by property name. Reads and writes go straight to the EditableValue
        /// fields, so a write here raises neither PropertyChanging nor PropertyChanged and is not
        /// skipped for an equal value. Only the nine scalar names are known. Tags,
        /// CaptionTranslations, the references or any other name throw ArgumentOutOfRangeException.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                return GetPropertyValue(propertyName);
            }
            set
            {
                // Unlike the typed setters, this path gives bound views no notification of the
                // change.
                SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Per-name form of IsChanged for the nine scalar values. For example,
        /// IsPropertyChanged("Caption") returns IsCaptionChanged, while IsPropertyChanged("Tags")
        /// throws ArgumentOutOfRangeException because list names are not in the switch. Matching is
        /// exact and case-sensitive, so "caption" throws as well.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return this.IsIDChanged;
                case captionPropertyName:
                    return this.IsCaptionChanged;
                case dictionaryIDPropertyName:
                    return this.IsDictionaryIDChanged;
                case scriptIDPropertyName:
                    return this.IsScriptIDChanged;
                case groupIDPropertyName:
                    return this.IsGroupIDChanged;
                case parameterModeIDPropertyName:
                    return this.IsParameterModeIDChanged;
                case parameterFormPropertyName:
                    return this.IsParameterFormChanged;
                case devCommentPropertyName:
                    return this.IsDevCommentChanged;
                case iconPropertyName:
                    return this.IsIconChanged;
                default:
                    // Thrown for unknown names, including null, since no case matches null.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the stored value boxed as object. A null ScriptID comes back as null, and a long
        /// comes back as a boxed long.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return this.idValue.Value;
                case captionPropertyName:
                    return this.captionValue.Value;
                case dictionaryIDPropertyName:
                    return this.dictionaryIDValue.Value;
                case scriptIDPropertyName:
                    return this.scriptIDValue.Value;
                case groupIDPropertyName:
                    return this.groupIDValue.Value;
                case parameterModeIDPropertyName:
                    return this.parameterModeIDValue.Value;
                case parameterFormPropertyName:
                    return this.parameterFormValue.Value;
                case devCommentPropertyName:
                    return this.devCommentValue.Value;
                case iconPropertyName:
                    return this.iconValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Casts the object to the field's exact type. Unboxing requires an exact match, so a boxed
        /// int passed for ID throws InvalidCastException, and null for any long property throws
        /// NullReferenceException. Null is accepted for ScriptID and for the string and byte-array
        /// properties.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    this.idValue.Value = (long)value;
                    break;
                case captionPropertyName:
                    this.captionValue.Value = (string)value;
                    break;
                case dictionaryIDPropertyName:
                    this.dictionaryIDValue.Value = (long)value;
                    break;
                case scriptIDPropertyName:
                    // Casting to long? accepts both null and a boxed long.
                    this.scriptIDValue.Value = (long?)value;
                    break;
                case groupIDPropertyName:
                    this.groupIDValue.Value = (long)value;
                    break;
                case parameterModeIDPropertyName:
                    this.parameterModeIDValue.Value = (long)value;
                    break;
                case parameterFormPropertyName:
                    this.parameterFormValue.Value = (string)value;
                    break;
                case devCommentPropertyName:
                    this.devCommentValue.Value = (string)value;
                    break;
                case iconPropertyName:
                    this.iconValue.Value = (byte[])value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion
        #region IsChanged
        /// <summary>
        /// Each IsXChanged property reads the IsChanged flag of one EditableValue;
        /// IsPropertyChanged maps names to these.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get { return this.idValue.IsChanged; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged
        {
            get { return this.captionValue.IsChanged; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDictionaryIDChanged
        {
            get { return this.dictionaryIDValue.IsChanged; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsScriptIDChanged
        {
            get { return this.scriptIDValue.IsChanged; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsGroupIDChanged
        {
            get { return this.groupIDValue.IsChanged; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsParameterModeIDChanged
        {
            get { return this.parameterModeIDValue.IsChanged; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsParameterFormChanged
        {
            get { return this.parameterFormValue.IsChanged; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDevCommentChanged
        {
            get { return this.devCommentValue.IsChanged; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIconChanged
        {
            get { return this.iconValue.IsChanged; }
        }
        
        #endregion
        #region Equals
        /// <summary>
        /// Any object that is not a DictionaryListCommand, and null, becomes null through the as
        /// cast and so compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as DictionaryListCommand);
        }

        /// <summary>
        /// Value equality over the nine EditableValue fields and the contents of both child tables
        /// in order. The three references and the saved and initialized flags play no part. The
        /// first mismatch returns false, so the order of checks affects only speed.
        /// </summary>
        public bool Equals(DictionaryListCommand other)
        {
            if (other == null)
            {
                return false;
            }
            if (!other.idValue.Equals(this.idValue)) { return false; }
            if (!other.captionValue.Equals(this.captionValue)) { return false; }
            if (!other.dictionaryIDValue.Equals(this.dictionaryIDValue)) { return false; }
            if (!other.scriptIDValue.Equals(this.scriptIDValue)) { return false; }
            if (!other.groupIDValue.Equals(this.groupIDValue)) { return false; }
            if (!other.parameterModeIDValue.Equals(this.parameterModeIDValue)) { return false; }
            if (!other.parameterFormValue.Equals(this.parameterFormValue)) { return false; }
            if (!other.devCommentValue.Equals(this.devCommentValue)) { return false; }
            if (!other.iconValue.Equals(this.iconValue)) { return false; }
            // A table that is present on one side and null on the other makes the records unequal.
            if ((other.Tags == null) != (this.Tags == null)) { return false; }
            if (other.Tags != null)
            {
                // The count is checked first, so tables of different sizes fail without being
                // walked. SequenceEqual then compares item by item in order, so the same tags in a
                // different order are unequal.
                if (other.Tags.Count != this.Tags.Count) { return false; }
                if (!other.Tags.SequenceEqual(this.Tags)) { return false; }
            }
            if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null)) { return false; }
            if (other.CaptionTranslations != null)
            {
                if (other.CaptionTranslations.Count != this.CaptionTranslations.Count) { return false; }
                if (!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations)) { return false; }
            }
            // Reached only when every field and both tables matched.
            return true;
        }

        /// <summary>
        /// Combines a constant starting value with the hashes of the nine fields by XOR. The child
        /// tables are left out, which still keeps records that are equal under Equals at equal
        /// hashes, as long as EditableValue hashing agrees with its Equals. The hash changes
        /// whenever a field changes, so a record used as a dictionary key or set member must not be
        /// edited while stored there.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743
                         ^ this.idValue.GetHashCode()
                         ^ this.captionValue.GetHashCode()
                         ^ this.dictionaryIDValue.GetHashCode()
                         ^ this.scriptIDValue.GetHashCode()
                         ^ this.groupIDValue.GetHashCode()
                         ^ this.parameterModeIDValue.GetHashCode()
                         ^ this.parameterFormValue.GetHashCode()
                         ^ this.devCommentValue.GetHashCode()
                         ^ this.iconValue.GetHashCode();
        }
        #endregion
        #region StaticClassDescriptor
        /// <summary>
        /// Instance access to the class metadata. Each read builds a new descriptor through
        /// StaticClassDescriptor.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Exported under the "AllDescriptors" contract so composition can gather descriptors
        /// across classes. The getter builds a new DictionaryDescriptor on every call, including
        /// resource lookups for captions and bitmaps. Its contents must agree with the mapping
        /// attributes above and with the separate copy inside GetDescriptorByID.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // ID 119 identifies this class, and GetDescriptorByID answers for the same number.
                // DisplayFormat reuses ValueDisplayFormat. FilterProperties lists the eight scalar
                // properties other than Icon, and captions come from the resource set named in the
                // LocalizedDisplayName attributes.
                return new DictionaryDescriptor() {
                    ID = 119,
                    Name = "DictionaryListCommand",
                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand"),
                    Type = typeof(DictionaryListCommand),
                    ImplementedInterfaces = new List<String>() {"IDictionaryRecord"},
                    TableName = "KERNEL.DICTLIST_COMMANDS",
                    MapObjectName = "KERNEL.VDICTLIST_COMMANDS",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = @"Dictionary list commands.",
                    Guid = new System.Guid("a07d9487-f34b-e7c8-e0b0-365081a5bc3c"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = "Caption",
                    ParentProperty = string.Empty,
                    FilterProperties = new List<String>(){"ID","Caption","DictionaryID","ScriptID","GroupID","ParameterModeID","ParameterForm","DevComment"},
                    IconName = @"ClassIcons\DictionaryListCmd.png",
                    LargeIconName = @"ClassIcons\DictionaryListCmdLarge.png",
                    Icon = (System.Drawing.Bitmap)ResourceHelper.GetObject(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_CmdIcon"),
                    LargeIcon = (System.Drawing.Bitmap)ResourceHelper.GetObject(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_LargeCmdIcon"),
                    Properties = new List<DictionaryPropertyDescriptor> {
                        new DictionaryPropertyDescriptor() {
                            // There is one entry per data property, in declaration order, each
                            // with ID 0 and StringSize 0. DefaultValue is text: "-1" for
                            // DictionaryID and GroupID, and the expression text for
                            // ParameterModeID, matching the field initializers. Each ColumnName
                            // must equal the Name in the matching Column attribute.
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "ID",
                            DefaultValue = string.Empty,
                            Comments = @"Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,							
                        },new DictionaryPropertyDescriptor() {
                            ID = 0,
                            Name = "Caption",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Caption"),
                            Type = PropertyTypes.String,
                            ColumnName = "CAPTION",
                            DefaultValue = string.Empty,
                            Comments = @"Caption.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = true,							
                        },new DictionaryPropertyDescriptor() {
                            ID = 0,
                            Name = "DictionaryID",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_DictionaryID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "DICT_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = @"Dictionary ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,							
                        },new DictionaryPropertyDescriptor() {
                            ID = 0,
                            Name = "ScriptID",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ScriptID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "SCRIPT_OBJ_ID",
                            DefaultValue = string.Empty,
                            Comments = @"Script identity.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,							
                        },new DictionaryPropertyDescriptor() {
                            ID = 0,
                            Name = "GroupID",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_GroupID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "SCRIPT_GROUP_ID",
                            DefaultValue = "-1",
                            Comments = @"Script group identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,							
                        },new DictionaryPropertyDescriptor() {
                            ID = 0,
                            Name = "ParameterModeID",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ParameterModeID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "PARAM_MODE_ID",
                            DefaultValue = "ParameterMode.Constants.None",
                            Comments = @"Parameter mode ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,							
                        },new DictionaryPropertyDescriptor() {
                            ID = 0,
                            Name = "ParameterForm",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ParameterForm"),
                            Type = PropertyTypes.String,
                            ColumnName = "PARAM_FORM",
                            DefaultValue = string.Empty,
                            Comments = @"Parameter form.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,							
                        },new DictionaryPropertyDescriptor() {
                            ID = 0,
                            Name = "DevComment",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_DevComment"),
                            Type = PropertyTypes.String,
                            ColumnName = "DEV_COMMENT",
                            DefaultValue = string.Empty,
                            Comments = @"Developer comments.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,							
                        },new DictionaryPropertyDescriptor() {
                            ID = 0,
                            Name = "Icon",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Icon"),
                            Type = PropertyTypes.Image,
                            ColumnName = "ICON",
                            DefaultValue = string.Empty,
                            Comments = @"Icon.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,							
                        },
                    },
                    References = new List<DictionaryReferenceDescriptor> {
                        new DictionaryReferenceDescriptor() {
                            // Each reference names its key property on this class through ThisKey,
                            // matching the Association attributes. GetClassDescriptor is a lambda,
                            // so the target class's descriptor is built only when it is asked for.
                            ID = 0,
                            Name = "Script",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Script"),
                            Type = "Script",
                            ThisKey = "ScriptID",
                            Comments = @"Script.",
                            GetClassDescriptor = () => Script.StaticClassDescriptor
                        },new DictionaryReferenceDescriptor() {
                            ID = 0,
                            Name = "ScriptGroup",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ScriptGroup"),
                            Type = "ScriptGroup",
                            ThisKey = "GroupID",
                            Comments = @"Script group.",
                            GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor
                        },new DictionaryReferenceDescriptor() {
                            ID = 0,
                            Name = "Dictionary",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Dictionary"),
                            Type = "Dictionary",
                            ThisKey = "DictionaryID",
                            Comments = @"Dictionary.",
                            GetClassDescriptor = () => Dictionary.StaticClassDescriptor
                        },
                    },
                    Lists = new List<DictionaryListDescriptor>(){
                        new DictionaryListDescriptor() {
                            // Lists join on the child's RefObjectID, the OtherKey of the Tags and
                            // CaptionTranslations associations. List entries carry no ID.
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = @"Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                        },new DictionaryListDescriptor() {
                            Name = "CaptionTranslations",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_CaptionTranslations"),
                            Type = "MetadataTranslation",
                            OtherKey = "RefObjectID",
                            Comments = @"Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                        },
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>{
                        new LookupPropertyDescriptor() {
                            // The lookup properties are ID and Caption, the same two that
                            // ValueDisplayFormat names.
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Lookup__ID"),
                            Comments = null
                        },new LookupPropertyDescriptor() {
                            ID = 0,
                            Name = "Caption",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Lookup__Caption"),
                            Comments = null
                        },
                    },
                };
            }
        }

        /// <summary>
        /// Exported under "DescriptorLocator" as a lookup by number. For 119 it returns a new
        /// descriptor with the same content as StaticClassDescriptor, written out separately rather
        /// than by calling it. Any other id returns null. Because the content appears twice, a
        /// change to one descriptor has to be repeated in the other.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch(id)
            {
                case 119:
                    {
                        // Entry for entry, the same settings as StaticClassDescriptor, including
                        // the resource lookups done on each call.
                        return new DictionaryDescriptor() {
                            ID = 119,
                            Name = "DictionaryListCommand",
                            Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand"),
                            Type = typeof(DictionaryListCommand),
                            ImplementedInterfaces = new List<String>() {"IDictionaryRecord"},
                            TableName = "KERNEL.DICTLIST_COMMANDS",
                            MapObjectName = "KERNEL.VDICTLIST_COMMANDS",
                            SequenceName = "KERNEL.OBJECTS_SEQ",
                            Comments = @"Dictionary list commands.",
                            Guid = new System.Guid("a07d9487-f34b-e7c8-e0b0-365081a5bc3c"),
                            DisplayFormat = ValueDisplayFormat,
                            IsCached = false,
                            IsSmall = false,
                            IsKernel = true,
                            TransparentTranslation = false,
                            NotificationEnabled = false,
                            DefaultSearchProperty = "Caption",
                            ParentProperty = string.Empty,
                            FilterProperties = new List<String>(){"ID","Caption","DictionaryID","ScriptID","GroupID","ParameterModeID","ParameterForm","DevComment"},
                            IconName = @"ClassIcons\DictionaryListCmd.png",
                            LargeIconName = @"ClassIcons\DictionaryListCmdLarge.png",
                            Icon = (System.Drawing.Bitmap)ResourceHelper.GetObject(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_CmdIcon"),
                            LargeIcon = (System.Drawing.Bitmap)ResourceHelper.GetObject(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_LargeCmdIcon"),
                            Properties = new List<DictionaryPropertyDescriptor> {
                                new DictionaryPropertyDescriptor() {
                                    // Property list mirroring StaticClassDescriptor's; defaults
                                    // and column names must stay identical to it.
                                    ID = 0,
                                    Name = "ID",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ID"),
                                    Type = PropertyTypes.Int64,
                                    ColumnName = "ID",
                                    DefaultValue = string.Empty,
                                    Comments = @"Identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,							
                                },new DictionaryPropertyDescriptor() {
                                    ID = 0,
                                    Name = "Caption",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Caption"),
                                    Type = PropertyTypes.String,
                                    ColumnName = "CAPTION",
                                    DefaultValue = string.Empty,
                                    Comments = @"Caption.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = true,							
                                },new DictionaryPropertyDescriptor() {
                                    ID = 0,
                                    Name = "DictionaryID",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_DictionaryID"),
                                    Type = PropertyTypes.Int64,
                                    ColumnName = "DICT_OBJ_ID",
                                    DefaultValue = "-1",
                                    Comments = @"Dictionary ID.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,							
                                },new DictionaryPropertyDescriptor() {
                                    ID = 0,
                                    Name = "ScriptID",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ScriptID"),
                                    Type = PropertyTypes.Int64,
                                    ColumnName = "SCRIPT_OBJ_ID",
                                    DefaultValue = string.Empty,
                                    Comments = @"Script identity.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,							
                                },new DictionaryPropertyDescriptor() {
                                    ID = 0,
                                    Name = "GroupID",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_GroupID"),
                                    Type = PropertyTypes.Int64,
                                    ColumnName = "SCRIPT_GROUP_ID",
                                    DefaultValue = "-1",
                                    Comments = @"Script group identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,							
                                },new DictionaryPropertyDescriptor() {
                                    ID = 0,
                                    Name = "ParameterModeID",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ParameterModeID"),
                                    Type = PropertyTypes.Int64,
                                    ColumnName = "PARAM_MODE_ID",
                                    DefaultValue = "ParameterMode.Constants.None",
                                    Comments = @"Parameter mode ID.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,							
                                },new DictionaryPropertyDescriptor() {
                                    ID = 0,
                                    Name = "ParameterForm",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ParameterForm"),
                                    Type = PropertyTypes.String,
                                    ColumnName = "PARAM_FORM",
                                    DefaultValue = string.Empty,
                                    Comments = @"Parameter form.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,							
                                },new DictionaryPropertyDescriptor() {
                                    ID = 0,
                                    Name = "DevComment",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_DevComment"),
                                    Type = PropertyTypes.String,
                                    ColumnName = "DEV_COMMENT",
                                    DefaultValue = string.Empty,
                                    Comments = @"Developer comments.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,							
                                },new DictionaryPropertyDescriptor() {
                                    ID = 0,
                                    Name = "Icon",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Icon"),
                                    Type = PropertyTypes.Image,
                                    ColumnName = "ICON",
                                    DefaultValue = string.Empty,
                                    Comments = @"Icon.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,							
                                },
                            },
                            References = new List<DictionaryReferenceDescriptor> {
                                new DictionaryReferenceDescriptor() {
                                    // Reference list mirroring StaticClassDescriptor's, with the
                                    // same ThisKey names.
                                    ID = 0,
                                    Name = "Script",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Script"),
                                    Type = "Script",
                                    ThisKey = "ScriptID",
                                    Comments = @"Script.",
                                    GetClassDescriptor = () => Script.StaticClassDescriptor
                                },new DictionaryReferenceDescriptor() {
                                    ID = 0,
                                    Name = "ScriptGroup",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_ScriptGroup"),
                                    Type = "ScriptGroup",
                                    ThisKey = "GroupID",
                                    Comments = @"Script group.",
                                    GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor
                                },new DictionaryReferenceDescriptor() {
                                    ID = 0,
                                    Name = "Dictionary",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Dictionary"),
                                    Type = "Dictionary",
                                    ThisKey = "DictionaryID",
                                    Comments = @"Dictionary.",
                                    GetClassDescriptor = () => Dictionary.StaticClassDescriptor
                                },
                            },
                            Lists = new List<DictionaryListDescriptor>(){
                                new DictionaryListDescriptor() {
                                    // List descriptors mirroring StaticClassDescriptor's, joined
                                    // on RefObjectID.
                                    Name = "Tags",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Tags"),
                                    Type = "MetadataTag",
                                    OtherKey = "RefObjectID",
                                    Comments = @"Metadata tags.",
                                    GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                                },new DictionaryListDescriptor() {
                                    Name = "CaptionTranslations",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_CaptionTranslations"),
                                    Type = "MetadataTranslation",
                                    OtherKey = "RefObjectID",
                                    Comments = @"Caption translations.",
                                    GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                                },
                            },
                            LookupProperties = new List<LookupPropertyDescriptor>{
                                new LookupPropertyDescriptor() {
                                    // Lookup entries mirroring StaticClassDescriptor's, ID and
                                    // Caption.
                                    ID = 0,
                                    Name = "ID",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Lookup__ID"),
                                    Comments = null
                                },new LookupPropertyDescriptor() {
                                    ID = 0,
                                    Name = "Caption",
                                    Caption = ResourceHelper.GetString(typeof(DictionaryListCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryListCommand_Lookup__Caption"),
                                    Comments = null
                                },
                            },
                        };
                    }
            }
            // Null means this class has no descriptor with the requested id.
            return null;
        }
        #endregion

        #region ToString
        /// <summary>
        /// Returns a string representation of the object
        /// </summary>
        public override string ToString()
        {
            // FormatWith fills the placeholders of ValueDisplayFormat from this record. A
            // FormatException is logged through Trace and turned into a message string, so
            // ToString does not pass that exception on. Other exception types still propagate to
            // the caller.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch(System.FormatException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // The returned text carries the exception message so a bad display pattern shows
                // up wherever the record is displayed.
                return "DictionaryListCommand.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        /// <summary>
        /// Display pattern naming ID and Caption in braces. It also serves as the descriptor's
        /// DisplayFormat, so renaming either property means updating this string.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {Caption}";
        #endregion
        #region ILinkTableHolder Members
        /// <summary>
        /// Created on first access to LinkTables and kept for the life of the record.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        /// <summary>
        /// Store backed by GetLinkTable and SetLinkTable. Both throw ArgumentOutOfRangeException
        /// for every name, so this record has no link tables, and any get or set that reaches them
        /// fails.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get 
            {
                // Lazy creation means records that never touch LinkTables never allocate the
                // store.
                if(this.linkTableStore == null)
                {
                    this.linkTableStore = new KeyValueStore<string, ILinkTable>(
                        GetLinkTable,
                        SetLinkTable);
                }
                return this.linkTableStore;
            }
        }

        private void SetLinkTable (string linkTableName, ILinkTable linkTableRecords)
        {

            // No link-table names exist for this class, so every name is out of range.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable (string linkTableName)
        {

            // Same as SetLinkTable: every name throws.
            throw new ArgumentOutOfRangeException("linkTableName");
        }
        #endregion
        #region IDictionaryTableHolder Members
        /// <summary>
        /// Created on first access to DictionaryLists and kept afterwards.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        /// <summary>
        /// Name-keyed access to the two child tables for code that handles any IDictionaryRecord.
        /// The names match the list names in the descriptor.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get 
            {
                if(this.dictionaryTableStore == null)
                {
                    this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(
                        GetDictionaryTable,
                        SetDictionaryTable);
                }
                return this.dictionaryTableStore;
            }
        }

        /// <summary>
        /// Loads records into the table object already held, so the ListChanged forwarding stays
        /// attached. AcceptChanges runs right after, so the loaded rows become the table's accepted
        /// state rather than pending changes. Only "Tags" and "CaptionTranslations" are accepted.
        /// </summary>
        private void SetDictionaryTable (string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch(dictionaryTableName)
            {
                case "Tags":
                    // CopyFrom is called without a factory here, unlike in the copy constructor.
                    this.Tags.CopyFrom(dictionaryTableRecords);
                    // Accepting at once keeps a load from showing up in IsChanged as a user edit.
                    this.Tags.AcceptChanges();
                    return;
                case "CaptionTranslations":
                    this.CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    this.CaptionTranslations.AcceptChanges();
                    return;
            }
            // Names other than "Tags" and "CaptionTranslations" fall through to here. Matching is
            // case-sensitive.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Returns the live table, not a copy, so changes made through the result affect this
        /// record and go through its ListChanged forwarding.
        /// </summary>
        private IDictionaryTable GetDictionaryTable (string dictionaryTableName)
        {
            switch(dictionaryTableName)
            {
                case "Tags":
                    return this.Tags;
                case "CaptionTranslations":
                    return this.CaptionTranslations;
            }
            // Unknown names, including any lowercase spelling, throw just as in
            // SetDictionaryTable.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
        #endregion

        #region PropertyNames
        /// <summary>
        /// Case labels for IsPropertyChanged, GetPropertyValue and SetPropertyValue. Each must
        /// equal the public property's name, because callers pass property names.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string captionPropertyName = "Caption";
        private const string dictionaryIDPropertyName = "DictionaryID";
        private const string scriptIDPropertyName = "ScriptID";
        private const string groupIDPropertyName = "GroupID";
        private const string parameterModeIDPropertyName = "ParameterModeID";
        private const string parameterFormPropertyName = "ParameterForm";
        private const string devCommentPropertyName = "DevComment";
        private const string iconPropertyName = "Icon";
        #endregion
        #region PropertyChangingEven and PropertyChangedEventArgs
        /// <summary>
        /// Args are created once per class and shared by all instances, since they carry only the
        /// property name.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");
        private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs("DictionaryID");
        private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs("DictionaryID");
        private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs("ScriptID");
        private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs("ScriptID");
        private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs("GroupID");
        private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs("GroupID");
        private static PropertyChangingEventArgs parameterModeIDPropertyChangingArgs = new PropertyChangingEventArgs("ParameterModeID");
        private static PropertyChangedEventArgs parameterModeIDPropertyChangedArgs = new PropertyChangedEventArgs("ParameterModeID");
        private static PropertyChangingEventArgs parameterFormPropertyChangingArgs = new PropertyChangingEventArgs("ParameterForm");
        private static PropertyChangedEventArgs parameterFormPropertyChangedArgs = new PropertyChangedEventArgs("ParameterForm");
        private static PropertyChangingEventArgs devCommentPropertyChangingArgs = new PropertyChangingEventArgs("DevComment");
        private static PropertyChangedEventArgs devCommentPropertyChangedArgs = new PropertyChangedEventArgs("DevComment");
        private static PropertyChangingEventArgs iconPropertyChangingArgs = new PropertyChangingEventArgs("Icon");
        private static PropertyChangedEventArgs iconPropertyChangedArgs = new PropertyChangedEventArgs("Icon");
        /// <summary>
        /// A null property name tells listeners that all properties may have changed; AcceptChanges
        /// and RejectChanges raise this pair.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion
    }
}
