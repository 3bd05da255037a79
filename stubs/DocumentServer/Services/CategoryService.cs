// Stand-in for the document server's category service (Autodesk.Connectivity.WebServices.CategoryService):
// reads the categories of an entity class that the store holds.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class CategoryService : WebServiceBase
    {
        public Cat[] GetCategoriesByEntityClassId(string entityClassId, bool bActiveOnly)
        {
            return Read((d, u) => d.Cats.Where(c => entityClassId == null || c.EntClassId == entityClassId).ToArray());
        }
    }
}
