/*
 * Defines a record type for print package states, mapped to the KERNEL.PRINT_PACKAGE_STATES table
 * with an ID and a Name. Each of the two fields lives in an EditableValue wrapper, which keeps the
 * change flag and edit state that IsChanged, AcceptChanges, RejectChanges and the
 * BeginEdit/EndEdit/CancelEdit methods rely on. Property setters raise PropertyChanging before the
 * write and PropertyChanged after it, but only when the value differs. Two static members build
 * the same DictionaryDescriptor, with ID 201, for export under the "AllDescriptors" and
 * "DescriptorLocator" contracts. The nested Constants class holds the two known state IDs, Active
 * = 1 and Canceled = 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Linq;
using System.Text;
using Ultima;
using Ultima.Collections;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Helpers;
using Ultima.Localization;
using Ultima.Metadata;
using Ultima.ObjectMappings;
using Ultima.Proxy;
using Ultima.Remoting;

namespace Ultima.Metadata
{
	///<summary>Print package states.</summary>
	[Serializable]
	[System.Data.Linq.Mapping.Table(Name = @"KERNEL.PRINT_PACKAGE_STATES")]
	[LocalizedDisplayName(typeof(PrintPackageState), @"Ultima.Metadata.Classes.Resources", @"PrintPackageState")]
	public  class PrintPackageState : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintPackageState>
	{
		/// <summary>
		/// The event-args for ID are held in static fields so that every change notification reuses
		/// one instance. The string must equal the property name that listeners compare against.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(@"ID");
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(@"ID");
		/// <summary>Identity.</summary>
		[System.Data.Linq.Mapping.Column(Name = @"ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(PrintPackageState), @"Ultima.Metadata.Classes.Resources", @"PrintPackageState_ID")]
		[Browsable( true )]
		public long ID
		{
			get
			{
				return this.idValue.Value;
			}
			set
			{
				// Events fire only when NotEqualsTo reports a difference, so assigning the current
				// value again raises nothing. Changing is raised before the write and Changed
				// after it, so a listener sees the old value in the first and the new value in the
				// second.
				if (this.idValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(PrintPackageState.idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(PrintPackageState.idPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// These are cached args for Name, following the same pattern as for ID.
		/// </summary>
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(@"Name");
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(@"Name");
		[Browsable( true )]
		[LocalizedDisplayName(typeof(PrintPackageState), @"Ultima.Metadata.Classes.Resources", @"PrintPackageState_Name")]
		[System.Data.Linq.Mapping.Column(Name = @"NAME", CanBeNull = false)]
		public string Name
		{
			get
			{
				return this.nameValue.Value;
			}
			set
			{
				// The same guard applies here: setting an equal string raises no events and leaves
				// the change flag to the wrapper.
				if (this.nameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(PrintPackageState.namePropertyChangingArgs);
					this.nameValue.Value = value;
					this.OnPropertyChanged(PrintPackageState.namePropertyChangedArgs);
				}
			}
		}
		/// <summary>Returns <c>true</c>, if property ID value has been changed.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable( false )]
		public bool IsIDChanged
		{
			get
			{
				// This reflects only the ID wrapper's own flag. IsChanged combines it with the
				// flag for Name.
				return this.idValue.IsChanged;
			}
		}
		/// <summary>
		/// A null property name tells INotifyPropertyChanged listeners that any property may have
		/// changed. RejectChanges and AcceptChanges use these args because both fields can move at
		/// once.
		/// </summary>
		static private PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static private PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		/// <summary>Returns <c>true</c>, if property Name value has been changed.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable( false )]
		public bool IsNameChanged
		{
			get
			{
				return this.nameValue.IsChanged;
			}
		}
		/// <summary>Initializes a new instance of the PrintPackageState class.</summary>
		public  PrintPackageState()
		{
			// A new instance starts from the default wrapper for each field. Saved and Initialized
			// keep their default of false.
			this.idValue = default(EditableValue<long>);
			this.nameValue = default(EditableValue<string>);
		}
		/// <summary>Initializes a new instance by copying property values from another instance of the PrintPackageState class.</summary>
		///<param name="other">Another instance of the PrintPackageState class which properties values will be copied from.</param>
		public  PrintPackageState(PrintPackageState other) : this()
		{
			// A null source yields an instance with default values instead of an exception. Only
			// the two wrapped fields are copied, so Saved, Initialized and event subscribers are
			// not carried over.
			if (other != null)
			{
				this.idValue = new EditableValue<long>(other.idValue);
				this.nameValue = new EditableValue<string>(other.nameValue);
			}
		}
		/// <summary>INTERNAL USE ONLY! Initializes a new instance of the class during [de]serialization.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected  PrintPackageState(SerializationInfo info, StreamingContext context)
		{
			// Reads the flags under keys "S" and "I", then each wrapper with a StreamingContext
			// whose additional context is 0 for ID and 1 for Name. These keys and indexes must
			// match GetObjectData exactly, or a field would read the other field's data.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
		}
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The write side of the serialization constructor uses the same keys and the same 0/1
			// context indexes, in the same order.
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
		}
		/// <summary>Returns a copy of the object.</summary>
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so the clone keeps the wrappers' state
			// but not Saved, Initialized or subscribers.
			return new PrintPackageState(this);
		}
		/// <summary>Discards the changes made since the last accepted state, thereby marking the object as not dirty.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Nothing happens on a clean object, so RejectChanges raises no all-properties events
			// when no field differs from its accepted state.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(PrintPackageState.allPropertiesChangingArgs);
				
				this.idValue.RejectChanges();
				this.nameValue.RejectChanges();
				
				this.OnPropertyChanged(PrintPackageState.allPropertiesChangedArgs);
			}
		}
		/// <summary>Copies the changes from the editable copy back to the original object instance of <c>IRevertibleChangeTracking</c>, thereby marking the object as not dirty.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Like RejectChanges, this is skipped when nothing changed. Otherwise each wrapper
			// accepts its current value, bracketed by the all-properties Changing and Changed
			// events.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(PrintPackageState.allPropertiesChangingArgs);
				
				this.idValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				
				this.OnPropertyChanged(PrintPackageState.allPropertiesChangedArgs);
			}
		}

		/// <summary>Determines whether the <c>IChangeTracking</c> object has changed since it was last accepted.</summary>
		/// <remarks>
		/// <para>Use <see cref="AcceptChanges">AcceptChanges</see> method to indicate that the object is unchanged.</para>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | evaluates both flags. The result is true if either field
				// has changed.
				return this.idValue.IsChanged | this.nameValue.IsChanged;
			}
		}
		
		/// <summary>Begins an edit on the object.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Edit scope is delegated to each wrapper in turn. No property events are raised here,
			// unlike in the setters.
			this.idValue.BeginEdit();
			this.nameValue.BeginEdit();
		}
		
		/// <summary>Ends the edit process and discards changes to the object, restoring it to its original state.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Each wrapper cancels its own edit. No notification is raised, so bound listeners are
			// not told the values may have reverted.
			this.idValue.CancelEdit();
			this.nameValue.CancelEdit();
		}

		/// <summary>Ends the edit process and copies the changes from the editable copy back to the original object.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Each wrapper ends its own edit. As with BeginEdit, no events are raised.
			this.idValue.EndEdit();
			this.nameValue.EndEdit();
		}
		
		/// <summary>Occurs after a property value has been changed.</summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// This subscribes without a lock. CompareExchange installs the combined delegate
				// only if the field still holds initialHandler. If another thread changed the
				// field in between, the returned currentHandler differs and the loop retries with
				// it, so no concurrent subscription is lost.
				PropertyChangedEventHandler currentHandler = _PropertyChanged;
				PropertyChangedEventHandler initialHandler;
				do
				{
					initialHandler = currentHandler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(initialHandler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, newHandler, initialHandler);
				} while (currentHandler != initialHandler);
			}
			remove
			{
				PropertyChangedEventHandler currentHandler = _PropertyChanged;
				PropertyChangedEventHandler initialHandler;
				do
				{
					initialHandler = currentHandler;
					// Delegate.Remove returns the list unchanged when the handler is not present.
					// The exchange then succeeds on the first pass with the same value.
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(initialHandler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, newHandler, initialHandler);
				} while (currentHandler != initialHandler);
			}
		}
		
		/// <summary>Fires the <see cref="PropertyChanged"/> event.</summary>
		/// <param name="args">The event data.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The event is raised with this instance as sender. With no subscribers nothing is
			// done.
			if (_PropertyChanged != null)
			{
				_PropertyChanged(this, args);
			}
		}

		/// <summary>Occurs before a property value is changed.</summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				// This is the same retry-until-unchanged loop as PropertyChanged, applied to the
				// PropertyChanging backing field.
				PropertyChangingEventHandler currentHandler = _PropertyChanging;
				PropertyChangingEventHandler initialHandler;
				do
				{
					initialHandler = currentHandler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Combine(initialHandler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanging, newHandler, initialHandler);
				} while (currentHandler != initialHandler);
			}
			remove
			{
				PropertyChangingEventHandler currentHandler = _PropertyChanging;
				PropertyChangingEventHandler initialHandler;
				do
				{
					initialHandler = currentHandler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Remove(initialHandler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanging, newHandler, initialHandler);
				} while (currentHandler != initialHandler);
			}
		}
		
		/// <summary>Fires the <see cref="PropertyChanging"/> event.</summary>
		/// <param name="args">The event data.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// PropertyChanging is raised with this instance as sender, and nothing is done when no
			// handler is attached.
			if (_PropertyChanging != null)
			{
				_PropertyChanging(this, args);
			}
		}
		
		/// <summary>Indicates if object was persisted.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get
			{
				return this.saved;
			}
			set
			{
				// Saved is a plain flag with no notification. It is not part of IsChanged, Equals
				// or GetHashCode, and it is serialized under key "S".
				this.saved = value;
			}
		}
		/// <summary>Indicates if objects was initialized.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			get
			{
				return this.initialized;
			}
			set
			{
				// Initialized is reachable only through an IEntity reference. It is serialized
				// under "I" but not copied by the copy constructor.
				this.initialized = value;
			}
		}

		/// <summary>Gets or sets dictionary property value with the specified name.</summary>
		/// <param name="propertyName">Name of property to get value for.</param>
		public object this[string propertyName]
		{
			get
			{
				// Names are matched by an exact, case-sensitive switch, so only "ID" and "Name"
				// resolve. Any other name throws ArgumentOutOfRangeException.
				return this.GetPropertyValue(propertyName);
			}
			set
			{
				// The indexer setter writes straight into the wrapper, bypassing the NotEqualsTo
				// check. It raises neither PropertyChanging nor PropertyChanged, so subscribers
				// are not told of changes made through it.
				this.SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>Returns a Boolean value indicating whether the value of this property has been changed since the last AcceptChanges or RejectChanges was called.</summary>
		/// <param name="propertyName">A string that contains the name of the property being queried for changes.</param>
		public bool IsPropertyChanged(string propertyName)
		{
			// The switch is case-sensitive: "id" or "NAME" falls through to the
			// ArgumentOutOfRangeException.
			switch (propertyName)
			{
				case @"ID":
					return this.IsIDChanged;
				case @"Name":
					return this.IsNameChanged;
			}
			
			throw new ArgumentOutOfRangeException(@"propertyName");
		}
		
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case @"ID":
					return this.idValue.Value;
				case @"Name":
					return this.nameValue.Value;
			}
			
			throw new ArgumentOutOfRangeException(@"propertyName");
		}

		private void SetPropertyValue(string propertyName, object value)
		{
			switch ( propertyName )
			{
				case @"ID":
					// The unboxing cast needs a boxed long. this["ID"] = 5 passes a boxed int and
					// throws InvalidCastException, while this["ID"] = 5L succeeds.
					this.idValue.Value = (long)value;
					return;
				case @"Name":
					// The string cast accepts null. A value of any other type throws
					// InvalidCastException.
					this.nameValue.Value = (string)value;
					return;
			}
			throw new ArgumentOutOfRangeException( @"propertyName" );
		}

		/// <summary>Compares to another object for equality by comparing property values.</summary>
		///<param name="other">Another object to compare to for equality.</param>
		public override bool Equals(object other)
		{
			// The as cast turns any object that is not a PrintPackageState, and null, into null,
			// so such arguments compare unequal.
			return this.Equals(other as PrintPackageState);
		}
		
		/// <summary>Compares to another object for equality by comparing property values.</summary>
		///<param name="other">Another object to compare to for equality.</param>
		public bool Equals(PrintPackageState other)
		{
			if (other == null) return false;
			// Equality is delegated to each wrapper's Equals, ID first and then Name. Saved and
			// Initialized take no part.
			if (!other.idValue.Equals(this.idValue)) return false;
			if (!other.nameValue.Equals(this.nameValue)) return false;
			return true;
		}
		
		/// <summary>Returns a hash code for the current instance.</summary>
		public override int GetHashCode()
		{
			// Both field hashes are XORed with a fixed seed. The hash follows the current field
			// values, so it changes whenever ID or Name is set.
			return 19088743 ^ this.idValue.GetHashCode() ^ this.nameValue.GetHashCode();
		}

		/// <summary>Gets the <see cref="IClassDescriptor">IClassDescriptor</see> instance that describes data model of the <see cref="PrintPackageState">PrintPackageState</see> class.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Each read returns a freshly built descriptor, not a shared one.
				return StaticClassDescriptor;
			}
		}

		/// <summary>Gets the <see cref="IClassDescriptor">IClassDescriptor</see> instance that describes data model of the <see cref="PrintPackageState">PrintPackageState</see> class.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export(@"AllDescriptors")]
		static public IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Builds a new descriptor on every access. Its contents are repeated under case
				// 201 in GetDescriptorByID, so an edit here must be made there as well.
				DictionaryDescriptor dictionaryDescriptorInstance = new DictionaryDescriptor();
				dictionaryDescriptorInstance .ID = 201;
				dictionaryDescriptorInstance .Name = @"PrintPackageState";
				dictionaryDescriptorInstance .Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState");
				dictionaryDescriptorInstance .Type = typeof(PrintPackageState);
				dictionaryDescriptorInstance .ImplementedInterfaces = new List<string>(){@"IDictionaryRecord"};
				dictionaryDescriptorInstance .TableName = @"KERNEL.PRINT_PACKAGE_STATES";
				dictionaryDescriptorInstance .MapObjectName = @"KERNEL.PRINT_PACKAGE_STATES";
				dictionaryDescriptorInstance .SequenceName = @"KERNEL.PRINT_PACKAGE_STATES_SEQ";
				dictionaryDescriptorInstance .Comments = @"Print package states.";
				dictionaryDescriptorInstance .Guid = new Guid(@"C40C7DD5-0FF0-ED2F-EE47-DB2BEDEC38C8");
				// The descriptor shares ValueDisplayFormat with ToString, so both format a record
				// the same way.
				dictionaryDescriptorInstance .DisplayFormat = ValueDisplayFormat;
				dictionaryDescriptorInstance .IsCached = false;
				dictionaryDescriptorInstance .IsSmall = true;
				dictionaryDescriptorInstance .IsKernel = true;
				dictionaryDescriptorInstance .TransparentTranslation = false;
				dictionaryDescriptorInstance .NotificationEnabled = false;
				dictionaryDescriptorInstance .DefaultSearchProperty = @"Name";
				dictionaryDescriptorInstance .ParentProperty = string.Empty;
				dictionaryDescriptorInstance .FilterProperties = new List<string>{@"ID",@"Name"};
				dictionaryDescriptorInstance .IconName = null;
				dictionaryDescriptorInstance .LargeIconName = null;
				dictionaryDescriptorInstance .Icon = null;
				dictionaryDescriptorInstance .LargeIcon = null;
				// ColumnName values match the Column attributes on the ID and Name properties.
				// Both are marked required, matching CanBeNull = false.
				dictionaryDescriptorInstance .Properties = new List<DictionaryPropertyDescriptor>
				{
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = @"ID",
						Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState_ID"),
						Type = PropertyTypes.Long,
						ColumnName = @"ID",
						DefaultValue = string.Empty,
						Comments = @"Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = @"Name",
						Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState_Name"),
						Type = PropertyTypes.String,
						ColumnName = @"NAME",
						DefaultValue = string.Empty,
						Comments = @"=========================================.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}
				};
				// Lookup captions come from separate resource keys ("_Lookup__"), not from the
				// property captions above.
				dictionaryDescriptorInstance.LookupProperties = new List<LookupPropertyDescriptor>
				{
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = @"ID",
						Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = @"Name",
						Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState_Lookup__Name"),
						Comments = null
					}
				};
				// Constant values are read from the nested Constants class, so the numbers 1 and 2
				// are defined in one place only.
				dictionaryDescriptorInstance.Constants = new List<DictionaryConstantDescriptor>
				{
					new DictionaryConstantDescriptor
					{
						ID = 0,
						Name = "Active",
						Comments = "Package is active",
						Value = PrintPackageState.Constants.Active
					},
					new DictionaryConstantDescriptor
					{
						ID = 0,
						Name = "Canceled",
						Comments = "Package is canceled",
						Value = PrintPackageState.Constants.Canceled
					}
				};
				return dictionaryDescriptorInstance;
			}
		}
		
		/// <summary>Returns the descriptor with the specified ID, or <c>null</c> if this class has none with that ID.</summary>
		[System.ComponentModel.Composition.Export(@"DescriptorLocator")]
		static  private IBaseDescriptor GetDescriptorByID(long id)
		{
			 // Only ID 201 produces a descriptor, with the same contents as StaticClassDescriptor.
			 // Any other ID returns null.
			 switch (id)
			 {
				case 201:
				{
					DictionaryDescriptor dictionaryDescriptorInstance = new DictionaryDescriptor();
					dictionaryDescriptorInstance .ID = 201;
					dictionaryDescriptorInstance .Name = @"PrintPackageState";
					dictionaryDescriptorInstance .Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState");
					dictionaryDescriptorInstance .Type = typeof(PrintPackageState);
					dictionaryDescriptorInstance .ImplementedInterfaces = new List<string>(){@"IDictionaryRecord"};
					dictionaryDescriptorInstance .TableName = @"KERNEL.PRINT_PACKAGE_STATES";
					dictionaryDescriptorInstance .MapObjectName = @"KERNEL.PRINT_PACKAGE_STATES";
					dictionaryDescriptorInstance .SequenceName = @"KERNEL.PRINT_PACKAGE_STATES_SEQ";
					dictionaryDescriptorInstance .Comments = @"Print package states.";
					dictionaryDescriptorInstance .Guid = new Guid(@"C40C7DD5-0FF0-ED2F-EE47-DB2BEDEC38C8");
					dictionaryDescriptorInstance .DisplayFormat = ValueDisplayFormat;
					dictionaryDescriptorInstance .IsCached = false;
					dictionaryDescriptorInstance .IsSmall = true;
					dictionaryDescriptorInstance .IsKernel = true;
					dictionaryDescriptorInstance .TransparentTranslation = false;
					dictionaryDescriptorInstance .NotificationEnabled = false;
					dictionaryDescriptorInstance .DefaultSearchProperty = "Name";
					dictionaryDescriptorInstance .ParentProperty = string.Empty;
					dictionaryDescriptorInstance .FilterProperties = new List<string>{@"ID",@"Name"};
					dictionaryDescriptorInstance .IconName = null;
					dictionaryDescriptorInstance .LargeIconName = null;
					dictionaryDescriptorInstance .Icon = null;
					dictionaryDescriptorInstance .LargeIcon = null;
					dictionaryDescriptorInstance .Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"ID",
							Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState_ID"),
							Type = PropertyTypes.Long,
							ColumnName = @"ID",
							DefaultValue = string.Empty,
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Name",
							Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState_Name"),
							Type = PropertyTypes.String,
							ColumnName = @"NAME",
							DefaultValue = string.Empty,
							Comments = @"=========================================.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
					};
					dictionaryDescriptorInstance.LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = @"ID",
							Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = @"Name",
							Caption = ResourceHelper.GetString(typeof(PrintPackageState).Assembly,@"Ultima.Metadata.Classes.Resources",@"PrintPackageState_Lookup__Name"),
							Comments = null
						}
					};
					dictionaryDescriptorInstance.Constants = new List<DictionaryConstantDescriptor>
					{
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Active",
							Comments = "Package is active",
							Value = PrintPackageState.Constants.Active
						},
						new DictionaryConstantDescriptor
						{
							ID = 0,
							Name = "Canceled",
							Comments = "Package is canceled",
							Value = PrintPackageState.Constants.Canceled
						}
					};
					return dictionaryDescriptorInstance;
				}
				default:
					return null;
			}
		}


		/// <summary>Returns a String that represents this <see cref="PrintPackageState">PrintPackageState</see>.</summary>
		public override string ToString()
		{
			try
			{
				// Formats the record with the pattern "{ID}, {Name}" from ValueDisplayFormat.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException formatException)
			{
				// A FormatException is traced in full and turned into a returned message string,
				// so ToString does not propagate it.
				Trace.WriteLine(formatException.ToString());
				return @"PrintPackageState.DisplayFormat references a property that doesn't exist. " + formatException.Message;
			}
		}
		
		IKeyValueStore<string,ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The store is created on first access and cached in linkTableStore, so later
				// reads return the same instance. It routes reads and writes to GetLinkTable and
				// SetLinkTable.
				return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string,ILinkTable>(this.GetLinkTable,this.SetLinkTable));
			}
		}

		void SetLinkTable( string linkTableName, ILinkTable linkTableRecords )
		{
			// This callback, and GetLinkTable below, throws for every name because the class
			// declares no link tables.
			throw new ArgumentOutOfRangeException(@"linkTableName");
		}

		ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException(@"linkTableName");
		}

		IKeyValueStore<string,IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// The store is lazily created once, like LinkTables, around GetDictionaryTable and
				// SetDictionaryTable.
				return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string,IDictionaryTable>(this.GetDictionaryTable,this.SetDictionaryTable));
			}
		}

		void SetDictionaryTable( string dictionaryTableName, IDictionaryTable dictionaryTableRecords )
		{
			// Both dictionary-table callbacks throw for every name because the class exposes no
			// dictionary lists.
			throw new ArgumentOutOfRangeException(@"dictionaryTableName");
		}

		IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			throw new ArgumentOutOfRangeException(@"dictionaryTableName");
		}

		/// <summary>
		/// These two wrappers hold the current and accepted value of each column. Change tracking,
		/// editing, serialization, equality and hashing all go through them.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<string> nameValue;
		/// <summary>
		/// These are the backing delegates for the events. The add and remove accessors change them
		/// only through the CompareExchange loops.
		/// </summary>
		private PropertyChangedEventHandler _PropertyChanged;
		private PropertyChangingEventHandler _PropertyChanging;
		/// <summary>
		/// The persistence and initialization flags are exposed through Saved and
		/// IEntity.Initialized and serialized as "S" and "I".
		/// </summary>
		private bool saved;
		private bool initialized;
		private const string idPropertyName=@"ID";
		private const string namePropertyName=@"Name";
		/// <summary>
		/// Both stores stay null until the matching IDictionaryRecord property is first read.
		/// </summary>
		private KeyValueStore<string,ILinkTable> linkTableStore;
		private KeyValueStore<string,IDictionaryTable> dictionaryTableStore;

		/// <summary>Format of how Name and Value should be displayed for a select list or a drop down list.</summary>
		public const string ValueDisplayFormat = @"{ID}, {Name}";

		/// <summary>Holds various <see cref="PrintPackageState">PrintPackageState</see> constants.</summary>
		public static class Constants
		{
			/// <summary>Package is active</summary>
			public const long Active = 1;
			/// <summary>Package is canceled</summary>
			public const long Canceled = 2;
		}
}
}
