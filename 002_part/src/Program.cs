/*
 * Connects to a Zyan server over TCP and gets an IServer proxy. It then calls TestMethod three
 * times, waiting for Enter before each later call. The event handler is attached only after the
 * first call, so events raised during it are not printed.
 */
using Zyan.Communication;
using Zyan.Communication.Protocols;
using Zyan.Communication.Protocols.Tcp;

internal class Program {
    private static void Main() {
        //Teilnehmer anlegen
        IClientProtocolSetup setup = new TcpBinaryClientProtocolSetup();
        ZyanConnection connection = new ZyanConnection("tcp://localhost:1234/Sample", setup);
        IServer server = connection.CreateProxy<IServer>();
        connection.Error += (sender, e) => {
            System.Console.WriteLine("Unhandled communication error: {0}",
            e.Exception.Message);
            // Setting Ignore tells Zyan to drop the error once it has been printed.
            e.Action = ZyanErrorAction.Ignore;
        };
        server.TestMethod();
        server.SomeEvent += (s,e) => System.Console.WriteLine("Event from server!");
        System.Console.WriteLine("Press enter to call TestMethod again.");
        // Each ReadLine blocks here while the connection stays open, so server events can still be
        // printed between calls.
        System.Console.ReadLine();
        server.TestMethod();
        System.Console.WriteLine("Press enter to call TestMethod for the last time.");
        System.Console.ReadLine();
        server.TestMethod();
        System.Console.WriteLine("Press enter to exit.");
        System.Console.ReadLine();
    }
}
