/*
 * Adds to ItemCOUIEnablementCache, through a C# extension block, a property that copies the
 * cache's seven item and change-order switches into one ItemCOUIEnablement, and a method that
 * copies such an object's switches back. Reading the property and passing an edited copy to
 * UpdateCache is the whole round trip, with nothing kept between the two calls.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The enablement cache's switches as one ItemCOUIEnablement, read and written together. </summary>
    public static class ItemCOUIEnablementCacheSettings
    {
        /// <summary>
        /// The members below are called as if the cache declared them: cache.ItemCOUIEnablement and
        /// cache.UpdateCache(settings, persist).
        /// </summary>
        extension(ItemCOUIEnablementCache cache)
        {
            public ItemCOUIEnablement ItemCOUIEnablement
            {
                get
                {
                    // Each read builds a new object, so editing it changes nothing in the cache
                    // until it is passed to UpdateCache.
                    return new ItemCOUIEnablement
                    {
                        ItemEnabled = cache.ItemEnabled,
                        AllowItemOverride = cache.AllowItemOverride,
                        AssignItemEnabled = cache.AssignItemEnabled,
                        COEnabled = cache.COEnabled,
                        AllowCOOverride = cache.AllowCOOverride,
                        ItemAssignDuplicatesEnabled = cache.ItemAssignDuplicatesEnabled,
                        AllowItemAssignDuplicatesOverride = cache.AllowItemAssignDuplicatesOverride,
                    };
                }
            }

            /// <summary> Takes the switches of the settings (persistState: the caller's read state; the cache lives for the session). </summary>
            public void UpdateCache(ItemCOUIEnablement enablement, bool persistState)
            {
                // The switches are copied one by one, so the cache holds no reference to the
                // settings object; a null one throws here before any switch changes.
                cache.ItemEnabled = enablement.ItemEnabled;
                cache.AllowItemOverride = enablement.AllowItemOverride;
                cache.AssignItemEnabled = enablement.AssignItemEnabled;
                cache.COEnabled = enablement.COEnabled;
                cache.AllowCOOverride = enablement.AllowCOOverride;
                cache.ItemAssignDuplicatesEnabled = enablement.ItemAssignDuplicatesEnabled;
                cache.AllowItemAssignDuplicatesOverride = enablement.AllowItemAssignDuplicatesOverride;
            }
        }
    }
}
