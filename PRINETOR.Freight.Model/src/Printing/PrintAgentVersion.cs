/*
 * Pairs a version string with the path of its installer, keyed by Id.
 */
namespace PRINETOR.Freight.Model.Printing
{
    public class PrintAgentVersion
    {
        public int Id { get; set; }
        public string NewVersion { get; set; }
        public string InstallerPath { get; set; }
    }
}
