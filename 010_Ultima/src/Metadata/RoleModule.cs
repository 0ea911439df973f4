/*
 * Maps one row of the KERNEL.ROLE_MODULES link table, a role ID and module ID pair with a revoked
 * flag, to an editable entity for LINQ to SQL. Each column value sits in its own EditableValue
 * wrapper. Property setters, change tracking, edit transactions, serialization, equality and the
 * string indexer all delegate to those three wrappers, in the same order. Setters raise
 * PropertyChanging and then PropertyChanged only when the value differs, while AcceptChanges and
 * RejectChanges raise the all-properties events instead. The class also publishes a metadata
 * descriptor with ID 309 through two MEF exports, one for the full descriptor list and one looked
 * up by ID.
 */
namespace Ultima.Metadata
{
    #region



    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data.SqlClient;
    using System.Xml.Serialization;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Ultima;
    using Ultima.Metadata;
    using Ultima.Localization;
    using Ultima.ClassDescriptors;
    using Ultima.EditableObjects;


    #endregion

    /// <summary>Role modules.</summary>
    [Serializable, LocalizedDisplayName(typeof(RoleModule), "Ultima.Metadata.Classes.Resources", "RoleModule")]
    [Table(Name="KERNEL.ROLE_MODULES")]
    public class RoleModule : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RoleModule>
    {
        #region Fields

        /// <summary>
        /// These names are the keys of the indexer, IsPropertyChanged and the descriptor's property
        /// list, so each must match its C# property name exactly; renaming a property without
        /// updating its constant breaks lookups by name.
        /// </summary>
        private const string roleIDPropertyName = "RoleID";
        private const string moduleIDPropertyName = "ModuleID";
        private const string revokedPropertyName = "Revoked";

        /// <summary>Display format.</summary>
        public const string ValueDisplayFormat = "";

        /// <summary>
        /// Each column value is held in an EditableValue wrapper rather than a bare field; the
        /// per-property IsXChanged flags, BeginEdit/CancelEdit/EndEdit and Accept/RejectChanges all
        /// come from calls on these three objects.
        /// </summary>
        private EditableValue<System.Int64> roleIDValue;
        private EditableValue<System.Int64> moduleIDValue;
        private EditableValue<System.Boolean> revokedValue;
        /// <summary>
        /// Plain flags that are only stored, exposed through Saved and IEntity.Initialized, and
        /// serialized; they take no part in IsChanged, Equals or cloning.
        /// </summary>
        private bool saved;
        private bool initialized;
        /// <summary>
        /// The associated module is a plain reference with no change tracking: it is not counted by
        /// IsChanged or Equals, and the copy constructor does not carry it over.
        /// </summary>
        private ClientModule module;

        /// <summary>
        /// The event argument objects are static and created once, so every instance and every
        /// setter call reuses the same arguments instead of allocating new ones.
        /// </summary>
        private static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs("RoleID");
        private static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs("RoleID");
        private static PropertyChangingEventArgs moduleIDPropertyChangingArgs = new PropertyChangingEventArgs("ModuleID");
        private static PropertyChangedEventArgs moduleIDPropertyChangedArgs = new PropertyChangedEventArgs("ModuleID");
        private static PropertyChangingEventArgs revokedPropertyChangingArgs = new PropertyChangingEventArgs("Revoked");
        private static PropertyChangedEventArgs revokedPropertyChangedArgs = new PropertyChangedEventArgs("Revoked");
        /// <summary>
        /// A null property name in change notifications is the data-binding convention for "all
        /// properties changed"; RejectChanges and AcceptChanges use these pair when they reset
        /// every value at once.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        #endregion

        #region Properties

