using System;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Services.Connection.Implementation
{
    /// <summary>
    /// The local working folders of a connection: the vault root "$" maps to WorkingFolderRoot
    /// (by default "Vault" in the user's documents) and each vault folder to the same path under it.
    /// </summary>
    public class WorkingFoldersManagerInternal
    {
        public const string VaultRootFolderQualifier = "$";
        public const char VaultFolderSeparatorChar = '/';

        public static string WorkingFolderRoot { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Vault");

        private WorkingFoldersManagerInternal()
        {
        }

        public static WorkingFoldersManagerInternal GetWorkingFolderManagerInternal(Currency.Connections.Connection connection)
        {
            return new WorkingFoldersManagerInternal();
        }

        /// <summary> The local folder of a vault folder path such as "$/Designs/". </summary>
        public FolderPathAbsolute GetWorkingFolder_Internal(string vaultFolderPath)
        {
            string relative = vaultFolderPath.Substring(VaultRootFolderQualifier.Length).Trim(VaultFolderSeparatorChar);
            string local = relative.Length == 0 ? WorkingFolderRoot
                : Path.Combine(WorkingFolderRoot, relative.Replace(VaultFolderSeparatorChar, Path.DirectorySeparatorChar));
            return new FolderPathAbsolute(local);
        }
    }
}
