/*
 * Represents one row of the database's V$SESSION view as an editable entity. Each of its eight
 * column values lives in an EditableValue wrapper that tracks changes. Typed property setters
 * raise PropertyChanging, write the wrapper, then raise PropertyChanged, and they do this only
 * when the wrapper reports a different value. The string-keyed accessors and the per-property
 * changed flags reach the same wrappers through a shared set of name constants. Accept, reject,
 * begin/cancel/end edit, copying, equality, hashing and binary serialization all walk the same
 * eight fields in the same fixed order, and a static descriptor publishes the class, its columns
 * and its lookups as metadata.
 */
namespace Ultima.Metadata
{
#pragma warning disable 1591
	
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Text;
	using System.Xml.Serialization;
	
	using Ultima;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;
	using Ultima.Metadata;

	/// <summary>
	/// Oracle session.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession")]
	[global::System.Data.Linq.Mapping.Table(Name="V$SESSION")]
	public class OracleSession : IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<OracleSession>
	{
		/// <summary>
		/// Property-name constants are used in four places: as switch labels in the by-name
		/// accessors, as the names in the cached event args, and as the Name of each scalar, filter
		/// and lookup descriptor. They must stay compile-time constants for the switch statements
		/// to compile. They must also match the public property names exactly, because callers pass
		/// those names in and the comparison is ordinal and case-sensitive.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string actionPropertyName = "Action";
		private const string clientInfoPropertyName = "ClientInfo";
		private const string clientIdentifierPropertyName = "ClientIdentifier";
		private const string modulePropertyName = "Module";
		private const string statusPropertyName = "Status";
		private const string blockingSessionPropertyName = "BlockingSession";
		private const string serialPropertyName = "Serial";
		
		/// <summary>
		/// Metadata. StringFormat for display of this class instance.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {Action}, {BlockingSession}, {ClientIdentifier}, {ClientInfo}, {Module}, {Serial}, {Status}";

		
		/// <summary>
		/// Each backing field wraps one column's current value together with whatever change and
		/// edit state EditableValue keeps. The getters, setters, changed flags, edit methods and
		/// serialization all delegate to these eight wrappers.
		/// </summary>
		private EditableValue<long> idValue;
		
		private EditableValue<string> actionValue;
		
		private EditableValue<string> clientInfoValue;
		
		private EditableValue<string> clientIdentifierValue;
		
		private EditableValue<string> moduleValue;
		
		private EditableValue<string> statusValue;
		
		/// <summary>
		/// The two nullable fields hold BLOCKING_SESSION and SERIAL#, whose columns are declared
		/// CanBeNull. The by-name setter therefore casts these two to long? and not to long.
		/// </summary>
		private EditableValue<long?> blockingSessionValue;
		
		private EditableValue<long?> serialValue;
		
