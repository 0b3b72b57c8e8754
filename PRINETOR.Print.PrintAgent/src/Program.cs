/*
 * Entry point that writes trace output to a daily log file, deletes old log files, and runs the
 * tray application when SingleInstance.Start permits it. Any exception outside the inner run is
 * shown, traced, and followed by an application restart.
 */
using System;
using System.Windows.Forms;
using PRINETOR.Print.MutexManager;
using PRINETOR.Print.Core;
using PRINETOR.Print.Core.Helpers;
using System.Diagnostics;

namespace PRINETOR.Print.PrintAgent
{
    static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
        [STAThread]
        static void Main(string[] args)
		{
            try
            {
                // One log file per day, named TraceLog- followed by today's date in yyyy-MM-dd
                // format, in the temp folder.
                var myListnerFileName = Settings.TempFolder + "\\TraceLog-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
                Trace.Listeners.Add(new AgentTraceListener(myListnerFileName));
                Trace.Write("Application Started");

                try
                {
                    // Errors while deleting old logs are ignored, so log cleanup cannot stop
                    // startup.
                    AgentTraceListener.PurgeOldFiles();
                }
                catch { }

                // When Start returns false, Main returns without showing any UI.
                if(SingleInstance.Start())
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    try
                    {
                        // Blocks until the context calls ExitThread.
                        Application.Run(new CustomApplicationContext());
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.StackTrace, "Program Terminated Unexpectedly", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Reached after a normal exit and also after the error message above.
                    SingleInstance.Stop();
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                Trace.Write(ex);
                Application.Restart();
            }
        }
	}
}
