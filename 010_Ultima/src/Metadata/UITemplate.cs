/*
 * Holds one row of the KERNEL.UI_TEMPLATES table: an ID, a name, a serialized byte payload and a
 * language ID, each kept in its own EditableValue wrapper. The property setters, the string
 * indexer, serialization, cloning and the edit, accept and reject calls all work over the same
 * four wrappers in the same field order, so adding a column means updating each of those places.
 * Change notifications are raised around setter writes and around bulk accept or reject. A static
 * descriptor describes the table, its columns and its lookups, and the Descriptor property
 * converts Data to a RootDescriptor object and back.
 */
namespace Ultima.Metadata
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Data;
    using global::System.Data.Linq;
    using global::System.Diagnostics;
    using global::System.Runtime.Serialization;
    using global::Ultima.ClassDescriptors;
    using global::Ultima.Localization;

    using global::Ultima.EditableObjects;
    using gl = global::System.Globalization;

    /// <summary>
    /// Change tracking and IEditableObject are implemented by delegation: apart from the saved and
    /// initialized flags, the class keeps no tracking state of its own and asks the four wrappers
    /// for everything else.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Data.Linq.Mapping.TableAttribute(Name = @"KERNEL.UI_TEMPLATES")]
    [global::Ultima.Localization.LocalizedDisplayName(typeof(UITemplate), @"Ultima.Metadata.Classes.Resources", @"UITemplate")]
    public class UITemplate : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, global::System.ComponentModel.IRevertibleChangeTracking, global::System.ComponentModel.IChangeTracking, global::System.ComponentModel.IEditableObject, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, IEquatable<UITemplate>
    {
        #region Own properties

        #region ID
        #region Property fields and initialization

        /// <summary>
        /// These name constants are shared by the event args, the string switches in
        /// IsPropertyChanged, GetPropertyValue and SetPropertyValue, and the descriptor, so
        /// renaming one changes the key everywhere; they must stay const to be usable as case
        /// labels.
        /// </summary>
        private const string idPropertyName = "ID";
        private EditableValue<long> idValue;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name=@"ID", CanBeNull=false, IsPrimaryKey=true)]
		[LocalizedDisplayName(typeof(UITemplate), @"Ultima.Metadata.Classes.Resources", "UITemplate_ID")]
		[global::System.ComponentModel.Browsable(true)]
		public long ID
		{
			get
			{
				return this.idValue.Value;
			}
			set
			{
				// Writes and notifies only when the wrapper reports a different value.
				// PropertyChanging fires before the write, so handlers still read the old ID, and
				// PropertyChanged fires after it. Assigning the current value raises nothing.
				if (this.idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					this.idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

        /// <summary>
        /// Event args carry only the property name, so each pair is created once per class and
        /// reused for every instance and every change.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(idPropertyName);
        private static global::System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(idPropertyName);

#endregion

#region Functions

		/// <summary>
		/// Reports this wrapper's own change flag; IsChanged combines the four flags of this kind.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { get { return this.idValue.IsChanged; } }

#endregion

#endregion

#region Name
#region Property fields and initialization

		private const string namePropertyName = "Name";
        private EditableValue<string> nameValue;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name=@"NAME",CanBeNull=false)]
		[LocalizedDisplayName(typeof(UITemplate), @"Ultima.Metadata.Classes.Resources", "UITemplate_Name")]
		[global::System.ComponentModel.Browsable(true)]
		public string Name
		{
			get
			{
				return this.nameValue.Value;
			}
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

        private static global::System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(namePropertyName);
        private static global::System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(namePropertyName);

#endregion

#region Functions

		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged { get { return this.nameValue.IsChanged; } }

#endregion

#endregion

#region Data
#region Property fields and initialization
		
        private const string dataPropertyName = "Data";
        private EditableValue<byte[]> dataValue;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name=@"DATA", CanBeNull=false)]
		[LocalizedDisplayName(typeof(UITemplate), @"Ultima.Metadata.Classes.Resources", "UITemplate_Data")]
		[global::System.ComponentModel.Browsable(true)]
		public byte[] Data
		{
			get
			{
				return this.dataValue.Value;
			}
			set
			{
				if (this.dataValue.NotEqualsTo(value))
				{
					// The Descriptor getter and setter also write through this setter, so they
					// raise the same events as a direct assignment to Data.
					OnPropertyChanging(dataPropertyChangingArgs);
					this.dataValue.Value = value;
					OnPropertyChanged(dataPropertyChangedArgs);
				}
			}
		}

        private static global::System.ComponentModel.PropertyChangingEventArgs dataPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(dataPropertyName);
        private static global::System.ComponentModel.PropertyChangedEventArgs dataPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(dataPropertyName);

