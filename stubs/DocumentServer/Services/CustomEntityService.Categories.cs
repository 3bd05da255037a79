// Stand-in for the document server's category change of custom objects
// (Autodesk.Connectivity.WebServices.CustomEntityService): the store keeps custom object
// definitions but no custom objects, so every custom object id is unknown.
namespace Autodesk.Connectivity.WebServices
{
    public partial class CustomEntityService
    {
        /// <summary> Gives each custom object the category at the same position; refused for an object the store does not hold. </summary>
        public long[] UpdateCustomEntityCategories(long[] customEntityIds, long[] categoryIds)
        {
            if (customEntityIds.Length != categoryIds.Length)
                throw Fault(ErrorNotSupported, "One category is needed for each custom object.");
            return Read((d, u) =>
            {
                if (customEntityIds.Length > 0)
                    throw Fault(ErrorNotFound, "No such custom object.");
                return customEntityIds;
            });
        }
    }
}
