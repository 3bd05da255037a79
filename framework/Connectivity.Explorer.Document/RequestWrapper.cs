using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary> The document requests the explorer's commands run, each under the signed-in connection. </summary>
    public static partial class RequestWrapper
    {
        private static T Run<T>(T request) where T : RequestBase
        {
            request.Execute(new RequestContext());
            return request;
        }

        public static Folder GetRootFolderRequestWrapper()
        {
            return Run(new GetRootFolder(VaultUtils.Connection)).Result;
        }

        /// <summary> The folder as the server holds it now: looked up by its path from the root. </summary>
        public static Folder GetFolderRequestWrapper(Folder folder)
        {
            Folder root = GetRootFolderRequestWrapper();
            return folder.FullName == root.FullName ? root : root.GetFolderByPath(folder.FullName);
        }

        /// <summary> The last of the file's versions (checked-in ones only when asked). </summary>
        public static FileVersion GetLatestFileVersionRequestWrapper(File file, bool checkedInOnly)
        {
            List<FileVersion> versions = Run(new GetFileVersions(VaultUtils.Connection, file, checkedInOnly)).Result;
            return versions.OrderBy(v => v.VersionNumber).LastOrDefault();
        }

        public static File GetLatestFileRequestWrapper(File file)
        {
            FileVersion latest = GetLatestFileVersionRequestWrapper(file, false);
            return latest == null ? file : latest.File;
        }

        public static string FormatUserReadablePath(string text, char separator)
        {
            return new FolderUtils(new RequestContext()).FormatUserReadablePath(text, separator);
        }

        /// <summary>
        /// Downloads a version to a local path; false when it fails. This server has one site, so
        /// the sync provider is never asked.
        /// </summary>
        public static bool DownloadFileVersionRequestWrapper(FileVersion fileVersion, string localPath, IMultiSiteSyncProvider syncProvider)
        {
            return DownloadFileVersionRequestWrapper(fileVersion, localPath, syncProvider, null);
        }

        public static bool DownloadFileVersionRequestWrapper(FileVersion fileVersion, string localPath, IMultiSiteSyncProvider syncProvider, FileResolutionSettings resolveSettings)
        {
            try
            {
                Run(new DownloadFileVersion(VaultUtils.Connection, fileVersion, localPath, true));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static File AddFileRequestWrapper(Folder folder, string localFilePath, string comment, FileVersion.Dependency[] dependencies)
        {
            return Run(new AddFile(VaultUtils.Connection, folder, localFilePath, comment, dependencies, null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false)).Result;
        }

        /// <summary> Checks the latest version out; this server has one site, so the sync provider is never asked. </summary>
        public static File CheckoutLatestFileVersionRequestWrapper(File file, Folder folder, string machineName, string localSpec, string comment,
            string downloadPath, IMultiSiteSyncProvider syncProvider)
        {
            return Run(new CheckoutLatestFileVersion(VaultUtils.Connection, file, folder, machineName, localSpec, comment, downloadPath, false)).Result;
        }

        public static FileVersion CheckinFileVersionWithDependenciesRequestWrapper(File file, string comment, bool keepCheckedOut, string localFilePath,
            FileVersion.Dependency[] dependencies)
        {
            return Run(new CheckinFileWithDependencies(VaultUtils.Connection, file, comment, keepCheckedOut, localFilePath, dependencies,
                null, null, false, false, false, false)).Result;
        }
    }
}
