/*
 * Renders one ORDER BY item as optional alias, column and optional direction text. For example,
 * TableAlias "t", Column "Name" and OrderExpresion "DESC" give "t.Name DESC".
 */
using System;
using System.Linq;
using System.Text;

namespace Ultima.Reporting.SqlGenerating
{
    [Serializable]
    public class OrderExpression
    {
        public string TableAlias { get; set; }
        public string Column { get; set; }

        public string OrderExpresion { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            // A blank alias is skipped, so the column is written without a prefix.
            if (!string.IsNullOrWhiteSpace(TableAlias))
            {
                stringBuilder.AppendFormat("{0}.", TableAlias);
            }

            stringBuilder.Append(Column);

            if (!string.IsNullOrWhiteSpace(OrderExpresion))
            {
                stringBuilder.Append(" " + OrderExpresion);
            }

            return stringBuilder.ToString();
        }
    }
}
