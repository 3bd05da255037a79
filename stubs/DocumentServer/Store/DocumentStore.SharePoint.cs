// Stand-in for the document server's table of linked collaboration-site folders, in the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<SharePointFolder> SharePointFolders = new List<SharePointFolder>();
    }
}
