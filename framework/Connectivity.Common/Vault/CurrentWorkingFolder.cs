using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Services.Connection.Implementation;

namespace Connectivity.Common.Vault
{
    /// <summary>
    /// Where vault folders are kept locally: under the working folder of the vault root, unless a
    /// custom mapping of a vault folder (the deepest one that holds the path) points elsewhere.
    /// </summary>
    public class CurrentWorkingFolder
    {
        private static readonly CurrentWorkingFolder s_instance = new CurrentWorkingFolder();
        private readonly Dictionary<string, string> m_mappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static CurrentWorkingFolder Instance
        {
            get { return s_instance; }
        }

        /// <summary> The local folder of the vault folder path (such as "$" or "$/Designs"). </summary>
        public string Retrieve(Connection connection, string vaultPath)
        {
            string path = vaultPath.TrimEnd(WorkingFoldersManagerInternal.VaultFolderSeparatorChar);
            string mapped;
            lock (m_mappings)
            {
                mapped = m_mappings.Keys
                    .Where(k => string.Equals(path, k, StringComparison.OrdinalIgnoreCase)
                        || path.StartsWith(k + WorkingFoldersManagerInternal.VaultFolderSeparatorChar, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(k => k.Length)
                    .FirstOrDefault();
                if (mapped != null)
                {
                    string rest = path.Substring(mapped.Length).Trim(WorkingFoldersManagerInternal.VaultFolderSeparatorChar);
                    return rest.Length == 0 ? m_mappings[mapped]
                        : Path.Combine(m_mappings[mapped], rest.Replace(WorkingFoldersManagerInternal.VaultFolderSeparatorChar, Path.DirectorySeparatorChar));
                }
            }
            return WorkingFoldersManagerInternal.GetWorkingFolderManagerInternal(connection).GetWorkingFolder_Internal(path).FullPath;
        }

        public string RetrievePhysicalPath(Connection connection, string vaultPath)
        {
            return Retrieve(connection, vaultPath);
        }

        /// <summary> Maps the vault folder to a local folder of the user's choice. </summary>
        public void Set(Connection connection, string vaultPath, string localFolder)
        {
            lock (m_mappings)
                m_mappings[vaultPath.TrimEnd(WorkingFoldersManagerInternal.VaultFolderSeparatorChar)] = localFolder;
        }

        /// <summary> The custom mappings, vault folder to local folder. </summary>
        public Dictionary<string, string> GetCopyOfAllMappings(Connection connection)
        {
            lock (m_mappings)
                return new Dictionary<string, string>(m_mappings, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary> The server's required working folder: the vault root goes there and custom mappings no longer apply. </summary>
        public void Enforce(Connection connection, string workingFolder)
        {
            lock (m_mappings)
                m_mappings.Clear();
            WorkingFoldersManagerInternal.WorkingFolderRoot = workingFolder;
        }
    }
}
