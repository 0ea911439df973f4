using System;
using System.Collections.Generic;

namespace Ultima.Reporting
{
    /// <summary>
    /// Comparison of a column with a value; the SQL operator comes from SqlQuery.
    /// </summary>
    public enum ValueCondition
    {
        Equals,
        Greater,
        GreaterOrEquals,
        Less,
        LessOrEquals,
        InList,
        NotInList,
        IsNull,
        IsNotNull
    }

    /// <summary>
    /// A column of a totals report.
    /// </summary>
    [Serializable]
    public class TotalColumn
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// What a totals report shows: its columns and the filters on them.
    /// </summary>
    [Serializable]
    public class ReportSetup
    {
        public ReportSetup()
        {
            Columns = new List<TotalColumn>();
            Filters = new List<TotalFilterCondition>();
        }

        public List<TotalColumn> Columns { get; private set; }
        public List<TotalFilterCondition> Filters { get; private set; }
    }
}
