/*
 * Hosts .NET Remoting services configured from the executable's adjacent config file, keeping the
 * process running until Enter is pressed.
 */
using System;
using System.Runtime.Remoting;
using System.Reflection;
using System.Windows.Forms;

namespace TestServer
{
	class TestServer {

		[STAThread]
		static void Main(string[] args) {
			LoadDefaultRemotingConfiguration();

			Console.WriteLine("Press Enter to close server.");
			// Blocking here keeps the process alive, because returning from Main would end it and
			// its remoting channels.
			Console.ReadLine();
		}

		static void LoadDefaultRemotingConfiguration()
		{
			// For an entry assembly at C:\app\TestServer.exe, this reads
			// C:\app\TestServer.exe.config.
			RemotingConfiguration.Configure(Assembly.GetEntryAssembly().Location + ".config");
		}
	}
}
