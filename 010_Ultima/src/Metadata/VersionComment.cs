/*
 * Defines a data record mapped to the KERNEL.VERSION_COMMENTS table that ties a comment text and a
 * time to a version and a user through two foreign-key IDs. Each of the five columns lives in its
 * own EditableValue wrapper. The property setters, the change-tracking and edit methods,
 * serialization, equality, hashing and the name-based indexer all walk those same five wrappers,
 * so a new column has to be added to every one of them. Setters raise PropertyChanging before the
 * write and PropertyChanged after it, and only when the value differs. Class metadata is published
 * through MEF exports as a DictionaryDescriptor that is built fresh on each request by two
 * separate, field-for-field identical initializers.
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
using System.Runtime.Serialization;

namespace Ultima.Metadata
{
    /// <summary>
    /// The LINQ to SQL Table attribute names the mapped table, and the same name is repeated as
    /// TableName and MapObjectName in both descriptor builders, so all three must be changed
    /// together. Because the class implements ISerializable, formatters that honour it call
    /// GetObjectData and the protected constructor instead of copying fields one by one.
    /// </summary>
    [Table(Name = "KERNEL.VERSION_COMMENTS")]
    [Serializable]
    [LocalizedDisplayName(typeof(VersionComment), "Ultima.Metadata.Classes.Resources", "VersionComment")]
    public class VersionComment : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<VersionComment>
    {
        /// <summary>
        /// The property-name constants are the keys matched by IsPropertyChanged, GetPropertyValue
        /// and SetPropertyValue and used in the descriptors. They must equal the C# property names,
        /// because the cached event args and ValueDisplayFormat spell the same names as separate
        /// literals.
        /// </summary>
        private const string idPropertyName = "ID";

        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(VersionComment), "Ultima.Metadata.Classes.Resources", "VersionComment_ID")]
        [Browsable(true)]
        public long ID
        {
            get { return idValue.Value; }
            set
            {
                // The NotEqualsTo guard makes assigning the current value a no-op. For example,
                // with ID 5, setting 5 raises nothing, while setting 6 raises
                // PropertyChanging("ID"), stores 6, then raises PropertyChanged("ID").
                if (idValue.NotEqualsTo(value))
                {
                    // Raising PropertyChanging before the write means its handlers still read the
                    // old value through the getter, and PropertyChanged handlers read the new one.
                    OnPropertyChanging(idPropertyChangingArgs);
                    idValue.Value = value;
                    OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }

        private const string versionIDPropertyName = "VersionID";

        /// <summary>
        /// VersionID holds the key the Version association joins on through ThisKey. Assigning
        /// VersionID does not touch the Version field, and assigning Version does not change
        /// VersionID.
        /// </summary>
        [Column(Name = "VERSION_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(VersionComment), "Ultima.Metadata.Classes.Resources", "VersionComment_VersionID")]
        [Browsable(true)]
        public long VersionID
        {
            get { return versionIDValue.Value; }
            set
            {
                // Same guard-then-notify sequence as ID, using the VersionID event args.
                if (versionIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(versionIDPropertyChangingArgs);
                    versionIDValue.Value = value;
                    OnPropertyChanged(versionIDPropertyChangedArgs);
                }
            }
        }

        private const string userIDPropertyName = "UserID";

        /// <summary>
        /// UserID is the join key for the User association and, like VersionID, starts from the -1
        /// its wrapper is constructed with.
        /// </summary>
        [Column(Name = "USER_ID", CanBeNull = false)]
        [LocalizedDisplayName(typeof(VersionComment), "Ultima.Metadata.Classes.Resources", "VersionComment_UserID")]
        [Browsable(true)]
        public long UserID
        {
            get { return userIDValue.Value; }
            set
            {
                // Same guard-then-notify sequence as ID, using the UserID event args.
                if (userIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(userIDPropertyChangingArgs);
                    userIDValue.Value = value;
                    OnPropertyChanged(userIDPropertyChangedArgs);
                }
            }
        }

        private const string timePropertyName = "Time";

        /// <summary>
        /// No code in this class assigns Time itself, so a new instance holds whatever the
        /// parameterless EditableValue&lt;DateTime&gt; yields until a caller or the mapper sets it.
        /// </summary>
        [Column(Name = "TIME", CanBeNull = false)]
        [LocalizedDisplayName(typeof(VersionComment), "Ultima.Metadata.Classes.Resources", "VersionComment_Time")]
        [Browsable(true)]
        public DateTime Time
        {
            get { return timeValue.Value; }
            set
            {
                // Same guard-then-notify sequence as ID, using the Time event args.
                if (timeValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(timePropertyChangingArgs);
                    timeValue.Value = value;
                    OnPropertyChanged(timePropertyChangedArgs);
                }
            }
        }

        private const string commentsPropertyName = "Comments";

        /// <summary>
        /// Comments is also the DefaultSearchProperty in both descriptors, and it is the only
        /// string column, so it is the only property where a null value can reach the wrapper.
        /// </summary>
        [Column(Name = "COMMENTS", CanBeNull = false)]
        [LocalizedDisplayName(typeof(VersionComment), "Ultima.Metadata.Classes.Resources", "VersionComment_Comments")]
        [Browsable(true)]
        public string Comments
        {
            get { return commentsValue.Value; }
            set
            {
                // For strings, whether the new value counts as different is decided by
                // EditableValue.NotEqualsTo, and no event fires when it says they match.
                if (commentsValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(commentsPropertyChangingArgs);
                    commentsValue.Value = value;
                    OnPropertyChanged(commentsPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Each placeholder must name a public property. ToString formats this string against the
        /// instance and returns an error text if a placeholder fails, and both descriptors publish
        /// it as DisplayFormat.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {Comments}, {Time}, {UserID}, {VersionID}";

        /// <summary>
        /// The Version navigation value is a plain field, not an EditableValue. It is therefore not
        /// change-tracked, is ignored by Equals and GetHashCode, and is not carried over by the
        /// copy constructor, but it is written and read during serialization.
        /// </summary>
        Version version;
        [LocalizedDisplayName(typeof(VersionComment), "Ultima.Metadata.Classes.Resources", "VersionComment_Version")]
        [Association(IsForeignKey = true, ThisKey = "VersionID", OtherKey = "ID")]
        public Version Version { get => version; set => version = value; }

        /// <summary>
        /// The User navigation field behaves exactly like the Version field: untracked, excluded
        /// from equality and cloning, but included in serialization.
        /// </summary>
        User user;
        [LocalizedDisplayName(typeof(VersionComment), "Ultima.Metadata.Classes.Resources", "VersionComment_User")]
        [Association(IsForeignKey = true, ThisKey = "UserID", OtherKey = "ID")]
        public User User { get => user; set => user = value;}

        /// <summary>
        /// Each Is...Changed flag only forwards the wrapper's IsChanged. IsPropertyChanged maps the
        /// property-name constants onto these five flags.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsIDChanged => idValue.IsChanged;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsVersionIDChanged => versionIDValue.IsChanged;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsUserIDChanged => userIDValue.IsChanged;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsTimeChanged => timeValue.IsChanged;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsCommentsChanged => commentsValue.IsChanged;
        /// <summary>
        /// All per-column state lives in these five wrappers. RejectChanges, AcceptChanges, the
        /// edit methods, serialization indices 0 to 4, Equals and GetHashCode each list them in
        /// this same order.
        /// </summary>
        private EditableValue<long> idValue = new EditableValue<long>(); 
        /// <summary>
        /// VersionID and UserID start from -1, matching the "-1" DefaultValue their property
        /// descriptors publish; ID, Time and Comments use the wrapper's parameterless constructor.
        /// </summary>
        private EditableValue<long> versionIDValue = new EditableValue<long>(-1L); 
        private EditableValue<long> userIDValue = new EditableValue<long>(-1L); 
        private EditableValue<DateTime> timeValue = new EditableValue<DateTime>(); 
        private EditableValue<string> commentsValue = new EditableValue<string>(); 

        /// <summary>
        /// The empty body relies on the field initializers above for every default; the copy
        /// constructor chains here so those defaults exist before it replaces them.
        /// </summary>
        public VersionComment() 
        { 
        }

        /// <summary>
        /// The copy constructor builds a record whose five column wrappers are constructed from the
        /// other record's wrappers. It is the path taken by ICloneable.Clone.
        /// </summary>
        public VersionComment(VersionComment other)
            : this()
        {
            // With a null argument nothing is replaced, so the result equals a freshly constructed
            // VersionComment.
            if (other != null)
            {
                // Only the five wrappers are taken from the other record. saved, initialized,
                // Version, User and the two lazily created stores keep their defaults, so a clone
                // reports Saved as false and has no loaded references.
                idValue = new EditableValue<long>(other.idValue);
                versionIDValue = new EditableValue<long>(other.versionIDValue);
                userIDValue = new EditableValue<long>(other.userIDValue);
                timeValue = new EditableValue<DateTime>(other.timeValue);
                commentsValue = new EditableValue<string>(other.commentsValue);
            }
        }

        #region Serialization

        /// <summary>
        /// The deserialization constructor does not chain to this(), but C# still runs the field
        /// initializers first; every wrapper is then replaced by one rebuilt from the stored data.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected VersionComment(SerializationInfo info, StreamingContext context)
        {
            // The keys "S" and "I" must stay identical to those written in GetObjectData, or
            // GetBoolean throws for a missing entry.
            saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
            // Each wrapper gets a StreamingContext whose additional value is its fixed index 0 to
            // 4, mirroring GetObjectData. Renumbering or reordering one side without the other
            // hands a wrapper another column's context.
            idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            versionIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            userIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
            timeValue = new EditableValue<DateTime>(info, new StreamingContext(context.State, 3));
            commentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 4));

            // The references are restored by name and cast. A null that was stored comes back as
            // null, so an instance serialized without loaded references deserializes without them.
            Version = (Version)info.GetValue("Version", typeof(Version));
            User = (User)info.GetValue("User", typeof(User));
        }

        /// <summary>
        /// This is an explicit interface implementation, reachable only through ISerializable, as a
        /// formatter calls it. It writes the flags, then each wrapper with its index, then the two
        /// references.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These two flags are stored as plain booleans under short keys that the
            // deserialization constructor reads back verbatim.
            info.AddValue("S", saved);
            info.AddValue("I", initialized);
            idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            versionIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            userIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            timeValue.GetObjectData(info, new StreamingContext(context.State, 3));
            commentsValue.GetObjectData(info, new StreamingContext(context.State, 4));

            // Version and User are added as whole objects, so serializing a record also serializes
            // whatever graph those references hold.
            info.AddValue("Version", Version);
            info.AddValue("User", User);
        }

        /// <summary>
        /// Clone is explicit, so callers must cast to ICloneable. It returns a new record built by
        /// the copy constructor, with the limits noted there.
        /// </summary>
        object ICloneable.Clone()
        {
            return new VersionComment(this);
        }

        #endregion

        #region Changes and TRansactions

        /// <summary>
        /// RejectChanges forwards to every wrapper, but only when at least one reports a change.
        /// For an unchanged record it does nothing and raises no events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            if (IsChanged)
            {
                // The null-named event args tell INotifyPropertyChanged listeners that all
                // properties may have changed, which suits a reset of every column at once.
                OnPropertyChanging(allPropertiesChangingArgs);

                idValue.RejectChanges();
                versionIDValue.RejectChanges();
                userIDValue.RejectChanges();
                timeValue.RejectChanges();
                commentsValue.RejectChanges();
            
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// AcceptChanges mirrors RejectChanges: it is guarded by IsChanged, wrapped in the
        /// all-properties events, and forwarded to each of the five wrappers in the same order.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (IsChanged)
            {
                OnPropertyChanging(allPropertiesChangingArgs);

                idValue.AcceptChanges();
                versionIDValue.AcceptChanges();
                userIDValue.AcceptChanges();
                timeValue.AcceptChanges();
                commentsValue.AcceptChanges();
            
                OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// IsChanged is true when any single wrapper reports a change. Saved, initialized, Version
        /// and User never affect it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsChanged
        {
            get { return idValue.IsChanged || versionIDValue.IsChanged || userIDValue.IsChanged || timeValue.IsChanged || commentsValue.IsChanged; }
        }

        /// <summary>
        /// BeginEdit forwards to each wrapper in the fixed order. Unlike AcceptChanges and
        /// RejectChanges it has no IsChanged guard and raises no events, and the two navigation
        /// fields are not part of the edit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            idValue.BeginEdit();
            versionIDValue.BeginEdit();
            userIDValue.BeginEdit();
            timeValue.BeginEdit();
            commentsValue.BeginEdit();
        }

        /// <summary>
        /// CancelEdit forwards to every wrapper in the same order and raises no notification, so
        /// bound listeners are not told if values revert.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            idValue.CancelEdit();
            versionIDValue.CancelEdit();
            userIDValue.CancelEdit();
            timeValue.CancelEdit();
            commentsValue.CancelEdit();
        }

        /// <summary>
        /// EndEdit forwards to every wrapper in the same order and raises no events of its own.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            idValue.EndEdit();
            versionIDValue.EndEdit();
            userIDValue.EndEdit();
            timeValue.EndEdit();
            commentsValue.EndEdit();
        }

        #endregion

        #region Notify Properties

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check covers the case where nothing has subscribed, in which the event field is
        /// null and invoking it would throw.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// The changing-side helper uses the same null check and is called before each write,
        /// including the all-properties case.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
                PropertyChanging(this, args);
        }

        /// <summary>
        /// The event args are static, so every instance and every set reuse the same objects. Their
        /// property-name strings must stay in step with the constants and the property names.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");

        private static PropertyChangingEventArgs versionIDPropertyChangingArgs = new PropertyChangingEventArgs("VersionID");
        private static PropertyChangedEventArgs versionIDPropertyChangedArgs = new PropertyChangedEventArgs("VersionID");

        private static PropertyChangingEventArgs userIDPropertyChangingArgs = new PropertyChangingEventArgs("UserID");
        private static PropertyChangedEventArgs userIDPropertyChangedArgs = new PropertyChangedEventArgs("UserID");

        private static PropertyChangingEventArgs timePropertyChangingArgs = new PropertyChangingEventArgs("Time");
        private static PropertyChangedEventArgs timePropertyChangedArgs = new PropertyChangedEventArgs("Time");

        private static PropertyChangingEventArgs commentsPropertyChangingArgs = new PropertyChangingEventArgs("Comments");
        private static PropertyChangedEventArgs commentsPropertyChangedArgs = new PropertyChangedEventArgs("Comments");

        /// <summary>
        /// A null property name is the INotifyPropertyChanged convention for "all properties"; only
        /// RejectChanges and AcceptChanges use these two.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

       #endregion

        #region Entity

        /// <summary>
        /// saved is only read and written through its accessor and serialization in this class. It
        /// is not reset by AcceptChanges and is not compared by Equals.
        /// </summary>
        private bool saved; 
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved { get { return saved; } set { saved = value; } }

        /// <summary>
        /// initialized is exposed only through the explicit IEntity.Initialized, so callers must
        /// hold the record as IEntity to read or set it; it travels through serialization under
        /// "I".
        /// </summary>
        private bool initialized;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        bool IEntity.Initialized { get { return initialized; } set { initialized = value; } }

        #endregion

        #region Property accessors

        /// <summary>
        /// The string indexer gives name-based access to the five columns only. Version and User
        /// are not reachable through it, and any other name throws ArgumentOutOfRangeException.
        /// </summary>
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Matching is an exact string switch on the constants, so "VersionID" works while
        /// "versionid" throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName: return IsIDChanged;
                case versionIDPropertyName: return IsVersionIDChanged;
                case userIDPropertyName: return IsUserIDChanged;
                case timePropertyName: return IsTimeChanged;
                case commentsPropertyName: return IsCommentsChanged;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// The getter returns the wrapper's value boxed as object; for ID, VersionID and UserID the
        /// caller receives a boxed long.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName: return idValue.Value;
                case versionIDPropertyName: return versionIDValue.Value;
                case userIDPropertyName: return userIDValue.Value;
                case timePropertyName: return timeValue.Value;
                case commentsPropertyName: return commentsValue.Value;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// SetPropertyValue writes straight into the wrapper, bypassing NotEqualsTo and both
        /// events, so listeners hear nothing about changes made through the indexer. The casts need
        /// the exact boxed type: a boxed int 5 for "ID" throws InvalidCastException, and null for a
        /// long column throws NullReferenceException, while null is accepted for "Comments".
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    idValue.Value = (long)value;
                    return;
                case versionIDPropertyName:
                    versionIDValue.Value = (long)value;
                    return;
                case userIDPropertyName:
                    userIDValue.Value = (long)value;
                    return;
                case timePropertyName:
                    timeValue.Value = (DateTime)value;
                    return;
                case commentsPropertyName:
                    commentsValue.Value = (string)value;
                    return;
                default: throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Any argument that is not a VersionComment, including null, becomes null through the
        /// as-cast, and the typed overload then returns false.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as VersionComment);
        }

        /// <summary>
        /// Equals compares the five wrappers in order and stops at the first one that differs.
        /// Saved, initialized, Version and User are ignored, so two records with the same column
        /// values are equal even if only one has its references loaded.
        /// </summary>
        public bool Equals(VersionComment other)
        {
            if (other == null)
                return false;

            if (!other.idValue.Equals(idValue))
                return false;

            if (!other.versionIDValue.Equals(versionIDValue))
                return false;

            if (!other.userIDValue.Equals(userIDValue))
                return false;

            if (!other.timeValue.Equals(timeValue))
                return false;

            if (!other.commentsValue.Equals(commentsValue))
                return false;

            return true;
        }

        /// <summary>
        /// The hash combines the five wrapper hashes with XOR on top of a fixed seed. Because XOR
        /// is order-free, VersionID 5 with UserID 7 hashes like VersionID 7 with UserID 5, although
        /// Equals tells them apart; and since the columns are mutable, the hash moves when a value
        /// is set.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743 ^ idValue.GetHashCode() ^ versionIDValue.GetHashCode() ^ userIDValue.GetHashCode() ^ timeValue.GetHashCode() ^ commentsValue.GetHashCode();
        }

        #endregion

        #region Type Descriptor

        /// <summary>
        /// The instance-level descriptor simply forwards to the static one, so each read also
        /// builds a new descriptor object.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

        /// <summary>
        /// StaticClassDescriptor is exported to MEF under the contract "AllDescriptors". Each get
        /// constructs a new DictionaryDescriptor and calls ResourceHelper.GetString again for every
        /// caption, so callers should not rely on reference identity between reads.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // ID 199 here must equal the case label in GetDescriptorByID, which builds the
                // same descriptor by id.
                var classDescriptor = new DictionaryDescriptor
                {
                    ID = 199,
                    Name = "VersionComment",
                    Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment"),
                    Type = typeof(VersionComment),
                    ImplementedInterfaces = new List<String>{"IDictionaryRecord"},
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            // Every property and lookup descriptor uses ID 0. The "-1" defaults
                            // for VersionID and UserID match the field initializers, and all five
                            // columns are marked required and not translatable.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_ID"),
                            Type = PropertyTypes.Long,
                            ColumnName = "ID",
                            DefaultValue = string.Empty,
                            Comments = @"Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = versionIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_VersionID"),
                            Type = PropertyTypes.Long,
                            ColumnName = "VERSION_ID",
                            DefaultValue = "-1",
                            Comments = @"Version identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = userIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_UserID"),
                            Type = PropertyTypes.Long,
                            ColumnName = "USER_ID",
                            DefaultValue = "-1",
                            Comments = @"User identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = timePropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Time"),
                            Type = PropertyTypes.DateTime,
                            ColumnName = "TIME",
                            DefaultValue = string.Empty,
                            Comments = @"Time.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = commentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Comments"),
                            Type = PropertyTypes.String,
                            ColumnName = "COMMENTS",
                            DefaultValue = string.Empty,
                            Comments = @"Comments.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        }
                    },
                    TableName = "KERNEL.VERSION_COMMENTS",
                    MapObjectName = "KERNEL.VERSION_COMMENTS",
                    SequenceName = "KERNEL.VERSION_COMMENTS_SEQ",
                    Comments = @"Version comments.",
                    Guid = new Guid("ac6bf55b-0bf0-e4db-2dd6-60353b409ea9"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = commentsPropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<String> { idPropertyName, versionIDPropertyName, userIDPropertyName, timePropertyName, commentsPropertyName },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            // The GetClassDescriptor lambdas defer the calls to
                            // Version.StaticClassDescriptor and User.StaticClassDescriptor until a
                            // consumer invokes them, so building this descriptor does not build
                            // those.
                            ID = 0,
                            Name = "Version",
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Version"),
                            Type = "Version",
                            ThisKey = "VersionID",
                            Comments =  @"Version.",
                            GetClassDescriptor = () => Version.StaticClassDescriptor,
                        },

                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "User",
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_User"),
                            Type = "User",
                            ThisKey = "UserID",
                            Comments =  @"User.",
                            GetClassDescriptor = () => User.StaticClassDescriptor,
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor {ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__ID"), Comments = null},

                        new LookupPropertyDescriptor {ID = 0, Name = versionIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__VersionID"), Comments = null},

                        new LookupPropertyDescriptor {ID = 0, Name = userIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__UserID"), Comments = null},

                        new LookupPropertyDescriptor {ID = 0, Name = timePropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__Time"), Comments = null},

                        new LookupPropertyDescriptor {ID = 0, Name = commentsPropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__Comments"), Comments = null},
                    }
                };

                // A new descriptor is returned on every call; nothing here caches it.
                return classDescriptor;
            }
        }

        /// <summary>
        /// GetDescriptorByID is exported to MEF under the contract "DescriptorLocator". MEF can
        /// export private static methods, so callers reach it only through that contract and never
        /// by a direct call.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                // This initializer repeats the one in StaticClassDescriptor value for value, so
                // any change to a property, reference or flag must be made in both places.
                case 199:
                var classDescriptor = new DictionaryDescriptor
                {
                    ID = 199,
                    Name = "VersionComment",
                    Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment"),
                    Type = typeof(VersionComment),
                    ImplementedInterfaces = new List<String>{"IDictionaryRecord"},
                    Properties = new List<DictionaryPropertyDescriptor>
                    {
                        new DictionaryPropertyDescriptor
                        {
                            // Same property list as the StaticClassDescriptor builder: ID 0 on
                            // each entry, and "-1" defaults for the two foreign keys.
                            ID = 0,
                            Name = idPropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_ID"),
                            Type = PropertyTypes.Long,
                            ColumnName = "ID",
                            DefaultValue = string.Empty,
                            Comments = @"Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = versionIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_VersionID"),
                            Type = PropertyTypes.Long,
                            ColumnName = "VERSION_ID",
                            DefaultValue = "-1",
                            Comments = @"Version identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = userIDPropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_UserID"),
                            Type = PropertyTypes.Long,
                            ColumnName = "USER_ID",
                            DefaultValue = "-1",
                            Comments = @"User identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = timePropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Time"),
                            Type = PropertyTypes.DateTime,
                            ColumnName = "TIME",
                            DefaultValue = string.Empty,
                            Comments = @"Time.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        },

                        new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = commentsPropertyName,
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Comments"),
                            Type = PropertyTypes.String,
                            ColumnName = "COMMENTS",
                            DefaultValue = string.Empty,
                            Comments = @"Comments.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false,
                        }
                    },
                    TableName = "KERNEL.VERSION_COMMENTS",
                    MapObjectName = "KERNEL.VERSION_COMMENTS",
                    SequenceName = "KERNEL.VERSION_COMMENTS_SEQ",
                    Comments = @"Version comments.",
                    Guid = new Guid("ac6bf55b-0bf0-e4db-2dd6-60353b409ea9"),
                    DisplayFormat = ValueDisplayFormat,
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = commentsPropertyName,
                    ParentProperty = string.Empty,
                    FilterProperties = new List<String> { idPropertyName, versionIDPropertyName, userIDPropertyName, timePropertyName, commentsPropertyName },
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                    References = new List<DictionaryReferenceDescriptor>
                    {
                        new DictionaryReferenceDescriptor
                        {
                            // Same deferred GetClassDescriptor lambdas as the
                            // StaticClassDescriptor builder, resolved only when invoked.
                            ID = 0,
                            Name = "Version",
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Version"),
                            Type = "Version",
                            ThisKey = "VersionID",
                            Comments =  @"Version.",
                            GetClassDescriptor = () => Version.StaticClassDescriptor,
                        },

                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = "User",
                            Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_User"),
                            Type = "User",
                            ThisKey = "UserID",
                            Comments =  @"User.",
                            GetClassDescriptor = () => User.StaticClassDescriptor,
                        }
                    },
                    LookupProperties = new List<LookupPropertyDescriptor>
                    {
                        new LookupPropertyDescriptor {ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__ID"), Comments = null},

                        new LookupPropertyDescriptor {ID = 0, Name = versionIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__VersionID"), Comments = null},

                        new LookupPropertyDescriptor {ID = 0, Name = userIDPropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__UserID"), Comments = null},

                        new LookupPropertyDescriptor {ID = 0, Name = timePropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__Time"), Comments = null},

                        new LookupPropertyDescriptor {ID = 0, Name = commentsPropertyName, Caption = ResourceHelper.GetString(typeof(VersionComment).Assembly, "Ultima.Metadata.Classes.Resources", "VersionComment_Lookup__Comments"), Comments = null},
                    }
                };

                // The descriptor for id 199 is built anew on each call, just as
                // StaticClassDescriptor builds it.
                return classDescriptor;
                }

            // Any id other than 199 yields null instead of an exception.
            return null;
        }

        #endregion


        /// <summary>
        /// ToString renders ValueDisplayFormat against this instance and never lets a
        /// FormatException escape.
        /// </summary>
        public override string ToString()
        {
            try
            {
                // FormatWith receives the record itself, so each {Name} placeholder in
                // ValueDisplayFormat is resolved against this instance.
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // The exception goes to the System.Diagnostics trace listeners before the fallback
                // text is returned; exceptions other than FormatException are not caught and still
                // propagate.
                Trace.WriteLine(ex);
                // The fallback string names the class and appends the exception message, so a bad
                // placeholder shows up in the output instead of crashing display code.
                return "VersionComment.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }

        #region Dictionaries and Link Tables

        /// <summary>
        /// The link-table store is created on the first access through IDictionaryRecord.LinkTables
        /// and reused afterwards; it routes every read and write to GetLinkTable and SetLinkTable.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The null-coalescing assignment builds the KeyValueStore once per instance; later
                // reads return the same object.
                return linkTableStore
                    ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        /// <summary>
        /// This record declares no link tables, so storing under any name throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Reading a link table under any name throws ArgumentOutOfRangeException, so the store
        /// never returns a table.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// The dictionary-list store is created on first access through
        /// IDictionaryRecord.DictionaryLists, exactly like the link-table store, and delegates to
        /// the two methods below.
        /// </summary>
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // The store is built on first use and kept for the instance's lifetime; the clone
                // and deserialization paths start with it unset.
                return dictionaryTableStore
                    ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        /// <summary>
        /// No dictionary lists exist on this record, so any assignment through the store throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Every lookup, whatever the name, ends in ArgumentOutOfRangeException.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }


        #endregion
    }
}
