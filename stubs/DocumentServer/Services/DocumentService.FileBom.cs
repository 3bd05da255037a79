// Stand-in for the document server's file BOM (DocumentService.SetBomByFileId, GetBOMByFileId): the
// BOM that a job extracted from a design file, kept with the file version in the store.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<FileBom> FileBoms = new List<FileBom>();
    }

    public class FileBom
    {
        public long FileId { get; set; }
        public BOM Bom { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        /// <summary> Sets the BOM of the file version, in place of the one it had. </summary>
        public void SetBomByFileId(long fileId, BOM bom)
        {
            Write((d, u) =>
            {
                FileOf(d, fileId);
                d.FileBoms.RemoveAll(b => b.FileId == fileId);
                d.FileBoms.Add(new FileBom { FileId = fileId, Bom = bom });
            });
        }

        /// <summary> The BOM of the file version, or null when it has none. </summary>
        public BOM GetBOMByFileId(long fileId)
        {
            return Read((d, u) => d.FileBoms.Where(b => b.FileId == FileOf(d, fileId).Id).Select(b => b.Bom).FirstOrDefault());
        }
    }
}
