// Stand-in for the YamlSerializer library (namespaces System.Yaml and System.Yaml.Serialization),
// which no registry serves. It holds only the members the component tool calls and hands the
// parsing and writing on to YamlDotNet. Data model given back: mappings as
// Dictionary<object, object>, sequences as object[], plain scalars typed as bool, int, double or
// null where they read as such, every other scalar as string.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using YamlDotNet.Core;
using YamlDotNet.RepresentationModel;
using YamlDotNet.Serialization;

namespace System.Yaml
{
	/// <summary>
	/// Settings for writing YAML. This layer never writes tags, so both flags only record the
	/// caller's choice.
	/// </summary>
	public class YamlConfig
	{
		public bool OmitTagForRootNode { get; set; }
		public bool DontUseVerbatimTag { get; set; }
	}

	public abstract class YamlNode
	{
		public static YamlConfig DefaultConfig { get; } = new YamlConfig ();
	}
}

namespace System.Yaml.Serialization
{
	public class YamlSerializer
	{
		static readonly Regex IntPattern = new Regex (@"^[-+]?[0-9]+$");
		static readonly Regex FloatPattern = new Regex (@"^[-+]?(\.[0-9]+|[0-9]+(\.[0-9]*)?)([eE][-+]?[0-9]+)?$");

		/// <summary>
		/// Writes obj as one YAML document. Strings that would read back as another type are quoted.
		/// </summary>
		public void SerializeToFile (string path, object obj)
		{
			var serializer = new SerializerBuilder ().WithQuotingNecessaryStrings ().Build ();
			File.WriteAllText (path, serializer.Serialize (obj));
		}

		/// <summary>
		/// Reads every document in the file; one element per document.
		/// </summary>
		public object[] DeserializeFromFile (string path)
		{
			var stream = new YamlStream ();
			using (var reader = File.OpenText (path))
				stream.Load (reader);
			return stream.Documents.Select (d => Convert (d.RootNode)).ToArray ();
		}

		static object Convert (YamlDotNet.RepresentationModel.YamlNode node)
		{
			switch (node) {
			case YamlMappingNode map:
				var dict = new Dictionary<object, object> ();
				foreach (var pair in map.Children)
					dict [Convert (pair.Key)] = Convert (pair.Value);
				return dict;
			case YamlSequenceNode seq:
				return seq.Children.Select (Convert).ToArray ();
			case YamlScalarNode scalar:
				return ConvertScalar (scalar);
			}
			throw new InvalidOperationException ("Unsupported YAML node " + node.NodeType);
		}

		static object ConvertScalar (YamlScalarNode scalar)
		{
			var value = scalar.Value;
			if (scalar.Style != ScalarStyle.Plain || !scalar.Tag.IsEmpty)
				return value;
			if (value == "" || value == "~" || value == "null" || value == "Null" || value == "NULL")
				return null;
			if (value == "true" || value == "True" || value == "TRUE")
				return true;
			if (value == "false" || value == "False" || value == "FALSE")
				return false;
			if (IntPattern.IsMatch (value) && int.TryParse (value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int i))
				return i;
			if (FloatPattern.IsMatch (value))
				return double.Parse (value, NumberStyles.Float, CultureInfo.InvariantCulture);
			return value;
		}
	}
}
