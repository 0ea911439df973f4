using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ultima.Reporting.SqlGenerating
{
    /// <summary>
    /// One JOIN line; e.g. JoinType "LEFT", TableName "KERNEL.USERS", TableAlias "u" and one ON
    /// condition give "LEFT JOIN KERNEL.USERS u ON u.ID = t.USER_ID". Several ON conditions are
    /// joined with AND.
    /// </summary>
    [Serializable]
    public class JoinExpression
    {
        public JoinExpression()
        {
            OnExpressions = new List<WhereExpression>();
        }

        /// <summary>
        /// INNER, LEFT, RIGHT or FULL; empty gives a plain JOIN.
        /// </summary>
        public string JoinType { get; set; }

        public string TableName { get; set; }

        public string TableAlias { get; set; }

        public List<WhereExpression> OnExpressions { get; private set; }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(JoinType))
            {
                stringBuilder.Append(JoinType + " ");
            }

            stringBuilder.Append("JOIN " + TableName);

            if (!string.IsNullOrWhiteSpace(TableAlias))
            {
                stringBuilder.Append(" " + TableAlias);
            }

            if (OnExpressions.Any())
            {
                stringBuilder.Append(" ON " + string.Join(" AND ", OnExpressions));
            }

            return stringBuilder.ToString();
        }
    }
}
