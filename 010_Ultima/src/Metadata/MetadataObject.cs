/*
 * Holds one metadata object row (ID, TypeID, ParentID, VersionID, Deleted, Name) in six
 * EditableValue fields, and builds change tracking, edit transactions, property notification,
 * serialization and a class descriptor on top of them. Each typed property setter checks the new
 * value, raises PropertyChanging, writes, then raises PropertyChanged. AcceptChanges and
 * RejectChanges wrap all six fields in one all-properties event pair, and only when something
 * changed; BeginEdit, CancelEdit and EndEdit pass straight to each field with no events. The
 * string indexer reaches the same fields through the private name constants but writes them
 * directly. StaticClassDescriptor and GetDescriptorByID build the table, column, reference and
 * lookup description that the Table and Column attributes also express, and export it for
 * composition.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ClassDescriptors;
using Ultima.Metadata;

namespace Ultima.Metadata
{
/// <summary>
/// Metadata objects.
/// </summary>
[Serializable]
[LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject")]
[Table(Name = "KERNEL.VOBJECTS_WITH_NAMES")]
public class MetadataObject : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<MetadataObject>
{

    /// <summary>
    /// Keys used by the indexer, IsPropertyChanged and the descriptor's filter, property and lookup
    /// lists; they equal the public property names exactly, and the switches compare them
    /// case-sensitively, so "id" or "Id" falls to the default branch and throws.
    /// </summary>
    private const string idPropertyName = "ID";
    private const string typeIDPropertyName = "TypeID";
    private const string parentIDPropertyName = "ParentID";
    private const string versionIDPropertyName = "VersionID";
    private const string deletedPropertyName = "Deleted";
    private const string namePropertyName = "Name";

    /// <summary>
    /// Each brace names one of the six public properties; ToString formats this string, and both
    /// descriptors carry the same text as a separate literal in DisplayFormat, so a change here has
    /// to be made in all three places.
    /// </summary>
    public const string ValueDisplayFormat = "{ID}, {Name}, {Deleted}, {ParentID}, {TypeID}, {VersionID}";

        /// <summary>
        /// Backing stores for the six mapped columns. The copy constructor, serialization,
        /// accept/reject, IsChanged, the edit methods, the indexer, Equals and GetHashCode all walk
        /// these six in the same order, so a new column needs a field here and a line in each of
        /// those members.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<long> typeIDValue;
        /// <summary>
        /// Nullable to match the CanBeNull = true Column attributes and IsRequired = false in the
        /// descriptor for PARENT_ID and VERSION_ID.
        /// </summary>
        private EditableValue<long?> parentIDValue;
        private EditableValue<long?> versionIDValue;
        private EditableValue<bool> deletedValue;
        private EditableValue<String> nameValue;

#region Constructors

    /// <summary>
    /// Creates each field with the parameterless EditableValue constructor, except TypeID, which is
    /// seeded with -1, the same value as the "-1" DefaultValue in the TypeID property descriptor.
    /// </summary>
    public MetadataObject()
    {
        this.idValue = new EditableValue<long>();
        this.typeIDValue = new EditableValue<long>(-1L);
        this.parentIDValue = new EditableValue<long?>();
        this.versionIDValue = new EditableValue<long?>();
        this.deletedValue = new EditableValue<bool>();
        this.nameValue = new EditableValue<String>();
    }

    /// <summary>
    /// Copy constructor used by Clone. Only the six editable values are copied, each through
    /// EditableValue's own copy constructor; Saved, Initialized, ObjectType, Parent and event
    /// subscribers are not carried over to the new instance.
    /// </summary>
    public MetadataObject(MetadataObject other) : this()
    {
        // The chained this() has already filled every field, so a null source yields a fresh
        // default object instead of an exception.
        if (other != null)
        {
            this.idValue = new EditableValue<long>(other.idValue);
            this.typeIDValue = new EditableValue<long>(other.typeIDValue);
            this.parentIDValue = new EditableValue<long?>(other.parentIDValue);
            this.versionIDValue = new EditableValue<long?>(other.versionIDValue);
            this.deletedValue = new EditableValue<bool>(other.deletedValue);
            this.nameValue = new EditableValue<String>(other.nameValue);
        }
    }

#endregion


#region Serialization Constructors

/// <summary>
/// Deserialization constructor, which the formatter calls for ISerializable types in place of the
/// other constructors, so it must set every field itself. It reads back exactly what GetObjectData
/// writes; event subscribers are not restored, since GetObjectData never adds them.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
protected MetadataObject(SerializationInfo info, StreamingContext context)
{
    // The short keys "S" and "I" must stay identical to the ones written in GetObjectData;
    // SerializationInfo throws SerializationException when a requested name is missing.
    this.saved = info.GetBoolean("S");
    this.initialized = info.GetBoolean("I");
    // Each field receives a context whose additional object is its position, 0 to 5. Keep every
    // field on the same index here as in GetObjectData, so each value is read back by the field
    // that wrote it.
    this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
    this.typeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
    this.parentIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 2));
    this.versionIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 3));
    this.deletedValue = new EditableValue<bool>(info, new StreamingContext(context.State, 4));
    this.nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 5));
    // The two navigation references are stored as whole objects, so a Parent chain is serialized
    // and restored as part of the same object graph.
    ObjectType = (ObjectType)info.GetValue("ObjectType", typeof(ObjectType));
    Parent = (MetadataObject)info.GetValue("Parent", typeof(MetadataObject));
}

/// <summary>
/// Explicit ISerializable implementation: writes the two flags, lets each editable value add its
/// own entries under its indexed context, then adds the two reference objects. Keys and indexes
/// mirror the deserialization constructor one for one.
/// </summary>
void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
{
    info.AddValue("S", this.saved);
    info.AddValue("I", this.initialized);
    this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
    this.typeIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
    this.parentIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
    this.versionIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
    this.deletedValue.GetObjectData(info, new StreamingContext(context.State, 4));
    this.nameValue.GetObjectData(info, new StreamingContext(context.State, 5));
    // Parent is itself a MetadataObject, so serializing it runs this method again for every
    // ancestor that is set.
    info.AddValue("ObjectType", ObjectType);
    info.AddValue("Parent", Parent);
}

#endregion


#region Serialization/Clone

/// <summary>
/// Returns a copy built by the copy constructor: the six column values travel, the references,
/// flags and subscribers do not.
/// </summary>
object ICloneable.Clone()
{
    return new MetadataObject(this);
}

#endregion

    
#region Reject/Accept changes

/// <summary>
/// Asks every field to reject its changes, inside one PropertyChanging/PropertyChanged pair whose
/// null property name tells binding listeners that any property may have changed. When IsChanged is
/// false nothing is called and no event is raised.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public void RejectChanges()
{
    // Guarding on IsChanged keeps an unchanged object silent; without it every call would tell
    // listeners that all properties changed.
    if (this.IsChanged)
    {
        // Changing is raised before any field is touched and Changed only after all six, so
        // listeners see no partly reverted state between the two events.
        OnPropertyChanging(allPropertiesChangingArgs);
        this.idValue.RejectChanges();
        this.typeIDValue.RejectChanges();
        this.parentIDValue.RejectChanges();
        this.versionIDValue.RejectChanges();
        this.deletedValue.RejectChanges();
        this.nameValue.RejectChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
    }
}

/// <summary>
/// Same shape as RejectChanges, but asks each field to accept its changes; it also does nothing and
/// raises nothing when IsChanged is false.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public void AcceptChanges()
{
    if (this.IsChanged)
    {
        OnPropertyChanging(allPropertiesChangingArgs);
        this.idValue.AcceptChanges();
        this.typeIDValue.AcceptChanges();
        this.parentIDValue.AcceptChanges();
        this.versionIDValue.AcceptChanges();
        this.deletedValue.AcceptChanges();
        this.nameValue.AcceptChanges();
        OnPropertyChanged(allPropertiesChangedArgs);
    }
}

/// <summary>
/// True as soon as any of the six fields reports a change; the || chain stops at the first changed
/// field. Per-property answers come from IsIDChanged and its siblings, which read the same field
/// flags one at a time.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
[Browsable(false)]
public bool IsChanged
{
    get
    {
        return
            this.idValue.IsChanged ||
            this.typeIDValue.IsChanged ||
            this.parentIDValue.IsChanged ||
            this.versionIDValue.IsChanged ||
            this.deletedValue.IsChanged ||
            this.nameValue.IsChanged;
    }
}

#endregion

    
#region BeginEdit/CancelEdit/EndEdit Support

#region MOBJECTS:METADATA:METADATAOBJECT:BEGINEDIT

/// <summary>
/// Passes BeginEdit to each field in declaration order. Unlike the accept/reject pair it raises no
/// notification and does not consult IsChanged.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public void BeginEdit()
{
    this.idValue.BeginEdit();
    this.typeIDValue.BeginEdit();
    this.parentIDValue.BeginEdit();
    this.versionIDValue.BeginEdit();
    this.deletedValue.BeginEdit();
    this.nameValue.BeginEdit();
}
#endregion
#region MOBJECTS:METADATA:METADATAOBJECT:CANCELEDIT

/// <summary>
/// Passes CancelEdit to each field; no PropertyChanged is raised by this call, so bound listeners
/// hear nothing from it whatever the fields do.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public void CancelEdit()
{
    this.idValue.CancelEdit();
    this.typeIDValue.CancelEdit();
    this.parentIDValue.CancelEdit();
    this.versionIDValue.CancelEdit();
    this.deletedValue.CancelEdit();
    this.nameValue.CancelEdit();
}
#endregion
#region MOBJECTS:METADATA:METADATAOBJECT:ENDEDIT

/// <summary>
/// Passes EndEdit to each field, again with no notification.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public void EndEdit()
{
    this.idValue.EndEdit();
    this.typeIDValue.EndEdit();
    this.parentIDValue.EndEdit();
    this.versionIDValue.EndEdit();
    this.deletedValue.EndEdit();
    this.nameValue.EndEdit();
}
#endregion

#endregion

#region Notification/Save Support

/// <summary>
/// Custom accessors keep subscribers in the private delegate field below. That field is not written
/// by GetObjectData, so a deserialized object starts with no subscribers.
/// </summary>
public event PropertyChangedEventHandler PropertyChanged
{
    add { this.onPropertyChanged += value; }
    remove { this.onPropertyChanged -= value; }
}
private PropertyChangedEventHandler onPropertyChanged;
/// <summary>
/// The null check skips the call when nobody is subscribed; invoking a null delegate would throw
/// NullReferenceException.
/// </summary>
private void OnPropertyChanged(PropertyChangedEventArgs args)
{
    if (this.onPropertyChanged != null)
        this.onPropertyChanged(this, args);
}
    

/// <summary>
/// Same pattern as PropertyChanged, for the event raised before a value is written.
/// </summary>
public event PropertyChangingEventHandler PropertyChanging
{
    add { this.onPropertyChanging += value; }
    remove { this.onPropertyChanging -= value; }
}
private PropertyChangingEventHandler onPropertyChanging;
private void OnPropertyChanging(PropertyChangingEventArgs args)
{
    if (this.onPropertyChanging != null)
        this.onPropertyChanging(this, args);
}

/// <summary>
/// Event arguments cached per property and shared by all instances, so a setter call allocates
/// none. Each name string must equal its property name for binding listeners to match it.
/// </summary>
private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
private static PropertyChangingEventArgs typeIDPropertyChangingArgs = new PropertyChangingEventArgs("TypeID");
private static PropertyChangedEventArgs typeIDPropertyChangedArgs = new PropertyChangedEventArgs("TypeID");
private static PropertyChangingEventArgs parentIDPropertyChangingArgs = new PropertyChangingEventArgs("ParentID");
private static PropertyChangedEventArgs parentIDPropertyChangedArgs = new PropertyChangedEventArgs("ParentID");
private static PropertyChangingEventArgs versionIDPropertyChangingArgs = new PropertyChangingEventArgs("VersionID");
private static PropertyChangedEventArgs versionIDPropertyChangedArgs = new PropertyChangedEventArgs("VersionID");
private static PropertyChangingEventArgs deletedPropertyChangingArgs = new PropertyChangingEventArgs("Deleted");
private static PropertyChangedEventArgs deletedPropertyChangedArgs = new PropertyChangedEventArgs("Deleted");
private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
    
/// <summary>
/// A null property name is the data-binding convention for all properties; AcceptChanges and
/// RejectChanges use this pair because up to six fields can change in one call.
/// </summary>
private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    
/// <summary>
/// Serialized under "S"; in this class it is only stored, written through the public setter or by
/// deserialization.
/// </summary>
private bool saved;
[EditorBrowsable(EditorBrowsableState.Advanced)]
[Browsable(false)]
public bool Saved
{
    get { return this.saved; }
    set { this.saved = value; }
}

/// <summary>
/// Serialized under "I" and reachable only through the explicit IEntity.Initialized implementation,
/// so callers must go through the IEntity interface to read or set it.
/// </summary>
private bool initialized;
[EditorBrowsable(EditorBrowsableState.Advanced)]
[Browsable(false)]
bool IEntity.Initialized
{
    get { return this.initialized; }
    set { this.initialized = value; }
}

#endregion
    

#region Property access helpers

    /// <summary>
    /// Name-based access to the six columns. Reads return the current value boxed; writes go
    /// through SetPropertyValue, which writes the field directly and so raises neither
    /// PropertyChanging nor PropertyChanged, unlike the typed setters.
    /// </summary>
    public object this[string propertyName]
    {
        get { return GetPropertyValue(propertyName); }
        set { SetPropertyValue(propertyName, value); }
    }

    /// <summary>
    /// Maps a property name to its IsXxxChanged flag; any other name, null included, reaches
    /// default and throws ArgumentOutOfRangeException.
    /// </summary>
    public bool IsPropertyChanged(string propertyName)
    {
        switch (propertyName)
        {
            case idPropertyName: return IsIDChanged;
            case typeIDPropertyName: return IsTypeIDChanged;
            case parentIDPropertyName: return IsParentIDChanged;
            case versionIDPropertyName: return IsVersionIDChanged;
            case deletedPropertyName: return IsDeletedChanged;
            case namePropertyName: return IsNameChanged;
            default:
                throw new ArgumentOutOfRangeException("propertyName");
        }
    }

    /// <summary>
    /// Boxes the current field value. An empty ParentID or VersionID comes back as a null
    /// reference, since boxing a nullable without a value yields null.
    /// </summary>
    private object GetPropertyValue(string propertyName)
    {
        switch (propertyName)
        {
            case idPropertyName: return this.idValue.Value;
            case typeIDPropertyName: return this.typeIDValue.Value;
            case parentIDPropertyName: return this.parentIDValue.Value;
            case versionIDPropertyName: return this.versionIDValue.Value;
            case deletedPropertyName: return this.deletedValue.Value;
            case namePropertyName: return this.nameValue.Value;
            default:
                throw new ArgumentOutOfRangeException("propertyName");
        }
    }

    /// <summary>
    /// The casts are unboxing conversions, so the boxed type must match exactly. For example an int
    /// 5 boxed as object throws InvalidCastException for ID, and null throws NullReferenceException
    /// for ID, TypeID or Deleted, while null is accepted for ParentID, VersionID and Name.
    /// </summary>
    private void SetPropertyValue(string propertyName, object value)
    {
        switch (propertyName)
        {
            case idPropertyName:
                // Direct field write: no NotEqualsTo comparison and no events, unlike the ID
                // property setter.
                this.idValue.Value = (long)value;
                break;
            case typeIDPropertyName:
                this.typeIDValue.Value = (long)value;
                break;
            case parentIDPropertyName:
                this.parentIDValue.Value = (long?)value;
                break;
            case versionIDPropertyName:
                this.versionIDValue.Value = (long?)value;
                break;
            case deletedPropertyName:
                this.deletedValue.Value = (bool)value;
                break;
            case namePropertyName:
                this.nameValue.Value = (String)value;
                break;
            default:
                throw new ArgumentOutOfRangeException("propertyName");
        }
    }

#endregion

#region Equality

    /// <summary>
    /// Anything that is not a MetadataObject, null included, becomes null through as and so
    /// compares unequal.
    /// </summary>
    public override bool Equals(object other)
    {
        return Equals(other as MetadataObject);
    }

/// <summary>
/// Compares the six field objects one by one and stops at the first mismatch; ObjectType, Parent,
/// Saved and Initialized play no part. What counts as equal for a field is decided by
/// EditableValue.Equals.
/// </summary>
public bool Equals(MetadataObject other)
{
    if (other == null)
        return false;
    if (!other.idValue.Equals(this.idValue))
        return false;
    if (!other.typeIDValue.Equals(this.typeIDValue))
        return false;
    if (!other.parentIDValue.Equals(this.parentIDValue))
        return false;
    if (!other.versionIDValue.Equals(this.versionIDValue))
        return false;
    if (!other.deletedValue.Equals(this.deletedValue))
        return false;
    if (!other.nameValue.Equals(this.nameValue))
        return false;
    return true;
}

    /// <summary>
    /// XORs the six field hashes onto a fixed seed, covering exactly the fields Equals compares, so
    /// objects that Equals treats as equal get the same hash as long as each EditableValue keeps
    /// its own hash consistent with its Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return 19088743 ^ this.idValue.GetHashCode() ^ this.typeIDValue.GetHashCode() ^ this.parentIDValue.GetHashCode() ^ this.versionIDValue.GetHashCode() ^ this.deletedValue.GetHashCode() ^ this.nameValue.GetHashCode();
    }

#endregion

#region Descriptors

/// <summary>
/// Instance access to the class descriptor; each read builds a new descriptor through
/// StaticClassDescriptor.
/// </summary>
[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
public IClassDescriptor ClassDescriptor
{
    get { return StaticClassDescriptor; }
}

/// <summary>
/// Builds the full class description on every get: a new DictionaryDescriptor with fresh lists and
/// fresh ResourceHelper caption lookups each time, so each caller holds its own instance. Exported
/// under the "AllDescriptors" contract for composition.
/// </summary>
[System.ComponentModel.Composition.Export("AllDescriptors")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
public static IClassDescriptor StaticClassDescriptor
{
    get
    {
        // ID 148 is the key GetDescriptorByID answers to. TableName names the base table,
        // MapObjectName repeats the name used in the class's Table attribute, and FilterProperties
        // lists all six properties by the shared name constants.
        var descriptor = new DictionaryDescriptor
        {
            ID = 148L,
            Name = "MetadataObject",
            Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject"),
            Type = typeof(MetadataObject),
            ImplementedInterfaces = new List<string>
            {
                "IDictionaryRecord",
            },
            TableName = "KERNEL.OBJECTS",
            MapObjectName = "KERNEL.VOBJECTS_WITH_NAMES",
            SequenceName = "KERNEL.OBJECTS_SEQ",
            Comments = "Metadata objects.",
            Guid = new Guid("e4e38c9c-5cdf-52f8-87bb-e2fd4004e6a9"),
            DisplayFormat = "{ID}, {Name}, {Deleted}, {ParentID}, {TypeID}, {VersionID}",
            IsCached = false,
            IsSmall = false,
            IsKernel = true,
            TransparentTranslation = false,
            NotificationEnabled = false,
            DefaultSearchProperty = "Name",
            ParentProperty = "ParentID",
            FilterProperties = new List<string>
            {
                idPropertyName,
                typeIDPropertyName,
                parentIDPropertyName,
                versionIDPropertyName,
                deletedPropertyName,
                namePropertyName,
            },
            IconName = null,
            LargeIconName = null,
            Icon = null,
            LargeIcon = null,

            Properties = new List<DictionaryPropertyDescriptor>
            {
                new DictionaryPropertyDescriptor
                {
#line 32 "Classes/MetadataObject.ubs"
                    // One property descriptor per column, in field order; each ColumnName must
                    // match the Column attribute of the corresponding property. Only TypeID has a
                    // non-empty DefaultValue, "-1", matching the constructor, and only ID and
                    // TypeID are marked required.
                    ID = 0L,
#line 33 "Classes/MetadataObject.ubs"
                    Name = idPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_ID"),
#line 34 "Classes/MetadataObject.ubs"
                    Type = PropertyTypes.Integer,
                    ColumnName = "ID",
                    DefaultValue = String.Empty,
#line 35 "Classes/MetadataObject.ubs"
                    Comments = "Identity.",
#line 36 "Classes/MetadataObject.ubs"
                    StringSize = 0,
#line 37 "Classes/MetadataObject.ubs"
                    IsRequired = true,
#line 38 "Classes/MetadataObject.ubs"
                    IsTranslatable = false,
                },
                new DictionaryPropertyDescriptor
                {
#line 40 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 41 "Classes/MetadataObject.ubs"
                    Name = typeIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_TypeID"),
#line 42 "Classes/MetadataObject.ubs"
                    Type = PropertyTypes.Integer,
                    ColumnName = "TYPE_ID",
                    DefaultValue = "-1",
#line 43 "Classes/MetadataObject.ubs"
                    Comments = "Object type identity.",
#line 44 "Classes/MetadataObject.ubs"
                    StringSize = 0,
#line 45 "Classes/MetadataObject.ubs"
                    IsRequired = true,
#line 46 "Classes/MetadataObject.ubs"
                    IsTranslatable = false,
                },
                new DictionaryPropertyDescriptor
                {
#line 48 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 49 "Classes/MetadataObject.ubs"
                    Name = parentIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_ParentID"),
#line 50 "Classes/MetadataObject.ubs"
                    Type = PropertyTypes.Integer,
                    ColumnName = "PARENT_ID",
                    DefaultValue = String.Empty,
#line 51 "Classes/MetadataObject.ubs"
                    Comments = "Parent object identity.",
#line 52 "Classes/MetadataObject.ubs"
                    StringSize = 0,
#line 53 "Classes/MetadataObject.ubs"
                    IsRequired = false,
#line 54 "Classes/MetadataObject.ubs"
                    IsTranslatable = false,
                },
                new DictionaryPropertyDescriptor
                {
#line 56 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 57 "Classes/MetadataObject.ubs"
                    Name = versionIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_VersionID"),
#line 58 "Classes/MetadataObject.ubs"
                    Type = PropertyTypes.Integer,
                    ColumnName = "VERSION_ID",
                    DefaultValue = String.Empty,
#line 59 "Classes/MetadataObject.ubs"
                    Comments = "Last version.",
#line 60 "Classes/MetadataObject.ubs"
                    StringSize = 0,
#line 61 "Classes/MetadataObject.ubs"
                    IsRequired = false,
#line 62 "Classes/MetadataObject.ubs"
                    IsTranslatable = false,
                },
                new DictionaryPropertyDescriptor
                {
#line 64 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 65 "Classes/MetadataObject.ubs"
                    Name = deletedPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Deleted"),
#line 66 "Classes/MetadataObject.ubs"
                    Type = PropertyTypes.Boolean,
                    ColumnName = "DELETED",
                    DefaultValue = String.Empty,
#line 67 "Classes/MetadataObject.ubs"
                    Comments = "Deleted.",
#line 68 "Classes/MetadataObject.ubs"
                    StringSize = 0,
#line 69 "Classes/MetadataObject.ubs"
                    IsRequired = false,
#line 70 "Classes/MetadataObject.ubs"
                    IsTranslatable = false,
                },
                new DictionaryPropertyDescriptor
                {
#line 72 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 73 "Classes/MetadataObject.ubs"
                    Name = namePropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Name"),
#line 74 "Classes/MetadataObject.ubs"
                    Type = PropertyTypes.String,
                    ColumnName = "NAME",
                    DefaultValue = String.Empty,
#line 75 "Classes/MetadataObject.ubs"
                    Comments = "Name.",
#line 76 "Classes/MetadataObject.ubs"
                    StringSize = 0,
#line 77 "Classes/MetadataObject.ubs"
                    IsRequired = false,
#line 78 "Classes/MetadataObject.ubs"
                    IsTranslatable = false,
                },
            },

            References = new List<DictionaryReferenceDescriptor>
            {
                new DictionaryReferenceDescriptor
                {
#line 82 "Classes/MetadataObject.ubs"
                    // Reference descriptors tie each navigation property to its key: ObjectType
                    // through TypeID and Parent through ParentID. GetClassDescriptor is a lambda,
                    // so the target descriptor is built only when asked for; Parent points back to
                    // this class, and evaluating StaticClassDescriptor eagerly here would recurse
                    // without end.
                    ID = 0L,
#line 83 "Classes/MetadataObject.ubs"
                    Name = "ObjectType",
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_ObjectType"),
#line 84 "Classes/MetadataObject.ubs"
                    Type = "ObjectType",
                    ThisKey = "TypeID",
#line 85 "Classes/MetadataObject.ubs"
                    Comments = "Object type.",
                    GetClassDescriptor = () => Ultima.Metadata.ObjectType.StaticClassDescriptor,
                },
                new DictionaryReferenceDescriptor
                {
#line 87 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 88 "Classes/MetadataObject.ubs"
                    Name = "Parent",
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Parent"),
#line 89 "Classes/MetadataObject.ubs"
                    Type = "MetadataObject",
                    ThisKey = "ParentID",
#line 90 "Classes/MetadataObject.ubs"
                    Comments = "Parent object.",
                    GetClassDescriptor = () => StaticClassDescriptor,
                },
            },

            LookupProperties = new List<LookupPropertyDescriptor>
            {
                new LookupPropertyDescriptor
                {
#line 94 "Classes/MetadataObject.ubs"
                    // Lookup descriptors name all six properties through the same constants, each
                    // with its own "Lookup__" caption resource key.
                    ID = 0L,
#line 95 "Classes/MetadataObject.ubs"
                    Name = idPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__ID"),
#line 96 "Classes/MetadataObject.ubs"
                    Comments = null,
                },
                new LookupPropertyDescriptor
                {
#line 98 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 99 "Classes/MetadataObject.ubs"
                    Name = typeIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__TypeID"),
#line 100 "Classes/MetadataObject.ubs"
                    Comments = null,
                },
                new LookupPropertyDescriptor
                {
#line 102 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 103 "Classes/MetadataObject.ubs"
                    Name = parentIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__ParentID"),
#line 104 "Classes/MetadataObject.ubs"
                    Comments = null,
                },
                new LookupPropertyDescriptor
                {
#line 106 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 107 "Classes/MetadataObject.ubs"
                    Name = versionIDPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__VersionID"),
#line 108 "Classes/MetadataObject.ubs"
                    Comments = null,
                },
                new LookupPropertyDescriptor
                {
#line 110 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 111 "Classes/MetadataObject.ubs"
                    Name = deletedPropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__Deleted"),
#line 112 "Classes/MetadataObject.ubs"
                    Comments = null,
                },
                new LookupPropertyDescriptor
                {
#line 114 "Classes/MetadataObject.ubs"
                    ID = 0L,
#line 115 "Classes/MetadataObject.ubs"
                    Name = namePropertyName,
                    Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__Name"),
#line 116 "Classes/MetadataObject.ubs"
                    Comments = null,
                },
            },

        };
        // Nothing is cached; the next read builds everything again.
        return descriptor;
    }
}

/// <summary>
/// Descriptor lookup by numeric ID, exported under the "DescriptorLocator" contract. It answers
/// only for 148, building a descriptor with the same content as StaticClassDescriptor, and returns
/// null for any other ID instead of throwing.
/// </summary>
[System.ComponentModel.Composition.Export("DescriptorLocator")]
private static IBaseDescriptor GetDescriptorByID(long id)
{
    switch (id)
    {
        case 148L:
        {
            // Written out separately from StaticClassDescriptor with the same values field for
            // field, so an edit to one must be repeated in the other to keep both answers
            // identical.
            var descriptor = new DictionaryDescriptor
            {
                ID = 148L,
                Name = "MetadataObject",
                Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject"),
                Type = typeof(MetadataObject),
                ImplementedInterfaces = new List<string>
                {
                    "IDictionaryRecord",
                },
                TableName = "KERNEL.OBJECTS",
                MapObjectName = "KERNEL.VOBJECTS_WITH_NAMES",
                SequenceName = "KERNEL.OBJECTS_SEQ",
                Comments = "Metadata objects.",
                Guid = new Guid("e4e38c9c-5cdf-52f8-87bb-e2fd4004e6a9"),
                DisplayFormat = "{ID}, {Name}, {Deleted}, {ParentID}, {TypeID}, {VersionID}",
                IsCached = false,
                IsSmall = false,
                IsKernel = true,
                TransparentTranslation = false,
                NotificationEnabled = false,
                DefaultSearchProperty = "Name",
                ParentProperty = "ParentID",
                FilterProperties = new List<string>
                {
                    idPropertyName,
                    typeIDPropertyName,
                    parentIDPropertyName,
                    versionIDPropertyName,
                    deletedPropertyName,
                    namePropertyName,
                },
                IconName = null,
                LargeIconName = null,
                Icon = null,
                LargeIcon = null,

                Properties = new List<DictionaryPropertyDescriptor>
                {
                    new DictionaryPropertyDescriptor
                    {
#line 32 "Classes/MetadataObject.ubs"
                        // The same six column descriptors as in StaticClassDescriptor, with TypeID
                        // again the only one defaulting to "-1".
                        ID = 0L,
#line 33 "Classes/MetadataObject.ubs"
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_ID"),
#line 34 "Classes/MetadataObject.ubs"
                        Type = PropertyTypes.Integer,
                        ColumnName = "ID",
                        DefaultValue = String.Empty,
#line 35 "Classes/MetadataObject.ubs"
                        Comments = "Identity.",
#line 36 "Classes/MetadataObject.ubs"
                        StringSize = 0,
#line 37 "Classes/MetadataObject.ubs"
                        IsRequired = true,
#line 38 "Classes/MetadataObject.ubs"
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
#line 40 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 41 "Classes/MetadataObject.ubs"
                        Name = typeIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_TypeID"),
#line 42 "Classes/MetadataObject.ubs"
                        Type = PropertyTypes.Integer,
                        ColumnName = "TYPE_ID",
                        DefaultValue = "-1",
#line 43 "Classes/MetadataObject.ubs"
                        Comments = "Object type identity.",
#line 44 "Classes/MetadataObject.ubs"
                        StringSize = 0,
#line 45 "Classes/MetadataObject.ubs"
                        IsRequired = true,
#line 46 "Classes/MetadataObject.ubs"
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
#line 48 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 49 "Classes/MetadataObject.ubs"
                        Name = parentIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_ParentID"),
#line 50 "Classes/MetadataObject.ubs"
                        Type = PropertyTypes.Integer,
                        ColumnName = "PARENT_ID",
                        DefaultValue = String.Empty,
#line 51 "Classes/MetadataObject.ubs"
                        Comments = "Parent object identity.",
#line 52 "Classes/MetadataObject.ubs"
                        StringSize = 0,
#line 53 "Classes/MetadataObject.ubs"
                        IsRequired = false,
#line 54 "Classes/MetadataObject.ubs"
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
#line 56 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 57 "Classes/MetadataObject.ubs"
                        Name = versionIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_VersionID"),
#line 58 "Classes/MetadataObject.ubs"
                        Type = PropertyTypes.Integer,
                        ColumnName = "VERSION_ID",
                        DefaultValue = String.Empty,
#line 59 "Classes/MetadataObject.ubs"
                        Comments = "Last version.",
#line 60 "Classes/MetadataObject.ubs"
                        StringSize = 0,
#line 61 "Classes/MetadataObject.ubs"
                        IsRequired = false,
#line 62 "Classes/MetadataObject.ubs"
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
#line 64 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 65 "Classes/MetadataObject.ubs"
                        Name = deletedPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Deleted"),
#line 66 "Classes/MetadataObject.ubs"
                        Type = PropertyTypes.Boolean,
                        ColumnName = "DELETED",
                        DefaultValue = String.Empty,
#line 67 "Classes/MetadataObject.ubs"
                        Comments = "Deleted.",
#line 68 "Classes/MetadataObject.ubs"
                        StringSize = 0,
#line 69 "Classes/MetadataObject.ubs"
                        IsRequired = false,
#line 70 "Classes/MetadataObject.ubs"
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
#line 72 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 73 "Classes/MetadataObject.ubs"
                        Name = namePropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Name"),
#line 74 "Classes/MetadataObject.ubs"
                        Type = PropertyTypes.String,
                        ColumnName = "NAME",
                        DefaultValue = String.Empty,
#line 75 "Classes/MetadataObject.ubs"
                        Comments = "Name.",
#line 76 "Classes/MetadataObject.ubs"
                        StringSize = 0,
#line 77 "Classes/MetadataObject.ubs"
                        IsRequired = false,
#line 78 "Classes/MetadataObject.ubs"
                        IsTranslatable = false,
                    },
                },

                References = new List<DictionaryReferenceDescriptor>
                {
                    new DictionaryReferenceDescriptor
                    {
#line 82 "Classes/MetadataObject.ubs"
                        // The Parent reference resolves lazily to StaticClassDescriptor, not to
                        // this method, so both routes lead to the same description of the parent
                        // class.
                        ID = 0L,
#line 83 "Classes/MetadataObject.ubs"
                        Name = "ObjectType",
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_ObjectType"),
#line 84 "Classes/MetadataObject.ubs"
                        Type = "ObjectType",
                        ThisKey = "TypeID",
#line 85 "Classes/MetadataObject.ubs"
                        Comments = "Object type.",
                        GetClassDescriptor = () => Ultima.Metadata.ObjectType.StaticClassDescriptor,
                    },
                    new DictionaryReferenceDescriptor
                    {
#line 87 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 88 "Classes/MetadataObject.ubs"
                        Name = "Parent",
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Parent"),
#line 89 "Classes/MetadataObject.ubs"
                        Type = "MetadataObject",
                        ThisKey = "ParentID",
#line 90 "Classes/MetadataObject.ubs"
                        Comments = "Parent object.",
                        GetClassDescriptor = () => StaticClassDescriptor,
                    },
                },

                LookupProperties = new List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
#line 94 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 95 "Classes/MetadataObject.ubs"
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__ID"),
#line 96 "Classes/MetadataObject.ubs"
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
#line 98 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 99 "Classes/MetadataObject.ubs"
                        Name = typeIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__TypeID"),
#line 100 "Classes/MetadataObject.ubs"
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
#line 102 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 103 "Classes/MetadataObject.ubs"
                        Name = parentIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__ParentID"),
#line 104 "Classes/MetadataObject.ubs"
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
#line 106 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 107 "Classes/MetadataObject.ubs"
                        Name = versionIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__VersionID"),
#line 108 "Classes/MetadataObject.ubs"
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
#line 110 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 111 "Classes/MetadataObject.ubs"
                        Name = deletedPropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__Deleted"),
#line 112 "Classes/MetadataObject.ubs"
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
#line 114 "Classes/MetadataObject.ubs"
                        ID = 0L,
#line 115 "Classes/MetadataObject.ubs"
                        Name = namePropertyName,
                        Caption = ResourceHelper.GetString(typeof(MetadataObject).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataObject_Lookup__Name"),
#line 116 "Classes/MetadataObject.ubs"
                        Comments = null,
                    },
                },

            };
            return descriptor;
        }

        // Any ID other than 148, including 0 and negatives, yields null.
        default:
            return null;
    }
}

#endregion

    /// <summary>
    /// Renders ValueDisplayFormat against this object. A FormatException, which the returned text
    /// ties to a placeholder naming no property, is written to the trace listeners and replaced by
    /// a readable error string, so ToString does not throw for that case; other exception types are
    /// not caught.
    /// </summary>
    public override string ToString()
    {
        try
        {
            // FormatWith receives the format string and this object; each braced name in the
            // string is one of the public properties.
            return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
        }
        catch (FormatException ex)
        {
            Trace.WriteLine(ex.ToString());
            return "MetadataObject.DisplayFormat references a property that doesn't exist. " + ex.Message;
        }
    }

#region Class MetadataObject
    #region MOBJECTS:METADATA:PROPERTY_COLLECTION:OBJECT_TYPE
    /// <summary>
    /// Navigation to the object type, joined by the Association attribute from TypeID to the other
    /// side's ID. Assigning it changes neither TypeID nor change tracking and raises no event.
    /// </summary>
    private ObjectType objectType;

    [LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject_ObjectType")]
    [Association(IsForeignKey = true, ThisKey = "TypeID", OtherKey = "ID")]
    public ObjectType ObjectType
    {
    get { return objectType; }
    set { objectType = value; }
    }
    #endregion
    #region MOBJECTS:METADATA:PROPERTY_COLLECTION:PARENT
    /// <summary>
    /// Self-reference to the parent row through ParentID. Like ObjectType it is a plain field
    /// outside change tracking, equality and hashing, though it is serialized.
    /// </summary>
    private MetadataObject parent;

    [LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject_Parent")]
    [Association(IsForeignKey = true, ThisKey = "ParentID", OtherKey = "ID")]
    public MetadataObject Parent
    {
    get { return parent; }
    set { parent = value; }
    }
    #endregion
#endregion
    
/// <summary>
/// Primary key column. The setter compares first, so assigning the current value raises nothing;
/// otherwise PropertyChanging fires before the write and PropertyChanged after it. With ID 7,
/// setting 7 raises no event, and setting 8 raises Changing while ID is still 7, then Changed once
/// it is 8.
/// </summary>
[LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject_ID")]
[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
[Browsable(true)]
public long ID
{
    get {  return this.idValue.Value; }
    set
    {
	
        // NotEqualsTo is EditableValue's own comparison with the current value; only a differing
        // value goes on to notify and write.
        if (this.idValue.NotEqualsTo(value))
        {
            OnPropertyChanging(idPropertyChangingArgs);
            this.idValue.Value = value;
            OnPropertyChanged(idPropertyChangedArgs);
            }
        }
    }

/// <summary>
/// Reports only the ID field's own change flag; the object-wide IsChanged ORs this with the other
/// five.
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

/// <summary>
/// Required type key, seeded with -1 by the parameterless constructor; the setter follows the ID
/// pattern.
/// </summary>
[LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject_TypeID")]
[Column(Name = "TYPE_ID", CanBeNull = false)]
[Browsable(true)]
public long TypeID
{
    get {  return this.typeIDValue.Value; }
    set
    {
	
        if (this.typeIDValue.NotEqualsTo(value))
        {
            OnPropertyChanging(typeIDPropertyChangingArgs);
            this.typeIDValue.Value = value;
            OnPropertyChanged(typeIDPropertyChangedArgs);
            }
        }
    }

[EditorBrowsable(EditorBrowsableState.Advanced)]
[Browsable(false)]
public bool IsTypeIDChanged
{
    get
    {
        return this.typeIDValue.IsChanged;
    }
}

/// <summary>
/// Nullable parent key joined by the Parent association; null is a legal value, and the setter
/// follows the ID pattern.
/// </summary>
[LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject_ParentID")]
[Column(Name = "PARENT_ID", CanBeNull = true)]
[Browsable(true)]
public long? ParentID
{
    get {  return this.parentIDValue.Value; }
    set
    {
	
        if (this.parentIDValue.NotEqualsTo(value))
        {
            OnPropertyChanging(parentIDPropertyChangingArgs);
            this.parentIDValue.Value = value;
            OnPropertyChanged(parentIDPropertyChangedArgs);
            }
        }
    }

[EditorBrowsable(EditorBrowsableState.Advanced)]
[Browsable(false)]
public bool IsParentIDChanged
{
    get
    {
        return this.parentIDValue.IsChanged;
    }
}

/// <summary>
/// Nullable version key; same compare, notify, write, notify setter as ID.
/// </summary>
[LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject_VersionID")]
[Column(Name = "VERSION_ID", CanBeNull = true)]
[Browsable(true)]
public long? VersionID
{
    get {  return this.versionIDValue.Value; }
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

[EditorBrowsable(EditorBrowsableState.Advanced)]
[Browsable(false)]
public bool IsVersionIDChanged
{
    get
    {
        return this.versionIDValue.IsChanged;
    }
}

/// <summary>
/// Boolean column; same setter pattern as ID.
/// </summary>
[LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject_Deleted")]
[Column(Name = "DELETED", CanBeNull = true)]
[Browsable(true)]
public bool Deleted
{
    get {  return this.deletedValue.Value; }
    set
    {
	
        if (this.deletedValue.NotEqualsTo(value))
        {
            OnPropertyChanging(deletedPropertyChangingArgs);
            this.deletedValue.Value = value;
            OnPropertyChanged(deletedPropertyChangedArgs);
            }
        }
    }

[EditorBrowsable(EditorBrowsableState.Advanced)]
[Browsable(false)]
public bool IsDeletedChanged
{
    get
    {
        return this.deletedValue.IsChanged;
    }
}

/// <summary>
/// Name column, also named as the descriptor's DefaultSearchProperty; null is accepted both here
/// and through the indexer.
/// </summary>
[LocalizedDisplayName(typeof(MetadataObject), "Ultima.Metadata.Classes.Resources", "MetadataObject_Name")]
[Column(Name = "NAME", CanBeNull = true)]
[Browsable(true)]
public string Name
{
    get {  return this.nameValue.Value; }
    set
    {
	
        if (this.nameValue.NotEqualsTo(value))
        {
            OnPropertyChanging(namePropertyChangingArgs);
            this.nameValue.Value = value;
            OnPropertyChanged(namePropertyChangedArgs);
            }
        }
    }

[EditorBrowsable(EditorBrowsableState.Advanced)]
[Browsable(false)]
public bool IsNameChanged
{
    get
    {
        return this.nameValue.IsChanged;
    }
}


#region Link table and dictionary support

#region MOBJECTS:METADATA:LINKTABLES
/// <summary>
/// Link-table store required by IDictionaryRecord, created on first access and reused afterwards,
/// with GetLinkTable and SetLinkTable as its read and write delegates.
/// </summary>
IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
{
    get { return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
}

private KeyValueStore<string, ILinkTable> linkTableStore;

/// <summary>
/// The switch has no named case, so every link-table name, null included, throws
/// ArgumentOutOfRangeException: this record exposes no link tables through the store.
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
/// Like SetLinkTable, every name is out of range and throws.
/// </summary>
private ILinkTable GetLinkTable(string linkTableName)
    {
        switch (linkTableName)
        {
            
            default:
                throw new ArgumentOutOfRangeException("linkTableName");
        }
    }
#endregion

#region MOBJECTS:METADATA:DICTIONARYTABLES
/// <summary>
/// Dictionary-list store, created on first access like the link-table store and backed by the two
/// methods below.
/// </summary>
IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
{
    get { return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
}

private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

/// <summary>
/// No dictionary tables are defined, so every name, null included, throws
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
/// Same as SetDictionaryTable: every requested name throws.
/// </summary>
private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
    {
        switch (dictionaryTableName)
        {
            
            default:
                throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
    }
#endregion

#endregion
}

}
