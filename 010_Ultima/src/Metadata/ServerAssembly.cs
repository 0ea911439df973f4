/*
 * Defines a change-tracked, data-bound record for a stored file, holding a numeric ID, a name, a
 * size, the file's bytes and hash text, plus a list of metadata tags tied to it by RefObjectID.
 * Each scalar lives in an EditableValue wrapper. The public setters raise PropertyChanging and
 * PropertyChanged around a write only when the value differs, and AcceptChanges, RejectChanges and
 * the BeginEdit/CancelEdit/EndEdit trio pass the call on to the wrappers. The indexer,
 * IsPropertyChanged and the dictionary-table store let generic code reach members by name. A
 * descriptor built on request describes the table, columns, filters and lookups, and custom
 * serialization writes exactly the state its constructor reads back.
 */
namespace Ultima.Metadata
{
#pragma warning disable 1591

	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Data.Linq.Mapping;
	using System.Diagnostics;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Text;

	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;

	#endregion

	/// <summary>
	/// Because the class is both Serializable and ISerializable, the runtime uses the protected
	/// constructor and GetObjectData below instead of serializing fields one by one.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(ServerAssembly), "Ultima.Metadata.Classes.Resources", "ServerAssembly")]
	[Table(Name="KERNEL.VSERVER_ASSEMBLIES")]
	public class ServerAssembly : IPersistentFile, IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<ServerAssembly>
	{
		#region Metadata

		/// <summary>
		/// These names are the switch labels in IsPropertyChanged, GetPropertyValue and
		/// SetPropertyValue, and they feed the descriptor's filter and search settings, so each
		/// must equal its property name exactly; a name missing here makes the string-based lookups
		/// throw ArgumentOutOfRangeException.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string fileNamePropertyName = "FileName";
		private const string fileSizePropertyName = "FileSize";
		private const string fileDataPropertyName = "FileData";
		private const string fileHashPropertyName = "FileHash";

		#endregion

		#region Private Members

		/// <summary>
		/// Each property's state sits in an EditableValue wrapper that the change-tracking, edit,
		/// equality and serialization members all call into; the static args beside it are created
		/// once and shared by every instance whenever that property's setter raises events.
		/// </summary>
		private EditableValue<Int64> idValue;
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
		private EditableValue<String> fileNameValue;
		private static PropertyChangingEventArgs fileNamePropertyChangingArgs = new PropertyChangingEventArgs("FileName");
		private static PropertyChangedEventArgs fileNamePropertyChangedArgs = new PropertyChangedEventArgs("FileName");
		private EditableValue<Int64> fileSizeValue;
		private static PropertyChangingEventArgs fileSizePropertyChangingArgs = new PropertyChangingEventArgs("FileSize");
		private static PropertyChangedEventArgs fileSizePropertyChangedArgs = new PropertyChangedEventArgs("FileSize");
		private EditableValue<Byte[]> fileDataValue;
		private static PropertyChangingEventArgs fileDataPropertyChangingArgs = new PropertyChangingEventArgs("FileData");
		private static PropertyChangedEventArgs fileDataPropertyChangedArgs = new PropertyChangedEventArgs("FileData");
		private EditableValue<String> fileHashValue;
		private static PropertyChangingEventArgs fileHashPropertyChangingArgs = new PropertyChangingEventArgs("FileHash");
		private static PropertyChangedEventArgs fileHashPropertyChangedArgs = new PropertyChangedEventArgs("FileHash");

		#endregion

		/// <summary>
		/// Placeholder text naming FileName in braces; ToString hands it to FormatWith and both
		/// descriptor builders copy it into DisplayFormat, so the name inside the braces has to
		/// match a real property.
		/// </summary>
		public	const	string		ValueDisplayFormat = "{FileName}";

