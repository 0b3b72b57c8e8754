/*
 * Pairs a version string with an installer path string.
 */
using System;

namespace PRINETOR.Freight.Model.App
{
    public class UpdateInfo
    {
        public string Version { get; set; }
        public string InstallerPath { get; set; }
    }
}
