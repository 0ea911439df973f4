/*
 * Declares validation of transaction pairs together with transactions.
 */
namespace Ultima.Totals
{
    public interface ITransactionValidator
	{
		void ValidateTransactions(TransactionPairCollection transactionPairs, TransactionCollection transactions);
	}
	
}
