/*
 * Holds one record of the KERNEL.PREDICATES table: an ID, a name, an access object ID, an SQL
 * expression and a description, each kept in an EditableValue wrapper that carries the value
 * together with its change and edit state. Typed property setters raise PropertyChanging and
 * PropertyChanged only when the new value differs, and the indexer reaches the same wrappers by
 * property name. Edit, accept and reject calls go to all five wrappers in the same order.
 * Serialization writes and reads the wrappers under matching context indexes. A class descriptor
 * built fresh on each request describes the table, columns, reference and lookups to the rest of
 * the framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Reflection;

using Ultima;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;


namespace Ultima.Metadata
{
	/// <summary>
	///Predicate restricts access to object on a per-row basis.
	/// </summary>
	[Serializable]
	[LocalizedDisplayName(typeof(Predicate), "Ultima.Metadata.Classes.Resources", name: "Predicate")]
	[Table(Name = "KERNEL.PREDICATES")]
	public class Predicate : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<Predicate>
	{

		/// <summary>
		/// These names are the switch labels for the indexer and IsPropertyChanged, and they fill
		/// the descriptors' Name fields, so they must stay equal to the public property names
		/// below.
		/// </summary>
		const string idPropertyName = "ID";
		const string namePropertyName = "Name";
		const string accessObjectIDPropertyName = "AccessObjectID";
		const string sqlExpressionPropertyName = "SqlExpression";
		const string descriptionPropertyName = "Description";

		/// <summary>
		/// Used by ToString and as DisplayFormat in both descriptors; the braces name a property
		/// whose value is put in its place.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}";

		/// <summary>
		/// Each field is one column's wrapper; every multi-field method below goes through all
		/// five, so a new column needs a line in each of them.
		/// </summary>
		EditableValue<Int64> idValue;
		EditableValue<String> nameValue;
		EditableValue<Int64> accessObjectIDValue;
		EditableValue<String> sqlExpressionValue;
		EditableValue<String> descriptionValue;


		public Predicate()
		{
			idValue = new EditableValue<Int64>();
			nameValue = new EditableValue<String>();
			// Starts at -1, the same value the descriptor gives as DefaultValue for
			// AccessObjectID; the other four wrappers use their own parameterless default.
			accessObjectIDValue = new EditableValue<Int64>(-1);
			sqlExpressionValue = new EditableValue<String>();
			descriptionValue = new EditableValue<String>();
		}

		/// <summary>
		/// Chains to the default constructor first, so a null argument still gives a usable record
		/// with default wrappers. Only the five wrappers are built from the other record; saved,
		/// initialized and AccessObject keep this instance's defaults.
		/// </summary>
		public Predicate(Predicate other) : this()
		{
			if (other != null)
			{
				idValue = new EditableValue<Int64>(other.idValue);
				nameValue = new EditableValue<String>(other.nameValue);
				accessObjectIDValue = new EditableValue<Int64>(other.accessObjectIDValue);
				sqlExpressionValue = new EditableValue<String>(other.sqlExpressionValue);
				descriptionValue = new EditableValue<String>(other.descriptionValue);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected Predicate(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<String>(info, new StreamingContext(context.State, 1));
			accessObjectIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));
			sqlExpressionValue = new EditableValue<String>(info, new StreamingContext(context.State, 3));
			descriptionValue = new EditableValue<String>(info, new StreamingContext(context.State, 4));
			AccessObject = (MetadataObject)info.GetValue("AccessObject", typeof(MetadataObject));
		}

		/// <summary>
		/// The second StreamingContext argument carries a fixed index per field, 0 for ID through 4
		/// for Description; the deserialization constructor relies on this order and these indexes.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			accessObjectIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			sqlExpressionValue.GetObjectData(info, new StreamingContext(context.State, 3));
			descriptionValue.GetObjectData(info, new StreamingContext(context.State, 4));
			info.AddValue("AccessObject", AccessObject);
		}

		/// <summary>
		/// Cloning goes through the copy constructor, so a clone has the same five wrappers' state
		/// but default saved, initialized and AccessObject.
		/// </summary>
		object ICloneable.Clone()
		{
			return new Predicate(this);
		}

		/// <summary>
		/// Does nothing, and raises no events, when no field has changed. Otherwise one
		/// changing/changed pair with a null property name surrounds the five rejects; by the
		/// INotifyPropertyChanged convention a null name means all properties changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				accessObjectIDValue.RejectChanges();
				sqlExpressionValue.RejectChanges();
				descriptionValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Same shape as RejectChanges: skipped when IsChanged is false, and one all-properties
		/// event pair around the five accepts.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				accessObjectIDValue.AcceptChanges();
				sqlExpressionValue.AcceptChanges();
				descriptionValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Uses the non-short-circuit | operator, so every wrapper's IsChanged is read; the result
		/// equals an OR of the five.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IsChanged
		{
			get
			{
				return idValue.IsChanged |
					nameValue.IsChanged |
					accessObjectIDValue.IsChanged |
					sqlExpressionValue.IsChanged |
					descriptionValue.IsChanged;
			}
		}

		/// <summary>
		/// Starts an edit on every wrapper without checking IsChanged and without raising any
		/// event.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			idValue.BeginEdit();
			nameValue.BeginEdit();
			accessObjectIDValue.BeginEdit();
			sqlExpressionValue.BeginEdit();
			descriptionValue.BeginEdit();
		}

		/// <summary>
		/// Cancels the edit on all five wrappers; unlike RejectChanges it raises no events, so
		/// bound views are not told of any reverted value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			nameValue.CancelEdit();
			accessObjectIDValue.CancelEdit();
			sqlExpressionValue.CancelEdit();
			descriptionValue.CancelEdit();
		}

		/// <summary>
		/// Ends the edit on all five wrappers, again without events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
			accessObjectIDValue.EndEdit();
			sqlExpressionValue.EndEdit();
			descriptionValue.EndEdit();
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Copies nothing and raises on the caller's thread; a handler added or removed between the
		/// null check and the call is not guarded against here.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, args);
		}

		public event PropertyChangingEventHandler PropertyChanging;
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
				PropertyChanging(this, args);
		}


		bool saved;
		bool initialized;

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}

		/// <summary>
		/// Routes by name to GetPropertyValue and SetPropertyValue; an unknown name throws
		/// ArgumentOutOfRangeException in both directions.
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
		/// Answers per field from the wrapper's own change flag, for example
		/// IsPropertyChanged("Name") returns IsNameChanged; any other name throws.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName:
					return IsIDChanged;
				case namePropertyName:
					return IsNameChanged;
				case accessObjectIDPropertyName:
					return IsAccessObjectIDChanged;
				case sqlExpressionPropertyName:
					return IsSqlExpressionChanged;
				case descriptionPropertyName:
					return IsDescriptionChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Returns the wrapper's value boxed, so ID and AccessObjectID come back as boxed Int64.
		/// </summary>
		object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case idPropertyName:
					return idValue.Value;
				case namePropertyName:
					return nameValue.Value;
				case accessObjectIDPropertyName:
					return accessObjectIDValue.Value;
				case sqlExpressionPropertyName:
					return sqlExpressionValue.Value;
				case descriptionPropertyName:
					return descriptionValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes the wrapper directly, skipping the NotEqualsTo check and the PropertyChanging and
		/// PropertyChanged events that the typed setters raise. The casts need the exact type:
		/// this["ID"] = 5L works, while a boxed int 5 throws InvalidCastException and null for a
		/// numeric field throws NullReferenceException.
		/// </summary>
		void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case idPropertyName:
					idValue.Value = (Int64)value;
					break;
				case namePropertyName:
					nameValue.Value = (String)value;
					break;
				case accessObjectIDPropertyName:
					accessObjectIDValue.Value = (Int64)value;
					break;
				case sqlExpressionPropertyName:
					sqlExpressionValue.Value = (String)value;
					break;
				case descriptionPropertyName:
					descriptionValue.Value = (String)value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Any object that is not a Predicate becomes null through the as cast and so compares
		/// unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as Predicate);
		}

		/// <summary>
		/// Compares the five wrappers in column order and stops at the first mismatch; saved,
		/// initialized and AccessObject take no part in equality.
		/// </summary>
		public bool Equals(Predicate other)
		{
			if (other == null)
				return false;
			if (!other.idValue.Equals(idValue))
				return false;
			if (!other.nameValue.Equals(nameValue))
				return false;
			if (!other.accessObjectIDValue.Equals(accessObjectIDValue))
				return false;
			if (!other.sqlExpressionValue.Equals(sqlExpressionValue))
				return false;
			if (!other.descriptionValue.Equals(descriptionValue))
				return false;
			return true;
		}

		/// <summary>
		/// XORs a fixed seed with the five wrappers' hashes. Because the hash follows mutable field
		/// values, a record used as a dictionary or set key must not have its properties changed
		/// while it is stored.
		/// </summary>
		public override int GetHashCode()
		{
			return 19088743 ^ idValue.GetHashCode() ^
				nameValue.GetHashCode() ^
				accessObjectIDValue.GetHashCode() ^
				sqlExpressionValue.GetHashCode() ^
				descriptionValue.GetHashCode();
		}

		/// <summary>
		/// Gives the instance view of the same descriptor that StaticClassDescriptor builds.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Builds a new DictionaryDescriptor on every read, including resource lookups for captions
		/// and icons, so callers do not share one instance. The Export attribute offers it under
		/// the contract name AllDescriptors.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				var descriptor = new DictionaryDescriptor
				{
					ID = 158,
					Name = "Predicate",
					Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate"),
					Type = typeof(Predicate),
					ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
					TableName = "KERNEL.PREDICATES",
					MapObjectName = "KERNEL.PREDICATES",
					SequenceName = "KERNEL.PREDICATES_SEQ",
					Comments = "Predicate restricts access to object on a per-row basis.",
					Guid = new Guid("931a1b3b-b9a9-c37e-c8f2-636fc6d54d0f"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = "Name",
					ParentProperty = "",
					FilterProperties = new List<string> { idPropertyName, namePropertyName, accessObjectIDPropertyName },
					IconName = @"ClassIcons\Predicate.png",
					LargeIconName = @"ClassIcons\PredicateLarge.png",
					Icon = (Bitmap)ResourceHelper.GetObject(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_CmdIcon"),
					LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_LargeCmdIcon"),
					Properties = new List<DictionaryPropertyDescriptor>
					{
                        {
							new DictionaryPropertyDescriptor
							{
								// ColumnName for each property matches the Column attribute on the
								// matching property: ID, NAME, ACCESS_OBJ_ID, SQL and DESCRIPTION.
								// IsRequired is true for all but Description, which lines up with
								// Description being the only column with CanBeNull = true.
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_ID"),
								Type = PropertyTypes.Long,
								ColumnName = idPropertyName,
								DefaultValue = "",
								Comments = "Predicate ID.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							}
						},
                        {
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = namePropertyName,
								Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_Name"),
								Type = PropertyTypes.String,
								ColumnName = "NAME",
								DefaultValue = "",
								Comments = "Predicate name.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							}
						},
                        {
							new DictionaryPropertyDescriptor
							{
								// The "-1" default here agrees with the -1 the default constructor
								// puts in accessObjectIDValue.
								ID = 0,
								Name = accessObjectIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_AccessObjectID"),
								Type = PropertyTypes.Long,
								ColumnName = "ACCESS_OBJ_ID",
								DefaultValue = "-1",
								Comments = "Access object ID.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							}
						},
                        {
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = sqlExpressionPropertyName,
								Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_SqlExpression"),
								Type = PropertyTypes.Text,
								ColumnName = "SQL",
								DefaultValue = "",
								Comments = "Sql expression.",
								StringSize = 0,
								IsRequired = true,
								IsTranslatable = false,
							}
						},
                        {
							new DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = descriptionPropertyName,
								Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_Description"),
								Type = PropertyTypes.Text,
								ColumnName = "DESCRIPTION",
								DefaultValue = "",
								Comments = "Description.",
								StringSize = 0,
								IsRequired = false,
								IsTranslatable = false,
							}
						}
					},
					References = new List<DictionaryReferenceDescriptor>
					{
                        {
							new DictionaryReferenceDescriptor
							{
								// Describes the AccessObject association keyed on AccessObjectID;
								// the lambda defers reading MetadataObject's descriptor until a
								// caller asks for it.
								ID = 0,
								Name = "AccessObject",
								Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_AccessObject"),
								Type = "MetadataObject",
								ThisKey = accessObjectIDPropertyName,
								Comments = "Access object.",
								GetClassDescriptor = () => MetadataObject.StaticClassDescriptor,
							}
						}
					},
					LookupProperties = new List<LookupPropertyDescriptor>
					{
                        {
							new LookupPropertyDescriptor
							{
								// ID and Name are the two lookup columns, each with its own
								// resource caption.
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_Lookup__ID"),
								Comments = null,
							}
						},
                        {
							new LookupPropertyDescriptor
							{
								ID = 0,
								Name = namePropertyName,
								Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_Lookup__Name"),
								Comments = null,
							}
						}
					}
				};

				return descriptor;
			}
		}

        /// <summary>
        /// Exported under the DescriptorLocator contract name. It repeats the body of
        /// StaticClassDescriptor field for field, so a change to one descriptor has to be made in
        /// the other as well.
        /// </summary>
        [System.ComponentModel.Composition.Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
			switch (id)
			{
				// 158 is the same ID that StaticClassDescriptor sets, so a lookup by that ID
				// yields an equivalent descriptor.
				case 158:
                    {
						var descriptor = new DictionaryDescriptor
						{
							ID = 158,
							Name = "Predicate",
							Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate"),
							Type = typeof(Predicate),
							ImplementedInterfaces = new List<string> { "IDictionaryRecord" },
							TableName = "KERNEL.PREDICATES",
							MapObjectName = "KERNEL.PREDICATES",
							SequenceName = "KERNEL.PREDICATES_SEQ",
							Comments = "Predicate restricts access to object on a per-row basis.",
							Guid = new Guid("931a1b3b-b9a9-c37e-c8f2-636fc6d54d0f"),
							DisplayFormat = ValueDisplayFormat,
							IsCached = false,
							IsSmall = false,
							IsKernel = true,
							TransparentTranslation = false,
							NotificationEnabled = false,
							DefaultSearchProperty = "Name",
							ParentProperty = "",
							FilterProperties = new List<string> { idPropertyName, namePropertyName, accessObjectIDPropertyName },
							IconName = @"ClassIcons\Predicate.png",
							LargeIconName = @"ClassIcons\PredicateLarge.png",
							Icon = (Bitmap)ResourceHelper.GetObject(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_CmdIcon"),
							LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_LargeCmdIcon"),
							Properties = new List<DictionaryPropertyDescriptor>
							{
                                {
									new DictionaryPropertyDescriptor
									{
										ID = 0,
										Name = idPropertyName,
										Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_ID"),
										Type = PropertyTypes.Long,
										ColumnName = idPropertyName,
										DefaultValue = "",
										Comments = "Predicate ID.",
										StringSize = 0,
										IsRequired = true,
										IsTranslatable = false,
									}
								},
                                {
									new DictionaryPropertyDescriptor
									{
										ID = 0,
										Name = namePropertyName,
										Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_Name"),
										Type = PropertyTypes.String,
										ColumnName = "NAME",
										DefaultValue = "",
										Comments = "Predicate name.",
										StringSize = 0,
										IsRequired = true,
										IsTranslatable = false,
									}
								},
                                {
									new DictionaryPropertyDescriptor
									{
										ID = 0,
										Name = accessObjectIDPropertyName,
										Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_AccessObjectID"),
										Type = PropertyTypes.Long,
										ColumnName = "ACCESS_OBJ_ID",
										DefaultValue = "-1",
										Comments = "Access object ID.",
										StringSize = 0,
										IsRequired = true,
										IsTranslatable = false,
									}
								},
                                {
									new DictionaryPropertyDescriptor
									{
										ID = 0,
										Name = sqlExpressionPropertyName,
										Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_SqlExpression"),
										Type = PropertyTypes.Text,
										ColumnName = "SQL",
										DefaultValue = "",
										Comments = "Sql expression.",
										StringSize = 0,
										IsRequired = true,
										IsTranslatable = false,
									}
								},
                                {
									new DictionaryPropertyDescriptor
									{
										ID = 0,
										Name = descriptionPropertyName,
										Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_Description"),
										Type = PropertyTypes.Text,
										ColumnName = "DESCRIPTION",
										DefaultValue = "",
										Comments = "Description.",
										StringSize = 0,
										IsRequired = false,
										IsTranslatable = false,
									}
								}
							},
							References = new List<DictionaryReferenceDescriptor>
							{
                                {
									new DictionaryReferenceDescriptor
									{
										ID = 0,
										Name = "AccessObject",
										Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_AccessObject"),
										Type = "MetadataObject",
										ThisKey = accessObjectIDPropertyName,
										Comments = "Access object.",
										GetClassDescriptor = () => MetadataObject.StaticClassDescriptor,
									}
								}
							},
							LookupProperties = new List<LookupPropertyDescriptor>
							{
                                {
									new LookupPropertyDescriptor
									{
										ID = 0,
										Name = idPropertyName,
										Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_Lookup__ID"),
										Comments = null,
									}
								},
                                {
									new LookupPropertyDescriptor
									{
										ID = 0,
										Name = namePropertyName,
										Caption = ResourceHelper.GetString(typeof(Predicate).Assembly, "Ultima.Metadata.Classes.Resources", name: "Predicate_Lookup__Name"),
										Comments = null,
									}
								}
							}
						};

						return descriptor;
					}

				// Any ID other than 158 returns null rather than throwing.
				default:
					return null;
			}
		}

		/// <summary>
		/// Formats ValueDisplayFormat against this record. A FormatException is written to Trace
		/// and turned into a message string instead of being thrown; other exception types are not
		/// caught here.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException exc)
			{
				Trace.WriteLine(exc.ToString());
				return "Predicate.DisplayFormat references a property that doesn't exist. " + exc.Message;
			}
		}

		/// <summary>
		/// The store is created on first access and reuses the Get and Set methods below; both
		/// switches hold only a default case, so every link table name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables { get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); } }
		EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;
		void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		ILinkTable GetLinkTable(string linkTableName)
		{
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		/// <summary>
		/// Built lazily in the same way as the link table store, and likewise every dictionary list
		/// name throws because no case is listed.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists { get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); } }
		EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		/// <summary>
		/// One cached event-args object per property, reused on every raise; each name string must
		/// match its property name for bindings to react.
		/// </summary>
		static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs("ID");
		static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs("ID");
		static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs("Name");
		static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs("Name");
		static PropertyChangingEventArgs accessObjectIDPropertyChangingArgs = new PropertyChangingEventArgs("AccessObjectID");
		static PropertyChangedEventArgs accessObjectIDPropertyChangedArgs = new PropertyChangedEventArgs("AccessObjectID");
		static PropertyChangingEventArgs sqlExpressionPropertyChangingArgs = new PropertyChangingEventArgs("SqlExpression");
		static PropertyChangedEventArgs sqlExpressionPropertyChangedArgs = new PropertyChangedEventArgs("SqlExpression");
		static PropertyChangingEventArgs descriptionPropertyChangingArgs = new PropertyChangingEventArgs("Description");
		static PropertyChangedEventArgs descriptionPropertyChangedArgs = new PropertyChangedEventArgs("Description");
		/// <summary>
		/// A null name is used by AcceptChanges and RejectChanges to signal that every property
		/// changed at once.
		/// </summary>
		static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// Marked as primary key. The setter raises PropertyChanging, stores, then raises
		/// PropertyChanged, and only when NotEqualsTo reports a different value, so assigning the
		/// current value raises no events.
		/// </summary>
		[Browsable(true), LocalizedDisplayName(typeof(Predicate), "Ultima.Metadata.Classes.Resources", name: "Predicate_ID"), Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		public Int64 ID
		{
			get
			{
				return idValue.Value;
			}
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
		/// Same guarded event pattern as ID; NAME cannot be null at the mapping level.
		/// </summary>
		[Browsable(true), LocalizedDisplayName(typeof(Predicate), "Ultima.Metadata.Classes.Resources", name: "Predicate_Name"), Column(Name = "NAME", CanBeNull = false)]
		public String Name
		{
			get
			{
				return nameValue.Value;
			}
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
		/// Changing this ID does not update AccessObject; the two are kept in line only by the
		/// association mapping, not by this setter.
		/// </summary>
		[Browsable(true), LocalizedDisplayName(typeof(Predicate), "Ultima.Metadata.Classes.Resources", name: "Predicate_AccessObjectID"), Column(Name = "ACCESS_OBJ_ID", CanBeNull = false)]
		public Int64 AccessObjectID
		{
			get
			{
				return accessObjectIDValue.Value;
			}
			set
			{
				if (accessObjectIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(accessObjectIDPropertyChangingArgs);
					accessObjectIDValue.Value = value;
					OnPropertyChanged(accessObjectIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Maps to the SQL column with CanBeNull = false; the setter follows the same compare,
		/// notify and store order as the other properties.
		/// </summary>
		[Browsable(true), LocalizedDisplayName(typeof(Predicate), "Ultima.Metadata.Classes.Resources", name: "Predicate_SqlExpression"), Column(Name = "SQL", CanBeNull = false)]
		public String SqlExpression
		{
			get
			{
				return sqlExpressionValue.Value;
			}
			set
			{
				if (sqlExpressionValue.NotEqualsTo(value))
				{
					OnPropertyChanging(sqlExpressionPropertyChangingArgs);
					sqlExpressionValue.Value = value;
					OnPropertyChanged(sqlExpressionPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The only column mapped with CanBeNull = true, matching IsRequired = false in the
		/// descriptors.
		/// </summary>
		[Browsable(true), LocalizedDisplayName(typeof(Predicate), "Ultima.Metadata.Classes.Resources", name: "Predicate_Description"), Column(Name = "DESCRIPTION", CanBeNull = true)]
		public String Description
		{
			get
			{
				return descriptionValue.Value;
			}
			set
			{
				if (descriptionValue.NotEqualsTo(value))
				{
					OnPropertyChanging(descriptionPropertyChangingArgs);
					descriptionValue.Value = value;
					OnPropertyChanged(descriptionPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// A plain auto-property outside the EditableValue scheme: it takes no part in IsChanged,
		/// Equals, GetHashCode or the edit methods, and raises no events, though it is serialized.
		/// </summary>
		[LocalizedDisplayName(typeof(Predicate), "Ultima.Metadata.Classes.Resources", name: "Predicate_AccessObject")]
		[Association(IsForeignKey = true, ThisKey = "AccessObjectID", OtherKey = "ID")]
        public MetadataObject AccessObject { get; set; }

		/// <summary>
		/// Reports the wrapper's change flag only for ID; IsChanged combines all five of these
		/// flags.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { get { return idValue.IsChanged; } }

		/// <summary>
		/// Reads the change flag for Name, the same one IsPropertyChanged("Name") returns.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged { get { return nameValue.IsChanged; } }

		/// <summary>
		/// Reads the change flag for AccessObjectID; a new AccessObject assignment alone does not
		/// set it.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsAccessObjectIDChanged { get { return accessObjectIDValue.IsChanged; } }

		/// <summary>
		/// Reads the change flag for SqlExpression, used by IsPropertyChanged for that name.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsSqlExpressionChanged { get { return sqlExpressionValue.IsChanged; } }

		/// <summary>
		/// Reads the change flag for Description, the last of the five fields combined in
		/// IsChanged.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDescriptionChanged { get { return descriptionValue.IsChanged; } }

	}
}
