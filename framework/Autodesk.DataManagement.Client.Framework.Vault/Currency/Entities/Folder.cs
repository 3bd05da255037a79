using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary>A folder of the vault.</summary>
    public class Folder : IEntity
    {
        public Folder(Connection connection, Autodesk.Connectivity.WebServices.Folder folder)
        {
            Connection = connection;
            ServerFolder = folder;
        }

        public Connection Connection { get; private set; }

        /// <summary>The server's record of the folder.</summary>
        public Autodesk.Connectivity.WebServices.Folder ServerFolder { get; private set; }

        public bool Locked
        {
            get { return ServerFolder.Locked; }
        }

        public bool IsLibraryFolder
        {
            get { return ServerFolder.IsLib; }
        }

        /// <summary>Whether this is the vault's root folder ("$", which has no parent).</summary>
        public bool IsVaultRoot
        {
            get { return ServerFolder.ParId <= 0; }
        }

        /// <summary>The folder's vault path, such as "$/Designs".</summary>
        public string FullName
        {
            get { return ServerFolder.FullName; }
        }

        /// <summary>The folder's id on the server.</summary>
        public long Id
        {
            get { return ServerFolder.Id; }
        }

        public long EntityIterationId
        {
            get { return ServerFolder.Id; }
        }

        public long EntityMasterId
        {
            get { return ServerFolder.Id; }
        }

        public string EntityName
        {
            get { return ServerFolder.Name; }
        }
    }
}
