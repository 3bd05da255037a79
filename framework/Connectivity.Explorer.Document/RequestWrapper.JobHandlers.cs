using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Common;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary> The document requests the job handlers' export pipeline runs under the signed-in connection. </summary>
    public static partial class RequestWrapper
    {
        /// <summary> The local path that mirrors a vault path under a local root: "$/A/B" under "C:\t" is "C:\t\A\B". </summary>
        public static string LocalPathFromVirtualPathRequestWrapper(string virtualPath, string virtualRoot, string localRoot)
        {
            string relative = virtualPath.StartsWith(virtualRoot) ? virtualPath.Substring(virtualRoot.Length) : virtualPath;
            string[] parts = relative.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
            return parts.Aggregate(localRoot, Path.Combine);
        }

        /// <summary> The file at a vault path, or null. </summary>
        public static File FindFileByPath(string virtualPathName)
        {
            return Run(new FindFileByPath(VaultUtils.Connection, virtualPathName)).Result;
        }

        /// <summary> The folder at a vault path, or null. </summary>
        public static Folder GetFolderByPathRequestWrapper(string virtualPath)
        {
            List<Folder> folders = Run(new FindFoldersByPaths(VaultUtils.Connection, new[] { virtualPath })).Result;
            return folders == null ? null : folders.FirstOrDefault();
        }

        public static List<Folder> GetParentFolders(File file)
        {
            return Run(new GetParentFoldersByFiles(VaultUtils.Connection, new List<File> { file })).Result.FirstOrDefault()?.ToList() ?? new List<Folder>();
        }

        /// <summary> Adds a local file of the given classification to a folder (the callers give no property values). </summary>
        public static File AddFileRequestWrapper(Folder parentFolder, string localFilePath, string fileComment, Dictionary<long, object> UDPs,
            BOMData bomData, Autodesk.Connectivity.WebServices.FileClassification classification, bool hidden)
        {
            return Run(new AddFile(VaultUtils.Connection, parentFolder, localFilePath, fileComment, null, bomData, classification, hidden)).Result;
        }

        /// <summary> Checks the latest version out without downloading it, so the local file becomes its new content. </summary>
        public static File CheckoutLatestFileVersionRequestWrapper(File fileVersion, Folder destFolder, string machineName, string localFilePath,
            string comment, BOMData bomData, IMultiSiteSyncProvider syncProvider)
        {
            return Run(new CheckoutLatestFileVersion(VaultUtils.Connection, fileVersion, destFolder, machineName, localFilePath, comment, null, false)).Result;
        }

        public static FileVersion CheckinFileVersionWithDependenciesRequestWrapper(File fileVersion, string comment, bool obsolete, string localFilePath,
            FileVersion.Dependency[] dependencies, string BOMRelativeFilePath, BOMData BOMData, bool matchingBOMData, bool knowledgeVaultOverRoute,
            bool isMultiSiteSyncFile)
        {
            return Run(new CheckinFileWithDependencies(VaultUtils.Connection, fileVersion, comment, false, localFilePath, dependencies,
                null, BOMData, false, false, false, false)).Result;
        }

        public static void UndoCheckoutRequestWrapper(File fileVersion, string localFilePath)
        {
            Run(new UndoCheckout(VaultUtils.Connection, fileVersion, localFilePath));
        }

        public static void DeleteLocalDirectoryRequestWrapper(DirectoryInfo directoryInfo)
        {
            FileSystemRequest.DeleteLocalDirectory(directoryInfo);
        }
    }
}
