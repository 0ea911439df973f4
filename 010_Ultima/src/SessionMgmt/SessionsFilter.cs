using System;

namespace Ultima.SessionMgmt
{
    /// <summary>
    /// Narrows the sessions ISessionService.GetSessions returns.
    /// </summary>
    [Serializable]
    public class SessionsFilter
    {
    }
}
