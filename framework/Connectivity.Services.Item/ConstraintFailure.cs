namespace Connectivity.Services.Item
{
    /// <summary> A property constraint (policy) that an item's value does not meet. </summary>
    public class ConstraintFailure
    {
        public ConstraintFailure(long entityId, string itemNum, long propConstraintId)
        {
            EntityID = entityId;
            ItemNum = itemNum;
            PropConstraintID = propConstraintId;
        }

        /// <summary> The item master the failure is of. </summary>
        public long EntityID { get; private set; }

        /// <summary> The item's number. </summary>
        public string ItemNum { get; private set; }

        public long PropConstraintID { get; private set; }
    }
}
