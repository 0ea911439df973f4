/*
 * Uploads component packages and chooses one of three server actions per package, based on what
 * already exists there. If the exact ID and version exist, UpdateComponent posts to
 * /api/update_component. If only other versions exist, UploadNewVersion posts to /api/new_version,
 * referencing the highest existing version. If the ID is unknown, submitting is handed to
 * Utility.RunSubmitWorkflowForComponent. Both posting methods send the package through FormUpload
 * as multipart form data and parse a JSON reply, printing server errors and exiting with code 1
 * when "success" is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Options;
using Xamarin.Components.Packaging;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Xamarin.Components {
	/// <summary>
	/// Provides access to the 'upload' command which submits components to the server.
	/// </summary>
	[CommandHandler ("upload", CommandDescription = "Uploads the given .xam package to the server.")]
	public class UploadCommandHandler : ICommandHandler {
		/// <summary>
		/// development is checked before staging when choosing the server, so it wins if both flags
		/// are given; production stays true regardless.
		/// </summary>
		private bool development, staging, showHelp, production = true;

		private OptionSet GetOptionSet ()
		{
			var optionSet = new OptionSet {
				{ "h|help", "Show this message and exit", v => showHelp = v != null },
			};

			// These flags are hidden from the help output written by WriteOptionDescriptions.
			optionSet.Add ("p|production", "Use the production server (default)", v => production = true, hidden: true);
			optionSet.Add ("s|staging", "Use the staging server", v => staging = v != null, hidden: true);
			optionSet.Add ("d|development", "Use the development server", v => development = v != null, hidden: true);

			return optionSet;
		}

		/// <summary>
		/// Invokes this command handler, parsing the given args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void Invoke (string[] args)
		{
			OptionSet p = GetOptionSet ();
			List<string> extras = null;
			try {
				extras = p.Parse (args);
			} catch (OptionException ex) {
				Console.WriteLine ("xamarin-component upload: ");
				Console.WriteLine (ex.Message);
				Console.WriteLine ("Try `xamarin-component upload --help' for more information.");
				Environment.Exit (1);
			}

			// Calling upload with no paths gives an empty list, not null, so it logs the server,
			// checks login, and then processes nothing.
			if (showHelp || extras == null) {
				ShowHelp (p);
				Environment.Exit (1);
			}

			// Figure out which server to upload to
			string server = "https://components.example";
			if (development)
				server = "https://components.development.example";
			else if (staging)
				server = "https://components.staging.example";
			server = Utility.GetServer (server);

			Log.Info ("Using server {0}.", server);

			// The login check happens once, before the loop, so every request below runs with the
			// same stored cookie.
			Utility.RunLoginWorkflowIfMissingCookie (this, staging, development, server);

			// Packages are handled in argument order. A missing file is only warned about, but a
			// server-side failure in either posting method exits and abandons the remaining paths.
			foreach (string packageFilePath in extras) {
				if (!File.Exists (packageFilePath)) {
					Log.Warn ("{0} does not exist, skipping.", packageFilePath);
					continue;
				}
				var component = new ComponentPackage (packageFilePath);
				Log.Info ("Extracted component ID \"{0}\" and version \"{1}\" from package file.", component.Manifest.Id, component.Manifest.Version);
				// Check if this component exists on the server.
				bool componentExistsOnServer = Utility.RunCheckWorkflowForComponent (this, staging, development, component.Manifest.Id, component.Manifest.Version);
				// The first check covers the exact ID and version; a miss leads to a second check
				// by ID alone, which tells a new version apart from a brand-new component.
				if (!componentExistsOnServer) {
					// If it doesn't exist, let's see if it exists in any version.
					Log.Error ("{0}, version {1}, does not exist on server.", component.Manifest.Id, component.Manifest.Version);
					componentExistsOnServer = Utility.RunCheckWorkflowForComponent (this, staging, development, component.Manifest.Id);
					if (!componentExistsOnServer) {
						Log.Error ("{0} does not exist on server in any version.", component.Manifest.Id);
						// A component unknown on the server in any version goes through the submit
						// workflow instead, receiving the same staging and development flags.
						Log.Info ("Going to auto-submit {0}.", component.Manifest.Id);
						// Submit the component if it doesn't
						Utility.RunSubmitWorkflowForComponent (this, staging, development, packageFilePath);
					} else {
						// Go do a new version upload
						Log.Info ("Uploading new version...this may take a while.");
						// The server's highest existing version becomes the version query
						// parameter, and the package's own version is used only in log messages.
						// For example, with 1.0 and 1.1 on the server and a 1.2 package, the URL
						// carries version=1.1 and success reports 1.2.
						string oldVersion = Utility.GetHighestVersionForComponent (server, component.Manifest.Id);
						// Auto-approval is requested only for staging or development; production
						// sends AutoApprove as False.
						UploadNewVersion (server, component.Manifest.Id, oldVersion, packageFilePath, component.Manifest.Version, staging || development);
						Log.Info ("Success!");
					}
				} else {
					Log.Info ("Verified that {0}, version {1}, exists on {2}.", component.Manifest.Id, component.Manifest.Version, server);

					Log.Info ("Uploading...this may take a while.");
					// Updating an existing version sends only the package part, with no
					// AutoApprove field.
					UpdateComponent (server, component.Manifest.Id, component.Manifest.Version, packageFilePath);
					Log.Info ("Success!");
				}
			}
		}

		/// <summary>
		/// version identifies the existing release the new one is attached to, while newVersion
		/// appears only in the success and failure messages.
		/// </summary>
		private static void UploadNewVersion (string server, string alias, string version, string packageFilePath, string newVersion, bool autoApprove)
		{
			string postUrl = String.Format ("{0}/api/new_version?alias={1}&version={2}", server, alias, version);
			Log.Info ("Making request to {0}...", postUrl);

            string userAgent = "xamarin-component";
		    // The whole package is read into memory. With no ContentType set, FormUpload falls
		    // back to application/octet-stream for the file part.
		    var parameters = new Dictionary<string, object> { { "Package", new FormUpload.FileParameter { File = File.ReadAllBytes(packageFilePath), FileName = Path.GetFileName (packageFilePath) } }, { "AutoApprove", autoApprove } };
		    HttpWebResponse response = FormUpload.MultipartFormDataPost(postUrl, userAgent, parameters);

			using (Stream responseStream = response.GetResponseStream()) {
				using (var reader = new StreamReader (responseStream)) {
					string json = reader.ReadToEnd ();
					dynamic jsonObj = null;
					// A parse exception leaves jsonObj null, so the catch and the finally both
					// call Log.Fatal with code 1 before "success" would be read.
					try {
						jsonObj = JObject.Parse (json);
					} catch (Exception) {
						Log.Fatal ("Error parsing response from server.", 1);
					} finally {
						if (jsonObj == null)
							Log.Fatal ("Error parsing response from server.", 1);
					}
					bool success = Boolean.Parse (jsonObj["success"].ToString ());
					if (success) {
						Log.Info ("Component {0} ({1}) successfully updated.", alias, newVersion);
					} else {
						Log.Error ("Component {0} ({1}) failed to update.", alias, newVersion);
						Log.Error ("Errors follow:");
						// The errors value is read as an array of [field, [messages]] pairs, each
						// printed as a tab-indented field name followed by its messages. When it
						// is absent, the single "error" field is printed.
						JArray errorsObj = jsonObj["errors"];
						if (errorsObj != null) {
							foreach (JArray componentErrors in errorsObj) {
								Console.WriteLine ("\t{0}:", componentErrors[0]);
								foreach (JValue val in (JArray)componentErrors[1])
									Console.WriteLine ("\t\t{0}", val);
							}
						} else {
							Console.WriteLine ("\t{0}", jsonObj["error"]);
						}
						Environment.Exit (1);
					}
				}
			}
		}

		/// <summary>
		/// Targets the exact version already on the server, which the caller verified exists before
		/// calling this method.
		/// </summary>
		private static void UpdateComponent (string server, string alias, string version, string packageFilePath)
		{
			// The alias and version are placed in the query string unencoded, just as they come
			// from the package manifest.
			string postUrl = String.Format ("{0}/api/update_component?alias={1}&version={2}", server, alias, version);
            var parameters = new Dictionary<string, object> { { "Package", new FormUpload.FileParameter { File = File.ReadAllBytes(packageFilePath), FileName = Path.GetFileName (packageFilePath) } } };
		    HttpWebResponse response = FormUpload.MultipartFormDataPost(postUrl, "xamarin-component", parameters);

			using (Stream responseStream = response.GetResponseStream()) {
				using (var reader = new StreamReader (responseStream)) {
					string json = reader.ReadToEnd ();
					dynamic jsonObj = null;
					try {
						jsonObj = JObject.Parse (json);
					} catch (Exception) {
						Log.Fatal ("Error parsing response from server.", 1);
					} finally {
						if (jsonObj == null)
							Log.Fatal ("Error parsing response from server.", 1);
					}
					// The "success" text goes through Boolean.Parse, so a missing field or a
					// non-boolean value fails here rather than being treated as false.
					bool success = Boolean.Parse (jsonObj["success"].ToString ());
					if (success) {
						Log.Info ("Component {0} ({1}) successfully updated.", alias, version);
					} else {
						Log.Error ("Component {0} ({1}) failed to update.", alias, version);
						Log.Error ("Errors follow:");
						JArray errorsObj = jsonObj["errors"];
						if (errorsObj != null) {
							foreach (JArray componentErrors in errorsObj) {
								Console.WriteLine ("\t{0}:", componentErrors[0]);
								foreach (JValue val in (JArray)componentErrors[1])
									Console.WriteLine ("\t\t{0}", val);
							}
						} else {
							Console.WriteLine ("\t{0}", jsonObj["error"]);
						}
						// Any rejected update stops the process, so later packages in the same
						// command are not uploaded.
						Environment.Exit (1);

					}
				}
			}
		}

		/// <summary>
		/// Shows help for this command handler.
		/// </summary>
		/// <param name="p">P.</param>
		private void ShowHelp (OptionSet p)
		{
			// The usage text lists package paths as repeatable, matching the loop in Invoke that
			// handles every remaining argument.
			Console.WriteLine ("Usage: xamarin-component upload [OPTIONS]+ [package-paths]+");
			Console.WriteLine ("Upload the given components to the server.");
			Console.WriteLine ();
			Console.WriteLine ("Options:");
			p.WriteOptionDescriptions (Console.Out);
		}

		#region ICommandHandler implementation
		/// <summary>
		/// Shows help for this command handler.
		/// </summary>
		public void ShowHelp ()
		{
			ShowHelp (GetOptionSet ());
		}
		#endregion

		#region ICommandHandler implementation
		public string InvokedName { get; set; }
		#endregion
	}
}
