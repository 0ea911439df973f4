/*
 * A database-mapped link record that ties one total to one report view through three long keys
 * (its own ID, TotalID and ViewID). Each key sits in an EditableValue, and every public setter,
 * the edit methods, the accept/reject methods, the equality and the serialization work on those
 * three values in the same order. Changes go through the typed setters, which raise
 * PropertyChanging before and PropertyChanged after a real change. A string indexer reaches the
 * same values by name. A descriptor built twice, as a static property and by a numeric lookup,
 * describes the class to the metadata layer.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Ultima.EditableObjects;
using Ultima.ClassDescriptors;
using Ultima.Localization;
using Ultima.Utilities;

namespace Ultima.Metadata
{
    /// <summary>
    /// The LINQ mapping table is the view name, while the class descriptor further down gives the
    /// base table separately; reads are mapped to the view.
    /// </summary>
    [Serializable]
    [Table(Name = "KERNEL.VREPORT_VIEWS_TO_TOTALS")]
    [LocalizedDisplayName(typeof(TotalReportView), "Ultima.Metadata.Classes.Resources", "TotalReportView")]
    public class TotalReportView : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<TotalReportView>
    {
        /// <summary>
        /// These static argument objects are created once and reused for every notification, so
        /// raising an event allocates nothing.
        /// </summary>
        private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
        private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
        private static PropertyChangingEventArgs totalIDPropertyChangingArgs = new PropertyChangingEventArgs("TotalID");
        private static PropertyChangedEventArgs totalIDPropertyChangedArgs = new PropertyChangedEventArgs("TotalID");
        private static PropertyChangingEventArgs viewIDPropertyChangingArgs = new PropertyChangingEventArgs("ViewID");
        private static PropertyChangedEventArgs viewIDPropertyChangedArgs = new PropertyChangedEventArgs("ViewID");
        /// <summary>
        /// A null property name in the event args tells listeners that every property may have
        /// changed; RejectChanges and AcceptChanges use this pair.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
        /// <summary>
        /// These names must match the property names exactly, because the indexer,
        /// IsPropertyChanged and the descriptor lists all switch on or publish these strings.
        /// </summary>
        private const string idPropertyName = "ID";
        private const string totalIDPropertyName = "TotalID";
        private const string viewIDPropertyName = "ViewID";
        /// <summary>
        /// Each brace placeholder names one of the properties; ToString and the descriptor's
        /// DisplayFormat both use this string, so a renamed property must be renamed here too.
        /// </summary>
        public const string ValueDisplayFormat = "{ID}, {TotalID}, {ViewID}";
        /// <summary>
        /// Each key lives in an EditableValue, which holds the change and edit state that
        /// IsChanged, BeginEdit, RejectChanges and the rest forward to.
        /// </summary>
        private EditableValue<long> idValue;
        private EditableValue<long> totalIDValue;
        private EditableValue<long> viewIDValue;
        /// <summary>
        /// Event backing fields, changed only through the compare-exchange loops in the event
        /// accessors.
        /// </summary>
        private PropertyChangedEventHandler changedDelegate;
        private PropertyChangingEventHandler changingDelegate;
        /// <summary>
        /// Persistence flag exposed through Saved and written to and read from the serialization
        /// stream as "S".
        /// </summary>
        private bool saved;
        /// <summary>
        /// Exposed only through the explicit IEntity.Initialized and serialized under the key "I".
        /// </summary>
        private bool initialized;

        #region Properties
        [LocalizedDisplayName(typeof(TotalReportView), "Ultima.Metadata.Classes.Resources", "TotalReportView_ID")]
        [Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
        [Browsable(true)]
        public long ID 
        {
            get { return this.idValue.Value; }
            set
            {
                // Assigning the current value again raises no events, so listeners hear only real
                // changes; the changing event fires while the old value is still readable.
                if (this.idValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(idPropertyChangingArgs);
                    this.idValue.Value = value;
                    this.OnPropertyChanged(idPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Maps to TOTAL_OBJ_ID and is the foreign key used by the Total association.
        /// </summary>
        [LocalizedDisplayName(typeof(TotalReportView), "Ultima.Metadata.Classes.Resources", "TotalReportView_TotalID")]
        [Column(Name = "TOTAL_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        public long TotalID 
        {
            get { return this.totalIDValue.Value; }
            set
            {
                if (this.totalIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(totalIDPropertyChangingArgs);
                    this.totalIDValue.Value = value;
                    this.OnPropertyChanged(totalIDPropertyChangedArgs);
                }
            }
        }
        /// <summary>
        /// Maps to REP_VIEW_OBJ_ID and is the foreign key used by the View association.
        /// </summary>
        [LocalizedDisplayName(typeof(TotalReportView), "Ultima.Metadata.Classes.Resources", "TotalReportView_ViewID")]
        [Column(Name = "REP_VIEW_OBJ_ID", CanBeNull = false)]
        [Browsable(true)]
        public long ViewID 
        {
            get { return this.viewIDValue.Value; }
            set
            {
                if (this.viewIDValue.NotEqualsTo(value))
                {
                    this.OnPropertyChanging(viewIDPropertyChangingArgs);
                    this.viewIDValue.Value = value;
                    this.OnPropertyChanged(viewIDPropertyChangedArgs);
                }
            }
        }
        #endregion

        #region References
        /// <summary>
        /// Plain auto-property with no change notification; the association joins this object's
        /// TotalID to the ID of a Total.
        /// </summary>
        [LocalizedDisplayName(typeof(TotalReportView), "Ultima.Metadata.Classes.Resources", "TotalReportView_Total")]
        [Association(IsForeignKey = true, ThisKey = "TotalID", OtherKey = "ID")]
        public Total Total {get; set;}

        /// <summary>
        /// The association joins ViewID to the ReportView's ID, and it too holds no change
        /// tracking.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "ViewID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(TotalReportView), "Ultima.Metadata.Classes.Resources", "TotalReportView_View")]
        public ReportView View {get; set;}

        #endregion

        #region Additional Properties
        /// <summary>
        /// Reports the ID value's own change flag, the same one IsPropertyChanged("ID") returns.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsIDChanged
        {
            get { return this.idValue.IsChanged; }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsTotalIDChanged
        {
            get { return this.totalIDValue.IsChanged; }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsViewIDChanged
        {
            get { return this.viewIDValue.IsChanged; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// TotalID and ViewID start at -1, matching the "-1" default in their property descriptors;
        /// ID uses the parameterless EditableValue.
        /// </summary>
        public TotalReportView()
        { 
            
            this.idValue                   = new EditableValue<long>();
            this.totalIDValue              = new EditableValue<long>(-1);
            this.viewIDValue               = new EditableValue<long>(-1);
           
        }

        /// <summary>
        /// Runs the default constructor first, so a null argument leaves a fresh object with the -1
        /// defaults. Only the three values are copied; Total, View, saved and initialized keep
        /// their defaults.
        /// </summary>
        public TotalReportView(TotalReportView other) : this()
        {
            if (other != null)
            {
                
                // Each EditableValue is built from the other's value rather than shared, so the
                // copies are separate from the source's.
                this.idValue                   = new EditableValue<long>(other.idValue);
                this.totalIDValue              = new EditableValue<long>(other.totalIDValue);
                this.viewIDValue               = new EditableValue<long>(other.viewIDValue);
                
            }
        }
        #endregion

        #region Deserialization
        /// <summary>
        /// Serialization constructor; it does not chain to the default one, so every field it needs
        /// must be read from the stream here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected TotalReportView(SerializationInfo info, StreamingContext context)
        {
            // The keys "S" and "I" must match those written in GetObjectData.
            this.saved  = info.GetBoolean("S");
            this.initialized  = info.GetBoolean("I");
            
            // All three values write into one SerializationInfo, and the context's second argument
            // (0, 1, 2) tells them apart. These indexes must stay in step with GetObjectData, or
            // values would load into the wrong key.
            this.idValue                   = new EditableValue<long>(info, new StreamingContext(context.State, 0));
            this.totalIDValue              = new EditableValue<long>(info, new StreamingContext(context.State, 1));
            this.viewIDValue               = new EditableValue<long>(info, new StreamingContext(context.State, 2));
            
            // The referenced objects travel in the same stream, so Total and View must themselves
            // be serializable.
            this.Total = (Total)info.GetValue("Total", typeof(Total));
            this.View = (ReportView)info.GetValue("View", typeof(ReportView));
            
        }

        /// <summary>
        /// Explicit implementation: it runs through the ISerializable interface during
        /// serialization and is not callable on the class type directly.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
            info.AddValue("I", this.initialized);
            
            // Same 0, 1, 2 index per value as the deserialization constructor reads back;
            // reordering either side breaks round trips.
            this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));
            this.totalIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
            this.viewIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
            
            info.AddValue("Total", this.Total);
            info.AddValue("View", this.View);
        }
#endregion

       

        #region Change Monitor
        /// <summary>
        /// Goes through the copy constructor, so a clone carries the three keys but not Total,
        /// View, Saved or Initialized.
        /// </summary>
        object ICloneable.Clone()
        {
            return new TotalReportView(this);
        }
        
        
        /// <summary>
        /// Returns all three values to their accepted state and raises one all-properties
        /// notification instead of one per field.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
        {
            // With no pending change, nothing is rolled back and no events are raised.
            if (this.IsChanged)
            {
                // Listeners see a single changing/changed pair with a null name around the whole
                // rollback, even if only one value actually moves.
                this.OnPropertyChanging(allPropertiesChangingArgs);
                
                this.idValue.RejectChanges();
                this.totalIDValue.RejectChanges();
                this.viewIDValue.RejectChanges();
                
                this.OnPropertyChanged(allPropertiesChangedArgs);
            }
        }

        /// <summary>
        /// Commits each value's current state as its new baseline, which clears IsChanged; the
        /// null-named event pair is raised only when something was pending.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
        {
            if (this.IsChanged)
            {
                this.OnPropertyChanging(allPropertiesChangingArgs);
                
                this.idValue.AcceptChanges();
                this.totalIDValue.AcceptChanges();
                this.viewIDValue.AcceptChanges();
                
                this.OnPropertyChanged(allPropertiesChangedArgs);

            }
        }

        /// <summary>
        /// True when any of the three values reports a change; RejectChanges and AcceptChanges test
        /// it before acting.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsChanged
        {
            // The non-short-circuit | reads every flag, but the result is the same as with ||.
            get { return this.idValue.IsChanged 
                | this.totalIDValue.IsChanged 
                | this.viewIDValue.IsChanged 
                ; }
        }

        /// <summary>
        /// Starts an edit on each value; CancelEdit and EndEdit forward to the same values in the
        /// same order, and none of the three raises change events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
        {
            this.idValue.BeginEdit() ;
            this.totalIDValue.BeginEdit() ;
            this.viewIDValue.BeginEdit() ;
            
        }

        /// <summary>
        /// Forwards to each value's CancelEdit; no property events are raised here, whatever values
        /// were restored.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
        {
            this.idValue.CancelEdit() ;
            this.totalIDValue.CancelEdit() ;
            this.viewIDValue.CancelEdit() ;
            
        }

        /// <summary>
        /// Ends the edit on each value; unlike AcceptChanges, this method leaves the change flags
        /// to the values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
        {
            this.idValue.EndEdit() ;
            this.totalIDValue.EndEdit() ;
            this.viewIDValue.EndEdit() ;
        }
        #endregion

        #region INotifyPropertyChanging
        /// <summary>
        /// Custom accessors make subscription lock-free and thread-safe without a lock object.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free update: read the current list, build a new combined delegate, then
                // publish it only if the field still holds the list that was read.
                PropertyChangedEventHandler handler = this.changedDelegate;
                PropertyChangedEventHandler snapshot;
                do
                {
                    snapshot = handler;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(snapshot, value);
                    // CompareExchange returns the field's value before the swap. If another thread
                    // changed it in between, that value differs from the snapshot, the swap did
                    // not happen, and the loop retries from the newer list.
                    handler = Interlocked.CompareExchange(ref this.changedDelegate, combined, snapshot);
                } while (handler != snapshot);
            }
            remove
            {
                PropertyChangedEventHandler handler = this.changedDelegate;
                PropertyChangedEventHandler snapshot;
                do
                {
                    snapshot = handler;
                    // Delegate.Remove returns the list without the last occurrence of the handler;
                    // removing a handler that was never added leaves the list unchanged and the
                    // loop ends after one pass.
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Remove(snapshot, value);
                    handler = Interlocked.CompareExchange(ref this.changedDelegate, combined, snapshot);
                } while (handler != snapshot);
            }
        }

        /// <summary>
        /// Shared by the setters, AcceptChanges and RejectChanges; with no subscribers nothing
        /// happens.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The field is read once for the test and again for the call, so it must not become
            // null between the two reads.
            if (this.changedDelegate != null)
                this.changedDelegate(this, args);
        }

        /// <summary>
        /// Same compare-exchange pattern as PropertyChanged, for the notifications raised before a
        /// value changes.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                PropertyChangingEventHandler handler = this.changingDelegate;
                PropertyChangingEventHandler snapshot;
                do
                {
                    snapshot = handler;
                    PropertyChangingEventHandler combined = (PropertyChangingEventHandler)Delegate.Combine(snapshot, value);
                    handler = Interlocked.CompareExchange(ref this.changingDelegate, combined, snapshot);
                } while (handler != snapshot);
            }
            remove
            {
                PropertyChangingEventHandler handler = this.changingDelegate;
                PropertyChangingEventHandler snapshot;
                do
                {
                    snapshot = handler;
                    PropertyChangingEventHandler combined = (PropertyChangingEventHandler)Delegate.Remove(snapshot, value);
                    handler = Interlocked.CompareExchange(ref this.changingDelegate, combined, snapshot);
                } while (handler != snapshot);
            }
        }

        /// <summary>
        /// Raised before the value is written, so handlers can still read the old value.
        /// </summary>
        private void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            if (this.changingDelegate != null)
                this.changingDelegate(this, args);
        }
        #endregion

        #region IEntity
        /// <summary>
        /// Set and read by the persistence layer; it is copied by serialization but not by the copy
        /// constructor.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get { return this.saved; }
            set { this.saved = value; }
        }

        /// <summary>
        /// Explicit IEntity implementation, reachable only through an IEntity reference.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        bool IEntity.Initialized
        {
            get { return this.initialized; }
            set { this.initialized = value; }
        }
        #endregion

        #region IGenericProperties
        /// <summary>
        /// Name-based access to the three keys, e.g. this["TotalID"]; the getter boxes the long,
        /// and the setter needs a boxed long.
        /// </summary>
        public object this[string propertyName]
        {
            get { return this.GetPropertyValue(propertyName); }
            set { this.SetPropertyValue(propertyName, value); }
        }

        /// <summary>
        /// "ViewID" returns IsViewIDChanged; any other name, including one in a different letter
        /// case or null, throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return this.IsIDChanged;
                case totalIDPropertyName:
                    return this.IsTotalIDChanged;
                case viewIDPropertyName:
                    return this.IsViewIDChanged;    
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Reads straight from the values; unknown names throw rather than returning null.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    return this.idValue.Value;
                case totalIDPropertyName:
                    return this.totalIDValue.Value;
                case viewIDPropertyName:
                    return this.viewIDValue.Value;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        /// <summary>
        /// Writes the value directly without the setter's equality check and without raising
        /// PropertyChanging or PropertyChanged.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case idPropertyName:
                    // The unboxing cast needs a boxed long exactly: a boxed int such as 5 throws
                    // InvalidCastException, while 5L works.
                    this.idValue.Value = (long)value;
                    break;
                case totalIDPropertyName:
                    this.totalIDValue.Value = (long)value;
                    break;
                case viewIDPropertyName:
                    this.viewIDValue.Value = (long)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }

        #endregion

        #region Equality
        /// <summary>
        /// A null or non-TotalReportView argument becomes null through the as-cast and so compares
        /// unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return this.Equals(other as TotalReportView);
        }

        /// <summary>
        /// Two records are equal when all three values are equal by the EditableValue's own Equals;
        /// Total, View, Saved and Initialized play no part.
        /// </summary>
        public bool Equals(TotalReportView other)
        {
            if(other == null) 
                return false;
            
            if(!other.idValue.Equals(this.idValue))
                {return false;}

            if(!other.totalIDValue.Equals(this.totalIDValue))
                {return false;}

            if(!other.viewIDValue.Equals(this.viewIDValue))
                {return false;}

            return true;
        }

        /// <summary>
        /// XORs a fixed seed with each value's hash. Since XOR is symmetric, swapping TotalID and
        /// ViewID between two records gives the same hash, which is allowed, because equality still
        /// tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743 ^ 
                this.idValue.GetHashCode() ^ 
                this.totalIDValue.GetHashCode() ^ 
                this.viewIDValue.GetHashCode() ;
        }
        #endregion

        #region ClassDescriptor
        /// <summary>
        /// Instance access to the same descriptor as the static property, so each read builds a new
        /// descriptor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IClassDescriptor ClassDescriptor
        {
            get { return TotalReportView.StaticClassDescriptor; }
        }
        /// <summary>
        /// MEF exports this property under the contract name "AllDescriptors" for importers that
        /// collect class descriptors.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get 
            {
                // A new descriptor is built, and its captions looked up in resources, on every
                // read; nothing is cached.
                DictionaryDescriptor descriptor = new DictionaryDescriptor();
                descriptor.ID = 205;
                descriptor.Name = "TotalReportView";
                descriptor.Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView");
                descriptor.Type = typeof(TotalReportView);
                // Only IDictionaryRecord is listed here, although the class implements more
                // interfaces.
                descriptor.ImplementedInterfaces = new List<string>() { "IDictionaryRecord" };
                // TableName is the base table, while MapObjectName matches the view in the class's
                // Table attribute.
                descriptor.TableName = "KERNEL.REPORT_VIEWS_TO_TOTALS";
                descriptor.MapObjectName = "KERNEL.VREPORT_VIEWS_TO_TOTALS";
                // The sequence name given to the metadata layer, presumably for new identities;
                // this class itself never reads it.
                descriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
                descriptor.Comments = "Total report views.";
                descriptor.Guid = new Guid("e71bfd57-5b2d-59bf-4848-352f0e23389b");
                descriptor.DisplayFormat = TotalReportView.ValueDisplayFormat;
                descriptor.IsCached = false;
                descriptor.IsSmall = false;
                descriptor.IsKernel = true;
                descriptor.TransparentTranslation = false;
                descriptor.NotificationEnabled = false;
                descriptor.DefaultSearchProperty = null;
                // DefaultSearchProperty is null while ParentProperty is the empty string;
                // consumers may handle the two cases differently.
                descriptor.ParentProperty = String.Empty;
                descriptor.FilterProperties = new List<string>()
                {
                    TotalReportView.idPropertyName,
                    TotalReportView.totalIDPropertyName,
                    TotalReportView.viewIDPropertyName
                };
                descriptor.IconName = null;
                descriptor.LargeIconName = null;
                descriptor.Icon = null;
                descriptor.LargeIcon = null;
                // One entry per mapped property, in ID, TotalID, ViewID order. The column names
                // here must match the Column attributes above.
                descriptor.Properties = new List<DictionaryPropertyDescriptor>()
                {
                
                     new DictionaryPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.idPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_ID"),
                         Type = PropertyTypes.Long,
                         ColumnName = TotalReportView.idPropertyName,
                         DefaultValue = String.Empty,
                         Comments = "Identity.",
                         StringSize = 0,
                         IsRequired = true,
                         IsTranslatable = false
                     } ,
                     new DictionaryPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.totalIDPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_TotalID"),
                         Type = PropertyTypes.Long,
                         ColumnName = "TOTAL_OBJ_ID",
                         DefaultValue = "-1",
                         Comments = "Total ID.",
                         StringSize = 0,
                         IsRequired = true,
                         IsTranslatable = false
                     } ,
                     new DictionaryPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.viewIDPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_ViewID"),
                         Type = PropertyTypes.Long,
                         ColumnName = "REP_VIEW_OBJ_ID",
                         DefaultValue = "-1",
                         Comments = "View ID.",
                         StringSize = 0,
                         IsRequired = true,
                         IsTranslatable = false
                     } 
                };
                // Describes the two foreign-key associations. GetClassDescriptor is a lambda, so
                // the target class's descriptor is built only when someone asks for it.
                descriptor.References = new List<DictionaryReferenceDescriptor>()
                {
                     new DictionaryReferenceDescriptor()
                     {
                         ID = 0,
                         Name = "Total",
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_Total"),
                         Type = "Total",
                         ThisKey = TotalReportView.totalIDPropertyName,
                         Comments = "Total.",
                         GetClassDescriptor = () => Total.StaticClassDescriptor
                     } ,
                     new DictionaryReferenceDescriptor()
                     {
                         ID = 0,
                         Name = "View",
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_View"),
                         Type = "ReportView",
                         ThisKey = TotalReportView.viewIDPropertyName,
                         Comments = "View.",
                         GetClassDescriptor = () => ReportView.StaticClassDescriptor
                     } 
                };
                // Lookup captions come from separate "_Lookup__" resource keys, not from the
                // property captions.
                descriptor.LookupProperties = new List<LookupPropertyDescriptor>()
                {
                     new LookupPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.idPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_Lookup__ID"),
                         Comments = null
                     } ,
                     new LookupPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.totalIDPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_Lookup__TotalID"),
                         Comments = null
                     } ,
                     new LookupPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.viewIDPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_Lookup__ViewID"),
                         Comments = null
                     } 
                };
                return descriptor;
            }
        }

        /// <summary>
        /// Exported through MEF as "DescriptorLocator", likely as a delegate from id to descriptor;
        /// it answers only for this class's id.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {

            // The default case comes first but only runs for ids other than 205; it breaks out to
            // return null.
            switch (id)
            {
                default:
                    break;
                // Builds a descriptor field for field the same as StaticClassDescriptor; when one
                // changes, the other must be changed to match.
                case 205:
                 {
                DictionaryDescriptor descriptor = new DictionaryDescriptor();
                descriptor.ID = 205;
                descriptor.Name = "TotalReportView";
                descriptor.Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView");
                descriptor.Type = typeof(TotalReportView);
                descriptor.ImplementedInterfaces = new List<string>() { "IDictionaryRecord" };
                descriptor.TableName = "KERNEL.REPORT_VIEWS_TO_TOTALS";
                descriptor.MapObjectName = "KERNEL.VREPORT_VIEWS_TO_TOTALS";
                descriptor.SequenceName = "KERNEL.OBJECTS_SEQ";
                descriptor.Comments = "Total report views.";
                descriptor.Guid = new Guid("e71bfd57-5b2d-59bf-4848-352f0e23389b");
                descriptor.DisplayFormat = TotalReportView.ValueDisplayFormat;
                descriptor.IsCached = false;
                descriptor.IsSmall = false;
                descriptor.IsKernel = true;
                descriptor.TransparentTranslation = false;
                descriptor.NotificationEnabled = false;
                descriptor.DefaultSearchProperty = null;
                descriptor.ParentProperty = String.Empty;
                descriptor.FilterProperties = new List<string>()
                {
                    TotalReportView.idPropertyName,
                    TotalReportView.totalIDPropertyName,
                    TotalReportView.viewIDPropertyName
                };
                descriptor.IconName = null;
                descriptor.LargeIconName = null;
                descriptor.Icon = null;
                descriptor.LargeIcon = null;
                descriptor.Properties = new List<DictionaryPropertyDescriptor>()
                {
                
                     new DictionaryPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.idPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_ID"),
                         Type = PropertyTypes.Long,
                         ColumnName = TotalReportView.idPropertyName,
                         DefaultValue = String.Empty,
                         Comments = "Identity.",
                         StringSize = 0,
                         IsRequired = true,
                         IsTranslatable = false
                     } ,
                     new DictionaryPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.totalIDPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_TotalID"),
                         Type = PropertyTypes.Long,
                         ColumnName = "TOTAL_OBJ_ID",
                         DefaultValue = "-1",
                         Comments = "Total ID.",
                         StringSize = 0,
                         IsRequired = true,
                         IsTranslatable = false
                     } ,
                     new DictionaryPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.viewIDPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_ViewID"),
                         Type = PropertyTypes.Long,
                         ColumnName = "REP_VIEW_OBJ_ID",
                         DefaultValue = "-1",
                         Comments = "View ID.",
                         StringSize = 0,
                         IsRequired = true,
                         IsTranslatable = false
                     } 
                };
                descriptor.References = new List<DictionaryReferenceDescriptor>()
                {
                     new DictionaryReferenceDescriptor()
                     {
                         ID = 0,
                         Name = "Total",
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_Total"),
                         Type = "Total",
                         ThisKey = TotalReportView.totalIDPropertyName,
                         Comments = "Total.",
                         GetClassDescriptor = () => Total.StaticClassDescriptor
                     } ,
                     new DictionaryReferenceDescriptor()
                     {
                         ID = 0,
                         Name = "View",
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_View"),
                         Type = "ReportView",
                         ThisKey = TotalReportView.viewIDPropertyName,
                         Comments = "View.",
                         GetClassDescriptor = () => ReportView.StaticClassDescriptor
                     } 
                };
                descriptor.LookupProperties = new List<LookupPropertyDescriptor>()
                {
                     new LookupPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.idPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_Lookup__ID"),
                         Comments = null
                     } ,
                     new LookupPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.totalIDPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_Lookup__TotalID"),
                         Comments = null
                     } ,
                     new LookupPropertyDescriptor()
                     {
                         ID = 0,
                         Name = TotalReportView.viewIDPropertyName,
                         Caption = ResourceHelper.GetString(typeof(TotalReportView).Assembly, "Ultima.Metadata.Classes.Resources", "TotalReportView_Lookup__ViewID"),
                         Comments = null
                     } 
                };
                    // A new descriptor per call, so callers may change it without affecting other
                    // callers.
                    return descriptor;
                }
            }
            // Any id other than 205, for example 204, ends here with null.
            return null;
        }

        #endregion

        #region Extra stuff
        /// <summary>
        /// Formats the record with ValueDisplayFormat; with ID 7, TotalID 12 and ViewID 3 the
        /// placeholders would expect "7, 12, 3".
        /// </summary>
        public override string ToString()
        {
            try
            {
                return StringFormatWithExtension.FormatWith(TotalReportView.ValueDisplayFormat, this);
            }
            catch (FormatException ex)
            {
                // A bad placeholder is traced and reported in the returned text instead of
                // throwing, so ToString stays usable in debuggers and bindings.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return "TotalReportView.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        #endregion

        #region Record Collections
        /// <summary>
        /// Created on first access and reused afterwards; the store's callbacks are the two
        /// throwing methods below.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get { return this.linkTableStore ?? (this.linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
        }

         /// <summary>
         /// This record defines no link tables, so every name, valid-looking or not, is rejected.
         /// </summary>
         private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Any name given to the link-table store ends here with ArgumentOutOfRangeException.
        /// </summary>
        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Lazily created the same way as LinkTables; this record has no dictionary lists either.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get { return this.dictionaryTableStore ?? (this.dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
        }

         /// <summary>
         /// Storing a dictionary table under any name is rejected.
         /// </summary>
         private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Every name is out of range, because no dictionary tables are defined.
        /// </summary>
        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        /// <summary>
        /// Backing fields for the two lazily created stores; they are neither copied, compared nor
        /// serialized.
        /// </summary>
        private KeyValueStore<string, ILinkTable> linkTableStore;
        private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
        #endregion

}
}
