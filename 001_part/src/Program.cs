using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Transactions;
using Zyan.Communication;

/// <summary>
/// Shows how to make Entity Framework queries and update operations from multiple simultaneous threads.
/// </summary>
internal class Program
{
    #region Entity Framework stuff
    private class UserContext : DbContext
    {
        public DbSet<User> Users { get; set; }
    }

    private class User
    {
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
    }
    #endregion

    #region Zyan Remoting stuff
    interface IUserService
    {
        void AddUser(string name);
        IEnumerable<string> GetUsers();
    }

    class UserService : IUserService
    {
        public void AddUser(string name)
        {
            Console.WriteLine("Adding user: {0}", name);
            User user = new User { Name = name };
            userContext.Users.Add(user);
            userContext.SaveChanges();
        }

        public IEnumerable<string> GetUsers()
        {
            // Relies on BeforeInvoke having set userContext on this thread; outside a Zyan call it
            // is null.
            var query = userContext.Users.OrderBy(u => u.Name).Select(u => u.Name);
            // Materialized before returning, since the context is disposed in AfterInvoke once the
            // call ends.
            return query.ToArray();
        }
    }
    #endregion

    /// <summary>
    /// One context per thread: the service methods read this field, so each call only sees the
    /// context created for its own thread in BeforeInvoke.
    /// </summary>
    [ThreadStatic]
    static UserContext userContext;

    /// <summary>
    /// Kept per thread so AfterInvoke and InvokeCanceled close the same scope BeforeInvoke opened
    /// on that thread.
    /// </summary>
    [ThreadStatic]
    static TransactionScope transactionScope;

    static void Main(string[] args)
    {
        // Try starting a Zyan host at the predefined address and port.
        // If the server cannot be started because another instance is already running, connect to that server.
        try
        {
            RunServer();
        }
        catch (SocketException)
        {
            // A SocketException here is taken to mean the port is already held by a running
            // server.
            RunClient();
        }
    }

    /// <summary>
    /// Starts a Zyan host.
    /// </summary>
    static void RunServer()
    {
        using (ZyanComponentHost host = new ZyanComponentHost("EntityFrameworkServer", 8195))
        {
            host.RegisterComponent<IUserService, UserService>();
            host.BeforeInvoke += ZyanHost_BeforeInvoke;
            host.AfterInvoke += ZyanHost_AfterInvoke;
            host.InvokeCanceled += ZyanHost_InvokeCanceled;

            // Access the database in order to perform migrations.
            // It must be accessed from the main thread, otherwise migrations may lead to a different DB connection,
            // from the one we get later in the worker threads.
            Console.WriteLine("Trying to access the database...");
            using (var userContext = new UserContext())
            {
                // Trigger migration process just by accessing the Users table:
                userContext.Users.Count();
            }

            Console.WriteLine("Server is ready. Press ENTER to stop.");
            Console.WriteLine();
            Console.WriteLine("Run the program again to test the concurrent database access.");
            Console.ReadLine();
        }
    }

    /// <summary>
    /// Creates a transaction scope and a database connection.
    /// </summary>
    static void ZyanHost_BeforeInvoke(object sender, BeforeInvokeEventArgs args)
    {
        TransactionOptions transactionOptions = new TransactionOptions
        {
            IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted,
            Timeout = TimeSpan.Zero
        };
        // RequiresNew gives every call its own transaction even if one is already ambient on this
        // thread; TimeSpan.Zero sets no timeout limit of its own.
        transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew, transactionOptions);
        // Created after the scope so the context's connection enlists in that transaction.
        userContext = new UserContext();
    }

    /// <summary>
    /// Commits the transaction and disposes DB connection.
    /// </summary>
    static void ZyanHost_AfterInvoke(object sender, AfterInvokeEventArgs args)
    {
        if (transactionScope != null)
        {
            // Complete must come before Dispose, or disposing rolls the work back.
            transactionScope.Complete();
            transactionScope.Dispose();
            transactionScope = null;
        }
        if (userContext != null)
        {
            userContext.Dispose();
            userContext = null;
        }
    }

    /// <summary>
    /// Cancels the transaction and disposes DB connection.
    /// </summary>
    static void ZyanHost_InvokeCanceled(object sender, InvokeCanceledEventArgs args)
    {
        if (transactionScope != null)
        {
            // Disposing without Complete rolls back whatever the failed call wrote.
            transactionScope.Dispose();
            transactionScope = null;
        }
        if (userContext != null)
        {
            userContext.Dispose();
            userContext = null;
        }
    }

    /// <summary>
    /// Connects to the running Zyan host.
    /// </summary>
    static void RunClient()
    {
        string url = "tcp://localhost:8195/EntityFrameworkServer";
        Console.WriteLine("Connecting to {0}...", url);
        Console.WriteLine();

        using (ZyanConnection connection = new ZyanConnection(url))
        {
            var proxy = connection.CreateProxy<IUserService>();
            Console.WriteLine("Spawning several threads to create multiple users...");
            string[] userNames = new string[] { "Bob", "Alice", "Dave", "Erwin", "Charles", "Roger", "Steve" };
            for (int i = 0; i < 20; i++)
            {
                // Copied into a local so each queued item keeps its own value of i rather than
                // sharing the loop variable.
                var index = i;
                // Work items are not awaited; the ENTER prompt below is the only wait before
                // listing.
                ThreadPool.QueueUserWorkItem(x =>
                {
                    // Twenty items over seven names: index 9 gives 9 % 7 = 2, "Dave", so names
                    // repeat.
                    string name = userNames[index % userNames.Length];
                    Console.WriteLine("Adding {0}...", name);
                    proxy.AddUser(name);
                });
            }

            Console.WriteLine("Wait a minute, then press ENTER to continue.");
            Console.ReadLine();

            var users = proxy.GetUsers();
            Console.WriteLine("{0} users in the database: {1}", users.Count(), string.Join(", ", users));
            Console.ReadLine();
        }
    }
}
