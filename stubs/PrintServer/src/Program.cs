// STAND-IN: starts the stand-in print server of StubServer.cs until Enter or the process ends.
using System;
using System.IO;
using System.Threading;

namespace PrintServerStub
{
    static class Program
    {
        static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5599/";
            var data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            var server = new StubServer(url, data);
            server.Start();
            Console.WriteLine("Stand-in print server on " + url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
