using System;
using System.Data.Linq.Mapping;

namespace Ultima.Totals
{
    /// <summary>
    /// A movement of a total made by one document: the coordinates and values of TransactionBase
    /// plus the document, script, date and delta number it was made under.
    /// </summary>
    [Serializable]
    public abstract class TransactionValue : TransactionBase
    {
        [Column(Name = "DOCUMENT_ID", IsPrimaryKey = true)]
        public long DocumentID { get; set; }

        [Column(Name = "DELTA_NO", IsPrimaryKey = true)]
        public long DeltaNo { get; set; }

        [Column(Name = "SCRIPT_ID")]
        public long ScriptID { get; set; }

        [Column(Name = "TRANSACTION_DATE")]
        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// ID of the total of the other half of a double-entry pair.
        /// </summary>
        [Column(Name = "PAIR_TOTAL_ID")]
        public long PairTotalID { get; set; }

        /// <summary>
        /// The base copies the coordinates and values; the movement's own fields are added here.
        /// </summary>
        public override TransactionBase Clone()
        {
            var result = (TransactionValue)base.Clone();

            result.DocumentID = DocumentID;
            result.DeltaNo = DeltaNo;
            result.ScriptID = ScriptID;
            result.TransactionDate = TransactionDate;
            result.PairTotalID = PairTotalID;

            return result;
        }
    }
}
