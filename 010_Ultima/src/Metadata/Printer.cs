/*
 * Maps one row of the KERNEL.PRINTERS table to an editable record with five column properties: ID,
 * Name, SysName, Description and PrintServerID. Each property value sits in an EditableValue
 * wrapper, and the class's change-tracking, edit, serialization and equality members forward to
 * all five wrappers in the same fixed order. Each setter raises PropertyChanging, stores the value
 * and then raises PropertyChanged. RejectChanges and AcceptChanges instead raise one pair of
 * events with a null property name. The class describes itself with a DictionaryDescriptor that is
 * built from scratch on every request, both through StaticClassDescriptor and through the exported
 * lookup for id 159. Link-table and dictionary-table stores are exposed, but every name passed to
 * them throws.
 */
namespace Ultima.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Data.Linq.Mapping;
    using System.Runtime.Serialization;
    using Ultima.EditableObjects;
    using Ultima.Localization;
    using Ultima.ClassDescriptors;

    [LocalizedDisplayName(typeof(Printer), "Ultima.Metadata.Classes.Resources", nameof(Printer))]
    [Table(Name = "KERNEL.PRINTERS")]
    [Serializable]
    public class Printer : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<Printer>
    {
        /// <summary>
        /// Property-name keys, declared const so they can serve as case labels in
        /// IsPropertyChanged, GetPropertyValue and SetPropertyValue. They also name the cached
        /// event args below. Renaming one changes the string that callers must pass to the indexer.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string namePropertyName = "Name";
        private const string sysNamePropertyName = "SysName";
        private const string descriptionPropertyName = "Description";
        private const string printServerIDPropertyName = "PrintServerID";

        /// <summary>
        /// A "{Name}" placeholder that ToString hands to FormatWith, and that both descriptors
        /// publish as DisplayFormat. If a placeholder names a property that does not exist,
        /// ToString catches the resulting FormatException.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";

		// The ID property
		private EditableValue<long> idValue;

		// The Name property
		private EditableValue<string> nameValue;

		// The SysName property
		private EditableValue<string> sysNameValue;

		// The Description property
		private EditableValue<string> descriptionValue;

		// The PrintServerID property
		private EditableValue<long> printServerIDValue;

        // The PropertyChanged event
        private PropertyChangedEventHandler onPropertyChanged;

		// The PropertyChanging event
		private PropertyChangingEventHandler onPropertyChanging;

        // indicates whether this entity is saved
        private bool saved;

        // indicates whether this entity is initialized
        private bool initialized;

        // link tables store
        private KeyValueStore<string, ILinkTable> linkTableStore;

        // dictionary tables store
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        // The PrintServer Association
        private PrintServer printServer;

        /// <summary>
        /// Event args are created once per property and shared by all instances, so a setter
        /// allocates nothing when it notifies. Sharing is harmless because PropertyName is
        /// read-only on these args types.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
        private static PropertyChangingEventArgs sysNamePropertyChangingArgs = new PropertyChangingEventArgs(sysNamePropertyName);
        private static PropertyChangedEventArgs sysNamePropertyChangedArgs = new PropertyChangedEventArgs(sysNamePropertyName);
        private static PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs(descriptionPropertyName);
        private static PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs(descriptionPropertyName);
        private static PropertyChangingEventArgs printServerIDPropertyChangingArgs = new PropertyChangingEventArgs(printServerIDPropertyName);
        private static PropertyChangedEventArgs printServerIDPropertyChangedArgs = new PropertyChangedEventArgs(printServerIDPropertyName);
        /// <summary>
        /// A null PropertyName tells listeners that every property may have changed. RejectChanges
        /// and AcceptChanges use this pair in place of five separate notifications.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        /// <summary>
        /// Primary-key column that cannot be null.
        /// </summary>
        [LocalizedDisplayName(typeof(Printer), "Ultima.Metadata.Classes.Resources", "Printer_ID")]
        [Browsable(true)]
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        public long ID
        {
            get { return idValue.Value; }            
            set
            {
            	// The setter notifies only when the wrapper reports that the new value differs, so
            	// assigning the current value raises no events. Changing handlers run before the
            	// store and still read the old value; changed handlers run after it and read the
            	// new one.
            	if (idValue.NotEqualsTo(value))
            	{
            		OnPropertyChanging(idPropertyChangingArgs);
		            idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
            	}
            }
        }

        /// <summary>
        /// NAME column; it cannot be null and is the descriptor's default search property.
        /// </summary>
        [Browsable(true)]
        [Column(Name = "NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(Printer), "Ultima.Metadata.Classes.Resources", "Printer_Name")]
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

        /// <summary>
        /// SYS_NAME column; it cannot be null.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(Printer), "Ultima.Metadata.Classes.Resources", "Printer_SysName")]
        [Column(Name = "SYS_NAME", CanBeNull = false)]
        public string SysName
        {
            get { return sysNameValue.Value; }            
            set
            {
            	if (sysNameValue.NotEqualsTo(value))
            	{
            		OnPropertyChanging(sysNamePropertyChangingArgs);
		            sysNameValue.Value = value;
                    OnPropertyChanged(sysNamePropertyChangedArgs);
            	}
            }
        }

        /// <summary>
        /// DESCRIPTION is the only column mapped with CanBeNull = true, which matches IsRequired =
        /// false in the descriptors.
        /// </summary>
        [Column(Name = "DESCRIPTION", CanBeNull = true)]
        [LocalizedDisplayName(typeof(Printer), "Ultima.Metadata.Classes.Resources", "Printer_Description")]
        [Browsable(true)]
        public string Description
        {
            get { return descriptionValue.Value; }            
            set
            {
            	if (descriptionValue.NotEqualsTo(value))
            	{
            		OnPropertyChanging(descriptionPropertyChangingArgs);
		            descriptionValue.Value = value;
                    OnPropertyChanged(descriptionPropertyChangedArgs);
            	}
            }
        }

        /// <summary>
        /// Foreign-key column that the PrintServer association below joins on. A new instance
        /// starts it at -1 (see the constructor).
        /// </summary>
        [LocalizedDisplayName(typeof(Printer), "Ultima.Metadata.Classes.Resources", "Printer_PrintServerID")]
        [Browsable(true)]
        [Column(Name = "PRINT_SERVER_ID", CanBeNull = false)]
        public long PrintServerID
        {
            get { return printServerIDValue.Value; }            
            set
            {
            	if (printServerIDValue.NotEqualsTo(value))
            	{
            		OnPropertyChanging(printServerIDPropertyChangingArgs);
		            printServerIDValue.Value = value;
                    OnPropertyChanged(printServerIDPropertyChangedArgs);
            	}
            }
        }

        /// <summary>
        /// The association maps ThisKey PrintServerID to PrintServer's ID. The backing field is a
        /// plain reference with no wrapper. Setting it raises no events, does not change
        /// PrintServerID, and is not included in IsChanged, Equals or the copy constructor.
        /// </summary>
        [LocalizedDisplayName(typeof(Printer), "Ultima.Metadata.Classes.Resources", "Printer_PrintServer")]
        [Association(IsForeignKey = true, ThisKey = printServerIDPropertyName, OtherKey = "ID")]
        public PrintServer PrintServer
        {
            get { return printServer; }
            set { printServer = value; }
        }

        /// <summary>
        /// Each per-field flag reads its wrapper's IsChanged. They are hidden from property grids,
        /// and IsPropertyChanged routes to them by name.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged { get { return idValue.IsChanged; } }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsNameChanged { get { return nameValue.IsChanged; } }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsSysNameChanged { get { return sysNameValue.IsChanged; } }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsDescriptionChanged { get { return descriptionValue.IsChanged; } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsPrintServerIDChanged { get { return printServerIDValue.IsChanged; } }

        /// <summary>
        /// Four wrappers start at default(EditableValue&lt;T&gt;). PrintServerID is built with -1,
        /// which matches the "-1" DefaultValue in the PrintServerID property descriptor.
        /// </summary>
        public Printer()
        {
            idValue = default(EditableValue<long>);
            nameValue = default(EditableValue<string>);
            sysNameValue = default(EditableValue<string>);
            descriptionValue = default(EditableValue<string>);
            printServerIDValue = new EditableValue<long>(-1L);
        }

        /// <summary>
        /// Chains to the default constructor, so a null argument yields a default instance.
        /// Otherwise it rebuilds each of the five wrappers from the other's. saved, initialized,
        /// printServer and event subscribers are not copied. ICloneable.Clone relies on this
        /// constructor.
        /// </summary>
        public Printer(Printer other) : this()
        {
            if (other != null)
            {
                idValue = new EditableValue<long>(other.idValue);
                nameValue = new EditableValue<string>(other.nameValue);
                sysNameValue = new EditableValue<string>(other.sysNameValue);
                descriptionValue = new EditableValue<string>(other.descriptionValue);
                printServerIDValue = new EditableValue<long>(other.printServerIDValue);
            }
        }

        /// <summary>
        /// Deserialization constructor, the counterpart of GetObjectData. It reads the "S" and "I"
        /// flags, then rebuilds each wrapper with a StreamingContext that carries a per-field index
        /// from 0 to 4. Each index must equal the one used for the same field when writing;
        /// swapping two would load one field's data into another.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected Printer(SerializationInfo info, StreamingContext context)
        {
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            sysNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            descriptionValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            printServerIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
            // The associated PrintServer is read back as part of the same object graph and may be
            // null.
            PrintServer = (PrintServer)info.GetValue("PrintServer", typeof(PrintServer));
        }

        /// <summary>
        /// Writes the same keys and per-field indexes that the deserialization constructor reads.
        /// The field-to-index pairing (ID 0, Name 1, SysName 2, Description 3, PrintServerID 4)
        /// must stay the same on both sides. Link-table and dictionary-table stores are not
        /// written, so they are recreated lazily after a round trip.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            sysNameValue.GetObjectData(info, new StreamingContext(context.State, 2));
            descriptionValue.GetObjectData(info, new StreamingContext(context.State, 3));
            printServerIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
            info.AddValue("PrintServer", PrintServer);
        }

        /// <summary>
        /// Exposed only through the ICloneable interface. It copies the five wrappers but not the
        /// association or the flags.
        /// </summary>
        object ICloneable.Clone()
        {
            return new Printer(this);
        }

        /// <summary>
        /// Restores every wrapper through its RejectChanges.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
        		// When nothing has changed, the method returns without raising any events, so a
        		// repeated call is silent.
        		if (IsChanged)
        		{
                // Listeners get one null-name changing/changed pair around the whole revert
                // instead of one pair per field.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                nameValue.RejectChanges();
                sysNameValue.RejectChanges();
                descriptionValue.RejectChanges();
                printServerIDValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
        		}
        }

        /// <summary>
        /// Commits every wrapper through its AcceptChanges. It follows the same guard and single
        /// null-name notification as RejectChanges, and it does not touch Saved.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
        		if (IsChanged)
        		{
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                nameValue.AcceptChanges();
                sysNameValue.AcceptChanges();
                descriptionValue.AcceptChanges();
                printServerIDValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
        		}
        }

        /// <summary>
        /// True when at least one of the five wrappers reports a change. The PrintServer reference
        /// is not part of this check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // Short-circuit OR: evaluation stops at the first changed wrapper, checking in
                // declaration order.
                return idValue.IsChanged
                    || nameValue.IsChanged
                    || sysNameValue.IsChanged
                    || descriptionValue.IsChanged
                    || printServerIDValue.IsChanged
                    ;
            }
        }

        /// <summary>
        /// Forwards to each wrapper in turn. It raises no events and does not consult IsChanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            idValue.BeginEdit();
            nameValue.BeginEdit();
            sysNameValue.BeginEdit();
            descriptionValue.BeginEdit();
            printServerIDValue.BeginEdit();
        }

        /// <summary>
        /// Forwards to every wrapper and, unlike RejectChanges, raises no PropertyChanging or
        /// PropertyChanged events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            nameValue.CancelEdit();
            sysNameValue.CancelEdit();
            descriptionValue.CancelEdit();
            printServerIDValue.CancelEdit();
        }

        /// <summary>
        /// Forwards to each wrapper. Like BeginEdit and CancelEdit, it leaves the PrintServer
        /// reference untouched.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            nameValue.EndEdit();
            sysNameValue.EndEdit();
            descriptionValue.EndEdit();
            printServerIDValue.EndEdit();
        }

        /// <summary>
        /// Subscription without a lock. The loop builds a combined delegate from the snapshot it
        /// read, and CompareExchange installs it only if the field still holds that snapshot. If
        /// another thread changed the field in between, CompareExchange returns the newer delegate,
        /// and the loop retries with it. For example, two threads subscribing at once both read A;
        /// one installs A+X, the other sees A+X returned, and it retries to install A+X+Y. Neither
        /// subscription is lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = onPropertyChanged;
                PropertyChangedEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onPropertyChanged, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            remove
            {
                // Removal uses the same compare-and-retry loop. Delegate.Remove returns the list
                // unchanged when the handler is absent, and it returns null once the last handler
                // is removed.
                PropertyChangedEventHandler handler = onPropertyChanged;
                PropertyChangedEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onPropertyChanged, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Raises PropertyChanged with this instance as sender. With no subscribers it does
        /// nothing.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (onPropertyChanged != null)
                onPropertyChanged(this, args);
        }

        /// <summary>
        /// Same lock-free add/remove scheme as PropertyChanged, applied to the onPropertyChanging
        /// field.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                PropertyChangingEventHandler handler = onPropertyChanging;
                PropertyChangingEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onPropertyChanging, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            remove
            {
                PropertyChangingEventHandler handler = onPropertyChanging;
                PropertyChangingEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref onPropertyChanging, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Raises PropertyChanging with this instance as sender. Setters call it before storing,
        /// and the bulk methods call it before resetting the wrappers.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (onPropertyChanging != null)
                onPropertyChanging(this, args);
        }

        /// <summary>
        /// A plain flag that is serialized under "S". No change-tracking method reads or resets it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            get { return saved; }
            set { saved = value; }
        }

        /// <summary>
        /// Exposed only through IEntity and serialized under "I". Nothing else in this class reads
        /// it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized { get { return initialized; } set { initialized = value; } }

        /// <summary>
        /// Name-based access for generic code. Get and set go through the switches below, so only
        /// the five column names work, and matching is case-sensitive. PrintServer cannot be
        /// reached this way.
        /// </summary>
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Looks up the per-field flag by exact property name. For example, "ID" returns
        /// IsIDChanged, while "id" or "PrintServer" throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case namePropertyName:
                    return IsNameChanged;
                case sysNamePropertyName:
                    return IsSysNameChanged;
                case descriptionPropertyName:
                    return IsDescriptionChanged;
                case printServerIDPropertyName:
                    return IsPrintServerIDChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the wrapper's value boxed as object: a long for ID and PrintServerID, and a
        /// string, possibly null, for the others.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return idValue.Value;
                case namePropertyName:
                    return nameValue.Value;
                case sysNamePropertyName:
                    return sysNameValue.Value;
                case descriptionPropertyName:
                    return descriptionValue.Value;
                case printServerIDPropertyName:
                    return printServerIDValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Writes the wrapper directly and skips the public setters. It therefore raises no
        /// PropertyChanging or PropertyChanged events and performs no NotEqualsTo check.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // The cast unboxes, so the value must be a boxed long. A boxed int 5 throws
                    // InvalidCastException, and null throws NullReferenceException. The string
                    // cases accept null.
                    idValue.Value = (long)value;
                    break;
                case namePropertyName:
                    nameValue.Value = (string)value;
                    break;
                case sysNamePropertyName:
                    sysNameValue.Value = (string)value;
                    break;
                case descriptionPropertyName:
                    descriptionValue.Value = (string)value;
                    break;
                case printServerIDPropertyName:
                    printServerIDValue.Value = (long)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// The as-cast turns any non-Printer argument, including null, into null, so the typed
        /// overload returns false.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as Printer);
        }

        /// <summary>
        /// Value equality over the five wrappers, compared in declaration order with a return at
        /// the first mismatch. Saved, Initialized and the PrintServer reference do not take part.
        /// </summary>
        public bool Equals(Printer other)
        {
            if (other == null)
                return false;
            if (!other.idValue.Equals(idValue))
                return false;
            if (!other.nameValue.Equals(nameValue))
                return false;
            if (!other.sysNameValue.Equals(sysNameValue))
                return false;
            if (!other.descriptionValue.Equals(descriptionValue))
                return false;
            if (!other.printServerIDValue.Equals(printServerIDValue))
                return false;
            return true;
        }

        /// <summary>
        /// XORs a fixed seed with the hash of each of the five wrappers that Equals compares. The
        /// result changes whenever a property changes, so an instance must not be edited while it
        /// is stored as a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743
                ^ idValue.GetHashCode()
                ^ nameValue.GetHashCode()
                ^ sysNameValue.GetHashCode()
                ^ descriptionValue.GetHashCode()
                ^ printServerIDValue.GetHashCode()
                ;
        }

        /// <summary>
        /// Delegates to the static property, so each read builds and returns a new descriptor
        /// object.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

        /// <summary>
        /// Exported through MEF under the "AllDescriptors" contract. Each get builds a new
        /// DictionaryDescriptor and loads captions and icons from resources again. Its content
        /// duplicates case 159 of GetDescriptorByID, so any change made here must also be made
        /// there.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // ID 159 is the key GetDescriptorByID answers to. FilterProperties lists all five
                // columns, and DefaultSearchProperty names Name.
                return new DictionaryDescriptor
                {
                    ID = 159,
                    Name = "Printer",
                    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer"),
                    Type = typeof(Printer),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.PRINTERS",
                    MapObjectName = "KERNEL.PRINTERS",
                    SequenceName = "KERNEL.PRINTERS_SEQ",
                    Comments = "Printers.",
                    Guid = new Guid("1693fe37-9c4a-767b-22ba-b12c349b98c8"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = true,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = "Name",
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string> { "ID","Name","SysName","Description","PrintServerID" },
                    IconName = "ClassIcons\\Printer.png",
                    LargeIconName = "ClassIcons\\PrinterLarge.png",
                    Icon = (System.Drawing.Image)ResourceHelper.GetObject(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_CmdIcon"),
                    LargeIcon = (System.Drawing.Image)ResourceHelper.GetObject(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_LargeCmdIcon"),
                    Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							// One entry per column property, in declaration order, each with ID 0.
							// Name, SysName, PrintServerID and ID are marked IsRequired;
							// Description is not. PrintServerID's DefaultValue of "-1" matches the
							// value the constructor sets.
							ID = 0,
						    Name = "ID",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_ID"),
	                        Type = PropertyTypes.Integer,
						    ColumnName = "ID",
						    DefaultValue = string.Empty,
						    Comments = "Identity.",
						    StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
						    Name = "Name",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Name"),
	                        Type = PropertyTypes.String,
						    ColumnName = "NAME",
						    DefaultValue = string.Empty,
						    Comments = "Name.",
						    StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
						    Name = "SysName",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_SysName"),
	                        Type = PropertyTypes.String,
						    ColumnName = "SYS_NAME",
						    DefaultValue = string.Empty,
						    Comments = "System name.",
						    StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
						    Name = "Description",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Description"),
	                        Type = PropertyTypes.String,
						    ColumnName = "DESCRIPTION",
						    DefaultValue = string.Empty,
						    Comments = "Description.",
						    StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
						    Name = "PrintServerID",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_PrintServerID"),
	                        Type = PropertyTypes.Integer,
						    ColumnName = "PRINT_SERVER_ID",
						    DefaultValue = "-1",
						    Comments = "Print server identity.",
						    StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
                    },
                    References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							// Links the PrintServer reference to the PrintServerID key. The lambda
							// defers building PrintServer's descriptor until a caller invokes it,
							// so building this descriptor does not build that one.
							ID = 0,
							Name = "PrintServer",
							Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_PrintServer"),
							Type = "PrintServer",
							ThisKey = "PrintServerID",
							Comments = "Print server.",
							GetClassDescriptor = () => PrintServer.StaticClassDescriptor
						},
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
						{
							// Four lookup columns, with PrintServerID left out. Their captions
							// come from separate "Printer_Lookup__" resource keys, not the
							// property caption keys.
							ID = 0,
						    Name = "ID",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Lookup__ID"),
						    Comments = null
						},
                        new LookupPropertyDescriptor
						{
							ID = 0,
						    Name = "Name",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Lookup__Name"),
						    Comments = null
						},
                        new LookupPropertyDescriptor
						{
							ID = 0,
						    Name = "SysName",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Lookup__SysName"),
						    Comments = null
						},
                        new LookupPropertyDescriptor
						{
							ID = 0,
						    Name = "Description",
						    Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Lookup__Description"),
						    Comments = null
						}
                    }
                };
            }
        }

        /// <summary>
        /// Exported under the "DescriptorLocator" contract even though the method is private. For
        /// id 159 it builds the same descriptor as StaticClassDescriptor, again from scratch on
        /// every call.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 159:
                    return new DictionaryDescriptor
                    {
                        ID = 159,
                        Name = "Printer",
                        Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer"),
                        Type = typeof(Printer),
                        ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                        TableName = "KERNEL.PRINTERS",
                        MapObjectName = "KERNEL.PRINTERS",
                        SequenceName = "KERNEL.PRINTERS_SEQ",
                        Comments = "Printers.",
                        Guid = new Guid("1693fe37-9c4a-767b-22ba-b12c349b98c8"),
                        DisplayFormat = ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = true,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = false,
                        DefaultSearchProperty = "Name",
                        ParentProperty = string.Empty,
                        FilterProperties = new List<string> { "ID","Name","SysName","Description","PrintServerID" },
                        IconName = "ClassIcons\\Printer.png",
                        LargeIconName = "ClassIcons\\PrinterLarge.png",
                        Icon = (System.Drawing.Image)ResourceHelper.GetObject(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_CmdIcon"),
                        LargeIcon = (System.Drawing.Image)ResourceHelper.GetObject(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_LargeCmdIcon"),
                        Properties = new List<DictionaryPropertyDescriptor>
						{
							new DictionaryPropertyDescriptor
							{
								// This property list must stay identical to the one in
								// StaticClassDescriptor, including PrintServerID's "-1" default
								// and the IsRequired flags.
								ID = 0,
					            Name = "ID",
					            Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_ID"),
		                        Type = PropertyTypes.Integer,
					            ColumnName = "ID",
					            DefaultValue = string.Empty,
					            Comments = "Identity.",
					            StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
					            Name = "Name",
					            Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Name"),
		                        Type = PropertyTypes.String,
					            ColumnName = "NAME",
					            DefaultValue = string.Empty,
					            Comments = "Name.",
					            StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
					            Name = "SysName",
					            Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_SysName"),
		                        Type = PropertyTypes.String,
					            ColumnName = "SYS_NAME",
					            DefaultValue = string.Empty,
					            Comments = "System name.",
					            StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
					            Name = "Description",
					            Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Description"),
		                        Type = PropertyTypes.String,
					            ColumnName = "DESCRIPTION",
					            DefaultValue = string.Empty,
					            Comments = "Description.",
					            StringSize = 0,
								IsRequired = false,
								IsTranslatable = false
							},
							new DictionaryPropertyDescriptor
							{
								ID = 0,
					            Name = "PrintServerID",
					            Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_PrintServerID"),
		                        Type = PropertyTypes.Integer,
					            ColumnName = "PRINT_SERVER_ID",
					            DefaultValue = "-1",
					            Comments = "Print server identity.",
					            StringSize = 0,
								IsRequired = true,
								IsTranslatable = false
							},
                        },
                        References = new List<DictionaryReferenceDescriptor>
						{
							new DictionaryReferenceDescriptor
							{
								// Same PrintServer reference entry as in StaticClassDescriptor,
								// with ThisKey PrintServerID and a deferred descriptor lambda.
								ID = 0,
								Name = "PrintServer",
								Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_PrintServer"),
								Type = "PrintServer",
								ThisKey = "PrintServerID",
								Comments = "Print server.",
								GetClassDescriptor = () => PrintServer.StaticClassDescriptor
							},
                        },
                        LookupProperties = new List<LookupPropertyDescriptor>
                        {
                            new LookupPropertyDescriptor
						    {
							    // Same four lookup columns as in StaticClassDescriptor;
							    // PrintServerID is absent here as well.
							    ID = 0,
						        Name = "ID",
						        Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Lookup__ID"),
						        Comments = null
						    },
                            new LookupPropertyDescriptor
						    {
							    ID = 0,
						        Name = "Name",
						        Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Lookup__Name"),
						        Comments = null
						    },
                            new LookupPropertyDescriptor
						    {
							    ID = 0,
						        Name = "SysName",
						        Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Lookup__SysName"),
						        Comments = null
						    },
                            new LookupPropertyDescriptor
						    {
							    ID = 0,
						        Name = "Description",
						        Caption = ResourceHelper.GetString(typeof(Printer).Assembly, "Ultima.Metadata.Classes.Resources", "Printer_Lookup__Description"),
						        Comments = null
						    }
                        }
                    };
            }
            // Any id other than 159 gets null instead of an exception.
            return null;
        }

        /// <summary>
        /// Formats ValueDisplayFormat against this instance. With the current "{Name}" format, the
        /// text is built from the Name property.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException e)
            {
                // A FormatException is written to the trace and replaced by an explanatory string,
                // so this method does not throw FormatException. Other exception types still
                // propagate.
                Trace.WriteLine(e.ToString());
                return "Printer.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }

        /// <summary>
        /// The store is created on first access and then reused by the same instance. It is wired
        /// to the getter and setter below.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables 
        { 
            get
            {
                if (linkTableStore == null)
                    linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable);
                return linkTableStore;
            }
        }

        /// <summary>
        /// This switch has only a default branch, so every link-table name throws
        /// ArgumentOutOfRangeException. The same holds for GetLinkTable.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Created lazily once per instance, like LinkTables. It routes through GetDictionaryTable
        /// and SetDictionaryTable, and every name passed to them throws ArgumentOutOfRangeException
        /// because their switches have only a default branch.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists 
        { 
            get
            {
                if (dictionaryTableStore == null)
                    dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable);
                return dictionaryTableStore;
            }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }
    }
}
