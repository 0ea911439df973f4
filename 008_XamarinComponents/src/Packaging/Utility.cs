using System;
using System.Diagnostics;
using System.Linq;

namespace Xamarin.Components.Packaging
{
	static class Utility
	{
		/// <summary>
		/// Runs an external program in the foreground, its output going to the console. Empty
		/// arguments are dropped. A non-zero exit code throws.
		/// </summary>
		public static void Exe (string exe, params string[] args)
		{
			var arguments = string.Join (" ", args.Where (a => !string.IsNullOrEmpty (a)).Select (Quote));
			var startInfo = new ProcessStartInfo (exe, arguments) { UseShellExecute = false };
			using (var process = Process.Start (startInfo)) {
				process.WaitForExit ();
				if (process.ExitCode != 0)
					throw new ApplicationException (string.Format ("'{0} {1}' failed with exit code {2}.", exe, arguments, process.ExitCode));
			}
		}

		static string Quote (string arg)
		{
			if (arg.IndexOfAny (new[] { ' ', '\t', '"' }) < 0)
				return arg;
			return "\"" + arg.Replace ("\"", "\\\"") + "\"";
		}
	}
}
