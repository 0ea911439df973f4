/*
 * A screenshot entry whose src is checked by ComponentManifest.CheckPath for a .png or .jpg
 * extension and whose title is length-checked against 80 in its setter. FromElement reads both
 * values from attributes without trimming.
 */
using System;
using System.Xml.Linq;
using System.IO;

namespace Xamarin.Components.Packaging
{
	public class ComponentScreenshot
	{
		private string src;
		private string title;

		public ComponentScreenshot (string source, string title)
		{
			Src = source;
			Title = title;
		}

		public string Src {
			get { return src; }
			set { src = ComponentManifest.CheckPath (value, "screenshot", "src", new[] { ".png", ".jpg" }); }
		}

		public string Title {
			get { return title; }
			set { title = ComponentManifest.CheckValueLength (value, "title", "screenshot", 80); }
		}

		public static ComponentScreenshot FromElement (XElement el)
		{
			return new ComponentScreenshot (
				(string) ComponentManifest.GetRequiredAttribute (el, "src"),
				(string) ComponentManifest.GetRequiredAttribute (el, "title"));
		}

		public string GetFilePath (bool retina)
		{
			var path = this.src;
			if (Path.DirectorySeparatorChar == '\\') {
				path = path.Replace ('/', '\\');
			}
			if (retina) {
				var ext = Path.GetExtension (path);
				path = path.Substring (0, path.Length - ext.Length) + "@2x" + ext;
			}

			return path;
		}
	}
}
