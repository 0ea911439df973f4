/*
 * Holds one user comment row with a numeric identity, a language identity, a referenced object
 * identity and a text. Each value sits in an EditableValue that tracks its own change state, and
 * the record-level edit and change checks forward to all four in turn. Every property setter
 * compares first and raises PropertyChanging and PropertyChanged only around a real change. The
 * rest of the class exposes the same record in other forms: custom ISerializable data, a copy
 * constructor used by Clone, string-keyed access and a descriptor object exported under two MEF
 * contract names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Extensions;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// The class lists only IDictionaryRecord, yet it explicitly implements ICloneable,
    /// ISerializable and IEntity members, so IDictionaryRecord must bring those interfaces in. The
    /// Table attribute maps LINQ to SQL onto the view name, which equals the descriptor's
    /// MapObjectName, not its TableName.
    /// </summary>
    [global::System.Serializable]
    [Ultima.Localization.LocalizedDisplayName(typeof(Ultima.Metadata.MetadataUserComment), "Ultima.Metadata.Classes.Resources", "MetadataUserComment")]
    [Table(Name = "KERNEL.VMETADATA_USER_COMMENTS")]
    public class MetadataUserComment: IDictionaryRecord
    {
        #region Field Names

        /// <summary>
        /// These four names are the only keys the indexer and IsPropertyChanged accept, and the
        /// property names in change events. They are property names, not column names: "LanguageID"
        /// is accepted, while its column "LANG_ID" is rejected.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string languageIDPropertyName = "LanguageID";
        private const string refObjectIDPropertyName = "RefObjectID";
        private const string textPropertyName = "Text";

        /// <summary>
        /// ToString uses this pattern, and both descriptor builders use it as DisplayFormat. Each
        /// braced token names a property of this class.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {LanguageID}, {RefObjectID}, {Text}";

        #endregion Field Names

        #region Private Fields

        /// <summary>
        /// Each EditableValue holds a field's current value and its change state. The IsXChanged
        /// checkers, IsChanged, the edit methods and Equals all delegate to these four objects.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<long> languageIDValue;
        private EditableValue<long> refObjectIDValue;
        private EditableValue<string> textValue;

        #region Saved and Initialized Fields

        /// <summary>
        /// This flag is exposed only through Saved and serialized under "S". It plays no part in
        /// IsChanged or Equals, and the copy constructor leaves it false.
        /// </summary>
        private bool saved;
        /// <summary>
        /// Reachable only through the explicit IEntity.Initialized member and serialized under "I".
        /// Like saved, the copy constructor does not carry it over.
        /// </summary>
        private bool initialized;

        #endregion Saved and Initialized Fields

        #endregion Private Fields


        #region Public Properties

        [Browsable(true)]
        [LocalizedDisplayName(typeof(MetadataUserComment), "Ultima.Metadata.Classes.Resources", "MetadataUserComment_ID")]
        [global::System.Data.Linq.Mapping.Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        public long ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // Assigning the value the field already holds raises no event and leaves the
                // field's change state alone. For example, setting ID to 5 when it is already 5
                // does nothing.
                if (idValue.NotEqualsTo(value))
                {
                    // Changing fires before the store and Changed after it, so handlers see the
                    // old value first and then the new one.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        [Browsable(true)]
        [LocalizedDisplayName(typeof(MetadataUserComment), "Ultima.Metadata.Classes.Resources", "MetadataUserComment_LanguageID")]
        [global::System.Data.Linq.Mapping.Column(Name = "LANG_ID", CanBeNull = false)]
        public long LanguageID
        {
            get
            {
                return languageIDValue.Value;
            }
            set
            {
                // Until assigned, LanguageID reads -1 (see the constructor). Setting it does not
                // touch the Language reference, and setting Language does not touch it.
                if (languageIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(languageIDPropertyChangingArgs);
                    languageIDValue.Value = value;
                    OnPropertyChanged(languageIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Reference object ID.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(MetadataUserComment), "Ultima.Metadata.Classes.Resources", "MetadataUserComment_RefObjectID")]
        [global::System.Data.Linq.Mapping.Column(Name = "REF_OBJ_ID", CanBeNull = false)]
        public long RefObjectID
        {
            get
            {
                return refObjectIDValue.Value;
            }
            set
            {
                // Same compare-then-notify rule as ID. No range or existence check is made on the
                // referenced identity.
                if (refObjectIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(refObjectIDPropertyChangingArgs);
                    refObjectIDValue.Value = value;
                    OnPropertyChanged(refObjectIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Comments.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(typeof(MetadataUserComment), "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Text")]
        [global::System.Data.Linq.Mapping.Column(Name = "TEXT", CanBeNull = false)]
        public string Text
        {
            get
            {
                return textValue.Value;
            }
            set
            {
                // The string comparison is left to EditableValue.NotEqualsTo. The event order
                // matches the numeric setters.
                if (textValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(textPropertyChangingArgs);
                    textValue.Value = value;
                    OnPropertyChanged(textPropertyChangedArgs);
                }
            }
        }

        #region References

        /// <summary>
        /// This is a plain auto-property with no change tracking or events. The association ties
        /// LanguageID to Language.ID, and this value is serialized separately under "Language".
        /// </summary>
        [LocalizedDisplayName(typeof(MetadataUserComment), "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Language")]
        [global::System.Data.Linq.Mapping.Association(IsForeignKey = true, OtherKey = "ID", ThisKey = "LanguageID")]
        public Language Language { get; set; }

        #endregion References

        #region Checkers

        /// <summary>
        /// The checkers read each EditableValue's own flag, so what counts as changed is decided
        /// there. IsPropertyChanged dispatches to these four by name.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                return idValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLanguageIDChanged
        {
            get
            {
                return languageIDValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRefObjectIDChanged
        {
            get
            {
                return refObjectIDValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsTextChanged
        {
            get
            {
                return textValue.IsChanged;
            }
        }

        #endregion Checkers

        #endregion Public Properties

        #region Construction

        /// <summary>
        /// Every field gets a fresh EditableValue, so a new record never shares change state with
        /// another.
        /// </summary>
        public MetadataUserComment()
        {
            #region Initialize editable properties

            idValue = new EditableValue<long>();
            // The -1 start for LanguageID matches the "-1" DefaultValue in the descriptor. The
            // other three use EditableValue's parameterless default.
            languageIDValue = new EditableValue<long>(-1);
            refObjectIDValue = new EditableValue<long>();
            textValue = new EditableValue<string>();

            #endregion Initialize editable properties

        }

        /// <summary>
        /// Chaining to this() first means a null argument still yields a fully built default
        /// record.
        /// </summary>
        public MetadataUserComment(MetadataUserComment other): this()
        {
            if (other != null)
            {
                #region Copy editable values

                // Each field gets a new EditableValue built from the source's, so later edits on
                // either record go through separate wrapper objects. Saved, Initialized, Language
                // and event handlers are not copied.
                idValue = new EditableValue<long>(other.idValue);
                languageIDValue = new EditableValue<long>(other.languageIDValue);
                refObjectIDValue = new EditableValue<long>(other.refObjectIDValue);
                textValue = new EditableValue<string>(other.textValue);

                #endregion Copy editable values

            }
        }

        #endregion Construction

        #region Serialization

        /// <summary>
        /// This constructor does not chain to this(), so every field must be assigned here. A field
        /// added later must be read here and written in GetObjectData.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected MetadataUserComment(SerializationInfo info, StreamingContext context)
        {
            // The "S" and "I" keys must match the keys GetObjectData writes.
            saved = info.GetBoolean("S");

            initialized = info.GetBoolean("I");

            #region De-serialize Editable Values

            // Each field passes its own index (0 to 3) in the StreamingContext. The same field
            // must use the same index in GetObjectData, or the value stored for one field would be
            // read back into another.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            languageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            refObjectIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
            textValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));

            #endregion De-serialize Editable Values

            #region De-serialize referenced values

            // A null Language written by GetObjectData is read back as null.
            Language = (Language)info.GetValue("Language", typeof(Language));
            #endregion De-serialize referenced values
        }

        /// <summary>
        /// The explicit implementation makes this reachable only through ISerializable, which is
        /// how formatters call it. The write order here mirrors the read order in the deserializing
        /// constructor.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", saved);

            info.AddValue("I", initialized);

            #region Serialize Editable Values

            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            languageIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            refObjectIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            textValue.GetObjectData(info, new StreamingContext(context.State, 3));

            #endregion Serialize Editable Values

            #region Serialize referenced values

            info.AddValue("Language", Language);
            #endregion Serialize referenced values
        }

        #endregion Serialization

        #region Copy

        /// <summary>
        /// Delegates to the copy constructor, so the clone carries the four tracked values but not
        /// Saved, Initialized or Language.
        /// </summary>
        Object ICloneable.Clone()
        {
            return new MetadataUserComment(this);
        }

        #endregion Copy

        #region Editing

        #region Accept, Reject changes
        
        /// <summary>
        /// Each field returns to its accepted state, as EditableValue defines it. Listeners get one
        /// pair of events, not one pair per field.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // With no field changed, nothing is reverted and no event fires.
            if (IsChanged)
            {
                // A null property name tells INotifyPropertyChanging and INotifyPropertyChanged
                // listeners that any property may differ, so bound views refresh every value.
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                languageIDValue.RejectChanges();
                refObjectIDValue.RejectChanges();
                textValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Makes the current values the new baseline, so IsChanged becomes false afterwards as far
        /// as each EditableValue reports. Like RejectChanges, it raises one event pair and only
        /// when something changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (IsChanged)
            {

                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                languageIDValue.AcceptChanges();
                refObjectIDValue.AcceptChanges();
                textValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Short-circuits on the first changed field. Language, Saved and Initialized are not
        /// considered.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                return idValue.IsChanged || languageIDValue.IsChanged || refObjectIDValue.IsChanged || textValue.IsChanged;
            }
        }

        /// <summary>
        /// Forwards to each field in a fixed order. Unlike Accept and Reject, it raises no events
        /// and has no IsChanged guard.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            idValue.BeginEdit();
            languageIDValue.BeginEdit();
            refObjectIDValue.BeginEdit();
            textValue.BeginEdit();
        }

        /// <summary>
        /// No PropertyChanging or PropertyChanged is raised here, even if values revert, so bound
        /// listeners are not told by this method.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            languageIDValue.CancelEdit();
            refObjectIDValue.CancelEdit();
            textValue.CancelEdit();
        }

        /// <summary>
        /// Closes the edit on all four fields and raises no events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            languageIDValue.EndEdit();
            refObjectIDValue.EndEdit();
            textValue.EndEdit();
    	}

        #endregion Accept, Reject changes

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check lets the record raise notifications with no subscriber attached.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        /// <summary>
        /// One shared, immutable args instance per property is reused for every notification, so
        /// raising an event allocates nothing.
        /// </summary>
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
        private static PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs(languageIDPropertyName);
        private static PropertyChangedEventArgs refObjectIDPropertyChangedArgs = new PropertyChangedEventArgs(refObjectIDPropertyName);
        private static PropertyChangedEventArgs textPropertyChangedArgs = new PropertyChangedEventArgs(textPropertyName);
        // An empty changed args to indicate that an unspecified property has changed.
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        #endregion INotifyPropertyChanged

        #region INotifyPropertyChanging

        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Mirrors OnPropertyChanged for the changing event.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
                PropertyChanging(this, args);
        }

        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs(languageIDPropertyName);
        private static PropertyChangingEventArgs refObjectIDPropertyChangingArgs = new PropertyChangingEventArgs(refObjectIDPropertyName);
        private static PropertyChangingEventArgs textPropertyChangingArgs = new PropertyChangingEventArgs(textPropertyName);
        // An empty changing args to indicate that an unspecified property has changed.
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);

        #endregion INotifyPropertyChanging

        #region Initialize, Saved

        /// <summary>
        /// A plain flag with no event. The tracked values neither set nor read it.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get
            {
                return this.saved;
            }

            set
            {
                this.saved = value;
            }
        }

        /// <summary>
        /// Explicit, so the flag is visible only through an IEntity reference.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            get
            {
                return initialized;
            }

            set
            {
                initialized = value;
            }
        }

        #endregion Initialize, Saved


        #endregion Editing

        #region Index Property Accessors

        /// <summary>
        /// Goes through name-based dispatch. Unknown names throw ArgumentOutOfRangeException on
        /// read and on write.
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
        /// The match is exact and case-sensitive against the constants. "Text" returns
        /// IsTextChanged, while "text" or "TEXT" throws.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case languageIDPropertyName:
                    return IsLanguageIDChanged;
                case refObjectIDPropertyName:
                    return IsRefObjectIDChanged;
                case textPropertyName:
                    return IsTextChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Returns the raw value, so the three numeric fields come back as boxed long.
        /// </summary>
        private Object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return idValue.Value;
                case languageIDPropertyName:
                    return languageIDValue.Value;
                case refObjectIDPropertyName:
                    return refObjectIDValue.Value;
                case textPropertyName:
                    return textValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Writes straight into the EditableValue without the setter's compare, so no
        /// PropertyChanging or PropertyChanged is raised.
        /// </summary>
        private void SetPropertyValue(string propertyName, Object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // Unboxing requires a boxed long. A boxed int such as (object)5 fails the cast
                    // with InvalidCastException, even though 5L would work.
                    idValue.Value = (long)value;
                    break;
                case languageIDPropertyName:
                    languageIDValue.Value = (long)value;
                    break;
                case refObjectIDPropertyName:
                    refObjectIDValue.Value = (long)value;
                    break;
                case textPropertyName:
                    textValue.Value = (string)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion Index Property Accessors

        #region IEquatable

        /// <summary>
        /// Any object that is not a MetadataUserComment, including null, turns into null through
        /// the as cast and so compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as MetadataUserComment);
        }

        /// <summary>
        /// All four fields must match. Language, Saved and Initialized are ignored.
        /// </summary>
        public bool Equals(MetadataUserComment other)
        {
            if (other == null)
            {
                return false;
            }
            // Compares the EditableValue objects themselves, so EditableValue.Equals decides
            // whether change state counts as well as the current value.
            if (!other.idValue.Equals(idValue))
            {
                return false;
            }
            if (!other.languageIDValue.Equals(languageIDValue))
            {
                return false;
            }
            if (!other.refObjectIDValue.Equals(refObjectIDValue))
            {
                return false;
            }
            if (!other.textValue.Equals(textValue))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// XORs the four field hashes with a fixed seed. It is built from the same four objects
        /// Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743 ^ idValue.GetHashCode() ^ languageIDValue.GetHashCode() ^ refObjectIDValue.GetHashCode() ^ textValue.GetHashCode();
        }

        #endregion IEquatable

        #region Class Descriptor

        /// <summary>
        /// Returns the static descriptor, so each call builds a new DictionaryDescriptor instance.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                return StaticClassDescriptor;
            }
        }
        #region Static Class Descriptor

        /// <summary>
        /// Exported to MEF under "AllDescriptors". The getter builds a new object on every access
        /// and fetches captions from resources at that moment.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // ID 151 is the same number GetDescriptorByID answers to. TableName and
                // MapObjectName differ, and the Table attribute uses MapObjectName.
                var result = new DictionaryDescriptor
                {
                    ID = 151,
                    Name = "MetadataUserComment",
                    Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment"),
                    Type = typeof(MetadataUserComment),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.METADATA_USER_COMMENTS",
                    MapObjectName = "KERNEL.VMETADATA_USER_COMMENTS",
                    SequenceName = "KERNEL.OBJECTS_SEQ", 
                    Comments = @"Metadata user comments.",
                    Guid = new Guid("43837ec7-6f3d-6c9f-0e93-4c1cb7684811"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = "Text",
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string> 
                    { 
                        "ID", "LanguageID", "RefObjectID", "Text"
                     },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        
                        new DictionaryPropertyDescriptor
                        {
                            // Each property descriptor pairs a property name with its column, for
                            // example LanguageID with LANG_ID. Only LanguageID has a non-empty
                            // DefaultValue, and its "-1" matches the constructor.
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_ID"),
                            Type = PropertyTypes.Int, ColumnName = "ID",
                            DefaultValue = @"", Comments = @"Identity.",
                            StringSize = 0, IsRequired = true, 
                            IsTranslatable = false
                            },
                        
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "LanguageID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_LanguageID"),
                            Type = PropertyTypes.Int, ColumnName = "LANG_ID",
                            DefaultValue = @"-1", Comments = @"Language identity.",
                            StringSize = 0, IsRequired = true, 
                            IsTranslatable = false
                            },
                        
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "RefObjectID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_RefObjectID"),
                            Type = PropertyTypes.Int, ColumnName = "REF_OBJ_ID",
                            DefaultValue = @"", Comments = @"Reference object ID.",
                            StringSize = 0, IsRequired = true, 
                            IsTranslatable = false
                            },
                        
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "Text",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Text"),
                            Type = PropertyTypes.String, ColumnName = "TEXT",
                            DefaultValue = @"", Comments = @"Comments.",
                            StringSize = 0, IsRequired = true, 
                            IsTranslatable = false
                            }
                    },
                    References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            // The lambda defers building Language's descriptor until
                            // GetClassDescriptor is invoked.
                            ID = 0,
                            Name = "Language",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Language"),
                            Type = "Language", ThisKey = "LanguageID",
                            Comments = @"Language.",
                            GetClassDescriptor = () => Language.StaticClassDescriptor,
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            // Lookup captions use separate "Lookup__" resource keys, distinct from
                            // the property captions above.
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Lookup__ID"),
                            Comments = null                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "LanguageID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Lookup__LanguageID"),
                            Comments = null                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "RefObjectID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Lookup__RefObjectID"),
                            Comments = null                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "Text",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Lookup__Text"),
                            Comments = null                        }
                    }
                };

                // The result is not cached, so callers that compare descriptors by reference see a
                // different instance each time.
                return result;
            }
        }

        /// <summary>
        /// Exported under "DescriptorLocator" as a method, so a MEF consumer can ask for a
        /// descriptor by numeric ID.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 151:
                {
                // This literal duplicates the StaticClassDescriptor body field for field. A change
                // to one must be mirrored in the other, or lookups by ID and by type will
                // disagree.
                var result = new DictionaryDescriptor
                {
                    ID = 151,
                    Name = "MetadataUserComment",
                    Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment"),
                    Type = typeof(MetadataUserComment),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.METADATA_USER_COMMENTS",
                    MapObjectName = "KERNEL.VMETADATA_USER_COMMENTS",
                    SequenceName = "KERNEL.OBJECTS_SEQ", 
                    Comments = @"Metadata user comments.",
                    Guid = new Guid("43837ec7-6f3d-6c9f-0e93-4c1cb7684811"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = "Text",
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string> 
                    { 
                        "ID", "LanguageID", "RefObjectID", "Text"
                     },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_ID"),
                            Type = PropertyTypes.Int, ColumnName = "ID",
                            DefaultValue = @"", Comments = @"Identity.",
                            StringSize = 0, IsRequired = true, 
                            IsTranslatable = false
                            },
                        
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "LanguageID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_LanguageID"),
                            Type = PropertyTypes.Int, ColumnName = "LANG_ID",
                            DefaultValue = @"-1", Comments = @"Language identity.",
                            StringSize = 0, IsRequired = true, 
                            IsTranslatable = false
                            },
                        
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "RefObjectID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_RefObjectID"),
                            Type = PropertyTypes.Int, ColumnName = "REF_OBJ_ID",
                            DefaultValue = @"", Comments = @"Reference object ID.",
                            StringSize = 0, IsRequired = true, 
                            IsTranslatable = false
                            },
                        
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = "Text",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Text"),
                            Type = PropertyTypes.String, ColumnName = "TEXT",
                            DefaultValue = @"", Comments = @"Comments.",
                            StringSize = 0, IsRequired = true, 
                            IsTranslatable = false
                            }
                    },
                    References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "Language",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Language"),
                            Type = "Language", ThisKey = "LanguageID",
                            Comments = @"Language.",
                            GetClassDescriptor = () => Language.StaticClassDescriptor,
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "ID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Lookup__ID"),
                            Comments = null                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "LanguageID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Lookup__LanguageID"),
                            Comments = null                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "RefObjectID",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Lookup__RefObjectID"),
                            Comments = null                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = "Text",
                            Caption = ResourceHelper.GetString(typeof(MetadataUserComment).Assembly, "Ultima.Metadata.Classes.Resources", "MetadataUserComment_Lookup__Text"),
                            Comments = null                        }
                    }
                };

                    return result;
                }
                // Any ID other than 151 returns null, not an exception, so callers must test the
                // result.
                default:
                    return null;
            }
        }

        #endregion Static Class Descriptor
        #endregion Class Descriptor

        #region Display Format

        /// <summary>
        /// FormatWith fills the braced property names from this record. With ID 5, LanguageID -1,
        /// RefObjectID 7 and Text abc, the result reads "5, -1, 7, abc".
        /// </summary>
        public override string ToString()
        {
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException e)
            {
                // A FormatException is traced and turned into a message string, so ToString never
                // throws it. Callers get readable text instead of an error.
                System.Diagnostics.Trace.WriteLine(e.ToString());
                return "MetadataUserComment.DisplayFormat references a property that doesn't exist. " + e.Message;
            }
        }
        #endregion Display Format

        #region IDictionaryRecord

        #region LinkTables

        /// <summary>
        /// Created on first access through IDictionaryRecord.LinkTables and reused afterwards.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;

        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store receives GetLinkTable and SetLinkTable as its read and write
                // delegates.
                return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        /// <summary>
        /// Throws for every name, so this record accepts no named link table.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Throws for every name, so reading any link table through the store fails.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        #endregion

        #region DictionaryLists

        /// <summary>
        /// Created lazily on first access of IDictionaryRecord.DictionaryLists, in the same way as
        /// the link table store.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        /// <summary>
        /// Throws for every name, so no dictionary list can be assigned to this record.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Throws for every name, so no dictionary list can be read from this record.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }
        #endregion DictionaryLists

        #endregion IDictionaryRecord
    }
}
