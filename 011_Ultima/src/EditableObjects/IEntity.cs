/*
 * Contract for an entity described by a class descriptor, with change tracking, edit transactions,
 * change notifications, cloning, serialization, saved and initialized flags, and property access
 * by name.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Ultima.ClassDescriptors;
using Ultima.Scripting;

namespace Ultima.EditableObjects
{
	public interface IEntity : ISerializable, ICloneable, IRevertibleChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged
	{
		IClassDescriptor ClassDescriptor { get; }
		bool Saved { get; set; }
		bool Initialized { get; set; }
		object this[string propertyName] { get; set; }
		bool IsPropertyChanged(string propertyName);
	}
}
