/*
 * Takes the first argument as the command name, or "help" when there is none, finds its handler
 * and passes it the remaining arguments. An unknown command exits with code 1. The handler is
 * stored in CurrentCommand before Invoke, so log headers can show its invoked name.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Xamarin.Components.Packaging;
using Xamarin.Components.Packaging.Creation;
using System.Yaml.Serialization;

namespace Xamarin.Components
{
    class MainClass
    {
        internal static ICommandHandler CurrentCommand { get; set; }

        public static void Main(string[] args)
        {
            string command;

            if (args.Length < 1)
            {
                command = "help";
            }
            else
            {
                command = args[0];
            }

            var commandHandler = CommandHandler.GetCommandHandler(command);

            if (commandHandler == null)
            {
                Log.Error("Could not find handler for {0}.", command);
                Environment.Exit(1);
            }

            CurrentCommand = commandHandler;
            CurrentCommand.Invoke(args.Skip(1).ToArray());
        }

    }
}
