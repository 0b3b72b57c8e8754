/*
 * Sends the same encoded bytes down one of two paths, chosen afresh on each call. Under Mono they
 * are piped to the lp command. Otherwise they go through winspool as one RAW page of one spooler
 * job. On either path a failure comes back as an exception, not as a return value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace PRINETOR.Print.Core.Helpers
{
    /// <summary>
    /// Sends label text (EPL, ZPL) to a printer as it is, without a driver rendering it: through
    /// the Windows spooler, or under Mono as a raw job to the CUPS queue of that name.
    /// </summary>
    public static class RawPrinterHelper
    {
        /// <summary>
        /// The field order follows Win32 DOC_INFO_1, which level 1 of StartDocPrinter expects:
        /// document name, output file, then data type. Being a class, it is passed by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOCINFO
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        /// <summary>
        /// SetLastError on these imports lets the parameterless Win32Exception pick up the failing
        /// call's Win32 error code.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFO pDocInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        /// <summary>
        /// Throws when the printer cannot take the job, so the caller does not count it printed.
        /// </summary>
        public static void SendStringToPrinter(string printerName, string text)
        {
            // Null text prints as an empty job instead of throwing.
            var bytes = Encoding.Default.GetBytes(text ?? string.Empty);
            if (RuntimeHelper.IsMono)
            {
                SendToCups(printerName, bytes);
                return;
            }
            // Each stage that opens something has a finally that closes it, so the page, the
            // document and the printer handle are released in reverse order.
            if (!OpenPrinter(printerName, out var hPrinter, IntPtr.Zero)) throw new Win32Exception();
            try
            {
                // The RAW data type makes the spooler pass the bytes to the printer untouched. A
                // null pOutputFile sends the job to the device, not to a file.
                if (!StartDocPrinter(hPrinter, 1, new DOCINFO { pDocName = "Print Agent label", pDataType = "RAW" })) throw new Win32Exception();
                try
                {
                    if (!StartPagePrinter(hPrinter)) throw new Win32Exception();
                    var written = 0;
                    // The result is kept, not thrown on at once, so EndPagePrinter still runs. A
                    // short write, such as 120 of 200 bytes, also counts as a failure.
                    var ok = WritePrinter(hPrinter, bytes, bytes.Length, out written);
                    EndPagePrinter(hPrinter);
                    if (!ok || written != bytes.Length) throw new Win32Exception();
                }
                finally
                {
                    EndDocPrinter(hPrinter);
                }
            }
            finally
            {
                ClosePrinter(hPrinter);
            }
        }

        private static void SendToCups(string printerName, byte[] bytes)
        {
            // -d picks the CUPS destination and -o raw skips its filters. Double quotes are
            // removed from the name so it cannot end the quoted argument, so My"Printer becomes
            // MyPrinter.
            var info = new ProcessStartInfo("lp", "-d \"" + printerName.Replace("\"", string.Empty) + "\" -o raw")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var lp = Process.Start(info))
            {
                // Writing to the base stream sends the bytes without re-encoding them. Closing
                // stdin tells lp that the job data has ended.
                lp.StandardInput.BaseStream.Write(bytes, 0, bytes.Length);
                lp.StandardInput.Close();
                var error = lp.StandardError.ReadToEnd();
                lp.WaitForExit();
                // A nonzero exit code becomes an exception that carries the text lp wrote to
                // stderr.
                if (lp.ExitCode != 0) throw new InvalidOperationException("lp failed: " + error);
            }
        }
    }
}
