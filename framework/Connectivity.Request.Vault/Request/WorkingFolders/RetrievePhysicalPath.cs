/*
 * Maps a vault path to a local path through the current working folders. A file path is split into
 * folder and name; the folder is mapped and the name is appended.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Common.Vault;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.WorkingFolders
{
    /// <summary>
    /// The local path of a vault folder, or of a vault file (its folder's local path and its name),
    /// in the working folders.
    /// </summary>
    public class RetrievePhysicalPath : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_vaultPath;
        private readonly bool m_isFolderPath;

        public RetrievePhysicalPath(Connection connection, string vaultPath, bool isFolderPath)
        {
            m_connection = connection;
            m_vaultPath = vaultPath;
            m_isFolderPath = isFolderPath;
        }

        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            if (m_isFolderPath)
            {
                Result = CurrentWorkingFolder.Instance.Retrieve(m_connection, m_vaultPath);
                return;
            }
            // Splits at the last '/'. For $/Designs/Part.ipt, slash is 9, $/Designs is mapped and
            // Part.ipt is combined onto its local path. A path with no '/' maps the root $ and
            // keeps the whole string as the name.
            int slash = m_vaultPath.LastIndexOf('/');
            string folder = CurrentWorkingFolder.Instance.Retrieve(m_connection, slash < 0 ? "$" : m_vaultPath.Substring(0, slash));
            Result = System.IO.Path.Combine(folder, m_vaultPath.Substring(slash + 1));
        }
    }
}
