/*
 * Pairs a total column with a filter value and its comparison condition.
 */
using System;

namespace Ultima.Reporting
{
    [Serializable]
    public class TotalFilterCondition
    {
        public TotalColumn Column { get; set; }
        public object FilterValue { get; set; }
        public ValueCondition Condition { get; set; }
    }
}
