namespace Ultima.Metadata
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.Composition;
  using System.Data.Linq.Mapping;
  using System.Diagnostics;
  using System.Drawing;
  using System.Linq;
  using System.Resources;
  using System.Runtime.Serialization;
  using Ultima.ClassDescriptors;
  using Ultima.EditableObjects;
  using Ultima.Localization;

  /// <summary>Property types.</summary>
  [LocalizedDisplayName(typeof(PropertyType), "Ultima.Metadata.Classes.Resources", "PropertyType")]
  [Table(Name = "KERNEL.PROPERTY_TYPES")]
  [Serializable]
  public class PropertyType : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PropertyType>
  {
    #region General

    #region Constants

    #region Property names

    /// <summary>
    /// These strings must equal the CLR property names. They are the names sent in change events
    /// and the only names accepted by the indexer and IsPropertyChanged.
    /// </summary>
    private const string idPropertyName = "ID";
    private const string namePropertyName = "Name";
    private const string captionPropertyName = "Caption";
    private const string databaseNamePropertyName = "DatabaseName";

    #endregion

    #region Display format

    /// <summary>The display format for string representations of instances.</summary>
    public const string ValueDisplayFormat = "{Name} — {DatabaseName}";

    #endregion

    #endregion

    #region Atributs

    private EditableValue<long> idValue;
    private EditableValue<string> nameValue;
    private EditableValue<string> captionValue;
    private EditableValue<string> databaseNameValue;

    /// <summary>
    /// Shared argument objects are reused for every notification, so a change allocates no new
    /// arguments.
    /// </summary>
    private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
    private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

    private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
    private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);

    private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
    private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);

    private static PropertyChangingEventArgs databaseNamePropertyChangingArgs = new PropertyChangingEventArgs(databaseNamePropertyName);
    private static PropertyChangedEventArgs databaseNamePropertyChangedArgs = new PropertyChangedEventArgs(databaseNamePropertyName);

    /// <summary>
    /// A null property name means all properties. Only AcceptChanges and RejectChanges use these.
    /// </summary>
    private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
    private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

    /// <summary>
    /// Event subscribers are not serialized, so a deserialized instance starts with no
    /// PropertyChanged or PropertyChanging handlers.
    /// </summary>
    [NonSerialized]
    private PropertyChangedEventHandler propertyChanged;
    [NonSerialized]
    private PropertyChangingEventHandler propertyChanging;

    private bool saved;
    private bool initialized;

    #endregion

    #region ID

    /// <summary>Gets or sets the ID.</summary>
    /// <value>Property type ID.</value>
    [Browsable(true)]
    [LocalizedDisplayName(typeof(PropertyType), "Ultima.Metadata.Classes.Resources", "PropertyType_ID")]
    // FIELD INFO:
    //  ID          -> Property type ID.
    //  NAME        -> Name.
    //  CAPTION     -> .NET Type.
    //  DB_NAME     -> Database type.
    [Column(Name="ID", IsPrimaryKey=true, CanBeNull=false)]
    public long ID
    {
      get
      {
        return this.idValue.Value;
      }
      set
      {
        // The events fire only when NotEqualsTo reports a different value, so assigning the
        // current value raises nothing. PropertyChanging is raised before the store and
        // PropertyChanged after it.
        if (this.idValue.NotEqualsTo(value))
        {
          this.OnPropertyChanging(idPropertyChangingArgs);
          this.idValue.Value = value;
          this.OnPropertyChanged(idPropertyChangedArgs);
        }
      }
    }

    #endregion

    #region Name

    /// <summary>Gets or sets the name.</summary>
    /// <value>Name.</value>
    [Browsable(true)]
    [LocalizedDisplayName(typeof(PropertyType), "Ultima.Metadata.Classes.Resources", "PropertyType_Name")]
    // FIELD INFO:
    //  ID          -> Property type ID.
    //  NAME        -> Name.
    //  CAPTION     -> .NET Type.
    //  DB_NAME     -> Database type.
    [Column(Name="NAME", CanBeNull=false)]
    public string Name
    {
      get
      {
        return this.nameValue.Value;
      }
      set
      {
        // As with ID, events are raised only on an actual change, Changing before the store and
        // Changed after it.
        if (this.nameValue.NotEqualsTo(value))
        {
          this.OnPropertyChanging(namePropertyChangingArgs);
          this.nameValue.Value = value;
          this.OnPropertyChanged(namePropertyChangedArgs);
        }
      }
    }

    #endregion

    #region Caption

    /// <summary>Gets or sets the caption.</summary>
    /// <value>.NET Type.</value>
    [Browsable(true)]
    [LocalizedDisplayName(typeof(PropertyType), "Ultima.Metadata.Classes.Resources", "PropertyType_Caption")]
    // FIELD INFO:
    //  ID          -> Property type ID.
    //  NAME        -> Name.
    //  CAPTION     -> .NET Type.
    //  DB_NAME     -> Database type.
    [Column(Name="CAPTION", CanBeNull=false)]
    public string Caption
    {
      get
      {
        return this.captionValue.Value;
      }
      set
      {
        // As with ID, events are raised only on an actual change, Changing before the store and
        // Changed after it.
        if (this.captionValue.NotEqualsTo(value))
        {
          this.OnPropertyChanging(captionPropertyChangingArgs);
          this.captionValue.Value = value;
          this.OnPropertyChanged(captionPropertyChangedArgs);
        }
      }
    }

    #endregion

    #region DatabaseName

    /// <summary>Gets or sets the database name.</summary>
    /// <value>Database type.</value>
    [Browsable(true)]
    [LocalizedDisplayName(typeof(PropertyType), "Ultima.Metadata.Classes.Resources", "PropertyType_DatabaseName")]
    // FIELD INFO:
    //  ID          -> Property type ID.
    //  NAME        -> Name.
    //  CAPTION     -> .NET Type.
    //  DB_NAME     -> Database type.
    [Column(Name="DB_NAME", CanBeNull=false)]
    public string DatabaseName
    {
      get
      {
        return this.databaseNameValue.Value;
      }
      set
      {
        // As with ID, events are raised only on an actual change, Changing before the store and
        // Changed after it.
        if (this.databaseNameValue.NotEqualsTo(value))
        {
          this.OnPropertyChanging(databaseNamePropertyChangingArgs);
          this.databaseNameValue.Value = value;
          this.OnPropertyChanged(databaseNamePropertyChangedArgs);
        }
      }
    }

    #endregion

    #region IsChanged properties

    /// <summary>Gets a value indicating whether the <see cref="ID" /> property has changed.</summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsIDChanged
    {
      get { return this.idValue.IsChanged; }
    }

    /// <summary>Gets a value indicating whether the <see cref="Name" /> property has changed.</summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsNameChanged
    {
      get { return this.nameValue.IsChanged; }
    }

    /// <summary>Gets a value indicating whether the <see cref="Caption" /> property has changed.</summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsCaptionChanged
    {
      get { return this.captionValue.IsChanged; }
    }

    /// <summary>Gets a value indicating whether the <see cref="DatabaseName" /> property has changed.</summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsDatabaseNameChanged
    {
      get { return this.databaseNameValue.IsChanged; }
    }

    #endregion

    #endregion

    #region Constructors & serializers

    /// <summary>Initializes a new instance of the <see cref="PropertyType" /> class.</summary>
    public PropertyType()
    {
      this.idValue = new EditableValue<long>();
      this.nameValue = new EditableValue<string>();
      this.captionValue = new EditableValue<string>();
      this.databaseNameValue = new EditableValue<string>();
    }

    /// <summary>Initializes a new instance of the <see cref="PropertyType" /> class, making a copy of the values stored in another instance.</summary>
    /// <param name="other">The instance whose values are to be copied to the current instance.</param>
    public PropertyType(PropertyType other)
      : this()
    {
      // A null source leaves the empty values created by the parameterless constructor. Saved and
      // Initialized are not copied and start as false.
      if (other != null)
      {
        this.idValue = new EditableValue<long>(other.idValue);
        this.nameValue = new EditableValue<string>(other.nameValue);
        this.captionValue = new EditableValue<string>(other.captionValue);
        this.databaseNameValue = new EditableValue<string>(other.databaseNameValue);
      }
    }

    /// <summary>Initializes a new instance of the <see cref="PropertyType" /> class.</summary>
    /// <param name="info">An <see cref="SerializationInfo" /> instance that defines the type to initialize.</param>
    /// <param name="context">The destination <see cref="StreamingContext" /> for this serialization.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected PropertyType(SerializationInfo info, StreamingContext context)
    {
      // The keys "S" and "I" must match the names written in GetObjectData. A missing key makes
      // GetBoolean throw SerializationException.
      this.saved = info.GetBoolean("S");
      this.initialized = info.GetBoolean("I");
      // The additional field of each StreamingContext, 0 to 3, tells the four editable values
      // apart inside the one SerializationInfo. These indices must match the ones used in
      // GetObjectData, or a value is read back into the wrong property.
      this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
      this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
      this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
      this.databaseNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
    }

    /// <summary>Populates the <see cref="SerializationInfo" /> with the data needed to serialize the current <see cref="PropertyType" />.</summary>
    /// <param name="info">The object to populate with serialized data.</param>
    /// <param name="context">The place to store and retrieve serialized data.</param>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("S", this.saved);
      info.AddValue("I", this.initialized);
      // Keep these indices and their order in step with the deserialization constructor. Changing
      // one side alone makes existing streams load into the wrong fields.
      this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
      this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
      this.captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
      this.databaseNameValue.GetObjectData(info, new StreamingContext(context.State, 3));
    }

    /// <summary>Makes a copy of the current instance.</summary>
    /// <returns>A copy of the current instance.</returns>
    object ICloneable.Clone()
    {
      // The copy gets new editable value objects built from this instance's values. It starts with
      // Saved and Initialized false and with no event subscribers.
      return new PropertyType(this);
    }

    #endregion

    #region IRevertibleChangeTracking & IEditableObject members

    /// <summary>Rejects all changes made to the current <see cref="PropertyType" />, and restores the original values.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RejectChanges()
    {
      if (this.IsChanged)
      {
        // A null property name tells listeners that every property may have changed, so one pair
        // of events covers all four restored values. Nothing is raised when no value has changed.
        this.OnPropertyChanging(allPropertiesChangingArgs);
        this.idValue.RejectChanges();
        this.nameValue.RejectChanges();
        this.captionValue.RejectChanges();
        this.databaseNameValue.RejectChanges();
        this.OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    /// <summary>Accept all changes made to current <see cref="PropertyType" />.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void AcceptChanges()
    {
      if (this.IsChanged)
      {
        // Uses the same null-name event pair as RejectChanges. The Saved and Initialized flags are
        // left as they are.
        this.OnPropertyChanging(allPropertiesChangingArgs);
        this.idValue.AcceptChanges();
        this.nameValue.AcceptChanges();
        this.captionValue.AcceptChanges();
        this.databaseNameValue.AcceptChanges();
        this.OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    /// <summary>Gets a value indicating whether the current <see cref="PropertyType" /> has changes that could be accepted or rejected.</summary>
    /// <returns>true if the current <see cref="PropertyType" /> has changed; otherwise, false.</returns>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsChanged
    {
      // The non-short-circuit | reads all four flags. The result is the same as with ||.
      get { return this.idValue.IsChanged | this.nameValue.IsChanged | this.captionValue.IsChanged | this.databaseNameValue.IsChanged; }
    }

    /// <summary>Begins an edit on the current <see cref="PropertyType" />.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void BeginEdit()
    {
      // The edit scope is kept separately in each of the four values. No change events are raised
      // here.
      this.idValue.BeginEdit();
      this.nameValue.BeginEdit();
      this.captionValue.BeginEdit();
      this.databaseNameValue.BeginEdit();
    }

    /// <summary>Discards changes since the last <strong>BeginEdit</strong> call.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void CancelEdit()
    {
      // No PropertyChanging or PropertyChanged is raised here, so listeners receive no
      // notification of the restored values.
      this.idValue.CancelEdit();
      this.nameValue.CancelEdit();
      this.captionValue.CancelEdit();
      this.databaseNameValue.CancelEdit();
    }

    /// <summary>Pushes changes since the last <strong>BeginEdit</strong> call.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void EndEdit()
    {
      // Ends the edit scope of each value without raising change events.
      this.idValue.EndEdit();
      this.nameValue.EndEdit();
      this.captionValue.EndEdit();
      this.databaseNameValue.EndEdit();
    }

    #endregion

    #region INotifyPropertyChanged & INotifyPropertyChanging members

    /// <summary>Occurs when a property value changes.</summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
      add { this.propertyChanged += value; }
      remove { this.propertyChanged -= value; }
    }

    private void OnPropertyChanged(PropertyChangedEventArgs args)
    {
      // Copying the delegate to a local keeps the null check and the call on the same value, even
      // if a handler is removed in between on another thread.
      PropertyChangedEventHandler handler = this.propertyChanged;
      if (handler != null)
      {
        handler(this, args);
      }
    }

    /// <summary>Occurs when a property value is changing.</summary>
    public event PropertyChangingEventHandler PropertyChanging
    {
      add { this.propertyChanging += value; }
      remove { this.propertyChanging -= value; }
    }

    private void OnPropertyChanging(PropertyChangingEventArgs args)
    {
      // Same local copy as in OnPropertyChanged, for the same reason.
      PropertyChangingEventHandler handler = this.propertyChanging;
      if (handler != null)
      {
        handler(this, args);
      }
    }

    #endregion

    #region Saved property

    /// <summary>Gets or sets a value indicating whether this instance is saved into the database.</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool Saved
    {
      // Saved is a plain flag. Edits, AcceptChanges and RejectChanges never change it.
      get { return this.saved; }
      set { this.saved = value; }
    }

    #endregion

    #region IEntity members

    /// <summary>Gets or sets a value indicating whether this instance is initialized (all properties are set without having to load them from the database).</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    bool IEntity.Initialized
    {
      // Kept through serialization under the key "I", but not copied by the copy constructor or
      // Clone.
      get { return this.initialized; }
      set { this.initialized = value; }
    }

    #endregion

    #region Properties

    /// <summary>Gets or sets the value for the specified property.</summary>
    /// <param name="propertyName">The name of the property to get or set.</param>
    /// <returns></returns>
    public object this[string propertyName]
    {
      get
      {
        return this.GetPropertyValue(propertyName);
      }
      set
      {
        this.SetPropertyValue(propertyName, value);
      }
    }

    /// <summary>Determines whether the specified property is changed.</summary>
    /// <param name="propertyName">The name of the property.</param>
    /// <returns>true if property has changed; otherwise false.</returns>
    public bool IsPropertyChanged(string propertyName)
    {
      // The case labels are the same constants used for the event arguments and FilterProperties.
      // Renaming a property means renaming its constant too, or lookups by the new name throw
      // ArgumentOutOfRangeException.
      switch (propertyName)
      {
        case idPropertyName : return this.IsIDChanged;
        case namePropertyName : return this.IsNameChanged;
        case captionPropertyName : return this.IsCaptionChanged;
        case databaseNamePropertyName : return this.IsDatabaseNameChanged;
        default : throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>Gets the value of the specified property.</summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns>The value of the specified property.</returns>
    private object GetPropertyValue(string propertyName)
    {
      switch (propertyName)
      {
        case idPropertyName : return this.idValue.Value;
        case namePropertyName : return this.nameValue.Value;
        case captionPropertyName : return this.captionValue.Value;
        case databaseNamePropertyName : return this.databaseNameValue.Value;
        default : throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>Sets the value of the specified property.</summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="value">The new property's value.</param>
    private void SetPropertyValue(string propertyName, object value)
    {
      switch (propertyName)
      {
        // Values set through the indexer bypass the public setters, so no PropertyChanging or
        // PropertyChanged event is raised. The cast throws InvalidCastException for a value of
        // another type. A null ID throws NullReferenceException when unboxed to long.
        case idPropertyName : this.idValue.Value = (long)value; break;
        case namePropertyName : this.nameValue.Value = (string)value; break;
        case captionPropertyName : this.captionValue.Value = (string)value; break;
        case databaseNamePropertyName : this.databaseNameValue.Value = (string)value; break;
        default : throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    #endregion

    #region Equals & GetHashCode

    /// <summary>Determines whether the specified object, is equal to current instance.</summary>
    /// <param name="other">Another instance of <see cref="PropertyType" />.</param>
    /// <returns>true if the specified object, is equal to current instance; otherwise false.</returns>
    public override bool Equals(object other)
    {
      return this.Equals(other as PropertyType);
    }

    /// <summary>Determines whether the specified object, is equal to current instance.</summary>
    /// <param name="other">Another instance of <see cref="PropertyType" />.</param>
    /// <returns>true if the specified object, is equal to current instance; otherwise false.</returns>
    public bool Equals(PropertyType other)
    {
      if (other == null)
      {
        return false;
      }

      // Equality compares all four editable values, not only the ID, so two records with the same
      // key but different names are unequal.
      if (!other.idValue.Equals(this.idValue))
      {
        return false;
      }

      if (!other.nameValue.Equals(this.nameValue))
      {
        return false;
      }

      if (!other.captionValue.Equals(this.captionValue))
      {
        return false;
      }

      if (!other.databaseNameValue.Equals(this.databaseNameValue))
      {
        return false;
      }

      return true;
    }

    /// <summary>Gets a hash code to identify the current <see cref="PropertyType" />.</summary>
    /// <returns>A hash code to identify the current <see cref="PropertyType" /> to find areas where hash collisions are a problem.</returns>
    public override int GetHashCode()
    {
      // Built from the same four values as Equals, so equal instances hash alike. The hash changes
      // when any value is edited, so an instance must not be edited while it is a key in a hashed
      // collection.
      return 0x1234567 ^
        this.idValue.GetHashCode() ^
        this.nameValue.GetHashCode() ^
        this.captionValue.GetHashCode() ^
        this.databaseNameValue.GetHashCode();
    }

    #endregion

    #region Class descriptor

    /// <summary>Gets an <see cref="IClassDescriptor" /> object that describes the class.</summary>
    /// <value>Instance of <see cref="IClassDescriptor" />.</value>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IClassDescriptor ClassDescriptor
    {
      get { return StaticClassDescriptor; }
    }

    /// <summary>Creates a new instance of <see cref="IClassDescriptor" />, that describes the <see cref="PropertyType" /> class.</summary>
    /// <returns>Instance of <see cref="IClassDescriptor" />.</returns>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Export("AllDescriptors")]
    public static IClassDescriptor StaticClassDescriptor
    {
      get
      {
        // A new descriptor is built on every read, so two reads never return the same object. MEF
        // exports it under the contract "AllDescriptors".
        return new DictionaryDescriptor
        {
          ID = 171,
          Name = "PropertyType",
          Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType"),
          Type = typeof(PropertyType),
          ImplementedInterfaces = new List<string> { "IDictionaryRecord", },
          TableName = "KERNEL.PROPERTY_TYPES",
          MapObjectName = "KERNEL.PROPERTY_TYPES",
          SequenceName = "KERNEL.PROPERTY_TYPES_SEQ",
          Comments = "Property types.",
          Guid = new Guid("ca3c019b-4041-e95c-6a65-ed817d78e4f1"),
          DisplayFormat = ValueDisplayFormat,
          IsCached = true,
          IsSmall = true,
          IsKernel = true,
          TransparentTranslation = false,
          NotificationEnabled = false,
          DefaultSearchProperty = "Name",
          ParentProperty = string.Empty,
          FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, databaseNamePropertyName, },
          IconName = null,
          LargeIconName = null,
          Icon = null,
          LargeIcon = null,
          Properties = new List<DictionaryPropertyDescriptor>
            {
              new DictionaryPropertyDescriptor
              {
                ID = 0,
                Name = "ID",
                Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_ID"),
                Type = PropertyTypes.Long,
                ColumnName = "ID",
                DefaultValue = string.Empty,
                Comments = "Property type ID.",
                StringSize = 0,
                IsRequired = true,
                IsTranslatable = false,
              },
              new DictionaryPropertyDescriptor
              {
                ID = 0,
                Name = "Name",
                Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Name"),
                Type = PropertyTypes.String,
                ColumnName = "NAME",
                DefaultValue = string.Empty,
                Comments = "Name.",
                StringSize = 0,
                IsRequired = true,
                IsTranslatable = false,
              },
              new DictionaryPropertyDescriptor
              {
                ID = 0,
                Name = "Caption",
                Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Caption"),
                Type = PropertyTypes.String,
                ColumnName = "CAPTION",
                DefaultValue = string.Empty,
                Comments = ".NET Type.",
                StringSize = 0,
                IsRequired = true,
                IsTranslatable = false,
              },
              new DictionaryPropertyDescriptor
              {
                ID = 0,
                Name = "DatabaseName",
                Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_DatabaseName"),
                Type = PropertyTypes.String,
                ColumnName = "DB_NAME",
                DefaultValue = string.Empty,
                Comments = "Database type.",
                StringSize = 0,
                IsRequired = true,
                IsTranslatable = false,
              },
            },
          LookupProperties = new List<LookupPropertyDescriptor>
            {
              new LookupPropertyDescriptor
              {
                ID = 0,
                Name = "Name",
                Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Lookup__Name"),
                Comments = null,
              },
              new LookupPropertyDescriptor
              {
                ID = 0,
                Name = "Caption",
                Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Lookup__Caption"),
                Comments = null,
              },
              new LookupPropertyDescriptor
              {
                ID = 0,
                Name = "DatabaseName",
                Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Lookup__DatabaseName"),
                Comments = null,
              },
            },
        };
      }
    }

    /// <summary>
    /// Exported to MEF under the contract "DescriptorLocator". It answers only for ID 171, which
    /// must match the ID in StaticClassDescriptor.
    /// </summary>
    [Export("DescriptorLocator")]
    private static IBaseDescriptor GetDescriptorByID(long id)
    {
      switch (id)
      {
        case 171:
          // This descriptor must stay identical to StaticClassDescriptor. Both are written out in
          // full, so a change to one must be copied to the other.
          return new DictionaryDescriptor
          {
            ID = 171,
            Name = "PropertyType",
            Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType"),
            Type = typeof(PropertyType),
            ImplementedInterfaces = new List<string> { "IDictionaryRecord", },
            TableName = "KERNEL.PROPERTY_TYPES",
            MapObjectName = "KERNEL.PROPERTY_TYPES",
            SequenceName = "KERNEL.PROPERTY_TYPES_SEQ",
            Comments = "Property types.",
            Guid = new Guid("ca3c019b-4041-e95c-6a65-ed817d78e4f1"),
            DisplayFormat = ValueDisplayFormat,
            IsCached = true,
            IsSmall = true,
            IsKernel = true,
            TransparentTranslation = false,
            NotificationEnabled = false,
            DefaultSearchProperty = "Name",
            ParentProperty = string.Empty,
            FilterProperties = new List<string> { idPropertyName, namePropertyName, captionPropertyName, databaseNamePropertyName, },
            IconName = null,
            LargeIconName = null,
            Icon = null,
            LargeIcon = null,
            Properties = new List<DictionaryPropertyDescriptor>
              {
                new DictionaryPropertyDescriptor
                {
                  ID = 0,
                  Name = "ID",
                  Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_ID"),
                  Type = PropertyTypes.Long,
                  ColumnName = "ID",
                  DefaultValue = string.Empty,
                  Comments = "Property type ID.",
                  StringSize = 0,
                  IsRequired = true,
                  IsTranslatable = false,
                },
                new DictionaryPropertyDescriptor
                {
                  ID = 0,
                  Name = "Name",
                  Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Name"),
                  Type = PropertyTypes.String,
                  ColumnName = "NAME",
                  DefaultValue = string.Empty,
                  Comments = "Name.",
                  StringSize = 0,
                  IsRequired = true,
                  IsTranslatable = false,
                },
                new DictionaryPropertyDescriptor
                {
                  ID = 0,
                  Name = "Caption",
                  Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Caption"),
                  Type = PropertyTypes.String,
                  ColumnName = "CAPTION",
                  DefaultValue = string.Empty,
                  Comments = ".NET Type.",
                  StringSize = 0,
                  IsRequired = true,
                  IsTranslatable = false,
                },
                new DictionaryPropertyDescriptor
                {
                  ID = 0,
                  Name = "DatabaseName",
                  Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_DatabaseName"),
                  Type = PropertyTypes.String,
                  ColumnName = "DB_NAME",
                  DefaultValue = string.Empty,
                  Comments = "Database type.",
                  StringSize = 0,
                  IsRequired = true,
                  IsTranslatable = false,
                },
              },
            LookupProperties = new List<LookupPropertyDescriptor>
              {
                new LookupPropertyDescriptor
                {
                  ID = 0,
                  Name = "Name",
                  Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Lookup__Name"),
                  Comments = null,
                },
                new LookupPropertyDescriptor
                {
                  ID = 0,
                  Name = "Caption",
                  Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Lookup__Caption"),
                  Comments = null,
                },
                new LookupPropertyDescriptor
                {
                  ID = 0,
                  Name = "DatabaseName",
                  Caption = ResourceHelper.GetString(typeof(PropertyType).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyType_Lookup__DatabaseName"),
                  Comments = null,
                },
              },
          };
      }

      // Any ID other than 171 returns null.
      return null;
    }

    #endregion

    #region ToString

    /// <summary>Returns a string that represents the current instance.</summary>
    /// <returns>String generated by the DisplayFormat.</returns>
    public override string ToString()
    {
      try
      {
        // Each placeholder in ValueDisplayFormat is filled from the property of that name. For
        // example, Name "Int" and DatabaseName "NUMBER" give "Int — NUMBER".
        return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
      }
      catch (FormatException fe)
      {
        // A placeholder naming a missing property throws FormatException. It is traced and turned
        // into a message, so ToString does not throw for it.
        Trace.WriteLine(fe.ToString());
        return "PropertyType.DisplayFormat references a property that doesn't exist. " + fe.Message;
      }
    }

    #endregion

    #region Other

    #region IDictionaryRecord interface implementation

    IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
    {
      // The store is created on first use and reused afterwards. This type has no link tables, so
      // every lookup or assignment through it throws ArgumentOutOfRangeException.
      get { return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable)); }
    }

    private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
    {
      throw new ArgumentOutOfRangeException("linkTableName");
    }

    private ILinkTable GetLinkTable(string linkTableName)
    {
      throw new ArgumentOutOfRangeException("linkTableName");
    }

    IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
    {
      // Like the link tables, this store is created lazily and rejects every name, because this
      // type has no dictionary lists.
      get { return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable)); }
    }

    private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
    {
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }

    private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
    {
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }

    private KeyValueStore<string, ILinkTable> linkTableStore;
    private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

    #endregion

    #endregion
  }
}
