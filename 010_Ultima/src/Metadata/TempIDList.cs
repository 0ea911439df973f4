/*
 * Defines a record for the KERNEL.TEMP_TAG_IDLIST table whose composite primary key is the pair of
 * long values ID and Tag. Each value is held in an EditableValue<long> that carries its own change
 * and edit state. Property setters raise PropertyChanging before a write and PropertyChanged after
 * it. The change-tracking and edit methods forward to both EditableValue fields in the same order,
 * ID then Tag. Serialization stores the two fields along with the saved and initialized flags,
 * while cloning, equality and hashing use only the two fields. Two static members build identical
 * metadata descriptors on demand and export them through MEF contracts, one for discovery and one
 * for lookup by the number 323.
 */
namespace Ultima.Metadata
{
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Composition;
  using System.Collections.Generic;
  using System.Data.Linq.Mapping;
  using System.Diagnostics;
  using System.Drawing;
  using System.Runtime.Serialization;
  using System.Threading;
  
  using Ultima;
  using Ultima.ClassDescriptors;
  using Ultima.EditableObjects;
  using Ultima.Localization;

  /// <summary>
  /// Temporary tagged IDList.
  /// </summary>
  [Serializable]
  [LocalizedDisplayName(typeof(TempIDList), "Ultima.Metadata.Classes.Resources", "TempIDList")]
  [Table(Name = "KERNEL.TEMP_TAG_IDLIST")]
  public class TempIDList : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<TempIDList>
  {
    #region Property string constants.
    /// <summary>
    /// These names must match the public property names exactly, since they feed the cached event
    /// args, the string switches in the indexer helpers and the descriptor's FilterProperties list.
    /// </summary>
    private const string idPropertyName  = "ID";
    private const string tagPropertyName = "Tag";
    #endregion Property string constants.

    #region DisplayFormat string constants.
    /// <summary>
    /// Format to use when converting this object to a string
    /// </summary>
    public const string ValueDisplayFormat = "";
    #endregion DisplayFormat string constants.

    #region Public properties.
    /// <summary>
    /// ID forms a two-column primary key together with Tag, so neither column alone identifies a
    /// row.
    /// </summary>
    [Browsable(true)]
    [Column(Name = "ID", CanBeNull=false, IsPrimaryKey=true)]
    [LocalizedDisplayName(typeof(TempIDList), "Ultima.Metadata.Classes.Resources", "TempIDList_ID")]
    #pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"
    public long ID
    #pragma warning restore 1591 // re-enable "Missing XML comment for publicly visible type or member"
    {
      get { return this.idValue.Value; }    
      set
      {
        // The NotEqualsTo check keeps an assignment of the current value from raising either
        // event. On a real change the order is changing event, write, changed event, so
        // PropertyChanging handlers run while the old value is still stored.
        if (this.idValue.NotEqualsTo(value))
        {
          this.OnPropertyChanging(idPropertyChangingArgs);
          this.idValue.Value = value;
          this.OnPropertyChanged(idPropertyChangedArgs);
        }
      }
    }
    #pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"
    /// <summary>
    /// Holds the current ID and its change state. The copy and serialization constructors replace
    /// it with a new instance, so it is never null after construction.
    /// </summary>
    private EditableValue<long> idValue;
    #pragma warning restore 1591 // re-enable "Missing XML comment for publicly visible type or member"

    /// <summary>
    /// Tag is the second half of the composite primary key with ID and maps to the TAG column.
    /// </summary>
    [LocalizedDisplayName(typeof(TempIDList), "Ultima.Metadata.Classes.Resources", "TempIDList_Tag")]
    [Column(Name = "TAG", CanBeNull=false, IsPrimaryKey=true)]
    [Browsable(true)]
    #pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"
    public long Tag
    #pragma warning restore 1591 // re-enable "Missing XML comment for publicly visible type or member"
    {
      get { return this.tagValue.Value; }    
      set
      {
        // Same guard and event order as the ID setter, using the Tag event args.
        if (this.tagValue.NotEqualsTo(value))
        {
          this.OnPropertyChanging(tagPropertyChangingArgs);
          this.tagValue.Value = value;
          this.OnPropertyChanged(tagPropertyChangedArgs);
        }
      }
    }
    #pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"
    private EditableValue<long> tagValue;
    #pragma warning restore 1591 // re-enable "Missing XML comment for publicly visible type or member"
    #pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"

