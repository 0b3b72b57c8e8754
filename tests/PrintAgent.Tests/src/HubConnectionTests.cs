/*
 * Shares one running agent across every test here, because xUnit builds the IClassFixture once for
 * the class. The fixture starts the printer process on port 9100, writes a registered config,
 * subscribes to the event log and to status changes, and starts the SignalR connection through
 * HostManager. Each test then drives the stub server (queuing jobs, broadcasting, stopping it) and
 * polls with WaitFor, since the agent reacts on its own threads and timers. The constructor points
 * the agent back at the fixture's server before each test, because one test repoints it at servers
 * of its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PRINETOR.Print.Core;
using PRINETOR.Print.Core.Proxy;
using PRINETOR.Print.PrintAgent;
using PRINETOR.Print.PrintAgentWPF.ViewModel;
using PrintServerStub;
using Xunit;

namespace PrintAgent.Tests
{
    /// <summary>
    /// The agent's connection as HostManager keeps it, against the stand-in server, printing to
    /// the CUPS queue StubLabel whose device is the stand-in printer started here.
    /// </summary>
    public class HubConnectionTests : IClassFixture<HubConnectionTests.RunningAgent>
    {
        /// <summary>
        /// Built before the first test of the class and disposed after the last, so its state
        /// carries over between tests.
        /// </summary>
        public class RunningAgent : IDisposable
        {
            public readonly StubServer Server = TestEnvironment.StartServer();
            public readonly string PrintedFolder = Path.Combine(TestEnvironment.DataHome, "printed");
            /// <summary>
            /// The two lists are locked on both the writing and the reading side, because the
            /// handlers may fire off the test thread.
            /// </summary>
            public readonly List<bool> StatusChanges = new List<bool>();
            public readonly List<string> Events = new List<string>();
            public readonly string StateAtStart;
            internal readonly HostManager Host;
            private readonly Process printer;

            public RunningAgent()
            {
                // Port 9100 is where the StubLabel queue's device sends its jobs, and each job
                // lands as a .prn file in PrintedFolder.
                printer = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(TestEnvironment.Folder, "Printer.exe")}\" \"{PrintedFolder}\" 9100") { UseShellExecute = false });
                TestEnvironment.WriteConfig("stub-token", 3, "1");
                Settings.Init();
                // Only the newest message is kept, read as the last item of the list the event
                // passes, so the handler expects that list to be non-empty.
                Settings.EventLogsChanged += list => { lock (Events) Events.Add(list[list.Count - 1].Message); };
                Host = new HostManager(null) { MainViewModel = new MainViewModel() };
                Host.StatusChanging += online => { lock (StatusChanges) StatusChanges.Add(online); };
                Host.StartSignalR();
                // Captured right after StartSignalR returns, so a "Connected" value here shows the
                // first connection was made before the call came back.
                StateAtStart = Host.MainViewModel.ConnectionState;
            }

            // The server and the agent's connection stay up: the agent's reconnect timer cannot
            // be stopped, and against a live connection it only checks in.
            public void Dispose() => printer.Kill();
        }

        private readonly RunningAgent agent;

        public HubConnectionTests(RunningAgent agent)
        {
            this.agent = agent;
            // Reset for each test, since the rebuild test and other test classes in the process
            // change the base URL and overwrite the shared config file.
            ApiPath.BasePath = agent.Server.BaseUrl;
            TestEnvironment.WriteConfig("stub-token", 3, "1");
            Settings.Init();
        }

        [Fact]
        public void ARegisteredAgentConnectsActivatesAndChecksIn()
        {
            Assert.True(TestEnvironment.WaitFor(() => agent.Server.Report.CheckIns.Count > 0));
            Assert.Equal("Connected", PrintConnection.CurrentConnectionState);
            // The first connection's state reached the view model.
            Assert.Equal("Connected", agent.StateAtStart);
            var activation = agent.Server.Report.Activations.First();
            // The activation arguments arrive as JSON tokens. ToObject<object> turns the integer
            // into a long, hence 7L: the agent id and UId from the written config, then the site
            // name twice.
            Assert.Equal(new object[] { 7L, TestEnvironment.ConfigUId, "Dispatch bench", "Dispatch bench" }, activation.Select(a => a.ToObject<object>()).ToArray());
            Assert.Equal(7, (int)agent.Server.Report.CheckIns.First()[0]);
        }

        [Fact]
        public void ABroadcastReachesTheEventLog()
        {
            Assert.True(TestEnvironment.WaitFor(() => PrintConnection.CurrentConnectionState == "Connected"));
            new System.Net.WebClient().UploadString(agent.Server.BaseUrl + "stub/broadcast?message=Hello%20agents", "");
            Assert.True(TestEnvironment.WaitFor(() => { lock (agent.Events) return agent.Events.Contains("Broadcast - >Hello agents"); }));
        }

        [Fact]
        public void QueuedRawAndPngJobsReachThePrinterAndArePostedCompleted()
        {
            // The argument is a printer id: 11 and 12 are the agent's two printers, and QueueJob
            // returns the new job's id.
            var raw = agent.Server.QueueJob(11);
            var png = agent.Server.QueueJob(12);

            Assert.True(TestEnvironment.WaitFor(() => agent.Server.Report.Completed.Contains(raw) && agent.Server.Report.Completed.Contains(png), 40));
            Assert.True(TestEnvironment.WaitFor(() => Directory.GetFiles(agent.PrintedFolder, "*.prn").Length >= 2));
            var printed = Directory.GetFiles(agent.PrintedFolder, "*.prn").Select(File.ReadAllText).ToList();
            // Parts is keyed by label type id. The first part under key 3 must reach the printer
            // unchanged. The other job is only checked to arrive as PostScript.
            Assert.Contains(agent.Server.State.Parts[3][0].RawDocument, printed);
            Assert.Contains(printed, p => p.StartsWith("%!PS"));
            lock (agent.Events) Assert.Contains($"Printed {raw} - Parts:1", agent.Events);
        }

        [Fact]
        public void AJobForAnotherAgentsPrinterIsNotPostedCompleted()
        {
            var job = agent.Server.QueueJob(99);
            var queued = agent.Server.State.Jobs.Single(j => j.Id == job);

            // The job is the server's own record, so AccessCount rises live. Reaching the maximum
            // means the agent was handed the job every time it could be and never completed it.
            Assert.True(TestEnvironment.WaitFor(() => queued.AccessCount == agent.Server.State.MaxAccessCount));
            lock (agent.Events) Assert.Contains($"Error printing : STUB{job}", agent.Events);
            Assert.DoesNotContain(job, agent.Server.Report.Completed);
        }

        [Fact]
        public void TheTimerReconnectsADroppedConnectionAndTheStateReachesTheViewModel()
        {
            Assert.True(TestEnvironment.WaitFor(() => PrintConnection.CurrentConnectionState == "Connected"));
            // Cleared so that only the changes caused by the Disconnect below are counted.
            lock (agent.StatusChanges) agent.StatusChanges.Clear();
            var changed = new List<string>();
            agent.Host.MainViewModel.PropertyChanged += (sender, e) => { lock (changed) changed.Add(e.PropertyName); };

            PrintConnection.Disconnect();

            // Disconnected and Connecting are both offline; Connected is online.
            Assert.True(TestEnvironment.WaitFor(() => { lock (agent.StatusChanges) return agent.StatusChanges.LastOrDefault(); }));
            // Exactly three entries: the two offline states, then online, with no extra change
            // between them.
            lock (agent.StatusChanges) Assert.Equal(new[] { false, false, true }, agent.StatusChanges);
            Assert.Equal("Connected", PrintConnection.CurrentConnectionState);
            Assert.Equal("Connected", agent.Host.MainViewModel.ConnectionState);
            // The reconnect control is hidden again once the state is back to Connected.
            Assert.False(agent.Host.MainViewModel.Site.ReconnectVisible);
            lock (changed) Assert.Contains("ConnectionState", changed);
        }

        [Fact]
        public void AConnectionRebuiltWhileReconnectingIsStoppedSoPrintRequestsComeOnce()
        {
            // Both servers use this same address, so the agent reconnects to the same URL
            // whichever server is up.
            var url = $"http://127.0.0.1:{TestEnvironment.FreePort()}/";
            var first = new StubServer(url, Path.Combine(TestEnvironment.Folder, "data.json"));
            StubServer second = null;
            first.Start();
            ApiPath.BasePath = url;
            try
            {
                Settings.Init();
                // Reconnect(true) builds a connection to the new base path at once, as the next
                // assertion relies on.
                PrintConnection.Reconnect(true);
                Assert.Equal("Connected", PrintConnection.CurrentConnectionState);

                // The connection goes on reconnecting while the timer finds no host to rebuild it on.
                first.Stop();
                Assert.True(TestEnvironment.WaitFor(() => PrintConnection.CurrentConnectionState == "Disconnected"));
                second = new StubServer(url, Path.Combine(TestEnvironment.Folder, "data.json"));
                second.Start();
                Assert.True(TestEnvironment.WaitFor(() => PrintConnection.CurrentConnectionState == "Connected"));
                // Time for the old connection to come back too, were it still running.
                System.Threading.Thread.Sleep(5000);

                int before;
                lock (agent.Events) before = agent.Events.Count;
                // The event count taken before this job limits the check to events it caused. A
                // second "Print() invoked" line would mean the old connection still delivers print
                // requests.
                var job = second.QueueJob(11);
                Assert.True(TestEnvironment.WaitFor(() => second.Report.Completed.Contains(job)));
                // Gives a duplicate request time to arrive before counting.
                System.Threading.Thread.Sleep(2000);
                lock (agent.Events) Assert.Single(agent.Events.Skip(before), e => e == $"Print() invoked -job {job}");
            }
            finally
            {
                // second is null when the test failed before it was made. The rest points the
                // agent back at the fixture's server so later tests find it connected there.
                second?.Stop();
                ApiPath.BasePath = agent.Server.BaseUrl;
                Settings.Init();
                PrintConnection.Reconnect(true);
            }
        }
    }
}
