/*
 * Represents one print form record as an editable, change-tracked entity that LINQ to SQL
 * attributes map onto KERNEL.VPRINT_FORMS. Each of the ten scalar columns lives in an
 * EditableValue wrapper. Public setters write through that wrapper and raise PropertyChanging
 * before and PropertyChanged after a real change, while IsChanged, AcceptChanges, RejectChanges
 * and the BeginEdit/CancelEdit/EndEdit trio fan out to every wrapper. Two child tables, Tags and
 * CaptionTranslations, belong to the instance, re-raise their list changes as property changes and
 * take part in change tracking, equality, cloning and serialization. A string-keyed indexer and
 * the IDictionaryRecord stores give late-bound access, and static descriptor members export
 * metadata describing the class, its columns, references and child lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Diagnostics;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.EditableObjectsUI;
using Ultima.Localization;
using Ultima.Serialization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Serializable works together with the custom ISerializable constructor and GetObjectData
    /// below. The Table attribute maps rows from KERNEL.VPRINT_FORMS, the same name the class
    /// descriptor reports as MapObjectName, whereas the descriptor's TableName is
    /// KERNEL.PRINT_FORMS.
    /// </summary>
    [global::System.Serializable]    
    [Table(Name = "KERNEL.VPRINT_FORMS")]
    [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm")]
    public class PrintForm : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintForm>
    {
        #region fields
        /// <summary>
        /// Property-name keys shared by the static event-argument objects and by the switch
        /// statements in IsPropertyChanged, GetPropertyValue and SetPropertyValue. Each must equal
        /// the public property name exactly, because the switches compare case-sensitively and
        /// PropertyChanged listeners match PropertyName against the real property names.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string captionPropertyName = "Caption";
        private const string printEnginePropertyName = "PrintEngine";
        private const string scriptIDPropertyName = "ScriptID";
        private const string groupIDPropertyName = "GroupID";
        private const string parameterModeIDPropertyName = "ParameterModeID";
        private const string parameterFormPropertyName = "ParameterForm";
        private const string templateDataPropertyName = "TemplateData";
        private const string iconPropertyName = "Icon";
        private const string devCommentsPropertyName = "DevComments";
        /// <summary>
        /// Display template used by ToString. It repeats the DisplayFormat text found in both
        /// descriptor builders, so changing it here needs the same change there to keep the
        /// displayed string and the metadata aligned. Its three placeholders are the property names
        /// ID, Caption and PrintEngine, which are also the three LookupProperties.
        /// </summary>
        public const string ValueDisplayFormat = @"{ID}, {Caption}, {PrintEngine}";
        #endregion

        #region properties
        /// <summary>
        /// Every scalar column follows the same pattern: an EditableValue wrapper holding the
        /// current value and its change state, plus a pair of static event-argument objects. This
        /// wrapper is built with no initial-value argument, unlike the caption, engine, group and
        /// mode wrappers below.
        /// </summary>
        private EditableValue<long> idValue = new EditableValue<long>();
        /// <summary>
        /// The event arguments are static and created once, so all instances share them and setters
        /// allocate nothing per change. The objects carry only the property name.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        /// <summary>
        /// Primary-key column; CanBeNull=false matches the non-nullable long. The associations on
        /// Tags and CaptionTranslations use ID as ThisKey, so the child rows are keyed to this
        /// value.
        /// </summary>
        [global::System.Data.Linq.Mapping.Column(Name="ID", IsPrimaryKey=true, CanBeNull=false)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_ID")]
        public long ID
        {
            get
            {
                return this.idValue.Value;
            }
            set
            {
                // NotEqualsTo guards the notification. Assigning the value already held raises no
                // events and never touches the wrapper's Value, so repeated binding writes of the
                // same value do not mark the form changed.
                if (this.idValue.NotEqualsTo(value))
                {
                    // PropertyChanging is raised while the old value is still readable, and
                    // PropertyChanged only after the wrapper holds the new one. Listeners that
                    // compare old and new values depend on this order, and every setter in the
                    // class uses it.
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// New forms start with this caption. The Caption descriptor's DefaultValue repeats it as
        /// quoted source text, so both must change together.
        /// </summary>
        private EditableValue<string> captionValue = new EditableValue<string>("Untitled print form");
        private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
        private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
        /// <summary>
        /// Required column (CanBeNull=false here, IsRequired in the descriptor) and the only
        /// property the descriptor marks translatable; its per-language text lives in the
        /// CaptionTranslations child table.
        /// </summary>
        [global::System.Data.Linq.Mapping.Column(Name="CAPTION", CanBeNull=false)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_Caption")]
        public string Caption
        {
            get
            {
                return this.captionValue.Value;
            }
            set
            {
                if (this.captionValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(captionPropertyChangingArgs);
                    this.captionValue.Value = value;
                    this.OnPropertyChanged(captionPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// New forms start with "XR", which the descriptor repeats as DefaultValue. The column
        /// itself allows null, and the descriptor marks the property as not required.
        /// </summary>
        private EditableValue<string> printEngineValue = new EditableValue<string>("XR");
        private static PropertyChangingEventArgs printEnginePropertyChangingArgs = new PropertyChangingEventArgs(printEnginePropertyName);
        private static PropertyChangedEventArgs printEnginePropertyChangedArgs = new PropertyChangedEventArgs(printEnginePropertyName);
        [global::System.Data.Linq.Mapping.Column(Name="PF_ENGINE", CanBeNull=true)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_PrintEngine")]
        public string PrintEngine
        {
            get
            {
                return this.printEngineValue.Value;
            }
            set
            {
                if (this.printEngineValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(printEnginePropertyChangingArgs);
                    this.printEngineValue.Value = value;
                    this.OnPropertyChanged(printEnginePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Nullable key for the Script association, stored in SCRIPT_OBJ_ID. It starts as null, and
        /// the Script association uses it as ThisKey.
        /// </summary>
        private EditableValue<long?> scriptIDValue = new EditableValue<long?>();
        private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(scriptIDPropertyName);
        private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(scriptIDPropertyName);
        [global::System.Data.Linq.Mapping.Column(Name="SCRIPT_OBJ_ID", CanBeNull=true)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_ScriptID")]
        public long? ScriptID
        {
            get
            {
                return this.scriptIDValue.Value;
            }
            set
            {
                if (this.scriptIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(scriptIDPropertyChangingArgs);
                    this.scriptIDValue.Value = value;
                    this.OnPropertyChanged(scriptIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// New forms carry -1, matching the descriptor's DefaultValue for GroupID. The column is
        /// non-nullable, and the ScriptGroup association joins on this value.
        /// </summary>
        private EditableValue<long> groupIDValue = new EditableValue<long>(-1);
        private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs(groupIDPropertyName);
        private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs(groupIDPropertyName);
        [global::System.Data.Linq.Mapping.Column(Name="SCRIPT_GROUP_ID", CanBeNull=false)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_GroupID")]
        public long GroupID
        {
            get
            {
                return this.groupIDValue.Value;
            }
            set
            {
                if (this.groupIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(groupIDPropertyChangingArgs);
                    this.groupIDValue.Value = value;
                    this.OnPropertyChanged(groupIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Defaults to ParameterMode.Constants.None, and the descriptor stores that same expression
        /// as text in DefaultValue. The ParameterMode association joins on this key.
        /// </summary>
        private EditableValue<long> parameterModeIDValue = new EditableValue<long>(ParameterMode.Constants.None);
        private static PropertyChangingEventArgs parameterModeIDPropertyChangingArgs = new PropertyChangingEventArgs(parameterModeIDPropertyName);
        private static PropertyChangedEventArgs parameterModeIDPropertyChangedArgs = new PropertyChangedEventArgs(parameterModeIDPropertyName);
        [global::System.Data.Linq.Mapping.Column(Name="PARAM_MODE_ID", CanBeNull=false)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterModeID")]
        public long ParameterModeID
        {
            get
            {
                return this.parameterModeIDValue.Value;
            }
            set
            {
                if (this.parameterModeIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(parameterModeIDPropertyChangingArgs);
                    this.parameterModeIDValue.Value = value;
                    this.OnPropertyChanged(parameterModeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Optional text column PARAM_FORM; its wrapper gets no initial value.
        /// </summary>
        private EditableValue<string> parameterFormValue = new EditableValue<string>();
        private static PropertyChangingEventArgs parameterFormPropertyChangingArgs = new PropertyChangingEventArgs(parameterFormPropertyName);
        private static PropertyChangedEventArgs parameterFormPropertyChangedArgs = new PropertyChangedEventArgs(parameterFormPropertyName);
        [global::System.Data.Linq.Mapping.Column(Name="PARAM_FORM", CanBeNull=true)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterForm")]
        public string ParameterForm
        {
            get
            {
                return this.parameterFormValue.Value;
            }
            set
            {
                if (this.parameterFormValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(parameterFormPropertyChangingArgs);
                    this.parameterFormValue.Value = value;
                    this.OnPropertyChanged(parameterFormPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Binary column TEMPLATE_DATA. The descriptor types it as PropertyTypes.Binary and leaves
        /// it out of FilterProperties.
        /// </summary>
        private EditableValue<byte[]> templateDataValue = new EditableValue<byte[]>();
        private static PropertyChangingEventArgs templateDataPropertyChangingArgs = new PropertyChangingEventArgs(templateDataPropertyName);
        private static PropertyChangedEventArgs templateDataPropertyChangedArgs = new PropertyChangedEventArgs(templateDataPropertyName);
        [global::System.Data.Linq.Mapping.Column(Name="TEMPLATE_DATA", CanBeNull=true)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_TemplateData")]
        public byte[] TemplateData
        {
            get
            {
                return this.templateDataValue.Value;
            }
            set
            {
                if (this.templateDataValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(templateDataPropertyChangingArgs);
                    this.templateDataValue.Value = value;
                    this.OnPropertyChanged(templateDataPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Per-record icon bytes in the ICON column. These are separate from the descriptor's Icon
        /// and LargeIcon images, which are loaded from resources and describe the class rather than
        /// one record.
        /// </summary>
        private EditableValue<byte[]> iconValue = new EditableValue<byte[]>();
        private static PropertyChangingEventArgs iconPropertyChangingArgs = new PropertyChangingEventArgs(iconPropertyName);
        private static PropertyChangedEventArgs iconPropertyChangedArgs = new PropertyChangedEventArgs(iconPropertyName);
        [global::System.Data.Linq.Mapping.Column(Name="ICON", CanBeNull=true)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_Icon")]
        public byte[] Icon
        {
            get
            {
                return this.iconValue.Value;
            }
            set
            {
                if (this.iconValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(iconPropertyChangingArgs);
                    this.iconValue.Value = value;
                    this.OnPropertyChanged(iconPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Free-text DEV_COMMENT column. It is listed in FilterProperties but not in the display
        /// format or the lookup properties.
        /// </summary>
        private EditableValue<string> devCommentsValue = new EditableValue<string>();
        private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
        private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
        [global::System.Data.Linq.Mapping.Column(Name="DEV_COMMENT", CanBeNull=true)]
        [Browsable(true)]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_DevComments")]
        public string DevComments
        {
            get
            {
                return this.devCommentsValue.Value;
            }
            set
            {
                if (this.devCommentsValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(devCommentsPropertyChangingArgs);
                    this.devCommentsValue.Value = value;
                    this.OnPropertyChanged(devCommentsPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// A null property name in these arguments tells binding listeners that all properties may
        /// have changed. AcceptChanges and RejectChanges raise this pair around their bulk updates
        /// instead of one event per field.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        /// <summary>
        /// The association objects are plain fields. Setting Script raises no event, does not
        /// update ScriptID, is not tracked by IsChanged and is not restored by RejectChanges. Their
        /// keys (ScriptID, GroupID, ParameterModeID) are the tracked state. The objects travel
        /// through serialization but are not copied by the copy constructor.
        /// </summary>
        private Script scriptValue;
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_Script")]
        [Association(IsForeignKey = true, Name = null, OtherKey = "ID", ThisKey = "ScriptID")]
        public Script Script
        {
            get => scriptValue;
            set => scriptValue = value;
        }

        /// <summary>
        /// Joined through GroupID against ScriptGroup.ID. Like Script, it is a plain field outside
        /// change tracking and equality.
        /// </summary>
        private ScriptGroup scriptGroupValue;
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_ScriptGroup")]
        [Association(IsForeignKey = true, Name = null, OtherKey = "ID", ThisKey = "GroupID")]
        public ScriptGroup ScriptGroup
        {
            get => scriptGroupValue;
            set => scriptGroupValue = value;
        }

        /// <summary>
        /// Joined through ParameterModeID. Like the other two association fields, it stays outside
        /// change tracking, equality and cloning.
        /// </summary>
        private ParameterMode parameterModeValue;
        [Association(IsForeignKey = true, Name = null, OtherKey = "ID", ThisKey = "ParameterModeID")]
        [LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.PrintForm), "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterMode")]
        public ParameterMode ParameterMode
        {
            get => parameterModeValue;
            set => parameterModeValue = value;
        }

        /// <summary>
        /// Child rows whose RefObjectID equals this form's ID. The setter is private, so the
        /// instance keeps ownership: the constructors create or deserialize the table and attach
        /// its ListChanged handler. SetDictionaryTable refills the existing table rather than
        /// replacing it, which keeps that handler attached.
        /// </summary>
        private DictionaryTable<MetadataTag> tagsValue;        
        [Association(IsForeignKey = true, Name = null, OtherKey = "RefObjectID", ThisKey = "ID")]
        public DictionaryTable<MetadataTag> Tags
        {
            get => tagsValue;
            private set => tagsValue = value;
        }
        /// <summary>
        /// Per-item copier passed to CopyFrom by the copy constructor. It builds a new MetadataTag
        /// from each source tag, so the clone's table holds its own item instances rather than the
        /// source's.
        /// </summary>
        private static Func<MetadataTag, MetadataTag> copyMetadataTagFunc = x => new MetadataTag(x);

        /// <summary>
        /// Translated captions keyed back to this form by RefObjectID, owned and wired exactly like
        /// Tags, including the private setter and the ListChanged forwarding.
        /// </summary>
        private DictionaryTable<MetadataTranslation> captionTranslationsValue;
        [Association(IsForeignKey = true, Name = null, OtherKey = "RefObjectID", ThisKey = "ID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations
        {
            get => captionTranslationsValue;
            private set => captionTranslationsValue = value;
        }
        private static Func<MetadataTranslation, MetadataTranslation> copyMetadataTranslationFunc = x => new MetadataTranslation(x);

        /// <summary>
        /// Each of the ten Is...Changed properties reports one wrapper's IsChanged.
        /// IsPropertyChanged maps a name onto them, and Browsable(false) with
        /// EditorBrowsable(Advanced) hides them from property grids and ordinary IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged
        {
            get
            {
                return this.idValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsCaptionChanged
        {
            get
            {
                return this.captionValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsPrintEngineChanged
        {
            get
            {
                return this.printEngineValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsScriptIDChanged
        {
            get
            {
                return this.scriptIDValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsGroupIDChanged
        {
            get
            {
                return this.groupIDValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsParameterModeIDChanged
        {
            get
            {
                return this.parameterModeIDValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsParameterFormChanged
        {
            get
            {
                return this.parameterFormValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsTemplateDataChanged
        {
            get
            {
                return this.templateDataValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIconChanged
        {
            get
            {
                return this.iconValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDevCommentsChanged
        {
            get
            {
                return this.devCommentsValue.IsChanged;
            }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Default construction leaves the scalar wrappers at their field-initializer values and
        /// creates both child tables empty.
        /// </summary>
        public PrintForm()
            : base()
        {
            this.Tags = new DictionaryTable<MetadataTag>();
            // Any list change in Tags is re-raised as a PropertyChanged for "Tags", so a binding
            // on the form sees edits to child rows. A fresh event-argument object is created for
            // each change, and no PropertyChanging is raised for list edits.
            this.Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            this.CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }

        /// <summary>
        /// Copy constructor used by Clone. It calls this() first, so even a null source yields a
        /// fully initialized default form with both tables and their handlers in place.
        /// </summary>
        public PrintForm(PrintForm other)
            : this()
        {
            if (null != other)
            {
                // Each wrapper is rebuilt from the source wrapper through EditableValue's copy
                // constructor, so the clone shares no wrapper instances and can be edited
                // independently. Saved, initialized, the three association objects, the lazily
                // built stores and the event subscribers are not copied and keep their defaults.
                this.idValue = new EditableValue<long>(other.idValue);
                this.captionValue = new EditableValue<string>(other.captionValue);
                this.printEngineValue = new EditableValue<string>(other.printEngineValue);
                this.scriptIDValue = new EditableValue<long?>(other.scriptIDValue);
                this.groupIDValue = new EditableValue<long>(other.groupIDValue);
                this.parameterModeIDValue = new EditableValue<long>(other.parameterModeIDValue);
                this.parameterFormValue = new EditableValue<string>(other.parameterFormValue);
                this.templateDataValue = new EditableValue<byte[]>(other.templateDataValue);
                this.iconValue = new EditableValue<byte[]>(other.iconValue);
                this.devCommentsValue = new EditableValue<string>(other.devCommentsValue);
                // The empty tables made by this() are replaced with new ones filled from the
                // source through the per-item copiers. ListChanged is attached only after
                // CopyFrom, so the copying itself raises no property change on the new form.
                this.Tags = new DictionaryTable<MetadataTag>();
                this.Tags.CopyFrom(other.Tags, copyMetadataTagFunc);
                this.Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                this.CaptionTranslations.CopyFrom(other.CaptionTranslations, copyMetadataTranslationFunc);
                this.CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            }
        }            

        /// <summary>
        /// Method for deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected PrintForm(SerializationInfo info, StreamingContext context)
            : base()
        {
            // Deserialization path. It chains to base() rather than this(), so the child tables
            // come only from the SerializationInfo; field initializers still run first, and their
            // wrappers are then replaced. A missing entry makes SerializationInfo throw
            // SerializationException, so the keys and slot numbers here must match GetObjectData
            // exactly.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // Each wrapper reads its own entries, distinguished by the integer placed in
            // StreamingContext.Additional. The numbers 0 to 9 pair with the same numbers in
            // GetObjectData, so renumbering or reordering on one side requires the same change on
            // the other.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.printEngineValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            this.scriptIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 3));
            this.groupIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            this.parameterModeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
            this.parameterFormValue = new EditableValue<string>(info, new StreamingContext(context.State, 6));
            this.templateDataValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 7));
            this.iconValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 8));
            this.devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 9));
            // The tables are read from the stream and must be non-null, because ListChanged is
            // subscribed immediately afterwards. GetObjectData writes the instance's own tables,
            // which the constructors here always fill with table instances.
            this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            // Handlers are attached after each table is read, so deserialization itself raises no
            // property change.
            this.Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            this.CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            // Unlike the copy constructor, deserialization restores the associated Script,
            // ScriptGroup and ParameterMode objects. Each may be null if it was null when written.
            this.Script = (Script)info.GetValue("Script", typeof(Script));
            this.ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
            this.ParameterMode = (ParameterMode)info.GetValue("ParameterMode", typeof(ParameterMode));
        }

        /// <summary>
        /// Method for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the same layout the protected constructor reads: the saved and initialized
            // flags under "S" and "I", ten wrapper slots numbered 0 to 9 in field order, then the
            // two tables and three association objects by name. It is an explicit interface
            // implementation, so it is reachable only through ISerializable.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.captionValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.printEngineValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            this.groupIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            this.parameterModeIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
            this.parameterFormValue.GetObjectData(info, new StreamingContext(context.State, 6));
            this.templateDataValue.GetObjectData(info, new StreamingContext(context.State, 7));
            this.iconValue.GetObjectData(info, new StreamingContext(context.State, 8));
            this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 9));
            // Tables and association objects are added as object graphs, so the serializer walks
            // their contents as well. Their types must themselves be serializable for this call to
            // succeed.
            info.AddValue("Tags", Tags);            
            info.AddValue("CaptionTranslations", CaptionTranslations);
            info.AddValue("Script", this.Script);
            info.AddValue("ScriptGroup", this.ScriptGroup);
            info.AddValue("ParameterMode", this.ParameterMode);
        }

        /// <summary>
        /// Create a clone and return it as an object.
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Clone returns the copy constructor's result, so the copy rules apply: wrappers and
            // child items are new instances, while association objects and the saved/initialized
            // flags keep their defaults.
            return new PrintForm(this);
        }            
        #endregion

        #region Change tracking methods        
        /// <summary>
        /// Reject changes to all properties and collections.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Returns at once when nothing is changed, raising no events. Otherwise it reverts
            // every wrapper and both tables between a single all-properties Changing and Changed
            // pair. No per-property events are raised, because the wrappers are reverted directly
            // rather than through the setters.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.captionValue.RejectChanges();
                this.printEngineValue.RejectChanges();
                this.scriptIDValue.RejectChanges();
                this.groupIDValue.RejectChanges();
                this.parameterModeIDValue.RejectChanges();
                this.parameterFormValue.RejectChanges();
                this.templateDataValue.RejectChanges();
                this.iconValue.RejectChanges();
                this.devCommentsValue.RejectChanges();
                // The child tables are reverted too. If a table raises ListChanged while
                // rejecting, the constructor's handler also produces a "Tags" or
                // "CaptionTranslations" PropertyChanged before the closing all-properties event.
                this.Tags.RejectChanges();
                this.CaptionTranslations.RejectChanges();
                // The closing all-properties event fires only after both tables are reverted, so
                // listeners that re-read the form see it fully restored.
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accept changes to all properties and collections.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Commits the current values of every wrapper and both tables as their new baseline.
            // It uses the same IsChanged guard and the same single all-properties event pair as
            // RejectChanges; SetDictionaryTable relies on the table-level AcceptChanges in the
            // same way for freshly loaded rows.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.captionValue.AcceptChanges();
                this.printEngineValue.AcceptChanges();
                this.scriptIDValue.AcceptChanges();
                this.groupIDValue.AcceptChanges();
                this.parameterModeIDValue.AcceptChanges();
                this.parameterFormValue.AcceptChanges();
                this.templateDataValue.AcceptChanges();
                this.iconValue.AcceptChanges();
                this.devCommentsValue.AcceptChanges();
                this.Tags.AcceptChanges();
                this.CaptionTranslations.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // True if any wrapper or either child table reports a change. The
                // non-short-circuit | evaluates all twelve operands even after one is true, giving
                // the same result as ||. It reads IsChanged on Tags and CaptionTranslations, so
                // both tables must be present. Association objects and the saved/initialized flags
                // do not count.
                return
                    this.idValue.IsChanged
                    | this.captionValue.IsChanged
                    | this.printEngineValue.IsChanged
                    | this.scriptIDValue.IsChanged
                    | this.groupIDValue.IsChanged
                    | this.parameterModeIDValue.IsChanged
                    | this.parameterFormValue.IsChanged
                    | this.templateDataValue.IsChanged
                    | this.iconValue.IsChanged
                    | this.devCommentsValue.IsChanged
                    | this.Tags.IsChanged
                    | this.CaptionTranslations.IsChanged
                    ;
            }
        }

        /// <summary>
        /// BeginEdit, CancelEdit and EndEdit forward only to the ten scalar wrappers. Child-table
        /// edits and association objects are outside this edit scope, and none of the three methods
        /// raises property events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            this.idValue.BeginEdit();
            this.captionValue.BeginEdit();
            this.printEngineValue.BeginEdit();
            this.scriptIDValue.BeginEdit();
            this.groupIDValue.BeginEdit();
            this.parameterModeIDValue.BeginEdit();
            this.parameterFormValue.BeginEdit();
            this.templateDataValue.BeginEdit();
            this.iconValue.BeginEdit();
            this.devCommentsValue.BeginEdit();
        }

        /// <summary>
        /// Forwards the cancel to each wrapper in field order. Whatever a wrapper restores replaces
        /// its value directly, bypassing the setters, so bound controls get no PropertyChanged from
        /// this class for the restored values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            this.idValue.CancelEdit();
            this.captionValue.CancelEdit();
            this.printEngineValue.CancelEdit();
            this.scriptIDValue.CancelEdit();
            this.groupIDValue.CancelEdit();
            this.parameterModeIDValue.CancelEdit();
            this.parameterFormValue.CancelEdit();
            this.templateDataValue.CancelEdit();
            this.iconValue.CancelEdit();
            this.devCommentsValue.CancelEdit();
        }

        /// <summary>
        /// Forwards EndEdit to each wrapper in field order. It does not call AcceptChanges, so it
        /// does not clear IsChanged itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            this.idValue.EndEdit();
            this.captionValue.EndEdit();
            this.printEngineValue.EndEdit();
            this.scriptIDValue.EndEdit();
            this.groupIDValue.EndEdit();
            this.parameterModeIDValue.EndEdit();
            this.parameterFormValue.EndEdit();
            this.templateDataValue.EndEdit();
            this.iconValue.EndEdit();
            this.devCommentsValue.EndEdit();
        }        
        #endregion

        #region INotifyPropertyChanged members
        /// <summary>
        /// PropertyChanged event.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="args"></param>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Raises the event only when at least one handler is attached. Every setter, both bulk
            // methods and the table ListChanged handlers route through here.
            if (null != this.PropertyChanged)
            {
                this.PropertyChanged(this, args);
            }
        }
        #endregion

        #region INotifyPropertyChanging members
        /// <summary>
        /// PropertyChanging event.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises the PropertyChanging event.
        /// </summary>
        /// <param name="args"></param>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Counterpart for PropertyChanging, raised before each setter's write and before the
            // bulk reject and accept.
            if (null != this.PropertyChanging)
            {
                this.PropertyChanging(this, args);
            }
        }
        #endregion

        /// <summary>
        /// Plain flag with no event or change tracking. It is carried through serialization under
        /// "S" but reset to false by the copy constructor and Clone.
        /// </summary>
        private bool saved = false;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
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
        /// Exposed only through IEntity by explicit implementation. Like Saved, it is serialized
        /// under "I" and not copied by Clone.
        /// </summary>
        private bool initialized = false;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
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
        /// Indexed property. ("Poor man's" late-bound property access. Useful for generic access of a property when 
        /// you know the property name only at runtime.)
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public object this[string propertyName]
        {
            // Name-based read through GetPropertyValue. Only the ten scalar names are accepted;
            // anything else, including "Tags", "Script" or a differently cased name, throws
            // ArgumentOutOfRangeException.
            get
            {
                return this.GetPropertyValue(propertyName);
            }
            set
            {
                // Name-based write goes straight to the wrapper through SetPropertyValue, not
                // through the public setter. It therefore raises neither PropertyChanging nor
                // PropertyChanged and skips the NotEqualsTo check.
                this.SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Returns whether the property with the given name has been changed.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // Dispatches on the same name constants used for the events. Names are matched
            // case-sensitively and only the ten scalar columns are known; child tables have no
            // per-name entry, and their state shows only through IsChanged.
            switch (propertyName)
            {
                case PrintForm.idPropertyName:
                    return this.IsIDChanged;
                case PrintForm.captionPropertyName:
                    return this.IsCaptionChanged;
                case PrintForm.printEnginePropertyName:
                    return this.IsPrintEngineChanged;
                case PrintForm.scriptIDPropertyName:
                    return this.IsScriptIDChanged;
                case PrintForm.groupIDPropertyName:
                    return this.IsGroupIDChanged;
                case PrintForm.parameterModeIDPropertyName:
                    return this.IsParameterModeIDChanged;
                case PrintForm.parameterFormPropertyName:
                    return this.IsParameterFormChanged;
                case PrintForm.templateDataPropertyName:
                    return this.IsTemplateDataChanged;
                case PrintForm.iconPropertyName:
                    return this.IsIconChanged;
                case PrintForm.devCommentsPropertyName:
                    return this.IsDevCommentsChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the raw wrapper values boxed as object. A null ScriptID comes back as null, and
        /// the long columns come back as boxed long values.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case PrintForm.idPropertyName:
                    return this.idValue.Value;
                case PrintForm.captionPropertyName:
                    return this.captionValue.Value;
                case PrintForm.printEnginePropertyName:
                    return this.printEngineValue.Value;
                case PrintForm.scriptIDPropertyName:
                    return this.scriptIDValue.Value;
                case PrintForm.groupIDPropertyName:
                    return this.groupIDValue.Value;
                case PrintForm.parameterModeIDPropertyName:
                    return this.parameterModeIDValue.Value;
                case PrintForm.parameterFormPropertyName:
                    return this.parameterFormValue.Value;
                case PrintForm.templateDataPropertyName:
                    return this.templateDataValue.Value;
                case PrintForm.iconPropertyName:
                    return this.iconValue.Value;
                case PrintForm.devCommentsPropertyName:
                    return this.devCommentsValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Each case casts to the exact column type, so the object must already hold that type. A
        /// boxed int for ID throws InvalidCastException, and null for ID, GroupID or
        /// ParameterModeID throws NullReferenceException on unboxing. Null is accepted for ScriptID
        /// and for the string and byte-array columns.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case PrintForm.idPropertyName:
                    this.idValue.Value = (long)value;
                    break;
                case PrintForm.captionPropertyName:
                    this.captionValue.Value = (string)value;
                    break;
                case PrintForm.printEnginePropertyName:
                    this.printEngineValue.Value = (string)value;
                    break;
                case PrintForm.scriptIDPropertyName:
                    this.scriptIDValue.Value = (long?)value;
                    break;
                case PrintForm.groupIDPropertyName:
                    this.groupIDValue.Value = (long)value;
                    break;
                case PrintForm.parameterModeIDPropertyName:
                    this.parameterModeIDValue.Value = (long)value;
                    break;
                case PrintForm.parameterFormPropertyName:
                    this.parameterFormValue.Value = (string)value;
                    break;
                case PrintForm.templateDataPropertyName:
                    this.templateDataValue.Value = (byte[])value;
                    break;
                case PrintForm.iconPropertyName:
                    this.iconValue.Value = (byte[])value;
                    break;
                case PrintForm.devCommentsPropertyName:
                    this.devCommentsValue.Value = (string)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #region Equals

        /// <summary>
        /// Any argument that is not a PrintForm becomes null through the as cast and so compares
        /// unequal. An instance of a derived type still passes the cast and is compared field by
        /// field.
        /// </summary>
        public override bool Equals(object other)
        {
            return this.Equals(other as global::Ultima.Metadata.PrintForm);
        }

        /// <summary>
        /// Compares the ten wrappers through EditableValue.Equals, then both tables by count and
        /// order-sensitive SequenceEqual, returning false at the first difference. Association
        /// objects, Saved and the initialized flag play no part, so two forms with the same keys
        /// but different loaded Script objects are equal.
        /// </summary>
        public bool Equals(global::Ultima.Metadata.PrintForm other)
        {
            if (other == null)
            {
                return false;
            }
            if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }
            if (!other.captionValue.Equals(this.captionValue))
            {
                return false;
            }
            if (!other.printEngineValue.Equals(this.printEngineValue))
            {
                return false;
            }
            if (!other.scriptIDValue.Equals(this.scriptIDValue))
            {
                return false;
            }
            if (!other.groupIDValue.Equals(this.groupIDValue))
            {
                return false;
            }
            if (!other.parameterModeIDValue.Equals(this.parameterModeIDValue))
            {
                return false;
            }
            if (!other.parameterFormValue.Equals(this.parameterFormValue))
            {
                return false;
            }
            if (!other.templateDataValue.Equals(this.templateDataValue))
            {
                return false;
            }
            if (!other.iconValue.Equals(this.iconValue))
            {
                return false;
            }
            if (!other.devCommentsValue.Equals(this.devCommentsValue))
            {
                return false;
            }
            // The two tables must be either both null or both present. Comparing the two null
            // tests rejects a mix before Count is read on a null table.
            if (((null == other.Tags) != (null == this.Tags)))
            {
                return false;
            }
            if (null != other.Tags)
            {
                // Count is compared first as a cheap early exit. SequenceEqual then applies the
                // items' own equality in order, so the same tags in a different order make the
                // forms unequal.
                if (other.Tags.Count != this.Tags.Count)
                {
                    return false;
                }
                if (!other.Tags.SequenceEqual(this.Tags))
                {
                    return false;
                }
            }
            if (((null == other.CaptionTranslations) != (null == this.CaptionTranslations)))
            {
                return false;
            }
            if (null != other.CaptionTranslations)
            {
                if (other.CaptionTranslations.Count != this.CaptionTranslations.Count)
                {
                    return false;
                }
                if (!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            // XORs a fixed seed with the ten wrapper hashes; XOR ignores order, and the tables are
            // left out. Equals requires all ten wrappers to match, so forms that are Equal hash
            // alike as long as EditableValue's hash agrees with its Equals.
            return 0x1234567 ^ idValue.GetHashCode() ^ captionValue.GetHashCode() ^ printEngineValue.GetHashCode() ^ scriptIDValue.GetHashCode() ^ groupIDValue.GetHashCode() ^ parameterModeIDValue.GetHashCode() ^ parameterFormValue.GetHashCode() ^ templateDataValue.GetHashCode() ^ iconValue.GetHashCode() ^ devCommentsValue.GetHashCode();
        }
        #endregion        

        #region Class Descriptor

        /// <summary>
        /// Instance access to the same metadata as StaticClassDescriptor. Each read builds a new
        /// descriptor object, so two reads never return the same reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Exported to MEF under the "AllDescriptors" contract, so a composition container can
        /// collect this class's descriptor with others. The getter constructs the whole descriptor
        /// on every call, including resource lookups for captions and icons, with no caching.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // ID 160 is the key GetDescriptorByID answers to, and this initializer is repeated
                // there, so any change to names, columns, defaults, flags or lists must be made in
                // both places. Captions and icons come from the Ultima.Metadata.Classes.Resources
                // resources of this assembly. FilterProperties lists every scalar column except
                // the binary TemplateData and Icon.
                DictionaryDescriptor dictionaryDescriptor = new DictionaryDescriptor()
                {
                    ID = 160L,
                    Name = "PrintForm",
                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm"),
                    Type = typeof(global::Ultima.Metadata.PrintForm),
                    ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
                    TableName = @"KERNEL.PRINT_FORMS",
                    MapObjectName = @"KERNEL.VPRINT_FORMS",
                    SequenceName = @"KERNEL.OBJECTS_SEQ",
                    Comments = @"Print forms.",
                    Guid = new Guid("3335e849-a2d4-d058-f6bf-ef523bd46abd"),
                    DisplayFormat = @"{ID}, {Caption}, {PrintEngine}",
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = @"Caption",
                    ParentProperty = String.Empty,
                    FilterProperties = new List<string>() { @"ID", @"Caption", @"PrintEngine", @"ScriptID", @"GroupID", @"ParameterModeID", @"ParameterForm", @"DevComments", },
                    IconName = @"ClassIcons\PrintForm.png",
                    LargeIconName = @"ClassIcons\PrintFormLarge.png",
                    Icon = (Image)global::Ultima.Localization.ResourceHelper.GetObject(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_CmdIcon"),
                    LargeIcon = (Image)global::Ultima.Localization.ResourceHelper.GetObject(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_LargeCmdIcon"),
                    Properties = new List<DictionaryPropertyDescriptor>()
                    {
                        new DictionaryPropertyDescriptor()
                        {
                           // There is one entry per scalar column, in field order. Name is the
                           // property, ColumnName matches the Column attribute, and DefaultValue
                           // is text: empty where the field initializer passes no value, string
                           // defaults written with their quotes, and ParameterModeID's given as
                           // the constant's expression. ID is 0 in every property, reference and
                           // lookup entry.
                           ID = 0,
                           Name = @"ID",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ID"),
                           Type = PropertyTypes.Integer,
                           ColumnName = @"ID",
                           DefaultValue = String.Empty,
                           Comments = @"Identity.",
                           StringSize = 0,
                           IsRequired = true,
                           IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"Caption",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Caption"),
                           Type = PropertyTypes.String,
                           ColumnName = @"CAPTION",
                           DefaultValue = "\"Untitled print form\"",
                           Comments = @"Caption.",
                           StringSize = 0,
                           IsRequired = true,
                           IsTranslatable = true
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"PrintEngine",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_PrintEngine"),
                           Type = PropertyTypes.String,
                           ColumnName = @"PF_ENGINE",
                           DefaultValue = "\"XR\"",
                           Comments = @"Print engine.",
                           StringSize = 0,
                           IsRequired = false,
                           IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"ScriptID",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ScriptID"),
                           Type = PropertyTypes.Integer,
                           ColumnName = @"SCRIPT_OBJ_ID",
                           DefaultValue = String.Empty,
                           Comments = @"Script identity.",
                           StringSize = 0,
                           IsRequired = false,
                           IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"GroupID",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_GroupID"),
                           Type = PropertyTypes.Integer,
                           ColumnName = @"SCRIPT_GROUP_ID",
                           DefaultValue = @"-1",
                           Comments = @"Script group identity.",
                           StringSize = 0,
                           IsRequired = true,
                           IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"ParameterModeID",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterModeID"),
                           Type = PropertyTypes.Integer,
                           ColumnName = @"PARAM_MODE_ID",
                           DefaultValue = @"ParameterMode.Constants.None",
                           Comments = @"Parameter mode identity.",
                           StringSize = 0,
                           IsRequired = true,
                           IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"ParameterForm",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterForm"),
                           Type = PropertyTypes.String,
                           ColumnName = @"PARAM_FORM",
                           DefaultValue = String.Empty,
                           Comments = @"Parameter form.",
                           StringSize = 0,
                           IsRequired = false,
                           IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"TemplateData",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_TemplateData"),
                           Type = PropertyTypes.Binary,
                           ColumnName = @"TEMPLATE_DATA",
                           DefaultValue = String.Empty,
                           Comments = @"Template data.",
                           StringSize = 0,
                           IsRequired = false,
                           IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"Icon",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Icon"),
                           Type = PropertyTypes.Binary,
                           ColumnName = @"ICON",
                           DefaultValue = String.Empty,
                           Comments = @"Icon.",
                           StringSize = 0,
                           IsRequired = false,
                           IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor()
                        {
                           ID = 0,
                           Name = @"DevComments",
                           Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_DevComments"),
                           Type = PropertyTypes.String,
                           ColumnName = @"DEV_COMMENT",
                           DefaultValue = String.Empty,
                           Comments = @"Comments for developers.",
                           StringSize = 0,
                           IsRequired = false,
                           IsTranslatable = false
                        }
                    },
                    References = new List<DictionaryReferenceDescriptor>()
                    {
                        new DictionaryReferenceDescriptor()
                        {
                            // References describe the three foreign keys. Name is the association
                            // property, ThisKey is the local key property, and GetClassDescriptor
                            // is a lambda, so the target's descriptor is built only when that
                            // delegate is invoked, not when this descriptor is built.
                            ID = 0,
                            Name = @"Script",
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Script"),
                            Type = @"Script",
                            ThisKey = @"ScriptID",
                            Comments = @"Script.",
                            GetClassDescriptor = () => Script.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = @"ScriptGroup",
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ScriptGroup"),
                            Type = @"ScriptGroup",
                            ThisKey = @"GroupID",
                            Comments = @"Script group.",
                            GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor,
                        },
                        new DictionaryReferenceDescriptor()
                        {
                            ID = 0,
                            Name = @"ParameterMode",
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterMode"),
                            Type = @"ParameterMode",
                            ThisKey = @"ParameterModeID",
                            Comments = @"Parameter mode.",
                            GetClassDescriptor = () => ParameterMode.StaticClassDescriptor,
                        },
                    },
                    Lists = new List<DictionaryListDescriptor>()
                    {
                        new DictionaryListDescriptor()
                        {
                            // Lists describe the child tables by OtherKey, the child column that
                            // points back at this form's ID. The names match the keys that
                            // SetDictionaryTable and GetDictionaryTable switch on, and
                            // GetClassDescriptor defers building the child descriptor the same way
                            // as for references.
                            Name = @"Tags",
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Tags"),
                            Type = @"MetadataTag",
                            OtherKey = @"RefObjectID",
                            Comments = @"Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                        },
                        new DictionaryListDescriptor()
                        {
                            Name = @"CaptionTranslations",
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_CaptionTranslations"),
                            Type = @"MetadataTranslation",
                            OtherKey = @"RefObjectID",
                            Comments = @"Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                        },
                    }
                };

                // Lookup properties are assigned after the initializer. They name the same three
                // properties as the display format (ID, Caption and PrintEngine), each with its
                // own lookup resource caption.
                dictionaryDescriptor.LookupProperties = new List<LookupPropertyDescriptor>()
                {
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = @"ID",
                        Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Lookup__ID"),
                        Comments = null
                    },
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = @"Caption",
                        Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Lookup__Caption"),
                        Comments = null
                    },
                    new LookupPropertyDescriptor()
                    {
                        ID = 0,
                        Name = @"PrintEngine",
                        Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Lookup__PrintEngine"),
                        Comments = null
                    }
                };

                return dictionaryDescriptor;
            }
        }

        /// <summary>
        /// Exported to MEF under "DescriptorLocator" as a method that takes an ID. Given 160, it
        /// builds a fresh copy of the PrintForm descriptor; for any other ID it returns null.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                // The case label must stay equal to the ID set in both descriptor builders, or
                // lookups by this ID stop finding the class.
                case 160L: // PrintForm
                    {
                        // Same content as StaticClassDescriptor, written out again rather than
                        // calling it. The two builders must be kept identical by hand.
                        DictionaryDescriptor dictionaryDescriptor = new DictionaryDescriptor()
                        {
                            ID = 160L,
                            Name = "PrintForm",
                            Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm"),
                            Type = typeof(global::Ultima.Metadata.PrintForm),
                            ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
                            TableName = @"KERNEL.PRINT_FORMS",
                            MapObjectName = @"KERNEL.VPRINT_FORMS",
                            SequenceName = @"KERNEL.OBJECTS_SEQ",
                            Comments = @"Print forms.",
                            Guid = new Guid("3335e849-a2d4-d058-f6bf-ef523bd46abd"),
                            DisplayFormat = @"{ID}, {Caption}, {PrintEngine}",
                            IsCached = false,
                            IsSmall = false,
                            IsKernel = true,
                            TransparentTranslation = false,
                            NotificationEnabled = false,
                            DefaultSearchProperty = @"Caption",
                            ParentProperty = String.Empty,
                            FilterProperties = new List<string>() { @"ID", @"Caption", @"PrintEngine", @"ScriptID", @"GroupID", @"ParameterModeID", @"ParameterForm", @"DevComments", },
                            IconName = @"ClassIcons\PrintForm.png",
                            LargeIconName = @"ClassIcons\PrintFormLarge.png",
                            Icon = (Image)global::Ultima.Localization.ResourceHelper.GetObject(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_CmdIcon"),
                            LargeIcon = (Image)global::Ultima.Localization.ResourceHelper.GetObject(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_LargeCmdIcon"),
                            Properties = new List<DictionaryPropertyDescriptor>()
                            {
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"ID",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = @"ID",
                                    DefaultValue = String.Empty,
                                    Comments = @"Identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"Caption",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Caption"),
                                    Type = PropertyTypes.String,
                                    ColumnName = @"CAPTION",
                                    DefaultValue = "\"Untitled print form\"",
                                    Comments = @"Caption.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = true,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"PrintEngine",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_PrintEngine"),
                                    Type = PropertyTypes.String,
                                    ColumnName = @"PF_ENGINE",
                                    DefaultValue = "\"XR\"",
                                    Comments = @"Print engine.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"ScriptID",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ScriptID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = @"SCRIPT_OBJ_ID",
                                    DefaultValue = String.Empty,
                                    Comments = @"Script identity.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"GroupID",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_GroupID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = @"SCRIPT_GROUP_ID",
                                    DefaultValue = @"-1",
                                    Comments = @"Script group identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"ParameterModeID",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterModeID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = @"PARAM_MODE_ID",
                                    DefaultValue = @"ParameterMode.Constants.None",
                                    Comments = @"Parameter mode identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"ParameterForm",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterForm"),
                                    Type = PropertyTypes.String,
                                    ColumnName = @"PARAM_FORM",
                                    DefaultValue = String.Empty,
                                    Comments = @"Parameter form.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"TemplateData",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_TemplateData"),
                                    Type = PropertyTypes.Binary,
                                    ColumnName = @"TEMPLATE_DATA",
                                    DefaultValue = String.Empty,
                                    Comments = @"Template data.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"Icon",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Icon"),
                                    Type = PropertyTypes.Binary,
                                    ColumnName = @"ICON",
                                    DefaultValue = String.Empty,
                                    Comments = @"Icon.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = @"DevComments",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_DevComments"),
                                    Type = PropertyTypes.String,
                                    ColumnName = @"DEV_COMMENT",
                                    DefaultValue = String.Empty,
                                    Comments = @"Comments for developers.",
                                    StringSize = 0,
                                    IsRequired = false,
                                    IsTranslatable = false,
                                }
                            },
                            References = new List<DictionaryReferenceDescriptor>()
                            {
                                new DictionaryReferenceDescriptor()
                                {
                                    ID = 0,
                                    Name = @"Script",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Script"),
                                    Type = @"Script",
                                    ThisKey = @"ScriptID",
                                    Comments = @"Script.",
                                    GetClassDescriptor = () => Script.StaticClassDescriptor,
                                },
                                new DictionaryReferenceDescriptor()
                                {
                                    ID = 0,
                                    Name = @"ScriptGroup",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ScriptGroup"),
                                    Type = @"ScriptGroup",
                                    ThisKey = @"GroupID",
                                    Comments = @"Script group.",
                                    GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor,
                                },
                                new DictionaryReferenceDescriptor()
                                {
                                    ID = 0,
                                    Name = @"ParameterMode",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_ParameterMode"),
                                    Type = @"ParameterMode",
                                    ThisKey = @"ParameterModeID",
                                    Comments = @"Parameter mode.",
                                    GetClassDescriptor = () => ParameterMode.StaticClassDescriptor,
                                },
                            },
                            Lists = new List<DictionaryListDescriptor>()
                            {
                                new DictionaryListDescriptor()
                                {
                                    Name = @"Tags",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Tags"),
                                    Type = @"MetadataTag",
                                    OtherKey = @"RefObjectID",
                                    Comments = @"Metadata tags.",
                                    GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
                                },
                                new DictionaryListDescriptor()
                                {
                                    Name = @"CaptionTranslations",
                                    Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_CaptionTranslations"),
                                    Type = @"MetadataTranslation",
                                    OtherKey = @"RefObjectID",
                                    Comments = @"Caption translations.",
                                    GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
                                },
                            }
                        };

                        dictionaryDescriptor.LookupProperties = new List<LookupPropertyDescriptor>()
                        {
                            new LookupPropertyDescriptor()
                            {
                                ID = 0,
                                Name = @"ID",
                                Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Lookup__ID"),
                                Comments = null
                            },
                            new LookupPropertyDescriptor()
                            {
                                ID = 0,
                                Name = @"Caption",
                                Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Lookup__Caption"),
                                Comments = null
                            },
                            new LookupPropertyDescriptor()
                            {
                                ID = 0,
                                Name = @"PrintEngine",
                                Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.PrintForm).Assembly, "Ultima.Metadata.Classes.Resources", "PrintForm_Lookup__PrintEngine"),
                                Comments = null
                            }
                        };

                        return dictionaryDescriptor;
                    }                   
                    // Unknown IDs yield null rather than an exception, so callers must check the
                    // result.
                    default:
                        return null;
            }
        }
        #endregion

        #region ToString
        /// <summary>
        /// Converts the object to a display string.  
        /// </summary>
        public override string ToString()
        {
            // Formats ValueDisplayFormat with this form through the FormatWith extension. Only
            // FormatException is caught: it is written to Trace and a message string is returned
            // in place of the display text, so a bad template does not make ToString throw that
            // exception. Other exception types still propagate.
            try
            {
                return global::Ultima.Metadata.PrintForm.ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                Trace.WriteLine(ex.ToString());
                return "PrintForm.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        #endregion

        #region IDictionaryRecord members        
       

        /// <summary>
        /// Created on first access and reused afterwards. The store forwards reads and writes to
        /// GetLinkTable and SetLinkTable.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            // The ?? with assignment creates the store once per instance. The store is neither
            // serialized nor copied by the copy constructor, so each copy builds its own on first
            // use.
            get => this.linkTableStore ??
                (this.linkTableStore =
                    new KeyValueStore<string, ILinkTable>(
                        this.GetLinkTable,
                        this.SetLinkTable));
        }

        /// <summary>
        /// The class declares no link tables, so the switch has only a default branch and every
        /// name throws ArgumentOutOfRangeException.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            switch (linkTableName)
            {                
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Matches SetLinkTable: every lookup through LinkTables throws, because no link-table
        /// names are recognized.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {                
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Built lazily like the link-table store, forwarding reads to GetDictionaryTable and
        /// writes to SetDictionaryTable.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get => this.dictionaryTableStore ??
                (this.dictionaryTableStore =
                    new KeyValueStore<string, IDictionaryTable>(
                        this.GetDictionaryTable,
                        this.SetDictionaryTable));
        }

        /// <summary>
        /// Loads child rows by name into the existing table instead of replacing it. The
        /// constructor's ListChanged wiring therefore stays in place, and anyone already holding
        /// the table object sees the new rows.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    {
                        // This single-argument CopyFrom fills the table from the given records
                        // without the per-item copier the copy constructor passes.
                        this.Tags.CopyFrom(dictionaryTableRecords);
                        // Accepting right after the copy makes the loaded rows the table's
                        // baseline. Under the IChangeTracking contract, loading alone then does
                        // not make IsChanged true, and a later RejectChanges returns to these
                        // rows.
                        this.Tags.AcceptChanges();                            
                        break;
                    }                    
                case "CaptionTranslations":
                    {
                        this.CaptionTranslations.CopyFrom(dictionaryTableRecords);
                        this.CaptionTranslations.AcceptChanges();                            
                        break;
                    }                    
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Returns the live table, not a copy. Names are matched case-sensitively, and anything
        /// other than the two list names throws ArgumentOutOfRangeException.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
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
        #endregion IDictionaryRecord members
    }
}
