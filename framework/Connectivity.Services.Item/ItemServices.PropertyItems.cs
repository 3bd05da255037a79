using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> The values the item iterations hold of the properties (by definition id); a property without a value gives no entry. </summary>
        public List<PropertyItem> GetPropertyItems(Connection connection, List<long> iterationIds, List<long> propertyDefinitionIds)
        {
            GetPropertyDefinitions definitions = new GetPropertyDefinitions(connection, "ITEM");
            definitions.Execute(new RequestContext());
            return Service(connection).GetItemProperties(iterationIds.ToArray(), propertyDefinitionIds.ToArray())
                .Select(v => new PropertyItem(v.EntityId, definitions.Result[v.PropDefId], v.Val)).ToList();
        }
    }
}
