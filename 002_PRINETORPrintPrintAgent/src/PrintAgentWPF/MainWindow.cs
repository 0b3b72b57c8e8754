using System.Windows;

namespace PRINETOR.Print.PrintAgentWPF
{
    /// <summary>
    /// The agent's main window; its DataContext is the MainViewModel.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow()
        {
            Title = "Print Agent";
            Width = 640;
            Height = 480;
        }
    }
}
