/*
 * Holds the inputs for building a component package: the package path and its parsed file name,
 * metadata text and file paths, and lists of icons, screenshots, libraries and samples. Only the
 * path is set at construction. The caller fills in everything else through the setters or by
 * adding to the lists.
 */
using System.Collections.Generic;

namespace Xamarin.Components.Packaging.Creation
{
	/// <summary>
	/// Everything PackageCreator needs to write a package. The id and version come from the
	/// package file name, which must read as &lt;id&gt;-&lt;version&gt;.xam.
	/// </summary>
	public class PackageSpec
	{
		public PackageSpec (string packagePath)
		{
			PackagePath = packagePath;
			PackageFileName = new ComponentPackageFileName (packagePath);
		}

		public string PackagePath { get; private set; }
		public ComponentPackageFileName PackageFileName { get; private set; }

		public string Name { get; set; }
		public string Publisher { get; set; }
		public string PublisherUrl { get; set; }
		public string DocsUrl { get; set; }
		public string SrcUrl { get; set; }
		public string Summary { get; set; }
		public string MonodocsPath { get; set; }
		public bool SkipDocs { get; set; }
		public string PopoverPath { get; set; }
		public string DetailsPath { get; set; }
		public string LicensePath { get; set; }
		public string GettingStartedPath { get; set; }
		public string SourcePath { get; set; }

		/// <summary>
		/// The lists are created with the object and have no setters, so callers add items to them
		/// and never replace them.
		/// </summary>
		public List<string> IconPaths { get; } = new List<string> ();
		public List<ScreenshotSpec> ScreenshotSpecs { get; } = new List<ScreenshotSpec> ();
		public List<LibrarySpec> LibrarySpecs { get; } = new List<LibrarySpec> ();
		public List<SampleSpec> SampleSpecs { get; } = new List<SampleSpec> ();
	}
}
