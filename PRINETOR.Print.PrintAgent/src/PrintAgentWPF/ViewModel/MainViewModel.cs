/*
 * Holds two bindable view models. MainViewModel carries the connection state, a nested
 * SiteViewModel and two request events. SiteViewModel reuses MainViewModel's static helper to
 * raise its own change notices. Both setters raise PropertyChanged on every assignment, even when
 * the value does not change.
 */
using System;
using System.ComponentModel;

namespace PRINETOR.Print.PrintAgentWPF.ViewModel
{
    /// <summary>
    /// State of the main window: the hub connection's state and the site panel, and the restart
    /// and shutdown requests it raises. It holds no WPF type, so HostManager loads without WPF.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        private string connectionState;

        public string ConnectionState
        {
            get { return connectionState; }
            set
            {
                connectionState = value;
                // Passes the event's current delegate to the shared helper, which skips the call
                // when there is no subscriber.
                OnPropertyChanged(PropertyChanged, this, "ConnectionState");
            }
        }

        /// <summary>
        /// Each instance starts with its own SiteViewModel. Assigning Site raises no
        /// PropertyChanged.
        /// </summary>
        public SiteViewModel Site { get; set; } = new SiteViewModel();

        public event EventHandler OnRestartRequested;
        public event EventHandler OnShutdownRequested;
        public event PropertyChangedEventHandler PropertyChanged;

        public void RequestRestart()
        {
            // With no subscriber, the request does nothing.
            if (OnRestartRequested != null) OnRestartRequested(this, EventArgs.Empty);
        }

        public void RequestShutdown()
        {
            if (OnShutdownRequested != null) OnShutdownRequested(this, EventArgs.Empty);
        }

        /// <summary>
        /// Internal so that SiteViewModel can share it. The caller reads the delegate once, so a
        /// handler removed after that still gets this call.
        /// </summary>
        internal static void OnPropertyChanged(PropertyChangedEventHandler handler, object sender, string name)
        {
            if (handler != null) handler(sender, new PropertyChangedEventArgs(name));
        }
    }

    public class SiteViewModel : INotifyPropertyChanged
    {
        private bool reconnectVisible;

        public bool ReconnectVisible
        {
            get { return reconnectVisible; }
            set
            {
                reconnectVisible = value;
                MainViewModel.OnPropertyChanged(PropertyChanged, this, "ReconnectVisible");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
