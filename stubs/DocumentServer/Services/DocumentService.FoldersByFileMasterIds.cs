// Stand-in for the document server's folders of several files (Autodesk.Connectivity.WebServices.DocumentService.GetFoldersByFileMasterIds):
// for each file master, the folders that hold the file.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class FolderArray
    {
        public Folder[] Folders { get; set; }
    }

    public partial class DocumentService
    {
        public FolderArray[] GetFoldersByFileMasterIds(long[] fileMasterIds)
        {
            return fileMasterIds.Select(id => new FolderArray { Folders = GetFoldersByFileMasterId(id) }).ToArray();
        }
    }
}
