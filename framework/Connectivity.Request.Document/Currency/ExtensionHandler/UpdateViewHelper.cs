using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// The download half of making a file's visualization: the file with the files it references,
    /// laid out under a download folder as they stand in the vault.
    /// </summary>
    public static class UpdateViewHelper
    {
        /// <summary>
        /// The file (first) and every file below it, each at its vault path. Hidden files are
        /// taken only when asked; with revisions the children are those of the file's revision,
        /// else the latest.
        /// </summary>
        public static List<FileOperationRecord> GetDependents(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden)
        {
            File.Attributes attributes = includeHidden ? File.Attributes.Hidden : File.Attributes.None;
            List<FileOperationRecord> records = new List<FileOperationRecord>();
            records.Add(new FileOperationRecord(fv, FileUtils.VirtualPathOf(fv)));
            foreach (FileVersion.Path path in fv.GetChildPaths(true, !supportsRevision, attributes, supportsRevision))
            {
                if (records.Any(r => r.FileVersion.Id == path.FileVersion.Id))
                    continue;
                records.Add(new FileOperationRecord(path.FileVersion, FileUtils.VirtualFilePath(path.FileVersion, path.VirtualPath)));
            }
            return records;
        }

        /// <summary>
        /// Gives each record its local path (through the handler's own mapping when it has one),
        /// lets the handler prepare, and downloads every record.
        /// </summary>
        public static void DownloadDependents(RequestContext rContext, List<FileOperationRecord> dependents, string downloadPath, Action<RequestContext, FileResolutionSettings, string> fillLocalPathAndPathMap, Action<RequestContext> preDownload = null)
        {
            FileResolutionSettings settings = new FileResolutionSettings();
            if (fillLocalPathAndPathMap != null)
                fillLocalPathAndPathMap(rContext, settings, downloadPath);
            else
                FillLocalPathAndPathMap(rContext, dependents, settings, downloadPath);
            if (preDownload != null)
                preDownload(rContext);
            DownloadUtils downloads = new DownloadUtils(rContext);
            foreach (FileOperationRecord record in dependents)
                downloads.DownloadFile(record, settings);
        }

        /// <summary>
        /// Places the records under the download folder by their vault paths below the records'
        /// common folder, and notes each in the settings' path map.
        /// </summary>
        public static void FillLocalPathAndPathMap(RequestContext rContext, List<FileOperationRecord> records, FileResolutionSettings resolveSettings, string downloadPath)
        {
            VirtualFolder root = null;
            foreach (FileOperationRecord record in records)
            {
                VirtualFolder folder = VirtualFolder.FromVirtualFilePath(record.VirtualPath);
                root = root == null ? folder : root.CommonFolder(folder);
            }
            foreach (FileOperationRecord record in records)
            {
                string relative = record.VirtualPath.Replace('\\', '/').Substring(root.ToString().Length);
                record.LocalPath = Path.Combine(downloadPath, relative.Replace('/', Path.DirectorySeparatorChar));
                resolveSettings.PathMap[record.VirtualPath] = record.LocalPath;
            }
        }
    }
}
