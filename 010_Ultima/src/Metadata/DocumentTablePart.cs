/*
 * Holds one editable record that pairs a document type with a table part type, mapped by LINQ to
 * SQL attributes onto KERNEL.VDOC_TBLPARTS. Each of the six scalar columns sits in an
 * EditableValue that tracks both a current value and a changed state. The public setters raise
 * PropertyChanging and then PropertyChanged around each real change, and the Tags and
 * CaptionTranslations lists forward their ListChanged events as PropertyChanged for their own
 * names. AcceptChanges, RejectChanges and IsChanged span the six values and both lists, but
 * BeginEdit, CancelEdit and EndEdit touch only the six values. Two static builders,
 * StaticClassDescriptor and GetDescriptorByID, produce the same descriptor of this class, and
 * CreateDescriptor turns a loaded record into a DocumentTablePartDescriptor.
 */
#pragma warning disable 0414, 0109, 1591, 0419
namespace Ultima.Metadata
{
	using Ultima.EditableObjects;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.Linq.Mapping;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Text;
	using System.ComponentModel.Composition;
	using System.Diagnostics;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.Xml.Schema;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using Ultima.Metadata;
	using Ultima.ClassDescriptors;
	using Ultima.Helpers;
	using Ultima.Toolbox;
	using CoreUtilities;
	using Ultima.Localization;


