/*
 * Declares a document entity as an editable, change-tracked, serializable business object. It
 * carries type and subtype IDs, a creator, creation and transaction dates, description and
 * comments, totals list text, a deleted flag and a version, plus table parts keyed by string.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Ultima.EditableObjects;

namespace Ultima
{
    public interface IDocument : IBusinessObject, IEntity, ISerializable, ICloneable, IRevertibleChangeTracking, IChangeTracking, IEditableObject, INotifyPropertyChanging, INotifyPropertyChanged
    {
        long TypeID { get; set; }

        long SubtypeID { get; set; }

        long CreatorID { get; set; }

        DateTime CreationDate { get; set; }

        DateTime TransactionDate { get; set; }

        string Description { get; set; }

        string Comments { get; set; }

        string TotalsList { get; set; }

        bool Deleted { get; set; }

        long Version { get; set; }

        IKeyValueStore<string, ITablePart> TableParts { get; }
    }
}