        /// <summary>Role ID.</summary>
        [LocalizedDisplayName(typeof(RoleModule), "Ultima.Metadata.Classes.Resources", "RoleModule_RoleID")]
        [Browsable(true)]
        [Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
        public System.Int64 RoleID
        {
            get
            {
                return roleIDValue.Value;
            }
            set
            {
                // Events fire only when the new value differs from the current one, so assigning
                // the same RoleID is silent; PropertyChanging is raised before the store so
                // listeners still see the old value.
                if (roleIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(roleIDPropertyChangingArgs);
                    roleIDValue.Value = value;
                    OnPropertyChanged(roleIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>Module ID.</summary>
        [Column(Name = "MODULE_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(RoleModule), "Ultima.Metadata.Classes.Resources", "RoleModule_ModuleID")]
        [Browsable(true)]
        public System.Int64 ModuleID
        {
            get
            {
                return moduleIDValue.Value;
            }
            set
            {
                // Same pattern as RoleID: the equality check keeps repeated assignments silent,
                // and Changing always precedes the store, which precedes Changed.
                if (moduleIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(moduleIDPropertyChangingArgs);
                    moduleIDValue.Value = value;
                    OnPropertyChanged(moduleIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>Revoked.</summary>
        [LocalizedDisplayName(typeof(RoleModule), "Ultima.Metadata.Classes.Resources", "RoleModule_Revoked")]
        [Column(Name = "REVOKED", CanBeNull = false)]
        [Browsable(true)]
        public System.Boolean Revoked
        {
            get
            {
                return revokedValue.Value;
            }
            set
            {
                // Same guarded notify-store-notify sequence as the two key properties.
                if (revokedValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(revokedPropertyChangingArgs);
                    revokedValue.Value = value;
                    OnPropertyChanged(revokedPropertyChangedArgs);
                }
            }
        }

        /// <summary>Module.</summary>
        [Association(IsForeignKey = true, ThisKey = "ModuleID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(RoleModule), "Ultima.Metadata.Classes.Resources", "RoleModule_Module")]
        public ClientModule Module
        {
            get
            {
                return module;
            }
            // Assigning Module neither updates ModuleID nor raises change events; the association
            // attribute links the two only through the ModuleID key.
            set
            {
                module = value;
            }
        }

        /// <summary>Role ID has been changed.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRoleIDChanged {
            get {
                return roleIDValue.IsChanged;
            }
        }

        /// <summary>Module ID has been changed.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsModuleIDChanged {
            get {
                return moduleIDValue.IsChanged;
            }
        }

        /// <summary>Revoked has been changed.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRevokedChanged {
            get {
                return revokedValue.IsChanged;
            }
        }

        #endregion

        #region Constructors

        /// <summary>Role modules.</summary>
        public RoleModule() : this(null)
        {
        }
        
        /// <summary>Role modules.</summary>
        public RoleModule(RoleModule other)
        {
            // With a source instance, each wrapper is built from the matching wrapper of the
            // source; saved, initialized and module are left at their defaults, so a clone starts
            // unsaved, uninitialized and with a null Module.
            if (other != null)
            {
                roleIDValue = new EditableValue<System.Int64>(other.roleIDValue);
                moduleIDValue = new EditableValue<System.Int64>(other.moduleIDValue);
                revokedValue = new EditableValue<System.Boolean>(other.revokedValue);
            }
            else
            {
                roleIDValue = new EditableValue<System.Int64>();
                // A new record starts with ModuleID -1, which matches the DefaultValue "-1"
                // declared for ModuleID in both descriptors below; RoleID and Revoked use the
                // wrapper's parameterless constructor.
                moduleIDValue = new EditableValue<System.Int64>(-1);
                revokedValue = new EditableValue<System.Boolean>();
            }
        }

        /// <summary>Role modules.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected RoleModule(SerializationInfo info, StreamingContext context)
        {
            // Reads back exactly what GetObjectData writes: the "S" and "I" flags, then the three
            // wrappers, then "Module".
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // All three wrappers read from the same SerializationInfo, and the index 0, 1 or 2
            // passed as the streaming context's extra data is what tells them apart; each field
            // must use the same index here as in GetObjectData.
            roleIDValue = new EditableValue<System.Int64>(info, new StreamingContext(context.State, 0));
            moduleIDValue = new EditableValue<System.Int64>(info, new StreamingContext(context.State, 1));
            revokedValue = new EditableValue<System.Boolean>(info, new StreamingContext(context.State, 2));
            module = (Ultima.Metadata.ClientModule)info.GetValue("Module", typeof(Ultima.Metadata.ClientModule));
        }

        /// <summary>
        /// Implemented explicitly, so it is reached through ISerializable by a formatter rather
        /// than called on RoleModule directly.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            // Index order RoleID 0, ModuleID 1, Revoked 2 pairs with the deserialization
            // constructor; changing one side without the other makes values load into the wrong
            // fields.
            roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
            moduleIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            revokedValue.GetObjectData(info, new StreamingContext(context.State, 2));
            info.AddValue("Module", Module);
        }

        #endregion

        #region ICloneable Members

        /// <summary>Clone this instance, returning a copy of it.</summary>
        object ICloneable.Clone()
        {
            // Cloning goes through the copy constructor, so only the three column values are
            // copied; see that constructor for what the clone leaves at default.
            return new RoleModule(this);
        }

        #endregion
        #region IRevertibleChangeTracking Members

        /// <summary>Reject changes.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // When nothing has changed the method returns without raising any events; otherwise
            // one all-properties Changing and one Changed notification bracket the three resets
            // instead of three per-property pairs.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                roleIDValue.RejectChanges();
                moduleIDValue.RejectChanges();
                revokedValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>Accept (commit) changes.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Mirrors RejectChanges: no events when unchanged, otherwise a single all-properties
            // notification pair around committing each wrapper.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                roleIDValue.AcceptChanges();
                moduleIDValue.AcceptChanges();
                revokedValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>Changes have been made.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged {
            get {
                // The record counts as changed when any one of the three column wrappers reports a
                // change; Module, saved and initialized are not considered.
                return roleIDValue.IsChanged || moduleIDValue.IsChanged || revokedValue.IsChanged;
            }
        }

       #endregion

        #region IEditableObject Members

        /// <summary>
        /// Starts an edit on each wrapper; none of BeginEdit, CancelEdit or EndEdit raises
        /// property-change events, so bound views are not notified when CancelEdit restores values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            roleIDValue.BeginEdit();
            moduleIDValue.BeginEdit();
            revokedValue.BeginEdit();
        }

        /// <summary>Cancel edit.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            roleIDValue.CancelEdit();
            moduleIDValue.CancelEdit();
            revokedValue.CancelEdit();
        }

        /// <summary>End edit.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            roleIDValue.EndEdit();
            moduleIDValue.EndEdit();
            revokedValue.EndEdit();
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
 
        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null) {
                PropertyChanged(this, args);
            }
        }

        #endregion

        #region INotifyPropertyChanging Members

        public event PropertyChangingEventHandler PropertyChanging;
 
        /// <summary>
        /// Does nothing when there are no subscribers; the setters call this before storing, so
        /// handlers can read the old value.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null) {
                PropertyChanging(this, args);
            }
        }

        #endregion

        #region IEntity Members

        /// <summary>Set saved state.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            get
            {
                return saved;
            }
            set
            {
                saved = value;
            }
        }

        /// <summary>Is initialized.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            // Exposed only through the IEntity interface, so code holding a RoleModule reference
            // must cast to IEntity to reach it.
            get
            {
                return initialized;
            }
            set
            {
                initialized = value;
            }
        }

        /// <summary>Get or set a property value by name.</summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns>Property value.</returns>
        public object this[string propertyName]
        {
            // Lookup by name accepts only "RoleID", "ModuleID" and "Revoked"; "Module" or any
            // other name throws ArgumentOutOfRangeException.
            get
            {
                return GetPropertyValue(propertyName);
             }
            // Setting through the indexer writes the wrapper directly, bypassing the property
            // setters, so no PropertyChanging or PropertyChanged event is raised and no equality
            // check is made.
            set
            {
                SetPropertyValue(propertyName, value);
            }
        }

        /// <summary>
        /// The switch cases use the same name constants as GetPropertyValue and SetPropertyValue;
        /// any name outside the three throws rather than returning false.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case RoleModule.roleIDPropertyName: return IsRoleIDChanged;
                case RoleModule.moduleIDPropertyName: return IsModuleIDChanged;
                case RoleModule.revokedPropertyName: return IsRevokedChanged;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }

        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case RoleModule.roleIDPropertyName: return roleIDValue.Value;
                case RoleModule.moduleIDPropertyName: return moduleIDValue.Value;
                case RoleModule.revokedPropertyName: return revokedValue.Value;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                // The casts unbox, so the value must be a boxed Int64 or Boolean of exactly that
                // type: a boxed Int32 such as 5 throws InvalidCastException, and null throws
                // NullReferenceException.
                case RoleModule.roleIDPropertyName: roleIDValue.Value = (System.Int64)value; return;
                case RoleModule.moduleIDPropertyName: moduleIDValue.Value = (System.Int64)value; return;
                case RoleModule.revokedPropertyName: revokedValue.Value = (System.Boolean)value; return;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }

