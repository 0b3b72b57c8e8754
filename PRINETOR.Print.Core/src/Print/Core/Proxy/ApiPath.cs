/*
 * Holds the server endpoint paths as public static strings, used together with BasePath, which
 * comes from the "WebService_LIVE" app setting when the type is first used.
 */
using PRINETOR.Freight.Model.Printing;
using PRINETOR.Print.Model;

namespace PRINETOR.Print.Core.Proxy
{
    public class ApiPath
    {
        /// <summary>
        /// Read once at type initialization; a missing key leaves it null.
        /// </summary>
        public static string BasePath = System.Configuration.ConfigurationManager.AppSettings["WebService_LIVE"];
        /// <summary>
        /// Unlike the other paths, this one carries the api/ segment itself.
        /// </summary>
        public static string Ping = "api/printserverconfig/ping";
        public static string Authenticate = "printserverconfig/authenticate";
        public static string AgentConfig = "printserverconfig/agentconfig";
        public static string SaveAgent = "printserverconfig/saveagent";
        public static string Sites = "printserverconfig/sites";
        public static string SavePrinter = "printserverconfig/saveprinter";
        public static string DeletePrinter = "printserverconfig/deleteprinter";
        public static string DeregisterAgent = "printserverconfig/deregisteragent";

        /// <summary>
        /// Job queue endpoints; the ones with {0} and {1} are format templates taking the job id
        /// and the label type id.
        /// </summary>
        public static string PendingPrintJobs = "printserverqueueservice/pendingprintjobs";
        public static string PendingPrintJobsView = "printserverqueueservice/pendingprintjobsview";
        public static string PrintJobDetails = "printserverqueueservice/jobdetails?id={0}&labeltypeid={1}";
        public static string PrintJobCompleted = "printserverqueueservice/jobcompleted?id={0}";

        public static string SendLogFiles = "printserverconfig/logfile";
        /// <summary>
        /// A format template whose single value fills ts.
        /// </summary>
        public static string CurrentVersion = "printserverconfig/currentversion?ts={0}";
        public static string PrintAgentLog = "printserverconfig/log";
        public static string PrinterLabelType = "printserverconfig/printerlabeltype";

        public static string PrintAgentVersions = "printserverconfig/printagentversions";

        public static string PrintSystems = "printserverconfig/printsystems";

    }
}
