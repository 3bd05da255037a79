// Stand-in for the document server's document service: the associations of files and the paths of
// the files linked to them (their parents or children). The stand-in's store keeps no links between
// files (adding and checking in take the links and drop them), so each file asked about has none.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>The associations of one file.</summary>
    public partial class FileAssocArray
    {
        public FileAssoc[] FileAssocs { get; set; }
    }

    public partial class DocumentService
    {
        /// <summary> For each file version, its associations. </summary>
        public FileAssocArray[] GetFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            return Read((d, u) => fileIds.Select(id => new FileAssocArray { FileAssocs = new FileAssoc[0] }).ToArray());
        }

        /// <summary> For each file version, the paths of its linked files. </summary>
        public FilePathArray[] GetAssociatedFilePathsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            return Read((d, u) => fileIds.Select(id => new FilePathArray { FilePaths = new FilePath[0] }).ToArray());
        }

        /// <summary> For each file (latest version of each master), its associations. </summary>
        public FileAssocArray[] GetLatestFileAssociationsByMasterIds(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return Read((d, u) => fileMasterIds.Select(id =>
            {
                Latest(d, id);
                return new FileAssocArray { FileAssocs = new FileAssoc[0] };
            }).ToArray());
        }
    }
}
