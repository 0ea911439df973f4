// ReSharper disable CheckNamespace

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using Ultima.Toolbox;

using Ultima.ClassDescriptors;

namespace Ultima.Totals
{
    /// <summary>
    /// A balance of a total. Cloning and equality are left to the base class, and completeness is
    /// decided by IsRegisterComplete alone.
    /// </summary>
    [Serializable]
    
    public abstract class BalanceValue : TransactionBase, IEquatable<BalanceValue>
    {
        /// <summary>
        /// Hides the base Clone with a typed version; the cast throws InvalidCastException if
        /// base.Clone returns an object that is not a BalanceValue.
        /// </summary>
        public new BalanceValue Clone()
        {
            return (BalanceValue)base.Clone();
        }

        public bool Equals(BalanceValue other)
        {
            return base.Equals(other);
        }

        public override bool IsComplete
        {
            get { return this.IsRegisterComplete; }
        }

        /// <summary>
        /// The text is the total's name followed by "Balance", so a total named Stock gives
        /// "StockBalance(...)" with the register text inside the parentheses.
        /// </summary>
        public override string ToString()
        {
            var descriptors = TotalDescriptor;
            return String.Format("{0}Balance({1})", descriptors.Name, this.GetToStringText(true));
        }
    }

    /// <summary>
    /// A transaction row that adds a sub-number and a lot number. Clone, equality, ordering and the
    /// two Create methods all take these fields into account on top of the base transaction.
    /// </summary>
    [Serializable]
    
    public abstract class DetailedTransactionValue : TransactionValue, IEquatable<DetailedTransactionValue>, IComparable<DetailedTransactionValue>
    {
        /// <summary>
        /// Mapped as a primary key column, so rows that share the base key are told apart by this
        /// sub-number.
        /// </summary>
        [Column(Name = "DELTA_SUB_NO", IsPrimaryKey = true)]
        public long DeltaSubNo { get; set; }

        [Column(Name = "LOT_NO")]
        public decimal LotNo { get; set; }

        /// <summary>
        /// The two fields declared here are set explicitly on the copy, so the clone carries them
        /// however base.Clone copies state.
        /// </summary>
        public new DetailedTransactionValue Clone()
        {
            var result = (DetailedTransactionValue)base.Clone();

            result.DeltaSubNo = this.DeltaSubNo;
            result.LotNo = this.LotNo;

            return result;
        }

        /// <summary>
        /// The cheap local fields are compared first, and base.Equals runs only when both already
        /// match; a null argument returns false.
        /// </summary>
        public bool Equals(DetailedTransactionValue other)
        {
            if (other == null || this.DeltaSubNo != other.DeltaSubNo || this.LotNo != other.LotNo)
                return false;

            return base.Equals(other);
        }

        /// <summary>
        /// Orders by the base comparison first, then DeltaSubNo, then LotNo; with equal base
        /// values, sub-numbers 1 and 2 give a negative result whatever the lots are.
        /// </summary>
        public int CompareTo(DetailedTransactionValue other)
        {
            var result = base.CompareTo(other);

            if (result != 0)
                return result;

            result = this.DeltaSubNo.CompareTo(other.DeltaSubNo);

            if (result != 0)
                return result;

            return this.LotNo.CompareTo(other.LotNo);
        }

        /// <summary>
        /// The result is typed TransactionValue, which has no DeltaSubNo or LotNo, so only the
        /// document, date, delta, script and pair fields are copied onto it.
        /// </summary>
        public override TransactionValue CreateTransactionValue()
        {
            var result = base.CreateTransactionValue();

            result.DocumentID = DocumentID;
            result.TransactionDate = TransactionDate;
            result.DeltaNo = DeltaNo;
            result.ScriptID = ScriptID;
            result.PairTotalID = PairTotalID;

            return result;
        }

