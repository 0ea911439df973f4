/*
 * Scaffolds a component package. Invoke takes a target directory argument, makes sure
 * target/component exists, and then runs every writer in the FilesToCreate table against a file of
 * that name inside it. The markdown writers emit one heading. The icon writers copy embedded PNG
 * resources. The YAML writer asks questions on the console to build component.yaml. Invoke always
 * passes the raw target argument as componentName. A writer that throws is logged as failed and
 * the loop moves on, so the other files are still written.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Yaml;
using System.Yaml.Serialization;

namespace Xamarin.Components
{
	[CommandHandler ("create", CommandDescription = "Create a new Xamarin component package skeleton.")]
	public class CreateCommandHandler : ICommandHandler
	{
		public string InvokedName { get; set; }

		private const string Icon128 = "Xamarin.Components.Resources.libraries-128.png";
		private const string Icon512 = "Xamarin.Components.Resources.libraries-512.png";
		private const string YamlBase = "Xamarin.Components.Resources.base.yaml";
		private const string SlugRegex = "[^a-z0-9-_]";

		/// <summary>
		/// Maps each file name to its writer. The icon entries are lambdas so that every call opens
		/// a fresh resource stream, which CreateIcon then disposes.
		/// </summary>
		private static readonly Dictionary<string, Action<string, string>> FilesToCreate = new Dictionary<string, Action<string, string>> () {			
			{ "Details.md", CreateDetailsFile },
			{ "GettingStarted.md", CreateGettingStartedFile },
			{ "License.md", CreateLicenseFile },
			{ "icon_128x128.png", (targetFile, componentName) => CreateIcon (GetEmbeddedResource (Icon128), targetFile) },
			{ "icon_512x512.png", (targetFile, componentName) => CreateIcon (GetEmbeddedResource (Icon512), targetFile) },
			{ "component.yaml", CreateYamlBase }
		};

		static void CreateDetailsFile (string targetFile, string componentName)
		{
			// File.WriteAllText overwrites an existing file, so rerunning create replaces these
			// stubs. With target "MyLib" this writes "# MyLib details".
			File.WriteAllText (targetFile, string.Format ("# {0} details", componentName));
		}
		
		static void CreateGettingStartedFile (string targetFile, string componentName)
		{
			File.WriteAllText (targetFile, string.Format ("# Getting Started with {0}", componentName));
		}
		
		static void CreateLicenseFile (string targetFile, string componentName)
		{
			File.WriteAllText (targetFile, string.Format ("# {0} license", componentName));
		}

		static void CreateIcon (Stream input, string targetFile)
		{
			// Disposing input here means the caller hands over ownership of the stream.
			// File.Create truncates any existing icon before the copy.
			using (var icon = input) {
				using (Stream file = File.Create (targetFile)) {
					icon.CopyTo (file);
				}
			}
		}

		/// <summary>
		/// Collects name, id, version, publisher, publisher URL and summary from prompts, then adds
		/// fixed entries for the sibling markdown files, a library, a sample, a screenshot and the
		/// icons. The prompt callbacks use Dictionary.Add, so adding a key twice would throw
		/// ArgumentException, and Invoke logs that as a failed file. DefaultConfig is set through
		/// the type, so both settings persist for later serialization in the process.
		/// </summary>
		static void CreateYamlBase (string targetFile, string componentName)
		{
			// Remove root node tag
			YamlNode.DefaultConfig.OmitTagForRootNode = true;
			// Remove all !tags
			YamlNode.DefaultConfig.DontUseVerbatimTag = true;

			var yamlData = new Dictionary<object, object> ();

			// Take some info from the user			
			Utility.PromptForSimpleProperty ("Your component needs a great name. What do you want to call it? ", name => yamlData.Add ("name", name), false);

			// Yes stores componentName as the id, which is the target argument exactly as typed.
			bool useDirName = Utility.PromptForYesNoResponse (string.Format ("We need a short way to identify your component. Should we use the directory name (Y/n)? "), true);

			if (useDirName) {
				yamlData.Add ("id", componentName);
			} else {
				var useSlug = Utility.PromptForYesNoResponse ("Should we instead turn your component name into a slug (Y/n)? ", true);

				if (useSlug) {
					// Reads back the name stored by the first prompt. The indexer throws
					// KeyNotFoundException if that key was never added.
					yamlData.Add ("id", Utility.Slugify ((string)yamlData ["name"]));
				} else {
					bool keepLooping = false;
					string prompt = "Okay, what should we use for the short identifier (this must be composed of lowercase letters, numbers, and - or _.)?";
					// SlugRegex matches any single character outside lowercase letters, digits,
					// '-' and '_'. So "my-lib" is stored, while "My-Lib" matches at 'M' and the
					// loop asks again. The lambda captures keepLooping and prompt, and that is how
					// it changes the loop condition and the next question.
					do {
						Utility.PromptForSimpleProperty (prompt, slug => {
							if (Regex.IsMatch (slug, CreateCommandHandler.SlugRegex)) {
								keepLooping = true;
								prompt = "Sorry, that's not a valid short identifier. Try again?";
							} else {
								yamlData.Add ("id", slug);
								keepLooping = false;
							}
						}, false);
					} while (keepLooping);
				}
			}

			Utility.PromptForSimpleProperty ("What's the version of your component? ", version => yamlData.Add ("version", version), false);
			Utility.PromptForSimpleProperty ("Who's the publisher of your component? ", publisher => yamlData.Add ("publisher", publisher), false);
			Utility.PromptForSimpleProperty ("What's the publisher's website? ", publisherUrl => yamlData.Add ("publisher-url", publisherUrl), false);
			Utility.PromptForSimpleProperty ("Give us a one-sentence summary of your component: ", summary => yamlData.Add ("summary", summary), false);

			// These relative names match the markdown files that FilesToCreate writes beside
			// component.yaml.
			yamlData.Add ("details", "Details.md");
			yamlData.Add ("getting-started", "GettingStarted.md");
			yamlData.Add ("license", "License.md");

			yamlData.Add ("libraries", new Dictionary<object, object> () { 
				{ "ios", "../lib/ios/Awesome.dll" },
			});
			yamlData.Add ("samples", new Dictionary<object, object> () { 
				{ "iOS Sample", "../samples/AwesomeSample/AwesomeSample.sln" }, 
			});
			yamlData.Add ("screenshots", new object [] { "screenshots/screenshot1.png" });
			// The icons written beside this file; packaging renames them after the id, e.g.
			// "my-lib_128x128.png".
			yamlData.Add ("icons", new object [] { "icon_128x128.png", "icon_512x512.png" });

			// Serialization happens only after every prompt is answered, so an exception during
			// prompting writes no new component.yaml.
			var yaml = new YamlSerializer ();
			yaml.SerializeToFile (targetFile, yamlData);
		}

		static Stream GetEmbeddedResource (string resourceName)
		{
			// GetManifestResourceStream returns null when no resource has that name, so Icon128
			// and Icon512 must match the embedded names exactly.
			return typeof (CreateCommandHandler).Assembly.GetManifestResourceStream (resourceName);
		}
		
		public void Invoke (string [] args)
		{
			// Commandline sanity
			if (args.Length < 1) {
				ShowHelp ();
				// Environment.Exit ends the process, so args[0] below is never read without an
				// argument.
				Environment.Exit (1);
			}

			string target = args [0];
			if (!Directory.Exists (target)) {
				Directory.CreateDirectory (target);
			}

			string component = Path.Combine (target, "component");
			if (!Directory.Exists (component)) {
				Directory.CreateDirectory (component);
			}
			Log.Info ("Creating component files in {0}", component);

			foreach (var fileToCreate in CreateCommandHandler.FilesToCreate) {
				string targetFile = Path.Combine (component, fileToCreate.Key);
				try {
					fileToCreate.Value (targetFile, target);
					Log.Info ("  * [NEW] {0}", targetFile);
				} catch (Exception ex) {
					Log.Error (" * [FAILED] {0} ({1})", targetFile, ex.Message);
				}
			}

			{
				var configFileName = Path.Combine (target, "component", "component.yaml");
				Log.Info ("Component files created. Please edit {0} to configure your component for packaging, then run `xamarin-component upload` to build, package, and upload your component to the Xamarin component store.", configFileName);
			}
		}

		public void ShowHelp ()
		{
			Console.WriteLine ("Usage: xamarin-component create <target>");
			Console.WriteLine ("Create a Xamarin component package skeleton in the <target> directory.");
			Console.WriteLine ();
		}
	}
}
