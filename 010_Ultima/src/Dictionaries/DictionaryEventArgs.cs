using System;
using System.Collections.Generic;

using Ultima.Collections;

namespace Ultima.Dictionaries
{
	/// <summary>
	/// Args of the events that report saved or deleted dictionary records.
	/// </summary>
	[Serializable]
	public class DictionaryEventArgs : EventArgs
	{
		public DictionaryEventArgs(Type dictionaryType, params long[] records)
		{
			DictionaryType = dictionaryType;
			Records = new IDList(records);
		}

		/// <summary>
		/// Type of the dictionary whose records changed.
		/// </summary>
		public Type DictionaryType { get; private set; }

		/// <summary>
		/// IDs of the changed records.
		/// </summary>
		public IDList Records { get; private set; }
	}
}
