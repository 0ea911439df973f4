/*
 * Builds SQL SELECT text from lists of select, join, where, group-by, having and order
 * expressions, and collects the bind parameters that its conditions refer to. Queries form a tree:
 * subqueries taken from FromExpression.InnerQueries and queries added by AddUnitedQuery get this
 * query as ParentQuery. Parameter lookup and name allocation go through the root, so a name is
 * unique across the whole tree. Callers fill the public lists, add conditions with
 * AddWhereExpression or SetParameterValue, and then read ToString or QueryValue. The text and the
 * parameter list are rebuilt on every read.
 */
using Ultima.Collections;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Ultima.Reporting.SqlGenerating
{
    [Serializable]
    public class SqlQuery
    {

        /// <summary>
        /// Width in spaces of one indent step, used for continuation lines of SELECT, JOIN, WHERE
        /// and HAVING.
        /// </summary>
        private const int TabSize = 4;

        /// <summary>
        /// Holds only the parameters this query created. Parameters merges them with the parameters
        /// of every inner query, starting from the root.
        /// </summary>
        private List<IDataParameter> parameters;

        /// <summary>
        /// Queries combined with UNION ALL. While this list is non-empty, ToString renders only
        /// these queries and ignores this query's own clauses.
        /// </summary>
        private List<SqlQuery> unitedQueries;

        private FromExpression fromExpression;


        public static string GetTabValue()
        {
            return new string(Enumerable.Repeat(' ', TabSize).ToArray());
        }

        /// <summary>
        /// Splits only on Environment.NewLine and keeps empty entries, so joining the parts with
        /// Environment.NewLine gives back the original text.
        /// </summary>
        public static string[] SplitIntoLines(string value)
        {
            return value.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }



        public string Alias { get; set; }

        public SqlQuery ParentQuery { get; private set; }


        /// <summary>
        /// Follows ParentQuery links up to the query that has no parent, or returns this query if
        /// it has none.
        /// </summary>
        private SqlQuery RootQuery
        {
            get
            {
                if (ParentQuery == null)
                {
                    return this;
                }

                SqlQuery parentQuery = ParentQuery;

                while (parentQuery.ParentQuery != null)
                {
                    parentQuery = parentQuery.ParentQuery;
                }

                return parentQuery;
            }
        }

        /// <summary>
        /// Every list starts empty, so the rendering helpers can test them with Any() without null
        /// checks.
        /// </summary>
        public SqlQuery()
        {
            this.unitedQueries = new List<SqlQuery>();

            this.SelectColumnExpressions = new List<SelectExpression>();


            this.JoinExpressions = new List<JoinExpression>();
            this.WhereExpressions = new List<WhereExpression>();

            this.GroupByExpressions = new List<SelectExpression>();
            this.HavingExpressions = new List<WhereExpression>();

            this.OrderByExpressions = new List<OrderExpression>();

            this.parameters = new List<IDataParameter>();
        }


        public List<SelectExpression> SelectColumnExpressions { get; private set; }

        

        public bool NewLineForEachSelectExpression { get; set; }


        public string FromAlias { get; set; }

        public FromExpression FromExpression
        {
            get
            {
                return fromExpression;
            }
            // Inner queries are linked only when the expression is assigned. Queries added to the
            // expression afterwards do not get this query as their parent.
            set
            {
                fromExpression = value;

                if (fromExpression != null && fromExpression.InnerQueries != null)
                {
                    fromExpression.InnerQueries.ForEach(q => q.ParentQuery = this);
                }
            }
        }

        public List<JoinExpression> JoinExpressions { get; private set; }


        public List<WhereExpression> WhereExpressions { get; private set; }

        /// <summary>
        /// Adds a condition whose right side is the placeholder ":paramName", and registers that
        /// name with a null value or resets an existing one to null. The real value must be
        /// supplied later through SetParameterValue. For example, ("t", "Id", Equals, "id") gives
        /// t.Id = :id. IsNull and IsNotNull throw here, because GetValueConditionExpression has no
        /// case for them.
        /// </summary>
        public void AddWhereExpression(string leftAlias, string leftColumnName, ValueCondition condition, string paramName)
        {
            string whereExpr = leftColumnName;

            if (!string.IsNullOrWhiteSpace(leftAlias))
            {
                whereExpr = leftAlias + "." + whereExpr;
            }

            this.WhereExpressions.Add(new WhereExpression
            {
                LeftExpresion = whereExpr,
                Condition = this.GetValueConditionExpression(condition),
                RightExpression = ":" + paramName
            });

            this.SetParameterValue(paramName, null);
        }

        /// <summary>
        /// Creates parameters from the given value. IsNull and IsNotNull produce "col IS NULL" or
        /// "col IS NOT NULL" with no right side and ignore paramValue. For other conditions, a null
        /// paramValue leaves the right side empty.
        /// </summary>
        public void AddWhereExpression(string leftAlias, string leftColumnName, ValueCondition condition, object paramValue = null)
        {
            string whereExpr = leftColumnName;

            if (!string.IsNullOrWhiteSpace(leftAlias))
            {
                whereExpr = leftAlias + "." + whereExpr;
            }

            // Skips GetValueConditionExpression for the null checks, because it would throw for
            // them.
            string conditionExpr = condition == ValueCondition.IsNull || condition == ValueCondition.IsNotNull ? null : this.GetValueConditionExpression(condition);

            if (condition == ValueCondition.IsNull || condition == ValueCondition.IsNotNull)
            {
                conditionExpr = (condition == ValueCondition.IsNull) ? "IS NULL" : "IS NOT NULL";
            
                this.WhereExpressions.Add(new WhereExpression
                {
                    LeftExpresion = whereExpr,
                    Condition = conditionExpr
                });

            }
            else
            {
                string rightExpr = string.Empty;

                if (paramValue != null)
                {
                    if (paramValue is IDList)
                    {
                        IDList paramIdList = paramValue as IDList;

                        // A list of more than three ids is written as its own text inside
                        // parentheses. A list of up to three ids gets one parameter per id: for
                        // example, ids 5 and 7 with no existing parameters give "(:vParam1,
                        // :vParam2)".
                        if (paramIdList.Count > 3)
                        {
                            rightExpr = string.Format("({0})", paramIdList);
                        }
                        else
                        {
                            List<string> paramList = new List<string>();
                            paramIdList.ForEach(
                                delegate(long id)
                                {
                                    string paramName = this.AddParameter(id);
                                    paramList.Add(":" + paramName);
                                }
                            );

                            rightExpr = string.Format("({0})", string.Join(", ", paramList));
                        }
                    }
                    else
                    {
                        // Any other value becomes a single placeholder, such as ":vParam1".
                        string paramName = this.AddParameter(paramValue);
                        rightExpr = ":" + paramName;
                    }
                    
                }

                this.WhereExpressions.Add(new WhereExpression
                {
                    LeftExpresion = whereExpr,
                    Condition = conditionExpr,
                    RightExpression = rightExpr
                });
            }
        }

        /// <summary>
        /// If any parameter in the tree already holds an equal value (compared with object.Equals),
        /// its name is reused, so repeated values share one placeholder. Otherwise the name is
        /// "vParam" plus the lowest unused number starting at 1: with vParam1 and vParam3 present,
        /// the new name is vParam2. The new SqlParameter goes into this query's own list even when
        /// this query is not the root.
        /// </summary>
        private string AddParameter(object paramValue)
        {
            IDataParameter existsParam = this.Parameters.FirstOrDefault(p => object.Equals(p.Value, paramValue));

            if (existsParam != null)
            {
                return existsParam.ParameterName;
            }
            else
            {
                string baseParamName = "vParam";
                int counter = 1;

                while (Parameters.Any(p => p.ParameterName == baseParamName + counter))
                {
                    counter++;
                }

                string paramName = baseParamName + counter;

                this.parameters.Add(new SqlParameter(paramName, paramValue));

                return paramName;
            }
        }


        public List<SelectExpression> GroupByExpressions { get; private set; }

        /// <summary>
        /// When set, GetGroupByExpression wraps the column list in ROLLUP(...).
        /// </summary>
        public bool IsRollupGroupBy { get; set; }

        /// <summary>
        /// Written after GROUP BY and joined with AND, in the same way as the WHERE conditions.
        /// </summary>
        public List<WhereExpression> HavingExpressions { get; private set; }


        public List<OrderExpression> OrderByExpressions { get; private set; }


        public IEnumerable<SqlQuery> UnitedQueries
        {
            get
            {
                return this.unitedQueries;
            }
        }

        /// <summary>
        /// A query can have only one parent, so adding one that already has a parent throws
        /// InvalidOperationException. As soon as one united query exists, ToString outputs only the
        /// union.
        /// </summary>
        public void AddUnitedQuery(SqlQuery query)
        {
            if (query.ParentQuery != null)
            {
                throw new InvalidOperationException();
            }

            this.unitedQueries.Add(query);
            query.ParentQuery = this;
        }

        /// <summary>
        /// Always read from the root, so every query in the tree sees the same full list, built
        /// fresh on each access.
        /// </summary>
        public IEnumerable<IDataParameter> Parameters
        {
            get
            {
                return this.RootQuery.InnerParameters;
            }
        }

        /// <summary>
        /// Updates the parameter with this name anywhere in the tree, or adds a new SqlParameter to
        /// this query's own list. SingleOrDefault throws InvalidOperationException if two queries
        /// in the tree hold the same name.
        /// </summary>
        public void SetParameterValue(string paramName, object paramValue)
        {
            IDataParameter existsParam = this.Parameters.SingleOrDefault(p => p.ParameterName == paramName);

            if (existsParam == null)
            {
                existsParam = new SqlParameter(paramName, paramValue);
                this.parameters.Add(existsParam);
            }

            existsParam.Value = paramValue;
        }

        /// <summary>
        /// Lists this query's own parameters first, then recursively those of the united queries,
        /// then those of the FROM subqueries.
        /// </summary>
        private IEnumerable<IDataParameter> InnerParameters
        {
            get
            {
                List<IDataParameter> result = new List<IDataParameter>(this.parameters);

                this.InnerQueries.ForEach(q => result.AddRange(q.InnerParameters));

                return result;
            }
        }



        /// <summary>
        /// Clauses come in SQL order: SELECT, FROM, JOIN, WHERE, GROUP BY, HAVING, ORDER BY. Each
        /// starts on its own line, and empty clauses are left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            if (this.unitedQueries.Any())
            {
                // Puts a blank line before and after UNION ALL. Each united query is rendered by
                // its own ToString, so nested unions and subqueries render recursively.
                string unionString = string.Format("{0}{0}{1}{0}{0}", Environment.NewLine, "UNION ALL");

                return string.Join<SqlQuery>(unionString, this.unitedQueries);    
            }
            else
            {
                stringBuilder.AppendLine(this.GetSelectExpression());


                // FromExpression renders through its own ToString, and a null expression appends
                // nothing. The alias follows on the same line.
                stringBuilder.Append(this.FromExpression);
                stringBuilder.AppendLine(string.IsNullOrWhiteSpace(this.FromAlias) ? string.Empty : " " + FromAlias);

                string joinExpr = this.GetJoinExpressions();

                if (!string.IsNullOrWhiteSpace(joinExpr))
                {
                    stringBuilder.AppendLine(joinExpr);
                }

                
                string filterExpr = this.GetFilterExpressions();

                if (!string.IsNullOrWhiteSpace(filterExpr))
                {
                    stringBuilder.AppendLine(filterExpr);
                }

                if (this.GroupByExpressions.Any())
                {
                    stringBuilder.AppendLine(this.GetGroupByExpression());
                }

                if (this.HavingExpressions.Any())
                {
                    stringBuilder.AppendLine(this.GetHavingExpressions());
                }

                if (this.OrderByExpressions.Any())
                {
                    stringBuilder.AppendLine(this.GetOrderByExpression());
                }

                // Trim removes the line break left by the last AppendLine.
                return stringBuilder.ToString().Trim();
            }
        }

        /// <summary>
        /// Rebuilt from the current state on every read, with no caching.
        /// </summary>
        public string QueryValue
        {
            get
            {
                return this.ToString();
            }
        }

        /// <summary>
        /// The united queries come first, then the subqueries of the FROM expression. Only the
        /// direct children are listed; InnerParameters recurses through them.
        /// </summary>
        private IEnumerable<SqlQuery> InnerQueries
        {
            get
            {
                IEnumerable<SqlQuery> result = unitedQueries;

                if (this.FromExpression != null)
                {
                    result = result.Concat(this.FromExpression.InnerQueries);
                }

                return result;
            }
        }

        /// <summary>
        /// In multi-line mode, each expression's text is split into lines, and every line is
        /// indented by one tab value. For example, "a.x" and "b.y" give "SELECT", "    a.x,", "
        /// b.y".
        /// </summary>
        private string GetSelectExpression()
        {
            StringBuilder result = new StringBuilder();

            if (this.NewLineForEachSelectExpression)
            {
                result.Append("SELECT" + Environment.NewLine + GetTabValue());

                var allSelectColumnLines = this.SelectColumnExpressions.Select(e => SplitIntoLines(e.ToString()));

                List<string> selectLines = new List<string>();

                allSelectColumnLines.ForEach(
                    delegate(string[] se)
                    {
                        // The comma goes on the last line of the previous expression, so an
                        // expression that spans several lines stays intact.
                        if (selectLines.Count > 0)
                        {
                            selectLines[selectLines.Count - 1] += ",";
                        }

                        selectLines.AddRange(se);
                    }
                );

                result.Append(string.Join(Environment.NewLine + GetTabValue(), selectLines));
            }
            else
            {
                result.Append("SELECT " + string.Join(", ", this.SelectColumnExpressions.Select(e => e.ToString())));
            }

            return result.ToString();

        }

        /// <summary>
        /// Uses ToString(false) so that column aliases are left out. For example, two columns with
        /// rollup give GROUP BY ROLLUP(t.A, t.B).
        /// </summary>
        private string GetGroupByExpression()
        {
            StringBuilder result = new StringBuilder();

            SelectExpression[] groupByColumns = GroupByExpressions.ToArray();

            result.Append("GROUP BY ");

            if (this.IsRollupGroupBy)
            {
                result.Append("ROLLUP(");
            }

            result.Append(string.Join(", ", groupByColumns.Select(e => e.ToString(false))));

            if (this.IsRollupGroupBy)
            {
                result.Append(")");
            }
            
            return result.ToString();
        }

        private string GetOrderByExpression()
        {
            StringBuilder result = new StringBuilder();

            OrderExpression[] orderByColumns = OrderByExpressions.ToArray();

            result.Append("ORDER BY " + string.Join(", ", orderByColumns.Select(e => e.ToString())));


            return result.ToString();
        }

        


        /// <summary>
        /// Each join is indented by one tab value and put on its own line, using JoinExpression's
        /// own text.
        /// </summary>
        private string GetJoinExpressions()
        {
            if (!this.JoinExpressions.Any())
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();
            result.Append(GetTabValue());
            result.Append(string.Join<JoinExpression>(Environment.NewLine + GetTabValue(), this.JoinExpressions));

            return result.ToString();
        }

        /// <summary>
        /// Conditions are combined only with AND, each on a new indented line: for example, "WHERE
        /// t.A = :vParam1" followed by "    AND t.B IS NULL".
        /// </summary>
        private string GetFilterExpressions()
        {
            if (!this.WhereExpressions.Any())
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();

            result.Append("WHERE ");
            result.Append(string.Join<WhereExpression>(Environment.NewLine + GetTabValue() + "AND ", this.WhereExpressions));

            return result.ToString();
        }

        private string GetHavingExpressions()
        {
            if (!HavingExpressions.Any())
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();

            result.Append("HAVING ");
            result.Append(string.Join<WhereExpression>(Environment.NewLine + GetTabValue() + "AND ", this.HavingExpressions));

            return result.ToString();
        }



        /// <summary>
        /// Values not listed here, including IsNull and IsNotNull, throw InvalidOperationException.
        /// </summary>
        private string GetValueConditionExpression(ValueCondition condition)
        {
            switch (condition)
            {
                case ValueCondition.Equals:
                    return "=";

                case ValueCondition.Greater:
                    return ">";

                case ValueCondition.GreaterOrEquals:
                    return ">=";

                case ValueCondition.Less:
                    return "<";

                case ValueCondition.LessOrEquals:
                    return "<=";

                case ValueCondition.InList:
                    return "in";

                case ValueCondition.NotInList:
                    return "not in";

                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
