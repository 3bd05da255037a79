// Stand-in for the document server's revision tables: the revision part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<RevDef> RevDefs = new List<RevDef>();
        public List<RevSeq> RevSeqs = new List<RevSeq>();
    }
}
