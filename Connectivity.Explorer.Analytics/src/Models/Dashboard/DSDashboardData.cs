/*
 * Holds the duplicate-search dashboard figures as read-only values. MapFrom copies a server status
 * snapshot into it and turns the site indexing status into a flag. The constructor derives
 * DuplicateRatio as a percentage of candidate files.
 */
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Analytics.Models.Dashboard
{
    public sealed class DSDashboardData : Data
    {
        public long DuplicateCount { get; }

        public long UniqueShapesCount { get; }

        public double DuplicateRatio { get; }

        public long IndexedIptCount { get; }

        public long CandidateIptCount { get; }

        public long VaultedIptCount { get; }

        public bool AnyIndexingErrors { get; }

        public bool IsSitePropIndexInProgress { get; }

        public DSDashboardData(long duplicateCount,
            long uniqueShapesCount,
            long indexedIptCount,
            long candidateIptCount,
            long vaultedIptCount,
            bool isSitePropIndexInProgress,
            bool anyIndexingErrors)
            : base(true)
        {
            DuplicateRatio = 0.0;

            DuplicateCount = duplicateCount;
            UniqueShapesCount = uniqueShapesCount;
            IndexedIptCount = indexedIptCount;
            CandidateIptCount = candidateIptCount;
            VaultedIptCount = vaultedIptCount;
            AnyIndexingErrors = anyIndexingErrors;
            IsSitePropIndexInProgress = isSitePropIndexInProgress;

            // With no candidates the ratio stays 0.0 rather than becoming infinity or NaN.
            // Otherwise 25 duplicates among 200 candidates gives 12.5.
            if (candidateIptCount > 0)
            {
                DuplicateRatio = (DuplicateCount * 100.0) / candidateIptCount;
            }
        }

        /// <summary>
        /// The snapshot's group count becomes UniqueShapesCount; dupStatus and its Snapshot are
        /// dereferenced directly.
        /// </summary>
        public static DSDashboardData MapFrom(DuplicateSearchStatus dupStatus)
        {
            var snapshot = dupStatus.Snapshot;
            return new DSDashboardData(
                snapshot.DuplicateFileCount,
                snapshot.DuplicateFileGroupsCount,
                snapshot.IndexedFileCount,
                snapshot.CandidateFileCount,
                snapshot.VaultedFileCount,
                dupStatus.SiteSearchIndexingStatus == IndexingStatus.InProgress,
                dupStatus.AnyFailedIndexedJobs
                );
        }
    }
}
