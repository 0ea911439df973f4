/*
 * Holds one script resource as a change-tracked record, mapped through LINQ to SQL attributes to a
 * view, with an ID, the owning script's ID, a name, a caption and a list of translations. Each
 * scalar lives in an EditableValue field, and the setters, indexer, edit methods and accept/reject
 * methods all read or write those four fields. A setter that changes a value raises
 * PropertyChanging and then PropertyChanged, and any change to the Translations list is forwarded
 * as PropertyChanged for "Translations". The class also serializes itself by hand, compares by
 * value, and builds a metadata descriptor with ID 176 that describes its table, columns, Script
 * reference and Translations list.
 */
namespace Ultima.Metadata
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data.Linq.Mapping;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Data.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using Ultima;
    using Ultima.Metadata;
    using Ultima.EditableObjects;
    using Ultima.Localization;
    using Ultima.ClassDescriptors;
    using System.ComponentModel.Composition;
    #endregion Usings

    /// <summary>
    /// Script resource.
    /// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(ScriptResource), resourceBaseName, "ScriptResource")]
	[Table(Name = "KERNEL.VSCRIPT_RESOURCES")]
	public class ScriptResource : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<ScriptResource>
	{
		#region Public Constants
		/// <summary>
		/// Display pattern used by ToString; the same text appears as DisplayFormat in both
		/// descriptor builders below, so a change here should be made there too.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}, {Caption}";
		#endregion Public Constants

		#region Private Constants
		/// <summary>
		/// Resource base name shared by the LocalizedDisplayName attributes and every
		/// ResourceHelper.GetString call in the descriptors.
		/// </summary>
		private const string resourceBaseName = "Ultima.Metadata.Classes.Resources";
		/// <summary>
		/// These names serve both as event-argument property names and as case labels in the
		/// indexer helpers, so they must match the public property names exactly; the switches
		/// compare case-sensitively, so "id" would throw.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string scriptIDPropertyName = "ScriptID";
		private const string namePropertyName = "Name";
		private const string captionPropertyName = "Caption";
		/// <summary>
		/// Event-argument objects are created once per type and shared by all instances, which
		/// works because they carry only a read-only property name.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(scriptIDPropertyName);
		private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(scriptIDPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
		/// <summary>
		/// A null property name is the INotifyPropertyChanged convention for "all properties may
		/// have changed"; RejectChanges and AcceptChanges raise this pair instead of one event per
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		#endregion

		#region Private Fields
		/// <summary>
		/// Each scalar is kept in an EditableValue, which supplies the change state behind
		/// IsChanged and the edit scope behind BeginEdit; the ID starts at the long default of
		/// zero.
		/// </summary>
		private EditableValue<long> idValue = new EditableValue<long>();
		/// <summary>
		/// ScriptID starts at -1, matching the "-1" DefaultValue given for ScriptID in the
		/// descriptors.
		/// </summary>
		private EditableValue<long> scriptIDValue = new EditableValue<long>(-1);
		private EditableValue<string> nameValue = new EditableValue<string>();
		private EditableValue<string> captionValue = new EditableValue<string>();
		#endregion Private Fields

		#region Constructors
		/// <summary>
		/// Creates an empty translation list and forwards each of its list changes as
		/// PropertyChanged for "Translations", so listeners on the record see translation edits.
		/// </summary>
		public ScriptResource()
		{
			Translations = new DictionaryTable<MetadataTranslation>();
			Translations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Translations"));
		}

		/// <summary>
		/// Copies each tracked value through EditableValue's copy constructor and builds each
		/// translation through MetadataTranslation's copy constructor; Script, Saved and
		/// Initialized are not copied and keep null, false and false. A null other yields the same
		/// blank record as the default constructor.
		/// </summary>
		public ScriptResource(ScriptResource other) : this()
		{
			if (other != null)
			{
				this.idValue = new EditableValue<long>(other.idValue);
				this.scriptIDValue = new EditableValue<long>(other.scriptIDValue);
				this.nameValue = new EditableValue<string>(other.nameValue);
				this.captionValue = new EditableValue<string>(other.captionValue);
				// The list made by this() is replaced here, so the forwarding handler has to be
				// attached again to the new list; the earlier list is no longer held by the
				// record.
				Translations = new DictionaryTable<MetadataTranslation>();
				Translations.CopyFrom(other.Translations, x => new MetadataTranslation(x));
				Translations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Translations"));
			}
		}

		/// <summary>
		/// Constructor used to deserializing object data.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected ScriptResource(SerializationInfo info, StreamingContext context)
		{
			// Reads exactly what GetObjectData writes: the keys "S", "I", "Translations" and
			// "Script" and the index 0 to 3 given to each EditableValue through the context must
			// match there, field for field, or values load into the wrong field or fail to load.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			scriptIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			captionValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			// This constructor does not chain to this(), so the list comes from the stream and the
			// forwarding handler must be attached here; without it, changes to the list after
			// deserialization would raise no PropertyChanged.
			Translations = (DictionaryTable<MetadataTranslation>)info.GetValue("Translations", typeof(DictionaryTable<MetadataTranslation>));
			Translations.ListChanged += (s, e) => OnPropertyChanged(new PropertyChangedEventArgs("Translations"));
			Script = (Script)info.GetValue("Script", typeof(Script));
		}
		#endregion

		#region ISerializable implementation.
		/// <summary>
		/// Writes the two flags, the four tracked values under indices 0 to 3, the translation list
		/// and the linked Script; event subscribers and the two lazily built key-value stores are
		/// not written and are rebuilt on demand after loading.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 2));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 3));
			info.AddValue("Translations", Translations);
			info.AddValue("Script", Script);
		}
		#endregion

		#region ICloneable Members
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor and shares its limits: Script and the
			// Saved and Initialized flags are not carried over.
			return new ScriptResource(this);
		}
		#endregion

		#region Public Properties
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true), Browsable(true), LocalizedDisplayName(typeof(ScriptResource), resourceBaseName, "ScriptResource_ID")]
		public long ID
		{
			get { return this.idValue.Value; }
			set
			{
				// The NotEqualsTo guard means assigning the current value raises no events and
				// leaves change state alone. Changing fires before the store and Changed after, so
				// with ID 5, setting 5 does nothing, while setting 6 lets a PropertyChanging
				// handler still read 5 and a PropertyChanged handler read 6.
				if (this.idValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		[Column(Name = "SCRIPT_OBJ_ID", CanBeNull = false), LocalizedDisplayName(typeof(ScriptResource), resourceBaseName, "ScriptResource_ScriptID"), Browsable(true)]
		public long ScriptID
		{
			get { return this.scriptIDValue.Value; }
			set
			{
				if (this.scriptIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(scriptIDPropertyChangingArgs);
					this.scriptIDValue.Value = value;
					this.OnPropertyChanged(scriptIDPropertyChangedArgs);
				}
			}
		}

		[Column(Name = "NAME", CanBeNull = false), LocalizedDisplayName(typeof(ScriptResource), resourceBaseName, "ScriptResource_Name"), Browsable(true)]
		public string Name
		{
			get { return this.nameValue.Value; }
			set
			{
				if (this.nameValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(namePropertyChangingArgs);
					this.nameValue.Value = value;
					this.OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		[Column(Name = "CAPTION", CanBeNull = false), LocalizedDisplayName(typeof(ScriptResource), resourceBaseName, "ScriptResource_Caption"), Browsable(true)]
		public string Caption
		{
			get { return this.captionValue.Value; }
			set
			{
				if (this.captionValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(captionPropertyChangingArgs);
					this.captionValue.Value = value;
					this.OnPropertyChanged(captionPropertyChangedArgs);
				}
			}
		}


		/// <summary>
		/// Script is a plain auto-property that is not kept in step with ScriptID: setting either
		/// one leaves the other unchanged, and setting Script raises no change events.
		/// </summary>
		[LocalizedDisplayName(typeof(ScriptResource), resourceBaseName, "ScriptResource_Script")]
		[Association(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
		public Script Script
		{
			get;
			set;
		}

		/// <summary>
		/// Translations are joined by this record's ID to each translation's RefObjectID; the
		/// private setter keeps replacement of the list inside the constructors, where the
		/// ListChanged forwarding is attached.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public DictionaryTable<MetadataTranslation> Translations
		{
			get;
			private set;
		}

		/// <summary>
		/// Each of these flags reports its EditableValue's own change state, and IsPropertyChanged
		/// returns them by property name.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { get { return this.idValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsScriptIDChanged { get { return this.scriptIDValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged { get { return this.nameValue.IsChanged; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsCaptionChanged { get { return this.captionValue.IsChanged; } }

		#endregion

		#region IRevertibleChangeTracking Members.
		/// <summary>
		/// Reject changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing is changed no events are raised; otherwise all four values and the
			// translations are reverted between a single all-properties Changing and Changed pair.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.scriptIDValue.RejectChanges();
				this.nameValue.RejectChanges();
				this.captionValue.RejectChanges();
				this.Translations.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accept changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same shape as RejectChanges, but commits the current values of all four fields and
			// the translations instead of restoring them.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.AcceptChanges();
				this.scriptIDValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				this.captionValue.AcceptChanges();
				this.Translations.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Check whether the class has any changes that need to be saved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsChanged {
			get
			{
				// A change in any scalar or in the translation list is enough for this to be true
				// and for AcceptChanges and RejectChanges to act; Script, Saved and Initialized
				// play no part.
				return
				 this.idValue.IsChanged ||
				 this.scriptIDValue.IsChanged ||
				 this.nameValue.IsChanged ||
				 this.captionValue.IsChanged ||
				 this.Translations.IsChanged;
			}
		}

		/// <summary>
		/// Start tracking edit changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit methods cover only the four scalar fields: the Translations list is outside
			// the edit scope, and none of BeginEdit, CancelEdit or EndEdit raises property
			// notifications.
			idValue.BeginEdit();
			scriptIDValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
		}

		/// <summary>
		/// Cancel editing and revert all properties to their original values
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Reverting here raises no PropertyChanged, so listeners are not told that the values
			// went back.
			idValue.CancelEdit();
			scriptIDValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
		}

		/// <summary>
		/// Finish editing and accept all changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			scriptIDValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
		}

		/// <summary>Notify subscribers property value has been changed.</summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises the event with this record as sender; nothing happens when there are no
		/// subscribers.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null) PropertyChanged(this, args);
		}

		/// <summary>Notify subscribers property value is about to be changed.</summary>
		public event PropertyChangingEventHandler PropertyChanging;
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null) PropertyChanging(this, args);
		}
		#endregion

		#region IEntity Members
		/// <summary>
		/// Saved is a plain flag with no change tracking or events; it round-trips through
		/// serialization under the key "S".
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}

		/// <summary>
		/// Reachable only through the IEntity interface; stored as a plain flag and serialized
		/// under the key "I".
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}
		#endregion IEntity Members

		#region Private Fields
		private bool saved;
		private bool initialized;
		#endregion Private Fields

		#region IBusinessObject Members
		/// <summary>
		/// Name-based access to the four scalar properties; reads and writes go through the switch
		/// helpers below rather than the public properties.
		/// </summary>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>
		/// Accepts only the four scalar names; "Translations", "Script" or any other name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case scriptIDPropertyName: return IsScriptIDChanged;
				case namePropertyName: return IsNameChanged;
				case captionPropertyName: return IsCaptionChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Returns the stored value boxed, a long for ID and ScriptID and a string for Name and
		/// Caption.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName: return idValue.Value;
				case scriptIDPropertyName: return scriptIDValue.Value;
				case namePropertyName: return nameValue.Value;
				case captionPropertyName: return captionValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes the EditableValue directly, bypassing the public setters, so there is no equality
		/// guard and no PropertyChanging or PropertyChanged event.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				// The casts unbox, which needs the exact boxed type: this["ID"] = 5 passes a boxed
				// int and throws InvalidCastException while 5L works, and null for ID or ScriptID
				// throws NullReferenceException; Name and Caption accept null.
				case idPropertyName: idValue.Value = (long)value; break;
				case scriptIDPropertyName: scriptIDValue.Value = (long)value; break;
				case namePropertyName: nameValue.Value = (string)value; break;
				case captionPropertyName: captionValue.Value = (string)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion IBusinessObject Members

		#region IEquatable<ScriptResource> Members

		public override bool Equals(object other)
		{
			// The as-cast turns null or any other type into a null argument, so both give false.
			return Equals(other as ScriptResource);
		}

		public bool Equals(ScriptResource other)
		{
			if (other == null)
			{
				return false;
			}

			// Equality covers the four tracked values and the translations in order; Script, Saved
			// and Initialized are ignored.
			if (!other.idValue.Equals(this.idValue))
			{
				return false;
			}
			if (!other.scriptIDValue.Equals(this.scriptIDValue))
			{
				return false;
			}
			if (!other.nameValue.Equals(this.nameValue))
			{
				return false;
			}
			if (!other.captionValue.Equals(this.captionValue))
			{
				return false;
			}
			if (((other.Translations == null) != (this.Translations == null)))
			{
				return false;
			}
			if (other.Translations != null)
			{
				// The count test is a cheap early exit before SequenceEqual, which compares the
				// lists pairwise in order using each translation's Equals, so the same
				// translations in a different order make two records unequal.
				if (other.Translations.Count != this.Translations.Count)
				{
					return false;
				}
				if (!other.Translations.SequenceEqual(this.Translations))
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region System.Object overrides
		public override int GetHashCode()
		{
			// XORs a constant with the four values' hashes; Translations are left out, so two
			// records that Equals treats as equal still hash alike if EditableValue's hash agrees
			// with its Equals. The hash moves whenever a property changes, so a record should not
			// be changed while it is a key in a hash-based collection.
			return 19088743 ^
				this.idValue.GetHashCode() ^
				this.scriptIDValue.GetHashCode() ^
				this.nameValue.GetHashCode() ^
				this.captionValue.GetHashCode();
		}
		#endregion

		#region Static Type Descriptor
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			// Instance route to the same descriptor the static property builds.
			get { return StaticClassDescriptor; }
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
            {
#pragma warning disable 618, 612
				// TableName names the table, while MapObjectName names the same view the Table
				// attribute on the class maps to.
				DictionaryDescriptor _dictionaryDescriptor = new DictionaryDescriptor()
				{
					ID = 176L,
					Name = "ScriptResource",
					Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource"),
					Type = typeof(ScriptResource),
					ImplementedInterfaces = new List<string> {
						"IDictionaryRecord"
					},
					TableName = "KERNEL.SCRIPT_RESOURCES",
					MapObjectName = "KERNEL.VSCRIPT_RESOURCES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Script resources.",
					Guid = new Guid("c08742a8-8211-a216-c9db-2737bf2ec104"),
					DisplayFormat = "{Name}, {Caption}",
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = "Name",
					ParentProperty = string.Empty,
					FilterProperties = new List<string> { "ID", "ScriptID", "Name", "Caption" },
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<DictionaryPropertyDescriptor> {
			            new DictionaryPropertyDescriptor {
			                // The four property descriptors mirror the Column attributes above,
			                // including the SCRIPT_OBJ_ID column for ScriptID; only Caption is
			                // marked translatable.
			                ID = 0L,
			                Name = "ID",
			                Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_ID"),
			                Type = PropertyTypes.Integer,
			                ColumnName = "ID",
			                DefaultValue = string.Empty,
			                Comments = "Identity.",
			                StringSize = 0,
			                IsRequired = true,
							IsTranslatable = false
						},
			            new DictionaryPropertyDescriptor {
			                ID = 0L,
			                Name = "ScriptID",
			                Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_ScriptID"),
			                Type = PropertyTypes.Integer,
			                ColumnName = "SCRIPT_OBJ_ID",
			                DefaultValue = "-1",
			                Comments = "Script Identity.",
			                StringSize = 0,
			                IsRequired = true,
							IsTranslatable = false
						},
			            new DictionaryPropertyDescriptor {
			                ID = 0L,
			                Name = "Name",
			                Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Name"),
			                Type = PropertyTypes.String,
			                ColumnName = "NAME",
			                DefaultValue = string.Empty,
			                Comments = "Resource Name.",
			                StringSize = 0,
			                IsRequired = true,
							IsTranslatable = false
						},
			            new DictionaryPropertyDescriptor {
			                ID = 0L,
			                Name = "Caption",
			                Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Caption"),
			                Type = PropertyTypes.String,
			                ColumnName = "CAPTION",
			                DefaultValue = string.Empty,
			                Comments = "Caption.",
			                StringSize = 0,
			                IsRequired = true,
							IsTranslatable = true
						}
					}, 
					References = new List<DictionaryReferenceDescriptor> {
			      		new DictionaryReferenceDescriptor {
			                // The target's descriptor is obtained through a delegate, so building
			                // this descriptor does not build Script's until a caller invokes it.
			                ID = 0L,
							Name = "Script",
							Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Script"),
							Type = "Script",
							ThisKey = "ScriptID",
							Comments = "Script.",
							GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor
						}
					},
					Lists = new List<DictionaryListDescriptor> {					
						new DictionaryListDescriptor {
							// OtherKey "RefObjectID" matches the key in the Association attribute
							// on the Translations property.
							Name = "Translations",
							Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Translations"),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = "Translations.",
							GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
						}
					},
					LookupProperties = new List<LookupPropertyDescriptor> {
			            new LookupPropertyDescriptor {
			                // Lookup properties are ID, Name and Caption, each with its own
			                // localized caption key.
			                ID = 0L,
			                Name = "ID",
			                Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Lookup__ID"),
			                Comments = null, },
			            new LookupPropertyDescriptor {
			                ID = 0L,
			                Name = "Name",
			                Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Lookup__Name"),
			                Comments = null, },
			            new LookupPropertyDescriptor {
			                ID = 0L,
			                Name = "Caption",
			                Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Lookup__Caption"),
			                Comments = null, } }
				};
#pragma warning restore 618, 612
				return _dictionaryDescriptor;
			}
		}

		/// <summary>
		/// Exported as "DescriptorLocator" to answer descriptor lookups by numeric ID. The body
		/// repeats StaticClassDescriptor's contents instead of calling it, so any change to the
		/// descriptor must be made in both places to keep the two identical.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 176L:
					#pragma warning disable 618, 612
					DictionaryDescriptor _dictionaryDescriptor = new DictionaryDescriptor()
					{
						ID = 176L,
						Name = "ScriptResource",
						Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource"),
						Type = typeof(ScriptResource),
						ImplementedInterfaces = new List<string> {
							"IDictionaryRecord"
						},
						TableName = "KERNEL.SCRIPT_RESOURCES",
						MapObjectName = "KERNEL.VSCRIPT_RESOURCES",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Script resources.",
						Guid = new Guid("c08742a8-8211-a216-c9db-2737bf2ec104"),
						DisplayFormat = "{Name}, {Caption}",
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = "Name",
						ParentProperty = string.Empty,
						FilterProperties = new List<string> { "ID", "ScriptID", "Name", "Caption" },
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<DictionaryPropertyDescriptor> {
			                new DictionaryPropertyDescriptor {
			                    ID = 0L,
			                    Name = "ID",
			                    Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_ID"),
			                    Type = PropertyTypes.Integer,
			                    ColumnName = "ID",
			                    DefaultValue = string.Empty,
			                    Comments = "Identity.",
			                    StringSize = 0,
			                    IsRequired = true,
								IsTranslatable = false
							},
			                new DictionaryPropertyDescriptor {
			                    ID = 0L,
			                    Name = "ScriptID",
			                    Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_ScriptID"),
			                    Type = PropertyTypes.Integer,
			                    ColumnName = "SCRIPT_OBJ_ID",
			                    DefaultValue = "-1",
			                    Comments = "Script Identity.",
			                    StringSize = 0,
			                    IsRequired = true,
								IsTranslatable = false
							},
			                new DictionaryPropertyDescriptor {
			                    ID = 0L,
			                    Name = "Name",
			                    Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Name"),
			                    Type = PropertyTypes.String,
			                    ColumnName = "NAME",
			                    DefaultValue = string.Empty,
			                    Comments = "Resource Name.",
			                    StringSize = 0,
			                    IsRequired = true,
								IsTranslatable = false
							},
			                new DictionaryPropertyDescriptor {
			                    ID = 0L,
			                    Name = "Caption",
			                    Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Caption"),
			                    Type = PropertyTypes.String,
			                    ColumnName = "CAPTION",
			                    DefaultValue = string.Empty,
			                    Comments = "Caption.",
			                    StringSize = 0,
			                    IsRequired = true,
								IsTranslatable = true
							}
						}, 
						References = new List<DictionaryReferenceDescriptor> {
			      			new DictionaryReferenceDescriptor {
			                    ID = 0L,
								Name = "Script",
								Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Script"),
								Type = "Script",
								ThisKey = "ScriptID",
								Comments = "Script.",
								GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor
							}
						},
						Lists = new List<DictionaryListDescriptor> {
							
							new DictionaryListDescriptor {
								Name = "Translations",
								Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Translations"),
								Type = "MetadataTranslation",
								OtherKey = "RefObjectID",
								Comments = "Translations.",
								GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
							}
						},
						LookupProperties = new List<LookupPropertyDescriptor> {
			                new LookupPropertyDescriptor {
			                    ID = 0L,
			                    Name = "ID",
			                    Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Lookup__ID"),
			                    Comments = null, },
			                new LookupPropertyDescriptor {
			                    ID = 0L,
			                    Name = "Name",
			                    Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Lookup__Name"),
			                    Comments = null, },
			                new LookupPropertyDescriptor {
			                    ID = 0L,
			                    Name = "Caption",
			                    Caption = ResourceHelper.GetString(typeof(ScriptResource).Assembly, resourceBaseName, "ScriptResource_Lookup__Caption"),
			                    Comments = null, }
						}
					};
					#pragma warning restore 618, 612
					return _dictionaryDescriptor;
			}
			// Any ID other than 176 yields null.
			return null;
		}
		#endregion

		#region System.Object overrides
		/// <summary>
		/// Expands ValueDisplayFormat against this record's properties through the FormatWith
		/// extension.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				// A FormatException is traced and turned into a message string, so this case does
				// not throw out of ToString; exceptions of other types still propagate.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "ScriptResource.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		#endregion System.Object overrides

		#region IDictionaryRecord Members
		#region LinkTables

		/// <summary>
		/// Created on first access and reused for the life of the record.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;

		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				return linkTableStore ??
					(linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// Both link-table accessors reject every name, since this record declares no link
			// tables.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		#endregion LinkTables

		#region DictionaryTables

		/// <summary>
		/// Created on first access; it routes list access by name to the get and set methods below.
		/// </summary>
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return dictionaryTableStore ??
					(dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				// Copies incoming records into the existing list instead of replacing it, which
				// keeps the ListChanged forwarding attached; the AcceptChanges that follows marks
				// the loaded translations as unchanged, so loading alone does not make IsChanged
				// true.
				case "Translations": Translations.CopyFrom(dictionaryTableRecords); Translations.AcceptChanges(); break;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				// Returns the live list, so edits made through it are tracked in IsChanged and
				// raise the "Translations" notification.
				case "Translations": return Translations;
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		#endregion DictionaryTables
		#endregion IDictionaryRecord Members
    }
}
