using System;

namespace PRINETOR.Print.PrintAgentWPF.ViewModel
{
    /// <summary>
    /// State of the main window: the hub connection's state and the site panel, and the restart
    /// and shutdown requests it raises. It holds no WPF type, so HostManager loads without WPF.
    /// </summary>
    public class MainViewModel
    {
        public string ConnectionState { get; set; }

        public SiteViewModel Site { get; set; } = new SiteViewModel();

        public event EventHandler OnRestartRequested;
        public event EventHandler OnShutdownRequested;
    }

    public class SiteViewModel
    {
        public bool ReconnectVisible { get; set; }
    }
}
