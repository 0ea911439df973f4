using System;
using System.Collections.Generic;
using System.Linq;

namespace Ultima.Reporting.SqlGenerating
{
    /// <summary>
    /// The FROM clause: a table and/or sub-queries, comma separated. A sub-query is written in
    /// parentheses on its own indented lines, followed by its Alias; e.g. TableName "KERNEL.USERS"
    /// gives "FROM KERNEL.USERS". SqlQuery appends its FromAlias on the same line.
    /// </summary>
    [Serializable]
    public class FromExpression
    {
        public FromExpression()
        {
            InnerQueries = new List<SqlQuery>();
        }

        public string TableName { get; set; }

        /// <summary>
        /// Add sub-queries before assigning the expression to SqlQuery.FromExpression, which then
        /// becomes their parent and gathers their parameters.
        /// </summary>
        public List<SqlQuery> InnerQueries { get; private set; }

        public override string ToString()
        {
            var sources = new List<string>();

            if (!string.IsNullOrWhiteSpace(TableName))
            {
                sources.Add(TableName);
            }

            foreach (var query in InnerQueries)
            {
                var lines = SqlQuery.SplitIntoLines(query.ToString()).Select(line => SqlQuery.GetTabValue() + line);
                var alias = string.IsNullOrWhiteSpace(query.Alias) ? string.Empty : " " + query.Alias;

                sources.Add("(" + Environment.NewLine + string.Join(Environment.NewLine, lines) + Environment.NewLine + ")" + alias);
            }

            return "FROM " + string.Join(", ", sources);
        }
    }
}
