/*
 * Works out where the agent keeps its per-user files: a folder under LocalApplicationData, and the
 * JSON config file inside it.
 */
using System;
using System.IO;

namespace PRINETOR.Print.Core.Helpers
{
    public static class FileHelper
    {
        /// <summary>
        /// The agent's per-user application-data folder, created when missing.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                // Each read calls CreateDirectory, which does nothing when the folder exists, so
                // ConfigFilePath can be written without checking first.
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PRINETOR", "PrintAgent");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string ConfigFilePath => Path.Combine(DataFolder, "config.json");
    }
}
