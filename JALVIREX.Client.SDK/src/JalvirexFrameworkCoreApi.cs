using JALVIREX.Core.Extensions.Services;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    ///     For details on JALVIREX framework caching behavior,
    ///     read the documentation on <see cref="FrameworkCacheNames"/>
    /// </summary>
    public class JalvirexFrameworkCoreApi: IJalvirexFrameworkApi
    {

        /// <summary>
        ///     Disables the cache which means we do not want to get any cached file references and properties. 
        /// </summary>
        public void DisableCache()
        {
            // Affects the shared framework service state, so every later reference and property
            // lookup in the process skips the cache.
            new JalvirexFrameworkService().DisableCache();
        }

        /// <summary>
        ///     Enables the cache which means we want to get file references and properties from cache. 
        /// </summary>
        public void EnableCache()
        {
            // Re-enables cache use for later lookups; this call does not clear any entries.
            new JalvirexFrameworkService().EnableCache();
        }

        /// <summary>
        ///     Clears the cache of the specified JALVIREX framework cache. 
        /// </summary>
        public void ClearCache(FrameworkCacheNames cacheName)
        {
            // Clears only the named cache; the enabled or disabled setting is left as it was.
            new JalvirexFrameworkService().ClearCache(cacheName);
        }

        /// <summary>
        ///     CacheEnabled property determines whether we want to use cache
        /// </summary>
        /// <returns>true if cache is enabled</returns>
        public bool IsCacheEnabled()
        {
           // Reads the current flag from a fresh service object, so the value reflects state held
           // outside this class.
           return new JalvirexFrameworkService().IsCacheEnabled();
        }

        /// <summary>
        ///     Gets all the items in the cache.
        /// </summary>
        /// <param name="cacheName">The framework cache.</param>
        public IEnumerable<CacheItemMetaData> GetAllItems(FrameworkCacheNames cacheName)
        {
           // Returns item metadata for the named cache.
           return new JalvirexFrameworkService().GetAllItems(cacheName);
        }

        /// <summary>
        ///     Gets the cache properties of the framework cache.
        /// </summary>
        /// <param name="cacheName">The framework cache.</param>
        public CachePropertiesModel GetCacheProperties(FrameworkCacheNames cacheName)
        {
            return new JalvirexFrameworkService().GetCacheProperties(cacheName);
        }

        /// <summary>
        ///     Saves the cache properties of the framework cache.
        /// </summary>
        /// <param name="cacheName">The framework cache.</param>
        public void SaveCacheProperties(CachePropertiesModel properties, FrameworkCacheNames cacheName)
        {
            // Saves the properties for the named cache only.
            new JalvirexFrameworkService().SaveCacheProperties(properties, cacheName);
        }

        /// <summary>
        ///     Removed the item form the cache.
        /// </summary>
        /// <param name="cacheName">The framework cache name.</param>
        /// <param name="cacheKey">The cache key.</param>
        public bool RemoveItem(FrameworkCacheNames cacheName, string cacheKey)
        {
            // The boolean comes straight from the service for the given key.
            return new JalvirexFrameworkService().RemoveItem(cacheName, cacheKey);
        }
    }
}
