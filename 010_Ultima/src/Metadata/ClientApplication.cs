/*
 * Holds one client application record as five change-tracked scalar values plus two child lists,
 * modules and tags, mapped through LINQ to SQL attributes onto KERNEL.VCLIENT_APPS. Each scalar
 * lives in an EditableValue holder. The typed setters raise PropertyChanging and PropertyChanged
 * only when NotEqualsTo reports a difference, and IsChanged, AcceptChanges and RejectChanges fold
 * over all five holders and both lists. Instances can be deep-copied, serialized field by field
 * and compared by value. The class also builds a DictionaryDescriptor describing itself, exports
 * it through MEF, and exposes its child lists by name to generic code through IDictionaryRecord.
 */
namespace Ultima.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Reflection;
	using System.Diagnostics;
	using System.Drawing;
	using System.Runtime;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.Text;
	using System.Xml.Serialization;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using Ultima.EditableObjects;
	using Ultima.ClassDescriptors;
	using Ultima.Localization;
	using Ultima.Util.Extensions;

    /// <summary>
    /// Because the class also implements ISerializable, the runtime formatter calls GetObjectData
    /// and the protected (info, context) constructor instead of copying fields itself. Adding a
    /// field therefore means updating both of them together.
    /// </summary>
    [Serializable]

    [LocalizedDisplayName(typeof(ClientApplication), "Ultima.Metadata.Classes.Resources", "ClientApplication")]
	[Table(Name = "KERNEL.VCLIENT_APPS")]
    public class ClientApplication : IDictionaryRecord, IBusinessObject, ISerializable, ICloneable, IEquatable<ClientApplication>
    {
                #region Names

        /// <summary>
        /// The ID property's name.
        /// </summary>
        private const string idPropertyName = "ID";
        /// <summary>
        /// The Name property's name.
        /// </summary>
        private const string namePropertyName = "Name";
        /// <summary>
        /// The Description property's name.
        /// </summary>
        private const string descriptionPropertyName = "Description";
        /// <summary>
        /// The BinaryFiles property's name.
        /// </summary>
        private const string binaryFilesPropertyName = "BinaryFiles";
        /// <summary>
        /// The BinaryResources property's name.
        /// </summary>
        private const string binaryResourcesPropertyName = "BinaryResources";

        #endregion

        /// <summary>
        /// The key to use for formatting display string.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";

        #region Private Fields

        /// <summary>
        /// The ID holder, read by the ID getter, IsIDChanged, the indexer, Equals and GetHashCode,
        /// and driven by the edit and accept/reject methods.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> nameValue;
        private EditableValue<string> descriptionValue;
        private EditableValue<string> binaryFilesValue;
        private EditableValue<string> binaryResourcesValue;

        /// <summary>
        /// These two flags sit outside change tracking. Only Saved, IEntity.Initialized and the
        /// serialization pair read or write them, and neither IsChanged nor Equals looks at them.
        /// </summary>
        private bool saved;
        private bool initialized;

        #endregion

        #region Property Change Arguments

        /// <summary>
        /// These argument objects are static, so every instance reuses the same object each time it
        /// raises an event for a given property, instead of allocating one per change.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
        private static PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs(descriptionPropertyName);
        private static PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs(descriptionPropertyName);
        private static PropertyChangingEventArgs binaryFilesPropertyChangingArgs = new PropertyChangingEventArgs(binaryFilesPropertyName);
        private static PropertyChangedEventArgs binaryFilesPropertyChangedArgs = new PropertyChangedEventArgs(binaryFilesPropertyName);
        private static PropertyChangingEventArgs binaryResourcesPropertyChangingArgs = new PropertyChangingEventArgs(binaryResourcesPropertyName);
        private static PropertyChangedEventArgs binaryResourcesPropertyChangedArgs = new PropertyChangedEventArgs(binaryResourcesPropertyName);
        /// <summary>
        /// A null property name tells listeners that any or all properties may have changed.
        /// RejectChanges and AcceptChanges raise these once, instead of one event per field.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
		[LocalizedDisplayName(typeof(ClientApplication), "Ultima.Metadata.Classes.Resources", "ClientApplication_ID")]
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[System.ComponentModel.Browsable(true)]
        public long ID
        {
            get
            {
				return idValue.Value;
            }
            set
            {
				// Nothing is raised when the new ID equals the current one, so assigning the same
				// value twice is silent. PropertyChanging fires before the store and
				// PropertyChanged after it, so Changing handlers still read the old ID.
				if (idValue.NotEqualsTo(value))
				{
	                OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
	                OnPropertyChanged(idPropertyChangedArgs);
				}
            }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
		[LocalizedDisplayName(typeof(ClientApplication), "Ultima.Metadata.Classes.Resources", "ClientApplication_Name")]
        [Column(Name = "NAME", CanBeNull = false)]
		[System.ComponentModel.Browsable(true)]
        public string Name
        {
            get
            {
				return nameValue.Value;
            }
            set
            {
				// Same guard and event order as the ID setter. Setting Name to an equal string
				// raises no events.
				if (nameValue.NotEqualsTo(value))
				{
	                OnPropertyChanging(namePropertyChangingArgs);
                    nameValue.Value = value;
	                OnPropertyChanged(namePropertyChangedArgs);
				}
            }
        }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
		[LocalizedDisplayName(typeof(ClientApplication), "Ultima.Metadata.Classes.Resources", "ClientApplication_Description")]
        [Column(Name = "DESCRIPTION", CanBeNull = false)]
		[System.ComponentModel.Browsable(true)]
        public string Description
        {
            get
            {
				return descriptionValue.Value;
            }
            set
            {
				// Same pattern as Name. CanBeNull is false on this column, but the setter itself
				// accepts null without checking.
				if (descriptionValue.NotEqualsTo(value))
				{
	                OnPropertyChanging(descriptionPropertyChangingArgs);
                    descriptionValue.Value = value;
	                OnPropertyChanged(descriptionPropertyChangedArgs);
				}
            }
        }

        /// <summary>
        /// Gets or sets the BinaryFiles.
        /// </summary>
        /// <value>The BinaryFiles.</value>
        [Column(Name = "BINARY_FILES", CanBeNull = true)]
		[LocalizedDisplayName(typeof(ClientApplication), "Ultima.Metadata.Classes.Resources", "ClientApplication_BinaryFiles")]
		[System.ComponentModel.Browsable(true)]
        public string BinaryFiles
        {
            get
            {
				return binaryFilesValue.Value;
            }
            set
            {
				// Same guard-then-notify pattern. This column is nullable in the mapping
				// (CanBeNull = true), matching IsRequired = false in the descriptor.
				if (binaryFilesValue.NotEqualsTo(value))
				{
	                OnPropertyChanging(binaryFilesPropertyChangingArgs);
                    binaryFilesValue.Value = value;
	                OnPropertyChanged(binaryFilesPropertyChangedArgs);
				}
            }
        }

        /// <summary>
        /// Gets or sets the BinaryResources.
        /// </summary>
        /// <value>The BinaryResources.</value>
        [Column(Name = "BIN_RESOURCES", CanBeNull = true)]
		[LocalizedDisplayName(typeof(ClientApplication), "Ultima.Metadata.Classes.Resources", "ClientApplication_BinaryResources")]
		[System.ComponentModel.Browsable(true)]
        public string BinaryResources
        {
            get
            {
				return binaryResourcesValue.Value;
            }
            set
            {
				// Same guard-then-notify pattern as the other scalar setters.
				if (binaryResourcesValue.NotEqualsTo(value))
				{
	                OnPropertyChanging(binaryResourcesPropertyChangingArgs);
                    binaryResourcesValue.Value = value;
	                OnPropertyChanged(binaryResourcesPropertyChangedArgs);
				}
            }
        }


        /// <summary>
        /// Gets the list of ClientAppModules.
        /// </summary>
        /// <value> The list of ClientAppModules. </value>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "ApplicationID")]
		public DictionaryTable<ClientAppModule> ClientAppModules { get; private set; }

        /// <summary>
        /// Gets the list of Tags.
        /// </summary>
        /// <value> The list of Tags. </value>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags { get; private set; }


        /// <summary>
        /// Gets a value indicating whether the <see cref="ID"/> property is changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            // Reports only the ID holder's own state. Changes to ClientAppModules or Tags never
            // show up in these per-property flags, only in IsChanged.
            get { return idValue.IsChanged; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Name"/> property is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsNameChanged
        {
            get { return nameValue.IsChanged; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Description"/> property is changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDescriptionChanged
        {
            get { return descriptionValue.IsChanged; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="BinaryFiles"/> property is changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsBinaryFilesChanged
        {
            get { return binaryFilesValue.IsChanged; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="BinaryResources"/> property is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsBinaryResourcesChanged
        {
            get { return binaryResourcesValue.IsChanged; }
        }


        #endregion

        /// <summary>
        /// Creates both child tables empty and forwards each ListChanged as a PropertyChanged named
        /// after the list. A listener bound to this record therefore sees an edit inside either
        /// list as a change of the list property. A new args object is created on each forward.
        /// </summary>
        public ClientApplication()
            : base()
		{
            ClientAppModules = new DictionaryTable<ClientAppModule>();
            ClientAppModules.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("ClientAppModules"));
            Tags = new DictionaryTable<MetadataTag>();
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
		}

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"> An instance of ClientApplication to copy from. </param>
        public ClientApplication(ClientApplication other): this()
        {
            // A null argument leaves the instance exactly as the parameterless constructor built
            // it: empty lists and default holders.
            if (other != null)
            {
                // Each scalar gets a new holder built from the other instance's holder rather than
                // sharing that reference. Later edits here go into this record's own holders.
                idValue = new EditableValue<long>(other.idValue);
                nameValue = new EditableValue<string>(other.nameValue);
                descriptionValue = new EditableValue<string>(other.descriptionValue);
                binaryFilesValue = new EditableValue<string>(other.binaryFilesValue);
                binaryResourcesValue = new EditableValue<string>(other.binaryResourcesValue);

                // The tables created by this() are replaced with fresh ones filled through the
                // element copy constructors. The two records therefore hold separate
                // ClientAppModule and MetadataTag objects, and the handlers are attached to the
                // new tables.
                ClientAppModules = new DictionaryTable<ClientAppModule>();
                ClientAppModules.CopyFrom(other.ClientAppModules, x => new ClientAppModule(x));
                ClientAppModules.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("ClientAppModules"));
                Tags = new DictionaryTable<MetadataTag>();
                Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientApplication"/> class and deserializes attribute values.
		/// </summary>
		/// <param name="info"> The serialization info. </param>
		/// <param name="context"> The serialization context. </param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected ClientApplication(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
		{
		    // This reads the same keys in the same order GetObjectData writes them: the flags
		    // under "S" and "I", then each holder under a StreamingContext whose additional data
		    // is its index, 0 through 4. Each holder must be read with the same index it was
		    // written with, or the values end up in the wrong fields.
		    saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            descriptionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            binaryFilesValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            binaryResourcesValue = new EditableValue<string>(info, new StreamingContext(context.State, 4));

            // Both tables are read back as whole objects, and their handlers are attached here.
            // This constructor does not chain to the parameterless one, so nothing else subscribes
            // them.
            ClientAppModules = (DictionaryTable<ClientAppModule>)info.GetValue("ClientAppModules", typeof(DictionaryTable<ClientAppModule>));
            ClientAppModules.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("ClientAppModules"));
            Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
		}

		/// <summary>
		/// Serializes object values to <paramref name="info"/> instance.
		/// </summary>
		/// <param name="info"> The serialization info to populate with data. </param>
		/// <param name="context"> The serialization context. </param>
		void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
        {
		    // The keys and indexes here mirror the deserialization constructor. Renumbering or
		    // renaming on only one side breaks reading data written by the other.
		    info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            descriptionValue.GetObjectData(info, new StreamingContext(context.State, 2));
            binaryFilesValue.GetObjectData(info, new StreamingContext(context.State, 3));
            binaryResourcesValue.GetObjectData(info, new StreamingContext(context.State, 4));

            info.AddValue("ClientAppModules", ClientAppModules);
            info.AddValue("Tags", Tags);
		}

		/// <summary>
		/// Creates a copy of the <see cref="ClientApplication"/> instance.
		/// </summary>
		/// <returns></returns>
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so the clone owns its holders and its
			// child element objects. The result is typed object, and callers must cast it.
			return new ClientApplication(this);
		}

		/// <summary>
		/// Rolls back all changed values to their original state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Does nothing when nothing has changed, so no events fire. Otherwise it raises one
			// all-properties Changing, reverts all five holders and both lists, then raises one
			// all-properties Changed. The per-property events are not raised.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				descriptionValue.RejectChanges();
				binaryFilesValue.RejectChanges();
				binaryResourcesValue.RejectChanges();
                ClientAppModules.RejectChanges();
                Tags.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Sets current property values as original.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same shape as RejectChanges: skipped entirely when IsChanged is false. Otherwise it
			// commits every holder and both lists between a single pair of all-properties events.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				descriptionValue.AcceptChanges();
				binaryFilesValue.AcceptChanges();
				binaryResourcesValue.AcceptChanges();
                ClientAppModules.AcceptChanges();
                Tags.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Gets a value indicating whether any property of the object is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get {
				// The single | evaluates every operand with no short-circuit. The result is true
				// if any of the five holders or either list reports a change; for example, only an
				// added tag still makes it true.
				return idValue.IsChanged | nameValue.IsChanged | descriptionValue.IsChanged | binaryFilesValue.IsChanged | binaryResourcesValue.IsChanged | ClientAppModules.IsChanged | Tags.IsChanged; 
			}
		}


		/// <summary>
		/// Initializes a new transaction.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit transaction covers only the five scalar holders. ClientAppModules and Tags
			// are outside it, so CancelEdit does not undo list edits made after BeginEdit.
			idValue.BeginEdit();
			nameValue.BeginEdit();
			descriptionValue.BeginEdit();
			binaryFilesValue.BeginEdit();
			binaryResourcesValue.BeginEdit();
		}

		/// <summary>
		/// Rolls back the changes made in the transaction.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// No PropertyChanging or PropertyChanged is raised here, so bound listeners are not
			// notified of values restored by CancelEdit.
			idValue.CancelEdit();
			nameValue.CancelEdit();
			descriptionValue.CancelEdit();
			binaryFilesValue.CancelEdit();
			binaryResourcesValue.CancelEdit();
		}

		/// <summary>
		/// Accepts the made changes, ending the transaction.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Like BeginEdit and CancelEdit, this touches only the five scalar holders and raises
			// no events.
			idValue.EndEdit();
			nameValue.EndEdit();
			descriptionValue.EndEdit();
			binaryFilesValue.EndEdit();
			binaryResourcesValue.EndEdit();
		}

		/// <summary>
		/// Occurs when a property of this object is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="args">Event arguments.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The null check lets the typed setters, RejectChanges and AcceptChanges call this
			// even when nobody has subscribed.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}


		/// <summary>
		/// Occurs when a property of this object is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raises the <see cref="PropertyChanging"/> event.
		/// </summary>
		/// <param name="args">Event arguments.</param>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			// Guarded the same way as OnPropertyChanged, so raising Changing with no subscribers
			// is a no-op.
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}



		#region IEntity Members

		/// <summary>
		/// Gets or sets a value indicating whether the object is saved.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			// A plain flag with no event, serialized under "S". It is not part of IsChanged,
			// Equals or GetHashCode.
			get { return saved; }
			set { saved = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the object is initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			// Explicit IEntity member backed by the initialized field, serialized under "I".
			// Reaching it requires a cast to IEntity.
			get { return initialized; }
			set { initialized = value; }
		}

		/// <summary>
		/// Gets the indexed property value.
		/// </summary>
		/// <value></value>
		public object this[string propertyName]
		{
			// The indexer accepts only the five scalar property names. The list names and any
			// other string throw ArgumentOutOfRangeException from both get and set.
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Determines whether the specified property is changed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>
		/// 	<c>true</c> if the specified property is changed; otherwise, <c>false</c>.
		/// </returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// Matching is exact and case-sensitive, so "id" or "ClientAppModules" reach the
			// default branch and throw.
			switch (propertyName)
			{
                case idPropertyName:
                    return IsIDChanged;
                case namePropertyName:
                    return IsNameChanged;
                case descriptionPropertyName:
                    return IsDescriptionChanged;
                case binaryFilesPropertyName:
                    return IsBinaryFilesChanged;
                case binaryResourcesPropertyName:
                    return IsBinaryResourcesChanged;
                default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Gets the specified property value.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns></returns>
		private object GetPropertyValue(string propertyName)
		{
			// Values come back boxed; the ID is returned as a boxed long.
			switch (propertyName)
			{
                case idPropertyName:
                    return idValue.Value;
                case namePropertyName:
                    return nameValue.Value;
                case descriptionPropertyName:
                    return descriptionValue.Value;
                case binaryFilesPropertyName:
                    return binaryFilesValue.Value;
                case binaryResourcesPropertyName:
                    return binaryResourcesValue.Value;
                default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Sets the specified property value.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		private void SetPropertyValue(string propertyName, object value)
		{
			// Writes go straight into the holders and bypass the typed setters, so there is no
			// NotEqualsTo check and no PropertyChanging or PropertyChanged. The ID cast is an
			// unbox: a boxed int 5 throws InvalidCastException, and null throws
			// NullReferenceException. The string casts accept null.
			switch (propertyName)
			{
                case idPropertyName:
                    idValue.Value = (long)value;
                    return;
                case namePropertyName:
                    nameValue.Value = (string)value;
                    return;
                case descriptionPropertyName:
                    descriptionValue.Value = (string)value;
                    return;
                case binaryFilesPropertyName:
                    binaryFilesValue.Value = (string)value;
                    return;
                case binaryResourcesPropertyName:
                    binaryResourcesValue.Value = (string)value;
                    return;
                default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}


		#endregion

        #region IEquatable<ClientApplication> Members
        
        public override bool Equals(object other)
        {
            // The as-cast yields null for null and for any object that is not a ClientApplication,
            // and the typed Equals returns false for null.
            return Equals(other as ClientApplication);
        }

        /// <summary>
        /// Determines whether the specified <see cref="ClientApplication"/> is equal to this instance.
        /// </summary>
        /// <param name="other"> The <see cref="ClientApplication"/> to compare with this instance. </param>
        /// <returns>
        /// Value indicating whether specified object is equal to the instance.
        /// </returns>
        public bool Equals( ClientApplication other)
        {
            // The five holders are compared one by one with EditableValue.Equals, and the first
            // mismatch returns false without checking the rest.
            if (other == null)
            {
                return false;
            }
            else if (! other.idValue.Equals(idValue))
            {
		        return false;
            }
            else if (! other.nameValue.Equals(nameValue))
            {
		        return false;
            }
            else if (! other.descriptionValue.Equals(descriptionValue))
            {
		        return false;
            }
            else if (! other.binaryFilesValue.Equals(binaryFilesValue))
            {
		        return false;
            }
            else if (! other.binaryResourcesValue.Equals(binaryResourcesValue))
            {
		        return false;
            }
            else 
			{
				// This parses as (other.ClientAppModules == null) != (ClientAppModules == null),
				// which is true when exactly one side is null. The Count check is a quick reject;
				// SequenceEqual then compares element by element in order, so the same modules in
				// a different order are not equal.
				if (other.ClientAppModules == null != (ClientAppModules == null))
		        {
					return false;	
				}
				
				if (other.ClientAppModules != null)
				{
					if (!(other.ClientAppModules.Count == ClientAppModules.Count))
					{
						return false;
					}

					if (!other.ClientAppModules.SequenceEqual(ClientAppModules))
					{
						return false;
					}
				}

				// Tags follow the same three steps as ClientAppModules: null mismatch, then count,
				// then an ordered SequenceEqual.
				if (other.Tags == null != (Tags == null))
		        {
					return false;	
				}
				
				if (other.Tags != null)
				{
					if (!(other.Tags.Count == Tags.Count))
					{
						return false;
					}

					if (!other.Tags.SequenceEqual(Tags))
					{
						return false;
					}
				}
			}
            
            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns> 
        /// Value indicating the hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // A fixed seed is XORed with each scalar holder's hash. The lists are left out, which
            // still keeps records that Equals reports equal at the same hash, provided the
            // holders' hashes agree with their Equals, because equal records already have equal
            // scalars.
            var result = 19088743;
            result = result ^ idValue.GetHashCode();
            result = result ^ nameValue.GetHashCode();
            result = result ^ descriptionValue.GetHashCode();
            result = result ^ binaryFilesValue.GetHashCode();
            result = result ^ binaryResourcesValue.GetHashCode();

            return result;
        }



        #endregion



        #region ClassDescriptor

		/// <summary>
		/// Gets the instance class descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			// Delegates to the static property, so each read builds a new descriptor object. Two
			// reads are not reference-equal.
			get { return StaticClassDescriptor; }
		}

        /// <summary>
        /// Gets the class descriptor.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
				// A new DictionaryDescriptor is built on every get; nothing is cached.
				// MapObjectName matches the class's Table attribute, while TableName names a
				// different object. FilterProperties lists all five scalars, and Name is the
				// default search property.
				var classDescriptor = new DictionaryDescriptor
				{ 
                    ID = 108,
                    Name = "ClientApplication",
                    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication"),
                    Type = typeof(ClientApplication),
                    ImplementedInterfaces  =  new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.CLIENT_APPS",
                    MapObjectName = "KERNEL.VCLIENT_APPS",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = "Client application consists of one or more client modules and has exactly one entry point method exported by one of its modules.",
                    Guid = new Guid("79fda7cb-90de-4600-d7e4-ed6ed4919edf"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = true,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = true,
					DefaultSearchProperty = namePropertyName,
					ParentProperty = String.Empty,
                    FilterProperties = new List<string> { idPropertyName, namePropertyName, descriptionPropertyName, binaryFilesPropertyName, binaryResourcesPropertyName },
					IconName = "ClassIcons\\ClientApps.png",
					LargeIconName = "ClassIcons\\ClientAppsLarge.png",
					Icon = (Image)ResourceHelper.GetObject(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_CmdIcon"),
					LargeIcon = (Image)ResourceHelper.GetObject(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_LargeCmdIcon")
				};

                #region Properties

				// Every property descriptor uses ID 0. ColumnName must stay in step with the
				// Column attributes above ("ID", "NAME", "DESCRIPTION", "BINARY_FILES",
				// "BIN_RESOURCES"), and IsRequired mirrors CanBeNull.
				var properties = new List<DictionaryPropertyDescriptor>();
                properties.Add  (new DictionaryPropertyDescriptor{ 
                    ID = 0,
                    Name = idPropertyName,
                    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_ID"),
                    Type = PropertyTypes.Integer,
                    ColumnName = idPropertyName,
                    DefaultValue = string.Empty,
                    Comments = "Application ID.",
                    StringSize = 0,
                    IsRequired = true,
					IsTranslatable = false
				});
                properties.Add  (new DictionaryPropertyDescriptor{ 
                    ID = 0,
                    Name = namePropertyName,
                    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Name"),
                    Type = PropertyTypes.String,
                    ColumnName = "NAME",
                    DefaultValue = string.Empty,
                    Comments = "Application name.",
                    StringSize = 0,
                    IsRequired = true,
					IsTranslatable = false
				});
                properties.Add  (new DictionaryPropertyDescriptor{ 
                    ID = 0,
                    Name = descriptionPropertyName,
                    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Description"),
                    Type = PropertyTypes.String,
                    ColumnName = "DESCRIPTION",
                    DefaultValue = string.Empty,
                    Comments = "Application description.",
                    StringSize = 0,
                    IsRequired = true,
					IsTranslatable = false
				});
                // The descriptor types this as Binary, although the mapped CLR property is a
                // string.
                properties.Add  (new DictionaryPropertyDescriptor{ 
                    ID = 0,
                    Name = binaryFilesPropertyName,
                    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_BinaryFiles"),
                    Type = PropertyTypes.Binary,
                    ColumnName = "BINARY_FILES",
                    DefaultValue = string.Empty,
                    Comments = "Binary files.",
                    StringSize = 0,
                    IsRequired = false,
					IsTranslatable = false
				});
                properties.Add  (new DictionaryPropertyDescriptor{ 
                    ID = 0,
                    Name = binaryResourcesPropertyName,
                    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_BinaryResources"),
                    Type = PropertyTypes.Binary,
                    ColumnName = "BIN_RESOURCES",
                    DefaultValue = string.Empty,
                    Comments = "Binary resources.",
                    StringSize = 0,
                    IsRequired = false,
					IsTranslatable = false
				});

                classDescriptor.Properties = properties;


                #endregion

                #region Lists

				// Each list's Type and OtherKey must agree with the Association attribute and
				// element type on the matching property. GetClassDescriptor is a lambda, so the
				// child descriptor is built only when a caller invokes it.
				var lists = new List<DictionaryListDescriptor>();
                lists.Add  (new DictionaryListDescriptor{ 
                    Name = "ClientAppModules",
                    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_ClientAppModules"),
                    Type = "ClientAppModule", OtherKey = "ApplicationID",
                    Comments = "Client application modules.",
                    GetClassDescriptor = () => ClientAppModule.StaticClassDescriptor
				});
                lists.Add  (new DictionaryListDescriptor{ 
                    Name = "Tags",
                    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Tags"),
                    Type = "MetadataTag", OtherKey = "RefObjectID",
                    Comments = "Metadata tags.",
                    GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
				});

                classDescriptor.Lists = lists;


                #endregion

				#region Lookup Properties

                // Only ID, Name and Description are lookup properties; the two binary columns are
                // left out. The captions use separate "_Lookup__" resource keys, not the property
                // captions.
                classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Lookup__ID"),
						Comments = null
					},
                    new LookupPropertyDescriptor
                    {
						ID = 0,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Lookup__Name"),
						Comments = null
					},
                    new LookupPropertyDescriptor
                    {
						ID = 0,
						Name = descriptionPropertyName,
						Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Lookup__Description"),
						Comments = null
					}
				};

                #endregion

				return classDescriptor;
			}
        }

        /// <summary>
        /// A static method exported under "DescriptorLocator". It answers only id 108, the same ID
        /// StaticClassDescriptor carries, and returns null for every other id.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 108:
				    // This builds the same descriptor as StaticClassDescriptor, field for field,
				    // so a change to one has to be repeated in the other or the two lookup paths
				    // will disagree.
				    var classDescriptor = new DictionaryDescriptor
				    { 
                        ID = 108,
                        Name = "ClientApplication",
                        Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication"),
                        Type = typeof(ClientApplication),
                        ImplementedInterfaces  =  new List<string> { "IDictionaryRecord" },
                        TableName = "KERNEL.CLIENT_APPS",
                        MapObjectName = "KERNEL.VCLIENT_APPS",
                        SequenceName = "KERNEL.OBJECTS_SEQ",
                        Comments = "Client application consists of one or more client modules and has exactly one entry point method exported by one of its modules.",
                        Guid = new Guid("79fda7cb-90de-4600-d7e4-ed6ed4919edf"),
					    DisplayFormat = ValueDisplayFormat,
					    IsCached = false,
					    IsSmall = true,
					    IsKernel = true,
					    TransparentTranslation = false,
					    NotificationEnabled = true,
					    DefaultSearchProperty = namePropertyName,
					    ParentProperty = String.Empty,
                        FilterProperties = new List<string> { idPropertyName, namePropertyName, descriptionPropertyName, binaryFilesPropertyName, binaryResourcesPropertyName },
					    IconName = "ClassIcons\\ClientApps.png",
					    LargeIconName = "ClassIcons\\ClientAppsLarge.png",
					    Icon = (Image)ResourceHelper.GetObject(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_CmdIcon"),
					    LargeIcon = (Image)ResourceHelper.GetObject(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_LargeCmdIcon")
				    };


                    #region Properties

				    var properties = new List<DictionaryPropertyDescriptor>();
                    properties.Add  (new DictionaryPropertyDescriptor{ 
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_ID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = idPropertyName,
                        DefaultValue = string.Empty,
                        Comments = "Application ID.",
                        StringSize = 0,
                        IsRequired = true,
					    IsTranslatable = false
				    });
                    properties.Add  (new DictionaryPropertyDescriptor{ 
                        ID = 0,
                        Name = namePropertyName,
                        Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Name"),
                        Type = PropertyTypes.String,
                        ColumnName = "NAME",
                        DefaultValue = string.Empty,
                        Comments = "Application name.",
                        StringSize = 0,
                        IsRequired = true,
					    IsTranslatable = false
				    });
                    properties.Add  (new DictionaryPropertyDescriptor{ 
                        ID = 0,
                        Name = descriptionPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Description"),
                        Type = PropertyTypes.String,
                        ColumnName = "DESCRIPTION",
                        DefaultValue = string.Empty,
                        Comments = "Application description.",
                        StringSize = 0,
                        IsRequired = true,
					    IsTranslatable = false
				    });
                    properties.Add  (new DictionaryPropertyDescriptor{ 
                        ID = 0,
                        Name = binaryFilesPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_BinaryFiles"),
                        Type = PropertyTypes.Binary,
                        ColumnName = "BINARY_FILES",
                        DefaultValue = string.Empty,
                        Comments = "Binary files.",
                        StringSize = 0,
                        IsRequired = false,
					    IsTranslatable = false
				    });
                    properties.Add  (new DictionaryPropertyDescriptor{ 
                        ID = 0,
                        Name = binaryResourcesPropertyName,
                        Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_BinaryResources"),
                        Type = PropertyTypes.Binary,
                        ColumnName = "BIN_RESOURCES",
                        DefaultValue = string.Empty,
                        Comments = "Binary resources.",
                        StringSize = 0,
                        IsRequired = false,
					    IsTranslatable = false
				    });

                    classDescriptor.Properties = properties;


                    #endregion

                    #region Lists

				    var lists = new List<DictionaryListDescriptor>();
                    lists.Add  (new DictionaryListDescriptor{ 
                        Name = "ClientAppModules",
                        Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_ClientAppModules"),
                        Type = "ClientAppModule", OtherKey = "ApplicationID",
                        Comments = "Client application modules.",
                        GetClassDescriptor = () => ClientAppModule.StaticClassDescriptor
				    });
                    lists.Add  (new DictionaryListDescriptor{ 
                        Name = "Tags",
                        Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Tags"),
                        Type = "MetadataTag", OtherKey = "RefObjectID",
                        Comments = "Metadata tags.",
                        GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
				    });

                    classDescriptor.Lists = lists;


                    #endregion
				    #region Lookup Properties

                    classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
						    ID = 0,
						    Name = idPropertyName,
						    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Lookup__ID"),
						    Comments = null
					    },
                        new LookupPropertyDescriptor
                        {
						    ID = 0,
						    Name = namePropertyName,
						    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Lookup__Name"),
						    Comments = null
					    },
                        new LookupPropertyDescriptor
                        {
						    ID = 0,
						    Name = descriptionPropertyName,
						    Caption = ResourceHelper.GetString(typeof(ClientApplication).Assembly, "Ultima.Metadata.Classes.Resources", "ClientApplication_Lookup__Description"),
						    Comments = null
					    }
				    };

                    #endregion

				    return classDescriptor;
			    }
                // Reached for every id other than 108.
                return null;
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            try
            {
                // Formats ValueDisplayFormat ("{Name}") against this instance through the
                // FormatWith extension. Only FormatException is caught; it is written to Trace and
                // replaced by an explanatory string, so ToString does not throw in that case.
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
            }
            catch (FormatException e)
            {
                Trace.WriteLine(e.ToString());
                return "ClientApplication.DisplayFormat references a property that doesn't exist. "
                       + e.Message;
            }
        }

        #endregion

                #region IDictionaryRecord Members

        /// <summary>
        /// Created lazily on the first read of IDictionaryRecord.LinkTables, then reused.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore = null;

        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            // The ?? with an assignment builds the store once on first access and returns the same
            // store afterwards. Its getter and setter are the two methods below.
            get { return (linkTableStore) ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
        }

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        { 
            // This record has no link tables, so any name throws from both the setter and the
            // getter.
            throw new ArgumentOutOfRangeException("linkTableName");
        }
        
        private ILinkTable GetLinkTable(string linkTableName)
        { 
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore = null;

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            // Same lazy, create-once pattern as LinkTables. Lookups and stores go through
            // GetDictionaryTable and SetDictionaryTable.
            get { return (dictionaryTableStore) ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "ClientAppModules":
                    // Copies into the existing table instead of replacing it, so the ListChanged
                    // handler attached by a constructor stays connected. AcceptChanges then
                    // commits the copied contents, so loaded rows are not reported as pending
                    // edits.
                    ClientAppModules.CopyFrom(dictionaryTableRecords);
                    ClientAppModules.AcceptChanges();
                    return;
                case "Tags":
                    // Same as the modules case: the existing Tags instance is refilled and then
                    // committed.
                    Tags.CopyFrom(dictionaryTableRecords);
                    Tags.AcceptChanges();
                    return;
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Returns the live table, not a copy, so changes made through the result land in this
        /// record.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case "ClientAppModules":
                    return ClientAppModules;
                case "Tags":
                    return Tags;
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
        #endregion

    }
}
