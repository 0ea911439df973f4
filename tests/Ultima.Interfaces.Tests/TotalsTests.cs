/*
 * Tests the double-entry transaction values, using a Stock total whose descriptor marks Store and
 * Qty as operational. Values come from Stock.Of. The first test pairs them under a shared
 * TransactionInitializer and checks that both sides receive the document fields. It also checks
 * that a pair accepts only operational values that cancel. The second test checks that a clone
 * keeps its movement fields, and that a value with a null coordinate can be neither initialized
 * nor read.
 */
using System;
using Ultima.ClassDescriptors;
using Ultima.Exceptions;
using Ultima.Totals;
using Xunit;

namespace Ultima.Interfaces.Tests
{
    public class TotalsTests
    {
        /// <summary>
        /// A double-entry total: stock moves between stores, Store and Qty are operational.
        /// </summary>
        public class Stock : TransactionValue
        {
            /// <summary>
            /// A new descriptor is built on every read. The tests depend on ID 42, which comes back
            /// as PairTotalID, and on Store and Qty being operational, which the printed form marks
            /// with "oper".
            /// </summary>
            public static IClassDescriptor StaticClassDescriptor => new TotalDescriptor
            {
                ID = 42,
                Name = "Stock",
                IsDoubleEntry = true,
                TransactionType = typeof(Stock),
                Dimensions = { new TotalDimensionDescriptor { Name = "Store", IsOperational = true }, new TotalDimensionDescriptor { Name = "Item" } },
                Variables = { new TotalVariableDescriptor { Name = "Qty", IsOperational = true } },
            };

            /// <summary>
            /// Item is always 5, so two values made here differ only in Store and Qty.
            /// </summary>
            public static Stock Of(long store, decimal qty)
            {
                var value = new Stock();
                value.SetCoordinate("Store", store);
                value.SetCoordinate("Item", 5);
                value.SetValue("Qty", qty);
                return value;
            }
        }

        [Fact]
        public void DoubleEntryPairTakesOppositeValuesOnly()
        {
            var pairs = new TransactionPairCollection();
            var date = new DateTime(2020, 3, 1);
            var outcome = Stock.Of(1, -10);
            var income = Stock.Of(2, 10);
            // Every pair added inside this using block takes DocumentID and TransactionDate from
            // the initializer, and the asserts below check them on opposite sides of the pair.
            using (pairs.SetTransactionInitializer(new TransactionInitializer { DocumentID = 9, ScriptID = 3, TransactionDate = date }))
                pairs.Add(outcome, income);
            // DeltaNo is set on the pair after it was added and still reaches both values: the
            // outcome side reads it back negated, as -7.
            pairs[0].DeltaNo = 7;

            Assert.Equal(9, income.DocumentID);
            Assert.Equal(date, outcome.TransactionDate);
            Assert.Equal(42, income.PairTotalID);
            Assert.Equal(-7, outcome.DeltaNo);
            Assert.Equal("Stock -> Stock", pairs[0].ToString());

            // Qty -10 against 9 does not cancel, so it is refused. With no initializer the
            // document number in the message is 0.
            var refused = Assert.Throws<UltimaException>(() => new TransactionPair(Stock.Of(1, -10), Stock.Of(2, 9)));
            Assert.Equal("Document 0 generates bad transactions.", refused.Message);
            // Two incomes with the same sign are refused too. A plain TransactionCollection also
            // throws when a single double-entry value is added to it alone.
            Assert.Throws<UltimaException>(() => new TransactionPair(Stock.Of(1, 10), Stock.Of(2, 10)));
            Assert.Throws<UltimaException>(() => new TransactionCollection { Stock.Of(1, 10) });
        }

        [Fact]
        public void CloneKeepsTheMovementAndAnIncompleteRegisterIsRefused()
        {
            var value = Stock.Of(1, 4);
            value.DocumentID = 9;
            value.DeltaNo = 2;
            value.PairTotalID = 42;
            // The clone is taken before Qty changes to 5, so the clone still reads 4 and shares no
            // values with the original.
            var clone = (TransactionValue)value.Clone();
            value.SetValue("Qty", 5);

            Assert.Equal(new object[] { 9L, 2L, 42L, 4m }, new object[] { clone.DocumentID, clone.DeltaNo, clone.PairTotalID, clone.GetValue("Qty") });
            Assert.Equal("Stock(oper dim Store: 1, dim Item: 5; oper var Qty: 4)", clone.ToString());

            var incomplete = Stock.Of(1, 4);
            // With Store set to null, initializing the value throws and reading the coordinate
            // throws, instead of returning a default.
            incomplete.SetCoordinateNull("Store");
            Assert.Throws<UltimaException>(() => new TransactionInitializer { DocumentID = 9 }.Initialize(incomplete));
            Assert.Throws<UltimaException>(() => incomplete.GetCoordinate("Store"));
        }
    }
}
