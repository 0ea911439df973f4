using System;
using Zyan.Communication;
using ZyanTest.Shared;

namespace ZyanTest.Server {
    class MainClass {
        public static void Main(string[] args) {
            // Clients must connect with the same name "ZyanTest" and port 8080.
            using (var ComponentHost = new ZyanComponentHost("ZyanTest", 8080)) {
                // Register the service component to make it available to remote clients.
                ComponentHost.RegisterComponent<IEchoService, EchoService>();

                // Server laeuft
                Console.WriteLine("Server läuft.");
                // Blocks until Enter; leaving the using block then disposes the host, which stops
                // serving remote clients.
                Console.ReadLine();
            }
        }
    }

    public class EchoService : IEchoService {

        public string Echo(string message) {
            return message;
        }
    }
}
