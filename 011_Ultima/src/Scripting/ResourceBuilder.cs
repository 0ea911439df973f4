using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;

namespace Ultima.Scripting
{
	/// <summary>
	/// Compiles name/value pairs, such as the entries of a .resx file, into a binary .resources
	/// resource set for the given base name and culture.
	/// </summary>
	public class ResourceBuilder
	{
		private readonly IEnumerable<KeyValuePair<string, object>> resources;

		public ResourceBuilder(string name, IEnumerable<KeyValuePair<string, object>> resources, CultureInfo culture = null)
		{
			Name = name;
			Culture = culture ?? CultureInfo.InvariantCulture;
			this.resources = resources;
		}

		public string Name { get; private set; }

		public CultureInfo Culture { get; private set; }

		public void Save(Stream stream)
		{
			var writer = new ResourceWriter(stream);
			foreach (var resource in resources)
			{
				writer.AddResource(resource.Key, resource.Value);
			}
			writer.Generate();
		}
	}
}
