/*
 * Holds one compiled binary resource file as a change-tracked entity: its name, hash, size,
 * language identity and raw bytes, mapped through LINQ to SQL attributes onto the
 * KERNEL.VFULL_BIN_RESOURCES object. Each property is backed by an EditableValue wrapper, and the
 * public setters raise PropertyChanging before and PropertyChanged after the write. The
 * accept/reject, begin/cancel/end edit and serialization members each forward to all five wrappers
 * in turn, and serialization pairs each wrapper with a fixed context index that the protected
 * constructor reads back in the same order. A static class descriptor publishes the same columns,
 * captions, filter and lookup lists to metadata consumers. FromFile builds an instance from a file
 * on disk by loading the bytes first and then deriving the size and hash from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// <para>Full metadata compiled binary resources.</para>
    /// </summary>
    [Serializable]
    [LocalizedDisplayName(typeof(FullMetadataBinaryResource),
        "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource")]
    [Table(Name = "KERNEL.VFULL_BIN_RESOURCES")]
    public class FullMetadataBinaryResource : IPersistentFile, IEntity, ISerializable, ICloneable,
        IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging,
        INotifyPropertyChanged, IEquatable<FullMetadataBinaryResource>
    {
        #region Constants for property names

        /// <summary>
        /// Property name keys used by IsPropertyChanged, the indexer and the class descriptor; each
        /// must match its property's name exactly, because callers pass these names as strings and
        /// the switches compare them with ordinal, case-sensitive equality.
        /// </summary>
        private const string fileNamePropertyName = "FileName";
        private const string fileHashPropertyName = "FileHash";
        private const string fileSizePropertyName = "FileSize";
        private const string languageIDPropertyName = "LanguageID";
        private const string fileDataPropertyName = "FileData";

        #endregion

        /// <exclude/>
        public const string ValueDisplayFormat = "{FileHash}, {FileName}, {FileSize}, {LanguageID}";

        #region Instance fields

        /// <summary>
        /// One wrapper per property; the wrapper holds the current value and the state behind
        /// IsChanged, AcceptChanges/RejectChanges and BeginEdit/CancelEdit/EndEdit, so this class
        /// keeps no per-property state of its own.
        /// </summary>
        private EditableValue<string> fileNameValue;
        private EditableValue<string> fileHashValue;
        private EditableValue<long> fileSizeValue;
        private EditableValue<long> languageIDValue;
        private EditableValue<byte[]> fileDataValue;

        /// <summary>
        /// Backing delegates for the two events; they are replaced as a whole by the
        /// compare-exchange loops in the event accessors rather than mutated in place.
        /// </summary>
        private PropertyChangedEventHandler onPropertyChanged;
        private PropertyChangingEventHandler onPropertyChanging;

        /// <summary>
        /// Flags exposed through Saved and IEntity.Initialized and carried through serialization
        /// under the keys "S" and "I"; nothing else in this class reads or sets them.
        /// </summary>
        private bool saved;
        private bool initialized;

        /// <exclude/>
        public FullMetadataBinaryResource()
        {
        }
        /// <exclude/>
        public FullMetadataBinaryResource(FullMetadataBinaryResource other)
            : this()
        {
            // A null source leaves every wrapper at its default, so cloning null yields the same
            // object as the parameterless constructor.
            if (other != null)
            {
                // Each wrapper is rebuilt from the source's wrapper, so the new instance gets its
                // own wrapper objects while the flags saved and initialized are not carried over
                // and start as false.
                fileNameValue = new EditableValue<string>(other.fileNameValue);
                fileHashValue = new EditableValue<string>(other.fileHashValue);
                fileSizeValue = new EditableValue<long>(other.fileSizeValue);
                languageIDValue = new EditableValue<long>(other.languageIDValue);
                fileDataValue = new EditableValue<byte[]>(other.fileDataValue);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// File name.
        /// </summary>
        [LocalizedDisplayName(typeof(FullMetadataBinaryResource),
            "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_FileName")]
        [Column(Name = "FILE_NAME", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        public string FileName
        {
            get { return fileNameValue.Value; }
            set
            {
                // The guard means assigning the value already held raises neither event; when it
                // differs, PropertyChanging fires while the old value is still stored and
                // PropertyChanged fires after the new one is in place, so handlers can compare
                // before and after.
                if (fileNameValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(fileNamePropertyChangingArgs);
                    fileNameValue.Value = value;
                    OnPropertyChanged(fileNamePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// File hash.
        /// </summary>
        [LocalizedDisplayName(typeof(FullMetadataBinaryResource),
            "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_FileHash")]
        [Browsable(true)]
        [Column(Name = "FILE_HASH", CanBeNull = false)]
        public string FileHash
        {
            get { return fileHashValue.Value; }
            set
            {
                if (fileHashValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(fileHashPropertyChangingArgs);
                    fileHashValue.Value = value;
                    OnPropertyChanged(fileHashPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// File size.
        /// </summary>
        [LocalizedDisplayName(typeof(FullMetadataBinaryResource),
            "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_FileSize")]
        [Column(Name = "FILE_SIZE", CanBeNull = false)]
        [Browsable(true)]
        public long FileSize
        {
            // A long, so FromFile's int array length widens into it without loss.
            get { return fileSizeValue.Value; }
            set
            {
                if (fileSizeValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(fileSizePropertyChangingArgs);
                    fileSizeValue.Value = value;
                    OnPropertyChanged(fileSizePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Language identity.
        /// </summary>
        [LocalizedDisplayName(typeof(FullMetadataBinaryResource),
            "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_LanguageID")]
        [Browsable(true)]
        [Column(Name = "LANG_ID", CanBeNull = false)]
        public long LanguageID
        {
            get { return languageIDValue.Value; }
            set
            {
                if (languageIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(languageIDPropertyChangingArgs);
                    languageIDValue.Value = value;
                    OnPropertyChanged(languageIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// File data.
        /// </summary>
        [LocalizedDisplayName(typeof(FullMetadataBinaryResource),
            "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_FileData")]
        [Browsable(true)]
        [Column(Name = "FILE_DATA", CanBeNull = true)]
        public byte[] FileData
        {
            // The only nullable column (CanBeNull = true), matching the descriptor where FileData
            // is the single property with IsRequired false.
            get { return fileDataValue.Value; }
            set
            {
                if (fileDataValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(fileDataPropertyChangingArgs);
                    fileDataValue.Value = value;
                    OnPropertyChanged(fileDataPropertyChangedArgs);
                }
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsFileNameChanged
        {
            // Reports the wrapper's own change state, so it can be true even after the value was
            // set back to its starting value, depending on how the wrapper tracks changes;
            // IsChanged ORs all five of these.
            get { return fileNameValue.IsChanged; }
        }

        /// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsFileHashChanged
        {
            get { return fileHashValue.IsChanged; }
        }

        /// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsFileSizeChanged
        {
            get { return fileSizeValue.IsChanged; }
        }

        /// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLanguageIDChanged
        {
            get { return languageIDValue.IsChanged; }
        }

        /// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsFileDataChanged
        {
            get { return fileDataValue.IsChanged; }
        }

        #endregion

        #region Serialization Support

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected FullMetadataBinaryResource(SerializationInfo info, StreamingContext context)
        {
            // Reads the two flags under the same keys GetObjectData writes, before rebuilding the
            // wrappers.
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");

            // The additional-context number (0 to 4) identifies which wrapper is being restored;
            // it must equal the number each field was written with in GetObjectData, or values
            // land in the wrong property.
            fileNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 0));
            fileHashValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            fileSizeValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
            languageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
            fileDataValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 4));
        }
        /// <exclude/>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys "S" and "I" and the wrapper indices 0 to 4 form the serialized layout; changing
            // any of them breaks reading data written earlier by this class.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);

            fileNameValue.GetObjectData(info, new StreamingContext(context.State, 0));
            fileHashValue.GetObjectData(info, new StreamingContext(context.State, 1));
            fileSizeValue.GetObjectData(info, new StreamingContext(context.State, 2));
            languageIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            fileDataValue.GetObjectData(info, new StreamingContext(context.State, 4));
        }

        #endregion

        #region Implementation of ICloneable

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        object ICloneable.Clone()
        {
            // Delegates to the copy constructor, so a clone has fresh wrappers but default saved
            // and initialized flags.
            return new FullMetadataBinaryResource(this);
        }

        #endregion

        #region Implementation of IRevertibleChangeTracking

        /// <summary>
        /// A null property name in these arguments signals that every property may have changed,
        /// which is how RejectChanges and AcceptChanges announce a bulk update with a single pair
        /// of events.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // With nothing changed no events fire; otherwise one all-properties changing event
            // precedes reverting all five wrappers and one changed event follows, instead of five
            // per-property pairs.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);

                fileNameValue.RejectChanges();
                fileHashValue.RejectChanges();
                fileSizeValue.RejectChanges();
                languageIDValue.RejectChanges();
                fileDataValue.RejectChanges();

                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Same pattern as RejectChanges: listeners see one all-properties notification around
            // committing the current values of all five wrappers as their new baseline.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);

                fileNameValue.AcceptChanges();
                fileHashValue.AcceptChanges();
                fileSizeValue.AcceptChanges();
                languageIDValue.AcceptChanges();
                fileDataValue.AcceptChanges();

                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // Short-circuit OR, so the first changed wrapper decides the result and later
                // wrappers are not queried.
                return fileNameValue.IsChanged ||
                    fileHashValue.IsChanged ||
                    fileSizeValue.IsChanged ||
                    languageIDValue.IsChanged ||
                    fileDataValue.IsChanged;
            }
        }

        #endregion

        #region Implementation of IEditableObject

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Forwards to all five wrappers in the same order; BeginEdit, CancelEdit and EndEdit
            // raise no property events of their own, so bound views are not notified by these
            // calls.
            fileNameValue.BeginEdit();
            fileHashValue.BeginEdit();
            fileSizeValue.BeginEdit();
            languageIDValue.BeginEdit();
            fileDataValue.BeginEdit();
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            fileNameValue.CancelEdit();
            fileHashValue.CancelEdit();
            fileSizeValue.CancelEdit();
            languageIDValue.CancelEdit();
            fileDataValue.CancelEdit();
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            fileNameValue.EndEdit();
            fileHashValue.EndEdit();
            fileSizeValue.EndEdit();
            languageIDValue.EndEdit();
            fileDataValue.EndEdit();
        }

        #endregion

        #region INotifyPropertyChanged Support

        /// <exclude/>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe: build a combined delegate from the snapshot and publish it only
            // if the field still holds that snapshot; if another thread swapped it meanwhile,
            // CompareExchange returns the newer delegate and the loop retries with it.
            add
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler currentHandler = onPropertyChanged;

                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                        Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(
                        ref onPropertyChanged, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that is not
            // subscribed leaves the delegate list unchanged.
            remove
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler currentHandler = onPropertyChanged;

                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                        Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(
                        ref onPropertyChanged, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is subscribed; every setter,
        /// RejectChanges and AcceptChanges route through here.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (onPropertyChanged != null)
                onPropertyChanged(this, args);
        }

        /// <exclude/>
        public event PropertyChangingEventHandler PropertyChanging
        {
            // Identical compare-exchange scheme to the PropertyChanged accessors, applied to the
            // changing delegate.
            add
            {
                PropertyChangingEventHandler oldHandler;
                PropertyChangingEventHandler currentHandler = onPropertyChanging;

                do
                {
                    oldHandler = currentHandler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)
                        Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(
                        ref onPropertyChanging, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
            remove
            {
                PropertyChangingEventHandler oldHandler;
                PropertyChangingEventHandler currentHandler = onPropertyChanging;

                do
                {
                    oldHandler = currentHandler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)
                        Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(
                        ref onPropertyChanging, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
        }

        /// <summary>
        /// Called before a value is written, so handlers of PropertyChanging still read the old
        /// value.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (onPropertyChanging != null)
                onPropertyChanging(this, args);
        }

        #endregion

        #region IEntity Members

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            // Plain flag with no notification; it is serialized, but it is neither copied by the
            // copy constructor nor compared by Equals.
            get { return saved; }
            set { saved = value; }
        }
        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            get { return initialized; }
            set { initialized = value; }
        }

        #endregion

        #region Indexer

        /// <exclude/>
        public object this[string propertyName]
        {
            get
            {
                // Lookup by the property name constants; any other name, including one in another
                // letter case, throws ArgumentOutOfRangeException.
                return GetPropertyValue(propertyName);
            }
            set
            {
                // Goes through SetPropertyValue, which writes the wrapper directly, so unlike the
                // public setters no PropertyChanging or PropertyChanged event is raised and the
                // NotEqualsTo check is skipped.
                SetPropertyValue(propertyName, value);
            }
        }

        /// <exclude/>
        public bool IsPropertyChanged(string propertyName)
        {
            // Maps a name to the matching IsXChanged property; unknown names throw
            // ArgumentOutOfRangeException rather than returning false.
            switch (propertyName)
            {
                case fileNamePropertyName:
                    return IsFileNameChanged;
                case fileHashPropertyName:
                    return IsFileHashChanged;
                case fileSizePropertyName:
                    return IsFileSizeChanged;
                case languageIDPropertyName:
                    return IsLanguageIDChanged;
                case fileDataPropertyName:
                    return IsFileDataChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the wrapper value boxed as object, so FileSize and LanguageID come back as boxed
        /// long values.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case fileNamePropertyName:
                    return fileNameValue.Value;
                case fileHashPropertyName:
                    return fileHashValue.Value;
                case fileSizePropertyName:
                    return fileSizeValue.Value;
                case languageIDPropertyName:
                    return languageIDValue.Value;
                case fileDataPropertyName:
                    return fileDataValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Casts the object to the property type: a value of the wrong type throws
        /// InvalidCastException, and null for FileSize or LanguageID throws NullReferenceException
        /// on unboxing, while null is accepted for the string and byte array properties.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case fileNamePropertyName:
                    fileNameValue.Value = (string)value;
                    break;
                case fileHashPropertyName:
                    fileHashValue.Value = (string)value;
                    break;
                case fileSizePropertyName:
                    fileSizeValue.Value = (long)value;
                    break;
                case languageIDPropertyName:
                    languageIDValue.Value = (long)value;
                    break;
                case fileDataPropertyName:
                    fileDataValue.Value = (byte[])value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region IEquatable<FullMetadataBinaryResource> Members

        /// <exclude/>
        public override bool Equals(object other)
        {
            // Any object that is not this type becomes null through the as cast and so compares
            // unequal.
            return Equals(other as FullMetadataBinaryResource);
        }
        /// <exclude/>
        public bool Equals(FullMetadataBinaryResource other)
        {
            // Compares the wrappers field by field and returns false at the first mismatch; the
            // saved and initialized flags are not part of equality.
            if (other == null)
                return false;
            if (!other.fileNameValue.Equals(fileNameValue))
                return false;
            if (!other.fileHashValue.Equals(fileHashValue))
                return false;
            if (!other.fileSizeValue.Equals(fileSizeValue))
                return false;
            if (!other.languageIDValue.Equals(languageIDValue))
                return false;
            if (!other.fileDataValue.Equals(fileDataValue))
                return false;
            return true;
        }

        #endregion

        #region GetHashcode

        /// <exclude/>
        public override int GetHashCode()
        {
            // XORs a fixed seed with the five wrapper hashes; since the hash follows mutable
            // values, an instance's hash changes when any property is set, so it should not be
            // mutated while stored as a key in a hashed collection.
            return 19088743 ^
                fileNameValue.GetHashCode() ^
                fileHashValue.GetHashCode() ^
                fileSizeValue.GetHashCode() ^
                languageIDValue.GetHashCode() ^
                fileDataValue.GetHashCode();
        }

        #endregion

        #region IClassed Members

        /// <summary>
        /// Cached argument objects so each setter reuses one instance; the literal names here must
        /// stay identical to the property name constants and the property names.
        /// </summary>
        private static PropertyChangingEventArgs fileNamePropertyChangingArgs = new PropertyChangingEventArgs("FileName");
        private static PropertyChangedEventArgs fileNamePropertyChangedArgs = new PropertyChangedEventArgs("FileName");
        private static PropertyChangingEventArgs fileHashPropertyChangingArgs = new PropertyChangingEventArgs("FileHash");
        private static PropertyChangedEventArgs fileHashPropertyChangedArgs = new PropertyChangedEventArgs("FileHash");
        private static PropertyChangingEventArgs fileSizePropertyChangingArgs = new PropertyChangingEventArgs("FileSize");
        private static PropertyChangedEventArgs fileSizePropertyChangedArgs = new PropertyChangedEventArgs("FileSize");
        private static PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs("LanguageID");
        private static PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs("LanguageID");
        private static PropertyChangingEventArgs fileDataPropertyChangingArgs = new PropertyChangingEventArgs("FileData");
        private static PropertyChangedEventArgs fileDataPropertyChangedArgs = new PropertyChangedEventArgs("FileData");

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
        {
            // Returns StaticClassDescriptor, which builds a new descriptor object on every read,
            // so two reads are distinct instances.
            get { return StaticClassDescriptor; }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.ComponentModel.Composition.Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get 
            {
                // TableName and MapObjectName name different objects; the Table attribute on the
                // class uses the MapObjectName value, so LINQ to SQL queries go against that
                // object.
                return new ClassDescriptor
                {
                    Name = "FullMetadataBinaryResource",
                    Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource"),
                    Type = typeof(FullMetadataBinaryResource),
                    ImplementedInterfaces = new List<string>
                    {
                        "IPersistentFile",
                    },
                    TableName = "KERNEL.FULL_BIN_RESOURCES",
                    MapObjectName = "KERNEL.VFULL_BIN_RESOURCES",
                    Comments = "Full compiled metadata resources.",
                    Guid = new Guid("8f752c95-c5b6-e0dc-3129-1dd33736f5ea"),
                    DisplayFormat = ValueDisplayFormat,
                    FilterProperties = new List<string> 
                    { 
                        fileNamePropertyName,
                        fileHashPropertyName,
                        fileSizePropertyName,
                        languageIDPropertyName,
                    },
                    IsKernel = true,
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<ScalarPropertyDescriptor>
                    {
                        new ScalarPropertyDescriptor
                        {
                            // IsPrimaryKey and IsRequired here mirror the Column attribute on
                            // FileName (IsPrimaryKey = true, CanBeNull = false); the two must be
                            // kept in agreement when either changes.
                            Name = fileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_FileName"),
                            Type = PropertyTypes.String,
                            ColumnName = "FILE_NAME",
                            DefaultValue = string.Empty,
                            Comments = "File name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true,
                        },
                        new ScalarPropertyDescriptor
                        {
                            Name = fileHashPropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_FileHash"),
                            Type = PropertyTypes.String,
                            ColumnName = "FILE_HASH",
                            DefaultValue = string.Empty,
                            Comments = "File hash.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = false,
                        },
                        new ScalarPropertyDescriptor
                        {
                            Name = fileSizePropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_FileSize"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "FILE_SIZE",
                            DefaultValue = string.Empty,
                            Comments = "File size.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = false,
                        },
                        new ScalarPropertyDescriptor
                        {
                            Name = languageIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_LanguageID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "LANG_ID",
                            DefaultValue = string.Empty,
                            Comments = "Language identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = false,
                        },
                        new ScalarPropertyDescriptor
                        {
                            Name = fileDataPropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_FileData"),
                            Type = PropertyTypes.Binary,
                            ColumnName = "FILE_DATA",
                            DefaultValue = string.Empty,
                            Comments = "File data.",
                            StringSize = 0,
                            IsRequired = false,
                            IsPrimaryKey = false,
                        },
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            // Every lookup entry uses ID 0 and they are distinguished only by
                            // Name; as with the filter list, FileData has no lookup entry.
                            ID = 0,
                            Name = fileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_Lookup__FileName"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = fileHashPropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_Lookup__FileHash"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = fileSizePropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_Lookup__FileSize"),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = languageIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(FullMetadataBinaryResource).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinaryResource_Lookup__LanguageID"),
                            Comments = null,
                        },
                    }
                };
            }
        }

        #endregion

        #region Additional Utility Methods

        /// <summary>
        /// Returns a formatted string based on the Display Format property.
        /// </summary>
        public override string ToString()
        {
            // Fills the ValueDisplayFormat placeholders from this instance; only a FormatException
            // is caught, so any other exception from FormatWith reaches the caller.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // Writes the full exception to trace listeners and returns a readable message
                // instead of throwing, so ToString stays usable from debuggers and UI bindings.
                Trace.WriteLine(ex.ToString());
                return "FullMetadataBinaryResource.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        /// <summary>
        /// Creates a compiled resource instance from a file.
        /// </summary>
        /// <param name="fileName">The path of the compiled metadata resource file.</param>
        /// <returns>A <see cref="FullMetadataBinaryResource"/> instance wrapping the file.</returns>
        public static FullMetadataBinaryResource FromFile(string fileName)
        {
            // The object initializer stores only the file's name without its directory, so
            // "dir/a.bin" becomes "a.bin", and loads the whole file into memory; a missing or
            // unreadable file throws from File.ReadAllBytes before any instance is returned.
            var compiledResource = new FullMetadataBinaryResource
            {
                FileName = System.IO.Path.GetFileName(fileName),
                FileData = System.IO.File.ReadAllBytes(fileName)
            };
            
            // Must come after FileData is assigned, because both the size and the hash are derived
            // from the loaded bytes; for a 2048-byte file FileSize becomes 2048.
            compiledResource.FileSize = compiledResource.FileData.Length;
            // The hash is computed over the same bytes held in FileData, so FileHash always
            // describes the loaded content rather than the file as it may later change on disk.
            compiledResource.FileHash = Ultima.Toolbox.HashUtilities.ComputeHash(compiledResource.FileData);

            // Every property was assigned through its setter, so the new instance may report its
            // properties as changed until AcceptChanges is called; Saved remains false.
            return compiledResource;
        }

        #endregion
    }
}
