/*
 * A typed, revertible, change-tracked list that exposes its added and deleted items and a switch
 * for list change events.
 */
using System.Collections;
using System.ComponentModel;

namespace Ultima.EditableObjects
{
	public interface IEditableList : IList, ITypedList, IRevertibleChangeTracking, IChangeTracking
	{
		IList AddedItems { get; }
		IList DeletedItems { get; }
		bool RaiseListChangedEvents { get; set; }
	}
}