#endregion

#region Functions

		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDataChanged { get { return this.dataValue.IsChanged; } }

#endregion

#endregion

#region LanguageID
#region Property fields and initialization

		private const string languageIDPropertyName = "LanguageID";
        private EditableValue<long> languageIDValue;

		/// <summary>
		/// Maps to LANG_ID, the only column whose name differs from its property name.
		/// </summary>
		[LocalizedDisplayName(typeof(UITemplate), @"Ultima.Metadata.Classes.Resources", "UITemplate_LanguageID")]
		[global::System.ComponentModel.Browsable(true)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name=@"LANG_ID", CanBeNull=false)]
		public long LanguageID
		{
			get
			{
				return this.languageIDValue.Value;
			}
			set
			{
				if (this.languageIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(languageIDPropertyChangingArgs);
					this.languageIDValue.Value = value;
					OnPropertyChanged(languageIDPropertyChangedArgs);
				}
			}
		}

        private static global::System.ComponentModel.PropertyChangingEventArgs languageIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(languageIDPropertyName);
        private static global::System.ComponentModel.PropertyChangedEventArgs languageIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(languageIDPropertyName);

#endregion

#region Functions

		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsLanguageIDChanged { get { return this.languageIDValue.IsChanged; } }

#endregion

#endregion

        #endregion // Own properties

        #region IBusinessObject members

#region Construct

		/// <summary>
		/// Every wrapper is created here so the getters never meet a null field; the copy and
		/// serialization constructors replace these wrappers.
		/// </summary>
		public UITemplate()
		{
			this.idValue = new EditableValue<long>();

            this.nameValue = new EditableValue<string>();

            this.dataValue = new EditableValue<byte[]>();

            this.languageIDValue = new EditableValue<long>();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so a null argument yields an empty record
		/// instead of null wrappers.
		/// </summary>
		public UITemplate(UITemplate other) : this()
		{
			if (other != null)
			{
                // Each field gets a new wrapper built from the other's, so later edits on the copy
                // go to separate wrappers. The saved and initialized flags are not copied and stay
                // false, and no event handlers carry over.
                this.idValue = new EditableValue<long>(other.idValue);

                this.nameValue = new EditableValue<string>(other.nameValue);

                this.dataValue = new EditableValue<byte[]>(other.dataValue);

                this.languageIDValue = new EditableValue<long>(other.languageIDValue);
			}
		}
#endregion

#region Serialization

		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		protected UITemplate(SerializationInfo info, StreamingContext context)
		{
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");

			// The additional context value 0 to 3 tells each wrapper which field it is reading.
			// These indexes must match those in GetObjectData; swapping 1 and 2, for example,
			// would feed Name's stored entries to the byte[] wrapper.
			this.idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));

            this.nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));

            this.dataValue = new EditableValue<byte[]>(info, new StreamingContext(context.State, 2));

            this.languageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
        }

        /// <summary>
        /// Writes the two flags under keys S and I, then lets each wrapper add its own entries,
        /// tagged with the same index that the deserializing constructor uses.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);

			this.idValue.GetObjectData(info, new StreamingContext(context.State, 0));

            this.nameValue.GetObjectData(info, new StreamingContext(context.State, 1));

            this.dataValue.GetObjectData(info, new StreamingContext(context.State, 2));

            this.languageIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
        }
#endregion

#region Cloning

		/// <summary>
		/// Goes through the copy constructor, so the clone has the same values but false Saved and
		/// Initialized flags and no subscribers.
		/// </summary>
		object ICloneable.Clone()
		{
			return new UITemplate(this);
		}
#endregion

