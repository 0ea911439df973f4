/*
 * Command "update" replaces the running tool with a newer release from the server. Invoke sends
 * the current file version to the update-check API, and a null reply means nothing newer is
 * available. Otherwise it downloads the archive next to the executable, extracts every file entry
 * as "<name>.new" and deletes the archive. It then renames each current file to ".old", moves each
 * ".new" file into its place and exits with code 0. CleanUpZipFile and CleanUpExtractedFiles
 * remove partial results when extraction fails.
 */
using System;
using System.Reflection;
using System.Linq;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using ICSharpCode.SharpZipLib.Zip;
using System.Web;

namespace Xamarin.Components
{
	[CommandHandler ("update", CommandDescription = "Updates xamarin-component to the latest version.")]
	public class UpdateCommandHandler : ICommandHandler
	{
		public string InvokedName { get; set; }

		public UpdateCommandHandler ()
		{
		}

		#region ICommandHandler implementation

		public void Invoke (string [] args)
		{
			// The version comes from AssemblyFileVersionAttribute; First throws if the assembly
			// lacks that attribute.
			string currentToolVersion = Assembly.GetExecutingAssembly ()
				.GetCustomAttributes (typeof(AssemblyFileVersionAttribute), true)
				.Cast<AssemblyFileVersionAttribute> ()
				.First ()
				.Version;

			Log.Info ("You are currently using xamarin-component v{0}. Checking for updates...", currentToolVersion);

			WebClient wc = new WebClient ();
			UriBuilder requestUri = new UriBuilder (Utility.GetServer ("https://production-server.example") + "/api/check_tool_updates");
			// Parsing an empty string yields an empty collection whose ToString produces
			// URL-encoded "key=value" pairs for the query.
			var queryParams = HttpUtility.ParseQueryString (string.Empty);

			queryParams.Add ("xamarin-component", currentToolVersion);
			requestUri.Query = queryParams.ToString ();

			string json = null;
			try {
				json = wc.DownloadString (requestUri.Uri);
			} catch (Exception e) {
				Log.Fatal ("Failed to download update information: {0}", 1, e.Message);
			}

			var update = JsonConvert.DeserializeObject<ToolUpdate> (json);

			// A JSON body of null deserializes to null, which is the no-update case.
			if (update == null) {
				Log.Info ("No updates found.");
				return;
			} else {
				Log.Info ("xamarin-component v{0} is available. Here's what's new:", update.Version);
				Log.Info (update.ReleaseNotes);

				Console.WriteLine ();
				Log.Info ("Downloading v{0}...", update.Version);

				if (string.IsNullOrWhiteSpace (update.DownloadUrl))
					Log.Fatal ("No download location specified for update, can't self-update.", 1);

				var executableDir = Path.GetDirectoryName (Assembly.GetExecutingAssembly ().Location);
				if (executableDir == null) {
					Log.Warn ("Could not figure out where to extract update, directory for executing program is null. Extracting into current directory.");
					executableDir = Environment.CurrentDirectory;
				}

				var downloadPath = Path.Combine (executableDir, Path.GetFileName (update.DownloadUrl));
				try {
					wc.DownloadFile (update.DownloadUrl, downloadPath);
				} catch (Exception e) {
					Log.Fatal ("Failed to download update: {0}", 1, e.Message);
				}

				Log.Info ("Installing v{0}...", update.Version);
				Stream zipStream = null;
				ZipFile zf = null;
				try {
					using (zipStream = File.OpenRead (downloadPath)) {
						zf = new ZipFile (zipStream);

						foreach (var zipEntry in zf.Cast<ZipEntry> ().Where (ze => ze.IsFile)) {
							// Directory parts of entry names are dropped, so "bin/foo.dll" is
							// written as "foo.dll.new" in the executable's directory.
							var extractPath = Path.Combine (executableDir, Path.GetFileName (zipEntry.Name) + ".new");

							using (Stream fileInput = zf.GetInputStream (zipEntry))
								using (Stream outS = File.Create (extractPath))
									fileInput.CopyTo (outS);
						}
					}
					// The using block has already disposed the stream; clearing the variable keeps
					// the finally cleanup from closing it again.
					zipStream = null;
				} catch (Exception e) {
					CleanUpZipFile (zf, zipStream, downloadPath);
					CleanUpExtractedFiles ();
					Log.Fatal ("Could not extract update: {0}", 1, e.Message);
				} finally {
					// Runs on success and on failure, so deleting the downloaded archive is
					// attempted whether or not extraction worked.
					CleanUpZipFile (zf, zipStream, downloadPath);
				}

				//We've now extracted the update files with a .new extension, so rename them over the existing files
				var currentExePath = Assembly.GetExecutingAssembly ().Location;

				try {
					// ChangeExtension replaces the extension, so "tool.exe" is kept as "tool.old".
					// An older backup is deleted first because File.Move does not overwrite.
					var oldExePath = Path.ChangeExtension (currentExePath, ".old");
					if (File.Exists (oldExePath))
						File.Delete (oldExePath);
					File.Move (currentExePath, oldExePath);
				} catch (Exception e) {
					Log.Fatal ("Could not move old version to self-update: {0}", 1, e.Message);
				}

				try {
					// The archive must contain a file named like the executable; otherwise no such
					// .new file exists and the move throws.
					File.Move (currentExePath + ".new", currentExePath);
				} catch (Exception e) {
					Log.Fatal ("Could not move new version into place to self-update: {0}", 1, e.Message);
				}

				// The executable's .new file was already moved, so this loop handles the rest. For
				// example, "foo.dll.new" sends an existing "foo.dll" to "foo.dll.old" and then
				// takes its name.
				foreach (var newFile in Directory.GetFiles (executableDir, "*.new")) {
					var targetPath = newFile.Substring (0, newFile.Length - ".new".Length);
					try {
						if (File.Exists (targetPath)) {
							var oldPath = targetPath + ".old";
							if (File.Exists (oldPath))
								File.Delete (oldPath);
							File.Move (targetPath, oldPath);
						}
						File.Move (newFile, targetPath);
					} catch (Exception e) {
						Log.Fatal ("Could not move updated file into place to self-update: {0}", 1, e.Message);
					}
				}

				Log.Info ("Done!");
				Environment.Exit (0);
			}
		}

		private static void CleanUpExtractedFiles ()
		{
			try {
				// Searches the current working directory for leftover .new files; failures are
				// logged, not thrown.
				var junk = Directory.GetFiles (".", "*.new");
				foreach (var file in junk) {
					File.Delete (file);
				}
			} catch (Exception e) {
				Log.Error ("Couldn't clean up our junk: {0}", e.Message);
			}
		}

		private static void CleanUpZipFile (ZipFile zf, Stream zipStream, string path)
		{
			if (zf != null)
				zf.Close ();
			if (zipStream != null)
				zipStream.Close ();
			try {
				File.Delete (path);
			} catch (Exception e) {
				Log.Error ("Couldn't clean up after ourselves: {0}", e.Message);
			}
		}

		#endregion

		#region Tools

		public void ShowHelp ()
		{
			Console.WriteLine ("Usage: xamarin-component update");
			Console.WriteLine ("Updates xamarin-component to the latest version.");
			Console.WriteLine ();
		}

		#endregion

		class ToolUpdate
		{
			public string ToolFriendlyName { get; set; }

			public string ToolName { get; set; }

			public Version Version { get; set; }

			public string ReleaseNotes { get; set; }

			public string DownloadUrl { get; set; }
		}
	}
}
