/*
 * Maps one row of the KERNEL.PRINTER_PERMISSIONS table, described in its own metadata as a role to
 * printer permission link, as a LINQ to SQL entity with change tracking. Each of the three mapped
 * columns is held in an EditableValue wrapper, and the public setters, RejectChanges and
 * AcceptChanges raise PropertyChanging before and PropertyChanged after touching those wrappers.
 * IsChanged, the edit methods, equality, hashing, the indexer, copying and binary serialization
 * all work through the same three wrappers, so a new column has to be added to each of them. Two
 * static members exported for composition build a LinkTableDescriptor for the table, its columns
 * and its Printer reference.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Linq;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.IO.Compression;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	/// The entity's composite primary key is the pair RoleID and PrinterID, both marked
	/// IsPrimaryKey on their columns, so a role and printer pair can appear only once and Revoked
	/// is the only non-key value.
	/// </summary>
	[Serializable()]
	[Table(Name = "KERNEL.PRINTER_PERMISSIONS")]
	[LocalizedDisplayName(typeof(Ultima.Metadata.RolePrinterPermission), "Ultima.Metadata.Classes.Resources", "RolePrinterPermission")]
	public class RolePrinterPermission : ILinkTableRecord, IEntity, ICloneable, IRevertibleChangeTracking, IEditableObject, ISerializable, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RolePrinterPermission>
	{
		/// <summary>
		/// These names must match the C# property names exactly, because the indexer,
		/// IsPropertyChanged and the descriptor's property and filter lists all switch on or copy
		/// these strings.
		/// </summary>
		private const string roleIDPropertyName = "RoleID";
		private const string printerIDPropertyName = "PrinterID";
		private const string revokedPropertyName = "Revoked";
		
		/// <summary>
		/// Shared by ToString and by both descriptor builders as the display format, so changing it
		/// changes both at once.
		/// </summary>
		public const string ValueDisplayFormat = "";
		
		/// <summary>
		/// Event argument objects are built once per type and reused on every notification instead
		/// of being allocated per change.
		/// </summary>
		private static readonly PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		private static readonly PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
		private static readonly PropertyChangingEventArgs printerIDPropertyChangingArgs = new PropertyChangingEventArgs(printerIDPropertyName);
		private static readonly PropertyChangedEventArgs printerIDPropertyChangedArgs = new PropertyChangedEventArgs(printerIDPropertyName);
		private static readonly PropertyChangingEventArgs revokedPropertyChangingArgs = new PropertyChangingEventArgs(revokedPropertyName);
		private static readonly PropertyChangedEventArgs revokedPropertyChangedArgs = new PropertyChangedEventArgs(revokedPropertyName);
		/// <summary>
		/// A null property name is the INotifyPropertyChanged convention for all properties
		/// changed, which RejectChanges and AcceptChanges use because they may reset several
		/// columns at once.
		/// </summary>
		private static readonly PropertyChangingEventArgs allPropertiesChangingArgs =new PropertyChangingEventArgs(null);
		private static readonly PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		
		// ========================================================
		// Properties
		// ========================================================

		private EditableValue<long> roleIDValue;

		/// <summary>
		/// Role ID
		/// </summary>
		[Column(
			Name = "ROLE_ID",
			CanBeNull = false,
			IsPrimaryKey = true
		)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(RolePrinterPermission), "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_RoleID")]
		public long RoleID
		{
			// Reads the current, possibly edited, value held by the wrapper.
			get
			{
				return roleIDValue.Value;
			}
			set
			{
				// Events fire only when the wrapper reports the new value as different, so
				// assigning the current value again raises nothing; when they do fire the order is
				// PropertyChanging, write, PropertyChanged.
				if (roleIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Starts at -1 in the default constructor, which matches the DefaultValue of "-1" given
		/// for PrinterID in the descriptor.
		/// </summary>
		private EditableValue<long> printerIDValue;

		/// <summary>
		/// Printer ID
		/// </summary>
		[Column(
			Name = "PRINTER_ID",
			CanBeNull = false,
			IsPrimaryKey = true
		)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(RolePrinterPermission), "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_PrinterID")]
		public long PrinterID
		{
			get
			{
				return printerIDValue.Value;
			}
			set
			{
				if (printerIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(printerIDPropertyChangingArgs);
					printerIDValue.Value = value;
					OnPropertyChanged(printerIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Holds the only non-key column; changing it does not change the row's identity in the
		/// table.
		/// </summary>
		private EditableValue<bool> revokedValue;

		/// <summary>
		/// Revoked
		/// </summary>
		[Column(
			Name = "REVOKED",
			CanBeNull = false,
			IsPrimaryKey = false
		)]
		[Browsable(true)]
		[LocalizedDisplayName(typeof(RolePrinterPermission), "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_Revoked")]
		public bool Revoked
		{
			get
			{
				return revokedValue.Value;
			}
			set
			{
				if (revokedValue.NotEqualsTo(value))
				{
					OnPropertyChanging(revokedPropertyChangingArgs);
					revokedValue.Value = value;
					OnPropertyChanged(revokedPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Printer
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = "PrinterID", OtherKey = "ID")]
		[LocalizedDisplayName(typeof(RolePrinterPermission), "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_Printer")]
		public Printer Printer { get; set; }

		// ========================================================
		// Change properties
		// ========================================================

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged
		{
			// Reports the wrapper's own flag, so it can be true for one column while the others
			// are false; IsChanged combines all three.
			get
			{
				return roleIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Used by IsPropertyChanged when given the PrinterID name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPrinterIDChanged
		{
			get
			{
				return printerIDValue.IsChanged;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRevokedChanged
		{
			// Used by IsPropertyChanged when given the Revoked name.
			get
			{
				return revokedValue.IsChanged;
			}
		}

		// ========================================================
		// Construction
		// ========================================================

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public RolePrinterPermission() :
			base()
		{
			// RoleID and Revoked use the wrapper's parameterless form while PrinterID is given
			// -1L, so a fresh instance has PrinterID -1 rather than 0.
			roleIDValue = new EditableValue<long>();
			printerIDValue = new EditableValue<long>(-1L);
			revokedValue = new EditableValue<bool>();
		}

		/// <summary>
		/// Initializes a new instance of the class by copying the specified
		///     instance.
		/// </summary>
		/// <param name="other">
		/// The instance to copy.
		/// </param>
		public RolePrinterPermission(RolePrinterPermission other) :
			this()
		{
			// Because this() runs first, passing null still yields a fully defaulted instance
			// instead of throwing; only the three wrappers are copied, so Printer, Saved and the
			// initialized flag are left at their defaults on the copy.
			if ((other != null))
			{
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				printerIDValue = new EditableValue<long>(other.printerIDValue);
				revokedValue = new EditableValue<bool>(other.revokedValue);
			}
		}

		// ========================================================
		// Serialization
		// ========================================================

		/// <summary>
		/// Initializes a new instance of the class from the specified values.
		/// </summary>
		/// <param name="info">
		/// The object to populate with serialization data.
		/// </param>
		/// <param name="context">
		/// The destination context.
		/// </param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RolePrinterPermission(SerializationInfo info, StreamingContext context)
		{
			// Each field is read back under the same key that GetObjectData wrote, "S" and "I", so
			// the two methods must keep their keys in step.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Each wrapper gets a StreamingContext with the original state and an extra value of
			// 0, 1 or 2; GetObjectData passes the same number for the same field, so the numbers
			// and their pairing must stay matched or fields are read back into the wrong wrapper.
			roleIDValue = new EditableValue<long>(
				info, 
				new StreamingContext(context.State, 0)
			);
			printerIDValue = new EditableValue<long>(
				info, 
				new StreamingContext(context.State, 1)
			);
			revokedValue = new EditableValue<bool>(
				info, 
				new StreamingContext(context.State, 2)
			);
			// Printer is restored as an object graph under the "Printer" key, so a serialized
			// record carries its loaded printer along with it.
			this.Printer = (Ultima.Metadata.Printer)info.GetValue("Printer", typeof(Ultima.Metadata.Printer));
		}

		/// <summary>
		/// Populates a ISerializable with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">
		/// The ISerializable to populate with data.
		/// </param>
		/// <param name="context">
		/// The destination for this serialization.
		/// </param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the two flags, then the three wrappers with their 0, 1 and 2 contexts, then
			// Printer; the serialization constructor reads the same keys and contexts.
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			printerIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			revokedValue.GetObjectData(info, new StreamingContext(context.State, 2));
			info.AddValue("Printer", this.Printer);
		}

		// ========================================================
		// ICloneable
		// ========================================================

		/// <summary>
		/// Creates a copy of the instance.
		/// </summary>
		/// <returns>
		/// A copy of the instance.
		/// </returns>
		object ICloneable.Clone()
		{
			// Delegates to the copy constructor, so the clone has equal column values and tracking
			// state but no Printer reference and cleared Saved and initialized flags.
			return new RolePrinterPermission(this);
		}

		// ========================================================
		// IChangeTracking/IRevertibleChangeTracking
		// ========================================================

		/// <summary>
		/// Discards the changes and restores the original values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// The IsChanged guard means no events are raised when nothing was edited; otherwise
			// one all-properties notification brackets the three rollbacks instead of one per
			// column.
			if (this.IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				printerIDValue.RejectChanges();
				revokedValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Resets the object state to unmodified.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Mirrors RejectChanges but makes the current values the new baseline, after which
			// IsChanged reads false until the next edit.
			if (this.IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				printerIDValue.AcceptChanges();
				revokedValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Gets whether any of the properties have changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// Short-circuits on the first changed wrapper; for example, after only Revoked is
				// set, the first two checks are false and the third decides the result.
				return this.roleIDValue.IsChanged ||
					this.printerIDValue.IsChanged ||
					this.revokedValue.IsChanged;
			}
		}

		// ========================================================
		// IEditableObject
		// ========================================================

		/// <summary>
		/// Begins an edit operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Opens an edit on each wrapper in turn; unlike the property setters, these edit
			// methods raise no change events.
			roleIDValue.BeginEdit();
			printerIDValue.BeginEdit();
			revokedValue.BeginEdit();
		}

		/// <summary>
		/// Cancels an edit operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Undoes the edit on each wrapper; bound views are not notified by this method, since
			// no PropertyChanged is raised here.
			roleIDValue.CancelEdit();
			printerIDValue.CancelEdit();
			revokedValue.CancelEdit();
		}

		/// <summary>
		/// Commits an edit operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Commits the edit on each wrapper, in the same field order as BeginEdit and
			// CancelEdit.
			roleIDValue.EndEdit();
			printerIDValue.EndEdit();
			revokedValue.EndEdit();
		}

		// ========================================================
		// INotifyPropertyChanged
		// ========================================================

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised only if at least one handler is attached; the args come from the cached static
		/// instances above.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, args);
			}
		}

		// ========================================================
		// INotifyPropertyChanging
		// ========================================================

		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Paired with OnPropertyChanged and called just before a wrapper is written, so handlers
		/// can still read the old value.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, args);
			}
		}

		/// <summary>
		/// Backs the Saved flag; it is carried through serialization under the "S" key but is not
		/// copied by the copy constructor.
		/// </summary>
		private bool saved;

		/// <summary>
		/// A plain flag with no change notification and no effect on IsChanged or equality.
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
				saved = value;
			}
		}

		/// <summary>
		/// Backs IEntity.Initialized and is serialized under the "I" key.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// Implemented explicitly, so it is reachable only through an IEntity reference.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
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
		
		// ========================================================
		// Indexer
		// ========================================================

		/// <summary>
		/// Gets or sets the value of the specified property.
		/// </summary>
		/// <param name="propertyName">
		/// The name of the property to get or set.
		/// </param>
		/// <returns>
		/// The specified property's value.
		/// </returns>
		public object this[string propertyName]
		{
			get
			{
				// Any name other than the three column names, including "Printer", ends in
				// ArgumentOutOfRangeException from GetPropertyValue.
				return GetPropertyValue(propertyName);
			}
			set
			{
				// Goes through SetPropertyValue, which writes the wrapper directly, so setting by
				// name raises no PropertyChanging or PropertyChanged events, unlike the typed
				// setters.
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// Gets whether the specified property has been changed.
		/// </summary>
		/// <param name="propertyName">
		/// The property to check.
		/// </param>
		/// <returns>
		/// Whether the specified property has been changed.
		/// </returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// Matching is exact and case-sensitive on the constant names; for example "roleid"
			// falls to the default branch and throws.
			switch (propertyName)
			{
				case roleIDPropertyName:
					return this.IsRoleIDChanged;
				case printerIDPropertyName:
					return this.IsPrinterIDChanged;
				case revokedPropertyName:
					return this.IsRevokedChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Returns the value of the specified property.
		/// </summary>
		/// <param name="propertyName">
		/// The property to get.
		/// </param>
		/// <returns>
		/// The specified property's value.
		/// </returns>
		private object GetPropertyValue(string propertyName)
		{
			// The long and bool values come back boxed as object.
			switch (propertyName)
			{
				case roleIDPropertyName:
					return this.roleIDValue.Value;
				case printerIDPropertyName:
					return this.printerIDValue.Value;
				case revokedPropertyName:
					return this.revokedValue.Value;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Sets the value of the specified property.
		/// </summary>
		/// <param name="propertyName">
		/// The property to set.
		/// </param>
		/// <param name="value">
		/// The value.
		/// </param>
		private void SetPropertyValue(string propertyName, object value)
		{
			// Each case unboxes with a direct cast, so the boxed type must match exactly: a boxed
			// int passed for RoleID throws InvalidCastException rather than being widened to long.
			switch (propertyName)
			{
				case roleIDPropertyName:
					this.roleIDValue.Value = ((long)(value));
					break;
				case printerIDPropertyName:
					this.printerIDValue.Value = ((long)(value));
					break;
				case revokedPropertyName:
					this.revokedValue.Value = ((bool)(value));
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		// ========================================================
		// Equality
		// ========================================================

		/// <summary>
		/// Determines if the instance is equal to another instance.
		/// </summary>
		/// <param name="other">
		/// The instance with which to compare.
		/// </param>
		/// <returns>
		/// Whether the two instances are equal.
		/// </returns>
		public override bool Equals(object other)
		{
			// A non-RolePrinterPermission argument becomes null through the as cast and so
			// compares unequal.
			return Equals(other as RolePrinterPermission);
		}

		/// <summary>
		/// Determines if the the instance is equal to another instance.
		/// </summary>
		/// <param name="other">
		/// The instance with which to compare.
		/// </param>
		/// <returns>
		/// Whether the two instances are equal.
		/// </returns>
		public bool Equals(RolePrinterPermission other)
		{
			// Compares wrapper against wrapper in the order RoleID, PrinterID, Revoked and stops
			// at the first mismatch; Printer, Saved and initialized take no part.
			if ((other == null))
			{
				return false;
			}
			else if (!other.roleIDValue.Equals(this.roleIDValue))
			{
				return false;
			}
			else if (!other.printerIDValue.Equals(this.printerIDValue))
			{
				return false;
			}
			else if (!other.revokedValue.Equals(this.revokedValue))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Gets a hash value for the instance.
		/// </summary>
		/// <returns>
		/// The type's hash code
		///     value.
		/// </returns>
		public override int GetHashCode()
		{
			// Combines a fixed seed with the three wrapper hashes by XOR, so it uses the same
			// three fields as Equals; because XOR is order-free, swapping the role and printer
			// wrappers between two records gives the same hash.
			return (19088743 ^ this.roleIDValue.GetHashCode() ^ this.printerIDValue.GetHashCode() ^ this.revokedValue.GetHashCode());
		}

		// ========================================================
		// Class Descriptor
		// ========================================================

		/// <summary>
		/// Gets the <see cref="RolePrinterPermission"/> descriptor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get
			{
				// Returns a newly built descriptor on every read, since StaticClassDescriptor
				// constructs one each time rather than caching it.
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Gets the <see cref="RolePrinterPermission"/> descriptor without an
		///     instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// Exported under the "AllDescriptors" contract for composition; building the
				// descriptor on each access means callers may change their copy without affecting
				// others.
				LinkTableDescriptor result = new LinkTableDescriptor();
				// The numeric identifier here is the same value GetDescriptorByID matches, so the
				// two must be kept equal.
				result.ID = 315;
				result.Name = "RolePrinterPermission";
				result.Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission");
				result.Type = typeof(Ultima.Metadata.RolePrinterPermission);
				// Declares the record as a link table entry, matching the ILinkTableRecord
				// interface the class implements.
				result.ImplementedInterfaces = new List<string>() { "ILinkTableRecord" };
				result.TableName = "KERNEL.PRINTER_PERMISSIONS";
				result.MapObjectName = "KERNEL.PRINTER_PERMISSIONS";
				result.Comments = "Role to printer permission link.";
				// Filtering is offered on all three column names, reusing the same constants as
				// the indexer.
				result.FilterProperties = new List<string>() { roleIDPropertyName, printerIDPropertyName, revokedPropertyName };
				result.Icon = null;
				result.LargeIcon = null;
				result.DisplayFormat = ValueDisplayFormat;
				result.IsKernel = true;
				result.IconName = null;
				result.LargeIconName = null;
				// The column descriptors list RoleID, PrinterID and Revoked in the same order as
				// the fields, with both ID columns flagged as required primary keys as in their
				// Column attributes.
				result.Properties = new List<LinkTablePropertyDescriptor>()
				{
					new LinkTablePropertyDescriptor
					{
						// Every column and reference descriptor in this list has an ID of 0; only
						// the table descriptor carries a distinct ID.
						ID = 0,
						Name = roleIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_RoleID"),
						Type = PropertyTypes.String,
						ColumnName = "ROLE_ID",
						DefaultValue = "",
						Comments = "Role ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
					new LinkTablePropertyDescriptor
					{
						ID = 0,
						Name = printerIDPropertyName,
						Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_PrinterID"),
						Type = PropertyTypes.String,
						ColumnName = "PRINTER_ID",
						DefaultValue = "-1",
						Comments = "Printer ID.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = true
					},
					new LinkTablePropertyDescriptor
					{
						ID = 0,
						Name = revokedPropertyName,
						Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_Revoked"),
						Type = PropertyTypes.Boolean,
						ColumnName = "REVOKED",
						DefaultValue = "",
						Comments = "Revoked.",
						StringSize = 0,
						IsRequired = true,
						IsPrimaryKey = false
					}
				};
				// The single reference ties PrinterID to Printer, as the Association attribute on
				// the Printer property does with ThisKey "PrinterID".
				result.References = new List<LinkTableReferenceDescriptor>()
				{
					new LinkTableReferenceDescriptor
					{
						// GetClassDescriptor is a lambda, so the Printer descriptor is only built
						// when a caller invokes it, not while this descriptor is being built.
						ID = 0,
						Name = "Printer",
						Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_Printer"),
						Type = "Printer",
						ThisKey = printerIDPropertyName,
						Comments = "Printer.",
						GetClassDescriptor = () => Ultima.Metadata.Printer.StaticClassDescriptor
					}
				};
				
				// The caller receives a complete descriptor with properties and references already
				// filled in.
				return result;
			}
		}

		/// <summary>
		/// Exported as a method under the "DescriptorLocator" contract, so a composition host can
		/// ask this class for a descriptor by numeric ID.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Recognises only the one ID this class owns; any other ID returns null so other
			// locators can be tried.
			switch (id)
			{
				// Builds a descriptor with the same values StaticClassDescriptor sets, so an edit
				// to one builder must be repeated in the other to keep them identical.
				case 315:
					LinkTableDescriptor result = new LinkTableDescriptor();
					result.ID = 315;
					result.Name = "RolePrinterPermission";
					result.Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission");
					result.Type = typeof(Ultima.Metadata.RolePrinterPermission);
					result.ImplementedInterfaces = new List<string>() { "ILinkTableRecord" };
					result.TableName = "KERNEL.PRINTER_PERMISSIONS";
					result.MapObjectName = "KERNEL.PRINTER_PERMISSIONS";
					result.Comments = "Role to printer permission link.";
					result.FilterProperties = new List<string>() { roleIDPropertyName, printerIDPropertyName, revokedPropertyName };
					result.Icon = null;
					result.LargeIcon = null;
					result.DisplayFormat = ValueDisplayFormat;
					result.IsKernel = true;
					result.IconName = null;
					result.LargeIconName = null;
					result.Properties = new List<LinkTablePropertyDescriptor>()
					{
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = roleIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_RoleID"),
							Type = PropertyTypes.String,
							ColumnName = "ROLE_ID",
							DefaultValue = "",
							Comments = "Role ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = printerIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_PrinterID"),
							Type = PropertyTypes.String,
							ColumnName = "PRINTER_ID",
							DefaultValue = "-1",
							Comments = "Printer ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = revokedPropertyName,
							Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_Revoked"),
							Type = PropertyTypes.Boolean,
							ColumnName = "REVOKED",
							DefaultValue = "",
							Comments = "Revoked.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = false
						}
					};
					result.References = new List<LinkTableReferenceDescriptor>()
					{
						new LinkTableReferenceDescriptor
						{
							ID = 0,
							Name = "Printer",
							Caption = ResourceHelper.GetString(typeof(Ultima.Metadata.RolePrinterPermission).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermission_Printer"),
							Type = "Printer",
							ThisKey = printerIDPropertyName,
							Comments = "Printer.",
							GetClassDescriptor = () => Ultima.Metadata.Printer.StaticClassDescriptor
						}
					};
					// A new instance is returned on each matching call, as with
					// StaticClassDescriptor.
					return result;
				default:
					// A null result means the ID does not belong to this type.
					return null;
			}
		}
		
		// ========================================================
		// ToString
		// ========================================================

		public override string ToString()
		{
			// Only FormatException is caught here; any other exception from formatting propagates
			// to the caller.
			try
			{
				// Formats the record using the shared ValueDisplayFormat with this instance as the
				// source of values.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				// The full exception is written to the trace listeners, while the returned text
				// carries only its message, so display code gets a readable string instead of an
				// exception.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return "RolePrinterPermission.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

	}

}
