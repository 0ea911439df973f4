/*
 * Minimal generic store exposing only a read-write indexer from key to value.
 */
namespace Ultima.EditableObjects
{
	public interface IKeyValueStore<TKey, TValue> 
	{
		TValue this[TKey index] { get; set; }
	}
}
