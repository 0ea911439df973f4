using System;

namespace Ultima.Toolbox
{
	public static class TypeExtensions
	{
		/// <summary>
		/// True when a value of the type can be assigned to a variable of the target type.
		/// </summary>
		public static bool IsAssignableTo(this Type type, Type targetType)
		{
			return targetType.IsAssignableFrom(type);
		}
	}
}
