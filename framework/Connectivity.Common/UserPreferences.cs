using System;
using System.IO;

namespace Connectivity.Common
{
    /// <summary> Where the user's preference files are kept. </summary>
    public static class UserPreferences
    {
        /// <summary>
        /// The user's preference folder, ending with a separator so a file name can be appended;
        /// roaming the user's application-data folder, else the local one. Created when missing.
        /// </summary>
        public static string GetStorageRoot(bool roaming)
        {
            string root = Environment.GetFolderPath(roaming ? Environment.SpecialFolder.ApplicationData : Environment.SpecialFolder.LocalApplicationData);
            string folder = Path.Combine(Path.Combine(root, "Autodesk"), "Vault");
            Directory.CreateDirectory(folder);
            return folder + Path.DirectorySeparatorChar;
        }
    }
}
