/*
 * Wraps a named MemoryCache that the Cache property builds lazily under m_lock. The build calls
 * GetCacheConfiguration and keeps the result in m_config: its limits shape the MemoryCache, and
 * SetItem applies its expiry rule to each item. Clear disposes and drops the cache, so the next
 * access builds an empty one from a fresh configuration. ItemFetched fires on hits, ItemAdded
 * after stores, and ItemRemoved from MemoryCache's removal callback.
 */
namespace JALVIREX.Core.Caching
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Globalization;
    using System.Runtime.Caching;

    /// <summary>
    /// A named in-memory cache (over <see cref="MemoryCache"/>) whose expiry and memory limits come
    /// from <see cref="GetCacheConfiguration"/>.
    /// </summary>
    internal abstract class FrameworkCache<T> : IFrameworkCache<T>, IDisposable where T : class
    {
        private readonly string m_name;
        private MemoryCache m_cache;
        private FrameworkCacheConfig m_config;
        private readonly object m_lock = new object();

        protected FrameworkCache(string name)
        {
            m_name = name;
        }

        public event EventHandler<CacheEventArgs<T>> ItemAdded;

        public event EventHandler<CacheEventArgs<T>> ItemFetched;

        public event EventHandler<CacheRemovedEventArgs<T>> ItemRemoved;

        /// <summary>The settings the cache is built with; the default configuration unless a subclass finds its own.</summary>
        public virtual FrameworkCacheConfig GetCacheConfiguration()
        {
            return FrameworkCacheConfig.GetDefaultConfig();
        }

        private MemoryCache Cache
        {
            get
            {
                lock (m_lock)
                {
                    if (m_cache == null)
                    {
                        m_config = GetCacheConfiguration();
                        // Limits are passed as strings in invariant culture, so 100 MB is "100"
                        // whatever the locale; the TimeSpan polling interval formats like
                        // "00:01:00".
                        var settings = new NameValueCollection
                        {
                            { "CacheMemoryLimitMegabytes", m_config.TotalMemoryLimitMB.ToString(CultureInfo.InvariantCulture) },
                            { "PhysicalMemoryLimitPercentage", m_config.PhysicalMemoryLimitPer.ToString(CultureInfo.InvariantCulture) },
                            { "PollingInterval", m_config.PollingInterval.ToString() }
                        };
                        m_cache = new MemoryCache(m_name, settings);
                    }
                    return m_cache;
                }
            }
        }

        public T GetItem(string cacheKey)
        {
            TryGetItem(cacheKey, out T item);
            return item;
        }

        public bool TryGetItem(string cacheKey, out T item)
        {
            // A stored value that is not a T reads as a miss, and misses raise no event.
            item = Cache.Get(cacheKey) as T;
            if (item != null)
            {
                ItemFetched?.Invoke(this, new CacheEventArgs<T>(cacheKey, item));
            }
            return item != null;
        }

        public bool SetItem(string cacheKey, T item)
        {
            if (cacheKey == null || item == null)
            {
                return false;
            }
            var policy = new CacheItemPolicy
            {
                RemovedCallback = args => ItemRemoved?.Invoke(this, new CacheRemovedEventArgs<T>(args.CacheItem.Key, args.RemovedReason.ToString()))
            };
            // Reading Cache first ensures the cache, and with it m_config, exists before the
            // expiry settings are read on first use.
            var cache = Cache;
            if (m_config.Expiration == ExpirationType.Sliding)
            {
                policy.SlidingExpiration = m_config.ExpirationTime;
            }
            else
            {
                // Absolute expiry is fixed at store time: with one hour, an item set at 10:00 goes
                // at 11:00 however often it is read.
                policy.AbsoluteExpiration = DateTimeOffset.Now.Add(m_config.ExpirationTime);
            }
            cache.Set(cacheKey, item, policy);
            ItemAdded?.Invoke(this, new CacheEventArgs<T>(cacheKey, item));
            return true;
        }

        /// <summary>Every key and item the cache holds now.</summary>
        public IEnumerable<KeyValuePair<string, object>> GetAllItems()
        {
            return Cache.ToList();
        }

        public bool RemoveItem(string cacheKey)
        {
            // A null key returns false without reaching MemoryCache.Remove; otherwise true only if
            // an entry was actually removed.
            return cacheKey != null && Cache.Remove(cacheKey) != null;
        }

        public void Clear()
        {
            lock (m_lock)
            {
                if (m_cache != null)
                {
                    m_cache.Dispose();
                    m_cache = null;
                }
            }
        }

        public virtual void Dispose()
        {
            Clear();
        }
    }
}
