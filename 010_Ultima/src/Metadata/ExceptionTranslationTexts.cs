using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Ultima.Localization;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using System.Drawing;
using System.Runtime.Serialization;
using System.Reflection;
using System.ComponentModel.Composition;
using System.Diagnostics;

namespace Ultima.Metadata
{
	/// <summary>
	/// Exception translation texts.
	/// </summary>
	[Serializable]
	[Table( Name = "KERNEL.EXCEPTION_TRANSL_TEXTS" )]
	[LocalizedDisplayName( typeof( ExceptionTranslationTexts ), "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts" )]
	public class ExceptionTranslationTexts
		: ILinkTableRecord, IEntity, ISerializable, ICloneable,
		IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged,
		IEquatable<ExceptionTranslationTexts>
	{
		/// <summary>
		/// These names feed the indexer switches and the property descriptors. They must match the
		/// public property names.
		/// </summary>
		private const string translationIDPropertyName = "TranslationID";
		private const string languageIDPropertyName = "LanguageID";
		private const string textPropertyName = "Text";
		/// <summary>
		/// Value display expression.
		/// </summary>
		public const string ValueDisplayFormat = "";
		// Required for IEditableObject implementation
		private EditableValue<Int64> translationIDValue;
		private EditableValue<Int64> languageIDValue;
		private EditableValue<String> textValue;

		#region Constructors
		/// <summary>
		/// Creates an instance of the ExceptionTranslationTexts class.
		/// </summary>
		public ExceptionTranslationTexts()
			: base()
		{
		}

		/// <summary>
		/// Creates an instance of the ExceptionTranslationTexts class using
		/// the values of another instance.
		/// </summary>
		/// <param name="other">Another ExceptionTranslationTexts to use as the initial values of the new instance.</param>
		public ExceptionTranslationTexts( ExceptionTranslationTexts other )
			: this()
		{
			if( other != null )
			{
				// Only the three column values are copied. Saved and Initialized stay false, and
				// the new instance starts with no event subscribers.
				this.translationIDValue = new EditableValue<Int64>( other.translationIDValue );
				this.languageIDValue = new EditableValue<Int64>( other.languageIDValue );
				this.textValue = new EditableValue<String>( other.textValue );
			}
		}
		#endregion Constructors

		#region Serialization
		/// <summary>
		/// Constructor used for serialization.
		/// </summary>
		/// <param name="info">A SerializationInfo object containing the information required to deserialize the instance.</param>
		/// <param name="context">A StreamingContext structure containing the source and destination of the serialized stream for the instance.</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected ExceptionTranslationTexts( SerializationInfo info, StreamingContext context )
			: this()
		{
			this.saved = info.GetBoolean( "S" );
			this.initialized = info.GetBoolean( "I" );
			// Each field is given its own Additional index (0, 1, 2) in the context. The index for
			// a field here must match the one GetObjectData used for it, or the values are read
			// back into the wrong fields.
			this.translationIDValue = new EditableValue<Int64>( info, new StreamingContext( context.State, 0 ) );
			this.languageIDValue = new EditableValue<Int64>( info, new StreamingContext( context.State, 1 ) );
			this.textValue = new EditableValue<String>( info, new StreamingContext( context.State, 2 ) );
		}

		/// <summary>
		/// Serializes the instance data for binary serialization.
		/// </summary>
		/// <param name="info">A SerializationInfo object containing the information required to serialize the instance.</param>
		/// <param name="context">A StreamingContext structure containing the source and destination of the serialized stream for the instance.</param>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The keys "S" and "I" and the order of the three indexed fields must stay in step
			// with the serialization constructor.
			info.AddValue( "S", saved );
			info.AddValue( "I", initialized );
			this.translationIDValue.GetObjectData( info, new StreamingContext( context.State, 0 ) );
			this.languageIDValue.GetObjectData( info, new StreamingContext( context.State, 1 ) );
			this.textValue.GetObjectData( info, new StreamingContext( context.State, 2 ) );
		}
		#endregion Serialization

