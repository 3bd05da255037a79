using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.Item;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary> Lifecycle rollback of the items on a change order (the order must hold the item). </summary>
    public static class ChangeOrderServiceGatewayExtensions
    {
        /// <summary> The iteration whose lifecycle state a rollback of the item on the order returns to. </summary>
        public static ItemRevision GetLifecycleRollbackTargetItem(this ChangeOrderServiceGateway gateway, Connection connection, long changeOrderId, long itemMasterId)
        {
            CheckItemOnOrder(gateway, connection, changeOrderId, itemMasterId);
            return ItemServices.Instance.GetLifecycleRollbackTargetItem(connection, itemMasterId);
        }

        /// <summary> Returns the item to the lifecycle state of the target iteration; the result is the item's new iteration. </summary>
        public static ItemRevision ItemRollbackLifecycleState(this ChangeOrderServiceGateway gateway, Connection connection, long changeOrderId, long targetIterationId)
        {
            return ItemServices.Instance.ItemRollbackLifecycleState(connection, targetIterationId);
        }

        private static void CheckItemOnOrder(ChangeOrderServiceGateway gateway, Connection connection, long changeOrderId, long itemMasterId)
        {
            ChangeOrder changeOrder = gateway.GetChangeOrderById(connection, changeOrderId);
            if (!changeOrder.AssociatedItemMasterIds.Contains(itemMasterId))
                throw new System.InvalidOperationException("The item is not on change order " + changeOrder.Number + ".");
        }
    }
}
