/*
 * Submits new components to the server. Invoke parses the options, picks the server, and makes
 * sure a login cookie exists. It then walks the package paths in order: missing files are skipped,
 * and the ID and version are read from each package manifest. If that version already exists on
 * the server, the whole run stops with exit code 1. Otherwise SubmitComponent posts the package as
 * multipart form data to /api/submit and reads a JSON reply, printing any listed errors and
 * exiting 1 when the reply says the submit failed.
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
	/// Provides access to the 'submit' command which submits components to the server.
	/// </summary>
	[CommandHandler ("submit", CommandDescription = "Submits the given component package to the server.", Hidden = true)]
	public class SubmitCommandHandler : ICommandHandler {
		/// <summary>
		/// Server selection reads development first, then staging, so development wins when both
		/// are set; production is never cleared.
		/// </summary>
		private bool development, staging, showHelp, production = true;

		/// <summary>
		/// The option callbacks set this instance's fields, so the fields reflect the arguments
		/// only after Parse runs on this set.
		/// </summary>
		private OptionSet GetOptionSet ()
		{
			var optionSet = new OptionSet {
				{ "h|help", "Show this message and exit", v => showHelp = v != null },
			};

			optionSet.Add ("p|production", "Use the production server (default)", v => production = true, hidden: true);
			optionSet.Add ("s|staging", "Use the staging server", v => staging = v != null, hidden: true);
			optionSet.Add ("d|development", "Use the development server", v => development = v != null, hidden: true);

			return optionSet;
		}

		/// <summary>
		/// The alias and version go into the query string as given, without URL encoding.
		/// autoApprove is passed in as true whenever staging or development was chosen.
		/// </summary>
		private void SubmitComponent (string server, string alias, string version, string packageFilePath, bool autoApprove = false)
		{
			string postUrl = String.Format ("{0}/api/submit?alias={1}&version={2}", server, alias, version);
            string userAgent = "xamarin-component";

			// The package is read fully into memory. No ContentType is set, so FormUpload labels
			// the part application/octet-stream. AutoApprove is a bool and is written into the
			// form as "True" or "False".
			var parameters = new Dictionary<string, object> { { "Package", new FormUpload.FileParameter { File = File.ReadAllBytes(packageFilePath), FileName = Path.GetFileName (packageFilePath) } }, { "Category", "libraries" }, { "IsFree", "True" }, { "AgreeToTerms", "True" }, { "AutoApprove", autoApprove } };
		    HttpWebResponse response = FormUpload.MultipartFormDataPost(postUrl, userAgent, parameters);

			using (Stream responseStream = response.GetResponseStream()) {
				using (var reader = new StreamReader (responseStream)) {
					string json = reader.ReadToEnd ();
					dynamic jsonObj = null;
					// If parsing throws, jsonObj stays null, and both the catch and the finally
					// call Log.Fatal with code 1 before the "success" field would be read.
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
						Log.Info ("Component {0} ({1}) successfully submitted.", alias, version);
					} else {
						Log.Error ("Component {0} ({1}) failed to submit.", alias, version);
						Log.Error ("Errors follow:");
						// The expected errors shape is an array of [field, [messages]] pairs. For
						// example, [["Package",["missing icon"]]] prints "\tPackage:" and then
						// "\t\tmissing icon". When there is no errors array, the single "error"
						// field is printed instead.
						JArray errorsObj = jsonObj["errors"];
						Console.WriteLine (errorsObj);
						if (errorsObj != null) {
							foreach (JArray componentErrors in errorsObj) {
								Console.WriteLine ("\t{0}:", componentErrors[0]);
								foreach (JValue val in (JArray)componentErrors[1]) {
									Console.WriteLine ("\t\t{0}", val);
								}

							}
						} else {
							Console.WriteLine ("\t{0}", jsonObj["error"]);
						}
						// A failed submit ends the process, so any packages later in the argument
						// list are never processed.
						Environment.Exit (1);

					}
				}
			}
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
				Console.WriteLine ("xamarin-component submit: ");
				Console.WriteLine (ex.Message);
				Console.WriteLine ("Try `xamarin-component submit --help' for more information.");
				Environment.Exit (1);
			}

			// With no package paths, extras is an empty list rather than null, so the run
			// continues and the loop below simply does nothing.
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

			// Login is checked once, before any package is examined, so every upload in the loop
			// uses the same stored cookie.
			Utility.RunLoginWorkflowIfMissingCookie (this, staging, development, server);

			foreach (string packageFilePath in extras) {
				if (!File.Exists (packageFilePath)) {
					Log.Warn ("{0} does not exist, skipping.", packageFilePath);
					continue;
				}
				var component = new ComponentPackage (packageFilePath);
				Log.Info ("Extracted component ID \"{0}\" and version \"{1}\" from package file.", component.Manifest.Id, component.Manifest.Version);
				// Check if this component exists on the server.
				bool componentExistsOnServer = Utility.RunCheckWorkflowForComponent (this, staging, development, component.Manifest.Id, component.Manifest.Version);
				// If it exists - exit!
				if (componentExistsOnServer) {
					// An existing ID and version ends the whole run with exit 1 and points the
					// user to the upload command, which updates existing components.
					Log.Error ("{0}, version {1}, already exists on server, use upload command.", component.Manifest.Id, component.Manifest.Version);
					Environment.Exit (1);
				} else {
					Log.Info ("Verified that {0}, version {1}, does not exist on {2}.", component.Manifest.Id, component.Manifest.Version, server);
					
					Log.Info ("Uploading...this may take a while.");
					// Upload the thing.
					SubmitComponent (server, component.Manifest.Id, component.Manifest.Version, packageFilePath, staging || development);
					Log.Info ("Success!");
				}
			}
		}

		/// <summary>
		/// Shows help for this command handler.
		/// </summary>
		/// <param name="p">P.</param>
		private void ShowHelp (OptionSet p)
		{
			Console.WriteLine ("Usage: xamarin-component submit [OPTIONS]+ [package-paths]+");
			Console.WriteLine ("Submit the given components to the server.");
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
