/*
 * Maps command words to handler classes by scanning this assembly for types marked with
 * CommandHandlerAttribute. The name-to-type dictionary is built on the first lookup and then kept
 * in a static field. Each lookup creates a new handler instance and records the name it was called
 * by. Listing commands for help reads the attributes again and leaves out hidden ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace Xamarin.Components
{
    class CommandHandler
    {
        /// <summary>
        /// Null until GetCommandHandler first runs, then reused for the rest of the process.
        /// </summary>
        static IDictionary<string, Type> commandHandlers;

        static IEnumerable<Type> GetListOfCommandHandlerTypes()
        {
            var typesInAssembly = typeof(CommandHandler).Assembly.GetTypes();
            return typesInAssembly.Where(t => t.HasCustomAttribute<CommandHandlerAttribute>());            
        }

        static IDictionary<string, Type> BuildCommandHandlerTypeList()
        {
            var commandHandlers = GetListOfCommandHandlerTypes();
            // A class may carry several attributes, so one type can appear under several command
            // names; ToDictionary throws if two attributes share the same command name.
            var commandsToClasses = from type in commandHandlers
                                    from attr in type.GetCustomAttributes<CommandHandlerAttribute>()
                                    select new KeyValuePair<string, Type>(attr.Command, type);
            return commandsToClasses.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        internal static IEnumerable<Tuple<string, string>> GetCommandsWithDescriptions()
        {
            foreach (var type in GetListOfCommandHandlerTypes())
            {
                foreach (var handlerAttribute in type.GetCustomAttributes<CommandHandlerAttribute>())
                {
                    if (handlerAttribute.Hidden)
                    {
                        continue;
                    }

                    yield return Tuple.Create(handlerAttribute.Command, handlerAttribute.CommandDescription);
                }
            }
        }

        internal static ICommandHandler GetCommandHandler(string command)
        {
            if (commandHandlers == null)
                commandHandlers = BuildCommandHandlerTypeList();

            ICommandHandler commandHandler = null;
            Type handlerType;

            // An unknown command leaves the result null, which the caller has to check.
            if (commandHandlers.TryGetValue(command, out handlerType))
            {
                // The marked type needs a public parameterless constructor, and the cast throws
                // InvalidCastException if it does not implement ICommandHandler.
                commandHandler = (ICommandHandler)Activator.CreateInstance(handlerType);
                commandHandler.InvokedName = command;
            }

            return commandHandler;
        }
    }
}
