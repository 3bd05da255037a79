// Stand-in for the document server's link table: a link from a folder or custom object to
// another entity (file master, folder, custom object), kept in the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public class StoreLink
    {
        public long Id;
        public string ParentClassId;
        public long ParentId;
        public string ToClassId;
        public long ToId;
    }

    public partial class StoreData
    {
        public List<StoreLink> Links = new List<StoreLink>();
    }
}
