extern alias server;

namespace Autodesk.DataManagement.Addin.Vault
{
    public partial class DataController
    {
        /// <summary>The vault folder at a vault path ("$/..."), or null when there is none.</summary>
        public server::Autodesk.Connectivity.WebServices.Folder GetVaultFolder(string vaultFolderPath)
        {
            return Connection.WebServiceManager.DocumentService.FindFoldersByPaths(new[] { vaultFolderPath })[0];
        }
    }
}
