// Stand-in for the document server's collaboration-site service
// (Autodesk.Connectivity.WebServices.SharePointService): the linked folders kept in the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class SharePointService : WebServiceBase
    {
        public SharePointFolder[] GetAllSharePointFolders()
        {
            return Read((d, u) => d.SharePointFolders.ToArray());
        }

        /// <summary>Replaces the linked folders with the given ones and returns what is stored.</summary>
        public SharePointFolder[] SetAllSharePointFolders(SharePointFolder[] folders)
        {
            Write((d, u) =>
            {
                d.SharePointFolders.Clear();
                d.SharePointFolders.AddRange((folders ?? new SharePointFolder[0]).Select(f => new SharePointFolder { Name = f.Name, FolderHTTPUrl = f.FolderHTTPUrl }));
            });
            return GetAllSharePointFolders();
        }
    }
}
