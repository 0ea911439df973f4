/*
 * Declares saving and deleting document transactions, building a report table from a ReportSetup,
 * and running total calculation.
 */
using Ultima.Collections;
using Ultima.Metadata;
using Ultima.Reporting;

namespace Ultima.Totals
{
	public interface ITotalsManager
	{
		void SaveDocumentTransactions(IDList documentList, IDList oldTotalsList, TransactionPairCollection transactionPairs, TransactionCollection transactions);
		void DeleteDocumentTransactions(IDList documentList);
		SlimTable BuildReport(ReportSetup setup);
		void CalculateTotals();
	}
}
