/*
 * Helpers for a command-line component tool. They pick the store server, with an environment
 * override, and the per-platform cache folder. They read typed values from parsed YAML
 * dictionaries and run the submit, check and login commands nested inside another command. They
 * also keep a per-user credentials file of "domain,cookie" lines and prompt on the console. Each
 * nested workflow points MainClass.CurrentCommand at the helper command while it runs and then
 * sets it back to the handler the caller passed in. UpdateCookieJar writes the credentials file,
 * HasCookieForServerInCookieJar tests it and GetCookieJar loads it into a CookieContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Text;

namespace Xamarin.Components
{
	static class Utility
	{
		
		internal static string GetHighestVersionForComponent (string server, string id)
		{
			// Asks the check command for every version the server offers for the id, takes the
			// largest and returns it as text.
			return CheckCommandHandler.GetAvailableVersions (server, id).Max ().ToString ();
		}
		
		/// <summary>
		/// The server address every command talks to: the COMPONENT_STORE_URL environment variable
		/// when it is set (for example a local store at http://127.0.0.1:8765), else the given one.
		/// </summary>
		internal static string GetServer (string server)
		{
			var setting = Environment.GetEnvironmentVariable ("COMPONENT_STORE_URL");
			// Only the environment value has trailing slashes trimmed; the given server is
			// returned unchanged.
			return string.IsNullOrEmpty (setting) ? server : setting.TrimEnd ('/');
		}

		/// <summary>
		/// Gives ~/Library/Caches/Xamarin on Mac and LocalApplicationData\Xamarin\Cache on Windows.
		/// Elsewhere it gives $XDG_CACHE_HOME/Xamarin, or ~/.cache/Xamarin when that variable is
		/// unset or empty.
		/// </summary>
		internal static string GetXamarinCacheDir ()
		{
			string homedir;

			if (Platform.IsMac) {
				homedir = Environment.GetFolderPath (Environment.SpecialFolder.Personal);
				return Path.Combine (homedir, "Library", "Caches", "Xamarin");
			}

			if (Platform.IsWindows) {
				homedir = Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData);
				return Path.Combine (homedir, "Xamarin", "Cache");
			}
			
			homedir = Environment.GetFolderPath (Environment.SpecialFolder.Personal);
			var cacheDir = Environment.GetEnvironmentVariable ("XDG_CACHE_HOME");
			if (string.IsNullOrEmpty (cacheDir))
				cacheDir = Path.Combine (homedir, ".cache");
			return Path.Combine (cacheDir, "Xamarin");
		}
		
		/// <summary>
		/// Returns the stored value only when the key exists and the value is a T. Otherwise it
		/// uses the default factory if one is given, and if not, it logs a fatal error with the
		/// custom message or a generic one naming the key and type. Null comes back only if
		/// Log.Fatal returns.
		/// </summary>
		internal static T GetValueOrDefaultOrError<T> (this Dictionary<object, object> data, string key, Func<T> @default = null, string error = null, object[] args = null) where T : class
		{
			if (data.ContainsKey (key) && data [key] is T)
				return (T)data [key];
			
			if (@default != null)
				return @default ();
			
			if (error != null)
				Log.Fatal (error, 1, args);
			else
				Log.Fatal ("Could not find {0} matching type {1} in YAML data.", 1, key, typeof(T).Name);

			return null;
		}
		
		internal static void RunSubmitWorkflowForComponent (ICommandHandler handler, bool staging, bool development, string packageFile)
		{

			var submit = new SubmitCommandHandler { InvokedName = "submit" };
			MainClass.CurrentCommand = submit;

			var arguments = new List<string> ();
			// Development wins when both flags are set; with neither, no flag is added. The
			// package file always goes last.
			if (development || staging)
				arguments.Add (development ? "--development" : (staging ? "--staging" : string.Empty));
			arguments.Add (packageFile);

			submit.Invoke (arguments.ToArray ());
			MainClass.CurrentCommand = handler;
		}
		
		internal static bool RunCheckWorkflowForComponent (ICommandHandler handler, bool staging, bool development, string id, string version = null)
		{
			// The caller's handler is restored after the run, and Found is read only after Invoke
			// has finished.
			var check = new CheckCommandHandler { ExitAtEnd = false, InvokedName = "check" };
			MainClass.CurrentCommand = check;

			var arguments = new List<string> ();
			if (!string.IsNullOrEmpty (version))
				arguments.Add ("--version=" + version);

			if (development || staging)
				arguments.Add (development ? "--development" : (staging ? "--staging" : string.Empty));
			arguments.Add (id);

			check.Invoke (arguments.ToArray ());
			MainClass.CurrentCommand = handler;

			return check.Found;
		}

		/// <summary>
		/// Does nothing when the credentials file already has a line for this server's domain.
		/// Without a full username and password it asks whether to log in, defaulting to yes; it
		/// then repeats the email prompt and login until a matching line appears, and a "no" answer
		/// exits with code 1.
		/// </summary>
		internal static void RunLoginWorkflowIfMissingCookie (ICommandHandler handler, bool staging, bool development, string server, string user = null, string password = null)
		{
			if (!HasCookieForServerInCookieJar (server)) {
				if (string.IsNullOrWhiteSpace (user) || string.IsNullOrWhiteSpace (password)) {
					Log.Warn ("You don't appear to have credentials for {0} saved in your cookie jar!", new Uri(server).Host);

					// It's OK to prompt here if we're only prompting for user/pass
					var runLogin = PromptForYesNoResponse ("Do you want me to run `xamarin-component login' for you now (Y/n)? ", true);

					if (runLogin) {
						while (!HasCookieForServerInCookieJar (server)) {
							var email = string.Empty;

							PromptForSimpleProperty ("Username/Email address: ", (resp) => {
								email = resp;
							});

							var login = new LoginCommandHandler { Retry = true, InvokedName = "login" };
							MainClass.CurrentCommand = login;
							login.Invoke (new [] {
								email,
								development ? "--development" : (staging ? "--staging" : string.Empty)
							});

							MainClass.CurrentCommand = handler;
						}
					} else {
						Log.Error ("No credentials and didn't want to run `xamarin-component login'. Cannot proceed.");
						Environment.Exit (1);
					}
				} else {
					// With both credentials supplied, a single login runs with Retry off and the
					// password passed as --password=.
					var login = new LoginCommandHandler { Retry = false, InvokedName = "login" };
					MainClass.CurrentCommand = login;

					login.Invoke (new [] {
						user,
						development ? "--development" : (staging ? "--staging" : string.Empty),
						"--password=" + password
					});
				}
			}
		}
		
		static string GetCookieJarPath ()
		{
			// Uses HOME when the OS reports Unix and USERPROFILE otherwise; the file is
			// .xamarin-credentials in that folder.
			var isUnix = Environment.OSVersion.Platform == PlatformID.Unix;
			var root = isUnix ? Environment.GetEnvironmentVariable ("HOME") : Environment.GetEnvironmentVariable ("USERPROFILE");

			return Path.Combine (root, ".xamarin-credentials");
		}

		static void CheckCookieJarExistence (string cookieJarPath)
		{
			if (!File.Exists (cookieJarPath)) {
				Log.Error ("No cookie jar found for Xamarin credentials. Please run `xamarin-component login <username/email address> [--server]'");
				Environment.Exit (1);
			}
		}

		static CookieContainer BuildCookieJar (string cookieJarPath)
		{
			var lines = File.ReadAllLines (cookieJarPath);
			var jar = new CookieContainer ();

			foreach (var line in lines) {
				// Empty fields are dropped, and the resize pads the result to exactly two entries.
				// A blank line or one without a comma leaves the second entry null and is skipped,
				// and fields after the second are discarded.
				var split = line.Split (new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				Array.Resize (ref split, 2);

				// No cookie, no application!
				if (string.IsNullOrWhiteSpace (split [1]))
					continue;

				// The domain gets a leading dot, so "example.com,abc" becomes cookie XAM_AUTH=abc
				// for ".example.com".
				jar.Add (new Cookie {
					Domain = "." + split [0],
					Name = "XAM_AUTH",
					Value = split [1],
				});
			}

			return jar;
		}
		
		internal static CookieContainer GetCookieJar ()
		{
			var cookieJarPath = GetCookieJarPath ();

			// Exits the process with code 1 when the file is missing, so the read below only
			// happens on an existing file.
			CheckCookieJarExistence (cookieJarPath);

			return BuildCookieJar (cookieJarPath);
		}
		
		internal static void UpdateCookieJar (string server, string cookieValue)
		{
			var cookieJarPath = GetCookieJarPath ();
			var cookies = new Dictionary<string, string> ();

			if (File.Exists (cookieJarPath)) {
				var lines = File.ReadAllLines (cookieJarPath);

				// Build dictionary of CSVs
				foreach (var line in lines) {
					// Lines go into a dictionary, so a later line for the same domain overwrites
					// an earlier one. The rewrite below keeps one line per domain and drops lines
					// with no cookie.
					var split = line.Split (new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					Array.Resize (ref split, 2);

					// No cookie, no application!
					if (string.IsNullOrWhiteSpace (split [1]))
						continue;

					if (!cookies.ContainsKey (split [0]))
						cookies.Add (split [0], split [1]);
					else
						cookies [split [0]] = split [1];
				}
			}

			// The key is the host without its first label, so "components.example.com" gives
			// "example.com". A one-label host gives an empty key.
			var serverDomain = string.Join (".", new Uri (server).Host.Split ('.').Skip (1));

			if (!cookies.ContainsKey (serverDomain))
				cookies.Add (serverDomain, cookieValue);
			else
				cookies [serverDomain] = cookieValue;

			File.WriteAllLines (cookieJarPath, cookies.Select (kvp => string.Format ("{0},{1}", kvp.Key, kvp.Value)));
		}
		
		internal static bool HasCookieForServerInCookieJar (string server)
		{
			var cookieJarPath = GetCookieJarPath ();

			if (!File.Exists (cookieJarPath))
				return false;

			// assumes first part of any domain is a DNS subdomain, which is true for
			// now, but may not forever
			var serverDomain = string.Join (".", new Uri (server).Host.Split ('.').Skip (1));

			// This is a plain prefix test on each line. A line such as "example.com," with no
			// cookie, or one for "example.com.au", also counts as a match for "example.com".
			return File.ReadAllLines (cookieJarPath).Any (l => l.StartsWith (serverDomain));
		}
		
		internal static string GetPasswordFromConsole () {
			Console.Write ("Password: ");

			var password = new StringBuilder ();
			
			while (true) {
				var keyInfo = Console.ReadKey (true);
				
				// Only Enter ends input. Keys are not echoed; backspace removes the last
				// character, and every other key is appended as its character.
				if (keyInfo.Key == ConsoleKey.Enter) {
					Console.WriteLine ();
					break;
				} 
				
				if (keyInfo.Key == ConsoleKey.Backspace) {
					if (password.Length > 0)
						password.Length--;
					continue;
				}

				password.Append (keyInfo.KeyChar);
			}
			
			return password.ToString ();
		}
		
		/// <summary>
		/// With canBeNull the first response goes to the callback as read, even if it is empty.
		/// Otherwise the prompt repeats until the line contains a non-whitespace character.
		/// </summary>
		internal static void PromptForSimpleProperty (string prompt, Action<string> callback, bool canBeNull = false)
		{
			Console.Write (prompt);
			var response = Console.ReadLine ();

			if (canBeNull) {
				callback (response);
				return;
			}

			while (String.IsNullOrWhiteSpace (response)) {
				Console.Write (prompt);
				response = Console.ReadLine ();
			}
			
			callback (response);
		}
		
		internal static string Slugify (string str)
		{
			// Lowercases the string and replaces every character other than a-z, 0-9, '-' and '_'
			// with '-'. For example, "My Component!" becomes "my-component-".
			return System.Text.RegularExpressions.Regex.Replace (str.ToLowerInvariant (), "[^a-z0-9-_]", "-");
		}
		
		/// <summary>
		/// A blank answer keeps the default, "y" or "yes" gives true, and any other text gives
		/// false. Case is ignored but spaces are not, so "Yes " counts as false.
		/// </summary>
		internal static bool PromptForYesNoResponse (string prompt, bool @default = false)
		{
			bool response = @default;

			PromptForSimpleProperty (prompt, (resp) => {
				resp = resp?.ToLowerInvariant ();

				if (String.IsNullOrWhiteSpace (resp))
					response = @default;

				if (resp == "n" || resp == "no")
					response = false;

				if (resp == "y" || resp == "yes")
					response = true;
				else if (!String.IsNullOrWhiteSpace (resp))
					response = false;
			}, canBeNull: true);

			return response;
		}
	}
}