#region Transactional events

		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Raises nothing when no field is changed. Otherwise one PropertyChanging and one
			// PropertyChanged with a null name surround all four rejects; in System.ComponentModel
			// a null name means every property may have changed, so bound views refresh all
			// columns once.
			if (this.IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

                this.idValue.RejectChanges();

                this.nameValue.RejectChanges();

                this.dataValue.RejectChanges();

                this.languageIDValue.RejectChanges();

                OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges but tells each wrapper to accept. IsChanged is checked once
			// beforehand, so all four wrappers are called even if only one of them changed.
			if (this.IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

                this.idValue.AcceptChanges();

                this.nameValue.AcceptChanges();

                this.dataValue.AcceptChanges();

                this.languageIDValue.AcceptChanges();

                OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | queries all four wrappers; for example, if only Name
				// changed, false | true | false | false gives true.
				return this.idValue.IsChanged | this.nameValue.IsChanged | this.dataValue.IsChanged | this.languageIDValue.IsChanged;
			}
		}

		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Forwarded in field order without raising any events; CancelEdit and EndEdit below do
			// the same, so listeners are not told about these calls.
			this.idValue.BeginEdit();

            this.nameValue.BeginEdit();

            this.dataValue.BeginEdit();

            this.languageIDValue.BeginEdit();
		}

		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			this.idValue.CancelEdit();

            this.nameValue.CancelEdit();

            this.dataValue.CancelEdit();

            this.languageIDValue.CancelEdit();
		}

		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			this.idValue.EndEdit();

            this.nameValue.EndEdit();

            this.dataValue.EndEdit();

            this.languageIDValue.EndEdit();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, args);
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, args);
			}
		}

		/// <summary>
		/// The null property name is reused by RejectChanges and AcceptChanges to signal a
		/// whole-object change.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

#endregion

#region IEntity Members

		/// <summary>
		/// Read and written by outside code. It is carried through serialization under key S but is
		/// not copied by the copy constructor.
		/// </summary>
		private bool saved;

		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get { return this.saved; }
			set { this.saved = value; }
		}

		/// <summary>
		/// Handled like saved, under key I. Because the property is implemented explicitly, it is
		/// reachable only through the IEntity interface.
		/// </summary>
		private bool initialized;

		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			get { return this.initialized; }
			set 
			{
				this.initialized = value; 
			}
		}
#endregion
		
		#region ISmartAttributeAccessor interface
		/// <summary>
		/// Forwards by property name. Unlike the typed setters, the set path skips the equality
		/// check and raises no change events. Names must match the constants exactly, so this["id"]
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				return this.GetPropertyValue(propertyName);
			}
			set
			{
				this.SetPropertyValue(propertyName, value);
			}
		}

		#region IsPropertyChanged

        /// <summary>
        /// Maps a name to its Is...Changed property; an unknown name throws rather than returning
        /// false.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName:
				return this.IsIDChanged;
				case namePropertyName:
				return this.IsNameChanged;
				case dataPropertyName:
				return this.IsDataChanged;
				case languageIDPropertyName:
				return this.IsLanguageIDChanged;
				default:
				throw new global::System.ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion

		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName:
				return this.idValue.Value;
				case namePropertyName:
				return this.nameValue.Value;
				case dataPropertyName:
				return this.dataValue.Value;
				case languageIDPropertyName:
				return this.languageIDValue.Value;
				default:
				throw new global::System.ArgumentOutOfRangeException("propertyName");
			}
		}

		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case idPropertyName:
				// These casts unbox, so the boxed value must have the exact type. this["ID"] = 5
				// fails with InvalidCastException because 5 is a boxed int, while 5L works. A null
				// for ID or LanguageID fails on unboxing, whereas null is accepted for Name and
				// Data.
				this.idValue.Value = (long)value;
				break;
				case namePropertyName:
				this.nameValue.Value = (string)value;
				break;
				case dataPropertyName:
				this.dataValue.Value = (byte[])value;
				break;
				case languageIDPropertyName:
				this.languageIDValue.Value = (long)value;
				break;
				default:
				throw new global::System.ArgumentOutOfRangeException("propertyName");
			}
		}
