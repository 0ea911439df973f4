/*
 * Builds SqlQuery objects and compares their rendered text and parameters with exact expected
 * strings. A subquery is placed in a FROM as an indented block in parentheses and shares one
 * parameter collection with its outer query. United queries are joined by UNION ALL, and a query
 * already united into another is refused.
 */
using System;
using System.Linq;
using Ultima.Collections;
using Ultima.Reporting;
using Ultima.Reporting.SqlGenerating;
using Xunit;

namespace Ultima.Interfaces.Tests
{
    public class QueryTests
    {
        [Fact]
        public void QueryRendersItsClausesAndSharesParametersWithSubQueries()
        {
            var inner = new SqlQuery { Alias = "d", FromExpression = new FromExpression { TableName = "KERNEL.DOCUMENTS" } };
            inner.SelectColumnExpressions.Add(new SelectExpression { Column = "ID" });
            // The value 10 becomes :vParam1 in the shared parameters.
            inner.AddWhereExpression(null, "TYPE_ID", ValueCondition.Equals, 10L);

            // An inner query renders as an indented block in parentheses, followed by its alias.
            var query = new SqlQuery { FromExpression = new FromExpression { InnerQueries = { inner } } };
            query.SelectColumnExpressions.Add(new SelectExpression { Function = "COUNT", TableAlias = "d", Column = "ID", ColumnAlias = "Total" });
            query.JoinExpressions.Add(new JoinExpression { JoinType = "LEFT", TableName = "KERNEL.USERS", TableAlias = "u", OnExpressions = { new WhereExpression { LeftExpresion = "u.ID", Condition = "=", RightExpression = "d.CREATOR_ID" } } });
            // The 10 reuses :vParam1 and the 7 gets :vParam2, so three values need two parameters,
            // asserted below as 7 then 10.
            query.AddWhereExpression("u", "ID", ValueCondition.InList, new IDList(10, 7));
            // Renders with no parameter; the expected text keeps the trailing space.
            query.AddWhereExpression("u", "DELETED", ValueCondition.IsNull);
            // ColumnAlias is not rendered in GROUP BY.
            query.GroupByExpressions.Add(new SelectExpression { TableAlias = "u", Column = "NAME", ColumnAlias = "Name" });

            Assert.Equal(string.Join(Environment.NewLine,
                "SELECT COUNT(d.ID) \"Total\"",
                "FROM (",
                "    SELECT ID",
                "    FROM KERNEL.DOCUMENTS",
                "    WHERE TYPE_ID = :vParam1",
                ") d",
                "    LEFT JOIN KERNEL.USERS u ON u.ID = d.CREATOR_ID",
                "WHERE u.ID in (:vParam1, :vParam2)",
                "    AND u.DELETED IS NULL ",
                "GROUP BY u.NAME"), query.ToString());
            Assert.Equal(new object[] { 7L, 10L }, query.Parameters.Select(p => p.Value));
            // Equal collections show the outer query and the subquery hold the same parameters.
            Assert.Equal(query.Parameters, inner.Parameters);
        }

        [Fact]
        public void MultiLineColumnKeepsEveryLineBreakButTheLast()
        {
            var nl = Environment.NewLine;
            // The line breaks inside the column are kept as given in the rendered function call.
            Assert.Equal("MAX(a" + nl + "b" + nl + "a) \"X\"", new SelectExpression { Function = "MAX", Column = "a" + nl + "b" + nl + "a", ColumnAlias = "X" }.ToString());
        }

        [Fact]
        public void UnitedQueriesAreJoinedAndAQueryWithAParentIsRefused()
        {
            var union = new SqlQuery();
            var first = new SqlQuery { FromExpression = new FromExpression { TableName = "A" } };
            first.SelectColumnExpressions.Add(new SelectExpression { Column = "ID" });
            union.AddUnitedQuery(first);
            var second = new SqlQuery { FromExpression = new FromExpression { TableName = "B" } };
            second.SelectColumnExpressions.Add(new SelectExpression { Column = "ID" });
            union.AddUnitedQuery(second);
            // The parts are separated by a blank line, UNION ALL and another blank line; the union
            // query renders no clauses of its own.
            Assert.Equal(string.Join(Environment.NewLine, "SELECT ID", "FROM A", "", "UNION ALL", "", "SELECT ID", "FROM B"), union.ToString());

            var other = new SqlQuery();
            // first already belongs to union, so adding it again throws, and the assertion after
            // it shows nothing was added.
            Assert.Throws<InvalidOperationException>(() => other.AddUnitedQuery(first));
            Assert.Empty(other.UnitedQueries);
        }
    }
}
