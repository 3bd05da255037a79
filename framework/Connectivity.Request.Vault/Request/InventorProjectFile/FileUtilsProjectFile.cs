using Connectivity.Request.Document.Shared.Utils;

namespace Connectivity.Request.Vault.Request.InventorProjectFile
{
    /// <summary> The Inventor project file lookup of the document requests' file helpers. </summary>
    public static class FileUtilsProjectFile
    {
        /// <summary>
        /// The vault's Inventor project file: the one the user named (a vault path, or a name looked
        /// up in the project file folder), else the vault's own; null when there is none.
        /// </summary>
        public static Connectivity.Services.Document.File GetInventorProjectFile(this FileUtils fileUtils, string userProjectFile)
        {
            VaultRequestEventArgs args = fileUtils.Context.RequestArgs as VaultRequestEventArgs;
            string name = userProjectFile;
            if (string.IsNullOrEmpty(name))
            {
                string location = args.VDFConnection.WebServiceManager.DocumentService.GetInventorProjectFileLocation();
                if (string.IsNullOrEmpty(location))
                    return null;
                name = location;
            }
            GetInventorProjectFile request = new GetInventorProjectFile(args.VDFConnection, name);
            request.Execute(fileUtils.Context);
            return request.Result;
        }
    }
}
