using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Security;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Ultima;
using Ultima.Resources;
using Ultima.Localization;
using Ultima.Localization.FilteredAttributes;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata
{
    /// <summary>
    /// Record of a link table whose primary key is the pair LanguageID and Word, matching the two
    /// Column attributes marked IsPrimaryKey. Equality and hashing use exactly these two values.
    /// </summary>
    [LocalizedDisplayNameAttribute(typeof(SpellCheckWord), "Ultima.Metadata.Classes.Resources", "SpellCheckWord")]
    [Serializable]
    [Table(Name = "KERNEL.SPELL_CHK_WORDS")]
    public class SpellCheckWord : ILinkTableRecord, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, IEquatable<SpellCheckWord>
    {
        private const string languageIDPropertyName = "LanguageID";
        private const string wordPropertyName = "Word";
        public const string ValueDisplayFormat = "";

        private EditableValue<long> languageIDValue;
        private EditableValue<string> wordValue;

        private bool saved;
        private bool initialized;

        /// <summary>
        /// LanguageID
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(SpellCheckWord), "Ultima.Metadata.Classes.Resources", "SpellCheckWord_LanguageID")]
        [Browsable(true)]
        [Column(Name = "LANG_ID", CanBeNull = false, IsPrimaryKey = true)]
        public long LanguageID
        {
            get
            {
                return languageIDValue.Value;
            }
            set
            {
                // Assigning an equal value raises no events and leaves the change state alone.
                if (languageIDValue.NotEqualsTo(value))
                {
                    // Changing fires before the assignment so listeners can still read the old
                    // value. Changed fires after it, when the new value is visible.
                    OnPropertyChanging(languageIDPropertyChangingArgs);
                    languageIDValue.Value = value;
                    OnPropertyChanged(languageIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Word
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(SpellCheckWord), "Ultima.Metadata.Classes.Resources", "SpellCheckWord_Word")]
        [Browsable(true)]
        [Column(Name = "WORD", CanBeNull = false, IsPrimaryKey = true)]
        public string Word
        {
            get
            {
                return wordValue.Value;
            }
            set
            {
                if (wordValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(wordPropertyChangingArgs);
                    wordValue.Value = value;
                    OnPropertyChanged(wordPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// The association is a plain field. It raises no change events, isn't part of IsChanged,
        /// and isn't restored by RejectChanges or CancelEdit.
        /// </summary>
        private Language _language;

        [LocalizedDisplayNameAttribute(typeof(SpellCheckWord), "Ultima.Metadata.Classes.Resources", "SpellCheckWord_Language")]
        [Association(IsForeignKey = true, ThisKey = "LanguageID", OtherKey = "ID")]
        public Language Language
        {
            get => this._language;
            // Assigning Language doesn't update LanguageID. The association joins on LanguageID to
            // Language.ID, so the two can disagree until LanguageID is set as well.
            set => this._language = value;
        }
        
        /// <summary>
        /// Determines if LanguageID has been changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsLanguageIDChanged
        {
            get
            {
                return languageIDValue.IsChanged;
            }
        }


        /// <summary>
        /// Determines if Word has been changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsWordChanged
        {
            get
            {
                return wordValue.IsChanged;
            }
        }


        #region Constructors and Copy Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SpellCheckWord"/> class.
        /// </summary>
        public SpellCheckWord()
        {
            // The -1 default must stay in step with DefaultValue "-1" in both property descriptors
            // below.
            this.languageIDValue = new EditableValue<long>(-1);
            this.wordValue = new EditableValue<string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpellCheckWord"/> class.
        /// </summary>
        /// <param name="other">The <see cref="SpellCheckWord"/> with the values to copy.</param>
        public SpellCheckWord(SpellCheckWord other) : this()
        {
            // A null source leaves the defaults from this(). Only the two key values are copied.
            // The copy gets a null Language and false Saved and Initialized flags, so Clone yields
            // the same values without the association or the persistence state.
            if (other != null)
            {
                this.languageIDValue = new EditableValue<long>(other.languageIDValue);
                this.wordValue = new EditableValue<string>(other.wordValue);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected SpellCheckWord(SerializationInfo info, StreamingContext context)
        {
            // The keys "S", "I" and "Language" must stay identical to those written in
            // GetObjectData. Both events are NonSerialized, so a deserialized instance starts with
            // no subscribers.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // The 0 and 1 in the context's additional field must pair with the same indexes in
            // GetObjectData, or the two values are read from each other's entries.
            this.languageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.wordValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            Language = (Language) info.GetValue("Language", typeof(Language));
        }

        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Write order and keys here are the contract read back by the protected deserializing
            // constructor.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            this.languageIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.wordValue.GetObjectData(info, new StreamingContext(context.State, 1));
            info.AddValue("Language", this.Language);
        }

        /// <summary>
        /// Creates a copy of this <see cref="SpellCheckWord"/> object.
        /// </summary>
        /// <returns>A copy of this <see cref="SpellCheckWord"/>.</returns>
        object ICloneable.Clone()
        {
            return new SpellCheckWord(this);
        }


        #endregion

         /// <summary>
        /// Rejects any changes since the last time changes were accepted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (this.IsChanged)
            {
                // The null-named shared args tell listeners that every property may have changed,
                // since both values can revert at once. Nothing is raised when there are no
                // changes.
                OnPropertyChanging(allPropertiesChangingArgs);
                languageIDValue.RejectChanges();
                wordValue.RejectChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Accepts any changes since the last time changes were accepted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (this.IsChanged)
            {
                // Events fire only if something changed. Listeners get one changing and one
                // changed notification for all properties, not one per field.
                OnPropertyChanging(allPropertiesChangingArgs);
                languageIDValue.AcceptChanges();
                wordValue.AcceptChanges();
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Determines if this instance of SpellCheckWord has been changed since
        /// the last time changes were accepted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            // This reflects only the two key values; Saved and Language are not counted.
            get { return languageIDValue.IsChanged || wordValue.IsChanged; }
        }

        /// <summary>
        /// Begins tracking property changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Edit scoping is handled by each EditableValue. None of BeginEdit, CancelEdit or
            // EndEdit raises property events, so CancelEdit can change values without notifying
            // listeners.
            languageIDValue.BeginEdit();
            wordValue.BeginEdit();
        }

        /// <summary>
        /// Cancels property changes made after calling BeginEdit().
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            languageIDValue.CancelEdit();
            wordValue.CancelEdit();
        }

        /// <summary>
        /// Ends tracking property changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            languageIDValue.EndEdit();
            wordValue.EndEdit();
        }

        /// <summary>
        /// Occurs when a property value is changed on this <see>
        ///     </see>
        ///   .
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a property value on this <see>
        ///     </see>
        ///   has changed.
        /// </summary>
        /// <param name="args">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// Occurs when a property value is changing on this <see>
        ///     </see>
        ///   .
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Called just before a property value on this <see>
        ///     </see>
        ///   is changed.
        /// </summary>
        /// <param name="args">The <see cref="System.ComponentModel.PropertyChangingEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, args);
            }
        }

        /// <summary>
        /// Indicates if this instance has been saved.
        /// </summary>
        /// <value><c>true</c> if saved; otherwise, <c>false</c>.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool Saved
        {
            get { return saved; }
            // Setting Saved raises no event and doesn't affect IsChanged.
            set { saved = value; }
        }

        /// <summary>
        /// Indicates if this instance has been initialized.
        /// </summary>
        /// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// This flag is used to help determine if some or all of the
        /// default properties need to be assigned to a newly created instance.
        /// This does not "dirty" the instance, it simply helps determine if a
        /// newly created instance has or has not been populated.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized
        {
            // Explicit implementation, so this flag is reachable only through an IEntity
            // reference.
            get { return initialized; }
            set { initialized = value; }
        }

        /// <summary>
        /// Indexer for accessing a property using the property name.
        /// </summary>
        /// <value>The property value..</value>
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
        /// Determines whether <paramref name="propertyName">the specified property has</paramref>
        /// been changed since set was called.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// 	<c>true</c> if <paramref name="propertyName">the specified property is changed</paramref>; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // Names match case-sensitively against the private constants. Any other name,
            // including null, throws ArgumentOutOfRangeException.
            switch (propertyName)
            {
                case languageIDPropertyName:
                    return IsLanguageIDChanged;
                case wordPropertyName:
                    return IsWordChanged;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Gets the value of a property given the property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The value of the property.</returns>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case languageIDPropertyName:
                    return languageIDValue.Value;
                case wordPropertyName:
                    return wordValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Sets the value of a property given the property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to assign to the property.</param>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case languageIDPropertyName:
                    // Writing through the indexer skips the NotEqualsTo check and raises no
                    // PropertyChanging or PropertyChanged events. The unboxing cast needs a boxed
                    // long: a boxed int 5 throws InvalidCastException, and null throws
                    // NullReferenceException.
                    languageIDValue.Value = (long)value;
                    break;
                case wordPropertyName:
                    // A non-string value throws InvalidCastException, while null is accepted.
                    wordValue.Value = (string)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #region .NET Object overrides

        /// <summary>
        /// Determines whether the specified <see cref="SpellCheckWord"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="SpellCheckWord"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="SpellCheckWord"/>
        /// is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object other)
        {
            return this.Equals(other as SpellCheckWord);
        }

        /// <summary>
        /// Determines whether the specified <see cref="SpellCheckWord"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="SpellCheckWord"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="SpellCheckWord"/>
        /// is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(SpellCheckWord other)
        {
            if (other == null)
                return false;
            // Equality delegates to EditableValue equality for both keys. The Language reference
            // and the Saved and Initialized flags take no part in it.
            if (!other.languageIDValue.Equals(this.languageIDValue))
                return false;
            if (!other.wordValue.Equals(this.wordValue))
                return false;
            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// 
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // XOR of the two key hashes, so the hash changes whenever either key changes. Don't
            // mutate LanguageID or Word while the instance sits in a hash set or is a dictionary
            // key. This must keep using the same two fields that Equals compares.
            return 19088743 ^ this.languageIDValue.GetHashCode() ^ this.wordValue.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Gets the class descriptor.
        /// </summary>
        /// <value>The class descriptor.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                // Every read rebuilds the descriptor, allocating new lists and repeating the
                // resource lookups. Callers that need it often should keep the result.
                return SpellCheckWord.StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Gets the class descriptors.
        /// </summary>
        /// <value>The class descriptors.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Each property descriptor mirrors its Column attribute: the column name,
                // IsPrimaryKey, and CanBeNull = false as IsRequired. Keep these, and the copy in
                // GetDescriptorByID, in step with the attributes.
                List<LinkTablePropertyDescriptor> linkTableProps = new List<LinkTablePropertyDescriptor>();
                linkTableProps.Add(new LinkTablePropertyDescriptor
                   {
                        ID = 0,
                        Name = languageIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(SpellCheckWord).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckWord_LanguageID"),
                        Type = PropertyTypes.Long,
                        ColumnName = "LANG_ID",
                        DefaultValue = "-1",
                        Comments = "Language ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    });
                linkTableProps.Add(new LinkTablePropertyDescriptor
                   {
                        ID = 0,
                        Name = wordPropertyName,
                        Caption = ResourceHelper.GetString(typeof(SpellCheckWord).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckWord_Word"),
                        Type = PropertyTypes.String,
                        ColumnName = "WORD",
                        DefaultValue = "",
                        Comments = "Word.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    });

                List<LinkTableReferenceDescriptor> linkTableRefs = new List<LinkTableReferenceDescriptor>();
                linkTableRefs.Add(new LinkTableReferenceDescriptor
                   {
                        ID = 0,
                        Name = "Language",
                        Caption = ResourceHelper.GetString(typeof(SpellCheckWord).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckWord_Language"),
                        Type = "Language",
                        ThisKey = languageIDPropertyName, 
                        Comments = "Language.",
                        GetClassDescriptor = () => Language.StaticClassDescriptor
                    });

                // ID 329 must equal the case label in GetDescriptorByID, or lookup by ID won't
                // find this descriptor.
                return new LinkTableDescriptor
                {
                    ID = 329,
                    Name = "SpellCheckWord",
                    Caption = ResourceHelper.GetString(typeof(SpellCheckWord).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckWord"),
                    Type = typeof(SpellCheckWord),
                    ImplementedInterfaces = new List<string>{ "ILinkTableRecord" },
                    TableName = "KERNEL.SPELL_CHK_WORDS",
                    MapObjectName = "KERNEL.SPELL_CHK_WORDS",
                    Comments = "User spell checker dictionary.",
                    FilterProperties =   new List<string>{ languageIDPropertyName, wordPropertyName },
                    DisplayFormat = "",
                    IsKernel = true,

                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    Properties = linkTableProps,
                    References = linkTableRefs
                };
            }
        }

        /// <summary>
        /// Exported through MEF under the "DescriptorLocator" contract. Its body duplicates
        /// StaticClassDescriptor, so any change to the descriptor has to be made in both places.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 329:
                    List<LinkTablePropertyDescriptor> linkTableProps0 = new List<LinkTablePropertyDescriptor>();
                    linkTableProps0.Add(new LinkTablePropertyDescriptor
                   {
                        ID = 0,
                        Name = languageIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(SpellCheckWord).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckWord_LanguageID"),
                        Type = PropertyTypes.Long,
                        ColumnName = "LANG_ID",
                        DefaultValue = "-1",
                        Comments = "Language ID.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    });
                linkTableProps0.Add(new LinkTablePropertyDescriptor
                   {
                        ID = 0,
                        Name = wordPropertyName,
                        Caption = ResourceHelper.GetString(typeof(SpellCheckWord).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckWord_Word"),
                        Type = PropertyTypes.String,
                        ColumnName = "WORD",
                        DefaultValue = "",
                        Comments = "Word.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true,
                    });

                    List<LinkTableReferenceDescriptor> linkTableRefs0 = new List<LinkTableReferenceDescriptor>();
                    linkTableRefs0.Add(new LinkTableReferenceDescriptor
                   {
                        ID = 0,
                        Name = "Language",
                        Caption = ResourceHelper.GetString(typeof(SpellCheckWord).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckWord_Language"),
                        Type = "Language",
                        ThisKey = languageIDPropertyName, 
                        Comments = "Language.",
                        GetClassDescriptor = () => Language.StaticClassDescriptor
                    });

                   return new LinkTableDescriptor
                    {
                        ID = 329,
                        Name = "SpellCheckWord",
                        Caption = ResourceHelper.GetString(typeof(SpellCheckWord).Assembly, "Ultima.Metadata.Classes.Resources", "SpellCheckWord"),
                        Type = typeof(SpellCheckWord),
                        ImplementedInterfaces = new List<string>{ "ILinkTableRecord" },
                        TableName = "KERNEL.SPELL_CHK_WORDS",
                        MapObjectName = "KERNEL.SPELL_CHK_WORDS",
                        Comments = "User spell checker dictionary.",
                        FilterProperties =   new List<string>{ languageIDPropertyName, wordPropertyName },
                        DisplayFormat = "",
                        IsKernel = true,

                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null,
                        Properties = linkTableProps0,
                        References = linkTableRefs0
                    };
            }
            // Any ID other than 329 gives null rather than an exception.
            return null;
        }

        /// <summary>
        /// Returns a formated string representation of this object.
        /// </summary>
        /// <returns>
        /// A formated string representing of this object.
        /// </returns>
        public override string ToString()
        {
            // Only FormatException is caught. It is traced and turned into a message, so a bad
            // display format shows up as text. Other exceptions propagate.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                Trace.WriteLine(ex.ToString());
                return "SpellCheckWord.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        // Note: we only need to declare a single changing event and a single changed event
        // instance for all instances of this class because these event arguments are immutable.
        static PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs(languageIDPropertyName);
        /// <summary>
        /// The args are immutable and carry only a property name, so one shared instance per
        /// property serves every object.
        /// </summary>
        static PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs(languageIDPropertyName);
        static PropertyChangingEventArgs wordPropertyChangingArgs = new PropertyChangingEventArgs(wordPropertyName);
        static PropertyChangedEventArgs wordPropertyChangedArgs = new PropertyChangedEventArgs(wordPropertyName);
        // Note: we only need to declare a single changing event and a single changed event
        // instance for all instances of this class because these event arguments are immutable.
        // In addition, because we pass null as the property name we can use some shared instances
        // for those events as well.
        static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        /// <summary>
        /// A null property name is the INotifyPropertyChanged convention for "all properties
        /// changed", used by AcceptChanges and RejectChanges.
        /// </summary>
        static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
    }
}
