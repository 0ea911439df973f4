/*
 * Declares processing of transactions starting from a date and document id. It also declares
 * formatted normal and critical errors tied to a transaction value, and events for saving
 * transactions and calculation errors.
 */
using System;
using Ultima.Totals.Calculation;

namespace Ultima.Totals.Calculation
{
	public interface ITotalCalculator
	{
		void ProcessTransactions(DateTime fromDateTime, long fromDocumentId);

		void AddError(TransactionValue value, string format, params object[] arguments);

		void AddCriticalError(TransactionValue value, string format, params object[] arguments);

		event EventHandler<SaveTransactionsEventArgs> SaveTransactions;

		event EventHandler<SaveCalculationErrorsEventArgs> SaveCalculationErrors;
	}
}
