/*
 * Models one row of the KERNEL.PRINT_TASK_QUEUE table as an editable, change-tracked business
 * object. Each of the twelve columns is held in its own EditableValue, and most members here (copy
 * constructor, serialization, accept/reject, begin/cancel/end edit, IsChanged, equality, hashing)
 * walk all twelve fields in the same order, so a new column has to be added to every one of those
 * lists. Typed property setters raise PropertyChanging, write the value, then raise
 * PropertyChanged, while the string indexer and the bulk operations bypass or batch those events.
 * Table metadata comes from a descriptor built fresh on each request, and three binary columns are
 * wrapped by typed properties that round-trip through BinaryFormatter, reading back only a fixed
 * list of types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Print task queue.
    /// </summary>
    [Serializable]
    [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue")]
    [Table(Name = "KERNEL.PRINT_TASK_QUEUE")]
    public class PrintTaskQueue : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintTaskQueue>
    {

        /// <summary>
        /// Dislpay format for <see cref="PrintTaskQueue"/> objects.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {Copies}, {ErrorData}, {ObjectID}, {PackageID}, {PrintFormID}, {RecordID}, {RecordList}, {StateID}";

        /// <summary>
        /// Each property-name constant serves as a switch label in the name-based accessors, as the
        /// name in the cached change-event args, and as the Name in the class descriptor, so
        /// renaming a public property means updating its constant too or those three paths will no
        /// longer agree with it.
        /// </summary>
        private const string idPropertyName = "ID";
        /// <summary>
        /// Every column value lives in an EditableValue rather than a plain field; the wrapper is
        /// what IsChanged, AcceptChanges/RejectChanges and BeginEdit/CancelEdit/EndEdit delegate
        /// to, and what the serialization members read from and write to.
        /// </summary>
        private EditableValue<long> idValue;

        private const string packageIDPropertyName = "PackageID";
        private EditableValue<long> packageIDValue;

        private const string stateIDPropertyName = "StateID";
        private EditableValue<long> stateIDValue;

        private const string objectIDPropertyName = "ObjectID";
        private EditableValue<long?> objectIDValue;

        private const string recordIDPropertyName = "RecordID";
        private EditableValue<long?> recordIDValue;

        private const string recordListPropertyName = "RecordList";
        private EditableValue<string> recordListValue;

        private const string copiesPropertyName = "Copies";
        private EditableValue<long> copiesValue;

        private const string printFormIDPropertyName = "PrintFormID";
        private EditableValue<long> printFormIDValue;

        /// <summary>
        /// The three blob fields hold raw bytes mapped to database columns; the typed
        /// PrintFormData, PrintFormParameters and PrintFormFullParameters properties at the end of
        /// the class serialize into and out of these bytes.
        /// </summary>
        private const string printFormDataBlobPropertyName = "PrintFormDataBlob";
        private EditableValue<byte[]> printFormDataBlobValue;

        private const string printFormParametersBlobPropertyName = "PrintFormParametersBlob";
        private EditableValue<byte[]> printFormParametersBlobValue;

        private const string printFormFullParametersBlobPropertyName = "PrintFormFullParametersBlob";
        private EditableValue<byte[]> printFormFullParametersBlobValue;

        private const string errorDataPropertyName = "ErrorData";
        private EditableValue<string> errorDataValue;

        /// <summary>
        /// Persistence flag exposed through Saved; nothing in this class sets it apart from the
        /// property setter and deserialization, and accept/reject/edit calls leave it untouched.
        /// </summary>
        private bool saved;
        /// <summary>
        /// Companion flag reachable only through the explicit IEntity.Initialized implementation;
        /// like saved, it is carried through serialization but not through the copy constructor.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Initializes an instance of <see cref="PrintTaskQueue"/>.
        /// </summary>
        public PrintTaskQueue()
        {
            // Each EditableValue is created here with either the type default or an explicit
            // starting value, and the copy constructor runs this first, so every field is non-null
            // before any copying starts.
            idValue = new EditableValue<long>();
            packageIDValue = new EditableValue<long>();
            // StateID starts at -1 and Copies at 1; these agree with the DefaultValue strings "-1"
            // and "1" in the descriptors below, so a change to one should be made in the other as
            // well.
            stateIDValue = new EditableValue<long>(-1L);
            objectIDValue = new EditableValue<long?>();
            recordIDValue = new EditableValue<long?>();
            recordListValue = new EditableValue<string>();
            copiesValue = new EditableValue<long>(1L);
            printFormIDValue = new EditableValue<long>();
            printFormDataBlobValue = new EditableValue<byte[]>();
            printFormParametersBlobValue = new EditableValue<byte[]>();
            printFormFullParametersBlobValue = new EditableValue<byte[]>();
            errorDataValue = new EditableValue<string>();
        }

        /// <summary>
        /// Initializes an instance of <see cref="PrintTaskQueue"/> as a copy of the specified instance.
        /// </summary>
        /// <param name="other">other</param>
        public PrintTaskQueue(PrintTaskQueue other)
            : this()
        {
            // A null source is accepted and simply leaves the defaults from the chained
            // parameterless constructor, so new PrintTaskQueue(null) equals a freshly constructed
            // instance.
            if (other != null)
            {
                // Each field is rebuilt through EditableValue's own copy constructor; saved,
                // initialized and the State reference are not copied, so a copy starts with both
                // flags false and State null.
                idValue = new EditableValue<long>(other.idValue);
                packageIDValue = new EditableValue<long>(other.packageIDValue);
                stateIDValue = new EditableValue<long>(other.stateIDValue);
                objectIDValue = new EditableValue<long?>(other.objectIDValue);
                recordIDValue = new EditableValue<long?>(other.recordIDValue);
                recordListValue = new EditableValue<string>(other.recordListValue);
                copiesValue = new EditableValue<long>(other.copiesValue);
                printFormIDValue = new EditableValue<long>(other.printFormIDValue);
                printFormDataBlobValue = new EditableValue<byte[]>(other.printFormDataBlobValue);
                printFormParametersBlobValue = new EditableValue<byte[]>(other.printFormParametersBlobValue);
                printFormFullParametersBlobValue = new EditableValue<byte[]>(other.printFormFullParametersBlobValue);
                errorDataValue = new EditableValue<string>(other.errorDataValue);
            }
        }

        /// <summary>
        /// Deserialization .ctor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected PrintTaskQueue(SerializationInfo info, StreamingContext context)
        {
            // This constructor does not chain to the parameterless one, so every field must be
            // assigned here; a field left out would stay null and the first member that walks all
            // fields would throw.
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // The integer placed in each StreamingContext is the field's position, 0 through 11,
            // and it matches the one GetObjectData passes for the same field; any change of order
            // or index on one side must be mirrored on the other.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            packageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            stateIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
            objectIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 3));
            recordIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 4));
            recordListValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
            copiesValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
            printFormIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 7));
            printFormDataBlobValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 8));
            printFormParametersBlobValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 9));
            printFormFullParametersBlobValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 10));
            errorDataValue = new EditableValue<string>(info, new StreamingContext(context.State, 11));
            // State is restored last from the "State" entry and cast back to PrintTaskState; it is
            // stored as a separate object and is not rebuilt from StateID.
            State = (PrintTaskState)info.GetValue("State", typeof(PrintTaskState));
        }

        /// <summary>
        /// ISerializable implementation.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The short keys "S" and "I" name the two flags and must match the keys the
            // deserialization constructor reads.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            // Each field writes its own entries into the shared SerializationInfo, tagged through
            // the context with the same index the deserialization constructor uses for that field.
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            packageIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            stateIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            objectIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
            recordIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            recordListValue.GetObjectData(info, new StreamingContext(context.State, 5));
            copiesValue.GetObjectData(info, new StreamingContext(context.State, 6));
            printFormIDValue.GetObjectData(info, new StreamingContext(context.State, 7));
            printFormDataBlobValue.GetObjectData(info, new StreamingContext(context.State, 8));
            printFormParametersBlobValue.GetObjectData(info, new StreamingContext(context.State, 9));
            printFormFullParametersBlobValue.GetObjectData(info, new StreamingContext(context.State, 10));
            errorDataValue.GetObjectData(info, new StreamingContext(context.State, 11));
            // The whole State object is added as a value, so whatever is assigned there has to be
            // serializable for this call to succeed; a null State is written as null.
            info.AddValue("State", State);
        }

        /// <summary>
        /// Clones the <see cref="PrintTaskQueue"/>
        /// </summary>
        /// <returns>Clone</returns>
        object ICloneable.Clone()
        {
            // Cloning goes through the copy constructor, so a clone has equal column values, and
            // therefore compares equal, but carries no State reference and has both flags reset.
            return new PrintTaskQueue(this);
        }

        /// <summary>
        /// Refuse changes to the <see cref="PrintTaskQueue"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // With nothing changed this is a no-op and raises no events, so listeners are not
            // woken for an unchanged record.
            if (IsChanged)
            {
                // A single changing/changed pair with a null property name brackets the whole
                // reset; by the INotifyPropertyChanged convention a null name tells listeners that
                // every property may have changed, instead of firing one event per column.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                packageIDValue.RejectChanges();
                stateIDValue.RejectChanges();
                objectIDValue.RejectChanges();
                recordIDValue.RejectChanges();
                recordListValue.RejectChanges();
                copiesValue.RejectChanges();
                printFormIDValue.RejectChanges();
                printFormDataBlobValue.RejectChanges();
                printFormParametersBlobValue.RejectChanges();
                printFormFullParametersBlobValue.RejectChanges();
                errorDataValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accept changes to the <see cref="PrintTaskQueue"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Same shape as RejectChanges: skipped entirely when IsChanged is false, otherwise one
            // all-properties changing event, every field accepts, then one all-properties changed
            // event.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                packageIDValue.AcceptChanges();
                stateIDValue.AcceptChanges();
                objectIDValue.AcceptChanges();
                recordIDValue.AcceptChanges();
                recordListValue.AcceptChanges();
                copiesValue.AcceptChanges();
                printFormIDValue.AcceptChanges();
                printFormDataBlobValue.AcceptChanges();
                printFormParametersBlobValue.AcceptChanges();
                printFormFullParametersBlobValue.AcceptChanges();
                errorDataValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Gets a value indicating whether an object is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // True as soon as any of the twelve wrapped values reports a change; the State
                // reference and the saved/initialized flags play no part, so reassigning State
                // alone leaves this false.
                return
                    idValue.IsChanged ||
                    
                    packageIDValue.IsChanged ||
                    
                    stateIDValue.IsChanged ||
                    
                    objectIDValue.IsChanged ||
                    
                    recordIDValue.IsChanged ||
                    
                    recordListValue.IsChanged ||
                    
                    copiesValue.IsChanged ||
                    
                    printFormIDValue.IsChanged ||
                    
                    printFormDataBlobValue.IsChanged ||
                    
                    printFormParametersBlobValue.IsChanged ||
                    
                    printFormFullParametersBlobValue.IsChanged ||
                    
                    errorDataValue.IsChanged;
                }
		}

        /// <summary>
        /// Begins an edit on an object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Every field opens its edit in order; no IsChanged check and no change events happen
            // here or in CancelEdit and EndEdit, so bound listeners are not told when CancelEdit
            // restores values.
            idValue.BeginEdit();
            packageIDValue.BeginEdit();
            stateIDValue.BeginEdit();
            objectIDValue.BeginEdit();
            recordIDValue.BeginEdit();
            recordListValue.BeginEdit();
            copiesValue.BeginEdit();
            printFormIDValue.BeginEdit();
            printFormDataBlobValue.BeginEdit();
            printFormParametersBlobValue.BeginEdit();
            printFormFullParametersBlobValue.BeginEdit();
            errorDataValue.BeginEdit();
        }
                    
        /// <summary>
        /// Discards changes since the last <see cref="M:System.ComponentModel.IEditableObject.BeginEdit"/> call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Rolls each field back to its state at BeginEdit by delegating to the wrappers;
            // calling it without a prior BeginEdit does whatever each EditableValue does in that
            // case.
            idValue.CancelEdit();
            packageIDValue.CancelEdit();
            stateIDValue.CancelEdit();
            objectIDValue.CancelEdit();
            recordIDValue.CancelEdit();
            recordListValue.CancelEdit();
            copiesValue.CancelEdit();
            printFormIDValue.CancelEdit();
            printFormDataBlobValue.CancelEdit();
            printFormParametersBlobValue.CancelEdit();
            printFormFullParametersBlobValue.CancelEdit();
            errorDataValue.CancelEdit();
        }
                    
        /// <summary>
        /// Pushes changes since the last <see cref="M:System.ComponentModel.IEditableObject.BeginEdit"/> call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Commits the edit on each field; this is separate from AcceptChanges, so after
            // EndEdit the per-field IsChanged results depend on the wrappers, not on this method.
            idValue.EndEdit();
            packageIDValue.EndEdit();
            stateIDValue.EndEdit();
            objectIDValue.EndEdit();
            recordIDValue.EndEdit();
            recordListValue.EndEdit();
            copiesValue.EndEdit();
            printFormIDValue.EndEdit();
            printFormDataBlobValue.EndEdit();
            printFormParametersBlobValue.EndEdit();
            printFormFullParametersBlobValue.EndEdit();
            errorDataValue.EndEdit();
        }

        /// <summary>
        /// Property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="args">The event args.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="Some other classes may need this method, that do not use events.")]
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // With no subscriber the event field is null and nothing is raised; the event args
            // passed in are the shared static instances below.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// One static PropertyChangingEventArgs and one PropertyChangedEventArgs per column are
        /// built once and reused by every setter call, so raising change events allocates no new
        /// args objects.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs =
            new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs =
            new PropertyChangedEventArgs(idPropertyName);

        private static PropertyChangingEventArgs packageIDPropertyChangingArgs =
            new PropertyChangingEventArgs(packageIDPropertyName);
        private static PropertyChangedEventArgs packageIDPropertyChangedArgs =
            new PropertyChangedEventArgs(packageIDPropertyName);

        private static PropertyChangingEventArgs stateIDPropertyChangingArgs =
            new PropertyChangingEventArgs(stateIDPropertyName);
        private static PropertyChangedEventArgs stateIDPropertyChangedArgs =
            new PropertyChangedEventArgs(stateIDPropertyName);

        private static PropertyChangingEventArgs objectIDPropertyChangingArgs =
            new PropertyChangingEventArgs(objectIDPropertyName);
        private static PropertyChangedEventArgs objectIDPropertyChangedArgs =
            new PropertyChangedEventArgs(objectIDPropertyName);

        private static PropertyChangingEventArgs recordIDPropertyChangingArgs =
            new PropertyChangingEventArgs(recordIDPropertyName);
        private static PropertyChangedEventArgs recordIDPropertyChangedArgs =
            new PropertyChangedEventArgs(recordIDPropertyName);

        private static PropertyChangingEventArgs recordListPropertyChangingArgs =
            new PropertyChangingEventArgs(recordListPropertyName);
        private static PropertyChangedEventArgs recordListPropertyChangedArgs =
            new PropertyChangedEventArgs(recordListPropertyName);

        private static PropertyChangingEventArgs copiesPropertyChangingArgs =
            new PropertyChangingEventArgs(copiesPropertyName);
        private static PropertyChangedEventArgs copiesPropertyChangedArgs =
            new PropertyChangedEventArgs(copiesPropertyName);

        private static PropertyChangingEventArgs printFormIDPropertyChangingArgs =
            new PropertyChangingEventArgs(printFormIDPropertyName);
        private static PropertyChangedEventArgs printFormIDPropertyChangedArgs =
            new PropertyChangedEventArgs(printFormIDPropertyName);

        private static PropertyChangingEventArgs printFormDataBlobPropertyChangingArgs =
            new PropertyChangingEventArgs(printFormDataBlobPropertyName);
        private static PropertyChangedEventArgs printFormDataBlobPropertyChangedArgs =
            new PropertyChangedEventArgs(printFormDataBlobPropertyName);

        private static PropertyChangingEventArgs printFormParametersBlobPropertyChangingArgs =
            new PropertyChangingEventArgs(printFormParametersBlobPropertyName);
        private static PropertyChangedEventArgs printFormParametersBlobPropertyChangedArgs =
            new PropertyChangedEventArgs(printFormParametersBlobPropertyName);

        private static PropertyChangingEventArgs printFormFullParametersBlobPropertyChangingArgs =
            new PropertyChangingEventArgs(printFormFullParametersBlobPropertyName);
        private static PropertyChangedEventArgs printFormFullParametersBlobPropertyChangedArgs =
            new PropertyChangedEventArgs(printFormFullParametersBlobPropertyName);

        private static PropertyChangingEventArgs errorDataPropertyChangingArgs =
            new PropertyChangingEventArgs(errorDataPropertyName);
        private static PropertyChangedEventArgs errorDataPropertyChangedArgs =
            new PropertyChangedEventArgs(errorDataPropertyName);

        /// <summary>
        /// A null property name in these two args means all properties; RejectChanges and
        /// AcceptChanges use them to announce a bulk change in one event each.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs =
            new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs =
            new PropertyChangedEventArgs(null);

        /// <summary>
        /// Name of the State reference as listed in the descriptor's References; it is not handled
        /// by the indexer or IsPropertyChanged, which know only the twelve columns.
        /// </summary>
        private const string stateReferencePropertyName = "State";
        /// <summary>
        /// Plain field behind State, outside the EditableValue scheme, so it is not change-tracked,
        /// compared in Equals, or copied by the copy constructor.
        /// </summary>
        private PrintTaskState stateReferenceValue;

        /// <summary>
        /// Property changing event.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises the property changing event.
        /// </summary>
        /// <param name="args">The event args.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="Some other classes may need this method, that do not use events.")]
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Mirrors OnPropertyChanged; setters call this before writing so handlers can still
            // read the old value.
            if (PropertyChanging != null)
            {
				PropertyChanging(this, args);
            }
        }

        /// <summary>
        /// Saved flag.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get
            {
                // Plain get/set with no events and no effect on IsChanged.
                return saved;
            }
            set
            {
				this.saved = value;
            }
        }

		/// <summary>
		/// Initialized flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			get
			{
				// Reachable only through an IEntity reference because of the explicit
				// implementation; like Saved it raises no events.
				return this.initialized;
			}

			set
			{
				this.initialized = value;
			}
		}

        /// <summary>
        /// Gets or sets the value of the specified property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
		[SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")]
        public object this[string propertyName]
        {
            get
            {
                // Name-based access to the twelve columns; a name outside that set, including
                // "State", throws ArgumentOutOfRangeException from the helpers below.
                return GetPropertyValue(propertyName);
            }
            set
            {
                SetPropertyValue(propertyName, value);
            }
        }

		/// <summary>
		/// Determines whether the specified property has been changed
		/// since the last <see cref="M:IBusinessObject.AcceptChanges"/> call.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>True if the specified property is changed; false otherwise.</returns>
        public bool IsPropertyChanged(string propertyName)
        {
			// Maps a column name to its per-field IsXChanged property; names are matched exactly
			// and case-sensitively by the switch, so "id" instead of "ID" throws.
			switch (propertyName)
			{
				case idPropertyName:
					return this.IsIDChanged;
				case packageIDPropertyName:
					return this.IsPackageIDChanged;
				case stateIDPropertyName:
					return this.IsStateIDChanged;
				case objectIDPropertyName:
					return this.IsObjectIDChanged;
				case recordIDPropertyName:
					return this.IsRecordIDChanged;
				case recordListPropertyName:
					return this.IsRecordListChanged;
				case copiesPropertyName:
					return this.IsCopiesChanged;
				case printFormIDPropertyName:
					return this.IsPrintFormIDChanged;
				case printFormDataBlobPropertyName:
					return this.IsPrintFormDataBlobChanged;
				case printFormParametersBlobPropertyName:
					return this.IsPrintFormParametersBlobChanged;
				case printFormFullParametersBlobPropertyName:
					return this.IsPrintFormFullParametersBlobChanged;
				case errorDataPropertyName:
					return this.IsErrorDataChanged;
				default:
					// An unknown name throws instead of returning false, so callers must pass one
					// of the twelve column names.
					throw new ArgumentOutOfRangeException("propertyName");
			}
        }

		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		private object GetPropertyValue(string propertyName)
		{
			// Returns the wrapped value boxed as object; a null long? or null string or array
			// comes back as null.
			switch (propertyName)
			{
				case idPropertyName:
					return this.idValue.Value;
				case packageIDPropertyName:
					return this.packageIDValue.Value;
				case stateIDPropertyName:
					return this.stateIDValue.Value;
				case objectIDPropertyName:
					return this.objectIDValue.Value;
				case recordIDPropertyName:
					return this.recordIDValue.Value;
				case recordListPropertyName:
					return this.recordListValue.Value;
				case copiesPropertyName:
					return this.copiesValue.Value;
				case printFormIDPropertyName:
					return this.printFormIDValue.Value;
				case printFormDataBlobPropertyName:
					return this.printFormDataBlobValue.Value;
				case printFormParametersBlobPropertyName:
					return this.printFormParametersBlobValue.Value;
				case printFormFullParametersBlobPropertyName:
					return this.printFormFullParametersBlobValue.Value;
				case errorDataPropertyName:
					return this.errorDataValue.Value;
				default:
				throw new ArgumentOutOfRangeException("propertyName");
			}
        }

        private void SetPropertyValue(string propertyName, object value)
        {
            // Writes straight into the EditableValue, so unlike the typed setters this raises
            // neither PropertyChanging nor PropertyChanged and skips the NotEqualsTo check.
            switch (propertyName)
			{
				case idPropertyName:
					// The cast is an unboxing, which needs the exact boxed type: setting
					// this["ID"] = 5 boxes an int and throws InvalidCastException, while 5L works;
					// a null value here throws NullReferenceException.
					this.idValue.Value = (long)value;
					break;
				case packageIDPropertyName:
					this.packageIDValue.Value = (long)value;
					break;
				case stateIDPropertyName:
					this.stateIDValue.Value = (long)value;
					break;
				case objectIDPropertyName:
					// Unboxing to long? accepts null as well as a boxed long, so this["ObjectID"]
					// = null clears the value without error.
					this.objectIDValue.Value = (long?)value;
					break;
				case recordIDPropertyName:
					this.recordIDValue.Value = (long?)value;
					break;
				case recordListPropertyName:
					// Reference-type casts accept null, so the string and byte[] columns can be
					// cleared through the indexer; any other type throws InvalidCastException.
					this.recordListValue.Value = (string)value;
					break;
				case copiesPropertyName:
					this.copiesValue.Value = (long)value;
					break;
				case printFormIDPropertyName:
					this.printFormIDValue.Value = (long)value;
					break;
				case printFormDataBlobPropertyName:
					this.printFormDataBlobValue.Value = (byte[])value;
					break;
				case printFormParametersBlobPropertyName:
					this.printFormParametersBlobValue.Value = (byte[])value;
					break;
				case printFormFullParametersBlobPropertyName:
					this.printFormFullParametersBlobValue.Value = (byte[])value;
					break;
				case errorDataPropertyName:
					this.errorDataValue.Value = (string)value;
					break;

				// As in the getter, an unrecognised name throws before anything is written.
				default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Identity.
        /// </summary>
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ID")]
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
                // Each typed setter follows the same pattern: when NotEqualsTo reports no
                // difference nothing happens and no events fire, otherwise changing is raised, the
                // value stored, and changed raised, in that order.
                if (idValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Print package identity.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PackageID")]
        [Column(Name = "PRINT_PACK_ID", CanBeNull = false)]
        public long PackageID
        {
            get
            {
                return packageIDValue.Value;
            }
            set
            {
                if (packageIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(packageIDPropertyChangingArgs);
                    packageIDValue.Value = value;
                    OnPropertyChanged(packageIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Task state identity.
        /// </summary>
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_StateID")]
        [Column(Name = "STATE_ID", CanBeNull = false)]
        [Browsable(true)]
        public long StateID
        {
            get
            {
                return stateIDValue.Value;
            }
            set
            {
                // Setting StateID does not touch the State reference, and assigning State does not
                // update StateID; keeping the two consistent is up to the caller.
                if (stateIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(stateIDPropertyChangingArgs);
                    stateIDValue.Value = value;
                    OnPropertyChanged(stateIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Object identity.
        /// </summary>
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ObjectID")]
        [Column(Name = "OBJECT_ID", CanBeNull = true)]
        [Browsable(true)]
        public long? ObjectID
        {
            get
            {
                return objectIDValue.Value;
            }
            set
            {
                // For the nullable columns the comparison covers null too, so changing null to a
                // value or back counts as a change and raises the events.
                if (objectIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(objectIDPropertyChangingArgs);
                    objectIDValue.Value = value;
                    OnPropertyChanged(objectIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Record identity.
        /// </summary>
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_RecordID")]
        [Column(Name = "RECORD_ID", CanBeNull = true)]
        [Browsable(true)]
        public long? RecordID
        {
            get
            {
                return recordIDValue.Value;
            }
            set
            {
                if (recordIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(recordIDPropertyChangingArgs);
                    recordIDValue.Value = value;
                    OnPropertyChanged(recordIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// List of records.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_RecordList")]
        [Column(Name = "RECORD_LIST", CanBeNull = true)]
        public string RecordList
        {
            get
            {
                return recordListValue.Value;
            }
            set
            {
                if (recordListValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(recordListPropertyChangingArgs);
                    recordListValue.Value = value;
                    OnPropertyChanged(recordListPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Copies.
        /// </summary>
        [Column(Name = "COPIES", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Copies")]
        public long Copies
        {
            get
            {
                return copiesValue.Value;
            }
            set
            {
                // No range check is applied; zero or negative counts are stored as given, with 1
                // only as the constructor default.
                if (copiesValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(copiesPropertyChangingArgs);
                    copiesValue.Value = value;
                    OnPropertyChanged(copiesPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Print form ID.
        /// </summary>
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormID")]
        [Browsable(true)]
        [Column(Name = "PRINT_FORM_ID", CanBeNull = false)]
        public long PrintFormID
        {
            get
            {
                return printFormIDValue.Value;
            }
            set
            {
                if (printFormIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(printFormIDPropertyChangingArgs);
                    printFormIDValue.Value = value;
                    OnPropertyChanged(printFormIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Print form data.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormDataBlob")]
        [Column(Name = "PRINT_FORM_DATA", CanBeNull = true)]
        public byte[] PrintFormDataBlob
        {
            get
            {
                return printFormDataBlobValue.Value;
            }
            set
            {
                if (printFormDataBlobValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(printFormDataBlobPropertyChangingArgs);
                    printFormDataBlobValue.Value = value;
                    OnPropertyChanged(printFormDataBlobPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Print form parameters.
        /// </summary>
        [Browsable(true)]
        [Column(Name = "PRINT_FORM_PARAMS", CanBeNull = true)]
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormParametersBlob")]
        public byte[] PrintFormParametersBlob
        {
            get
            {
                return printFormParametersBlobValue.Value;
            }
            set
            {
                if (printFormParametersBlobValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(printFormParametersBlobPropertyChangingArgs);
                    printFormParametersBlobValue.Value = value;
                    OnPropertyChanged(printFormParametersBlobPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Print form full parameters.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormFullParametersBlob")]
        [Column(Name = "PRINT_FORM_FULL_PARAMS", CanBeNull = true)]
        public byte[] PrintFormFullParametersBlob
        {
            get
            {
                return printFormFullParametersBlobValue.Value;
            }
            set
            {
                if (printFormFullParametersBlobValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(printFormFullParametersBlobPropertyChangingArgs);
                    printFormFullParametersBlobValue.Value = value;
                    OnPropertyChanged(printFormFullParametersBlobPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Error data.
        /// </summary>
        [Column(Name = "ERROR_DATA", CanBeNull = true)]
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ErrorData")]
        [Browsable(true)]
        public string ErrorData
        {
            get
            {
                return errorDataValue.Value;
            }
            set
            {
                if (errorDataValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(errorDataPropertyChangingArgs);
                    errorDataValue.Value = value;
                    OnPropertyChanged(errorDataPropertyChangedArgs);
                }
            }
        }

		/// <summary>
		/// Gets a value indicating whether Id is changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
        public bool IsIDChanged
		{
			get
			{
				// Each IsXChanged property reports only its own wrapper, and IsPropertyChanged
				// dispatches to these by name.
				return this.idValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether PackageID is changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
        public bool IsPackageIDChanged
		{
			get
			{
				return this.packageIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether StateID is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsStateIDChanged
		{
			get
			{
				return this.stateIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether ObjectID is changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
        public bool IsObjectIDChanged
		{
			get
			{
				return this.objectIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether RecordID is changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
        public bool IsRecordIDChanged
		{
			get
			{
				return this.recordIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether RecordList is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRecordListChanged
		{
			get
			{
				return this.recordListValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether Copies is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCopiesChanged
		{
			get
			{
				return this.copiesValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether PrintFormID is changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
        public bool IsPrintFormIDChanged
		{
			get
			{
				return this.printFormIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether PrintFormDataBlob is changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
        public bool IsPrintFormDataBlobChanged
		{
			get
			{
				return this.printFormDataBlobValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether PrintFormParametersBlob is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsPrintFormParametersBlobChanged
		{
			get
			{
				return this.printFormParametersBlobValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether PrintFormFullParametersBlob is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsPrintFormFullParametersBlobChanged
		{
			get
			{
				return this.printFormFullParametersBlobValue.IsChanged;
			}
		}

		/// <summary>
		/// Gets a value indicating whether ErrorData is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsErrorDataChanged
		{
			get
			{
				return this.errorDataValue.IsChanged;
			}
		}

        /// <summary>
        /// <see cref="State"/> reference.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "StateID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(PrintTaskQueue), "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_State")]
        public PrintTaskState State
        {
            get
            {
                // Returns whatever was last assigned or deserialized; nothing in this class loads
                // it from StateID.
                return stateReferenceValue;
            }

            set
            {
                // Raises no change events and marks nothing as changed.
                stateReferenceValue = value;
            }
        }

		/// <summary>
		/// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="System.Object" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object other)
		{
			// The as-cast turns a null or a non-PrintTaskQueue argument into null, which the typed
			// overload treats as not equal.
			return Equals(other as PrintTaskQueue);
		}

		/// <summary>
		/// Determines whether the specified <see cref="PrintTaskQueue" /> is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="PrintTaskQueue" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="PrintTaskQueue" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals(PrintTaskQueue other)
		{
			// Each field is then compared with the wrapper's own Equals, returning false at the
			// first mismatch; the State reference and the two flags are not compared.
			if (other == null)
			{
				return false;
			}
			
			if (! other.idValue.Equals(this.idValue))
			{
				return false;
			}
			
			if (! other.packageIDValue.Equals(this.packageIDValue))
			{
				return false;
			}
			
			if (! other.stateIDValue.Equals(this.stateIDValue))
			{
				return false;
			}
			
			if (! other.objectIDValue.Equals(this.objectIDValue))
			{
				return false;
			}
			
			if (! other.recordIDValue.Equals(this.recordIDValue))
			{
				return false;
			}
			
			if (! other.recordListValue.Equals(this.recordListValue))
			{
				return false;
			}
			
			if (! other.copiesValue.Equals(this.copiesValue))
			{
				return false;
			}
			
			if (! other.printFormIDValue.Equals(this.printFormIDValue))
			{
				return false;
			}
			
			if (! other.printFormDataBlobValue.Equals(this.printFormDataBlobValue))
			{
				return false;
			}
			
			if (! other.printFormParametersBlobValue.Equals(this.printFormParametersBlobValue))
			{
				return false;
			}
			
			if (! other.printFormFullParametersBlobValue.Equals(this.printFormFullParametersBlobValue))
			{
				return false;
			}
			
			if (! other.errorDataValue.Equals(this.errorDataValue))
			{
				return false;
			}
			// Reached only when all twelve wrapped values compare equal.
			return true;
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// XOR of a fixed seed with every field's hash, covering the same twelve fields
				// Equals compares, so equal records hash alike; since the hash follows mutable
				// values, a record used as a dictionary key should not be edited while stored.
				return 19088743 ^
					this.idValue.GetHashCode() ^
					this.packageIDValue.GetHashCode() ^
					this.stateIDValue.GetHashCode() ^
					this.objectIDValue.GetHashCode() ^
					this.recordIDValue.GetHashCode() ^
					this.recordListValue.GetHashCode() ^
					this.copiesValue.GetHashCode() ^
					this.printFormIDValue.GetHashCode() ^
					this.printFormDataBlobValue.GetHashCode() ^
					this.printFormParametersBlobValue.GetHashCode() ^
					this.printFormFullParametersBlobValue.GetHashCode() ^
					this.errorDataValue.GetHashCode();
			}
		}

		/// <summary>
		/// Gets the class descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Instance access to the same descriptor, so each call also builds a new
				// descriptor object.
				return StaticClassDescriptor;
			}
		}
		
		/// <summary>
		/// Gets the static class descriptor.
		/// </summary>
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// A new DictionaryDescriptor is built on every read, and it is exported under the
				// "AllDescriptors" contract for composition; its contents are repeated in
				// GetDescriptorByID, and the two must be kept in step.
				return new DictionaryDescriptor
				{
					Type = typeof(PrintTaskQueue), 
					ID = 169L,
					Name = "PrintTaskQueue",
					Guid = new Guid("898a4d21-aec7-b2f4-326a-bd1087dd93f6"),
					IsKernel = true,
					TableName = "KERNEL.PRINT_TASK_QUEUE",
					MapObjectName = "KERNEL.PRINT_TASK_QUEUE",
					SequenceName = "KERNEL.PRINT_TASK_QUEUE_SEQ",
					DisplayFormat = ValueDisplayFormat,
					Comments = "Print task queue.",
					Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue"),

					ImplementedInterfaces = new List<string>
					{
						"IDictionaryRecord"
					},
					
					IsCached = false,

					IsSmall = false,

					TransparentTranslation = false,

					NotificationEnabled = true,

					DefaultSearchProperty = PrintTaskQueue.recordListPropertyName,

					ParentProperty = string.Empty,

					FilterProperties = new List<string>
					{
						PrintTaskQueue.idPropertyName,
						PrintTaskQueue.packageIDPropertyName,
						PrintTaskQueue.stateIDPropertyName,
						PrintTaskQueue.objectIDPropertyName,
						PrintTaskQueue.recordIDPropertyName,
						PrintTaskQueue.recordListPropertyName,
						PrintTaskQueue.copiesPropertyName,
						PrintTaskQueue.printFormIDPropertyName,
						PrintTaskQueue.errorDataPropertyName
					},

					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					
					Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							// One descriptor per column, in field order, maps the property name to
							// its column and type; the three blob columns are Binary, RecordList
							// and ErrorData AnsiString, and DefaultValue is a string, empty except
							// "-1" for StateID and "1" for Copies.
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = "ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = true,

							Comments = "Identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.packageIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PackageID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PRINT_PACK_ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = true,

							Comments = "Print package identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.stateIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_StateID"),
							Type = PropertyTypes.Int64,
							ColumnName = "STATE_ID",
							DefaultValue = "-1",
							StringSize = 0,
							IsRequired = true,

							Comments = "Task state identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.objectIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ObjectID"),
							Type = PropertyTypes.Int64,
							ColumnName = "OBJECT_ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Object identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.recordIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_RecordID"),
							Type = PropertyTypes.Int64,
							ColumnName = "RECORD_ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Record identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.recordListPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_RecordList"),
							Type = PropertyTypes.AnsiString,
							ColumnName = "RECORD_LIST",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "List of records.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.copiesPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Copies"),
							Type = PropertyTypes.Int64,
							ColumnName = "COPIES",
							DefaultValue = "1",
							StringSize = 0,
							IsRequired = true,

							Comments = "Copies.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.printFormIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PRINT_FORM_ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = true,

							Comments = "Print form ID.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.printFormDataBlobPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormDataBlob"),
							Type = PropertyTypes.Binary,
							ColumnName = "PRINT_FORM_DATA",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Print form data.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.printFormParametersBlobPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormParametersBlob"),
							Type = PropertyTypes.Binary,
							ColumnName = "PRINT_FORM_PARAMS",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Print form parameters.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.printFormFullParametersBlobPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormFullParametersBlob"),
							Type = PropertyTypes.Binary,
							ColumnName = "PRINT_FORM_FULL_PARAMS",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Print form full parameters.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.errorDataPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ErrorData"),
							Type = PropertyTypes.AnsiString,
							ColumnName = "ERROR_DATA",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Error data.",
						},
					},

					References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							// The one reference ties State to the StateID key and resolves the
							// target's descriptor lazily through
							// PrintTaskState.StaticClassDescriptor.
							ID = 0L,
							Name = PrintTaskQueue.stateReferencePropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_State"),
							Type = "PrintTaskState",
							ThisKey = PrintTaskQueue.stateIDPropertyName,
							Comments = "Task state.",
		GetClassDescriptor = () => PrintTaskState.StaticClassDescriptor
						},
					},

					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							// Lookup properties cover the same nine columns as FilterProperties,
							// leaving out the three blob columns; captions come from separate
							// "_Lookup__" resource keys.
							ID = 0L,
							Name = PrintTaskQueue.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__ID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.packageIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__PackageID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.stateIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__StateID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.objectIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__ObjectID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.recordIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__RecordID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.recordListPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__RecordList"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.copiesPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__Copies"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.printFormIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__PrintFormID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.errorDataPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__ErrorData"),
							Comments = null,
						},
					},
				};
			}
		}

		/// <summary>
		/// Exported under the "DescriptorLocator" contract; it answers only for its own class ID.
		/// </summary>
		[System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			
			switch (id)
			{
			    // For 169, the ID also used in StaticClassDescriptor, it builds a descriptor with
			    // the same contents as that property, so both places have to change together.
			    case 169L:
			        return new DictionaryDescriptor
				{
					Type = typeof(PrintTaskQueue), 
					ID = 169L,
					Name = "PrintTaskQueue",
					Guid = new Guid("898a4d21-aec7-b2f4-326a-bd1087dd93f6"),
					IsKernel = true,
					TableName = "KERNEL.PRINT_TASK_QUEUE",
					MapObjectName = "KERNEL.PRINT_TASK_QUEUE",
					SequenceName = "KERNEL.PRINT_TASK_QUEUE_SEQ",
					DisplayFormat = ValueDisplayFormat,
					Comments = "Print task queue.",
					Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue"),

					ImplementedInterfaces = new List<string>
					{
						"IDictionaryRecord"
					},						
					
					IsCached = false,

					IsSmall = false,

					TransparentTranslation = false,

					NotificationEnabled = true,

					DefaultSearchProperty = PrintTaskQueue.recordListPropertyName,

					ParentProperty = string.Empty,

					FilterProperties = new List<string>
					{
						PrintTaskQueue.idPropertyName,
						PrintTaskQueue.packageIDPropertyName,
						PrintTaskQueue.stateIDPropertyName,
						PrintTaskQueue.objectIDPropertyName,
						PrintTaskQueue.recordIDPropertyName,
						PrintTaskQueue.recordListPropertyName,
						PrintTaskQueue.copiesPropertyName,
						PrintTaskQueue.printFormIDPropertyName,
						PrintTaskQueue.errorDataPropertyName
					},

					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ID"),
							Type = PropertyTypes.Int64,
							ColumnName = "ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = true,

							Comments = "Identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.packageIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PackageID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PRINT_PACK_ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = true,

							Comments = "Print package identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.stateIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_StateID"),
							Type = PropertyTypes.Int64,
							ColumnName = "STATE_ID",
							DefaultValue = "-1",
							StringSize = 0,
							IsRequired = true,

							Comments = "Task state identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.objectIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ObjectID"),
							Type = PropertyTypes.Int64,
							ColumnName = "OBJECT_ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Object identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.recordIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_RecordID"),
							Type = PropertyTypes.Int64,
							ColumnName = "RECORD_ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Record identity.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.recordListPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_RecordList"),
							Type = PropertyTypes.AnsiString,
							ColumnName = "RECORD_LIST",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "List of records.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.copiesPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Copies"),
							Type = PropertyTypes.Int64,
							ColumnName = "COPIES",
							DefaultValue = "1",
							StringSize = 0,
							IsRequired = true,

							Comments = "Copies.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.printFormIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PRINT_FORM_ID",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = true,

							Comments = "Print form ID.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.printFormDataBlobPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormDataBlob"),
							Type = PropertyTypes.Binary,
							ColumnName = "PRINT_FORM_DATA",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Print form data.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.printFormParametersBlobPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormParametersBlob"),
							Type = PropertyTypes.Binary,
							ColumnName = "PRINT_FORM_PARAMS",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Print form parameters.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.printFormFullParametersBlobPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_PrintFormFullParametersBlob"),
							Type = PropertyTypes.Binary,
							ColumnName = "PRINT_FORM_FULL_PARAMS",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Print form full parameters.",
						},
						
						new DictionaryPropertyDescriptor
						{
							IsTranslatable = false,
							ID = 0L,
							Name = PrintTaskQueue.errorDataPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_ErrorData"),
							Type = PropertyTypes.AnsiString,
							ColumnName = "ERROR_DATA",
							DefaultValue = "",
							StringSize = 0,
							IsRequired = false,

							Comments = "Error data.",
						},
					},

					References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.stateReferencePropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_State"),
							Type = "PrintTaskState",
							ThisKey = PrintTaskQueue.stateIDPropertyName,
							Comments = "Task state.",
		GetClassDescriptor = () => PrintTaskState.StaticClassDescriptor
						},
					},

					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__ID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.packageIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__PackageID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.stateIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__StateID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.objectIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__ObjectID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.recordIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__RecordID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.recordListPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__RecordList"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.copiesPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__Copies"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.printFormIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__PrintFormID"),
							Comments = null,
						},
						
						new LookupPropertyDescriptor
						{
							ID = 0L,
							Name = PrintTaskQueue.errorDataPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintTaskQueue).Assembly, "Ultima.Metadata.Classes.Resources", "PrintTaskQueue_Lookup__ErrorData"),
							Comments = null,
						},					
					},
				};

			}
			// Any other ID yields null rather than an exception, so a caller can try one locator
			// after another.
			return null;
		}
		
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString()
        {
            // Fills ValueDisplayFormat's placeholders from this object through the FormatWith
            // extension; every placeholder there names an existing column property.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // A FormatException is traced and turned into a message string instead of being
                // rethrown, so ToString never fails for that reason; other exception types still
                // propagate.
                Trace.WriteLine(ex.ToString());
                return "PrintTaskQueue.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        /// <summary>
        /// Backing store for LinkTables, created on first access and then reused.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is built lazily with GetLinkTable and SetLinkTable as its read and
                // write callbacks.
                return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
			// Both link-table callbacks throw for any name, so this record exposes no link tables;
			// any lookup or assignment that reaches them fails with ArgumentOutOfRangeException.
			throw new ArgumentOutOfRangeException("linkTableName");
        }
        private ILinkTable GetLinkTable(string linkTableName)
        {
			throw new ArgumentOutOfRangeException("linkTableName");
        }
              
        /// <summary>
        /// Backing store for DictionaryLists, created lazily in the same way as the link-table
        /// store.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
                
            }
        }
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
			// As with link tables, every name is rejected, so this record has no dictionary lists.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Print form data stored in <see cref="PrintFormDataBlob"/>; null when the blob is empty or unreadable.
        /// </summary>
        public SlimTable PrintFormData
        {
            // Deserializes a new object from the blob on every read, so changes made to the
            // returned table are not stored until it is assigned back.
            get
            {
                // A null blob short-circuits to null without touching the formatter.
                if (PrintFormDataBlob == null)
                {
                    return null;
                }
                try
                {
                    // The formatter is given a BlobBinder, so it only builds types on that
                    // binder's list; the as-cast then yields null if the stored object is of
                    // another listed type.
                    using (var ms = new System.IO.MemoryStream(PrintFormDataBlob))
                        return new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new BlobBinder() }.Deserialize(ms) as SlimTable;
                }
                catch { }
                // Reached when deserialization throws, including the binder's
                // SerializationException for an unlisted type, so an unreadable blob surfaces as
                // null rather than an error.
                return null;
            }
            set
            {
                // Assigning null clears the blob through the PrintFormDataBlob setter, which
                // raises the usual change events.
                if (value == null)
                {
                    PrintFormDataBlob = null;
                    return;
                }
                using (var ms = new System.IO.MemoryStream())
                {
                    // Serialization uses no binder; the restriction applies only when reading
                    // back.
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, value);
                    // Assigning through the property, not the field, keeps change tracking and
                    // events in effect: a new byte array that NotEqualsTo treats as different
                    // marks the column changed.
                    PrintFormDataBlob = ms.ToArray();
                }
            }
        }

        

        /// <summary>
        /// Print form parameters stored in <see cref="PrintFormParametersBlob"/>; null when the blob is empty or unreadable.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, object> PrintFormParameters
        {
            get
            {
                // Same read pattern as PrintFormData: null blob gives null, a fresh dictionary is
                // built per read, and failures are swallowed.
                if (PrintFormParametersBlob == null)
                {
                    return null;
                }
                try
                {
                    // The as-cast to IDictionary<string, object> succeeds for a Dictionary<string,
                    // object>, which is the only dictionary type the binder lets through.
                    using (var ms = new System.IO.MemoryStream(PrintFormParametersBlob))
                        return new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new BlobBinder() }.Deserialize(ms) as System.Collections.Generic.IDictionary<string, object>;
                }
                catch { }
                return null;
            }
            set
            {
                if (value == null)
                {
                    PrintFormParametersBlob = null;
                    return;
                }
                using (var ms = new System.IO.MemoryStream())
                {
                    // Any IDictionary implementation can be written here, but only one whose types
                    // appear in BlobBinder's list reads back; another dictionary class stores fine
                    // and then comes back as null.
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, value);
                    PrintFormParametersBlob = ms.ToArray();
                }
            }
        }

        

        /// <summary>
        /// Full print form parameters stored in <see cref="PrintFormFullParametersBlob"/>; null when the blob is empty or unreadable.
        /// </summary>
        public Ultima.Printing.PrintFormParameters PrintFormFullParameters
        {
            get
            {
                // Follows the same null, deserialize, and swallow-to-null path for the full
                // parameters object.
                if (PrintFormFullParametersBlob == null)
                {
                    return null;
                }
                try
                {
                    using (var ms = new System.IO.MemoryStream(PrintFormFullParametersBlob))
                        return new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new BlobBinder() }.Deserialize(ms) as Ultima.Printing.PrintFormParameters;
                }
                catch { }
                return null;
            }
            set
            {
                if (value == null)
                {
                    PrintFormFullParametersBlob = null;
                    return;
                }
                using (var ms = new System.IO.MemoryStream())
                {
                    // Serializes without a binder and stores the bytes through the
                    // PrintFormFullParametersBlob setter so the change is tracked.
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, value);
                    PrintFormFullParametersBlob = ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Lets the BinaryFormatter of the three blobs above build only the types that their setters store,
        /// so a blob that names any other type is unreadable and nothing of that type is built.
        /// </summary>
        private sealed class BlobBinder : SerializationBinder
        {
            /// <summary>
            /// The types the three blob getters may build: the two payload classes,
            /// Dictionary&lt;string, object&gt; with its KeyValuePair entries, and the runtime type
            /// of the default string comparer, which Dictionary serializes alongside its entries.
            /// </summary>
            private static readonly Type[] storedTypes =
            {
                typeof(SlimTable), typeof(Ultima.Printing.PrintFormParameters),
                typeof(Dictionary<string, object>), typeof(KeyValuePair<string, object>), EqualityComparer<string>.Default.GetType()
            };

            /// <summary>
            /// Called by BinaryFormatter for each type named in the stream; the returned Type is
            /// the one that gets built.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (var type in storedTypes)
                {
                    // Both the type's full name and its assembly's full name must match exactly,
                    // so the same type name from a different assembly identity is refused.
                    if (type.FullName == typeName && type.Assembly.FullName == assemblyName)
                    {
                        return type;
                    }
                }
                // Any type not on the list stops deserialization here; the getters catch this
                // exception and return null.
                throw new SerializationException("A print task blob may not hold " + typeName + ".");
            }
        }

    }

}
