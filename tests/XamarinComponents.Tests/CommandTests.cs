/*
 * Drives the command-line tool end to end through the Tool helpers. Tool.Run returns a command's
 * output and lets its exceptions through. RunExe returns the exit code and output of a separate
 * run. MakePackage, CopyComponent and LogIn prepare packages and credentials under Tool.Root.
 * Tests that talk to Tool.Store log in first, and each test uses its own component id. Results are
 * read back from disk, the cache, the credentials file or the store's version list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Yaml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using Xamarin.Components;
using Xamarin.Components.Packaging;
using Xunit;

namespace XamarinComponents.Tests
{
	/// <summary>
	/// One test for each command, run as the program runs it, against the store stand-in.
	/// </summary>
	public class CommandTests
	{
		[Fact]
		public void Help_ListsCommands_ShowsOneCommandsHelp_AndRefusesUnknownCommands ()
		{
			// Help prints each command indented by two spaces, followed by its summary. An unknown
			// name exits 1 with the same message, whether given to help or run directly.
			Assert.Matches (@"\n  check +Checks whether", Tool.Run ("help", ""));
			Assert.Contains ("Usage: xamarin-component upload", Tool.Run ("help", "", "upload"));

			var unknownHelp = Tool.RunExe ("help nosuch");
			Assert.Equal (1, unknownHelp.ExitCode);
			Assert.Contains ("Could not find handler for nosuch.", unknownHelp.Output);
			var unknownCommand = Tool.RunExe ("nosuch");
			Assert.Equal (1, unknownCommand.ExitCode);
			Assert.Contains ("Could not find handler for nosuch.", unknownCommand.Output);
		}

		[Fact]
		public void Create_WritesSkeletonWhoseYamlNamesTheIconsItWrote ()
		{
			var target = Path.Combine (Tool.Root, Guid.NewGuid ().ToString ("N"));
			// The second argument is the input for the create prompts, one line per answer.
			Tool.Run ("create", "Hello Greeter\nn\ny\n1.0\nExample Ltd\nhttps://example.com\nSays hello.\n", target);

			var component = Path.Combine (target, "component");
			// The id comes from the name in lower case, with a hyphen for the space.
			var yaml = (Dictionary<object, object>)new YamlSerializer ().DeserializeFromFile (Path.Combine (component, "component.yaml")) [0];
			Assert.Equal ("hello-greeter", yaml ["id"]);
			Assert.Equal ("1.0", yaml ["version"]);
			// A PNG's width is the big-endian number at byte 16.
			var widths = ((object[])yaml ["icons"]).Select (icon => File.ReadAllBytes (Path.Combine (component, (string)icon)).Skip (16).Take (4).Aggregate (0, (n, b) => n * 256 + b));
			// The icons listed in the yaml are 128 and 512 pixels wide, in that order.
			Assert.Equal (new[] { 128, 512 }, widths);
		}

		[Fact]
		public void CreateManually_BuildsPackageFromOptions ()
		{
			// MakePackage builds a .xam for id "manual", version 1.0. The manifest keeps the name,
			// publisher URL, one sample and one screenshot.
			var package = new ComponentPackage (Tool.MakePackage ("manual", "1.0"));

			Assert.Equal (("Hello Greeter", "https://example.com"), (package.Manifest.Name, package.Manifest.PublisherUrl));
			var sample = Assert.Single (package.Manifest.Samples);
			Assert.Equal (("AwesomeSample", "Console sample.", "Prints a greeting."), (sample.Id, sample.Name, sample.Summary));
			Assert.Equal ("Main screen", Assert.Single (package.Manifest.Screenshots).Title);
		}

		[Fact]
		public void Package_BuildsTheSampleWithXbuildAndPacksTheComponent ()
		{
			var dir = Tool.CopyComponent ();

			// Packaging builds the sample with xbuild, which puts lib/ios/Awesome.dll beside the
			// component folder, and writes hello-1.0.xam inside that folder.
			Tool.Run ("package", "", Path.Combine (dir, "component"));

			Assert.True (File.Exists (Path.Combine (dir, "lib", "ios", "Awesome.dll")), "xbuild built the sample and its library");
			var package = new ComponentPackage (Path.Combine (dir, "component", "hello-1.0.xam"));
			Assert.Equal (new[] { "ios" }, package.AvailableFrameworks);
			Assert.Equal ("iOS Sample", Assert.Single (package.Manifest.Samples).Name);
			Assert.NotNull (package.GetIcon (128));
		}

		[Fact]
		public void Validate_AcceptsPackage_RejectsMismatchedAndMissingOnes ()
		{
			var package = Tool.MakePackage ("valid", "1.0");
			Tool.Run ("validate", "", package);

			var renamed = Path.Combine (Path.GetDirectoryName (package), "valid-2.0.xam");
			// The copy's file name says 2.0 while its manifest still says 1.0, so validation
			// rejects it. A missing path throws FileNotFoundException instead.
			File.Copy (package, renamed);
			Assert.Throws<InvalidPackageException> (() => Tool.Run ("validate", "", renamed));
			Assert.Throws<FileNotFoundException> (() => Tool.Run ("validate", "", package + ".missing"));
		}

		[Fact]
		public void Install_PutsPackageInfoAndIconIntoTheCache ()
		{
			var package = Tool.MakePackage ("installed", "1.0");

			// Install copies the package into Components. Under ComponentInfo it writes an
			// <id>-<version>.info JSON file with alias, version and platforms, plus the 128 icon
			// as <id>-<version>.png.
			Tool.Run ("install", "", package);

			var cache = Path.Combine (Tool.Root, "cache", "Xamarin");
			Assert.True (File.Exists (Path.Combine (cache, "Components", "installed-1.0.xam")));
			var info = JObject.Parse (File.ReadAllText (Path.Combine (cache, "ComponentInfo", "installed-1.0.info")));
			Assert.Equal (("installed", "1.0", "ios"), ((string)info ["Alias"], (string)info ["Version"], (string)info ["TargetPlatforms"] [0]));
			Assert.Equal (File.ReadAllBytes (Path.Combine (Path.GetDirectoryName (package), "installed_128x128.png")),
				File.ReadAllBytes (Path.Combine (cache, "ComponentInfo", "installed-1.0.png")));
		}

		[Fact]
		public void Login_RefusesWrongPassword_StoresCookieForRightOne ()
		{
			// home points the run at Tool.Root for its credentials file. A wrong password exits 1
			// and stores nothing.
			var wrong = Tool.RunExe ("login " + Tool.Email + " --password=wrong", home: Tool.Root);
			Assert.Equal (1, wrong.ExitCode);
			Assert.Contains ("Failed to log into server.", wrong.Output);

			Assert.Contains ("Credentials successfully stored.", Tool.LogIn ());
			// The credentials file holds one line: a fixed prefix, a comma, and a 32-digit
			// lowercase hex cookie.
			Assert.Matches ("^0.0.1,[0-9a-f]{32}$", File.ReadAllText (Path.Combine (Tool.Root, "home", ".xamarin-credentials")).Trim ());
		}

		[Fact]
		public void Submit_SendsNewComponent_RefusesExistingVersion ()
		{
			Tool.LogIn ();
			var package = Tool.MakePackage ("submitted", "1.0");

			// The first submit of a new id succeeds, and the store then lists exactly that
			// version. Submitting the same version again exits 1.
			Assert.Contains ("Component submitted (1.0) successfully submitted.", Tool.Run ("submit", "", package));
			Assert.Equal (new[] { new Version (1, 0) }, CheckCommandHandler.GetAvailableVersions (Tool.Store.Url, "submitted"));

			var again = Tool.RunExe ("submit " + package);
			Assert.Equal (1, again.ExitCode);
			Assert.Contains ("already exists on server", again.Output);
		}

		[Fact]
		public void Upload_SubmitsNewComponent_AddsNewVersion_UpdatesSameVersion_FailsWhenStoreRefuses ()
		{
			Tool.LogIn ();
			var first = Tool.MakePackage ("uploaded", "1.0");
			var second = Tool.MakePackage ("uploaded", "1.1");

			// Upload picks its action from the store's state. An unknown id is submitted, a new
			// version goes through the new_version call, and the same version again is updated.
			Assert.Contains ("successfully submitted", Tool.Run ("upload", "", first));
			Assert.Contains ("/api/new_version?alias=uploaded&version=1.0", Tool.Run ("upload", "", second));
			Assert.Contains ("Component uploaded (1.1) successfully updated.", Tool.Run ("upload", "", second));
			Assert.Equal (new[] { "1.0", "1.1" }, CheckCommandHandler.GetAvailableVersions (Tool.Store.Url, "uploaded").Select (v => v.ToString ()));

			// A credentials file whose cookie the store does not recognise makes upload exit 1
			// with "Not logged in.", before any success message.
			var home = Path.Combine (Tool.Root, "expired");
			Directory.CreateDirectory (home);
			File.WriteAllText (Path.Combine (home, ".xamarin-credentials"), "0.0.1,expired");
			var refused = Tool.RunExe ("upload " + second, home);
			Assert.Equal (1, refused.ExitCode);
			Assert.Contains ("Not logged in.", refused.Output);
			Assert.DoesNotContain ("Success!", refused.Output);
		}

		[Fact]
		public void AddImage_AttachesEveryImage_RefusesUnknownComponent ()
		{
			Tool.LogIn ();
			var package = Tool.MakePackage ("pictured", "1.0");
			Tool.Run ("submit", "", package);
			var component = Path.Combine (Path.GetDirectoryName (package), "component");

			// -v sets the version. Each image is attached separately, so two success lines appear.
			var run = Tool.RunExe ("add-image -v 1.0 pictured " + Path.Combine (component, "icon_128x128.png") + " " + Path.Combine (component, "screenshots", "screenshot1.png"));
			Assert.Equal (0, run.ExitCode);
			Assert.Equal (2, Regex.Matches (run.Output, "Successfully attached image").Count);

			// Attaching an image to an id the store does not have exits 1.
			var unknown = Tool.RunExe ("add-image nosuch " + Path.Combine (component, "icon_128x128.png"));
			Assert.Equal (1, unknown.ExitCode);
			Assert.Contains ("Component nosuch does not exist on server", unknown.Output);
		}

		[Fact]
		public void Check_FindsSubmittedVersionOnly_ExitCodeTellsTheAnswer ()
		{
			Tool.LogIn ();
			Tool.Run ("submit", "", Tool.MakePackage ("checked", "2.0"));

			// Expected true for the submitted 2.0 and false for 2.1. The check command gives the
			// same answer as exit code 0 or 1.
			Assert.True (Xamarin.Components.Utility.RunCheckWorkflowForComponent (null, false, false, "checked", "2.0"));
			Assert.False (Xamarin.Components.Utility.RunCheckWorkflowForComponent (null, false, false, "checked", "2.1"));
			Assert.Equal (0, Tool.RunExe ("check checked").ExitCode);
			Assert.Equal (1, Tool.RunExe ("check unknown-id").ExitCode);
		}

		[Fact]
		public void Update_DownloadsTheOfferedZipAndSwapsTheExecutable ()
		{
			// The update runs against a copy of the executable and its dlls in a folder of their
			// own.
			var app = Path.Combine (Tool.Root, "app");
			Directory.CreateDirectory (app);
			foreach (var file in Directory.GetFiles (Tool.BinDirectory, "*.dll").Append (Path.Combine (Tool.BinDirectory, "xamarin-component.exe")))
				File.Copy (file, Path.Combine (app, Path.GetFileName (file)));
			var newBuild = Encoding.UTF8.GetBytes ("the next build");
			// A zip named for version 99.0 in Tool.ToolsDirectory is what update finds and offers.
			// It holds a new executable and an extra dll.
			using (var zip = new ZipOutputStream (File.Create (Path.Combine (Tool.ToolsDirectory, "xamarin-component-99.0.zip")))) {
				zip.PutNextEntry (new ZipEntry ("xamarin-component.exe"));
				zip.Write (newBuild, 0, newBuild.Length);
				zip.PutNextEntry (new ZipEntry ("Extra.dll"));
				zip.Write (newBuild, 0, newBuild.Length);
			}
			// An existing .old file must not stop the swap, and one is still present afterwards.
			File.WriteAllText (Path.Combine (app, "xamarin-component.old"), "left by an earlier update");

			var run = Tool.RunExe ("update", exe: Path.Combine (app, "xamarin-component.exe"));

			Assert.Equal (0, run.ExitCode);
			Assert.Contains ("xamarin-component v99.0 is available", run.Output);
			// Both zip entries end up in the app folder: the executable is replaced and Extra.dll
			// is added.
			Assert.Equal (newBuild, File.ReadAllBytes (Path.Combine (app, "xamarin-component.exe")));
			Assert.True (File.Exists (Path.Combine (app, "xamarin-component.old")));
			Assert.Equal (newBuild, File.ReadAllBytes (Path.Combine (app, "Extra.dll")));
		}
	}
}
