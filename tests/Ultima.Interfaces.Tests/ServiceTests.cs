/*
 * Uses a recording RealProxy in place of the manager interfaces. It checks that the typed wrappers
 * forward each call with the record type as the first argument, and that event subscriptions pass
 * only events of their own type. It also checks that ServerAddressCollection picks servers at
 * random in proportion to Quality, builds their URL, and throws when empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ultima.Dictionaries;
using Ultima.Metadata;
using Xunit;

namespace Ultima.Interfaces.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// The manager a caller hands in: records each call and returns <see cref="Result"/>.
        /// </summary>
        class Recorder : RealProxy
        {
            public readonly List<string> Calls = new List<string>();
            public readonly List<Delegate> Handlers = new List<Delegate>();
            public object Result;

            public Recorder(Type type) : base(type) { }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                // Types are written by name, value types as they are, other objects by type name
                // and null as empty; e.g. "GetRecord(Language,4,False)".
                Calls.Add(call.MethodName + "(" + string.Join(",", call.Args.Select(a => a is Type ? ((Type)a).Name : a is ValueType ? a : a?.GetType().Name)) + ")");
                // Tracking adds and removes lets the test invoke the delegate that was actually
                // subscribed and check it was removed.
                if (call.MethodName.StartsWith("add_")) Handlers.Add((Delegate)call.Args[0]);
                if (call.MethodName.StartsWith("remove_")) Handlers.Remove((Delegate)call.Args[0]);
                var returns = ((MethodInfo)call.MethodBase).ReturnType != typeof(void);
                // Void methods must return null; any other method gets Result, whatever its type.
                return new ReturnMessage(returns ? Result : null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void TypedWrappersPassTheRecordTypeToTheManager()
        {
            var recorder = new Recorder(typeof(IDictionaryManager)) { Result = new Language { ID = 4 } };
            var manager = (IDictionaryManager)recorder.GetTransparentProxy();
            // The wrapper sends three arguments, the last False, as the recorded call shows.
            Assert.Equal(4, manager.GetRecord<Language>(4).ID);
            manager.For<Language>().DeleteRecord(4);
            Assert.Equal(new[] { "GetRecord(Language,4,False)", "DeleteRecord(Language,4)" }, recorder.Calls);

            var links = new Recorder(typeof(ILinkTableManager));
            ((ILinkTableManager)links.GetTransparentProxy()).For<RolePermission>().SaveRecord(new RolePermission());
            Assert.Equal("SaveRecord(RolePermission,RolePermission)", links.Calls.Single());

            var received = new List<Type>();
            EventHandler<DictionaryEventArgs> handler = (s, e) => received.Add(e.DictionaryType);
            manager.For<Language>().RecordSaved += handler;
            // The delegate the manager received is invoked directly to see what reaches handler.
            var subscribed = (EventHandler<DictionaryEventArgs>)recorder.Handlers.Single();
            subscribed(manager, new DictionaryEventArgs(typeof(Language), 4));
            // A User event does not reach handler, so the subscribed delegate passes only Language
            // events.
            subscribed(manager, new DictionaryEventArgs(typeof(User), 4));
            manager.For<Language>().RecordSaved -= handler;

            Assert.Equal(new[] { typeof(Language) }, received);
            // Removal found the recorded delegate, so -= handed over a delegate equal to the one
            // += subscribed.
            Assert.Empty(recorder.Handlers);
        }

        [Fact]
        public void ServerIsPickedByQualityWeight()
        {
            var servers = new ServerAddressCollection { new ServerAddress { Host = "a", Quality = 3 }, new ServerAddress { Host = "b", Quality = 1 }, new ServerAddress { Host = "c", Quality = 0 } };
            // The weights 3, 1 and 0 give a expected 3000 of 4000 picks; the 2800–3200 range
            // allows for randomness, and a Quality of 0 is never picked.
            var picks = Enumerable.Range(0, 4000).Select(i => servers.GetServer().Host).ToList();

            Assert.InRange(picks.Count(h => h == "a"), 2800, 3200);
            Assert.DoesNotContain("c", picks);
            Assert.Equal("tcp://h:1/UltimaServer", new ServerAddressCollection { new ServerAddress { Host = "h", Port = 1 } }.GetServer().Url);
            Assert.Throws<InvalidOperationException>(() => new ServerAddressCollection().GetServer());
        }
    }
}
