// Stand-in for the document server's lifecycle service (Autodesk.Connectivity.WebServices.LifeCycleService):
// reads the lifecycle definitions, with their states and the transitions between them, that the store holds.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class LifeCycleService : WebServiceBase
    {
        public LfCycDef[] GetAllLifeCycleDefinitions()
        {
            return Read((d, u) => d.LfCycDefs.Select(l =>
            {
                l.TransArray = d.LfCycTranss.Where(t => (l.StateArray ?? new LfCycState[0]).Any(s => s.Id == t.FromId)).ToArray();
                return l;
            }).ToArray());
        }
    }
}