        #endregion

        /// <summary>
        /// The "as" cast turns any non-RoleModule argument into null, which the typed overload
        /// treats as unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as RoleModule);
        }

        #region IEquatable<RoleModule> Members

        /// <summary>
        /// Two records are equal when all three column wrappers compare equal; Module, saved and
        /// initialized are ignored, so a record and its clone compare equal.
        /// </summary>
        public bool Equals(RoleModule other)
        {
            if (other == null) return false;
            if (!other.roleIDValue.Equals(roleIDValue)) return false;
            if (!other.moduleIDValue.Equals(moduleIDValue)) return false;
            if (!other.revokedValue.Equals(revokedValue)) return false;
            return true;
        }

        /// <summary>
        /// XORs a fixed seed with the hash of the same three wrappers that Equals compares, so
        /// equal instances get equal hash codes; keep this list in step with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743
                 ^ roleIDValue.GetHashCode()
                 ^ moduleIDValue.GetHashCode()
                 ^ revokedValue.GetHashCode();
        }

        #endregion

        #region Class Descriptor Support

        /// <summary>Descriptor (metadata) for the RoleModule class.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor {
            // Returns the static descriptor, so every instance reports the same class metadata.
            get {
                return StaticClassDescriptor;
            }
        }

        /// <summary>Descriptor (metadata) for the RoleModule class.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor {
            // Builds a new descriptor object on each access rather than caching one; the Export
            // attribute publishes it under the "AllDescriptors" contract.
            get
            {
                LinkTableDescriptor descriptor;
                // The descriptor repeats the mapping declared by the attributes: table
                // KERNEL.ROLE_MODULES, the RoleID and ModuleID columns as the composite primary
                // key, and Revoked as a required non-key column.
                descriptor = new LinkTableDescriptor
                {
                    ID = 309,
                    Name = "RoleModule",
                    Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule"),
                    Type = typeof(RoleModule),
                    ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
                    TableName = "KERNEL.ROLE_MODULES",
                    MapObjectName = "KERNEL.ROLE_MODULES",
                    Comments = "Role modules.",
                    FilterProperties = new List<string>() { RoleModule.roleIDPropertyName, RoleModule.moduleIDPropertyName, RoleModule.revokedPropertyName },
                    DisplayFormat = RoleModule.ValueDisplayFormat,
                    IsKernel = true,
IconName = null,
LargeIconName = null,
Icon = null,
LargeIcon = null,
                    Properties = new List<LinkTablePropertyDescriptor>
                    {
                        // RoleID
                        new LinkTablePropertyDescriptor
                        {
                            ID = 0,
                            Name = RoleModule.roleIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule_RoleID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "ROLE_ID",
                            DefaultValue = String.Empty,
                            Comments = "Role ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true,
                        },
                        // ModuleID
                        new LinkTablePropertyDescriptor
                        {
                            ID = 0,
                            Name = RoleModule.moduleIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule_ModuleID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "MODULE_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Module ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true,
                        },
                        // Revoked
                        new LinkTablePropertyDescriptor
                        {
                            ID = 0,
                            Name = RoleModule.revokedPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule_Revoked"),
                            Type = PropertyTypes.Boolean,
                            ColumnName = "REVOKED",
                            DefaultValue = String.Empty,
                            Comments = "Revoked.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = false,
                        },
                    },
                    References = new List<LinkTableReferenceDescriptor> {
                        new LinkTableReferenceDescriptor {
                            // ThisKey names ModuleID, and the target descriptor is fetched through
                            // a delegate, so ClientModule's descriptor is only built when a caller
                            // invokes GetClassDescriptor.
                            ID = 0,
                            Name = "Module",
                            Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule_Module"),
                            Type = "ClientModule",
                            ThisKey = RoleModule.moduleIDPropertyName,
                            Comments = "Module.",
                            GetClassDescriptor = delegate { return ClientModule.StaticClassDescriptor; },
                        },
                    },                    
                };
                return descriptor;
            }
        }

        /// <summary>
        /// Published under the "DescriptorLocator" contract as a lookup by class ID; it returns a
        /// descriptor only for 309 and null for every other ID.
        /// </summary>
        [Export("DescriptorLocator")]
        static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 309:
                    LinkTableDescriptor descriptor;
                    // This initializer repeats the one in StaticClassDescriptor field for field,
                    // so any change to the class metadata must be made in both places or the two
                    // exports will disagree.
                    descriptor = new LinkTableDescriptor
                    {
                        ID = 309,
                        Name = "RoleModule",
                        Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule"),
                        Type = typeof(RoleModule),
                        ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
                        TableName = "KERNEL.ROLE_MODULES",
                        MapObjectName = "KERNEL.ROLE_MODULES",
                        Comments = "Role modules.",
                        FilterProperties = new List<string>() { RoleModule.roleIDPropertyName, RoleModule.moduleIDPropertyName, RoleModule.revokedPropertyName },
                        DisplayFormat = RoleModule.ValueDisplayFormat,
                        IsKernel = true,
IconName = null,
LargeIconName = null,
Icon = null,
LargeIcon = null,
                        Properties = new List<LinkTablePropertyDescriptor>
                        {
                            // RoleID
                            new LinkTablePropertyDescriptor
                            {
                                ID = 0,
                                Name = RoleModule.roleIDPropertyName,
                                Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule_RoleID"),
                                Type = PropertyTypes.Int64,
                                ColumnName = "ROLE_ID",
                                DefaultValue = String.Empty,
                                Comments = "Role ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = true,
                            },
                            // ModuleID
                            new LinkTablePropertyDescriptor
                            {
                                ID = 0,
                                Name = RoleModule.moduleIDPropertyName,
                                Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule_ModuleID"),
                                Type = PropertyTypes.Int64,
                                ColumnName = "MODULE_OBJ_ID",
                                DefaultValue = "-1",
                                Comments = "Module ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = true,
                            },
                            // Revoked
                            new LinkTablePropertyDescriptor
                            {
                                ID = 0,
                                Name = RoleModule.revokedPropertyName,
                                Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule_Revoked"),
                                Type = PropertyTypes.Boolean,
                                ColumnName = "REVOKED",
                                DefaultValue = String.Empty,
                                Comments = "Revoked.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = false,
                            },
                        },
                        References = new List<LinkTableReferenceDescriptor> {
                        new LinkTableReferenceDescriptor {
                            // Same lazy ClientModule reference as in StaticClassDescriptor.
                            ID = 0,
                            Name = "Module",
                            Caption = ResourceHelper.GetString(typeof(RoleModule).Assembly, "Ultima.Metadata.Classes.Resources", "RoleModule_Module"),
                            Type = "ClientModule",
                            ThisKey = RoleModule.moduleIDPropertyName,
                            Comments = "Module.",
                            GetClassDescriptor = delegate { return ClientModule.StaticClassDescriptor; },
                        },
                    },                    
                    };
                    return descriptor;
                default: return null;
            }
        }

        #endregion

        #region String Formatting Support

        /// <summary>Format this RoleModule instance as a string.</summary>
        /// <returns>String.</returns>
        public override string ToString()
        {
            try
            {
                // Formats this instance with the ValueDisplayFormat pattern through the FormatWith
                // helper.
                return StringFormatWithExtension.FormatWith(RoleModule.ValueDisplayFormat, this);
            }
            catch (FormatException e)
            {
                // A FormatException is written to the trace output and turned into an explanatory
                // message string, so ToString returns text instead of throwing when the display
                // format names a property that does not exist.
                Trace.WriteLine(e.ToString());
                return "RoleModule.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }

        #endregion
    }
}
