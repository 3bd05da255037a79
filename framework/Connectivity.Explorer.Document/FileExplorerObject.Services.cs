namespace Connectivity.Explorer.Document
{
    public partial class FileExplorerObject
    {
        /// <summary> The explorer object of a document service's file: the server's latest version of it. </summary>
        public FileExplorerObject(Connectivity.Services.Document.File file)
            : this(VaultUtils.DocumentService.GetLatestFileByMasterId(file.MasterId))
        {
        }
    }

    public partial class DocFolder
    {
        /// <summary> The explorer node of a document service's folder, as the server holds it. </summary>
        public DocFolder(Connectivity.Services.Document.Folder folder)
            : this(VaultUtils.DocumentService.GetFolderById(folder.Id))
        {
        }
    }
}
