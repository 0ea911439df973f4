/*
 * Represents one row of the KERNEL.STANDBY_SERVERS table as a change-tracking entity whose three
 * columns (ID, ConfigurationID, DataSource) live in EditableValue wrappers. Accept, reject, edit
 * and serialization calls are forwarded to the wrappers in the same fixed order. Typed property
 * setters raise PropertyChanging and PropertyChanged around each real change, while the
 * string-keyed indexer reads and writes the wrappers directly through name switches. Two MEF
 * exports each build a fresh metadata descriptor for the class, one as a static property and one
 * as a lookup by numeric ID, so the two must be kept describing the same table. The link-table and
 * dictionary-list stores are created lazily and reject every name.
 */
namespace Ultima.Metadata {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Data;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Ultima;
    using Ultima.ClassDescriptors;
    using Ultima.EditableObjects;
    using Ultima.Localization;
    

    /// <summary>
    /// Standby server.
    /// </summary>
    [LocalizedDisplayName(typeof(StandbyServer), "Ultima.Metadata.Classes.Resources", "StandbyServer")]
    [Table(Name = "KERNEL.STANDBY_SERVERS")]
    [Serializable()]
    public class StandbyServer : IDictionaryRecord, ISerializable , ICloneable , IRevertibleChangeTracking , IChangeTracking , IBusinessObject , IEntity , IEditableObject , INotifyPropertyChanging , INotifyPropertyChanged , IEquatable<StandbyServer> {

        /// <summary>
        /// Switch labels in IsPropertyChanged, GetPropertyValue and SetPropertyValue compare
        /// against these constants, so each must equal its public property name exactly; the match
        /// is ordinal and case-sensitive, so "id" is rejected.
        /// </summary>
        private const string idPropertyName = "ID";

        private const string configurationIDPropertyName = "ConfigurationID";

        private const string dataSourcePropertyName = "DataSource";

        /// <summary>
        /// The same literal is repeated as DisplayFormat in both descriptor builders below, so a
        /// change here has to be made in all three places to keep ToString and the descriptors in
        /// agreement.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {ConfigurationID}, {DataSource}";

        /// <summary>
        /// The event-argument objects are created once per type and shared by every instance, so a
        /// property change raises its events without allocating new arguments.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");

        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

        private static PropertyChangingEventArgs configurationIDPropertyChangingArgs = new PropertyChangingEventArgs("ConfigurationID");

        private static PropertyChangedEventArgs configurationIDPropertyChangedArgs = new PropertyChangedEventArgs("ConfigurationID");

        private static PropertyChangingEventArgs dataSourcePropertyChangingArgs = new PropertyChangingEventArgs("DataSource");

        private static PropertyChangedEventArgs dataSourcePropertyChangedArgs = new PropertyChangedEventArgs("DataSource");

        /// <summary>
        /// A null property name in the event arguments is the INotifyPropertyChanged convention for
        /// "all properties changed"; RejectChanges and AcceptChanges use this pair because they
        /// touch every column at once.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);

        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        /// <summary>
        /// Exposed as Saved and serialized under the key "S"; neither the copy constructor nor
        /// Clone carries it over, so a copy starts with it false.
        /// </summary>
        private bool saved;

        /// <summary>
        /// Exposed only through the explicit IEntity.Initialized implementation and serialized
        /// under "I"; like saved, it is not copied by the copy constructor.
        /// </summary>
        private bool initialized;

        #region Implementation of object values
        
        /// <summary>
        /// Underlying <see cref="EditableValue{long}"/> for the <see cref="StandbyServer.ID"/> property.
        /// </summary>
        /// <seealso cref="StandbyServer.ID"/>
        private EditableValue<long> idValue;
        
        /// <summary>
        /// Underlying <see cref="EditableValue{long}"/> for the <see cref="StandbyServer.ConfigurationID"/> property.
        /// </summary>
        /// <seealso cref="StandbyServer.ConfigurationID"/>
        private EditableValue<long> configurationIDValue;
        
        /// <summary>
        /// Underlying <see cref="EditableValue{string}"/> for the <see cref="StandbyServer.DataSource"/> property.
        /// </summary>
        /// <seealso cref="StandbyServer.DataSource"/>
        private EditableValue<string> dataSourceValue;
        #endregion

