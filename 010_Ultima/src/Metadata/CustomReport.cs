/*
 * Defines a change-tracked business record for a custom report: eight scalar fields, each held in
 * an EditableValue wrapper, plus two child lists of metadata tags and caption translations. The
 * typed property setters compare the new value with the current one, raise PropertyChanging, store
 * it and raise PropertyChanged. The string indexer reaches the same wrappers by name but raises no
 * events. AcceptChanges, RejectChanges, the BeginEdit/CancelEdit/EndEdit cycle, equality, hashing
 * and serialization each walk the wrappers in one fixed order. A descriptor, built identically in
 * two places, lists the table, columns, reference and lists for code that works from metadata
 * rather than from this type.
 */
namespace Ultima.Metadata
{
	using System;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Drawing;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Collections.Generic;
	using System.IO;
	using System.ComponentModel.Composition;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;
	
	/// <summary>
	/// The LINQ to SQL Table attribute maps reads to the view named here, while the descriptor
	/// below gives a separate TableName for the base table. Of the many interfaces listed, the
	/// shown code implements change tracking, editing, notification, serialization, cloning and
	/// equality, plus the IDictionaryRecord members LinkTables and DictionaryLists.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport")]	
	[Table(Name="KERNEL.VCUSTOM_REPORTS")]
	public class CustomReport : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<CustomReport>
	{ 
		#region Property names
		
		/// <summary>
		/// The property-name constants below are the case labels in IsPropertyChanged,
		/// GetPropertyValue and SetPropertyValue. Each must match its public property name exactly,
		/// because any string outside this set throws ArgumentOutOfRangeException in those
		/// switches.
		/// </summary>
		private const string idPropertyName = "ID";		
		
		
		private const string namePropertyName = "Name";		
		
		
		private const string captionPropertyName = "Caption";		
		
		
		private const string guidPropertyName = "Guid";		
		
		
		private const string scriptIDPropertyName = "ScriptID";		
		
		
		private const string iconPropertyName = "Icon";		
		
		
		private const string largeIconPropertyName = "LargeIcon";		
		
		
		private const string devCommentsPropertyName = "DevComments";		
		
		#endregion
		
		#region Value Display Format
		
		/// <summary>
		/// ToString passes this template to FormatWith. Every placeholder must name a public
		/// property; a name that does not resolve ends in the FormatException branch. The
		/// descriptor's DisplayFormat repeats the same text, so the two should be edited together.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {Name}, {Caption}, {DevComments}, {Guid}, {ScriptID}";
		#endregion
	
		#region Private fields
		
		/// <summary>
		/// Every scalar property reads and writes through one of these wrappers, which carry the
		/// value and its change and edit state. IsChanged, AcceptChanges, RejectChanges, the edit
		/// methods, Equals, GetHashCode and serialization each list all eight, so a new field has
		/// to be added to every one of those lists.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<string> nameValue;
		private EditableValue<string> captionValue;
		private EditableValue<string> guidValue;
		private EditableValue<long?> scriptIDValue;
		private EditableValue<byte[]> iconValue;
		private EditableValue<byte[]> largeIconValue;
		private EditableValue<string> devCommentsValue;
		/// <summary>
		/// The saved and initialized flags are persisted under the keys "S" and "I" but play no
		/// part in IsChanged, Equals or GetHashCode.
		/// </summary>
		private bool saved;
		private bool initialized;
		/// <summary>
		/// This store is created lazily on the first read of LinkTables and then reused.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// A new report starts with the caption "Untitled report" and a fresh GUID string, so two
		/// new instances already differ in Guid and therefore in Equals. The other wrappers start
		/// at their default values.
		/// </summary>
		public CustomReport()
		{
			// initialize editable values
			idValue = new EditableValue<long>();
			nameValue = new EditableValue<string>();
			captionValue = new EditableValue<string>("Untitled report");
			guidValue = new EditableValue<string>(System.Guid.NewGuid().ToString());
			scriptIDValue = new EditableValue<long?>();
			iconValue = new EditableValue<byte[]>();
			largeIconValue = new EditableValue<byte[]>();
			devCommentsValue = new EditableValue<string>();

			// initialize dependent tables
			Tags = new DictionaryTable<MetadataTag>();
			// Each list forwards its ListChanged events as a PropertyChanged for the list's own
			// name, so bound views see row edits in Tags and CaptionTranslations as changes to
			// this record.
			Tags.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Tags"));
			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations"));
		}
		
