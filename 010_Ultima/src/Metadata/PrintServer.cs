using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;
using Ultima.ClassDescriptors;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;

namespace Ultima.Metadata {

  // ****************** class: PrintServer ********************

  /// <summary>
  ///   Print servers.
  ///
  /// </summary>
  [LocalizedDisplayName(typeof(PrintServer), "Ultima.Metadata.Classes.Resources", "PrintServer")]
  [Serializable]
  [Table(Name = "KERNEL.PRINT_SERVERS")]
  public class PrintServer : IBusinessObject, IEntity, ISerializable, ICloneable, IDictionaryRecord, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintServer> {

    // *************** constructor: PrintServer ***************
    // ***
    // Initialize editable object values.
    //
    public PrintServer() {
      idValue = default(EditableValue<System.Int64>);
      nameValue = default(EditableValue<String>);
      descriptionValue = default(EditableValue<String>);
      ipAddressValue = default(EditableValue<String>);
      portValue = default(EditableValue<System.Int64>);
    }

    // ***************** copy constructor: PrintServer ***************
    // ***
    // Create new instance of PrintServer with same values as another.
    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="other">The item to copy</param>
    public PrintServer(PrintServer other) : this() {
      // A null source yields an instance with default values instead of throwing.
      if (other != null) {
        // Only the five values are copied. saved and initialized keep their false defaults, so a
        // copy never reports Saved.
        idValue = new EditableValue<long>(other.idValue);
        nameValue = new EditableValue<String>(other.nameValue);
        descriptionValue = new EditableValue<String>(other.descriptionValue);
        ipAddressValue = new EditableValue<String>(other.ipAddressValue);
        portValue = new EditableValue<long>(other.portValue);
      }
    }

