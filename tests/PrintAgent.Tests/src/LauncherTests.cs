/*
 * Runs the launcher as a separate Mono process, the way a user starts it. Each test copies the
 * launcher, the agent and their libraries into a fresh folder and writes a launcher config whose
 * WebService_LIVE points at a new stub server. XDG_DATA_HOME sends the trace log and any
 * downloaded installer into dataFolder. The tests differ in the version the server reports and in
 * how the update dialog is answered. The results are read from the files left behind.
 */
using System;
using System.Diagnostics;
using System.IO;
using PrintServerStub;
using Xunit;

namespace PrintAgent.Tests
{
    /// <summary>
    /// The launcher run as a user runs it, from a copy of its folder whose config points at the
    /// stand-in server, with a data folder of its own.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own server.
        /// </summary>
        private readonly StubServer server = TestEnvironment.StartServer();
        private readonly string folder = Path.Combine(TestEnvironment.DataHome, "launcher-" + Guid.NewGuid().ToString("N"));
        private readonly string dataFolder;

        public LauncherTests()
        {
            Directory.CreateDirectory(folder);
            foreach (var file in new[] { "BranoTec.exe", "BranoTecApp.exe", "PRINETOR.Print.Core.dll", "PRINETOR.Freight.Model.dll", "Newtonsoft.Json.dll", "Microsoft.AspNet.SignalR.Client.dll" })
                File.Copy(Path.Combine(TestEnvironment.Folder, file), Path.Combine(folder, file));
            File.WriteAllText(Path.Combine(folder, "BranoTec.exe.config"),
                $"<configuration><appSettings><add key=\"WebService_LIVE\" value=\"{server.BaseUrl}\" /></appSettings></configuration>");
            // Mono maps the per-user application-data folder to XDG_DATA_HOME, so the launcher's
            // data folder ends up under this path.
            dataFolder = Path.Combine(folder, "data", "PRINETOR", "PrintAgent");
        }

        public void Dispose() => server.Stop();

        private Process StartLauncher(string arguments = "")
        {
            var info = new ProcessStartInfo("mono", "BranoTec.exe " + arguments) { UseShellExecute = false, WorkingDirectory = folder };
            // Makes Mono ignore differences in path case and separators, so Windows-style paths
            // used by the launcher still resolve.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(folder, "data");
            return Process.Start(info);
        }

        private string TraceLog => File.ReadAllText(Path.Combine(dataFolder, "TraceLog-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt"));

        [Fact]
        public void ANewerVersionIsDownloadedAndStartedWhenTheUserAgrees()
        {
            server.State.CurrentVersion = "2.0.1.0";
            var launcher = StartLauncher();
            // Return accepts the update dialog. AnswerDialog keeps trying until the launcher has
            // exited.
            Assert.True(TestEnvironment.AnswerDialog("Update available", "Return", () => launcher.HasExited));

            var installer = Path.Combine(dataFolder, "PrintAgent_2.0.1.0.exe");
            Assert.Equal(File.ReadAllBytes(Path.Combine(TestEnvironment.Folder, "Installer.exe")), File.ReadAllBytes(installer));
            // The downloaded program writes the arguments it got to a .ran file. It is a separate
            // process, so the test waits for the file.
            Assert.True(TestEnvironment.WaitFor(() => File.Exists(installer + ".ran")));
            Assert.Equal("/verysilent /tasks:desktopicon", File.ReadAllText(installer + ".ran"));
            // The launcher ends for the update instead of starting the agent.
            Assert.False(File.Exists(Path.Combine(folder, "BranoTecApp.exe.config")));
            Assert.Contains("Latest releaes version: 2.0.1.0", TraceLog);
        }

        [Fact]
        public void AnUpdateTheUserCancelsIsNotDownloadedAndTheAgentStarts()
        {
            server.State.CurrentVersion = "2.0.1.0";
            var launcher = StartLauncher();
            // Escape cancels the dialog, so nothing is downloaded.
            Assert.True(TestEnvironment.AnswerDialog("Update available", "Escape", () => launcher.HasExited));

            Assert.False(File.Exists(Path.Combine(dataFolder, "PrintAgent_2.0.1.0.exe")));
            // The agent's config appearing next to it marks that the launcher went on to start the
            // agent.
            Assert.True(File.Exists(Path.Combine(folder, "BranoTecApp.exe.config")));
        }

        [Fact]
        public void TheSameVersionDownloadsNothingAndStartsTheAgentWithTheLauncherConfig()
        {
            var launcher = StartLauncher();
            // No dialog is expected here, so the launcher must exit on its own within 30 s.
            Assert.True(launcher.WaitForExit(30000));

            Assert.Empty(Directory.GetFiles(dataFolder, "PrintAgent_*"));
            // The agent's config is a copy of the launcher's, so both point at the same server.
            Assert.Equal(File.ReadAllText(Path.Combine(folder, "BranoTec.exe.config")), File.ReadAllText(Path.Combine(folder, "BranoTecApp.exe.config")));
            Assert.Contains("Current version: 1.0.0.0", TraceLog);
        }
    }
}
