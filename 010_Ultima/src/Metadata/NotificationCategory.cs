/*
 * Represents one notification category record with two columns, ID and Name, mapped for LINQ to
 * SQL to KERNEL.VNOTIFICATION_CATEGORIES. Each column lives in an EditableValue that keeps its
 * change and edit state, and the class forwards change tracking, edit and serialization calls to
 * both values. The property setters, AcceptChanges and RejectChanges raise PropertyChanging before
 * a write and PropertyChanged after it. The same record can be read and written by property name,
 * copied with the copy constructor, and compared by both values. Static metadata describes the
 * class as dictionary 153 and is exported through MEF, with GetDescriptorByID resolving IDs 153
 * and 58.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using CD=Ultima.ClassDescriptors;
using Localization=Ultima.Localization;
using Ultima.EditableObjects;
using System.ComponentModel.Composition;

namespace Ultima.Metadata
{
    [Serializable]
    [ Table( Name = "KERNEL.VNOTIFICATION_CATEGORIES" ) ]
    [ Localization.LocalizedDisplayName( typeof( NotificationCategory ), "Ultima.Metadata.Classes.Resources", "NotificationCategory" ) ]
    public class NotificationCategory : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<NotificationCategory>
    {
		#region Property Name constants
        
        /// <summary>
        /// These names feed the switch labels in IsPropertyChanged, GetPropertyValue and
        /// SetPropertyValue and the descriptor Name fields, so they must match the public property
        /// names exactly; the switches compare case-sensitively.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";

		#endregion Property Name constants
        
		#region DisplayFormat

		// DisplayFormat String format
		// http://msdn.microsoft.com/en-us/library/fbxft59x(v=VS.90).aspx
        public const string ValueDisplayFormat = @"{ID}, {Name}";

		#endregion DisplayFormat

		#region Editable value types
        
		/// <summary>
		/// Holds the ID together with its change and edit state; IsIDChanged, IsChanged,
		/// AcceptChanges, RejectChanges and the IEditableObject methods all read or drive this
		/// object.
		/// </summary>
		EditableValue<Int64> idValue;
		EditableValue<String> nameValue;

		#endregion Editable value types

		#region Property change notification events
        
        /// <summary>
        /// Backing delegates for the custom event accessors below; null means no subscribers.
        /// </summary>
        PropertyChangedEventHandler propertyChangedHandler;
        PropertyChangingEventHandler propertyChangingHandler;

		#endregion Property change notification events

		#region Edit level and initialization flags

		/// <summary>
		/// Only the Saved and IEntity.Initialized accessors and serialization touch these flags;
		/// the copy constructor leaves them false in the copy.
		/// </summary>
		Boolean saved;
		Boolean initialized;

		#endregion Edit level and initialization flags

		#region Link and dictionary table stores

		/// <summary>
		/// Created on first access through IDictionaryRecord and reused afterwards.
		/// </summary>
		KeyValueStore<String, ILinkTable> linkTableStore;
		KeyValueStore<String, IDictionaryTable> dictionaryTableStore;

		#endregion Link and dictionary table stores

		#region Properties
        
        [ Localization.LocalizedDisplayName( typeof( NotificationCategory ), "Ultima.Metadata.Classes.Resources", "NotificationCategory_ID" ) ]
        [ Browsable( true ) ]
        [ Column( Name = "ID", CanBeNull = false, IsPrimaryKey = true ) ]
        public Int64 ID
        {
            get { return idValue.Value; }
            set
            {
                // Assigning the current value again raises no events and changes nothing. Changing
                // fires before the write, so its handlers still read the old value.
                if( idValue.NotEqualsTo( value ) )
                {
                    OnPropertyChanging( idPropertyChangingArgs );
                    idValue.Value = value;
                    OnPropertyChanged( idPropertyChangedArgs );
                }
            }
        }
        
        [ Localization.LocalizedDisplayName( typeof( NotificationCategory ), "Ultima.Metadata.Classes.Resources", "NotificationCategory_Name" ) ]
        [ Browsable( true ) ]
        [ Column( Name = "NAME", CanBeNull = false ) ]
        public String Name
        {
            get { return nameValue.Value; }
            set
            {
                if( nameValue.NotEqualsTo( value ) )
                {
                    OnPropertyChanging( namePropertyChangingArgs );
                    nameValue.Value = value;
                    OnPropertyChanged( namePropertyChangedArgs );
                }
            }
        }

		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public Boolean IsIDChanged
		{
			get { return idValue.IsChanged; }
		}
		
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ Browsable( false ) ]
		public Boolean IsNameChanged
		{
			get { return nameValue.IsChanged; }
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Starts both columns in fresh editable holders, so ID is 0 and Name is null until
		/// assigned.
		/// </summary>
		public NotificationCategory()
		{
			idValue = new EditableValue<Int64>();
			nameValue = new EditableValue<String>();
		}
		
		/// <summary>
		/// Chaining to the default constructor means a null source still yields a record with empty
		/// holders instead of null fields. With a source, each holder is rebuilt from the source's
		/// holder.
		/// </summary>
		public NotificationCategory( NotificationCategory other )
			: this()
		{
			if( other != null )
			{
				idValue = new EditableValue<Int64>( other.idValue );
				nameValue = new EditableValue<String>( other.nameValue );
			}
		}

		#endregion Constructors

		#region Deserialization

		/// <summary>
		/// Runs in place of the default constructor during binary deserialization. The event
		/// handlers and table stores stay null here, which the lazy getters and null checks below
		/// already allow.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected NotificationCategory( SerializationInfo info, StreamingContext context )
		{
			saved = info.GetBoolean( "S" );
			initialized = info.GetBoolean( "I" );

			// The extra context value, 0 for ID and 1 for Name, is passed to each holder so the
			// two can tell their entries apart. It must stay paired the same way as in
			// GetObjectData, or the values load into the wrong column.
			idValue = new EditableValue<Int64>( info, new StreamingContext( context.State, 0 ) );
			nameValue = new EditableValue<String>( info, new StreamingContext( context.State, 1 ) );
		}

		#endregion Deserialization

		#region Serialization

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Keys "S" and "I" must match the ones read back in the deserialization constructor.
			info.AddValue( "S", saved );
			info.AddValue( "I", initialized );
			
			idValue.GetObjectData( info, new StreamingContext( context.State, 0 ) );
			nameValue.GetObjectData( info, new StreamingContext( context.State, 1 ) );
		}

		#endregion Serialization

		#region ICloneable

		Object ICloneable.Clone()
		{
			// Goes through the copy constructor, so the clone gets its own holders and no event
			// subscribers, and Saved and Initialized start false.
			return new NotificationCategory( this );
		}

		#endregion ICloneable

		#region IRevertibleChangeTracking

		#region RejectChanges

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void RejectChanges()
		{
			// With nothing changed, no events fire. Otherwise both holders are reverted between
			// one Changing and one Changed notice whose null property name tells listeners that
			// every property may differ.
			if( IsChanged )
			{	
				OnPropertyChanging( allPropertiesChangingArgs );
				
				idValue.RejectChanges();
				nameValue.RejectChanges();
				
				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}

		#endregion RejectChanges

		#region AcceptChanges
		
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void AcceptChanges()
		{
			// Same shape as RejectChanges, except the holders commit their current values instead
			// of reverting them.
			if( IsChanged )
			{	
				OnPropertyChanging( allPropertiesChangingArgs );

				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				
				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}

		#endregion AcceptChanges

		#endregion IRevertibleChangeTracking

		#region IChangeTracking
		
		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public Boolean IsChanged
		{
			// True if either column reports a change; this gates both AcceptChanges and
			// RejectChanges.
			get { return ( idValue.IsChanged || nameValue.IsChanged ); }
		}
    
    	#endregion IChangeTracking
		
		#region IEditableObject
		
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void BeginEdit()
		{
			// Begin, cancel and end are forwarded to both holders in the same order and raise no
			// property events here.
			idValue.BeginEdit();
			nameValue.BeginEdit();
		}
		
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			nameValue.CancelEdit();
		}
		
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
		}
		
		#endregion IEditableObject
    
		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged
		{
			// Subscribing without a lock: read the current delegate, build the combined one, and
			// swap it in only if the field still holds what was read. If another thread swapped it
			// first, CompareExchange returns that newer delegate and the loop retries with it.
			add
			{
				PropertyChangedEventHandler handler = this.propertyChangedHandler, g;
				do
				{
					g = handler;
					PropertyChangedEventHandler h = (PropertyChangedEventHandler)Delegate.Combine(g, value);
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, h, g);
				}
				while(handler != g);
			}
			remove
			{
				// Same compare-and-swap loop as add, with Delegate.Remove building the new
				// delegate.
				PropertyChangedEventHandler handler = propertyChangedHandler, g;
				do
				{
					g = handler;
					PropertyChangedEventHandler h = (PropertyChangedEventHandler)Delegate.Remove(g, value);
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, h, g);
				}
				while(handler != g);
			}
		}
		
		void OnPropertyChanged( PropertyChangedEventArgs args )
		{
			// The field is copied to a local first, so a concurrent remove that sets it to null
			// between the check and the call cannot cause a NullReferenceException.
			PropertyChangedEventHandler handler = this.propertyChangedHandler;
			if( handler != null )
			{
				handler( this, args );
			}
		}

		#endregion INotifyPropertyChanged

		#region PropertyChangedEventArgs

		/// <summary>
		/// The argument objects are static and shared by all instances, so a change notice
		/// allocates nothing. The null name stands for all properties.
		/// </summary>
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs( "ID" );
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs( "Name" );
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs( null );

		#endregion PropertyChangedEventArgs

		#region INotifyPropertyChanging

		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler handler = this.propertyChangingHandler, g;
				do
				{
					g = handler;
					PropertyChangingEventHandler h = (PropertyChangingEventHandler)Delegate.Combine(g, value);
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, h, g);
				}
				while(handler != g);
			}
			remove
			{
				PropertyChangingEventHandler handler = propertyChangingHandler, g;
				do
				{
					g = handler;
					PropertyChangingEventHandler h = (PropertyChangingEventHandler)Delegate.Remove(g, value);
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, h, g);
				}
				while(handler != g);
			}
		}
		
		void OnPropertyChanging( PropertyChangingEventArgs args )
		{
			PropertyChangingEventHandler handler = this.propertyChangingHandler;
			if( handler != null )
			{
				handler( this, args );
			}
		}

		#endregion INotifyPropertyChanging

		#region PropertyChangingEventArgs

		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs( "ID" );
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs( "Name" );
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs( null );

		#endregion PropertyChangingEventArgs
		
		#region Edit level and intialization flags properties

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ Browsable( false ) ]
		public Boolean Saved
		{
			get { return saved; }
			set { saved = value; }
		}
		
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ Browsable( false ) ]
		Boolean IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}
		
		#endregion Edit level and intialization flags properties
		
		#region Special accesor properties
        
        /// <summary>
        /// Gives access by name, for example this["Name"]. Any name other than "ID" or "Name",
        /// including null, throws ArgumentOutOfRangeException.
        /// </summary>
        public Object this[ String propertyName ]
        {
			get { return GetPropertyValue( propertyName ); }
			set { SetPropertyValue( propertyName, value ); }
        }


        /// <summary>
        /// A null or unknown name matches no case and falls through to the exception.
        /// </summary>
        public Boolean IsPropertyChanged( string propertyName )
        {
            switch( propertyName )
            {
                case idPropertyName:
                    return IsIDChanged;
                case namePropertyName:
                    return IsNameChanged;
            }
            throw new ArgumentOutOfRangeException( "propertyName" );
        }

        private Object GetPropertyValue( String propertyName )
        {
            switch( propertyName )
            {
                case idPropertyName:
                    return idValue.Value;
                case namePropertyName:
                    return nameValue.Value;
            }
            throw new ArgumentOutOfRangeException( "propertyName" );
        }

        /// <summary>
        /// Writes straight to the holder, without the NotEqualsTo check or the change notices that
        /// the ID and Name setters perform. The cast throws when the value has the wrong type, and
        /// a null for "ID" fails when it is unboxed to Int64.
        /// </summary>
        private void SetPropertyValue( String propertyName, Object value )
        {
            switch( propertyName )
            {
                case idPropertyName:
                    idValue.Value = (System.Int64)value;
                    break;
                case namePropertyName:
                    nameValue.Value = (System.String)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "propertyName" );
            }
        }

		#endregion

		#region Instance metadata

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ Browsable( false ) ]
        public CD::IClassDescriptor ClassDescriptor
        {
            // Returns the static descriptor, so each read builds a new descriptor object.
            get { return StaticClassDescriptor; }
        }
		
		#endregion Instance metadata
		
		#region Static metadata
		
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ Export( "AllDescriptors" ) ]
		public static CD::IClassDescriptor StaticClassDescriptor
		{
			// Each call builds a new descriptor and looks up its captions again. MapObjectName
			// matches the Table attribute on the class, while TableName and SequenceName name
			// other objects. The property descriptors carry IDs 0 for ID and 58 for Name.
			get
			{
				CD::DictionaryDescriptor descriptor = new CD::DictionaryDescriptor();

				descriptor.ID = 153;
				descriptor.Name = "NotificationCategory";
				descriptor.Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory" );
				descriptor.Type = typeof( NotificationCategory );
				descriptor.ImplementedInterfaces = new List<String>() { "IDictionaryRecord" };
				descriptor.TableName = "KERNEL.NOTIFICATION_CATEGORIES";
				descriptor.MapObjectName = @"KERNEL.VNOTIFICATION_CATEGORIES";
				descriptor.SequenceName = "KERNEL.NOTIFICATION_CATEGORIES_SEQ";
				descriptor.Comments = @"Notification categories.";
				descriptor.Guid = new Guid( "6e5339f8-64ab-1054-347b-76c4b87bafe3" );
				descriptor.DisplayFormat = ValueDisplayFormat;
				descriptor.IsCached = true;
				descriptor.IsSmall = true;
				descriptor.IsKernel = true;
				descriptor.TransparentTranslation = true;
				descriptor.NotificationEnabled = false;
				descriptor.DefaultSearchProperty = @"Name";
				descriptor.ParentProperty = String.Empty;
                descriptor.FilterProperties = new List<String>() { "ID", "Name" };
                descriptor.IconName = null;
                descriptor.LargeIconName = null;
                descriptor.Icon = null;
                descriptor.LargeIcon = null;

                descriptor.Properties = new List<CD::DictionaryPropertyDescriptor>()
				{
					new CD::DictionaryPropertyDescriptor()
					{
						ID = 0,
						Name = idPropertyName,
						Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_ID" ),
						Type = CD::PropertyTypes.Int64,
						ColumnName = "ID",
						DefaultValue = string.Empty,
						Comments = @"Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new CD::DictionaryPropertyDescriptor()
					{
						ID = 58,
						Name = namePropertyName,
						Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_Name" ),
						Type = CD::PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = string.Empty,
						Comments = @"Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = true,
					},
				};

				descriptor.LookupProperties = new List<CD::LookupPropertyDescriptor>() 
				{
					new CD::LookupPropertyDescriptor()
					{
						ID = 0,
						Name = idPropertyName,
						Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_Lookup__ID" ),
						Comments = null,
					},
					new CD::LookupPropertyDescriptor()
					{
						ID = 0,
						Name = namePropertyName,
						Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_Lookup__Name" ),
						Comments = null,
					},
				};

				return descriptor;
			}
		}

		/// <summary>
		/// Resolves 58 to the Name property descriptor and 153 to a class descriptor. Any other ID
		/// returns null, including 0, the ID given to the ID property and both lookup properties.
		/// </summary>
		[ Export( "DescriptorLocator" ) ]
		private static CD::IBaseDescriptor GetDescriptorByID( Int64 id )
		{
			switch( id )
			{
				case 58: // NotificationCategory.Name
				{
					return new CD::DictionaryPropertyDescriptor()
					{
						ID = 58,
						Name = namePropertyName,
						Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_Name" ),
						Type = CD::PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = string.Empty,
						Comments = @"Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = true,
					};
				}
				
				case 153: // NotificationCategory
				{
					// Builds the same class descriptor as StaticClassDescriptor, so a change to
					// either must be made in both places to keep them alike.
					CD::DictionaryDescriptor descriptor = new CD::DictionaryDescriptor();

					descriptor.ID = 153;
					descriptor.Name = "NotificationCategory";
					descriptor.Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory" );
					descriptor.Type = typeof( NotificationCategory );
                    descriptor.ImplementedInterfaces = new List<String>() { "IDictionaryRecord" };
					descriptor.TableName = "KERNEL.NOTIFICATION_CATEGORIES";
					descriptor.MapObjectName = "KERNEL.VNOTIFICATION_CATEGORIES";
					descriptor.SequenceName = "KERNEL.NOTIFICATION_CATEGORIES_SEQ";
					descriptor.Comments = "Notification categories.";
					descriptor.Guid = new Guid( "6e5339f8-64ab-1054-347b-76c4b87bafe3" );
					descriptor.DisplayFormat = ValueDisplayFormat;
					descriptor.IsCached = true;
					descriptor.IsSmall = true;
					descriptor.IsKernel = true;
					descriptor.TransparentTranslation = true;
					descriptor.NotificationEnabled = false;
					descriptor.DefaultSearchProperty = "Name";
					descriptor.ParentProperty = string.Empty;
                    descriptor.FilterProperties = new List<String>() { "ID", "Name" };
                    descriptor.IconName = null;
                    descriptor.LargeIconName = null;
                    descriptor.Icon = null;
                    descriptor.LargeIcon = null;

                    descriptor.Properties = new List<CD::DictionaryPropertyDescriptor>()
					{
						new CD::DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = idPropertyName,
							Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_ID" ),
							Type = CD::PropertyTypes.Int64,
							ColumnName = "ID",
							DefaultValue = string.Empty,
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new CD::DictionaryPropertyDescriptor()
						{
							ID = 58,
							Name = namePropertyName,
							Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_Name" ),
							Type = CD::PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = string.Empty,
							Comments = @"Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = true,
						},
					};

					descriptor.LookupProperties = new List<CD::LookupPropertyDescriptor>() 
					{
						new CD::LookupPropertyDescriptor()
						{
							ID = 0,
							Name = idPropertyName,
							Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_Lookup__ID" ),
							Comments = null,
						},
						new CD::LookupPropertyDescriptor()
						{
							ID = 0,
							Name = namePropertyName,
							Caption = Localization::ResourceHelper.GetString( typeof( NotificationCategory ).Assembly, "Ultima.Metadata.Classes.Resources", "NotificationCategory_Lookup__Name" ),
							Comments = null,
						},
					};

					return descriptor;
				}
			}

			return null;
		}
		
		#endregion Static metadata
		
		#region Methods - IEquatable

		public override bool Equals( Object other )
		{
			// Any object that is not a NotificationCategory becomes null and so compares unequal.
			return Equals( other as NotificationCategory );
		}

		public Boolean Equals( NotificationCategory other )
		{
			if( other == null )
			{
				return( false );
			}
			// Equality is decided by each holder's own Equals, first for ID and then for Name, and
			// any difference returns false.
			if( !other.idValue.Equals( this.idValue ) )
			{
				return( false );
			}
			if( !other.nameValue.Equals( this.nameValue ) )
			{
				return( false );
			}
			return(true);
		}
		
		public override Int32 GetHashCode()
		{
			// XORs a fixed constant with both holders' hash codes, so records equal under Equals
			// produce the same hash.
			return
			(
				19088743 ^

				idValue.GetHashCode() ^
				nameValue.GetHashCode()
			);
		}

		#endregion
		
		#region Methods - ToString
		
		public override String ToString()
		{
			try
			{
				// Fills the ValueDisplayFormat template from this record, so the template's
				// placeholders must name existing properties.
				return ValueDisplayFormat.FormatWith( this );
			}
			// Return a FormatException's message as the string representation.
			catch (FormatException exception)
			{
				// The FormatException is written to trace listeners and returned as text, so
				// ToString does not throw for a bad template.
				Trace.WriteLine(exception.ToString());
				return "NotificationCategory.DisplayFormat references a property that doesn't exist. " + exception.Message;
			}
		}

		#endregion	
		
		#region IDictionaryRecord
		
		IKeyValueStore<String, ILinkTable> IDictionaryRecord.LinkTables
		{
			// The store is created on first access from the getter and setter delegates below and
			// reused afterwards.
			get { return this.linkTableStore ?? ( this.linkTableStore = new KeyValueStore<String,ILinkTable>( GetLinkTable, SetLinkTable ) ); }
		}
		void SetLinkTable( String linkTableName, ILinkTable linkTableRecords )
		{
			// Assignment always throws, because the record accepts no link tables.
			throw new ArgumentOutOfRangeException( "linkTableName" );
		}
		
		ILinkTable GetLinkTable( String linkTableName )
		{
			// The switch has only a default branch, so every name, including null, throws.
			switch( linkTableName )
			{
				default:
				{
					throw new ArgumentOutOfRangeException( "linkTableName" );
				}
			}
		}
		
		IKeyValueStore<String, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			// Built lazily, like the link table store, from the getter and setter delegates below.
			get { return this.dictionaryTableStore ?? ( this.dictionaryTableStore = new KeyValueStore<String,IDictionaryTable>( GetDictionaryTable, SetDictionaryTable ) ); }
		}
		void SetDictionaryTable( String dictionaryTableName, IDictionaryTable dictionaryTableRecords )
		{
			throw new ArgumentOutOfRangeException( "dictionaryTableName" );
		}
		
		IDictionaryTable GetDictionaryTable( String dictionaryTableName )
		{
			// With no named cases here, every lookup throws ArgumentOutOfRangeException.
			switch( dictionaryTableName )
			{
				default:
				{
					throw new ArgumentOutOfRangeException( "dictionaryTableName" );
				}
			}
		}
		
		#endregion IDictionaryRecord
	}
}
