/*
 * Counts how many values each link property definition holds across all change orders. It reads
 * every definition, every change order and the item masters linked to those change orders. It then
 * asks for those items' property values in a single call and counts them by definition id. Every
 * definition is a key in the result, and it stays at 0 when no values are found.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests.AssociationProperties;
using Connectivity.Request.Runtime;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Foundation
{
    public static partial class FoundationRequestWrapper
    {
        /// <summary>
        /// How many values each link property definition has: the values of the item rows on all
        /// change orders (the link class the server keeps them for, "CO_ITEM_ROW").
        /// </summary>
        public static Dictionary<PropertyDefinition, long> GetAssociationPropertyDefinitionUsageCounts(string entityClassId)
        {
            var connection = ExplorerApp.Application.GetVdfConnection();
            GetAssociationPropertyDefinitions request = new GetAssociationPropertyDefinitions(connection);
            request.Execute(new RequestContext());
            // Every definition starts at 0, so definitions without values still appear in the
            // result.
            Dictionary<PropertyDefinition, long> counts = request.Result.ToDictionary(d => d, d => 0L);
            WS.ChangeOrderService service = connection.WebServiceManager.ChangeOrderService;
            long[] changeOrderIds = service.GetAllChangeOrders().Select(c => c.Id).ToArray();
            // This makes one association call per change order, and only associations of the item
            // class are kept; an item linked to several change orders is listed once.
            long[] itemMasterIds = changeOrderIds.SelectMany(id => service.GetAssociationsByChangeOrderId(id))
                .Where(a => a.EntityClassId == WS.ChangeOrderService.ItemClass).Select(a => a.MasterId).Distinct().ToArray();
            // With no change orders, items or definitions there is nothing to query, so the zero
            // counts are returned.
            if (changeOrderIds.Length == 0 || itemMasterIds.Length == 0 || counts.Count == 0)
                return counts;
            ILookup<long, WS.ChangeOrderItemPropInst> values = service.GetItemPropertiesByChangeOrderIds(changeOrderIds,
                counts.Keys.Select(d => d.Id).ToArray(), itemMasterIds).ToLookup(v => v.Inst.PropDefId);
            // The keys are copied first because assigning into the dictionary while enumerating
            // its own keys would throw; for example, three values with PropDefId 7 set definition
            // 7 to 3.
            foreach (PropertyDefinition definition in counts.Keys.ToList())
                counts[definition] = values[definition.Id].Count();
            return counts;
        }
    }
}
