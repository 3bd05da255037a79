using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> The latest items whose latest BOM holds the item (by master id) as a row. </summary>
        public List<ItemRevision> GetWhereUsedItemRevisions(Connection connection, long masterId)
        {
            WS.Item[] latest = Service(connection).GetAllLatestItems();
            HashSet<long> parentIds = new HashSet<long>(Service(connection).GetItemBOMAssociationsByItemIds(latest.Select(i => i.Id).ToArray())
                .Where(a => a.CldItemMasterID == masterId).Select(a => a.ParItemID));
            return Wrap(connection, latest.Where(i => parentIds.Contains(i.Id)));
        }
    }
}
