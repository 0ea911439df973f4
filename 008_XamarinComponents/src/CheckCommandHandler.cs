using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Mono.Options;
using Newtonsoft.Json;

namespace Xamarin.Components
{
	/// <summary>
	/// Provides access to the 'check' command which tells whether a component, or one version of
	/// it, exists on the server. upload, submit and add-image run it before they post.
	/// </summary>
	[CommandHandler ("check", CommandDescription = "Checks whether the given component (and version) exists on the server.")]
	public class CheckCommandHandler : ICommandHandler
	{
		private bool showHelp, staging, development;
		private string version;

		public string InvokedName { get; set; }

		/// <summary>
		/// When set, the process exits at the end of Invoke: 0 if the component was found, 1 if not.
		/// </summary>
		public bool ExitAtEnd { get; set; } = true;

		public bool Found { get; private set; }

		private OptionSet GetOptionSet ()
		{
			return new OptionSet {
				{ "h|help", "Show this message and exit", v => showHelp = v != null },
				{ "version=", "The component {version} to look for", v => version = v },
				{ "s|staging", "Use the staging server", v => staging = v != null, true },
				{ "d|development", "Use the development server", v => development = v != null, true },
			};
		}

		/// <summary>
		/// Asks the server for every version of the component; none when it does not exist.
		/// </summary>
		public static IEnumerable<Version> GetAvailableVersions (string server, string id)
		{
			var url = string.Format ("{0}/api/versions?alias={1}", server, Uri.EscapeDataString (id));
			string json = null;
			try {
				json = new WebClient ().DownloadString (url);
			} catch (WebException e) {
				Log.Fatal ("Failed to ask {0} for the versions of {1}: {2}", 1, server, id, e.Message);
			}
			return (JsonConvert.DeserializeObject<string[]> (json) ?? new string[0]).Select (Version.Parse).ToList ();
		}

		public void Invoke (string[] args)
		{
			OptionSet p = GetOptionSet ();
			List<string> extras = null;
			try {
				extras = p.Parse (args);
			} catch (OptionException ex) {
				Console.WriteLine ("xamarin-component check: ");
				Console.WriteLine (ex.Message);
				Console.WriteLine ("Try `xamarin-component check --help' for more information.");
				Environment.Exit (1);
			}

			if (showHelp || extras == null || extras.Count != 1) {
				ShowHelp (p);
				Environment.Exit (1);
			}

			string id = extras [0];
			string server = "https://components.example";
			if (development)
				server = "https://components.development.example";
			else if (staging)
				server = "https://components.staging.example";
			server = Utility.GetServer (server);

			var versions = GetAvailableVersions (server, id).ToList ();
			if (string.IsNullOrEmpty (version)) {
				Found = versions.Any ();
				if (Found)
					Log.Info ("{0} exists on {1} in versions {2}.", id, server, string.Join (", ", versions));
				else
					Log.Info ("{0} does not exist on {1}.", id, server);
			} else {
				Found = versions.Any (v => v.ToString () == version);
				Log.Info ("{0}, version {1}, {2} on {3}.", id, version, Found ? "exists" : "does not exist", server);
			}

			if (ExitAtEnd)
				Environment.Exit (Found ? 0 : 1);
		}

		private void ShowHelp (OptionSet p)
		{
			Console.WriteLine ("Usage: xamarin-component check [OPTIONS]+ <component-id>");
			Console.WriteLine ("Checks whether the component, or the given version of it, exists on the server.");
			Console.WriteLine ();
			Console.WriteLine ("Options:");
			p.WriteOptionDescriptions (Console.Out);
		}

		public void ShowHelp ()
		{
			ShowHelp (GetOptionSet ());
		}
	}
}
