using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.Utils
{
    public partial class FileUtils
    {
        /// <summary> What a download did for each file: the local path written, or the exception it failed with. </summary>
        public class DownloadResults
        {
            public List<FileResult> FileResults { get; } = new List<FileResult>();
        }

        public class FileResult
        {
            public FileVersion FileVersion { get; set; }

            public string LocalPath { get; set; }

            public Exception Exception { get; set; }
        }

        /// <summary>
        /// Downloads each version to its local path (a folder under the download folder), going on
        /// past a failed file; each file's outcome is in the result.
        /// </summary>
        public static DownloadResults DownloadFiles(Connection connection, Dictionary<FileVersion, string> fileVrsnsAndToPaths, string downloadDirPath, bool updatePath, FileResolutionSettings resolveSettings)
        {
            DownloadResults results = new DownloadResults();
            DownloadUtils downloads = new DownloadUtils(new RequestContext());
            foreach (KeyValuePair<FileVersion, string> entry in fileVrsnsAndToPaths)
            {
                FileResult result = new FileResult { FileVersion = entry.Key, LocalPath = System.IO.Path.Combine(entry.Value, entry.Key.Name) };
                try
                {
                    downloads.DownloadFileVersion(entry.Key, result.LocalPath);
                }
                catch (Exception ex)
                {
                    result.Exception = ex;
                }
                results.FileResults.Add(result);
            }
            return results;
        }
    }
}
