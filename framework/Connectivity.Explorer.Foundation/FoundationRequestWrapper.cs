using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;

namespace Connectivity.Explorer.Foundation
{
    /// <summary> The property-definition requests the explorer's commands run under the signed-in connection. </summary>
    public static partial class FoundationRequestWrapper
    {
        /// <summary> The definitions of one entity class (e.g. "FILE"), keyed by system name. </summary>
        public static PropertyDefinitionDictionary GetPropertyDefinitions(string entityClassId)
        {
            GetPropertyDefinitions request = new GetPropertyDefinitions(ExplorerApp.Application.GetVdfConnection(), entityClassId);
            request.Execute(new RequestContext());
            return request.Result;
        }

        /// <summary> The definition of a system name, from all classes; null when there is none. </summary>
        public static PropertyDefinition GetPropertyDefinition(string systemName)
        {
            PropertyDefinition definition;
            return systemName != null && GetPropertyDefinitions(null).TryGetValue(systemName, out definition) ? definition : null;
        }
    }
}