		/// <summary>
		/// Occurs after the value of a property is changed
		/// and provides before and after information about the change.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// A null property name follows the INotifyPropertyChanged convention of meaning every
		/// property changed; AcceptChanges and RejectChanges raise these once rather than one event
		/// per field.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// Occurs before the value of a property is changed.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Plain flags exposed through Saved and IEntity.Initialized and stored by serialization
		/// under the keys S and I; the copy constructor does not take them from the source, so a
		/// clone starts with both false.
		/// </summary>
		private bool saved;
		private bool initialized;

		#region Link Tables

		#region Store

		/// <summary>
		/// Created on first access of IDictionaryRecord.LinkTables and routed to GetLinkTable and
		/// SetLinkTable.
		/// </summary>
		KeyValueStore<string, ILinkTable> linkTableStore;

		/// <summary>
		/// This member is for internal use only.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The null-coalescing assignment builds the store once and hands back that same
				// instance on every later call.
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// No link table names are handled, so every name, null included, lands in default and
			// throws ArgumentOutOfRangeException; the record exposes no link tables through this
			// store.
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			// Same as SetLinkTable: any name reaches default and throws, so every read through
			// LinkTables fails.
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		#endregion // Store

		#endregion // Link Tables

		#region Dictionary Tables

		/// <summary>
		/// Built lazily by DictionaryLists, like the link store, and backed by GetDictionaryTable
		/// and SetDictionaryTable, which recognise only the Tags list.
		/// </summary>
		KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		/// <summary>
		/// Used both as the name in the Tags change notification and as the serialization key of
		/// the Tags table, so reading and writing must agree on it.
		/// </summary>
		const string tagsPropertyName = "Tags";
		/// <summary>
		/// Metadata tags.
		/// </summary>
		[Association(ThisKey = "ID", OtherKey = "RefObjectID", IsForeignKey = true)]
		public DictionaryTable<MetadataTag> Tags { get; private set; }

		/// <summary>
		/// This member is for internal use only.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				// Copies the records into the existing Tags instance instead of replacing it, so
				// the ListChanged handler attached in the constructor stays wired; AcceptChanges
				// on the table then marks the copied rows as its accepted state.
				case "Tags":
					Tags.CopyFrom(dictionaryTableRecords);
					Tags.AcceptChanges();
					break;

				// Any name other than Tags, null included, throws ArgumentOutOfRangeException.
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				// Returns the live Tags table itself, so callers working through DictionaryLists
				// operate on the same list the property exposes.
				case "Tags":
					return Tags;

				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion // Dictionary Tables

		#region Constructors

		/// <summary>
		/// Chains to the copy constructor with null, which leaves every value wrapper at its
		/// default and only sets up an empty Tags list with its change forwarding.
		/// </summary>
		public ServerAssembly() : this(null)
		{
		}

		public ServerAssembly(ServerAssembly other)
		{
			// Changes to the Tags list are forwarded as PropertyChanged for Tags, so bound views
			// learn of list edits; a fresh args object is built for each notification.
			Tags = new DictionaryTable<MetadataTag>();
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(tagsPropertyName));

