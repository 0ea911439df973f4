/*
 * Renders a tree of conditions as SQL WHERE text: a node with children joins their text with its
 * Condition inside parentheses, while a leaf prints Left, Condition and Right.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ultima.Reporting.SqlGenerating
{
    [Serializable]
    public class WhereExpression
    {
        public string RightExpression { get; set; }
        public string LeftExpresion { get; set; }
        public string Condition { get; set; }

        public WhereExpression() 
        {
            CompositeExpressions = new List<WhereExpression>();
        }

        public List<WhereExpression> CompositeExpressions { get; private set; }

        public override string ToString()
        {
            if (CompositeExpressions.Any())
            {
                // Join calls ToString on each child, so nesting recurses; children "a = 1" and "b
                // = 2" under "AND" give "(a = 1 AND b = 2)".
                return string.Format("({0})", string.Join(" " + Condition + " ", CompositeExpressions));
            }
            else
                return string.Format("{0} {1} {2}", LeftExpresion, Condition, RightExpression);
        }
    }
}
