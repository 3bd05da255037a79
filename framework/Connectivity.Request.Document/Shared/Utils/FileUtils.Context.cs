using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.Utils
{
    /// <summary> File helpers of the document requests, bound to the request context they run in. </summary>
    public partial class FileUtils : Connectivity.Request.Common.Internal.Utils.FileUtils
    {
        public FileUtils(RequestContext rContext)
            : base(rContext)
        {
        }

        /// <summary> Writes the version to the local path (replacing a read-only copy when asked). </summary>
        public void DownloadFileVersion(FileVersion fileVersion, string localPath, bool overwrite, FileResolutionSettings resolveSettings)
        {
            if (!overwrite && System.IO.File.Exists(localPath))
                return;
            new DownloadUtils(m_rContext).DownloadFileVersion(fileVersion, localPath);
        }

        /// <summary> The file's newest version, or its newest one that is not checked out when those are skipped. </summary>
        public FileVersion GetLatestFileVersion(File file, bool skipCheckedOutVersions)
        {
            return skipCheckedOutVersions ? file.GetLatestUncheckedoutVersion() : file.FileVersion;
        }

        /// <summary> Downloads each version to its local file path, going on past a failed file. </summary>
        public DownloadResults DownloadFiles(Dictionary<FileVersion, string> fileVrsnsAndToPaths, string downloadDirPath, bool updatePath, FileResolutionSettings resolveSettings)
        {
            DownloadResults results = new DownloadResults();
            DownloadUtils downloads = new DownloadUtils(m_rContext);
            foreach (KeyValuePair<FileVersion, string> entry in fileVrsnsAndToPaths)
            {
                FileResult result = new FileResult { FileVersion = entry.Key, LocalPath = entry.Value };
                try
                {
                    downloads.DownloadFileVersion(entry.Key, entry.Value);
                }
                catch (System.Exception ex)
                {
                    result.Exception = ex;
                }
                results.FileResults.Add(result);
            }
            return results;
        }
    }
}
