/*
 * Holds one editable record of a kind the descriptors call Service: an ID, an interface ID, an
 * optional script ID, a group ID, a name, developer comments, and a list of metadata tags. Each
 * scalar sits in its own EditableValue, and every change-tracking and edit operation here (accept,
 * reject, begin, cancel, end, serialize, compare) fans out to those six values and, for some
 * operations, to Tags. Property setters raise PropertyChanging before a write and PropertyChanged
 * after it, and the Tags list forwards its ListChanged events as a "Tags" change. Two static
 * paths, StaticClassDescriptor and GetDescriptorByID, describe the class, its columns, references
 * and list to the rest of the program, and must be kept identical by hand.
 */
namespace Ultima.Metadata
{
	/// <summary>
	/// The LINQ mapping points at KERNEL.VSERVICES, which matches MapObjectName in the descriptors,
	/// while their TableName is KERNEL.SERVICES; changing either name means checking the other
	/// place too.
	/// </summary>
	[System.SerializableAttribute]
	[Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service")]
	[System.Data.Linq.Mapping.TableAttribute(Name="KERNEL.VSERVICES")]
	public class Service : global::Ultima.IDictionaryRecord, global::Ultima.EditableObjects.IBusinessObject, global::Ultima.EditableObjects.IEntity, global::System.Runtime.Serialization.ISerializable, global::System.ICloneable, global::System.ComponentModel.IRevertibleChangeTracking, global::System.ComponentModel.IChangeTracking, global::System.ComponentModel.IEditableObject, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, global::System.IEquatable<global::Ultima.Metadata.Service>
	{
	        /// <summary>
	        /// Builds a blank record: every field gets a new EditableValue, InterfaceID and GroupID
	        /// start at -1, and an empty Tags list is created and wired to PropertyChanged.
	        /// </summary>
	        public Service()
	        {
            idValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>();
            // The -1 start value matches DefaultValue "-1" that the descriptors give InterfaceID
            // and GroupID; keep the two in step if either changes.
            interfaceIDValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>(-1L);
            // ScriptID is the only nullable identifier, matching CanBeNull = true on its column
            // and IsRequired = false in its descriptor.
            scriptIDValue = new global::Ultima.EditableObjects.EditableValue<System.Nullable<System.Int64>>();
            groupIDValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>(-1L);
            nameValue = new global::Ultima.EditableObjects.EditableValue<System.String>();
            devCommentsValue = new global::Ultima.EditableObjects.EditableValue<System.String>();
				Tags = new DictionaryTable<MetadataTag>();
				// Any add, remove or change in Tags is reported to listeners as a change of the
				// "Tags" property, so views bound to the record see list edits without subscribing
				// to the list itself.
				Tags.ListChanged += (s, e) => OnPropertyChanged(new global::System.ComponentModel.PropertyChangedEventArgs("Tags"));
	        }
	        
	        /// <summary>
	        /// Makes a copy by first running the blank constructor and then overwriting each value
	        /// from other; with a null other the result is just a blank record. Only the six values
	        /// and Tags are copied: Saved, Initialized and the Script, ScriptGroup and Interface
	        /// references keep their blank-record state.
	        /// </summary>
	        public Service(Service other)
	            : this()
	        {
	            if (other != null)
	            {
			        // Each EditableValue is built from the other record's value object, so later
			        // edits on this record go to its own value objects and not to other's.
			        idValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>(other.idValue);
			        interfaceIDValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>(other.interfaceIDValue);
			        scriptIDValue = new global::Ultima.EditableObjects.EditableValue<System.Nullable<System.Int64>>(other.scriptIDValue);
			        groupIDValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>(other.groupIDValue);
			        nameValue = new global::Ultima.EditableObjects.EditableValue<System.String>(other.nameValue);
			        devCommentsValue = new global::Ultima.EditableObjects.EditableValue<System.String>(other.devCommentsValue);
					// A second Tags list replaces the one the blank constructor made, so the
					// ListChanged subscription has to be made again on the new list; the list
					// built by this() is simply dropped.
					Tags = new DictionaryTable<MetadataTag>();
					// Each tag is copied through the MetadataTag copy constructor, so the two
					// records don't share tag objects.
					Tags.CopyFrom(other.Tags, x => new MetadataTag(x));
					Tags.ListChanged += (s, e) => OnPropertyChanged(new global::System.ComponentModel.PropertyChangedEventArgs("Tags")); 
	            }
	        }

		/// <summary>
		/// Rebuilds a record during runtime deserialization; it doesn't run the blank constructor,
		/// so every field, Tags and the Tags subscription are set up here.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected Service(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Each value reads back its own slice of info, told apart by the number 0 to 5 passed
			// in the StreamingContext; these numbers must match the ones GetObjectData uses for
			// the same field, or values would land in the wrong property.
			idValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
			interfaceIDValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
			scriptIDValue = new global::Ultima.EditableObjects.EditableValue<System.Nullable<System.Int64>>(info, new System.Runtime.Serialization.StreamingContext(context.State, 2));
			groupIDValue = new global::Ultima.EditableObjects.EditableValue<System.Int64>(info, new System.Runtime.Serialization.StreamingContext(context.State, 3));
			nameValue = new global::Ultima.EditableObjects.EditableValue<System.String>(info, new System.Runtime.Serialization.StreamingContext(context.State, 4));
			devCommentsValue = new global::Ultima.EditableObjects.EditableValue<System.String>(info, new System.Runtime.Serialization.StreamingContext(context.State, 5));
			// The stored list replaces the list outright; its ListChanged handler is attached on
			// the next line because event subscriptions are not part of what GetObjectData writes.
			Tags = (DictionaryTable<MetadataTag>)info.GetValue("Tags", typeof(DictionaryTable<MetadataTag>));
			Tags.ListChanged += (s, e) => OnPropertyChanged(new global::System.ComponentModel.PropertyChangedEventArgs("Tags"));

			// The three referenced records are restored as stored, which may be null if nothing
			// was assigned before serialization.
			Script = (Script)info.GetValue("Script", typeof(Script));
			ScriptGroup = (ScriptGroup)info.GetValue("ScriptGroup", typeof(ScriptGroup));
			Interface = (Interface)info.GetValue("Interface", typeof(Interface));
		}
		
		/// <summary>
		/// Writes the record for runtime serialization: the two flags under "S" and "I", each value
		/// under its context number, then Tags and the three references; the deserialization
		/// constructor reads them back in the same scheme.
		/// </summary>
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{ 
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			// The second StreamingContext argument keeps the keys of the six values apart inside
			// one SerializationInfo; 0 is ID, 1 InterfaceID, 2 ScriptID, 3 GroupID, 4 Name and 5
			// DevComments.
			idValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
			interfaceIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
			scriptIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 2));
			groupIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 3));
			nameValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 4));
			devCommentsValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 5));
			info.AddValue("Tags", Tags);

			info.AddValue("Script", Script);
			info.AddValue("ScriptGroup", ScriptGroup);
			info.AddValue("Interface", Interface);
		}

        /// <summary>
        /// Cloning goes through the copy constructor, so a clone carries the values and copied tags
        /// but not Saved, Initialized or the three referenced records.
        /// </summary>
        object global::System.ICloneable.Clone()
        {
            return new Service(this);
        }

		/// <summary>
		/// Rolls every value and the Tags list back through their own RejectChanges; when nothing
		/// has changed it does nothing and raises no events.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				// A null property name in the event args tells listeners that any property may
				// change, since one call can affect all six values and the list at once.
				OnPropertyChanging(allPropertiesChangingArgs);
				
				idValue.RejectChanges();
				interfaceIDValue.RejectChanges();
				scriptIDValue.RejectChanges();
				groupIDValue.RejectChanges();
				nameValue.RejectChanges();
				devCommentsValue.RejectChanges();
				// Tags is included here, unlike in BeginEdit, CancelEdit and EndEdit, so rejecting
				// changes also covers the tag list.
				Tags.RejectChanges();
				
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Makes the current values the accepted ones through each value's and the list's
		/// AcceptChanges, bracketed by the same all-properties events as RejectChanges; a record
		/// with no changes is left alone.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				
				idValue.AcceptChanges();
				interfaceIDValue.AcceptChanges();
				scriptIDValue.AcceptChanges();
				groupIDValue.AcceptChanges();
				nameValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				Tags.AcceptChanges();
				
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Reports whether any of the six values or the Tags list reports a change.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.BrowsableAttribute(false)]
		public bool IsChanged
		{ 
			get 
			{ 
				// The non-short-circuit | reads every IsChanged flag even after one is true; the
				// result is the same as with ||.
				return idValue.IsChanged | interfaceIDValue.IsChanged | scriptIDValue.IsChanged | groupIDValue.IsChanged | nameValue.IsChanged | devCommentsValue.IsChanged | Tags.IsChanged;
			} 
		}

		/// <summary>
		/// Starts an edit on the six values only; Tags is outside this edit scope, so CancelEdit
		/// won't undo tag changes made after this call.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			idValue.BeginEdit();
			interfaceIDValue.BeginEdit();
			scriptIDValue.BeginEdit();
			groupIDValue.BeginEdit();
			nameValue.BeginEdit();
			devCommentsValue.BeginEdit();
		}
		
		/// <summary>
		/// Cancels the pending edit on each of the six values; no property events are raised here,
		/// so bound views learn of the reverted values only through other means.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			interfaceIDValue.CancelEdit();
			scriptIDValue.CancelEdit();
			groupIDValue.CancelEdit();
			nameValue.CancelEdit();
			devCommentsValue.CancelEdit();
		}
		
		/// <summary>
		/// Ends the pending edit on each of the six values, again leaving Tags untouched.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			interfaceIDValue.EndEdit();
			scriptIDValue.EndEdit();
			groupIDValue.EndEdit();
			nameValue.EndEdit();
			devCommentsValue.EndEdit();
		}

		/// <summary>
		/// Raised after a property value has been written, with the property name, or with a null
		/// name after AcceptChanges or RejectChanges.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs args)
		{
			// Copying the delegate to a local before the null check means a handler removed on
			// another thread between check and call can't cause a null invocation.
			var eh = PropertyChanged;
			
			if (eh != null)
			{
				eh(this, args);
			}
		}
		
		/// <summary>
		/// Raised before a property value is written, so listeners can still read the old value.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		private void OnPropertyChanging(global::System.ComponentModel.PropertyChangingEventArgs args)
		{
			var eh = PropertyChanging;
			
			if (eh != null)
			{
				eh(this, args);
			}
		}

        /// <summary>
        /// A plain flag that no method here sets or reads beyond serialization; AcceptChanges and
        /// RejectChanges leave it as it is.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}

		/// <summary>
		/// Explicit interface member backed by the initialized flag; like Saved it is only carried
		/// through serialization and not copied by the copy constructor.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		bool global::Ultima.EditableObjects.IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}
		
        /// <summary>
        /// Reads or writes one of the six scalar properties by its exact, case-sensitive name;
        /// "Tags" and any other name throw ArgumentOutOfRangeException.
        /// </summary>
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }
        
        /// <summary>
        /// Maps a property name to its IsXChanged flag; only the six scalar names are known, so
        /// asking about "Tags" throws rather than returning false.
        /// </summary>
        public bool IsPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
			case idPropertyName: return this.IsIDChanged;
			case interfaceIDPropertyName: return this.IsInterfaceIDChanged;
			case scriptIDPropertyName: return this.IsScriptIDChanged;
			case groupIDPropertyName: return this.IsGroupIDChanged;
			case namePropertyName: return this.IsNameChanged;
			case devCommentsPropertyName: return this.IsDevCommentsChanged;
            default: throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }
        
        /// <summary>
        /// Boxes the current value of the named property; for ScriptID a null value comes back as
        /// null.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
			case idPropertyName: return this.ID;
			case interfaceIDPropertyName: return this.InterfaceID;
			case scriptIDPropertyName: return this.ScriptID;
			case groupIDPropertyName: return this.GroupID;
			case namePropertyName: return this.Name;
			case devCommentsPropertyName: return this.DevComments;
            default: throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }
        
        /// <summary>
        /// Writes straight to the EditableValue, so unlike the typed property setters it skips the
        /// equality check and raises neither PropertyChanging nor PropertyChanged.
        /// </summary>
        private void SetPropertyValue(string propertyName, object value)
        {
            switch (propertyName)
            {
			// The unboxing cast needs a boxed long exactly: a boxed int such as 5 throws
			// InvalidCastException, and null throws NullReferenceException because long can't hold
			// null.
			case idPropertyName: idValue.Value = (long)value; break;
			case interfaceIDPropertyName: interfaceIDValue.Value = (long)value; break;
			// The cast to long? accepts null, so only ScriptID can be cleared through the indexer.
			case scriptIDPropertyName: scriptIDValue.Value = (long?)value; break;
			case groupIDPropertyName: groupIDValue.Value = (long)value; break;
			case namePropertyName: nameValue.Value = (string)value; break;
			case devCommentsPropertyName: devCommentsValue.Value = (string)value; break;
            default: throw new System.ArgumentOutOfRangeException("propertyName");
            }
        }

		/// <summary>
		/// Any object that isn't a Service, including null, gives false through the typed overload.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as Service);
		}

		/// <summary>
		/// Two records are equal when all six values compare equal and their tag lists hold equal
		/// tags in the same order; Saved, Initialized and the three referenced records play no
		/// part.
		/// </summary>
		public bool Equals(Service other)
		{
	        if (other == null)
	        {
	            return false;
	        }
	        
			// Each comparison uses EditableValue.Equals, so what counts as equal (current value
			// only or also change state) is decided by that class.
			if (!other.idValue.Equals(idValue)) return false;
			if (!other.interfaceIDValue.Equals(interfaceIDValue)) return false;
			if (!other.scriptIDValue.Equals(scriptIDValue)) return false;
			if (!other.groupIDValue.Equals(groupIDValue)) return false;
			if (!other.nameValue.Equals(nameValue)) return false;
			if (!other.devCommentsValue.Equals(devCommentsValue)) return false;
			// A record with a null Tags list equals only another record whose Tags is also null;
			// with the constructors here Tags is set, except when deserialization restores a null
			// list.
			if ((other.Tags == null) != (Tags == null)) return false;
			if (other.Tags != null)
			{
				// The count check is a quick exit before the element-by-element SequenceEqual,
				// which would also catch a length difference.
				if (other.Tags.Count != Tags.Count) return false;
				if (!global::System.Linq.Enumerable.SequenceEqual(other.Tags, Tags)) return false;
			}
	        return true;
		}

		/// <summary>
		/// Combines the six value hashes with XOR over a fixed seed; Tags is left out, so records
		/// that differ only in their tags hash alike and are then told apart by Equals.
		/// </summary>
		public override int GetHashCode()
		{
			// Because XOR is order-free, swapping equal hashes between two fields gives the same
			// result, which affects spread but not correctness.
			return 0x1234567 ^ idValue.GetHashCode() ^ interfaceIDValue.GetHashCode() ^ scriptIDValue.GetHashCode() ^ groupIDValue.GetHashCode() ^ nameValue.GetHashCode() ^ devCommentsValue.GetHashCode();
		}
		
		/// <summary>
		/// Instance access to the same descriptor that StaticClassDescriptor builds; each read
		/// builds a new object.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.BrowsableAttribute(false)]
		public global::Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor 
		{
			get 
			{ 
				return StaticClassDescriptor;
			}
		}
	        
		/// <summary>
		/// Exported under the contract name "AllDescriptors" so a composition container can collect
		/// this descriptor along with those of other classes. Every read builds a fresh
		/// DictionaryDescriptor and loads captions and both icons from resources again, so callers
		/// that need it often should keep the result.
		/// </summary>
		[global::System.ComponentModel.Composition.ExportAttribute("AllDescriptors")]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor 
		{
			get 
			{
				var result = new global::Ultima.ClassDescriptors.DictionaryDescriptor()
				{
					// 180 is the class number that GetDescriptorByID answers to; the two places
					// must carry the same value.
					ID = 180,
					Name = "Service",
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service"),
					Type = typeof(Service),
					ImplementedInterfaces = new System.Collections.Generic.List<System.String>()
					{"IDictionaryRecord"},
					TableName = "KERNEL.SERVICES",
					MapObjectName = "KERNEL.VSERVICES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Services.",
					Guid = new System.Guid("787ebac2-495c-0f05-48da-9aacc45c2b85"),
					DisplayFormat = "{Name}",
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = true,
					DefaultSearchProperty = namePropertyName,
					ParentProperty = string.Empty,
					FilterProperties = new System.Collections.Generic.List<System.String>()
					{idPropertyName, interfaceIDPropertyName, scriptIDPropertyName, groupIDPropertyName, namePropertyName, devCommentsPropertyName},
					IconName = "ClassIcons\\Service.png",
					LargeIconName = "ClassIcons\\ServiceLarge.png",
					Icon = (System.Drawing.Bitmap)global::Ultima.Localization.ResourceHelper.GetObject(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_CmdIcon"),
					LargeIcon = (System.Drawing.Bitmap)global::Ultima.Localization.ResourceHelper.GetObject(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_LargeCmdIcon")
				};
				// One entry per scalar property, in the same order as the fields; ColumnName
				// mirrors the Column attributes on the properties, except that ID uses its
				// property-name constant, which is also "ID".
				result.Properties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor>
				{
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_ID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						// Every property descriptor gets ID 0 here; only the class itself carries
						// a non-zero number.
						ID = 0,
						Name = interfaceIDPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_InterfaceID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = "INTERFACE_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Interface identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = scriptIDPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_ScriptID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = "SCRIPT_OBJ_ID",
						DefaultValue = string.Empty,
						Comments = "Script identity.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = groupIDPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_GroupID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = "SCRIPT_GROUP_ID",
						DefaultValue = "-1",
						Comments = "Script group identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = namePropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Name"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = string.Empty,
						Comments = "Name.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = devCommentsPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_DevComments"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "DEV_COMMENT",
						DefaultValue = string.Empty,
						Comments = "Developer's comments.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					}
				};
				// Each reference ties a related class to the local key that holds its ID
				// (ScriptID, GroupID, InterfaceID), matching the ThisKey values of the Association
				// attributes on Script, ScriptGroup and Interface. The lambdas fetch the related
				// descriptor only when called, so building this descriptor doesn't build the
				// others.
				result.References = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor>
				{
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "Script",
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Script"),
						Type = "Script",
						ThisKey = scriptIDPropertyName,
						Comments = "Script.",
						GetClassDescriptor = () => global::Ultima.Metadata.Script.StaticClassDescriptor
					},
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "ScriptGroup",
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_ScriptGroup"),
						Type = "ScriptGroup",
						ThisKey = groupIDPropertyName,
						Comments = "Script group.",
						GetClassDescriptor = () => global::Ultima.Metadata.ScriptGroup.StaticClassDescriptor
					},
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "Interface",
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Interface"),
						Type = "Interface",
						ThisKey = interfaceIDPropertyName,
						Comments = "Interface.",
						GetClassDescriptor = () => global::Ultima.Metadata.Interface.StaticClassDescriptor
					}
				};
				// Describes the Tags list as MetadataTag rows whose RefObjectID matches this
				// record, the same key pair the Association attribute on Tags uses.
				result.Lists = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryListDescriptor>
				{
					new global::Ultima.ClassDescriptors.DictionaryListDescriptor
					{
						Name = "Tags",
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Tags"),
						Type = "MetadataTag",
						OtherKey = "RefObjectID",
						Comments = "Metadata tags.",
						GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
					}
				};
				// ID and Name are the properties offered in lookups; Name is also
				// DefaultSearchProperty above and the only field in DisplayFormat.
				result.LookupProperties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.LookupPropertyDescriptor>
				{
					new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Lookup__ID"),
						
						Comments = null
					},
					new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
					{
						ID = 0,
						Name = namePropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Lookup__Name"),
						
						Comments = null
					}
				};
				// The caller gets a new, unshared descriptor, so changes it makes don't affect
				// later reads.
				return result;
			}
		}
			        
		/// <summary>
		/// Exported as "DescriptorLocator": given a class number, returns this class's descriptor
		/// for 180 and null for any other number, so a caller can ask each exported locator in
		/// turn. Its body repeats StaticClassDescriptor field for field, so an edit to one must be
		/// made in the other.
		/// </summary>
		[global::System.ComponentModel.Composition.ExportAttribute("DescriptorLocator")]
		private static global::Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
			// For example id 180 builds the full Service descriptor below, while 181 or 0 falls to
			// the default branch.
			case 180:
				global::Ultima.ClassDescriptors.DictionaryDescriptor result;
				result = new global::Ultima.ClassDescriptors.DictionaryDescriptor()
				{
					ID = 180,
					Name = "Service",
					Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service"),
					Type = typeof(Service),
					ImplementedInterfaces = new System.Collections.Generic.List<System.String>()
					{"IDictionaryRecord"},
					TableName = "KERNEL.SERVICES",
					MapObjectName = "KERNEL.VSERVICES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Services.",
					Guid = new System.Guid("787ebac2-495c-0f05-48da-9aacc45c2b85"),
					DisplayFormat = "{Name}",
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = true,
					DefaultSearchProperty = namePropertyName,
					ParentProperty = string.Empty,
					FilterProperties = new System.Collections.Generic.List<System.String>()
					{idPropertyName, interfaceIDPropertyName, scriptIDPropertyName, groupIDPropertyName, namePropertyName, devCommentsPropertyName},
					IconName = "ClassIcons\\Service.png",
					LargeIconName = "ClassIcons\\ServiceLarge.png",
					Icon = (System.Drawing.Bitmap)global::Ultima.Localization.ResourceHelper.GetObject(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_CmdIcon"),
					LargeIcon = (System.Drawing.Bitmap)global::Ultima.Localization.ResourceHelper.GetObject(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_LargeCmdIcon")
				};
				result.Properties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor>
				{
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_ID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = "Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = interfaceIDPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_InterfaceID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = "INTERFACE_OBJ_ID",
						DefaultValue = "-1",
						Comments = "Interface identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = scriptIDPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_ScriptID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = "SCRIPT_OBJ_ID",
						DefaultValue = string.Empty,
						Comments = "Script identity.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = groupIDPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_GroupID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
						ColumnName = "SCRIPT_GROUP_ID",
						DefaultValue = "-1",
						Comments = "Script group identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = namePropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Name"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = string.Empty,
						Comments = "Name.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = devCommentsPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_DevComments"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "DEV_COMMENT",
						DefaultValue = string.Empty,
						Comments = "Developer's comments.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					}
				};
				result.References = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor>
				{
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "Script",
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Script"),
						Type = "Script",
						ThisKey = scriptIDPropertyName,
						Comments = "Script.",
						GetClassDescriptor = () => global::Ultima.Metadata.Script.StaticClassDescriptor
					},
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "ScriptGroup",
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_ScriptGroup"),
						Type = "ScriptGroup",
						ThisKey = groupIDPropertyName,
						Comments = "Script group.",
						GetClassDescriptor = () => global::Ultima.Metadata.ScriptGroup.StaticClassDescriptor
					},
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "Interface",
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Interface"),
						Type = "Interface",
						ThisKey = interfaceIDPropertyName,
						Comments = "Interface.",
						GetClassDescriptor = () => global::Ultima.Metadata.Interface.StaticClassDescriptor
					}
				};
				result.Lists = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryListDescriptor>
				{
					new global::Ultima.ClassDescriptors.DictionaryListDescriptor
					{
						Name = "Tags",
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Tags"),
						Type = "MetadataTag",
						OtherKey = "RefObjectID",
						Comments = "Metadata tags.",
						GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
					}
				};
				result.LookupProperties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.LookupPropertyDescriptor>
				{
					new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Lookup__ID"),
						
						Comments = null
					},
					new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
					{
						ID = 0,
						Name = namePropertyName,
						Caption = global::Ultima.Localization.ResourceHelper.GetString(typeof (Service).Assembly, "Ultima.Metadata.Classes.Resources", "Service_Lookup__Name"),
						
						Comments = null
					}
				};
				return result;
			// A null result means the number belongs to some other class, not that an error
			// occurred.
			default:
				return null;
			}
		}

		/// <summary>
		/// Renders the record through ValueDisplayFormat; a FormatException from the formatting
		/// step is logged and turned into a message string instead of being thrown, while other
		/// exceptions pass through.
		/// </summary>
		public override string ToString()
		{
			try
			{
				// With the format "{Name}" the text comes from the Name property; FormatWith
				// resolves the placeholder against this record.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (System.FormatException ex)
			{
				// The full exception goes to the trace listeners, while the returned text keeps
				// only its message after a fixed prefix.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "Service.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		#region IDictionaryRecord

		/// <summary>
		/// Exposes the record's link tables through a store created on first use and kept in
		/// linkTableStore; it reads and writes through GetLinkTable and SetLinkTable.
		/// </summary>
		Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// The ?? assignment builds the store once and returns the same instance afterwards;
			// two threads reading it at once could each build one.
			get { return linkTableStore ?? (linkTableStore = new Ultima.EditableObjects.KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
		}
		
		/// <summary>
		/// This class has no link tables, so every name, with no case to match, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			switch (linkTableName)
			{
			default: throw new System.ArgumentOutOfRangeException("linkTableName");
			}
		}
		
		/// <summary>
		/// Same as SetLinkTable: any name is rejected, so callers must not ask this record for link
		/// tables.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			switch (linkTableName)
			{
			default: throw new System.ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Exposes the record's dictionary lists by name through a lazily built store; "Tags" is
		/// the only name the getter and setter accept.
		/// </summary>
		Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get { return dictionaryTableStore ?? (dictionaryTableStore = new Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}
		
		/// <summary>
		/// Loads records into the named list; any name other than "Tags" throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
			case "Tags":
				// Copies into the existing Tags object instead of replacing it, so the ListChanged
				// subscription made in the constructor stays in place.
				Tags.CopyFrom(dictionaryTableRecords);
				// Accepting right after the copy marks the loaded rows as the baseline, so
				// IsChanged doesn't report them as user edits.
				Tags.AcceptChanges();
				return;
				
			default: throw new System.ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		/// <summary>
		/// Returns the live Tags list, not a copy, so changes made through the result show up on
		/// this record and raise its "Tags" change event.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
			case "Tags":
				return Tags;
				
			default: throw new System.ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		#endregion 

        /// <summary>
        /// The six EditableValue fields are shared by every tracking, edit, serialization and
        /// comparison path; adding a property means adding it to each of those methods and to both
        /// descriptors.
        /// </summary>
        private global::Ultima.EditableObjects.EditableValue<System.Int64> idValue;
        private global::Ultima.EditableObjects.EditableValue<System.Int64> interfaceIDValue;
        private global::Ultima.EditableObjects.EditableValue<System.Nullable<System.Int64>> scriptIDValue;
        private global::Ultima.EditableObjects.EditableValue<System.Int64> groupIDValue;
        private global::Ultima.EditableObjects.EditableValue<System.String> nameValue;
        private global::Ultima.EditableObjects.EditableValue<System.String> devCommentsValue;
		/// <summary>
		/// Persistence flags carried only through serialization under "S" and "I".
		/// </summary>
		private bool saved;
		private bool initialized;
		/// <summary>
		/// Created on first access through the IDictionaryRecord members, null until then.
		/// </summary>
		private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
		private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		
		/// <summary>
		/// Public so other code can format a record the same way; it must match DisplayFormat in
		/// both descriptors.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}";
		private const string idPropertyName = "ID";
		/// <summary>
		/// Event args are built once per property and reused on every set, so raising events
		/// doesn't allocate.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ID");
		private static global::System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ID");
		private const string interfaceIDPropertyName = "InterfaceID";
		private static global::System.ComponentModel.PropertyChangingEventArgs interfaceIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("InterfaceID");
		private static global::System.ComponentModel.PropertyChangedEventArgs interfaceIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("InterfaceID");
		private const string scriptIDPropertyName = "ScriptID";
		private static global::System.ComponentModel.PropertyChangingEventArgs scriptIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ScriptID");
		private static global::System.ComponentModel.PropertyChangedEventArgs scriptIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ScriptID");
		private const string groupIDPropertyName = "GroupID";
		private static global::System.ComponentModel.PropertyChangingEventArgs groupIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("GroupID");
		private static global::System.ComponentModel.PropertyChangedEventArgs groupIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("GroupID");
		private const string namePropertyName = "Name";
		private static global::System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("Name");
		private static global::System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("Name");
		private const string devCommentsPropertyName = "DevComments";
		private static global::System.ComponentModel.PropertyChangingEventArgs devCommentsPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("DevComments");
		private static global::System.ComponentModel.PropertyChangedEventArgs devCommentsPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("DevComments");
		/// <summary>
		/// The null name in these args means "all properties" to listeners and is used only by
		/// AcceptChanges and RejectChanges.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(null);
		private static global::System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(null);

		/// <summary>
		/// Primary key of the record; the setter raises events only when NotEqualsTo reports the
		/// new value as different.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_ID")]
		[System.Data.Linq.Mapping.ColumnAttribute(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public global::System.Int64 ID
		{
			get { return idValue.Value; }
			set
			{
				// Setting the current value again skips both events and the write, so a repeated
				// set doesn't notify listeners.
				if (idValue.NotEqualsTo(value))
				{
					// Changing fires before the write and Changed after it; swapping them would
					// show listeners the wrong value in each handler.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Key of the related Interface record, starting at -1 on a blank record; changing it does
		/// not update the Interface reference.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[System.Data.Linq.Mapping.ColumnAttribute(Name = "INTERFACE_OBJ_ID", CanBeNull = false)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_InterfaceID")]
		public global::System.Int64 InterfaceID
		{
			get { return interfaceIDValue.Value; }
			set
			{
				if (interfaceIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(interfaceIDPropertyChangingArgs);
					interfaceIDValue.Value = value;
					OnPropertyChanged(interfaceIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Nullable key of the related Script; null means no script, and the Script reference is
		/// not updated when this changes.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name = "SCRIPT_OBJ_ID", CanBeNull = true)]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_ScriptID")]
		public global::System.Nullable<global::System.Int64> ScriptID
		{
			get { return scriptIDValue.Value; }
			set
			{
				if (scriptIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(scriptIDPropertyChangingArgs);
					scriptIDValue.Value = value;
					OnPropertyChanged(scriptIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Key of the related ScriptGroup, starting at -1 like InterfaceID and stored in
		/// SCRIPT_GROUP_ID.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name = "SCRIPT_GROUP_ID", CanBeNull = false)]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_GroupID")]
		public global::System.Int64 GroupID
		{
			get { return groupIDValue.Value; }
			set
			{
				if (groupIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(groupIDPropertyChangingArgs);
					groupIDValue.Value = value;
					OnPropertyChanged(groupIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The value shown by ToString and used as the default search property; it may be null.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name = "NAME", CanBeNull = true)]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_Name")]
		public global::System.String Name
		{
			get { return nameValue.Value; }
			set
			{
				if (nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Free-text comments stored in the DEV_COMMENT column; it may be null.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_DevComments")]
		[System.Data.Linq.Mapping.ColumnAttribute(Name = "DEV_COMMENT", CanBeNull = true)]
		public global::System.String DevComments
		{
			get { return devCommentsValue.Value; }
			set
			{
				if (devCommentsValue.NotEqualsTo(value))
				{
					OnPropertyChanging(devCommentsPropertyChangingArgs);
					devCommentsValue.Value = value;
					OnPropertyChanged(devCommentsPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Exposes the ID value's own change flag, which IsPropertyChanged("ID") returns and
		/// IsChanged folds in.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.BrowsableAttribute(false)]
		public bool IsIDChanged
		{
			get { return idValue.IsChanged; }
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.BrowsableAttribute(false)]
		public bool IsInterfaceIDChanged
		{
			get { return interfaceIDValue.IsChanged; }
		}

		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool IsScriptIDChanged
		{
			get { return scriptIDValue.IsChanged; }
		}

		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool IsGroupIDChanged
		{
			get { return groupIDValue.IsChanged; }
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.BrowsableAttribute(false)]
		public bool IsNameChanged
		{
			get { return nameValue.IsChanged; }
		}

		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool IsDevCommentsChanged
		{
			get { return devCommentsValue.IsChanged; }
		}

		/// <summary>
		/// A plain reference with no link to ScriptID in this class: setting either leaves the
		/// other as it is and raises no change event.
		/// </summary>
		[System.Data.Linq.Mapping.AssociationAttribute(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_Script")]
		public global::Ultima.Metadata.Script Script
		{
		    get { return scriptValue; }
			set { scriptValue = value; }
		}

		[System.Data.Linq.Mapping.AssociationAttribute(IsForeignKey = true, ThisKey = "GroupID", OtherKey = "ID")]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_ScriptGroup")]
		public global::Ultima.Metadata.ScriptGroup ScriptGroup
		{
		    get { return scriptGroupValue; }
			set { scriptGroupValue = value; }
		}

		[System.Data.Linq.Mapping.AssociationAttribute(IsForeignKey = true, ThisKey = "InterfaceID", OtherKey = "ID")]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.Service), "Ultima.Metadata.Classes.Resources", "Service_Interface")]
		public global::Ultima.Metadata.Interface Interface
		{
		    get { return interfaceValue; }
			set { interfaceValue = value; }
		}

		/// <summary>
		/// Backing fields for the three references, serialized by GetObjectData but not copied by
		/// the copy constructor or considered by Equals.
		/// </summary>
		private global::Ultima.Metadata.Script scriptValue;
		private global::Ultima.Metadata.ScriptGroup scriptGroupValue;
		private global::Ultima.Metadata.Interface interfaceValue;

		#region LISTS

		/// <summary>
		/// Created in every constructor and replaced only there; SetDictionaryTable fills the
		/// existing list rather than assigning a new one.
		/// </summary>
		[System.Data.Linq.Mapping.AssociationAttribute(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
        public Ultima.DictionaryTable<MetadataTag> Tags { get; private set; }

		#endregion
	}
}
