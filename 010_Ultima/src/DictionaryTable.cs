using System;
using System.Collections.Generic;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;

namespace Ultima
{
	/// <summary>
	/// Представляет объект хранения данных по одному справочнику.
	/// </summary>
	[Serializable]
	public class DictionaryTable<T> : EditableList<T>, IDictionaryTable
		where T : class, IDictionaryRecord
	{
		/// <summary>
		/// Создание нового экземпляра класса DictionaryTable.
		/// </summary>
		public DictionaryTable()
		{
		}

		/// <summary>
		/// Создание нового экземпляра класса DictionaryTable с записями указанными в коллекции.
		/// </summary>
		public DictionaryTable(IEnumerable<T> records)
			: base(records)
		{

		}

		public DictionaryDescriptor DictionaryDescriptor
		{
			// The descriptor is looked up from the record type on every read rather than stored
			// with the table.
			get { return DictionaryDescriptor.For(typeof (T)); }
		}
	}
}
