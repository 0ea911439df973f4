/*
 * Represents one row of a link table whose composite key is a status id plus a date, and tracks
 * changes to both fields. Each field lives in an EditableValue. The setters raise PropertyChanging
 * and PropertyChanged only when the value really changes, and the accept, reject and edit methods
 * pass through to both fields. Serialization stores the saved and initialized flags plus both
 * fields, and tells the fields apart by the context numbers 0 and 1. A static descriptor, exported
 * through MEF, and a lookup by id 327 describe the table, its columns and its key to metadata
 * consumers.
 */
namespace Ultima.Metadata
{
	using System.ComponentModel;
	
	using System;

	using System.Runtime.Serialization;

	using Ultima;

	using System.Collections.Generic;

	using Ultima.EditableObjects;
	
	using System.ComponentModel.Composition;
	
	using Ultima.ClassDescriptors;
	
		using Ultima.Localization;
		
	using System.Reflection;
	
	using System.Drawing;
	
		using System.Data.Linq.Mapping;
		
	/// <summary>
	/// Calendar day statuses.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(CalendarDayStatus), "Ultima.Metadata.Classes.Resources", "CalendarDayStatus")]
	[Table(Name = "KERNEL.CALENDAR_DAY_STATUSES" )]
	public class CalendarDayStatus : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<CalendarDayStatus>
	{
		public const string ValueDisplayFormat = "";

		/// <summary>
		/// These event args are cached, so each notification reuses one instance instead of
		/// allocating. Using the name constant before its declaration works because const values
		/// are substituted at compile time.
		/// </summary>
		private static PropertyChangingEventArgs statusIDPropertyChangingArgs = new PropertyChangingEventArgs( statusIDPropertyName );
		private static PropertyChangedEventArgs statusIDPropertyChangedArgs = new PropertyChangedEventArgs( statusIDPropertyName );
		private const string statusIDPropertyName = "StatusID";
		/// <summary>
		/// Holds the current StatusID together with its change state, which IsStatusIDChanged,
		/// IsChanged and the accept, reject and edit methods all read.
		/// </summary>
		private EditableValue<long> statusIDValue;

		private static PropertyChangingEventArgs dtPropertyChangingArgs = new PropertyChangingEventArgs( dtPropertyName );
		private static PropertyChangedEventArgs dtPropertyChangedArgs = new PropertyChangedEventArgs( dtPropertyName );
		private const string dtPropertyName = "DT";
		private EditableValue<DateTime> dtValue;
		
		/// <summary>
		/// A null property name follows the INotifyPropertyChanged convention that every property
		/// may have changed; bulk operations use it.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs( null );
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs( null );
		
		      
		/// <summary>
		/// Status id.
        /// </summary>
		[LocalizedDisplayName(typeof(CalendarDayStatus), "Ultima.Metadata.Classes.Resources", "CalendarDayStatus_StatusID")]
		[Column(Name="STATUS_ID", CanBeNull=false, IsPrimaryKey=true )]
		[Browsable(true)]
		public long StatusID
		{
			get
			{
				return statusIDValue.Value;
			}
			set
			{
				// Assigning an equal value raises no events. Changing is raised before the store
				// and Changed after it, so Changing listeners still see the old value.
				if( statusIDValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( statusIDPropertyChangingArgs );
					statusIDValue.Value = value;
					OnPropertyChanged( statusIDPropertyChangedArgs );
				}
			}
		}


		
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public Boolean IsStatusIDChanged
		{
			get
			{
				return statusIDValue.IsChanged;
			}
		}
		
		      
		/// <summary>
		/// Date.
        /// </summary>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(CalendarDayStatus), "Ultima.Metadata.Classes.Resources", "CalendarDayStatus_DT")]
		[Column(Name="DT", CanBeNull=false, IsPrimaryKey=true )]
		public DateTime DT
		{
			get
			{
				return dtValue.Value;
			}
			set
			{
				// Same pattern as StatusID: events fire only on a real change, Changing before the
				// store and Changed after it.
				if( dtValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( dtPropertyChangingArgs );
					dtValue.Value = value;
					OnPropertyChanged( dtPropertyChangedArgs );
				}
			}
		}


		
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public Boolean IsDTChanged
		{
			get
			{
				return dtValue.IsChanged;
			}
		}
		
		
		
		public CalendarDayStatus() 
		{
			statusIDValue = new EditableValue<long>();
			dtValue = new EditableValue<DateTime>();
		}
		
		/// <summary>
		/// Calling this() first means a null argument gives a default record instead of throwing.
		/// Only the two field values and their change state are copied; Saved, Initialized and
		/// event subscribers are not.
		/// </summary>
		public CalendarDayStatus( CalendarDayStatus other ) : this() // Copy constructor
		{
			if( other != null )
			{
				statusIDValue = new EditableValue<long>( other.statusIDValue );
				dtValue = new EditableValue<DateTime>( other.dtValue );
			}
		}
		
