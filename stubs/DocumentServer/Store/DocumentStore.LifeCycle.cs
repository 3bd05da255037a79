// Stand-in for the document server's category and lifecycle tables: their part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<Cat> Cats = new List<Cat>();
        public List<LfCycDef> LfCycDefs = new List<LfCycDef>();
    }
}
