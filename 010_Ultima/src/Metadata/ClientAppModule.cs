/*
 * Defines a data record that links one client application to one client module by their numeric
 * IDs and describes itself to a metadata framework. Each of the three long values sits in its own
 * EditableValue wrapper. Property setters, the change-tracking and edit-transaction methods,
 * equality and serialization all work through those three wrappers. PropertyChanging and
 * PropertyChanged events bracket every real value change. A static class descriptor, also
 * reachable by numeric ID through GetDescriptorByID, lists the table, view, sequence, columns,
 * references and lookup fields that other framework code reads instead of reflecting over the
 * class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ultima.Localization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;

namespace Ultima.Metadata
{
  /// <summary>
  /// Module to application link.
  /// </summary>
  [Serializable]
  [System.Data.Linq.Mapping.Table(Name = "KERNEL.VCLIENT_APP_MODULES")]
  [LocalizedDisplayName(typeof(ClientAppModule), 
    "Ultima.Metadata.Classes.Resources", "ClientAppModule")]
  public class ClientAppModule : IDictionaryRecord, IBusinessObject, IEntity,
    System.Runtime.Serialization.ISerializable, ICloneable,
    System.ComponentModel.IRevertibleChangeTracking, System.ComponentModel.IChangeTracking,
    System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanging,
    System.ComponentModel.INotifyPropertyChanged, IEquatable<ClientAppModule>
  {
    /// <summary>
    /// These names are shared by the cached event args, the string indexer's switch statements and
    /// the descriptors. Renaming one changes every place at once, but the display format strings
    /// spell the same names literally and must be edited by hand.
    /// </summary>
    private const string idPropertyName = "ID";
    private const string applicationIDPropertyName = "ApplicationID";
    private const string moduleIDPropertyName = "ModuleID";

    /// <summary>
    /// Display format of the object.
    /// </summary>
    public const string ValueDisplayFormat = "{ID}, {ApplicationID}, {ModuleID}";

    /// <summary>
    /// Event args are built once per property and reused on every notification, so raising a change
    /// event allocates nothing.
    /// </summary>
    private static System.ComponentModel.PropertyChangingEventArgs 
      idPropertyChangingArgs = 
      new System.ComponentModel.PropertyChangingEventArgs(idPropertyName);
    private static System.ComponentModel.PropertyChangedEventArgs 
      idPropertyChangedArgs = 
      new System.ComponentModel.PropertyChangedEventArgs(idPropertyName);
    private static System.ComponentModel.PropertyChangingEventArgs 
      applicationIDPropertyChangingArgs = 
      new System.ComponentModel.PropertyChangingEventArgs(applicationIDPropertyName);
    private static System.ComponentModel.PropertyChangedEventArgs 
      applicationIDPropertyChangedArgs = 
      new System.ComponentModel.PropertyChangedEventArgs(applicationIDPropertyName);
    private static System.ComponentModel.PropertyChangingEventArgs 
      moduleIDPropertyChangingArgs = 
      new System.ComponentModel.PropertyChangingEventArgs(moduleIDPropertyName);
    private static System.ComponentModel.PropertyChangedEventArgs 
      moduleIDPropertyChangedArgs = 
      new System.ComponentModel.PropertyChangedEventArgs(moduleIDPropertyName);
    /// <summary>
    /// A null property name is the standard INotifyPropertyChanged signal that every property may
    /// have changed. RejectChanges and AcceptChanges use it because they touch all three values at
    /// once.
    /// </summary>
    private static System.ComponentModel.PropertyChangingEventArgs 
      allPropertiesChangingArgs = 
      new System.ComponentModel.PropertyChangingEventArgs(null);
    private static System.ComponentModel.PropertyChangedEventArgs 
      allPropertiesChangedArgs = 
      new System.ComponentModel.PropertyChangedEventArgs(null);

    /// <summary>
    /// Identity. 
    /// </summary>
    [System.Data.Linq.Mapping.Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
    [System.ComponentModel.Browsable(true)]
    [LocalizedDisplayName(typeof(ClientAppModule), 
      "Ultima.Metadata.Classes.Resources", "ClientAppModule_ID")]
    public long ID
    {
      get { return idValue.Value; }
      set
      {
        // The guard skips the events when the value is unchanged. Assigning the current ID again
        // therefore raises nothing.
        if (idValue.NotEqualsTo(value))
        {
          // The order matters: Changing fires while the old value is still readable, then the
          // wrapper is updated, then Changed fires with the new value in place.
          OnPropertyChanging(idPropertyChangingArgs);
          idValue.Value = value;
          OnPropertyChanged(idPropertyChangedArgs);
        }
      }
    }

    /// <summary>
    /// Application ID. 
    /// </summary>
    [System.Data.Linq.Mapping.Column(Name = "APP_OBJ_ID", CanBeNull = false)]
    [LocalizedDisplayName(typeof(ClientAppModule), 
      "Ultima.Metadata.Classes.Resources", "ClientAppModule_ApplicationID")]
    [System.ComponentModel.Browsable(true)]
    public long ApplicationID
    {
      get { return applicationIDValue.Value; }
      set
      {
        if (applicationIDValue.NotEqualsTo(value))
        {
          OnPropertyChanging(applicationIDPropertyChangingArgs);
          applicationIDValue.Value = value;
          OnPropertyChanged(applicationIDPropertyChangedArgs);
        }
      }
    }

    /// <summary>
    /// This is a LINQ to SQL foreign-key association from ApplicationID to the other entity's ID.
    /// Application is a plain auto-property, so setting it here does not update ApplicationID, and
    /// setting ApplicationID does not update it.
    /// </summary>
    [System.Data.Linq.Mapping.Association(IsForeignKey = true, ThisKey = applicationIDPropertyName, OtherKey = "ID")]
    [LocalizedDisplayName(typeof(ClientAppModule),
      "Ultima.Metadata.Classes.Resources", "ClientAppModule_Application")]
    public ClientApplication Application { get; set; }

    /// <summary>
    /// Module ID. 
    /// </summary>
    [System.Data.Linq.Mapping.Column(Name = "MODULE_OBJ_ID", CanBeNull = false)]
    [LocalizedDisplayName(typeof(ClientAppModule), 
      "Ultima.Metadata.Classes.Resources", "ClientAppModule_ModuleID")]
    [System.ComponentModel.Browsable(true)]
    public long ModuleID
    {
      get { return moduleIDValue.Value; }
      set
      {
        if (moduleIDValue.NotEqualsTo(value))
        {
          OnPropertyChanging(moduleIDPropertyChangingArgs);
          moduleIDValue.Value = value;
          OnPropertyChanged(moduleIDPropertyChangedArgs);
        }
      }
    }

    /// <summary>
    /// This mirrors the Application association, joining ModuleID to the module's ID. Module and
    /// ModuleID are likewise not kept in step by this class.
    /// </summary>
    [System.Data.Linq.Mapping.Association(IsForeignKey = true, ThisKey = moduleIDPropertyName, OtherKey = "ID")]
    [LocalizedDisplayName(typeof(ClientAppModule),
      "Ultima.Metadata.Classes.Resources", "ClientAppModule_Module")]
    public ClientModule Module { get; set; }

    /// <summary>
    /// Checks if the ID property was changed.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public bool IsIDChanged
    {
      // This reports the wrapper's own change flag. The parameterless constructor creates a fresh
      // wrapper, and AcceptChanges or RejectChanges call into it.
      get { return idValue.IsChanged; }
    }

    /// <summary>
    /// Checks if the ApplicationID property was changed.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public bool IsApplicationIDChanged
    {
      get { return applicationIDValue.IsChanged; }
    }

    /// <summary>
    /// Checks if the ModuleID property was changed.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public bool IsModuleIDChanged
    {
      get { return moduleIDValue.IsChanged; }
    }

    #region Fields
    /// <summary>
    /// These three wrappers are the only storage for the public values. Every getter, setter,
    /// tracking method, Equals, GetHashCode and the serializer go through them.
    /// </summary>
    private EditableValue<long> idValue;
    private EditableValue<long> applicationIDValue;
    private EditableValue<long> moduleIDValue;
    /// <summary>
    /// The Saved and IEntity.Initialized flags are stored here. The flags are serialized as "S" and
    /// "I", but the copy constructor and the change-tracking methods leave them untouched.
    /// </summary>
    private bool saved;
    private bool initialized;
    /// <summary>
    /// The link-table and dictionary-list stores are created lazily on first access through the
    /// IDictionaryRecord members. They stay null until then and are not serialized.
    /// </summary>
    private KeyValueStore<string, ILinkTable> linkTableStore;
    private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
    #endregion Fields

    #region Constructors
    /// <summary>
    /// Creates new instance of the <see cref="ClientAppModule"/> class.
    /// </summary>
    public ClientAppModule()
    {
            // The ID starts from the wrapper's parameterless constructor. ApplicationID and
            // ModuleID start at -1, which matches the DefaultValue "-1" given for both in the
            // descriptors.
            idValue = new EditableValue<long>();
            applicationIDValue = new EditableValue<long>(-1);
            moduleIDValue = new EditableValue<long>(-1);
    }

    /// <summary>
    /// Creates new instance of the <see cref="ClientAppModule"/> class.
    /// </summary>
    public ClientAppModule(ClientAppModule other) : this()
    {
      // A null source leaves the defaults set by this(), so new ClientAppModule(null) equals a
      // freshly built instance.
      if (other == null) return;
      
      // Only the three value wrappers are taken from the source. The Saved and Initialized flags
      // keep their defaults, and Application and Module stay null.
      idValue = new EditableValue<long>(other.idValue);
      applicationIDValue = new EditableValue<long>(other.applicationIDValue);
      moduleIDValue = new EditableValue<long>(other.moduleIDValue);
    }

    /// <summary>
    /// Deserializes the object.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
      System.ComponentModel.EditorBrowsableState.Never)]
    protected ClientAppModule(System.Runtime.Serialization.SerializationInfo info, 
      System.Runtime.Serialization.StreamingContext context)
    {
      // This constructor does not chain to this(), so every wrapper must be assigned here. The
      // keys "S" and "I" must match those written in GetObjectData.
      saved = info.GetBoolean("S");
      initialized = info.GetBoolean("I");

      // Each wrapper reads its data with a StreamingContext whose Context object is its index: 0
      // for ID, 1 for ApplicationID, 2 for ModuleID. These indexes must match the ones
      // GetObjectData passes, or values would be read into the wrong property.
      idValue = new EditableValue<long>(
        info, new System.Runtime.Serialization.StreamingContext(
          context.State, 0));
      applicationIDValue = new EditableValue<long>(
        info, new System.Runtime.Serialization.StreamingContext(
          context.State, 1));
      moduleIDValue = new EditableValue<long>(
        info, new System.Runtime.Serialization.StreamingContext(
          context.State, 2));

      // The navigation objects are restored from the keys "Application" and "Module", which
      // GetObjectData writes even when they are null.
      Application = (ClientApplication)info.GetValue("Application", typeof(ClientApplication));
      Module = (ClientModule)info.GetValue("Module", typeof(ClientModule));
    }

    /// <summary>
    /// Serializes the object.
    /// </summary>
    void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
      System.Runtime.Serialization.StreamingContext context)
    {
      // This is implemented explicitly, so it is reachable only through ISerializable. The key
      // names and the 0/1/2 context indexes below form the wire contract with the protected
      // deserializing constructor.
      info.AddValue("S", this.saved);
      info.AddValue("I", this.initialized);

      // The same SerializationInfo is shared by all three wrappers. The index in the context's
      // Context object is passed to each wrapper so each one writes its own entries.
      idValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(
        context.State, 0));
      applicationIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(
        context.State, 1));
      moduleIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(
        context.State, 2));

      // The referenced Application and Module objects are serialized as part of this record, so
      // serializing a link also serializes whatever those two objects hold.
      info.AddValue("Application", Application);
      info.AddValue("Module", Module);
    }

    /// <summary>
    /// Creates a clone of the object.
    /// </summary>
    /// <returns>A clone of the object.</returns>
    object ICloneable.Clone()
    {
      // The clone goes through the copy constructor. It copies the three values but not the Saved
      // and Initialized flags or the Application and Module references.
      return new ClientAppModule(this);
    }
    #endregion Constructors

    #region Methods

    #region IRevertibleChangeTracking, IChangeTracking, IEditableObject
    /// <summary>
    /// Rejects object changes.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public void RejectChanges()
    {
      // When nothing has changed, no events fire at all. Otherwise listeners get one
      // all-properties Changing event before the three wrappers revert, and one Changed event
      // after.
      if (IsChanged)
      {
        // The reverts happen between the two all-properties events, so listeners never see a
        // half-reverted record.
        OnPropertyChanging(allPropertiesChangingArgs);

        this.idValue.RejectChanges();
        this.applicationIDValue.RejectChanges();
        this.moduleIDValue.RejectChanges();

        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    /// <summary>
    /// Accepts object changes.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public void AcceptChanges()
    {
      // This mirrors RejectChanges: it calls AcceptChanges on each wrapper, bracketed by the
      // all-properties events, and is skipped when IsChanged is false.
      if (IsChanged)
      {
        OnPropertyChanging(allPropertiesChangingArgs);

        this.idValue.AcceptChanges();
        this.applicationIDValue.AcceptChanges();
        this.moduleIDValue.AcceptChanges();

        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    /// <summary>
    /// Check if any property has been changed.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public bool IsChanged
    {
      get
      {
        // The non-short-circuit | reads every wrapper's flag. The result is still true when at
        // least one of the three values reports a change.
        return idValue.IsChanged 
          | applicationIDValue.IsChanged 
          | moduleIDValue.IsChanged 
          ;
      }
    }

    /// <summary>
    /// Begins an edit transaction.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public void BeginEdit()
    {
      // The edit-transaction calls are forwarded to each wrapper in ID, ApplicationID, ModuleID
      // order. These three methods raise no PropertyChanging or PropertyChanged events of their
      // own.
      this.idValue.BeginEdit();
      this.applicationIDValue.BeginEdit();
      this.moduleIDValue.BeginEdit();
    }

    /// <summary>
    /// Cancels an edit transaction.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public void CancelEdit()
    {
      // CancelEdit is forwarded to the three wrappers only. Listeners get no notification from
      // this class when a cancel restores values.
      this.idValue.CancelEdit();
      this.applicationIDValue.CancelEdit();
      this.moduleIDValue.CancelEdit();
    }

    /// <summary>
    /// Ends an edit transaction.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    public void EndEdit()
    {
      this.idValue.EndEdit();
      this.applicationIDValue.EndEdit();
      this.moduleIDValue.EndEdit();
    }
    #endregion IRevertibleChangeTracking, IChangeTracking, IEditableObject

    #region INotifyPropertyChanged
    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises the PropertyChanged event.
    /// </summary>
    private void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
    {
      // With no subscribers, the event field is null and the call is skipped.
      if (PropertyChanged != null)
        PropertyChanged(this, args);
    }

    /// <summary>
    /// Occurs when a property value is changing.
    /// </summary>
    public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
    /// <summary>
    /// Raises the PropertyChanging event.
    /// </summary>
    private void OnPropertyChanging(System.ComponentModel.PropertyChangingEventArgs args)
    {
      if (PropertyChanging != null)
        PropertyChanging(this, args);
    }
    #endregion INotifyPropertyChanged

    #region IEntity
    /// <summary>
    /// Gets/sets a Saved flag.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ComponentModel.Browsable(false)]
    public bool Saved
    {
      // This is a plain flag with no events and no effect on IsChanged.
      get { return saved; }
      set { saved = value; }
    }
    #region IEntity Explicit Members
    /// <summary>
    /// This is exposed only through the IEntity interface. It is backed by the same initialized
    /// field that serialization writes under "I".
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ComponentModel.Browsable(false)]
    bool IEntity.Initialized
    {
      get { return initialized; }
      set { initialized = value; }
    }

    #endregion IEntity Explicit Members
    #endregion IEntity

    #region Indexers & Misc
    /// <summary>
    /// Indexer on property names.
    /// </summary>
    public object this[string propertyName]
    {
      // The string indexer accepts only "ID", "ApplicationID" and "ModuleID". Any other name,
      // including null, throws ArgumentOutOfRangeException.
      get { return GetPropertyValue(propertyName); }
      set { SetPropertyValue(propertyName, value); }
    }

    /// <summary>
    /// Checks if a property was changed.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns>True if property is changed.</returns>
    public bool IsPropertyChanged(string propertyName)
    {
      // The case labels are the shared name constants, so this stays in step with the indexer and
      // the descriptors.
      switch (propertyName)
      {
        case idPropertyName: return IsIDChanged;
        case applicationIDPropertyName: return IsApplicationIDChanged;
        case moduleIDPropertyName: return IsModuleIDChanged;
        // An unknown name throws instead of returning false, so callers must pass one of the three
        // property names.
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    private object GetPropertyValue(string propertyName)
    {
      switch (propertyName)
      {
        case idPropertyName: return idValue.Value;
        case applicationIDPropertyName: return applicationIDValue.Value;
        case moduleIDPropertyName: return moduleIDValue.Value;
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>
    /// The value is unboxed with (long), so it must be a boxed long. A boxed int or a null throws
    /// an InvalidCastException or NullReferenceException. The write goes straight to the wrapper,
    /// so no PropertyChanging or PropertyChanged events are raised and the NotEqualsTo check is not
    /// applied.
    /// </summary>
    private void SetPropertyValue(string propertyName, object value)
    {
      switch (propertyName)
      {
        case idPropertyName: idValue.Value = (long)value; break;
        case applicationIDPropertyName: applicationIDValue.Value = (long)value; break;
        case moduleIDPropertyName: moduleIDValue.Value = (long)value; break;
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }
    
    /// <summary>
    /// Check if two objects are equal.
    /// </summary>
    public override bool Equals(object other)
    {
      // The as cast turns any non-ClientAppModule argument into null, and the typed overload
      // returns false for null.
      return Equals(other as ClientAppModule);
    }
    /// <summary>
    /// Check if two objects are equal.
    /// </summary>
    public bool Equals(ClientAppModule other)
    {
      if (other == null)
        return false;

      // Equality is decided field by field by each wrapper's Equals. Two records are equal when
      // all three wrappers compare equal, regardless of Saved, Initialized, Application or Module.
      if (!other.idValue.Equals(this.idValue))
        return false;
      if (!other.applicationIDValue.Equals(this.applicationIDValue))
        return false;
      if (!other.moduleIDValue.Equals(this.moduleIDValue))
        return false;
      return true;
    }

    /// <summary>
    /// Returns object's hash code.
    /// </summary>
    public override int GetHashCode()
    {
          // The hash is a fixed constant XORed with the same three wrappers that Equals compares.
          // It changes whenever any of the three values changes, so a record used as a dictionary
          // key must not be edited while stored.
          return 19088743 ^ idValue.GetHashCode()  ^ applicationIDValue.GetHashCode()   ^ moduleIDValue.GetHashCode()  ;
    }
    #endregion Indexers & Misc
  #endregion Methods

    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ComponentModel.Browsable(false)]
    public IClassDescriptor ClassDescriptor
    {
      // This delegates to the static property, which builds a new descriptor on every call.
      // Repeated reads return distinct but equivalent objects.
      get { return StaticClassDescriptor; }
    }

    /// <summary>
    /// Class descriptor for static use.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(
       System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ComponentModel.Composition.Export("AllDescriptors")]
    public static IClassDescriptor StaticClassDescriptor
    {
      get
      {
        // Every read of this property rebuilds the descriptor, including the resource lookups for
        // captions. ID 109 is the same number GetDescriptorByID matches. TableName and
        // MapObjectName differ, and MapObjectName matches the view named in the class's Table
        // attribute.
        DictionaryDescriptor result = new DictionaryDescriptor()
        {
          ID = 109,
          Name = "ClientAppModule",
          Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
            "Ultima.Metadata.Classes.Resources", "ClientAppModule"),
          Type = typeof(ClientAppModule),
          ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
          TableName = "KERNEL.CLIENT_APP_MODULES",
          MapObjectName = "KERNEL.VCLIENT_APP_MODULES",
          SequenceName = "KERNEL.OBJECTS_SEQ",
          Comments = @"Module to application link.",
          Guid = new Guid("7ae4e9c1-61f2-a54d-310f-18fbb24ff1d0"),

          DisplayFormat = @"{ID}, {ApplicationID}, {ModuleID}",
          IsCached = false,
          IsSmall = false,
          IsKernel = true,
          TransparentTranslation = false,
          NotificationEnabled = false,
          DefaultSearchProperty = null,
          ParentProperty = string.Empty,

          FilterProperties = new List<string> { ClientAppModule.idPropertyName, ClientAppModule.applicationIDPropertyName, ClientAppModule.moduleIDPropertyName },
          IconName = null,
          LargeIconName = null,
          Icon = null,
          LargeIcon = null,
        };

        // Each property entry ties a property name to its database column. ColumnName must agree
        // with the Column attribute on the matching property: "ID", "APP_OBJ_ID" and
        // "MODULE_OBJ_ID".
        result.Properties = new List<DictionaryPropertyDescriptor>
        {
          new DictionaryPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.idPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_ID"),
            Type = PropertyTypes.Integer,
            ColumnName = ClientAppModule.idPropertyName,
            DefaultValue = string.Empty,
            Comments = @"Identity.",
            StringSize = 0,
            IsRequired = true,
            IsTranslatable = false,
          },
          new DictionaryPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.applicationIDPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_ApplicationID"),
            Type = PropertyTypes.Integer,
            ColumnName = "APP_OBJ_ID",
            DefaultValue = "-1",
            Comments = @"Application ID.",
            StringSize = 0,
            IsRequired = true,
            IsTranslatable = false,
          },
          new DictionaryPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.moduleIDPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_ModuleID"),
            Type = PropertyTypes.Integer,
            ColumnName = "MODULE_OBJ_ID",
            DefaultValue = "-1",
            Comments = @"Module ID.",
            StringSize = 0,
            IsRequired = true,
            IsTranslatable = false,
          },
        };

        // The reference entries pair each navigation name with the foreign-key property it uses.
        // GetClassDescriptor is a lambda, so the referenced class's descriptor is built only when
        // someone asks for it.
        result.References = new List<DictionaryReferenceDescriptor>
        {
          new DictionaryReferenceDescriptor()
          {
            ID = 0,
            Name = "Application",
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Application"),
            Type = "ClientApplication",
            ThisKey = applicationIDPropertyName,
            Comments = @"Client application.",
            GetClassDescriptor = () => ClientApplication.StaticClassDescriptor
          },
          new DictionaryReferenceDescriptor()
          {
            ID = 0,
            Name = "Module",
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Module"),
            Type = "ClientModule",
            ThisKey = moduleIDPropertyName,
            Comments = @"Client module.",
            GetClassDescriptor = () => ClientModule.StaticClassDescriptor
          },
        };

        // The lookup entries use their own resource keys with the "_Lookup__" infix, so lookup
        // captions can differ from the property captions above.
        result.LookupProperties = new List<LookupPropertyDescriptor>
        {
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.idPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Lookup__ID"),
            Comments = null,
          },
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.applicationIDPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Lookup__ApplicationID"),
            Comments = null,
          },
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.moduleIDPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Lookup__ModuleID"),
            Comments = null,
          },
        };
        // The caller receives a new, independent descriptor. Changing it does not affect later
        // reads of StaticClassDescriptor.
        return result;
      }
    }

    /// <summary>
    /// Returns an object descriptor by ID.
    /// </summary>
    /// <param name="id">Descriptor ID.</param>
    /// <returns>Object descriptor or null if not found.</returns>
    [System.ComponentModel.Composition.Export("DescriptorLocator")]
    private static IBaseDescriptor GetDescriptorByID(long id)
    {
      // This is exported under the "DescriptorLocator" contract through MEF, so composition can
      // call it even though it is private. Only id 109 is recognised.
      switch (id)
      {
        // This branch repeats the descriptor built by StaticClassDescriptor field for field. Any
        // change to one must be made to the other, or lookups by ID and by type will disagree.
        case 109: 
          {
            DictionaryDescriptor result = new DictionaryDescriptor()
            {
              ID = 109,
              Name = "ClientAppModule",
              Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
                "Ultima.Metadata.Classes.Resources", "ClientAppModule"),
              Type = typeof(ClientAppModule),
              ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
              TableName = "KERNEL.CLIENT_APP_MODULES",
              MapObjectName = "KERNEL.VCLIENT_APP_MODULES",
              SequenceName = "KERNEL.OBJECTS_SEQ",
              Comments = @"Module to application link.",
              Guid = new Guid("7ae4e9c1-61f2-a54d-310f-18fbb24ff1d0"),

              DisplayFormat = @"{ID}, {ApplicationID}, {ModuleID}",
              IsCached = false,
              IsSmall = false,
              IsKernel = true,
              TransparentTranslation = false,
              NotificationEnabled = false,
              DefaultSearchProperty = null,
              ParentProperty = string.Empty,

              FilterProperties = new List<string> { ClientAppModule.idPropertyName, ClientAppModule.applicationIDPropertyName, ClientAppModule.moduleIDPropertyName },
              IconName = null,
              LargeIconName = null,
              Icon = null,
              LargeIcon = null,
            };

            result.Properties = new List<DictionaryPropertyDescriptor>
        {
          new DictionaryPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.idPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_ID"),
            Type = PropertyTypes.Integer,
            ColumnName = ClientAppModule.idPropertyName,
            DefaultValue = string.Empty,
            Comments = @"Identity.",
            StringSize = 0,
            IsRequired = true,
            IsTranslatable = false,
          },
          new DictionaryPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.applicationIDPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_ApplicationID"),
            Type = PropertyTypes.Integer,
            ColumnName = "APP_OBJ_ID",
            DefaultValue = "-1",
            Comments = @"Application ID.",
            StringSize = 0,
            IsRequired = true,
            IsTranslatable = false,
          },
          new DictionaryPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.moduleIDPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_ModuleID"),
            Type = PropertyTypes.Integer,
            ColumnName = "MODULE_OBJ_ID",
            DefaultValue = "-1",
            Comments = @"Module ID.",
            StringSize = 0,
            IsRequired = true,
            IsTranslatable = false,
          },
        };

            result.References = new List<DictionaryReferenceDescriptor>
        {
          new DictionaryReferenceDescriptor()
          {
            ID = 0,
            Name = "Application",
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Application"),
            Type = "ClientApplication",
            ThisKey = applicationIDPropertyName,
            Comments = @"Client application.",
            GetClassDescriptor = () => ClientApplication.StaticClassDescriptor
          },
          new DictionaryReferenceDescriptor()
          {
            ID = 0,
            Name = "Module",
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Module"),
            Type = "ClientModule",
            ThisKey = moduleIDPropertyName,
            Comments = @"Client module.",
            GetClassDescriptor = () => ClientModule.StaticClassDescriptor
          },
        };

            result.LookupProperties = new List<LookupPropertyDescriptor>
        {
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.idPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Lookup__ID"),
            Comments = null,
          },
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.applicationIDPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Lookup__ApplicationID"),
            Comments = null,
          },
          new LookupPropertyDescriptor()
          {
            ID = 0,
            Name = ClientAppModule.moduleIDPropertyName,
            Caption = ResourceHelper.GetString(typeof(ClientAppModule).Assembly, 
              "Ultima.Metadata.Classes.Resources", "ClientAppModule_Lookup__ModuleID"),
            Comments = null,
          },
        };
            return result;
          }

        // Any other id returns null rather than throwing, which lets a caller query each exported
        // locator in turn.
        default: return null;
      }
    }

    /// <summary>
    /// Returns string view of the object.
    /// </summary>
    /// <returns>String view of the object.</returns>
    public override string ToString()
    {
      try
      {
        // The display format names the three properties in braces and is filled from this
        // instance. For ID 5, ApplicationID 12 and ModuleID 7, the format "{ID}, {ApplicationID},
        // {ModuleID}" reads as "5, 12, 7".
        return ClientAppModule.ValueDisplayFormat.FormatWith(this);
      }
      catch (FormatException exception)
      {
        // A FormatException is traced and turned into a readable message, so ToString does not
        // throw for a bad format string. Other exception types still propagate.
        System.Diagnostics.Trace.WriteLine(exception.ToString());
        return "ClientAppModule.DisplayFormat references a property that doesn't exist. " + exception.Message;
      }
    }

    #region IDictionaryRecord Members
    #region Link table properties
    IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
    {
      get
      {
        // The store is created on first access and wired to GetLinkTable and SetLinkTable, and
        // later calls reuse the same instance.
        if (linkTableStore == null)
          linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable);
        return linkTableStore;
      }
    }

    void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
    {
      // This record declares no link tables, so every name is out of range and both the getter and
      // setter throw for any key.
      throw new ArgumentOutOfRangeException("linkTableName");
    }

    ILinkTable GetLinkTable(string linkTableName)
    {
      throw new ArgumentOutOfRangeException("linkTableName");
    }

    #endregion

    #region Dictionary table properties
    IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
    {
      get
      {
        // The dictionary-list store is built lazily in the same way as the link-table store, bound
        // to the two accessors below.
        if (dictionaryTableStore == null)
          dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable);
        return dictionaryTableStore;
      }
    }

    void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
    {
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }

    IDictionaryTable GetDictionaryTable(string dictionaryTableName)
    {
      // No dictionary lists exist on this record, so any name given to the store's getter or
      // setter throws ArgumentOutOfRangeException.
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }
    #endregion Dictionary table properties
    #endregion IDictionaryRecord Members
  }
}
