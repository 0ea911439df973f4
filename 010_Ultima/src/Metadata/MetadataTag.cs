/*
 * Holds one row of a metadata tag mapping as a LINQ to SQL entity with three columns: ID,
 * RefObjectID and TagValue. Each column's value lives in an EditableValue holder that the
 * change-tracking, edit-scope, equality and serialization members all forward to, always in the
 * same field order. The typed setters raise PropertyChanging before a real change and
 * PropertyChanged after it. The string indexer writes the same holders by name. The Saved and
 * Initialized flags travel alongside the values through ISerializable, and two static builders
 * produce the dictionary descriptor for this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Runtime.Serialization;
using System.Text;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using System.ComponentModel.Composition;
using Ultima;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata {
	/// <summary>
	/// Matadata tags.
	/// </summary>
	[Serializable]
	[Table(Name="KERNEL.VMETADATA_TAGS_TO_OBJECTS")]
	[LocalizedDisplayName(typeof(MetadataTag), "Ultima.Metadata.Classes.Resources", "MetadataTag")]
	public class MetadataTag: System.Runtime.Serialization.ISerializable, System.ICloneable, System.ComponentModel.IRevertibleChangeTracking, System.IEquatable<MetadataTag>, INotifyPropertyChanging, INotifyPropertyChanged, IDictionaryRecord, IBusinessObject, IEntity, System.ComponentModel.IEditableObject {

		/// <summary>
		/// These three names are the one key set shared by the cached event args, the indexer and
		/// IsPropertyChanged switches, and the descriptor builders. They are const so they can
		/// serve as switch case labels.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string refObjectIDPropertyName = "RefObjectID";
		private const string tagValuePropertyName = "TagValue";

		/// <summary>
		/// The format string for display of MetadataTag.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {RefObjectID}, {TagValue}";

		// Property values.
		private EditableValue<long> idValue;
		private EditableValue<long> refObjectIDValue;
		private EditableValue<string> tagValueValue;

		/// <summary>
		/// Event args are created once per type and reused on every change, so raising a
		/// notification allocates nothing.
		/// </summary>
		private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static readonly PropertyChangingEventArgs refObjectIDPropertyChangingArgs = new PropertyChangingEventArgs(refObjectIDPropertyName);
		private static readonly PropertyChangedEventArgs refObjectIDPropertyChangedArgs = new PropertyChangedEventArgs(refObjectIDPropertyName);
		private static readonly PropertyChangingEventArgs tagValuePropertyChangingArgs = new PropertyChangingEventArgs(tagValuePropertyName);
		private static readonly PropertyChangedEventArgs tagValuePropertyChangedArgs = new PropertyChangedEventArgs(tagValuePropertyName);
		/// <summary>
		/// A null property name tells listeners that any property may have changed. RejectChanges
		/// and AcceptChanges raise these once instead of three per-field events.
		/// </summary>
		private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// ID is the primary key column. Its descriptor entry below also uses ID as the column
		/// name, while the other two properties use REF_OBJ_ID and TAG_VALUE in both places.
		/// </summary>
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true), LocalizedDisplayName(typeof(MetadataTag), "Ultima.Metadata.Classes.Resources", "MetadataTag_ID")]
		[Browsable(true)]
		public
		long ID {
			get {
				return idValue.Value;
			}
			set {
				// NotEqualsTo gates the whole block, so assigning the current value raises no
				// events and leaves the holder untouched. Changing fires before the write and
				// Changed after it, so a PropertyChanging handler still reads the old value
				// through the getter.
				if (idValue.NotEqualsTo(value)) {
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		[Column(Name="REF_OBJ_ID", CanBeNull=false), LocalizedDisplayName(typeof(MetadataTag), "Ultima.Metadata.Classes.Resources", "MetadataTag_RefObjectID")]
		[Browsable(true)]
		public
		long RefObjectID {
			get {
				return refObjectIDValue.Value;
			}
			set {
				// Same gate-then-notify order as the ID setter.
				if (refObjectIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(refObjectIDPropertyChangingArgs);
					refObjectIDValue.Value = value;
					OnPropertyChanged(refObjectIDPropertyChangedArgs);
				}
			}
		}

		[Column(Name="TAG_VALUE", CanBeNull=false), LocalizedDisplayName(typeof(MetadataTag), "Ultima.Metadata.Classes.Resources", "MetadataTag_TagValue")]
		[Browsable(true)]
		public
		string TagValue {
			get {
				return tagValueValue.Value;
			}
			set {
				// Same gate-then-notify order as the ID setter.
				if (tagValueValue.NotEqualsTo(value)) {
					OnPropertyChanging(tagValuePropertyChangingArgs);
					tagValueValue.Value = value;
					OnPropertyChanged(tagValuePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		///  Specifies whether the ID property was modified since it was read from data storage.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged {
			get {
				// Reports only this field's holder; IsChanged combines all three.
				return idValue.IsChanged;
			}
		}

		/// <summary>
		///  Specifies whether the RefObjectID property was modified since it was read from data storage.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRefObjectIDChanged {
			get {
				return refObjectIDValue.IsChanged;
			}
		}

		/// <summary>
		///  Specifies whether the TagValue property was modified since it was read from data storage.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTagValueChanged {
			get {
				return tagValueValue.IsChanged;
			}
		}

		/// <summary>
		///  Creates new MetadataTag instance.
		/// </summary>
		public MetadataTag() {
			// Fresh holders are made here. The copy and serialization constructors chain to this
			// one and then replace them, so every instance ends up with three non-null holders.
			idValue = new EditableValue<long>();
			refObjectIDValue = new EditableValue<long>();
			tagValueValue = new EditableValue<string>();
		}

		/// <summary>
		///  Creates new MetadataTag instance as a copy of other instance.
		/// </summary>
		public MetadataTag(MetadataTag other): this() {
			// For a null argument the result is just the empty tag built by this(). Otherwise each
			// holder is rebuilt from the other instance's holder, so later edits go to a separate
			// holder object. Event subscribers, saved, initialized and the lazy table stores are
			// not carried over.
			if (other != null) {
				idValue = new EditableValue<long>(other.idValue);
				refObjectIDValue = new EditableValue<long>(other.refObjectIDValue);
				tagValueValue = new EditableValue<string>(other.tagValueValue);
			}
		}

		#region Serialization

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected MetadataTag(SerializationInfo info, StreamingContext context):
			this()
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// The extra StreamingContext value, 0, 1 or 2, is handed to each holder. GetObjectData
			// passes the same index for the same field, and both sides need to keep that pairing
			// for a round trip to put each value back into its own field.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			refObjectIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			tagValueValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
		}

		/// <summary>
		/// Implements ISerializable.GetObjectData().
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			// Indices and order mirror the serialization constructor.
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			refObjectIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			tagValueValue.GetObjectData(info, new StreamingContext(context.State, 2));
		}

		#endregion

		#region ICloneable implementation

		object ICloneable.Clone() {
			// Clone goes through the copy constructor, so a clone starts with no event subscribers
			// and with Saved false.
			return new MetadataTag(this);
		}

		#endregion

		#region IRevertibleChangeTracking implementation

		/// <summary>
		/// Rolls back current changes made to the object since the last time AcceptChanges was called or the object was initialized or deserialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges() {
			// With the IsChanged guard, a tag with no edits raises no events. Otherwise one
			// all-properties Changing event is raised before the three holders roll back, and one
			// Changed event after.
			if (IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				refObjectIDValue.RejectChanges();
				tagValueValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Applies current changes made to the object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges() {
			// Mirrors RejectChanges but calls AcceptChanges on each holder, under the same guard
			// and with the same all-properties events. Saved is not touched here.
			if (IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				refObjectIDValue.AcceptChanges();
				tagValueValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Specifies whether the object has any changes.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged {
			get {
				// True when any one holder reports a change. For example, editing only TagValue
				// makes this true while IsIDChanged stays false.
				return (idValue.IsChanged || refObjectIDValue.IsChanged || tagValueValue.IsChanged);
			}
		}

		#endregion

		#region IEditableObject implementation

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit() {
			// Edit scopes are forwarded to each holder in field order. BeginEdit, CancelEdit and
			// EndEdit raise no property events, so listeners are not told about values that
			// CancelEdit restores.
			idValue.BeginEdit();
			refObjectIDValue.BeginEdit();
			tagValueValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit() {
			idValue.CancelEdit();
			refObjectIDValue.CancelEdit();
			tagValueValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit() {
			idValue.EndEdit();
			refObjectIDValue.EndEdit();
			tagValueValue.EndEdit();
		}

		#endregion

		// The event handlers to be invoked when PropertyChanged/PropertyChanging events need to be raised.
		private PropertyChangedEventHandler PropertyChanged_Handlers;
		private PropertyChangingEventHandler PropertyChanging_Handlers;
		
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged {
			add
			{
				// use thread safe Delegate.Combine
				PropertyChangedEventHandler oldHandlers = PropertyChanged_Handlers;
				PropertyChangedEventHandler initialHandlers;
				// Snapshot the list, build a combined delegate from that snapshot, and store it
				// only if the field still holds the snapshot. CompareExchange returns what the
				// field held, and if another thread changed it meanwhile the loop retries from
				// that value. Example: threads A and B both snapshot list L. A stores L+a. B's
				// exchange then returns L+a rather than L, so B rebuilds and stores L+a+b.
				do {
					initialHandlers = oldHandlers;
					PropertyChangedEventHandler newHandlers = (PropertyChangedEventHandler) System.Delegate.Combine(initialHandlers, value);
					oldHandlers = Interlocked.CompareExchange(ref PropertyChanged_Handlers, newHandlers, initialHandlers);
				} while (oldHandlers != initialHandlers);
			}
			remove
			{
				// use thread safe Delegate.Remove
				PropertyChangedEventHandler oldHandlers = PropertyChanged_Handlers;
				PropertyChangedEventHandler initialHandlers;
				// Same retry loop with Delegate.Remove. Removing a handler that is not in the list
				// leaves the list unchanged.
				do {
					initialHandlers = oldHandlers;
					PropertyChangedEventHandler newHandlers = (PropertyChangedEventHandler) System.Delegate.Remove(initialHandlers, value);
					oldHandlers = Interlocked.CompareExchange(ref PropertyChanged_Handlers, newHandlers, initialHandlers);
				} while (oldHandlers != initialHandlers);
			}
		}

		private void OnPropertyChanged(PropertyChangedEventArgs args) {
			// The field is copied to a local first, so a removal on another thread between the
			// null check and the call cannot leave a null to invoke.
			PropertyChangedEventHandler handlers = PropertyChanged_Handlers;
			if (handlers != null)
				handlers(this, args);
		}

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging {
			add
			{
				// use thread safe Delegate.Combine
				PropertyChangingEventHandler oldHandlers = PropertyChanging_Handlers;
				PropertyChangingEventHandler initialHandlers;
				do {
					initialHandlers = oldHandlers;
					PropertyChangingEventHandler newHandlers = (PropertyChangingEventHandler) System.Delegate.Combine(initialHandlers, value);
					oldHandlers = Interlocked.CompareExchange(ref PropertyChanging_Handlers, newHandlers, initialHandlers);
				} while (oldHandlers != initialHandlers);
			}
			remove
			{
				// use thread safe Delegate.Remove
				PropertyChangingEventHandler oldHandlers = PropertyChanging_Handlers;
				PropertyChangingEventHandler initialHandlers;
				do {
					initialHandlers = oldHandlers;
					PropertyChangingEventHandler newHandlers = (PropertyChangingEventHandler) System.Delegate.Remove(initialHandlers, value);
					oldHandlers = Interlocked.CompareExchange(ref PropertyChanging_Handlers, newHandlers, initialHandlers);
				} while (oldHandlers != initialHandlers);
			}
		}

		private void OnPropertyChanging(PropertyChangingEventArgs args) {
			// Same local-copy pattern as OnPropertyChanged.
			PropertyChangingEventHandler handlers = PropertyChanging_Handlers;
			if (handlers != null)
				handlers(this, args);
		}

		/// <summary>
		/// Persistence flag, set from outside through Saved and restored by the serialization
		/// constructor. The change-tracking and edit-scope methods never read or write it.
		/// </summary>
		private bool saved;

		/// <summary>
		/// Specifies whether the object is saved in data storage.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved {
			get {
				return saved;
			}
			set {
				this.saved = value;
			}
		}

		/// <summary>
		/// Reached only through the explicit IEntity.Initialized implementation and through
		/// serialization.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// Specifies whether the object is initialized.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized {
			get {
				return initialized;
			}
			set {
				this.initialized = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the property with the specified name.
		/// </summary>
		public object this[string propertyName] {
			get {
				// Both directions go through the switches below, so a name must match one of the
				// three constants exactly, case included.
				return GetPropertyValue(propertyName);
			}
			set {
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// Specifies whether a property was modified since it was read from data storage.
		/// </summary>
		public bool IsPropertyChanged(string propertyName) {
			// Any other name, null included, falls to default and throws
			// ArgumentOutOfRangeException.
			switch (propertyName) {
				case idPropertyName:
					return IsIDChanged;
				case refObjectIDPropertyName:
					return IsRefObjectIDChanged;
				case tagValuePropertyName:
					return IsTagValueChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName) {
			switch (propertyName) {
				case idPropertyName:
					// The long values come back boxed as object.
					return idValue.Value;
				case refObjectIDPropertyName:
					return refObjectIDValue.Value;
				case tagValuePropertyName:
					return tagValueValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		private void SetPropertyValue(string propertyName, object value) {
			switch (propertyName) {
				case idPropertyName:
					// Unlike the typed setters, this path writes the holder directly, with no
					// NotEqualsTo check and no PropertyChanging or PropertyChanged events. The
					// cast unboxes, so the value must be a boxed long: a boxed int such as 5
					// throws InvalidCastException, and null throws NullReferenceException.
					idValue.Value = (long)value;
					break;
				case refObjectIDPropertyName:
					refObjectIDValue.Value = (long)value;
					break;
				case tagValuePropertyName:
					// A null value passes this cast and is stored as is.
					tagValueValue.Value = (string)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Specifies whether object instances are equal.
		/// </summary>
		public override bool Equals(object other) {
			// An argument of any other type becomes null through as, and the typed overload
			// answers false for it.
			return this.Equals(other as MetadataTag);
		}

		/// <summary>
		/// Specifies whether object instances are equal.
		/// </summary>
		public bool Equals(MetadataTag other) {
			if (other == null)
				return false;

			// Equality is delegated to each holder's Equals in field order and stops at the first
			// mismatch.
			if (!other.idValue.Equals(this.idValue))
				return false;
			if (!other.refObjectIDValue.Equals(this.refObjectIDValue))
				return false;
			if (!other.tagValueValue.Equals(this.tagValueValue))
				return false;

			return true;
		}

		/// <summary>
		/// Gets the hash code of the object.
		/// </summary>
		public override int GetHashCode() {
			// The three holder hashes are combined by XOR with a fixed seed, so tags whose holders
			// hash alike get the same result.
			return 19088743 ^ idValue.GetHashCode() ^ refObjectIDValue.GetHashCode() ^ tagValueValue.GetHashCode();
		}

		/// <summary>
		/// Gets the class descriptor of this class.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor {
			get {
				// Reads the static builder, which constructs a new descriptor on every access, so
				// two reads do not return the same reference.
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Gets the static class descriptor of this class
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor {
			get {
				// Built fresh on each get. ID 149 is the value GetDescriptorByID answers to, and
				// the names, GUID and flags here are repeated there field for field. An edit to
				// one builder that is not copied to the other makes the two lookups describe the
				// class differently.
				DictionaryDescriptor descriptor = new DictionaryDescriptor {
					ID = 149,
					Name = "MetadataTag",
					Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag"),
					Type = typeof(MetadataTag),
					ImplementedInterfaces = new List<string>(new string[] {
						 "IDictionaryRecord"
					}),
					TableName = "KERNEL.METADATA_TAGS_TO_OBJECTS",
					MapObjectName = "KERNEL.VMETADATA_TAGS_TO_OBJECTS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Matadata tags.",
					Guid = new Guid("3ad4c708-0394-7ba5-fbc8-d0ff3c58c195"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = true,
					DefaultSearchProperty = tagValuePropertyName,
					ParentProperty = string.Empty,
					FilterProperties = new List<string>(new string[] {
						 idPropertyName,
						 refObjectIDPropertyName,
						 tagValuePropertyName
					}),
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null
				};
				// The three entries use the same name constants as the indexer. Their ColumnName
				// values match the Column attributes on the properties: ID, REF_OBJ_ID and
				// TAG_VALUE.
				descriptor.Properties = new List<DictionaryPropertyDescriptor> {
					new DictionaryPropertyDescriptor {
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_ID"),
						Type = PropertyTypes.Integer,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor {
						ID = 0,
						Name = refObjectIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_RefObjectID"),
						Type = PropertyTypes.Integer,
						ColumnName = "REF_OBJ_ID",
						DefaultValue = string.Empty,
						Comments = "Reference object ID.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor {
						ID = 0,
						Name = tagValuePropertyName,
						Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_TagValue"),
						Type = PropertyTypes.String,
						ColumnName = "TAG_VALUE",
						DefaultValue = string.Empty,
						Comments = "Tag value.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}
				};
				// Lookup entries cover the same three properties but take their captions from
				// separate resource keys.
				descriptor.LookupProperties = new List<LookupPropertyDescriptor> {
					new LookupPropertyDescriptor {
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor {
						ID = 0,
						Name = refObjectIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_Lookup__RefObjectID"),
						Comments = null
					},
					new LookupPropertyDescriptor {
						ID = 0,
						Name = tagValuePropertyName,
						Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_Lookup__TagValue"),
						Comments = null
					}
				};

				return descriptor;
			}
		}

		/// <summary>
		/// Exported under the DescriptorLocator contract so the descriptor can be found by numeric
		/// ID rather than by type.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id) {
			switch (id) {
				// Only this ID produces a descriptor, built with the same values as
				// StaticClassDescriptor.
				case 149:
					DictionaryDescriptor descriptor = new DictionaryDescriptor {
						ID = 149,
						Name = "MetadataTag",
						Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag"),
						Type = typeof(MetadataTag),
						ImplementedInterfaces = new List<string>(new string[] {
									"IDictionaryRecord"
								}),
						TableName = "KERNEL.METADATA_TAGS_TO_OBJECTS",
						MapObjectName = "KERNEL.VMETADATA_TAGS_TO_OBJECTS",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Matadata tags.",
						Guid = new Guid("3ad4c708-0394-7ba5-fbc8-d0ff3c58c195"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = true,
						DefaultSearchProperty = tagValuePropertyName,
						ParentProperty = string.Empty,
						FilterProperties = new List<string>(new string[] {
									idPropertyName,
									refObjectIDPropertyName,
									tagValuePropertyName
								}),
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null
					};
					descriptor.Properties = new List<DictionaryPropertyDescriptor> {
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_ID"),
							Type = PropertyTypes.Integer,
							ColumnName = idPropertyName,
							DefaultValue = string.Empty,
							Comments = "Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = refObjectIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_RefObjectID"),
							Type = PropertyTypes.Integer,
							ColumnName = "REF_OBJ_ID",
							DefaultValue = string.Empty,
							Comments = "Reference object ID.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = tagValuePropertyName,
							Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_TagValue"),
							Type = PropertyTypes.String,
							ColumnName = "TAG_VALUE",
							DefaultValue = string.Empty,
							Comments = "Tag value.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
					};
					descriptor.LookupProperties = new List<LookupPropertyDescriptor> {
						new LookupPropertyDescriptor {
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor {
							ID = 0,
							Name = refObjectIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_Lookup__RefObjectID"),
							Comments = null
						},
						new LookupPropertyDescriptor {
							ID = 0,
							Name = tagValuePropertyName,
							Caption = ResourceHelper.GetString(typeof(MetadataTag).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataTag_Lookup__TagValue"),
							Comments = null
						}
					};
					return descriptor;
			}
			// Any ID other than 149 ends here with null.
			return null;
		}

		/// <summary>
		/// Returns a string representation of the MetadataTag.
		/// </summary>
		public override string ToString() {
			try {
				return ValueDisplayFormat.FormatWith(this);
			} catch (FormatException Exc) {
				// A FormatException is written to the trace output and turned into a message
				// string, so ToString does not throw for it. Other exception types are not caught.
				System.Diagnostics.Trace.WriteLine(Exc.ToString());
				return "MetadataTag.DisplayFormat references a property that doesn't exist. " + Exc.Message;
			}
		}

		private KeyValueStore<string, ILinkTable> linkTableStore;

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables {
			get {
				// The store is created on first access and then reused. Its reads and writes are
				// routed to GetLinkTable and SetLinkTable.
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
			}
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
			// Every name is rejected here, as it is in GetLinkTable, so any access through
			// LinkTables throws ArgumentOutOfRangeException.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName) {
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists {
			get {
				// Same lazy pattern as LinkTables, bound to the dictionary table handlers, which
				// likewise reject every name.
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
			}
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
	}
}
