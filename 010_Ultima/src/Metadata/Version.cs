/*
 * Maps one row of the KERNEL.VERSIONS table to an editable record that tracks changes, raises
 * property notifications, and can be copied, serialized and compared. Each of the seven columns
 * lives in an EditableValue wrapper, and the typed setters, the name-keyed indexer and the
 * accept/reject methods all work through those wrappers. A child DictionaryTable of VersionComment
 * rows goes along with the record through copying, serialization, equality and change tracking.
 * Two static members exported through MEF build the same DictionaryDescriptor, which describes the
 * table, its columns, its comment list and its icons. A record comes from the default, copy or
 * deserialization constructor, is edited through its properties, then is either committed with
 * AcceptChanges or rolled back with RejectChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
	using System.Data.Linq.Mapping;
	using System.Drawing;

	/// <summary>
	/// The Table and Column attributes supply the LINQ to SQL mapping. The descriptor below repeats
	/// the table and column names as literal strings rather than reading these attributes, so both
	/// places must be changed together.
	/// </summary>
	[Serializable]
	[Table(Name="KERNEL.VERSIONS")]
	[LocalizedDisplayName(typeof(Version), "Ultima.Metadata.Classes.Resources", "Version")]
	public class Version
		: IDictionaryRecord, IEquatable<Version>
	{
		// ---------------------------------- DefaultDescriptor property

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			// Exported through MEF under the AllDescriptors contract. Each read builds a brand-new
			// descriptor and fetches every caption and icon from resources again. Callers,
			// ClassDescriptor included, therefore never share one instance and pay that cost on
			// every access.
			get
			{
				// ID 198 is the key that GetDescriptorByID answers to, and DisplayFormat reuses
				// ValueDisplayFormat. DefaultSearchProperty, ParentProperty and FilterProperties
				// name columns through the same private constants the properties and the indexer
				// use, so changing a constant's value updates all of them together.
				var result = new DictionaryDescriptor
				{
					ID = 198,
					Name = "Version",
					Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version"),
					Type = typeof(Version),
					ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
					TableName = "KERNEL.VERSIONS",
					MapObjectName = "KERNEL.VERSIONS",
					SequenceName = "KERNEL.VERSIONS_SEQ",
					Comments = "Metadata versions.",
					Guid = new Guid( "75cdb634-1a17-baff-6957-e308dcbd92be" ),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = editionNamePropertyName,
					ParentProperty = parentIDPropertyName,
					FilterProperties = new List<string>() { idPropertyName, parentIDPropertyName, languageIDPropertyName, editionNamePropertyName, requiresRebuildPropertyName, isCommittedPropertyName, commitDatePropertyName },
					IconName = @"ClassIcons\Version.png",
					LargeIconName = @"ClassIcons\VersionLarge.png",
					Icon = (Bitmap)ResourceHelper.GetObject(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_CmdIcon"),
					LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_LargeCmdIcon"),
					Properties = new List<DictionaryPropertyDescriptor>()
					{
						new DictionaryPropertyDescriptor()
						{
							// Each column entry pairs a property name with its database column and
							// type. DefaultValue is text: RequiresRebuild's "true" and
							// IsCommitted's "false" match the initial values the default
							// constructor gives their wrappers, and the other columns default to
							// an empty string. IsRequired is true for exactly the four columns
							// whose Column attributes say CanBeNull=false: ID, LanguageID and the
							// two flags.
							ID = 0,
							Name = Version.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_ID"),
							Type = PropertyTypes.Integer,
							ColumnName = Version.idPropertyName,
							DefaultValue = string.Empty,
							Comments = "Id.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Version.parentIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_ParentID"),
							Type = PropertyTypes.Integer,
							ColumnName = "PARENT_ID",
							DefaultValue = string.Empty,
							Comments = "Parent version id.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Version.languageIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_LanguageID"),
							Type = PropertyTypes.Integer,
							ColumnName = "LANG_ID",
							DefaultValue = string.Empty,
							Comments = "Languade identity.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Version.editionNamePropertyName,
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_EditionName"),
							Type = PropertyTypes.Text,
							ColumnName = "EDITION_NAME",
							DefaultValue = string.Empty,
							Comments = "Database edition name.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Version.requiresRebuildPropertyName,
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_RequiresRebuild"),
							Type = PropertyTypes.Boolean,
							ColumnName = "REQUIRES_REBUILD",
							DefaultValue = @"true",
							Comments = "Metadata binaries are missing or out of date.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Version.isCommittedPropertyName,
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_IsCommitted"),
							Type = PropertyTypes.Boolean,
							ColumnName = "IS_COMMITTED",
							DefaultValue = @"false",
							Comments = "Committed version is read-only and statically built.",
							StringSize = 0,
							IsRequired = true,
							IsTranslatable = false
						},
						new DictionaryPropertyDescriptor()
						{
							ID = 0,
							Name = Version.commitDatePropertyName,
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_CommitDate"),
							Type = PropertyTypes.DateTime,
							ColumnName = "COMMIT_DATE",
							DefaultValue = string.Empty,
							Comments = "Commit date.",
							StringSize = 0,
							IsRequired = false,
							IsTranslatable = false
						}
					},
					Lists = new List<DictionaryListDescriptor>()
					{
						new DictionaryListDescriptor()
						{
							// Describes the Comments child list: VersionComment rows whose
							// VersionID matches this record's ID, the same link the Association
							// attribute on the Comments property declares. GetClassDescriptor is a
							// lambda, so VersionComment's descriptor is only built when something
							// asks for it.
							Name = "Comments",
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_Comments"),
							Type = "VersionComment",
							OtherKey = "VersionID",
							Comments = "Version comments.",
							GetClassDescriptor = () => VersionComment.StaticClassDescriptor
						}
					},
					LookupProperties = new List<LookupPropertyDescriptor>()
					{
						new LookupPropertyDescriptor()
						{
							// ID is the only lookup property, which matches ValueDisplayFormat
							// showing nothing but the ID.
							ID = 0,
							Name = Version.idPropertyName,
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_Lookup__ID"),
							Comments = null
						}
					}
				};

				return result;
			}
		}

		/// <summary>
		/// Exported under the DescriptorLocator contract so a descriptor can be requested by
		/// numeric ID. Only 198 is recognised; any other ID yields null rather than an exception.
		/// The case body builds a descriptor identical to the StaticClassDescriptor getter's, so a
		/// change made to one copy has to be made to the other.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID( long id )
		{
			switch( id )
			{
				case 198:
					{
						var result = new DictionaryDescriptor
						{
							ID = 198,
							Name = "Version",
							Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version"),
							Type = typeof(Version),
							ImplementedInterfaces = new List<string>() { "IDictionaryRecord" },
							TableName = "KERNEL.VERSIONS",
							MapObjectName = "KERNEL.VERSIONS",
							SequenceName = "KERNEL.VERSIONS_SEQ",
							Comments = "Metadata versions.",
							Guid = new Guid( "75cdb634-1a17-baff-6957-e308dcbd92be" ),
							DisplayFormat = ValueDisplayFormat,
							IsCached = false,
							IsSmall = false,
							IsKernel = true,
							
							TransparentTranslation = false,
							NotificationEnabled = false,
							DefaultSearchProperty = editionNamePropertyName,
							ParentProperty = parentIDPropertyName,
							FilterProperties = new List<string>() { idPropertyName, parentIDPropertyName, languageIDPropertyName, editionNamePropertyName, requiresRebuildPropertyName, isCommittedPropertyName, commitDatePropertyName },
							IconName = @"ClassIcons\Version.png",
							LargeIconName = @"ClassIcons\VersionLarge.png",
							Icon = (Bitmap)ResourceHelper.GetObject(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_CmdIcon"),
							LargeIcon = (Bitmap)ResourceHelper.GetObject(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_LargeCmdIcon"),
							Properties = new List<DictionaryPropertyDescriptor>()
							{
								new DictionaryPropertyDescriptor()
								{
									ID = 0,
									Name = Version.idPropertyName,
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_ID"),
									Type = PropertyTypes.Integer,
									ColumnName = Version.idPropertyName,
									DefaultValue = string.Empty,
									Comments = "Id.",
									StringSize = 0,
									IsRequired = true,
									IsTranslatable = false
								},
								new DictionaryPropertyDescriptor()
								{
									ID = 0,
									Name = Version.parentIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_ParentID"),
									Type = PropertyTypes.Integer,
									ColumnName = "PARENT_ID",
									DefaultValue = string.Empty,
									Comments = "Parent version id.",
									StringSize = 0,
									IsRequired = false,
									IsTranslatable = false
								},
								new DictionaryPropertyDescriptor()
								{
									ID = 0,
									Name = Version.languageIDPropertyName,
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_LanguageID"),
									Type = PropertyTypes.Integer,
									ColumnName = "LANG_ID",
									DefaultValue = string.Empty,
									Comments = "Languade identity.",
									StringSize = 0,
									IsRequired = true,
									IsTranslatable = false
								},
								new DictionaryPropertyDescriptor()
								{
									ID = 0,
									Name = Version.editionNamePropertyName,
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_EditionName"),
									Type = PropertyTypes.Text,
									ColumnName = "EDITION_NAME",
									DefaultValue = string.Empty,
									Comments = "Database edition name.",
									StringSize = 0,
									IsRequired = false,
									IsTranslatable = false
								},
								new DictionaryPropertyDescriptor()
								{
									ID = 0,
									Name = Version.requiresRebuildPropertyName,
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_RequiresRebuild"),
									Type = PropertyTypes.Boolean,
									ColumnName = "REQUIRES_REBUILD",
									DefaultValue = @"true",
									Comments = "Metadata binaries are missing or out of date.",
									StringSize = 0,
									IsRequired = true,
									IsTranslatable = false
								},
								new DictionaryPropertyDescriptor()
								{
									ID = 0,
									Name = Version.isCommittedPropertyName,
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_IsCommitted"),
									Type = PropertyTypes.Boolean,
									ColumnName = "IS_COMMITTED",
									DefaultValue = @"false",
									Comments = "Committed version is read-only and statically built.",
									StringSize = 0,
									IsRequired = true,
									IsTranslatable = false
								},
								new DictionaryPropertyDescriptor()
								{
									ID = 0,
									Name = Version.commitDatePropertyName,
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_CommitDate"),
									Type = PropertyTypes.DateTime,
									ColumnName = "COMMIT_DATE",
									DefaultValue = string.Empty,
									Comments = "Commit date.",
									StringSize = 0,
									IsRequired = false,
									IsTranslatable = false
								}
							},
							Lists = new List<DictionaryListDescriptor>()
							{
								new DictionaryListDescriptor()
								{
									Name = "Comments",
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_Comments"),
									Type = "VersionComment",
									OtherKey = "VersionID",
									Comments = "Version comments.",
									GetClassDescriptor = () => VersionComment.StaticClassDescriptor
								}
							},
							LookupProperties = new List<LookupPropertyDescriptor>()
							{
								new LookupPropertyDescriptor()
								{
									ID = 0,
									Name = Version.idPropertyName,
									Caption = ResourceHelper.GetString(typeof(Version).Assembly, "Ultima.Metadata.Classes.Resources", "Version_Lookup__ID"),
									Comments = null
								}
							}
						};


						return result;
					}
			}

			// Null tells the caller this class has no descriptor with the requested ID.
			return null;
		}

		#region Standard IDictionaryRecord implementation

		/// <summary>
		/// These strings serve both as switch labels in IsPropertyChanged, GetPropertyValue and
		/// SetPropertyValue and as descriptor property names. Callers of the indexer must pass
		/// these exact values, and the matching is case-sensitive.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string parentIDPropertyName = "ParentID";
		private const string languageIDPropertyName = "LanguageID";
		private const string editionNamePropertyName = "EditionName";
		private const string requiresRebuildPropertyName = "RequiresRebuild";
		private const string isCommittedPropertyName = "IsCommitted";
		private const string commitDatePropertyName = "CommitDate";

		/// <summary>
		/// Event argument objects are created once per property and reused for every notification,
		/// so the setters allocate nothing when they raise events.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs( Version.idPropertyName );
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs( Version.idPropertyName );
		private static PropertyChangingEventArgs parentIDPropertyChangingArgs = new PropertyChangingEventArgs( Version.parentIDPropertyName );
		private static PropertyChangedEventArgs parentIDPropertyChangedArgs = new PropertyChangedEventArgs( Version.parentIDPropertyName );
		private static PropertyChangingEventArgs languageIDPropertyChangingArgs = new PropertyChangingEventArgs( Version.languageIDPropertyName );
		private static PropertyChangedEventArgs languageIDPropertyChangedArgs = new PropertyChangedEventArgs( Version.languageIDPropertyName );
		private static PropertyChangingEventArgs editionNamePropertyChangingArgs = new PropertyChangingEventArgs( Version.editionNamePropertyName );
		private static PropertyChangedEventArgs editionNamePropertyChangedArgs = new PropertyChangedEventArgs( Version.editionNamePropertyName );
		private static PropertyChangingEventArgs requiresRebuildPropertyChangingArgs = new PropertyChangingEventArgs( Version.requiresRebuildPropertyName );
		private static PropertyChangedEventArgs requiresRebuildPropertyChangedArgs = new PropertyChangedEventArgs( Version.requiresRebuildPropertyName );
		private static PropertyChangingEventArgs isCommittedPropertyChangingArgs = new PropertyChangingEventArgs( Version.isCommittedPropertyName );
		private static PropertyChangedEventArgs isCommittedPropertyChangedArgs = new PropertyChangedEventArgs( Version.isCommittedPropertyName );
		private static PropertyChangingEventArgs commitDatePropertyChangingArgs = new PropertyChangingEventArgs( Version.commitDatePropertyName );
		private static PropertyChangedEventArgs commitDatePropertyChangedArgs = new PropertyChangedEventArgs( Version.commitDatePropertyName );
		/// <summary>
		/// A null property name tells INotifyPropertyChanged listeners that any property may have
		/// changed. AcceptChanges and RejectChanges use this pair instead of raising one event per
		/// column.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs( null );
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs( null );

		/// <summary>
		/// Backing wrapper for the primary key column. IsPrimaryKey on the Column attribute marks
		/// this property as the row identity in the LINQ to SQL mapping.
		/// </summary>
		private EditableValue<long> idValue;
		[Column(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[LocalizedDisplayName(typeof(Version), "Ultima.Metadata.Classes.Resources", "Version_ID")]
		[System.ComponentModel.Browsable(true)]
		public long ID
		{
			get
			{
				return this.idValue.Value;
			}
			set
			{
				// NotEqualsTo guards the event pair, so assigning the value already held raises
				// neither event. PropertyChanging fires before the store, so its handlers can
				// still read the old value; PropertyChanged fires after it.
				if (this.idValue.NotEqualsTo(value))
				{
					OnPropertyChanging( Version.idPropertyChangingArgs );
					this.idValue.Value = value;
					OnPropertyChanged( Version.idPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Nullable because PARENT_ID allows null, so a version without a parent holds null here.
		/// The descriptor names this column as ParentProperty, which links a version to another
		/// version's ID.
		/// </summary>
		private EditableValue<long?> parentIDValue;
		[LocalizedDisplayName(typeof(Version), "Ultima.Metadata.Classes.Resources", "Version_ParentID")]
		[Column(Name="PARENT_ID", CanBeNull=true)]
		[System.ComponentModel.Browsable(true)]
		public long? ParentID
		{
			get
			{
				return this.parentIDValue.Value;
			}
			set
			{
				// Same guarded pattern as the ID setter; setting null when the value is already
				// null raises no events.
				if (this.parentIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging( Version.parentIDPropertyChangingArgs );
					this.parentIDValue.Value = value;
					OnPropertyChanged( Version.parentIDPropertyChangedArgs );
				}
			}
		}

		private EditableValue<long> languageIDValue;
		[Column(Name="LANG_ID", CanBeNull=false)]
		[LocalizedDisplayName(typeof(Version), "Ultima.Metadata.Classes.Resources", "Version_LanguageID")]
		[System.ComponentModel.Browsable(true)]
		public long LanguageID
		{
			get
			{
				return this.languageIDValue.Value;
			}
			set
			{
				if (this.languageIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging( Version.languageIDPropertyChangingArgs );
					this.languageIDValue.Value = value;
					OnPropertyChanged( Version.languageIDPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// EDITION_NAME may be null. The descriptor makes this the default search property.
		/// </summary>
		private EditableValue<string> editionNameValue;
		[Column(Name="EDITION_NAME", CanBeNull=true)]
		[LocalizedDisplayName(typeof(Version), "Ultima.Metadata.Classes.Resources", "Version_EditionName")]
		[System.ComponentModel.Browsable(true)]
		public string EditionName
		{
			get
			{
				return this.editionNameValue.Value;
			}
			set
			{
				if (this.editionNameValue.NotEqualsTo(value))
				{
					OnPropertyChanging( Version.editionNamePropertyChangingArgs );
					this.editionNameValue.Value = value;
					OnPropertyChanged( Version.editionNamePropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// The default constructor starts this at true, so a newly created version is flagged for
		/// rebuild until something clears it.
		/// </summary>
		private EditableValue<bool> requiresRebuildValue;
		[Column(Name="REQUIRES_REBUILD", CanBeNull=false)]
		[LocalizedDisplayName(typeof(Version), "Ultima.Metadata.Classes.Resources", "Version_RequiresRebuild")]
		[System.ComponentModel.Browsable(true)]
		public bool RequiresRebuild
		{
			get
			{
				return this.requiresRebuildValue.Value;
			}
			set
			{
				if (this.requiresRebuildValue.NotEqualsTo(value))
				{
					OnPropertyChanging( Version.requiresRebuildPropertyChangingArgs );
					this.requiresRebuildValue.Value = value;
					OnPropertyChanged( Version.requiresRebuildPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// The default constructor starts this at false, so a newly created version is uncommitted.
		/// </summary>
		private EditableValue<bool> isCommittedValue;
		[Column(Name="IS_COMMITTED", CanBeNull=false)]
		[LocalizedDisplayName(typeof(Version), "Ultima.Metadata.Classes.Resources", "Version_IsCommitted")]
		[System.ComponentModel.Browsable(true)]
		public bool IsCommitted
		{
			get
			{
				return this.isCommittedValue.Value;
			}
			set
			{
				if (this.isCommittedValue.NotEqualsTo(value))
				{
					OnPropertyChanging( Version.isCommittedPropertyChangingArgs );
					this.isCommittedValue.Value = value;
					OnPropertyChanged( Version.isCommittedPropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Nullable, so there is no commit date until one is assigned. The IsCommitted setter does
		/// not touch this value; the two are set independently.
		/// </summary>
		private EditableValue<DateTime?> commitDateValue;
		[Column(Name="COMMIT_DATE", CanBeNull=true)]
		[LocalizedDisplayName(typeof(Version), "Ultima.Metadata.Classes.Resources", "Version_CommitDate")]
		[System.ComponentModel.Browsable(true)]
		public DateTime? CommitDate
		{
			get
			{
				return this.commitDateValue.Value;
			}
			set
			{
				if (this.commitDateValue.NotEqualsTo(value))
				{
					OnPropertyChanging( Version.commitDatePropertyChangingArgs );
					this.commitDateValue.Value = value;
					OnPropertyChanged( Version.commitDatePropertyChangedArgs );
				}
			}
		}

		/// <summary>
		/// Each of these per-column flags reads only its own wrapper's IsChanged and backs
		/// IsPropertyChanged. Unlike the record-level IsChanged, they never consider Comments.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsIDChanged
		{
			get
			{
				return this.idValue.IsChanged;
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsParentIDChanged
		{
			get
			{
				return this.parentIDValue.IsChanged;
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsLanguageIDChanged
		{
			get
			{
				return this.languageIDValue.IsChanged;
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsEditionNameChanged
		{
			get
			{
				return this.editionNameValue.IsChanged;
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsRequiresRebuildChanged
		{
			get
			{
				return this.requiresRebuildValue.IsChanged;
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsIsCommittedChanged
		{
			get
			{
				return this.isCommittedValue.IsChanged;
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsCommitDateChanged
		{
			get
			{
				return this.commitDateValue.IsChanged;
			}
		}

		#endregion

		// ---------------------------------- UserDefinedReferenceProperty section
		#region User Code Section

		[Association(OtherKey = "VersionID", ThisKey = "ID", IsForeignKey = true)]
		public DictionaryTable<VersionComment> Comments { get; private set; }
		#endregion

		// ---------------------------------- Constructors
		public Version()
		{
			// The arguments true for RequiresRebuild and false for IsCommitted are the values the
			// descriptor advertises as DefaultValue. The other wrappers start from their
			// parameterless constructors.
			this.idValue = new EditableValue<long>();
			this.parentIDValue = new EditableValue<long?>();
			this.languageIDValue = new EditableValue<long>();
			this.editionNameValue = new EditableValue<string>();
			this.requiresRebuildValue = new EditableValue<bool>( true );
			this.isCommittedValue = new EditableValue<bool>( false );
			this.commitDateValue = new EditableValue<DateTime?>();
			#region User Code Section

			// Every constructor creates Comments and hooks ListChanged, so any change to the
			// comment list reaches listeners as a PropertyChanged event named "Comments". That
			// name is a literal here, not one of the constants above.
			Comments = new DictionaryTable<VersionComment>();
			Comments.ListChanged += ( s, e ) => OnPropertyChanged( new PropertyChangedEventArgs( "Comments" ) );
			#endregion
		}

		/// <summary>
		/// Copy constructor. this() runs first, so a null source yields a default record. Otherwise
		/// every wrapper and the comment list are replaced with copies taken from other.
		/// </summary>
		public Version( Version other )
			: this()
		{
			if( other != null )
			{
				// Each wrapper is rebuilt through EditableValue's copy constructor from the other
				// record's wrapper, so the two records never share wrapper instances.
				this.idValue = new EditableValue<long>( other.idValue );
				this.parentIDValue = new EditableValue<long?>( other.parentIDValue );
				this.languageIDValue = new EditableValue<long>( other.languageIDValue );
				this.editionNameValue = new EditableValue<string>( other.editionNameValue );
				this.requiresRebuildValue = new EditableValue<bool>( other.requiresRebuildValue );
				this.isCommittedValue = new EditableValue<bool>( other.isCommittedValue );
				this.commitDateValue = new EditableValue<DateTime?>( other.commitDateValue );
				#region User Code Section

				// A new table replaces the one this() created, and each comment is passed to
				// VersionComment's copy constructor, so the copy holds its own VersionComment
				// objects. ListChanged is hooked only after CopyFrom finishes, so filling the
				// table raises no "Comments" notification on this record.
				Comments = new DictionaryTable<VersionComment>();
				Comments.CopyFrom( other.Comments, x => new VersionComment( x ) );
				Comments.ListChanged += ( s, e ) => OnPropertyChanged( new PropertyChangedEventArgs( "Comments" ) );
				#endregion
			}
		}

		#region Standard Serializable implementation

		/// <summary>
		/// Deserialization constructor. It does not chain to this(), so everything the record needs
		/// is read from info here. The keys "S" and "I" and the per-wrapper indexes 0 to 6 must
		/// match what GetObjectData writes.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected Version( SerializationInfo info, StreamingContext context )
		{
			this.saved = info.GetBoolean( "S" );
			initialized = info.GetBoolean( "I" );
			// Each wrapper gets a distinct index as the StreamingContext's additional data, the
			// same index GetObjectData passes for that column. Adding a column means adding the
			// same index in both places, in the same order.
			this.idValue = new EditableValue<long>( info, new StreamingContext(context.State, 0) );
			this.parentIDValue = new EditableValue<long?>( info, new StreamingContext(context.State, 1) );
			this.languageIDValue = new EditableValue<long>( info, new StreamingContext(context.State, 2) );
			this.editionNameValue = new EditableValue<string>( info, new StreamingContext(context.State, 3) );
			this.requiresRebuildValue = new EditableValue<bool>( info, new StreamingContext(context.State, 4) );
			this.isCommittedValue = new EditableValue<bool>( info, new StreamingContext(context.State, 5) );
			this.commitDateValue = new EditableValue<DateTime?>( info, new StreamingContext(context.State, 6) );

			#region User Code Section

			// Comments is restored as a whole serialized DictionaryTable. ListChanged is hooked
			// here because this constructor skips the default one that would otherwise attach the
			// handler.
			Comments = (DictionaryTable<VersionComment>)info.GetValue( "Comments", typeof(DictionaryTable<VersionComment>) );
			Comments.ListChanged += ( s, e ) => OnPropertyChanged( new PropertyChangedEventArgs( "Comments" ) );
			#endregion
		}

		/// <summary>
		/// Writes the saved and initialized flags first, then lets each wrapper write its own
		/// entries under its index, then stores the comment table as a single value. The keys and
		/// their order pair with the protected constructor above.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "S", this.saved );
			info.AddValue( "I", this.initialized );
			this.idValue.GetObjectData( info, new StreamingContext(context.State, 0) );
			this.parentIDValue.GetObjectData( info, new StreamingContext(context.State, 1) );
			this.languageIDValue.GetObjectData( info, new StreamingContext(context.State, 2) );
			this.editionNameValue.GetObjectData( info, new StreamingContext(context.State, 3) );
			this.requiresRebuildValue.GetObjectData( info, new StreamingContext(context.State, 4) );
			this.isCommittedValue.GetObjectData( info, new StreamingContext(context.State, 5) );
			this.commitDateValue.GetObjectData( info, new StreamingContext(context.State, 6) );

			#region User Code Section

			info.AddValue( "Comments", Comments );
			#endregion
		}

		/// <summary>
		/// Cloning goes through the copy constructor, so a clone gets its own wrappers and comment
		/// list. Its Saved and initialized flags stay false, because the copy constructor does not
		/// copy them.
		/// </summary>
		object ICloneable.Clone()
		{
			return new Version( this );
		}

		/// <summary>
		/// Rolls back every column and the comment list, and raises no events when nothing has
		/// changed. Listeners receive a single PropertyChanging/PropertyChanged pair with a null
		/// name around the whole rollback, not one pair per column.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void RejectChanges()
		{
			if (this.IsChanged)
			{
				OnPropertyChanging( allPropertiesChangingArgs );
				this.idValue.RejectChanges();
				this.parentIDValue.RejectChanges();
				this.languageIDValue.RejectChanges();
				this.editionNameValue.RejectChanges();
				this.requiresRebuildValue.RejectChanges();
				this.isCommittedValue.RejectChanges();
				this.commitDateValue.RejectChanges();

				#region User Code Section

				Comments.RejectChanges();
				#endregion

				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}

		/// <summary>
		/// Mirror of RejectChanges: it asks every wrapper and the comment table to make their
		/// current values the new baseline. It is also bracketed by one all-properties event pair
		/// and skipped when IsChanged is false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void AcceptChanges()
		{
			if (this.IsChanged)
			{
				OnPropertyChanging( allPropertiesChangingArgs );
				this.idValue.AcceptChanges();
				this.parentIDValue.AcceptChanges();
				this.languageIDValue.AcceptChanges();
				this.editionNameValue.AcceptChanges();
				this.requiresRebuildValue.AcceptChanges();
				this.isCommittedValue.AcceptChanges();
				this.commitDateValue.AcceptChanges();

				#region User Code Section

				Comments.AcceptChanges();
				#endregion

				OnPropertyChanged( allPropertiesChangedArgs );
			}
		}

		/// <summary>
		/// True when any column wrapper or the Comments table reports a change. The || chain stops
		/// at the first true, and AcceptChanges and RejectChanges test this before doing anything.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool IsChanged
		{
			get
			{
				return
					this.idValue.IsChanged ||
					this.parentIDValue.IsChanged ||
					this.languageIDValue.IsChanged ||
					this.editionNameValue.IsChanged ||
					this.requiresRebuildValue.IsChanged ||
					this.isCommittedValue.IsChanged ||
					this.commitDateValue.IsChanged ||
					Comments.IsChanged
					;
			}
		}

		/// <summary>
		/// Starts an edit on each column wrapper only. BeginEdit, CancelEdit and EndEdit all leave
		/// the Comments table out and raise no property events from this class.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void BeginEdit()
		{
			this.idValue.BeginEdit();
			this.parentIDValue.BeginEdit();
			this.languageIDValue.BeginEdit();
			this.editionNameValue.BeginEdit();
			this.requiresRebuildValue.BeginEdit();
			this.isCommittedValue.BeginEdit();
			this.commitDateValue.BeginEdit();
		}

		/// <summary>
		/// Cancels the edit on each column wrapper, in the same order as BeginEdit, without raising
		/// PropertyChanging or PropertyChanged for any value the cancel restores.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void CancelEdit()
		{
			this.idValue.CancelEdit();
			this.parentIDValue.CancelEdit();
			this.languageIDValue.CancelEdit();
			this.editionNameValue.CancelEdit();
			this.requiresRebuildValue.CancelEdit();
			this.isCommittedValue.CancelEdit();
			this.commitDateValue.CancelEdit();
		}

		/// <summary>
		/// Ends the edit on each column wrapper; like the other two edit methods, it never touches
		/// the comment rows.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void EndEdit()
		{
			this.idValue.EndEdit();
			this.parentIDValue.EndEdit();
			this.languageIDValue.EndEdit();
			this.editionNameValue.EndEdit();
			this.requiresRebuildValue.EndEdit();
			this.isCommittedValue.EndEdit();
			this.commitDateValue.EndEdit();
		}

		/// <summary>
		/// Backing field for PropertyChanged. The custom add and remove accessors below update it
		/// without taking a lock.
		/// </summary>
		private PropertyChangedEventHandler propertyChangedDelegate;
		public event PropertyChangedEventHandler PropertyChanged
		{
			// Combines the new handler with a snapshot of the field and publishes the result with
			// CompareExchange. If another thread replaced the field in between, CompareExchange
			// returns that newer delegate and the loop retries from it, so a concurrent
			// subscription is not overwritten.
			add
			{
				PropertyChangedEventHandler handler = this.propertyChangedDelegate;
				PropertyChangedEventHandler assumed;

				do
				{
					assumed = handler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)( System.Delegate.Combine( assumed, value ) );
					handler = System.Threading.Interlocked.CompareExchange( ref this.propertyChangedDelegate, newHandler, assumed );
				}
				while( handler != assumed );
			}
			// Same retry loop using Delegate.Remove. Removing a handler that was never added
			// leaves the invocation list as it was.
			remove
			{
				PropertyChangedEventHandler handler = this.propertyChangedDelegate;
				PropertyChangedEventHandler assumed;

				do
				{
					assumed = handler;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)( System.Delegate.Remove( assumed, value ) );
					handler = System.Threading.Interlocked.CompareExchange( ref this.propertyChangedDelegate, newHandler, assumed );
				}
				while( handler != assumed );
			}
		}

		/// <summary>
		/// Shared by every setter, the Comments hook and the accept/reject paths; when no handler
		/// is subscribed it does nothing.
		/// </summary>
		private void OnPropertyChanged( PropertyChangedEventArgs args )
		{
			if( propertyChangedDelegate != null )
			{
				propertyChangedDelegate( this, args );
			}
		}

		/// <summary>
		/// Backing field for PropertyChanging, maintained with the same lock-free retry pattern as
		/// PropertyChanged.
		/// </summary>
		private PropertyChangingEventHandler propertyChangingDelegate;
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler handler = this.propertyChangingDelegate;
				PropertyChangingEventHandler assumed;

				do
				{
					assumed = handler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)( Delegate.Combine( assumed, value ) );
					handler = System.Threading.Interlocked.CompareExchange( ref this.propertyChangingDelegate, newHandler, assumed );
				}
				while( handler != assumed );
			}
			remove
			{
				PropertyChangingEventHandler handler = this.propertyChangingDelegate;
				PropertyChangingEventHandler assumed;

				do
				{
					assumed = handler;
					PropertyChangingEventHandler newHandler = (PropertyChangingEventHandler)( Delegate.Remove( assumed, value ) );
					handler = System.Threading.Interlocked.CompareExchange( ref this.propertyChangingDelegate, newHandler, assumed );
				}
				while( handler != assumed );
			}
		}

		/// <summary>
		/// Called before a value is stored, so subscribers can still read the old value; does
		/// nothing when no handler is subscribed.
		/// </summary>
		private void OnPropertyChanging( PropertyChangingEventArgs args )
		{
			if( propertyChangingDelegate != null )
			{
				propertyChangingDelegate( this, args );
			}
		}

		/// <summary>
		/// A plain flag with no notification or change tracking. It is serialized under key "S" but
		/// not copied by the copy constructor.
		/// </summary>
		bool saved;
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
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

		/// <summary>
		/// Reachable only through the IEntity interface. It is serialized under key "I" and is
		/// otherwise just stored.
		/// </summary>
		bool initialized;
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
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

		#endregion

		#region IDictionaryRecord implementation

		// New KeyValueStore indexer for consuming data by name
		public object this[string propertyName]
		{
			// Reads by property name through GetPropertyValue, so value-typed columns come back
			// boxed. An unknown name throws ArgumentOutOfRangeException.
			get
			{
				return GetPropertyValue( propertyName );
			}
			// Writes through SetPropertyValue, which skips the NotEqualsTo check and the change
			// events that the typed setters raise.
			set
			{
				SetPropertyValue( propertyName, value );
			}
		}

		/// <summary>
		/// Answers only for the seven column names. "Comments" or any other name throws
		/// ArgumentOutOfRangeException rather than returning false.
		/// </summary>
		public bool IsPropertyChanged( string propertyName )
		{
			switch( propertyName )
			{
				case idPropertyName:
					return this.IsIDChanged;
				case parentIDPropertyName:
					return this.IsParentIDChanged;
				case languageIDPropertyName:
					return this.IsLanguageIDChanged;
				case editionNamePropertyName:
					return this.IsEditionNameChanged;
				case requiresRebuildPropertyName:
					return this.IsRequiresRebuildChanged;
				case isCommittedPropertyName:
					return this.IsIsCommittedChanged;
				case commitDatePropertyName:
					return this.IsCommitDateChanged;
				default:
					throw new ArgumentOutOfRangeException( "propertyName" );
			}
		}

		/// <summary>
		/// Template used as the descriptor's DisplayFormat and by ToString; the only property it
		/// names is ID.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}";

		/// <summary>
		/// Returns the wrapper's current value boxed as object. ParentID, EditionName or CommitDate
		/// with no value come back as null.
		/// </summary>
		private object GetPropertyValue( string propertyName )
		{
			switch( propertyName )
			{
				case idPropertyName:
					return this.idValue.Value;
				case parentIDPropertyName:
					return this.parentIDValue.Value;
				case languageIDPropertyName:
					return this.languageIDValue.Value;
				case editionNamePropertyName:
					return this.editionNameValue.Value;
				case requiresRebuildPropertyName:
					return this.requiresRebuildValue.Value;
				case isCommittedPropertyName:
					return this.isCommittedValue.Value;
				case commitDatePropertyName:
					return this.commitDateValue.Value;
				default:
					throw new ArgumentOutOfRangeException( "propertyName" );
			}
		}

		/// <summary>
		/// The casts must match the column type exactly. A boxed int passed for ID throws
		/// InvalidCastException, because unboxing to long needs a boxed long. Null for ID,
		/// LanguageID or either flag throws NullReferenceException, while null is accepted for
		/// ParentID, EditionName and CommitDate. Values go straight into the wrappers, so neither
		/// PropertyChanging nor PropertyChanged is raised.
		/// </summary>
		private void SetPropertyValue( string propertyName, object value )
		{
			switch( propertyName )
			{
				case idPropertyName:
					this.idValue.Value = (long)value;
					break;
				case parentIDPropertyName:
					this.parentIDValue.Value = (long?)value;
					break;
				case languageIDPropertyName:
					this.languageIDValue.Value = (long)value;
					break;
				case editionNamePropertyName:
					this.editionNameValue.Value = (string)value;
					break;
				case requiresRebuildPropertyName:
					this.requiresRebuildValue.Value = (bool)value;
					break;
				case isCommittedPropertyName:
					this.isCommittedValue.Value = (bool)value;
					break;
				case commitDatePropertyName:
					this.commitDateValue.Value = (DateTime?)value;
					break;
				
				default:
					throw new ArgumentOutOfRangeException( "propertyName" );
			}
		}

		/// <summary>
		/// Anything that is not a Version, null included, becomes null through the as cast and
		/// therefore compares unequal.
		/// </summary>
		public override bool Equals(object other)
		{
			return Equals( other as Version );
		}

		/// <summary>
		/// Compares each column wrapper with the other record's wrapper through
		/// EditableValue.Equals, then compares the comment lists. The first mismatch returns false.
		/// </summary>
		public bool Equals( Version other )
		{
			if( other == null )
			{
				return false;
			}
			if( !other.idValue.Equals( this.idValue ) )
			{
				return false;
			}
			if( !other.parentIDValue.Equals( this.parentIDValue ) )
			{
				return false;
			}
			if( !other.languageIDValue.Equals( this.languageIDValue ) )
			{
				return false;
			}
			if( !other.editionNameValue.Equals( this.editionNameValue ) )
			{
				return false;
			}
			if( !other.requiresRebuildValue.Equals( this.requiresRebuildValue ) )
			{
				return false;
			}
			if( !other.isCommittedValue.Equals( this.isCommittedValue ) )
			{
				return false;
			}
			if( !other.commitDateValue.Equals( this.commitDateValue ) )
			{
				return false;
			}

			#region User Code Section
			// The records match only if both comment lists are null or both are non-null. Past
			// this check, a non-null other.Comments guarantees this record's Comments is non-null
			// as well.
			if( other.Comments == null != ( Comments == null ) )
			{
				return false;
			}
			if( other.Comments != null )
			{
				// The count check is a quick exit before SequenceEqual. SequenceEqual compares
				// comments pairwise, in order, with the default equality comparer, so the same
				// comments in a different order count as unequal.
				if( other.Comments.Count != Comments.Count )
				{
					return false;
				}
				if( !other.Comments.SequenceEqual( Comments ) )
				{
					return false;
				}
			}

			#endregion 

			return true;
		}

		/// <summary>
		/// XORs a fixed constant with each column wrapper's hash; Comments does not contribute. The
		/// result depends on mutable wrappers, so changing a record while it is a key in a hash set
		/// or dictionary moves it away from the bucket it was stored in.
		/// </summary>
		public override int GetHashCode()
		{
			return
				19088743 ^
				this.idValue.GetHashCode() ^
				this.parentIDValue.GetHashCode() ^
				this.languageIDValue.GetHashCode() ^
				this.editionNameValue.GetHashCode() ^
				this.requiresRebuildValue.GetHashCode() ^
				this.isCommittedValue.GetHashCode() ^
				this.commitDateValue.GetHashCode()
				;
		}

		/// <summary>
		/// Returns StaticClassDescriptor, so each read builds a new descriptor object.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
		{
			get
			{
				return StaticClassDescriptor;
			}
		}

		private IKeyValueStore<string, ILinkTable> linkTableStore;
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				// The store is created on first use and reused afterwards. Reads and writes by
				// name are routed to GetLinkTable and SetLinkTable.
				return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(GetLinkTable, SetLinkTable));
			}
		}

		/// <summary>
		/// This class declares no link tables, so every name falls into the default branch and
		/// throws ArgumentOutOfRangeException. GetLinkTable below behaves the same way.
		/// </summary>
		private void SetLinkTable( string linkTableName, ILinkTable linkTableRecords )
		{
			switch( linkTableName )
			{

				default:
					throw new ArgumentOutOfRangeException( "linkTableName" );
			}
		}

		private ILinkTable GetLinkTable( string linkTableName )
		{
			switch( linkTableName )
			{

				default:
					throw new ArgumentOutOfRangeException( "linkTableName" );
			}
		}

		private IKeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				// The store is created on first use and maps the list name "Comments" to the
				// Comments table through GetDictionaryTable and SetDictionaryTable.
				return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(GetDictionaryTable, SetDictionaryTable));
			}
		}

		private void SetDictionaryTable( string dictionaryTableName, IDictionaryTable dictionaryTableRecords )
		{
			switch( dictionaryTableName )
			{
				// Copies the supplied records into the existing table, so the instance and its
				// ListChanged hook are kept. It then accepts changes so the loaded rows become the
				// table's baseline instead of pending edits.
				case "Comments":
					Comments.CopyFrom( dictionaryTableRecords );
					Comments.AcceptChanges();
					break;
				default:
					throw new ArgumentOutOfRangeException( "dictionaryTableName" );
			}
		}

		private IDictionaryTable GetDictionaryTable( string dictionaryTableName )
		{
			switch( dictionaryTableName )
			{
				// Returns the live table, not a copy, so edits made through the store are edits to
				// this record's comments.
				case "Comments":
					return Comments;
				default:
					throw new ArgumentOutOfRangeException( "dictionaryTableName" );
			}
		}

		/// <summary>
		/// Expands ValueDisplayFormat against this record with FormatWith. A FormatException,
		/// raised for example by a placeholder naming an unknown property, is written to trace
		/// output and returned inside a message string rather than thrown.
		/// </summary>
		public override string ToString()
		{
			try { return ValueDisplayFormat.FormatWith( this ); }
			catch( System.FormatException fe )
			{
				System.Diagnostics.Trace.WriteLine( fe.ToString() );
				return "Version.DisplayFormat references a property that doesn't exist. " + fe.Message;
			}
		}

		#endregion

	}
}
