/*
 * Exposes a supplied getter and setter delegate pair as an indexer: reading a key calls the
 * getter, and assigning a key calls the setter with the key and value.
 */
using System;
using Ultima.Toolbox;

namespace Ultima.EditableObjects
{
	public class KeyValueStore<TKey, TValue> : IKeyValueStore<TKey, TValue>
	{
		public KeyValueStore(Func<TKey, TValue> getter, Action<TKey, TValue> setter)
		{
			Getter = getter.NotNull(() => getter);
			Setter = setter.NotNull(() => setter);
		}

		private Func<TKey, TValue> Getter { get; set; }
		private Action<TKey, TValue> Setter { get; set; }

		public TValue this[TKey index]
		{
			get
			{
				return Getter(index);
			}
			set
			{
				Setter(index, value);
			}
		}
	}
}
