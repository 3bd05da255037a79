// Stand-in for the document server's lookup of links by parent (Autodesk.Connectivity.WebServices.DocumentService.GetLinksByParentIds):
// the links the store keeps from the given parents, to entities of the given classes (all classes when none are given).
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class Link
    {
        public long Id { get; set; }
        public string ParEntClsId { get; set; }
        public long ParentId { get; set; }
        public string EntClsId { get; set; }
        public long ToEntId { get; set; }
    }

    public partial class DocumentService
    {
        public Link[] GetLinksByParentIds(long[] parentIds, string[] linkTypeClassIds)
        {
            return Read((d, u) => d.Links
                .Where(l => parentIds.Contains(l.ParentId) && (linkTypeClassIds == null || linkTypeClassIds.Length == 0 || linkTypeClassIds.Contains(l.ToClassId)))
                .Select(l => new Link { Id = l.Id, ParEntClsId = l.ParentClassId, ParentId = l.ParentId, EntClsId = l.ToClassId, ToEntId = l.ToId })
                .ToArray());
        }
    }
}
