/*
 * Represents one stored compiled metadata binary as a change-tracked entity mapped to
 * KERNEL.VFULL_BINARIES. Its fields are a name, hash, size, actual flag and raw bytes. Each of the
 * five properties lives in its own EditableValue wrapper. Every cross-cutting operation walks the
 * same five wrappers in the same order: change flags, accept and reject, begin, cancel and end
 * edit, equality, hashing and serialization. Typed setters raise PropertyChanging and
 * PropertyChanged around a write only when the value differs, while the string indexer reaches the
 * same wrappers by name. A static class descriptor exposes the same fields as metadata, and
 * FromFile builds an instance from a file on disk.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Toolbox;
using System.IO;
namespace Ultima.Metadata
{
  /// <summary>
  /// Full metadata binaries
  /// </summary>
  [Serializable]
  [Table(Name = "KERNEL.VFULL_BINARIES")]
  [LocalizedDisplayName(typeof(FullMetadataBinary), "Ultima.Metadata.Classes.Resources", "FullMetadataBinary")]
  public class FullMetadataBinary : IPersistentFile, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<FullMetadataBinary>
  {
    #region readonly
    /// <summary>
    /// Event argument objects are created once and reused for every notification, so setters raise
    /// events without allocating; each name must match the property it reports.
    /// </summary>
    private static readonly PropertyChangingEventArgs fileNamePropertyChangingArgs = new PropertyChangingEventArgs("FileName");
    private static readonly PropertyChangedEventArgs fileNamePropertyChangedArgs = new PropertyChangedEventArgs("FileName");
    private static readonly PropertyChangingEventArgs fileHashPropertyChangingArgs = new PropertyChangingEventArgs("FileHash");
    private static readonly PropertyChangedEventArgs fileHashPropertyChangedArgs = new PropertyChangedEventArgs("FileHash");
    private static readonly PropertyChangingEventArgs fileSizePropertyChangingArgs = new PropertyChangingEventArgs("FileSize");
    private static readonly PropertyChangedEventArgs fileSizePropertyChangedArgs = new PropertyChangedEventArgs("FileSize");
    private static readonly PropertyChangingEventArgs isActualPropertyChangingArgs = new PropertyChangingEventArgs("IsActual");
    private static readonly PropertyChangedEventArgs isActualPropertyChangedArgs = new PropertyChangedEventArgs("IsActual");
    private static readonly PropertyChangingEventArgs fileDataPropertyChangingArgs = new PropertyChangingEventArgs("FileData");
    private static readonly PropertyChangedEventArgs fileDataPropertyChangedArgs = new PropertyChangedEventArgs("FileData");
    /// <summary>
    /// A null property name is the standard data-binding signal that all properties may have
    /// changed; AcceptChanges and RejectChanges raise these instead of five separate events.
    /// </summary>
    private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
    private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    #endregion

    #region const
    /// <summary>
    /// Keys used by IsPropertyChanged and the indexer's switch statements; they must stay equal to
    /// the public property names, since callers address properties by these strings.
    /// </summary>
    private const string fileNamePropertyName = "FileName";
    private const string fileHashPropertyName = "FileHash";
    private const string fileSizePropertyName = "FileSize";
    private const string isActualPropertyName = "IsActual";
    private const string fileDataPropertyName = "FileData";
    /// <summary>
    /// Placeholders name public properties in braces; ToString and the class descriptor both use
    /// this format, so a renamed property must be renamed here too.
    /// </summary>
    public const string ValueDisplayFormat = "{FileHash}, {FileName}, {FileSize}, {IsActual}";
    #endregion

    #region fields
    /// <summary>
    /// Each property value lives in an EditableValue wrapper that reports IsChanged and takes part
    /// in accept, reject, edit, equality, hashing and serialization, so a new property needs a new
    /// wrapper added to every one of those methods.
    /// </summary>
    private EditableValue<string> fileNameValue;
    private EditableValue<string> fileHashValue;
    private EditableValue<long> fileSizeValue;
    private EditableValue<bool> isActualValue;
    private EditableValue<byte[]> fileDataValue;

    /// <summary>
    /// Subscribers are excluded from serialization and are not copied by the copy constructor, so a
    /// clone or deserialized instance starts with no listeners.
    /// </summary>
    [NonSerialized]
    private PropertyChangedEventHandler propertyChanged;
    [NonSerialized]
    private PropertyChangingEventHandler propertyChanging;

    /// <summary>
    /// Although marked NonSerialized, saved and initialized are written explicitly by GetObjectData
    /// under keys S and I, because ISerializable replaces the default field-by-field serialization.
    /// </summary>
    [NonSerialized]
    private bool saved = false;
    [NonSerialized]
    private bool initialized = false;
    #endregion

    #region properties
    /// <summary>File name.</summary>
    [LocalizedDisplayName(typeof(FullMetadataBinary), "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_FileName")]
    [Column(Name = "FILE_NAME", CanBeNull = false, IsPrimaryKey = true)]
    [Browsable(true)]
    public string FileName
    {
      get { return fileNameValue.Value; }
      set
      {
        // The changing event, the write and the changed event happen only when the new value
        // differs, so assigning the current value raises nothing; the same pattern is repeated in
        // each of the five setters.
        if (fileNameValue.NotEqualsTo(value))
        {
          OnPropertyChanging(fileNamePropertyChangingArgs);
          fileNameValue.Value = value;
          OnPropertyChanged(fileNamePropertyChangedArgs);
        }
      }
    }

    /// <summary>File data hash.</summary>
    [LocalizedDisplayName(typeof(FullMetadataBinary), "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_FileHash")]
    [Column(Name = "FILE_HASH", CanBeNull = false)]
    [Browsable(true)]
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

    /// <summary>File size.</summary>
    [Column(Name = "FILE_SIZE", CanBeNull = false)]
    [LocalizedDisplayName(typeof(FullMetadataBinary), "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_FileSize")]
    [Browsable(true)]
    public long FileSize
    {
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

    /// <summary>Is the file contents actual.</summary>
    [LocalizedDisplayName(typeof(FullMetadataBinary), "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_IsActual")]
    [Column(Name = "IS_ACTUAL", CanBeNull = false)]
    [Browsable(true)]
    public bool IsActual
    {
      get { return isActualValue.Value; }
      set
      {
        if (isActualValue.NotEqualsTo(value))
        {
          OnPropertyChanging(isActualPropertyChangingArgs);
          isActualValue.Value = value;
          OnPropertyChanged(isActualPropertyChangedArgs);
        }
      }
    }

    /// <summary>File data.</summary>
    [Browsable(true)]
    [Column(Name = "FILE_DATA", CanBeNull = true)]
    [LocalizedDisplayName(typeof(FullMetadataBinary), "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_FileData")]
    public byte[] FileData
    {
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
    #endregion

    #region property change flags
    /// <summary>Gets a value indicating whether the file name is changed.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsFileNameChanged
    {
      // Per-property change flags come straight from the wrapper; IsPropertyChanged maps property
      // names onto these.
      get { return fileNameValue.IsChanged; }
    }

    /// <summary>Gets a value indicating whether the file hash is changed.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsFileHashChanged
    {
      get { return fileHashValue.IsChanged; }
    }

    /// <summary>Gets a value indicating whether the file size is changed.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsFileSizeChanged
    {
      get { return fileSizeValue.IsChanged; }
    }

    /// <summary>Gets a value indicating whether the actual flag is changed.</summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsIsActualChanged
    {
      get { return isActualValue.IsChanged; }
    }

    /// <summary>Gets a value indicating whether the file data is changed.</summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsFileDataChanged
    {
      get { return fileDataValue.IsChanged; }
    }
    #endregion

    #region .ctor
    /// <summary>
    /// Initializes a new instance of the <see cref="FullMetadataBinary"/> class.
    /// </summary>
    public FullMetadataBinary()
    {
      this.fileNameValue = new EditableValue<string>();
      this.fileHashValue = new EditableValue<string>();
      this.fileSizeValue = new EditableValue<long>();
      // IsActual starts as true, matching the DefaultValue "true" declared for it in the class
      // descriptor; the other wrappers use their parameterless constructors.
      this.isActualValue = new EditableValue<bool>(true);
      this.fileDataValue = new EditableValue<byte[]>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FullMetadataBinary"/> class.
    /// </summary>
    /// <param name="other">The other.</param>
    public FullMetadataBinary(FullMetadataBinary other)
      : this()
    {
      // A null source leaves the defaults set by the chained parameterless constructor. Otherwise
      // each wrapper is rebuilt from the source's wrapper rather than shared, while the saved and
      // initialized flags and event subscribers are not copied and stay at their defaults.
      if (other != null)
      {
        this.fileNameValue = new EditableValue<string>(other.fileNameValue);
        this.fileHashValue = new EditableValue<string>(other.fileHashValue);
        this.fileSizeValue = new EditableValue<long>(other.fileSizeValue);
        this.isActualValue = new EditableValue<bool>(other.isActualValue);
        this.fileDataValue = new EditableValue<byte[]>(other.fileDataValue);
      }
    }
    #endregion

    #region deserialize .ctor
    /// <summary>desirialize .ctor</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected FullMetadataBinary(SerializationInfo info, StreamingContext context)
    {
      this.saved = info.GetBoolean("S");
      this.initialized = info.GetBoolean("I");

      // The additional context handed to each wrapper is an index from 0 to 4, and GetObjectData
      // passes the same index for the same field; keep both sides in step when a field is added or
      // reordered.
      this.fileNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 0));
      this.fileHashValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
      this.fileSizeValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
      this.isActualValue = new EditableValue<bool>(info, new StreamingContext(context.State, 3));
      this.fileDataValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 4));
    }

    /// <summary>serialize</summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("S", saved);
      info.AddValue("I", initialized);
      // Each wrapper writes itself into the shared info with the index the deserialization
      // constructor uses for it: name 0, hash 1, size 2, actual 3, data 4.
      this.fileNameValue.GetObjectData(info, new StreamingContext(context.State, 0));
      this.fileHashValue.GetObjectData(info, new StreamingContext(context.State, 1));
      this.fileSizeValue.GetObjectData(info, new StreamingContext(context.State, 2));
      this.isActualValue.GetObjectData(info, new StreamingContext(context.State, 3));
      this.fileDataValue.GetObjectData(info, new StreamingContext(context.State, 4));
    }
    #endregion

    #region clone
    object ICloneable.Clone()
    {
      // Cloning goes through the copy constructor, so the clone gets its own wrappers but not the
      // saved or initialized flags or any subscribers.
      return new FullMetadataBinary(this);
    }
    #endregion

    #region RejectChanges
    /// <summary>Rejects the changes.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RejectChanges()
    {
      // Nothing is raised when no wrapper is changed; otherwise one all-properties changing and
      // changed pair brackets the five rejects, so listeners refresh once rather than per
      // property.
      if (this.IsChanged)
      {
        OnPropertyChanging(allPropertiesChangingArgs);
        fileNameValue.RejectChanges();
        fileHashValue.RejectChanges();
        fileSizeValue.RejectChanges();
        isActualValue.RejectChanges();
        fileDataValue.RejectChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }
    #endregion

    #region AcceptChanges
    /// <summary>Accepts the changes.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void AcceptChanges()
    {
      // Same guard and single all-properties notification as RejectChanges, but AcceptChanges is
      // called on each wrapper.
      if (this.IsChanged)
      {
        OnPropertyChanging(allPropertiesChangingArgs);
        fileNameValue.AcceptChanges();
        fileHashValue.AcceptChanges();
        fileSizeValue.AcceptChanges();
        isActualValue.AcceptChanges();
        fileDataValue.AcceptChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }
    #endregion

    #region IsChanged
    /// <summary>Gets a value indicating whether this instance is changed.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsChanged
    {
      // True when any of the five wrappers reports a change; evaluation stops at the first changed
      // one.
      get { return fileNameValue.IsChanged || fileHashValue.IsChanged || fileSizeValue.IsChanged || isActualValue.IsChanged || fileDataValue.IsChanged; }
    }
    #endregion

    #region edit
    /// <summary>Begins the edit.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void BeginEdit()
    {
      // IEditableObject calls are forwarded to every wrapper in field order; unlike AcceptChanges
      // and RejectChanges, none of the three edit methods raises property events.
      fileNameValue.BeginEdit();
      fileHashValue.BeginEdit();
      fileSizeValue.BeginEdit();
      isActualValue.BeginEdit();
      fileDataValue.BeginEdit();
    }

    /// <summary>Cancels the edit.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void CancelEdit()
    {
      fileNameValue.CancelEdit();
      fileHashValue.CancelEdit();
      fileSizeValue.CancelEdit();
      isActualValue.CancelEdit();
      fileDataValue.CancelEdit();
    }

    /// <summary>Ends the edit.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void EndEdit()
    {
      fileNameValue.EndEdit();
      fileHashValue.EndEdit();
      fileSizeValue.EndEdit();
      isActualValue.EndEdit();
      fileDataValue.EndEdit();
    }
    #endregion

    #region property changed
    /// <summary>Occurs when [property changed].</summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
      // Handlers are kept in the NonSerialized propertyChanged field, which is why subscribers are
      // not serialized.
      add { propertyChanged += value; }
      remove { propertyChanged -= value; }
    }

    private void OnPropertyChanged(PropertyChangedEventArgs args)
    {
      // With no subscribers the call is skipped; handlers run synchronously on the calling thread,
      // after the setter has already stored the new value.
      if (propertyChanged != null)
        propertyChanged(this, args);
    }
    #endregion

    #region property changing
    /// <summary>Occurs when [property changing].</summary>
    public event PropertyChangingEventHandler PropertyChanging
    {
      add { propertyChanging += value; }
      remove { propertyChanging -= value; }
    }

    private void OnPropertyChanging(PropertyChangingEventArgs args)
    {
      // Raised before the wrapper is written, so handlers still read the old value through the
      // property getters.
      if (propertyChanging != null)
        propertyChanging(this, args);
    }
    #endregion

    #region IDummyEntity
    /// <summary>&lt; Saved</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool Saved
    {
      // A plain flag with no change notification and no effect on IsChanged or equality; it is
      // carried through serialization but not through copying.
      get { return saved; }
      set { saved = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    bool IEntity.Initialized
    {
      // Implemented explicitly, so this flag is reachable only through an IEntity reference; like
      // Saved it is serialized but not copied.
      get { return initialized; }
      set { initialized = value; }
    }

    #endregion

    #region indexer
    /// <summary>
    /// Name-based access for generic code. Reads return the wrapper values directly; writes go
    /// through SetPropertyValue, which stores into the wrapper without the NotEqualsTo check and
    /// without raising PropertyChanging or PropertyChanged.
    /// </summary>
    public object this[string propertyName]
    {
      get
      {
        return GetPropertyValue(propertyName);
      }
      set
      {
        SetPropertyValue(propertyName, value);
      }
    }

    /// <summary>
    /// Determines whether [is property changed] [the specified property name].
    /// </summary>
    public bool IsPropertyChanged(string propertyName)
    {
      // A null or unknown name matches no case and throws ArgumentOutOfRangeException; names are
      // case-sensitive, so "filename" also throws.
      switch (propertyName)
      {
        case fileNamePropertyName:
          return IsFileNameChanged;
        case fileHashPropertyName:
          return IsFileHashChanged;
        case fileSizePropertyName:
          return IsFileSizeChanged;
        case isActualPropertyName:
          return IsIsActualChanged;
        case fileDataPropertyName:
          return IsFileDataChanged;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    private object GetPropertyValue(string propertyName)
    {
      switch (propertyName)
      {
        case fileNamePropertyName:
          return fileNameValue.Value;
        case fileHashPropertyName:
          return fileHashValue.Value;
        case fileSizePropertyName:
          // Long and bool values come back boxed, so callers must unbox to the exact type; for
          // example (int)this["FileSize"] throws InvalidCastException.
          return fileSizeValue.Value;
        case isActualPropertyName:
          return isActualValue.Value;
        case fileDataPropertyName:
          return fileDataValue.Value;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>
    /// The value is cast to the property's exact type. A boxed int for FileSize throws
    /// InvalidCastException, and null for FileSize or IsActual throws NullReferenceException when
    /// unboxed, while null is accepted for the string and byte array properties.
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
        case isActualPropertyName:
          isActualValue.Value = (bool)value;
          break;
        case fileDataPropertyName:
          fileDataValue.Value = (byte[])value;
          break;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    #endregion

    #region equals and hashcode
    /// <summary>Determines whether the specified <see cref="object" />, is equal to this instance.</summary>
    public override bool Equals(object other)
    {
      // Any object that is not a FullMetadataBinary becomes null through the as cast and so
      // compares unequal.
      return Equals(other as FullMetadataBinary);
    }

    /// <summary>Determines whether the specified <see cref="FullMetadataBinary" />, is equal to this instance.</summary>
    public bool Equals(FullMetadataBinary other)
    { 
       // Compares the five wrappers in field order and stops at the first mismatch; saved,
       // initialized and subscribers play no part. How each pair is compared, including the byte
       // array, is decided by EditableValue's Equals.
       if (other == null)
			  {
			    return false;
			  }
			  else if (!other.fileNameValue.Equals(this.fileNameValue))
			  {
			    return false;
			  }
			  else if (!other.fileHashValue.Equals(this.fileHashValue))
			  {
			    return false;
			  }
			  else if (!other.fileSizeValue.Equals(this.fileSizeValue))
			  {
			    return false;
			  }
			  else if (!other.isActualValue.Equals(this.isActualValue))
			  {
			    return false;
			  }
			  else if (!other.fileDataValue.Equals(this.fileDataValue))
			  {
			    return false;
			  }
			  else
			  {
			    return true;
			  }
    }

    /// <summary>Returns a hash code for this instance.</summary>
    public override int GetHashCode()
    {
      // XORs a fixed seed with each wrapper's hash, over the same five fields that Equals
      // compares; because XOR ignores order, swapping the hashes of two fields gives the same
      // result.
      return 19088743 ^ fileNameValue.GetHashCode() ^ fileHashValue.GetHashCode() ^ fileSizeValue.GetHashCode() ^ isActualValue.GetHashCode() ^ fileDataValue.GetHashCode();
    }
    #endregion

    #region static class descriptor

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public IClassDescriptor ClassDescriptor
    {
      // Instance access to the static descriptor, so each call also builds a new descriptor.
      get { return FullMetadataBinary.StaticClassDescriptor; }
    }

    /// <summary>
    /// Exported under the contract name AllDescriptors for composition. The getter has no cache:
    /// every read allocates a new descriptor and new lists and looks up every caption from
    /// resources again, so callers that need it repeatedly should keep the result.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Export("AllDescriptors")]
    public static IClassDescriptor StaticClassDescriptor
    {
      get
      {
        // Create class descriptor
        ClassDescriptor classDescriptor = new ClassDescriptor();
        classDescriptor.Name = "FullMetadataBinary";
        classDescriptor.Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary");
        classDescriptor.Type = typeof(FullMetadataBinary);
        classDescriptor.ImplementedInterfaces = new System.Collections.Generic.List<string> { "IPersistentFile" };
        // The descriptor names the base table and, separately, the map object; MapObjectName
        // matches the Table attribute on the class, which is what the LINQ to SQL mapping reads.
        classDescriptor.TableName = "KERNEL.FULL_BINARIES";
        classDescriptor.MapObjectName = "KERNEL.VFULL_BINARIES";
        classDescriptor.Comments = "Full compiled metadata binaries.";
        classDescriptor.Guid = new Guid("b2f03c46-bef7-be4a-3b95-31a9c893ebce");
        classDescriptor.DisplayFormat = ValueDisplayFormat;
        // FileData is left out of the filter properties; the four listed are the scalar columns.
        classDescriptor.FilterProperties = new System.Collections.Generic.List<string> { "FileName", "FileHash", "FileSize", "IsActual" };
        classDescriptor.IsKernel = true;
        classDescriptor.IconName = null;
        classDescriptor.LargeIconName = null;
        classDescriptor.Icon = null;
        classDescriptor.LargeIcon = null;

        // Create property descriptors
        classDescriptor.Properties = new System.Collections.Generic.List<ScalarPropertyDescriptor>()
        {
          new ScalarPropertyDescriptor()
          {
            // Each property descriptor repeats the column name, required flag and primary key
            // setting of the matching Column attribute, so keep the two in step when a column
            // changes; FileName is the sole primary key in both.
            Name = "FileName",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_FileName"),
            Type = PropertyTypes.String,
            ColumnName = "FILE_NAME",
            DefaultValue = string.Empty,
            Comments = "File name.",
            StringSize = 0,
            IsRequired = true,
            IsPrimaryKey = true
          },
          new ScalarPropertyDescriptor()
          {
            Name = "FileHash",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_FileHash"),
            Type = PropertyTypes.String,
            ColumnName = "FILE_HASH",
            DefaultValue = string.Empty,
            Comments = "File data hash.",
            StringSize = 0,
            IsRequired = true,
            IsPrimaryKey = false
          },
          new ScalarPropertyDescriptor()
          {
            Name = "FileSize",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_FileSize"),
            Type = PropertyTypes.Long,
            ColumnName = "FILE_SIZE",
            DefaultValue = string.Empty,
            Comments = "File size.",
            StringSize = 0,
            IsRequired = true,
            IsPrimaryKey = false
          },
          new ScalarPropertyDescriptor()
          {
            Name = "IsActual",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_IsActual"),
            Type = PropertyTypes.Boolean,
            ColumnName = "IS_ACTUAL",
            DefaultValue = "true",
            Comments = "Is the file contents actual.",
            StringSize = 0,
            IsRequired = true,
            IsPrimaryKey = false
          },
          new ScalarPropertyDescriptor()
          {
            Name = "FileData",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_FileData"),
            Type = PropertyTypes.Binary,
            ColumnName = "FILE_DATA",
            DefaultValue = string.Empty,
            Comments = "File data.",
            StringSize = 0,
            IsRequired = false,
            IsPrimaryKey = false
          }
        };

        // Create lookup descriptors
        classDescriptor.LookupProperties = new System.Collections.Generic.List<LookupPropertyDescriptor>()
        {
          new LookupPropertyDescriptor()
          {
            // Lookup descriptors cover the same four properties as FilterProperties, each with ID
            // 0 and its own lookup caption resource key.
            ID = 0,
            Name = "FileName",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_Lookup__FileName"), 
            Comments = null
          },
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = "FileHash",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_Lookup__FileHash"), 
            Comments = null
          },
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = "FileSize",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_Lookup__FileSize"), 
            Comments = null
          },
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = "IsActual",
            Caption = ResourceHelper.GetString(typeof(FullMetadataBinary).Assembly, "Ultima.Metadata.Classes.Resources", "FullMetadataBinary_Lookup__IsActual"), 
            Comments = null
          }
        };

        return classDescriptor;
      }
    }

    #endregion

    #region ToString
    public override string ToString()
    {
      try
      {
        // FormatWith is given this instance as the source for the placeholders of
        // ValueDisplayFormat.
        return ValueDisplayFormat.FormatWith(this);
      }
      catch (System.FormatException e)
      {
        // A FormatException is traced and turned into a readable message, so ToString returns text
        // instead of throwing; other exception types are not caught here.
        Trace.WriteLine(e.ToString());
        return "FullMetadataBinary.DisplayFormat references " + "a " + "property " + "that " + "doesn" + "'" + "t " + "exist. " + e.Message;
      }
    }
    #endregion

    #region IPersistentFile

    /// <summary>
    /// Builds an unsaved instance from a file on disk. Path.GetFileName keeps only the last
    /// segment, so "C:\bin\meta.bin" is stored as "meta.bin". The whole file is read into memory,
    /// and a missing file or bad path throws from ReadAllBytes.
    /// </summary>
    public static FullMetadataBinary FromFile(string fileName)
    {
      var r = new FullMetadataBinary()
      {
        FileName = Path.GetFileName(fileName),
        FileData = System.IO.File.ReadAllBytes(fileName),
      };
      // Size and hash are derived from the bytes just read, so they describe exactly FileData: a
      // 2048-byte file gives FileSize 2048. These setters raise events, but a new instance has no
      // subscribers yet.
      r.FileSize = r.FileData.Length;
      // HashUtilities computes the hash over the full byte array, and the resulting string is what
      // the FILE_HASH column holds.
      r.FileHash = HashUtilities.ComputeHash(r.FileData);
      return r;
    }
    #endregion
  }
}
