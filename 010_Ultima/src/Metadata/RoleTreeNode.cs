/*
 * Represents one row of the KERNEL.ROLE_TREE link table, which pairs a parent role ID with an
 * immediate child role ID; together the two IDs form the composite primary key. Each key is stored
 * in an EditableValue<long>, and change tracking, edit transactions and serialization are all
 * delegated to those two objects. The typed setters, and Accept/RejectChanges, raise
 * PropertyChanging before a change and PropertyChanged after it. The ParentRole and ChildRole
 * references are plain fields linked to the keys only through LINQ to SQL association attributes.
 * A MEF-exported static property and an ID-based locator each build the same class metadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Reflection;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;
using Ultima.Metadata;

namespace Ultima.Metadata
{
	/// <summary>
	/// Role tree node (parent — immediate child).
	/// </summary>
	[Serializable]
	[Table(Name = "KERNEL.ROLE_TREE")]
	[LocalizedDisplayName(typeof(RoleTreeNode), "Ultima.Metadata.Classes.Resources", "RoleTreeNode")]
	public class RoleTreeNode : ILinkTableRecord, Ultima.EditableObjects.IEntity, System.Runtime.Serialization.ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged, IEquatable<RoleTreeNode>
	{
		// ReSharper disable once InconsistentNaming
		private const string parentIDPropertyName = "ParentID";
		// ReSharper disable once InconsistentNaming
		private const string childIDPropertyName = "ChildID";
		
		/// <summary>
		/// Format string for ToString(). Example usage: ?string str = roleTreeNode.ToString(RoleTreeNode.ValueDisplayFormat) .
		/// </summary>
		public const string ValueDisplayFormat = "";

		/// <summary>
		/// The event-args objects are created once and shared by every instance, so raising an
		/// event allocates nothing; their property names come from the same constants used by the
		/// indexer and the descriptors.
		/// </summary>
		static PropertyChangingEventArgs parentIDPropertyChangingArgs = new PropertyChangingEventArgs(parentIDPropertyName);
		static PropertyChangedEventArgs parentIDPropertyChangedArgs = new PropertyChangedEventArgs(parentIDPropertyName);
		static PropertyChangingEventArgs childIDPropertyChangingArgs = new PropertyChangingEventArgs(childIDPropertyName);
		static PropertyChangedEventArgs childIDPropertyChangedArgs = new PropertyChangedEventArgs(childIDPropertyName);
		/// <summary>
		/// A null property name follows the INotifyPropertyChanged convention for "all properties
		/// changed". Accept/RejectChanges use these args because they can alter both keys at once.
		/// </summary>
		static PropertyChangingEventArgs allPropertiesChangingArgs = new PropertyChangingEventArgs(null);
		static PropertyChangedEventArgs allPropertiesChangedArgs = new PropertyChangedEventArgs(null);

		/// <summary>
		/// These two holders are the only state that IsChanged, Equals, GetHashCode, the edit
		/// methods and the indexer look at.
		/// </summary>
		EditableValue<long> parentIDValue;
		EditableValue<long> childIDValue;

		/// <summary>
		/// These flags are never touched by change tracking or Accept/RejectChanges. Only their
		/// accessors and serialization (keys "S" and "I") read or write them.
		/// </summary>
		bool saved;
		bool initialized;

		/// <summary>
		/// Parent role ID.
		/// </summary>
		[Column(Name = "PARENT_ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(RoleTreeNode), "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ParentID")]
		[Browsable(true)]
		public long ParentID
		{
			get
			{
				return parentIDValue.Value;
			}
			set
			{
				// When the assigned value equals the current one, no events are raised at all.
				// When it differs, the Changing event fires before the store and the Changed event
				// fires after it.
				if (parentIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(parentIDPropertyChangingArgs);
					parentIDValue.Value = value;
					OnPropertyChanged(parentIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// Child role ID.
		/// </summary>
		[Column(Name = "CHILD_ID", CanBeNull = false, IsPrimaryKey = true)]
		[LocalizedDisplayName(typeof(RoleTreeNode), "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ChildID")]
		[Browsable(true)]
		public long ChildID
		{
			get
			{
				return childIDValue.Value;
			}
			set
			{
				if (childIDValue.NotEqualsTo(value))
				{
					OnPropertyChanging(childIDPropertyChangingArgs);
					childIDValue.Value = value;
					OnPropertyChanged(childIDPropertyChangedArgs);
				}
			}
		}

		/// <summary>
		/// This reference and ParentID are not kept in step. Setting one never updates the other,
		/// and neither setter raises events or affects IsChanged.
		/// </summary>
		Role parentRole;

		/// <summary>
		/// Parent role.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = parentIDPropertyName, OtherKey = "ID")]
		[LocalizedDisplayName(typeof(RoleTreeNode), "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ParentRole")]
		public Role ParentRole 
		{
			get => parentRole;
			set => parentRole = value;
		}
		
		Role childRole;

		/// <summary>
		/// Child role.
		/// </summary>
		[Association(IsForeignKey = true, ThisKey = childIDPropertyName, OtherKey = "ID")]
		[LocalizedDisplayName(typeof(RoleTreeNode), "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ChildRole")]
		public Role ChildRole 
		{
			get => childRole;
			set => childRole = value;
		}
		
		/// <summary>
		/// Tells if the property is changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsParentIDChanged
		{
			get
			{
				// The answer comes entirely from the holder, so it is reset by whatever
				// AcceptChanges and RejectChanges on the holder do.
				return parentIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Tells if the property is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsChildIDChanged
		{
			get
			{
				return childIDValue.IsChanged;
			}
		}

		/// <summary>
		/// Initializes a new instance of the RoleTreeNode class.
		/// </summary>
		public RoleTreeNode()
		{
			// The -1 starting value for each key matches the DefaultValue "-1" that both
			// descriptors declare for these columns.
			parentIDValue = new EditableValue<long>(-1);
			childIDValue = new EditableValue<long>(-1);
		}
		
		/// <summary>
		/// Creates a copy of the specified object.
		/// </summary>
		/// <param name="other">The instance to copy.</param>
		public RoleTreeNode(RoleTreeNode other): this()
		{
			if(other != null)
			{
				// These replace the -1 values that this() just set. If other is null, both keys stay -1.
				// Saved, Initialized, the two Role references and event handlers are never copied.
				parentIDValue = new EditableValue<long>(other.parentIDValue);
				childIDValue = new EditableValue<long>(other.childIDValue);
			}
		}

		/// <summary>
		/// Initializes a new instance of the RoleTreeNode class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected RoleTreeNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The keys read here must match GetObjectData exactly: "S", "I", "ParentRole" and
			// "ChildRole".
			saved = info.GetBoolean("S");
			initialized = info.GetBoolean("I");
			// Both holders read from the same SerializationInfo, distinguished only by the
			// additional context object: 0 for the parent key and 1 for the child key.
			// GetObjectData passes the same numbers, so the two places must stay paired.
			parentIDValue = new EditableValue<long>(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
			childIDValue = new EditableValue<long>(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
			// The role references are restored directly into the fields through the auto-style
			// setters, so no events fire during deserialization.
			ParentRole = (Role) info.GetValue("ParentRole", typeof(Role));
			ChildRole = (Role) info.GetValue("ChildRole", typeof(Role));
		}
		
		/// <summary>
		/// Returns serialization information for this RoleTreeNode.
		/// </summary>
		/// <param name="info">The object to be populated with serialization information.</param>
		/// <param name="context">The destination context of the serialization.</param>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("S", saved);
			info.AddValue("I", initialized);
			// The additional context object 0 or 1 tells the two holders apart inside the shared
			// info. If these numbers were swapped here but not in the deserialization constructor,
			// the parent and child keys would come back exchanged.
			parentIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 0));
			childIDValue.GetObjectData(info, new System.Runtime.Serialization.StreamingContext(context.State, 1));
			info.AddValue("ParentRole", ParentRole);
			info.AddValue("ChildRole", ChildRole);
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		object ICloneable.Clone()
		{
			// Cloning goes through the copy constructor, so the clone gets copies of both key
			// holders but not Saved, the Initialized flag, the role references or the event
			// subscribers.
			return new RoleTreeNode(this);
		}

		/// <summary>
		/// Discards all changes made after the previous call to AcceptChanges or after reading the object from the database.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RejectChanges()
		{
			// When nothing has changed, no events fire. Otherwise listeners get a single
			// all-properties Changing/Changed pair around both holder resets, not one pair per
			// key.
			if(IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				
				parentIDValue.RejectChanges();
				childIDValue.RejectChanges();
				
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Sets IsChanged flag to false without saving the object to the database.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AcceptChanges()
		{
			// This mirrors RejectChanges: both holders are committed between one all-properties
			// Changing event and one Changed event, and only when something has changed.
			if(IsChanged)
			{
				OnPropertyChanging(allPropertiesChangingArgs);
				
				parentIDValue.AcceptChanges();
				childIDValue.AcceptChanges();
				
				OnPropertyChanged(allPropertiesChangedArgs);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the property has been changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool IsChanged
		{
			get
			{
				// The non-short-circuit | evaluates both holders; the result is true if either key
				// differs from its accepted state.
				return parentIDValue.IsChanged | childIDValue.IsChanged;
			}
		}
		
		/// <summary>
		/// Starts editing the object's properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginEdit()
		{
			// The edit methods pass straight through to the holders and raise no property events,
			// unlike the typed setters and Accept/RejectChanges.
			parentIDValue.BeginEdit();
			childIDValue.BeginEdit();
		}
		
		/// <summary>
		/// Discards all changes made to the properties, resets the editing process.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void CancelEdit()
		{
			parentIDValue.CancelEdit();
			childIDValue.CancelEdit();
		}
		
		/// <summary>
		/// Saves all properties' changes and resets the editing process.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndEdit()
		{
			parentIDValue.EndEdit();
			childIDValue.EndEdit();
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		private void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// Each event is raised only when at least one handler is attached. This is the single
			// path the setters and Accept/RejectChanges use to notify listeners.
			if(PropertyChanged != null)
				PropertyChanged(this, args);
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		private void OnPropertyChanging(PropertyChangingEventArgs args)
		{
			if(PropertyChanging != null)
				PropertyChanging(this, args);
		}

		/// <summary>
		/// Gets or sets a value indicating whether entity is saved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool Saved { get { return saved; } set { saved = value; } }
		
		/// <summary>
		/// This flag is reachable only through an IEntity reference, because the property is an
		/// explicit interface implementation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		bool Ultima.EditableObjects.IEntity.Initialized { get { return initialized; } set { initialized = value; } }
		
		/// <summary>
		/// Gets or sets the property value.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Property value.</returns>
		public object this [ string propertyName ] 
		{
			get { return GetPropertyValue(propertyName); }
			set { SetPropertyValue(propertyName, value); }
		}
		
		/// <summary>
		/// Tells if the property is changed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>true if property value is changed, otherwise false.</returns>
		public bool IsPropertyChanged(string propertyName)
		{
			// Matching is exact and case-sensitive against "ParentID" and "ChildID". Any other
			// name, including null, throws ArgumentOutOfRangeException.
			switch(propertyName)
			{
				case parentIDPropertyName: return IsParentIDChanged;
				case childIDPropertyName: return IsChildIDChanged;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private object GetPropertyValue(string propertyName)
		{
			switch(propertyName)
			{
				// The long is boxed into the returned object, so callers receive a boxed Int64.
				case parentIDPropertyName: return parentIDValue.Value;
				case childIDPropertyName: return childIDValue.Value;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		private void SetPropertyValue(string propertyName, object value)
		{
			switch(propertyName)
			{
				// This path writes the holders directly, so unlike the typed setters it raises
				// neither PropertyChanging nor PropertyChanged and always assigns. The unboxing
				// cast needs a boxed long exactly: a boxed int throws InvalidCastException and
				// null throws NullReferenceException.
				case parentIDPropertyName: parentIDValue.Value = (long)value; break;
				case childIDPropertyName: childIDValue.Value = (long)value; break;
				default: throw new ArgumentOutOfRangeException("propertyName");
			}
		}

		#region IEquatable<RoleTreeNode>
		
		public override bool Equals(object other)
		{
			// A non-RoleTreeNode argument becomes null through the as-cast, so the typed overload
			// returns false for it.
			return Equals(other as RoleTreeNode);
		}
		
		public bool Equals(RoleTreeNode other)
		{
			if(other == null)
				return false;
			
			// Equality compares only the two key holders; Saved, Initialized and the role
			// references play no part.
			if(!other.parentIDValue.Equals(parentIDValue)) return false;
			if(!other.childIDValue.Equals(childIDValue)) return false;

			return true;
		}
		
		public override int GetHashCode()
		{
			// The hash XORs a fixed constant with both holders' hashes. It uses the same two
			// fields that Equals compares, which keeps the two consistent.
			return 19088743 ^ parentIDValue.GetHashCode() ^ childIDValue.GetHashCode();
		}
		
		#endregion
		
		#region Descriptors
		
		/// <summary>
		/// Gets class descriptor for this instance's type.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IClassDescriptor ClassDescriptor
		{
			// Every read builds a fresh descriptor, because the static property creates a new
			// object on each call.
			get { return StaticClassDescriptor; }
		}
		
		/// <summary>Gets static class descriptor for current type.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Composition.Export("AllDescriptors")]
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				// This block's contents are repeated in GetDescriptorByID for ID 321, so any
				// change to the table, columns or references here has to be made in both places.
				LinkTableDescriptor descriptor = new LinkTableDescriptor()
				{
					ID = 321,
					Name = typeof(RoleTreeNode).Name,
					Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode"),
					Type = typeof(RoleTreeNode),
					ImplementedInterfaces = new List<string>() {"ILinkTableRecord"},
					TableName = "KERNEL.ROLE_TREE",
					MapObjectName = "KERNEL.ROLE_TREE",
					Comments = @"Role tree node (parent — immediate child).",
					FilterProperties = new List<string>(){ parentIDPropertyName, childIDPropertyName },
					DisplayFormat = ValueDisplayFormat,
					IsKernel = true,
					IconName = null,
					LargeIconName = null,
					Icon = null,
					LargeIcon = null,
					Properties = new List<LinkTablePropertyDescriptor>()
					{
						new LinkTablePropertyDescriptor() 
						{ 
							// Both column descriptors carry ID 0, so they are told apart by Name
							// and ColumnName.
							ID = 0,
							Name = parentIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ParentID"),
							Type = PropertyTypes.Int64,
							ColumnName = "PARENT_ID",
							DefaultValue = "-1",
							Comments = @"Parent role ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						},
						new LinkTablePropertyDescriptor() 
						{ 
							ID = 0,
							Name = childIDPropertyName,
							Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ChildID"),
							Type = PropertyTypes.Int64,
							ColumnName = "CHILD_ID",
							DefaultValue = "-1",
							Comments = @"Child role ID.",
							StringSize = 0,
							IsRequired = true,
							IsPrimaryKey = true
						}
					},
					References = new List<LinkTableReferenceDescriptor>()
					{
						new LinkTableReferenceDescriptor()
						{
							// Each reference resolves the Role descriptor lazily through a
							// delegate, so Role's metadata is built only when the delegate is
							// called.
							ID = 0,
							Name = "ParentRole",
							Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ParentRole"),
							Type = "Role",
							ThisKey = RoleTreeNode.parentIDPropertyName,
							Comments = @"Parent role.",
							GetClassDescriptor = delegate { return Role.StaticClassDescriptor; }
						},
						new LinkTableReferenceDescriptor()
						{
							ID = 0,
							Name = "ChildRole",
							Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ChildRole"),
							Type = "Role",
							ThisKey = RoleTreeNode.childIDPropertyName,
							Comments = @"Child role.",
							GetClassDescriptor = delegate { return Role.StaticClassDescriptor; }
						}
					}
				};
				return descriptor;
			}
		}
		
		[System.ComponentModel.Composition.Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			// The locator answers only for 321, the ID the static descriptor also uses; every
			// other ID returns null, so a caller can go on to another exported locator.
			switch(id)
			{
				case 321:
					// The Name here is a literal string, while the static property uses
					// typeof(RoleTreeNode).Name. The two must be kept equal by hand.
					return new Ultima.ClassDescriptors.LinkTableDescriptor()
					{
						ID = 321,
						Name = "RoleTreeNode",
						Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode"),
						Type = typeof(RoleTreeNode),
						ImplementedInterfaces = new List<string>() {"ILinkTableRecord"},
						TableName = "KERNEL.ROLE_TREE",
						MapObjectName = "KERNEL.ROLE_TREE",
						Comments = @"Role tree node (parent — immediate child).",
						FilterProperties = new List<string>(){ parentIDPropertyName, childIDPropertyName },
						DisplayFormat = ValueDisplayFormat,
						IsKernel = true,
						IconName = null,
						LargeIconName = null,
						Icon = null,
						LargeIcon = null,
						Properties = new List<LinkTablePropertyDescriptor>()
						{
							new LinkTablePropertyDescriptor() 
							{ 
								ID = 0,
								Name = parentIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ParentID"),
								Type = PropertyTypes.Int64,
								ColumnName = "PARENT_ID",
								DefaultValue = "-1",
								Comments = @"Parent role ID.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							},
							new LinkTablePropertyDescriptor() 
							{ 
								ID = 0,
								Name = childIDPropertyName,
								Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ChildID"),
								Type = PropertyTypes.Int64,
								ColumnName = "CHILD_ID",
								DefaultValue = "-1",
								Comments = @"Child role ID.",
								StringSize = 0,
								IsRequired = true,
								IsPrimaryKey = true
							}
						},
						References = new List<LinkTableReferenceDescriptor>()
						{
							new LinkTableReferenceDescriptor()
							{
								ID = 0,
								Name = "ParentRole",
								Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ParentRole"),
								Type = "Role",
								ThisKey = RoleTreeNode.parentIDPropertyName,
								Comments = @"Parent role.",
								GetClassDescriptor = delegate { return Role.StaticClassDescriptor; }
							},
							new LinkTableReferenceDescriptor()
							{
								ID = 0,
								Name = "ChildRole",
								Caption = ResourceHelper.GetString(typeof(RoleTreeNode).Assembly, "Ultima.Metadata.Classes.Resources", "RoleTreeNode_ChildRole"),
								Type = "Role",
								ThisKey = RoleTreeNode.childIDPropertyName,
								Comments = @"Child role.",
								GetClassDescriptor = delegate { return Role.StaticClassDescriptor; }
							}
						}
					};
				// Returning null rather than throwing signals "not this class" for an unknown ID.
				default: return null;
			}
		}
		
		#endregion
		
		public override string ToString()
		{
			try
			{
				// ValueDisplayFormat is passed to the FormatWith extension with this instance as
				// the value source.
				return ValueDisplayFormat.FormatWith(this);
			}
			catch(FormatException fxe)
			{
				// A FormatException is written to the trace output and turned into an explanatory
				// string, so ToString never throws it.
				System.Diagnostics.Trace.WriteLine(fxe.ToString());
				return "RoleTreeNode.DisplayFormat references a property that doesn't exist. " + fxe.Message;
			}
		}
		
		
	}
}
