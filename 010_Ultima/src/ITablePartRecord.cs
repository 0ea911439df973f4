using Ultima.EditableObjects;

namespace Ultima
{
    /// <summary>
    /// A row of a document's table part, tied to its document and to the table part entry.
    /// </summary>
    public interface ITablePartRecord : IBusinessObject
    {
        long DocumentID { get; set; }

        long TablePartEntryID { get; set; }
    }
}
