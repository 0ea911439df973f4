/*
 * Holds one script parameter record that LINQ to SQL maps to a kernel database object, with each
 * scalar column kept in its own EditableValue wrapper that tracks changes and edit transactions.
 * The typed property setters raise PropertyChanging and PropertyChanged around each real change.
 * AcceptChanges, RejectChanges and IsChanged fan out over all eleven wrappers plus the
 * CaptionTranslations table, while BeginEdit, CancelEdit and EndEdit cover the wrappers alone.
 * Values also move through a name-keyed indexer, binary serialization, a copy constructor used by
 * Clone, and the IDictionaryRecord stores for link tables and dictionary lists.
 * StaticClassDescriptor and GetDescriptorByID each build a fresh descriptor of table, columns,
 * references, list and lookup fields, exported through MEF contracts.
 */
#pragma warning disable 1591

namespace Ultima.Metadata
{
	/// <summary>
	/// The LINQ mapping name on this attribute equals the descriptors' MapObjectName, not their
	/// TableName, so queries built from the mapping use the MapObjectName object while the
	/// descriptors still carry the separate TableName.
	/// </summary>
	[global::System.Serializable]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="KERNEL.VSCRIPT_USER_PARAMS")]
	[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter")]
	public class ScriptUserParameter : global::Ultima.IDictionaryRecord, global::Ultima.EditableObjects.IBusinessObject, global::Ultima.EditableObjects.IEntity, global::System.Runtime.Serialization.ISerializable, global::System.ICloneable, global::System.ComponentModel.IRevertibleChangeTracking, global::System.ComponentModel.IChangeTracking, global::System.ComponentModel.IEditableObject, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, global::System.IEquatable<global::Ultima.Metadata.ScriptUserParameter>
	{
		/// <summary>
		/// Property names used as switch labels in the indexer, IsPropertyChanged and both
		/// descriptor builders. Each must equal the C# property name exactly, because string
		/// switches match case-sensitively and an unmatched name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string scriptIDPropertyName = "ScriptID";
		private const string namePropertyName = "Name";
		private const string captionPropertyName = "Caption";
		private const string typeIDPropertyName = "TypeID";
		private const string isRequiredPropertyName = "IsRequired";
		private const string saveHistoryPropertyName = "SaveHistory";
		private const string stringSizePropertyName = "StringSize";
		private const string sortIndexPropertyName = "SortIndex";
		private const string defaultValuePropertyName = "DefaultValue";
		private const string referencedDictionaryIDPropertyName = "ReferencedDictionaryID";

		/// <summary>
		/// Display template read by ToString and copied into both descriptors' DisplayFormat; the
		/// names in braces are properties of this class, and ToString turns a FormatException from
		/// it into a message string instead of throwing.
		/// </summary>
		public const string ValueDisplayFormat = "{Name}, {Caption}";

		/// <summary>
		/// One change-tracking wrapper per mapped column. The typed properties, the indexer,
		/// Equals, GetHashCode, serialization and the edit methods all read and write these fields
		/// and keep no other backing values, so adding a column means extending every one of those
		/// lists and the serialization index sequence 0 to 10.
		/// </summary>
		private Ultima.EditableObjects.EditableValue<long> idValue;
		private Ultima.EditableObjects.EditableValue<long> scriptIDValue;
		private Ultima.EditableObjects.EditableValue<string> nameValue;
		private Ultima.EditableObjects.EditableValue<string> captionValue;
		private Ultima.EditableObjects.EditableValue<long> typeIDValue;
		private Ultima.EditableObjects.EditableValue<bool> isRequiredValue;
		private Ultima.EditableObjects.EditableValue<bool> saveHistoryValue;
		private Ultima.EditableObjects.EditableValue<int?> stringSizeValue;
		private Ultima.EditableObjects.EditableValue<int?> sortIndexValue;
		private Ultima.EditableObjects.EditableValue<string> defaultValueValue;
		private Ultima.EditableObjects.EditableValue<long?> referencedDictionaryIDValue;

		/// <summary>
		/// Flags with no logic in this class: they are read and written only through Saved and the
		/// explicit IEntity.Initialized, and carried through serialization under the keys S and I.
		/// They take no part in Equals or IsChanged, and the copy constructor does not copy them,
		/// so a clone starts with both false.
		/// </summary>
		private bool saved = false;
		private bool initialized = false;

		/// <summary>
		/// Associated objects, stored apart from the ScriptID, TypeID and ReferencedDictionaryID
		/// values; assigning one never changes the matching ID, and the copy constructor does not
		/// carry them over.
		/// </summary>
		private global::Ultima.Metadata.Script scriptReference;
		private global::Ultima.Metadata.PropertyType typeReference;
		private global::Ultima.Metadata.Dictionary referencedDictionaryReference;
		/// <summary>
		/// Child rows joined on RefObjectID to this record's ID. Every constructor attaches a
		/// ListChanged handler to it that re-raises the change as PropertyChanged for
		/// CaptionTranslations.
		/// </summary>
		private global::Ultima.DictionaryTable<global::Ultima.Metadata.MetadataTranslation> captionTranslations;

		/// <summary>This class was automatically generated.</summary>
		public ScriptUserParameter()
		{
			// The explicit starting values here, -1 for ScriptID and TypeID, false for IsRequired,
			// true for SaveHistory, 256 for StringSize and 0 for SortIndex, are the same values
			// both descriptors publish as DefaultValue strings, so changing one side without the
			// other makes them disagree.
			idValue = new global::Ultima.EditableObjects.EditableValue<long>();
			scriptIDValue = new global::Ultima.EditableObjects.EditableValue<long>(-1);
			nameValue = new global::Ultima.EditableObjects.EditableValue<string>();
			captionValue = new global::Ultima.EditableObjects.EditableValue<string>();
			typeIDValue = new global::Ultima.EditableObjects.EditableValue<long>(-1);
			isRequiredValue = new global::Ultima.EditableObjects.EditableValue<bool>(false);
			saveHistoryValue = new global::Ultima.EditableObjects.EditableValue<bool>(true);
			stringSizeValue = new global::Ultima.EditableObjects.EditableValue<int?>(256);
			sortIndexValue = new global::Ultima.EditableObjects.EditableValue<int?>(0);
			defaultValueValue = new global::Ultima.EditableObjects.EditableValue<string>();
			referencedDictionaryIDValue = new global::Ultima.EditableObjects.EditableValue<long?>();
			// The table is created before the handler is attached so the handler sits on the
			// instance the property exposes. List edits then reach listeners only as
			// PropertyChanged, with no PropertyChanging before them.
			CaptionTranslations = new global::Ultima.DictionaryTable<global::Ultima.Metadata.MetadataTranslation>();
			CaptionTranslations.ListChanged += new global::System.ComponentModel.ListChangedEventHandler((s, e) => OnPropertyChanged(new global::System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations")));
		}

		/// <summary>This class was automatically generated.</summary>
		public ScriptUserParameter(ScriptUserParameter other)
			: this()
		{
			// A null source leaves the state set by the chained parameterless constructor.
			// Otherwise every wrapper is rebuilt from the source's wrapper instead of being
			// shared, so later edits on the copy and the source go to different wrapper objects.
			if (other != null)
			{
				idValue = new global::Ultima.EditableObjects.EditableValue<long>(other.idValue);
				scriptIDValue = new global::Ultima.EditableObjects.EditableValue<long>(other.scriptIDValue);
				nameValue = new global::Ultima.EditableObjects.EditableValue<string>(other.nameValue);
				captionValue = new global::Ultima.EditableObjects.EditableValue<string>(other.captionValue);
				typeIDValue = new global::Ultima.EditableObjects.EditableValue<long>(other.typeIDValue);
				isRequiredValue = new global::Ultima.EditableObjects.EditableValue<bool>(other.isRequiredValue);
				saveHistoryValue = new global::Ultima.EditableObjects.EditableValue<bool>(other.saveHistoryValue);
				stringSizeValue = new global::Ultima.EditableObjects.EditableValue<int?>(other.stringSizeValue);
				sortIndexValue = new global::Ultima.EditableObjects.EditableValue<int?>(other.sortIndexValue);
				defaultValueValue = new global::Ultima.EditableObjects.EditableValue<string>(other.defaultValueValue);
				referencedDictionaryIDValue = new global::Ultima.EditableObjects.EditableValue<long?>(other.referencedDictionaryIDValue);
				// The table made by this() is replaced by a new one filled with per-item copies
				// from the MetadataTranslation copy constructor, so the clone's translations are
				// separate objects. The handler must be attached again because the one from this()
				// belongs to the replaced table.
				CaptionTranslations = new global::Ultima.DictionaryTable<global::Ultima.Metadata.MetadataTranslation>();
				CaptionTranslations.CopyFrom(other.CaptionTranslations, x => new global::Ultima.Metadata.MetadataTranslation(x));
				CaptionTranslations.ListChanged += new global::System.ComponentModel.ListChangedEventHandler((s, e) => OnPropertyChanged(new global::System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations")));
			}
		}

		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected ScriptUserParameter(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new global::Ultima.EditableObjects.EditableValue<long>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 0));
			scriptIDValue = new global::Ultima.EditableObjects.EditableValue<long>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 1));
			nameValue = new global::Ultima.EditableObjects.EditableValue<string>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 2));
			captionValue = new global::Ultima.EditableObjects.EditableValue<string>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 3));
			typeIDValue = new global::Ultima.EditableObjects.EditableValue<long>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 4));
			isRequiredValue = new global::Ultima.EditableObjects.EditableValue<bool>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 5));
			saveHistoryValue = new global::Ultima.EditableObjects.EditableValue<bool>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 6));
			stringSizeValue = new global::Ultima.EditableObjects.EditableValue<int?>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 7));
			sortIndexValue = new global::Ultima.EditableObjects.EditableValue<int?>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 8));
			defaultValueValue = new global::Ultima.EditableObjects.EditableValue<string>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 9));
			referencedDictionaryIDValue = new global::Ultima.EditableObjects.EditableValue<long?>(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 10));
			// The table comes back as a stored object graph and is cast to its concrete type; the
			// ListChanged forwarder is attached afterwards on the restored instance.
			CaptionTranslations = (global::Ultima.DictionaryTable<global::Ultima.Metadata.MetadataTranslation>)info.GetValue("CaptionTranslations", typeof(global::Ultima.DictionaryTable<global::Ultima.Metadata.MetadataTranslation>));
			CaptionTranslations.ListChanged += new global::System.ComponentModel.ListChangedEventHandler((s, e) => OnPropertyChanged(new global::System.ComponentModel.PropertyChangedEventArgs("CaptionTranslations")));
			// Associations are assigned through their properties, which only store the field, so a
			// null written by GetObjectData comes back as null.
			Script = (global::Ultima.Metadata.Script)info.GetValue("Script", typeof(global::Ultima.Metadata.Script));
			Type = (global::Ultima.Metadata.PropertyType)info.GetValue("Type", typeof(global::Ultima.Metadata.PropertyType));
			ReferencedDictionary = (global::Ultima.Metadata.Dictionary)info.GetValue("ReferencedDictionary", typeof(global::Ultima.Metadata.Dictionary));
		}

		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
		/// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// Writes the two flags first, then each wrapper with the incoming State kept and the
			// column's index as the context's additional object. That index is the only thing that
			// differs between the eleven calls, and the serialization constructor pairs the same
			// index with the same field. The translation table and the three associated objects
			// are written as whole objects under their property names.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 0));
			scriptIDValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 1));
			nameValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 2));
			captionValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 3));
			typeIDValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 4));
			isRequiredValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 5));
			saveHistoryValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 6));
			stringSizeValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 7));
			sortIndexValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 8));
			defaultValueValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 9));
			referencedDictionaryIDValue.GetObjectData(info, new global::System.Runtime.Serialization.StreamingContext(context.State, 10));
			info.AddValue("CaptionTranslations", CaptionTranslations);
			info.AddValue("Script", Script);
			info.AddValue("Type", Type);
			info.AddValue("ReferencedDictionary", ReferencedDictionary);
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		object global::System.ICloneable.Clone()
		{
			// Delegates to the copy constructor, so the clone gets its own wrappers and
			// translation copies but starts with no event subscribers, no associated objects, and
			// Saved and Initialized false.
			return new global::Ultima.Metadata.ScriptUserParameter(this);
		}

		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Skipped entirely for an unchanged record, so no events fire. Otherwise it raises
			// PropertyChanging and PropertyChanged once each with a null property name, which
			// INotifyPropertyChanged listeners take to mean every property, around reverting all
			// eleven wrappers and the translation table, instead of one event pair per column.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				scriptIDValue.RejectChanges();
				nameValue.RejectChanges();
				captionValue.RejectChanges();
				typeIDValue.RejectChanges();
				isRequiredValue.RejectChanges();
				saveHistoryValue.RejectChanges();
				stringSizeValue.RejectChanges();
				sortIndexValue.RejectChanges();
				defaultValueValue.RejectChanges();
				referencedDictionaryIDValue.RejectChanges();
				CaptionTranslations.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Same shape as RejectChanges, but commits the current values as the new baseline.
			// Under the IChangeTracking contract IsChanged reads false afterwards, which
			// SetDictionaryTable relies on after loading translations.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				scriptIDValue.AcceptChanges();
				nameValue.AcceptChanges();
				captionValue.AcceptChanges();
				typeIDValue.AcceptChanges();
				isRequiredValue.AcceptChanges();
				saveHistoryValue.AcceptChanges();
				stringSizeValue.AcceptChanges();
				sortIndexValue.AcceptChanges();
				defaultValueValue.AcceptChanges();
				referencedDictionaryIDValue.AcceptChanges();
				CaptionTranslations.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			// True when any column wrapper or the translation table reports a change. Editing only
			// a caption translation, for example, makes the whole record changed even though
			// IsPropertyChanged has no entry for that list.
			get { return idValue.IsChanged || scriptIDValue.IsChanged || nameValue.IsChanged || captionValue.IsChanged || typeIDValue.IsChanged || isRequiredValue.IsChanged || saveHistoryValue.IsChanged || stringSizeValue.IsChanged || sortIndexValue.IsChanged || defaultValueValue.IsChanged || referencedDictionaryIDValue.IsChanged || CaptionTranslations.IsChanged; }
		}

		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Starts an edit transaction on the eleven column wrappers only; CaptionTranslations
			// is not included, so CancelEdit leaves list edits in place. None of BeginEdit,
			// CancelEdit or EndEdit raises property events.
			idValue.BeginEdit();
			scriptIDValue.BeginEdit();
			nameValue.BeginEdit();
			captionValue.BeginEdit();
			typeIDValue.BeginEdit();
			isRequiredValue.BeginEdit();
			saveHistoryValue.BeginEdit();
			stringSizeValue.BeginEdit();
			sortIndexValue.BeginEdit();
			defaultValueValue.BeginEdit();
			referencedDictionaryIDValue.BeginEdit();
		}

		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Cancels each column's pending edit in the same order BeginEdit used. Since nothing
			// is raised here, bound listeners see restored values only when they read the
			// properties again.
			idValue.CancelEdit();
			scriptIDValue.CancelEdit();
			nameValue.CancelEdit();
			captionValue.CancelEdit();
			typeIDValue.CancelEdit();
			isRequiredValue.CancelEdit();
			saveHistoryValue.CancelEdit();
			stringSizeValue.CancelEdit();
			sortIndexValue.CancelEdit();
			defaultValueValue.CancelEdit();
			referencedDictionaryIDValue.CancelEdit();
		}

		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Ends the edit on each column wrapper in BeginEdit's order, again leaving the
			// translation table to its own tracking.
			idValue.EndEdit();
			scriptIDValue.EndEdit();
			nameValue.EndEdit();
			captionValue.EndEdit();
			typeIDValue.EndEdit();
			isRequiredValue.EndEdit();
			saveHistoryValue.EndEdit();
			stringSizeValue.EndEdit();
			sortIndexValue.EndEdit();
			defaultValueValue.EndEdit();
			referencedDictionaryIDValue.EndEdit();
		}

		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Shared by the column setters, the translation-table handler, AcceptChanges and
		/// RejectChanges; does nothing when no listener is attached.
		/// </summary>
		private void OnPropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, args);
			}
		}

		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raised before the stored value changes, so listeners still read the old value while
		/// handling it.
		/// </summary>
		private void OnPropertyChanging(global::System.ComponentModel.PropertyChangingEventArgs args)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, args);
			}
		}
		
		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool Saved
		{
			// A plain flag with no effect on IsChanged or Equals; inside this class only the
			// serialization constructor writes it.
			get { return saved; }
			set { saved = value; }
		}

		/// <summary>This class was automatically generated.</summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		bool global::Ultima.EditableObjects.IEntity.Initialized
		{
			// An explicit IEntity member, reachable only through an IEntity reference; like Saved
			// it just stores the flag.
			get { return initialized; }
			set { initialized = value; }
		}

		/// <summary>
		/// Name-based access to the eleven scalar columns. Reads and writes go straight to the
		/// wrappers, so writing through the indexer raises no PropertyChanging or PropertyChanged
		/// and skips the NotEqualsTo check the typed setters use; associations and
		/// CaptionTranslations cannot be reached this way.
		/// </summary>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>This class was automatically generated.</summary>
		public bool IsPropertyChanged(string propertyName)
		{
			// Maps a column name to that wrapper's changed flag. CaptionTranslations and the
			// association names are not listed and throw, even though IsChanged does count the
			// translation table.
			switch (propertyName)
			{
				case idPropertyName: return IsIDChanged;
				case scriptIDPropertyName: return IsScriptIDChanged;
				case namePropertyName: return IsNameChanged;
				case captionPropertyName: return IsCaptionChanged;
				case typeIDPropertyName: return IsTypeIDChanged;
				case isRequiredPropertyName: return IsIsRequiredChanged;
				case saveHistoryPropertyName: return IsSaveHistoryChanged;
				case stringSizePropertyName: return IsStringSizeChanged;
				case sortIndexPropertyName: return IsSortIndexChanged;
				case defaultValuePropertyName: return IsDefaultValueChanged;
				case referencedDictionaryIDPropertyName: return IsReferencedDictionaryIDChanged;
				// Reports the parameter name propertyName, not the value that failed to match.
				default: throw new global::System.ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>This class was automatically generated.</summary>
		private object GetPropertyValue(string propertyName)
		{
			// Value-type columns come back boxed, so callers comparing two results with == on
			// object compare references. A null string or a nullable column without a value comes
			// back as null.
			switch (propertyName)
			{
				case idPropertyName: return idValue.Value;
				case scriptIDPropertyName: return scriptIDValue.Value;
				case namePropertyName: return nameValue.Value;
				case captionPropertyName: return captionValue.Value;
				case typeIDPropertyName: return typeIDValue.Value;
				case isRequiredPropertyName: return isRequiredValue.Value;
				case saveHistoryPropertyName: return saveHistoryValue.Value;
				case stringSizePropertyName: return stringSizeValue.Value;
				case sortIndexPropertyName: return sortIndexValue.Value;
				case defaultValuePropertyName: return defaultValueValue.Value;
				case referencedDictionaryIDPropertyName: return referencedDictionaryIDValue.Value;
				default: throw new global::System.ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>This class was automatically generated.</summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				// The casts are unboxing conversions that need the exact boxed type: setting ID
				// from a boxed int 5 throws InvalidCastException, and null for ID, ScriptID,
				// TypeID, IsRequired or SaveHistory throws NullReferenceException. The nullable
				// columns take null or a boxed value of their underlying type; a boxed int 10 sent
				// to SortIndex becomes 10.
				case idPropertyName: idValue.Value = (long)value; break;
				case scriptIDPropertyName: scriptIDValue.Value = (long)value; break;
				case namePropertyName: nameValue.Value = (string)value; break;
				case captionPropertyName: captionValue.Value = (string)value; break;
				case typeIDPropertyName: typeIDValue.Value = (long)value; break;
				case isRequiredPropertyName: isRequiredValue.Value = (bool)value; break;
				case saveHistoryPropertyName: saveHistoryValue.Value = (bool)value; break;
				case stringSizePropertyName: stringSizeValue.Value = (int?)value; break;
				case sortIndexPropertyName: sortIndexValue.Value = (int?)value; break;
				case defaultValuePropertyName: defaultValueValue.Value = (string)value; break;
				case referencedDictionaryIDPropertyName: referencedDictionaryIDValue.Value = (long?)value; break;
				default: throw new global::System.ArgumentOutOfRangeException("propertyName");
			}
		}

		public override bool Equals(object other)
		{
			// The as-cast turns null and any object of another type into a null argument, which
			// the typed overload answers with false.
			return Equals(other as Ultima.Metadata.ScriptUserParameter);
		}
		public bool Equals(Ultima.Metadata.ScriptUserParameter other)
		{
			// Compares the column wrappers one at a time through their own Equals and stops at the
			// first difference. Associations, Saved, Initialized and event subscribers take no
			// part.
			if (other == null)
			{
				return false;
			}
			else if (!other.idValue.Equals(idValue))
			{
				return false;
			}
			else if (!other.scriptIDValue.Equals(scriptIDValue))
			{
				return false;
			}
			else if (!other.nameValue.Equals(nameValue))
			{
				return false;
			}
			else if (!other.captionValue.Equals(captionValue))
			{
				return false;
			}
			else if (!other.typeIDValue.Equals(typeIDValue))
			{
				return false;
			}
			else if (!other.isRequiredValue.Equals(isRequiredValue))
			{
				return false;
			}
			else if (!other.saveHistoryValue.Equals(saveHistoryValue))
			{
				return false;
			}
			else if (!other.stringSizeValue.Equals(stringSizeValue))
			{
				return false;
			}
			else if (!other.sortIndexValue.Equals(sortIndexValue))
			{
				return false;
			}
			else if (!other.defaultValueValue.Equals(defaultValueValue))
			{
				return false;
			}
			else if (!other.referencedDictionaryIDValue.Equals(referencedDictionaryIDValue))
			{
				return false;
			}
			else if (!(other.CaptionTranslations == null == (CaptionTranslations == null)))
			{
				// Reached when exactly one side has no translation table: null on one side and a
				// table on the other makes the two null tests false and true. When both are null
				// the check passes and the method returns true.
				return false;
			}
			else if (other.CaptionTranslations != null)
			{
				// The count comparison is a cheap shortcut; SequenceEqual then compares items
				// pairwise in order with their Equals, so the same translations in a different
				// order make the records unequal.
				if (!(other.CaptionTranslations.Count == CaptionTranslations.Count))
				{
					return false;
				}
				else if (!global::System.Linq.Enumerable.SequenceEqual(other.CaptionTranslations, CaptionTranslations))
				{
					return false;
				}
			}

			// Reached when every column matches and the translation tables match or are both null.
			return true;
		}
		/// <summary>
		/// XORs a fixed seed with each column wrapper's hash. CaptionTranslations is left out,
		/// which keeps records that Equals accepts hashing alike as long as the wrappers' Equals
		/// and GetHashCode agree; because the columns are editable, a record's hash changes when a
		/// column changes.
		/// </summary>
		public override int GetHashCode()
		{
			return 19088743 
				^ idValue.GetHashCode() 
				^ scriptIDValue.GetHashCode() 
				^ nameValue.GetHashCode() 
				^ captionValue.GetHashCode() 
				^ typeIDValue.GetHashCode() 
				^ isRequiredValue.GetHashCode() 
				^ saveHistoryValue.GetHashCode() 
				^ stringSizeValue.GetHashCode() 
				^ sortIndexValue.GetHashCode() 
				^ defaultValueValue.GetHashCode() 
				^ referencedDictionaryIDValue.GetHashCode() 
			;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		/// <summary>This class was automatically generated.</summary>
		public global::Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
		{
			// Returns StaticClassDescriptor, which builds a new object on every read, so two reads
			// give distinct instances and changes made to one are not seen through the other.
			get { return StaticClassDescriptor; }
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Composition.Export("AllDescriptors")]
		/// <summary>This class was automatically generated.</summary>
		public static global::Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Builds the whole descriptor again on each call. This body and case 178 of
				// GetDescriptorByID set the same values and must be edited together; 178 is also
				// the key GetDescriptorByID switches on.
				var result = new global::Ultima.ClassDescriptors.DictionaryDescriptor();
				result.ID = 178;
				result.Name = @"ScriptUserParameter";
				// Captions are looked up by this type's assembly, the resource base name and a
				// key. Property keys follow the pattern ScriptUserParameter_ plus the property
				// name, as in ScriptUserParameter_Name, and lookup keys use
				// ScriptUserParameter_Lookup__ plus the name.
				result.Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter");
				result.Type = typeof(Metadata.ScriptUserParameter);
				result.ImplementedInterfaces = new global::System.Collections.Generic.List<string>{ @"IDictionaryRecord" };
				// TableName and MapObjectName differ, and the class's TableAttribute uses the
				// MapObjectName value. SequenceName is only recorded on the descriptor here.
				result.TableName = @"KERNEL.SCRIPT_USER_PARAMS";
				result.MapObjectName = @"KERNEL.VSCRIPT_USER_PARAMS";
				result.SequenceName = @"KERNEL.OBJECTS_SEQ";
				result.Comments = @"Script parameters.";
				// The Guid is parsed from a fixed literal on every call, so it is the same value
				// for every descriptor instance.
				result.Guid = global::System.Guid.Parse("cf0f765c-4e58-d260-dc13-2afd297a8ef2");
				result.DisplayFormat = ValueDisplayFormat;
				// These flags are only recorded here; nothing in this class reads them.
				result.IsCached = true;
				result.IsSmall = false;
				result.IsKernel = true;
				result.TransparentTranslation = false;
				result.NotificationEnabled = true;
				// Name is the default search column. Every column is in FilterProperties, in field
				// order, and the empty ParentProperty names no parent property.
				result.DefaultSearchProperty = namePropertyName;
				result.ParentProperty = string.Empty;
				result.FilterProperties = new global::System.Collections.Generic.List<string> {
					idPropertyName, 
					scriptIDPropertyName, 
					namePropertyName, 
					captionPropertyName, 
					typeIDPropertyName, 
					isRequiredPropertyName, 
					saveHistoryPropertyName, 
					stringSizePropertyName, 
					sortIndexPropertyName, 
					defaultValuePropertyName, 
					referencedDictionaryIDPropertyName
				};
				// No icons are set, so consumers reading the descriptor get null for all four.
				result.IconName = null;
				result.LargeIconName = null;
				result.Icon = null;
				result.LargeIcon = null;
				// One entry per column, in field order. ColumnName matches the Name in each
				// ColumnAttribute below, and for ID it reuses the property name, which is also ID.
				// DefaultValue strings mirror the constructor's values -1, -1, false, true, 256
				// and 0, and are empty where the constructor passes none.
				result.Properties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor> {
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						// Each entry here and in the reference and lookup lists leaves ID at 0;
						// entries are told apart by Name.
						ID = 0,
						Name = idPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Int64,
						ColumnName = idPropertyName,
						DefaultValue = string.Empty,
						Comments = @"Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = scriptIDPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ScriptID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Int64,
						ColumnName = "SCRIPT_OBJ_ID",
						DefaultValue = "-1",
						Comments = @"Script Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = namePropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Name"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = string.Empty,
						Comments = @"Name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						// Caption is the only column marked translatable, matching the
						// CaptionTranslations list declared further down.
						ID = 0,
						Name = captionPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Caption"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "CAPTION",
						DefaultValue = string.Empty,
						Comments = @"Caption.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = true
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = typeIDPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_TypeID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Int64,
						ColumnName = "TYPE_ID",
						DefaultValue = "-1",
						Comments = @"Type Identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = isRequiredPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_IsRequired"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Boolean,
						ColumnName = "IS_REQUIRED",
						DefaultValue = "false",
						Comments = @"Is required.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = saveHistoryPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_SaveHistory"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Boolean,
						ColumnName = "SAVE_HISTORY",
						DefaultValue = "true",
						Comments = @"Save history.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						// IsRequired false here lines up with the nullable type and CanBeNull =
						// true on the column. The seven entries above are required and their
						// columns have CanBeNull = false; DefaultValue and ReferencedDictionaryID
						// below follow the optional pattern.
						ID = 0,
						Name = stringSizePropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_StringSize"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Int32,
						ColumnName = "STRING_SIZE",
						DefaultValue = "256",
						Comments = @"String size.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = sortIndexPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_SortIndex"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Int32,
						ColumnName = "SORT_INDEX",
						DefaultValue = "0",
						Comments = @"Sort index.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = defaultValuePropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_DefaultValue"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
						ColumnName = "DEFAULT_VALUE",
						DefaultValue = string.Empty,
						Comments = @"Default value.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					}, 
					new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = referencedDictionaryIDPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ReferencedDictionaryID"),
						Type = global::Ultima.ClassDescriptors.PropertyTypes.Int64,
						ColumnName = "REF_DICT_OBJ_ID",
						DefaultValue = string.Empty,
						Comments = @"Referenced dictionary ID.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false
					}
				};
				// Each reference gives this record's key property as ThisKey and reaches the
				// target's descriptor through a lambda, which is not invoked here, so building
				// this descriptor does not also build the Script, PropertyType or Dictionary
				// descriptors.
				result.References = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor> {
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "Script",
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Script"),
						Type = "Script",
						ThisKey =  scriptIDPropertyName,
						Comments = @"Script.",
						GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor
					}, 
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "Type",
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Type"),
						Type = "PropertyType",
						ThisKey =  typeIDPropertyName,
						Comments = @"Type.",
						GetClassDescriptor = () => Ultima.Metadata.PropertyType.StaticClassDescriptor
					}, 
					new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "ReferencedDictionary",
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ReferencedDictionary"),
						Type = "Dictionary",
						ThisKey =  referencedDictionaryIDPropertyName,
						Comments = @"Referenced dictionary.",
						GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor
					}
				};
				// Declares CaptionTranslations as MetadataTranslation rows joined on RefObjectID,
				// the same key as the AssociationAttribute on the property. Its name must match
				// the case labels in SetDictionaryTable and GetDictionaryTable.
				result.Lists = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryListDescriptor> {
					new global::Ultima.ClassDescriptors.DictionaryListDescriptor
					{
						Name = @"CaptionTranslations",
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_CaptionTranslations"),
						Type = "MetadataTranslation",
						OtherKey =  "RefObjectID",
						Comments = @"Caption translations.",
						GetClassDescriptor = () => Ultima.Metadata.MetadataTranslation.StaticClassDescriptor
					}
				};
				// ID, Name and Caption are the lookup fields, each with its own resource key for
				// the caption and no comment.
				result.LookupProperties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.LookupPropertyDescriptor> {
					new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
					{
						ID = 0,
						Name = idPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Lookup__ID"),
						Comments = default(string)
					}, 
					new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
					{
						ID = 0,
						Name = namePropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Lookup__Name"),
						Comments = default(string)
					}, 
					new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
					{
						ID = 0,
						Name = captionPropertyName,
						Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Lookup__Caption"),
						Comments = default(string)
					}
				};
				return result;
			}
		}

		/// <summary>
		/// Exported as a method under the DescriptorLocator contract so a caller can request a
		/// descriptor by numeric ID. Only 178 gives a result; any other ID returns null instead of
		/// throwing.
		/// </summary>
		[global::System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static global::Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 178:
				{
					// Repeats StaticClassDescriptor's body instead of calling it, so each call
					// also gets a new object and any change made there must be copied here.
					var result = new global::Ultima.ClassDescriptors.DictionaryDescriptor();
					result.ID = 178;
					result.Name = @"ScriptUserParameter";
					result.Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter");
					result.Type = typeof(Metadata.ScriptUserParameter);
					result.ImplementedInterfaces = new global::System.Collections.Generic.List<string>{ @"IDictionaryRecord" };
					result.TableName = @"KERNEL.SCRIPT_USER_PARAMS";
					result.MapObjectName = @"KERNEL.VSCRIPT_USER_PARAMS";
					result.SequenceName = @"KERNEL.OBJECTS_SEQ";
					result.Comments = @"Script parameters.";
					result.Guid = global::System.Guid.Parse("cf0f765c-4e58-d260-dc13-2afd297a8ef2");
					result.DisplayFormat = ValueDisplayFormat;
					result.IsCached = true;
					result.IsSmall = false;
					result.IsKernel = true;
					result.TransparentTranslation = false;
					result.NotificationEnabled = true;
					result.DefaultSearchProperty = namePropertyName;
					result.ParentProperty = string.Empty;
					result.FilterProperties = new global::System.Collections.Generic.List<string> {
						idPropertyName, 
						scriptIDPropertyName, 
						namePropertyName, 
						captionPropertyName, 
						typeIDPropertyName, 
						isRequiredPropertyName, 
						saveHistoryPropertyName, 
						stringSizePropertyName, 
						sortIndexPropertyName, 
						defaultValuePropertyName, 
						referencedDictionaryIDPropertyName
					};
					result.IconName = null;
					result.LargeIconName = null;
					result.Icon = null;
					result.LargeIcon = null;
					result.Properties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor> {
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = idPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ID"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Int64,
							ColumnName = idPropertyName,
							DefaultValue = string.Empty,
							Comments = @"Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = scriptIDPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ScriptID"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Int64,
							ColumnName = "SCRIPT_OBJ_ID",
							DefaultValue = "-1",
							Comments = @"Script Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = namePropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Name"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = string.Empty,
							Comments = @"Name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = captionPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Caption"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = string.Empty,
							Comments = @"Caption.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = true
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = typeIDPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_TypeID"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Int64,
							ColumnName = "TYPE_ID",
							DefaultValue = "-1",
							Comments = @"Type Identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = isRequiredPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_IsRequired"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Boolean,
							ColumnName = "IS_REQUIRED",
							DefaultValue = "false",
							Comments = @"Is required.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = saveHistoryPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_SaveHistory"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Boolean,
							ColumnName = "SAVE_HISTORY",
							DefaultValue = "true",
							Comments = @"Save history.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = stringSizePropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_StringSize"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Int32,
							ColumnName = "STRING_SIZE",
							DefaultValue = "256",
							Comments = @"String size.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = sortIndexPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_SortIndex"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Int32,
							ColumnName = "SORT_INDEX",
							DefaultValue = "0",
							Comments = @"Sort index.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = defaultValuePropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_DefaultValue"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "DEFAULT_VALUE",
							DefaultValue = string.Empty,
							Comments = @"Default value.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}, 
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = referencedDictionaryIDPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ReferencedDictionaryID"),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Int64,
							ColumnName = "REF_DICT_OBJ_ID",
							DefaultValue = string.Empty,
							Comments = @"Referenced dictionary ID.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}
					};
					result.References = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor> {
						new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "Script",
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Script"),
							Type = "Script",
							ThisKey =  scriptIDPropertyName,
							Comments = @"Script.",
							GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor
						}, 
						new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "Type",
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Type"),
							Type = "PropertyType",
							ThisKey =  typeIDPropertyName,
							Comments = @"Type.",
							GetClassDescriptor = () => Ultima.Metadata.PropertyType.StaticClassDescriptor
						}, 
						new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "ReferencedDictionary",
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ReferencedDictionary"),
							Type = "Dictionary",
							ThisKey =  referencedDictionaryIDPropertyName,
							Comments = @"Referenced dictionary.",
							GetClassDescriptor = () => Ultima.Metadata.Dictionary.StaticClassDescriptor
						}
					};
					result.Lists = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryListDescriptor> {
						new global::Ultima.ClassDescriptors.DictionaryListDescriptor
						{
							Name = @"CaptionTranslations",
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_CaptionTranslations"),
							Type = "MetadataTranslation",
							OtherKey =  "RefObjectID",
							Comments = @"Caption translations.",
							GetClassDescriptor = () => Ultima.Metadata.MetadataTranslation.StaticClassDescriptor
						}
					};
					result.LookupProperties = new global::System.Collections.Generic.List<global::Ultima.ClassDescriptors.LookupPropertyDescriptor> {
						new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
						{
							ID = 0,
							Name = idPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Lookup__ID"),
							Comments = default(string)
						}, 
						new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
						{
							ID = 0,
							Name = namePropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Lookup__Name"),
							Comments = default(string)
						}, 
						new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
						{
							ID = 0,
							Name = captionPropertyName,
							Caption = Ultima.Localization.ResourceHelper.GetString(typeof(Metadata.ScriptUserParameter).Assembly, "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Lookup__Caption"),
							Comments = default(string)
						}
					};
					return result;
				}
				// Unknown IDs, including negative ones and 0, end here.
				default:
				{
					return null;
				}
			}
		}

		/// <summary>This class was automatically generated.</summary>
		public override string ToString()
		{
			// FormatWith fills ValueDisplayFormat from this record. Only FormatException is
			// caught; it is written to Trace and returned as a message ending with its Message
			// text, so a bad template shows up in the displayed string. Other exception types
			// still propagate.
			try
			{
				return global::Ultima.Metadata.StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
			}
			catch (global::System.FormatException e)
			{
				global::System.Diagnostics.Trace.WriteLine(e.ToString());
				return "ScriptUserParameter.DisplayFormat references a property that doesn't exist. " + e.Message;
			}
		}

		/// <summary>
		/// The store is created on first access and reused afterwards, routing reads and writes to
		/// GetLinkTable and SetLinkTable. Both switches have only a default branch, so every access
		/// by name throws ArgumentOutOfRangeException.
		/// </summary>
		global::Ultima.EditableObjects.IKeyValueStore<string, Ultima.ILinkTable> IDictionaryRecord.LinkTables => linkTableStore ?? (linkTableStore = new global::Ultima.EditableObjects.KeyValueStore<string, Ultima.ILinkTable>(GetLinkTable, SetLinkTable)); private global::Ultima.EditableObjects.KeyValueStore<string, Ultima.ILinkTable> linkTableStore;
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			switch (linkTableName)
			{
				default: throw new global::System.ArgumentOutOfRangeException(nameof(linkTableName));
			}
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			switch (linkTableName)
			{
				default: throw new global::System.ArgumentOutOfRangeException(nameof(linkTableName));
			}
		}

		/// <summary>
		/// Created lazily like the link-table store. Only the name CaptionTranslations is accepted
		/// by either delegate; every other name throws ArgumentOutOfRangeException.
		/// </summary>
		global::Ultima.EditableObjects.IKeyValueStore<string, Ultima.IDictionaryTable> IDictionaryRecord.DictionaryLists => dictionaryTableStore ?? (dictionaryTableStore = new global::Ultima.EditableObjects.KeyValueStore<string, Ultima.IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); private global::Ultima.EditableObjects.KeyValueStore<string, Ultima.IDictionaryTable> dictionaryTableStore;
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
				// Copies the incoming records into the existing table instead of replacing it, so
				// the ListChanged forwarder attached in the constructors stays in place.
				// AcceptChanges then makes the loaded rows the baseline, so loading alone does not
				// leave the record reported as changed.
				case "CaptionTranslations": CaptionTranslations.CopyFrom(dictionaryTableRecords); CaptionTranslations.AcceptChanges(); break;
				default: throw new global::System.ArgumentOutOfRangeException(nameof(dictionaryTableName));
			}
		}

		private global::Ultima.IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
				// Returns the live table, not a copy, so edits through it are tracked by this
				// record's IsChanged.
				case "CaptionTranslations": return CaptionTranslations;
				default: throw new global::System.ArgumentOutOfRangeException(nameof(dictionaryTableName));
			}
		}

		/// <summary>
		/// Static event arguments shared by every instance and reused on each setter call. The
		/// string in each pair must equal the property name, since listeners match on it.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs idPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ID");
		private static global::System.ComponentModel.PropertyChangedEventArgs idPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ID");
		private static global::System.ComponentModel.PropertyChangingEventArgs scriptIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ScriptID");
		private static global::System.ComponentModel.PropertyChangedEventArgs scriptIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ScriptID");
		private static global::System.ComponentModel.PropertyChangingEventArgs namePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("Name");
		private static global::System.ComponentModel.PropertyChangedEventArgs namePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("Name");
		private static global::System.ComponentModel.PropertyChangingEventArgs captionPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("Caption");
		private static global::System.ComponentModel.PropertyChangedEventArgs captionPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("Caption");
		private static global::System.ComponentModel.PropertyChangingEventArgs typeIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("TypeID");
		private static global::System.ComponentModel.PropertyChangedEventArgs typeIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("TypeID");
		private static global::System.ComponentModel.PropertyChangingEventArgs isRequiredPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("IsRequired");
		private static global::System.ComponentModel.PropertyChangedEventArgs isRequiredPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("IsRequired");
		private static global::System.ComponentModel.PropertyChangingEventArgs saveHistoryPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("SaveHistory");
		private static global::System.ComponentModel.PropertyChangedEventArgs saveHistoryPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("SaveHistory");
		private static global::System.ComponentModel.PropertyChangingEventArgs stringSizePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("StringSize");
		private static global::System.ComponentModel.PropertyChangedEventArgs stringSizePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("StringSize");
		private static global::System.ComponentModel.PropertyChangingEventArgs sortIndexPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("SortIndex");
		private static global::System.ComponentModel.PropertyChangedEventArgs sortIndexPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("SortIndex");
		private static global::System.ComponentModel.PropertyChangingEventArgs defaultValuePropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("DefaultValue");
		private static global::System.ComponentModel.PropertyChangedEventArgs defaultValuePropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("DefaultValue");
		private static global::System.ComponentModel.PropertyChangingEventArgs referencedDictionaryIDPropertyChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs("ReferencedDictionaryID");
		private static global::System.ComponentModel.PropertyChangedEventArgs referencedDictionaryIDPropertyChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs("ReferencedDictionaryID");
		/// <summary>
		/// The null name in this pair tells listeners that every property may have changed;
		/// AcceptChanges and RejectChanges raise it.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs allPropertiesChangingArgs = new global::System.ComponentModel.PropertyChangingEventArgs(null);
		private static global::System.ComponentModel.PropertyChangedEventArgs allPropertiesChangedArgs = new global::System.ComponentModel.PropertyChangedEventArgs(null);
		
		/// <summary>
		/// ID is the primary key column and cannot be null. Its setter shows the pattern every
		/// column property below uses.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ID")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ID", CanBeNull = false, IsPrimaryKey = true ), global::System.ComponentModel.Browsable(true)]
		public long ID
		{
			get { return idValue.Value; } 
			set
			{
				// No-op assignments are filtered out, so no events fire; setting ID to its current
				// value raises nothing and leaves IsIDChanged as it was.
				if (idValue.NotEqualsTo(value))
				{
					// Changing is raised before the store and Changed after it, so listeners see
					// the old value first and the new value second.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Reads the wrapper's own flag; these per-column flags are what IsPropertyChanged returns.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsIDChanged{ get { return idValue.IsChanged; } }
		
		/// <summary>
		/// Required key of the Script association. The constructor starts it at -1, the value the
		/// descriptors also record as its default; it is kept separately from the Script object.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ScriptID")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="SCRIPT_OBJ_ID", CanBeNull = false),
		 global::System.ComponentModel.Browsable(true)]
		public long ScriptID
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

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsScriptIDChanged{ get { return scriptIDValue.IsChanged; } }
		
		/// <summary>
		/// Required name column, and the descriptors' default search property and first lookup
		/// field after ID.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Name")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NAME", CanBeNull = false),
		 global::System.ComponentModel.Browsable(true)]
		public string Name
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

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsNameChanged{ get { return nameValue.IsChanged; } }
		
		/// <summary>
		/// The only column the descriptors mark translatable; the column holds one string, and the
		/// CaptionTranslations rows are kept in the separate list.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Caption")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CAPTION", CanBeNull = false),
		 global::System.ComponentModel.Browsable(true)]
		public string Caption
		{
			get { return captionValue.Value; } 
			set
			{
				if (captionValue.NotEqualsTo(value))
				{
					OnPropertyChanging(captionPropertyChangingArgs);
					captionValue.Value = value;
					OnPropertyChanged(captionPropertyChangedArgs);
				}
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsCaptionChanged{ get { return captionValue.IsChanged; } }
		
		/// <summary>
		/// Required key of the Type association to PropertyType; like ScriptID it starts at -1.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_TypeID")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="TYPE_ID", CanBeNull = false),
		 global::System.ComponentModel.Browsable(true)]
		public long TypeID
		{
			get { return typeIDValue.Value; } 
			set
			{
				if (typeIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(typeIDPropertyChangingArgs);
					typeIDValue.Value = value;
					OnPropertyChanged(typeIDPropertyChangedArgs);
				}
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsTypeIDChanged{ get { return typeIDValue.IsChanged; } }
		
		/// <summary>
		/// Starts as false in the constructor.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_IsRequired")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="IS_REQUIRED", CanBeNull = false),
		 global::System.ComponentModel.Browsable(true)]
		public bool IsRequired
		{
			get { return isRequiredValue.Value; } 
			set
			{
				if (isRequiredValue.NotEqualsTo(value))
				{
					OnPropertyChanging(isRequiredPropertyChangingArgs);
					isRequiredValue.Value = value;
					OnPropertyChanged(isRequiredPropertyChangedArgs);
				}
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsIsRequiredChanged{ get { return isRequiredValue.IsChanged; } }
		
		/// <summary>
		/// Starts as true in the constructor, the only boolean column that defaults to true.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_SaveHistory")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="SAVE_HISTORY", CanBeNull = false),
		 global::System.ComponentModel.Browsable(true)]
		public bool SaveHistory
		{
			get { return saveHistoryValue.Value; } 
			set
			{
				if (saveHistoryValue.NotEqualsTo(value))
				{
					OnPropertyChanging(saveHistoryPropertyChangingArgs);
					saveHistoryValue.Value = value;
					OnPropertyChanged(saveHistoryPropertyChangedArgs);
				}
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsSaveHistoryChanged{ get { return saveHistoryValue.IsChanged; } }
		
		/// <summary>
		/// Nullable column that the constructor starts at 256; null is a valid stored value.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_StringSize")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="STRING_SIZE", CanBeNull = true),
		 global::System.ComponentModel.Browsable(true)]
		public int? StringSize
		{
			get { return stringSizeValue.Value; } 
			set
			{
				if (stringSizeValue.NotEqualsTo(value))
				{
					OnPropertyChanging(stringSizePropertyChangingArgs);
					stringSizeValue.Value = value;
					OnPropertyChanged(stringSizePropertyChangedArgs);
				}
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsStringSizeChanged{ get { return stringSizeValue.IsChanged; } }
		
		/// <summary>
		/// Nullable column that the constructor starts at 0.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_SortIndex")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="SORT_INDEX", CanBeNull = true),
		 global::System.ComponentModel.Browsable(true)]
		public int? SortIndex
		{
			get { return sortIndexValue.Value; } 
			set
			{
				if (sortIndexValue.NotEqualsTo(value))
				{
					OnPropertyChanging(sortIndexPropertyChangingArgs);
					sortIndexValue.Value = value;
					OnPropertyChanged(sortIndexPropertyChangedArgs);
				}
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsSortIndexChanged{ get { return sortIndexValue.IsChanged; } }
		
		/// <summary>
		/// Optional string column with no starting value in the constructor.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_DefaultValue")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DEFAULT_VALUE", CanBeNull = true),
		 global::System.ComponentModel.Browsable(true)]
		public string DefaultValue
		{
			get { return defaultValueValue.Value; } 
			set
			{
				if (defaultValueValue.NotEqualsTo(value))
				{
					OnPropertyChanging(defaultValuePropertyChangingArgs);
					defaultValueValue.Value = value;
					OnPropertyChanged(defaultValuePropertyChangedArgs);
				}
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsDefaultValueChanged{ get { return defaultValueValue.IsChanged; } }
		
		/// <summary>
		/// Optional key of the ReferencedDictionary association; the constructor gives it no
		/// starting value.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ReferencedDictionaryID")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="REF_DICT_OBJ_ID", CanBeNull = true),
		 global::System.ComponentModel.Browsable(true)]
		public long? ReferencedDictionaryID
		{
			get { return referencedDictionaryIDValue.Value; } 
			set
			{
				if (referencedDictionaryIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(referencedDictionaryIDPropertyChangingArgs);
					referencedDictionaryIDValue.Value = value;
					OnPropertyChanged(referencedDictionaryIDPropertyChangedArgs);
				}
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsReferencedDictionaryIDChanged{ get { return referencedDictionaryIDValue.IsChanged; } }
		
		/// <summary>
		/// Association properties are plain stores that raise no events and do not touch their key;
		/// the AssociationAttribute relates ScriptID here to ID on Script.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Script")]
		[global::System.Data.Linq.Mapping.AssociationAttribute(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
		public global::Ultima.Metadata.Script Script { get => scriptReference; set => scriptReference = value; }
		
		/// <summary>
		/// Related through TypeID to ID on PropertyType; like Script it is stored apart from its
		/// key.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_Type")]
		[global::System.Data.Linq.Mapping.AssociationAttribute(IsForeignKey = true, ThisKey = "TypeID", OtherKey = "ID")]
		public global::Ultima.Metadata.PropertyType Type { get => typeReference; set => typeReference = value; }
		
		/// <summary>
		/// Related through the nullable ReferencedDictionaryID to ID on Dictionary.
		/// </summary>
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(Metadata.ScriptUserParameter), "Ultima.Metadata.Classes.Resources", "ScriptUserParameter_ReferencedDictionary")]
		[global::System.Data.Linq.Mapping.AssociationAttribute(IsForeignKey = true, ThisKey = "ReferencedDictionaryID", OtherKey = "ID")]
		public global::Ultima.Metadata.Dictionary ReferencedDictionary { get => referencedDictionaryReference; set => referencedDictionaryReference = value; }
		
		/// <summary>
		/// Private setter: only the constructors assign the table, and each attaches the
		/// ListChanged forwarder right after, which any other assignment would also need.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(IsForeignKey = true, ThisKey = "ID", OtherKey = "RefObjectID")]
		public global::Ultima.DictionaryTable<global::Ultima.Metadata.MetadataTranslation> CaptionTranslations { get => captionTranslations; private set => captionTranslations = value; }
		}
}
#pragma warning restore 1591
