// Stand-in for the document server's custom-object service (Autodesk.Connectivity.WebServices.CustomEntityService):
// the custom object definitions kept in the store.
namespace Autodesk.Connectivity.WebServices
{
    public partial class CustomEntityService : WebServiceBase
    {
        public CustEntDef[] GetAllCustomEntityDefinitions()
        {
            return Read((d, u) => d.CustEntDefs.ToArray());
        }
    }
}
