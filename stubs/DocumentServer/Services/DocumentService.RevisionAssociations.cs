// Stand-in for the document server's document service: the associations of file versions as of a
// revision. The stand-in's store keeps the associations added through it (the version's own links),
// and gives those of the asked types: as parent when child types are asked, as child when parent
// types are; a parent file once, in its newest version that links.
using System;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        /// <summary> For each file version, its associations within its revision. </summary>
        public FileAssocArray[] GetRevisionFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return Read((d, u) => fileIds.Select(id => new FileAssocArray
            {
                FileAssocs = d.Associations
                    .Where(a => (a.ParFileId == id && Asked(childAssociationType, a.Typ)) || (a.CldFileId == id && Asked(parentAssociationType, a.Typ)))
                    // A parent file linking the version in several of its versions counts once, in its newest.
                    .GroupBy(a => Tuple.Create(d.Files.First(f => f.Id == a.ParFileId).MasterId, a.CldFileId, a.Typ)).Select(g => g.OrderBy(a => a.ParFileId).Last())
                    .Select(a => new FileAssoc
                    {
                        Id = a.Id, ParFile = d.Files.First(f => f.Id == a.ParFileId), CldFile = d.Files.First(f => f.Id == a.CldFileId),
                        Typ = a.Typ, Source = a.Source, RefId = a.RefId
                    }).ToArray()
            }).ToArray());
        }
    }
}
