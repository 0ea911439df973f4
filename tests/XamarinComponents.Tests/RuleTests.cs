/*
 * Tests the component tooling's rules through its public entry points. These are ComponentManifest
 * parsing of a valid manifest and of variants each broken in one place, the layout of a package
 * built by the Tool helper, and the package command's handling of the no_build and skip_docs flags
 * from component.yaml.
 */
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Xamarin.Components.Packaging;
using Xunit;

namespace XamarinComponents.Tests
{
	/// <summary>
	/// The rules the commands rest on: manifest reading and what a package holds.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// A manifest that passes every rule; each theory row below breaks it by replacing one
		/// fragment.
		/// </summary>
		const string Manifest = "<component format='1' id='demo'><name>Demo</name><publisher>P</publisher>"
			+ "<publisher-url>https://example.com</publisher-url><version>1.0</version><summary>S</summary>"
			+ "<screenshots><img src='screenshots/shot.jpg' title='Shot' /></screenshots>"
			+ "<samples><sample id='Demo Sample'><name>N</name><summary>S</summary></sample></samples></component>";

		/// <summary>
		/// The first row leaves the manifest untouched and checks the parsed fields; every other
		/// row gives the exact message its broken rule must produce.
		/// </summary>
		[Theory]
		[InlineData (null, null, null)]
		[InlineData ("format='1'", "format='2'", "Unknown format version '2'.")]
		[InlineData ("id='demo'", "id='de_mo'", "The 'id' attribute on element 'component' has invalid character `_' at position 3.")]
		[InlineData ("<name>Demo</name>", "", "Child 'name' element missing from 'component' element.")]
		[InlineData ("<version>1.0</version>", "<version>one</version>", "Version must be parseable by System.Version.")]
		[InlineData ("https://example.com", "example", "If publisher-url is specified, it must be well formed.")]
		[InlineData ("shot.jpg", "shot.gif", "Path 'screenshots/shot.gif' for value 'src' in element 'screenshot' does not have expected extension '.png'.")]
		public void Manifest_ReadsFields_RejectsInvalidValues (string find, string replace, string error)
		{
			var xml = find == null ? Manifest : Manifest.Replace (find, replace);
			// A local function, so each call parses a fresh stream; Assert.Throws invokes it
			// itself.
			ComponentManifest Read () => ComponentManifest.FromStream (new MemoryStream (Encoding.UTF8.GetBytes (xml)));

			if (error != null) {
				// The message is compared in full, so any change of wording in the validator fails
				// these rows.
				Assert.Equal (error, Assert.Throws<InvalidManifestException> (Read).Message);
				return;
			}
			var manifest = Read ();
			// Tuples compare member by member, so one assertion checks three parsed fields.
			Assert.Equal (("demo", "1.0", "https://example.com"), (manifest.Id, manifest.Version, manifest.PublisherUrl));
			Assert.Equal ("screenshots/shot.jpg", Assert.Single (manifest.Screenshots).Src);
			Assert.Equal ("Demo Sample", Assert.Single (manifest.Samples).Id);
		}

		[Fact]
		public void Package_HoldsRenamedIconsLibrariesAndSampleRewiredToThePackagedLibrary ()
		{
			// Every entry sits under a root folder named after the name and version passed to
			// MakePackage.
			var zip = new ZipFile (Tool.MakePackage ("contents", "1.0"));
			// Reads one entry as text, given its path below that root.
			string Text (string name) => new StreamReader (zip.GetInputStream (zip.GetEntry ("contents-1.0/" + name))).ReadToEnd ();

			var names = zip.Cast<ZipEntry> ().Select (e => e.Name).ToList ();
			// Icons appear named after the package name with a size suffix, and screenshots as
			// numbered files.
			Assert.Contains ("contents-1.0/component/icons/contents_128x128.png", names);
			Assert.Contains ("contents-1.0/component/screenshots/screenshot1.png", names);
			Assert.Contains ("contents-1.0/lib/ios/Awesome.dll", names);
			Assert.Contains ("contents-1.0/samples/AwesomeSample/AwesomeSample/Program.cs", names);
			var project = Text ("samples/AwesomeSample/AwesomeSample/AwesomeSample.csproj");
			// The sample project must point to the packaged library as a plain reference with a
			// HintPath into lib/ios, not to the library's project.
			Assert.DoesNotContain ("ProjectReference", project);
			Assert.Matches (@"<Reference Include=""Awesome"">\s*<HintPath>[^<]*lib/ios/Awesome.dll</HintPath>", project);
			var solution = Text ("samples/AwesomeSample/AwesomeSample.sln");
			Assert.Contains ("AwesomeSample.csproj", solution);
			// The solution keeps the sample project but must not list the library project.
			Assert.DoesNotContain ("Awesome.csproj", solution.Replace ("AwesomeSample.csproj", ""));
		}

		[Fact]
		public void Package_HonoursNoBuildAndSkipDocsBooleans ()
		{
			// Works on a copied component folder, which the files below modify.
			var dir = Tool.CopyComponent ();
			var component = Path.Combine (dir, "component");
			Directory.CreateDirectory (Path.Combine (dir, "lib", "ios"));
			File.WriteAllText (Path.Combine (dir, "lib", "ios", "Awesome.dll"), "not built");
			// A build or a docs run would fail on these.
			File.WriteAllText (Path.Combine (dir, "lib", "ios", "Awesome.xml"), "not docs");
			File.WriteAllText (Path.Combine (component, "Broken.sln"), "not a solution");
			// The yaml asks for no build and no docs, and marks the sample nobuild as well; the
			// library, icon and sample paths are relative to the component folder.
			File.WriteAllText (Path.Combine (component, "component.yaml"), string.Join ("\n", "id: hello", "version: 1.25",
				"name: Hello", "publisher: P", "publisher-url: https://example.com", "summary: S", "no_build: true", "skip_docs: true",
				"libraries: {ios: ../lib/ios/Awesome.dll}", "icons: [icon_128x128.png]",
				"samples:", "- {name: Sample, path: ../samples/AwesomeSample/AwesomeSample.sln, nobuild: true}"));

			Tool.Run ("package", "", component);

			// The package is named from the yaml id and version and must report that it holds no
			// docs.
			Assert.False (new ComponentPackage (Path.Combine (component, "hello-1.25.xam")).IncludesDocs);
		}
	}
}
