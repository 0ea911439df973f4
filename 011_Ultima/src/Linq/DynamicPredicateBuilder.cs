/*
 * Builds a boolean predicate over an element type known only at runtime by parsing string clauses
 * with Dynamic LINQ and joining them with "and" or "or". Each And or Or call parses its clause
 * right away and stores the lambda with its operator, in call order. Predicate then writes one
 * expression that starts from the seed constant and calls each stored lambda in turn, and parses
 * that expression again. Grouping follows the parser's operator precedence, not the order of the
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Text;

// This will allow you to generate complex predicate queries such as "((A && B) || (C && D))"

namespace Ultima.Linq
{
    internal class DynamicPredicateBuilder
    {
        /// <summary>
        /// Seeding with true suits And chains; with only Or clauses, "true or ..." always yields
        /// true, so Or chains need False.
        /// </summary>
        public static DynamicPredicateBuilder True(System.Type elementType)
        {
            return new DynamicPredicateBuilder(elementType, true);
        }

        public static DynamicPredicateBuilder False(System.Type elementType)
        {
            return new DynamicPredicateBuilder(elementType, false);
        }

        enum OperationType { And, Or }

        private List<Tuple<OperationType, LambdaExpression>> Expressions = new List<Tuple<OperationType, LambdaExpression>>();

        private DynamicPredicateBuilder(System.Type elementType, bool initialValue)
        {
            ElementType = elementType;
            InitialValue = initialValue;
        }

        private bool InitialValue { get; set; }
        private System.Type ElementType { get; set; }

        public DynamicPredicateBuilder And(string expression, params object[] parameters)
        {
            var exp = DynamicExpression.ParseLambda(ElementType, typeof (bool), expression, parameters);
            Expressions.Add(Tuple.Create(OperationType.And, exp));
            return this;
        }

        public DynamicPredicateBuilder Or(string expression, params object[] parameters)
        {
            var exp = DynamicExpression.ParseLambda(ElementType, typeof(bool), expression, parameters);
            Expressions.Add(Tuple.Create(OperationType.Or, exp));
            return this;
        }

        public bool IsEmpty { get { return Expressions.Count == 0; } }

        public LambdaExpression Predicate
        {
            get
            {
                // Example: False(t).Or("A").Or("B") gives "false or @0(it) or @1(it)", where @0
                // and @1 are the stored lambdas in objs; i keeps each placeholder aligned with its
                // index in objs.
                var sb = new StringBuilder(InitialValue ? "true" : "false");
                var objs = new List<object>();
                var i = 0;
                foreach (var exp in Expressions)
                {
                    sb.AppendFormat(" {0} ", (exp.Item1 == OperationType.And ? "and" : "or"));
                    sb.AppendFormat("@{0}(it)", i++);
                    objs.Add(exp.Item2);
                }
                // Each get parses the expression again and returns a new lambda.
                return DynamicExpression.ParseLambda(ElementType, typeof (bool), sb.ToString(), objs.ToArray());
            }
        }
    }
}
