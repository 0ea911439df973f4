using System;
using System.Collections.Generic;

using Ultima.ClassDescriptors;
using Ultima.EditableObjects;

namespace Ultima
{
	/// <summary>
	/// Представляет объект хранения данных по одной таблице связей.
	/// </summary>
	[Serializable]
	public class LinkTable<T> : EditableList<T>, ILinkTable
		where T : class, ILinkTableRecord
	{
		public LinkTable()
		{
		}

		public LinkTable(IEnumerable<T> records)
			: base(records)
		{
		}

		public LinkTableDescriptor LinkTableDescriptor
		{
			// Looked up from the record type on every read, as DictionaryTable does.
			get { return LinkTableDescriptor.For(typeof(T)); }
		}
	}
}
