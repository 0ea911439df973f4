/*
 * Describes the DictionaryConstant entity to the metadata layer and holds its five column values.
 * StaticClassDescriptor and GetDescriptorByID each build the same DictionaryDescriptor from
 * scratch, covering table names, property and column mappings, the reference to Dictionary and the
 * lookup columns. The property constants name these columns in the descriptors and in the
 * name-based switches of the other partial. Each column lives in an EditableValue field. The typed
 * setters raise PropertyChanging and PropertyChanged around a write, and the Is…Changed flags read
 * the fields' own change state. ToString and the descriptor's DisplayFormat share one format
 * string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Diagnostics;
using Ultima.ClassDescriptors;
using Ultima.DataAccess;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
	partial class DictionaryConstant
	{
		/// <summary>
		/// These must stay compile-time constants because the other partial uses them as case
		/// labels in IsPropertyChanged, GetPropertyValue and SetPropertyValue; renaming one changes
		/// the descriptor names, the filter list and the event property names together.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string namePropertyName = "Name";
		private const string valuePropertyName = "Value";
		private const string devCommentsPropertyName = "DevComments";
		private const string dictionaryIDPropertyName = "DictionaryID";

		/// <summary>
		/// One cached args instance per property is reused on every setter call, so raising an
		/// event allocates nothing; a pair is needed for each column added.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		private static PropertyChangingEventArgs valuePropertyChangingArgs = new PropertyChangingEventArgs(valuePropertyName);
		private static PropertyChangedEventArgs valuePropertyChangedArgs = new PropertyChangedEventArgs(valuePropertyName);
		private static PropertyChangingEventArgs devCommentsPropertyChangingArgs = new PropertyChangingEventArgs(devCommentsPropertyName);
		private static PropertyChangedEventArgs devCommentsPropertyChangedArgs = new PropertyChangedEventArgs(devCommentsPropertyName);
		private static PropertyChangingEventArgs dictionaryIDPropertyChangingArgs = new PropertyChangingEventArgs(dictionaryIDPropertyName);
		private static PropertyChangedEventArgs dictionaryIDPropertyChangedArgs = new PropertyChangedEventArgs(dictionaryIDPropertyName);

		/// <summary>
		/// A null property name is the INotifyPropertyChanged convention for "all properties";
		/// RejectChanges and AcceptChanges in the other partial raise these around their bulk
		/// updates.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		# region Public static properties, constants and variables

		/// <summary>
		/// Gets the class descriptor of this class. Contains all class related metadata.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Builds a complete new descriptor, including every resource lookup, on each read;
			// nothing is cached, so callers get distinct instances that compare by content only.
			// The "AllDescriptors" export publishes it to composition.
			get
			{
				// TableName and MapObjectName differ, and the class's Table attribute maps to the
				// MapObjectName value, so reads go through that object. DisplayFormat is the same
				// constant ToString uses.
				var descriptor = new DictionaryDescriptor
				{
					ID = 216,
					Name = "DictionaryConstant",
					Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant"),
					Type = typeof (DictionaryConstant),
					ImplementedInterfaces = new List<string>(new[] { "IDictionaryRecord" }),
					TableName = @"KERNEL.DICT_CONSTANTS",
					MapObjectName = @"KERNEL.VDICT_CONSTANTS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = @"Dictionary constants.",
					Guid = new Guid("80c4a32c-ae09-924b-1331-7d3788cb9ddc"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = namePropertyName,
					ParentProperty = "",
					FilterProperties = new List<string>(new[]
					{
						idPropertyName,
						namePropertyName,
						valuePropertyName,
						devCommentsPropertyName,
						dictionaryIDPropertyName
					}),
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null
				};
				// The DefaultValue texts mirror the parameterless constructor in the other
				// partial: Name "Default", Value 1 and DictionaryID -1. Only DevComments has
				// IsRequired false, which matches its CanBeNull = true column.
				descriptor.Properties = new List<DictionaryPropertyDescriptor>
				{
					new DictionaryPropertyDescriptor {
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_ID"),
						Type = PropertyTypes.Int32,
						ColumnName = idPropertyName,
						DefaultValue = "",
						Comments = @"Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor {
						ID = 0,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Name"),
						Type = PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = "\"Default\"",
						Comments = @"Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor {
						ID = 0,
						Name = valuePropertyName,
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Value"),
						Type = PropertyTypes.Int32,
						ColumnName = "VALUE",
						DefaultValue = "1",
						Comments = @"Value.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor {
						ID = 0,
						Name = devCommentsPropertyName,
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_DevComments"),
						Type = PropertyTypes.String,
						ColumnName = "DEV_COMMENT",
						DefaultValue = "",
						Comments = @"Developer's comments.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					},
					new DictionaryPropertyDescriptor {
						ID = 0,
						Name = dictionaryIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_DictionaryID"),
						Type = PropertyTypes.Int32,
						ColumnName = "DICT_OBJ_ID",
						DefaultValue = "-1",
						Comments = @"Dictionary identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}
				};
				// ThisKey ties the "Dictionary" reference to DictionaryID. GetClassDescriptor is a
				// lambda, so Dictionary's descriptor is only built when a consumer invokes it, not
				// while this one is built.
				descriptor.References = new List<DictionaryReferenceDescriptor>
				{
					new DictionaryReferenceDescriptor {
						ID = 0,
						Name = "Dictionary",
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Dictionary"),
						Type = "Dictionary",
						ThisKey = dictionaryIDPropertyName,
						Comments = @"Dictionary.",
						GetClassDescriptor = () => Dictionary.StaticClassDescriptor
                    }
				};
				// Only ID, Name and Value are offered as lookup columns; DevComments and
				// DictionaryID appear in FilterProperties but not here.
				descriptor.LookupProperties = new List<LookupPropertyDescriptor>
				{
					new LookupPropertyDescriptor {
						ID = 0,
						Name = idPropertyName,
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Lookup__ID"),
						Comments = null
					},
					new LookupPropertyDescriptor {
						ID = 0,
						Name = namePropertyName,
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Lookup__Name"),
						Comments = null
					},
					new LookupPropertyDescriptor {
						ID = 0,
						Name = valuePropertyName,
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Lookup__Value"),
						Comments = null
					}
				};

				// A fresh object is returned, so a caller that mutates it does not affect later
				// reads.
				return descriptor;
			}
		}

		/// <summary>
		/// Gets the descriptor by unique table identity.
		/// </summary>
		/// <param name="id">The unique table identity.</param>
		/// <returns>The descriptor.</returns>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Exported under "DescriptorLocator" so composition can reach this private method. It
			// repeats StaticClassDescriptor's body, and any column or caption change has to be
			// made in both places to keep them identical.
			switch (id)
			{
				// 216 is the same ID that StaticClassDescriptor assigns; it is the only id this
				// class answers for.
				case 216:
					var descriptor = new DictionaryDescriptor
					{
						ID = 216,
						Name = "DictionaryConstant",
						Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant"),
						Type = typeof (DictionaryConstant),
						ImplementedInterfaces = new List<string>(new[] { "IDictionaryRecord" }),
						TableName = @"KERNEL.DICT_CONSTANTS",
						MapObjectName = @"KERNEL.VDICT_CONSTANTS",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = @"Dictionary constants.",
						Guid = new Guid("80c4a32c-ae09-924b-1331-7d3788cb9ddc"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = namePropertyName,
						ParentProperty = "",
						FilterProperties = new List<string>(new[]
						{
							idPropertyName,
							namePropertyName,
							valuePropertyName,
							devCommentsPropertyName,
							dictionaryIDPropertyName
						}),
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null
					};
					// Same five property descriptors, in the same order, as
					// StaticClassDescriptor's list.
					descriptor.Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_ID"),
							Type = PropertyTypes.Int32,
							ColumnName = idPropertyName,
							DefaultValue = "",
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = namePropertyName,
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = "\"Default\"",
							Comments = @"Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = valuePropertyName,
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Value"),
							Type = PropertyTypes.Int32,
							ColumnName = "VALUE",
							DefaultValue = "1",
							Comments = @"Value.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = devCommentsPropertyName,
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_DevComments"),
							Type = PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = "",
							Comments = @"Developer's comments.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor {
							ID = 0,
							Name = dictionaryIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_DictionaryID"),
							Type = PropertyTypes.Int32,
							ColumnName = "DICT_OBJ_ID",
							DefaultValue = "-1",
							Comments = @"Dictionary identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}
					};
					// Same deferred reference to Dictionary as in StaticClassDescriptor.
					descriptor.References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor {
							ID = 0,
							Name = "Dictionary",
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Dictionary"),
							Type = "Dictionary",
							ThisKey = dictionaryIDPropertyName,
							Comments = @"Dictionary.",
							GetClassDescriptor = () => Dictionary.StaticClassDescriptor
                        }
					};
					// Same three lookup columns, ID, Name and Value.
					descriptor.LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor {
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Lookup__ID"),
							Comments = null
						},
						new LookupPropertyDescriptor {
							ID = 0,
							Name = namePropertyName,
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Lookup__Name"),
							Comments = null
						},
						new LookupPropertyDescriptor {
							ID = 0,
							Name = valuePropertyName,
							Caption = ResourceHelper.GetString(typeof(DictionaryConstant).Assembly, "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Lookup__Value"),
							Comments = null
						}
					};

					return descriptor;
				// Any other id yields null rather than an exception, for example
				// GetDescriptorByID(215) returns null.
				default:
					return null;
			}
		}
		#endregion
		#region IDictionaryRecord Members
		/// <summary>
		/// Gets the DictionaryConstant link tables that are assigned to the DictionaryConstant object.
		/// A key is the name of the link table.
		/// A value is the ILinkTable link table.
		/// </summary>
		/// <remarks>
		/// Read / Write
		/// </remarks>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			// The store is created on first access and then reused through linkTableStore; it is
			// wired to GetLinkTable and SetLinkTable below. Because this is an explicit interface
			// member, it is reachable only through an IDictionaryRecord reference.
			get
			{
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}
		/// <summary>
		/// Rejects every name, so nothing can be stored through the LinkTables store.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		/// <summary>
		/// Throws for any name, so no link table can be read back through the store.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		/// <summary>
		/// Gets the DictionaryConstant dictionary lists that are assigned to the DictionaryConstant object.
		/// A key is the name of the dictionary list. A value is the IDictionaryTable dictionary list.
		/// </summary>
		/// <remarks>
		/// Read / Write
		/// </remarks>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			// Built lazily like LinkTables and cached in dictionaryTableStore, with the two
			// callbacks below.
			get
			{
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}
		/// <summary>
		/// Every name is rejected with ArgumentOutOfRangeException.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		/// <summary>
		/// No name is accepted; each read attempt throws.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		#endregion

		/// <summary>
		/// Formats ValueDisplayFormat against this object; its placeholders name the Name and Value
		/// properties, so a new instance would read "Default = 1" if each placeholder is replaced
		/// by its property's value.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException exception)
			{
				// The FormatException is traced and turned into a readable message, so ToString
				// does not throw it; other exception types still propagate.
				Trace.WriteLine(exception.ToString());
				return "DictionaryConstant.DisplayFormat references a property that doesn't exist. " + exception.Message;
			}
		}

		/// <summary>
		/// Shared by ToString and both descriptor builders, so a change here changes all three.
		/// </summary>
		public const string ValueDisplayFormat = @"{Name} = {Value}";

		/// <summary>
		/// Backing stores for the five columns; the constructors, serialization (context indexes 0
		/// to 4 in this order), equality and hashing in the other partial all walk them in this
		/// same sequence.
		/// </summary>
		private Ultima.EditableObjects.EditableValue<long> idValue;
		private Ultima.EditableObjects.EditableValue<string> nameValue;
		private Ultima.EditableObjects.EditableValue<long> valueValue;
		private Ultima.EditableObjects.EditableValue<string> devCommentsValue;
		private Ultima.EditableObjects.EditableValue<long> dictionaryIDValue;
		/// <summary>
		/// Exposed as Saved and IEntity.Initialized and serialized under "S" and "I"; nothing in
		/// these files sets them apart from those accessors and deserialization.
		/// </summary>
		private bool saved;
		private bool initialized;
		/// <summary>
		/// Gets or sets the dictionary.
		/// </summary>
		[LocalizedDisplayName(typeof(DictionaryConstant), "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Dictionary")]
		[Association(IsForeignKey = true, OtherKey = "ID", ThisKey = @"DictionaryID")]
		public Dictionary Dictionary { get; set; }
		/// <summary>
		/// Lazily created by the IDictionaryRecord members above. The copy constructor does not
		/// copy them and GetObjectData does not serialize them, so a clone or deserialized copy
		/// builds its own on first use.
		/// </summary>
		private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
		private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		/// <summary>
		/// Gets a value indicating whether the ID property has changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			// Delegates to the field's own tracking; this partial does not record changes itself.
			get
			{
				return idValue.IsChanged;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the Name property has changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged
		{
			get
			{
				return nameValue.IsChanged;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the Value property has changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsValueChanged
		{
			get
			{
				return valueValue.IsChanged;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the DevComments property has changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDevCommentsChanged
		{
			get
			{
				return devCommentsValue.IsChanged;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the DictionaryID property has changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDictionaryIDChanged
		{
			get
			{
				return dictionaryIDValue.IsChanged;
			}
		}
		/// <summary>
		/// Returns true if any of the object properties values have changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			// Short-circuits on the first changed column. RejectChanges and AcceptChanges check it
			// first, so they raise no events when nothing has changed.
			get
			{
				return idValue.IsChanged || nameValue.IsChanged || valueValue.IsChanged || devCommentsValue.IsChanged || dictionaryIDValue.IsChanged;
			}
		}
		/// <summary>
		/// Identity.
		/// </summary>
		[LocalizedDisplayName(typeof(DictionaryConstant), "Ultima.Metadata.Classes.Resources", "DictionaryConstant_ID")]
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		public long ID
		{
			get
			{
				return idValue.Value;
			}
			// Nothing happens when NotEqualsTo reports the same value, so assigning the current ID
			// raises no events. Changing is raised before the write, so its listeners still see
			// the old value. The string indexer in the other partial writes the field directly and
			// raises neither event.
			set
			{
				if (idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Name.
		/// </summary>
		[Column(Name = "NAME", CanBeNull = false)]
		[LocalizedDisplayName(typeof(DictionaryConstant), "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Name")]
		[Browsable(true)]
		public string Name
		{
			get
			{
				return nameValue.Value;
			}
			// Same compare, notify and write order as ID. The setter does not check for null even
			// though the column is declared non-null.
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
		/// Value.
		/// </summary>
		[LocalizedDisplayName(typeof(DictionaryConstant), "Ultima.Metadata.Classes.Resources", "DictionaryConstant_Value")]
		[Column(Name = "VALUE", CanBeNull = false)]
		[Browsable(true)]
		public long Value
		{
			get
			{
				return valueValue.Value;
			}
			// Same guarded pattern; an unchanged Value, such as setting 1 on a fresh instance,
			// fires nothing.
			set
			{
				if (valueValue.NotEqualsTo(value))
				{
					OnPropertyChanging(valuePropertyChangingArgs);
					valueValue.Value = value;
					OnPropertyChanged(valuePropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Developer's comments.
		/// </summary>
		[LocalizedDisplayName(typeof(DictionaryConstant), "Ultima.Metadata.Classes.Resources", "DictionaryConstant_DevComments")]
		[Browsable(true)]
		[Column(Name = "DEV_COMMENT", CanBeNull = true)]
		public string DevComments
		{
			get
			{
				return devCommentsValue.Value;
			}
			// DevComments is the only nullable column, matching IsRequired false in the
			// descriptor.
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
		/// Dictionary identity.
		/// </summary>
		[Column(Name = "DICT_OBJ_ID", CanBeNull = false)]
		[LocalizedDisplayName(typeof(DictionaryConstant), "Ultima.Metadata.Classes.Resources", "DictionaryConstant_DictionaryID")]
		[Browsable(true)]
		public long DictionaryID
		{
			get
			{
				return dictionaryIDValue.Value;
			}
			// Only the id field changes here; the Dictionary auto-property is separate and is not
			// updated, so the two can differ until Dictionary is reassigned.
			set
			{
				if (dictionaryIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(dictionaryIDPropertyChangingArgs);
					dictionaryIDValue.Value = value;
					OnPropertyChanged(dictionaryIDPropertyChangedArgs);
				}
			}
		}
		/// <summary>
		/// Gets the class descriptor of this object that contains all its metadata.
		/// </summary>
		/// <remarks>
		/// Read only
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			// Returns StaticClassDescriptor, so each read builds a new descriptor instead of
			// returning a stored one.
			get
			{
				return StaticClassDescriptor;
			}
		}

		#region IDictionaryRecord Members

		/// <summary>
		/// Creates the descriptor.
		/// </summary>
		/// <returns>The <see cref="DictionaryConstantDescriptor" /> object.</returns>
		public DictionaryConstantDescriptor CreateDescriptor()
		{
			// Copies ID, Name and Value; Comments is also filled from Name, and DevComments and
			// DictionaryID are not carried over. For example, Name "Default" and Value 1 give a
			// descriptor whose Name and Comments are both "Default".
			return new DictionaryConstantDescriptor
			{
				ID = ID,
				Name = Name,
				Comments = Name,
				Value = Value
			};
		}
		#endregion
	}
}
