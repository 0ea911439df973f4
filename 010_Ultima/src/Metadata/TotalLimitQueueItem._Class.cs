/*
 * Defines an editable record for the KERNEL.TOTAL_LIMIT_DECREASE_QUEUE table, mapped by LINQ to
 * SQL attributes and described by metadata for generic tooling. Each of the six columns sits in
 * its own EditableValue wrapper. The property setters, the change-tracking methods (IsChanged,
 * AcceptChanges, RejectChanges) and the edit methods (BeginEdit, CancelEdit, EndEdit) all forward
 * to these wrappers field by field. The typed setters and AcceptChanges/RejectChanges raise
 * PropertyChanging before a write and PropertyChanged after it, while the string indexer reaches
 * the same fields by name. Serialization, cloning, equality and hashing each walk the six wrappers
 * in the same fixed order, so adding a column means touching every one of these places.
 */
namespace Ultima.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Diagnostics;
	using System.Data.Linq.Mapping;
	using System.Runtime.Serialization;
	
	using System.ComponentModel.Composition;
	using Ultima.Localization;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;

    /// <summary>
    /// Total limit decrease queue.
    /// </summary>
	[Table(Name="KERNEL.TOTAL_LIMIT_DECREASE_QUEUE")]
	[Serializable]
	[LocalizedDisplayName(typeof(TotalLimitQueueItem), "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem")]
	public class TotalLimitQueueItem : Ultima.EditableObjects.IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<TotalLimitQueueItem>
	{
		/// <summary>
		/// Property-name keys shared by the switch statements, the cached event args, the class
		/// descriptor and the display format; changing one string changes the name seen by binding
		/// clients and by the indexer.
		/// </summary>
		private const string idPropertyName = "ID";
        private const string totalIDPropertyName = "TotalID";
        private const string limitDatePropertyName = "LimitDate";
        private const string limitIDPropertyName = "LimitID";
        private const string userIDPropertyName = "UserID";
        private const string requestDatePropertyName = "RequestDate";
        
		/// <summary>
		/// Event args are built once per type and shared by every instance, so raising an event
		/// allocates nothing; the instances are never mutated, so sharing them is harmless.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangingEventArgs totalIDPropertyChangingArgs = new PropertyChangingEventArgs(totalIDPropertyName);
        private static PropertyChangedEventArgs totalIDPropertyChangedArgs = new PropertyChangedEventArgs(totalIDPropertyName);
        private static PropertyChangingEventArgs limitDatePropertyChangingArgs = new PropertyChangingEventArgs(limitDatePropertyName);
        private static PropertyChangedEventArgs limitDatePropertyChangedArgs = new PropertyChangedEventArgs(limitDatePropertyName);
        private static PropertyChangingEventArgs limitIDPropertyChangingArgs = new PropertyChangingEventArgs(limitIDPropertyName);
        private static PropertyChangedEventArgs limitIDPropertyChangedArgs = new PropertyChangedEventArgs(limitIDPropertyName);
        private static PropertyChangingEventArgs userIDPropertyChangingArgs = new PropertyChangingEventArgs(userIDPropertyName);
        private static PropertyChangedEventArgs userIDPropertyChangedArgs = new PropertyChangedEventArgs(userIDPropertyName);
        private static PropertyChangingEventArgs requestDatePropertyChangingArgs = new PropertyChangingEventArgs(requestDatePropertyName);
        private static PropertyChangedEventArgs requestDatePropertyChangedArgs = new PropertyChangedEventArgs(requestDatePropertyName);
        /// <summary>
        /// A null property name tells data-binding listeners that every property may have changed;
        /// AcceptChanges and RejectChanges use this pair because they touch all six fields at once.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        
        /// <summary>
        /// Template that ToString fills with property values; the same string becomes the
        /// descriptor's DisplayFormat, so each brace name must match a public property here or
        /// ToString falls back to its error text.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {LimitDate}, {LimitID}, {RequestDate}, {TotalID}, {UserID}";
        
        /// <summary>
        /// Wrapper holding the ID column value and its change state; every member that reads,
        /// writes, compares or serializes ID goes through this field.
        /// </summary>
        private EditableValue<long> idValue;
		
        private EditableValue<long> totalIDValue;
		
        private EditableValue<System.DateTime> limitDateValue;
		
        private EditableValue<long> limitIDValue;
		
        private EditableValue<long> userIDValue;
		
        private EditableValue<System.DateTime> requestDateValue;
		
		/// <summary>
		/// Backing delegates for the two events; they are replaced as a whole by the
		/// compare-and-swap loops in the event accessors and may be null when nobody is subscribed.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;
		
		private PropertyChangingEventHandler propertyChanging;
		
		/// <summary>
		/// Flag exposed through Saved and carried through serialization under key "S"; nothing in
		/// this class reads it for its own logic.
		/// </summary>
		private bool saved;
		
		/// <summary>
		/// Flag exposed only through the explicit IEntity.Initialized and serialized under key "I";
		/// the copy constructor leaves it false.
		/// </summary>
		private bool initialized;
		
		/// <summary>
		/// Invokes subscribers with the supplied args; the null check makes raising with no
		/// subscribers a no-op.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (propertyChanged != null)
			{
				propertyChanged(this, args);
			}
		}
		
		/// <summary>
		/// Counterpart for the "before" notification, called by setters just before the wrapped
		/// value is overwritten.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (propertyChanging != null)
			{
				propertyChanging(this, args);
			}
		}
		
		/// <summary>
        /// Identity.
		/// </summary>
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[LocalizedDisplayName(typeof(TotalLimitQueueItem), "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_ID")]
		[Browsable(true)]
		public long ID
		{
			get
			{
				return this.idValue.Value;
			}
			set
			{
				// Events fire only when NotEqualsTo reports a difference. Assigning ID = 5 when it
				// already holds 5 skips both the events and the write, and listeners see Changing
				// strictly before the store and Changed strictly after it.
				if (this.idValue.NotEqualsTo(value))
				{
                    this.OnPropertyChanging(idPropertyChangingArgs);
					this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
        /// Total identity.
		/// </summary>
		[Column(Name="TOTAL_OBJ_ID", CanBeNull=false)]
		[LocalizedDisplayName(typeof(TotalLimitQueueItem), "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_TotalID")]
		[Browsable(true)]
		public long TotalID
		{
			get
			{
				return this.totalIDValue.Value;
			}
			set
			{
				// Same guard-notify-store-notify pattern as ID; the other four setters repeat it
				// for their own wrapper and cached args.
				if (this.totalIDValue.NotEqualsTo(value))
				{
                    this.OnPropertyChanging(totalIDPropertyChangingArgs);
					this.totalIDValue.Value = value;
                    this.OnPropertyChanged(totalIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
        /// Limit date.
		/// </summary>
		[Column(Name="LIMIT_DT", CanBeNull=false)]
		[LocalizedDisplayName(typeof(TotalLimitQueueItem), "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_LimitDate")]
		[Browsable(true)]
		public System.DateTime LimitDate
		{
			get
			{
				return this.limitDateValue.Value;
			}
			set
			{
				// DateTime values go through the same NotEqualsTo check, so the equality used to
				// suppress events is whatever EditableValue<DateTime> applies.
				if (this.limitDateValue.NotEqualsTo(value))
				{
                    this.OnPropertyChanging(limitDatePropertyChangingArgs);
					this.limitDateValue.Value = value;
                    this.OnPropertyChanged(limitDatePropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
        /// Limit document identity.
		/// </summary>
		[Column(Name="LIMIT_ID", CanBeNull=false)]
		[LocalizedDisplayName(typeof(TotalLimitQueueItem), "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_LimitID")]
		[Browsable(true)]
		public long LimitID
		{
			get
			{
				return this.limitIDValue.Value;
			}
			set
			{
				if (this.limitIDValue.NotEqualsTo(value))
				{
                    this.OnPropertyChanging(limitIDPropertyChangingArgs);
					this.limitIDValue.Value = value;
                    this.OnPropertyChanged(limitIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
        /// User identity.
		/// </summary>
		[Column(Name="USER_ID", CanBeNull=false)]
		[LocalizedDisplayName(typeof(TotalLimitQueueItem), "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_UserID")]
		[Browsable(true)]
		public long UserID
		{
			get
			{
				return this.userIDValue.Value;
			}
			set
			{
				if (this.userIDValue.NotEqualsTo(value))
				{
                    this.OnPropertyChanging(userIDPropertyChangingArgs);
					this.userIDValue.Value = value;
                    this.OnPropertyChanged(userIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
        /// Request date.
		/// </summary>
		[Column(Name="REQUEST_DT", CanBeNull=false)]
		[LocalizedDisplayName(typeof(TotalLimitQueueItem), "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_RequestDate")]
		[Browsable(true)]
		public System.DateTime RequestDate
		{
			get
			{
				return this.requestDateValue.Value;
			}
			set
			{
				if (this.requestDateValue.NotEqualsTo(value))
				{
                    this.OnPropertyChanging(requestDatePropertyChangingArgs);
					this.requestDateValue.Value = value;
                    this.OnPropertyChanged(requestDatePropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Per-field change flags read straight from the wrapper; IsPropertyChanged maps a property
		/// name onto these, and IsChanged ORs all six of them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			get
			{
				return this.idValue.IsChanged;
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTotalIDChanged
		{
			get
			{
				return this.totalIDValue.IsChanged;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsLimitDateChanged
		{
			get
			{
				return this.limitDateValue.IsChanged;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsLimitIDChanged
		{
			get
			{
				return this.limitIDValue.IsChanged;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsUserIDChanged
		{
			get
			{
				return this.userIDValue.IsChanged;
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRequestDateChanged
		{
			get
			{
				return this.requestDateValue.IsChanged;
			}
		}
		
		// BEGIN Constructors
		public TotalLimitQueueItem()
		{
            // Each wrapper starts as its default struct value; the copy constructor chains here
            // before it overwrites the fields.
            this.idValue = default(EditableValue<long>);
            this.totalIDValue = default(EditableValue<long>);
            this.limitDateValue = default(EditableValue<System.DateTime>);
            this.limitIDValue = default(EditableValue<long>);
            this.userIDValue = default(EditableValue<long>);
            this.requestDateValue = default(EditableValue<System.DateTime>);
        }
		
		/// <summary>
		/// Builds a fresh wrapper from each of the other item's wrappers, so the copy carries
		/// whatever value and change state EditableValue's copy constructor passes over. Saved and
		/// Initialized are not copied and stay false.
		/// </summary>
		public TotalLimitQueueItem(TotalLimitQueueItem other) : 
				this()
		{
			// A null source leaves the object as the parameterless constructor made it, rather
			// than throwing.
			if (other != null)
			{
				this.idValue = new EditableValue<long>(other.idValue);
				this.totalIDValue = new EditableValue<long>(other.totalIDValue);
				this.limitDateValue = new EditableValue<System.DateTime>(other.limitDateValue);
				this.limitIDValue = new EditableValue<long>(other.limitIDValue);
				this.userIDValue = new EditableValue<long>(other.userIDValue);
				this.requestDateValue = new EditableValue<System.DateTime>(other.requestDateValue);
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected TotalLimitQueueItem(
				SerializationInfo info, 
				StreamingContext context)
		{
			// Reads the flags under the same keys GetObjectData writes; a missing key makes
			// SerializationInfo throw, so the key names must stay in step with the writer.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// Each wrapper is read with a StreamingContext whose Context is its position, 0 for ID
			// up to 5 for RequestDate. These numbers mirror GetObjectData field for field and must
			// be kept identical when a field is added or reordered.
			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
        
			this.totalIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
        
			this.limitDateValue = new EditableValue<System.DateTime>(info, new StreamingContext(context.State, 2));
        
			this.limitIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
        
			this.userIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
        
			this.requestDateValue = new EditableValue<System.DateTime>(info, new StreamingContext(context.State, 5));
        
		}
		
		/// <summary>
		/// Explicit ISerializable implementation: writes the two flags, then lets each wrapper add
		/// its own entries, tagging each one with the same position index the deserializing
		/// constructor expects.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
        
			this.totalIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
        
			this.limitDateValue.GetObjectData(info, new StreamingContext(context.State, 2));
        
			this.limitIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
        
			this.userIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
        
			this.requestDateValue.GetObjectData(info, new StreamingContext(context.State, 5));
        
		}
		// END Constructors		
		
		object ICloneable.Clone()
		{
			// Clone goes through the copy constructor, so the clone gets its own wrappers but not
			// the Saved and Initialized flags.
			return new TotalLimitQueueItem(this);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// The IsChanged guard means an unchanged item raises no events. When something has
			// changed, a single all-properties notification wraps the six per-field rejections
			// instead of six separate ones.
			if (this.IsChanged)
			{
                // Listeners are told before any field is reverted, and the Changed event follows
                // only after all six are done, so they never observe a half-reverted item.
                this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.totalIDValue.RejectChanges();
				this.limitDateValue.RejectChanges();
				this.limitIDValue.RejectChanges();
				this.userIDValue.RejectChanges();
				this.requestDateValue.RejectChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges: nothing happens unless a field is changed, and then all six
			// wrappers accept together between one Changing and one Changed notification.
			if (this.IsChanged)
			{
                this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.AcceptChanges();
				this.totalIDValue.AcceptChanges();
				this.limitDateValue.AcceptChanges();
				this.limitIDValue.AcceptChanges();
				this.userIDValue.AcceptChanges();
				this.requestDateValue.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// Uses the non-short-circuit | so every wrapper's IsChanged getter runs; the
				// result is true if any single field reports a change.
				return this.idValue.IsChanged | this.totalIDValue.IsChanged | this.limitDateValue.IsChanged | this.limitIDValue.IsChanged | this.userIDValue.IsChanged | this.requestDateValue.IsChanged;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Forwards the IEditableObject call to each wrapper. No property events are raised
			// here or in CancelEdit and EndEdit, so bound views learn of a cancelled edit only
			// through whatever EditableValue does.
			this.idValue.BeginEdit();
			this.totalIDValue.BeginEdit();
			this.limitDateValue.BeginEdit();
			this.limitIDValue.BeginEdit();
			this.userIDValue.BeginEdit();
			this.requestDateValue.BeginEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Cancels the pending edit on each wrapper in declaration order, with no notification
			// to listeners.
			this.idValue.CancelEdit();
			this.totalIDValue.CancelEdit();
			this.limitDateValue.CancelEdit();
			this.limitIDValue.CancelEdit();
			this.userIDValue.CancelEdit();
			this.requestDateValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Commits the pending edit on each wrapper, again without raising PropertyChanged.
			this.idValue.EndEdit();
			this.totalIDValue.EndEdit();
			this.limitDateValue.EndEdit();
			this.limitIDValue.EndEdit();
			this.userIDValue.EndEdit();
			this.requestDateValue.EndEdit();
		}
		
        public event PropertyChangedEventHandler PropertyChanged
		{
			add
            {
                // Lock-free subscribe: combine the current delegate with the new handler and
                // publish it only if the field still holds the delegate that was read. If another
                // thread changed it meanwhile, CompareExchange returns the newer value and the
                // loop retries with it.
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)System.Delegate.Combine(handler2, value);
                    // CompareExchange returns what the field held before the attempt; equality
                    // with handler2 means the swap took effect and the loop ends.
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, handler3, handler2);
                }
                while ((object)handler != (object)handler2);
            }
            remove
            {
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Delegate.Remove returns the list without the last occurrence of the handler,
                    // or null when it was the only one; removing a handler that was never added
                    // leaves the list unchanged.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, handler3, handler2);
                }
                while ((object)handler != (object)handler2);
            }
		}
        
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
            {
                // Same compare-and-swap retry loop as PropertyChanged, applied to the
                // PropertyChanging delegate.
                PropertyChangingEventHandler handler = propertyChanging;
                PropertyChangingEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangingEventHandler handler3 = (PropertyChangingEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref propertyChanging, handler3, handler2);
                }
                while ((object)handler != (object)handler2);
            }
            remove
            {
                PropertyChangingEventHandler handler = propertyChanging;
                PropertyChangingEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangingEventHandler handler3 = (PropertyChangingEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref propertyChanging, handler3, handler2);
                }
                while ((object)handler != (object)handler2);
            }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			get
			{
				return this.saved;
			}
			set
			{
				// Plain flag with no notification and no effect on IsChanged; callers own its
				// meaning.
				this.saved = value;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			// Explicit interface property, so it is reachable only through an IEntity reference.
			get
			{
				return this.initialized;
			}
			set
			{
				this.initialized = value;
			}
		}

		/// <summary>
		/// Name-based access for generic code such as the class descriptor's consumers. Reads box
		/// the value; writes go through SetPropertyValue, which stores straight into the wrapper.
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

		public bool IsPropertyChanged(string propertyName)
		{
			// Maps a property name onto its per-field change flag. Names are matched
			// case-sensitively, and a null or unknown name falls to the default branch.
			switch (propertyName)
			{    
                case idPropertyName			: return this.IsIDChanged;
                case totalIDPropertyName			: return this.IsTotalIDChanged;
                case limitDatePropertyName			: return this.IsLimitDateChanged;
                case limitIDPropertyName			: return this.IsLimitIDChanged;
                case userIDPropertyName			: return this.IsUserIDChanged;
                case requestDatePropertyName			: return this.IsRequestDateChanged;

				// Unknown names throw instead of returning false, so callers must pass one of the
				// six property-name constants.
				default						: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{    
                // Returns the wrapped value boxed as object, a long or a DateTime depending on the
                // field.
                case idPropertyName			: return this.idValue.Value;
                case totalIDPropertyName			: return this.totalIDValue.Value;
                case limitDatePropertyName			: return this.limitDateValue.Value;
                case limitIDPropertyName			: return this.limitIDValue.Value;
                case userIDPropertyName			: return this.userIDValue.Value;
                case requestDatePropertyName			: return this.requestDateValue.Value;

				default						: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{    
                // Unlike the typed setters, these assignments skip the NotEqualsTo check and raise
                // neither PropertyChanging nor PropertyChanged.
                case idPropertyName			: 
					// Unboxing cast: the value must be a boxed long exactly. A boxed int throws
					// InvalidCastException, and null throws NullReferenceException.
					this.idValue.Value = (System.Int64)value;
					break;
                case totalIDPropertyName			: 
					this.totalIDValue.Value = (System.Int64)value;
					break;
                case limitDatePropertyName			: 
					// Same unboxing rule for the DateTime fields: only a boxed DateTime is
					// accepted.
					this.limitDateValue.Value = (System.DateTime)value;
					break;
                case limitIDPropertyName			: 
					this.limitIDValue.Value = (System.Int64)value;
					break;
				case userIDPropertyName		: 
					this.userIDValue.Value = (System.Int64)value;
					break;
				case requestDatePropertyName		: 
					this.requestDateValue.Value = (System.DateTime)value;
					break;

				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		public override bool Equals(object other)
		{
			// The as-cast turns any object that is not a TotalLimitQueueItem, or null, into null,
			// which the typed overload answers with false.
			return this.Equals(other as TotalLimitQueueItem);
		}
		
		public bool Equals(TotalLimitQueueItem other)
		{
			// Null is unequal; the item is otherwise compared field by field through each
			// wrapper's Equals, stopping at the first mismatch.
			if (other == null)
			{
				return false;
			}
			// Equality is decided by the wrapper's Equals, so whether change state as well as
			// value takes part depends on EditableValue; GetHashCode uses the same six wrappers so
			// the two stay consistent.
			if (!other.idValue.Equals(this.idValue)) return false;
			
			if (!other.totalIDValue.Equals(this.totalIDValue)) return false;
			
			if (!other.limitDateValue.Equals(this.limitDateValue)) return false;
			
			if (!other.limitIDValue.Equals(this.limitIDValue)) return false;
			
			if (!other.userIDValue.Equals(this.userIDValue)) return false;
			
			if (!other.requestDateValue.Equals(this.requestDateValue)) return false;
			
			return true;
		}
		
		public override int GetHashCode()
		{
			// XORs a fixed seed with each wrapper's hash. XOR is order-insensitive, so two items
			// whose field hashes are permutations of each other collide; that is allowed, because
			// equal items still hash alike.
			return 19088743 ^ 
                    this.idValue.GetHashCode() ^
                        this.totalIDValue.GetHashCode() ^
                        this.limitDateValue.GetHashCode() ^
                        this.limitIDValue.GetHashCode() ^
                        this.userIDValue.GetHashCode() ^
                        this.requestDateValue.GetHashCode();
		}
		
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                // Returns the static descriptor, which is rebuilt on every read, so two reads give
                // different descriptor objects.
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Exported through MEF under the "AllDescriptors" contract, letting a composition
        /// container gather this descriptor together with the others exported under that name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Assembles table metadata from the same constants the properties use. The
                // captions are looked up through ResourceHelper on each call, so they follow the
                // resources available at the moment of the call.
                var classDescriptor = new ClassDescriptor
                {
                    Name = "TotalLimitQueueItem",
                    Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem"),
                    Type = typeof(TotalLimitQueueItem),
                    ImplementedInterfaces = new List<string>(),
                    TableName = "KERNEL.TOTAL_LIMIT_DECREASE_QUEUE",
                    MapObjectName = "KERNEL.TOTAL_LIMIT_DECREASE_QUEUE",
                    Comments =  "Total limit decrease queue.",
                    Guid = new System.Guid("1affb279-97c9-0ed4-85f2-6a1e82f3bd08"),
                    DisplayFormat = ValueDisplayFormat,
                    FilterProperties = new List<string>
                    {
                        idPropertyName,
                        totalIDPropertyName,
                        limitDatePropertyName,
                        limitIDPropertyName,
                        userIDPropertyName,
                        requestDatePropertyName
                    },
                    IsKernel = true,
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<ScalarPropertyDescriptor>
                    {
					new ScalarPropertyDescriptor
					{
                        // One scalar descriptor per mapped column, in the same order as the
                        // properties. ColumnName, IsRequired and IsPrimaryKey repeat what the
                        // Column attributes on the properties state and must be edited alongside
                        // them.
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_ID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
                        ColumnName = "ID",
                        DefaultValue = string.Empty,
                        Comments = "Identity.",
                        StringSize = 0,
						IsRequired = true, 
						IsPrimaryKey = true
					},
					new ScalarPropertyDescriptor
					{
                        Name = totalIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_TotalID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
                        ColumnName = "TOTAL_OBJ_ID",
                        DefaultValue = string.Empty,
                        Comments = "Total identity.",
                        StringSize = 0,
						IsRequired = true, 
						IsPrimaryKey = false
					},
					new ScalarPropertyDescriptor
					{
                        Name = limitDatePropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_LimitDate"),
						Type = Ultima.ClassDescriptors.PropertyTypes.DateTime,
                        ColumnName = "LIMIT_DT",
                        DefaultValue = string.Empty,
                        Comments = "Limit date.",
                        StringSize = 0,
						IsRequired = true, 
						IsPrimaryKey = false
					},
					new ScalarPropertyDescriptor
					{
                        Name = limitIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_LimitID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
                        ColumnName = "LIMIT_ID",
                        DefaultValue = string.Empty,
                        Comments = "Limit document identity.",
                        StringSize = 0,
						IsRequired = true, 
						IsPrimaryKey = false
					},
					new ScalarPropertyDescriptor
					{
                        Name = userIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_UserID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Integer,
                        ColumnName = "USER_ID",
                        DefaultValue = string.Empty,
                        Comments = "User identity.",
                        StringSize = 0,
						IsRequired = true, 
						IsPrimaryKey = false
					},
					new ScalarPropertyDescriptor
					{
                        Name = requestDatePropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_RequestDate"),
						Type = Ultima.ClassDescriptors.PropertyTypes.DateTime,
                        ColumnName = "REQUEST_DT",
                        DefaultValue = string.Empty,
                        Comments = "Request date.",
                        StringSize = 0,
						IsRequired = true, 
						IsPrimaryKey = false
					}
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
					new LookupPropertyDescriptor
					{
                        // Every lookup entry carries ID 0 and no comment; only the name and a
                        // caption key distinct from the scalar caption differ between entries.
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_Lookup__ID"),
                        Comments = null
                    },
					new LookupPropertyDescriptor
					{
                        ID = 0,
                        Name = totalIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_Lookup__TotalID"),
                        Comments = null
                    },
					new LookupPropertyDescriptor
					{
                        ID = 0,
                        Name = limitDatePropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_Lookup__LimitDate"),
                        Comments = null
                    },
					new LookupPropertyDescriptor
					{
                        ID = 0,
                        Name = limitIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_Lookup__LimitID"),
                        Comments = null
                    },
					new LookupPropertyDescriptor
					{
                        ID = 0,
                        Name = userIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_Lookup__UserID"),
                        Comments = null
                    },
					new LookupPropertyDescriptor
					{
                        ID = 0,
                        Name = requestDatePropertyName,
                        Caption = ResourceHelper.GetString(typeof(TotalLimitQueueItem).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimitQueueItem_Lookup__RequestDate"),
                        Comments = null
                    }
                    }    
                };
                return classDescriptor;
            }
        }

        public override string ToString()
        {
            try
            {
                // FormatWith fills the brace placeholders in ValueDisplayFormat from this item's
                // properties, giving something like the six values joined by commas in the order
                // ID, LimitDate, LimitID, RequestDate, TotalID, UserID.
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // Only a FormatException is caught; it is written to the trace listeners, and the
                // returned text explains the failure instead of propagating it, so ToString does
                // not throw from a bad placeholder.
                Trace.WriteLine(ex.ToString());
                return "TotalLimitQueueItem.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }    
    }
}
