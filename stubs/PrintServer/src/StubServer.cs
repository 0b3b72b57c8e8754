// STAND-IN for the print server, which cannot be had here. A small HttpListener server for what the
// agent's ServerProxy calls under ApiPath.BasePath (checking the X-PRINETOR-Auth token, 401
// otherwise) and for enough of the ASP.NET SignalR 2 HTTP protocol (negotiate, long polling connect
// and poll, start, send, abort) for the SignalR .NET client to reach hub PrintHub. Its state is
// seeded from data.json. Its own calls: POST stub/queue?printerId=N queues a job and sends print to
// the connected agents; POST stub/broadcast?message=M sends them broadcast; GET stub/report lists
// the activations, check-ins and completed jobs seen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PRINETOR.Freight.Model.App;
using PRINETOR.Freight.Model.Printing;

namespace PrintServerStub
{
    public class StubState
    {
        public string Token { get; set; }
        public string CurrentVersion { get; set; }
        public string InstallerFile { get; set; }
        /// <summary>A pending job is handed out this many times, then left for a person to look at.</summary>
        public int MaxAccessCount { get; set; }
        public PrintAgent Agent { get; set; }
        public List<PrintQueue> Jobs { get; set; } = new List<PrintQueue>();
        /// <summary>Every job's parts, by label type id.</summary>
        public Dictionary<int, List<PrintItem>> Parts { get; set; }
    }

    public class StubReport
    {
        public List<JArray> Activations { get; } = new List<JArray>();
        public List<JArray> CheckIns { get; } = new List<JArray>();
        public List<int> Completed { get; } = new List<int>();
    }

    public class StubServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly object stateLock = new object();
        private readonly ConcurrentDictionary<string, HubClient> clients = new ConcurrentDictionary<string, HubClient>();
        private int messageId;

        public string BaseUrl { get; }
        public StubState State { get; }
        public StubReport Report { get; } = new StubReport();

