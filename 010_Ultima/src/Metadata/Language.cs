/*
 * Language is a change-tracked dictionary record mapped to the KERNEL.LANGUAGES table, holding
 * four values (ID, Name, Caption, Icon), each wrapped in an EditableValue that keeps that value's
 * edit and change state. Property setters compare the incoming value first and, only on a
 * difference, raise PropertyChanging, store it and raise PropertyChanged; accept, reject and edit
 * calls are passed on to all four wrappers. Name-based access through the indexer and
 * IsPropertyChanged goes through string switches keyed by the private name constants.
 * Serialization writes two flags and then each wrapper under a fixed context index, and the
 * serialization constructor reads them back under the same indices. Two static members separately
 * build the same class descriptor (ID 142), with column, lookup and constant metadata, the
 * constants coming from the nested Constants class.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using Ultima.Localization;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;

namespace Ultima.Metadata
{
    /// <summary>
    /// Languages.
    /// </summary>
    [Serializable]
	[LocalizedDisplayName(typeof(Ultima.Metadata.Language), "Ultima.Metadata.Classes.Resources", "Language")]
	[Table(Name= "KERNEL.LANGUAGES")]
    public partial class Language 
        : IDictionaryRecord
          , IBusinessObject
          , IEntity
          , ISerializable
          , ICloneable
          , IRevertibleChangeTracking
          , IChangeTracking
          , IEditableObject
          , INotifyPropertyChanging
          , INotifyPropertyChanged
          , IEquatable<Language>
    {
		/// <summary>
		/// Property name keys shared by the IsPropertyChanged, GetPropertyValue and
		/// SetPropertyValue switches and by both descriptors; each must stay equal to its public
		/// property name, because the switches match exactly and case-sensitively.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string captionPropertyName = "Caption";
		private const string iconPropertyName = "Icon";

		/// <summary>
		/// Display template used by ToString and assigned as DisplayFormat in both descriptors; it
		/// names the Name property inside braces, so renaming Name means changing this string too.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}";

		/// <summary>
		/// Backing stores for the four mapped columns; the getters, setters, change flags, edit
		/// calls, equality, hashing and serialization all read or write these wrappers rather than
		/// plain fields.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<string> nameValue;
		private EditableValue<string> captionValue;
		private EditableValue<byte[]> iconValue;

		#region Public Properties


		/// <summary>
		/// Identity.
		/// </summary>
		[System.Data.Linq.Mapping.Column( Name= "ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.Language), "Ultima.Metadata.Classes.Resources", "Language_ID")]
		public long ID
        {
            get
            {
				return this.idValue.Value;
			}
            set
            {
				// The guard skips both events and the store when NotEqualsTo reports no
				// difference, so assigning the current ID again is silent; Name, Caption and Icon
				// repeat this pattern.
				if ( this.idValue.NotEqualsTo(value) )
				{
                    // Changing is raised before the store so handlers can still read the old ID
                    // through the getter; Changed follows once the new value is in place.
                    this.OnPropertyChanging(Language.idPropertyChangingArgs);
					this.idValue.Value = value;
                    this.OnPropertyChanged(Language.idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Name.
		/// </summary>
		[System.Data.Linq.Mapping.Column( Name= "NAME", CanBeNull = false)]
		[Browsable(true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.Language), "Ultima.Metadata.Classes.Resources", "Language_Name")]
		public string Name
        {
            get
            {
				return this.nameValue.Value;
			}
            set
            {
				if ( this.nameValue.NotEqualsTo(value) )
				{
                    this.OnPropertyChanging(Language.namePropertyChangingArgs);
					this.nameValue.Value = value;
                    this.OnPropertyChanged(Language.namePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Caption.
		/// </summary>
		[System.Data.Linq.Mapping.Column( Name= "CAPTION", CanBeNull = false)]
		[Browsable(true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.Language), "Ultima.Metadata.Classes.Resources", "Language_Caption")]
		public string Caption
        {
            get
            {
				return this.captionValue.Value;
			}
            set
            {
				if ( this.captionValue.NotEqualsTo(value) )
				{
                    this.OnPropertyChanging(Language.captionPropertyChangingArgs);
					this.captionValue.Value = value;
                    this.OnPropertyChanged(Language.captionPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Icon.
		/// </summary>
		[System.Data.Linq.Mapping.Column( Name= "ICON", CanBeNull = true)]
		[Browsable(true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.Language), "Ultima.Metadata.Classes.Resources", "Language_Icon")]
		public byte[] Icon
        {
            get
            {
				return this.iconValue.Value;
			}
            set
            {
				// Icon is the only column declared nullable (CanBeNull = true), which matches
				// IsRequired = false for it in the descriptors.
				if ( this.iconValue.NotEqualsTo(value) )
				{
                    this.OnPropertyChanging(Language.iconPropertyChangingArgs);
					this.iconValue.Value = value;
                    this.OnPropertyChanged(Language.iconPropertyChangedArgs);
				}
			}
		}

#endregion

#region Public Properties

		/// <summary>
		/// Per-property change flags read straight from each wrapper's IsChanged; IsPropertyChanged
		/// maps the string names onto these four.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                return this.idValue.IsChanged;
            }
        }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        {
            get
            {
                return this.nameValue.IsChanged;
            }
        }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCaptionChanged
        {
            get
            {
                return this.captionValue.IsChanged;
            }
        }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIconChanged
        {
            get
            {
                return this.iconValue.IsChanged;
            }
        }


#endregion

		#region Constructors

		/// <summary>
		/// Creates fresh wrappers so no getter meets a null wrapper; saved and initialized keep
		/// their default false.
		/// </summary>
		public Language()
		{
			this.idValue = new EditableValue<long>();
			this.nameValue = new EditableValue<string>();
			this.captionValue = new EditableValue<string>();
			this.iconValue = new EditableValue<byte[]>();
		}

		/// <summary>
		/// Copy constructor used by Clone. this() runs first, so a null other yields a default
		/// record rather than an exception. Only the four wrappers are copied, through
		/// EditableValue's own copy constructor; saved and initialized stay false.
		/// </summary>
		public Language( Language other )
			:
			this()
		{
			if ( other != null )
			{
				this.idValue = new EditableValue<long>(other.idValue);
				this.nameValue = new EditableValue<string>(other.nameValue);
				this.captionValue = new EditableValue<string>(other.captionValue);
				this.iconValue = new EditableValue<byte[]>(other.iconValue);
			}
		}

#region Serialization / Deserialization

		/// <summary>
		/// Reads the flags under keys S and I, then lets each wrapper read itself from the same
		/// SerializationInfo, told apart by the StreamingContext's additional value 0 to 3. These
		/// indices must match GetObjectData; swapping them would load Name's data (index 1) into
		/// Caption, for example.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected Language(SerializationInfo info, StreamingContext context)
		{
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");

			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			this.captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			this.iconValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 3));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);

			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.iconValue.GetObjectData(info, new StreamingContext(context.State, 3));
		}

#endregion

		/// <summary>
		/// Explicit ICloneable implementation, so callers must cast to ICloneable; it returns a new
		/// Language built by the copy constructor.
		/// </summary>
		Object ICloneable.Clone()
		{
			return new Language(this);
		}

		#endregion

		#region IRevertibleChangeTracking Members

		/// <summary>
		/// Restores each wrapper through its own RejectChanges. The IsChanged check means nothing
		/// is raised for an unchanged record; otherwise one pair of events with a null property
		/// name tells listeners that every property may have changed, instead of one pair per
		/// property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if ( this.IsChanged )
			{
                this.OnPropertyChanging(Language.allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.nameValue.RejectChanges();
				this.captionValue.RejectChanges();
				this.iconValue.RejectChanges();
                this.OnPropertyChanged(Language.allPropertiesChangedArgs);
			}
		}

		#endregion

		#region IChangeTracking Members

		/// <summary>
		/// Same shape as RejectChanges: if anything changed, the all-properties event pair
		/// surrounds a call to AcceptChanges on each of the four wrappers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if ( this.IsChanged )
			{
                this.OnPropertyChanging(Language.allPropertiesChangingArgs);
				this.idValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				this.captionValue.AcceptChanges();
				this.iconValue.AcceptChanges();
                this.OnPropertyChanged(Language.allPropertiesChangedArgs);
            }
		}

		/// <summary>
		/// True as soon as any wrapper reports a change; the || chain stops at the first one, so a
		/// changed ID alone returns true without reading the other three.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				return
					this.idValue.IsChanged ||
					this.nameValue.IsChanged ||
					this.captionValue.IsChanged ||
					this.iconValue.IsChanged;
			}
		}

		#endregion

		#region IEditableObject Members

		/// <summary>
		/// Passes the edit start to all four wrappers in field order; none of the three
		/// IEditableObject methods raises PropertyChanging or PropertyChanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			this.idValue.BeginEdit();
			this.nameValue.BeginEdit();
			this.captionValue.BeginEdit();
			this.iconValue.BeginEdit();
		}

		/// <summary>
		/// Passes the cancel to each wrapper; listeners are not notified by this method.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			this.idValue.CancelEdit();
			this.nameValue.CancelEdit();
			this.captionValue.CancelEdit();
			this.iconValue.CancelEdit();
		}

		/// <summary>
		/// Passes the commit to each wrapper, again without notification.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			this.idValue.EndEdit();
			this.nameValue.EndEdit();
			this.captionValue.EndEdit();
			this.iconValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged & INotifyPropertyChanging Members

		/// <summary>
		/// Backing delegate for PropertyChanged; the custom accessors below update it without
		/// taking a lock.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			// Lock-free subscribe: read the current delegate, build the combined one, and publish
			// it with CompareExchange only if the field still holds what was read. If another
			// thread changed it meanwhile, CompareExchange returns that newer delegate, the loop
			// condition sees the mismatch and retries from it, so no concurrent subscription is
			// lost.
			add
			{
				PropertyChangedEventHandler handler = this.propertyChanged;
				PropertyChangedEventHandler handler2;
				do
				{
					handler2 = handler;
					PropertyChangedEventHandler newHandler = ( PropertyChangedEventHandler) Delegate.Combine( handler2, value );
					handler = System.Threading.Interlocked.CompareExchange( ref this.propertyChanged, newHandler, handler2 );
				}
				while (handler != handler2);
			}
			// Same compare-and-swap loop as add, using Delegate.Remove; removing a handler that
			// was never added leaves the delegate as it is, and the loop ends after one pass.
			remove
			{
				PropertyChangedEventHandler handler = this.propertyChanged;
				PropertyChangedEventHandler handler2;
				do
				{
					handler2 = handler;
					PropertyChangedEventHandler newHandler = ( PropertyChangedEventHandler) Delegate.Remove( handler2, value );
					handler = System.Threading.Interlocked.CompareExchange( ref this.propertyChanged, newHandler, handler2 );
				}
				while (handler != handler2);
			}
		}

		/// <summary>
		/// Raises PropertyChanged with this instance as sender and does nothing when there are no
		/// subscribers; callers pass the shared static args defined at the end of the class.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if ( this.propertyChanged != null )
			{
				this.propertyChanged( this, args );
			}
		}

		/// <summary>
		/// Backing delegate for PropertyChanging, kept by the same compare-and-swap accessors as
		/// propertyChanged.
		/// </summary>
		private PropertyChangingEventHandler propertyChanging;

		public event PropertyChangingEventHandler PropertyChanging
		{
			// Same retry loop as the PropertyChanged add accessor, applied to the PropertyChanging
			// field.
			add
			{
				PropertyChangingEventHandler handler = this.propertyChanging;
				PropertyChangingEventHandler handler2;
				do
				{
					handler2 = handler;
					PropertyChangingEventHandler newHandler = ( PropertyChangingEventHandler) Delegate.Combine( handler2, value );
					handler = System.Threading.Interlocked.CompareExchange( ref this.propertyChanging, newHandler, handler2 );
				}
				while (handler != handler2);
			}
			remove
			{
				PropertyChangingEventHandler handler = this.propertyChanging;
				PropertyChangingEventHandler handler2;
				do
				{
					handler2 = handler;
					PropertyChangingEventHandler newHandler = ( PropertyChangingEventHandler) Delegate.Remove( handler2, value );
					handler = System.Threading.Interlocked.CompareExchange( ref this.propertyChanging, newHandler, handler2 );
				}
				while (handler != handler2);
			}
		}

		/// <summary>
		/// Called by the setters and by Accept/RejectChanges before any wrapper is touched, so
		/// handlers see the values as they were before the change.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if ( this.propertyChanging != null )
			{
				this.propertyChanging( this, args );
			}
		}

		#endregion

		#region IEntity Members

		/// <summary>
		/// Flag exposed through IEntity and serialized under key S; in this class it changes only
		/// through the Saved setter and deserialization.
		/// </summary>
		private	bool	saved;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool		Saved
		{
			get { return this.saved; }
			set	{ this.saved = value; }
		}

		/// <summary>
		/// Reachable only through the explicit IEntity.Initialized implementation and serialized
		/// under key I; the copy constructor does not carry it over.
		/// </summary>
		private bool initialized;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool Ultima.EditableObjects.IEntity.Initialized
		{
			get { return this.initialized; }
			set { this.initialized = value; }
		}

		#endregion

		#region IBusinessObject Members

        /// <summary>
        /// Name-based access through IBusinessObject. The getter boxes the value; the setter goes
        /// through SetPropertyValue, which writes the wrappers directly, so unlike the typed
        /// setters it raises neither PropertyChanging nor PropertyChanged and skips the NotEqualsTo
        /// check.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                return this.GetPropertyValue(propertyName);
            }
            set
            {
                this.SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// Maps an exact, case-sensitive name to its change flag; any other string, for example
        /// "name" or null, reaches default and throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch(propertyName)
            {
                    case idPropertyName: return IsIDChanged;
                    case namePropertyName: return IsNameChanged;
                    case captionPropertyName: return IsCaptionChanged;
                    case iconPropertyName: return IsIconChanged;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the wrapper's current value, boxing ID as a long; unknown names throw as in
        /// IsPropertyChanged.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName: return this.idValue.Value;
                case namePropertyName: return this.nameValue.Value;
                case captionPropertyName: return this.captionValue.Value;
                case iconPropertyName: return this.iconValue.Value;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Casts the object to the column type before storing. For ID it must be a boxed long: a
        /// boxed int throws InvalidCastException and null throws NullReferenceException when
        /// unboxed. Name, Caption and Icon accept null through their reference casts.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName: this.idValue.Value = (long)value; return;
                case namePropertyName: this.nameValue.Value = (string)value; return;
                case captionPropertyName: this.captionValue.Value = (string)value; return;
                case iconPropertyName: this.iconValue.Value = (byte[])value; return;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

		#endregion

		#region IEquatable<Language> Members

		/// <summary>
		/// Delegates to the typed overload; a null or non-Language object becomes null through as
		/// and so compares false.
		/// </summary>
		public override bool Equals(object other)
		{
			return this.Equals( other as Language );
		}

		/// <summary>
		/// Value equality over the four wrappers in field order, returning false at the first
		/// mismatch; a null argument is never equal. How Icon arrays compare is decided by
		/// EditableValue.Equals.
		/// </summary>
		public bool Equals(Language other)
		{
			if ( other == null )
			{
				return false;
			}

				if ( !other.idValue.Equals(this.idValue) )
				{
					return false;
				}

				if ( !other.nameValue.Equals(this.nameValue) )
				{
					return false;
				}

				if ( !other.captionValue.Equals(this.captionValue) )
				{
					return false;
				}

				if ( !other.iconValue.Equals(this.iconValue) )
				{
					return false;
				}

			return true;
		}

		/// <summary>
		/// XORs the hashes of the same four wrappers that Equals compares onto a fixed seed, so
		/// records that are equal by Equals hash alike; since XOR ignores order, exchanging two
		/// wrapper hashes gives the same result.
		/// </summary>
		public override int GetHashCode()
		{
			return
				19088743
					^ this.idValue.GetHashCode()
					^ this.nameValue.GetHashCode()
					^ this.captionValue.GetHashCode()
					^ this.iconValue.GetHashCode();
		}

		#endregion

		#region Class Descriptor

		/// <summary>
		/// Instance access to the same metadata as StaticClassDescriptor; each read builds a new
		/// descriptor object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get { return Language.StaticClassDescriptor; }
		}

		/// <summary>
		/// Exported to MEF under the contract AllDescriptors. Each get constructs a fresh
		/// DictionaryDescriptor and loads captions and bitmaps again through ResourceHelper. Its
		/// content must stay identical to the case 142 branch of GetDescriptorByID, which builds
		/// the same descriptor separately.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				var classDescriptor = new DictionaryDescriptor();
				// Class ID 142 must equal the case label in GetDescriptorByID.
				classDescriptor.ID = 142;
				classDescriptor.Name = "Language";
				classDescriptor.Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language" );
				classDescriptor.Type = typeof(Language);
				classDescriptor.ImplementedInterfaces = new List<string>{"IDictionaryRecord"};
				classDescriptor.TableName = "KERNEL.LANGUAGES";
				classDescriptor.MapObjectName = "KERNEL.LANGUAGES";
				classDescriptor.SequenceName = "KERNEL.LANGUAGES_SEQ";
				classDescriptor.Comments = "Languages.";
				classDescriptor.Guid = new Guid( "ffa89449-a4eb-31ac-40be-b89e8d41f174" );
				classDescriptor.DisplayFormat = ValueDisplayFormat;
				classDescriptor.IsCached = true;
				classDescriptor.IsSmall = true;
				classDescriptor.IsKernel = true;
				classDescriptor.TransparentTranslation = false;
				classDescriptor.NotificationEnabled = false;
				// Searches default to Name; filtering offers ID, Name and Caption but not Icon.
				classDescriptor.DefaultSearchProperty = namePropertyName;
				classDescriptor.ParentProperty = String.Empty;
				classDescriptor.FilterProperties = new List<string>{idPropertyName, namePropertyName, captionPropertyName};
				classDescriptor.IconName = @"ClassIcons\Language.png";
				classDescriptor.LargeIconName = @"ClassIcons\LanguageLarge.png";
				classDescriptor.Icon = (Bitmap)ResourceHelper.GetObject( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_CmdIcon" );
				classDescriptor.LargeIcon = (Bitmap)ResourceHelper.GetObject( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_LargeCmdIcon" );

					// One entry per mapped column, in field order. ID reuses idPropertyName as its
					// column name, which matches because the table column is also ID; the others
					// spell out NAME, CAPTION and ICON as in the Column attributes. Only Icon is
					// not required.
					classDescriptor.Properties =
						new List<DictionaryPropertyDescriptor>()
						{
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_ID" ),
								Type = PropertyTypes.Long, 
								ColumnName = idPropertyName,
								DefaultValue = string.Empty,
								Comments = "Identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = namePropertyName,
								Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Name" ),
								Type = PropertyTypes.String, 
								ColumnName = "NAME",
								DefaultValue = string.Empty,
								Comments = "Name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = captionPropertyName,
								Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Caption" ),
								Type = PropertyTypes.String, 
								ColumnName = "CAPTION",
								DefaultValue = string.Empty,
								Comments = "Caption.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor()
							{
								ID = 0,
								Name = iconPropertyName,
								Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Icon" ),
								Type = PropertyTypes.ByteArray, 
								ColumnName = "ICON",
								DefaultValue = string.Empty,
								Comments = "Icon.",
								StringSize = 0,
								IsRequired = false,
								IsTranslatable = false,
							},
						};

                // Lookup columns are ID, Name and Caption, each captioned from its own
                // Language_Lookup__ resource key; Icon is not among them.
                classDescriptor.LookupProperties =
                    new List<LookupPropertyDescriptor>()
                    {
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Lookup__ID" ),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = namePropertyName,
                            Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Lookup__Name" ),
                            Comments = null,
                        },
                        new LookupPropertyDescriptor()
                        {
                            ID = 0,
                            Name = captionPropertyName,
                            Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Lookup__Caption" ),
                            Comments = null,
                        },
                    };

				// Publishes the nested Constants values, English = 1 and Russian = 2, as named
				// dictionary constants next to the column metadata.
				classDescriptor.Constants =
					new List<DictionaryConstantDescriptor>()
					{
						new DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = "English",
							Comments = "English",
							Value = Language.Constants.English,
						},
						new DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = "Russian",
							Comments = "Russian",
							Value = Language.Constants.Russian,
						},
					};

				return classDescriptor;
			}
		}

        /// <summary>
        /// Exported to MEF as DescriptorLocator even though it is private. Only id 142 produces a
        /// descriptor, built field by field to match StaticClassDescriptor.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID( long id )
        {
            switch( id )
            {
                case 142:
                    {
                        var classDescriptor = new DictionaryDescriptor();
                        classDescriptor.ID = 142;
                        classDescriptor.Name = "Language";
                        classDescriptor.Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language" );
                        classDescriptor.Type = typeof (Language);
                        classDescriptor.ImplementedInterfaces = new List<string>{"IDictionaryRecord"};
                        classDescriptor.TableName = "KERNEL.LANGUAGES";
                        classDescriptor.MapObjectName = "KERNEL.LANGUAGES";
                        classDescriptor.SequenceName = "KERNEL.LANGUAGES_SEQ";
                        classDescriptor.Comments = "Languages.";
                        classDescriptor.Guid = new Guid("ffa89449-a4eb-31ac-40be-b89e8d41f174");
                        classDescriptor.DisplayFormat = ValueDisplayFormat;
                        classDescriptor.IsCached = true;
                        classDescriptor.IsSmall = true;
                        classDescriptor.IsKernel = true;
                        classDescriptor.TransparentTranslation = false;
                        classDescriptor.NotificationEnabled = false;
                        classDescriptor.DefaultSearchProperty = namePropertyName;
                        classDescriptor.ParentProperty = String.Empty;
                        classDescriptor.FilterProperties = new List<string>{idPropertyName, namePropertyName, captionPropertyName};
                        classDescriptor.IconName = @"ClassIcons\Language.png";
                        classDescriptor.LargeIconName = @"ClassIcons\LanguageLarge.png";
                        classDescriptor.Icon = (Bitmap)ResourceHelper.GetObject( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_CmdIcon" );
                        classDescriptor.LargeIcon = (Bitmap)ResourceHelper.GetObject( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_LargeCmdIcon" );

							classDescriptor.Properties =
								new List<DictionaryPropertyDescriptor>()
								{
									new DictionaryPropertyDescriptor()
									{
										ID = 0,
										Name = idPropertyName,
										Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_ID" ),
										Type = PropertyTypes.Long, 
										ColumnName = idPropertyName,
										DefaultValue = string.Empty,
										Comments = "Identity.",
										StringSize = 0,
										IsRequired = true,
										IsTranslatable = false,
									},
									new DictionaryPropertyDescriptor()
									{
										ID = 0,
										Name = namePropertyName,
										Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Name" ),
										Type = PropertyTypes.String, 
										ColumnName = "NAME",
										DefaultValue = string.Empty,
										Comments = "Name.",
										StringSize = 0,
										IsRequired = true,
										IsTranslatable = false,
									},
									new DictionaryPropertyDescriptor()
									{
										ID = 0,
										Name = captionPropertyName,
										Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Caption" ),
										Type = PropertyTypes.String, 
										ColumnName = "CAPTION",
										DefaultValue = string.Empty,
										Comments = "Caption.",
										StringSize = 0,
										IsRequired = true,
										IsTranslatable = false,
									},
									new DictionaryPropertyDescriptor()
									{
										ID = 0,
										Name = iconPropertyName,
										Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Icon" ),
										Type = PropertyTypes.ByteArray, 
										ColumnName = "ICON",
										DefaultValue = string.Empty,
										Comments = "Icon.",
										StringSize = 0,
										IsRequired = false,
										IsTranslatable = false,
									},
								};

                        classDescriptor.LookupProperties =
                            new List<LookupPropertyDescriptor>()
                            {
                                new LookupPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = idPropertyName,
                                    Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Lookup__ID" ),
									Comments = null,
                                },
                                new LookupPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = namePropertyName,
                                    Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Lookup__Name" ),
									Comments = null,
                                },
                                new LookupPropertyDescriptor()
                                {
                                    ID = 0,
                                    Name = captionPropertyName,
                                    Caption = ResourceHelper.GetString( typeof(Language).Assembly, "Ultima.Metadata.Classes.Resources", "Language_Lookup__Caption" ),
									Comments = null,
                                },
                            };

				classDescriptor.Constants =
					new List<DictionaryConstantDescriptor>()
					{
						new DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = "English",
							Comments = "English",
							Value = Language.Constants.English,
						},
						new DictionaryConstantDescriptor()
						{
							ID = 0,
							Name = "Russian",
							Comments = "Russian",
							Value = Language.Constants.Russian,
						},
					};

                        return classDescriptor;
                    }
            }

            // Any id but 142, such as 141 or 0, ends here with null rather than an exception.
            return null;
        }
		#endregion

		#region ToString Override

		/// <summary>
		/// Renders ValueDisplayFormat against this record with FormatWith. A FormatException is
		/// written to Trace and turned into a returned message, so ToString does not throw it;
		/// other exception types still propagate.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith( this );
			}
			catch ( FormatException e )
			{
				Trace.WriteLine( e.ToString() );

				return "Language.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}

		#endregion

#region Dictionary Tables

        /// <summary>
        /// Lazily creates one KeyValueStore wired to GetLinkTable and SetLinkTable and reuses it on
        /// later reads.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
        }
        KeyValueStore<string, ILinkTable> linkTableStore;

        /// <summary>
        /// The switch has only a default branch, so every name throws ArgumentOutOfRangeException;
        /// Language declares no link tables.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            switch (linkTableName)
            {
            default:
                throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Like SetLinkTable, reading any link table name throws.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {
            default:
                throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Lazily built store for dictionary lists, wired like LinkTables but to the dictionary
        /// table accessors.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
        }
        KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        /// <summary>
        /// No dictionary lists exist on this type; every name, null included, reaches default and
        /// throws.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
            default:
                throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Reads fail the same way for any name.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
            default:
                throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

#endregion

		#region Static Event Args

		/// <summary>
		/// Cached event args, one pair per property, reused on every raise instead of being
		/// allocated each time; each string must match its property name so listeners update the
		/// right property.
		/// </summary>
		private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

		private static readonly PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
		private static readonly PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");

		private static readonly PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
		private static readonly PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");

		private static readonly PropertyChangingEventArgs iconPropertyChangingArgs = new PropertyChangingEventArgs("Icon");
		private static readonly PropertyChangedEventArgs iconPropertyChangedArgs = new PropertyChangedEventArgs("Icon");

        /// <summary>
        /// A null property name is the ComponentModel convention for all properties; AcceptChanges
        /// and RejectChanges raise this pair.
        /// </summary>
        private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		#endregion
    }
}
