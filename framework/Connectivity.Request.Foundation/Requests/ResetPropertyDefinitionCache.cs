using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// Drops what the client keeps of the property definitions, so the next read comes from the
    /// server. The definition requests here keep nothing between requests (GetPropertyDefinitions
    /// reads the server every time), so there is nothing to drop.
    /// </summary>
    public class ResetPropertyDefinitionCache : RequestBase, Connectivity.Request.Common.IRequest
    {
        public ResetPropertyDefinitionCache(Connection connection, bool resetAll)
        {
        }

        public override void Execute(RequestContext context)
        {
        }
    }
}
