using Autodesk.Connectivity.WebServices;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public partial class FileIteration
    {
        /// <summary>The folder that holds the file, read from the server.</summary>
        public Folder Parent
        {
            get { return new Folder(Connection, Connection.WebServiceManager.DocumentService.GetFolderById(File.FolderId)); }
        }

        /// <summary>What kind of design file the version is (None for a plain file).</summary>
        public FileClassification FileClassification
        {
            get { return File.FileClass; }
        }
    }
}
