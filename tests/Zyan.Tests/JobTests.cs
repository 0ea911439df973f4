using System;
using System.Collections.Generic;
using SampleServer;
using Xunit;
using Zyan.Communication;
using Zyan.Communication.Protocols.Tcp;
using ZyanTest.Server;
using ZyanTest.Shared;

// Hosts and connections of one process share the remoting channels, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zyan.Tests
{
    /// <summary>
    /// The jobs of 005 + 004 and 002, on ports of their own.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void EchoServerReturnsTheMessage()
        {
            using (var host = new ZyanComponentHost("ZyanTest", 18080))
            {
                host.RegisterComponent<IEchoService, EchoService>();
                using (var connection = new ZyanConnection("tcp://localhost:18080/ZyanTest", false))
                    Assert.Equal("Hallo Welt", connection.CreateProxy<IEchoService>().Echo("Hallo Welt"));
            }
        }

        [Fact]
        public void SampleClientGetsTheEventsOfLaterCalls()
        {
            using (var host = new ZyanComponentHost("Sample", 18234))
            {
                host.RegisterComponent<IServer, Server>();
                var connection = new ZyanConnection("tcp://localhost:18234/Sample", new TcpBinaryClientProtocolSetup());
                IServer server = connection.CreateProxy<IServer>();
                int events = 0;
                server.TestMethod();
                server.SomeEvent += (s, e) => events++;
                server.TestMethod();
                server.TestMethod();
                Assert.Equal(2, events);
            }
        }

        [Fact]
        public void IgnoredErrorLetsTheSampleClientCarryOn()
        {
            var host = new ZyanComponentHost("Sample", 18235);
            host.RegisterComponent<IServer, Server>();
            var connection = new ZyanConnection("tcp://localhost:18235/Sample", new TcpBinaryClientProtocolSetup());
            IServer server = connection.CreateProxy<IServer>();
            var errors = new List<Exception>();
            connection.Error += (sender, e) => { errors.Add(e.Exception); e.Action = ZyanErrorAction.Ignore; };
            server.TestMethod();
            host.Dispose();
            server.TestMethod();
            Assert.Single(errors);
        }
    }
}
