/*
 * Maps one row of the KERNEL.PERMISSIONS table to a LINQ to SQL entity with four columns, and
 * keeps each column in an EditableValue that tracks its own change and edit state. Property
 * setters, the string indexer and the IEditableObject and IRevertibleChangeTracking methods all
 * act on those four fields. Setters and Accept/RejectChanges raise PropertyChanging before the
 * update and PropertyChanged after it. ISerializable support writes two flags and then each field
 * under an indexed StreamingContext, and the protected constructor reads them back with the same
 * indices. A static descriptor, exported through MEF, describes the class, its columns, filters
 * and lookup columns, and GetDescriptorByID returns it for ID 156.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Threading;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
  /// <summary>
  /// Permission class represents the Kernel Permissions.
  /// </summary>
  [Serializable]
  [LocalizedDisplayName( typeof( Permission ), "Ultima.Metadata.Classes.Resources", "Permission" )]
  [Table( Name = "KERNEL.PERMISSIONS" )]
  public class Permission : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<Permission>
  {
    #region Constants

    /// <summary>
    /// These names are keys shared by the event args, the IsPropertyChanged, Get and Set switches,
    /// the Column attribute on ID and the descriptor lists. Renaming one changes every lookup at
    /// once, and callers that pass the old string to the indexer will then get
    /// ArgumentOutOfRangeException.
    /// </summary>
    const string idPropertyName          = "ID";
    const string namePropertyName        = "Name";
    const string groupIDPropertyName     = "GroupID";
    const string descriptionPropertyName = "Description";

    /// <summary>
    /// Display template used by ToString and copied into the descriptor's DisplayFormat. It refers
    /// only to Name.
    /// </summary>
    public const string ValueDisplayFormat = "{Name}";

    /// <summary>
    /// Fixed public long values that callers can compare against. Nothing in this class reads them.
    /// </summary>
    public const long Masquerade                       = 1L;
    public const long Developer                        = 2L;
    public const long Administrator                    = 3L;
    public const long ChangeCalendarDayStatuses        = 4L;
    public const long ChangeCalendarStatusesDictionary = 5L;
    public const long CustomizeLayout                  = 6L;
    public const long ModifyConstants                  = 15L;
    public const long ReadAllNotifications             = 39L;

    #endregion

    #region Fields

    /// <summary>
    /// Each column lives in its own EditableValue. IsChanged, Accept/Reject and
    /// Begin/Cancel/EndEdit on the entity simply delegate to these four fields, so a new column
    /// must be added to every one of those methods, to serialization, Equals and GetHashCode.
    /// </summary>
    EditableValue<long>   idValue;
    EditableValue<string> nameValue;
    EditableValue<long>   groupIDValue;
    EditableValue<string> descriptionValue;

    /// <summary>
    /// Backing delegates for the custom event accessors below. They are not written by
    /// GetObjectData, so a deserialized instance starts with no subscribers.
    /// </summary>
    PropertyChangedEventHandler  propertyChanged;
    PropertyChangingEventHandler propertyChanging;

    /// <summary>
    /// Plain flags that are only stored here and round-tripped through serialization under the keys
    /// "S" and "I". AcceptChanges and RejectChanges leave them untouched.
    /// </summary>
    bool saved;
    bool initialized; 

    /// <summary>
    /// Event-args instances are cached once per type, so raising notifications from setters
    /// allocates nothing per change.
    /// </summary>
    static PropertyChangingEventArgs idPropertyChangingArgs          = new PropertyChangingEventArgs( idPropertyName );
    static PropertyChangedEventArgs  idPropertyChangedArgs           = new PropertyChangedEventArgs( idPropertyName );
    static PropertyChangingEventArgs namePropertyChangingArgs        = new PropertyChangingEventArgs( namePropertyName );
    static PropertyChangedEventArgs  namePropertyChangedArgs         = new PropertyChangedEventArgs( namePropertyName );
    static PropertyChangingEventArgs groupIDPropertyChangingArgs     = new PropertyChangingEventArgs( groupIDPropertyName );
    static PropertyChangedEventArgs  groupIDPropertyChangedArgs      = new PropertyChangedEventArgs( groupIDPropertyName );
    static PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs( descriptionPropertyName );
    static PropertyChangedEventArgs  descriptionPropertyChangedArgs  = new PropertyChangedEventArgs( descriptionPropertyName );
    /// <summary>
    /// A null property name tells INotifyPropertyChanged listeners that every property may have
    /// changed. Accept/RejectChanges use these because they can alter all four fields at once.
    /// </summary>
    static PropertyChangingEventArgs allPropertiesChangingArgs       = new PropertyChangingEventArgs( null );
    static PropertyChangedEventArgs  allPropertiesChangedArgs        = new PropertyChangedEventArgs( null );

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the ID.
    /// Permission ID.
    /// </summary>
    [Browsable( true )]
    [Column( Name = idPropertyName, CanBeNull = false, IsPrimaryKey = true )]
    [LocalizedDisplayName( typeof( Permission ), "Ultima.Metadata.Classes.Resources", "Permission_ID" )]
    public long ID
    {
      get { return idValue.Value;}
      set 
      {
        // The NotEqualsTo guard means assigning the current value raises no events. Otherwise
        // Changing fires while the old value is still readable and Changed fires after the store,
        // so handlers see a consistent before and after.
        if ( idValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( idPropertyChangingArgs );
          idValue.Value = value;
          OnPropertyChanged( idPropertyChangedArgs );
        }
      }
    }

    /// <summary>
    /// Gets or sets the Name.
    /// Permission name.
    /// </summary>
    [LocalizedDisplayName( typeof( Permission ), "Ultima.Metadata.Classes.Resources", "Permission_Name" )]
    [Column( Name = "NAME", CanBeNull = false )]
    [Browsable( true )]
    public string Name
    {
      get { return nameValue.Value;}
      set 
      {
        // Same guarded pattern as ID. Listeners receive "Name" as the property name.
        if ( nameValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( namePropertyChangingArgs );
          nameValue.Value = value;
          OnPropertyChanged( namePropertyChangedArgs );
        }
      }
    }

    /// <summary>
    /// Gets or sets the GroupID.
    /// Group ID.
    /// </summary>
    [LocalizedDisplayName( typeof( Permission ), "Ultima.Metadata.Classes.Resources", "Permission_GroupID" )]
    [Column( Name = "GROUP_ID", CanBeNull = false )]
    [Browsable( true )]
    public long GroupID
    {
      get { return groupIDValue.Value;}
      set 
      {
        // Same guarded pattern as ID, reporting "GroupID".
        if ( groupIDValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( groupIDPropertyChangingArgs );
          groupIDValue.Value = value;
          OnPropertyChanged( groupIDPropertyChangedArgs );
        }
      }
    }

    /// <summary>
    /// Gets or sets the Description.
    /// Description.
    /// </summary>
    [Browsable( true )]
    [Column( Name = "DESCRIPTION", CanBeNull = true )]
    [LocalizedDisplayName( typeof( Permission ), "Ultima.Metadata.Classes.Resources", "Permission_Description" )]
    public string Description
    {
      get { return descriptionValue.Value;}
      set 
      {
        // Same guarded pattern as ID, reporting "Description". This column allows null.
        if ( descriptionValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( descriptionPropertyChangingArgs );
          descriptionValue.Value = value;
          OnPropertyChanged( descriptionPropertyChangedArgs );
        }
      }
    }
    #endregion

    #region editableState

    /// <summary>
    /// These per-field flags read the tracking state of one EditableValue. IsPropertyChanged picks
    /// among them by name.
    /// </summary>
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsIDChanged
    {
      get { return idValue.IsChanged; }
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public bool IsNameChanged
    {
      get { return nameValue.IsChanged; }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsGroupIDChanged
    {
      get { return groupIDValue.IsChanged; }
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public bool IsDescriptionChanged
    {
      get { return descriptionValue.IsChanged; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Permission"/> class.
    /// </summary>
    public Permission()
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Permission"/> class and copies elements
    /// of the specified source object (Permission).
    /// </summary>
    /// <param name="other">The Permission whose elements are copied.</param>
    public Permission( Permission other )
      : this()
    {
      // A null source leaves the fields at their defaults and does not throw. Otherwise each field
      // is rebuilt from the source field, so the copy carries the source's tracking state. Events,
      // the Saved/Initialized flags and the store caches are not copied.
      if ( other != null )
      {

        idValue             = new EditableValue<long>( other.idValue );
        nameValue           = new EditableValue<string>( other.nameValue );
        groupIDValue        = new EditableValue<long>( other.groupIDValue );
        descriptionValue    = new EditableValue<string>( other.descriptionValue );

      }
    }

    #endregion

    #region Serialization Constructors and Methods

    /// <summary>
    /// Initializes a new instance of the class with serialized data.
    /// This constructor is called during deserialization to reconstitute an object that's
    /// been transmitted over a stream.
    /// </summary>
    /// <param name="info">A Serialization Information object which holds the serialized data.</param>
    /// <param name="context">The source and destination of a serialization stream.</param>
    [EditorBrowsable( EditorBrowsableState.Never )]
    protected Permission( SerializationInfo info, StreamingContext context )
    {
      // The keys "S" and "I" must match those written in GetObjectData. This constructor does not
      // chain to this(), so only what is read here is set.
      saved = info.GetBoolean( "S" );
      initialized = info.GetBoolean( "I" );


      // Each field reads with a context whose additional value is its index, 0 through 3. That
      // index has to match the one GetObjectData used for the same field, or values would land in
      // the wrong property.
      idValue           = new EditableValue <long>   ( info, new StreamingContext( context.State, 0 ) );
      nameValue         = new EditableValue <string> ( info, new StreamingContext( context.State, 1 ) );
      groupIDValue      = new EditableValue <long>   ( info, new StreamingContext( context.State, 2 ) );
      descriptionValue  = new EditableValue <string> ( info, new StreamingContext( context.State, 3 ) );
    }

    /// <summary>
    /// Gets the serialized data.
    /// </summary>
    /// <param name="info">A Serialization Information object which holds the data to be serialized.</param>
    /// <param name="context">The source and destination of a serialization stream. </param>
    void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
    {
      // The writes mirror the deserialization constructor exactly: two flags, then fields 0 to 3
      // in the same index order.
      info.AddValue( "S", saved );
      info.AddValue( "I", initialized );

      // Passing a distinct index per field lets all four EditableValue instances write into the
      // single SerializationInfo without clashing.
      idValue.GetObjectData         ( info, new StreamingContext( context.State, 0 ) );
      nameValue.GetObjectData       ( info, new StreamingContext( context.State, 1 ) );
      groupIDValue.GetObjectData    ( info, new StreamingContext( context.State, 2 ) );
      descriptionValue.GetObjectData( info, new StreamingContext( context.State, 3 ) );
    }

    #endregion
  
    #region ICloneable Members

    /// <summary>
    /// Creates a copy of the current object.
    /// </summary>
    /// <returns>A copy of the current object.</returns>
    object ICloneable.Clone()
    {
      // Cloning goes through the copy constructor, so the same rules apply: field state is copied,
      // subscribers are not.
      return new Permission( this );
    }
          
    #endregion IClonable Members
  
    #region Editable Object System
    /// <summary>
    /// Rejects the changes.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void RejectChanges()
    {  
      // When nothing changed no events fire. Otherwise one all-properties Changing/Changed pair
      // wraps the four per-field rejections instead of four separate notifications.
      if ( IsChanged )
      {
        OnPropertyChanging( allPropertiesChangingArgs );

        idValue.RejectChanges();
        nameValue.RejectChanges();
        groupIDValue.RejectChanges();
        descriptionValue.RejectChanges();

        OnPropertyChanged( allPropertiesChangedArgs );
      }
    }

    /// <summary>
    /// Accepts the changes.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void AcceptChanges()
    {
      // Mirrors RejectChanges. The guard and the single all-properties notification pair also
      // apply when committing.
      if ( IsChanged )
      {
        OnPropertyChanging( allPropertiesChangingArgs );

        idValue.AcceptChanges();
        nameValue.AcceptChanges();
        groupIDValue.AcceptChanges();
        descriptionValue.AcceptChanges();

        OnPropertyChanged( allPropertiesChangedArgs );
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is changed.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is changed; otherwise, <c>false</c>.
    /// </value>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public bool IsChanged
    {
      // The non-short-circuit | evaluates every field's IsChanged. The result is true when at
      // least one field reports a change.
      get { return (   idValue.IsChanged 			   | 
                       nameValue.IsChanged 			 | 
                       groupIDValue.IsChanged 	   | 
                       descriptionValue.IsChanged 
                   	 ); }      
    }

    /// <summary>
    /// Begins the edit.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void BeginEdit()
    {
      // Edit scope is forwarded field by field. These three methods raise no property events, so
      // bound UIs learn of a cancel only through whatever they query themselves.
      idValue.BeginEdit();
      nameValue.BeginEdit();
      groupIDValue.BeginEdit();
      descriptionValue.BeginEdit();
    }

    /// <summary>
    /// Cancels the edit.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void CancelEdit()
    {
      idValue.CancelEdit();
      nameValue.CancelEdit();
      groupIDValue.CancelEdit();
      descriptionValue.CancelEdit();
    }

    /// <summary>
    /// Ends the edit.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void EndEdit()
    {
      idValue.EndEdit();
      nameValue.EndEdit();
      groupIDValue.EndEdit();
      descriptionValue.EndEdit();
    }
    #endregion Editable Object System


    #region INotifyPropertyChanged Members

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
      // Lock-free subscribe: build the combined delegate from a snapshot, then publish it with
      // CompareExchange. If another thread swapped the field meanwhile, the returned value differs
      // from the snapshot and the loop retries with the fresher delegate.
      add
      {
        PropertyChangedEventHandler handler = propertyChanged;
        PropertyChangedEventHandler comparand;

        do
        {
          comparand = handler;
          PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine( comparand, value );
          handler = Interlocked.CompareExchange( ref propertyChanged, newHandler, comparand );
        }

        while ( handler != comparand );
      }
      // Same compare-and-swap loop as add, using Delegate.Remove. Removing a handler that was
      // never added leaves the chain as it was.
      remove
      {
        PropertyChangedEventHandler handler = propertyChanged;
        PropertyChangedEventHandler comparand;

        do
        {
          comparand = handler;
          PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove( comparand, value );
          handler = Interlocked.CompareExchange( ref propertyChanged, newHandler, comparand );
        }

        while ( handler != comparand );
      }
    }

    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    void OnPropertyChanged( PropertyChangedEventArgs args )
    {      
      // Called only from setters and Accept/RejectChanges. The indexer path does not come through
      // here.
      if ( propertyChanged != null )
      {
          propertyChanged( this, args );
      }
    }

    #endregion INotifyPropertyChanged Members

    #region INotifyPropertyChanging Members

    /// <summary>
    /// Occurs when property value is changing.
    /// </summary>
    public event PropertyChangingEventHandler PropertyChanging
    {
      // Identical compare-and-swap scheme to PropertyChanged, applied to the changing event.
      add
      {
        PropertyChangingEventHandler handler = propertyChanging;
        PropertyChangingEventHandler comparand;

        do
        {
          comparand = handler;
          PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Combine( comparand, value );
          handler = Interlocked.CompareExchange( ref propertyChanging, newHandler, comparand );
        }
        while ( handler != comparand );
      }
      remove
      {
        PropertyChangingEventHandler handler = propertyChanging;
        PropertyChangingEventHandler comparand;

        do
        {
          comparand = handler;
          PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Remove( comparand, value );
          handler = Interlocked.CompareExchange( ref propertyChanging, newHandler, comparand );
        }
        while ( handler != comparand );
      }
    }

    /// <summary>
    /// Raises the <see cref="PropertyChanging"/> event.
    /// </summary>
    void OnPropertyChanging( PropertyChangingEventArgs args )
    {     
      // Fires before a field is updated, so a handler reading the property here still gets the old
      // value.
      if ( propertyChanging != null )
      {
          propertyChanging( this, args );
      }

    }
    #endregion INotifyPropertyChanging Members

    #region Extension Methods

    /// <summary>
    /// Gets or sets a value indicating if this entity has been changed or saved.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if saved; otherwise, <c>false</c>.
    /// </value>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public bool Saved
    {
      // Only stored and serialized. No method in this class sets it.
      get { return saved;  }
      set { saved = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating if this object has been initialized.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if initialized; otherwise, <c>false</c>.
    /// </value>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    bool IEntity.Initialized
    {
      // Explicitly implemented, so callers can reach it only through an IEntity reference.
      get { return initialized;  }
      set { initialized = value; }
    } 


    /// <summary>
    /// Gets or sets the <see cref="System.Object"/> with the specified property name.
    /// </summary>
    public object this[string propertyName]
    {
      // Name-based access that dispatches through the switches below. Names must match "ID",
      // "Name", "GroupID" or "Description" exactly, including case.
      get { return GetPropertyValue( propertyName ); }
      set { SetPropertyValue( propertyName, value ); }
    }

    /// <summary>
    /// Determines whether the specified property has been changed or not.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    public bool IsPropertyChanged( string propertyName )
    {
      // Unknown names, including null, throw ArgumentOutOfRangeException rather than returning
      // false.
      switch ( propertyName )
      {
        case idPropertyName                   : return IsIDChanged;
        case namePropertyName                 : return IsNameChanged;
        case groupIDPropertyName              : return IsGroupIDChanged;
        case descriptionPropertyName          : return IsDescriptionChanged;

        default: throw new ArgumentOutOfRangeException( "propertyName" );
      }
    }

    /// <summary>
    /// Gets the property value.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    object GetPropertyValue( string propertyName )
    {
      // Value-type results come back boxed, for example ID as a boxed long.
      switch ( propertyName )
      {
        case idPropertyName                   : return idValue.Value;
        case namePropertyName                 : return nameValue.Value;
        case groupIDPropertyName              : return groupIDValue.Value;
        case descriptionPropertyName          : return descriptionValue.Value;

        default: throw new ArgumentOutOfRangeException( "propertyName" );
      }
    }

    /// <summary>
    /// Sets the property value.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="value">The value.</param>
    void SetPropertyValue( string propertyName, object value )
    {
      // This writes the EditableValue directly, so it skips the NotEqualsTo guard and raises
      // neither PropertyChanging nor PropertyChanged. The unboxing casts need the exact type: a
      // boxed int passed for "ID" throws InvalidCastException, while null for "Name" or
      // "Description" is accepted.
      switch ( propertyName )
      {
        case idPropertyName                   : idValue.Value                 = (long)value;    return;
        case namePropertyName                 : nameValue.Value               = (string)value;  return;
        case groupIDPropertyName              : groupIDValue.Value            = (long)value;    return;
        case descriptionPropertyName          : descriptionValue.Value        = (string)value;  return;

        default: throw new ArgumentOutOfRangeException( "propertyName" );
      }
    }
    #endregion Extension Methods

    #region IEquatable<Permission> Members
 
    /// <summary>
    /// Any object that is not a Permission, including null, becomes null through the as-cast and
    /// therefore compares unequal.
    /// </summary>
    public override bool Equals( object other )
    {
      return Equals(other as Permission);
    }

    /// <summary>
    /// Determines whether the specified Permission equals this instance.
    /// </summary>
    /// <param name="other">The other.</param>
    public bool Equals( Permission other )
    {
      // Equality compares all four fields through EditableValue.Equals, not just the primary key.
      // Two rows with the same ID but different names are therefore unequal.
      if ( other == null )
      {
        return false;
      }    
      else if ( !other.idValue.Equals               ( idValue                ) ) { return false; }
      else if ( !other.nameValue.Equals             ( nameValue              ) ) { return false; }
      else if ( !other.groupIDValue.Equals          ( groupIDValue           ) ) { return false; }
      else if ( !other.descriptionValue.Equals      ( descriptionValue       ) ) { return false; }
      else return true;
    }
    #endregion IEquatable<Permission> Members


    #region GetHashCode
    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current <see cref="T:System.Object"></see>.</returns>
    public override int GetHashCode()
    {
      // XORs a fixed seed with the hash of the same four fields that Equals compares, so equal
      // instances produce equal hashes.
      return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ groupIDValue.GetHashCode() ^ descriptionValue.GetHashCode();
    }    
    #endregion

    #region ClassDescriptors

    /// <summary>
    /// Gets the class descriptor.
    /// </summary>
    /// <value>
    /// The class descriptor.
    /// </value>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public IClassDescriptor ClassDescriptor
    {
      // Forwards to the static property, which builds a new descriptor on each call.
      get { return StaticClassDescriptor; }
    }

    /// <summary>
    /// Gets the static class descriptor.
    /// </summary>
    /// <value>
    /// The static class descriptor.
    /// </value>
    [ Export( "AllDescriptors" ) ]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public static IClassDescriptor StaticClassDescriptor
    {
      // Every get constructs a new DictionaryDescriptor and loads its caption strings and two
      // bitmaps from resources. Two reads therefore return distinct objects, and callers should
      // cache the result if they need it repeatedly.
      get
      {   
        // The descriptor's ID of 156 is the value GetDescriptorByID matches. Table, map object and
        // sequence names, and the filter list, repeat the mapping shown in the attributes above.
        DictionaryDescriptor result = new DictionaryDescriptor()          
        { 
          ID                  = 156,
          Name                = "Permission",
          Caption             = ResourceHelper.GetString( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission" ),
          Type                =  typeof(Permission),     
          ImplementedInterfaces = (new List<string>{ "IDictionaryRecord" }),
          TableName           = "KERNEL.PERMISSIONS",
          MapObjectName       = "KERNEL.PERMISSIONS", 
          SequenceName        = "KERNEL.PERMISSIONS_SEQ",
          Comments            = "A permission associated with a particular operation.",
          Guid                =  new Guid( "09ea5ded-5f09-1b67-801b-ee34ea28a319" ),
          DisplayFormat       =  ValueDisplayFormat,
          IsCached = false,
          IsSmall = false,
          IsKernel = true,
          TransparentTranslation = true, 
          NotificationEnabled = false, 
          DefaultSearchProperty = namePropertyName,
          ParentProperty = String.Empty,
          FilterProperties = (
                               new List<string> 
                               { 
                                 idPropertyName,
                                 namePropertyName,
                                 groupIDPropertyName,
                                 descriptionPropertyName,
                               }),
          IconName = @"ClassIcons\Permission.png",
          LargeIconName = @"ClassIcons\PermissionLarge.png",
          Icon = (Bitmap)ResourceHelper.GetObject( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_CmdIcon"),
          LargeIcon = (Bitmap)ResourceHelper.GetObject( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_LargeCmdIcon"),
          Properties = 
          (new List<DictionaryPropertyDescriptor> 
          {  
              new DictionaryPropertyDescriptor 
              {
                 // All column descriptors use ID 0 and DefaultValue String.Empty, the integer
                 // columns included. Only Description has IsRequired false, matching its CanBeNull
                 // = true column.
                 ID                 =  0, 
                 Name               =  idPropertyName, 
                 Caption            =  ResourceHelper.GetString( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_ID" ), 
                 Type               =  PropertyTypes.Integer,
                 ColumnName         = idPropertyName,
                 DefaultValue       =  String.Empty, 
                 Comments           =  "Permission ID.", 
                 StringSize         =  0, 
                 IsRequired         =  true, 
                 IsTranslatable     =  false, 
              }, 

              new DictionaryPropertyDescriptor 
              {
                 ID                 =  0, 
                 Name               =  namePropertyName, 
                 Caption            =  ResourceHelper.GetString( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_Name" ), 
                 Type               =  PropertyTypes.String,
                 ColumnName         =  "NAME", 
                 DefaultValue       =  String.Empty, 
                 Comments           =  "Permission name.", 
                 StringSize         =  0, 
                 IsRequired         =  true, 
                 IsTranslatable     =  false, 
              }, 

              new DictionaryPropertyDescriptor 
              {
                 ID                 =  0, 
                 Name               =  groupIDPropertyName, 
                 Caption            =  ResourceHelper.GetString( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_GroupID" ), 
                 Type               =  PropertyTypes.Integer,
                 ColumnName         =  "GROUP_ID", 
                 DefaultValue       =  String.Empty, 
                 Comments           =  "Group ID.", 
                 StringSize         =  0, 
                 IsRequired         =  true, 
                 IsTranslatable     =  false, 
              }, 

              new DictionaryPropertyDescriptor 
              {
                 ID                 =  0, 
                 Name               =  descriptionPropertyName, 
                 Caption            =  ResourceHelper.GetString( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_Description" ), 
                 Type               =  PropertyTypes.String,
                 ColumnName         =  "DESCRIPTION", 
                 DefaultValue       =  String.Empty, 
                 Comments           =  "Description.", 
                 StringSize         =  0, 
                 IsRequired         =  false, 
                 IsTranslatable     =  false, 
              },

          }),

          LookupProperties =
           (new List<LookupPropertyDescriptor>
           {
              new LookupPropertyDescriptor  
              { 
                 // The lookup list covers ID, Name and Description. GroupID appears in filters but
                 // is left out here.
                 ID                 =  0, 
                 Name               =  idPropertyName, 
                 Caption            =  ResourceHelper.GetString( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_Lookup__ID" ),  
                 Comments           =  null
              },

              new LookupPropertyDescriptor  
              { 
                 ID                 =  0, 
                 Name               =  namePropertyName, 
                 Caption            =  ResourceHelper.GetString( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_Lookup__Name" ),  
                 Comments           =  null
              },

              new LookupPropertyDescriptor  
              { 
                 ID                 =  0, 
                 Name               =  descriptionPropertyName, 
                 Caption            =  ResourceHelper.GetString( typeof(Permission).Assembly, "Ultima.Metadata.Classes.Resources", "Permission_Lookup__Description" ),  
                 Comments           =  null
              },

           })
       };
        // The object initializer has already filled every member listed, so the returned
        // descriptor is complete at this point.
        return result;       
      }    
    }
  
    /// <summary>
    /// Exported to MEF as a locator. It returns the class descriptor only for id 156 and null for
    /// every other id, so callers can query each exported locator in turn.
    /// </summary>
    [Export("DescriptorLocator")]
    static IBaseDescriptor GetDescriptorByID(long id) 
    {
      // The single case here must stay in step with the ID set inside StaticClassDescriptor.
      switch(id) 
      { 
        case 156: 
          return StaticClassDescriptor;
      }
      return null;
    }
  
    #endregion

    #region More Extension Methods

    /// <summary>
    /// Provides a view of this instance as a string using the object's DisplayFormat Property in the ClassDescriptor.
    /// </summary>
    public override string ToString()
    {
      // Formats ValueDisplayFormat against this instance. A FormatException is traced and turned
      // into a message string, so ToString does not rethrow it, although exceptions of other types
      // still propagate.
      try
      {
        return ValueDisplayFormat.FormatWith( this );
      }
      catch ( FormatException ex )
      {
          System.Diagnostics.Trace.WriteLine( ex.ToString() );
        return "Permission.DisplayFormat references a property that doesn't exist. " + ex.Message;
      }
    }

    #region KeyValueStores

    /// <summary>
    /// Created lazily on the first LinkTables read and then reused. The store is not serialized and
    /// is rebuilt on demand.
    /// </summary>
    KeyValueStore<string, ILinkTable> linkTableStore;

    /// <summary>
    /// Gets the link tables.
    /// </summary>
    /// <value>The link tables.</value>
    IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables 
    { 
      get
      {
        // The store is wired to the two switch methods below, so every get or set by name goes
        // through them.
        return linkTableStore ?? ( linkTableStore = new KeyValueStore<string, ILinkTable>( GetLinkTable, SetLinkTable ) );
      }
    }

    void SetLinkTable( string linkTableName, ILinkTable linkTableRecords)
    {
      // No link tables exist for this class. Every name, including null, throws
      // ArgumentOutOfRangeException.
      switch ( linkTableName )
      {

        default: throw new ArgumentOutOfRangeException( "linkTableName" );
      }
    }

    ILinkTable GetLinkTable( string linkTableName )
    {
      // Like the setter, this has no cases, so any lookup throws.
      switch ( linkTableName )
      {

        default: throw new ArgumentOutOfRangeException( "linkTableName" );
      }
    }

    /// <summary>
    /// Lazy cache for the dictionary-list store, following the same pattern as linkTableStore.
    /// </summary>
    KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

    /// <summary>
    /// Gets the dictionary lists.
    /// </summary>
    /// <value>The dictionary lists.</value>
    IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
    { 
      get
      {
        // The first access creates the store bound to the two methods below. Later reads return
        // the same instance.
        return dictionaryTableStore ?? ( dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>( GetDictionaryTable, SetDictionaryTable ) );
      }
    }

    void SetDictionaryTable( string dictionaryTableName, IDictionaryTable dictionaryTableRecords )
    {
      // There are no dictionary lists, so every name is rejected with ArgumentOutOfRangeException.
      switch ( dictionaryTableName )
      {

        default: throw new ArgumentOutOfRangeException( "dictionaryTableName" );
      }
    }

    IDictionaryTable GetDictionaryTable( string dictionaryTableName )
    {
      // Reads reject every name in the same way as SetDictionaryTable.
      switch ( dictionaryTableName )
      {

        default: throw new ArgumentOutOfRangeException( "dictionaryTableName" );
      }
    }

    #endregion
    #endregion
  }


}
