/*
 * Represents one row of the KERNEL.TASK_STATS table as an editable record that tracks its own
 * changes. Seven EditableValue holders store the ID, task, start time, end time, app server, event
 * and comments, and every public property reads and writes through them. Typed setters raise
 * PropertyChanging before a real change and PropertyChanged after it, while the string indexer
 * reaches the same holders by name and raises no events. AcceptChanges, RejectChanges and the edit
 * methods forward to all seven holders in one fixed order. Serialization writes two flags, the
 * seven values under indices 0–6 and the Event reference, and the protected constructor reads that
 * same layout back. Two MEF exports describe the table: StaticClassDescriptor, and
 * GetDescriptorByID, which returns the same description for id 194 and null for any other id.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
  // $begin declarations$
  /// <summary>
  ///   Tasks statistics.
  /// </summary>
  [LocalizedDisplayName( typeof( UltimaTaskStatistics ), @"Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics" )]
  [Table( Name = @"KERNEL.TASK_STATS" )]
  [Serializable]
  public class UltimaTaskStatistics : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<UltimaTaskStatistics>
  {
    /// <summary>This is the display format for the record.</summary>
    public const string ValueDisplayFormat = @"{ID}, {AppServerID}, {Comments}, {EventID}, {TaskID}, {Time}, {TimeEnd}";

    /// <summary>
    /// These property names are the switch keys in the name-based accessors, the names in the
    /// metadata descriptors and the names in the cached event arguments at the end of the class.
    /// Each must equal its public property name exactly, because lookups by name are exact and
    /// case-sensitive.
    /// </summary>
    private const string idPropertyName = "ID";
    private const string taskIDPropertyName = "TaskID";
    private const string timePropertyName = "Time";
    private const string timeEndPropertyName = "TimeEnd";
    private const string appServerIDPropertyName = "AppServerID";
    private const string eventIDPropertyName = "EventID";
    private const string commentsPropertyName = "Comments";

    /// <summary>
    /// Backing holders for the seven mapped columns. The Is*Changed properties, AcceptChanges,
    /// RejectChanges and the three edit methods all work through these holders, so no column value
    /// is stored anywhere else.
    /// </summary>
    private EditableValue<long> idValue;
    private EditableValue<long> taskIDValue;
    private EditableValue<DateTime> timeValue;
    private EditableValue<DateTime> timeEndValue;
    private EditableValue<long> appServerIDValue;
    private EditableValue<long> eventIDValue;
    private EditableValue<string> commentsValue;

    /// <summary>
    /// Two bare flags. saved is exposed as Saved, and initialized only through the explicit
    /// IEntity.Initialized. Both are serialized under the keys S and I. The copy constructor does
    /// not carry them over, so a copy starts with both set to false.
    /// </summary>
    private bool saved;
    private bool initialized;

    [LocalizedDisplayName( typeof( UltimaTaskStatistics ), "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_ID" )]
    [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
    [Browsable( true )]
    public long ID
    {
      get
      {
        return idValue.Value;
      }
      set
      {
        // A value takes effect only when NotEqualsTo reports a difference, so assigning the
        // current ID again raises no events. Otherwise PropertyChanging fires before the write and
        // PropertyChanged after it, which lets a PropertyChanging handler still read the old ID.
        // The other six setters follow the same order.
        if ( idValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( idPropertyChangingArgs );
          idValue.Value = value;
          OnPropertyChanged( idPropertyChangedArgs );
        }
      }
    }

    /// <summary>
    /// Mapped to the TASK_ID column. The descriptor's TaskID entry repeats that column name, so
    /// renaming the column means changing both places.
    /// </summary>
    [Column(Name = "TASK_ID", CanBeNull = false)]
    [LocalizedDisplayName( typeof( UltimaTaskStatistics ), "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_TaskID" )]
    [Browsable( true )]
    public long TaskID
    {
      get
      {
        return taskIDValue.Value;
      }
      set
      {
        if ( taskIDValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( taskIDPropertyChangingArgs );
          taskIDValue.Value = value;
          OnPropertyChanged( taskIDPropertyChangedArgs );
        }
      }
    }

    /// <summary>
    /// Time maps to DT and TimeEnd maps to DT_END, and both are non-null. Nothing in this class
    /// checks that TimeEnd is not earlier than Time.
    /// </summary>
    [Column(Name = "DT", CanBeNull = false)]
    [LocalizedDisplayName( typeof( UltimaTaskStatistics ), "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Time" )]
    [Browsable( true )]
    public DateTime Time
    {
      get
      {
        return timeValue.Value;
      }
      set
      {
        if ( timeValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( timePropertyChangingArgs );
          timeValue.Value = value;
          OnPropertyChanged( timePropertyChangedArgs );
        }
      }
    }

    [LocalizedDisplayName( typeof( UltimaTaskStatistics ), "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_TimeEnd" )]
    [Column(Name = "DT_END", CanBeNull = false)]
    [Browsable( true )]
    public DateTime TimeEnd
    {
      get
      {
        return timeEndValue.Value;
      }
      set
      {
        if ( timeEndValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( timeEndPropertyChangingArgs );
          timeEndValue.Value = value;
          OnPropertyChanged( timeEndPropertyChangedArgs );
        }
      }
    }

    [LocalizedDisplayName( typeof( UltimaTaskStatistics ), "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_AppServerID" )]
    [Browsable( true )]
    [Column(Name = "APP_SERVER_ID", CanBeNull = false)]
    public long AppServerID
    {
      get
      {
        return appServerIDValue.Value;
      }
      set
      {
        if ( appServerIDValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( appServerIDPropertyChangingArgs );
          appServerIDValue.Value = value;
          OnPropertyChanged( appServerIDPropertyChangedArgs );
        }
      }
    }

    /// <summary>
    /// EventID is the key that the Event association below matches against UltimaTaskEvent's ID. A
    /// newly constructed record holds -1 here until a value is set.
    /// </summary>
    [Column(Name = "EVENT_ID", CanBeNull = false)]
    [LocalizedDisplayName( typeof( UltimaTaskStatistics ), "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_EventID" )]
    [Browsable( true )]
    public long EventID
    {
      get
      {
        return eventIDValue.Value;
      }
      set
      {
        if ( eventIDValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( eventIDPropertyChangingArgs );
          eventIDValue.Value = value;
          OnPropertyChanged( eventIDPropertyChangedArgs );
        }
      }
    }

    /// <summary>
    /// Comments is the only column mapped with CanBeNull = true, which matches IsRequired = false
    /// in the descriptor. It is also the descriptor's DefaultSearchProperty.
    /// </summary>
    [LocalizedDisplayName( typeof( UltimaTaskStatistics ), "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Comments" )]
    [Column(Name = "COMMENTS", CanBeNull = true)]
    [Browsable( true )]
    public string Comments
    {
      get
      {
        return commentsValue.Value;
      }
      set
      {
        if ( commentsValue.NotEqualsTo( value ) )
        {
          OnPropertyChanging( commentsPropertyChangingArgs );
          commentsValue.Value = value;
          OnPropertyChanged( commentsPropertyChangedArgs );
        }
      }
    }

    /// <summary>
    /// An association from EventID to UltimaTaskEvent.ID. Unlike the columns, Event is a plain
    /// auto-property outside change tracking. Setting it raises no events and has no effect on
    /// IsChanged, Equals or GetHashCode. The copy constructor does not copy it, but serialization
    /// writes and reads it.
    /// </summary>
    [Association( IsForeignKey = true, ThisKey = "EventID", OtherKey = "ID" )]
    [LocalizedDisplayName( typeof( UltimaTaskStatistics ), "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Event" )]
    public UltimaTaskEvent Event { get; set; }
    /// <summary>
    /// Per-column change flags read straight from each holder. IsPropertyChanged maps a property
    /// name onto one of these, and IsChanged ORs all seven.
    /// </summary>
    [Browsable( false )]
#pragma warning disable 618
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsIDChanged
    {
      get
      {
        return idValue.IsChanged;
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsTaskIDChanged
    {
      get
      {
        return taskIDValue.IsChanged;
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsTimeChanged
    {
      get
      {
        return timeValue.IsChanged;
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsTimeEndChanged
    {
      get
      {
        return timeEndValue.IsChanged;
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsAppServerIDChanged
    {
      get
      {
        return appServerIDValue.IsChanged;
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsEventIDChanged
    {
      get
      {
        return eventIDValue.IsChanged;
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool IsCommentsChanged
    {
      get
      {
        return commentsValue.IsChanged;
      }
    }
#pragma warning restore 618

    /// <summary>
    /// Every holder starts from EditableValue's parameterless constructor except EventID, which
    /// starts at -1. That is the same default the EventID descriptor declares as the string "-1".
    /// </summary>
    public UltimaTaskStatistics()
    : base()
    {
      idValue = new EditableValue<long>();
      taskIDValue = new EditableValue<long>();
      timeValue = new EditableValue<DateTime>();
      timeEndValue = new EditableValue<DateTime>();
      appServerIDValue = new EditableValue<long>();
      eventIDValue = new EditableValue<long>(-1);
      commentsValue = new EditableValue<string>();
    }

    /// <summary>
    /// this() runs first, so passing null yields a default record with EventID set to -1. Otherwise
    /// each of the seven holders is rebuilt from the other record's holder, so the copy and the
    /// source do not share holder objects. Event, saved, initialized and the lazily built stores
    /// are not copied.
    /// </summary>
    public UltimaTaskStatistics( UltimaTaskStatistics other )
    : this()
    {
      if ( other != null )
      {
        idValue = new EditableValue<long>( other.idValue );
        taskIDValue = new EditableValue<long>( other.taskIDValue );
        timeValue = new EditableValue<DateTime>( other.timeValue );
        timeEndValue = new EditableValue<DateTime>( other.timeEndValue );
        appServerIDValue = new EditableValue<long>( other.appServerIDValue );
        eventIDValue = new EditableValue<long>( other.eventIDValue );
        commentsValue = new EditableValue<string>( other.commentsValue );
      }
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    protected UltimaTaskStatistics( SerializationInfo info, StreamingContext context )
    {
      saved = info.GetBoolean( "S" );
      initialized = info.GetBoolean( "I" );
      // Each holder gets a new StreamingContext with the incoming State and its own index as the
      // additional context. All seven read from the same SerializationInfo, and this index is the
      // only argument that differs between their calls.
      idValue = new EditableValue<long>( info, new StreamingContext( context.State, 0 ) );
      taskIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 1 ) );
      timeValue = new EditableValue<DateTime>( info, new StreamingContext( context.State, 2 ) );
      timeEndValue = new EditableValue<DateTime>( info, new StreamingContext( context.State, 3 ) );
      appServerIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 4 ) );
      eventIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 5 ) );
      commentsValue = new EditableValue<string>( info, new StreamingContext( context.State, 6 ) );
      Event = (UltimaTaskEvent)info.GetValue( "Event", typeof( UltimaTaskEvent ) );
    }

    /// <summary>
    /// Writes the layout that the protected constructor reads: the two flags, then the seven values
    /// in index order 0–6, then the Event object, which may be null.
    /// </summary>
    void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
    {
      info.AddValue( "S", saved );
      info.AddValue( "I", initialized );
      idValue.GetObjectData( info, new StreamingContext( context.State, 0 ) );
      taskIDValue.GetObjectData( info, new StreamingContext( context.State, 1 ) );
      timeValue.GetObjectData( info, new StreamingContext( context.State, 2 ) );
      timeEndValue.GetObjectData( info, new StreamingContext( context.State, 3 ) );
      appServerIDValue.GetObjectData( info, new StreamingContext( context.State, 4 ) );
      eventIDValue.GetObjectData( info, new StreamingContext( context.State, 5 ) );
      commentsValue.GetObjectData( info, new StreamingContext( context.State, 6 ) );
      info.AddValue( "Event", this.Event );
    }

    /// <summary>
    /// Cloning goes through the copy constructor. A clone therefore carries the seven values as
    /// EditableValue's copy constructor rebuilds them, with no Event reference and both flags
    /// false.
    /// </summary>
    object ICloneable.Clone()
    {
      return new UltimaTaskStatistics(this);
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void RejectChanges()
    {
      // When no value has changed, nothing happens and no event fires. Otherwise a single
      // changing/changed pair with a null property name surrounds all seven resets.
      // INotifyPropertyChanged listeners treat a null name as every property having changed, so
      // they get one notification rather than one per property.
      if ( IsChanged )
      {
        OnPropertyChanging( allPropertiesChangingArgs );
        idValue.RejectChanges();
        taskIDValue.RejectChanges();
        timeValue.RejectChanges();
        timeEndValue.RejectChanges();
        appServerIDValue.RejectChanges();
        eventIDValue.RejectChanges();
        commentsValue.RejectChanges();
        OnPropertyChanged( allPropertiesChangedArgs );
      }
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void AcceptChanges()
    {
      // Mirrors RejectChanges: the same guard, the same null-name event pair around all seven
      // calls and the same field order. Only the per-holder call differs.
      if ( IsChanged )
      {
        OnPropertyChanging( allPropertiesChangingArgs );
        idValue.AcceptChanges();
        taskIDValue.AcceptChanges();
        timeValue.AcceptChanges();
        timeEndValue.AcceptChanges();
        appServerIDValue.AcceptChanges();
        eventIDValue.AcceptChanges();
        commentsValue.AcceptChanges();
        OnPropertyChanged( allPropertiesChangedArgs );
      }
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public bool IsChanged
    {
      get
      {
        // True as soon as any of the seven holders reports a change. The || stops at the first
        // true, so a changed ID is enough and the rest are not checked.
        return idValue.IsChanged || taskIDValue.IsChanged || timeValue.IsChanged || timeEndValue.IsChanged || appServerIDValue.IsChanged || eventIDValue.IsChanged || commentsValue.IsChanged;
      }
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void BeginEdit()
    {
      // BeginEdit, CancelEdit and EndEdit only forward to each holder in the same fixed order.
      // Unlike AcceptChanges and RejectChanges, they have no IsChanged guard and raise neither
      // PropertyChanging nor PropertyChanged. Listeners therefore get no event from these calls,
      // whatever they do to the values.
      idValue.BeginEdit();
      taskIDValue.BeginEdit();
      timeValue.BeginEdit();
      timeEndValue.BeginEdit();
      appServerIDValue.BeginEdit();
      eventIDValue.BeginEdit();
      commentsValue.BeginEdit();
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void CancelEdit()
    {
      idValue.CancelEdit();
      taskIDValue.CancelEdit();
      timeValue.CancelEdit();
      timeEndValue.CancelEdit();
      appServerIDValue.CancelEdit();
      eventIDValue.CancelEdit();
      commentsValue.CancelEdit();
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public void EndEdit()
    {
      idValue.EndEdit();
      taskIDValue.EndEdit();
      timeValue.EndEdit();
      timeEndValue.EndEdit();
      appServerIDValue.EndEdit();
      eventIDValue.EndEdit();
      commentsValue.EndEdit();
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises PropertyChanged only when a handler is attached. Its only callers are the typed
    /// setters and the accept/reject methods, so writes through the indexer never reach it.
    /// </summary>
    private void OnPropertyChanged( PropertyChangedEventArgs args )
    {
      if ( PropertyChanged != null )
        PropertyChanged( this, args );
    }

    public event PropertyChangingEventHandler PropertyChanging;
    /// <summary>
    /// The PropertyChanging counterpart. Each caller raises it before its PropertyChanged partner
    /// in the same method.
    /// </summary>
    private void OnPropertyChanging( PropertyChangingEventArgs args )
    {
      if ( PropertyChanging != null )
        PropertyChanging( this, args );
    }

    /// <summary>
    /// A plain read/write flag with no event and no effect on IsChanged. Apart from this setter,
    /// only serialization sets it.
    /// </summary>
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public bool Saved
    {
      get
      {
        return saved;
      }
      set
      {
        saved = value;
      }
    }

    /// <summary>
    /// An explicit IEntity implementation, so callers need an IEntity reference to read or set it.
    /// Like Saved, it is a bare flag.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    bool IEntity.Initialized
    {
      get
      {
        return initialized;
      }
      set
      {
        initialized = value;
      }
    }
    #region Value Interface implementation

    /// <summary>
    /// Name-based access to the same seven columns. Reads return the value boxed. Writes go
    /// straight to the holder, skipping the NotEqualsTo check and all events, so data binding sees
    /// no PropertyChanged from indexer writes.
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

    public bool IsPropertyChanged(string propertyName)
    {
      // Names are matched exactly and case-sensitively against the seven constants. A null,
      // misspelled or differently cased name such as "taskid" throws ArgumentOutOfRangeException.
      // So does "Event", because it is not a column.
      switch ( propertyName )
      {
        case idPropertyName:
          return IsIDChanged;
        case taskIDPropertyName:
          return IsTaskIDChanged;
        case timePropertyName:
          return IsTimeChanged;
        case timeEndPropertyName:
          return IsTimeEndChanged;
        case appServerIDPropertyName:
          return IsAppServerIDChanged;
        case eventIDPropertyName:
          return IsEventIDChanged;
        case commentsPropertyName:
          return IsCommentsChanged;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>
    /// Returns the holder's current value boxed: "ID" yields a boxed long, and "Comments" may yield
    /// null. Unknown names throw just as they do in IsPropertyChanged.
    /// </summary>
    private object GetPropertyValue(string propertyName)
    {
      switch ( propertyName )
      {
        case idPropertyName:
          return idValue.Value;
        case taskIDPropertyName:
          return taskIDValue.Value;
        case timePropertyName:
          return timeValue.Value;
        case timeEndPropertyName:
          return timeEndValue.Value;
        case appServerIDPropertyName:
          return appServerIDValue.Value;
        case eventIDPropertyName:
          return eventIDValue.Value;
        case commentsPropertyName:
          return commentsValue.Value;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    /// <summary>
    /// The value must already be of the exact column type, because unboxing casts do no conversion.
    /// this["TaskID"] = 5L works, but this["TaskID"] = 5 (a boxed int) throws InvalidCastException,
    /// and null throws NullReferenceException for every column except Comments.
    /// </summary>
    private void SetPropertyValue(string propertyName, object value)
    {
      switch ( propertyName )
      {
        case idPropertyName:
          idValue.Value = (long)value;
          break;
        case taskIDPropertyName:
          taskIDValue.Value = (long)value;
          break;
        case timePropertyName:
          timeValue.Value = (DateTime)value;
          break;
        case timeEndPropertyName:
          timeEndValue.Value = (DateTime)value;
          break;
        case appServerIDPropertyName:
          appServerIDValue.Value = (long)value;
          break;
        case eventIDPropertyName:
          eventIDValue.Value = (long)value;
          break;
        case commentsPropertyName:
          commentsValue.Value = (string)value;
          break;
        default:
          throw new ArgumentOutOfRangeException("propertyName");
      }
    }
    #endregion value Interface implementation

    public override bool Equals(object other)
    {
      // A null argument, or an object that is not an UltimaTaskStatistics, becomes null through
      // the as cast and so compares unequal.
      return Equals(other as UltimaTaskStatistics);
    }

    public bool Equals(UltimaTaskStatistics other)
    {
      // Equality covers only the seven holders, checked in order and stopping at the first one
      // whose Equals reports a difference. Event, Saved and Initialized play no part, so two
      // records with the same column values but different Event objects are equal.
      if ( other == null )
        return false;

      if ( !other.idValue.Equals(this.idValue) )
        return false;
      if ( !other.taskIDValue.Equals(this.taskIDValue) )
        return false;
      if ( !other.timeValue.Equals(this.timeValue) )
        return false;
      if ( !other.timeEndValue.Equals(this.timeEndValue) )
        return false;
      if ( !other.appServerIDValue.Equals(this.appServerIDValue) )
        return false;
      if ( !other.eventIDValue.Equals(this.eventIDValue) )
        return false;
      if ( !other.commentsValue.Equals(this.commentsValue) )
        return false;

      return true;
    }

    public override int GetHashCode()
    {
      // Starts from a fixed seed and XORs in each holder's hash. Because XOR does not depend on
      // order, the order of these seven lines does not matter. The hash uses the same holders that
      // Equals compares and, like Equals, leaves out Event and both flags.
      int hashCode = 19088743;
      hashCode ^= idValue.GetHashCode();
      hashCode ^= taskIDValue.GetHashCode();
      hashCode ^= timeValue.GetHashCode();
      hashCode ^= timeEndValue.GetHashCode();
      hashCode ^= appServerIDValue.GetHashCode();
      hashCode ^= eventIDValue.GetHashCode();
      hashCode ^= commentsValue.GetHashCode();

      return hashCode;
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public IClassDescriptor ClassDescriptor
    {
      // Instance access to the static description, so every read builds a new descriptor.
      get
      {
        return StaticClassDescriptor;
      }
    }

    /// <summary>
    /// Exported to MEF under the contract name AllDescriptors. Each read constructs a new
    /// DictionaryDescriptor and looks up every caption through ResourceHelper again, so two reads
    /// return distinct objects.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Export( "AllDescriptors" )]
    public static IClassDescriptor StaticClassDescriptor
    {
      get
      {
        // The table, map object and sequence names are fixed strings. DisplayFormat reuses
        // ValueDisplayFormat, so editing that constant changes both ToString and the descriptor.
        return new DictionaryDescriptor
        {
          ID = 194,
          Name = "UltimaTaskStatistics",
          Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics"),
          Type = typeof( UltimaTaskStatistics ),
          ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
          TableName = "KERNEL.TASK_STATS",
          MapObjectName = "KERNEL.TASK_STATS",
          SequenceName = "KERNEL.TASK_STATS_SEQ",
          Comments = "Tasks statistics.",
          Guid = new Guid( "bdfe4211-6fe7-19ae-747f-59a71b759d63" ),
          DisplayFormat = UltimaTaskStatistics.ValueDisplayFormat,
          IsCached = false,
          IsSmall = false,
          IsKernel = true,
          TransparentTranslation = false,
          NotificationEnabled = false,
          DefaultSearchProperty = UltimaTaskStatistics.commentsPropertyName,
          ParentProperty = string.Empty,
          FilterProperties = new List<string> { UltimaTaskStatistics.idPropertyName, UltimaTaskStatistics.taskIDPropertyName, UltimaTaskStatistics.timePropertyName, UltimaTaskStatistics.timeEndPropertyName, UltimaTaskStatistics.appServerIDPropertyName, UltimaTaskStatistics.eventIDPropertyName, UltimaTaskStatistics.commentsPropertyName },
          IconName = null,
          LargeIconName = null,
          Icon = null,
          LargeIcon = null,
          Properties = new List<DictionaryPropertyDescriptor>
          {
            new DictionaryPropertyDescriptor
            {
              // The ID entry uses the property name ID as its column name, while the other entries
              // carry the column names from their Column attributes. Each entry must agree with
              // its property's attribute, and the EventID entry's DefaultValue "-1" must agree
              // with the constructor.
              ID = 0,
              Name = UltimaTaskStatistics.idPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_ID"),
              Type = PropertyTypes.LongInteger,
              ColumnName = UltimaTaskStatistics.idPropertyName,
              DefaultValue = string.Empty,
              Comments = "Identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.taskIDPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_TaskID"),
              Type = PropertyTypes.LongInteger,
              ColumnName = "TASK_ID",
              DefaultValue = string.Empty,
              Comments = "Task identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.timePropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Time"),
              Type = PropertyTypes.Date,
              ColumnName = "DT",
              DefaultValue = string.Empty,
              Comments = "Start time.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.timeEndPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_TimeEnd"),
              Type = PropertyTypes.Date,
              ColumnName = "DT_END",
              DefaultValue = string.Empty,
              Comments = "End time.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.appServerIDPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_AppServerID"),
              Type = PropertyTypes.LongInteger,
              ColumnName = "APP_SERVER_ID",
              DefaultValue = string.Empty,
              Comments = "App server identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.eventIDPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_EventID"),
              Type = PropertyTypes.LongInteger,
              ColumnName = "EVENT_ID",
              DefaultValue = "-1",
              Comments = "Event identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.commentsPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Comments"),
              Type = PropertyTypes.String,
              ColumnName = "COMMENTS",
              DefaultValue = string.Empty,
              Comments = "Comments.",
              StringSize = 0,
              IsRequired = false,
              IsTranslatable = false
            }

          },
          References = new List<DictionaryReferenceDescriptor>
          {
            new DictionaryReferenceDescriptor
            {
              // The Event reference is keyed on EventID, matching the Association attribute.
              // GetClassDescriptor is a lambda, so UltimaTaskEvent's descriptor is built only when
              // a caller invokes it, not while this descriptor is being constructed.
              ID = 0,
              Name = "Event",
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Event"),
              Type = "UltimaTaskEvent",
              ThisKey = UltimaTaskStatistics.eventIDPropertyName,
              Comments = "Task event.",
              GetClassDescriptor = () => UltimaTaskEvent.StaticClassDescriptor
            }
          },
          LookupProperties = new List<LookupPropertyDescriptor>
          {
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.idPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__ID"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.taskIDPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__TaskID"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.timePropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__Time"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.timeEndPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__TimeEnd"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.appServerIDPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__AppServerID"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.eventIDPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__EventID"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.commentsPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__Comments"), Comments = null }
          }
        };
      }
    }

    /// <summary>
    /// Exported under the contract name DescriptorLocator as a lookup from descriptor id to
    /// description. It answers only for 194, the same ID that StaticClassDescriptor carries.
    /// </summary>
    [Export("DescriptorLocator")]
    private static IBaseDescriptor GetDescriptorByID( long id )
    {
      switch ( id )
      {
        case 194:
          // This initializer repeats StaticClassDescriptor field for field. Any change to columns,
          // captions, references or lookup properties must be made in both places for the two
          // exports to describe the table the same way.
          return new DictionaryDescriptor
          {
            ID = 194,
            Name = "UltimaTaskStatistics",
            Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics"),
            Type = typeof( UltimaTaskStatistics ),
            ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
            TableName = "KERNEL.TASK_STATS",
            MapObjectName = "KERNEL.TASK_STATS",
            SequenceName = "KERNEL.TASK_STATS_SEQ",
            Comments = "Tasks statistics.",
            Guid = new Guid( "bdfe4211-6fe7-19ae-747f-59a71b759d63" ),
            DisplayFormat = UltimaTaskStatistics.ValueDisplayFormat,
            IsCached = false,
            IsSmall = false,
            IsKernel = true,
            TransparentTranslation = false,
            NotificationEnabled = false,
            DefaultSearchProperty = UltimaTaskStatistics.commentsPropertyName,
            ParentProperty = string.Empty,
            FilterProperties = new List<string> { UltimaTaskStatistics.idPropertyName, UltimaTaskStatistics.taskIDPropertyName, UltimaTaskStatistics.timePropertyName, UltimaTaskStatistics.timeEndPropertyName, UltimaTaskStatistics.appServerIDPropertyName, UltimaTaskStatistics.eventIDPropertyName, UltimaTaskStatistics.commentsPropertyName },
            IconName = null,
            LargeIconName = null,
            Icon = null,
            LargeIcon = null,
            Properties = new List<DictionaryPropertyDescriptor>
          {
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.idPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_ID"),
              Type = PropertyTypes.LongInteger,
              ColumnName = UltimaTaskStatistics.idPropertyName,
              DefaultValue = string.Empty,
              Comments = "Identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.taskIDPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_TaskID"),
              Type = PropertyTypes.LongInteger,
              ColumnName = "TASK_ID",
              DefaultValue = string.Empty,
              Comments = "Task identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.timePropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Time"),
              Type = PropertyTypes.Date,
              ColumnName = "DT",
              DefaultValue = string.Empty,
              Comments = "Start time.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.timeEndPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_TimeEnd"),
              Type = PropertyTypes.Date,
              ColumnName = "DT_END",
              DefaultValue = string.Empty,
              Comments = "End time.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.appServerIDPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_AppServerID"),
              Type = PropertyTypes.LongInteger,
              ColumnName = "APP_SERVER_ID",
              DefaultValue = string.Empty,
              Comments = "App server identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.eventIDPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_EventID"),
              Type = PropertyTypes.LongInteger,
              ColumnName = "EVENT_ID",
              DefaultValue = "-1",
              Comments = "Event identity.",
              StringSize = 0,
              IsRequired = true,
              IsTranslatable = false
            },
            new DictionaryPropertyDescriptor
            {
              ID = 0,
              Name = UltimaTaskStatistics.commentsPropertyName,
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Comments"),
              Type = PropertyTypes.String,
              ColumnName = "COMMENTS",
              DefaultValue = string.Empty,
              Comments = "Comments.",
              StringSize = 0,
              IsRequired = false,
              IsTranslatable = false
            }

          },
            References = new List<DictionaryReferenceDescriptor>
          {
            new DictionaryReferenceDescriptor
            {
              ID = 0,
              Name = "Event",
              Caption = ResourceHelper.GetString(typeof( UltimaTaskStatistics ).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Event"),
              Type = "UltimaTaskEvent",
              ThisKey = UltimaTaskStatistics.eventIDPropertyName,
              Comments = "Task event.",
              GetClassDescriptor = () => UltimaTaskEvent.StaticClassDescriptor
            }
          },
            LookupProperties = new List<LookupPropertyDescriptor>
          {
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.idPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__ID"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.taskIDPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__TaskID"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.timePropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__Time"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.timeEndPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__TimeEnd"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.appServerIDPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__AppServerID"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.eventIDPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__EventID"), Comments = null },
            new LookupPropertyDescriptor { ID = 0, Name = UltimaTaskStatistics.commentsPropertyName, Caption = ResourceHelper.GetString(typeof(UltimaTaskStatistics).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTaskStatistics_Lookup__Comments"), Comments = null }
          }
          };
        // Any id other than 194, including 0 and negative values, gets null, so callers must
        // handle a null result.
        default:
          return null;
      }
    }

    public override string ToString()
    {
      try
      {
        // The placeholders in ValueDisplayFormat name the seven properties, and FormatWith formats
        // them against this record. Only a FormatException is caught, so a bad placeholder does
        // not make ToString throw, while any other exception still propagates.
        return UltimaTaskStatistics.ValueDisplayFormat.FormatWith(this);
      }
      catch ( FormatException e )
      {
        // The full exception, stack trace included, goes to the Trace listeners; the caller gets
        // only the message, appended to a fixed prefix.
        Trace.WriteLine( e.ToString() );
        return "UltimaTaskStatistics.DisplayFormat references a property that doesn't exist. " + e.Message;
      }
    }

    #region Dictionary Record Implementation
    /// <summary>
    /// Created on first access to LinkTables and reused after that. It is neither serialized nor
    /// copied, so a deserialized or cloned record builds its own store when first asked.
    /// </summary>
    private KeyValueStore<string, ILinkTable> linkTableStore;
    IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
    {
      get
      {
        return linkTableStore ?? ( linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable) );
      }
    }

    /// <summary>
    /// This record type has no link tables. Both delegates behind the store throw
    /// ArgumentOutOfRangeException for every name, including null.
    /// </summary>
    private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
    {
      throw new ArgumentOutOfRangeException("linkTableName");
    }

    private ILinkTable GetLinkTable(string linkTableName)
    {

      throw new ArgumentOutOfRangeException("linkTableName");
    }

    /// <summary>
    /// The same lazy pattern as linkTableStore, applied to dictionary lists.
    /// </summary>
    private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
    IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
    {
      get
      {
        return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
      }
    }

    /// <summary>
    /// No dictionary lists exist either: reading or writing any name through DictionaryLists ends
    /// in ArgumentOutOfRangeException.
    /// </summary>
    private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
    {
      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }

    private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
    {

      throw new ArgumentOutOfRangeException("dictionaryTableName");
    }
    #endregion
    #region PropertyChangedArgs definitions
    /// <summary>
    /// The event argument objects are created once per class and shared by all instances, since
    /// they carry nothing but the property name. Each setter raises its own changing/changed pair.
    /// </summary>
    private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
    private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

    private static PropertyChangingEventArgs taskIDPropertyChangingArgs = new PropertyChangingEventArgs(taskIDPropertyName);
    private static PropertyChangedEventArgs taskIDPropertyChangedArgs = new PropertyChangedEventArgs(taskIDPropertyName);

    private static PropertyChangingEventArgs timePropertyChangingArgs = new PropertyChangingEventArgs(timePropertyName);
    private static PropertyChangedEventArgs timePropertyChangedArgs = new PropertyChangedEventArgs(timePropertyName);

    private static PropertyChangingEventArgs timeEndPropertyChangingArgs = new PropertyChangingEventArgs(timeEndPropertyName);
    private static PropertyChangedEventArgs timeEndPropertyChangedArgs = new PropertyChangedEventArgs(timeEndPropertyName);

    private static PropertyChangingEventArgs appServerIDPropertyChangingArgs = new PropertyChangingEventArgs(appServerIDPropertyName);
    private static PropertyChangedEventArgs appServerIDPropertyChangedArgs = new PropertyChangedEventArgs(appServerIDPropertyName);

    private static PropertyChangingEventArgs eventIDPropertyChangingArgs = new PropertyChangingEventArgs(eventIDPropertyName);
    private static PropertyChangedEventArgs eventIDPropertyChangedArgs = new PropertyChangedEventArgs(eventIDPropertyName);

    private static PropertyChangingEventArgs commentsPropertyChangingArgs = new PropertyChangingEventArgs(commentsPropertyName);
    private static PropertyChangedEventArgs commentsPropertyChangedArgs = new PropertyChangedEventArgs(commentsPropertyName);

    /// <summary>
    /// A null property name marks every property as changed. Only AcceptChanges and RejectChanges
    /// use this pair.
    /// </summary>
    private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
    private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    #endregion PropertyChangedArgs definitions
  }
  // $end declarations$
}
