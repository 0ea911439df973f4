/*
 * Maps one row of KERNEL.SCRIPT_PERMISSIONS to an editable entity for LINQ to SQL, data binding
 * and metadata lookup; each row links a role to a script and carries a revoked flag. An
 * EditableValue backs each of the three column properties. Every tracking operation (accept,
 * reject, begin, cancel and end edit, and the change checks) is passed on to those three values in
 * the same order. The typed setters raise PropertyChanging and PropertyChanged only when the value
 * really differs, while the string indexer writes through without events. Custom ISerializable
 * code writes the saved and initialized flags, the three values and the Script reference, and the
 * protected constructor reads them back. Two static members build the same LinkTableDescriptor:
 * one is exported as AllDescriptors and the other answers a lookup by class ID 317.
 */
namespace Ultima.Metadata
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Ultima;
    using Ultima.EditableObjects;
    using Ultima.ClassDescriptors;
    using Ultima.Localization;

    #endregion

    #region RoleScriptPermission Class Definition

    /// <summary>
    /// Represents a RoleScriptPermission.
    /// </summary>
    /// 
    [LocalizedDisplayName(typeof(RoleScriptPermission), "Ultima.Metadata.Classes.Resources", "RoleScriptPermission")]
    [Table(Name = "KERNEL.SCRIPT_PERMISSIONS")]
    [Serializable()]
    public class RoleScriptPermission:
        ILinkTableRecord,
        IEntity,
        ISerializable,
        ICloneable,
        IRevertibleChangeTracking,
        IEditableObject,
        INotifyPropertyChanging,
        INotifyPropertyChanged,
        IEquatable<RoleScriptPermission>
    {
        #region Property Name Constants
        /// <summary>
        /// These property names serve as event arguments, switch labels in the string-based
        /// accessors, descriptor filter lists and the Association ThisKey. They must match the
        /// public property names, because PropertyChanged listeners and the descriptor refer to
        /// properties by these strings.
        /// </summary>
        private const string roleIDPropertyName = "RoleID";
        private const string scriptIDPropertyName = "ScriptID";
        private const string revokedPropertyName = "Revoked";
        #endregion

        #region Property Editable Values
        /// <summary>
        /// Each column's current value and change state live in an EditableValue. The properties,
        /// change checks, edit-session methods, equality, hashing and serialization all work
        /// through these three fields rather than through plain backing fields.
        /// </summary>
        private EditableValue<Int64> roleIDValue;
        private EditableValue<Int64> scriptIDValue;
        private EditableValue<Boolean> revokedValue;
        #endregion

        // Property Changed/Property Changing Handlers

        #region IEntity & INotifyPropertyChanging Members

        /// <summary>
        /// Occurs when a property value is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local first means that a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, args);
        }
        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises the <see cref="PropertyChanging" /> event.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Uses the same local-copy pattern as OnPropertyChanged. The setters raise this before
            // they replace a value, so listeners can still read the old value.
            PropertyChangingEventHandler handler = PropertyChanging;
            if (handler != null) handler(this, args);
        }

        #region RoleIDPropertyChangedEventArgs
        /// <summary>
        /// The event argument objects carry only the property name, so each one is created once per
        /// type and reused for every raise instead of being allocated per change.
        /// </summary>
        private static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
        private static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
        #endregion RoleIDPropertyChangedEventArgs

        #region ScriptIDPropertyChangedEventArgs
        private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(scriptIDPropertyName);
        private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(scriptIDPropertyName);
        #endregion ScriptIDPropertyChangedEventArgs

        #region RevokedPropertyChangedEventArgs
        private static PropertyChangingEventArgs revokedPropertyChangingArgs = new PropertyChangingEventArgs(revokedPropertyName);
        private static PropertyChangedEventArgs revokedPropertyChangedArgs = new PropertyChangedEventArgs(revokedPropertyName);
        #endregion RevokedPropertyChangedEventArgs

        #region All Properties PropertyChanged EventArgs
        /// <summary>
        /// A null property name in these arguments is the usual binding convention for "every
        /// property changed". RejectChanges and AcceptChanges raise these instead of one event per
        /// column.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        #endregion
        #endregion

        #region Property RoleID
        /// <summary>
        /// Property Definition for Role ID
        /// </summary>
        [Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(RoleScriptPermission), "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_RoleID")]
        public long RoleID
        {
            get
            {
                return roleIDValue.Value;
            }
            set
            {
                // The NotEqualsTo check guards the events, so assigning the same value again
                // raises neither PropertyChanging nor PropertyChanged. Changing fires before the
                // store and Changed fires after it, so a listener on Changing still reads the old
                // RoleID.
                if (roleIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(roleIDPropertyChangingArgs);
                    roleIDValue.Value = value;
                    OnPropertyChanged(roleIDPropertyChangedArgs);
                }
            }
        }
        #endregion

        #region Property ScriptID
        /// <summary>
        /// Property Definition for Script ID
        /// </summary>
        [Column(Name = "SCRIPT_OBJ_ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(RoleScriptPermission), "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_ScriptID")]
        public long ScriptID
        {
            get
            {
                return scriptIDValue.Value;
            }
            set
            {
                // Follows the same guarded pattern as RoleID. ScriptID is also the ThisKey of the
                // Script association, but this setter does not touch the script field, so after
                // ScriptID changes the Script property still holds whatever object was last
                // assigned.
                if (scriptIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(scriptIDPropertyChangingArgs);
                    scriptIDValue.Value = value;
                    OnPropertyChanged(scriptIDPropertyChangedArgs);
                }
            }
        }
        #endregion

        #region Property Revoked
        /// <summary>
        /// Property Definition for Revoked
        /// </summary>
        [Column(Name = "REVOKED", CanBeNull = false)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(RoleScriptPermission), "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_Revoked")]
        public bool Revoked
        {
            get
            {
                return revokedValue.Value;
            }
            set
            {
                // Follows the same guarded pattern. Revoked is the only column that is not part of
                // the primary key, so flipping it alters an existing link rather than identifying
                // a different one.
                if (revokedValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(revokedPropertyChangingArgs);
                    revokedValue.Value = value;
                    OnPropertyChanged(revokedPropertyChangedArgs);
                }
            }
        }
        #endregion

        #region Reference Property Script
        /// <summary>
        /// This is a plain field with no EditableValue. Assigning Script raises no events,
        /// IsChanged and RejectChanges do not see it, and Equals and GetHashCode ignore it,
        /// although serialization does write it.
        /// </summary>
        private Script script;
        /// <summary>
        /// The Association ties ScriptID on this side to the ID member of Script for LINQ to SQL,
        /// naming the key through the property-name constant.
        /// </summary>
        [LocalizedDisplayName(typeof(RoleScriptPermission), "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_Script")]
        [Association(IsForeignKey = true, ThisKey = scriptIDPropertyName, OtherKey = "ID")]
        public Script Script
        {
            get { return script; }
            set { script = value; }
        }
        #endregion

        #region IsChanged Properties

        /// <summary>
        /// Gets a value indicating whether RoleID has changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRoleIDChanged
        {
            // Reports the EditableValue's own change flag for this column;
            // IsPropertyChanged("RoleID") returns the same result.
            get { return roleIDValue.IsChanged; }
        }

        /// <summary>
        /// Gets a value indicating whether ScriptID has changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsScriptIDChanged
        {
            get { return scriptIDValue.IsChanged; }
        }

        /// <summary>
        /// Gets a value indicating whether Revoked has changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRevokedChanged
        {
            get { return revokedValue.IsChanged; }
        }
        #endregion

        #region Constructors

        public RoleScriptPermission()
        {
            roleIDValue = new EditableValue<Int64>();
            // ScriptID is constructed with -1, the same value both descriptors give as its
            // DefaultValue, while RoleID and Revoked use the parameterless EditableValue
            // constructor.
            scriptIDValue = new EditableValue<Int64>(-1);
            revokedValue = new EditableValue<Boolean>();
        }

        /// <summary>
        /// Copy constructor used by Clone. Chaining to this() first means that a null argument
        /// still yields a fully initialized default instance rather than one with null fields.
        /// </summary>
        public RoleScriptPermission(RoleScriptPermission other)
            : this()
        {
            if (other != null)
            {
                // Each EditableValue is copied through its own copy constructor. The Script
                // reference and the saved and initialized flags are not copied, so a copy starts
                // with Script null and both flags false.
                roleIDValue = new EditableValue<Int64>(other.roleIDValue);
                scriptIDValue = new EditableValue<Int64>(other.scriptIDValue);
                revokedValue = new EditableValue<Boolean>(other.revokedValue);
            }
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// This deserialization constructor pairs with GetObjectData below, so the keys it reads
        /// and the context indexes it uses must stay in step with what that method writes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected RoleScriptPermission(SerializationInfo info, StreamingContext context)
        {
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // The index carried as the context's additional object is 0 for RoleID, 1 for ScriptID
            // and 2 for Revoked, and GetObjectData uses the same pairing. A value written with one
            // index must be read back with that same index, or the columns would load into the
            // wrong fields.
            roleIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
            scriptIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 1));
            revokedValue = new EditableValue<Boolean>(info, new StreamingContext(context.State, 2));
            // Script is read back as a whole object under the key Script, so it must itself be
            // serializable by the formatter in use. A null reference written by GetObjectData
            // comes back as null.
            this.Script = (Script)info.GetValue("Script", typeof(Script));
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// ISerializable reference, which is how formatters call it.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The NonSerialized markers on saved and initialized have no effect here. With
            // ISerializable the formatter calls this method instead of walking fields, and both
            // flags are written explicitly under the keys S and I.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
            scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            revokedValue.GetObjectData(info, new StreamingContext(context.State, 2));
            info.AddValue("Script", this.Script);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Delegates to the copy constructor, so the clone gets its own EditableValue instances but
        /// has no Script reference and both flags false.
        /// </summary>
        object ICloneable.Clone()
        {
            return new RoleScriptPermission(this);
        }

        #endregion

        #region IRevertibleChangeTracking Members

        /// <summary>
        /// Returns the object to its original state by rejecting all modifications of property values as of last save operation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Does nothing and raises no events when no column has changed. Otherwise one
            // all-properties Changing event comes before the three rejections and one Changed
            // event follows them, so listeners see the batch as a single change.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                roleIDValue.RejectChanges();
                scriptIDValue.RejectChanges();
                revokedValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts modifications of property values made up until now.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Mirrors RejectChanges: it is skipped entirely when IsChanged is false, and otherwise
            // one pair of all-properties events wraps the three accept calls in RoleID, ScriptID,
            // Revoked order.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                roleIDValue.AcceptChanges();
                scriptIDValue.AcceptChanges();
                revokedValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Gets a value indicating whether any property value has changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // True when any of the three columns reports a change. The Script reference and
                // the saved flag are not part of this check.
                return roleIDValue.IsChanged || scriptIDValue.IsChanged || revokedValue.IsChanged;
            }
        }

        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Begins an edit session of a business process.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit on each column in turn. CancelEdit or EndEdit later acts on the same
            // three values, and no property events are raised here.
            roleIDValue.BeginEdit();
            scriptIDValue.BeginEdit();
            revokedValue.BeginEdit();
        }

        /// <summary>
        /// Discards changes since the last call to BeginEdit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Cancels each column's edit directly on its EditableValue. No PropertyChanging or
            // PropertyChanged events are raised, even if values revert, so bound views may need
            // refreshing by the caller.
            roleIDValue.CancelEdit();
            scriptIDValue.CancelEdit();
            revokedValue.CancelEdit();
        }

        /// <summary>
        /// Pushes changes since the last BeginEdit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Commits each column's edit in the same RoleID, ScriptID, Revoked order; like
            // CancelEdit, this raises no events.
            roleIDValue.EndEdit();
            scriptIDValue.EndEdit();
            revokedValue.EndEdit();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Gets a value indicating whether the object is saved.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get { return saved; }
            set { saved = value; }
        }

        /// <summary>
        /// This flag is written and read by the custom serialization code under key S, but the copy
        /// constructor, Clone, Equals and IsChanged all ignore it.
        /// </summary>
        [NonSerialized]
        private bool saved = false;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool Ultima.EditableObjects.IEntity.Initialized
        {
            get { return initialized; }
            set { initialized = value; }
        }

        [NonSerialized]
        private bool initialized = false;

        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        public object this[string propertyName]
        {
            // String-keyed access to the three columns. The getter returns a boxed value, and any
            // unknown name throws from the helpers below.
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Returns a value that indicates whether the value of the specified property is different from its original value since the row was loaded.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            // The name is matched exactly and case-sensitively against the constants. Any other
            // name, including null, falls through to default and throws
            // ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case roleIDPropertyName:
                    return IsRoleIDChanged;
                case scriptIDPropertyName:
                    return IsScriptIDChanged;
                case revokedPropertyName:
                    return IsRevokedChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Gets the value of the property specified by the propertyName parameter.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case roleIDPropertyName:
                    // Values come back boxed; for example, a RoleID of 5 returns a boxed long 5,
                    // so callers must unbox it as long, not int.
                    return roleIDValue.Value;
                case scriptIDPropertyName:
                    return scriptIDValue.Value;
                case revokedPropertyName:
                    return revokedValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Sets the property value.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            // Unlike the typed setters, this writes straight into the EditableValue with no
            // NotEqualsTo check and no PropertyChanging or PropertyChanged events.
            switch (propertyName)
            {
                case roleIDPropertyName:
                    // This is an unboxing cast, so the object must hold exactly a long. A boxed
                    // int such as 5 throws InvalidCastException, and null throws
                    // NullReferenceException; the bool cast below follows the same rule.
                    roleIDValue.Value = (long)value;
                    break;
                case scriptIDPropertyName:
                    scriptIDValue.Value = (long)value;
                    break;
                case revokedPropertyName:
                    revokedValue.Value = (bool)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #region Object Member Overrides

        ///<summary>
        ///Determines whether the specified System.Object is equal to the current System.Object.
        ///</summary>
        ///
        ///<returns>
        ///true if the specified System.Object is equal to the current System.Object; otherwise, false.
        ///</returns>
        ///
        ///<param name="other">The System.Object to compare with the current System.Object. </param>
        ///
        ///<filterpriority>2</filterpriority>
        public override bool Equals(object other)
        {
            // The as cast turns any argument that is not a RoleScriptPermission, or null, into
            // null, which the typed overload answers with false.
            return Equals(other as RoleScriptPermission);
        }

        ///<summary>
        ///Determines whether the specified System.Object is equal to the current System.Object.
        ///</summary>
        ///
        ///<returns>
        ///true if the specified System.Object is equal to the current System.Object; otherwise, false.
        ///</returns>
        ///
        ///<param name="other">The System.Object to compare with the current System.Object. </param>
        public bool Equals(RoleScriptPermission other)
        {
            // Compares the three EditableValue instances through their own Equals in key order.
            // The Script reference and the saved and initialized flags take no part, so two rows
            // with the same columns are equal whatever Script they hold.
            if (other == null) return false;

            if (!other.roleIDValue.Equals(roleIDValue))
                return false;
            if (!other.scriptIDValue.Equals(scriptIDValue))
                return false;
            if (!other.revokedValue.Equals(revokedValue))
                return false;
            return true;
        }

        ///<summary>
        ///Serves as a hash function for a particular type. 
        ///</summary>
        ///
        ///<returns>
        ///A hash code for the current <see cref="T:System.Object"></see>.
        ///</returns>
        ///
        ///<filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // XORs a fixed seed with the hash codes of the same three EditableValue fields that
            // Equals compares, so objects that Equals treats as equal also produce the same hash.
            return 19088743 ^ roleIDValue.GetHashCode()
                   ^ scriptIDValue.GetHashCode()
                   ^ revokedValue.GetHashCode()
                   ;
        }
        #endregion

        #endregion

        #region Class Descriptors

        /// <summary>
        /// The format used to display the object.
        /// </summary>
        public const string ValueDisplayFormat = "";

        #region ClassDescriptor
        /// <summary>
        /// Gets an object that identifies the class and its properties.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            // Returns StaticClassDescriptor, which builds a new descriptor on every access.
            get { return StaticClassDescriptor; }
        }

        /// <summary>
        /// Gets a class descriptor in a static context.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Each get builds a new LinkTableDescriptor and looks up its captions from the
                // resource set again. Callers that compare descriptors by reference therefore get
                // a distinct instance every time.
                LinkTableDescriptor classDescriptor =
                    new LinkTableDescriptor
                    {
                        ID = 317,
                        Name = "RoleScriptPermission",
                        Caption =
                            ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                                "Ultima.Metadata.Classes.Resources", "RoleScriptPermission"),
                        Type = typeof(RoleScriptPermission),
                        ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
                        TableName = "KERNEL.SCRIPT_PERMISSIONS",
                        MapObjectName = "KERNEL.SCRIPT_PERMISSIONS",
                        Comments = @"Role to script permission link.",
                        FilterProperties = new List<string>
                        {
                            roleIDPropertyName, 
                            scriptIDPropertyName, 
                            revokedPropertyName
                        },
                        DisplayFormat = ValueDisplayFormat,
                        IsKernel = true,
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null
                    };

                // These property descriptors mirror the Column attributes above: the same names
                // and column names, all three columns required, and RoleID plus ScriptID forming
                // the composite primary key. ScriptID's DefaultValue matches the -1 passed in the
                // default constructor.
                classDescriptor.Properties = new List<LinkTablePropertyDescriptor>
                {
                    new LinkTablePropertyDescriptor
                    {
                        // Each property descriptor carries ID 0; only the class descriptor carries
                        // 317.
                        ID = 0,
                        Name = roleIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                            "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_RoleID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "ROLE_ID",
                        DefaultValue = "",
                        Comments = @"Role ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true
                    }, 
                    new LinkTablePropertyDescriptor
                    {
                        ID = 0,
                        Name = scriptIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                            "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_ScriptID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "SCRIPT_OBJ_ID",
                        DefaultValue = "-1",
                        Comments = @"Script ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true
                    }, 
                    new LinkTablePropertyDescriptor
                    {
                        ID = 0,
                        Name = revokedPropertyName,
                        Caption = ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                            "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_Revoked"),
                        Type = PropertyTypes.Boolean,
                        ColumnName = "REVOKED",
                        DefaultValue = "",
                        Comments = @"Revoked.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = false
                    }
                };

                // The lambda delays reading Script.StaticClassDescriptor until a caller asks for
                // it, so building this descriptor does not also build Script's.
                classDescriptor.References = new List<LinkTableReferenceDescriptor>
                {
                    new LinkTableReferenceDescriptor
                    {
                        ID = 0,
                        Name = "Script",
                        Caption = ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                            "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_Script"),
                        Type = "Script",
                        ThisKey = scriptIDPropertyName,
                        Comments = @"Script.",
                        GetClassDescriptor = () => Script.StaticClassDescriptor
                    }
                };
                return classDescriptor;
            }
        }
        #endregion

        #region Descriptor By Owning BaseClass Name
        /// <summary>
        /// Returns a descriptor based on a supplied class ID.
        /// </summary>
        /// <param name="id">ClassID.</param>
        /// <returns>Reference to the descriptor or null.</returns>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Exported as DescriptorLocator so that a lookup can ask each exporting class for a
            // given ID. This class answers only 317, the same ID as its StaticClassDescriptor, and
            // returns null for every other ID.
            switch (id)
            {
                case 317:
                {
                    // Builds the same descriptor as StaticClassDescriptor, field for field. Any
                    // change to one must be repeated in the other, or lookups by ID and the
                    // AllDescriptors export will describe the class differently.
                    var classDescriptor =
                        new LinkTableDescriptor
                        {
                            ID = 317,
                            Name = "RoleScriptPermission",
                            Caption =
                                ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                                    "Ultima.Metadata.Classes.Resources", "RoleScriptPermission"),
                            Type = typeof(RoleScriptPermission),
                            ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
                            TableName = "KERNEL.SCRIPT_PERMISSIONS",
                            MapObjectName = "KERNEL.SCRIPT_PERMISSIONS",
                            Comments = @"Role to script permission link.",
                            FilterProperties = new List<string>
                            {
                                roleIDPropertyName, 
                                scriptIDPropertyName, 
                                revokedPropertyName
                            },
                            DisplayFormat = ValueDisplayFormat,
                            IsKernel = true,
                            IconName = null,
                            LargeIconName = null,
                            Icon = null,
                            LargeIcon = null
                        };

                    classDescriptor.Properties = new List<LinkTablePropertyDescriptor>
                    {
                        new LinkTablePropertyDescriptor
                        {
                            ID = 0,
                            Name = roleIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                                "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_RoleID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "ROLE_ID",
                            DefaultValue = "",
                            Comments = @"Role ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true
                        }, 
                        new LinkTablePropertyDescriptor
                        {
                            ID = 0,
                            Name = scriptIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                                "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_ScriptID"),
                            Type = PropertyTypes.Integer,
                            ColumnName = "SCRIPT_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = @"Script ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true
                        }, 
                        new LinkTablePropertyDescriptor
                        {
                            ID = 0,
                            Name = revokedPropertyName,
                            Caption = ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                                "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_Revoked"),
                            Type = PropertyTypes.Boolean,
                            ColumnName = "REVOKED",
                            DefaultValue = "",
                            Comments = @"Revoked.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = false
                        }
                    };

                    classDescriptor.References = new List<LinkTableReferenceDescriptor>
                    {
                        new LinkTableReferenceDescriptor
                        {
                            ID = 0,
                            Name = "Script",
                            Caption = ResourceHelper.GetString(typeof(RoleScriptPermission).Assembly,
                                "Ultima.Metadata.Classes.Resources", "RoleScriptPermission_Script"),
                            Type = "Script",
                            ThisKey = scriptIDPropertyName,
                            Comments = @"Script.",
                            GetClassDescriptor = () => Script.StaticClassDescriptor
                        }
                    };

                    return classDescriptor;
                }

                default:
                    return null;
            }
        }
        #endregion
        #endregion

        public override string ToString()
        {
            try
            {
                // Formats ValueDisplayFormat against this object through the FormatWith extension.
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // A format that names a missing property does not escape ToString: the exception
                // goes to the trace listeners and a readable message is returned instead. Only
                // FormatException is caught; any other exception type still propagates.
                Trace.WriteLine(ex.ToString());
                return "RoleScriptPermission.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
    }

    #endregion RoleScriptPermission class
}
