using System;
using System.Collections.Generic;

namespace Ultima.Totals.Calculation
{
	/// <summary>
	/// Осуществляет расчет одного выбранного итога.
	/// </summary>
	public interface ITotalDriver
	{
		/// <summary>
		/// Идентификатор расчитываемого итога.
		/// </summary>
		long TotalID { get;}

		/// <summary>
		/// Дата ограничения.     
		/// </summary>
		DateTime LimitDateTime { get;}

		/// <summary>
		/// Документ ограничения.
		/// </summary>
		long LimitDocumentID { get;}

		/// <summary>
		/// Подготавливает драйвер к рассчету текущего итога.
		/// </summary>
		/// <param name="transactionProcessor">Интерфейс для взаимодействия с драйвером</param>
		void BeginCalculation(ITotalCalculator transactionProcessor);

		/// <summary>
		/// Освобождает драйвер от расчета текущего итога, подготавливая его к повторному использованию.
		/// </summary>
        void EndCalculation();

		/// <summary>
		/// Сигнализирует о начале обработки новой документной проводки.
		/// </summary>
		/// <param name="transactionDate"></param>
		/// <param name="docId"></param>
		void BeginDocument(DateTime transactionDate, long docId);

		/// <summary>
		/// Сигнализирует об окончании обработки документной проводки.
		/// </summary>
		/// <param name="transactionDate"></param>
		/// <param name="docId"></param>
		void EndDocument(DateTime transactionDate, long docId);

		/// <summary>
		/// Сигнализирует о начале обработки новой проводки.
		/// </summary>
		void BeginTransaction();

		/// <summary>
		/// Сигнализирует об окончании обработки проводки.
		/// </summary>
		void EndTransaction();

		/// <summary>
		/// Загружает начальное состояние итога. Начальное состояние связано с проводкой привнесшей состояние.
		/// </summary>
		/// <param name="loader">Интерфейс для загрузки состояния проводки.</param>
		/// <param name="limitDate">Дата-время ограничения для загружаемых проводок.</param>
		/// <param name="limitDocId">Идентификатор документа-ограничения для загружаемых проводок.</param>
		void LoadTotalState(ITransactionLoader loader, DateTime limitDate, long limitDocId);

		/// <summary>
		/// Добавляет проводку и расчитанное для этой проводки состояние итога.
		/// </summary>
		/// <param name="transaction">Проводка. Сущность уже добавлена в кеш, но еще не сохранена в БД.</param>
		void AddCompleteTransaction(DetailedTransactionValue transaction);

		/// <summary>
		/// Указывает, что текущая транзакция представляет собой более высокий приоритет относительно других проводок.
		/// </summary>
		bool HasHighPriority { get; }

		/// <summary>
		/// Расчитывает список исходящих проводок связанных с текущей входящей проводкой.
		/// </summary>
		/// <param name="incomes">Входящие проводки относительно текущего выходящего значения. В случае транслятора значений поиска это могут быть исходящие проводки.</param>
		/// <returns></returns>
		ICollection<DetailedTransactionValue> CalculateOutcomes(TransactionValue outcome, IEnumerable<TransactionValue> incomes);

		/// <summary>
		/// Расчитывает список входящих проводок связанных с текущей входящей проводкой.
		/// </summary>
		/// <param name="outcomes">Входящие проводки. В случае транслятора значений поиска это могут быть входящие проводки.</param>
		/// <returns></returns>
		ICollection<DetailedTransactionValue> CalculateIncomes(TransactionValue income, IEnumerable<TransactionValue> outcomes);

		/// <summary>
		/// Расчитывает новый набор входящих проводок для текущего итога.
		/// </summary>
		ICollection<DetailedTransactionValue> RecalculateIncomes(IEnumerable<DetailedTransactionValue> incomes, IEnumerable<DetailedTransactionValue> outcomes);

		/// <summary>
		/// Значение балланса
		/// </summary>
		/// <returns></returns>
		decimal DocumentBalance { get; }

		/// <summary>
		/// Имеющиеся расчитанные проводки для данного итога
		/// </summary>
		ICollection<DetailedTransactionValue> DetailedTransactions { get; }
	}
}
