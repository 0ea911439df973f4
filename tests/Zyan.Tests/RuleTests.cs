using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using Zyan.Communication;
using Zyan.Communication.Delegates;

namespace Zyan.Tests
{
    public interface IProbe
    {
        event EventHandler<ProbeEventArgs> Raised;
        void Raise(string group);
    }

    [Serializable]
    public class ProbeEventArgs : EventArgs
    {
        public string Group;
    }

    public class Probe : IProbe
    {
        public static readonly List<string> Log = new List<string>();

        public event EventHandler<ProbeEventArgs> Raised;

        public void Raise(string group)
        {
            Log.Add("call " + Thread.CurrentThread.ManagedThreadId);
            if (group == null)
                throw new InvalidOperationException("no group");
            Raised?.Invoke(this, new ProbeEventArgs { Group = group });
        }
    }

    [Serializable]
    public class GroupFilter : EventFilterBase<ProbeEventArgs>
    {
        private readonly string group;

        public GroupFilter(string group)
        {
            this.group = group;
        }

        protected override bool AllowInvocation(object sender, ProbeEventArgs args) => args.Group == group;
    }

    /// <summary>
    /// The rules 001, 002 and 010 rest on: port clash, thread-bound hooks, remote event subscriptions.
    /// </summary>
    public class RuleTests
    {
        private static ZyanComponentHost Host(string name, int port)
        {
            var host = new ZyanComponentHost(name, port);
            host.RegisterComponent<IProbe, Probe>();
            return host;
        }

        [Fact]
        public void TakenPortThrowsSocketException()
        {
            using (Host("First", 18195))
                Assert.Throws<SocketException>(() => new ZyanComponentHost("Second", 18195));
        }

        [Fact]
        public void HooksRunOnTheThreadOfTheCall()
        {
            var log = Probe.Log;
            log.Clear();
            using (var host = Host("Hooks", 18196))
            {
                host.BeforeInvoke += (s, e) => log.Add("before " + Thread.CurrentThread.ManagedThreadId);
                host.AfterInvoke += (s, e) => log.Add("after " + Thread.CurrentThread.ManagedThreadId);
                host.InvokeCanceled += (s, e) => log.Add("canceled " + Thread.CurrentThread.ManagedThreadId);
                using (var connection = new ZyanConnection("tcp://localhost:18196/Hooks"))
                {
                    var probe = connection.CreateProxy<IProbe>();
                    probe.Raise("a");
                    Assert.Equal("no group", Assert.Throws<InvalidOperationException>(() => probe.Raise(null)).Message);
                }
            }
            string first = log[1].Substring(5), second = log[4].Substring(5);
            Assert.Equal(new[] { "before " + first, "call " + first, "after " + first, "before " + second, "call " + second, "canceled " + second }, log);
        }

        [Fact]
        public void FilteredSubscriptionGetsOnlyAllowedEvents()
        {
            var received = new List<string>();
            using (Host("Filtered", 18197))
            using (var connection = new ZyanConnection("tcp://localhost:18197/Filtered"))
            {
                var probe = connection.CreateProxy<IProbe>();
                // Not filtered locally: only the server applies the filter.
                probe.Raised += FilteredEventHandler.Create<ProbeEventArgs>((s, e) => received.Add(e.Group), new GroupFilter("a"), false);
                probe.Raise("a");
                probe.Raise("b");
            }
            Assert.Equal(new[] { "a" }, received);
        }

        [Fact]
        public void UnsubscribedHandlerGetsNoMoreEvents()
        {
            var received = new List<string>();
            EventHandler<ProbeEventArgs> handler = (s, e) => received.Add(e.Group);
            using (Host("Unsubscribed", 18198))
            using (var connection = new ZyanConnection("tcp://localhost:18198/Unsubscribed"))
            {
                var probe = connection.CreateProxy<IProbe>();
                probe.Raised += handler;
                probe.Raise("a");
                probe.Raised -= handler;
                probe.Raise("b");
            }
            Assert.Equal(new[] { "a" }, received);
        }
    }
}
