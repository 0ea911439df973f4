/*
 * Builds a component package as a zip archive from a PackageSpec, with every entry placed under
 * the spec's RootDirectoryName. CreatePackage opens one ZipOutputStream and passes it to each
 * writer in a fixed order: the generated Manifest.xml, the markdown and image files, the library
 * files, the samples, the source tree and finally the docs. Samples are not copied as they are:
 * project files are rewritten so that references to assemblies matching a packaged library become
 * library references, and the solution is then rewritten without the projects those references
 * replaced. Every entry goes through WriteEntry, which rewinds its source stream before copying
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace Xamarin.Components.Packaging.Creation
{
	/// <summary>
	/// Instances hold only the path comparison mode; all other state is passed in as the
	/// PackageSpec and the open zip stream.
	/// </summary>
	public class PackageCreator
	{
		/// <summary>
		/// For a library such as "Foo.dll", WriteLibrary looks in the same folder for Foo.dll,
		/// Foo.mdb, Foo.pdb, Foo.xml and Foo.config and packs whichever of them exist.
		/// </summary>
		static readonly string[] LibraryExtensionsToInclude = new[] { ".dll", ".mdb", ".pdb", ".xml", ".config" };
		/// <summary>
		/// WriteDirectory tests these against the bare file or folder name, not the full path, and
		/// a match skips a folder's whole subtree. Anchored patterns such as ^bin$ match only that
		/// exact name, unanchored ones such as TestResults match anywhere in a name, and ^\. skips
		/// every name that starts with a dot.
		/// </summary>
		static readonly Regex[] IgnorePatterns = new[] {
			new Regex("Thumbs\\.db", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("^bin$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("^obj$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("^Debug$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("^Release$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("test\\-results", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("TestResults", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("\\.userprefs$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("\\.suo$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("\\.user$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("\\.build$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("^\\.", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("\\.DS_Store", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("\\.DotSettings", RegexOptions.IgnoreCase | RegexOptions.Compiled),
			new Regex("\\.pidb", RegexOptions.IgnoreCase | RegexOptions.Compiled)
		};
		/// <summary>
		/// Captures the quoted .csproj path that follows a comma on a solution Project line; for `=
		/// "HelloWorld", "HelloWorld/HelloWorld.csproj", "{...}"` group 1 is
		/// HelloWorld/HelloWorld.csproj.
		/// </summary>
		static readonly Regex SolutionProjectRegex = new Regex(@",\s*""(.*?\.csproj)""");
		
		/// <summary>
		/// Used for every file-name and path-prefix comparison below: case-insensitive on Mac and
		/// Windows, case-sensitive on any other platform.
		/// </summary>
		readonly StringComparison comparison;
		
		public PackageCreator ()
		{
			if (Platform.IsMac || Platform.IsWindows) {
				comparison = StringComparison.OrdinalIgnoreCase;
			} else {
				comparison = StringComparison.Ordinal;
			}
		}
		
		public void ValidatePackage (string packagePath)
		{
			// All validation happens in the ComponentPackage constructor; the instance is
			// discarded, so an exception from it is the only result.
			new ComponentPackage (packagePath);
		}
		
		public void CreatePackage (PackageSpec spec)
		{
			// If deleting the old package fails with an IOException, that error is ignored, and
			// File.Create below then either truncates the existing file or throws.
			try {
				if (File.Exists(spec.PackagePath)) {
					File.Delete(spec.PackagePath);
				}	
			} catch (IOException) {
				// ignore file locked error
			}
			
			using (var fsOut = File.Create(spec.PackagePath))
			using (var zipStream = new ZipOutputStream(fsOut)) {
				WriteManifest(zipStream, spec);
				// WriteFile throws for an empty or missing path, so Details, License and
				// GettingStarted are required, while the popover is written only when a path is
				// given.
				WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/component/Details.md", spec.DetailsPath);
				WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/component/License.md", spec.LicensePath);
				WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/component/GettingStarted.md", spec.GettingStartedPath);
				if (!string.IsNullOrEmpty(spec.PopoverPath))
					WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/component/popover.png", spec.PopoverPath);
				
				foreach (var iconPath in spec.IconPaths) {
					var iconFileName = Path.GetFileName (iconPath);
					// Everything from the first underscore onward is kept and prefixed with the
					// package id, so "icon_128x128.png" with id "bar" becomes "bar_128x128.png"; a
					// name without an underscore is kept unchanged.
					var index = iconFileName.IndexOf ("_", StringComparison.Ordinal);
					if (index >= 0)
						iconFileName = spec.PackageFileName.Id + iconFileName.Substring (index);
					WriteFile (zipStream, spec.PackageFileName.RootDirectoryName + "/component/icons/" + iconFileName, iconPath);
				}
				
				foreach (var screenshotSpec in spec.ScreenshotSpecs) {
					WriteScreenshot (zipStream, spec, screenshotSpec);
				}
				
				foreach (var librarySpec in spec.LibrarySpecs) {
					WriteLibrary (zipStream, spec, librarySpec);
				}
				
				foreach (var sampleSpec in spec.SampleSpecs) {
					WriteSample (zipStream, spec, sampleSpec);
				}
				
				// Writes nothing when the spec has no SourcePath.
				WriteSource (zipStream, spec);
				
				// A prebuilt monodocs directory is used when one is given; otherwise docs are
				// generated from the libraries' XML doc files. Both paths do nothing when SkipDocs
				// is set.
				if (!string.IsNullOrEmpty(spec.MonodocsPath))
					WriteMonodocs (zipStream, spec);
				else 
					WriteMonodocsUsingXmldocs (zipStream, spec);
			}
		}

		/// <summary>
		/// Builds the manifest in memory; the format attribute is the highest value in
		/// ComponentManifest.KnownFormats.
		/// </summary>
		void WriteManifest (ZipOutputStream zipStream, PackageSpec spec)
		{
			var ms = new MemoryStream ();
			var xws = new XmlWriterSettings {
				Indent = true,
				Encoding = Encoding.UTF8
			};
			// The writer is flushed but never closed; WriteEntry rewinds the MemoryStream so the
			// whole buffered XML is copied into the zip.
			var xw = XmlWriter.Create (ms, xws);
			
			xw.WriteStartElement ("component");
			xw.WriteAttributeString ("format", ComponentManifest.KnownFormats.Max ().ToString (CultureInfo.InvariantCulture));
			xw.WriteAttributeString ("id", spec.PackageFileName.Id);
			
			var name = spec.Name;
			// A blank name falls back to the package id.
			if (string.IsNullOrWhiteSpace (name))
				name = spec.PackageFileName.Id;
			xw.WriteElementString ("name", name);
			// publisher, publisher-url and summary are always written, possibly empty, while
			// docs-url and src-url appear only when they are non-blank.
			xw.WriteElementString ("publisher", spec.Publisher ?? string.Empty);
			xw.WriteElementString ("publisher-url", spec.PublisherUrl ?? string.Empty);
			if (!string.IsNullOrWhiteSpace (spec.DocsUrl))
				xw.WriteElementString ("docs-url", spec.DocsUrl);
			if (!string.IsNullOrWhiteSpace (spec.SrcUrl))
				xw.WriteElementString ("src-url", spec.SrcUrl);
			xw.WriteElementString ("version", spec.PackageFileName.Version);
			xw.WriteElementString ("summary", spec.Summary ?? string.Empty);
			
			if (spec.ScreenshotSpecs.Any ()) {
				xw.WriteStartElement ("screenshots");
				foreach (var screenshot in spec.ScreenshotSpecs) {
					xw.WriteStartElement ("img");
					// The src path is relative to the component folder and matches where
					// WriteScreenshot stores the same FileName.
					xw.WriteAttributeString ("src", "screenshots/" + screenshot.FileName);
					xw.WriteAttributeString ("title", screenshot.Title);
					xw.WriteEndElement ();
				}
				xw.WriteEndElement ();
			}
			
			// The samples element is written whenever any sample exists, so it stays empty when no
			// sample has WriteIntoManifest set.
			if (spec.SampleSpecs.Any ()) {
				xw.WriteStartElement ("samples");
				foreach (var sample in spec.SampleSpecs.Where (ss => ss.WriteIntoManifest)) {
					try {
						// A rejected sample id is turned into an ApplicationException whose
						// message states the naming rule for the solution.
						ComponentManifest.CheckSampleId (sample.SampleId);
					} catch (InvalidManifestException) {
						throw new ApplicationException ("Sample solution names may contain only letters, digits, dashes, spaces, and full stops.");
					}
					xw.WriteStartElement ("sample");
					xw.WriteAttributeString ("id", sample.SampleId);
					xw.WriteElementString ("name", sample.Name);
					xw.WriteElementString ("summary", sample.Summary);
					xw.WriteEndElement ();
				}
				xw.WriteEndElement ();
			}
			
			xw.WriteEndElement ();
			
			xw.Flush ();
			
			WriteEntry (zipStream, spec.PackageFileName.RootDirectoryName + "/component/Manifest.xml", ms);
		}
		
		void WriteLibrary (ZipOutputStream zipStream, PackageSpec spec, LibrarySpec library)
		{
			// Framework becomes the lib/<framework>/ folder name, so an empty value would give an
			// unusable entry path.
			if (string.IsNullOrEmpty(library.Framework)) {
				throw new ApplicationException("Library framework must be specified.");
			}
			
			if (string.IsNullOrEmpty(library.FilePath)) {
				throw new ApplicationException("Library path must be specified.");
			} else if (!File.Exists(library.FilePath)) {
				throw new ApplicationException("Library file does not exist: " + library.FilePath);
			}
			
			var dir = Path.GetDirectoryName(library.FilePath);
			// A bare file name such as "Foo.dll" has an empty directory name, so the files are
			// looked up in the current directory.
			if (string.IsNullOrWhiteSpace (dir))
				dir = Environment.CurrentDirectory;
			var libraryName = Path.GetFileNameWithoutExtension(library.FilePath);
			foreach (var ext in LibraryExtensionsToInclude) {
				var fileName = libraryName + ext;
				var filePath = Path.GetFullPath(Path.Combine(dir, fileName));
				
				// Missing sidecar files are skipped without an error.
				if (!File.Exists(filePath))
					continue;
				
				WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/lib/" + library.Framework + "/" + fileName, filePath);
			}
		}
		
		void WriteScreenshot (ZipOutputStream zipStream, PackageSpec spec, ScreenshotSpec screenshot)
		{
			WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/component/screenshots/" + screenshot.FileName, screenshot.FilePath);
		}
		
		/// <summary>
		/// Packs a sample solution under samples/&lt;solution name&gt;/. Only files inside the
		/// directories of projects listed in the .sln are copied; .csproj files are rewritten, and
		/// the .sln is written last without the projects that the rewrites replaced.
		/// </summary>
		void WriteSample (ZipOutputStream zipStream, PackageSpec spec, SampleSpec sampleSpec)
		{
			var solutionPath = sampleSpec.FilePath;
			if (string.IsNullOrEmpty(solutionPath)) {
				throw new ApplicationException("Sample solution path must be specified.");
			} else if (Path.GetExtension(solutionPath).ToLowerInvariant() != ".sln") {
				throw new ApplicationException("Sample paths must point to solution files.");
			} else if (!File.Exists(solutionPath)) {
				throw new ApplicationException("Sample solution does not exist: " + solutionPath);
			}
			
			var dirintoPackage = spec.PackageFileName.RootDirectoryName + "/samples/" + Path.GetFileNameWithoutExtension(solutionPath);
			var solutionRootDirectory = Path.GetDirectoryName(solutionPath);
			
			// Each line that starts with "Project" must split into exactly three comma-separated
			// parts. The second part, unquoted, is the project path, and the line yields that
			// project's directory; the example line gives <solutionDir>/HelloWorld.
			var directoriesToInclude = File.ReadAllLines(solutionPath).AsParallel().Where(l => l.StartsWith("Project", StringComparison.Ordinal)).Select((line, lineNumber) => {
				// line looks like:
				// Project("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}") = "HelloWorld", "HelloWorld/HelloWorld.csproj", "{750A0E47-702D-44B5-BA2D-410B05F6E890}"
				var splitLine = line.Split(',');
				if (splitLine.Length != 3) {
					throw new ApplicationException("Sample solution has invalid project reference on line " + lineNumber + ".");
				}
				
				var projectRelativePath = splitLine[1].Trim().Trim('"');
				
				// Convert windows paths to native
				if (!Platform.IsWindows) {
					// Solution files store backslash paths, so off Windows these are converted to
					// the native separator before they are combined.
					projectRelativePath = projectRelativePath.Replace("\\", Path.DirectorySeparatorChar.ToString());
				}
				
				var projectPath = Path.Combine(solutionRootDirectory, projectRelativePath);
				return Path.GetDirectoryName(projectPath);
			}).ToList();
			
			var projectsToExclude = new List<string>();

			WriteDirectory(zipStream, dirintoPackage, Path.GetDirectoryName(solutionPath), (zs, en, p) => {
				// A file is kept only if its path starts with some project directory, so a project
				// that sits in the solution's own folder lets every file in that folder through.
				if (!directoriesToInclude.Any(dir => p.StartsWith(dir, comparison))) {
					return;
				}
				
				var name = Path.GetFileName(p);	
				var xamarinzip = spec.PackageFileName.RootDirectoryName  + ".xam";
				var solutionName = Path.GetFileName(solutionPath);
				
				// The solution file is skipped here because WriteSampleSolution writes a filtered
				// copy of it, and a file named <root>.xam is skipped as well.
				if (name.Equals(solutionName, comparison) || name.Equals(xamarinzip)) {
					return;
				}				
				
				// The extension test is exact and case-sensitive, so only files ending in
				// ".csproj" are rewritten and all others are copied byte for byte.
				if (Path.GetExtension(p)  == ".csproj") {
					var excluded = WriteSampleCsproj(spec, zs, en, p);
					projectsToExclude.AddRange(excluded);
				} else	{
					WriteFile(zs, en, p);
				}
			});
			
			// This must run after the directory walk, because projectsToExclude is filled only
			// while the .csproj files are being rewritten.
			WriteSampleSolution(zipStream, dirintoPackage + "/" + Path.GetFileName(solutionPath), solutionPath, projectsToExclude);
		}
		
		/// <summary>
		/// Copies the .sln line by line, dropping every Project block whose project path, resolved
		/// to a full path, appears in projectsToExclude; both sides are built with
		/// Path.GetFullPath, and Contains compares them exactly.
		/// </summary>
		void WriteSampleSolution(ZipOutputStream zipStream, string entryName, string filePath, IEnumerable<string> projectsToExclude)
		{
			var ms = new MemoryStream ();
			
			var writer = new StreamWriter(ms, Encoding.UTF8);
			
			var directoryName = Path.GetDirectoryName (filePath);
			
			using (var reader = new StreamReader (filePath)) {
				// Once an excluded Project line is seen, every line up to and including the next
				// line whose trimmed text is "EndProject" is dropped.
				var inExcludedProject = false;
				
				var line = reader.ReadLine ();
				while (line != null) {
					if (inExcludedProject) {
						if (line.Trim ().Equals ("EndProject", StringComparison.Ordinal)) {
							inExcludedProject = false;
						}
					} else {
						// Lines that do not match (headers, Global sections, projects that are not
						// .csproj) pass through unchanged.
						var match = SolutionProjectRegex.Match (line);
						if (match.Success) {							
							var projectRelativePath = match.Groups [1].Value;
							var projectNativeRelativePath = ConvertWindowsPathToNative (projectRelativePath);
							var projectNativePath = Path.GetFullPath(Path.Combine(directoryName, projectNativeRelativePath));

							if (projectsToExclude.Contains (projectNativePath)) {
								inExcludedProject = true;
							} else {
								writer.WriteLine (line);
							}
						} else {
							writer.WriteLine (line);
						}	
					}
					line = reader.ReadLine ();
				}
			}

			// Flushing pushes the buffered text into the MemoryStream; the writer is not disposed,
			// because disposing it would also close the stream that WriteEntry still needs.
			writer.Flush ();
			
			WriteEntry (zipStream, entryName, ms);			
		}
		
		/// <summary>
		/// Rewrites one sample project so that references to packaged library assemblies are
		/// replaced by elements from LibAssemblyRef.CreateReferenceElement, all collected into one
		/// ItemGroup. It returns the full paths of the replaced projects and their direct project
		/// references so that the solution can drop them. The project file on disk is left
		/// unchanged.
		/// </summary>
		IEnumerable<string> WriteSampleCsproj (PackageSpec spec, ZipOutputStream zipStream, string entryName, string filePath)
		{
			var xws = new XmlWriterSettings {
				Indent = true,
				Encoding = Encoding.UTF8
			};
			
			var projectDirectory = Path.GetDirectoryName (Path.GetFullPath (filePath));
			var projectsExcludedFromSolution = new List<string> ();
			
			var xdoc = new XmlDocument ();
			xdoc.Load (filePath);
			
			XmlElement refsGroup = null;
			// The target group is the first ItemGroup that contains a Reference at any depth; a
			// project without one makes the method throw.
			foreach (var itemGroup in xdoc.DocumentElement.GetElementsByTagName ("ItemGroup").OfType<XmlElement> ()) {
				if (itemGroup.GetElementsByTagName ("Reference").OfType<XmlElement> ().Any ()) {
					refsGroup = itemGroup;
					break;
				}
			}
			
			if (refsGroup == null)
				throw new ApplicationException ("Could not locate binary references in " + filePath);

			{
				// Materialised once because the iterator scans library directories every time it
				// is enumerated.
				var binaryReferences = GetAllLibAssemblies (spec, entryName).ToList ();
				// HintPath references in the target group are rewritten before the loop, which is
				// why the loop skips that group afterwards.
				RewriteBinaryReferences (refsGroup, projectDirectory, binaryReferences, refsGroup, xdoc);
				
				foreach (var itemGroup in xdoc.DocumentElement.GetElementsByTagName ("ItemGroup").OfType<XmlElement> ()) {
					// The references are copied into a list before any RemoveChild, so removing
					// one does not disturb the iteration.
					var projectReferences = itemGroup.GetElementsByTagName ("ProjectReference").OfType<XmlElement> ().ToList ();
					
					foreach (var projectRef in projectReferences) {
						var includePath = projectRef.Attributes ["Include"].Value;
						var nativeIncludePath = ConvertWindowsPathToNative (includePath);
						var projPath = Path.GetFullPath (Path.Combine (projectDirectory, nativeIncludePath));
						
						// One candidate output is produced per distinct OutputPath, for example
						// bin/Debug/Foo.dll and bin/Release/Foo.dll, and the first one that
						// matches a library by name and MD5 wins. AssembliesMatch returns false
						// for files that do not exist, so a referenced project must already be
						// built to be replaced.
						var outputPaths = GetCsprojOutputPaths (projPath).ToList ();
						
						LibAssemblyRef assemblyRef = null;
						
						foreach (var path in outputPaths) {
							assemblyRef = binaryReferences.FirstOrDefault (x => AssembliesMatch (path, x.Path));
							if (assemblyRef != null)
								break;
						}
						
						if (assemblyRef != null) {
							projectsExcludedFromSolution.Add (projPath);
							// GetCsprojIncludedProjects reads only the direct ProjectReference
							// entries of the replaced project.
							projectsExcludedFromSolution.AddRange (GetCsprojIncludedProjects (projPath));
							
							itemGroup.RemoveChild (projectRef);
							refsGroup.AppendChild (assemblyRef.CreateReferenceElement (xdoc));
						}
					}
					
					if (itemGroup == refsGroup)
						continue;
					
					RewriteBinaryReferences (itemGroup, projectDirectory, binaryReferences, refsGroup, xdoc);
				}
					
				// The modified document is serialised as indented UTF-8 into memory and stored
				// under the original entry name.
				using (var memoryStream = new MemoryStream ()) {
					var xw = XmlWriter.Create (memoryStream, xws);
					xdoc.WriteTo (xw);
					xw.Flush ();
					
					WriteEntry (zipStream, entryName, memoryStream);
				}
			}
			
			return projectsExcludedFromSolution;
		}
		
		/// <summary>
		/// Every Reference in the group that has a HintPath is resolved against the project
		/// directory using its first HintPath. If it matches a library assembly, the Reference is
		/// removed and the library's reference element is appended to refsGroup; when the group is
		/// refsGroup itself, the replacement lands in that same group.
		/// </summary>
		void RewriteBinaryReferences (
			XmlElement itemGroup, string projDir, 
			List<LibAssemblyRef> libAsms, XmlElement refsGroup, XmlDocument xdoc)
		{
			var hintPathRefs = itemGroup.GetElementsByTagName ("Reference").OfType<XmlElement> ()
				.Where (r => r.GetElementsByTagName ("HintPath").Count > 0).ToList ();
				
			foreach (var r in hintPathRefs) {
				var hintPath = r.GetElementsByTagName ("HintPath").OfType<XmlElement> ().First ().InnerText.Trim ();
				var nativeHintPath = ConvertWindowsPathToNative(hintPath);
				var binaryPath = Path.GetFullPath (Path.Combine (projDir, nativeHintPath));
				var libAssemblyRef = libAsms.FirstOrDefault (x => AssembliesMatch (x.Path, binaryPath));
				if (libAssemblyRef != null) {
					itemGroup.RemoveChild (r);
					refsGroup.AppendChild (libAssemblyRef.CreateReferenceElement (xdoc));
				}
			}
		}
		
		/// <summary>
		/// Two paths match only when their file names are equal under the platform comparison and
		/// both files exist with identical MD5 hashes. A name mismatch returns before either file
		/// is read.
		/// </summary>
		bool AssembliesMatch (string asmPath1, string asmPath2)
		{
			bool match = Path.GetFileName (asmPath1).Equals (Path.GetFileName (asmPath2), comparison);
			
			if (!match || !File.Exists (asmPath1) || !File.Exists (asmPath2))
				return false;
			
			byte[] asm1Hash, asm2Hash;
			
			var md5 = MD5.Create ();
			using (var file1Stream = File.OpenRead(asmPath1)) {
				asm1Hash = md5.ComputeHash(file1Stream);
			}
			using (var file2Stream = File.OpenRead(asmPath2)) {
				asm2Hash = md5.ComputeHash(file2Stream);
			}
			
			return asm1Hash.SequenceEqual(asm2Hash);
		}
		
		/// <summary>
		/// A lazy iterator: for each library spec it first yields a reference for the library file
		/// itself, with Reference set to FilePath as given. It then scans every .dll in that
		/// library's folder and may yield further references for them. entryName is the zip entry
		/// of the project being rewritten.
		/// </summary>
		IEnumerable<LibAssemblyRef> GetAllLibAssemblies (PackageSpec spec, string entryName)
		{
			foreach (var libSpec in spec.LibrarySpecs) {
				var libDir = Path.GetDirectoryName (libSpec.FilePath);
				if (string.IsNullOrWhiteSpace (libDir))
					libDir = Environment.CurrentDirectory;
				
				var libRef = new LibAssemblyRef {
					Reference = libSpec.FilePath,
					Path = Path.GetFullPath (Path.Combine (libDir, Path.GetFileName (libSpec.FilePath)))
				};
				yield return libRef;

				foreach (var file in Directory.GetFiles(libDir)) {
					if (Path.GetExtension(file) == ".dll") {
						var refPath = file;
						const string samplesPath = "/samples.xam/";

						// When the entry name contains "/samples.xam/", refPath is rebuilt from
						// the text after that marker: a "$SAMPLESDIR$<entry name without
						// extension>/" prefix is stripped and the .dll's file name is replaced by
						// the library's. Otherwise refPath stays the .dll's full path.
						var index = entryName.IndexOf(samplesPath, comparison);
						if (index >= 0) {
							refPath = "$SAMPLESDIR$" + entryName.Substring(index + samplesPath.Length);
							refPath = refPath.Replace("$SAMPLESDIR$" + Path.GetFileNameWithoutExtension(entryName) + "/", "");
							refPath = refPath.Replace(Path.GetFileName(file), Path.GetFileName(libSpec.FilePath));
						}

						// libRef is reassigned on each yield, so every new refPath is compared
						// with the most recently yielded reference, not only with the library's
						// own.
						if (libRef.Reference != refPath) {
							// This should never happen if there is a 1:1 relationship between the dlls that
							// we assume are in samples and the things we expect to put into LibrarySpecs...
							// But in case it does, let's not yield a bogus reference where an actual
							// HintPath should be.
							libRef = new LibAssemblyRef {
								Reference = refPath,
								Path = Path.GetFullPath (Path.Combine (libDir, Path.GetFileName (file)))
							};
							yield return libRef;
						}
					}
				}
			}
		}
		
		static string ConvertWindowsPathToNative (string windowsPath)
		{
			// Windows already uses backslash as its separator, so there this returns the path
			// unchanged.
			return windowsPath.Replace ('\\', Path.DirectorySeparatorChar);
		}		
		
		/// <summary>
		/// Returns the full paths of the project's direct ProjectReference includes, each resolved
		/// against the project's own directory.
		/// </summary>
		static IEnumerable<string> GetCsprojIncludedProjects (string csprojPath)
		{
			var projectDirectory = Path.GetDirectoryName (Path.GetFullPath (csprojPath));
			var projectReferenceFullPaths = new List<string>();
			
			var xdoc = new XmlDocument ();
			xdoc.Load (csprojPath);
			
			foreach (var itemGroup in xdoc.DocumentElement.GetElementsByTagName ("ItemGroup").OfType<XmlElement> ()) {
				var projectReferences = itemGroup.GetElementsByTagName ("ProjectReference").OfType<XmlElement> ().ToList ();
				
				foreach (var projectRef in projectReferences) {
					    var includePath = projectRef.Attributes ["Include"].Value;
					    var nativeIncludePath = ConvertWindowsPathToNative (includePath);
					    var projPath = Path.GetFullPath (Path.Combine (projectDirectory, nativeIncludePath));						
					    projectReferenceFullPaths.Add (projPath);
				}
			}
			
			return projectReferenceFullPaths;
		}
		
		/// <summary>
		/// Returns &lt;projectDir&gt;/&lt;OutputPath&gt;/&lt;AssemblyName&gt;.dll for each distinct
		/// OutputPath found in any PropertyGroup. With AssemblyName Foo and OutputPaths bin\Debug\
		/// and bin\Release\, it yields .../bin/Debug/Foo.dll and .../bin/Release/Foo.dll.
		/// </summary>
		static IEnumerable<string> GetCsprojOutputPaths (string csprojPath)
		{
			var doc = new XmlDocument ();
			doc.Load (csprojPath);
			
			var projectDirectory = Path.GetDirectoryName (csprojPath);
			string assemblyName = string.Empty;
			var outputPaths = new Dictionary<string,string> ();
			
			foreach (var propGroup in doc.DocumentElement.GetElementsByTagName ("PropertyGroup").OfType<XmlElement> ()) {
				var assemblyNameElm = propGroup.GetElementsByTagName ("AssemblyName").OfType<XmlElement> ().FirstOrDefault ();
				if (assemblyNameElm != null) {
					// When several PropertyGroups set AssemblyName, the last one in the document
					// wins.
					assemblyName = assemblyNameElm.InnerText.Trim ();
				}

				var outputPathElm = propGroup.GetElementsByTagName ("OutputPath").OfType<XmlElement> ().FirstOrDefault ();
				if (outputPathElm != null) {
					string rel = outputPathElm.InnerText.Trim();
					// Keying by the raw text drops repeated OutputPath values, such as several
					// configurations that share one folder.
					outputPaths[rel] = rel;									}
			}
			
			if (string.IsNullOrEmpty (assemblyName))
				throw new ApplicationException ("Could not locate AssemblyName of " + csprojPath);
			if (outputPaths.Count == 0)
				throw new ApplicationException ("Could not locate OutputPath of " + csprojPath);
			
			return outputPaths.Values.Select (rel => Path.Combine (projectDirectory, ConvertWindowsPathToNative (rel), assemblyName + ".dll")).ToList();
		}
		
		/// <summary>
		/// Copies the source solution's whole folder into src/, filtered only by IgnorePatterns;
		/// unlike a sample, nothing is rewritten and the .sln itself is included.
		/// </summary>
		void WriteSource (ZipOutputStream zipStream, PackageSpec spec)
		{
			var solutionPath = spec.SourcePath;
			if (string.IsNullOrEmpty(solutionPath)) {
				return;
			} else if (Path.GetExtension(solutionPath).ToLowerInvariant() != ".sln") {
				throw new ApplicationException("Source paths must point to solution files.");
			} else if (!File.Exists(solutionPath)) {
				throw new ApplicationException("Source solution does not exist: " + solutionPath);
			}
			
			var dirintoPackage = spec.PackageFileName.RootDirectoryName + "/src";
			
			WriteDirectory(zipStream, dirintoPackage, Path.GetDirectoryName(solutionPath));
		}
		
		void AssembleDocs (string docPath, PackageSpec spec)
		{
			// Runs mdoc assemble over docPath with the output prefix <docPath>/<id>; the caller
			// then looks for a .tree file in docPath.
			Utility.Exe ("mdoc", "assemble", "--debug", 
				"-o", Path.Combine (docPath, spec.PackageFileName.Id), 
				docPath);
		}
		
		/// <summary>
		/// Uses the first .tree file at the top level of MonodocsPath and assembles one when none
		/// exists. The .tree, .source and .zip files that share its base name are packed as
		/// docs/&lt;id&gt;.*, and a .source file is generated beside the tree if it is missing.
		/// </summary>
		void WriteMonodocs (ZipOutputStream zipStream, PackageSpec spec)
		{
			if (spec.SkipDocs)
				return;
			var monodocsPath = spec.MonodocsPath;

			// Look for .tree, if it doesn't exist look for ecma docs to assemble it
			string treefile = Directory.GetFiles (monodocsPath, "*.tree").FirstOrDefault ();

			if (treefile == null) {
				Console.WriteLine ("No .tree file detected, will attempt to assemble docs from Monodoc-format XML docs.");
				AssembleDocs (monodocsPath, spec);
				treefile = Directory.GetFiles (monodocsPath, "*.tree").FirstOrDefault ();

				if (treefile == null) {
					string message = String.Format ("Failed to assemble docs--are you sure there are docs in {0}?", monodocsPath);
					throw new ApplicationException (message);
				}
			}
			
			var tree = Path.GetFullPath(treefile);
			var sourcePath = Path.ChangeExtension (tree, ".source");
			
			if (!File.Exists(sourcePath)) {
				WriteSourceFile (sourcePath, spec);
			}
			
			WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/docs/" + spec.PackageFileName.Id + ".source", sourcePath);
			WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/docs/" + spec.PackageFileName.Id + ".tree", tree);
			WriteFile(zipStream, spec.PackageFileName.RootDirectoryName + "/docs/" + spec.PackageFileName.Id + ".zip", Path.ChangeExtension (tree, ".zip"));
			
			// index.xml is searched for in the immediate subdirectories first and only then in
			// MonodocsPath itself; the first folder that has it wins.
			var indexDir = Directory.GetDirectories (monodocsPath)
				.Concat (new [] { monodocsPath })
				.FirstOrDefault (d => File.Exists (Path.Combine (d, "index.xml")));
			if (indexDir == null)
				throw new ApplicationException ("Could not find index.xml");

			// GetTempFileName creates an empty file, which mdoc export-msxdoc then fills.
			var outMsxPath = Path.GetTempFileName ();

			Utility.Exe ("mdoc", "export-msxdoc", "--debug", indexDir, "-o", outMsxPath);
			
			// The same exported XML is stored as lib/<framework>/<library name>.xml for every
			// library spec.
			foreach (var lib in spec.LibrarySpecs) {
				WriteFile (zipStream,
					spec.PackageFileName.RootDirectoryName + "/lib/" + lib.Framework + "/" + Path.GetFileNameWithoutExtension (lib.FilePath) + ".xml",
					outMsxPath);
			}
			
			File.Delete (outMsxPath);
		}
		
		/// <summary>
		/// Writes a monodoc .source file with a "components" node under "libraries", a node for
		/// this package under "components", and an ecma source whose basefile and path are the
		/// package id.
		/// </summary>
		void WriteSourceFile (string path, PackageSpec spec)
		{
			var xws = new XmlWriterSettings {
				Indent = true,
				Encoding = Encoding.UTF8
			};

			using (var sourceStream = File.OpenWrite(path))
			using (var xw = XmlWriter.Create (sourceStream, xws)) {
				xw.WriteStartElement ("monodoc");
	
				xw.WriteStartElement ("node");
				xw.WriteAttributeString ("label", "Xamarin Components");
				xw.WriteAttributeString ("name", "components");
				xw.WriteAttributeString ("parent", "libraries");
				xw.WriteEndElement ();
				
				xw.WriteStartElement ("node");
				xw.WriteAttributeString ("label", spec.Name);
				xw.WriteAttributeString ("name", spec.PackageFileName.Id);
				xw.WriteAttributeString ("parent", "components");
				xw.WriteEndElement ();
				
				xw.WriteStartElement ("source");
				xw.WriteAttributeString ("provider", "ecma");
				xw.WriteAttributeString ("basefile", spec.PackageFileName.Id);
				xw.WriteAttributeString ("path", spec.PackageFileName.Id);
				xw.WriteEndElement ();
				
				xw.WriteEndElement ();				
			}
		}
		
		/// <summary>
		/// Uses only the first library whose assembly and sibling .xml file both exist, and returns
		/// silently when there is none. mdoc update imports the XML docs into &lt;temp&gt;/en, mdoc
		/// assemble builds &lt;temp&gt;/&lt;id&gt;.tree and .zip, and those are packed with a
		/// generated .source file. The temp folder is removed in the finally block even when a step
		/// throws.
		/// </summary>
		void WriteMonodocsUsingXmldocs (ZipOutputStream zipStream, PackageSpec spec)
		{
			if (spec.SkipDocs)
				return;
			
			var libraryAssemblyPathAndDocPath =
				spec.LibrarySpecs.Select (l => new { l, assemblyPath = Path.GetFullPath (l.FilePath) })
				.Select (l => new {
					l.l, l.assemblyPath,
					slashdocPath = Path.ChangeExtension (l.assemblyPath, ".xml")
				}).Where (a => File.Exists (a.assemblyPath) && File.Exists (a.slashdocPath))
				.Select (a => new { assemblyPath = a.assemblyPath, slashdocPath = a.slashdocPath, framework = a.l.Framework });
			
			var first = libraryAssemblyPathAndDocPath.FirstOrDefault ();
			if (first == null)
				return;
			
			// A random suffix gives each run its own folder, named <temp>/<root>-<random number>.
			var tempDirPath = Path.Combine (Path.GetTempPath (), spec.PackageFileName.RootDirectoryName + "-" + new Random().Next ());

			try {
				Directory.CreateDirectory (tempDirPath);
				var docReferencePath = ".";
				var dotNetRefPath = ".";
				// On Mac the -L directories are the highest-sorting Android platform folder and
				// the MonoTouch 2.1 folder, each used only if it exists; an empty value replaces
				// the -L argument with an empty string. On other platforms that are not Windows,
				// both stay ".".
				if (Platform.IsMac) {
					const string androidPlatformsDir = "/Developer/MonoAndroid/usr/lib/mandroid/platforms/";
					docReferencePath = Directory.Exists (androidPlatformsDir) ? Directory.GetDirectories (androidPlatformsDir).OrderByDescending (d => d).First () : String.Empty;
					dotNetRefPath = Directory.Exists ("/Developer/MonoTouch/usr/lib/mono/2.1/") ? "/Developer/MonoTouch/usr/lib/mono/2.1/" : String.Empty;
				} else if (Platform.IsWindows) {
					var programFilesDir = Environment.GetFolderPath (Environment.SpecialFolder.ProgramFilesX86);
					var androidRefDir = Path.Combine (programFilesDir, "Reference Assemblies", "Microsoft", "Framework", "MonoAndroid");
					var touchRefDir = Path.Combine (programFilesDir, "Reference Assemblies", "Microsoft", "Framework", "MonoTouch");
					var dirSep = Path.DirectorySeparatorChar.ToString (CultureInfo.InvariantCulture);
					// The version is read starting two characters after the last separator, so a
					// folder "...\MonoAndroid\v4.0" parses as 4.0, and the newest version is
					// chosen. Both reference folders must exist, or GetDirectories throws.
					docReferencePath = Directory.GetDirectories (androidRefDir).OrderByDescending (d => Version.Parse (d.Substring (d.LastIndexOf (dirSep, StringComparison.Ordinal) + 2))).First ();
					dotNetRefPath = Directory.GetDirectories (touchRefDir).OrderByDescending (d => Version.Parse (d.Substring (d.LastIndexOf (dirSep, StringComparison.Ordinal) + 2))).First ();
				}
				
				var tempRoot = Path.Combine (tempDirPath, "en");
				Utility.Exe ("mdoc", "update", "--debug", 
					String.IsNullOrEmpty (docReferencePath) ? String.Empty : "-L" + docReferencePath,
					String.IsNullOrEmpty (dotNetRefPath) ? String.Empty : "-L" + dotNetRefPath,
					"--import=" + Path.GetFullPath (first.slashdocPath), "-o", tempRoot, 
					Path.GetFullPath(first.assemblyPath));

				Utility.Exe ("mdoc", "assemble", "--debug",
					"-f=ecma",
					"-o",
					Path.Combine (tempDirPath, spec.PackageFileName.Id),
					tempRoot);

				var sourcePath = Path.Combine (tempDirPath, spec.PackageFileName.Id + ".source");
				WriteSourceFile (sourcePath, spec);

				WriteFile(zipStream,
					spec.PackageFileName.RootDirectoryName + "/docs/" + spec.PackageFileName.Id + ".source",
					sourcePath);
				
				WriteFile(zipStream,
					spec.PackageFileName.RootDirectoryName + "/docs/" + spec.PackageFileName.Id + ".tree",
					Path.ChangeExtension (sourcePath, ".tree"));
					
				WriteFile(zipStream,
					spec.PackageFileName.RootDirectoryName + "/docs/" + spec.PackageFileName.Id + ".zip",
					Path.ChangeExtension (sourcePath, ".zip"));
					
			} finally {
				if (Directory.Exists (tempDirPath))
					Directory.Delete (tempDirPath, true);				
			}
		}
		
		/// <summary>
		/// Callback for each file found by WriteDirectory; it receives the zip entry name and the
		/// real file path.
		/// </summary>
		delegate void WriteFileFunc (ZipOutputStream zipStream, string entryName, string filePath);
		
		/// <summary>
		/// Walks realDir depth-first, building entry names with "/" on every platform. Ignored
		/// names are skipped along with their subtrees, and every other file goes to writeFile,
		/// which defaults to plain WriteFile.
		/// </summary>
		void WriteDirectory (ZipOutputStream zipStream, string entryDir, string realDir, WriteFileFunc writeFile = null)
		{
			writeFile = writeFile ?? WriteFile;
			
			var directoryItems = Directory.GetFileSystemEntries(realDir);
			foreach (var item in directoryItems) {
				var name = Path.GetFileName(item);
				if (!IgnorePatterns.Any(x => x.IsMatch(name))) {
					if (Directory.Exists(item)) {
						WriteDirectory(zipStream, entryDir + "/" + name, item, writeFile);
					} else {
						writeFile(zipStream, entryDir + "/" + name, item);
					}
				}
			}
		}
		
		void WriteFile(ZipOutputStream zipStream, string entryName, string filePath)
		{
			// The error names the entry's file, for example "License.md must be specified.", which
			// reads as a missing spec field.
			if (string.IsNullOrEmpty(filePath)) {
				throw new ApplicationException(Path.GetFileName(entryName) + " must be specified.");
			} else if (!File.Exists(filePath)) {
				throw new ApplicationException("File does not exist '" + filePath + "' when adding '" + entryName + "'.");
			}
			
			using (var fs = File.OpenRead(filePath)) {
				WriteEntry(zipStream, entryName, fs);
			}
		}
		
		/// <summary>
		/// Rewinds the source so that a MemoryStream written up to its end is copied from the
		/// start; this means the stream must be seekable. The entry size comes from Length, and the
		/// timestamp is the current UTC time, so two builds of the same input differ in their entry
		/// dates.
		/// </summary>
		void WriteEntry(ZipOutputStream zipStream, string entryName, Stream entryStream)
		{
			entryStream.Flush ();
			entryStream.Position = 0;
			
			var entry = new ZipEntry(entryName) {
				DateTime = DateTime.UtcNow,
				Size = entryStream.Length
			};
			
			zipStream.PutNextEntry(entry);
			entryStream.CopyTo(zipStream);
			zipStream.CloseEntry();
		}
	}
}
