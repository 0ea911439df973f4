/*
 * Runs the Main methods of two console programs by reflection and checks what their Entity
 * Framework databases hold afterwards. The assembly attribute runs the tests one at a time,
 * because they swap the process-wide Console input and output and share the programs' databases.
 * The eftest2 test starts the same Main twice on separate threads. The first becomes the server
 * and blocks in a ReadLine on a HeldInput. The second becomes the client, and the test releases
 * each HeldInput in turn. The rollback test calls the program's private host event handlers around
 * a direct UserService call, in the order a host would.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;
using Zyan.Communication;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EntityFramework.Tests
{
    /// <summary>
    /// The jobs of 006 (efsqlce) and 001 (eftest2), through the programs' own private classes.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Main and the event handlers are private statics of the programs, so lookups need the
        /// non-public static flags.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;
        /// <summary>
        /// Passing true makes a missing assembly or type throw in the type initializer, so every
        /// test fails at once instead of on a null Type; the eftest2 Program has no namespace.
        /// </summary>
        private static readonly Type efsqlce = Type.GetType("efsqlce.Program, efsqlce", true);
        private static readonly Type eftest2 = Type.GetType("Program, eftest2", true);

        /// <summary>Console input whose ReadLine waits until the test releases it.</summary>
        private class HeldInput : TextReader
        {
            /// <summary>
            /// Until the test sets this, ReadLine blocks its caller, which keeps that program
            /// running.
            /// </summary>
            public readonly ManualResetEventSlim Released = new ManualResetEventSlim();

            public override string ReadLine()
            {
                Released.Wait();
                // The empty line stands for the ENTER the program is waiting for.
                return "";
            }
        }

        private static DbContext NewUserContext(Type program)
        {
            // The nested UserContext is private, so true allows its non-public constructor; each
            // call gives a new context that the caller disposes.
            return (DbContext)Activator.CreateInstance(program.GetNestedType("UserContext", BindingFlags.NonPublic), true);
        }

        private static List<string> Names(DbContext context)
        {
            // Reads the names with raw SQL, so the check does not depend on the program's private
            // entity types.
            return context.Database.SqlQuery<string>("SELECT \"Name\" FROM \"dbo\".\"Users\"").ToList();
        }

        [Fact]
        public void EfsqlceMainAddsRoger()
        {
            using (var context = NewUserContext(efsqlce))
            {
                // Starting from no database is what lets the assertion expect exactly one user.
                context.Database.Delete();
            }
            var output = new StringWriter();
            Console.SetOut(output);
            // One empty line is enough for a single ReadLine to return without blocking the test
            // thread.
            Console.SetIn(new StringReader("\n"));
            efsqlce.GetMethod("Main", Private).Invoke(null, new object[] { new string[0] });

            Assert.Contains("Sample user was created.", output.ToString());
            using (var context = NewUserContext(efsqlce))
            {
                Assert.Equal(new[] { "Roger" }, Names(context));
            }
        }

        [Fact]
        public void Eftest2FirstMainServesASecondMainThatAddsTwentyUsersAndListsThemByName()
        {
            using (var context = NewUserContext(eftest2))
            {
                context.Database.Delete();
            }
            var main = eftest2.GetMethod("Main", Private);
            var output = new StringWriter();
            var serverInput = new HeldInput();
            Console.SetOut(output);
            Console.SetIn(serverInput);
            var server = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
            server.Start();
            try
            {
                // Polls every 100 ms and also stops if the server thread has died, so a server
                // that fails to start cannot hang the test.
                while (!output.ToString().Contains("Server is ready.") && server.IsAlive)
                {
                    Thread.Sleep(100);
                }
                // The server waits in a ReadLine of its own input; port 8195 is now taken, so this Main is the client.
                var clientInput = new HeldInput();
                // The server is already inside serverInput.ReadLine, so swapping Console.In only
                // affects the new client.
                Console.SetIn(clientInput);
                var client = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
                client.Start();
                using (var context = NewUserContext(eftest2))
                {
                    // Its twenty calls are not awaited: ENTER is pressed once they are in.
                    while (Names(context).Count < 20 && client.IsAlive)
                    {
                        Thread.Sleep(100);
                    }
                }
                // Lets the client past its ENTER prompt, after which it prints the listing
                // asserted below.
                clientInput.Released.Set();
                client.Join();
                Assert.Contains("Adding user: Charles", output.ToString());
                // The list is sorted by name: seven names three times each would make 21, so Steve
                // appears only twice in the 20.
                Assert.Contains("20 users in the database: Alice, Alice, Alice, Bob, Bob, Bob, Charles, Charles, Charles, "
                    + "Dave, Dave, Dave, Erwin, Erwin, Erwin, Roger, Roger, Roger, Steve, Steve", output.ToString());
            }
            finally
            {
                // Released even when an assertion fails, so Join does not wait forever on the
                // server's ReadLine.
                serverInput.Released.Set();
                server.Join();
            }
        }

        [Fact]
        public void Eftest2CanceledCallRollsItsUserBack()
        {
            // A unique name keeps rows left by other tests or earlier runs from affecting
            // DoesNotContain.
            var name = "Rollback " + Guid.NewGuid();
            using (var context = NewUserContext(eftest2))
            {
                // As RunServer does, the database is set up before any call opens its scope.
                context.Database.Initialize(false);
            }
            // Null sender and fresh event args stand for the host; the handler opens the scope
            // that InvokeCanceled later ends.
            eftest2.GetMethod("ZyanHost_BeforeInvoke", Private).Invoke(null, new object[] { null, new BeforeInvokeEventArgs() });
            var service = Activator.CreateInstance(eftest2.GetNestedType("UserService", BindingFlags.NonPublic), true);
            service.GetType().GetMethod("AddUser").Invoke(service, new object[] { name });
            eftest2.GetMethod("ZyanHost_InvokeCanceled", Private).Invoke(null, new object[] { null, new InvokeCanceledEventArgs() });

            using (var context = NewUserContext(eftest2))
            {
                Assert.DoesNotContain(name, Names(context));
            }
        }
    }
}
