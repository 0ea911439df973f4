/*
 * Holds one editable row of the KERNEL.CLUSTER_CONFIGS table. It has fourteen scalar settings,
 * each wrapped in an EditableValue that tracks its own state, plus a version tag object and a
 * child list of standby servers. Property setters raise PropertyChanging and PropertyChanged
 * around each real change. The object-level IsChanged, AcceptChanges, RejectChanges and edit
 * methods pass each call on to every wrapper in one fixed order. Generic code can read and write
 * fields by name through the indexer, IsPropertyChanged and the dictionary-list store.
 * Hand-written serialization, cloning, equality and a metadata descriptor that mirrors columns,
 * defaults and relations complete the record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
    /// <summary>
    /// The attributes map the class to the KERNEL.CLUSTER_CONFIGS table for LINQ to SQL and give it
    /// a localized display name. Implementing ISerializable replaces default field serialization
    /// with the GetObjectData method and the protected constructor below, so any new field must be
    /// added to both. The interface list commits the class to change tracking, edit transactions,
    /// change notification and value equality, and all of them are implemented by hand here rather
    /// than inherited.
    /// </summary>
    [Serializable]
    [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration")]
    [System.Data.Linq.Mapping.Table(Name = "KERNEL.CLUSTER_CONFIGS")]
    public class ClusterConfiguration : IDictionaryRecord, Ultima.EditableObjects.IBusinessObject, Ultima.EditableObjects.IEntity, ISerializable, ICloneable, System.ComponentModel.IRevertibleChangeTracking, System.ComponentModel.IChangeTracking, System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEquatable<ClusterConfiguration>
    {
        /// <summary>
        /// Cached event-argument instances, one Changing/Changed pair per scalar property, shared
        /// by every object so that raising a notification allocates nothing. The string in each
        /// must equal the public property name exactly, because listeners compare against it. These
        /// strings repeat the name constants below rather than referencing them, so a rename has to
        /// touch both.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ID");
        private static global::System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ID");
        private static global::System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("Name");
        private static global::System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("Name");
        private static global::System.ComponentModel.PropertyChangingEventArgs versionTagIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("VersionTagID");
        private static global::System.ComponentModel.PropertyChangedEventArgs versionTagIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("VersionTagID");
        private static global::System.ComponentModel.PropertyChangingEventArgs reportServerUrlPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ReportServerUrl");
        private static global::System.ComponentModel.PropertyChangedEventArgs reportServerUrlPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ReportServerUrl");
        private static global::System.ComponentModel.PropertyChangingEventArgs smsGateUrlPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("SmsGateUrl");
        private static global::System.ComponentModel.PropertyChangedEventArgs smsGateUrlPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("SmsGateUrl");
        private static global::System.ComponentModel.PropertyChangingEventArgs smtpServerPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("SmtpServer");
        private static global::System.ComponentModel.PropertyChangedEventArgs smtpServerPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("SmtpServer");
        private static global::System.ComponentModel.PropertyChangingEventArgs exportServerPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ExportServer");
        private static global::System.ComponentModel.PropertyChangedEventArgs exportServerPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ExportServer");
        private static global::System.ComponentModel.PropertyChangingEventArgs exportServicePortPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ExportServicePort");
        private static global::System.ComponentModel.PropertyChangedEventArgs exportServicePortPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ExportServicePort");
        private static global::System.ComponentModel.PropertyChangingEventArgs webServerHostIsLocalPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("WebServerHostIsLocal");
        private static global::System.ComponentModel.PropertyChangedEventArgs webServerHostIsLocalPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("WebServerHostIsLocal");
        private static global::System.ComponentModel.PropertyChangingEventArgs webServerPortPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("WebServerPort");
        private static global::System.ComponentModel.PropertyChangedEventArgs webServerPortPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("WebServerPort");
        private static global::System.ComponentModel.PropertyChangingEventArgs printErrorPhonesPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("PrintErrorPhones");
        private static global::System.ComponentModel.PropertyChangedEventArgs printErrorPhonesPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("PrintErrorPhones");
        private static global::System.ComponentModel.PropertyChangingEventArgs printErrorEmailsPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("PrintErrorEmails");
        private static global::System.ComponentModel.PropertyChangedEventArgs printErrorEmailsPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("PrintErrorEmails");
        private static global::System.ComponentModel.PropertyChangingEventArgs printErrorAlarmPeriodPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("PrintErrorAlarmPeriod");
        private static global::System.ComponentModel.PropertyChangedEventArgs printErrorAlarmPeriodPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("PrintErrorAlarmPeriod");
        private static global::System.ComponentModel.PropertyChangingEventArgs printSleepPeriodPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("PrintSleepPeriod");
        private static global::System.ComponentModel.PropertyChangedEventArgs printSleepPeriodPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("PrintSleepPeriod");
        /// <summary>
        /// A null property name follows the INotifyPropertyChanged convention for "every property
        /// may have changed". AcceptChanges and RejectChanges raise this pair once instead of one
        /// event per field, so listeners should reread everything when they see it.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(null);
        private static global::System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(null);

        /// <summary>
        /// The name constants serve as case labels in IsPropertyChanged, GetPropertyValue and
        /// SetPropertyValue. They also appear in the descriptor's FilterProperties,
        /// DefaultSearchProperty, property and lookup entries. Renaming a property therefore means
        /// changing its constant, its cached event args, its resource keys and its Column attribute
        /// together.
        /// </summary>
        private const string idPropertyName = "ID";

        private const string namePropertyName = "Name";

        private const string versionTagIDPropertyName = "VersionTagID";

        private const string reportServerUrlPropertyName = "ReportServerUrl";

        private const string smsGateUrlPropertyName = "SmsGateUrl";

        private const string smtpServerPropertyName = "SmtpServer";

        private const string exportServerPropertyName = "ExportServer";

        private const string exportServicePortPropertyName = "ExportServicePort";

        private const string webServerHostIsLocalPropertyName = "WebServerHostIsLocal";

        private const string webServerPortPropertyName = "WebServerPort";

        private const string printErrorPhonesPropertyName = "PrintErrorPhones";

        private const string printErrorEmailsPropertyName = "PrintErrorEmails";

        private const string printErrorAlarmPeriodPropertyName = "PrintErrorAlarmPeriod";

        private const string printSleepPeriodPropertyName = "PrintSleepPeriod";

        /// <summary>
        /// Placeholder template used by ToString and published as the descriptor's DisplayFormat.
        /// Each braced name must be a readable property of this class. ToString catches a
        /// FormatException from formatting and returns a fallback message instead of the formatted
        /// text.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {Name}";

        /// <summary>
        /// Each scalar property lives in its own EditableValue wrapper, which carries the value
        /// plus the state read by IsChanged, AcceptChanges, RejectChanges and the
        /// BeginEdit/CancelEdit/EndEdit trio. Field initializers run on every construction path,
        /// but the copy constructor (with a non-null source) and the deserializing constructor
        /// replace every wrapper. The initial values shown here only survive when a record is built
        /// from scratch or copied from null.
        /// </summary>
        private EditableValue<Int64> idValue = new EditableValue<long>();

        private EditableValue<String> nameValue = new EditableValue<string>();

        /// <summary>
        /// Starts at -1, matching the DefaultValue "-1" that the descriptor publishes for
        /// VersionTagID; keep the two in step when changing either.
        /// </summary>
        private EditableValue<Int64> versionTagIDValue = new EditableValue<long>(-1);

        private EditableValue<String> reportServerUrlValue = new EditableValue<string>();

        private EditableValue<String> smsGateUrlValue = new EditableValue<string>();

        private EditableValue<String> smtpServerValue = new EditableValue<string>();

        private EditableValue<String> exportServerValue = new EditableValue<string>();

        /// <summary>
        /// The ports are nullable Int32 so that the nullable EXPORT_SERVICE_PORT and
        /// WEB_SERVER_PORT columns can carry no value at all, unlike the Int64 periods, which map
        /// to NOT NULL columns.
        /// </summary>
        private EditableValue<Nullable<Int32>> exportServicePortValue = new EditableValue<Nullable<int>>();

        /// <summary>
        /// Starts true, matching the descriptor's DefaultValue "true". The property type is a plain
        /// Boolean even though its column is declared nullable, so a null column value has no
        /// representation in this field.
        /// </summary>
        private EditableValue<Boolean> webServerHostIsLocalValue = new EditableValue<bool>(true);

        /// <summary>
        /// Starts at 8337, matching the descriptor's DefaultValue "8337" for WebServerPort; both
        /// places must change together.
        /// </summary>
        private EditableValue<Nullable<Int32>> webServerPortValue = new EditableValue<Nullable<int>>(8337);

        private EditableValue<String> printErrorPhonesValue = new EditableValue<string>();

        private EditableValue<String> printErrorEmailsValue = new EditableValue<string>();

        /// <summary>
        /// Both print periods start at 30, matching their descriptor DefaultValue "30". According
        /// to the descriptor comments, the alarm period is in minutes and the sleep period in
        /// seconds, so the equal starting numbers stand for thirty minutes and thirty seconds
        /// respectively.
        /// </summary>
        private EditableValue<Int64> printErrorAlarmPeriodValue = new EditableValue<long>(30);

        private EditableValue<Int64> printSleepPeriodValue = new EditableValue<long>(30);

        /// <summary>
        /// Primary key mapped to the non-null ID column; the descriptor names
        /// KERNEL.CLUSTER_CONFIGS_SEQ as the table's sequence. Assigning ID through the setter is
        /// tracked like any other field, so IsIDChanged and IsChanged report it.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ID")]
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        public Int64 ID
        {
            get {
                return this.idValue.Value;
            }
            set {
                // Every setter follows the same three steps. It does nothing when NotEqualsTo
                // reports no difference. Otherwise it raises PropertyChanging before writing, so
                // listeners can still read the old value, writes the wrapper, then raises
                // PropertyChanged. Example: with ID at 5, assigning 5 raises no events; assigning
                // 7 raises Changing while ID still reads 5, then Changed once it reads 7.
                if (this.idValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Mapped to the non-null NAME column and marked required in the descriptor. Name is the
        /// descriptor's DefaultSearchProperty, one of its two lookup properties, and the second
        /// placeholder in ValueDisplayFormat.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_Name")]
        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true)]
        public String Name
        {
            get {
                return this.nameValue.Value;
            }
            set {
                if (this.nameValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Key value behind the VersionTag association (ThisKey VersionTagID, OtherKey ID). Writing
        /// this property does not touch the VersionTag field, and assigning VersionTag does not
        /// update it. Code that changes one must keep the other consistent itself.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_VersionTagID")]
        [Column(Name = "VERSION_TAG_ID", CanBeNull = false)]
        [Browsable(true)]
        public Int64 VersionTagID
        {
            get {
                return this.versionTagIDValue.Value;
            }
            set {
                if (this.versionTagIDValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.versionTagIDPropertyChangingArgs);
                    this.versionTagIDValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.versionTagIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// This and the other string settings map to nullable columns and are optional in the
        /// descriptor, so null is accepted. No setter checks the format of a URL, host name or
        /// contact list.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ReportServerUrl")]
        [Column(Name = "REPORT_SERVER_URL", CanBeNull = true)]
        [Browsable(true)]
        public String ReportServerUrl
        {
            get {
                return this.reportServerUrlValue.Value;
            }
            set {
                if (this.reportServerUrlValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.reportServerUrlPropertyChangingArgs);
                    this.reportServerUrlValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.reportServerUrlPropertyChangedArgs);
                }
            }
        }

        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_SmsGateUrl")]
        [Column(Name = "SMS_GATE_URL", CanBeNull = true)]
        [Browsable(true)]
        public String SmsGateUrl
        {
            get {
                return this.smsGateUrlValue.Value;
            }
            set {
                if (this.smsGateUrlValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.smsGateUrlPropertyChangingArgs);
                    this.smsGateUrlValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.smsGateUrlPropertyChangedArgs);
                }
            }
        }

        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_SmtpServer")]
        [Column(Name = "SMTP_SERVER", CanBeNull = true)]
        [Browsable(true)]
        public String SmtpServer
        {
            get {
                return this.smtpServerValue.Value;
            }
            set {
                if (this.smtpServerValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.smtpServerPropertyChangingArgs);
                    this.smtpServerValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.smtpServerPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// ExportServer and ExportServicePort are independent fields. Setting one never reads,
        /// changes or validates the other.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ExportServer")]
        [Column(Name = "EXPORT_SERVER", CanBeNull = true)]
        [Browsable(true)]
        public String ExportServer
        {
            get {
                return this.exportServerValue.Value;
            }
            set {
                if (this.exportServerValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.exportServerPropertyChangingArgs);
                    this.exportServerValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.exportServerPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Nullable Int32 on the class, but published in the descriptor as PropertyTypes.Long.
        /// Generic code writing through the indexer must still pass a boxed int or null.
        /// SetPropertyValue unboxes to Nullable&lt;Int32&gt;, so a boxed long throws
        /// InvalidCastException.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ExportServicePort")]
        [Column(Name = "EXPORT_SERVICE_PORT", CanBeNull = true)]
        [Browsable(true)]
        public Nullable<Int32> ExportServicePort
        {
            get {
                return this.exportServicePortValue.Value;
            }
            set {
                if (this.exportServicePortValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.exportServicePortPropertyChangingArgs);
                    this.exportServicePortValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.exportServicePortPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Mapped to a nullable column, though the property is a non-nullable Boolean. Through the
        /// indexer a null cannot be stored, because unboxing null to Boolean throws
        /// NullReferenceException.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_WebServerHostIsLocal")]
        [Column(Name = "WEB_SERVER_HOST_IS_LOCAL", CanBeNull = true)]
        [Browsable(true)]
        public Boolean WebServerHostIsLocal
        {
            get {
                return this.webServerHostIsLocalValue.Value;
            }
            set {
                if (this.webServerHostIsLocalValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.webServerHostIsLocalPropertyChangingArgs);
                    this.webServerHostIsLocalValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.webServerHostIsLocalPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Same shape as ExportServicePort: nullable Int32 here and PropertyTypes.Long in the
        /// descriptor. Its starting value of 8337 comes from the field initializer.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_WebServerPort")]
        [Column(Name = "WEB_SERVER_PORT", CanBeNull = true)]
        [Browsable(true)]
        public Nullable<Int32> WebServerPort
        {
            get {
                return this.webServerPortValue.Value;
            }
            set {
                if (this.webServerPortValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.webServerPortPropertyChangingArgs);
                    this.webServerPortValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.webServerPortPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Free-form string that, per the descriptor comment, holds administrator phones for
        /// printing alarms. Nothing in this class splits, trims or validates it, and the same holds
        /// for PrintErrorEmails.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorPhones")]
        [Column(Name = "PRN_ERR_PHONES", CanBeNull = true)]
        [Browsable(true)]
        public String PrintErrorPhones
        {
            get {
                return this.printErrorPhonesValue.Value;
            }
            set {
                if (this.printErrorPhonesValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.printErrorPhonesPropertyChangingArgs);
                    this.printErrorPhonesValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.printErrorPhonesPropertyChangedArgs);
                }
            }
        }

        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorEmails")]
        [Column(Name = "PRN_ERR_EMAILS", CanBeNull = true)]
        [Browsable(true)]
        public String PrintErrorEmails
        {
            get {
                return this.printErrorEmailsValue.Value;
            }
            set {
                if (this.printErrorEmailsValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.printErrorEmailsPropertyChangingArgs);
                    this.printErrorEmailsValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.printErrorEmailsPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Non-null Int64 column, marked required in the descriptor. The setter does no range
        /// check, so zero, negative or very large values are stored as given.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorAlarmPeriod")]
        [Column(Name = "PRN_ERR_ALARM_PERIOD", CanBeNull = false)]
        [Browsable(true)]
        public Int64 PrintErrorAlarmPeriod
        {
            get {
                return this.printErrorAlarmPeriodValue.Value;
            }
            set {
                if (this.printErrorAlarmPeriodValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.printErrorAlarmPeriodPropertyChangingArgs);
                    this.printErrorAlarmPeriodValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.printErrorAlarmPeriodPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as PrintErrorAlarmPeriod: non-null column, required, no range
        /// check. The descriptor gives its unit as seconds rather than minutes.
        /// </summary>
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintSleepPeriod")]
        [Column(Name = "PRN_SLEEP_PERIOD", CanBeNull = false)]
        [Browsable(true)]
        public Int64 PrintSleepPeriod
        {
            get {
                return this.printSleepPeriodValue.Value;
            }
            set {
                if (this.printSleepPeriodValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(ClusterConfiguration.printSleepPeriodPropertyChangingArgs);
                    this.printSleepPeriodValue.Value = value;
                    this.OnPropertyChanged(ClusterConfiguration.printSleepPeriodPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Holds the loaded version tag object. It sits outside the EditableValue scheme: it has no
        /// change tracking and raises no notifications. IsChanged, Equals, GetHashCode and the copy
        /// constructor all ignore it, though GetObjectData and the deserializing constructor carry
        /// it.
        /// </summary>
        private VersionTag versionTag;

        [Association(IsForeignKey = true, ThisKey = "VersionTagID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(ClusterConfiguration), "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_VersionTag")]
        public VersionTag VersionTag
        {
            get {
                return this.versionTag;
            }
            set {
                this.versionTag = value;
            }
        }

        /// <summary>
        /// Child StandbyServer rows that link back to this record through their ConfigurationID.
        /// Every constructor path assigns a table and subscribes to its ListChanged event. That
        /// subscription turns any list change into a PropertyChanged for "StandbyServers", using
        /// newly allocated event args rather than a cached instance.
        /// </summary>
        private DictionaryTable<StandbyServer> standbyServers;

        /// <summary>
        /// With a private setter, callers can change the list's contents but cannot swap the table.
        /// Replacement happens only in the constructors, and each must subscribe to ListChanged on
        /// the new table or list changes stop being reported.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "ConfigurationID")]
        public DictionaryTable<StandbyServer> StandbyServers
        {
            get {
                return this.standbyServers;
            }
            private set {
                this.standbyServers = value;
            }
        }

        /// <summary>
        /// Per-field change flags read straight from each wrapper's IsChanged, hidden from property
        /// grids. IsPropertyChanged maps the name constants onto these same flags, so a new field
        /// needs an entry in both places.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsIDChanged
        {
            get {
                return this.idValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsNameChanged
        {
            get {
                return this.nameValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsVersionTagIDChanged
        {
            get {
                return this.versionTagIDValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsReportServerUrlChanged
        {
            get {
                return this.reportServerUrlValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsSmsGateUrlChanged
        {
            get {
                return this.smsGateUrlValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsSmtpServerChanged
        {
            get {
                return this.smtpServerValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsExportServerChanged
        {
            get {
                return this.exportServerValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsExportServicePortChanged
        {
            get {
                return this.exportServicePortValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsWebServerHostIsLocalChanged
        {
            get {
                return this.webServerHostIsLocalValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsWebServerPortChanged
        {
            get {
                return this.webServerPortValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsPrintErrorPhonesChanged
        {
            get {
                return this.printErrorPhonesValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsPrintErrorEmailsChanged
        {
            get {
                return this.printErrorEmailsValue.IsChanged;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsPrintErrorAlarmPeriodChanged
        {
            get {
                return this.printErrorAlarmPeriodValue.IsChanged;
            }
        }

        /// <summary>
        /// StandbyServers has no flag of its own here. Its state is visible only through the
        /// table's IsChanged, which the aggregate IsChanged includes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsPrintSleepPeriodChanged
        {
            get {
                return this.printSleepPeriodValue.IsChanged;
            }
        }

        /// <summary>
        /// A new record starts with the field-initializer values and an empty standby table. The
        /// subscription here is what connects edits of the list to this record's own
        /// PropertyChanged event.
        /// </summary>
        public ClusterConfiguration()
        {
            this.StandbyServers = new DictionaryTable<StandbyServer>();
            // This is the only notification that comes from the list. AcceptChanges and
            // RejectChanges instead report list changes through the all-properties event args.
            this.StandbyServers.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("StandbyServers"));
        }

        /// <summary>
        /// Builds an independent copy. Each wrapper is rebuilt from the source's wrapper through
        /// EditableValue's copy constructor, and the standby table is new, with every element
        /// passed through new StandbyServer(x). A null source gives the same result as the
        /// parameterless constructor. The VersionTag reference and the Saved and Initialized flags
        /// are not copied and keep their defaults.
        /// </summary>
        public ClusterConfiguration(ClusterConfiguration other) :
            this()
        {
            if (other != null) {
                idValue = new EditableValue<long>(other.idValue);
                nameValue = new EditableValue<string>(other.nameValue);
                versionTagIDValue = new EditableValue<long>(other.versionTagIDValue);
                reportServerUrlValue = new EditableValue<string>(other.reportServerUrlValue);
                smsGateUrlValue = new EditableValue<string>(other.smsGateUrlValue);
                smtpServerValue = new EditableValue<string>(other.smtpServerValue);
                exportServerValue = new EditableValue<string>(other.exportServerValue);
                exportServicePortValue = new EditableValue<int?>(other.exportServicePortValue);
                webServerHostIsLocalValue = new EditableValue<bool>(other.webServerHostIsLocalValue);
                webServerPortValue = new EditableValue<int?>(other.webServerPortValue);
                printErrorPhonesValue = new EditableValue<string>(other.printErrorPhonesValue);
                printErrorEmailsValue = new EditableValue<string>(other.printErrorEmailsValue);
                printErrorAlarmPeriodValue = new EditableValue<long>(other.printErrorAlarmPeriodValue);
                printSleepPeriodValue = new EditableValue<long>(other.printSleepPeriodValue);
                // this() already created a table and subscribed to it; that table is replaced
                // here, so the new one needs its own ListChanged subscription two lines below.
                StandbyServers = new DictionaryTable<StandbyServer>();
                StandbyServers.CopyFrom(other.StandbyServers, x => new StandbyServer(x));
                StandbyServers.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("StandbyServers"));
            }
        }

        /// <summary>
        /// Counterpart of GetObjectData. It does not chain to this(), so it assigns every wrapper,
        /// the standby table and the version tag itself, and it subscribes to ListChanged on the
        /// restored table. Event subscribers and the lazily built key-value stores are not part of
        /// the stream, so a deserialized record starts with none.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected ClusterConfiguration(SerializationInfo info, StreamingContext context)
        {
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // Each wrapper is read back with the same index in the context's additional data that
            // GetObjectData used when writing it, 0 for ID through 13 for PrintSleepPeriod. The
            // indexes must stay paired one-to-one between the two methods.
            this.idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
            this.nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 1));
            this.versionTagIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));
            this.reportServerUrlValue = new EditableValue<String>(info, new StreamingContext(context.State, 3));
            this.smsGateUrlValue = new EditableValue<String>(info, new StreamingContext(context.State, 4));
            this.smtpServerValue = new EditableValue<String>(info, new StreamingContext(context.State, 5));
            this.exportServerValue = new EditableValue<String>(info, new StreamingContext(context.State, 6));
            this.exportServicePortValue = new EditableValue<Nullable<Int32>>(info, new StreamingContext(context.State, 7));
            this.webServerHostIsLocalValue = new EditableValue<Boolean>(info, new StreamingContext(context.State, 8));
            this.webServerPortValue = new EditableValue<Nullable<Int32>>(info, new StreamingContext(context.State, 9));
            this.printErrorPhonesValue = new EditableValue<String>(info, new StreamingContext(context.State, 10));
            this.printErrorEmailsValue = new EditableValue<String>(info, new StreamingContext(context.State, 11));
            this.printErrorAlarmPeriodValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 12));
            this.printSleepPeriodValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 13));
            // The table comes back as a single object under the key StandbyServers, and the next
            // line subscribes to it straight away, which requires the stored value to be non-null.
            this.StandbyServers = (DictionaryTable<StandbyServer>)info.GetValue("StandbyServers", typeof(DictionaryTable<StandbyServer>));
            this.StandbyServers.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("StandbyServers"));
            this.VersionTag = (VersionTag)info.GetValue("VersionTag", typeof(VersionTag));
        }

        /// <summary>
        /// Writes the Saved and Initialized flags, then has each wrapper write itself with a
        /// distinct additional-context index, then adds the standby table and VersionTag as whole
        /// objects. Example: reportServerUrlValue is written with index 3, and the deserializing
        /// constructor reads index 3 back into reportServerUrlValue. Because this is an explicit
        /// interface implementation, it is reachable only through an ISerializable reference.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.versionTagIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.reportServerUrlValue.GetObjectData(info, new StreamingContext(context.State, 3));
            this.smsGateUrlValue.GetObjectData(info, new StreamingContext(context.State, 4));
            this.smtpServerValue.GetObjectData(info, new StreamingContext(context.State, 5));
            this.exportServerValue.GetObjectData(info, new StreamingContext(context.State, 6));
            this.exportServicePortValue.GetObjectData(info, new StreamingContext(context.State, 7));
            this.webServerHostIsLocalValue.GetObjectData(info, new StreamingContext(context.State, 8));
            this.webServerPortValue.GetObjectData(info, new StreamingContext(context.State, 9));
            this.printErrorPhonesValue.GetObjectData(info, new StreamingContext(context.State, 10));
            this.printErrorEmailsValue.GetObjectData(info, new StreamingContext(context.State, 11));
            this.printErrorAlarmPeriodValue.GetObjectData(info, new StreamingContext(context.State, 12));
            this.printSleepPeriodValue.GetObjectData(info, new StreamingContext(context.State, 13));
            info.AddValue("StandbyServers", this.StandbyServers);
            info.AddValue("VersionTag", this.VersionTag);
        }

        /// <summary>
        /// Explicit ICloneable implementation that returns a copy-constructor clone. The result has
        /// equal scalar values and freshly copied standby servers, but no VersionTag and default
        /// Saved and Initialized state. Callers must cast the object result back to
        /// ClusterConfiguration.
        /// </summary>
        object ICloneable.Clone()
        {
            return new ClusterConfiguration(this);
        }

        /// <summary>
        /// Does nothing unless IsChanged reports a change, so an unchanged record raises no events.
        /// Otherwise it raises one all-properties Changing event, asks every wrapper and then the
        /// standby table to reject, and raises one all-properties Changed event. VersionTag, Saved
        /// and Initialized are not touched.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (this.IsChanged) {
                this.OnPropertyChanging(ClusterConfiguration.allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.nameValue.RejectChanges();
                this.versionTagIDValue.RejectChanges();
                this.reportServerUrlValue.RejectChanges();
                this.smsGateUrlValue.RejectChanges();
                this.smtpServerValue.RejectChanges();
                this.exportServerValue.RejectChanges();
                this.exportServicePortValue.RejectChanges();
                this.webServerHostIsLocalValue.RejectChanges();
                this.webServerPortValue.RejectChanges();
                this.printErrorPhonesValue.RejectChanges();
                this.printErrorEmailsValue.RejectChanges();
                this.printErrorAlarmPeriodValue.RejectChanges();
                this.printSleepPeriodValue.RejectChanges();
                this.StandbyServers.RejectChanges();
                this.OnPropertyChanged(ClusterConfiguration.allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Mirrors RejectChanges, with the same guard and the same single event pair, but asks each
        /// wrapper and the standby table to accept their current state. SetDictionaryTable calls
        /// the table's AcceptChanges directly instead of this method, so loading standby servers
        /// raises no all-properties events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (this.IsChanged) {
                this.OnPropertyChanging(ClusterConfiguration.allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.nameValue.AcceptChanges();
                this.versionTagIDValue.AcceptChanges();
                this.reportServerUrlValue.AcceptChanges();
                this.smsGateUrlValue.AcceptChanges();
                this.smtpServerValue.AcceptChanges();
                this.exportServerValue.AcceptChanges();
                this.exportServicePortValue.AcceptChanges();
                this.webServerHostIsLocalValue.AcceptChanges();
                this.webServerPortValue.AcceptChanges();
                this.printErrorPhonesValue.AcceptChanges();
                this.printErrorEmailsValue.AcceptChanges();
                this.printErrorAlarmPeriodValue.AcceptChanges();
                this.printSleepPeriodValue.AcceptChanges();
                this.StandbyServers.AcceptChanges();
                this.OnPropertyChanged(ClusterConfiguration.allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// True when any wrapper or the standby table reports a change. The single | operator
        /// evaluates every operand rather than stopping at the first true one; the result is the
        /// same as with ||. VersionTag, Saved and Initialized never affect it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsChanged
        {
            get {
                return this.idValue.IsChanged | this.nameValue.IsChanged | this.versionTagIDValue.IsChanged | this.reportServerUrlValue.IsChanged | this.smsGateUrlValue.IsChanged | this.smtpServerValue.IsChanged | this.exportServerValue.IsChanged | this.exportServicePortValue.IsChanged | this.webServerHostIsLocalValue.IsChanged | this.webServerPortValue.IsChanged | this.printErrorPhonesValue.IsChanged | this.printErrorEmailsValue.IsChanged | this.printErrorAlarmPeriodValue.IsChanged | this.printSleepPeriodValue.IsChanged | this.StandbyServers.IsChanged;
            }
        }

        /// <summary>
        /// Starts an IEditableObject edit on all fourteen wrappers in declaration order; CancelEdit
        /// and EndEdit visit them in the same order. The standby table takes no part, so CancelEdit
        /// leaves list changes in place, and none of the three methods raises property
        /// notifications.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            this.idValue.BeginEdit();
            this.nameValue.BeginEdit();
            this.versionTagIDValue.BeginEdit();
            this.reportServerUrlValue.BeginEdit();
            this.smsGateUrlValue.BeginEdit();
            this.smtpServerValue.BeginEdit();
            this.exportServerValue.BeginEdit();
            this.exportServicePortValue.BeginEdit();
            this.webServerHostIsLocalValue.BeginEdit();
            this.webServerPortValue.BeginEdit();
            this.printErrorPhonesValue.BeginEdit();
            this.printErrorEmailsValue.BeginEdit();
            this.printErrorAlarmPeriodValue.BeginEdit();
            this.printSleepPeriodValue.BeginEdit();
        }

        /// <summary>
        /// Asks every wrapper to cancel its edit. No PropertyChanged is raised here, so bound views
        /// are not told about any values that revert.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            this.idValue.CancelEdit();
            this.nameValue.CancelEdit();
            this.versionTagIDValue.CancelEdit();
            this.reportServerUrlValue.CancelEdit();
            this.smsGateUrlValue.CancelEdit();
            this.smtpServerValue.CancelEdit();
            this.exportServerValue.CancelEdit();
            this.exportServicePortValue.CancelEdit();
            this.webServerHostIsLocalValue.CancelEdit();
            this.webServerPortValue.CancelEdit();
            this.printErrorPhonesValue.CancelEdit();
            this.printErrorEmailsValue.CancelEdit();
            this.printErrorAlarmPeriodValue.CancelEdit();
            this.printSleepPeriodValue.CancelEdit();
        }

        /// <summary>
        /// Asks every wrapper to end its edit, leaving the standby table, VersionTag and the
        /// notification events alone.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            this.idValue.EndEdit();
            this.nameValue.EndEdit();
            this.versionTagIDValue.EndEdit();
            this.reportServerUrlValue.EndEdit();
            this.smsGateUrlValue.EndEdit();
            this.smtpServerValue.EndEdit();
            this.exportServerValue.EndEdit();
            this.exportServicePortValue.EndEdit();
            this.webServerHostIsLocalValue.EndEdit();
            this.webServerPortValue.EndEdit();
            this.printErrorPhonesValue.EndEdit();
            this.printErrorEmailsValue.EndEdit();
            this.printErrorAlarmPeriodValue.EndEdit();
            this.printSleepPeriodValue.EndEdit();
        }

        /// <summary>
        /// Backing delegate for PropertyChanged. It is written only through the compare-exchange
        /// add and remove accessors and read by OnPropertyChanged. It is not serialized and not
        /// copied, so a deserialized or cloned record starts with no subscribers.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            // Lock-free subscribe. It reads the current delegate, combines it with value, and
            // publishes the result only if the field still holds what was read. CompareExchange
            // returns the field's actual content, and the loop retries when they differ. Example:
            // thread A reads X; thread B installs X+b; A's exchange finds X+b instead of X, so A
            // loops, combines X+b with a, and both handlers survive.
            add {
                global::System.ComponentModel.PropertyChangedEventHandler handler1 = this.PropertyChangedEvent;
                global::System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler1;
                    global::System.ComponentModel.PropertyChangedEventHandler handler3 = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Combine(handler2, value)));
                    handler1 = global::System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler3, handler2);
                }
                while ((object)handler2 != (object)handler1);
            }
            // Same retry loop using Delegate.Remove. Removing a handler that was never added
            // leaves the delegate unchanged, and removing the last one leaves the field null.
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler handler1 = this.PropertyChangedEvent;
                global::System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler1;
                    global::System.ComponentModel.PropertyChangedEventHandler handler3 = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Remove(handler2, value)));
                    handler1 = global::System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler3, handler2);
                }
                while ((object)handler2 != (object)handler1);
            }
        }

        /// <summary>
        /// Invokes the handlers synchronously on the calling thread. Setters call this after
        /// writing the wrapper, so an exception from a handler reaches the caller while the new
        /// value is already stored.
        /// </summary>
        private void OnPropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs args)
        {
            if ((object)this.PropertyChangedEvent != null) {
                this.PropertyChangedEvent(this, args);
            }
        }

        /// <summary>
        /// Backing delegate for PropertyChanging, maintained with the same compare-exchange loops
        /// as PropertyChangedEvent.
        /// </summary>
        private global::System.ComponentModel.PropertyChangingEventHandler PropertyChangingEvent;

        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging {
            add {
                global::System.ComponentModel.PropertyChangingEventHandler handler1 = this.PropertyChangingEvent;
                global::System.ComponentModel.PropertyChangingEventHandler handler2;
                do {
                    handler2 = handler1;
                    global::System.ComponentModel.PropertyChangingEventHandler handler3 = ((global::System.ComponentModel.PropertyChangingEventHandler)(global::System.Delegate.Combine(handler2, value)));
                    handler1 = global::System.Threading.Interlocked.CompareExchange(ref this.PropertyChangingEvent, handler3, handler2);
                }
                while ((object)handler2 != (object)handler1);
            }
            remove {
                global::System.ComponentModel.PropertyChangingEventHandler handler1 = this.PropertyChangingEvent;
                global::System.ComponentModel.PropertyChangingEventHandler handler2;
                do {
                    handler2 = handler1;
                    global::System.ComponentModel.PropertyChangingEventHandler handler3 = ((global::System.ComponentModel.PropertyChangingEventHandler)(global::System.Delegate.Remove(handler2, value)));
                    handler1 = global::System.Threading.Interlocked.CompareExchange(ref this.PropertyChangingEvent, handler3, handler2);
                }
                while ((object)handler2 != (object)handler1);
            }
        }

        /// <summary>
        /// Setters call this before writing the wrapper. An exception thrown by a handler therefore
        /// propagates out of the setter before the assignment, and the old value stays in place.
        /// </summary>
        private void OnPropertyChanging(global::System.ComponentModel.PropertyChangingEventArgs args)
        {
            if ((object)this.PropertyChangingEvent != null) {
                this.PropertyChangingEvent(this, args);
            }
        }

        /// <summary>
        /// Plain flag with no notification or change tracking. It is serialized under key S but
        /// stays false in a copy, and Equals and GetHashCode ignore it.
        /// </summary>
        private Boolean saved;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Boolean Saved
        {
            get {
                return this.saved;
            }
            set {
                this.saved = value;
            }
        }

        /// <summary>
        /// Exposed only through the explicit IEntity.Initialized implementation, so it can be
        /// reached only via an IEntity reference. Like saved, it is serialized (under key I) but
        /// neither copied nor compared.
        /// </summary>
        private Boolean initialized;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Boolean Ultima.EditableObjects.IEntity.Initialized
        {
            get {
                return this.initialized;
            }
            set {
                this.initialized = value;
            }
        }

        /// <summary>
        /// Name-based access for generic code. Reads return the value boxed. Writes go straight to
        /// the wrapper and skip the property setter, so no PropertyChanging or PropertyChanged
        /// fires and no NotEqualsTo check runs. Only the fourteen scalar names are accepted;
        /// VersionTag, StandbyServers or any other name throws ArgumentOutOfRangeException.
        /// </summary>
        public object this[string propertyName]
        {
            get {
                return this.GetPropertyValue(propertyName);
            }
            set {
                this.SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Looks up the change flag by name, using the same fourteen constants as the indexer. A
        /// string switch uses exact, case-sensitive comparison, so "name" throws
        /// ArgumentOutOfRangeException instead of matching Name. A null name falls to the default
        /// branch and throws as well.
        /// </summary>
        public Boolean IsPropertyChanged(String propertyName)
        {
            switch (propertyName) {
                case ClusterConfiguration.idPropertyName:
                    return this.IsIDChanged;
                case ClusterConfiguration.namePropertyName:
                    return this.IsNameChanged;
                case ClusterConfiguration.versionTagIDPropertyName:
                    return this.IsVersionTagIDChanged;
                case ClusterConfiguration.reportServerUrlPropertyName:
                    return this.IsReportServerUrlChanged;
                case ClusterConfiguration.smsGateUrlPropertyName:
                    return this.IsSmsGateUrlChanged;
                case ClusterConfiguration.smtpServerPropertyName:
                    return this.IsSmtpServerChanged;
                case ClusterConfiguration.exportServerPropertyName:
                    return this.IsExportServerChanged;
                case ClusterConfiguration.exportServicePortPropertyName:
                    return this.IsExportServicePortChanged;
                case ClusterConfiguration.webServerHostIsLocalPropertyName:
                    return this.IsWebServerHostIsLocalChanged;
                case ClusterConfiguration.webServerPortPropertyName:
                    return this.IsWebServerPortChanged;
                case ClusterConfiguration.printErrorPhonesPropertyName:
                    return this.IsPrintErrorPhonesChanged;
                case ClusterConfiguration.printErrorEmailsPropertyName:
                    return this.IsPrintErrorEmailsChanged;
                case ClusterConfiguration.printErrorAlarmPeriodPropertyName:
                    return this.IsPrintErrorAlarmPeriodChanged;
                case ClusterConfiguration.printSleepPeriodPropertyName:
                    return this.IsPrintSleepPeriodChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the wrapper's value as object, so value types arrive boxed. For example, an ID
        /// of 5 comes back as a boxed Int64, and a WebServerPort with no value comes back as a
        /// plain null, since an empty Nullable boxes to null.
        /// </summary>
        private object GetPropertyValue(String propertyName)
        {
            switch (propertyName) {
                case ClusterConfiguration.idPropertyName:
                    return this.idValue.Value;
                case ClusterConfiguration.namePropertyName:
                    return this.nameValue.Value;
                case ClusterConfiguration.versionTagIDPropertyName:
                    return this.versionTagIDValue.Value;
                case ClusterConfiguration.reportServerUrlPropertyName:
                    return this.reportServerUrlValue.Value;
                case ClusterConfiguration.smsGateUrlPropertyName:
                    return this.smsGateUrlValue.Value;
                case ClusterConfiguration.smtpServerPropertyName:
                    return this.smtpServerValue.Value;
                case ClusterConfiguration.exportServerPropertyName:
                    return this.exportServerValue.Value;
                case ClusterConfiguration.exportServicePortPropertyName:
                    return this.exportServicePortValue.Value;
                case ClusterConfiguration.webServerHostIsLocalPropertyName:
                    return this.webServerHostIsLocalValue.Value;
                case ClusterConfiguration.webServerPortPropertyName:
                    return this.webServerPortValue.Value;
                case ClusterConfiguration.printErrorPhonesPropertyName:
                    return this.printErrorPhonesValue.Value;
                case ClusterConfiguration.printErrorEmailsPropertyName:
                    return this.printErrorEmailsValue.Value;
                case ClusterConfiguration.printErrorAlarmPeriodPropertyName:
                    return this.printErrorAlarmPeriodValue.Value;
                case ClusterConfiguration.printSleepPeriodPropertyName:
                    return this.printSleepPeriodValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Each case unboxes with a direct cast, so the boxed type must match exactly: Int64 for
        /// ID, VersionTagID and both periods, Int32 or null for the ports, Boolean for
        /// WebServerHostIsLocal, string or null for the rest. Passing a boxed int 5 for ID throws
        /// InvalidCastException. Passing null for an Int64 or Boolean field throws
        /// NullReferenceException.
        /// </summary>
        private void SetPropertyValue(String propertyName, object value)
        {
            switch (propertyName) {
                case ClusterConfiguration.idPropertyName:
                    this.idValue.Value = (System.Int64)value;
                    break;
                case ClusterConfiguration.namePropertyName:
                    this.nameValue.Value = (System.String)value;
                    break;
                case ClusterConfiguration.versionTagIDPropertyName:
                    this.versionTagIDValue.Value = (System.Int64)value;
                    break;
                case ClusterConfiguration.reportServerUrlPropertyName:
                    this.reportServerUrlValue.Value = (System.String)value;
                    break;
                case ClusterConfiguration.smsGateUrlPropertyName:
                    this.smsGateUrlValue.Value = (System.String)value;
                    break;
                case ClusterConfiguration.smtpServerPropertyName:
                    this.smtpServerValue.Value = (System.String)value;
                    break;
                case ClusterConfiguration.exportServerPropertyName:
                    this.exportServerValue.Value = (System.String)value;
                    break;
                case ClusterConfiguration.exportServicePortPropertyName:
                    this.exportServicePortValue.Value = (System.Nullable<System.Int32>)value;
                    break;
                case ClusterConfiguration.webServerHostIsLocalPropertyName:
                    this.webServerHostIsLocalValue.Value = (System.Boolean)value;
                    break;
                case ClusterConfiguration.webServerPortPropertyName:
                    this.webServerPortValue.Value = (System.Nullable<System.Int32>)value;
                    break;
                case ClusterConfiguration.printErrorPhonesPropertyName:
                    this.printErrorPhonesValue.Value = (System.String)value;
                    break;
                case ClusterConfiguration.printErrorEmailsPropertyName:
                    this.printErrorEmailsValue.Value = (System.String)value;
                    break;
                case ClusterConfiguration.printErrorAlarmPeriodPropertyName:
                    this.printErrorAlarmPeriodValue.Value = (System.Int64)value;
                    break;
                case ClusterConfiguration.printSleepPeriodPropertyName:
                    this.printSleepPeriodValue.Value = (System.Int64)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Routes to the typed overload. An argument of any other type becomes null through the as
        /// cast and compares false.
        /// </summary>
        public override Boolean Equals(object other)
        {
            return this.Equals(other as ClusterConfiguration);
        }

        /// <summary>
        /// Value equality. It compares each wrapper with that wrapper's own Equals in declaration
        /// order and returns false at the first difference, then compares the standby tables.
        /// VersionTag, Saved and Initialized play no part, so records carrying different tag
        /// objects but equal fields and lists are equal.
        /// </summary>
        public Boolean Equals(ClusterConfiguration other)
        {
            if (other == null)
                return false;
            if (!other.idValue.Equals(this.idValue))
                return false;
            if (!other.nameValue.Equals(this.nameValue))
                return false;
            if (!other.versionTagIDValue.Equals(this.versionTagIDValue))
                return false;
            if (!other.reportServerUrlValue.Equals(this.reportServerUrlValue))
                return false;
            if (!other.smsGateUrlValue.Equals(this.smsGateUrlValue))
                return false;
            if (!other.smtpServerValue.Equals(this.smtpServerValue))
                return false;
            if (!other.exportServerValue.Equals(this.exportServerValue))
                return false;
            if (!other.exportServicePortValue.Equals(this.exportServicePortValue))
                return false;
            if (!other.webServerHostIsLocalValue.Equals(this.webServerHostIsLocalValue))
                return false;
            if (!other.webServerPortValue.Equals(this.webServerPortValue))
                return false;
            if (!other.printErrorPhonesValue.Equals(this.printErrorPhonesValue))
                return false;
            if (!other.printErrorEmailsValue.Equals(this.printErrorEmailsValue))
                return false;
            if (!other.printErrorAlarmPeriodValue.Equals(this.printErrorAlarmPeriodValue))
                return false;
            if (!other.printSleepPeriodValue.Equals(this.printSleepPeriodValue))
                return false;
            // Both tables must be null or both present. The count comparison exits early before
            // SequenceEqual walks both lists in order, comparing elements with their Equals. The
            // same servers in a different order therefore make the records unequal.
            if ((other.StandbyServers == null) != (this.StandbyServers == null))
                return false;
            if (other.StandbyServers != null) {
                if (other.StandbyServers.Count != this.StandbyServers.Count)
                    return false;
                if (!Enumerable.SequenceEqual(other.StandbyServers, this.StandbyServers))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// XORs a fixed seed with each wrapper's hash. The standby servers are left out, so records
        /// that differ only in their lists share a hash. Records that Equals calls equal still hash
        /// equally, provided each wrapper's Equals and GetHashCode agree. The result follows the
        /// current field values, so it changes whenever a setter or the indexer changes a field.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743 ^ this.idValue.GetHashCode() ^ this.nameValue.GetHashCode() ^ this.versionTagIDValue.GetHashCode() ^ this.reportServerUrlValue.GetHashCode() ^ this.smsGateUrlValue.GetHashCode() ^ this.smtpServerValue.GetHashCode() ^ this.exportServerValue.GetHashCode() ^ this.exportServicePortValue.GetHashCode() ^ this.webServerHostIsLocalValue.GetHashCode() ^ this.webServerPortValue.GetHashCode() ^ this.printErrorPhonesValue.GetHashCode() ^ this.printErrorEmailsValue.GetHashCode() ^ this.printErrorAlarmPeriodValue.GetHashCode() ^ this.printSleepPeriodValue.GetHashCode();
        }

        /// <summary>
        /// Instance access to the same metadata as StaticClassDescriptor. Each read builds a new
        /// descriptor object, so descriptors should be compared by content or ID, not by reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Exported to composition under the AllDescriptors contract so the metadata layer can find
        /// this class. The getter allocates a new DictionaryDescriptor, with all its lists and
        /// resource-string lookups, on every call, so callers that need it repeatedly should keep
        /// the result.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [global::System.ComponentModel.Composition.Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get {
                // ID 112 identifies this class in the descriptor system and is the value
                // GetDescriptorByID switches on. The two initializers duplicate every setting, so
                // a change made here must be copied there, or the two lookups will return
                // different metadata for the same class.
                var result = new DictionaryDescriptor
                {
                    ID = 112,
                    Name = @"ClusterConfiguration",
                    Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration"),
                    Type = typeof(ClusterConfiguration),
                    ImplementedInterfaces = new List<string>
                    {
                        "IDictionaryRecord"
                    },
                    TableName = @"KERNEL.CLUSTER_CONFIGS",
                    MapObjectName = @"KERNEL.CLUSTER_CONFIGS",
                    SequenceName = @"KERNEL.CLUSTER_CONFIGS_SEQ",
                    Comments = @"Configuration for the cluster of servers.",
                    Guid = new Guid("aa27a513-5f18-245d-aaf7-8981fa899757"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = true,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = true,
                    DefaultSearchProperty = namePropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>
                    {
                        idPropertyName,
                        namePropertyName,
                        versionTagIDPropertyName,
                        reportServerUrlPropertyName,
                        smsGateUrlPropertyName,
                        smtpServerPropertyName,
                        exportServerPropertyName,
                        exportServicePortPropertyName,
                        webServerHostIsLocalPropertyName,
                        webServerPortPropertyName,
                        printErrorPhonesPropertyName,
                        printErrorEmailsPropertyName,
                        printErrorAlarmPeriodPropertyName,
                        printSleepPeriodPropertyName
                    },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            // Each property entry repeats its column name from the matching Column
                            // attribute and its default as a string. IsRequired is true for
                            // exactly the five NOT NULL columns: ID, NAME, VERSION_TAG_ID,
                            // PRN_ERR_ALARM_PERIOD and PRN_SLEEP_PERIOD. Every entry sets ID and
                            // StringSize to 0, and none is translatable.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = @"ID",
                            DefaultValue = string.Empty,
                            Comments = @"Configuration ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_Name"),
                            Type = PropertyTypes.String,
                            ColumnName = @"NAME",
                            DefaultValue = string.Empty,
                            Comments = @"Name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = versionTagIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_VersionTagID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = @"VERSION_TAG_ID",
                            DefaultValue = "-1",
                            Comments = @"Version tag identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = reportServerUrlPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ReportServerUrl"),
                            Type = PropertyTypes.String,
                            ColumnName = @"REPORT_SERVER_URL",
                            DefaultValue = string.Empty,
                            Comments = @"Report server.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = smsGateUrlPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_SmsGateUrl"),
                            Type = PropertyTypes.String,
                            ColumnName = @"SMS_GATE_URL",
                            DefaultValue = string.Empty,
                            Comments = @"Sms gate.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = smtpServerPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_SmtpServer"),
                            Type = PropertyTypes.String,
                            ColumnName = @"SMTP_SERVER",
                            DefaultValue = string.Empty,
                            Comments = @"Smtp server.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = exportServerPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ExportServer"),
                            Type = PropertyTypes.String,
                            ColumnName = @"EXPORT_SERVER",
                            DefaultValue = string.Empty,
                            Comments = @"Export server.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = exportServicePortPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ExportServicePort"),
                            Type = PropertyTypes.Long,
                            ColumnName = @"EXPORT_SERVICE_PORT",
                            DefaultValue = string.Empty,
                            Comments = @"Export service port.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = webServerHostIsLocalPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_WebServerHostIsLocal"),
                            Type = PropertyTypes.Boolean,
                            ColumnName = @"WEB_SERVER_HOST_IS_LOCAL",
                            DefaultValue = "true",
                            Comments = @"Http host is local.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = webServerPortPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_WebServerPort"),
                            Type = PropertyTypes.Long,
                            ColumnName = @"WEB_SERVER_PORT",
                            DefaultValue = "8337",
                            Comments = @"Http port number.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = printErrorPhonesPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorPhones"),
                            Type = PropertyTypes.String,
                            ColumnName = @"PRN_ERR_PHONES",
                            DefaultValue = string.Empty,
                            Comments = @"Administrator's phones for sending printing alarms.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = printErrorEmailsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorEmails"),
                            Type = PropertyTypes.String,
                            ColumnName = @"PRN_ERR_EMAILS",
                            DefaultValue = string.Empty,
                            Comments = @"Administrator's emails for sending printing alarms.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = printErrorAlarmPeriodPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorAlarmPeriod"),
                            Type = PropertyTypes.Integer,
                            ColumnName = @"PRN_ERR_ALARM_PERIOD",
                            DefaultValue = "30",
                            Comments = @"Period for sending of printing alarms in minutes.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = printSleepPeriodPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintSleepPeriod"),
                            Type = PropertyTypes.Integer,
                            ColumnName = @"PRN_SLEEP_PERIOD",
                            DefaultValue = "30",
                            Comments = @"Print sleep period in seconds.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                    },
                    References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            // Describes the VersionTag association for generic code. ThisKey names
                            // VersionTagID, and the target's descriptor is fetched through a
                            // lambda, so VersionTag's descriptor is built only when that lambda is
                            // called.
                            ID = 0,
                            Name = @"VersionTag",
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_VersionTag"),
                            Type = @"VersionTag",
                            ThisKey = versionTagIDPropertyName,
                            Comments = @"Version tag.",
                            GetClassDescriptor = () => Ultima.Metadata.VersionTag.StaticClassDescriptor
                        }
                    },
                    Lists = new List<DictionaryListDescriptor>
                    {
                        new DictionaryListDescriptor
                        {
                            // Describes the StandbyServers child list. OtherKey ConfigurationID
                            // matches the Association attribute on the property, and the Name must
                            // equal the only key that GetDictionaryTable and SetDictionaryTable
                            // accept.
                            Name = @"StandbyServers",
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_StandbyServers"),
                            Type = @"StandbyServer",
                            OtherKey = @"ConfigurationID",
                            Comments = @"Standby servers.",
                            GetClassDescriptor = () => StandbyServer.StaticClassDescriptor
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            // The two lookup entries, ID and Name, are the same two fields that
                            // ValueDisplayFormat shows.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_Lookup__ID"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_Lookup__Name"),
                            Comments = null
                        }
                    }
                };
                return result;
            }
        }

        /// <summary>
        /// Exported to composition under the DescriptorLocator contract. For id 112 it builds a new
        /// descriptor whose content repeats StaticClassDescriptor's entry for entry.
        /// </summary>
        [global::System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id) {
                case 112:
                    return new DictionaryDescriptor
                    {
                        ID = 112,
                        Name = @"ClusterConfiguration",
                        Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration"),
                        Type = typeof(ClusterConfiguration),
                        ImplementedInterfaces = new List<string>
                        {
                            "IDictionaryRecord"
                        },
                        TableName = @"KERNEL.CLUSTER_CONFIGS",
                        MapObjectName = @"KERNEL.CLUSTER_CONFIGS",
                        SequenceName = @"KERNEL.CLUSTER_CONFIGS_SEQ",
                        Comments = @"Configuration for the cluster of servers.",
                        Guid = new Guid("aa27a513-5f18-245d-aaf7-8981fa899757"),
                        DisplayFormat = ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = true,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = true,
                        DefaultSearchProperty = namePropertyName,
                        ParentProperty = string.Empty,
                        FilterProperties = new List<string>
                        {
                            idPropertyName,
                            namePropertyName,
                            versionTagIDPropertyName,
                            reportServerUrlPropertyName,
                            smsGateUrlPropertyName,
                            smtpServerPropertyName,
                            exportServerPropertyName,
                            exportServicePortPropertyName,
                            webServerHostIsLocalPropertyName,
                            webServerPortPropertyName,
                            printErrorPhonesPropertyName,
                            printErrorEmailsPropertyName,
                            printErrorAlarmPeriodPropertyName,
                            printSleepPeriodPropertyName
                        },
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null,
                        Properties = new List<DictionaryPropertyDescriptor>
                        {
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = idPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ID"),
                                Type = PropertyTypes.Integer,
                                ColumnName = @"ID",
                                DefaultValue = string.Empty,
                                Comments = @"Configuration ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_Name"),
                                Type = PropertyTypes.String,
                                ColumnName = @"NAME",
                                DefaultValue = string.Empty,
                                Comments = @"Name.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = versionTagIDPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_VersionTagID"),
                                Type = PropertyTypes.Integer,
                                ColumnName = @"VERSION_TAG_ID",
                                DefaultValue = "-1",
                                Comments = @"Version tag identity.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = reportServerUrlPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ReportServerUrl"),
                                Type = PropertyTypes.String,
                                ColumnName = @"REPORT_SERVER_URL",
                                DefaultValue = string.Empty,
                                Comments = @"Report server.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = smsGateUrlPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_SmsGateUrl"),
                                Type = PropertyTypes.String,
                                ColumnName = @"SMS_GATE_URL",
                                DefaultValue = string.Empty,
                                Comments = @"Sms gate.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = smtpServerPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_SmtpServer"),
                                Type = PropertyTypes.String,
                                ColumnName = @"SMTP_SERVER",
                                DefaultValue = string.Empty,
                                Comments = @"Smtp server.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = exportServerPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ExportServer"),
                                Type = PropertyTypes.String,
                                ColumnName = @"EXPORT_SERVER",
                                DefaultValue = string.Empty,
                                Comments = @"Export server.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = exportServicePortPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_ExportServicePort"),
                                Type = PropertyTypes.Long,
                                ColumnName = @"EXPORT_SERVICE_PORT",
                                DefaultValue = string.Empty,
                                Comments = @"Export service port.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = webServerHostIsLocalPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_WebServerHostIsLocal"),
                                Type = PropertyTypes.Boolean,
                                ColumnName = @"WEB_SERVER_HOST_IS_LOCAL",
                                DefaultValue = "true",
                                Comments = @"Http host is local.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = webServerPortPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_WebServerPort"),
                                Type = PropertyTypes.Long,
                                ColumnName = @"WEB_SERVER_PORT",
                                DefaultValue = "8337",
                                Comments = @"Http port number.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = printErrorPhonesPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorPhones"),
                                Type = PropertyTypes.String,
                                ColumnName = @"PRN_ERR_PHONES",
                                DefaultValue = string.Empty,
                                Comments = @"Administrator's phones for sending printing alarms.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = printErrorEmailsPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorEmails"),
                                Type = PropertyTypes.String,
                                ColumnName = @"PRN_ERR_EMAILS",
                                DefaultValue = string.Empty,
                                Comments = @"Administrator's emails for sending printing alarms.",
                                StringSize = 0,
                                IsRequired = false,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = printErrorAlarmPeriodPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintErrorAlarmPeriod"),
                                Type = PropertyTypes.Integer,
                                ColumnName = @"PRN_ERR_ALARM_PERIOD",
                                DefaultValue = "30",
                                Comments = @"Period for sending of printing alarms in minutes.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = printSleepPeriodPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_PrintSleepPeriod"),
                                Type = PropertyTypes.Integer,
                                ColumnName = @"PRN_SLEEP_PERIOD",
                                DefaultValue = "30",
                                Comments = @"Print sleep period in seconds.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            }
                        },
                        References = new List<DictionaryReferenceDescriptor>
                        {
                            new DictionaryReferenceDescriptor
                            {
                                ID = 0,
                                Name = @"VersionTag",
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_VersionTag"),
                                Type = @"VersionTag",
                                ThisKey = versionTagIDPropertyName,
                                Comments = @"Version tag.",
                                GetClassDescriptor = () => Ultima.Metadata.VersionTag.StaticClassDescriptor
                            }
                        },
                        Lists = new List<DictionaryListDescriptor>
                        {
                            new DictionaryListDescriptor
                            {
                                Name = @"StandbyServers",
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_StandbyServers"),
                                Type = @"StandbyServer",
                                OtherKey = @"ConfigurationID",
                                Comments = @"Standby servers.",
                                GetClassDescriptor = () => StandbyServer.StaticClassDescriptor
                            }
                        },
                        LookupProperties = new List<LookupPropertyDescriptor>
                        {
                            new LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = idPropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_Lookup__ID"),
                                Comments = null
                            },
                            new LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = ResourceHelper.GetString(typeof(ClusterConfiguration).Assembly, "Ultima.Metadata.Classes.Resources", "ClusterConfiguration_Lookup__Name"),
                                Comments = null
                            }
                        }
                    };
                // Any other id, including ids belonging to other classes, yields null rather than
                // an exception.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Formats ValueDisplayFormat against this record. A FormatException is written to Trace
        /// and turned into an explanatory string, so a bad template does not make ToString throw.
        /// Other exception types are not caught and still propagate.
        /// </summary>
        public override string ToString()
        {
            try {
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            } catch (FormatException ex) {
                Trace.WriteLine(ex.ToString());
                return "ClusterConfiguration.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        /// <summary>
        /// Created on the first read of IDictionaryRecord.LinkTables and reused afterwards. It is
        /// not serialized or copied, so a deserialized or cloned record builds its own on first
        /// use.
        /// </summary>
        private IKeyValueStore<string, ILinkTable> linkTableStore;

        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get {
                return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        /// <summary>
        /// This record has no link tables. Both SetLinkTable and GetLinkTable throw
        /// ArgumentOutOfRangeException for every name, so any lookup through LinkTables fails.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new System.ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new System.ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Created lazily like linkTableStore and bound to GetDictionaryTable and
        /// SetDictionaryTable, which recognise exactly one name, StandbyServers, matching the
        /// descriptor's list entry.
        /// </summary>
        private IKeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get {
                return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
            }
        }

        /// <summary>
        /// Copies the given records into the existing table object rather than assigning a new one,
        /// so the ListChanged subscription stays attached. The table's AcceptChanges runs straight
        /// after, so freshly loaded rows become the baseline instead of counting as pending
        /// changes. The record's own AcceptChanges is not called, so pending scalar changes remain.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName) {
                case "StandbyServers":
                    this.StandbyServers.CopyFrom(dictionaryTableRecords);
                    this.StandbyServers.AcceptChanges();
                    return;
                default:
                    throw new System.ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Returns the live table, not a copy, so edits made through the returned IDictionaryTable
        /// change this record's list directly and show up in its IsChanged.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName) {
                case "StandbyServers":
                    return this.StandbyServers;
                default:
                    throw new System.ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
    }
}
