/*
 * Represents an unpacked component directory whose folder name encodes an id and a version, with
 * an optional -trial suffix. The constructor parses that name, loads component/Manifest.xml, and
 * rejects the directory if the manifest's identity differs. The remaining members build paths
 * under the directory through GetPath and query the file system each time they are called: whether
 * docs are complete, which dlls a target has, and which manifest frameworks map to a target with
 * at least one dll.
 */
using System;
using System.Xml.Linq;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Components.Packaging
{
	public class ComponentPackageDirectory
	{
		private string id;
		private string version;
		private bool trial;

		public ComponentPackageDirectory (string path)
		{
			Path = path;

			var name = System.IO.Path.GetFileName (path);
			if (!TryParseUid (name, out id, out version, out trial))
				throw new ArgumentException ("Invalid directory name", "path");

			string manifestPath = GetPath ("component", "Manifest.xml");
			if (!File.Exists (manifestPath))
				throw new Exception ("Manifest file is missing");

			Manifest = ComponentManifest.FromFile (manifestPath);
			if (Manifest.Id != Id || Manifest.Version != Version)
				throw new Exception ("Manifest identity does not match directory name");
		}

		/// <summary>
		/// True only when the docs folder and all three &lt;id&gt;.source, .tree and .zip files
		/// exist, checked again on every access.
		/// </summary>
		public bool HasDocs {
			get {
				var docsPath = GetPath ("docs");
				var dotsource = GetPath ("docs", string.Format ("{0}.source", Id));
				var dottree = GetPath ("docs", string.Format ("{0}.tree", Id));
				var dotzip = GetPath ("docs", string.Format ("{0}.zip", Id));
				return Directory.Exists (docsPath)
						&& File.Exists (dotsource) && File.Exists (dottree) && File.Exists (dotzip);
			}
		}

		public bool Trial { get { return trial; } }
		public string Path { get; private set; }
		public string Id { get { return id; } }
		public string Version { get { return version; } }
		public ComponentManifest Manifest { get; private set; }
		public string LicenseFilePath { get { return GetPath ("component", "License.md"); } }
		public string GettingStartedFilePath { get { return GetPath ("component", "GettingStarted.md"); } }
		public string DetailsFilePath { get { return GetPath ("component", "Details.md"); } }

		/// <summary>
		/// Example: "Foo.Bar-1.2-trial" sets trial, is cut to "Foo.Bar-1.2", and splits at the last
		/// dash into id "Foo.Bar" and version "1.2". The suffix match ignores case. A dash at the
		/// first or last position, or no dash, fails with null outputs.
		/// </summary>
		public static bool TryParseUid (string name, out string id, out string version, out bool trial)
		{
			trial = false;

			if (name.EndsWith("-trial", StringComparison.OrdinalIgnoreCase)) {
				trial = true;
				name = name.Remove (name.Length - "-trial".Length);
			}

			int lastPos = name.LastIndexOf('-');

			if (lastPos <= 0 || lastPos >= name.Length - 1) {
				id = null;
				version = null;
				return false;
			}

			id = name.Substring (0, lastPos);
			version = name.Substring (lastPos + 1);

			return true;
		}

		/// <summary>
		/// Combines the segments under Path using the platform separator, unlike the forward-slash
		/// zip paths in ComponentPackage.
		/// </summary>
		private string GetPath (params string[] path)
		{
			return System.IO.Path.Combine (Path, System.IO.Path.Combine (path));
		}

		/// <summary>
		/// Returns null when the target has no directory name or its lib folder has no dll; it
		/// never returns an empty list.
		/// </summary>
		public IList<string> GetAssembliesForTarget (ComponentTarget target)
		{
			string dir = ComponentTargetUtility.ToDirectoryName (target);
			if (dir != null) {
				var assemblies = GetAssemblies (GetPath ("lib", dir));
				if (assemblies != null)
					return assemblies;
			}
			return null;
		}

		private string[] GetAssemblies (string dir)
		{
			if (dir != null && Directory.Exists (dir)) {
				// Only top-level *.dll files count; subfolders and .exe files are not searched.
				string[] assemblies = Directory.GetFiles (dir, "*.dll");
				if (assemblies.Length > 0)
					return assemblies;
			}
			return null;
		}

		private static bool HasAssemblies (string dir)
		{
			return Directory.Exists (dir) && Directory.EnumerateFiles (dir, "*.dll").Any ();
		}

		public IEnumerable<ComponentTarget> GetSupportedTargets ()
		{
			// Lazy: the file system is checked as the sequence is enumerated. "MonoTouch_Unified"
			// is skipped before any mapping is tried.
			foreach (var framework in Manifest.SupportedFrameworks) {
				if (framework == "MonoTouch_Unified")
					continue;

				ComponentTarget target;
				if(ComponentTargetUtility.TryFromDirectoryName (framework, out target) && HasAssemblies(GetPath("lib", framework))) {
					yield return target;
				}
			}
		}
	}
}
