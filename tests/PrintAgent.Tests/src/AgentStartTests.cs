/*
 * Checks two start-up rules of the agent. SingleInstance lets only one holder in at a time and
 * frees the slot on Stop. PurgeOldFiles removes an aged trace log but keeps today's log and its
 * content.
 */
using System;
using System.IO;
using PRINETOR.Print.Core;
using PRINETOR.Print.Core.Helpers;
using PRINETOR.Print.MutexManager;
using Xunit;

namespace PrintAgent.Tests
{
    public class AgentStartTests
    {
        [Fact]
        public void ASecondInstanceIsRefusedWhileTheFirstRuns()
        {
            Assert.True(SingleInstance.Start());
            try
            {
                Assert.False(SingleInstance.Start());
            }
            finally
            {
                SingleInstance.Stop();
            }
            // Start succeeding again after Stop shows the earlier refusal came from the held
            // instance, not from a lasting failure.
            Assert.True(SingleInstance.Start());
            SingleInstance.Stop();
        }

        [Fact]
        public void OldTraceFilesArePurgedAndTodaysKept()
        {
            var today = Path.Combine(Settings.TempFolder, "TraceLog-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt");
            var old = Path.Combine(Settings.TempFolder, "TraceLog-2020-01-01.txt");
            new AgentTraceListener(today).WriteLine("Application Started");
            File.WriteAllText(old, "old");
            // Both the old name and a write time 30 days back mark this file as old.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-30));

            AgentTraceListener.PurgeOldFiles();

            Assert.False(File.Exists(old));
            Assert.Contains("Application Started", File.ReadAllText(today));
        }
    }
}
