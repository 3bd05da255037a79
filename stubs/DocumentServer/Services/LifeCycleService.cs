// Stand-in for the document server's lifecycle service (Autodesk.Connectivity.WebServices.LifeCycleService):
// reads the lifecycle definitions, with their states, that the store holds.
namespace Autodesk.Connectivity.WebServices
{
    public partial class LifeCycleService : WebServiceBase
    {
        public LfCycDef[] GetAllLifeCycleDefinitions()
        {
            return Read((d, u) => d.LfCycDefs.ToArray());
        }
    }
}
