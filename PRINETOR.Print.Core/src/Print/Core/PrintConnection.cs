/*
 * Keeps one SignalR connection to the print hub in static fields shared by every caller, and turns
 * hub traffic into the StatusChanging and PrintRequestReceived events. Reconnect is the entry
 * point. Under a lock it drops any connection that is not Connected and calls Connect. Connect
 * finds a host through Settings.Proxy, wires logging handlers, starts the connection
 * synchronously, sends "activate" and subscribes to "broadcast" and "print". After a connect,
 * Reconnect sends a check-in, and a faulted check-in calls Reconnect(true) to rebuild from
 * scratch.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using PRINETOR.Print.Model;

namespace PRINETOR.Print.Core
{
    public static class PrintConnection
    {
        /// <summary>
        /// Null until Connect finds a host, and set back to null whenever Reconnect rebuilds;
        /// CurrentConnectionState reports Disconnected while it is null.
        /// </summary>
        private static HubConnection hubConnection;
        /// <summary>
        /// Proxy for "PrintHub" on hubConnection; the null-conditional calls below skip all hub
        /// work while it is null.
        /// </summary>
        private static IHubProxy printHubProxy;
        private static readonly object reconnectLock = new object();

        private static void Connect()
        {
            try
            {
                // Cleared first so that when no host is found, Connect returns with the field null
                // and Reconnect returns false.
                hubConnection = null;
                var host = Settings.Proxy.FindAvailableHost();
                if (string.IsNullOrEmpty(host))
                    return;
                hubConnection = new HubConnection(host);
                // Set before Start so the transport goes through the configured web proxy; a null
                // WebProxy leaves the default in place.
                if (Settings.WebProxy != null) hubConnection.Proxy = Settings.WebProxy;
                printHubProxy = hubConnection?.CreateHubProxy("PrintHub");
                // Each handler swallows its own exceptions, so a failing log write cannot escape
                // into the connection's event raising.
                hubConnection.Received += (data) =>
                {
                    try
                    {
                        Console.WriteLine(data);
                        LogEvent(data);
                    }
                    catch { }
                };

                hubConnection.Reconnected += () =>
                {
                    try
                    {
                        Console.WriteLine($"[{DateTime.Now}]: Connection restablished");
                        LogEvent($"Connection restablished");
                    }
                    catch { }
                };

                hubConnection.StateChanged += (change) =>
                {
                    try
                    {
                        Console.WriteLine($"{change.OldState} => {change.NewState}");
                        LogEvent($"{change.OldState} => {change.NewState}");
                        // Forwarded so subscribers see each SignalR state transition as
                        // ConnectionStateEnum values.
                        OnStatusChanging(change.OldState, change.NewState);
                    }
                    catch { }
                };

                hubConnection.Error += error =>
                {
                    try
                    {
                        // Any failure in these writes, such as a null part of the error, lands in
                        // the empty catch below.
                        using (var signalRError = error.GetError())
                        {
                            System.Diagnostics.Trace.Write(signalRError.StatusCode.ToString());
                            System.Diagnostics.Trace.Write(signalRError.ResponseBody.ToString());
                            System.Diagnostics.Trace.Write(signalRError.Exception.Message);
                            LogEvent(signalRError.Exception.Message);
                        }
                    }
                    catch { }
                };

                hubConnection.ConnectionSlow += () =>
                {
                    try
                    {
                        LogEvent($"Slow connection detected.");
                    }
                    catch { }
                };
                hubConnection.Closed += () =>
                {
                    try { LogEvent($"connection closed"); }
                    catch { }
                };
                // Blocks until the start finishes; a failed start throws out of Wait into the
                // outer catch, leaving hubConnection set but not Connected, so Reconnect skips the
                // check-in.
                hubConnection.Start().Wait();
                // Not awaited: Connect returns while activation is still in flight, sending the
                // agent id, UId, agent name and CurrentSiteName in that order.
                printHubProxy?.Invoke("activate", new object[] { Settings.Agent.Id, Settings.UId, Settings.Agent.AgentName, Settings.CurrentSiteName }).ContinueWith(task =>
                {
                    if (task.IsCompleted)
                    {
                        LogEvent($"Activation completed");
                    }
                }, System.Threading.CancellationToken.None);

                printHubProxy?.On<string>("broadcast", task =>
                {
                    Console.WriteLine(task);
                    LogEvent($"Broadcast - >{task}");
                });
                // The payload is only logged; subscribers get a bare PrintRequestReceived and
                // fetch the jobs themselves.
                printHubProxy?.On<string>("print", task =>
                {
                    try
                    {
                        var msg = $"Print() invoked -{task}";
                        Console.WriteLine(msg);
                        LogEvent(msg);
                        OnPrintRequestReceived();
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.Write(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write(ex);
            }
        }

        /// <summary>
        /// Routes messages into the shared event log; a failure there is traced, never thrown, so
        /// handlers and continuations keep running.
        /// </summary>
        private static void LogEvent(string message)
        {
            try
            {
                Settings.WriteEvent(message);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write(ex);
            }
        }

        public static string CurrentConnectionState
        {
            get
            {
                // Before the first Connect, or after a failed host lookup, this reports
                // Disconnected instead of throwing.
                if (hubConnection == null) return ConnectionState.Disconnected.ToString();
                return hubConnection.State.ToString();
            }
        }

        /// <summary>
        /// Rebuilds the connection when forced or when it is not Connected, and checks in when it
        /// is connected. It then raises PrintRequestReceived after any attempt that produced a
        /// connection object.
        /// </summary>
        public static bool Reconnect(bool forceReconnect = false)
        {
            // One call at a time: the timer, a check-in that failed and the window all reconnect.
            lock (reconnectLock)
            {
                if (forceReconnect)
                {
                    hubConnection?.Stop();
                    hubConnection = null;
                }
                // A live connection is reused unless forceReconnect is set. Any other state is stopped
                // and rebuilt from scratch.
                if (hubConnection == null || hubConnection.State != ConnectionState.Connected)
                {
                    hubConnection?.Stop();
                    hubConnection = null;
                    printHubProxy = null;
                    Connect();
                }
                // No host was found, or looking one up threw.
                if (hubConnection == null) return false;
                if (hubConnection.State == ConnectionState.Connected)
                {
                    CheckIn();
                }
                // Raised even when the start failed, so listeners run a print pass after each
                // reconnect attempt that got this far.
                OnPrintRequestReceived();
                return ConnectionState.Connected != hubConnection.State;
            }
        }

        /// <summary>
        /// Fire-and-forget: the check-in result arrives later on a continuation.
        /// </summary>
        private static void CheckIn()
        {

            try
            {
                if (printHubProxy != null)
                {
                    printHubProxy.Invoke("checkin", new object[] { Settings.Agent.Id }).ContinueWith(task =>
                    {
                        if (task.IsCompleted)
                        {
                            // IsCompleted is also true for faulted tasks, so Status is what tells
                            // a failure apart.
                            if (task.Status == TaskStatus.Faulted)
                            {
                                LogEvent($"Check-in failed");
                                // Runs on the continuation's thread and waits on reconnectLock, so
                                // the rebuild starts only after any Reconnect in progress returns.
                                Reconnect(true);
                                return;
                            }
                            LogEvent($"Check-in");
                        }
                    }, System.Threading.CancellationToken.None);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write(ex);
            }
        }

        public static event StatusChangingHandler StatusChanging;

        /// <summary>
        /// Raises the <see cref="StatusChanging"/> event.
        /// </summary>
        private static void OnStatusChanging(ConnectionState oldState, ConnectionState newState)
        {
            // Cast by underlying value, so ConnectionStateEnum must keep the same numbers as
            // SignalR's ConnectionState.
            if (StatusChanging != null) StatusChanging((ConnectionStateEnum)oldState, (ConnectionStateEnum)newState);
        }

        public static event PrintRequestHandler PrintRequestReceived;

        /// <summary>
        /// Raises the <see cref="PrintRequestReceived"/> event.
        /// </summary>
        private static void OnPrintRequestReceived()
        {
            if (PrintRequestReceived != null) PrintRequestReceived();
        }
        /// <summary>
        /// Stops the connection
        /// </summary>
        public static void Disconnect()
        {
            // Stops without taking reconnectLock or clearing the field; the next Reconnect sees a
            // non-Connected state and rebuilds.
            hubConnection?.Stop();
        }


    }
}
