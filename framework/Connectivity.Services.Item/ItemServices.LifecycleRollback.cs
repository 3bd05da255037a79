using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> The iteration whose lifecycle state a rollback of the item returns to. </summary>
        public ItemRevision GetLifecycleRollbackTargetItem(Connection connection, long masterId)
        {
            return Wrap(connection, Service(connection).GetItemLifeCycleRollbackTarget(masterId));
        }

        /// <summary> Returns the item to the lifecycle state of the iteration; the result is the item's new iteration. </summary>
        public ItemRevision ItemRollbackLifecycleState(Connection connection, long targetIterationId)
        {
            return Wrap(connection, Service(connection).RollbackItemLifeCycleState(targetIterationId));
        }
    }
}