		/// <summary>
		/// Because this() runs first, a null argument gives the same result as the default
		/// constructor, including a newly generated Guid. For a non-null source, every wrapper and
		/// both lists are rebuilt from the source.
		/// </summary>
		public CustomReport(CustomReport other) : this()
		{
			if (other != null)
			{
				// copy editable value fields
				idValue = new EditableValue<long>(other.idValue);
				// Each wrapper is rebuilt through EditableValue's copy constructor, so later edits
				// to this instance go to its own wrapper objects rather than to the source's.
				nameValue = new EditableValue<string>(other.nameValue);
				captionValue = new EditableValue<string>(other.captionValue);
				guidValue = new EditableValue<string>(other.guidValue);
				scriptIDValue = new EditableValue<long?>(other.scriptIDValue);
				iconValue = new EditableValue<byte[]>(other.iconValue);
				largeIconValue = new EditableValue<byte[]>(other.largeIconValue);
				devCommentsValue = new EditableValue<string>(other.devCommentsValue);

				// copy dependent tables
				Tags = new DictionaryTable<MetadataTag>();
				Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				Tags.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Tags"));
				CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
				CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations"));
			}
		}
		
		/// <summary>
		/// Used by the deserializer.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected CustomReport(SerializationInfo info, StreamingContext context)
		{
			// initialize This class' fields
			saved = info.GetBoolean("S");
			// This constructor does not chain to this(), so nothing is defaulted. Every field and
			// both lists come only from the stored data, and each list gets its ListChanged
			// handler attached here.
			initialized = info.GetBoolean("I");
			// initialize editable values
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			guidValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			scriptIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 4));
			iconValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 5));
			largeIconValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 6));
			devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 7));

			// initialize dependent tables
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			Tags.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Tags"));
			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations"));

			// The Script reference is restored as part of the graph, while scriptIDValue comes
			// back separately through its wrapper. The two are not checked against each other.
			Script = (Script)info.GetValue("Script", typeof(Script));
		}
		
		/// <summary>
		/// The writes here must mirror the deserialization constructor key for key and slot for
		/// slot: "S" and "I", wrappers 0 to 7, then "Tags", "CaptionTranslations" and "Script".
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// serialize this class' fields
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			// serialize editable values
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			guidValue.GetObjectData(info, new StreamingContext(context.State, 3));
			scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			iconValue.GetObjectData(info, new StreamingContext(context.State, 5));
			largeIconValue.GetObjectData(info, new StreamingContext(context.State, 6));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 7));

			// serialize dependent tables
			info.AddValue("Tags", Tags);
			info.AddValue("CaptionTranslations", CaptionTranslations);
			// serialize public reference properties
			info.AddValue("Script", Script);
		}
		
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so the clone gets new wrappers and new
			// child lists filled with copied elements. Saved, initialized and the Script reference
			// are not carried over.
			return new CustomReport(this);
		}	
		#endregion
		
		#region Public methods
		
		/// <summary>
		/// RejectChanges and AcceptChanges are no-ops when IsChanged is false. Otherwise they raise
		/// one PropertyChanging and one PropertyChanged with a null property name, which binding
		/// treats as "all properties". Per-property events are not raised, because the wrappers are
		/// changed directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// reject changes on this instance
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				guidValue.RejectChanges();
				scriptIDValue.RejectChanges();
				iconValue.RejectChanges();
				largeIconValue.RejectChanges();
				devCommentsValue.RejectChanges();
				Tags.RejectChanges();
				CaptionTranslations.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}	

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// accept changes on this instance
			if (IsChanged)
			{
				// All eight wrappers and both child lists are committed, so after this call
				// IsChanged returns false until the next edit.
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				guidValue.AcceptChanges();
				scriptIDValue.AcceptChanges();
				iconValue.AcceptChanges();
				largeIconValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				Tags.AcceptChanges();
				CaptionTranslations.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			// The non-short-circuit | still reads every wrapper and both lists, but the result is
			// the same as ||: true as soon as any one of them reports a change.
			get
			{
				// check editable values for changes
				return idValue.IsChanged |
					nameValue.IsChanged |
					captionValue.IsChanged |
					guidValue.IsChanged |
					scriptIDValue.IsChanged |
					iconValue.IsChanged |
					largeIconValue.IsChanged |
					devCommentsValue.IsChanged |
					Tags.IsChanged |
					CaptionTranslations.IsChanged;
			}
		}
		
		/// <summary>
		/// The edit cycle reaches only the eight scalar wrappers. Tags and CaptionTranslations are
		/// not snapshotted, so CancelEdit does not undo list edits made during the edit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// begin editing all editable values
			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			guidValue.BeginEdit();
			scriptIDValue.BeginEdit();
			iconValue.BeginEdit();
			largeIconValue.BeginEdit();
			devCommentsValue.BeginEdit();
		}
		
		/// <summary>
		/// Property changes rolled back here raise no PropertyChanged events from this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// cancel editing all editable values
			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			guidValue.CancelEdit();
			scriptIDValue.CancelEdit();
			iconValue.CancelEdit();
			largeIconValue.CancelEdit();
			devCommentsValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// end editing all editable values
			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			guidValue.EndEdit();
			scriptIDValue.EndEdit();
			iconValue.EndEdit();
			largeIconValue.EndEdit();
			devCommentsValue.EndEdit();
		}
		#endregion
		
		#region Event declarations
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Event raisers are private, so notifications come only from the typed setters, the list
		/// handlers and the two bulk methods above.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if(PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}
		
		#endregion
		#region Properties
		
		/// <summary>
		/// These two flags have plain accessors with no change tracking or events. Saved is public,
		/// while Initialized can be reached only through the IEntity interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}
		
		#endregion
		
		#region Methods
		
		/// <summary>
		/// The indexer maps a property name onto the switch helpers below. Unlike the typed
		/// setters, a write here skips the equality check and raises no PropertyChanging or
		/// PropertyChanged.
		/// </summary>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}
		
		/// <summary>
		/// Only the eight scalar names are accepted. "Tags", "CaptionTranslations" and "Script"
		/// throw ArgumentOutOfRangeException here, just like an unknown name.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch(propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case namePropertyName: return IsNameChanged;
				case captionPropertyName: return IsCaptionChanged;
				case guidPropertyName: return IsGuidChanged;
				case scriptIDPropertyName: return IsScriptIDChanged;
				case iconPropertyName: return IsIconChanged;
				case largeIconPropertyName: return IsLargeIconChanged;
				case devCommentsPropertyName: return IsDevCommentsChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			switch(propertyName)
			{
				case idPropertyName: return idValue.Value;
				case namePropertyName: return nameValue.Value;
				case captionPropertyName: return captionValue.Value;
				case guidPropertyName: return guidValue.Value;
				case scriptIDPropertyName: return scriptIDValue.Value;
				case iconPropertyName: return iconValue.Value;
				case largeIconPropertyName: return largeIconValue.Value;
				case devCommentsPropertyName: return devCommentsValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// The casts are strict unboxing. A null, or a boxed int for "ID", throws
		/// InvalidCastException, while "ScriptID" accepts null because it casts to long?. Strings
		/// and byte arrays accept null.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName)
			{
				case idPropertyName: idValue.Value = (long)value; break;
				case namePropertyName: nameValue.Value = (string)value; break;
				case captionPropertyName: captionValue.Value = (string)value; break;
				case guidPropertyName: guidValue.Value = (string)value; break;
				case scriptIDPropertyName: scriptIDValue.Value = (long?)value; break;
				case iconPropertyName: iconValue.Value = (byte[])value; break;
				case largeIconPropertyName: largeIconValue.Value = (byte[])value; break;
				case devCommentsPropertyName: devCommentsValue.Value = (string)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion
		
		#region IEquatable
		/// <summary>
		/// Any non-CustomReport argument becomes null through the as cast, and so compares unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as CustomReport);
		}
		
		/// <summary>
		/// Reports compare wrapper by wrapper through EditableValue.Equals, then list by list. A
		/// null list must be null on both sides, and non-null lists must have equal counts and
		/// equal elements in the same order. Saved, initialized and Script are ignored.
		/// </summary>
		public bool Equals(CustomReport other)
		{
			if (other == null) { return false; }
			if (!other.idValue.Equals(this.idValue)) { return false; }
			if (!other.nameValue.Equals(this.nameValue)) { return false; }
			if (!other.captionValue.Equals(this.captionValue)) { return false; }
			if (!other.guidValue.Equals(this.guidValue)) { return false; }
			if (!other.scriptIDValue.Equals(this.scriptIDValue)) { return false; }
			if (!other.iconValue.Equals(this.iconValue)) { return false; }
			if (!other.largeIconValue.Equals(this.largeIconValue)) { return false; }
			if (!other.devCommentsValue.Equals(this.devCommentsValue)) { return false; }
			if ((other.Tags == null) != (this.Tags == null)) { return false; }
			if (other.Tags != null)
			{
				// The count check returns early on the cheap case, before SequenceEqual walks the
				// elements.
				if (other.Tags.Count != this.Tags.Count) {return false;}
				if (!other.Tags.SequenceEqual(this.Tags)) { return false; }
			}
			if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null)) { return false; }
			if (other.CaptionTranslations != null)
			{
				if (other.CaptionTranslations.Count != this.CaptionTranslations.Count) {return false;}
				if (!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations)) { return false; }
			}
			return true;
		}
		
		/// <summary>
		/// Only the eight wrappers feed the hash, combined by XOR with a fixed seed. The lists are
		/// left out, so reports that differ only in tags or translations share a hash while Equals
		/// tells them apart, which is allowed for hash codes.
		/// </summary>
		public override int GetHashCode()
		{
			return unchecked(0x01234567
				^ idValue.GetHashCode()
				^ nameValue.GetHashCode()
				^ captionValue.GetHashCode()
				^ guidValue.GetHashCode()
				^ scriptIDValue.GetHashCode()
				^ iconValue.GetHashCode()
				^ largeIconValue.GetHashCode()
				^ devCommentsValue.GetHashCode()
				);
		}
		#endregion
		
		#region Localization
		
		#region Domain metadata methods
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			// The instance property defers to the static one, so every read builds a new
			// descriptor.
			get { return StaticClassDescriptor; }
		}
	

		/// <summary>
		/// The descriptor is exported to the composition container under "AllDescriptors". Each get
		/// builds a new object graph and performs a resource lookup for every caption and icon.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				return new DictionaryDescriptor {
					ID = 206,
					Name = @"CustomReport",
					Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport"),
					Type = typeof(CustomReport),
					ImplementedInterfaces = new List<string>() {
						@"IDictionaryRecord",
					},
					TableName = @"KERNEL.CUSTOM_REPORTS",
					MapObjectName = @"KERNEL.VCUSTOM_REPORTS",
					SequenceName = @"KERNEL.OBJECTS_SEQ",
					Comments = @"Custom reports.",
					Guid = new Guid(0x336AFD5E, 0x151F, 0x1949, 0x3E, 0x26, 0xEA, 0x97, 0xB0, 0x6D, 0xB7, 0xFD),
					DisplayFormat = @"{ID}, {Name}, {Caption}, {DevComments}, {Guid}, {ScriptID}",
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = @"Name",
					ParentProperty = @"",
					FilterProperties = new List<string>() {
						@"ID",
						@"Name",
						@"Caption",
						@"Guid",
						@"ScriptID",
						@"DevComments",
					},
					IconName = @"ClassIcons\CustomReport.png",
					LargeIconName = @"ClassIcons\CustomReportLarge.png",
					Icon = (Bitmap)ResourceHelper.GetObject(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_CmdIcon"),
					LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_LargeCmdIcon"),
					Properties = new List<DictionaryPropertyDescriptor>() {
						new DictionaryPropertyDescriptor
						{
							// There is one property descriptor per mapped column, in the same
							// order as the wrappers. Each ColumnName equals the Column attribute
							// on the matching property, and the Caption and Guid DefaultValue
							// strings spell out the defaults the default constructor applies.
							ID = 0,
							Name = @"ID",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_ID"),
							Type = PropertyTypes.Int32,
							ColumnName = "ID",
							DefaultValue = @"",
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Name",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = @"",
							Comments = @"Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Caption",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Caption"),
							Type = PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = @"""Untitled report""",
							Comments = @"Caption.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = true,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Guid",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Guid"),
							Type = PropertyTypes.String,
							ColumnName = "GUID",
							DefaultValue = @"System.Guid.NewGuid().ToString()",
							Comments = @"Guid.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"ScriptID",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_ScriptID"),
							Type = PropertyTypes.Int32,
							ColumnName = "SCRIPT_OBJ_ID",
							DefaultValue = @"",
							Comments = @"Script identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Icon",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Icon"),
							Type = PropertyTypes.Blob,
							ColumnName = "ICON",
							DefaultValue = @"",
							Comments = @"Icon.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"LargeIcon",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_LargeIcon"),
							Type = PropertyTypes.Blob,
							ColumnName = "LARGE_ICON",
							DefaultValue = @"",
							Comments = @"Large icon.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"DevComments",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_DevComments"),
							Type = PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = @"",
							Comments = @"Comments for developers.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
					},
					References = new List<DictionaryReferenceDescriptor>() {
						new DictionaryReferenceDescriptor
						{
							// The Script reference joins through ScriptID, as the Association
							// attribute on the Script property does. Its target descriptor is
							// fetched through a lambda, only when it is asked for.
							ID = 0,
							Name = @"Script",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Script"),
							Type = "Script",
							ThisKey = "ScriptID",
							Comments = @"Script.",
							GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor,
						},
					},
					Lists = new List<DictionaryListDescriptor>() {
						new DictionaryListDescriptor
						{
							// Both lists join on RefObjectID of the child rows, matching the
							// Association attributes on Tags and CaptionTranslations, and their
							// names are the keys that DictionaryLists accepts.
							Name = @"Tags",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = @"Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
						},
						new DictionaryListDescriptor
						{
							Name = @"CaptionTranslations",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = @"Caption translations.",
							GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
						},
					},
					LookupProperties = new List<LookupPropertyDescriptor>() {
						new LookupPropertyDescriptor
							{
								// The lookup properties, like FilterProperties, name six of the
								// eight scalar fields and leave out the two icon blobs.
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__ID"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "Name",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__Name"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "Caption",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__Caption"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "Guid",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__Guid"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "ScriptID",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__ScriptID"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "DevComments",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__DevComments"),
								Comments = null,
							},
					},
				};
			}
		}
		
		/// <summary>
		/// A FormatException while filling the template is written to the trace output and turned
		/// into a readable message, so ToString itself does not throw for that case.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException x)
			{
				System.Diagnostics.Trace.WriteLine(x.ToString());
				return @"CustomReport.DisplayFormat references a property that doesn't exist. " + x.Message;
			}
		}

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// Both GetLinkTable and SetLinkTable throw ArgumentOutOfRangeException for every name,
			// so this record exposes no link tables through the store.
			get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
		}
	
		void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
	
		ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			// The store is created lazily and reads and writes through GetDictionaryTable and
			// SetDictionaryTable, keyed by the list names "Tags" and "CaptionTranslations".
			get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}

		void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			// Incoming records are copied into the existing table rather than replacing it, which
			// keeps the ListChanged subscription made in the constructor. AcceptChanges then marks
			// the loaded rows as unchanged, so loading a list does not make IsChanged true.
			switch (dictionaryTableName)
			{
				case @"Tags":
					Tags.CopyFrom(dictionaryTableRecords);
					Tags.AcceptChanges();
					return;
				case @"CaptionTranslations":
					CaptionTranslations.CopyFrom(dictionaryTableRecords);
					CaptionTranslations.AcceptChanges();
					return;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		/// <summary>
		/// This returns the live tables, not copies, so changes made through the returned table
		/// show up on this record.
		/// </summary>
		IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				case @"Tags":
					return Tags;
				case @"CaptionTranslations":
					return CaptionTranslations;
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// Exported under "DescriptorLocator" so the descriptor can be looked up by numeric id. The
		/// object built for 206 repeats StaticClassDescriptor field for field, and the two must be
		/// kept identical by hand.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)

		{
			switch (id)
			{
			case 206:
				// Only id 206 is recognised, the same ID that StaticClassDescriptor sets. Every
				// call builds a fresh descriptor.
				return new DictionaryDescriptor {
					ID = 206,
					Name = @"CustomReport",
					Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport"),
					Type = typeof(CustomReport),
					ImplementedInterfaces = new List<string>() {
						@"IDictionaryRecord",
					},
					TableName = @"KERNEL.CUSTOM_REPORTS",
					MapObjectName = @"KERNEL.VCUSTOM_REPORTS",
					SequenceName = @"KERNEL.OBJECTS_SEQ",
					Comments = @"Custom reports.",
					Guid = new Guid(0x336AFD5E, 0x151F, 0x1949, 0x3E, 0x26, 0xEA, 0x97, 0xB0, 0x6D, 0xB7, 0xFD),
					DisplayFormat = @"{ID}, {Name}, {Caption}, {DevComments}, {Guid}, {ScriptID}",
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = @"Name",
					ParentProperty = @"",
					FilterProperties = new List<string>() {
						@"ID",
						@"Name",
						@"Caption",
						@"Guid",
						@"ScriptID",
						@"DevComments",
					},
					IconName = @"ClassIcons\CustomReport.png",
					LargeIconName = @"ClassIcons\CustomReportLarge.png",
					Icon = (Bitmap)ResourceHelper.GetObject(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_CmdIcon"),
					LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_LargeCmdIcon"),
					Properties = new List<DictionaryPropertyDescriptor>() {
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"ID",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_ID"),
							Type = PropertyTypes.Int32,
							ColumnName = "ID",
							DefaultValue = @"",
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Name",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = @"",
							Comments = @"Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Caption",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Caption"),
							Type = PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = @"""Untitled report""",
							Comments = @"Caption.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = true,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Guid",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Guid"),
							Type = PropertyTypes.String,
							ColumnName = "GUID",
							DefaultValue = @"System.Guid.NewGuid().ToString()",
							Comments = @"Guid.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"ScriptID",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_ScriptID"),
							Type = PropertyTypes.Int32,
							ColumnName = "SCRIPT_OBJ_ID",
							DefaultValue = @"",
							Comments = @"Script identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"Icon",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Icon"),
							Type = PropertyTypes.Blob,
							ColumnName = "ICON",
							DefaultValue = @"",
							Comments = @"Icon.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"LargeIcon",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_LargeIcon"),
							Type = PropertyTypes.Blob,
							ColumnName = "LARGE_ICON",
							DefaultValue = @"",
							Comments = @"Large icon.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = @"DevComments",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_DevComments"),
							Type = PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = @"",
							Comments = @"Comments for developers.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
					},
					References = new List<DictionaryReferenceDescriptor>() {
						new DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = @"Script",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Script"),
							Type = "Script",
							ThisKey = "ScriptID",
							Comments = @"Script.",
							GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor,
						},
					},
					Lists = new List<DictionaryListDescriptor>() {
						new DictionaryListDescriptor
						{
							Name = @"Tags",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Tags"),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = @"Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor,
						},
						new DictionaryListDescriptor
						{
							Name = @"CaptionTranslations",
							Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = @"Caption translations.",
							GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
						},
					},
					LookupProperties = new List<LookupPropertyDescriptor>() {
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__ID"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "Name",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__Name"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "Caption",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__Caption"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "Guid",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__Guid"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "ScriptID",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__ScriptID"),
								Comments = null,
							},
						new LookupPropertyDescriptor
							{
								ID = 0,
								Name = "DevComments",
								Caption = ResourceHelper.GetString(typeof(CustomReport).Assembly, @"Ultima.Metadata.Classes.Resources", @"CustomReport_Lookup__DevComments"),
								Comments = null,
							},
					},
				};
			}
			// Any other id returns null rather than throwing.
			return null;
		}
		#endregion
		#endregion
		#region Metadata methods
		
		public System.Drawing.Image IconImage
		{
			get
			{
				// Each read decodes a new Image from the stored bytes, and the caller owns
				// disposing it. The MemoryStream is never disposed, and GDI+ needs it to stay
				// readable for the image's lifetime. Bytes that are not a valid image make
				// Image.FromStream throw ArgumentException, while a null Icon yields null.
				return Icon != null ? Image.FromStream(new MemoryStream(Icon)) : null;
			}
		}
		
		public System.Drawing.Image LargeIconImage
		{
			get
			{
				// LargeIconImage follows the same rules as IconImage: a new Image on every read,
				// null for null bytes, and an exception for undecodable data.
				return LargeIcon != null ? Image.FromStream(new MemoryStream(LargeIcon)) : null;
			}
		}
		#endregion
		
		#region Static event data declarations
		
		/// <summary>
		/// The event argument objects are static and shared by every instance, so raising a
		/// notification allocates nothing. The pair made with a null name is used only by
		/// AcceptChanges and RejectChanges.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("ID");
		private static System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("ID");
		
		private static System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("Name");
		private static System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("Name");
		
		private static System.ComponentModel.PropertyChangingEventArgs captionPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("Caption");
		private static System.ComponentModel.PropertyChangedEventArgs captionPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("Caption");
		
		private static System.ComponentModel.PropertyChangingEventArgs guidPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("Guid");
		private static System.ComponentModel.PropertyChangedEventArgs guidPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("Guid");
		
		private static System.ComponentModel.PropertyChangingEventArgs scriptIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("ScriptID");
		private static System.ComponentModel.PropertyChangedEventArgs scriptIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("ScriptID");
		
		private static System.ComponentModel.PropertyChangingEventArgs iconPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("Icon");
		private static System.ComponentModel.PropertyChangedEventArgs iconPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("Icon");
		
		private static System.ComponentModel.PropertyChangingEventArgs largeIconPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("LargeIcon");
		private static System.ComponentModel.PropertyChangedEventArgs largeIconPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("LargeIcon");
		
		private static System.ComponentModel.PropertyChangingEventArgs devCommentsPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("DevComments");
		private static System.ComponentModel.PropertyChangedEventArgs devCommentsPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("DevComments");
		
		private static System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(null);
		private static System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(null);
		#endregion
		#region Associations

		/// <summary>
		/// The three association backing fields are set only through their properties and the
		/// constructors. They are not wrapped in EditableValue, so they have no change or edit
		/// tracking.
		/// </summary>
		private Script scriptValue;
		
		private DictionaryTable<MetadataTag> tagsValue;		
		
		private DictionaryTable<MetadataTranslation> captionTranslationsValue;		
		
		#region Reference properties

		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_Script")]
		[Association(IsForeignKey=true, ThisKey="ScriptID", OtherKey="ID")]
		public Script Script
		{
			// The Script reference is a plain field: setting it neither updates ScriptID nor
			// raises events, and setting ScriptID does not load or clear it.
			get { return this.scriptValue; }
			set { this.scriptValue = value; }
		}
		#endregion
		#region List properties
		/// <summary>
		/// Like linkTableStore, this is filled on first access to DictionaryLists.
		/// </summary>
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		[Association(IsForeignKey=true, ThisKey="ID", OtherKey="RefObjectID")]
		public DictionaryTable<MetadataTag> Tags
		{
			// The setter is private and used only by the constructors. Outside code changes the
			// contents of the list, never the list object.
			get { return this.tagsValue; }
			private set { this.tagsValue = value; }
		}		
		
		[Association(IsForeignKey=true, ThisKey="ID", OtherKey="RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations
		{
			get { return this.captionTranslationsValue; }
			private set { this.captionTranslationsValue = value; }
		}		
		#endregion
		#endregion
		#region Properties
		
		/// <summary>
		/// Every scalar property follows one pattern. NotEqualsTo stops events for an assignment of
		/// the current value. When the value does differ, PropertyChanging is raised before the
		/// wrapper is updated and PropertyChanged after it, so handlers of the first event still
		/// see the old value.
		/// </summary>
		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_ID")]
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)]
		public long ID
		{
			get { return idValue.Value; }
			set
			{
				// Assigning the ID it already has raises no events and leaves IsIDChanged as it
				// was.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
	
		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_Name")]
		[Column(Name="NAME", CanBeNull=false)]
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
	
		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_Caption")]
		[Column(Name="CAPTION", CanBeNull=false)]
		[Browsable(true)]
		public string Caption
		{
			get { return captionValue.Value; }
			set
			{
				if (captionValue.NotEqualsTo(value))
				{
					OnPropertyChanging(captionPropertyChangingArgs);
					captionValue.Value = value;
					OnPropertyChanged(captionPropertyChangedArgs);
				}
			}
		}
	
		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_Guid")]
		[Column(Name="GUID", CanBeNull=false)]
		[Browsable(true)]
		public string Guid
		{
			get { return guidValue.Value; }
			set
			{
				if (guidValue.NotEqualsTo(value))
				{
					OnPropertyChanging(guidPropertyChangingArgs);
					guidValue.Value = value;
					OnPropertyChanged(guidPropertyChangedArgs);
				}
			}
		}
	
		/// <summary>
		/// ScriptID is the foreign key joined to Script in both the Association attribute and the
		/// descriptor, and it may be null.
		/// </summary>
		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_ScriptID")]
		[Column(Name="SCRIPT_OBJ_ID", CanBeNull=true)]
		[Browsable(true)]
		public long? ScriptID
		{
			get { return scriptIDValue.Value; }
			set
			{
				if (scriptIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(scriptIDPropertyChangingArgs);
					scriptIDValue.Value = value;
					OnPropertyChanged(scriptIDPropertyChangedArgs);
				}
			}
		}
	
		/// <summary>
		/// For byte arrays, whether a new array counts as different depends on
		/// EditableValue.NotEqualsTo. Changes made inside an array after it is assigned do not pass
		/// through this setter.
		/// </summary>
		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_Icon")]
		[Column(Name="ICON", CanBeNull=true)]
		[Browsable(true)]
		public byte[] Icon
		{
			get { return iconValue.Value; }
			set
			{
				if (iconValue.NotEqualsTo(value))
				{
					OnPropertyChanging(iconPropertyChangingArgs);
					iconValue.Value = value;
					OnPropertyChanged(iconPropertyChangedArgs);
				}
			}
		}
	
		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_LargeIcon")]
		[Column(Name="LARGE_ICON", CanBeNull=true)]
		[Browsable(true)]
		public byte[] LargeIcon
		{
			get { return largeIconValue.Value; }
			set
			{
				if (largeIconValue.NotEqualsTo(value))
				{
					OnPropertyChanging(largeIconPropertyChangingArgs);
					largeIconValue.Value = value;
					OnPropertyChanged(largeIconPropertyChangedArgs);
				}
			}
		}
	
		[LocalizedDisplayName(typeof(CustomReport), "Ultima.Metadata.Classes.Resources", "CustomReport_DevComments")]
		[Column(Name="DEV_COMMENT", CanBeNull=true)]
		[Browsable(true)]
		public string DevComments
		{
			get { return devCommentsValue.Value; }
			set
			{
				if (devCommentsValue.NotEqualsTo(value))
				{
					OnPropertyChanging(devCommentsPropertyChangingArgs);
					devCommentsValue.Value = value;
					OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}
	
		/// <summary>
		/// The per-property change flags read each wrapper directly and are what IsPropertyChanged
		/// returns for each name. IsChanged combines all eight of them with the two list flags.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			get { return idValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged
		{
			get { return nameValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsCaptionChanged
		{
			get { return captionValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsGuidChanged
		{
			get { return guidValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsScriptIDChanged
		{
			get { return scriptIDValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIconChanged
		{
			get { return iconValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsLargeIconChanged
		{
			get { return largeIconValue.IsChanged; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDevCommentsChanged
		{
			get { return devCommentsValue.IsChanged; }
		}
		#endregion
	}
}
