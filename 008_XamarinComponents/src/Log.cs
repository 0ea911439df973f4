/*
 * Writes console messages with a coloured tag that names the level and, once a command is running,
 * the name it was invoked under. ConsoleCrayon changes the console colours only while the tag is
 * written and restores them on dispose, so the message body uses the previous colours. Debug calls
 * are removed when the DEBUG symbol is not defined. Fatal writes an error and then ends the
 * process.
 */
using System;
using System.Diagnostics;

namespace Xamarin.Components
{
    internal static class Log
    {
        public static void Info (string str, params object[] args)
        {
            WriteHeader ("INFO", ConsoleColor.White, ConsoleColor.Blue);
            Console.WriteLine (str, args);
        }

        /// <summary>
        /// Calls to this method, including the evaluation of their arguments, are dropped from
        /// builds without the DEBUG symbol.
        /// </summary>
        [ConditionalAttribute ("DEBUG")]
        public static void Debug (string str, params object[] args)
        {
            WriteHeader ("DEBUG", ConsoleColor.Black, ConsoleColor.Yellow);
            Console.WriteLine (str, args);
        }

        /// <summary>
        /// The second positional argument binds to exitCode, so format arguments can only be passed
        /// after an explicit exit code.
        /// </summary>
        public static void Fatal (string str, int exitCode = 1, params object[] args)
        {
            Error (str, args);
            Environment.Exit (exitCode);
        }

        public static void Warn (string str, params object[] args)
        {
            WriteHeader ("WARNING", ConsoleColor.Black, ConsoleColor.Yellow);
            Console.WriteLine (str, args);
        }

        public static void Error (string message, params object[] args)
        {
            WriteHeader ("ERROR", ConsoleColor.Red, ConsoleColor.White);
            Console.WriteLine (message, args);
        }

        static void WriteHeader (string level, ConsoleColor foreground, ConsoleColor background)
        {
            using (new ConsoleCrayon (foreground, background)) {
                if (MainClass.CurrentCommand == null)
                    Console.Write ("{0}:", level);
                else
                    Console.Write ("{0} ({1}):", level, MainClass.CurrentCommand.InvokedName);
            }

            // The separating space is written after the colours are restored, so it is not
            // highlighted.
            Console.Write (" ");
        }
    }

    /// <summary>
    /// Captures the current colours when constructed and puts them back on Dispose, so it belongs
    /// in a using block.
    /// </summary>
    class ConsoleCrayon : IDisposable
    {
        ConsoleColor oldFg;
        ConsoleColor oldBg;

        public ConsoleCrayon(ConsoleColor foreground, ConsoleColor background)
        {
            oldFg = Console.ForegroundColor;
            oldBg = Console.BackgroundColor;
            Console.ForegroundColor = foreground;
            Console.BackgroundColor = background;
        }

        #region IDisposable implementation

        public void Dispose()
        {
            Console.ForegroundColor = oldFg;
            Console.BackgroundColor = oldBg;
        }

        #endregion
    }
}
