using System;

namespace Ultima.Log
{
    /// <summary>
    /// Every level from Trace to Fatal has three forms: a plain message, a format string with
    /// arguments, and a message with an exception. A lone string binds to the plain overload,
    /// because C# prefers a normal form over a params expansion. The exception forms need their own
    /// names: Info(message, ex) would bind to the format overload and pass ex as a format argument.
    /// </summary>
    public interface ILogger
    {
		/// <summary>
		/// Gets the name of the logger.
		/// </summary>
	    string Name { get; }

        /// <summary>
        /// Writes the diagnostic message at the <c>Info</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        void Info(string message);

        /// <summary>
        /// Writes the diagnostic message at the <c>Info</c> log level.
        /// </summary>
        /// <param name="format">A <see cref="String"/> containing format items.</param>
        /// <param name="args">Arguments to format.</param>
        void Info(string format, params object[] args);

        /// <summary>
        /// Writes the diagnostic message and exception at the <c>Info</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        /// <param name="ex">An exception to log.</param>
        void InfoException(string message, Exception ex);

        /// <summary>
        /// Writes the diagnostic message at the <c>Debug</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        void Debug(string message);

        /// <summary>
        /// Writes the diagnostic message at the <c>Debug</c> log level.
        /// </summary>
        /// <param name="format">A <see cref="String"/> containing format items.</param>
        /// <param name="args">Arguments to format.</param>
        void Debug(string format, params object[] args);

        /// <summary>
        /// Writes the diagnostic message and exception at the <c>Debug</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        /// <param name="ex">An exception to log.</param>
        void DebugException(string message, Exception ex);

        /// <summary>
        /// Writes the diagnostic message at the <c>Trace</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        void Trace(string message);

        /// <summary>
        /// Writes the diagnostic message at the <c>Trace</c> log level.
        /// </summary>
        /// <param name="format">A <see cref="String"/> containing format items.</param>
        /// <param name="args">Arguments to format.</param>
        void Trace(string format, params object[] args);

        /// <summary>
        /// Writes the diagnostic message and exception at the <c>Trace</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        /// <param name="ex">An exception to log.</param>
        void TraceException(string message, Exception ex);

        /// <summary>
        /// Writes the diagnostic message at the <c>Warn</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        void Warn(string message);

        /// <summary>
        /// Writes the diagnostic message at the <c>Warn</c> log level.
        /// </summary>
        /// <param name="format">A <see cref="String"/> containing format items.</param>
        /// <param name="args">Arguments to format.</param>
        void Warn(string format, params object[] args);

        /// <summary>
        /// Writes the diagnostic message and exception at the <c>Warn</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        /// <param name="ex">An exception to log.</param>
        void WarnException(string message, Exception ex);

        /// <summary>
        /// Writes the diagnostic message at the <c>Error</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        void Error(string message);

        /// <summary>
        /// Writes the diagnostic message at the <c>Error</c> log level.
        /// </summary>
        /// <param name="format">A <see cref="String"/> containing format items.</param>
        /// <param name="args">Arguments to format.</param>
        void Error(string format, params object[] args);

        /// <summary>
        /// Writes the diagnostic message and exception at the <c>Error</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        /// <param name="ex">An exception to log.</param>
        void ErrorException(string message, Exception ex);

        /// <summary>
        /// Writes the diagnostic message at the <c>Fatal</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        void Fatal(string message);

        /// <summary>
        /// Writes the diagnostic message at the <c>Fatal</c> log level.
        /// </summary>
        /// <param name="format">A <see cref="String"/> containing format items.</param>
        /// <param name="args">Arguments to format.</param>
        void Fatal(string format, params object[] args);

        /// <summary>
        /// Writes the diagnostic message and exception at the <c>Fatal</c> log level.
        /// </summary>
        /// <param name="message">Log message.</param>
        /// <param name="ex">An exception to log.</param>
        void FatalException(string message, Exception ex);
    }
}
