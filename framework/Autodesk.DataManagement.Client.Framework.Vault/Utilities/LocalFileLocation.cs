using System;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Utilities
{
    /// <summary> Which settings of a vault a common folder holds; CheckVault: those of the vault itself. </summary>
    public enum CommonPreferenceVersionRequirements
    {
        CheckVault
    }

    /// <summary> Where the client keeps its local settings. </summary>
    public static class LocalFileLocation
    {
        /// <summary>
        /// The folder of settings shared by the programs that use a connection's vault: under the
        /// user's local application data, by server and vault.
        /// </summary>
        public static FolderPathAbsolute GetVaultCommonConnectionPath(Connection connection, bool create, CommonPreferenceVersionRequirements requirements, bool perUser)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Autodesk.DataManagement.Client.Framework.Vault", Clean(connection.Server), Clean(connection.Vault));
            if (create)
                Directory.CreateDirectory(path);
            return new FolderPathAbsolute(path);
        }

        private static string Clean(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }
    }
}
