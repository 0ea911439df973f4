/*
 * Represents one row of the KERNEL.PRINT_STATS table as an editable record: nine scalar columns,
 * each kept in an EditableValue holder that tracks its own edits, plus four related objects mapped
 * as LINQ to SQL associations. The public setters raise PropertyChanging and PropertyChanged
 * around each real change. RejectChanges, AcceptChanges and the IEditableObject methods pass the
 * call to every holder, and IsChanged ORs their flags. The string indexer, custom ISerializable
 * support, value equality and ToString all walk the same nine holders, so a new column has to be
 * added in each of those places. Two MEF exports publish a metadata descriptor for class ID 168
 * that lists the same columns, references and lookup fields.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Text;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using System.ComponentModel;
using Ultima.EditableObjects;
using System.ComponentModel.Composition;
using Ultima.Localization;
using Ultima.Dataset.Attributes;

namespace Ultima.Metadata
{
  /// <summary>
  /// Maps to KERNEL.PRINT_STATS through the LINQ to SQL Table attribute, and the Column attributes
  /// on the public properties name the columns. The display name for the class is read from the
  /// Ultima.Metadata.Classes.Resources resources under the key PrintStatistics.
  /// </summary>
  [Serializable]
  [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics")]
  [Table(Name = "KERNEL.PRINT_STATS")]
  public class PrintStatistics: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintStatistics>
  {
    #region Constant properties names
    /// <summary>
    /// These names are the keys used by the indexer, IsPropertyChanged, the cached
    /// change-notification arguments and the descriptor lists. Each one equals the C# property name
    /// it stands for, which is the name PropertyChanged listeners receive.
    /// </summary>
    private const string idPropertyName = "ID";
    /// <summary>
    /// The Date name maps to the PRINT_DT column. Database column names appear only in the Column
    /// attributes and in the descriptors' ColumnName values, never in these constants.
    /// </summary>
    private const string datePropertyName = "Date";
    private const string userIDPropertyName = "UserID";
    private const string printerIDPropertyName = "PrinterID";
    private const string printerNamePropertyName = "PrinterName";
    private const string printFormIDPropertyName = "PrintFormID";
    private const string versionIDPropertyName = "VersionID";
    private const string pagesPropertyName = "Pages";
    private const string copiesPropertyName = "Copies";
    #endregion Constant properties names

    #region Members
    /// <summary>
    /// Placeholders in braces name properties of this class, and ToString formats this pattern
    /// against the instance. Both descriptor builders repeat the same text as DisplayFormat, so the
    /// three copies have to be kept equal by hand.
    /// </summary>
    public const string ValueDisplayFormat = "{ID} — {PrinterName} ({Date})";

    /// <summary>
    /// Each column lives in an EditableValue holder instead of a plain field, and this class
    /// forwards change flags, revert, commit, edit and serialization calls to those holders. The ID
    /// holder is created without a starting value.
    /// </summary>
    private EditableValue<long> idValue = new EditableValue<long>();
    private EditableValue<System.DateTime> dateValue = new EditableValue<System.DateTime>();
    /// <summary>
    /// UserID, PrintFormID and VersionID holders are constructed with -1, the same value the
    /// descriptors give as DefaultValue for these three columns.
    /// </summary>
    private EditableValue<long> userIDValue = new EditableValue<long>(-1);
    /// <summary>
    /// PrinterID is the only nullable key, matching CanBeNull = true on its column and IsRequired =
    /// false in the descriptor, so null is a legal value for it.
    /// </summary>
    private EditableValue<Nullable<long>> printerIDValue = new EditableValue<Nullable<long>>();
    private EditableValue<string> printerNameValue = new EditableValue<string>();
    private EditableValue<long> printFormIDValue = new EditableValue<long>(-1);
    private EditableValue<long> versionIDValue = new EditableValue<long>(-1);
    /// <summary>
    /// Pages and Copies are plain long counts. No setter or method here checks their range, so zero
    /// or negative values are stored as given.
    /// </summary>
    private EditableValue<long> pagesValue = new EditableValue<long>();
    private EditableValue<long> copiesValue = new EditableValue<long>();

    /// <summary>
    /// The four related objects are plain fields outside the edit tracking: IsChanged, Equals,
    /// GetHashCode and the copy constructor ignore them, although serialization writes and reads
    /// them.
    /// </summary>
    private PrintForm printForm;
    private User user;
    private Printer printer;
    private Ultima.Metadata.Version version;

    /// <summary>
    /// Apart from deserialization, only the Saved setter changes this flag. GetObjectData writes it
    /// under the key "S".
    /// </summary>
    private bool saved;
    /// <summary>
    /// Reachable only through the explicit IEntity.Initialized property, so a caller needs an
    /// IEntity reference to read or set it. It is serialized under the key "I".
    /// </summary>
    private bool initialized;


    #endregion Members

    #region Public Properties declaration
    /// <summary>
    /// Identity.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_ID")]
    [Browsable(true)]
    [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
    public long ID
    {
      // ID is the primary key column. The getter returns the holder's Value directly.
      get
      {
        return this.idValue.Value;
      }
      set
      {
        // The NotEqualsTo guard makes assigning the current value a no-op: no event fires and the
        // holder is not written. Otherwise listeners get PropertyChanging while the old value is
        // still readable, then the holder is updated, then PropertyChanged follows. Every scalar
        // setter below keeps this same order.
        if (this.idValue.NotEqualsTo(value))
        {
          // The cached static argument object is reused, so no new event arguments are allocated
          // on each change.
          OnPropertyChanging(idPropertyChangingArgs);
          this.idValue.Value = value;
          OnPropertyChanged(idPropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Printing date.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_Date")]
    [Browsable(true)]
    [Column(Name = "PRINT_DT", CanBeNull = false)]
    public System.DateTime Date
    {
      // Date maps to PRINT_DT, which cannot be null. Unlike the three keys that start at -1, its
      // holder is created without a starting value.
      get
      {
        return this.dateValue.Value;
      }
      set
      {
        if (this.dateValue.NotEqualsTo(value))
        {
          OnPropertyChanging(datePropertyChangingArgs);
          this.dateValue.Value = value;
          OnPropertyChanged(datePropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Printing user ID.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_UserID")]
    [Browsable(true)]
    [Column(Name = "USER_ID", CanBeNull = false)]
    public long UserID
    {
      // UserID is the ThisKey of the User association. Setting it changes only the number and
      // leaves the User object untouched, so the two can refer to different users.
      get
      {
        return this.userIDValue.Value;
      }
      set
      {
        if (this.userIDValue.NotEqualsTo(value))
        {
          OnPropertyChanging(userIDPropertyChangingArgs);
          this.userIDValue.Value = value;
          OnPropertyChanged(userIDPropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Printer ID.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_PrinterID")]
    [Browsable(true)]
    [Column(Name = "PRINTER_ID", CanBeNull = true)]
    public Nullable<long> PrinterID
    {
      // Null can be assigned here and goes through the same guard and events as any other value.
      get
      {
        return this.printerIDValue.Value;
      }
      set
      {
        if (this.printerIDValue.NotEqualsTo(value))
        {
          OnPropertyChanging(printerIDPropertyChangingArgs);
          this.printerIDValue.Value = value;
          OnPropertyChanged(printerIDPropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Printer name.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_PrinterName")]
    [Browsable(true)]
    [Column(Name = "PRINTER_NAME", CanBeNull = true)]
    public string PrinterName
    {
      // PrinterName is stored separately from Printer, so it can hold text even when PrinterID is
      // null. The descriptors also use it as the DefaultSearchProperty and as a lookup column.
      get
      {
        return this.printerNameValue.Value;
      }
      set
      {
        if (this.printerNameValue.NotEqualsTo(value))
        {
          OnPropertyChanging(printerNamePropertyChangingArgs);
          this.printerNameValue.Value = value;
          OnPropertyChanged(printerNamePropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Print form ID.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_PrintFormID")]
    [Browsable(true)]
    [Column(Name = "PRINT_FORM_OBJ_ID", CanBeNull = false)]
    public long PrintFormID
    {
      // PrintFormID maps to PRINT_FORM_OBJ_ID and is the ThisKey of the PrintForm association. The
      // setter changes only the number, not the PrintForm object.
      get
      {
        return this.printFormIDValue.Value;
      }
      set
      {
        if (this.printFormIDValue.NotEqualsTo(value))
        {
          OnPropertyChanging(printFormIDPropertyChangingArgs);
          this.printFormIDValue.Value = value;
          OnPropertyChanged(printFormIDPropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Version.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_VersionID")]
    [Browsable(true)]
    [Column(Name = "VERSION_ID", CanBeNull = false)]
    public long VersionID
    {
      // VersionID backs the Version association. Like the other two required keys, its holder
      // starts at -1.
      get
      {
        return this.versionIDValue.Value;
      }
      set
      {
        if (this.versionIDValue.NotEqualsTo(value))
        {
          OnPropertyChanging(versionIDPropertyChangingArgs);
          this.versionIDValue.Value = value;
          OnPropertyChanged(versionIDPropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Number of pages.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_Pages")]
    [Browsable(true)]
    [Column(Name = "PAGES", CanBeNull = false)]
    public long Pages
    {
      // Pages has no range check, so any long, including zero or a negative number, passes through
      // the setter.
      get
      {
        return this.pagesValue.Value;
      }
      set
      {
        if (this.pagesValue.NotEqualsTo(value))
        {
          OnPropertyChanging(pagesPropertyChangingArgs);
          this.pagesValue.Value = value;
          OnPropertyChanged(pagesPropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Number of copies.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_Copies")]
    [Browsable(true)]
    [Column(Name = "COPIES", CanBeNull = false)]
    public long Copies
    {
      // Copies raises events with its own name only, so a binding on Pages is not notified when
      // Copies changes.
      get
      {
        return this.copiesValue.Value;
      }
      set
      {
        if (this.copiesValue.NotEqualsTo(value))
        {
          OnPropertyChanging(copiesPropertyChangingArgs);
          this.copiesValue.Value = value;
          OnPropertyChanged(copiesPropertyChangedArgs);

        }
      }
    }
    /// <summary>
    /// Print form.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_PrintForm")]
    [Association(IsForeignKey = true, ThisKey = "PrintFormID", OtherKey = "ID")]
    public PrintForm PrintForm
    {
      // The four association properties have no guard, no events and no tracking. Setting one does
      // not touch its ID column, raise PropertyChanged or make IsChanged true.
      get { return this.printForm; }
      set { this.printForm = value; }
    }
    /// <summary>
    /// User.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_User")]
    [Association(IsForeignKey = true, ThisKey = "UserID", OtherKey = "ID")]
    public User User
    {
      // The Association attribute matches UserID against the ID of User.
      get { return this.user; }
      set { this.user = value; }
    }
    /// <summary>
    /// Printer.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_Printer")]
    [Association(IsForeignKey = true, ThisKey = "PrinterID", OtherKey = "ID")]
    public Printer Printer
    {
      // Printer may be missing because its key PrinterID is nullable. Nothing here loads or clears
      // it when PrinterID changes.
      get { return this.printer; }
      set { this.printer = value; }
    }
    /// <summary>
    /// Version.
    /// </summary>
    [Ultima.Localization.LocalizedDisplayName(typeof(PrintStatistics), "Ultima.Metadata.Classes.Resources", "PrintStatistics_Version")]
    [Association(IsForeignKey = true, ThisKey = "VersionID", OtherKey = "ID")]
    public Ultima.Metadata.Version Version
    {
      // A null reference is returned whenever nothing has assigned this field, whatever VersionID
      // holds.
      get { return this.version; }
      set { this.version = value; }
    }
    #endregion Public Properties declaration

    #region IsChanged properties
    /// <summary>
    /// Each IsXChanged property reads the matching holder's IsChanged. Browsable(false) hides these
    /// from property grids, and IsPropertyChanged chooses among them by name.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsIDChanged
    {
      get
      {
        return this.idValue.IsChanged;
      }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsDateChanged
    {
      get
      {
        return this.dateValue.IsChanged;
      }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsUserIDChanged
    {
      get
      {
        return this.userIDValue.IsChanged;
      }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsPrinterIDChanged
    {
      get
      {
        return this.printerIDValue.IsChanged;
      }
    }
    /// <summary>
    /// PrinterName has its own flag, independent of IsPrinterIDChanged, because the two columns are
    /// separate holders.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsPrinterNameChanged
    {
      get
      {
        return this.printerNameValue.IsChanged;
      }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsPrintFormIDChanged
    {
      get
      {
        return this.printFormIDValue.IsChanged;
      }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsVersionIDChanged
    {
      get
      {
        return this.versionIDValue.IsChanged;
      }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsPagesChanged
    {
      get
      {
        return this.pagesValue.IsChanged;
      }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsCopiesChanged
    {
      get
      {
        return this.copiesValue.IsChanged;
      }
    }

    #endregion IsChanged properties

    #region Constructors
    /// <summary>
    /// Constructor.
    /// </summary>
    public PrintStatistics(): base()
    {
      
    }
    /// <summary>
    /// Copy constructor.
    /// </summary>
    public PrintStatistics(PrintStatistics other): this()
    {
      // A null argument leaves the new instance with its field-initializer defaults, including the
      // three -1 keys, and no exception is thrown.
      if (other != null)
      {
        // Each of the nine holders is rebuilt from the other's holder through EditableValue's copy
        // constructor. Saved, Initialized, the four association objects and event subscribers are
        // not carried over, so the copy starts with Saved false, no related objects and no
        // listeners.
        this.idValue = new EditableValue<long>(other.idValue);
        this.dateValue = new EditableValue<System.DateTime>(other.dateValue);
        this.userIDValue = new EditableValue<long>(other.userIDValue);
        this.printerIDValue = new EditableValue<Nullable<long>>(other.printerIDValue);
        this.printerNameValue = new EditableValue<string>(other.printerNameValue);
        this.printFormIDValue = new EditableValue<long>(other.printFormIDValue);
        this.versionIDValue = new EditableValue<long>(other.versionIDValue);
        this.pagesValue = new EditableValue<long>(other.pagesValue);
        this.copiesValue = new EditableValue<long>(other.copiesValue);
                
      }
    }

    #endregion Constructors

    #region Serialization
    /// <summary>
    /// Deserialization constructor paired with GetObjectData. It does not chain to this(), but the
    /// field initializers still run first, and these assignments then replace their holders.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected PrintStatistics(SerializationInfo info, StreamingContext context)
    {
      this.saved = info.GetBoolean("S");
      this.initialized = info.GetBoolean("I");
      // Each holder reads its part with a StreamingContext whose additional-context value is a
      // fixed index from 0 to 8. GetObjectData uses the same index for the same field, so the
      // pairs have to stay aligned when columns are added or reordered.
      this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
      this.dateValue = new EditableValue<System.DateTime>(info, new StreamingContext(context.State, 1));
      this.userIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
      this.printerIDValue = new EditableValue<Nullable<long>>(info, new StreamingContext(context.State, 3));
      this.printerNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 4));
      this.printFormIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
      this.versionIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
      this.pagesValue = new EditableValue<long>(info, new StreamingContext(context.State, 7));
      this.copiesValue = new EditableValue<long>(info, new StreamingContext(context.State, 8));
      // The association objects are read under the same key names GetObjectData writes them with.
      // A null that was written comes back as null.
      this.PrintForm = (PrintForm)info.GetValue("PrintForm", typeof(PrintForm));
      this.User = (User)info.GetValue("User", typeof(User));
      this.Printer = (Printer)info.GetValue("Printer", typeof(Printer));
      this.Version = (Version)info.GetValue("Version", typeof(Version));
              
    }
    /// <summary>
    /// GetObjectData is an explicit ISerializable implementation, so it is reached only through
    /// that interface. It writes the two flags first, then each holder with its index, then the
    /// four related objects by name.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("S", this.saved);
      info.AddValue("I", this.initialized);
      this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
      this.dateValue.GetObjectData(info, new StreamingContext(context.State, 1));
      this.userIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
      this.printerIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
      this.printerNameValue.GetObjectData(info, new StreamingContext(context.State, 4));
      this.printFormIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
      this.versionIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
      this.pagesValue.GetObjectData(info, new StreamingContext(context.State, 7));
      this.copiesValue.GetObjectData(info, new StreamingContext(context.State, 8));
      // The related objects are added as whole objects, so serializing a record also serializes
      // whatever PrintForm, User, Printer and Version it holds.
      info.AddValue("PrintForm", this.PrintForm);
      info.AddValue("User", this.User);
      info.AddValue("Printer", this.Printer);
      info.AddValue("Version", this.Version);
          }
    #endregion Serialization
    
    #region Methods

    /// <summary>
    /// Cloning goes through the copy constructor. The clone gets new holder objects but drops the
    /// associations, flags and subscribers, as that constructor does.
    /// </summary>
    object ICloneable.Clone()
    {
      return new PrintStatistics(this);
    }
    
    /// <summary>
    /// Reject changes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RejectChanges()
    {
      // When no holder reports a change, RejectChanges does nothing and raises no events.
      // Otherwise one PropertyChanging with a null name is raised before all nine holders revert,
      // and one PropertyChanged with a null name follows, instead of one event per column.
      if (IsChanged)
      {
        this.OnPropertyChanging(allPropertiesChangingArgs);
        this.idValue.RejectChanges();
        
        this.dateValue.RejectChanges();
        
        this.userIDValue.RejectChanges();
        
        this.printerIDValue.RejectChanges();
        
        this.printerNameValue.RejectChanges();
        
        this.printFormIDValue.RejectChanges();
        
        this.versionIDValue.RejectChanges();
        
        this.pagesValue.RejectChanges();
        
        this.copiesValue.RejectChanges();
        
        // A null property name is the INotifyPropertyChanged convention for all properties, so a
        // bound view can refresh every column after the whole revert.
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }
    /// <summary>
    /// Accept changes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void AcceptChanges()
    {
      // AcceptChanges mirrors RejectChanges: the same IsChanged guard and the same single
      // null-name event pair, but each holder commits instead of reverting. The Saved flag is not
      // touched here.
      if (IsChanged)
      {
        this.OnPropertyChanging(allPropertiesChangingArgs);
        this.idValue.AcceptChanges();
        
        this.dateValue.AcceptChanges();
        
        this.userIDValue.AcceptChanges();
        
        this.printerIDValue.AcceptChanges();
        
        this.printerNameValue.AcceptChanges();
        
        this.printFormIDValue.AcceptChanges();
        
        this.versionIDValue.AcceptChanges();
        
        this.pagesValue.AcceptChanges();
        
        this.copiesValue.AcceptChanges();
        
        OnPropertyChanged(allPropertiesChangedArgs);
      }
    }
    /// <summary>
    /// Is changed.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool IsChanged
    {
      get
      {
      // True if any of the nine holders reports a change, and the OR stops at the first changed
      // holder. The association objects and the Saved flag do not count. The trailing false does
      // not change the result; it only closes the chain, so every column line can end with ||.
      return 
        this.idValue.IsChanged ||
        
        this.dateValue.IsChanged ||
        
        this.userIDValue.IsChanged ||
        
        this.printerIDValue.IsChanged ||
        
        this.printerNameValue.IsChanged ||
        
        this.printFormIDValue.IsChanged ||
        
        this.versionIDValue.IsChanged ||
        
        this.pagesValue.IsChanged ||
        
        this.copiesValue.IsChanged ||
        
        false;
   
      }
    }

    /// <summary>
    /// BeginEdit, CancelEdit and EndEdit implement IEditableObject by forwarding to every holder in
    /// column order. None of them raises this record's PropertyChanging or PropertyChanged.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void BeginEdit()
    {
      this.idValue.BeginEdit();
      
      this.dateValue.BeginEdit();
      
      this.userIDValue.BeginEdit();
      
      this.printerIDValue.BeginEdit();
      
      this.printerNameValue.BeginEdit();
      
      this.printFormIDValue.BeginEdit();
      
      this.versionIDValue.BeginEdit();
      
      this.pagesValue.BeginEdit();
      
      this.copiesValue.BeginEdit();
      
    }
    /// <summary>
    /// Each holder decides what a cancel restores, and also what happens when CancelEdit comes
    /// without a matching BeginEdit.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void CancelEdit()
    {
      this.idValue.CancelEdit();
      
      this.dateValue.CancelEdit();
      
      this.userIDValue.CancelEdit();
      
      this.printerIDValue.CancelEdit();
      
      this.printerNameValue.CancelEdit();
      
      this.printFormIDValue.CancelEdit();
      
      this.versionIDValue.CancelEdit();
      
      this.pagesValue.CancelEdit();
      
      this.copiesValue.CancelEdit();
      
    }
    /// <summary>
    /// EndEdit is forwarded the same way and raises no events, unlike AcceptChanges, which wraps
    /// its holder calls in the null-name event pair.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void EndEdit()
    {
      this.idValue.EndEdit();
      
      this.dateValue.EndEdit();
      
      this.userIDValue.EndEdit();
      
      this.printerIDValue.EndEdit();
      
      this.printerNameValue.EndEdit();
      
      this.printFormIDValue.EndEdit();
      
      this.versionIDValue.EndEdit();
      
      this.pagesValue.EndEdit();
      
      this.copiesValue.EndEdit();
      
    }


    #region INotifyPropertyChanged Members

    /// <summary>
    /// The backing delegate is marked [NonSerialized], and GetObjectData does not write it either,
    /// so handlers never travel with a serialized record.
    /// </summary>
    [NonSerialized]
    private PropertyChangedEventHandler propertyChanged = null;
    /// <summary>
    /// Standard delegate semantics apply: subscribing the same handler twice makes it run twice per
    /// change, and each -= removes one of those subscriptions.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged { add { propertyChanged += value; } remove { propertyChanged -= value; } }
    /// <summary>
    /// Raises the event on this instance only when at least one handler is attached. With no
    /// subscribers, a change costs only the null check.
    /// </summary>
    private void OnPropertyChanged(PropertyChangedEventArgs args)
    {
      if (propertyChanged != null)
      {
        propertyChanged(this, args);
      }
    }

    #endregion

    #region INotifyPropertyChanging Members

    [NonSerialized]
    private PropertyChangingEventHandler propertyChanging = null;
    public event PropertyChangingEventHandler PropertyChanging { add { propertyChanging += value; } remove { propertyChanging -= value; } }
    /// <summary>
    /// Setters call this before the holder is written, so a handler that reads the property still
    /// sees the old value.
    /// </summary>
    private void OnPropertyChanging(PropertyChangingEventArgs args)
    {
      if (propertyChanging != null)
      {
        propertyChanging(this, args);
      }
    }

    #endregion
   
    /// <summary>
    /// Saved is a plain flag with no change tracking and no event. RejectChanges, AcceptChanges and
    /// the edit methods leave it alone.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public bool Saved
    {
      get { return this.saved; }
      set { this.saved = value; }
    }
    /// <summary>
    /// Explicit implementation over the initialized field, so the property is not visible through a
    /// reference typed as PrintStatistics.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    bool IEntity.Initialized
    {
      get { return this.initialized; }
      set { this.initialized = value; }
    }

    /// <summary>
    /// String indexer over the nine column names. Reads return boxed values from GetPropertyValue,
    /// and writes go through SetPropertyValue, which skips the setters' guard and events.
    /// </summary>
    public object this[string propertyName]
    {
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
    /// Matching is an exact, case-sensitive string switch. For example, "id", or an association
    /// name such as "User", throws ArgumentOutOfRangeException instead of returning false.
    /// </summary>
    public bool IsPropertyChanged(string propertyName)
    {
      // Only the nine column-name constants have cases. A null name also falls to default and
      // throws.
      switch (propertyName)
      {
      case PrintStatistics.idPropertyName:
        return IsIDChanged;
      case PrintStatistics.datePropertyName:
        return IsDateChanged;
      case PrintStatistics.userIDPropertyName:
        return IsUserIDChanged;
      case PrintStatistics.printerIDPropertyName:
        return IsPrinterIDChanged;
      case PrintStatistics.printerNamePropertyName:
        return IsPrinterNameChanged;
      case PrintStatistics.printFormIDPropertyName:
        return IsPrintFormIDChanged;
      case PrintStatistics.versionIDPropertyName:
        return IsVersionIDChanged;
      case PrintStatistics.pagesPropertyName:
        return IsPagesChanged;
      case PrintStatistics.copiesPropertyName:
        return IsCopiesChanged;
      default:
        throw new ArgumentOutOfRangeException("propertyName");
      }
    }
    /// <summary>
    /// Returns the raw holder value boxed as object: a long, a DateTime, a string, or for PrinterID
    /// a Nullable&lt;long&gt; that boxes to null when it has no value. An unknown name throws the
    /// same ArgumentOutOfRangeException as IsPropertyChanged.
    /// </summary>
    private object GetPropertyValue(string propertyName)
    {
      switch (propertyName)
      {
      case PrintStatistics.idPropertyName:
        return idValue.Value;
      case PrintStatistics.datePropertyName:
        return dateValue.Value;
      case PrintStatistics.userIDPropertyName:
        return userIDValue.Value;
      case PrintStatistics.printerIDPropertyName:
        return printerIDValue.Value;
      case PrintStatistics.printerNamePropertyName:
        return printerNameValue.Value;
      case PrintStatistics.printFormIDPropertyName:
        return printFormIDValue.Value;
      case PrintStatistics.versionIDPropertyName:
        return versionIDValue.Value;
      case PrintStatistics.pagesPropertyName:
        return pagesValue.Value;
      case PrintStatistics.copiesPropertyName:
        return copiesValue.Value;
      default:
        throw new ArgumentOutOfRangeException("propertyName");
      }
    }
    /// <summary>
    /// Writes straight to each holder's Value, with no NotEqualsTo check and no PropertyChanging or
    /// PropertyChanged, so bound views are not told about changes made through the indexer. Each
    /// value is cast to its column's exact type.
    /// </summary>
    private void SetPropertyValue(string propertyName, object value)
    {
      switch (propertyName)
      {
      case PrintStatistics.idPropertyName:
        // The unboxing cast needs a boxed long exactly. A boxed int such as (object)5 throws
        // InvalidCastException even though 5 fits, and null throws NullReferenceException.
        idValue.Value = (long)value;
        break;
      case PrintStatistics.datePropertyName:
        // Only a boxed DateTime is accepted; a date string is not parsed, and null throws
        // NullReferenceException.
        dateValue.Value = (System.DateTime)value;
        break;
      case PrintStatistics.userIDPropertyName:
        userIDValue.Value = (long)value;
        break;
      case PrintStatistics.printerIDPropertyName:
        // Null is accepted and sets PrinterID to null. A boxed long also unboxes into
        // Nullable<long>.
        printerIDValue.Value = (Nullable<long>)value;
        break;
      case PrintStatistics.printerNamePropertyName:
        // A non-string value, such as a boxed number, throws InvalidCastException. Null is stored
        // as null.
        printerNameValue.Value = (string)value;
        break;
      case PrintStatistics.printFormIDPropertyName:
        printFormIDValue.Value = (long)value;
        break;
      case PrintStatistics.versionIDPropertyName:
        versionIDValue.Value = (long)value;
        break;
      case PrintStatistics.pagesPropertyName:
        pagesValue.Value = (long)value;
        break;
      case PrintStatistics.copiesPropertyName:
        copiesValue.Value = (long)value;
        break;
      // Unknown names end here, including association names and null.
      default:
        throw new ArgumentOutOfRangeException("propertyName");
      }
    }

    #endregion Methods

    public override bool Equals(object other)
    {
        // A non-PrintStatistics argument becomes null through the as cast, so the typed overload
        // returns false.
        return Equals(other as PrintStatistics);
    }

      /// <summary>
      /// Value equality over the nine holders in column order. It returns false at the first pair
      /// whose holder Equals disagrees, and EditableValue decides what counts as equal.
      /// Associations, Saved and Initialized are ignored, so two records with equal columns but
      /// different related objects compare equal.
      /// </summary>
      public bool Equals(PrintStatistics other)
      {
          // This class declares no == operator, so this is a reference null check and does not
          // call back into Equals.
          if (other == null)
              return false;
          // ID is compared first, so two records with different keys are rejected before the other
          // eight holders are examined.
          if (!other.idValue.Equals(idValue))
            return false;
          
          if (!other.dateValue.Equals(dateValue))
            return false;
          
          if (!other.userIDValue.Equals(userIDValue))
            return false;
          
          if (!other.printerIDValue.Equals(printerIDValue))
            return false;
          
          if (!other.printerNameValue.Equals(printerNameValue))
            return false;
          
          if (!other.printFormIDValue.Equals(printFormIDValue))
            return false;
          
          if (!other.versionIDValue.Equals(versionIDValue))
            return false;
          
          if (!other.pagesValue.Equals(pagesValue))
            return false;
          
          if (!other.copiesValue.Equals(copiesValue))
            return false;
          
          return true;
      }

      /// <summary>
      /// Combines the same nine holders that Equals compares, so equal records get equal hashes as
      /// long as each holder's hash agrees with its own Equals. XOR makes the result independent of
      /// field order and lets equal hashes cancel: if the Pages and Copies holders both hash to 7,
      /// those two steps apply ^7 twice and leave the hash as it was before them.
      /// </summary>
      public override int GetHashCode()
      {
            // Fixed starting value. The nine holder hashes are XORed into it in column order.
            int hash = 19088743;
            
            hash ^= idValue.GetHashCode();
            
            hash ^= dateValue.GetHashCode();
            
            hash ^= userIDValue.GetHashCode();
            
            hash ^= printerIDValue.GetHashCode();
            
            hash ^= printerNameValue.GetHashCode();
            
            hash ^= printFormIDValue.GetHashCode();
            
            hash ^= versionIDValue.GetHashCode();
            
            hash ^= pagesValue.GetHashCode();
            
            hash ^= copiesValue.GetHashCode();
            
            return hash;

      }

    /// <summary>
    /// Instance access to the same descriptor that StaticClassDescriptor builds. Each read produces
    /// a new descriptor object.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Browsable(false)]
    public IClassDescriptor ClassDescriptor
    {
      get
      {
        return PrintStatistics.StaticClassDescriptor;
      }
    }
    #region Metadata
    /// <summary>
    /// Exported to MEF under the contract name AllDescriptors, so a container that imports that
    /// contract receives this class's descriptor.
    /// </summary>
    [Export("AllDescriptors")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static IClassDescriptor StaticClassDescriptor
    {
      // The whole descriptor is built from scratch on every access, including resource lookups for
      // each caption and both icons. No caching happens here.
      get
      {
        // Class ID 168 is also the id that GetDescriptorByID answers to. Table, map object and
        // sequence names all point at KERNEL.PRINT_STATS, and DisplayFormat repeats
        // ValueDisplayFormat.
        DictionaryDescriptor dictionaryDescriptor = new DictionaryDescriptor()
	      {
	        ID =  168,
          Name = "PrintStatistics",
          Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics"),
	        Type =  typeof(Ultima.Metadata.PrintStatistics),
          ImplementedInterfaces = new List<string>
          {
            "IDictionaryRecord",
          },
	        TableName =  "KERNEL.PRINT_STATS",
	        MapObjectName =  "KERNEL.PRINT_STATS",
	        SequenceName =  "KERNEL.PRINT_STATS_SEQ",
	        Comments =  "Print statistics.",
	        Guid =  new Guid("6d2a2dc5-1005-3392-a407-a15ed8b917a8"),
	        DisplayFormat = @"{ID} — {PrinterName} ({Date})",
	        IsCached =  false,
	        IsSmall =  false,
	        IsKernel =  true,
	        TransparentTranslation =  false,
	        NotificationEnabled =  false,
	        DefaultSearchProperty =  "PrinterName",
	        ParentProperty =  string.Empty,
	        FilterProperties = new List<string>
	        {
	          idPropertyName,
	          datePropertyName,
	          userIDPropertyName,
	          printerIDPropertyName,
	          printerNamePropertyName,
	          printFormIDPropertyName,
	          versionIDPropertyName,
	          pagesPropertyName,
	          copiesPropertyName,
	        },
	        IconName =  "ClassIcons\\PrintStats.png",
	        LargeIconName =  "ClassIcons\\PrintStatsLarge.png",
	        Icon =  (System.Drawing.Image)ResourceHelper.GetObject(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_CmdIcon"),
	        LargeIcon =  (System.Drawing.Image)ResourceHelper.GetObject(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_LargeCmdIcon"),
	        Properties = new List<DictionaryPropertyDescriptor>
	        {
	          new DictionaryPropertyDescriptor
		        {
		          // One property descriptor per column, in field order. DefaultValue is text, with
		          // "-1" only for the three keys whose holders start at -1. Only PrinterID and
		          // PrinterName have IsRequired false, matching their nullable columns, and every
		          // entry carries ID 0.
		          ID =  0,
		          Name =  idPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_ID"),
		          Type =  PropertyTypes.Scalar,
		          ColumnName =  "ID",
		          DefaultValue =  string.Empty,
		          Comments =  "Identity.",
		          StringSize =  0,
		          IsRequired =  true,
		          IsTranslatable =  false
		        },
	          new DictionaryPropertyDescriptor
		        {
		          ID =  0,
		          Name =  datePropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Date"),
		          Type =  PropertyTypes.DateTime,
		          ColumnName =  "PRINT_DT",
		          DefaultValue =  string.Empty,
		          Comments =  "Printing date.",
		          StringSize =  0,
		          IsRequired =  true,
		          IsTranslatable =  false
		        },
	          new DictionaryPropertyDescriptor
		        {
		          ID =  0,
		          Name =  userIDPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_UserID"),
		          Type =  PropertyTypes.Scalar,
		          ColumnName =  "USER_ID",
		          DefaultValue =  "-1",
		          Comments =  "Printing user ID.",
		          StringSize =  0,
		          IsRequired =  true,
		          IsTranslatable =  false
		        },
	          new DictionaryPropertyDescriptor
		        {
		          ID =  0,
		          Name =  printerIDPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_PrinterID"),
		          Type =  PropertyTypes.Scalar,
		          ColumnName =  "PRINTER_ID",
		          DefaultValue =  string.Empty,
		          Comments =  "Printer ID.",
		          StringSize =  0,
		          IsRequired =  false,
		          IsTranslatable =  false
		        },
	          new DictionaryPropertyDescriptor
		        {
		          ID =  0,
		          Name =  printerNamePropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_PrinterName"),
		          Type =  PropertyTypes.String,
		          ColumnName =  "PRINTER_NAME",
		          DefaultValue =  string.Empty,
		          Comments =  "Printer name.",
		          StringSize =  0,
		          IsRequired =  false,
		          IsTranslatable =  false
		        },
	          new DictionaryPropertyDescriptor
		        {
		          ID =  0,
		          Name =  printFormIDPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_PrintFormID"),
		          Type =  PropertyTypes.Scalar,
		          ColumnName =  "PRINT_FORM_OBJ_ID",
		          DefaultValue =  "-1",
		          Comments =  "Print form ID.",
		          StringSize =  0,
		          IsRequired =  true,
		          IsTranslatable =  false
		        },
	          new DictionaryPropertyDescriptor
		        {
		          ID =  0,
		          Name =  versionIDPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_VersionID"),
		          Type =  PropertyTypes.Scalar,
		          ColumnName =  "VERSION_ID",
		          DefaultValue =  "-1",
		          Comments =  "Version.",
		          StringSize =  0,
		          IsRequired =  true,
		          IsTranslatable =  false
		        },
	          new DictionaryPropertyDescriptor
		        {
		          ID =  0,
		          Name =  pagesPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Pages"),
		          Type =  PropertyTypes.Scalar,
		          ColumnName =  "PAGES",
		          DefaultValue =  string.Empty,
		          Comments =  "Number of pages.",
		          StringSize =  0,
		          IsRequired =  true,
		          IsTranslatable =  false
		        },
	          new DictionaryPropertyDescriptor
		        {
		          ID =  0,
		          Name =  copiesPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Copies"),
		          Type =  PropertyTypes.Scalar,
		          ColumnName =  "COPIES",
		          DefaultValue =  string.Empty,
		          Comments =  "Number of copies.",
		          StringSize =  0,
		          IsRequired =  true,
		          IsTranslatable =  false
		        },
		    },
	        References = new List<DictionaryReferenceDescriptor>
	        {
	          new DictionaryReferenceDescriptor
		        {
		          // Each reference gives the association property name, the target type name and
		          // ThisKey, the local column holding the key. GetClassDescriptor is a lambda, so
		          // the target's descriptor is built only when asked for, not while this one is
		          // being constructed.
		          ID =  0,
		          Name =  "PrintForm",
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_PrintForm"),
		          Type =  "PrintForm",
		          ThisKey =  printFormIDPropertyName,
		          Comments =  "Print form.",
		          GetClassDescriptor = () => Ultima.Metadata.PrintForm.StaticClassDescriptor,
		        },
	          new DictionaryReferenceDescriptor
		        {
		          ID =  0,
		          Name =  "User",
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_User"),
		          Type =  "User",
		          ThisKey =  userIDPropertyName,
		          Comments =  "User.",
		          GetClassDescriptor = () => Ultima.Metadata.User.StaticClassDescriptor,
		        },
	          new DictionaryReferenceDescriptor
		        {
		          ID =  0,
		          Name =  "Printer",
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Printer"),
		          Type =  "Printer",
		          ThisKey =  printerIDPropertyName,
		          Comments =  "Printer.",
		          GetClassDescriptor = () => Ultima.Metadata.Printer.StaticClassDescriptor,
		        },
	          new DictionaryReferenceDescriptor
		        {
		          ID =  0,
		          Name =  "Version",
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Version"),
		          Type =  "Version",
		          ThisKey =  versionIDPropertyName,
		          Comments =  "Version.",
		          GetClassDescriptor = () => Ultima.Metadata.Version.StaticClassDescriptor,
		        },
		    },
	        LookupProperties = new List<LookupPropertyDescriptor>
	        {
	          new LookupPropertyDescriptor
		        {
		          // The lookup columns are ID, PrinterName and Date, the same three the display
		          // format uses. Their captions come from separate Lookup__ resource keys.
		          ID =  0,
		          Name =  idPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Lookup__ID"),
		          Comments = null,
		        },
	          new LookupPropertyDescriptor
		        {
		          ID =  0,
		          Name =  printerNamePropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Lookup__PrinterName"),
		          Comments = null,
		        },
	          new LookupPropertyDescriptor
		        {
		          ID =  0,
		          Name =  datePropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Lookup__Date"),
		          Comments = null,
		        },
		    },
	      };
        // A new descriptor is returned on each call, so two reads give two different objects with
        // equal contents.
        return dictionaryDescriptor;
      }
    }
    /// <summary>
    /// Exported to MEF as a method under the contract DescriptorLocator, and called with a class id
    /// by whatever imports that contract.
    /// </summary>
    [Export("DescriptorLocator")]
    private static IBaseDescriptor GetDescriptorByID(long id)
    {
      switch (id)
      {
      case 168:
        // This initializer repeats the StaticClassDescriptor body value for value. A new column,
        // reference or caption key added to one has to be copied to the other, or the two exports
        // will describe the class differently.
        DictionaryDescriptor dictionaryDescriptor = new DictionaryDescriptor()
		    {
		      ID =  168,
          Name = "PrintStatistics",
          Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics"),
		      Type =  typeof(Ultima.Metadata.PrintStatistics),
          ImplementedInterfaces = new List<string>
          {
            "IDictionaryRecord",
          },
		      TableName =  "KERNEL.PRINT_STATS",
		      MapObjectName =  "KERNEL.PRINT_STATS",
		      SequenceName =  "KERNEL.PRINT_STATS_SEQ",
		      Comments =  "Print statistics.",
		      Guid =  new Guid("6d2a2dc5-1005-3392-a407-a15ed8b917a8"),
		      DisplayFormat = @"{ID} — {PrinterName} ({Date})",
		      IsCached =  false,
		      IsSmall =  false,
		      IsKernel =  true,
		      TransparentTranslation =  false,
		      NotificationEnabled =  false,
		      DefaultSearchProperty =  "PrinterName",
		      ParentProperty =  string.Empty,
		      FilterProperties = new List<string>
		      {
		        idPropertyName,
		        datePropertyName,
		        userIDPropertyName,
		        printerIDPropertyName,
		        printerNamePropertyName,
		        printFormIDPropertyName,
		        versionIDPropertyName,
		        pagesPropertyName,
		        copiesPropertyName,
		      },
		      IconName =  "ClassIcons\\PrintStats.png",
		      LargeIconName =  "ClassIcons\\PrintStatsLarge.png",
		      Icon =  (System.Drawing.Image)ResourceHelper.GetObject(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_CmdIcon"),
		      LargeIcon =  (System.Drawing.Image)ResourceHelper.GetObject(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_LargeCmdIcon"),
		      Properties = new List<DictionaryPropertyDescriptor>
		      {
		        new DictionaryPropertyDescriptor
			      {
			        // The column entries match those in StaticClassDescriptor: same names, column
			        // names, defaults, required flags and ID 0.
			        ID =  0,
			        Name =  idPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_ID"),
			        Type =  PropertyTypes.Scalar,
			        ColumnName =  "ID",
			        DefaultValue =  string.Empty,
			        Comments =  "Identity.",
			        StringSize =  0,
			        IsRequired =  true,
			        IsTranslatable =  false
			      },
		        new DictionaryPropertyDescriptor
			      {
			        ID =  0,
			        Name =  datePropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Date"),
			        Type =  PropertyTypes.DateTime,
			        ColumnName =  "PRINT_DT",
			        DefaultValue =  string.Empty,
			        Comments =  "Printing date.",
			        StringSize =  0,
			        IsRequired =  true,
			        IsTranslatable =  false
			      },
		        new DictionaryPropertyDescriptor
			      {
			        ID =  0,
			        Name =  userIDPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_UserID"),
			        Type =  PropertyTypes.Scalar,
			        ColumnName =  "USER_ID",
			        DefaultValue =  "-1",
			        Comments =  "Printing user ID.",
			        StringSize =  0,
			        IsRequired =  true,
			        IsTranslatable =  false
			      },
		        new DictionaryPropertyDescriptor
			      {
			        ID =  0,
			        Name =  printerIDPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_PrinterID"),
			        Type =  PropertyTypes.Scalar,
			        ColumnName =  "PRINTER_ID",
			        DefaultValue =  string.Empty,
			        Comments =  "Printer ID.",
			        StringSize =  0,
			        IsRequired =  false,
			        IsTranslatable =  false
			      },
		        new DictionaryPropertyDescriptor
			      {
			        ID =  0,
			        Name =  printerNamePropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_PrinterName"),
			        Type =  PropertyTypes.String,
			        ColumnName =  "PRINTER_NAME",
			        DefaultValue =  string.Empty,
			        Comments =  "Printer name.",
			        StringSize =  0,
			        IsRequired =  false,
			        IsTranslatable =  false
			      },
		        new DictionaryPropertyDescriptor
			      {
			        ID =  0,
			        Name =  printFormIDPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_PrintFormID"),
			        Type =  PropertyTypes.Scalar,
			        ColumnName =  "PRINT_FORM_OBJ_ID",
			        DefaultValue =  "-1",
			        Comments =  "Print form ID.",
			        StringSize =  0,
			        IsRequired =  true,
			        IsTranslatable =  false
			      },
		        new DictionaryPropertyDescriptor
			      {
			        ID =  0,
			        Name =  versionIDPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_VersionID"),
			        Type =  PropertyTypes.Scalar,
			        ColumnName =  "VERSION_ID",
			        DefaultValue =  "-1",
			        Comments =  "Version.",
			        StringSize =  0,
			        IsRequired =  true,
			        IsTranslatable =  false
			      },
		        new DictionaryPropertyDescriptor
			      {
			        ID =  0,
			        Name =  pagesPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Pages"),
			        Type =  PropertyTypes.Scalar,
			        ColumnName =  "PAGES",
			        DefaultValue =  string.Empty,
			        Comments =  "Number of pages.",
			        StringSize =  0,
			        IsRequired =  true,
			        IsTranslatable =  false
			      },
		        new DictionaryPropertyDescriptor
			      {
			        ID =  0,
			        Name =  copiesPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Copies"),
			        Type =  PropertyTypes.Scalar,
			        ColumnName =  "COPIES",
			        DefaultValue =  string.Empty,
			        Comments =  "Number of copies.",
			        StringSize =  0,
			        IsRequired =  true,
			        IsTranslatable =  false
			      },
		      },
		      References = new List<DictionaryReferenceDescriptor>
		      {
		        new DictionaryReferenceDescriptor
			      {
			        // The reference lambdas here are lazy as well, so locating this class does not
			        // build the PrintForm, User, Printer or Version descriptors.
			        ID =  0,
			        Name =  "PrintForm",
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_PrintForm"),
			        Type =  "PrintForm",
			        ThisKey =  printFormIDPropertyName,
			        Comments =  "Print form.",
			        GetClassDescriptor = () => Ultima.Metadata.PrintForm.StaticClassDescriptor,
			      },
		        new DictionaryReferenceDescriptor
			      {
			        ID =  0,
			        Name =  "User",
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_User"),
			        Type =  "User",
			        ThisKey =  userIDPropertyName,
			        Comments =  "User.",
			        GetClassDescriptor = () => Ultima.Metadata.User.StaticClassDescriptor,
			      },
		        new DictionaryReferenceDescriptor
			      {
			        ID =  0,
			        Name =  "Printer",
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Printer"),
			        Type =  "Printer",
			        ThisKey =  printerIDPropertyName,
			        Comments =  "Printer.",
			        GetClassDescriptor = () => Ultima.Metadata.Printer.StaticClassDescriptor,
			      },
		        new DictionaryReferenceDescriptor
			      {
			        ID =  0,
			        Name =  "Version",
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Version"),
			        Type =  "Version",
			        ThisKey =  versionIDPropertyName,
			        Comments =  "Version.",
			        GetClassDescriptor = () => Ultima.Metadata.Version.StaticClassDescriptor,
			      },
		      },
		      LookupProperties = new List<LookupPropertyDescriptor>
		      {
		        new LookupPropertyDescriptor
			      {
			        ID =  0,
			        Name =  idPropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Lookup__ID"),
			        Comments = null,
			      },
		        new LookupPropertyDescriptor
			      {
			        ID =  0,
			        Name =  printerNamePropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Lookup__PrinterName"),
			        Comments = null,
			      },
		        new LookupPropertyDescriptor
			      {
			        ID =  0,
			        Name =  datePropertyName,
                  Caption = ResourceHelper.GetString(typeof(PrintStatistics).Assembly,"Ultima.Metadata.Classes.Resources","PrintStatistics_Lookup__Date"),
			        Comments = null,
			      },
		      },
		    };
        return dictionaryDescriptor;
      }
      // Any id other than 168 falls through to null instead of throwing.
      return null;
    }
    #endregion Metadata

    #region ToString override
    public override string ToString()
    {
      // Only FormatException is caught. It is written to the trace listeners and turned into a
      // message string, so ToString does not throw in that case, while any other exception type
      // still propagates.
      try
      {
        return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
      }
      catch (FormatException ex)
      {
        // The full exception text, including the stack trace, goes to the trace listeners, while
        // the returned string carries only ex.Message.
        System.Diagnostics.Trace.WriteLine(ex.ToString());
        return "PrintStatistics.DisplayFormat references a property that doesn't exist. " + ex.Message;
      }
    }
    #endregion ToString override

    #region Property change notification event arguments
    /// <summary>
    /// Argument objects are created once per type and shared by all instances, holding only a
    /// property name. The null-named pair is what RejectChanges and AcceptChanges raise to signal a
    /// change to every property.
    /// </summary>
    private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
    private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    /// <summary>
    /// Each column has one Changing object and one Changed object built from its name constant, so
    /// renaming a constant changes the name that listeners receive.
    /// </summary>
    private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
    private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
    private static readonly PropertyChangingEventArgs datePropertyChangingArgs = new PropertyChangingEventArgs(datePropertyName);
    private static readonly PropertyChangedEventArgs datePropertyChangedArgs = new PropertyChangedEventArgs(datePropertyName);
    private static readonly PropertyChangingEventArgs userIDPropertyChangingArgs = new PropertyChangingEventArgs(userIDPropertyName);
    private static readonly PropertyChangedEventArgs userIDPropertyChangedArgs = new PropertyChangedEventArgs(userIDPropertyName);
    private static readonly PropertyChangingEventArgs printerIDPropertyChangingArgs = new PropertyChangingEventArgs(printerIDPropertyName);
    private static readonly PropertyChangedEventArgs printerIDPropertyChangedArgs = new PropertyChangedEventArgs(printerIDPropertyName);
    private static readonly PropertyChangingEventArgs printerNamePropertyChangingArgs = new PropertyChangingEventArgs(printerNamePropertyName);
    private static readonly PropertyChangedEventArgs printerNamePropertyChangedArgs = new PropertyChangedEventArgs(printerNamePropertyName);
    private static readonly PropertyChangingEventArgs printFormIDPropertyChangingArgs = new PropertyChangingEventArgs(printFormIDPropertyName);
    private static readonly PropertyChangedEventArgs printFormIDPropertyChangedArgs = new PropertyChangedEventArgs(printFormIDPropertyName);
    private static readonly PropertyChangingEventArgs versionIDPropertyChangingArgs = new PropertyChangingEventArgs(versionIDPropertyName);
    private static readonly PropertyChangedEventArgs versionIDPropertyChangedArgs = new PropertyChangedEventArgs(versionIDPropertyName);
    private static readonly PropertyChangingEventArgs pagesPropertyChangingArgs = new PropertyChangingEventArgs(pagesPropertyName);
    private static readonly PropertyChangedEventArgs pagesPropertyChangedArgs = new PropertyChangedEventArgs(pagesPropertyName);
    private static readonly PropertyChangingEventArgs copiesPropertyChangingArgs = new PropertyChangingEventArgs(copiesPropertyName);
    private static readonly PropertyChangedEventArgs copiesPropertyChangedArgs = new PropertyChangedEventArgs(copiesPropertyName);
    #endregion Property change notification event arguments

    #region Common dictionary details
    IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
    {
      get
      {
        // The store is created on first access and then cached per instance. It is given
        // GetLinkTable and SetLinkTable as its read and write functions.
        return this.linkTableStore ??
          (this.linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
      }
    }
    /// <summary>
    /// This record defines no link tables: every name, including null, lands in default and throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
    {
      switch (linkTableName)
      {
      default:
        throw new ArgumentOutOfRangeException("linkTableName");
      }
    }
    /// <summary>
    /// Reads follow the same rule, so any name passed through the LinkTables store throws.
    /// </summary>
    private ILinkTable GetLinkTable(string linkTableName)
    {
      switch (linkTableName)
      {
      default:
        throw new ArgumentOutOfRangeException("linkTableName");
      }
    }
    /// <summary>
    /// Cache behind LinkTables. It is null until first access and is neither copied nor serialized,
    /// so a clone or a deserialized record builds its own on demand.
    /// </summary>
    KeyValueStore<string, ILinkTable> linkTableStore;

    IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
    {
      get
      {
        // DictionaryLists follows the same lazy pattern, with its own cache field and its own
        // getter and setter functions.
        return this.dictionaryTableStore ??
          (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
      }
    }
    /// <summary>
    /// This record defines no dictionary lists either, so any name throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
    {
      switch (dictionaryTableName)
      {
      default:
        throw new ArgumentOutOfRangeException("dictionaryTableName");
      }
    }
    /// <summary>
    /// Reads throw for every name, just as writes do.
    /// </summary>
    private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
    {
      switch (dictionaryTableName)
      {
      default:
        throw new ArgumentOutOfRangeException("dictionaryTableName");
      }
    }
    /// <summary>
    /// Cache for DictionaryLists. Like linkTableStore, the copy constructor and GetObjectData leave
    /// it out, so it starts as null in every new instance.
    /// </summary>
    KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
    #endregion Common dictionary details
  }
}