		/// <summary>
		/// Session identity.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="SID", CanBeNull=false)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession_ID")]
		public long ID
		{
			get
			{
				// Reads the wrapper's current value with no side effects; no change event is
				// raised on reads.
				return this.idValue.Value;
			}
			set
			{
				// Every typed setter follows the same three steps: compare through NotEqualsTo,
				// raise PropertyChanging, store, then raise PropertyChanged. Assigning the value
				// already held raises no events at all. Listeners see the old value during
				// Changing and the new one during Changed, so the order of these calls matters.
				if (this.idValue.NotEqualsTo(value))
				{
					// The event args are cached static instances, so no allocation happens per
					// assignment. The same args object is passed to every listener and to every
					// OracleSession instance.
					this.OnPropertyChanging(idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Action.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="ACTION", CanBeNull=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession_Action")]
		public string Action
		{
			get
			{
				return this.actionValue.Value;
			}
			set
			{
				// String columns use the same guarded pattern. Whether null and an empty string
				// count as different here depends on NotEqualsTo in EditableValue.
				if (this.actionValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(actionPropertyChangingArgs);
					this.actionValue.Value = value;
					this.OnPropertyChanged(actionPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Client info.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="CLIENT_INFO", CanBeNull=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession_ClientInfo")]
		public string ClientInfo
		{
			get
			{
				return this.clientInfoValue.Value;
			}
			set
			{
				if (this.clientInfoValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(clientInfoPropertyChangingArgs);
					this.clientInfoValue.Value = value;
					this.OnPropertyChanged(clientInfoPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Client identifier.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="CLIENT_IDENTIFIER", CanBeNull=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession_ClientIdentifier")]
		public string ClientIdentifier
		{
			get
			{
				return this.clientIdentifierValue.Value;
			}
			set
			{
				if (this.clientIdentifierValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(clientIdentifierPropertyChangingArgs);
					this.clientIdentifierValue.Value = value;
					this.OnPropertyChanged(clientIdentifierPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Module.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="MODULE", CanBeNull=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession_Module")]
		public string Module
		{
			get
			{
				return this.moduleValue.Value;
			}
			set
			{
				if (this.moduleValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(modulePropertyChangingArgs);
					this.moduleValue.Value = value;
					this.OnPropertyChanged(modulePropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Status.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="STATUS", CanBeNull=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession_Status")]
		public string Status
		{
			get
			{
				return this.statusValue.Value;
			}
			set
			{
				if (this.statusValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(statusPropertyChangingArgs);
					this.statusValue.Value = value;
					this.OnPropertyChanged(statusPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Blocking session.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="BLOCKING_SESSION", CanBeNull=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession_BlockingSession")]
		public long? BlockingSession
		{
			get
			{
				return this.blockingSessionValue.Value;
			}
			set
			{
				// For the nullable column, a change from null to a number or back also goes
				// through NotEqualsTo. Assigning null when the value is already null raises no
				// events.
				if (this.blockingSessionValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(blockingSessionPropertyChangingArgs);
					this.blockingSessionValue.Value = value;
					this.OnPropertyChanged(blockingSessionPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Serial.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="SERIAL#", CanBeNull=true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(OracleSession), "Ultima.Metadata.Classes.Resources", "OracleSession_Serial")]
		public long? Serial
		{
			get
			{
				return this.serialValue.Value;
			}
			set
			{
				if (this.serialValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(serialPropertyChangingArgs);
					this.serialValue.Value = value;
					this.OnPropertyChanged(serialPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Track changes of ID.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			// Each Is...Changed flag forwards the IsChanged state of a single wrapper.
			// IsPropertyChanged dispatches to these flags by name, and the object-level IsChanged
			// ORs all eight together.
			get
			{
				return this.idValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Track changes of Action.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsActionChanged
		{
			get
			{
				return this.actionValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Track changes of ClientInfo.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsClientInfoChanged
		{
			get
			{
				return this.clientInfoValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Track changes of ClientIdentifier.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsClientIdentifierChanged
		{
			get
			{
				return this.clientIdentifierValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Track changes of Module.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsModuleChanged
		{
			get
			{
				return this.moduleValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Track changes of Status.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsStatusChanged
		{
			get
			{
				return this.statusValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Track changes of BlockingSession.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsBlockingSessionChanged
		{
			get
			{
				return this.blockingSessionValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Track changes of Serial.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsSerialChanged
		{
			get
			{
				return this.serialValue.IsChanged;
			}
		}
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OracleSession"/> class.
		/// </summary>
		public OracleSession()
		{
			// Sets every backing field to its type's default. With no other input, a new instance
			// starts from these defaults.
			this.idValue = default(EditableValue<long>);
			this.actionValue = default(EditableValue<string>);
			this.clientInfoValue = default(EditableValue<string>);
			this.clientIdentifierValue = default(EditableValue<string>);
			this.moduleValue = default(EditableValue<string>);
			this.statusValue = default(EditableValue<string>);
			this.blockingSessionValue = default(EditableValue<long?>);
			this.serialValue = default(EditableValue<long?>);

		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OracleSession"/> class as a copy of another instance.
		/// </summary>
		/// <param name="other">The instance to copy.</param>
		public OracleSession(OracleSession other)
			: this()
		{
			// A null source is accepted and leaves the defaults from this() in place, so copying
			// null yields the same result as the parameterless constructor.
			if (other != null)
			{
				// Builds a new wrapper from the source's wrapper for each of the eight columns.
				// Only these fields are copied: saved and initialized are not copied and keep
				// their default false. A clone made through ICloneable therefore reports Saved as
				// false even when its source was saved.
				this.idValue = new EditableValue<long>(other.idValue);
				this.actionValue = new EditableValue<string>(other.actionValue);
				this.clientInfoValue = new EditableValue<string>(other.clientInfoValue);
				this.clientIdentifierValue = new EditableValue<string>(other.clientIdentifierValue);
				this.moduleValue = new EditableValue<string>(other.moduleValue);
				this.statusValue = new EditableValue<string>(other.statusValue);
				this.blockingSessionValue = new EditableValue<long?>(other.blockingSessionValue);
				this.serialValue = new EditableValue<long?>(other.serialValue);
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OracleSession"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected OracleSession(SerializationInfo info, StreamingContext context)
		{
			// Reads the two flags from the keys "S" and "I", which GetObjectData writes. No null
			// check is made on info, so a null argument fails on this first line.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			
			// Each wrapper is restored from the same SerializationInfo, with a distinct number
			// from 0 to 7 in the context's additional slot. That number must pair with the same
			// field that GetObjectData used for it. Swapping two indexes here or there would put
			// one column's stored data into another column.
			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			this.actionValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			this.clientInfoValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			this.clientIdentifierValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			this.moduleValue = new EditableValue<string>(info, new StreamingContext(context.State, 4));
			this.statusValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
			this.blockingSessionValue = new EditableValue<long?>(info, new StreamingContext(context.State, 6));
			this.serialValue = new EditableValue<long?>(info, new StreamingContext(context.State, 7));
		}
		
		/// <summary>
		/// Populate object data 
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the saved and initialized flags first, under the short keys that the
			// deserializing constructor reads back.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			
			// Each wrapper writes its own entries into the shared info, told apart only by the
			// index placed in the context. Keep these 0 to 7 assignments identical to those in the
			// deserializing constructor.
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			
			this.actionValue.GetObjectData(info, new StreamingContext(context.State, 1));
			
			this.clientInfoValue.GetObjectData(info, new StreamingContext(context.State, 2));
			
			this.clientIdentifierValue.GetObjectData(info, new StreamingContext(context.State, 3));
			
			this.moduleValue.GetObjectData(info, new StreamingContext(context.State, 4));
			
			this.statusValue.GetObjectData(info, new StreamingContext(context.State, 5));
			
			this.blockingSessionValue.GetObjectData(info, new StreamingContext(context.State, 6));
			
			this.serialValue.GetObjectData(info, new StreamingContext(context.State, 7));
		}
		
		/// <summary>
		/// Clone this object instance via the copy constructor.
		/// </summary>
		/// <returns>A new instance of this object.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		object ICloneable.Clone()
		{
			// Clone relies entirely on the copy constructor, so any new field must be added there
			// for clones to carry it.
			return new OracleSession(this);
		}
		/// <summary>
		/// Revert all properties to their original values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			
			
			// Does nothing, and raises no events, when no wrapper reports a change, so calling it
			// on an unchanged object has no visible effect.
			if (IsChanged)
			{
				// Uses the args with a null property name, which by the INotifyPropertyChanged
				// convention tells listeners that all properties may change. One pair of events
				// covers all eight rollbacks, and no per-property events are raised.
				OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.actionValue.RejectChanges();
				this.clientInfoValue.RejectChanges();
				this.clientIdentifierValue.RejectChanges();
				this.moduleValue.RejectChanges();
				this.statusValue.RejectChanges();
				this.blockingSessionValue.RejectChanges();
				this.serialValue.RejectChanges();
				
				// Raised only after every wrapper has rolled back, so a listener that reads any
				// property sees the fully restored state.
				OnPropertyChanged(allPropertiesChangedArgs);
			}
#pragma warning restore 1591
			
		}
		/// <summary>
		/// Set the changed state of this object to false; assume that this object is unchanged. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			
			// Same guard as RejectChanges: an unchanged object raises no events. The events are
			// raised here even though the current values stay as they are; only the changed state
			// is cleared.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				// Each wrapper takes its current value as the new baseline. Afterwards IsChanged
				// is false until a later setter stores a different value.
				this.idValue.AcceptChanges();
				this.actionValue.AcceptChanges();
				this.clientInfoValue.AcceptChanges();
				this.clientIdentifierValue.AcceptChanges();
				this.moduleValue.AcceptChanges();
				this.statusValue.AcceptChanges();
				this.blockingSessionValue.AcceptChanges();
				this.serialValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether one or more properties of this object instance changed state in any way.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// True when at least one of the eight wrappers reports a change. The || chain
				// stops at the first changed field, so later wrappers are not queried once one is
				// found.
				return (this.idValue.IsChanged || this.actionValue.IsChanged || this.clientInfoValue.IsChanged || this.clientIdentifierValue.IsChanged || this.moduleValue.IsChanged || this.statusValue.IsChanged || this.blockingSessionValue.IsChanged || this.serialValue.IsChanged);
			}
		}
		#endregion
		#region EditableObject
#pragma warning disable 1591
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Starts an edit on every wrapper in field order. Unlike the setters, these
			// IEditableObject methods raise no PropertyChanging or PropertyChanged events.
			this.idValue.BeginEdit();
			this.actionValue.BeginEdit();
			this.clientInfoValue.BeginEdit();
			this.clientIdentifierValue.BeginEdit();
			this.moduleValue.BeginEdit();
			this.statusValue.BeginEdit();
			this.blockingSessionValue.BeginEdit();
			this.serialValue.BeginEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Forwards the cancel to each wrapper. Whatever it restores is not announced to
			// listeners, because no change events are raised here.
			this.idValue.CancelEdit();
			this.actionValue.CancelEdit();
			this.clientInfoValue.CancelEdit();
			this.clientIdentifierValue.CancelEdit();
			this.moduleValue.CancelEdit();
			this.statusValue.CancelEdit();
			this.blockingSessionValue.CancelEdit();
			this.serialValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Forwards the commit to each wrapper, again without raising change events.
			this.idValue.EndEdit();
			this.actionValue.EndEdit();
			this.clientInfoValue.EndEdit();
			this.clientIdentifierValue.EndEdit();
			this.moduleValue.EndEdit();
			this.statusValue.EndEdit();
			this.blockingSessionValue.EndEdit();
			this.serialValue.EndEdit();
		}
#pragma warning restore 1591
		#endregion
		#region OnPropertyChanged Infrastructure
		/// <summary>
		/// Notify clients that a property has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// Raising the event is a no-op when no handler is attached, so objects with no
			// listeners pay only this null check.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}
		
		/// <summary>
		/// Notify clients that a property will change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// Same pattern for the before-change event. It is raised ahead of the store in every
			// setter and ahead of the bulk accept and reject.
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}
		#endregion
		#region Extension Points
		#region SaveExtensions
#pragma warning disable 1591

		/// <summary>
		/// Plain flag with no change tracking. It is carried through binary serialization under "S"
		/// but is not copied by the copy constructor.
		/// </summary>
		private bool saved;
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
				saved = value;
			}
		}
		
		/// <summary>
		/// Backing value for IEntity.Initialized. Because that property is implemented explicitly,
		/// it can only be reached through an IEntity reference. It is serialized under "I".
		/// </summary>
		private bool initialized;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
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
		#endregion
		/// <summary>
		/// Enable reporting of changed properties.
		/// </summary>
		/// <param name="propertyName">The name of the property to test for changes.</param>
		/// <returns>Whether the specific property was changed.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// Maps a property name to its single-field changed flag. The match is exact and
			// ordinal, so "id" or "Id" does not hit idPropertyName.
			switch (propertyName)
			{
				case idPropertyName:
					return IsIDChanged;
				
				case actionPropertyName:
					return IsActionChanged;
				
				case clientInfoPropertyName:
					return IsClientInfoChanged;
				
				case clientIdentifierPropertyName:
					return IsClientIdentifierChanged;
				
				case modulePropertyName:
					return IsModuleChanged;
				
				case statusPropertyName:
					return IsStatusChanged;
				
				case blockingSessionPropertyName:
					return IsBlockingSessionChanged;
				
				case serialPropertyName:
					return IsSerialChanged;
				
			// Any name outside the eight constants, including null or an empty string, throws
			// instead of returning false, so callers must pass only known names.
			default:
				throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Enable get of properties by name.
		/// </summary>
		/// <param name="propertyName">The name of the property to get.</param>
		/// <returns>The value of the property.</returns>
		private object GetPropertyValue(string propertyName)
		{
		 	// Returns the raw wrapper value boxed as object: a long for ID, a nullable long or
		 	// null for the two numeric nullable columns, and a string or null for the rest.
		 	switch (propertyName)
			{
				case idPropertyName:
					return this.idValue.Value;
				
				case actionPropertyName:
					return this.actionValue.Value;
				
				case clientInfoPropertyName:
					return this.clientInfoValue.Value;
				
				case clientIdentifierPropertyName:
					return this.clientIdentifierValue.Value;
				
				case modulePropertyName:
					return this.moduleValue.Value;
				
				case statusPropertyName:
					return this.statusValue.Value;
				
				case blockingSessionPropertyName:
					return this.blockingSessionValue.Value;
				
				case serialPropertyName:
					return this.serialValue.Value;
				
			default:
				throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Enable set of properties by name.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <param name="value">The value of the property.</param>
		private void SetPropertyValue(string propertyName, object value)
		{
		 	// Writes straight into the wrapper, skipping NotEqualsTo and both change events.
		 	// Listeners are therefore not notified of changes made through the string indexer.
		 	switch (propertyName)
			{
				case idPropertyName:
					// Unboxing to long requires a boxed long. A boxed int throws
					// InvalidCastException and null throws NullReferenceException, so numeric
					// values passed in must already be of type long.
					this.idValue.Value = (long)value;
					break;

				case actionPropertyName:
					this.actionValue.Value = (string)value;
					break;

				case clientInfoPropertyName:
					this.clientInfoValue.Value = (string)value;
					break;

				case clientIdentifierPropertyName:
					this.clientIdentifierValue.Value = (string)value;
					break;

				case modulePropertyName:
					this.moduleValue.Value = (string)value;
					break;

				case statusPropertyName:
					this.statusValue.Value = (string)value;
					break;

				case blockingSessionPropertyName:
					// The nullable casts accept null, which clears the column, or a boxed long.
					// Other numeric types fail the cast.
					this.blockingSessionValue.Value = (long?)value;
					break;

				case serialPropertyName:
					this.serialValue.Value = (long?)value;
					break;

			default:
				throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Get an element of the object by index name.
		/// </summary>
		/// <param name="propertyName">Index value (string) of the class.</param>
		public object this[string propertyName]
		{    
			// String indexer over the private by-name accessors. It follows their rules: unknown
			// names throw ArgumentOutOfRangeException, and sets raise no events.
			get
			{
				return GetPropertyValue(propertyName);
			} 
			set
			{
				SetPropertyValue(propertyName, value);
			} 
		}
		#endregion
		#region Object Overrides and Implementations
		/// <summary>
		/// Value comparison against the specified object.
		/// </summary>
		/// <param name="other">The specified object.</param>
		/// <returns>Whether the two objects are equal.</returns>
		public override bool Equals(object other)
		{
			// A non-OracleSession argument becomes null through the as cast, so comparing against
			// any other type, or against null, returns false.
			return this.Equals(other as OracleSession);
		}
		#endregion
		#region Methods
		
		/// <summary>
		/// Determines whether the specified <see cref="OracleSession"/> is equal to the current <see cref="OracleSession"/>.
		/// </summary>
		/// <param name="other">The <see cref="OracleSession"/> to compare with the current <see cref="OracleSession"/>.</param>
		/// <returns>true if the specified <see cref="OracleSession"/> is equal to the current <see cref="OracleSession"/>; otherwise, false.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "GartaLio.Metadata.OracleSession")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", MessageId = "GartaLio.Metadata.OracleSession")]
		public bool Equals(OracleSession other)
		{
			
			// A null argument is never equal to this instance.
			if (other == null)
			{
				return false;
			}
			
			// Compares the wrappers, not the bare values, field by field, and returns false at the
			// first difference. What a wrapper's Equals takes into account is decided by
			// EditableValue. The eight fields are checked in declaration order.
			if (!other.idValue.Equals(this.idValue))
			{
				return false;
			}
			
			if (!other.actionValue.Equals(this.actionValue))
			{
				return false;
			}
			
			if (!other.clientInfoValue.Equals(this.clientInfoValue))
			{
				return false;
			}
			
			if (!other.clientIdentifierValue.Equals(this.clientIdentifierValue))
			{
				return false;
			}
			
			if (!other.moduleValue.Equals(this.moduleValue))
			{
				return false;
			}
			
			if (!other.statusValue.Equals(this.statusValue))
			{
				return false;
			}
			
			if (!other.blockingSessionValue.Equals(this.blockingSessionValue))
			{
				return false;
			}
			
			if (!other.serialValue.Equals(this.serialValue))
			{
				return false;
			}
			
			// Reached only when all eight wrappers compared equal.
			return true;
		}
		
		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>A hash code for the current <see cref="OracleSession"/>.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Runtime.Serialization.SerializationException.#ctor(System.String)")]
		public override int GetHashCode()
		{
			// Combines a fixed seed with each wrapper's hash using XOR. The same eight fields that
			// Equals compares feed the hash, so a new field must be added to both.
			return 
				19088743 ^ 
				this.idValue.GetHashCode() ^ 
				this.actionValue.GetHashCode() ^ 
				this.clientInfoValue.GetHashCode() ^ 
				this.clientIdentifierValue.GetHashCode() ^ 
				this.moduleValue.GetHashCode() ^ 
				this.statusValue.GetHashCode() ^ 
				this.blockingSessionValue.GetHashCode() ^ 
				this.serialValue.GetHashCode();
		}
		#endregion
		#region Class Descriptor
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Delegates to the static property, so each read builds a fresh descriptor object.
				// Callers should not rely on two reads returning the same instance.
				return StaticClassDescriptor;
			}
		}
		
		/// <summary>
		/// Exported under the "AllDescriptors" contract, so composition containers that import that
		/// contract collect this descriptor along with the others.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Assembles the metadata on every call. Captions are fetched from the resource set
				// each time. TableName and MapObjectName are separate values, and MapObjectName
				// matches the Table attribute on the class.
				var descriptor = new ClassDescriptor()
				{
					Name = "OracleSession",
					Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession"),
					Type = typeof(OracleSession),
					ImplementedInterfaces = new List<string>() { },
					TableName = "ORACLE_SESSION",
					MapObjectName = "V$SESSION",
					Comments = "Oracle session.",
					Guid = new Guid("2d0b8dfc-65ad-a362-690c-397524891324"),
					DisplayFormat = "{ID}, {Action}, {BlockingSession}, {ClientIdentifier}, {ClientInfo}, {Module}, {Serial}, {Status}",
					FilterProperties = new List<string>()
					{
						idPropertyName,
						actionPropertyName,
						clientInfoPropertyName,
						clientIdentifierPropertyName,
						modulePropertyName,
						statusPropertyName,
						blockingSessionPropertyName,
						serialPropertyName
					},
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					Properties = new List<ScalarPropertyDescriptor>()
					{
						new ScalarPropertyDescriptor()

						{
							// ID is the only property marked required, which matches
							// CanBeNull=false on its SID column. Its type is Integer with
							// StringSize 0, and no property in this descriptor is marked as a
							// primary key.
							Name = idPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_ID"),
							Type = PropertyTypes.Integer,
							ColumnName = "SID",
							DefaultValue = string.Empty,
							Comments = @"Session identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = false,
						},
						new ScalarPropertyDescriptor()

						{
							Name = actionPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Action"),
							Type = PropertyTypes.StringFixed,
							ColumnName = "ACTION",
							DefaultValue = string.Empty,
							Comments = @"Action.",
							StringSize = 64,
							IsRequired = false,
							IsPrimaryKey = false,
						},
						new ScalarPropertyDescriptor()

						{
							Name = clientInfoPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_ClientInfo"),
							Type = PropertyTypes.StringFixed,
							ColumnName = "CLIENT_INFO",
							DefaultValue = string.Empty,
							Comments = @"Client info.",
							StringSize = 64,
							IsRequired = false,
							IsPrimaryKey = false,
						},
						new ScalarPropertyDescriptor()

						{
							Name = clientIdentifierPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_ClientIdentifier"),
							Type = PropertyTypes.StringFixed,
							ColumnName = "CLIENT_IDENTIFIER",
							DefaultValue = string.Empty,
							Comments = @"Client identifier.",
							StringSize = 64,
							IsRequired = false,
							IsPrimaryKey = false,
						},
						new ScalarPropertyDescriptor()

						{
							Name = modulePropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Module"),
							Type = PropertyTypes.StringFixed,
							ColumnName = "MODULE",
							DefaultValue = string.Empty,
							Comments = @"Module.",
							StringSize = 64,
							IsRequired = false,
							IsPrimaryKey = false,
						},
						new ScalarPropertyDescriptor()

						{
							Name = statusPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Status"),
							Type = PropertyTypes.StringFixed,
							ColumnName = "STATUS",
							DefaultValue = string.Empty,
							Comments = @"Status.",
							StringSize = 8,
							IsRequired = false,
							IsPrimaryKey = false,
						},
						new ScalarPropertyDescriptor()

						{
							Name = blockingSessionPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_BlockingSession"),
							Type = PropertyTypes.Integer,
							ColumnName = "BLOCKING_SESSION",
							DefaultValue = string.Empty,
							Comments = @"Blocking session.",
							StringSize = 0,
							IsRequired = false,
							IsPrimaryKey = false,
						},
						new ScalarPropertyDescriptor()

						{
							Name = serialPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Serial"),
							Type = PropertyTypes.Integer,
							ColumnName = "SERIAL#",
							DefaultValue = string.Empty,
							Comments = @"Serial.",
							StringSize = 0,
							IsRequired = false,
							IsPrimaryKey = false,
						},
					}
	,
					LookupProperties = new List<LookupPropertyDescriptor>()
					{
						new LookupPropertyDescriptor()
						{
							// Every lookup entry carries ID 0 and a null comment. The entries
							// differ only in Name and in their resource caption key, which uses
							// the "OracleSession_Lookup__" prefix.
							ID = 0,
							Name = idPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Lookup__ID"),
							Comments = null,
						},
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = actionPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Lookup__Action"),
							Comments = null,
						},
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = clientInfoPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Lookup__ClientInfo"),
							Comments = null,
						},
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = clientIdentifierPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Lookup__ClientIdentifier"),
							Comments = null,
						},
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = modulePropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Lookup__Module"),
							Comments = null,
						},
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = statusPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Lookup__Status"),
							Comments = null,
						},
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = blockingSessionPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Lookup__BlockingSession"),
							Comments = null,
						},
						new LookupPropertyDescriptor()
						{
							ID = 0,
							Name = serialPropertyName,
							Caption = global::Ultima.Localization.ResourceHelper.GetString((typeof(OracleSession)).Assembly, "Ultima.Metadata.Classes.Resources", "OracleSession_Lookup__Serial"),
							Comments = null,
						},
					},
				};
				
			
				// Returns the newly built descriptor. Nothing is cached, so changes a caller makes
				// to it do not affect later reads.
				return descriptor;
			}
		}
		#endregion
		#region ValueDisplayFormat Imp
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", MessageId = "GartaLio.Metadata.OracleSession")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "GartaLio.Metadata.OracleSession")]
		public override string ToString()
		{
			try
			{
				// Renders the instance through the FormatWith extension using ValueDisplayFormat.
				// The order of the tokens there sets the order of the values in the output string.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException e)
			{
				
				// A FormatException is written to the trace output and turned into a returned
				// message, so ToString does not throw for that error. Other exception types are
				// not caught.
				Trace.WriteLine(e.ToString());
				return string.Concat("OracleSession.DisplayFormat references a property that doesn't exist. ", e.Message);
			}
		}
		#endregion
		#region ChangeTracking Events
		/// <summary>
		/// One cached pair of event args per property is shared across all instances and reused on
		/// every notification. Each carries the property-name constant that listeners receive.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

		private static PropertyChangingEventArgs actionPropertyChangingArgs = new PropertyChangingEventArgs(actionPropertyName);
		private static PropertyChangedEventArgs actionPropertyChangedArgs = new PropertyChangedEventArgs(actionPropertyName);

		private static PropertyChangingEventArgs clientInfoPropertyChangingArgs = new PropertyChangingEventArgs(clientInfoPropertyName);
		private static PropertyChangedEventArgs clientInfoPropertyChangedArgs = new PropertyChangedEventArgs(clientInfoPropertyName);

		private static PropertyChangingEventArgs clientIdentifierPropertyChangingArgs = new PropertyChangingEventArgs(clientIdentifierPropertyName);
		private static PropertyChangedEventArgs clientIdentifierPropertyChangedArgs = new PropertyChangedEventArgs(clientIdentifierPropertyName);

		private static PropertyChangingEventArgs modulePropertyChangingArgs = new PropertyChangingEventArgs(modulePropertyName);
		private static PropertyChangedEventArgs modulePropertyChangedArgs = new PropertyChangedEventArgs(modulePropertyName);

		private static PropertyChangingEventArgs statusPropertyChangingArgs = new PropertyChangingEventArgs(statusPropertyName);
		private static PropertyChangedEventArgs statusPropertyChangedArgs = new PropertyChangedEventArgs(statusPropertyName);

		private static PropertyChangingEventArgs blockingSessionPropertyChangingArgs = new PropertyChangingEventArgs(blockingSessionPropertyName);
		private static PropertyChangedEventArgs blockingSessionPropertyChangedArgs = new PropertyChangedEventArgs(blockingSessionPropertyName);

		private static PropertyChangingEventArgs serialPropertyChangingArgs = new PropertyChangingEventArgs(serialPropertyName);
		private static PropertyChangedEventArgs serialPropertyChangedArgs = new PropertyChangedEventArgs(serialPropertyName);

		/// <summary>
		/// A null property name in these args signals that all properties are affected. Only the
		/// bulk RejectChanges and AcceptChanges use them.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		#endregion ChangeTracking Events
#pragma warning restore 1591
	}
}
#pragma warning restore 1591
