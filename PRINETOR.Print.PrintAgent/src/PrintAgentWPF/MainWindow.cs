/*
 * Builds the window's controls in code and binds the status text and Reconnect's visibility by
 * path to whatever DataContext is set later. Restart and Shut down go through the MainViewModel,
 * while Reconnect calls the static PrintConnection directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using PRINETOR.Print.Core;
using PRINETOR.Print.PrintAgentWPF.ViewModel;

namespace PRINETOR.Print.PrintAgentWPF
{
    /// <summary>
    /// The agent's main window; its DataContext is the MainViewModel. It shows the connection
    /// state in a status bar, a Reconnect button while the connection is down, and Restart and
    /// Shut down buttons.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow()
        {
            Title = "Print Agent";
            Width = 640;
            Height = 480;

            var state = new StatusBarItem();
            // Inside Window, ContentProperty is ContentControl's, which StatusBarItem shares, so
            // this binds the item's content, not the window's.
            state.SetBinding(ContentProperty, "ConnectionState");
            var statusBar = new StatusBar();
            statusBar.Items.Add(state);
            DockPanel.SetDock(statusBar, Dock.Bottom);

            var reconnect = new Button { Content = "Reconnect" };
            // The converter maps true to Visible and false to Collapsed, so a hidden button takes
            // no space.
            reconnect.SetBinding(VisibilityProperty, new Binding("Site.ReconnectVisible") { Converter = new BooleanToVisibilityConverter() });
            reconnect.Click += delegate { PrintConnection.Reconnect(true); };
            var restart = new Button { Content = "Restart" };
            // Clicking needs DataContext to already be a MainViewModel, or the cast throws.
            restart.Click += delegate { ((MainViewModel)DataContext).RequestRestart(); };
            var shutdown = new Button { Content = "Shut down" };
            shutdown.Click += delegate { ((MainViewModel)DataContext).RequestShutdown(); };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(8) };
            buttons.Children.Add(reconnect);
            buttons.Children.Add(restart);
            buttons.Children.Add(shutdown);

            var panel = new DockPanel();
            panel.Children.Add(statusBar);
            // Added last, the buttons fill the space the bottom-docked status bar leaves.
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
