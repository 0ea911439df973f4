/*
 * Represents one row that links a print form to a dictionary. The row is mapped for LINQ to SQL
 * and described to the metadata layer through class descriptors. Three long values, ID,
 * PrintFormID and DictionaryID, each sit in an EditableValue. Change tracking, edit scopes,
 * equality, hashing, serialization and by-name access all forward to those three values in the
 * same order. The typed setters raise PropertyChanging before a real change and PropertyChanged
 * after it, while AcceptChanges and RejectChanges raise one all-properties pair. A complete
 * descriptor tree is built anew on each request, both through the exported StaticClassDescriptor
 * property and through the exported locator for ID 163.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Data.Linq;
using Ultima.Localization;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using Ultima.Metadata;

namespace Ultima.Metadata {
	/// <summary>
	/// The Table attribute maps this class to the KERNEL.VPF_TO_DICT_LISTS object, which is the
	/// descriptor's MapObjectName, not its TableName.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(PrintFormToDictionaryList), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList")]
	[Table(Name = "KERNEL.VPF_TO_DICT_LISTS")]
	public class PrintFormToDictionaryList : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintFormToDictionaryList> {
		/// <summary>
		/// The event argument objects are static and reused, so raising a notification never
		/// allocates. They carry the same names that the switch statements below use.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
		/// <summary>
		/// These initializers can use the const names declared further down because constants are
		/// fixed at compile time, not at run time.
		/// </summary>
		private static PropertyChangingEventArgs printFormIDPropertyChangingArgs = new PropertyChangingEventArgs(printFormIDPropertyName);
		private static PropertyChangedEventArgs printFormIDPropertyChangedArgs = new PropertyChangedEventArgs(printFormIDPropertyName);
		private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(dictionaryIDPropertyName);
		private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(dictionaryIDPropertyName);

		/// <summary>
		/// A null property name is the INotifyPropertyChanged convention for "all properties".
		/// AcceptChanges and RejectChanges use it to announce changes to all three values at once.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		private const string idPropertyName = "ID";
		private const string printFormIDPropertyName = "PrintFormID";
		private const string dictionaryIDPropertyName = "DictionaryID";

		/// <summary>
		/// This concatenates to "{ID}, {DictionaryID}, {PrintFormID}". Note that DictionaryID comes
		/// before PrintFormID, unlike the field order. Both ToString and the descriptors'
		/// DisplayFormat use this template.
		/// </summary>
		public const string ValueDisplayFormat = "{" + idPropertyName + "}, {" + dictionaryIDPropertyName + "}, {" + printFormIDPropertyName + "}";

		/// <summary>
		/// Each value holds its own change state. IsChanged, AcceptChanges, RejectChanges and the
		/// edit methods only forward to these three fields.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<long> printFormIDValue;
		private EditableValue<long> dictionaryIDValue;
		/// <summary>
		/// These are the backing delegates for the two events. They are replaced as a whole by the
		/// compare-exchange loops in the add and remove accessors.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;
		private PropertyChangingEventHandler propertyChanging;

		/// <summary>
		/// The saved and initialized flags are only stored, exposed through IEntity and serialized
		/// here. Nothing in this class reads them to decide anything.
		/// </summary>
		private bool saved;

		private bool initialized;

		/// <summary>
		/// This store and the next one are created on first access by the IDictionaryRecord members
		/// at the end of the class.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;

		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		/// <summary>
		/// These hold the associated objects separately from PrintFormID and DictionaryID.
		/// Assigning either object does not change the matching ID.
		/// </summary>
		private PrintForm printForm;
		private Dictionary dictionary;

		#region Properties

		/// <summary>
		/// ID is the primary key column and is not nullable.
		/// </summary>
		[Column(Name = idPropertyName, CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(PrintFormToDictionaryList), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_ID")]
		public global::System.Int64 ID {
			get {
				return this.idValue.Value;
			}

			set {
				// The setter returns early when the value is unchanged, so assigning the same
				// number raises no events. Otherwise the changing event fires before the store and
				// the changed event fires after it.
				if (this.idValue.NotEqualsTo(value)) {
					this.OnPropertyChanging(idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// This maps to column PRINT_FORM_OBJ_ID. The setter follows the same pattern as ID: it
		/// compares first, then notifies before and after the store.
		/// </summary>
		[LocalizedDisplayName(typeof(PrintFormToDictionaryList), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_PrintFormID")]
		[Column(Name = "PRINT_FORM_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public long PrintFormID {
			get {
				return this.printFormIDValue.Value;
			}

			set {
				if (this.printFormIDValue.NotEqualsTo(value)) {
					this.OnPropertyChanging(printFormIDPropertyChangingArgs);
					this.printFormIDValue.Value = value;
					this.OnPropertyChanged(printFormIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// This maps to column DICTIONARY_OBJ_ID, with the same compare-and-notify setter.
		/// </summary>
		[LocalizedDisplayName(typeof(PrintFormToDictionaryList), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_DictionaryID")]
		[Column(Name = "DICTIONARY_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		public long DictionaryID {
			get {
				return this.dictionaryIDValue.Value;
			}

			set {
				if (this.dictionaryIDValue.NotEqualsTo(value)) {
					this.OnPropertyChanging(dictionaryIDPropertyChangingArgs);
					this.dictionaryIDValue.Value = value;
					this.OnPropertyChanged(dictionaryIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The association joins PrintFormID on this side to ID on the PrintForm side.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = printFormIDPropertyName, OtherKey = idPropertyName)]
		[LocalizedDisplayName(typeof(PrintFormToDictionaryList), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_PrintForm")]
		public PrintForm PrintForm {
			get {
				return this.printForm;
			}

			// This is a plain field store. It raises no notification and does not take part in
			// IsChanged, Equals or GetHashCode.
			set {
				this.printForm = value;
			}
		}

		/// <summary>
		/// The association joins DictionaryID to the Dictionary's ID. As with PrintForm, the setter
		/// neither notifies nor syncs DictionaryID.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = dictionaryIDPropertyName, OtherKey = idPropertyName)]
		[LocalizedDisplayName(typeof(PrintFormToDictionaryList), "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Dictionary")]
		public Dictionary Dictionary {
			get {
				return this.dictionary;
			}

			set {
				this.dictionary = value;
			}
		}

		/// <summary>
		/// The three IsXChanged properties expose each value's own IsChanged flag.
		/// IsPropertyChanged dispatches to them by name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged {
			get { return this.idValue.IsChanged; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPrintFormIDChanged {
			get { return this.printFormIDValue.IsChanged; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDictionaryIDChanged {
			get { return this.dictionaryIDValue.IsChanged; }
		}
		#endregion

		#region Constructors

		/// <summary>
		/// The ID starts as the EditableValue default, while both foreign keys start at -1. These
		/// match the DefaultValue of "-1" given to those two properties in the descriptor.
		/// </summary>
		public PrintFormToDictionaryList() {
			this.idValue = default(EditableValue<long>);
			this.printFormIDValue = new EditableValue<long>(-1L);
			this.dictionaryIDValue = new EditableValue<long>(-1L);
		}

		/// <summary>
		/// The copy constructor runs the default constructor first, so a null source leaves those
		/// defaults in place. Only the three EditableValue fields are copied from the source. The
		/// saved and initialized flags, the PrintForm and Dictionary objects and the event handlers
		/// keep their fresh defaults.
		/// </summary>
		public PrintFormToDictionaryList(PrintFormToDictionaryList other) : this() {
			if (other != null) {
				this.idValue = new EditableValue<long>(other.idValue);
				this.printFormIDValue = new EditableValue<long>(other.printFormIDValue);
				this.dictionaryIDValue = new EditableValue<long>(other.dictionaryIDValue);
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// This deserialization constructor must read exactly what GetObjectData writes. The order
		/// and the context numbers have to stay in step with that method.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected PrintFormToDictionaryList(SerializationInfo info, StreamingContext context) {
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The Additional member of the StreamingContext, set to 0, 1 or 2, is passed to each
			// EditableValue so the three values can share one SerializationInfo. Changing a number
			// here without changing it in GetObjectData would read another value's data.
			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			this.printFormIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			this.dictionaryIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			// The related objects are serialized as whole graphs under the keys PrintForm and
			// Dictionary. Either may be null.
			this.PrintForm = (PrintForm)info.GetValue("PrintForm", typeof(PrintForm));
			this.Dictionary = (Dictionary)info.GetValue("Dictionary", typeof(Dictionary));
		}

		/// <summary>
		/// This writes the flags first, then the three values with context numbers 0, 1 and 2, then
		/// the related objects. It is the exact mirror of the protected constructor above.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.printFormIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.dictionaryIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			info.AddValue("PrintForm", this.PrintForm);
			info.AddValue("Dictionary", this.Dictionary);
		}

		#endregion

		#region ICloneable members

		/// <summary>
		/// Clone goes through the copy constructor, so the clone carries the three values and their
		/// change state only. It gets no related objects, no flags and no subscribers.
		/// </summary>
		object ICloneable.Clone() {
			return new PrintFormToDictionaryList(this);
		}

		#endregion

		#region IRevertibleChangeTracking members

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges() {
			if (this.IsChanged) {
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.printFormIDValue.RejectChanges();
				this.dictionaryIDValue.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		#endregion

		#region IChangeTracking members

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges() {
			if (this.IsChanged) {
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.AcceptChanges();
				this.printFormIDValue.AcceptChanges();
				this.dictionaryIDValue.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged {
			get {
				// IsChanged is true when any of the three values reports a change. The related
				// objects are not considered.
				return this.idValue.IsChanged
					|| this.printFormIDValue.IsChanged
					|| this.dictionaryIDValue.IsChanged
				;
			}
		}

		#endregion

		#region IEditableObject members

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit() {
			this.idValue.BeginEdit();
			this.printFormIDValue.BeginEdit();
			this.dictionaryIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit() {
			this.idValue.CancelEdit();
			this.printFormIDValue.CancelEdit();
			this.dictionaryIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit() {
			this.idValue.EndEdit();
			this.printFormIDValue.EndEdit();
			this.dictionaryIDValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged members

		/// <summary>
		/// The subscriber is added without a lock. The code reads the current delegate, builds the
		/// combined one and publishes it only if no other thread replaced the field in between;
		/// otherwise it retries.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged {
			add {
				PropertyChangedEventHandler original, current;
				do {
					original = this.propertyChanged;
					PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(original, value);
					// CompareExchange returns the value that was in the field. The loop ends only
					// when that value equals the one the combined delegate was built from.
					current = Interlocked.CompareExchange(ref this.propertyChanged, combined, original);
				} while (original != current);
			}
			// Remove uses the same retry loop. Removing a handler that was never added leaves the
			// delegate as it was.
			remove {
				PropertyChangedEventHandler original, current;
				do {
					original = this.propertyChanged;
					PropertyChangedEventHandler removed = (PropertyChangedEventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange(ref this.propertyChanged, removed, original);
				} while (original != current);
			}
		}

		/// <summary>
		/// Handlers are invoked only when at least one is subscribed. The sender is always this
		/// instance.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args) {
			if (this.propertyChanged != null) {
				this.propertyChanged(this, args);
			}
		}

		#endregion

		#region INotifyPropertyChanging members

		/// <summary>
		/// These are the accessors for PropertyChanging. The lock-free retry loops are the same as
		/// for PropertyChanged.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging {
			add {
				PropertyChangingEventHandler original, current;
				do {
					original = this.propertyChanging;
					PropertyChangingEventHandler combined = (PropertyChangingEventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange(ref this.propertyChanging, combined, original);
				} while (original != current);
			}
			remove {
				PropertyChangingEventHandler original, current;
				do {
					original = this.propertyChanging;
					PropertyChangingEventHandler removed = (PropertyChangingEventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange(ref this.propertyChanging, removed, original);
				} while (original != current);
			}
		}

		/// <summary>
		/// OnPropertyChanging is called by the setters and by AcceptChanges and RejectChanges
		/// before any value is modified.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args) {
			if (this.propertyChanging != null) {
				this.propertyChanging(this, args);
			}
		}

		#endregion

		#region IEntity members

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved {
			get { return this.saved; }
			set { this.saved = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized {
			get { return this.initialized; }
			set { this.initialized = value; }
		}

		#endregion

		#region Dictionary members

		/// <summary>
		/// The indexer gives by-name access to the three values. Names outside ID, PrintFormID and
		/// DictionaryID throw ArgumentOutOfRangeException in both directions.
		/// </summary>
		public object this[string propertyName] {
			get { return this.GetPropertyValue(propertyName); }
			set { this.SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Matching is exact and case-sensitive. A null name matches no case and falls through to
		/// the throw.
		/// </summary>
		public bool IsPropertyChanged(string propertyName) {
			switch (propertyName) {
				case idPropertyName:
					return this.IsIDChanged;
				case printFormIDPropertyName:
					return this.IsPrintFormIDChanged;
				case dictionaryIDPropertyName:
					return this.IsDictionaryIDChanged;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// The returned long is boxed. Names that are not one of the three throw after the switch.
		/// </summary>
		private object GetPropertyValue(string propertyName) {
			switch (propertyName) {
				case idPropertyName:
					return this.idValue.Value;
				case printFormIDPropertyName:
					return this.printFormIDValue.Value;
				case dictionaryIDPropertyName:
					return this.dictionaryIDValue.Value;
			}
			throw new ArgumentOutOfRangeException("propertyName");
		}

		/// <summary>
		/// Unlike the typed setters, this writes straight into the EditableValue. It does no
		/// equality check and raises no PropertyChanging or PropertyChanged.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value) {
			switch (propertyName) {
				case idPropertyName:
					// The unboxing cast needs a boxed long exactly. For example, a boxed int 5
					// throws InvalidCastException, and null throws NullReferenceException.
					this.idValue.Value = (long)value;
					break;
				case printFormIDPropertyName:
					this.printFormIDValue.Value = (long)value;
					break;
				case dictionaryIDPropertyName:
					this.dictionaryIDValue.Value = (long)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion

		#region IEquatable<PrintFormToDictionaryList> members

		/// <summary>
		/// A null argument or an object of another type becomes null through the as cast, so this
		/// returns false.
		/// </summary>
		public override bool Equals(object other) {
			return this.Equals(other as PrintFormToDictionaryList);
		}

		/// <summary>
		/// Equality compares only the three EditableValue fields. The related objects and the saved
		/// and initialized flags are ignored.
		/// </summary>
		public bool Equals(PrintFormToDictionaryList other) {
			if(other == null) {
				return false;
			} else if (!other.idValue.Equals(this.idValue)) {
				return false;
			} else if (!other.printFormIDValue.Equals(this.printFormIDValue)) {
				return false;
			} else if (!other.dictionaryIDValue.Equals(this.dictionaryIDValue)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// The hash XORs a fixed seed with the hashes of the same three fields that Equals
		/// compares. Equal rows therefore hash alike.
		/// </summary>
		public override int GetHashCode() {
			return 19088743
					^ this.idValue.GetHashCode()
					^ this.printFormIDValue.GetHashCode()
					^ this.dictionaryIDValue.GetHashCode()
					;
		}
		#endregion

		#region IBusinessObject members

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor {
			get { return StaticClassDescriptor; }
		}

		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor {
			get {
				var retValue = new DictionaryDescriptor();

				retValue.ID = 163;
				retValue.Name = "PrintFormToDictionaryList";
				retValue.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList");
				retValue.Type = typeof(PrintFormToDictionaryList);
				retValue.ImplementedInterfaces = new List<string> {
					"IDictionaryRecord",
				};
				// TableName is the base table, while MapObjectName is the object named in the
				// Table attribute on the class.
				retValue.TableName = "KERNEL.PF_TO_DICT_LISTS";
				retValue.MapObjectName = "KERNEL.VPF_TO_DICT_LISTS";
				retValue.SequenceName = "KERNEL.OBJECTS_SEQ";
				retValue.Comments = "Print forms for dictionary lists.";
				retValue.Guid = new Guid("f2d65cb6-af97-d16b-18e1-678196da4d51");
				retValue.DisplayFormat = ValueDisplayFormat;
				retValue.IsCached = false;
				retValue.IsSmall = false;
				retValue.IsKernel = true;
				retValue.TransparentTranslation = false;
				retValue.NotificationEnabled = false;
				retValue.DefaultSearchProperty = null;
				retValue.ParentProperty = string.Empty;
				// The filter properties list all three value properties by their constant names.
				retValue.FilterProperties = new List<string>{
					idPropertyName,
					printFormIDPropertyName,
					dictionaryIDPropertyName,
				};
				retValue.IconName = null;
				retValue.LargeIconName = null;
				retValue.Icon = null;
				retValue.LargeIcon = null;

				var idProperty = new DictionaryPropertyDescriptor();
				idProperty.ID = 0;
				idProperty.Name = idPropertyName;
				idProperty.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_ID");
				idProperty.Type = PropertyTypes.Integer;
				idProperty.ColumnName = idPropertyName;
				// ID has an empty default value. The two foreign keys use "-1", matching the
				// constructor.
				idProperty.DefaultValue = string.Empty;
				idProperty.Comments = "Identity.";
				idProperty.StringSize = 0;
				idProperty.IsRequired = true;
				idProperty.IsTranslatable = false;

				var printFormIDProperty = new DictionaryPropertyDescriptor();
				printFormIDProperty.ID = 0;
				printFormIDProperty.Name = printFormIDPropertyName;
				printFormIDProperty.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_PrintFormID");
				printFormIDProperty.Type = PropertyTypes.Integer;
				printFormIDProperty.ColumnName = "PRINT_FORM_OBJ_ID";
				printFormIDProperty.DefaultValue = "-1";
				printFormIDProperty.Comments = "Print form identity.";
				printFormIDProperty.StringSize = 0;
				printFormIDProperty.IsRequired = true;
				printFormIDProperty.IsTranslatable = false;

				var dictionaryIDProperty = new DictionaryPropertyDescriptor();
				dictionaryIDProperty.ID = 0;
				dictionaryIDProperty.Name = dictionaryIDPropertyName;
				dictionaryIDProperty.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_DictionaryID");
				dictionaryIDProperty.Type = PropertyTypes.Integer;
				dictionaryIDProperty.ColumnName = "DICTIONARY_OBJ_ID";
				dictionaryIDProperty.DefaultValue = "-1";
				dictionaryIDProperty.Comments = "Dictionary identity.";
				dictionaryIDProperty.StringSize = 0;
				dictionaryIDProperty.IsRequired = true;
				dictionaryIDProperty.IsTranslatable = false;

				// The property list order, ID then PrintFormID then DictionaryID, follows the
				// field order rather than ValueDisplayFormat.
				retValue.Properties = new List<DictionaryPropertyDescriptor> {
					idProperty,
					printFormIDProperty,
					dictionaryIDProperty,
				};

				var printFormReference = new DictionaryReferenceDescriptor();
				printFormReference.ID = 0;
				printFormReference.Name = "PrintForm";
				printFormReference.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_PrintForm");
				printFormReference.Type = "PrintForm";
				printFormReference.ThisKey = printFormIDPropertyName;
				printFormReference.Comments = "Print form.";
				// The lambda defers building the PrintForm descriptor until a caller asks for it.
				// Building this descriptor therefore does not build that one.
				printFormReference.GetClassDescriptor = () => PrintForm.StaticClassDescriptor;

				var dictionaryReference = new DictionaryReferenceDescriptor();
				dictionaryReference.ID = 0;
				dictionaryReference.Name = "Dictionary";
				dictionaryReference.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Dictionary");
				dictionaryReference.Type = "Dictionary";
				dictionaryReference.ThisKey = dictionaryIDPropertyName;
				dictionaryReference.Comments = "Dictionary.";
				// The Dictionary class descriptor is resolved lazily in the same way.
				dictionaryReference.GetClassDescriptor = () => Dictionary.StaticClassDescriptor;

				retValue.References = new List<DictionaryReferenceDescriptor> {
					printFormReference,
					dictionaryReference,
				};

				// There is one lookup descriptor per value property. Each has its own resource
				// caption and no comments.
				var idLookup = new LookupPropertyDescriptor();
				idLookup.ID = 0;
				idLookup.Name = idPropertyName;
				idLookup.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Lookup__ID");
				idLookup.Comments = null;

				var printFormIDLookup = new LookupPropertyDescriptor();
				printFormIDLookup.ID = 0;
				printFormIDLookup.Name = printFormIDPropertyName;
				printFormIDLookup.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Lookup__PrintFormID");
				printFormIDLookup.Comments = null;

				var dictionaryIDLookup = new LookupPropertyDescriptor();
				dictionaryIDLookup.ID = 0;
				dictionaryIDLookup.Name = dictionaryIDPropertyName;
				dictionaryIDLookup.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Lookup__DictionaryID");
				dictionaryIDLookup.Comments = null;

				retValue.LookupProperties = new List<LookupPropertyDescriptor>{
					idLookup,
					printFormIDLookup,
					dictionaryIDLookup,
				};

				return retValue;
			}
		}

		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id) {
			switch (id) {
				// 163 is the only ID this locator knows, and it matches the descriptor's own ID.
				case 163: {
					var retValue = new DictionaryDescriptor();

					retValue.ID = 163;
					retValue.Name = "PrintFormToDictionaryList";
					retValue.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList");
					retValue.Type = typeof(PrintFormToDictionaryList);
					retValue.ImplementedInterfaces = new List<string> {
						"IDictionaryRecord",
					};
					retValue.TableName = "KERNEL.PF_TO_DICT_LISTS";
					retValue.MapObjectName = "KERNEL.VPF_TO_DICT_LISTS";
					retValue.SequenceName = "KERNEL.OBJECTS_SEQ";
					retValue.Comments = "Print forms for dictionary lists.";
					retValue.Guid = new Guid("f2d65cb6-af97-d16b-18e1-678196da4d51");
					retValue.DisplayFormat = ValueDisplayFormat;
					retValue.IsCached = false;
					retValue.IsSmall = false;
					retValue.IsKernel = true;
					retValue.TransparentTranslation = false;
					retValue.NotificationEnabled = false;
					retValue.DefaultSearchProperty = null;
					retValue.ParentProperty = string.Empty;
					retValue.FilterProperties = new List<string>{
						idPropertyName,
						printFormIDPropertyName,
						dictionaryIDPropertyName,
					};
					retValue.IconName = null;
					retValue.LargeIconName = null;
					retValue.Icon = null;
					retValue.LargeIcon = null;

					var idProperty = new DictionaryPropertyDescriptor();
					idProperty.ID = 0;
					idProperty.Name = idPropertyName;
					idProperty.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_ID");
					idProperty.Type = PropertyTypes.Integer;
					idProperty.ColumnName = idPropertyName;
					idProperty.DefaultValue = string.Empty;
					idProperty.Comments = "Identity.";
					idProperty.StringSize = 0;
					idProperty.IsRequired = true;
					idProperty.IsTranslatable = false;

					var printFormIDProperty = new DictionaryPropertyDescriptor();
					printFormIDProperty.ID = 0;
					printFormIDProperty.Name = printFormIDPropertyName;
					printFormIDProperty.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_PrintFormID");
					printFormIDProperty.Type = PropertyTypes.Integer;
					printFormIDProperty.ColumnName = "PRINT_FORM_OBJ_ID";
					printFormIDProperty.DefaultValue = "-1";
					printFormIDProperty.Comments = "Print form identity.";
					printFormIDProperty.StringSize = 0;
					printFormIDProperty.IsRequired = true;
					printFormIDProperty.IsTranslatable = false;

					var dictionaryIDProperty = new DictionaryPropertyDescriptor();
					dictionaryIDProperty.ID = 0;
					dictionaryIDProperty.Name = dictionaryIDPropertyName;
					dictionaryIDProperty.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_DictionaryID");
					dictionaryIDProperty.Type = PropertyTypes.Integer;
					dictionaryIDProperty.ColumnName = "DICTIONARY_OBJ_ID";
					dictionaryIDProperty.DefaultValue = "-1";
					dictionaryIDProperty.Comments = "Dictionary identity.";
					dictionaryIDProperty.StringSize = 0;
					dictionaryIDProperty.IsRequired = true;
					dictionaryIDProperty.IsTranslatable = false;

					retValue.Properties = new List<DictionaryPropertyDescriptor> {
						idProperty,
						printFormIDProperty,
						dictionaryIDProperty,
					};

					var printFormReference = new DictionaryReferenceDescriptor();
					printFormReference.ID = 0;
					printFormReference.Name = "PrintForm";
					printFormReference.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_PrintForm");
					printFormReference.Type = "PrintForm";
					printFormReference.ThisKey = printFormIDPropertyName;
					printFormReference.Comments = "Print form.";
					printFormReference.GetClassDescriptor = () => PrintForm.StaticClassDescriptor;

					var dictionaryReference = new DictionaryReferenceDescriptor();
					dictionaryReference.ID = 0;
					dictionaryReference.Name = "Dictionary";
					dictionaryReference.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Dictionary");
					dictionaryReference.Type = "Dictionary";
					dictionaryReference.ThisKey = dictionaryIDPropertyName;
					dictionaryReference.Comments = "Dictionary.";
					dictionaryReference.GetClassDescriptor = () => Dictionary.StaticClassDescriptor;

					retValue.References = new List<DictionaryReferenceDescriptor> {
						printFormReference,
						dictionaryReference,
					};

					var idLookup = new LookupPropertyDescriptor();
					idLookup.ID = 0;
					idLookup.Name = idPropertyName;
					idLookup.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Lookup__ID");
					idLookup.Comments = null;

					var printFormIDLookup = new LookupPropertyDescriptor();
					printFormIDLookup.ID = 0;
					printFormIDLookup.Name = printFormIDPropertyName;
					printFormIDLookup.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Lookup__PrintFormID");
					printFormIDLookup.Comments = null;

					var dictionaryIDLookup = new LookupPropertyDescriptor();
					dictionaryIDLookup.ID = 0;
					dictionaryIDLookup.Name = dictionaryIDPropertyName;
					dictionaryIDLookup.Caption = ResourceHelper.GetString(typeof(PrintFormToDictionaryList).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormToDictionaryList_Lookup__DictionaryID");
					dictionaryIDLookup.Comments = null;

					retValue.LookupProperties = new List<LookupPropertyDescriptor>{
						idLookup,
						printFormIDLookup,
						dictionaryIDLookup,
					};

					return retValue;
				}

			}

			// Any other ID returns null rather than throwing.
			return null;
		}
		#endregion

		#region Overridden members

		/// <summary>
		/// ToString formats the instance with ValueDisplayFormat. If formatting raises a
		/// FormatException, it writes the exception to Trace and returns an explanatory string
		/// instead of rethrowing.
		/// </summary>
		public override string ToString() {
			try {
				return ValueDisplayFormat.FormatWith(this);
			} catch (FormatException ex) {
				Trace.WriteLine(ex.ToString());
				return "PrintFormToDictionaryList.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		#endregion

		#region IDictionaryRecord members

		/// <summary>
		/// The store is created on first access and then reused. It is reachable only through the
		/// IDictionaryRecord interface.
		/// </summary>
		IKeyValueStore<string,ILinkTable> IDictionaryRecord.LinkTables {
			get {
				if(this.linkTableStore == null) {
					this.linkTableStore = new KeyValueStore<string,ILinkTable>(GetLinkTable, SetLinkTable);
				}

				return this.linkTableStore;
			}
		}

		/// <summary>
		/// Both link-table delegates throw for every name, so this type offers no named link
		/// tables.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName) {
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		/// <summary>
		/// The dictionary-list store is also created lazily and handed the two throwing delegates
		/// below.
		/// </summary>
		IKeyValueStore<string,IDictionaryTable> IDictionaryRecord.DictionaryLists {
			get {
				if(this.dictionaryTableStore == null) {
					this.dictionaryTableStore = new KeyValueStore<string,IDictionaryTable>(GetDictionaryTable, SetDictionaryTable);
				}

				return this.dictionaryTableStore;
			}
		}

		/// <summary>
		/// Every dictionary-list name is rejected, whether it is read or assigned.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		#endregion
	}
}
