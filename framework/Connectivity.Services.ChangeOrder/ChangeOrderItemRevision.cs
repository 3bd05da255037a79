namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A change order that holds an item, for the item's change-order tab and tooltips.</summary>
    public class ChangeOrderItemRevision
    {
        public ChangeOrderItemRevision(ChangeOrder changeOrder, long itemMasterId)
        {
            ChangeOrder = changeOrder;
            ItemMasterId = itemMasterId;
        }

        public ChangeOrder ChangeOrder { get; private set; }
        public long ItemMasterId { get; private set; }
    }
}
