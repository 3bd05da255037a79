using System.IO;

namespace Connectivity.Common.Vault
{
    /// <summary>
    /// Where the client keeps data per server and vault: a folder under the user's preference
    /// root, one per kind of data, server and vault. Created when missing.
    /// </summary>
    public static class VaultPreferences
    {
        public enum StorageAppType
        {
            Explorer,
            ConfigurationData
        }

        public enum StorageServerType
        {
            Vault,
            VaultServer
        }

        public static string GetStorageRoot(StorageAppType appType, StorageServerType serverType, string server, string vault)
        {
            string folder = Path.Combine(UserPreferences.GetStorageRoot(false), appType.ToString());
            folder = Path.Combine(folder, Safe(server) + "_" + serverType);
            folder = Path.Combine(folder, Safe(vault));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string Safe(string name)
        {
            name = name ?? string.Empty;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }
    }
}
