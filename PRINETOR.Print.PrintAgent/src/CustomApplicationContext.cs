/*
 * Runs the print agent as a system-tray application, with an icon menu offering Open and Exit and
 * a WPF main window built on demand. The constructor loads settings, builds the tray icon, creates
 * a HostManager around it and, for a registered install, starts the print connection. The window
 * and its view model are created together and released together when the window closes, so each
 * reopening gets fresh ones. Exiting closes the window, disconnects the print connection unless it
 * is already "Disconnected", and hides the tray icon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using PRINETOR.Print.Core;
using PRINETOR.Print.Model;
using PRINETOR.Print.PrintAgent.Properties;
using PRINETOR.Print.PrintAgentWPF;
using PRINETOR.Print.PrintAgentWPF.ViewModel;

namespace PRINETOR.Print.PrintAgent
{
    public class CustomApplicationContext : ApplicationContext
    {
        private static readonly String IconFileName = "app.ico";
        private static readonly String DefaultTooltip = "IxvoVia Print Agent";
        /// <summary>
        /// Owns the connection timer, the print-request handling and the view model that is shared
        /// with the window.
        /// </summary>
        private readonly HostManager hostManager;

        /// <summary>
        /// Null whenever no window is open, which is how ShowMainForm decides between creating a
        /// window and activating it.
        /// </summary>
        System.Windows.Window mainWindow = null;

        /// <summary>
        /// Container that owns the tray icon, so disposing it in Dispose also disposes the icon.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private NotifyIcon notifyIcon;
        
        public CustomApplicationContext()
        {
            // Settings must be loaded first, because the icon fallback in InitializeContext reads
            // Settings.AppFolder and HostManager reads the registration flag.
            Settings.Init();
            InitializeContext();
            // The tray icon must already exist here, because it is passed into HostManager.
            hostManager = new HostManager(notifyIcon);
            hostManager.StatusChanging += new HostManager.StatusChangingHandler(hostManager_StatusChanging);

            if (hostManager.IsRegistered)
            {
                hostManager.StartSignalR();
            }

            // The window opens if start-minimised is off, if the install is unregistered, or if
            // the connection state is not "Connected" once StartSignalR's reconnect call has
            // returned. A registered install that is set to start minimised and is connected stays
            // in the tray only.
            if (!Settings.StartMinimised || !hostManager.IsRegistered ||
                PrintConnection.CurrentConnectionState != "Connected")
            {
                ShowMainForm();
            }
        }

        void hostManager_StatusChanging(bool isOnline)
        {
        }

        private void ShowMainForm()
        {
            try
            {
                // A second request while the window is open only brings it to the front, so one
                // window exists at a time.
                if (mainWindow == null)
                {
                    mainWindow = new MainWindow();
                    // The restart and shutdown handlers are attached only when the view model is
                    // created here. A view model that already exists is reused as it is.
                    if (hostManager.MainViewModel == null)
                    {
                        hostManager.MainViewModel = new MainViewModel();
                        hostManager.MainViewModel.OnRestartRequested += delegate
                                                                            {
                                                                                Application.Restart();
                                                                            };
                        hostManager.MainViewModel.OnShutdownRequested += delegate
                                                                             {
                                                                                 ExitThread();
                                                                             };
                    }
                    mainWindow.DataContext = hostManager.MainViewModel;
                    mainWindow.Closed += new EventHandler(mainWindow_Closed);
                    // Lets the WPF window receive keyboard input while the WinForms message loop
                    // is running.
                    ElementHost.EnableModelessKeyboardInterop(mainWindow);
                    mainWindow.Show();
                    // This call is required to ensure that the PrintConnection status bar is updated correctly
                    // when starting the application and the main window is set to display on startup.
                    try
                    {
                        PrintConnection.Reconnect(false);
                    }
                    catch
                    {
                        //nice to have it... not important
                    }
                }
                else
                {
                    mainWindow.Activate();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Sorry an unexpected error was encountered opening the main screen. " + e.Message,
                                  "Error encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Diagnostics.Trace.Write(new Exception("Failed to launch Main Window.", e));
            }
        }

        void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            ShowMainForm();
        }

        private void notifyIcon_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // NotifyIcon only opens its menu on a right click by default. Calling its
                // non-public ShowContextMenu through reflection makes a left click open the same
                // menu.
                var showContextMenu = typeof(NotifyIcon).GetMethod("ShowContextMenu",
                          System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                showContextMenu.Invoke(notifyIcon, null);
            }
        }

        private void mainWindow_Closed(object sender, System.EventArgs e)
        {
            // Both references are cleared, so the next ShowMainForm builds a new window and view
            // model, and HostManager's state handler skips UI updates in the meantime.
            mainWindow = null;
            hostManager.MainViewModel = null;

            // An unregistered agent has no background connection to keep alive, so closing its
            // window ends the application.
            if (!hostManager.IsRegistered)
            {
                ExitThread();
            }
        }

        private void InitializeContext()
        {
            components = new System.ComponentModel.Container();

            try
            {
                // The icon is taken from embedded resources first; if that throws, it is loaded
                // from app.ico in the application folder after the user is shown a message.
                notifyIcon = new NotifyIcon(components)
                {
                    ContextMenuStrip = new ContextMenuStrip(),
                    Icon = Resources.app_icon2,
                    Text = DefaultTooltip,
                    Visible = true
                };
            }
            catch
            {
                MessageBox.Show("failed to load resource.  " +  Settings.AppFolder + IconFileName );
                notifyIcon = new NotifyIcon(components)
                                 {
                                     ContextMenuStrip = new ContextMenuStrip(),
                                     Icon = new Icon(System.IO.Path.Combine(Settings.AppFolder, IconFileName)),
                                     Text = DefaultTooltip,
                                     Visible = true
                                 };
            }

            notifyIcon.DoubleClick += notifyIcon_DoubleClick;

            // Create the "Open" menu item for single click on system tray
            var openItem = new ToolStripMenuItem("Open");
            // The Open menu item and a double click both go to ShowMainForm.
            openItem.Click += notifyIcon_DoubleClick;
            notifyIcon.ContextMenuStrip.Items.Add(openItem);

            // Create the "Exit" menu item for single click on system tray
            var exitItem = new ToolStripMenuItem("Exit");
            exitItem.Click += new EventHandler(exit_Click);
            notifyIcon.ContextMenuStrip.Items.Add(exitItem);
        }

        void exit_Click(object sender, EventArgs e)
        {
            ExitThread();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the component container, which holds the tray icon.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
        }

        void exitItem_Click(object sender, EventArgs e)
        {
            ExitThread();
        }

        protected override void ExitThreadCore()
        {
            // Closing the window here raises mainWindow_Closed, which clears the window and
            // view-model references.
            if (mainWindow != null)
            {
                mainWindow.Close();
            }

            if (PrintConnection.CurrentConnectionState != "Disconnected")
            {
                PrintConnection.Disconnect();
            }
            // Hiding the icon before the message loop ends removes it from the tray at once.
            notifyIcon.Visible = false;
            base.ExitThreadCore();
        }
    }
}