    // ********** serialization constructor: PrintServer **********
    // ***
    // Deserializes editable values.
    //
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected PrintServer(SerializationInfo info, StreamingContext context) {
      // The keys "S" and "I" share the info with whatever the five values write, so they must not
      // collide with those keys. Saved and Initialized are restored here, unlike in the copy
      // constructor, which leaves both false.
      saved = info.GetBoolean("S");
      initialized = info.GetBoolean("I");
      // The number passed as the StreamingContext's second argument is the only thing telling the
      // five values apart inside the one shared SerializationInfo. Each field must keep the same
      // number here and in GetObjectData (ID 0, Name 1, Description 2, IpAddress 3, Port 4), or
      // values come back in the wrong fields.
      idValue = new EditableValue<System.Int64>(info, new StreamingContext(context.State, 0));
      nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 1));
      descriptionValue = new EditableValue<String>(info, new StreamingContext(context.State, 2));
      ipAddressValue = new EditableValue<String>(info, new StreamingContext(context.State, 3));
      portValue = new EditableValue<System.Int64>(info, new StreamingContext(context.State, 4));
    }

    // ************* method: ISerializable.GetObjectData *************
    // ***
    // Serializes editable values.
    //
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      // Saved and Initialized travel with the object, so a deserialized instance keeps its
      // loaded-from-store state.
      info.AddValue("S", saved);
      info.AddValue("I", initialized);
      // These numbers must match the deserialization constructor one for one. Renumbering or
      // reordering only one side breaks every instance already serialized.
      idValue.GetObjectData(info, new StreamingContext(context.State, 0));
      nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
      descriptionValue.GetObjectData(info, new StreamingContext(context.State, 2));
      ipAddressValue.GetObjectData(info, new StreamingContext(context.State, 3));
      portValue.GetObjectData(info, new StreamingContext(context.State, 4));
    }

    // ********************** method: ICloneable.Clone **********************
    // ***
    // Implementation of ICloneable to return a copy of an instance.
    /// <summary>
    /// Create a new instance from an existing instance
    /// </summary>
    /// <returns>A copy of the original instance</returns>
    object ICloneable.Clone() {
      // Clone goes through the copy constructor, so a clone starts with Saved false.
      return new PrintServer(this);
    }

    // ******************** method: public RejectChanges ********************
    // ***
    // Clears dirt from editable values and unwraps original values.
    //
    /// <summary>
    /// Forgets all changes and sets the state of the object to unchanged
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RejectChanges() {
      // Because of this guard, no events fire when nothing has changed.
      if (IsChanged) {
        // One PropertyChanging fires before and one PropertyChanged after all five values are
        // reverted, each with a null name, rather than five separate pairs.
        OnPropertyChanging(allPropertiesChangingArgs);
        idValue.RejectChanges();
        nameValue.RejectChanges();
        descriptionValue.RejectChanges();
        ipAddressValue.RejectChanges();
        portValue.RejectChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    // ********************** method: AcceptChanges **********************
    // ***
    // Clears out original values and resets the state of the object.
    //
    /// <summary>
    /// Keeps all changes and sets the state of the object to unchanged
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void AcceptChanges() {
      if (IsChanged) {
        // Same pairing as RejectChanges: notifications fire only when something changed, and once
        // for all properties.
        OnPropertyChanging(allPropertiesChangingArgs);
        idValue.AcceptChanges();
        nameValue.AcceptChanges();
        descriptionValue.AcceptChanges();
        ipAddressValue.AcceptChanges();
        portValue.AcceptChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    // ************************ public property: IsChanged ************************
    // ***
    // Returns true when a change has been made to any editable property.
    //
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsChanged {
      // Only the five values count. Saved and Initialized never make the record changed.
      get { return (
          idValue.IsChanged ||
          nameValue.IsChanged ||
          descriptionValue.IsChanged ||
          ipAddressValue.IsChanged ||
          portValue.IsChanged
        );
      }
    }

    // ********************** public method: BeginEdit **********************
    // ***
    // Begins an editing session on editable values to preserve originals.
    //
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void BeginEdit() {
      // BeginEdit, CancelEdit and EndEdit raise no change notifications from this class.
      idValue.BeginEdit();
      nameValue.BeginEdit();
      descriptionValue.BeginEdit();
      ipAddressValue.BeginEdit();
      portValue.BeginEdit();
    }

    // ********************** public method: CancelEdit **********************
    // ***
    // Discards changes made during an editing session.
    //
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void CancelEdit() {
      // Nothing is raised here, so listeners that need current values after a cancel must read
      // them again.
      idValue.CancelEdit();
      nameValue.CancelEdit();
      descriptionValue.CancelEdit();
      ipAddressValue.CancelEdit();
      portValue.CancelEdit();
    }

    // ********************** public method: EndEdit **********************
    // ***
    // Ends an editing session and accepts changes made during editing.
    //
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void EndEdit() {
      idValue.EndEdit();
      nameValue.EndEdit();
      descriptionValue.EndEdit();
      ipAddressValue.EndEdit();
      portValue.EndEdit();
    }

    #region Change Notification
    // **************** event: PropertyChanged ***************
    // ***
    // Notification consumers set up a handler for this event.
    //
    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    // **************** method: OnPropertyChanged ***************
    // ***
    // Called after a property has changed.
    //
    /// <summary>
    /// Notifies consumers about property changes. This should be called after property changes.
    /// </summary>
    /// <param name="args">The event data to send to consumers.</param>
    private void OnPropertyChanged(PropertyChangedEventArgs args) {
      if (PropertyChanged != null) {
        PropertyChanged(this, args);
      }
    }

    // ************** event: PropertyChanging *************
    // ***
    // Notification consumers set up a handler for this event.
    //
    /// <summary>
    /// Occurs when a property value is changing.
    /// </summary>
    public event PropertyChangingEventHandler PropertyChanging;

    // ************** method: OnPropertyChanging *************
    // ***
    // Called before a property has changed.
    //
    /// <summary>
    /// Notifies consumers about property changes. This should be called before property changes.
    /// </summary>
    /// <param name="args">The event data to send to consumers.</param>
    private void OnPropertyChanging(PropertyChangingEventArgs args) {
      if (PropertyChanging != null) {
        PropertyChanging(this, args);
      }
    }
    #endregion

    #region IEditableObject Members

    // *** Event Setup ***
    private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
    /// <summary>
    /// These are shared statically. The event args carry only the property name, so one instance
    /// per property serves every object.
    /// </summary>
    private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
    private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
    private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
    private static PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs(descriptionPropertyName);
    private static PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs(descriptionPropertyName);
    private static PropertyChangingEventArgs ipAddressPropertyChangingArgs = new PropertyChangingEventArgs(ipAddressPropertyName);
    private static PropertyChangedEventArgs ipAddressPropertyChangedArgs = new PropertyChangedEventArgs(ipAddressPropertyName);
    private static PropertyChangingEventArgs portPropertyChangingArgs = new PropertyChangingEventArgs(portPropertyName);
    private static PropertyChangedEventArgs portPropertyChangedArgs = new PropertyChangedEventArgs(portPropertyName);
    /// <summary>
    /// A null property name is the INotifyPropertyChanged convention for "all properties", so bound
    /// views refresh every field.
    /// </summary>
    private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
    private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

    // *************** public propertyName: ID ***************
    // ***
    // Gets or sets ID for the underlying property value.
    //
    /// <summary>
    /// Identity
    /// Gets or sets ID for the underlying value. This property implements INotifyPropertyChanged.
    /// </summary>
    /// <value>A value of type <see cref="Int64" />.</value>
    [LocalizedDisplayName(typeof(PrintServer), "Ultima.Metadata.Classes.Resources", "PrintServer_ID")]
    [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
    [Browsable(true)]
    public System.Int64 ID {
      // The Column attribute names no Storage, so LINQ to SQL reads and writes ID through these
      // accessors, and materializing a row runs the setter.
      get { return idValue.Value; }
      set {
        // Assigning an equal value returns early, with no events and no write.
        if (idValue.NotEqualsTo(value)) {
          OnPropertyChanging(idPropertyChangingArgs);
          idValue.Value = value;
          OnPropertyChanged(idPropertyChangedArgs);
        }
      }
    }

    // *************** public propertyName: Name ***************
    // ***
    // Gets or sets Name for the underlying property value.
    //
    /// <summary>
    /// Name
    /// Gets or sets Name for the underlying value. This property implements INotifyPropertyChanged.
    /// </summary>
    /// <value>A value of type <see cref="String" />.</value>
    [LocalizedDisplayName(typeof(PrintServer), "Ultima.Metadata.Classes.Resources", "PrintServer_Name")]
    [Column(Name = "NAME", CanBeNull = true)]
    [Browsable(true)]
    public System.String Name {
      get { return nameValue.Value; }
      set {
        if (nameValue.NotEqualsTo(value)) {
          OnPropertyChanging(namePropertyChangingArgs);
          nameValue.Value = value;
          OnPropertyChanged(namePropertyChangedArgs);
        }
      }
    }

    // *************** public propertyName: Description ***************
    // ***
    // Gets or sets Description for the underlying property value.
    //
    /// <summary>
    /// Description
    /// Gets or sets Description for the underlying value. This property implements INotifyPropertyChanged.
    /// </summary>
    /// <value>A value of type <see cref="String" />.</value>
    [LocalizedDisplayName(typeof(PrintServer), "Ultima.Metadata.Classes.Resources", "PrintServer_Description")]
    [Column(Name = "DESCRIPTION", CanBeNull = true)]
    [Browsable(true)]
    public System.String Description {
      get { return descriptionValue.Value; }
      set {
        if (descriptionValue.NotEqualsTo(value)) {
          OnPropertyChanging(descriptionPropertyChangingArgs);
          descriptionValue.Value = value;
          OnPropertyChanged(descriptionPropertyChangedArgs);
        }
      }
    }

    // *************** public propertyName: IpAddress ***************
    // ***
    // Gets or sets IpAddress for the underlying property value.
    //
    /// <summary>
    /// IpAddress
    /// Gets or sets IpAddress for the underlying value. This property implements INotifyPropertyChanged.
    /// </summary>
    /// <value>A value of type <see cref="String" />.</value>
    [LocalizedDisplayName(typeof(PrintServer), "Ultima.Metadata.Classes.Resources", "PrintServer_IpAddress")]
    [Column(Name = "IP_ADDRESS", CanBeNull = true)]
    [Browsable(true)]
    public System.String IpAddress {
      // Stored as text with no format check. Null is allowed, matching CanBeNull = true.
      get { return ipAddressValue.Value; }
      set {
        if (ipAddressValue.NotEqualsTo(value)) {
          OnPropertyChanging(ipAddressPropertyChangingArgs);
          ipAddressValue.Value = value;
          OnPropertyChanged(ipAddressPropertyChangedArgs);
        }
      }
    }

    // *************** public propertyName: Port ***************
    // ***
    // Gets or sets Port for the underlying property value.
    //
    /// <summary>
    /// Port
    /// Gets or sets Port for the underlying value. This property implements INotifyPropertyChanged.
    /// </summary>
    /// <value>A value of type <see cref="Int64" />.</value>
    [LocalizedDisplayName(typeof(PrintServer), "Ultima.Metadata.Classes.Resources", "PrintServer_Port")]
    [Column(Name = "PORT", CanBeNull = false)]
    [Browsable(true)]
    public System.Int64 Port {
      // Any Int64 is accepted. The setter checks no port range.
      get { return portValue.Value; }
      set {
        if (portValue.NotEqualsTo(value)) {
          OnPropertyChanging(portPropertyChangingArgs);
          portValue.Value = value;
          OnPropertyChanged(portPropertyChangedArgs);
        }
      }
    }

    /// <summary>
    /// Gets whether and only if the ID property has actually been assigned.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsIDChanged {
      get { return idValue.IsChanged; }
    }

    /// <summary>
    /// Gets whether and only if the Name property has actually been assigned.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsNameChanged {
      get { return nameValue.IsChanged; }
    }

    /// <summary>
    /// Gets whether and only if the Description property has actually been assigned.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsDescriptionChanged {
      get { return descriptionValue.IsChanged; }
    }

    /// <summary>
    /// Gets whether and only if the IpAddress property has actually been assigned.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsIpAddressChanged {
      get { return ipAddressValue.IsChanged; }
    }

    /// <summary>
    /// Gets whether and only if the Port property has actually been assigned.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsPortChanged {
      get { return portValue.IsChanged; }
    }

    #endregion IEditableObject Members

    #region IEntity Members

    // ****************** property: Saved ******************
    // ***
    // Indicates whether this object has been saved.
    //
    /// <summary>
    /// Gets or sets whether and only if this object was actually loaded from the datastore. Do not call.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool Saved {
      // Setting Saved raises no events and does not count toward IsChanged or Equals.
      get { return saved; }
      set { saved = value; }
    }

    /// <summary>
    /// Reachable only through IEntity. It is serialized under "I".
    /// </summary>
    bool initialized;

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    bool IEntity.Initialized {
      get { return initialized; }
      set { initialized = value; }
    }
    #endregion

    #region IDictionaryRecord Members

    /// <summary>
    /// Each of these names is used as a switch label, an event-arg name and a descriptor name, so
    /// it must equal its property name exactly. The switches compare case-sensitively, so "id"
    /// counts as unknown.
    /// </summary>
    private const string idPropertyName = "ID";
    private const string namePropertyName = "Name";
    private const string descriptionPropertyName = "Description";
    private const string ipAddressPropertyName = "IpAddress";
    private const string portPropertyName = "Port";

    /// <summary>
    /// Gets or sets a property on this object by its property name.
    /// </summary>
    /// <param name="propertyName">The object property name.</param>
    /// <returns>The value of the specified property name.</returns>
    /// <exception cref="ArgumentOutOfRangeException">When property name is unknown.</exception>
    public object this[string propertyName] {
      // Unlike the typed properties, setting through the indexer raises no change events.
      get { return GetPropertyValue(propertyName); }
      set { SetPropertyValue(propertyName, value); }
    }

    /// <summary>
    /// Indicates whether a property value has been changed.
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    /// <returns>True when the property is changed, otherwise false.</returns>
    /// <exception cref="ArgumentOutOfRangeException">When property name is unknown.</exception>
    public bool IsPropertyChanged(string propertyName) {
      // An unknown or null name falls through to default and throws ArgumentOutOfRangeException.
      switch (propertyName) {
        case idPropertyName: return IsIDChanged;
        case namePropertyName: return IsNameChanged;
        case descriptionPropertyName: return IsDescriptionChanged;
        case ipAddressPropertyName: return IsIpAddressChanged;
        case portPropertyName: return IsPortChanged;
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    private object GetPropertyValue(string propertyName) {
      switch (propertyName) {
        case idPropertyName: return idValue.Value;
        case namePropertyName: return nameValue.Value;
        case descriptionPropertyName: return descriptionValue.Value;
        case ipAddressPropertyName: return ipAddressValue.Value;
        case portPropertyName: return portValue.Value;
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    private void SetPropertyValue(string propertyName, object value) {
      switch (propertyName) {
        // Writes through the indexer skip the NotEqualsTo check and raise no PropertyChanging or
        // PropertyChanged, unlike the public setters. The casts unbox exactly. this["Port"] = 9100
        // throws InvalidCastException because 9100 is a boxed Int32, so it must be written 9100L.
        // Null throws for ID and Port, and is accepted for the three strings.
        case idPropertyName: idValue.Value = (Int64)value; break;
        case namePropertyName: nameValue.Value = (String)value; break;
        case descriptionPropertyName: descriptionValue.Value = (String)value; break;
        case ipAddressPropertyName: ipAddressValue.Value = (String)value; break;
        case portPropertyName: portValue.Value = (Int64)value; break;
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    #endregion IDictionaryRecord Members

    #region IEquatable<PrintServer> Members

    /// <summary>
    /// Indicates whether the other object is equal to the current object.
    /// </summary>
    /// <param name="other">The object to compare for equality.</param>
    public override bool Equals(object other) {
      // A null or non-PrintServer argument becomes null here and yields false.
      return Equals(other as PrintServer);
    }

    /// <summary>
    /// Indicates whether the other object is equal to the current object.
    /// </summary>
    /// <param name="other">The object to compare for equality.</param>
    public bool Equals(PrintServer other) {

      // Check for null:
      if (other == null) { return false; }

      // Test ID:
      if (!other.idValue.Equals(this.idValue)) { return false; }

      // Test Name:
      if (!other.nameValue.Equals(this.nameValue)) { return false; }

      // Test Description:
      if (!other.descriptionValue.Equals(this.descriptionValue)) { return false; }

      // Test IpAddress:
      if (!other.ipAddressValue.Equals(this.ipAddressValue)) { return false; }

      // Test Port:
      if (!other.portValue.Equals(this.portValue)) { return false; }

      // Good:
      return true;
    }

    /// <summary>
    /// Serves as a hash function for a particular type. <see cref="GetHashCode" /> is suitable
    /// for use in hashing algorithms and data structures such as a hash table.
    /// </summary>
    public override int GetHashCode() {
      // All five values are mixed in, so the hash changes whenever any property changes. An
      // instance must not be edited while it is a key in a hash-based set or dictionary. XOR
      // cancels equal parts: if nameValue and descriptionValue hash alike, the two contribute
      // nothing together. The constant is the same for every instance and distinguishes nothing.
      return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ descriptionValue.GetHashCode() ^ ipAddressValue.GetHashCode() ^ portValue.GetHashCode();
    }

    #endregion IEquatable<PrintServer> Members

    #region ClassDescriptor

    /// <summary>
    /// Gets the runtime descriptive metadata for this class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public IClassDescriptor ClassDescriptor {
      get { return StaticClassDescriptor; }
    }

    /// <summary>
    /// Gets the runtime descriptive metadata for this class.
    /// </summary>
    [Export("AllDescriptors")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static IClassDescriptor StaticClassDescriptor {
      // MEF reads this getter to supply the "AllDescriptors" export.
      get {
        // A new descriptor, with its resource strings and images, is built on every read, so two
        // reads return distinct objects. Every value here is repeated in GetDescriptorByID and
        // must be changed in both places. That includes 167, which is also the case label there.
        var c = new DictionaryDescriptor {
          ID = 167,
          Name = "PrintServer",
          Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer"),
          Type = typeof(PrintServer),
          ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
          TableName     = "KERNEL.PRINT_SERVERS",
          MapObjectName = "KERNEL.PRINT_SERVERS",
          SequenceName  = "KERNEL.PRINT_SERVERS_SEQ",
          Comments      = "Print servers.",
          Guid = new Guid("f3e13cfb-0316-f19e-9b27-f02a17edfcf7"),
          DisplayFormat = ValueDisplayFormat,
          IsCached = false,
          IsSmall = true,
          IsKernel = true,
          TransparentTranslation = false,
          NotificationEnabled = false,
          DefaultSearchProperty = namePropertyName,
          ParentProperty = string.Empty,
          FilterProperties = new List<string>() { idPropertyName, namePropertyName, descriptionPropertyName, ipAddressPropertyName, portPropertyName },
          IconName = "ClassIcons\\PrintServer.png",
          LargeIconName = "ClassIcons\\PrintServerLarge.png",
          Icon = (Image) ResourceHelper.GetObject(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_CmdIcon"),
          LargeIcon = (Image) ResourceHelper.GetObject(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_LargeCmdIcon"),
        };
        // The ID entry's ColumnName is the constant "ID". The other ColumnName literals must match
        // the Column attributes on the properties. ID and Port are IsRequired, matching their
        // CanBeNull = false columns, yet their DefaultValue is empty like the rest.
        c.Properties = new List<DictionaryPropertyDescriptor>() {
          new DictionaryPropertyDescriptor() {
            // Every property and lookup descriptor in this class uses ID 0, so only Name tells
            // them apart.
            ID = 0,
            Name = idPropertyName,
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_ID"),
            Type = PropertyTypes.Integer,
            ColumnName = idPropertyName,
            DefaultValue = string.Empty,
            Comments = "Identity.",
            StringSize = 0,
            IsRequired = true,
            IsTranslatable = false,
          },
          new DictionaryPropertyDescriptor() {
            ID = 0,
            Name = namePropertyName,
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Name"),
            Type = PropertyTypes.String,
            ColumnName = "NAME",
            DefaultValue = string.Empty,
            Comments = "Name.",
            StringSize = 0,
            IsRequired = false,
            IsTranslatable = false,
          },
          new DictionaryPropertyDescriptor() {
            ID = 0,
            Name = descriptionPropertyName,
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Description"),
            Type = PropertyTypes.String,
            ColumnName = "DESCRIPTION",
            DefaultValue = string.Empty,
            Comments = "Description.",
            StringSize = 0,
            IsRequired = false,
            IsTranslatable = false,
          },
          new DictionaryPropertyDescriptor() {
            ID = 0,
            Name = ipAddressPropertyName,
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_IpAddress"),
            Type = PropertyTypes.String,
            ColumnName = "IP_ADDRESS",
            DefaultValue = string.Empty,
            Comments = "IP address.",
            StringSize = 0,
            IsRequired = false,
            IsTranslatable = false,
          },
          new DictionaryPropertyDescriptor() {
            ID = 0,
            Name = portPropertyName,
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Port"),
            Type = PropertyTypes.Integer,
            ColumnName = "PORT",
            DefaultValue = string.Empty,
            Comments = "Port.",
            StringSize = 0,
            IsRequired = true,
            IsTranslatable = false,
          },
        };

        // Lookups show ID, IpAddress and Port, the same three fields as ValueDisplayFormat. Name
        // and Description can be filtered on but are not shown here. Caption keys use the
        // "_Lookup__" form, which is distinct from the property caption keys.
        c.LookupProperties = new List<LookupPropertyDescriptor>() {
          new LookupPropertyDescriptor() {
            ID = 0,
            Name = idPropertyName,
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Lookup__ID"),
            Comments = null,
          },
          new LookupPropertyDescriptor() {
            ID = 0,
            Name = ipAddressPropertyName,
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Lookup__IpAddress"),
            Comments = null,
          },
          new LookupPropertyDescriptor() {
            ID = 0,
            Name = portPropertyName,
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Lookup__Port"),
            Comments = null,
          },
        };

        return c;
      }
    }

    // **************** search descriptor: GetDescriptorByID ***************
    // ***
    // Locates descriptive metadata by class identity.
    //
    /// <summary>
    /// Locates a schema descriptor using an identity.
    /// </summary>
    /// <param name="id">The schema identity of the descriptor being located.</param>
    /// <returns>An instance of <see cref="IClassDescriptor" /> or null when there is no match.</returns>
    [Export("DescriptorLocator")]
    private static IBaseDescriptor GetDescriptorByID(long id) {
      // Exported as "DescriptorLocator" even though it is private. Only identity 167 is answered
      // here.
      switch (id) {
        case 167: {
          // This copy must stay identical to StaticClassDescriptor. A change made in only one
          // gives different metadata depending on which export a caller goes through.
          var c = new DictionaryDescriptor {
            ID = 167,
            Name = "PrintServer",
            Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer"),
            Type = typeof(PrintServer),
            ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
            TableName     = "KERNEL.PRINT_SERVERS",
            MapObjectName = "KERNEL.PRINT_SERVERS",
            SequenceName  = "KERNEL.PRINT_SERVERS_SEQ",
            Comments      = "Print servers.",
            Guid = new Guid("f3e13cfb-0316-f19e-9b27-f02a17edfcf7"),
            DisplayFormat = ValueDisplayFormat,
            IsCached = false,
            IsSmall = true,
            IsKernel = true,
            TransparentTranslation = false,
            NotificationEnabled = false,
            DefaultSearchProperty = namePropertyName,
            ParentProperty = string.Empty,
            FilterProperties = new List<string>() { idPropertyName, namePropertyName, descriptionPropertyName, ipAddressPropertyName, portPropertyName },
            IconName = "ClassIcons\\PrintServer.png",
            LargeIconName = "ClassIcons\\PrintServerLarge.png",
            Icon = (Image) ResourceHelper.GetObject(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_CmdIcon"),
            LargeIcon = (Image) ResourceHelper.GetObject(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_LargeCmdIcon"),
          };
          c.Properties = new List<DictionaryPropertyDescriptor>() {
            new DictionaryPropertyDescriptor() {
              ID = 0,
              Name = idPropertyName,
              Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_ID"),
              Type = PropertyTypes.Integer,
              ColumnName = idPropertyName,
              DefaultValue = string.Empty,
              Comments = "Identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false,
            },
            new DictionaryPropertyDescriptor() {
              ID = 0,
              Name = namePropertyName,
              Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Name"),
              Type = PropertyTypes.String,
              ColumnName = "NAME",
              DefaultValue = string.Empty,
              Comments = "Name.",
              StringSize = 0,
              IsRequired = false,
              IsTranslatable = false,
            },
            new DictionaryPropertyDescriptor() {
              ID = 0,
              Name = descriptionPropertyName,
              Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Description"),
              Type = PropertyTypes.String,
              ColumnName = "DESCRIPTION",
              DefaultValue = string.Empty,
              Comments = "Description.",
              StringSize = 0,
              IsRequired = false,
              IsTranslatable = false,
            },
            new DictionaryPropertyDescriptor() {
              ID = 0,
              Name = ipAddressPropertyName,
              Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_IpAddress"),
              Type = PropertyTypes.String,
              ColumnName = "IP_ADDRESS",
              DefaultValue = string.Empty,
              Comments = "IP address.",
              StringSize = 0,
              IsRequired = false,
              IsTranslatable = false,
            },
            new DictionaryPropertyDescriptor() {
              ID = 0,
              Name = portPropertyName,
              Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Port"),
              Type = PropertyTypes.Integer,
              ColumnName = "PORT",
              DefaultValue = string.Empty,
              Comments = "Port.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false,
            },
          };

          c.LookupProperties = new List<LookupPropertyDescriptor>() {
            new LookupPropertyDescriptor() {
              ID = 0,
              Name = idPropertyName,
              Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Lookup__ID"),
              Comments = null,
            },
            new LookupPropertyDescriptor() {
              ID = 0,
              Name = ipAddressPropertyName,
              Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Lookup__IpAddress"),
              Comments = null,
            },
            new LookupPropertyDescriptor() {
              ID = 0,
              Name = portPropertyName,
              Caption = ResourceHelper.GetString(typeof(PrintServer).Assembly, "Ultima.Metadata.Classes.Resources", "PrintServer_Lookup__Port"),
              Comments = null,
            },
          };

          return c;
        }
      }
      // Any id other than 167 returns null rather than throwing.
      return null;
    }

    #endregion

    // **************** method: ToString ***************
    // ***
    // Returns a string that represents the current object.
    //
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString() {
      // Only FormatException is caught, so ToString returns an explanatory string instead of
      // throwing when the format names a missing property. Other exceptions still propagate.
      try {
        return ValueDisplayFormat.FormatWith(this);
      }
      catch (FormatException fexc) {
        // The full exception goes to trace listeners, while the returned string holds only its
        // message.
        Trace.WriteLine(fexc.ToString());
        return "PrintServer.DisplayFormat references a property that doesn't exist. " + fexc.Message;
      }
    }
    
    #region Tables

    IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables {
      // The store is created on first access and then reused. Both delegates it wraps always
      // throw, because this record has no link tables.
      get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
    }

    /// <summary>
    /// Always throws: this record has no link table of any name.
    /// </summary>
    void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
      throw new ArgumentOutOfRangeException("linkTableName");
    }

    ILinkTable GetLinkTable(string linkTableName) {
      throw new ArgumentOutOfRangeException("linkTableName");
    }

    IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists {
      // Same lazy pattern as LinkTables. Both delegates always throw.
      get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
    }

    /// <summary>
    /// Always throws: this record owns no dictionary tables.
    /// </summary>
    void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }

    IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }

    /// <summary>
    /// Both fields stay null until the matching interface property is first read.
    /// </summary>
    KeyValueStore<string, ILinkTable> linkTableStore;
    KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
    #endregion

    private EditableValue<System.Int64> idValue;
    private EditableValue<String> nameValue;
    private EditableValue<String> descriptionValue;
    private EditableValue<String> ipAddressValue;
    private EditableValue<System.Int64> portValue;
    /// <summary>
    /// A public const is compiled into every assembly that reads it, so changing this text needs
    /// those assemblies rebuilt. The placeholders name properties, so with ID 5 and Port 9100 the
    /// text is "5, " then the IP address, then ":9100". Renaming a property without updating this
    /// string sends ToString into its FormatException branch.
    /// </summary>
    public const string ValueDisplayFormat = "{ID}, {IpAddress}:{Port}";

    /// <summary>
    /// Serialized under "S". The copy constructor never copies it.
    /// </summary>
    private bool saved;

  }
}
