/*
 * Runs end-to-end checks of sample programs. Two tests host a Zyan component in this process and
 * call the sample client's entry point, feeding it scripted Enter presses. The third starts a
 * server and a client executable under mono and talks to both through redirected standard streams.
 * Enters drives the in-process client and can stop the host partway through a run, while Start and
 * ReadUntil drive the child processes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SampleServer;
using Xunit;
using Zyan.Communication;

// 002's runs host "Sample" on port 1234 in this process and redirect its console, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zyan.Tests
{
    /// <summary>
    /// The jobs of 005 + 004 (as programs) and 002 (its own Main in this process).
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Console input of Enters; the given Enter first runs an action.
        /// </summary>
        private class Enters : TextReader
        {
            /// <summary>
            /// One-based number of the ReadLine call that runs the action; the 0 used below never
            /// matches, so the action never runs.
            /// </summary>
            private readonly int at;
            private readonly Action action;
            private int read;

            public Enters(int at, Action action)
            {
                this.at = at;
                this.action = action;
            }

            public override string ReadLine()
            {
                // The count goes up before the check, so with at = 2 the action runs during the
                // second Enter, before that read returns.
                if (++read == at)
                    action();
                // Every read returns an empty line, which stands for a bare Enter.
                return "";
            }
        }

        /// <summary>
        /// Hosts the stand-in server as its program does and runs 002's Main; the server stops before Enter <paramref name="stopAt"/>.
        /// Returns 002's lines (without the server's).
        /// </summary>
        private static string[] RunSampleClient(int stopAt)
        {
            var output = new StringWriter();
            var (stdin, stdout) = (Console.In, Console.Out);
            // Uses the name and port that the assembly note gives for the sample host; it is
            // created before the try so the finally can dispose it.
            var host = new ZyanComponentHost("Sample", 1234);
            try
            {
                host.RegisterComponent<IServer, Server>();
                Console.SetOut(output);
                // The action sets host to null after disposing it, so the finally block does not
                // dispose it a second time.
                Console.SetIn(new Enters(stopAt, () => { host.Dispose(); host = null; }));
                // Runs the entry point of the assembly that defines IServer; its Console.ReadLine
                // calls are answered by Enters.
                typeof(IServer).Assembly.EntryPoint.Invoke(null, null);
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
                // Disposes the host only if the Enter action has not already done so, including
                // when the entry point throws.
                host?.Dispose();
            }
            // Drops empty lines and the "TestMethod called." lines that the summary counts as the
            // server's, leaving the client's prompts and events.
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Where(line => line != "TestMethod called.").ToArray();
        }

        [Fact]
        public void SampleClientGetsTheEventsOfLaterCalls()
        {
            // With stopAt 0 the host stays up, so both later calls get a server event.
            Assert.Equal(new[]
            {
                "Press enter to call TestMethod again.",
                "Event from server!",
                "Press enter to call TestMethod for the last time.",
                "Event from server!",
                "Press enter to exit.",
            }, RunSampleClient(0));
        }

        [Fact]
        public void SampleClientReportsTheLostServerAndCarriesOn()
        {
            // The host is disposed on the second Enter, so the call after lines[2] fails, and the
            // client prints an error and then its exit prompt.
            var lines = RunSampleClient(2);
            Assert.Equal("Press enter to call TestMethod for the last time.", lines[2]);
            Assert.StartsWith("Unhandled communication error: ", lines[3]);
            Assert.Equal("Press enter to exit.", lines[4]);
        }

        private static Process Start(string exe)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // Runs the named executable from the test output folder under mono, with that folder
            // as the working directory and stdin and stdout redirected.
            return Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, exe) + "\"")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
        }

        private static void ReadUntil(Process process, string expected)
        {
            string line;
            // Reads whole lines and matches by prefix, skipping earlier lines; a null line means
            // the process closed its output.
            while ((line = process.StandardOutput.ReadLine()) != null)
                if (line.StartsWith(expected))
                    return;
            // Fails the test when output ends without the expected line.
            throw new Xunit.Sdk.XunitException("'" + expected + "' not seen.");
        }

        [Fact]
        public void EchoClientGetsTheMessageBackFromTheServer()
        {
            var server = Start("ZyanTest.Server.exe");
            Process client = null;
            try
            {
                // The client starts only after the server has printed a line starting with "Server
                // l".
                ReadUntil(server, "Server l");
                client = Start("ZyanTest.Client.exe");
                ReadUntil(client, "Bitte Nachricht");
                client.StandardInput.WriteLine("Hallo Welt");
                ReadUntil(client, "Nachricht vom Server: Hallo Welt");
                // An empty line lets the client finish; each process gets up to 10 seconds to
                // exit.
                client.StandardInput.WriteLine();
                Assert.True(client.WaitForExit(10000));
                server.StandardInput.WriteLine();
                Assert.True(server.WaitForExit(10000));
            }
            finally
            {
                // Kills whatever is still running, so a failed step leaves no server or client
                // behind; client is still null if the server line never appeared.
                foreach (var process in new[] { client, server }.Where(p => p != null && !p.HasExited))
                    process.Kill();
            }
        }
    }
}
