using System;
using System.Linq;

using Zyan.Communication;
using Zyan.Communication.Delegates;

using Ultima.Collections;

namespace Ultima.Dictionaries
{
	/// <summary>
	/// Представлет фильтр для события <see cref="DictionaryEventArgs"/>.
	/// </summary>
	[Serializable]
	public class DictionaryEventFilter : EventFilterBase<DictionaryEventArgs>
	{
		private Type m_dictionaryType;
		private IDList m_records;

		/// <summary>
		/// Инициализирует новый экземпляр класса DictionaryEventFilter для указанного типа справочника и записей.
		/// </summary>
		/// <param name="dictionaryType">Тип контролируемого справочника.</param>
		/// <param name="records">Перечень идентификаторов записей, которые контролируются или <c>null</c>, если контролируются все записи.</param>
		public DictionaryEventFilter(Type dictionaryType, params long[] records)
		{
			DictionaryType = dictionaryType;
			// A null or empty array leaves Records null, which makes the filter pass every record
			// of the dictionary type.
			if (records != null && records.Length > 0)
				Records = records.ToIDList();
		}

		/// <summary>
		/// Возвращает тип справочника, который контролируется фильтром.
		/// </summary>
		public Type DictionaryType
		{
			get { return m_dictionaryType; }
			private set { m_dictionaryType = value; }
		}

		/// <summary>
		/// Возвращает перечень идентификаторов записей, которые контролируются фильтром или <c>null</c>, если
		/// контролируются все записи.
		/// </summary>
		public IDList Records
		{
			get { return m_records; }
			private set { m_records = value; }
		}

		/// <summary>
		/// Определяет разрешено ли событие.
		/// </summary>
		/// <param name="sender">Источник события.</param>
		/// <param name="args">Аругменты события.</param>
		protected override bool AllowInvocation(object sender, DictionaryEventArgs args)
		{
			// Types are compared exactly, so an event for a derived dictionary type does not pass
			// a filter for its base type.
			if (args.DictionaryType != DictionaryType)
				return false;

			if (IDList.IsNullOrEmpty(Records))
				return true;

			// A filter limited to specific records rejects events that carry no record IDs.
			if (IDList.IsNullOrEmpty(args.Records))
				return false;

			// One shared ID is enough: filter {1, 2} passes an event for {2, 5}.
			return args.Records.Any(id => Records.Contains(id));
		}
	}
}
