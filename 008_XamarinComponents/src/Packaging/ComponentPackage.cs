/*
 * Opens a component package as a zip archive, from a named stream, a byte array or a file on disk,
 * and validates the whole package while it is being constructed. The file name is parsed into an
 * id, a version and a root directory. Init then runs a fixed sequence of checks and extractions
 * that stops at the first InvalidPackageException. The open ZipFile and the cached entry names
 * stay alive afterwards and serve the query properties and the icon and popover byte readers.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;
using System.IO;

namespace Xamarin.Components.Packaging
{
	[Serializable]
	public class ComponentPackage
	{
		private const string MissingRootDirectory = "Package format is incorrect; root directory must be {0}.";
		private string popoverImage;
		private string popoverImageRetina;
		private ZipFile zipFile;
		/// <summary>
		/// Entry names are captured once at construction, and every prefix and equality check in
		/// Init scans this array rather than querying the ZipFile again.
		/// </summary>
		private string[] zipEntries;

		/// <summary>
		/// An icon of either size satisfies the required-icon check.
		/// </summary>
		readonly static int[] requiredIconSizes = new[] {128, 512};

		private ComponentPackageFileName name;

		public ComponentManifest Manifest { get; private set; }
		public string PackagePath { get; private set; }
		public string License { get; private set; }
		public string Details { get; private set; }
		public string GettingStarted { get; private set; }
		public bool IncludesDocs { get; private set; }
		public bool HasSamples { get; private set; }
		public bool HasSource { get; private set; }
		public bool HasPopover => zipFile.GetEntry (popoverImage) != null && zipFile.GetEntry (popoverImageRetina) != null;

		List<string> frameworks = new List<string> ();
		public IEnumerable<string> AvailableFrameworks {
			get { return frameworks.AsReadOnly(); }
		}

		public IEnumerable<string> ProvidedSamples {
			get {
				// Init throws for a manifest with null or empty Samples, so on a constructed
				// instance this sequence is never empty.
				return this.Manifest.Samples.Select (s => s.Id);
			}
		}

		List<ComponentIcon> icons = new List<ComponentIcon>();
		public IEnumerable<ComponentIcon> ProvidedIcons {
			get {
				return icons.AsReadOnly();
			}
		}

		/// <summary>
		/// Here name is used only to derive id, version and root directory, so only its extension
		/// and file name part matter, and PackagePath stays null. The zip is opened before the name
		/// is parsed, so an invalid name throws after the archive has already been read.
		/// </summary>
		public ComponentPackage (string name, Stream data)
		{
			if (data == null)
				throw new ArgumentNullException ("data");

			if (name == null)
				throw new ArgumentNullException ("name");

			zipFile = new ZipFile (data);
			zipEntries = zipFile.Cast<ZipEntry>().Select(x => x.Name).ToArray();
			this.name = new ComponentPackageFileName (name);
			Init ();
		}

		/// <summary>
		/// Wraps the bytes in a MemoryStream and delegates to the stream constructor with the same
		/// name rules.
		/// </summary>
		public ComponentPackage (string name, byte[] data)
			: this (name, new System.IO.MemoryStream (data))
		{
		}

		/// <summary>
		/// PackagePath is set before the existence check, and the same path supplies both the
		/// archive and the parsed name.
		/// </summary>
		public ComponentPackage (string file)
		{
			if (file == null)
				throw new ArgumentNullException ("file");

			PackagePath = file;

			if (!File.Exists (file))
				throw new FileNotFoundException ("Component package file could not be found.", file);

			zipFile = new ZipFile (file);
			zipEntries = zipFile.Cast<ZipEntry>().Select(x => x.Name).ToArray();
			name = new ComponentPackageFileName (file);
			Init ();
		}

		/// <summary>
		/// Keeps everything up to and including the last slash; for example "Foo-1.0/src/App.sln"
		/// splits into three parts, keeps two, and gives "Foo-1.0/src/". A name with no slash
		/// yields "/".
		/// </summary>
		static string GetZipDirectoryName (string filePath)
		{
			var parts = filePath.Split ('/');
			return string.Join ("/", parts.Take (parts.Length - 1)) + "/";
		}

		void ExtractLicense ()
		{
			// Zip entry names use forward slashes, so the path is joined with '/' regardless of
			// platform, giving <root>/component/License.md.
			var licenseEntry = zipFile.GetEntry (string.Join ("/",  this.name.RootDirectoryName, "component", "License.md"));
			if (licenseEntry != null) {
				using (var reader = new StreamReader (zipFile.GetInputStream (licenseEntry)))
					License = reader.ReadToEnd ();
			} else
				throw new InvalidPackageException ("Could not look up component license from package.");
		}

		void ExtractDetails ()
		{
			var detailsEntry = zipFile.GetEntry (string.Join ("/", this.name.RootDirectoryName, "component", "Details.md"));
			if (detailsEntry != null) {
				using (var reader = new StreamReader (zipFile.GetInputStream (detailsEntry)))
					Details = reader.ReadToEnd ();
			} else {
				throw new InvalidPackageException ("Could not look up component details information from package.");
			}
		}

		void ExtractGettingStarted ()
		{
			var startEntry = zipFile.GetEntry (string.Join ("/", this.name.RootDirectoryName, "component", "GettingStarted.md"));
			if (startEntry != null) {
				using (var reader = new StreamReader (zipFile.GetInputStream (startEntry)))
					GettingStarted = reader.ReadToEnd ();
			} else {
				throw new InvalidPackageException ("Could not look up getting started information from package.");
			}
		}

		void LoadAndCheckManifest(string expectedId, string expectedVersion, string expectedDirectoryName)
		{
			var manifestName = string.Join ("/", expectedDirectoryName, "component", "Manifest.xml");
			var manifestEntry = zipFile.GetEntry (manifestName);
			if (manifestEntry == null)
				throw new InvalidPackageException ("Could not find manifest, component package is not valid. Expected '" + manifestName + "'");

			Manifest = ComponentManifest.FromStream (zipFile.GetInputStream (manifestEntry));
			// Id and version must equal the file name's parts as plain strings, so a manifest
			// version "1.0.0" fails against a file name version "1.0".
			if (Manifest.Id != expectedId || Manifest.Version != expectedVersion) {
				var errString = string.Format ("Manifest does not match package name! Expected ID {0}, version {1}, got ID {2}, version {3}.", expectedId, expectedVersion, Manifest.Id, Manifest.Version);
				throw new InvalidPackageException (errString);
			}
		}

		void CheckAllEntriesAreRooted()
		{
			// All entries in the package must be rooted in the root directory
			var allRooted = zipEntries.All (x => x.StartsWith(this.name.RootDirectoryName));
			if (!allRooted)
				throw new InvalidPackageException ("Not all entries in file are rooted in " + this.name.RootDirectoryName + ". Check for cruft in your package.");
		}

		/// <summary>
		/// A lazy iterator, so nothing is extracted until it is enumerated. Each .dll or .exe entry
		/// under lib/&lt;framework&gt;/, including subfolders, is copied to the temp directory
		/// under its bare file name and that path is yielded. Same-named files from different
		/// subfolders land on the same temp path, and the extension match is case-sensitive.
		/// </summary>
		IEnumerable<string> GetLibrariesFromFramework(string framework)
		{
			string libPath = string.Join("/", this.name.RootDirectoryName, "lib", framework + "/");

			var libs = zipEntries.Where(x => x.StartsWith(libPath, StringComparison.Ordinal) && new[] { ".dll", ".exe" }.Contains(Path.GetExtension(x))).ToArray();
			if (!libs.Any())
				yield break;

			foreach (var lib in libs) {
				var filename = Path.Combine (Path.GetTempPath (), Path.GetFileName (lib));
				using (var stm = zipFile.GetInputStream (zipFile.GetEntry (lib)))
				using (var output = File.Create (filename))
					stm.CopyTo (output);

				yield return filename;
			}
		}

		private static void CheckVersionIsValidVersionNumber (string expectedVersion)
		{
			// System.Version.TryParse needs two to four numeric components, so "1" or "1.0-beta"
			// are rejected before the archive is examined further.
			if (!Version.TryParse (expectedVersion, out Version v))
				throw new InvalidPackageException ("Package version is not a valid version number.");
		}

		void ValidateIcons ()
		{
			var iconFolderPath = string.Join ("/", this.name.RootDirectoryName, "component", "icons/");

			// Set by any icon whose width is 128 or 512, retina or not. An empty or missing icons
			// folder leaves it false, so the method throws.
			bool containsRequiredSize = false;
			foreach (var icoFullPath in zipEntries.Where (x => x.StartsWith(iconFolderPath))) {
				// Skips the folder entry itself, which matches the prefix but names no file.
				if (icoFullPath == iconFolderPath)
					continue;

				var entryFileNameStart = icoFullPath.LastIndexOf ('/');
				// Rejects entries that end in '/', such as a subfolder entry, because they have no
				// file name after the last slash.
				if (entryFileNameStart <= 0 || entryFileNameStart >= icoFullPath.Length - 1)
					throw new InvalidPackageException ("ZIP file is bad, broken entries detected.");

				// HACK: We can be sure this is what we want based on the directory name check
				string icoName = Path.GetFileNameWithoutExtension (icoFullPath.Substring (entryFileNameStart + 1));

				// The last underscore is used, so ids that contain underscores still split
				// correctly.
				var dimsSeparator = icoName.LastIndexOf ("_");
				if (dimsSeparator < 0)
					throw new InvalidPackageException ("Icon names must contain an underscore '_' followed by the dimensions of the icon. E.g., Component_512x512.png");

				var icoComponentName = icoName.Substring (0, dimsSeparator);
				var retinaMarker = icoName.IndexOf ("@", dimsSeparator);
				string icoDimensions;
				if (retinaMarker == -1)
					icoDimensions = icoName.Substring (dimsSeparator + 1);
				else
					icoDimensions = icoName.Substring (dimsSeparator + 1, retinaMarker - dimsSeparator - 1);

				var icoDimensionsSizeString = icoDimensions.Split ('x').First ();
				// A non-numeric width makes int.Parse throw FormatException rather than
				// InvalidPackageException.
				var icoSize = int.Parse (icoDimensionsSizeString);

				// An icon counts as retina only when the text after '@' is exactly "2x"; "@3x"
				// gives a non-retina icon of the same size.
				bool isRetinaIcon = retinaMarker != -1 && icoName.Substring (retinaMarker + 1).Equals ("2x");

				if (icoComponentName != Manifest.Id)
					throw new InvalidPackageException (string.Format("Icon with mismatched ID found. Expected {0}, got {1}", Manifest.Id, icoComponentName));

				// We found at least one icon that is appropriate for use as the 
				// component's Xamarin Studio project icon
				if (requiredIconSizes.Contains (icoSize))
					containsRequiredSize = true;

				icons.Add(new ComponentIcon () {
					Retina = isRetinaIcon,
					Size = icoSize,
					ZipFilePath = icoFullPath
				});
			}

			if (!containsRequiredSize)
				throw new InvalidPackageException ("The package does not provide any of the required icon sizes.");
		}

		/// <summary>
		/// The solution must sit directly in src/: "Foo-1.0/src/Foo.sln" counts, while
		/// "Foo-1.0/src/lib/Foo.sln" has directory "Foo-1.0/src/lib/" and does not.
		/// </summary>
		void CheckIfHasSource ()
		{
			var sourcePath = string.Join ("/", this.name.RootDirectoryName, "src/");
			var sourceEntries = zipEntries.Where (x => x.StartsWith (sourcePath));
			if (sourceEntries.Any ()) {
				HasSource = true;

				// If we have source, but no solution, warn
				if (!sourceEntries.Any (x => GetZipDirectoryName (x) == sourcePath && x.EndsWith (".sln")))
					throw new InvalidPackageException ("Package appears to include source, but does not include a solution file. Please add one, or remove the src folder if this is an accident.");
			}
		}

		/// <summary>
		/// Every manifest sample needs an exact entry
		/// &lt;root&gt;/samples/&lt;id&gt;/&lt;id&gt;.sln. If the manifest or its Samples is null,
		/// or the list is empty, HasSamples stays false and the method throws.
		/// </summary>
		void CheckIfHasSamples ()
		{
			var samplesPath = string.Join("/", this.name.RootDirectoryName, "samples");

			// Check if we have covered the Samples in the Manifest
			if (Manifest == null || Manifest.Samples == null) {
				HasSamples = false;
			} else {
				foreach (var sample in Manifest.Samples)
				{
					// Since we require samples to be in a solution with the same name as the sample, the path will be constant
					var sampleSlnPath = string.Join("/", samplesPath, sample.Id, string.Format("{0}.sln", sample.Id));
					var foundSampleSln = zipEntries.Any(x => x.Equals(sampleSlnPath));
					if (!foundSampleSln)
						throw new InvalidPackageException (string.Format("Package claims to include sample with ID {0}, but no such sample was found.", sample.Id));
				}

				HasSamples = Manifest.Samples.Any();
			}
			// If the above checks pass, we have at least one sample
			if (!HasSamples)
				throw new InvalidPackageException ("Package is required to have at least one sample.");
		}

		void CheckIfHasDocs ()
		{
			var docsPath = string.Join ("/", this.name.RootDirectoryName, "docs");
			var docEntries = zipEntries.Where (x => x.StartsWith (docsPath));
			// The three required files are named after the id from the file name; by this point it
			// equals Manifest.Id.
			if (docEntries.Any ()) {
				var dotsource = zipFile.GetEntry (string.Join ("/", docsPath, name.Id + ".source"));
				var dottree = zipFile.GetEntry (string.Join ("/", docsPath, name.Id + ".tree"));
				var dotzip = zipFile.GetEntry (string.Join ("/", docsPath, name.Id + ".zip"));
				if (dotsource == null)
					throw new InvalidPackageException ("Docs directory is present, but missing .source file.");
				if (dottree == null)
					throw new InvalidPackageException ("Docs directory is present, but missing .tree file.");
				if (dotzip == null)
					throw new InvalidPackageException ("Docs directory is present, but missing .zip file.");
				IncludesDocs = true;
			}
		}

		/// <summary>
		/// Example: "Foo-1.0/lib/android/Foo.dll" becomes "android/Foo.dll" and then "android".
		/// Distinct collapses the many entries under one framework folder.
		/// </summary>
		void PopulateAvailableFrameworks ()
		{
			var libPath = string.Join("/", this.name.RootDirectoryName, "lib/");

			// May not have binaries for this target
			var libEntries = zipEntries.Where (x => x.StartsWith (libPath));
			if (!libEntries.Any ())
				throw new InvalidPackageException ("Could not find lib directory, no binaries included in component package.");

			// Ugh, this is ugly
			frameworks.AddRange (libEntries.Where (x => x != libPath)
			                     .Select (x => {
										var y = x.Replace(libPath, string.Empty);
										return y.Substring(0, y.IndexOf('/'));
									 }).Distinct ());
		}

		/// <summary>
		/// The order matters: the version and rooting checks run before any content is read. The
		/// manifest must be loaded before ValidateIcons and CheckIfHasSamples, which read Manifest,
		/// and the popover paths are set last.
		/// </summary>
		void Init()
		{
			CheckVersionIsValidVersionNumber (name.Version);

			CheckAllEntriesAreRooted();

			// Check manifest for correctness
			LoadAndCheckManifest (name.Id, name.Version, name.RootDirectoryName);

			PopulateAvailableFrameworks();
			ValidateIcons();

			ExtractLicense();
			ExtractDetails ();
			ExtractGettingStarted ();

			// Check if has source
			CheckIfHasSource();

			// Check if has samples
			CheckIfHasSamples();

			// Check if has Docs
			CheckIfHasDocs();

			popoverImage = string.Join ("/", name.RootDirectoryName, "component", "popover.png");
			popoverImageRetina = string.Join("/", name.RootDirectoryName, "component", "popover@2x.png");
		}

		/// <summary>
		/// Returns the first icon matching both size and retina flag, or null if none does, and
		/// copies the whole entry into a new byte array.
		/// </summary>
		public byte[] GetIcon (int size, bool retina = false)
		{
			var ico = ProvidedIcons.FirstOrDefault (icon => (icon.Size == size && icon.Retina == retina));
			if (ico == null)
				return null;

			var zipPath = ico.ZipFilePath;

			var e = zipFile.GetEntry (zipPath);
			using (var stm = zipFile.GetInputStream (e)) {
				var ms = new System.IO.MemoryStream ();
				stm.CopyTo (ms);
				return ms.ToArray ();
			}
		}

		/// <summary>
		/// Returns null unless both variants exist, so a package with only popover.png yields null
		/// even when retina is false.
		/// </summary>
		public byte[] GetPopoverImage (bool retina = false)
		{
			if (!HasPopover)
				return null;

			var path = retina ? popoverImageRetina : popoverImage;
			var e = zipFile.GetEntry (path);

			using (var stm = zipFile.GetInputStream (e)) {
				var ms = new System.IO.MemoryStream ();
				stm.CopyTo (ms);
				return ms.ToArray ();
			}
		}
	}
}
