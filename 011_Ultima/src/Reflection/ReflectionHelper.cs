using System;
using System.Reflection;

namespace Ultima.Reflection
{
	public static class ReflectionHelper
	{
		/// <summary>
		/// Makes a delegate of type T for a static method, such as a property getter.
		/// </summary>
		public static T CreateDelegate<T>(MethodInfo method) where T : class
		{
			return (T)(object)Delegate.CreateDelegate(typeof(T), method);
		}
	}
}
