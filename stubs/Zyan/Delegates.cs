// Stand-in for the Zyan Communication Framework: event filters and session-bound event arguments.
using System;

namespace Zyan.Communication.Delegates
{
    internal interface IEventFilter
    {
        bool AllowInvocation(object sender, object args);
    }

    /// <summary>
    /// Filter that travels to the server with a subscription and is applied there before an event is sent.
    /// </summary>
    [Serializable]
    public abstract class EventFilterBase<TEventArgs> : IEventFilter
    {
        protected abstract bool AllowInvocation(object sender, TEventArgs args);

        bool IEventFilter.AllowInvocation(object sender, object args) => AllowInvocation(sender, (TEventArgs)args);
    }

    /// <summary>
    /// Handler wrapper that carries a filter; a proxy sends the filter with the subscription.
    /// </summary>
    public sealed class FilteredEventHandler
    {
        private readonly Delegate handler;
        private readonly bool filterLocally;

        private FilteredEventHandler(Delegate handler, IEventFilter filter, bool filterLocally)
        {
            this.handler = handler;
            Filter = filter;
            this.filterLocally = filterLocally;
        }

        internal IEventFilter Filter { get; }

        /// <summary>
        /// Wraps <paramref name="handler"/>; with <paramref name="filterLocally"/> the filter is also applied on the client.
        /// </summary>
        public static EventHandler<TEventArgs> Create<TEventArgs>(EventHandler<TEventArgs> handler, EventFilterBase<TEventArgs> filter, bool filterLocally)
        {
            return new FilteredEventHandler(handler, filter, filterLocally).Invoke;
        }

        private void Invoke<TEventArgs>(object sender, TEventArgs args)
        {
            if (!filterLocally || Filter.AllowInvocation(sender, args))
                ((EventHandler<TEventArgs>)handler)(sender, args);
        }
    }

    /// <summary>
    /// Arguments of an event that belongs to a server session.
    /// </summary>
    [Serializable]
    public class SessionEventArgs : EventArgs
    {
        public SessionEventArgs()
        {
        }

        public SessionEventArgs(Guid sessionId)
        {
            SessionID = sessionId;
        }

        public Guid SessionID { get; }
    }
}
