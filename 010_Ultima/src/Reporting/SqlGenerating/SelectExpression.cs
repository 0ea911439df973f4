/*
 * Renders one SELECT or GROUP BY item as SQL text: an optional function call wraps the
 * alias-qualified column, extra function arguments follow the column, and a quoted column alias
 * can be appended. SqlQuery calls ToString() for the select list and ToString(false) for GROUP BY,
 * where aliases are not allowed.
 */
using System;
using System.Linq;
using System.Text;

namespace Ultima.Reporting.SqlGenerating
{
    [Serializable]
    public class SelectExpression
    {
        public string TableAlias { get; set; }
        public string Column { get; set; }
        public string ColumnAlias { get; set; }
        public string Function { get; set; }
        public string FunctionParams { get; set; }

        public bool IsVirtualColumn { get; set; }


        /// <summary>
        /// Output has the form Function(TableAlias.Column, FunctionParams) "ColumnAlias". For
        /// example, Function "SUM", TableAlias "t", Column "Amount", FunctionParams empty and
        /// ColumnAlias "Total" give SUM(t.Amount) "Total".
        /// </summary>
        public string ToString(bool includeColumnAlias)
        {
            StringBuilder stringBuilder = new StringBuilder();

            bool hasFunction = !string.IsNullOrWhiteSpace(Function);

            if (hasFunction)
            {
                stringBuilder.AppendFormat("{0}(", Function);
            }

            if (!string.IsNullOrWhiteSpace(TableAlias))
            {
                stringBuilder.AppendFormat("{0}.", TableAlias);
            }

            // The column text may span several lines. It is rejoined with Environment.NewLine and
            // gets no trailing line break, so a following ", params" or ")" stays on the last
            // line.
            string[] colLines = SqlQuery.SplitIntoLines(Column);

            for (int i = 0; i < colLines.Length; i++)
            {
                string line = colLines[i];
                if (i == colLines.Length - 1)
                {
                    stringBuilder.Append(line);
                }
                else
                {
                    stringBuilder.AppendLine(line);
                }
            }


            if (hasFunction)
            {
                if (!string.IsNullOrWhiteSpace(FunctionParams))
                {
                    stringBuilder.Append(", " + FunctionParams);
                }

                stringBuilder.Append(")");
            }

            // The alias is double-quoted and only written when requested and not blank.
            if (includeColumnAlias && !string.IsNullOrWhiteSpace(ColumnAlias))
            {
                stringBuilder.AppendFormat(" \"{0}\"", ColumnAlias);
            }

            return stringBuilder.ToString();
        }

        public override string ToString()
        {
            return ToString(true);
        }

    }
}
