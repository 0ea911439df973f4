using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Drawing;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;


namespace Ultima.Metadata
{
	/// <summary>
	/// Attachments.
	/// </summary>
	[Serializable]
	[Table( Name = @"KERNEL.ATTACHMENTS" )]
	[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment" )]
	public class Attachment:
		IDictionaryRecord,
		IBusinessObject,
		IEntity,
		ISerializable,
		ICloneable,
		IRevertibleChangeTracking,
		IChangeTracking,
		IEditableObject,
		INotifyPropertyChanging,
		INotifyPropertyChanged,
		IEquatable<Attachment>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="Attachment"/>.
		/// </summary>
		public Attachment()
		{
			idValue = default( EditableValue<long> );
			objectIDValue = default( EditableValue<long> );
			valueIDValue = default( EditableValue<long> );
			// TypeID starts at -1 rather than 0. This matches the DefaultValue "-1" for TypeID in
			// both descriptor blocks, so change all three together.
			typeIDValue = new EditableValue<long>( -1 );
			fileNameValue = default( EditableValue<string> );
			fileDataValue = default( EditableValue<byte[]> );
			fileSizeValue = default( EditableValue<decimal?> );
			commentsValue = default( EditableValue<string> );
		}

		/// <summary>
		/// 	Initializes a new instance of <see cref="Attachment"/> copying the values from the specified one.
		/// </summary>
		/// <param name="other">
		/// The other <see cref="Attachment"/> to copy values from.
		/// </param>
		public Attachment( Attachment other ):
			this()
		{
			// A null other is not an error. It yields a plain new instance with TypeID at -1.
			if ( other != null )
			{
				// Copies only the eight editable values. Saved, Initialized, Type and event
				// subscribers keep their defaults, so the copy reports Saved as false and has a
				// null Type.
				idValue = new EditableValue<long>( other.idValue );
				objectIDValue = new EditableValue<long>( other.objectIDValue );
				valueIDValue = new EditableValue<long>( other.valueIDValue );
				typeIDValue = new EditableValue<long>( other.typeIDValue );
				fileNameValue = new EditableValue<string>( other.fileNameValue );
				fileDataValue = new EditableValue<byte[]>( other.fileDataValue );
				fileSizeValue = new EditableValue<decimal?>( other.fileSizeValue );
				commentsValue = new EditableValue<string>( other.commentsValue );
			}
		}


		#endregion

		#region Serialization

		/// <summary>Constructor for deserialization.</summary>
		/// <param name="info">Serialized data.</param>
		/// <param name="context">Stream context.</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected Attachment( SerializationInfo info, StreamingContext context )
		{
			// The keys "S", "I" and "Type" must match those written in GetObjectData. This
			// constructor does not chain to the parameterless one, so every field, TypeID
			// included, comes from the stream and not from the -1 default.
			saved = info.GetBoolean( "S" );
			initialized = info.GetBoolean( "I" );
			// The integer passed as the context's additional value is the field's slot, 0 to 7.
			// GetObjectData must use the same slot for the same field. If either list is
			// renumbered or reordered, existing streams load into the wrong fields.
			idValue = new EditableValue<long>( info, new StreamingContext( context.State, 0 ) );
			objectIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 1 ) );
			valueIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 2 ) );
			typeIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 3 ) );
			fileNameValue = new EditableValue<string>( info, new StreamingContext( context.State, 4 ) );
			fileDataValue = new EditableValue<byte[]>( info, new StreamingContext( context.State, 5 ) );
			fileSizeValue = new EditableValue<decimal?>( info, new StreamingContext( context.State, 6 ) );
			commentsValue = new EditableValue<string>( info, new StreamingContext( context.State, 7 ) );
			// Restored through the auto-property, so no change events fire and IsChanged is
			// unaffected.
			Type = (AttachmentType)info.GetValue( "Type", typeof( AttachmentType ) );
		}

		/// <summary>Populate a serialization information object with the data needed to serialize this object.</summary>
		/// <param name="info">Destination for storing serializable data.</param>
		/// <param name="context">Stream context.</param>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// This must mirror the deserialization constructor key for key and slot for slot. The
			// events are marked NonSerialized and the link and dictionary stores are not written.
			// A deserialized instance therefore starts with no subscribers and builds the stores
			// again on first access.
			info.AddValue( "S", saved );
			info.AddValue( "I", initialized );
			idValue.GetObjectData( info, new StreamingContext( context.State, 0 ) );
			objectIDValue.GetObjectData( info, new StreamingContext( context.State, 1 ) );
			valueIDValue.GetObjectData( info, new StreamingContext( context.State, 2 ) );
			typeIDValue.GetObjectData( info, new StreamingContext( context.State, 3 ) );
			fileNameValue.GetObjectData( info, new StreamingContext( context.State, 4 ) );
			fileDataValue.GetObjectData( info, new StreamingContext( context.State, 5 ) );
			fileSizeValue.GetObjectData( info, new StreamingContext( context.State, 6 ) );
			commentsValue.GetObjectData( info, new StreamingContext( context.State, 7 ) );
			info.AddValue( "Type", Type );
		}

		#endregion

		#region ICloneable members

		/// <summary>
		/// Performs deep copy (clone) of this object.
		/// </summary>
		/// <returns>
		/// Cloned object.
		/// </returns>
		object ICloneable.Clone()
		{
			// Goes through the copy constructor, so the clone carries none of Saved, Initialized,
			// Type or event handlers.
			return new Attachment( this );
		}

		#endregion

		#region IRevertibleChangeTracking members

		/// <summary>
		/// Rejects changes. Object's <see cref="IsChanged"/> flag is also cleared.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void RejectChanges()
		{
			if ( IsChanged )
			{
				// Raises a single pair of events with a null property name, meaning all
				// properties, instead of eight pairs. Because of the IsChanged guard, nothing
				// fires when no field has changed.
				OnPropertyChanging( allPropertiesChangingArgs );
				idValue.RejectChanges();
				objectIDValue.RejectChanges();
				valueIDValue.RejectChanges();
				typeIDValue.RejectChanges();
				fileNameValue.RejectChanges();
				fileDataValue.RejectChanges();
				fileSizeValue.RejectChanges();
				commentsValue.RejectChanges();
				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}

		/// <summary>
		/// Accepts changes. Object's <see cref="IsChanged"/> flag is cleared.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void AcceptChanges()
		{
			// Same guard and event pair as RejectChanges. It clears IsChanged but leaves Saved as
			// it was.
			if ( IsChanged )
			{
				OnPropertyChanging( allPropertiesChangingArgs );
				idValue.AcceptChanges();
				objectIDValue.AcceptChanges();
				valueIDValue.AcceptChanges();
				typeIDValue.AcceptChanges();
				fileNameValue.AcceptChanges();
				fileDataValue.AcceptChanges();
				fileSizeValue.AcceptChanges();
				commentsValue.AcceptChanges();
				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance has changed.
		/// </summary>
		/// <value>
		/// <c>true</c> if some properties of this instance are modified, unsaved; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsChanged
		{
			// IsChanged covers only the eight editable fields. Assigning Type, Saved or
			// Initialized never sets it.
			get { return idValue.IsChanged || objectIDValue.IsChanged || valueIDValue.IsChanged || typeIDValue.IsChanged || fileNameValue.IsChanged || fileDataValue.IsChanged || fileSizeValue.IsChanged || commentsValue.IsChanged; }
		}

		#endregion

		#region IEditableObject members

		/// <summary>
		/// Begins an edit on an object.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void BeginEdit()
		{
			// The edit methods only forward to each field. No PropertyChanging or PropertyChanged
			// events are raised here, not even when CancelEdit restores earlier values.
			idValue.BeginEdit();
			objectIDValue.BeginEdit();
			valueIDValue.BeginEdit();
			typeIDValue.BeginEdit();
			fileNameValue.BeginEdit();
			fileDataValue.BeginEdit();
			fileSizeValue.BeginEdit();
			commentsValue.BeginEdit();
		}

		/// <summary>
		/// Discards changes since the last <see cref="M:System.ComponentModel.IEditableObject.BeginEdit" /> call.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			objectIDValue.CancelEdit();
			valueIDValue.CancelEdit();
			typeIDValue.CancelEdit();
			fileNameValue.CancelEdit();
			fileDataValue.CancelEdit();
			fileSizeValue.CancelEdit();
			commentsValue.CancelEdit();
		}

		/// <summary>
		/// Pushes changes since the last <see cref="M:System.ComponentModel.IEditableObject.BeginEdit" /> or <see cref="M:System.ComponentModel.IBindingList.AddNew" /> call into the underlying object.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void EndEdit()
		{
			idValue.EndEdit();
			objectIDValue.EndEdit();
			valueIDValue.EndEdit();
			typeIDValue.EndEdit();
			fileNameValue.EndEdit();
			fileDataValue.EndEdit();
			fileSizeValue.EndEdit();
			commentsValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged members

		/// <summary>
		/// Occurs after changes to an object's property have been made.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises <see cref="PropertyChanged"/> event.
		/// </summary>
		private void OnPropertyChanged( PropertyChangedEventArgs args )
		{
			if ( PropertyChanged != null )
			{
				PropertyChanged( this, args );
			}
		}

		#endregion

		#region INotifyPropertyChanging members

		/// <summary>
		/// Occurs before changes to an object's properties are made.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raises <see cref="PropertyChanging"/> event.
		/// </summary>
		private void OnPropertyChanging( PropertyChangingEventArgs args )
		{
			if ( PropertyChanging != null )
			{
				PropertyChanging( this, args );
			}
		}

		#endregion

		/// <summary>
		/// The event args carry only a property name, so one shared static instance per property
		/// serves every object. Using consts declared further down is fine because consts are
		/// compile-time values, not initializers that run in order.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs( idPropertyName );
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs( idPropertyName );

		private static PropertyChangingEventArgs objectIDPropertyChangingArgs = new PropertyChangingEventArgs( objectIDPropertyName );
		private static PropertyChangedEventArgs objectIDPropertyChangedArgs = new PropertyChangedEventArgs( objectIDPropertyName );

		private static PropertyChangingEventArgs valueIDPropertyChangingArgs = new PropertyChangingEventArgs( valueIDPropertyName );
		private static PropertyChangedEventArgs valueIDPropertyChangedArgs = new PropertyChangedEventArgs( valueIDPropertyName );

		private static PropertyChangingEventArgs typeIDPropertyChangingArgs = new PropertyChangingEventArgs( typeIDPropertyName );
		private static PropertyChangedEventArgs typeIDPropertyChangedArgs = new PropertyChangedEventArgs( typeIDPropertyName );

		private static PropertyChangingEventArgs fileNamePropertyChangingArgs = new PropertyChangingEventArgs( fileNamePropertyName );
		private static PropertyChangedEventArgs fileNamePropertyChangedArgs = new PropertyChangedEventArgs( fileNamePropertyName );

		private static PropertyChangingEventArgs fileDataPropertyChangingArgs = new PropertyChangingEventArgs( fileDataPropertyName );
		private static PropertyChangedEventArgs fileDataPropertyChangedArgs = new PropertyChangedEventArgs( fileDataPropertyName );

		private static PropertyChangingEventArgs fileSizePropertyChangingArgs = new PropertyChangingEventArgs( fileSizePropertyName );
		private static PropertyChangedEventArgs fileSizePropertyChangedArgs = new PropertyChangedEventArgs( fileSizePropertyName );

		private static PropertyChangingEventArgs commentsPropertyChangingArgs = new PropertyChangingEventArgs( commentsPropertyName );
		private static PropertyChangedEventArgs commentsPropertyChangedArgs = new PropertyChangedEventArgs( commentsPropertyName );

		/// <summary>
		/// A null property name tells listeners that any property may have changed. AcceptChanges
		/// and RejectChanges use these.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs( null );
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs( null );

		/// <summary>
		/// These strings serve both as the names in change events and as the keys for the indexer
		/// and IsPropertyChanged. They must equal the public property names and the Name values in
		/// the descriptors, or bindings and name lookups miss.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string objectIDPropertyName = "ObjectID";
		private const string valueIDPropertyName = "ValueID";
		private const string typeIDPropertyName = "TypeID";
		private const string fileNamePropertyName = "FileName";
		private const string fileDataPropertyName = "FileData";
		private const string fileSizePropertyName = "FileSize";
		private const string commentsPropertyName = "Comments";

		/// <summary>
		/// Format used to display values of this type.
		/// </summary>
		public const string ValueDisplayFormat = @"{FileName}";

		private EditableValue<long> idValue;
		private EditableValue<long> objectIDValue;
		private EditableValue<long> valueIDValue;
		private EditableValue<long> typeIDValue;
		private EditableValue<string> fileNameValue;
		private EditableValue<byte[]> fileDataValue;
		private EditableValue<System.Nullable<decimal>> fileSizeValue;
		private EditableValue<string> commentsValue;

		/// <summary>
		/// Indicates if current instance has been saved since the last modification.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if instance has been saved before; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool Saved
		{
			// Only this setter and deserialization change the flag. AcceptChanges, RejectChanges
			// and the copy constructor leave it alone.
			get { return saved; }
			set { saved = value; }
		}

		/// <summary>
		/// Explicit implementation, so Initialized is reachable only through an IEntity reference.
		/// It is still serialized under "I".
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		bool IEntity.Initialized
		{
			get { return this.initialized; }
			set { this.initialized = value; }
		}

		private bool saved;

		private bool initialized;
		private KeyValueStore<string, ILinkTable> linkTableStore;
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		#region Properties

		/// <summary>
		/// Gets or sets the value of "ID" property for this instance.
		/// </summary>
		/// <value>
		/// Attachment ID.
		/// </value>
		[Column( Name = @"ID", IsPrimaryKey = true, CanBeNull = false )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_ID" )]
		public long ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				// Assigning the value already held raises no events and leaves the field
				// untouched. Every setter below does the same.
				if ( idValue.NotEqualsTo( value ) )
				{
					// PropertyChanging is raised before the write and PropertyChanged after it, so
					// a PropertyChanging handler still sees the old value. Change trackers such as
					// the LINQ to SQL DataContext use PropertyChanging to record the entity as
					// modified before the value moves. Every setter below follows the same order.
					OnPropertyChanging( idPropertyChangingArgs );
					idValue.Value = value;
					OnPropertyChanged( idPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="ID"/> property has unsaved changes.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if <see cref="ID"/> property has unsaved changes; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsIDChanged
		{
			get
			{
				return idValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the value of "ObjectID" property for this instance.
		/// </summary>
		/// <value>
		/// Object associated with this attachment.
		/// </value>
		[Column( Name = @"OBJECT_ID", CanBeNull = false )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_ObjectID" )]
		public long ObjectID
		{
			get
			{
				return objectIDValue.Value;
			}
			set
			{
				if ( objectIDValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( objectIDPropertyChangingArgs );
					objectIDValue.Value = value;
					OnPropertyChanged( objectIDPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="ObjectID"/> property has unsaved changes.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if <see cref="ObjectID"/> property has unsaved changes; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsObjectIDChanged
		{
			get
			{
				return objectIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the value of "ValueID" property for this instance.
		/// </summary>
		/// <value>
		/// Object identity associated with this attachment.
		/// </value>
		[Column( Name = @"VALUE_ID", CanBeNull = false )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_ValueID" )]
		public long ValueID
		{
			get
			{
				return valueIDValue.Value;
			}
			set
			{
				if ( valueIDValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( valueIDPropertyChangingArgs );
					valueIDValue.Value = value;
					OnPropertyChanged( valueIDPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="ValueID"/> property has unsaved changes.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if <see cref="ValueID"/> property has unsaved changes; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsValueIDChanged
		{
			get
			{
				return valueIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the value of "TypeID" property for this instance.
		/// </summary>
		/// <value>
		/// Attachment type ID.
		/// </value>
		[Column( Name = @"TYPE_ID", CanBeNull = false )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_TypeID" )]
		public long TypeID
		{
			get
			{
				return typeIDValue.Value;
			}
			set
			{
				if ( typeIDValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( typeIDPropertyChangingArgs );
					typeIDValue.Value = value;
					OnPropertyChanged( typeIDPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="TypeID"/> property has unsaved changes.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if <see cref="TypeID"/> property has unsaved changes; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsTypeIDChanged
		{
			get
			{
				return typeIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the value of "FileName" property for this instance.
		/// </summary>
		/// <value>
		/// Attachment file name.
		/// </value>
		[Column( Name = @"FILE_NAME" )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_FileName" )]
		public string FileName
		{
			get
			{
				return fileNameValue.Value;
			}
			set
			{
				if ( fileNameValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( fileNamePropertyChangingArgs );
					fileNameValue.Value = value;
					OnPropertyChanged( fileNamePropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="FileName"/> property has unsaved changes.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if <see cref="FileName"/> property has unsaved changes; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsFileNameChanged
		{
			get
			{
				return fileNameValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the value of "FileData" property for this instance.
		/// </summary>
		/// <value>
		/// Attachment file.
		/// </value>
		[Column( Name = @"FILE_DATA" )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_FileData" )]
		public byte[] FileData
		{
			get
			{
				return fileDataValue.Value;
			}
			set
			{
				if ( fileDataValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( fileDataPropertyChangingArgs );
					fileDataValue.Value = value;
					OnPropertyChanged( fileDataPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="FileData"/> property has unsaved changes.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if <see cref="FileData"/> property has unsaved changes; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsFileDataChanged
		{
			get
			{
				return fileDataValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the value of "FileSize" property for this instance.
		/// </summary>
		/// <value>
		/// File size, kB.
		/// </value>
		[Column( Name = @"FILE_SIZE" )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_FileSize" )]
		public decimal? FileSize
		{
			get
			{
				return fileSizeValue.Value;
			}
			set
			{
				// Stored as given, in kilobytes. Nothing in this class recomputes it from
				// FileData, so setting FileData leaves FileSize unchanged.
				if ( fileSizeValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( fileSizePropertyChangingArgs );
					fileSizeValue.Value = value;
					OnPropertyChanged( fileSizePropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Indicates if <see cref="FileSize"/> property has unsaved changes.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if <see cref="FileSize"/> property has unsaved changes; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsFileSizeChanged
		{
			get
			{
				return fileSizeValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the value of "Comments" property for this instance.
		/// </summary>
		/// <value>
		/// Comments.
		/// </value>
		[Column( Name = @"COMMENTS" )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_Comments" )]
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
		/// Indicates if <see cref="Comments"/> property has unsaved changes.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if <see cref="Comments"/> property has unsaved changes; otherwise, <c>false</c>.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsCommentsChanged
		{
			get
			{
				return commentsValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets associated <see cref="AttachmentType"/> object.
		/// </summary>
		/// <value>
		/// Attachment type.
		/// </value>
		[Association( IsForeignKey = true, ThisKey = @"TypeID", OtherKey = @"ID" )]
		[LocalizedDisplayName( typeof( Attachment ), "Ultima.Metadata.Classes.Resources", "Attachment_Type" )]
		public AttachmentType Type { get; set; }

		#endregion
		#region IChangeTracking members

		/// <summary>
		/// Gets the value of the specified property (indexer).
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>
		/// Property value.
		/// </returns>
		public object this[string propertyName]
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

		/// <summary>
		/// Indicates if the specified property has unsaved changes. <see cref="ArgumentOutOfRangeException"/> is thrown if property name is invalid.
		/// </summary>
		/// <param name="propertyName">Name of the property. Valid values are exactly the same as used with indexer.</param>
		/// <returns>
		/// 	<c>True</c> if specified property has unsaved changes; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="propertyName" /> is invalid.</exception>
		public bool IsPropertyChanged( string propertyName )
		{
			// Names must match the constants exactly, case included. "FileName" works, but
			// "fileName" or "Type" throws ArgumentOutOfRangeException, the same as in the indexer.
			switch ( propertyName )
			{
				case idPropertyName:
					return IsIDChanged;
				case objectIDPropertyName:
					return IsObjectIDChanged;
				case valueIDPropertyName:
					return IsValueIDChanged;
				case typeIDPropertyName:
					return IsTypeIDChanged;
				case fileNamePropertyName:
					return IsFileNameChanged;
				case fileDataPropertyName:
					return IsFileDataChanged;
				case fileSizePropertyName:
					return IsFileSizeChanged;
				case commentsPropertyName:
					return IsCommentsChanged;
				default:
					throw new ArgumentOutOfRangeException( nameof( propertyName ) );
			}
		}

		/// <summary>
		/// Returns boxed values, so a long property comes back as a boxed long. FileSize with no
		/// value returns null.
		/// </summary>
		private object GetPropertyValue( string propertyName )
		{
			switch ( propertyName )
			{
				case idPropertyName:
					return idValue.Value;
				case objectIDPropertyName:
					return objectIDValue.Value;
				case valueIDPropertyName:
					return valueIDValue.Value;
				case typeIDPropertyName:
					return typeIDValue.Value;
				case fileNamePropertyName:
					return fileNameValue.Value;
				case fileDataPropertyName:
					return fileDataValue.Value;
				case fileSizePropertyName:
					return fileSizeValue.Value;
				case commentsPropertyName:
					return commentsValue.Value;
				default:
					throw new ArgumentOutOfRangeException( nameof( propertyName ) );
			}
		}

		/// <summary>
		/// Writes the field directly. Unlike the public setters, it skips the NotEqualsTo check and
		/// raises neither PropertyChanging nor PropertyChanged. The casts unbox exactly, so a boxed
		/// int for ID throws InvalidCastException (pass 5L, not 5). Null for ID, ObjectID, ValueID
		/// or TypeID throws NullReferenceException. Null is accepted only for FileName, FileData,
		/// FileSize and Comments.
		/// </summary>
		private void SetPropertyValue( string propertyName, object value )
		{
			switch ( propertyName )
			{
				case idPropertyName:
					idValue.Value = (long)value;
					break;
				case objectIDPropertyName:
					objectIDValue.Value = (long)value;
					break;
				case valueIDPropertyName:
					valueIDValue.Value = (long)value;
					break;
				case typeIDPropertyName:
					typeIDValue.Value = (long)value;
					break;
				case fileNamePropertyName:
					fileNameValue.Value = (string)value;
					break;
				case fileDataPropertyName:
					fileDataValue.Value = (byte[])value;
					break;
				case fileSizePropertyName:
					fileSizeValue.Value = (decimal?)value;
					break;
				case commentsPropertyName:
					commentsValue.Value = (string)value;
					break;
				default:
					throw new ArgumentOutOfRangeException( nameof( propertyName ) );
			}
		}

		#endregion
		#region IEquatable members

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		/// <param name="other">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.
		/// </param>
		public override bool Equals( object other )
		{
			// The as cast turns any non-Attachment argument into null, which the typed overload
			// answers with false.
			return Equals( other as Attachment );
		}

		/// <summary>
		/// Equality comparison between two <see cref="Attachment"/> objects.
		/// </summary>
		/// <param name="other"><see cref="Attachment"/> object to compare with curent instance.</param>
		/// <returns>
		/// <c>true</c> if current instance is equal to the <paramref name="other"/> objects; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals( Attachment other )
		{
			// Compares the eight editable fields pairwise through EditableValue.Equals. Type,
			// Saved and Initialized take no part. A null argument, or from the override above any
			// object that is not an Attachment, gives false.
			if ( other == null )
				return false;
			if ( !other.idValue.Equals( idValue ) )
				return false;
			if ( !other.objectIDValue.Equals( objectIDValue ) )
				return false;
			if ( !other.valueIDValue.Equals( valueIDValue ) )
				return false;
			if ( !other.typeIDValue.Equals( typeIDValue ) )
				return false;
			if ( !other.fileNameValue.Equals( fileNameValue ) )
				return false;
			if ( !other.fileDataValue.Equals( fileDataValue ) )
				return false;
			if ( !other.fileSizeValue.Equals( fileSizeValue ) )
				return false;
			if ( !other.commentsValue.Equals( commentsValue ) )
				return false;
			return true;
		}

		/// <summary>
		/// Computes hash code for the current instance.
		/// </summary>
		/// <returns>
		/// Hash code for current instance, integer number.
		/// </returns>
		public override int GetHashCode()
		{
			// Combines the same eight fields that Equals compares, so the two agree as long as
			// EditableValue's Equals and GetHashCode agree. XOR ignores field order. The hash
			// follows the property values, so an instance must not be edited while it is a
			// dictionary key or set member.
			return 19088743 ^
				idValue.GetHashCode() ^
				objectIDValue.GetHashCode() ^
				valueIDValue.GetHashCode() ^
				typeIDValue.GetHashCode() ^
				fileNameValue.GetHashCode() ^
				fileDataValue.GetHashCode() ^
				fileSizeValue.GetHashCode() ^
				commentsValue.GetHashCode()
			;
		}

		#endregion
		#region IDictionaryRecord members

		#region Class descriptor

		/// <summary>
		/// Gets value of <see cref="Ultima.ClassDescriptors.IClassDescriptor"/> that describes this classs.
		/// </summary>
		/// <value>
		/// Non-<see cref="P:EditableObjects.Entity.IsNew"/> object.
		/// </value>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Hands back a freshly built descriptor on every read, so two reads are never the
				// same instance.
				return Attachment.StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Gets a <see cref="Ultima.ClassDescriptors.IClassDescriptor"/> that describes this class.
		/// </summary>
		/// <value>
		/// Non-<see cref="P:EditableObjects.Entity.IsNew"/> object.
		/// </value>
		//Class Descriptor
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Export( "AllDescriptors" )]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Every read builds a new descriptor object, exported to MEF under the contract
			// "AllDescriptors". The same content is repeated literally in GetDescriptorByID, so ID
			// 104, the Guid, table, sequence, filters and every entry must be kept identical in
			// both. TableName and MapObjectName equal the Table attribute, and each ColumnName
			// equals its Column attribute.
			get { return new Ultima.ClassDescriptors.DictionaryDescriptor
			{
			ID = 104,
			Name = "Attachment",
			Caption = ResourceHelper.GetString( typeof( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment" ),
			Type = typeof ( Attachment ),
			ImplementedInterfaces = new List<string>{ @"IDictionaryRecord" },
			TableName = "KERNEL.ATTACHMENTS",
			MapObjectName = "KERNEL.ATTACHMENTS",
			SequenceName = "KERNEL.ATTACHMENTS_SEQ",
			Comments = "Attachments.",
			Guid = new Guid( "7621cbe9-0897-988a-b193-7d111d936281" ),
			DisplayFormat = ValueDisplayFormat,
			IsCached = false,
			IsSmall = false,
			IsKernel = true,
			TransparentTranslation = false,
			NotificationEnabled = false,
			DefaultSearchProperty = "FileName",
			ParentProperty = "",
            // Filterable properties.
            FilterProperties = new List<string>
                    {
                    "ID",
                    "ObjectID",
                    "ValueID",
                    "TypeID",
                    "FileName",
                    "FileSize",
                    "Comments",
                    }, 
            // Default icon.
            IconName = null,
            LargeIconName = null,
            Icon = null,
            LargeIcon = null,
            // Property descriptors.
            Properties = new List<DictionaryPropertyDescriptor>
            {
                new DictionaryPropertyDescriptor
                {
					// IsRequired is true exactly for the four columns mapped with CanBeNull =
					// false. FilterProperties above lists every column except FILE_DATA.
					ID = 0,
					Name = "ID",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_ID" ),
					Type = PropertyTypes.Numeric,
					ColumnName = "ID",
					DefaultValue = "",
					Comments = "Attachment ID.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
                },                new DictionaryPropertyDescriptor
                {
					ID = 0,
					Name = "ObjectID",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_ObjectID" ),
					Type = PropertyTypes.Numeric,
					ColumnName = "OBJECT_ID",
					DefaultValue = "",
					Comments = "Object associated with this attachment.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
                },                new DictionaryPropertyDescriptor
                {
					ID = 0,
					Name = "ValueID",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_ValueID" ),
					Type = PropertyTypes.Numeric,
					ColumnName = "VALUE_ID",
					DefaultValue = "",
					Comments = "Object identity associated with this attachment.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
                },                new DictionaryPropertyDescriptor
                {
					ID = 0,
					Name = "TypeID",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_TypeID" ),
					Type = PropertyTypes.Numeric,
					ColumnName = "TYPE_ID",
					DefaultValue = "-1",
					Comments = "Attachment type ID.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
                },                new DictionaryPropertyDescriptor
                {
					ID = 0,
					Name = "FileName",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_FileName" ),
					Type = PropertyTypes.Text,
					ColumnName = "FILE_NAME",
					DefaultValue = "",
					Comments = "Attachment file name.",
					StringSize = 0,
					IsRequired = false,
					IsTranslatable = false
                },                new DictionaryPropertyDescriptor
                {
					ID = 0,
					Name = "FileData",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_FileData" ),
					Type = PropertyTypes.Blob,
					ColumnName = "FILE_DATA",
					DefaultValue = "",
					Comments = "Attachment file.",
					StringSize = 0,
					IsRequired = false,
					IsTranslatable = false
                },                new DictionaryPropertyDescriptor
                {
					ID = 0,
					Name = "FileSize",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_FileSize" ),
					Type = PropertyTypes.Float,
					ColumnName = "FILE_SIZE",
					DefaultValue = "",
					Comments = "File size, kB.",
					StringSize = 0,
					IsRequired = false,
					IsTranslatable = false
                },                new DictionaryPropertyDescriptor
                {
					ID = 0,
					Name = "Comments",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Comments" ),
					Type = PropertyTypes.Text,
					ColumnName = "COMMENTS",
					DefaultValue = "",
					Comments = "Comments.",
					StringSize = 0,
					IsRequired = false,
					IsTranslatable = false
                },            },
            // Reference descriptors.
            References = new List<DictionaryReferenceDescriptor>
            {
                new DictionaryReferenceDescriptor
                {
					// Name and ThisKey match the Type property and its Association attribute. The
					// lambda postpones building the AttachmentType descriptor until a caller asks
					// for it.
					ID = 0,
					Name = "Type",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Type" ),
					Type = "AttachmentType",
					ThisKey = "TypeID",
					Comments = "Attachment type.",
					GetClassDescriptor = () => AttachmentType.StaticClassDescriptor
				},            },
            // Lookup property descriptors.
            LookupProperties = new List<LookupPropertyDescriptor>
            {
                new LookupPropertyDescriptor
                {
					ID = 0,
					Name = "ID",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Lookup__ID" ),
					Comments = null
				},                new LookupPropertyDescriptor
                {
					ID = 0,
					Name = "FileName",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Lookup__FileName" ),
					Comments = null
				},                new LookupPropertyDescriptor
                {
					ID = 0,
					Name = "Comments",
					Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Lookup__Comments" ),
					Comments = null
				},            },
 	}; }
		}

		//Descriptors Locator
		[Export( "DescriptorLocator" )]
		private static IBaseDescriptor GetDescriptorByID( long id )
		{
			// Exported to MEF under the contract "DescriptorLocator". It answers only id 104, the
			// ID used in StaticClassDescriptor. Any other id returns null rather than throwing.
			switch ( id )
			{
				case 104:
					{
						return new Ultima.ClassDescriptors.DictionaryDescriptor
						{
							// Must stay equal to the case label above and to the ID in
							// StaticClassDescriptor.
							ID = 104,
							Name = "Attachment",
							Caption = ResourceHelper.GetString( typeof( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment" ),
							Type = typeof( Attachment ),
							ImplementedInterfaces = new List<string>{ @"IDictionaryRecord" },
							TableName = "KERNEL.ATTACHMENTS",
							MapObjectName = "KERNEL.ATTACHMENTS",
							SequenceName = "KERNEL.ATTACHMENTS_SEQ",
							Comments = "Attachments.",
							Guid = new Guid( "7621cbe9-0897-988a-b193-7d111d936281" ),
							DisplayFormat = ValueDisplayFormat,
							IsCached = false,
							IsSmall = false,
							IsKernel = true,
							TransparentTranslation = false,
							NotificationEnabled = false,
							DefaultSearchProperty = "FileName",
							ParentProperty = "",
							 // Filterable properties.
							FilterProperties = new List<string>
							{
								"ID",
								"ObjectID",
								"ValueID",
								"TypeID",
								"FileName",
								"FileSize",
								"Comments",
							},
							// Default icon.
							IconName = null,
							LargeIconName = null,
							Icon = null,
							LargeIcon = null,
							// Property descriptors.
							Properties = new List<DictionaryPropertyDescriptor>
							{
								new DictionaryPropertyDescriptor
								{
									ID = 0,
									Name = "ID",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_ID" ),
									Type = PropertyTypes.Numeric,
									ColumnName = "ID",
									DefaultValue = "",
									Comments = "Attachment ID.",
									StringSize = 0,
									IsRequired = true,
									IsTranslatable = false
								},								new DictionaryPropertyDescriptor
								{
									ID = 0,
									Name = "ObjectID",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_ObjectID" ),
									Type = PropertyTypes.Numeric,
									ColumnName = "OBJECT_ID",
									DefaultValue = "",
									Comments = "Object associated with this attachment.",
									StringSize = 0,
									IsRequired = true,
									IsTranslatable = false
								},								new DictionaryPropertyDescriptor
								{
									ID = 0,
									Name = "ValueID",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_ValueID" ),
									Type = PropertyTypes.Numeric,
									ColumnName = "VALUE_ID",
									DefaultValue = "",
									Comments = "Object identity associated with this attachment.",
									StringSize = 0,
									IsRequired = true,
									IsTranslatable = false
								},								new DictionaryPropertyDescriptor
								{
									ID = 0,
									Name = "TypeID",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_TypeID" ),
									Type = PropertyTypes.Numeric,
									ColumnName = "TYPE_ID",
									DefaultValue = "-1",
									Comments = "Attachment type ID.",
									StringSize = 0,
									IsRequired = true,
									IsTranslatable = false
								},								new DictionaryPropertyDescriptor
								{
									ID = 0,
									Name = "FileName",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_FileName" ),
									Type = PropertyTypes.Text,
									ColumnName = "FILE_NAME",
									DefaultValue = "",
									Comments = "Attachment file name.",
									StringSize = 0,
									IsRequired = false,
									IsTranslatable = false
								},								new DictionaryPropertyDescriptor
								{
									ID = 0,
									Name = "FileData",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_FileData" ),
									Type = PropertyTypes.Blob,
									ColumnName = "FILE_DATA",
									DefaultValue = "",
									Comments = "Attachment file.",
									StringSize = 0,
									IsRequired = false,
									IsTranslatable = false
								},								new DictionaryPropertyDescriptor
								{
									ID = 0,
									Name = "FileSize",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_FileSize" ),
									Type = PropertyTypes.Float,
									ColumnName = "FILE_SIZE",
									DefaultValue = "",
									Comments = "File size, kB.",
									StringSize = 0,
									IsRequired = false,
									IsTranslatable = false
								},								new DictionaryPropertyDescriptor
								{
									ID = 0,
									Name = "Comments",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Comments" ),
									Type = PropertyTypes.Text,
									ColumnName = "COMMENTS",
									DefaultValue = "",
									Comments = "Comments.",
									StringSize = 0,
									IsRequired = false,
									IsTranslatable = false
								},							},
							// Reference descriptors.
							References = new List<DictionaryReferenceDescriptor>
							{
								new DictionaryReferenceDescriptor
								{
									ID = 0,
									Name = "Type",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Type" ),
									Type = "AttachmentType",
									ThisKey = "TypeID",
									Comments = "Attachment type.",
									GetClassDescriptor = () => AttachmentType.StaticClassDescriptor
								},							},
							// Lookup property descriptors.
							LookupProperties = new List<LookupPropertyDescriptor>
							{
								new LookupPropertyDescriptor
								{
									ID = 0,
									Name = "ID",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Lookup__ID" ),
									Comments = null
								},								new LookupPropertyDescriptor
								{
									ID = 0,
									Name = "FileName",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Lookup__FileName" ),
									Comments = null
								},								new LookupPropertyDescriptor
								{
									ID = 0,
									Name = "Comments",
									Caption = ResourceHelper.GetString( typeof ( Attachment ).Assembly, "Ultima.Metadata.Classes.Resources", "Attachment_Lookup__Comments" ),
									Comments = null
								},							},
						};
					}
				default:
					return null;
			}
		}
		#endregion
		#region Display format

		/// <summary>
		/// Returns the string representation of the current <see cref="Attachment"/>.
		/// </summary>
		/// <returns>
		/// A string that represents the current <see cref="Attachment"/>.
		/// </returns>
		public override string ToString()
		{
			// Only a FormatException from formatting is caught. It is traced and turned into a
			// message string, so a bad display format does not make ToString throw. Any other
			// exception propagates.
			try
			{
				return ValueDisplayFormat.FormatWith( this );
			}
			catch ( FormatException x )
			{
				Trace.WriteLine( x.ToString() );

				return "Attachment.DisplayFormat references a property that doesn't exist. " +
					x.Message;
			}
		}

		#endregion
		#region Link Tables

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// Created on first access and reused after that. It is neither serialized nor copied,
			// so each deserialized or cloned instance builds its own.
			get { return linkTableStore ?? ( linkTableStore = new KeyValueStore<string, ILinkTable>( GetLinkTable, SetLinkTable ) ); }
		}

		/// <summary>
		/// This class has no link tables. Every name, null included, throws
		/// ArgumentOutOfRangeException, whether set or read.
		/// </summary>
		private void SetLinkTable( string linkTableName, ILinkTable linkTableRecords )
		{
			switch ( linkTableName )
			{
				default:
					throw new ArgumentOutOfRangeException( nameof( linkTableName ) );
			}
		}

		ILinkTable GetLinkTable( string linkTableName )
		{
			switch ( linkTableName )
			{
				default:
					throw new ArgumentOutOfRangeException( nameof( linkTableName ) );
			}
		}

		#endregion

		#region Dictionary Tables

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get { return dictionaryTableStore ?? ( dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>( GetDictionaryTable, SetDictionaryTable ) ); }
		}

		/// <summary>
		/// No dictionary tables either. Every name throws ArgumentOutOfRangeException, whether set
		/// or read.
		/// </summary>
		private void SetDictionaryTable( string dictionaryTableName, IDictionaryTable dictionaryTableRecords )
		{
			switch ( dictionaryTableName )
			{
				default:
					throw new ArgumentOutOfRangeException( nameof( dictionaryTableName ) );
			}
		}

		IDictionaryTable GetDictionaryTable( string dictionaryTableName )
		{
			switch ( dictionaryTableName )
			{
				default:
					throw new ArgumentOutOfRangeException( nameof( dictionaryTableName ) );
			}
		}

		#endregion

		#endregion
	}
}
