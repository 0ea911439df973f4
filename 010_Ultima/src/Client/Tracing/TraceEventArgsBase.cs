using System;

namespace Ultima.Client.Tracing
{
    /// <summary>
    /// Base of the tracing events. The stack trace of the code that raised the event is taken when
    /// the args are created; <see cref="TraceEventFilter{T}"/> leaves it out for subscribers that
    /// do not want it.
    /// </summary>
    [Serializable]
    public class TraceEventArgs : EventArgs
    {
        public TraceEventArgs()
        {
            StackTrace = capturedStackTrace = Environment.StackTrace;
        }

        public string StackTrace { get; set; }

        /// <summary>
        /// The trace taken when the event was raised, kept apart from StackTrace on the side that
        /// raised it; where the args arrived serialized it is the trace that came with them.
        /// </summary>
        internal string CapturedStackTrace
        {
            get { return capturedStackTrace ?? StackTrace; }
        }

        [NonSerialized]
        private string capturedStackTrace;

        /// <summary>
        /// Text of the event for the trace log.
        /// </summary>
        public virtual string Description
        {
            get { return string.Empty; }
        }
    }

    /// <summary>
    /// Outcome of an access right check.
    /// </summary>
    public enum PermissionCheckResult
    {
        Granted,
        Denied
    }

    /// <summary>
    /// Base of the events that report an access right check.
    /// </summary>
    [Serializable]
    public class BasePermissionEventArgs : TraceEventArgs
    {
        public BasePermissionEventArgs(PermissionCheckResult checkResult)
        {
            CheckResult = checkResult;
        }

        public PermissionCheckResult CheckResult { get; private set; }
    }
}
