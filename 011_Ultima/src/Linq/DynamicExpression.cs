using System;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace Ultima.Linq
{
	/// <summary>
	/// The expression parser DynamicPredicateBuilder calls, served by System.Linq.Dynamic.Core.
	/// </summary>
	internal static class DynamicExpression
	{
		public static LambdaExpression ParseLambda(Type itType, Type resultType, string expression, params object[] values)
		{
			return DynamicExpressionParser.ParseLambda(itType, resultType, expression, values);
		}
	}
}
