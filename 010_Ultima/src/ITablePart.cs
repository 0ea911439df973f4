/*
 * Declares a document's table part as an editable, typed, change-tracked list tied to a document
 * ID, with an entry ID, a descriptor and AddNew for creating records.
 */
using System.Collections;
using System.ComponentModel;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;

namespace Ultima
{
    public interface ITablePart : IEditableList, IList, ICollection, IEnumerable, ITypedList, IRevertibleChangeTracking, IChangeTracking
    {
        long DocumentID { get; set; }

        long TablePartEntryID { get; }

        TablePartDescriptor TablePartDescriptor { get; }

        ITablePartRecord AddNew();
    }
}
