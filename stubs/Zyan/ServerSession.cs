// Stand-in for the Zyan Communication Framework: the server-side session of a connection.
using System;

namespace Zyan.Communication
{
    public class ServerSession
    {
        [ThreadStatic]
        internal static ServerSession current;

        internal ServerSession(Guid sessionId)
        {
            SessionID = sessionId;
        }

        /// <summary>
        /// The caller's session while a remote call runs on this thread; null elsewhere.
        /// </summary>
        public static ServerSession CurrentSession => current;

        public Guid SessionID { get; }
    }
}
