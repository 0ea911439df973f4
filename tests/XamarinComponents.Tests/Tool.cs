using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xamarin.Components;
using Xunit;

// Commands share the console, the environment and one store.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace XamarinComponents.Tests
{
	/// <summary>
	/// One store stand-in for the whole run on a free port, a scratch HOME and cache, and two ways
	/// to run a command: in this process through CommandHandler, as MainClass does, or as
	/// `mono xamarin-component.exe` for the paths that end the process.
	/// </summary>
	static class Tool
	{
		public const string Email = "dev@example.com", Password = "s3cret";
		public static readonly string Root = Path.Combine (Path.GetTempPath (), "component-tests-" + Guid.NewGuid ().ToString ("N"));
		public static readonly string ToolsDirectory = Path.Combine (Root, "tools");
		public static readonly string BinDirectory = AppDomain.CurrentDomain.BaseDirectory;
		public static readonly ComponentStore.Store Store;

		static Tool ()
		{
			Directory.CreateDirectory (ToolsDirectory);
			Directory.CreateDirectory (Path.Combine (Root, "home"));
			var probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
			Store = new ComponentStore.Store (port, new Dictionary<string, string> { { Email, Password } }, ToolsDirectory);
			Store.Start ();
			Environment.SetEnvironmentVariable ("HOME", Path.Combine (Root, "home"));
			Environment.SetEnvironmentVariable ("XDG_CACHE_HOME", Path.Combine (Root, "cache"));
			Environment.SetEnvironmentVariable ("COMPONENT_STORE_URL", Store.Url);
			AppDomain.CurrentDomain.DomainUnload += (s, e) => {
				Store.Stop ();
				try { Directory.Delete (Root, true); } catch (IOException) { }
			};
		}

		public static string Run (string command, string input, params string[] args)
		{
			return Run (CommandHandler.GetCommandHandler (command), input, args);
		}

		public static string Run (ICommandHandler handler, string input, params string[] args)
		{
			var output = new StringWriter ();
			var (oldOut, oldIn) = (Console.Out, Console.In);
			Console.SetOut (output);
			Console.SetIn (new StringReader (input));
			try {
				MainClass.CurrentCommand = handler;
				handler.Invoke (args);
			} finally {
				Console.SetOut (oldOut);
				Console.SetIn (oldIn);
			}
			return output.ToString ();
		}

		public static (int ExitCode, string Output) RunExe (string args, string home = null, string exe = null)
		{
			var start = new ProcessStartInfo ("mono", "\"" + (exe ?? Path.Combine (BinDirectory, "xamarin-component.exe")) + "\" " + args) {
				UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true,
			};
			if (home != null)
				start.EnvironmentVariables ["HOME"] = home;
			using (var process = Process.Start (start)) {
				process.StandardInput.Close ();
				var output = process.StandardOutput.ReadToEndAsync ();
				var error = process.StandardError.ReadToEnd ();
				process.WaitForExit ();
				return (process.ExitCode, output.Result + error);
			}
		}

		/// <summary>
		/// A fresh copy of Data/hello: a component folder, the library's source and a sample.
		/// </summary>
		public static string CopyComponent ()
		{
			var target = Path.Combine (Root, Guid.NewGuid ().ToString ("N"));
			var source = Path.Combine (BinDirectory, "Data", "hello");
			foreach (var file in Directory.GetFiles (source, "*", SearchOption.AllDirectories)) {
				var copy = target + file.Substring (source.Length);
				Directory.CreateDirectory (Path.GetDirectoryName (copy));
				File.Copy (file, copy);
			}
			return target;
		}

		/// <summary>
		/// Builds &lt;id&gt;-&lt;version&gt;.xam with create-manually, over a library file that
		/// is not built.
		/// </summary>
		public static string MakePackage (string id, string version)
		{
			var dir = CopyComponent ();
			string In (params string[] parts) => Path.Combine (dir, Path.Combine (parts));
			Directory.CreateDirectory (In ("lib", "ios"));
			File.WriteAllText (In ("lib", "ios", "Awesome.dll"), "stands for the built library");
			File.Copy (In ("component", "icon_128x128.png"), In (id + "_128x128.png"));
			var package = In (id + "-" + version + ".xam");
			Run ("create-manually", "", package, "--name=Hello Greeter", "--publisher=Example Ltd",
				"--website=https://example.com", "--summary=Says hello.", "--details=" + In ("component", "Details.md"),
				"--license=" + In ("component", "License.md"), "--getting-started=" + In ("component", "GettingStarted.md"),
				"--icon=" + In (id + "_128x128.png"), "--library=ios=" + In ("lib", "ios", "Awesome.dll"),
				"--sample=Console sample. Prints a greeting.=" + In ("samples", "AwesomeSample", "AwesomeSample.sln"),
				"--screenshot=Main screen=" + In ("component", "screenshots", "screenshot1.png"));
			return package;
		}

		public static string LogIn ()
		{
			// "y" answers the overwrite prompt when an earlier test logged in already.
			return Run ("login", "y\n", Email, "--password=" + Password);
		}
	}
}
