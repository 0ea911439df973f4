/*
 * Zyan event filter that lets a progress event through only when its ServerCallGroupID equals the
 * group ID given at construction, so subscribers see just their own call group.
 */
using System;
using Zyan.Communication.Delegates;

namespace Ultima.SessionMgmt
{
    [Serializable]
    public class ServerCallProgressEventFilter : EventFilterBase<ServerCallProgressEventArgs>
    {
        public ServerCallProgressEventFilter(Guid serverCallGroupId)
        {
            ServerCallGroupID = serverCallGroupId;
        }
        public Guid ServerCallGroupID { get; private set; }

        protected override bool AllowInvocation(object sender, ServerCallProgressEventArgs args)
        {
            return args.ServerCallGroupID == ServerCallGroupID;
        }
    }
}
