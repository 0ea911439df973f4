using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Ultima.Toolbox
{
	public static class ExpressionHelper
	{
		/// <summary>
		/// Gives the name of the member the lambda returns: s => s.Changed gives "Changed", and a
		/// method group converted to a delegate gives the method's name.
		/// </summary>
		public static string GetEventName<TSource>(Expression<Func<TSource, Delegate>> eventExpression)
		{
			var body = eventExpression.Body;
			while (body is UnaryExpression unary)
			{
				body = unary.Operand;
			}

			if (body is MemberExpression member)
			{
				return member.Member.Name;
			}

			// A method group compiles to a CreateDelegate call that carries the MethodInfo as a
			// constant.
			var call = body as MethodCallExpression;
			var method = call == null ? null : call.Arguments.Concat(new[] { call.Object })
				.OfType<ConstantExpression>().Select(c => c.Value).OfType<MethodInfo>().FirstOrDefault();
			if (method == null)
			{
				throw new ArgumentException("The expression does not name an event: " + eventExpression, "eventExpression");
			}

			return method.Name;
		}
	}
}
