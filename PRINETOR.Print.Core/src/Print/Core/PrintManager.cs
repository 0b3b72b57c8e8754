/*
 * Drains the server's pending print jobs and sends each job's parts to its printer by kind: raw
 * strings go straight to the printer, PDFs go through the shell "printto" verb, and PDF_TO_PNG
 * parts go through PngPrinterHelper. A job is posted completed only after all its parts went out
 * without an exception, so a failed job stays pending on the server. A static lock serializes runs
 * across instances. Each run repeats the fetch until one of the stop rules in PrintQueued's
 * summary holds.
 */
using System;
using System.Drawing.Printing;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PRINETOR.Freight.Model.Printing;
using PrintQueue = PRINETOR.Freight.Model.Printing.PrintQueue;
using PRINETOR.Print.Core.Helpers;
using System.Linq;

namespace PRINETOR.Print.Core
{
    public class PrintManager
    {
        /// <summary>
        /// Static, so separate PrintManager instances still share it.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Keeps fetching until the server returns no pending jobs, none of a batch printed, or it
        /// cannot be asked. The lock is static, so all PrintManager instances print one batch at a time.
        /// </summary>
        public void PrintQueued()
        {

            lock (_lock)
            {
                while (true)
                {
                    try
                    {
                        var queues = Settings.Proxy.Get_PendingPrintJobs();
                        if (queues == null || queues.Count == 0) return;
                        PngPrinterHelper pngprinter = null;
                        var count = 0;
                        var printed = 0;
                        foreach (var item in queues)
                        {
                            if (count > queues.Count + 1) break;
                            try
                            {
                                // Single throws when no printer, or more than one, has the job's
                                // PrinterId; the job is then logged as an error and left pending.
                                var printer = Settings.Printers.Single(p => p.Id == item.PrinterId);
                                // Asks the server for the job's parts as they apply to this
                                // printer's label type.
                                var items = Settings.Proxy.Get_JobDetails(item.Id, printer.LabelTypeId);
                                foreach (var part in items)
                                {
                                    if (part.IsRawDocument)
                                    {
                                        RawPrinterHelper.SendStringToPrinter(printer.PrinterPath, part.RawDocument);
                                        // A fixed 800 ms pause after each raw part before the next
                                        // one is sent.
                                        Thread.Sleep(800);
                                    }
                                    else if (printer.LabelType == Freight.Model.LabelTypeEnum.PDF)
                                    {
                                        PrintPDF(part.BinaryDocument, printer.PrinterPath);
                                    }
                                    else if (printer.LabelType == Freight.Model.LabelTypeEnum.PDF_TO_PNG)
                                    {
                                        // Sized in inches from the printer's settings; because it
                                        // is set back to null after printing, each PNG part gets a
                                        // new helper.
                                        if (pngprinter == null) pngprinter = new PngPrinterHelper(printer.PrinterPath, printer.WidthInch, printer.HeightInch);

                                        pngprinter.Print(part.BinaryDocument);
                                        pngprinter = null;
                                    }
                                }
                                // Reached only when no part threw. A non-raw part whose printer
                                // label type is neither PDF nor PDF_TO_PNG matches no branch and
                                // is skipped, yet the job is still posted.
                                Settings.Proxy.Post_PrintCompleted(item.Id);
                                printed++;
                                Settings.WriteEvent($"Printed {item.ConsignmentId} - Parts:{items.Count}");
                            }
                            catch (Exception ex)
                            {
                                Trace.Write(ex);
                                Settings.WriteEvent($"Error printing : {item.ConsignmentNumber}");
                            }
                            count++;
                        }
                        // Jobs that failed come back at once: leave them for the next print request.
                        if (printed == 0) return;
                    }
                    catch (Exception ex)
                    {
                        Trace.Write(ex);
                        // The server could not be asked: end this run rather than ask again at once.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Prints PDF's via a file write side-effect
        /// </summary>
        private void PrintPDF(byte[] binary, string printer)
        {
            try
            {
                // Unique name of the form <TempFolder>\<guid>.pdf, so files from separate jobs do
                // not collide.
                var file = Settings.TempFolder + "\\" + Guid.NewGuid().ToString() + ".pdf";
                File.WriteAllBytes(file, binary);
                var info = new FileInfo(file);
                // The file is deleted even when printing throws; a delete failure is ignored so it
                // cannot hide the print error.
                try { SendToPrinter(info, printer); }
                finally { try { info.Delete(); } catch { } }
            }
            catch (Exception ex)
            {
                Trace.Write(ex);
                // The job is not posted completed when nothing was printed.
                throw;
            }
        }

        /// <summary>
        /// Printing is done by whatever application the shell registers for the "printto" verb on
        /// this file's type.
        /// </summary>
        private void SendToPrinter(FileInfo fi, string printer)
        {
            var info = new ProcessStartInfo();
            info.Verb = "printto";
            // Quotes inside the name are removed before it is wrapped in quotes, so a printer
            // named Lab"1 becomes "Lab1", and null becomes "".
            info.Arguments = "\"" + (printer ?? string.Empty).Replace("\"", string.Empty) + "\"";
            info.FileName = fi.FullName;
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;

            using (var p = new Process())
            {
                p.StartInfo = info;
                p.Start();

                p.WaitForInputIdle();
                // The fixed 2 s wait after input idle gives the handler time to send the document.
                // Its window is then closed, or the process is killed when there is no window to
                // close.
                Thread.Sleep(2000);
                if (false == p.CloseMainWindow()) p.Kill();
            }
        }
    }
}
