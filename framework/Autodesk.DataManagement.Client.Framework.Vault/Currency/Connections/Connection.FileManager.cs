/*
 * Gives the connection one FileManager, made on the first read and bound to this connection; later
 * reads return that same instance.
 */
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class Connection
    {
        private FileManager m_fileManager;

        /// <summary>Fetches the connection's files from the vault.</summary>
        public FileManager FileManager
        {
            get { return m_fileManager ?? (m_fileManager = new FileManager(this)); }
        }
    }
}
