/*
 * A manifest sample entry whose id, name and summary are each validated by ComponentManifest
 * helpers in their setters, so construction and later assignment apply the same checks.
 * FromElement reads the id attribute and the name and summary child elements and trims them before
 * validation. SolutionFile and DetailsFile give relative paths under samples/<id>, mirroring the
 * samples/<id>/<id>.sln layout that ComponentPackage checks.
 */
using System.Xml.Linq;
using System.IO;

namespace Xamarin.Components.Packaging
{
	public class ComponentSample
	{
		private string id;
		private string name;
		private string summary;

		public ComponentSample (string id, string name, string summary)
		{
			Id = id;
			Name = name;
			Summary = summary;
		}

		public string Id {
			get { return id; }
			set { id = ComponentManifest.CheckSampleId(value); }
		}

		public string Name {
			get { return name; }
			set { name = ComponentManifest.CheckValueLength (value, "name", "sample", ComponentManifest.NameLength); }
		}

		public string Summary {
			get { return summary; }
			set { summary = ComponentManifest.CheckValueLength (value, "summary", "sample", ComponentManifest.SummaryLength); }
		}

		public string SolutionFile {
			get { return Path.Combine ("samples", Id, Id + ".sln"); }
		}

		public string DetailsFile {
			get { return Path.Combine ("samples", Id, "Details.md"); }
		}

		/// <summary>
		/// Passes null through unchanged so that the validators, not Trim, decide how missing
		/// values are treated.
		/// </summary>
		private static string Trim (string value)
		{
			return value == null ? null : value.Trim ();
		}
		
		public static ComponentSample FromElement (XElement el)
		{
			return new ComponentSample (
				Trim ((string) ComponentManifest.GetRequiredAttribute (el, "id")),
				Trim ((string) ComponentManifest.GetRequiredElement (el, "name")),
				Trim ((string) ComponentManifest.GetRequiredElement (el, "summary")));
		}
	}
}
