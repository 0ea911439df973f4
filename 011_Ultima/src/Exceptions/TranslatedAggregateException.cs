/*
 * An aggregate exception that records the name of the exception type it stands in for and may
 * carry a replacement stack trace, with both values kept across serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ultima.Exceptions
{
	[Serializable]
	public class TranslatedAggregateException : AggregateException, ITranslatedException
	{
		public TranslatedAggregateException(string typeName, string message)
			: base(message)
		{
			SourceTypeName = typeName;
		}

		public TranslatedAggregateException(string typeName, string message, Exception innerException)
			: base(message, innerException)
		{
			SourceTypeName = typeName;
		}

		/// <summary>
		/// When newStackTrace is given, StackTrace reports it instead of the trace recorded where
		/// this exception is thrown.
		/// </summary>
		public TranslatedAggregateException(string typeName, string message, string newStackTrace)
            : base(message)
		{
			SourceTypeName = typeName;
			this.stackTrace = newStackTrace;
		}

		public TranslatedAggregateException(string typeName, string message, string newStackTrace, IEnumerable<Exception> innerExceptions)
            : base(message, innerExceptions)
        {
			SourceTypeName = typeName;
			this.stackTrace = newStackTrace;
        }

		protected TranslatedAggregateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
			// The key names must match those written by GetObjectData below, or deserialization
			// cannot find them.
			this.stackTrace = info.GetString("MyStackTrace");
			SourceTypeName = info.GetString("SourceTypeName");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			base.GetObjectData(info, context);
			info.AddValue("MyStackTrace", this.stackTrace);
			info.AddValue("SourceTypeName", this.SourceTypeName);
		}

		private string stackTrace;
		public override string StackTrace
		{
			get
			{
				// A null stored trace, as left by the constructors without newStackTrace, falls
				// back to the runtime's own trace.
				return this.stackTrace ?? base.StackTrace;
			}
		}

		/// <summary>
		/// The name of the generic exception class being translated.
		/// Usually this is the UltimaException class, or descendent thereof.
		/// </summary>
		public string SourceTypeName { get; private set; }
	}
}
