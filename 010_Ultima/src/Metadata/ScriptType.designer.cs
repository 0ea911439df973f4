using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;

namespace Ultima.Metadata {
	[Serializable()]
	[System.Data.Linq.Mapping.Table(Name="KERNEL.VSCRIPT_TYPES")]
	[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType")]
	public class ScriptType : IDictionaryRecord, Ultima.EditableObjects.IBusinessObject, Ultima.EditableObjects.IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<ScriptType> {

		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string captionPropertyName = "Caption";
		private const string descriptionPropertyName = "Description";
		private const string templatePropertyName = "Template";
		private const string generatedTemplatePropertyName = "GeneratedTemplate";
		private const string referencesPropertyName = "References";
		private const string groupIDPropertyName = "GroupID";

		public const string ValueDisplayFormat = "{Caption}";
		private Ultima.EditableObjects.EditableValue<long> idValue;
		private Ultima.EditableObjects.EditableValue<string> nameValue;
		private Ultima.EditableObjects.EditableValue<string> captionValue;
		private Ultima.EditableObjects.EditableValue<string> descriptionValue;
		private Ultima.EditableObjects.EditableValue<string> templateValue;
		private Ultima.EditableObjects.EditableValue<string> generatedTemplateValue;
		private Ultima.EditableObjects.EditableValue<string> referencesValue;
		private Ultima.EditableObjects.EditableValue<long> groupIDValue;
		private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
		private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		private ScriptGroup _group;

		public static class Constants {
			public const long CommonDictionaryEventHandler = 27;
			public const long CommonDocumentEventHandler = 28;
			public const long CustomReport = 11;
			public const long DictionaryCommand = 12;
			public const long DictionaryEventHandler = 13;
			public const long DictionaryListCommand = 14;
			public const long DocumentCommand = 15;
			public const long DocumentEventHandler = 16;
			public const long DocumentListCommand = 17;
			public const long DocumentTransactionScript = 18;
			public const long Interface = 19;
			public const long MobileInterface = 30;
			public const long MobileService = 31;
			public const long PrintForm = 20;
			public const long ReportColumnProvider = 21;
			public const long Service = 22;
			public const long Task = 23;
			public const long TotalDriver = 24;
			public const long TotalEventHandler = 25;
			public const long TransactionValidator = 33;
			public const long UserCommand = 26;
			public const long WebService = 29;
		}

		public ScriptType() {
			groupIDValue = new Ultima.EditableObjects.EditableValue<long>(-1L);
		}

		public ScriptType(ScriptType other) : this() {
			if(other != null) {
				idValue = new Ultima.EditableObjects.EditableValue<long>(other.idValue);
				nameValue = new Ultima.EditableObjects.EditableValue<string>(other.nameValue);
				captionValue = new Ultima.EditableObjects.EditableValue<string>(other.captionValue);
				descriptionValue = new Ultima.EditableObjects.EditableValue<string>(other.descriptionValue);
				templateValue = new Ultima.EditableObjects.EditableValue<string>(other.templateValue);
				generatedTemplateValue = new Ultima.EditableObjects.EditableValue<string>(other.generatedTemplateValue);
				referencesValue = new Ultima.EditableObjects.EditableValue<string>(other.referencesValue);
				groupIDValue = new Ultima.EditableObjects.EditableValue<long>(other.groupIDValue);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected ScriptType(SerializationInfo info, StreamingContext context) {
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new Ultima.EditableObjects.EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 1));
			captionValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 2));
			descriptionValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 3));
			templateValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 4));
			generatedTemplateValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 5));
			referencesValue = new Ultima.EditableObjects.EditableValue<string>(info, new StreamingContext(context.State, 6));
			groupIDValue = new Ultima.EditableObjects.EditableValue<long>(info, new StreamingContext(context.State, 7));
			Group = ((ScriptGroup)(info.GetValue("Group", typeof(ScriptGroup))));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			captionValue.GetObjectData(info, new StreamingContext(context.State, 2));
			descriptionValue.GetObjectData(info, new StreamingContext(context.State, 3));
			templateValue.GetObjectData(info, new StreamingContext(context.State, 4));
			generatedTemplateValue.GetObjectData(info, new StreamingContext(context.State, 5));
			referencesValue.GetObjectData(info, new StreamingContext(context.State, 6));
			groupIDValue.GetObjectData(info, new StreamingContext(context.State, 7));
			info.AddValue("Group", this.Group);
		}

		object ICloneable.Clone() {
			return new ScriptType(this);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges() {
			if(IsChanged == false) {
				return; 
			}
			OnPropertyChanging(allPropertiesChangingArgs);
			idValue.RejectChanges();
			nameValue.RejectChanges();
			captionValue.RejectChanges();
			descriptionValue.RejectChanges();
			templateValue.RejectChanges();
			generatedTemplateValue.RejectChanges();
			referencesValue.RejectChanges();
			groupIDValue.RejectChanges();
			OnPropertyChanged(allPropertiesChangedArgs);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges() {
			if(IsChanged == false) {
				return; 
			}
			OnPropertyChanging(allPropertiesChangingArgs);
			idValue.AcceptChanges();
			nameValue.AcceptChanges();
			captionValue.AcceptChanges();
			descriptionValue.AcceptChanges();
			templateValue.AcceptChanges();
			generatedTemplateValue.AcceptChanges();
			referencesValue.AcceptChanges();
			groupIDValue.AcceptChanges();
			OnPropertyChanged(allPropertiesChangedArgs);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged {
			get {
				return (idValue.IsChanged || nameValue.IsChanged || captionValue.IsChanged || descriptionValue.IsChanged || templateValue.IsChanged || generatedTemplateValue.IsChanged || referencesValue.IsChanged || groupIDValue.IsChanged);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit() {
			idValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			descriptionValue.BeginEdit();
			templateValue.BeginEdit();
			generatedTemplateValue.BeginEdit();
			referencesValue.BeginEdit();
			groupIDValue.BeginEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit() {
			idValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			descriptionValue.CancelEdit();
			templateValue.CancelEdit();
			generatedTemplateValue.CancelEdit();
			referencesValue.CancelEdit();
			groupIDValue.CancelEdit();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit() {
			idValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			descriptionValue.EndEdit();
			templateValue.EndEdit();
			generatedTemplateValue.EndEdit();
			referencesValue.EndEdit();
			groupIDValue.EndEdit();
		}

		[System.Data.Linq.Mapping.Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_ID")]
		[Browsable(true)]
		public long ID {
			get {
				return idValue.Value;
			}
			set {
				if((idValue.NotEqualsTo(value) == true)) {
					OnPropertyChanging(ScriptType.idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(ScriptType.idPropertyChangedArgs);
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Name="NAME", CanBeNull=false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_Name")]
		[Browsable(true)]
		public string Name {
			get {
				return nameValue.Value;
			}
			set {
				if((nameValue.NotEqualsTo(value) == true)) {
					OnPropertyChanging(ScriptType.namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(ScriptType.namePropertyChangedArgs);
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Name="CAPTION", CanBeNull=false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_Caption")]
		[Browsable(true)]
		public string Caption {
			get {
				return captionValue.Value;
			}
			set {
				if((captionValue.NotEqualsTo(value) == true)) {
					OnPropertyChanging(ScriptType.captionPropertyChangingArgs);
					captionValue.Value = value;
					OnPropertyChanged(ScriptType.captionPropertyChangedArgs);
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Name="DESCRIPTION", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_Description")]
		[Browsable(true)]
		public string Description {
			get {
				return descriptionValue.Value;
			}
			set {
				if((descriptionValue.NotEqualsTo(value) == true)) {
					OnPropertyChanging(ScriptType.descriptionPropertyChangingArgs);
					descriptionValue.Value = value;
					OnPropertyChanged(ScriptType.descriptionPropertyChangedArgs);
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Name="TEMPLATE", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_Template")]
		[Browsable(true)]
		public string Template {
			get {
				return templateValue.Value;
			}
			set {
				if((templateValue.NotEqualsTo(value) == true)) {
					OnPropertyChanging(ScriptType.templatePropertyChangingArgs);
					templateValue.Value = value;
					OnPropertyChanged(ScriptType.templatePropertyChangedArgs);
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Name="GEN_TEMPLATE", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_GeneratedTemplate")]
		[Browsable(true)]
		public string GeneratedTemplate {
			get {
				return generatedTemplateValue.Value;
			}
			set {
				if((generatedTemplateValue.NotEqualsTo(value) == true)) {
					OnPropertyChanging(ScriptType.generatedTemplatePropertyChangingArgs);
					generatedTemplateValue.Value = value;
					OnPropertyChanged(ScriptType.generatedTemplatePropertyChangedArgs);
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Name="REFERENCES", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_References")]
		[Browsable(true)]
		public string References {
			get {
				return referencesValue.Value;
			}
			set {
				if((referencesValue.NotEqualsTo(value) == true)) {
					OnPropertyChanging(ScriptType.referencesPropertyChangingArgs);
					referencesValue.Value = value;
					OnPropertyChanged(ScriptType.referencesPropertyChangedArgs);
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Name="SCRIPT_GROUP_ID", CanBeNull=false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_GroupID")]
		[Browsable(true)]
		public long GroupID {
			get {
				return groupIDValue.Value;
			}
			set {
				if((groupIDValue.NotEqualsTo(value) == true)) {
					OnPropertyChanging(ScriptType.groupIDPropertyChangingArgs);
					groupIDValue.Value = value;
					OnPropertyChanged(ScriptType.groupIDPropertyChangedArgs);
				}
			}
		}

		[System.Data.Linq.Mapping.Association(ThisKey="GroupID", OtherKey="ID", IsForeignKey=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(ScriptType), "Ultima.Metadata.Classes.Resources", "ScriptType_Group")]
		public ScriptGroup Group {
			get {
				return _group;
			}
			set {
				_group = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged {
			get {
				return idValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsNameChanged {
			get {
				return nameValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsCaptionChanged {
			get {
				return captionValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDescriptionChanged {
			get {
				return descriptionValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsTemplateChanged {
			get {
				return templateValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsGeneratedTemplateChanged {
			get {
				return generatedTemplateValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsReferencesChanged {
			get {
				return referencesValue.IsChanged;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsGroupIDChanged {
			get {
				return groupIDValue.IsChanged;
			}
		}

		#region Change Tracking
		#region Interface INotifyPropertyChanged
		private static readonly PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		private static readonly PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
		private static readonly PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
		private static readonly PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
		private static readonly PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs("Caption");
		private static readonly PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs("Caption");
		private static readonly PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs("Description");
		private static readonly PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs("Description");
		private static readonly PropertyChangingEventArgs templatePropertyChangingArgs = new PropertyChangingEventArgs("Template");
		private static readonly PropertyChangedEventArgs templatePropertyChangedArgs = new PropertyChangedEventArgs("Template");
		private static readonly PropertyChangingEventArgs generatedTemplatePropertyChangingArgs = new PropertyChangingEventArgs("GeneratedTemplate");
		private static readonly PropertyChangedEventArgs generatedTemplatePropertyChangedArgs = new PropertyChangedEventArgs("GeneratedTemplate");
		private static readonly PropertyChangingEventArgs referencesPropertyChangingArgs = new PropertyChangingEventArgs("References");
		private static readonly PropertyChangedEventArgs referencesPropertyChangedArgs = new PropertyChangedEventArgs("References");
		private static readonly PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs("GroupID");
		private static readonly PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs("GroupID");
		private static readonly PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(PropertyChangedEventArgs args) {
			PropertyChangedEventHandler eventHandler = PropertyChanged;
			if(eventHandler != null) {
				eventHandler(this, args);
			}
		}
		#endregion Interface INotifyPropertyChanged

		#region Interface INotifyPropertyChanging
		public event PropertyChangingEventHandler PropertyChanging;
		private void OnPropertyChanging(PropertyChangingEventArgs args) {
			PropertyChangingEventHandler eventHandler = PropertyChanging;
			if(eventHandler != null) {
				eventHandler(this, args);
			}
		}
		#endregion Interface INotifyPropertyChanging

		#region Interface IEntity
		private bool saved;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved {
			get {
				return this.saved;
			}
			set {
				this.saved = value;
			}
		}

		private bool initialized;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool Ultima.EditableObjects.IEntity.Initialized {
			get {
				return this.initialized;
			}
			set {
				this.initialized = value;
			}
		}
		#endregion Interface IEntity
		#endregion Change Tracking
		#region Dynamic Members
		/// <summary>
		/// Get or set the property indicated by the given property name.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		public object this[string propertyName] {
			get {
				return GetPropertyValue(propertyName);
			}
			set {
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// Returns true if the value of the specified member has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		public bool IsPropertyChanged(string propertyName) {
			switch(propertyName) {
				case ScriptType.idPropertyName:
					return this.IsIDChanged;
				case ScriptType.namePropertyName:
					return this.IsNameChanged;
				case ScriptType.captionPropertyName:
					return this.IsCaptionChanged;
				case ScriptType.descriptionPropertyName:
					return this.IsDescriptionChanged;
				case ScriptType.templatePropertyName:
					return this.IsTemplateChanged;
				case ScriptType.generatedTemplatePropertyName:
					return this.IsGeneratedTemplateChanged;
				case ScriptType.referencesPropertyName:
					return this.IsReferencesChanged;
				case ScriptType.groupIDPropertyName:
					return this.IsGroupIDChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName) {
			switch(propertyName) {
				case ScriptType.idPropertyName:
					return this.idValue.Value;
				case ScriptType.namePropertyName:
					return this.nameValue.Value;
				case ScriptType.captionPropertyName:
					return this.captionValue.Value;
				case ScriptType.descriptionPropertyName:
					return this.descriptionValue.Value;
				case ScriptType.templatePropertyName:
					return this.templateValue.Value;
				case ScriptType.generatedTemplatePropertyName:
					return this.generatedTemplateValue.Value;
				case ScriptType.referencesPropertyName:
					return this.referencesValue.Value;
				case ScriptType.groupIDPropertyName:
					return this.groupIDValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private void SetPropertyValue(string propertyName, object value) {
			switch(propertyName) {
				case ScriptType.idPropertyName:
					this.idValue.Value = ((long)(value));
					break;
				case ScriptType.namePropertyName:
					this.nameValue.Value = ((string)(value));
					break;
				case ScriptType.captionPropertyName:
					this.captionValue.Value = ((string)(value));
					break;
				case ScriptType.descriptionPropertyName:
					this.descriptionValue.Value = ((string)(value));
					break;
				case ScriptType.templatePropertyName:
					this.templateValue.Value = ((string)(value));
					break;
				case ScriptType.generatedTemplatePropertyName:
					this.generatedTemplateValue.Value = ((string)(value));
					break;
				case ScriptType.referencesPropertyName:
					this.referencesValue.Value = ((string)(value));
					break;
				case ScriptType.groupIDPropertyName:
					this.groupIDValue.Value = ((long)(value));
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion Dynamic Members
		#region Interface IEquatable
		public override bool Equals(object other) {
			return Equals(other as ScriptType);
		}

		public bool Equals(ScriptType other) {
			if((other == null)) {
				return false;
			}
			else if(other.idValue.Equals(this.idValue) == false) {
				return false;
			}
			else if(other.nameValue.Equals(this.nameValue) == false) {
				return false;
			}
			else if(other.captionValue.Equals(this.captionValue) == false) {
				return false;
			}
			else if(other.descriptionValue.Equals(this.descriptionValue) == false) {
				return false;
			}
			else if(other.templateValue.Equals(this.templateValue) == false) {
				return false;
			}
			else if(other.generatedTemplateValue.Equals(this.generatedTemplateValue) == false) {
				return false;
			}
			else if(other.referencesValue.Equals(this.referencesValue) == false) {
				return false;
			}
			else if(other.groupIDValue.Equals(this.groupIDValue) == false) {
				return false;
			}
			return true;
		}

		public override int GetHashCode() {
			return 19088743
			^ this.idValue.GetHashCode()
			^ this.nameValue.GetHashCode()
			^ this.captionValue.GetHashCode()
			^ this.descriptionValue.GetHashCode()
			^ this.templateValue.GetHashCode()
			^ this.generatedTemplateValue.GetHashCode()
			^ this.referencesValue.GetHashCode()
			^ this.groupIDValue.GetHashCode();
		}
		#endregion Interface IEquatable
		#region Interface IDictionaryRecord
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor {
			get {
				var result = new DictionaryDescriptor() {
					ID = 177,
					Name = "ScriptType",
					Caption = Ultima.Localization.ResourceHelper.GetString(
						typeof(ScriptType).Assembly,
						"Ultima.Metadata.Classes.Resources",
						"ScriptType"),
					Type = typeof(ScriptType),
					ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
					TableName = "KERNEL.SCRIPT_TYPES",
					MapObjectName = "KERNEL.VSCRIPT_TYPES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Script types.",
					Guid = new Guid("2f0cdfad-ab39-8333-a8b3-d16780b9414b"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = true,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = "Name",
					ParentProperty = "",
					FilterProperties = new List<string>() { idPropertyName, namePropertyName, captionPropertyName, descriptionPropertyName, referencesPropertyName, groupIDPropertyName },
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null
				};
				result.Properties = new List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>() { 
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
						ID = 0,
						Name = idPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_ID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Int,
						ColumnName = "ID",
						DefaultValue = "",
						Comments = "Object identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
						ID = 0,
						Name = namePropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_Name"),
						Type = Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = "",
						Comments = "Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
						ID = 0,
						Name = captionPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_Caption"),
						Type = Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "CAPTION",
						DefaultValue = "",
						Comments = "Caption.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
						ID = 0,
						Name = descriptionPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_Description"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Text,
						ColumnName = "DESCRIPTION",
						DefaultValue = "",
						Comments = "Description.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
						ID = 0,
						Name = templatePropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_Template"),
						Type = Ultima.ClassDescriptors.PropertyTypes.ScriptCode,
						ColumnName = "TEMPLATE",
						DefaultValue = "",
						Comments = "Template.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
						ID = 0,
						Name = generatedTemplatePropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_GeneratedTemplate"),
						Type = Ultima.ClassDescriptors.PropertyTypes.ScriptCode,
						ColumnName = "GEN_TEMPLATE",
						DefaultValue = "",
						Comments = "Generated text template.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
						ID = 0,
						Name = referencesPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_References"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Text,
						ColumnName = "REFERENCES",
						DefaultValue = "",
						Comments = "References.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
						ID = 0,
						Name = groupIDPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_GroupID"),
						Type = Ultima.ClassDescriptors.PropertyTypes.Int,
						ColumnName = "SCRIPT_GROUP_ID",
						DefaultValue = "-1",
						Comments = "Script group identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}
				
			};
				result.References = new List<Ultima.ClassDescriptors.DictionaryReferenceDescriptor>() { 
					new Ultima.ClassDescriptors.DictionaryReferenceDescriptor() {
						ID = 0,
						Name = "Group",
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_Group"),
						Type = "ScriptGroup",
						ThisKey = "GroupID",
						Comments = "Script group.",
						GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor
					}
				
			};
				result.LookupProperties = new List<Ultima.ClassDescriptors.LookupPropertyDescriptor>() { 
					new Ultima.ClassDescriptors.LookupPropertyDescriptor() {
						ID = 0,
						Name = "Caption",
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType_Lookup__Caption"),
						Comments = null
					}
				
			};
				result.Constants = new List<Ultima.ClassDescriptors.DictionaryConstantDescriptor>() { 
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "CommonDictionaryEventHandler",
						Comments = "Common dictionary event handler",
						Value = ScriptType.Constants.CommonDictionaryEventHandler
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "CommonDocumentEventHandler",
						Comments = "Common document event handler",
						Value = ScriptType.Constants.CommonDocumentEventHandler
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "CustomReport",
						Comments = "Custom report",
						Value = ScriptType.Constants.CustomReport
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "DictionaryCommand",
						Comments = "Command for dictionary record",
						Value = ScriptType.Constants.DictionaryCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "DictionaryEventHandler",
						Comments = "Dictionary event handler",
						Value = ScriptType.Constants.DictionaryEventHandler
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "DictionaryListCommand",
						Comments = "Command for list of dictionary records",
						Value = ScriptType.Constants.DictionaryListCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "DocumentCommand",
						Comments = "Document command",
						Value = ScriptType.Constants.DocumentCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "DocumentEventHandler",
						Comments = "Document event handler",
						Value = ScriptType.Constants.DocumentEventHandler
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "DocumentListCommand",
						Comments = "Command for document lists",
						Value = ScriptType.Constants.DocumentListCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "DocumentTransactionScript",
						Comments = "Document transaction script",
						Value = ScriptType.Constants.DocumentTransactionScript
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "Interface",
						Comments = "General-purpose service interface",
						Value = ScriptType.Constants.Interface
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "MobileInterface",
						Comments = "Mobile interface",
						Value = ScriptType.Constants.MobileInterface
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "MobileService",
						Comments = "Mobile service",
						Value = ScriptType.Constants.MobileService
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "PrintForm",
						Comments = "Print form",
						Value = ScriptType.Constants.PrintForm
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "ReportColumnProvider",
						Comments = "Report column provider",
						Value = ScriptType.Constants.ReportColumnProvider
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "Service",
						Comments = "General-purpose service",
						Value = ScriptType.Constants.Service
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "Task",
						Comments = "Scheduled task",
						Value = ScriptType.Constants.Task
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "TotalDriver",
						Comments = "Total calculation driver",
						Value = ScriptType.Constants.TotalDriver
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "TotalEventHandler",
						Comments = "Total event handler",
						Value = ScriptType.Constants.TotalEventHandler
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "TransactionValidator",
						Comments = "Transaction validator",
						Value = ScriptType.Constants.TransactionValidator
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "UserCommand",
						Comments = "User command",
						Value = ScriptType.Constants.UserCommand
					},
					new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
						ID = 0,
						Name = "WebService",
						Comments = "Web service",
						Value = ScriptType.Constants.WebService
					}
				
			};
				return result;
			}
		}

		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id) {
			switch(id) {
				case 177: {
					var result = new DictionaryDescriptor() {
						ID = 177,
						Name = "ScriptType",
						Caption = Ultima.Localization.ResourceHelper.GetString(
							typeof(ScriptType).Assembly,
							"Ultima.Metadata.Classes.Resources",
							"ScriptType"),
						Type = typeof(ScriptType),
						ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
						TableName = "KERNEL.SCRIPT_TYPES",
						MapObjectName = "KERNEL.VSCRIPT_TYPES",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Script types.",
						Guid = new Guid("2f0cdfad-ab39-8333-a8b3-d16780b9414b"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = true,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = "Name",
						ParentProperty = "",
						FilterProperties = new List<string>() { idPropertyName, namePropertyName, captionPropertyName, descriptionPropertyName, referencesPropertyName, groupIDPropertyName },
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null
					};
					result.Properties = new List<Ultima.ClassDescriptors.DictionaryPropertyDescriptor>() { 
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
							ID = 0,
							Name = idPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_ID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Int,
							ColumnName = "ID",
							DefaultValue = "",
							Comments = "Object identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
							ID = 0,
							Name = namePropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_Name"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = "",
							Comments = "Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
							ID = 0,
							Name = captionPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_Caption"),
							Type = Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = "",
							Comments = "Caption.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
							ID = 0,
							Name = descriptionPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_Description"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Text,
							ColumnName = "DESCRIPTION",
							DefaultValue = "",
							Comments = "Description.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
							ID = 0,
							Name = templatePropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_Template"),
							Type = Ultima.ClassDescriptors.PropertyTypes.ScriptCode,
							ColumnName = "TEMPLATE",
							DefaultValue = "",
							Comments = "Template.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
							ID = 0,
							Name = generatedTemplatePropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_GeneratedTemplate"),
							Type = Ultima.ClassDescriptors.PropertyTypes.ScriptCode,
							ColumnName = "GEN_TEMPLATE",
							DefaultValue = "",
							Comments = "Generated text template.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
							ID = 0,
							Name = referencesPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_References"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Text,
							ColumnName = "REFERENCES",
							DefaultValue = "",
							Comments = "References.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new Ultima.ClassDescriptors.DictionaryPropertyDescriptor() {
							ID = 0,
							Name = groupIDPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_GroupID"),
							Type = Ultima.ClassDescriptors.PropertyTypes.Int,
							ColumnName = "SCRIPT_GROUP_ID",
							DefaultValue = "-1",
							Comments = "Script group identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
					
				};
					result.References = new List<Ultima.ClassDescriptors.DictionaryReferenceDescriptor>() { 
						new Ultima.ClassDescriptors.DictionaryReferenceDescriptor() {
							ID = 0,
							Name = "Group",
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_Group"),
							Type = "ScriptGroup",
							ThisKey = "GroupID",
							Comments = "Script group.",
							GetClassDescriptor = () => ScriptGroup.StaticClassDescriptor
						}
					
				};
					result.LookupProperties = new List<Ultima.ClassDescriptors.LookupPropertyDescriptor>() { 
						new Ultima.ClassDescriptors.LookupPropertyDescriptor() {
							ID = 0,
							Name = "Caption",
							Caption = Ultima.Localization.ResourceHelper.GetString(
								typeof(ScriptType).Assembly,
								"Ultima.Metadata.Classes.Resources",
								"ScriptType_Lookup__Caption"),
							Comments = null
						}
					
				};
					result.Constants = new List<Ultima.ClassDescriptors.DictionaryConstantDescriptor>() { 
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "CommonDictionaryEventHandler",
							Comments = "Common dictionary event handler",
							Value = ScriptType.Constants.CommonDictionaryEventHandler
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "CommonDocumentEventHandler",
							Comments = "Common document event handler",
							Value = ScriptType.Constants.CommonDocumentEventHandler
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "CustomReport",
							Comments = "Custom report",
							Value = ScriptType.Constants.CustomReport
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "DictionaryCommand",
							Comments = "Command for dictionary record",
							Value = ScriptType.Constants.DictionaryCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "DictionaryEventHandler",
							Comments = "Dictionary event handler",
							Value = ScriptType.Constants.DictionaryEventHandler
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "DictionaryListCommand",
							Comments = "Command for list of dictionary records",
							Value = ScriptType.Constants.DictionaryListCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "DocumentCommand",
							Comments = "Document command",
							Value = ScriptType.Constants.DocumentCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "DocumentEventHandler",
							Comments = "Document event handler",
							Value = ScriptType.Constants.DocumentEventHandler
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "DocumentListCommand",
							Comments = "Command for document lists",
							Value = ScriptType.Constants.DocumentListCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "DocumentTransactionScript",
							Comments = "Document transaction script",
							Value = ScriptType.Constants.DocumentTransactionScript
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "Interface",
							Comments = "General-purpose service interface",
							Value = ScriptType.Constants.Interface
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "MobileInterface",
							Comments = "Mobile interface",
							Value = ScriptType.Constants.MobileInterface
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "MobileService",
							Comments = "Mobile service",
							Value = ScriptType.Constants.MobileService
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "PrintForm",
							Comments = "Print form",
							Value = ScriptType.Constants.PrintForm
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "ReportColumnProvider",
							Comments = "Report column provider",
							Value = ScriptType.Constants.ReportColumnProvider
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "Service",
							Comments = "General-purpose service",
							Value = ScriptType.Constants.Service
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "Task",
							Comments = "Scheduled task",
							Value = ScriptType.Constants.Task
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "TotalDriver",
							Comments = "Total calculation driver",
							Value = ScriptType.Constants.TotalDriver
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "TotalEventHandler",
							Comments = "Total event handler",
							Value = ScriptType.Constants.TotalEventHandler
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "TransactionValidator",
							Comments = "Transaction validator",
							Value = ScriptType.Constants.TransactionValidator
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "UserCommand",
							Comments = "User command",
							Value = ScriptType.Constants.UserCommand
						},
						new Ultima.ClassDescriptors.DictionaryConstantDescriptor() {
							ID = 0,
							Name = "WebService",
							Comments = "Web service",
							Value = ScriptType.Constants.WebService
						}
					
				};
					return result;
				}
				default: 				return null;
			}
		}
		public override string ToString() {
			try {
				return ValueDisplayFormat.FormatWith(this);
			}
			catch(FormatException exc) {
				Trace.WriteLine(exc.ToString());
				return "ScriptType.DisplayFormat references a property that doesn't exist. " + exc.Message;
			}
		}

		Ultima.EditableObjects.IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables {
			get {
				if((this.linkTableStore == null)) {
					this.linkTableStore = new Ultima.EditableObjects.KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable);
				}
				return this.linkTableStore;
			}
		}
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords) {
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		private ILinkTable GetLinkTable(string linkTableName) {
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		Ultima.EditableObjects.IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists {
			get {
				if((this.dictionaryTableStore == null)) {
					this.dictionaryTableStore = new Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable);
				}
				return this.dictionaryTableStore;
			}
		}
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords) {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName) {
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		#endregion Interfaces
	}
}
