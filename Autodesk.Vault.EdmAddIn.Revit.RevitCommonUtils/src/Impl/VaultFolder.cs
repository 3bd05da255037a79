using System.Collections.Generic;
using System.IO;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Request.Vault.Request.WorkingFolders;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    /// <summary>
    /// Registered as the implementation of IVaultFolder; all server calls go through the shared
    /// connection and request executor.
    /// </summary>
    [ActiveClass(typeof(IVaultFolder))]
    public class VaultFolder : IVaultFolder
    {
        #region Fields

        private IVaultPath _vaultPath;
        private IVaultMapping _vaultMapping;
        private IFileSystem _fileSystem;

        const string VAULTROOTPATH = "$";

        private static readonly char[] dirSeparator = new char[] { Path.DirectorySeparatorChar };
        #endregion

        #region constructors

        public VaultFolder(IVaultPath vaultPath, IFileSystem fileSystem, IVaultMapping vaultMapping)
        {
            _vaultPath = vaultPath;
            _fileSystem = fileSystem;
            _vaultMapping = vaultMapping;
        }

        #endregion

        #region IVaultFolder implement

        /// <summary>
        /// Get vault folder's physical path by given workingf folder.
        /// </summary>
        /// <param name="folder">vault folder.</param>
        /// <returns>vault folder's physical path.</returns>
        public string GetFolderLocalPath(Folder folder)
        {
            var request = new RetrievePhysicalPath(ConnectionManager.Instance.Connection, folder.FullName, true);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// Get root folder.
        /// </summary>
        /// <returns>root folder.</returns>
        public Folder GetRootFolder()
        {
            var request = new GetRootFolder(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// Create child folder for parent folder
        /// </summary>
        /// <param name="parentFolder">parent folder.</param>
        /// <param name="childFolderName">child folder name.</param>
        /// <param name="isLibrary">whether child folder is Library.</param>
        /// <returns>child folder.</returns>
        public Folder CreateVaultChildFolder(Folder parentFolder, string childFolderName, bool isLibrary)
        {
            var request = new AddFolder(ConnectionManager.Instance.Connection, parentFolder, childFolderName, isLibrary);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// Get vault folders by path string, will ignore those vault path which can't be found in vault
        /// </summary>
        /// <param name="folderVaultPaths">the vault path of folders</param>
        /// <returns>list of vault folders</returns>
        public List<Folder> GetFolders(string[] folderVaultPaths)
        {
            var folders = new List<Folder>();
            var request = new FindFoldersByPaths(ConnectionManager.Instance.Connection, folderVaultPaths);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            // A null result from the server gives an empty list, never null.
            if (request.Result == null) return folders;
            foreach (var folder in request.Result)
            {
                if (folder == null) continue;
                // Entries with no positive iteration id are paths the server did not find; they
                // are dropped, so the result can be shorter than the input and indexes do not line
                // up with folderVaultPaths.
                if (folder.EntityIterationId > 0)
                {
                    folders.Add(folder);
                }
            }

            return folders;
        }

        /// <summary>
        /// Retrieves vault folder entity by path string.
        /// </summary>
        /// <param name="vaultPath">path of vault folder.</param>
        /// <returns>Folder entity found in vault.</returns>
        public Folder GetFolder(string vaultPath)
        {
            var folders = this.GetFolders(new[] { vaultPath });
            // Null here means the path was not found; callers must check it.
            if(folders != null && folders.Count > 0)
            {
                if(folders[0] != null)
                {
                    return folders[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Get a given folder's children folders
        /// </summary>
        /// <param name="parentFolder">given folder</param>
        /// <param name="recurse">if true, get all children folders recursively</param>
        /// <returns>A list of children folders found</returns>
        public List<Folder> GetChildrenFolders(Folder parentFolder, bool recurse)
        {
            var request = new GetFolders(ConnectionManager.Instance.Connection, parentFolder, recurse);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// Get a given folder's child folder specified by name, create it if none.
        /// </summary>
        /// <param name="parentFolder">given parent folder</param>
        /// <param name="childFolderName">specified child folder name</param>
        /// <param name="createIfNone">if true, create it if none; if false, return null.</param>
        /// <returns>The child folder found or created.</returns>
        public Folder GetChildFolder(Folder parentFolder, string childFolderName, bool createIfNone)
        {
            // Builds the child path through IVaultPath, which adds a "/" only when the parent path
            // lacks one, so the root "$" and "$/A" both give a single separator.
            string childFolderVaultPath = _vaultPath.GetVaultPath(parentFolder.FullName, childFolderName);
            // Get the folder from Vault by path directly.
            var childFolders = GetFolders(new[] { childFolderVaultPath });
            // Exactly one match is required; any other count falls through to creation when
            // createIfNone is true.
            if (childFolders != null && childFolders.Count == 1 && childFolders[0] != null)
            {
                return childFolders[0];
            }

            if (!createIfNone)
                return null;
            // If not exist, create it.
            var request = new AddFolder(ConnectionManager.Instance.Connection, parentFolder, childFolderName, false);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }
        /// <summary>
        /// Get a child folder by given parent folder and child folder name, create it if not exist on demand.
        /// </summary>
        /// <param name="parentFolder">Given parent folder.</param>
        /// <param name="childFolderName">Child folder name.</param>
        /// <param name="isLibrary">Whether the child folder is a Library.</param>
        /// <param name="createIfNone">If true will create the child folder if not exist.</param>
        /// <returns>Found or created child folder.</returns>
        public Folder GetChildFolder(Folder parentFolder, string childFolderName,
            bool isLibrary, bool createIfNone)
        {
            // Joins with "/" unconditionally, so a parent path that already ends in "/" gives a
            // doubled separator.
            string childFolderVaultPath = parentFolder.FullName +
                                          Path.AltDirectorySeparatorChar + childFolderName;
            // Get the folder from Vault by path directly.
            Folder folder = GetFolder(childFolderVaultPath);
            if (folder != null)
            {
                return folder;
            }
            if (!createIfNone)
                return null;

            // If not exist, create it.
            return CreateVaultChildFolder(parentFolder, childFolderName, isLibrary);
        }
        /// <summary>
        /// Get the vault child folder by path specified. Will create the child folder if 
        /// some folders in path are not exist on demand.
        /// </summary>
        /// <param name="parentFolder">The top folder of the whole path.</param>
        /// <param name="childFolderVaultPath">The vault path of the child folder in vault to find. </param>
        /// <param name="createIfNone">Create child folders along the path if not exist.</param>
        /// <returns>The child folder found or created, return null if not exist and don't create peremptorily.</returns>
        public Folder GetChildFolderByPath(Folder parentFolder,
            string childFolderVaultPath, bool createIfNone)
        {
            string parentFolderVaultPath = parentFolder.FullName;
            // Returns null when the child path is not under the parent, and also when the two
            // paths are equal, since the relative part is then empty.
            if (!_fileSystem.IsContainedByFolder(childFolderVaultPath, parentFolderVaultPath))
                return null;

            // Get the relative path.
            string relativePath = childFolderVaultPath.Substring(parentFolderVaultPath.Length);
            relativePath = relativePath.Trim(Path.AltDirectorySeparatorChar);
            if (string.IsNullOrEmpty(relativePath))
                return null;

            string[] folderNames = relativePath.Split(Path.AltDirectorySeparatorChar);
            Folder targetFolder = parentFolder;
            // Walks or creates one level at a time; a failed level stops the walk with null, and
            // folders created before it are kept.
            foreach (var folderName in folderNames)
            {
                targetFolder = GetChildFolder(targetFolder, folderName, createIfNone);
                if (targetFolder == null)
                    return null;
            }
            return targetFolder;
        }

        /// <summary>
        /// Get vault folder by given local file path.
        /// </summary>
        /// <param name="localFilePath">Local file path which will be used to get the folder it located in.</param>
        /// <param name="createSubFolder">Whether to create the folders along the path if not found.</param>
        /// <returns>Found folder, return null if not found.</returns>
        public Folder GetVaultFolderByLocalFilePath(string localFilePath, bool createSubFolder)
        {
            // Get the folder contains the file primarily.
            string localFolderPath = _fileSystem.GetFolderPath(localFilePath);
            // Get the vault path by the folder.
            string vaultPath = _vaultMapping.GetVaultPath(localFolderPath);
            // Folder can't be mapped to vault path.
            if (string.IsNullOrEmpty(vaultPath))
                return null;
            // When the path exists, it is returned without creating anything, whatever
            // createSubFolder says.
            var folder = GetFolder(vaultPath);
            if (folder != null)
            {
                return folder;
            }
            if (!createSubFolder)
                return null;
            // Create a new combo folder directly if can't find it in vault.
            folder = GetRootFolder();
            // Get the relative path to create the new combo folder.
            string relativeFolderPath = vaultPath.Substring(VAULTROOTPATH.Length).Trim(dirSeparator);
            var folderNames = relativeFolderPath.Split(new[] { Path.AltDirectorySeparatorChar }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var folderName in folderNames)
            {
                // Starts from the root each time, so every missing level along the whole path is
                // created.
                folder = GetChildFolder(folder, folderName, false, true);
                if (folder == null)
                    return null;
            }
            return folder;
        }
        #endregion
    }
}
