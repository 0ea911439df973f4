/*
 * Defines a change-tracked record for a print form sub-template: an ID, the owning print form's
 * ID, a name and a binary data blob, together with a descriptor that maps them to database
 * columns. Each of the four values sits in its own EditableValue wrapper. The public setters, edit
 * methods, accept/reject methods, serialization, cloning and equality all go through those four
 * wrappers in the same fixed order. PropertyChanging and PropertyChanged are raised around setter
 * writes and bulk accept/reject. The PrintForm reference and the saved/initialized flags live
 * outside the wrappers, so change tracking, equality and cloning ignore them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;

using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Runtime.Serialization;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
	#region Print form sub-template metadata class

	/// <summary>
	/// Print form sub-template metadata class.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.VPF_SUB_TEMPLATES"), LocalizedDisplayName(typeof(PrintFormSubTemplate), "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate")]
	public class PrintFormSubTemplate : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<PrintFormSubTemplate>
	{		
		/// <summary>
		/// Cached per-property event args, shared by all instances, so that a setter does not
		/// allocate a new args object on every change. They can name constants declared further
		/// down because const values are fixed at compile time.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);		
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);		
		private static PropertyChangingEventArgs printFormIDPropertyChangingArgs = new PropertyChangingEventArgs(printFormIDPropertyName);		
		private static PropertyChangedEventArgs printFormIDPropertyChangedArgs = new PropertyChangedEventArgs(printFormIDPropertyName);		
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);		
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);		
		private static PropertyChangingEventArgs dataPropertyChangingArgs = new PropertyChangingEventArgs(dataPropertyName);		
		private static PropertyChangedEventArgs dataPropertyChangedArgs = new PropertyChangedEventArgs(dataPropertyName);
		
		/// <summary>
		/// A null property name is the standard way to tell binding listeners that every property
		/// may have changed. RejectChanges and AcceptChanges raise these.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// Identity.
		/// </summary>	
		private const string idPropertyName = "ID";
		
		/// <summary>
		/// Print form identity.
		/// </summary>	
		private const string printFormIDPropertyName = "PrintFormID";
		
		/// <summary>
		/// Name.
		/// </summary>	
		private const string namePropertyName = "Name";
		
		/// <summary>
		/// Data.
		/// </summary>	
		private const string dataPropertyName = "Data";
		
		/// <summary>
		/// The display format references all properties that it should include in displayname translation.
		/// </summary>
		public const string ValueDisplayFormat = @"{Name}";		

		/// <summary>
		/// One wrapper per persisted column; the wrapper holds the value and its change state.
		/// Every state-management method below must touch all four, so a new column means adding a
		/// wrapper here and in each of those methods.
		/// </summary>
		private EditableValue<Int64> idValue;
		private EditableValue<Int64> printFormIDValue;
		private EditableValue<String> nameValue;
		private EditableValue<Byte[]> dataValue;
		
		#region Public Properties

		/// <summary>
		/// Identity.
		/// </summary>
		[ColumnAttribute(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[LocalizedDisplayName(typeof(PrintFormSubTemplate), "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_ID")]
		[Browsable(true)]
		public Int64 ID
		{
			get	{
				return idValue.Value;
			}			
			set{				
				// Events are raised only when the wrapper reports a different value. The order is
				// Changing, then the store, then Changed, so Changing handlers still read the old
				// value. Assigning the current value is a no-op and raises nothing.
				if (idValue.NotEqualsTo(value)) {
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);				
				}
			}
		}

		/// <summary>
		/// Print form identity.
		/// </summary>
		[ColumnAttribute(Name="PRINT_FORM_OBJ_ID", CanBeNull=false)]
		[LocalizedDisplayName(typeof(PrintFormSubTemplate), "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_PrintFormID")]
		[Browsable(true)]
		public Int64 PrintFormID
		{
			get	{
				return printFormIDValue.Value;
			}			
			set{				
				if (printFormIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(printFormIDPropertyChangingArgs);
					printFormIDValue.Value = value;
					OnPropertyChanged(printFormIDPropertyChangedArgs);				
				}
			}
		}

		/// <summary>
		/// Name.
		/// </summary>
		[ColumnAttribute(Name="NAME", CanBeNull=false)]
		[LocalizedDisplayName(typeof(PrintFormSubTemplate), "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_Name")]
		[Browsable(true)]
		public String Name
		{
			get	{
				return nameValue.Value;
			}			
			set{				
				if (nameValue.NotEqualsTo(value)) {
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);				
				}
			}
		}

		/// <summary>
		/// Data.
		/// </summary>
		[ColumnAttribute(Name="DATA", CanBeNull=false)]
		[LocalizedDisplayName(typeof(PrintFormSubTemplate), "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_Data")]
		[Browsable(true)]
		public Byte[] Data
		{
			get	{
				return dataValue.Value;
			}			
			set{				
				if (dataValue.NotEqualsTo(value)) {
					OnPropertyChanging(dataPropertyChangingArgs);
					dataValue.Value = value;
					OnPropertyChanged(dataPropertyChangedArgs);				
				}
			}
		}		
		#endregion

		#region Public Properties

		/// <summary>
		/// Print form.
		/// </summary>
		[Association(IsForeignKey=true, ThisKey="PrintFormID", OtherKey="ID")]
		[LocalizedDisplayName(typeof(PrintFormSubTemplate), "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_PrintForm")]
		public PrintForm PrintForm
		{
			// A plain reference with no events and no change tracking. Assigning it does not
			// update PrintFormID, and IsChanged and Equals never consider it.
			get => printForm; set => printForm = value;
		}

			#endregion

		#region Change flags
		
		/// <summary>
		/// True if Identity was changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged
		{
			get	{
				return idValue.IsChanged;
			}
		}
		/// <summary>
		/// True if Print form identity was changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPrintFormIDChanged
		{
			get	{
				return printFormIDValue.IsChanged;
			}
		}
		/// <summary>
		/// True if Name was changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged
		{
			get	{
				return nameValue.IsChanged;
			}
		}
		/// <summary>
		/// True if Data was changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDataChanged
		{
			get	{
				return dataValue.IsChanged;
			}
		}		
		#endregion
		
		#region Construction

		/// <summary>
		/// Initializes a new instance of the PrintFormSubTemplate class.
		/// </summary>
		public PrintFormSubTemplate()
		{
			// These defaults are the state of a new, unsaved record.
			idValue = new EditableValue<Int64>();
			// PrintFormID starts at -1 rather than 0, which matches the "-1" DefaultValue in the
			// descriptor's PrintFormID property.
			printFormIDValue = new EditableValue<Int64>(-1);
			nameValue = new EditableValue<String>();
			dataValue = new EditableValue<Byte[]>();
		}

		/// <summary>
		///  Initializes a new instance of the PrintFormSubTemplate class by copying an existing instance.
		/// </summary>
		/// <param name="other">the other PrintFormSubTemplate object</param>
		public PrintFormSubTemplate(PrintFormSubTemplate other) : this()
		{						
			// A null source leaves the defaults from this(), including PrintFormID -1. Only the
			// four wrappers are copied; PrintForm, saved and initialized keep their defaults in
			// the copy.
			if (other != null) {
				idValue = new EditableValue<Int64>(other.idValue);
				printFormIDValue = new EditableValue<Int64>(other.printFormIDValue);
				nameValue = new EditableValue<String>(other.nameValue);
				dataValue = new EditableValue<Byte[]>(other.dataValue);
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] // for internal use only
		protected PrintFormSubTemplate(SerializationInfo info, StreamingContext context)
		{
			// The keys "S", "I" and "PrintForm" must match the ones written in GetObjectData. This
			// constructor does not chain to this(), so every wrapper has to be assigned here.
			saved = info.GetBoolean("S");
            initialized = info.GetBoolean("I");
					
			// Each wrapper is read with a distinct index, 0 to 3, in the context's additional
			// field. The index for each field must be the same one GetObjectData used, or values
			// would land in the wrong wrappers.
			idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));			
			printFormIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 1));			
			nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 2));			
			dataValue = new EditableValue<Byte[]>(info, new StreamingContext(context.State, 3));

			// The related print form travels with the serialized graph, unlike in the copy
			// constructor.
			PrintForm = (PrintForm) info.GetValue("PrintForm", typeof(PrintForm));
		}

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the PrintFormSubTemplate class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			// Writes the flags first and then the wrappers, each under its own context index. The
			// deserialization constructor reads the same keys and indexes back.
			info.AddValue("S", saved); 
            info.AddValue("I", initialized);
			
			// Indexes 0 to 3 pair with ID, PrintFormID, Name and Data, the same pairing the
			// deserialization constructor uses.
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));			
			printFormIDValue.GetObjectData(info, new StreamingContext(context.State, 1));			
			nameValue.GetObjectData(info, new StreamingContext(context.State, 2));			
			dataValue.GetObjectData(info, new StreamingContext(context.State, 3));

			// A null PrintForm is stored as null, and the constructor reads it back the same way.
			info.AddValue("PrintForm", PrintForm);

		}				
		
		#endregion

		#region Cloning

		/// <summary>
		/// Creates a clone of the PrintFormSubTemplate object.
		/// </summary>
		/// <returns>the new copy of the PrintFormSubTemplate object</returns>
		object ICloneable.Clone()
		{
			// Goes through the copy constructor, so the clone gets new wrappers but no PrintForm
			// reference, and saved and initialized reset to false.
			return new PrintFormSubTemplate(this);
		}		

		#endregion

		#region State Management		

		/// <summary>
		/// Rolls back to the original (last committed) values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{			
			// When nothing is changed, no events fire. Otherwise listeners get one "all
			// properties" notification around the four rollbacks instead of one per field.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				printFormIDValue.RejectChanges();
				nameValue.RejectChanges();
				dataValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accepts the changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Works like RejectChanges but commits the current values as the new baseline.
			// Afterwards IsChanged returns false until a setter or the indexer changes a value.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				printFormIDValue.AcceptChanges();
				nameValue.AcceptChanges();
				dataValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether the current state differs from the last committed state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get {				
				// True if any single wrapper reports a change. This is the guard that
				// AcceptChanges and RejectChanges use.
				return 
					idValue.IsChanged ||
					printFormIDValue.IsChanged ||
					nameValue.IsChanged ||
					dataValue.IsChanged;
			}
		}						

		/// <summary>
		/// Starts tracking the changes to the object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Passes the call to all four wrappers and raises no property events. The matching
			// CancelEdit or EndEdit is also passed to every wrapper, so a session always covers
			// all fields together.
			idValue.BeginEdit();
			printFormIDValue.BeginEdit();
			nameValue.BeginEdit();
			dataValue.BeginEdit();
		}

		/// <summary>
		/// Undoes the last changes to the object.
		/// </summary>	
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Raises no property events, so bound listeners are not told that values reverted
			// here; RejectChanges is the path that notifies them.
			idValue.CancelEdit();
			printFormIDValue.CancelEdit();
			nameValue.CancelEdit();
			dataValue.CancelEdit();
		}

		/// <summary>
		/// Commits the last changes to the object.
		/// </summary>	
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			printFormIDValue.EndEdit();
			nameValue.EndEdit();
			dataValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Backing delegate for the explicit event accessors. Handlers are invoked synchronously by
		/// the helpers below.
		/// </summary>
		PropertyChangedEventHandler propertyChanged;
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged { add { propertyChanged += value; } remove { propertyChanged -= value; } }
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{			
			// With no subscribers the delegate is null, so the check keeps notification from
			// throwing.
			if (propertyChanged != null)
				propertyChanged(this, args);
		}
		#endregion

		#region INotifyPropertyChanging Members

		PropertyChangingEventHandler propertyChanging;
		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging { add { propertyChanging += value; } remove { propertyChanging -= value; } }
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{						
			if(propertyChanging != null)
				propertyChanging(this, args);
		}

		#endregion

		#region IEntity Members

		/// <summary>
		/// Not tracked by the wrappers and not part of equality. It is kept across serialization
		/// under key "S" but reset by cloning.
		/// </summary>
		private bool saved = false;
		/// <summary>
		/// Returns true to indicate that the object is saved in the database.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved { get { return saved; } set { saved = value; } }

		/// <summary>
		/// Reachable only through the IEntity interface. Serialized under key "I" alongside saved.
		/// </summary>
		private bool initialized = false;
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}

		#endregion

		#region IDictionaryRecord Members

		/// <summary>
		/// Generic access by property name. Reads and writes go straight to the wrappers, so
		/// indexer writes skip the NotEqualsTo check and raise no PropertyChanging or
		/// PropertyChanged events.
		/// </summary>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		public bool IsPropertyChanged(string propertyName)
		{
			// The names match case-sensitively against the four constant property names; anything
			// else, including null, throws ArgumentOutOfRangeException.
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case printFormIDPropertyName: return IsPrintFormIDChanged;
				case namePropertyName: return IsNameChanged;
				case dataPropertyName: return IsDataChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{				
				case idPropertyName: return idValue.Value;
				case printFormIDPropertyName: return printFormIDValue.Value;
				case namePropertyName: return nameValue.Value;
				case dataPropertyName: return dataValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{				
				// The casts unbox, so the boxed type must match exactly. For example, this["ID"] =
				// 5 boxes an int and throws InvalidCastException, while 5L works. A null value for
				// ID or PrintFormID throws NullReferenceException during unboxing.
				case idPropertyName: idValue.Value = (Int64) value; break;
				case printFormIDPropertyName: printFormIDValue.Value = (Int64) value; break;
				case namePropertyName: nameValue.Value = (String) value; break;
				case dataPropertyName: dataValue.Value = (Byte[]) value; break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion

		#region IEquatable<PrintFormSubTemplate> Members		

		/// <summary>
		/// Compares the current PrintFormSubTemplate instance with another PrintFormSubTemplate instance and returns an indication of whether they are equal.
		/// </summary>
		/// <param name="other">a PrintFormSubTemplate instance to compare</param>
		/// <returns>true if the instances are equal; otherwise, false</returns>
		public override bool Equals(object other)
		{
			// A non-PrintFormSubTemplate argument becomes null through "as", and the typed
			// overload returns false for it.
			return this.Equals(other as PrintFormSubTemplate);
		}

		/// <summary>
		/// Compares the current PrintFormSubTemplate instance with another PrintFormSubTemplate instance and returns an indication of whether they are equal.
		/// </summary>
		/// <param name="other">a PrintFormSubTemplate instance to compare</param>
		/// <returns>true if the instances are equal; otherwise, false</returns>
		public bool Equals(PrintFormSubTemplate other)
		{
            // A null instance is never equal.
            //
            if (other == null)
            {
                return false;
            }

			// Compares the wrappers, not only their current values, stopping at the first
			// mismatch. PrintForm, saved and initialized play no part.
			if (!other.idValue.Equals(idValue)) {
				return false;
			}
			if (!other.printFormIDValue.Equals(printFormIDValue)) {
				return false;
			}
			if (!other.nameValue.Equals(nameValue)) {
				return false;
			}
			if (!other.dataValue.Equals(dataValue)) {
				return false;
			}
			
			return true;
		}

        /// <summary>
        /// Returns a hash code for a  PrintFormSubTemplate instance.
        /// </summary>
        /// <returns>a hash code</returns>
        public override int GetHashCode()
        {            
			// XORs the four wrapper hashes with a fixed seed, so the field order does not change
			// the result. The hash changes whenever a wrapper's hash does, so an instance whose
			// values change while it is a key in a hashed collection can no longer be found there.
			return 0x01234567 ^ idValue.GetHashCode()
				^ printFormIDValue.GetHashCode()
				^ nameValue.GetHashCode()
				^ dataValue.GetHashCode()
				;
        }				
	
		#endregion
	
		#region IClassDescriptorProvider Members

		/// <summary>
		/// The class descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

		/// <summary>
		/// The static class descriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{								
				// A new descriptor object is built on every call to this getter. The mapped object
				// name matches the Table attribute on the class, while TableName names a separate
				// object and the sequence supplies new IDs. Name is the default search property
				// and is also the only placeholder in DisplayFormat.
				return new DictionaryDescriptor
				{
					ID = 161,
					Name = "PrintFormSubTemplate",
					Caption = ResourceHelper.GetString(typeof(PrintFormSubTemplate).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate"),
					Type = typeof(PrintFormSubTemplate),
					ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
					TableName = "KERNEL.PF_SUB_TEMPLATES",
					MapObjectName = "KERNEL.VPF_SUB_TEMPLATES",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = @"Print form sub-templates.",
					Guid = new Guid("85E455BA-6D5B-C811-D80D-344E476CC40C"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = namePropertyName,
					ParentProperty = String.Empty,
					FilterProperties = new List<string> { idPropertyName, printFormIDPropertyName, namePropertyName },
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
							
					Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							// Every property descriptor uses ID 0 and lists the properties in the
							// same order as the wrappers. ColumnName and DefaultValue here mirror
							// the Column attributes and constructor defaults above, so a change to
							// one should be made to the other.
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormSubTemplate).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_ID"),
							Type = PropertyTypes.Number,
							ColumnName = idPropertyName,
							DefaultValue = String.Empty,
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},						
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = printFormIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormSubTemplate).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_PrintFormID"),
							Type = PropertyTypes.Number,
							ColumnName = "PRINT_FORM_OBJ_ID",
							DefaultValue = "-1",
							Comments = @"Print form identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},						
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = namePropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormSubTemplate).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = String.Empty,
							Comments = @"Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},						
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = dataPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormSubTemplate).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_Data"),
							Type = PropertyTypes.Blob,
							ColumnName = "DATA",
							DefaultValue = String.Empty,
							Comments = @"Data.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},						
					},
							
					References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							// Links this record's PrintFormID to the print form descriptor. The
							// lambda postpones building that descriptor until a caller asks for
							// it, instead of building it inside this getter.
							ID = 0,
							Name = "PrintForm",
							Caption = ResourceHelper.GetString(typeof(PrintFormSubTemplate).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_PrintForm"),
							Type = "PrintForm",
							ThisKey = printFormIDPropertyName,
							Comments = @"Print form.",
							GetClassDescriptor = () => PrintForm.StaticClassDescriptor,
						},
					},
							
					LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							// ID and Name are the two values offered for lookups, each with its
							// own caption resource key.
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormSubTemplate).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_Lookup__ID"),
							Comments = null,						
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = namePropertyName,
							Caption = ResourceHelper.GetString(typeof(PrintFormSubTemplate).Assembly, "Ultima.Metadata.Classes.Resources", "PrintFormSubTemplate_Lookup__Name"),
							Comments = null,						
						},						
					},
				
				};											
			}
		}

		/// <summary>
		/// Exported so that a descriptor can be looked up by numeric ID. It returns null for any ID
		/// it does not own, so a caller can ask each exported locator in turn.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// The single case must stay equal to the ID set in StaticClassDescriptor, or lookups
			// by that ID would miss this class.
			switch (id)
			{
				case 161: return StaticClassDescriptor;
			}
			
			return null;
		}

		#endregion

		#region ToString

		public override string ToString()
		{
			try
			{
				// Fills the "{Name}" display format from this instance. A null Name depends on
				// FormatWith's handling and is not caught here.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				// Only FormatException is caught. It is traced, and its message is returned as the
				// display text instead of being thrown, so ToString stays usable in UI and
				// debugger views.
				Trace.WriteLine(ex.ToString());
				return @"PrintFormSubTemplate.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		#endregion

		#region IDictionaryRecord Members

		private KeyValueStore<string, ILinkTable> linkTableStore;
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// Created on first access and then reused. Its getter and setter are the two methods
			// below, so every lookup or assignment by name throws.
			get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// This record type declares no link tables, so any name is out of range.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			// Lazily created the same way as the link-table store, and again every name is
			// rejected because the record declares no dictionary lists.
			get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		/// <summary>
		/// Backing field for the PrintForm property. It is serialized, but not copied by the copy
		/// constructor and not compared in Equals.
		/// </summary>
		private PrintForm printForm;

		#endregion		
	}

	#endregion
}
