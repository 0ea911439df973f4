/*
 * Carries the data of one transaction save for a total: its id, the old and new limit dates and
 * ids, and the detailed transactions. Every value is fixed in the constructor and can only be read
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ultima.CacheMgmt.Items;
using Ultima.Orders;
using System.Data.SqlClient;
using Ultima.ReportSchema;

namespace Ultima.Totals.Calculation
{
    public class SaveTransactionsEventArgs : EventArgs
    {
        public SaveTransactionsEventArgs(long totalId, DateTime oldLimitDate, long oldLimitId,
                                         DateTime newLimitDate, long newLimitId, IEnumerable<DetailedTransactionValue> transactions)
        {
            TotalID = totalId;

            OldLimitDate = oldLimitDate;
            OldLimitID = oldLimitId;

            NewLimitDate = newLimitDate;
            NewLimitID = newLimitId;

            // Copies the sequence into an array now, so later changes to the source collection are
            // not seen. A null sequence makes ToArray throw ArgumentNullException.
            Transactions = transactions.ToArray();
        }

        public long TotalID
        {
            get;
            private set;
        }

        public DateTime OldLimitDate
        {
            get;
            private set;
        }

        public long OldLimitID
        {
            get;
            private set;
        }

        public DateTime NewLimitDate
        {
            get;
            private set;
        }

        public long NewLimitID
        {
            get;
            private set;
        }

        /// <summary>
        /// The array is created by the constructor. Its elements are the same objects the caller
        /// passed in.
        /// </summary>
        public DetailedTransactionValue[] Transactions
        {
            get;
            private set;
        }
    }
}
