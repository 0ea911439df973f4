/*
 * Defines one localized-resource record with a numeric ID, a language ID and a text value, mapped
 * through LINQ to SQL attributes to KERNEL.VGENERATED_RESOURCES. Each value is held in an
 * EditableValue wrapper that tracks changes; the typed setters, the edit-cycle methods and the
 * accept and reject methods all act on the three wrappers together. PropertyChanging and
 * PropertyChanged are raised around each real change, and around bulk accepts and rejects. The
 * class also builds its own metadata descriptor, which MEF exports as "AllDescriptors" and finds
 * through "DescriptorLocator". It can be copied, cloned and serialized by hand through
 * ISerializable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using Ultima;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
    /// <summary>
    /// Metadata localized resources.
    /// </summary>
    [Serializable()]
    [Table(Name = "KERNEL.VGENERATED_RESOURCES")]
    [LocalizedDisplayName(typeof(GeneratedResource), "Ultima.Metadata.Classes.Resources", "GeneratedResource")]
    public class GeneratedResource : IDictionaryRecord, IBusinessObject, ISerializable, ICloneable, IRevertibleChangeTracking, INotifyPropertyChanged, INotifyPropertyChanging, IEquatable<GeneratedResource>
    {
        /// <summary>
        /// Each property has a name constant and a pair of event-argument objects. The constants
        /// are shared by the setters, the string-keyed switches and the descriptors. The argument
        /// objects are static, so each notification reuses one instance and allocates nothing.
        /// </summary>
        private const string idPropertyName = "ID";
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);

        [LocalizedDisplayName(typeof(GeneratedResource), "Ultima.Metadata.Classes.Resources", "GeneratedResource_ID")]
        [Browsable(true)]
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)] public long ID
        {
            // Returns the current value held by the wrapper, which may be an uncommitted edit.
            get { return idValue.Value; }
            set
            {
                // Only a real change raises events, so setting the same ID again leaves change
                // notifications and listeners untouched.
                if (idValue.NotEqualsTo(value))
                {
                    // The changing event is raised before the store and the changed event after
                    // it, so listeners see the old value first and the new one second.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        private const string languageIDPropertyName = "LanguageID";
        private static PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs(languageIDPropertyName);
        private static PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs(languageIDPropertyName);

        /// <summary>
        /// The Column attribute maps this property to LANG_ID, while the property name stays
        /// LanguageID. Both names appear again in the descriptor below and must stay in step with
        /// it.
        /// </summary>
        [LocalizedDisplayName(typeof(GeneratedResource), "Ultima.Metadata.Classes.Resources", "GeneratedResource_LanguageID")]
        [Browsable(true)]
        [Column(Name = "LANG_ID", CanBeNull = false)] public long LanguageID
        {
            get { return languageIDValue.Value; }
            set
            {
                // The same guard as the ID setter: events fire only when the wrapper reports a
                // different value.
                if (languageIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(languageIDPropertyChangingArgs);
                    languageIDValue.Value = value;
                    OnPropertyChanged(languageIDPropertyChangedArgs);
                }
            }
        }

        private const string localizedResourcePropertyName = "LocalizedResource";
        private static PropertyChangingEventArgs localizedResourcePropertyChangingArgs = new PropertyChangingEventArgs(localizedResourcePropertyName);
        private static PropertyChangedEventArgs localizedResourcePropertyChangedArgs = new PropertyChangedEventArgs(localizedResourcePropertyName);

        [LocalizedDisplayName(typeof(GeneratedResource), "Ultima.Metadata.Classes.Resources", "GeneratedResource_LocalizedResource")]
        [Column(Name = "LOCALIZED_RESOURCE", CanBeNull = false)]
        [Browsable(true)]
        public string LocalizedResource
        {
            // The getter returns the wrapper's current string, which may be an edit that has not
            // yet been accepted.
            get { return localizedResourceValue.Value; }
            set
            {
                // The string is compared through the wrapper rather than by reference, so whether
                // an equal string counts as a change is up to EditableValue<string>.
                if (localizedResourceValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(localizedResourcePropertyChangingArgs);
                    localizedResourceValue.Value = value;
                    OnPropertyChanged(localizedResourcePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// This format names ID and LanguageID and is used both by ToString and as the descriptors'
        /// DisplayFormat, so a rename here changes both.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {LanguageID}";

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            // Reports the change state of the ID wrapper alone. IsChanged combines all three
            // fields.
            get { return idValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLanguageIDChanged
        {
            get { return languageIDValue.IsChanged; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLocalizedResourceChanged
        {
            get { return localizedResourceValue.IsChanged; }
        }

        public GeneratedResource()
            : base()
        {
          // The fields start as the default of their wrapper type. The copy constructor runs this
          // first and then overwrites the fields.
          this.idValue = default(EditableValue<long>);
          this.languageIDValue = default(EditableValue<long>);
          this.localizedResourceValue = default(EditableValue<string>);
        }

        public GeneratedResource(GeneratedResource other)
            : this()
        {
            // A null source leaves the defaults set by the parameterless constructor, so copying
            // null gives a blank record rather than an exception.
            if (other != null)
            {
                idValue = new EditableValue<long>(other.idValue);
                languageIDValue = new EditableValue<long>(other.languageIDValue);
                localizedResourceValue = new EditableValue<string>(other.localizedResourceValue);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected GeneratedResource(SerializationInfo info, StreamingContext context)
        {
            // Runs during deserialization. It reads the flags under keys "S" and "I", then builds
            // each wrapper with additional-context numbers 0, 1 and 2. These must match what
            // GetObjectData writes, field for field, or values would load into the wrong
            // properties.
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
            languageIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 1));
            localizedResourceValue = new EditableValue<String>(info, new StreamingContext(context.State, 2));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the two flags first, then lets each wrapper add its own data, tagging them
            // with context numbers 0 for ID, 1 for LanguageID and 2 for LocalizedResource.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            languageIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            localizedResourceValue.GetObjectData(info, new StreamingContext(context.State, 2));
        }

        object ICloneable.Clone()
        {
            // Cloning goes through the copy constructor, so the clone gets new wrappers built from
            // this record's wrappers. Saved and Initialized are not carried over and stay false.
            return new GeneratedResource(this);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Nothing happens, and no events are raised, unless at least one field has changed.
            // The null-name events around the three resets tell binding listeners that every
            // property may have changed.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                languageIDValue.RejectChanges();
                localizedResourceValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Mirrors RejectChanges: each wrapper commits its current value, and one pair of
            // all-properties events brackets the three commits.
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                languageIDValue.AcceptChanges();
                localizedResourceValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            // True if any of the three wrappers reports a change. The accept and reject methods
            // use this as their guard.
            get { return idValue.IsChanged || languageIDValue.IsChanged || localizedResourceValue.IsChanged; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit on all three wrappers. Unlike the accept and reject methods, these
            // edit-cycle methods raise no events and have no IsChanged guard.
            idValue.BeginEdit();
            languageIDValue.BeginEdit();
            localizedResourceValue.BeginEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Cancels the pending edit on each wrapper in turn, with no notification.
            idValue.CancelEdit();
            languageIDValue.CancelEdit();
            localizedResourceValue.CancelEdit();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Ends the edit on each wrapper. How this interacts with IsChanged is left to
            // EditableValue.
            idValue.EndEdit();
            languageIDValue.EndEdit();
            localizedResourceValue.EndEdit();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The event is raised only when at least one handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Same pattern as OnPropertyChanged, for the event raised before a value changes.
            if (PropertyChanging != null)
            {
                PropertyChanging(this, args);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            // A plain flag with no notification. It is kept through serialization under key "S"
            // but is not copied by the copy constructor.
            get { return saved; }
            set { saved = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            // Explicit interface member, so it is reachable only through IEntity. It is serialized
            // under key "I".
            get { return initialized; }
            set { initialized = value; }
        }

        public object this[string propertyName]
        {
            get
            {
                // String access by property name goes through the private switch helpers, so only
                // "ID", "LanguageID" and "LocalizedResource" work. Any other name throws
                // ArgumentOutOfRangeException.
                return GetPropertyValue(propertyName);
            }
            set
            {
                SetPropertyValue(propertyName, value);
            }
        }

        public bool IsPropertyChanged(string propertyName)
        {
            // Matching is exact and case-sensitive. A null or unknown name falls to the default
            // branch and throws rather than returning false.
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case languageIDPropertyName:
                    return IsLanguageIDChanged;
                case localizedResourcePropertyName:
                    return IsLocalizedResourceChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        private object GetPropertyValue(string propertyName)
        {
            // Returns the raw wrapper value, boxed for the value-type fields. For example,
            // "LanguageID" on a record with language 2 returns a boxed long 2.
            switch (propertyName)
            {
                case idPropertyName:
                    return idValue.Value;
                case languageIDPropertyName:
                    return languageIDValue.Value;
                case localizedResourcePropertyName:
                    return localizedResourceValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        private void SetPropertyValue(string propertyName, object value)
        {
            // Writes straight into the wrappers, skipping the typed setters' equality guard and
            // their PropertyChanging and PropertyChanged events. The casts are unboxing casts, so
            // a boxed int for ID throws InvalidCastException and a null throws
            // NullReferenceException. A null string is accepted for LocalizedResource.
            switch (propertyName)
            {
                case idPropertyName:
                    idValue.Value = (long)value;
                  break;
                case languageIDPropertyName:
                    languageIDValue.Value = (long)value;
                  break;
                case localizedResourcePropertyName:
                    localizedResourceValue.Value = (string)value;
                  break;
                default:
                  throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        public override bool Equals(object other)
        {
            // A non-GeneratedResource argument becomes null through the as-cast, and the typed
            // overload then returns false.
            return Equals(other as GeneratedResource);
        }

        public bool Equals(GeneratedResource other)
        {
            // Compares the three wrappers in declaration order and returns false at the first
            // mismatch. Saved and Initialized play no part in equality.
            if (other == null)
            {
                return false;
            }
            if (!other.idValue.Equals(idValue))
            {
                return false;
            }
            if (!other.languageIDValue.Equals(languageIDValue))
            {
                return false;
            }
            if (!other.localizedResourceValue.Equals(localizedResourceValue))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // XORs a fixed seed with the three wrapper hashes. Because XOR ignores order, swapping
            // values between fields can give the same hash, which is allowed for unequal objects.
            return 19088743 ^ idValue.GetHashCode() ^ languageIDValue.GetHashCode() ^ localizedResourceValue.GetHashCode();
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            // The instance property returns the static one, so every call builds a new descriptor.
            get { return StaticClassDescriptor; }
        }

        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Builds a new DictionaryDescriptor on every get, with nothing cached. Its content
                // must stay identical to the copy built for ID 138 in GetDescriptorByID.
                var classDescriptor = new DictionaryDescriptor();
                // This identifier is the key GetDescriptorByID switches on. Changing one without
                // the other breaks lookup by ID.
                classDescriptor.ID = 138;
                classDescriptor.Name = "GeneratedResource";
                classDescriptor.Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource");
                classDescriptor.Type = typeof(GeneratedResource);
                classDescriptor.ImplementedInterfaces = new List<string> { "IDictionaryRecord" };
                // The descriptor names the base table and the sequence, while MapObjectName
                // repeats the name used in the Table attribute on the class.
                classDescriptor.TableName = "KERNEL.GENERATED_RESOURCES";
                classDescriptor.MapObjectName = "KERNEL.VGENERATED_RESOURCES";
                classDescriptor.SequenceName = "KERNEL.GENERATED_RESOURCES_SEQ";
                classDescriptor.Comments = "Metadata localized resources.";
                classDescriptor.Guid = new Guid("B7EE1F6A-32BB-0D3E-C92F-283546499810");
                classDescriptor.DisplayFormat = ValueDisplayFormat;
                classDescriptor.IsCached = false;
                classDescriptor.IsSmall = false;
                classDescriptor.IsKernel = true;
                classDescriptor.TransparentTranslation = false;
                classDescriptor.NotificationEnabled = false;
                // There is no default search property, and the empty ParentProperty is kept
                // distinct from null.
                classDescriptor.DefaultSearchProperty = null;                classDescriptor.ParentProperty = string.Empty;
                // Filtering is declared on the two numeric keys only, not on the resource text.
                classDescriptor.FilterProperties = new List<string> { idPropertyName, languageIDPropertyName };
                classDescriptor.IconName = null;
                classDescriptor.LargeIconName = null;
                classDescriptor.Icon = null;
                classDescriptor.LargeIcon = null;
                // One entry per mapped property. ColumnName must match each Column attribute: ID
                // reuses the property name, while the other two use the database names.
                classDescriptor.Properties = new List<DictionaryPropertyDescriptor>
                {
                    new DictionaryPropertyDescriptor
                    {
                        // Every property and lookup descriptor here carries ID 0. Only the
                        // class-level descriptor has a distinct identifier.
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_ID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = idPropertyName,
                        DefaultValue = string.Empty,
                        Comments = "Object identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = languageIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_LanguageID"),
                        Type = PropertyTypes.Integer,
                        ColumnName = "LANG_ID",
                        DefaultValue = string.Empty,
                        Comments = "Language identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = localizedResourcePropertyName,
                        Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_LocalizedResource"),
                        Type = PropertyTypes.NVarCharString,
                        ColumnName = "LOCALIZED_RESOURCE",
                        DefaultValue = string.Empty,
                        Comments = "Generated localized resource.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false,
                    },
                };
                // The lookup columns are ID and LanguageID, each with its own resource caption key
                // under a "Lookup__" prefix.
                classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_Lookup__ID"),
                        Comments = null,
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = languageIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_Lookup__LanguageID"),
                        Comments = null,
                    },
                };
                return classDescriptor;
            }
        }

        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
          // Exported under "DescriptorLocator". For 138 it builds the same descriptor as
          // StaticClassDescriptor, field for field.
          switch (id)
            {
                case 138:
                {
                  var classDescriptor = new DictionaryDescriptor();
                  classDescriptor.ID = 138;
                  classDescriptor.Name = "GeneratedResource";
                  classDescriptor.Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource");
                  classDescriptor.Type = typeof(GeneratedResource);
                  classDescriptor.ImplementedInterfaces = new List<string> { "IDictionaryRecord" };
                  classDescriptor.TableName = "KERNEL.GENERATED_RESOURCES";
                  classDescriptor.MapObjectName = "KERNEL.VGENERATED_RESOURCES";
                  classDescriptor.SequenceName = "KERNEL.GENERATED_RESOURCES_SEQ";
                  classDescriptor.Comments = "Metadata localized resources.";
                  classDescriptor.Guid = new Guid("B7EE1F6A-32BB-0D3E-C92F-283546499810");
                  classDescriptor.DisplayFormat = ValueDisplayFormat;
                  classDescriptor.IsCached = false;
                  classDescriptor.IsSmall = false;
                  classDescriptor.IsKernel = true;
                  classDescriptor.TransparentTranslation = false;
                  classDescriptor.NotificationEnabled = false;
                  classDescriptor.DefaultSearchProperty = null;                  classDescriptor.ParentProperty = string.Empty;
                  classDescriptor.FilterProperties = new List<string> { idPropertyName, languageIDPropertyName };
                  classDescriptor.IconName = null;
                  classDescriptor.LargeIconName = null;
                  classDescriptor.Icon = null;
                  classDescriptor.LargeIcon = null;
                  classDescriptor.Properties = new List<DictionaryPropertyDescriptor>
                  {
                      new DictionaryPropertyDescriptor
                      {
                          ID = 0,
                          Name = idPropertyName,
                          Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_ID"),
                          Type = PropertyTypes.Integer,
                          ColumnName = idPropertyName,
                          DefaultValue = string.Empty,
                          Comments = "Object identity.",
                          StringSize = 0,
                          IsRequired = true,
                          IsTranslatable = false,
                      },
                      new DictionaryPropertyDescriptor
                      {
                          ID = 0,
                          Name = languageIDPropertyName,
                          Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_LanguageID"),
                          Type = PropertyTypes.Integer,
                          ColumnName = "LANG_ID",
                          DefaultValue = string.Empty,
                          Comments = "Language identity.",
                          StringSize = 0,
                          IsRequired = true,
                          IsTranslatable = false,
                      },
                      new DictionaryPropertyDescriptor
                      {
                          ID = 0,
                          Name = localizedResourcePropertyName,
                          Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_LocalizedResource"),
                          Type = PropertyTypes.NVarCharString,
                          ColumnName = "LOCALIZED_RESOURCE",
                          DefaultValue = string.Empty,
                          Comments = "Generated localized resource.",
                          StringSize = 0,
                          IsRequired = true,
                          IsTranslatable = false,
                      },
                  };
                  classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
                  {
                      new LookupPropertyDescriptor
                      {
                          ID = 0,
                          Name = idPropertyName,
                          Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_Lookup__ID"),
                          Comments = null,
                      },
                      new LookupPropertyDescriptor
                      {
                          ID = 0,
                          Name = languageIDPropertyName,
                          Caption = ResourceHelper.GetString(typeof(GeneratedResource).Assembly, "Ultima.Metadata.Classes.Resources", "GeneratedResource_Lookup__LanguageID"),
                          Comments = null,
                      },
                  };
                  return classDescriptor;
                }
            }
          // Any identifier other than 138 returns null rather than throwing, so callers can probe
          // several locators in turn.
          return null;
        }

        public override string ToString()
        {
            // Formats ValueDisplayFormat against this record through the FormatWith extension. A
            // FormatException is caught and turned into a readable message.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // The exception is written to the trace listeners before an explanatory string is
                // returned, so ToString does not throw a FormatException to callers such as
                // debuggers or bound lists.
                Trace.WriteLine(ex.ToString());
                return "GeneratedResource.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is created on first access and reused after that, so every caller of
                // LinkTables sees the same instance.
                if (linkTableStore == null)
                {
                    linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable);
                }
                return linkTableStore;
            }
        }

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // The switch has only a default branch, so any link table name, including null, throws
            // ArgumentOutOfRangeException.
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            // Same as SetLinkTable: every read through the link table store throws for any name.
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Created lazily on first access and kept per instance, the same as the link table
                // store.
                if (dictionaryTableStore == null)
                {
                    dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable);
                }
                return dictionaryTableStore;
            }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // Only a default branch is present, so any dictionary list name throws.
            switch (dictionaryTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            // Every lookup through DictionaryLists ends here and throws
            // ArgumentOutOfRangeException.
            switch (dictionaryTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// A null property name in these shared arguments tells binding listeners that all
        /// properties may have changed. RejectChanges and AcceptChanges use them.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        /// <summary>
        /// One change-tracking wrapper per mapped property. Each of them backs its public property,
        /// its Is…Changed flag, the switch helpers, equality and serialization.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<long> languageIDValue;
        private EditableValue<string> localizedResourceValue;
        /// <summary>
        /// The two flags are serialized under "S" and "I" but ignored by equality, hashing and
        /// copying.
        /// </summary>
        private bool saved;
        private bool initialized;
        /// <summary>
        /// Created on first use by the LinkTables and DictionaryLists getters. They are not
        /// serialized or copied.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

    }

}
#pragma warning restore 1591
