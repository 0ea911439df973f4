/*
 * Holds one web service parameter record (its name, type, attributes, array and response flags,
 * optional parent ID and developer comments) and the class-level metadata that describes it. Each
 * column value lives in its own EditableValue field. Every public setter, RejectChanges and
 * AcceptChanges wrap their writes in PropertyChanging and PropertyChanged events. BeginEdit,
 * CancelEdit and EndEdit forward to every field, and IsChanged combines the per-field flags.
 * Binary serialization writes the fields under numbered streaming contexts that the protected
 * constructor reads back in the same order. StaticClassDescriptor and GetDescriptorByID each build
 * a DictionaryDescriptor with ID 208 that lists the same properties, reference and lookup columns.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel.Composition;
using Ultima.ClassDescriptors;
using Ultima.Metadata;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ClassDescriptors.Constraints;
namespace Ultima.Metadata
{
	/// <summary>
	/// The LINQ to SQL Table attribute maps the class to the KERNEL.VWEB_SERVICE_PARAMS object, the
	/// same name the descriptor reports as MapObjectName. The many interfaces are all served by the
	/// nine EditableValue fields plus the saved and initialized flags.
	/// </summary>
	[Serializable()]
	[Table(Name="KERNEL.VWEB_SERVICE_PARAMS")]
	[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter")]
	public class WebServiceParameter: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<WebServiceParameter>
	{
		
		/// <summary>
		/// These names do several jobs at once: the static event argument objects, the switch keys
		/// in IsPropertyChanged, GetPropertyValue and SetPropertyValue, and the Name,
		/// FilterProperties and lookup entries in both descriptor builders. Changing one constant
		/// changes the key in every one of those places together. Callers of the indexer must pass
		/// exactly these strings, since the switches compare them case-sensitively.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string webServiceIDPropertyName = "WebServiceID";
		private const string namePropertyName = "Name";
		private const string typePropertyName = "Type";
		private const string attributesPropertyName = "Attributes";
		private const string isArrayPropertyName = "IsArray";
		private const string isResponsePropertyName = "IsResponse";
		private const string parentIDPropertyName = "ParentID";
		private const string devCommentsPropertyName = "DevComments";
		
		/// <summary>
		/// Format for ToString() function that is used to create a string represenation of this class.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}";
		
		/// <summary>
		/// Each mapped property keeps its value in an EditableValue field like this one. That
		/// field, not a plain backing variable, is what IsChanged, the Begin/Cancel/EndEdit calls,
		/// Equals, GetHashCode and serialization all operate on.
		/// </summary>
		private EditableValue<long> idValue;
		
		/// <summary>
		///  Identity.
		/// </summary>
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_ID")]
		[System.ComponentModel.Browsable(true)]
		public long ID
		{
			get
			{
				return idValue.Value;
			}
			set
			{
				// The changing event fires before the store and the changed event after it, and
				// both are skipped when NotEqualsTo returns false. Every setter in the class
				// follows this same sequence with its own preallocated argument pair.
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// The parameterless constructor seeds this field with -1, which matches the "-1"
		/// DefaultValue given for WebServiceID in both descriptor builders.
		/// </summary>
		private EditableValue<long> webServiceIDValue;
		
		/// <summary>
		///  Web service identity.
		/// </summary>
		[Column(Name="WEB_SVC_OBJ_ID", CanBeNull=false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_WebServiceID")]
		[System.ComponentModel.Browsable(true)]
		public long WebServiceID
		{
			get
			{
				return webServiceIDValue.Value;
			}
			set
			{
				if (webServiceIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(webServiceIDPropertyChangingArgs);
					webServiceIDValue.Value = value;
					OnPropertyChanged(webServiceIDPropertyChangedArgs);
				}
			}
		}
		private EditableValue<string> nameValue;
		
		/// <summary>
		///  Name.
		/// </summary>
		[Column(Name="NAME", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_Name")]
		[System.ComponentModel.Browsable(true)]
		public string Name
		{
			get
			{
				return nameValue.Value;
			}
			set
			{
				// Name may be null: the column allows null and the descriptor marks it as not
				// required.
				if (nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}
		private EditableValue<string> typeValue;
		
		/// <summary>
		///  Type.
		/// </summary>
		[Column(Name="TYPE", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_Type")]
		[System.ComponentModel.Browsable(true)]
		public string Type
		{
			get
			{
				return typeValue.Value;
			}
			set
			{
				if (typeValue.NotEqualsTo(value))
				{
					OnPropertyChanging(typePropertyChangingArgs);
					typeValue.Value = value;
					OnPropertyChanged(typePropertyChangedArgs);
				}
			}
		}
		private EditableValue<string> attributesValue;
		
		/// <summary>
		///  Attributes.
		/// </summary>
		[Column(Name="ATTRIBUTES", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_Attributes")]
		[System.ComponentModel.Browsable(true)]
		public string Attributes
		{
			get
			{
				return attributesValue.Value;
			}
			set
			{
				if (attributesValue.NotEqualsTo(value))
				{
					OnPropertyChanging(attributesPropertyChangingArgs);
					attributesValue.Value = value;
					OnPropertyChanged(attributesPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Both flag fields start as false in the parameterless constructor, matching the "false"
		/// DefaultValue in the descriptors.
		/// </summary>
		private EditableValue<bool> isArrayValue;
		
		/// <summary>
		///  Is array.
		/// </summary>
		[Column(Name="IS_ARRAY", CanBeNull=false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_IsArray")]
		[System.ComponentModel.Browsable(true)]
		public bool IsArray
		{
			get
			{
				return isArrayValue.Value;
			}
			set
			{
				if (isArrayValue.NotEqualsTo(value))
				{
					OnPropertyChanging(isArrayPropertyChangingArgs);
					isArrayValue.Value = value;
					OnPropertyChanged(isArrayPropertyChangedArgs);
				}
			}
		}
		private EditableValue<bool> isResponseValue;
		
		/// <summary>
		///  Is response.
		/// </summary>
		[Column(Name="IS_RESPONSE", CanBeNull=false)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_IsResponse")]
		[System.ComponentModel.Browsable(true)]
		public bool IsResponse
		{
			get
			{
				return isResponseValue.Value;
			}
			set
			{
				if (isResponseValue.NotEqualsTo(value))
				{
					OnPropertyChanging(isResponsePropertyChangingArgs);
					isResponseValue.Value = value;
					OnPropertyChanged(isResponsePropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// The value may be null here, in line with the nullable PARENT_ID column. SetPropertyValue
		/// also accepts a null object for it because it unboxes to Nullable&lt;long&gt;.
		/// </summary>
		private EditableValue<Nullable<long>> parentIDValue;
		
		/// <summary>
		///  Parent ID.
		/// </summary>
		[Column(Name="PARENT_ID", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_ParentID")]
		[System.ComponentModel.Browsable(true)]
		public Nullable<long> ParentID
		{
			get
			{
				return parentIDValue.Value;
			}
			set
			{
				if (parentIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(parentIDPropertyChangingArgs);
					parentIDValue.Value = value;
					OnPropertyChanged(parentIDPropertyChangedArgs);
				}
			}
		}
		private EditableValue<string> devCommentsValue;
		
		/// <summary>
		///  Developer's comments.
		/// </summary>
		[Column(Name="DEV_COMMENT", CanBeNull=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_DevComments")]
		[System.ComponentModel.Browsable(true)]
		public string DevComments
		{
			get
			{
				return devCommentsValue.Value;
			}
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
		/// This navigation reference is a plain field. It is not part of IsChanged, Equals,
		/// GetHashCode or the edit methods, raises no events, and setting it does not change
		/// WebServiceID. The Association attribute ties WebServiceID to WebService.ID for LINQ to
		/// SQL.
		/// </summary>
		private WebService webService;
		
		/// <summary>
		///  Web service.
		/// </summary>
		[Association(ThisKey=webServiceIDPropertyName, OtherKey="ID", IsForeignKey=true)]
		[Ultima.Localization.LocalizedDisplayName(typeof(WebServiceParameter), "Ultima.Metadata.Classes.Resources", "WebServiceParameter_WebService")]
		public WebService WebService
		{
			get { return webService; }
			set { webService = value; }
		}
		
		/// <summary>
		/// Each Is...Changed property reads the IsChanged flag of one field. IsPropertyChanged
		/// dispatches to these properties by name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsIDChanged
		{
			get { return idValue.IsChanged; }
		}
		
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsWebServiceIDChanged
		{
			get { return webServiceIDValue.IsChanged; }
		}
		
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsNameChanged
		{
			get { return nameValue.IsChanged; }
		}
		
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsTypeChanged
		{
			get { return typeValue.IsChanged; }
		}
		
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsAttributesChanged
		{
			get { return attributesValue.IsChanged; }
		}
		
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsIsArrayChanged
		{
			get { return isArrayValue.IsChanged; }
		}
		
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsIsResponseChanged
		{
			get { return isResponseValue.IsChanged; }
		}
		
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsParentIDChanged
		{
			get { return parentIDValue.IsChanged; }
		}
		
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsDevCommentsChanged
		{
			get { return devCommentsValue.IsChanged; }
		}
		
		/// <summary>
		/// Only webServiceIDValue and the two flags get explicit starting values; the other fields
		/// are set to default(EditableValue&lt;T&gt;).
		/// </summary>
		public WebServiceParameter()
		{
			idValue = default(EditableValue<long>);
			webServiceIDValue = new EditableValue<long>(-1);
			nameValue = default(EditableValue<string>);
			typeValue = default(EditableValue<string>);
			attributesValue = default(EditableValue<string>);
			isArrayValue = new EditableValue<bool>(false);
			isResponseValue = new EditableValue<bool>(false);
			parentIDValue = default(EditableValue<Nullable<long>>);
			devCommentsValue = default(EditableValue<string>);
		}
		
		/// <summary>
		/// Running this() first means a null argument still produces a fully initialized default
		/// instance. Only the nine EditableValue fields are rebuilt from the source. The saved and
		/// initialized flags and the WebService reference are not carried over, so the new instance
		/// starts with them at their defaults.
		/// </summary>
		public WebServiceParameter(WebServiceParameter other) : this()
		{
			if (other != null)
			{
				idValue = new EditableValue<long>(other.idValue);
				webServiceIDValue = new EditableValue<long>(other.webServiceIDValue);
				nameValue = new EditableValue<string>(other.nameValue);
				typeValue = new EditableValue<string>(other.typeValue);
				attributesValue = new EditableValue<string>(other.attributesValue);
				isArrayValue = new EditableValue<bool>(other.isArrayValue);
				isResponseValue = new EditableValue<bool>(other.isResponseValue);
				parentIDValue = new EditableValue<Nullable<long>>(other.parentIDValue);
				devCommentsValue = new EditableValue<string>(other.devCommentsValue);
			}
		}
		
		/// <exclude/>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected WebServiceParameter(SerializationInfo info, StreamingContext context)
		{
			// Reads the same keys that GetObjectData writes. "S" and "I" restore the saved and
			// initialized flags, which the copy constructor does not carry.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Each field is read with a StreamingContext whose additional context is its position
			// from 0 to 8. The index used for a given field here must match the index used for it
			// in GetObjectData, or fields would be restored from another field's data.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			webServiceIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			typeValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			attributesValue = new EditableValue<string>(info, new StreamingContext(context.State, 4));
			isArrayValue = new EditableValue<bool>(info, new StreamingContext(context.State, 5));
			isResponseValue = new EditableValue<bool>(info, new StreamingContext(context.State, 6));
			parentIDValue = new EditableValue<Nullable<long>>(info, new StreamingContext(context.State, 7));
			devCommentsValue = new EditableValue<string>(info, new StreamingContext(context.State, 8));
			// The WebService reference is stored as a whole object under its own key. The cast
			// assumes the stored entry is a WebService or null.
			WebService = (WebService)info.GetValue("WebService", typeof(WebService));
		}
		
		/// <summary>
		/// Writes the saved and initialized flags, then each field with the same 0–8 index the
		/// deserializing constructor expects, then the WebService object. The event handlers and
		/// key-value stores are marked NonSerialized, so listeners and cached stores do not travel
		/// with the data.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			webServiceIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 2));
			typeValue.GetObjectData(info, new StreamingContext(context.State, 3));
			attributesValue.GetObjectData(info, new StreamingContext(context.State, 4));
			isArrayValue.GetObjectData(info, new StreamingContext(context.State, 5));
			isResponseValue.GetObjectData(info, new StreamingContext(context.State, 6));
			parentIDValue.GetObjectData(info, new StreamingContext(context.State, 7));
			devCommentsValue.GetObjectData(info, new StreamingContext(context.State, 8));
			info.AddValue("WebService", WebService);
		}
		
		/// <summary>
		/// Cloning goes through the copy constructor, so a clone shares none of the EditableValue
		/// fields it rebuilds and keeps none of the source's subscribers.
		/// </summary>
		object ICloneable.Clone()
		{
			return new WebServiceParameter(this);
		}
		
		/// <include file='Doc/IBusinessObject.xml' path='//Member[@name="RejectChanges"]/*'/>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// This does nothing when no field reports a change, so no events fire in that case.
			// Otherwise one changing/changed pair with a null property name brackets all nine
			// field rollbacks instead of nine separate notifications.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				webServiceIDValue.RejectChanges();
				nameValue.RejectChanges();
				typeValue.RejectChanges();
				attributesValue.RejectChanges();
				isArrayValue.RejectChanges();
				isResponseValue.RejectChanges();
				parentIDValue.RejectChanges();
				devCommentsValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		/// <include file='Doc/IBusinessObject.xml' path='//Member[@name="AcceptChanges"]/*'/>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// This follows the same guard and event bracketing as RejectChanges, but each field
			// commits its current value instead of rolling it back.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				webServiceIDValue.AcceptChanges();
				nameValue.AcceptChanges();
				typeValue.AcceptChanges();
				attributesValue.AcceptChanges();
				isArrayValue.AcceptChanges();
				isResponseValue.AcceptChanges();
				parentIDValue.AcceptChanges();
				devCommentsValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		/// <summary>
		/// The OR stops at the first changed field. For example, if only Name was edited, the
		/// result is true and the later fields are never consulted.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				return
					idValue.IsChanged
					|| webServiceIDValue.IsChanged
					|| nameValue.IsChanged
					|| typeValue.IsChanged
					|| attributesValue.IsChanged
					|| isArrayValue.IsChanged
					|| isResponseValue.IsChanged
					|| parentIDValue.IsChanged
					|| devCommentsValue.IsChanged
					;
			}
		}
		
		/// <include file='Doc/IBusinessObject.xml' path='//Member[@name="BeginEdit"]/*'/>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit-transaction calls are passed straight to each field and raise no property
			// events, unlike the property setters. Any binding that needs to refresh after
			// CancelEdit gets no notification from this class.
			idValue.BeginEdit();
			webServiceIDValue.BeginEdit();
			nameValue.BeginEdit();
			typeValue.BeginEdit();
			attributesValue.BeginEdit();
			isArrayValue.BeginEdit();
			isResponseValue.BeginEdit();
			parentIDValue.BeginEdit();
			devCommentsValue.BeginEdit();
		}
		
		/// <include file='Doc/IBusinessObject.xml' path='//Member[@name="CancelEdit"]/*'/>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// This forwards cancellation to each of the nine fields in declaration order, without
			// raising PropertyChanging or PropertyChanged.
			idValue.CancelEdit();
			webServiceIDValue.CancelEdit();
			nameValue.CancelEdit();
			typeValue.CancelEdit();
			attributesValue.CancelEdit();
			isArrayValue.CancelEdit();
			isResponseValue.CancelEdit();
			parentIDValue.CancelEdit();
			devCommentsValue.CancelEdit();
		}
		
		/// <include file='Doc/IBusinessObject.xml' path='//Member[@name="EndEdit"]/*'/>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// This forwards the end of the edit to each of the nine fields, again without any
			// property notification.
			idValue.EndEdit();
			webServiceIDValue.EndEdit();
			nameValue.EndEdit();
			typeValue.EndEdit();
			attributesValue.EndEdit();
			isArrayValue.EndEdit();
			isResponseValue.EndEdit();
			parentIDValue.EndEdit();
			devCommentsValue.EndEdit();
		}
		/// <summary>
		/// The subscriber list is excluded from serialization. A deserialized instance starts with
		/// no PropertyChanged listeners.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler propertyChangedHandler;
		
		/// <include file='Doc/IBusinessObject.xml' path='//Member[@name="PropertyChanged"]/*'/>
		public event PropertyChangedEventHandler PropertyChanged 
		{
			// Subscribing runs a compare-and-swap loop instead of taking a lock. It reads the
			// current delegate, builds the combined delegate, and installs it only if the field
			// still holds what was read.
			add
			{
				PropertyChangedEventHandler handler = propertyChangedHandler;
				PropertyChangedEventHandler newHandler;
				do
				{
					newHandler = handler;
					PropertyChangedEventHandler combinedHandler = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
					// CompareExchange returns the value that was in the field. If another thread
					// replaced the delegate in between, that value differs from newHandler, so the
					// loop retries with the newer delegate instead of losing the other
					// subscription.
					handler = Interlocked.CompareExchange(ref propertyChangedHandler, combinedHandler, newHandler);
				}
				while (!object.ReferenceEquals(handler, newHandler));
			}
			// Unsubscribing uses the same retry loop, with Delegate.Remove in place of Combine.
			// Removing a handler that was never added leaves the list unchanged.
			remove
			{
				PropertyChangedEventHandler handler = propertyChangedHandler;
				PropertyChangedEventHandler newHandler;
				do
				{
					newHandler = handler;
					PropertyChangedEventHandler removedHandler = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
					handler = Interlocked.CompareExchange(ref propertyChangedHandler, removedHandler, newHandler);
				}
				while (!object.ReferenceEquals(handler, newHandler));
			}
		}
		/// <summary>
		/// Raises PropertyChanged with this instance as the sender, and does nothing when there are
		/// no subscribers.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (propertyChangedHandler != null)
			{
				propertyChangedHandler(this, args);
			}
		}
		/// <summary>
		/// These are one static, preallocated argument pair per property, shared by every instance,
		/// so a setter allocates nothing when it raises its events.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs webServiceIDPropertyChangingArgs = new PropertyChangingEventArgs(webServiceIDPropertyName);
		private static PropertyChangedEventArgs webServiceIDPropertyChangedArgs = new PropertyChangedEventArgs(webServiceIDPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		private static PropertyChangingEventArgs typePropertyChangingArgs = new PropertyChangingEventArgs(typePropertyName);
		private static PropertyChangedEventArgs typePropertyChangedArgs = new PropertyChangedEventArgs(typePropertyName);
		private static PropertyChangingEventArgs attributesPropertyChangingArgs = new PropertyChangingEventArgs(attributesPropertyName);
		private static PropertyChangedEventArgs attributesPropertyChangedArgs = new PropertyChangedEventArgs(attributesPropertyName);
		private static PropertyChangingEventArgs isArrayPropertyChangingArgs = new PropertyChangingEventArgs(isArrayPropertyName);
		private static PropertyChangedEventArgs isArrayPropertyChangedArgs = new PropertyChangedEventArgs(isArrayPropertyName);
		private static PropertyChangingEventArgs isResponsePropertyChangingArgs = new PropertyChangingEventArgs(isResponsePropertyName);
		private static PropertyChangedEventArgs isResponsePropertyChangedArgs = new PropertyChangedEventArgs(isResponsePropertyName);
		private static PropertyChangingEventArgs parentIDPropertyChangingArgs = new PropertyChangingEventArgs(parentIDPropertyName);
		private static PropertyChangedEventArgs parentIDPropertyChangedArgs = new PropertyChangedEventArgs(parentIDPropertyName);
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
		/// <summary>
		/// PropertyChanging handlers are likewise not serialized, and they use the same lock-free
		/// add and remove loops as PropertyChanged.
		/// </summary>
		[NonSerialized]
		private PropertyChangingEventHandler propertyChangingHandler;
		
		/// <include file='Doc/IBusinessObject.xml' path='//Member[@name="PropertyChanging"]/*'/>
		public event PropertyChangingEventHandler PropertyChanging 
		{
			add
			{
				PropertyChangingEventHandler handler = propertyChangingHandler;
				PropertyChangingEventHandler newHandler;
				do
				{
					newHandler = handler;
					PropertyChangingEventHandler combinedHandler = (PropertyChangingEventHandler)Delegate.Combine(newHandler, value);
					handler = Interlocked.CompareExchange(ref propertyChangingHandler, combinedHandler, newHandler);
				}
				while (!object.ReferenceEquals(handler, newHandler));
			}
			remove
			{
				PropertyChangingEventHandler handler = propertyChangingHandler;
				PropertyChangingEventHandler newHandler;
				do
				{
					newHandler = handler;
					PropertyChangingEventHandler removedHandler = (PropertyChangingEventHandler)Delegate.Remove(newHandler, value);
					handler = Interlocked.CompareExchange(ref propertyChangingHandler, removedHandler, newHandler);
				}
				while (!object.ReferenceEquals(handler, newHandler));
			}
		}
		/// <summary>
		/// Called before each value is stored, so subscribers see the old value while handling
		/// PropertyChanging.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (propertyChangingHandler != null)
			{
				propertyChangingHandler(this, args);
			}
		}
		/// <summary>
		/// The null property name in these arguments tells listeners that every property may have
		/// changed. RejectChanges and AcceptChanges use them to cover all nine fields at once.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		
		/// <summary>
		/// This flag is written by the Saved property and by serialization. Nothing else in this
		/// class reads or changes it.
		/// </summary>
		private bool saved;
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		[Browsable(false)]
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
		/// This backs the explicitly implemented IEntity.Initialized property and is round-tripped
		/// through serialization under "I".
		/// </summary>
		private bool initialized;
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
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
		/// The indexer gives access by name using the property-name constants. An unknown name
		/// throws ArgumentOutOfRangeException from both the getter and the setter.
		/// </summary>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}
		
		/// <summary>
		/// This maps a property name to its Is...Changed flag. Names outside the nine constants,
		/// including null, fall to the default branch and throw.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch(propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case webServiceIDPropertyName: return IsWebServiceIDChanged;
				case namePropertyName: return IsNameChanged;
				case typePropertyName: return IsTypeChanged;
				case attributesPropertyName: return IsAttributesChanged;
				case isArrayPropertyName: return IsIsArrayChanged;
				case isResponsePropertyName: return IsIsResponseChanged;
				case parentIDPropertyName: return IsParentIDChanged;
				case devCommentsPropertyName: return IsDevCommentsChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// This returns the field's value boxed as object. For example, IsArray comes back as a
		/// boxed bool and ParentID as a boxed long or null.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch(propertyName)
			{
				case idPropertyName: return idValue.Value;
				case webServiceIDPropertyName: return webServiceIDValue.Value;
				case namePropertyName: return nameValue.Value;
				case typePropertyName: return typeValue.Value;
				case attributesPropertyName: return attributesValue.Value;
				case isArrayPropertyName: return isArrayValue.Value;
				case isResponsePropertyName: return isResponseValue.Value;
				case parentIDPropertyName: return parentIDValue.Value;
				case devCommentsPropertyName: return devCommentsValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// This writes the field directly instead of going through the public setter. Unlike the
		/// setters, it raises no PropertyChanging or PropertyChanged events and does not compare
		/// the new value with the old one first.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName)
			{
				// Unboxing needs the exact type. A boxed int such as 5 passed for "ID" throws
				// InvalidCastException, and a null passed for a long or bool property throws
				// NullReferenceException.
				case idPropertyName: idValue.Value = (long)value; break;
				case webServiceIDPropertyName: webServiceIDValue.Value = (long)value; break;
				case namePropertyName: nameValue.Value = (string)value; break;
				case typePropertyName: typeValue.Value = (string)value; break;
				case attributesPropertyName: attributesValue.Value = (string)value; break;
				case isArrayPropertyName: isArrayValue.Value = (bool)value; break;
				case isResponsePropertyName: isResponseValue.Value = (bool)value; break;
				// ParentID is the only value-type property that accepts null, because the cast
				// target is Nullable<long>.
				case parentIDPropertyName: parentIDValue.Value = (Nullable<long>)value; break;
				case devCommentsPropertyName: devCommentsValue.Value = (string)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		/// <summary>
		/// Any object that is not a WebServiceParameter, including null, becomes null through the
		/// "as" cast and compares as not equal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as WebServiceParameter);
		}
		
		/// <summary>
		/// Equality compares only the nine EditableValue fields, in declaration order, and stops at
		/// the first mismatch. The saved and initialized flags and the WebService reference play no
		/// part in it.
		/// </summary>
		public bool Equals(WebServiceParameter other)
		{
			if (other == null) return false;
			if (!other.idValue.Equals(idValue)) return false;
			if (!other.webServiceIDValue.Equals(webServiceIDValue)) return false;
			if (!other.nameValue.Equals(nameValue)) return false;
			if (!other.typeValue.Equals(typeValue)) return false;
			if (!other.attributesValue.Equals(attributesValue)) return false;
			if (!other.isArrayValue.Equals(isArrayValue)) return false;
			if (!other.isResponseValue.Equals(isResponseValue)) return false;
			if (!other.parentIDValue.Equals(parentIDValue)) return false;
			if (!other.devCommentsValue.Equals(devCommentsValue)) return false;
			return true;
		}
		
		/// <summary>
		/// The hash XORs a fixed seed with the hashes of the same nine fields that Equals compares.
		/// Two instances whose fields are all equal therefore hash alike when each field's
		/// GetHashCode agrees with its Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return 19088743
				^ idValue.GetHashCode()
				^ webServiceIDValue.GetHashCode()
				^ nameValue.GetHashCode()
				^ typeValue.GetHashCode()
				^ attributesValue.GetHashCode()
				^ isArrayValue.GetHashCode()
				^ isResponseValue.GetHashCode()
				^ parentIDValue.GetHashCode()
				^ devCommentsValue.GetHashCode()
				;
		}
		
		/// <summary>
		/// The instance property simply returns the static descriptor, so each read builds a new
		/// descriptor object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }
		
		/// <summary>
		/// The Export attribute publishes this property to the composition container under the
		/// "AllDescriptors" contract.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// There is no caching here: every access allocates the descriptor, its lists and
				// its resource-looked-up captions again.
				DictionaryDescriptor d = new DictionaryDescriptor();
				d.ID = 208;
				d.Name = "WebServiceParameter";
				d.Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter");
				d.Type = typeof(Ultima.Metadata.WebServiceParameter);
				d.ImplementedInterfaces = new List<string>(new string[] { "IDictionaryRecord" });
				d.TableName = "KERNEL.WEB_SERVICE_PARAMS";
				d.MapObjectName = "KERNEL.VWEB_SERVICE_PARAMS";
				// The descriptor names KERNEL.TableName for storage and a separate view for
				// reading, and it draws identities from a shared sequence object.
				d.SequenceName = "KERNEL.OBJECTS_SEQ";
				d.Comments = @"Web service parameters.";
				d.Guid = new Guid("a236d07c-c4f2-41fb-4b55-0fdf674dede1");
				d.DisplayFormat = ValueDisplayFormat;
				d.IsCached = false;
				d.IsSmall = false;
				d.TransparentTranslation = false;
				d.NotificationEnabled = true;
				// Name is the default search property, and all nine properties are offered as
				// filters in the same order as the fields.
				d.DefaultSearchProperty = namePropertyName;
				d.ParentProperty = "";
				d.FilterProperties = new List<string>() { idPropertyName, webServiceIDPropertyName, namePropertyName, typePropertyName, attributesPropertyName, isArrayPropertyName, isResponsePropertyName, parentIDPropertyName, devCommentsPropertyName };
				d.IconName = null;
				d.LargeIconName = null;
				d.Icon = null;
				d.LargeIcon = null;
				d.IsKernel = true;
				
				// The property descriptors follow the field order. Their DefaultValue strings
				// match the parameterless constructor: "-1" for WebServiceID, "false" for both
				// flags, and empty for the rest. IsRequired is true exactly for the four columns
				// whose Column attribute has CanBeNull=false.
				d.Properties = new List<DictionaryPropertyDescriptor>()
				{
					new DictionaryPropertyDescriptor() {
						ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_ID"), 
						Type = PropertyTypes.Int32, ColumnName = idPropertyName, 
						DefaultValue = "", Comments = @"Identity.", StringSize = 0, 
						IsRequired = true, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = webServiceIDPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_WebServiceID"), 
						Type = PropertyTypes.Int32, ColumnName = "WEB_SVC_OBJ_ID", 
						DefaultValue = "-1", Comments = @"Web service identity.", StringSize = 0, 
						IsRequired = true, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Name"), 
						Type = PropertyTypes.String, ColumnName = "NAME", 
						DefaultValue = "", Comments = @"Name.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = typePropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Type"), 
						Type = PropertyTypes.String, ColumnName = "TYPE", 
						DefaultValue = "", Comments = @"Type.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = attributesPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Attributes"), 
						Type = PropertyTypes.String, ColumnName = "ATTRIBUTES", 
						DefaultValue = "", Comments = @"Attributes.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = isArrayPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_IsArray"), 
						Type = PropertyTypes.Boolean, ColumnName = "IS_ARRAY", 
						DefaultValue = "false", Comments = @"Is array.", StringSize = 0, 
						IsRequired = true, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = isResponsePropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_IsResponse"), 
						Type = PropertyTypes.Boolean, ColumnName = "IS_RESPONSE", 
						DefaultValue = "false", Comments = @"Is response.", StringSize = 0, 
						IsRequired = true, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = parentIDPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_ParentID"), 
						Type = PropertyTypes.Int32, ColumnName = "PARENT_ID", 
						DefaultValue = "", Comments = @"Parent ID.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = devCommentsPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_DevComments"), 
						Type = PropertyTypes.String, ColumnName = "DEV_COMMENT", 
						DefaultValue = "", Comments = @"Developer's comments.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
				};
				
				// There is a single reference to WebService through WebServiceID. Its descriptor
				// is supplied by a lambda, so WebService's descriptor is built only when a caller
				// invokes GetClassDescriptor.
				d.References = new List<DictionaryReferenceDescriptor>()
				{
					new DictionaryReferenceDescriptor() {
						ID = 0, Name = "WebService", Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_WebService"), 
						Type = "WebService", ThisKey = webServiceIDPropertyName, 
						Comments = @"Web service.", GetClassDescriptor = () => Ultima.Metadata.WebService.StaticClassDescriptor
					}
				};
				
				// The lookup columns are ID and Name, each with its own resource caption key.
				d.LookupProperties = new List<LookupPropertyDescriptor>()
				{
					new LookupPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Lookup__ID"), Comments = null }
					,new LookupPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Lookup__Name"), Comments = null }
				};
				
				return d;
			}
		}
		
		/// <summary>
		/// This is exported under the "DescriptorLocator" contract, so the composition container
		/// can reach it even though it is private. It returns a descriptor only for the ID 208 and
		/// null otherwise.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 208: 
				{
					DictionaryDescriptor d = new DictionaryDescriptor();
				// This body assigns the same values as StaticClassDescriptor, so any change to one
				// builder has to be repeated in the other to keep both callers seeing the same
				// metadata.
				d.ID = 208;
				d.Name = "WebServiceParameter";
				d.Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter");
				d.Type = typeof(Ultima.Metadata.WebServiceParameter);
				d.ImplementedInterfaces = new List<string>(new string[] { "IDictionaryRecord" });
				d.TableName = "KERNEL.WEB_SERVICE_PARAMS";
				d.MapObjectName = "KERNEL.VWEB_SERVICE_PARAMS";
				d.SequenceName = "KERNEL.OBJECTS_SEQ";
				d.Comments = @"Web service parameters.";
				d.Guid = new Guid("a236d07c-c4f2-41fb-4b55-0fdf674dede1");
				d.DisplayFormat = ValueDisplayFormat;
				d.IsCached = false;
				d.IsSmall = false;
				d.TransparentTranslation = false;
				d.NotificationEnabled = true;
				d.DefaultSearchProperty = namePropertyName;
				d.ParentProperty = "";
				d.FilterProperties = new List<string>() { idPropertyName, webServiceIDPropertyName, namePropertyName, typePropertyName, attributesPropertyName, isArrayPropertyName, isResponsePropertyName, parentIDPropertyName, devCommentsPropertyName };
				d.IconName = null;
				d.LargeIconName = null;
				d.Icon = null;
				d.LargeIcon = null;
				d.IsKernel = true;
				
				d.Properties = new List<DictionaryPropertyDescriptor>()
				{
					new DictionaryPropertyDescriptor() {
						ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_ID"), 
						Type = PropertyTypes.Int32, ColumnName = idPropertyName, 
						DefaultValue = "", Comments = @"Identity.", StringSize = 0, 
						IsRequired = true, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = webServiceIDPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_WebServiceID"), 
						Type = PropertyTypes.Int32, ColumnName = "WEB_SVC_OBJ_ID", 
						DefaultValue = "-1", Comments = @"Web service identity.", StringSize = 0, 
						IsRequired = true, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Name"), 
						Type = PropertyTypes.String, ColumnName = "NAME", 
						DefaultValue = "", Comments = @"Name.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = typePropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Type"), 
						Type = PropertyTypes.String, ColumnName = "TYPE", 
						DefaultValue = "", Comments = @"Type.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = attributesPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Attributes"), 
						Type = PropertyTypes.String, ColumnName = "ATTRIBUTES", 
						DefaultValue = "", Comments = @"Attributes.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = isArrayPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_IsArray"), 
						Type = PropertyTypes.Boolean, ColumnName = "IS_ARRAY", 
						DefaultValue = "false", Comments = @"Is array.", StringSize = 0, 
						IsRequired = true, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = isResponsePropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_IsResponse"), 
						Type = PropertyTypes.Boolean, ColumnName = "IS_RESPONSE", 
						DefaultValue = "false", Comments = @"Is response.", StringSize = 0, 
						IsRequired = true, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = parentIDPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_ParentID"), 
						Type = PropertyTypes.Int32, ColumnName = "PARENT_ID", 
						DefaultValue = "", Comments = @"Parent ID.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
					,new DictionaryPropertyDescriptor() {
						ID = 0, Name = devCommentsPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_DevComments"), 
						Type = PropertyTypes.String, ColumnName = "DEV_COMMENT", 
						DefaultValue = "", Comments = @"Developer's comments.", StringSize = 0, 
						IsRequired = false, IsTranslatable = false 
					}
				};
				
				d.References = new List<DictionaryReferenceDescriptor>()
				{
					new DictionaryReferenceDescriptor() {
						ID = 0, Name = "WebService", Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_WebService"), 
						Type = "WebService", ThisKey = webServiceIDPropertyName, 
						Comments = @"Web service.", GetClassDescriptor = () => Ultima.Metadata.WebService.StaticClassDescriptor
					}
				};
				
				d.LookupProperties = new List<LookupPropertyDescriptor>()
				{
					new LookupPropertyDescriptor() { ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Lookup__ID"), Comments = null }
					,new LookupPropertyDescriptor() { ID = 0, Name = namePropertyName, Caption = ResourceHelper.GetString(typeof(WebServiceParameter).Assembly, @"Ultima.Metadata.Classes.Resources", "WebServiceParameter_Lookup__Name"), Comments = null }
				};
				
				return d;
				}
			}
			// Every ID other than 208 reaches this line and yields null instead of throwing.
			return null;
		}
		/// <summary>
		/// ValueDisplayFormat, "{Name}", is formatted against this instance, so the result shows
		/// the parameter's Name.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				// A FormatException is written to the trace and turned into an explanatory string,
				// so ToString itself does not throw for that exception.
				Trace.WriteLine(ex.ToString());
				return "WebServiceParameter.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		
		/// <summary>
		/// The store is created on first access and then reused. It routes reads and writes to
		/// GetLinkTable and SetLinkTable.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}
		/// <summary>
		/// This class declares no link tables, so any name falls to the default branch and throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			switch (linkTableName)
			{
				default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		
		/// <summary>
		/// As with SetLinkTable, every name is rejected, so reading any key from LinkTables throws.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			switch (linkTableName)
			{
				default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		
		/// <summary>
		/// The dictionary-list store is created on first access in the same way and delegates to
		/// GetDictionaryTable and SetDictionaryTable.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}
		/// <summary>
		/// No dictionary lists are declared, so every name throws ArgumentOutOfRangeException.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		/// <summary>
		/// Every lookup through DictionaryLists ends here and throws for any name.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		
		/// <summary>
		/// Both stores are excluded from serialization. After deserialization they are null and are
		/// rebuilt on the next access to LinkTables or DictionaryLists.
		/// </summary>
		[NonSerialized]
		private KeyValueStore<string, ILinkTable> linkTableStore;
		[NonSerialized]
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
	}
}
