// Stand-in for the component store web service that the component tool (008_XamarinComponents)
// talks to; the hosts named in its code are placeholders that can't be reached. Point the tool at
// this server with COMPONENT_STORE_URL=http://127.0.0.1:<port>.
//
// It keeps submitted packages and images in memory while it runs and serves the endpoints the tool
// calls: /auth (sets the XAM_AUTH cookie), /api/versions (the `check` query), /api/submit,
// /api/new_version, /api/update_component, /api/add_image, /api/check_tool_updates and /tools/<zip>.
// Failures are answered with status 200 and "success": false, as the tool expects.
// Accounts come from a file of "email:password" lines (--accounts); without one no login succeeds.
// Tool updates are the files "<name>-<version>.zip" in the --tools folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace ComponentStore
{
	public class Store
	{
		class Part
		{
			public string FileName;
			public byte[] Data;
		}

		class Component
		{
			public readonly Dictionary<string, byte[]> Packages = new Dictionary<string, byte[]> ();
			public readonly List<string> Images = new List<string> ();
		}

		readonly HttpListener listener = new HttpListener ();
		readonly IDictionary<string, string> accounts;
		readonly string toolsDirectory;
		readonly Dictionary<string, string> sessions = new Dictionary<string, string> ();
		readonly Dictionary<string, Component> components = new Dictionary<string, Component> ();

		public string Url { get; private set; }

		public Store (int port, IDictionary<string, string> accounts, string toolsDirectory)
		{
			Url = "http://127.0.0.1:" + port;
			this.accounts = accounts;
			this.toolsDirectory = toolsDirectory;
			listener.Prefixes.Add (Url + "/");
		}

		public static Dictionary<string, string> LoadAccounts (string path)
		{
			return File.ReadAllLines (path).Where (l => l.Contains (":"))
				.ToDictionary (l => l.Substring (0, l.IndexOf (':')).Trim (), l => l.Substring (l.IndexOf (':') + 1));
		}

		public void Start ()
		{
			listener.Start ();
			new Thread (() => {
				while (listener.IsListening) {
					HttpListenerContext context;
					try {
						context = listener.GetContext ();
					} catch (Exception) {
						break;
					}
					Handle (context);
				}
			}) { IsBackground = true }.Start ();
		}

		public void Stop ()
		{
			listener.Close ();
		}

		void Handle (HttpListenerContext context)
		{
			var request = context.Request;
			object result;
			try {
				result = Route (request, context.Response);
			} catch (Exception e) {
				result = Failure (e.Message);
			}
			var text = result as string ?? "(" + ((byte[])result).Length + " bytes)";
			Console.WriteLine ("{0} {1} -> {2}", request.HttpMethod, request.RawUrl, text.Length > 200 ? text.Substring (0, 200) : text);
			var bytes = result as byte[] ?? Encoding.UTF8.GetBytes (text);
			context.Response.ContentType = result is byte[] ? "application/zip" : "application/json";
			context.Response.OutputStream.Write (bytes, 0, bytes.Length);
			context.Response.Close ();
		}

		object Route (HttpListenerRequest request, HttpListenerResponse response)
		{
			var path = request.Url.AbsolutePath;
			var alias = request.QueryString ["alias"];
			var version = request.QueryString ["version"];
			if (path == "/auth")
				return LogIn (request, response);
			if (path == "/api/versions")
				return JsonConvert.SerializeObject (components.TryGetValue (alias ?? "", out var known) ? known.Packages.Keys.ToArray () : new string [0]);
			if (path == "/api/check_tool_updates")
				return CheckToolUpdates (request.QueryString ["xamarin-component"]);
			if (path.StartsWith ("/tools/", StringComparison.Ordinal))
			{
				var file = toolsDirectory == null ? null : Path.Combine (toolsDirectory, Path.GetFileName (Uri.UnescapeDataString (path)));
				return file != null && File.Exists (file) ? File.ReadAllBytes (file) : (object)Failure ("No such tool " + path + ".");
			}

			var cookie = request.Cookies ["XAM_AUTH"];
			if (cookie == null || !sessions.ContainsKey (cookie.Value))
				return Failure ("Not logged in.");
			var parts = ParseMultipart (ReadBody (request), request.ContentType);
			components.TryGetValue (alias ?? "", out var component);
			switch (path) {
			case "/api/submit":
				if (component != null)
					return Failure ("A component with the alias " + alias + " already exists.");
				if (Text (parts, "AgreeToTerms") != "True")
					return Failure ("The terms must be agreed to.");
				return StorePackage (new Component (), alias, version, parts, (c, v) => components [alias] = c);
			case "/api/new_version":
				if (component == null || version == null || !component.Packages.ContainsKey (version))
					return Failure (alias + ", version " + version + ", does not exist.");
				return StorePackage (component, alias, null, parts, (c, v) => {
					if (c.Packages.ContainsKey (v))
						throw new InvalidOperationException ("Version " + v + " of " + alias + " already exists.");
				});
			case "/api/update_component":
				if (component == null || version == null || !component.Packages.ContainsKey (version))
					return Failure (alias + ", version " + version + ", does not exist.");
				return StorePackage (component, alias, version, parts, (c, v) => { });
			case "/api/add_image":
				if (component == null || (version != null && !component.Packages.ContainsKey (version)))
					return JsonConvert.SerializeObject (new { success = false, error = alias + " " + version + " does not exist." });
				if (!parts.TryGetValue ("image", out var image) || image.Data.Length == 0)
					return JsonConvert.SerializeObject (new { success = false, error = "No image was sent." });
				component.Images.Add (image.FileName);
				return JsonConvert.SerializeObject (new { success = true, images = component.Images });
			}
			return Failure ("Unknown endpoint " + path + ".");
		}

		string LogIn (HttpListenerRequest request, HttpListenerResponse response)
		{
			var form = HttpUtility.ParseQueryString (Encoding.UTF8.GetString (ReadBody (request)));
			var email = form ["Email"] ?? "";
			if (!accounts.TryGetValue (email, out var password) || password != form ["Password"])
				return JsonConvert.SerializeObject (new { success = false });
			var token = Guid.NewGuid ().ToString ("N");
			sessions [token] = email;
			response.AppendCookie (new Cookie ("XAM_AUTH", token, "/"));
			return JsonConvert.SerializeObject (new { success = true });
		}

		/// <summary>
		/// Reads id and version from the package's manifest, checks them against the alias (and the
		/// expected version, when given), lets accept refuse it by throwing, and keeps the package.
		/// </summary>
		string StorePackage (Component component, string alias, string expectedVersion, Dictionary<string, Part> parts, Action<Component, string> accept)
		{
			if (!parts.TryGetValue ("Package", out var package))
				return Failure ("No package was sent.");
			string id, version;
			using (var zip = new ZipArchive (new MemoryStream (package.Data))) {
				var entry = zip.Entries.FirstOrDefault (e => e.FullName.EndsWith ("/component/Manifest.xml", StringComparison.Ordinal));
				if (entry == null)
					return Failure ("The package has no component/Manifest.xml.");
				var root = XDocument.Load (entry.Open ()).Root;
				id = (string)root.Attribute ("id");
				version = (string)root.Element ("version");
			}
			if (id != alias || (expectedVersion != null && version != expectedVersion))
				return Failure (string.Format ("The package holds {0} {1}, not {2} {3}.", id, version, alias, expectedVersion ?? ""));
			accept (component, version);
			component.Packages [version] = package.Data;
			return JsonConvert.SerializeObject (new { success = true });
		}

		string CheckToolUpdates (string callerVersion)
		{
			var current = Version.Parse (callerVersion);
			var newest = (toolsDirectory == null ? new string [0] : Directory.GetFiles (toolsDirectory, "*.zip"))
				.Select (f => new { File = Path.GetFileName (f), Version = Version.TryParse (Path.GetFileNameWithoutExtension (f).Split ('-').Last (), out var v) ? v : null })
				.Where (t => t.Version != null && t.Version > current)
				.OrderByDescending (t => t.Version).FirstOrDefault ();
			if (newest == null)
				return "";
			return JsonConvert.SerializeObject (new {
				ToolFriendlyName = "Component tool",
				ToolName = "xamarin-component",
				Version = newest.Version.ToString (),
				ReleaseNotes = "Version " + newest.Version + " from the local store.",
				DownloadUrl = Url + "/tools/" + Uri.EscapeDataString (newest.File),
			});
		}

		static string Failure (string message)
		{
			return JsonConvert.SerializeObject (new { success = false, error = message, errors = new [] { new object [] { "Component", new [] { message } } } });
		}

		static byte[] ReadBody (HttpListenerRequest request)
		{
			using (var ms = new MemoryStream ()) {
				request.InputStream.CopyTo (ms);
				return ms.ToArray ();
			}
		}

		static string Text (Dictionary<string, Part> parts, string name)
		{
			return parts.TryGetValue (name, out var part) ? Encoding.UTF8.GetString (part.Data) : null;
		}

		/// <summary>
		/// Splits a multipart/form-data body into its parts by name.
		/// </summary>
		static Dictionary<string, Part> ParseMultipart (byte[] body, string contentType)
		{
			var parts = new Dictionary<string, Part> ();
			var boundaryAt = (contentType ?? "").IndexOf ("boundary=", StringComparison.Ordinal);
			if (boundaryAt < 0)
				return parts;
			var boundary = "--" + contentType.Substring (boundaryAt + "boundary=".Length).Trim ('"');
			// Latin-1 maps each byte to one char, so string positions are byte positions.
			var text = Encoding.GetEncoding (28591).GetString (body);
			var at = text.IndexOf (boundary, StringComparison.Ordinal);
			while (at >= 0 && string.CompareOrdinal (text, at + boundary.Length, "--", 0, 2) != 0) {
				var headerStart = at + boundary.Length + 2;
				var headerEnd = text.IndexOf ("\r\n\r\n", headerStart, StringComparison.Ordinal);
				var next = text.IndexOf ("\r\n" + boundary, headerEnd, StringComparison.Ordinal);
				if (headerEnd < 0 || next < 0)
					break;
				var headers = text.Substring (headerStart, headerEnd - headerStart);
				var data = new byte [next - headerEnd - 4];
				Array.Copy (body, headerEnd + 4, data, 0, data.Length);
				var name = Regex.Match (headers, "(?<!file)name=\"([^\"]*)\"").Groups [1].Value;
				parts [name] = new Part { FileName = Regex.Match (headers, "filename=\"([^\"]*)\"").Groups [1].Value, Data = data };
				at = next + 2;
			}
			return parts;
		}

		public static void Main (string[] args)
		{
			int port = 8765;
			string accountsFile = null, tools = null;
			for (int i = 0; i + 1 < args.Length; i += 2) {
				if (args [i] == "--port")
					port = int.Parse (args [i + 1]);
				else if (args [i] == "--accounts")
					accountsFile = args [i + 1];
				else if (args [i] == "--tools")
					tools = args [i + 1];
			}
			if (args.Length % 2 != 0 || (accountsFile != null && !File.Exists (accountsFile))) {
				Console.WriteLine ("Usage: mono ComponentStore.exe [--port 8765] [--accounts email-password-file] [--tools folder-of-tool-zips]");
				Environment.Exit (1);
			}
			var store = new Store (port, accountsFile == null ? new Dictionary<string, string> () : LoadAccounts (accountsFile), tools);
			store.Start ();
			Console.WriteLine ("Component store stand-in listening on {0}/ (point the tool at it with COMPONENT_STORE_URL={0})", store.Url);
			Thread.Sleep (Timeout.Infinite);
		}
	}
}
