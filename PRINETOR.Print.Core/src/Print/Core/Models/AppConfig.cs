using System;
using PRINETOR.Freight.Model.Printing;

namespace PRINETOR.Print.Core.Models
{
    /// <summary>
    /// The agent's config file, read and written as JSON by Settings. A new config gets its own
    /// UId; a config read from the file keeps the one stored there.
    /// </summary>
    public class AppConfig
    {
        public Guid UId { get; set; } = Guid.NewGuid();
        public string AuthToken { get; set; }
        public PrintAgent Agent { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool StartWhenWindowsStarts { get; set; }
        public bool StartMinimised { get; set; }
        public bool HasProxy { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }
        public string ProxyDomain { get; set; }
        public string PrintTimeInterval { get; set; }
    }
}
