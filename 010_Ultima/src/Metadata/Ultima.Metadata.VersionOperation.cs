/*
 * Maps one row of the KERNEL.OPERATIONS link table: a version ID and an object ID, which together
 * form the primary key, plus an operation code. The row is set up for LINQ to SQL, data binding
 * and serialization. Each of the three column values lives in an EditableValue holder. The public
 * setters, AcceptChanges/RejectChanges and the IEditableObject methods all delegate to those
 * holders, and property notifications bracket each change. Version and MetadataObject are plain
 * association references kept outside that tracking. Two static members build the same class
 * descriptor for metadata discovery, and OperationType translates the single-letter operation code
 * to and from an enum.
 */
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	/// Table maps instances to KERNEL.OPERATIONS for LINQ to SQL. Because the class is Serializable
	/// and implements ISerializable, serialization goes through GetObjectData and the protected
	/// constructor rather than field reflection.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(VersionOperation), "Ultima.Metadata.Classes.Resources", "VersionOperation")]
	[Table(Name = "KERNEL.OPERATIONS")]
	public class VersionOperation: ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<VersionOperation>
	{
		/// <summary>
		/// These property-name constants serve as switch labels in the indexer helpers and as names
		/// in both descriptors, so a renamed property needs its constant changed too.
		/// </summary>
		private const string versionIDPropertyName = "VersionID";
		/// <summary>
		/// Event args are cached per property and shared by every instance, so raising a
		/// notification allocates nothing.
		/// </summary>
		private static PropertyChangingEventArgs versionIDPropertyChangingArgs =
			new PropertyChangingEventArgs(versionIDPropertyName);
		private static PropertyChangedEventArgs versionIDPropertyChangedArgs =
			new PropertyChangedEventArgs(versionIDPropertyName);
		private const string objectIDPropertyName = "ObjectID";
		private static PropertyChangingEventArgs objectIDPropertyChangingArgs =
			new PropertyChangingEventArgs(objectIDPropertyName);
		private static PropertyChangedEventArgs objectIDPropertyChangedArgs =
			new PropertyChangedEventArgs(objectIDPropertyName);
		private const string operationPropertyName = "Operation";
		private static PropertyChangingEventArgs operationPropertyChangingArgs =
			new PropertyChangingEventArgs(operationPropertyName);
		private static PropertyChangedEventArgs operationPropertyChangedArgs =
			new PropertyChangedEventArgs(operationPropertyName);
        /// <summary>
        /// A null property name is the INotifyPropertyChanged convention for "all properties
        /// changed"; AcceptChanges and RejectChanges raise these.
        /// </summary>
        private static PropertyChangingEventArgs allPropertiesChangingArgs =
            new PropertyChangingEventArgs(null);
        private static PropertyChangedEventArgs allPropertiesChangedArgs =
            new PropertyChangedEventArgs(null);
        /// <summary>
        /// Placeholders name properties of this class, including MetadataObject.Name reached
        /// through the association. ToString and both descriptors use this text, so every
        /// placeholder must stay resolvable.
        /// </summary>
        public const string ValueDisplayFormat =
            "{Operation}, VersionID: {VersionID}, ObjectID: {ObjectID}: {MetadataObject.Name}";
		/// <summary>
		/// Holds the current value plus whatever change and edit state EditableValue keeps; the
		/// default constructor starts it at -1.
		/// </summary>
		private EditableValue<long> versionIDValue;
		/// <summary>
		/// VERSION_ID and OBJECT_ID together form the composite primary key.
		/// </summary>
		[Column(Name = "VERSION_ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(VersionOperation), "Ultima.Metadata.Classes.Resources", "VersionOperation_VersionID")]
		[Browsable(true)]
		public long VersionID
		{
			get
			{
				return versionIDValue.Value;
			}
			set
			{
				// Assigning an equal value raises no events and leaves change state untouched.
				// Otherwise PropertyChanging fires before the store and PropertyChanged after it.
				if (versionIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(versionIDPropertyChangingArgs);
					versionIDValue.Value = value;
					OnPropertyChanged(versionIDPropertyChangedArgs);
				}
			}
		}
		private EditableValue<long> objectIDValue;
		[Column(Name = "OBJECT_ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(VersionOperation), "Ultima.Metadata.Classes.Resources", "VersionOperation_ObjectID")]
		[Browsable(true)]
		public long ObjectID
		{
			get
			{
				return objectIDValue.Value;
			}
			set
			{
				if (objectIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(objectIDPropertyChangingArgs);
					objectIDValue.Value = value;
					OnPropertyChanged(objectIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Holds the single-letter code that OperationType reads and writes.
		/// </summary>
		private EditableValue<string> operationValue;
		[LocalizedDisplayName(typeof(VersionOperation), "Ultima.Metadata.Classes.Resources", "VersionOperation_Operation")]
		[Column(Name = "OPERATION", CanBeNull = false)]
		[Browsable(true)]
		public string Operation
		{
			get
			{
				return operationValue.Value;
			}
			set
			{
				// Same guarded pattern as VersionID. OperationType's setter goes through here, so
				// changes made through the enum notify as well.
				if (operationValue.NotEqualsTo(value))
				{
					OnPropertyChanging(operationPropertyChangingArgs);
					operationValue.Value = value;
					OnPropertyChanged(operationPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Association resolved by matching VersionID against Version.ID. It is a plain field, so
		/// assigning it raises no event, doesn't affect IsChanged and isn't compared by Equals.
		/// </summary>
		private Version versionValue;
		[Association(IsForeignKey = true, ThisKey = "VersionID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(VersionOperation), "Ultima.Metadata.Classes.Resources", "VersionOperation_Version")]
		public Version Version
		{
			get
			{
				return versionValue;
			}
			set
			{
				versionValue = value;
			}
		}
		/// <summary>
		/// Same kind of reference, matching ObjectID against MetadataObject.ID; the display format
		/// reads its Name.
		/// </summary>
		private MetadataObject metadataObjectValue;
		[Association(IsForeignKey = true, ThisKey = "ObjectID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(VersionOperation), "Ultima.Metadata.Classes.Resources", "VersionOperation_MetadataObject")]
		public MetadataObject MetadataObject
		{
			get
			{
				return metadataObjectValue;
			}
			set
			{
				metadataObjectValue = value;
			}
		}
		/// <summary>
		/// Per-property flags read straight from each EditableValue; IsPropertyChanged dispatches
		/// to these by name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsVersionIDChanged
		{
			get
			{
				return versionIDValue.IsChanged;
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsObjectIDChanged
		{
			get
			{
				return objectIDValue.IsChanged;
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsOperationChanged
		{
			get
			{
				return operationValue.IsChanged;
			}
		}
		/// <summary>
		/// The -1 for both IDs matches the DefaultValue "-1" in the descriptors below, so a fresh
		/// record carries -1 keys until they are assigned.
		/// </summary>
		public VersionOperation()
		{
			versionIDValue = new EditableValue<long>(-1);
			objectIDValue = new EditableValue<long>(-1);
			operationValue = new EditableValue<string>();
		}
		/// <summary>
		/// Chains to the default constructor first, so a null source still yields a default record.
		/// Only the three column values are copied, each through EditableValue's copy constructor.
		/// The association references and the saved and initialized flags stay at their defaults.
		/// </summary>
		public VersionOperation(VersionOperation other): this()
		{
			if (other != null)
			{
				versionIDValue = new EditableValue<long>(other.versionIDValue);
				objectIDValue = new EditableValue<long>(other.objectIDValue);
				operationValue = new EditableValue<string>(other.operationValue);
			}
		}
		/// <summary>
		/// Deserialization counterpart of GetObjectData. It doesn't chain to the default
		/// constructor, so every field must be read here. Each EditableValue gets a context whose
		/// Additional is its index 0, 1 or 2, and that index must match the one used when the same
		/// field was written.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected VersionOperation(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			versionIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			objectIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			operationValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			versionValue = (Version)info.GetValue("Version", typeof(Version));
			metadataObjectValue = (MetadataObject)info.GetValue("MetadataObject", typeof(MetadataObject));
		}
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			versionIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			objectIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			operationValue.GetObjectData(info, new StreamingContext(context.State, 2));
			// The association objects are serialized along with the record, so each must be
			// serializable or null for serialization to succeed.
			info.AddValue("Version", versionValue);
			info.AddValue("MetadataObject", metadataObjectValue);
		}
		/// <summary>
		/// Explicit ICloneable implementation that goes through the copy constructor, so the clone
		/// carries the column values only.
		/// </summary>
		object ICloneable.Clone()
		{
			return new VersionOperation(this);
		}
		/// <summary>
		/// Does nothing when no value reports a change. Otherwise it restores all three holders
		/// inside one all-properties notification pair.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				versionIDValue.RejectChanges();
				objectIDValue.RejectChanges();
				operationValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		/// <summary>
		/// Same guard and notification pair as RejectChanges, but tells each holder to accept its
		/// current value instead of restoring it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				versionIDValue.AcceptChanges();
				objectIDValue.AcceptChanges();
				operationValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			// True if any column holder reports a change; the trailing false doesn't alter the
			// result. The association references are not consulted.
			get
			{
				return versionIDValue.IsChanged ||
					objectIDValue.IsChanged ||
					operationValue.IsChanged ||
					false;
			}
		}
		/// <summary>
		/// The IEditableObject methods forward to each holder in turn and raise no property
		/// notifications themselves. Callers pair BeginEdit with EndEdit or CancelEdit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			versionIDValue.BeginEdit();
			objectIDValue.BeginEdit();
			operationValue.BeginEdit();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			versionIDValue.CancelEdit();
			objectIDValue.CancelEdit();
			operationValue.CancelEdit();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			versionIDValue.EndEdit();
			objectIDValue.EndEdit();
			operationValue.EndEdit();
		}
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Checks for subscribers before invoking, so raising with none attached is a no-op.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}
		public event PropertyChangingEventHandler PropertyChanging;
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}

        /// <summary>
        /// Flag with no logic of its own here. It travels through serialization under the key S but
        /// is not copied by the copy constructor.
        /// </summary>
        private bool saved;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Saved
        {
            get
            {
                return saved;
            }
            set
            {
                saved = value;
            }
        }
        /// <summary>
        /// Reachable only through an IEntity reference because the interface is implemented
        /// explicitly; it is serialized under the key I.
        /// </summary>
        private bool initialized;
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
        /// <summary>
        /// String indexer over the three column properties only; Version and MetadataObject can't
        /// be reached this way.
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
        /// Names are matched case-sensitively against the constants; any other name, including
        /// null, throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case versionIDPropertyName:
                    return IsVersionIDChanged;
                case objectIDPropertyName:
                    return IsObjectIDChanged;
                case operationPropertyName:
                    return IsOperationChanged;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case versionIDPropertyName:
                    return versionIDValue.Value;
                case objectIDPropertyName:
                    return objectIDValue.Value;
                case operationPropertyName:
                    return operationValue.Value;
            }
            throw new ArgumentOutOfRangeException("propertyName");
        }
        /// <summary>
        /// Writes the EditableValue directly, so unlike the public setters it skips the equality
        /// check and raises no PropertyChanging or PropertyChanged. The ID casts are unboxing
        /// casts: passing a boxed int for VersionID throws InvalidCastException, so callers must
        /// pass a long. For Operation, null passes the cast and any non-string throws.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case versionIDPropertyName:
                    versionIDValue.Value = (long)value;
                    break;
                case objectIDPropertyName:
                    objectIDValue.Value = (long)value;
                    break;
                case operationPropertyName:
                    operationValue.Value = (string)value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyName");
            }
        }
        /// <summary>
        /// Any argument that isn't a VersionOperation becomes null through the as cast and compares
        /// unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as VersionOperation);
        }
        /// <summary>
        /// Compares the three EditableValue holders with their own Equals, so whatever state they
        /// include in equality counts here. References and flags are ignored.
        /// </summary>
        public bool Equals(VersionOperation other)
        {
            if (other == null)
            { return false; }
            if (!(other.versionIDValue.Equals(versionIDValue)))
            { return false; }
            if (!(other.objectIDValue.Equals(objectIDValue)))
            { return false; }
            if (!(other.operationValue.Equals(operationValue)))
            { return false; }
            return true;
        }
        /// <summary>
        /// XORs a fixed seed with the three holders' hashes, using the same holders Equals
        /// compares. A record should not be changed while it is a key in a hash set or dictionary,
        /// because its hash would move.
        /// </summary>
        public override int GetHashCode()
        {
            return 19088743
                ^versionIDValue.GetHashCode()
                ^objectIDValue.GetHashCode()
                ^operationValue.GetHashCode();
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
        {
            get
            {
                return StaticClassDescriptor;
            }
        }

        /// <summary>
        /// Exported to MEF under the contract AllDescriptors. Each read builds a new descriptor, so
        /// callers get a fresh instance every time rather than a shared one.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            get
            {
                LinkTableDescriptor result = new LinkTableDescriptor();
                // The same class ID that GetDescriptorByID answers to.
                result.ID = 324;
                result.Name = "VersionOperation";
                result.Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation");
                result.Type = typeof(VersionOperation);
                result.ImplementedInterfaces = new List<string>() { "ILinkTableRecord" };
                result.TableName = "KERNEL.OPERATIONS";
                result.MapObjectName = "KERNEL.OPERATIONS";
                result.Comments = "Version operations.";
                // Filter property names come from the shared constants, so they stay in step with
                // the indexer.
                result.FilterProperties = new List<string>() { versionIDPropertyName, objectIDPropertyName, operationPropertyName };
                result.DisplayFormat = ValueDisplayFormat;
                result.IsKernel = true;
                result.IconName = null;
                result.LargeIconName = null;
                result.Icon = null;
                result.LargeIcon = null;
                result.Properties = new List<LinkTablePropertyDescriptor>()
				{
					new LinkTablePropertyDescriptor()
					{
						// Entries mirror the Column attributes: both keys are required primary-key
						// integers defaulting to -1, and Operation is a required string of size 1.
						ID = 0,
						Name = versionIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_VersionID"),
						Type = PropertyTypes.Integer,
						ColumnName = "VERSION_ID",
						DefaultValue = "-1",
						Comments = "Version identity.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
					new LinkTablePropertyDescriptor()
					{
						ID = 0,
						Name = objectIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_ObjectID"),
						Type = PropertyTypes.Integer,
						ColumnName = "OBJECT_ID",
						DefaultValue = "-1",
						Comments = "Object identity.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
					new LinkTablePropertyDescriptor()
					{
						ID = 0,
						Name = operationPropertyName,
						Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Operation"),
						Type = PropertyTypes.String,
						ColumnName = "OPERATION",
						DefaultValue = "",
						Comments = "Operation.",
						StringSize = 1,
						IsRequired = true,
						IsPrimaryKey = false
					}
				};
                result.References = new List<LinkTableReferenceDescriptor>()
				{
					new LinkTableReferenceDescriptor()
					{
						// GetClassDescriptor is a delegate, so the target class's descriptor is
						// built only when a caller invokes it, not while this one is assembled.
						ID = 0,
						Name = "Version",
						Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Version"),
						Type = "Version",
						ThisKey = "VersionID",
						Comments = "Version.",
						GetClassDescriptor = delegate { return Ultima.Metadata.Version.StaticClassDescriptor; }
					},
					new LinkTableReferenceDescriptor()
					{
						ID = 0,
						Name = "MetadataObject",
						Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_MetadataObject"),
						Type = "MetadataObject",
						ThisKey = "ObjectID",
						Comments = "Metadata object.",
						GetClassDescriptor = delegate { return Ultima.Metadata.MetadataObject.StaticClassDescriptor; }
					}
				};
                result.LookupProperties = new List<LookupPropertyDescriptor>()
				{
					new LookupPropertyDescriptor()
					{
						// Lookup entries reuse the same three property names, each with its own
						// resource caption.
						ID = 0,
						Name = versionIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Lookup__VersionID"),
						Comments = null
					},
					new LookupPropertyDescriptor()
					{
						ID = 0,
						Name = objectIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Lookup__ObjectID"),
						Comments = null
					},
					new LookupPropertyDescriptor()
					{
						ID = 0,
						Name = operationPropertyName,
						Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Lookup__Operation"),
						Comments = null
					}
				};
                return result;
            }
        }
        /// <summary>
        /// Exported as a method under DescriptorLocator. It returns a descriptor only for ID 324
        /// and null for any other ID.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            switch (id)
            {
                case 324:
                    {
                        // Builds contents identical to StaticClassDescriptor but separately, so an
                        // edit to one of the two must be repeated in the other.
                        LinkTableDescriptor result = new LinkTableDescriptor();
                        result.ID = 324;
                        result.Name = "VersionOperation";
                        result.Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation");
                        result.Type = typeof(VersionOperation);
                        result.ImplementedInterfaces = new List<string>() { "ILinkTableRecord" };
                        result.TableName = "KERNEL.OPERATIONS";
                        result.MapObjectName = "KERNEL.OPERATIONS";
                        result.Comments = "Version operations.";
                        result.FilterProperties = new List<string>() { versionIDPropertyName, objectIDPropertyName, operationPropertyName };
                        result.DisplayFormat = ValueDisplayFormat;
                        result.IsKernel = true;
                        result.IconName = null;
                        result.LargeIconName = null;
                        result.Icon = null;
                        result.LargeIcon = null;
                        result.Properties = new List<LinkTablePropertyDescriptor>()
						{
							new LinkTablePropertyDescriptor()
							{
								ID = 0,
								Name = versionIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_VersionID"),
								Type = PropertyTypes.Integer,
								ColumnName = "VERSION_ID",
								DefaultValue = "-1",
								Comments = "Version identity.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							},
							new LinkTablePropertyDescriptor()
							{
								ID = 0,
								Name = objectIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_ObjectID"),
								Type = PropertyTypes.Integer,
								ColumnName = "OBJECT_ID",
								DefaultValue = "-1",
								Comments = "Object identity.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							},
							new LinkTablePropertyDescriptor()
							{
								ID = 0,
								Name = operationPropertyName,
								Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Operation"),
								Type = PropertyTypes.String,
								ColumnName = "OPERATION",
								DefaultValue = "",
								Comments = "Operation.",
								StringSize = 1,
								IsRequired = true,
								IsPrimaryKey = false
							}
						};
                        result.References = new List<LinkTableReferenceDescriptor>()
						{
							new LinkTableReferenceDescriptor()
							{
								ID = 0,
								Name = "Version",
								Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Version"),
								Type = "Version",
								ThisKey = "VersionID",
								Comments = "Version.",
								GetClassDescriptor = delegate { return Ultima.Metadata.Version.StaticClassDescriptor; }
							},
							new LinkTableReferenceDescriptor()
							{
								ID = 0,
								Name = "MetadataObject",
								Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_MetadataObject"),
								Type = "MetadataObject",
								ThisKey = "ObjectID",
								Comments = "Metadata object.",
								GetClassDescriptor = delegate { return Ultima.Metadata.MetadataObject.StaticClassDescriptor; }
							}
						};
                        result.LookupProperties = new List<LookupPropertyDescriptor>()
						{
							new LookupPropertyDescriptor()
							{
								ID = 0,
								Name = versionIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Lookup__VersionID"),
								Comments = null
							},
							new LookupPropertyDescriptor()
							{
								ID = 0,
								Name = objectIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Lookup__ObjectID"),
								Comments = null
							},
							new LookupPropertyDescriptor()
							{
								ID = 0,
								Name = operationPropertyName,
								Caption = ResourceHelper.GetString(typeof(VersionOperation).Assembly, "Ultima.Metadata.Classes.Resources", "VersionOperation_Lookup__Operation"),
								Comments = null
							}
						};
                        return result;
                    }
            }
            return null;
        }

		/// <summary>
		/// Formats ValueDisplayFormat against this record through the FormatWith extension.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException formatException)
			{
				// A FormatException is traced and turned into a message string, so ToString
				// doesn't throw in that case; other exceptions still propagate.
				System.Diagnostics.Trace.WriteLine(formatException.ToString());
				return "VersionOperation.DisplayFormat references a property that doesn't exist. " + formatException.Message;
			}
		}

		public VersionOperationType OperationType
		{
			get
			{
				switch (Operation)
				{
					case "I":
						return VersionOperationType.Create;
					case "U":
						return VersionOperationType.Modify;
					case "D":
						return VersionOperationType.Delete;
					default:
						return VersionOperationType.None;
				}
			}
			set
			{
				switch (value)
				{
					case VersionOperationType.Create:
						Operation = "I";
						break;
					case VersionOperationType.Modify:
						Operation = "U";
						break;
					case VersionOperationType.Delete:
						Operation = "D";
						break;
					// None and any unmapped value write null, which reads back as None. The
					// assignment goes through the Operation setter, so notifications and change
					// tracking apply.
					default:
						Operation = null;
						break;
				}
			}
		}
	}
}
