/*
 * Holds one script record as an editable, change-tracked entity mapped to the KERNEL.VSCRIPTS
 * object: its name, text, generated text, generator data, resources and the keys of its type,
 * group and parent. Every scalar column sits in an EditableValue wrapper, and the typed
 * properties, the string indexer, the edit and accept/reject methods, equality, hashing and binary
 * serialization all go through those wrappers in one fixed order. Three DictionaryTable child
 * lists hold related rows, and their ListChanged events are relayed as PropertyChanged on the
 * script. Setters raise PropertyChanging before and PropertyChanged after a real change.
 * BeginEdit, EndEdit and CancelEdit cover only the scalar wrappers, while AcceptChanges and
 * RejectChanges also reach the lists. Class metadata is built on demand as a DictionaryDescriptor,
 * exported to MEF both as a static property and through an ID-keyed locator, and the
 * IDictionaryRecord stores expose the child lists by name.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Filtering;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Serializable is paired with ISerializable, so binary serialization runs through
    /// GetObjectData and the protected SerializationInfo constructor instead of copying fields
    /// automatically; a new field must be added to both by hand. The Table mapping names
    /// KERNEL.VSCRIPTS, which is the MapObjectName in the class descriptor below, not its
    /// TableName.
    /// </summary>
    [Serializable]
    [LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script")]
    [Table(Name = "KERNEL.VSCRIPTS")]
    public class Script: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<Script>
    {
        #region Private Fields

        /// <summary>
        /// Scalar column values, each in an EditableValue wrapper that the bulk methods below query
        /// and update for change and edit state. Every bulk method visits the wrappers in this
        /// declaration order, and serialization gives each one a slot number by that position, 0
        /// for ID through 11 for ParentID, so reordering here means reordering in both
        /// serialization methods too.
        /// </summary>
        EditableValue<long> idValue;
        EditableValue<string> nameValue;
        EditableValue<string> referencesValue;
        EditableValue<string> textValue;
        EditableValue<string> generatedTextValue;
        EditableValue<string> generatorDataValue;
        EditableValue<string> neutralResourcesValue;
        EditableValue<string> devCommentsValue;
        EditableValue<string> mefCacheValue;
        /// <summary>
        /// TypeID and GroupID are the only wrappers created by a field initializer, both starting
        /// at -1, which matches the "-1" DefaultValue the class descriptor gives these two required
        /// columns. The parameterless constructor leaves the other wrappers at their field default;
        /// only the copying and deserialization constructors assign them.
        /// </summary>
        EditableValue<long> typeIDValue = new EditableValue<long>(-1);
        EditableValue<long> groupIDValue = new EditableValue<long>(-1);
        /// <summary>
        /// ParentID is the only nullable key, matching PARENT_OBJ_ID being mapped with CanBeNull =
        /// true and described as not required, so a script can exist with no ParentID.
        /// </summary>
        EditableValue<long?> parentIDValue;

        /// <summary>
        /// Flags kept outside the EditableValue scheme: saved backs Saved and initialized backs
        /// IEntity.Initialized. Both are written to serialization under the keys S and I, but
        /// neither takes part in equality, hashing, change tracking, the edit methods or the copy
        /// constructor.
        /// </summary>
        bool saved;
        bool initialized;

        /// <summary>
        /// Gets the name of the ID property.
        /// </summary>
        private const string idPropertyName = "ID";

        /// <summary>
        /// Gets the name of the Name property.
        /// </summary>
        private const string namePropertyName = "Name";

        /// <summary>
        /// Gets the name of the References property.
        /// </summary>
        private const string referencesPropertyName = "References";

        /// <summary>
        /// Gets the name of the Text property.
        /// </summary>
        private const string textPropertyName = "Text";

        /// <summary>
        /// Gets the name of the GeneratedText property.
        /// </summary>
        private const string generatedTextPropertyName = "GeneratedText";

        /// <summary>
        /// Gets the name of the GeneratorData property.
        /// </summary>
        private const string generatorDataPropertyName = "GeneratorData";

        /// <summary>
        /// Gets the name of the NeutralResources property.
        /// </summary>
        private const string neutralResourcesPropertyName = "NeutralResources";

        /// <summary>
        /// Gets the name of the DevComments property.
        /// </summary>
        private const string devCommentsPropertyName = "DevComments";

        /// <summary>
        /// Gets the name of the MefCache property.
        /// </summary>
        private const string mefCachePropertyName = "MefCache";

        /// <summary>
        /// Gets the name of the TypeID property.
        /// </summary>
        private const string typeIDPropertyName = "TypeID";

        /// <summary>
        /// Gets the name of the GroupID property.
        /// </summary>
        private const string groupIDPropertyName = "GroupID";

        /// <summary>
        /// Gets the name of the ParentID property.
        /// </summary>
        private const string parentIDPropertyName = "ParentID";

        /// <summary>
        /// Event-argument objects are built once per type and shared by every instance, so a setter
        /// raises its events without allocating. The text in each must stay the same as the
        /// property name and its name constant, or bound views refresh the wrong member.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
        private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
        private static PropertyChangingEventArgs referencesPropertyChangingArgs = new PropertyChangingEventArgs("References");
        private static PropertyChangedEventArgs referencesPropertyChangedArgs = new PropertyChangedEventArgs("References");
        private static PropertyChangingEventArgs textPropertyChangingArgs = new PropertyChangingEventArgs("Text");
        private static PropertyChangedEventArgs textPropertyChangedArgs = new PropertyChangedEventArgs("Text");
        private static PropertyChangingEventArgs generatedTextPropertyChangingArgs = new PropertyChangingEventArgs("GeneratedText");
        private static PropertyChangedEventArgs generatedTextPropertyChangedArgs = new PropertyChangedEventArgs("GeneratedText");
        private static PropertyChangingEventArgs generatorDataPropertyChangingArgs = new PropertyChangingEventArgs("GeneratorData");
        private static PropertyChangedEventArgs generatorDataPropertyChangedArgs = new PropertyChangedEventArgs("GeneratorData");
        private static PropertyChangingEventArgs neutralResourcesPropertyChangingArgs = new PropertyChangingEventArgs("NeutralResources");
        private static PropertyChangedEventArgs neutralResourcesPropertyChangedArgs = new PropertyChangedEventArgs("NeutralResources");
        private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs("DevComments");
        private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs("DevComments");
        private static PropertyChangingEventArgs mefCachePropertyChangingArgs = new PropertyChangingEventArgs("MefCache");
        private static PropertyChangedEventArgs mefCachePropertyChangedArgs = new PropertyChangedEventArgs("MefCache");
        private static PropertyChangingEventArgs typeIDPropertyChangingArgs = new PropertyChangingEventArgs("TypeID");
        private static PropertyChangedEventArgs typeIDPropertyChangedArgs = new PropertyChangedEventArgs("TypeID");
        private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs("GroupID");
        private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs("GroupID");
        private static PropertyChangingEventArgs parentIDPropertyChangingArgs = new PropertyChangingEventArgs("ParentID");
        private static PropertyChangedEventArgs parentIDPropertyChangedArgs = new PropertyChangedEventArgs("ParentID");

        /// <summary>
        /// A null property name is the INotifyPropertyChanged convention for all properties of the
        /// object changing at once; AcceptChanges and RejectChanges raise these around their bulk
        /// updates instead of one event per field.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        #endregion

        #region Public Constants

        /// <summary>
        /// Gets the display format of the record value.
        /// </summary>
        public const string ValueDisplayFormat = "{Name}";

        /// <summary>
        /// Gets the identity of the common dictionary event handler script.
        /// </summary>
        public const long CommonDictionaryEventHandler = 1001L;

        /// <summary>
        /// Gets the identity of the common document event handler script.
        /// </summary>
        public const long CommonDocumentEventHandler = 1002L;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Script" /> class.
        /// </summary>
        public Script()
        {
            // The child tables are created here and, since their setters are private, can only be
            // replaced by the constructors. Each ListChanged is forwarded as a PropertyChanged
            // naming the list, so a listener on the script hears of child-row changes without
            // subscribing to each table. These argument objects are made on each event, not taken
            // from the static cache.
            this.Resources = new DictionaryTable<ScriptResource>();
            this.Resources.ListChanged +=
                (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Resources"));
            this.Tags = new DictionaryTable<MetadataTag>();
            this.Tags.ListChanged +=
                (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
            this.CaptionTranslations.ListChanged +=
                (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
        }

        /// <summary>
        /// Copies the specified object. This logic is called by the Clone method.
        /// </summary>
        /// <param name="other">The object to make a copy of.</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public Script(Script other) : this()
        {
            // A null source leaves the object exactly as the parameterless constructor built it:
            // empty lists, TypeID and GroupID at -1 and the other wrappers unassigned.
            if (other != null)
            {
                // Every scalar wrapper is rebuilt through EditableValue's copying constructor, so
                // the copy has its own wrapper objects and later edits to it do not go into the
                // source's wrappers.
                this.idValue = new EditableValue<long>(other.idValue);
                this.nameValue = new EditableValue<string>(other.nameValue);
                this.referencesValue = new EditableValue<string>(other.referencesValue);
                this.textValue = new EditableValue<string>(other.textValue);
                this.generatedTextValue = new EditableValue<string>(other.generatedTextValue);
                this.generatorDataValue = new EditableValue<string>(other.generatorDataValue);
                this.neutralResourcesValue = new EditableValue<string>(other.neutralResourcesValue);
                this.devCommentsValue = new EditableValue<string>(other.devCommentsValue);
                this.mefCacheValue = new EditableValue<string>(other.mefCacheValue);
                this.typeIDValue = new EditableValue<long>(other.typeIDValue);
                this.groupIDValue = new EditableValue<long>(other.groupIDValue);
                this.parentIDValue = new EditableValue<long?>(other.parentIDValue);

                // The tables made by this() are replaced with new ones filled by CopyFrom, whose
                // factory builds each row through its own copy constructor, so the copy holds new
                // ScriptResource, MetadataTag and MetadataTranslation objects rather than the
                // source's rows. The forwarding handler is attached after CopyFrom, so filling
                // raises no PropertyChanged through it.
                this.Resources = new DictionaryTable<ScriptResource>();
                this.Resources.CopyFrom(other.Resources, x => new ScriptResource(x));
                this.Resources.ListChanged +=
                    (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Resources"));
                this.Tags = new DictionaryTable<MetadataTag>();
                this.Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
                this.Tags.ListChanged +=
                    (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
                // ScriptType, ScriptGroup, Parent and the two flags are not copied anywhere in
                // this constructor, so a copy starts with those associations null and both flags
                // false until they are set again.
                this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
                this.CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new MetadataTranslation(x));
                this.CaptionTranslations.ListChanged +=
                    (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            }
        }

        /// <summary>
        /// Deserialization constructer for binary (de)serialization.
        /// </summary>
        /// <param name="info">The SerializationInfo from which to deserialize the object.</param>
        /// <param name="context">The source and destination of the serialized stream associated with the Script.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected Script(SerializationInfo info, StreamingContext context)
        {
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");

            // Each wrapper is restored with the additional-context number of its field; within
            // this class, calls for wrappers of the same type differ only in that number, so it
            // must match the number GetObjectData used for the same field. Example: Text is read
            // with 3 because GetObjectData wrote it with 3.
            this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
            this.referencesValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
            this.textValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
            this.generatedTextValue = new EditableValue<string>(info, new StreamingContext(context.State, 4));
            this.generatorDataValue = new EditableValue<string>(info, new StreamingContext(context.State, 5));
            this.neutralResourcesValue = new EditableValue<string>(info, new StreamingContext(context.State, 6));
            this.devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 7));
            this.mefCacheValue = new EditableValue<string>(info, new StreamingContext(context.State, 8));
            this.typeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 9));
            this.groupIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 10));
            this.parentIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 11));

            // The lists come back as whole serialized DictionaryTable objects, with every child
            // row, and get the same ListChanged forwarding handlers the other constructors attach.
            this.Resources = (DictionaryTable<ScriptResource>)info.GetValue("Resources", typeof(DictionaryTable<ScriptResource>));
            this.Resources.ListChanged +=
                (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Resources"));
            this.Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
            this.Tags.ListChanged +=
                (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Tags"));
            this.CaptionTranslations = (DictionaryTable<MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>));
            this.CaptionTranslations.ListChanged +=
                (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("CaptionTranslations"));
            // The associated ScriptType, ScriptGroup and Parent objects are restored as serialized
            // objects, unlike the copy constructor, which leaves them unset.
            this.ScriptType = (ScriptType)info.GetValue("ScriptType", typeof(ScriptType));
            this.ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
            this.Parent = (MetadataObject)info.GetValue("Parent", typeof(MetadataObject));
        }

        /// <summary>
        /// Gets an object's data for binary serialization.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The source and destination of the serialized stream associated with the Script.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the flags, then each wrapper with its context number, then the three lists
            // and the three associated objects; the deserialization constructor reads exactly
            // these keys and numbers, so the two must be edited together. The PropertyChanged and
            // PropertyChanging subscribers and the two lazily built key-value stores are not
            // written.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);

            // Numbers 0 to 11 follow field declaration order and are the same ones the
            // deserialization constructor passes, so each wrapper's data is read back into the
            // wrapper it came from.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.referencesValue.GetObjectData(info, new StreamingContext(context.State, 2));
            this.textValue.GetObjectData(info, new StreamingContext(context.State, 3));
            this.generatedTextValue.GetObjectData(info, new StreamingContext(context.State, 4));
            this.generatorDataValue.GetObjectData(info, new StreamingContext(context.State, 5));
            this.neutralResourcesValue.GetObjectData(info, new StreamingContext(context.State, 6));
            this.devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 7));
            this.mefCacheValue.GetObjectData(info, new StreamingContext(context.State, 8));
            this.typeIDValue.GetObjectData(info, new StreamingContext(context.State, 9));
            this.groupIDValue.GetObjectData(info, new StreamingContext(context.State, 10));
            this.parentIDValue.GetObjectData(info, new StreamingContext(context.State, 11));

            // The lists and associations are added as objects, so the serialized graph contains
            // every child row and the whole ScriptType, ScriptGroup and Parent objects, not only
            // their keys.
            info.AddValue("Resources", this.Resources);
            info.AddValue("Tags", this.Tags);
            info.AddValue("CaptionTranslations", this.CaptionTranslations);
            info.AddValue("ScriptType", this.ScriptType);
            info.AddValue("ScriptGroup", this.ScriptGroup);
            info.AddValue("Parent", this.Parent);
       }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        object ICloneable.Clone()
        {
            // Cloning is the copy constructor: scalar wrappers and child rows are duplicated, the
            // associations and the Saved and Initialized flags are not, and the clone starts with
            // no event subscribers.
            return new Script(this);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the ID of the script.
        /// </summary>
        [Column(Name = "ID", IsPrimaryKey = true, CanBeNull = false)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_ID")]
        public long ID
        {
            get
            {
                return this.idValue.Value;
            }
            set
            {
                // NotEqualsTo filters out assignments of the current value, so writing ID = 5 to a
                // script whose ID is already 5 raises no events and leaves the wrapper alone.
                // Otherwise PropertyChanging fires while the old value is still readable, then the
                // value is stored and PropertyChanged fires; the other scalar setters follow this
                // same order.
                if (this.idValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the localized name of the script.
        /// </summary>
        [Column(Name = "NAME", CanBeNull = false)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_Name")]
        public string Name
        {
            get
            {
                return this.nameValue.Value;
            }
            set
            {
                // Name feeds ToString through the {Name} display format and is the descriptor's
                // default search property and a lookup property, so changing it changes how the
                // script is shown and found. The setter does no null or empty check of its own, so
                // a null Name is stored and announced like any other value.
                if (this.nameValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(namePropertyChangingArgs);
                    this.nameValue.Value = value;
                    this.OnPropertyChanged(namePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the references list.
        /// </summary>
        [Column(Name = "REFERENCES", CanBeNull = true)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_References")]
        public string References
        {
            get
            {
                return this.referencesValue.Value;
            }
            set
            {
                // References is nullable in both its column mapping and its descriptor, and is one
                // of the filter properties; the setter stores whatever string it receives.
                if (this.referencesValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(referencesPropertyChangingArgs);
                    this.referencesValue.Value = value;
                    this.OnPropertyChanged(referencesPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the script text.
        /// </summary>
        [Column(Name = "TEXT", CanBeNull = false)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_Text")]
        public string Text
        {
            get
            {
                return this.textValue.Value;
            }
            set
            {
                // Text is the script body, mapped as a non-null column and described as a
                // LargeString; it is not in the descriptor's filter properties.
                if (this.textValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(textPropertyChangingArgs);
                    this.textValue.Value = value;
                    this.OnPropertyChanged(textPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the generated text.
        /// </summary>
        [Column(Name = "GENERATED_TEXT", CanBeNull = true)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_GeneratedText")]
        public string GeneratedText
        {
            get
            {
                return this.generatedTextValue.Value;
            }
            set
            {
                // GeneratedText is stored on its own; nothing in this class derives it from Text,
                // so assigning Text leaves GeneratedText unchanged until it is set itself.
                if (this.generatedTextValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(generatedTextPropertyChangingArgs);
                    this.generatedTextValue.Value = value;
                    this.OnPropertyChanged(generatedTextPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the script type-specific data for script generator.
        /// </summary>
        [Column(Name = "GENERATOR_DATA", CanBeNull = true)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_GeneratorData")]
        public string GeneratorData
        {
            get
            {
                return this.generatorDataValue.Value;
            }
            set
            {
                // GeneratorData is a nullable column described as a NonLocalizedString and listed
                // as a filter property; the setter stores whatever string it receives.
                if (this.generatorDataValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(generatorDataPropertyChangingArgs);
                    this.generatorDataValue.Value = value;
                    this.OnPropertyChanged(generatorDataPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the language-neutral resources.
        /// </summary>
        [Column(Name = "NEUTRAL_RESOURCES", CanBeNull = true)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_NeutralResources")]
        public string NeutralResources
        {
            get
            {
                return this.neutralResourcesValue.Value;
            }
            set
            {
                // NeutralResources is a nullable LargeString column that is separate from the
                // Resources child list; changing one does not affect the other in this class.
                if (this.neutralResourcesValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(neutralResourcesPropertyChangingArgs);
                    this.neutralResourcesValue.Value = value;
                    this.OnPropertyChanged(neutralResourcesPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the developer's comments.
        /// </summary>
        [Column(Name = "DEV_COMMENT", CanBeNull = true)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_DevComments")]
        public string DevComments
        {
            get
            {
                return this.devCommentsValue.Value;
            }
            set
            {
                // DevComments maps to the DEV_COMMENT column, singular, while the property and its
                // name constant are plural; the descriptor's ColumnName uses the same singular
                // form, so the two mappings agree.
                if (this.devCommentsValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(devCommentsPropertyChangingArgs);
                    this.devCommentsValue.Value = value;
                    this.OnPropertyChanged(devCommentsPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the cached metadata catalog aggregation.
        /// </summary>
        [Column(Name = "MEF_CACHE", CanBeNull = true)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_MefCache")]
        public string MefCache
        {
            get
            {
                return this.mefCacheValue.Value;
            }
            set
            {
                // MefCache is a nullable LargeString column; like the other scalar setters it
                // touches the wrapper and raises events only when the new value differs.
                if (this.mefCacheValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(mefCachePropertyChangingArgs);
                    this.mefCacheValue.Value = value;
                    this.OnPropertyChanged(mefCachePropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the script type identity.
        /// </summary>
        [Column(Name = "SCRIPT_TYPE_OBJ_ID", CanBeNull = false)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_TypeID")]
        public long TypeID
        {
            get
            {
                return this.typeIDValue.Value;
            }
            set
            {
                // TypeID holds the key of the related ScriptType. Changing it does not reload or
                // clear the ScriptType property, and setting ScriptType does not write TypeID, so
                // the two can disagree until both are set.
                if (this.typeIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(typeIDPropertyChangingArgs);
                    this.typeIDValue.Value = value;
                    this.OnPropertyChanged(typeIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the script group identity.
        /// </summary>
        [Column(Name = "SCRIPT_GROUP_ID", CanBeNull = false)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_GroupID")]
        public long GroupID
        {
            get
            {
                return this.groupIDValue.Value;
            }
            set
            {
                // GroupID holds the key of the related ScriptGroup and is independent of the
                // ScriptGroup property in the same way TypeID is of ScriptType.
                if (this.groupIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(groupIDPropertyChangingArgs);
                    this.groupIDValue.Value = value;
                    this.OnPropertyChanged(groupIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the parent metadata object identity.
        /// </summary>
        [Column(Name = "PARENT_OBJ_ID", CanBeNull = true)]
        [Browsable(true), LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_ParentID")]
        public long? ParentID
        {
            get
            {
                return this.parentIDValue.Value;
            }
            set
            {
                // Null can be assigned and goes through the same NotEqualsTo guard as any number;
                // the Parent property is not touched when ParentID changes.
                if (this.parentIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(parentIDPropertyChangingArgs);
                    this.parentIDValue.Value = value;
                    this.OnPropertyChanged(parentIDPropertyChangedArgs);
                }
            }
        }


        /// <summary>
        /// Backing field for the ScriptType association, linked by TypeID to the other class's ID.
        /// The association properties are plain get and set with no events and no change tracking,
        /// so assigning them marks nothing as changed and RejectChanges or CancelEdit never undo
        /// them.
        /// </summary>
        private ScriptType scriptTypeValue;

        /// <summary>
        /// Gets or sets a reference to the associated script type.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "TypeID", OtherKey = "ID")]
        [LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_ScriptType")]
        public ScriptType ScriptType
        {
            get
            {
                return this.scriptTypeValue;
            }
            set
            {
                this.scriptTypeValue = value;
            }
        }

        /// <summary>
        /// Backing field for the ScriptGroup association, linked by GroupID; it is written to
        /// serialization and read back, but is not copied by the copy constructor.
        /// </summary>
        private ScriptGroup scriptGroupValue;

        /// <summary>
        /// Gets or sets a reference to the associated script group.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "GroupID", OtherKey = "ID")]
        [LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_ScriptGroup")]
        public ScriptGroup ScriptGroup
        {
            get
            {
                return this.scriptGroupValue;
            }
            set
            {
                this.scriptGroupValue = value;
            }
        }

        /// <summary>
        /// Backing field for the Parent association, keyed by the nullable ParentID, so it can
        /// legitimately stay null.
        /// </summary>
        private MetadataObject parentValue;

        /// <summary>
        /// Gets or sets a reference to the associated parent object.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ParentID", OtherKey = "ID")]
        [LocalizedDisplayNameAttribute(typeof(Script), "Ultima.Metadata.Classes.Resources", "Script_Parent")]
        public MetadataObject Parent
        {
            get
            {
                return this.parentValue;
            }
            set
            {
                this.parentValue = value;
            }
        }

        /// <summary>
        /// The child tables can be read and edited but not swapped from outside; callers change
        /// their contents, and those changes reach the script through the forwarding handlers. Each
        /// list is keyed on this script's ID: Resources on ScriptID, Tags and CaptionTranslations
        /// on RefObjectID.
        /// </summary>
        private DictionaryTable<ScriptResource> resourcesValue;

        /// <summary>
        /// Gets or sets a list of associated Resources list.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "ScriptID")]
        public DictionaryTable<ScriptResource> Resources
        {
            get
            {
                return this.resourcesValue;
            }
            private set
            {
                this.resourcesValue = value;
            }
        }

        /// <summary>
        /// Tags and CaptionTranslations both link on RefObjectID to this script's ID, so one ID
        /// value selects the rows of both lists.
        /// </summary>
        private DictionaryTable<MetadataTag> tagsValue;

        /// <summary>
        /// Gets or sets a list of associated Tags list.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTag> Tags
        {
            get
            {
                return this.tagsValue;
            }
            private set
            {
                this.tagsValue = value;
            }
        }

        /// <summary>
        /// CaptionTranslations joins Resources and Tags in the aggregate IsChanged, in
        /// AcceptChanges and RejectChanges and in Equals, but not in the edit methods or
        /// GetHashCode.
        /// </summary>
        private DictionaryTable<MetadataTranslation> captionTranslationsValue;

        /// <summary>
        /// Gets or sets a list of associated CaptionTranslations list.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public DictionaryTable<MetadataTranslation> CaptionTranslations
        {
            get
            {
                return this.captionTranslationsValue;
            }
            private set
            {
                this.captionTranslationsValue = value;
            }
        }
        #endregion

        #region Public Properties Modification Tracking


        /// <summary>
        /// Gets a value indicating whether the ID property value has changed since it was last checked.
        /// </summary>
        [BrowsableAttribute(false), EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool IsIDChanged
        {
            get
            {
                // Each per-column flag reports only its own wrapper's IsChanged; the aggregate
                // IsChanged further down also counts the three child lists.
                return this.idValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Name property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsNameChanged
        {
            get
            {
                // Reads only the Name wrapper; IsPropertyChanged("Name") routes here, so the two
                // always give the same answer.
                return this.nameValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the References property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsReferencesChanged
        {
            get
            {
                return this.referencesValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Text property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsTextChanged
        {
            get
            {
                return this.textValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the GeneratedText property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsGeneratedTextChanged
        {
            get
            {
                return this.generatedTextValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the GeneratorData property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsGeneratorDataChanged
        {
            get
            {
                return this.generatorDataValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the NeutralResources property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsNeutralResourcesChanged
        {
            get
            {
                return this.neutralResourcesValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DevComments property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsDevCommentsChanged
        {
            get
            {
                return this.devCommentsValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the MefCache property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsMefCacheChanged
        {
            get
            {
                return this.mefCacheValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the TypeID property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsTypeIDChanged
        {
            get
            {
                return this.typeIDValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the GroupID property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsGroupIDChanged
        {
            get
            {
                return this.groupIDValue.IsChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the ParentID property value has changed since it was last checked.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsParentIDChanged
        {
            get
            {
                // There are per-column flags for the twelve scalar columns only; changes in the
                // child lists are visible through the aggregate IsChanged and the lists
                // themselves, and association objects have no flag at all.
                return this.parentIDValue.IsChanged;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Cancels the current edit of the object, rejecting any changes that were applied to the object.
        /// Calling this does not cause the object to be removed from it's associated DictionaryTable or StructTable (if any).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // Does nothing, not even an event, when IsChanged is false. Otherwise one
            // all-properties Changing event is raised, every scalar wrapper and then every child
            // table is reverted, and one all-properties Changed event follows. The association
            // objects are not touched and may no longer fit the reverted keys.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.RejectChanges();
                this.nameValue.RejectChanges();
                this.referencesValue.RejectChanges();
                this.textValue.RejectChanges();
                this.generatedTextValue.RejectChanges();
                this.generatorDataValue.RejectChanges();
                this.neutralResourcesValue.RejectChanges();
                this.devCommentsValue.RejectChanges();
                this.mefCacheValue.RejectChanges();
                this.typeIDValue.RejectChanges();
                this.groupIDValue.RejectChanges();
                this.parentIDValue.RejectChanges();
                this.Resources.RejectChanges();
                this.Tags.RejectChanges();
                this.CaptionTranslations.RejectChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Sets the initial value of each property to the current value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Makes the current scalar values and child-table contents the new baseline, with the
            // same guard, order and broad events as RejectChanges. The Saved and Initialized flags
            // and the association objects are not touched.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                this.idValue.AcceptChanges();
                this.nameValue.AcceptChanges();
                this.referencesValue.AcceptChanges();
                this.textValue.AcceptChanges();
                this.generatedTextValue.AcceptChanges();
                this.generatorDataValue.AcceptChanges();
                this.neutralResourcesValue.AcceptChanges();
                this.devCommentsValue.AcceptChanges();
                this.mefCacheValue.AcceptChanges();
                this.typeIDValue.AcceptChanges();
                this.groupIDValue.AcceptChanges();
                this.parentIDValue.AcceptChanges();
                this.Resources.AcceptChanges();
                this.Tags.AcceptChanges();
                this.CaptionTranslations.AcceptChanges();
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object has been modified.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool IsChanged
        {
            get
            {
                // Uses the non-short-circuit | operator, so every wrapper's and every table's
                // IsChanged getter runs on each read even after one of them returns true. The
                // result is true when any scalar column or any of the three child tables reports a
                // change; edits to ScriptType, ScriptGroup, Parent or the two flags never make it
                // true.
                return this.idValue.IsChanged |
                    		this.nameValue.IsChanged |
                    		this.referencesValue.IsChanged |
                    		this.textValue.IsChanged |
                    		this.generatedTextValue.IsChanged |
                    		this.generatorDataValue.IsChanged |
                    		this.neutralResourcesValue.IsChanged |
                    		this.devCommentsValue.IsChanged |
                    		this.mefCacheValue.IsChanged |
                    		this.typeIDValue.IsChanged |
                    		this.groupIDValue.IsChanged |
                    		this.parentIDValue.IsChanged |
                    this.Resources.IsChanged |
                    this.Tags.IsChanged |
                    this.CaptionTranslations.IsChanged;
            }
        }

        /// <summary>
        /// Begins an edit on an object. No validation is performed when setting the value of a property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Starts an edit on the twelve scalar wrappers only; the child tables and associations
            // take no part, so CancelEdit cannot undo row additions or removals in Resources, Tags
            // or CaptionTranslations. No property events are raised here.
            this.idValue.BeginEdit();
            this.nameValue.BeginEdit();
            this.referencesValue.BeginEdit();
            this.textValue.BeginEdit();
            this.generatedTextValue.BeginEdit();
            this.generatorDataValue.BeginEdit();
            this.neutralResourcesValue.BeginEdit();
            this.devCommentsValue.BeginEdit();
            this.mefCacheValue.BeginEdit();
            this.typeIDValue.BeginEdit();
            this.groupIDValue.BeginEdit();
            this.parentIDValue.BeginEdit();
        }

        /// <summary>
        /// Discards changes since the last EndEdit call.
        /// One or more properties cannot be restored to the value it had before BeginEdit was called 
        /// (for example, an automatic primary key)
        /// Therefore, you should generally consider discarding changes if you encounter exceptions
        /// when calling this method.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Returns each scalar wrapper to its state from BeginEdit, raising no property events,
            // so bound views are not told of the restored values by this method. The wrappers are
            // reverted in declaration order, ID first; if one call throws, the wrappers after it
            // are not reverted.
            this.idValue.CancelEdit();
            this.nameValue.CancelEdit();
            this.referencesValue.CancelEdit();
            this.textValue.CancelEdit();
            this.generatedTextValue.CancelEdit();
            this.generatorDataValue.CancelEdit();
            this.neutralResourcesValue.CancelEdit();
            this.devCommentsValue.CancelEdit();
            this.mefCacheValue.CancelEdit();
            this.typeIDValue.CancelEdit();
            this.groupIDValue.CancelEdit();
            this.parentIDValue.CancelEdit();
        }

        /// <summary>
        /// Pushes changes since the last BeginEdit
        /// or <see cref="AcceptChanges" /> call into the underlying object.
        /// This method is called explicity by the user,
        /// or automatically when the object is inserted into a <see cref="DictionaryTable{T}" />.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Commits the pending edit on each scalar wrapper; like BeginEdit and CancelEdit it
            // leaves the child tables alone and raises no events.
            this.idValue.EndEdit();
            this.nameValue.EndEdit();
            this.referencesValue.EndEdit();
            this.textValue.EndEdit();
            this.generatedTextValue.EndEdit();
            this.generatorDataValue.EndEdit();
            this.neutralResourcesValue.EndEdit();
            this.devCommentsValue.EndEdit();
            this.mefCacheValue.EndEdit();
            this.typeIDValue.EndEdit();
            this.groupIDValue.EndEdit();
            this.parentIDValue.EndEdit();
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when the value of a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Raises PropertyChanged with this script as sender and skips the call when nobody is
            // subscribed. The setters, the list forwarding handlers and the accept and reject
            // methods all route through here.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// Occurs when the value of a property is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises the PropertyChanging event.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Counterpart for PropertyChanging, called by the setters before a value is stored and
            // by AcceptChanges and RejectChanges before their bulk updates; being private, only
            // this class can raise it.
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, args);
            }
        }

        #endregion


        #region IEditable Members

        /// <summary>
        /// Gets or sets a value indicating whether the entity has been saved.
        /// Also, this property is used for Status indication in update data collections.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public bool Saved
        {
            get
            {
                // Plain flag with no change event and no effect on IsChanged; it is serialized
                // under S and ignored by Equals, GetHashCode and the copy constructor.
                return this.saved;
            }
            set
            {
                this.saved = value;
            }
        }

        /// <summary>
        /// Explicit IEntity implementation, so the flag is reachable only through an IEntity
        /// reference; it backs the initialized field that serialization writes under the key I.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        bool IEntity.Initialized
        {
            get
            {
                return this.initialized;
            }
            set
            {
                this.initialized = value;
            }
        }

        #endregion

        #region Property Value Get/Set

        /// <summary>
        /// Gets or sets the value of the named property.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                // Routes by property name to GetPropertyValue and SetPropertyValue, so only the
                // twelve scalar names are accepted; names such as Resources or ScriptType throw
                // ArgumentOutOfRangeException.
                return this.GetPropertyValue(propertyName);
            }
            set
            {
                this.SetPropertyValue(propertyName, value);
            }
        }


        /// <summary>
        /// Checks whether named property has been changed.
        /// </summary>
        /// <param name="propertyName">Name of the property to check.</param>
        /// <returns></returns>
        public bool IsPropertyChanged(string propertyName)
        {
            // The switch compares exact, case-sensitive strings against the name constants, so
            // "ID" works while "Id" throws ArgumentOutOfRangeException. The three list names are
            // not handled here either.
            switch (propertyName)
            {
                case idPropertyName:
                    return this.IsIDChanged;
                case namePropertyName:
                    return this.IsNameChanged;
                case referencesPropertyName:
                    return this.IsReferencesChanged;
                case textPropertyName:
                    return this.IsTextChanged;
                case generatedTextPropertyName:
                    return this.IsGeneratedTextChanged;
                case generatorDataPropertyName:
                    return this.IsGeneratorDataChanged;
                case neutralResourcesPropertyName:
                    return this.IsNeutralResourcesChanged;
                case devCommentsPropertyName:
                    return this.IsDevCommentsChanged;
                case mefCachePropertyName:
                    return this.IsMefCacheChanged;
                case typeIDPropertyName:
                    return this.IsTypeIDChanged;
                case groupIDPropertyName:
                    return this.IsGroupIDChanged;
                case parentIDPropertyName:
                    return this.IsParentIDChanged;
                default:
                    // Any unmatched name, including null, lands here, because a string switch
                    // sends null to default when no case matches it.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }


        /// <summary>
        /// Returns the raw wrapper value boxed to object: ID, TypeID and GroupID as boxed long,
        /// ParentID as a boxed long or null, and the rest as strings or null. The wrappers are read
        /// directly, which gives the same values the typed getters return.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return this.idValue.Value;
                case namePropertyName:
                    return this.nameValue.Value;
                case referencesPropertyName:
                    return this.referencesValue.Value;
                case textPropertyName:
                    return this.textValue.Value;
                case generatedTextPropertyName:
                    return this.generatedTextValue.Value;
                case generatorDataPropertyName:
                    return this.generatorDataValue.Value;
                case neutralResourcesPropertyName:
                    return this.neutralResourcesValue.Value;
                case devCommentsPropertyName:
                    return this.devCommentsValue.Value;
                case mefCachePropertyName:
                    return this.mefCacheValue.Value;
                case typeIDPropertyName:
                    return this.typeIDValue.Value;
                case groupIDPropertyName:
                    return this.groupIDValue.Value;
                case parentIDPropertyName:
                    return this.parentIDValue.Value;
                default:
                    // Same rule as IsPropertyChanged: only the twelve scalar names resolve, and
                    // anything else throws instead of returning null.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }


        /// <summary>
        /// Writes the wrapper directly, skipping the NotEqualsTo guard and both events that the
        /// typed setters raise, so bound views are not told about values set through the indexer.
        /// The casts unbox, so the runtime type must match: this["ID"] = 5L works, this["ID"] = 5
        /// (a boxed int) throws InvalidCastException, and this["TypeID"] = null throws
        /// NullReferenceException.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    this.idValue.Value = (long)(value);
                    break;
                case namePropertyName:
                    this.nameValue.Value = (string)(value);
                    break;
                case referencesPropertyName:
                    this.referencesValue.Value = (string)(value);
                    break;
                case textPropertyName:
                    this.textValue.Value = (string)(value);
                    break;
                case generatedTextPropertyName:
                    this.generatedTextValue.Value = (string)(value);
                    break;
                case generatorDataPropertyName:
                    this.generatorDataValue.Value = (string)(value);
                    break;
                case neutralResourcesPropertyName:
                    this.neutralResourcesValue.Value = (string)(value);
                    break;
                case devCommentsPropertyName:
                    this.devCommentsValue.Value = (string)(value);
                    break;
                case mefCachePropertyName:
                    this.mefCacheValue.Value = (string)(value);
                    break;
                case typeIDPropertyName:
                    this.typeIDValue.Value = (long)(value);
                    break;
                case groupIDPropertyName:
                    this.groupIDValue.Value = (long)(value);
                    break;
                case parentIDPropertyName:
                    // The nullable cast accepts either a boxed long or null, so this["ParentID"] =
                    // null clears the parent key while a boxed int still throws
                    // InvalidCastException.
                    this.parentIDValue.Value = (long?)(value);
                    break;
                default:
                    // An unknown name throws before anything is written, so no wrapper is left
                    // partly updated.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }


        #endregion

        #region Comparison & Hashing

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal
        /// to this instance. Returns true if the objects are equal.
        /// </summary>
        /// <param name="other">The other object to compare to.</param>
        /// <returns>
        /// 	<c>true</c> if [is equal to] [the specified other]; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object other)
        {
            // The as cast turns any non-Script argument, including null, into null, which the
            // typed Equals answers with false.
            return this.Equals(other as Script);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Script" /> is equal
        /// to this instance and returns true if the objects are equal.
        /// </summary>
        /// <param name="other">The other object to compare to.</param>
        /// <returns>
        /// 	<c>true</c> if [is equal to] [the specified other]; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(Script other)
        {
            // Compares value by value: the twelve wrappers through their own Equals, then each
            // child list. Saved, Initialized, ScriptType, ScriptGroup and Parent are ignored, so
            // two scripts with the same columns and rows but different flags or loaded
            // associations are equal.
            if (other == null)
            {
                return false;
            }
            // Each wrapper comparison is left to EditableValue.Equals; the first mismatch returns
            // false without checking the rest.
            if (!other.idValue.Equals(this.idValue))
            {
                return false;
            }
            if (!other.nameValue.Equals(this.nameValue))
            {
                return false;
            }
            if (!other.referencesValue.Equals(this.referencesValue))
            {
                return false;
            }
            if (!other.textValue.Equals(this.textValue))
            {
                return false;
            }
            if (!other.generatedTextValue.Equals(this.generatedTextValue))
            {
                return false;
            }
            if (!other.generatorDataValue.Equals(this.generatorDataValue))
            {
                return false;
            }
            if (!other.neutralResourcesValue.Equals(this.neutralResourcesValue))
            {
                return false;
            }
            if (!other.devCommentsValue.Equals(this.devCommentsValue))
            {
                return false;
            }
            if (!other.mefCacheValue.Equals(this.mefCacheValue))
            {
                return false;
            }
            if (!other.typeIDValue.Equals(this.typeIDValue))
            {
                return false;
            }
            if (!other.groupIDValue.Equals(this.groupIDValue))
            {
                return false;
            }
            if (!other.parentIDValue.Equals(this.parentIDValue))
            {
                return false;
            }
            // A list can only match when both sides have it or neither does. With both present,
            // the counts are compared first as a cheap rejection, then SequenceEqual compares rows
            // pairwise in order with their Equals, so the same rows in another order differ: [A,
            // B] against [B, A] fails at the first pair.
            if ((other.Resources == null) != (this.Resources == null))
            {
                return false;
            }
            if (other.Resources != null)
            {
                if (other.Resources.Count != this.Resources.Count)
                {
                    return false;
                }
                if (!other.Resources.SequenceEqual(this.Resources))
                {
                    return false;
                }
            }
            // Tags are checked with the same null, count and ordered-sequence rules as Resources.
            if ((other.Tags == null) != (this.Tags == null))
            {
                return false;
            }
            if (other.Tags != null)
            {
                if (other.Tags.Count != this.Tags.Count)
                {
                    return false;
                }
                if (!other.Tags.SequenceEqual(this.Tags))
                {
                    return false;
                }
            }
            // CaptionTranslations are checked the same way, so row order matters here too.
            if ((other.CaptionTranslations == null) != (this.CaptionTranslations == null))
            {
                return false;
            }
            if (other.CaptionTranslations != null)
            {
                if (other.CaptionTranslations.Count != this.CaptionTranslations.Count)
                {
                    return false;
                }
                if (!other.CaptionTranslations.SequenceEqual(this.CaptionTranslations))
                {
                    return false;
                }
            }
            // Reached only when every wrapper and all three lists matched.
            return true;
        }


        /// <summary>
        /// Gets a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // XORs a fixed constant with the hash of each of the twelve wrappers; the child lists
            // are left out, so scripts that differ only in their rows share a hash. That stays
            // consistent with Equals as long as equal wrappers give equal hashes, since equal
            // scripts always have equal wrappers.
            return 0x01234567 ^ (
                this.idValue.GetHashCode() ^
                this.nameValue.GetHashCode() ^
                this.referencesValue.GetHashCode() ^
                this.textValue.GetHashCode() ^
                this.generatedTextValue.GetHashCode() ^
                this.generatorDataValue.GetHashCode() ^
                this.neutralResourcesValue.GetHashCode() ^
                this.devCommentsValue.GetHashCode() ^
                this.mefCacheValue.GetHashCode() ^
                this.typeIDValue.GetHashCode() ^
                this.groupIDValue.GetHashCode() ^
                this.parentIDValue.GetHashCode()
                    );
        }

        #endregion

        #region Implicit IClassDescriptor Object Definition

        /// <summary>
        /// Gets the instance class descriptor information.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), BrowsableAttribute(false)]
        public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
        {
            // The instance descriptor is just the static one, so each read builds a new
            // DictionaryDescriptor.
            get
            {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Gets the static class descriptor information.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Builds a new descriptor on every call, looking up each caption string and
                // loading both icon bitmaps from the assembly resources each time. Export
                // publishes it to MEF under the AllDescriptors contract. The filter properties are
                // every scalar column except the four described as LargeString: Text,
                // GeneratedText, NeutralResources and MefCache.
                DictionaryDescriptor retVal = new DictionaryDescriptor
                {
                    ID = 173, // 0xAD
                    Name = "Script",
                    Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script"),
                    Type = typeof(Script),
                    ImplementedInterfaces = new List<string> {
                        "IDictionaryRecord"
                },
                    TableName = "KERNEL.SCRIPTS",
                    MapObjectName = "KERNEL.VSCRIPTS",
                    SequenceName = "KERNEL.OBJECTS_SEQ",
                    Comments = "Scripts.",
                    Guid = new Guid("51e607f9-4716-3489-6ae0-a1e257c462d8"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = true,
                    DefaultSearchProperty = namePropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>
                    {
                        idPropertyName, namePropertyName
                    , referencesPropertyName
                    , generatorDataPropertyName
                    , devCommentsPropertyName
                    , typeIDPropertyName
                    , groupIDPropertyName
                    , parentIDPropertyName

                    },
                    IconName = @"ClassIcons\Script.png",
                    LargeIconName = @"ClassIcons\ScriptLarge.png",
                    Icon = (Bitmap)ResourceHelper.GetObject(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_CmdIcon"),
                    LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_LargeCmdIcon"),
                    Properties = new List<DictionaryPropertyDescriptor>
                {
                    new DictionaryPropertyDescriptor
                    {
                        // The property list gives the twelve scalar columns in declaration order
                        // with column names matching the Column attributes above. IsRequired is
                        // true for exactly the columns mapped with CanBeNull = false: ID, Name,
                        // Text, TypeID and GroupID. TypeID and GroupID default to "-1" like their
                        // field initializers; every other default is empty.
                        ID = 0L,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_ID"),
                        Type = PropertyTypes.Int32,
                        ColumnName = idPropertyName,
                        DefaultValue = string.Empty,
                        Comments = "Object identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = namePropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Name"),
                        Type = PropertyTypes.NonLocalizedString,
                        ColumnName = "NAME",
                        DefaultValue = string.Empty,
                        Comments = "Name.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = referencesPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_References"),
                        Type = PropertyTypes.String,
                        ColumnName = "REFERENCES",
                        DefaultValue = string.Empty,
                        Comments = "References.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = textPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Text"),
                        Type = PropertyTypes.LargeString,
                        ColumnName = "TEXT",
                        DefaultValue = string.Empty,
                        Comments = "Script text.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = generatedTextPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_GeneratedText"),
                        Type = PropertyTypes.LargeString,
                        ColumnName = "GENERATED_TEXT",
                        DefaultValue = string.Empty,
                        Comments = "Generated text.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = generatorDataPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_GeneratorData"),
                        Type = PropertyTypes.NonLocalizedString,
                        ColumnName = "GENERATOR_DATA",
                        DefaultValue = string.Empty,
                        Comments = "Script type-specific data for script generator.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = neutralResourcesPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_NeutralResources"),
                        Type = PropertyTypes.LargeString,
                        ColumnName = "NEUTRAL_RESOURCES",
                        DefaultValue = string.Empty,
                        Comments = "Language-neutral resources.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = devCommentsPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_DevComments"),
                        Type = PropertyTypes.String,
                        ColumnName = "DEV_COMMENT",
                        DefaultValue = string.Empty,
                        Comments = "Developer's comments.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = mefCachePropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_MefCache"),
                        Type = PropertyTypes.LargeString,
                        ColumnName = "MEF_CACHE",
                        DefaultValue = string.Empty,
                        Comments = "Cached catalog data for MEF.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = typeIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_TypeID"),
                        Type = PropertyTypes.Int32,
                        ColumnName = "SCRIPT_TYPE_OBJ_ID",
                        DefaultValue = "-1",
                        Comments = "Script type identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = groupIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_GroupID"),
                        Type = PropertyTypes.Int32,
                        ColumnName = "SCRIPT_GROUP_ID",
                        DefaultValue = "-1",
                        Comments = "Script group identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    }
                    ,
                    new DictionaryPropertyDescriptor
                    {
                        ID = 0L,
                        Name = parentIDPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_ParentID"),
                        Type = PropertyTypes.Int32,
                        ColumnName = "PARENT_OBJ_ID",
                        DefaultValue = string.Empty,
                        Comments = "Parent object identity.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    }
                },
                    References = new List<DictionaryReferenceDescriptor>
                {
                    new DictionaryReferenceDescriptor
                    {
                        // Each reference pairs a key property of this class with the descriptor of
                        // the class it points at; GetClassDescriptor is a lambda, so the target
                        // descriptor is built only when the lambda runs, not while this one is
                        // assembled.
                        ID = 0L,
                        Name = "ScriptType",
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_ScriptType"),
                        Type = "ScriptType",
                        ThisKey = typeIDPropertyName,
                        Comments = "Script type.",
                        GetClassDescriptor = () => Ultima.Metadata.ScriptType.StaticClassDescriptor
                    }
                    ,
                    new DictionaryReferenceDescriptor
                    {
                        ID = 0L,
                        Name = "ScriptGroup",
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_ScriptGroup"),
                        Type = "ScriptGroup",
                        ThisKey = groupIDPropertyName,
                        Comments = "Script group.",
                        GetClassDescriptor = () => Ultima.Metadata.ScriptGroup.StaticClassDescriptor
                    }
                    ,
                    new DictionaryReferenceDescriptor
                    {
                        ID = 0L,
                        Name = "Parent",
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Parent"),
                        Type = "MetadataObject",
                        ThisKey = parentIDPropertyName,
                        Comments = "Parent metadata object.",
                        GetClassDescriptor = () => MetadataObject.StaticClassDescriptor
                    }
                },
                    Lists = new List<DictionaryListDescriptor>
                {
                    new DictionaryListDescriptor
                    {
                        // Each list names the child class and the key column on the child side;
                        // the key on this side is ID, as in the Association attributes on the list
                        // properties.
                        Name = "Resources",
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Resources"),
                        Type = "ScriptResource",
                        OtherKey = "ScriptID",
                        Comments = "Resources.",
                        GetClassDescriptor = () => ScriptResource.StaticClassDescriptor
                    }
                    ,
                    new DictionaryListDescriptor
                    {
                        Name = "Tags",
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Tags"),
                        Type = "MetadataTag",
                        OtherKey = "RefObjectID",
                        Comments = "Metadata tags.",
                        GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                    }
                    ,
                    new DictionaryListDescriptor
                    {
                        Name = "CaptionTranslations",
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_CaptionTranslations"),
                        Type = "MetadataTranslation",
                        OtherKey = "RefObjectID",
                        Comments = "Caption translations.",
                        GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                    }
                },
                    LookupProperties = new List<LookupPropertyDescriptor>
                {
                    new LookupPropertyDescriptor
                    {
                        // Names ID and Name, each with its own caption, as the lookup properties;
                        // their Comments are left null.
                        ID = 0L,
                        Name = idPropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Lookup__ID"),
                        Comments = null
                    }
                    ,
                    new LookupPropertyDescriptor
                    {
                        ID = 0L,
                        Name = namePropertyName,
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Lookup__Name"),
                        Comments = null
                    }
                }
                };

                // The freshly built descriptor is returned; nothing is stored in a static field,
                // so two reads give two distinct objects.
                return retVal;
            }
        }

        /// <summary>
        /// Called by the metadata framework during assembly loading to provide property descriptor lookup.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Exported to MEF as DescriptorLocator and private, so it is reached through that
            // export rather than called by name. Only ID 173 is handled: GetDescriptorByID(173)
            // returns a new descriptor named Script, while GetDescriptorByID(174) falls through
            // and returns null. The descriptor is written out again in full rather than taken from
            // StaticClassDescriptor, so a change to one must be repeated in the other.
            switch (id)
            {
                case 173L:
                    // Built fresh on every call, like the static property, so two lookups of 173
                    // give separate objects with the same content.
                    var retVal = new DictionaryDescriptor
                    {
                        ID = 173, // 0xAD
                        Name = "Script",
                        Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script"),
                        Type = typeof(Script),
                        ImplementedInterfaces = new List<string> {
                            "IDictionaryRecord"
                    },
                        TableName = "KERNEL.SCRIPTS",
                        MapObjectName = "KERNEL.VSCRIPTS",
                        SequenceName = "KERNEL.OBJECTS_SEQ",
                        Comments = "Scripts.",
                        Guid = new Guid("51e607f9-4716-3489-6ae0-a1e257c462d8"),
                        DisplayFormat = ValueDisplayFormat,
                        IsCached = false,
                        IsSmall = false,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = true,
                        DefaultSearchProperty = namePropertyName,
                        ParentProperty = string.Empty,
                        FilterProperties = new List<string>
                        {
                            idPropertyName, namePropertyName
                        , referencesPropertyName
                        , generatorDataPropertyName
                        , devCommentsPropertyName
                        , typeIDPropertyName
                        , groupIDPropertyName
                        , parentIDPropertyName

                        },
                        IconName = @"ClassIcons\Script.png",
                        LargeIconName = @"ClassIcons\ScriptLarge.png",
                        Icon = (Bitmap)ResourceHelper.GetObject(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_CmdIcon"),
                        LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_LargeCmdIcon"),
                        Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            // This property list repeats the one in StaticClassDescriptor entry
                            // for entry, including the "-1" defaults of TypeID and GroupID and the
                            // same required flags.
                            ID = 0L,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_ID"),
                            Type = PropertyTypes.Int32,
                            ColumnName = idPropertyName,
                            DefaultValue = string.Empty,
                            Comments = "Object identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Name"),
                            Type = PropertyTypes.NonLocalizedString,
                            ColumnName = "NAME",
                            DefaultValue = string.Empty,
                            Comments = "Name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = referencesPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_References"),
                            Type = PropertyTypes.String,
                            ColumnName = "REFERENCES",
                            DefaultValue = string.Empty,
                            Comments = "References.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = textPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Text"),
                            Type = PropertyTypes.LargeString,
                            ColumnName = "TEXT",
                            DefaultValue = string.Empty,
                            Comments = "Script text.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = generatedTextPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_GeneratedText"),
                            Type = PropertyTypes.LargeString,
                            ColumnName = "GENERATED_TEXT",
                            DefaultValue = string.Empty,
                            Comments = "Generated text.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = generatorDataPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_GeneratorData"),
                            Type = PropertyTypes.NonLocalizedString,
                            ColumnName = "GENERATOR_DATA",
                            DefaultValue = string.Empty,
                            Comments = "Script type-specific data for script generator.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = neutralResourcesPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_NeutralResources"),
                            Type = PropertyTypes.LargeString,
                            ColumnName = "NEUTRAL_RESOURCES",
                            DefaultValue = string.Empty,
                            Comments = "Language-neutral resources.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = devCommentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_DevComments"),
                            Type = PropertyTypes.String,
                            ColumnName = "DEV_COMMENT",
                            DefaultValue = string.Empty,
                            Comments = "Developer's comments.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = mefCachePropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_MefCache"),
                            Type = PropertyTypes.LargeString,
                            ColumnName = "MEF_CACHE",
                            DefaultValue = string.Empty,
                            Comments = "Cached catalog data for MEF.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = typeIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_TypeID"),
                            Type = PropertyTypes.Int32,
                            ColumnName = "SCRIPT_TYPE_OBJ_ID",
                            DefaultValue = "-1",
                            Comments = "Script type identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = groupIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_GroupID"),
                            Type = PropertyTypes.Int32,
                            ColumnName = "SCRIPT_GROUP_ID",
                            DefaultValue = "-1",
                            Comments = "Script group identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        }
                        ,
                        new DictionaryPropertyDescriptor
                        {
                            ID = 0L,
                            Name = parentIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_ParentID"),
                            Type = PropertyTypes.Int32,
                            ColumnName = "PARENT_OBJ_ID",
                            DefaultValue = string.Empty,
                            Comments = "Parent object identity.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        }
                    },
                        References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            // The three references repeat those of StaticClassDescriptor, keyed by
                            // TypeID, GroupID and ParentID.
                            ID = 0L,
                            Name = "ScriptType",
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_ScriptType"),
                            Type = "ScriptType",
                            ThisKey = typeIDPropertyName,
                            Comments = "Script type.",
                            GetClassDescriptor = () => Ultima.Metadata.ScriptType.StaticClassDescriptor
                        }
                        ,
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0L,
                            Name = "ScriptGroup",
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_ScriptGroup"),
                            Type = "ScriptGroup",
                            ThisKey = groupIDPropertyName,
                            Comments = "Script group.",
                            GetClassDescriptor = () => Ultima.Metadata.ScriptGroup.StaticClassDescriptor
                        }
                        ,
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0L,
                            Name = "Parent",
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Parent"),
                            Type = "MetadataObject",
                            ThisKey = parentIDPropertyName,
                            Comments = "Parent metadata object.",
                            GetClassDescriptor = () => MetadataObject.StaticClassDescriptor
                        }
                    },
                        Lists = new List<DictionaryListDescriptor>
                    {
                        new DictionaryListDescriptor
                        {
                            // The three lists repeat those of StaticClassDescriptor, keyed on
                            // ScriptID and RefObjectID.
                            Name = "Resources",
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Resources"),
                            Type = "ScriptResource",
                            OtherKey = "ScriptID",
                            Comments = "Resources.",
                            GetClassDescriptor = () => ScriptResource.StaticClassDescriptor
                        }
                        ,
                        new DictionaryListDescriptor
                        {
                            Name = "Tags",
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Tags"),
                            Type = "MetadataTag",
                            OtherKey = "RefObjectID",
                            Comments = "Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                        }
                        ,
                        new DictionaryListDescriptor
                        {
                            Name = "CaptionTranslations",
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_CaptionTranslations"),
                            Type = "MetadataTranslation",
                            OtherKey = "RefObjectID",
                            Comments = "Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                        }
                    },
                        LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor
                        {
                            // The lookup properties repeat the ID and Name pair of
                            // StaticClassDescriptor.
                            ID = 0L,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Lookup__ID"),
                            Comments = null
                        }
                        ,
                        new LookupPropertyDescriptor
                        {
                            ID = 0L,
                            Name = namePropertyName,
                            Caption = ResourceHelper.GetString(typeof(Script).Assembly, "Ultima.Metadata.Classes.Resources", "Script_Lookup__Name"),
                            Comments = null
                        }
                    }
                    };
                    // Returns from inside the switch, so the null return below is reached only for
                    // IDs other than 173.
                    return retVal;
            }
            // Every ID this class does not own yields null rather than an exception.
            return null;
        }

        #endregion

        #region ToString()

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents the record value based on ValueDisplayFormat.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents the record value.</returns>
        public override string ToString()
        {
            // Formats ValueDisplayFormat against this object, so with the {Name} template the text
            // comes from the Name property.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // On FormatException the error goes to trace output and a message string is
                // returned instead, so ToString does not throw FormatException; other exception
                // types still propagate.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return "Script.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        #endregion

        #region IDictionaryRecord

        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is created on first access and cached in linkTableStore; reads and
                // writes through it go to GetLinkTable and SetLinkTable, which turn down every
                // name.
                if (this.linkTableStore == null)
                {
                    this.linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable);
                }
                return this.linkTableStore;
            }
        }

        /// <summary>
        /// Stays null until LinkTables is first read; it is not serialized or copied, so clones and
        /// deserialized objects each build their own.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore; // used by IDictionaryRecord.LinkTables

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // The switch has only a default branch, so every name, null included, throws
            // ArgumentOutOfRangeException; this class offers no link tables.
            switch (linkTableName)
            {
                default:
                    throw new ArgumentOutOfRangeException("linkTableName");
            }
        }

        /// <summary>
        /// Same as SetLinkTable: every name is turned down, so reading any key of LinkTables
        /// throws.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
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
                // Same lazy pattern as LinkTables, but backed by GetDictionaryTable and
                // SetDictionaryTable, which accept the three list names Resources, Tags and
                // CaptionTranslations.
                if (this.dictionaryTableStore == null)
                {
                    this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable);
                }
                return this.dictionaryTableStore;
            }
        }

        /// <summary>
        /// Like linkTableStore, built on first use and neither serialized nor copied.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore; // used by IDictionaryRecord.DictionaryLists

        /// <summary>
        /// Does not replace the table object: it loads the supplied records into the existing list
        /// through CopyFrom, without a row factory, so references to Resources, Tags or
        /// CaptionTranslations and their forwarding handlers stay in place.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            switch (dictionaryTableName)
            {
                case "Resources":
                    // AcceptChanges right after the load makes the loaded rows that table's
                    // baseline, so the load itself is not reported as an edit by that table.
                    this.Resources.CopyFrom(dictionaryTableRecords);
                    this.Resources.AcceptChanges();
                    break;
                case "Tags":
                    this.Tags.CopyFrom(dictionaryTableRecords);
                    this.Tags.AcceptChanges();
                    break;
                case "CaptionTranslations":
                    this.CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    this.CaptionTranslations.AcceptChanges();
                    break;
                default:
                    // Only the three list names match, case-sensitively; any other name throws
                    // before anything is loaded.
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        /// <summary>
        /// Returns the live table, not a copy, so edits made through DictionaryLists["Tags"] land
        /// in Tags itself and go through its ListChanged forwarding. Unknown names throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            switch (dictionaryTableName)
            {
                case "Resources":
                    return this.Resources;
                case "Tags":
                    return this.Tags;
                case "CaptionTranslations":
                    return this.CaptionTranslations;
                default:
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        #endregion
    }
}
