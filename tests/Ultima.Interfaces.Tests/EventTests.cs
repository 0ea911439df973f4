/*
 * Runs a component host and a connection on a free local port and checks that subscribers through
 * a proxy receive only the events their filters let pass. The proxy passes the Filter of a
 * FilteredEventHandler target to the dispatcher's Subscribe along with the event name. The other
 * tests call filtered handlers directly. They check type and record matching, progress groups, and
 * that a trace filter leaves the shared event args intact for the next subscriber.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using Ultima.Client.Tracing;
using Ultima.Dictionaries;
using Ultima.Documents;
using Ultima.Metadata;
using Ultima.SessionMgmt;
using Xunit;
using Zyan.Communication;
using Zyan.Communication.Delegates;

namespace Ultima.Interfaces.Tests
{
    public class EventTests
    {
        public interface IDocumentService
        {
            event EventHandler<DocumentEventArgs> Saved;

            ServerCallDetails Save(Type documentType, long id);
        }

        public class DocumentService : IDocumentService
        {
            public event EventHandler<DocumentEventArgs> Saved;

            public ServerCallDetails Save(Type documentType, long id)
            {
                Saved?.Invoke(this, new DocumentEventArgs(documentType, id));
                return new ServerCallDetails(Guid.NewGuid(), "IDocumentService", "Save");
            }
        }

        [Fact]
        public void RemoteSubscriberGetsOnlyTheEventsItsFilterLets()
        {
            // Binding port 0 lets the OS pick a free port, which is read and released for the
            // host.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            using (var host = new ZyanComponentHost("UltimaTests", port))
            {
                host.RegisterComponent<IDocumentService, DocumentService>();
                using (var connection = new ZyanConnection("tcp://localhost:" + port + "/UltimaTests"))
                {
                    var service = connection.CreateProxy<IDocumentService>();
                    var languages = new List<long>();
                    var users = new List<long>();
                    // Trace: Save(Language, 5) reaches only this handler; Save(User, 6) fails both
                    // this type check and the second filter's record 7; Save(User, 7) reaches only
                    // the second.
                    service.Saved += DocumentEventArgs.ForDocument<Language>((s, e) => languages.AddRange(e.Documents));
                    service.Saved += FilteredEventHandler.Create<DocumentEventArgs>((s, e) => users.AddRange(e.Documents), new DocumentEventFilter(typeof(User), 7), false);

                    var group = Guid.NewGuid();
                    // Set only around the first call and freed in finally, so the later saves
                    // carry no group.
                    CallContext.LogicalSetData(ServerCallDetails.ServerCallGroupSlotName, (Guid?)group);
                    ServerCallDetails details;
                    try
                    {
                        details = service.Save(typeof(Language), 5);
                    }
                    finally
                    {
                        CallContext.FreeNamedDataSlot(ServerCallDetails.ServerCallGroupSlotName);
                    }
                    service.Save(typeof(User), 6);
                    service.Save(typeof(User), 7);

                    Assert.Equal(new long[] { 5 }, languages);
                    Assert.Equal(new long[] { 7 }, users);
                    // A ServerCallDetails built directly has an empty SessionID, as the next test
                    // asserts, so a non-empty one shows it was filled in along the remote call.
                    Assert.NotEqual(Guid.Empty, details.SessionID);
                    // The proxy builds its ReturnMessage with the call's LogicalCallContext, the
                    // path this slot travels with the call.
                    Assert.Equal(group, details.GroupID);
                    // ToString joins the interface name and the method name with a dot.
                    Assert.Equal("IDocumentService.Save", details.ToString());
                }
            }
        }

        [Fact]
        public void FiltersMatchTypeAndAnySharedRecord()
        {
            var passed = new List<string>();
            var dictionaries = FilteredEventHandler.Create<DictionaryEventArgs>((s, e) => passed.Add("dictionary " + string.Join(",", e.Records)), new DictionaryEventFilter(typeof(Language), 1, 2), true);
            // Records 2 and 5 share 2 with the filter's 1 and 2, so this passes and adds
            // "dictionary 2,5".
            dictionaries(null, new DictionaryEventArgs(typeof(Language), 2, 5));
            // No records means nothing is shared, so it is filtered out.
            dictionaries(null, new DictionaryEventArgs(typeof(Language)));
            // Record 1 matches, but the type differs, so it is filtered out.
            dictionaries(null, new DictionaryEventArgs(typeof(User), 1));

            var group = Guid.NewGuid();
            var progress = FilteredEventHandler.Create<ServerCallProgressEventArgs>((s, e) => passed.Add("progress " + e.Text), new ServerCallProgressEventFilter(group), true);
            progress(null, new ServerCallProgressEventArgs { ServerCallGroupID = group, Text = "mine" });
            // A different group id is rejected.
            progress(null, new ServerCallProgressEventArgs { ServerCallGroupID = Guid.NewGuid(), Text = "other" });

            Assert.Equal(new[] { "dictionary 2,5", "progress mine" }, passed);
            Assert.Equal(Guid.Empty, new ServerCallDetails(Guid.NewGuid(), "I", "M").SessionID);
        }

        [Fact]
        public void TraceFilterLeavingTheStackTraceOutKeepsItForTheNextSubscriber()
        {
            // Starting without at "" rather than null makes the Null assertion prove the handler
            // ran.
            string without = "", with = null;
            var args = new HandlerEventArgs();
            // Both handlers get the same args instance, so the second one shows that the first
            // filter's removal of the stack trace did not stick.
            FilteredEventHandler.Create<HandlerEventArgs>((s, e) => without = e.StackTrace, new TraceEventFilter<HandlerEventArgs>(false), true)(null, args);
            FilteredEventHandler.Create<HandlerEventArgs>((s, e) => with = e.StackTrace, new TraceEventFilter<HandlerEventArgs>(true), true)(null, args);

            Assert.Null(without);
            Assert.Contains(nameof(TraceFilterLeavingTheStackTraceOutKeepsItForTheNextSubscriber), with);
        }
    }
}
