// Stand-in for the Zyan Communication Framework: the component host and its server-side dispatcher,
// written from the callers in this repository over System.Runtime.Remoting.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Zyan.Communication.Delegates;
using Zyan.Communication.Notification;

namespace Zyan.Communication
{
    /// <summary>
    /// Publishes registered components under a name on a TCP port of this machine.
    /// </summary>
    public class ZyanComponentHost : IDisposable
    {
        private readonly TcpChannel channel;
        private readonly ZyanDispatcher dispatcher;

        /// <summary>
        /// Starts listening on 127.0.0.1:<paramref name="tcpPort"/> under <paramref name="name"/>;
        /// throws a SocketException when the port is taken.
        /// </summary>
        public ZyanComponentHost(string name, int tcpPort)
        {
            var properties = new Hashtable { ["name"] = "zyan-host-" + tcpPort, ["port"] = tcpPort, ["bindTo"] = "127.0.0.1", ["machineName"] = "127.0.0.1" };
            channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(),
                new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(channel, false);
            dispatcher = new ZyanDispatcher(this);
            RemotingServices.Marshal(dispatcher, name);
        }

        public event EventHandler<BeforeInvokeEventArgs> BeforeInvoke;

        /// <summary>Raised after a call that succeeded, on the thread of the call.</summary>
        public event EventHandler<AfterInvokeEventArgs> AfterInvoke;

        /// <summary>Raised after a call that failed, on the thread of the call.</summary>
        public event EventHandler<InvokeCanceledEventArgs> InvokeCanceled;

        /// <summary>
        /// Publishes <typeparamref name="T"/> under the interface <typeparamref name="I"/>; every call gets a new instance.
        /// </summary>
        public void RegisterComponent<I, T>() where T : I, new()
        {
            dispatcher.Components[typeof(I)] = () => new T();
        }

        /// <summary>
        /// Runs one call with its hooks, all on the current thread.
        /// </summary>
        internal object Invoke(MethodInfo method, object instance, object[] args)
        {
            BeforeInvoke?.Invoke(this, new BeforeInvokeEventArgs());
            object result;
            try
            {
                result = method.Invoke(instance, args);
            }
            catch (TargetInvocationException ex)
            {
                InvokeCanceled?.Invoke(this, new InvokeCanceledEventArgs());
                throw ex.InnerException;
            }
            AfterInvoke?.Invoke(this, new AfterInvokeEventArgs());
            return result;
        }

        public void Dispose()
        {
            RemotingServices.Disconnect(dispatcher);
            ChannelServices.UnregisterChannel(channel);
        }
    }

    public class BeforeInvokeEventArgs : EventArgs { }

    public class AfterInvokeEventArgs : EventArgs { }

    public class InvokeCanceledEventArgs : EventArgs { }

    /// <summary>
    /// The one remote object a host publishes: it runs calls and keeps the clients' event subscriptions.
    /// </summary>
    internal class ZyanDispatcher : MarshalByRefObject
    {
        private readonly ZyanComponentHost host;
        private readonly ConcurrentDictionary<Guid, ServerSession> sessions = new ConcurrentDictionary<Guid, ServerSession>();
        private readonly List<Subscription> subscriptions = new List<Subscription>();
        internal readonly ConcurrentDictionary<Type, Func<object>> Components = new ConcurrentDictionary<Type, Func<object>>();

        public ZyanDispatcher(ZyanComponentHost host)
        {
            this.host = host;
        }

        public void Logon(Guid sessionId)
        {
            sessions.GetOrAdd(sessionId, id => new ServerSession(id));
        }

        public void Logoff(Guid sessionId)
        {
            sessions.TryRemove(sessionId, out _);
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.SessionId == sessionId);
        }

        public object Invoke(Guid sessionId, Type interfaceType, string methodName, Type[] parameterTypes, object[] args)
        {
            var method = interfaceType.GetMethod(methodName, parameterTypes);
            var instance = Components[interfaceType]();
            Subscription[] current;
            lock (subscriptions)
                current = subscriptions.Where(s => s.InterfaceType == interfaceType).ToArray();
            foreach (var subscription in current)
                subscription.Attach(instance);

            ServerSession.current = sessions.GetOrAdd(sessionId, id => new ServerSession(id));
            try
            {
                return host.Invoke(method, instance, args);
            }
            finally
            {
                ServerSession.current = null;
            }
        }

        public void Subscribe(Guid sessionId, Guid subscriptionId, Type interfaceType, string eventName, RemoteEventSink sink, IEventFilter filter)
        {
            lock (subscriptions)
                subscriptions.Add(new Subscription(this, sessionId, subscriptionId, interfaceType, eventName, sink, filter));
        }

        public void Unsubscribe(Guid subscriptionId)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Id == subscriptionId);
        }

        public override object InitializeLifetimeService() => null;
    }

    /// <summary>
    /// One client's subscription to an event of a component interface.
    /// </summary>
    internal class Subscription
    {
        private readonly ZyanDispatcher owner;
        private readonly EventInfo eventInfo;
        private readonly Delegate handler;
        private readonly RemoteEventSink sink;
        private readonly IEventFilter filter;

        public Subscription(ZyanDispatcher owner, Guid sessionId, Guid id, Type interfaceType, string eventName, RemoteEventSink sink, IEventFilter filter)
        {
            this.owner = owner;
            SessionId = sessionId;
            Id = id;
            InterfaceType = interfaceType;
            eventInfo = interfaceType.GetEvent(eventName);
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(Subscription).GetMethod(nameof(Fire)));
            this.sink = sink;
            this.filter = filter;
        }

        public Guid SessionId { get; }
        public Guid Id { get; }
        public Type InterfaceType { get; }

        /// <summary>
        /// Hooks <see cref="Fire"/> to the event of a component instance.
        /// </summary>
        public void Attach(object instance)
        {
            eventInfo.AddEventHandler(instance, handler);
        }

        /// <summary>
        /// Sends an event the filter allows to the client; a client that cannot be reached loses its subscription.
        /// </summary>
        public void Fire(object sender, object args)
        {
            if (filter != null && !filter.AllowInvocation(sender, args))
                return;
            try
            {
                sink.Fire(sender != null && sender.GetType().IsSerializable ? sender : null, args);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Dropping subscription to {0}: {1}", eventInfo.Name, ex.Message);
                owner.Unsubscribe(Id);
            }
        }
    }
}
