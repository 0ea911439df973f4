/*
 * Loads .NET Remoting settings from the entry assembly's config file, then creates a TestType,
 * gives it a delay, subscribes to its event and prints the result of MOL. MOL returns 42 at once
 * and starts a thread that sleeps for the delay before raising TestEvent, so "TestEvent Fired!"
 * can appear after 42 while the client waits for Enter.
 */
using System;
using System.Threading;
using System.Runtime.Remoting;
using System.Reflection;

namespace TestClient
{
	public class TestType : MarshalByRefObject 
	{
		public event EventHandler TestEvent;

		private int timeout;

		public TestType()
		{
			Console.WriteLine("Creating TestType.");
		}

		public int MOL()
		{
			Console.WriteLine("Calculating MOL");
			// launch thread to trigger event after some delay
			Thread t = new Thread(new ThreadStart(TriggerEvent));
			t.Start();
			return 42;
		}

		public void SetTimeout(int timeout)
		{
			this.timeout = timeout;
		}

		private void TriggerEvent()
		{
			// The delay is in milliseconds; the default of 5000 prints as 00:00:05.
			Console.WriteLine("Waiting to trigger event in {0} (hours:minutes:seconds)", new TimeSpan(0, 0, 0, 0, timeout));
			Thread.Sleep(timeout);
			Console.WriteLine("Triggering...");
			// With no subscriber nothing is raised; a subscriber gets null EventArgs.
			if (TestEvent != null) {
				TestEvent(this, null);
			}
			Console.WriteLine("Triggered...");
		}
	}
	
	class TestClient : MarshalByRefObject
	{
		[STAThread]
		static void Main(string[] args)
		{
			int timeout = 5000;
			if (args.Length > 0) {
				// A non-numeric argument makes int.Parse throw before the client starts.
				timeout = int.Parse(args[0]);
			}
			new TestClient(timeout);
		}

		public TestClient(int timeout)
		{
            Console.WriteLine("Press Enter to start client.");
            Console.ReadLine();

		    // This must run before TestType is created so the configuration can decide how it is
		    // activated.
		    LoadDefaultRemotingConfiguration();

            try
            {
                TestType testType = new TestType();
                testType.SetTimeout(timeout);
                testType.TestEvent += testType_TestEvent;
                Console.WriteLine(testType.MOL());
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

		    Console.WriteLine("Finished... Press Enter to close.");
		    Console.ReadLine();
		}

        private static void LoadDefaultRemotingConfiguration()
        {
            // For example, Client.exe reads Client.exe.config beside it.
            string configurationFile = Assembly.GetEntryAssembly ().Location + ".config";
            RemotingConfiguration.Configure(configurationFile);
        }

		public void testType_TestEvent(object sender, EventArgs e)
		{
			Console.WriteLine("TestEvent Fired!");
		}
	}
}
