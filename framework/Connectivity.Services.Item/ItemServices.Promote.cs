using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// Promote: files (or the primary files of items) are queued, ordered, turned into items in
    /// edit linked to them, and the results read back by the promote's time.
    /// </summary>
    public partial class ItemServices
    {
        /// <summary> Queues the file versions to become items (autoAssignFirstDuplicate: the server links one item per file in any case). </summary>
        public void AddFilesToPromote(Connection connection, IEnumerable<long> fileVersionIds, bool autoAssignFirstDuplicate, WS.ItemAssignAll assignAll)
        {
            Service(connection).AddFilesToPromote(fileVersionIds.ToArray(), assignAll);
        }

        /// <summary> Queues the primary files of the items, to update the items from them. </summary>
        public void UpdatePromoteComponents(Connection connection, IEnumerable<ItemRevision> itemRevisions, bool autoAssignFirstDuplicate, bool assignChildren)
        {
            Service(connection).UpdatePromoteComponents(itemRevisions.Select(i => i.IterationID).ToArray());
        }

        /// <summary> The order of the queued components; the promote's time comes back in timestamp. </summary>
        public WS.GetPromoteOrderResults GetPromoteComponentOrder(Connection connection, out DateTime timestamp)
        {
            WS.GetPromoteOrderResults order = Service(connection).GetPromoteComponentOrder();
            timestamp = order.Timestamp;
            return order;
        }

        public void PromoteComponents(Connection connection, DateTime timestamp, long[] componentIds)
        {
            Service(connection).PromoteComponents(timestamp, componentIds);
        }

        public void PromoteComponentLinks(Connection connection, long[] componentIds)
        {
            Service(connection).PromoteComponentLinks(componentIds);
        }

        /// <summary> The items the promote made (added) or opened (updated), so marked, with their file links; the items are its roots. </summary>
        public ItemsAndFiles GetPromoteComponentsResults(Connection connection, DateTime timestamp)
        {
            List<ItemRevision> items = Wrap(connection, Service(connection).GetPromoteComponentsResults(timestamp));
            items.ForEach(i => i.Status |= i.IsNew ? ItemRevision.EItemState.e_ITEM_ADDED_SUCCEEDED : ItemRevision.EItemState.e_ITEM_UPDATE_SUCCEEDED);
            List<ItemFileLink> links = items.Count == 0 ? new List<ItemFileLink>() : GetItemFileLinks(connection, items.Select(i => i.IterationID).ToArray());
            return new ItemsAndFiles(items, links, items.Select(i => i.IterationID).ToList(), new List<long>());
        }
    }
}
