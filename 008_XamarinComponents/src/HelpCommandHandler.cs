using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Options;

namespace Xamarin.Components {
	/// <summary>
	/// Provides access to the 'help' command which provdes simple guidance to the tool.
	/// </summary>
	[CommandHandler ("help", CommandDescription = "Provides basic help for the xamarin-component tool.")]
	public class HelpCommandHandler : ICommandHandler {
		private bool showHelp;

		private OptionSet GetOptionSet ()
		{
			return new OptionSet () { { "h|help", "Show this message and exit", v => showHelp = v != null }, };
		}

		/// <summary>
		/// Invokes this command handler, parsing the given args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void Invoke (string[] args)
		{
			// With no arguments, list every command; otherwise treat the single argument as the
			// command whose help to show.
			if (args.Length == 0) {
				Console.WriteLine ("Usage: xamarin-component [COMMAND] [OPTIONS]+ [COMMAND-ARGUMENT]+");
				Console.WriteLine ("xamarin-component interacts with the components server to check component existence or update components.");
				Console.WriteLine ();
				Console.WriteLine ("Available Commands:");
				var commands = CommandHandler.GetCommandsWithDescriptions ().OrderBy (x => x.Item1);
				// Max throws if no commands are registered.
				var maxLength = commands.Select (x => x.Item1.Length).Max ();
				foreach (var tuple in commands) {
					var commandName = tuple.Item1;
					var commandDescription = tuple.Item2;
					// Pads each name to the longest name plus 8 spaces so the descriptions line
					// up. For example, if the longest name is 6 characters, "help" gets 10 spaces.
					var paddingLength = 8 + maxLength - commandName.Length;
					var padding = new string (' ', paddingLength);

					Console.WriteLine ("  {0}{2}{1}", commandName, commandDescription, padding);
				}
			} else {
				OptionSet p = GetOptionSet ();
				List<string> extras = null;
				try {
					extras = p.Parse (args);
				} catch (OptionException ex) {
					Console.WriteLine ("xamarin-component help: ");
					Console.WriteLine (ex.Message);
					Console.WriteLine ("Try `xamarin-component help --help' for more information.");
					Environment.Exit (1);
				}

				if (showHelp || extras == null || extras.Count != 1) {
					ShowHelp (p);
					Environment.Exit (1);
				}

				// Return the help of the command.
				var handler = CommandHandler.GetCommandHandler (extras [0]);
				if (handler == null) {
					Log.Error ("Could not find handler for {0}.", extras [0]);
					Environment.Exit (1);
				}
				handler.ShowHelp ();
			}
		}

		/// <summary>
		/// Shows the help contents of this command handler.
		/// </summary>
		/// <param name="p">P.</param>
		private void ShowHelp (OptionSet p)
		{
			Console.WriteLine ("Usage: xamarin-component help [OPTIONS]+ command-name");
			Console.WriteLine ("Provides help on the xamarin-component tool.");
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
