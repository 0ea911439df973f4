/*
 * Holds one row of the KERNEL.MESSAGE_TOPIC_USERS link table: a user, a message topic and an
 * optional last-read message id, each kept in an EditableValue that tracks edits and can accept or
 * reject them. The typed property setters raise PropertyChanging, write the value, then raise
 * PropertyChanged. AcceptChanges and RejectChanges do the same for all properties at once. A
 * string indexer reads and writes the same values by name. Serialization stores the two flags, the
 * three values and the three association references. Two static members, StaticClassDescriptor and
 * GetDescriptorByID, build the same metadata descriptor that maps the properties to columns and
 * references.
 */
#pragma warning disable 1591

namespace Ultima.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Data.Linq.Mapping;
	using System.Diagnostics;
	using System.Drawing;
	using System.Runtime.Serialization;
	using Ultima;
	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;

#region Class 'MessageTopicReader'

	/// <summary>
	/// Message topic readers. Domain class for the 'KERNEL.MESSAGE_TOPIC_USERS' table.
	/// </summary>
	[Serializable]	
	[LocalizedDisplayName(typeof(MessageTopicReader), "Ultima.Metadata.Classes.Resources", "MessageTopicReader")]	
	[Table(Name="KERNEL.MESSAGE_TOPIC_USERS")]	
	public class MessageTopicReader : ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<MessageTopicReader>
	{
		#region Property names
		
		/// <summary>
		/// These names are the case labels in the by-name switches and the entries in the
		/// descriptor's filter, property and key lists. Each must equal its public property name
		/// and the string in the matching static event args.
		/// </summary>
		private const string userIDPropertyName = "UserID";
		private const string messageTopicIDPropertyName = "MessageTopicID";
		private const string lastReadMessageIDPropertyName = "LastReadMessageID";

		#endregion

	#region Private data members
		
		/// <summary>
		/// The editable holders for the row's three column values; change tracking, equality and
		/// hashing all go through them.
		/// </summary>
		private EditableValue<long> userIDValue;
		
		private EditableValue<long> messageTopicIDValue;
		
		private EditableValue<System.Nullable<long>> lastReadMessageIDValue;

		/// <summary>
		/// Association targets are plain references, outside change tracking, equality and the copy
		/// constructor.
		/// </summary>
		private Ultima.Metadata.User user;

		private Ultima.Metadata.MessageTopic messageTopic;
	#endregion

	#region Private data members for IEditableObject support
		/// <summary>
		/// Backing delegates for the two explicitly implemented events; OnPropertyChanged and
		/// OnPropertyChanging invoke them only when they are non-null.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;
		private PropertyChangingEventHandler propertyChanging;
		/// <summary>
		/// Entity state flags; the class only stores them and carries them through serialization.
		/// </summary>
		private bool saved;
		private bool initialized;
	#endregion

		/// <summary>
		/// Format string for ToString() method.
		/// </summary>
		public const string ValueDisplayFormat = @"";
		
		#region Constructors
		
		/// <summary>
		/// Both key values start at -1, which matches the DefaultValue "-1" that the descriptor
		/// declares for these key columns.
		/// </summary>
		public MessageTopicReader()
		{
			userIDValue = new EditableValue<long>(-1);
			messageTopicIDValue = new EditableValue<long>(-1);
			lastReadMessageIDValue = default(EditableValue<System.Nullable<long>>);		    
		}
		
	    
	    /// <summary>
	    /// Copies only the three editable values; User, MessageTopic and LastReadMessage stay at
	    /// their defaults, as do the Saved and Initialized flags. When other is null, the result is
	    /// the same as a new default instance.
	    /// </summary>
	    public MessageTopicReader(MessageTopicReader other) : this()
	    {
	        if (other != null)
	        {
				userIDValue = new EditableValue<long>(other.userIDValue);
				messageTopicIDValue = new EditableValue<long>(other.messageTopicIDValue);
				lastReadMessageIDValue = new EditableValue<System.Nullable<long>>(other.lastReadMessageIDValue);
			}
	    }
		#endregion
		
		#region Serialization constructor and method

		/// <summary>
		/// Does not chain to the default constructor, so every field is restored from info. The
		/// additional context indices 0, 1 and 2 must match the ones GetObjectData passes for the
		/// same value, or the values are read back under the wrong entries.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]		
		protected MessageTopicReader(SerializationInfo info, StreamingContext context)
		{
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");

			userIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 0));
			messageTopicIDValue = new EditableValue<long>(info, new StreamingContext(context.State, 1));
			lastReadMessageIDValue = new EditableValue<System.Nullable<long>>(info, new StreamingContext(context.State, 2));
			User = (User) info.GetValue("User", typeof(User));
			MessageTopic = (MessageTopic) info.GetValue("MessageTopic", typeof(MessageTopic));
			LastReadMessage = (Message) info.GetValue("LastReadMessage", typeof(Message));
		}


        /// <summary>
        /// The order and context indices here mirror the serialization constructor. Associations
        /// are written as whole objects under fixed names, so whatever they reference is serialized
        /// with this row.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
			info.AddValue("S", saved);
			info.AddValue("I", initialized);

			userIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			messageTopicIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			lastReadMessageIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			info.AddValue("User", User);
			info.AddValue("MessageTopic", MessageTopic);
			info.AddValue("LastReadMessage", LastReadMessage);
		}
		
		#endregion
		
		#region ICloneable members
		
		/// <summary>
		/// Clone goes through the copy constructor, so the clone has no association references.
		/// </summary>
		object ICloneable.Clone()
		{
			return new MessageTopicReader(this);
		}
		
		#endregion
		
		#region IRevertibleChangeTracking members
		
		/// <summary>
		/// Events fire only when at least one value is changed. The args have a null property name,
		/// which tells listeners that all properties may change. PropertyChanging fires before the
		/// three values revert and PropertyChanged fires after.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);

				userIDValue.RejectChanges();
				messageTopicIDValue.RejectChanges();
				lastReadMessageIDValue.RejectChanges();

				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		/// <summary>
		/// Same pattern as RejectChanges, but each value commits its current state instead of
		/// reverting it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			if (IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				
				userIDValue.AcceptChanges();
				messageTopicIDValue.AcceptChanges();
				lastReadMessageIDValue.AcceptChanges();
				
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}
		
		#endregion
		
		#region IChangeTracking members
		
		/// <summary>
		/// True when any one of the three tracked values reports a change; association references
		/// do not count.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				return userIDValue.IsChanged
					|| messageTopicIDValue.IsChanged
					|| lastReadMessageIDValue.IsChanged;
			}
		}
		
		#endregion
		
		#region IEditableObject members
		
		/// <summary>
		/// These three methods only forward to each value's own edit scope; none of them raises
		/// PropertyChanging or PropertyChanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			userIDValue.BeginEdit();
			messageTopicIDValue.BeginEdit();
			lastReadMessageIDValue.BeginEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			userIDValue.CancelEdit();
			messageTopicIDValue.CancelEdit();
			lastReadMessageIDValue.CancelEdit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			userIDValue.EndEdit();
			messageTopicIDValue.EndEdit();
			lastReadMessageIDValue.EndEdit();
		}
		
		#endregion
		
		#region INotifyPropertyChanged and INotifyPropertyChanging implementation

		/// <summary>
		/// Explicit add and remove accessors write to the private delegate fields, so
		/// OnPropertyChanged can invoke them directly.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		}
		
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (propertyChanged != null)
				propertyChanged(this, args);
		}

		public event PropertyChangingEventHandler PropertyChanging
		{
			add { propertyChanging += value; }
			remove { propertyChanging -= value; }
		}
		
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if (propertyChanging != null)
				propertyChanging(this, args);
		}
		
		#endregion
		
		#region IEntity members
		
		/// <summary>
		/// Plain flag with no change notification.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved
		{
			get { return this.saved; }
			set { this.saved = value; }
		}
		
		/// <summary>
		/// Implemented explicitly, so it can only be reached through an IEntity reference.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool IEntity.Initialized
		{
			get { return this.initialized; }
			set { this.initialized = value; }
		}
		
		#endregion
		
		/// <summary>
		/// Gets or sets property value.
		/// </summary>
		public object this[string propertyName]
		{
			get { return this.GetPropertyValue(propertyName); }
			set { this.SetPropertyValue(propertyName, value); }
		}
		
		/// <summary>
		/// Matches case-sensitively on the property name constants. Any other name, including the
		/// names of the association properties, throws ArgumentOutOfRangeException.
		/// </summary>
		public bool IsPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case @userIDPropertyName:
					return IsUserIDChanged;
				case @messageTopicIDPropertyName:
					return IsMessageTopicIDChanged;
				case @lastReadMessageIDPropertyName:
					return IsLastReadMessageIDChanged;

			}
			
			throw new ArgumentOutOfRangeException("propertyName");
		}
		
		/// <summary>
		/// Returns the value boxed as object; an unknown name throws.
		/// </summary>
		private object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case @userIDPropertyName:
					return userIDValue.Value;	
				case @messageTopicIDPropertyName:
					return messageTopicIDValue.Value;	
				case @lastReadMessageIDPropertyName:
					return lastReadMessageIDValue.Value;	
			}
			
			throw new ArgumentOutOfRangeException("propertyName");
		}
		
		/// <summary>
		/// Writes straight to the holder and skips the public setters, so no PropertyChanging or
		/// PropertyChanged event fires and no equality check is made. The (long) casts are unboxing
		/// casts: this["UserID"] = 5 passes a boxed int and throws InvalidCastException, so callers
		/// must pass 5L. A null sent to a key property throws, while null for LastReadMessageID
		/// stores no value.
		/// </summary>
		private void SetPropertyValue(string propertyName, object value)
		{
			switch (propertyName)
			{
				case @userIDPropertyName:
					userIDValue.Value = (long)value;	
					return;
				case @messageTopicIDPropertyName:
					messageTopicIDValue.Value = (long)value;	
					return;
				case @lastReadMessageIDPropertyName:
					lastReadMessageIDValue.Value = (System.Nullable<long>)value;	
					return;

			}
			
			throw new ArgumentOutOfRangeException("propertyName");
		}		
		
		/// <summary>
		/// Any object that is not a MessageTopicReader becomes null here, so the comparison returns
		/// false.
		/// </summary>
		public override bool Equals(object other)
		{
			return this.Equals(other as MessageTopicReader);
		}
		
		/// <summary>
		/// Two readers are equal when all three editable values are equal. Saved, Initialized and
		/// the association references are not compared.
		/// </summary>
		public bool Equals(MessageTopicReader other)
		{
			if (other == null)
				return false;
			
			if (!other.userIDValue.Equals(userIDValue))
				return false;
			if (!other.messageTopicIDValue.Equals(messageTopicIDValue))
				return false;
			if (!other.lastReadMessageIDValue.Equals(lastReadMessageIDValue))
				return false;

			
			return true;
		}

		/// <summary>
		/// XORs the hashes of the same three values that Equals compares, together with a fixed
		/// seed.
		/// </summary>
		public override int GetHashCode()
		{
			return 19088743 ^
				userIDValue.GetHashCode() ^
				messageTopicIDValue.GetHashCode() ^
				lastReadMessageIDValue.GetHashCode();
		}
		
		#region IClassDescriptorProvider members

		/// <summary>
		/// Returns whatever the static property builds, so each read creates a new descriptor
		/// object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			get { return StaticClassDescriptor; }
		}
		
		/// <summary>
		/// Exported to the "AllDescriptors" composition contract. Every get builds a new
		/// LinkTableDescriptor and looks up localized captions again. GetDescriptorByID builds the
		/// same descriptor, so an edit here needs the same edit there.
		/// </summary>
		[Export("AllDescriptors")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				var descriptor = new LinkTableDescriptor
				{
					ID = 307,
					Name = "MessageTopicReader",
					Caption = ResourceHelper.GetString(typeof(MessageTopicReader).Assembly, "Ultima.Metadata.Classes.Resources", "MessageTopicReader"),
					Type = typeof(MessageTopicReader),
					ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
					TableName = "KERNEL.MESSAGE_TOPIC_USERS",
					MapObjectName = "KERNEL.MESSAGE_TOPIC_USERS",
					Comments = "Message topic readers.",
					FilterProperties =
						new List<string>
							{ userIDPropertyName, messageTopicIDPropertyName, lastReadMessageIDPropertyName },
					DisplayFormat = @"",
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null
				};

				// UserID and MessageTopicID are both flagged as required primary keys, so a row is
				// identified by the pair. LastReadMessageID is optional and not part of the key.
				descriptor.Properties =
					new List<LinkTablePropertyDescriptor>
						{
							new LinkTablePropertyDescriptor
								{
									ID = 0,
									Name = userIDPropertyName,
									Caption =
										ResourceHelper.GetString(typeof(MessageTopicReader).Assembly,
																	"Ultima.Metadata.Classes.Resources",
																	"MessageTopicReader_UserID"),
									Type = PropertyTypes.Long,
									ColumnName = "USER_ID",
									DefaultValue = "-1",
									Comments = @"User identity.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
							new LinkTablePropertyDescriptor
								{
									ID = 0,
									Name = messageTopicIDPropertyName,
									Caption =
										ResourceHelper.GetString(typeof(MessageTopicReader).Assembly,
																	"Ultima.Metadata.Classes.Resources",
																	"MessageTopicReader_MessageTopicID"),
									Type = PropertyTypes.Long,
									ColumnName = "MSG_TOPIC_ID",
									DefaultValue = "-1",
									Comments = @"Message topic identity.",
									StringSize = 0,
									IsRequired = true,
									IsPrimaryKey = true,
								},
							new LinkTablePropertyDescriptor
								{
									ID = 0,
									Name = lastReadMessageIDPropertyName,
									Caption =
										ResourceHelper.GetString(typeof(MessageTopicReader).Assembly,
																	"Ultima.Metadata.Classes.Resources",
																	"MessageTopicReader_LastReadMessageID"),
									Type = PropertyTypes.Long,
									ColumnName = "LAST_READ_MSG_ID",
									DefaultValue = @"",
									Comments = @"Last read message from the topic.",
									StringSize = 0,
									IsRequired = false,
									IsPrimaryKey = false
								}
						};

				// Each reference names the local key property in ThisKey. It resolves the target's
				// descriptor through a lambda, so that descriptor is only built when the lambda is
				// called.
				descriptor.References =
					new List<LinkTableReferenceDescriptor>
						{
							new LinkTableReferenceDescriptor
								{
									ID = 0,
									Name = "User",
									Caption =
										ResourceHelper.GetString(typeof (MessageTopicReader).Assembly,
										                         @"Ultima.Metadata.Classes.Resources",
										                         "MessageTopicReader_User"),
									Type = "User",
									ThisKey = userIDPropertyName,
									Comments = @"User.",
									GetClassDescriptor = () => Ultima.Metadata.User.StaticClassDescriptor
								},
							new LinkTableReferenceDescriptor
								{
									ID = 0,
									Name = "MessageTopic",
									Caption =
										ResourceHelper.GetString(typeof (MessageTopicReader).Assembly,
										                         @"Ultima.Metadata.Classes.Resources",
										                         "MessageTopicReader_MessageTopic"),
									Type = "MessageTopic",
									ThisKey = messageTopicIDPropertyName,
									Comments = @"Message topic.",
									GetClassDescriptor = () => Ultima.Metadata.MessageTopic.StaticClassDescriptor
								},
							new LinkTableReferenceDescriptor
								{
									ID = 0,
									Name = "LastReadMessage",
									Caption =
										ResourceHelper.GetString(typeof (MessageTopicReader).Assembly,
										                         @"Ultima.Metadata.Classes.Resources",
										                         "MessageTopicReader_LastReadMessage"),
									Type = "Message",
									ThisKey = lastReadMessageIDPropertyName,
									Comments = @"Last read message.",
									GetClassDescriptor = () => Ultima.Metadata.Message.StaticClassDescriptor
								}
						};
								return descriptor;
			}
		}
		
		/// <summary>
		/// Exported as the "DescriptorLocator" contract. ID 307 returns a new descriptor identical
		/// to StaticClassDescriptor; any other id falls through to null.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			switch (id)
			{
                case 307:
				{
					var descriptor = new LinkTableDescriptor
					{
						ID = 307,
						Name = "MessageTopicReader",
						Caption = ResourceHelper.GetString(typeof(MessageTopicReader).Assembly, "Ultima.Metadata.Classes.Resources", "MessageTopicReader"),
						Type = typeof(MessageTopicReader),
						ImplementedInterfaces = new List<string> { "ILinkTableRecord" },
						TableName = "KERNEL.MESSAGE_TOPIC_USERS",
						MapObjectName = "KERNEL.MESSAGE_TOPIC_USERS",
						Comments = "Message topic readers.",
						FilterProperties =
							new List<string>
							{ userIDPropertyName, messageTopicIDPropertyName, lastReadMessageIDPropertyName },
						DisplayFormat = @"",
						IsKernel = true,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null
					};

					descriptor.Properties =
						new List<LinkTablePropertyDescriptor>
							{
								new LinkTablePropertyDescriptor
									{
										ID = 0,
										Name = userIDPropertyName,
										Caption =
											ResourceHelper.GetString(typeof(MessageTopicReader).Assembly,
																		"Ultima.Metadata.Classes.Resources",
																		"MessageTopicReader_UserID"),
										Type = PropertyTypes.Long,
										ColumnName = "USER_ID",
										DefaultValue = "-1",
										Comments = @"User identity.",
										StringSize = 0,
										IsRequired = true,
										IsPrimaryKey = true,
									},
								new LinkTablePropertyDescriptor
									{
										ID = 0,
										Name = messageTopicIDPropertyName,
										Caption =
											ResourceHelper.GetString(typeof(MessageTopicReader).Assembly,
																		"Ultima.Metadata.Classes.Resources",
																		"MessageTopicReader_MessageTopicID"),
										Type = PropertyTypes.Long,
										ColumnName = "MSG_TOPIC_ID",
										DefaultValue = "-1",
										Comments = @"Message topic identity.",
										StringSize = 0,
										IsRequired = true,
										IsPrimaryKey = true,
									},
								new LinkTablePropertyDescriptor
									{
										ID = 0,
										Name = lastReadMessageIDPropertyName,
										Caption =
											ResourceHelper.GetString(typeof(MessageTopicReader).Assembly,
																		"Ultima.Metadata.Classes.Resources",
																		"MessageTopicReader_LastReadMessageID"),
										Type = PropertyTypes.Long,
										ColumnName = "LAST_READ_MSG_ID",
										DefaultValue = @"",
										Comments = @"Last read message from the topic.",
										StringSize = 0,
										IsRequired = false,
										IsPrimaryKey = false
									}
							};

					descriptor.References =
						new List<LinkTableReferenceDescriptor>
							{
								new LinkTableReferenceDescriptor
									{
										ID = 0,
										Name = "User",
										Caption =
											ResourceHelper.GetString(typeof (MessageTopicReader).Assembly,
												                         @"Ultima.Metadata.Classes.Resources",
												                         "MessageTopicReader_User"),
										Type = "User",
										ThisKey = userIDPropertyName,
										Comments = @"User.",
										GetClassDescriptor = () => Ultima.Metadata.User.StaticClassDescriptor
									},
								new LinkTableReferenceDescriptor
									{
										ID = 0,
										Name = "MessageTopic",
										Caption =
											ResourceHelper.GetString(typeof (MessageTopicReader).Assembly,
												                         @"Ultima.Metadata.Classes.Resources",
												                         "MessageTopicReader_MessageTopic"),
										Type = "MessageTopic",
										ThisKey = messageTopicIDPropertyName,
										Comments = @"Message topic.",
										GetClassDescriptor = () => Ultima.Metadata.MessageTopic.StaticClassDescriptor
									},
								new LinkTableReferenceDescriptor
									{
										ID = 0,
										Name = "LastReadMessage",
										Caption =
											ResourceHelper.GetString(typeof (MessageTopicReader).Assembly,
												                         @"Ultima.Metadata.Classes.Resources",
												                         "MessageTopicReader_LastReadMessage"),
										Type = "Message",
										ThisKey = lastReadMessageIDPropertyName,
										Comments = @"Last read message.",
										GetClassDescriptor = () => Ultima.Metadata.Message.StaticClassDescriptor
									}
							};
					return descriptor;
				}
			}

			// Reached for every id except 307, so callers must handle null.
			return null;
		}

		#endregion

		/// <summary>
		/// Return value string representation using DisplayFormat attribute and <see cref="string.Format()"/>.
		/// </summary>
		public override string ToString()
		{
			// Formats this instance with ValueDisplayFormat. Only a FormatException is caught: it
			// is written to the trace, and an explanatory string is returned in place of the
			// formatted value.
			try
			{
				return StringFormatWithExtension.FormatWith(MessageTopicReader.ValueDisplayFormat, this);
			}
			catch (FormatException ex)
			{
				Trace.WriteLine(ex.ToString());
				return "MessageTopicReader.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
		
		#region Private static event args instances

		/// <summary>
		/// Static args shared by every instance; the names must match the public property names
		/// that listeners bind to.
		/// </summary>
		private static PropertyChangingEventArgs userIDPropertyChangingArgs = new PropertyChangingEventArgs(@"UserID");
		private static PropertyChangedEventArgs userIDPropertyChangedArgs = new PropertyChangedEventArgs(@"UserID");
		private static PropertyChangingEventArgs messageTopicIDPropertyChangingArgs = new PropertyChangingEventArgs(@"MessageTopicID");
		private static PropertyChangedEventArgs messageTopicIDPropertyChangedArgs = new PropertyChangedEventArgs(@"MessageTopicID");
		private static PropertyChangingEventArgs lastReadMessageIDPropertyChangingArgs = new PropertyChangingEventArgs(@"LastReadMessageID");
		private static PropertyChangedEventArgs lastReadMessageIDPropertyChangedArgs = new PropertyChangedEventArgs(@"LastReadMessageID");
		/// <summary>
		/// A null property name in both args signals to listeners that all properties may have
		/// changed. RejectChanges and AcceptChanges use these.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#endregion
		#region Special properties member declarations

		/// <summary>
		/// The setter raises events only when the new value differs. Setting UserID from 5 to 5
		/// makes NotEqualsTo return false, so nothing fires. Setting it from 5 to 7 raises
		/// PropertyChanging, writes the value, then raises PropertyChanged. The two key setters and
		/// LastReadMessageID follow the same pattern.
		/// </summary>
		[LocalizedDisplayName(typeof(MessageTopicReader), "Ultima.Metadata.Classes.Resources", "MessageTopicReader_UserID")]
		[Column(Name="USER_ID", IsPrimaryKey=true, CanBeNull=false)]
		[Browsable(true)]
		public long UserID
		{
			get { return userIDValue.Value; }
			set
			{
				if (userIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(userIDPropertyChangingArgs);
					userIDValue.Value = value;
				    OnPropertyChanged(userIDPropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof(MessageTopicReader), "Ultima.Metadata.Classes.Resources", "MessageTopicReader_MessageTopicID")]
		[Column(Name="MSG_TOPIC_ID", IsPrimaryKey=true, CanBeNull=false)]
		[Browsable(true)]
		public long MessageTopicID
		{
			get { return messageTopicIDValue.Value; }
			set
			{
				if (messageTopicIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(messageTopicIDPropertyChangingArgs);
					messageTopicIDValue.Value = value;
				    OnPropertyChanged(messageTopicIDPropertyChangedArgs);
				}
			}
		}

		[LocalizedDisplayName(typeof(MessageTopicReader), "Ultima.Metadata.Classes.Resources", "MessageTopicReader_LastReadMessageID")]
		[Column(Name="LAST_READ_MSG_ID", IsPrimaryKey=false, CanBeNull=true)]
		[Browsable(true)]
		public System.Nullable<long> LastReadMessageID
		{
			get { return lastReadMessageIDValue.Value; }
			set
			{
				if (lastReadMessageIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(lastReadMessageIDPropertyChangingArgs);
					lastReadMessageIDValue.Value = value;
				    OnPropertyChanged(lastReadMessageIDPropertyChangedArgs);
				}
			}
		}
		#endregion

		#region Association property declarations

		/// <summary>
		/// Setting User or MessageTopic only stores the reference. It does not update UserID or
		/// MessageTopicID and raises no event, so keeping the object and its key aligned is the
		/// caller's job.
		/// </summary>
		[LocalizedDisplayName(typeof(MessageTopicReader), "Ultima.Metadata.Classes.Resources", "MessageTopicReader_User")]
		[Association(ThisKey="UserID", OtherKey="ID", IsForeignKey = true)]	
		public Ultima.Metadata.User User
		{
			get { return user; }
			set { user = value; }
		}

		[LocalizedDisplayName(typeof(MessageTopicReader), "Ultima.Metadata.Classes.Resources", "MessageTopicReader_MessageTopic")]
		[Association(ThisKey="MessageTopicID", OtherKey="ID", IsForeignKey = true)]	
		public Ultima.Metadata.MessageTopic MessageTopic
		{
			get { return messageTopic; }
			set { messageTopic = value; }
		}

		/// <summary>
		/// An auto-property with no backing field of its own. It is not copied by the copy
		/// constructor but is serialized like the other associations.
		/// </summary>
		[LocalizedDisplayName(typeof(MessageTopicReader), "Ultima.Metadata.Classes.Resources", "MessageTopicReader_LastReadMessage")]
		[Association(ThisKey="LastReadMessageID", OtherKey="ID", IsForeignKey = true)]	
		public Ultima.Metadata.Message LastReadMessage { get; set; }
		#endregion
		
		#region Changed properties

		/// <summary>
		/// Per-property change flags, read directly from each holder; IsPropertyChanged dispatches
		/// to these by name.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsUserIDChanged
		{
			get { return userIDValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsMessageTopicIDChanged
		{
			get { return messageTopicIDValue.IsChanged; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsLastReadMessageIDChanged
		{
			get { return lastReadMessageIDValue.IsChanged; }
		}
		#endregion
	}

#endregion

}

#pragma warning restore 1591
