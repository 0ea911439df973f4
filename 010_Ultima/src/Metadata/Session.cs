/*
 * Holds one row of the KERNEL.SESSIONS table as an editable entity: each of its nine columns lives
 * in its own EditableValue, and the public properties, the name-keyed indexer, change tracking,
 * edit transactions, serialization, copying and equality all work by touching the same nine fields
 * in the same fixed order. Property setters raise PropertyChanging, write the value, then raise
 * PropertyChanged, while AcceptChanges and RejectChanges wrap their bulk work in one "all
 * properties" notification pair. The Saved and Initialized flags travel only through serialization
 * and are kept apart from the column values. A static descriptor built on each read describes the
 * same columns, captions and icons for metadata consumers.
 */
using System;
using System.ComponentModel.Composition;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Data.Linq.Provider;
using System.Linq.Expressions;
using System.Runtime.Remoting;
using System.Threading;

using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata
{
	/// <summary>
	/// Persistent user session.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session")]
	[Table(Name="KERNEL.SESSIONS")]
	public class Session : IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<Session>
	{
	    #region Fields
		/// <summary>
		/// Subscribers are not written by GetObjectData, so a deserialized Session starts with no
		/// PropertyChanged or PropertyChanging handlers and callers must subscribe again.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler propertyChanged;
		[NonSerialized]
		private PropertyChangingEventHandler propertyChanging;
		
		/// <summary>
		/// Exposed through Saved and round-tripped by serialization; the copy constructor does not
		/// carry it over, Equals and GetHashCode ignore it, and AcceptChanges does not touch it.
		/// </summary>
		private bool saved = false;
		
		/// <summary>
		/// Backs the explicit IEntity.Initialized property; like saved, it is serialized under its
		/// own key but left false in copies and excluded from equality.
		/// </summary>
		private bool initialized = false;
		/// <summary>
		/// Each column value is wrapped in an EditableValue, which is where change tracking and
		/// edit transactions are delegated; the nine fields are created in every constructor, so
		/// the members below assume they are never null.
		/// </summary>
		private EditableValue<System.String> idValue;
		private EditableValue<System.Int64> serverIDValue;
		private EditableValue<System.Int64> realUserIDValue;
		private EditableValue<System.Int64> loggedAsUserIDValue;
		private EditableValue<System.DateTime> startTimeValue;
		private EditableValue<System.DateTime> timestampValue;
		private EditableValue<System.Boolean> activeValue;
		private EditableValue<System.String> machineNameValue;
		private EditableValue<System.String> osUserNameValue;
	    #endregion
	    
	    #region Property Names
        /// <summary>
        /// These names are used as the switch labels of the name-based lookups, as PropertyChanging
        /// and PropertyChanged argument names and as descriptor names, so renaming a property means
        /// changing its constant here as well.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string serverIDPropertyName = "ServerID";
        private const string realUserIDPropertyName = "RealUserID";
        private const string loggedAsUserIDPropertyName = "LoggedAsUserID";
        private const string startTimePropertyName = "StartTime";
        private const string timestampPropertyName = "Timestamp";
        private const string activePropertyName = "Active";
        private const string machineNamePropertyName = "MachineName";
        private const string osUserNamePropertyName = "OsUserName";
	    #endregion
	    
	    #region PropertyChanging Event Args
        /// <summary>
        /// Argument objects are created once per type and reused on every notification, so a setter
        /// allocates nothing when it raises its events.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangingEventArgs serverIDPropertyChangingArgs = new PropertyChangingEventArgs(serverIDPropertyName);
        private static PropertyChangingEventArgs realUserIDPropertyChangingArgs = new PropertyChangingEventArgs(realUserIDPropertyName);
        private static PropertyChangingEventArgs loggedAsUserIDPropertyChangingArgs = new PropertyChangingEventArgs(loggedAsUserIDPropertyName);
        private static PropertyChangingEventArgs startTimePropertyChangingArgs = new PropertyChangingEventArgs(startTimePropertyName);
        private static PropertyChangingEventArgs timestampPropertyChangingArgs = new PropertyChangingEventArgs(timestampPropertyName);
        private static PropertyChangingEventArgs activePropertyChangingArgs = new PropertyChangingEventArgs(activePropertyName);
        private static PropertyChangingEventArgs machineNamePropertyChangingArgs = new PropertyChangingEventArgs(machineNamePropertyName);
        private static PropertyChangingEventArgs osUserNamePropertyChangingArgs = new PropertyChangingEventArgs(osUserNamePropertyName);
        /// <summary>
        /// A null property name tells listeners that every property may have changed; RejectChanges
        /// and AcceptChanges use it instead of raising nine separate events.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
	    #endregion
	    
	    #region PropertyChanged Event Args
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangedEventArgs serverIDPropertyChangedArgs = new PropertyChangedEventArgs(serverIDPropertyName);
        private static PropertyChangedEventArgs realUserIDPropertyChangedArgs = new PropertyChangedEventArgs(realUserIDPropertyName);
        private static PropertyChangedEventArgs loggedAsUserIDPropertyChangedArgs = new PropertyChangedEventArgs(loggedAsUserIDPropertyName);
        private static PropertyChangedEventArgs startTimePropertyChangedArgs = new PropertyChangedEventArgs(startTimePropertyName);
        private static PropertyChangedEventArgs timestampPropertyChangedArgs = new PropertyChangedEventArgs(timestampPropertyName);
        private static PropertyChangedEventArgs activePropertyChangedArgs = new PropertyChangedEventArgs(activePropertyName);
        private static PropertyChangedEventArgs machineNamePropertyChangedArgs = new PropertyChangedEventArgs(machineNamePropertyName);
        private static PropertyChangedEventArgs osUserNamePropertyChangedArgs = new PropertyChangedEventArgs(osUserNamePropertyName);
        /// <summary>
        /// Paired with allPropertiesChangingArgs and raised after the bulk accept or reject has
        /// finished.
        /// </summary>
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
	    #endregion

		#region Value display format
		/// <summary>
		/// String format used by <see cref="ToString"/>.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {Active}, {LoggedAsUserID}, {MachineName}, {OsUserName}, {RealUserID}, {ServerID}, {StartTime}, {Timestamp}";

		/// <summary>
		/// Text representation of the class instance.
		/// </summary>
		/// <returns>Text representation of the class instance.</returns>
		public override string ToString()
		{
			// FormatWith receives this instance and the placeholder names in ValueDisplayFormat,
			// which match the public property names; renaming a property without updating the
			// format lands in the catch block.
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException e)
			{
				// A bad placeholder is written to the trace and turned into readable text, so
				// ToString never throws a FormatException to debugger displays or list controls.
				Trace.WriteLine(e.ToString());
				return "Session.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// Creates a new instance of the Session class.
		/// </summary>
		public Session()
		{
			// Every field gets a fresh EditableValue, so a new Session can be read, compared and
			// tracked before any value is assigned.
			idValue = new EditableValue<string>();
			serverIDValue = new EditableValue<long>();
			realUserIDValue = new EditableValue<long>();
			loggedAsUserIDValue = new EditableValue<long>();
			startTimeValue = new EditableValue<DateTime>();
			timestampValue = new EditableValue<DateTime>();
			activeValue = new EditableValue<bool>();
			machineNameValue = new EditableValue<string>();
			osUserNameValue = new EditableValue<string>();
		}
		
		/// <summary>
		/// Creates a new instance of the Session class containing the values from the other instance.
		/// </summary>
		/// <param name="other">The instance of the Session class whose values are copied from.</param>
		public Session(Session other) : this()
		{
			// A null source leaves the defaults created by this(), so new Session(null) is the
			// same as new Session().
			if (other != null)
			{
				// Each field is rebuilt through the EditableValue copy constructor rather than
				// sharing the source's instance, so editing the copy does not touch the source's
				// value objects; saved and initialized stay false in the copy.
				idValue = new EditableValue<string>(other.idValue);
				serverIDValue = new EditableValue<long>(other.serverIDValue);
				realUserIDValue = new EditableValue<long>(other.realUserIDValue);
				loggedAsUserIDValue = new EditableValue<long>(other.loggedAsUserIDValue);
				startTimeValue = new EditableValue<DateTime>(other.startTimeValue);
				timestampValue = new EditableValue<DateTime>(other.timestampValue);
				activeValue = new EditableValue<bool>(other.activeValue);
				machineNameValue = new EditableValue<string>(other.machineNameValue);
				osUserNameValue = new EditableValue<string>(other.osUserNameValue);
			}
		}
		#endregion
		
		#region ISerializable members
		/// <summary>
		/// Deserialization constructor required by ISerializable; it reads keys in the same layout
		/// that GetObjectData writes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected Session(SerializationInfo info, StreamingContext context)
		{
			// The single-letter keys "S" and "I" must stay identical to the ones written in
			// GetObjectData, or reading fails for lack of the entry.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Each EditableValue gets a context whose additional object is its position from 0 to
			// 8, and GetObjectData passes the same position for the same field; the two lists must
			// keep identical numbering, or a field reads data written for another.
			idValue = new EditableValue<string>(info, new StreamingContext(context.State, 0));
			serverIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			realUserIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			loggedAsUserIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
			startTimeValue = new EditableValue<DateTime>(info, new StreamingContext(context.State, 4));
			timestampValue = new EditableValue<DateTime>(info, new StreamingContext(context.State, 5));
			activeValue = new EditableValue<bool>(info, new StreamingContext(context.State, 6));
			machineNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 7));
			osUserNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 8));
		}
		
		/// <summary>
		/// Writes the two flags and then lets each EditableValue add its own entries, tagged with
		/// the same 0 to 8 positions the deserialization constructor reads back.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only these flags and the nine values are stored; event handlers are not added, which
			// is why they are marked NonSerialized.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			serverIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			realUserIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			loggedAsUserIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			startTimeValue.GetObjectData(info, new StreamingContext(context.State, 4));
			timestampValue.GetObjectData(info, new StreamingContext(context.State, 5));
			activeValue.GetObjectData(info, new StreamingContext(context.State, 6));
			machineNameValue.GetObjectData(info, new StreamingContext(context.State, 7));
			osUserNameValue.GetObjectData(info, new StreamingContext(context.State, 8));
		}
		#endregion
		
		#region ICloneable members
		/// <summary>
		/// Cloning goes through the copy constructor, so a clone has equal column values but false
		/// Saved and Initialized flags and no event subscribers.
		/// </summary>
		object ICloneable.Clone()
		{
			return new Session(this);
		}
		#endregion Cloneable members
		
		#region IRevertibleChangeTracking members
		/// <summary>
		/// Reverts all changes to the object since it was last accepted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, no events are raised at all, so listeners see nothing for
			// a no-op reject.
			if (IsChanged)
			{
				// One "all properties" notification brackets the nine rejects instead of one per
				// property; the per-field rejects do not go through the property setters, so no
				// per-property events are raised.
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				serverIDValue.RejectChanges();
				realUserIDValue.RejectChanges();
				loggedAsUserIDValue.RejectChanges();
				startTimeValue.RejectChanges();
				timestampValue.RejectChanges();
				activeValue.RejectChanges();
				machineNameValue.RejectChanges();
				osUserNameValue.RejectChanges();
				// Raised after every field has been reverted, so a handler that rereads any
				// property sees the fully reverted state.
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accepts all changes to the object since it was last accepted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same guard as RejectChanges: a clean object raises no events on accept.
			if (IsChanged)
			{
				// Listeners get the "all properties" pair around the accept, because what each
				// EditableValue reports as changed is reset here even though the current values
				// stay the same.
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				serverIDValue.AcceptChanges();
				realUserIDValue.AcceptChanges();
				loggedAsUserIDValue.AcceptChanges();
				startTimeValue.AcceptChanges();
				timestampValue.AcceptChanges();
				activeValue.AcceptChanges();
				machineNameValue.AcceptChanges();
				osUserNameValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		/// <summary>
		/// Indicates if the entire class has changed since it was last accepted via IRevertibleChangeTracking.AcceptChanges.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// The object counts as changed when any single column does; the short-circuit
				// stops at the first changed field, in field order.
				return idValue.IsChanged || serverIDValue.IsChanged || realUserIDValue.IsChanged || loggedAsUserIDValue.IsChanged || startTimeValue.IsChanged || timestampValue.IsChanged || activeValue.IsChanged || machineNameValue.IsChanged || osUserNameValue.IsChanged;
			}
		}

		/// <summary>
		/// Starts an edit transaction on all nine values at once; unlike the property setters it
		/// raises no change notifications.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The fields are handled in the same order as in every other bulk operation, which
			// keeps the per-field calls easy to compare across methods.
			idValue.BeginEdit();
			serverIDValue.BeginEdit();
			realUserIDValue.BeginEdit();
			loggedAsUserIDValue.BeginEdit();
			startTimeValue.BeginEdit();
			timestampValue.BeginEdit();
			activeValue.BeginEdit();
			machineNameValue.BeginEdit();
			osUserNameValue.BeginEdit();
		}

		/// <summary>
		/// Rolls back the current edit on each value; no PropertyChanging or PropertyChanged events
		/// are raised here, so bound listeners are not told about any values this restores.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			serverIDValue.CancelEdit();
			realUserIDValue.CancelEdit();
			loggedAsUserIDValue.CancelEdit();
			startTimeValue.CancelEdit();
			timestampValue.CancelEdit();
			activeValue.CancelEdit();
			machineNameValue.CancelEdit();
			osUserNameValue.CancelEdit();
		}

		/// <summary>
		/// Commits the current edit on each value; like BeginEdit and CancelEdit it raises no
		/// notifications of its own.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			serverIDValue.EndEdit();
			realUserIDValue.EndEdit();
			loggedAsUserIDValue.EndEdit();
			startTimeValue.EndEdit();
			timestampValue.EndEdit();
			activeValue.EndEdit();
			machineNameValue.EndEdit();
			osUserNameValue.EndEdit();
		}
		#endregion IRevertibleChangeTracking members
		
		#region INotifyPropertyChanging/INotifyPropertyChanged members
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			// The casts to object further down force reference comparison, because the delegate
			// equality operators compare invocation lists by content and could treat a different
			// but equal list as unchanged.
			add
			{
				// Lock-free subscribe. Combine onto the snapshot and publish only if propertyChanged still
				// holds that snapshot. CompareExchange returns the value it found, so a mismatch
				// means another thread changed the list in the meantime, and the loop retries on
				// the newer list.
				PropertyChangedEventHandler eh = propertyChanged;
				PropertyChangedEventHandler eh2;
				do
				{
					eh2 = eh;
					PropertyChangedEventHandler eh3 = (PropertyChangedEventHandler)Delegate.Combine(eh2, value);
					eh = Interlocked.CompareExchange(ref propertyChanged, eh3, eh2);
				}
				while ((object)eh != (object)eh2);
			}
			// Delegate.Remove drops the last occurrence of the handler; if it was never added, the
			// list comes back unchanged, the exchange succeeds and the loop ends without an error.
			remove
			{
				PropertyChangedEventHandler eh = propertyChanged;
				PropertyChangedEventHandler eh2;
				do
				{
					eh2 = eh;
					PropertyChangedEventHandler eh3 = (PropertyChangedEventHandler)Delegate.Remove(eh2, value);
					eh = Interlocked.CompareExchange(ref propertyChanged, eh3, eh2);
				}
				while ((object)eh != (object)eh2);
			}
		}

		/// <summary>
		/// Executes the PropertyChanged event.
		/// </summary>
		/// <param name="args">PropertyChangedEventArgs, containing arguments to be passed thru the event.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// Raises the event with this Session as sender; with no subscribers the call does
			// nothing.
			if (propertyChanged != null)
				propertyChanged(this, args);
		}

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			// The loop ends only when the exchange finds the snapshot it combined onto, so
			// concurrent subscriptions are never lost.
			add
			{
				// Same compare-and-retry pattern as PropertyChanged, applied to propertyChanging.
				PropertyChangingEventHandler eh = propertyChanging;
				PropertyChangingEventHandler eh2;
				do
				{
					eh2 = eh;
					PropertyChangingEventHandler eh3 = (PropertyChangingEventHandler)Delegate.Combine(eh2, value);
					eh = Interlocked.CompareExchange(ref propertyChanging, eh3, eh2);
				}
				while ((object)eh != (object)eh2);
			}
			remove
			{
				PropertyChangingEventHandler eh = propertyChanging;
				PropertyChangingEventHandler eh2;
				do
				{
					eh2 = eh;
					PropertyChangingEventHandler eh3 = (PropertyChangingEventHandler)Delegate.Remove(eh2, value);
					eh = Interlocked.CompareExchange(ref propertyChanging, eh3, eh2);
				}
				while ((object)eh != (object)eh2);
			}
		}

		/// <summary>
		/// Executes the PropertyChanging event.
		/// </summary>
		/// <param name="args">PropertyChangingEventArgs, containing arguments to be passed thru the event.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// The PropertyChanging counterpart of OnPropertyChanged, raised by setters before the
			// field is written.
			if (propertyChanging != null)
				propertyChanging(this, args);
		}
		#endregion
		
		#region ObjectSource properties
		/// <summary>
		/// Flag for the data layer; setting it raises no events and does not affect IsChanged or
		/// Equals.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool Saved
		{
			get
			{
				return saved;
			}
			set
			{
				this.saved = value;
			}
		}
		
		/// <summary>
		/// Implemented explicitly, so it is reachable only through an IEntity reference.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		bool IEntity.Initialized
		{
			get
			{
				return initialized;
			}
			set
			{
				this.initialized = value;
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Gets or sets the column value of the <see cref="ID"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_ID")]
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)]
		public System.String ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				// Assigning the value the field already holds does nothing, so no events fire and
				// nothing is marked as changed; the same guard is used by every setter below.
				if (idValue.NotEqualsTo(value))
				{
					// Changing, write, then changed: handlers of PropertyChanging still see the
					// old value, and handlers of PropertyChanged see the new one.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Reports only this column's tracked change, read straight from its EditableValue;
		/// IsPropertyChanged("ID") lands here.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsIDChanged
		{
			get
			{
				return idValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the column value of the <see cref="ServerID"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_ServerID")]
		[Column(Name="APP_SERVER_ID", CanBeNull=false)]
		[Browsable(true)]
		public System.Int64 ServerID
		{
			get
			{
				return serverIDValue.Value;
			}
			set
			{
				// Being a long, this column can compare equal only to another long, so setting the
				// same number twice raises nothing.
				if (serverIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(serverIDPropertyChangingArgs);
					serverIDValue.Value = value;
					OnPropertyChanged(serverIDPropertyChangedArgs);
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsServerIDChanged
		{
			get
			{
				return serverIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the column value of the <see cref="RealUserID"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_RealUserID")]
		[Column(Name="USER_ID", CanBeNull=false)]
		[Browsable(true)]
		public System.Int64 RealUserID
		{
			get
			{
				return realUserIDValue.Value;
			}
			set
			{
				if (realUserIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(realUserIDPropertyChangingArgs);
					realUserIDValue.Value = value;
					OnPropertyChanged(realUserIDPropertyChangedArgs);
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsRealUserIDChanged
		{
			get
			{
				return realUserIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the column value of the <see cref="LoggedAsUserID"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_LoggedAsUserID")]
		[Column(Name="LOGGED_USER_ID", CanBeNull=false)]
		[Browsable(true)]
		public System.Int64 LoggedAsUserID
		{
			get
			{
				return loggedAsUserIDValue.Value;
			}
			set
			{
				if (loggedAsUserIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(loggedAsUserIDPropertyChangingArgs);
					loggedAsUserIDValue.Value = value;
					OnPropertyChanged(loggedAsUserIDPropertyChangedArgs);
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsLoggedAsUserIDChanged
		{
			get
			{
				return loggedAsUserIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the column value of the <see cref="StartTime"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_StartTime")]
		[Column(Name="START_TIME", CanBeNull=false)]
		[Browsable(true)]
		public System.DateTime StartTime
		{
			get
			{
				return startTimeValue.Value;
			}
			set
			{
				// DateTime comparison in this check follows DateTime equality, which compares
				// ticks only.
				if (startTimeValue.NotEqualsTo(value))
				{
					OnPropertyChanging(startTimePropertyChangingArgs);
					startTimeValue.Value = value;
					OnPropertyChanged(startTimePropertyChangedArgs);
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsStartTimeChanged
		{
			get
			{
				return startTimeValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the column value of the <see cref="Timestamp"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_Timestamp")]
		[Column(Name="TIME_STAMP", CanBeNull=false)]
		[Browsable(true)]
		public System.DateTime Timestamp
		{
			get
			{
				return timestampValue.Value;
			}
			set
			{
				if (timestampValue.NotEqualsTo(value))
				{
					OnPropertyChanging(timestampPropertyChangingArgs);
					timestampValue.Value = value;
					OnPropertyChanged(timestampPropertyChangedArgs);
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsTimestampChanged
		{
			get
			{
				return timestampValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the column value of the <see cref="Active"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_Active")]
		[Column(Name="ACTIVE", CanBeNull=false)]
		[Browsable(true)]
		public System.Boolean Active
		{
			get
			{
				return activeValue.Value;
			}
			set
			{
				if (activeValue.NotEqualsTo(value))
				{
					OnPropertyChanging(activePropertyChangingArgs);
					activeValue.Value = value;
					OnPropertyChanged(activePropertyChangedArgs);
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsActiveChanged
		{
			get
			{
				return activeValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the column value of the <see cref="MachineName"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_MachineName")]
		[Column(Name="MACHINE_NAME", CanBeNull=false)]
		[Browsable(true)]
		public System.String MachineName
		{
			get
			{
				return machineNameValue.Value;
			}
			set
			{
				if (machineNameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(machineNamePropertyChangingArgs);
					machineNameValue.Value = value;
					OnPropertyChanged(machineNamePropertyChangedArgs);
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsMachineNameChanged
		{
			get
			{
				return machineNameValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets or sets the column value of the <see cref="OsUserName"/> property.
		/// </summary>
		[LocalizedDisplayName(typeof(Session), "Ultima.Metadata.Classes.Resources", "Session_OsUserName")]
		[Column(Name="OS_USER_NAME", CanBeNull=false)]
		[Browsable(true)]
		public System.String OsUserName
		{
			get
			{
				return osUserNameValue.Value;
			}
			set
			{
				if (osUserNameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(osUserNamePropertyChangingArgs);
					osUserNameValue.Value = value;
					OnPropertyChanged(osUserNamePropertyChangedArgs);
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsOsUserNameChanged
		{
			get
			{
				return osUserNameValue.IsChanged;
			}
		}
		#endregion
		
		#region Get/Set Value members
		/// <summary>
		/// Name-based access for code that only knows the property name; both directions go through
		/// the private switch methods below and share their rules on unknown names.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				return GetPropertyValue(propertyName);
			}
			set
			{
				// Unlike the typed setters, this path raises neither PropertyChanging nor
				// PropertyChanged and has no equal-value check.
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// Indicates if a specific property has changed since it was last accepted via IRevertibleChangeTracking.AcceptChanges.
		/// </summary>
		/// <param name="propertyName">The name of the property to check.</param>
		/// <returns>True if the property value has changed; otherwise, false.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// Matching is an exact, case-sensitive comparison against the name constants; "id" or
			// a null name falls to the default branch.
			switch (propertyName)
			{
				case idPropertyName:
					return IsIDChanged;
				case serverIDPropertyName:
					return IsServerIDChanged;
				case realUserIDPropertyName:
					return IsRealUserIDChanged;
				case loggedAsUserIDPropertyName:
					return IsLoggedAsUserIDChanged;
				case startTimePropertyName:
					return IsStartTimeChanged;
				case timestampPropertyName:
					return IsTimestampChanged;
				case activePropertyName:
					return IsActiveChanged;
				case machineNamePropertyName:
					return IsMachineNameChanged;
				case osUserNamePropertyName:
					return IsOsUserNameChanged;
				default:
					// Any name outside the nine columns is rejected rather than reported as
					// unchanged.
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Gets the property value defined by the given property name.
		/// </summary>
		/// <param name="propertyName">String property name.</param>
		/// <returns>The property value as an Object.</returns>
		private object GetPropertyValue(string propertyName)
		{
			// Returns the raw column value, so long, DateTime and bool values come back boxed as
			// object.
			switch (propertyName)
			{
				case idPropertyName:
					return idValue.Value;
				case serverIDPropertyName:
					return serverIDValue.Value;
				case realUserIDPropertyName:
					return realUserIDValue.Value;
				case loggedAsUserIDPropertyName:
					return loggedAsUserIDValue.Value;
				case startTimePropertyName:
					return startTimeValue.Value;
				case timestampPropertyName:
					return timestampValue.Value;
				case activePropertyName:
					return activeValue.Value;
				case machineNamePropertyName:
					return machineNameValue.Value;
				case osUserNamePropertyName:
					return osUserNameValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Sets the property value defined by the given property name.
		/// </summary>
		/// <param name="propertyName">String property name.</param>
		/// <param name="value">Property value as Object.</param>
		private void SetPropertyValue(string propertyName, object value)
		{
			// Writes straight into the EditableValue, bypassing the public setters, so no events
			// are raised; the per-field change tracking still decides whether the value counts as
			// changed.
			switch (propertyName)
			{
				case idPropertyName:
					idValue.Value = (string)value;
					break;
				case serverIDPropertyName:
					// Unboxing requires the exact type: a boxed int such as (object)5 throws
					// InvalidCastException here, and null throws NullReferenceException; pass 5L
					// or a value already typed as long.
					serverIDValue.Value = (long)value;
					break;
				case realUserIDPropertyName:
					realUserIDValue.Value = (long)value;
					break;
				case loggedAsUserIDPropertyName:
					loggedAsUserIDValue.Value = (long)value;
					break;
				case startTimePropertyName:
					// The DateTime and bool cases follow the same unboxing rule, while the string
					// cases accept null.
					startTimeValue.Value = (DateTime)value;
					break;
				case timestampPropertyName:
					timestampValue.Value = (DateTime)value;
					break;
				case activePropertyName:
					activeValue.Value = (bool)value;
					break;
				case machineNamePropertyName:
					machineNameValue.Value = (string)value;
					break;
				case osUserNamePropertyName:
					osUserNameValue.Value = (string)value;
					break;
				default:
					// Unknown names throw the same exception as in the getter, so a typo fails
					// loudly rather than being ignored.
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion Get/Set Value members
		
		#region Equals members
		/// <summary>
		/// The as cast turns any non-Session argument, including null, into null, which the typed
		/// overload answers with false.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as Session);
		}

		public bool Equals(Session other)
		{
			// Equality covers only the nine column values; Saved, Initialized and subscribers are
			// ignored.
			if (other == null)
				return false;
			// Each comparison is delegated to EditableValue.Equals, and the first mismatch ends
			// the check.
			if (!other.idValue.Equals(idValue))
				return false;
			if (!other.serverIDValue.Equals(serverIDValue))
				return false;
			if (!other.realUserIDValue.Equals(realUserIDValue))
				return false;
			if (!other.loggedAsUserIDValue.Equals(loggedAsUserIDValue))
				return false;
			if (!other.startTimeValue.Equals(startTimeValue))
				return false;
			if (!other.timestampValue.Equals(timestampValue))
				return false;
			if (!other.activeValue.Equals(activeValue))
				return false;
			if (!other.machineNameValue.Equals(machineNameValue))
				return false;
			if (!other.osUserNameValue.Equals(osUserNameValue))
				return false;
								
			return true;
		}
		
		/// <summary>
		/// Combines the same nine fields that Equals compares, so two equal Sessions produce the
		/// same hash; because the values are mutable, editing a Session held in a hash set or as a
		/// dictionary key changes its hash.
		/// </summary>
		public override int GetHashCode()
		{
			return 19088743
				^ idValue.GetHashCode()
				^ serverIDValue.GetHashCode()
				^ realUserIDValue.GetHashCode()
				^ loggedAsUserIDValue.GetHashCode()
				^ startTimeValue.GetHashCode()
				^ timestampValue.GetHashCode()
				^ activeValue.GetHashCode()
				^ machineNameValue.GetHashCode()
				^ osUserNameValue.GetHashCode()
			;
		}
		#endregion Equals members
		
		#region Descriptors
		/// <summary>
		/// Instance access to the same metadata as StaticClassDescriptor, for code that holds a
		/// Session rather than its type.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				return StaticClassDescriptor;
			}
		}
		
		/// <summary>
		/// Exported to MEF under the contract name "AllDescriptors", so a composition container can
		/// gather it with the other exported class descriptors.
		/// </summary>
		[Export("AllDescriptors"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// A new descriptor, with new lists and freshly loaded resources, is built on every
				// read, so callers may change what they get without affecting other callers, at
				// the cost of repeating the work.
				ClassDescriptor result = new ClassDescriptor();
	
				result.Name = "Session";
				// Captions and icons come from the resource set named here, under keys that match
				// the ones in the LocalizedDisplayName attributes above.
				result.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session");
				result.Type = typeof(Session);
				// Left as an empty list rather than null, so consumers can enumerate it without a
				// null check.
				result.ImplementedInterfaces = new List<string>();
				// Must stay equal to the name in the class-level Table attribute; TableName and
				// MapObjectName use the same string.
				result.TableName = "KERNEL.SESSIONS";
				result.MapObjectName = "KERNEL.SESSIONS";
				result.Comments = "Persistent user session.";
				result.Guid = new Guid("29aec771-7a4b-86bd-6b3f-b295b3b9e4a4");
				result.DisplayFormat = ValueDisplayFormat;
				// Lists all nine property names in field order, so every column is offered as a
				// filter.
				result.FilterProperties = new List<string>(new string[] { idPropertyName, serverIDPropertyName, realUserIDPropertyName, loggedAsUserIDPropertyName, startTimePropertyName, timestampPropertyName, activePropertyName, machineNamePropertyName, osUserNamePropertyName });		
				result.IsKernel = true;
				result.IconName = "ClassIcons\\Session.png";
				result.LargeIconName = "ClassIcons\\SessionLarge.png";
				result.Icon = (Image)ResourceHelper.GetObject(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_CmdIcon");
				result.LargeIcon = (Image)ResourceHelper.GetObject(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_LargeCmdIcon");
	
				#region Type descriptors
				// One scalar descriptor per column, in field order; the ColumnName values must
				// match the Name of each property's Column attribute.
				List<ScalarPropertyDescriptor> propertyDescriptors = new List<ScalarPropertyDescriptor>();
				ScalarPropertyDescriptor propertyDescriptor;
				
				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = idPropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_ID");
				propertyDescriptor.Type = PropertyTypes.String;
				propertyDescriptor.ColumnName = "ID";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "Session ID.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				// Only ID is marked as the primary key, matching IsPrimaryKey on its Column
				// attribute.
				propertyDescriptor.IsPrimaryKey = true;
				propertyDescriptors.Add(propertyDescriptor);

				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = serverIDPropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_ServerID");
				propertyDescriptor.Type = PropertyTypes.Long;
				propertyDescriptor.ColumnName = "APP_SERVER_ID";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "Application server which started the session.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				propertyDescriptor.IsPrimaryKey = false;
				propertyDescriptors.Add(propertyDescriptor);

				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = realUserIDPropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_RealUserID");
				propertyDescriptor.Type = PropertyTypes.Long;
				propertyDescriptor.ColumnName = "USER_ID";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "User who logged in using his own password.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				propertyDescriptor.IsPrimaryKey = false;
				propertyDescriptors.Add(propertyDescriptor);

				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = loggedAsUserIDPropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_LoggedAsUserID");
				propertyDescriptor.Type = PropertyTypes.Long;
				propertyDescriptor.ColumnName = "LOGGED_USER_ID";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "User who is logged in.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				propertyDescriptor.IsPrimaryKey = false;
				propertyDescriptors.Add(propertyDescriptor);

				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = startTimePropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_StartTime");
				propertyDescriptor.Type = PropertyTypes.DateTime;
				propertyDescriptor.ColumnName = "START_TIME";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "Session start time.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				propertyDescriptor.IsPrimaryKey = false;
				propertyDescriptors.Add(propertyDescriptor);

				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = timestampPropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Timestamp");
				propertyDescriptor.Type = PropertyTypes.DateTime;
				propertyDescriptor.ColumnName = "TIME_STAMP";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "Last access time.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				propertyDescriptor.IsPrimaryKey = false;
				propertyDescriptors.Add(propertyDescriptor);

				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = activePropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Active");
				propertyDescriptor.Type = PropertyTypes.Boolean;
				propertyDescriptor.ColumnName = "ACTIVE";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "Active.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				propertyDescriptor.IsPrimaryKey = false;
				propertyDescriptors.Add(propertyDescriptor);

				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = machineNamePropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_MachineName");
				propertyDescriptor.Type = PropertyTypes.String;
				propertyDescriptor.ColumnName = "MACHINE_NAME";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "User machine name the session was initiated from.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				propertyDescriptor.IsPrimaryKey = false;
				propertyDescriptors.Add(propertyDescriptor);

				propertyDescriptor = new ScalarPropertyDescriptor();
				propertyDescriptor.Name = osUserNamePropertyName;
				propertyDescriptor.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_OsUserName");
				propertyDescriptor.Type = PropertyTypes.String;
				propertyDescriptor.ColumnName = "OS_USER_NAME";
				propertyDescriptor.DefaultValue = @"";
				propertyDescriptor.Comments = "OS User name on the machine session was initiated from.";
				propertyDescriptor.StringSize = 0;
				propertyDescriptor.IsRequired = true;
				propertyDescriptor.IsPrimaryKey = false;
				propertyDescriptors.Add(propertyDescriptor);

				// The list is assigned only after all nine descriptors are added, so the
				// descriptor is never handed out half filled.
				result.Properties = propertyDescriptors;
				#endregion

				#region Lookup property descriptors
				// Lookup descriptors repeat the nine property names in the same order, each with
				// its own caption key built as "Session_Lookup__" plus the property name, an ID of
				// 0 and no comments.
				List<LookupPropertyDescriptor> lookupDescriptors = new List<LookupPropertyDescriptor>();
				LookupPropertyDescriptor lookupProperty;
				
				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = idPropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__ID");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = serverIDPropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__ServerID");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = realUserIDPropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__RealUserID");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = loggedAsUserIDPropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__LoggedAsUserID");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = startTimePropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__StartTime");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = timestampPropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__Timestamp");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = activePropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__Active");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = machineNamePropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__MachineName");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				lookupProperty = new LookupPropertyDescriptor();
				lookupProperty.ID = 0;
				lookupProperty.Name = osUserNamePropertyName;
				lookupProperty.Caption = ResourceHelper.GetString(typeof(Session).Assembly, "Ultima.Metadata.Classes.Resources", "Session_Lookup__OsUserName");
				lookupProperty.Comments = null;
				lookupDescriptors.Add(lookupProperty);

				result.LookupProperties = lookupDescriptors;
				#endregion
				
				// The finished descriptor is returned without being cached, so the next read
				// rebuilds it from scratch.
				return result;
			}			
		}
		#endregion
	}
}
