/*
 * An exception that can carry a replacement stack trace string and holds its cause in
 * UltimaInnerException, while the base InnerException is always passed null. Both extra values are
 * written to serialization info under their own names and restored by the protected constructor,
 * so they survive when the exception is serialized.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;

namespace Ultima.Exceptions
{
    [Serializable]
    public class UltimaException : Exception
    {
        private string newStackTrace;

        public Exception UltimaInnerException { get; private set; }

        public UltimaException()
        {
        }

        public UltimaException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// InnerException stays null here; code reading the cause must use UltimaInnerException.
        /// </summary>
        public UltimaException(string message, Exception innerException)
            : base(message, null)
        {
            this.UltimaInnerException = innerException;
        }

        public UltimaException(string message, string newStackTrace)
            : base(message)
        {
            this.newStackTrace = newStackTrace;
        }

        public UltimaException(string message, Exception innerException, string newStackTrace)
            : base(message, null)
        {
            this.newStackTrace = newStackTrace;
            this.UltimaInnerException = innerException;
        }

        protected UltimaException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These names must match the ones written in GetObjectData, or deserialization throws.
            this.newStackTrace = info.GetString("ultimaStackTrace");
            this.UltimaInnerException = info.GetValue("ultimaInnerException", typeof(Exception)) as Exception;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ultimaStackTrace", newStackTrace);
            info.AddValue("ultimaInnerException", UltimaInnerException);
        }

        public override string StackTrace
        {
            get
            {
                // Any non-null replacement, even an empty string, hides the runtime stack trace.
                return newStackTrace != null ? newStackTrace : base.StackTrace;
            }
        }
    }
}
