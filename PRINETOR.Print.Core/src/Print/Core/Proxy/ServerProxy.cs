using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using PRINETOR.Freight.Model.App;
using PRINETOR.Freight.Model.Printing;
using PRINETOR.Print.Core.Helpers;

namespace PRINETOR.Print.Core.Proxy
{
    /// <summary>
    /// Calls the print server's API under ApiPath.BasePath, sending the agent's token with every
    /// request. Replies are JSON.
    /// </summary>
    public class ServerProxy
    {
        private readonly WebRequestHelper _helper;

        public ServerProxy(string token)
        {
            _helper = new WebRequestHelper(token);
        }

        private T Get<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(_helper.GetRequest(ApiPath.BasePath + path).Result);
        }

        private string Post(string path, object body)
        {
            return _helper.Post(ApiPath.BasePath + path, body == null ? null : JsonConvert.SerializeObject(body)).Result;
        }

        /// <summary>
        /// The host the hub is reached at, or null when the server does not answer.
        /// </summary>
        public string FindAvailableHost()
        {
            try
            {
                return Get<string>(ApiPath.Ping);
            }
            catch (Exception ex)
            {
                Trace.Write(ex);
                return null;
            }
        }

        public PrintAgent Get_AgentConfig() => Get<PrintAgent>(ApiPath.AgentConfig);

        public void Update_Agent(PrintAgent agent) => Post(ApiPath.SaveAgent, agent);

        /// <summary>
        /// The server's error text, empty when the agent was deregistered.
        /// </summary>
        public string Post_DeregisterAgent() => JsonConvert.DeserializeObject<string>(Post(ApiPath.DeregisterAgent, null)) ?? string.Empty;

        public List<PrintQueue> Get_PendingPrintJobs() => Get<List<PrintQueue>>(ApiPath.PendingPrintJobs);

        public List<PrintItem> Get_JobDetails(int id, int labelTypeId) => Get<List<PrintItem>>(string.Format(ApiPath.PrintJobDetails, id, labelTypeId));

        public void Post_PrintCompleted(int id) => Post(string.Format(ApiPath.PrintJobCompleted, id), null);

        public UpdateInfo Get_VersionInfo() => Get<UpdateInfo>(string.Format(ApiPath.CurrentVersion, DateTime.UtcNow.Ticks));

        public PrintAgentVersion Get_PrintAgentVersion() => Get<PrintAgentVersion>(ApiPath.PrintAgentVersions);

        public byte[] DownloadFile(string path) => _helper.GetBinary(path).File;
    }
}
