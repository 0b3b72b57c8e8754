/*
 * Drives Settings against a new stub server for each test. WriteConfig or a deleted file sets the
 * starting state, and Settings.Init loads it, refreshing a registered agent from the server. The
 * server's State holds what the agent sent, so each save can be checked at the other end.
 * PrintManagerTests checks that PrintQueued returns, rather than looping, when jobs fail or the
 * server cannot be reached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PRINETOR.Print.Core;
using PRINETOR.Freight.Model;
using PRINETOR.Freight.Model.Printing;
using PRINETOR.Print.Core.Helpers;
using PRINETOR.Print.Model;
using PrintServerStub;
using Xunit;

namespace PrintAgent.Tests
{
    public class SettingsTests : IDisposable
    {
        private readonly StubServer server = TestEnvironment.StartServer();

        public void Dispose() => server.Stop();

        [Fact]
        public void WithoutAConfigFileTheAgentIsUnregisteredAndSavedValuesReadBack()
        {
            // With no file, Init starts unregistered, with no agent and site 0, and a UId that the
            // reload below shows is kept.
            File.Delete(FileHelper.ConfigFilePath);
            Settings.Init();
            Assert.False(Settings.IsRegistered);
            Assert.Null(Settings.Agent);
            Assert.Equal(0, Settings.CurrentSiteId);

            var uid = Settings.UId;
            Settings.AuthToken = "abc";
            Settings.StartMinimised = true;
            Settings.PrintTimeInterval = "12";
            Settings.SaveChanges();
            // Saved as indented JSON, so each top-level key starts a new line with a two-space
            // indent.
            Assert.Contains(Environment.NewLine + "  \"AuthToken\": \"abc\"", File.ReadAllText(FileHelper.ConfigFilePath));

            Settings.Init();
            // The same UId after reloading shows it is read from the file, not made again.
            Assert.Equal(uid, Settings.UId);
            Assert.Equal("abc", Settings.AuthToken);
            Assert.True(Settings.StartMinimised);
            Assert.Equal("12", Settings.PrintTimeInterval);
        }

        [Fact]
        public void ARegisteredAgentIsRefreshedFromTheServer()
        {
            TestEnvironment.WriteConfig("stub-token", 3);
            Settings.Init();
            Assert.True(Settings.IsRegistered);
            // The name comes from the server and replaces "Old name" from the config. The two
            // printers come from the server as well.
            Assert.Equal("Dispatch bench", Settings.CurrentSiteName);
            Assert.Equal(2, Settings.Printers.Count);
        }

        [Fact]
        public void AnUnknownTokenLeavesTheAgentUnregistered()
        {
            TestEnvironment.WriteConfig("wrong-token", 3);
            Settings.Init();
            Assert.False(Settings.IsRegistered);
            // A token the server rejects is cleared, not kept for the next start.
            Assert.Null(Settings.AuthToken);
        }

        [Fact]
        public void SiteChangesGoToTheServerAndPrintersComeBack()
        {
            TestEnvironment.WriteConfig("stub-token", 3);
            Settings.Init();
            // A name with macrons checks that non-ASCII text reaches the server intact.
            Settings.CurrentSiteName = "Returns desk Ōtāhuhu";
            Settings.Printers.RemoveAt(1);
            Settings.SaveChanges_Site();
            Assert.Equal("Returns desk Ōtāhuhu", server.State.Agent.AgentName);
            Assert.Single(server.State.Agent.Printers);

            server.State.Agent.Printers.Add(new PRINETOR.Freight.Model.Printing.PrintAgentPrinter { Id = 13, PrinterPath = "Other" });
            Settings.RefreshPrinters();
            // RefreshPrinters replaces the local list with the server's: 11 is kept from the save
            // and 13 added.
            Assert.Equal(new[] { 11, 13 }, Settings.Printers.ConvertAll(p => p.Id));
        }

        [Fact]
        public void UnlinkDeletesTheConfigOnlyWhenTheServerAgrees()
        {
            TestEnvironment.WriteConfig("stub-token", 3);
            Settings.Init();
            Settings.Unlink();
            Assert.False(File.Exists(FileHelper.ConfigFilePath));
            // The server moves the agent to site 0 when it agrees to the unlink.
            Assert.Equal(0, server.State.Agent.SiteId);

            // The server now answers with its error text, which is shown, and the file stays.
            TestEnvironment.WriteConfig("stub-token", 3);
            // Run on another task because the error message box blocks Unlink. AnswerDialog
            // presses Return in the "Error" window until the task completes.
            var unlink = Task.Run(() => Settings.Unlink());
            Assert.True(TestEnvironment.AnswerDialog("Error", "Return", () => unlink.IsCompleted));
            Assert.True(File.Exists(FileHelper.ConfigFilePath));
        }

        [Fact]
        public void EventsReachSubscribersAndTheProxyFollowsItsSettings()
        {
            TestEnvironment.WriteConfig("stub-token", 3);
            Settings.Init();
            int count = 0;
            string last = null;
            // The handler gets the whole list, which may hold earlier events, so the count is
            // checked as at least two.
            EventLogsHandler handler = list => { count = list.Count; last = list[list.Count - 1].Message; };
            Settings.EventLogsChanged += handler;
            Settings.WriteEvent("first");
            Settings.WriteEvent("second");
            Settings.EventLogsChanged -= handler;
            Assert.Equal("second", last);
            Assert.True(count >= 2);

            // No proxy until HasProxy is set. The address is then built from ProxyServer and
            // ProxyPort.
            Assert.Null(Settings.WebProxy);
            Settings.HasProxy = true;
            Settings.ProxyServer = "http://proxy.local";
            Settings.ProxyPort = "3128";
            Settings.ProxyUsername = "jo";
            Assert.Equal(new Uri("http://proxy.local:3128"), Settings.WebProxy.Address);
            Assert.Equal("jo", ((System.Net.NetworkCredential)Settings.WebProxy.Credentials).UserName);
        }
    }
}

namespace PrintAgent.Tests
{
    public class PrintManagerTests : IDisposable
    {
        private readonly StubServer server = TestEnvironment.StartServer();

        public void Dispose() => server.Stop();

        [Fact]
        public void JobsThatFailAreNotPostedCompletedAndPrintingEnds()
        {
            // The server hands a job out again for as long as it is not completed.
            server.State.MaxAccessCount = int.MaxValue;
            // No program here prints a PDF by the shell's printto verb.
            server.State.Agent.Printers.Add(new PrintAgentPrinter { Id = 13, PrinterPath = "StubLabel", LabelTypeId = (int)LabelTypeEnum.PDF });
            // A short binary document as the PDF part, so the job for printer 13 has something to
            // print and fails at printing.
            server.State.Parts[(int)LabelTypeEnum.PDF] = new List<PrintItem> { new PrintItem { BinaryDocument = new byte[] { 37, 80, 68, 70 } } };
            TestEnvironment.WriteConfig("stub-token", 3);
            Settings.Init();
            // One job fails on printer 13. The other is for printer 99, which the agent does not
            // have.
            server.QueueJob(13);
            server.QueueJob(99);

            // Since the server would hand both jobs out forever, returning within 15 s shows
            // PrintQueued stops after failures rather than fetching them again.
            Assert.True(Task.Run(() => new PrintManager().PrintQueued()).Wait(15000));
            Assert.Empty(server.Report.Completed);
        }

        [Fact]
        public void PrintingEndsWhenTheServerCannotBeAsked()
        {
            TestEnvironment.WriteConfig("stub-token", 3);
            // Nothing listens on a free port, so every request fails. The next test's StartServer
            // points the base path back at a live server.
            PRINETOR.Print.Core.Proxy.ApiPath.BasePath = $"http://127.0.0.1:{TestEnvironment.FreePort()}/";
            Settings.Init();
            Assert.True(Task.Run(() => new PrintManager().PrintQueued()).Wait(15000));
        }
    }
}
