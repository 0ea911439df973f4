using System.Collections;
using System.Collections.Generic;
using System.Resources;

namespace Ultima.Toolbox
{
	public static class ResourceReaderExtensions
	{
		/// <summary>
		/// Enumerates the resources as typed name/value pairs and closes the reader at the end.
		/// </summary>
		public static IEnumerable<KeyValuePair<string, object>> StrongTyped(this IResourceReader reader)
		{
			using (reader)
			{
				IDictionaryEnumerator enumerator = reader.GetEnumerator();
				while (enumerator.MoveNext())
				{
					yield return new KeyValuePair<string, object>((string)enumerator.Key, enumerator.Value);
				}
			}
		}
	}
}
