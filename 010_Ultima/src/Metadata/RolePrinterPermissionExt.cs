/*
 * Represents one row of a link table that pairs a role ID with a printer ID, where the two long
 * IDs together form the primary key. Each ID lives in an EditableValue holder, which does the
 * change tracking, edit sessions and serialization that the class forwards to both holders in
 * turn. Typed setters raise PropertyChanging before a store and PropertyChanged after it. The
 * string indexer gives name-based access to the same holders. Two static members build the
 * metadata descriptor (ID 316) for this table, one exported under "AllDescriptors" and one as an
 * ID lookup under "DescriptorLocator".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

using Ultima.Metadata;
using Ultima.Collections;
using Ultima.ClassDescriptors;
using Ultima.Metadata.Constants;
using Ultima.EditableObjects;
using Ultima.TransactionSupport;
using Ultima.DBAccess;
using Ultima.DBAccess.Query;
using Ultima.DBProviders;
using Ultima.Core;
using Ultima.Localization;
using Ultima.Utils;

namespace Ultima.Metadata {
    #region RolePrinterPermissionExt : ILinkTableRecord

///<summary>
/// Role to printer permission link (role — permission on any level).
///</summary>
	[Serializable()]
	[Table(Name = "KERNEL.PRINTER_PERMISSIONS_EXT")]
	[LocalizedDisplayName( typeof(RolePrinterPermissionExt), "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt" )]
	public class RolePrinterPermissionExt : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RolePrinterPermissionExt> {
		/// <summary>
		/// Empty display format; ToString passes the same empty literal to FormatWith.
		/// </summary>
		public const string ValueDisplayFormat = "";

		#region Property identifiers

		/// <summary>
		/// Exact, case-sensitive names matched by the indexer switches and listed in the
		/// descriptors' FilterProperties, so they must stay equal to the property names.
		/// </summary>
		private const string roleIDPropertyName	= "RoleID";
		private const string printerIDPropertyName	= "PrinterID";

		#endregion
		#region Value holders

		/// <summary>
		/// Holders for the two key columns; every read, write, change flag and edit call goes
		/// through them.
		/// </summary>
		EditableValue<long> roleIDValue;
		EditableValue<long> printerIDValue;

		#endregion
 		#region PropertyChangingEventArgs & PropertyChangedEventArgs for all properties

		/// <summary>
		/// Event argument objects are created once and reused for every notification of that
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs("RoleID");
		private static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs("RoleID");
		private static PropertyChangingEventArgs printerIDPropertyChangingArgs = new PropertyChangingEventArgs("PrinterID");
		private static PropertyChangedEventArgs printerIDPropertyChangedArgs = new PropertyChangedEventArgs("PrinterID");

		/// <summary>
		/// A null property name tells binding listeners that all properties changed; used by
		/// RejectChanges and AcceptChanges.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#endregion
		#region Properties

		[LocalizedDisplayName(typeof(RolePrinterPermissionExt), "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt_RoleID")]
		[Column(Name = "ROLE_ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		public long RoleID {
			get { return roleIDValue.Value; }
			set {
				// Assigning the value already held raises no events, so listeners only see real
				// changes.
				if (roleIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		[Column(Name = "PRINTER_ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(RolePrinterPermissionExt), "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt_PrinterID")]
		[Browsable(true)]
 		public long PrinterID {
			get { return printerIDValue.Value; }
			set {
				if (printerIDValue.NotEqualsTo(value)) {
					OnPropertyChanging(printerIDPropertyChangingArgs);
					printerIDValue.Value = value;
					OnPropertyChanged(printerIDPropertyChangedArgs);
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged { get { return roleIDValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPrinterIDChanged { get { return printerIDValue.IsChanged; } }

		#endregion

		#region Constructors

		public RolePrinterPermissionExt() {
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="other">Another object</param>
		public RolePrinterPermissionExt(RolePrinterPermissionExt other) : this() {
			// With a null argument the holders keep their field defaults; saved and initialized
			// are never copied, so a copy starts with both false.
			if (other != null) {
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				printerIDValue = new EditableValue<long>(other.printerIDValue);
			}
		}

		#endregion
		#region ISerializable Members

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RolePrinterPermissionExt(SerializationInfo info, StreamingContext context) {
			// Reads back the "S" and "I" keys written by GetObjectData; the key names must stay
			// identical in both places.
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// The same 0 and 1 markers are passed in GetObjectData, so each holder reads its data
			// back with the marker it wrote it with.
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			printerIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			printerIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
		}

		#endregion
		#region ICloneable Members

		object ICloneable.Clone() {
			// The clone is built with the copy constructor, so it has fresh holders made from this
			// object's holders and false Saved and initialized flags.
			return new RolePrinterPermissionExt(this);
		}

		/// <summary>
		/// Rejects properties' changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges() {
			// Notifies only when something changed; both holders are reverted between one
			// all-properties Changing event and one all-properties Changed event.
			if (IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.RejectChanges();
				printerIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Accepts properties' changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges() {
			// Same pattern as RejectChanges, but each holder keeps its current value as accepted.
			if (IsChanged) {
				OnPropertyChanging(allPropertiesChangingArgs);
				roleIDValue.AcceptChanges();
				printerIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Indicates whether properties have changed or not.
		/// </summary>
		[Browsable(false)]	// for UI
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged {
			get {
				// Non-short-circuit OR evaluates both holders; true when either key has changed.
				return roleIDValue.IsChanged | printerIDValue.IsChanged;
			}
		}

		#endregion
		#region IEditableObject Members

		/// <summary>
		/// Begins editing of properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit() {
			// Edit calls go to both holders in the same order, so the row enters or leaves an edit
			// session as one unit.
			roleIDValue.BeginEdit();
			printerIDValue.BeginEdit();
		}

		/// <summary>
		/// Cancels editing of properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit() {
			roleIDValue.CancelEdit();
			printerIDValue.CancelEdit();
		}

		/// <summary>
		/// Ends editing of properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit() {
			roleIDValue.EndEdit();
			printerIDValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged & PropertyChanged event plumbing

		/// <summary>
		/// Subscribers are not serialized; after deserialization the event is null until someone
		/// subscribes again.
		/// </summary>
		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The null check means raising with no subscribers does nothing.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args) {
			if (PropertyChanged != null)
				PropertyChanged(this, args);
		}

		#endregion
		#region INotifyPropertyChanging & PropertyChanging event plumbing

		[field: NonSerialized()]
		public event PropertyChangingEventHandler PropertyChanging;

		private void OnPropertyChanging(PropertyChangingEventArgs args) {
			if (PropertyChanging != null)
				PropertyChanging(this, args);
		}

		#endregion
		#region IEntity Members

		/// <summary>
		/// Entity flag, stored only here and carried through serialization under key "S".
		/// </summary>
		private bool saved;

		[Browsable(false)]	// for UI
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Saved { get { return saved; } set { saved = value; } }

		/// <summary>
		/// Flag reachable only through the IEntity interface; serialized under key "I".
		/// </summary>
		private bool initialized;

		[Browsable(false)]	// for UI
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		bool IEntity.Initialized { get { return initialized; } set { initialized = value; } }

		/// <summary>
		/// The object's property indexer, used to access the property values dynamically.
		/// </summary>
		/// <param name="propertyName">Property name</param>
		public Object this[string propertyName] {
			// Delegates to the switch-based helpers below; unknown names throw
			// ArgumentOutOfRangeException.
			get {
				return GetPropertyValue(propertyName);
			} set {
				SetPropertyValue(propertyName, value);
			}
		}

		/// <summary>
		/// Tells if a property with a specified name has changed.
		/// </summary>
		/// <param name="propertyName">Property name</param>
		public bool IsPropertyChanged(String propertyName) {
			// Accepts only "RoleID" or "PrinterID", case-sensitive; any other name, null included,
			// throws.
			switch (propertyName) {
				case roleIDPropertyName:
					return IsRoleIDChanged;
 				case printerIDPropertyName:
					return IsPrinterIDChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private Object GetPropertyValue(String propertyName) {
			switch (propertyName) {
				case roleIDPropertyName:
					// The long is returned boxed as object.
					return roleIDValue.Value;
				case printerIDPropertyName:
					return printerIDValue.Value;
 				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes straight into the holder, so unlike the typed setters no PropertyChanging or
		/// PropertyChanged event is raised and no equality check is made.
		/// </summary>
		private void SetPropertyValue(String propertyName, Object value) {
			switch (propertyName) {
				case roleIDPropertyName:
					// Unboxing needs a boxed long: a boxed int throws InvalidCastException and
					// null throws NullReferenceException.
					roleIDValue.Value = ((long)value);
					break;
 				case printerIDPropertyName:
					printerIDValue.Value = ((long)value);
					break;
 				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#endregion

		#region Equals & GetHashCode overrides

		public override bool Equals(object other) {
			// A null argument or an object of another type becomes null through "as" and compares
			// unequal.
			return this.Equals(other as RolePrinterPermissionExt);
		}

		public bool Equals(RolePrinterPermissionExt other) {
			if (other == null)
				return false;
			// Compares the holders with their own Equals, not just the current values; both must
			// match.
			if (!other.roleIDValue.Equals(roleIDValue))
				return false;
			if (!other.printerIDValue.Equals(printerIDValue))
				return false;

			return true;
		}

		public override int GetHashCode() {
			// XORs a fixed seed with both holders' hashes, so rows that are Equal get the same
			// hash.
			return 19088743 ^ roleIDValue.GetHashCode() ^ printerIDValue.GetHashCode();
		}

		#endregion

		#region ClassDescriptor & StaticClassDescriptor

		[Browsable(false)]	// for UI
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor { get { return StaticClassDescriptor; } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor {
			get {
				// Built again on each get; its content is repeated in GetDescriptorByID, so any
				// change here must be copied there.
				var descriptor = new LinkTableDescriptor() {
					ID	= 316,
					Name	= "RolePrinterPermissionExt",
					Caption	= Ultima.Localization.ResourceHelper.GetString(typeof(RolePrinterPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt"),
					Type	= typeof(RolePrinterPermissionExt),
					ImplementedInterfaces	= new List<string>() {
						"ILinkTableRecord"
						},
					TableName	= "KERNEL.PRINTER_PERMISSIONS_EXT",
					MapObjectName	= "KERNEL.PRINTER_PERMISSIONS_EXT",
					Comments	= "Role to printer permission link (role — permission on any level).",
					FilterProperties	= new List<string>() {
						roleIDPropertyName,
						printerIDPropertyName
						},
					DisplayFormat	= string.Empty,
					IsKernel	= true,
					IconName	= null,
					LargeIconName	= null,
					Icon	= null,
					LargeIcon	= null,
				};
				// One property descriptor for each key column, both Int64, required and primary
				// key, in RoleID then PrinterID order.
				List<LinkTablePropertyDescriptor> mappedProperties = new List<LinkTablePropertyDescriptor>();

				mappedProperties.Add(new LinkTablePropertyDescriptor {
					ID	= 0,
					Name	= roleIDPropertyName,
					Caption	= Ultima.Localization.ResourceHelper.GetString(typeof(RolePrinterPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt_RoleID"),
					Type	= PropertyTypes.Int64,
					ColumnName	= "ROLE_ID",
					DefaultValue	= string.Empty,
					Comments	= "Role ID.",
					StringSize	= 0,
					IsRequired	= true,
					IsPrimaryKey	= true,
				});
				mappedProperties.Add(new LinkTablePropertyDescriptor {
					ID	= 0,
					Name	= printerIDPropertyName,
					Caption	= Ultima.Localization.ResourceHelper.GetString(typeof(RolePrinterPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt_PrinterID"),
					Type	= PropertyTypes.Int64,
					ColumnName	= "PRINTER_ID",
					DefaultValue	= string.Empty,
					Comments	= "Printer ID.",
					StringSize	= 0,
					IsRequired	= true,
					IsPrimaryKey	= true,
				});
				descriptor.Properties = mappedProperties;

				return descriptor;
			}
		}

		[System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id) {
			switch(id)
			{
				case 316:
				{
					var descriptor = new LinkTableDescriptor() {
						ID	= 316,
						Name	= "RolePrinterPermissionExt",
						Caption	= Ultima.Localization.ResourceHelper.GetString(typeof(RolePrinterPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt"),
						Type	= typeof(RolePrinterPermissionExt),
						ImplementedInterfaces	= new List<string>() {
							"ILinkTableRecord"
							},
						TableName	= "KERNEL.PRINTER_PERMISSIONS_EXT",
						MapObjectName	= "KERNEL.PRINTER_PERMISSIONS_EXT",
						Comments	= "Role to printer permission link (role — permission on any level).",
						FilterProperties	= new List<string>() {
							roleIDPropertyName,
							printerIDPropertyName
							},
						DisplayFormat	= string.Empty,
						IsKernel	= true,
						IconName	= null,
						LargeIconName	= null,
						Icon	= null,
						LargeIcon	= null,
					};
					List<LinkTablePropertyDescriptor> mappedProperties = new List<LinkTablePropertyDescriptor>();

					mappedProperties.Add(new LinkTablePropertyDescriptor {
						ID	= 0,
						Name	= roleIDPropertyName,
						Caption	= Ultima.Localization.ResourceHelper.GetString(typeof(RolePrinterPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt_RoleID"),
						Type	= PropertyTypes.Int64,
						ColumnName	= "ROLE_ID",
						DefaultValue	= string.Empty,
						Comments	= "Role ID.",
						StringSize	= 0,
						IsRequired	= true,
						IsPrimaryKey	= true,
					});
					mappedProperties.Add(new LinkTablePropertyDescriptor {
						ID	= 0,
						Name	= printerIDPropertyName,
						Caption	= Ultima.Localization.ResourceHelper.GetString(typeof(RolePrinterPermissionExt).Assembly, "Ultima.Metadata.Classes.Resources", "RolePrinterPermissionExt_PrinterID"),
						Type	= PropertyTypes.Int64,
						ColumnName	= "PRINTER_ID",
						DefaultValue	= string.Empty,
						Comments	= "Printer ID.",
						StringSize	= 0,
						IsRequired	= true,
						IsPrimaryKey	= true,
					});
					descriptor.Properties = mappedProperties;
					return descriptor;
				}
			}
			// Any ID other than 316 returns null, so callers that check several types can tell
			// this one does not match.
			return null;
		}

		#endregion

		#region ToString override

		public override string ToString() {
			try
			{
				// Formats the object with an empty format literal.
				return StringFormatWithExtension.FormatWith("", this);
			}
			catch(FormatException ex)
			{
				// A FormatException is written to Trace and returned as a message instead of being
				// thrown, so ToString does not fail in bindings or logs.
				Trace.WriteLine(ex.ToString());
				return "RolePrinterPermissionExt.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}

		#endregion
	}

	#endregion
}
