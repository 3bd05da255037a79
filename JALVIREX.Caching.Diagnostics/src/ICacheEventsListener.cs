using JALVIREX.Service.Contracts;

namespace JALVIREX.Caching.Diagnostics
{
    /// <summary>
    /// Any cache's observer should implement this interface
    /// </summary>
    public interface ICacheEventsListener
    {
        /// <summary>
        /// Called when an item is fetched from the cache
        /// </summary>
        void OnItemFetched(CacheItemMetaData metadata);

        /// <summary>
        /// Called when an item is added to the cache
        /// </summary>
        void OnItemAdded(CacheItemMetaData metadata);

        /// <summary>
        /// Called when an item is removed from the cache
        /// </summary>
        void OnItemRemoved(string cacheKey);
        
        /// <summary>
        /// Called when the cache is cleared
        /// </summary>
        void OnCacheCleared(FrameworkCacheNames cacheName);
    }
}
