/*
 * Represents one row of the KERNEL.NOTIFICATIONS table as an editable record. Each of its eight
 * columns lives in an EditableValue wrapper that tracks pending changes. Typed properties and the
 * string indexer both read and write those wrappers, but only the typed setters raise
 * PropertyChanging before a write and PropertyChanged after it. AcceptChanges, RejectChanges and
 * the BeginEdit/CancelEdit/EndEdit calls fan out to all eight wrappers, and IsChanged combines
 * their flags. The ClientAction property converts between a ClientAction object and the
 * BinaryFormatter bytes kept in ClientActionData on every get and set, while two static members
 * build the same class descriptor, number 152, and publish it through MEF Export contracts.
 */
#pragma warning disable 1591 // warning CS1591: XML comments

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel.Composition;
using System.Linq;
using System.IO;

using Ultima;
using Ultima.Client.Actions;
using Ultima.Localization;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata
{
	/// <summary>
	/// Holds no tracking state of its own. Both the commit/rollback pair
	/// (AcceptChanges/RejectChanges) and the edit transaction (BeginEdit/CancelEdit/EndEdit) are
	/// delegated column by column to the EditableValue fields.
	/// </summary>
	[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification")]
	[Serializable()]
	[Table(Name="KERNEL.NOTIFICATIONS")]
	public class Notification : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<Notification>
	{
		#region Properties

		/// <summary>
		/// These names are the keys of every switch in the indexer and IsPropertyChanged, the Name
		/// of each descriptor property, and the PropertyName carried by the cached event args, so
		/// renaming one changes all of them. They must stay const to be usable as case labels.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string categoryIDPropertyName = "CategoryID";
		private const string toUserIDPropertyName = "ToUserID";
		private const string createdDatePropertyName = "CreatedDate";
		private const string titlePropertyName = "Title";
		private const string textPropertyName = "Text";
		private const string readPropertyName = "Read";
		private const string clientActionDataPropertyName = "ClientActionData";

		/// <summary>
		/// One shared args instance per property and direction is reused on every change, so a
		/// setter allocates nothing for its events and listeners receive the same object each time.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs categoryIDPropertyChangingArgs = new PropertyChangingEventArgs(categoryIDPropertyName);
		private static PropertyChangedEventArgs categoryIDPropertyChangedArgs = new PropertyChangedEventArgs(categoryIDPropertyName);
		private static PropertyChangingEventArgs toUserIDPropertyChangingArgs = new PropertyChangingEventArgs(toUserIDPropertyName);
		private static PropertyChangedEventArgs toUserIDPropertyChangedArgs = new PropertyChangedEventArgs(toUserIDPropertyName);
		private static PropertyChangingEventArgs createdDatePropertyChangingArgs = new PropertyChangingEventArgs(createdDatePropertyName);
		private static PropertyChangedEventArgs createdDatePropertyChangedArgs = new PropertyChangedEventArgs(createdDatePropertyName);
		private static PropertyChangingEventArgs titlePropertyChangingArgs = new PropertyChangingEventArgs(titlePropertyName);
		private static PropertyChangedEventArgs titlePropertyChangedArgs = new PropertyChangedEventArgs(titlePropertyName);
		private static PropertyChangingEventArgs textPropertyChangingArgs = new PropertyChangingEventArgs(textPropertyName);
		private static PropertyChangedEventArgs textPropertyChangedArgs = new PropertyChangedEventArgs(textPropertyName);
		private static PropertyChangingEventArgs readPropertyChangingArgs = new PropertyChangingEventArgs(readPropertyName);
		private static PropertyChangedEventArgs readPropertyChangedArgs = new PropertyChangedEventArgs(readPropertyName);
		private static PropertyChangingEventArgs clientActionDataPropertyChangingArgs = new PropertyChangingEventArgs(clientActionDataPropertyName);
		private static PropertyChangedEventArgs clientActionDataPropertyChangedArgs = new PropertyChangedEventArgs(clientActionDataPropertyName);

		/// <summary>
		/// A null property name is the System.ComponentModel convention for "every property may
		/// have changed". AcceptChanges and RejectChanges raise these once instead of eight
		/// separate events.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// Value to formatted string.
		/// </summary>
		public const string ValueDisplayFormat = "{Title} — {Text}";

		/// <summary>
		/// Each wrapper carries a column's current value together with the change and edit state
		/// that IsChanged, AcceptChanges, RejectChanges and the edit methods consult. The copy and
		/// serialization constructors replace these initial instances with copied or restored ones.
		/// </summary>
		private EditableValue<Int64> idValue = new EditableValue<Int64>();
		private EditableValue<Int64> categoryIDValue = new EditableValue<Int64>();
		private EditableValue<Int64> toUserIDValue = new EditableValue<Int64>();
		private EditableValue<DateTime> createdDateValue = new EditableValue<DateTime>();
		private EditableValue<String> titleValue = new EditableValue<String>();
		private EditableValue<String> textValue = new EditableValue<String>();
		private EditableValue<Boolean> readValue = new EditableValue<Boolean>();
		private EditableValue<Byte[]> clientActionDataValue = new EditableValue<Byte[]>();

		[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification_ID")]
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)] public Int64 ID
		{
			get { return idValue.Value; }
			// Setter pattern shared by all eight properties: when the new value equals the stored
			// one, nothing is written and no event fires. Otherwise PropertyChanging is raised
			// while the old value is still readable, the wrapper is updated, and PropertyChanged
			// follows. For example, setting ID from 5 to 5 is silent, while 5 to 6 raises both
			// events for "ID".
			set { if (idValue.NotEqualsTo(value)) { OnPropertyChanging(idPropertyChangingArgs); idValue.Value = value; OnPropertyChanged(idPropertyChangedArgs); } }
		}

		[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification_CategoryID")]
		[Column(Name="CATEGORY_ID", CanBeNull=false)]
		[Browsable(true)] public Int64 CategoryID
		{
			get { return categoryIDValue.Value; }
			set { if (categoryIDValue.NotEqualsTo(value)) { OnPropertyChanging(categoryIDPropertyChangingArgs); categoryIDValue.Value = value; OnPropertyChanged(categoryIDPropertyChangedArgs); } }
		}

		[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification_ToUserID")]
		[Column(Name="TO_USER_ID", CanBeNull=false)]
		[Browsable(true)] public Int64 ToUserID
		{
			get { return toUserIDValue.Value; }
			set { if (toUserIDValue.NotEqualsTo(value)) { OnPropertyChanging(toUserIDPropertyChangingArgs); toUserIDValue.Value = value; OnPropertyChanged(toUserIDPropertyChangedArgs); } }
		}

		[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification_CreatedDate")]
		[Column(Name="DT_CREATED", CanBeNull=false)]
		[Browsable(true)] public DateTime CreatedDate
		{
			get { return createdDateValue.Value; }
			set { if (createdDateValue.NotEqualsTo(value)) { OnPropertyChanging(createdDatePropertyChangingArgs); createdDateValue.Value = value; OnPropertyChanged(createdDatePropertyChangedArgs); } }
		}

		[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification_Title")]
		[Column(Name="TITLE", CanBeNull=false)]
		[Browsable(true)] public String Title
		{
			get { return titleValue.Value; }
			set { if (titleValue.NotEqualsTo(value)) { OnPropertyChanging(titlePropertyChangingArgs); titleValue.Value = value; OnPropertyChanged(titlePropertyChangedArgs); } }
		}

		[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification_Text")]
		[Column(Name="TEXT", CanBeNull=false)]
		[Browsable(true)] public String Text
		{
			get { return textValue.Value; }
			set { if (textValue.NotEqualsTo(value)) { OnPropertyChanging(textPropertyChangingArgs); textValue.Value = value; OnPropertyChanged(textPropertyChangedArgs); } }
		}

		[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification_Read")]
		[Column(Name="READ", CanBeNull=false)]
		[Browsable(true)] public Boolean Read
		{
			get { return readValue.Value; }
			set { if (readValue.NotEqualsTo(value)) { OnPropertyChanging(readPropertyChangingArgs); readValue.Value = value; OnPropertyChanged(readPropertyChangedArgs); } }
		}

		/// <summary>
		/// The only column declared nullable. It stores the bytes produced by SerializeAction and
		/// is the one column left out of the descriptors' FilterProperties.
		/// </summary>
		[LocalizedDisplayName(typeof(Notification), "Ultima.Metadata.Classes.Resources", "Notification_ClientActionData")]
		[Column(Name="CLIENT_ACTION_DATA", CanBeNull=true)]
		[Browsable(true)] public Byte[] ClientActionData
		{
			get { return clientActionDataValue.Value; }
			set { if (clientActionDataValue.NotEqualsTo(value)) { OnPropertyChanging(clientActionDataPropertyChangingArgs); clientActionDataValue.Value = value; OnPropertyChanged(clientActionDataPropertyChangedArgs); } }
		}

		/// <summary>
		/// Per-column pending-change flags read straight from the wrappers. IsPropertyChanged maps
		/// a property name onto one of these.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsIDChanged { get { return idValue.IsChanged; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsCategoryIDChanged { get { return categoryIDValue.IsChanged; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsToUserIDChanged { get { return toUserIDValue.IsChanged; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsCreatedDateChanged { get { return createdDateValue.IsChanged; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsTitleChanged { get { return titleValue.IsChanged; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsTextChanged { get { return textValue.IsChanged; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsReadChanged { get { return readValue.IsChanged; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsClientActionDataChanged { get { return clientActionDataValue.IsChanged; } }

		#endregion Properties

		#region Extended Members
		
		/// <summary>
		/// Action converted from serialized representation.
		/// </summary>
		public ClientAction ClientAction
		{
			// Deserializes anew on each read, so every call returns a separate ClientAction
			// object, and edits to it are kept only if it is assigned back through the setter.
			// Null comes back when no bytes are stored, and also when the bytes cannot be read or
			// hold another type.
			get
			{
				if (ClientActionData == null)
					return null;
				return DeserializeAction(ClientActionData);
			}
			// Assigning null clears the column. A non-null action whose serialization throws also
			// ends up as null, because SerializeAction returns null on failure. Either way the
			// ClientActionData setter raises its events only when the stored bytes differ.
			set
			{
				if (value == null)
					ClientActionData = null;
				else
					ClientActionData = SerializeAction(value);
			}
		}

		/// <summary>
		/// Writes the action graph with BinaryFormatter into an in-memory stream and returns a copy
		/// of its buffer. The using block disposes the stream only after ToArray has copied the
		/// bytes. Any exception, such as a non-serializable type in the graph, yields null instead
		/// of propagating.
		/// </summary>
		private Byte[] SerializeAction(ClientAction action)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				try
				{
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Serialize(stream, action);
					return stream.ToArray();
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Reads one object graph back from the bytes. The as cast turns a graph of another type
		/// into null, and any exception while reading, such as truncated data, also becomes null,
		/// so the ClientAction getter returns null in all of these cases.
		/// </summary>
		private ClientAction DeserializeAction(Byte[] actionData)
		{
			try
			{
				BinaryFormatter formatter = new BinaryFormatter();
				return formatter.Deserialize(new MemoryStream(actionData)) as ClientAction;
			}
			catch
			{
				return null;
			}
		}

		#endregion

		#region Code Generation

		/// <summary>
		/// Returns a new instance of Notification.
		/// </summary>
		public Notification()
		{
		}

		/// <summary>
		/// Returns a new instance of Notification with the specified initial values.
		/// </summary>
		public Notification(Notification other)
		{
			// A null source leaves the wrappers created by the field initializers. Otherwise each
			// wrapper is copied through its own copy constructor, so the copy starts with the
			// source's value and tracking state for every column. Saved, the initialized flag,
			// event subscribers and the lazily built stores are not carried over.
			if (other != null)
			{
				idValue = new EditableValue<Int64>(other.idValue);
				categoryIDValue = new EditableValue<Int64>(other.categoryIDValue);
				toUserIDValue = new EditableValue<Int64>(other.toUserIDValue);
				createdDateValue = new EditableValue<DateTime>(other.createdDateValue);
				titleValue = new EditableValue<String>(other.titleValue);
				textValue = new EditableValue<String>(other.textValue);
				readValue = new EditableValue<Boolean>(other.readValue);
				clientActionDataValue = new EditableValue<Byte[]>(other.clientActionDataValue);
			}
		}

		/// <summary>
		/// Creates a serialized instance of Notification. 
		/// This constructor is used during deserialization to read the state of the object back from 
		/// the serialized stream. This constructor need not be publicly available; use internal or private.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected Notification(SerializationInfo info, StreamingContext context)
		{
			// Restores the two flags under the keys "S" and "I", then each wrapper with the
			// column's index 0 to 7 in the context's Additional slot. These keys and indices pair
			// with GetObjectData field for field, so a new column needs the next free index in
			// both places.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");

			idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			categoryIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 1));
			toUserIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));
			createdDateValue = new EditableValue<DateTime>(info, new StreamingContext(context.State, 3));
			titleValue = new EditableValue<String>(info, new StreamingContext(context.State, 4));
			textValue = new EditableValue<String>(info, new StreamingContext(context.State, 5));
			readValue = new EditableValue<Boolean>(info, new StreamingContext(context.State, 6));
			clientActionDataValue = new EditableValue<Byte[]>(info, new StreamingContext(context.State, 7));
		}

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the layout the serialization constructor reads back: the saved flag as "S",
			// the initialized flag as "I", then each wrapper with its fixed index in
			// StreamingContext.Additional. As an explicit interface implementation, it is
			// reachable only through ISerializable.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);

			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			categoryIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			toUserIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			createdDateValue.GetObjectData(info, new StreamingContext(context.State, 3));
			titleValue.GetObjectData(info, new StreamingContext(context.State, 4));
			textValue.GetObjectData(info, new StreamingContext(context.State, 5));
			readValue.GetObjectData(info, new StreamingContext(context.State, 6));
			clientActionDataValue.GetObjectData(info, new StreamingContext(context.State, 7));
		}

		/// <summary>
		/// Creates a new instance of the class (duplicates the instance).
		/// </summary>
		object ICloneable.Clone()
		{
			// Goes through the copy constructor, so the clone keeps every column's tracking state
			// but starts with Saved false and no event subscribers.
			return new Notification(this);
		}

		/// <summary>
		/// Cancels all of the changes made to the <see cref="Ultima.Metadata.Notification"/> that are pending since the last <see cref="AcceptChanges"/> operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When no column is pending, nothing happens and listeners are not notified. Otherwise
			// one all-properties PropertyChanging precedes the eight wrapper rollbacks, and one
			// all-properties PropertyChanged follows them, instead of per-column events.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				categoryIDValue.RejectChanges();
				toUserIDValue.RejectChanges();
				createdDateValue.RejectChanges();
				titleValue.RejectChanges();
				textValue.RejectChanges();
				readValue.RejectChanges();
				clientActionDataValue.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Commits all of the changes made to the <see cref="Ultima.Metadata.Notification"/> that are pending since the last <see cref="AcceptChanges"/> operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Uses the same guard and notification shape as RejectChanges, with each wrapper
			// committing its own pending value between the two all-properties events.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				categoryIDValue.AcceptChanges();
				toUserIDValue.AcceptChanges();
				createdDateValue.AcceptChanges();
				titleValue.AcceptChanges();
				textValue.AcceptChanges();
				readValue.AcceptChanges();
				clientActionDataValue.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Gets a value indicating whether changes have been pending since the last <see cref="AcceptChanges"/> operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean IsChanged
		{
			// True when at least one of the eight wrappers reports a pending change; the || chain
			// stops at the first that does. RejectChanges and AcceptChanges use this as their
			// guard.
			get { return (idValue.IsChanged || categoryIDValue.IsChanged || toUserIDValue.IsChanged || createdDateValue.IsChanged || titleValue.IsChanged || textValue.IsChanged || readValue.IsChanged || clientActionDataValue.IsChanged); }
		}

		/// <summary>
		/// Begins an edit on an object. While editing, subsequent calls to <see cref="EndEdit"/> cause the <see cref="AcceptChanges"/> to be applied to this <see cref="Notification"/>.
		/// <para>Warning: calling <see cref="EndEdit"/> may overwrite any non-pending changes to the <see cref="Notification"/> made during Begin/End-Edit transaction.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Starts an edit on every column at once. None of the three edit methods raise
			// property events, unlike the setters.
			idValue.BeginEdit();
			categoryIDValue.BeginEdit();
			toUserIDValue.BeginEdit();
			createdDateValue.BeginEdit();
			titleValue.BeginEdit();
			textValue.BeginEdit();
			readValue.BeginEdit();
			clientActionDataValue.BeginEdit();
		}

		/// <summary>
		/// Discards changes since the last <see cref="BeginEdit"/> call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Each wrapper rolls back on its own. No PropertyChanging or PropertyChanged event is
			// raised here, even when values revert, so bound listeners are not told of the
			// rollback.
			idValue.CancelEdit();
			categoryIDValue.CancelEdit();
			toUserIDValue.CancelEdit();
			createdDateValue.CancelEdit();
			titleValue.CancelEdit();
			textValue.CancelEdit();
			readValue.CancelEdit();
			clientActionDataValue.CancelEdit();
		}

		/// <summary>
		/// Pushes changes since the last <see cref="BeginEdit"/> or <see cref="IBindingList.AddNew"/> call into the underlying object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Closes the edit on every column in declaration order and raises no events.
			idValue.EndEdit();
			categoryIDValue.EndEdit();
			toUserIDValue.EndEdit();
			createdDateValue.EndEdit();
			titleValue.EndEdit();
			textValue.EndEdit();
			readValue.EndEdit();
			clientActionDataValue.EndEdit();
		}

		/// <summary>
		/// Occurs when the value of a property is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged only when there is a subscriber. The shared args passed in decide
		/// which property name listeners see, with null meaning all of them.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, args);
		}

		/// <summary>
		/// Occurs when the value of a property is changing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Called before the wrapper is written, so a PropertyChanging handler can still read the
		/// old value through the getter.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
				PropertyChanging(this, args);
		}

		/// <summary>
		/// Flag with no logic of its own. It travels with serialization under "S" but is not copied
		/// by the copy constructor.
		/// </summary>
		private Boolean saved;

		/// <summary>
		/// Specifies whether this instance was loaded from database.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)] public Boolean Saved { get { return saved; } set { saved = value; } }

		#endregion Code Generation

		#region IEntity

		/// <summary>
		/// Exposed only through the explicit IEntity.Initialized member. It travels with
		/// serialization under "I" and is not copied by the copy constructor.
		/// </summary>
		private Boolean initialized;

		/// <summary>
		/// Describes the the point where this instance has been finished its deserialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		Boolean IEntity.Initialized { get { return initialized; } set { initialized = value; } }

		#endregion

		#region IDictionaryRecord
		/// <summary>
		/// Routes to GetPropertyValue and SetPropertyValue by exact, case-sensitive property name.
		/// For example, this["Title"] reads Title, while this["title"] or a null name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public Object this[String propertyName]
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
		/// <summary>
		/// Uses the same name-to-column mapping as the indexer and returns that column's
		/// pending-change flag. An unknown name throws rather than returning false.
		/// </summary>
		public Boolean IsPropertyChanged(String propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case categoryIDPropertyName: return IsCategoryIDChanged;
				case toUserIDPropertyName: return IsToUserIDChanged;
				case createdDatePropertyName: return IsCreatedDateChanged;
				case titlePropertyName: return IsTitleChanged;
				case textPropertyName: return IsTextChanged;
				case readPropertyName: return IsReadChanged;
				case clientActionDataPropertyName: return IsClientActionDataChanged;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}
		/// <summary>
		/// Returns the raw wrapper value as Object, so the Int64, DateTime and Boolean columns come
		/// back boxed.
		/// </summary>
		private Object GetPropertyValue(String propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName: return idValue.Value;
				case categoryIDPropertyName: return categoryIDValue.Value;
				case toUserIDPropertyName: return toUserIDValue.Value;
				case createdDatePropertyName: return createdDateValue.Value;
				case titlePropertyName: return titleValue.Value;
				case textPropertyName: return textValue.Value;
				case readPropertyName: return readValue.Value;
				case clientActionDataPropertyName: return clientActionDataValue.Value;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}
		/// <summary>
		/// Writes directly to the wrapper, skipping the NotEqualsTo check and the
		/// PropertyChanging/PropertyChanged events that the typed setters raise. The casts are
		/// exact unboxing: this["ToUserID"] = 7L works, but a boxed Int32 7 throws
		/// InvalidCastException, and null throws NullReferenceException for the Int64, DateTime and
		/// Boolean columns.
		/// </summary>
		private void SetPropertyValue(String propertyName, Object value)
		{
			switch (propertyName)
			{
				case idPropertyName: idValue.Value = (Int64)value; break;
				case categoryIDPropertyName: categoryIDValue.Value = (Int64)value; break;
				case toUserIDPropertyName: toUserIDValue.Value = (Int64)value; break;
				case createdDatePropertyName: createdDateValue.Value = (DateTime)value; break;
				case titlePropertyName: titleValue.Value = (String)value; break;
				case textPropertyName: textValue.Value = (String)value; break;
				case readPropertyName: readValue.Value = (Boolean)value; break;
				case clientActionDataPropertyName: clientActionDataValue.Value = (Byte[])value; break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion IDictionaryRecord

		#region IEquatable<Notification>

		/// <summary>
		/// Determines whether the specified Object is equal to this instance.
		/// </summary>
		public override Boolean Equals(Object other)
		{
			// Any argument that is not a Notification, including null, becomes null through the as
			// cast and therefore compares unequal.
			return Equals(other as Notification);
		}

		/// <summary>
		/// Determines whether the specified <see cref="Notification"/> is equal to this instance.
		/// </summary>
		public Boolean Equals(Notification other)
		{
			// Compares the eight wrappers in column order and stops at the first that differs.
			// Equality therefore follows EditableValue.Equals on every column, not just the ID
			// key.
			if (other == null)
				return false;
			if (!other.idValue.Equals(idValue))
				return false;
			if (!other.categoryIDValue.Equals(categoryIDValue))
				return false;
			if (!other.toUserIDValue.Equals(toUserIDValue))
				return false;
			if (!other.createdDateValue.Equals(createdDateValue))
				return false;
			if (!other.titleValue.Equals(titleValue))
				return false;
			if (!other.textValue.Equals(textValue))
				return false;
			if (!other.readValue.Equals(readValue))
				return false;
			if (!other.clientActionDataValue.Equals(clientActionDataValue))
				return false;
			return true;
		}

		/// <summary>
		/// Provides a hash function for the <see cref="Notification"/> that is suitable for use in hashing algorithms and data structures such as in hash table.
		/// </summary>
		public override Int32 GetHashCode()
		{
			// XORs the eight wrapper hashes over a constant seed, matching Equals in using every
			// column. Because of that, changing any column, such as Read, can change the hash of
			// an instance already stored in a hash-based collection.
			return 0x01234567
				^ idValue.GetHashCode()
				^ categoryIDValue.GetHashCode()
				^ toUserIDValue.GetHashCode()
				^ createdDateValue.GetHashCode()
				^ titleValue.GetHashCode()
				^ textValue.GetHashCode()
				^ readValue.GetHashCode()
				^ clientActionDataValue.GetHashCode()
				;
		}

		#endregion IEquatable<Notification>

		#region IBusinessObject

		/// <summary>
		/// Gets the class descriptor for the class described by this instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			// Delegates to the static builder, so each read yields a new descriptor object.
			get { return StaticClassDescriptor; }
		}

		/// <summary>
		/// Retrieves the class descriptor for the Ultima.Metadata.Notification class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Builds a fresh DictionaryDescriptor on every read and resolves the localized
			// captions through ResourceHelper each time. Searching defaults to Title, and every
			// column except ClientActionData is listed as a filter. GetDescriptorByID matches
			// class ID 152 and builds the same values, so a change here must be mirrored there.
			// The Export attribute publishes this property under the "AllDescriptors" contract.
			get
			{
				DictionaryDescriptor classDescriptor = new DictionaryDescriptor
				{
					ID = 152,
					Name = "Notification",
					Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification"),
					Type = typeof(Notification),
					ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
					TableName = "KERNEL.NOTIFICATIONS",
					MapObjectName = "KERNEL.NOTIFICATIONS",
					SequenceName = "KERNEL.NOTIFICATIONS_SEQ",
					Comments = "Notifications.",
					Guid = new Guid("db08d096-fc67-550b-51a9-26842bbb6a71"),
					DisplayFormat = ValueDisplayFormat,

					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = titlePropertyName,
					ParentProperty = String.Empty,

					FilterProperties = new List<String>() { idPropertyName, categoryIDPropertyName, toUserIDPropertyName, createdDatePropertyName, titlePropertyName, textPropertyName, readPropertyName },

					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null
				};
				#region IDictionaryRecord
				// Declares one property descriptor per column, in declaration order, each with ID
				// 0. ColumnName repeats the Column attribute names, and the ID column is named
				// through idPropertyName because that column is also called "ID". Only
				// ClientActionData is not required, and it is typed as binary data.
				classDescriptor.Properties = new List<DictionaryPropertyDescriptor>()
				{
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_ID"),
						Type = PropertyTypes.Int64,
						ColumnName = idPropertyName,
						DefaultValue = String.Empty,
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = categoryIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_CategoryID"),
						Type = PropertyTypes.Int64,
						ColumnName = "CATEGORY_ID",
						DefaultValue = String.Empty,
						Comments = "Category identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = toUserIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_ToUserID"),
						Type = PropertyTypes.Int64,
						ColumnName = "TO_USER_ID",
						DefaultValue = String.Empty,
						Comments = "User identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = createdDatePropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_CreatedDate"),
						Type = PropertyTypes.DateTime,
						ColumnName = "DT_CREATED",
						DefaultValue = String.Empty,
						Comments = "Created date.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = titlePropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Title"),
						Type = PropertyTypes.String,
						ColumnName = "TITLE",
						DefaultValue = String.Empty,
						Comments = "Title.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = textPropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Text"),
						Type = PropertyTypes.String,
						ColumnName = "TEXT",
						DefaultValue = String.Empty,
						Comments = "Text.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = readPropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Read"),
						Type = PropertyTypes.Boolean,
						ColumnName = "READ",
						DefaultValue = String.Empty,
						Comments = "Read.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = clientActionDataPropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_ClientActionData"),
						Type = PropertyTypes.BinaryData,
						ColumnName = "CLIENT_ACTION_DATA",
						DefaultValue = String.Empty,
						Comments = "Client action.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					}
				};
				#endregion IDictionaryRecord
				// The lookup columns are ID and Text, each with its own "_Lookup__" caption
				// resource key, distinct from the column captions above.
				classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>()
				{
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = textPropertyName,
						Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Lookup__Text"),
						Comments = null
					}
				};

				return classDescriptor;
			}
		}

		/// <summary>
		/// Published under the "DescriptorLocator" contract even though it is private. Only ID 152
		/// is recognised. The descriptor built for it carries the same values as
		/// StaticClassDescriptor, so the two builders must be changed together.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 152:
					{
						DictionaryDescriptor classDescriptor = new DictionaryDescriptor
						{
							ID = 152,
							Name = "Notification",
							Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification"),
							Type = typeof(Notification),
							ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
							TableName = "KERNEL.NOTIFICATIONS",
							MapObjectName = "KERNEL.NOTIFICATIONS",
							SequenceName = "KERNEL.NOTIFICATIONS_SEQ",
							Comments = "Notifications.",
							Guid = new Guid("db08d096-fc67-550b-51a9-26842bbb6a71"),
							DisplayFormat = ValueDisplayFormat,

							IsCached = false,
							IsSmall = false,
							IsKernel = true,
							TransparentTranslation = false,
							NotificationEnabled = false,
							DefaultSearchProperty = titlePropertyName,
							ParentProperty = String.Empty,

							FilterProperties = new List<String>() { idPropertyName, categoryIDPropertyName, toUserIDPropertyName, createdDatePropertyName, titlePropertyName, textPropertyName, readPropertyName },

							IconName = null,
							LargeIconName = null,
							Icon = null,
							LargeIcon = null
						};
						#region IDictionaryRecord
						classDescriptor.Properties = new List<DictionaryPropertyDescriptor>()
						{
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_ID"),
								Type = PropertyTypes.Int64,
								ColumnName = idPropertyName,
								DefaultValue = String.Empty,
								Comments = "Identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = categoryIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_CategoryID"),
								Type = PropertyTypes.Int64,
								ColumnName = "CATEGORY_ID",
								DefaultValue = String.Empty,
								Comments = "Category identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = toUserIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_ToUserID"),
								Type = PropertyTypes.Int64,
								ColumnName = "TO_USER_ID",
								DefaultValue = String.Empty,
								Comments = "User identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = createdDatePropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_CreatedDate"),
								Type = PropertyTypes.DateTime,
								ColumnName = "DT_CREATED",
								DefaultValue = String.Empty,
								Comments = "Created date.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = titlePropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Title"),
								Type = PropertyTypes.String,
								ColumnName = "TITLE",
								DefaultValue = String.Empty,
								Comments = "Title.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = textPropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Text"),
								Type = PropertyTypes.String,
								ColumnName = "TEXT",
								DefaultValue = String.Empty,
								Comments = "Text.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = readPropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Read"),
								Type = PropertyTypes.Boolean,
								ColumnName = "READ",
								DefaultValue = String.Empty,
								Comments = "Read.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = clientActionDataPropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_ClientActionData"),
								Type = PropertyTypes.BinaryData,
								ColumnName = "CLIENT_ACTION_DATA",
								DefaultValue = String.Empty,
								Comments = "Client action.",
								StringSize = 0,
								IsRequired = false,
								IsTranslatable = false
							}
						};
						#endregion IDictionaryRecord

						classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>()
						{
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Lookup__ID"),
								Comments = null
							},
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = textPropertyName,
								Caption = ResourceHelper.GetString(typeof(Notification).Assembly, "Ultima.Metadata.Classes.Resources", "Notification_Lookup__Text"),
								Comments = null
							}
						};

						return classDescriptor;
					}
			}
			// Reached for every id other than 152, so callers receive null rather than an
			// exception.
			return null;
		}
		#endregion IBusinessObject

		#region IDictionaryRecord Members

		/// <summary>
		/// Retrieves DisplayFormat-based ToString of the Notification instance.
		/// </summary>
		public override string ToString()
		{
			// Formats ValueDisplayFormat against this instance through the FormatWith extension.
			// Only FormatException is caught: it is traced and turned into a message blaming a
			// property named in the format, while any other exception still propagates.
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "Notification.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		/// <summary>
		/// Created on first access to LinkTables and then reused for the life of the instance. Its
		/// read and write delegates are GetLinkTable and SetLinkTable.
		/// </summary>
		private IKeyValueStore<String, ILinkTable> linkTableStore;
		IKeyValueStore<String, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				if (linkTableStore == null)
					linkTableStore = new KeyValueStore<String, ILinkTable>(GetLinkTable, SetLinkTable);
				return linkTableStore;
			}
		}
		/// <summary>
		/// The switch has only a default branch, so every name, null included, throws
		/// ArgumentOutOfRangeException. Any read or write through LinkTables therefore fails.
		/// </summary>
		void SetLinkTable(String linkTableName, ILinkTable linkTableRecords)
		{
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		/// <summary>
		/// Like SetLinkTable, this throws ArgumentOutOfRangeException for every name, so reading
		/// any entry of LinkTables throws.
		/// </summary>
		ILinkTable GetLinkTable(String linkTableName)
		{
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Lazily created and cached in the same way as linkTableStore, backed by
		/// GetDictionaryTable and SetDictionaryTable.
		/// </summary>
		private IKeyValueStore<String, IDictionaryTable> dictionaryTableStore;
		IKeyValueStore<String, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				if (dictionaryTableStore == null)
					dictionaryTableStore = new KeyValueStore<String, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable);
				return dictionaryTableStore;
			}
		}
		/// <summary>
		/// The switch has only a default branch, so every write through DictionaryLists throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		void SetDictionaryTable(String dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		/// <summary>
		/// Every read through DictionaryLists throws ArgumentOutOfRangeException, whatever the
		/// name, since the only branch is the default.
		/// </summary>
		IDictionaryTable GetDictionaryTable(String dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion
	}
}
