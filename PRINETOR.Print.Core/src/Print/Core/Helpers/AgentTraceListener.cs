using System;
using System.Diagnostics;
using System.IO;

namespace PRINETOR.Print.Core.Helpers
{
    /// <summary>
    /// Appends each trace message, with its time, to one file.
    /// </summary>
    public class AgentTraceListener : TraceListener
    {
        private static readonly object _lock = new object();
        private readonly string fileName;

        public AgentTraceListener(string fileName)
        {
            this.fileName = fileName;
        }

        public override void Write(string message)
        {
            WriteLine(message);
        }

        public override void WriteLine(string message)
        {
            lock (_lock)
            {
                File.AppendAllText(fileName, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{Environment.NewLine}");
            }
        }

        /// <summary>
        /// Deletes the trace files in the temp folder not written to for a week.
        /// </summary>
        public static void PurgeOldFiles()
        {
            foreach (var file in new DirectoryInfo(Settings.TempFolder).GetFiles("TraceLog-*.txt"))
            {
                if (file.LastWriteTime < DateTime.Now.AddDays(-7)) file.Delete();
            }
        }
    }
}
