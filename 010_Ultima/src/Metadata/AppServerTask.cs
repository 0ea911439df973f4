/*
 * Represents one row of the KERNEL.APP_SERVER_TASKS link table, which pairs an application server
 * identity with a task identity; the two Int64 keys together form the primary key. Each key is
 * held in an EditableValue that tracks edits, so the entity can begin, cancel, end, accept or
 * reject changes and report per-property change state. Setters and the accept/reject methods raise
 * PropertyChanging and then PropertyChanged around each real change. Runtime serialization,
 * cloning, equality on the keys, name-based access through an indexer, and a metadata descriptor
 * exported for composition complete the type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Runtime.Serialization;
using System.Linq;
using System.Reflection;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using Ultima.Localization;
using System.ComponentModel.Composition;
namespace Ultima.Metadata
{
	/// <summary>
	/// Application server tasks.
	/// </summary>
    [Table(Name = "KERNEL.APP_SERVER_TASKS")]
    [LocalizedDisplayName(typeof(AppServerTask), @"Ultima.Metadata.Classes.Resources", "AppServerTask")]
    [Serializable()]
    public class AppServerTask:
        ILinkTableRecord,
#region Base Class Interfaces
        IEntity,
#endregion
        ISerializable,
        ICloneable,
        IRevertibleChangeTracking,
        IEditableObject,
        INotifyPropertyChanging,
        INotifyPropertyChanged,
        IEquatable<AppServerTask>
	{
        #region Fields
        /// <summary>
        /// Backing stores for the two key columns; every getter, setter, equality check, hash and
        /// serialization step goes through these wrappers rather than plain longs.
        /// </summary>
        private EditableValue<long> appServerIDValue;
        private EditableValue<long> taskIDValue;

        /// <summary>
        /// Property names used both as PropertyChanged/PropertyChanging argument names and as the
        /// switch labels for name-based access, so they must match the property identifiers
        /// exactly.
        /// </summary>
        private const string appServerIDPropertyName = "AppServerID";
        private const string taskIDPropertyName = "TaskID";

        /// <summary>
        /// Display format used by ToString.
        /// </summary>
        public const string ValueDisplayFormat = "";

        /// <summary>
        /// Event argument instances are created once per type and reused for every notification, so
        /// no allocation happens on each property change.
        /// </summary>
        private static PropertyChangingEventArgs appServerIDPropertyChangingArgs = new PropertyChangingEventArgs(appServerIDPropertyName);
        private static PropertyChangedEventArgs appServerIDPropertyChangedArgs = new PropertyChangedEventArgs(appServerIDPropertyName);
        private static PropertyChangingEventArgs taskIDPropertyChangingArgs = new PropertyChangingEventArgs(taskIDPropertyName);
        private static PropertyChangedEventArgs taskIDPropertyChangedArgs = new PropertyChangedEventArgs(taskIDPropertyName);
        /// <summary>
        /// A null property name in these arguments tells listeners that all properties may have
        /// changed; AcceptChanges and RejectChanges use them.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

        // Events
        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Invocation lists for the two events, updated only through the lock-free add and remove
        /// accessors below.
        /// </summary>
        private PropertyChangingEventHandler propertyChanging;

        // IEntity
        private Boolean saved = false;
        /// <summary>
        /// Entity state flags exposed through Saved and IEntity.Initialized and carried through
        /// serialization under the keys "S" and "I".
        /// </summary>
        private Boolean initialized = false;

        /// <summary>
        /// Navigation objects for the two foreign keys; they are plain fields, not tracked by the
        /// edit wrappers, and setting them raises no events.
        /// </summary>
        private AppServer appServer;
        private UltimaTask task;
        #endregion

        #region Public Properties
        /// <summary>
        /// Application server identity.
        /// </summary>
        [Column(Name = "APP_SERVER_ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(AppServerTask), @"Ultima.Metadata.Classes.Resources", "AppServerTask_AppServerID")]
        public Int64 AppServerID
        {
            get
            {
                return this.appServerIDValue.Value;
            }
            set
            {
                // The events fire and the value is written only when NotEqualsTo reports a
                // difference, so assigning the current value is silent.
                if (this.appServerIDValue.NotEqualsTo(value))
                {
                    // Changing is raised before the write so listeners can still read the old
                    // value; Changed follows the write.
                    this.OnPropertyChanging(appServerIDPropertyChangingArgs);

                    this.appServerIDValue.Value = value;

                    this.OnPropertyChanged(appServerIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Task identity.
        /// </summary>
        [Column(Name = "TASK_OBJECT_ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        [LocalizedDisplayName(typeof(AppServerTask), @"Ultima.Metadata.Classes.Resources", "AppServerTask_TaskID")]
        public Int64 TaskID
        {
            get
            {
                return this.taskIDValue.Value;
            }
            set
            {
                // Same guarded pattern as AppServerID: no events and no write when the new value
                // matches the stored one.
                if (this.taskIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(taskIDPropertyChangingArgs);

                    this.taskIDValue.Value = value;

                    this.OnPropertyChanged(taskIDPropertyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Application server.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "AppServerID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(AppServerTask), @"Ultima.Metadata.Classes.Resources", "AppServerTask_AppServer")]
        public AppServer AppServer
        {
            get
            {
                return this.appServer;
            }
            set
            {
                // Assigning the navigation object does not update TaskID or AppServerID; the key
                // and the object can differ until something else aligns them.
                this.appServer = value;
            }
        }

        /// <summary>
        /// Task.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "TaskID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(AppServerTask), @"Ultima.Metadata.Classes.Resources", "AppServerTask_Task")]
        public UltimaTask Task
        {
            get
            {
                return this.task;
            }
            set
            {
                this.task = value;
            }
        }

        /// <summary>
        /// Is the application server identity changed?
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsAppServerIDChanged
        {
            get
            {
                // Reports the wrapper's own flag; IsChanged combines this with the task flag.
                return this.appServerIDValue.IsChanged;
            }
        }

        /// <summary>
        /// Is the task identity changed?
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsTaskIDChanged
        {
            get
            {
                return this.taskIDValue.IsChanged;
            }
        }

        #endregion

        #region Public member functions

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AppServerTask class.
        /// </summary>
        public AppServerTask()
        {
		
            // Both keys start at -1, which matches the DefaultValue "-1" declared for both columns
            // in the class descriptor.
            this.appServerIDValue = new EditableValue<long>(-1L);
            this.taskIDValue = new EditableValue<long>(-1L);
		
        }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        public AppServerTask(AppServerTask other): this()
        {
            // A null source leaves the -1 defaults from the chained parameterless constructor in
            // place.
            if (other != null)
            {
                // Only the two key wrappers are copied; the saved and initialized flags stay false
                // and AppServer and Task remain null in the copy.
                this.appServerIDValue = new EditableValue<long>(other.appServerIDValue);
                this.taskIDValue = new EditableValue<long>(other.taskIDValue);
            }
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected AppServerTask(SerializationInfo info, StreamingContext context)
        {
            // Reads the flags under the same keys GetObjectData writes; renaming a key on one side
            // breaks deserialization of existing data.
            this.saved = info.GetBoolean("S");
            this.initialized = info.GetBoolean("I");
            // The extra context values 0 and 1 pick which key each wrapper reads, and must stay
            // equal to the values used for the same fields in GetObjectData.
            this.appServerIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.taskIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            // Navigation objects are restored through the setters, which only assign the fields
            // and raise no events.
            this.AppServer = (AppServer)info.GetValue("AppServer", typeof(AppServer));
            this.Task = (UltimaTask)info.GetValue("Task", typeof(UltimaTask));
		
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// Serialization function.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The write order and keys mirror the deserialization constructor, which reads the
            // same entries back.
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            // Index 0 belongs to the application server key and 1 to the task key, matching the
            // constructor.
            this.appServerIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.taskIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            // The referenced objects are serialized with this entity, so they take part in the
            // same object graph.
            info.AddValue("AppServer", AppServer);
            info.AddValue("Task", Task);
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Create a clone of the this object.
        /// </summary>
        Object ICloneable.Clone()
        {
            // Delegates to the copy constructor, so the clone carries only the key values and not
            // the flags or navigation objects.
            return new AppServerTask(this);
        }
        #endregion

        #region IEditableObject/IChangeTracking/IRevertibleChangeTracking Members
        /// <summary>
        /// Rejects the changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // When nothing is changed, no wrapper is touched and no events are raised.
            if (this.IsChanged)
            {
                // A single all-properties notification surrounds the rollback of both keys, rather
                // than one pair of events per key.
                this.OnPropertyChanging(allPropertiesChangingArgs);

                // Each wrapper rolls back on its own; together they leave IsChanged false
                // afterwards if their RejectChanges clears their flags.
                this.appServerIDValue.RejectChanges();
                this.taskIDValue.RejectChanges();

                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        /// <summary>
        /// Accepts the changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            // Mirrors RejectChanges: events and wrapper calls happen only when at least one key is
            // flagged as changed.
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);

                // Commits the current values in each wrapper, so a later RejectChanges has nothing
                // to roll back to before this point.
                this.appServerIDValue.AcceptChanges();
                this.taskIDValue.AcceptChanges();

                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }
        /// <summary>
        /// Is this object in a changed state?
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean IsChanged
        {
            get
            {
                // True when either key's wrapper reports a change; the navigation objects and the
                // flags are not considered.
                return this.appServerIDValue.IsChanged ||
                    this.taskIDValue.IsChanged;
            }
        }

        /// <summary>
        /// Begin editing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            // Edit scope is opened on both keys; CancelEdit and EndEdit act on both in the same
            // order.
            this.appServerIDValue.BeginEdit();
            this.taskIDValue.BeginEdit();
        }
        /// <summary>
        /// Cancel editing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            // Delegates cancellation to each wrapper and raises no property events here, unlike
            // RejectChanges.
            this.appServerIDValue.CancelEdit();
            this.taskIDValue.CancelEdit();
        }
        /// <summary>
        /// Finish editing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            // Closes the edit scope on both wrappers without raising events.
            this.appServerIDValue.EndEdit();
            this.taskIDValue.EndEdit();
        }
        #endregion

        #region INotifyPropertyChanged/INotifyPropertyChanging
        /// <summary>
        /// Occurs after a property has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscription: read the current list, build the combined list, and
                // publish it with CompareExchange only if the field still holds what was read.
                PropertyChangedEventHandler handler;
                PropertyChangedEventHandler combined;
                do
                {
                    handler = this.propertyChanged;
                    // If another thread changed the field in between, CompareExchange returns a
                    // different handler and the loop retries with the fresh value, so no
                    // subscription is lost.
                    combined = (PropertyChangedEventHandler)Delegate.Combine(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, combined, handler) != handler);
            }
            remove
            {
                PropertyChangedEventHandler handler;
                PropertyChangedEventHandler removed;
                do
                {
                    // Same compare-and-swap retry loop for unsubscription; removing a handler that
                    // is not subscribed leaves the list as it was.
                    handler = this.propertyChanged;
                    removed = (PropertyChangedEventHandler)Delegate.Remove(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, removed, handler) != handler);
            }
        }
        /// <summary>
        /// Raise the PropertyChanged event.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // With no subscribers the field is null and nothing is invoked.
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, args);
            }
        }
        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                PropertyChangingEventHandler handler;
                PropertyChangingEventHandler combined;
                do
                {
                    // Identical retry pattern to PropertyChanged, applied to the PropertyChanging
                    // list.
                    handler = this.propertyChanging;
                    combined = (PropertyChangingEventHandler)Delegate.Combine(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.propertyChanging, combined, handler) != handler);
            }
            remove
            {
                PropertyChangingEventHandler handler;
                PropertyChangingEventHandler removed;
                do
                {
                    handler = this.propertyChanging;
                    removed = (PropertyChangingEventHandler)Delegate.Remove(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.propertyChanging, removed, handler) != handler);
            }
        }
        /// <summary>
        /// Raise the PropertyChanging event.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            // Raised from the setters before the value is written, and from accept/reject before
            // the wrappers change.
            if (this.propertyChanging != null)
            {
                this.propertyChanging(this, args);
            }
        }
        #endregion

        #region IEntity
        /// <summary>
        /// Saved flag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Boolean Saved
        {
            set
            {
                // A plain flag with no events; it is not checked by IsChanged or Equals.
                this.saved = value;
            }
            get
            {
                return this.saved;
            }
        }

        /// <summary>
        /// Initialized flag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        Boolean IEntity.Initialized
        {
            set
            {
                // Explicitly implemented, so it is reachable only through an IEntity reference.
                this.initialized = value;
            }
            get
            {
                return this.initialized;
            }
        }
        #endregion

        /// <summary>
        /// Get or set a scalar property by name.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        public object this[string propertyName]
        {
            // Name-based access routes through GetPropertyValue and SetPropertyValue; only
            // "AppServerID" and "TaskID" are accepted.
            get { return this.GetPropertyValue(propertyName); }
            set { this.SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// Test if a property is changed.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <remarks>ArgumentOutOfRangeException if the property doesn't exist.</remarks>
        public bool IsPropertyChanged(string propertyName)
        {
            // Matches against the property-name constants; the comparison is case-sensitive, so
            // "appserverid" falls to the default branch.
            switch (propertyName)
            {
                case appServerIDPropertyName:
						return this.IsAppServerIDChanged;
                case taskIDPropertyName:
						return this.IsTaskIDChanged;
                default:
                    // Any unknown or null name ends here, since a null string matches no case
                    // label.
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Get a scalar property by name.  Called from an indexer property getter.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>Property value.</returns>
        /// <remarks>ArgumentOutOfRangeException if the property doesn't exist.</remarks>
        private object GetPropertyValue(string propertyName)
        {
            // Returns the long boxed as object; callers must unbox it as long.
            switch (propertyName)
            {
                case appServerIDPropertyName:
						return this.appServerIDValue.Value;
                case taskIDPropertyName:
						return this.taskIDValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Set a scalar property by name.  Called from an indexer property setter. 
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <remarks>ArgumentOutOfRangeException if the property doesn't exist.</remarks>
        private void SetPropertyValue(string propertyName, object value)
        {
            // Writes straight into the wrappers, bypassing the property setters, so no
            // PropertyChanging or PropertyChanged event is raised for changes made through the
            // indexer.
            switch (propertyName)
            {
                case appServerIDPropertyName:
                    // The unboxing cast requires a boxed long: a boxed int throws
                    // InvalidCastException and null throws NullReferenceException.
                    this.appServerIDValue.Value = (long)value;
                    break;
                case taskIDPropertyName:
                    this.taskIDValue.Value = (long)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #region Equality/HashCode
	
        /// <summary>
        /// A non-AppServerTask argument becomes null through the as cast and so compares unequal.
        /// </summary>
        public override Boolean Equals(Object other)
        {
            return this.Equals(other as AppServerTask);
        }

        public Boolean Equals(AppServerTask other)
        {
            // Null is never equal to an instance.
            if (other == null)
            {
                return false;
            }
            // Equality depends only on the two key wrappers, compared through
            // EditableValue.Equals; the flags and navigation objects are ignored.
            if (!(other.appServerIDValue.Equals(this.appServerIDValue)))
            {
                return false;
            }
            if (!(other.taskIDValue.Equals(this.taskIDValue)))
            {
                return false;
            }
            return true;
        }

        public override Int32 GetHashCode()
        {
            // XORs a fixed seed with both wrapper hashes, using the same two fields as Equals so
            // equal objects hash alike; because XOR is symmetric, swapping the two values yields
            // the same hash.
            return 19088743 ^
                this.appServerIDValue.GetHashCode() ^
                this.taskIDValue.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Dynamic ClassDescriptor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                // Returns the static descriptor, which builds a new descriptor object on each
                // access.
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// ClassDescriptor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("AllDescriptors")]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                // Each call builds a fresh LinkTableDescriptor with ID 300, and GetDescriptorByID
                // builds an identical one, so a change here must be repeated there.
                return new LinkTableDescriptor
                {
                ID = 300L,
                Name = "AppServerTask",
                Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask"),
                Type = typeof(AppServerTask),
                ImplementedInterfaces = new List<string>
                { 
                "ILinkTableRecord",
                },
                                TableName = "KERNEL.APP_SERVER_TASKS",
                MapObjectName = "KERNEL.APP_SERVER_TASKS",
                Comments = "Application server tasks.",
                FilterProperties = new List<string>
                { 
                appServerIDPropertyName,
                taskIDPropertyName,
                },
                DisplayFormat = ValueDisplayFormat,
                
                IsKernel = true,
                
                IconName = null,
                LargeIconName = null,
                Icon = null,
                LargeIcon = null,
                    Properties = new List<LinkTablePropertyDescriptor>
                    {
                        new LinkTablePropertyDescriptor
                        {
                        // Both property descriptors declare Int64, required, primary key and
                        // default "-1", matching the Column attributes and the constructor
                        // defaults.
                        ID = 0L,
                        Name = appServerIDPropertyName,
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask_AppServerID"),
                        Type = PropertyTypes.Int64,
                        ColumnName = "APP_SERVER_ID",
                        DefaultValue = "-1",
                        Comments = "Application server identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true
                        },
                        new LinkTablePropertyDescriptor
                        {
                        ID = 0L,
                        Name = taskIDPropertyName,
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask_TaskID"),
                        Type = PropertyTypes.Int64,
                        ColumnName = "TASK_OBJECT_ID",
                        DefaultValue = "-1",
                        Comments = "Task identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsPrimaryKey = true
                        },
                    },
                    References = new List<LinkTableReferenceDescriptor>
                    {
                        new LinkTableReferenceDescriptor
                        {
                        // Reference descriptors tie each key property through ThisKey to the
                        // related class; GetClassDescriptor is a delegate, so the related
                        // descriptor is built only when it is called.
                        ID = 0L,
                        Name = "AppServer",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask_AppServer"),
                        Type = "AppServer",
                        ThisKey = appServerIDPropertyName,
                        Comments = "Application server.",
                        GetClassDescriptor = delegate { return Metadata.AppServer.StaticClassDescriptor; },
                        },
                        new LinkTableReferenceDescriptor
                        {
                        ID = 0L,
                        Name = "Task",
                        Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask_Task"),
                        Type = "UltimaTask",
                        ThisKey = taskIDPropertyName,
                        Comments = "Task.",
                        GetClassDescriptor = delegate { return Metadata.UltimaTask.StaticClassDescriptor; },
                        },
                    },
				
                };

            }
        }

        /// <summary>
        /// Exported for composition under "DescriptorLocator"; a locator can call it with any ID,
        /// and only 300 yields a descriptor.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(Int64 id)
        {
            // The case value must equal the ID set in the descriptor it returns and in
            // StaticClassDescriptor.
            switch (id)
            {
                case 300L:
                {
                    // Duplicates the StaticClassDescriptor construction field by field, including
                    // captions looked up from resources on each call.
                    return new LinkTableDescriptor
                    {
                    ID = 300L,
                    Name = "AppServerTask",
                    Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask"),
                    Type = typeof(AppServerTask),
                    ImplementedInterfaces = new List<string>
                    { 
                    "ILinkTableRecord",
                    },
                    TableName = "KERNEL.APP_SERVER_TASKS",
                    MapObjectName = "KERNEL.APP_SERVER_TASKS",
                    Comments = "Application server tasks.",
                    FilterProperties = new List<string>
                    { 
                    appServerIDPropertyName,
                    taskIDPropertyName,
                    },
                    DisplayFormat = ValueDisplayFormat,
                    
                    IsKernel = true,
                    
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null,
                        Properties = new List<LinkTablePropertyDescriptor>
                        {
                            new LinkTablePropertyDescriptor
                            {
                            ID = 0L,
                            Name = appServerIDPropertyName,
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask_AppServerID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "APP_SERVER_ID",
                            DefaultValue = "-1",
                            Comments = "Application server identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true
                            },
                            new LinkTablePropertyDescriptor
                            {
                            ID = 0L,
                            Name = taskIDPropertyName,
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask_TaskID"),
                            Type = PropertyTypes.Int64,
                            ColumnName = "TASK_OBJECT_ID",
                            DefaultValue = "-1",
                            Comments = "Task identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsPrimaryKey = true
                            },
                        },
                        References = new List<LinkTableReferenceDescriptor>
                        {
                            new LinkTableReferenceDescriptor
                            {
                            ID = 0L,
                            Name = "AppServer",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask_AppServer"),
                            Type = "AppServer",
                            ThisKey = appServerIDPropertyName,
                            Comments = "Application server.",
                            GetClassDescriptor = delegate { return Metadata.AppServer.StaticClassDescriptor; },
                            },
                            new LinkTableReferenceDescriptor
                            {
                            ID = 0L,
                            Name = "Task",
                            Caption = Ultima.Localization.ResourceHelper.GetString(typeof(AppServerTask).Assembly, "Ultima.Metadata.Classes.Resources", "AppServerTask_Task"),
                            Type = "UltimaTask",
                            ThisKey = taskIDPropertyName,
                            Comments = "Task.",
                            GetClassDescriptor = delegate { return Metadata.UltimaTask.StaticClassDescriptor; },
                            },
                        },
				
                    };
                }
            }
            // Any ID other than 300 gets null, so callers must handle a missing descriptor.
            return null;
        }

        #endregion

        #region Object.ToString()
        public override string ToString()
        {
            // Formats the object through the FormatWith extension using ValueDisplayFormat.
            try
            {
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // A FormatException is written to the trace output and turned into a returned
                // message instead of propagating, so ToString does not throw for that case.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return "AppServerTask.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        #endregion
    } // End Class AppServerTask
} // End Namespace