	/// <summary>
	/// Equality covers the six scalar values and both lists. The DocumentType and TablePart
	/// navigation objects are not part of equality, copying or the change tracking, but they are
	/// serialized.
	/// </summary>
	[global::System.Serializable]
	[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart")]
	[Table(Name = @"KERNEL.VDOC_TBLPARTS")]
	public class DocumentTablePart : IDictionaryRecord, IBusinessObject, global::System.Runtime.Serialization.ISerializable, global::System.ICloneable, IEquatable<DocumentTablePart>
	{
		/// <summary>
		/// These six names are the case-sensitive keys for the indexer, IsPropertyChanged and the
		/// descriptor lists, so each must stay identical to its property name; C# string switches
		/// compare ordinally, so "id" would not match "ID".
		/// </summary>
		private const string idPropertyName = @"ID";
		
		private const string namePropertyName = @"Name";
		
		private const string captionPropertyName = @"Caption";
		
		private const string devCommentsPropertyName = @"DevComments";
		
		private const string documentTypeIDPropertyName = @"DocumentTypeID";
		
		private const string tablePartIDPropertyName = @"TablePartID";
		

		/// <summary>
		/// Creates empty tag and translation lists and hooks each list's ListChanged so that any
		/// add, remove or item change is reported as a PropertyChanged for "Tags" or
		/// "CaptionTranslations".
		/// </summary>
		public DocumentTablePart()
		{
			Tags = new DictionaryTable<MetadataTag>();
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"Tags"));
			CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"CaptionTranslations"));
		}

		/// <summary>
		/// Deep copy: each EditableValue is rebuilt from the source's, and each tag and translation
		/// is cloned through its own copy constructor. A null source leaves the object exactly as
		/// the default constructor built it. DocumentType and TablePart are not copied and stay
		/// null.
		/// </summary>
		public DocumentTablePart(DocumentTablePart other) : this()
		{
			if (other != null)
			{
				idValue = new EditableValue<long>(other.idValue);
				nameValue = new EditableValue<string>(other.nameValue);
				captionValue = new EditableValue<string>(other.captionValue);
				devCommentsValue = new EditableValue<string>(other.devCommentsValue);
				documentTypeIDValue = new EditableValue<long>(other.documentTypeIDValue);
				tablePartIDValue = new EditableValue<long>(other.tablePartIDValue);
				// The lists made by this() are dropped here together with their handlers, so the
				// fresh lists need their own ListChanged hooks, which are added straight after
				// each CopyFrom.
				Tags = new DictionaryTable<MetadataTag>();
				Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"Tags"));
				CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
				CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"CaptionTranslations"));
			}
		}

		/// <summary>
		/// Rebuilds the object from the keys that GetObjectData writes. It does not chain to
		/// this(), so both lists come from the stream and their ListChanged hooks must be attached
		/// here.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocumentTablePart(SerializationInfo info, StreamingContext context) //deserialization constructor
		{
			saved = info.GetBoolean(@"S");
			initialized = info.GetBoolean(@"I");
			// The integer in each new StreamingContext is the slot that tells the EditableValue
			// which entry is its own; slots 0 to 5 must stay in the same order as in GetObjectData
			// or values will load into the wrong fields.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			documentTypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
			tablePartIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			Tags.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"Tags"));
			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
			CaptionTranslations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs(@"CaptionTranslations"));
			// Unlike the copy constructor, deserialization restores both navigation objects.
			DocumentType = (Ultima.Metadata.DocumentType)info.GetValue("DocumentType", typeof(Ultima.Metadata.DocumentType));
			TablePart = (Ultima.Metadata.TablePartType)info.GetValue("TablePart", typeof(Ultima.Metadata.TablePartType));
		}

		/// <summary>
		/// Writes the saved and initialized flags under "S" and "I", then each scalar under its
		/// slot number 0 to 5, then the lists and navigation objects as whole objects. Any new
		/// field needs a matching read in the deserialization constructor.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 3));
			documentTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			tablePartIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			info.AddValue("Tags", Tags);
			info.AddValue("CaptionTranslations", CaptionTranslations);
			info.AddValue("DocumentType", DocumentType);
			info.AddValue("TablePart", TablePart);
		}

		/// <summary>
		/// Goes through the copy constructor, so a clone has its own lists and items but null
		/// DocumentType and TablePart.
		/// </summary>
		object ICloneable.Clone()
		{
			return new DocumentTablePart(this);
		}

		/// <summary>
		/// These argument objects are static and shared by every instance, so no allocation happens
		/// per set; the same pattern repeats for each property below.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(@"ID");
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(@"ID");
		private EditableValue<long> idValue;
		
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart_ID")]
		[Browsable(true)]
		[Column(Name = @"ID", CanBeNull = false, IsPrimaryKey = true)]
		public long ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				// Events fire only for a real change: setting ID to the value it already has
				// raises nothing. Changing fires before the store and Changed after it, so a
				// PropertyChanging handler that reads ID still sees the old value.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(@"Name");
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(@"Name");
		private EditableValue<string> nameValue;
		
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Name")]
		[Browsable(true)]
		[Column(Name = @"NAME", CanBeNull = false)]
		public string Name
		{
			get
			{
				return nameValue.Value;
			}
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
		
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(@"Caption");
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(@"Caption");
		private EditableValue<string> captionValue;
		
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Caption")]
		[Browsable(true)]
		[Column(Name = @"CAPTION", CanBeNull = false)]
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
		
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(@"DevComments");
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(@"DevComments");
		private EditableValue<string> devCommentsValue;
		
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DevComments")]
		[Browsable(true)]
		[Column(Name = @"DEV_COMMENT", CanBeNull = true)]
		public string DevComments
		{
			get
			{
				return devCommentsValue.Value;
			}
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
		
		private static PropertyChangingEventArgs documentTypeIDPropertyChangingArgs = new PropertyChangingEventArgs(@"DocumentTypeID");
		private static PropertyChangedEventArgs documentTypeIDPropertyChangedArgs = new PropertyChangedEventArgs(@"DocumentTypeID");
		/// <summary>
		/// Starts at -1, as does tablePartIDValue, which matches DefaultValue "-1" in the
		/// descriptor; the other four fields have no initializer here.
		/// </summary>
		private EditableValue<long> documentTypeIDValue = new EditableValue<long>(-1);
		
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DocumentTypeID")]
		[Browsable(true)]
		[Column(Name = @"DOC_TYPE_OBJ_ID", CanBeNull = false)]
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
		
		private static PropertyChangingEventArgs tablePartIDPropertyChangingArgs = new PropertyChangingEventArgs(@"TablePartID");
		private static PropertyChangedEventArgs tablePartIDPropertyChangedArgs = new PropertyChangedEventArgs(@"TablePartID");
		private EditableValue<long> tablePartIDValue = new EditableValue<long>(-1);
		
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart_TablePartID")]
		[Browsable(true)]
		[Column(Name = @"TBL_TYPE_OBJ_ID", CanBeNull = false)]
		public long TablePartID
		{
			get
			{
				return tablePartIDValue.Value;
			}
			set
			{
				if (tablePartIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(tablePartIDPropertyChangingArgs);
					tablePartIDValue.Value = value;
					OnPropertyChanged(tablePartIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Plain auto-properties with no link to the key fields: assigning DocumentType does not
		/// update DocumentTypeID, assigning the ID does not reload DocumentType, and neither raises
		/// PropertyChanged.
		/// </summary>
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DocumentType")]
		[Association(IsForeignKey = true, ThisKey = "DocumentTypeID", OtherKey = "ID")]
		public Ultima.Metadata.DocumentType DocumentType {get; set;}

		[LocalizedDisplayName(typeof(global::Ultima.Metadata.DocumentTablePart), "Ultima.Metadata.Classes.Resources", "DocumentTablePart_TablePart")]
		[Association(IsForeignKey = true, ThisKey = "TablePartID", OtherKey = "ID")]
		public Ultima.Metadata.TablePartType TablePart {get; set;}

		/// <summary>
		/// The setter is private and is used only by the constructors, so the list instance and its
		/// ListChanged hook stay in place for the object's lifetime; SetDictionaryTable fills it in
		/// place.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags {get; private set;}

		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations {get; private set;}

		/// <summary>
		/// These flags expose each field's own IsChanged; IsPropertyChanged maps the property names
		/// onto them.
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
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged
		{
			get
			{
				return nameValue.IsChanged;
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsCaptionChanged
		{
			get
			{
				return captionValue.IsChanged;
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDevCommentsChanged
		{
			get
			{
				return devCommentsValue.IsChanged;
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDocumentTypeIDChanged
		{
			get
			{
				return documentTypeIDValue.IsChanged;
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTablePartIDChanged
		{
			get
			{
				return tablePartIDValue.IsChanged;
			}
		}

		/// <summary>
		/// A null property name in these arguments is the INotifyPropertyChanged convention for
		/// "all properties may have changed"; RejectChanges and AcceptChanges use it in place of
		/// one event per field.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Nothing happens when nothing has changed, so no events fire then. Otherwise one
			// Changing/Changed pair wraps the whole restore of the six values and both lists, not
			// one pair per field.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				devCommentsValue.RejectChanges();
				documentTypeIDValue.RejectChanges();
				tablePartIDValue.RejectChanges();
				Tags.RejectChanges();
				CaptionTranslations.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges, with the same all-properties event pair, but keeps the
			// current values as the new baseline, so IsChanged reads false afterwards.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				documentTypeIDValue.AcceptChanges();
				tablePartIDValue.AcceptChanges();
				Tags.AcceptChanges();
				CaptionTranslations.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// True as soon as any one of the six values or either list reports a change;
				// evaluation stops at the first true.
				return idValue.IsChanged || nameValue.IsChanged || captionValue.IsChanged || devCommentsValue.IsChanged || documentTypeIDValue.IsChanged || tablePartIDValue.IsChanged || Tags.IsChanged || CaptionTranslations.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Only the six scalar values enter edit mode; the two lists do not, so CancelEdit
			// cannot undo list edits made after this call.
			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			devCommentsValue.BeginEdit();
			documentTypeIDValue.BeginEdit();
			tablePartIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Rolls back the six values without raising PropertyChanging or PropertyChanged, so
			// bound listeners get no signal of the rollback.
			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			devCommentsValue.CancelEdit();
			documentTypeIDValue.CancelEdit();
			tablePartIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			devCommentsValue.EndEdit();
			documentTypeIDValue.EndEdit();
			tablePartIDValue.EndEdit();
		}

		/// <summary>
		/// Backing delegate for the PropertyChanged event; the accessors below update it without a
		/// lock.
		/// </summary>
		private PropertyChangedEventHandler PropertyChangedEvent;

		public event PropertyChangedEventHandler PropertyChanged
		{
			// Lock-free add: combine the handler with the delegate last seen, then CompareExchange
			// stores the result only if the field still holds that delegate. If another thread
			// changed it meanwhile, CompareExchange returns the newer delegate and the loop
			// retries with it, so neither handler is lost.
			add
			{
				PropertyChangedEventHandler handler;
				PropertyChangedEventHandler nextHandler = PropertyChangedEvent;
				do
				{
					handler = nextHandler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)global::System.Delegate.Combine(handler, value);
					nextHandler = global::System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, newHandler, handler);
				}
				while (!object.ReferenceEquals(nextHandler, handler));
			}
			// Same compare-and-retry loop as add, using Delegate.Remove; removing a handler that
			// was never added leaves the delegate as it was.
			remove
			{
				PropertyChangedEventHandler handler;
				PropertyChangedEventHandler nextHandler = PropertyChangedEvent;
				do
				{
					handler = nextHandler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)global::System.Delegate.Remove(handler, value);
					nextHandler = global::System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, newHandler, handler);
				}
				while (!object.ReferenceEquals(nextHandler, handler));
			}
		}

		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// Does nothing when there are no subscribers; handlers run on the caller's thread in
			// the order they were added.
			if (PropertyChangedEvent != null)
			{
				PropertyChangedEvent(this, args);
			}
		}

		/// <summary>
		/// Backing delegate for PropertyChanging, kept with the same lock-free accessors as
		/// PropertyChanged.
		/// </summary>
		private PropertyChangingEventHandler PropertyChangingEvent;

		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler handler;
				PropertyChangingEventHandler nextHandler = PropertyChangingEvent;
				do
				{
					handler = nextHandler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)global::System.Delegate.Combine(handler, value);
					nextHandler = global::System.Threading.Interlocked.CompareExchange(ref PropertyChangingEvent, newHandler, handler);
				}
				while (!object.ReferenceEquals(nextHandler, handler));
			}
			remove
			{
				PropertyChangingEventHandler handler;
				PropertyChangingEventHandler nextHandler = PropertyChangingEvent;
				do
				{
					handler = nextHandler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)global::System.Delegate.Remove(handler, value);
					nextHandler = global::System.Threading.Interlocked.CompareExchange(ref PropertyChangingEvent, newHandler, handler);
				}
				while (!object.ReferenceEquals(nextHandler, handler));
			}
		}

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChangingEvent != null)
			{
				PropertyChangingEvent(this, args);
			}
		}

		/// <summary>
		/// Only stored, exposed and serialized here; no code in this class reads it to decide
		/// anything.
		/// </summary>
		private bool saved;
		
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
		/// Reachable only through IEntity because of the explicit implementation; like saved, it
		/// round-trips through serialization as key "I".
		/// </summary>
		private bool initialized;
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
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

		/// <summary>
		/// Reads and writes by name through GetPropertyValue and SetPropertyValue, which accept
		/// only the six scalar names; "Tags", "DocumentType" or any other name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Covers the six scalar names only; asking about "Tags" throws instead of reporting the
		/// list's state.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
			case idPropertyName: return IsIDChanged;
			case namePropertyName: return IsNameChanged;
			case captionPropertyName: return IsCaptionChanged;
			case devCommentsPropertyName: return IsDevCommentsChanged;
			case documentTypeIDPropertyName: return IsDocumentTypeIDChanged;
			case tablePartIDPropertyName: return IsTablePartIDChanged;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Returns value types boxed, so ID and the two key columns come back as boxed long.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
			case idPropertyName: return idValue.Value;
			case namePropertyName: return nameValue.Value;
			case captionPropertyName: return captionValue.Value;
			case devCommentsPropertyName: return devCommentsValue.Value;
			case documentTypeIDPropertyName: return documentTypeIDValue.Value;
			case tablePartIDPropertyName: return tablePartIDValue.Value;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes straight into the EditableValue, skipping the NotEqualsTo check and raising
		/// neither PropertyChanging nor PropertyChanged.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
			// The unboxing casts need the exact type: a boxed long 5L works, but a boxed int 5
			// throws InvalidCastException, so callers must convert first.
			case idPropertyName: idValue.Value = (long)value; break;
			case namePropertyName: nameValue.Value = (string)value; break;
			case captionPropertyName: captionValue.Value = (string)value; break;
			case devCommentsPropertyName: devCommentsValue.Value = (string)value; break;
			case documentTypeIDPropertyName: documentTypeIDValue.Value = (long)value; break;
			case tablePartIDPropertyName: tablePartIDValue.Value = (long)value; break;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Any argument that is not a DocumentTablePart becomes null through "as" and so compares
		/// unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as DocumentTablePart);
		}
			
		public bool Equals(DocumentTablePart other)
		{
			// The checks run in order and stop at the first difference. For each list, the result
			// is false when exactly one side is null, and otherwise when the counts differ or the
			// items differ in order by SequenceEqual; the count test is a quick exit before the
			// item walk.
			if (other == null) return false;
			else if (!other.idValue.Equals(idValue)) return false;
			else if (!other.nameValue.Equals(nameValue)) return false;
			else if (!other.captionValue.Equals(captionValue)) return false;
			else if (!other.devCommentsValue.Equals(devCommentsValue)) return false;
			else if (!other.documentTypeIDValue.Equals(documentTypeIDValue)) return false;
			else if (!other.tablePartIDValue.Equals(tablePartIDValue)) return false;
			else if (!(other.Tags == null) == (Tags == null)) return false;
			else if ((other.Tags != null) && ((other.Tags.Count != Tags.Count) || !other.Tags.SequenceEqual(Tags))) return false;
			else if (!(other.CaptionTranslations == null) == (CaptionTranslations == null)) return false;
			else if ((other.CaptionTranslations != null) && ((other.CaptionTranslations.Count != CaptionTranslations.Count) || !other.CaptionTranslations.SequenceEqual(CaptionTranslations))) return false;
			return true;
		}
		
		/// <summary>
		/// Hashes only the six scalar values; the lists are left out, which still agrees with
		/// Equals, since equal objects also have equal scalars.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash follows the current values, so changing any of the six properties on an
			// instance already used as a key in a hash set or dictionary makes it unfindable
			// there.
			return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ captionValue.GetHashCode() ^ devCommentsValue.GetHashCode() ^ documentTypeIDValue.GetHashCode() ^ tablePartIDValue.GetHashCode();
		}

		/// <summary>
		/// Forwards to the static property, which builds a new descriptor on every access.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

		/// <summary>
		/// Exported to MEF under the "AllDescriptors" contract. Every get builds a new
		/// DictionaryDescriptor, so two reads give equal content but distinct objects.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Nothing is cached: the resource captions are fetched again on every build.
				DictionaryDescriptor classDescriptor = new DictionaryDescriptor();
		
				// BaseDescriptor
				classDescriptor.ID = 132L;
				classDescriptor.Name = @"DocumentTablePart";
				classDescriptor.Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart");
		
				// ClassDescriptor
				classDescriptor.Type = typeof(Ultima.Metadata.DocumentTablePart);
				classDescriptor.ImplementedInterfaces = new List<string>() { @"IDictionaryRecord"};
				// TableName and MapObjectName are set to different objects; the Table attribute on
				// the class uses the MapObjectName value.
				classDescriptor.TableName = @"KERNEL.DOC_TBLPARTS";
				classDescriptor.MapObjectName = @"KERNEL.VDOC_TBLPARTS";
				classDescriptor.SequenceName = @"KERNEL.OBJECTS_SEQ";
				classDescriptor.Comments = @"Document table parts.";
				classDescriptor.Guid = new Guid(@"58b7625f-b4e1-10a0-5b1f-c2836f57c033");
				// Uses the same format string as ToString, so descriptor-driven display and
				// ToString show a record the same way.
				classDescriptor.DisplayFormat = ValueDisplayFormat;
				classDescriptor.IsCached = false;
				classDescriptor.IsSmall = false;
				classDescriptor.IsKernel = true;
				classDescriptor.TransparentTranslation = false;
				classDescriptor.NotificationEnabled = false;
				// Name is the default search property, and the filter list below takes all six
				// scalars in their property order.
				classDescriptor.DefaultSearchProperty = namePropertyName;
				classDescriptor.ParentProperty = string.Empty;
				classDescriptor.FilterProperties = new List<string>() { idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, documentTypeIDPropertyName, tablePartIDPropertyName };
				classDescriptor.IconName = null;
				classDescriptor.LargeIconName = null;
				classDescriptor.Icon = null;
				classDescriptor.LargeIcon = null;
		
				// DictionaryDescriptor
				classDescriptor.Properties = new List<DictionaryPropertyDescriptor>()
				{
					new DictionaryPropertyDescriptor()
					{
						// The six entries follow the property order. The ID entry's ColumnName
						// reuses the property name "ID", which equals its Column attribute name.
						// The two key columns carry DefaultValue "-1" to match their field
						// initializers. Only Caption is marked translatable, in step with the
						// CaptionTranslations list.
						ID = 0L,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_ID"),
						Type = PropertyTypes.Integer,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = @"Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Name"),
						Type = PropertyTypes.String,
						ColumnName = @"NAME",
						DefaultValue = string.Empty,
						Comments = @"Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = captionPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Caption"),
						Type = PropertyTypes.String,
						ColumnName = @"CAPTION",
						DefaultValue = string.Empty,
						Comments = @"Caption.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = true
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = devCommentsPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DevComments"),
						Type = PropertyTypes.String,
						ColumnName = @"DEV_COMMENT",
						DefaultValue = string.Empty,
						Comments = @"Comments for developers.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = documentTypeIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DocumentTypeID"),
						Type = PropertyTypes.Integer,
						ColumnName = @"DOC_TYPE_OBJ_ID",
						DefaultValue = "-1",
						Comments = @"Document type identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = tablePartIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_TablePartID"),
						Type = PropertyTypes.Integer,
						ColumnName = @"TBL_TYPE_OBJ_ID",
						DefaultValue = "-1",
						Comments = @"Table part identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
				};
				// Each reference ties a key property to another class; the lambda defers building
				// that class's descriptor until someone calls it.
				classDescriptor.References = new List<DictionaryReferenceDescriptor>()
				{
					new DictionaryReferenceDescriptor()
					{
						ID = 0L,
						Name = @"DocumentType",
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DocumentType"),
						Type = @"DocumentType",
						ThisKey = documentTypeIDPropertyName,
						Comments = @"Document type.",
						GetClassDescriptor = () => Ultima.Metadata.DocumentType.StaticClassDescriptor
					},
					new DictionaryReferenceDescriptor()
					{
						ID = 0L,
						Name = @"TablePart",
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_TablePart"),
						Type = @"TablePartType",
						ThisKey = tablePartIDPropertyName,
						Comments = @"Table part.",
						GetClassDescriptor = () => Ultima.Metadata.TablePartType.StaticClassDescriptor
					},
				};
				// Both lists join on RefObjectID, as the Association attributes on Tags and
				// CaptionTranslations state.
				classDescriptor.Lists = new List<DictionaryListDescriptor>()
				{
					new DictionaryListDescriptor()
					{
						Name = @"Tags",
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Tags"),
						Type = @"MetadataTag",
						OtherKey = @"RefObjectID",
						Comments = @"Metadata tags.",
						GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
					},
					new DictionaryListDescriptor()
					{
						Name = @"CaptionTranslations",
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_CaptionTranslations"),
						Type = @"MetadataTranslation",
						OtherKey = @"RefObjectID",
						Comments = @"Caption translations.",
						GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
					},
				};
		
				// ClassDescriptor
				classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>()
				{
					new LookupPropertyDescriptor()
					{
						// Lookup offers three columns, ID, Name and Caption, out of the six.
						ID = 0L,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor()
					{
						ID = 0L,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Lookup__Name"),
						Comments = null
					},
					new LookupPropertyDescriptor()
					{
						ID = 0L,
						Name = captionPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Lookup__Caption"),
						Comments = null
					},
				};

				// The caller owns this new descriptor; later changes to it do not affect other
				// calls.
				return classDescriptor;
			}
		}

		/// <summary>
		/// Exported to MEF under "DescriptorLocator" as a lookup by descriptor ID. Its body repeats
		/// StaticClassDescriptor field by field, so every edit to one must also be made to the
		/// other or the two will disagree.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
			// 132 is the ID that both builders assign to this class.
			case 132: // @"DocumentTablePart"
			{
				// Built fresh per call, exactly as in StaticClassDescriptor.
				DictionaryDescriptor classDescriptor = new DictionaryDescriptor();
		
				// BaseDescriptor
				classDescriptor.ID = 132L;
				classDescriptor.Name = @"DocumentTablePart";
				classDescriptor.Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart");
		
				// ClassDescriptor
				classDescriptor.Type = typeof(Ultima.Metadata.DocumentTablePart);
				classDescriptor.ImplementedInterfaces = new List<string>() { @"IDictionaryRecord"};
				classDescriptor.TableName = @"KERNEL.DOC_TBLPARTS";
				classDescriptor.MapObjectName = @"KERNEL.VDOC_TBLPARTS";
				classDescriptor.SequenceName = @"KERNEL.OBJECTS_SEQ";
				classDescriptor.Comments = @"Document table parts.";
				classDescriptor.Guid = new Guid(@"58b7625f-b4e1-10a0-5b1f-c2836f57c033");
				classDescriptor.DisplayFormat = ValueDisplayFormat;
				classDescriptor.IsCached = false;
				classDescriptor.IsSmall = false;
				classDescriptor.IsKernel = true;
				classDescriptor.TransparentTranslation = false;
				classDescriptor.NotificationEnabled = false;
				classDescriptor.DefaultSearchProperty = namePropertyName;
				classDescriptor.ParentProperty = string.Empty;
				classDescriptor.FilterProperties = new List<string>() { idPropertyName, namePropertyName, captionPropertyName, devCommentsPropertyName, documentTypeIDPropertyName, tablePartIDPropertyName };
				classDescriptor.IconName = null;
				classDescriptor.LargeIconName = null;
				classDescriptor.Icon = null;
				classDescriptor.LargeIcon = null;
		
				// DictionaryDescriptor
				classDescriptor.Properties = new List<DictionaryPropertyDescriptor>()
				{
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_ID"),
						Type = PropertyTypes.Integer,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = @"Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Name"),
						Type = PropertyTypes.String,
						ColumnName = @"NAME",
						DefaultValue = string.Empty,
						Comments = @"Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = captionPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Caption"),
						Type = PropertyTypes.String,
						ColumnName = @"CAPTION",
						DefaultValue = string.Empty,
						Comments = @"Caption.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = true
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = devCommentsPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DevComments"),
						Type = PropertyTypes.String,
						ColumnName = @"DEV_COMMENT",
						DefaultValue = string.Empty,
						Comments = @"Comments for developers.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = documentTypeIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DocumentTypeID"),
						Type = PropertyTypes.Integer,
						ColumnName = @"DOC_TYPE_OBJ_ID",
						DefaultValue = "-1",
						Comments = @"Document type identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor()
					{
						ID = 0L,
						Name = tablePartIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_TablePartID"),
						Type = PropertyTypes.Integer,
						ColumnName = @"TBL_TYPE_OBJ_ID",
						DefaultValue = "-1",
						Comments = @"Table part identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
				};
				classDescriptor.References = new List<DictionaryReferenceDescriptor>()
				{
					new DictionaryReferenceDescriptor()
					{
						ID = 0L,
						Name = @"DocumentType",
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_DocumentType"),
						Type = @"DocumentType",
						ThisKey = documentTypeIDPropertyName,
						Comments = @"Document type.",
						GetClassDescriptor = () => Ultima.Metadata.DocumentType.StaticClassDescriptor
					},
					new DictionaryReferenceDescriptor()
					{
						ID = 0L,
						Name = @"TablePart",
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_TablePart"),
						Type = @"TablePartType",
						ThisKey = tablePartIDPropertyName,
						Comments = @"Table part.",
						GetClassDescriptor = () => TablePartType.StaticClassDescriptor
					},
				};
				classDescriptor.Lists = new List<DictionaryListDescriptor>()
				{
					new DictionaryListDescriptor()
					{
						Name = @"Tags",
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Tags"),
						Type = @"MetadataTag",
						OtherKey = @"RefObjectID",
						Comments = @"Metadata tags.",
						GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
					},
					new DictionaryListDescriptor()
					{
						Name = @"CaptionTranslations",
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_CaptionTranslations"),
						Type = @"MetadataTranslation",
						OtherKey = @"RefObjectID",
						Comments = @"Caption translations.",
						GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
					},
				};
		
				// ClassDescriptor
				classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>()
				{
					new LookupPropertyDescriptor()
					{
						ID = 0L,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor()
					{
						ID = 0L,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Lookup__Name"),
						Comments = null
					},
					new LookupPropertyDescriptor()
					{
						ID = 0L,
						Name = captionPropertyName,
						Caption = ResourceHelper.GetString(typeof(DocumentTablePart).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentTablePart_Lookup__Caption"),
						Comments = null
					},
				};

				return classDescriptor;
			}
			// Any ID other than 132 gives null rather than an exception.
			default: return null;
			}
		}

		/// <summary>
		/// Renders the record through ValueDisplayFormat. If FormatWith fills each braced name,
		/// Name "Lines" and Caption "Order lines" give "Lines, Order lines".
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				// A FormatException is written to Trace and turned into a returned message, so
				// ToString does not throw for a bad format.
				Trace.WriteLine(ex.ToString());
				return "DocumentTablePart.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
			
		/// <summary>
		/// Public and const, so other assemblies compile this value into their own code; a change
		/// reaches them only after they are rebuilt.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}, {Caption}";

		/// <summary>
		/// Appended to TablePart.Name in CreateDescriptor: a table part named "Goods" gives the row
		/// type name "GoodsTablePartRow".
		/// </summary>
		private const string Suffix = "TablePartRow";

		/// <summary>
		/// Created on the first read of LinkTables and reused afterwards.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// The store routes to GetLinkTable and SetLinkTable, and both throw for every name, so
			// this record exposes no link tables.
			get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// No name is accepted here; every lookup throws ArgumentOutOfRangeException.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// Created lazily on the first read of DictionaryLists and wired to the getter and setter
		/// below.
		/// </summary>
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}

		/// <summary>
		/// Fills the existing list rather than replacing it, so the ListChanged hook from the
		/// constructor keeps working. Unlike the copy constructor, CopyFrom is called here without
		/// a clone function.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
			case "Tags":
				Tags.CopyFrom(dictionaryTableRecords);
				// Accepting straight after the copy makes loaded rows the baseline, so the list
				// does not report IsChanged for data that was only loaded.
				Tags.AcceptChanges();
				return;
				
			case "CaptionTranslations":
				CaptionTranslations.CopyFrom(dictionaryTableRecords);
				CaptionTranslations.AcceptChanges();
				return;
				
			default:
				// Only "Tags" and "CaptionTranslations" are known; any other name throws.
				throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// Returns the live list, not a copy: edits through it change this record and raise its
		/// PropertyChanged.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
			case "Tags": return Tags;
			case "CaptionTranslations": return CaptionTranslations;
			default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		public Ultima.ClassDescriptors.DocumentTablePartDescriptor CreateDescriptor()
		{
			// Needs the loaded TablePart object, not just TablePartID, because its Name and
			// CreateDescriptor are used below.
			if (TablePart == null)
			{
				throw new ArgumentNullException("TablePart");
			}
			var descriptor = new Ultima.ClassDescriptors.DocumentTablePartDescriptor();
			descriptor.ID = ID;
			// Name and Caption are each passed through TrimTrailing with the "ID" constant before
			// use.
			descriptor.Name = Name.TrimTrailing(idPropertyName, true);
			descriptor.Caption = Caption.TrimTrailing(idPropertyName, true);
			// Falls back to Caption only when DevComments is null; an empty DevComments string is
			// kept as it is.
			descriptor.Comments = DevComments ?? Caption;
			// The fixed "DocumentID" is the key that rows of the table part join on.
			descriptor.OtherKey = "DocumentID";
			descriptor.Type = TablePart.Name + Suffix;
			// The method group binds to the TablePart instance held now, so assigning a different
			// TablePart later does not change what this descriptor builds.
			descriptor.GetClassDescriptor = TablePart.CreateDescriptor;
			return descriptor;
		}
	}
}
