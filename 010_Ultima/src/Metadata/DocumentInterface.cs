/*
 * Defines a record that links a document type to an interface script by their IDs and carries a
 * caption with its translations, mapped through LINQ to SQL attributes to a kernel view. Each
 * scalar column lives in an EditableValue wrapper. The setters, the accept/reject and
 * begin/cancel/end edit methods, the change flags, serialization and equality all go through these
 * wrappers, so they are the shared state behind change tracking. Setters raise PropertyChanging
 * before a write and PropertyChanged after it, and the translations table forwards its list
 * changes as a property change. A hand-built metadata descriptor with ID 125 is exported both as a
 * property and through an ID lookup, and the dictionary-record members expose the translations
 * table by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Diagnostics;

using Ultima.Localization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;

namespace Ultima.Metadata
{
	#region Class DocumentInterface

	/// <summary>
	/// Document interfaces.
	/// </summary>
	[Serializable, LocalizedDisplayName(typeof(Ultima.Metadata.DocumentInterface), "Ultima.Metadata.Classes.Resources", "DocumentInterface")]
	[Table(Name="KERNEL.VDOCTYPE_INTERFACES")]
	public class DocumentInterface : IDictionaryRecord, IBusinessObject, IEntity, ICloneable, ISerializable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentInterface>
	{
		#region Constants

		/// <summary>
		/// Keys for the name-based members. The switches in IsPropertyChanged, GetPropertyValue and
		/// SetPropertyValue use them as case labels, which is why they are const, and the
		/// descriptor reuses them for property, filter and lookup names. They must match the public
		/// property names. The cached event args further down spell the same names as separate
		/// literals, so a rename has to touch both places.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string captionPropertyName = "Caption";
		private const string documentTypeIDPropertyName = "DocumentTypeID";
		private const string interfaceIDPropertyName = "InterfaceID";

		/// <summary>
		/// Format for default string representation of instances.
		/// </summary>
		public const string ValueDisplayFormat = "{Caption}";

		#endregion

		#region Variables

		/// <summary>
		/// Backing storage for the four mapped columns. Public property reads and writes, the
		/// change flags, serialization, copying, equality and hashing all use these wrappers rather
		/// than plain fields. Replacing one with a raw field would drop that column from change
		/// tracking and edit rollback.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<string> captionValue;
		private EditableValue<long> documentTypeIDValue;
		private EditableValue<long> interfaceIDValue;

		#endregion

		#region Properties

		/// <summary>
		/// Identity.
		/// </summary>
		[LocalizedDisplayName(typeof(Ultima.Metadata.DocumentInterface), "Ultima.Metadata.Classes.Resources", "DocumentInterface_ID")]
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		public long ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				// When NotEqualsTo reports that the new value matches the current one, the setter
				// does nothing and raises no events. Otherwise listeners see PropertyChanging
				// while the old value is still readable, then PropertyChanged after the write.
				// Caption, DocumentTypeID and InterfaceID repeat the same pattern.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Localized name.
		/// </summary>
		[LocalizedDisplayName(typeof(Ultima.Metadata.DocumentInterface), "Ultima.Metadata.Classes.Resources", "DocumentInterface_Caption")]
		[Column(Name = "CAPTION", CanBeNull = false)]
		[Browsable(true)]
		public string Caption
		{
			get
			{
				return captionValue.Value;
			}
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

		/// <summary>
		/// Document type identity.
		/// </summary>
		[LocalizedDisplayName(typeof(Ultima.Metadata.DocumentInterface), "Ultima.Metadata.Classes.Resources", "DocumentInterface_DocumentTypeID")]
		[Column(Name = "DOCTYPE_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public long DocumentTypeID
		{
			get
			{
				return documentTypeIDValue.Value;
			}
			set
			{
				if (documentTypeIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(documentTypeIDPropertyChangingArgs);
					documentTypeIDValue.Value = value;
					OnPropertyChanged(documentTypeIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Interface identity.
		/// </summary>
		[LocalizedDisplayName(typeof(Ultima.Metadata.DocumentInterface), "Ultima.Metadata.Classes.Resources", "DocumentInterface_InterfaceID")]
		[Column(Name = "INTERFACE_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public long InterfaceID
		{
			get
			{
				return interfaceIDValue.Value;
			}
			set
			{
				if (interfaceIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(interfaceIDPropertyChangingArgs);
					interfaceIDValue.Value = value;
					OnPropertyChanged(interfaceIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Document type.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "DocumentTypeID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(Ultima.Metadata.DocumentInterface), "Ultima.Metadata.Classes.Resources", "DocumentInterface_DocumentType")]
		public DocumentType DocumentType { get; set; }

		/// <summary>
		/// Interface.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "InterfaceID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(Ultima.Metadata.DocumentInterface), "Ultima.Metadata.Classes.Resources", "DocumentInterface_Interface")]
		public Script Interface { get; set; }

		/// <summary>
		/// Caption translations.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

		/// <summary>
		/// Is ID changed from current db state?
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			get
			{
				// Reports this column's wrapper flag alone; IsChanged combines it with the other
				// columns and the translations table.
				return idValue.IsChanged;
			}
		}

		/// <summary>
		/// Is Caption changed from current db state?
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsCaptionChanged
		{
			get
			{
				return captionValue.IsChanged;
			}
		}

		/// <summary>
		/// Is DocumentTypeID changed from current db state?
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDocumentTypeIDChanged
		{
			get
			{
				return documentTypeIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Is InterfaceID changed from current db state?
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsInterfaceIDChanged
		{
			get
			{
				return interfaceIDValue.IsChanged;
			}
		}

		#endregion

		#region Property metadata (for data binding)

		/// <summary>
		/// Shared event arguments reused by every instance, so the setters allocate nothing per
		/// notification; each name string must equal the matching property name.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");
		private static PropertyChangingEventArgs documentTypeIDPropertyChangingArgs = new PropertyChangingEventArgs("DocumentTypeID");
		private static PropertyChangedEventArgs documentTypeIDPropertyChangedArgs = new PropertyChangedEventArgs("DocumentTypeID");
		private static PropertyChangingEventArgs interfaceIDPropertyChangingArgs = new PropertyChangingEventArgs("InterfaceID");
		private static PropertyChangedEventArgs interfaceIDPropertyChangedArgs = new PropertyChangedEventArgs("InterfaceID");
		/// <summary>
		/// A null property name is the data-binding convention for "all properties changed".
		/// RejectChanges and AcceptChanges raise these because they can alter every column at once.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#endregion

		#region Editable state

		/// <summary>
		/// Is object unchanged from db state?
		/// </summary>
		private bool saved;

		/// <summary>
		/// Is object initialized?
		/// </summary>
		private bool initialized;

		#endregion

		#region Initialization

		/// <summary>
		/// Constructor.
		/// </summary>
		public DocumentInterface()
		{
			// ID starts from the wrapper's default, while the two foreign keys start at -1L, the
			// same value the descriptor lists as their DefaultValue.
			idValue = new EditableValue<long>();
			captionValue = new EditableValue<string>();
			documentTypeIDValue = new EditableValue<long>(-1L);
			interfaceIDValue = new EditableValue<long>(-1L);

			// The table is created here, so it is never null after construction. The handler turns
			// any ListChanged the table raises into a PropertyChanged for CaptionTranslations, so
			// bound views refresh.
			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public DocumentInterface(DocumentInterface other)
			: this()
		{
			// A null source leaves the defaults from the chained parameterless constructor.
			// Otherwise each wrapper is rebuilt from the source's wrapper, and the translations
			// are copied item by item through the MetadataTranslation copy constructor into a new
			// table with its own forwarding handler. The DocumentType and Interface references,
			// Saved and the initialized flag are not taken from the source, so a copy starts with
			// them at their defaults.
			if (other != null)
			{
				idValue = new EditableValue<long>(other.idValue);
				captionValue = new EditableValue<string>(other.captionValue);
				documentTypeIDValue = new EditableValue<long>(other.documentTypeIDValue);
				interfaceIDValue = new EditableValue<long>(other.interfaceIDValue);

				CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
				CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			}
		}

		/// <summary>
		/// Informs the serialization framework that a non-serializable subclass can be used as a serializable instance.
		/// To support serialization and deserialization, subclasses must implement this constructor with the same signature.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocumentInterface(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not chain to the parameterless one, so it has to build every
			// field itself, including the translations handler. Its keys and indexes have to
			// mirror GetObjectData exactly.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");

			// Each wrapper is read back with the index it was written with in the context's
			// additional data (0 ID, 1 Caption, 2 DocumentTypeID, 3 InterfaceID). The
			// index-to-field pairing must stay identical here and in GetObjectData.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			documentTypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			interfaceIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
			// The forwarding handler is attached to the deserialized table so that later list
			// changes still raise PropertyChanged on this record.
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));

			// The referenced DocumentType and Script objects are restored as they were written,
			// which includes null when they were never set.
			DocumentType = (DocumentType)info.GetValue("DocumentType", typeof(DocumentType));
			Interface = (Script)info.GetValue("Interface", typeof(Script));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the two flags under the short keys S and I, then each wrapper with its
			// positional index. The translations table and the two referenced objects are stored
			// as whole object graphs.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);

			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 1));
			documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			interfaceIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			info.AddValue("CaptionTranslations", CaptionTranslations);

			info.AddValue("DocumentType", DocumentType);
			info.AddValue("Interface", Interface);
		}

		object ICloneable.Clone()
		{
			// Cloning delegates to the copy constructor, so a clone copies exactly what a copy
			// does and nothing more.
			return new DocumentInterface(this);
		}

		/// <summary>
		/// Reverts all pending changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Skipped entirely when nothing differs from the last accepted state, so a no-op call
			// fires no events. Otherwise every column and the translations table are rolled back
			// inside a single all-properties Changing/Changed pair rather than one event per
			// column.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				captionValue.RejectChanges();
				documentTypeIDValue.RejectChanges();
				interfaceIDValue.RejectChanges();
				CaptionTranslations.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Commits all pending changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges, but makes the current values the new baseline for every
			// column and the translations table, again inside one all-properties notification. The
			// Saved flag is separate and is not changed here.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				captionValue.AcceptChanges();
				documentTypeIDValue.AcceptChanges();
				interfaceIDValue.AcceptChanges();
				CaptionTranslations.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Is object changed from db state?
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | evaluates every operand, but the result is the same as
				// with ||: true if any column or the translations table reports a change.
				return
					idValue.IsChanged |
					captionValue.IsChanged |
					documentTypeIDValue.IsChanged |
					interfaceIDValue.IsChanged |
					CaptionTranslations.IsChanged;
			}
		}

		/// <summary>
		/// Begins editing the object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit transaction covers only the four column wrappers. CaptionTranslations is
			// not included, so CancelEdit does not undo translation changes made during an edit.
			idValue.BeginEdit();
			captionValue.BeginEdit();
			documentTypeIDValue.BeginEdit();
			interfaceIDValue.BeginEdit();
		}

		/// <summary>
		/// Rejects changes since the last called <see cref="BeginEdit()"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			captionValue.CancelEdit();
			documentTypeIDValue.CancelEdit();
			interfaceIDValue.CancelEdit();
		}

		/// <summary>
		/// End being edited.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			captionValue.EndEdit();
			documentTypeIDValue.EndEdit();
			interfaceIDValue.EndEdit();
		}

		/// <summary>
		/// Occurs as part of the binding infrastructure.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called by the setters, the translations handler and the accept/reject methods; does
		/// nothing when no handler is attached.
		/// </summary>
		void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}

		/// <summary>
		/// Occurs as part of the binding infrastructure.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}

		/// <summary>
		/// Is object unchanged from db state?
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get
			{
				return saved;
			}
			// A plain stored flag, also serialized under key S. Nothing in this class derives it
			// from IsChanged or updates it in AcceptChanges, so it changes only through this
			// setter or deserialization.
			set
			{
				saved = value;
			}
		}

		/// <summary>
		/// Is object initialized?
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			get
			{
				return initialized;
			}
			// Reachable only through the IEntity interface; like Saved, it is a stored flag,
			// serialized under key I.
			set
			{
				initialized = value;
			}
		}

		/// <summary>
		/// Indexing by property name.
		/// </summary>
		public object this[string propertyName]
		{
			// Name-based access goes through the private helpers below. It accepts exactly the
			// four column names and throws ArgumentOutOfRangeException for anything else,
			// including CaptionTranslations and the two reference properties.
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
		/// Is property value changed from current db state?
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			// The match on column names is case-sensitive. There is no per-property flag for
			// CaptionTranslations here, even though IsChanged includes that table.
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case captionPropertyName: return IsCaptionChanged;
				case documentTypeIDPropertyName: return IsDocumentTypeIDChanged;
				case interfaceIDPropertyName: return IsInterfaceIDChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName: return idValue.Value;
				case captionPropertyName: return captionValue.Value;
				case documentTypeIDPropertyName: return documentTypeIDValue.Value;
				case interfaceIDPropertyName: return interfaceIDValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes straight into the wrappers, bypassing the public setters, so no PropertyChanging
		/// or PropertyChanged is raised and the NotEqualsTo check is skipped. The casts are
		/// unboxing conversions: this["ID"] = 5L works, but a boxed int such as this["ID"] = 5
		/// throws InvalidCastException. Null throws for the three Int64 columns, while Caption
		/// accepts it.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case idPropertyName: idValue.Value = (Int64)value; break;
				case captionPropertyName: captionValue.Value = (System.String)value; break;
				case documentTypeIDPropertyName: documentTypeIDValue.Value = (Int64)value; break;
				case interfaceIDPropertyName: interfaceIDValue.Value = (Int64)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Equality test between instances.
		/// </summary>
		public override bool Equals(object other)
		{
			// Null, or any object that is not a DocumentInterface, becomes null through the as
			// cast and so compares unequal.
			return Equals(other as DocumentInterface);
		}

		/// <summary>
		/// Equality test between instances.
		/// </summary>
		public bool Equals(DocumentInterface other)
		{
			if (other == null)
			{
				return false;
			}

			// Equality is by value across all four column wrappers, not by ID alone, so two
			// records with the same ID but different captions are unequal.
			if (!other.idValue.Equals(idValue))
			{
				return false;
			}
			if (!other.captionValue.Equals(captionValue))
			{
				return false;
			}
			if (!other.documentTypeIDValue.Equals(documentTypeIDValue))
			{
				return false;
			}
			if (!other.interfaceIDValue.Equals(interfaceIDValue))
			{
				return false;
			}

			// Either both tables are null or both are present. The Count check is a cheap early
			// exit before SequenceEqual walks the items in order, so the same translations in a
			// different order compare unequal.
			if ((other.CaptionTranslations == null) != (CaptionTranslations == null))
			{
				return false;
			}
			if (other.CaptionTranslations != null)
			{
				if (other.CaptionTranslations.Count != CaptionTranslations.Count)
				{
					return false;
				}
				if (!other.CaptionTranslations.SequenceEqual(CaptionTranslations))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Hash value suitable for hashtables.
		/// </summary>
		public override int GetHashCode()
		{
			// Mixes only the four column wrappers and leaves the translations out. That is
			// compatible with Equals, since records that differ only in translations may share a
			// hash without being equal. The trailing ^ 0 does not change the result.
			return
				19088743 ^
				idValue.GetHashCode() ^
				captionValue.GetHashCode() ^
				documentTypeIDValue.GetHashCode() ^
				interfaceIDValue.GetHashCode() ^
				0;
		}

		/// <summary>
		/// Local descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Returns whatever the static property builds, so every call allocates a new
				// descriptor.
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Static descriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// A new descriptor is built on every access rather than cached, so two reads never
				// return the same instance. The Export attribute publishes it to MEF composition
				// under the AllDescriptors contract. TableName names the table, while
				// MapObjectName matches the view named in this class's Table attribute.
				return new DictionaryDescriptor
				{
					ID = 125L,
					Name = "DocumentInterface",
					Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface"),
					Type = typeof(DocumentInterface),
					ImplementedInterfaces = new List<string>()
					{
						"IDictionaryRecord",
					},
					TableName = "KERNEL.DOCTYPE_INTERFACES",
					MapObjectName = "KERNEL.VDOCTYPE_INTERFACES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Document interfaces.",
					Guid = new Guid("bc59a534-d934-e7cf-c208-3da2d79e77b1"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = captionPropertyName,
					ParentProperty = "",
					FilterProperties = new List<string>()
					{
						idPropertyName,
						captionPropertyName,
						documentTypeIDPropertyName,
						interfaceIDPropertyName,
					},

					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					Properties = new List<DictionaryPropertyDescriptor>()
					{
						new DictionaryPropertyDescriptor
						{
							// Property descriptors follow the order of the constants and carry ID
							// 0. Only Caption is marked translatable, which lines up with the
							// CaptionTranslations list below. The two foreign keys declare the
							// same -1 default that the constructor gives their wrappers.
							ID = 0L,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = "ID",
							DefaultValue = "",
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_Caption"),
							Type = PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = "",
							Comments = "Localized name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = true,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = documentTypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_DocumentTypeID"),
							Type = PropertyTypes.Int64,
							ColumnName = "DOCTYPE_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Document type identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = interfaceIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_InterfaceID"),
							Type = PropertyTypes.Int64,
							ColumnName = "INTERFACE_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Interface identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
					},
					References = new List<DictionaryReferenceDescriptor>()
					{
						new DictionaryReferenceDescriptor
						{
							// Each reference resolves its target's descriptor through a lambda, so
							// the DocumentType or Script descriptor is built only when
							// GetClassDescriptor is invoked. ThisKey names the local foreign-key
							// property, as in the Association attributes.
							ID = 0L,
							Name = "DocumentType",
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_DocumentType"),
							Type = "DocumentType",
							ThisKey = "DocumentTypeID",
							Comments = "Document type.",
							GetClassDescriptor = () => DocumentType.StaticClassDescriptor,
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0L,
							Name = "Interface",
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_Interface"),
							Type = "Script",
							ThisKey = "InterfaceID",
							Comments = "Interface.",
							GetClassDescriptor = () => Script.StaticClassDescriptor,
						},
					},
					Lists = new List<DictionaryListDescriptor>()
					{
						new DictionaryListDescriptor
						{
							// OtherKey RefObjectID matches the Association on CaptionTranslations,
							// whose ThisKey is ID, so the rows in the list are those whose
							// RefObjectID equals this record's ID.
							Name = "CaptionTranslations",
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = "Caption translations.",
							GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
						},
					},
					LookupProperties = new List<LookupPropertyDescriptor>()
					{
						new LookupPropertyDescriptor
						{
							// ID and Caption are the columns offered for lookups; their captions
							// come from separate resource keys with a Lookup__ prefix.
							ID = 0L,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_Lookup__ID"),
							Comments = null,
						},
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_Lookup__Caption"),
							Comments = null,
						},
					},
				};
			}
		}

		/// <summary>
		/// Exported under the DescriptorLocator contract, so a locator can ask for a descriptor by
		/// numeric ID. It answers only for 125, the ID used in StaticClassDescriptor, and returns
		/// null for every other ID. The descriptor below repeats StaticClassDescriptor field for
		/// field, so a change to one has to be copied into the other by hand.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 125L: return new DictionaryDescriptor
				{
					ID = 125L,
					Name = "DocumentInterface",
					Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface"),
					Type = typeof(DocumentInterface),
					ImplementedInterfaces = new List<string>()
					{
						"IDictionaryRecord",
					},
					TableName = "KERNEL.DOCTYPE_INTERFACES",
					MapObjectName = "KERNEL.VDOCTYPE_INTERFACES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Document interfaces.",
					Guid = new Guid("bc59a534-d934-e7cf-c208-3da2d79e77b1"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = captionPropertyName,
					ParentProperty = "",
					FilterProperties = new List<string>()
					{
						idPropertyName,
						captionPropertyName,
						documentTypeIDPropertyName,
						interfaceIDPropertyName,
					},

					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					Properties = new List<DictionaryPropertyDescriptor>()
					{
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = "ID",
							DefaultValue = "",
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_Caption"),
							Type = PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = "",
							Comments = "Localized name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = true,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = documentTypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_DocumentTypeID"),
							Type = PropertyTypes.Int64,
							ColumnName = "DOCTYPE_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Document type identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0L,
							Name = interfaceIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_InterfaceID"),
							Type = PropertyTypes.Int64,
							ColumnName = "INTERFACE_OBJ_ID",
							DefaultValue = "-1",
							Comments = "Interface identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
					},
					References = new List<DictionaryReferenceDescriptor>()
					{
						new DictionaryReferenceDescriptor
						{
							ID = 0L,
							Name = "DocumentType",
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_DocumentType"),
							Type = "DocumentType",
							ThisKey = "DocumentTypeID",
							Comments = "Document type.",
							GetClassDescriptor = () => DocumentType.StaticClassDescriptor,
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0L,
							Name = "Interface",
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_Interface"),
							Type = "Script",
							ThisKey = "InterfaceID",
							Comments = "Interface.",
							GetClassDescriptor = () => Script.StaticClassDescriptor,
						},
					},
					Lists = new List<DictionaryListDescriptor>()
					{
						new DictionaryListDescriptor
						{
							Name = "CaptionTranslations",
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = "Caption translations.",
							GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor,
						},
					},
					LookupProperties = new List<LookupPropertyDescriptor>()
					{
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_Lookup__ID"),
							Comments = null,
						},
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = captionPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentInterface).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentInterface_Lookup__Caption"),
							Comments = null,
						},
					},
				};
			}
			return null;
		}

		/// <summary>
		/// String representation of instances.
		/// </summary>
		public override string ToString()
		{
			// ValueDisplayFormat names a property in braces. A FormatException from the formatter
			// is traced and turned into an explanatory string, so ToString does not throw in that
			// case; other exception types still propagate.
			try
			{
				return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
			}
			catch (FormatException e)
			{
				Trace.WriteLine(e.ToString());
				return "DocumentInterface.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}

		#endregion

		#region IDictionaryRecord Members

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The store is created on first access and reused afterwards; it forwards reads
				// and writes to GetLinkTable and SetLinkTable.
				return (linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(
					GetLinkTable,
					SetLinkTable)));
			}
		}
		private KeyValueStore<string, ILinkTable> linkTableStore;

		void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// This record has no link tables, so every name, whether read or written, throws
			// ArgumentOutOfRangeException.
			switch (linkTableName)
			{
				default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		ILinkTable GetLinkTable(string linkTableName)
		{
			switch (linkTableName)
			{
				default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// Created on first access like the link-table store, and bound to the
				// dictionary-table accessors below.
				return (dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(
					GetDictionaryTable,
					SetDictionaryTable)));
			}
		}
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				// The given records are copied into the existing table object, so the forwarding
				// handler subscribed to it stays in place. Accepting them straight away makes the
				// loaded translations the baseline, so they do not count as pending changes.
				case "CaptionTranslations":
					CaptionTranslations.CopyFrom(dictionaryTableRecords);
					CaptionTranslations.AcceptChanges();
					break;

				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				// Returns the live table, not a copy, so edits made through it are tracked by its
				// own flag and show up in this record's IsChanged.
				case "CaptionTranslations": return CaptionTranslations;

				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion
	}

	#endregion
}
