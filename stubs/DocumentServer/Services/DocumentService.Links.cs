// Stand-in for the document server's links (Autodesk.Connectivity.WebServices.DocumentService):
// links from a folder or custom object to other entities, kept in the store.
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        /// <summary>
        /// Links the parent (a folder, "FLDR", or a custom object, "CUSTENT") to each entity; an entity
        /// it already links to is not linked twice. Gives the ids of the entities that are now linked.
        /// </summary>
        public long[] AddLinks(string parentClassId, long parentId, string[] toClassIds, long[] toIds)
        {
            return Write((d, u) =>
            {
                if (parentClassId == "FLDR" && d.Folders.All(f => f.Id != parentId))
                    throw Fault(ErrorNotFound, "No such folder.");
                if (parentClassId == "CUSTENT")
                    throw Fault(ErrorNotFound, "No such custom object.");  // the store keeps no custom objects
                if (parentClassId != "FLDR")
                    throw Fault(ErrorNotSupported, "Only folders and custom objects hold links.");
                for (int i = 0; i < toIds.Length; i++)
                {
                    if (!d.Links.Any(l => l.ParentClassId == parentClassId && l.ParentId == parentId && l.ToClassId == toClassIds[i] && l.ToId == toIds[i]))
                        d.Links.Add(new StoreLink { Id = d.NewId(), ParentClassId = parentClassId, ParentId = parentId, ToClassId = toClassIds[i], ToId = toIds[i] });
                }
                return toIds;
            });
        }

        /// <summary> Removes the links of each parent (at the same position) to each entity. </summary>
        public void DeleteLinks(string[] parentClassIds, long[] parentIds, string[] toClassIds, long[] toIds)
        {
            Write((d, u) =>
            {
                for (int i = 0; i < toIds.Length; i++)
                    d.Links.RemoveAll(l => l.ParentClassId == parentClassIds[i] && l.ParentId == parentIds[i] && l.ToClassId == toClassIds[i] && l.ToId == toIds[i]);
            });
        }
    }
}
