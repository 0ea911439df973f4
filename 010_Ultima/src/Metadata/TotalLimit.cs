using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Serialization;
using Ultima.Metadata;

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace Ultima.Metadata
{
	/// This type was generated automatically, unless the content was modified manually.
	/// Content-modification will not be retained if(when) the file is regenerated again.
	/// You should not modify this file manually.
	///
	/// Total limits.
	[Serializable]
	[LocalizedDisplayName(typeof(TotalLimit), "Ultima.Metadata.Classes.Resources", "TotalLimit")]
	[Table(Name = "KERNEL.TOTAL_LIMITS")]
	public class TotalLimit
		: IEntity
		, ISerializable
		, ICloneable
		, System.ComponentModel.IRevertibleChangeTracking
		, System.ComponentModel.IChangeTracking
		, System.ComponentModel.IEditableObject
		, System.ComponentModel.INotifyPropertyChanging
		, System.ComponentModel.INotifyPropertyChanged
		, IEquatable<TotalLimit>
	{
		#region Columns

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Total identity.
		[Column(Name = "TOTAL_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalLimit), "Ultima.Metadata.Classes.Resources", "TotalLimit_TotalID")]
		public Int64 TotalID
		{
			get { return this.totalIDValue.Value; }
			set
			{
				// Events fire only when the value differs, so assigning the same value again
				// raises nothing. PropertyChanging is raised before the store and PropertyChanged
				// after it, so Changing handlers still read the old value.
				if (this.totalIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(totalIDPropertyChangingArgs);
					this.totalIDValue.Value = value;
					this.OnPropertyChanged(totalIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// This constant must equal the property name. The switch statements, the descriptor and
		/// the Association ThisKey all rely on it, so renaming the property alone breaks them.
		/// </summary>
		private const string totalIDPropertyName = "TotalID";
		/// <summary>
		/// Event argument objects are created once per type and shared by all instances, so raising
		/// an event allocates nothing.
		/// </summary>
		private static PropertyChangingEventArgs totalIDPropertyChangingArgs = new PropertyChangingEventArgs(totalIDPropertyName);
		private static PropertyChangedEventArgs totalIDPropertyChangedArgs = new PropertyChangedEventArgs(totalIDPropertyName);
		private EditableValue<Int64> totalIDValue;

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Last calculated date.
		[Column(Name = "LAST_LIMIT_DT", CanBeNull = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalLimit), "Ultima.Metadata.Classes.Resources", "TotalLimit_LastDate")]
		public DateTime? LastDate
		{
			get { return this.lastDateValue.Value; }
			set
			{
				if (this.lastDateValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(lastDatePropertyChangingArgs);
					this.lastDateValue.Value = value;
					this.OnPropertyChanged(lastDatePropertyChangedArgs);
				}
			}
		}
		private const string lastDatePropertyName = "LastDate";
		private static PropertyChangingEventArgs lastDatePropertyChangingArgs = new PropertyChangingEventArgs(lastDatePropertyName);
		private static PropertyChangedEventArgs lastDatePropertyChangedArgs = new PropertyChangedEventArgs(lastDatePropertyName);
		private EditableValue<DateTime?> lastDateValue;

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Last calculated identity.
		[Column(Name = "LAST_LIMIT_ID", CanBeNull = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalLimit), "Ultima.Metadata.Classes.Resources", "TotalLimit_LastID")]
		public Int64? LastID
		{
			get { return this.lastIDValue.Value; }
			set
			{
				if (this.lastIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(lastIDPropertyChangingArgs);
					this.lastIDValue.Value = value;
					this.OnPropertyChanged(lastIDPropertyChangedArgs);
				}
			}
		}
		private const string lastIDPropertyName = "LastID";
		private static PropertyChangingEventArgs lastIDPropertyChangingArgs = new PropertyChangingEventArgs(lastIDPropertyName);
		private static PropertyChangedEventArgs lastIDPropertyChangedArgs = new PropertyChangedEventArgs(lastIDPropertyName);
		private EditableValue<Int64?> lastIDValue;

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Actual date.
		[Column(Name = "ACTUAL_LIMIT_DT", CanBeNull = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalLimit), "Ultima.Metadata.Classes.Resources", "TotalLimit_ActualDate")]
		public DateTime? ActualDate
		{
			get { return this.actualDateValue.Value; }
			set
			{
				if (this.actualDateValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(actualDatePropertyChangingArgs);
					this.actualDateValue.Value = value;
					this.OnPropertyChanged(actualDatePropertyChangedArgs);
				}
			}
		}
		private const string actualDatePropertyName = "ActualDate";
		private static PropertyChangingEventArgs actualDatePropertyChangingArgs = new PropertyChangingEventArgs(actualDatePropertyName);
		private static PropertyChangedEventArgs actualDatePropertyChangedArgs = new PropertyChangedEventArgs(actualDatePropertyName);
		private EditableValue<DateTime?> actualDateValue;

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Actual identity.
		[Column(Name = "ACTUAL_LIMIT_ID", CanBeNull = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(TotalLimit), "Ultima.Metadata.Classes.Resources", "TotalLimit_ActualID")]
		public Int64? ActualID
		{
			get { return this.actualIDValue.Value; }
			set
			{
				if (this.actualIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(actualIDPropertyChangingArgs);
					this.actualIDValue.Value = value;
					this.OnPropertyChanged(actualIDPropertyChangedArgs);
				}
			}
		}
		private const string actualIDPropertyName = "ActualID";
		private static PropertyChangingEventArgs actualIDPropertyChangingArgs = new PropertyChangingEventArgs(actualIDPropertyName);
		private static PropertyChangedEventArgs actualIDPropertyChangedArgs = new PropertyChangedEventArgs(actualIDPropertyName);
		private EditableValue<Int64?> actualIDValue;
		#endregion

		#region Relationships

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Total.
		[LocalizedDisplayName(typeof(TotalLimit), "Ultima.Metadata.Classes.Resources", "TotalLimit_Total")]
		[Association(IsForeignKey = true, ThisKey = totalIDPropertyName, OtherKey = "ID")]
		public Total Total
		{
			// The reference is a plain field. Setting it raises no events, does not mark the
			// object changed and does not update TotalID, so the two can disagree until one is set
			// to match the other.
			get { return this.totalValue; }
			set { this.totalValue = value; }
		}
		private Total totalValue;
		#endregion

		#region Is<PropertyName>Changed properties

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets the IsTotalIDChanged which indicates whether the value has changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsTotalIDChanged
		{
			get { return this.totalIDValue.IsChanged; }
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets the IsLastDateChanged which indicates whether the value has changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsLastDateChanged
		{
			get { return this.lastDateValue.IsChanged; }
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets the IsLastIDChanged which indicates whether the value has changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsLastIDChanged
		{
			get { return this.lastIDValue.IsChanged; }
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets the IsActualDateChanged which indicates whether the value has changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsActualDateChanged
		{
			get { return this.actualDateValue.IsChanged; }
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets the IsActualIDChanged which indicates whether the value has changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Boolean IsActualIDChanged
		{
			get { return this.actualIDValue.IsChanged; }
		}
		#endregion

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Initializes a new instance of the TotalLimit class.
		public TotalLimit()
		{
			// TotalID starts at -1, which matches the DefaultValue "-1" in its property
			// descriptor. Change both together.
			this.totalIDValue = new EditableValue<Int64>(-1L);
			this.lastDateValue = default(EditableValue<DateTime?>);
			this.lastIDValue = default(EditableValue<Int64?>);
			this.actualDateValue = default(EditableValue<DateTime?>);
			this.actualIDValue = default(EditableValue<Int64?>);

		}

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Initializes a new instance of the TotalLimit class.
		/// <param name="other">The TotalLimit to copy from.</param>
		public TotalLimit(TotalLimit other)
			: this()
		{
			// With a null source the defaults from the chained constructor remain, so TotalID is
			// -1. Only the five column values are copied; Saved, Initialized and Total keep their
			// defaults.
			if (other != null)
			{
				this.totalIDValue = new EditableValue<Int64>(other.totalIDValue);
				this.lastDateValue = new EditableValue<DateTime?>(other.lastDateValue);
				this.lastIDValue = new EditableValue<Int64?>(other.lastIDValue);
				this.actualDateValue = new EditableValue<DateTime?>(other.actualDateValue);
				this.actualIDValue = new EditableValue<Int64?>(other.actualIDValue);
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Initializes a new instance of the TotalLimit class.
		/// This type supports the application infrastructure and is not intended to be used directly from your code.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected TotalLimit(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not chain to the default one, so every field must be assigned
			// here. The keys "S", "I" and "Total" must match those written in GetObjectData.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The extra context value 0 to 4 tells each EditableValue which slot of the shared
			// SerializationInfo it reads. These numbers must match the ones GetObjectData uses for
			// the same field, or values are read back into the wrong property.
			this.totalIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			this.lastDateValue = new EditableValue<DateTime?>(info, new StreamingContext(context.State, 1));
			this.lastIDValue = new EditableValue<Int64?>(info, new StreamingContext(context.State, 2));
			this.actualDateValue = new EditableValue<DateTime?>(info, new StreamingContext(context.State, 3));
			this.actualIDValue = new EditableValue<Int64?>(info, new StreamingContext(context.State, 4));
			this.Total = (Total)info.GetValue("Total", typeof(Total));
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Retrieves serialized object data.
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Saved and Initialized travel with the object, so a deserialized instance keeps its
			// store state. One made by the copy constructor does not.
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			// Slots 0 to 4 must stay paired with the same fields in the serialization constructor.
			// A new column takes the next free number on both sides.
			this.totalIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.lastDateValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.lastIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.actualDateValue.GetObjectData(info, new StreamingContext(context.State, 3));
			this.actualIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			// The related Total is written as a whole object graph, so it must itself be
			// serializable. A null reference is stored and read back as null.
			info.AddValue("Total", this.Total);
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Creates a shallow copy of this instance.
		/// <returns>A copy of this instance.</returns>
		Object ICloneable.Clone()
		{
			// The clone goes through the copy constructor, so it has Total null and Saved false
			// even when this instance has them set.
			return new TotalLimit(this);
		}

		#region IRevertibleChangeTracking members

		/// <summary>
		/// A null property name tells binding clients that every property may have changed. The
		/// bulk operations below raise these once instead of one event per column.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Rejects all changes made to the property values of this instance since 
		/// the last call to IRevertibleChangeTracking.AcceptChanges.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Nothing is raised when no column has changed. PropertyChanging fires before any
			// field is reverted and PropertyChanged only after all five are, so listeners never
			// see a half-reverted object.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.totalIDValue.RejectChanges();
				this.lastDateValue.RejectChanges();
				this.lastIDValue.RejectChanges();
				this.actualDateValue.RejectChanges();
				this.actualIDValue.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Resets the IsChanged property for all simple property values.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// This follows the same pattern as RejectChanges. Afterwards IsChanged is false and
			// the current values are the ones a later RejectChanges returns to.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.totalIDValue.AcceptChanges();
				this.lastDateValue.AcceptChanges();
				this.lastIDValue.AcceptChanges();
				this.actualDateValue.AcceptChanges();
				this.actualIDValue.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets a value indicating whether any of the simple property values have changed.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// Only the five column values count. Changing Total, Saved or Initialized leaves
				// IsChanged false.
				return 
					this.totalIDValue.IsChanged
					|| this.lastDateValue.IsChanged
					|| this.lastIDValue.IsChanged
					|| this.actualDateValue.IsChanged
					|| this.actualIDValue.IsChanged;
			}
		}
		#endregion

		#region IEditableObject members

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Begins an edit on an object.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit methods only forward to each value and raise no property events, so a
			// caller showing the values refreshes them itself.
			this.totalIDValue.BeginEdit();
			this.lastDateValue.BeginEdit();
			this.lastIDValue.BeginEdit();
			this.actualDateValue.BeginEdit();
			this.actualIDValue.BeginEdit();
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Discards changes since the last BeginEdit call.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			this.totalIDValue.CancelEdit();
			this.lastDateValue.CancelEdit();
			this.lastIDValue.CancelEdit();
			this.actualDateValue.CancelEdit();
			this.actualIDValue.CancelEdit();
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Pushes changes since the last BeginEdit or IBindingList.AddNew call into the underlying object.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			this.totalIDValue.EndEdit();
			this.lastDateValue.EndEdit();
			this.lastIDValue.EndEdit();
			this.actualDateValue.EndEdit();
			this.actualIDValue.EndEdit();
		}
		#endregion

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Occurs when a property value is changed.
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Raises the PropertyChanged event.
		/// <param name="args">Event data.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// With no subscribers the event field is null and nothing is raised.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, args);
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Occurs when a property value is changing.
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Raises the PropertyChanging event.
		/// <param name="args">Event data.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, args);
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets or sets a value that indicates if this instance
		/// has been successfully saved to a data store.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			// AcceptChanges and the edit methods never touch this flag. It is kept across
			// serialization under the key "S".
			get { return this.saved; }
			set { this.saved = value; }
		}
		private bool saved;

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets or sets a value that indicates if this instance
		/// has been successfully initialized with values from the corresponding data store record.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			// This is reachable only through IEntity, not through a TotalLimit variable.
			get { return this.initialized; }
			set { this.initialized = value; }
		}
		private bool initialized;

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets or sets the property value of this instance with the specified property name.
		public Object this[String propertyName]
		{
			// Names are matched exactly and case-sensitively. An unknown name throws
			// ArgumentOutOfRangeException, and Total cannot be reached this way. Setting through
			// the indexer raises no property events.
			get { return this.GetPropertyValue(propertyName); }
			set { this.SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets a value indicating whether the property value has changed.
		public Boolean IsPropertyChanged(String propertyName)
		{
			// This accepts the same five names as the indexer. Anything else, including null,
			// throws ArgumentOutOfRangeException.
			switch (propertyName)
			{
				case totalIDPropertyName:
					return this.IsTotalIDChanged;
				case lastDatePropertyName:
					return this.IsLastDateChanged;
				case lastIDPropertyName:
					return this.IsLastIDChanged;
				case actualDatePropertyName:
					return this.IsActualDateChanged;
				case actualIDPropertyName:
					return this.IsActualIDChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets the property value of this instance with the specified property name.
		private Object GetPropertyValue(String propertyName)
		{
			switch (propertyName)
			{
				case totalIDPropertyName:
					return this.totalIDValue.Value;
				case lastDatePropertyName:
					return this.lastDateValue.Value;
				case lastIDPropertyName:
					return this.lastIDValue.Value;
				case actualDatePropertyName:
					return this.actualDateValue.Value;
				case actualIDPropertyName:
					return this.actualIDValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Sets the property value of this instance with the specified property name.
		private void SetPropertyValue(String propertyName, Object value)
		{
			switch (propertyName)
			{
				case totalIDPropertyName:
					// This writes the stored value directly and bypasses the property setter, so
					// neither PropertyChanging nor PropertyChanged is raised on this path.
					// Unboxing needs the exact type: a boxed Int32 such as 5 throws
					// InvalidCastException while 5L works, and null throws because Int64 cannot
					// hold it.
					this.totalIDValue.Value = (Int64)value;
					break;
				case lastDatePropertyName:
					// Nullable targets accept null, but a non-null value must still be boxed as
					// the exact type, for example a DateTime and not a string.
					this.lastDateValue.Value = (DateTime?)value;
					break;
				case lastIDPropertyName:
					this.lastIDValue.Value = (Int64?)value;
					break;
				case actualDatePropertyName:
					this.actualDateValue.Value = (DateTime?)value;
					break;
				case actualIDPropertyName:
					this.actualIDValue.Value = (Int64?)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Determines whether this instance and a specified object, which must also be a '<see cref="TotalLimit"/>' object,
		/// have the same value.</summary>
		/// <param name="other">The '<see cref="TotalLimit"/>' object to compare to this instance.</param>
		/// <returns>true if 'other' is an '<see cref="TotalLimit"/>' object and its value is the same as this instance; otherwise, false.</returns>
		public override Boolean Equals(Object other)
		{
			// A null or an object of another type becomes null through the cast and compares as
			// not equal.
			return this.Equals(other as TotalLimit);
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Determines whether this instance and another specified TotalLimit object have the same value.
		/// <param name="other">The TotalLimit object to compare to this instance.</param>
		/// <returns>true if the value of the other parameter is the same as the value of this instance; otherwise, false.</returns>
		public Boolean Equals(TotalLimit other)
		{
			// Only the five column values are compared. Two instances that differ only in Total,
			// Saved or Initialized still count as equal.
			if (other == null)
			{
				return false;
			}
			else if (!other.totalIDValue.Equals(this.totalIDValue))
			{
				return false;
			}
			else if (!other.lastDateValue.Equals(this.lastDateValue))
			{
				return false;
			}
			else if (!other.lastIDValue.Equals(this.lastIDValue))
			{
				return false;
			}
			else if (!other.actualDateValue.Equals(this.actualDateValue))
			{
				return false;
			}
			else if (!other.actualIDValue.Equals(this.actualIDValue))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Returns the hash code for this instance.
		/// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
		public override Int32 GetHashCode()
		{
			// The hash uses the same five values as Equals, so equal instances hash alike. The
			// values are mutable, so changing one while the instance is a key in a hash set or
			// dictionary leaves it filed under its old hash.
			return 0x01234567
				^ this.totalIDValue.GetHashCode()
				^ this.lastDateValue.GetHashCode()
				^ this.lastIDValue.GetHashCode()
				^ this.actualDateValue.GetHashCode()
				^ this.actualIDValue.GetHashCode();
		}

		#region ClassDescriptor

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Gets the class descriptor associated with this instance.
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			// Each read builds a full descriptor through StaticClassDescriptor.
			get { return StaticClassDescriptor; }
		}

		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// The static class descriptor associated with this editable type.
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// A new descriptor with new lists is built on every read. Callers get a fresh
				// instance each time, and changes made to one are not seen by the next.
				var classDescriptor = new ClassDescriptor
				{
					Name = "TotalLimit",
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit"),
					Type = typeof(TotalLimit),
					ImplementedInterfaces = new List<String>(new String[]
					{
					}),
					TableName = "KERNEL.TOTAL_LIMITS",
					MapObjectName = "KERNEL.TOTAL_LIMITS",
					Comments = "Total limits.",
					Guid = new Guid("8c8db995-9223-339b-535c-b743ec3789b4"),
					DisplayFormat = ValueDisplayFormat,
					FilterProperties = new List<String>(new String[]
					{
						totalIDPropertyName,
						lastDatePropertyName,
						lastIDPropertyName,
						actualDatePropertyName,
						actualIDPropertyName
					}),
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
				};

				var properties = new List<ScalarPropertyDescriptor>();

				// DefaultValue "-1" mirrors the -1 set in the constructor. IsRequired and
				// IsPrimaryKey must agree with the Column attribute on TotalID.
				properties.Add(new ScalarPropertyDescriptor()
				{
					Name = totalIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_TotalID"),
					Type = PropertyTypes.Int64,
					ColumnName = "TOTAL_OBJ_ID",
					DefaultValue = "-1",
					Comments = "Total identity.",
					StringSize = 0,
					IsRequired = true,
					IsPrimaryKey = true,
				});

				properties.Add(new ScalarPropertyDescriptor()
				{
					Name = lastDatePropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_LastDate"),
					Type = PropertyTypes.Date,
					ColumnName = "LAST_LIMIT_DT",
					DefaultValue = String.Empty,
					Comments = "Last calculated date.",
					StringSize = 0,
					IsRequired = false,
					IsPrimaryKey = false,
				});

				properties.Add(new ScalarPropertyDescriptor()
				{
					Name = lastIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_LastID"),
					Type = PropertyTypes.Int64,
					ColumnName = "LAST_LIMIT_ID",
					DefaultValue = String.Empty,
					Comments = "Last calculated identity.",
					StringSize = 0,
					IsRequired = false,
					IsPrimaryKey = false,
				});

				properties.Add(new ScalarPropertyDescriptor()
				{
					Name = actualDatePropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_ActualDate"),
					Type = PropertyTypes.Date,
					ColumnName = "ACTUAL_LIMIT_DT",
					DefaultValue = String.Empty,
					Comments = "Actual date.",
					StringSize = 0,
					IsRequired = false,
					IsPrimaryKey = false,
				});

				properties.Add(new ScalarPropertyDescriptor()
				{
					Name = actualIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_ActualID"),
					Type = PropertyTypes.Int64,
					ColumnName = "ACTUAL_LIMIT_ID",
					DefaultValue = String.Empty,
					Comments = "Actual identity.",
					StringSize = 0,
					IsRequired = false,
					IsPrimaryKey = false,
				});
				classDescriptor.Properties = properties;

				var references = new List<ReferencePropertyDescriptor>();

				// ThisKey is a literal here while the Association attribute uses the constant.
				// Both must name the TotalID property.
				references.Add(new ReferencePropertyDescriptor()
				{
					Name = "Total",
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_Total"),
					Type = "Total",
					ThisKey = "TotalID",
					Comments = "Total.",
					GetClassDescriptor = () => { return Ultima.Metadata.Total.StaticClassDescriptor; },
				});
				classDescriptor.References = references;

				var lookups = new List<LookupPropertyDescriptor>();

				lookups.Add(new LookupPropertyDescriptor()
				{
					ID = 0L,
					Name = totalIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_Lookup__TotalID"),
					Comments = null,
				});

				lookups.Add(new LookupPropertyDescriptor()
				{
					ID = 0L,
					Name = lastDatePropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_Lookup__LastDate"),
					Comments = null,
				});

				lookups.Add(new LookupPropertyDescriptor()
				{
					ID = 0L,
					Name = lastIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_Lookup__LastID"),
					Comments = null,
				});

				lookups.Add(new LookupPropertyDescriptor()
				{
					ID = 0L,
					Name = actualDatePropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_Lookup__ActualDate"),
					Comments = null,
				});

				lookups.Add(new LookupPropertyDescriptor()
				{
					ID = 0L,
					Name = actualIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalLimit).Assembly, "Ultima.Metadata.Classes.Resources", "TotalLimit_Lookup__ActualID"),
					Comments = null,
				});
				classDescriptor.LookupProperties = lookups;
				return classDescriptor;
			}
		}
		#endregion

		#region ToString
		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// Converts the value of this instance to its equivalent string representation.
		/// <returns>A string representation of this instance.</returns>
		public override String ToString()
		{
			try
			{
				// The placeholders in ValueDisplayFormat name properties of this class, so
				// renaming a property without updating the format string makes formatting fail.
				// Only FormatException is caught: it is traced and returned as text, while other
				// exceptions still propagate.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "TotalLimit.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		/// <summary>
		/// This type was generated automatically, unless the content was modified manually.
		/// Content-modification will not be retained if(when) the file is regenerated again.
		/// You should not modify this file manually.
		///
		/// The display format for this editable object.
		public const String ValueDisplayFormat = "{ActualDate}, {ActualID}, {LastDate}, {LastID}, {TotalID}";
		#endregion
	}
}
