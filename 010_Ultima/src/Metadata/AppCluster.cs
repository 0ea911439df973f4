/*
 * Maps a row of the KERNEL.APP_CLUSTERS table (ID, Name, ParentID, ConfigID) to an editable
 * business object, along with a ClusterConfiguration reference named Config. Each column keeps all
 * its state in its own EditableValue wrapper. The typed properties, the string indexer, change
 * tracking, edit sessions, equality, hashing, copying and serialization all work by visiting those
 * four wrappers, mostly in the order ID, Name, ParentID, ConfigID. The typed setters raise
 * PropertyChanging and PropertyChanged around each real change, while AcceptChanges and
 * RejectChanges raise a single pair that names no property. Class metadata is built fresh on each
 * request and published through two MEF exports: one returns the descriptor, and one finds it by
 * the numeric class ID 102.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
	#region Class 'AppCluster'

	/// <summary>
	/// Application cluster.
	/// Object is Serializable.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.APP_CLUSTERS")]
	[LocalizedDisplayName(typeof(AppCluster), "Ultima.Metadata.Classes.Resources", "AppCluster")]
	public class AppCluster : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<AppCluster>
	{
		#region Fields

		/// <summary>
		/// The four property-name constants do three jobs: they name the cached event args, they
		/// are the case labels in IsPropertyChanged, GetPropertyValue and SetPropertyValue, and
		/// (for ConfigID) they are the ThisKey of the Config reference descriptor, so renaming a
		/// property means changing its constant as well.
		/// </summary>
		private const string namePropertyName = "Name";
		/// <summary>
		/// Holds the Name column value; all state for a column lives in its EditableValue, so there
		/// is no separate backing field to keep in step.
		/// </summary>
		private EditableValue<string> nameValue;

		private const string idPropertyName = "ID";
		/// <summary>
		/// Primary key value; the ID property and the indexer under "ID" both read and write it.
		/// </summary>
		private EditableValue<Int64> idValue;

		private const string parentIDPropertyName = "ParentID";
		/// <summary>
		/// Nullable because PARENT_ID is the one column not marked CanBeNull = false; the
		/// descriptor also lists it as not required and names it as the ParentProperty.
		/// </summary>
		private EditableValue<Int64?> parentIDValue;

		private const string configIDPropertyName = "ConfigID";
		/// <summary>
		/// Foreign key to the configuration row; the Config association joins on it through ThisKey
		/// = "ConfigID".
		/// </summary>
		private EditableValue<Int64> configIDValue;

		#endregion


		#region Constructors

		/// <summary>
		/// Only ConfigID gets an explicit starting value here.
		/// </summary>
		public AppCluster()
		{
			// The value -1 matches the DefaultValue "-1" declared for ConfigID in the class
			// descriptor, so a new record and its metadata agree on the initial configuration ID.
			configIDValue = new EditableValue<Int64>(-1);
		}

		/// <summary>
		/// Creates a copy of <see cref="AppCluster">AppCluster</see> object.
		/// </summary>
		/// <param name="other">Source <see cref="AppCluster">AppCluster</see> object.</param>
		public AppCluster(AppCluster other)
			:
			this()
		{
			// A null source is accepted; the object then keeps what the default constructor set,
			// which is ConfigID -1.
			if (other != null)
			{
				// Each wrapper is built anew from the source's wrapper, so edits made to the copy
				// go through separate EditableValue instances from the original.
				idValue = new EditableValue<Int64>(other.idValue);
				nameValue = new EditableValue<string>(other.nameValue);
				parentIDValue = new EditableValue<Int64?>(other.parentIDValue);
				configIDValue = new EditableValue<Int64>(other.configIDValue);
			}
		}


		/// <summary>
		/// Deserializes a byte stream to <see cref="AppCluster">AppCluster</see> object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> to serialize the object from.</param>
		/// <param name="context">The destination of the serialization.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected AppCluster(SerializationInfo info, StreamingContext context)
		{
			// "S" and "I" are the keys for the Saved and Initialized flags and must match the
			// names written in GetObjectData.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");

			// Each wrapper gets its own additional-context number, 0 to 3, which is paired with
			// the same number for that field in GetObjectData; swapping the numbers on one side
			// would read data into the wrong field.
			idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			parentIDValue = new EditableValue<Int64?>(info, new StreamingContext(context.State, 2));
			configIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 3));
			// Config is restored as a whole object graph from the "Config" entry and comes back
			// null if it was null when written.
			Config = (ClusterConfiguration)info.GetValue("Config", typeof(ClusterConfiguration));
		}


		/// <summary>
		/// Serializes <see cref="AppCluster">AppCluster</see> object to a byte stream.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> to serialize the object from.</param>
		/// <param name="context">The destination of the serialization.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Written with the keys and context numbers that the protected deserializing
			// constructor reads back; together the two methods define one format.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);

			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			parentIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			configIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			// Serializes the referenced ClusterConfiguration together with the record, so that
			// type must itself be serializable for this call to succeed.
			info.AddValue("Config", Config);
		}


		/// <summary>
		/// Retrieves a deep copy of <see cref="AppCluster">AppCluster</see> object.
		/// </summary>
		/// <returns>
		/// Deeply cloned <see cref="AppCluster">AppCluster</see> object.
		/// </returns>
		object ICloneable.Clone()
		{
			// Clone goes through the copy constructor, so it copies exactly what that constructor
			// copies.
			return new AppCluster(this);
		}


		#endregion


		#region IChangeTracking and IEditableObject Members

		/// <summary>
		/// Rejects current changes of <see cref="AppCluster">AppCluster</see> object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Nothing is raised when no wrapper reports a change, so a clean object sends no
			// notifications.
			if (IsChanged)
			{
				// The shared args carry a null property name, which binding listeners read as "all
				// properties"; one pair surrounds the four resets instead of one pair per
				// property.
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				nameValue.RejectChanges();
				parentIDValue.RejectChanges();
				configIDValue.RejectChanges();

				// Raised only after every wrapper has been reset, so handlers see the finished
				// state.
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}


		/// <summary>
		/// Accepts current changes of <see cref="AppCluster">AppCluster</see> object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Follows the same pattern as RejectChanges: it returns at once when the object is
			// clean, and otherwise wraps the four AcceptChanges calls in one all-properties
			// Changing/Changed pair.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				parentIDValue.AcceptChanges();
				configIDValue.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}


		/// <summary>
		/// Gets a value indicating whether <see cref="AppCluster">AppCluster</see> object has been changed.
		/// </summary>
		/// <value><c>true</c> if changed; otherwise, <c>false</c>.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// Starting with false lets each column add a uniform "|| value.IsChanged" line;
				// the chain stops at the first changed wrapper, and ID is checked first.
				return false 
					|| idValue.IsChanged 
					|| nameValue.IsChanged 
					|| parentIDValue.IsChanged 
					|| configIDValue.IsChanged 
				;
			}
		}


		/// <summary>
		/// Begins an edit on an object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Passes the edit session on to each wrapper; no property notifications are raised
			// here, unlike in AcceptChanges and RejectChanges.
			idValue.BeginEdit();
			nameValue.BeginEdit();
			parentIDValue.BeginEdit();
			configIDValue.BeginEdit();
		}


		/// <summary>
		/// Discards changes since the last <see cref="M:System.ComponentModel.IEditableObject.BeginEdit">BeginEdit</see> call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Cancels each wrapper's edit in the same order as BeginEdit and raises no
			// PropertyChanging or PropertyChanged events, even when values go back.
			idValue.CancelEdit();
			nameValue.CancelEdit();
			parentIDValue.CancelEdit();
			configIDValue.CancelEdit();
		}


		/// <summary>
		/// Pushes changes since the last '<see cref="M:System.ComponentModel.BindingList`1.BeginEdit">BeginEdit</see>' call into the underlying object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Commits each wrapper's edit; like BeginEdit and CancelEdit, it raises no events.
			idValue.EndEdit();
			nameValue.EndEdit();
			parentIDValue.EndEdit();
			configIDValue.EndEdit();
		}


		#endregion


		#region INotifyPropertyChanged and INotifyPropertyChanging Members

		/// <summary>
		/// An explicit backing delegate lets OnPropertyChanged call the handlers directly; add and
		/// remove combine delegates into this field and remove them from it.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;
		/// <summary>
		/// Property changed event.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(propertyChanged, value); }
			remove { propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(propertyChanged, value); }
		}

		/// <summary>
		/// Triggers the <see cref="E:PropertyChanged" /> event.
		/// </summary>
		/// <param name="args">The <see cref="T:System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The field is null when nobody has subscribed or all handlers have been removed, so
			// the check avoids a NullReferenceException.
			if (propertyChanged != null)
				propertyChanged(this, args);
		}


		/// <summary>
		/// Static and shared by all instances, since these args carry no per-object data; the null
		/// name means every property changed.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// Same explicit-delegate pattern as propertyChanged, used for the before-change event.
		/// </summary>
		private PropertyChangingEventHandler propertyChanging;
		public event PropertyChangingEventHandler PropertyChanging
		{
			add { propertyChanging = (PropertyChangingEventHandler)Delegate.Combine(propertyChanging, value); }
			remove { propertyChanging = (PropertyChangingEventHandler)Delegate.Remove(propertyChanging, value); }
		}

		/// <summary>
		/// Called before a value is written, so listeners still see the old value while handling
		/// it.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (propertyChanging != null)
				propertyChanging(this, args);
		}


		#endregion


		#region IBusinessObject Members

		/// <summary>
		/// LINQ to SQL maps this property to column ID as a non-null primary key.
		/// </summary>
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(AppCluster), "Ultima.Metadata.Classes.Resources", "AppCluster_ID")]
		[Browsable(true)]
		public Int64 ID
		{
			get { return idValue.Value; }
			set
			{
				// Notifications fire only when NotEqualsTo reports a different value, so assigning
				// the same ID twice raises nothing the second time.
				if (idValue.NotEqualsTo(value))
				{
					// Changing is raised before the write and Changed after it, so a
					// PropertyChanging handler reads the old ID and a PropertyChanged handler
					// reads the new one.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Pre-built args reused by every ID change, which avoids an allocation on each set.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

		/// <summary>
		/// Maps to the non-null NAME column and uses the same compare-then-notify setter as ID.
		/// </summary>
		[Column(Name = "NAME", CanBeNull = false)]
		[LocalizedDisplayName(typeof(AppCluster), "Ultima.Metadata.Classes.Resources", "AppCluster_Name")]
		[Browsable(true)]
		public string Name
		{
			get { return nameValue.Value; }
			set
			{
				if (nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);

		/// <summary>
		/// This column has no CanBeNull flag, which matches the nullable Int64? type; null is a
		/// valid ParentID.
		/// </summary>
		[Column(Name = "PARENT_ID")]
		[LocalizedDisplayName(typeof(AppCluster), "Ultima.Metadata.Classes.Resources", "AppCluster_ParentID")]
		[Browsable(true)]
		public Int64? ParentID
		{
			get { return parentIDValue.Value; }
			set
			{
				if (parentIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(parentIDPropertyChangingArgs);
					parentIDValue.Value = value;
					OnPropertyChanged(parentIDPropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs parentIDPropertyChangingArgs = new PropertyChangingEventArgs(parentIDPropertyName);
		private static PropertyChangedEventArgs parentIDPropertyChangedArgs = new PropertyChangedEventArgs(parentIDPropertyName);

		/// <summary>
		/// Maps to the non-null CONFIG_ID column; this is the key the Config association below
		/// joins on.
		/// </summary>
		[LocalizedDisplayName(typeof(AppCluster), "Ultima.Metadata.Classes.Resources", "AppCluster_ConfigID")]
		[Column(Name = "CONFIG_ID", CanBeNull = false)]
		[Browsable(true)]
		public Int64 ConfigID
		{
			get { return configIDValue.Value; }
			set
			{
				if (configIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(configIDPropertyChangingArgs);
					configIDValue.Value = value;
					OnPropertyChanged(configIDPropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs configIDPropertyChangingArgs = new PropertyChangingEventArgs(configIDPropertyName);
		private static PropertyChangedEventArgs configIDPropertyChangedArgs = new PropertyChangedEventArgs(configIDPropertyName);

		/// <summary>
		/// A LINQ to SQL association in which ConfigID on this record matches ID on
		/// ClusterConfiguration. Config is a plain auto-property, so setting it does not update
		/// ConfigID or raise events, and changing ConfigID does not reload Config.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "ConfigID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(AppCluster), "Ultima.Metadata.Classes.Resources", "AppCluster_Config")]
		public ClusterConfiguration Config { get; set; }

		#region DEBUG

		/// <summary>
		/// Gets a value indicating whether <see cref="AppCluster.ID">ID</see> value has been changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged { get { return idValue.IsChanged; } }


		/// <summary>
		/// Gets a value indicating whether <see cref="AppCluster.Name">Name</see> value has been changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged { get { return nameValue.IsChanged; } }


		/// <summary>
		/// Gets a value indicating whether <see cref="AppCluster.ParentID">ParentID</see> value has been changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsParentIDChanged { get { return parentIDValue.IsChanged; } }


		/// <summary>
		/// Gets a value indicating whether <see cref="AppCluster.ConfigID">ConfigID</see> value has been changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsConfigIDChanged { get { return configIDValue.IsChanged; } }


		#endregion


		#endregion


		#region IEntity Members

		#region DEBUG

		/// <summary>
		/// Gets or sets a value indicating whether <see cref="AppCluster">AppCluster</see> object is saved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			// A plain flag with no change tracking or notification; it travels through
			// serialization under the key "S".
			get { return saved; }
			set { saved = value; }
		}
		private bool saved;


		/// <summary>
		/// Gets or sets a value indicating whether <see cref="AppCluster">AppCluster</see> object is Initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			// Explicit IEntity implementation, so it can be reached only through an IEntity
			// reference; it is serialized under the key "I".
			get { return initialized; }
			set { initialized = value; }
		}
		private bool initialized;


		#endregion


		#endregion


		#region IDictionaryRecord Members

		/// <summary>
		/// Gets or sets any property defined in <see cref="AppCluster.StaticClassDescriptor">Class Descriptor</see>.
		/// </summary>
		public object this[string propertyName]
		{
			// Reads and writes by property name using the same four constants; GetPropertyValue
			// and SetPropertyValue set the rules for unknown names and casts.
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}


		/// <summary>
		/// Indicates whether properties value had been changed since the last time it was saved to the database.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			// A C# switch on a string is ordinal and case-sensitive: "Name" matches, but "name"
			// falls through to the exception.
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case namePropertyName: return IsNameChanged;
				case parentIDPropertyName: return IsParentIDChanged;
				case configIDPropertyName: return IsConfigIDChanged;
			}

			// Any name other than the four columns ends here, including "Config" and null.
			throw new ArgumentOutOfRangeException("propertyName");
		}


		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				// Value types come back boxed: ID and ConfigID as boxed Int64, ParentID as a boxed
				// Int64 or null.
				case idPropertyName: return idValue.Value;
				case namePropertyName: return nameValue.Value;
				case parentIDPropertyName: return parentIDValue.Value;
				case configIDPropertyName: return configIDValue.Value;
			}

			throw new ArgumentOutOfRangeException("propertyName");
		}


		/// <summary>
		/// Writes straight into the wrapper and bypasses the typed setters, so no equality check is
		/// made and no PropertyChanging or PropertyChanged event is raised.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				// Unboxing needs an exact Int64: a boxed int such as 5 throws
				// InvalidCastException, and null throws NullReferenceException.
				case idPropertyName: idValue.Value = (Int64)value; break;
				case namePropertyName: nameValue.Value = (string)value; break;
				// The Int64? cast accepts null as well as a boxed Int64.
				case parentIDPropertyName: parentIDValue.Value = (Int64?)value; break;
				case configIDPropertyName: configIDValue.Value = (Int64)value; break;

				default:
					// Same rule as IsPropertyChanged: an unknown or null name throws
					// ArgumentOutOfRangeException.
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}


		#endregion


		#region Equals Members

		public override bool Equals(object other)
		{
			// The `as` cast turns any argument that is not an AppCluster into null, and the typed
			// overload answers null with false.
			return Equals(other as AppCluster);
		}


		public bool Equals(AppCluster other)
		{
			if (other == null)
				return false;

			// Compares whole wrappers, not just the key, so two records with the same ID but
			// different Names are unequal; Config plays no part in equality.
			if (!other.idValue.Equals(idValue))
				return false;

			if (!other.nameValue.Equals(nameValue))
				return false;

			if (!other.parentIDValue.Equals(parentIDValue))
				return false;

			if (!other.configIDValue.Equals(configIDValue))
				return false;

			// Reached only when all four wrappers match.
			return true;
		}


		public override int GetHashCode()
		{
			// XORs a fixed seed with the four wrapper hashes, using the same four fields as
			// Equals. Because those fields are mutable, changing one after the object is stored in
			// a hash set or dictionary changes its hash.
			return 19088743
				^ idValue.GetHashCode()
				^ nameValue.GetHashCode()
				^ parentIDValue.GetHashCode()
				^ configIDValue.GetHashCode()
				;
		}


		#endregion


		#region IHasClassDescriptor Members

		[EditorBrowsable(EditorBrowsableState.Advanced)]
	    [Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			// Gives instance access to the same metadata; each call builds a new descriptor
			// through the static property.
			get { return StaticClassDescriptor; }
		}


		/// <summary>
		/// Gets the class descriptor.
		/// </summary>
		/// <value>The class descriptor.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Each get builds a new descriptor, with fresh lists and freshly loaded resource
				// strings and images. The same construction is repeated in GetDescriptorByID under
				// case 102, and the two must stay identical.
				var cd = new DictionaryDescriptor();
				// 102 is the class ID; GetDescriptorByID answers to the same number.
				cd.ID = 102;
				cd.Name = "AppCluster";
				cd.Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster");
				cd.Type = typeof(AppCluster);
				cd.ImplementedInterfaces = new List<string> {"IDictionaryRecord"};
				cd.TableName = "KERNEL.APP_CLUSTERS";
				cd.MapObjectName = "KERNEL.APP_CLUSTERS";
				cd.SequenceName = "KERNEL.APP_CLUSTERS_SEQ";
				cd.Comments = @"Application cluster.";
				cd.Guid = new Guid("94502a8aFAE84F334A4E8E3CF3ACFF86");
				// Uses ValueDisplayFormat, the same template ToString formats with.
				cd.DisplayFormat = ValueDisplayFormat;
				cd.IsCached = false;
				cd.IsSmall = true;
				cd.IsKernel = true;
				cd.TransparentTranslation = false;
				cd.NotificationEnabled = true;
				cd.DefaultSearchProperty = "Name";
				// Names ParentID as the property that links a record to its parent.
				cd.ParentProperty = "ParentID";
				// The filterable properties are listed by their C# property names, not by column
				// names.
				cd.FilterProperties = new List<string> {"ID", "Name", "ParentID", "ConfigID"};
				cd.IconName = "ClassIcons\\Cluster.png";
				cd.LargeIconName = "ClassIcons\\ClusterLarge.png";
				// Loaded from the assembly's "Ultima.Metadata.Classes.Resources" resources and
				// cast to Image; the cast throws if the resource is not an Image.
				cd.Icon = (Image)ResourceHelper.GetObject(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_CmdIcon");
				cd.LargeIcon = (Image)ResourceHelper.GetObject(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_LargeCmdIcon");
				// One property descriptor per mapped column, in the same order as the wrappers;
				// ColumnName repeats the Column attribute names, and ConfigID's DefaultValue "-1"
				// mirrors the default constructor.
				cd.Properties = new List<DictionaryPropertyDescriptor>
				{
					#region ID

					new DictionaryPropertyDescriptor
					{
					ID = 0,
					Name = "ID",
					Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_ID"),
					Type = PropertyTypes.Int64,
					ColumnName = "ID",
					DefaultValue = string.Empty,
					Comments = @"Identity.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false,
					},

					#endregion


					#region Name

					new DictionaryPropertyDescriptor
					{
					ID = 0,
					Name = "Name",
					Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_Name"),
					Type = PropertyTypes.String,
					ColumnName = "NAME",
					DefaultValue = string.Empty,
					Comments = @"Name.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false,
					},

					#endregion


					#region ParentID

					new DictionaryPropertyDescriptor
					{
					ID = 0,
					Name = "ParentID",
					Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_ParentID"),
					Type = PropertyTypes.Int64,
					ColumnName = "PARENT_ID",
					DefaultValue = string.Empty,
					Comments = @"Parent cluster (it's a service property).",
					StringSize = 0,
					IsRequired = false,
					IsTranslatable = false,
					},

					#endregion


					#region ConfigID

					new DictionaryPropertyDescriptor
					{
					ID = 0,
					Name = "ConfigID",
					Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_ConfigID"),
					Type = PropertyTypes.Int64,
					ColumnName = "CONFIG_ID",
                    DefaultValue = "-1",
					Comments = @"Configuration ID.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false,
					},

					#endregion

				};
				// The single reference ties the Config property to ClusterConfiguration through
				// configIDPropertyName; the target's class descriptor is reached through a lambda,
				// so it is built only when asked for.
				cd.References = new List<DictionaryReferenceDescriptor>
				{
					#region AppCluster-ClusterConfiguration

					new DictionaryReferenceDescriptor
					{
					ID = 0,
					Name = "Config",
                    Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_Config"),
					Type = "ClusterConfiguration",
					ThisKey = configIDPropertyName,
					Comments = @"Config.",
					GetClassDescriptor = () => ClusterConfiguration.StaticClassDescriptor,
					},

					#endregion

				};
				// The lookup shows ID and Name, the same two values that ValueDisplayFormat
				// prints.
				cd.LookupProperties = new List<LookupPropertyDescriptor>
				{
					#region ID

					new LookupPropertyDescriptor
					{
					ID = 0,
					Name = "ID",
					Comments = null,
					Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_Lookup__ID"),
					},

					#endregion


					#region Name

					new LookupPropertyDescriptor
					{
					ID = 0,
					Name = "Name",
					Comments = null,
					Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_Lookup__Name"),
					},

					#endregion

				};
				return cd;
			}
		}


		#region Descriptor locator

		/// <summary>
		/// MEF exports this private static method under the "DescriptorLocator" contract, so
		/// importers receive a delegate that maps a numeric ID to a descriptor.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Only ID 102 is recognized here; any other number takes the default branch.
			switch (id)
			{
				#region AppCluster

				case 102:
				{
					// Builds the same descriptor as StaticClassDescriptor, repeated line for line;
					// a change to one must be copied to the other.
					var cd = new DictionaryDescriptor();
					cd.ID = 102;
					cd.Name = "AppCluster";
					cd.Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster");
					cd.Type = typeof(AppCluster);
					cd.ImplementedInterfaces = new List<string> {"IDictionaryRecord"};
					cd.TableName = "KERNEL.APP_CLUSTERS";
					cd.MapObjectName = "KERNEL.APP_CLUSTERS";
					cd.SequenceName = "KERNEL.APP_CLUSTERS_SEQ";
					cd.Comments = @"Application cluster.";
					cd.Guid = new Guid("94502a8aFAE84F334A4E8E3CF3ACFF86");
					cd.DisplayFormat = ValueDisplayFormat;
					cd.IsCached = false;
					cd.IsSmall = true;
					cd.IsKernel = true;
					cd.TransparentTranslation = false;
					cd.NotificationEnabled = true;
					cd.DefaultSearchProperty = "Name";
					cd.ParentProperty = "ParentID";
					cd.FilterProperties = new List<string> {"ID", "Name", "ParentID", "ConfigID"};
					cd.IconName = "ClassIcons\\Cluster.png";
					cd.LargeIconName = "ClassIcons\\ClusterLarge.png";
					cd.Icon = (Image)ResourceHelper.GetObject(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_CmdIcon");
					cd.LargeIcon = (Image)ResourceHelper.GetObject(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_LargeCmdIcon");
					cd.Properties = new List<DictionaryPropertyDescriptor>
					{
						#region ID

						new DictionaryPropertyDescriptor
						{
						ID = 0,
						Name = "ID",
						Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_ID"),
						Type = PropertyTypes.Int64,
						ColumnName = "ID",
						DefaultValue = string.Empty,
						Comments = @"Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
						},

						#endregion


						#region Name

						new DictionaryPropertyDescriptor
						{
						ID = 0,
						Name = "Name",
						Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_Name"),
						Type = PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = string.Empty,
						Comments = @"Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
						},

						#endregion


						#region ParentID

						new DictionaryPropertyDescriptor
						{
						ID = 0,
						Name = "ParentID",
						Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_ParentID"),
						Type = PropertyTypes.Int64,
						ColumnName = "PARENT_ID",
						DefaultValue = string.Empty,
						Comments = @"Parent cluster (it's a service property).",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false,
						},

						#endregion


						#region ConfigID

						new DictionaryPropertyDescriptor
						{
						ID = 0,
						Name = "ConfigID",
						Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_ConfigID"),
						Type = PropertyTypes.Int64,
						ColumnName = "CONFIG_ID",
                        DefaultValue = "-1",
						Comments = @"Configuration ID.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
						},

						#endregion

					};
					cd.References = new List<DictionaryReferenceDescriptor>
					{
						#region AppCluster-ClusterConfiguration

						new DictionaryReferenceDescriptor
						{
						ID = 0,
						Name = "Config",
                        Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_Config"),
						Type = "ClusterConfiguration",
						ThisKey = configIDPropertyName,
						Comments = @"Config.",
						GetClassDescriptor = () => ClusterConfiguration.StaticClassDescriptor,
						},

						#endregion

					};
					cd.LookupProperties = new List<LookupPropertyDescriptor>
					{
						#region ID

						new LookupPropertyDescriptor
						{
						ID = 0,
						Name = "ID",
						Comments = null,
						Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_Lookup__ID"),
						},

						#endregion


						#region Name

						new LookupPropertyDescriptor
						{
						ID = 0,
						Name = "Name",
						Comments = null,
						Caption = ResourceHelper.GetString(Assembly.GetExecutingAssembly(), "Ultima.Metadata.Classes.Resources", "AppCluster_Lookup__Name"),
						},

						#endregion

					};
					return cd; 
				}

				#endregion

				// Null tells the caller that this class does not describe the requested ID.
				default: return null;
			}
		}


		#endregion


		#endregion


		#region Value Display

		/// <summary>
		/// The value display format.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {Name}";


		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// FormatWith fills the {ID} and {Name} placeholders from this object; a
			// FormatException means the template names something it cannot resolve.
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				// The full exception goes to the trace listeners, and the caller gets a readable
				// message instead of an exception.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "AppCluster.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}


		#endregion


		#region IDictionaryRecord Members

		/// <summary>
		/// Created on first access to LinkTables.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// The ?? with an assignment builds the store on the first read and returns the same
			// store on later reads.
			get { return (linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable))); }
		}

		/// <summary>
		/// The class has no link tables, so the setter throws for every name.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// Every lookup through the LinkTables store ends here and throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}


		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			// Uses the same lazy pattern as LinkTables.
			get { return (dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable))); }
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			// The class has no dictionary lists, so any name throws.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			// Every read through DictionaryLists also throws ArgumentOutOfRangeException.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		#endregion
	}

	#endregion
}
