/*
 * Keeps a registered agent's print connection alive and reacts to what it reports. When the
 * install is registered, a background worker starts a repeating timer that calls
 * PrintConnection.Reconnect at the configured interval. StartSignalR subscribes to the
 * connection's state and print-request events and then connects. State changes update the shared
 * MainViewModel when a window is open and are passed on to subscribers as an online or offline
 * flag. Print requests are handed to a new PrintManager.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows.Forms;
using PRINETOR.Print.Core;
using PRINETOR.Print.Model;
using PRINETOR.Print.PrintAgentWPF.ViewModel;

namespace PRINETOR.Print.PrintAgent
{
    class HostManager
    {
        public HostManager(NotifyIcon notifyIcon)
        {
            this.notifyIcon = notifyIcon;
            if (IsRegistered)
            {
                // The worker only creates and enables the timer and then returns. The timer keeps
                // firing on thread-pool threads afterwards.
                var checkConnection = new BackgroundWorker();
                checkConnection.DoWork += checkConnection_DoWork;
                checkConnection.RunWorkerAsync();
            }
        }

        private void checkConnection_DoWork(object sender, DoWorkEventArgs e)
        {
            var timer = new System.Timers.Timer();
            timer.Elapsed += OnCheckConnectionTimerEvent;

            if (String.IsNullOrWhiteSpace(Settings.PrintTimeInterval) || Settings.PrintTimeInterval == "0")
            {
                timer.Interval = 30000; //default timespan of 30sec for checking connection
            }
            else
            {
                timer.Interval = 1000*Convert.ToDouble(Settings.PrintTimeInterval);
            }
            
            timer.Enabled = true;
        }

        private void OnCheckConnectionTimerEvent(object source, ElapsedEventArgs e)
        {
            // Runs on a timer thread at each interval, not on the UI thread.
            PrintConnection.Reconnect(false);
        }

        public MainViewModel MainViewModel { get; set; }

        public bool IsRegistered
        {
            // Read fresh from Settings on every access, so a change in registration is seen by all
            // later checks.
            get { return Settings.IsRegistered; }
        }

        readonly NotifyIcon notifyIcon;

        internal void StartSignalR()
        {
            try
            {
                // Handlers are attached before the first Reconnect, so its state changes and print
                // request are seen here, and the timer's later reconnects reach them even if it throws.
                PrintConnection.StatusChanging += _printConnection_StatusChanging;
                PrintConnection.PrintRequestReceived += _printConnection_PrintRequestReceived;
                PrintConnection.Reconnect(false);
            }
            catch (Exception e)
            {
                // Failures are traced and not rethrown, so the constructor of
                // CustomApplicationContext carries on and may still open the main window.
                System.Diagnostics.Trace.Write(new Exception("Failed to start PrintConnect.Connect()", e));
            }
        }

        private void _printConnection_PrintRequestReceived()
        {
            try
            {
                // A new PrintManager is created for each request. Errors are traced so that they
                // do not escape into the code that raises the event.
                var printManager = new PrintManager();
                printManager.PrintQueued();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.Write(new Exception("Error encountered printing PrintManager.PrintQueued()", e));
            }
        }

        void _printConnection_StatusChanging(ConnectionStateEnum oldState, ConnectionStateEnum newState)
        {
            try
            {
                // The view model is null while no window is open; the state is then only passed to
                // subscribers.
                if (MainViewModel != null)
                {
                    MainViewModel.ConnectionState = newState.ToString();

                    if (MainViewModel.Site != null)
                    {
                        // The reconnect option is visible in every state except Connected.
                        MainViewModel.Site.ReconnectVisible = newState != ConnectionStateEnum.Connected;
                    }
                }

                if (newState == ConnectionStateEnum.Connected)
                {
                    OnStatusChanging(true);
                    // Settings are reloaded after every successful connection.
                    Settings.Init();
                }
                else
                {
                    OnStatusChanging(false);
                }
                Console.WriteLine("STATE CHANGE FROM {0} TO {1}", oldState, newState);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.Write(new Exception("PrintConnection state changed StatusChanging().", e));
            }
        }

        public delegate void StatusChangingHandler(bool isOnline);
        public event StatusChangingHandler StatusChanging;

        /// <summary>
        /// With no subscribers, the event is skipped, so nothing is raised.
        /// </summary>
        private void OnStatusChanging(bool isOnline)
        {
            if (StatusChanging != null)
                StatusChanging(isOnline);
        }
    }
}
