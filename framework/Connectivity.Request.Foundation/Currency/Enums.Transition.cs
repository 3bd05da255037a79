namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> When a transition queues a job to synchronize file properties (LifecycleTransition.SyncPropJobOption). </summary>
    public enum SyncPropJobEnum
    {
        Never = 1,
        Always = 2
    }

    /// <summary> The item-file link check of a transition (LifecycleTransition.ItemFileLinksAreUpToDate / ItemFileLinksAreReleased); above Ignore, the flags of the related file types checked. </summary>
    public enum ItemFileLinkStatus
    {
        Ignore = 1
    }
}
