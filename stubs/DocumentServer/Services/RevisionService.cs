// Stand-in for the document server's revision service (Autodesk.Connectivity.WebServices.RevisionService):
// reads the revision schemes and value sequences that the store holds.
namespace Autodesk.Connectivity.WebServices
{
    public partial class RevisionService : WebServiceBase
    {
        public RevDefInfo GetAllRevisionDefinitionInfo()
        {
            return Read((d, u) => new RevDefInfo { RevDefArray = d.RevDefs.ToArray(), RevSeqArray = d.RevSeqs.ToArray() });
        }
    }
}
