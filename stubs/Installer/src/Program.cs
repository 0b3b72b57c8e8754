// STAND-IN for the agent's installer, which the stand-in print server hands out as the update:
// it only records that it ran, with its arguments, in a file beside itself, and ends.
using System;
using System.IO;
using System.Reflection;

namespace InstallerStub
{
    static class Program
    {
        static void Main(string[] args)
        {
            File.WriteAllText(Assembly.GetExecutingAssembly().Location + ".ran", string.Join(" ", args));
        }
    }
}
