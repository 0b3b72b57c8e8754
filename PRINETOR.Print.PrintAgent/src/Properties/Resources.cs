using System.Drawing;

namespace PRINETOR.Print.PrintAgent.Properties
{
    /// <summary>
    /// The agent's embedded resources.
    /// </summary>
    internal static class Resources
    {
        internal static Icon app_icon2 => new Icon(typeof(Resources).Assembly.GetManifestResourceStream("app_icon2.ico"));
    }
}
