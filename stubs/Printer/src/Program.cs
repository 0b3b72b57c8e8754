// STAND-IN for a label printer, the device behind a CUPS queue with device socket://127.0.0.1:9100
// (CUPS stands for the Windows spooler here). It listens on 127.0.0.1 at the port given and saves
// each job it receives, as received, to a new file job-N.prn in the folder given.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PrinterStub
{
    static class Program
    {
        static void Main(string[] args)
        {
            var folder = Directory.CreateDirectory(args.Length > 0 ? args[0] : "printed").FullName;
            var port = args.Length > 1 ? int.Parse(args[1]) : 9100;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"Stand-in printer on 127.0.0.1:{port}, saving jobs to {folder}");
            var count = Directory.GetFiles(folder, "job-*.prn").Length;
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var file = Path.Combine(folder, $"job-{Interlocked.Increment(ref count)}.prn");
                    var part = file + ".part";
                    using (var output = File.Create(part)) stream.CopyTo(output);
                    File.Move(part, file);
                    Console.WriteLine("Saved " + file);
                }
            }
        }
    }
}