    /// <summary>
    /// Tests whether <see cref="ID" /> has changed.
    /// </summary>
    /// <value><c>true</c> if value changed; otherwise, <c>false</c>.</value>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsIDChanged 
    {
      // Reads the flag straight from idValue; IsPropertyChanged("ID") routes here.
      get { return this.idValue.IsChanged; }
    }

    /// <summary>
    /// Tests whether <see cref="Tag" /> has changed.
    /// </summary>
    /// <value><c>true</c> if value changed; otherwise, <c>false</c>.</value>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool IsTagChanged 
    {
      get { return this.tagValue.IsChanged; }
    }


    #endregion Public properties.

    #region Constructors and Clone.
    
    /// <summary>
    /// Initializes a new instance of the <see cref="TempIDList"/> class.
    /// </summary>
    public TempIDList()
      : base()
    {
      // Both values start out as fresh EditableValue instances, so every member can dereference
      // them without null checks.
      this.idValue = new EditableValue<long>();
      this.tagValue = new EditableValue<long>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TempIDList"/> class.
    /// </summary>
    /// <param name="other">The <see cref="TempIDList" /> to copy values from.</param>
    public TempIDList(TempIDList other)
      : this()
    {
      // A null source leaves the defaults from this(). Only the two values are copied, so the
      // copy's Saved and Initialized stay false and it starts with no event subscribers.
      if (other != null)
      {
        // New EditableValue instances are built from the source's, so later edits to the copy go
        // through separate objects rather than through the source's fields.
        this.idValue = new EditableValue<long>(other.idValue);
        this.tagValue = new EditableValue<long>(other.tagValue);
      }
    }
    #pragma warning restore 1591 // re-enable "Missing XML comment for publicly visible type or member"

    /// <summary>
    /// Initializes a new instance of the <see cref="TempIDList"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected TempIDList(SerializationInfo info, StreamingContext context)
    {
      // This constructor does not chain to this(), so every field it needs must be read here. The
      // keys "S" and "I" match those written by GetObjectData.
      this.saved = info.GetBoolean("S");
      this.initialized = info.GetBoolean("I");
      // Both values share the one SerializationInfo and differ only in the additional context
      // object, 0 for ID and 1 for Tag. These numbers must stay identical to the ones used in
      // GetObjectData.
      this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
      this.tagValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Written under the same keys the serialization constructor reads; renaming a key on one
      // side breaks reading data written with the other.
      info.AddValue("S", this.saved);
      info.AddValue("I", this.initialized);
      this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
      this.tagValue.GetObjectData(info, new StreamingContext(context.State, 1));
    }

    /// <summary>
    /// Explicit implementation, so Clone is reachable only through ICloneable. It delegates to the
    /// copy constructor, so Saved, Initialized and event subscribers are not carried over.
    /// </summary>
    object ICloneable.Clone()
    {
      return new TempIDList(this);
    }

    #region IRevertibleChangeTracking Members

    /// <summary>
    /// Rejects changes since the last time changes were accepted.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RejectChanges()
    {
      // Nothing is raised when neither value is changed. Otherwise one all-properties changing
      // event precedes the two reverts, and one all-properties changed event follows them.
      if (this.IsChanged)
      {
        this.OnPropertyChanging(allPropertiesChangingArgs);
        this.idValue.RejectChanges();        
        this.tagValue.RejectChanges();        
        this.OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    /// <summary>
    /// Resets the object's state to unchanged by accepting any changes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void AcceptChanges()
    {
      // Mirrors RejectChanges with the same guard and event bracketing, but each value accepts its
      // current state instead of reverting.
      if (this.IsChanged)
      {
        this.OnPropertyChanging(allPropertiesChangingArgs);
        this.idValue.AcceptChanges();
        this.tagValue.AcceptChanges();
        this.OnPropertyChanged(allPropertiesChangedArgs);
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is changed since the last <see cref="AcceptChanges"/> call .
    /// </summary>
    /// <value><c>true</c> if this instance is changed; otherwise, <c>false</c>.</value>
    [EditorBrowsable(EditorBrowsableState.Advanced)]

    [Browsable(false)]
    public bool IsChanged
    {
      // The non-short-circuit | reads both flags every time. The result is true if either ID or
      // Tag reports a change, the same result || would give.
      get { return this.idValue.IsChanged | this.tagValue.IsChanged; }
    }
    #endregion IRevertibleChangeTracking Members

    #region IEditableObject Members

    /// <summary>
    /// Begins an edit on an object.
    /// </summary>	
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void BeginEdit()
    {
      // Edits are forwarded to ID first and then Tag. BeginEdit, CancelEdit and EndEdit raise no
      // PropertyChanging or PropertyChanged events here, whatever happens to the values.
      this.idValue.BeginEdit();
      this.tagValue.BeginEdit();
    }

    /// <summary>
    /// Discards changes since the last BeginEdit call.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void CancelEdit()
    {
      this.idValue.CancelEdit();
      this.tagValue.CancelEdit();
    }

    /// <summary>
    /// Pushes changes since the last BeginEdit call.
    /// </summary>		
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void EndEdit()
    {
      this.idValue.EndEdit();
      this.tagValue.EndEdit();
    }

    #endregion
    #endregion

    #region INotifiers.

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {   
      add
      {
        // Lock-free subscribe: combine the new handler with the delegate read last, then swap the
        // result in only if the field still holds that same delegate. If another thread replaced
        // it in between, CompareExchange returns the newer delegate and the loop retries with it.
        PropertyChangedEventHandler eh = this.propertyChanged;
        PropertyChangedEventHandler eh2;
        do
        {
          eh2 = eh;
          eh = Interlocked.CompareExchange(ref this.propertyChanged, (PropertyChangedEventHandler)Delegate.Combine(eh, value), eh);
        }while (!ReferenceEquals(eh, eh2));
      }
      remove
      {
        // Same compare-and-swap loop as add, but removing the handler; removing one that was never
        // added leaves the delegate unchanged.
        PropertyChangedEventHandler eh = this.propertyChanged;
        PropertyChangedEventHandler eh2;
        do
        {
          eh2 = eh;
          eh = Interlocked.CompareExchange(ref this.propertyChanged, (PropertyChangedEventHandler)Delegate.Remove(eh, value), eh);
        }while (!ReferenceEquals(eh, eh2));
      }    
    }

    private void OnPropertyChanged(PropertyChangedEventArgs args)
    {
      // With no subscribers the field is null and nothing is raised.
      if (this.propertyChanged != null)
      {
        this.propertyChanged(this, args);
      }
    }


    /// <summary>
    /// Backing field for the custom event accessors. Neither GetObjectData nor the serialization
    /// constructor touches it, so deserialized instances start with no subscribers.
    /// </summary>
    private PropertyChangedEventHandler propertyChanged;

    #region Property changed event args.
    
    /// <summary>
    /// The args are static and shared by all instances, so one object is reused for every
    /// notification instead of allocating one per change.
    /// </summary>
    private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
    private static PropertyChangedEventArgs tagPropertyChangedArgs = new PropertyChangedEventArgs(tagPropertyName);
    /// <summary>
    /// A null property name tells INotifyPropertyChanged listeners that all properties may have
    /// changed; RejectChanges and AcceptChanges use it.
    /// </summary>
    private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    #endregion Property changed event args.
    #endregion

    #region INotifyPropertyChanging Members

    /// <summary>
    /// Occurs when a property value is changing.
    /// </summary>
    public event PropertyChangingEventHandler PropertyChanging
    {
      add
      {
        // Same lock-free compare-and-swap pattern as the PropertyChanged accessors, applied to the
        // changing handler.
        PropertyChangingEventHandler eh = this.propertyChanging;
        PropertyChangingEventHandler eh2;
        do
        {
          eh2 = eh;
          eh = Interlocked.CompareExchange(ref this.propertyChanging, (PropertyChangingEventHandler)Delegate.Combine(eh, value), eh);
        }while (!ReferenceEquals(eh, eh2));
      }
      remove
      {
        PropertyChangingEventHandler eh = this.propertyChanging;
        PropertyChangingEventHandler eh2;
        do
        {
          eh2 = eh;
          eh = Interlocked.CompareExchange(ref this.propertyChanging, (PropertyChangingEventHandler)Delegate.Remove(eh, value), eh);
        }while (!ReferenceEquals(eh, eh2));
      }      
    }

    /// <summary>
    /// Called before each write, so handlers run while the old value is still in place.
    /// </summary>
    private void OnPropertyChanging(PropertyChangingEventArgs args)
    {
      if (this.propertyChanging != null)
      {
        this.propertyChanging(this, args);
      }
    }
    private PropertyChangingEventHandler propertyChanging;

    #region Property changing event args.
    
    /// <summary>
    /// Shared static args as on the changed side; the null-named one is used by RejectChanges and
    /// AcceptChanges.
    /// </summary>
    private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
    private static PropertyChangingEventArgs tagPropertyChangingArgs = new PropertyChangingEventArgs(tagPropertyName);
    private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
    #endregion Property changing event args.
    #endregion
    #endregion

    #region IEntity members.
    /// <summary>
    /// Indicates whether or not the object has been saved to the database.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool Saved
    {
      // Plain flag with no change tracking or events. It is serialized under "S" but not copied by
      // the copy constructor.
      get { return this.saved; }
      set { this.saved = value; }
    }
    #pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"
    private bool saved;

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    bool IEntity.Initialized
    {
      // Explicit implementation, so Initialized is visible only through IEntity; it is serialized
      // under "I".
      get { return this.initialized; }
      set { this.initialized = value; }
    }
    private bool initialized;
    #pragma warning restore 1591 // re-enable "Missing XML comment for publicly visible type or member"
    #endregion IEntity members

    #region Property Getter/Setters
    /// <summary>
    /// Gets or sets the value of a given property
    /// </summary>
    /// <param name="propertyName">The property to get or set.</param>
    public object this[string propertyName]
    {
      // Name-based access is case-sensitive and accepts only "ID" and "Tag". Any other name, such
      // as "id", throws ArgumentOutOfRangeException.
      get { return this.GetPropertyValue(propertyName); }
      set { this.SetPropertyValue(propertyName, value); }
    }

    /// <summary>
    /// Checks whether the given property has been changed.
    /// </summary>
    /// <param name="propertyName">The property whose status will be retrieved.</param>
    public bool IsPropertyChanged(string propertyName)
    {
      // Unknown names throw rather than returning false.
      switch (propertyName)
      {
      case idPropertyName : return this.IsIDChanged;
      case tagPropertyName : return this.IsTagChanged;
      default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }
    
    private object GetPropertyValue(string propertyName)
    {
      switch (propertyName)
      {
      // The long is returned boxed as object.
      case idPropertyName : return this.idValue.Value;
      case tagPropertyName : return this.tagValue.Value;
      default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    private void SetPropertyValue(string propertyName, object value)
    {
      switch (propertyName)
      {
      // Writes straight to the EditableValue and bypasses the property setter, so neither
      // PropertyChanging nor PropertyChanged is raised and no NotEqualsTo check is made. The value
      // must be a boxed long: a boxed int, for example 5 rather than 5L, throws
      // InvalidCastException, and null throws NullReferenceException.
      case idPropertyName : this.idValue.Value = (long)value; return;
      case tagPropertyName : this.tagValue.Value = (long)value; return;
      default: throw new ArgumentOutOfRangeException("propertyName");
      }
    }
    #endregion Property Getter/Setters

    #region Value semantics.
    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="object"/> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object other)
    {
      // The as cast turns null or any non-TempIDList object into null, which the typed overload
      // treats as unequal.
      return this.Equals(other as TempIDList);
    }

    /// <summary>
    /// Determines whether the specified <see cref="TempIDList"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="TempIDList"/> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="TempIDList"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(TempIDList other)
    {
      // Only the two values are compared, through EditableValue.Equals; Saved and Initialized do
      // not affect equality.
      if (other == null) { return false; }
      if (!other.idValue.Equals(this.idValue)) { return false; }
      if (!other.tagValue.Equals(this.tagValue)) { return false; }
      return true;
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
    /// </returns>
    public override int GetHashCode()
    {
      // XOR of a fixed constant with both value hashes. Because x ^ x is 0, if idValue and
      // tagValue hash alike the two cancel and only the constant remains.
      return 19088743 
       ^ this.idValue.GetHashCode()
       ^ this.tagValue.GetHashCode();
    }
  
    #endregion

    #region Descriptors.
    #region IEntity member.

    /// <summary>
    /// Gets the descriptor.
    /// </summary>
    /// <value>The descriptor.</value>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IClassDescriptor ClassDescriptor
    {
      // Delegates to the static property, which builds a new descriptor on every access.
      get {return TempIDList.StaticClassDescriptor;}
    }
    #endregion

    /// <summary>
    /// Gets the descriptor.
    /// </summary>
    /// <value>The descriptor.</value>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Export("AllDescriptors")]
    public static IClassDescriptor StaticClassDescriptor
    {get
      {
        // A fresh descriptor and fresh resource lookups are produced on each get, so changes a
        // caller makes to its instance are not seen by other callers. The property is exported
        // under the MEF contract "AllDescriptors".
        LinkTableDescriptor classDescriptor = new LinkTableDescriptor();
        classDescriptor.ID = 323;
        classDescriptor.Name = "TempIDList";
        classDescriptor.Caption = ResourceHelper.GetString(typeof(TempIDList).Assembly, "Ultima.Metadata.Classes.Resources", "TempIDList");
        classDescriptor.Type = typeof(TempIDList);
        // ID and Tag are both listed as filter properties.
        classDescriptor.ImplementedInterfaces = new List<string>{"ILinkTableRecord"};
        classDescriptor.TableName = "KERNEL.TEMP_TAG_IDLIST";
        classDescriptor.MapObjectName = "KERNEL.TEMP_TAG_IDLIST";
        classDescriptor.Comments = "Temporary tagged IDList.";
        classDescriptor.FilterProperties = new List<string>{idPropertyName, tagPropertyName};
        classDescriptor.DisplayFormat = string.Empty;
        classDescriptor.IsKernel = true;
        classDescriptor.IconName = null;
        classDescriptor.LargeIconName = null;
        classDescriptor.Icon = null;
        classDescriptor.LargeIcon = null;
        // Property descriptors are listed in the order ID then Tag. Both are required integer
        // primary-key columns, with descriptor ID 0 and string size 0.
        List<LinkTablePropertyDescriptor> linkTablePropertyDescriptors = new List<LinkTablePropertyDescriptor>();
        LinkTablePropertyDescriptor idDescriptor = new LinkTablePropertyDescriptor();
        idDescriptor.ID = 0;
        idDescriptor.Name = "ID";
        idDescriptor.Caption = ResourceHelper.GetString(typeof(TempIDList).Assembly, "Ultima.Metadata.Classes.Resources", "TempIDList_ID");
        idDescriptor.Type = PropertyTypes.Integer;
        idDescriptor.ColumnName = "ID";
        idDescriptor.DefaultValue = string.Empty;
        idDescriptor.Comments = "Identity.";
        idDescriptor.StringSize = 0;
        idDescriptor.IsRequired = true;
        idDescriptor.IsPrimaryKey = true;
        linkTablePropertyDescriptors.Add(idDescriptor);
        LinkTablePropertyDescriptor tagDescriptor = new LinkTablePropertyDescriptor();
        tagDescriptor.ID = 0;
        tagDescriptor.Name = "Tag";
        tagDescriptor.Caption = ResourceHelper.GetString(typeof(TempIDList).Assembly, "Ultima.Metadata.Classes.Resources", "TempIDList_Tag");
        tagDescriptor.Type = PropertyTypes.Integer;
        tagDescriptor.ColumnName = "TAG";
        tagDescriptor.DefaultValue = string.Empty;
        tagDescriptor.Comments = "Tag.";
        tagDescriptor.StringSize = 0;
        tagDescriptor.IsRequired = true;
        tagDescriptor.IsPrimaryKey = true;
        linkTablePropertyDescriptors.Add(tagDescriptor);
        classDescriptor.Properties = linkTablePropertyDescriptors;
        // Only ID gets a lookup property; Tag has none.
        List<LookupPropertyDescriptor> lookupPropertyDescriptors = new List<LookupPropertyDescriptor>();
        LookupPropertyDescriptor idLookupDescriptor = new LookupPropertyDescriptor();
        idLookupDescriptor.ID = 0;
        idLookupDescriptor.Name = "ID";
        idLookupDescriptor.Caption = ResourceHelper.GetString(typeof(TempIDList).Assembly, "Ultima.Metadata.Classes.Resources", "TempIDList_Lookup__ID");
        idLookupDescriptor.Comments = null;
        lookupPropertyDescriptors.Add(idLookupDescriptor);
        classDescriptor.LookupProperties = lookupPropertyDescriptors;
        return classDescriptor;
      }
    }

    /// <summary>
    /// Exported under the "DescriptorLocator" contract. For 323 it rebuilds the same descriptor as
    /// StaticClassDescriptor rather than calling it, so any change to one must be copied to the
    /// other.
    /// </summary>
    [Export("DescriptorLocator")]
    private static IBaseDescriptor GetDescriptorByID(long id)
    {
      switch (id)	{
      case 323: {
      	LinkTableDescriptor classDescriptor = new LinkTableDescriptor();
      	classDescriptor.ID = 323;
      	classDescriptor.Name = "TempIDList";
      	classDescriptor.Caption = ResourceHelper.GetString(typeof(TempIDList).Assembly, "Ultima.Metadata.Classes.Resources", "TempIDList");
      	classDescriptor.Type = typeof(TempIDList);
      	classDescriptor.ImplementedInterfaces = new List<string>{"ILinkTableRecord"};
      	classDescriptor.TableName = "KERNEL.TEMP_TAG_IDLIST";
      	classDescriptor.MapObjectName = "KERNEL.TEMP_TAG_IDLIST";
      	classDescriptor.Comments = "Temporary tagged IDList.";
      	classDescriptor.FilterProperties = new List<string>{idPropertyName, tagPropertyName};
      	classDescriptor.DisplayFormat = string.Empty;
      	classDescriptor.IsKernel = true;
      	classDescriptor.IconName = null;
      	classDescriptor.LargeIconName = null;
      	classDescriptor.Icon = null;
      	classDescriptor.LargeIcon = null;
      	List<LinkTablePropertyDescriptor> linkTablePropertyDescriptors = new List<LinkTablePropertyDescriptor>();
      	LinkTablePropertyDescriptor idDescriptor = new LinkTablePropertyDescriptor();
      	idDescriptor.ID = 0;
      	idDescriptor.Name = "ID";
      	idDescriptor.Caption = ResourceHelper.GetString(typeof(TempIDList).Assembly, "Ultima.Metadata.Classes.Resources", "TempIDList_ID");
      	idDescriptor.Type = PropertyTypes.Integer;
      	idDescriptor.ColumnName = "ID";
      	idDescriptor.DefaultValue = string.Empty;
      	idDescriptor.Comments = "Identity.";
      	idDescriptor.StringSize = 0;
      	idDescriptor.IsRequired = true;
      	idDescriptor.IsPrimaryKey = true;
      	linkTablePropertyDescriptors.Add(idDescriptor);
      	LinkTablePropertyDescriptor tagDescriptor = new LinkTablePropertyDescriptor();
      	tagDescriptor.ID = 0;
      	tagDescriptor.Name = "Tag";
      	tagDescriptor.Caption = ResourceHelper.GetString(typeof(TempIDList).Assembly, "Ultima.Metadata.Classes.Resources", "TempIDList_Tag");
      	tagDescriptor.Type = PropertyTypes.Integer;
      	tagDescriptor.ColumnName = "TAG";
      	tagDescriptor.DefaultValue = string.Empty;
      	tagDescriptor.Comments = "Tag.";
      	tagDescriptor.StringSize = 0;
      	tagDescriptor.IsRequired = true;
      	tagDescriptor.IsPrimaryKey = true;
      	linkTablePropertyDescriptors.Add(tagDescriptor);
      	classDescriptor.Properties = linkTablePropertyDescriptors;
      	List<LookupPropertyDescriptor> lookupPropertyDescriptors = new List<LookupPropertyDescriptor>();
      	LookupPropertyDescriptor idLookupDescriptor = new LookupPropertyDescriptor();
      	idLookupDescriptor.ID = 0;
      	idLookupDescriptor.Name = "ID";
      	idLookupDescriptor.Caption = ResourceHelper.GetString(typeof(TempIDList).Assembly, "Ultima.Metadata.Classes.Resources", "TempIDList_Lookup__ID");
      	idLookupDescriptor.Comments = null;
      	lookupPropertyDescriptors.Add(idLookupDescriptor);
      	classDescriptor.LookupProperties = lookupPropertyDescriptors;
        return classDescriptor;
      }
      // Any other number returns null, so callers must handle a missing descriptor.
      default:
        return null;
      }
    }
    #endregion Descriptors.

  
    /// <summary>
    /// Return a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    /// <seealso cref="TempIDList.ValueDisplayFormat" />
    public override string ToString()
    {
      // ValueDisplayFormat, an empty constant here, is applied to this object through FormatWith.
      try {
        return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
      } catch (FormatException ex) {
        // A FormatException is traced and turned into an explanatory string, so a bad format does
        // not make ToString throw. Other exception types still propagate.
        Trace.WriteLine(ex.ToString());
        return "TempIDList.DisplayFormat references a property that doesn't exist. " + ex.Message;
      }
    }
  }
}
