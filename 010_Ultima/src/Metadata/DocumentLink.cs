/*
 * Represents one row of the KERNEL.PARENT_DOCUMENTS link table. The row is keyed by a parent
 * document ID, a child document ID and a link type ID, and each key is held in an EditableValue
 * that receives this class's accept, reject and edit calls. Public setters and the bulk
 * Accept/Reject calls raise PropertyChanging before a value moves and PropertyChanged after it.
 * The string indexer and the IEditableObject calls raise no events from this class. Two static
 * members build the same metadata descriptor: one is exported for all descriptors, and the other
 * answers lookups for descriptor ID 305.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
	/// <summary>
	/// The Table, Column and Association attributes give a LINQ to SQL mapping, and the descriptor
	/// built in StaticClassDescriptor repeats the same table, column and key names, so a rename has
	/// to be made in both places.
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.PARENT_DOCUMENTS")]
	[LocalizedDisplayName(typeof(DocumentLink), "Ultima.Metadata.Classes.Resources", "DocumentLink")]
	public class DocumentLink: ILinkTableRecord, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<DocumentLink>
	{
		#region Property names and default property changed/changing event arguments (for speed)

		/// <summary>
		/// Each property name is a constant so the switch statements in IsPropertyChanged,
		/// GetPropertyValue and SetPropertyValue can use it as a case label; the matching event
		/// argument objects are created once and reused by every instance for every notification.
		/// </summary>
		private const String parentDocIDPropertyName = "ParentDocID";
		private static PropertyChangingEventArgs parentDocIDPropertyChangingArgs = new PropertyChangingEventArgs(parentDocIDPropertyName);
		private static PropertyChangedEventArgs parentDocIDPropertyChangedArgs = new PropertyChangedEventArgs(parentDocIDPropertyName);
		private const String childDocIDPropertyName = "ChildDocID";
		private static PropertyChangingEventArgs childDocIDPropertyChangingArgs = new PropertyChangingEventArgs(childDocIDPropertyName);
		private static PropertyChangedEventArgs childDocIDPropertyChangedArgs = new PropertyChangedEventArgs(childDocIDPropertyName);
		private const String linkTypeIDPropertyName = "LinkTypeID";
		private static PropertyChangingEventArgs linkTypeIDPropertyChangingArgs = new PropertyChangingEventArgs(linkTypeIDPropertyName);
		private static PropertyChangedEventArgs linkTypeIDPropertyChangedArgs = new PropertyChangedEventArgs(linkTypeIDPropertyName);

		/// <summary>
		/// A null property name tells listeners that any property may have changed; RejectChanges
		/// and AcceptChanges raise these instead of one event per key.
		/// </summary>
		private static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		private static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		#endregion

		/// <summary>
		/// Used both by ToString and as the DisplayFormat of the class descriptor, so changing it
		/// changes both.
		/// </summary>
		public const String ValueDisplayFormat = "";

        #region Private fields

		/// <summary>
		/// The three key columns; IsChanged, AcceptChanges, RejectChanges and the edit calls of
		/// this class are all answered by forwarding to these values.
		/// </summary>
		private EditableValue<Int64> parentDocIDValue;
		private EditableValue<Int64> childDocIDValue;
		private EditableValue<Int64> linkTypeIDValue;
		/// <summary>
		/// Delegate fields behind the PropertyChanged and PropertyChanging events; the custom add
		/// and remove accessors swap them atomically.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;
		private PropertyChangingEventHandler propertyChanging;
		/// <summary>
		/// Plain flags exposed by Saved and IEntity.Initialized; they are serialized but take no
		/// part in change tracking, cloning or equality.
		/// </summary>
		private Boolean saved;
		private Boolean initialized;

        #endregion

		#region Public properties

        /// <summary>
        /// ParentDocID.
		/// Parent document identity.
        /// </summary>
        [Column(Name = "PARENT_DOC_ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(DocumentLink), "Ultima.Metadata.Classes.Resources", "DocumentLink_ParentDocID")]
        [Browsable(true)]
		public Int64 ParentDocID
		{
            get
            {
                return parentDocIDValue.Value;
            }
            set
            {
                // The changing event fires before the assignment and the changed event after it;
                // neither fires when NotEqualsTo reports the new value as equal, so assigning the
                // same ID twice raises events only the first time.
                if (parentDocIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(parentDocIDPropertyChangingArgs);
					parentDocIDValue.Value = value;
					OnPropertyChanged(parentDocIDPropertyChangedArgs);
				}
            }
        }

        /// <summary>
        /// ChildDocID.
		/// Child document identity.
        /// </summary>
        [Column(Name = "CHILD_DOC_ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(DocumentLink), "Ultima.Metadata.Classes.Resources", "DocumentLink_ChildDocID")]
        [Browsable(true)]
		public Int64 ChildDocID
		{
            get
            {
                return childDocIDValue.Value;
            }
            set
            {
                if (childDocIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(childDocIDPropertyChangingArgs);
					childDocIDValue.Value = value;
					OnPropertyChanged(childDocIDPropertyChangedArgs);
				}
            }
        }

        /// <summary>
        /// LinkTypeID.
		/// Link type identity.
        /// </summary>
        [Column(Name = "LINK_ID", CanBeNull = false, IsPrimaryKey = true)]
        [LocalizedDisplayName(typeof(DocumentLink), "Ultima.Metadata.Classes.Resources", "DocumentLink_LinkTypeID")]
        [Browsable(true)]
		public Int64 LinkTypeID
		{
            get
            {
                return linkTypeIDValue.Value;
            }
            set
            {
                // Setting LinkTypeID does not update the LinkType reference, which is a separate
                // field.
                if (linkTypeIDValue.NotEqualsTo(value))
                {
                    OnPropertyChanging(linkTypeIDPropertyChangingArgs);
					linkTypeIDValue.Value = value;
					OnPropertyChanged(linkTypeIDPropertyChangedArgs);
				}
            }
        }

        #endregion

        #region Associations

		/// <summary>
		/// Backing field for the associated DocumentLinkType; it is not change-tracked, raises no
		/// events and is left out of cloning, Equals and GetHashCode, though it is serialized.
		/// </summary>
		private DocumentLinkType linkType;

        /// <summary>
        /// LinkType references a DocumentLinkType object.
		/// Link type.
        /// </summary>
        [Association(IsForeignKey = true, ThisKey = "LinkTypeID", OtherKey = "ID")]
        [LocalizedDisplayName(typeof(DocumentLink), "Ultima.Metadata.Classes.Resources", "DocumentLink_LinkType")]
		public DocumentLinkType LinkType
		{
			get { return linkType; }
			set { linkType = value; }
		}

		#endregion

		#region IEntity members
        /// <summary>
        /// EditableObjects.IsChanged property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Boolean IsParentDocIDChanged
		{
			// Forwards one key's change flag; IsChanged combines all three.
			get { return parentDocIDValue.IsChanged; }
		}

        /// <summary>
        /// EditableObjects.IsChanged property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Boolean IsChildDocIDChanged
		{
			get { return childDocIDValue.IsChanged; }
		}

        /// <summary>
        /// EditableObjects.IsChanged property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Boolean IsLinkTypeIDChanged
		{
			get { return linkTypeIDValue.IsChanged; }
		}
		#endregion

        /// <summary>
        /// Only the link type key gets an explicit starting value, 1L, which matches the
        /// DefaultValue "1" of LinkTypeID in the class descriptor.
        /// </summary>
        public DocumentLink()
		{
			linkTypeIDValue = new EditableValue<Int64>(1L);
		}

        /// <summary>
        /// Cloning constructor.
        /// </summary>
        public DocumentLink(DocumentLink other): this()
		{
			// With a null source the clone keeps the state set up by the default constructor.
			// Otherwise only the three key values are copied, each into a new EditableValue built
			// from the source's; Saved, Initialized and LinkType keep their defaults.
			if ((other != null))
			{
				parentDocIDValue = new EditableValue<Int64>(other.parentDocIDValue);
				childDocIDValue = new EditableValue<Int64>(other.childDocIDValue);
				linkTypeIDValue = new EditableValue<Int64>(other.linkTypeIDValue);
			}
		}

		#region Serialization
		
		/// <summary>
		/// Rebuilds the object from the entries GetObjectData writes: the "S" and "I" flags, one
		/// EditableValue per key, and the LinkType reference.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected DocumentLink(SerializationInfo info, StreamingContext context)
		{
			this.saved = info.GetBoolean("S");
			this.initialized = info.GetBoolean("I");
			// The additional context index handed to each EditableValue, 0, 1 or 2, must match the
			// index GetObjectData used for the same field.
			this.parentDocIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 0));
			this.childDocIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 1));
			this.linkTypeIDValue = new EditableValue<Int64>(info, new StreamingContext(context.State, 2));
			// The cast expects the "LinkType" entry to hold a DocumentLinkType or null, as written
			// by GetObjectData.
			this.LinkType = ((DocumentLinkType) (info.GetValue("LinkType", typeof(DocumentLinkType))));
		}
		
		/// <summary>
		/// Explicit interface implementation, reached only through ISerializable; it writes the
		/// same entry names and context indices the serialization constructor reads.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("S", this.saved);
			info.AddValue("I", this.initialized);
			parentDocIDValue.GetObjectData(info, new StreamingContext(context.State, 0));
			childDocIDValue.GetObjectData(info, new StreamingContext(context.State, 1));
			linkTypeIDValue.GetObjectData(info, new StreamingContext(context.State, 2));
			info.AddValue("LinkType", this.LinkType);
		}
		
		#endregion

		#region ICloneable members

		/// <summary>
		/// Reached only through an ICloneable reference; the copy is built by the cloning
		/// constructor, which creates new EditableValue objects for it.
		/// </summary>
		Object ICloneable.Clone()
		{
			return new DocumentLink(this);
		}
		#endregion

		#region IRevertibleChangeTracking, IChangeTracking, IEditableObject members

        /// <summary>
        /// Resets object’s state to unchanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RejectChanges()
		{
			// Nothing is raised when no key has changed; otherwise one all-properties changing
			// event precedes the three rollbacks and one changed event follows them, so listeners
			// get a single notification for the whole reset.
			if ((IsChanged == true))
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				parentDocIDValue.RejectChanges();
				childDocIDValue.RejectChanges();
				linkTypeIDValue.RejectChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

        /// <summary>
        /// Commits all changes made since the last time AcceptChanges was called or the object was constructed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AcceptChanges()
		{
			// Same shape as RejectChanges, forwarding AcceptChanges to each key value with the
			// same all-properties events around it.
			if ((IsChanged == true))
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				parentDocIDValue.AcceptChanges();
				childDocIDValue.AcceptChanges();
				linkTypeIDValue.AcceptChanges();
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

        /// <summary>
        /// Gets a value indicating whether the object has changed since the last time 
        /// AcceptChanges was called or the object was constructed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Boolean IsChanged
		{
			// True as soon as any one key reports a change; a link whose child ID alone was
			// reassigned counts as changed.
			get { return (parentDocIDValue.IsChanged || childDocIDValue.IsChanged || linkTypeIDValue.IsChanged); }
		}

        /// <summary>
        /// Begins an edit on an object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginEdit()
		{
			// Forwards the call to each key value in a fixed order.
			parentDocIDValue.BeginEdit();
			childDocIDValue.BeginEdit();
			linkTypeIDValue.BeginEdit();
		}

        /// <summary>
        /// Discards changes since the last BeginEdit call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void CancelEdit()
		{
			// Unlike RejectChanges, this raises no PropertyChanging or PropertyChanged event from
			// this class, so listeners are not told when values are put back.
			parentDocIDValue.CancelEdit();
			childDocIDValue.CancelEdit();
			linkTypeIDValue.CancelEdit();
		}

        /// <summary>
        /// Pushes changes since the last BeginEdit call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndEdit()
		{
			parentDocIDValue.EndEdit();
			childDocIDValue.EndEdit();
			linkTypeIDValue.EndEdit();
		}

		#endregion

		#region INotifyPropertyChanged, INotifyPropertyChanging members

		/// <summary>
		/// The accessor reads the current delegate, builds the combined one, and publishes it with
		/// Interlocked.CompareExchange only if the field still holds what was read; if another
		/// thread changed the field in between, the loop retries with the newer delegate, so no
		/// concurrent subscription is lost.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler prevHandler;
				PropertyChangedEventHandler newHandler = this.propertyChanged;
				do
				{
					prevHandler = newHandler;
					PropertyChangedEventHandler nextHandler = (PropertyChangedEventHandler) Delegate.Combine(prevHandler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, nextHandler, prevHandler);
				} while ((newHandler != prevHandler));
			}
			
			// Same retry loop using Delegate.Remove; removing a handler that was never added
			// leaves the delegate as it was.
			remove
			{
				PropertyChangedEventHandler prevHandler;
				PropertyChangedEventHandler newHandler = this.propertyChanged;
				do
				{
					prevHandler = newHandler;
					PropertyChangedEventHandler nextHandler = (PropertyChangedEventHandler) Delegate.Remove(prevHandler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, nextHandler, prevHandler);
				} while ((newHandler != prevHandler));
			}
		}
		
		/// <summary>
		/// Does nothing when no handler is subscribed; the sender passed is always this link.
		/// </summary>
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if ((propertyChanged != null))
			{
				propertyChanged(this, args);
			}
		}

		/// <summary>
		/// Uses the same compare-and-retry add and remove scheme as PropertyChanged, applied to the
		/// changing delegate.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				PropertyChangingEventHandler prevHandler;
				PropertyChangingEventHandler newHandler = this.propertyChanging;
				do
				{
					prevHandler = newHandler;
					PropertyChangingEventHandler nextHandler = (PropertyChangingEventHandler) Delegate.Combine(prevHandler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanging, nextHandler, prevHandler);
				} while ((newHandler != prevHandler));
			}
			remove
			{
				PropertyChangingEventHandler prevHandler;
				PropertyChangingEventHandler newHandler = this.propertyChanging;
				do
				{
					prevHandler = newHandler;
					PropertyChangingEventHandler nextHandler = (PropertyChangingEventHandler) Delegate.Remove(prevHandler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanging, nextHandler, prevHandler);
				} while ((newHandler != prevHandler));
			}
		}
		
		/// <summary>
		/// Raised by the setters and by AcceptChanges and RejectChanges before any value is
		/// written.
		/// </summary>
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if ((propertyChanging != null))
			{
				propertyChanging(this, args);
			}
		}
		#endregion

		#region IEntity members
        /// <summary>
        /// EditableObjects.Saved property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Boolean Saved
		{
			// Setting this raises no event and does not affect IsChanged.
			get { return saved; }
			set { saved = value; }
		}

        /// <summary>
        /// EditableObjects.Initialized property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		Boolean IEntity.Initialized
		{
			// Explicit IEntity implementation, so the flag is visible only through an IEntity
			// reference.
			get { return initialized; }
			set { initialized = value; }
		}
		
		/// <summary>
		/// Name-based access to the three key properties; names must match exactly, so
		/// "parentDocID" or "LinkType" throws ArgumentOutOfRangeException.
		/// </summary>
		public Object this[String propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}

        /// <summary>
        /// For example, IsPropertyChanged("ChildDocID") returns the same flag as
        /// IsChildDocIDChanged.
        /// </summary>
        public Boolean IsPropertyChanged(String propertyName)
		{
			switch (propertyName)
			{
				case parentDocIDPropertyName: return IsParentDocIDChanged;
				case childDocIDPropertyName: return IsChildDocIDChanged;
				case linkTypeIDPropertyName: return IsLinkTypeIDChanged;
				default : throw new ArgumentOutOfRangeException("propertyName");
			}
		}

       	/// <summary>
       	/// Reads straight from the EditableValue and boxes the Int64 result.
       	/// </summary>
       	private Object GetPropertyValue(String propertyName)
		{
			switch (propertyName)
			{
				case parentDocIDPropertyName: return this.parentDocIDValue.Value;
				case childDocIDPropertyName: return this.childDocIDValue.Value;
				case linkTypeIDPropertyName: return this.linkTypeIDValue.Value;
				default : throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		/// <summary>
		/// Writes straight to the EditableValue, bypassing the public setters, so indexer writes
		/// raise no PropertyChanging or PropertyChanged event. The unboxing cast needs a boxed
		/// Int64: a boxed Int32 such as 5 throws InvalidCastException, and null throws
		/// NullReferenceException.
		/// </summary>
		private void SetPropertyValue(String propertyName, Object value)
		{
			switch (propertyName)
			{
				case parentDocIDPropertyName: parentDocIDValue.Value = (Int64) value; return;
				case childDocIDPropertyName: childDocIDValue.Value = (Int64) value; return;
				case linkTypeIDPropertyName: linkTypeIDValue.Value = (Int64) value; return;
				default : throw new ArgumentOutOfRangeException("propertyName");
			}
		}
		#endregion

		#region Equality members
        /// <summary>
        /// Returns true if other object is a DocumentLink and all inherited properties are also equal.
        /// </summary>
        public override Boolean Equals(Object other)
		{
			// Any object that is not a DocumentLink, including null, becomes null through the as
			// cast and compares unequal.
			return Equals(other as DocumentLink);
		}

        /// <summary>
        /// Returns true if other DocumentLink's properties have equal values.
        /// </summary>
        public Boolean Equals(DocumentLink other)
		{
			// Equality covers the three key values only; two links with the same IDs but different
			// Saved, Initialized or LinkType compare equal.
			if ((other == null))
			{
				return false;
			}
			
			// Each key is compared with EditableValue.Equals, and the first mismatch ends the
			// check.
			if ((!(other.parentDocIDValue.Equals(parentDocIDValue))))
			{
				return false;
			}
			
			if ((!(other.childDocIDValue.Equals(childDocIDValue))))
			{
				return false;
			}
			
			if ((!(other.linkTypeIDValue.Equals(linkTypeIDValue))))
			{
				return false;
			}
			
			return true;
		}

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override Int32 GetHashCode()
		{
			// Hashes the same three values Equals compares, so equal links hash alike as long as
			// EditableValue keeps its Equals and GetHashCode consistent. XOR is order-independent,
			// so a link and its reverse can land on the same hash. Because the keys are settable,
			// the hash moves when an ID is reassigned.
			return (((0x1234567 ^ parentDocIDValue.GetHashCode() ^ childDocIDValue.GetHashCode()) ^ linkTypeIDValue.GetHashCode()));
		}
		#endregion

		#region ClassDescriptor members

		/// <summary>
		/// Wrapped in a Func so DocumentLinkType's descriptor is built only when GetClassDescriptor
		/// is invoked on the reference, not while this descriptor is assembled.
		/// </summary>
		private static Func<IClassDescriptor> StaticLinkTypeIDDescriptor = () => DocumentLinkType.StaticClassDescriptor;

        /// <summary>
        /// An instance implementation references its class descriptor.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IClassDescriptor ClassDescriptor
		{
			// Returns whatever the static property builds, which is a new descriptor on each read.
			get { return StaticClassDescriptor; }
		}
		
		/// <summary>
        /// A public static property contain class’ descriptor needed to support an automated, metadata driven environment in some applications.
        /// </summary>
        [Export("AllDescriptors")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
		{
			// Every read builds a new LinkTableDescriptor and looks its captions up through
			// ResourceHelper again, so two reads give distinct instances. It is exported under the
			// "AllDescriptors" contract for composition.
			get
			{
				var descriptor = new LinkTableDescriptor
				{
					ID = 305,
					Name = "DocumentLink",
					Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink"),
					Type = typeof(DocumentLink),
					ImplementedInterfaces = new List<String> { "ILinkTableRecord" },
					TableName = "KERNEL.PARENT_DOCUMENTS",
					MapObjectName = "KERNEL.PARENT_DOCUMENTS",
					Comments = "Documents links.",
					FilterProperties = new List<String> { parentDocIDPropertyName, childDocIDPropertyName, linkTypeIDPropertyName },
					DisplayFormat = ValueDisplayFormat,
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					Properties = new List<LinkTablePropertyDescriptor>
					{
						new LinkTablePropertyDescriptor
						{
							// The three key properties mirror the Column attributes: each is
							// required and part of the primary key, and LinkTypeID's default of
							// "1" matches the constructor.
							ID = 0,
							Name = parentDocIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink_ParentDocID"),
							Type = PropertyTypes.Scalar,
							ColumnName = "PARENT_DOC_ID",
							DefaultValue = @"",
							Comments = "Parent document identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = childDocIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink_ChildDocID"),
							Type = PropertyTypes.Scalar,
							ColumnName = "CHILD_DOC_ID",
							DefaultValue = @"",
							Comments = "Child document identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = linkTypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink_LinkTypeID"),
							Type = PropertyTypes.Scalar,
							ColumnName = "LINK_ID",
							DefaultValue = @"1",
							Comments = "Link type identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						}
					},
					
					References = new List<LinkTableReferenceDescriptor>
					{
						new LinkTableReferenceDescriptor
						{
							// The single reference ties LinkTypeID to the associated
							// DocumentLinkType, matching the Association attribute on LinkType.
							ID = 0,
							Name = "LinkType",
							Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink_LinkType"),
							Type = "DocumentLinkType",
							ThisKey = "LinkTypeID",
							Comments = "Link type.",
							GetClassDescriptor = StaticLinkTypeIDDescriptor
						}
					},
				};
				
				return descriptor;
			}
		}
				
		/// <summary>
		/// Exported under the "DescriptorLocator" contract so descriptors can be found by ID
		/// through composition.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(Int64 id)
		{
			switch (id)
			{
				// Builds the same descriptor as StaticClassDescriptor field for field, so a change
				// to one must be copied to the other, or lookups by ID and by type will disagree.
				case 305:
				var descriptor = new LinkTableDescriptor
				{
					ID = 305,
					Name = "DocumentLink",
					Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink"),
					Type = typeof(DocumentLink),
					ImplementedInterfaces = new List<String> { "ILinkTableRecord" },
					TableName = "KERNEL.PARENT_DOCUMENTS",
					MapObjectName = "KERNEL.PARENT_DOCUMENTS",
					Comments = "Documents links.",
					FilterProperties = new List<String> { parentDocIDPropertyName, childDocIDPropertyName, linkTypeIDPropertyName },
					DisplayFormat = ValueDisplayFormat,
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,

					Properties = new List<LinkTablePropertyDescriptor>
					{
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = parentDocIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink_ParentDocID"),
							Type = PropertyTypes.Scalar,
							ColumnName = "PARENT_DOC_ID",
							DefaultValue = @"",
							Comments = "Parent document identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = childDocIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink_ChildDocID"),
							Type = PropertyTypes.Scalar,
							ColumnName = "CHILD_DOC_ID",
							DefaultValue = @"",
							Comments = "Child document identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor
						{
							ID = 0,
							Name = linkTypeIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink_LinkTypeID"),
							Type = PropertyTypes.Scalar,
							ColumnName = "LINK_ID",
							DefaultValue = @"1",
							Comments = "Link type identity.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						}
					},
					
					References = new List<LinkTableReferenceDescriptor>
					{
						new LinkTableReferenceDescriptor
						{
							ID = 0,
							Name = "LinkType",
							Caption = ResourceHelper.GetString(typeof(DocumentLink).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentLink_LinkType"),
							Type = "DocumentLinkType",
							ThisKey = "LinkTypeID",
							Comments = "Link type.",
							GetClassDescriptor = StaticLinkTypeIDDescriptor
						}
					},
				};
				 return descriptor;
				default: break;
			}
			
			// Reached for any ID other than 305.
			return null;
		}
		#endregion

        /// <summary>
        /// Formatted string representation of the DocumentLink.
        /// </summary>
        public override String ToString()
		{
			try
			{
				// Formats the link with ValueDisplayFormat through the FormatWith extension.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch (FormatException ex)
			{
				// A FormatException is written to the trace listeners and turned into a message
				// string, so a bad format does not make ToString throw; other exception types
				// still propagate.
				Trace.WriteLine(ex.ToString());
				return "DocumentLink.DisplayFormat references a property that doesn't exist. " + ex.Message;
			}
		}
    }
}
