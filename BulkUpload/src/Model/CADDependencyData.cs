/*
 * Abstract base holding scan state for a CAD file: a scan status, a child filter value, a
 * Dependencies object, and a case-insensitive map from child path to reference id.
 */
using System.Collections.Generic;

namespace BulkUpload.Model
{
    public abstract class CADDependencyData
    {
        /// <summary>
        /// Keys compare with the current culture ignoring case, so paths differing only in letter
        /// case share one entry.
        /// </summary>
        private Dictionary<string, string> m_childrenPathToRefId;
        public Dependencies Dependencies { get; set; }
        public enum ScanStatusType
        {
            enumUnscanned,
            enumSucessfullyScanned,
            enumMissingReference,
            enumInternalError,
            enumFailedToOpen,
            enumVersionNotSupported,
            enumIssuesInChildren,
            enumUnproductionVersion,
            enumUnloadXref
        }
        public enum ChildFilterParams
        {
            enumNone,
            enumContainsMissingFiles,
            enumContainsInvalidFormatFiles,
            /// <summary>
            /// Set to 4 rather than 3, so the nonzero values 1, 2 and 4 are distinct bits.
            /// </summary>
            enumContainsUnableToReadFiles = 4

        }
        public ScanStatusType ScanStatus { get; set; }
        public ChildFilterParams AnyChildFilterParams { get; set; }
        protected CADDependencyData()
        {
            ScanStatus = ScanStatusType.enumUnscanned;

            Dependencies = new Dependencies();

            m_childrenPathToRefId = new Dictionary<string, string>(System.StringComparer.CurrentCultureIgnoreCase);

            AnyChildFilterParams = ChildFilterParams.enumNone;
        }

        public virtual void AddChildPathToRefId(string fileName, string refId)
        {
            // Indexer assignment overwrites the id for an existing path instead of throwing on
            // duplicates.
            m_childrenPathToRefId[fileName] = refId;
        }

        public virtual bool GetRefIdByChildPath(string filename,out string refId)
        {
            // Returns false and sets refId to null when the path is absent.
            return m_childrenPathToRefId.TryGetValue(filename, out refId);
        }
    }
}
