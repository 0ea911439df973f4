/*
 * Holds one client module assembly record (its ID, owning module ID, file name, size, binary
 * contents and hash string) plus a list of metadata tags, mapped by LINQ to SQL attributes onto
 * KERNEL.VCLIENT_ASSEMBLIES. Every column lives in an EditableValue wrapper, so change tracking,
 * the edit transaction, serialization, equality and hashing all call the same member on each of
 * the six wrappers in a fixed order, and on Tags where it takes part. Property setters raise
 * PropertyChanging before the write and PropertyChanged after it, while the string indexer writes
 * the wrappers directly and raises no events. Two static members build the same type descriptor,
 * one returned by StaticClassDescriptor and one by ID lookup, and both are exported through MEF
 * contracts. A dictionary-list store exposes Tags by name, and a link-table store rejects every
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Composition;
using Ultima;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
    /// <summary>
    /// Represents an instance of the ClientAssembly kernel class.
    /// </summary>
    [Serializable, Table(Name = "KERNEL.VCLIENT_ASSEMBLIES")]
    [LocalizedDisplayName(typeof(ClientAssembly), "Ultima.Metadata.Classes.Resources", "ClientAssembly")]
    public class ClientAssembly : IPersistentFile, IDictionaryRecord, IBusinessObject, IEquatable<ClientAssembly>
    {
        #region Private Fields

        /// <summary>
        /// Property-name keys shared by IsPropertyChanged, GetPropertyValue, SetPropertyValue and
        /// both descriptors. They must stay const because C# accepts only constants as switch case
        /// labels. Each value matches the public property it selects and the name in that
        /// property's cached event arguments.
        /// </summary>
        private const string idPropertyName = "ID";
        /// <summary>
        /// Selects ModuleID, whose database column is MODULE_OBJ_ID rather than the key itself, so
        /// the descriptors set ColumnName separately for it.
        /// </summary>
        private const string moduleIDPropertyName = "ModuleID";
        private const string fileNamePropertyName = "FileName";
        private const string fileSizePropertyName = "FileSize";
        /// <summary>
        /// FileData is the only key left out of the descriptors' FilterProperties list, although
        /// the indexer and IsPropertyChanged accept it like the others.
        /// </summary>
        private const string fileDataPropertyName = "FileData";
        /// <summary>
        /// FileHash is the last key in every switch and descriptor list, which keeps the six
        /// columns in one consistent order throughout the class.
        /// </summary>
        private const string fileHashPropertyName = "FileHash";

        /// <summary>
        /// Backing wrappers for the six columns. Change flags, accept and reject, edit begin,
        /// cancel and end, serialization, equality and hashing all go through these rather than
        /// through raw values, so a new column needs a wrapper plus a line in each of those
        /// members.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<long> moduleIDValue;
        private EditableValue<string> fileNameValue;
        private EditableValue<long> fileSizeValue;
        /// <summary>
        /// FileData is the only nullable column (CanBeNull true on FILE_DATA, IsRequired false in
        /// the descriptors), so this wrapper may hold null.
        /// </summary>
        private EditableValue<byte[]> fileDataValue;
        private EditableValue<string> fileHashValue;

        #endregion

        #region Column Properties

        /// <summary>
        /// Gets or sets the value of the unique internal ID column.
        /// </summary>
        [Browsable(true)]
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(ClientAssembly), "Ultima.Metadata.Classes.Resources", "ClientAssembly_ID")]
        public long ID
        {
            // Reads the wrapper's current value; the modified flag is exposed separately through
            // IsIDChanged.
            get { return idValue.Value; }
            set
            {
                // Events fire only when NotEqualsTo reports a difference, so assigning the same ID
                // a second time raises nothing. PropertyChanging is raised before the write so
                // handlers still read the old value, and PropertyChanged after it so they read the
                // new one; swapping these steps would hand both events the same value.
                if (idValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the ModuleObject reference column.
        /// </summary>
        /// <remarks>
        /// Module this assembly belongs to.
        /// </remarks>
        [Browsable(true)]
        [Column(Name = "MODULE_OBJ_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(ClientAssembly), "Ultima.Metadata.Classes.Resources", "ClientAssembly_ModuleID")]
        public long ModuleID
        {
            get { return moduleIDValue.Value; }
            set
            {
                // ModuleID uses the same guarded changing, write, changed sequence as ID and
                // refers to the owning module through MODULE_OBJ_ID.
                if (moduleIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(moduleIDPropertyChangingArgs);
                    moduleIDValue.Value = value;
                    OnPropertyChanged(moduleIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the FileName string column.
        /// </summary>
        /// <remarks>
        /// Maximum length is unlimited.
        /// Assembly file name.
        /// </remarks>
        [Browsable(true)]
        [Column(Name = "FILE_NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(ClientAssembly), "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileName")]
        public string FileName
        {
            get { return fileNameValue.Value; }
            set
            {
                // File name changes go through NotEqualsTo like the other columns; this setter
                // does no checks on the string itself.
                if (fileNameValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(fileNamePropertyChangingArgs);
                    fileNameValue.Value = value;
                    OnPropertyChanged(fileNamePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the FileSize integer column.
        /// </summary>
        /// <remarks>
        /// Assembly file size.
        /// </remarks>
        [Browsable(true)]
        [Column(Name = "FILE_SIZE", CanBeNull = false)]
        [LocalizedDisplayName(typeof(ClientAssembly), "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileSize")]
        public long FileSize
        {
            get { return fileSizeValue.Value; }
            set
            {
                // FileSize is not derived from FileData here: setting FileData leaves FileSize and
                // FileHash as they were, so the three values stay consistent only if the caller
                // assigns all of them.
                if (fileSizeValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(fileSizePropertyChangingArgs);
                    fileSizeValue.Value = value;
                    OnPropertyChanged(fileSizePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the FileData binary column.
        /// </summary>
        /// <remarks>
        /// Assembly file contents.
        /// </remarks>
        [Browsable(true)]
        [Column(Name = "FILE_DATA", CanBeNull = true)]
        [LocalizedDisplayName(typeof(ClientAssembly), "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileData")]
        public byte[] FileData
        {
            get { return fileDataValue.Value; }
            set
            {
                // NotEqualsTo decides whether a new array counts as a change. Changing bytes
                // inside the array already held does not pass through this setter and raises no
                // event.
                if (fileDataValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(fileDataPropertyChangingArgs);
                    fileDataValue.Value = value;
                    OnPropertyChanged(fileDataPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the FileHash string column.
        /// </summary>
        /// <remarks>
        /// MD5-hash of the file contents.
        /// </remarks>
        [Browsable(true)]
        [Column(Name = "FILE_HASH", CanBeNull = false)]
        [LocalizedDisplayName(typeof(ClientAssembly), "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileHash")]
        public string FileHash
        {
            get { return fileHashValue.Value; }
            set
            {
                // FileHash is a plain string supplied by the caller; no hashing of FileData
                // happens in this class.
                if (fileHashValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(fileHashPropertyChangingArgs);
                    fileHashValue.Value = value;
                    OnPropertyChanged(fileHashPropertyChangedArgs);
                }
            }
        }

        #endregion

        #region Dictionary Lists

        /// <summary>
        /// Gets the value of the Tag list.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags { get; private set; }
        #endregion

        #region Modified Flags

        /// <summary>
        /// Indicates whether the ID property had been modified since it was last loaded or saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged { get { return idValue.IsChanged; } }

        /// <summary>
        /// Indicates whether the ModuleID property had been modified since it was last loaded or saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsModuleIDChanged { get { return moduleIDValue.IsChanged; } }

        /// <summary>
        /// Indicates whether the FileName property had been modified since it was last loaded or saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsFileNameChanged { get { return fileNameValue.IsChanged; } }

        /// <summary>
        /// Indicates whether the FileSize property had been modified since it was last loaded or saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsFileSizeChanged { get { return fileSizeValue.IsChanged; } }

        /// <summary>
        /// Indicates whether the FileData property had been modified since it was last loaded or saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsFileDataChanged { get { return fileDataValue.IsChanged; } }

        /// <summary>
        /// Indicates whether the FileHash property had been modified since it was last loaded or saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsFileHashChanged { get { return fileHashValue.IsChanged; } }


        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of ClientAssembly.
        /// </summary>
        public ClientAssembly()
        {
            // Tags starts empty, and every ListChanged notification it raises is forwarded as
            // PropertyChanged named "Tags", so binding clients see list edits as a property change
            // of this object.
            Tags = new DictionaryTable<MetadataTag>();
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
        }

        /// <summary>
        /// Initializes a new instance of ClientAssembly.
        /// </summary>
        public ClientAssembly(ClientAssembly other)
            : this()
        {
            // With a null source, only the empty Tags list from this() is set; the value wrappers
            // are not assigned by this constructor.
            if (other != null)
            {
                // Each wrapper is built from the source's wrapper, so the copy is made from the
                // whole wrapper and not only from its current value. Saved and initialized are not
                // copied and stay false.
                idValue = new EditableValue<long>(other.idValue);
                moduleIDValue = new EditableValue<long>(other.moduleIDValue);
                fileNameValue = new EditableValue<string>(other.fileNameValue);
                fileSizeValue = new EditableValue<long>(other.fileSizeValue);
                fileDataValue = new EditableValue<byte[]>(other.fileDataValue);
                fileHashValue = new EditableValue<string>(other.fileHashValue);
                // A fresh list replaces the one created by this(). That earlier list is dropped
                // together with its ListChanged subscription, which is why the handler is attached
                // again below.
                Tags = new DictionaryTable<MetadataTag>();
                // Each tag goes through the MetadataTag copy constructor, so the new object and
                // its source hold separate tag instances.
                Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                // Subscribing after CopyFrom means filling the copied list raises no
                // PropertyChanged("Tags") through this handler.
                Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));

            }
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The serialization info object.</param>
        /// <param name="context">The serialization context.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected ClientAssembly(
                SerializationInfo info,
                StreamingContext context)
        {
            // Restores the Saved and Initialized flags under the same "S" and "I" keys
            // GetObjectData writes. This constructor does not call this(), so Tags comes only from
            // the serialized data.
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // Each wrapper is read with a StreamingContext whose additional context is its index 0
            // to 5. The index for a column must be the same here and in GetObjectData, because
            // that context is all the two sides share to tell the six wrappers apart.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            moduleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            fileNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            fileSizeValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
            fileDataValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 4));
            fileHashValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
            // The tag list is restored as one object, then the same ListChanged forwarding the
            // other constructors use is attached to it.
            Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
        }

        /// <summary>
        /// Serialization method.
        /// </summary>
        /// <param name="info">The serialization info object.</param>
        /// <param name="context">The serialization context.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the two flags, then the six wrappers in ID, ModuleID, FileName, FileSize,
            // FileData, FileHash order, each tagged with its index, then the whole Tags list; the
            // deserialization constructor reads the same keys and indexes.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            moduleIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            fileNameValue.GetObjectData(info, new StreamingContext(context.State, 2));
            fileSizeValue.GetObjectData(info, new StreamingContext(context.State, 3));
            fileDataValue.GetObjectData(info, new StreamingContext(context.State, 4));
            fileHashValue.GetObjectData(info, new StreamingContext(context.State, 5));
            info.AddValue("Tags", Tags);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Cloning delegates to the copy constructor, which gives new wrappers and new MetadataTag
        /// objects; Saved and initialized start out false on the clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return new ClientAssembly(this);
        }

        #endregion

        #region IChangeTracking Members

        /// <summary>
        /// Rejects all pending changes, reverting to the original state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Nothing happens, not even events, when neither a wrapper nor Tags reports a change.
            // Otherwise one event pair with a null property name brackets the whole revert, so
            // listeners refresh once instead of once per column.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                moduleIDValue.RejectChanges();
                fileNameValue.RejectChanges();
                fileSizeValue.RejectChanges();
                fileDataValue.RejectChanges();
                fileHashValue.RejectChanges();
                // Tags is reverted together with the columns, so RejectChanges also undoes pending
                // tag list edits.
                Tags.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);

            }
        }

        /// <summary>
        /// Accepts pending changes, advancing the object state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Mirrors RejectChanges with the same IsChanged guard and single event pair, but
            // commits each wrapper and the tag list instead of reverting them.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                moduleIDValue.AcceptChanges();
                fileNameValue.AcceptChanges();
                fileSizeValue.AcceptChanges();
                fileDataValue.AcceptChanges();
                fileHashValue.AcceptChanges();
                // Committing Tags here means a later RejectChanges cannot undo tag edits made
                // before this call.
                Tags.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Returns true if any properties were modified since the object was created, 
        /// been accepted with AcceptChanges, or rejected with RejectChanges.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // The non-short-circuit | reads every wrapper's IsChanged, though the result is
                // the same as with ||. Tags counts too, so a tag edit alone makes the object
                // changed, even though IsPropertyChanged has no entry for Tags.
                return idValue.IsChanged | 
                       moduleIDValue.IsChanged | 
                       fileNameValue.IsChanged | 
                       fileSizeValue.IsChanged | 
                       fileDataValue.IsChanged | 
                       fileHashValue.IsChanged | 
                       Tags.IsChanged;
            }
        }


        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Replicates value of each property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Only the six column wrappers enter the edit; Tags takes no part in BeginEdit,
            // CancelEdit or EndEdit, so tag edits made during an edit are kept after CancelEdit.
            // No property events are raised here.
            idValue.BeginEdit();
            moduleIDValue.BeginEdit();
            fileNameValue.BeginEdit();
            fileSizeValue.BeginEdit();
            fileDataValue.BeginEdit();
            fileHashValue.BeginEdit();

        }

        /// <summary>
        /// Discards replicated value of each property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Cancels each wrapper in the same order as BeginEdit. No PropertyChanging or
            // PropertyChanged is raised, so bound views are not notified when a cancel restores
            // values.
            idValue.CancelEdit();
            moduleIDValue.CancelEdit();
            fileNameValue.CancelEdit();
            fileSizeValue.CancelEdit();
            fileDataValue.CancelEdit();
            fileHashValue.CancelEdit();

        }

        /// <summary>
        /// Discards replicated value of each property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ends the edit on each column wrapper; like CancelEdit it raises no events and leaves
            // Tags alone.
            idValue.EndEdit();
            moduleIDValue.EndEdit();
            fileNameValue.EndEdit();
            fileSizeValue.EndEdit();
            fileDataValue.EndEdit();
            fileHashValue.EndEdit();

        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Multicast delegate behind the PropertyChanged event; the custom accessors below update
        /// it without a lock.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Notifies clients that a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free add: take a snapshot, combine the new handler into it, and let
                // CompareExchange store the result only if the field still holds that snapshot.
                // CompareExchange returns the value the field had before the call, so a mismatch
                // means another thread changed it first and the loop retries from that newer
                // value. Example: with handler A stored, adding B stores A+B when nothing
                // interferes; if C was added meanwhile, the first try returns A+C and fails, and
                // the second stores A+C+B.
                var handler = propertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    var desired = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange(ref propertyChanged, desired, comparand);
                } while ((object)handler != (object)comparand);
            }
            remove
            {
                // Same retry loop for removal. Delegate.Remove returns its input unchanged when
                // the handler is not in it, and null once the last handler is removed.
                var handler = propertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    var desired = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange(ref propertyChanged, desired, comparand);
                } while ((object)handler != (object)comparand);
            }
        }
        /// <summary>
        /// Raises PropertyChanged synchronously on the caller's thread, and only when at least one
        /// handler is attached.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (propertyChanged != null)
            {
                propertyChanged(this, args);
            }
        }

        #endregion

        #region INotifyPropertyChanging Members

        /// <summary>
        /// Same layout as propertyChanged, for the event raised before each write.
        /// </summary>
        private PropertyChangingEventHandler propertyChanging;
        /// <summary>
        /// Notifies clients that a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                // Identical compare-and-swap loop to the PropertyChanged add accessor, applied to
                // propertyChanging.
                var handler = propertyChanging;
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = handler;
                    var desired = (PropertyChangingEventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange(ref propertyChanging, desired, comparand);
                } while ((object)handler != (object)comparand);
            }
            remove
            {
                // Removal loop for propertyChanging, retrying until no other thread has replaced
                // the snapshot in between.
                var handler = propertyChanging;
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = handler;
                    var desired = (PropertyChangingEventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange(ref propertyChanging, desired, comparand);
                } while ((object)handler != (object)comparand);
            }
        }
        /// <summary>
        /// Invoked by the setters before a value changes, and by AcceptChanges and RejectChanges
        /// with a null name before the bulk update.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (propertyChanging != null)
            {
                propertyChanging(this, args);
            }
        }

        #endregion

        #region IPersistentType Members

        /// <summary>
        /// Backing flag for Saved. Besides this property, only serialization reads or writes it;
        /// AcceptChanges does not set it, so committing changes does not mark the object as saved.
        /// </summary>
        private bool saved;
        /// <summary>
        /// Gets or sets the value indicating whether this object is marked as Saved in the object store.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get { return saved; }
            set { saved = value; }
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Backing flag for the explicit IEntity.Initialized, which keeps it off the class's public
        /// members; it is serialized under "I" together with Saved.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Gets or sets the value indicating whether this object had been initialized by the object store.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            get { return initialized; }
            set { initialized = value; }
        }

        #endregion

        #region Properties by Index

        /// <summary>
        /// Gets or sets the value of the property, given its name.
        /// </summary>
        /// <param name="propertyName">
        /// ClientAssembly metadata property name.
        /// </param>
        /// <returns>
        /// Value of the metadata property.
        /// </returns>
        public object this[string propertyName]
        {
            // The indexer's getter delegates to GetPropertyValue, so the numeric columns come back
            // boxed as long.
            get { return GetPropertyValue(propertyName); }
            // The indexer's setter writes straight into the wrappers through SetPropertyValue,
            // skipping the NotEqualsTo check and raising neither PropertyChanging nor
            // PropertyChanged.
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Provides an indication whether the property was changed.
        /// </summary>
        /// <param name="propertyName">
        /// ClientAssembly metadata property name.
        /// </param>
        /// <returns>
        /// True if property was changed, false otherwise.
        /// </returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // Maps a name to its IsXChanged flag. Matching is case-sensitive, and "Tags" or any
            // other unknown name throws ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case moduleIDPropertyName:
                    return IsModuleIDChanged;
                case fileNamePropertyName:
                    return IsFileNameChanged;
                case fileSizePropertyName:
                    return IsFileSizeChanged;
                case fileDataPropertyName:
                    return IsFileDataChanged;
                case fileHashPropertyName:
                    return IsFileHashChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the raw wrapper value for a column name; it accepts the same six names as
        /// IsPropertyChanged.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return idValue.Value;
                case moduleIDPropertyName:
                    return moduleIDValue.Value;
                case fileNamePropertyName:
                    return fileNameValue.Value;
                case fileSizePropertyName:
                    return fileSizeValue.Value;
                case fileDataPropertyName:
                    return fileDataValue.Value;
                case fileHashPropertyName:
                    return fileHashValue.Value;
                default:
                    // Unknown names, including "Tags", throw instead of returning null, so a null
                    // result always means the column itself holds null.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // These casts are unboxing conversions, so the argument must be a boxed long
                    // exactly: a boxed int such as 5 throws InvalidCastException rather than being
                    // widened, and null throws NullReferenceException for the long columns while
                    // the string and byte[] columns accept it.
                    idValue.Value = (long)value;
                    break;
                case moduleIDPropertyName:
                    moduleIDValue.Value = (long)value;
                    break;
                case fileNamePropertyName:
                    fileNameValue.Value = (string)value;
                    break;
                case fileSizePropertyName:
                    fileSizeValue.Value = (long)value;
                    break;
                case fileDataPropertyName:
                    fileDataValue.Value = (byte[])value;
                    break;
                case fileHashPropertyName:
                    fileHashValue.Value = (string)value;
                    break;
                // An unknown name throws before anything is written.
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region Value Equality

        /// <summary>
        /// Compares values of the specified ClientAssembly object with this object.
        /// </summary>
        public override bool Equals(Object other)
        {
            // The as cast turns null and objects of other types into null, which the typed
            // overload answers with false.
            return Equals(other as ClientAssembly);
        }

        /// <summary>
        /// Compares values of the specified ClientAssembly object with this object.
        /// </summary>
        public bool Equals(ClientAssembly other)
        {
            // Value equality: all six wrappers must be equal through their own Equals, and the tag
            // lists must match. The order of the checks only decides which mismatch ends the
            // comparison first.
            if (other == null)
            {
                return false;
            }
            if (!other.idValue.Equals(idValue))
            {
                return false;
            }
            if (!other.moduleIDValue.Equals(moduleIDValue))
            {
                return false;
            }
            if (!other.fileNameValue.Equals(fileNameValue))
            {
                return false;
            }
            if (!other.fileSizeValue.Equals(fileSizeValue))
            {
                return false;
            }
            if (!other.fileDataValue.Equals(fileDataValue))
            {
                return false;
            }
            if (!other.fileHashValue.Equals(fileHashValue))
            {
                return false;
            }
            // Both lists null counts as equal; exactly one null makes the objects unequal.
            if ((other.Tags == null) != (Tags == null))
            {
                return false;
            }
            if (other.Tags != null)
            {
                // Comparing counts first skips walking the lists when their lengths differ.
                if (other.Tags.Count != Tags.Count)
                {
                    return false;
                }
                // SequenceEqual compares tags pairwise in list order using MetadataTag's equality,
                // so the same tags in a different order make the objects unequal.
                if (!other.Tags.SequenceEqual(Tags))
                {
                    return false;
                }

            }
            // Reached only when every column matches and the tag lists are both null or equal
            // element by element.
            return true;
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // XORs a fixed seed with each column wrapper's hash. Tags is left out, which still
            // agrees with Equals, since objects with equal columns but different tags may share a
            // hash. XOR cancels equal inputs: two wrappers with the same hash h add h ^ h, which
            // is 0. The result changes whenever a column value changes.
            return 19088743
                    ^ idValue.GetHashCode()
                    ^ moduleIDValue.GetHashCode()
                    ^ fileNameValue.GetHashCode()
                    ^ fileSizeValue.GetHashCode()
                    ^ fileDataValue.GetHashCode()
                    ^ fileHashValue.GetHashCode();

        }
        #endregion

        #region Class Descriptor
        /// <summary>
        /// Gets the metadata describing the type.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            // Instance access to the same descriptor as the static property; each read builds a
            // new descriptor object.
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Gets the metadata describing the type.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Builds a fresh descriptor on every call, so two reads return different
                // instances. The Table attribute on the class names the object in MapObjectName,
                // while TableName holds the other table name. ID 110 is the value
                // GetDescriptorByID answers to, and DisplayFormat reuses ValueDisplayFormat, so
                // the descriptor and ToString share one format.
                return new DictionaryDescriptor
                {
                    ID = 110L,
                    Name = "ClientAssembly",
                    Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                "Ultima.Metadata.Classes.Resources", "ClientAssembly"),
                    Type = typeof(ClientAssembly),
                    ImplementedInterfaces = new List<string> 
                        {
                            "IPersistentFile",
                            "IDictionaryRecord"
                        },
                    TableName = "KERNEL.CLIENT_ASSEMBLIES",
                    MapObjectName = "KERNEL.VCLIENT_ASSEMBLIES",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = @"Client module assembly.",
                    Guid = new Guid("7e220a3d-1586-a921-30d0-de81e82bcc3c"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = true,
                    DefaultSearchProperty = fileNamePropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>
                    {
                        idPropertyName,
                        moduleIDPropertyName,
                        fileNamePropertyName,
                        fileSizePropertyName,
                        fileHashPropertyName
                    },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            // The property descriptors all use ID 0 and list the six columns in
                            // field order. ColumnName for ID is the key constant itself, while the
                            // others give the database column from their Column attributes;
                            // FileData alone has IsRequired false, matching its CanBeNull true
                            // column.
                            ID = 0L,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_ID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = idPropertyName,
                            DefaultValue = string.Empty,
                            Comments = @"Assembly ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = moduleIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_ModuleID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "MODULE_OBJ_ID",
                            DefaultValue = string.Empty,
                            Comments = @"Module this assembly belongs to.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = fileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileName"),
                            Type = PropertyTypes.String,
                            ColumnName = "FILE_NAME",
                            DefaultValue = string.Empty,
                            Comments = @"Assembly file name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = fileSizePropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileSize"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "FILE_SIZE",
                            DefaultValue = string.Empty,
                            Comments = @"Assembly file size.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = fileDataPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileData"),
                            Type = PropertyTypes.Data,
                            ColumnName = "FILE_DATA",
                            DefaultValue = string.Empty,
                            Comments = @"Assembly file contents.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = fileHashPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileHash"),
                            Type = PropertyTypes.String,
                            ColumnName = "FILE_HASH",
                            DefaultValue = string.Empty,
                            Comments = @"MD5-hash of the file contents.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                    },
                    Lists = new List<DictionaryListDescriptor>
                    {
                        new DictionaryListDescriptor
                        {
                            // Describes the Tags list: Type names the item class as a string,
                            // OtherKey matches the Association attribute on Tags, and the item
                            // descriptor comes through a delegate, so MetadataTag's descriptor is
                            // built only when that delegate is called.
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = @"Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            // Lookup properties are limited to ID and FileName, each with its own
                            // lookup caption resource.
                            ID = 0L,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_Lookup__ID"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0L,
                            Name = fileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                        "Ultima.Metadata.Classes.Resources", "ClientAssembly_Lookup__FileName"),
                            Comments = null
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Exported under the DescriptorLocator contract, so a MEF consumer can ask for a
        /// descriptor by ID even though the method is private.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Only ID 110 is recognized. It builds a descriptor with the same content as
            // StaticClassDescriptor, so an edit to one has to be repeated in the other to keep
            // both lookups in agreement.
            switch (id)
            {
                case 110L:
                    return new DictionaryDescriptor
                            {
                                ID = 110L,
                                Name = "ClientAssembly",
                                Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                            "Ultima.Metadata.Classes.Resources", "ClientAssembly"),
                                Type = typeof(ClientAssembly),
                                ImplementedInterfaces = new List<string> 
                                    {
                                        "IPersistentFile",
                                        "IDictionaryRecord"
                                    },
                                TableName = "KERNEL.CLIENT_ASSEMBLIES",
                                MapObjectName = "KERNEL.VCLIENT_ASSEMBLIES",
                                SequenceName = "KERNEL.OBJECTS_SEQ",
                                Comments = @"Client module assembly.",
                                Guid = new Guid("7e220a3d-1586-a921-30d0-de81e82bcc3c"),
                                DisplayFormat = ValueDisplayFormat,
                                IsCached = false,
                                IsSmall = false,
                                IsKernel = true,
                                TransparentTranslation = false,
                                NotificationEnabled = true,
                                DefaultSearchProperty = fileNamePropertyName,
                                ParentProperty = string.Empty,
                                FilterProperties = new List<string>
                                {
                                    idPropertyName,
                                    moduleIDPropertyName,
                                    fileNamePropertyName,
                                    fileSizePropertyName,
                                    fileHashPropertyName
                                },
                                IconName = null,
                                LargeIconName = null,
                                Icon = null,
                                LargeIcon = null,
                                Properties = new List<DictionaryPropertyDescriptor>
                                {
                                    new DictionaryPropertyDescriptor
                                    {
                                        // These property entries repeat StaticClassDescriptor's
                                        // field for field, including IsRequired false for FileData
                                        // only.
                                        ID = 0L,
                                        Name = idPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_ID"),
                                        Type = PropertyTypes.Integer,
                                        ColumnName = idPropertyName,
                                        DefaultValue = string.Empty,
                                        Comments = @"Assembly ID.",
                                        StringSize = 0,
                                        IsRequired = true,
                                        IsTranslatable = false
                                    },
                                    new DictionaryPropertyDescriptor
                                    {
                                        ID = 0L,
                                        Name = moduleIDPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_ModuleID"),
                                        Type = PropertyTypes.Integer,
                                        ColumnName = "MODULE_OBJ_ID",
                                        DefaultValue = string.Empty,
                                        Comments = @"Module this assembly belongs to.",
                                        StringSize = 0,
                                        IsRequired = true,
                                        IsTranslatable = false
                                    },
                                    new DictionaryPropertyDescriptor
                                    {
                                        ID = 0L,
                                        Name = fileNamePropertyName,
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileName"),
                                        Type = PropertyTypes.String,
                                        ColumnName = "FILE_NAME",
                                        DefaultValue = string.Empty,
                                        Comments = @"Assembly file name.",
                                        StringSize = 0,
                                        IsRequired = true,
                                        IsTranslatable = false
                                    },
                                    new DictionaryPropertyDescriptor
                                    {
                                        ID = 0L,
                                        Name = fileSizePropertyName,
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileSize"),
                                        Type = PropertyTypes.Integer,
                                        ColumnName = "FILE_SIZE",
                                        DefaultValue = string.Empty,
                                        Comments = @"Assembly file size.",
                                        StringSize = 0,
                                        IsRequired = true,
                                        IsTranslatable = false
                                    },
                                    new DictionaryPropertyDescriptor
                                    {
                                        ID = 0L,
                                        Name = fileDataPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileData"),
                                        Type = PropertyTypes.Data,
                                        ColumnName = "FILE_DATA",
                                        DefaultValue = string.Empty,
                                        Comments = @"Assembly file contents.",
                                        StringSize = 0,
                                        IsRequired = false,
                                        IsTranslatable = false
                                    },
                                    new DictionaryPropertyDescriptor
                                    {
                                        ID = 0L,
                                        Name = fileHashPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_FileHash"),
                                        Type = PropertyTypes.String,
                                        ColumnName = "FILE_HASH",
                                        DefaultValue = string.Empty,
                                        Comments = @"MD5-hash of the file contents.",
                                        StringSize = 0,
                                        IsRequired = true,
                                        IsTranslatable = false
                                    }
                                },
                                Lists = new List<DictionaryListDescriptor>
                                {
                                    new DictionaryListDescriptor
                                    {
                                        // Same Tags list entry as in StaticClassDescriptor, with
                                        // the item descriptor again fetched through a delegate.
                                        Name = "Tags",
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_Tags"),
                                        Type = "MetadataTag",
                                        OtherKey = "RefObjectID",
                                        Comments = @"Metadata tags.",
                                        GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                                    }
                                },
                                LookupProperties = new List<LookupPropertyDescriptor>
                                {
                                    new LookupPropertyDescriptor
                                    {
                                        // Same two lookup properties, ID and FileName, as the
                                        // static descriptor.
                                        ID = 0L,
                                        Name = idPropertyName,
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_Lookup__ID"),
                                        Comments = null
                                    },
                                    new LookupPropertyDescriptor
                                    {
                                        ID = 0L,
                                        Name = fileNamePropertyName,
                                        Caption = ResourceHelper.GetString(typeof(ClientAssembly).Assembly, 
                                                    "Ultima.Metadata.Classes.Resources", "ClientAssembly_Lookup__FileName"),
                                        Comments = null
                                    }
                                }
                            };
                    }
                    // Any ID other than 110 returns null rather than throwing.
                    return null;
        }
        #endregion

        #region ToString

        /// <summary>
        /// Returns the string representation of the object.
        /// </summary>
        public override string ToString()
        {
            // Formats through ValueDisplayFormat. A FormatException is written to Trace and its
            // message returned as text, so ToString does not throw for it; exceptions of other
            // types still propagate.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException eFormat)
            {
                Trace.WriteLine(eFormat.ToString());
                return string.Concat("ClientAssembly.DisplayFormat references a property that doesn't exist. ", eFormat.Message);
            }
        }

        /// <summary>
        /// Display string format.
        /// </summary>
        public const string ValueDisplayFormat = @"{FileName}";

        #endregion

        #region Link Tables
        /// <summary>
        /// Created on the first read of LinkTables and reused after that.
        /// </summary>
        IKeyValueStore<string, ILinkTable> linkTableStore;

        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            { 
                // Lazily wraps GetLinkTable and SetLinkTable in a key-value store the first time
                // LinkTables is read.
                return linkTableStore ?? 
                       (linkTableStore = new KeyValueStore<string, ILinkTable>(
                                GetLinkTable,
                                SetLinkTable)
                        );
            }
        }

        /// <summary>
        /// Both accessors throw ArgumentOutOfRangeException for every name, so the store exposed
        /// here has no readable or writable link table.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }
        #endregion

        #region Dictionary Tables
        /// <summary>
        /// Created on the first read of DictionaryLists and reused after that.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            { 
                // Lazily wraps GetDictionaryTable and SetDictionaryTable, in the same way as
                // LinkTables.
                return dictionaryTableStore ?? 
                       (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(
                                GetDictionaryTable,
                                SetDictionaryTable)
                        );
            }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    // Copies the given records into the existing Tags list instead of replacing
                    // it, so the ListChanged forwarding stays attached.
                    Tags.CopyFrom(dictionaryTableRecords);
                    // Accepting right after the copy makes the loaded records the new baseline, so
                    // loading tags alone does not make IsChanged true and is not undone by
                    // RejectChanges.
                    Tags.AcceptChanges();
                    return;
            }
            // Reached for every name other than "Tags".
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case "Tags":
                    // Returns the live list, so edits made through the store are edits to Tags and
                    // count toward IsChanged.
                    return Tags;
            }
            // Unknown list names throw rather than returning null.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
        #endregion

        #region Cached Arguments for Property Notifications
        /// <summary>
        /// Static argument objects shared by every instance, so setters raise events without
        /// allocating and handlers receive the same argument object on every call.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private static PropertyChangingEventArgs moduleIDPropertyChangingArgs = new PropertyChangingEventArgs("ModuleID");
        private static PropertyChangedEventArgs moduleIDPropertyChangedArgs = new PropertyChangedEventArgs("ModuleID");
        private static PropertyChangingEventArgs fileNamePropertyChangingArgs = new PropertyChangingEventArgs("FileName");
        private static PropertyChangedEventArgs fileNamePropertyChangedArgs = new PropertyChangedEventArgs("FileName");
        private static PropertyChangingEventArgs fileSizePropertyChangingArgs = new PropertyChangingEventArgs("FileSize");
        private static PropertyChangedEventArgs fileSizePropertyChangedArgs = new PropertyChangedEventArgs("FileSize");
        private static PropertyChangingEventArgs fileDataPropertyChangingArgs = new PropertyChangingEventArgs("FileData");
        private static PropertyChangedEventArgs fileDataPropertyChangedArgs = new PropertyChangedEventArgs("FileData");
        private static PropertyChangingEventArgs fileHashPropertyChangingArgs = new PropertyChangingEventArgs("FileHash");
        private static PropertyChangedEventArgs fileHashPropertyChangedArgs = new PropertyChangedEventArgs("FileHash");
        /// <summary>
        /// A null property name is the PropertyChanging and PropertyChanged convention for all
        /// properties at once, used by AcceptChanges and RejectChanges.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion
    }
}
