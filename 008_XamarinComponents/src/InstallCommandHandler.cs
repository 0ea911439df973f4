/*
 * Command "install" places a local .xam package into the same caches used for components fetched
 * from the server, so it can be tested. It checks the path, opens the file as a ComponentPackage
 * and builds a ComponentInfo from its manifest. It then replaces the cached package copy, icon and
 * JSON info file for that id and version.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Components.Packaging;
using System.Security.Cryptography;

namespace Xamarin.Components
{
	[CommandHandler ("install", CommandDescription = "Installs the given .xam into Xamarin Studio or Visual Studio for testing.")]
	public class InstallCommandHandler : ICommandHandler
	{
		public string InvokedName { get; set; }

		static string componentCacheDir = Path.Combine (Utility.GetXamarinCacheDir (), "Components");
		static string componentInfoCacheDir = Path.Combine (Utility.GetXamarinCacheDir (), "ComponentInfo");

		/// <summary>
		/// Runs once before the type is first used, so both cache directories exist before Invoke
		/// writes into them.
		/// </summary>
		static InstallCommandHandler ()
		{
			if (!Directory.Exists (componentInfoCacheDir))
				Directory.CreateDirectory (componentInfoCacheDir);
			if (!Directory.Exists (componentCacheDir))
				Directory.CreateDirectory (componentCacheDir);
		}

		public InstallCommandHandler ()
		{
		}

		#region ICommandHandler implementation

		public void ShowHelp ()
		{
			Console.WriteLine ("Usage: xamarin-component install <path>");
			Console.WriteLine ("Installs a package located at <path> into Xamarin Studio.");
			Console.WriteLine ();
		}

		string HashPackage (string file)
		{
			using (var fs = File.OpenRead (file)) {
				var md5 = new MD5CryptoServiceProvider ();
				var hash = md5.ComputeHash (fs);

				// Each of the 16 MD5 bytes becomes two lowercase hex digits, giving a 32-character
				// string.
				return string.Join (string.Empty, hash.Select (d => d.ToString ("x2").ToLower ()));
			}
		}

		public void Invoke (string [] args)
		{
			if (args.Length < 1)
				throw new ArgumentException ("Expected <path> argument.");

			var packagePath = args [0];
			 
			if (!File.Exists (packagePath))
				throw new FileNotFoundException ("File " + packagePath + " does not exist.", packagePath);

			var fi = new FileInfo (packagePath);

			// An empty file is rejected here, before ComponentPackage tries to open it.
			if (fi.Length == 0)
				throw new InvalidPackageException ("The package in file " + packagePath + " is invalid because the file is 0 bytes.");

			var package = new ComponentPackage (packagePath);

			//just create a ComponentInfo that matches what the server would return.
			var info = new ComponentInfo {
				Alias = package.Manifest.Id,
				Description = package.Details,
				Hash = HashPackage (packagePath),
				Id = 999,
				Name = package.Manifest.Name,
				QuickStart = package.GettingStarted,
				Summary = package.Manifest.Summary,
				TargetPlatforms = package.AvailableFrameworks.ToArray (),
				Version = package.Manifest.Version,
			};

			// For manifest id "foo" and version "1.0" these become "foo-1.0.info" and
			// "foo-1.0.png" in the info cache; the package copy keeps its original file name.
			var infoPath = Path.Combine (componentInfoCacheDir, string.Format ("{0}-{1}.info", package.Manifest.Id, package.Manifest.Version));
			var imagePath = Path.Combine (componentInfoCacheDir, string.Format ("{0}-{1}.png", package.Manifest.Id, package.Manifest.Version));
			var componentPath = Path.Combine (componentCacheDir, Path.GetFileName (packagePath));

			//delete any existing files
			TryDeleteFile (infoPath);
			TryDeleteFile (componentPath);
			TryDeleteFile (imagePath);

			//copy our new component file into the component archive cache
			File.Copy (packagePath, componentPath, true);

			//write our image file to the cache ( we still need to do this because the extension that handles image selection will cached image urls )
			File.WriteAllBytes (imagePath, package.GetIcon (512) ?? package.GetIcon (128));

			//write the new component info to the component info cache
			File.WriteAllText (infoPath, JsonConvert.SerializeObject (info));
		}

		static void TryDeleteFile (string path)
		{
			// All exceptions are swallowed, so an absent or undeletable old file does not stop the
			// install. The later Copy with overwrite and the two writes replace existing files
			// anyway.
			try {
				File.Delete (path);
			} catch {
			}
		}
		#endregion
	}
}
