/*
 * Defines an editable, change-tracked record with a long ID and a string Name, mapped to a
 * database view, plus the metadata that describes it. The two values live in EditableValue fields:
 * property setters, the string indexer, the edit and accept/reject methods, equality, hashing and
 * serialization all work on those two fields. Property setters raise PropertyChanging before a
 * write and PropertyChanged after it, using shared static event-argument objects declared in the
 * second partial block. The class descriptor is exported through the "AllDescriptors" contract,
 * and a lookup by numeric ID through the "DescriptorLocator" contract. Both build the descriptor
 * from the same literal values, so they must be edited together.
 */
namespace Ultima.Metadata
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.Composition;
  using System.Data;
  using System.Data.Linq.Mapping;
  using System.Drawing;
  using System.Drawing.Design;
  using System.Runtime.Serialization;
  using System.Diagnostics;
  using Ultima.EditableObjects;
  using Ultima.ClassDescriptors;
  using Ultima.Localization;

  [LocalizedDisplayName(typeof(DocumentLinkType), "Ultima.Metadata.Classes.Resources", "DocumentLinkType")]
  [Table(Name = "KERNEL.VDOC_LINKS")]
  [Serializable]
  public partial class DocumentLinkType : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentLinkType>
  {
    /// <summary>
    /// These names are the case labels in IsPropertyChanged, GetPropertyValue and SetPropertyValue.
    /// The string switch matches by exact, case-sensitive comparison, so "id" falls to the default
    /// branch and throws ArgumentOutOfRangeException.
    /// </summary>
    private const string idPropertyName = "ID";
    private const string namePropertyName = "Name";
    /// <summary>
    /// Used both by ToString and as the descriptor's DisplayFormat. Each placeholder must name a
    /// property of this class, otherwise ToString takes its FormatException branch.
    /// </summary>
    public const string ValueDisplayFormat = "{ID}, {Name}";
    /// <summary>
    /// The two editable values hold all of the record's field state. Change flags, edit sessions,
    /// equality and serialization are all delegated to them.
    /// </summary>
    private EditableValue<long> idValue;
    private EditableValue<string> nameValue;
    /// <summary>
    /// Plain flags that are only stored and serialized. They take no part in Equals or GetHashCode,
    /// and the copy constructor does not copy them.
    /// </summary>
    private bool saved;
    private bool initialized;
    /// <summary>
    /// Both stores are created lazily on first access through the explicit IDictionaryRecord
    /// properties.
    /// </summary>
    private KeyValueStore<string, ILinkTable> linkTableStore;
    private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
    [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
    [LocalizedDisplayName(typeof(DocumentLinkType), "Ultima.Metadata.Classes.Resources", "DocumentLinkType_ID")]
    [Browsable(true)]
    public long ID
    {
      get { return this.idValue.Value; }
      // Events fire only when NotEqualsTo reports a difference, so assigning the current value
      // raises neither event. The order Changing, then write, then Changed lets Changing handlers
      // still read the old value.
      set { if (this.idValue.NotEqualsTo(value)) { OnPropertyChanging(idPropertyChangingArgs); this.idValue.Value = value; OnPropertyChanged(idPropertyChangedArgs); } }
    }
    [LocalizedDisplayName(typeof(DocumentLinkType), "Ultima.Metadata.Classes.Resources", "DocumentLinkType_Name")]
    [Column(Name = "NAME", CanBeNull = false)]
    [Browsable(true)]
    public string Name
    {
      get { return this.nameValue.Value; }
      // Follows the same order as the ID setter: no events on an equal value, otherwise Changing,
      // write, Changed.
      set { if (this.nameValue.NotEqualsTo(value)) { OnPropertyChanging(namePropertyChangingArgs); this.nameValue.Value = value; OnPropertyChanged(namePropertyChangedArgs); } }
    }
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsIDChanged
    {
      get { return idValue.IsChanged; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsNameChanged
    {
      get { return nameValue.IsChanged; }
    }

    public DocumentLinkType()
    {
      // Both values must exist before any property, IsChanged or edit call, because every member
      // dereferences them without a null check.
      this.idValue = new EditableValue<long>();
      this.nameValue = new EditableValue<string>();
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so a null argument yields an empty record
    /// rather than one with null fields. Event subscribers and the Saved/Initialized flags are not
    /// carried over.
    /// </summary>
    public DocumentLinkType(DocumentLinkType other)
      : this()
    {
      if (other != null)
      {
        this.idValue = new EditableValue<long>(other.idValue);
        this.nameValue = new EditableValue<string>(other.nameValue);
      }
    }

    /// <summary>
    /// Does not chain to this(). Every field the class needs after deserialization must be set
    /// here, and the lazily created stores stay null until first use.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected DocumentLinkType(SerializationInfo info, StreamingContext context)
    {
      this.saved = info.GetBoolean("S");
      this.initialized = info.GetBoolean("I");
      // Context 0 and 1 keep the two values' entries apart within the same SerializationInfo.
      // These indices must match those used in GetObjectData.
      this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
      this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // The keys "S" and "I" must match the names read back in the serialization constructor.
      info.AddValue("S", this.saved);
      info.AddValue("I", this.initialized);
      idValue.GetObjectData(info, new StreamingContext(context.State, 0));
      nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
    }
    #region ICloneable Members

    object ICloneable.Clone()
    {
      // The clone is built by the copy constructor, so it has its own editable values, no event
      // subscribers, and Saved and Initialized both false.
      return new DocumentLinkType(this);
    }

    #endregion ICloneable Members

    #region IEditableObject Members

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RejectChanges()
    {
      // Does nothing when neither value has changed, so no events fire. The null-named arguments
      // tell listeners that every property may have changed.
      if (IsChanged)
      {
        OnPropertyChanging(allPropertiesChangingArgs);
        idValue.RejectChanges();
        nameValue.RejectChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void AcceptChanges()
    {
      // Works the same way as RejectChanges: it acts only when something changed and wraps both
      // values in all-properties events.
      if (IsChanged)
      {
        OnPropertyChanging(allPropertiesChangingArgs);
        idValue.AcceptChanges();
        nameValue.AcceptChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsChanged
    {
      // The non-short-circuit | evaluates both flags, but the result is the same as with ||. It is
      // true if either value has changed.
      get { return idValue.IsChanged | nameValue.IsChanged; }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void BeginEdit()
    {
      // BeginEdit, CancelEdit and EndEdit raise no property events. Any notification of the edit
      // state is left to the editable values themselves.
      idValue.BeginEdit();
      nameValue.BeginEdit();
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void CancelEdit()
    {
      idValue.CancelEdit();
      nameValue.CancelEdit();
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void EndEdit()
    {
      idValue.EndEdit();
      nameValue.EndEdit();
    }

    #endregion IEditableObject Members

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(PropertyChangedEventArgs args)
    {
      // Raising with no subscribers is a no-op. RejectChanges and AcceptChanges pass null-named
      // arguments here to signal all properties.
      if (PropertyChanged != null)
        PropertyChanged(this, args);
    }
    #endregion

    #region INotifyPropertyChanging Members

    public event PropertyChangingEventHandler PropertyChanging;

    private void OnPropertyChanging(PropertyChangingEventArgs args)
    {
      if (PropertyChanging != null)
        PropertyChanging(this, args);
    }

    #endregion INotifyPropertyChanging Members

    #region IEntityRecord Members

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool Saved
    {
      // The flag is not validated or changed anywhere in this class. It only travels through
      // serialization.
      get { return saved; }
      set { saved = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    bool IEntity.Initialized
    {
      get { return initialized; }
      set { initialized = value; }
    }

    /// <summary>
    /// Routes by property name. Unlike the typed properties, writes through the indexer go straight
    /// to the editable value, with no NotEqualsTo check and no Changing/Changed events.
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
    /// Answers per field. Any name other than "ID" or "Name" throws instead of returning false.
    /// </summary>
    public bool IsPropertyChanged(string propertyName)
    {
      switch (propertyName)
      {
        case idPropertyName: return IsIDChanged;
        case namePropertyName: return IsNameChanged;
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }
    private object GetPropertyValue(string propertyName)
    {
      switch (propertyName)
      {
        case idPropertyName: return this.idValue.Value;
        case namePropertyName: return this.nameValue.Value;
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    private void SetPropertyValue(string propertyName, object value)
    {
      switch (propertyName)
      {
        // Unboxing needs a boxed long: a boxed int throws InvalidCastException, and null throws
        // NullReferenceException. The Name branch accepts null and throws InvalidCastException for
        // any non-string.
        case idPropertyName: this.idValue.Value = (long)value; break;
        case namePropertyName: this.nameValue.Value = (string)value; break;
        default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    #endregion IEntityRecord Members

    #region IEquatable<DocumentLinkType> Members

    public override bool Equals(object other)
    {
      // The as-cast turns null or an object of another type into null, which the typed overload
      // answers with false.
      return Equals(other as DocumentLinkType);
    }

    public bool Equals(DocumentLinkType other)
    {
      // Compares field by field through EditableValue.Equals. Saved and Initialized are ignored.
      if (other == null) return false;
      if (!other.idValue.Equals(this.idValue)) return false;
      if (!other.nameValue.Equals(this.nameValue)) return false;
      return true;
    }

    #endregion IEquatable<DocumentLinkType> Members

    public override int GetHashCode()
    {
      // Built from the same two values that Equals compares, so records that are equal through
      // matching EditableValue equality and hashing get the same hash.
      return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode();
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public IClassDescriptor ClassDescriptor
    {
      // Every call goes to the static getter, which builds a new descriptor instance each time.
      get { return StaticClassDescriptor; }
    }

    /// <summary>
    /// Exported through MEF under "AllDescriptors". Each get allocates a fresh descriptor and
    /// repeats the resource lookups for the captions. TableName differs from MapObjectName, and the
    /// Table attribute on the class names the latter.
    /// </summary>
    [Export("AllDescriptors")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static IClassDescriptor StaticClassDescriptor
    {
      get
      {
        return new DictionaryDescriptor
      {
      ID = 126,
      Name = "DocumentLinkType",
      Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType"),
        Type = typeof(DocumentLinkType),
        ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
        TableName = "KERNEL.DOC_LINKS",
        MapObjectName = "KERNEL.VDOC_LINKS",
        SequenceName = "KERNEL.DOC_LINKS_SEQ",
        Comments = "Document link types.",
        Guid = new Guid("631f0678-14fe-103b-d39c-e5450632ed6f"),
        DisplayFormat = DocumentLinkType.ValueDisplayFormat,
        IsCached = false,
        IsSmall = true,
        IsKernel = true,
        TransparentTranslation = true,
        NotificationEnabled = false,
        DefaultSearchProperty = "Name",
        ParentProperty = String.Empty,
        FilterProperties = new List<string>() { "ID", "Name" },
        IconName = null,
        LargeIconName = null,
        Icon = null,
        LargeIcon = null,
        Properties = new List<DictionaryPropertyDescriptor>() {
          new DictionaryPropertyDescriptor()
          {
          // The ID property carries descriptor ID 0 and the Name property carries 57. Only 57 is
          // resolvable through GetDescriptorByID.
          ID = 0,
            Name = "ID",
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_ID"),
          Type = PropertyTypes.Long,
          ColumnName = "ID",
          DefaultValue = String.Empty,
          Comments = "ID.",
          StringSize = 0,
          IsRequired = true,
          IsTranslatable = false
          },
          new DictionaryPropertyDescriptor()
          {
          ID = 57,
            Name = "Name",
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_Name"),
          Type = PropertyTypes.String,
          ColumnName = "NAME",
          DefaultValue = String.Empty,
          Comments = "Name.",
          StringSize = 0,
          IsRequired = true,
          IsTranslatable = true
          },
      },
        LookupProperties = new List<LookupPropertyDescriptor>() {
                    new LookupPropertyDescriptor() { 
            // Both lookup entries use ID 0, so they can be told apart only by Name.
            ID = 0, 
            Name = "ID", 
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_Lookup__ID"), 
            Comments = null 
          },
          new LookupPropertyDescriptor() { 
            ID = 0, 
            Name = "Name", 
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_Lookup__Name"), 
            Comments = null 
          }
        },
        Constants = new List<DictionaryConstantDescriptor>() { 
          new DictionaryConstantDescriptor()
          {
            // The constant's value comes from Constants.Default in the second partial block, so
            // changing it there changes it here.
            ID = 0,
            Name = "Default",
            Comments = "Default",
            Value = DocumentLinkType.Constants.Default
          }
         }
      };
      }
    }

    /// <summary>
    /// Exported under "DescriptorLocator". ID 126 returns a copy of the class descriptor and 57
    /// returns the Name property descriptor. Any other ID, including 0 (the ID property's own
    /// descriptor ID), falls through to null.
    /// </summary>
    [Export("DescriptorLocator")]
    private static IBaseDescriptor GetDescriptorByID(long id)
    {
      switch (id)
      {
        // Repeats the StaticClassDescriptor literal value for value. A change made to one must
        // also be made to the other, or the two exports will disagree.
        case 126: return new DictionaryDescriptor
      {
      ID = 126,
      Name = "DocumentLinkType",
      Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType"),
        Type = typeof(DocumentLinkType),
        ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
        TableName = "KERNEL.DOC_LINKS",
        MapObjectName = "KERNEL.VDOC_LINKS",
        SequenceName = "KERNEL.DOC_LINKS_SEQ",
        Comments = "Document link types.",
        Guid = new Guid("631f0678-14fe-103b-d39c-e5450632ed6f"),
        DisplayFormat = DocumentLinkType.ValueDisplayFormat,
        IsCached = false,
        IsSmall = true,
        IsKernel = true,
        TransparentTranslation = true,
        NotificationEnabled = false,
        DefaultSearchProperty = "Name",
        ParentProperty = String.Empty,
        FilterProperties = new List<string>() { "ID", "Name" },
        IconName = null,
        LargeIconName = null,
        Icon = null,
        LargeIcon = null,
        Properties = new List<DictionaryPropertyDescriptor>() {
          new DictionaryPropertyDescriptor()
          {
          ID = 0,
            Name = "ID",
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_ID"),
          Type = PropertyTypes.Long,
          ColumnName = "ID",
          DefaultValue = String.Empty,
          Comments = "ID.",
          StringSize = 0,
          IsRequired = true,
          IsTranslatable = false
          },
          new DictionaryPropertyDescriptor()
          {
          ID = 57,
            Name = "Name",
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_Name"),
          Type = PropertyTypes.String,
          ColumnName = "NAME",
          DefaultValue = String.Empty,
          Comments = "Name.",
          StringSize = 0,
          IsRequired = true,
          IsTranslatable = true
          },
      },
        LookupProperties = new List<LookupPropertyDescriptor>() {
                    new LookupPropertyDescriptor() { 
            ID = 0, 
            Name = "ID", 
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_Lookup__ID"), 
            Comments = null 
          },
          new LookupPropertyDescriptor() { 
            ID = 0, 
            Name = "Name", 
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_Lookup__Name"), 
            Comments = null 
          }
        },
        Constants = new List<DictionaryConstantDescriptor>() { 
          new DictionaryConstantDescriptor()
          {
            ID = 0,
            Name = "Default",
            Comments = "Default",
            Value = DocumentLinkType.Constants.Default
          }
         }
      };
        // Mirrors the Name entry inside the class descriptor's Properties list.
        case 57: return new DictionaryPropertyDescriptor()
          {
          ID = 57,
            Name = "Name",
            Caption = ResourceHelper.GetString(typeof(DocumentLinkType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLinkType_Name"),
          Type = PropertyTypes.String,
          ColumnName = "NAME",
          DefaultValue = String.Empty,
          Comments = "Name.",
          StringSize = 0,
          IsRequired = true,
          IsTranslatable = true
          };
      }
      // Callers must handle null for every ID this class does not own.
      return null;
    }

    public override string ToString()
    {
      try
      {
        // Only a FormatException is caught. It is traced and replaced by an explanatory string,
        // while any other exception from FormatWith propagates.
        return StringFormatWithExtension.FormatWith(DocumentLinkType.ValueDisplayFormat, this);
      }
      catch (FormatException e)
      {
        Trace.WriteLine(e.ToString());
        return "DocumentLinkType.DisplayFormat references a property that doesn't exist. " + e.Message;
      }
    }



    IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
    {
      // The store wraps GetLinkTable and SetLinkTable, and both throw ArgumentOutOfRangeException
      // for every name, so this record exposes no usable link tables.
      get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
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
      // Created the same way as LinkTables. Its wrapped getter and setter reject every dictionary
      // table name.
      get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
    }
    private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
    {
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }
    private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
    {
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }
  }
  public partial class DocumentLinkType
  {
    /// <summary>
    /// Shared by all instances and reused on every property change, so no new event arguments are
    /// allocated per write.
    /// </summary>
    private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
    private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
    private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
    private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
    /// <summary>
    /// A null property name is how RejectChanges and AcceptChanges report that all properties
    /// changed.
    /// </summary>
    private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
    private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    public static partial class Constants
    {
      /// <summary>
      /// Referenced by the "Default" constant entry in both descriptor builders.
      /// </summary>
      public const long Default = 1;
    }
  }

}
