/*
 * Defines Role, a record mapped by LINQ to SQL attributes to a roles table, with three tracked
 * scalar values (ID, Name, IsFolder) and nine link tables of related records tied back to the
 * role's ID. Each scalar sits in an EditableValue, so the setters, dirty checks, accept/reject and
 * BeginEdit/CancelEdit/EndEdit calls all pass through those holders. Every constructor attaches
 * handlers that turn list changes in each link table into PropertyChanged events. Access by name,
 * through the indexer and the IDictionaryRecord stores, goes through switch statements over the
 * same property and link-table names that the class descriptor publishes.
 */
namespace Ultima.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Ultima.ClassDescriptors;
    using Ultima.EditableObjects;
    using Ultima.Localization;

    /// <summary>
    /// Role represents a group of permissions or other roles.
    /// </summary>
    [Serializable]
    [Table(Name="KERNEL.ROLES")]
    [LocalizedDisplayName(typeof(Role), "Ultima.Metadata.Classes.Resources", "Role")]
    public class Role: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<Role>
    {
        #region Fields

        #pragma warning disable 0649

        /// <summary>
        /// Format used to display the value of this instance.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";

        // Values for primitive properties.
        
        // ID.
        private EditableValue<long> idValue;
        /// <summary>
        /// Serves three jobs: switch label in IsPropertyChanged, GetPropertyValue and
        /// SetPropertyValue, name in the descriptor's property, filter and lookup lists, and
        /// DefaultSearchProperty for the Name constant. The text must match the public property
        /// name, or lookups by the published name fall through to the ArgumentOutOfRangeException
        /// default.
        /// </summary>
        private const string idPropertyName = "ID";

        // Name.
        private EditableValue<string> nameValue;
        /// <summary>
        /// Also used as the descriptor's DefaultSearchProperty and as one of its two lookup
        /// properties, so renaming the property means changing this string too.
        /// </summary>
        private const string namePropertyName = "Name";

        // IsFolder.
        private EditableValue<bool> isFolderValue;
        /// <summary>
        /// Used only as a switch label and a descriptor name; it has no lookup entry, so IsFolder
        /// is filterable but not shown in lookups.
        /// </summary>
        private const string isFolderPropertyName = "IsFolder";

        // Value of Saved property.
        private bool saved;

        // Value of Initialized property.
        private bool initialized;

        /// <summary>
        /// Dictionary of link tables - for faster lookup.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;

        /// <summary>
        /// Dictionary of dictionary tables - for faster lookup.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;


        #pragma warning restore 0649

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Role"/> class.
        /// </summary>
        public Role()
        {
            // Builds a fresh holder for each scalar and an empty table for each association; the
            // saved and initialized flags keep their default of false, marking a new, unsaved
            // instance. Each table is created before its handler is attached, because the handler
            // is attached to that table object.
            idValue = new EditableValue<long>();
            nameValue = new EditableValue<string>();
            isFolderValue = new EditableValue<bool>();
            RolePermissions = new LinkTable<RolePermission>();
            // Turns any add, remove or item change in the list into a PropertyChanged for the
            // property name "RolePermissions". A binding that watches the role therefore learns of
            // list edits without subscribing to the list itself. The same pattern repeats for each
            // table below, each with its own property name.
            RolePermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("RolePermissions"));
            ChildrenTreeNodes = new LinkTable<RoleTreeNode>();
            // The name in the event args must match the property name exactly, or a binding
            // listening for "ChildrenTreeNodes" never sees the change.
            ChildrenTreeNodes.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("ChildrenTreeNodes"));
            DictionaryPermissions = new LinkTable<DictionaryPermission>();
            DictionaryPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("DictionaryPermissions"));
            RoleModules = new LinkTable<RoleModule>();
            RoleModules.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("RoleModules"));
            DocSubtypePermissions = new LinkTable<DocSubtypePermission>();
            DocSubtypePermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("DocSubtypePermissions"));
            Predicates = new LinkTable<RolePredicate>();
            Predicates.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Predicates"));
            ScriptPermissions = new LinkTable<RoleScriptPermission>();
            ScriptPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("ScriptPermissions"));
            TotalPermissions = new LinkTable<RoleTotalPermission>();
            TotalPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("TotalPermissions"));
            PrinterPermissions = new LinkTable<RolePrinterPermission>();
            // The nine tables set here are the same nine that IsChanged, RejectChanges,
            // AcceptChanges, Equals, serialization and the link-table switches cover; adding a
            // tenth means updating all of them.
            PrinterPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("PrinterPermissions"));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Role"/> class.
        /// </summary>
        /// <param name="other">The object from which to copy.</param>
        public Role(Role other)
            : this()
        {
            // With a null source the result is the same as a default-constructed role, because
            // this() has already run. The saved and initialized flags are not copied in either
            // case, so a copy starts with both false whatever the source's state.
            if (other != null)
            {
                // The holder's own copy constructor is used instead of sharing the source's
                // holder, so later edits to the copy's ID, Name or IsFolder leave the source's
                // holder untouched.
                idValue = new EditableValue<long>(other.idValue);
                nameValue = new EditableValue<string>(other.nameValue);
                isFolderValue = new EditableValue<bool>(other.isFolderValue);
                // The table made by this() is replaced by a new one, so the handler attached in
                // this() now sits on an object the role no longer references. The handler must
                // therefore be attached again to the new table, as the line after CopyFrom does.
                RolePermissions = new LinkTable<RolePermission>();
                // The factory passes each source element to that element's own copy constructor,
                // so the new table holds new RolePermission objects rather than references to the
                // source's elements.
                RolePermissions.CopyFrom(other.RolePermissions, x => new RolePermission(x));
                // Attached after CopyFrom; whether the copy step raises ListChanged is left to
                // LinkTable, and with this order any such events are not forwarded as
                // PropertyChanged while the copy is being built.
                RolePermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("RolePermissions"));
                ChildrenTreeNodes = new LinkTable<RoleTreeNode>();
                ChildrenTreeNodes.CopyFrom(other.ChildrenTreeNodes, x => new RoleTreeNode(x));
                ChildrenTreeNodes.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("ChildrenTreeNodes"));
                DictionaryPermissions = new LinkTable<DictionaryPermission>();
                DictionaryPermissions.CopyFrom(other.DictionaryPermissions, x => new DictionaryPermission(x));
                DictionaryPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("DictionaryPermissions"));
                RoleModules = new LinkTable<RoleModule>();
                RoleModules.CopyFrom(other.RoleModules, x => new RoleModule(x));
                RoleModules.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("RoleModules"));
                DocSubtypePermissions = new LinkTable<DocSubtypePermission>();
                DocSubtypePermissions.CopyFrom(other.DocSubtypePermissions, x => new DocSubtypePermission(x));
                DocSubtypePermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("DocSubtypePermissions"));
                Predicates = new LinkTable<RolePredicate>();
                Predicates.CopyFrom(other.Predicates, x => new RolePredicate(x));
                Predicates.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Predicates"));
                ScriptPermissions = new LinkTable<RoleScriptPermission>();
                ScriptPermissions.CopyFrom(other.ScriptPermissions, x => new RoleScriptPermission(x));
                ScriptPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("ScriptPermissions"));
                TotalPermissions = new LinkTable<RoleTotalPermission>();
                TotalPermissions.CopyFrom(other.TotalPermissions, x => new RoleTotalPermission(x));
                TotalPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("TotalPermissions"));
                PrinterPermissions = new LinkTable<RolePrinterPermission>();
                PrinterPermissions.CopyFrom(other.PrinterPermissions, x => new RolePrinterPermission(x));
                // After this block, every one of the nine tables on the copy is new, filled by
                // per-element copying and wired to raise PropertyChanged on this instance.
                PrinterPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("PrinterPermissions"));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Role"/> class.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected Role(SerializationInfo info, StreamingContext context)
        {
            // The keys "S" and "I" must match those written in GetObjectData; GetBoolean throws if
            // a key is missing from the stream.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // This constructor does not chain to this(), so every field must be set here. Each
            // holder reads itself from the shared SerializationInfo with an index (0, 1, 2) passed
            // as the context's extra object. The index used for each field here matches the one
            // used when writing it (ID 0, Name 1, IsFolder 2), and the pairs must stay in step.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            isFolderValue = new EditableValue<bool>(info, new StreamingContext(context.State, 2));
            // Reads the table stored under its property name and casts it to the concrete
            // LinkTable type. The key and the type have to match what GetObjectData wrote, or the
            // read or the cast fails.
            RolePermissions = (LinkTable<RolePermission>)info.GetValue("RolePermissions", typeof(LinkTable<RolePermission>));
            // Handlers are attached here because no earlier constructor ran to attach them;
            // without this, edits to a deserialized role's lists would raise no PropertyChanged.
            RolePermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("RolePermissions"));
            ChildrenTreeNodes = (LinkTable<RoleTreeNode>)info.GetValue("ChildrenTreeNodes", typeof(LinkTable<RoleTreeNode>));
            ChildrenTreeNodes.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("ChildrenTreeNodes"));
            DictionaryPermissions = (LinkTable<DictionaryPermission>)info.GetValue("DictionaryPermissions", typeof(LinkTable<DictionaryPermission>));
            DictionaryPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("DictionaryPermissions"));
            RoleModules = (LinkTable<RoleModule>)info.GetValue("RoleModules", typeof(LinkTable<RoleModule>));
            RoleModules.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("RoleModules"));
            DocSubtypePermissions = (LinkTable<DocSubtypePermission>)info.GetValue("DocSubtypePermissions", typeof(LinkTable<DocSubtypePermission>));
            DocSubtypePermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("DocSubtypePermissions"));
            Predicates = (LinkTable<RolePredicate>)info.GetValue("Predicates", typeof(LinkTable<RolePredicate>));
            Predicates.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("Predicates"));
            ScriptPermissions = (LinkTable<RoleScriptPermission>)info.GetValue("ScriptPermissions", typeof(LinkTable<RoleScriptPermission>));
            ScriptPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("ScriptPermissions"));
            TotalPermissions = (LinkTable<RoleTotalPermission>)info.GetValue("TotalPermissions", typeof(LinkTable<RoleTotalPermission>));
            TotalPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("TotalPermissions"));
            PrinterPermissions = (LinkTable<RolePrinterPermission>)info.GetValue("PrinterPermissions", typeof(LinkTable<RolePrinterPermission>));
            // The linkTableStore and dictionaryTableStore fields are neither written nor read
            // here, so after deserialization they start null and are rebuilt on first access
            // through IDictionaryRecord.
            PrinterPermissions.ListChanged += (s, e) => this.OnPropertyChanged(new PropertyChangedEventArgs("PrinterPermissions"));
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the two flags and the holders' data go in besides the tables; the cached stores
            // and the event subscribers are not written.
            info.AddValue("S", this.saved); // Saved
            info.AddValue("I", this.initialized); // Initialized
            // Each holder writes its own entries, told apart by the index in the context; the
            // serialization constructor reads them back with the same index per field.
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            isFolderValue.GetObjectData(info, new StreamingContext(context.State, 2));
            // Each table is stored under its property name, which is also the key the
            // serialization constructor reads.
            info.AddValue("RolePermissions", RolePermissions);
            info.AddValue("ChildrenTreeNodes", ChildrenTreeNodes);
            info.AddValue("DictionaryPermissions", DictionaryPermissions);
            info.AddValue("RoleModules", RoleModules);
            info.AddValue("DocSubtypePermissions", DocSubtypePermissions);
            info.AddValue("Predicates", Predicates);
            info.AddValue("ScriptPermissions", ScriptPermissions);
            info.AddValue("TotalPermissions", TotalPermissions);
            info.AddValue("PrinterPermissions", PrinterPermissions);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        object ICloneable.Clone()
        {
            // Explicit interface implementation, so Clone is only visible through ICloneable. It
            // reuses the copy constructor: scalar holders and table elements are copied, while the
            // saved and initialized flags start false and no event subscribers carry over.
            return new Role(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
        [LocalizedDisplayName(typeof(Role), "Ultima.Metadata.Classes.Resources", "Role_ID")]
        [Browsable(true)]
        public long ID
        {
            // Reads the holder's current value, which may be an edit not yet accepted.
            get { return idValue.Value; }
            set
            {
                // The events and the write happen only when the new value differs, so assigning
                // the same ID twice raises nothing and leaves the holder as it was.
                if (idValue.NotEqualsTo(value))
                {
                    // PropertyChanging fires before the holder changes and PropertyChanged after,
                    // so a Changing handler still sees the old value through the getter.
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Shared static event args avoid allocating on each change; one instance serves every Role
        /// because the args carry only the property name.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [Column(Name="NAME", CanBeNull=false)]
        [LocalizedDisplayName(typeof(Role), "Ultima.Metadata.Classes.Resources", "Role_Name")]
        [Browsable(true)]
        public string Name
        {
            get { return nameValue.Value; }
            set
            {
                // Same guard as ID; whether null counts as different is decided by the holder's
                // NotEqualsTo.
                if (nameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(namePropertyChangingArgs);
                    nameValue.Value = value;
                    this.OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");

        /// <summary>
        /// Gets or sets a value indicating whether role is a folder (so it cannot be given to a user).
        /// </summary>
        /// <value>Value of the IsFolder property.</value>
        [Column(Name="IS_FOLDER", CanBeNull=false)]
        [LocalizedDisplayName(typeof(Role), "Ultima.Metadata.Classes.Resources", "Role_IsFolder")]
        [Browsable(true)]
        public bool IsFolder
        {
            get { return isFolderValue.Value; }
            set
            {
                // Same Changing, write, Changed order as the other two setters.
                if (isFolderValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(isFolderPropertyChangingArgs);
                    isFolderValue.Value = value;
                    this.OnPropertyChanged(isFolderPropertyChangedArgs);
                }
            }
        }
        private static PropertyChangingEventArgs isFolderPropertyChangingArgs = new PropertyChangingEventArgs("IsFolder");
        private static PropertyChangedEventArgs isFolderPropertyChangedArgs = new PropertyChangedEventArgs("IsFolder");

        /// <summary>
        /// Gets or sets the RolePermissions.
        /// </summary>
        /// <value>The RolePermissions.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RoleID")]
        public LinkTable<RolePermission> RolePermissions { get; private set; }

        /// <summary>
        /// Gets or sets the ChildrenTreeNodes.
        /// </summary>
        /// <value>The ChildrenTreeNodes.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="ParentID")]
        public LinkTable<RoleTreeNode> ChildrenTreeNodes { get; private set; }

        /// <summary>
        /// Gets or sets the DictionaryPermissions.
        /// </summary>
        /// <value>The DictionaryPermissions.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RoleID")]
        public LinkTable<DictionaryPermission> DictionaryPermissions { get; private set; }

        /// <summary>
        /// Gets or sets the RoleModules.
        /// </summary>
        /// <value>The RoleModules.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RoleID")]
        public LinkTable<RoleModule> RoleModules { get; private set; }

        /// <summary>
        /// Gets or sets the DocSubtypePermissions.
        /// </summary>
        /// <value>The DocSubtypePermissions.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RoleID")]
        public LinkTable<DocSubtypePermission> DocSubtypePermissions { get; private set; }

        /// <summary>
        /// Gets or sets the Predicates.
        /// </summary>
        /// <value>The Predicates.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RoleID")]
        public LinkTable<RolePredicate> Predicates { get; private set; }

        /// <summary>
        /// Gets or sets the ScriptPermissions.
        /// </summary>
        /// <value>The ScriptPermissions.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RoleID")]
        public LinkTable<RoleScriptPermission> ScriptPermissions { get; private set; }

        /// <summary>
        /// Gets or sets the TotalPermissions.
        /// </summary>
        /// <value>The TotalPermissions.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RoleID")]
        public LinkTable<RoleTotalPermission> TotalPermissions { get; private set; }

        /// <summary>
        /// Gets or sets the PrinterPermissions.
        /// </summary>
        /// <value>The PrinterPermissions.</value>
        [Association(IsForeignKey=true, ThisKey="ID", OtherKey="RoleID")]
        public LinkTable<RolePrinterPermission> PrinterPermissions { get; private set; }

        #endregion

        #region Edit & Dirty logic

        /// <summary>
        /// Gets a value indicating whether <see cref="ID"/> property is changed.
        /// </summary>
        /// <value><c>true</c> if changed; otherwise, <c>false</c>.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged
        {
            // True once the holder records a change to ID; reset by AcceptChanges or RejectChanges
            // on the role or on the holder.
            get { return idValue.IsChanged; }
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="Name"/> property is changed.
        /// </summary>
        /// <value><c>true</c> if changed; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNameChanged
        {
            get { return nameValue.IsChanged; }
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="IsFolder"/> property is changed.
        /// </summary>
        /// <value><c>true</c> if changed; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIsFolderChanged
        {
            get { return isFolderValue.IsChanged; }
        }


        /// <summary>
        /// Rejects the changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // IsChanged is read once up front; with nothing changed the method returns without
            // raising any events.
            bool isChanged = IsChanged;
            if (isChanged)
            {
                // Passing the args built with a null name signals that all properties may change,
                // so listeners refresh everything instead of one property.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                nameValue.RejectChanges();
                isFolderValue.RejectChanges();
                // Each table restores its own accepted state; a table change on its own is enough
                // for IsChanged to be true and start the whole reset.
                RolePermissions.RejectChanges();
                ChildrenTreeNodes.RejectChanges();
                DictionaryPermissions.RejectChanges();
                RoleModules.RejectChanges();
                DocSubtypePermissions.RejectChanges();
                Predicates.RejectChanges();
                ScriptPermissions.RejectChanges();
                TotalPermissions.RejectChanges();
                PrinterPermissions.RejectChanges();
                // Raised only after all twelve parts are rolled back, so handlers see a consistent
                // role.
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts the changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Same one-time IsChanged check as RejectChanges: nothing changed means no events and
            // no calls on the parts.
            bool isChanged = IsChanged;
            if (isChanged)
            {
                // After this call IsChanged is false until the next edit, since every holder and
                // table has made its current state its baseline.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                nameValue.AcceptChanges();
                isFolderValue.AcceptChanges();
                RolePermissions.AcceptChanges();
                ChildrenTreeNodes.AcceptChanges();
                DictionaryPermissions.AcceptChanges();
                RoleModules.AcceptChanges();
                DocSubtypePermissions.AcceptChanges();
                Predicates.AcceptChanges();
                ScriptPermissions.AcceptChanges();
                TotalPermissions.AcceptChanges();
                PrinterPermissions.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is changed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is changed; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // Short-circuits on the first changed part, checking the three scalars before the
                // tables. Example: if only one element was added to PrinterPermissions, all
                // earlier checks return false and the last one makes the result true.
                return idValue.IsChanged
                    || nameValue.IsChanged
                    || isFolderValue.IsChanged
                    || RolePermissions.IsChanged
                    || ChildrenTreeNodes.IsChanged
                    || DictionaryPermissions.IsChanged
                    || RoleModules.IsChanged
                    || DocSubtypePermissions.IsChanged
                    || Predicates.IsChanged
                    || ScriptPermissions.IsChanged
                    || TotalPermissions.IsChanged
                    || PrinterPermissions.IsChanged;
            }
        }

        /// <summary>
        /// Begins the edit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Only the three scalar holders take part in the edit transaction; the link tables are
            // not touched, so CancelEdit does not undo list edits made after BeginEdit.
            idValue.BeginEdit();
            nameValue.BeginEdit();
            isFolderValue.BeginEdit();
        }
        /// <summary>
        /// Cancels the edit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // No PropertyChanging or PropertyChanged is raised here, so bound views are not told
            // that values may have reverted.
            idValue.CancelEdit();
            nameValue.CancelEdit();
            isFolderValue.CancelEdit();
        }
        /// <summary>
        /// Ends the edit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ends the edit on the three holders only, in the same order as BeginEdit.
            idValue.EndEdit();
            nameValue.EndEdit();
            isFolderValue.EndEdit();
        }

        /// <summary>
        /// Occurs when a property value is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="args">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, args);
            }
        }

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Called when [property changing].
        /// </summary>
        /// <param name="args">The <see cref="System.ComponentModel.PropertyChangingEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Same local-copy pattern as OnPropertyChanged.
            PropertyChangingEventHandler propertyChanging = PropertyChanging;
            if (propertyChanging != null)
            {
                propertyChanging(this, args);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance was saved to database.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is saved; otherwise, <c>false</c>.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            // A plain flag with no events and no effect on IsChanged; it is serialized under "S"
            // but not copied by the copy constructor.
            [DebuggerStepThrough]
            get { return this.saved; }
            [DebuggerStepThrough]
            set { this.saved = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is initialized with data (rather than being a new insance).
        /// </summary>
        /// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            // Explicit IEntity implementation, so the flag is reachable only through that
            // interface; it is serialized under "I" and starts false in the default and copy
            // constructors.
            [DebuggerStepThrough]
            get { return this.initialized; }
            [DebuggerStepThrough]
            set { this.initialized = value; }
        }
        #endregion

        #region Property collections support

        /// <summary>
        /// Gets or sets the <see cref="System.Object"/> with the specified property name.
        /// </summary>
        public object this[string propertyName]
        {
            // Name-based access covers only ID, Name and IsFolder; link-table names go through
            // IDictionaryRecord.LinkTables instead, and any other name throws.
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Determines whether the specified property is changed.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            // A null name matches no case and goes to the default, so it throws
            // ArgumentOutOfRangeException like an unknown name.
            switch (propertyName)
            {
                case idPropertyName:
                    return this.IsIDChanged;
                case namePropertyName:
                    return this.IsNameChanged;
                case isFolderPropertyName:
                    return this.IsIsFolderChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Property value.</returns>
        private object GetPropertyValue(string propertyName)
        {
            // Returns the boxed holder value directly, so a long or bool comes back boxed as
            // object.
            switch (propertyName)
            {
                case idPropertyName:
                    return this.idValue.Value;
                case namePropertyName:
                    return this.nameValue.Value;
                case isFolderPropertyName:
                    return this.isFolderValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Sets the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        private void SetPropertyValue(string propertyName, object value)
        {
            // Writes straight into the holders, skipping the property setters, so no
            // PropertyChanging or PropertyChanged is raised and the equality guard is not applied.
            switch (propertyName)
            {
                case idPropertyName:
                    // The unboxing cast needs a boxed long: this["ID"] = 5L works, while
                    // this["ID"] = 5 holds a boxed int and throws InvalidCastException, and null
                    // throws NullReferenceException.
                    this.idValue.Value = (long)value;
                    break;
                case namePropertyName:
                    // A null value passes the reference cast; a non-string throws
                    // InvalidCastException.
                    this.nameValue.Value = (string)value;
                    break;
                case isFolderPropertyName:
                    this.isFolderValue.Value = (bool)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region Equals & GetHashCode

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="other">The object with which to compare.</param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object other)
        {
            // A null argument or an object of another type becomes null through the as cast, which
            // the typed overload answers with false.
            return Equals(other as Role);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Role"/> is equal to this instance.
        /// </summary>
        /// <param name="other">This instance to compare with.</param>
        /// <returns>
        /// 	<c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(Role other)
        {
            
            // The saved and initialized flags are not compared, so a saved role and its unsaved
            // copy can still be equal.
            if (other == null)
                return false;
            // Holder comparison is delegated to EditableValue.Equals; the three scalars are
            // checked before any table, so a mismatch there skips the costlier list walks.
            if (!other.idValue.Equals(idValue)) 
                return false;
            if (!other.nameValue.Equals(nameValue)) 
                return false;
            if (!other.isFolderValue.Equals(isFolderValue)) 
                return false;
            // Returns false when exactly one of the two roles lacks this table; when both lack it,
            // the table counts as equal and the next one is checked.
            if ((other.RolePermissions == null) != (RolePermissions == null)) 
                return false;

            if (other.RolePermissions != null)
            {
                // A count mismatch rejects at once, before walking the lists element by element.
                if (other.RolePermissions.Count != RolePermissions.Count) 
                    return false;
                // Compares elements pairwise in order using their own Equals, so the same records
                // in a different order make the roles unequal.
                if (!other.RolePermissions.SequenceEqual(RolePermissions))
                    return false;
            }
            // The same null, count and order checks repeat for each remaining table.
            if ((other.ChildrenTreeNodes == null) != (ChildrenTreeNodes == null)) 
                return false;

            if (other.ChildrenTreeNodes != null)
            {
                if (other.ChildrenTreeNodes.Count != ChildrenTreeNodes.Count) 
                    return false;
                if (!other.ChildrenTreeNodes.SequenceEqual(ChildrenTreeNodes))
                    return false;
            }
            if ((other.DictionaryPermissions == null) != (DictionaryPermissions == null)) 
                return false;

            if (other.DictionaryPermissions != null)
            {
                if (other.DictionaryPermissions.Count != DictionaryPermissions.Count) 
                    return false;
                if (!other.DictionaryPermissions.SequenceEqual(DictionaryPermissions))
                    return false;
            }
            if ((other.RoleModules == null) != (RoleModules == null)) 
                return false;

            if (other.RoleModules != null)
            {
                if (other.RoleModules.Count != RoleModules.Count) 
                    return false;
                if (!other.RoleModules.SequenceEqual(RoleModules))
                    return false;
            }
            if ((other.DocSubtypePermissions == null) != (DocSubtypePermissions == null)) 
                return false;

            if (other.DocSubtypePermissions != null)
            {
                if (other.DocSubtypePermissions.Count != DocSubtypePermissions.Count) 
                    return false;
                if (!other.DocSubtypePermissions.SequenceEqual(DocSubtypePermissions))
                    return false;
            }
            if ((other.Predicates == null) != (Predicates == null)) 
                return false;

            if (other.Predicates != null)
            {
                if (other.Predicates.Count != Predicates.Count) 
                    return false;
                if (!other.Predicates.SequenceEqual(Predicates))
                    return false;
            }
            if ((other.ScriptPermissions == null) != (ScriptPermissions == null)) 
                return false;

            if (other.ScriptPermissions != null)
            {
                if (other.ScriptPermissions.Count != ScriptPermissions.Count) 
                    return false;
                if (!other.ScriptPermissions.SequenceEqual(ScriptPermissions))
                    return false;
            }
            if ((other.TotalPermissions == null) != (TotalPermissions == null)) 
                return false;

            if (other.TotalPermissions != null)
            {
                if (other.TotalPermissions.Count != TotalPermissions.Count) 
                    return false;
                if (!other.TotalPermissions.SequenceEqual(TotalPermissions))
                    return false;
            }
            if ((other.PrinterPermissions == null) != (PrinterPermissions == null)) 
                return false;

            if (other.PrinterPermissions != null)
            {
                if (other.PrinterPermissions.Count != PrinterPermissions.Count) 
                    return false;
                if (!other.PrinterPermissions.SequenceEqual(PrinterPermissions))
                    return false;
            }
            // Reached only when all three holders and all nine tables matched.
            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Built by XOR of the seed with the three holders' hashes only; the tables are left
            // out, so roles that differ only in their lists share a hash, which Equals then tells
            // apart. Changing ID, Name or IsFolder changes the hash, so a role should not be
            // edited while it is a key in a hash-based collection.
            return /*seed*/19088743  // A prime seed.
                ^ idValue.GetHashCode()
                ^ nameValue.GetHashCode()
                ^ isFolderValue.GetHashCode()
                ;
        }

        #endregion

        #region Resources

        /// <summary>
        /// Gets the class descriptor.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            // Instance access to the same descriptor, needed by callers that hold a Role through
            // an interface.
            [DebuggerStepThrough]
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Gets the static instance of class descriptor.
        /// </summary>
        /// <value>The static class descriptor.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // A new descriptor is built on every read, including resource lookups for captions
                // and both icons, so callers that read it often may want to keep the result. The
                // Export attribute publishes this property's value to composition under the
                // "AllDescriptors" contract.
                var descriptor = new DictionaryDescriptor
                {
                    ID = 172,
                    Name = "Role",
                    Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role"),
                    Type = typeof(Role),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.ROLES",
                    MapObjectName = "KERNEL.ROLES",
                    SequenceName = "KERNEL.ROLES_SEQ",
                    Comments = "Role represents a group of permissions or other roles.",
                    Guid = new Guid("bebdbabb-261b-752f-d99d-62880b953be1"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = true,
                    DefaultSearchProperty = namePropertyName,
                    ParentProperty = string.Empty,

                    FilterProperties = new List<string> { idPropertyName, namePropertyName, isFolderPropertyName },

                    IconName = "ClassIcons\\Role.png",
                    LargeIconName = "ClassIcons\\RoleLarge.png",

                    Icon = (Image)ResourceHelper.GetObject(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_CmdIcon"),
                    LargeIcon = (Image)ResourceHelper.GetObject(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_LargeCmdIcon"),

                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            // One entry per scalar property, each pointing at its column and type
                            // through the shared name constants; all three are marked required and
                            // none translatable.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_ID"),
                            Type = PropertyTypes.LongInteger,
                            ColumnName = "ID",
                            DefaultValue = string.Empty,
                            Comments = "Role ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_Name"),
                            Type = PropertyTypes.String,
                            ColumnName = "NAME",
                            DefaultValue = string.Empty,
                            Comments = "Role name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = isFolderPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_IsFolder"),
                            Type = PropertyTypes.Boolean,
                            ColumnName = "IS_FOLDER",
                            DefaultValue = string.Empty,
                            Comments = "Gets or sets a value indicating whether role is a folder (so it cannot be given to a user).",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                    },
                    LinkTables = new List<DictionaryLinkTableDescriptor>
                    {
                        new DictionaryLinkTableDescriptor
                        {
                            // Each GetClassDescriptor is a lambda, so the related class's
                            // descriptor is built only when the lambda is called, not while this
                            // one is built. The OtherKey values match the Association attributes
                            // on the properties: ParentID for ChildrenTreeNodes, RoleID for the
                            // rest.
                            ID = 0,
                            Name = "RolePermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_RolePermissions"),
                            Type = "RolePermission",
                            OtherKey = "RoleID",
                            Comments = "Role permissions.",
                            GetClassDescriptor = () => RolePermission.StaticClassDescriptor
                        },

                        new DictionaryLinkTableDescriptor
                        {
                            ID = 0,
                            Name = "ChildrenTreeNodes",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_ChildrenTreeNodes"),
                            Type = "RoleTreeNode",
                            OtherKey = "ParentID",
                            Comments = "Children tree nodes.",
                            GetClassDescriptor = () => RoleTreeNode.StaticClassDescriptor
                        },

                        new DictionaryLinkTableDescriptor
                        {
                            ID = 0,
                            Name = "DictionaryPermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_DictionaryPermissions"),
                            Type = "DictionaryPermission",
                            OtherKey = "RoleID",
                            Comments = "Dictionary permissions.",
                            GetClassDescriptor = () => DictionaryPermission.StaticClassDescriptor
                        },

                        new DictionaryLinkTableDescriptor
                        {
                            ID = 0,
                            Name = "RoleModules",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_RoleModules"),
                            Type = "RoleModule",
                            OtherKey = "RoleID",
                            Comments = "Role modules.",
                            GetClassDescriptor = () => RoleModule.StaticClassDescriptor
                        },

                        new DictionaryLinkTableDescriptor
                        {
                            ID = 0,
                            Name = "DocSubtypePermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_DocSubtypePermissions"),
                            Type = "DocSubtypePermission",
                            OtherKey = "RoleID",
                            Comments = "Document subtype permissions.",
                            GetClassDescriptor = () => DocSubtypePermission.StaticClassDescriptor
                        },

                        new DictionaryLinkTableDescriptor
                        {
                            ID = 0,
                            Name = "Predicates",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_Predicates"),
                            Type = "RolePredicate",
                            OtherKey = "RoleID",
                            Comments = "Predicates.",
                            GetClassDescriptor = () => RolePredicate.StaticClassDescriptor
                        },

                        new DictionaryLinkTableDescriptor
                        {
                            ID = 0,
                            Name = "ScriptPermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_ScriptPermissions"),
                            Type = "RoleScriptPermission",
                            OtherKey = "RoleID",
                            Comments = "Script permissions.",
                            GetClassDescriptor = () => RoleScriptPermission.StaticClassDescriptor
                        },

                        new DictionaryLinkTableDescriptor
                        {
                            ID = 0,
                            Name = "TotalPermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_TotalPermissions"),
                            Type = "RoleTotalPermission",
                            OtherKey = "RoleID",
                            Comments = "Total permissions.",
                            GetClassDescriptor = () => RoleTotalPermission.StaticClassDescriptor
                        },

                        new DictionaryLinkTableDescriptor
                        {
                            ID = 0,
                            Name = "PrinterPermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_PrinterPermissions"),
                            Type = "RolePrinterPermission",
                            OtherKey = "RoleID",
                            Comments = "Printer permissions.",
                            GetClassDescriptor = () => RolePrinterPermission.StaticClassDescriptor
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            // Only ID and Name are listed as lookup properties; IsFolder is
                            // filterable but left out here.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_Lookup__ID"),
                            Comments = null
                        },

                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_Lookup__Name"),
                            Comments = null
                        }
                    }
                };

                
                // The caller receives a new instance each time, so changes to it do not affect
                // later reads.
                return descriptor;
            }
        }

        /// <summary>
        /// Gets the descriptor by ID.
        /// </summary>
        /// <param name="id">Descriptor ID.</param>
        /// <returns>Found descriptor.</returns>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Exported as a method under the "DescriptorLocator" contract; only 172 returns a
            // descriptor, and any other id returns null so the caller can try other exports.
            switch (id)
            {
                case 172:
                    // This initializer repeats the one in StaticClassDescriptor field for field;
                    // any change to one must be made to the other, or the two lookup paths return
                    // different metadata.
                    var descriptor = new DictionaryDescriptor
                    {
                        ID = 172,
                        Name = "Role",
                        Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role"),
                        Type = typeof(Role),
                        ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                        TableName = "KERNEL.ROLES",
                        MapObjectName = "KERNEL.ROLES",
                        SequenceName = "KERNEL.ROLES_SEQ",
                        Comments = "Role represents a group of permissions or other roles.",
                        Guid = new Guid("bebdbabb-261b-752f-d99d-62880b953be1"),
                        DisplayFormat = ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = false,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = true,
                        DefaultSearchProperty = namePropertyName,
                        ParentProperty = string.Empty,

                        FilterProperties = new List<string> { idPropertyName, namePropertyName, isFolderPropertyName },

                        IconName = "ClassIcons\\Role.png",
                        LargeIconName = "ClassIcons\\RoleLarge.png",

                        Icon = (Image)ResourceHelper.GetObject(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_CmdIcon"),
                        LargeIcon = (Image)ResourceHelper.GetObject(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_LargeCmdIcon"),

                        Properties = new List<DictionaryPropertyDescriptor>
                        {
                            new DictionaryPropertyDescriptor
                            {
                                // Same three property entries as in StaticClassDescriptor, in the
                                // same order.
                                ID = 0,
                                Name = idPropertyName,
                                Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_ID"),
                                Type = PropertyTypes.LongInteger,
                                ColumnName = "ID",
                                DefaultValue = string.Empty,
                                Comments = "Role ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_Name"),
                                Type = PropertyTypes.String,
                                ColumnName = "NAME",
                                DefaultValue = string.Empty,
                                Comments = "Role name.",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            },
                            new DictionaryPropertyDescriptor
                            {
                                ID = 0,
                                Name = isFolderPropertyName,
                                Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_IsFolder"),
                                Type = PropertyTypes.Boolean,
                                ColumnName = "IS_FOLDER",
                                DefaultValue = string.Empty,
                                Comments = "Gets or sets a value indicating whether role is a folder (so it cannot be given to a user).",
                                StringSize = 0,
                                IsRequired = true,
                                IsTranslatable = false
                            }
                        },
                        LinkTables = new List<DictionaryLinkTableDescriptor>
                        {
                            new DictionaryLinkTableDescriptor{
                            // Same nine link-table entries and keys as in StaticClassDescriptor.
                            ID = 0,
                            Name = "RolePermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_RolePermissions"),
                            Type = "RolePermission",
                            OtherKey = "RoleID",
                            Comments = "Role permissions.",
                            GetClassDescriptor = () => RolePermission.StaticClassDescriptor
                        },
                            new DictionaryLinkTableDescriptor{
                            ID = 0,
                            Name = "ChildrenTreeNodes",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_ChildrenTreeNodes"),
                            Type = "RoleTreeNode",
                            OtherKey = "ParentID",
                            Comments = "Children tree nodes.",
                            GetClassDescriptor = () => RoleTreeNode.StaticClassDescriptor
                        },
                            new DictionaryLinkTableDescriptor{
                            ID = 0,
                            Name = "DictionaryPermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_DictionaryPermissions"),
                            Type = "DictionaryPermission",
                            OtherKey = "RoleID",
                            Comments = "Dictionary permissions.",
                            GetClassDescriptor = () => DictionaryPermission.StaticClassDescriptor
                        },
                            new DictionaryLinkTableDescriptor{
                            ID = 0,
                            Name = "RoleModules",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_RoleModules"),
                            Type = "RoleModule",
                            OtherKey = "RoleID",
                            Comments = "Role modules.",
                            GetClassDescriptor = () => RoleModule.StaticClassDescriptor
                        },
                            new DictionaryLinkTableDescriptor{
                            ID = 0,
                            Name = "DocSubtypePermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_DocSubtypePermissions"),
                            Type = "DocSubtypePermission",
                            OtherKey = "RoleID",
                            Comments = "Document subtype permissions.",
                            GetClassDescriptor = () => DocSubtypePermission.StaticClassDescriptor
                        },
                            new DictionaryLinkTableDescriptor{
                            ID = 0,
                            Name = "Predicates",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_Predicates"),
                            Type = "RolePredicate",
                            OtherKey = "RoleID",
                            Comments = "Predicates.",
                            GetClassDescriptor = () => RolePredicate.StaticClassDescriptor
                        },
                            new DictionaryLinkTableDescriptor{
                            ID = 0,
                            Name = "ScriptPermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_ScriptPermissions"),
                            Type = "RoleScriptPermission",
                            OtherKey = "RoleID",
                            Comments = "Script permissions.",
                            GetClassDescriptor = () => RoleScriptPermission.StaticClassDescriptor
                        },
                            new DictionaryLinkTableDescriptor{
                            ID = 0,
                            Name = "TotalPermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_TotalPermissions"),
                            Type = "RoleTotalPermission",
                            OtherKey = "RoleID",
                            Comments = "Total permissions.",
                            GetClassDescriptor = () => RoleTotalPermission.StaticClassDescriptor
                        },
                            new DictionaryLinkTableDescriptor{
                            ID = 0,
                            Name = "PrinterPermissions",
                            Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_PrinterPermissions"),
                            Type = "RolePrinterPermission",
                            OtherKey = "RoleID",
                            Comments = "Printer permissions.",
                            GetClassDescriptor = () => RolePrinterPermission.StaticClassDescriptor
                        }
                        },
                        LookupProperties = new List<LookupPropertyDescriptor>
                        {
                            new LookupPropertyDescriptor
                            {
                                // Same two lookup entries as in StaticClassDescriptor.
                                ID = 0,
                                Name = idPropertyName,
                                Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_Lookup__ID"),
                                Comments = null
                            },
                            new LookupPropertyDescriptor
                            {
                                ID = 0,
                                Name = namePropertyName,
                                Caption = ResourceHelper.GetString(typeof(Role).Assembly, "Ultima.Metadata.Classes.Resources", "Role_Lookup__Name"),
                                Comments = null
                            }
                        }
                    };

                    return descriptor;
                // Unknown ids return null rather than throwing.
                default:
                    return null;
            }
        }
        #endregion

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Formats ValueDisplayFormat against this instance through the FormatWith extension;
            // the format names the Name property.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // A FormatException is caught, traced and turned into a message string, so
                // ToString does not throw for that case, for example while a debugger or list
                // shows the role.
                Trace.WriteLine(ex.ToString());
                return "Role.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        /// <summary>
        /// Sets value for specified link table.
        /// </summary>
        /// <param name="linkTableName">Name of the link table.</param>
        /// <param name="linkTableRecords">Link table records.</param>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // Called through the link-table store's setter with a table name and records; unknown
            // names throw ArgumentOutOfRangeException.
            switch (linkTableName)
            {
                case "RolePermissions":
                    this.RolePermissions.CopyFrom(linkTableRecords);
                    // Accepting right after the copy makes the loaded records the table's
                    // baseline, so filling a role from storage leaves IsChanged false for that
                    // table.
                    this.RolePermissions.AcceptChanges();
                    break;
                case "ChildrenTreeNodes":
                    this.ChildrenTreeNodes.CopyFrom(linkTableRecords);
                    this.ChildrenTreeNodes.AcceptChanges();
                    break;
                case "DictionaryPermissions":
                    this.DictionaryPermissions.CopyFrom(linkTableRecords);
                    this.DictionaryPermissions.AcceptChanges();
                    break;
                case "RoleModules":
                    this.RoleModules.CopyFrom(linkTableRecords);
                    this.RoleModules.AcceptChanges();
                    break;
                case "DocSubtypePermissions":
                    this.DocSubtypePermissions.CopyFrom(linkTableRecords);
                    this.DocSubtypePermissions.AcceptChanges();
                    break;
                case "Predicates":
                    this.Predicates.CopyFrom(linkTableRecords);
                    this.Predicates.AcceptChanges();
                    break;
                case "ScriptPermissions":
                    this.ScriptPermissions.CopyFrom(linkTableRecords);
                    this.ScriptPermissions.AcceptChanges();
                    break;
                case "TotalPermissions":
                    this.TotalPermissions.CopyFrom(linkTableRecords);
                    this.TotalPermissions.AcceptChanges();
                    break;
                case "PrinterPermissions":
                    this.PrinterPermissions.CopyFrom(linkTableRecords);
                    this.PrinterPermissions.AcceptChanges();
                    break;
                // Only the nine names published as link tables are accepted.
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Gets the value of specified link table.
        /// </summary>
        /// <param name="linkTableName">Name of the link table.</param>
        /// <returns>
        /// Link table.
        /// </returns>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            // Returns the live table object, not a copy, so edits made through the returned
            // reference are tracked by the role.
            switch (linkTableName)
            {
                case "RolePermissions":
                    return this.RolePermissions;
                case "ChildrenTreeNodes":
                    return this.ChildrenTreeNodes;
                case "DictionaryPermissions":
                    return this.DictionaryPermissions;
                case "RoleModules":
                    return this.RoleModules;
                case "DocSubtypePermissions":
                    return this.DocSubtypePermissions;
                case "Predicates":
                    return this.Predicates;
                case "ScriptPermissions":
                    return this.ScriptPermissions;
                case "TotalPermissions":
                    return this.TotalPermissions;
                case "PrinterPermissions":
                    return this.PrinterPermissions;
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Gets the link tables.
        /// </summary>
        /// <value>The link tables.</value>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // Created lazily on first access and then reused; the store is built from the
                // GetLinkTable and SetLinkTable delegates, so reads and writes by name go through
                // those two switches.
                return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable));
            }
        }

        /// <summary>
        /// Sets the value of specified dictionary table.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">dictionaryTableName</exception>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // Role has no dictionary tables, so every write through the dictionary store throws
            // for whatever name is given.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Gets the value of specified dictionary table.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">dictionaryTableName</exception>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            // Every read also throws, whatever the name.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Gets the dictionary tables.
        /// </summary>
        /// <value>The dictionary tables.</value>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Created lazily like the link-table store; the store object exists, but every
                // lookup through it reaches the throwing accessors above.
                return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable));
            }
        }

        /// <summary>
        /// A null property name signals that all properties changed; RejectChanges and
        /// AcceptChanges raise these shared args once each instead of one event per property.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    }
}
