/*
 * Maps one row of the total calculation error view to an editable record that tracks changes,
 * holding eight column values in EditableValue wrappers plus three loosely held references to a
 * document and two totals. Typed property setters raise PropertyChanging and then PropertyChanged
 * around each real change, while the string indexer reads and writes the same wrappers by property
 * name. Accept, reject and the edit-session methods fan out to all eight wrappers in a fixed
 * order, and serialization writes and reads them under matching context indexes. Two descriptor
 * builders describe the same table, columns, references and lookups for the metadata layer; the
 * static one is exported under "AllDescriptors", and the id-based one under "DescriptorLocator"
 * answers only for id 211.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>%Total calculation errors.</summary>
	[Serializable]
	[Table(Name = "KERNEL.VTOTAL_CALC_ERRORS")]
	[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError")]
	public class TotalCalculationError : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<TotalCalculationError>
	{
		/// <summary>
		/// Property-name keys shared by the indexer switches, IsPropertyChanged and both descriptor
		/// builders; each must equal its property's exact, case-sensitive name, because the
		/// switches match on these strings and a mismatch sends a valid name to the default branch
		/// that throws.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string transactionDatePropertyName = "TransactionDate";
		private const string documentIDPropertyName = "DocumentID";
		private const string descriptionPropertyName = "Description";
		private const string incomeTotalIDPropertyName = "IncomeTotalID";
		private const string outcomeTotalIDPropertyName = "OutcomeTotalID";
		private const string deltaNoPropertyName = "DeltaNo";
		private const string deltaSubNoPropertyName = "DeltaSubNo";

		/// <summary>
		/// One wrapper per mapped column; every accept, reject, edit-session, equality, hash and
		/// serialization method walks these eight fields, so a new column must be added to each of
		/// those places.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<DateTime> transactionDateValue;
		private EditableValue<long> documentIDValue;
		private EditableValue<string> descriptionValue;
		private EditableValue<long> incomeTotalIDValue;
		private EditableValue<long> outcomeTotalIDValue;
		private EditableValue<long> deltaNoValue;
		private EditableValue<long> deltaSubNoValue;

		/// <summary>
		/// Entity flags exposed through Saved and IEntity.Initialized; the setters only store them,
		/// and serialization writes them under the keys "S" and "I".
		/// </summary>
		private bool saved;
		private bool initialized;
		/// <summary>
		/// Created lazily on the first read of LinkTables or DictionaryLists, and then reused;
		/// neither store is copied, compared or serialized.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		/// <summary>
		/// Reference objects are held independently of the matching id fields: assigning Document
		/// does not change DocumentID, and changing DocumentID does not clear Document, so callers
		/// must keep the pair consistent themselves.
		/// </summary>
		private Document documentObject;
		private Total incomeTotalObject;
		private Total outcomeTotalObject;

		/// <summary>
		/// Event args with a null property name, raised once around a whole accept or reject; under
		/// the INotifyPropertyChanged convention a null name tells listeners that every property
		/// may have changed.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#region Values

		/// <summary>
		/// Event args for each property are cached in static fields, so a setter does not allocate
		/// a new args object each time it raises an event.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

		/// <summary>
		/// Identity
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_ID")]
		[Browsable(true)]
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		public long ID
		{
			// Reads the current value held by the wrapper, which after BeginEdit may be an
			// uncommitted edit.
			get => idValue.Value;
			set
			{
				// Events fire only when NotEqualsTo reports a difference, so assigning the same
				// value twice raises nothing the second time; PropertyChanging is raised before
				// the store and PropertyChanged after it, so listeners can read the old value
				// first and the new value second.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs transactionDatePropertyChangingArgs = new PropertyChangingEventArgs("TransactionDate");
		private static PropertyChangedEventArgs transactionDatePropertyChangedArgs = new PropertyChangedEventArgs("TransactionDate");

		/// <summary>
		/// Transaction date
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_TransactionDate")]
		[Browsable(true)]
		[Column(Name = "DT_PROCESS", CanBeNull = false)]
		public DateTime TransactionDate
		{
			get => transactionDateValue.Value;
			set
			{
				// Same notify-around-store pattern as ID; the DateTime comparison is left to the
				// wrapper's NotEqualsTo.
				if (transactionDateValue.NotEqualsTo(value))
				{
					OnPropertyChanging(transactionDatePropertyChangingArgs);
					transactionDateValue.Value = value;
					OnPropertyChanged(transactionDatePropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs documentIDPropertyChangingArgs = new PropertyChangingEventArgs("DocumentID");
		private static PropertyChangedEventArgs documentIDPropertyChangedArgs = new PropertyChangedEventArgs("DocumentID");

		/// <summary>
		/// Document ID
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DocumentID")]
		[Browsable(true)]
		[Column(Name = "DOCUMENT_ID", CanBeNull = false)]
		public long DocumentID
		{
			get => documentIDValue.Value;
			set
			{
				if (documentIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(documentIDPropertyChangingArgs);
					documentIDValue.Value = value;
					OnPropertyChanged(documentIDPropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs("Description");
		private static PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs("Description");

		/// <summary>
		/// Description
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Description")]
		[Browsable(true)]
		[Column(Name = "DESCRIPTION", CanBeNull = false)]
		public string Description
		{
			get => descriptionValue.Value;
			set
			{
				// Same pattern for the string column; the setter itself adds no null check, and
				// the descriptor marks the column required with a size of 512.
				if (descriptionValue.NotEqualsTo(value))
				{
					OnPropertyChanging(descriptionPropertyChangingArgs);
					descriptionValue.Value = value;
					OnPropertyChanged(descriptionPropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs incomeTotalIDPropertyChangingArgs = new PropertyChangingEventArgs("IncomeTotalID");
		private static PropertyChangedEventArgs incomeTotalIDPropertyChangedArgs = new PropertyChangedEventArgs("IncomeTotalID");

		/// <summary>
		/// Income total identity
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_IncomeTotalID")]
		[Browsable(true)]
		[Column(Name = "INCOME_TOTAL_OBJ_ID", CanBeNull = false)]
		public long IncomeTotalID
		{
			get => incomeTotalIDValue.Value;
			set
			{
				// Same pattern for the income total id, whose constructor default is -1 to match
				// the descriptor's DefaultValue "-1".
				if (incomeTotalIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(incomeTotalIDPropertyChangingArgs);
					incomeTotalIDValue.Value = value;
					OnPropertyChanged(incomeTotalIDPropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs outcomeTotalIDPropertyChangingArgs = new PropertyChangingEventArgs("OutcomeTotalID");
		private static PropertyChangedEventArgs outcomeTotalIDPropertyChangedArgs = new PropertyChangedEventArgs("OutcomeTotalID");

		/// <summary>
		/// Outcome total identity
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_OutcomeTotalID")]
		[Browsable(true)]
		[Column(Name = "OUTCOME_TOTAL_OBJ_ID", CanBeNull = false)]
		public long OutcomeTotalID
		{
			get => outcomeTotalIDValue.Value;
			set
			{
				if (outcomeTotalIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(outcomeTotalIDPropertyChangingArgs);
					outcomeTotalIDValue.Value = value;
					OnPropertyChanged(outcomeTotalIDPropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs deltaNoPropertyChangingArgs = new PropertyChangingEventArgs("DeltaNo");
		private static PropertyChangedEventArgs deltaNoPropertyChangedArgs = new PropertyChangedEventArgs("DeltaNo");

		/// <summary>
		/// Delta no
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DeltaNo")]
		[Browsable(true)]
		[Column(Name = "DELTA_NO", CanBeNull = false)]
		public long DeltaNo
		{
			get => deltaNoValue.Value;
			set
			{
				if (deltaNoValue.NotEqualsTo(value))
				{
					OnPropertyChanging(deltaNoPropertyChangingArgs);
					deltaNoValue.Value = value;
					OnPropertyChanged(deltaNoPropertyChangedArgs);
				}
			}
		}

		private static PropertyChangingEventArgs deltaSubNoPropertyChangingArgs = new PropertyChangingEventArgs("DeltaSubNo");
		private static PropertyChangedEventArgs deltaSubNoPropertyChangedArgs = new PropertyChangedEventArgs("DeltaSubNo");

		/// <summary>
		/// Delta sub no
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DeltaSubNo")]
		[Browsable(true)]
		[Column(Name = "DELTA_SUB_NO", CanBeNull = false)]
		public long DeltaSubNo
		{
			get => deltaSubNoValue.Value;
			set
			{
				if (deltaSubNoValue.NotEqualsTo(value))
				{
					OnPropertyChanging(deltaSubNoPropertyChangingArgs);
					deltaSubNoValue.Value = value;
					OnPropertyChanged(deltaSubNoPropertyChangedArgs);
				}
			}
		}

		#endregion

		#region References

		/// <summary>
		/// Document
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Document")]
		[Association(ThisKey = "DocumentID", OtherKey = "ID", IsForeignKey = true)]
		public Document Document
		{
			// Plain field access with no change tracking and no events; the Association attribute
			// pairs this object with DocumentID and Document.ID for the LINQ to SQL mapping.
			get => documentObject;
			set => documentObject = value;
		}

		/// <summary>
		/// Income total
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_IncomeTotal")]
		[Association(ThisKey = "IncomeTotalID", OtherKey = "ID", IsForeignKey = true)]
		public Total IncomeTotal
		{
			// Backed only by its field, like Document; IncomeTotal and OutcomeTotal both point at
			// Total, and they are told apart only by their key columns IncomeTotalID and
			// OutcomeTotalID.
			get => incomeTotalObject;
			set => incomeTotalObject = value;
		}

		/// <summary>
		/// Outcome total
		/// </summary>
		[LocalizedDisplayName(typeof(TotalCalculationError), "Ultima.Metadata.Classes.Resources", "TotalCalculationError_OutcomeTotal")]
		[Association(ThisKey = "OutcomeTotalID", OtherKey = "ID", IsForeignKey = true)]
		public Total OutcomeTotal
		{
			// Same plain accessors as IncomeTotal, keyed by OutcomeTotalID.
			get => outcomeTotalObject;
			set => outcomeTotalObject = value;
		}

		#endregion

		#region Constructors

		///<summary>Default constructor.</summary>
		public TotalCalculationError()
		{
			// ID, TransactionDate, Description, DeltaNo and DeltaSubNo start from the default
			// wrapper, while the three foreign-key ids start at -1.
			idValue = default(EditableValue<long>);
			transactionDateValue = default(EditableValue<DateTime>);
			// The value -1 here, and for both total ids below, matches the DefaultValue "-1" given
			// for these columns in both descriptors; if one side changes, the other must change
			// with it.
			documentIDValue = new EditableValue<long>(-1);
			descriptionValue = default(EditableValue<string>);
			incomeTotalIDValue = new EditableValue<long>(-1);
			outcomeTotalIDValue = new EditableValue<long>(-1);
			deltaNoValue = default(EditableValue<long>);
			deltaSubNoValue = default(EditableValue<long>);
		}

		///<summary>Copy constructor.</summary>
		public TotalCalculationError(TotalCalculationError other)
			: this()
		{
			// The defaults from this() stay in place when other is null, giving a fresh record.
			// Otherwise each wrapper is built from the other's, while saved, initialized, the
			// three reference objects and the lazy stores are not carried over.
			if (other != null)
			{
				idValue = new EditableValue<long>(other.idValue);
				transactionDateValue = new EditableValue<DateTime>(other.transactionDateValue);
				documentIDValue = new EditableValue<long>(other.documentIDValue);
				descriptionValue = new EditableValue<string>(other.descriptionValue);
				incomeTotalIDValue = new EditableValue<long>(other.incomeTotalIDValue);
				outcomeTotalIDValue = new EditableValue<long>(other.outcomeTotalIDValue);
				deltaNoValue = new EditableValue<long>(other.deltaNoValue);
				deltaSubNoValue = new EditableValue<long>(other.deltaSubNoValue);
			}
		}

		#endregion Constructors

		#region Serialization

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected TotalCalculationError(SerializationInfo info, StreamingContext context)
		{
			// Missing "S" or "I" entries make SerializationInfo throw, so data written without
			// these keys cannot be read back.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Each wrapper is handed a StreamingContext whose additional value is its position 0
			// to 7; GetObjectData uses the same positions, so reordering or inserting a field must
			// renumber both lists identically.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			transactionDateValue = new EditableValue<DateTime>(info, new StreamingContext(context.State, 1));
			documentIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			descriptionValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			incomeTotalIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
			outcomeTotalIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
			deltaNoValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
			deltaSubNoValue = new EditableValue<long>(info, new StreamingContext(context.State, 7));
			// Assigned through the property setters, which only store the objects; the id fields
			// were already restored above and are not checked against them.
			Document = (Document)info.GetValue("Document", typeof(Document));
			IncomeTotal = (Total)info.GetValue("IncomeTotal", typeof(Total));
			OutcomeTotal = (Total)info.GetValue("OutcomeTotal", typeof(Total));
		}

		/// <summary>
		/// Explicit interface implementation, so callers reach it only through ISerializable; the
		/// keys and the 0–7 context indexes here must mirror the deserialization constructor
		/// exactly.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			transactionDateValue.GetObjectData(info, new StreamingContext(context.State, 1));
			documentIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			descriptionValue.GetObjectData(info, new StreamingContext(context.State, 3));
			incomeTotalIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			outcomeTotalIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			deltaNoValue.GetObjectData(info, new StreamingContext(context.State, 6));
			deltaSubNoValue.GetObjectData(info, new StreamingContext(context.State, 7));
			// References are added as whole object graphs, so serializing one record also
			// serializes any attached Document and Total objects.
			info.AddValue("Document", Document);
			info.AddValue("IncomeTotal", IncomeTotal);
			info.AddValue("OutcomeTotal", OutcomeTotal);
		}

		#endregion

		#region ICloneable Members

		object ICloneable.Clone()
		{
			// Delegates to the copy constructor, so the clone has the same column wrappers but no
			// references, flags or link stores.
			return new TotalCalculationError(this);
		}

		#endregion

		#region IBusinessObject Members

		/// <summary>
		/// Rolls every wrapper back through its own RejectChanges, bracketed by a single
		/// all-properties changing and changed pair rather than eight per-property events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, the method returns without raising any event.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.RejectChanges();
				transactionDateValue.RejectChanges();
				documentIDValue.RejectChanges();
				descriptionValue.RejectChanges();
				incomeTotalIDValue.RejectChanges();
				outcomeTotalIDValue.RejectChanges();
				deltaNoValue.RejectChanges();
				deltaSubNoValue.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Commits every wrapper through its own AcceptChanges, with the same single pair of
		/// all-properties events as RejectChanges; after it, IsChanged reports false only if every
		/// wrapper clears its own flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// The guard makes a repeat call after a successful accept a silent no-op.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				idValue.AcceptChanges();
				transactionDateValue.AcceptChanges();
				documentIDValue.AcceptChanges();
				descriptionValue.AcceptChanges();
				incomeTotalIDValue.AcceptChanges();
				outcomeTotalIDValue.AcceptChanges();
				deltaNoValue.AcceptChanges();
				deltaSubNoValue.AcceptChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// True when any of the eight wrappers reports a change; Accept and Reject use it to decide
		/// whether to run at all, and reference objects and the Saved flag do not affect it.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged => idValue.IsChanged || transactionDateValue.IsChanged || documentIDValue.IsChanged ||
										 descriptionValue.IsChanged || incomeTotalIDValue.IsChanged || outcomeTotalIDValue.IsChanged ||
										 deltaNoValue.IsChanged || deltaSubNoValue.IsChanged;

		/// <summary>
		/// The per-property flags read one wrapper each; IsPropertyChanged maps property-name
		/// strings onto these.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged => idValue.IsChanged;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTransactionDateChanged => transactionDateValue.IsChanged;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDocumentIDChanged => documentIDValue.IsChanged;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDescriptionChanged => descriptionValue.IsChanged;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIncomeTotalIDChanged => incomeTotalIDValue.IsChanged;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsOutcomeTotalIDChanged => outcomeTotalIDValue.IsChanged;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDeltaNoChanged => deltaNoValue.IsChanged;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDeltaSubNoChanged => deltaSubNoValue.IsChanged;

		#endregion

		#region IEditableObject Members

		/// <summary>
		/// Starts an edit session on all eight wrappers; no events are raised here, and the session
		/// is ended by EndEdit or CancelEdit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			idValue.BeginEdit();
			transactionDateValue.BeginEdit();
			documentIDValue.BeginEdit();
			descriptionValue.BeginEdit();
			incomeTotalIDValue.BeginEdit();
			outcomeTotalIDValue.BeginEdit();
			deltaNoValue.BeginEdit();
			deltaSubNoValue.BeginEdit();
		}

		/// <summary>
		/// Forwards the cancel to every wrapper without raising PropertyChanging or
		/// PropertyChanged, so bound listeners that need to see restored values must refresh by
		/// other means.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			transactionDateValue.CancelEdit();
			documentIDValue.CancelEdit();
			descriptionValue.CancelEdit();
			incomeTotalIDValue.CancelEdit();
			outcomeTotalIDValue.CancelEdit();
			deltaNoValue.CancelEdit();
			deltaSubNoValue.CancelEdit();
		}

		/// <summary>
		/// Closes the edit session on all wrappers, again without events; committing for change
		/// tracking is a separate AcceptChanges call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			transactionDateValue.EndEdit();
			documentIDValue.EndEdit();
			descriptionValue.EndEdit();
			incomeTotalIDValue.EndEdit();
			outcomeTotalIDValue.EndEdit();
			deltaNoValue.EndEdit();
			deltaSubNoValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Raised after a property value is stored, with a single name from a typed setter or a
		/// null name from AcceptChanges or RejectChanges.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Invokes handlers only when at least one is subscribed, so with no subscribers the call
		/// does nothing.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, args);
		}

		#endregion

		#region INotifyPropertyChanging Members

		/// <summary>
		/// Raised before a value is stored, so handlers still see the old value through the
		/// getters.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Same subscriber check as OnPropertyChanged; every typed setter and both batch methods
		/// call this first and OnPropertyChanged second.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
				PropertyChanging(this, args);
		}

		#endregion

		#region IEntity Members

		/// <summary>
		/// Stored flag with no side effects; nothing in this class reads it apart from
		/// serialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved { get => saved;
			set => saved = value;
		}

		/// <summary>
		/// Implemented explicitly, so it is reachable only through an IEntity reference.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized { get => initialized;
			set => initialized = value;
		}

		#endregion

		#region Property Accessors

		/// <summary>
		/// Name-based access for metadata-driven code; the getter goes through GetPropertyValue and
		/// the setter through SetPropertyValue, and both accept only the eight column names.
		/// </summary>
		public object this[string propertyName]
		{
			get => GetPropertyValue(propertyName);
			set => SetPropertyValue(propertyName, value);
		}

		/// <summary>
		/// Maps a column name to its per-property change flag. Reference names such as "Document",
		/// any other name, and null all reach the default branch and throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case transactionDatePropertyName: return IsTransactionDateChanged;
				case documentIDPropertyName: return IsDocumentIDChanged;
				case descriptionPropertyName: return IsDescriptionChanged;
				case incomeTotalIDPropertyName: return IsIncomeTotalIDChanged;
				case outcomeTotalIDPropertyName: return IsOutcomeTotalIDChanged;
				case deltaNoPropertyName: return IsDeltaNoChanged;
				case deltaSubNoPropertyName: return IsDeltaSubNoChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Returns the wrapper's current value boxed as object, so "ID" yields a boxed long and
		/// "TransactionDate" a boxed DateTime.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName: return idValue.Value;
				case transactionDatePropertyName: return transactionDateValue.Value;
				case documentIDPropertyName: return documentIDValue.Value;
				case descriptionPropertyName: return descriptionValue.Value;
				case incomeTotalIDPropertyName: return incomeTotalIDValue.Value;
				case outcomeTotalIDPropertyName: return outcomeTotalIDValue.Value;
				case deltaNoPropertyName: return deltaNoValue.Value;
				case deltaSubNoPropertyName: return deltaSubNoValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes straight into the wrappers, so unlike the typed setters it raises no
		/// PropertyChanging or PropertyChanged events and does not compare against the current
		/// value first.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				// Unboxing needs the exact type: this["ID"] = 5 boxes an int, and (long) on that
				// object throws InvalidCastException, so callers must pass 5L; a null value throws
				// for the long and DateTime cases but is accepted for Description.
				case idPropertyName: idValue.Value = (long)(value); break;
				case transactionDatePropertyName: transactionDateValue.Value = (DateTime)(value); break;
				case documentIDPropertyName: documentIDValue.Value = (long)(value); break;
				case descriptionPropertyName: descriptionValue.Value = (string)(value); break;
				case incomeTotalIDPropertyName: incomeTotalIDValue.Value = (long)(value); break;
				case outcomeTotalIDPropertyName: outcomeTotalIDValue.Value = (long)(value); break;
				case deltaNoPropertyName: deltaNoValue.Value = (long)(value); break;
				case deltaSubNoPropertyName: deltaSubNoValue.Value = (long)(value); break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion

		#region Equality

		/// <summary>
		/// A null argument or an object of another type becomes null through as, which the typed
		/// overload turns into false.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as TotalCalculationError);
		}

		/// <summary>
		/// Compares only the eight wrappers through their own Equals and stops at the first
		/// mismatch; references, Saved and Initialized are ignored, so two records with the same
		/// column values but different attached objects are equal.
		/// </summary>
		public bool Equals(TotalCalculationError other)
		{
			if (other == null) return false;
			if (!other.idValue.Equals(idValue)) return false;
			if (!other.transactionDateValue.Equals(transactionDateValue)) return false;
			if (!other.documentIDValue.Equals(documentIDValue)) return false;
			if (!other.descriptionValue.Equals(descriptionValue)) return false;
			if (!other.incomeTotalIDValue.Equals(incomeTotalIDValue)) return false;
			if (!other.outcomeTotalIDValue.Equals(outcomeTotalIDValue)) return false;
			if (!other.deltaNoValue.Equals(deltaNoValue)) return false;
			if (!other.deltaSubNoValue.Equals(deltaSubNoValue)) return false;
			return true;
		}

		/// <summary>
		/// XORs a fixed seed with the hash of each of the same eight wrappers that Equals compares,
		/// so equal records give equal hashes; any field added to Equals must be added here too.
		/// </summary>
		public override int GetHashCode()
		{
			return 19088743
					^ idValue.GetHashCode()
					^ transactionDateValue.GetHashCode()
					^ documentIDValue.GetHashCode()
					^ descriptionValue.GetHashCode()
					^ incomeTotalIDValue.GetHashCode()
					^ outcomeTotalIDValue.GetHashCode()
					^ deltaNoValue.GetHashCode()
					^ deltaSubNoValue.GetHashCode()
									 ;
		}

		#endregion

		#region Metadata

		///<summary>Metadata descriptor.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor => StaticClassDescriptor;

		///<summary>The formatting string that is used in the ToString method.</summary>
		public const string ValueDisplayFormat = "{ID}, {DeltaNo}, {DeltaSubNo}, {DocumentID}, {IncomeTotalID}, {OutcomeTotalID}, {TransactionDate}";

		/// <summary>Static metadata descriptor.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor => new DictionaryDescriptor
		{
			ID = 211,
			Name = "TotalCalculationError",
			Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError"), // Total calculation errors
			Type = typeof(TotalCalculationError),
			ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
			TableName = "KERNEL.TOTAL_CALC_ERRORS",
			MapObjectName = "KERNEL.VTOTAL_CALC_ERRORS",
			SequenceName = "KERNEL.TOTAL_CALC_ERRORS_SEQ",
			Comments = "Total calculation errors.",
			Guid = new Guid("98f95556-8daf-93fe-2148-a770ce38e521"),
			DisplayFormat = ValueDisplayFormat,
			IsCached = false,
			IsSmall = false,
			IsKernel = true,
			TransparentTranslation = false,
			NotificationEnabled = false,
			DefaultSearchProperty = descriptionPropertyName,
			ParentProperty = string.Empty,
			FilterProperties = new List<string> { idPropertyName, transactionDatePropertyName, documentIDPropertyName, descriptionPropertyName, incomeTotalIDPropertyName, outcomeTotalIDPropertyName, deltaNoPropertyName, deltaSubNoPropertyName },
			IconName = null,
			LargeIconName = null,
			Icon = null,
			LargeIcon = null,
			Properties = new List<DictionaryPropertyDescriptor> {
				new DictionaryPropertyDescriptor
				{
					// Property descriptors list all eight columns in declaration order, each with
					// ID 0 and marked required. DefaultValue is "-1" for the three foreign-key ids
					// and empty otherwise, and only Description has a nonzero StringSize, 512.
					// Because StaticClassDescriptor uses =>, every read builds a new descriptor
					// object graph.
					ID = 0,
					Name = idPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_ID"), // Identity
					Type = PropertyTypes.Number,
					ColumnName = idPropertyName,
					DefaultValue = string.Empty,
					Comments = "Identity.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = transactionDatePropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_TransactionDate"), // Transaction date
					Type = PropertyTypes.Timestamp,
					ColumnName = "DT_PROCESS",
					DefaultValue = string.Empty,
					Comments = "Transaction date.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = documentIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DocumentID"), // Document ID
					Type = PropertyTypes.Number,
					ColumnName = "DOCUMENT_ID",
					DefaultValue = "-1",
					Comments = "Document ID.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = descriptionPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Description"), // Description
					Type = PropertyTypes.String,
					ColumnName = "DESCRIPTION",
					DefaultValue = string.Empty,
					Comments = "Description.",
					StringSize = 512,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = incomeTotalIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_IncomeTotalID"), // Income total identity
					Type = PropertyTypes.Number,
					ColumnName = "INCOME_TOTAL_OBJ_ID",
					DefaultValue = "-1",
					Comments = "Income total identity.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = outcomeTotalIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_OutcomeTotalID"), // Outcome total identity
					Type = PropertyTypes.Number,
					ColumnName = "OUTCOME_TOTAL_OBJ_ID",
					DefaultValue = "-1",
					Comments = "Outcome total identity.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = deltaNoPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DeltaNo"), // Delta no
					Type = PropertyTypes.Number,
					ColumnName = "DELTA_NO",
					DefaultValue = string.Empty,
					Comments = "Delta no.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
				new DictionaryPropertyDescriptor
				{
					ID = 0,
					Name = deltaSubNoPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DeltaSubNo"), // Delta sub no
					Type = PropertyTypes.Number,
					ColumnName = "DELTA_SUB_NO",
					DefaultValue = string.Empty,
					Comments = "Delta sub no.",
					StringSize = 0,
					IsRequired = true,
					IsTranslatable = false
				},
			},
			References = new List<DictionaryReferenceDescriptor> {
				new DictionaryReferenceDescriptor
				{
					// Each reference names its key property through the same constants as the
					// columns; GetClassDescriptor is a lambda, so the Document or Total descriptor
					// is built only when it is called rather than while this one is being built.
					ID = 0,
					Name = "Document",
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Document"), // Document
					Type = "Document",
					ThisKey = documentIDPropertyName,
					Comments = "Document.",
					GetClassDescriptor = () => Document.StaticClassDescriptor
				},
				new DictionaryReferenceDescriptor
				{
					ID = 0,
					Name = "IncomeTotal",
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_IncomeTotal"), // Income total
					Type = "Total",
					ThisKey = incomeTotalIDPropertyName,
					Comments = "Income total.",
					GetClassDescriptor = () => Total.StaticClassDescriptor
				},
				new DictionaryReferenceDescriptor
				{
					ID = 0,
					Name = "OutcomeTotal",
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_OutcomeTotal"), // Outcome total
					Type = "Total",
					ThisKey = outcomeTotalIDPropertyName,
					Comments = "Outcome total.",
					GetClassDescriptor = () => Total.StaticClassDescriptor
				},
			},
			LookupProperties = new List<LookupPropertyDescriptor> {
				new LookupPropertyDescriptor
				{
					// Seven lookup entries, covering every column except Description, which
					// appears instead as the DefaultSearchProperty above.
					ID = 0,
					Name = idPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__ID"),
					Comments = null
				},
				new LookupPropertyDescriptor
				{
					ID = 0,
					Name = transactionDatePropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__TransactionDate"),
					Comments = null
				},
				new LookupPropertyDescriptor
				{
					ID = 0,
					Name = documentIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__DocumentID"),
					Comments = null
				},
				new LookupPropertyDescriptor
				{
					ID = 0,
					Name = incomeTotalIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__IncomeTotalID"),
					Comments = null
				},
				new LookupPropertyDescriptor
				{
					ID = 0,
					Name = outcomeTotalIDPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__OutcomeTotalID"),
					Comments = null
				},
				new LookupPropertyDescriptor
				{
					ID = 0,
					Name = deltaNoPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__DeltaNo"),
					Comments = null
				},
				new LookupPropertyDescriptor
				{
					ID = 0,
					Name = deltaSubNoPropertyName,
					Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__DeltaSubNo"),
					Comments = null
				},
			},
		};

		/// <summary>
		/// Exported under "DescriptorLocator" and returns a descriptor only for id 211, and null
		/// for any other id. Its contents repeat StaticClassDescriptor field for field, so any
		/// change to one descriptor must be copied into the other for both to stay in step.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id) => id switch
		{
			211 => new DictionaryDescriptor
			{
				ID = 211,
				Name = "TotalCalculationError",
				Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError"), // Total calculation errors
				Type = typeof(TotalCalculationError),
				ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
				TableName = "KERNEL.TOTAL_CALC_ERRORS",
				MapObjectName = "KERNEL.VTOTAL_CALC_ERRORS",
				SequenceName = "KERNEL.TOTAL_CALC_ERRORS_SEQ",
				Comments = "Total calculation errors.",
				Guid = new Guid("98f95556-8daf-93fe-2148-a770ce38e521"),
				DisplayFormat = ValueDisplayFormat,
				IsCached = false,
				IsSmall = false,
				IsKernel = true,
				TransparentTranslation = false,
				NotificationEnabled = false,
				DefaultSearchProperty = descriptionPropertyName,
				ParentProperty = string.Empty,
				FilterProperties = new List<string> { idPropertyName, transactionDatePropertyName, documentIDPropertyName, descriptionPropertyName, incomeTotalIDPropertyName, outcomeTotalIDPropertyName, deltaNoPropertyName, deltaSubNoPropertyName },
				IconName = null,
				LargeIconName = null,
				Icon = null,
				LargeIcon = null,
				Properties = new List<DictionaryPropertyDescriptor> {
					new DictionaryPropertyDescriptor
					{
						// The property list matches the one in StaticClassDescriptor, including
						// the "-1" defaults and the 512 size for Description.
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_ID"), // Identity
						Type = PropertyTypes.Number,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = transactionDatePropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_TransactionDate"), // Transaction date
						Type = PropertyTypes.Timestamp,
						ColumnName = "DT_PROCESS",
						DefaultValue = string.Empty,
						Comments = "Transaction date.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = documentIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DocumentID"), // Document ID
						Type = PropertyTypes.Number,
						ColumnName = "DOCUMENT_ID",
						DefaultValue = "-1",
						Comments = "Document ID.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = descriptionPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Description"), // Description
						Type = PropertyTypes.String,
						ColumnName = "DESCRIPTION",
						DefaultValue = string.Empty,
						Comments = "Description.",
						StringSize = 512,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = incomeTotalIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_IncomeTotalID"), // Income total identity
						Type = PropertyTypes.Number,
						ColumnName = "INCOME_TOTAL_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Income total identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = outcomeTotalIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_OutcomeTotalID"), // Outcome total identity
						Type = PropertyTypes.Number,
						ColumnName = "OUTCOME_TOTAL_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Outcome total identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = deltaNoPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DeltaNo"), // Delta no
						Type = PropertyTypes.Number,
						ColumnName = "DELTA_NO",
						DefaultValue = string.Empty,
						Comments = "Delta no.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = deltaSubNoPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_DeltaSubNo"), // Delta sub no
						Type = PropertyTypes.Number,
						ColumnName = "DELTA_SUB_NO",
						DefaultValue = string.Empty,
						Comments = "Delta sub no.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
				},
				References = new List<DictionaryReferenceDescriptor> {
					new DictionaryReferenceDescriptor
					{
						// The references repeat those in StaticClassDescriptor, with the same lazy
						// GetClassDescriptor lambdas.
						ID = 0,
						Name = "Document",
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Document"), // Document
						Type = "Document",
						ThisKey = documentIDPropertyName,
						Comments = "Document.",
						GetClassDescriptor = () => Document.StaticClassDescriptor
					},
					new DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "IncomeTotal",
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_IncomeTotal"), // Income total
						Type = "Total",
						ThisKey = incomeTotalIDPropertyName,
						Comments = "Income total.",
						GetClassDescriptor = () => Total.StaticClassDescriptor
					},
					new DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "OutcomeTotal",
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_OutcomeTotal"), // Outcome total
						Type = "Total",
						ThisKey = outcomeTotalIDPropertyName,
						Comments = "Outcome total.",
						GetClassDescriptor = () => Total.StaticClassDescriptor
					},
				},
				LookupProperties = new List<LookupPropertyDescriptor> {
					new LookupPropertyDescriptor
					{
						// The same seven lookup entries as StaticClassDescriptor, again leaving
						// out Description.
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = transactionDatePropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__TransactionDate"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = documentIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__DocumentID"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = incomeTotalIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__IncomeTotalID"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = outcomeTotalIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__OutcomeTotalID"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = deltaNoPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__DeltaNo"),
						Comments = null
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = deltaSubNoPropertyName,
						Caption = ResourceHelper.GetString(typeof(TotalCalculationError).Assembly, "Ultima.Metadata.Classes.Resources", "TotalCalculationError_Lookup__DeltaSubNo"),
						Comments = null
					},
				},
			},
			_ => null,
		};

		public override string ToString()
		{
			try
			{
				// Fills the braces in ValueDisplayFormat from this record's properties; the format
				// lists seven columns and leaves out Description.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException e)
			{
				// A FormatException is written to the trace output rather than rethrown, so
				// ToString keeps working when the format names a missing property.
				System.Diagnostics.Trace.WriteLine(e.ToString());
				// The returned text carries the exception message, so a bad format shows up
				// wherever the record is displayed.
				return $"TotalCalculationError.DisplayFormat references a property that doesn't exist. {e.Message}";
			}
		}

		/// <summary>
		/// The store is created on first access and reused afterwards; its reads and writes go to
		/// GetLinkTable and SetLinkTable.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables =>
			linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(
				key => GetLinkTable(key),
				(key, table) => SetLinkTable(key, table)));

		/// <summary>
		/// The switch has only a default branch, so every link table name, null included, throws
		/// ArgumentOutOfRangeException; this record defines no link tables.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			switch (linkTableName)
			{
				default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Same as SetLinkTable: any name reaches the default branch and throws.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			switch (linkTableName)
			{
				default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Built lazily like LinkTables, routing to GetDictionaryTable and SetDictionaryTable.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists =>
			dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(
				key => GetDictionaryTable(key),
				(key, table) => SetDictionaryTable(key, table)));

		/// <summary>
		/// Only a default branch exists, so any dictionary list name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// Any name reaches the default branch and throws, so reading any dictionary list from this
		/// record fails.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion Metadata
	}
}
