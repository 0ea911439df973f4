/*
 * Logs a user in by posting the username and password as a URL-encoded form to the chosen server's
 * /auth endpoint. If the JSON reply reports success, it stores the XAM_AUTH cookie value through
 * Utility.UpdateCookieJar. Invoke parses the options into fields, picks the server, takes the
 * password from the option or the console, and then calls SetUpCookiesForInitialLogin. The Retry
 * property decides whether each failure ends the process with exit code 1 or just returns false to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Options;
using System.Net;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Web;

namespace Xamarin.Components
{
	/// <summary>
	/// Provides access to the 'login' command which logs the user into the specified server.
	/// </summary>
	[CommandHandler ("login", CommandDescription = "Logs into the server and saves the credentials in your local cookie jar.", Hidden = true)]
	public class LoginCommandHandler : ICommandHandler
	{
		/// <summary>
		/// The server choice in Invoke checks development before staging, so passing both flags
		/// selects development; production starts true and its option only sets it true again.
		/// </summary>
		private bool production = true, showHelp, staging, development;
		const string overwritePrompt = "You appear to already have credentials for this server. Do you want to overwrite them (Y/n)? ";

		/// <summary>
		/// Each call builds a new OptionSet whose callbacks write into this instance's fields, so
		/// those fields hold parsed values only after Parse has run on the returned set.
		/// </summary>
		private OptionSet GetOptionSet ()
		{
			var optionSet = new OptionSet () { { "h|help", "Show this message and exit", v => showHelp = v != null }, };

			optionSet.Add ("production", "Use the production server (default)", v => production = true, hidden: true);
			optionSet.Add ("s|staging", "Use the staging server", v => staging = v != null, hidden: true);
			optionSet.Add ("d|development", "Use the development server", v => development = v != null, hidden: true);
			// The captured value lands in the password field; Invoke uses it when it is not blank
			// and otherwise prompts on the console.
			optionSet.Add ("p|password=", "The password to send for the user", v => password = v, hidden: true);

			return optionSet;
		}

		/// <summary>
		/// When false, every failure path in SetUpCookiesForInitialLogin exits the process with
		/// code 1; when true, that method returns false instead, leaving the caller free to try
		/// again.
		/// </summary>
		internal bool Retry { get; set; }

		bool SetUpCookiesForInitialLogin (string server, string username, string password)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create (String.Format ("{0}/auth", server));
			// A fresh container collects the cookies set by the response, so the XAM_AUTH cookie
			// can be read back from it once the server reports success.
			request.CookieContainer = new CookieContainer ();
			request.Method = "POST";
			// These request-level credentials are separate from the user's email and password,
			// which travel in the form body.
			request.Credentials = new NetworkCredential (requestUser, requestPassword);
			request.PreAuthenticate = true;
			request.Headers["X-Requested-With"] = "XMLHttpRequest";
			request.ContentType = "application/x-www-form-urlencoded";

			try {
				Stream requestStream = request.GetRequestStream ();
				// Disposing the writer flushes the form body and closes the request stream, which
				// has to happen before GetResponse is called.
				using (var writer = new StreamWriter (requestStream)) {
					// Both values are URL-encoded so characters like & or = in a password cannot
					// split the form into extra pairs; for example, "a&b" is sent as "a%26b".
					string formBody = String.Format ("Email={0}&Password={1}", HttpUtility.UrlEncode (username), HttpUtility.UrlEncode(password));
					writer.Write (formBody);
				}
			} catch (Exception ex) {
				Log.Error ("Error sending request to server: {0}", ex.Message);
				if (!Retry)
					Environment.Exit (1);
				return false;
			}

			// A network error or non-success HTTP status here follows the Retry rule.
			WebResponse response;
			try {
				response = request.GetResponse ();
			} catch (WebException ex) {
				Log.Error ("Failed to log into server: {0}", ex.Message);
				if (!Retry)
					Environment.Exit (1);
				return false;
			}
			Stream responseStream = response.GetResponseStream ();
			using (var reader = new StreamReader (responseStream)) {
				string json;
				try {
					json = reader.ReadToEnd ();
				} catch (Exception ex) {
					Log.Error ("Error reading server response: {0}", ex.Message);
					if (!Retry)
						Environment.Exit (1);
					return false;
				}
				dynamic jsonObj;
				try {
					jsonObj = JObject.Parse (json);
				} catch (Exception ex) {
					Log.Error ("Could not understand response from server: {0}", ex.Message);
					if (!Retry)
						Environment.Exit (1);
					return false;
				}
				// The reply must carry a "success" field; its text goes through Boolean.Parse, so
				// a JSON true (rendered "True") passes and a JSON false takes the error branch.
				bool success = Boolean.Parse (jsonObj["success"].ToString());
				if (success) {
					var cookies = request.CookieContainer.GetCookies (new Uri (server));
					bool saveCookies = true;
                    // If the jar already holds a cookie for this server, the user is asked before
                    // overwriting, with yes passed as the default. Declining still returns true.
                    if (Utility.HasCookieForServerInCookieJar(server)) {
                        saveCookies = Utility.PromptForYesNoResponse(overwritePrompt, @default: true);
                    }
                    if (saveCookies) {
                        // Only the value of the XAM_AUTH cookie is written to the jar, keyed by
                        // server.
                        Cookie authCookie = cookies["XAM_AUTH"];
						Utility.UpdateCookieJar(server, authCookie.Value);
                    }
					return true;
				} else {
					Log.Error ("Failed to log into server. Check your credentials.");
					if (!Retry)
						Environment.Exit (1);
					return false;
				}
			}
		}
        const string requestUser = "AUTH_USER_PLACEHOLDER", requestPassword = "AUTH_PASSWORD_PLACEHOLDER";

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
				Console.WriteLine ("xamarin-component login: ");
				Console.WriteLine (ex.Message);
				Console.WriteLine ("Try `xamarin-component login --help' for more information.");
				Environment.Exit (1);
			}
			// Blank arguments are dropped before counting, so an empty string next to the username
			// still leaves exactly one extra.
			extras = extras.Where (s => !String.IsNullOrWhiteSpace (s)).ToList ();

			// Exactly one remaining argument, the username, is required; zero or several print
			// help and exit 1.
			if (showHelp || extras == null || extras.Count != 1) {
				ShowHelp (p);
				Environment.Exit (1);
			}

			string username = extras [0];

			// Figure out which server to upload to
			string server = "https://components.example";
			if (development)
				server = "https://components.development.example";
			else if (staging)
				server = "https://components.staging.example";
			server = Utility.GetServer (server);

			// Retrieve password.
			string loginPassword = (!String.IsNullOrWhiteSpace (password) ? password : Utility.GetPasswordFromConsole ());

			// A false result can only arrive here when Retry is true, because otherwise the
			// failure has already exited.
			bool success = SetUpCookiesForInitialLogin (server, username, loginPassword);
			if (success) {
				Log.Info ("Credentials successfully stored.");
			}
		}

        string password;

		/// <summary>
		/// Shows the help contents of this command handler.
		/// </summary>
		/// <param name="p">P.</param>
		private void ShowHelp (OptionSet p)
		{
			Console.WriteLine ("Usage: xamarin-component login [OPTIONS]+ <username/email address>");
			Console.WriteLine ("Log in to the given server and save the credentials locally.");
			Console.WriteLine ();
			Console.WriteLine ("Options:");
			p.WriteOptionDescriptions (Console.Out);
		}

		#region ICommandHandler implementation
		/// <summary>
		/// Shows the help contents of this command handler.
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
