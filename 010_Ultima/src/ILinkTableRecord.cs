using Ultima.EditableObjects;

namespace Ultima
{
    /// <summary>
    /// A row of a link table. Many link rows have no ID of their own, so this extends IEntity
    /// rather than IBusinessObject; their columns are read through the IEntity indexer.
    /// </summary>
    public interface ILinkTableRecord : IEntity
    {
    }
}
