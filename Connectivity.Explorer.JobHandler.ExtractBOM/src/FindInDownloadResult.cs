/*
 * Remembers what downloads produced so downloaded files can be mapped back to server file ids.
 * AddDownloadResult records each dependency by local path and replaces the remembered project
 * file, and the Find methods look them up, returning -1 on a miss.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.JobHandler.ExtractBOM.Vault;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.BOM;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public class FindInDownloadResult : IFindInDownloadResult
    {
        private readonly Dictionary<string, FileOperationRecord> _downloadedDependencies = new Dictionary<string, FileOperationRecord>();
        private FileOperationRecord _downloadedProjectFile;

        public void AddDownloadResult(IDownloadResult fileDownloadResult)
        {
            foreach (var dependency in fileDownloadResult.Depencencies)
            {
                // Keyed by local path; a repeated path overwrites the earlier record, and entries
                // from earlier calls are kept.
                _downloadedDependencies[dependency.LocalPath] = dependency;
            }
            // Replaced on each call, with null when the download has no project file.
            _downloadedProjectFile = fileDownloadResult.Project;
        }

        public long FindProjectFileId(out string localPath)
        {
            if(_downloadedProjectFile == null)
            {
                localPath = "";
                return -1;
            }

            localPath = _downloadedProjectFile.LocalPath;
            return _downloadedProjectFile.FileVersion.File.ServerState.Id;
        }

        public long FindChildId(IDocument document)
        {
            return FindChildId(document.Location.FullName);
        }

        public long FindChildId(string fullPath)
        {
            // Matching ignores case, which the dictionary's own key lookup would not, so
            // C:\Tmp\A.ipt finds an entry stored as c:\tmp\a.ipt. The master file is not among the
            // dependencies, so its path returns -1.
            var suitableDependencies = _downloadedDependencies.Where(r => string.Equals(r.Key, fullPath, System.StringComparison.InvariantCultureIgnoreCase))
                                                               .ToArray();

            if (!suitableDependencies.Any())
            {
                return -1;
            }

            return suitableDependencies.First().Value.FileVersion.File.ServerState.Id;
        }
    }
}
