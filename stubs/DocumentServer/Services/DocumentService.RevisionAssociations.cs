// Stand-in for the document server's document service: the associations of file versions as of a
// revision. The stand-in's store keeps no links between files, so each file asked about has none.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        /// <summary> For each file version, its associations within its revision. </summary>
        public FileAssocArray[] GetRevisionFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return Read((d, u) => fileIds.Select(id => new FileAssocArray { FileAssocs = new FileAssoc[0] }).ToArray());
        }
    }
}