#endregion
		#region Equals & GetHashCode
		
		public override bool Equals(object other)
		{
			// Any object that is not a UITemplate becomes null through as, and so compares false.
			return this.Equals(other as UITemplate);
		}
		
		public bool Equals(UITemplate other)
		{
			if (other == null)
			{
				return false;
			}

			// Compares the wrappers rather than the bare values, in field order, and stops at the
			// first difference; EditableValue.Equals decides what counts as equal.
			if (!other.idValue.Equals(this.idValue))
			{
				return false;
			}
			else if (!other.nameValue.Equals(this.nameValue))
			{
				return false;
			}
			else if (!other.dataValue.Equals(this.dataValue))
			{
				return false;
			}
			else if (!other.languageIDValue.Equals(this.languageIDValue))
			{
				return false;
			}
			else
				return true;
		}

		public override int GetHashCode()
		{
			// XORs the four wrapper hashes with a fixed seed. It uses the same wrappers as Equals,
			// so equal records give equal hashes as long as EditableValue keeps its own Equals and
			// GetHashCode consistent.
			return 19088743 ^
				this.idValue.GetHashCode() ^
				this.nameValue.GetHashCode() ^
				this.dataValue.GetHashCode() ^
				this.languageIDValue.GetHashCode() ;
		}
		#endregion

		#region IObjectWithDescriptor Members

		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Returns the static descriptor, which builds a new object on every call.
				return StaticClassDescriptor;
			}
		}
		#endregion

		#region Static GetClassDescriptor() function

		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Composition.Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// A new descriptor is built on every read, including the resource lookups for the
				// captions, so a caller that needs it repeatedly should keep the returned object.
				var d = new DictionaryDescriptor();
			
				// 191 is the same key that GetDescriptorByID answers to; change both together.
				d.ID = 191;
				d.Name = "UITemplate";
				d.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UITemplate).Assembly, "Ultima.Metadata.Classes.Resources", "UITemplate");
				d.Type = typeof(global::Ultima.Metadata.UITemplate);
				d.ImplementedInterfaces = new List<string>() { "IDictionaryRecord" };
				d.TableName = "KERNEL.UI_TEMPLATES";
				d.MapObjectName = "KERNEL.UI_TEMPLATES";
				d.SequenceName = "KERNEL.UI_TEMPLATES_SEQ";
				d.Comments = "User interface template.";
				d.Guid = new global::System.Guid("96634e9a-f2a3-cb96-e8d5-7da4d7db4420");
				// Same text as ValueDisplayFormat, but the two are separate literals and must be
				// kept alike by hand.
				d.DisplayFormat = "{Name} ({ID})";
				d.IsCached = true;
				d.IsSmall = true;
				d.IsKernel = true;
				d.TransparentTranslation = false;
				d.NotificationEnabled = true;
				d.DefaultSearchProperty = namePropertyName;
				d.ParentProperty = string.Empty;
				// Data is left out of the filter list; Name is also the default search property.
				d.FilterProperties = new List<string>() { idPropertyName, namePropertyName, languageIDPropertyName };
				d.IconName = null;
				d.LargeIconName = null;
				d.Icon = null;
				d.LargeIcon = null;
				{
					// Column descriptors follow the same field order used elsewhere, and each
					// ColumnName repeats the name in the matching ColumnAttribute.
					var list = new List<DictionaryPropertyDescriptor>();
					{
						var property = new DictionaryPropertyDescriptor();
						property.ID = 0;
						property.Name = idPropertyName;
						property.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UITemplate).Assembly, "Ultima.Metadata.Classes.Resources", "UITemplate_ID");
						property.Type = PropertyTypes.Integer;
						property.ColumnName = "ID";
						property.DefaultValue = string.Empty;
						property.Comments = "UI template ID.";
						property.StringSize = 0;
						property.IsRequired = true;
						property.IsTranslatable = false;
						list.Add(property);
					}
					{
						var property = new DictionaryPropertyDescriptor();
						property.ID = 0;
						property.Name = namePropertyName;
						property.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UITemplate).Assembly, "Ultima.Metadata.Classes.Resources", "UITemplate_Name");
						property.Type = PropertyTypes.String;
						property.ColumnName = "NAME";
						property.DefaultValue = string.Empty;
						property.Comments = "UI template name.";
						property.StringSize = 0;
						property.IsRequired = true;
						property.IsTranslatable = false;
						list.Add(property);
					}
					{
						var property = new DictionaryPropertyDescriptor();
						property.ID = 0;
						property.Name = dataPropertyName;
						property.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UITemplate).Assembly, "Ultima.Metadata.Classes.Resources", "UITemplate_Data");
						property.Type = PropertyTypes.ByteArray;
						property.ColumnName = "DATA";
						property.DefaultValue = string.Empty;
						property.Comments = "Serialized UI descriptor data.";
						property.StringSize = 0;
						property.IsRequired = true;
						property.IsTranslatable = false;
						list.Add(property);
					}
					{
						var property = new DictionaryPropertyDescriptor();
						property.ID = 0;
						property.Name = languageIDPropertyName;
						property.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UITemplate).Assembly, "Ultima.Metadata.Classes.Resources", "UITemplate_LanguageID");
						property.Type = PropertyTypes.Integer;
						property.ColumnName = "LANG_ID";
						property.DefaultValue = string.Empty;
						property.Comments = "Language used for text localization.";
						property.StringSize = 0;
						property.IsRequired = true;
						property.IsTranslatable = false;
						list.Add(property);
					}
					d.Properties = list;
				}
				{
					// Only ID and Name are offered as lookup columns.
					var list = new List<LookupPropertyDescriptor>();
					{
						var item = new LookupPropertyDescriptor();
						item.ID = 0;
						item.Name = idPropertyName;
						item.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UITemplate).Assembly, "Ultima.Metadata.Classes.Resources", "UITemplate_Lookup__ID");
						item.Comments = null;
						list.Add(item);
					}
					{
						var item = new LookupPropertyDescriptor();
						item.ID = 0;
						item.Name = namePropertyName;
						item.Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof(global::Ultima.Metadata.UITemplate).Assembly, "Ultima.Metadata.Classes.Resources", "UITemplate_Lookup__Name");
						item.Comments = null;
						list.Add(item);
					}
					d.LookupProperties = list;
				}
				return d;
			}
		}

		[global::System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Answers only to 191, the ID set in StaticClassDescriptor, and returns null for every
			// other id.
			switch (id)
			{
				case 191:
                    return StaticClassDescriptor;
            }
            
            return null; 
		}
