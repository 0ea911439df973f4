// Stand-in for the server that 002_part's client expects: publishes an IServer as "Sample" on tcp port 1234.
using System;
using Zyan.Communication;

namespace SampleServer
{
    public class Server : IServer
    {
        public event EventHandler SomeEvent;

        public void TestMethod()
        {
            Console.WriteLine("TestMethod called.");
            SomeEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    internal static class Program
    {
        private static void Main()
        {
            using (var host = new ZyanComponentHost("Sample", 1234))
            {
                host.RegisterComponent<IServer, Server>();
                Console.WriteLine("Sample server listens on tcp://localhost:1234/Sample. Press ENTER to stop.");
                Console.ReadLine();
            }
        }
    }
}
