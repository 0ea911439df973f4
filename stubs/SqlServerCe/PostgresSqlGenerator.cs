// Stand-in for SQL Server Compact and its EF6 provider: turns the command trees EF6 hands the provider
// (queries and inserts) into PostgreSQL; every constant goes in as a parameter.
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using Npgsql;

namespace System.Data.SqlServerCe
{
    internal class PostgresSqlGenerator
    {
        /// <summary>One SELECT statement; relational nodes are merged into it while SQL's clause order allows.</summary>
        private class SqlSelect
        {
            public string From;
            public string Alias;
            public readonly List<string> Where = new List<string>();
            public string Columns;
            public string GroupBy;
            public string OrderBy;
            public string Limit;

            public override string ToString()
            {
                return "SELECT " + (Columns ?? "*") + " FROM " + From
                    + (Where.Count > 0 ? " WHERE " + string.Join(" AND ", Where) : "")
                    + (GroupBy != null ? " GROUP BY " + GroupBy : "")
                    + (OrderBy != null ? " ORDER BY " + OrderBy : "")
                    + (Limit != null ? " LIMIT " + Limit : "");
            }
        }

        private readonly NpgsqlCommand command = new NpgsqlCommand();
        private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
        private int aliasCount;

        public static NpgsqlCommand Generate(DbCommandTree tree)
        {
            var generator = new PostgresSqlGenerator();
            foreach (var parameter in tree.Parameters)
            {
                generator.command.Parameters.Add(new NpgsqlParameter { ParameterName = parameter.Key });
            }
            if (tree is DbQueryCommandTree query)
            {
                generator.command.CommandText = generator.Relational(query.Query).ToString();
            }
            else if (tree is DbInsertCommandTree insert)
            {
                generator.command.CommandText = generator.Insert(insert);
            }
            else
            {
                // Only query and insert trees are handled here. Update, delete and function trees
                // throw, unlike the SQL Server Compact provider, which generates SQL for each of
                // them.
                throw new NotSupportedException("Command tree not supported: " + tree.CommandTreeKind);
            }
            return generator.command;
        }

        internal static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        internal static string Table(EntitySet set)
        {
            return Quote(set.Schema ?? set.EntityContainer.Name) + "." + Quote(set.Table ?? set.Name);
        }

        private string Insert(DbInsertCommandTree tree)
        {
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            var sql = "INSERT INTO " + Table((EntitySet)((DbScanExpression)tree.Target.Expression).Target);
            sql += " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name)))
                + ") VALUES (" + string.Join(", ", clauses.Select(c => Scalar(c.Value))) + ")";
            if (tree.Returning is DbNewInstanceExpression returning)
            {
                sql += " RETURNING " + string.Join(", ", returning.Arguments.Select(a => Quote(((DbPropertyExpression)a).Property.Name)));
            }
            return sql;
        }

