using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
	/// <summary>
	/// Dictionary constants.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(DictionaryConstant), "Ultima.Metadata.Classes.Resources", "DictionaryConstant")]
	[Table(Name="KERNEL.VDICT_CONSTANTS")]
	public partial class DictionaryConstant : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryConstant>
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the DictionaryConstant class.
		/// </summary>
		public DictionaryConstant()
		{
			// ID and DevComments start from default(EditableValue<...>), while Name, Value and
			// DictionaryID start from "Default", 1 and -1. The DefaultValue strings in the class
			// descriptor advertise the same three defaults, so keep them in step.
			idValue = default(EditableValue<long>);
			nameValue = new EditableValue<string>("Default");
			valueValue = new EditableValue<long>(1L);
			devCommentsValue = default(EditableValue<string>);
			dictionaryIDValue = new EditableValue<long>(-1L);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DictionaryConstant" /> class using another instance.
		/// </summary>
		/// <param name="other">The <see cref="DictionaryConstant" /> object on which the new instance will be based.</param>
		public DictionaryConstant(DictionaryConstant other)
			: this()
		{
			// With a null argument the instance keeps the defaults set by this().
			if (other != null)
			{
				// Each field gets a new EditableValue built from the other instance's, not the
				// other's field object. Dictionary, saved, initialized and event subscribers are
				// not copied, so a copy starts with Dictionary null, both flags false and no
				// listeners.
				idValue = new EditableValue<long>(other.idValue);
				nameValue = new EditableValue<string>(other.nameValue);
				valueValue = new EditableValue<long>(other.valueValue);
				devCommentsValue = new EditableValue<string>(other.devCommentsValue);
				dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);
			}
		}
		/// <summary>
		/// Deserializes an instance of the DictionaryConstant class.
		/// </summary>
		/// <param name="info">A SerializationInfo object containing the information required to serialize the new DictionaryConstant object.</param>
		/// <param name="context">A <see cref="StreamingContext" /> object containing the source and destination of the serialized stream associated with the new DictionaryConstant object.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DictionaryConstant(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not chain to this(), so every field must be restored here. The
			// keys "S" and "I" must match the ones written in GetObjectData.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// The context's additional value (0 to 4) tells each EditableValue which slot it
			// reads. The indices and their field order must match GetObjectData exactly, or values
			// land in the wrong fields.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			valueValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
			// The related Dictionary is stored under its own key alongside the field slots.
			Dictionary = (Dictionary)(info.GetValue("Dictionary", typeof(Dictionary)));
		}
		#endregion
		#region ISerializable Members
		/// <summary>
		/// Serializes this instance of the DictionaryConstant object.
		/// </summary>
		/// <param name="info">A SerializationInfo object containing the information required to serialize the DictionaryConstant object.</param>
		/// <param name="context">A <see cref="StreamingContext" /> object containing the source and destination of the serialized stream associated with the DictionaryConstant object.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Keys and slot indices here are the contract with the deserialization constructor.
			// Renaming or renumbering them stops previously written streams from reading back.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			valueValue.GetObjectData(info, new StreamingContext(context.State, 2));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
			dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			info.AddValue("Dictionary", Dictionary);
		}
		#endregion
		#region ICloneable Members
		/// <summary>
		/// Returns a copy of this DictionaryConstant object.
		/// </summary>
		/// <returns>The copy of this DictionaryConstant object.</returns>
		object ICloneable.Clone()
		{
			// Goes through the copy constructor, so the clone has no Dictionary reference and no
			// event subscribers.
			return new DictionaryConstant(this);
		}
		#endregion
		#region IChangeTracking Members
		/// <summary>
		/// Revert the values and attribute changes for this DictionaryConstant object to its original values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, no events are raised at all.
			if (IsChanged)
			{
				// One Changing before any field is reverted and one Changed after all of them,
				// both with a null property name. Listeners therefore see a single all-properties
				// notification rather than one per field.
				this.OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				valueValue.RejectChanges();
				devCommentsValue.RejectChanges();
				dictionaryIDValue.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		/// <summary>
		/// Commit the values and attribute changes for this DictionaryConstant object as its original values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same single all-properties notification pair as RejectChanges, also skipped when
			// nothing has changed.
			if (IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				valueValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				dictionaryIDValue.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		#endregion
		#region IEditableObject Members
		/// <summary>
		/// Start the edit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Each field opens its own edit scope. This method raises no property events.
			idValue.BeginEdit();
			nameValue.BeginEdit();
			valueValue.BeginEdit();
			devCommentsValue.BeginEdit();
			dictionaryIDValue.BeginEdit();
		}
		/// <summary>
		/// Cancel the edit. Discard all changes since do BeginEdit().<para> </para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Every field is cancelled, in the same order as BeginEdit. This method raises no
			// property events.
			idValue.CancelEdit();
			nameValue.CancelEdit();
			valueValue.CancelEdit();
			devCommentsValue.CancelEdit();
			dictionaryIDValue.CancelEdit();
		}
		/// <summary>
		/// End the edit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
			valueValue.EndEdit();
			devCommentsValue.EndEdit();
			dictionaryIDValue.EndEdit();
		}
		#endregion
		#region INotifyPropertyChanged Members
		private PropertyChangedEventHandler propertyChanged;
		/// <summary>
		/// Handled to get a notification after any public property value has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Lock-free subscribe: the new delegate list is published only if no other thread
				// replaced the field since it was read, otherwise the loop retries with the newer
				// list.
				PropertyChangedEventHandler original;
				PropertyChangedEventHandler current = propertyChanged;
				do
				{
					original = current;
					PropertyChangedEventHandler updated = (PropertyChangedEventHandler)Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, updated, original);
				}
				while (current != original);
			}
			remove
			{
				// Same retry loop as add. Removing a handler that was never added leaves the list
				// unchanged.
				PropertyChangedEventHandler original;
				PropertyChangedEventHandler current = propertyChanged;
				do
				{
					original = current;
					PropertyChangedEventHandler updated = (PropertyChangedEventHandler)Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, updated, original);
				}
				while (current != original);
			}
		}
		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="args">A PropertyChangedEventArgs that contains the event data.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if(propertyChanged != null)
			{
				propertyChanged(this, args);
			}
		}
		#endregion
		#region INotifyPropertyChanging Members
		private PropertyChangingEventHandler propertyChanging;
		/// <summary>
		/// Handled to get a notification before any public property value has changed.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler original;
				PropertyChangingEventHandler current = propertyChanging;
				do
				{
					original = current;
					PropertyChangingEventHandler update = (PropertyChangingEventHandler)Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref propertyChanging, update, original);
				}
				while (current != original);
			}
			remove
			{
				PropertyChangingEventHandler original;
				PropertyChangingEventHandler current = propertyChanging;
				do
				{
					original = current;
					PropertyChangingEventHandler update = (PropertyChangingEventHandler)Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangingEventHandler>(ref propertyChanging, update, original);
				}
				while (current != original);
			}
		}
		/// <summary>
		/// Raises the PropertyChanging event.
		/// </summary>
		/// <param name="args">A PropertyChangingEventArgs that contains the event data.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if(propertyChanging != null)
			{
				propertyChanging(this, args);
			}
		}
		#endregion
		#region IPersistable Members
		/// <summary>
		/// Gets or sets a value indicating whether the object has been saved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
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
		#endregion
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
		#region IBusinessObject Members
		/// <summary>
		/// Indexer to get and set property value using a property name.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>The property value of property name.</returns>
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
		/// <summary>
		/// Gets a value indicating whether the property value has changed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>True if the property value has changed; false otherwise.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// A null or unknown name falls to default and throws ArgumentOutOfRangeException.
			// Names are case-sensitive.
			switch (propertyName)
			{
				case idPropertyName:
					return IsIDChanged;
				case namePropertyName:
					return IsNameChanged;
				case valuePropertyName:
					return IsValueChanged;
				case devCommentsPropertyName:
					return IsDevCommentsChanged;
				case dictionaryIDPropertyName:
					return IsDictionaryIDChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		/// <summary>
		/// Gets the property value using property name.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>The property value of property name.</returns>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName:
					return idValue.Value;
				case namePropertyName:
					return nameValue.Value;
				case valuePropertyName:
					return valueValue.Value;
				case devCommentsPropertyName:
					return devCommentsValue.Value;
				case dictionaryIDPropertyName:
					return dictionaryIDValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		/// <summary>
		/// Sets the property value using property name.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The new value.</param>
		private void SetPropertyValue(string propertyName, object value)
		{
			// The casts unbox, so long properties need a boxed long: a boxed int throws
			// InvalidCastException and null throws NullReferenceException. Values are written
			// straight to the fields, so the indexer raises no PropertyChanging or PropertyChanged
			// events, unlike the public setters.
			switch (propertyName)
			{
				case idPropertyName:
					idValue.Value = (long)value;
					break;
				case namePropertyName:
					nameValue.Value = (string)value;
					break;
				case valuePropertyName:
					valueValue.Value = (long)value;
					break;
				case devCommentsPropertyName:
					devCommentsValue.Value = (string)value;
					break;
				case dictionaryIDPropertyName:
					dictionaryIDValue.Value = (long)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion
		#region IEquatable<DictionaryConstant> Members

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="other">The Object to compare with the current Object.</param>
		/// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
		public override bool Equals(object other)
		{
			// Any object that is not a DictionaryConstant, including null, compares unequal.
			return Equals(other as DictionaryConstant);
		}
		/// <summary>
		/// Determines whether the specified DictionaryConstant object is equal to the current DictionaryConstant object.
		/// </summary>
		/// <param name="other">The DictionaryConstant object to compare with the current DictionaryConstant object.</param>
		/// <returns>true if the specified DictionaryConstant object is equal to the current Object; otherwise, false.</returns>
		public bool Equals(DictionaryConstant other)
		{
			// Equality covers only the five editable fields. Dictionary, saved and initialized do
			// not take part.
			if (other == null)
			{
				return false;
			}
			if (!other.idValue.Equals(idValue))
			{
				return false;
			}
			if (!other.nameValue.Equals(nameValue))
			{
				return false;
			}
			if (!other.valueValue.Equals(valueValue))
			{
				return false;
			}
			if (!other.devCommentsValue.Equals(devCommentsValue))
			{
				return false;
			}
			if (!other.dictionaryIDValue.Equals(dictionaryIDValue))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Serves as a hash function for the DictionaryConstant objects.
		/// </summary>
		/// <returns>A hash code for the current Object.</returns>
		public override int GetHashCode()
		{
			// Combines the same five fields that Equals compares, so equal objects hash alike. The
			// hash follows property values, so an instance used as a hash key must not be edited
			// while stored.
			return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ valueValue.GetHashCode() ^ devCommentsValue.GetHashCode() ^ dictionaryIDValue.GetHashCode();
		}
		#endregion
	}
}
