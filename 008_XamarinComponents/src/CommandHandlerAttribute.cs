/*
 * Marks a class as the handler for a command name, with optional help text and a flag that keeps
 * it out of command listings.
 */
using System;

namespace Xamarin.Components
{
    /// <summary>
    /// AllowMultiple lets one class answer to several command names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        public string Command { get; private set; }
        public string CommandDescription { get; set; }
        public bool Hidden { get; set; }
        public CommandHandlerAttribute(string commandName)
        {
            this.Command = commandName;
        }
    }
}