        /// <summary>
        /// Unlike CreateTransactionValue, this copy also keeps DeltaSubNo and LotNo, so it keeps
        /// the full detailed key.
        /// </summary>
        public override DetailedTransactionValue CreateDetailedTransactionValue()
        {
            var result = base.CreateDetailedTransactionValue();

            result.DocumentID = DocumentID;
            result.TransactionDate = TransactionDate;
            result.DeltaNo = DeltaNo;
            result.DeltaSubNo = DeltaSubNo;
            result.ScriptID = ScriptID;
            result.PairTotalID = PairTotalID;
            result.LotNo = LotNo;

            return result;
        }
    }

    /// <summary>
    /// Holds single-entry transactions only. Every insert or replacement passes through
    /// InitializeTransaction, which rejects double-entry totals and then applies the current
    /// initializer.
    /// </summary>
    public class TransactionCollection : Collection<TransactionValue>, IEquatable<TransactionCollection>
    {
        public TransactionCollection()
        {
		}

        /// <summary>
        /// A null sequence yields an empty collection, because AddRange ignores null.
        /// </summary>
        public TransactionCollection(IEnumerable<TransactionValue> movements)
        {
            AddRange(movements);
        }

        /// <summary>
        /// Each item goes through Add and so through InsertItem. If an item throws partway through,
        /// the items before it stay in the collection.
        /// </summary>
        public void AddRange(IEnumerable<TransactionValue> movements)
        {
            if (movements != null)
            {
                foreach (var movement in movements)
                    Add(movement);
            }
        }

        /// <summary>
        /// Collection&lt;T&gt;.Add and Insert both route here, so validation runs before the item
        /// is stored and a rejected item never enters the list.
        /// </summary>
        protected override void InsertItem(int index, TransactionValue item)
        {
            InitializeTransaction(item);
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Assigning through the indexer routes here, so a replacement is checked just like an
        /// insert.
        /// </summary>
        protected override void SetItem(int index, TransactionValue item)
        {
            InitializeTransaction(item);
            base.SetItem(index, item);
        }

        /// <summary>
        /// Double-entry totals must go into TransactionPairCollection as pairs; here they raise an
        /// UltimaException that wraps an ArgumentException naming the total.
        /// </summary>
        private void InitializeTransaction(TransactionValue transaction)
        {
            if (transaction.TotalDescriptor.IsDoubleEntry)
            {
                throw new Exceptions.UltimaException(
                    Interfaces.Properties.Strings.Transactions.DocumentGeneratesBadTransactions(transaction.DocumentID),
                    new ArgumentException(transaction.TotalDescriptor.Name + " total is double-entry. Add it to the transactionPairs collection instead."));
            }

            // With no initializer set, items are stored unchanged.
            if (Initializer != null)
                Initializer.Initialize(transaction);
        }

        /// <summary>
        /// Changed only through SetTransactionInitializer; it is consulted at insert time, so items
        /// already stored are not re-initialized when it changes.
        /// </summary>
        private TransactionInitializer Initializer { get; set; }

        /// <summary>
        /// Swaps in a new initializer and returns a Disposable that restores the previous one.
        /// Nested uses therefore unwind in order: disposing the inner scope brings back the outer
        /// initializer.
        /// </summary>
        public IDisposable SetTransactionInitializer(TransactionInitializer initializer)
        {
            var oldInitializer = Initializer;
            Initializer = initializer;
            return new Disposable(() => Initializer = oldInitializer);
        }

        /// <summary>
        /// Order-sensitive: the Count check is followed by Zip pairing items by index, so [A, B]
        /// and [B, A] are not equal.
        /// </summary>
        public bool Equals(TransactionCollection other)
        {
            if (other == null || other.Count != this.Count)
                return false;

            return this.Zip(other, (current, another) => new { current, another }).All(r => r.current.Equals(r.another));
        }
    }

