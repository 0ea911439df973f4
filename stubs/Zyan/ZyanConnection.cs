// Stand-in for the Zyan Communication Framework: the client connection and its proxies, written
// from the callers in this repository over System.Runtime.Remoting.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Zyan.Communication.Delegates;
using Zyan.Communication.Notification;
using Zyan.Communication.Protocols;
using Zyan.Communication.Protocols.Tcp;

namespace Zyan.Communication
{
    /// <summary>
    /// Connection to the components of a <see cref="ZyanComponentHost"/>, e.g. tcp://localhost:8080/ZyanTest.
    /// </summary>
    public class ZyanConnection : IDisposable
    {
        internal readonly Guid SessionId = Guid.NewGuid();
        internal readonly ZyanDispatcher Dispatcher;

        public ZyanConnection(string serverUrl)
            : this(serverUrl, new TcpBinaryClientProtocolSetup())
        {
        }

        /// <summary>
        /// Sessions of this stand-in never expire, so <paramref name="autoLoginOnExpiredSession"/> changes nothing.
        /// </summary>
        public ZyanConnection(string serverUrl, bool autoLoginOnExpiredSession)
            : this(serverUrl)
        {
        }

        /// <summary>
        /// Connects and logs on; throws when the server cannot be reached.
        /// </summary>
        public ZyanConnection(string serverUrl, IClientProtocolSetup protocolSetup)
        {
            protocolSetup.CreateChannel();
            Dispatcher = (ZyanDispatcher)RemotingServices.Connect(typeof(ZyanDispatcher), serverUrl);
            Dispatcher.Logon(SessionId);
        }

        /// <summary>
        /// Raised when a call through a proxy fails; <see cref="ZyanErrorAction.Ignore"/> makes the call return its default.
        /// </summary>
        public event EventHandler<ZyanErrorEventArgs> Error;

        public T CreateProxy<T>()
        {
            return (T)new ZyanProxy(typeof(T), this).GetTransparentProxy();
        }

        internal bool Ignores(Exception exception)
        {
            var args = new ZyanErrorEventArgs(exception);
            Error?.Invoke(this, args);
            return args.Action == ZyanErrorAction.Ignore;
        }

        /// <summary>
        /// Logs off; the server drops this connection's event subscriptions.
        /// </summary>
        public void Dispose()
        {
            Dispatcher.Logoff(SessionId);
        }
    }

    /// <summary>
    /// This stub has no Retry action, unlike Zyan, where ZyanErrorAction also offers Retry to send
    /// the failed call again.
    /// </summary>
    public enum ZyanErrorAction
    {
        ThrowException,
        Ignore
    }

    public class ZyanErrorEventArgs : EventArgs
    {
        internal ZyanErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
        public ZyanErrorAction Action { get; set; }
    }

    /// <summary>
    /// Client proxy of a component interface: sends calls and event subscriptions to the dispatcher.
    /// </summary>
    internal class ZyanProxy : RealProxy
    {
        private readonly Type interfaceType;
        private readonly ZyanConnection connection;
        private readonly List<Tuple<string, Delegate, Guid>> subscriptions = new List<Tuple<string, Delegate, Guid>>();

        public ZyanProxy(Type interfaceType, ZyanConnection connection)
            : base(interfaceType)
        {
            this.interfaceType = interfaceType;
            this.connection = connection;
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var method = (MethodInfo)call.MethodBase;
            try
            {
                return new ReturnMessage(Send(method, call.Args), null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex) when (connection.Ignores(ex))
            {
                var type = method.ReturnType;
                var result = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }

        private object Send(MethodInfo method, object[] args)
        {
            var dispatcher = connection.Dispatcher;
            if (method.IsSpecialName && method.Name.StartsWith("add_"))
            {
                var handler = (Delegate)args[0];
                var subscription = Tuple.Create(method.Name.Substring(4), handler, Guid.NewGuid());
                var filter = (handler.Target as FilteredEventHandler)?.Filter;
                dispatcher.Subscribe(connection.SessionId, subscription.Item3, interfaceType, subscription.Item1, new RemoteEventSink(handler), filter);
                lock (subscriptions)
                    subscriptions.Add(subscription);
                return null;
            }
            if (method.IsSpecialName && method.Name.StartsWith("remove_"))
            {
                Tuple<string, Delegate, Guid> subscription;
                lock (subscriptions)
                {
                    subscription = subscriptions.FirstOrDefault(s => s.Item1 == method.Name.Substring(7) && s.Item2.Equals(args[0]));
                    subscriptions.Remove(subscription);
                }
                if (subscription != null)
                    dispatcher.Unsubscribe(subscription.Item3);
                return null;
            }
            var parameterTypes = method.GetParameters().Select(p => p.ParameterType).ToArray();
            return dispatcher.Invoke(connection.SessionId, interfaceType, method.Name, parameterTypes, args);
        }
    }
}
