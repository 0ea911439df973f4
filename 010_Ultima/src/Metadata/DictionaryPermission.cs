/*
 * Maps one row of the KERNEL.DICT_PERMISSIONS table to an editable entity keyed by role,
 * dictionary and operation, with a Revoked flag and a navigable Dictionary reference. Each column
 * value lives in an EditableValue holder. Typed setters, change tracking, edit transactions,
 * equality, hashing and binary serialization all delegate to those four holders in the same fixed
 * order: role, dictionary, operation, revoked. Typed setters raise PropertyChanging before and
 * PropertyChanged after a real change. The class also publishes a LinkTableDescriptor with ID 301
 * through two MEF exports that build the same metadata.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Reflection;
using System.Drawing;
using System.ComponentModel.Composition;
using Ultima;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;
using Ultima.Metadata.Classes;

namespace Ultima.Metadata
{
    /// <summary>
    /// Dictionary permissions.
    /// </summary>
    [Table(Name = "KERNEL.DICT_PERMISSIONS"), Serializable]
    [LocalizedDisplayName(typeof(DictionaryPermission), "Ultima.Metadata.Classes.Resources", "DictionaryPermission")]
    public class DictionaryPermission : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DictionaryPermission>
    {
        #region Member variables
        /// <summary>
        /// These names are the keys for the string indexer, IsPropertyChanged, the cached event
        /// arguments and the descriptor's FilterProperties and ThisKey. Renaming a property means
        /// changing its constant too, or name-based lookups will throw ArgumentOutOfRangeException.
        /// </summary>
        private const string roleIDPropertyName = "RoleID";
        private const string dictionaryIDPropertyName = "DictionaryID";
        private const string operationIDPropertyName = "OperationID";
        private const string revokedPropertyName = "Revoked";


        /// <summary>
        /// Property value display format
        /// </summary>
        public const string ValueDisplayFormat = "";


        #region Internal variables
        /// <summary>
        /// One holder per mapped column; the holder keeps the current value and its changed and
        /// edit state, so the entity itself stores no plain copies of these values.
        /// </summary>
        private EditableValue<long> roleIDValue;
        private EditableValue<long> dictionaryIDValue;
        private EditableValue<long> operationIDValue;
        private EditableValue<bool> revokedValue;
        /// <summary>
        /// A plain flag that only the Saved property reads and writes; serialization carries it
        /// under the key "S".
        /// </summary>
        private bool saved;
        /// <summary>
        /// Reachable only through the explicit IEntity.Initialized implementation; serialized under
        /// the key "I".
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Navigation target for the association on DictionaryID; it is a plain field, not one of
        /// the tracked holders.
        /// </summary>
        private Dictionary dictionary;
        #endregion

        #region Events
        /// <summary>
        /// Attaches listeners which are called when <see cref="DictionaryPermission"/> value is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fires PropertyChanged event.
        /// </summary>
        /// <param name="args">Arguments for the event.</param>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The handler is copied to a local first, so a listener that unsubscribes between the
            // null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
                eh(this, args);
        }
        /// <summary>
        /// Attaches listeners which are called before <see cref="DictionaryPermission"/> value is changed.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Fires PropertyChanging event.
        /// </summary>
        /// <param name="args">Arguments for the event.</param>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Same local-copy pattern as OnPropertyChanged, for the pre-change event.
            PropertyChangingEventHandler eh = PropertyChanging;
            if (eh != null)
                eh(this, args);
        }
        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Role ID.
        /// </summary>
        [Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true), LocalizedDisplayName(typeof(DictionaryPermission), "Ultima.Metadata.Classes.Resources", "DictionaryPermission_RoleID"), Browsable(true)]
        public long RoleID
        {
            // Reads straight from the holder; the holder's state, not a separate field, is the
            // source of truth.
            get { return roleIDValue.Value; }
            set
            {
                // Events fire only when the holder reports a different value, so assigning the
                // current value again raises nothing. The order is Changing, then the write, then
                // Changed, so Changing listeners still see the old value.
                if ( roleIDValue.NotEqualsTo( value ) )
                {
                    OnPropertyChanging( roleIDPropertyChangingArgs );
                    roleIDValue.Value = value;
                    OnPropertyChanged( roleIDPropertyChangedArgs );
                }
            }
        }
        /// <summary>
        /// Dictionary ID.
        /// </summary>
        [Column(Name = "DICT_OBJ_ID", CanBeNull = false, IsPrimaryKey = true), LocalizedDisplayName(typeof(DictionaryPermission), "Ultima.Metadata.Classes.Resources", "DictionaryPermission_DictionaryID"), Browsable(true)]
        public long DictionaryID
        {
            get { return dictionaryIDValue.Value; }
            set
            {
                // DictionaryID is also the ThisKey of the Dictionary association, but assigning it
                // here does not update or clear the Dictionary reference.
                if ( dictionaryIDValue.NotEqualsTo( value ) )
                {
                    OnPropertyChanging( dictionaryIDPropertyChangingArgs );
                    dictionaryIDValue.Value = value;
                    OnPropertyChanged( dictionaryIDPropertyChangedArgs );
                }
            }
        }
        /// <summary>
        /// Operation ID.
        /// </summary>
        [Column(Name = "OPERATION_ID", CanBeNull = false, IsPrimaryKey = true), LocalizedDisplayName(typeof(DictionaryPermission), "Ultima.Metadata.Classes.Resources", "DictionaryPermission_OperationID"), Browsable(true)]
        public long OperationID
        {
            get { return operationIDValue.Value; }
            set
            {
                if ( operationIDValue.NotEqualsTo( value ) )
                {
                    OnPropertyChanging( operationIDPropertyChangingArgs );
                    operationIDValue.Value = value;
                    OnPropertyChanged( operationIDPropertyChangedArgs );
                }
            }
        }
        /// <summary>
        /// Revoked.
        /// </summary>
        [Column(Name = "REVOKED", CanBeNull = false), LocalizedDisplayName(typeof(DictionaryPermission), "Ultima.Metadata.Classes.Resources", "DictionaryPermission_Revoked"), Browsable(true)]
        public bool Revoked
        {
            get { return revokedValue.Value; }
            set
            {
                if ( revokedValue.NotEqualsTo( value ) )
                {
                    OnPropertyChanging( revokedPropertyChangingArgs );
                    revokedValue.Value = value;
                    OnPropertyChanged( revokedPropertyChangedArgs );
                }
            }
        }

        /// <summary>
        /// Dictionary.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "DictionaryID", OtherKey = "ID"), LocalizedDisplayName(typeof(DictionaryPermission), "Ultima.Metadata.Classes.Resources", "DictionaryPermission_Dictionary")]
        public Dictionary Dictionary
        {
            // Setting this reference raises no change events and does not touch DictionaryID, so
            // the two can disagree until the caller sets both.
            get => dictionary;
            set => dictionary = value;
        }

        #endregion
        #region Change tracking properties

        /// <summary>
        /// Gets value indicating whether RoleID was changed, added or removed since the last object state save.
        /// </summary>
        
        [Browsable(false),EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRoleIDChanged
        {
            // These flags only expose each holder's own IsChanged; AcceptChanges and RejectChanges
            // reset them, and the class-level IsChanged ORs all four.
            get { return roleIDValue.IsChanged; }
        }
        
        /// <summary>
        /// Gets value indicating whether DictionaryID was changed, added or removed since the last object state save.
        /// </summary>
        
        [Browsable(false),EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDictionaryIDChanged
        {
            get { return dictionaryIDValue.IsChanged; }
        }
        
        /// <summary>
        /// Gets value indicating whether OperationID was changed, added or removed since the last object state save.
        /// </summary>
        
        [Browsable(false),EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsOperationIDChanged
        {
            get { return operationIDValue.IsChanged; }
        }
        /// <summary>
        /// Gets value indicating whether Revoked was changed, added or removed since the last object state save.
        /// </summary>
        [Browsable(false),EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRevokedChanged
        {
            get { return revokedValue.IsChanged; }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryPermission"/> object.
        /// </summary>
        public DictionaryPermission()
        {
            // Create value holders for each property.
            roleIDValue = new EditableValue<long>();
            // DictionaryID starts at -1, matching DefaultValue "-1" in both descriptors. The other
            // three holders take whatever EditableValue's parameterless constructor gives.
            dictionaryIDValue = new EditableValue<long>( -1L );
            operationIDValue = new EditableValue<long>();
            revokedValue = new EditableValue<bool>();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryPermission"/> object.
        /// </summary>
        /// <param name="other">The <see cref="DictionaryPermission"/> object to copy.</param>
        public DictionaryPermission( DictionaryPermission other )
            : this()
        {
            // Copy the values of the specified DictionaryPermission into the new DictionaryPermission.
            if (other != null)
            {
                // this() has already built default holders; they are replaced here by copies of
                // the source holders. A null source leaves the defaults, so new
                // DictionaryPermission(null) equals a freshly built object. Only the four holders
                // are copied; saved, initialized and the Dictionary reference keep their
                // new-object values.
                roleIDValue = new EditableValue<long>( other.roleIDValue );
                dictionaryIDValue = new EditableValue<long>( other.dictionaryIDValue );
                operationIDValue = new EditableValue<long>( other.operationIDValue );
                revokedValue = new EditableValue<bool>( other.revokedValue );
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryPermission"/> object for serialization.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected DictionaryPermission( SerializationInfo info, StreamingContext context )
        {
            // These keys must match those written in GetObjectData, or deserialization fails to
            // find them.
            saved = info.GetBoolean( "S" );
            initialized = info.GetBoolean( "I" );

            // Create value holders for each property.
            roleIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 0 ) );
            // Every holder reads from the same SerializationInfo. The extra context value (0 to 3)
            // has to be the index GetObjectData used for that same property, so each holder gets
            // its own entries back. Reordering these indices on only one side would mix up the
            // columns.
            dictionaryIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 1 ) );
            operationIDValue = new EditableValue<long>( info, new StreamingContext( context.State, 2 ) );
            revokedValue = new EditableValue<bool>( info, new StreamingContext( context.State, 3 ) );

            // Restored through the property setter, which only assigns the field, so no events
            // fire during deserialization.
            Dictionary = (Dictionary)info.GetValue( "Dictionary", typeof( Dictionary ) );
        }
        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The target <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination <see cref="StreamingContext"/> for this serialization.</param>
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
            // Writes the keys that the protected deserialization constructor reads back.
            info.AddValue( "S", saved );
            info.AddValue( "I", initialized );

            // Save value holders state for each property.
            roleIDValue.GetObjectData( info, new StreamingContext( context.State, 0 ) );
            // The indices 0 to 3 passed here pair each holder with the one the deserialization
            // constructor rebuilds from the same index.
            dictionaryIDValue.GetObjectData( info, new StreamingContext( context.State, 1 ) );
            operationIDValue.GetObjectData( info, new StreamingContext( context.State, 2 ) );
            revokedValue.GetObjectData( info, new StreamingContext( context.State, 3 ) );
            // The referenced Dictionary is written into the same graph, so it must itself be
            // serializable for this call to succeed.
            info.AddValue( "Dictionary", Dictionary );
        }
        #endregion

        #region Methods
        #region ICloneable Members

        /// <summary>
        /// Returns copy of the object.
        /// </summary>
        /// <returns>Copy of the object.</returns>
        object ICloneable.Clone()
        {
            // Goes through the copy constructor, so the clone carries the four holders but not the
            // Dictionary reference or the saved and initialized flags.
            return new DictionaryPermission( this );
        }
        #endregion
        #region IRevertibleChangeTracking Members
        /// <summary>
        /// Rejects changes since the last AcceptChanges call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // With nothing changed this is a no-op and raises no events. Otherwise each holder
            // reverts, and listeners get one null-named pair of events, which data binding treats
            // as every property having changed.
            if (IsChanged)
            {
                // Changing fires once before any holder reverts, so listeners see the whole
                // pre-revert state; Changed fires once after all four are done.
                OnPropertyChanging(allPropertiesChangingArgs);
                roleIDValue.RejectChanges();
                dictionaryIDValue.RejectChanges();
                operationIDValue.RejectChanges();
                revokedValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts changes made since the last AcceptChanges call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Mirrors RejectChanges: holders commit their current values as the new baseline,
            // after which IsChanged and each IsXxxChanged flag read false, if EditableValue resets
            // them as its name implies.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                roleIDValue.AcceptChanges();
                dictionaryIDValue.AcceptChanges();
                operationIDValue.AcceptChanges();
                revokedValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        /// <summary>
        /// Gets value indicating whether anything was changed since the last state save.
        /// </summary>
        
        [Browsable(false),EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // True as soon as any one holder reports a change; short-circuit evaluation stops
                // at the first true.
                return roleIDValue.IsChanged
                    || dictionaryIDValue.IsChanged
                    || operationIDValue.IsChanged
                    || revokedValue.IsChanged;
            }
        }
        #endregion
        #region IEditableObject Members
        /// <summary>
        /// Begins an edit on an object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Edit transactions live entirely inside the holders; this method only fans the call
            // out, keeps no flag of its own and raises no events.
            roleIDValue.BeginEdit();
            dictionaryIDValue.BeginEdit();
            operationIDValue.BeginEdit();
            revokedValue.BeginEdit();
        }

        /// <summary>
        /// Discards changes since the last BeginEdit call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Each holder drops what it recorded since its BeginEdit; no PropertyChanged fires
            // here, so bound views that must refresh need another signal.
            roleIDValue.CancelEdit();
            dictionaryIDValue.CancelEdit();
            operationIDValue.CancelEdit();
            revokedValue.CancelEdit();
        }

        /// <summary>
        /// Pushes changes since the last BeginEdit or IBindingList.AddNew call into the underlying object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Commits the edit inside each holder; like BeginEdit and CancelEdit it raises no
            // events.
            roleIDValue.EndEdit();
            dictionaryIDValue.EndEdit();
            operationIDValue.EndEdit();
            revokedValue.EndEdit();
        }
        #endregion
        #endregion
        /// <summary>
        /// Gets or sets value indicating whether the object was saved.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public bool Saved
        {
            get
            {
                // A plain flag with no side effects; the entity never sets it itself.
                return saved;
            }
            set
            {
                saved = value;
            }
        }
        /// <summary>
        /// Gets or sets value indicating whether the object was initialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        bool IEntity.Initialized
        {
            get
            {
                // Reached only through an IEntity reference because of the explicit interface
                // implementation.
                return initialized;
            }
            set
            {
                initialized = value;
            }
        }

        /// <summary>
        /// Property indexer.
        /// </summary>
        public object this[ string propertyName ]
        {
            // Name lookup is exact and case-sensitive against the property-name constants; an
            // unknown name throws ArgumentOutOfRangeException in both directions.
            get { return GetPropertyValue( propertyName ); }
            set { SetPropertyValue( propertyName, value ); }
        }

        /// <summary>
        /// Returns true if the property was set since object has been initialized.
        /// </summary>
        /// <param name="propertyName">The property to check.</param>
        /// <returns>true if the property was set.</returns>
        public bool IsPropertyChanged( string propertyName )
        {
            // Compares against the const names, so "RoleID" matches but "roleid" falls through to
            // the throw below.
            switch ( propertyName )
            {
                case roleIDPropertyName:
                    return IsRoleIDChanged;
                case dictionaryIDPropertyName:
                    return IsDictionaryIDChanged;
                case operationIDPropertyName:
                    return IsOperationIDChanged;
                case revokedPropertyName:
                    return IsRevokedChanged;
            }

            // Reached only when no case matched, including a null name.
            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// Returns the holder's value boxed as object: long for the three IDs, bool for Revoked.
        /// </summary>
        private object GetPropertyValue( string propertyName )
        {
            switch ( propertyName )
            {
                case roleIDPropertyName:
                    return roleIDValue.Value;
                case dictionaryIDPropertyName:
                    return dictionaryIDValue.Value;
                case operationIDPropertyName:
                    return operationIDValue.Value;
                case revokedPropertyName:
                    return revokedValue.Value;
            }

            throw new ArgumentOutOfRangeException("propertyName");
        }

        /// <summary>
        /// Writes the holder directly rather than through the typed setters, so the indexer assigns
        /// even an equal value and raises no PropertyChanging or PropertyChanged events.
        /// </summary>
        private void SetPropertyValue( string propertyName, object value )
        {
            switch ( propertyName )
            {
                case roleIDPropertyName:
                    // This is an unboxing cast, so the object must be a boxed long exactly. For
                    // example this["RoleID"] = 5 passes a boxed int and throws
                    // InvalidCastException; 5L works. A null value throws NullReferenceException.
                    roleIDValue.Value = (long)value;
                    break;
                case dictionaryIDPropertyName:
                    dictionaryIDValue.Value = (long)value;
                    break;
                case operationIDPropertyName:
                    operationIDValue.Value = (long)value;
                    break;
                case revokedPropertyName:
                    revokedValue.Value = (bool)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #region IEquatable<DictionaryPermission> Members

        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool Equals( object other )
        {
            // A non-DictionaryPermission argument becomes null through as, so the typed overload
            // returns false.
            return Equals( other as DictionaryPermission );
        }

        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public bool Equals( DictionaryPermission other )
        {
            // Comparison covers only the four holders, checked in field order and stopping at the
            // first mismatch; the Dictionary reference and the saved and initialized flags take no
            // part.
            if ( other == null )
                return false;

            // What counts as equal is decided by EditableValue.Equals, called on the other
            // object's holder with this object's holder as argument.
            if ( !other.roleIDValue.Equals( roleIDValue ) )
                return false;

            if ( !other.dictionaryIDValue.Equals( dictionaryIDValue ) )
                return false;

            if ( !other.operationIDValue.Equals( operationIDValue ) )
                return false;

            if ( !other.revokedValue.Equals( revokedValue ) )
                return false;

            return true;
        }

        #endregion

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of a fixed seed with the four holder hashes, in the same set Equals uses, so
            // equal objects hash alike as long as the holders' hashes agree with their Equals. The
            // hash follows the values, so an instance changed while stored in a hash-based
            // collection can no longer be found there.
            return 19088743 /* Seed */
                ^ roleIDValue.GetHashCode()
                ^ dictionaryIDValue.GetHashCode()
                ^ operationIDValue.GetHashCode()
                ^ revokedValue.GetHashCode();
        }

        #region Metadata
        /// Gets a class descriptor.
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public IClassDescriptor ClassDescriptor => StaticClassDescriptor;

        /// <summary>
        /// Gets a class descriptor.
        /// </summary>
        [Export( "AllDescriptors" ), EditorBrowsable(EditorBrowsableState.Advanced)]    
        public static IClassDescriptor StaticClassDescriptor => new LinkTableDescriptor()
        {
            ID = 301,
            Name = "DictionaryPermission",
            Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission" ),
            Type = typeof( DictionaryPermission ),
            ImplementedInterfaces = new List<string>() { "ILinkTableRecord" },
            TableName = "KERNEL.DICT_PERMISSIONS",
            MapObjectName = "KERNEL.DICT_PERMISSIONS",
            Comments = "Dictionary permissions.",
            Properties = new List<LinkTablePropertyDescriptor>()
                {
                    new LinkTablePropertyDescriptor() {
                        // StaticClassDescriptor is expression-bodied, so every read builds a new
                        // descriptor and looks up each caption again through ResourceHelper.
                        // ClassDescriptor forwards to it. This property list must stay the same as
                        // the one built in GetDescriptorByID below, and its ColumnName,
                        // IsPrimaryKey and DictionaryID default must agree with the Column
                        // attributes and the constructor.
                        ID = 0,
                        Name = "RoleID",
                        Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_RoleID" ),
                        Type = PropertyTypes.Long,
                        ColumnName = "ROLE_ID",
                        DefaultValue = "",
                        Comments = "Role ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    },
                    new LinkTablePropertyDescriptor() {
                        ID = 0,
                        Name = "DictionaryID",
                        Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_DictionaryID" ),
                        Type = PropertyTypes.Long,
                        ColumnName = "DICT_OBJ_ID",
                        DefaultValue = "-1",
                        Comments = "Dictionary ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    },
                    new LinkTablePropertyDescriptor() {
                        ID = 0,
                        Name = "OperationID",
                        Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_OperationID" ),
                        Type = PropertyTypes.Long,
                        ColumnName = "OPERATION_ID",
                        DefaultValue = "",
                        Comments = "Operation ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    },
                    new LinkTablePropertyDescriptor() {
                        ID = 0,
                        Name = "Revoked",
                        Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_Revoked" ),
                        Type = PropertyTypes.Boolean,
                        ColumnName = "REVOKED",
                        DefaultValue = "",
                        Comments = "Revoked.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = false,
                    },
                },
            FilterProperties = new List<string>() { roleIDPropertyName, dictionaryIDPropertyName, operationIDPropertyName, revokedPropertyName },
            DisplayFormat = ValueDisplayFormat,
            IsKernel = true,
            IconName = null,
            LargeIconName = null,
            Icon = null,
            LargeIcon = null,
            References = new List<LinkTableReferenceDescriptor>()
                {
                    new LinkTableReferenceDescriptor() {
                        // GetClassDescriptor is a lambda, so the Dictionary descriptor is built
                        // only when a consumer calls it, not when this descriptor is built.
                        ID = 0,
                        Name = "Dictionary",
                        Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_Dictionary" ),
                        Type = "Dictionary",
                        ThisKey = dictionaryIDPropertyName,
                        Comments = "Dictionary.",
                        GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor,
                    },
                },
        };

        #region Export for ClassDescriptorCatalog
        /// <summary>
        /// Exported under the "DescriptorLocator" contract for lookup by ID, while
        /// StaticClassDescriptor is exported under "AllDescriptors"; both must give the same
        /// metadata for ID 301.
        /// </summary>
        [Export( "DescriptorLocator" )]
        private static IBaseDescriptor GetDescriptorByID( long id )
        {
            switch ( id )
            {
                // Builds a new descriptor on each call with the same content as
                // StaticClassDescriptor; a change to one copy has to be repeated in the other.
                case 301:
                    return new LinkTableDescriptor()
                    {
                        ID = 301,
                        Name = "DictionaryPermission",
                        Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission" ),
                        Type = typeof( DictionaryPermission ),
                        ImplementedInterfaces = new List<string>() { "ILinkTableRecord" },
                        TableName = "KERNEL.DICT_PERMISSIONS",
                        MapObjectName = "KERNEL.DICT_PERMISSIONS",
                        Comments = "Dictionary permissions.",
                        Properties = new List<LinkTablePropertyDescriptor>()
                        {
                            new LinkTablePropertyDescriptor() {
                                ID = 0,
                                Name = "RoleID",
                                Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_RoleID" ),
                                Type = PropertyTypes.Long,
                                ColumnName = "ROLE_ID",
                                DefaultValue = "",
                                Comments = "Role ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = true,
                            },
                            new LinkTablePropertyDescriptor() {
                                ID = 0,
                                Name = "DictionaryID",
                                Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_DictionaryID" ),
                                Type = PropertyTypes.Long,
                                ColumnName = "DICT_OBJ_ID",
                                DefaultValue = "-1",
                                Comments = "Dictionary ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = true,
                            },
                            new LinkTablePropertyDescriptor() {
                                ID = 0,
                                Name = "OperationID",
                                Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_OperationID" ),
                                Type = PropertyTypes.Long,
                                ColumnName = "OPERATION_ID",
                                DefaultValue = "",
                                Comments = "Operation ID.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = true,
                            },
                            new LinkTablePropertyDescriptor() {
                                ID = 0,
                                Name = "Revoked",
                                Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_Revoked" ),
                                Type = PropertyTypes.Boolean,
                                ColumnName = "REVOKED",
                                DefaultValue = "",
                                Comments = "Revoked.",
                                StringSize = 0,
                                IsRequired = true,
                                IsPrimaryKey = false,
                            },
                        },
                        FilterProperties = new List<string>() { roleIDPropertyName, dictionaryIDPropertyName, operationIDPropertyName, revokedPropertyName },
                        DisplayFormat = ValueDisplayFormat,
                        IsKernel = true,
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null,
                        References = new List<LinkTableReferenceDescriptor>()
                        {
                            new LinkTableReferenceDescriptor() {
                                ID = 0,
                                Name = "Dictionary",
                                Caption = ResourceHelper.GetString( typeof( DictionaryPermission ).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryPermission_Dictionary" ),
                                Type = "Dictionary",
                                ThisKey = dictionaryIDPropertyName,
                                Comments = "Dictionary.",
                                GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor,
                            },
                        },
                    };
            }

            // Any ID other than 301 returns null, which callers must handle.
            return null;
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns a string representation of the object using the <see cref="ValueDisplayFormat"/> expression.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override string ToString()
        {
            // FormatWith fills the format from this object's properties; a FormatException is
            // caught so ToString never throws it.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // The exception goes to trace output and the message comes back as the string, so
                // a bad DisplayFormat shows up in place of the value instead of breaking a
                // debugger view or a bound list.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return "DictionaryPermission.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        #region Member variables
        /// <summary>
        /// The setters reuse these shared instances instead of allocating new event arguments on
        /// each change. Static initializers run before the first instance exists, so they are ready
        /// even though they are declared after the code that uses them.
        /// </summary>
        private static readonly PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs( roleIDPropertyName );
        private static readonly PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs( roleIDPropertyName );
        private static readonly PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs( dictionaryIDPropertyName );
        private static readonly PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs( dictionaryIDPropertyName );
        private static readonly PropertyChangingEventArgs operationIDPropertyChangingArgs = new PropertyChangingEventArgs( operationIDPropertyName );
        private static readonly PropertyChangedEventArgs operationIDPropertyChangedArgs = new PropertyChangedEventArgs( operationIDPropertyName );
        private static readonly PropertyChangingEventArgs revokedPropertyChangingArgs = new PropertyChangingEventArgs( revokedPropertyName );
        private static readonly PropertyChangedEventArgs revokedPropertyChangedArgs = new PropertyChangedEventArgs( revokedPropertyName );
        /// <summary>
        /// A null property name is the convention for all properties at once; RejectChanges and
        /// AcceptChanges raise these after touching every holder.
        /// </summary>
        private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs( null );
        private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs( null );


        #endregion
    }
}