    /// <summary>
    /// Links an outcome and an income transaction on double-entry totals. The constructor
    /// cross-links their pair total IDs and checks that shared variables mirror each other; DeltaNo
    /// keeps the two deltas opposite.
    /// </summary>
    public class TransactionPair : IEquatable<TransactionPair>
    {
        public TransactionPair(TransactionValue outcomeValue, TransactionValue incomeValue)
        {
            Guard.NotNull(() => incomeValue);
            Guard.NotNull(() => outcomeValue);

            // A single instance cannot be both sides, since its PairTotalID would be overwritten
            // and each value would be checked against its own negation.
            if (ReferenceEquals(incomeValue, outcomeValue))
            {
                throw new Exceptions.UltimaException(
                    Interfaces.Properties.Strings.Transactions.DocumentGeneratesBadTransactions(incomeValue.DocumentID),
                    new ArgumentException("incomeValue and outcomeValue must be different instances."));
            }

            // Both sides must be double-entry; single-entry totals belong in
            // TransactionCollection. Each failure message names which argument was wrong.
            if (!incomeValue.TotalDescriptor.IsDoubleEntry)
            {
                throw new Exceptions.UltimaException(
                    Interfaces.Properties.Strings.Transactions.DocumentGeneratesBadTransactions(incomeValue.DocumentID),
                    new ArgumentException(String.Format(
                        "{0} total ({1}) is not double-entry. Add it to transactions collection instead.",
                        incomeValue.TotalDescriptor.Name, "incomeValue")));
            }

            if (!outcomeValue.TotalDescriptor.IsDoubleEntry)
            {
                throw new Exceptions.UltimaException(
                    Interfaces.Properties.Strings.Transactions.DocumentGeneratesBadTransactions(incomeValue.DocumentID),
                    new ArgumentException(String.Format(
                        "{0} total ({1}) is not double-entry. Add it to transactions collection instead.",
                        outcomeValue.TotalDescriptor.Name, "outcomeValue")));
            }

            IncomeValue = incomeValue;
            OutcomeValue = outcomeValue;

            // Each side records the other side's total; with the outcome on total 5 and the income
            // on total 7, income.PairTotalID becomes 5 and outcome.PairTotalID becomes 7.
            IncomeValue.PairTotalID = OutcomeValue.TotalDescriptor.ID;
            OutcomeValue.PairTotalID = IncomeValue.TotalDescriptor.ID;

            // Runs after the PairTotalID assignments, so if validation throws, both transactions
            // have already been modified.
            ValidateVariableValues();
        }

        /// <summary>
        /// Checks only variables that both totals define, going by the income total's list. Both
        /// null passes, one null throws, and otherwise income must equal minus outcome: 10 and -10
        /// pass, 10 and 10 throw, 0 and 0 pass. Public so it can be rerun after values change.
        /// </summary>
        public void ValidateVariableValues()
        {
            foreach (var varName in IncomeValue.TotalDescriptor.Variables.Select(v => v.Name))
        	{
                if (!OutcomeValue.TotalDescriptor.Variables.Any(v => v.Name == varName))
                    continue;

                if (IncomeValue.IsValueNull(varName) && OutcomeValue.IsValueNull(varName))
                    // Оба значения null.
                    continue;

                // At this point exactly one side is null.
                if (IncomeValue.IsValueNull(varName) != OutcomeValue.IsValueNull(varName))
                {
                    throw new Exceptions.UltimaException(
                        Interfaces.Properties.Strings.Transactions.DocumentGeneratesBadTransactions(IncomeValue.DocumentID),
                        new InvalidOperationException(varName + " variable should be either null or non-null on both transactions."));
                }
                
                var incomeValue = IncomeValue.GetValue(varName);
        		var outcomeValue = OutcomeValue.GetValue(varName);

                if (incomeValue != -outcomeValue)
                {
                    throw new Exceptions.UltimaException(
                        Interfaces.Properties.Strings.Transactions.DocumentGeneratesBadTransactions(IncomeValue.DocumentID),
                        new InvalidOperationException(varName + " variable in paired transactions should have same absolute values but opposite signs."));
                }
        	}
        }

        public TransactionValue IncomeValue { get; private set; }

        public TransactionValue OutcomeValue { get; private set; }

        /// <summary>
        /// Reads only the income side. Setting 3 stores 3 on the income and -3 on the outcome.
        /// </summary>
        public long DeltaNo
        {
            get
            {
                return IncomeValue.DeltaNo;
            }
            set
            {
                IncomeValue.DeltaNo = value;
                OutcomeValue.DeltaNo = -value;
            }
        }

