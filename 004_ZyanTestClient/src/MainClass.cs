/*
 * Reads a line from the console, sends it to a remote echo service over a Zyan TCP connection,
 * prints the reply, then waits for Enter before exiting.
 */
using System;
using Zyan.Communication;
using ZyanTest.Shared;

namespace ZyanTest.Client
{
	class MainClass
	{
		public static void Main(string[] args)
		{
			#region Test: Client verbindet sich zu Server
			Console.WriteLine("Bitte Nachricht für Echo-Test eingeben und dann Enter drücken:");
			string message = Console.ReadLine();

			// The proxy depends on this connection, so it is created and called only inside the
			// using block, before the connection is disposed.
			using (ZyanConnection con = new ZyanConnection("tcp://localhost:8080/ZyanTest", false))
			{
				IEchoService echoService = con.CreateProxy<IEchoService>();
				string result = echoService.Echo(message);
				Console.WriteLine("Nachricht vom Server: " + result);
			}

			// Um die angezeigte Nachricht zu quittieren, einfach wieder Return-Taste drücken
			Console.ReadLine();
			#endregion
		}
	}
}
