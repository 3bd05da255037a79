// Stand-in for the document server's property-definition assignment of custom objects
// (Autodesk.Connectivity.WebServices.CustomEntityService): the store keeps custom object
// definitions but no custom objects, so every custom object id is unknown.
namespace Autodesk.Connectivity.WebServices
{
    public partial class CustomEntityService
    {
        /// <summary> Adds and removes property definitions on the custom objects; refused for an object the store does not hold. </summary>
        public long[] UpdateCustomEntityPropertyDefinitions(long[] customEntityIds, long[] addPropDefIds, long[] removePropDefIds)
        {
            return Read((d, u) =>
            {
                if (customEntityIds.Length > 0)
                    throw Fault(ErrorNotFound, "No such custom object.");
                return customEntityIds;
            });
        }
    }
}
