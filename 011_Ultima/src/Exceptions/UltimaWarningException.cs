/*
 * A WarningException that can carry a replacement stack trace string and keeps its cause in
 * UltimaInnerException instead of InnerException. Both extras are stored in serialization info
 * under their own names and read back by the protected constructor, so they survive serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.ComponentModel;

namespace Ultima.Exceptions
{
    [Serializable]
    public class UltimaWarningException : WarningException
    {
        private string newStackTrace;
        public Exception UltimaInnerException { get; private set; }

        public UltimaWarningException()
        {
        }

        public UltimaWarningException(string message)
            : base(message)
        {

        }

        public UltimaWarningException(string message, Exception innerException)
            : base(message, (Exception)null)
        {
            this.UltimaInnerException = innerException;
        }

        public UltimaWarningException(string message, string newStackTrace)
            : base(message)
        {
            this.newStackTrace = newStackTrace;
        }

        public UltimaWarningException(string message, Exception innerException, string newStackTrace)
            : base(message, (Exception)null)
        {
            this.newStackTrace = newStackTrace;
            this.UltimaInnerException = innerException;
        }

        protected UltimaWarningException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The names read here must match those written in GetObjectData.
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
                // A non-null replacement, including an empty string, takes precedence over the
                // runtime trace.
                return newStackTrace != null ? newStackTrace : base.StackTrace;
            }
        }
    }
}
