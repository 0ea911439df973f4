/*
 * Holds one row of the KERNEL.VERSION_TAGS table as an editable, change-tracked record with six
 * columns: ID, Name, IsBranch, VersionID, UserID and IsDraft. Each column lives in its own
 * EditableValue. Every group operation (change detection, accept, reject, edit transactions,
 * equality, hashing and serialization) is fanned out over those six values in the same fixed
 * order. Typed setters compare before writing and wrap the write in PropertyChanging and
 * PropertyChanged events, while the string-keyed indexer writes straight to the backing values.
 * Two static members build the same DictionaryDescriptor, which describes the table, columns,
 * references, lookups and named constants, and both are published through MEF exports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata {
	/// <summary>
	/// The LINQ to SQL Table attribute maps this class to KERNEL.VERSION_TAGS. Because it also
	/// implements ISerializable, binary serialization runs through GetObjectData and the protected
	/// constructor rather than field-by-field copying, so any new field must be added to both.
	/// </summary>
	[Serializable]
	[LocalizedDisplayNameAttribute(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag")]
	[Table(Name = "KERNEL.VERSION_TAGS")]
	public class VersionTag : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<VersionTag> {
		/// <summary>
		/// Display template with Name and VersionID placeholders. ToString formats with it and both
		/// descriptors publish it as DisplayFormat, so renaming either property means changing this
		/// string too.
		/// </summary>
		public const string ValueDisplayFormat = @"{Name}: #{VersionID}";

		/// <summary>
		/// Switch labels for IsPropertyChanged, GetPropertyValue and SetPropertyValue. Each must
		/// equal the public property name exactly, because the switches match case-sensitively and
		/// any other string throws ArgumentOutOfRangeException.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string isBranchPropertyName = "IsBranch";
		private const string versionIDPropertyName = "VersionID";
		private const string userIDPropertyName = "UserID";
		private const string isDraftPropertyName = "IsDraft";

		#region Constants
		/// <summary>
		/// Named key values published in the descriptor's Constants list as Default, Development,
		/// Test and Production; nothing else in this class reads them.
		/// </summary>
		public static class Constants {
			public const long Default = 1;
			public const long Development = 2;
			public const long Test = 3;
			public const long Production = 4;
		}

		#endregion

		/// <summary>
		/// Backing store for each column. The getters read Value, the IsXChanged properties read
		/// IsChanged, and the group methods call each one in turn, so a new column needs an entry
		/// in every one of those lists.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<string> nameValue;
		private EditableValue<bool> isBranchValue;
		private EditableValue<long> versionIDValue;
		private EditableValue<System.Nullable<long>> userIDValue;
		private EditableValue<bool> isDraftValue;

		/// <summary>
		/// Flag exposed as Saved; only its setter and the deserializing constructor assign it, and
		/// it is serialized under key S.
		/// </summary>
		private bool saved;
		/// <summary>
		/// Exposed only through the explicit IEntity.Initialized implementation and serialized
		/// under key I.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// Primary key column. Like every typed setter below, assigning a value that NotEqualsTo
		/// reports as equal does nothing; otherwise PropertyChanging fires before the write and
		/// PropertyChanged after it, both with the cached static args for this property. Example:
		/// with ID 5, setting 5 again raises no events, while setting 6 raises Changing while ID
		/// still reads 5, then Changed once it reads 6.
		/// </summary>
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag_ID")]
		[Browsable(true)]
		public long ID {
			get { return idValue.Value; }
			set {
				if (idValue.NotEqualsTo(value)) {
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Required NAME column. It is also the default search property and the first lookup
		/// property in the descriptors.
		/// </summary>
		[Column(Name = "NAME", CanBeNull = false)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag_Name")]
		[Browsable(true)]
		public string Name {
			get { return nameValue.Value; }
			set {
				if (nameValue.NotEqualsTo(value)) {
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// IS_BRANCH column. The default constructor starts it at false, matching the descriptor's
		/// DefaultValue of false.
		/// </summary>
		[Column(Name = "IS_BRANCH", CanBeNull = false)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag_IsBranch")]
		[Browsable(true)]
		public bool IsBranch {
			get { return isBranchValue.Value; }
			set {
				if (isBranchValue.NotEqualsTo(value)) {
					OnPropertyChanging(isBranchPropertyChangingArgs);
					isBranchValue.Value = value;
					OnPropertyChanged(isBranchPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Key for the Version association's ID. The default constructor starts it at -1, matching
		/// the descriptor's DefaultValue of -1.
		/// </summary>
		[Column(Name = "VERSION_ID", CanBeNull = false)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag_VersionID")]
		[Browsable(true)]
		public long VersionID {
			get { return versionIDValue.Value; }
			set {
				if (versionIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(versionIDPropertyChangingArgs);
					versionIDValue.Value = value;
					OnPropertyChanged(versionIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The only nullable column (CanBeNull true, IsRequired false). Because its type is long?,
		/// the indexer setter accepts null for it, unlike the other value-typed columns.
		/// </summary>
		[Column(Name = "USER_ID", CanBeNull = true)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag_UserID")]
		[Browsable(true)]
		public System.Nullable<long> UserID {
			get { return userIDValue.Value; }
			set {
				if (userIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(userIDPropertyChangingArgs);
					userIDValue.Value = value;
					OnPropertyChanged(userIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// IS_DRAFT column, which starts at false like IsBranch.
		/// </summary>
		[Column(Name = "IS_DRAFT", CanBeNull = false)]
		[LocalizedDisplayName(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag_IsDraft")]
		[Browsable(true)]
		public bool IsDraft {
			get { return isDraftValue.Value; }
			set {
				if (isDraftValue.NotEqualsTo(value)) {
					OnPropertyChanging(isDraftPropertyChangingArgs);
					isDraftValue.Value = value;
					OnPropertyChanged(isDraftPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Association objects are plain fields outside the EditableValue scheme. Setting Version
		/// does not update VersionID, raises no events, and is not seen by IsChanged, AcceptChanges
		/// or RejectChanges; of the group operations, only serialization carries it along.
		/// </summary>
		private Ultima.Metadata.Version version;
		[LocalizedDisplayName(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag_Version")]
		[Association(IsForeignKey = true, ThisKey = @"VersionID", OtherKey = @"ID")]
		public Ultima.Metadata.Version Version {
			get {
				return version;
			}
			set {
				version = value;
			}
		}

		/// <summary>
		/// Handled the same way as Version, joined through UserID; the User.Name lookup property
		/// names a property of this reference.
		/// </summary>
		private Ultima.Metadata.User user;
		[LocalizedDisplayName(typeof(Ultima.Metadata.VersionTag), "Ultima.Metadata.Classes.Resources", "VersionTag_User")]
		[Association(IsForeignKey = true, ThisKey = @"UserID", OtherKey = @"ID")]
		public Ultima.Metadata.User User {
			get {
				return user;
			}
			set {
				user = value;
			}
		}


		/// <summary>
		/// Per-column change flags, each forwarding EditableValue.IsChanged. IsPropertyChanged maps
		/// property names onto these, and IsChanged ORs the same six flags together.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged {
			get { return idValue.IsChanged; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged {
			get { return nameValue.IsChanged; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIsBranchChanged {
			get { return isBranchValue.IsChanged; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsVersionIDChanged {
			get { return versionIDValue.IsChanged; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsUserIDChanged {
			get { return userIDValue.IsChanged; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIsDraftChanged {
			get { return isDraftValue.IsChanged; }
		}

		#region Constructors
		/// <summary>
		/// ID, Name and UserID take EditableValue's parameterless default, while IsBranch, IsDraft
		/// and VersionID get explicit starting values that the descriptors repeat as DefaultValue.
		/// </summary>
		public VersionTag() {
			this.idValue = new EditableValue<long>();
			this.nameValue = new EditableValue<string>();
			this.isBranchValue = new EditableValue<bool>(false);
			this.versionIDValue = new EditableValue<long>(-1);
			this.userIDValue = new EditableValue<System.Nullable<long>>();
			this.isDraftValue = new EditableValue<bool>(false);
		}

		/// <summary>
		/// Copy constructor used by ICloneable.Clone. It runs the default constructor first, so a
		/// null argument yields a default record instead of throwing. Only the six EditableValue
		/// fields are rebuilt from the source; saved and initialized stay false and Version and
		/// User stay null in the copy.
		/// </summary>
		public VersionTag(VersionTag other)
			: this() {
			if (other != null) {
				this.idValue = new EditableValue<long>(other.idValue);
				this.nameValue = new EditableValue<string>(other.nameValue);
				this.isBranchValue = new EditableValue<bool>(other.isBranchValue);
				this.versionIDValue = new EditableValue<long>(other.versionIDValue);
				this.userIDValue = new EditableValue<System.Nullable<long>>(other.userIDValue);
				this.isDraftValue = new EditableValue<bool>(other.isDraftValue);
			}
		}

		/// <summary>
		/// Deserialization counterpart of GetObjectData. It must read the same keys and pair each
		/// field with the same context index (0 to 5) that GetObjectData used for it, because all
		/// six values read from the one SerializationInfo and that index is the only argument that
		/// differs between the calls.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected VersionTag(SerializationInfo info, StreamingContext context) {
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			this.isBranchValue = new EditableValue<bool>(info, new StreamingContext(context.State, 2));
			this.versionIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
			this.userIDValue = new EditableValue<System.Nullable<long>>(info, new StreamingContext(context.State, 4));
			this.isDraftValue = new EditableValue<bool>(info, new StreamingContext(context.State, 5));
			// The association objects are stored whole, so Version and User must themselves be
			// serializable; a null reference round-trips as null.
			this.Version = (Ultima.Metadata.Version)info.GetValue("Version", typeof(Ultima.Metadata.Version));
			this.User = (Ultima.Metadata.User)info.GetValue("User", typeof(Ultima.Metadata.User));
		}
		#endregion

		/// <summary>
		/// Explicit interface implementation, reachable only through ISerializable. It writes the
		/// two flags, then each column with its context index, then the two association objects.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.isBranchValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.versionIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			this.userIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			this.isDraftValue.GetObjectData(info, new StreamingContext(context.State, 5));
			info.AddValue("Version", this.Version);
			info.AddValue("User", this.User);
		}


		/// <summary>
		/// Builds a new instance through the copy constructor, so the clone holds its own
		/// EditableValue objects but carries no association objects or flags.
		/// </summary>
		object ICloneable.Clone() {
			return new VersionTag(this);
		}

		/// <summary>
		/// Calls RejectChanges on all six values only when at least one has changed. A single
		/// PropertyChanging and PropertyChanged pair with a null property name then brackets the
		/// whole reset, the usual signal that every property may have changed. Example: if only
		/// Name was edited, listeners still get one null-named pair rather than a Name-specific
		/// one.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges() {
			if (this.IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.nameValue.RejectChanges();
				this.isBranchValue.RejectChanges();
				this.versionIDValue.RejectChanges();
				this.userIDValue.RejectChanges();
				this.isDraftValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Mirror of RejectChanges that commits the current state of each EditableValue; with
		/// nothing changed it returns without raising events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges() {
			if (this.IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				this.isBranchValue.AcceptChanges();
				this.versionIDValue.AcceptChanges();
				this.userIDValue.AcceptChanges();
				this.isDraftValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}


		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged {
			get {
				// The non-short-circuit | reads every column's flag. The result is the same as
				// with ||: true when any of the six values reports a change.
				return this.idValue.IsChanged | this.nameValue.IsChanged | this.isBranchValue.IsChanged | this.versionIDValue.IsChanged | this.userIDValue.IsChanged | this.isDraftValue.IsChanged;
			}
		}

		/// <summary>
		/// Starts an edit on all six values in field order. BeginEdit, CancelEdit and EndEdit raise
		/// no property events themselves, whatever the values do internally.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit() {
			this.idValue.BeginEdit();
			this.nameValue.BeginEdit();
			this.isBranchValue.BeginEdit();
			this.versionIDValue.BeginEdit();
			this.userIDValue.BeginEdit();
			this.isDraftValue.BeginEdit();
		}

		/// <summary>
		/// Forwards CancelEdit to each value in the same order as BeginEdit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit() {
			this.idValue.CancelEdit();
			this.nameValue.CancelEdit();
			this.isBranchValue.CancelEdit();
			this.versionIDValue.CancelEdit();
			this.userIDValue.CancelEdit();
			this.isDraftValue.CancelEdit();
		}

		/// <summary>
		/// Forwards EndEdit to each value, completing the IEditableObject contract together with
		/// BeginEdit and CancelEdit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit() {
			this.idValue.EndEdit();
			this.nameValue.EndEdit();
			this.isBranchValue.EndEdit();
			this.versionIDValue.EndEdit();
			this.userIDValue.EndEdit();
			this.isDraftValue.EndEdit();
		}


		#region INotifyPropertyChanged
		/// <summary>
		/// Single delegate holding all PropertyChanged subscribers. Only the CompareExchange calls
		/// in the accessors below assign it, each time with a newly combined or reduced delegate.
		/// </summary>
		private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
			add {
				System.ComponentModel.PropertyChangedEventHandler current, previous;
				current = this.propertyChangedHandler;
				// Lock-free subscribe: the loop builds the combined delegate from the value last
				// seen, and CompareExchange installs it only if the field still holds that value.
				// If another thread changed the field in between, CompareExchange returns the
				// newer value, which differs from previous, and the loop retries with it.
				// Concurrent subscriptions therefore cannot overwrite each other.
				do {
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(previous, value), current);
				} while (current != previous);
			}
			remove {
				System.ComponentModel.PropertyChangedEventHandler current, previous;
				current = this.propertyChangedHandler;
				do {
					previous = current;
					// Same retry loop using Delegate.Remove; removing a handler that is not
					// subscribed leaves the delegate unchanged.
					current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(previous, value), current);
				} while (current != previous);
			}
		}

		/// <summary>
		/// Raises PropertyChanged with this record as sender, but only when a handler is attached;
		/// with no subscribers a setter just writes the value.
		/// </summary>
		private void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args) {
			if (propertyChangedHandler != null) {
				propertyChangedHandler(this, args);
			}
		}
		#endregion

		#region INotifyPropertyChanging
		/// <summary>
		/// PropertyChanging subscribers, maintained with the same compare-and-swap loops as
		/// PropertyChanged.
		/// </summary>
		private System.ComponentModel.PropertyChangingEventHandler propertyChangingHandler;

		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging {
			add {
				System.ComponentModel.PropertyChangingEventHandler current, previous;
				current = this.propertyChangingHandler;
				do {
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangingHandler, (System.ComponentModel.PropertyChangingEventHandler)System.Delegate.Combine(previous, value), current);
				} while (current != previous);
			}
			remove {
				System.ComponentModel.PropertyChangingEventHandler current, previous;
				current = this.propertyChangingHandler;
				do {
					previous = current;
					current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangingHandler, (System.ComponentModel.PropertyChangingEventHandler)System.Delegate.Remove(previous, value), current);
				} while (current != previous);
			}
		}

		/// <summary>
		/// Event args are created once per property and shared by every instance and every raise,
		/// which avoids an allocation per setter call. The names here are separate literals and
		/// must also match the property names.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("ID");
		private static System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("ID");
		private static System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("Name");
		private static System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("Name");
		private static System.ComponentModel.PropertyChangingEventArgs isBranchPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("IsBranch");
		private static System.ComponentModel.PropertyChangedEventArgs isBranchPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("IsBranch");
		private static System.ComponentModel.PropertyChangingEventArgs versionIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("VersionID");
		private static System.ComponentModel.PropertyChangedEventArgs versionIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("VersionID");
		private static System.ComponentModel.PropertyChangingEventArgs userIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("UserID");
		private static System.ComponentModel.PropertyChangedEventArgs userIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("UserID");
		private static System.ComponentModel.PropertyChangingEventArgs isDraftPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs("IsDraft");
		private static System.ComponentModel.PropertyChangedEventArgs isDraftPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs("IsDraft");

		/// <summary>
		/// Args with a null property name, used by AcceptChanges and RejectChanges to report that
		/// all properties may have changed at once.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(null);
		private static System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(null);

		/// <summary>
		/// Setters raise this before the backing value changes, so handlers still read the old
		/// value through the getter.
		/// </summary>
		private void OnPropertyChanging(System.ComponentModel.PropertyChangingEventArgs args) {
			if (propertyChangingHandler != null) {
				propertyChangingHandler(this, args);
			}
		}
		#endregion

		/// <summary>
		/// Plain flag with no change tracking or events; it is not part of IsChanged, Equals or the
		/// clone.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved {
			get { return saved; }
			set { saved = value; }
		}

		/// <summary>
		/// Reachable only through an IEntity reference. Like Saved, it is carried through
		/// serialization but not through the copy constructor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized {
			get { return initialized; }
			set { initialized = value; }
		}

		/// <summary>
		/// String-keyed access to the six column values only; Version and User are not reachable
		/// here. The getter boxes value types, and the setter bypasses the typed setters' equality
		/// check and events.
		/// </summary>
		public object this[string propertyName] {
			get {
				return this.GetPropertyValue(propertyName);
			}
			set {
				this.SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// Maps a column name onto its IsXChanged property. Names match case-sensitively, so "id"
		/// or "Version" throws ArgumentOutOfRangeException.
		/// </summary>
		public bool IsPropertyChanged(string propertyName) {
			switch(propertyName) {
				case idPropertyName:
					return this.IsIDChanged;
				case namePropertyName:
					return this.IsNameChanged;
				case isBranchPropertyName:
					return this.IsIsBranchChanged;
				case versionIDPropertyName:
					return this.IsVersionIDChanged;
				case userIDPropertyName:
					return this.IsUserIDChanged;
				case isDraftPropertyName:
					return this.IsIsDraftChanged;
				default:
					throw new System.ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Reads Value directly from the backing EditableValue, the same value the public getters
		/// return. Value types come back boxed, and a UserID without a value boxes to null.
		/// </summary>
		private object GetPropertyValue(string propertyName) {
			switch(propertyName) {
				case idPropertyName:
					return idValue.Value;
				case namePropertyName:
					return nameValue.Value;
				case isBranchPropertyName:
					return isBranchValue.Value;
				case versionIDPropertyName:
					return versionIDValue.Value;
				case userIDPropertyName:
					return userIDValue.Value;
				case isDraftPropertyName:
					return isDraftValue.Value;
				default:
					throw new System.ArgumentOutOfRangeException("propertyName");
			}
		}
		/// <summary>
		/// Writes the backing value directly, so unlike the typed setters it skips the NotEqualsTo
		/// check and raises neither PropertyChanging nor PropertyChanged. The casts are unboxing
		/// conversions and need the exact boxed type: a boxed long works for ID, a boxed int such
		/// as 5 throws InvalidCastException, and null for a long or bool column throws
		/// NullReferenceException.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value) {
			switch(propertyName) {
				case idPropertyName:
					idValue.Value = (long)value;
					break;
				case namePropertyName:
					nameValue.Value = (string)value;
					break;
				case isBranchPropertyName:
					isBranchValue.Value = (bool)value;
					break;
				case versionIDPropertyName:
					versionIDValue.Value = (long)value;
					break;
				case userIDPropertyName:
					// The nullable cast accepts null as well as a boxed long, so this is the one
					// value-typed column that can be cleared through the indexer.
					userIDValue.Value = (System.Nullable<long>)value;
					break;
				case isDraftPropertyName:
					isDraftValue.Value = (bool)value;
					break;
				default:
					throw new System.ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// A null argument, or an object of another type, becomes null through as, and
		/// Equals(VersionTag) then returns false.
		/// </summary>
		public override bool Equals(object other) {
			return this.Equals(other as VersionTag);
		}

		/// <summary>
		/// Compares the six EditableValue fields in turn and stops at the first mismatch. Version,
		/// User, saved and initialized play no part, so two records with equal columns but
		/// different loaded associations are equal.
		/// </summary>
		public bool Equals(VersionTag other) {
			if (other == null)
				return false;
			if (!other.idValue.Equals(this.idValue))
				return false;
			if (!other.nameValue.Equals(this.nameValue))
				return false;
			if (!other.isBranchValue.Equals(this.isBranchValue))
				return false;
			if (!other.versionIDValue.Equals(this.versionIDValue))
				return false;
			if (!other.userIDValue.Equals(this.userIDValue))
				return false;
			if (!other.isDraftValue.Equals(this.isDraftValue))
				return false;
			return true;
		}

		/// <summary>
		/// XORs a fixed seed with the hash of each of the six fields that Equals compares, so
		/// associations and flags do not affect the result.
		/// </summary>
		public override int GetHashCode() {
			return 0x01234567
				^ idValue.GetHashCode()
				^ nameValue.GetHashCode()
				^ isBranchValue.GetHashCode()
				^ versionIDValue.GetHashCode()
				^ userIDValue.GetHashCode()
				^ isDraftValue.GetHashCode();
		}

		#region AllDescriptors
		/// <summary>
		/// Instance access to the static descriptor, so each call here also builds a fresh
		/// descriptor object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

		/// <summary>
		/// Exported to MEF under the contract name AllDescriptors. The getter builds a new
		/// DictionaryDescriptor on every access, including the resource lookups for captions and
		/// icons, so callers that read it repeatedly pay that cost each time. GetDescriptorByID
		/// repeats this whole object, so an edit to either one must be copied to the other.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor {
			get {
				// Icon and LargeIcon use as, so a resource that is not a System.Drawing.Image
				// yields null instead of an exception.
				return new DictionaryDescriptor {
					ID = 200,
					Name = "VersionTag",
					Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag"),
					Type = typeof(VersionTag),
					ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
					TableName = "KERNEL.VERSION_TAGS",
					SequenceName = "KERNEL.VERSION_TAGS_SEQ",
					MapObjectName = "KERNEL.VERSION_TAGS",
					Comments = "Metadata version tags.",
					Guid = new Guid("3fa70494-c203-dff2-8d2e-6ce268be7ba1"),
					DisplayFormat = VersionTag.ValueDisplayFormat,
					IsCached = false,
					IsSmall = true,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = "Name",
					ParentProperty = string.Empty,
					FilterProperties = new List<string> { "ID", "Name", "IsBranch", "VersionID", "UserID", "IsDraft" },
					IconName = "ClassIcons\\Tags.png",
					LargeIconName = "ClassIcons\\TagsLarge.png",
					Icon = ResourceHelper.GetObject(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_CmdIcon") as System.Drawing.Image,
					LargeIcon = ResourceHelper.GetObject(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_LargeCmdIcon") as System.Drawing.Image,
					Properties = new List<DictionaryPropertyDescriptor> {
						new DictionaryPropertyDescriptor {
							// IsRequired follows CanBeNull on the Column attributes, with UserID
							// the only optional entry. The DefaultValue strings "false" and "-1"
							// match the constructor's starting values for the booleans and
							// VersionID.
							ID = 0,
							Name = "ID",
							Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_ID"),
							Type = PropertyTypes.Integer,
							ColumnName = "ID",
							DefaultValue = @"",
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = "Name",
							Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = @"",
							Comments = @"Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = "IsBranch",
							Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_IsBranch"),
							Type = PropertyTypes.Boolean,
							ColumnName = "IS_BRANCH",
							DefaultValue = @"false",
							Comments = @"Branch tag.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = "VersionID",
							Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_VersionID"),
							Type = PropertyTypes.Integer,
							ColumnName = "VERSION_ID",
							DefaultValue = @"-1",
							Comments = @"Version identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = "UserID",
							Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_UserID"),
							Type = PropertyTypes.Integer,
							ColumnName = "USER_ID",
							DefaultValue = @"",
							Comments = @"Owner user identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = "IsDraft",
							Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_IsDraft"),
							Type = PropertyTypes.Boolean,
							ColumnName = "IS_DRAFT",
							DefaultValue = @"false",
							Comments = @"Draft branch.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
				},
				References = new List<DictionaryReferenceDescriptor>() {
					new DictionaryReferenceDescriptor {
						// Each reference pairs an association with its key column and defers the
						// target's descriptor to a lambda, so the Version and User descriptors are
						// built only when GetClassDescriptor is invoked.
						ID = 0,
						Name = "Version",
						Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Version"),
						Type = "Version",
						ThisKey = "VersionID",
						Comments = @"Version.",
						GetClassDescriptor = () => Ultima.Metadata.Version.StaticClassDescriptor,

					},
					new DictionaryReferenceDescriptor {
						ID = 0,
						Name = "User",
						Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_User"),
						Type = "User",
						ThisKey = "UserID",
						Comments = @"Owner user.",
						GetClassDescriptor = () => Ultima.Metadata.User.StaticClassDescriptor,

					},
				},
				LookupProperties = new List<LookupPropertyDescriptor> {
					new LookupPropertyDescriptor{
						// Lookup entries name properties for lookups. User.Name names a property
						// of the User reference rather than a column of this table.
						ID=0,
						Name = "Name",
						Caption =  ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Lookup__Name"),
						Comments = null,
					},
					new LookupPropertyDescriptor{
						ID=0,
						Name = "IsBranch",
						Caption =  ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Lookup__IsBranch"),
						Comments = null,
					},
					new LookupPropertyDescriptor{
						ID=0,
						Name = "VersionID",
						Caption =  ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Lookup__VersionID"),
						Comments = null,
					},
					new LookupPropertyDescriptor{
						ID=0,
						Name = "User.Name",
						Caption =  ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Lookup__User__Name"),
						Comments = null,
					},
				},
				Constants = new List<DictionaryConstantDescriptor>{
					new DictionaryConstantDescriptor {
						// Publishes the four Constants values together with their names and
						// comments.
						ID=0,
						Name = "Default",
						Comments = "Default branch",
						Value = VersionTag.Constants.Default,
					},
					new DictionaryConstantDescriptor {
						ID=0,
						Name= "Development",
						Comments = "Development tag",
						Value = VersionTag.Constants.Development,
					},
					new DictionaryConstantDescriptor {
						ID=0,
						Name= "Test",
						Comments = "Test tag",
						Value = VersionTag.Constants.Test,
					},
					new DictionaryConstantDescriptor {
						ID=0,
						Name= "Production",
						Comments = "Production tag",
						Value = VersionTag.Constants.Production,
					},
				},
			};
			}
		}

		/// <summary>
		/// Exported to MEF under DescriptorLocator as a method. It answers only for ID 200, the
		/// same ID StaticClassDescriptor uses, and returns a descriptor built from the same values.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id) {
			switch(id) {
				case 200:
					return new DictionaryDescriptor {
						ID = 200,
						Name = "VersionTag",
						Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag"),
						Type = typeof(VersionTag),
						ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
						TableName = "KERNEL.VERSION_TAGS",
						SequenceName = "KERNEL.VERSION_TAGS_SEQ",
						MapObjectName = "KERNEL.VERSION_TAGS",
						Comments = "Metadata version tags.",
						Guid = new Guid("3fa70494-c203-dff2-8d2e-6ce268be7ba1"),
						DisplayFormat = VersionTag.ValueDisplayFormat,
						IsCached = false,
						IsSmall = true,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = "Name",
						ParentProperty = string.Empty,
						FilterProperties = new List<string> { "ID", "Name", "IsBranch", "VersionID", "UserID", "IsDraft" },
						IconName = "ClassIcons\\Tags.png",
						LargeIconName = "ClassIcons\\TagsLarge.png",
						Icon = ResourceHelper.GetObject(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_CmdIcon") as System.Drawing.Image,
						LargeIcon = ResourceHelper.GetObject(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_LargeCmdIcon") as System.Drawing.Image,
						Properties = new List<DictionaryPropertyDescriptor> {
							new DictionaryPropertyDescriptor {
								ID = 0,
								Name = "ID",
								Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_ID"),
								Type = PropertyTypes.Integer,
								ColumnName = "ID",
								DefaultValue = @"",
								Comments = @"Identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor {
								ID = 0,
								Name = "Name",
								Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Name"),
								Type = PropertyTypes.String,
								ColumnName = "NAME",
								DefaultValue = @"",
								Comments = @"Name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor {
								ID = 0,
								Name = "IsBranch",
								Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_IsBranch"),
								Type = PropertyTypes.Boolean,
								ColumnName = "IS_BRANCH",
								DefaultValue = @"false",
								Comments = @"Branch tag.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor {
								ID = 0,
								Name = "VersionID",
								Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_VersionID"),
								Type = PropertyTypes.Integer,
								ColumnName = "VERSION_ID",
								DefaultValue = @"-1",
								Comments = @"Version identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor {
								ID = 0,
								Name = "UserID",
								Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_UserID"),
								Type = PropertyTypes.Integer,
								ColumnName = "USER_ID",
								DefaultValue = @"",
								Comments = @"Owner user identity.",
								StringSize = 0,
								IsRequired = false,
								IsTranslatable = false,
							},
							new DictionaryPropertyDescriptor {
								ID = 0,
								Name = "IsDraft",
								Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_IsDraft"),
								Type = PropertyTypes.Boolean,
								ColumnName = "IS_DRAFT",
								DefaultValue = @"false",
								Comments = @"Draft branch.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							},
					},
							References = new List<DictionaryReferenceDescriptor>() {
							new DictionaryReferenceDescriptor {
								ID = 0,
								Name = "Version",
								Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Version"),
								Type = "Version",
								ThisKey = "VersionID",
								Comments = @"Version.",
								GetClassDescriptor = () => Ultima.Metadata.Version.StaticClassDescriptor,

							},
							new DictionaryReferenceDescriptor {
								ID = 0,
								Name = "User",
								Caption = ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_User"),
								Type = "User",
								ThisKey = "UserID",
								Comments = @"Owner user.",
								GetClassDescriptor = () => Ultima.Metadata.User.StaticClassDescriptor,

							},
					},
					LookupProperties = new List<LookupPropertyDescriptor> {
					new LookupPropertyDescriptor{
						ID=0,
						Name = "Name",
						Caption =  ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Lookup__Name"),
						Comments = null,
					},
					new LookupPropertyDescriptor{
						ID=0,
						Name = "IsBranch",
						Caption =  ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Lookup__IsBranch"),
						Comments = null,
					},
					new LookupPropertyDescriptor{
						ID=0,
						Name = "VersionID",
						Caption =  ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Lookup__VersionID"),
						Comments = null,
					},
					new LookupPropertyDescriptor{
						ID=0,
						Name = "User.Name",
						Caption =  ResourceHelper.GetString(typeof(VersionTag).Assembly, "Ultima.Metadata.Classes.Resources", "VersionTag_Lookup__User__Name"),
						Comments = null,
					},
				},
					Constants = new List<DictionaryConstantDescriptor>{
					new DictionaryConstantDescriptor {
						ID=0,
						Name = "Default",
						Comments = "Default branch",
						Value = VersionTag.Constants.Default,
					},
					new DictionaryConstantDescriptor {
						ID=0,
						Name= "Development",
						Comments = "Development tag",
						Value = VersionTag.Constants.Development,
					},
					new DictionaryConstantDescriptor {
						ID=0,
						Name= "Test",
						Comments = "Test tag",
						Value = VersionTag.Constants.Test,
					},
					new DictionaryConstantDescriptor {
						ID=0,
						Name= "Production",
						Comments = "Production tag",
						Value = VersionTag.Constants.Production,
					},
				},
					};
			}
			// Any ID other than 200 returns null rather than throwing.
			return null;
		}

		#endregion

		/// <summary>
		/// Formats ValueDisplayFormat with the FormatWith extension, using this record as the
		/// source of placeholder values.
		/// </summary>
		public override string ToString() {
			try {
				return ValueDisplayFormat.FormatWith(this);
			} catch(FormatException e) {
				// Only FormatException is caught: it is written to Trace and a message string is
				// returned in place of the formatted text, while other exceptions still propagate.
				Trace.WriteLine(e.ToString());
				return "VersionTag.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}

		#region physical storage
		/// <summary>
		/// The store is created on first access and reused. It is handed the two private callbacks
		/// below, each of which throws ArgumentOutOfRangeException whatever name it is given.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables {
			get { return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable)); }
		}
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		private ILinkTable GetLinkTable(string linkTableName) {
			throw new ArgumentOutOfRangeException("linkTableName");
		}


		/// <summary>
		/// Same lazy pattern for dictionary lists; both callbacks throw ArgumentOutOfRangeException
		/// for any name.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists {
			get { return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable)); }
		}
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}


		/// <summary>
		/// Lazily filled caches behind LinkTables and DictionaryLists; they are not serialized,
		/// copied or compared.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore = null;
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore = null;

		#endregion

	}
}
