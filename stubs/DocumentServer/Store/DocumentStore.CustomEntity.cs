// Stand-in for the document server's custom-object tables: the custom object definitions of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<CustEntDef> CustEntDefs = new List<CustEntDef>();
    }
}
