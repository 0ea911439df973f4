/*
 * Declares an editable, typed, change-tracked list of link rows that exposes the
 * LinkTableDescriptor describing its structure.
 */
using System.Collections;
using System.ComponentModel;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;

namespace Ultima
{
    public interface ILinkTable : IEditableList, IList, ICollection, IEnumerable, ITypedList, IRevertibleChangeTracking, IChangeTracking
    {
        LinkTableDescriptor LinkTableDescriptor { get; }
    }
}
