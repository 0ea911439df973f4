using System;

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
    }

    /// <summary>
    /// What a totals report shows.
    /// </summary>
    [Serializable]
    public class ReportSetup
    {
    }
}
