/*
 * Command "add-image" uploads one or more local image files to an existing component on a chosen
 * server. Invoke parses the options into the fields, picks the server and ensures a login. It then
 * confirms the component (optionally a given version) exists and calls UploadImage once for each
 * image path that exists on disk. UploadImage posts each file as multipart form data and ends the
 * process with exit code 1 if the JSON reply reports failure.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Mono.Options;
using Newtonsoft.Json.Linq;

namespace Xamarin.Components
{
	[CommandHandler ("add-image", CommandDescription = "Adds an image to the given component", Hidden = true)]
	public class AddImageCommandHandler : ICommandHandler
	{
		private bool showHelp;
		private bool staging;
		private bool development;
		private bool production = true;
		/// <summary>
		/// Set by -v. It stays null when omitted, so the existence check looks up the latest
		/// version and the upload URL carries no version parameter.
		/// </summary>
		private string version;

		public string InvokedName { get; set; }

		public AddImageCommandHandler ()
		{
		}

		private OptionSet GetOptionSet ()
		{
			return new OptionSet {
				{ "h|help", "Show this message and exit", v => showHelp = v != null },
				{ "v|version=", "Component version to attach images to", v => version = v },
				{ "p|production", "Use the production server (default)", v => production = v != null, true},
				{ "s|staging", "Use the staging server", v => staging = v != null, true },
				{ "d|development", "Use the development server", v => development = v != null, true },
			};
		}

		#region ICommandHandler implementation

		public void Invoke (string [] args)
		{
			var p = GetOptionSet ();

			List<string> extra = null;
			try {
				extra = p.Parse (args);
			} catch (OptionException e) {
				Console.WriteLine ("xamarin-component upload: ");
				Console.WriteLine (e.Message);
				Console.WriteLine ("Try `xamarin-component upload --help' for more information.");
				Environment.Exit (1);
			}

			// Requires at least two positional arguments: the component id followed by one or more
			// image paths.
			if (showHelp || extra == null || extra.Count < 2) {
				ShowHelp (p);
				Environment.Exit (1);
			}

			var server = "https://production-server.example";
			// Development takes priority over staging when both flags are set. With neither flag,
			// the production address is kept, and the result is still passed through
			// Utility.GetServer.
			if (development)
				server = "https://development-server.example";
			else if (staging)
				server = "https://staging-server.example";
			server = Utility.GetServer (server);

			Log.Info ("Using server {0}.", server);

			Utility.RunLoginWorkflowIfMissingCookie (this, staging, development, server);

			var componentId = extra [0];
			// Removing the id leaves only image paths in extra for the loop below.
			extra.RemoveAt (0);
			//remaining arguments are image paths

			// Ok to set it to null to get the latest version if they didn't specify
			var componentExists = Utility.RunCheckWorkflowForComponent (this, staging, development, componentId, version);
			if (!componentExists) {
				Log.Error ("Component {0} does not exist on server {1}, can't attach image.", componentId, server);
				Environment.Exit (1);
			}

			foreach (var imagePath in extra) {
				// A missing file only produces a warning, so the remaining images are still
				// uploaded.
				if (!File.Exists (imagePath)) {
					Log.Warn ("Image {0} does not exist, skipping.", imagePath);
					continue;
				}

				Log.Info ("Uploading {0}, this may take a while...", Path.GetFileName (imagePath));

				UploadImage (server, componentId, version, imagePath);

				Log.Info ("Success!");
			}
		}

		#endregion

		private static void UploadImage (string server, string alias, string version, string imageFilePath)
		{
			// With version "1.2" this appends "&version=1.2" after the alias parameter; a null or
			// whitespace version adds nothing.
			string versionString = string.IsNullOrWhiteSpace (version) ? string.Empty : string.Format ("&version={0}", version);
			var url = string.Format ("{0}/api/add_image?alias={1}" + versionString, server, alias);

			Log.Info ("Making request to {0}...", url);
			var response = FormUpload.MultipartFormDataPost (url, "xamarin-component", new Dictionary<string, object> {
				{ "image", new FormUpload.FileParameter {
						File = File.ReadAllBytes (imageFilePath),
						FileName = Path.GetFileName (imageFilePath)
					}
				}
			});

			using (var s = response.GetResponseStream ()) {
				using (var sr = new StreamReader (s)) {
					string responseText = sr.ReadToEnd ();

					JObject response_obj = null;
					try {
						response_obj = JObject.Parse (responseText);
					} catch (Exception) {
						Log.Fatal ("Error parsing response from the server.", 1);
					} finally {
						if (response_obj == null) {
							Log.Fatal ("Error parsing response from the server.", 1);
						}
					}

					// The "success" value is read through its string form, so it must be text that
					// bool.Parse accepts, such as "true" or "False". On failure the "error" value
					// is printed and the process exits with 1.
					if (bool.Parse (response_obj ["success"].ToString ())) {
						Log.Info ("Successfully attached image {0} to component {1}.", Path.GetFileName (imageFilePath), alias);
					} else {
						Log.Error ("Failed to attach image {0} to component {1}.", Path.GetFileName (imageFilePath), alias);
						Log.Error ("Errors follow:");
						Log.Error (response_obj ["error"].ToString ());
						Environment.Exit (1);
					}
				}
			}
		}

		public void ShowHelp ()
		{
			ShowHelp (GetOptionSet ());
		}

		void ShowHelp (OptionSet o)
		{
			Console.WriteLine ("Usage: xamarin-component add-image [OPTIONS]+ <component> [image paths]+");
			Console.WriteLine ("Attaches the given images to the component.");
			Console.WriteLine ();
			Console.WriteLine ("Options:");
			o.WriteOptionDescriptions (Console.Out);
		}
	}
}
