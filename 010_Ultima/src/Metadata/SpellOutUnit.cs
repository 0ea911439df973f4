/*
 * Holds one row of the KERNEL.SPELL_OUT_UNITS table as a LINQ to SQL mapped, change-tracked
 * entity, with each of its nine columns kept in its own EditableValue wrapper. The typed property
 * setters and the string indexer both write into those wrappers, but only the setters raise
 * PropertyChanging and PropertyChanged, and only when the value differs. AcceptChanges,
 * RejectChanges, the IEditableObject calls, equality, hashing and serialization each work through
 * the same nine wrappers in one fixed order, while the Parent reference sits outside them. The
 * class also builds a data description of its table, columns, parent reference and lookup fields,
 * exported both as a static property and through a locator keyed by numeric class ID.
 */
namespace Ultima.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.Linq.Mapping;
	using Ultima.EditableObjects;
	using Ultima.ClassDescriptors;
	using Ultima.Localization;
	using System.Linq;

	/// <summary>
	/// Maps the class to KERNEL.SPELL_OUT_UNITS for LINQ to SQL; because the class also implements
	/// ISerializable, the formatter uses GetObjectData and the protected constructor below instead
	/// of copying fields by itself.
	/// </summary>
	[Table(Name="KERNEL.SPELL_OUT_UNITS")]
	[Serializable]
	[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit")]
	public class SpellOutUnit : IDictionaryRecord, IBusinessObject, IEntity, System.Runtime.Serialization.ISerializable, ICloneable, System.ComponentModel.IRevertibleChangeTracking, System.ComponentModel.IChangeTracking, System.ComponentModel.IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, System.IEquatable<SpellOutUnit>
	{
		/// <summary>
		/// These names feed the event arguments, IsPropertyChanged, the string indexer and the
		/// descriptor's property lists, so they must match the public property names exactly; a
		/// caller passing "Id" instead of "ID" to the indexer gets an ArgumentOutOfRangeException.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string parentIDPropertyName = "ParentID";
		private const string namePropertyName = "Name";
		private const string isOnePropertyName = "IsOne";
		private const string isTwoPropertyName = "IsTwo";
		private const string isManyPropertyName = "IsMany";
		private const string parentFactorPropertyName = "ParentFactor";
		private const string genderIDPropertyName = "GenderID";
		private const string languageIDPropertyName = "LanguageID";


		/// <summary>
		/// ID.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_ID")]
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[Browsable(true)]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public long ID
		{
			get
			{
				return this.idValue.Value;
			}
            set
            {
				// NotEqualsTo gates the write, so assigning the value already held raises no
				// events. When the value differs, PropertyChanging fires before the write so
				// handlers still see the old value, and PropertyChanged fires after it with the
				// new one. Every other typed setter in this class follows the same three-step
				// sequence with its own cached arguments.
				if(idValue.NotEqualsTo(value))
				{
					OnPropertyChanging(idPropertyChangingArgs);
					this.idValue.Value = value;
					OnPropertyChanged(idPropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Parent identity.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_ParentID")]
		[Column(Name="PARENT_ID", CanBeNull=true)]
		[Browsable(true)]
		public long? ParentID
		{
			get
			{
				return this.parentIDValue.Value;
			}
            set
            {
				// ParentID is the only nullable column, so null can be stored here; the Parent
				// object reference is a separate auto-property and this setter does not update it
				// when the key changes.
				if(parentIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(parentIDPropertyChangingArgs);
					this.parentIDValue.Value = value;
					OnPropertyChanged(parentIDPropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Name.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_Name")]
		[Column(Name="NAME", CanBeNull=false)]
		[Browsable(true)]
		public string Name
		{
			get
			{
				return this.nameValue.Value;
			}
            set
            {
				// No null check happens in this setter; the non-null rule for Name is carried only
				// by the Column mapping and by IsRequired in the descriptor.
				if(nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);
					this.nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Is one.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_IsOne")]
		[Column(Name="ONE", CanBeNull=false)]
		[Browsable(true)]
		public bool IsOne
		{
			get
			{
				return this.isOneValue.Value;
			}
            set
            {
				// IsOne, IsTwo and IsMany are stored independently, and nothing in this class
				// stops more than one of them from being true at the same time.
				if(isOneValue.NotEqualsTo(value))
				{
					OnPropertyChanging(isOnePropertyChangingArgs);
					this.isOneValue.Value = value;
					OnPropertyChanged(isOnePropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Is two.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_IsTwo")]
		[Column(Name="TWO", CanBeNull=false)]
		[Browsable(true)]
		public bool IsTwo
		{
			get
			{
				return this.isTwoValue.Value;
			}
            set
            {
				if(isTwoValue.NotEqualsTo(value))
				{
					OnPropertyChanging(isTwoPropertyChangingArgs);
					this.isTwoValue.Value = value;
					OnPropertyChanged(isTwoPropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Is many.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_IsMany")]
		[Column(Name="MANY", CanBeNull=false)]
		[Browsable(true)]
		public bool IsMany
		{
			get
			{
				return this.isManyValue.Value;
			}
            set
            {
				if(isManyValue.NotEqualsTo(value))
				{
					OnPropertyChanging(isManyPropertyChangingArgs);
					this.isManyValue.Value = value;
					OnPropertyChanged(isManyPropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Parent factor.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_ParentFactor")]
		[Column(Name="PARENT_FACTOR", CanBeNull=false)]
		[Browsable(true)]
		public decimal ParentFactor
		{
			get
			{
				return this.parentFactorValue.Value;
			}
            set
            {
				// Decimal equality ignores scale, so 1.0m and 1.00m are equal as decimals; whether
				// the wrapper treats them as a change is decided by NotEqualsTo.
				if(parentFactorValue.NotEqualsTo(value))
				{
					OnPropertyChanging(parentFactorPropertyChangingArgs);
					this.parentFactorValue.Value = value;
					OnPropertyChanged(parentFactorPropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Gender identity.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_GenderID")]
		[Column(Name="GENDER_ID", CanBeNull=false)]
		[Browsable(true)]
		public long GenderID
		{
			get
			{
				return this.genderIDValue.Value;
			}
            set
            {
				if(genderIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(genderIDPropertyChangingArgs);
					this.genderIDValue.Value = value;
					OnPropertyChanged(genderIDPropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Language identity.
		/// </summary>
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_LanguageID")]
		[Column(Name="LANG_ID", CanBeNull=false)]
		[Browsable(true)]
		public long LanguageID
		{
			get
			{
				return this.languageIDValue.Value;
			}
            set
            {
				if(languageIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(languageIDPropertyChangingArgs);
					this.languageIDValue.Value = value;
					OnPropertyChanged(languageIDPropertyChangedArgs);
				}
            }
        }
		
		/// <summary>
		/// Parent.
		/// </summary>
		[Association(IsForeignKey=true, ThisKey="ParentID", OtherKey="ID")]
		[LocalizedDisplayName(typeof(Metadata.SpellOutUnit), "Ultima.Metadata.Classes.Resources","SpellOutUnit_Parent")]
        public SpellOutUnit Parent { get; set; }
		
		/// <summary>
		/// Get whether the ID is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged
		{
			get
			{
				// Each of these IsXChanged accessors forwards to its wrapper's own IsChanged flag;
				// IsPropertyChanged maps names onto these accessors, and IsChanged combines all
				// nine wrapper flags.
				return this.idValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Get whether the ParentID is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsParentIDChanged
		{
			get
			{
				return this.parentIDValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Get whether the Name is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged
		{
			get
			{
				return this.nameValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Get whether the IsOne is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIsOneChanged
		{
			get
			{
				return this.isOneValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Get whether the IsTwo is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIsTwoChanged
		{
			get
			{
				return this.isTwoValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Get whether the IsMany is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIsManyChanged
		{
			get
			{
				return this.isManyValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Get whether the ParentFactor is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsParentFactorChanged
		{
			get
			{
				return this.parentFactorValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Get whether the GenderID is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsGenderIDChanged
		{
			get
			{
				return this.genderIDValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Get whether the LanguageID is modified.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsLanguageIDChanged
		{
			get
			{
				return this.languageIDValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Sets no fields itself; the copy constructor chains here before it fills the wrappers
		/// from another instance.
		/// </summary>
		public SpellOutUnit()
		{
		}
		
		/// <summary>
		/// Builds a new wrapper from each of the other instance's wrappers, so each object
		/// afterwards writes into its own wrapper objects. Only the nine column wrappers come
		/// across: Saved, the initialized flag, Parent, event subscribers and the lazily created
		/// link and dictionary stores all start fresh. A null argument leaves the object as the
		/// parameterless constructor would.
		/// </summary>
		public SpellOutUnit(SpellOutUnit other)
			: this()
		{
			if(other != null)
			{
				this.idValue = new EditableValue<long>(other.idValue);
				this.parentIDValue = new EditableValue<long?>(other.parentIDValue);
				this.nameValue = new EditableValue<string>(other.nameValue);
				this.isOneValue = new EditableValue<bool>(other.isOneValue);
				this.isTwoValue = new EditableValue<bool>(other.isTwoValue);
				this.isManyValue = new EditableValue<bool>(other.isManyValue);
				this.parentFactorValue = new EditableValue<decimal>(other.parentFactorValue);
				this.genderIDValue = new EditableValue<long>(other.genderIDValue);
				this.languageIDValue = new EditableValue<long>(other.languageIDValue);
			}
		}
		
		/// <summary>
		/// Constructor used for deserialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected SpellOutUnit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Restores the two flags from the keys "S" and "I" written by GetObjectData; if either
			// key is absent from the stream, GetBoolean throws SerializationException.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// Each wrapper reads its data with a StreamingContext that keeps the caller's State
			// and adds a fixed index from 0 to 8. A field must get the same index here as in
			// GetObjectData, so a new column needs the next free index, 9, in both methods.
			this.idValue = new EditableValue<long>(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
			this.parentIDValue = new EditableValue<long?>(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
			this.nameValue = new EditableValue<string>(info, new System.Runtime.Serialization.StreamingContext(context.State, 2));
			this.isOneValue = new EditableValue<bool>(info, new System.Runtime.Serialization.StreamingContext(context.State, 3));
			this.isTwoValue = new EditableValue<bool>(info, new System.Runtime.Serialization.StreamingContext(context.State, 4));
			this.isManyValue = new EditableValue<bool>(info, new System.Runtime.Serialization.StreamingContext(context.State, 5));
			this.parentFactorValue = new EditableValue<decimal>(info, new System.Runtime.Serialization.StreamingContext(context.State, 6));
			this.genderIDValue = new EditableValue<long>(info, new System.Runtime.Serialization.StreamingContext(context.State, 7));
			this.languageIDValue = new EditableValue<long>(info, new System.Runtime.Serialization.StreamingContext(context.State, 8));
			// Parent is restored as a full object, not by key, so a chain of parents is rebuilt
			// recursively through this same constructor; the event subscribers are NonSerialized
			// and come back empty.
			this.Parent = (Metadata.SpellOutUnit)info.GetValue("Parent", typeof(Metadata.SpellOutUnit));
		}
		/// <summary>
		/// Explicit implementation, reachable only through the ISerializable interface; it writes
		/// the two flags first, then each wrapper under its index, then the Parent object graph.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			idValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
			parentIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
			nameValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 2));
			isOneValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 3));
			isTwoValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 4));
			isManyValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 5));
			parentFactorValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 6));
			genderIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 7));
			languageIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 8));
			// Stores the whole Parent instance, not just ParentID, so the serialized size grows
			// with the depth of the parent chain; a null Parent is stored as null.
			info.AddValue("Parent", this.Parent);
		}
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so a clone starts with Saved false and
			// with no Parent or subscribers, even when the source has them.
			return new SpellOutUnit(this);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Does nothing, and raises no events, when no wrapper reports a change. Otherwise one
			// Changing/Changed pair with a null property name brackets all nine resets, so bound
			// views refresh every property once instead of getting nine separate events.
			if(this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.parentIDValue.RejectChanges();
				this.nameValue.RejectChanges();
				this.isOneValue.RejectChanges();
				this.isTwoValue.RejectChanges();
				this.isManyValue.RejectChanges();
				this.parentFactorValue.RejectChanges();
				this.genderIDValue.RejectChanges();
				this.languageIDValue.RejectChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges with the same guard and the same null-name event pair, but
			// calls AcceptChanges on each wrapper instead; Parent is not a wrapper and neither
			// method touches it.
			if(this.IsChanged)
			{
				this.OnPropertyChanging(allPropertiesChangingArgs);
				this.idValue.AcceptChanges();
				this.parentIDValue.AcceptChanges();
				this.nameValue.AcceptChanges();
				this.isOneValue.AcceptChanges();
				this.isTwoValue.AcceptChanges();
				this.isManyValue.AcceptChanges();
				this.parentFactorValue.AcceptChanges();
				this.genderIDValue.AcceptChanges();
				this.languageIDValue.AcceptChanges();
				this.OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
			    // ORs the nine wrapper flags with short-circuiting, returning as soon as one
			    // changed field is found; Parent, Saved and the initialized flag play no part.
			    return this.idValue.IsChanged ||
			    	   this.parentIDValue.IsChanged ||
			    	   this.nameValue.IsChanged ||
			    	   this.isOneValue.IsChanged ||
			    	   this.isTwoValue.IsChanged ||
			    	   this.isManyValue.IsChanged ||
			    	   this.parentFactorValue.IsChanged ||
			    	   this.genderIDValue.IsChanged ||
			    	   this.languageIDValue.IsChanged;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Forwards the IEditableObject call to every wrapper in declaration order without
			// raising any event.
			this.idValue.BeginEdit();
			this.parentIDValue.BeginEdit();
			this.nameValue.BeginEdit();
			this.isOneValue.BeginEdit();
			this.isTwoValue.BeginEdit();
			this.isManyValue.BeginEdit();
			this.parentFactorValue.BeginEdit();
			this.genderIDValue.BeginEdit();
			this.languageIDValue.BeginEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Reverts each wrapper's pending edit but raises no PropertyChanged, so a bound view
			// is not told about the values being rolled back.
			this.idValue.CancelEdit();
			this.parentIDValue.CancelEdit();
			this.nameValue.CancelEdit();
			this.isOneValue.CancelEdit();
			this.isTwoValue.CancelEdit();
			this.isManyValue.CancelEdit();
			this.parentFactorValue.CancelEdit();
			this.genderIDValue.CancelEdit();
			this.languageIDValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Ends the edit in each wrapper without raising events; how an edit session relates to
			// AcceptChanges and IsChanged is handled inside EditableValue.
			this.idValue.EndEdit();
			this.parentIDValue.EndEdit();
			this.nameValue.EndEdit();
			this.isOneValue.EndEdit();
			this.isTwoValue.EndEdit();
			this.isManyValue.EndEdit();
			this.parentFactorValue.EndEdit();
			this.genderIDValue.EndEdit();
			this.languageIDValue.EndEdit();
		}


		/// <summary>
		/// One wrapper per mapped column. Property accessors, change tracking, edit calls,
		/// equality, hashing, serialization and the copy constructor all list these nine fields, so
		/// a new column needs an entry in each of them.
		/// </summary>
		private EditableValue<long> idValue;
		private EditableValue<long?> parentIDValue;
		private EditableValue<string> nameValue;
		private EditableValue<bool> isOneValue;
		private EditableValue<bool> isTwoValue;
		private EditableValue<bool> isManyValue;
		private EditableValue<decimal> parentFactorValue;
		private EditableValue<long> genderIDValue;
		private EditableValue<long> languageIDValue;
		/// <summary>
		/// Backing fields for Saved and IEntity.Initialized; both are serialized, but the copy
		/// constructor does not copy them and Equals does not compare them.
		/// </summary>
		private bool saved;
		private bool initialized;
		/// <summary>
		/// Event arguments are created once per type and reused for every notification; each
		/// carries only a property name and is never modified after creation.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs =
			new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs =
			new PropertyChangedEventArgs(idPropertyName);
		private static PropertyChangingEventArgs parentIDPropertyChangingArgs =
			new PropertyChangingEventArgs(parentIDPropertyName);
		private static PropertyChangedEventArgs parentIDPropertyChangedArgs =
			new PropertyChangedEventArgs(parentIDPropertyName);
		private static PropertyChangingEventArgs namePropertyChangingArgs =
			new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs =
			new PropertyChangedEventArgs(namePropertyName);
		private static PropertyChangingEventArgs isOnePropertyChangingArgs =
			new PropertyChangingEventArgs(isOnePropertyName);
		private static PropertyChangedEventArgs isOnePropertyChangedArgs =
			new PropertyChangedEventArgs(isOnePropertyName);
		private static PropertyChangingEventArgs isTwoPropertyChangingArgs =
			new PropertyChangingEventArgs(isTwoPropertyName);
		private static PropertyChangedEventArgs isTwoPropertyChangedArgs =
			new PropertyChangedEventArgs(isTwoPropertyName);
		private static PropertyChangingEventArgs isManyPropertyChangingArgs =
			new PropertyChangingEventArgs(isManyPropertyName);
		private static PropertyChangedEventArgs isManyPropertyChangedArgs =
			new PropertyChangedEventArgs(isManyPropertyName);
		private static PropertyChangingEventArgs parentFactorPropertyChangingArgs =
			new PropertyChangingEventArgs(parentFactorPropertyName);
		private static PropertyChangedEventArgs parentFactorPropertyChangedArgs =
			new PropertyChangedEventArgs(parentFactorPropertyName);
		private static PropertyChangingEventArgs genderIDPropertyChangingArgs =
			new PropertyChangingEventArgs(genderIDPropertyName);
		private static PropertyChangedEventArgs genderIDPropertyChangedArgs =
			new PropertyChangedEventArgs(genderIDPropertyName);
		private static PropertyChangingEventArgs languageIDPropertyChangingArgs =
			new PropertyChangingEventArgs(languageIDPropertyName);
		private static PropertyChangedEventArgs languageIDPropertyChangedArgs =
			new PropertyChangedEventArgs(languageIDPropertyName);
		/// <summary>
		/// A null property name is the ComponentModel convention for "all properties changed";
		/// AcceptChanges and RejectChanges send this pair.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs =
			new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs =
			new PropertyChangedEventArgs(null);


		#region IEditableObject interface
		
		/// <summary>
		/// Targeting the event's backing field with NonSerialized keeps subscribers out of the
		/// serialized graph, so listener objects are neither written nor rebuilt.
		/// </summary>
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The delegate is copied to a local first, so a handler removed on another thread
			// between the null check and the call cannot cause a null invocation.
			var propertyChanged = this.PropertyChanged;
			if(propertyChanged != null)
			{
				propertyChanged(this, args);
			}
		}
		
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Same local-copy pattern as OnPropertyChanged, for the notification sent before a value
		/// is replaced.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			var propertyChanging = this.PropertyChanging;
			if(propertyChanging != null)
			{
				propertyChanging(this, args);
			}
		}
		#endregion
		#region IBusinessObject interface
		
		/// <summary>
		/// Flags if the entity is saved.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved
		{
			// This class only stores Saved and serializes it under "S"; it never sets the flag on
			// its own.
			get
			{
				return this.saved;
			}
			set
			{
				this.saved = value;
			}
		}
		#endregion
		#region IEntity interface
		
		/// <summary>
		/// Flags if the entity has been initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			// Explicit IEntity implementation, so the flag is visible only through that interface;
			// its backing field is serialized under "I".
			get
			{
				return this.initialized;
			}
			set
			{
				this.initialized = value;
			}
		}
		#endregion
        			#region IDictionaryRecord interface
        /// <summary>
        /// Gets or sets values of the record's properties.
        /// </summary>
		public object this[string propertyName]
		{
			// Both accessors delegate to the name switches below, so an unknown name throws
			// ArgumentOutOfRangeException instead of returning null.
			get { return this.GetPropertyValue(propertyName); }
			// Goes through SetPropertyValue, which writes to the wrapper directly and so raises
			// neither PropertyChanging nor PropertyChanged.
			set { this.SetPropertyValue(propertyName, value); }
		}
        /// <summary>
        /// Gets whether a property has been changed or not.
        /// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			// Names are matched case-sensitively against the constants; "ID" works, but "id" falls
			// to the default branch and throws ArgumentOutOfRangeException.
			switch(propertyName)
			{
				case idPropertyName: return this.IsIDChanged;
				case parentIDPropertyName: return this.IsParentIDChanged;
				case namePropertyName: return this.IsNameChanged;
				case isOnePropertyName: return this.IsIsOneChanged;
				case isTwoPropertyName: return this.IsIsTwoChanged;
				case isManyPropertyName: return this.IsIsManyChanged;
				case parentFactorPropertyName: return this.IsParentFactorChanged;
				case genderIDPropertyName: return this.IsGenderIDChanged;
				case languageIDPropertyName: return this.IsLanguageIDChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
        				/// <summary>
		/// Gets a property's value.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch(propertyName)
			{
				// Value-typed properties come back boxed, so callers must unbox to the exact type,
				// as in (long)record["ID"]; ParentID comes back as plain null, not as a boxed
				// value, when it holds no value.
				case idPropertyName : return this.ID;
				case parentIDPropertyName : return this.ParentID;
				case namePropertyName : return this.Name;
				case isOnePropertyName : return this.IsOne;
				case isTwoPropertyName : return this.IsTwo;
				case isManyPropertyName : return this.IsMany;
				case parentFactorPropertyName : return this.ParentFactor;
				case genderIDPropertyName : return this.GenderID;
				case languageIDPropertyName : return this.LanguageID;
				default : throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Sets a property's value.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName)
			{
				// Unboxing requires the exact stored type: a boxed int 5 passed for "ID" throws
				// InvalidCastException, and null passed for any value-typed column except ParentID
				// throws NullReferenceException. These writes skip the typed setters, so there is
				// no NotEqualsTo check and no change event.
				case idPropertyName : this.idValue.Value = (long)value; break;
				case parentIDPropertyName : this.parentIDValue.Value = (long?)value; break;
				case namePropertyName : this.nameValue.Value = (string)value; break;
				case isOnePropertyName : this.isOneValue.Value = (bool)value; break;
				case isTwoPropertyName : this.isTwoValue.Value = (bool)value; break;
				case isManyPropertyName : this.isManyValue.Value = (bool)value; break;
				case parentFactorPropertyName : this.parentFactorValue.Value = (decimal)value; break;
				case genderIDPropertyName : this.genderIDValue.Value = (long)value; break;
				case languageIDPropertyName : this.languageIDValue.Value = (long)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion
		
		#region Equality
		
		/// <summary>
		/// Determines whether the specified System.Object is equal to the current Metadata.SpellOutUnit.
		/// </summary>
		/// <param name="other">The other object.</param>
		/// <returns>True if the specified System.Object is equal to the current Metadata.SpellOutUnit.</returns>
		public override bool Equals(object other)
		{
			// Anything that is not a SpellOutUnit becomes null through the as-cast and therefore
			// compares unequal.
			return Equals(other as SpellOutUnit);
		}

		/// <summary>
		/// Determines whether the specified System.Object is equal to the current Metadata.SpellOutUnit.
		/// </summary>
		/// <param name="other">The other Metadata.SpellOutUnit.</param>
		/// <returns>True if the specified System.Object is equal to the current Metadata.SpellOutUnit.</returns>
		public bool Equals(SpellOutUnit other)
		{
            // Compares the nine wrappers pairwise and stops at the first difference; what makes
            // two wrappers equal is decided by EditableValue.Equals. Parent, Saved and the
            // initialized flag are not compared, so two rows with equal columns but different
            // Parent objects are equal.
            if(other == null) return false;
            if(!other.idValue.Equals(this.idValue)) return false;
            if(!other.parentIDValue.Equals(this.parentIDValue)) return false;
            if(!other.nameValue.Equals(this.nameValue)) return false;
            if(!other.isOneValue.Equals(this.isOneValue)) return false;
            if(!other.isTwoValue.Equals(this.isTwoValue)) return false;
            if(!other.isManyValue.Equals(this.isManyValue)) return false;
            if(!other.parentFactorValue.Equals(this.parentFactorValue)) return false;
            if(!other.genderIDValue.Equals(this.genderIDValue)) return false;
            if(!other.languageIDValue.Equals(this.languageIDValue)) return false;
            return true;
		}
		
		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			// XORs a fixed seed with each wrapper's hash over the same nine fields Equals uses, so
			// equal objects hash alike. XOR ignores order, so swapping values between two
			// same-typed wrappers such as IsOne and IsTwo leaves the result unchanged, and setting
			// any property changes the hash of an object already held in a hash-based collection.
			return 19088743 ^ 
				this.idValue.GetHashCode() ^
				this.parentIDValue.GetHashCode() ^
				this.nameValue.GetHashCode() ^
				this.isOneValue.GetHashCode() ^
				this.isTwoValue.GetHashCode() ^
				this.isManyValue.GetHashCode() ^
				this.parentFactorValue.GetHashCode() ^
				this.genderIDValue.GetHashCode() ^
				this.languageIDValue.GetHashCode();
		}
		#endregion
		
		#region Class Descriptor
		/// <summary>
		/// Gets the class descriptor.
		/// </summary>
		/// <value>The class descriptor.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public ClassDescriptors.IClassDescriptor ClassDescriptor
		{
			get
			{
				// Every instance returns the same static description; each read still builds a new
				// descriptor object.
				return StaticClassDescriptor;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		public static ClassDescriptors.IClassDescriptor StaticClassDescriptor
		{
			// Builds a fresh DictionaryDescriptor on every get and resolves each caption through
			// ResourceHelper at that moment, so two reads give distinct objects with the same
			// content. The Export attribute publishes it to MEF composition under the contract
			// name "AllDescriptors".
			get
			{
				// Restates the mapping as data: table and sequence names, a display format
				// matching ValueDisplayFormat, ParentID as the parent column, one entry per column
				// keyed by the shared name constants, and ID and Name as lookup fields. The Parent
				// reference gets its descriptor through a lambda, so building one descriptor does
				// not recursively build another.
				return new DictionaryDescriptor
				{
					// Base.
					ID = 202,	// Warning: generated negative values may conflict with current or added custom classes in the database! 
					Name = "SpellOutUnit",
					Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit"),
					Type = typeof(Metadata.SpellOutUnit),
					ImplementedInterfaces = new List<string>
					{
						"IDictionaryRecord",
					},
						// Extension.
						TableName = "KERNEL.SPELL_OUT_UNITS",
						MapObjectName = "KERNEL.SPELL_OUT_UNITS",
						SequenceName = "KERNEL.SPELL_OUT_UNITS_SEQ",
						// Base.
						Comments = "Spell out units.",
						Guid = new Guid("3df5b934-bc9b-db43-8bd4-a402992eea4d"),
						// Standard.
						DisplayFormat = "{ID}, {Name}",
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = "Name",
						// Parent column.
						ParentProperty = "ParentID",
						// Filter properties.
						FilterProperties = new List<string>
						{
							idPropertyName, 
							parentIDPropertyName, 
							namePropertyName, 
							isOnePropertyName, 
							isTwoPropertyName, 
							isManyPropertyName, 
							parentFactorPropertyName, 
							genderIDPropertyName, 
							languageIDPropertyName, 
						},
						// Icons.
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						// Properties.
						Properties = new List<DictionaryPropertyDescriptor>
						{
							// Id.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_ID"),
								// Scalar.
								Type = PropertyTypes.Integer,
								ColumnName = idPropertyName,
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Identity.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// ParentId.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = parentIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_ParentID"),
								// Scalar.
								Type = PropertyTypes.Integer,
								ColumnName = "PARENT_ID",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Parent identity.",
								StringSize = 0,
								IsRequired = false,
								// Dictionary.
								IsTranslatable = false
							},
							// Name.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = namePropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_Name"),
								// Scalar.
								Type = PropertyTypes.String,
								ColumnName = "NAME",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Name.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// IsOne.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = isOnePropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_IsOne"),
								// Scalar.
								Type = PropertyTypes.Boolean,
								ColumnName = "ONE",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Is one.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// IsTwo.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = isTwoPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_IsTwo"),
								// Scalar.
								Type = PropertyTypes.Boolean,
								ColumnName = "TWO",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Is two.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// IsMany.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = isManyPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_IsMany"),
								// Scalar.
								Type = PropertyTypes.Boolean,
								ColumnName = "MANY",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Is many.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// ParentFactor.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = parentFactorPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_ParentFactor"),
								// Scalar.
								Type = PropertyTypes.Decimal,
								ColumnName = "PARENT_FACTOR",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Parent factor.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// GenderId.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = genderIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_GenderID"),
								// Scalar.
								Type = PropertyTypes.Integer,
								ColumnName = "GENDER_ID",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Gender identity.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// LanguageId.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = languageIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_LanguageID"),
								// Scalar.
								Type = PropertyTypes.Integer,
								ColumnName = "LANG_ID",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Language identity.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
						},
						// References.
						References = new List<DictionaryReferenceDescriptor>
						{
							// Parent.
							new DictionaryReferenceDescriptor
							{
								// Base.
								ID = 0,
								Name = "Parent",
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_Parent"),
								// Reference.
								Type = "SpellOutUnit",
								ThisKey = parentIDPropertyName,
								Comments = "Parent.",
								GetClassDescriptor = () => StaticClassDescriptor,
							},
						},
						// Lookup properties.
						LookupProperties = new List<LookupPropertyDescriptor>()
						{
							new LookupPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_Lookup__ID"),
								//Extension.
								Comments = null,
							},
							new LookupPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = namePropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_Lookup__Name"),
								//Extension.
								Comments = null,
							},
						},
				};
			}
		}
		
		/// <summary>
		/// Gets the class descriptor by ID.
		/// </summary>
		[System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
		{
			// Exported to MEF under "DescriptorLocator" so a host can resolve a descriptor from
			// its numeric class ID; 202 is the only ID this switch recognizes.
			switch(id)
			{
				case 202: 
					// Holds its own copy of the same initializer as StaticClassDescriptor, so a
					// change to one must be repeated in the other, or the two ways of looking up
					// this class will return different descriptions.
					return new DictionaryDescriptor
					{
						// Base.
						ID = 202,	// Warning: generated negative values may conflict with current or added custom classes in the database! 
						Name = "SpellOutUnit",
						Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit"),
						Type = typeof(Metadata.SpellOutUnit),
						ImplementedInterfaces = new List<string>
						{
							"IDictionaryRecord",
						},
						// Extension.
						TableName = "KERNEL.SPELL_OUT_UNITS",
						MapObjectName = "KERNEL.SPELL_OUT_UNITS",
						SequenceName = "KERNEL.SPELL_OUT_UNITS_SEQ",
						// Base.
						Comments = "Spell out units.",
						Guid = new Guid("3df5b934-bc9b-db43-8bd4-a402992eea4d"),
						// Standard.
						DisplayFormat = "{ID}, {Name}",
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = "Name",
						// Parent column.
						ParentProperty = "ParentID",
						// Filter properties.
						FilterProperties = new List<string>
						{
							idPropertyName, 
							parentIDPropertyName, 
							namePropertyName, 
							isOnePropertyName, 
							isTwoPropertyName, 
							isManyPropertyName, 
							parentFactorPropertyName, 
							genderIDPropertyName, 
							languageIDPropertyName, 
						},
						// Icons.
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						// Properties.
						Properties = new List<DictionaryPropertyDescriptor>
						{
							// Id.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_ID"),
								// Scalar.
								Type = PropertyTypes.Integer,
								ColumnName = idPropertyName,
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Identity.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// ParentId.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = parentIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_ParentID"),
								// Scalar.
								Type = PropertyTypes.Integer,
								ColumnName = "PARENT_ID",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Parent identity.",
								StringSize = 0,
								IsRequired = false,
								// Dictionary.
								IsTranslatable = false
							},
							// Name.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = namePropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_Name"),
								// Scalar.
								Type = PropertyTypes.String,
								ColumnName = "NAME",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Name.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// IsOne.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = isOnePropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_IsOne"),
								// Scalar.
								Type = PropertyTypes.Boolean,
								ColumnName = "ONE",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Is one.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// IsTwo.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = isTwoPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_IsTwo"),
								// Scalar.
								Type = PropertyTypes.Boolean,
								ColumnName = "TWO",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Is two.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// IsMany.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = isManyPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_IsMany"),
								// Scalar.
								Type = PropertyTypes.Boolean,
								ColumnName = "MANY",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Is many.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// ParentFactor.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = parentFactorPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_ParentFactor"),
								// Scalar.
								Type = PropertyTypes.Decimal,
								ColumnName = "PARENT_FACTOR",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Parent factor.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// GenderId.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = genderIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_GenderID"),
								// Scalar.
								Type = PropertyTypes.Integer,
								ColumnName = "GENDER_ID",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Gender identity.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
							// LanguageId.
							new DictionaryPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = languageIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_LanguageID"),
								// Scalar.
								Type = PropertyTypes.Integer,
								ColumnName = "LANG_ID",
								DefaultValue = string.Empty,
								// Extension.
								Comments = "Language identity.",
								StringSize = 0,
								IsRequired = true,
								// Dictionary.
								IsTranslatable = false
							},
						},
						// References.
						References = new List<DictionaryReferenceDescriptor>
						{
							// Parent.
							new DictionaryReferenceDescriptor
							{
								// Base.
								ID = 0,
								Name = "Parent",
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_Parent"),
								// Reference.
								Type = "SpellOutUnit",
								ThisKey = parentIDPropertyName,
								Comments = "Parent.",
								GetClassDescriptor = () => StaticClassDescriptor,
							},
						},
						// Lookup properties.
						LookupProperties = new List<LookupPropertyDescriptor>()
						{
							new LookupPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_Lookup__ID"),
								//Extension.
								Comments = null,
							},
							new LookupPropertyDescriptor
							{
								// Base.
								ID = 0,
								Name = namePropertyName,
								Caption = ResourceHelper.GetString(typeof(Metadata.SpellOutUnit).Assembly, "Ultima.Metadata.Classes.Resources", "SpellOutUnit_Lookup__Name"),
								//Extension.
								Comments = null,
							},
						},
					};
			}
			// Any ID other than 202 yields null rather than an exception, so callers must check
			// the result.
			return null;
		}
		#endregion
		
		#region ToString
		
		/// <summary>
		/// Returns a string that represents this object's current value.
		/// </summary>
		/// <returns>A string that represents this object's current value.</returns>
		public override string ToString()
		{
			try
			{
				// Fills ValueDisplayFormat from this object's properties through the FormatWith
				// extension; its placeholders name the ID and Name properties.
				return StringFormatWithExtension.FormatWith(ValueDisplayFormat, this);
			}
			catch(System.FormatException exception)
			{
			    // Only FormatException is caught: it is written to the trace listeners and turned
			    // into an explanatory string, so a bad placeholder does not make ToString throw,
			    // while any other exception still propagates.
			    System.Diagnostics.Trace.WriteLine(exception.ToString());
				return "SpellOutUnit.DisplayFormat references a property that doesn't exist. " + exception.Message;
			}
		}
		#endregion

		/// <summary>
		/// Kept identical to the descriptor's DisplayFormat. As a public const, its text is copied
		/// into every assembly that uses it at compile time, so those assemblies keep the old text
		/// until they are rebuilt.
		/// </summary>
		public const string ValueDisplayFormat = @"{ID}, {Name}";
		
		#region LinkTables
		/// <summary>
		/// Created on first access to LinkTables and reused after that; the copy constructor does
		/// not carry it over.
		/// </summary>
		private Ultima.EditableObjects.KeyValueStore<string, ILinkTable> linkTableStore;

		/// <summary>
		/// Explicit IDictionaryRecord member, reachable only through that interface.
		/// </summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				if (this.linkTableStore == null)
				{
					// Hands the two private methods below to the store as its getter and setter.
					this.linkTableStore = 
						new EditableObjects.KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable);
				}
				return this.linkTableStore;
			}
		}

		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			// Throws for any name, so every link-table write passed here from the store ends in
			// ArgumentOutOfRangeException.
			throw new ArgumentOutOfRangeException("linkTableName");
		}

		private ILinkTable GetLinkTable(string linkTableName)
		{
			// Throws for any name, so no link table can be read for this record through the store.
			throw new ArgumentOutOfRangeException("linkTableName");
		}
		#endregion

		#region DictionaryLists
		/// <summary>
		/// Created on first access to DictionaryLists and reused after that, following the same
		/// lazy pattern as the link-table store.
		/// </summary>
		private Ultima.EditableObjects.KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				if (this.dictionaryTableStore == null)
				{
					// Hands the two private methods below to the store as its getter and setter.
					this.dictionaryTableStore = 
						new EditableObjects.KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable);
				}
				return this.dictionaryTableStore;
			}
		}

		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			// Throws for any name, so every dictionary-table write passed here from the store ends
			// in ArgumentOutOfRangeException.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}

		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			// Throws for any name, so no dictionary table can be read for this record through the
			// store.
			throw new ArgumentOutOfRangeException("dictionaryTableName");
		}
		#endregion
	}
}
