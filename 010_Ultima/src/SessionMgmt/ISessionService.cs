/*
 * Lists sessions up to a row limit with an optional filter, requests aborts by call group, and
 * raises progress events.
 */
using System;
using Ultima.Metadata;

namespace Ultima.SessionMgmt
{
    public interface ISessionService
    {
        Session[] GetSessions(int rowsCountLimiter, SessionsFilter filter = null);
        void RequestAbort(Guid serverCallGroupId);
        event EventHandler<ServerCallProgressEventArgs> ServerCallProgress;
    }
}
