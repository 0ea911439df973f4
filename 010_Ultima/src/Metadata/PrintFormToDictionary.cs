/*
 * Holds one record that links a print form to a dictionary, mapped by LINQ to SQL onto the object
 * named in the Table attribute, which the descriptor lists as MapObjectName beside a different
 * TableName. The identity and both foreign keys live in EditableValue<long> wrappers. The typed
 * setters, the string indexer, the change-tracking methods, equality and custom serialization all
 * work through those same three wrappers, so they must be kept in step whenever a field is added
 * or renamed. A typed setter raises PropertyChanging before it writes and PropertyChanged after.
 * The bulk accept and reject operations announce all properties at once with a null name. A static
 * metadata section builds a DictionaryDescriptor for class 162 and exposes it both as a property
 * export and through an ID-lookup method export.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reflection;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Although it is marked Serializable, it implements ISerializable, so only the values written
    /// in GetObjectData are carried. Event handlers, the lazily built key-value stores and the
    /// static event args objects are not serialized.
    /// </summary>
    [Serializable]
    [LocalizedDisplayName(typeof(PrintFormToDictionary), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary")]
    [Table(Name="KERNEL.VPF_TO_DICTIONARIES")]
    public class PrintFormToDictionary : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintFormToDictionary> {

        #region Identity
        /// <summary>
        /// These constants are switch labels in IsPropertyChanged, GetPropertyValue and
        /// SetPropertyValue, and they also supply Name, ColumnName and FilterProperties in the
        /// descriptors. They must therefore equal the public property names exactly, and the
        /// switches match them case-sensitively.
        /// </summary>
        const string idPropertyName = "ID";
        const string printFormIDPropertyName = "PrintFormID";
        const string dictionaryIDPropertyName = "DictionaryID";
        #endregion Identity

        #region Default Display Format
        /// <summary>
        /// The placeholders put DictionaryID before PrintFormID, which differs from the declaration
        /// order. ToString and the DisplayFormat of both descriptors read this string, so renaming
        /// a property means updating it too.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {DictionaryID}, {PrintFormID}";
        #endregion Default Display Format

        #region Regular Properties
        /// <summary>
        /// Backing wrapper for the primary key. The default constructor creates it without a
        /// starting value, unlike the two foreign-key wrappers.
        /// </summary>
        EditableValue<long> idValue;
        [Browsable(true)]
        [LocalizedDisplayName(typeof(PrintFormToDictionary), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_ID")]
        [Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
        public Int64 ID {
            get { return idValue.Value; }
            set {
                // The write happens only when NotEqualsTo reports a difference, so assigning the
                // current value raises nothing. For example, with ID at 10, setting 10 is silent.
                // Setting 11 raises PropertyChanging("ID"), stores 11 and then raises
                // PropertyChanged("ID"). Because the Changing event fires before the store,
                // listeners can still read the old value.
                if(idValue.NotEqualsTo(value)) {
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// These are static and shared by every instance, so each notification reuses one args
        /// object instead of allocating a new one.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

        /// <summary>
        /// Foreign key that the PrintForm association below joins on. Its column name
        /// PRINT_FORM_OBJ_ID must stay equal to the ColumnName in both descriptors.
        /// </summary>
        EditableValue<long> printFormIDValue;
        [LocalizedDisplayName(typeof(PrintFormToDictionary), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_PrintFormID")]
        [Column(Name="PRINT_FORM_OBJ_ID", CanBeNull=false)]
        [Browsable(true)]
        public Int64 PrintFormID {
            get { return printFormIDValue.Value; }
            set {
                // Same guarded pattern as the ID setter: no events on an equal value, Changing
                // before the store and Changed after it.
                if(printFormIDValue.NotEqualsTo(value)) {
                    OnPropertyChanging(printFormIDPropertyChangingArgs);
                    printFormIDValue.Value = value;
                    OnPropertyChanged(printFormIDPropertyChangedArgs);
                }
            }
        }
        private static PropertyChangingEventArgs printFormIDPropertyChangingArgs = new PropertyChangingEventArgs("PrintFormID");
        private static PropertyChangedEventArgs printFormIDPropertyChangedArgs = new PropertyChangedEventArgs("PrintFormID");

        /// <summary>
        /// Foreign key that the Dictionary association joins on. DICTIONARY_OBJ_ID must match the
        /// ColumnName given in both descriptors.
        /// </summary>
        EditableValue<long> dictionaryIDValue;
        [Browsable(true)]
        [Column(Name="DICTIONARY_OBJ_ID", CanBeNull=false)]
        [LocalizedDisplayName(typeof(PrintFormToDictionary), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_DictionaryID")]
        public Int64 DictionaryID {
            get { return dictionaryIDValue.Value; }
            set {
                if(dictionaryIDValue.NotEqualsTo(value)) {
                    OnPropertyChanging(dictionaryIDPropertyChangingArgs);
                    dictionaryIDValue.Value = value;
                    OnPropertyChanged(dictionaryIDPropertyChangedArgs);
                }
            }
        }
        private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs("DictionaryID");
        private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs("DictionaryID");


        #endregion Regular Properties

        #region Lazy Properties

        #endregion Lazy Properties

        #region Reference Properties
        /// <summary>
        /// The association pairs PrintFormID here with ID on PrintForm. This is a plain
        /// auto-property, so assigning it does not update PrintFormID and raises no change event.
        /// It is also ignored by IsChanged, AcceptChanges, RejectChanges and Equals.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "PrintFormID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(PrintFormToDictionary), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_PrintForm")]
        public PrintForm PrintForm { get; set; }

        /// <summary>
        /// Joins DictionaryID to ID on Dictionary. As with PrintForm, setting it leaves
        /// DictionaryID untouched and bypasses change tracking and events.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "DictionaryID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(PrintFormToDictionary), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Dictionary")]
        public Dictionary Dictionary { get; set; }
        #endregion Reference Properties

        #region Primary Parent Property
        #endregion Primary Parent Property

        #region Container Properties
        #endregion Container Properties

        #region Change Tracking
        /// <summary>
        /// Per-field dirty flags read straight from the wrappers. IsPropertyChanged dispatches to
        /// these by name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsIDChanged { get { return idValue.IsChanged; } }
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsPrintFormIDChanged { get { return printFormIDValue.IsChanged; } }
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool IsDictionaryIDChanged { get { return dictionaryIDValue.IsChanged; } }
        #endregion Change Tracking

        #region Constructors
        /// <summary>
        /// Each wrapper must be created here, because the setters, IsChanged and the edit methods
        /// dereference the wrappers without null checks.
        /// </summary>
        public PrintFormToDictionary() {
            this.idValue = new EditableValue<long>();

            // Both foreign keys start at -1, the same value the descriptors publish as
            // DefaultValue "-1".
            this.printFormIDValue = new EditableValue<long>(-1);

            this.dictionaryIDValue = new EditableValue<long>(-1);

        }

        /// <summary>
        /// Chains to this() first, so a null argument yields a default instance whose foreign keys
        /// are -1. For a non-null source, only the three wrappers are copied, through the
        /// EditableValue copy constructor. PrintForm, Dictionary, Saved and the initialized flag
        /// keep their defaults.
        /// </summary>
        public PrintFormToDictionary(PrintFormToDictionary other) : this() {
            if (other != null) {

                this.idValue = new EditableValue<long>(other.idValue);
   
                this.printFormIDValue = new EditableValue<long>(other.printFormIDValue);
   
                this.dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);
       
            }
        }

        /// <summary>
        /// Counterpart of GetObjectData. It restores Saved from key "S" and initialized from key
        /// "I", then builds each wrapper with the same additional context value, 0, 1 or 2, that
        /// GetObjectData used for that field. It does not chain to this(), so every wrapper has to
        /// be assigned here explicitly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected PrintFormToDictionary(SerializationInfo info, StreamingContext context) {
            Saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));

            this.printFormIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));

            this.dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));

            // The two references are read back as object values under their own names. A reference
            // that was written as null comes back as null.
            this.PrintForm = (PrintForm)info.GetValue("PrintForm", typeof(PrintForm));
            this.Dictionary = (Dictionary)info.GetValue("Dictionary", typeof(Dictionary));
        }

        /// <summary>
        /// Writes the two flags, then each wrapper, then the two reference objects. Key names and
        /// order of meaning must mirror the protected constructor.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("S", Saved);
            info.AddValue("I", initialized);
            // The additional context value 0, 1 or 2 is paired with one field. The constructor
            // must use the same number for the same field, or a wrapper would be restored from the
            // wrong data.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));

            this.printFormIDValue.GetObjectData(info, new StreamingContext(context.State, 1));

            this.dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 2));

            info.AddValue("PrintForm", PrintForm);
            info.AddValue("Dictionary", Dictionary);
        }
        #endregion Constructors

        #region ICloneable Members
        /// <summary>
        /// Cloning goes through the copy constructor. A clone therefore carries the three wrapped
        /// values, but not PrintForm, Dictionary, Saved or the initialized flag.
        /// </summary>
        object System.ICloneable.Clone() {
            return new PrintFormToDictionary(this);
        }
        #endregion ICloneable Members

        #region Change Tracking Implementation

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges() {
            // The IsChanged guard means an unchanged object raises no events. When something has
            // changed, one PropertyChanging and PropertyChanged pair with a null name frames all
            // three resets, rather than one event per property.
            if (IsChanged) {
                OnPropertyChanging(allPropertiesChangingArgs);

                this.idValue.RejectChanges();

                this.printFormIDValue.RejectChanges();

                this.dictionaryIDValue.RejectChanges();

	            OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// A null property name in the args is the conventional INotifyPropertyChanging and
        /// INotifyPropertyChanged signal that any property may have changed.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges() {
            // Mirrors RejectChanges: the same guard and the same single null-named event pair
            // surround the three AcceptChanges calls.
            if (IsChanged) {
                OnPropertyChanging(allPropertiesChangingArgs);

                this.idValue.AcceptChanges();

                this.printFormIDValue.AcceptChanges();

                this.dictionaryIDValue.AcceptChanges();

	            OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged {
            get {
                // True when any of the three wrappers reports a change. The reference properties,
                // Saved and initialized play no part.
                return this.idValue.IsChanged || this.printFormIDValue.IsChanged || this.dictionaryIDValue.IsChanged;
            }
        }

        /// <summary>
        /// Forwards to each wrapper with no guard and no events. Per the IEditableObject contract,
        /// callers pair it with EndEdit or CancelEdit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit() {

            this.idValue.BeginEdit();

            this.printFormIDValue.BeginEdit();

            this.dictionaryIDValue.BeginEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit() {

            // Raises no PropertyChanging or PropertyChanged events, unlike RejectChanges, so bound
            // listeners are not notified by this method.
            this.idValue.CancelEdit();

            this.printFormIDValue.CancelEdit();

            this.dictionaryIDValue.CancelEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit() {

            // Forwards to every wrapper in the same field order as BeginEdit and CancelEdit, again
            // without raising events.
            this.idValue.EndEdit();

            this.printFormIDValue.EndEdit();

            this.dictionaryIDValue.EndEdit();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes the handlers only when at least one is subscribed. Handlers run synchronously,
        /// in subscription order, before the setter returns.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args) {
            if (PropertyChanged != null) {
                PropertyChanged(this, args);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Called before the wrapper is written, so handlers still observe the old value.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args) {
            if (PropertyChanging != null) {
                PropertyChanging(this, args);
            }
        }

        /// <summary>
        /// Round-tripped through serialization under key "S". Nothing else in this class reads or
        /// writes it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool Saved { get; set; }

        /// <summary>
        /// Backs IEntity.Initialized, which is reachable only through the interface because the
        /// implementation is explicit. It is serialized under key "I".
        /// </summary>
        private bool initialized;

        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        bool IEntity.Initialized { get { return this.initialized; } set { this.initialized = value; } }
        #endregion Change Tracking Implementation


        #region Utility
        /// <summary>
        /// Name-based access for generic code. Reads return the value boxed as long. Unknown names
        /// throw ArgumentOutOfRangeException from the helpers, and writes follow SetPropertyValue's
        /// rules.
        /// </summary>
        public object this[string propertyName] {
            get {
                return GetPropertyValue(propertyName);
            }
            set {
                SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive. For example, "PrintFormID" returns
        /// IsPrintFormIDChanged, while "printformid", the reference name "PrintForm" or null all
        /// fall through to the ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName) {
            switch (propertyName) {

                case idPropertyName:
                    return IsIDChanged;

                case printFormIDPropertyName:
                    return IsPrintFormIDChanged;

                case dictionaryIDPropertyName:
                    return IsDictionaryIDChanged;
            }

            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// Reads the wrapper value directly and returns it boxed. The same three names are accepted
        /// as in IsPropertyChanged.
        /// </summary>
        private object GetPropertyValue(string propertyName) {
            switch (propertyName) {

                case idPropertyName:
                    return this.idValue.Value;

                case printFormIDPropertyName:
                    return this.printFormIDValue.Value;

                case dictionaryIDPropertyName:
                    return this.dictionaryIDValue.Value;
            }

            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// Writes the wrapper directly, skipping NotEqualsTo and both property events, so a change
        /// made through the indexer notifies no listener. The cast is an unboxing. A boxed int such
        /// as 5 throws InvalidCastException and null throws NullReferenceException, so callers must
        /// pass a long such as 5L.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value) {
            switch (propertyName) {

                case idPropertyName:
                    this.idValue.Value = (long)value;
                    break;

                case printFormIDPropertyName:
                    this.printFormIDValue.Value = (long)value;
                    break;

                case dictionaryIDPropertyName:
                    this.dictionaryIDValue.Value = (long)value;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// The as cast turns null or an object of another type into null, which the typed overload
        /// reports as not equal.
        /// </summary>
        public override bool Equals(object other) {
            return Equals(other as PrintFormToDictionary);
        }

        /// <summary>
        /// Compares field by field through each wrapper's own Equals and stops at the first
        /// mismatch. PrintForm, Dictionary, Saved and initialized are not compared.
        /// </summary>
        public bool Equals(PrintFormToDictionary other) {
            if (other == null) {
                return false;
            }

            if (!other.idValue.Equals(this.idValue)) {
                return false;
            }

            if (!other.printFormIDValue.Equals(this.printFormIDValue)) {
                return false;
            }

            if (!other.dictionaryIDValue.Equals(this.dictionaryIDValue)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XORs a fixed seed with the three wrapper hashes. These are exactly the fields Equals
        /// compares, so a field added to one of the two methods must be added to the other.
        /// </summary>
        public override int GetHashCode() {
            return 19088743 
                ^ this.idValue.GetHashCode()
                ^ this.printFormIDValue.GetHashCode()
                ^ this.dictionaryIDValue.GetHashCode()
                ;
        }
        #endregion Utility

        #region Metadata
        /// <summary>
        /// Instance view of the same descriptor. Each read builds a new object, because
        /// StaticClassDescriptor constructs one on every get.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public IClassDescriptor ClassDescriptor {
            get {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Exported to MEF under the "AllDescriptors" contract. Each get constructs a fresh
        /// DictionaryDescriptor and looks up every caption through ResourceHelper again, so
        /// repeated reads return distinct instances with the same content. The same literal block
        /// is repeated in GetDescriptorByID, so any change must be applied to both.
        /// </summary>
        [Export("AllDescriptors"), EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor {
            get {
                return

                    new DictionaryDescriptor {
        ID = 162,
        Name = "PrintFormToDictionary",
        Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary"),
        Type = typeof(PrintFormToDictionary),
        ImplementedInterfaces = new List<string>(){ "IDictionaryRecord" },
        TableName = "KERNEL.PF_TO_DICTIONARIES",
        MapObjectName = "KERNEL.VPF_TO_DICTIONARIES",

        SequenceName = "KERNEL.OBJECTS_SEQ",
        Comments = "Print forms for dictionary records.",
        Guid = new Guid("235ff892-512b-5bf4-3585-099a58e93926"),
        DisplayFormat = ValueDisplayFormat,
        IsCached = false,
        IsSmall = false,
        IsKernel = true,
        TransparentTranslation = false,
        NotificationEnabled = false,
        DefaultSearchProperty = null,
        ParentProperty = string.Empty,
        FilterProperties = new List<string>(){ idPropertyName, printFormIDPropertyName, dictionaryIDPropertyName },
        IconName = null,
        LargeIconName = null,
        Icon = null,
        LargeIcon = null,
        Properties = new List<DictionaryPropertyDescriptor>{
                                new DictionaryPropertyDescriptor {
                                    // Property entries follow the order ID, PrintFormID,
                                    // DictionaryID, and every descriptor ID in this block is 0.
                                    // Each ColumnName must match the Column attribute on the
                                    // corresponding property.
                                    ID = 0,
                                    Name = idPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_ID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = idPropertyName,
                                    DefaultValue = string.Empty,
                                    Comments = "Identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor {
                                    ID = 0,
                                    Name = printFormIDPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_PrintFormID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = "PRINT_FORM_OBJ_ID",
                                    DefaultValue = "-1",
                                    Comments = "Print form identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor {
                                    ID = 0,
                                    Name = dictionaryIDPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_DictionaryID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = "DICTIONARY_OBJ_ID",
                                    DefaultValue = "-1",
                                    Comments = "Dictionary identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                    },
                            },

        References = new List<DictionaryReferenceDescriptor>{
                                new DictionaryReferenceDescriptor {
                                    // ThisKey names the local foreign-key property.
                                    // GetClassDescriptor is a lambda, so the target class's
                                    // descriptor is built only when it is invoked, not while this
                                    // descriptor is being built.
                                    ID = 0,
                                    Name = "PrintForm",
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_PrintForm"),
                                    Type = "PrintForm",
                                    ThisKey = printFormIDPropertyName,
                                    Comments = "Print form.",
                                    GetClassDescriptor = () => Ultima.Metadata.PrintForm.StaticClassDescriptor
                                },
                                new DictionaryReferenceDescriptor {
                                    ID = 0,
                                    Name = "Dictionary",
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Dictionary"),
                                    Type = "Dictionary",
                                    ThisKey = dictionaryIDPropertyName,
                                    Comments = "Dictionary.",
                                    GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor
                                    },
                            },
        LookupProperties = new List<LookupPropertyDescriptor>{
                                    new LookupPropertyDescriptor {
                                        // Lookup entries cover the same three properties, with
                                        // captions taken from separate _Lookup__ resource keys.
                                        ID = 0,
                                        Name = idPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Lookup__ID"),
                                        Comments = null,
                                    },
                                    new LookupPropertyDescriptor {
                                        ID = 0,
                                        Name = printFormIDPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Lookup__PrintFormID"),
                                        Comments = null,
                                    },
                                    new LookupPropertyDescriptor {
                                        ID = 0,
                                        Name = dictionaryIDPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Lookup__DictionaryID"),
                                        Comments = null,
                                    },
                            },
        };
            }
        }

        /// <summary>
        /// MEF method export under "DescriptorLocator". For ID 162 it returns a new descriptor
        /// identical in content to StaticClassDescriptor, and for any other ID it returns null. The
        /// case label and the ID inside must stay equal to the ID in StaticClassDescriptor.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id) {
            switch (id) {

                case 162: return
                    new DictionaryDescriptor {
        ID = 162,
        Name = "PrintFormToDictionary",
        Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary"),
        Type = typeof(PrintFormToDictionary),
        ImplementedInterfaces = new List<string>(){ "IDictionaryRecord" },
        TableName = "KERNEL.PF_TO_DICTIONARIES",
        MapObjectName = "KERNEL.VPF_TO_DICTIONARIES",

        SequenceName = "KERNEL.OBJECTS_SEQ",
        Comments = "Print forms for dictionary records.",
        Guid = new Guid("235ff892-512b-5bf4-3585-099a58e93926"),
        DisplayFormat = ValueDisplayFormat,
        IsCached = false,
        IsSmall = false,
        IsKernel = true,
        TransparentTranslation = false,
        NotificationEnabled = false,
        DefaultSearchProperty = null,
        ParentProperty = string.Empty,
        FilterProperties = new List<string>(){ idPropertyName, printFormIDPropertyName, dictionaryIDPropertyName },
        IconName = null,
        LargeIconName = null,
        Icon = null,
        LargeIcon = null,
        Properties = new List<DictionaryPropertyDescriptor>{
                                new DictionaryPropertyDescriptor {
                                    // Same property list as in StaticClassDescriptor, with the
                                    // same ColumnName and DefaultValue values, and it must change
                                    // together with that list.
                                    ID = 0,
                                    Name = idPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_ID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = idPropertyName,
                                    DefaultValue = string.Empty,
                                    Comments = "Identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor {
                                    ID = 0,
                                    Name = printFormIDPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_PrintFormID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = "PRINT_FORM_OBJ_ID",
                                    DefaultValue = "-1",
                                    Comments = "Print form identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                },
                                new DictionaryPropertyDescriptor {
                                    ID = 0,
                                    Name = dictionaryIDPropertyName,
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_DictionaryID"),
                                    Type = PropertyTypes.Integer,
                                    ColumnName = "DICTIONARY_OBJ_ID",
                                    DefaultValue = "-1",
                                    Comments = "Dictionary identity.",
                                    StringSize = 0,
                                    IsRequired = true,
                                    IsTranslatable = false,
                                    },
                            },

        References = new List<DictionaryReferenceDescriptor>{
                                new DictionaryReferenceDescriptor {
                                    // Same two references as in StaticClassDescriptor, each
                                    // resolving its target descriptor lazily through a lambda.
                                    ID = 0,
                                    Name = "PrintForm",
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_PrintForm"),
                                    Type = "PrintForm",
                                    ThisKey = printFormIDPropertyName,
                                    Comments = "Print form.",
                                    GetClassDescriptor = () => Ultima.Metadata.PrintForm.StaticClassDescriptor
                                },
                                new DictionaryReferenceDescriptor {
                                    ID = 0,
                                    Name = "Dictionary",
                                    Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Dictionary"),
                                    Type = "Dictionary",
                                    ThisKey = dictionaryIDPropertyName,
                                    Comments = "Dictionary.",
                                    GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor
                                    },
                            },
        LookupProperties = new List<LookupPropertyDescriptor>{
                                    new LookupPropertyDescriptor {
                                        // Same three lookup entries and resource keys as in
                                        // StaticClassDescriptor.
                                        ID = 0,
                                        Name = idPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Lookup__ID"),
                                        Comments = null,
                                    },
                                    new LookupPropertyDescriptor {
                                        ID = 0,
                                        Name = printFormIDPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Lookup__PrintFormID"),
                                        Comments = null,
                                    },
                                    new LookupPropertyDescriptor {
                                        ID = 0,
                                        Name = dictionaryIDPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(PrintFormToDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionary_Lookup__DictionaryID"),
                                        Comments = null,
                                    },
                            },
        };
            }

            // Reached for every ID other than 162.
            return null;
        }

        /// <summary>
        /// Formats ValueDisplayFormat against this instance. A FormatException is written to Trace
        /// and turned into a message string, so that exception never escapes ToString. Other
        /// exception types are not caught and still propagate.
        /// </summary>
        public override string ToString() {
            try {
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            } catch(FormatException e) {
                Trace.WriteLine(e.ToString());
                return "PrintFormToDictionary.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }
        #endregion Metadata
        
        #region IDictionaryRecord Members

        /// <summary>
        /// Created on the first read of IDictionaryRecord.LinkTables and reused afterwards. It is
        /// built with GetLinkTable and SetLinkTable as its reader and writer.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables {
            get {
                // The null-coalescing assignment creates the store once, and each later read
                // returns the same instance.
                return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        /// <summary>
        /// This record declares no link tables, so any name, including null, is rejected with
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Every name throws, since no link table exists for this record.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName) {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Same lazy creation as linkTableStore, built with GetDictionaryTable and
        /// SetDictionaryTable.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists {
            get {
                return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        /// <summary>
        /// This record declares no dictionary lists, so any name throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Every lookup throws, matching the setter, because no dictionary list exists for this
        /// record.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        #endregion
    }
} // namespace Ultima.Metadata
