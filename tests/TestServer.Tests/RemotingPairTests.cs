/*
 * Starts TestServer.exe and TestClient.exe as child processes under mono and steps them through
 * their console prompts, asserting on the lines they print. ReadUntil consumes each process's
 * output in order, so expected strings must be listed in the order that process prints them. The
 * client gets the argument 500, and the server later reports a wait of 00:00:00.5000000 before it
 * raises the event.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace TestServer.Tests
{
    public class RemotingPairTests
    {
        private static Process Start(string exe, string args)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // UseShellExecute must be false for the redirections; the quotes keep a path with
            // spaces a single argument.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, exe) + "\" " + args)
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            return Process.Start(info);
        }

        private static string ReadUntil(Process process, string expected, StringWriter log)
        {
            // The deadline is checked before each read.
            var deadline = DateTime.Now.AddSeconds(30);
            string line;
            while (DateTime.Now < deadline && (line = process.StandardOutput.ReadLine()) != null)
            {
                log.WriteLine(line);
                if (line.Contains(expected))
                    return line;
            }
            // Reached on timeout or when output ends; the message carries every line logged so far
            // plus the process's error output.
            throw new Xunit.Sdk.XunitException("'" + expected + "' not seen in:\n" + log + process.StandardError.ReadToEnd());
        }

        [Fact]
        public void ClientGetsTheAnswerAndTheEventBackFromTheServer()
        {
            var serverLog = new StringWriter();
            var clientLog = new StringWriter();
            using (var server = Start("TestServer.exe", ""))
            {
                try
                {
                    ReadUntil(server, "Press Enter to close server.", serverLog);
                    using (var client = Start("TestClient.exe", "500"))
                    {
                        ReadUntil(client, "Press Enter to start client.", clientLog);
                        // Answers the client's start prompt.
                        client.StandardInput.WriteLine();
                        ReadUntil(client, "42", clientLog);
                        ReadUntil(client, "Finished... Press Enter to close.", clientLog);
                        ReadUntil(client, "TestEvent Fired!", clientLog);
                        // Server lines are read after the client's, which works because unread
                        // output stays buffered in the pipe.
                        ReadUntil(server, "Waiting to trigger event in 00:00:00.5000000", serverLog);
                        // The client must stay until the event call has returned to the server.
                        ReadUntil(server, "Triggered...", serverLog);
                        // Second ENTER closes the client, whose exit must come within 10 s.
                        client.StandardInput.WriteLine();
                        Assert.True(client.WaitForExit(10000));
                    }
                }
                finally
                {
                    // Runs even after a failed assertion: ENTER asks the server to close, and Kill
                    // follows if it has not exited within 10 s.
                    if (!server.HasExited)
                        server.StandardInput.WriteLine();
                    if (!server.WaitForExit(10000))
                        server.Kill();
                }
            }
        }
    }
}
