using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Foundation
{
    public static partial class FoundationRequestWrapper
    {
        /// <summary> The definition with the id among those of the entity class; null when there is none. </summary>
        public static PropertyDefinition GetPropertyDefinitionFromId(string entityClassId, long id)
        {
            return GetPropertyDefinitions(entityClassId)[id];
        }
    }
}
