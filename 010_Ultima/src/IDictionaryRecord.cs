/*
 * Declares a dictionary record as an editable, change-tracked, serializable and cloneable business
 * entity that also exposes its link tables and dictionary lists keyed by string.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Ultima.EditableObjects;

namespace Ultima
{
    public interface IDictionaryRecord : IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged
    {
        IKeyValueStore<string, ILinkTable> LinkTables { get; }

        IKeyValueStore<string, IDictionaryTable> DictionaryLists { get; }
    }
}
