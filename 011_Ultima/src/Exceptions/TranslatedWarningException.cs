/*
 * A warning exception that records the name of the exception type it translates and can replace
 * the reported stack trace, with both values round-tripping through serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Ultima.Exceptions
{
	[Serializable]
	public class TranslatedWarningException : UltimaWarningException, ITranslatedException
	{
		public TranslatedWarningException(string typeName, string message)
			: base(message)
		{
			SourceTypeName = typeName;
		}

		public TranslatedWarningException(string typeName, string message, Exception innerException)
			: base(message, innerException)
		{
			SourceTypeName = typeName;
		}

		public TranslatedWarningException(string typeName, string message, string newStackTrace) : base(message)
		{
			SourceTypeName = typeName;
			this.stackTrace = newStackTrace;
		}

		/// <summary>
		/// Keeps both the inner exception and the substituted trace; the trace parameter comes
		/// after the inner exception here, unlike the aggregate variant.
		/// </summary>
		public TranslatedWarningException(string typeName, string message, Exception innerException, string newStackTrace)
			: base(message, innerException)
		{
			SourceTypeName = typeName;
			this.stackTrace = newStackTrace;
		}

		protected TranslatedWarningException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the same key names that GetObjectData writes; if either key is renamed on one
			// side only, deserialization fails.
			stackTrace = info.GetString("MyStackTrace");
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
				// Without a substituted trace, this returns the trace the runtime records when the
				// exception is thrown.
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
