// Stand-in for the Zyan Communication Framework: the client-side receiver of remote events.
using System;

namespace Zyan.Communication.Notification
{
    /// <summary>
    /// Stays on the client; the server calls it back to deliver an event to the subscribed handler.
    /// </summary>
    internal class RemoteEventSink : MarshalByRefObject
    {
        private readonly Delegate handler;

        public RemoteEventSink(Delegate handler)
        {
            this.handler = handler;
        }

        public void Fire(object sender, object args) => handler.DynamicInvoke(sender, args);

        public override object InitializeLifetimeService() => null;
    }
}