#endregion
		#region ToString()
		public override string ToString()
		{
			try
			{
                // Formats ValueDisplayFormat against this record. A FormatException is traced and
                // turned into a readable message instead of propagating; other exception types
                // still pass through.
                return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
			}
			catch (global::System.FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "UITemplate.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		#endregion
		#region DisplayFormat
		public const string ValueDisplayFormat = "{Name} ({ID})";
		#endregion
		#endregion // IBusinessObject members

        #region IDictionaryRecord members

        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get
            {
                // The store is created on first access and cached in linkTableStore; it routes
                // reads and writes to GetLinkTable and SetLinkTable.
                return this.linkTableStore ??
                    (this.linkTableStore =
                    new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
            }
        }

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // No name is accepted, so any write or read through LinkTables throws
            // ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get
            {
                // Uses the same lazy pattern as LinkTables, backed by dictionaryTableStore.
                return this.dictionaryTableStore ??
                    (this.dictionaryTableStore =
                    new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
            }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // As with link tables, every name throws, for both reads and writes.
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            throw new ArgumentOutOfRangeException("dictionaryTableName");
        }

        #endregion

        KeyValueStore<string, ILinkTable> linkTableStore;

        KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

        public Ultima.Client.UICustomization.RootDescriptor Descriptor
        {
            get
            {
                // A null or empty Data is treated as a new template: a default RootDescriptor is
                // created and its serialized bytes are written back through the Data setter, so
                // merely reading this property can change Data and raise PropertyChanging and
                // PropertyChanged.
                if (Data == null || Data.Length == 0)
                {
                    var descriptor = new Ultima.Client.UICustomization.RootDescriptor();
                    Data = descriptor.Serialize();
                    return descriptor;
                }
                // If FromBytes returns null, a fresh default descriptor is returned but, unlike
                // the empty case, it is not written back to Data. Each read calls FromBytes again,
                // so edits to a returned object reach Data only when it is assigned back through
                // the setter.
                return Ultima.Client.UICustomization.RootDescriptor.FromBytes(Data) ?? new Ultima.Client.UICustomization.RootDescriptor();
            }
            set
            {
                // A null value throws NullReferenceException at the Serialize call; otherwise the
                // bytes pass through the Data setter and its events.
                Data = value.Serialize();
            }
        }
    }
}
