/*
 * Builds a component package (.xam) from a spec that is filled in three layers: command-line
 * options first, then any field still empty is copied from an existing template package given with
 * --in, and otherwise prompted for on the console when --interactive is set. Mono.Options
 * callbacks write straight into a PackageSpec and into three instance fields, so BuildOptionSet
 * must run before Parse and the fields are reset at the start of each Invoke. Template contents
 * (Markdown files, images, libraries, samples, source) are unzipped with SharpZipLib into a
 * per-package folder under the system temp path, and those paths are put into the spec.
 * PackageCreator then writes and validates the package, and the temporary files recorded along the
 * way are deleted.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using Xamarin.Components.Packaging;
using Xamarin.Components.Packaging.Creation;
using Mono.Options;


namespace Xamarin.Components
{
	[CommandHandler ("create-manually", CommandDescription="Create a Xamarin component package manually.", Hidden = true)]
	public class CreateManuallyCommandHandler : ICommandHandler
	{
		/// <summary>
		/// Lazily captures up to the first period followed by whitespace as group 1 and everything
		/// after it as group 2. The match is not anchored, and '.' does not cross a newline, so the
		/// text must contain ". " on one line to succeed.
		/// </summary>
		static readonly Regex SampleDescriptionRegex = new Regex (@"(.*?\.\s)(.*)", RegexOptions.Compiled);
		
		public string InvokedName { get; set; }

		/// <summary>
		/// Template package path from --in. It is set only by the option callback and cleared at
		/// the start of Invoke.
		/// </summary>
		string inPackage = null;
		/// <summary>
		/// True when --help was given. Invoke then prints the options and returns before building
		/// anything.
		/// </summary>
		bool showHelp = false;
		/// <summary>
		/// When false and no template is found, any spec field left unset by the options stays
		/// unset, because every prompt below is guarded by this flag.
		/// </summary>
		bool interactive = false;

		public CreateManuallyCommandHandler ()
		{
		}

		/// <summary>
		/// Prints the option descriptions without parsing anything. A placeholder spec is built
		/// only because BuildOptionSet needs one to bind its callbacks, and printing descriptions
		/// never invokes them.
		/// </summary>
		public void ShowHelp ()
		{
			var spec = new PackageSpec ("empty-1.0.xam");
			var options = BuildOptionSet (spec);
			options.WriteOptionDescriptions (Console.Out);
		} 
		
		/// <summary>
		/// Splits one free-text description into a sample name and summary and appends a
		/// SampleSpec. For example, "Basic Map. Shows pins and zoom." gives name "Basic Map." (the
		/// period stays, and Trim drops the trailing space) and summary "Shows pins and zoom.".
		/// "Basic Map. " gives an empty summary. "Basic Map" has no ". " and throws
		/// ArgumentException.
		/// </summary>
		static void ProcessSample (PackageSpec spec, string description, string path, bool writeIntoManifest)
		{
			var m = SampleDescriptionRegex.Match (description);
			if (!m.Success) { 
				throw new ArgumentException (
				 "Bad sample description: The description must be at least two sentences. The first sentence becomes its name and the remaining sentences are used as its summary.");
			}
			var name = m.Groups[1].Value.Trim();
			var summary = m.Groups[2].Value.Trim();
			spec.SampleSpecs.Add (new SampleSpec (path, name, summary, writeIntoManifest));
		}

		/// <summary>
		/// Each callback writes into the given spec or into this handler's fields at parse time.
		/// Options that take two values (screenshot, library, sample, sample-no-manifest) pass
		/// their first value as {0} and the second as {1}, so the title, framework or description
		/// comes first and the path second. Both "website" and "publisher-url" set the same
		/// PublisherUrl, so whichever is parsed last wins.
		/// </summary>
		OptionSet BuildOptionSet (PackageSpec spec)
		{
			return new OptionSet () {
				 "Usage: xamarin-component create <path> [arguments]",
				"Builds a new package at <path>. The package must be named Name-Version.xam.",
				"Any properties that are not specified on the command line will be prompted for by the tool.",
				String.Empty,
				"Options:",
				{ "name=", "human readable {name}", name => spec.Name = name },
				{ "publisher=", "name of the {publisher}", publisher => spec.Publisher = publisher },
				{ "website=", "the publisher's {website}", website => spec.PublisherUrl = website },
				{ "publisher-url=", "the publisher's {website}", website => spec.PublisherUrl = website },
				{ "docs=", "a {URL} for any online documentation or support resources associated with the component", docs => spec.DocsUrl = docs },
				{ "monodoc=", "a {directory} that contains monodoc .tree, .zip, and .source files documenting the API", dir => spec.MonodocsPath = dir },
				{ "srcurl=", "a {URL} for an online source code repository (GitHub, etc.)", src => spec.SrcUrl = src },
				{ "summary=", "a {description} of the component (max 160 characters)", summary => spec.Summary = summary },
				{ "screenshot=", "an optional screenshot {1:path} and {0:title} to include (recommended size is 700x400)", (title, path)  => spec.ScreenshotSpecs.Add (new ScreenshotSpec (path, title)) },
				{ "popover=", "an optional popover {image} (size is 320x200)", popover => spec.PopoverPath = popover },
				{ "details=", "{path} to Details.md file", details => spec.DetailsPath = details },
				{ "license=", "{path} to License.md file", license => spec.LicensePath = license },
				{ "getting-started=", "{path} to GettingStarted.md file", gettingStarted => spec.GettingStartedPath = gettingStarted },
				{ "icon=", "{path} to an icon file (e.g. Component_512x512.png)", icon =>
				{
					// The \1 back-reference forces both sides of the size to be the same digits.
					// With Id "Foo", "Foo_512x512.png" matches and "Foo_512x256.png" throws
					// InvalidPackageException. The pattern is not anchored, so a directory prefix
					// before the file name is accepted.
					var regexFormat = string.Format (@"{0}_(\d+)x\1\.png", spec.PackageFileName.Id);
					var iconFormat = string.Format ("{0}_<size>x<size>.png", spec.PackageFileName.Id);
					if (!Regex.IsMatch (icon, regexFormat)) {
						throw new InvalidPackageException (
							"Icon name does not match format. Expected format is " 
							+ iconFormat + ", with a square size, but got " + icon);
					}
					spec.IconPaths.Add (icon);
				} },
				{ "library=", "path to a {1:library} (DLL) and its {0:framework} ID (e.g. 'ios')", (fx, path) => spec.LibrarySpecs.Add (new LibrarySpec (path, fx)) },
				{ "sample=", "{1:path} to a sample solution and its {0:description}. The first sentence of the description is used as the sample's name and the remaining sentences are it summary.", (description, path) => ProcessSample (spec, description, path, true) },
				{ "sample-no-manifest=", "{1:path} to a sample solution and its {0:description}. This sample will not be written into the manifest file. The first sentence of the description is used as the sample's name and the remaining sentences are it summary.", (description, path) => ProcessSample (spec, description, path, false) },
				{ "source=", "{path} to the solution file of the component's source code", path => spec.SourcePath = path },
				{ "in=", "use existing {package} as a template to pre-fill information", @in => inPackage = @in },
				{ "interactive", "build the package interactively by answering questions", v => interactive = v != null },
				{ "help", "show this help", v => showHelp = v != null },
			};
		}
		
		/// <summary>
		/// Asks for one screenshot's title and path, then whether to continue. The callback's bool
		/// is true only for a case-insensitive "y" or "yes", and that value drives the caller's
		/// loop.
		/// </summary>
		static void PromptForScreenshotProperties (Action<string, string, bool> callback)
		{
			string title = null, path = null;
			var keepLooping = false;
			
			Utility.PromptForSimpleProperty ("A title for this screenshot? ", (inTitle) => { title = inTitle; }, false);
			Utility.PromptForSimpleProperty ("The path to the screenshot?  ", (inPath) => { path = inPath; }, false);
			Utility.PromptForSimpleProperty ("Do you have more screenshots you wish to add? ", (inLoop) => { inLoop = inLoop.ToLower (); keepLooping = inLoop.Equals ("y") || inLoop.Equals ("yes"); }, false);
			
			callback.Invoke (title, path, keepLooping);
		}
		
		/// <summary>
		/// Same pattern as the screenshot prompt, collecting a framework ID and a library path.
		/// </summary>
		static void PromptForLibraryProperties (Action<string, string, bool> callback)
		{
			string framework = null, path = null;
			var keepLooping = false;
			
			Utility.PromptForSimpleProperty ("Which framework does this library belong to (ios, android, etc.)? ", (inFramework) => { framework = inFramework; }, false);
			Utility.PromptForSimpleProperty ("The path to the library? ", (inPath) => { path = inPath; }, false);
			Utility.PromptForSimpleProperty ("Do you have more libraries you wish to add? ", (inLoop) => { inLoop = inLoop.ToLower (); keepLooping = inLoop.Equals ("y") || inLoop.Equals ("yes"); }, false);
			
			callback.Invoke (framework, path, keepLooping);
		}
		
		/// <summary>
		/// Collects path, name and summary separately, rather than parsing one description as
		/// ProcessSample does, plus the continue flag.
		/// </summary>
		static void PromptForSampleProperties (Action<string, string, string, bool> callback)
		{
			string path = null, name = null, summary = null;
			var keepLooping = false;
			
			Utility.PromptForSimpleProperty ("What is the path to the sample? ", (x) => { path = x; }, false);
			Utility.PromptForSimpleProperty ("The name of the sample? ", (x) => { name = x; }, false);
			Utility.PromptForSimpleProperty ("A summary for the sample? ", (x) => { summary = x; }, false);
			Utility.PromptForSimpleProperty ("Do you have more samples you wish to add? ", (inLoop) => { inLoop = inLoop.ToLower (); keepLooping = inLoop.Equals ("y") || inLoop.Equals ("yes"); }, false);
			
			callback.Invoke (path, name, summary, keepLooping);
		}
		
		/// <summary>
		/// Template archives keep component assets under "{Id}-{Version}/component/". For example,
		/// Id "Foo", Version "1.0" and screenshot "shots/a.png" give the entry
		/// "Foo-1.0/component/shots/a.png". Zip entry names always use '/', hence string.Join
		/// rather than Path.Combine.
		/// </summary>
		void ExtractScreenshotFromTemplatePackage (string inPackage, ComponentManifest inPackageManifest, string screenshotPath, string destinationPath)
		{
			var id = string.Format ("{0}-{1}", inPackageManifest.Id, inPackageManifest.Version);
			var inZipScreenshotPath = string.Join ("/", id, "component", screenshotPath);
			ExtractFileFromTemplatePackage (inPackage, inZipScreenshotPath, destinationPath);
		}
		
		/// <summary>
		/// Fixed entry "{Id}-{Version}/component/Details.md". A template without it makes
		/// ExtractFileFromTemplatePackage throw.
		/// </summary>
		void ExtractDetailsFileFromPackage (string inPackage, ComponentManifest manifest, string temporaryDetailsPath)
		{
			var id = string.Format ("{0}-{1}", manifest.Id, manifest.Version);
			var pathInsideZip = string.Join ("/", id, "component", "Details.md");
			ExtractFileFromTemplatePackage (inPackage, pathInsideZip, temporaryDetailsPath);
		}
		
		/// <summary>
		/// Fixed entry "{Id}-{Version}/component/GettingStarted.md". It is required in the same way
		/// as Details.md.
		/// </summary>
		void ExtractGettingStartedFileFromPackage (string inPackage, ComponentManifest manifest, string temporaryGettingStartedPath)
		{
			var id = string.Format ("{0}-{1}", manifest.Id, manifest.Version);
			var pathInsideZip = string.Join ("/", id, "component", "GettingStarted.md");
			ExtractFileFromTemplatePackage (inPackage, pathInsideZip, temporaryGettingStartedPath);
		}
		
		/// <summary>
		/// Fixed entry "{Id}-{Version}/component/License.md". It is required in the same way as
		/// Details.md.
		/// </summary>
		void ExtractLicenseFileFromPackage (string inPackage, ComponentManifest manifest, string temporaryLicensePath)
		{
			var id = string.Format ("{0}-{1}", manifest.Id, manifest.Version);
			var pathInsideZip = string.Join ("/", id, "component", "License.md");
			ExtractFileFromTemplatePackage (inPackage, pathInsideZip, temporaryLicensePath);
		}
		
		/// <summary>
		/// Copies every file entry whose name begins with zipPath (ordinal comparison) into
		/// destinationPath, keeping the sub-folder layout below that prefix. It is used for whole
		/// folders such as lib/&lt;framework&gt;, samples/&lt;id&gt; and src.
		/// </summary>
		void ExtractFilesFromTemplatePackage (string inPackage, string zipPath, string destinationPath)
		{
			const int bufferSize = 1024*8;
			
			var zf = new ZipFile (inPackage);
			var entries = from ZipEntry x in zf where x.Name.StartsWith (zipPath, StringComparison.Ordinal) select x;
			foreach (var entry in entries) {
				// The folder's own directory entry has no file content to copy.
				if (entry.Name == zipPath + "/") continue; // root directory in zip
				if (entry.IsDirectory) continue;
				var relativePath = entry.Name.Replace (zipPath, string.Empty);
				// Leading and trailing slashes are trimmed because Path.Combine returns its second
				// argument alone when that argument is rooted, which would drop destinationPath.
				var fullPath = Path.Combine (destinationPath, relativePath.Trim ('/'));
				// An entry name containing ".." segments can resolve outside destinationPath once
				// combined. Such an entry aborts the whole extraction before anything is written
				// for it.
				if (!IsInsideDirectory (destinationPath, fullPath)) {
					throw new InvalidPackageException (string.Format (
						"Invalid component package {0}, entry {1} points outside of its folder.", inPackage, entry.Name));
				}
				var parentPath = Path.GetDirectoryName (fullPath);
				// Archives may omit directory entries, so each file's parent folder is created
				// here. CreateDirectory does nothing if the folder already exists.
				Directory.CreateDirectory (parentPath);
				
				using (var sourceStream = zf.GetInputStream (entry))
				using (var targetStream = File.Create (fullPath)) {
					var buffer = new byte[bufferSize];
					var read = 0;
					// Copies in 8 KB chunks until Read returns 0 at the end of the entry stream.
					// File.Create above truncates any earlier file at the same path.
					while ((read = sourceStream.Read (buffer, 0, buffer.Length)) > 0) {
						targetStream.Write (buffer, 0, read);
					}
				}
			}
		}
		
		/// <summary>
		/// Both paths are made absolute, and a single separator is appended to the base. This way
		/// "/tmp/a" does not accept "/tmp/ab/x" as inside it, while "/tmp/a/b" passes. The base
		/// itself ("/tmp/a") returns false, and the comparison is case-sensitive.
		/// </summary>
		static bool IsInsideDirectory (string baseDirectory, string path)
		{
			var fullBase = Path.GetFullPath (baseDirectory).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath (path).StartsWith (fullBase, StringComparison.Ordinal);
		}
		
		void ExtractFileFromTemplatePackage (string inPackage, string pathInsideZip, string destinationPath)
		{
			var zf = new ZipFile (inPackage);
			// GetEntry needs the exact entry name and returns null when it is absent, which
			// becomes an InvalidPackageException naming the missing file.
			var entry = zf.GetEntry (pathInsideZip);
			if (entry == null) {
				throw new InvalidPackageException (string.Format (
					"Invalid component package {0}, missing file {1}.", inPackage, pathInsideZip));
			}
			
			string parentPath = Path.GetDirectoryName (destinationPath);
			Directory.CreateDirectory (parentPath);

			const int bufferSize = 1024*8;
			using (var sourceStream = zf.GetInputStream (entry)) {
				// An existing file at destinationPath is truncated before writing.
				using (var targetStream = File.Create (destinationPath)) {
					byte[] data = new byte[bufferSize];
					int read;
					while ((read = sourceStream.Read (data, 0, data.Length)) > 0) {
						targetStream.Write (data, 0, read);
					}
				}
			}
		}

		/// <summary>
		/// Entry point. args[0] is the output package path, and the remaining arguments are
		/// options. Each spec field is filled only if it is still empty after parsing: from the
		/// template when one was loaded, otherwise by prompting in interactive mode.
		/// </summary>
		public void Invoke (string[] args)
		{
			ComponentPackage templatePackage = null;

			// The option callbacks only ever set these fields, so they are reset here for a
			// handler instance that is invoked more than once.
			inPackage = null;
			showHelp = false;
			interactive = false;
			
			if (args.Length < 1)
				throw new ArgumentException ("Expected <path> argument.");

			var packagePath = args[0];
			var spec = new PackageSpec (packagePath);
			var options = BuildOptionSet (spec);
			
			try {
				options.Parse (args.Skip (1));
			} catch (OptionException e) {
				Console.Write ("xpkg: ");
				Console.WriteLine (e.Message);
				Console.WriteLine ("Try `xamarin-component create-manually --help' for more information.");
				// The parse error text has already been printed. The failing option's name is
				// passed as the exception's parameter name.
				throw new ArgumentException ("Bad argument", e.OptionName);
			}

			if (showHelp) {
				options.WriteOptionDescriptions (Console.Out);
				return;
			}
			
			// A --in path that does not exist is ignored without an error, and the command then
			// falls back to prompts or leaves fields unset.
			if (inPackage != null && File.Exists (inPackage)) {
				templatePackage = new ComponentPackage (inPackage);
			}
			
			if (spec.Name == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("What is the name of the component? ", (name) => { spec.Name = name; }, false);
				} else {
					spec.Name = templatePackage.Manifest.Name;
				}
			}
			if (spec.Publisher == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("Who is the publisher of this component? ", (publisher) => { spec.Publisher = publisher; }, false);
				} else {
					spec.Publisher = templatePackage.Manifest.Publisher;
				}
			}
			if (spec.PublisherUrl == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("What is this component's website? ", (website) => { spec.PublisherUrl = website; }, false);
				} else {
					spec.PublisherUrl = templatePackage.Manifest.PublisherUrl;
				}
			}
			if (spec.DocsUrl == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("Enter an (optional) URL for online documentation or additional support resources: ", (docsUrl) => { spec.DocsUrl = docsUrl; }, true);
				} else {
					spec.DocsUrl = templatePackage.Manifest.DocsUrl;
				}
			}
			if (spec.Summary == null) {
				if (templatePackage == null) { 
					if (interactive)
						Utility.PromptForSimpleProperty ("Give a short (160 character maximum) summary for your component: ", (summary) => { spec.Summary = summary; }, false);
				} else {
					spec.Summary = templatePackage.Manifest.Summary;
				}
			}
			
			//build a list of temporary files to clean up when we are done
			var temporaryFiles = new List<string> ();
			
			// This block runs only when no --screenshot option was given, so template screenshots
			// never mix with command-line ones.
			if (!spec.ScreenshotSpecs.Any ()) {
				if (templatePackage == null) {
					if (interactive) {
						Utility.PromptForSimpleProperty ("Do you want to include any screenshots? ", (includeScreenshots) => {
							includeScreenshots = includeScreenshots.ToLower ();
							
							if (includeScreenshots.Equals ("yes") || includeScreenshots.Equals ("y")) {
								//loop until they don't have any more screenshots
								var loop = true;
								while (loop) {
									PromptForScreenshotProperties ((title, path, keepLooping) => {
										spec.ScreenshotSpecs.Add (new ScreenshotSpec (path, title));
										loop = keepLooping;
									});
								}
							}
						}, false);
					}
				} else {
					spec.ScreenshotSpecs.AddRange ((templatePackage.Manifest.Screenshots ?? new List<ComponentScreenshot> ()).Select (ss => {
						var screenshotPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, Path.GetFileName (ss.Src));
						ExtractScreenshotFromTemplatePackage (inPackage, templatePackage.Manifest, ss.Src, screenshotPath);
						temporaryFiles.Add (screenshotPath);
						return new Packaging.Creation.ScreenshotSpec (screenshotPath, ss.Title);
					}));
				}
			} 
			
			// The popover is optional. From a template it is copied only when HasPopover is true,
			// always from the entry "component/popover.png".
			if (spec.PopoverPath == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("Enter the path to an optional popover image (sized 320x200): ", (popover) => { spec.PopoverPath = popover; }, true);
				} else if (templatePackage.HasPopover) {
					var destinationPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, "popover.png");
					ExtractScreenshotFromTemplatePackage (inPackage, templatePackage.Manifest, "popover.png", destinationPath);
					temporaryFiles.Add (destinationPath);
					spec.PopoverPath = destinationPath;
				}
			}
			
			// With a template, Details.md, GettingStarted.md and License.md are always extracted.
			// A template lacking any of them fails the command with InvalidPackageException.
			if (spec.DetailsPath == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("Enter the path to a Details.md file: ", (details) => { spec.DetailsPath = details; }, false);
				} else {
					var detailsPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, "Details.md");
					ExtractDetailsFileFromPackage (inPackage, templatePackage.Manifest, detailsPath);
					temporaryFiles.Add (detailsPath);
					spec.DetailsPath = detailsPath;
				}
			}
			
			if (spec.GettingStartedPath == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("Enter the path to a GettingStarted.md file: ", (gettingStarted) => { spec.GettingStartedPath = gettingStarted; }, false);
				} else {
					var gettingStartedPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, "GettingStarted.md");
					ExtractGettingStartedFileFromPackage (inPackage, templatePackage.Manifest, gettingStartedPath);
					temporaryFiles.Add (gettingStartedPath);
					spec.GettingStartedPath = gettingStartedPath;
				}
			}
			
			if (spec.LicensePath == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("Enter the path to a License.md file: ", (lic) => { spec.LicensePath = lic; }, false);
				} else {
					var licPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, "License.md");
					ExtractLicenseFileFromPackage (inPackage, templatePackage.Manifest, licPath);
					temporaryFiles.Add (licPath);
					spec.LicensePath = licPath;
				}
			}
			
			// An empty path ends the interactive icon loop. The 128x128/512x512 rule is only
			// printed here and is not checked in this method.
			if (!spec.IconPaths.Any ()) {
				if (templatePackage == null) {
					if (interactive) {
						Console.WriteLine ("You must include at least one of the following icon sizes: 128x128, 512x512.");
						
						var loop = true;
						while (loop) {
							Utility.PromptForSimpleProperty ("Enter a path to an icon (or press enter to end the list): ", (icon) => {
								if (string.IsNullOrWhiteSpace (icon)) {
									loop = false;
									return;
								}
								
								spec.IconPaths.Add (icon);
							}, true);
						}
					}
				} else {
					// Each provided icon name maps to the entry "component/icons/<name>.png". The
					// lambda returns null for a file name already in IconPaths, and the Where
					// drops those nulls. The containment check rejects names with ".." that would
					// escape the temp folder.
					spec.IconPaths.AddRange (templatePackage.ProvidedIcons.Select (icon => {
						var iconFileName = string.Format ("{0}.png", icon);
						if (spec.IconPaths.Any (i => Path.GetFileName (i).Equals (iconFileName)))
							return null;
						var destinationPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, iconFileName);
						if (!IsInsideDirectory (Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id), destinationPath)) {
							throw new InvalidPackageException (string.Format (
								"Invalid component package {0}, bad icon name {1}.", inPackage, icon));
						}
						var id = string.Format ("{0}-{1}", templatePackage.Manifest.Id, templatePackage.Manifest.Version);
						var pathInsideZip = string.Join ("/", id, "component", "icons", iconFileName);
						ExtractFileFromTemplatePackage (inPackage, pathInsideZip, destinationPath);
						temporaryFiles.Add (destinationPath);
						return destinationPath;
					}).Where (i => !string.IsNullOrWhiteSpace (i)));
				}
			}
			
			// Only top-level extracted files with one of these exact, case-sensitive extensions
			// become libraries. For example, "Foo.dll" is added while "Foo.xml" and "Foo.DLL" are
			// skipped.
			var libraryExtensionsToCheck = new[] { ".dll", ".so", ".dylib" };
			if (!spec.LibrarySpecs.Any ()) {
				if (templatePackage == null) {
					if (interactive) {
						Console.WriteLine ("You must include at least one library in the component package.");
						
						var loop = true;
						while (loop) {
							PromptForLibraryProperties ((framework, path, keepLooping) => {
								spec.LibrarySpecs.Add (new LibrarySpec (path, framework));
								loop = keepLooping;
							});
						}
					}
				} else {
					// Each available framework's whole "{Id}-{Version}/lib/<framework>" folder is
					// unzipped to "<temp>/<Id>/lib/<framework>". Directory.GetFiles then lists
					// only the top level of that folder, so files in sub-folders are extracted but
					// not added as libraries.
					foreach (var framework in templatePackage.AvailableFrameworks) {
						var id = string.Format ("{0}-{1}", templatePackage.Manifest.Id, templatePackage.Manifest.Version);
						var destinationPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, "lib", framework);
						var pathInsideZip = string.Join ("/", id, "lib", framework);
						
						ExtractFilesFromTemplatePackage (inPackage, pathInsideZip, destinationPath);
						
						var extractedLibraryFiles = Directory.GetFiles (destinationPath);
						foreach (var file in extractedLibraryFiles) {
							// Skips a file whose name is already registered for the same
							// framework.
							if (spec.LibrarySpecs.Any (ls => Path.GetFileName (ls.FilePath) == Path.GetFileName (file) && ls.Framework == framework)) continue;
							if (!libraryExtensionsToCheck.Contains (Path.GetExtension (file))) continue;
							spec.LibrarySpecs.Add (new LibrarySpec (file, framework));
						}
					}
				}
			}
			
			if (!spec.SampleSpecs.Any ()) {
				if (templatePackage == null) {
					if (interactive) {
						Console.WriteLine ("You must include at least one sample in the component package.");
						
						var loop = true;
						while (loop) {
							PromptForSampleProperties ((path, name, summary, keepLooping) => {
								spec.SampleSpecs.Add (new SampleSpec (path, name, summary, true));
								loop = keepLooping;
							});
						}
					}
				} else {
					// Each sample folder is extracted under "<temp>/<Id>/samples/<sample Id>". The
					// solution is then expected at "<sample Id>.sln" directly inside it, for
					// example "Demo/Demo.sln". sample.Id is checked first so that it cannot point
					// outside the samples folder.
					foreach (var sample in templatePackage.Manifest.Samples) {
						var id = string.Format ("{0}-{1}", templatePackage.Manifest.Id, templatePackage.Manifest.Version);
						var destinationPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, "samples", sample.Id);
						if (!IsInsideDirectory (Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, "samples"), destinationPath)) {
							throw new InvalidPackageException (string.Format (
								"Invalid component package {0}, bad sample id {1}.", inPackage, sample.Id));
						}
						var pathInsideZip = string.Join ("/", id, "samples", sample.Id);
						
						ExtractFilesFromTemplatePackage (inPackage, pathInsideZip, destinationPath);
						var solutionPath = Path.Combine (destinationPath, sample.Id + ".sln");
						spec.SampleSpecs.Add (new SampleSpec (solutionPath, sample.Name, sample.Summary, true));
					}
				}
			}
			
			if (spec.SourcePath == null) {
				if (templatePackage == null) {
					if (interactive)
						Utility.PromptForSimpleProperty ("Do you want to include source with your component? ", (includeSource) => {
							// A null answer is treated as empty, so it counts as "no".
							includeSource = (includeSource ?? string.Empty).ToLower ();
							
							if (includeSource.Equals ("y") || includeSource.Equals ("yes")) {
								Utility.PromptForSimpleProperty ("Enter the path to the solution file of your source: ", (sln) => { spec.SourcePath = sln; }, false);
							}
						}, true);
				} else if (templatePackage.HasSource) {
					var id = string.Format ("{0}-{1}", templatePackage.Manifest.Id, templatePackage.Manifest.Version);
					var destinationPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.Id, "src");
					var pathInsideZip = string.Join ("/", id, "src");
					
					ExtractFilesFromTemplatePackage (inPackage, pathInsideZip, destinationPath);
					// First throws InvalidOperationException if the extracted src folder has no
					// top-level file with the exact ".sln" extension.
					spec.SourcePath = Directory.GetFiles (destinationPath).First (x => Path.GetExtension (x).Equals (".sln"));
				}
			}
			
			var creator = new PackageCreator ();
			creator.CreatePackage (spec);
			
			// The package file has already been written when validation runs. A validation error
			// is printed with a note and rethrown with its original stack, and the temp cleanup
			// below is then skipped.
			try {
				creator.ValidatePackage (spec.PackagePath);
			} catch (Exception) {
				Console.WriteLine ("Package was created but had this error:");
				throw;
			}
			
			// Deletes only the single files recorded above (screenshots, popover, Markdown files,
			// icons). A failed delete is printed and does not stop the loop or fail the command.
			foreach (var file in temporaryFiles) {
				try {
					File.Delete (file);
				} catch (Exception e) {
					Console.WriteLine ("Can't delete temporary screenshot from {0}.", file);
					Console.WriteLine (e);
				}
			}
		}
	}
}
