/*
 * Defines one row of a link-table lookup property, mapped to a database view, with change
 * tracking, edit transactions, change notifications and serialization. The four scalar columns are
 * each held in an EditableValue, which keeps the current value and the value to return to. The
 * property setters, RejectChanges, AcceptChanges and the edit methods all work on those four
 * values. The Tags and CaptionTranslations child lists report any change as a property change of
 * the row. Two static members build the same class descriptor: one is exported as
 * "AllDescriptors", the other is a "DescriptorLocator" that answers only for id 214.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Linq;
using Ultima.ClassDescriptors;
using Ultima.DataAccess.Kernel;
using Ultima.EditableObjects;
using Ultima.Linq;
using Ultima.Localization;
using Ultima.Metadata;
using Ultima.Notification;
using Ultima.Resources;
using Ultima.Utilities;
using Ultima.Utilities.Extensions;
using System.ComponentModel.Composition;
namespace Ultima.Metadata
{
	/// <summary>
	/// Link table lookup properties.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.VLINK_LOOKUP_PROPERTIES")]
	[LocalizedDisplayName(typeof(LinkLookupProperty), "Ultima.Metadata.Classes.Resources", "LinkLookupProperty")]
	public class LinkLookupProperty : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<LinkLookupProperty>
	{

		/// <summary>
		/// Identity.
		/// </summary>
		[LocalizedDisplayName(typeof(LinkLookupProperty), "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_ID")]
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		public global::System.Int64 ID
		{
			// Reads the current value held in idValue, so edits made inside BeginEdit show up here
			// straight away.
			get { return idValue.Value; }
			set
			{
				// Setting a value equal to the current one raises no events and leaves the change
				// flag as it is.
				if (idValue.NotEqualsTo(value))
				{
					// PropertyChanging is raised before the store and PropertyChanged after it, so
					// listeners can see the old value first and then the new one.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Name.
		/// </summary>

		[Browsable(true)]
		[LocalizedDisplayName(typeof(LinkLookupProperty), "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Name")]
		[Column(Name = "NAME", CanBeNull = false)]
		public global::System.String Name
		{
			// Name, Caption and LinkTableID follow the same pattern as ID: compare, raise
			// Changing, store, raise Changed.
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

		/// <summary>
		/// Caption.
		/// </summary>
		[Browsable(true)]
		[LocalizedDisplayName(typeof(LinkLookupProperty), "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Caption")]
		[Column(Name = "CAPTION", CanBeNull = false)]
		public global::System.String Caption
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

		/// <summary>
		/// Link table.
		/// </summary>
		[LocalizedDisplayName(typeof(LinkLookupProperty), "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_LinkTableID")]
		[Column(Name = "LINK_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public global::System.Int64 LinkTableID
		{
			// LinkTableID is the foreign key behind the LinkTable association, and a new row
			// starts with it at -1.
			get { return linkTableIDValue.Value; }
			set
			{
				if (linkTableIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(linkTableIDPropertyChangingArgs);
					linkTableIDValue.Value = value;
					OnPropertyChanged(linkTableIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Link table.
		/// </summary>
		private LinkTable linkTable;

		/// <summary>
		/// Association on LinkTableID to the ID of LinkTable; the object itself sits in a plain
		/// field.
		/// </summary>
		[LocalizedDisplayName(typeof(LinkLookupProperty), "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_LinkTable")]
		[Association(IsForeignKey = true,
					 ThisKey = "LinkTableID",
					 OtherKey = "ID")]
		public LinkTable LinkTable
		{
			// No change events are raised and IsChanged does not track this reference, so
			// assigning it leaves the row unmodified.
			get { return linkTable; }
			set { linkTable = value; }
		}

		/// <summary>
		/// Metadata tags.
		/// </summary>
		[Association(IsForeignKey = true,
					 ThisKey = "ID",
			 OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTag> Tags { get; private set; }

		/// <summary>
		/// Caption translations.
		/// </summary>
		[Association(IsForeignKey = true,
					 ThisKey = "ID",
					 OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> CaptionTranslations { get; private set; }

		/// <summary>
		/// Implements <see cref="NotifyPropertyChanged" />  contract.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged { get { return idValue.IsChanged; } }

		/// <summary>
		/// Implements <see cref="NotifyPropertyChanged" />  contract.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged { get { return nameValue.IsChanged; } }

		/// <summary>
		/// Implements <see cref="NotifyPropertyChanged" />  contract.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsCaptionChanged { get { return captionValue.IsChanged; } }

		/// <summary>
		/// Implements <see cref="NotifyPropertyChanged" />  contract.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsLinkTableIDChanged { get { return linkTableIDValue.IsChanged; } }

		/// <summary>
		/// Create instance of the row.
		/// </summary>
		public LinkLookupProperty()
		{
			// Only linkTableIDValue is created here, with -1, the same value the descriptor gives
			// as this column's default.
			linkTableIDValue = new EditableValue<Int64>(-1L);

			// Each child list is created once per row, and its ListChanged is turned into a
			// PropertyChanged carrying the list's name.
			this.Tags = new DictionaryTable<MetadataTag>();
			// Any add, remove or edit inside the list reaches row listeners as a "Tags" change.
			this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
		}

		/// <summary>
		/// Creates copy of the object.
		/// </summary>
		/// <param name="other">Source object.</param>
		public LinkLookupProperty(LinkLookupProperty other)
			: this()
		{
			// With a null source the copy is left exactly as the default constructor built it.
			if (other != null)
			{

				// Each EditableValue is built from the source's EditableValue rather than from its
				// current value alone.
				idValue = new EditableValue<global::System.Int64>(other.idValue);
				nameValue = new EditableValue<global::System.String>(other.nameValue);
				captionValue = new EditableValue<global::System.String>(other.captionValue);
				linkTableIDValue = new EditableValue<global::System.Int64>(other.linkTableIDValue);

				// The lists built by this() are replaced with fresh ones that hold copied items,
				// and each fresh list gets its own ListChanged handler.
				this.Tags = new DictionaryTable<MetadataTag>();
				// Every tag is copied through the MetadataTag copy constructor, so changing a copy
				// does not touch the source's items.
				this.Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
				this.Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
				this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				this.CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
				this.CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			}
		}

		/// <summary>
		/// For Deserialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected LinkLookupProperty(SerializationInfo info, StreamingContext context)
		{
			// Keys "S" and "I" must match the ones written in GetObjectData.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// The additional context 0 to 3 is the same index GetObjectData passes for each value,
			// so each field reads back what it wrote; the order and the indices must stay in step
			// on both sides.
			idValue = new EditableValue<global::System.Int64>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<global::System.String>(info, new StreamingContext(context.State, 1));
			captionValue = new EditableValue<global::System.String>(info, new StreamingContext(context.State, 2));
			linkTableIDValue = new EditableValue<global::System.Int64>(info, new StreamingContext(context.State, 3));
			// This constructor does not call this(), so the lists come only from the stream, and
			// their ListChanged handlers have to be attached again here.
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			Tags.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
			CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
			CaptionTranslations.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
			// LinkTable is restored from the stream here, but the copy constructor does not copy
			// it.
			this.LinkTable = (global::Ultima.Metadata.LinkTable)info.GetValue("LinkTable", typeof(global::Ultima.Metadata.LinkTable));
		}

		/// <summary>
		/// For serialization
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the saved and initialized flags, then each EditableValue under its own
			// context index from 0 to 3.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			linkTableIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			// The child lists and the LinkTable reference are stored as whole objects under their
			// own names.
			info.AddValue("Tags", this.Tags);
			info.AddValue("CaptionTranslations", this.CaptionTranslations);
			info.AddValue("LinkTable", this.LinkTable);
		}

		/// <summary>
		/// Clones Object using serialization.
		/// </summary>
		/// <returns>Clone of the object.</returns>
		object ICloneable.Clone()
		{
			// Clone goes through the copy constructor, so it copies the four values and both lists
			// but not LinkTable.
			return new LinkLookupProperty(this);
		}

		/// <summary>
		/// Restore original values after <see cref="IsChanged" /> - <c>true</c>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Nothing happens, and no events fire, unless at least one value or list reports a
			// change.
			if (this.IsChanged)
			{
				// A single event pair with a null property name stands for all properties, and is
				// raised instead of one pair per field.
				this.OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				linkTableIDValue.RejectChanges();
				// The child lists are rolled back too, so after this call IsChanged is false for
				// the whole row.
				this.Tags.RejectChanges();
				this.CaptionTranslations.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}


		/// <summary>
		/// Resets original values to current
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// AcceptChanges mirrors RejectChanges, but it makes the current values the new
			// originals instead of restoring the old ones.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				linkTableIDValue.AcceptChanges();
				// Accepting the lists clears their change state, so the row as a whole stops
				// reporting IsChanged.
				this.Tags.AcceptChanges();
				this.CaptionTranslations.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Indicates that one or more row properties changed since last acceptance/rejecting of changes operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | reads all six flags; the result is true if any one value
				// or list has changed.
				return idValue.IsChanged | nameValue.IsChanged | captionValue.IsChanged | linkTableIDValue.IsChanged | Tags.IsChanged | CaptionTranslations.IsChanged;
			}
		}

		/// <summary>
		/// Starts transaction on the row. Property values need not initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit transaction covers only the four scalar values; Tags and
			// CaptionTranslations are not part of BeginEdit, CancelEdit or EndEdit.
			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			linkTableIDValue.BeginEdit();
		}

		/// <summary>
		/// Cancels transaction on the row - modified values are discarded.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			linkTableIDValue.CancelEdit();
		}

		/// <summary>
		/// Ends transaction on the row - all modified values are backed up.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			linkTableIDValue.EndEdit();
		}


		#region IBuisinessObject impl

		/// <summary>
		/// Implements IBuisinessObject contract.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The event-argument objects are static and shared by every instance, so each raise needs
		/// no new allocation.
		/// </summary>
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");

		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");

		private static PropertyChangedEventArgs linkTableIDPropertyChangedArgs = new PropertyChangedEventArgs("LinkTableID");

		/// <summary>
		/// Raises <see cref="PropertyChanged" />  event.
		/// </summary>
		/// <param name="args">Event parameters.</param>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The handler is copied to a local first, so a handler removed between the null check
			// and the call cannot cause a null call.
			var temp = PropertyChanged;
			if (temp != null)
			{
				temp(this, args);
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");

		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");

		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");

		private static PropertyChangingEventArgs linkTableIDPropertyChangingArgs = new PropertyChangingEventArgs("LinkTableID");

		/// <summary>
		/// A null property name tells binding clients that every property may have changed;
		/// RejectChanges and AcceptChanges use these.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);

		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			var temp = PropertyChanging;
			if (temp != null)
			{
				temp(this, args);
			}
		}

		#endregion

		#region IEntity impl

		/// <summary>
		/// Indicates whether record been read from database or has been deserealized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			// Saved is a plain flag. It is serialized under "S" and copied into nothing else.
			get { return saved; }
			set { saved = value; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized { get { return initialized; } set { initialized = value; } }

		/// <summary>
		/// The indexer goes through the switch-based helpers below; an unknown name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				return this.GetPropertyValue(propertyName);
			}
			set
			{
				this.SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// These constants hold the property names that IsPropertyChanged and GetPropertyValue
		/// switch on.
		/// </summary>
		private const string idPropertyName = "ID";

		private const string namePropertyName = "Name";

		private const string captionPropertyName = "Caption";

		private const string linkTableIDPropertyName = "LinkTableID";

		/// <summary>
		/// Answers only for the four scalar properties; asking about "Tags" or "LinkTable" throws.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{

				case idPropertyName: return IsIDChanged;

				case namePropertyName: return IsNameChanged;

				case captionPropertyName: return IsCaptionChanged;

				case linkTableIDPropertyName: return IsLinkTableIDChanged;

			}
			// The exception is reached only when no case matched and returned.
			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// Returns the current value boxed, so ID and LinkTableID come back as boxed Int64.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{

				case idPropertyName: return this.idValue.Value;

				case namePropertyName: return this.nameValue.Value;

				case captionPropertyName: return this.captionValue.Value;

				case linkTableIDPropertyName: return this.linkTableIDValue.Value;

			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// Writes straight to the EditableValue, skipping the equality check and the Changing and
		/// Changed events that the public setters raise.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{

				// The unboxing cast needs a boxed Int64 exactly: a boxed int 5 throws
				// InvalidCastException, and null throws NullReferenceException.
				case "ID": idValue.Value = (Int64)value; return;

				case "Name": nameValue.Value = (String)value; return;

				case "Caption": captionValue.Value = (String)value; return;

				case "LinkTableID": linkTableIDValue.Value = (Int64)value; return;

			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		#endregion


		/// <summary>
		/// Any object that is not a LinkLookupProperty becomes null through "as" and so compares
		/// unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as LinkLookupProperty);
		}

		/// <summary>
		/// Compares the four EditableValues and then both child lists in order. LinkTable, Saved
		/// and Initialized play no part.
		/// </summary>
		public bool Equals(LinkLookupProperty other)
		{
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
			if (!other.captionValue.Equals(captionValue))
			{
				return false;
			}
			if (!other.linkTableIDValue.Equals(linkTableIDValue))
			{
				return false;
			}
			// Two rows are unequal when only one of them has a null list; when both are null that
			// list counts as equal.
			if ((other.Tags == null) != (this.Tags == null))
			{
				return false;
			}
			if (other.Tags != null)
			{
				// The count check is a quick exit before the item-by-item comparison.
				if (other.Tags.Count != this.Tags.Count)
				{
					return false;
				}
				// SequenceEqual depends on order: the same tags in a different order make the rows
				// unequal.
				if (!other.Tags.SequenceEqual(this.Tags))
				{
					return false;
				}
			}
			if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null))
			{
				return false;
			}
			if (other.CaptionTranslations != null)
			{
				if (other.CaptionTranslations.Count != this.CaptionTranslations.Count)
				{
					return false;
				}
				if (!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// These backing fields hold the current and original values used by every accessor, by
		/// change tracking and by serialization.
		/// </summary>
		private EditableValue<global::System.Int64> idValue;
		private EditableValue<global::System.String> nameValue;
		private EditableValue<global::System.String> captionValue;
		private EditableValue<global::System.Int64> linkTableIDValue;

		public override int GetHashCode()
		{
			// Only the four scalar values are combined with a fixed constant, so rows that differ
			// only in their lists get the same hash, which still agrees with Equals.
			return 19088743 ^ idValue.GetHashCode() ^ nameValue.GetHashCode() ^ captionValue.GetHashCode() ^ linkTableIDValue.GetHashCode();
		}

		/// <summary>
		/// Implements <see cref="IEntity" /> contract.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			// Each read returns a newly built descriptor, not a cached one.
			get { return StaticClassDescriptor; }
		}

		/// <summary>
		/// Object <see cref="IClassDescriptor" /> statically accessible by <see cref="Type" />.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Builds the full descriptor on each call. It is exported under "AllDescriptors"
				// so that composition can gather it with the descriptors of other classes.
				DictionaryDescriptor dictionaryDescriptor = new DictionaryDescriptor();
				dictionaryDescriptor.ID = 214;
				dictionaryDescriptor.Name = "LinkLookupProperty";
				dictionaryDescriptor.Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty");
				dictionaryDescriptor.Type = typeof(LinkLookupProperty);
				// The interface list names only IDictionaryRecord, although the class implements
				// several more interfaces.
				dictionaryDescriptor.ImplementedInterfaces = new List<String>(new string[] {
"IDictionaryRecord"
} );
				dictionaryDescriptor.TableName = "KERNEL.LINK_LOOKUP_PROPERTIES";
				dictionaryDescriptor.MapObjectName = "KERNEL.VLINK_LOOKUP_PROPERTIES";
				dictionaryDescriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
				dictionaryDescriptor.Comments = "Link table lookup properties.";

				dictionaryDescriptor.Guid = new Guid("cb1c277c-2c1c-2b74-fb1c-8a6031996caa");
				dictionaryDescriptor.DisplayFormat = LinkLookupProperty.ValueDisplayFormat;
				dictionaryDescriptor.IsCached = false;
				dictionaryDescriptor.IsSmall = false;
				dictionaryDescriptor.IsKernel = true;
				dictionaryDescriptor.TransparentTranslation = false;
				dictionaryDescriptor.NotificationEnabled = false;
				// Name is the default search property, and all four scalar columns can be used as
				// filters.
				dictionaryDescriptor.DefaultSearchProperty = "Name";
				dictionaryDescriptor.ParentProperty = string.Empty;
				dictionaryDescriptor.FilterProperties = new List<String>(new String[] {
"ID",
"Name",
"Caption",
"LinkTableID",
} );
				dictionaryDescriptor.IconName = null;
				dictionaryDescriptor.LargeIconName = null;
				dictionaryDescriptor.Icon = null;
				dictionaryDescriptor.LargeIcon = null;

				// Each entry describes one scalar column: its column name, its type, whether it is
				// required and translatable. Only Caption is translatable, and LinkTableID
				// defaults to "-1".
				dictionaryDescriptor.Properties = new List<DictionaryPropertyDescriptor>
				{
					new DictionaryPropertyDescriptor
					{
						ID = 0, Name = @"ID", 
						Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_ID"), Type = PropertyTypes.Integer, ColumnName = @"ID", DefaultValue = string.Empty, Comments = @"Identity.", StringSize = 0, IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0, Name = @"Name", 
						Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Name"), Type = PropertyTypes.String, ColumnName = @"NAME", DefaultValue = string.Empty, Comments = @"Name.", StringSize = 0, IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0, Name = @"Caption", 
						Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Caption"), Type = PropertyTypes.String, ColumnName = @"CAPTION", DefaultValue = string.Empty, Comments = @"Caption.", StringSize = 0, IsRequired = true,
						IsTranslatable = true
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0, Name = @"LinkTableID", 
						Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_LinkTableID"), Type = PropertyTypes.Integer, ColumnName = @"LINK_OBJ_ID", DefaultValue = "-1", Comments = @"Link table.", StringSize = 0, IsRequired = true,
						IsTranslatable = false
					},
				};
				// The single reference ties LinkTableID to LinkTable, and the LinkTable descriptor
				// is fetched lazily through a delegate.
				dictionaryDescriptor.References = new List<DictionaryReferenceDescriptor>
				{
					new DictionaryReferenceDescriptor{ID = 0, Name = @"LinkTable", Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_LinkTable"), Type="LinkTable", ThisKey=@"LinkTableID", Comments = @"Link table.", GetClassDescriptor = () => LinkTable.StaticClassDescriptor },
				};
				// Both child lists join on RefObjectID, which matches OtherKey in the Tags and
				// CaptionTranslations association attributes.
				dictionaryDescriptor.Lists = new List<DictionaryListDescriptor>
				{
					new DictionaryListDescriptor{
						Name = "Tags", 
						Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Tags"),
						Type = "MetadataTag", OtherKey = "RefObjectID", Comments = @"Metadata tags.",
						GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
					},
					new DictionaryListDescriptor{
						Name = "CaptionTranslations", 
						Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_CaptionTranslations"),
						Type = "MetadataTranslation", OtherKey = "RefObjectID", Comments = @"Caption translations.",
						GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
					},
				};
				// Lookup columns are ID, Name and Caption; LinkTableID is left out.
				dictionaryDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
				{
					new LookupPropertyDescriptor { ID = 0, Name = @"ID", Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Lookup__ID"), Comments = null },
					new LookupPropertyDescriptor { ID = 0, Name = @"Name", Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Lookup__Name"), Comments = null },
					new LookupPropertyDescriptor { ID = 0, Name = @"Caption", Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Lookup__Caption"), Comments = null },
};

				return dictionaryDescriptor;
			}
		}

		/// <summary>
		/// Exported as "DescriptorLocator". It builds the same descriptor as StaticClassDescriptor,
		/// and the two copies must be edited together.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(Int64 id)
		{
			// Only id 214 is recognised, the same id StaticClassDescriptor sets.
			switch (id)
			{
				case 214:
				{
					DictionaryDescriptor dictionaryDescriptor = new DictionaryDescriptor();
					dictionaryDescriptor.ID = 214;
					dictionaryDescriptor.Name = "LinkLookupProperty";
					dictionaryDescriptor.Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty");
					dictionaryDescriptor.Type = typeof(LinkLookupProperty);
					dictionaryDescriptor.ImplementedInterfaces = new List<String>(new string[] {
"IDictionaryRecord"
} );
					dictionaryDescriptor.TableName = "KERNEL.LINK_LOOKUP_PROPERTIES";
					dictionaryDescriptor.MapObjectName = "KERNEL.VLINK_LOOKUP_PROPERTIES";
					dictionaryDescriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
					dictionaryDescriptor.Comments = "Link table lookup properties.";

					dictionaryDescriptor.Guid = new Guid("cb1c277c-2c1c-2b74-fb1c-8a6031996caa");
					dictionaryDescriptor.DisplayFormat = LinkLookupProperty.ValueDisplayFormat;
					dictionaryDescriptor.IsCached = false;
					dictionaryDescriptor.IsSmall = false;
					dictionaryDescriptor.IsKernel = true;
					dictionaryDescriptor.TransparentTranslation = false;
					dictionaryDescriptor.NotificationEnabled = false;
					dictionaryDescriptor.DefaultSearchProperty = "Name";
					dictionaryDescriptor.ParentProperty = string.Empty;
					dictionaryDescriptor.FilterProperties = new List<String>(new String[] {
"ID",
"Name",
"Caption",
"LinkTableID",
} );
					dictionaryDescriptor.IconName = null;
					dictionaryDescriptor.LargeIconName = null;
					dictionaryDescriptor.Icon = null;
					dictionaryDescriptor.LargeIcon = null;

					dictionaryDescriptor.Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							ID = 0, Name = @"ID", 
							Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_ID"), Type = PropertyTypes.Integer, ColumnName = @"ID", DefaultValue = string.Empty, Comments = @"Identity.", StringSize = 0, IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0, Name = @"Name", 
							Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Name"), Type = PropertyTypes.String, ColumnName = @"NAME", DefaultValue = string.Empty, Comments = @"Name.", StringSize = 0, IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0, Name = @"Caption", 
							Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Caption"), Type = PropertyTypes.String, ColumnName = @"CAPTION", DefaultValue = string.Empty, Comments = @"Caption.", StringSize = 0, IsRequired = true,
							IsTranslatable = true
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0, Name = @"LinkTableID", 
							Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_LinkTableID"), Type = PropertyTypes.Integer, ColumnName = @"LINK_OBJ_ID", DefaultValue = "-1", Comments = @"Link table.", StringSize = 0, IsRequired = true,
							IsTranslatable = false
						},
					};
					dictionaryDescriptor.References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor{ID = 0, Name = @"LinkTable", Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_LinkTable"), Type="LinkTable", ThisKey=@"LinkTableID", Comments = @"Link table.", GetClassDescriptor = () => LinkTable.StaticClassDescriptor },
					};
					dictionaryDescriptor.Lists = new List<DictionaryListDescriptor>
					{
						new DictionaryListDescriptor{
							Name = "Tags", 
							Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Tags"),
							Type = "MetadataTag", OtherKey = "RefObjectID", Comments = @"Metadata tags.",
							GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
						},
						new DictionaryListDescriptor{
							Name = "CaptionTranslations", 
							Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_CaptionTranslations"),
							Type = "MetadataTranslation", OtherKey = "RefObjectID", Comments = @"Caption translations.",
							GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
						},
					};
					dictionaryDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor { ID = 0, Name = @"ID", Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Lookup__ID"), Comments = null },
						new LookupPropertyDescriptor { ID = 0, Name = @"Name", Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Lookup__Name"), Comments = null },
						new LookupPropertyDescriptor { ID = 0, Name = @"Caption", Caption = ResourceHelper.GetString(typeof(LinkLookupProperty).Assembly, "Ultima.Metadata.Classes.Resources", "LinkLookupProperty_Lookup__Caption"), Comments = null },
		};

					return dictionaryDescriptor;
				}
			}
			// Any other id gives null instead of an exception, so a caller can try several
			// locators in turn.
			return null;
		}

        public override string ToString()
        {
            try
            {
                // The format names Name and Caption in braces, and FormatWith fills them in from
                // this row.
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException e)
            {
                // Only FormatException is caught; it is written to the trace and the message is
                // returned in place of the display text.
                System.Diagnostics.Trace.WriteLine(e.ToString());
                return "LinkLookupProperty.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }

        /// <summary>
        /// The same constant serves as the descriptor's DisplayFormat, so it must refer only to
        /// properties that exist.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}: {Caption}";
		#region IDictionaryRecord impl

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// The store is created on first access and then reused, and it routes reads and writes
			// to the two methods below.
			get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// Every name is refused, so this record exposes no link tables through the store.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			// Reading any link table name throws in the same way.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private KeyValueStore<string, ILinkTable> linkTableStore;

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			// The list store is also created lazily, and it maps "Tags" and "CaptionTranslations"
			// to the row's own list objects.
			get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
					// After copying, the list is accepted, so loaded records count as unchanged
					// and do not make IsChanged true.
					case "Tags": this.Tags.CopyFrom(dictionaryTableRecords); this.Tags.AcceptChanges(); return;
					case "CaptionTranslations": this.CaptionTranslations.CopyFrom(dictionaryTableRecords); this.CaptionTranslations.AcceptChanges(); return;
			}
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
					// Returns the live list object rather than a copy, so changes made through the
					// store raise this row's PropertyChanged.
					case "Tags": return this.Tags;
					case "CaptionTranslations": return this.CaptionTranslations;
			}
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		#endregion

		public LookupPropertyDescriptor CreateDescriptor()
		{
			// Comments is filled with the caption as well, and ID, Name and Caption are taken from
			// the current values.
			return new LookupPropertyDescriptor { ID = ID, Name = Name, Caption = Caption, Comments = Caption };
		}

		/// <summary>
		/// Buffer for serialization.
		/// </summary>
		private bool saved;
		/// <summary>
		/// The initialized flag is reached only through the explicit IEntity.Initialized
		/// implementation and is serialized under "I".
		/// </summary>
		private bool initialized;
	}
}
