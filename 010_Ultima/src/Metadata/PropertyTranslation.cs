/*
 * Holds one row of the KERNEL.PROP_TRANSLATIONS table through LINQ to SQL mapping attributes. The
 * row is keyed by three Int64 columns, object, language and value, and carries two nullable string
 * columns. Each column lives in an EditableValue wrapper that all property access, change
 * tracking, edit methods and serialization go through. Setters raise PropertyChanging before a
 * write and PropertyChanged after it. Accept, reject and edit calls fan out to the five wrappers
 * in the same column order. A static descriptor, exported to MEF, describes the same columns to
 * metadata consumers.
 */
namespace Ultima.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Runtime.Serialization;
	using Ultima;
	using Ultima.EditableObjects;
	using Ultima.ClassDescriptors;
	using Ultima.Localization;


	/// <summary>
	/// Property translations.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(PropertyTranslation), "Ultima.Metadata.Classes.Resources", "PropertyTranslation")]
	[global::System.Data.Linq.Mapping.Table(Name = "KERNEL.PROP_TRANSLATIONS")]
	public class PropertyTranslation :
		IEntity,
		ISerializable,
		ICloneable,
		IRevertibleChangeTracking,
		IChangeTracking,
		IEditableObject,
		INotifyPropertyChanging,
		INotifyPropertyChanged,
		IEquatable<PropertyTranslation>
	{
		/// <summary>
		/// The five name constants are shared by the cached event arguments, the name-based
		/// switches and the descriptor's filter list. Renaming a property means changing its
		/// constant too, or name-based access will throw.
		/// </summary>
		private const string objectIDPropertyName = "ObjectID";
		private const string languageIDPropertyName = "LanguageID";
		private const string valueIDPropertyName = "ValueID";
		private const string stringValuePropertyName = "StringValue";
		private const string textValuePropertyName = "TextValue";

		/// <summary>
		/// Placeholders are property names inside braces. ToString passes this string and the
		/// instance to FormatWith, and a placeholder that matches no property ends in ToString's
		/// FormatException branch.
		/// </summary>
		public const string ValueDisplayFormat = "{LanguageID}, {ObjectID}, {StringValue}, {TextValue}, {ValueID}";

		/// <summary>
		/// Wrapper holding the ObjectID value along with its change and edit state. The getter,
		/// setter, IsObjectIDChanged, the edit methods and serialization all go through this one
		/// field.
		/// </summary>
		private EditableValue<Int64> objectIDValue;
		/// <summary>
		/// ObjectID is one of three primary-key columns, with LANG_ID and VALUE_ID. A row is
		/// therefore identified by the combination of all three, not by any one of them alone.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="OBJECT_ID", CanBeNull=false, IsPrimaryKey=true)]
		[LocalizedDisplayName(typeof(PropertyTranslation), "Ultima.Metadata.Classes.Resources", "PropertyTranslation_ObjectID")]
		[Browsable(true)]
		public Int64 ObjectID
		{
			get
			{
				return this.objectIDValue.Value;
			}
			set
			{
				// Events fire only when the wrapper reports that the new value differs. Assigning
				// the current value again raises neither PropertyChanging nor PropertyChanged.
				if (this.objectIDValue.NotEqualsTo(value))
				{
					// Changing is raised before the write, so handlers still read the old value
					// through the getter. Changed follows the write, so they then read the new
					// one.
					this.OnPropertyChanging(objectIDPropertyChangingArgs);
					this.objectIDValue.Value = value;
					this.OnPropertyChanged(objectIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Same wrapper-and-event pattern as ObjectID, here for the LANG_ID key column.
		/// </summary>
		private EditableValue<Int64> languageIDValue;
		[LocalizedDisplayName(typeof(PropertyTranslation), "Ultima.Metadata.Classes.Resources", "PropertyTranslation_LanguageID")]
		[global::System.Data.Linq.Mapping.Column(Name="LANG_ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)]
		public Int64 LanguageID
		{
			get
			{
				return this.languageIDValue.Value;
			}
			set
			{
				if (this.languageIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(languageIDPropertyChangingArgs);
					this.languageIDValue.Value = value;
					this.OnPropertyChanged(languageIDPropertyChangedArgs);
				}
			}
		}
		
		private EditableValue<Int64> valueIDValue;
		[global::System.Data.Linq.Mapping.Column(Name="VALUE_ID", CanBeNull=false, IsPrimaryKey=true)]
		[LocalizedDisplayName(typeof(PropertyTranslation), "Ultima.Metadata.Classes.Resources", "PropertyTranslation_ValueID")]
		[Browsable(true)]
		public Int64 ValueID
		{
			get
			{
				return this.valueIDValue.Value;
			}
			set
			{
				if (this.valueIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(valueIDPropertyChangingArgs);
					this.valueIDValue.Value = value;
					this.OnPropertyChanged(valueIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// STRING_VALUE and CLOB_VALUE are the two nullable columns. Both map to string here, and
		/// null is a legal value for either.
		/// </summary>
		private EditableValue<string> stringValueValue;
		[LocalizedDisplayName(typeof(PropertyTranslation), "Ultima.Metadata.Classes.Resources", "PropertyTranslation_StringValue")]
		[global::System.Data.Linq.Mapping.Column(Name="STRING_VALUE", CanBeNull=true)]
		[Browsable(true)]
		public string StringValue
		{
			get
			{
				return this.stringValueValue.Value;
			}
			set
			{
				if (this.stringValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(stringValuePropertyChangingArgs);
					this.stringValueValue.Value = value;
					this.OnPropertyChanged(stringValuePropertyChangedArgs);
				}
			}
		}
		
		private EditableValue<string> textValueValue;
		[LocalizedDisplayName(typeof(PropertyTranslation), "Ultima.Metadata.Classes.Resources", "PropertyTranslation_TextValue")]
		[global::System.Data.Linq.Mapping.Column(Name="CLOB_VALUE", CanBeNull=true)]
		[Browsable(true)]
		public string TextValue
		{
			get
			{
				return this.textValueValue.Value;
			}
			set
			{
				if (this.textValueValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(textValuePropertyChangingArgs);
					this.textValueValue.Value = value;
					this.OnPropertyChanged(textValuePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Per-column change flags read straight from each wrapper. IsChanged ORs all five, and
		/// IsPropertyChanged picks one by name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsObjectIDChanged
		{
			get
			{
				return this.objectIDValue.IsChanged;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsLanguageIDChanged
		{
			get
			{
				return this.languageIDValue.IsChanged;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsValueIDChanged
		{
			get
			{
				return this.valueIDValue.IsChanged;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsStringValueChanged
		{
			get
			{
				return this.stringValueValue.IsChanged;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTextValueChanged
		{
			get
			{
				return this.textValueValue.IsChanged;
			}
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public PropertyTranslation()
		{
			// Every wrapper must be created here, because all getters, setters and edit methods
			// dereference these fields without a null check.
			this.objectIDValue = new EditableValue<Int64>();
			this.languageIDValue = new EditableValue<Int64>();
			this.valueIDValue = new EditableValue<Int64>();
			this.stringValueValue = new EditableValue<string>();
			this.textValueValue = new EditableValue<string>();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="other">
		/// Another instance of <see cref="PropertyTranslation"/> to copy.
		/// </param>
		public PropertyTranslation(PropertyTranslation other) : this()
		{
			// A null source keeps the fresh wrappers from the chained default constructor, giving
			// an empty entity instead of an exception.
			if (other != null)
			{
				// Each wrapper is rebuilt from the source's wrapper, so copy and source hold
				// separate wrapper objects. Only these five fields are copied: Saved and
				// Initialized stay false, and the new instance starts with no event subscribers.
				this.objectIDValue = new EditableValue<Int64>(other.objectIDValue);
				this.languageIDValue = new EditableValue<Int64>(other.languageIDValue);
				this.valueIDValue = new EditableValue<Int64>(other.valueIDValue);
				this.stringValueValue = new EditableValue<string>(other.stringValueValue);
				this.textValueValue = new EditableValue<string>(other.textValueValue);
			}
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected PropertyTranslation(SerializationInfo info, StreamingContext context)
		{
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// Each wrapper receives the same SerializationInfo with a distinct additional-context
			// index, 0 for ObjectID up to 4 for TextValue. Changing an index or the order on only
			// one side would hand a wrapper another field's data.
			this.objectIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			this.languageIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 1));
			this.valueIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));
			this.stringValueValue = new EditableValue<string>(info, new StreamingContext(context.State, 3));
			this.textValueValue = new EditableValue<string>(info, new StreamingContext(context.State, 4));
		}

		/// <summary>
		/// Serialization method.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the two flags first, then lets each wrapper add its own entries under its
			// index. The keys and indexes mirror the serialization constructor.
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			this.objectIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			this.languageIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			this.valueIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			this.stringValueValue.GetObjectData(info, new StreamingContext(context.State, 3));
			this.textValueValue.GetObjectData(info, new StreamingContext(context.State, 4));
		}
		
		/// <summary>
		/// Copy method.
		/// </summary>
		object ICloneable.Clone()
		{
			// Clone goes through the copy constructor, so it copies the same things: the five
			// wrappers, but not the flags or the subscribers.
			return new PropertyTranslation(this);
		}

		/// <summary>
		/// Rejects all changes to an instance of the <see cref="PropertyTranslation"/> class since the object was created, deserialized, BeginEdit was called or AcceptChanges was called..
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, the method returns without raising events. Otherwise a
			// single changing/changed pair with a null property name brackets the five resets,
			// which by the INotifyPropertyChanged convention tells listeners every property may
			// have changed.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.objectIDValue.RejectChanges();
				this.languageIDValue.RejectChanges();
				this.valueIDValue.RejectChanges();
				this.stringValueValue.RejectChanges();
				this.textValueValue.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accepts all changes to an instance of the <see cref="PropertyTranslation"/> class since the object was created, deserialized, BeginEdit was called or AcceptChanges was called..
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same guard and single all-properties notification as RejectChanges. Here, though,
			// each wrapper is told to accept its current value instead of dropping it.
			if (this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.objectIDValue.AcceptChanges();
				this.languageIDValue.AcceptChanges();
				this.valueIDValue.AcceptChanges();
				this.stringValueValue.AcceptChanges();
				this.textValueValue.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// True as soon as any one of the five wrappers reports a change; short-circuiting
				// stops at the first changed column.
				return this.objectIDValue.IsChanged
					|| this.languageIDValue.IsChanged
					|| this.valueIDValue.IsChanged
					|| this.stringValueValue.IsChanged
					|| this.textValueValue.IsChanged
					;
			}
		}

		/// <summary>
		/// Starts tracking changes to an instance of the <see cref="PropertyTranslation"/> class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit methods only forward to each wrapper in column order and raise no events.
			// The entity keeps no edit state of its own, so nested or mismatched calls behave
			// however the wrappers handle them.
			this.objectIDValue.BeginEdit();
			this.languageIDValue.BeginEdit();
			this.valueIDValue.BeginEdit();
			this.stringValueValue.BeginEdit();
			this.textValueValue.BeginEdit();
		}

		/// <summary>
		/// Stops tracking changes to an instance of the <see cref="PropertyTranslation"/> class and throws away any changes that were made since the last call to BeginEdit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Unlike RejectChanges, this raises no PropertyChanging or PropertyChanged, so bound
			// listeners are not told about restored values by this method.
			this.objectIDValue.CancelEdit();
			this.languageIDValue.CancelEdit();
			this.valueIDValue.CancelEdit();
			this.stringValueValue.CancelEdit();
			this.textValueValue.CancelEdit();
		}

		/// <summary>
		/// Stops tracking changes to an instance of the <see cref="PropertyTranslation"/> class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			this.objectIDValue.EndEdit();
			this.languageIDValue.EndEdit();
			this.valueIDValue.EndEdit();
			this.stringValueValue.EndEdit();
			this.textValueValue.EndEdit();
		}
		
		/// <summary>
		/// Triggers when a property value is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// With no subscribers, the null check skips the call. Handlers run synchronously on the
		/// caller's thread before the setter returns.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, args);
			}
		}
		
		/// <summary>
		/// Each argument object is created once per type and reused for every notification, so all
		/// handlers receive these shared instances.
		/// </summary>
		private static PropertyChangingEventArgs objectIDPropertyChangingArgs = new PropertyChangingEventArgs(PropertyTranslation.objectIDPropertyName);
		private static PropertyChangedEventArgs objectIDPropertyChangedArgs = new PropertyChangedEventArgs(PropertyTranslation.objectIDPropertyName);
		private static PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs(PropertyTranslation.languageIDPropertyName);
		private static PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs(PropertyTranslation.languageIDPropertyName);
		private static PropertyChangingEventArgs valueIDPropertyChangingArgs = new PropertyChangingEventArgs(PropertyTranslation.valueIDPropertyName);
		private static PropertyChangedEventArgs valueIDPropertyChangedArgs = new PropertyChangedEventArgs(PropertyTranslation.valueIDPropertyName);
		private static PropertyChangingEventArgs stringValuePropertyChangingArgs = new PropertyChangingEventArgs(PropertyTranslation.stringValuePropertyName);
		private static PropertyChangedEventArgs stringValuePropertyChangedArgs = new PropertyChangedEventArgs(PropertyTranslation.stringValuePropertyName);
		private static PropertyChangingEventArgs textValuePropertyChangingArgs = new PropertyChangingEventArgs(PropertyTranslation.textValuePropertyName);
		private static PropertyChangedEventArgs textValuePropertyChangedArgs = new PropertyChangedEventArgs(PropertyTranslation.textValuePropertyName);
		
		/// <summary>
		/// A null property name is the conventional signal that all properties changed;
		/// RejectChanges and AcceptChanges raise these.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		
		/// <summary>
		/// Triggers when a property value is changing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, args);
			}
		}
		
		/// <summary>
		/// Read and written through Saved and stored under key S during serialization. The class
		/// itself assigns it only there and in the serialization constructor.
		/// </summary>
		private bool saved;

		/// <summary>
		/// Gets or sets whether the entity has been saved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			get
			{
				return this.saved;
			}
			set
			{
				this.saved = value;
			}
		}
		
		private bool initialized;
		/// <summary>
		/// Gets or sets whether the entity has been fully initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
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
		
		/// <summary>
		/// Name-based access using the exact names held in the constants. An unknown or null name
		/// throws ArgumentOutOfRangeException from the helper methods.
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

		/// <summary>
		/// Case-sensitive string switch over the five names, where null or unknown names fall to
		/// default and throw. For example, "objectid" throws while "ObjectID" returns
		/// IsObjectIDChanged.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case objectIDPropertyName:
					return this.IsObjectIDChanged;
				case languageIDPropertyName:
					return this.IsLanguageIDChanged;
				case valueIDPropertyName:
					return this.IsValueIDChanged;
				case stringValuePropertyName:
					return this.IsStringValueChanged;
				case textValuePropertyName:
					return this.IsTextValueChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Returns the wrapped value boxed: Int64 for the three key columns, and string, possibly
		/// null, for the two value columns.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case objectIDPropertyName:
					return this.objectIDValue.Value;
				case languageIDPropertyName:
					return this.languageIDValue.Value;
				case valueIDPropertyName:
					return this.valueIDValue.Value;
				case stringValuePropertyName:
					return this.stringValueValue.Value;
				case textValuePropertyName:
					return this.textValueValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes the wrapper directly instead of going through the public setter, so this path
		/// performs no NotEqualsTo check and raises no PropertyChanging or PropertyChanged events.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case objectIDPropertyName:
					// Unboxing needs an exact Int64. A boxed int 5 throws InvalidCastException and
					// null throws NullReferenceException, so callers must pass a long such as 5L.
					this.objectIDValue.Value = (Int64)value;
					break;
				case languageIDPropertyName:
					this.languageIDValue.Value = (Int64)value;
					break;
				case valueIDPropertyName:
					this.valueIDValue.Value = (Int64)value;
					break;
				case stringValuePropertyName:
					// Null is accepted for the string columns, but any non-string object throws
					// InvalidCastException.
					this.stringValueValue.Value = (string)value;
					break;
				case textValuePropertyName:
					this.textValueValue.Value = (string)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		public override bool Equals(object other)
		{
			// The as-cast turns null, or any object that is not a PropertyTranslation, into null,
			// which the typed overload answers with false.
			return this.Equals(other as PropertyTranslation);
		}
		
		public bool Equals(PropertyTranslation other)
		{
			// Compares all five columns, not only the three key columns. It delegates to each
			// wrapper's Equals and returns false at the first mismatch.
			if (other == null)
			{
				return false;
			}
			else if (!other.objectIDValue.Equals(this.objectIDValue))
			{
				return false;
			}
			else if (!other.languageIDValue.Equals(this.languageIDValue))
			{
				return false;
			}
			else if (!other.valueIDValue.Equals(this.valueIDValue))
			{
				return false;
			}
			else if (!other.stringValueValue.Equals(this.stringValueValue))
			{
				return false;
			}
			else if (!other.textValueValue.Equals(this.textValueValue))
			{
				return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// XOR of a fixed seed with the hashes of the same five wrappers that Equals
				// compares, so the hash draws on exactly the fields that decide equality.
				return 19088743
					^ this.objectIDValue.GetHashCode()
					^ this.languageIDValue.GetHashCode()
					^ this.valueIDValue.GetHashCode()
					^ this.stringValueValue.GetHashCode()
					^ this.textValueValue.GetHashCode()
					;
			}
		}
		
		/// <summary>
		/// Gets the associated class descriptor.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			// A new ClassDescriptor and new descriptor lists are built on every read, and the
			// captions are fetched from the resource set each time. The Export attribute publishes
			// this property to MEF under the contract name AllDescriptors.
			get
			{
				// TableName and MapObjectName repeat the Table attribute's name, and
				// FilterProperties lists the five name constants. A renamed column must be updated
				// here, in the attributes and in the constants together.
				ClassDescriptor classDescriptor =
					new ClassDescriptor()
					{
						Name = "PropertyTranslation", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation"), 
						Type = typeof(PropertyTranslation), 
						ImplementedInterfaces = new List<string>(), 
						TableName = "KERNEL.PROP_TRANSLATIONS", 
						MapObjectName = "KERNEL.PROP_TRANSLATIONS", 
						Comments = "Property translations.",
						Guid = new Guid("c4233d83-7644-9fae-a307-878c18455ca6"), 
						DisplayFormat = PropertyTranslation.ValueDisplayFormat, 
						FilterProperties = new List<string>()
						{
							objectIDPropertyName, 
							languageIDPropertyName, 
							valueIDPropertyName, 
							stringValuePropertyName, 
							textValuePropertyName 
						}, 
						IsKernel = true, 
						IconName = null, 
						LargeIconName = null, 
						Icon = null, 
						LargeIcon = null
					};
				
				// Scalar descriptors are added in column order. IsPrimaryKey and IsRequired mirror
				// the Column attributes: the three Integer columns are required keys, and the two
				// value columns are neither.
				List<ScalarPropertyDescriptor> propertyDescriptors0 = new List<ScalarPropertyDescriptor>();
				
				ScalarPropertyDescriptor objectIDDescriptor =
					new ScalarPropertyDescriptor()
					{
						Name = "ObjectID", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_ObjectID"), 
						Type = PropertyTypes.Integer, 
						ColumnName = "OBJECT_ID", 
						DefaultValue = string.Empty, 
						Comments = "Translated property identity.",
						StringSize = 0, 
						IsRequired = true, 
						IsPrimaryKey = true
					};
				
				propertyDescriptors0.Add(objectIDDescriptor);
				
				ScalarPropertyDescriptor languageIDDescriptor =
					new ScalarPropertyDescriptor()
					{
						Name = "LanguageID", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_LanguageID"), 
						Type = PropertyTypes.Integer, 
						ColumnName = "LANG_ID", 
						DefaultValue = string.Empty, 
						Comments = "Language identity.",
						StringSize = 0, 
						IsRequired = true, 
						IsPrimaryKey = true
					};
				
				propertyDescriptors0.Add(languageIDDescriptor);
				
				ScalarPropertyDescriptor valueIDDescriptor =
					new ScalarPropertyDescriptor()
					{
						Name = "ValueID", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_ValueID"), 
						Type = PropertyTypes.Integer, 
						ColumnName = "VALUE_ID", 
						DefaultValue = string.Empty, 
						Comments = "Translated record identity.",
						StringSize = 0, 
						IsRequired = true, 
						IsPrimaryKey = true
					};
				
				propertyDescriptors0.Add(valueIDDescriptor);
				
				// StringValue and TextValue differ in the descriptor type, String versus Text, as
				// well as in column name and comment text.
				ScalarPropertyDescriptor stringValueDescriptor =
					new ScalarPropertyDescriptor()
					{
						Name = "StringValue", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_StringValue"), 
						Type = PropertyTypes.String, 
						ColumnName = "STRING_VALUE", 
						DefaultValue = string.Empty, 
						Comments = "Translated value (string).",
						StringSize = 0, 
						IsRequired = false, 
						IsPrimaryKey = false
					};
				
				propertyDescriptors0.Add(stringValueDescriptor);
				
				ScalarPropertyDescriptor textValueDescriptor =
					new ScalarPropertyDescriptor()
					{
						Name = "TextValue", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_TextValue"), 
						Type = PropertyTypes.Text, 
						ColumnName = "CLOB_VALUE", 
						DefaultValue = string.Empty, 
						Comments = "Translated value (text).",
						StringSize = 0, 
						IsRequired = false, 
						IsPrimaryKey = false
					};
				
				propertyDescriptors0.Add(textValueDescriptor);
				
				classDescriptor.Properties = propertyDescriptors0;
				
				// One lookup descriptor per column, each with ID 0 and a caption key formed from
				// PropertyTranslation_Lookup__ plus the property name.
				List<LookupPropertyDescriptor> lookupPropertyDescriptors0 = new List<LookupPropertyDescriptor>();
				
				LookupPropertyDescriptor objectIDLookupDescriptor =
					new LookupPropertyDescriptor()
					{
						ID = 0, 
						Name = "ObjectID", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_Lookup__ObjectID"), 
						Comments = null
					};
				
				lookupPropertyDescriptors0.Add(objectIDLookupDescriptor);
				
				LookupPropertyDescriptor languageIDLookupDescriptor =
					new LookupPropertyDescriptor()
					{
						ID = 0, 
						Name = "LanguageID", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_Lookup__LanguageID"), 
						Comments = null
					};
				
				lookupPropertyDescriptors0.Add(languageIDLookupDescriptor);
				
				LookupPropertyDescriptor valueIDLookupDescriptor =
					new LookupPropertyDescriptor()
					{
						ID = 0, 
						Name = "ValueID", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_Lookup__ValueID"), 
						Comments = null
					};
				
				lookupPropertyDescriptors0.Add(valueIDLookupDescriptor);
				
				LookupPropertyDescriptor stringValueLookupDescriptor =
					new LookupPropertyDescriptor()
					{
						ID = 0, 
						Name = "StringValue", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_Lookup__StringValue"), 
						Comments = null
					};
				
				lookupPropertyDescriptors0.Add(stringValueLookupDescriptor);
				
				LookupPropertyDescriptor textValueLookupDescriptor =
					new LookupPropertyDescriptor()
					{
						ID = 0, 
						Name = "TextValue", 
						Caption = ResourceHelper.GetString(typeof(PropertyTranslation).Assembly, "Ultima.Metadata.Classes.Resources", "PropertyTranslation_Lookup__TextValue"), 
						Comments = null
					};
				
				lookupPropertyDescriptors0.Add(textValueLookupDescriptor);
				
				classDescriptor.LookupProperties = lookupPropertyDescriptors0;
				
				return classDescriptor;
			}
		}
		/// <summary>
		/// Gets the associated class descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Delegates to the static getter, so each access yields a freshly built descriptor
				// rather than a shared one.
				return PropertyTranslation.StaticClassDescriptor;
			}
		}
		
		#region [ ToString() ]
		
		/// <summary>
		/// Gets a string representation of the instance.
		/// </summary>
		/// <returns>
		/// A string representation of the instance.
		/// </returns>
		public override string ToString()
		{
			// FormatWith receives the format and the instance. Only FormatException is caught: the
			// error is written to trace output and a message string is returned, so ToString does
			// not throw for that exception.
			try
			{
				return PropertyTranslation.ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "PropertyTranslation.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		
		#endregion
	}
	
}
