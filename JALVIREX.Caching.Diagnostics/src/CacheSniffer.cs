using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.Core.Caching;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Caching.Diagnostics
{
    /// <summary>
    /// On-Off event handler
    /// </summary>
    /// <param name="enable"></param>
    public delegate void CacheOnOffEventHandler(bool enable);

    /// <summary>
    /// This class provides all the functionalities that are required to control the caching mechanism
    /// </summary>
    public class CacheSniffer
    {
        /// <summary>
        /// Event to be handled when someone subscribes it
        /// </summary>
        public static event CacheOnOffEventHandler CacheOnOffEvent;

        /// <summary>
        /// Bit to control of the caching is enabled or disabled
        /// </summary>
        public static bool IsCachingEnabled
        {
            get
            {
                return FrameworkCacheConfigManager.Instance.IsCacheEnabled;
            }
        }

        /// <summary>
        /// This mehtod enables the caching
        /// </summary>
        public static void EnableCache()
        {
            FrameworkCacheConfigManager.Instance.EnableCache();

            //Raise cache On/Off event
            if (CacheOnOffEvent != null)
            {
                // The argument is read back from the config manager after the change, so handlers
                // see the stored state rather than an assumed true.
                CacheOnOffEvent(IsCachingEnabled);
            }
        }

        /// <summary>
        /// This method disables the caching
        /// </summary>
        public static void DisableCache()
        {
            // The event is raised after the state change and runs synchronously on the caller's
            // thread.
            FrameworkCacheConfigManager.Instance.DisableCache();

            //Raise cache On/Off event
            if (CacheOnOffEvent != null)
            {
                // Checking for null before raising avoids a NullReferenceException when no handler
                // is subscribed.
                CacheOnOffEvent(IsCachingEnabled);
            }
        }

        /// <summary>
        /// This method clears the cache
        /// </summary>
        public static void ClearCache(FrameworkCacheNames cacheName)
        {
            // Any other cache name is ignored without error.
            switch (cacheName)
            {
                // All falls through and clears the same GetReferencesResultCacheItem cache as
                // GetReferencesResultCache, the only cache there is.
                case FrameworkCacheNames.All:
                case FrameworkCacheNames.GetReferencesResultCache:
                    MemoryCacheHoard.Instance.GetCache<GetReferencesResultCacheItem>().Clear();
                    break;
            }
        }

        /// <summary>
        /// Returns the metadata of all the items present in a particular cache
        /// </summary>
        public static IEnumerable<CacheItemMetaData> GetAllItems(FrameworkCacheNames cacheName)
        {
            List<CacheItemMetaData> cacheItems = new List<CacheItemMetaData>();
            
            if (cacheName == FrameworkCacheNames.GetReferencesResultCache)
            {
                // The cast requires the hoard to hand back a FrameworkCache; another
                // implementation would throw InvalidCastException.
                var cache = (FrameworkCache<GetReferencesResultCacheItem>)MemoryCacheHoard.Instance.GetCache<GetReferencesResultCacheItem>();

                foreach (var item in cache.GetAllItems())
                {
                    // Copy all the item to meta data object
                    var metaData = ((GetReferencesResultCacheItem)item.Value).CopyToMetadata(item.Key);
                    // Every listed item is marked Add because no earlier action is recorded for
                    // existing entries.
                    metaData.LastCacheAction = CacheActions.Add;

                    cacheItems.Add(metaData);
                }

                return cacheItems;
            }

            // Only GetReferencesCache can be listed; every other name throws.
            throw new InvalidOperationException(Resource.InvalidCacheName);
        }

        /// <summary>
        /// Returns the properties of the cache
        /// </summary>
        public static CachePropertiesModel GetCacheProperties(FrameworkCacheNames cacheName)
        {
            var properties = new CachePropertiesModel();
            // GetFrameworkCacheTypes throws for any name other than GetReferencesCache, before the
            // null check runs.
            var config = FrameworkCacheConfigManager.Instance.GetConfiguration(GetFrameworkCacheTypes(cacheName));

            // With no configuration, IsAvailable keeps its default and the remaining fields are
            // left unset.
            if (config != null)
            {
                properties.IsAvailable = true;
                properties.Expiration = config.Expiration.ToString();
                properties.ExpirationTime = config.ExpirationTime;
                properties.PollingInterval = config.PollingInterval;
                properties.PhysicalMemoryLimitPer = config.PhysicalMemoryLimitPer;
                properties.TotalMemoryLimitMB = config.TotalMemoryLimitMB;
            }

            return properties;
        }

        /// <summary>
        /// The functintion is used to update config value
        /// </summary>
        public static void SaveCacheProperties(CachePropertiesModel properties, FrameworkCacheNames cacheName)
        {
            FrameworkCacheConfig config = FrameworkCacheConfigManager.Instance.GetConfiguration(GetFrameworkCacheTypes(cacheName));

            if (config != null)
            {
                // Only the exact, case-sensitive text "Sliding" selects sliding expiration; any
                // other value, including null, selects absolute.
                config.SetExpiration("Sliding".Equals(properties.Expiration) ? ExpirationType.Sliding : ExpirationType.Absolute);
                config.SetExpirationTime(properties.ExpirationTime);
                config.SetPollingInterval(properties.PollingInterval);
                config.SetPhysicalMemoryLimitPer(properties.PhysicalMemoryLimitPer);
                config.SetTotalMemoryLimitMB(properties.TotalMemoryLimitMB);

                // The cache is emptied after the settings change, so every stored item is dropped
                // and later reads refill it.
                ClearCache(cacheName);
            }
        }

        /// <summary>
        /// Removes the specified item from the cache
        /// </summary>
        public static bool RemoveItem(FrameworkCacheNames cacheName, string cacheKey)
        {
            switch (cacheName)
            {
                case FrameworkCacheNames.GetReferencesResultCache:
                    var cache = MemoryCacheHoard.Instance.GetCache<GetReferencesResultCacheItem>();

                    if (cache == null)
                    {
                        throw new InvalidOperationException(String.Format(Resource.InstanceNotFound, FrameworkCacheNames.GetReferencesResultCache));
                    }

                    // The return value comes from the cache's own RemoveItem for the given key.
                    return cache.RemoveItem(cacheKey);
            }

            // Only GetReferencesCache supports removing single items; every other name throws.
            throw new InvalidOperationException(Resource.InvalidCacheName);
        }

        #region #Private methods

        /// <summary>
        /// Maps the FrameworkCacheNames to FrameworkCacheTypes
        /// </summary>
        private static FrameworkCacheTypes GetFrameworkCacheTypes(FrameworkCacheNames cacheName)
        {
            // GetReferencesCache is the only name mapped to a configuration type.
            switch (cacheName)
            {
                case FrameworkCacheNames.GetReferencesResultCache:
                    return FrameworkCacheTypes.FileReferencesCache;

                default:
                    throw new InvalidOperationException(Resource.InvalidCacheName);
            }
        }

        #endregion Private methods
    }
}
