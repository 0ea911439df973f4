/*
 * Maps one row of a LINQ to SQL table that pairs a print form ID with a document subtype ID. It
 * also exposes the row as a change-tracked, serializable, editable business object. Each of the
 * three long columns lives in its own EditableValue holder. Property setters raise
 * PropertyChanging before a write and PropertyChanged after it, and only when the holder reports a
 * different value. Change tracking, edit sessions, cloning, equality, hashing and serialization
 * each fan out over the same three holders. Class metadata is rebuilt on every request by
 * StaticClassDescriptor and by GetDescriptorByID for ID 164, and both are exported for MEF
 * composition.
 */
using System;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics;
using System.Reflection;
using Ultima;
using Ultima.Utils;
using Ultima.Data;
using Ultima.Metadata;
using Ultima.EditableObjects;
using Ultima.Queries;
using Ultima.Localization;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata {
	/// <summary>
	/// Print forms for document subtypes.
	/// </summary>
	/// <kernel>
	/// <TableName>KERNEL.PF_TO_DOC_SUBTYPES
	/// </TableName>
	/// <MapObjectName>KERNEL.VPF_TO_DOC_SUBTYPES
	/// </MapObjectName>
	/// <SequenceName>KERNEL.OBJECTS_SEQ
	/// </SequenceName>
	/// <EntityGuid>7ddca8f5-40eb-1fec-f0d3-dec7d1370011
	/// </EntityGuid>
	/// <Kernel>true
	/// </Kernel>
	/// <Cache>false
	/// </Cache>
	/// <Small>false
	/// </Small>
	/// </kernel>
	[global::System.Data.Linq.Mapping.TableAttribute(Name = "KERNEL.VPF_TO_DOC_SUBTYPES")]
	[LocalizedDisplayName(typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype")]
	[Serializable]
	public class PrintFormToDocumentSubtype : global::Ultima.IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintFormToDocumentSubtype> {
		/// <summary>
		/// Primary-key holder, created without an initial value, unlike the two foreign-key
		/// holders, which start at -1.
		/// </summary>
		private EditableValue<long> idValue;
		
		/// <summary>
		/// The column name is the idPropertyName constant, so for this column the property name and
		/// the database column name are the same string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name = idPropertyName, CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_ID")]
		public long ID {
			get { return idValue.Value; }
			set {
				// Events fire only when the holder reports a different value, so assigning the
				// current ID again raises nothing. Changing runs before the write, so its handlers
				// still read the old value.
				if (idValue.NotEqualsTo(value)) {
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Holder for PRINT_FORM_OBJ_ID; the default constructor sets it to -1, matching the "-1"
		/// DefaultValue advertised in the descriptors.
		/// </summary>
		private EditableValue<long> printFormIDValue;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name = "PRINT_FORM_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_PrintFormID")]
		public long PrintFormID {
			get { return printFormIDValue.Value; }
			set {
				// Same guarded pattern as ID: no events and no write when the new value equals the
				// held one.
				if (printFormIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(printFormIDPropertyChangingArgs);
					printFormIDValue.Value = value;
					OnPropertyChanged(printFormIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Holder for DOC_SUBTYPE_OBJ_ID, also -1 after default construction.
		/// </summary>
		private EditableValue<long> documentSubtypeIDValue;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DOC_SUBTYPE_OBJ_ID", CanBeNull = false)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_DocumentSubtypeID")]
		public long DocumentSubtypeID {
			get { return documentSubtypeIDValue.Value; }
			set {
				if (documentSubtypeIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(documentSubtypeIDPropertyChangingArgs);
					documentSubtypeIDValue.Value = value;
					OnPropertyChanged(documentSubtypeIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Navigation property joined on PrintFormID = PrintForm.ID. It is a plain auto-property,
		/// so assigning it neither updates PrintFormID nor raises any event, and both must be kept
		/// in step by hand.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "PrintFormID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_PrintForm")]
		public PrintForm PrintForm { get; set; }
		
		/// <summary>
		/// Joined on DocumentSubtypeID = DocumentSubtype.ID; like PrintForm, setting it leaves the
		/// key column and change tracking untouched.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "DocumentSubtypeID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype), "Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_DocumentSubtype")]
		public DocumentSubtype DocumentSubtype { get; set; }
		
		/// <summary>
		/// Per-column dirty flags read straight from each holder; IsPropertyChanged dispatches to
		/// these three by name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { 
			get { return idValue.IsChanged; } 
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPrintFormIDChanged { 
			get { return printFormIDValue.IsChanged; } 
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDocumentSubtypeIDChanged { 
			get { return documentSubtypeIDValue.IsChanged; } 
		}
		
		/// <summary>
		/// After this runs, ID holds the holder's default while both foreign keys hold -1, the same
		/// defaults the descriptors publish.
		/// </summary>
		public PrintFormToDocumentSubtype() {
			this.idValue = new EditableValue<long>();
			this.printFormIDValue = new EditableValue<long>(-1);
			this.documentSubtypeIDValue = new EditableValue<long>(-1);
		}
		
		/// <summary>
		/// Runs the default constructor first, so a null source yields a fresh default record
		/// instead of throwing. Only the three holders are copied; navigation objects, Saved,
		/// Initialized and event subscribers are not carried over.
		/// </summary>
		public PrintFormToDocumentSubtype(PrintFormToDocumentSubtype other) : this() {
			if (other != null) {
				this.idValue = new EditableValue<long>(other.idValue);
				this.printFormIDValue = new EditableValue<long>(other.printFormIDValue);
				this.documentSubtypeIDValue = new EditableValue<long>(other.documentSubtypeIDValue);
			}
		}
		
		/// <summary>
		/// Pairs with GetObjectData: it reads the same "S" and "I" keys, then each holder from one
		/// shared SerializationInfo. The key names and the indices 0, 1 and 2 must match the writer
		/// exactly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected PrintFormToDocumentSubtype(SerializationInfo info, StreamingContext context) {
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The second StreamingContext argument is all that tells the three holders apart in
			// the shared info, so each holder must use the same index on write and on read.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			printFormIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			documentSubtypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			// Navigation objects travel with the record, so they must themselves be serializable;
			// a null reference comes back as null.
			this.PrintForm = (PrintForm)info.GetValue("PrintForm", typeof(PrintForm));
			this.DocumentSubtype = (DocumentSubtype)info.GetValue("DocumentSubtype", typeof(DocumentSubtype));
		}
		
		/// <summary>
		/// Event handlers and the two lazily built table stores are not written, so after
		/// deserialization the stores are rebuilt on first access and no subscribers remain.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			printFormIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			documentSubtypeIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			info.AddValue("PrintForm", this.PrintForm);
			info.AddValue("DocumentSubtype", this.DocumentSubtype);
		}
		
		/// <summary>
		/// Goes through the copy constructor, so the clone carries key values and holder state but
		/// no navigation objects or flags.
		/// </summary>
		object ICloneable.Clone() {
			return new PrintFormToDocumentSubtype(this);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges() {
			// Does nothing when no column is dirty. Otherwise it announces a change to all
			// properties, using a null property name, both before and after reverting every
			// holder.
			if (IsChanged) {
				this.OnPropertyChanging(PrintFormToDocumentSubtype.allPropertiesChangingArgs);
				
				idValue.RejectChanges();
				printFormIDValue.RejectChanges();
				documentSubtypeIDValue.RejectChanges();
				
				this.OnPropertyChanged(PrintFormToDocumentSubtype.allPropertiesChangedArgs);
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges() {
			// Same shape as RejectChanges, but each holder commits its current value instead of
			// reverting it.
			if (IsChanged) {
				OnPropertyChanging(PrintFormToDocumentSubtype.allPropertiesChangingArgs);
				
				idValue.AcceptChanges();
				printFormIDValue.AcceptChanges();
				documentSubtypeIDValue.AcceptChanges();
				
				OnPropertyChanged(PrintFormToDocumentSubtype.allPropertiesChangedArgs);
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged {
			get {
				// The non-short-circuit | evaluates all three flags; the result is true when any
				// holder reports a change.
				return ( 
					this.idValue.IsChanged | this.printFormIDValue.IsChanged | this.documentSubtypeIDValue.IsChanged) != false;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit() {
			// Forwards to every holder in a fixed order. These three edit methods raise no
			// PropertyChanging or PropertyChanged themselves, so bound views are not notified when
			// CancelEdit restores values.
			this.idValue.BeginEdit();
			this.printFormIDValue.BeginEdit();
			this.documentSubtypeIDValue.BeginEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit() {
			this.idValue.CancelEdit();
			this.printFormIDValue.CancelEdit();
			this.documentSubtypeIDValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit() {
			this.idValue.EndEdit();
			this.printFormIDValue.EndEdit();
			this.documentSubtypeIDValue.EndEdit();
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises the event only when at least one handler is attached; the same applies to
		/// OnPropertyChanging.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args) {
			if (this.PropertyChanged != null){
				this.PropertyChanged(this, args);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		private void OnPropertyChanging(PropertyChangingEventArgs args) {
			if (this.PropertyChanging != null){
				this.PropertyChanging(this, args);
			}
		}
		
		/// <summary>
		/// Serialized under "S"; AcceptChanges, RejectChanges and the edit methods never touch it,
		/// only its setter and deserialization do.
		/// </summary>
		private bool saved;
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved {
			get { return this.saved; }
			set { this.saved = value; }
		}
		
		/// <summary>
		/// Reachable only through the explicit IEntity.Initialized member and serialized under "I".
		/// </summary>
		private bool initialized;
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized {
			get { return this.initialized; }
			set { this.initialized = value; }
		}
		
		/// <summary>
		/// Covers only the three key columns, not the navigation properties; any other name throws
		/// ArgumentOutOfRangeException. Writes go straight to the holders, skipping the public
		/// setters' equality check and events.
		/// </summary>
		public object this[string propertyName] {
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}
		
		/// <summary>
		/// Names are matched case-sensitively against the three constants, so "printFormID" throws
		/// rather than matching PrintFormID.
		/// </summary>
		public bool IsPropertyChanged(string propertyName) {
			switch(propertyName) {
				case idPropertyName:
					return IsIDChanged;
				case printFormIDPropertyName:
					return IsPrintFormIDChanged;
				case documentSubtypeIDPropertyName:
					return IsDocumentSubtypeIDChanged;
			}
			
			throw new ArgumentOutOfRangeException("propertyName");
		}
		
		/// <summary>
		/// Returns the value boxed as long, whatever the holder's dirty state.
		/// </summary>
		private object GetPropertyValue(string propertyName) {
			switch(propertyName) {
				case idPropertyName:
					return this.idValue.Value;
				case printFormIDPropertyName:
					return this.printFormIDValue.Value;
				case documentSubtypeIDPropertyName:
					return this.documentSubtypeIDValue.Value;
			}

			throw new ArgumentOutOfRangeException("propertyName");
		}
		
		/// <summary>
		/// Each (long) cast unboxes, so the value must be a boxed long. A boxed int such as 5
		/// throws InvalidCastException, and null throws NullReferenceException.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value) {
			switch(propertyName) {
				case idPropertyName:
					this.idValue.Value = (long) value;
					break;
				case printFormIDPropertyName:
					this.printFormIDValue.Value = (long) value;
					break;
				case documentSubtypeIDPropertyName:
					this.documentSubtypeIDValue.Value = (long) value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// The as-cast turns any non-record argument into null, which the typed overload answers
		/// with false.
		/// </summary>
		public override bool Equals(object other) {
			return this.Equals(other as PrintFormToDocumentSubtype);
		}
		
		/// <summary>
		/// Compares only the three holders, using their own Equals; navigation properties, Saved
		/// and Initialized play no part.
		/// </summary>
		public bool Equals(PrintFormToDocumentSubtype other) {
			if (other == null) return false;
			
			if (!other.idValue.Equals(this.idValue)) return false;
			if (!other.printFormIDValue.Equals(this.printFormIDValue)) return false;
			if (!other.documentSubtypeIDValue.Equals(this.documentSubtypeIDValue)) return false;
			return true;
		}
		
		/// <summary>
		/// XORs a fixed seed with each holder's hash. The result depends on mutable values, so
		/// changing a key while the record is stored in a hash set or used as a dictionary key
		/// leaves it under the old hash.
		/// </summary>
		public override int GetHashCode() {
			int tableHashSeed = 19088743;
			int hash = tableHashSeed;
			hash ^= this.idValue.GetHashCode();
			hash ^= this.printFormIDValue.GetHashCode();
			hash ^= this.documentSubtypeIDValue.GetHashCode();
			return hash;
		}
		
		/// <summary>
		/// Returns the static descriptor, so every read builds a new descriptor object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor {
			get { return StaticClassDescriptor; }
		}
		
		/// <summary>
		/// Exported under "AllDescriptors" so a MEF container can collect it. It builds the same
		/// content as case 164 in GetDescriptorByID independently, so any change here needs the
		/// same change there.
		/// </summary>
		[Export("AllDescriptors"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor {
			get {
				DictionaryDescriptor result = new DictionaryDescriptor();
				// 164 is the only ID that GetDescriptorByID answers to.
				result.ID = 164;
				result.Name = "PrintFormToDocumentSubtype";
				result.Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype");
				result.Type = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype);
				result.ImplementedInterfaces = new List<string> { "IDictionaryRecord", };
				result.TableName = "KERNEL.PF_TO_DOC_SUBTYPES";
				result.MapObjectName = "KERNEL.VPF_TO_DOC_SUBTYPES";
				result.SequenceName = "KERNEL.OBJECTS_SEQ";
				result.Comments = "Print forms for document subtypes.";
				result.Guid = new Guid("7ddca8f5-40eb-1fec-f0d3-dec7d1370011");
				result.DisplayFormat = ValueDisplayFormat;
				result.IsCached = false;
				result.IsSmall = false;
				result.IsKernel = true;
				result.TransparentTranslation = false;
				result.NotificationEnabled = false;
				result.DefaultSearchProperty = null;
				result.ParentProperty = string.Empty;
				// All three key columns are offered as filter properties.
				result.FilterProperties = new List<string> { idPropertyName, printFormIDPropertyName, documentSubtypeIDPropertyName, };
		
				result.IconName = null;
				result.LargeIconName = null;
				result.Icon = null;
				result.LargeIcon = null;
				
				// Only the ID descriptor has an empty DefaultValue; both foreign keys use "-1",
				// matching the constructor.
				List<DictionaryPropertyDescriptor> properties = new List<DictionaryPropertyDescriptor>();
				properties.Add(
					new DictionaryPropertyDescriptor { 
						ID = 0,
						Name = idPropertyName,
						Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_ID"),
						Type = PropertyTypes.Long,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					});
				properties.Add(
					new DictionaryPropertyDescriptor { 
						ID = 0,
						Name = printFormIDPropertyName,
						Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_PrintFormID"),
						Type = PropertyTypes.Long,
						ColumnName = "PRINT_FORM_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Print form identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					});
				properties.Add(
					new DictionaryPropertyDescriptor { 
						ID = 0,
						Name = documentSubtypeIDPropertyName,
						Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_DocumentSubtypeID"),
						Type = PropertyTypes.Long,
						ColumnName = "DOC_SUBTYPE_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Document subtype identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					});
				result.Properties = properties;
				
				// Each reference names its local key through ThisKey. The target descriptor comes
				// from a lambda, so PrintForm's and DocumentSubtype's descriptors are built only
				// when GetClassDescriptor is invoked.
				List<DictionaryReferenceDescriptor> references = new List<DictionaryReferenceDescriptor>();
				references.Add(
					new DictionaryReferenceDescriptor {
						ID = 0,
						Name = "PrintForm",
						Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_PrintForm"),
						Type = "PrintForm",
						ThisKey = printFormIDPropertyName,
						Comments = "Print form.",
						GetClassDescriptor = () => PrintForm.StaticClassDescriptor
					});
				references.Add(
					new DictionaryReferenceDescriptor {
						ID = 0,
						Name = "DocumentSubtype",
						Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_DocumentSubtype"),
						Type = "DocumentSubtype",
						ThisKey = documentSubtypeIDPropertyName,
						Comments = "Document subtype.",
						GetClassDescriptor = () => DocumentSubtype.StaticClassDescriptor
					});
				result.References = references;
				
				// Lookup entries reuse the three property names, with captions taken from resource
				// keys that carry a "_Lookup__" infix.
				List<LookupPropertyDescriptor> lookupProperties = new List<LookupPropertyDescriptor>();
				lookupProperties.Add(
					new LookupPropertyDescriptor { 
						ID = 0, 
						Name = idPropertyName, 
						Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_Lookup__ID"), 
						Comments = null, 
					});
				lookupProperties.Add(
					new LookupPropertyDescriptor { 
						ID = 0, 
						Name = printFormIDPropertyName, 
						Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_Lookup__PrintFormID"), 
						Comments = null, 
					});
				lookupProperties.Add(
					new LookupPropertyDescriptor { 
						ID = 0, 
						Name = documentSubtypeIDPropertyName, 
						Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_Lookup__DocumentSubtypeID"), 
						Comments = null, 
					});
				result.LookupProperties = lookupProperties;
				
				return result;
			}
		}
		
		/// <summary>
		/// Exported as "DescriptorLocator". It returns a newly built descriptor for ID 164 and null
		/// for any other ID.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id) {
			switch (id) {
				case 164:
					{
						DictionaryDescriptor result = new DictionaryDescriptor();
						result.ID = 164;
						result.Name = "PrintFormToDocumentSubtype";
						result.Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype");
						result.Type = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype);
						result.ImplementedInterfaces = new List<string> { "IDictionaryRecord", };
						result.TableName = "KERNEL.PF_TO_DOC_SUBTYPES";
						result.MapObjectName = "KERNEL.VPF_TO_DOC_SUBTYPES";
						result.SequenceName = "KERNEL.OBJECTS_SEQ";
						result.Comments = "Print forms for document subtypes.";
						result.Guid = new Guid("7ddca8f5-40eb-1fec-f0d3-dec7d1370011");
						result.DisplayFormat = ValueDisplayFormat;
						result.IsCached = false;
						result.IsSmall = false;
						result.IsKernel = true;
						result.TransparentTranslation = false;
						result.NotificationEnabled = false;
						result.DefaultSearchProperty = null;
						result.ParentProperty = string.Empty;
						result.FilterProperties = new List<string> { idPropertyName, printFormIDPropertyName, documentSubtypeIDPropertyName, };
				
						result.IconName = null;
						result.LargeIconName = null;
						result.Icon = null;
						result.LargeIcon = null;
						
						List<DictionaryPropertyDescriptor> properties = new List<DictionaryPropertyDescriptor>();
						properties.Add(
							new DictionaryPropertyDescriptor { 
								ID = 0,
								Name = idPropertyName,
								Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_ID"),
								Type = PropertyTypes.Long,
								ColumnName = idPropertyName,
								DefaultValue = string.Empty,
								Comments = "Identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							});
						properties.Add(
							new DictionaryPropertyDescriptor { 
								ID = 0,
								Name = printFormIDPropertyName,
								Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_PrintFormID"),
								Type = PropertyTypes.Long,
								ColumnName = "PRINT_FORM_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Print form identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							});
						properties.Add(
							new DictionaryPropertyDescriptor { 
								ID = 0,
								Name = documentSubtypeIDPropertyName,
								Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_DocumentSubtypeID"),
								Type = PropertyTypes.Long,
								ColumnName = "DOC_SUBTYPE_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Document subtype identity.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							});
						result.Properties = properties;
						
						List<DictionaryReferenceDescriptor> references = new List<DictionaryReferenceDescriptor>();
						references.Add(
							new DictionaryReferenceDescriptor {
								ID = 0,
								Name = "PrintForm",
								Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_PrintForm"),
								Type = "PrintForm",
								ThisKey = printFormIDPropertyName,
								Comments = "Print form.",
								GetClassDescriptor = () => PrintForm.StaticClassDescriptor
							});
						references.Add(
							new DictionaryReferenceDescriptor {
								ID = 0,
								Name = "DocumentSubtype",
								Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_DocumentSubtype"),
								Type = "DocumentSubtype",
								ThisKey = documentSubtypeIDPropertyName,
								Comments = "Document subtype.",
								GetClassDescriptor = () => DocumentSubtype.StaticClassDescriptor
							});
						result.References = references;
						
						List<LookupPropertyDescriptor> lookupProperties = new List<LookupPropertyDescriptor>();
						lookupProperties.Add(
							new LookupPropertyDescriptor { 
								ID = 0, 
								Name = idPropertyName, 
								Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_Lookup__ID"), 
								Comments = null, 
							});
						lookupProperties.Add(
							new LookupPropertyDescriptor { 
								ID = 0, 
								Name = printFormIDPropertyName, 
								Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_Lookup__PrintFormID"), 
								Comments = null, 
							});
						lookupProperties.Add(
							new LookupPropertyDescriptor { 
								ID = 0, 
								Name = documentSubtypeIDPropertyName, 
								Caption = typeof(global::Ultima.Metadata.PrintFormToDocumentSubtype).Assembly.GetString("Ultima.Metadata.Classes.Resources", "PrintFormToDocumentSubtype_Lookup__DocumentSubtypeID"), 
								Comments = null, 
							});
						result.LookupProperties = lookupProperties;
						
						return result;
					}
			}
			// Reached for every ID other than 164.
			return null;
		}
		
		/// <summary>
		/// Passes ValueDisplayFormat to FormatWith. A FormatException is written to Trace and
		/// turned into a message string, so that failure does not escape ToString.
		/// </summary>
		public override string ToString() {
			try {
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (global::System.FormatException ex) {
				Trace.WriteLine(ex.ToString());
				return "PrintFormToDocumentSubtype.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		
		/// <summary>
		/// Lazily creates one KeyValueStore wired to GetLinkTable and SetLinkTable and caches it in
		/// linkTableStore, so later reads return the same store.
		/// </summary>
		IKeyValueStore<string, global::Ultima.ILinkTable> IDictionaryRecord.LinkTables {
			get { return linkTableStore ?? (linkTableStore = new global::Ultima.EditableObjects.KeyValueStore<string, global::Ultima.ILinkTable>(GetLinkTable, SetLinkTable)); }
		}
		
		private KeyValueStore<string, global::Ultima.ILinkTable> linkTableStore;
		
		/// <summary>
		/// The switch has only a default branch, so every link-table name, read or written, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetLinkTable(string linkTableName, global::Ultima.ILinkTable linkTableRecords) {
			switch (linkTableName) {
			default:
				throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		
		private global::Ultima.ILinkTable GetLinkTable(string linkTableName) {
			switch (linkTableName) {
			default:
				throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		
		/// <summary>
		/// Built and cached the same way as LinkTables, but for dictionary tables.
		/// </summary>
		IKeyValueStore<string, global::Ultima.IDictionaryTable> IDictionaryRecord.DictionaryLists {
			get { return dictionaryTableStore ?? (dictionaryTableStore = new global::Ultima.EditableObjects.KeyValueStore<string, global::Ultima.IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}
		
		private KeyValueStore<string, global::Ultima.IDictionaryTable> dictionaryTableStore;
		
		/// <summary>
		/// As with link tables, any name throws, so this record exposes no dictionary lists.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, global::Ultima.IDictionaryTable dictionaryTableRecords) {
			switch (dictionaryTableName) {
			default:
				throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
			switch (dictionaryTableName) {
			default:
				throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		/// <summary>
		/// Event-argument instances are created once and reused for every notification of the
		/// matching property.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs printFormIDPropertyChangingArgs = new PropertyChangingEventArgs(printFormIDPropertyName);
		private static PropertyChangedEventArgs printFormIDPropertyChangedArgs = new PropertyChangedEventArgs(printFormIDPropertyName);
		private static PropertyChangingEventArgs documentSubtypeIDPropertyChangingArgs = new PropertyChangingEventArgs(documentSubtypeIDPropertyName);
		private static PropertyChangedEventArgs documentSubtypeIDPropertyChangedArgs = new PropertyChangedEventArgs(documentSubtypeIDPropertyName);
		/// <summary>
		/// A null property name is the INotifyPropertyChanged convention for "all properties";
		/// RejectChanges and AcceptChanges use this pair.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		/// <summary>
		/// These constants serve as switch labels in the indexer helpers, entries in descriptor and
		/// filter lists, event-argument names and, for ID, the column name; renaming one changes
		/// all of these at once.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string printFormIDPropertyName = "PrintFormID";
		private const string documentSubtypeIDPropertyName = "DocumentSubtypeID";
		/// <summary>
		/// Used by ToString and as DisplayFormat in both descriptor builders. The order lists
		/// DocumentSubtypeID before PrintFormID, unlike the column order.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {DocumentSubtypeID}, {PrintFormID}";
	}
}
