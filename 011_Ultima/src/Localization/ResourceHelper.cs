using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Resources;

namespace Ultima.Localization
{
	/// <summary>
	/// Reads localized strings and objects from an assembly's resources in the current UI culture.
	/// One ResourceManager is kept per assembly and base name.
	/// </summary>
	public static class ResourceHelper
	{
		private static readonly ConcurrentDictionary<Tuple<Assembly, string>, ResourceManager> managers =
			new ConcurrentDictionary<Tuple<Assembly, string>, ResourceManager>();

		/// <summary>
		/// Gives null when the assembly has no such resource or the resource has no such name.
		/// </summary>
		public static string GetString(this Assembly assembly, string resourceBaseName, string name)
		{
			return GetObject(assembly, resourceBaseName, name) as string;
		}

		public static object GetObject(this Assembly assembly, string resourceBaseName, string name)
		{
			var manager = managers.GetOrAdd(Tuple.Create(assembly, resourceBaseName), key => new ResourceManager(key.Item2, key.Item1));
			try
			{
				return manager.GetObject(name);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}
	}
}