        public StubServer(string baseUrl, string dataFile)
        {
            BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            State = JsonConvert.DeserializeObject<StubState>(File.ReadAllText(dataFile));
            listener.Prefixes.Add(BaseUrl);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch { return; }
                    new Thread(() => Handle(context)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            foreach (var client in clients.Values) client.Close();
            listener.Close();
        }

        /// <summary>Queues a job for the printer and tells the connected agents to print.</summary>
        public int QueueJob(int printerId)
        {
            int id;
            lock (stateLock)
            {
                id = State.Jobs.Count == 0 ? 1 : State.Jobs.Max(j => j.Id) + 1;
                State.Jobs.Add(new PrintQueue { Id = id, PrinterId = printerId, PrintAgentId = State.Agent.Id, ConsignmentId = id, ConsignmentNumber = "STUB" + id, CreatedDT = DateTime.Now });
            }
            SendToClients("print", "job " + id);
            return id;
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url);
                var path = context.Request.Url.AbsolutePath.TrimStart('/').ToLowerInvariant();
                if (path.StartsWith("signalr/")) HandleHub(context, path.Substring(8));
                else if (path.StartsWith("stub/")) HandleOwn(context, path.Substring(5));
                else HandleApi(context, path);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { Reply(context, 500, JsonConvert.SerializeObject(ex.Message)); } catch { }
            }
        }

        private void HandleApi(HttpListenerContext context, string path)
        {
            var request = context.Request;
            var query = request.QueryString;
            switch (path)
            {
                case "api/printserverconfig/ping":
                    Reply(context, 200, JsonConvert.SerializeObject(BaseUrl));
                    return;
                case "printserverconfig/currentversion":
                    Reply(context, 200, JsonConvert.SerializeObject(new UpdateInfo { Version = State.CurrentVersion, InstallerPath = BaseUrl + "installer" }));
                    return;
                case "printserverconfig/printagentversions":
                    Reply(context, 200, JsonConvert.SerializeObject(new PrintAgentVersion { Id = 1, NewVersion = State.CurrentVersion, InstallerPath = BaseUrl + "installer" }));
                    return;
                case "installer":
                    var bytes = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, State.InstallerFile));
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                    return;
            }
            if (request.Headers["X-PRINETOR-Auth"] != State.Token)
            {
                Reply(context, 401, JsonConvert.SerializeObject("Unauthorized"));
                return;
            }
            lock (stateLock)
            {
                switch (path)
                {
                    case "printserverconfig/agentconfig":
                        Reply(context, 200, JsonConvert.SerializeObject(State.Agent));
                        return;
                    case "printserverconfig/saveagent":
                        State.Agent = JsonConvert.DeserializeObject<PrintAgent>(ReadBody(request));
                        Reply(context, 200, "");
                        return;
                    case "printserverconfig/deregisteragent":
                        if (State.Agent.SiteId == 0)
                        {
                            Reply(context, 200, JsonConvert.SerializeObject("This agent is not linked to a site."));
                            return;
                        }
                        State.Agent.SiteId = 0;
                        Reply(context, 200, JsonConvert.SerializeObject(""));
                        return;
                    case "printserverqueueservice/pendingprintjobs":
                        var pending = State.Jobs.Where(j => j.PrintAgentId == State.Agent.Id && j.PrintedDT == null && j.AccessCount < State.MaxAccessCount).ToList();
                        pending.ForEach(j => j.AccessCount++);
                        Reply(context, 200, JsonConvert.SerializeObject(pending));
                        return;
                    case "printserverqueueservice/jobdetails":
                        var job = State.Jobs.Single(j => j.Id == int.Parse(query["id"]));
                        State.Parts.TryGetValue(int.Parse(query["labeltypeid"]), out var parts);
                        var items = (parts ?? new List<PrintItem>()).Select((p, i) => new PrintItem { Id = i + 1, PrinterId = job.PrinterId, IsRawDocument = p.IsRawDocument, RawDocument = p.RawDocument, BinaryDocument = p.BinaryDocument });
                        Reply(context, 200, JsonConvert.SerializeObject(items));
                        return;
                    case "printserverqueueservice/jobcompleted":
                        var done = State.Jobs.Single(j => j.Id == int.Parse(query["id"]));
                        done.PrintedDT = DateTime.Now;
                        Report.Completed.Add(done.Id);
                        Reply(context, 200, "");
                        return;
                }
            }
            Reply(context, 404, JsonConvert.SerializeObject("Not found"));
        }

        private void HandleOwn(HttpListenerContext context, string path)
        {
            if (path == "queue")
            {
                Reply(context, 200, QueueJob(int.Parse(context.Request.QueryString["printerId"])).ToString());
                return;
            }
            if (path == "broadcast")
            {
                SendToClients("broadcast", context.Request.QueryString["message"]);
                Reply(context, 200, "");
                return;
            }
            lock (stateLock) Reply(context, 200, JsonConvert.SerializeObject(Report, Formatting.Indented));
        }

        // SignalR 2 over HTTP: negotiate, then long polling (connect, poll/reconnect), start, send
        // for hub invocations, abort to end the connection.
        private void HandleHub(HttpListenerContext context, string verb)
        {
            var query = context.Request.QueryString;
            var token = query["connectionToken"];
            switch (verb)
            {
                case "negotiate":
                    var id = Guid.NewGuid().ToString();
                    // TryWebSockets is always false here, where a SignalR 2 server offers
                    // WebSockets when it can. KeepAliveTimeout is null, which tells the client
                    // that no keep-alives are sent.
                    Reply(context, 200, JsonConvert.SerializeObject(new
                    {
                        Url = "/signalr",
                        ConnectionToken = id,
                        ConnectionId = id,
                        KeepAliveTimeout = (double?)null,
                        DisconnectTimeout = 30.0,
                        ConnectionTimeout = 110.0,
                        TryWebSockets = false,
                        ProtocolVersion = query["clientProtocol"] ?? "1.5",
                        TransportConnectTimeout = 5.0,
                        LongPollDelay = 0.0
                    }));
                    return;
                case "connect":
                    // Only long polling is served. An ASP.NET SignalR 2 server also offers
                    // WebSockets, server-sent events and forever frame.
                    if (query["transport"] != "longPolling")
                    {
                        // Refused at once, so the client goes on to long polling without waiting.
                        Reply(context, 400, "Only longPolling is served");
                        return;
                    }
                    clients[token] = new HubClient();
                    Reply(context, 200, JsonConvert.SerializeObject(new { C = Cursor(), S = 1, M = new object[0] }));
                    return;
                case "poll":
                case "reconnect":
                    // Any connectionToken is accepted and gets a new queue if unknown, whereas a
                    // SignalR server rejects a token it did not issue. The token here is the plain
                    // connection id.
                    var client = clients.GetOrAdd(token, _ => new HubClient());
                    // A poll is held at most 20 seconds and may return no messages, while a
                    // SignalR server holds a long poll up to the ConnectionTimeout of 110 seconds
                    // announced in negotiate.
                    var messages = client.Take(TimeSpan.FromSeconds(20));
                    Reply(context, 200, JsonConvert.SerializeObject(new { C = Cursor(), M = messages }));
                    return;
                case "start":
                    Reply(context, 200, "{\"Response\":\"started\"}");
                    return;
                case "send":
                    var form = ReadBody(context.Request);
                    var data = form.Split('&').Select(p => p.Split(new[] { '=' }, 2)).First(p => p[0] == "data")[1];
                    var invocation = JObject.Parse(Uri.UnescapeDataString(data.Replace('+', ' ')));
                    Reply(context, 200, JsonConvert.SerializeObject(Invoke(invocation)));
                    return;
                case "abort":
                    if (token != null && clients.TryRemove(token, out var gone)) gone.Close();
                    Reply(context, 200, "");
                    return;
            }
            Reply(context, 404, "");
        }

        private object Invoke(JObject invocation)
        {
            var args = (JArray)invocation["A"];
            var callId = (string)invocation["I"];
            lock (stateLock)
            {
                // The hub name H of the invocation is ignored, and only activate and checkin are
                // known, both answering with no result. A SignalR server routes each call by hub
                // name.
                switch (((string)invocation["M"]).ToLowerInvariant())
                {
                    case "activate":
                        Report.Activations.Add(args);
                        return new { I = callId };
                    case "checkin":
                        Report.CheckIns.Add(args);
                        return new { I = callId };
                }
            }
            return new { I = callId, E = "Unknown hub method " + invocation["M"] };
        }

        private void SendToClients(string method, string argument)
        {
            foreach (var client in clients.Values) client.Add(new { H = "PrintHub", M = method, A = new object[] { argument } });
        }

        private string Cursor() => "s-" + Interlocked.Increment(ref messageId);

        private static string ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) return reader.ReadToEnd();
        }

        private static void Reply(HttpListenerContext context, int status, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The hub messages waiting for a connection's next poll.</summary>
        private class HubClient
        {
            private readonly BlockingCollection<object> messages = new BlockingCollection<object>();

            public void Add(object message)
            {
                if (!messages.IsAddingCompleted) messages.Add(message);
            }

            /// <summary>What is waiting, after waiting up to the timeout for the first one.</summary>
            public List<object> Take(TimeSpan timeout)
            {
                var taken = new List<object>();
                try
                {
                    if (messages.TryTake(out var first, timeout)) taken.Add(first);
                }
                catch (InvalidOperationException)
                {
                    return taken;
                }
                while (messages.TryTake(out var next)) taken.Add(next);
                return taken;
            }

            public void Close() => messages.CompleteAdding();
        }
    }
}