		[EditorBrowsable( EditorBrowsableState.Never )] // Avoids IntelliSense confusion with other serialization methods.
		protected CalendarDayStatus( SerializationInfo info, StreamingContext context ) // Serialization ctor
		{
			// This constructor does not chain to this(), so every field comes from info alone. The
			// keys "S" and "I" must match those written by GetObjectData.
			saved = info.GetBoolean( "S" );
			initialized = info.GetBoolean( "I" );
			// The additional context value 0 marks StatusID and 1 marks DT. GetObjectData must use
			// the same numbers, or the two values are swapped or lost on deserialization.
			statusIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 0 ) );
			dtValue = new EditableValue<DateTime>( info, new StreamingContext( context.State, 1 ) );
		}
		
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) // Serialization
		{
			info.AddValue( "S", saved);
			info.AddValue( "I", initialized);
			statusIDValue.GetObjectData( info, new StreamingContext( context.State, 0 ) );
			dtValue.GetObjectData( info, new StreamingContext( context.State, 1 ) );
		}
		
		/// <summary>
		/// Uses the copy constructor, so the clone keeps the field values and change state but
		/// starts with Saved and Initialized false and no subscribers.
		/// </summary>
		Object ICloneable.Clone()
		{
			return new CalendarDayStatus( this );
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// An unchanged record raises no events. Otherwise the all-properties notifications
			// bracket the revert, because either field may change value.
			if( IsChanged )
			{
				OnPropertyChanging( allPropertiesChangingArgs );
				statusIDValue.RejectChanges();
				dtValue.RejectChanges();
				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Both all-properties events are raised even though accepting leaves the current
			// values as they are. The notification only marks the change in tracked state.
			if( IsChanged )
			{
				OnPropertyChanging( allPropertiesChangingArgs );
				statusIDValue.AcceptChanges();
				dtValue.AcceptChanges();
				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// True as soon as either key field differs from its accepted state.
				return statusIDValue.IsChanged || 
				dtValue.IsChanged;
				
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Edit calls pass through to both fields and raise no property events, even when
			// CancelEdit restores earlier values.
			statusIDValue.BeginEdit();
			dtValue.BeginEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			statusIDValue.CancelEdit();
			dtValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			statusIDValue.EndEdit();
			dtValue.EndEdit();
		}


		public event PropertyChangedEventHandler PropertyChanged;
		
		private void OnPropertyChanged( PropertyChangedEventArgs args )
		{
			// Listeners are invoked only when at least one is subscribed.
			if( PropertyChanged != null )
				PropertyChanged( this, args );
		}


		
		public event PropertyChangingEventHandler PropertyChanging;
		
		private void OnPropertyChanging( PropertyChangingEventArgs args )
		{
			if( PropertyChanging != null )
				PropertyChanging( this, args );
		}


		/// <summary>
		/// This flag is set from outside and persisted by serialization. Change tracking never
		/// reads or resets it.
		/// </summary>
		private Boolean saved;
		
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public Boolean Saved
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
		
		private Boolean initialized;
		
		/// <summary>
		/// Reachable only through an IEntity reference. Like Saved, it is serialized under its own
		/// key.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		Boolean IEntity.Initialized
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
		
		
		/// <summary>
		/// Reads and writes fields by name. Only "StatusID" and "DT" are accepted; any other name
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public Object this[ string propertyName ]
		{
			get
			{
				return GetPropertyValue( propertyName );
			}
			set
			{
				SetPropertyValue( propertyName, value );
			}
		}
		
		public Boolean IsPropertyChanged( String propertyName )
		{
			switch( propertyName )
			{
				case statusIDPropertyName:
					return IsStatusIDChanged;
				case dtPropertyName:
					return IsDTChanged;
				default:
					throw new ArgumentOutOfRangeException( "propertyName" );
			}

		}
		
		private Object GetPropertyValue( String propertyName )
		{
			switch( propertyName )
			{
					case statusIDPropertyName:
						return statusIDValue.Value;
					case dtPropertyName:
						return dtValue.Value;
				default:
					throw new ArgumentOutOfRangeException( "propertyName" );
			}
		}
		
		/// <summary>
		/// Writes straight to the EditableValue, skipping the public setters, so no
		/// PropertyChanging or PropertyChanged events fire and no equality check runs. The casts
		/// unbox, so the value must be a boxed long or DateTime exactly: a boxed int 5 throws
		/// InvalidCastException.
		/// </summary>
		private void SetPropertyValue( String propertyName, Object value )
		{
			switch( propertyName )
			{
					case statusIDPropertyName:
						statusIDValue.Value = (long)value;
						break;
					case dtPropertyName:
						dtValue.Value = (DateTime)value;
						break;
				default:
					throw new ArgumentOutOfRangeException( "propertyName" );
			}
		}
		
		public override Boolean Equals( Object other )
		{
			// Any object that is not a CalendarDayStatus becomes null here and so compares
			// unequal.
			return Equals( other as CalendarDayStatus );
		}
		
		public Boolean Equals( CalendarDayStatus other )
		{
			if( other == null ) return false;
			
			// Compares the wrapped EditableValue instances field by field, not only the Value
			// properties.
			if( !other.statusIDValue.Equals( statusIDValue ) )
				return false;
			if( !other.dtValue.Equals( dtValue ) )
				return false;
				
			return true;
		}
		
		public override Int32 GetHashCode()
		{
			// Combines both fields' hashes by XOR with a fixed seed. This stays consistent with
			// Equals as long as EditableValue's hash agrees with its own Equals.
			return 19088743 ^ statusIDValue.GetHashCode() ^ dtValue.GetHashCode();
		}
		
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Returns the static descriptor, so each access builds a new descriptor instance.
				return StaticClassDescriptor;
			}
		}
		
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Export( "AllDescriptors" )]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Built fresh on every call: callers get independent objects, and the caption is
				// read from resources each time.
				LinkTableDescriptor d = new LinkTableDescriptor()
				{
					ID = 327L,
					Name = "CalendarDayStatus",
					Caption = ResourceHelper.GetString( typeof( CalendarDayStatus ).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarDayStatus" ),
					Type = typeof( CalendarDayStatus ),
					ImplementedInterfaces = new List<String>() {"ILinkTableRecord" },
					TableName = "KERNEL.CALENDAR_DAY_STATUSES",
					MapObjectName = "KERNEL.CALENDAR_DAY_STATUSES",
					Comments = "Calendar day statuses.",
					FilterProperties = new List<String>() {
				statusIDPropertyName, dtPropertyName
	 },
					DisplayFormat = string.Empty,
					IsKernel = true,
					IconName = null,
					LargeIconName = null, 
					Icon = null,
					LargeIcon = null
				};
				// Both properties are flagged as primary key and required, matching the composite
				// key declared by the Column attributes.
				d.Properties = new List<LinkTablePropertyDescriptor>() {
					new LinkTablePropertyDescriptor()
					{
						ID = 0L,
						Name = statusIDPropertyName,
						Caption = ResourceHelper.GetString( typeof( CalendarDayStatus ).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarDayStatus_StatusID" ),
						Type = PropertyTypes.Int64,
						ColumnName = "STATUS_ID",
						DefaultValue = String.Empty,
						Comments = "Status id.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					} , 
					new LinkTablePropertyDescriptor()
					{
						ID = 0L,
						Name = dtPropertyName,
						Caption = ResourceHelper.GetString( typeof( CalendarDayStatus ).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarDayStatus_DT" ),
						Type = PropertyTypes.DateTime,
						ColumnName = "DT",
						DefaultValue = String.Empty,
						Comments = "Date.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					} 
				};
				
				return d;
			}
		}
		
		/// <summary>
		/// Exported as a descriptor locator. For id 327 it builds a descriptor with the same
		/// contents as StaticClassDescriptor, and both copies must be kept in step when columns
		/// change.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID( Int64 id )
		{
			switch( id )
			{
				case 327L:
					LinkTableDescriptor d = new LinkTableDescriptor()
					{
						ID = 327L,
						Name = "CalendarDayStatus",
						Caption = ResourceHelper.GetString( typeof( CalendarDayStatus ).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarDayStatus" ),
						Type = typeof( CalendarDayStatus ),
						ImplementedInterfaces = new List<String>() {"ILinkTableRecord" },
						TableName = "KERNEL.CALENDAR_DAY_STATUSES",
						MapObjectName = "KERNEL.CALENDAR_DAY_STATUSES",
						Comments = "Calendar day statuses.",
						FilterProperties = new List<String>() {
				statusIDPropertyName, dtPropertyName
				},
						DisplayFormat = string.Empty,
						IsKernel = true,
						IconName = null,
						LargeIconName = null, 
						Icon = null,
						LargeIcon = null
					};
					d.Properties = new List<LinkTablePropertyDescriptor>() {
						new LinkTablePropertyDescriptor()
						{
							ID = 0L,
							Name = statusIDPropertyName,
							Caption = ResourceHelper.GetString( typeof( CalendarDayStatus ).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarDayStatus_StatusID" ),
							Type = PropertyTypes.Int64,
							ColumnName = "STATUS_ID",
							DefaultValue = String.Empty,
							Comments = "Status id.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						} , 
						new LinkTablePropertyDescriptor()
						{
							ID = 0L,
							Name = dtPropertyName,
							Caption = ResourceHelper.GetString( typeof( CalendarDayStatus ).Assembly, "Ultima.Metadata.Classes.Resources", "CalendarDayStatus_DT" ),
							Type = PropertyTypes.DateTime,
							ColumnName = "DT",
							DefaultValue = String.Empty,
							Comments = "Date.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						} 
					};
					return d;
			}
			// Any other id returns null, meaning this class does not own that descriptor.
			return null;
		}
		
		public override String ToString()
		{
			try
			{
				// Formats the record with FormatWith. A FormatException is written to trace output
				// and turned into an explanatory string, so that failure does not escape ToString.
				return "".FormatWith(this);
			}
			catch( FormatException exc )
			{
				System.Diagnostics.Trace.WriteLine( exc.ToString() );
				return "CalendarDayStatus.DisplayFormat references a property that doesn't exist. " + exc.Message;
			}
		}

	}
}
