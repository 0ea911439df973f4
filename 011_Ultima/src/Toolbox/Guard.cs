using System;
using System.Linq.Expressions;

namespace Ultima.Toolbox
{
	/// <summary>
	/// Argument checks that take the argument's name from a lambda such as () => value, so the
	/// name stays right when the argument is renamed.
	/// </summary>
	public static class Guard
	{
		public static void NotNull<T>(Expression<Func<T>> reference, T value)
		{
			if (value == null)
			{
				throw new ArgumentNullException(GetName(reference));
			}
		}

		/// <summary>
		/// Reads the value by evaluating the lambda.
		/// </summary>
		public static void NotNull<T>(Expression<Func<T>> reference)
		{
			NotNull(reference, reference.Compile()());
		}

		/// <summary>
		/// Returns the checked value, so it can be used in an assignment.
		/// </summary>
		public static T NotNull<T>(this T value, Expression<Func<T>> reference)
		{
			NotNull(reference, value);
			return value;
		}

		private static string GetName<T>(Expression<Func<T>> reference)
		{
			var body = reference.Body is UnaryExpression unary ? unary.Operand : reference.Body;
			var member = body as MemberExpression;
			return member != null ? member.Member.Name : body.ToString();
		}
	}
}
