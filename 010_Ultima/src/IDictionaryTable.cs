/*
 * Declares an editable, typed, change-tracked list of dictionary rows that exposes the
 * DictionaryDescriptor describing its structure.
 */
using System.Collections;
using System.ComponentModel;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;

namespace Ultima
{
    public interface IDictionaryTable : IEditableList, IList, ICollection, IEnumerable, ITypedList, IRevertibleChangeTracking, IChangeTracking
    {
        DictionaryDescriptor DictionaryDescriptor { get; }
    }
}