			if (other != null)
			{
				// Each wrapper is built from the source's wrapper through EditableValue's own
				// constructor, so what carries over to the new record is decided there.
				idValue = new EditableValue<Int64>(other.idValue);
				fileNameValue = new EditableValue<String>(other.fileNameValue);
				fileSizeValue = new EditableValue<Int64>(other.fileSizeValue);
				fileDataValue = new EditableValue<Byte[]>(other.fileDataValue);
				fileHashValue = new EditableValue<String>(other.fileHashValue);
				// The source's tags are rebuilt one by one with MetadataTag's copy constructor
				// into a new table, and the ListChanged forwarding is attached again because this
				// table replaces the one created above.
				Tags = new DictionaryTable<MetadataTag>();
					Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(tagsPropertyName));
			}
		}

		#endregion // Constructors

		#region ISerializable Members

		/// <summary>
		/// Used by Serialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected ServerAssembly(SerializationInfo info, StreamingContext context) 
		{
			// Reads back exactly what GetObjectData writes: the flags under S and I, the five
			// wrappers told apart by index 0 to 4 in the context's additional slot, and the Tags
			// table under its name. Each wrapper must get the same index here as on write, or
			// values land in the wrong field.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			fileNameValue = new EditableValue<String>(info, new StreamingContext(context.State, 1));
			fileSizeValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));
			fileDataValue = new EditableValue<Byte[]>(info, new StreamingContext(context.State, 3));
			fileHashValue = new EditableValue<String>(info, new StreamingContext(context.State, 4));
			Tags = (DictionaryTable<MetadataTag>)info.GetValue(tagsPropertyName, typeof(DictionaryTable<MetadataTag>));
			// The handler is attached again after deserialization because GetObjectData stores no
			// event subscriptions.
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(tagsPropertyName));
		}

		/// <summary>
		/// Used by Serialization.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Keys and indexes must mirror the serialization constructor; index n in the
			// StreamingContext pairs with the same n there, so FileSize is 2 on both sides and
			// FileHash is 4.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			fileNameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			fileSizeValue.GetObjectData(info, new StreamingContext(context.State, 2));
			fileDataValue.GetObjectData(info, new StreamingContext(context.State, 3));
			fileHashValue.GetObjectData(info, new StreamingContext(context.State, 4));
			info.AddValue(tagsPropertyName, Tags);
		}
		#endregion // ISerializable Members

		#region ICloneable Members

		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so the clone gets its own Tags table
			// filled with per-item copies.
			return new ServerAssembly(this);
		}

		#endregion // ICloneable Members

		#region IRevertibleChangeTracking Members

		/// <summary>
		/// Discards the changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Skipping when nothing changed avoids raising the all-properties events for a no-op.
			// Otherwise PropertyChanging fires before any wrapper or the Tags list is reverted and
			// PropertyChanged fires after, so listeners see one notification pair around the whole
			// rollback.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				fileNameValue.RejectChanges();
				fileSizeValue.RejectChanges();
				fileDataValue.RejectChanges();
				fileHashValue.RejectChanges();
				Tags.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		#endregion // IRevertibleChangeTracking Members

		#region IChangeTracking Members

		/// <summary>
		/// Applies the changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same shape as RejectChanges: one all-properties event pair around committing every
			// wrapper and the Tags list, skipped entirely when IsChanged is false.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				fileNameValue.AcceptChanges();
				fileSizeValue.AcceptChanges();
				fileDataValue.AcceptChanges();
				fileHashValue.AcceptChanges();
				Tags.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current instance is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// True if any of the five wrappers or the Tags list reports a change; the || chain
				// stops at the first true, so later members are not queried.
				return idValue.IsChanged ||
					fileNameValue.IsChanged ||
					fileSizeValue.IsChanged ||
					fileDataValue.IsChanged ||
					fileHashValue.IsChanged ||
					Tags.IsChanged;
			}
		}

		#endregion // IChangeTracking Members

		#region IEditableObject Members

		/// <summary>
		/// Begins an edit on an object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Only the five value wrappers take part in an edit session; CancelEdit and EndEdit
			// call the same wrappers in the same order, and none of the three raise property
			// events here.
			idValue.BeginEdit();
			fileNameValue.BeginEdit();
			fileSizeValue.BeginEdit();
			fileDataValue.BeginEdit();
			fileHashValue.BeginEdit();
		}

		/// <summary>
		/// Discards changes since the last <see cref="BeginEdit"/> call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Hands the rollback to each wrapper; this method raises no PropertyChanging or
			// PropertyChanged itself.
			idValue.CancelEdit();
			fileNameValue.CancelEdit();
			fileSizeValue.CancelEdit();
			fileDataValue.CancelEdit();
			fileHashValue.CancelEdit();
		}

		/// <summary>
		/// Pushes changes since the last <see cref="BeginEdit"/> call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			fileNameValue.EndEdit();
			fileSizeValue.EndEdit();
			fileDataValue.EndEdit();
			fileHashValue.EndEdit();
		}

		#endregion // IEditableObject Members

		#region IBusinessObject Members

		#region Public Properties

		/// <summary>
		/// Server assembly ID.
		/// </summary>
		[LocalizedDisplayName(typeof(ServerAssembly), "Ultima.Metadata.Classes.Resources", "ServerAssembly_ID")]
		[Column(Name = "ID", IsPrimaryKey = true, CanBeNull=false)]
		[Browsable(true)]
		public Int64 ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				// Setter pattern shared by all five properties: only when NotEqualsTo reports a
				// difference is PropertyChanging raised, the wrapper written and PropertyChanged
				// raised, so assigning the current value fires nothing. ID is the primary-key
				// column in the mapping attribute.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether ID has been changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged
		{
			get
			{
				return idValue.IsChanged;
			}
		}

		/// <summary>
		/// Server assembly file name.
		/// </summary>
		[LocalizedDisplayName(typeof(ServerAssembly), "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileName")]
		[Column(Name = "FILE_NAME", CanBeNull=false)]
		[Browsable(true)]
		public String FileName
		{
			get
			{
				return fileNameValue.Value;
			}
			set
			{
				if (fileNameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(fileNamePropertyChangingArgs);
					fileNameValue.Value = value;
					OnPropertyChanged(fileNamePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether FileName has been changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsFileNameChanged
		{
			get
			{
				return fileNameValue.IsChanged;
			}
		}

		/// <summary>
		/// Server assembly file size.
		/// </summary>
		[LocalizedDisplayName(typeof(ServerAssembly), "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileSize")]
		[Column(Name = "FILE_SIZE", CanBeNull=false)]
		[Browsable(true)]
		public Int64 FileSize
		{
			get
			{
				return fileSizeValue.Value;
			}
			set
			{
				if (fileSizeValue.NotEqualsTo(value))
				{
					OnPropertyChanging(fileSizePropertyChangingArgs);
					fileSizeValue.Value = value;
					OnPropertyChanged(fileSizePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether FileSize has been changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsFileSizeChanged
		{
			get
			{
				return fileSizeValue.IsChanged;
			}
		}

		/// <summary>
		/// Server assembly file contents.
		/// </summary>
		[LocalizedDisplayName(typeof(ServerAssembly), "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileData")]
		[Column(Name = "FILE_DATA", CanBeNull=false)]
		[Browsable(true)]
		public Byte[] FileData
		{
			get
			{
				return fileDataValue.Value;
			}
			set
			{
				if (fileDataValue.NotEqualsTo(value))
				{
					OnPropertyChanging(fileDataPropertyChangingArgs);
					fileDataValue.Value = value;
					OnPropertyChanged(fileDataPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether FileData has been changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsFileDataChanged
		{
			get
			{
				return fileDataValue.IsChanged;
			}
		}

		/// <summary>
		/// Server assembly data MD5-hash.
		/// </summary>
		[LocalizedDisplayName(typeof(ServerAssembly), "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileHash")]
		[Column(Name = "FILE_HASH", CanBeNull=false)]
		[Browsable(true)]
		public String FileHash
		{
			get
			{
				return fileHashValue.Value;
			}
			set
			{
				if (fileHashValue.NotEqualsTo(value))
				{
					OnPropertyChanging(fileHashPropertyChangingArgs);
					fileHashValue.Value = value;
					OnPropertyChanged(fileHashPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Whether FileHash has been changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsFileHashChanged
		{
			get
			{
				return fileHashValue.IsChanged;
			}
		}

		#endregion // Public Properties

		#region Private Methods

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The null check skips raising when nobody is subscribed.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}

		/// <summary>
		/// Raises the <see cref="PropertyChanging"/> event.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}
		#endregion // Private Methods

		/// <summary>
		/// Whether the object is saved.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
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

		/// <summary>
		/// This member is for internal use only.
		/// </summary>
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

		#region Property Accessors

		/// <summary>
		/// String-keyed access for generic code; the accepted names are the five property-name
		/// constants, and Tags cannot be reached this way.
		/// </summary>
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

		public bool IsPropertyChanged(string propertyName)
		{
			// Accepts only the five scalar names; anything else, Tags included, throws
			// ArgumentOutOfRangeException.
			switch (propertyName)
			{
				case idPropertyName:
					return IsIDChanged;
				case fileNamePropertyName:
					return IsFileNameChanged;
				case fileSizePropertyName:
					return IsFileSizeChanged;
				case fileDataPropertyName:
					return IsFileDataChanged;
				case fileHashPropertyName:
					return IsFileHashChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			// Returns the wrapper's value as object, so a value-type field comes back boxed; for
			// example, "FileSize" yields a boxed Int64.
			switch (propertyName)
			{
				case idPropertyName:
					return idValue.Value;
				case fileNamePropertyName:
					return fileNameValue.Value;
				case fileSizePropertyName:
					return fileSizeValue.Value;
				case fileDataPropertyName:
					return fileDataValue.Value;
				case fileHashPropertyName:
					return fileHashValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private void SetPropertyValue(string propertyName, object value)
		{
			// Writes the wrapper directly, skipping the NotEqualsTo check and both property events
			// that the typed setters raise. The casts follow C# unboxing rules: an Int64 field
			// needs a boxed long, so this["FileSize"] = 5 throws InvalidCastException while 5L
			// works, and null for ID or FileSize throws NullReferenceException.
			switch (propertyName)
			{
				case idPropertyName:
					idValue.Value = (Int64)value; break;
				case fileNamePropertyName:
					fileNameValue.Value = (String)value; break;
				case fileSizePropertyName:
					fileSizeValue.Value = (Int64)value; break;
				case fileDataPropertyName:
					fileDataValue.Value = (Byte[])value; break;
				case fileHashPropertyName:
					fileHashValue.Value = (String)value; break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion // Property Accessors

		public override bool Equals(object other)
		{
			// An argument that is not a ServerAssembly becomes null through as and so compares
			// unequal.
			return Equals(other as ServerAssembly);
		}

		public bool Equals(ServerAssembly other)
		{
			if (other == null)
			{
				return false;
			}
			// Value fields are compared through each wrapper's Equals in declaration order,
			// returning false at the first mismatch.
			if (!other.idValue.Equals(idValue))
			{
				return false;
			}
			if (!other.fileNameValue.Equals(fileNameValue))
			{
				return false;
			}
			if (!other.fileSizeValue.Equals(fileSizeValue))
			{
				return false;
			}
			if (!other.fileDataValue.Equals(fileDataValue))
			{
				return false;
			}
			if (!other.fileHashValue.Equals(fileHashValue))
			{
				return false;
			}
			// Tags must be both null or both set; when set, a count check rejects different sizes
			// before SequenceEqual walks both lists in order, so the same tags in a different
			// order are unequal.
			if ((other.Tags == null) != (Tags == null))
			{
				return false;
			}
			if (other.Tags != null)
			{
				if (other.Tags.Count != Tags.Count)
				{
					return false;
				}
				if (!other.Tags.SequenceEqual(Tags))
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			// XORs a fixed seed with the five wrapper hashes; Tags do not contribute, so records
			// that differ only in their tags share a hash, and Equals still tells them apart.
			return 19088743 ^ idValue.GetHashCode() ^ fileNameValue.GetHashCode() ^ fileSizeValue.GetHashCode() ^ fileDataValue.GetHashCode() ^ fileHashValue.GetHashCode();
		}

		/// <summary>
		/// This member is for internal use only.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Instance route to the same descriptor; each call builds a new object.
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// A new descriptor is assembled on every get, so captions are read from the
				// resources at call time and no two callers share an instance. The Export
				// attribute offers this property to MEF composition under the contract name
				// AllDescriptors.
				var result = new DictionaryDescriptor();
				// This ID matches the case label in GetDescriptorByID; change both together.
				result.ID = 179;
				result.Name = "ServerAssembly";
				result.Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly");
				result.Type = typeof(ServerAssembly);
				result.ImplementedInterfaces = new List<string>(new[] {"IPersistentFile","IDictionaryRecord"});
				// TableName, MapObjectName and SequenceName are separate settings; MapObjectName
				// holds the same name as the Table attribute on the class.
				result.TableName = "KERNEL.SERVER_ASSEMBLIES";
				result.MapObjectName = "KERNEL.VSERVER_ASSEMBLIES";
				result.SequenceName = "KERNEL.SERVER_ASSEMBLIES_SEQ";
				result.Comments = "Server assembly is loaded when the server is started.";
				result.Guid = new Guid("e80dfccc-8695-f3ce-2835-e8756976a85a");
				result.DisplayFormat = ValueDisplayFormat;
				result.IsCached = false;
				result.IsSmall = true;
				result.IsKernel = true;
				result.TransparentTranslation = false;
				result.NotificationEnabled = false;
				result.DefaultSearchProperty = fileNamePropertyName;
				result.ParentProperty = "";
				// FileData is the one scalar left out of the filter list; DefaultSearchProperty
				// points at FileName.
				result.FilterProperties = new List<string>(new[]{idPropertyName, fileNamePropertyName,fileSizePropertyName,fileHashPropertyName});
				result.IconName = null;
				result.LargeIconName = null;
				result.Icon = null;
				result.LargeIcon = null;
				// One entry per mapped column, in the order the class declares them, with
				// ColumnName values matching the Column attributes.
				result.Properties = new List<DictionaryPropertyDescriptor>();
				result.Properties.Add(
					// 
					// ID
					// 
					new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "ID",
							Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_ID"),
							Type = PropertyTypes.AutoIdentity,
							ColumnName = "ID",
							DefaultValue = "",
							Comments = "Server assembly ID.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						});
				result.Properties.Add(
					// 
					// FileName
					// 
					new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "FileName",
							Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileName"),
							Type = PropertyTypes.String,
							ColumnName = "FILE_NAME",
							DefaultValue = "",
							Comments = "Server assembly file name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						});
				result.Properties.Add(
					// 
					// FileSize
					// 
					new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "FileSize",
							Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileSize"),
							Type = PropertyTypes.AutoIdentity,
							ColumnName = "FILE_SIZE",
							DefaultValue = "",
							Comments = "Server assembly file size.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						});
				result.Properties.Add(
					// 
					// FileData
					// 
					new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "FileData",
							Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileData"),
							Type = PropertyTypes.Blob,
							ColumnName = "FILE_DATA",
							DefaultValue = "",
							Comments = "Server assembly file contents.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						});
				result.Properties.Add(
					// 
					// FileHash
					// 
					new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "FileHash",
							Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileHash"),
							Type = PropertyTypes.String,
							ColumnName = "FILE_HASH",
							DefaultValue = "",
							Comments = "Server assembly data MD5-hash.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						});
				// The Tags list entry uses OtherKey RefObjectID, as the Association attribute on
				// Tags does, and fetches MetadataTag's descriptor through a delegate only when
				// called.
				result.Lists = new List<DictionaryListDescriptor>();
				result.Lists.Add(
					new DictionaryListDescriptor
						{
							Name = "Tags",
							Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = "Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
						});
				// ID and FileName are the lookup properties, each with its own resource caption.
				result.LookupProperties = new List<LookupPropertyDescriptor>();
				result.LookupProperties.Add(
					// 
					// ID
					// 
					new LookupPropertyDescriptor
						{
							ID = 0,
							Name = "ID",
							Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_Lookup__ID"),
							Comments = null
						});
				result.LookupProperties.Add(
					// 
					// FileName
					// 
					new LookupPropertyDescriptor
						{
							ID = 0,
							Name = "FileName",
							Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_Lookup__FileName"),
							Comments = null
						});
				return result;
			}
		}

	/// <summary>
	/// Exported under DescriptorLocator. It returns a freshly built descriptor for ID 179 and null
	/// for any other ID. The body repeats the StaticClassDescriptor build field for field, so a
	/// change to one needs the same change in the other to keep both answers alike.
	/// </summary>
	[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch(id)
			{
		
			case 179:
				{
					var result = new DictionaryDescriptor();
					result.ID = 179;
					result.Name = "ServerAssembly";
					result.Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly");
					result.Type = typeof(ServerAssembly);
					result.ImplementedInterfaces = new List<string>(new[] {"IPersistentFile","IDictionaryRecord"});
					result.TableName = "KERNEL.SERVER_ASSEMBLIES";
					result.MapObjectName = "KERNEL.VSERVER_ASSEMBLIES";
					result.SequenceName = "KERNEL.SERVER_ASSEMBLIES_SEQ";
					result.Comments = "Server assembly is loaded when the server is started.";
					result.Guid = new Guid("e80dfccc-8695-f3ce-2835-e8756976a85a");
					result.DisplayFormat = ValueDisplayFormat;
					result.IsCached = false;
					result.IsSmall = true;
					result.IsKernel = true;
					result.TransparentTranslation = false;
					result.NotificationEnabled = false;
					result.DefaultSearchProperty = fileNamePropertyName;
					result.ParentProperty = "";
					result.FilterProperties = new List<string>(new[]{idPropertyName, fileNamePropertyName,fileSizePropertyName,fileHashPropertyName});
					result.IconName = null;
					result.LargeIconName = null;
					result.Icon = null;
					result.LargeIcon = null;
					result.Properties = new List<DictionaryPropertyDescriptor>();
					result.Properties.Add(
						// 
						// ID
						// 
						new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_ID"),
								Type = PropertyTypes.AutoIdentity,
								ColumnName = "ID",
								DefaultValue = "",
								Comments = "Server assembly ID.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							});
					result.Properties.Add(
						// 
						// FileName
						// 
						new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "FileName",
								Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileName"),
								Type = PropertyTypes.String,
								ColumnName = "FILE_NAME",
								DefaultValue = "",
								Comments = "Server assembly file name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							});
					result.Properties.Add(
						// 
						// FileSize
						// 
						new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "FileSize",
								Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileSize"),
								Type = PropertyTypes.AutoIdentity,
								ColumnName = "FILE_SIZE",
								DefaultValue = "",
								Comments = "Server assembly file size.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							});
					result.Properties.Add(
						// 
						// FileData
						// 
						new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "FileData",
								Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileData"),
								Type = PropertyTypes.Blob,
								ColumnName = "FILE_DATA",
								DefaultValue = "",
								Comments = "Server assembly file contents.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							});
					result.Properties.Add(
						// 
						// FileHash
						// 
						new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = "FileHash",
								Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_FileHash"),
								Type = PropertyTypes.String,
								ColumnName = "FILE_HASH",
								DefaultValue = "",
								Comments = "Server assembly data MD5-hash.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							});
					result.Lists = new List<DictionaryListDescriptor>();
					result.Lists.Add(
						new DictionaryListDescriptor
							{
								Name = "Tags",
								Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_Tags"),
								Type = "MetadataTag",
								OtherKey = "RefObjectID",
								Comments = "Metadata tags.",
								GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
							});
					result.LookupProperties = new List<LookupPropertyDescriptor>();
					result.LookupProperties.Add(
						// 
						// ID
						// 
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_Lookup__ID"),
								Comments = null
							});
					result.LookupProperties.Add(
						// 
						// FileName
						// 
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "FileName",
								Caption = ResourceHelper.GetString(typeof(ServerAssembly).Assembly, "Ultima.Metadata.Classes.Resources", "ServerAssembly_Lookup__FileName"),
								Comments = null
							});
					return result;
				}

			default:
				// Null tells the caller the ID does not belong to this class.
				return null;
			}
		}

		#endregion // IBusinessObject Members

		#region Object Overrides

		public override string ToString()
		{
			try
			{
				// FormatWith is given this record and ValueDisplayFormat. A FormatException is
				// caught, written to Trace and turned into a message string, so ToString does not
				// throw it, while other exception types still propagate.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException e)
			{
				Trace.WriteLine(e.ToString());
				return "ServerAssembly.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}

		#endregion // Object Overrides

	}
#pragma warning restore 1591
}