		#region ICloneable Members
		/// <summary>
		/// Clones the instance.
		/// </summary>
		/// <returns>A copy of the instance.</returns>
		Object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so a clone is never marked Saved or
			// Initialized.
			return new ExceptionTranslationTexts( this );
		}
		#endregion

		#region IRevertibleChangeTracking Members
		/// <summary>
		/// Reverts all changes back to last call to AcceptChanges.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void RejectChanges()
		{
			if( IsChanged )
			{
				// Listeners get one Changing before and one Changed after all three values are
				// reverted, not one pair per property. Nothing is raised when no field has
				// changed.
				OnPropertyChanging( allPropertiesChangingArgs );
				this.translationIDValue.RejectChanges();
				this.languageIDValue.RejectChanges();
				this.textValue.RejectChanges();
				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}
		#endregion

		#region IChangeTracking Members
		/// <summary>
		/// Accepts current values as new values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void AcceptChanges()
		{
			if( IsChanged )
			{
				// Listeners get one Changing before and one Changed after all three values are
				// accepted. Nothing is raised when no field has changed.
				OnPropertyChanging( allPropertiesChangingArgs );
				this.translationIDValue.AcceptChanges();
				this.languageIDValue.AcceptChanges();
				this.textValue.AcceptChanges();
				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}

		/// <summary>
		/// Determines if any properties have been changed.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | reads all three flags. The result is the same as with
				// ||.
				return
					this.translationIDValue.IsChanged |
					this.languageIDValue.IsChanged |
					this.textValue.IsChanged;
			}
		}
		#endregion

		#region IEditableObject Members
		/// <summary>
		/// Begins tracking changes.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void BeginEdit()
		{
			this.translationIDValue.BeginEdit();
			this.languageIDValue.BeginEdit();
			this.textValue.BeginEdit();
		}

		/// <summary>
		/// Cancels the changes and resumes normal change tracking behavior.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void CancelEdit()
		{
			// No property notifications are raised here, even if cancelling restores earlier
			// values.
			this.translationIDValue.CancelEdit();
			this.languageIDValue.CancelEdit();
			this.textValue.CancelEdit();
		}

		/// <summary>
		/// Sets the changes to reflect the new values and resumes normal change tracking behavior.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void EndEdit()
		{
			this.translationIDValue.EndEdit();
			this.languageIDValue.EndEdit();
			this.textValue.EndEdit();
		}
		#endregion

		#region INotifyPropertyChanged Members
		private event PropertyChangedEventHandler PropertyChangedEvent;

		///<summary>
		///Notify that a property has changed.
		///</summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler handler = this.PropertyChangedEvent;
				PropertyChangedEventHandler oldHandler;
				do
				{
					oldHandler = handler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine( oldHandler, value );
					// This is a lock-free add. If another thread replaced the delegate after it
					// was read, CompareExchange returns that newer value and the loop retries
					// against it. A subscriber is never lost.
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>( ref this.PropertyChangedEvent, newHandler, oldHandler );
				} while( (object)handler != (object)oldHandler );
			}
			remove
			{
				PropertyChangedEventHandler handler = this.PropertyChangedEvent;
				PropertyChangedEventHandler oldHandler;
				do
				{
					oldHandler = handler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove( oldHandler, value );
					// This is the same retry loop as add. Delegate.Remove with a handler that is
					// not subscribed leaves the list unchanged, and the loop still ends.
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>( ref this.PropertyChangedEvent, newHandler, oldHandler );
				} while( (object)handler != (object)oldHandler );
			}
		}

		///<summary>
		///Raise a property changed event.
		///</summary>
		///<param name="args">The PropertyChangedEventArgs to send to the event.</param>
		private void OnPropertyChanged( PropertyChangedEventArgs args )
		{
			// The cast makes this a plain reference null check.
			if( (object)PropertyChangedEvent != null )
				PropertyChangedEvent( this, args );
		}
		#endregion

		#region INotifyPropertyChanging Members
		private event PropertyChangingEventHandler PropertyChangingEvent;

		///<summary>
		///Notify that a property is about to change.
		///</summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler handler = this.PropertyChangingEvent;
				PropertyChangingEventHandler oldHandler;
				do
				{
					oldHandler = handler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Combine( oldHandler, value );
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>( ref this.PropertyChangingEvent, newHandler, oldHandler );
				} while( (object)handler != (object)oldHandler );
			}
			remove
			{
				PropertyChangingEventHandler handler = this.PropertyChangingEvent;
				PropertyChangingEventHandler oldHandler;
				do
				{
					oldHandler = handler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Remove( oldHandler, value );
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>( ref this.PropertyChangingEvent, newHandler, oldHandler );
				} while( (object)handler != (object)oldHandler );
			}
		}

		///<summary>
		///Raise a property changing event.
		///</summary>
		///<param name="args">The PropertyChangingEventArgs to send to the event.</param>
		private void OnPropertyChanging( PropertyChangingEventArgs args )
		{
			if( (object)PropertyChangingEvent != null )
				PropertyChangingEvent( this, args );
		}
		#endregion

		/// <summary>
		/// A null property name is the INotifyPropertyChanged convention for "all properties". The
		/// instances are shared by every raise.
		/// </summary>
		private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs( null );
		private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs( null );

		private static readonly PropertyChangingEventArgs translationIDPropertyChangingArgs = new PropertyChangingEventArgs( "TranslationID" );
		private static readonly PropertyChangedEventArgs translationIDPropertyChangedArgs = new PropertyChangedEventArgs( "TranslationID" );
		/// <summary>
		/// Gets or sets the translation ID.
		/// </summary>
		[Column( Name = "TRANSLATION_ID", CanBeNull = false, IsPrimaryKey = true )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( ExceptionTranslationTexts ), "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_TranslationID" )]
		public Int64 TranslationID
		{
			get
			{
				return this.translationIDValue.Value;
			}
			set
			{
				// Events fire only when the value actually differs. Changing is raised before the
				// write so listeners still see the old value.
				if( this.translationIDValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( translationIDPropertyChangingArgs );
					this.translationIDValue.Value = value;
					OnPropertyChanged( translationIDPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Determines if the TranslationID property has changed.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		public bool IsTranslationIDChanged
		{
			get
			{
				return
					this.translationIDValue.IsChanged;
			}
		}

		private static readonly PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs( "LanguageID" );
		private static readonly PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs( "LanguageID" );
		/// <summary>
		/// Gets or sets the language identity.
		/// </summary>
		[Column( Name = "LANG_ID", CanBeNull = false, IsPrimaryKey = true )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( ExceptionTranslationTexts ), "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_LanguageID" )]
		public Int64 LanguageID
		{
			get
			{
				return this.languageIDValue.Value;
			}
			set
			{
				// Events fire only when the value actually differs. Changing is raised before the
				// write so listeners still see the old value.
				if( this.languageIDValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( languageIDPropertyChangingArgs );
					this.languageIDValue.Value = value;
					OnPropertyChanged( languageIDPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Determines if the LanguageID property has changed.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		public bool IsLanguageIDChanged
		{
			get
			{
				return
					this.languageIDValue.IsChanged;
			}
		}

		private static readonly PropertyChangingEventArgs textPropertyChangingArgs = new PropertyChangingEventArgs( "Text" );
		private static readonly PropertyChangedEventArgs textPropertyChangedArgs = new PropertyChangedEventArgs( "Text" );
		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		[Column( Name = "TEXT", CanBeNull = false )]
		[Browsable( true )]
		[LocalizedDisplayName( typeof( ExceptionTranslationTexts ), "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_Text" )]
		public String Text
		{
			get
			{
				return this.textValue.Value;
			}
			set
			{
				// Events fire only when the value actually differs. Changing is raised before the
				// write so listeners still see the old value.
				if( this.textValue.NotEqualsTo( value ) )
				{
					OnPropertyChanging( textPropertyChangingArgs );
					this.textValue.Value = value;
					OnPropertyChanged( textPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Determines if the Text property has changed.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		public bool IsTextChanged
		{
			get
			{
				return
					this.textValue.IsChanged;
			}
		}

		/// <summary>
		/// Saved is a plain flag. It is serialized, but it raises no events and takes no part in
		/// IsChanged or Equals.
		/// </summary>
		private bool saved;

		/// <summary>
		/// Gets or sets a value indicating if the object has been saved to the database.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		public bool Saved
		{
			get { return this.saved; }
			set { this.saved = value; }
		}

		private bool initialized;
		/// <summary>
		/// Gets or sets a value indicating if the object has been initialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		bool IEntity.Initialized
		{
			get
			{
				return this.initialized;
			}
			set
			{
				this.initialized = value;
			}
		}

		#region Property collective accessor and mutator
		/// <summary>
		/// Gets or sets a property.
		/// </summary>
		/// <param name="propertyName">The name of the property to get or set.</param>
		public Object this[string propertyName]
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
		/// Determines if a property has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property to check.</param>
		/// <returns>True if the property has been changed.</returns>
		public bool IsPropertyChanged( string propertyName )
		{
			switch( propertyName )
			{
				// The labels compare the names exactly, with case, so "translationid" is rejected.
				case translationIDPropertyName:
					return IsTranslationIDChanged;
				case languageIDPropertyName:
					return IsLanguageIDChanged;
				case textPropertyName:
					return IsTextChanged;
			}
			// An unknown name throws ArgumentOutOfRangeException, and so does a null name, because
			// a null string matches no case.
			throw new ArgumentOutOfRangeException( "propertyName" );
		}

		/// <summary>
		/// Gets the value of a property.
		/// </summary>
		/// <param name="propertyName">The name of the property to get the value of.</param>
		/// <returns>The property value.</returns>
		private Object GetPropertyValue( string propertyName )
		{
			switch( propertyName )
			{
				case translationIDPropertyName:
					return this.translationIDValue.Value;
				case languageIDPropertyName:
					return this.languageIDValue.Value;
				case textPropertyName:
					return this.textValue.Value;
			}
			throw new ArgumentOutOfRangeException( "propertyName" );
		}

		/// <summary>
		/// Sets the value of a property.
		/// </summary>
		/// <param name="propertyName">The name of the property to set the value for.</param>
		/// <param name="value">The value to set.</param>
		private void SetPropertyValue( string propertyName, Object value )
		{
			switch( propertyName )
			{
				case translationIDPropertyName:
					// This writes the field directly. Unlike the typed setters, it makes no
					// equality check and raises no PropertyChanging or PropertyChanged. A boxed
					// value of another numeric type, such as an Int32, or a null throws
					// InvalidCastException here.
					this.translationIDValue.Value = (Int64)value;
					return;
				case languageIDPropertyName:
					this.languageIDValue.Value = (Int64)value;
					return;
				case textPropertyName:
					this.textValue.Value = (String)value;
					return;
			}
			throw new ArgumentOutOfRangeException( "propertyName" );
		}
		#endregion

		#region Equality members
		/// <summary>
		/// Determines if the specified object is equal to the instance.
		/// </summary>
		/// <param name="other">The object to compare to the current instance.</param>
		/// <returns>True if the specified object is equal to the instance.</returns>
		public override bool Equals( object other )
		{
			// A null or a non-ExceptionTranslationTexts argument becomes null here and yields
			// false.
			return Equals( other as ExceptionTranslationTexts );
		}

		/// <summary>
		/// Determines if the specified ExceptionTranslationTexts is equal to the instance.
		/// </summary>
		/// <param name="other">The ExceptionTranslationTexts to compare to the current instance.</param>
		/// <returns>True if the specified ExceptionTranslationTexts is equal to the instance.</returns>
		public bool Equals( ExceptionTranslationTexts other )
		{
			if( other == null )
				return false;
			// Equality covers Text as well as the two key columns. Two records with the same key
			// but different text are not equal.
			if( !other.translationIDValue.Equals( this.translationIDValue ) )
				return false;
			if( !other.languageIDValue.Equals( this.languageIDValue ) )
				return false;
			if( !other.textValue.Equals( this.textValue ) )
				return false;
			return true;
		}

		/// <summary>
		/// Gets the hash code of the instance.
		/// </summary>
		/// <returns>Hash value.</returns>
		public override int GetHashCode()
		{
			// All three values are combined, matching Equals. A change to any of them changes the
			// hash.
			return 19088743 ^
				this.translationIDValue.GetHashCode() ^
				this.languageIDValue.GetHashCode() ^
				this.textValue.GetHashCode();
		}
		#endregion
		#region Class descriptor
		/// <summary>
		///Gets the class descriptor for this instance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		public IClassDescriptor ClassDescriptor
		{
			get { return StaticClassDescriptor; }
		}

		/// <summary>
		///Gets the class descriptor for this type.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Export( "AllDescriptors" )]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// A new descriptor is built on every get, so callers do not share or mutate one
				// instance. The Export lets MEF gather it under "AllDescriptors".
				return new LinkTableDescriptor()
				{
					ID = 306L,
					Name = "ExceptionTranslationTexts",
					Caption = ResourceHelper.GetString( typeof( ExceptionTranslationTexts ).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts" ),
					Type = typeof( ExceptionTranslationTexts ),
					ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
					TableName = "KERNEL.EXCEPTION_TRANSL_TEXTS",
					MapObjectName = "KERNEL.EXCEPTION_TRANSL_TEXTS",
					Comments = @"Exception translation texts.",
					FilterProperties = new List<string> { "TranslationID", "LanguageID", "Text" },
					DisplayFormat = ValueDisplayFormat,
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<LinkTablePropertyDescriptor>()
					{
						new LinkTablePropertyDescriptor()
						{
							// The column and primary-key settings here mirror the Column
							// attributes on the properties and should change with them.
							ID = 0L,
							Name = translationIDPropertyName,
							Caption = ResourceHelper.GetString( typeof( ExceptionTranslationTexts ).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_TranslationID" ),
							Type = PropertyTypes.Integer,
							ColumnName = "TRANSLATION_ID",
							DefaultValue = @"",
							Comments = @"Translation identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true,
						},
						new LinkTablePropertyDescriptor()
						{
							ID = 0L,
							Name = languageIDPropertyName,
							Caption = ResourceHelper.GetString( typeof( ExceptionTranslationTexts ).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_LanguageID" ),
							Type = PropertyTypes.Integer,
							ColumnName = "LANG_ID",
							DefaultValue = @"",
							Comments = @"Language identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true,
						},
						new LinkTablePropertyDescriptor()
						{
							ID = 0L,
							Name = textPropertyName,
							Caption = ResourceHelper.GetString( typeof( ExceptionTranslationTexts ).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_Text" ),
							Type = PropertyTypes.String,
							ColumnName = "TEXT",
							DefaultValue = @"",
							Comments = @"Text.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = false,
						},
					},
				};
			}
		}

		/// <summary>
		/// Gets the class descriptor for a specified class, property, or method identity.
		/// </summary>
		/// <param name="id">The instance identity.</param>
		/// <returns>An IBaseDescriptor for the specified identity.</returns>
		[Export( "DescriptorLocator" )]
		private static IBaseDescriptor GetDescriptorByID( long id )
		{
			switch( id )
			{
				// This body repeats StaticClassDescriptor, and ID 306 must match the one there.
				// Any change to the descriptor has to be made in both places.
				case 306L:
					return new LinkTableDescriptor()
					{
						ID = 306L,
						Name = "ExceptionTranslationTexts",
						Caption = ResourceHelper.GetString( typeof( ExceptionTranslationTexts ).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts" ),
						Type = typeof( ExceptionTranslationTexts ),
						ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
						TableName = "KERNEL.EXCEPTION_TRANSL_TEXTS",
						MapObjectName = "KERNEL.EXCEPTION_TRANSL_TEXTS",
						Comments = @"Exception translation texts.",
						FilterProperties = new List<string> { "TranslationID", "LanguageID", "Text" },
						DisplayFormat = ValueDisplayFormat,
						IsKernel = true,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<LinkTablePropertyDescriptor>()
						{
							new LinkTablePropertyDescriptor()
							{
								ID = 0L,
								Name = translationIDPropertyName,
								Caption = ResourceHelper.GetString( typeof( ExceptionTranslationTexts ).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_TranslationID" ),
								Type = PropertyTypes.Integer,
								ColumnName = "TRANSLATION_ID",
								DefaultValue = @"",
								Comments = @"Translation identity.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true,
							},
							new LinkTablePropertyDescriptor()
							{
								ID = 0L,
								Name = languageIDPropertyName,
								Caption = ResourceHelper.GetString( typeof( ExceptionTranslationTexts ).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_LanguageID" ),
								Type = PropertyTypes.Integer,
								ColumnName = "LANG_ID",
								DefaultValue = @"",
								Comments = @"Language identity.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true,
							},
							new LinkTablePropertyDescriptor()
							{
								ID = 0L,
								Name = textPropertyName,
								Caption = ResourceHelper.GetString( typeof( ExceptionTranslationTexts ).Assembly, "Ultima.Metadata.Classes.Resources", "ExceptionTranslationTexts_Text" ),
								Type = PropertyTypes.String,
								ColumnName = "TEXT",
								DefaultValue = @"",
								Comments = @"Text.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = false,
							},
						},
					};

			}
			// Every property descriptor has ID 0, so only the class ID 306 resolves here. Any
			// other ID returns null.
			return null;
		}
		#endregion Class descriptor

		#region ToString override
		/// <summary>
		/// Returns a string representation of the current instance based on the rules specified in this instance's ValueDisplayFormat.
		/// </summary>
		/// <returns>The ValueDisplayFormat expression with replaced tokens containing this instance's property values.</returns>
		public override string ToString()
		{
			try
			{
				// A FormatException from a format token that names no property is logged and
				// turned into a message. Other exceptions propagate.
				return ValueDisplayFormat.FormatWith( this );
			}
			catch( FormatException ex )
			{
				Trace.WriteLine( ex.ToString() );
				return "ExceptionTranslationTexts.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		#endregion
	}
}
