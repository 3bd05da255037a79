using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary> Shows the folder that holds a file version in the main window (its first folder when it is in several). </summary>
    public class ShowFoldersCommand
    {
        public void Execute(ExplorerCommandContext context, FileVersion fileVersion)
        {
            Folder[] folders = fileVersion.File.ParentFolders;
            if (folders == null || folders.Length == 0 || ExplorerApp.Application == null || ExplorerApp.Application.ExplorerForm == null)
                return;
            Autodesk.Connectivity.WebServices.Folder folder = VaultUtils.DocumentService.GetFolderById(folders[0].Id);
            ExplorerApp.Application.ExplorerForm.OpenObject(new DocFolder(folder));
        }
    }
}
