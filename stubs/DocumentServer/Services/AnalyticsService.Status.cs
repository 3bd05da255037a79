// Stand-in for the document server's duplicate-search settings and status
// (Autodesk.Connectivity.WebServices.AnalyticsService): the settings are kept in the store; the
// status is counted from the part files (.ipt) and the duplicate-search hashes the extractor job
// stored on their file masters. Part files sharing a hash form a duplicate group.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public DuplicateSearchConfiguration DuplicateSearchConfiguration = new DuplicateSearchConfiguration();
    }
}

namespace Autodesk.Connectivity.WebServices
{
    public class DuplicateSearchConfiguration
    {
        public bool Enabled { get; set; }
        public DuplicateSearchFolderConfiguration[] DuplicateSearchFolderConfigurationArray { get; set; }
    }

    /// <summary> A folder whose part files (with its subfolders' when Recursive) are searched for duplicates. </summary>
    public class DuplicateSearchFolderConfiguration
    {
        public long FolderId { get; set; }
        public bool Recursive { get; set; }
    }

    public enum IndexingStatus { NotStarted, InProgress, Completed }

    public class DuplicateSearchSnapshot
    {
        public long DuplicateFileCount { get; set; }
        public long DuplicateFileGroupsCount { get; set; }
        public long IndexedFileCount { get; set; }
        public long CandidateFileCount { get; set; }
        public long VaultedFileCount { get; set; }
    }

    public class DuplicateSearchStatus
    {
        public DuplicateSearchSnapshot Snapshot { get; set; }
        public IndexingStatus SiteSearchIndexingStatus { get; set; }
        public bool AnyFailedIndexedJobs { get; set; }
    }

    public partial class AnalyticsService
    {
        private const string PartExtension = ".ipt";

        public DuplicateSearchConfiguration GetDuplicateSearchConfiguration()
        {
            return Read((d, u) => d.DuplicateSearchConfiguration);
        }

        public void SetDuplicateSearchConfiguration(DuplicateSearchConfiguration configuration)
        {
            Write((d, u) => { d.DuplicateSearchConfiguration = configuration; });
        }

        /// <summary>
        /// Counts the vaulted part files, the candidates (those in the configured folders), the
        /// indexed candidates (those with a hash) and the duplicates among them. Indexing is in
        /// progress while an extractor job waits in the queue.
        /// </summary>
        public DuplicateSearchStatus GetDuplicateSearchStatus()
        {
            return Read((d, u) =>
            {
                List<File> parts = Parts(d);
                List<File> candidates = Candidates(d, parts);
                List<List<long>> groups = Groups(d, candidates);
                return new DuplicateSearchStatus
                {
                    Snapshot = new DuplicateSearchSnapshot
                    {
                        VaultedFileCount = parts.Count,
                        CandidateFileCount = candidates.Count,
                        IndexedFileCount = candidates.Count(f => Hash(d, f.MasterId) != null),
                        DuplicateFileGroupsCount = groups.Count,
                        DuplicateFileCount = groups.Sum(g => g.Count)
                    },
                    SiteSearchIndexingStatus = d.Jobs.Any(j => j.Typ != null && j.Typ.StartsWith("Autodesk.Vault.DuplicateSearchExtractor"))
                        ? IndexingStatus.InProgress : IndexingStatus.Completed
                };
            });
        }

        /// <summary> The file master ids of each duplicate group among the candidates, groups in order of their first file. </summary>
        public long[][] GetDuplicateFileMasterGroups()
        {
            return Read((d, u) =>
            {
                return Groups(d, Candidates(d, Parts(d))).Select(g => g.ToArray()).ToArray();
            });
        }

        /// <summary> The latest versions of the vault's part files. </summary>
        private static List<File> Parts(StoreData d)
        {
            return DocumentService.LatestFiles(d).Where(f => f.Name.EndsWith(PartExtension, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        private static List<File> Candidates(StoreData d, List<File> parts)
        {
            DuplicateSearchConfiguration config = d.DuplicateSearchConfiguration;
            if (config == null || !config.Enabled || config.DuplicateSearchFolderConfigurationArray == null)
                return new List<File>();
            return parts.Where(f => config.DuplicateSearchFolderConfigurationArray.Any(c => InFolder(d, f.FolderId, c))).ToList();
        }

        private static bool InFolder(StoreData d, long folderId, DuplicateSearchFolderConfiguration config)
        {
            if (folderId == config.FolderId)
                return true;
            Folder folder = d.Folders.FirstOrDefault(f => f.Id == folderId);
            return config.Recursive && folder != null && folder.ParId != -1 && InFolder(d, folder.ParId, config);
        }

        private static List<List<long>> Groups(StoreData d, List<File> candidates)
        {
            return candidates.Select(f => new { f.MasterId, Hash = Hash(d, f.MasterId) })
                .Where(h => h.Hash != null)
                .GroupBy(h => h.Hash)
                .Where(g => g.Count() > 1)
                .Select(g => g.Select(h => h.MasterId).ToList())
                .ToList();
        }

        private static string Hash(StoreData d, long masterId)
        {
            return d.EntityAttributes.Where(a => a.EntityId == masterId && a.Namespace == DataNamespace && a.Attr == "Hash").Select(a => a.Val).FirstOrDefault();
        }
    }
}
