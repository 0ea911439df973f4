/*
 * Represents one row of the KERNEL.VERSION_AUTHORS link table, keyed by the combination of a
 * version, a metadata object and a user, with LINQ to SQL mapping attributes on the class and its
 * columns. Each of the three key values lives in an EditableValue<long>, which holds the change
 * tracking that IsChanged, AcceptChanges, RejectChanges and the BeginEdit/CancelEdit/EndEdit trio
 * delegate to. The property setters raise PropertyChanging and PropertyChanged only when the new
 * value differs. The class also supports custom binary serialization, cloning through the copy
 * constructor, and key-based equality. It publishes a LinkTableDescriptor through MEF exports,
 * both as a static property and through an ID lookup.
 */
using System;
using System.Runtime.Serialization;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using Ultima.ClassDescriptors;
using System.ComponentModel;
using Ultima.EditableObjects;
using System.ComponentModel.Composition;
using Ultima.Localization;

namespace Ultima.Metadata
{
  /// <summary>
  /// Version author.
  /// </summary>
  [Serializable]
  [Table(Name = "KERNEL.VERSION_AUTHORS")]
  [LocalizedDisplayName(typeof(VersionAuthor), "Ultima.Metadata.Classes.Resources", "VersionAuthor")]
  public class VersionAuthor : ILinkTableRecord, IEntity, ISerializable, ICloneable,
                               IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging,
                               INotifyPropertyChanged, IEquatable<VersionAuthor>
  {
#region Property Names

    /// <summary>
    /// These names are used as switch labels in the name-based accessors, in the cached event args
    /// and in the descriptor's property and filter lists, so each must match its property name
    /// exactly.
    /// </summary>
    private const string versionIDPropertyName = "VersionID";
    private const string objectIDPropertyName = "ObjectID";
    private const string userIDPropertyName = "UserID";

    /// <summary>
    /// The event args are cached in static fields so that each property change reuses one instance
    /// instead of allocating a new one.
    /// </summary>
    private static PropertyChangingEventArgs versionIDPropertyChangingArgs = new PropertyChangingEventArgs(versionIDPropertyName);
    private static PropertyChangedEventArgs versionIDPropertyChangedArgs = new PropertyChangedEventArgs(versionIDPropertyName);
    private static PropertyChangingEventArgs objectIDPropertyChangingArgs = new PropertyChangingEventArgs(objectIDPropertyName);
    private static PropertyChangedEventArgs objectIDPropertyChangedArgs = new PropertyChangedEventArgs(objectIDPropertyName);
    private static PropertyChangingEventArgs userIDPropertyChangingArgs = new PropertyChangingEventArgs(userIDPropertyName);
    private static PropertyChangedEventArgs userIDPropertyChangedArgs = new PropertyChangedEventArgs(userIDPropertyName);
    /// <summary>
    /// A null property name in change notifications is the standard way to signal that every
    /// property may have changed; RejectChanges and AcceptChanges use these instances.
    /// </summary>
    private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
    private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

#endregion

#region Display Format

    public const string ValueDisplayFormat = "";

    /// <summary>
    /// A FormatException from FormatWith does not escape; it is written to the trace output and an
    /// explanatory message is returned in place of the formatted text.
    /// </summary>
    public override string ToString()
    {
      try
      {
        return ValueDisplayFormat.FormatWith(this);
      }
      catch (FormatException ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.ToString());
        return "VersionAuthor.DisplayFormat references a property that doesn't exist. " + ex.Message;
      }
    }

#endregion

#region Value

    /// <summary>
    /// Each wrapper holds the current value together with its change-tracking state; the three are
    /// created in the constructors and are replaced, not reassigned field by field, when copying or
    /// deserializing.
    /// </summary>
    private EditableValue<long> versionIDValue;
    private EditableValue<long> objectIDValue;
    private EditableValue<long> userIDValue;

    /// <summary>
    /// Version identity.
    /// </summary>
    [Column(Name = "VERSION_ID", CanBeNull = false, IsPrimaryKey = true)]
    [Browsable(true)]
    [LocalizedDisplayName(typeof(VersionAuthor), "Ultima.Metadata.Classes.Resources", "VersionAuthor_VersionID")]
    public long VersionID
    {
      get { return versionIDValue.Value; }
      // The guard makes assigning an equal value a no-op, so no notifications fire and the value
      // is not marked as changed by this setter.
      set { if (versionIDValue.NotEqualsTo(value)) { OnPropertyChanging(versionIDPropertyChangingArgs); versionIDValue.Value = value; OnPropertyChanged(versionIDPropertyChangedArgs); } }
    }

