/*
 * Defines an editable, change-tracked record for one row of the dictionary commands table, mapped
 * to the database through LINQ to SQL attributes and described at runtime by a class descriptor.
 * Each scalar column lives in an EditableValue holder. Property setters compare the new value,
 * raise PropertyChanging, store it, then raise PropertyChanged; the holders answer IsChanged,
 * AcceptChanges, RejectChanges and the BeginEdit/CancelEdit/EndEdit cycle. Two child lists, Tags
 * and CaptionTranslations, take part in change tracking, equality and serialization, and their
 * ListChanged events are passed on as property changes. Name-based access goes through string
 * switches that must stay in step with the property names and with the descriptor, which is built
 * in two places.
 */
namespace Ultima.Metadata {

    using System;
    using System.Collections.Generic;
    using Ultima.Localization;

    /// <summary>
    /// Serializable for the custom ISerializable path below. LINQ to SQL maps it to
    /// KERNEL.VDICT_COMMANDS, which is the descriptor's MapObjectName rather than its TableName
    /// KERNEL.DICT_COMMANDS, so mapped queries use that name. The class implements the
    /// ComponentModel change-tracking and editing interfaces itself. It forwards each of them to
    /// the per-column EditableValue holders, and change tracking also to the two child tables.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Linq.Mapping.Table(Name = "KERNEL.VDICT_COMMANDS")]
    [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand")]
    public class DictionaryCommand : IDictionaryRecord, Ultima.EditableObjects.IBusinessObject, Ultima.EditableObjects.IEntity, global::System.Runtime.Serialization.ISerializable, global::System.ICloneable, global::System.ComponentModel.IRevertibleChangeTracking, global::System.ComponentModel.IChangeTracking, global::System.ComponentModel.IEditableObject, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, global::System.IEquatable<DictionaryCommand>, ICommandInfo {
    
        /// <summary>
        /// Property name keys for the string switches in IsPropertyChanged, GetPropertyValue and
        /// SetPropertyValue. Each must equal its public property name exactly, because a string
        /// switch is case-sensitive. The same spellings appear in the cached event args and in the
        /// descriptor's Properties and FilterProperties. A renamed property must be updated in all
        /// of these places, or name-based access throws ArgumentOutOfRangeException.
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
    
        /// <summary>
        /// One EditableValue holder per mapped column. The holder, not a plain field, carries the
        /// per-column changed flag and the edit/accept/reject state that the interface methods
        /// below forward to. A new column needs a holder here plus lines in both constructors,
        /// GetObjectData, Equals, GetHashCode, IsChanged, the edit and accept methods, and the
        /// three switches.
        /// </summary>
        Ultima.EditableObjects.EditableValue<global::System.Int64> idValue = default(Ultima.EditableObjects.EditableValue<global::System.Int64>);
        Ultima.EditableObjects.EditableValue<global::System.String> captionValue = default(Ultima.EditableObjects.EditableValue<global::System.String>);
        /// <summary>
        /// DictionaryID and GroupID start at -1 for a new record. The descriptor's DefaultValue
        /// string for both is "-1", so a change here must be mirrored there.
        /// </summary>
        Ultima.EditableObjects.EditableValue<global::System.Int64> dictionaryIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(-1);
        Ultima.EditableObjects.EditableValue<global::System.Int64?> scriptIDValue = default(Ultima.EditableObjects.EditableValue<global::System.Int64?>);
        Ultima.EditableObjects.EditableValue<global::System.Int64> groupIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(-1);
        /// <summary>
        /// ParameterModeID starts at ParameterMode.Constants.None, the same constant the descriptor
        /// names in its DefaultValue string.
        /// </summary>
        Ultima.EditableObjects.EditableValue<global::System.Int64> parameterModeIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(global::Ultima.Metadata.ParameterMode.Constants.None);
        Ultima.EditableObjects.EditableValue<global::System.String> parameterFormValue = default(Ultima.EditableObjects.EditableValue<global::System.String>);
        Ultima.EditableObjects.EditableValue<global::System.String> devCommentValue = default(Ultima.EditableObjects.EditableValue<global::System.String>);
        Ultima.EditableObjects.EditableValue<global::System.Byte[]> iconValue = default(Ultima.EditableObjects.EditableValue<global::System.Byte[]>);
        /// <summary>
        /// Primary key. It is also the ThisKey of the Tags and CaptionTranslations associations,
        /// whose rows carry this value in RefObjectID. Changing ID here does not touch the rows
        /// already held in those lists.
        /// </summary>
        [global::System.Data.Linq.Mapping.Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ID")]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.Int64 ID {
            get { return this.idValue.Value; }
            set {
                // Every column setter has this shape. NotEqualsTo filters out writes of the
                // current value, so such assignments raise no events. Otherwise PropertyChanging
                // fires while the old value can still be read, the holder is updated, and then
                // PropertyChanged fires. LINQ to SQL change tracking depends on this
                // changing-before-changed order.
                if (this.idValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Non-null caption column. It is the default search property and the second lookup field.
        /// It is the only column the descriptor marks translatable; per-language texts live in the
        /// CaptionTranslations list, not here.
        /// </summary>
        [global::System.Data.Linq.Mapping.Column(Name = "CAPTION", CanBeNull = false)]
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Caption")]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.String Caption {
            get { return this.captionValue.Value; }
            set {
                if (this.captionValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(captionPropertyChangingArgs);
                    this.captionValue.Value = value;
                    this.OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Foreign key to the owning dictionary, -1 until set. The Dictionary association uses it
        /// as ThisKey. Assigning the key here does not change the Dictionary reference held in
        /// memory, and assigning that reference does not change the key.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_DictionaryID")]
        [global::System.Data.Linq.Mapping.Column(Name = "DICT_OBJ_ID", CanBeNull = false)]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.Int64 DictionaryID {
            get { return this.dictionaryIDValue.Value; }
            set {
                if (this.dictionaryIDValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(dictionaryIDPropertyChangingArgs);
                    this.dictionaryIDValue.Value = value;
                    this.OnPropertyChanged(dictionaryIDPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// The only nullable key. A command may have no script, in which case ScriptID is null and
        /// the Script association has nothing to resolve. The descriptor marks it not required,
        /// matching CanBeNull = true.
        /// </summary>
        [global::System.Data.Linq.Mapping.Column(Name = "SCRIPT_OBJ_ID", CanBeNull = true)]
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ScriptID")]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.Int64? ScriptID {
            get { return this.scriptIDValue.Value; }
            set {
                if (this.scriptIDValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(scriptIDPropertyChangingArgs);
                    this.scriptIDValue.Value = value;
                    this.OnPropertyChanged(scriptIDPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// The property name and the column name differ here: GroupID maps to SCRIPT_GROUP_ID. It
        /// is the ThisKey of the ScriptGroup association.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_GroupID")]
        [global::System.Data.Linq.Mapping.Column(Name = "SCRIPT_GROUP_ID", CanBeNull = false)]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.Int64 GroupID {
            get { return this.groupIDValue.Value; }
            set {
                if (this.groupIDValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(groupIDPropertyChangingArgs);
                    this.groupIDValue.Value = value;
                    this.OnPropertyChanged(groupIDPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Mode identifier stored as a plain Int64, not an enum. It defaults to
        /// ParameterMode.Constants.None, and this setter does not check values against that
        /// constant set.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ParameterModeID")]
        [global::System.Data.Linq.Mapping.Column(Name = "PARAM_MODE_ID", CanBeNull = false)]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.Int64 ParameterModeID {
            get { return this.parameterModeIDValue.Value; }
            set {
                if (this.parameterModeIDValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(parameterModeIDPropertyChangingArgs);
                    this.parameterModeIDValue.Value = value;
                    this.OnPropertyChanged(parameterModeIDPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Optional text column. Null is allowed both by the mapping (CanBeNull = true) and by the
        /// descriptor (IsRequired = false).
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ParameterForm")]
        [global::System.Data.Linq.Mapping.Column(Name = "PARAM_FORM", CanBeNull = true)]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.String ParameterForm {
            get { return this.parameterFormValue.Value; }
            set {
                if (this.parameterFormValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(parameterFormPropertyChangingArgs);
                    this.parameterFormValue.Value = value;
                    this.OnPropertyChanged(parameterFormPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Optional free-text column. Like every column except Icon, it is listed in the
        /// descriptor's FilterProperties.
        /// </summary>
        [global::System.Data.Linq.Mapping.Column(Name = "DEV_COMMENT", CanBeNull = true)]
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_DevComment")]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.String DevComment {
            get { return this.devCommentValue.Value; }
            set {
                if (this.devCommentValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(devCommentPropertyChangingArgs);
                    this.devCommentValue.Value = value;
                    this.OnPropertyChanged(devCommentPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Raw bytes stored in the ICON column for this record. They are separate from the
        /// class-level Icon and LargeIcon bitmaps that the descriptor loads from resources. This is
        /// the one column left out of FilterProperties.
        /// </summary>
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Icon")]
        [global::System.Data.Linq.Mapping.Column(Name = "ICON", CanBeNull = true)]
        [global::System.ComponentModel.Browsable(true)]
        public global::System.Byte[] Icon {
            get { return this.iconValue.Value; }
            set {
                if (this.iconValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(iconPropertyChangingArgs);
                    this.iconValue.Value = value;
                    this.OnPropertyChanged(iconPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Association references are plain fields. Setting one raises no property events, is not
        /// counted by IsChanged, is not restored by RejectChanges and is not copied by the copy
        /// constructor. GetObjectData and the deserialization constructor do carry them.
        /// </summary>
        private Script script;
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Script")]
        [global::System.Data.Linq.Mapping.Association(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
        public Script Script { 
            get { return this.script; }
            set { this.script = value; }
        }

        /// <summary>
        /// Resolved through GroupID. It behaves as a plain field, like Script.
        /// </summary>
        private ScriptGroup scriptGroup;
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ScriptGroup")]
        [global::System.Data.Linq.Mapping.Association(IsForeignKey = true, ThisKey = "GroupID", OtherKey = "ID")]
        public ScriptGroup ScriptGroup { 
            get { return this.scriptGroup; }
            set { this.scriptGroup = value; }
        }

        /// <summary>
        /// Resolved through DictionaryID. It behaves as a plain field, like Script.
        /// </summary>
        private Dictionary dictionary;
        [LocalizedDisplayName(typeof(DictionaryCommand), "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Dictionary")]
        [global::System.Data.Linq.Mapping.Association(IsForeignKey = true, ThisKey = "DictionaryID", OtherKey = "ID")]
        public Dictionary Dictionary { 
            get { return this.dictionary; }
            set { this.dictionary = value; }
        }

        /// <summary>
        /// Child tag rows whose RefObjectID equals this record's ID. The setter is private, so only
        /// the constructors replace the table instance and other code edits its contents.
        /// SetDictionaryTable loads into the existing instance, so the ListChanged subscription
        /// made at construction stays attached.
        /// </summary>
        private DictionaryTable<MetadataTag> tagRecords; 
        [global::System.Data.Linq.Mapping.Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags {
            get { return this.tagRecords; }
            private set { this.tagRecords = value; }
        }
        /// <summary>
        /// Caption translation rows, keyed through RefObjectID like Tags. They are included in
        /// IsChanged, AcceptChanges, RejectChanges, Equals and serialization. They are not included
        /// in GetHashCode or in the BeginEdit/CancelEdit/EndEdit cycle.
        /// </summary>
        private DictionaryTable<MetadataTranslation> translationRecords; 
        [global::System.Data.Linq.Mapping.Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations {
            get { return this.translationRecords; }
            private set { this.translationRecords = value; }
        }

        /// <summary>
        /// Per-column changed flags, read directly from the holders. IsPropertyChanged maps a
        /// property name onto these flags. IsChanged combines the same holder flags with the flags
        /// of the two tables.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsIDChanged {
            get { return this.idValue.IsChanged; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged {
            get { return this.captionValue.IsChanged; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsDictionaryIDChanged {
            get { return this.dictionaryIDValue.IsChanged; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsScriptIDChanged {
            get { return this.scriptIDValue.IsChanged; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsGroupIDChanged {
            get { return this.groupIDValue.IsChanged; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsParameterModeIDChanged {
            get { return this.parameterModeIDValue.IsChanged; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsParameterFormChanged {
            get { return this.parameterFormValue.IsChanged; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsDevCommentChanged {
            get { return this.devCommentValue.IsChanged; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsIconChanged {
            get { return this.iconValue.IsChanged; }
        }

        /// <summary>
        /// Creates both child tables and passes each table's ListChanged on as a PropertyChanged
        /// named after that list. A listener on this record is therefore told whenever either list
        /// reports a change. Column holders keep their field initializers.
        /// </summary>
        public DictionaryCommand() : base() {
            this.Tags = new DictionaryTable<MetadataTag>();
            this.Tags.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Tags"));

            this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            this.CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations"));
        }
        /// <summary>
        /// Copy constructor, also used by Clone. It runs the default constructor first. When other
        /// is not null, it replaces every holder with one built from other's holder and rebuilds
        /// both tables, copying each child through its own copy constructor so the two records
        /// share no child objects. Script, ScriptGroup, Dictionary, Saved and Initialized are not
        /// copied. A null other leaves the result as the default constructor built it.
        /// </summary>
        public DictionaryCommand(DictionaryCommand other) : this() {
            if (other != null) { 
                this.idValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(other.idValue);
                this.captionValue = new Ultima.EditableObjects.EditableValue<global::System.String>(other.captionValue);
                this.dictionaryIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(other.dictionaryIDValue);
                this.scriptIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64?>(other.scriptIDValue);
                this.groupIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(other.groupIDValue);
                this.parameterModeIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(other.parameterModeIDValue);
                this.parameterFormValue = new Ultima.EditableObjects.EditableValue<global::System.String>(other.parameterFormValue);
                this.devCommentValue = new Ultima.EditableObjects.EditableValue<global::System.String>(other.devCommentValue);
                this.iconValue = new Ultima.EditableObjects.EditableValue<global::System.Byte[]>(other.iconValue);
                // The table that this() created is replaced here, and the new table gets its own
                // ListChanged forwarding. Notifications therefore come from the copied table that
                // Tags now holds.
                this.Tags = new DictionaryTable<MetadataTag>();
                this.Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                this.Tags.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Tags"));

                this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                this.CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                this.CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations"));
            }
        }

        /// <summary>
        /// Deserialization constructor, paired with GetObjectData. It does not chain to the default
        /// constructor, so it must read the tables from the stream and attach their ListChanged
        /// forwarding itself. Each holder is restored from the same SerializationInfo with a
        /// StreamingContext whose additional context is the field's index, from 0 for ID to 8 for
        /// Icon. These indexes must match the ones used when writing.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected DictionaryCommand(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base() {
            // "S" and "I" are the keys GetObjectData writes for the Saved and Initialized flags.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            this.idValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 0));
            this.captionValue = new Ultima.EditableObjects.EditableValue<global::System.String>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 1));
            this.dictionaryIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 2));
            this.scriptIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64?>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 3));
            this.groupIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 4));
            this.parameterModeIDValue = new Ultima.EditableObjects.EditableValue<global::System.Int64>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 5));
            this.parameterFormValue = new Ultima.EditableObjects.EditableValue<global::System.String>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 6));
            this.devCommentValue = new Ultima.EditableObjects.EditableValue<global::System.String>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 7));
            this.iconValue = new Ultima.EditableObjects.EditableValue<global::System.Byte[]>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 8));
            // The tables are restored as whole serialized objects under the keys "Tags" and
            // "CaptionTranslations". The ListChanged handler is attached after the cast, so it
            // goes onto the restored instance.
            this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            this.Tags.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Tags"));

            this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            this.CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations"));

            // Association references are restored last, under the same keys GetObjectData used.
            // Any of them comes back null if it was null when written.
            this.Script = (Script)info.GetValue("Script", typeof(Script));
            this.ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
            this.Dictionary = (Dictionary)info.GetValue("Dictionary", typeof(Dictionary));
        }

        /// <summary>
        /// Explicit ISerializable implementation, reachable only through the interface. It writes
        /// the two flags, then asks each holder to add its own entries, passing the holder's index
        /// as additional context. Any field added to the class needs a write here and a read in the
        /// deserialization constructor, using the same index or key.
        /// </summary>
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
            this.captionValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
            this.dictionaryIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 2));
            this.scriptIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 3));
            this.groupIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 4));
            this.parameterModeIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 5));
            this.parameterFormValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 6));
            this.devCommentValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 7));
            this.iconValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 8));
    
            // Tables and references are stored as objects under fixed keys. Their types must be
            // serializable themselves for the formatter to write them.
            info.AddValue("Tags", this.Tags);
            info.AddValue("CaptionTranslations", this.CaptionTranslations);
            info.AddValue("Script", this.Script);
            info.AddValue("ScriptGroup", this.ScriptGroup);
            info.AddValue("Dictionary", this.Dictionary);
        }

        /// <summary>
        /// Clone goes through the copy constructor. The clone gets its own child tables and items,
        /// but no association references, and its Saved and Initialized flags start at false.
        /// </summary>
        object global::System.ICloneable.Clone() {
            return new DictionaryCommand(this);
        }

        /// <summary>
        /// Reverts every column holder and both tables. Nothing happens, and no events fire, when
        /// IsChanged is false. Otherwise one PropertyChanging and one PropertyChanged with a null
        /// name surround the whole revert, the ComponentModel signal that any property may have
        /// changed, instead of one event per column.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void RejectChanges() {
            if (this.IsChanged) {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.captionValue.RejectChanges();
                this.dictionaryIDValue.RejectChanges();
                this.scriptIDValue.RejectChanges();
                this.groupIDValue.RejectChanges();
                this.parameterModeIDValue.RejectChanges();
                this.parameterFormValue.RejectChanges();
                this.devCommentValue.RejectChanges();
                this.iconValue.RejectChanges();
                this.Tags.RejectChanges();
                this.CaptionTranslations.RejectChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        /// <summary>
        /// Commits the current state of every column holder and both tables. It uses the same
        /// IsChanged guard as RejectChanges and the same single pair of null-named events around
        /// the work.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void AcceptChanges() {
            if (this.IsChanged) {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.captionValue.AcceptChanges();
                this.dictionaryIDValue.AcceptChanges();
                this.scriptIDValue.AcceptChanges();
                this.groupIDValue.AcceptChanges();
                this.parameterModeIDValue.AcceptChanges();
                this.parameterFormValue.AcceptChanges();
                this.devCommentValue.AcceptChanges();
                this.iconValue.AcceptChanges();
                this.Tags.AcceptChanges();
                this.CaptionTranslations.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        /// <summary>
        /// The non-short-circuit | queries every holder and both tables, and the result is true
        /// when any one of them reports a change. Association references and the Saved flag play no
        /// part.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool IsChanged {
            get { return this.idValue.IsChanged | this.captionValue.IsChanged | this.dictionaryIDValue.IsChanged | this.scriptIDValue.IsChanged | this.groupIDValue.IsChanged | this.parameterModeIDValue.IsChanged | this.parameterFormValue.IsChanged | this.devCommentValue.IsChanged | this.iconValue.IsChanged | this.Tags.IsChanged | this.CaptionTranslations.IsChanged; }
        }
        /// <summary>
        /// Forwards BeginEdit to the nine column holders only. Tags and CaptionTranslations take no
        /// part in the edit cycle, so CancelEdit will not undo list edits made after this call. No
        /// events are raised here.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void BeginEdit() {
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
        /// Forwards CancelEdit to each column holder, in the same order as BeginEdit. This method
        /// raises no PropertyChanging or PropertyChanged itself, so listeners are not told about
        /// the values the holders restore.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void CancelEdit() {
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
        /// Forwards EndEdit to each column holder. As with the other edit methods, the two child
        /// tables are left out.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEdit() {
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
    
        /// <summary>
        /// Backing delegate for PropertyChanged. Custom accessors update it with Interlocked
        /// instead of a lock.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                global::System.ComponentModel.PropertyChangedEventHandler assumed;
                // Compare-and-swap retry loop. It combines the handler last seen with the new one
                // and publishes the result only if the field still holds what was seen. If another
                // thread changed the field in the meantime, CompareExchange returns the newer
                // value, which differs from assumed, and the loop retries on top of it. For
                // example, this thread reads null, another thread installs h2, this thread's
                // exchange returns h2, and the second pass publishes h2 combined with the new
                // handler, so neither subscription is lost.
                do {
                    assumed = handler;
                    global::System.Delegate combined = global::System.Delegate.Combine(assumed, value);
                    handler = global::System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, (global::System.ComponentModel.PropertyChangedEventHandler)combined, assumed);
                }
                while ((object)handler != (object)assumed);
            }
            // Same retry loop as add, using Delegate.Remove. Removing a handler that is not
            // subscribed leaves the list unchanged, and removing the last one sets the field back
            // to null.
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                global::System.ComponentModel.PropertyChangedEventHandler assumed;
                do {
                    assumed = handler;
                    global::System.Delegate removed = global::System.Delegate.Remove(assumed, value);
                    handler = global::System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, (global::System.ComponentModel.PropertyChangedEventHandler)removed, assumed);
                }
                while ((object)handler != (object)assumed);
            }
        }
        /// <summary>
        /// Raises PropertyChanged with this record as sender, or does nothing when there are no
        /// subscribers. The setters, the list-forwarding lambdas, AcceptChanges and RejectChanges
        /// all raise the event through this method.
        /// </summary>
        private void OnPropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs args) {
            if (this.PropertyChangedEvent != null) { this.PropertyChangedEvent(this, args); }
        }
    
        /// <summary>
        /// Backing delegate for PropertyChanging. It uses the same lock-free accessors as
        /// PropertyChanged.
        /// </summary>
        private global::System.ComponentModel.PropertyChangingEventHandler PropertyChangingEvent;
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging {
            add {
                global::System.ComponentModel.PropertyChangingEventHandler handler = this.PropertyChangingEvent;
                global::System.ComponentModel.PropertyChangingEventHandler assumed;
                do {
                    assumed = handler;
                    global::System.Delegate combined = global::System.Delegate.Combine(assumed, value);
                    handler = global::System.Threading.Interlocked.CompareExchange(ref this.PropertyChangingEvent, (global::System.ComponentModel.PropertyChangingEventHandler)combined, assumed);
                }
                while ((object)handler != (object)assumed);
            }
            remove {
                global::System.ComponentModel.PropertyChangingEventHandler handler = this.PropertyChangingEvent;
                global::System.ComponentModel.PropertyChangingEventHandler assumed;
                do {
                    assumed = handler;
                    global::System.Delegate removed = global::System.Delegate.Remove(assumed, value);
                    handler = global::System.Threading.Interlocked.CompareExchange(ref this.PropertyChangingEvent, (global::System.ComponentModel.PropertyChangingEventHandler)removed, assumed);
                }
                while ((object)handler != (object)assumed);
            }
        }
        /// <summary>
        /// Raises PropertyChanging before a value is replaced, or does nothing without subscribers.
        /// </summary>
        private void OnPropertyChanging(global::System.ComponentModel.PropertyChangingEventArgs args) {
            if (this.PropertyChangingEvent != null) { this.PropertyChangingEvent(this, args); }
        }
    
        /// <summary>
        /// Plain flag with no events and no effect on IsChanged. Serialization keeps it under key
        /// "S", but the copy constructor and Clone do not copy it.
        /// </summary>
        private bool saved = false;
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool Saved {
            get { return this.saved; }
            set { this.saved = value; }
        }

        /// <summary>
        /// IEntity.Initialized flag, implemented explicitly so it is visible only through that
        /// interface. It is serialized under key "I", and a copy or clone starts with false.
        /// </summary>
        private bool initialized = false;
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        bool Ultima.EditableObjects.IEntity.Initialized {
            get { return this.initialized; }
            set { this.initialized = value; }
        }

        /// <summary>
        /// Name-based access to the nine columns. Reads go through GetPropertyValue, which uses the
        /// public getters. Writes go through SetPropertyValue, which assigns the holders directly.
        /// An indexer write therefore raises neither PropertyChanging nor PropertyChanged and skips
        /// the NotEqualsTo check the setters make. Tags and CaptionTranslations cannot be reached
        /// by name here.
        /// </summary>
        public object this[string propertyName] {
            get { return this.GetPropertyValue(propertyName); }
            set { this.SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Maps a column name to its changed flag. Names are case-sensitive. Any other name,
        /// including null, "Tags" and "CaptionTranslations", throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName) {
            switch (propertyName) {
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
                    throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }
        /// <summary>
        /// Returns the current value boxed as object. Int64 columns come back as a boxed long,
        /// ScriptID as a boxed long or null, and the string and byte[] columns as themselves.
        /// </summary>
        private object GetPropertyValue(string propertyName) {
            switch (propertyName) {
                case idPropertyName:
                    return this.ID;
                case captionPropertyName:
                    return this.Caption;
                case dictionaryIDPropertyName:
                    return this.DictionaryID;
                case scriptIDPropertyName:
                    return this.ScriptID;
                case groupIDPropertyName:
                    return this.GroupID;
                case parameterModeIDPropertyName:
                    return this.ParameterModeID;
                case parameterFormPropertyName:
                    return this.ParameterForm;
                case devCommentPropertyName:
                    return this.DevComment;
                case iconPropertyName:
                    return this.Icon;
                default:
                    throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }
        /// <summary>
        /// Each value is cast to the column's exact type before it reaches the holder, and unboxing
        /// needs an exact match. For ID, a boxed int 5 throws InvalidCastException while 5L works,
        /// and null throws NullReferenceException for every non-nullable Int64 column. ScriptID
        /// accepts null or a boxed long. The string and byte[] columns accept null or an instance
        /// of that type. Unknown names throw ArgumentOutOfRangeException.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value) {
            switch (propertyName) {
                case idPropertyName:
                    this.idValue.Value = (global::System.Int64)value;
                    break;
                case captionPropertyName:
                    this.captionValue.Value = (global::System.String)value;
                    break;
                case dictionaryIDPropertyName:
                    this.dictionaryIDValue.Value = (global::System.Int64)value;
                    break;
                case scriptIDPropertyName:
                    this.scriptIDValue.Value = (global::System.Int64?)value;
                    break;
                case groupIDPropertyName:
                    this.groupIDValue.Value = (global::System.Int64)value;
                    break;
                case parameterModeIDPropertyName:
                    this.parameterModeIDValue.Value = (global::System.Int64)value;
                    break;
                case parameterFormPropertyName:
                    this.parameterFormValue.Value = (global::System.String)value;
                    break;
                case devCommentPropertyName:
                    this.devCommentValue.Value = (global::System.String)value;
                    break;
                case iconPropertyName:
                    this.iconValue.Value = (global::System.Byte[])value;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }
    
        /// <summary>
        /// Event argument objects are created once per class and shared by all instances, so
        /// raising a change allocates nothing. Their strings must match the property names.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ID");
        private static global::System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ID");
        private static global::System.ComponentModel.PropertyChangingEventArgs captionPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("Caption");
        private static global::System.ComponentModel.PropertyChangedEventArgs captionPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("Caption");
        private static global::System.ComponentModel.PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("DictionaryID");
        private static global::System.ComponentModel.PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("DictionaryID");
        private static global::System.ComponentModel.PropertyChangingEventArgs scriptIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ScriptID");
        private static global::System.ComponentModel.PropertyChangedEventArgs scriptIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ScriptID");
        private static global::System.ComponentModel.PropertyChangingEventArgs groupIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("GroupID");
        private static global::System.ComponentModel.PropertyChangedEventArgs groupIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("GroupID");
        private static global::System.ComponentModel.PropertyChangingEventArgs parameterModeIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ParameterModeID");
        private static global::System.ComponentModel.PropertyChangedEventArgs parameterModeIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ParameterModeID");
        private static global::System.ComponentModel.PropertyChangingEventArgs parameterFormPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ParameterForm");
        private static global::System.ComponentModel.PropertyChangedEventArgs parameterFormPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ParameterForm");
        private static global::System.ComponentModel.PropertyChangingEventArgs devCommentPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("DevComment");
        private static global::System.ComponentModel.PropertyChangedEventArgs devCommentPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("DevComment");
        private static global::System.ComponentModel.PropertyChangingEventArgs iconPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("Icon");
        private static global::System.ComponentModel.PropertyChangedEventArgs iconPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("Icon");
        /// <summary>
        /// A null property name means, by the ComponentModel convention, that every property may
        /// have changed. Only AcceptChanges and RejectChanges use these two.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(null);
        private static global::System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(null);
        
        /// <summary>
        /// Value equality over all nine holders and both child lists. Checks run in field order and
        /// return false at the first difference. Association references, Saved and Initialized are
        /// ignored, and a null argument is never equal.
        /// </summary>
        public bool Equals(DictionaryCommand other) {
            if (other == null) { return false; }
            if (!other.idValue.Equals(this.idValue)) { return false; }
            if (!other.captionValue.Equals(this.captionValue)) { return false; }
            if (!other.dictionaryIDValue.Equals(this.dictionaryIDValue)) { return false; }
            if (!other.scriptIDValue.Equals(this.scriptIDValue)) { return false; }
            if (!other.groupIDValue.Equals(this.groupIDValue)) { return false; }
            if (!other.parameterModeIDValue.Equals(this.parameterModeIDValue)) { return false; }
            if (!other.parameterFormValue.Equals(this.parameterFormValue)) { return false; }
            if (!other.devCommentValue.Equals(this.devCommentValue)) { return false; }
            if (!other.iconValue.Equals(this.iconValue)) { return false; }
            // A list must be null on both sides or on neither. Counts are compared first as a
            // cheap early exit before SequenceEqual. SequenceEqual is order-sensitive, so the same
            // tags in a different order make two records unequal.
            if ((other.Tags == null) != (this.Tags == null)) { return false; }
            if (other.Tags != null) { 
                if (other.Tags.Count != this.Tags.Count) { return false; }
                if (!System.Linq.Enumerable.SequenceEqual(other.Tags, this.Tags)) { return false; }
            }
            if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null)) { return false; }
            if (other.CaptionTranslations != null) { 
                if (other.CaptionTranslations.Count != this.CaptionTranslations.Count) { return false; }
                if (!System.Linq.Enumerable.SequenceEqual(other.CaptionTranslations, this.CaptionTranslations)) { return false; }
            }
            return true;
        }
    
        /// <summary>
        /// An object that is neither a DictionaryCommand nor derived from it becomes null through
        /// the as cast, and so compares unequal.
        /// </summary>
        public override bool Equals(object other) {
            return this.Equals(other as DictionaryCommand);
        }
    
        /// <summary>
        /// XORs a fixed seed with the nine holder hashes inside unchecked. The two child lists are
        /// left out, so records that differ only in Tags or CaptionTranslations get the same hash.
        /// The hash changes when any column changes, so a record must not be edited while it is a
        /// key in a hashed collection.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                return 19088743 ^ idValue.GetHashCode() ^ captionValue.GetHashCode() ^ dictionaryIDValue.GetHashCode() ^ scriptIDValue.GetHashCode() ^ groupIDValue.GetHashCode() ^ parameterModeIDValue.GetHashCode() ^ parameterFormValue.GetHashCode() ^ devCommentValue.GetHashCode() ^ iconValue.GetHashCode();
            }
        }

        /// <summary>
        /// Instance route to the same descriptor that StaticClassDescriptor returns. Each read
        /// builds a fresh descriptor.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.ComponentModel.Browsable(false)]
        public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor {
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Exported to MEF under the contract "AllDescriptors". The getter does no caching: every
        /// read builds a new DictionaryDescriptor and repeats all the resource lookups for captions
        /// and icons, so a caller that reads it twice gets two distinct objects.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.ComponentModel.Composition.Export("AllDescriptors")]
        public static Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor { 
            get {
                // Class-level settings. Class ID 116 is the same value GetDescriptorByID matches,
                // and DisplayFormat is the same string as ValueDisplayFormat. Caption is the
                // default search property, and every column except Icon is a filter property. All
                // captions and the two bitmaps are read from the Ultima.Metadata.Classes.Resources
                // resources of this assembly.
                var classDescriptor = new Ultima.ClassDescriptors.DictionaryDescriptor {
                    ID = 116,
                    Name = "DictionaryCommand",
                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand"),
                    Type = typeof(Ultima.Metadata.DictionaryCommand),
                    ImplementedInterfaces = new System.Collections.Generic.List<string>() { "IDictionaryRecord" },
                    TableName = "KERNEL.DICT_COMMANDS",
                    MapObjectName = "KERNEL.VDICT_COMMANDS",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = "Dictionary commands.",
                    Guid = new Guid("98306d81-7c65-c63b-8dc3-d752bde84fe9"),
                    DisplayFormat = "{ID}, {Caption}",
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = "Caption",
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>() { "ID", "Caption", "DictionaryID", "ScriptID", "GroupID", "ParameterModeID", "ParameterForm", "DevComment" },
                    IconName = "ClassIcons\\DictionaryCmd.png",
                    LargeIconName = "ClassIcons\\DictionaryCmdLarge.png",
                    Icon = global::Ultima.Localization.ResourceHelper.GetObject(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_CmdIcon") as global::System.Drawing.Bitmap,
                    LargeIcon = global::Ultima.Localization.ResourceHelper.GetObject(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_LargeCmdIcon") as global::System.Drawing.Bitmap,
                    Properties = new List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor> {
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            // Column descriptors, one per mapped property, in class order. In
                            // each, IsRequired is the opposite of the Column attribute's CanBeNull
                            // and ColumnName repeats the Column Name. DefaultValue mirrors the
                            // field initializers: "-1" for DictionaryID and GroupID, and the
                            // ParameterMode constant's name for ParameterModeID. Only Caption is
                            // translatable. Keep all of these in step when a column changes.
                            ID = 0,
                            Name = "ID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ID"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                            ColumnName = "ID",
                            DefaultValue = string.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            ID = 0,
                            Name = "Caption",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Caption"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.String,
                            ColumnName = "CAPTION",
                            DefaultValue = string.Empty,
                            Comments = "Caption.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = true,
                        },
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            ID = 0,
                            Name = "DictionaryID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_DictionaryID"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                            ColumnName = "DICT_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Dictionary ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            ID = 0,
                            Name = "ScriptID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ScriptID"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                            ColumnName = "SCRIPT_OBJ_ID",
                            DefaultValue = string.Empty,
                            Comments = "Script identity.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            ID = 0,
                            Name = "GroupID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_GroupID"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                            ColumnName = "SCRIPT_GROUP_ID",
                            DefaultValue = "-1",
                            Comments = "Script group identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            ID = 0,
                            Name = "ParameterModeID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ParameterModeID"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                            ColumnName = "PARAM_MODE_ID",
                            DefaultValue = "ParameterMode.Constants.None",
                            Comments = "Parameter mode ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            ID = 0,
                            Name = "ParameterForm",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ParameterForm"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.String,
                            ColumnName = "PARAM_FORM",
                            DefaultValue = string.Empty,
                            Comments = "Parameter form.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            ID = 0,
                            Name = "DevComment",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_DevComment"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.String,
                            ColumnName = "DEV_COMMENT",
                            DefaultValue = string.Empty,
                            Comments = "Developer comments.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                        new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                            ID = 0,
                            Name = "Icon",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Icon"),
                            Type = Ultima.ClassDescriptors.PropertyTypes.ByteArray,
                            ColumnName = "ICON",
                            DefaultValue = string.Empty,
                            Comments = "Icon.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false,
                        },
                    },
                    References = new List<Ultima.ClassDescriptors.DictionaryReferenceDescriptor> {
                        new Ultima.ClassDescriptors.DictionaryReferenceDescriptor {
                            // Reference descriptors for the three associations. Each ThisKey
                            // matches the Association attribute on the corresponding property.
                            // GetClassDescriptor is a lambda, so the referenced class's descriptor
                            // is built only when a caller invokes it, not while this descriptor is
                            // being built.
                            ID = 0,
                            Name = "Script",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Script"),
                            Type = "Script",
                            ThisKey = "ScriptID",
                            Comments = "Script.",
                            GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor,
                        },
                        new Ultima.ClassDescriptors.DictionaryReferenceDescriptor {
                            ID = 0,
                            Name = "ScriptGroup",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ScriptGroup"),
                            Type = "ScriptGroup",
                            ThisKey = "GroupID",
                            Comments = "Script group.",
                            GetClassDescriptor = () => Ultima.Metadata.ScriptGroup.StaticClassDescriptor,
                        },
                        new Ultima.ClassDescriptors.DictionaryReferenceDescriptor {
                            ID = 0,
                            Name = "Dictionary",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Dictionary"),
                            Type = "Dictionary",
                            ThisKey = "DictionaryID",
                            Comments = "Dictionary.",
                            GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor,
                        },
                    },
                    Lists = new List<Ultima.ClassDescriptors.DictionaryListDescriptor> {
                        new Ultima.ClassDescriptors.DictionaryListDescriptor {
                            // List descriptors for the two child tables. OtherKey RefObjectID
                            // matches the OtherKey of the Tags and CaptionTranslations
                            // associations.
                            Name = "Tags",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = "Metadata tags.",
                            GetClassDescriptor = () => Ultima.Metadata.MetadataTag.StaticClassDescriptor,
                        },
                        new Ultima.ClassDescriptors.DictionaryListDescriptor {
                            Name = "CaptionTranslations",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_CaptionTranslations"),
                            Type = "MetadataTranslation",
                            OtherKey = "RefObjectID",
                            Comments = "Caption translations.",
                            GetClassDescriptor = () => Ultima.Metadata.MetadataTranslation.StaticClassDescriptor,
                        },
                    },
                };
                // Lookup fields, ID then Caption, assigned after the object initializer. They are
                // the same two properties that DisplayFormat prints.
                classDescriptor.LookupProperties = new List<Ultima.ClassDescriptors.LookupPropertyDescriptor> {
                    new Ultima.ClassDescriptors.LookupPropertyDescriptor {
                        ID = 0,
                        Name = "ID",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Lookup__ID"),
                        Comments = null,
                    },
                    new Ultima.ClassDescriptors.LookupPropertyDescriptor {
                        ID = 0,
                        Name = "Caption",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Lookup__Caption"),
                        Comments = null,
                    },
                };
                return classDescriptor;
            }
        }
    
        /// <summary>
        /// Exported to MEF as a "DescriptorLocator" method. For class ID 116 it returns this
        /// class's descriptor, and for any other ID it returns null.
        /// </summary>
        [global::System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id) {
            switch (id) {
                case 116:
                    // This body repeats StaticClassDescriptor field for field instead of calling
                    // it. A change to either descriptor must be copied into the other, or the two
                    // lookup routes will describe the class differently.
                    var classDescriptor = new Ultima.ClassDescriptors.DictionaryDescriptor {
                        ID = 116,
                        Name = "DictionaryCommand",
                        Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand"),
                        Type = typeof(Ultima.Metadata.DictionaryCommand),
                        ImplementedInterfaces = new System.Collections.Generic.List<string>() { "IDictionaryRecord" },
                        TableName = "KERNEL.DICT_COMMANDS",
                        MapObjectName = "KERNEL.VDICT_COMMANDS",
                        SequenceName = "KERNEL.OBJECTS_SEQ",
                        Comments = "Dictionary commands.",
                        Guid = new Guid("98306d81-7c65-c63b-8dc3-d752bde84fe9"),
                        DisplayFormat = "{ID}, {Caption}",
                        IsCached = false,
                        IsSmall = false,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = false,
                        DefaultSearchProperty = "Caption",
                        ParentProperty = string.Empty,
                        FilterProperties = new List<string>() { "ID", "Caption", "DictionaryID", "ScriptID", "GroupID", "ParameterModeID", "ParameterForm", "DevComment" },
                        IconName = "ClassIcons\\DictionaryCmd.png",
                        LargeIconName = "ClassIcons\\DictionaryCmdLarge.png",
                        Icon = global::Ultima.Localization.ResourceHelper.GetObject(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_CmdIcon") as global::System.Drawing.Bitmap,
                        LargeIcon = global::Ultima.Localization.ResourceHelper.GetObject(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_LargeCmdIcon") as global::System.Drawing.Bitmap,
                        Properties = new List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor> {
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                // Same column descriptors as in StaticClassDescriptor, with the
                                // same pairing of IsRequired against CanBeNull and of DefaultValue
                                // against the field initializers.
                                ID = 0,
                                Name = "ID",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                                ColumnName = "ID",
                                DefaultValue = string.Empty,
                                Comments = "Identity.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false,
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                ID = 0,
                                Name = "Caption",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Caption"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.String,
                                ColumnName = "CAPTION",
                                DefaultValue = string.Empty,
                                Comments = "Caption.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = true,
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                ID = 0,
                                Name = "DictionaryID",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_DictionaryID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                                ColumnName = "DICT_OBJ_ID",
                                DefaultValue = "-1",
                                Comments = "Dictionary ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false,
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                ID = 0,
                                Name = "ScriptID",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ScriptID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                                ColumnName = "SCRIPT_OBJ_ID",
                                DefaultValue = string.Empty,
                                Comments = "Script identity.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false,
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                ID = 0,
                                Name = "GroupID",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_GroupID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                                ColumnName = "SCRIPT_GROUP_ID",
                                DefaultValue = "-1",
                                Comments = "Script group identity.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false,
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                ID = 0,
                                Name = "ParameterModeID",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ParameterModeID"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.Int64,
                                ColumnName = "PARAM_MODE_ID",
                                DefaultValue = "ParameterMode.Constants.None",
                                Comments = "Parameter mode ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false,
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                ID = 0,
                                Name = "ParameterForm",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ParameterForm"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.String,
                                ColumnName = "PARAM_FORM",
                                DefaultValue = string.Empty,
                                Comments = "Parameter form.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false,
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                ID = 0,
                                Name = "DevComment",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_DevComment"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.String,
                                ColumnName = "DEV_COMMENT",
                                DefaultValue = string.Empty,
                                Comments = "Developer comments.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false,
                            },
                            new Ultima.ClassDescriptors.DictionaryPropertyDescriptor {
                                ID = 0,
                                Name = "Icon",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Icon"),
                                Type = Ultima.ClassDescriptors.PropertyTypes.ByteArray,
                                ColumnName = "ICON",
                                DefaultValue = string.Empty,
                                Comments = "Icon.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false,
                            },
                        },
                        References = new List<Ultima.ClassDescriptors.DictionaryReferenceDescriptor> {
                            new Ultima.ClassDescriptors.DictionaryReferenceDescriptor {
                                // Same three references as in StaticClassDescriptor, again with
                                // deferred GetClassDescriptor lambdas.
                                ID = 0,
                                Name = "Script",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Script"),
                                Type = "Script",
                                ThisKey = "ScriptID",
                                Comments = "Script.",
                                GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor,
                            },
                            new Ultima.ClassDescriptors.DictionaryReferenceDescriptor {
                                ID = 0,
                                Name = "ScriptGroup",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_ScriptGroup"),
                                Type = "ScriptGroup",
                                ThisKey = "GroupID",
                                Comments = "Script group.",
                                GetClassDescriptor = () => Ultima.Metadata.ScriptGroup.StaticClassDescriptor,
                            },
                            new Ultima.ClassDescriptors.DictionaryReferenceDescriptor {
                                ID = 0,
                                Name = "Dictionary",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Dictionary"),
                                Type = "Dictionary",
                                ThisKey = "DictionaryID",
                                Comments = "Dictionary.",
                                GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor,
                            },
                        },
                        Lists = new List<Ultima.ClassDescriptors.DictionaryListDescriptor> {
                            new Ultima.ClassDescriptors.DictionaryListDescriptor {
                                // Same two child lists, keyed by RefObjectID.
                                Name = "Tags",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Tags"),
                                Type = "MetadataTag",
                                OtherKey = "RefObjectID",
                                Comments = "Metadata tags.",
                                GetClassDescriptor = () => Ultima.Metadata.MetadataTag.StaticClassDescriptor,
                            },
                            new Ultima.ClassDescriptors.DictionaryListDescriptor {
                                Name = "CaptionTranslations",
                                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_CaptionTranslations"),
                                Type = "MetadataTranslation",
                                OtherKey = "RefObjectID",
                                Comments = "Caption translations.",
                                GetClassDescriptor = () => Ultima.Metadata.MetadataTranslation.StaticClassDescriptor,
                            },
                        },
                    };
                    // Same lookup fields, ID and Caption.
                    classDescriptor.LookupProperties = new List<Ultima.ClassDescriptors.LookupPropertyDescriptor> {
                        new Ultima.ClassDescriptors.LookupPropertyDescriptor {
                            ID = 0,
                            Name = "ID",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Lookup__ID"),
                            Comments = null,
                        },
                        new Ultima.ClassDescriptors.LookupPropertyDescriptor {
                            ID = 0,
                            Name = "Caption",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Ultima.Metadata.DictionaryCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryCommand_Lookup__Caption"),
                            Comments = null,
                        },
                    };
                    return classDescriptor;
            }
            // Reached for every ID other than 116.
            return null;
        }
    
        /// <summary>
        /// Kept identical to the descriptor's DisplayFormat. Its placeholders name the ID and
        /// Caption properties.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {Caption}";
        /// <summary>
        /// Formats the record with ValueDisplayFormat through the FormatWith extension. A
        /// FormatException is written to the trace and returned as a descriptive string instead of
        /// being thrown, so a record still shows some text wherever it is displayed. Other
        /// exception types are not caught.
        /// </summary>
        public override string ToString() {
            try { 
                return ValueDisplayFormat.FormatWith(this);
            }
            catch(System.FormatException ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return "DictionaryCommand.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }    

        /// <summary>
        /// Created on first access to LinkTables and then reused. It routes reads and writes by
        /// table name to GetLinkTable and SetLinkTable.
        /// </summary>
        private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
        Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables { 
            get { 
                return this.linkTableStore ?? (this.linkTableStore = new Ultima.EditableObjects.KeyValueStore<string, ILinkTable>((tableName) => this.GetLinkTable(tableName), (tableName, tableRecords) => this.SetLinkTable(tableName, tableRecords)));                 
            }
        }
        /// <summary>
        /// This class declares no link tables, so every name, including null, throws
        /// ArgumentOutOfRangeException. A new link table needs a case here and in GetLinkTable.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
            switch (linkTableName) {
                default:
                    throw new System.ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Read side of SetLinkTable. It likewise throws for every name.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName) {
            switch (linkTableName) {
                default:
                    throw new System.ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Created on first access to DictionaryLists and then reused, dispatching by list name to
        /// GetDictionaryTable and SetDictionaryTable. The accepted names are "Tags" and
        /// "CaptionTranslations", the same names the list descriptors use.
        /// </summary>
        private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists {
            get {
                return this.dictionaryTableStore ?? (this.dictionaryTableStore = new Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable>((tableName) => this.GetDictionaryTable(tableName), (tableName, tableRecords) => this.SetDictionaryTable(tableName, tableRecords)));      
            }
        }
        /// <summary>
        /// Loads records into the existing table instead of replacing it, which keeps the table
        /// instance and its ListChanged forwarding intact. AcceptChanges then accepts the loaded
        /// records as that table's current state. Unknown names throw ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
            switch (dictionaryTableName) {
                case "Tags":
                    this.Tags.CopyFrom(dictionaryTableRecords);
                    this.Tags.AcceptChanges();
                    break;
                case "CaptionTranslations":
                    this.CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    this.CaptionTranslations.AcceptChanges();
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Returns the table instance the record holds, not a copy, so edits made through it change
        /// this record directly. Unknown names throw ArgumentOutOfRangeException.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
            switch (dictionaryTableName) {
                case "Tags":
                    return this.Tags;
                case "CaptionTranslations":
                    return this.CaptionTranslations;
                default:
                    throw new System.ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
    }
}
