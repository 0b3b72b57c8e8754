/*
 * Holds the agent's local configuration, loaded by Init from a JSON file into one AppConfig and
 * exposed field by field through static properties. Alongside it are the shared ServerProxy, the
 * in-memory event log and derived values such as folders, versions and the web proxy. Init must
 * run first: most properties dereference _config or its Agent and throw until it is set. Changes
 * stay in memory until SaveChanges writes the file, while SaveChanges_Site pushes the agent to the
 * server instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using PRINETOR.Print.Core.Helpers;
using PRINETOR.Print.Core.Models;
using PRINETOR.Print.Model;
using Newtonsoft.Json.Linq;
using PRINETOR.Freight.Model.Printing;
using System.IO;
using System.Collections.Concurrent;
using PRINETOR.Print.Core.Proxy;
using System.Net;

namespace PRINETOR.Print.Core
{
    public static class Settings
    {
        /// <summary>
        /// Null until Init runs; Agent and PrintTimeInterval return null then, and the other config
        /// properties throw.
        /// </summary>
        private static AppConfig _config = null;
        /// <summary>
        /// Nothing in this class dequeues, so each WriteEvent adds to the list that listeners
        /// receive.
        /// </summary>
        private static ConcurrentQueue<EventMessage> eventMessages = new ConcurrentQueue<EventMessage>();
        private static string tmpfolder;
        /// <summary>
        /// Sent with the hub "activate" call alongside the agent's id.
        /// </summary>
        public static Guid UId => _config.UId;


        public static string AuthToken
        {
            get

            {
                return _config.AuthToken;
            }
            set
            {
                _config.AuthToken = value;
            }
        }


        public static int CurrentSiteId
        {
            get
            {
                // Returns 0 without an agent, which also makes IsRegistered false; the setter
                // needs an agent and throws without one.
                if (_config.Agent == null) return 0;
                return _config.Agent.SiteId;
            }
            set
            {
                _config.Agent.SiteId = value;
            }
        }

        public static PrintAgent Agent
        {
            get
            {
                return _config?.Agent;
            }
            set
            {
                _config.Agent = value;
            }
        }

        public static string CurrentSiteName
        {
            get
            {
                // Reads and writes the agent's AgentName.
                return _config.Agent.AgentName;
            }
            set
            {
                _config.Agent.AgentName = value;
            }
        }

        public static string UserName
        {
            get
            {
                return _config.Username;
            }
            set
            {
                _config.Username = value;
            }
        }

        public static string Password
        {
            get
            {
                return _config.Password;
            }
            set
            {
                _config.Password = value;
            }
        }

        public static bool StartWhenWindowsStarts
        {
            get
            {
                return _config.StartWhenWindowsStarts;
            }
            set
            {
                _config.StartWhenWindowsStarts = value;
            }
        }

        public static bool StartMinimised
        {
            get { return _config.StartMinimised; }
            set { _config.StartMinimised = value; }
        }

        /// <summary>
        /// load from file, if it does not exist then create it.
        /// </summary>
        public static void Init()
        {
            try
            {
                // Cleared first so a repeated Init does not keep the previous config once the file
                // is gone.
                _config = null;
                if (File.Exists(FileHelper.ConfigFilePath))
                {
                    // A missing, empty, "null" or unreadable file leaves _config null, which is
                    // replaced by a default AppConfig below.
                    try { _config = JsonConvert.DeserializeObject<AppConfig>(File.ReadAllText(FileHelper.ConfigFilePath)); }
                    catch (JsonException ex) { System.Diagnostics.Trace.Write(ex); }
                }
                if (_config == null)
                {
                    _config = new AppConfig();
                }
                // Built with the saved token, which is whatever a fresh AppConfig holds when there
                // was no file.
                Proxy = new ServerProxy(_config.AuthToken);
                // The returned host is discarded here.
                Proxy.FindAvailableHost();
                System.Diagnostics.Trace.Write($"Proxy initialised");
                // Only an agent with a site and a token asks the server for its current agent
                // config.
                if (IsRegistered)
                {
                    try
                    {
                        var agent = Proxy.Get_AgentConfig();
                        if (agent != null) _config.Agent = agent;
                    }
                    catch (WebException webex)
                    {
                        // An unauthorized answer swaps the whole config for a default one and
                        // rebuilds the proxy with its token, so IsRegistered turns false. The file
                        // is untouched until SaveChanges, and any other WebException keeps the
                        // saved agent.
                        if (webex.Message.ToLowerInvariant().Contains("unauthorized"))
                        {

                            _config = new AppConfig();
                            Proxy = new ServerProxy(_config.AuthToken);
                            System.Diagnostics.Trace.Write($"Proxy initialised");
                        }
                    }
                }
                // The saved flag is replaced by whether the startup shortcut exists.
                _config.StartWhenWindowsStarts = File.Exists(StartUpShortcut);
            }
            catch (Exception ex)
            {
                // Depending on where it stopped, a failure here can leave _config and Proxy set or
                // unset.
                Console.Error.WriteLine("========ERROR==========");
                Console.WriteLine(ex.Message);
                System.Diagnostics.Trace.Write("Proxy Init failed");
                System.Diagnostics.Trace.Write(ex);
            }
        }

        public static void SaveChanges()
        {
            try
            {
                // Serialized through a JObject so that ToString writes indented JSON.
                var jObj = JObject.Parse(JsonConvert.SerializeObject(_config));
                File.WriteAllText(FileHelper.ConfigFilePath, jObj.ToString());
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("========ERROR==========");
                Console.WriteLine(ex.Message);
                System.Diagnostics.Trace.Write(ex);
            }
        }
        public static void SaveChanges_Site()
        {
            try
            {

                // Sends the agent, site and printers included, to the server; the local file is
                // not written.
                Proxy.Update_Agent(_config.Agent);

            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("========ERROR==========");
                Console.WriteLine(ex.Message);
                System.Diagnostics.Trace.Write(ex);
            }
        }

        public static bool IsRegistered
        {
            get
            {
                // True only when config, agent, a SiteId above 0 and a non-empty token are all
                // present.
                if (_config != null && _config.Agent != null && _config.Agent.SiteId > 0 && !string.IsNullOrEmpty(_config.AuthToken))
                    return true;
                else
                    return false;
            }
        }

        public static bool HasProxy
        {
            get
            {
                return _config.HasProxy;
            }
            set
            {
                _config.HasProxy = value;
            }
        }

        public static string ProxyServer
        {
            get
            {
                return _config.ProxyServer;
            }
            set
            {
                _config.ProxyServer = value;
            }
        }
        public static string ProxyPort
        {
            get
            {
                return _config.ProxyPort;
            }
            set
            {
                _config.ProxyPort = value;
            }
        }
        public static string ProxyUsername
        {
            get
            {
                return _config.ProxyUsername;
            }
            set
            {
                _config.ProxyUsername = value;
            }
        }
        public static string ProxyPassword
        {
            get
            {
                return _config.ProxyPassword;
            }
            set
            {
                _config.ProxyPassword = value;
            }
        }
        public static string ProxyDomain
        {
            get
            {
                return _config.ProxyDomain;
            }
            set
            {
                _config.ProxyDomain = value;
            }
        }

        public static string PrintTimeInterval
        {
            get
            {
                return _config?.PrintTimeInterval;
            }
            set
            {
                _config.PrintTimeInterval = value;
            }
        }


        public static void WriteEvent(string message)
        {
            // Stamped with local time; listeners then get a snapshot list of every message so far,
            // raised on the caller's thread.
            eventMessages.Enqueue(new EventMessage { EventDT = DateTime.Now, Message = message });
            EventLogsChanging(eventMessages.ToList());
        }

        public static event EventLogsHandler EventLogsChanged;
        private static void EventLogsChanging(List<EventMessage> list)
        {
            if (EventLogsChanged != null) EventLogsChanged(list);
        }

        public static ConnectionStateEnum ConnectionState { get; set; }
        public static string MachineName => Environment.MachineName;

        public static ServerProxy Proxy { get; set; }

        /// <summary>
        /// A fixed shortcut file in the current user's Startup folder; Init reads its existence as
        /// StartWhenWindowsStarts.
        /// </summary>
        public static string StartUpShortcut => Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\OmniParcel Print Agent.lnk";

        public static List<PrintAgentPrinter> Printers
        {
            // Throws when there is no agent.
            get { return _config.Agent.Printers; }
            set { _config.Agent.Printers = value; }
        }

        public static void RefreshPrinters()
        {
            var agent = Proxy.Get_AgentConfig();
            // Replaces the whole agent, printers included, with the server's copy, when it sends one.
            if (agent != null) _config.Agent = agent;
        }

        public static string TempFolder
        {
            get
            {
                // Computed once, creating the data folder when it is missing, then cached for
                // later calls.
                if (!string.IsNullOrEmpty(tmpfolder)) return tmpfolder;
                var dir = new DirectoryInfo(FileHelper.DataFolder);
                if (!dir.Exists) dir.Create();
                tmpfolder = dir.FullName;
                return tmpfolder;
            }
        }

        public static string AppFolder
        {
            get
            {
                // Cuts the executing assembly's path at its last separator, "/" under Mono and "\"
                // otherwise.
                if (RuntimeHelper.IsMono) return new DirectoryInfo(Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf("/"))).FullName;
                else return new DirectoryInfo(Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf("\\"))).FullName;
            }

        }

        /// <summary>
        ///Unlink from account
        /// </summary>
        public static void Unlink()
        {
            try
            {
                // A non-empty reply is treated as error text: it is shown and the config file is
                // kept.
                var res = Proxy.Post_DeregisterAgent();
                if (!string.IsNullOrEmpty(res))
                {
                    MessageBox.Show(res, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only the file is removed; the in-memory config stays as it was until the next
                // Init.
                File.Delete(FileHelper.ConfigFilePath);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write(ex);
            }
        }

        public static string Version => Assembly.GetEntryAssembly().GetName().Version.ToString();

        public static Version AppVersion => Assembly.GetEntryAssembly().GetName().Version;

        public static WebProxy WebProxy
        {
            get
            {
                try
                {
                    // Builds a new WebProxy on each call; returns null when no proxy is set or the
                    // server is empty, and PrintConnection then leaves the connection's proxy
                    // unset.
                    if (HasProxy && !string.IsNullOrEmpty(ProxyServer))
                    {
                        // The port is appended after a colon only when one is given.
                        var addr = ProxyServer + (!string.IsNullOrEmpty(ProxyPort) ? ":" + ProxyPort : "");
                        return new WebProxy() { Address = new Uri(addr), Credentials = new NetworkCredential(ProxyUsername, ProxyPassword, ProxyDomain) };
                    }
                }
                catch (Exception ex)
                {
                    // A value Uri cannot parse ends up here, and the getter returns null.
                    System.Diagnostics.Trace.Write(ex);
                }
                return null;
            }
        }
    }
}
