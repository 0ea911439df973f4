using System;
using System.Collections.Generic;

namespace Ultima.Totals.Calculation
{
	/// <summary>
	/// Описывает интерфейс загрузки транзакций a-value и состояний итога.
	/// [Транзакции a-value в форме документного итога и состояния расчитанных итогов]
	/// </summary>
	public interface ITransactionLoader
	{
		/// <summary>
		/// Идентификатор загружаемого итога.
		/// </summary>
		long TotalID { get; }

		/// <summary>
		/// Загружает проводки на основе которых будет рассчет итога.
		/// </summary>
        IEnumerable<TransactionValue> LoadTransactions(DateTime fromDate, long fromDocId);

		/// <summary>
		/// Загружает состояние итога на указанное время.
		/// </summary>
        IEnumerable<DetailedTransactionValue> LoadTotalState(DateTime limitDate, long limitDocId);
	}
}