        ///<summary>
        /// Identity.
        ///</summary>
        ///<exception cref="System.Data.DataException">Thrown when value cannot be assigned.</exception>
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(StandbyServer), "Ultima.Metadata.Classes.Resources", "StandbyServer_ID")]
        [Browsable(true)]
        public long ID {
            // Reads straight from the wrapper; no events are raised on reads.
            get { return this.idValue.Value; }
            set {
                // Events fire only when NotEqualsTo reports a difference, so assigning the current
                // value again is silent; PropertyChanging is raised before the store and
                // PropertyChanged after it, so handlers see the old and new value respectively.
                if (this.idValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(StandbyServer.idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(StandbyServer.idPropertyChangedArgs);
                }
            }
        }

        ///<summary>
        /// Configuration identity.
        ///</summary>
        ///<exception cref="System.Data.DataException">Thrown when value cannot be assigned.</exception>
        [Column(Name = "CONFIG_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(StandbyServer), "Ultima.Metadata.Classes.Resources", "StandbyServer_ConfigurationID")]
        [Browsable(true)]
        public long ConfigurationID {
            // Same get/compare/raise/store/raise pattern as ID, using the ConfigurationID event
            // arguments.
            get { return this.configurationIDValue.Value; }
            set {
                // Assigning an equal value leaves the wrapper untouched and raises nothing.
                if (this.configurationIDValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(StandbyServer.configurationIDPropertyChangingArgs);
                    this.configurationIDValue.Value = value;
                    this.OnPropertyChanged(StandbyServer.configurationIDPropertyChangedArgs);
                }
            }
        }

        ///<summary>
        /// Data source.
        ///</summary>
        ///<exception cref="System.Data.DataException">Thrown when value cannot be assigned.</exception>
        [Column(Name = "DATA_SOURCE", CanBeNull = false)]
        [LocalizedDisplayName(typeof(StandbyServer), "Ultima.Metadata.Classes.Resources", "StandbyServer_DataSource")]
        [Browsable(true)]
        public string DataSource {
            // DataSource is the one reference-typed column; the property itself places no check on
            // null, and the descriptors below mark it required.
            get { return this.dataSourceValue.Value; }
            set {
                // The comparison is delegated to NotEqualsTo, so how null and empty strings
                // compare depends on the wrapper.
                if (this.dataSourceValue.NotEqualsTo(value)) {
                    this.OnPropertyChanging(StandbyServer.dataSourcePropertyChangingArgs);
                    this.dataSourceValue.Value = value;
                    this.OnPropertyChanged(StandbyServer.dataSourcePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Track <see cref="StandbyServer.ID"/> changes.
        /// </summary>
        /// <seealso cref="StandbyServer.ID"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged {
            // Reports the wrapper's own tracking state, which AcceptChanges and RejectChanges
            // reset through the wrapper.
            get { return this.idValue.IsChanged; }
        }

        /// <summary>
        /// Track <see cref="StandbyServer.ConfigurationID"/> changes.
        /// </summary>
        /// <seealso cref="StandbyServer.ConfigurationID"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsConfigurationIDChanged {
            // Reads the ConfigurationID wrapper's tracking flag; IsChanged combines this with the
            // other two.
            get { return this.configurationIDValue.IsChanged; }
        }

        /// <summary>
        /// Track <see cref="StandbyServer.DataSource"/> changes.
        /// </summary>
        /// <seealso cref="StandbyServer.DataSource"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDataSourceChanged {
            // Reads the DataSource wrapper's tracking flag; IsPropertyChanged("DataSource")
            // returns this same value.
            get { return this.dataSourceValue.IsChanged; }
        }

        ///<summary>
        /// Default constructor.
        /// </summary>
        public StandbyServer() {
            // Every wrapper starts from its type's default; the copy constructor chains here
            // first, so a null source leaves these defaults in place.
            this.idValue = default(EditableValue<long>);
            this.configurationIDValue = default(EditableValue<long>);
            this.dataSourceValue = default(EditableValue<string>);
        }

        ///<summary>
        /// Copy constructor.
        /// </summary>
        public StandbyServer(StandbyServer other)
        : this() {
            // A null source is accepted and produces an instance equal to a default-constructed
            // one instead of throwing.
            if (other != null) {
                // Each wrapper is rebuilt through EditableValue's copy constructor; saved and
                // initialized are left false rather than copied from the source.
                this.idValue = new EditableValue<long>(other.idValue);
                this.configurationIDValue = new EditableValue<long>(other.configurationIDValue);
                this.dataSourceValue = new EditableValue<string>(other.dataSourceValue);
            }
        }

        ///<summary>
        /// Deserialization constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected StandbyServer(SerializationInfo info, StreamingContext context) {
            // This constructor does not chain to this(), so it must assign every wrapper itself;
            // the keys "S" and "I" must match those written in GetObjectData.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // The indices 0, 1 and 2 in the StreamingContext tell each wrapper which slot it is;
            // each index must match the one used for the same field in GetObjectData, or values
            // would be read back into the wrong columns.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.configurationIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            this.dataSourceValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
        }

        /// <summary>
        /// Writes the two flags under fixed keys, then lets each wrapper add its own data, passing
        /// the slot index 0, 1 or 2 that the deserialization constructor reads back in the same
        /// order.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.configurationIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.dataSourceValue.GetObjectData(info, new StreamingContext(context.State, 2));
        }

        /// <summary>
        /// Cloning goes through the copy constructor, so the clone has the same column wrappers but
        /// Saved and Initialized start false and no event handlers are carried over.
        /// </summary>
        object ICloneable.Clone() { return new StandbyServer(this); }

        /// <summary>
        /// Reverts object to its original values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges() {
            // The IsChanged guard means an unchanged object raises no events at all; when
            // something changed, a single all-properties changing/changed pair brackets the revert
            // of all three wrappers.
            if (this.IsChanged) {
                this.OnPropertyChanging(StandbyServer.allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.configurationIDValue.RejectChanges();
                this.dataSourceValue.RejectChanges();
                this.OnPropertyChanged(StandbyServer.allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts object changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges() {
            // Same guarded pattern as RejectChanges, but each wrapper accepts its current value;
            // afterwards IsChanged is expected to report false until the next edit.
            if (this.IsChanged) {
                this.OnPropertyChanging(StandbyServer.allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.configurationIDValue.AcceptChanges();
                this.dataSourceValue.AcceptChanges();
                this.OnPropertyChanged(StandbyServer.allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Is object changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged {
            // True as soon as any one wrapper reports a change; the || evaluation stops at the
            // first true, for example a changed ID skips checking the other two.
            get { return
            this.idValue.IsChanged ||
            this.configurationIDValue.IsChanged ||
            this.dataSourceValue.IsChanged; }
        }

        /// <summary>
        /// Marks beginning of edit operation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit() {
            // Forwards the start of an edit to each wrapper in column order; no property-change
            // events are raised here.
            this.idValue.BeginEdit();
            this.configurationIDValue.BeginEdit();
            this.dataSourceValue.BeginEdit();
        }

        /// <summary>
        /// Cancels this instance of <see cref="StandbyServer"/>'s edit operation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit() {
            // Forwards cancellation to each wrapper; like BeginEdit and EndEdit it raises no
            // PropertyChanging or PropertyChanged events.
            this.idValue.CancelEdit();
            this.configurationIDValue.CancelEdit();
            this.dataSourceValue.CancelEdit();
        }

        /// <summary>
        /// Ends this instance of <see cref="StandbyServer"/>'s edit operation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit() {
            // Forwards the end of an edit to each wrapper in the same order as BeginEdit.
            this.idValue.EndEdit();
            this.configurationIDValue.EndEdit();
            this.dataSourceValue.EndEdit();
        }

        /// <summary>
        /// Occurs when property changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="args"><see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanged(PropertyChangedEventArgs args) {
            // The null check skips the call when no handler is subscribed, since invoking a null
            // delegate would throw.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, args);
        }

        /// <summary>
        /// Occurs when property is changing.
        /// </summary>
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises the <see cref="PropertyChanging"/> event.
        /// </summary>
        /// <param name="args"><see cref="PropertyChangingEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanging(PropertyChangingEventArgs args) {
            // Mirrors OnPropertyChanged for the PropertyChanging event.
            if (this.PropertyChanging != null)
                this.PropertyChanging(this, args);
        }

        #region IEntity Members

        /// <summary>
        /// Public flag read and written freely by callers; nothing in this class sets it except
        /// deserialization.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved {
            get { return this.saved; }
            set { this.saved = value; }
        }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IEntity reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized {
            get { return this.initialized; }
            set { this.initialized = value; }
        }

        /// <summary>
        /// String-keyed access used by generic code; reads and writes both go through the name
        /// switches below, so an unknown name throws ArgumentOutOfRangeException.
        /// </summary>
        public object this[string propertyName] {
            get { return this.GetPropertyValue(propertyName); }
            set { this.SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Dispatches to the per-column tracking properties by name; any other name, including null
        /// or a differently cased one, throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName) {
            switch (propertyName) {
                case StandbyServer.idPropertyName: return this.IsIDChanged;
                case StandbyServer.configurationIDPropertyName: return this.IsConfigurationIDChanged;
                case StandbyServer.dataSourcePropertyName: return this.IsDataSourceChanged;
                default:  throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the raw wrapper value boxed as object; ID and ConfigurationID come back as boxed
        /// long.
        /// </summary>
        private object GetPropertyValue(string propertyName) {
            switch (propertyName) {
                case StandbyServer.idPropertyName: return this.idValue.Value;
                case StandbyServer.configurationIDPropertyName: return this.configurationIDValue.Value;
                case StandbyServer.dataSourcePropertyName: return this.dataSourceValue.Value;
                default:  throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Writes directly to the wrapper, skipping NotEqualsTo and the change events, so listeners
        /// are not notified of indexer writes.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value) {
            switch (propertyName) {
                // The cast is an unboxing, so the value must be a boxed long: a boxed int such as
                // (object)5 throws InvalidCastException, and null throws NullReferenceException.
                case StandbyServer.idPropertyName: this.idValue.Value = (long)value;
                    return;
                case StandbyServer.configurationIDPropertyName: this.configurationIDValue.Value = (long)value;
                    return;
                // A string cast accepts null, so DataSource can be set to null this way; any
                // non-string object throws InvalidCastException.
                case StandbyServer.dataSourcePropertyName: this.dataSourceValue.Value = (string)value;
                    return;
                default:  throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion

            #region IEquatable<StandbyServer> Members

            /// <summary>
            /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
            /// </summary>
            /// <param name="other">The other object to compare.</param>
            /// <returns>
            ///	<c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
            /// </returns>
            public override bool Equals(object other) {
                // The as cast turns any object that is not a StandbyServer, and null, into null,
                // which the typed overload answers with false.
                return this.Equals(other as StandbyServer);
            }

            /// <summary>
            /// Compares the three wrappers in column order using the wrappers' own Equals,
            /// returning false at the first mismatch; the Saved and Initialized flags play no part.
            /// </summary>
            public bool Equals(StandbyServer other) {
                if (other == null) return false;
                if (!other.idValue.Equals(this.idValue)) return false;
                if (!other.configurationIDValue.Equals(this.configurationIDValue)) return false;
                if (!other.dataSourceValue.Equals(this.dataSourceValue)) return false;
                return true;
            }

            /// <summary>
            /// Returns a hash code for this instance.
            /// </summary>
            /// <returns>
            /// 	A 32-bit signed integer hash code.
            /// </returns>
            public override int GetHashCode() {
                // XORs a fixed seed with the three wrapper hashes, the same fields Equals
                // compares, so objects that compare equal produce the same hash as long as the
                // wrappers' Equals and GetHashCode agree.
                return
                19088743 ^
                this.idValue.GetHashCode() ^
                this.configurationIDValue.GetHashCode() ^
                this.dataSourceValue.GetHashCode();
            }
            #endregion


            /// <summary>
            /// Delegates to the static property, so each read returns a newly built descriptor
            /// rather than a shared one.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            [Browsable(false)]
            public IClassDescriptor ClassDescriptor {
            get { return StandbyServer.StaticClassDescriptor; }
        }

        /// <summary>
        /// Exported to MEF under the contract name "AllDescriptors"; the getter builds a new
        /// DictionaryDescriptor and reloads the captions from resources on every access.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor {
            get {
                DictionaryDescriptor cd = new DictionaryDescriptor();
                // This ID must match the case label in GetDescriptorByID, which rebuilds the same
                // descriptor when asked for 183.
                cd.ID = 183;
                cd.Name = "StandbyServer";
                cd.Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer");
                cd.Type = typeof(StandbyServer);
                cd.ImplementedInterfaces =
                    new List<string>(){"IDictionaryRecord"};
                cd.TableName = "KERNEL.STANDBY_SERVERS";
                cd.MapObjectName = "KERNEL.STANDBY_SERVERS";
                // The table, map object and sequence names here are repeated verbatim in
                // GetDescriptorByID and must stay identical there.
                cd.SequenceName = "KERNEL.STANDBY_SERVERS_SEQ";
                cd.Comments = "Standby server.";
                cd.Guid = new Guid("f1d3f590-bf0d-2664-6340-62a614ab09ec");
                // Same format string as ValueDisplayFormat, restated as a literal.
                cd.DisplayFormat = "{ID}, {ConfigurationID}, {DataSource}";
                cd.IsCached = false;
                cd.IsSmall = true;
                cd.IsKernel = true;
                cd.TransparentTranslation = false;
                cd.NotificationEnabled = true;
                cd.DefaultSearchProperty = "DataSource";
                cd.ParentProperty = String.Empty;
                // All three columns are listed as filterable; names must match the property names
                // used in the descriptors and the name switches.
                cd.FilterProperties = new List<string>() {"ID","ConfigurationID","DataSource"};

                // Properties
                cd.Properties = new List<DictionaryPropertyDescriptor>() { 
                    new DictionaryPropertyDescriptor {
                        // Each property descriptor is given ID 0 and is identified by Name and
                        // ColumnName; the ColumnName values match the Column attributes on the
                        // properties.
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_ID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "ID",
                        DefaultValue = String.Empty,
                        Comments = "Identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor {
                        ID = 0,
                        Name = "ConfigurationID",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_ConfigurationID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "CONFIG_ID",
                        DefaultValue = String.Empty,
                        Comments = "Configuration identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor {
                        ID = 0,
                        Name = "DataSource",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_DataSource"),
                        Type = PropertyTypes.Text,
                        ColumnName = "DATA_SOURCE",
                        DefaultValue = String.Empty,
                        Comments = "Data source.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                };

                // Lookups
                cd.LookupProperties = new List<LookupPropertyDescriptor>() { 
                    new LookupPropertyDescriptor {
                        // Lookup entries name the same three properties as the property list, each
                        // with its own resource caption key.
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_Lookup__ID"),
                    },
                    new LookupPropertyDescriptor {
                        ID = 0,
                        Name = "ConfigurationID",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_Lookup__ConfigurationID"),
                    },
                    new LookupPropertyDescriptor {
                        ID = 0,
                        Name = "DataSource",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_Lookup__DataSource"),
                    },
                };
                // The caller receives a fresh descriptor, so changes made to it do not affect
                // later reads.
                return cd;
            }
        }

        /// <summary>
        /// Exported to MEF under "DescriptorLocator" as a method; it answers only for ID 183 and
        /// returns null for every other ID.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id) {
            // Only one case exists, so any ID other than 183 falls to the default branch.
            switch (id) {
                // Builds the same descriptor as StaticClassDescriptor field for field; the two
                // blocks must be edited together or lookups by ID and the static export would
                // disagree.
                case 183: {
                    DictionaryDescriptor cd = new DictionaryDescriptor();
                    // Matches the case label above and the ID set in StaticClassDescriptor.
                    cd.ID = 183;
                    cd.Name = "StandbyServer";
                    cd.Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer");
                    cd.Type = typeof(StandbyServer);
                    cd.ImplementedInterfaces =
                        new List<string>(){"IDictionaryRecord"};
                    // Table, map and sequence names duplicate those in StaticClassDescriptor.
                    cd.TableName = "KERNEL.STANDBY_SERVERS";
                    cd.MapObjectName = "KERNEL.STANDBY_SERVERS";
                    cd.SequenceName = "KERNEL.STANDBY_SERVERS_SEQ";
                    cd.Comments = "Standby server.";
                    cd.Guid = new Guid("f1d3f590-bf0d-2664-6340-62a614ab09ec");
                    // Repeats ValueDisplayFormat as a literal.
                    cd.DisplayFormat = "{ID}, {ConfigurationID}, {DataSource}";
                    cd.IsCached = false;
                    cd.IsSmall = true;
                    cd.IsKernel = true;
                    cd.TransparentTranslation = false;
                    cd.NotificationEnabled = true;
                    cd.DefaultSearchProperty = "DataSource";
                    cd.ParentProperty = String.Empty;
                    // Same filterable columns as in StaticClassDescriptor.
                    cd.FilterProperties = new List<string>() {"ID","ConfigurationID","DataSource"};

                // Properties
                cd.Properties = new List<DictionaryPropertyDescriptor>() { 
                    new DictionaryPropertyDescriptor {
                        // Property descriptors here copy the ones in StaticClassDescriptor,
                        // including ID 0 and the column names.
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_ID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "ID",
                        DefaultValue = String.Empty,
                        Comments = "Identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor {
                        ID = 0,
                        Name = "ConfigurationID",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_ConfigurationID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "CONFIG_ID",
                        DefaultValue = String.Empty,
                        Comments = "Configuration identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor {
                        ID = 0,
                        Name = "DataSource",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_DataSource"),
                        Type = PropertyTypes.Text,
                        ColumnName = "DATA_SOURCE",
                        DefaultValue = String.Empty,
                        Comments = "Data source.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                };

                // Lookups
                cd.LookupProperties = new List<LookupPropertyDescriptor>() { 
                    new LookupPropertyDescriptor {
                        // Lookup entries copy those in StaticClassDescriptor, with the same
                        // caption resource keys.
                        ID = 0,
                        Name = "ID",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_Lookup__ID"),
                    },
                    new LookupPropertyDescriptor {
                        ID = 0,
                        Name = "ConfigurationID",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_Lookup__ConfigurationID"),
                    },
                    new LookupPropertyDescriptor {
                        ID = 0,
                        Name = "DataSource",
                        Caption = ResourceHelper.GetString(typeof(StandbyServer).Assembly, "Ultima.Metadata.Classes.Resources", "StandbyServer_Lookup__DataSource"),
                    },
                };
                    // A new descriptor is built on each matching call, so repeated lookups of 183
                    // return distinct objects.
                    return cd;
                }
                // A null result tells the caller that this class does not own the requested ID.
                default: return null;
            }
        }

        /// <summary>
        /// Only FormatException is caught; any other exception thrown while formatting still
        /// propagates to the caller.
        /// </summary>
        public override string ToString() {
            try {
                // ValueDisplayFormat is formatted with this instance as the argument.
                return ValueDisplayFormat.FormatWith(this);
            } catch (FormatException ex) {
                // The failure is written to Trace and then replaced by a readable message, so a
                // bad format string does not break display code that calls ToString.
                Trace.WriteLine(ex.ToString());
                return "StandbyServer.DisplayFormat references a property that doesn't exist. "
                + ex.Message;
            }
        }

        #region IDictionaryRecord Members
        /// <summary>
        /// The store is created on first access and then reused; every name passed through it
        /// reaches GetLinkTable or SetLinkTable, both of which throw.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables 
        { get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));}}

        /// <summary>
        /// Holds the lazily created link-table store; it stays null until LinkTables is first read.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;

        /// <summary>
        /// Every assignment is rejected with ArgumentOutOfRangeException, whatever the name.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) => throw new ArgumentOutOfRangeException("linkTableName");

        /// <summary>
        /// Every name is rejected with ArgumentOutOfRangeException, so this record exposes no link
        /// tables through the store.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName) {    throw new ArgumentOutOfRangeException("linkTableName"); }
        #endregion
        
        #region IDictionaryRecord Members
        /// <summary>
        /// Built lazily like LinkTables; its getter and setter delegates reject every name.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists 
        { get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));}}

        /// <summary>
        /// Holds the lazily created dictionary-list store; it stays null until DictionaryLists is
        /// first read.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        /// <summary>
        /// Every assignment is rejected with ArgumentOutOfRangeException, whatever the name.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) => throw new ArgumentOutOfRangeException("dictionaryTableName");

        /// <summary>
        /// Every name is rejected with ArgumentOutOfRangeException, so no dictionary list can be
        /// read through the store.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {    throw new ArgumentOutOfRangeException("dictionaryTableName"); }
        #endregion
        
    }
}
