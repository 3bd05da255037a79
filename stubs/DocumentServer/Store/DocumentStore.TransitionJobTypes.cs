// Stand-in for the document server's table of the custom job types queued when a lifecycle state
// transition runs, as part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<LfCycTransJobTypes> LfCycTransJobTypes = new List<LfCycTransJobTypes>();
    }
}

namespace Autodesk.Connectivity.WebServices
{
    /// <summary> The custom job types of one lifecycle state transition. </summary>
    public class LfCycTransJobTypes
    {
        public long TransId { get; set; }
        public string[] JobTypes { get; set; }
    }
}