        private SqlSelect Relational(DbExpression expression)
        {
            switch (expression)
            {
                case DbScanExpression scan:
                    var alias = "t" + aliasCount++;
                    return new SqlSelect { From = Table((EntitySet)scan.Target) + " AS " + Quote(alias), Alias = alias };
                case DbFilterExpression filter:
                    var filtered = Input(filter.Input.Expression, filter.Input.VariableName, s => s.Columns == null && s.GroupBy == null && s.Limit == null);
                    filtered.Where.Add(Scalar(filter.Predicate));
                    return filtered;
                case DbSortExpression sort:
                    var sorted = Input(sort.Input.Expression, sort.Input.VariableName, s => s.Columns == null && s.GroupBy == null && s.Limit == null);
                    sorted.OrderBy = string.Join(", ", sort.SortOrder.Select(k => Scalar(k.Expression) + (k.Ascending ? "" : " DESC")));
                    return sorted;
                case DbLimitExpression limit:
                    var limited = Input(limit.Argument, null, s => s.Limit == null);
                    limited.Limit = Scalar(limit.Limit);
                    return limited;
                case DbProjectExpression project:
                    var projected = Input(project.Input.Expression, project.Input.VariableName, s => s.Columns == null && s.GroupBy == null);
                    var projection = (DbNewInstanceExpression)project.Projection;
                    projected.Columns = string.Join(", ", projection.Arguments.Zip(((RowType)projection.ResultType.EdmType).Properties, (v, p) => Scalar(v) + " AS " + Quote(p.Name)));
                    return projected;
                case DbGroupByExpression groupBy:
                    var grouped = Input(groupBy.Input.Expression, groupBy.Input.VariableName, s => s.Columns == null && s.GroupBy == null && s.Limit == null);
                    aliases[groupBy.Input.GroupVariableName] = grouped.Alias;
                    var keys = groupBy.Keys.Select(Scalar).ToList();
                    var values = keys.Concat(groupBy.Aggregates.Select(a => Aggregate((DbFunctionAggregate)a)));
                    var row = (RowType)((CollectionType)groupBy.ResultType.EdmType).TypeUsage.EdmType;
                    grouped.Columns = string.Join(", ", values.Zip(row.Properties, (v, p) => v + " AS " + Quote(p.Name)));
                    grouped.GroupBy = keys.Count > 0 ? string.Join(", ", keys) : null;
                    return grouped;
                default:
                    // Joins, unions, distinct, skip and the other relational kinds throw here,
                    // while the SQL Server Compact provider translates them.
                    throw new NotSupportedException("Expression not supported: " + expression.ExpressionKind);
            }
        }

        /// <summary>
        /// The input of a relational node: merged into the input's own SELECT when allowed, else wrapped as a
        /// subquery. The node's variable then names the input's row alias.
        /// </summary>
        private SqlSelect Input(DbExpression input, string variable, Func<SqlSelect, bool> canMerge)
        {
            var select = Relational(input);
            if (!canMerge(select))
            {
                var alias = "t" + aliasCount++;
                select = new SqlSelect { From = "(" + select + ") AS " + Quote(alias), Alias = alias };
            }
            if (variable != null)
            {
                aliases[variable] = select.Alias;
            }
            return select;
        }

        private string Aggregate(DbFunctionAggregate aggregate)
        {
            var call = aggregate.Function.Name.ToLowerInvariant() + "(" + string.Join(", ", aggregate.Arguments.Select(Scalar)) + ")";
            // PostgreSQL counts in int8; EF reads Count as Int32.
            return aggregate.Function.Name == "Count" ? "CAST(" + call + " AS int4)" : call;
        }

        private string Scalar(DbExpression expression)
        {
            switch (expression)
            {
                case DbPropertyExpression property:
                    return Scalar(property.Instance) + "." + Quote(property.Property.Name);
                case DbVariableReferenceExpression variable:
                    return Quote(aliases[variable.VariableName]);
                case DbConstantExpression constant:
                    var name = "p" + command.Parameters.Count;
                    command.Parameters.AddWithValue(name, constant.Value);
                    return "@" + name;
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbComparisonExpression comparison:
                    return "(" + Scalar(comparison.Left) + " " + Operator(comparison.ExpressionKind) + " " + Scalar(comparison.Right) + ")";
                default:
                    // Scalar kinds beyond these, such as arithmetic, AND, OR, NOT, IS NULL, LIKE,
                    // casts and function calls, throw here, unlike the SQL Server Compact
                    // provider.
                    throw new NotSupportedException("Expression not supported: " + expression.ExpressionKind);
            }
        }

        private static string Operator(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Equals: return "=";
                case DbExpressionKind.NotEquals: return "<>";
                case DbExpressionKind.LessThan: return "<";
                case DbExpressionKind.LessThanOrEquals: return "<=";
                case DbExpressionKind.GreaterThan: return ">";
                default: return ">=";
            }
        }
    }
}
