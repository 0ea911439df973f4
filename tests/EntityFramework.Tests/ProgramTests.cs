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
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;
        private static readonly Type efsqlce = Type.GetType("efsqlce.Program, efsqlce", true);
        private static readonly Type eftest2 = Type.GetType("Program, eftest2", true);

        /// <summary>Console input whose ReadLine waits until the test releases it.</summary>
        private class HeldInput : TextReader
        {
            public readonly ManualResetEventSlim Released = new ManualResetEventSlim();

            public override string ReadLine()
            {
                Released.Wait();
                return "";
            }
        }

        private static DbContext NewUserContext(Type program)
        {
            return (DbContext)Activator.CreateInstance(program.GetNestedType("UserContext", BindingFlags.NonPublic), true);
        }

        private static List<string> Names(DbContext context)
        {
            return context.Database.SqlQuery<string>("SELECT \"Name\" FROM \"dbo\".\"Users\"").ToList();
        }

        [Fact]
        public void EfsqlceMainAddsRoger()
        {
            using (var context = NewUserContext(efsqlce))
            {
                context.Database.Delete();
            }
            var output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader("\n"));
            efsqlce.GetMethod("Main", Private).Invoke(null, new object[] { new string[0] });

            Assert.Contains("Sample user was created.", output.ToString());
            using (var context = NewUserContext(efsqlce))
            {
                Assert.Equal(new[] { "Roger" }, Names(context));
            }
        }

        [Fact]
        public void Eftest2ServerAddsUsersAndListsThemByName()
        {
            using (var context = NewUserContext(eftest2))
            {
                context.Database.Delete();
            }
            var output = new StringWriter();
            var input = new HeldInput();
            Console.SetOut(output);
            Console.SetIn(input);
            var server = new Thread(() => eftest2.GetMethod("RunServer", Private).Invoke(null, null));
            server.Start();
            try
            {
                while (!output.ToString().Contains("Server is ready.") && server.IsAlive)
                {
                    Thread.Sleep(100);
                }
                using (var connection = new ZyanConnection("tcp://localhost:8195/EntityFrameworkServer"))
                {
                    var service = eftest2.GetNestedType("IUserService", BindingFlags.NonPublic);
                    var proxy = typeof(ZyanConnection).GetMethod("CreateProxy").MakeGenericMethod(service).Invoke(connection, null);
                    foreach (var name in new[] { "Charles", "Alice", "Bob" })
                    {
                        service.GetMethod("AddUser").Invoke(proxy, new object[] { name });
                    }
                    Assert.Equal(new[] { "Alice", "Bob", "Charles" }, (IEnumerable<string>)service.GetMethod("GetUsers").Invoke(proxy, null));
                }
                Assert.Contains("Adding user: Charles", output.ToString());
            }
            finally
            {
                input.Released.Set();
                server.Join();
            }
        }

        [Fact]
        public void Eftest2CanceledCallRollsItsUserBack()
        {
            var name = "Rollback " + Guid.NewGuid();
            using (var context = NewUserContext(eftest2))
            {
                // As RunServer does, the database is set up before any call opens its scope.
                context.Database.Initialize(false);
            }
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
