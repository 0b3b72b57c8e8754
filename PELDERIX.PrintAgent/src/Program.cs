using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using PRINETOR.Print.Core;
using PRINETOR.Print.Core.Helpers;
using PRINETOR.Freight.Model.App;
using PRINETOR.Freight.Model.Printing;

namespace PELDERIX.PrintAgent
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string[] args = Environment.GetCommandLineArgs();
            if (args != null && !args.Contains("/silent"))
            {
                if (CheckForUpdates())
                    return; //we are updating so no point running the app
            }

            try
            {
                //copy config file which is required by launched app
                if (!File.Exists(Settings.AppFolder + "\\BranoTecApp.exe.config"))
                    File.Copy(Settings.AppFolder + "\\BranoTec.exe.config", Settings.AppFolder + "\\BranoTecApp.exe.config", true);
                Process.Start(Path.Combine(Settings.AppFolder, "BranoTecApp.exe"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public static string CurrentFolder
        {
            get
            {
                return new DirectoryInfo(Assembly.GetExecutingAssembly().Location.Substring(0,
                    Assembly.GetExecutingAssembly().Location.LastIndexOf("\\"))).FullName;
            }
        }

        private static bool CheckForUpdates()
        {
            try
            {
                Trace.Listeners.Add(new AgentTraceListener(Settings.TempFolder + "\\TraceLog-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt"));
                Trace.WriteLine("Checking for updates");

                //check if print agent is running
                if (IsAlreadyRunning())
                {
                    Trace.WriteLine("Update check aborted as already running");
                    return false;
                }


                //init the app settings
                Settings.Init();

                UpdateInfo updateInfo = Settings.Proxy.Get_VersionInfo();

                Trace.WriteLine("Latest releaes version: " + updateInfo.Version);
                Trace.WriteLine("Current version: " + Settings.Version);

                //If the current version is lower the update is available
                Version vNewVersion = new Version(updateInfo.Version);
                if (vNewVersion.CompareTo(Settings.AppVersion) == 1)
                {
                    //ask the user if they want to update
                    if (MessageBox.Show("An update to the Print Agent is available. Please take a moment to apply the update.", "Update available", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        try
                        {
                            //download the installer
                            byte[] by = Settings.Proxy.DownloadFile(updateInfo.InstallerPath);                            

                            //put in temp folder with version number
                            string exeFile = Settings.TempFolder + "\\PrintAgent_" + updateInfo.Version + ".exe";
                            if (File.Exists(exeFile))
                                File.Delete(exeFile);
                            File.WriteAllBytes(exeFile, by);

                            //run installer
                            InstallNewVersion(exeFile);

                            return true;
                        }
                        catch (Exception ex)
                        {
                            Trace.Write(ex);
                            
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Check if a new version of the PrintAgent is available
        /// </summary>
        private static bool CheckForUpdatesV2()
        {
            try
            {
                Trace.Listeners.Add(new AgentTraceListener(Settings.TempFolder + "\\TraceLog-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt"));
                Trace.WriteLine("Checking for updates");

                //check if print agent is running
                if (IsAlreadyRunning())
                {
                    Trace.WriteLine("Update check aborted as already running");
                    return false;
                }


                //init the app settings
                Settings.Init();

                PrintAgentVersion updateInfo = Settings.Proxy.Get_PrintAgentVersion();

                Trace.WriteLine("Latest releaes version: " + updateInfo.NewVersion);
                Trace.WriteLine("Current version: " + Settings.Version);

                //If the current version is lower the update is available
                Version vNewVersion = new Version(updateInfo.NewVersion);
                if (vNewVersion.CompareTo(Settings.AppVersion) == 1)
                {
                    //ask the user if they want to update
                    if (MessageBox.Show("An update to the Print Agent is available. Please take a moment to apply the update.", "Update available", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        try
                        {
                            //download the exe file
                            byte[] by = Settings.Proxy.DownloadFile(updateInfo.InstallerPath);

                            //put in temp folder with version number
                            string exeFile = Settings.TempFolder + "\\PrintAgent_" + updateInfo.NewVersion + ".exe";
                            if (File.Exists(exeFile))
                                File.Delete(exeFile);
                            File.WriteAllBytes(exeFile, by);

                            //run exe
                            InstallNewVersion(exeFile);

                            return true;
                        }
                        catch (Exception ex)
                        {
                            Trace.Write(ex);

                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        private static bool IsAlreadyRunning()
        {
            return Process.GetProcessesByName("BranoTecApp").Length > 0;
        }

        /// <summary>
        /// Launch the installer
        /// </summary>
        private static void InstallNewVersion(string exeFile)
        {
            try
            {
                Trace.WriteLine("Starting update process");
                Process.Start(new ProcessStartInfo(exeFile, "/verysilent /tasks:\"desktopicon\""));
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Failed installing new version of Print Agent");
                Trace.WriteLine(ex.Message);
                // No update is running, so the caller goes on to start the agent.
                throw;
            }
        }
    }
}