        /// <summary>
        /// Compares income with income and outcome with outcome, so a pair with its sides swapped
        /// is not equal; a null argument returns false.
        /// </summary>
        public bool Equals(TransactionPair other)
        {
            return other != null &&
                   IncomeValue.Equals(other.IncomeValue) &&
                   OutcomeValue.Equals(other.OutcomeValue);
        }

        
        #region ToString
        /// <summary>
        /// The outcome total is written before the income total, matching the constructor's
        /// argument order.
        /// </summary>
        public override string ToString()
        {
            return "{OutcomeValue.TotalDescriptor.Name} -> {IncomeValue.TotalDescriptor.Name}".FormatWith(this);
        } 

        #endregion
    }

    /// <summary>
    /// Holds transaction pairs. Checks on double entry and variable values happen in the
    /// TransactionPair constructor, while this collection only applies the current initializer to
    /// both sides of every inserted or replaced pair.
    /// </summary>
    public class TransactionPairCollection : Collection<TransactionPair>, IEquatable<TransactionPairCollection>
    {
        /// <summary>
        /// Initializes both transactions before the pair is built, so the constructor validates
        /// initialized values. Add then reaches InsertItem, which initializes them again, so this
        /// overload runs the initializer twice on each transaction.
        /// </summary>
        public void Add(TransactionValue outcomeValue, TransactionValue incomeValue)
        {
            InitializeTransactions(outcomeValue, incomeValue);
            Add(new TransactionPair(outcomeValue, incomeValue));
        }

        /// <summary>
        /// Null is ignored; each pair goes through Add and InsertItem, and pairs added before a
        /// throwing one remain.
        /// </summary>
        public void AddRange(IEnumerable<TransactionPair> transactionPairs)
        {
            if (transactionPairs != null)
            {
                foreach (var transactionPair in transactionPairs)
                    Add(transactionPair);
            }
        }

        /// <summary>
        /// Collection&lt;T&gt;.Add and Insert route here, so the initializer runs before the pair
        /// is stored.
        /// </summary>
        protected override void InsertItem(int index, TransactionPair item)
        {
            InitializeTransactionPair(item);
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Indexer replacements are initialized the same way as inserts.
        /// </summary>
        protected override void SetItem(int index, TransactionPair item)
        {
            InitializeTransactionPair(item);
            base.SetItem(index, item);
        }

        /// <summary>
        /// Rechecks every stored pair in order and stops at the first one that throws.
        /// </summary>
        public void ValidateVariableValues()
        {
            foreach (var transactionPair in this)
            {
                transactionPair.ValidateVariableValues();
            }
        }

        /// <summary>
        /// Initializes in argument order, which from Add means the outcome first and then the
        /// income.
        /// </summary>
        private void InitializeTransactions(params TransactionValue[] transactions)
        {
            if (Initializer != null)
            {
                foreach (var transaction in transactions)
                    Initializer.Initialize(transaction);
            }
        }

        /// <summary>
        /// Here the income side is initialized before the outcome side.
        /// </summary>
        private void InitializeTransactionPair(TransactionPair transactionPair)
        {
            if (Initializer != null)
            {
                Initializer.Initialize(transactionPair.IncomeValue);
                Initializer.Initialize(transactionPair.OutcomeValue);
            }
        }

        private TransactionInitializer Initializer { get; set; }

        /// <summary>
        /// Works like the method in TransactionCollection: each collection keeps its own
        /// initializer, and the returned Disposable restores the previous one.
        /// </summary>
        public IDisposable SetTransactionInitializer(TransactionInitializer initializer)
        {
            var oldInitializer = Initializer;
            Initializer = initializer;
            return new Disposable(() => Initializer = oldInitializer);
        }

        #region IEquatable<TransactionPairCollection> Members

        /// <summary>
        /// Order-sensitive, like TransactionCollection.Equals: pairs are matched by index after the
        /// counts agree.
        /// </summary>
        public bool Equals(TransactionPairCollection other)
        {
            if (other == null || other.Count != this.Count)
                return false;

            return this.Zip(other, (current, another) => new { current, another }).All(r => r.current.Equals(r.another));
        }

        #endregion
    }
}