    /// <summary>
    /// Object identity.
    /// </summary>
    [Column(Name = "OBJECT_ID", CanBeNull = false, IsPrimaryKey = true)]
    [Browsable(true)]
    [LocalizedDisplayName(typeof(VersionAuthor), "Ultima.Metadata.Classes.Resources", "VersionAuthor_ObjectID")]
    public long ObjectID
    {
      get { return objectIDValue.Value; }
      set { if (objectIDValue.NotEqualsTo(value)) { OnPropertyChanging(objectIDPropertyChangingArgs); objectIDValue.Value = value; OnPropertyChanged(objectIDPropertyChangedArgs); } }
    }

    /// <summary>
    /// User identity.
    /// </summary>
    [Column(Name = "USER_ID", CanBeNull = false, IsPrimaryKey = true)]
    [Browsable(true)]
    [LocalizedDisplayName(typeof(VersionAuthor), "Ultima.Metadata.Classes.Resources", "VersionAuthor_UserID")]
    public long UserID
    {
      get { return userIDValue.Value; }
      set { if (userIDValue.NotEqualsTo(value)) { OnPropertyChanging(userIDPropertyChangingArgs); userIDValue.Value = value; OnPropertyChanged(userIDPropertyChangedArgs); } }
    }

    /// <summary>
    /// The navigation references are plain fields with no change tracking or notifications, and
    /// assigning one does not update the matching key value.
    /// </summary>
    private Version version;
    /// <summary>
    /// Version.
    /// </summary>
    [Association(IsForeignKey = true, ThisKey = "VersionID", OtherKey = "ID")]
    [LocalizedDisplayName(typeof(VersionAuthor), "Ultima.Metadata.Classes.Resources", "VersionAuthor_Version")]
    public Version Version
    {
      get { return version; }
      set { version = value; }
    }

    private MetadataObject @object;
    /// <summary>
    /// Metadata object.
    /// </summary>
    [Association(IsForeignKey = true, ThisKey = "ObjectID", OtherKey = "ID")]
    [LocalizedDisplayName(typeof(VersionAuthor), "Ultima.Metadata.Classes.Resources", "VersionAuthor_Object")]
    public MetadataObject Object
    {
      get { return @object; }
      set { @object = value; }
    }

    private User user;
    /// <summary>
    /// User.
    /// </summary>
    [Association(IsForeignKey = true, ThisKey = "UserID", OtherKey = "ID")]
    [LocalizedDisplayName(typeof(VersionAuthor), "Ultima.Metadata.Classes.Resources", "VersionAuthor_User")]
    public User User
    {
      get { return user; }
      set { user = value; }
    }

    /// <summary>
    /// Returns true only if VersionID has been changed.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsVersionIDChanged { get { return versionIDValue.IsChanged; } }

    /// <summary>
    /// Returns true only if ObjectID has been changed.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsObjectIDChanged { get { return objectIDValue.IsChanged; } }

    /// <summary>
    /// Returns true only if UserID has been changed.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsUserIDChanged { get { return userIDValue.IsChanged; } }

    public VersionAuthor()
    {
      // Every key starts at -1, which matches the DefaultValue "-1" declared for each property in
      // the class descriptor.
      versionIDValue = new EditableValue<long>(-1);
      objectIDValue = new EditableValue<long>(-1);
      userIDValue = new EditableValue<long>(-1);
    }

    /// <summary>
    /// Chaining to the parameterless constructor means a null argument yields an instance with all
    /// keys at -1 instead of failing. Only the three key wrappers are copied from the other
    /// instance; the navigation references and the saved and initialized flags keep their defaults.
    /// </summary>
    public VersionAuthor(VersionAuthor other)
      : this()
    {
      if (other != null)
      {
        versionIDValue = new EditableValue<long>(other.versionIDValue);
        objectIDValue = new EditableValue<long>(other.objectIDValue);
        userIDValue = new EditableValue<long>(other.userIDValue);
      }
    }

