using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Services;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Shared
{
    /// <summary> Property helpers of a running request. </summary>
    public partial class PropertyUtils
    {
        private readonly RequestContext m_context;

        public PropertyUtils(RequestContext rContext)
        {
            m_context = rContext;
        }

        /// <summary> The request's definition of the system name, or null when it has none. </summary>
        public PropertyDefinition GetPropertyDefinition(string systemName)
        {
            PropertyDefinitionDictionary propDefs = PropertyDefinitionExtensions.GetDefinitions(m_context);
            return propDefs == null ? null : propDefs[systemName];
        }
    }
}
