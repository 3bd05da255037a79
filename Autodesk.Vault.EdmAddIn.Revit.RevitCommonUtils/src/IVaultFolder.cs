/*
 * Declares the Vault folder contract: finding folders by Vault path or by local file path, listing
 * and creating child folders, and giving a folder's local path. Folders are passed as
 * Connectivity.Services.Document Folder objects.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    using System.Collections.Generic;

    using global::Connectivity.Services.Document;


    public interface IVaultFolder
    {
        string GetFolderLocalPath(Folder folder);

        Folder GetRootFolder();

        Folder CreateVaultChildFolder(Folder parentFolder, string childFolderName, bool isLibrary = false);

        List<Folder> GetFolders(string[] folderVaultPaths);

        Folder GetFolder(string vaultPath);

        List<Folder> GetChildrenFolders(Folder parentFolder, bool recurse);

        Folder GetChildFolder(Folder parentFolder, string childFolderName, bool createIfNone);

        /// <summary>
        /// Overload of the previous member that adds an isLibrary flag, matching the optional flag
        /// on CreateVaultChildFolder.
        /// </summary>
        Folder GetChildFolder(Folder parentFolder, string childFolderName, bool isLibrary, bool createIfNone);

        Folder GetChildFolderByPath(Folder parentFolder, string childFolderVaultPath, bool createIfNone);

        Folder GetVaultFolderByLocalFilePath(string localFilePath, bool createSubFolder = false);
    }
}
