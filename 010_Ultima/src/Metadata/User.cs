/*
 * Maps one row of the KERNEL.USERS table to an editable entity whose fourteen column values each
 * live in an EditableValue wrapper. Every setter, change query, accept or reject call, edit
 * transaction, serializer, equality check and hash works by calling the same operation on all
 * fourteen wrappers in one fixed order. A setter compares first, then raises PropertyChanging,
 * writes, and raises PropertyChanged with cached event arguments, while the string indexer reaches
 * the same wrappers by name without raising events. Four association properties hold related Role,
 * UserGroup, UITemplate and Language objects beside their key columns; they are serialized, but
 * they are not tracked, compared or copied. Static code builds a DictionaryDescriptor with ID 195
 * that lists the columns, references and lookup fields, and exposes it through two MEF exports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.ValidationRules;
#pragma warning disable 1591
namespace Ultima.Metadata
{
	/// <summary>User.</summary>
	[Serializable]
	[Table(Name = "KERNEL.USERS")]
	[LocalizedDisplayName(typeof(Ultima.Metadata.User), "Ultima.Metadata.Classes.Resources", "User")]
	public class User : IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<User>
	{
		/// <summary>
		/// Each property name is kept in one constant so that the cached event arguments,
		/// IsPropertyChanged, GetPropertyValue and SetPropertyValue all key on the same spelling.
		/// Renaming a property means changing its constant as well, or name-based callers using the
		/// old spelling will hit the default branches and throw.
		/// </summary>
		private const string idPropertyName = "ID";
		/// <summary>
		/// The event argument objects are built once per property and reused for every
		/// notification, so a setter allocates nothing when it raises PropertyChanging and
		/// PropertyChanged.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		private const string namePropertyName = "Name";
		private static PropertyChangingEventArgs namePropertyChangingArgs = new PropertyChangingEventArgs(namePropertyName);
		private static PropertyChangedEventArgs namePropertyChangedArgs = new PropertyChangedEventArgs(namePropertyName);
		private const string loginPropertyName = "Login";
		private static PropertyChangingEventArgs loginPropertyChangingArgs = new PropertyChangingEventArgs(loginPropertyName);
		private static PropertyChangedEventArgs loginPropertyChangedArgs = new PropertyChangedEventArgs(loginPropertyName);
		private const string roleIDPropertyName = "RoleID";
		private static PropertyChangingEventArgs roleIDPropertyChangingArgs = new PropertyChangingEventArgs(roleIDPropertyName);
		private static PropertyChangedEventArgs roleIDPropertyChangedArgs = new PropertyChangedEventArgs(roleIDPropertyName);
		private const string groupIDPropertyName = "GroupID";
		private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs(groupIDPropertyName);
		private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs(groupIDPropertyName);
		private const string uiTemplateIDPropertyName = "UITemplateID";
		private static PropertyChangingEventArgs uiTemplateIDPropertyChangingArgs = new PropertyChangingEventArgs(uiTemplateIDPropertyName);
		private static PropertyChangedEventArgs uiTemplateIDPropertyChangedArgs = new PropertyChangedEventArgs(uiTemplateIDPropertyName);
		private const string timeOffsetPropertyName = "TimeOffset";
		private static PropertyChangingEventArgs timeOffsetPropertyChangingArgs = new PropertyChangingEventArgs(timeOffsetPropertyName);
		private static PropertyChangedEventArgs timeOffsetPropertyChangedArgs = new PropertyChangedEventArgs(timeOffsetPropertyName);
		private const string languageIDPropertyName = "LanguageID";
		private static PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs(languageIDPropertyName);
		private static PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs(languageIDPropertyName);
		private const string isLockedPropertyName = "IsLocked";
		private static PropertyChangingEventArgs isLockedPropertyChangingArgs = new PropertyChangingEventArgs(isLockedPropertyName);
		private static PropertyChangedEventArgs isLockedPropertyChangedArgs = new PropertyChangedEventArgs(isLockedPropertyName);
		private const string mustChangePasswordPropertyName = "MustChangePassword";
		private static PropertyChangingEventArgs mustChangePasswordPropertyChangingArgs = new PropertyChangingEventArgs(mustChangePasswordPropertyName);
		private static PropertyChangedEventArgs mustChangePasswordPropertyChangedArgs = new PropertyChangedEventArgs(mustChangePasswordPropertyName);
		private const string infinitePasswordLifetimePropertyName = "InfinitePasswordLifetime";
		private static PropertyChangingEventArgs infinitePasswordLifetimePropertyChangingArgs = new PropertyChangingEventArgs(infinitePasswordLifetimePropertyName);
		private static PropertyChangedEventArgs infinitePasswordLifetimePropertyChangedArgs = new PropertyChangedEventArgs(infinitePasswordLifetimePropertyName);
		private const string lastPasswordChangePropertyName = "LastPasswordChange";
		private static PropertyChangingEventArgs lastPasswordChangePropertyChangingArgs = new PropertyChangingEventArgs(lastPasswordChangePropertyName);
		private static PropertyChangedEventArgs lastPasswordChangePropertyChangedArgs = new PropertyChangedEventArgs(lastPasswordChangePropertyName);
		private const string passwordLifetimeDaysPropertyName = "PasswordLifetimeDays";
		private static PropertyChangingEventArgs passwordLifetimeDaysPropertyChangingArgs = new PropertyChangingEventArgs(passwordLifetimeDaysPropertyName);
		private static PropertyChangedEventArgs passwordLifetimeDaysPropertyChangedArgs = new PropertyChangedEventArgs(passwordLifetimeDaysPropertyName);
		private const string defaultPrinterIDPropertyName = "DefaultPrinterID";
		private static PropertyChangingEventArgs defaultPrinterIDPropertyChangingArgs = new PropertyChangingEventArgs(defaultPrinterIDPropertyName);
		private static PropertyChangedEventArgs defaultPrinterIDPropertyChangedArgs = new PropertyChangedEventArgs(defaultPrinterIDPropertyName);

		/// <summary>
		/// A null property name in the event arguments is the data-binding convention for "all
		/// properties". AcceptChanges and RejectChanges raise these because a single call may alter
		/// many fields at once.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// This display pattern is used by ToString and is handed to both descriptor builders as
		/// DisplayFormat. Its braces name the Login and Name properties.
		/// </summary>
		public const string ValueDisplayFormat = "{Login} ({Name})";
		/// <summary>
		/// These are named user ID constants exposed for other code. No member of this class
		/// compares ID against them.
		/// </summary>
		public const long Root = 1;
		public const long Demo = 2;
		public const long WebSite = 12;
		public const long ExportServer = 13;
		public const long PrintServer = 14;
		public const long TaskExecutor = 15;

		#region Properties
		/// <summary>
		/// Each column value sits in an EditableValue wrapper that the class queries for IsChanged
		/// and drives through accept, reject and edit calls. Fields written as default(...) take
		/// the wrapper's default state, while others pass an explicit starting value.
		/// </summary>
		private EditableValue<long> idValue = default(EditableValue<long>);
		/// <summary>ID.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_ID")]
		[Column(Name = "ID", CanBeNull = false, IsPrimaryKey = true)]
		[Browsable(true)]
		public long ID
		{
			get {return idValue.Value;}
			set
			{
				// NotEqualsTo guards the notifications, so assigning the value already held raises
				// no events and writes nothing. Every typed setter below repeats this compare,
				// notify, write, notify order.
				if (idValue.NotEqualsTo(value))
				{
					// PropertyChanging fires before the write, so handlers can still read the old
					// ID through the getter.
					OnPropertyChanging(idPropertyChangingArgs);
					idValue.Value = value;
					// PropertyChanged fires only after the wrapper holds the new value, so
					// handlers reading ID see the update.
					OnPropertyChanged(idPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Name is the descriptor's DefaultSearchProperty and one of the two properties named in
		/// ValueDisplayFormat.
		/// </summary>
		private EditableValue<string> nameValue = default(EditableValue<string>);
		/// <summary>User name.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_Name")]
		[Column(Name = "NAME", CanBeNull = false)]
		[Browsable(true)]
		public string Name
		{
			get {return nameValue.Value;}
			set
			{
				// The same guard applies to strings: setting a Name equal to the current one, as
				// judged by NotEqualsTo, raises nothing.
				if (nameValue.NotEqualsTo(value))
				{
					OnPropertyChanging(namePropertyChangingArgs);
					nameValue.Value = value;
					OnPropertyChanged(namePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Login is the other property named in ValueDisplayFormat. Together with ID and Name, it
		/// is one of the three lookup properties listed in the descriptor.
		/// </summary>
		private EditableValue<string> loginValue = default(EditableValue<string>);
		/// <summary>User login.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_Login")]
		[Column(Name = "LOGIN", CanBeNull = false)]
		[Browsable(true)]
		public string Login
		{
			get {return loginValue.Value;}
			set
			{
				if (loginValue.NotEqualsTo(value))
				{
					OnPropertyChanging(loginPropertyChangingArgs);
					loginValue.Value = value;
					OnPropertyChanged(loginPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// RoleID, GroupID and UITemplateID start at -1, which matches the "-1" DefaultValue text
		/// in both descriptor builders. Changing a starting value here means changing that text in
		/// both places.
		/// </summary>
		private EditableValue<long> roleIDValue = new EditableValue<long>(-1);
		/// <summary>Role identity.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_RoleID")]
		[Column(Name = "ROLE_ID", CanBeNull = false)]
		[Browsable(true)]
		public long RoleID
		{
			get {return roleIDValue.Value;}
			set
			{
				if (roleIDValue.NotEqualsTo(value))
				{
					// Only RoleID's own notifications fire here; the Role association object is
					// left as it was.
					OnPropertyChanging(roleIDPropertyChangingArgs);
					roleIDValue.Value = value;
					OnPropertyChanged(roleIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// GroupID is the key named by the Group association's ThisKey. Setting it does not replace
		/// or clear the Group object.
		/// </summary>
		private EditableValue<long> groupIDValue = new EditableValue<long>(-1);
		/// <summary>Group identity.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_GroupID")]
		[Column(Name = "GROUP_ID", CanBeNull = false)]
		[Browsable(true)]
		public long GroupID
		{
			get {return groupIDValue.Value;}
			set
			{
				if (groupIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(groupIDPropertyChangingArgs);
					groupIDValue.Value = value;
					OnPropertyChanged(groupIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// UITemplateID is matched to UITemplate.ID through the UITemplate association's ThisKey
		/// and OtherKey.
		/// </summary>
		private EditableValue<long> uiTemplateIDValue = new EditableValue<long>(-1);
		/// <summary>UI template identity.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_UITemplateID")]
		[Column(Name = "UI_TEMPLATE_ID", CanBeNull = false)]
		[Browsable(true)]
		public long UITemplateID
		{
			get {return uiTemplateIDValue.Value;}
			set
			{
				if (uiTemplateIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(uiTemplateIDPropertyChangingArgs);
					uiTemplateIDValue.Value = value;
					OnPropertyChanged(uiTemplateIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Unlike the long ID columns, TimeOffset is an int, and its descriptor entry uses
		/// PropertyTypes.Int rather than PropertyTypes.Integer. The indexer therefore needs a boxed
		/// int for it, and a boxed long fails the cast.
		/// </summary>
		private EditableValue<int> timeOffsetValue = default(EditableValue<int>);
		/// <summary>Time offset (in minutes).</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_TimeOffset")]
		[Column(Name = "TIME_OFFSET", CanBeNull = false)]
		[Browsable(true)]
		public int TimeOffset
		{
			get {return timeOffsetValue.Value;}
			set
			{
				if (timeOffsetValue.NotEqualsTo(value))
				{
					OnPropertyChanging(timeOffsetPropertyChangingArgs);
					timeOffsetValue.Value = value;
					OnPropertyChanged(timeOffsetPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// A new User starts with the Language.Constants.Russian identifier. The descriptors record
		/// this default only as the text of that expression, so a change here has to be mirrored
		/// there by hand.
		/// </summary>
		private EditableValue<long> languageIDValue = new EditableValue<long>(Language.Constants.Russian);
		/// <summary>Language identity.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_LanguageID")]
		[Column(Name = "LANG_ID", CanBeNull = false)]
		[Browsable(true)]
		public long LanguageID
		{
			get {return languageIDValue.Value;}
			set
			{
				if (languageIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(languageIDPropertyChangingArgs);
					languageIDValue.Value = value;
					OnPropertyChanged(languageIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// IsLocked starts from the wrapper's default state, and both descriptor builders give it
		/// an empty DefaultValue.
		/// </summary>
		private EditableValue<bool> isLockedValue = default(EditableValue<bool>);
		/// <summary>Locked.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_IsLocked")]
		[Column(Name = "IS_LOCKED", CanBeNull = false)]
		[Browsable(true)]
		public bool IsLocked
		{
			get {return isLockedValue.Value;}
			set
			{
				if (isLockedValue.NotEqualsTo(value))
				{
					OnPropertyChanging(isLockedPropertyChangingArgs);
					isLockedValue.Value = value;
					OnPropertyChanged(isLockedPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// MustChangePassword is stored, tracked and serialized like the other flags; nothing in
		/// this class reads it to change behaviour.
		/// </summary>
		private EditableValue<bool> mustChangePasswordValue = default(EditableValue<bool>);
		/// <summary>Must change password.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_MustChangePassword")]
		[Column(Name = "MUST_CHANGE_PASSWORD", CanBeNull = false)]
		[Browsable(true)]
		public bool MustChangePassword
		{
			get {return mustChangePasswordValue.Value;}
			set
			{
				if (mustChangePasswordValue.NotEqualsTo(value))
				{
					OnPropertyChanging(mustChangePasswordPropertyChangingArgs);
					mustChangePasswordValue.Value = value;
					OnPropertyChanged(mustChangePasswordPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// InfinitePasswordLifetime is the one flag given an explicit start of true, which is
		/// echoed by DefaultValue "true" in the descriptors.
		/// </summary>
		private EditableValue<bool> infinitePasswordLifetimeValue = new EditableValue<bool>(true);
		/// <summary>Infinite password lifetime.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_InfinitePasswordLifetime")]
		[Column(Name = "INFINITE_PASSWORD_LIFETIME", CanBeNull = false)]
		[Browsable(true)]
		public bool InfinitePasswordLifetime
		{
			get {return infinitePasswordLifetimeValue.Value;}
			set
			{
				if (infinitePasswordLifetimeValue.NotEqualsTo(value))
				{
					OnPropertyChanging(infinitePasswordLifetimePropertyChangingArgs);
					infinitePasswordLifetimeValue.Value = value;
					OnPropertyChanged(infinitePasswordLifetimePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The initializer runs for each new instance, so a fresh User records the local clock time
		/// of its construction. The copy constructor, given a non-null source, and the
		/// deserialization constructor both then overwrite this wrapper with the stored value.
		/// </summary>
		private EditableValue<DateTime> lastPasswordChangeValue = new EditableValue<DateTime>(DateTime.Now);
		/// <summary>Last password change time.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_LastPasswordChange")]
		[Column(Name = "LAST_PASSWORD_CHANGE", CanBeNull = false)]
		[Browsable(true)]
		public DateTime LastPasswordChange
		{
			get {return lastPasswordChangeValue.Value;}
			set
			{
				if (lastPasswordChangeValue.NotEqualsTo(value))
				{
					OnPropertyChanging(lastPasswordChangePropertyChangingArgs);
					lastPasswordChangeValue.Value = value;
					OnPropertyChanged(lastPasswordChangePropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// PasswordLifetimeDays is nullable, mapped with CanBeNull = true and marked not required
		/// in the descriptors. Null is therefore a legal value, both here and through the indexer.
		/// </summary>
		private EditableValue<int?> passwordLifetimeDaysValue = default(EditableValue<int?>);
		/// <summary>Password lifetime, days.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_PasswordLifetimeDays")]
		[Column(Name = "PASSWORD_LIFETIME_DAYS", CanBeNull = true)]
		[Browsable(true)]
		public int? PasswordLifetimeDays
		{
			get {return passwordLifetimeDaysValue.Value;}
			set
			{
				if (passwordLifetimeDaysValue.NotEqualsTo(value))
				{
					OnPropertyChanging(passwordLifetimeDaysPropertyChangingArgs);
					passwordLifetimeDaysValue.Value = value;
					OnPropertyChanged(passwordLifetimeDaysPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// DefaultPrinterID is a nullable key that, unlike the other ID columns, has no association
		/// property in this class. Null is accepted by the typed setter and by the indexer.
		/// </summary>
		private EditableValue<long?> defaultPrinterIDValue = default(EditableValue<long?>);
		/// <summary>Default printer identity.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_DefaultPrinterID")]
		[Column(Name = "DEFAULT_PRINTER_ID", CanBeNull = true)]
		[Browsable(true)]
		public long? DefaultPrinterID
		{
			get {return defaultPrinterIDValue.Value;}
			set
			{
				if (defaultPrinterIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(defaultPrinterIDPropertyChangingArgs);
					defaultPrinterIDValue.Value = value;
					OnPropertyChanged(defaultPrinterIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// The association fields are plain references. Their setters raise no events, are not
		/// covered by IsChanged, Equals or the copy constructor, and never alter the matching ID
		/// column.
		/// </summary>
		private Role role;

		/// <summary>Role.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_Role")]
		[Association(IsForeignKey = true, ThisKey = "RoleID", OtherKey = "ID")]
		public Role Role
		{
			get { return role; }
			// Assigning Role leaves RoleID unchanged. A caller that swaps the object must also set
			// RoleID for the two to agree.
			set { role = value; }
		}

		/// <summary>
		/// This holds the UserGroup reference that the mapping ties to GroupID through ThisKey.
		/// </summary>
		private UserGroup group;

		/// <summary>Group.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_Group")]
		[Association(IsForeignKey = true, ThisKey = "GroupID", OtherKey = "ID")]
		public UserGroup Group
		{
			get { return group; }
			// Like Role, this setter neither raises events nor touches GroupID.
			set { group = value; }
		}

		/// <summary>
		/// This holds the UITemplate reference mapped through UITemplateID. It is serialized under
		/// the key "UITemplate" but skipped by cloning and equality.
		/// </summary>
		private UITemplate uiTemplate;

		/// <summary>UI template.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_UITemplate")]
		[Association(IsForeignKey = true, ThisKey = "UITemplateID", OtherKey = "ID")]
		public UITemplate UITemplate
		{
			get { return uiTemplate; }
			set { uiTemplate = value; }
		}

		/// <summary>
		/// This holds the Language reference mapped through LanguageID. Assigning it does not
		/// change LanguageID.
		/// </summary>
		private Language language;

		/// <summary>Language.</summary>
		[LocalizedDisplayName(typeof(User), "Ultima.Metadata.Classes.Resources", "User_Language")]
		[Association(IsForeignKey = true, ThisKey = "LanguageID", OtherKey = "ID")]
		public Language Language
		{
			get { return language; }
			set { language = value; }
		}
		#endregion Properties
		#region Xml

		/// <summary>
		/// These per-field flags read IsChanged directly off each wrapper. IsPropertyChanged
		/// dispatches to them by name, and the IsChanged property ORs the same wrapper flags.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIDChanged { get { return idValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNameChanged { get { return nameValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsLoginChanged { get { return loginValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRoleIDChanged { get { return roleIDValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsGroupIDChanged { get { return groupIDValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsUITemplateIDChanged { get { return uiTemplateIDValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsTimeOffsetChanged { get { return timeOffsetValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsLanguageIDChanged { get { return languageIDValue.IsChanged; } }

		/// <summary>
		/// This reports the IsLocked wrapper; the member name is Is followed by the property name
		/// IsLocked. IsPropertyChanged maps "IsLocked" to it.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsIsLockedChanged { get { return isLockedValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsMustChangePasswordChanged { get { return mustChangePasswordValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsInfinitePasswordLifetimeChanged { get { return infinitePasswordLifetimeValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsLastPasswordChangeChanged { get { return lastPasswordChangeValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsPasswordLifetimeDaysChanged { get { return passwordLifetimeDaysValue.IsChanged; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDefaultPrinterIDChanged { get { return defaultPrinterIDValue.IsChanged; } }

		#endregion Xml

		#region .ctors
		/// <summary>Instantiates an empty instance of <see cref="User" /> type.</summary>
		public User()
		{
		}

		/// <summary>Instantiates a copy of <see cref="User" /> type.</summary>
		public User(User other) : this()
		{
			// A null source leaves the instance exactly as the parameterless constructor built it,
			// with every field at its initializer value and no exception.
			if (other != null)
			{
				// Each wrapper is rebuilt through EditableValue's constructor that takes another
				// wrapper. Role, Group, UITemplate, Language, Saved and Initialized are not
				// carried over, so a copy starts with null associations and both flags false.
				idValue = new EditableValue<long>(other.idValue);
				nameValue = new EditableValue<string>(other.nameValue);
				loginValue = new EditableValue<string>(other.loginValue);
				roleIDValue = new EditableValue<long>(other.roleIDValue);
				groupIDValue = new EditableValue<long>(other.groupIDValue);
				uiTemplateIDValue = new EditableValue<long>(other.uiTemplateIDValue);
				timeOffsetValue = new EditableValue<int>(other.timeOffsetValue);
				languageIDValue = new EditableValue<long>(other.languageIDValue);
				isLockedValue = new EditableValue<bool>(other.isLockedValue);
				mustChangePasswordValue = new EditableValue<bool>(other.mustChangePasswordValue);
				infinitePasswordLifetimeValue = new EditableValue<bool>(other.infinitePasswordLifetimeValue);
				lastPasswordChangeValue = new EditableValue<DateTime>(other.lastPasswordChangeValue);
				passwordLifetimeDaysValue = new EditableValue<int?>(other.passwordLifetimeDaysValue);
				defaultPrinterIDValue = new EditableValue<long?>(other.defaultPrinterIDValue);
			}
		}

		/// <summary>
		/// The formatter calls this deserialization constructor. It reads the same keys and context
		/// indexes that GetObjectData writes, in the same field order.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected User(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Each wrapper reads itself from the shared SerializationInfo with a StreamingContext
			// whose additional object is a field index from 0 to 13. A field must use the same
			// index here as in GetObjectData, so inserting or reordering a field means renumbering
			// both lists alike.
			idValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			nameValue = new EditableValue<string>(info, new StreamingContext(context.State, 1));
			loginValue = new EditableValue<string>(info, new StreamingContext(context.State, 2));
			roleIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 3));
			groupIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 4));
			uiTemplateIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 5));
			timeOffsetValue = new EditableValue<int>(info, new StreamingContext(context.State, 6));
			languageIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 7));
			isLockedValue = new EditableValue<bool>(info, new StreamingContext(context.State, 8));
			mustChangePasswordValue = new EditableValue<bool>(info, new StreamingContext(context.State, 9));
			infinitePasswordLifetimeValue = new EditableValue<bool>(info, new StreamingContext(context.State, 10));
			lastPasswordChangeValue = new EditableValue<DateTime>(info, new StreamingContext(context.State, 11));
			passwordLifetimeDaysValue = new EditableValue<int?>(info, new StreamingContext(context.State, 12));
			defaultPrinterIDValue = new EditableValue<long?>(info, new StreamingContext(context.State, 13));
			// The related objects are read back under their property names and assigned through
			// the plain association setters. A null written on the other side comes back as null.
			this.Role = (Role)info.GetValue("Role", typeof(Role));
			this.Group = (UserGroup)info.GetValue("Group", typeof(UserGroup));
			this.UITemplate = (UITemplate)info.GetValue("UITemplate", typeof(UITemplate));
			this.Language = (Language)info.GetValue("Language", typeof(Language));
		}

		/// <summary>
		/// This is an explicit interface implementation, so it is reached only through
		/// ISerializable. It writes the two flags, then each wrapper with its field index, then the
		/// four associations.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			// The index passed to each wrapper here is the one the deserialization constructor
			// expects for the same field.
			idValue.GetObjectData(info, new StreamingContext(context.State, 0));
			nameValue.GetObjectData(info, new StreamingContext(context.State, 1));
			loginValue.GetObjectData(info, new StreamingContext(context.State, 2));
			roleIDValue.GetObjectData(info, new StreamingContext(context.State, 3));
			groupIDValue.GetObjectData(info, new StreamingContext(context.State, 4));
			uiTemplateIDValue.GetObjectData(info, new StreamingContext(context.State, 5));
			timeOffsetValue.GetObjectData(info, new StreamingContext(context.State, 6));
			languageIDValue.GetObjectData(info, new StreamingContext(context.State, 7));
			isLockedValue.GetObjectData(info, new StreamingContext(context.State, 8));
			mustChangePasswordValue.GetObjectData(info, new StreamingContext(context.State, 9));
			infinitePasswordLifetimeValue.GetObjectData(info, new StreamingContext(context.State, 10));
			lastPasswordChangeValue.GetObjectData(info, new StreamingContext(context.State, 11));
			passwordLifetimeDaysValue.GetObjectData(info, new StreamingContext(context.State, 12));
			defaultPrinterIDValue.GetObjectData(info, new StreamingContext(context.State, 13));
			// The associations are added as object entries under their property names. A null
			// reference is stored as null, which GetValue in the constructor returns unchanged.
			info.AddValue("Role", this.Role);
			info.AddValue("Group", this.Group);
			info.AddValue("UITemplate", this.UITemplate);
			info.AddValue("Language", this.Language);
		}

		/// <summary>
		/// Clone is reachable only through ICloneable. It returns a new User built by the copy
		/// constructor, so it shares that constructor's omission of associations and flags.
		/// </summary>
		object ICloneable.Clone()
		{
			return new User(this);
		}

		/// <summary>
		/// This reverts every field by delegating RejectChanges to each wrapper, bracketed by the
		/// all-properties notifications.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When no wrapper reports a change, the method returns without a word. Subscribers
			// therefore never see an all-properties notification for a reject that has nothing to
			// undo.
			if (IsChanged)
			{
				// One Changing and Changed pair with a null name covers all fourteen fields,
				// instead of one pair per field.
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.RejectChanges();
				nameValue.RejectChanges();
				loginValue.RejectChanges();
				roleIDValue.RejectChanges();
				groupIDValue.RejectChanges();
				uiTemplateIDValue.RejectChanges();
				timeOffsetValue.RejectChanges();
				languageIDValue.RejectChanges();
				isLockedValue.RejectChanges();
				mustChangePasswordValue.RejectChanges();
				infinitePasswordLifetimeValue.RejectChanges();
				lastPasswordChangeValue.RejectChanges();
				passwordLifetimeDaysValue.RejectChanges();
				defaultPrinterIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// This uses the same IsChanged guard and null-name notification pair as RejectChanges,
		/// then asks each wrapper to accept its current value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// If nothing is changed, this returns at once and the wrappers' AcceptChanges is not
			// called.
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				idValue.AcceptChanges();
				nameValue.AcceptChanges();
				loginValue.AcceptChanges();
				roleIDValue.AcceptChanges();
				groupIDValue.AcceptChanges();
				uiTemplateIDValue.AcceptChanges();
				timeOffsetValue.AcceptChanges();
				languageIDValue.AcceptChanges();
				isLockedValue.AcceptChanges();
				mustChangePasswordValue.AcceptChanges();
				infinitePasswordLifetimeValue.AcceptChanges();
				lastPasswordChangeValue.AcceptChanges();
				passwordLifetimeDaysValue.AcceptChanges();
				defaultPrinterIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// This is true when any wrapper reports a change. The || chain stops at the first changed
		/// field, and the associations, Saved and Initialized never count.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				return
					idValue.IsChanged
					|| nameValue.IsChanged
					|| loginValue.IsChanged
					|| roleIDValue.IsChanged
					|| groupIDValue.IsChanged
					|| uiTemplateIDValue.IsChanged
					|| timeOffsetValue.IsChanged
					|| languageIDValue.IsChanged
					|| isLockedValue.IsChanged
					|| mustChangePasswordValue.IsChanged
					|| infinitePasswordLifetimeValue.IsChanged
					|| lastPasswordChangeValue.IsChanged
					|| passwordLifetimeDaysValue.IsChanged
					|| defaultPrinterIDValue.IsChanged
					;
			}
		}

		/// <summary>
		/// This starts an IEditableObject edit on all fourteen wrappers. Unlike the typed setters,
		/// none of BeginEdit, CancelEdit or EndEdit raises property notifications.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			idValue.BeginEdit();
			nameValue.BeginEdit();
			loginValue.BeginEdit();
			roleIDValue.BeginEdit();
			groupIDValue.BeginEdit();
			uiTemplateIDValue.BeginEdit();
			timeOffsetValue.BeginEdit();
			languageIDValue.BeginEdit();
			isLockedValue.BeginEdit();
			mustChangePasswordValue.BeginEdit();
			infinitePasswordLifetimeValue.BeginEdit();
			lastPasswordChangeValue.BeginEdit();
			passwordLifetimeDaysValue.BeginEdit();
			defaultPrinterIDValue.BeginEdit();
		}

		/// <summary>
		/// This hands CancelEdit to each wrapper, which under the IEditableObject contract discards
		/// edits made since BeginEdit. No PropertyChanged is raised for the restored values, so
		/// handlers are not told about them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			idValue.CancelEdit();
			nameValue.CancelEdit();
			loginValue.CancelEdit();
			roleIDValue.CancelEdit();
			groupIDValue.CancelEdit();
			uiTemplateIDValue.CancelEdit();
			timeOffsetValue.CancelEdit();
			languageIDValue.CancelEdit();
			isLockedValue.CancelEdit();
			mustChangePasswordValue.CancelEdit();
			infinitePasswordLifetimeValue.CancelEdit();
			lastPasswordChangeValue.CancelEdit();
			passwordLifetimeDaysValue.CancelEdit();
			defaultPrinterIDValue.CancelEdit();
		}

		/// <summary>
		/// This ends the edit on each wrapper. EndEdit here does not call AcceptChanges, so this
		/// class does not reset IsChanged at this point.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			idValue.EndEdit();
			nameValue.EndEdit();
			loginValue.EndEdit();
			roleIDValue.EndEdit();
			groupIDValue.EndEdit();
			uiTemplateIDValue.EndEdit();
			timeOffsetValue.EndEdit();
			languageIDValue.EndEdit();
			isLockedValue.EndEdit();
			mustChangePasswordValue.EndEdit();
			infinitePasswordLifetimeValue.EndEdit();
			lastPasswordChangeValue.EndEdit();
			passwordLifetimeDaysValue.EndEdit();
			defaultPrinterIDValue.EndEdit();
		}


		/// <summary>Occurs when property value changes.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The delegate is copied to a local first, so a handler removed between the null check and
		/// the call cannot leave a null reference to invoke.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			PropertyChangedEventHandler pc = PropertyChanged;
			if (pc != null)
			{
				pc(this, args);
			}
		}

		/// <summary>Occurs when property value is about to change.</summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// This uses the same local-copy pattern as OnPropertyChanged. The typed setters call it
		/// before writing, and AcceptChanges and RejectChanges call it before their loops.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			PropertyChangingEventHandler pc = PropertyChanging;
			if (pc != null)
			{
				pc(this, args);
			}
		}

		/// <summary>
		/// Saved is a plain flag with no notification, and it is not part of IsChanged, Equals or
		/// the copy. Only serialization carries it, under the key S.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved { get { return saved; } set { saved = value; } }
		private bool saved;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized { get { return initialized; } set { initialized = value; } }
		private bool initialized;

		/// <summary>Gets or sets the value of the property with the given name.</summary>
		public object this[string propertyName]
		{
			// Reads box the wrapper's value, so ID comes back as a boxed long. An unknown name
			// throws ArgumentOutOfRangeException from GetPropertyValue.
			get { return GetPropertyValue(propertyName); }
			// Writes go straight to the wrapper through SetPropertyValue, bypassing the
			// NotEqualsTo check and the PropertyChanging and PropertyChanged events that the typed
			// setters raise.
			set { SetPropertyValue(propertyName, value); }
		}

		/// <summary>Tells whether the property with the given name has been changed.</summary>
		public bool IsPropertyChanged(string propertyName)
		{
			// Names match by exact, case-sensitive comparison against the constants, so "login"
			// does not match "Login". A null or unknown name reaches default and throws
			// ArgumentOutOfRangeException.
			switch (propertyName)
			{
			case idPropertyName: return IsIDChanged;
			case namePropertyName: return IsNameChanged;
			case loginPropertyName: return IsLoginChanged;
			case roleIDPropertyName: return IsRoleIDChanged;
			case groupIDPropertyName: return IsGroupIDChanged;
			case uiTemplateIDPropertyName: return IsUITemplateIDChanged;
			case timeOffsetPropertyName: return IsTimeOffsetChanged;
			case languageIDPropertyName: return IsLanguageIDChanged;
			case isLockedPropertyName: return IsIsLockedChanged;
			case mustChangePasswordPropertyName: return IsMustChangePasswordChanged;
			case infinitePasswordLifetimePropertyName: return IsInfinitePasswordLifetimeChanged;
			case lastPasswordChangePropertyName: return IsLastPasswordChangeChanged;
			case passwordLifetimeDaysPropertyName: return IsPasswordLifetimeDaysChanged;
			case defaultPrinterIDPropertyName: return IsDefaultPrinterIDChanged;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Each case returns the wrapper's Value boxed to object. The two nullable fields return a
		/// null reference when they hold no value.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
			case idPropertyName: return idValue.Value;
			case namePropertyName: return nameValue.Value;
			case loginPropertyName: return loginValue.Value;
			case roleIDPropertyName: return roleIDValue.Value;
			case groupIDPropertyName: return groupIDValue.Value;
			case uiTemplateIDPropertyName: return uiTemplateIDValue.Value;
			case timeOffsetPropertyName: return timeOffsetValue.Value;
			case languageIDPropertyName: return languageIDValue.Value;
			case isLockedPropertyName: return isLockedValue.Value;
			case mustChangePasswordPropertyName: return mustChangePasswordValue.Value;
			case infinitePasswordLifetimePropertyName: return infinitePasswordLifetimeValue.Value;
			case lastPasswordChangePropertyName: return lastPasswordChangeValue.Value;
			case passwordLifetimeDaysPropertyName: return passwordLifetimeDaysValue.Value;
			case defaultPrinterIDPropertyName: return defaultPrinterIDValue.Value;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// The casts unbox to the field's exact type. A boxed int given for ID throws
		/// InvalidCastException, and null given for a long, int, bool or DateTime field throws
		/// NullReferenceException, while null is accepted for Name, Login, PasswordLifetimeDays and
		/// DefaultPrinterID.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
			// A write here changes the value without the equality check, so assigning the same
			// value still goes through to the wrapper.
			case idPropertyName: idValue.Value = (long)value; break;
			case namePropertyName: nameValue.Value = (string)value; break;
			case loginPropertyName: loginValue.Value = (string)value; break;
			case roleIDPropertyName: roleIDValue.Value = (long)value; break;
			case groupIDPropertyName: groupIDValue.Value = (long)value; break;
			case uiTemplateIDPropertyName: uiTemplateIDValue.Value = (long)value; break;
			case timeOffsetPropertyName: timeOffsetValue.Value = (int)value; break;
			case languageIDPropertyName: languageIDValue.Value = (long)value; break;
			case isLockedPropertyName: isLockedValue.Value = (bool)value; break;
			case mustChangePasswordPropertyName: mustChangePasswordValue.Value = (bool)value; break;
			case infinitePasswordLifetimePropertyName: infinitePasswordLifetimeValue.Value = (bool)value; break;
			case lastPasswordChangePropertyName: lastPasswordChangeValue.Value = (DateTime)value; break;
			case passwordLifetimeDaysPropertyName: passwordLifetimeDaysValue.Value = (int?)value; break;
			case defaultPrinterIDPropertyName: defaultPrinterIDValue.Value = (long?)value; break;
			default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Any object that is not a User, including null, becomes null through the as cast and
		/// compares unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals(other as User);
		}

		/// <summary>
		/// Equality is checked field by field through each wrapper's Equals. The associations,
		/// Saved and Initialized are ignored, and two users with the same ID but one other
		/// differing field are unequal.
		/// </summary>
		public bool Equals(User other)
		{
			return other != null
				&& other.idValue.Equals(idValue)
				&& other.nameValue.Equals(nameValue)
				&& other.loginValue.Equals(loginValue)
				&& other.roleIDValue.Equals(roleIDValue)
				&& other.groupIDValue.Equals(groupIDValue)
				&& other.uiTemplateIDValue.Equals(uiTemplateIDValue)
				&& other.timeOffsetValue.Equals(timeOffsetValue)
				&& other.languageIDValue.Equals(languageIDValue)
				&& other.isLockedValue.Equals(isLockedValue)
				&& other.mustChangePasswordValue.Equals(mustChangePasswordValue)
				&& other.infinitePasswordLifetimeValue.Equals(infinitePasswordLifetimeValue)
				&& other.lastPasswordChangeValue.Equals(lastPasswordChangeValue)
				&& other.passwordLifetimeDaysValue.Equals(passwordLifetimeDaysValue)
				&& other.defaultPrinterIDValue.Equals(defaultPrinterIDValue);
		}

		/// <summary>
		/// This XORs a fixed seed with each wrapper's hash, so users equal under Equals hash alike
		/// as long as the wrappers' own Equals and GetHashCode agree. The result depends on
		/// editable fields, so changing any of them changes the hash.
		/// </summary>
		public override int GetHashCode()
		{
			return 0x01234567
				^ idValue.GetHashCode()
				^ nameValue.GetHashCode()
				^ loginValue.GetHashCode()
				^ roleIDValue.GetHashCode()
				^ groupIDValue.GetHashCode()
				^ uiTemplateIDValue.GetHashCode()
				^ timeOffsetValue.GetHashCode()
				^ languageIDValue.GetHashCode()
				^ isLockedValue.GetHashCode()
				^ mustChangePasswordValue.GetHashCode()
				^ infinitePasswordLifetimeValue.GetHashCode()
				^ lastPasswordChangeValue.GetHashCode()
				^ passwordLifetimeDaysValue.GetHashCode()
				^ defaultPrinterIDValue.GetHashCode();
		}

		/// <summary>
		/// This store is created on first access to LinkTables and reused by every later access on
		/// the same instance.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;

		/// <summary>Gets the reference to <see cref="KeyValueStore{String, ILinkTable}" /> instance, that stores the objects of <see cref="ILinkTable" /> type, associated with the current object.</summary>
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The ?? assignment builds the store once per instance, wiring GetLinkTable and
				// SetLinkTable as its read and write callbacks.
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		/// <summary>
		/// The switch has only a default branch, so every name, null included, throws
		/// ArgumentOutOfRangeException; User defines no link tables.
		/// </summary>
		private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
		{
			switch (linkTableName)
			{
			default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// Like SetLinkTable, this throws for every name, so any read that the store passes through
		/// here ends in ArgumentOutOfRangeException.
		/// </summary>
		private ILinkTable GetLinkTable(string linkTableName)
		{
			switch (linkTableName)
			{
			default: throw new ArgumentOutOfRangeException("linkTableName");
			}
		}

		/// <summary>
		/// This store is created lazily for DictionaryLists in the same way as the link table
		/// store.
		/// </summary>
		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;

		/// <summary>Gets the reference to <see cref="KeyValueStore{String, IDictionaryTable}" /> instance, that stores the objects of <see cref="IDictionaryTable" /> type, associated with the current object.</summary>
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// This builds the store once per instance, with GetDictionaryTable and
				// SetDictionaryTable as its callbacks.
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		/// <summary>
		/// No dictionary tables are defined for User; every name falls to default and throws.
		/// </summary>
		private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
		{
			switch (dictionaryTableName)
			{
			default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// The getter counterpart also throws ArgumentOutOfRangeException for any name.
		/// </summary>
		private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
		{
			switch (dictionaryTableName)
			{
			default: throw new ArgumentOutOfRangeException("dictionaryTableName");
			}
		}

		/// <summary>
		/// This gives instance access to the static descriptor. Each read builds a fresh
		/// DictionaryDescriptor, so two reads return different objects.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public IClassDescriptor ClassDescriptor
		{
			get { return StaticClassDescriptor; }
		}

		/// <summary>
		/// MEF exports this property under the AllDescriptors contract, so a container importing
		/// that contract receives User's descriptor. The getter runs anew, reloading captions and
		/// icons, on each read.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// ID 195 is the value GetDescriptorByID answers to. The table, map object and
				// sequence names describe the KERNEL.USERS mapping, and DisplayFormat reuses
				// ValueDisplayFormat.
				var classDescriptor = new DictionaryDescriptor
				{
					ID = 195,
					Name = "User",
					Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User"),
					Type = typeof(User),
					ImplementedInterfaces = new List<string>
					{
						"IDictionaryRecord",
					},
					TableName = "KERNEL.USERS",
					MapObjectName = "KERNEL.USERS",
					SequenceName = "KERNEL.USERS_SEQ",
					Comments = "User.",
					Guid = new Guid("9dfe9b8f-4513-7c23-b3b2-b205864da075"),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = true,
					DefaultSearchProperty = "Name",
					ParentProperty = string.Empty,
					FilterProperties = new List<string>
					{
						"ID",
						"Name",
						"Login",
						"RoleID",
						"GroupID",
						"UITemplateID",
						"TimeOffset",
						"LanguageID",
						"IsLocked",
						"MustChangePassword",
						"InfinitePasswordLifetime",
						"LastPasswordChange",
						"PasswordLifetimeDays",
						"DefaultPrinterID",
					},
					IconName = @"ClassIcons\User.png",
					LargeIconName = @"ClassIcons\UserLarge.png",
					Icon = (System.Drawing.Bitmap)ResourceHelper.GetObject(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_CmdIcon"),
					LargeIcon = (System.Drawing.Bitmap)ResourceHelper.GetObject(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_LargeCmdIcon"),
				};
				// There is one entry per mapped column, in property order. Type, ColumnName,
				// DefaultValue and IsRequired mirror the fields and their Column attributes, with
				// IsRequired true exactly where CanBeNull is false, so changing a property needs
				// matching changes here and in GetDescriptorByID.
				classDescriptor.Properties = new List<DictionaryPropertyDescriptor>
				{
					new DictionaryPropertyDescriptor
					{
						// The entry IDs in all three lists are left at 0, so within this
						// descriptor entries differ by Name and the other settings.
						ID = 0,
						Name = "ID",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_ID"),
						Type = PropertyTypes.Integer,
						ColumnName = "ID",
						DefaultValue = string.Empty,
						Comments = "User ID.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "Name",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Name"),
						Type = PropertyTypes.String,
						ColumnName = "NAME",
						DefaultValue = string.Empty,
						Comments = "User name.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "Login",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Login"),
						Type = PropertyTypes.String,
						ColumnName = "LOGIN",
						DefaultValue = string.Empty,
						Comments = "User login.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "RoleID",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_RoleID"),
						Type = PropertyTypes.Integer,
						ColumnName = "ROLE_ID",
						DefaultValue = "-1",
						Comments = "Role identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "GroupID",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_GroupID"),
						Type = PropertyTypes.Integer,
						ColumnName = "GROUP_ID",
						DefaultValue = "-1",
						Comments = "Group identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "UITemplateID",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_UITemplateID"),
						Type = PropertyTypes.Integer,
						ColumnName = "UI_TEMPLATE_ID",
						DefaultValue = "-1",
						Comments = "UI template identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "TimeOffset",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_TimeOffset"),
						Type = PropertyTypes.Int,
						ColumnName = "TIME_OFFSET",
						DefaultValue = string.Empty,
						Comments = "Time offset (in minutes).",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "LanguageID",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_LanguageID"),
						Type = PropertyTypes.Integer,
						ColumnName = "LANG_ID",
						DefaultValue = "Language.Constants.Russian",
						Comments = "Language identity.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "IsLocked",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_IsLocked"),
						Type = PropertyTypes.Bool,
						ColumnName = "IS_LOCKED",
						DefaultValue = string.Empty,
						Comments = "Locked.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "MustChangePassword",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_MustChangePassword"),
						Type = PropertyTypes.Bool,
						ColumnName = "MUST_CHANGE_PASSWORD",
						DefaultValue = string.Empty,
						Comments = "Must change password.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "InfinitePasswordLifetime",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_InfinitePasswordLifetime"),
						Type = PropertyTypes.Bool,
						ColumnName = "INFINITE_PASSWORD_LIFETIME",
						DefaultValue = "true",
						Comments = "Infinite password lifetime.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "LastPasswordChange",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_LastPasswordChange"),
						Type = PropertyTypes.DateTime,
						ColumnName = "LAST_PASSWORD_CHANGE",
						DefaultValue = "DateTime.Now",
						Comments = "Last password change time.",
						StringSize = 0,
						IsRequired = true,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "PasswordLifetimeDays",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_PasswordLifetimeDays"),
						Type = PropertyTypes.Int,
						ColumnName = "PASSWORD_LIFETIME_DAYS",
						DefaultValue = string.Empty,
						Comments = "Password lifetime, days.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false,
					},
					new DictionaryPropertyDescriptor
					{
						ID = 0,
						Name = "DefaultPrinterID",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_DefaultPrinterID"),
						Type = PropertyTypes.Integer,
						ColumnName = "DEFAULT_PRINTER_ID",
						DefaultValue = string.Empty,
						Comments = "Default printer identity.",
						StringSize = 0,
						IsRequired = false,
						IsTranslatable = false,
					},
				};
				// Each reference pairs an association property with its key column through
				// ThisKey. The target's descriptor is reached through a lambda that is not called
				// here, so building this descriptor does not build the four related ones.
				classDescriptor.References = new List<DictionaryReferenceDescriptor>
				{
					new DictionaryReferenceDescriptor
					{
						// The Type text here is the target class name, which is why the Group
						// reference says UserGroup.
						ID = 0,
						Name = "Role",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Role"),
						Type = "Role",
						ThisKey = "RoleID",
						Comments = "Role.",
						GetClassDescriptor = () => Ultima.Metadata.Role.StaticClassDescriptor,
					},
					new DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "Group",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Group"),
						Type = "UserGroup",
						ThisKey = "GroupID",
						Comments = "Group.",
						GetClassDescriptor = () => Ultima.Metadata.UserGroup.StaticClassDescriptor,
					},
					new DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "UITemplate",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_UITemplate"),
						Type = "UITemplate",
						ThisKey = "UITemplateID",
						Comments = "UI template.",
						GetClassDescriptor = () => Ultima.Metadata.UITemplate.StaticClassDescriptor,
					},
					new DictionaryReferenceDescriptor
					{
						ID = 0,
						Name = "Language",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Language"),
						Type = "Language",
						ThisKey = "LanguageID",
						Comments = "Language.",
						GetClassDescriptor = () => Ultima.Metadata.Language.StaticClassDescriptor,
					},
				};
				// The lookup properties are ID, Name and Login, each with its own User_Lookup__
				// caption resource rather than the column caption.
				classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
				{
					new LookupPropertyDescriptor
					{
						// Comments are left null for the lookup entries, unlike the property and
						// reference entries.
						ID = 0,
						Name = "ID",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Lookup__ID"),
						Comments = null,
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = "Name",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Lookup__Name"),
						Comments = null,
					},
					new LookupPropertyDescriptor
					{
						ID = 0,
						Name = "Login",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Lookup__Login"),
						Comments = null,
					},
				};
				// The descriptor is returned only once all three lists are attached, so callers
				// never receive it half-built.
				return classDescriptor;
			}
		}

		/// <summary>
		/// MEF exports this private static method under DescriptorLocator. It rebuilds the same
		/// descriptor as StaticClassDescriptor, so edits to one copy must be repeated in the other.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// Only 195 is answered; any other ID leaves the switch and returns null.
			switch (id)
			{
			case 195:
				{
					// This carries the same class-level settings as StaticClassDescriptor: table,
					// sequence, display format, filter properties and icons.
					var classDescriptor = new DictionaryDescriptor
					{
						ID = 195,
						Name = "User",
						Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User"),
						Type = typeof(User),
						ImplementedInterfaces = new List<string>
						{
							"IDictionaryRecord",
						},
						TableName = "KERNEL.USERS",
						MapObjectName = "KERNEL.USERS",
						SequenceName = "KERNEL.USERS_SEQ",
						Comments = "User.",
						Guid = new Guid("9dfe9b8f-4513-7c23-b3b2-b205864da075"),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = true,
						DefaultSearchProperty = "Name",
						ParentProperty = string.Empty,
						FilterProperties = new List<string>
						{
							"ID",
							"Name",
							"Login",
							"RoleID",
							"GroupID",
							"UITemplateID",
							"TimeOffset",
							"LanguageID",
							"IsLocked",
							"MustChangePassword",
							"InfinitePasswordLifetime",
							"LastPasswordChange",
							"PasswordLifetimeDays",
							"DefaultPrinterID",
						},
						IconName = @"ClassIcons\User.png",
						LargeIconName = @"ClassIcons\UserLarge.png",
						Icon = (System.Drawing.Bitmap)ResourceHelper.GetObject(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_CmdIcon"),
						LargeIcon = (System.Drawing.Bitmap)ResourceHelper.GetObject(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_LargeCmdIcon"),
					};
					// This is the same column list as in StaticClassDescriptor, including the
					// textual defaults "-1", "true", "Language.Constants.Russian" and
					// "DateTime.Now".
					classDescriptor.Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "ID",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_ID"),
							Type = PropertyTypes.Integer,
							ColumnName = "ID",
							DefaultValue = string.Empty,
							Comments = "User ID.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "Name",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Name"),
							Type = PropertyTypes.String,
							ColumnName = "NAME",
							DefaultValue = string.Empty,
							Comments = "User name.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "Login",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Login"),
							Type = PropertyTypes.String,
							ColumnName = "LOGIN",
							DefaultValue = string.Empty,
							Comments = "User login.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "RoleID",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_RoleID"),
							Type = PropertyTypes.Integer,
							ColumnName = "ROLE_ID",
							DefaultValue = "-1",
							Comments = "Role identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "GroupID",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_GroupID"),
							Type = PropertyTypes.Integer,
							ColumnName = "GROUP_ID",
							DefaultValue = "-1",
							Comments = "Group identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "UITemplateID",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_UITemplateID"),
							Type = PropertyTypes.Integer,
							ColumnName = "UI_TEMPLATE_ID",
							DefaultValue = "-1",
							Comments = "UI template identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "TimeOffset",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_TimeOffset"),
							Type = PropertyTypes.Int,
							ColumnName = "TIME_OFFSET",
							DefaultValue = string.Empty,
							Comments = "Time offset (in minutes).",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "LanguageID",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_LanguageID"),
							Type = PropertyTypes.Integer,
							ColumnName = "LANG_ID",
							DefaultValue = "Language.Constants.Russian",
							Comments = "Language identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "IsLocked",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_IsLocked"),
							Type = PropertyTypes.Bool,
							ColumnName = "IS_LOCKED",
							DefaultValue = string.Empty,
							Comments = "Locked.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "MustChangePassword",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_MustChangePassword"),
							Type = PropertyTypes.Bool,
							ColumnName = "MUST_CHANGE_PASSWORD",
							DefaultValue = string.Empty,
							Comments = "Must change password.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "InfinitePasswordLifetime",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_InfinitePasswordLifetime"),
							Type = PropertyTypes.Bool,
							ColumnName = "INFINITE_PASSWORD_LIFETIME",
							DefaultValue = "true",
							Comments = "Infinite password lifetime.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "LastPasswordChange",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_LastPasswordChange"),
							Type = PropertyTypes.DateTime,
							ColumnName = "LAST_PASSWORD_CHANGE",
							DefaultValue = "DateTime.Now",
							Comments = "Last password change time.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "PasswordLifetimeDays",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_PasswordLifetimeDays"),
							Type = PropertyTypes.Int,
							ColumnName = "PASSWORD_LIFETIME_DAYS",
							DefaultValue = string.Empty,
							Comments = "Password lifetime, days.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
						new DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = "DefaultPrinterID",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_DefaultPrinterID"),
							Type = PropertyTypes.Integer,
							ColumnName = "DEFAULT_PRINTER_ID",
							DefaultValue = string.Empty,
							Comments = "Default printer identity.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false,
						},
					};
					// These are the same four references, each resolving its target descriptor
					// lazily through a lambda.
					classDescriptor.References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "Role",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Role"),
							Type = "Role",
							ThisKey = "RoleID",
							Comments = "Role.",
							GetClassDescriptor = () => Ultima.Metadata.Role.StaticClassDescriptor,
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "Group",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Group"),
							Type = "UserGroup",
							ThisKey = "GroupID",
							Comments = "Group.",
							GetClassDescriptor = () => Ultima.Metadata.UserGroup.StaticClassDescriptor,
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "UITemplate",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_UITemplate"),
							Type = "UITemplate",
							ThisKey = "UITemplateID",
							Comments = "UI template.",
							GetClassDescriptor = () => Ultima.Metadata.UITemplate.StaticClassDescriptor,
						},
						new DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "Language",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Language"),
							Type = "Language",
							ThisKey = "LanguageID",
							Comments = "Language.",
							GetClassDescriptor = () => Ultima.Metadata.Language.StaticClassDescriptor,
						},
					};
					// These are the same three lookup properties with their User_Lookup__
					// captions.
					classDescriptor.LookupProperties = new List<LookupPropertyDescriptor>
					{
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = "ID",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Lookup__ID"),
							Comments = null,
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = "Name",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Lookup__Name"),
							Comments = null,
						},
						new LookupPropertyDescriptor
						{
							ID = 0,
							Name = "Login",
							Caption = ResourceHelper.GetString(typeof(User).Assembly, "Ultima.Metadata.Classes.Resources", "User_Lookup__Login"),
							Comments = null,
						},
					};
					// A fresh descriptor is returned on every call with ID 195.
					return classDescriptor;
				}
			}
			// This is reached for every ID other than 195, including 0 and negative values.
			return null;
		}

		public override string ToString()
		{
			try
			{
				// This renders the user through ValueDisplayFormat with the FormatWith extension.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch(System.FormatException exception)
			{
				// The full exception goes to Trace listeners, while the returned text carries only
				// its message. ToString therefore returns a string instead of throwing for a
				// FormatException.
				System.Diagnostics.Trace.WriteLine(exception.ToString());
				return string.Concat("User.DisplayFormat references a property that doesn't exist. ", exception.Message);
			}
		}
		#endregion .ctors
	}
}
#pragma warning restore 1591
