/*
 * Exposes the framework caches as a service. Every member forwards directly to the static
 * CacheSniffer, either for caching as a whole (enabling, disabling, checking) or for the cache
 * chosen by a FrameworkCacheNames value. Nothing is stored here; all state lives in CacheSniffer.
 */
using JALVIREX.Caching.Diagnostics;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;

namespace JALVIREX.Core.Extensions.Services
{
    public class JalvirexFrameworkService:ServiceBase
    {
        public void DisableCache()
        {
            CacheSniffer.DisableCache();
        }

        public void EnableCache()
        {
            CacheSniffer.EnableCache();
        }

        public bool IsCacheEnabled()
        {
            return CacheSniffer.IsCachingEnabled;
        }

        public void ClearCache(FrameworkCacheNames cacheName)
        {
            CacheSniffer.ClearCache(cacheName);
        }

        public IEnumerable<CacheItemMetaData> GetAllItems(FrameworkCacheNames cacheName)
        {
            return CacheSniffer.GetAllItems(cacheName);
        }

        public CachePropertiesModel GetCacheProperties(FrameworkCacheNames cacheName)
        {
            return CacheSniffer.GetCacheProperties(cacheName);
        }

        public void SaveCacheProperties(CachePropertiesModel properties, FrameworkCacheNames cacheName)
        {
            CacheSniffer.SaveCacheProperties(properties, cacheName);
        }

        /// <summary>
        /// Returns the bool from CacheSniffer.RemoveItem unchanged, for the given key in the chosen
        /// cache.
        /// </summary>
        public bool RemoveItem(FrameworkCacheNames cacheName, string cacheKey)
        {
            return CacheSniffer.RemoveItem(cacheName, cacheKey);
        }

    }
}
