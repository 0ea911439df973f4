using System;

namespace Ultima.SessionMgmt
{
    /// <summary>
    /// Narrows the sessions ISessionService.GetSessions returns; unset members do not filter.
    /// </summary>
    [Serializable]
    public class SessionsFilter
    {
        public long? UserID { get; set; }
        public bool ActiveOnly { get; set; }
    }
}
