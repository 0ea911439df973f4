/*
 * Holds one row that links a document subtype to a script by their ids and maps it to the table
 * name in the Table attribute. The three long columns each sit in an EditableValue<long> wrapper,
 * which keeps the edit and change state. Property setters raise PropertyChanging, store the value
 * and raise PropertyChanged, but only when the value differs. The transaction methods
 * (AcceptChanges, RejectChanges, BeginEdit, CancelEdit, EndEdit) act on all three wrappers in
 * turn. StaticClassDescriptor and GetDescriptorByID each build a new metadata descriptor for class
 * 131 and are exported through MEF. The link-table and dictionary-list stores have no named
 * entries.
 */
#pragma warning disable 1591
namespace Ultima.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Ultima.ClassDescriptors;
	using System.ComponentModel.Composition;
	using System.Diagnostics;
	using System.Drawing;
	using System.Runtime.Serialization;
	using System.Threading;
	using Ultima.EditableObjects;
	using Ultima.Localization;
	using System.Data.Linq.Mapping;

	[Table(Name = "KERNEL.VDOC_SUBTYPE_TSCRIPTS")]
	[LocalizedDisplayNameAttribute(typeof(DocumentSubtypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript")]
	[Serializable]
	public class DocumentSubtypeTransactionScript : IDictionaryRecord, IBusinessObject, ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentSubtypeTransactionScript>
	{
		#region MemberVariables

		/// <summary>
		/// Each column value lives in an EditableValue&lt;long&gt;, which supplies IsChanged, edit
		/// scopes and accept/reject. The constructors, serialization, transaction methods, equality
		/// and hashing all handle these three fields together, so a new column must be added to
		/// every one of those places.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<long> documentSubtypeIDValue;
		private EditableValue<long> scriptIDValue;

		/// <summary>
		/// These are the backing delegates for the two events. They are replaced as whole delegates
		/// by the lock-free add/remove loops and read once per raise.
		/// </summary>
		private PropertyChangedEventHandler propertyChangedEventHandler;
		private PropertyChangingEventHandler propertyChangingEventHandler;

		/// <summary>
		/// Only Saved reads or writes this flag, and serialization stores it under "S". Nothing
		/// else in the class changes it.
		/// </summary>
		private bool saved;
		/// <summary>
		/// This flag is exposed only through the explicit IEntity.Initialized and is serialized
		/// under "I".
		/// </summary>
		private bool initialized;
		/// <summary>
		/// Both stores are created lazily on first access to IDictionaryRecord.LinkTables or
		/// DictionaryLists.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		#endregion

		#region ValueDisplayFormat

		/// <summary>
		/// The braces hold property names. ToString passes this string to FormatWith, and the
		/// descriptors publish it as DisplayFormat, so renaming a property means updating this
		/// string too.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {DocumentSubtypeID}, {ScriptID}";
		#endregion

		#region PropertyNames

                /// <summary>
                /// These names are used in the event-args caches, the indexer switches and the
                /// descriptor lists. They must match the real property names, because listeners and
                /// the indexer compare against them as exact, case-sensitive strings.
                /// </summary>
                private const string idPropertyName = "ID";
                private const string documentSubtypeIDPropertyName = "DocumentSubtypeID";
                private const string scriptIDPropertyName = "ScriptID";
		#endregion

		#region PropertyChangingEventArgsCache

                /// <summary>
                /// The event args are cached statically, so a setter that changes a value allocates
                /// nothing for its notifications.
                /// </summary>
                private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
                private static PropertyChangingEventArgs documentSubtypeIDPropertyChangingArgs = new PropertyChangingEventArgs(documentSubtypeIDPropertyName);
                private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(scriptIDPropertyName);
		/// <summary>
		/// A null property name tells INotifyPropertyChanging/Changed listeners that every property
		/// may have changed. RejectChanges and AcceptChanges use it.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		#endregion

		#region PropertyChangedEventArgsCache

                private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
                private static PropertyChangedEventArgs documentSubtypeIDPropertyChangedArgs = new PropertyChangedEventArgs(documentSubtypeIDPropertyName);
                private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(scriptIDPropertyName);
		/// <summary>
		/// This is the matching "all properties changed" args that RejectChanges and AcceptChanges
		/// raise after they have acted on all three wrappers.
		/// </summary>
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		#endregion

		#region Constructors
		/// <summary>
		/// ID starts from the wrapper type's default, while both foreign keys start at -1. That -1
		/// matches the DefaultValue "-1" listed for them in the descriptors.
		/// </summary>
		public DocumentSubtypeTransactionScript()
		{
                        idValue = default(EditableValue<long>);
                        documentSubtypeIDValue = new EditableValue<long>(-1);
                        scriptIDValue = new EditableValue<long>(-1);
		}

		/// <summary>
		/// The constructor chains to this() first, so a null argument yields a default instance.
		/// Only the three wrappers are copied, through EditableValue's copy constructor. Saved, the
		/// IEntity.Initialized flag, DocumentSubtype, Script and any lazily created stores keep
		/// their defaults.
		/// </summary>
		public DocumentSubtypeTransactionScript(DocumentSubtypeTransactionScript other)
			: this()
		{
			if (other != null)
			{
                                idValue = new EditableValue<long>(other.idValue);
                                documentSubtypeIDValue = new EditableValue<long>(other.documentSubtypeIDValue);
                                scriptIDValue = new EditableValue<long>(other.scriptIDValue);
			}
		}

		/// <summary>
		/// This rebuilds an instance from SerializationInfo without running the default
		/// constructor. Each wrapper gets a StreamingContext whose additional object is its index,
		/// 0, 1 or 2, and that index must match the one GetObjectData used for the same field. The
		/// keys "S", "I", "DocumentSubtype" and "Script" must also match. The two references are
		/// assigned through their auto-properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocumentSubtypeTransactionScript(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			documentSubtypeIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			scriptIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 2));
			DocumentSubtype = (DocumentSubtype)info.GetValue("DocumentSubtype", typeof(DocumentSubtype));
			Script = (Script)info.GetValue("Script", typeof(Script));
		}
		/// <summary>
		/// This writes exactly the keys and per-field context indexes that the deserialization
		/// constructor reads. Both sides must change together, or the fields will be read back
		/// under the wrong index.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			documentSubtypeIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			scriptIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			info.AddValue("DocumentSubtype", DocumentSubtype);
			info.AddValue("Script", Script);
		}
                /// <summary>
                /// Clone goes through the copy constructor, so a clone carries the three column
                /// values but not the flags or the referenced DocumentSubtype and Script objects.
                /// </summary>
                object ICloneable.Clone()
		{
			return new DocumentSubtypeTransactionScript(this);
		}
		/// <summary>
		/// Nothing happens and no event is raised when no wrapper reports a change. Otherwise
		/// listeners get the null-name "all properties" changing event before all three wrappers
		/// revert and the changed event after.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
                                idValue.RejectChanges();
                                documentSubtypeIDValue.RejectChanges();
                                scriptIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		/// <summary>
		/// This follows the same pattern as RejectChanges: it acts only if IsChanged is true and
		/// brackets the three wrappers' AcceptChanges with the all-properties events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
                                idValue.AcceptChanges();
                                documentSubtypeIDValue.AcceptChanges();
                                scriptIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		#endregion
		
		#region Events

		/// <summary>
		/// Subscription is lock-free. The loop reads the current delegate, builds a new combined
		/// one and swaps it in with CompareExchange only if the field still holds the delegate it
		/// read. If another thread changed the field in between, the returned value differs and the
		/// loop retries with the fresh delegate.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler oldHandler;
				PropertyChangingEventHandler desiredHandler;
				do
				{
					oldHandler = propertyChangingEventHandler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Combine(oldHandler, value);
					desiredHandler = Interlocked.CompareExchange<PropertyChangingEventHandler>( ref propertyChangingEventHandler, newHandler, oldHandler );
				} while (desiredHandler != oldHandler);
			}
			// Removal uses the same compare-and-swap retry. Delegate.Remove returns null once the
			// last handler is gone, which leaves the field null again.
			remove
			{
				PropertyChangingEventHandler oldHandler;
				PropertyChangingEventHandler desiredHandler;
				do
				{
					oldHandler = propertyChangingEventHandler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)Delegate.Remove(oldHandler, value);
					desiredHandler = Interlocked.CompareExchange<PropertyChangingEventHandler>( ref propertyChangingEventHandler, newHandler, oldHandler );
				} while (desiredHandler != oldHandler);
			}
		}
		/// <summary>
		/// This raises PropertyChanging to the current subscribers, and does nothing when there are
		/// none.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (propertyChangingEventHandler != null)
			{
				propertyChangingEventHandler(this, args);
			}
		}
		/// <summary>
		/// Subscribing and unsubscribing use the same compare-and-swap retry as PropertyChanging,
		/// applied to the PropertyChanged backing delegate.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler oldHandler;
				PropertyChangedEventHandler desiredHandler;
				do
				{
					oldHandler = propertyChangedEventHandler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
					desiredHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>( ref propertyChangedEventHandler, newHandler, oldHandler );
				} while (desiredHandler != oldHandler);
			}
			remove
			{
				PropertyChangedEventHandler oldHandler;
				PropertyChangedEventHandler desiredHandler;
				do
				{
					oldHandler = propertyChangedEventHandler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
					desiredHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>( ref propertyChangedEventHandler, newHandler, oldHandler );
				} while (desiredHandler != oldHandler);
			}
		}
		/// <summary>
		/// This raises PropertyChanged to the current subscribers, and does nothing when there are
		/// none.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (propertyChangedEventHandler != null)
			{
				propertyChangedEventHandler(this, args);
			}
		}
		#endregion
		
		#region Public properties
		/// <summary>
		/// The primary-key column. Through NotEqualsTo, the setter skips assigning an equal value,
		/// so it raises no events and leaves the wrapper untouched. For a new value, the order is
		/// changing event, store, changed event.
		/// </summary>
		[LocalizedDisplayNameAttribute(typeof(DocumentSubtypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_ID")]
		[Browsable(true)]
		[Column(Name="ID", IsPrimaryKey = true, CanBeNull = false)]
		public long ID
		{
			get { return idValue.Value; }
            set { if(idValue.NotEqualsTo(value)) { OnPropertyChanging(idPropertyChangingArgs); idValue.Value = value; OnPropertyChanged(idPropertyChangedArgs); } }
		}
		/// <summary>
		/// This maps to column DOC_SUBTYPE_OBJ_ID. It is the foreign key that the DocumentSubtype
		/// association uses as ThisKey.
		/// </summary>
		[LocalizedDisplayNameAttribute(typeof(DocumentSubtypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_DocumentSubtypeID")]
	            [Browsable(true)]
		[Column(Name="DOC_SUBTYPE_OBJ_ID", CanBeNull = false)]
		public long DocumentSubtypeID
		{
			get { return documentSubtypeIDValue.Value; }
            set { if(documentSubtypeIDValue.NotEqualsTo(value)) { OnPropertyChanging(documentSubtypeIDPropertyChangingArgs); documentSubtypeIDValue.Value = value; OnPropertyChanged(documentSubtypeIDPropertyChangedArgs); } }
		}
		/// <summary>
		/// This maps to column SCRIPT_OBJ_ID. It is the foreign key that the Script association
		/// uses as ThisKey.
		/// </summary>
		[LocalizedDisplayNameAttribute(typeof(DocumentSubtypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_ScriptID")]
	            [Browsable(true)]
		[Column(Name="SCRIPT_OBJ_ID", CanBeNull = false)]
		public long ScriptID
		{
			get { return scriptIDValue.Value; }
            set { if(scriptIDValue.NotEqualsTo(value)) { OnPropertyChanging(scriptIDPropertyChangingArgs); scriptIDValue.Value = value; OnPropertyChanged(scriptIDPropertyChangedArgs); } }
		}
		/// <summary>
		/// This is a plain auto-property. Setting it does not update DocumentSubtypeID, raise
		/// events or affect IsChanged, and equality and hashing ignore it.
		/// </summary>
		[LocalizedDisplayNameAttribute(typeof(DocumentSubtypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_DocumentSubtype")]
		[Association(IsForeignKey = true, ThisKey = "DocumentSubtypeID", OtherKey = "ID")]
		public DocumentSubtype DocumentSubtype { get; set; }

		/// <summary>
		/// Like DocumentSubtype, this is an untracked auto-property. Setting it leaves ScriptID and
		/// the change state as they are.
		/// </summary>
		[LocalizedDisplayNameAttribute(typeof(DocumentSubtypeTransactionScript), "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Script")]
		[Association(IsForeignKey = true, ThisKey = "ScriptID", OtherKey = "ID")]
		public Script Script { get; set; }
		#endregion

		#region Change tracking

		/// <summary>
		/// This reports the ID wrapper's own change flag. IsPropertyChanged("ID") returns the same
		/// value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsIDChanged
		{
			get { return idValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsDocumentSubtypeIDChanged
		{
			get { return documentSubtypeIDValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsScriptIDChanged
		{
			get { return scriptIDValue.IsChanged; }
		}

		/// <summary>
		/// The non-short-circuit | evaluates all three wrappers. The result is true when at least
		/// one of them reports a change.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
                        get { return idValue.IsChanged | documentSubtypeIDValue.IsChanged | scriptIDValue.IsChanged; }
		}

		/// <summary>
		/// IEditableObject.BeginEdit is forwarded to each wrapper in turn, with no events raised.
		/// CancelEdit and EndEdit forward the same way.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
                        idValue.BeginEdit();
                        documentSubtypeIDValue.BeginEdit();
                        scriptIDValue.BeginEdit();
		}

		/// <summary>
		/// Each wrapper undoes its own edit scope. Unlike RejectChanges, this raises no property
		/// events, so bound listeners are not told that values reverted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
                        idValue.CancelEdit();
                        documentSubtypeIDValue.CancelEdit();
                        scriptIDValue.CancelEdit();
		}

		/// <summary>
		/// This closes the edit scope on all three wrappers without raising property events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
                        idValue.EndEdit();
                        documentSubtypeIDValue.EndEdit();
                        scriptIDValue.EndEdit();
		}
		#endregion

		#region Saved
		/// <summary>
		/// A plain flag with no change notification. It is serialized but not copied by the copy
		/// constructor or Clone.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}
		#endregion
		#region IEntity properties
		/// <summary>
		/// This is reachable only through the IEntity interface. It is serialized under "I" but not
		/// copied by the copy constructor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}
		#endregion
		#region Indexers
		/// <summary>
		/// Access by name goes through GetPropertyValue and SetPropertyValue. Any name other than
		/// "ID", "DocumentSubtypeID" or "ScriptID" throws ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				return GetPropertyValue( propertyName );
			}
			set
			{
				SetPropertyValue( propertyName, value );
			}
		}

		/// <summary>
		/// The string switch is case-sensitive, so "id" throws just as an unknown or null name
		/// does.
		/// </summary>
		public bool IsPropertyChanged( string propertyName )
		{
			switch (propertyName)
			{
                                case idPropertyName:
                                        return IsIDChanged;
                                case documentSubtypeIDPropertyName:
                                        return IsDocumentSubtypeIDChanged;
                                case scriptIDPropertyName:
                                        return IsScriptIDChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		/// <summary>
		/// This returns the wrapper's value boxed as a long. For example, this["ScriptID"] on a new
		/// instance returns -1 boxed.
		/// </summary>
		private object GetPropertyValue( string propertyName )
		{
			switch (propertyName)
			{
				             	 case idPropertyName:
                                     return idValue.Value;
				             	 case documentSubtypeIDPropertyName:
                                     return documentSubtypeIDValue.Value;
				             	 case scriptIDPropertyName:
                                     return scriptIDValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		/// <summary>
		/// This writes the wrapper directly, with no NotEqualsTo check and no change events. The
		/// cast unboxes, so the value must be a boxed long: a boxed int throws
		/// InvalidCastException, and null throws NullReferenceException.
		/// </summary>
		private void SetPropertyValue( string propertyName, object value )
		{
			switch (propertyName)
			{
                                case idPropertyName:
                                        idValue.Value = (long)value;
                                        return;
                                case documentSubtypeIDPropertyName:
                                        documentSubtypeIDValue.Value = (long)value;
                                        return;
                                case scriptIDPropertyName:
                                        scriptIDValue.Value = (long)value;
                                        return;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion
		#region IEquatable<T>
		/// <summary>
		/// The as-cast turns any other type, or null, into null, and the typed overload then
		/// returns false.
		/// </summary>
		public override bool Equals( object other )
		{
			return Equals( other as DocumentSubtypeTransactionScript );
		}

		/// <summary>
		/// Two records are equal when all three wrappers compare equal. The flags and the
		/// DocumentSubtype and Script references play no part.
		/// </summary>
		public bool Equals( DocumentSubtypeTransactionScript other )
		{
			if (other == null)
				return false;
			if (!other.idValue.Equals(idValue))
                return false;
			if (!other.documentSubtypeIDValue.Equals(documentSubtypeIDValue))
                return false;
			if (!other.scriptIDValue.Equals(scriptIDValue))
                return false;
			return true;
		}
		/// <summary>
		/// The hash XORs a fixed constant with the hashes of the same three wrappers that Equals
		/// compares. The flags and references stay out of it, in line with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return 
				19088743 ^
                                idValue.GetHashCode() ^
                                documentSubtypeIDValue.GetHashCode() ^
                                scriptIDValue.GetHashCode();
		}
		#endregion
		#region ClassDescriptor
		/// <summary>
		/// The instance accessor defers to the static one, so each read builds a new descriptor.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get { return StaticClassDescriptor; }
		}
		/// <summary>
		/// This is exported to MEF under the "AllDescriptors" contract. Each get builds a new
		/// DictionaryDescriptor and repeats the resource lookups for every caption, so callers get
		/// distinct objects and should not compare them by reference.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				var @class = new DictionaryDescriptor();
				@class.ID = 131;
				@class.Name = "DocumentSubtypeTransactionScript";
                                @class.Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript");
				@class.Type = typeof(DocumentSubtypeTransactionScript);
				@class.ImplementedInterfaces = new List<string>(){"IDictionaryRecord"};
				// TableName and MapObjectName are different names, and the Table attribute on the
				// class uses the MapObjectName value.
				@class.TableName = "KERNEL.DOC_SUBTYPE_TSCRIPTS";
				@class.MapObjectName = "KERNEL.VDOC_SUBTYPE_TSCRIPTS";
				@class.SequenceName = "KERNEL.OBJECTS_SEQ";
				@class.Comments = "Document subtype transaction scripts.";
				@class.Guid = new Guid("1dea8405-c99f-62cd-7fa3-7c22c2888792");
				@class.DisplayFormat = ValueDisplayFormat;
				@class.IsCached = false;
				@class.IsSmall = false;
				@class.IsKernel = true;
				@class.TransparentTranslation = false;
				@class.NotificationEnabled = false;
				@class.DefaultSearchProperty = null;
				@class.ParentProperty = String.Empty;
				// The filter list uses the name constants, while GetDescriptorByID uses the same
				// names as literals.
				@class.FilterProperties = new List<string>(){idPropertyName, documentSubtypeIDPropertyName, scriptIDPropertyName};
				@class.IconName = null;
				@class.LargeIconName = null;
				@class.Icon = null;
				@class.LargeIcon = null;
				var properties = new List<DictionaryPropertyDescriptor>();
				// The ID has an empty DefaultValue. Both foreign keys use "-1", which matches the
				// values the default constructor sets.
				properties.Add(new DictionaryPropertyDescriptor(){ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_ID"), Type = PropertyTypes.Integer, ColumnName = idPropertyName, DefaultValue = String.Empty, Comments = "Identity.", StringSize = 0, IsRequired = true,IsTranslatable = false});
				properties.Add(new DictionaryPropertyDescriptor(){ID = 0, Name = documentSubtypeIDPropertyName, Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_DocumentSubtypeID"), Type = PropertyTypes.Integer, ColumnName = "DOC_SUBTYPE_OBJ_ID", DefaultValue = "-1", Comments = "Document subtype identity.", StringSize = 0, IsRequired = true,IsTranslatable = false});
				properties.Add(new DictionaryPropertyDescriptor(){ID = 0, Name = scriptIDPropertyName, Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_ScriptID"), Type = PropertyTypes.Integer, ColumnName = "SCRIPT_OBJ_ID", DefaultValue = "-1", Comments = "Script identity.", StringSize = 0, IsRequired = true,IsTranslatable = false});
				@class.Properties = properties;
				var references = new List<DictionaryReferenceDescriptor>();
				// ThisKey names the local foreign-key property. GetClassDescriptor is a lambda, so
				// the related class's descriptor is built only when someone calls it.
				references.Add(new DictionaryReferenceDescriptor(){ID = 0, Name = "DocumentSubtype", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_DocumentSubtype"), Type = "DocumentSubtype", ThisKey = documentSubtypeIDPropertyName, Comments = "Document subtype.", GetClassDescriptor = () => Ultima.Metadata.DocumentSubtype.StaticClassDescriptor});
				references.Add(new DictionaryReferenceDescriptor(){ID = 0, Name = "Script", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Script"), Type = "Script", ThisKey = scriptIDPropertyName, Comments = "Script.", GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor});
				@class.References = references;
				// The lookup entries reuse the three column names and take their captions from
				// separate "_Lookup__" resource keys.
				var lookupProperties = new List<LookupPropertyDescriptor>();
				lookupProperties.Add(new LookupPropertyDescriptor(){ID = 0, Name = idPropertyName, Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Lookup__ID"), Comments = null });
				lookupProperties.Add(new LookupPropertyDescriptor(){ID = 0, Name = documentSubtypeIDPropertyName, Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Lookup__DocumentSubtypeID"), Comments = null });
				lookupProperties.Add(new LookupPropertyDescriptor(){ID = 0, Name = scriptIDPropertyName, Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Lookup__ScriptID"), Comments = null });
				@class.LookupProperties = lookupProperties;
				return @class;
			}
		}
		#endregion
		#region GetDescriptorByID
		/// <summary>
		/// This is exported to MEF under "DescriptorLocator". For id 131 it builds a descriptor
		/// with the same content as StaticClassDescriptor, written with literal names, so a change
		/// to either copy must be made in both.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
				case 131:
				    {
				    	var @class = new DictionaryDescriptor();
				    	@class.ID = 131;
				    	@class.Name = "DocumentSubtypeTransactionScript";
				    	@class.Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript");
				        @class.Type = typeof(DocumentSubtypeTransactionScript);
				    	@class.ImplementedInterfaces = new List<string>(){"IDictionaryRecord"};
				    	@class.TableName = "KERNEL.DOC_SUBTYPE_TSCRIPTS";
				    	@class.MapObjectName = "KERNEL.VDOC_SUBTYPE_TSCRIPTS";
				    	@class.SequenceName = "KERNEL.OBJECTS_SEQ";
				    	@class.Comments = "Document subtype transaction scripts.";
				    	@class.Guid = new Guid("1dea8405-c99f-62cd-7fa3-7c22c2888792");
				    	@class.DisplayFormat = ValueDisplayFormat;
				    	@class.IsCached = false;
				    	@class.IsSmall = false;
				    	@class.IsKernel = true;
				    	@class.TransparentTranslation = false;
				    	@class.NotificationEnabled = false;
				    	@class.DefaultSearchProperty = null;
				    	@class.ParentProperty = String.Empty;
				    	@class.FilterProperties = new List<string>(){"ID", "DocumentSubtypeID", "ScriptID"};
				    	@class.IconName = null;
				    	@class.LargeIconName = null;
				        @class.Icon = null;
				        @class.LargeIcon = null;
				    	var properties = new List<DictionaryPropertyDescriptor>();
                        properties.Add(new DictionaryPropertyDescriptor(){ID = 0, Name = "ID", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_ID"), Type = PropertyTypes.Integer, ColumnName = "ID", DefaultValue = String.Empty, Comments = "Identity.", StringSize = 0, IsRequired = true,IsTranslatable = false});
                        properties.Add(new DictionaryPropertyDescriptor(){ID = 0, Name = "DocumentSubtypeID", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_DocumentSubtypeID"), Type = PropertyTypes.Integer, ColumnName = "DOC_SUBTYPE_OBJ_ID", DefaultValue = "-1", Comments = "Document subtype identity.", StringSize = 0, IsRequired = true,IsTranslatable = false});
                        properties.Add(new DictionaryPropertyDescriptor(){ID = 0, Name = "ScriptID", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_ScriptID"), Type = PropertyTypes.Integer, ColumnName = "SCRIPT_OBJ_ID", DefaultValue = "-1", Comments = "Script identity.", StringSize = 0, IsRequired = true,IsTranslatable = false});
				    	@class.Properties = properties;
				    	var references = new List<DictionaryReferenceDescriptor>();
		            	references.Add(new DictionaryReferenceDescriptor(){ID = 0, Name = "DocumentSubtype", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_DocumentSubtype"), Type = "DocumentSubtype", ThisKey = "DocumentSubtypeID", Comments = "Document subtype.", GetClassDescriptor = () => Ultima.Metadata.DocumentSubtype.StaticClassDescriptor});
		            	references.Add(new DictionaryReferenceDescriptor(){ID = 0, Name = "Script", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Script"), Type = "Script", ThisKey = "ScriptID", Comments = "Script.", GetClassDescriptor = () => Ultima.Metadata.Script.StaticClassDescriptor});
		            	@class.References = references;
		            	var lookupProperties = new List<LookupPropertyDescriptor>();
                        lookupProperties.Add(new LookupPropertyDescriptor(){ID = 0, Name = "ID", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Lookup__ID"), Comments = null }); 
                        lookupProperties.Add(new LookupPropertyDescriptor(){ID = 0, Name = "DocumentSubtypeID", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Lookup__DocumentSubtypeID"), Comments = null }); 
                        lookupProperties.Add(new LookupPropertyDescriptor(){ID = 0, Name = "ScriptID", Caption = ResourceHelper.GetString(typeof(DocumentSubtypeTransactionScript).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentSubtypeTransactionScript_Lookup__ScriptID"), Comments = null }); 
		            	@class.LookupProperties = lookupProperties;
				        return @class;
				    }
                // Any id other than 131 gets null rather than an exception.
                default:
                    return null;
			}
		}
		#endregion
		#region ToString
		/// <summary>
		/// The text comes from expanding ValueDisplayFormat against this instance through
		/// FormatWith.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return ValueDisplayFormat.FormatWith(this);
			}
			catch(FormatException ex)
			{
				// Only FormatException is caught. It is traced and turned into an explanatory
				// string, so ToString does not throw for a bad placeholder, while any other
				// exception still propagates.
				Trace.WriteLine(ex.ToString());
				return "DocumentSubtypeTransactionScript.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		#endregion
		#region Linked collections

		/// <summary>
		/// The store is created on first access and wired to GetLinkTable and SetLinkTable, which
		/// do the lookups.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable)); }
		}

		/// <summary>
		/// No link tables are declared for this class, so every name, including null, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetLinkTable( string linkTableName, ILinkTable linkTableRecords )
		{
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// With no link tables declared, every read through LinkTables throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private ILinkTable GetLinkTable( string linkTableName )
		{
			switch (linkTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("linkTableName");
			}
		}
		#endregion
		#region Dictionary lists

		/// <summary>
		/// Like LinkTables, this store is created lazily and routes to the dictionary-table
		/// accessors below.
		/// </summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable)); }
		}

		/// <summary>
		/// No dictionary lists are declared, so any name passed to the store's setter throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void SetDictionaryTable( string dictionaryTableName, IDictionaryTable dictionaryTableRecords )
		{
			switch (dictionaryTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// Any name read through DictionaryLists throws ArgumentOutOfRangeException, because this
		/// switch has only its default case.
		/// </summary>
		private IDictionaryTable GetDictionaryTable( string dictionaryTableName )
		{
			switch (dictionaryTableName)
			{
				default:
					throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}
		#endregion
	}
}
#pragma warning restore 1591
