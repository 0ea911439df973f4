/*
 * Represents one row of the KERNEL.SPELL_CHK_DICTIONARIES table as an editable, change-tracked
 * business object, and publishes the metadata descriptor for that table. Each of the ten column
 * values lives in its own EditableValue wrapper. Typed setters, the name-based indexer, the
 * edit/accept/reject methods, equality, hashing and serialization all walk those ten wrappers in
 * the same fixed order. The DictionaryType and Language references sit outside the wrappers, so
 * change tracking, equality and copying ignore them, while serialization carries them. Two
 * identical object initializers build the class descriptor: one for the exported static property
 * and one for lookup by class ID 181.
 */
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Serializable combined with ISerializable makes the formatter call GetObjectData and the
    /// protected SerializationInfo constructor instead of copying fields itself. Table maps the
    /// class to its table for LINQ to SQL, and LocalizedDisplayName takes the caption from the
    /// resource key named after the class. The long interface list is satisfied almost entirely by
    /// forwarding each operation to the ten column wrappers below.
    /// </summary>
    [Serializable]
    [Table(Name = "KERNEL.SPELL_CHK_DICTIONARIES")]
    [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary")]
    public class SpellCheckDictionary : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<SpellCheckDictionary>
    {
        #region Property Name Fields
        /// <summary>
        /// These names are used in four places: the cached event args, the switches in
        /// IsPropertyChanged, GetPropertyValue and SetPropertyValue, and the Name fields of the
        /// descriptor. Each must therefore equal its public property name exactly. The switches
        /// compare case-sensitively, so "id" does not match "ID". Renaming a property without
        /// updating its constant breaks late-bound access and the descriptor.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string grammarFileNamePropertyName = "GrammarFileName";
        private const string grammarFileDataPropertyName = "GrammarFileData";
        private const string dictionaryFileNamePropertyName = "DictionaryFileName";
        private const string dictionaryFileDataPropertyName = "DictionaryFileData";
        private const string dictionaryTypeIDPropertyName = "DictionaryTypeID";
        private const string languageIDPropertyName = "LanguageID";
        private const string codePagePropertyName = "CodePage";
        private const string activePropertyName = "Active";
        private const string commentsPropertyName = "Comments";
        #endregion Property Name Fields

        #region PropertyChanged event args
        /// <summary>
        /// The args objects are static, created once per type and reused by every instance, so
        /// raising a notification allocates nothing. PropertyChangingEventArgs and
        /// PropertyChangedEventArgs expose only a read-only name, so sharing them carries no
        /// per-object state.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(idPropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(idPropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs grammarFileNamePropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(grammarFileNamePropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs grammarFileNamePropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(grammarFileNamePropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs grammarFileDataPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(grammarFileDataPropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs grammarFileDataPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(grammarFileDataPropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs dictionaryFileNamePropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(dictionaryFileNamePropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs dictionaryFileNamePropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(dictionaryFileNamePropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs dictionaryFileDataPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(dictionaryFileDataPropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs dictionaryFileDataPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(dictionaryFileDataPropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs dictionaryTypeIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(dictionaryTypeIDPropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs dictionaryTypeIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(dictionaryTypeIDPropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs languageIDPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(languageIDPropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs languageIDPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(languageIDPropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs codePagePropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(codePagePropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs codePagePropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(codePagePropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs activePropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(activePropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs activePropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(activePropertyName);
        private static System.ComponentModel.PropertyChangingEventArgs commentsPropertyChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(commentsPropertyName);
        private static System.ComponentModel.PropertyChangedEventArgs commentsPropertyChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(commentsPropertyName);
        /// <summary>
        /// A null property name tells listeners, by the INotifyPropertyChanged convention, that
        /// every property may have changed. AcceptChanges and RejectChanges use this pair because
        /// they touch all ten columns at once.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new System.ComponentModel.PropertyChangingEventArgs(null);
        private static System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new System.ComponentModel.PropertyChangedEventArgs(null);
        #endregion PropertyChanged event args

        #region Value fields
        /// <summary>
        /// There is one wrapper per mapped column, holding its value and change state. Every bulk
        /// operation below lists them in this same order: ID, grammar name, grammar data,
        /// dictionary name, dictionary data, type ID, language ID, code page, active, comments.
        /// Adding a column means adding it to each of those lists and giving it a fresh
        /// serialization index.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<string> grammarFileNameValue;
        private EditableValue<byte[]> grammarFileDataValue;
        private EditableValue<string> dictionaryFileNameValue;
        private EditableValue<byte[]> dictionaryFileDataValue;
        private EditableValue<long> dictionaryTypeIDValue;
        private EditableValue<long> languageIDValue;
        private EditableValue<long> codePageValue;
        private EditableValue<bool> activeValue;
        private EditableValue<string> commentsValue;
        /// <summary>
        /// These are the plain backing fields for DictionaryType and Language. Having no wrapper,
        /// they take no part in IsChanged, the edit transaction methods, Equals, GetHashCode or the
        /// copy constructor.
        /// </summary>
        private SpellCheckDictionaryType _SpellCheckDictionaryType;
        private Language _Language;
        #endregion Value fields

        #region Properties
        /// <summary>
        /// Primary-key column ID, required (CanBeNull = false), and the first placeholder in
        /// ValueDisplayFormat.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_ID")]
        [Browsable(true)]
        public long ID
        {
            get
            {
                return idValue.Value;
            }
            set
            {
                // NotEqualsTo decides whether anything happens. When it reports no difference, the
                // stored value, the change state and both events all stay untouched, so assigning
                // the current value again is silent. Every typed setter below follows this
                // pattern.
                if (idValue.NotEqualsTo(value))
                {
                    // PropertyChanging fires while the old value is still readable, and
                    // PropertyChanged fires after the new one is stored. Reordering these three
                    // lines would let listeners see the wrong value in one of the events.
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Required GRAMMAR_FILE_NAME column. It is the descriptor's DefaultSearchProperty and the
        /// second placeholder in ValueDisplayFormat, so it appears both in searches and in ToString
        /// output.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "GRAMMAR_FILE_NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_GrammarFileName")]
        [Browsable(true)]
        public string GrammarFileName
        {
            get
            {
                return grammarFileNameValue.Value;
            }
            set
            {
                if (grammarFileNameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(grammarFileNamePropertyChangingArgs);
                    grammarFileNameValue.Value = value;
                    this.OnPropertyChanged(grammarFileNamePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Holds the grammar file's bytes. Writing into the elements of the array returned by the
        /// getter goes around this setter, so no event fires and NotEqualsTo is never consulted for
        /// such an edit. Only assigning an array runs the comparison.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "GRAMMAR_FILE_DATA", CanBeNull = false)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_GrammarFileData")]
        [Browsable(true)]
        public byte[] GrammarFileData
        {
            get
            {
                return grammarFileDataValue.Value;
            }
            set
            {
                if (grammarFileDataValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(grammarFileDataPropertyChangingArgs);
                    grammarFileDataValue.Value = value;
                    this.OnPropertyChanged(grammarFileDataPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Required DICT_FILE_NAME column. It is listed in both the filter properties and the
        /// lookup properties of the descriptor.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DICT_FILE_NAME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryFileName")]
        [Browsable(true)]
        public string DictionaryFileName
        {
            get
            {
                return dictionaryFileNameValue.Value;
            }
            set
            {
                if (dictionaryFileNameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(dictionaryFileNamePropertyChangingArgs);
                    dictionaryFileNameValue.Value = value;
                    this.OnPropertyChanged(dictionaryFileNamePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Holds the dictionary file's bytes. Like GrammarFileData, it is left out of
        /// FilterProperties and LookupProperties, and edits made inside the returned array bypass
        /// this setter and its events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DICT_FILE_DATA", CanBeNull = false)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryFileData")]
        [Browsable(true)]
        public byte[] DictionaryFileData
        {
            get
            {
                return dictionaryFileDataValue.Value;
            }
            set
            {
                if (dictionaryFileDataValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(dictionaryFileDataPropertyChangingArgs);
                    dictionaryFileDataValue.Value = value;
                    this.OnPropertyChanged(dictionaryFileDataPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Foreign key stored in TYPE_ID. A new instance starts at -1, matching the descriptor's
        /// DefaultValue "-1". The DictionaryType association uses this value as ThisKey, but
        /// assigning it does not replace the object held in DictionaryType.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "TYPE_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryTypeID")]
        [Browsable(true)]
        public long DictionaryTypeID
        {
            get
            {
                return dictionaryTypeIDValue.Value;
            }
            set
            {
                if (dictionaryTypeIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(dictionaryTypeIDPropertyChangingArgs);
                    dictionaryTypeIDValue.Value = value;
                    this.OnPropertyChanged(dictionaryTypeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Foreign key stored in LANG_ID. It also starts at -1, and assigning it leaves the object
        /// held in Language unchanged. Keeping the key and the loaded object consistent is up to
        /// the caller.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "LANG_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_LanguageID")]
        [Browsable(true)]
        public long LanguageID
        {
            get
            {
                return languageIDValue.Value;
            }
            set
            {
                if (languageIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(languageIDPropertyChangingArgs);
                    languageIDValue.Value = value;
                    this.OnPropertyChanged(languageIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Code page held as a long in CODE_PAGE. The descriptor types it as BigInteger, marks it
        /// required, and gives it no default value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CODE_PAGE", CanBeNull = false)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_CodePage")]
        [Browsable(true)]
        public long CodePage
        {
            get
            {
                return codePageValue.Value;
            }
            set
            {
                if (codePageValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(codePagePropertyChangingArgs);
                    codePageValue.Value = value;
                    this.OnPropertyChanged(codePagePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// The object holds Active as a bool, while the descriptor declares the ACTIVE column as
        /// FixedLengthString. This class itself performs no conversion between the two.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "ACTIVE", CanBeNull = false)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Active")]
        [Browsable(true)]
        public bool Active
        {
            get
            {
                return activeValue.Value;
            }
            set
            {
                if (activeValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(activePropertyChangingArgs);
                    activeValue.Value = value;
                    this.OnPropertyChanged(activePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// The only nullable column (CanBeNull = true) and the only descriptor entry with
        /// IsRequired false. Null is therefore a valid value here, and the indexer accepts it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "COMMENTS", CanBeNull = true)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Comments")]
        [Browsable(true)]
        public string Comments
        {
            get
            {
                return commentsValue.Value;
            }
            set
            {
                if (commentsValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(commentsPropertyChangingArgs);
                    commentsValue.Value = value;
                    this.OnPropertyChanged(commentsPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// LINQ to SQL association joining DictionaryTypeID to SpellCheckDictionaryType.ID. The
        /// getter and setter touch only the backing field: no events are raised, no change is
        /// tracked, and DictionaryTypeID is not updated when a different object is assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(ThisKey = "DictionaryTypeID", OtherKey = "ID", IsForeignKey = true)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryType")]
        public SpellCheckDictionaryType DictionaryType
        {
            get
            {
                return this._SpellCheckDictionaryType;
            }
            set
            {
                this._SpellCheckDictionaryType = value;
            }
        }

        /// <summary>
        /// Association joining LanguageID to Language.ID. Like DictionaryType, it is a bare field
        /// accessor, so replacing the object neither changes LanguageID nor marks the record
        /// changed.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(ThisKey = "LanguageID", OtherKey = "ID", IsForeignKey = true)]
        [LocalizedDisplayName(typeof(SpellCheckDictionary), "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Language")]
        public Language Language
        {
            get
            {
                return this._Language;
            }
            set
            {
                this._Language = value;
            }
        }

        /// <summary>
        /// Each Is...Changed property reports one wrapper's IsChanged. Browsable(false) hides them
        /// from property grids, and IsPropertyChanged dispatches to them by name.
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
        public bool IsGrammarFileNameChanged
        {
            get
            {
                return grammarFileNameValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsGrammarFileDataChanged
        {
            get
            {
                return grammarFileDataValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDictionaryFileNameChanged
        {
            get
            {
                return dictionaryFileNameValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDictionaryFileDataChanged
        {
            get
            {
                return dictionaryFileDataValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsDictionaryTypeIDChanged
        {
            get
            {
                return dictionaryTypeIDValue.IsChanged;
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
        public bool IsCodePageChanged
        {
            get
            {
                return codePageValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsActiveChanged
        {
            get
            {
                return activeValue.IsChanged;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCommentsChanged
        {
            get
            {
                return commentsValue.IsChanged;
            }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Only the two foreign-key wrappers are created here. The copy constructor runs this first
        /// and then overwrites both.
        /// </summary>
        public SpellCheckDictionary()
        {
            // Both start at -1, the same default the descriptor publishes for TYPE_ID and LANG_ID.
            // Convert.ToInt64 simply widens the int literal.
            dictionaryTypeIDValue = new EditableValue<long>(Convert.ToInt64(-1)
                        );
            languageIDValue = new EditableValue<long>(Convert.ToInt64(-1)
                        );
        }

        /// <summary>
        /// Copy constructor, and the target of ICloneable.Clone. It runs the default constructor,
        /// then replaces all ten wrappers when other is not null. Passed null, it yields a plain
        /// default instance. DictionaryType, Language, Saved and the initialized flag are not
        /// copied and keep their defaults.
        /// </summary>
        public SpellCheckDictionary(SpellCheckDictionary other)
            : this()
        {
            if (other != null)
            {
                #region Copy fields
                // Each wrapper is rebuilt through EditableValue's copying constructor rather than
                // shared, so later edits on the copy land in its own wrappers. Whether a byte[]
                // column's array is duplicated depends on that constructor.
                idValue = new EditableValue<long>(other.idValue);
                grammarFileNameValue = new EditableValue<string>(other.grammarFileNameValue);
                grammarFileDataValue = new EditableValue<byte[]>(other.grammarFileDataValue);
                dictionaryFileNameValue = new EditableValue<string>(other.dictionaryFileNameValue);
                dictionaryFileDataValue = new EditableValue<byte[]>(other.dictionaryFileDataValue);
                dictionaryTypeIDValue = new EditableValue<long>(other.dictionaryTypeIDValue);
                languageIDValue = new EditableValue<long>(other.languageIDValue);
                codePageValue = new EditableValue<long>(other.codePageValue);
                activeValue = new EditableValue<bool>(other.activeValue);
                commentsValue = new EditableValue<string>(other.commentsValue);
                #endregion Copy fields
            }
        }
        /// <summary>
        /// Deserialization constructor called by the formatter. It does not chain to the default
        /// constructor, so every wrapper must come from info. The key names and per-column indexes
        /// must match what GetObjectData writes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected SpellCheckDictionary(SerializationInfo info, StreamingContext context)
        {
            // The flags are read first. If the stream lacks "S" or "I", GetBoolean throws
            // SerializationException before any wrapper is built.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");

            #region Deserialize fields
            // Each wrapper receives its own index, 0 to 9, as the context's additional object. It
            // is the same index GetObjectData gives that column. Keeping every index paired with
            // the same column on both sides is required for a round trip.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            grammarFileNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            grammarFileDataValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 2));
            dictionaryFileNameValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            dictionaryFileDataValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 4));
            dictionaryTypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
            languageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 6));
            codePageValue = new EditableValue<long>(info, new StreamingContext(context.State, 7));
            activeValue = new EditableValue<bool>(info, new StreamingContext(context.State, 8));
            commentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 9));

            #region Deserialize references
            // The references are read back under the names GetObjectData used. If null was written
            // on save, GetValue returns null and the cast passes it through.
            this.DictionaryType = (SpellCheckDictionaryType)info.GetValue("DictionaryType", typeof(SpellCheckDictionaryType));
            this.Language = (Language)info.GetValue("Language", typeof(Language));
            #endregion Deserialize references

            #endregion Deserialize fields
        }

        #region ISerializable Members

        /// <summary>
        /// Writes the two flags, then the ten wrappers each under its own context index, then the
        /// two reference objects. The explicit interface implementation makes this reachable only
        /// through ISerializable.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The constructor reads exactly these single-letter keys, so renaming one side alone
            // breaks deserialization of existing streams.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);

            #region Serialize fields
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            grammarFileNameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            grammarFileDataValue.GetObjectData(info, new StreamingContext(context.State, 2));
            dictionaryFileNameValue.GetObjectData(info, new StreamingContext(context.State, 3));
            dictionaryFileDataValue.GetObjectData(info, new StreamingContext(context.State, 4));
            dictionaryTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
            languageIDValue.GetObjectData(info, new StreamingContext(context.State, 6));
            codePageValue.GetObjectData(info, new StreamingContext(context.State, 7));
            activeValue.GetObjectData(info, new StreamingContext(context.State, 8));
            commentsValue.GetObjectData(info, new StreamingContext(context.State, 9));

            #region Serialize references
            // DictionaryType and Language are added as whole objects, so the related records are
            // serialized into the same stream. A null reference is written as null.
            info.AddValue("DictionaryType", this.DictionaryType);
            info.AddValue("Language", this.Language);
            #endregion Serialize references

            #endregion Serialize fields
        }
        #endregion ISerializable Members

        /// <summary>
        /// Delegates to the copy constructor, so a clone has copied column wrappers but default
        /// references and default Saved and initialized flags.
        /// </summary>
        object ICloneable.Clone()
        {
            return new SpellCheckDictionary(this);
        }

        #region IEditableObject, IRevertibleChangeTracking, IChangeTracking Members
        /// <summary>
        /// Reverts every wrapper through its own RejectChanges. Listeners get a single
        /// PropertyChanging/PropertyChanged pair with a null name rather than one pair per column.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // A clean object skips the whole block, so no null-name notification fires when
            // nothing would change.
            if (IsChanged)
            {
                // Raised before any wrapper is touched, so handlers still see the pre-revert
                // values, as they do with the typed setters.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                idValue.RejectChanges();
                grammarFileNameValue.RejectChanges();
                grammarFileDataValue.RejectChanges();
                dictionaryFileNameValue.RejectChanges();
                dictionaryFileDataValue.RejectChanges();
                dictionaryTypeIDValue.RejectChanges();
                languageIDValue.RejectChanges();
                codePageValue.RejectChanges();
                activeValue.RejectChanges();
                commentsValue.RejectChanges();
                // Raised only after all ten wrappers are reverted, so a handler reading any
                // property sees the final state.
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Same shape as RejectChanges, but calls AcceptChanges on each wrapper. It is skipped
        /// entirely, with no events, when no wrapper reports a change.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                idValue.AcceptChanges();
                grammarFileNameValue.AcceptChanges();
                grammarFileDataValue.AcceptChanges();
                dictionaryFileNameValue.AcceptChanges();
                dictionaryFileDataValue.AcceptChanges();
                dictionaryTypeIDValue.AcceptChanges();
                languageIDValue.AcceptChanges();
                codePageValue.AcceptChanges();
                activeValue.AcceptChanges();
                commentsValue.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// True when any column wrapper reports a change. Neither reference property nor Saved
        /// counts toward it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            get
            {
                // The non-short-circuit | evaluates every wrapper's IsChanged even after one
                // returns true. The result is the same as with ||.
                return idValue.IsChanged
                     | grammarFileNameValue.IsChanged
                     | grammarFileDataValue.IsChanged
                     | dictionaryFileNameValue.IsChanged
                     | dictionaryFileDataValue.IsChanged
                     | dictionaryTypeIDValue.IsChanged
                     | languageIDValue.IsChanged
                     | codePageValue.IsChanged
                     | activeValue.IsChanged
                     | commentsValue.IsChanged
                ;
            }
        }

        /// <summary>
        /// Opens an IEditableObject transaction by forwarding to each wrapper. No flag here records
        /// that an edit is open, so repeated or nested calls behave as EditableValue.BeginEdit
        /// decides. No events are raised.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            idValue.BeginEdit();
            grammarFileNameValue.BeginEdit();
            grammarFileDataValue.BeginEdit();
            dictionaryFileNameValue.BeginEdit();
            dictionaryFileDataValue.BeginEdit();
            dictionaryTypeIDValue.BeginEdit();
            languageIDValue.BeginEdit();
            codePageValue.BeginEdit();
            activeValue.BeginEdit();
            commentsValue.BeginEdit();
        }

        /// <summary>
        /// Forwards CancelEdit to each wrapper and raises neither PropertyChanging nor
        /// PropertyChanged. Bound views are therefore not told by this method about any value the
        /// wrappers put back.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            grammarFileNameValue.CancelEdit();
            grammarFileDataValue.CancelEdit();
            dictionaryFileNameValue.CancelEdit();
            dictionaryFileDataValue.CancelEdit();
            dictionaryTypeIDValue.CancelEdit();
            languageIDValue.CancelEdit();
            codePageValue.CancelEdit();
            activeValue.CancelEdit();
            commentsValue.CancelEdit();
        }

        /// <summary>
        /// Forwards EndEdit to each wrapper in the usual column order, again without raising
        /// events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            grammarFileNameValue.EndEdit();
            grammarFileDataValue.EndEdit();
            dictionaryFileNameValue.EndEdit();
            dictionaryFileDataValue.EndEdit();
            dictionaryTypeIDValue.EndEdit();
            languageIDValue.EndEdit();
            codePageValue.EndEdit();
            activeValue.EndEdit();
            commentsValue.EndEdit();
        }
        #endregion IEditableObject,  IRevertibleChangeTracking, IChangeTracking

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised by the typed setters and by AcceptChanges and RejectChanges. The indexer, the
        /// edit transaction methods and the reference setters do not raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check means that, with no handlers attached, a property set is just a store.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }
        #endregion INotifyPropertyChanged

        #region INotifyPropertyChanging Members
        /// <summary>
        /// Fires from the same places as PropertyChanged, and in each of them before it.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, args);
            }
        }
        #endregion INotifyPropertyChanging

        /// <summary>
        /// A plain flag with no change tracking. AcceptChanges does not reset it. It is persisted
        /// under key "S", is ignored by Equals and GetHashCode, and is not carried over by the copy
        /// constructor.
        /// </summary>
        bool saved = false;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            get { return saved; }
            set { saved = value; }
        }

        /// <summary>
        /// Reachable only through IEntity because the property is implemented explicitly. It is
        /// persisted under key "I" and otherwise left alone by this class.
        /// </summary>
        bool initialized = false;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            get { return this.initialized; }
            set { this.initialized = value; }
        }

        #region Item (by property name)
        /// <summary>
        /// Accepts only the ten column names. "DictionaryType", "Language" and any other name throw
        /// ArgumentOutOfRangeException. Writes through this indexer skip the events that the typed
        /// setters raise.
        /// </summary>
        public object this[string propertyName]
        {
            // Early binding to properties should be used whereever possible. Use this indexer only
            // when referencing properties late bound.
            get
            {
                return GetPropertyValue(propertyName);
            }
            set
            {
                SetPropertyValue(propertyName, value);
            }
        }
        #endregion Item (by property name)

        #region IsPropertyChanged (by name)
        /// <summary>
        /// Maps a property name to its Is...Changed property. Null, unknown names and names
        /// differing only in case reach the default branch and throw.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return IsIDChanged;
                case grammarFileNamePropertyName:
                    return IsGrammarFileNameChanged;
                case grammarFileDataPropertyName:
                    return IsGrammarFileDataChanged;
                case dictionaryFileNamePropertyName:
                    return IsDictionaryFileNameChanged;
                case dictionaryFileDataPropertyName:
                    return IsDictionaryFileDataChanged;
                case dictionaryTypeIDPropertyName:
                    return IsDictionaryTypeIDChanged;
                case languageIDPropertyName:
                    return IsLanguageIDChanged;
                case codePagePropertyName:
                    return IsCodePageChanged;
                case activePropertyName:
                    return IsActiveChanged;
                case commentsPropertyName:
                    return IsCommentsChanged;
                default:
                    // The exception names the parameter, not the rejected value.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion IsPropertyChanged (by name)

        #region GetPropertyValue (by name)
        /// <summary>
        /// Backs the indexer getter. Long and bool columns come back boxed as object, and the name
        /// rules match IsPropertyChanged.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return idValue.Value;
                case grammarFileNamePropertyName:
                    return grammarFileNameValue.Value;
                case grammarFileDataPropertyName:
                    return grammarFileDataValue.Value;
                case dictionaryFileNamePropertyName:
                    return dictionaryFileNameValue.Value;
                case dictionaryFileDataPropertyName:
                    return dictionaryFileDataValue.Value;
                case dictionaryTypeIDPropertyName:
                    return dictionaryTypeIDValue.Value;
                case languageIDPropertyName:
                    return languageIDValue.Value;
                case codePagePropertyName:
                    return codePageValue.Value;
                case activePropertyName:
                    return activeValue.Value;
                case commentsPropertyName:
                    return commentsValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion GetPropertyValue (by name)

        #region SetPropertyValue (by name)
        /// <summary>
        /// Backs the indexer setter. It assigns the wrapper's Value directly, skipping both the
        /// NotEqualsTo comparison and the event calls. Each cast is an unbox or a reference cast.
        /// Null for ID, DictionaryTypeID, LanguageID, CodePage or Active throws before anything is
        /// stored, while the string and byte[] columns accept null.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // Unboxing demands the exact boxed type. this["ID"] = 5 boxes an int, and the
                    // (long) unbox throws InvalidCastException. this["ID"] = 5L stores 5.
                    idValue.Value = (long)value;
                    break;
                case grammarFileNamePropertyName:
                    grammarFileNameValue.Value = (string)value;
                    break;
                case grammarFileDataPropertyName:
                    grammarFileDataValue.Value = (byte[])value;
                    break;
                case dictionaryFileNamePropertyName:
                    dictionaryFileNameValue.Value = (string)value;
                    break;
                case dictionaryFileDataPropertyName:
                    dictionaryFileDataValue.Value = (byte[])value;
                    break;
                case dictionaryTypeIDPropertyName:
                    dictionaryTypeIDValue.Value = (long)value;
                    break;
                case languageIDPropertyName:
                    languageIDValue.Value = (long)value;
                    break;
                case codePagePropertyName:
                    codePageValue.Value = (long)value;
                    break;
                case activePropertyName:
                    activeValue.Value = (bool)value;
                    break;
                case commentsPropertyName:
                    commentsValue.Value = (string)value;
                    break;
                // Reached for any name outside the ten columns, including null. Nothing has been
                // modified when it throws.
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        #endregion SetPropertyValue (by name)
        #endregion Constructors

        #region Equals and GetHashCode overrides

        /// <summary>
        /// The as cast turns null and objects of any non-matching type into null, which the typed
        /// overload answers with false.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as SpellCheckDictionary);
        }

        /// <summary>
        /// Value equality over the ten column wrappers, checked in field order and returning at the
        /// first mismatch. References, Saved and the initialized flag play no part. Two records
        /// with identical columns but different attached DictionaryType objects therefore compare
        /// equal.
        /// </summary>
        public bool Equals(SpellCheckDictionary other)
        {
            if (other == null)
            {
                return false;
            }
            // Each test calls the other record's wrapper Equals with this record's wrapper. For
            // byte[] columns, whether arrays compare by content or by reference is decided by
            // EditableValue.
            if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }
            if (!other.grammarFileNameValue.Equals(this.grammarFileNameValue))
            {
                return false;
            }
            if (!other.grammarFileDataValue.Equals(this.grammarFileDataValue))
            {
                return false;
            }
            if (!other.dictionaryFileNameValue.Equals(this.dictionaryFileNameValue))
            {
                return false;
            }
            if (!other.dictionaryFileDataValue.Equals(this.dictionaryFileDataValue))
            {
                return false;
            }
            if (!other.dictionaryTypeIDValue.Equals(this.dictionaryTypeIDValue))
            {
                return false;
            }
            if (!other.languageIDValue.Equals(this.languageIDValue))
            {
                return false;
            }
            if (!other.codePageValue.Equals(this.codePageValue))
            {
                return false;
            }
            if (!other.activeValue.Equals(this.activeValue))
            {
                return false;
            }
            if (!other.commentsValue.Equals(this.commentsValue))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// XORs a fixed seed with the hash of exactly the ten wrappers that Equals compares. Equal
        /// records therefore hash alike as long as each wrapper's hash agrees with its Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR ignores order, so two columns swapping their hashes produce the same result, and
            // two identical column hashes cancel each other out.
            return 19088743
                ^ idValue.GetHashCode()
                ^ grammarFileNameValue.GetHashCode()
                ^ grammarFileDataValue.GetHashCode()
                ^ dictionaryFileNameValue.GetHashCode()
                ^ dictionaryFileDataValue.GetHashCode()
                ^ dictionaryTypeIDValue.GetHashCode()
                ^ languageIDValue.GetHashCode()
                ^ codePageValue.GetHashCode()
                ^ activeValue.GetHashCode()
                ^ commentsValue.GetHashCode()
                ;
        }

        #endregion Equals and GetHashCode overrides

        /// <summary>
        /// The braces name the ID and GrammarFileName properties. The string is used both by
        /// ToString and as the descriptor's DisplayFormat, so changing it affects both places.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {GrammarFileName}";

        #region Class Descriptor

        /// <summary>
        /// Instance access for code holding an object. It goes through StaticClassDescriptor, so
        /// every read builds a fresh descriptor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// MEF export under the "AllDescriptors" contract, so a container collecting that contract
        /// picks up this class's descriptor. The getter builds a new DictionaryDescriptor on every
        /// call, including resource lookups for captions and both icons. Each call returns a
        /// distinct instance, so callers should keep one they reuse.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                DictionaryDescriptor result;
                // ID 181 is the value GetDescriptorByID tests for. TableName and MapObjectName
                // repeat the Table attribute's name, and IsKernel is true while IsCached is false.
                // FilterProperties lists eight of the ten columns, omitting the two byte[]
                // file-data columns. DefaultSearchProperty points at GrammarFileName.
                result = new DictionaryDescriptor
                {
                    ID = 181,
                    Name = "SpellCheckDictionary",
                    Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary"),
                    Type = typeof(SpellCheckDictionary),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.SPELL_CHK_DICTIONARIES",
                    MapObjectName = "KERNEL.SPELL_CHK_DICTIONARIES",
                    SequenceName = "KERNEL.SPELL_CHK_DICTIONARIES_SEQ",
                    Comments = "Spell checker dictionaries.",
                    Guid = new Guid("ceebe615-a645-ef76-4ee6-f13c68304f25"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = grammarFileNamePropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string> { idPropertyName, grammarFileNamePropertyName, dictionaryFileNamePropertyName, dictionaryTypeIDPropertyName, languageIDPropertyName, codePagePropertyName, activePropertyName, commentsPropertyName },
                    IconName = "ClassIcons\\SpellCheckDictionary.png",
                    LargeIconName = "ClassIcons\\SpellCheckDictionaryLarge.png",
                    Icon = (Bitmap)ResourceHelper.GetObject(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_CmdIcon"),
                    LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_LargeCmdIcon"),
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            // Property entries follow the field order. Each Name reuses a
                            // property-name constant, and each ColumnName repeats the
                            // ColumnAttribute name; ID's ColumnName comes from idPropertyName,
                            // whose value "ID" is also its column name. DefaultValue "-1" for the
                            // type and language IDs matches the constructor. Every entry carries
                            // ID 0.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_ID"),
                            Type = PropertyTypes.BigInteger,
                            ColumnName = idPropertyName,
                            DefaultValue = string.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = grammarFileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_GrammarFileName"),
                            Type = PropertyTypes.VariableLengthString,
                            ColumnName = "GRAMMAR_FILE_NAME",
                            DefaultValue = string.Empty,
                            Comments = "Grammar file name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = grammarFileDataPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_GrammarFileData"),
                            Type = PropertyTypes.BinaryLargeObject,
                            ColumnName = "GRAMMAR_FILE_DATA",
                            DefaultValue = string.Empty,
                            Comments = "Grammar file.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = dictionaryFileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryFileName"),
                            Type = PropertyTypes.VariableLengthString,
                            ColumnName = "DICT_FILE_NAME",
                            DefaultValue = string.Empty,
                            Comments = "Dictionary file name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = dictionaryFileDataPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryFileData"),
                            Type = PropertyTypes.BinaryLargeObject,
                            ColumnName = "DICT_FILE_DATA",
                            DefaultValue = string.Empty,
                            Comments = "Dictionary file.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = dictionaryTypeIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryTypeID"),
                            Type = PropertyTypes.BigInteger,
                            ColumnName = "TYPE_ID",
                            DefaultValue = "-1",
                            Comments = "Dictionary type ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = languageIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_LanguageID"),
                            Type = PropertyTypes.BigInteger,
                            ColumnName = "LANG_ID",
                            DefaultValue = "-1",
                            Comments = "Language ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = codePagePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_CodePage"),
                            Type = PropertyTypes.BigInteger,
                            ColumnName = "CODE_PAGE",
                            DefaultValue = string.Empty,
                            Comments = "Code page.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = activePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Active"),
                            Type = PropertyTypes.FixedLengthString,
                            ColumnName = "ACTIVE",
                            DefaultValue = string.Empty,
                            Comments = "Active.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = commentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Comments"),
                            Type = PropertyTypes.VariableLengthString,
                            ColumnName = "COMMENTS",
                            DefaultValue = string.Empty,
                            Comments = "Comments.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                    },
                    References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            // Reference entries bind DictionaryType and Language to their key
                            // properties. GetClassDescriptor is a lambda, so the related class's
                            // descriptor is built only when the lambda is invoked, not when this
                            // descriptor is constructed.
                            ID = 0,
                            Name = "DictionaryType",
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryType"),
                            Type = "SpellCheckDictionaryType",
                            ThisKey = dictionaryTypeIDPropertyName,
                            Comments = "Dictionary type.",
                            GetClassDescriptor = () => SpellCheckDictionaryType.StaticClassDescriptor
                        },
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "Language",
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Language"),
                            Type = "Language",
                            ThisKey = languageIDPropertyName,
                            Comments = "Language.",
                            GetClassDescriptor = () => Ultima.Metadata.Language.StaticClassDescriptor
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor 
                        {
                            // Lookup columns are ID, GrammarFileName, DictionaryFileName and
                            // Comments. Each has its own "_Lookup__" caption resource, separate
                            // from the column caption.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Lookup__ID") 
                        },
                        new LookupPropertyDescriptor 
                        {
                            ID = 0,
                            Name = grammarFileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Lookup__GrammarFileName") 
                        },
                        new LookupPropertyDescriptor 
                        {
                            ID = 0,
                            Name = dictionaryFileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Lookup__DictionaryFileName") 
                        },
                        new LookupPropertyDescriptor 
                        {
                            ID = 0,
                            Name = commentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Lookup__Comments") 
                        }
                    }
                };

                return result;
            }
        }

        /// <summary>
        /// MEF method export under the "DescriptorLocator" contract. Given class ID 181 it returns
        /// a newly built descriptor for this class; for any other ID it returns null.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // The initializer below repeats StaticClassDescriptor's field for field. Any change to
            // the descriptor has to be made in both places, or the two routes will return
            // different metadata.
            if (id == 181)
            {
                DictionaryDescriptor result;
                result = new DictionaryDescriptor
                {
                    ID = 181,
                    Name = "SpellCheckDictionary",
                    Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary"),
                    Type = typeof(SpellCheckDictionary),
                    ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
                    TableName = "KERNEL.SPELL_CHK_DICTIONARIES",
                    MapObjectName = "KERNEL.SPELL_CHK_DICTIONARIES",
                    SequenceName = "KERNEL.SPELL_CHK_DICTIONARIES_SEQ",
                    Comments = "Spell checker dictionaries.",
                    Guid = new Guid("ceebe615-a645-ef76-4ee6-f13c68304f25"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = grammarFileNamePropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string> { idPropertyName, grammarFileNamePropertyName, dictionaryFileNamePropertyName, dictionaryTypeIDPropertyName, languageIDPropertyName, codePagePropertyName, activePropertyName, commentsPropertyName },
                    IconName = "ClassIcons\\SpellCheckDictionary.png",
                    LargeIconName = "ClassIcons\\SpellCheckDictionaryLarge.png",
                    Icon = (Bitmap)ResourceHelper.GetObject(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_CmdIcon"),
                    LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_LargeCmdIcon"),
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_ID"),
                            Type = PropertyTypes.BigInteger,
                            ColumnName = idPropertyName,
                            DefaultValue = string.Empty,
                            Comments = "Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = grammarFileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_GrammarFileName"),
                            Type = PropertyTypes.VariableLengthString,
                            ColumnName = "GRAMMAR_FILE_NAME",
                            DefaultValue = string.Empty,
                            Comments = "Grammar file name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = grammarFileDataPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_GrammarFileData"),
                            Type = PropertyTypes.BinaryLargeObject,
                            ColumnName = "GRAMMAR_FILE_DATA",
                            DefaultValue = string.Empty,
                            Comments = "Grammar file.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = dictionaryFileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryFileName"),
                            Type = PropertyTypes.VariableLengthString,
                            ColumnName = "DICT_FILE_NAME",
                            DefaultValue = string.Empty,
                            Comments = "Dictionary file name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = dictionaryFileDataPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryFileData"),
                            Type = PropertyTypes.BinaryLargeObject,
                            ColumnName = "DICT_FILE_DATA",
                            DefaultValue = string.Empty,
                            Comments = "Dictionary file.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = dictionaryTypeIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryTypeID"),
                            Type = PropertyTypes.BigInteger,
                            ColumnName = "TYPE_ID",
                            DefaultValue = "-1",
                            Comments = "Dictionary type ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = languageIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_LanguageID"),
                            Type = PropertyTypes.BigInteger,
                            ColumnName = "LANG_ID",
                            DefaultValue = "-1",
                            Comments = "Language ID.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = codePagePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_CodePage"),
                            Type = PropertyTypes.BigInteger,
                            ColumnName = "CODE_PAGE",
                            DefaultValue = string.Empty,
                            Comments = "Code page.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = activePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Active"),
                            Type = PropertyTypes.FixedLengthString,
                            ColumnName = "ACTIVE",
                            DefaultValue = string.Empty,
                            Comments = "Active.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        },
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = commentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Comments"),
                            Type = PropertyTypes.VariableLengthString,
                            ColumnName = "COMMENTS",
                            DefaultValue = string.Empty,
                            Comments = "Comments.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                    },
                    References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "DictionaryType",
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_DictionaryType"),
                            Type = "SpellCheckDictionaryType",
                            ThisKey = dictionaryTypeIDPropertyName,
                            Comments = "Dictionary type.",
                            GetClassDescriptor = () => SpellCheckDictionaryType.StaticClassDescriptor
                        },
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "Language",
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Language"),
                            Type = "Language",
                            ThisKey = languageIDPropertyName,
                            Comments = "Language.",
                            GetClassDescriptor = () => Ultima.Metadata.Language.StaticClassDescriptor
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor 
                        {
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Lookup__ID") 
                        },
                        new LookupPropertyDescriptor 
                        {
                            ID = 0,
                            Name = grammarFileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Lookup__GrammarFileName") 
                        },
                        new LookupPropertyDescriptor 
                        {
                            ID = 0,
                            Name = dictionaryFileNamePropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Lookup__DictionaryFileName") 
                        },
                        new LookupPropertyDescriptor 
                        {
                            ID = 0,
                            Name = commentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(SpellCheckDictionary).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckDictionary_Lookup__Comments") 
                        }
                    }
                };

                return result;
            }
            // An unmatched ID yields null rather than an exception.
            return null;
        }
        #endregion Class Descriptor

        #region ToString

        /// <summary>
        /// Formats ValueDisplayFormat against this record through the FormatWith extension. A
        /// FormatException is caught and turned into a returned message; any other exception type
        /// propagates to the caller.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // The full exception text, stack trace included, goes to the Trace listeners,
                // while the returned string carries only its Message.
                Trace.WriteLine(ex.ToString());
                return "SpellCheckDictionary.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        #endregion ToString

        #region IDictionaryRecord

        private IKeyValueStore<string, ILinkTable> linkTableStore;

        /// <summary>
        /// Explicit IDictionaryRecord member. The ?? assignment builds the store on first read and
        /// returns that same store afterwards, with GetLinkTable and SetLinkTable as its read and
        /// write callbacks.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for every name and value. This record declares no
        /// link table that could be assigned.
        /// </summary>
        void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Throws for every name, so any read that reaches this callback fails in the same way.
        /// </summary>
        ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private IKeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        /// <summary>
        /// Built lazily on first read, like LinkTables, with GetDictionaryTable and
        /// SetDictionaryTable as its callbacks, and reused afterwards.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
        }

        /// <summary>
        /// Rejects every table name by throwing ArgumentOutOfRangeException, whatever records are
        /// passed.
        /// </summary>
        void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Rejects every table name on read by throwing, whatever name is passed.
        /// </summary>
        IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        #endregion
    }
}
