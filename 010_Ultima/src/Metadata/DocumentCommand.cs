/*
 * Holds one document command record: eight scalar columns, two linked objects (a script and a
 * script group) and three child collections (tags, document subtypes and caption translations).
 * Each scalar lives in an EditableValue holder, which keeps the edit and change state that
 * IsChanged, AcceptChanges, RejectChanges and the BeginEdit/CancelEdit/EndEdit trio read and
 * reset. Property setters raise PropertyChanging, store the value and then raise PropertyChanged,
 * and list changes in the child tables are relayed as PropertyChanged carrying the collection's
 * name. Serialization writes each holder under its own slot number, and the deserializing
 * constructor reads the holders back by the same numbers. Name-keyed access and a freshly built
 * class descriptor let generic code read, write and describe the record without knowing its type.
 */
#region using
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Runtime.Serialization;
using Ultima;
using Ultima.Client;
using Ultima.Localization;
using Ultima.Metadata;
using System.Xml.Serialization;
using Ultima.EditableObjects;
using Ultima.EditableObjectAttributes;
using SysDrawImage = System.Drawing.Image;
using SysDrawIcon = System.Drawing.Icon;
#endregion
namespace Ultima.Metadata
{	
	/// <summary>
	/// Document commands.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="KERNEL.VDOCUMENT_COMMANDS")]
	[global::System.Serializable()]
	[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand")]
	public class DocumentCommand: IDictionaryRecord, IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentCommand>, ICommandInfo
	{
		/// <summary>
		/// Static and shared by every instance, so a setter raises its events without allocating.
		/// It may name a const declared lower down, because a const is a compile-time value and
		/// needs no initialization order.
		/// </summary>
		private static PropertyChangingEventArgs idPropertyChangingArgs = new PropertyChangingEventArgs(idPropertyName);
		private static PropertyChangedEventArgs idPropertyChangedArgs = new PropertyChangedEventArgs(idPropertyName);
		/// <summary>
		/// Holds the current ID together with its tracking state. IsIDChanged, RejectChanges,
		/// AcceptChanges, Equals, GetHashCode and serialization all work through this holder rather
		/// than a bare long.
		/// </summary>
		private EditableValue<long> idValue;
		/// <summary>
		/// The same shared-args pattern repeats for each of the eight scalar properties, and every
		/// pair is built from that property's name constant.
		/// </summary>
		private static PropertyChangingEventArgs captionPropertyChangingArgs = new PropertyChangingEventArgs(captionPropertyName);
		private static PropertyChangedEventArgs captionPropertyChangedArgs = new PropertyChangedEventArgs(captionPropertyName);
		private EditableValue<string> captionValue;
		private static PropertyChangingEventArgs scriptIDPropertyChangingArgs = new PropertyChangingEventArgs(scriptIDPropertyName);
		private static PropertyChangedEventArgs scriptIDPropertyChangedArgs = new PropertyChangedEventArgs(scriptIDPropertyName);
		private EditableValue<long?> scriptIDValue;
		private static PropertyChangingEventArgs groupIDPropertyChangingArgs = new PropertyChangingEventArgs(groupIDPropertyName);
		private static PropertyChangedEventArgs groupIDPropertyChangedArgs = new PropertyChangedEventArgs(groupIDPropertyName);
		/// <summary>
		/// Only this field and parameterModeIDValue have initializers. The default constructor does
		/// not reassign either one, so a new record starts with GroupID -1, matching the
		/// descriptor's DefaultValue "-1". The copy and deserializing constructors replace both
		/// holders afterwards.
		/// </summary>
		private EditableValue<long> groupIDValue = new EditableValue<long>( -1 );
		private static PropertyChangingEventArgs parameterModeIDPropertyChangingArgs = new PropertyChangingEventArgs(parameterModeIDPropertyName);
		private static PropertyChangedEventArgs parameterModeIDPropertyChangedArgs = new PropertyChangedEventArgs(parameterModeIDPropertyName);
		/// <summary>
		/// A new record starts with ParameterModeID set to ParameterMode.Constants.None. The
		/// descriptor records this default as the expression text rather than as a number.
		/// </summary>
		private EditableValue<long> parameterModeIDValue = new EditableValue<long>( ParameterMode.Constants.None );
		private static PropertyChangingEventArgs parameterFormPropertyChangingArgs = new PropertyChangingEventArgs(parameterFormPropertyName);
		private static PropertyChangedEventArgs parameterFormPropertyChangedArgs = new PropertyChangedEventArgs(parameterFormPropertyName);
		private EditableValue<string> parameterFormValue;
		private static PropertyChangingEventArgs devCommentPropertyChangingArgs = new PropertyChangingEventArgs(devCommentPropertyName);
		private static PropertyChangedEventArgs devCommentPropertyChangedArgs = new PropertyChangedEventArgs(devCommentPropertyName);
		private EditableValue<string> devCommentValue;
		private static PropertyChangingEventArgs iconPropertyChangingArgs = new PropertyChangingEventArgs(iconPropertyName);
		private static PropertyChangedEventArgs iconPropertyChangedArgs = new PropertyChangedEventArgs(iconPropertyName);
		private EditableValue<byte[]> iconValue;
		/// <summary>
		/// A plain flag kept outside change tracking. Setting it raises no event and does not count
		/// toward IsChanged, but it is serialized under key "S".
		/// </summary>
		private bool saved;
		/// <summary>
		/// Reachable only through the explicit IEntity.Initialized implementation. It is serialized
		/// under key "I" and, like saved, is ignored by Equals and IsChanged.
		/// </summary>
		private bool initialized;
		/// <summary>
		/// Holds the linked Script object for ScriptID. It is a plain reference that is not
		/// tracked, compared or hashed, and it is only restored by the deserializing constructor.
		/// </summary>
		private Script script;
		private ScriptGroup scriptGroup;
		/// <summary>
		/// These three child tables are created in every constructor, and each one gets a
		/// ListChanged handler that re-raises the change as PropertyChanged on this record.
		/// </summary>
		private DictionaryTable<MetadataTag> tags;
		private DictionaryTable<DocumentCommandToSubtype> documentSubtypes;
		private DictionaryTable<MetadataTranslation> captionTranslations;
		
		/// <summary>
		/// Identity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ID", CanBeNull=false, IsPrimaryKey=true)]
		[global::System.ComponentModel.Browsable(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_ID")]
		public  long ID
		{
			get
			{
				return this.idValue.Value;
			}
			set
			{
				// The comparison comes first, so assigning the value already held raises no events
				// and leaves the holder alone. PropertyChanging fires before the store, so its
				// listeners can still read the old ID.
				if(this.idValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(DocumentCommand.idPropertyChangingArgs);
					this.idValue.Value = value;
					this.OnPropertyChanged(DocumentCommand.idPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Caption.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CAPTION", CanBeNull=false)]
		[global::System.ComponentModel.Browsable(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_Caption")]
		public  string Caption
		{
			get
			{
				return this.captionValue.Value;
			}
			set
			{
				// Caption is both the default search property and the second placeholder in
				// ValueDisplayFormat, so a change here also changes what ToString returns.
				if(this.captionValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(DocumentCommand.captionPropertyChangingArgs);
					this.captionValue.Value = value;
					this.OnPropertyChanged(DocumentCommand.captionPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Script identity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="SCRIPT_OBJ_ID", CanBeNull=true)]
		[global::System.ComponentModel.Browsable(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_ScriptID")]
		public  long? ScriptID
		{
			get
			{
				return this.scriptIDValue.Value;
			}
			set
			{
				// A null ScriptID means the command has no script. The column is nullable, and the
				// descriptor marks this property as not required.
				if(this.scriptIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(DocumentCommand.scriptIDPropertyChangingArgs);
					this.scriptIDValue.Value = value;
					this.OnPropertyChanged(DocumentCommand.scriptIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Script group identity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="SCRIPT_GROUP_ID", CanBeNull=false)]
		[global::System.ComponentModel.Browsable(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_GroupID")]
		public  long GroupID
		{
			get
			{
				return this.groupIDValue.Value;
			}
			set
			{
				// The column is not nullable, so the value is a plain long. -1 is the starting
				// value that the field initializer sets before any assignment.
				if(this.groupIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(DocumentCommand.groupIDPropertyChangingArgs);
					this.groupIDValue.Value = value;
					this.OnPropertyChanged(DocumentCommand.groupIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Parameter mode ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="PARAM_MODE_ID", CanBeNull=false)]
		[global::System.ComponentModel.Browsable(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_ParameterModeID")]
		public  long ParameterModeID
		{
			get
			{
				return this.parameterModeIDValue.Value;
			}
			set
			{
				if(this.parameterModeIDValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(DocumentCommand.parameterModeIDPropertyChangingArgs);
					this.parameterModeIDValue.Value = value;
					this.OnPropertyChanged(DocumentCommand.parameterModeIDPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Parameter form.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="PARAM_FORM", CanBeNull=true)]
		[global::System.ComponentModel.Browsable(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_ParameterForm")]
		public  string ParameterForm
		{
			get
			{
				return this.parameterFormValue.Value;
			}
			set
			{
				if(this.parameterFormValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(DocumentCommand.parameterFormPropertyChangingArgs);
					this.parameterFormValue.Value = value;
					this.OnPropertyChanged(DocumentCommand.parameterFormPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Developer comments.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="DEV_COMMENT", CanBeNull=true)]
		[global::System.ComponentModel.Browsable(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_DevComment")]
		public  string DevComment
		{
			get
			{
				return this.devCommentValue.Value;
			}
			set
			{
				if(this.devCommentValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(DocumentCommand.devCommentPropertyChangingArgs);
					this.devCommentValue.Value = value;
					this.OnPropertyChanged(DocumentCommand.devCommentPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Icon.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ICON", CanBeNull=true)]
		[global::System.ComponentModel.Browsable(true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_Icon")]
		public  byte[] Icon
		{
			get
			{
				return this.iconValue.Value;
			}
			set
			{
				// The holder decides whether two arrays count as equal, and this setter raises
				// events only when that check says they differ.
				if(this.iconValue.NotEqualsTo(value))
				{
					this.OnPropertyChanging(DocumentCommand.iconPropertyChangingArgs);
					this.iconValue.Value = value;
					this.OnPropertyChanged(DocumentCommand.iconPropertyChangedArgs);
				}
			}
		}
		
		/// <summary>
		/// Script.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(ThisKey="ScriptID", OtherKey="ID", IsForeignKey=true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_Script")]
		public  global::Ultima.Metadata.Script Script
		{
			get
			{
				return this.script;
			}
			// Assigning here does not change ScriptID, raises no property events and is not seen
			// by IsChanged, so callers must keep the object and its key in step themselves.
			set
			{
				this.script = value;
			}
		}
		
		/// <summary>
		/// Script group.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(ThisKey="GroupID", OtherKey="ID", IsForeignKey=true)]
		[global::Ultima.Localization.LocalizedDisplayNameAttribute(typeof(global::Ultima.Metadata.DocumentCommand), "Ultima.Metadata.Classes.Resources", "DocumentCommand_ScriptGroup")]
		public  global::Ultima.Metadata.ScriptGroup ScriptGroup
		{
			get
			{
				return this.scriptGroup;
			}
			// Like Script, this reference is set without notification or tracking and without
			// touching GroupID.
			set
			{
				this.scriptGroup = value;
			}
		}
		
		/// <summary>
		/// Metadata tags.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(ThisKey="ID", OtherKey="RefObjectID", IsForeignKey=true)]
		public global::Ultima.DictionaryTable<MetadataTag> Tags
		{
			get
			{
				return this.tags;
			}

			// Only constructors assign the table. Outside code can edit its contents but cannot
			// swap the instance, and SetDictionaryTable copies records into the existing table for
			// the same reason, which keeps the ListChanged relay attached.
			private set
			{
				this.tags = value;
			}
		}
		
		/// <summary>
		/// Document subtypes.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(ThisKey="ID", OtherKey="DocumentCommandID", IsForeignKey=true)]
		public global::Ultima.DictionaryTable<DocumentCommandToSubtype> DocumentSubtypes
		{
			get
			{
				return this.documentSubtypes;
			}

			// The private setter lets the constructors replace the table while keeping the relay
			// wiring in one place per constructor.
			private set
			{
				this.documentSubtypes = value;
			}
		}

		/// <summary>
		/// Caption translations.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(ThisKey="ID", OtherKey="RefObjectID", IsForeignKey=true)]
		public global::Ultima.DictionaryTable<MetadataTranslation> CaptionTranslations
		{
			get
			{
				return this.captionTranslations;
			}

			private set
			{
				this.captionTranslations = value;
			}
		}

		/// <summary>
		/// Reports only the ID holder's change state. IsPropertyChanged dispatches to this property
		/// and its seven siblings by name.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsIDChanged
		{
			get
			{
			    return this.idValue.IsChanged;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsCaptionChanged
		{
			get
			{
			    return this.captionValue.IsChanged;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsScriptIDChanged
		{
			get
			{
			    return this.scriptIDValue.IsChanged;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsGroupIDChanged
		{
			get
			{
			    return this.groupIDValue.IsChanged;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsParameterModeIDChanged
		{
			get
			{
			    return this.parameterModeIDValue.IsChanged;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsParameterFormChanged
		{
			get
			{
			    return this.parameterFormValue.IsChanged;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsDevCommentChanged
		{
			get
			{
			    return this.devCommentValue.IsChanged;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsIconChanged
		{
			get
			{
			    return this.iconValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Constructs a new DocumentCommand object.
		/// </summary>
		public DocumentCommand()
		{
			// groupIDValue and parameterModeIDValue are absent here because their field
			// initializers have already given them their defaults.
			this.idValue = new EditableValue<long>();
			this.captionValue = new EditableValue<string>();
			this.scriptIDValue = new EditableValue<long?>();
			this.parameterFormValue = new EditableValue<string>();
			this.devCommentValue = new EditableValue<string>();
			this.iconValue = new EditableValue<byte[]>();
			this.Tags = new DictionaryTable<MetadataTag>();
			// Every ListChanged on Tags becomes a PropertyChanged named "Tags". A new args object
			// is allocated each time, unlike the shared args the scalar setters use.
			this.Tags.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("Tags") );
			this.DocumentSubtypes = new DictionaryTable<DocumentCommandToSubtype>();
			this.DocumentSubtypes.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("DocumentSubtypes") );
			this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
			this.CaptionTranslations.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("CaptionTranslations") );
		}
		
		/// <summary>
		/// Constructs a new DocumentCommand object from the values contained in another 
		/// DocumentCommand instance.
		/// </summary>
		/// <param name="other">The DocumentCommand to copy the values from</param>
		public DocumentCommand(DocumentCommand other) : this()
		{
			// When other is null, the defaults set up by this() stay in place and the result
			// equals a freshly constructed record.
			if(other != null)
			{
				// Each holder is a new EditableValue built from the other's, so later edits to
				// this copy go into its own holder and not into other's.
				this.idValue = new EditableValue<long>( other.idValue );
				this.captionValue = new EditableValue<string>( other.captionValue );
				this.scriptIDValue = new EditableValue<long?>( other.scriptIDValue );
				this.groupIDValue = new EditableValue<long>( other.groupIDValue );
				this.parameterModeIDValue = new EditableValue<long>( other.parameterModeIDValue );
				this.parameterFormValue = new EditableValue<string>( other.parameterFormValue );
				this.devCommentValue = new EditableValue<string>( other.devCommentValue );
				this.iconValue = new EditableValue<byte[]>( other.iconValue );
				// Replaces the table this() already created, which discards that table and its
				// handler. The relay is attached only after CopyFrom, so any list events raised
				// while copying do not reach this record's PropertyChanged.
				this.Tags = new DictionaryTable<MetadataTag>();
				// Each tag is copied through its own copy constructor, so the two records do not
				// share tag items.
				this.Tags.CopyFrom( other.Tags, x => new MetadataTag(x) );
				this.Tags.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("Tags") );
				this.DocumentSubtypes = new DictionaryTable<DocumentCommandToSubtype>();
				this.DocumentSubtypes.CopyFrom( other.DocumentSubtypes, x => new DocumentCommandToSubtype(x) );
				this.DocumentSubtypes.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("DocumentSubtypes") );
				this.CaptionTranslations = new DictionaryTable<MetadataTranslation>();
				this.CaptionTranslations.CopyFrom( other.CaptionTranslations, x => new MetadataTranslation(x) );
				// Script and ScriptGroup are not assigned in this constructor, so a copy starts
				// with both references null even when other has them set.
				this.CaptionTranslations.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("CaptionTranslations") );
			}
		}
		#region ISerializable Members
		
		/// <summary>
		/// Deserializes the object.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected DocumentCommand(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// This constructor does not chain to this(). The field initializers still run, and
			// every holder and table is then replaced from info.
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The second StreamingContext argument carries a slot number, 0 for ID up to 7 for
			// Icon, which tells the holder which entries to read. Each slot must equal the one
			// GetObjectData used for the same property; for example, Caption is 1 in both places.
			this.idValue = new EditableValue<long>( info, new StreamingContext(context.State,0) );
			this.captionValue = new EditableValue<string>( info, new StreamingContext(context.State,1) );
			this.scriptIDValue = new EditableValue<long?>( info, new StreamingContext(context.State,2) );
			this.groupIDValue = new EditableValue<long>( info, new StreamingContext(context.State,3) );
			this.parameterModeIDValue = new EditableValue<long>( info, new StreamingContext(context.State,4) );
			this.parameterFormValue = new EditableValue<string>( info, new StreamingContext(context.State,5) );
			this.devCommentValue = new EditableValue<string>( info, new StreamingContext(context.State,6) );
			this.iconValue = new EditableValue<byte[]>( info, new StreamingContext(context.State,7) );
			// The table is read back as a whole object under the "Tags" key. The relay handler is
			// attached here because the new instance has no handlers of its own yet.
			this.Tags = (DictionaryTable<MetadataTag>) info.GetValue( "Tags", typeof(DictionaryTable<MetadataTag>) );
			this.Tags.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("Tags") );
			this.DocumentSubtypes = (DictionaryTable<DocumentCommandToSubtype>) info.GetValue( "DocumentSubtypes", typeof(DictionaryTable<DocumentCommandToSubtype>) );
			this.DocumentSubtypes.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("DocumentSubtypes") );
			this.CaptionTranslations = (DictionaryTable<MetadataTranslation>) info.GetValue( "CaptionTranslations", typeof(DictionaryTable<MetadataTranslation>) );
			this.CaptionTranslations.ListChanged += ( s, e ) => this.OnPropertyChanged( new PropertyChangedEventArgs("CaptionTranslations") );
			// Script and ScriptGroup go through their plain setters, so restoring them raises no
			// events and marks nothing changed.
			this.Script = (global::Ultima.Metadata.Script)info.GetValue( "Script", typeof(global::Ultima.Metadata.Script) );
			this.ScriptGroup = (global::Ultima.Metadata.ScriptGroup)info.GetValue( "ScriptGroup", typeof(global::Ultima.Metadata.ScriptGroup) );
		}
		
		/// <summary>
		/// Writes in this order: the two flags, the eight holders each under its own slot number,
		/// the three tables, and the two linked objects. Adding a property means adding a new slot
		/// here and reading it with the same number in the deserializing constructor.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S",this.saved);
			info.AddValue("I",this.initialized);
			this.idValue.GetObjectData( info, new StreamingContext(context.State,0) );
			this.captionValue.GetObjectData( info, new StreamingContext(context.State,1) );
			this.scriptIDValue.GetObjectData( info, new StreamingContext(context.State,2) );
			this.groupIDValue.GetObjectData( info, new StreamingContext(context.State,3) );
			this.parameterModeIDValue.GetObjectData( info, new StreamingContext(context.State,4) );
			this.parameterFormValue.GetObjectData( info, new StreamingContext(context.State,5) );
			this.devCommentValue.GetObjectData( info, new StreamingContext(context.State,6) );
			this.iconValue.GetObjectData( info, new StreamingContext(context.State,7) );
			info.AddValue( "Tags", this.Tags );
			info.AddValue( "DocumentSubtypes", this.DocumentSubtypes );
			info.AddValue( "CaptionTranslations", this.CaptionTranslations );
			info.AddValue( "Script", this.Script );
			info.AddValue( "ScriptGroup", this.ScriptGroup );
		}
		#endregion
		
		#region ICloneable Members
		/// <summary>
		/// Delegates to the copy constructor. The clone therefore gets copied holders and table
		/// items, but its Script and ScriptGroup are null.
		/// </summary>
		object ICloneable.Clone()
		{
			return new DocumentCommand( this );
		}
		#endregion

		#region IRevertibleChangeTracking Members
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// Without this guard, a record with nothing changed would still raise the pair of
			// all-properties events. The guard checks the holders and the tables.
			if(this.IsChanged)
			{
				// The shared args carry a null property name, which by the INotifyPropertyChanged
				// convention tells listeners that every property may have changed. That avoids
				// raising one event per property.
				this.OnPropertyChanging(DocumentCommand.allPropertiesChangingArgs);
				this.idValue.RejectChanges();
				this.captionValue.RejectChanges();
				this.scriptIDValue.RejectChanges();
				this.groupIDValue.RejectChanges();
				this.parameterModeIDValue.RejectChanges();
				this.parameterFormValue.RejectChanges();
				this.devCommentValue.RejectChanges();
				this.iconValue.RejectChanges();
				// The child tables are reverted along with the scalars. If a table raises
				// ListChanged while rejecting, the relay adds a per-collection PropertyChanged
				// between the two all-properties events.
				this.Tags.RejectChanges();
				this.DocumentSubtypes.RejectChanges();
				this.CaptionTranslations.RejectChanges();
				this.OnPropertyChanged(DocumentCommand.allPropertiesChangedArgs);
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// Like RejectChanges, this does nothing and raises no events when IsChanged is false.
			if(this.IsChanged)
			{
				this.OnPropertyChanging(DocumentCommand.allPropertiesChangingArgs);
				// Each holder and table accepts its own changes. The holders are called in
				// declaration order, then the tables, all inside one Changing/Changed pair.
				this.idValue.AcceptChanges();
				this.captionValue.AcceptChanges();
				this.scriptIDValue.AcceptChanges();
				this.groupIDValue.AcceptChanges();
				this.parameterModeIDValue.AcceptChanges();
				this.parameterFormValue.AcceptChanges();
				this.devCommentValue.AcceptChanges();
				this.iconValue.AcceptChanges();
				this.Tags.AcceptChanges();
				this.DocumentSubtypes.AcceptChanges();
				this.CaptionTranslations.AcceptChanges();
				this.OnPropertyChanged(DocumentCommand.allPropertiesChangedArgs);
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool IsChanged
		{
			get
			{
				// The || chain stops at the first holder or table that reports a change. The saved
				// and initialized flags and the Script and ScriptGroup references are not part of
				// this result.
				return (this.idValue.IsChanged) || (this.captionValue.IsChanged) || (this.scriptIDValue.IsChanged) || (this.groupIDValue.IsChanged) || (this.parameterModeIDValue.IsChanged) || (this.parameterFormValue.IsChanged) || (this.devCommentValue.IsChanged) || (this.iconValue.IsChanged) || (this.Tags.IsChanged) || (this.DocumentSubtypes.IsChanged) || (this.CaptionTranslations.IsChanged);
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// Only the eight scalar holders take part in editing. Table contents and linked
			// objects are outside the BeginEdit/CancelEdit/EndEdit cycle, and none of the three
			// methods raises property events.
			this.idValue.BeginEdit();
			this.captionValue.BeginEdit();
			this.scriptIDValue.BeginEdit();
			this.groupIDValue.BeginEdit();
			this.parameterModeIDValue.BeginEdit();
			this.parameterFormValue.BeginEdit();
			this.devCommentValue.BeginEdit();
			this.iconValue.BeginEdit();
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			// Reverts only the scalar holders. Edits made to Tags, DocumentSubtypes or
			// CaptionTranslations since BeginEdit are left as they are.
			this.idValue.CancelEdit();
			this.captionValue.CancelEdit();
			this.scriptIDValue.CancelEdit();
			this.groupIDValue.CancelEdit();
			this.parameterModeIDValue.CancelEdit();
			this.parameterFormValue.CancelEdit();
			this.devCommentValue.CancelEdit();
			this.iconValue.CancelEdit();
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			// Ends the edit on each scalar holder. No event is raised even if the committed values
			// differ from those at BeginEdit.
			this.idValue.EndEdit();
			this.captionValue.EndEdit();
			this.scriptIDValue.EndEdit();
			this.groupIDValue.EndEdit();
			this.parameterModeIDValue.EndEdit();
			this.parameterFormValue.EndEdit();
			this.devCommentValue.EndEdit();
			this.iconValue.EndEdit();
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The handler is copied to a local before the null check, so a handler removed on
			// another thread between the check and the call cannot cause a null invocation.
			var propertyChanged = this.PropertyChanged;
			if(propertyChanged != null)
			{
				propertyChanged(this, args);
			}
		}
		public event PropertyChangingEventHandler PropertyChanging;
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			var propertyChanging = this.PropertyChanging;
			if(propertyChanging != null)
			{
				propertyChanging(this, args);
			}
		}
		/// <summary>
		/// A null name in both args is the all-properties signal used by AcceptChanges and
		/// RejectChanges.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);
		/// <summary>
		/// Saved is a plain flag with no notification. Only serialization and this accessor touch
		/// it.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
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

		#endregion

		#region IEntity Members
		/// <summary>
		/// Implemented explicitly, so code must cast the record to IEntity to read or set
		/// Initialized.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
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

		#region IDictionaryRecord Members
		/// <summary>
		/// Generic code reads and writes the eight scalar properties by name through this indexer.
		/// Writes bypass the property setters, so they raise no PropertyChanging or PropertyChanged
		/// and skip the equality check. An unknown name, including "Tags", throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				return this.GetPropertyValue( propertyName );
			}
			set
			{
				this.SetPropertyValue( propertyName, value );
			}
		}

		/// <summary>
		/// Names are matched exactly and case-sensitively against the private constants, so
		/// "caption" throws while "Caption" works. Collection names such as "Tags" also throw, even
		/// though those tables track changes.
		/// </summary>
		public bool IsPropertyChanged( string propertyName )
		{
			switch( propertyName )
			{
				case idPropertyName:
					return this.IsIDChanged;
				case captionPropertyName:
					return this.IsCaptionChanged;
				case scriptIDPropertyName:
					return this.IsScriptIDChanged;
				case groupIDPropertyName:
					return this.IsGroupIDChanged;
				case parameterModeIDPropertyName:
					return this.IsParameterModeIDChanged;
				case parameterFormPropertyName:
					return this.IsParameterFormChanged;
				case devCommentPropertyName:
					return this.IsDevCommentChanged;
				case iconPropertyName:
					return this.IsIconChanged;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Value-type results come back boxed, and a null ScriptID comes back as a null object.
		/// Icon returns the array reference the holder holds.
		/// </summary>
		private object GetPropertyValue( string propertyName )
		{
			switch( propertyName )
			{
				case idPropertyName:
					return this.ID;
				case captionPropertyName:
					return this.Caption;
				case scriptIDPropertyName:
					return this.ScriptID;
				case groupIDPropertyName:
					return this.GroupID;
				case parameterModeIDPropertyName:
					return this.ParameterModeID;
				case parameterFormPropertyName:
					return this.ParameterForm;
				case devCommentPropertyName:
					return this.DevComment;
				case iconPropertyName:
					return this.Icon;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		
		/// <summary>
		/// Each cast is an unbox or a reference cast, so the boxed type must match exactly. For
		/// example, this["GroupID"] = 5 boxes an int, and the (long) unbox then throws
		/// InvalidCastException, while 5L succeeds. A null for ID, GroupID or ParameterModeID
		/// throws NullReferenceException, but a null for ScriptID is accepted.
		/// </summary>
		private void SetPropertyValue( string propertyName, object value )
		{
			switch( propertyName )
			{
				case idPropertyName:
					// Writes the holder directly. No events are raised, and the holder alone
					// decides whether the record now counts as changed.
					this.idValue.Value = (long) value;
					break;
				case captionPropertyName:
					this.captionValue.Value = (string) value;
					break;
				case scriptIDPropertyName:
					this.scriptIDValue.Value = (long?) value;
					break;
				case groupIDPropertyName:
					this.groupIDValue.Value = (long) value;
					break;
				case parameterModeIDPropertyName:
					this.parameterModeIDValue.Value = (long) value;
					break;
				case parameterFormPropertyName:
					this.parameterFormValue.Value = (string) value;
					break;
				case devCommentPropertyName:
					this.devCommentValue.Value = (string) value;
					break;
				case iconPropertyName:
					this.iconValue.Value = (byte[]) value;
					break;
				default:
					throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion

		#region IEquatable<DocumentCommand> Members
		/// <summary>
		/// The as cast yields null for null or any other type, which the typed overload treats as
		/// not equal.
		/// </summary>
		public override bool Equals( object other )
		{
			return this.Equals( other as global::Ultima.Metadata.DocumentCommand );
		}
		
		/// <summary>
		/// Two records are equal when all eight holders compare equal by the holders' own Equals
		/// and all three tables hold equal items in the same order. Script, ScriptGroup, saved and
		/// initialized are not compared.
		/// </summary>
		public bool Equals( global::Ultima.Metadata.DocumentCommand other )
		{
			if( other == null )
			{
				return false;
			}
			
			// Calls other's holder with this holder as the argument, so the comparison follows the
			// holder's own definition of equality.
			if( !other.idValue.Equals( this.idValue ) )
			{
				return false;
			}
			if( !other.captionValue.Equals( this.captionValue ) )
			{
				return false;
			}
			if( !other.scriptIDValue.Equals( this.scriptIDValue ) )
			{
				return false;
			}
			if( !other.groupIDValue.Equals( this.groupIDValue ) )
			{
				return false;
			}
			if( !other.parameterModeIDValue.Equals( this.parameterModeIDValue ) )
			{
				return false;
			}
			if( !other.parameterFormValue.Equals( this.parameterFormValue ) )
			{
				return false;
			}
			if( !other.devCommentValue.Equals( this.devCommentValue ) )
			{
				return false;
			}
			if( !other.iconValue.Equals( this.iconValue ) )
			{
				return false;
			}
			
			// Two null tables count as a match, and one null against one non-null is a mismatch.
			// This ordering keeps the Count access below from running on a null table.
			if( (other.Tags == null) != (this.Tags == null) )
			{
				return false;
			}
			if( other.Tags != null )
			{
				// A count difference ends the comparison early, before SequenceEqual walks both
				// tables item by item.
				if( other.Tags.Count != this.Tags.Count )
				{
					return false;
				}
				// SequenceEqual uses each item's default equality and order. The same tags in a
				// different order make the records unequal.
				if( !other.Tags.SequenceEqual( this.Tags ) )
				{
					return false;
				}
			}
			
			if( (other.DocumentSubtypes == null) != (this.DocumentSubtypes == null) )
			{
				return false;
			}
			if( other.DocumentSubtypes != null )
			{
				if( other.DocumentSubtypes.Count != this.DocumentSubtypes.Count )
				{
					return false;
				}
				if( !other.DocumentSubtypes.SequenceEqual( this.DocumentSubtypes ) )
				{
					return false;
				}
			}
			
			if( (other.CaptionTranslations == null) != (this.CaptionTranslations == null) )
			{
				return false;
			}
			if( other.CaptionTranslations != null )
			{
				if( other.CaptionTranslations.Count != this.CaptionTranslations.Count )
				{
					return false;
				}
				if( !other.CaptionTranslations.SequenceEqual( this.CaptionTranslations ) )
				{
					return false;
				}
			}
			return true;
		}
		
		public override int GetHashCode()
		{
			// XORs the eight holder hashes onto a fixed seed. The tables are left out, which stays
			// consistent with Equals because equal records have equal holders. The hash changes
			// whenever a scalar changes, so a record must not be modified while it is a key in a
			// hash-based collection.
			return 0x1234567 ^ this.idValue.GetHashCode() ^ this.captionValue.GetHashCode() ^ this.scriptIDValue.GetHashCode() ^ this.groupIDValue.GetHashCode() ^ this.parameterModeIDValue.GetHashCode() ^ this.parameterFormValue.GetHashCode() ^ this.devCommentValue.GetHashCode() ^ this.iconValue.GetHashCode();
		}
		#endregion
		
		#region IStorableObject Members
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Browsable(false)]
		public global::Ultima.ClassDescriptors.IClassDescriptor ClassDescriptor
		{
			// Each read builds a new descriptor through StaticClassDescriptor, so two reads return
			// different objects and each repeats the resource lookups.
			get
			{
				return StaticClassDescriptor;
			}
		}

		/// <summary>
		/// Exported to MEF under the contract name "AllDescriptors". The getter builds the full
		/// descriptor on every access rather than caching it.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.ComponentModel.Composition.ExportAttribute("AllDescriptors")]
		public static global::Ultima.ClassDescriptors.IClassDescriptor StaticClassDescriptor
		{
			get
			{
				var staticClassDescriptor = new global::Ultima.ClassDescriptors.DictionaryDescriptor
				{
					// 123 is the same ID that GetDescriptorByID matches, so a change to one must
					// be made to the other as well.
					ID = 123,
					Name = "DocumentCommand",
					Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand" ),
					Type = typeof( global::Ultima.Metadata.DocumentCommand ),
					ImplementedInterfaces = new global::System.Collections.Generic.List<string>
					{
						"IDictionaryRecord"
					},
					TableName = "KERNEL.DOCUMENT_COMMANDS",
					MapObjectName = "KERNEL.VDOCUMENT_COMMANDS",
					SequenceName = "KERNEL.OBJECTS_SEQ",
					Comments = "Document commands.",
					Guid = new Guid( "2144289b-0678-d0ae-9176-cb522c55a1c4" ),
					DisplayFormat = ValueDisplayFormat,
					IsCached = false,
					IsSmall = false,
					IsKernel = true,
					TransparentTranslation = false,
					NotificationEnabled = false,
					DefaultSearchProperty = captionPropertyName,
					ParentProperty = "",
					FilterProperties = new System.Collections.Generic.List<string>
					{
						idPropertyName,
						captionPropertyName,
						scriptIDPropertyName,
						groupIDPropertyName,
						parameterModeIDPropertyName,
						parameterFormPropertyName,
						devCommentPropertyName
					},
					IconName = "ClassIcons\\DocumentCmd.png",
					LargeIconName = "ClassIcons\\DocumentCmdLarge.png",
					Icon = (SysDrawImage) ResourceHelper.GetObject( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_CmdIcon" ),
					LargeIcon = (SysDrawImage) ResourceHelper.GetObject( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_LargeCmdIcon" ),
					Properties = new System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor>
					{
						// The property entries follow the field order. Each ColumnName matches the
						// column named in the property's Column attribute; for ID the
						// idPropertyName constant is used, which is also "ID".
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ID" ),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
							ColumnName = idPropertyName,
							DefaultValue = "",
							Comments = "Identity.",
							IsRequired = true,
							StringSize = 0,
							IsTranslatable = false
						},
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							// Caption is the only property marked translatable, which pairs with
							// the CaptionTranslations list declared below.
							ID = 0,
							Name = captionPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Caption" ),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "CAPTION",
							DefaultValue = "",
							Comments = "Caption.",
							IsRequired = true,
							StringSize = 0,
							IsTranslatable = true
						},
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = scriptIDPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ScriptID" ),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
							ColumnName = "SCRIPT_OBJ_ID",
							DefaultValue = "",
							Comments = "Script identity.",
							IsRequired = false,
							StringSize = 0,
							IsTranslatable = false
						},
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							// The descriptor's "-1" default mirrors the groupIDValue field
							// initializer, so the two should change together.
							ID = 0,
							Name = groupIDPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_GroupID" ),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
							ColumnName = "SCRIPT_GROUP_ID",
							DefaultValue = "-1",
							Comments = "Script group identity.",
							IsRequired = true,
							StringSize = 0,
							IsTranslatable = false
						},
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							// The default here is the expression text
							// "ParameterMode.Constants.None", unlike the numeric text given for
							// GroupID.
							ID = 0,
							Name = parameterModeIDPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ParameterModeID" ),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
							ColumnName = "PARAM_MODE_ID",
							DefaultValue = "ParameterMode.Constants.None",
							Comments = "Parameter mode ID.",
							IsRequired = true,
							StringSize = 0,
							IsTranslatable = false
						},
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = parameterFormPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ParameterForm" ),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "PARAM_FORM",
							DefaultValue = "",
							Comments = "Parameter form.",
							IsRequired = false,
							StringSize = 0,
							IsTranslatable = false
						},
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							ID = 0,
							Name = devCommentPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_DevComment" ),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
							ColumnName = "DEV_COMMENT",
							DefaultValue = "",
							Comments = "Developer comments.",
							IsRequired = false,
							StringSize = 0,
							IsTranslatable = false
						},
						new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
						{
							// Icon is typed Blob and is the one property absent from
							// FilterProperties above.
							ID = 0,
							Name = iconPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Icon" ),
							Type = global::Ultima.ClassDescriptors.PropertyTypes.Blob,
							ColumnName = "ICON",
							DefaultValue = "",
							Comments = "Icon.",
							IsRequired = false,
							StringSize = 0,
							IsTranslatable = false
						}
					},
					References = new System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor>
					{
						// ThisKey names the local key property. The target descriptor comes from a
						// lambda, so Script's descriptor is built only when GetClassDescriptor is
						// invoked, not while this descriptor is being assembled.
						new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "Script",
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Script" ),
							Type = "Script",
							ThisKey = scriptIDPropertyName,
							Comments = "Script.",
							GetClassDescriptor = ()=> global::Ultima.Metadata.Script.StaticClassDescriptor
						},
						new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
						{
							ID = 0,
							Name = "ScriptGroup",
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ScriptGroup" ),
							Type = "ScriptGroup",
							ThisKey = groupIDPropertyName,
							Comments = "Script group.",
							GetClassDescriptor = ()=> global::Ultima.Metadata.ScriptGroup.StaticClassDescriptor
						}
					},
					Lists = new System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryListDescriptor>
					{
						// OtherKey names the child's property that holds this record's ID,
						// matching the AssociationAttribute on the Tags property. Tags and
						// CaptionTranslations both key on RefObjectID.
						new global::Ultima.ClassDescriptors.DictionaryListDescriptor
						{
							Name = "Tags",
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Tags" ),
							Type = "MetadataTag",
							OtherKey = "RefObjectID",
							Comments = "Metadata tags.",
							GetClassDescriptor = ()=> global::Ultima.Metadata.MetadataTag.StaticClassDescriptor
						},
						new global::Ultima.ClassDescriptors.DictionaryListDescriptor
						{
							Name = "DocumentSubtypes",
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_DocumentSubtypes" ),
							Type = "DocumentCommandToSubtype",
							OtherKey = "DocumentCommandID",
							Comments = "Document subtypes.",
							GetClassDescriptor = ()=> global::Ultima.Metadata.DocumentCommandToSubtype.StaticClassDescriptor
						},
						new global::Ultima.ClassDescriptors.DictionaryListDescriptor
						{
							Name = "CaptionTranslations",
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_CaptionTranslations" ),
							Type = "MetadataTranslation",
							OtherKey = "RefObjectID",
							Comments = "Caption translations.",
							GetClassDescriptor = ()=> global::Ultima.Metadata.MetadataTranslation.StaticClassDescriptor
						}
					},
					LookupProperties = new System.Collections.Generic.List<global::Ultima.ClassDescriptors.LookupPropertyDescriptor>
					{
						// The lookup properties are ID and Caption, the same two that
						// ValueDisplayFormat shows.
						new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
						{
							ID = 0,
							Name = idPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Lookup__ID" ),
							Comments = null
						},
						new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
						{
							ID = 0,
							Name = captionPropertyName,
							Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Lookup__Caption" ),
							Comments = null
						}
					}
				};
				return (staticClassDescriptor);
			}
		}
		#endregion

		/// <summary>
		/// Exported to MEF under "DescriptorLocator" even though it is private. The body repeats
		/// the StaticClassDescriptor initializer, so any descriptor change has to be made in both
		/// places.
		/// </summary>
		[global::System.ComponentModel.Composition.ExportAttribute("DescriptorLocator")]
		private static global::Ultima.ClassDescriptors.IBaseDescriptor GetDescriptorByID(long id)
		{
			// Only id 123 produces a descriptor, and each call builds a new one.
			switch(id)
			{
				case 123:
					var idDescriptor = new global::Ultima.ClassDescriptors.DictionaryDescriptor
					{
						ID = 123,
						Name = "DocumentCommand",
						Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand" ),
						Type = typeof( global::Ultima.Metadata.DocumentCommand ),
						ImplementedInterfaces = new global::System.Collections.Generic.List<string>
						{
							"IDictionaryRecord"
						},
						TableName = "KERNEL.DOCUMENT_COMMANDS",
						MapObjectName = "KERNEL.VDOCUMENT_COMMANDS",
						SequenceName = "KERNEL.OBJECTS_SEQ",
						Comments = "Document commands.",
						Guid = new Guid( "2144289b-0678-d0ae-9176-cb522c55a1c4" ),
						DisplayFormat = ValueDisplayFormat,
						IsCached = false,
						IsSmall = false,
						IsKernel = true,
						TransparentTranslation = false,
						NotificationEnabled = false,
						DefaultSearchProperty = captionPropertyName,
						ParentProperty = "",
						FilterProperties = new System.Collections.Generic.List<string>
						{
							idPropertyName,
							captionPropertyName,
							scriptIDPropertyName,
							groupIDPropertyName,
							parameterModeIDPropertyName,
							parameterFormPropertyName,
							devCommentPropertyName
						},
						IconName = "ClassIcons\\DocumentCmd.png",
						LargeIconName = "ClassIcons\\DocumentCmdLarge.png",
						Icon = (SysDrawImage) ResourceHelper.GetObject( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_CmdIcon" ),
						LargeIcon = (SysDrawImage) ResourceHelper.GetObject( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_LargeCmdIcon" ),
						Properties = new System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor>
						{
							new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ID" ),
								Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
								ColumnName = idPropertyName,
								DefaultValue = "",
								Comments = "Identity.",
								IsRequired = true,
								StringSize = 0,
								IsTranslatable = false
							},
							new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = captionPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Caption" ),
								Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
								ColumnName = "CAPTION",
								DefaultValue = "",
								Comments = "Caption.",
								IsRequired = true,
								StringSize = 0,
								IsTranslatable = true
							},
							new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = scriptIDPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ScriptID" ),
								Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
								ColumnName = "SCRIPT_OBJ_ID",
								DefaultValue = "",
								Comments = "Script identity.",
								IsRequired = false,
								StringSize = 0,
								IsTranslatable = false
							},
							new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = groupIDPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_GroupID" ),
								Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
								ColumnName = "SCRIPT_GROUP_ID",
								DefaultValue = "-1",
								Comments = "Script group identity.",
								IsRequired = true,
								StringSize = 0,
								IsTranslatable = false
							},
							new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = parameterModeIDPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ParameterModeID" ),
								Type = global::Ultima.ClassDescriptors.PropertyTypes.Integer,
								ColumnName = "PARAM_MODE_ID",
								DefaultValue = "ParameterMode.Constants.None",
								Comments = "Parameter mode ID.",
								IsRequired = true,
								StringSize = 0,
								IsTranslatable = false
							},
							new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = parameterFormPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ParameterForm" ),
								Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
								ColumnName = "PARAM_FORM",
								DefaultValue = "",
								Comments = "Parameter form.",
								IsRequired = false,
								StringSize = 0,
								IsTranslatable = false
							},
							new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = devCommentPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_DevComment" ),
								Type = global::Ultima.ClassDescriptors.PropertyTypes.String,
								ColumnName = "DEV_COMMENT",
								DefaultValue = "",
								Comments = "Developer comments.",
								IsRequired = false,
								StringSize = 0,
								IsTranslatable = false
							},
							new global::Ultima.ClassDescriptors.DictionaryPropertyDescriptor
							{
								ID = 0,
								Name = iconPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Icon" ),
								Type = global::Ultima.ClassDescriptors.PropertyTypes.Blob,
								ColumnName = "ICON",
								DefaultValue = "",
								Comments = "Icon.",
								IsRequired = false,
								StringSize = 0,
								IsTranslatable = false
							}
						},
						References = new System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor>
						{
							new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
							{
								ID = 0,
								Name = "Script",
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Script" ),
								Type = "Script",
								ThisKey = scriptIDPropertyName,
								Comments = "Script.",
								GetClassDescriptor = ()=> global::Ultima.Metadata.Script.StaticClassDescriptor
							},
							new global::Ultima.ClassDescriptors.DictionaryReferenceDescriptor
							{
								ID = 0,
								Name = "ScriptGroup",
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_ScriptGroup" ),
								Type = "ScriptGroup",
								ThisKey = groupIDPropertyName,
								Comments = "Script group.",
								GetClassDescriptor = ()=> global::Ultima.Metadata.ScriptGroup.StaticClassDescriptor
							}
						},
						Lists = new System.Collections.Generic.List<global::Ultima.ClassDescriptors.DictionaryListDescriptor>
						{
							new global::Ultima.ClassDescriptors.DictionaryListDescriptor
							{
								Name = "Tags",
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Tags" ),
								Type = "MetadataTag",
								OtherKey = "RefObjectID",
								Comments = "Metadata tags.",
								GetClassDescriptor = ()=> global::Ultima.Metadata.MetadataTag.StaticClassDescriptor
							},
							new global::Ultima.ClassDescriptors.DictionaryListDescriptor
							{
								Name = "DocumentSubtypes",
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_DocumentSubtypes" ),
								Type = "DocumentCommandToSubtype",
								OtherKey = "DocumentCommandID",
								Comments = "Document subtypes.",
								GetClassDescriptor = ()=> global::Ultima.Metadata.DocumentCommandToSubtype.StaticClassDescriptor
							},
							new global::Ultima.ClassDescriptors.DictionaryListDescriptor
							{
								Name = "CaptionTranslations",
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_CaptionTranslations" ),
								Type = "MetadataTranslation",
								OtherKey = "RefObjectID",
								Comments = "Caption translations.",
								GetClassDescriptor = ()=> global::Ultima.Metadata.MetadataTranslation.StaticClassDescriptor
							}
						},
						LookupProperties = new System.Collections.Generic.List<global::Ultima.ClassDescriptors.LookupPropertyDescriptor>
						{
							new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
							{
								ID = 0,
								Name = idPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Lookup__ID" ),
								Comments = null
							},
							new global::Ultima.ClassDescriptors.LookupPropertyDescriptor
							{
								ID = 0,
								Name = captionPropertyName,
								Caption = ResourceHelper.GetString( typeof(DocumentCommand).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentCommand_Lookup__Caption" ),
								Comments = null
							}
						}
					};
					// Returns an object equal in content to StaticClassDescriptor's, but a
					// distinct instance.
					return idDescriptor;
			}
			
			// Any other id gives null, so callers must handle a null result.
			return null;
		}

		/// <summary>
		/// Formats the record with ValueDisplayFormat. A FormatException is caught, written to the
		/// trace output and turned into a message string, so that one failure type never escapes
		/// ToString; any other exception propagates.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return StringFormatWithExtension.FormatWith( DocumentCommand.ValueDisplayFormat, this );
			}
			catch( System.FormatException x )
			{
				System.Diagnostics.Trace.WriteLine( x.ToString() );
				// The returned text combines a fixed explanation with the exception message, so a
				// display shows the problem instead of failing.
				return "DocumentCommand.DisplayFormat references a property that doesn't exist. " + x.Message;
			}
		}
		/// <summary>
		/// A public const is copied into every assembly that references it when that assembly is
		/// compiled, so changing this value requires recompiling those consumers to take effect
		/// there.
		/// </summary>
		public const string ValueDisplayFormat = "{ID}, {Caption}";
		/// <summary>
		/// These constants serve as switch labels, event-args names and descriptor names. Each must
		/// equal its property's name exactly, because name lookups and change notifications rely on
		/// the match.
		/// </summary>
		private const string idPropertyName = "ID";
		private const string captionPropertyName = "Caption";
		private const string scriptIDPropertyName = "ScriptID";
		private const string groupIDPropertyName = "GroupID";
		private const string parameterModeIDPropertyName = "ParameterModeID";
		private const string parameterFormPropertyName = "ParameterForm";
		private const string devCommentPropertyName = "DevComment";
		private const string iconPropertyName = "Icon";

		#region IDictionaryRecord Members
		/// <summary>
		/// Created lazily on first access to LinkTables. It is not serialized or copied, so
		/// deserialized and cloned records build their own on demand.
		/// </summary>
		private KeyValueStore<string, ILinkTable> linkTableStore;
		IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
		{
			get
			{
				if( linkTableStore == null )
				{
					// The store is wired to the getter and setter below, and both reject every
					// name, so this record exposes no link tables through it.
					linkTableStore = new KeyValueStore<string, ILinkTable>( GetLinkTable, SetLinkTable );
				}

				return this.linkTableStore;
			}
		}

		private void SetLinkTable( string linkTableName, ILinkTable linkTableRecords )
		{
			// Any name passed here throws, since the record declares no link tables.
			throw new ArgumentOutOfRangeException( "linkTableName" );
		}

		private ILinkTable GetLinkTable( string linkTableName )
		{
			// Reading any link table name likewise throws ArgumentOutOfRangeException.
			throw new ArgumentOutOfRangeException( "linkTableName" );
		}

		private KeyValueStore<string, IDictionaryTable> dictionaryTableStore;
		IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
		{
			get
			{
				if( dictionaryTableStore == null )
				{
					// The store routes dictionary-list reads and writes by name to
					// GetDictionaryTable and SetDictionaryTable.
					dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>( GetDictionaryTable, SetDictionaryTable );
				}

				return this.dictionaryTableStore;
			}
		}

		/// <summary>
		/// Loads records into the existing table rather than replacing it, so the ListChanged relay
		/// stays attached. AcceptChanges then makes the loaded content the new baseline for that
		/// table's change tracking.
		/// </summary>
		private void SetDictionaryTable( string dictionaryTableName, IDictionaryTable dictionaryTableRecords )
		{
			switch( dictionaryTableName )
			{
				case "Tags":
					// CopyFrom fills Tags from the supplied records, and the AcceptChanges call
					// that follows is what keeps freshly loaded tags from counting as user edits.
					this.Tags.CopyFrom( dictionaryTableRecords );
					this.Tags.AcceptChanges();
					break;
				case "DocumentSubtypes":
					this.DocumentSubtypes.CopyFrom( dictionaryTableRecords );
					this.DocumentSubtypes.AcceptChanges();
					break;
				case "CaptionTranslations":
					this.CaptionTranslations.CopyFrom( dictionaryTableRecords );
					this.CaptionTranslations.AcceptChanges();
					break;
				default:
					// Names other than the three collection names throw, including scalar names
					// such as "Caption".
					throw new ArgumentOutOfRangeException( "dictionaryTableName" );
			}
		}

		/// <summary>
		/// Returns the live table, not a copy, so changes made through the result show up in this
		/// record and fire its relay.
		/// </summary>
		private IDictionaryTable GetDictionaryTable( string dictionaryTableName )
		{
			switch( dictionaryTableName )
			{
				case "Tags":
					return this.Tags;
				case "DocumentSubtypes":
					return this.DocumentSubtypes;
				case "CaptionTranslations":
					return this.CaptionTranslations;
				default:
					throw new ArgumentOutOfRangeException( "dictionaryTableName" );
			}
		}
		#endregion
	}
}
