using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using PRINETOR.Print.Core.Helpers;
using PRINETOR.Print.Core.Proxy;
using PrintServerStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace PrintAgent.Tests
{
    /// <summary>
    /// What the tests share: a data folder of their own (the agent's config and trace files), a
    /// stand-in print server per test, the agent's config file, and answering a message box.
    /// </summary>
    internal static class TestEnvironment
    {
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "printagent-tests-" + Process.GetCurrentProcess().Id);

        [ModuleInitializer]
        internal static void Init()
        {
            // Mono takes the per-user application-data folder from XDG_DATA_HOME.
            Directory.CreateDirectory(DataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            // The test host has no entry assembly, which Settings.Version reads: running this
            // assembly's empty Main makes it the entry assembly.
            if (Assembly.GetEntryAssembly() == null) AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestEnvironment).Assembly.Location);
        }

        public static void Main()
        {
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A stand-in server seeded from its data file, which ApiPath.BasePath points at.</summary>
        public static StubServer StartServer()
        {
            var server = new StubServer($"http://127.0.0.1:{FreePort()}/", Path.Combine(Folder, "data.json"));
            server.Start();
            ApiPath.BasePath = server.BaseUrl;
            return server;
        }

        public const string ConfigUId = "0c8f3e2a-1d4b-4f6e-9a7c-3b2d1e0f9a8b";

        public static void WriteConfig(string token, int siteId, string printTimeInterval = null)
        {
            File.WriteAllText(FileHelper.ConfigFilePath, "{ \"UId\": \"" + ConfigUId + "\", \"AuthToken\": " + (token == null ? "null" : "\"" + token + "\"") +
                ", \"PrintTimeInterval\": \"" + printTimeInterval + "\"" +
                ", \"Agent\": { \"Id\": 7, \"UId\": \"5b0c6b52-9a37-4a52-9d8e-2f1f6f0c7a11\", \"SiteId\": " + siteId + ", \"AgentName\": \"Old name\" } }");
        }

        /// <summary>
        /// Presses a key in the window with this title, once it has had time to show its buttons,
        /// until the dialog is answered; false when it was not within 30 s.
        /// </summary>
        public static bool AnswerDialog(string title, string key, Func<bool> answered)
        {
            var seen = false;
            for (var i = 0; i < 60 && !answered(); i++)
            {
                var window = Run("xdotool", $"search --name \"^{title}$\"").Split('\n')[0].Trim();
                if (seen && window.Length > 0) Run("xdotool", $"windowfocus --sync {window} key {key}");
                seen = window.Length > 0;
                Thread.Sleep(500);
            }
            return answered();
        }

        public static string Run(string file, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Trim();
            }
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until) return false;
                Thread.Sleep(100);
            }
            return true;
        }
    }
}