    /// <summary>
    /// Reads the entries written by GetObjectData, so the keys "S" and "I" and the
    /// navigation-reference names must stay identical in both methods.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected VersionAuthor(
      SerializationInfo info,
      StreamingContext context
      ) 
    {
      saved = info.GetBoolean("S");
      initialized = info.GetBoolean("I");
      // Each wrapper is given a StreamingContext whose additional object is its own index (0, 1 or
      // 2) so that the three wrappers can share one SerializationInfo. These indexes and their
      // assignment to fields must match those used in GetObjectData.
      versionIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
      objectIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
      userIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
      // The navigation references are assigned through their properties, which here only set the
      // backing fields.
      Version = (Version)info.GetValue("Version", typeof(Version));
      Object = (MetadataObject)info.GetValue("Object", typeof(MetadataObject));
      User = (User)info.GetValue("User", typeof(User));
    }

    /// <summary>
    /// Implemented explicitly, so it is reached through the ISerializable interface or the
    /// serialization infrastructure and not as a public member.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("S", saved);
      info.AddValue("I", initialized);
      // Index 0 is used for VersionID, 1 for ObjectID and 2 for UserID; the deserialization
      // constructor reads them back with the same indexes.
      versionIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
      objectIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
      userIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
      // The related Version, MetadataObject and User instances are stored under their property
      // names, and null references are written as they stand.
      info.AddValue("Version", Version);
      info.AddValue("Object", Object);
      info.AddValue("User", User);
    }

    /// <summary>
    /// The copy constructor creates new EditableValue wrappers for the keys. The navigation
    /// references are not carried over, so the clone starts with them unset.
    /// </summary>
    object ICloneable.Clone()
    {
      return new VersionAuthor(this);
    }

    /// <summary>
    /// Discards all changes which were made and returns to a previously accepted condition.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RejectChanges()
    {
      // The guard means that when nothing has changed, no all-properties notifications are raised.
      if (IsChanged)
      {
        // A single pair of all-properties notifications brackets the three resets, in place of one
        // pair per property.
        OnPropertyChanging(allPropertiesChangingArgs);
        versionIDValue.RejectChanges();
        objectIDValue.RejectChanges();
        userIDValue.RejectChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    /// <summary>
    /// Accepts all changes which were made so that changes are no longer tracked.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void AcceptChanges()
    {
      // Follows the same pattern as RejectChanges: it does nothing when unchanged and otherwise
      // raises one pair of all-properties notifications around the three accepts.
      if (IsChanged)
      {
        OnPropertyChanging(allPropertiesChangingArgs);
        versionIDValue.AcceptChanges();
        objectIDValue.AcceptChanges();
        userIDValue.AcceptChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    /// <summary>
    /// Returns true if at least one of the values varies from the respective original value.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsChanged
    {
      get
      {
        // Only the three key values count; changing a navigation reference or the Saved flag does
        // not make this true.
        return versionIDValue.IsChanged || objectIDValue.IsChanged || userIDValue.IsChanged;
      }
    }

    /// <summary>
    /// Begins an edit on all values.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void BeginEdit()
    {
      // The edit methods forward to each wrapper in turn and raise no change notifications of
      // their own.
      versionIDValue.BeginEdit();
      objectIDValue.BeginEdit();
      userIDValue.BeginEdit();
    }

    /// <summary>
    /// Discards changes since the last BeginEdit call.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void CancelEdit()
    {
      versionIDValue.CancelEdit();
      objectIDValue.CancelEdit();
      userIDValue.CancelEdit();
    }

    /// <summary>
    /// Pushes changes since the last BeginEdit call.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void EndEdit()
    {
      versionIDValue.EndEdit();
      objectIDValue.EndEdit();
      userIDValue.EndEdit();
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// The event is raised only when at least one handler is attached; OnPropertyChanging below
    /// follows the same pattern.
    /// </summary>
    private void OnPropertyChanged(PropertyChangedEventArgs args) { if (PropertyChanged != null) PropertyChanged(this, args); }

    public event PropertyChangingEventHandler PropertyChanging;
    private void OnPropertyChanging(PropertyChangingEventArgs args) { if (PropertyChanging != null) PropertyChanging(this, args); }

#endregion

#region IEntity Members

    /// <summary>
    /// Written to and read back from the serialization entry "S"; Saved has a public setter, so the
    /// flag is managed from outside the class.
    /// </summary>
    private bool saved;
    /// <summary>
    /// Returns true only if the object has been saved since its last instantiation, no matter locally
    /// or remotely.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool Saved { get { return saved; } set { saved = value; } }

    /// <summary>
    /// Exposed only through the explicit IEntity.Initialized implementation and serialized under
    /// the entry "I".
    /// </summary>
    private bool initialized;
    /// <summary>
    /// Returns true only if object initialization has completed.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    bool IEntity.Initialized { get { return initialized; } set { initialized = value; } }

    /// <summary>
    /// Gives name-based access to the three key values only; any other name, including the
    /// navigation properties, throws ArgumentOutOfRangeException.
    /// </summary>
    public object this[string propertyName]
    {
      get { return GetPropertyValue(propertyName); }
      set { SetPropertyValue(propertyName, value); }
    }

    /// <summary>
    /// Reports the tracking state of one key by name. For example, IsPropertyChanged("UserID")
    /// returns IsUserIDChanged, while IsPropertyChanged("User") throws.
    /// </summary>
    public bool IsPropertyChanged(string propertyName)
    {
      switch (propertyName)
      {
        case versionIDPropertyName:
          return IsVersionIDChanged;
        case objectIDPropertyName:
          return IsObjectIDChanged;
        case userIDPropertyName:
          return IsUserIDChanged;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>
    /// Returns the key value boxed as a long.
    /// </summary>
    private object GetPropertyValue(string propertyName)
    {
      switch (propertyName)
      {
        case versionIDPropertyName:
          return versionIDValue.Value;
        case objectIDPropertyName:
          return objectIDValue.Value;
        case userIDPropertyName:
          return userIDValue.Value;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>
    /// Writes to the wrapper directly, not through the public property, so no PropertyChanging or
    /// PropertyChanged events are raised and the NotEqualsTo check is not applied.
    /// </summary>
    private void SetPropertyValue(string propertyName, object value)
    {
      switch (propertyName)
      {
        case versionIDPropertyName:
          // Unboxing requires a boxed long: a boxed int throws InvalidCastException, and null
          // throws NullReferenceException.
          versionIDValue.Value = (long)value;
          break;
        case objectIDPropertyName:
          objectIDValue.Value = (long)value;
          break;
        case userIDPropertyName:
          userIDValue.Value = (long)value;
          break;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>
    /// Each read returns the result of StaticClassDescriptor, which builds a new descriptor object.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IClassDescriptor ClassDescriptor
    {
      get { return StaticClassDescriptor; }
    }

#endregion

#region Equals

    /// <summary>
    /// A null argument, or an object that is not a VersionAuthor, becomes null through the as cast
    /// and therefore compares unequal.
    /// </summary>
    public override bool Equals(object other)
    {
      return Equals(other as VersionAuthor);
    }

    /// <summary>
    /// Two instances are equal when all three key wrappers report equality; the navigation
    /// references and the saved and initialized flags are ignored.
    /// </summary>
    public bool Equals(VersionAuthor other)
    {
      if (other == null)
      {
        return false;
      }

      // Equality is delegated to EditableValue.Equals, so it compares whatever that type compares,
      // not only the key numbers.
      if (!other.versionIDValue.Equals(versionIDValue)) return false;
      if (!other.objectIDValue.Equals(objectIDValue)) return false;
      if (!other.userIDValue.Equals(userIDValue)) return false;
      
      return true;
    }

    /// <summary>
    /// The hash code is built from the same three wrappers that Equals compares, so it changes
    /// whenever a key value changes. An instance whose keys change while it is held in a hash-based
    /// collection will no longer be found there.
    /// </summary>
    public override int GetHashCode()
    {
      // Each wrapper's hash is XORed into a fixed seed. Because XOR is order-independent, two
      // instances whose three wrapper hashes are the same set in a different order produce the
      // same hash code.
      int hashCode = 19088743;

      hashCode ^= versionIDValue.GetHashCode();
      hashCode ^= objectIDValue.GetHashCode();
      hashCode ^= userIDValue.GetHashCode();
      
      return hashCode;
    }

#endregion

#region Class Descriptor

    /// <summary>
    /// Exported under the "AllDescriptors" contract so that MEF composition can gather this
    /// descriptor with those of other classes.
    /// </summary>
    [Export("AllDescriptors")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static IClassDescriptor StaticClassDescriptor
    {
      get
      {
        // A new descriptor, with captions looked up from resources, is built on every read. Its
        // content must be kept identical to the copy returned by GetDescriptorByID for ID 326.
        return new LinkTableDescriptor
        {
          ID = 326,
          Name = "VersionAuthor",
          Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor"),
          Type = typeof(VersionAuthor),
          ImplementedInterfaces = new List<string>() { "ILinkTableRecord" },
          TableName = "KERNEL.VERSION_AUTHORS",
          MapObjectName = "KERNEL.VERSION_AUTHORS",
          Comments = "Version authors.",
          FilterProperties = new List<string> { versionIDPropertyName, objectIDPropertyName, userIDPropertyName },
          DisplayFormat = string.Empty,
          IsKernel = true,
          IconName = null,
          LargeIconName = null,
          Icon = null,
          LargeIcon = null,
          Properties = new List<LinkTablePropertyDescriptor>
          {
            new LinkTablePropertyDescriptor { ID = 0, Name = versionIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_VersionID"), Type = PropertyTypes.Integer, ColumnName = "VERSION_ID", DefaultValue = "-1", Comments = "Version identity.", StringSize = 0, IsRequired = true, IsPrimaryKey = true},
            new LinkTablePropertyDescriptor { ID = 0, Name = objectIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_ObjectID"), Type = PropertyTypes.Integer, ColumnName = "OBJECT_ID", DefaultValue = "-1", Comments = "Object identity.", StringSize = 0, IsRequired = true, IsPrimaryKey = true},
            new LinkTablePropertyDescriptor { ID = 0, Name = userIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_UserID"), Type = PropertyTypes.Integer, ColumnName = "USER_ID", DefaultValue = "-1", Comments = "User identity.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}
          },
          References = new List<LinkTableReferenceDescriptor>
          {
            new LinkTableReferenceDescriptor { ID = 0, Name = "Version", Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_Version"), Type = "Version", ThisKey = versionIDPropertyName, Comments = "Version.", GetClassDescriptor = () => { return Version.StaticClassDescriptor; }},
            new LinkTableReferenceDescriptor { ID = 0, Name = "Object", Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_Object"), Type = "MetadataObject", ThisKey = objectIDPropertyName, Comments = "Metadata object.", GetClassDescriptor = () => { return MetadataObject.StaticClassDescriptor; }},
            new LinkTableReferenceDescriptor { ID = 0, Name = "User", Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_User"), Type = "User", ThisKey = userIDPropertyName, Comments = "User.", GetClassDescriptor = () => { return User.StaticClassDescriptor; }}
          }
        };
      }
    }

    /// <summary>
    /// Exported under the "DescriptorLocator" contract, which lets composition resolve a descriptor
    /// by numeric ID even though the method is private.
    /// </summary>
    [Export("DescriptorLocator")]
    private static IBaseDescriptor GetDescriptorByID(long id)
    {
      switch (id)
      {
        case 326: // the id of the descriptor for this class itself
          return new LinkTableDescriptor
          {
            ID = 326,
            Name = "VersionAuthor",
            Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor"),
            Type = typeof(VersionAuthor),
            ImplementedInterfaces = new List<string>() { "ILinkTableRecord" },
            TableName = "KERNEL.VERSION_AUTHORS",
            MapObjectName = "KERNEL.VERSION_AUTHORS",
            Comments = "Version authors.",
            FilterProperties = new List<string> { versionIDPropertyName, objectIDPropertyName, userIDPropertyName },
            DisplayFormat = string.Empty,
            IsKernel = true,
            IconName = null,
            LargeIconName = null,
            Icon = null,
            LargeIcon = null,
            Properties = new List<LinkTablePropertyDescriptor>
            {
              new LinkTablePropertyDescriptor { ID = 0, Name = versionIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_VersionID"), Type = PropertyTypes.Integer, ColumnName = "VERSION_ID", DefaultValue = "-1", Comments = "Version identity.", StringSize = 0, IsRequired = true, IsPrimaryKey = true},
              new LinkTablePropertyDescriptor { ID = 0, Name = objectIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_ObjectID"), Type = PropertyTypes.Integer, ColumnName = "OBJECT_ID", DefaultValue = "-1", Comments = "Object identity.", StringSize = 0, IsRequired = true, IsPrimaryKey = true},
              new LinkTablePropertyDescriptor { ID = 0, Name = userIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_UserID"), Type = PropertyTypes.Integer, ColumnName = "USER_ID", DefaultValue = "-1", Comments = "User identity.", StringSize = 0, IsRequired = true, IsPrimaryKey = true}
            },
            References = new List<LinkTableReferenceDescriptor>
            {
              new LinkTableReferenceDescriptor { ID = 0, Name = "Version", Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_Version"), Type = "Version", ThisKey = versionIDPropertyName, Comments = "Version.", GetClassDescriptor = () => { return Version.StaticClassDescriptor; }},
              new LinkTableReferenceDescriptor { ID = 0, Name = "Object", Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_Object"), Type = "MetadataObject", ThisKey = objectIDPropertyName, Comments = "Metadata object.", GetClassDescriptor = () => { return MetadataObject.StaticClassDescriptor; }},
              new LinkTableReferenceDescriptor { ID = 0, Name = "User", Caption = ResourceHelper.GetString(typeof(VersionAuthor).Assembly, "Ultima.Metadata.Classes.Resources", "VersionAuthor_User"), Type = "User", ThisKey = userIDPropertyName, Comments = "User.", GetClassDescriptor = () => { return User.StaticClassDescriptor; }}
            }
          };
        // Any ID other than this class's own returns null, so a caller can check several exported
        // locators until one returns a descriptor.
        default:
          return null;
      }
    }

#endregion
  }
}
