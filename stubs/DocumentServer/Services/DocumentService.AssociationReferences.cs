// Stand-in for the document server's document service: the reference ids of the links that file
// versions hold, as the reference-id migration saves them for several versions at once.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        /// <summary>
        /// For each parent version (entry i of each array), sets the reference id (and source and
        /// expected path) of its link to each child given, adding a link the store lacks. The
        /// extensions name the parent's owning application; the store keeps none.
        /// </summary>
        public void UpdateFileAssociationReferences(long[] fileIds, string[] extensions, FileAssocParam[][] associations)
        {
            Write((d, u) =>
            {
                for (int i = 0; i < fileIds.Length; i++)
                {
                    long parentId = fileIds[i];
                    if (!d.Files.Any(f => f.Id == parentId))
                        throw Fault(ErrorNotFound, "No such file.");
                    foreach (FileAssocParam param in associations[i] ?? new FileAssocParam[0])
                    {
                        if (!d.Files.Any(f => f.Id == param.CldFileId))
                            throw Fault(ErrorNotFound, "No such file.");
                        FileAssocLite link = d.Associations.FirstOrDefault(a => a.ParFileId == parentId && a.CldFileId == param.CldFileId && a.Typ == param.Typ);
                        if (link == null)
                        {
                            link = new FileAssocLite { Id = d.NewId(), ParFileId = parentId, CldFileId = param.CldFileId, Typ = param.Typ };
                            d.Associations.Add(link);
                        }
                        link.RefId = param.RefId;
                        link.Source = param.Source;
                        link.ExpectedVaultPath = param.ExpectedVaultPath;
                    }
                }
            });
        }
    }
}
