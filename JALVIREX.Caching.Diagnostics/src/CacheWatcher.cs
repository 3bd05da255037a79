using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.Core.Caching;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Caching.Diagnostics
{
    /// <summary>
    /// This class provides the functionality to receive and react on various events happening in cache.
    /// </summary>
    public class CacheWatcher
    {
        private bool m_IsInitialized = false;
        /// <summary>
        /// Each cache name maps to its own listener list; a name appears only after its first
        /// registration, so an unused cache has no entry at all.
        /// </summary>
        private Dictionary<FrameworkCacheNames, List<ICacheEventsListener>> m_Listeners = new Dictionary<FrameworkCacheNames, List<ICacheEventsListener>>();
        
        /// <summary>
        /// Lazy initialization of singleton class
        /// </summary>
        static readonly Lazy<CacheWatcher> _lazy = new Lazy<CacheWatcher>(() => new CacheWatcher( ));

        /// <summary>
        /// Provides singleton instance of the class
        /// </summary>
        public static CacheWatcher Instance
        {
            get
            {
                // Lazy<T> defaults to thread-safe initialization, so concurrent first calls still
                // share one instance.
                return _lazy.Value;
            }
        }

        /// <summary>
        /// Private constructor
        /// </summary>
        private CacheWatcher()
        {
        }

        /// <summary>
        /// The function is intended to register a particular object to receive cache events.
        /// This method should be called for each updated cache
        /// </summary>
        /// <param name="cacheName"></param>
        /// <param name="listener"></param>
        public void Register(FrameworkCacheNames cacheName, ICacheEventsListener listener)
        {
            if (listener == null)
            {
                // A null listener is rejected here because the notify loops would otherwise call a
                // method on it when a cache event arrives.
                throw new ArgumentException(Resource.ListenerCannotBeNull);
            }

            if (!m_Listeners.Keys.Contains(cacheName))
            {
                m_Listeners.Add(cacheName, new List<ICacheEventsListener>());
            }

            // Duplicates are not filtered, so registering the same listener twice makes it hear
            // every event twice.
            m_Listeners[cacheName].Add(listener);
        }

        /// <summary>
        /// The function is intended to deregister a particular object.
        /// This method should be called for each updated cache
        /// </summary>
        /// <param name="cacheName"></param>
        /// <param name="listener"></param>
        public void Deregister(FrameworkCacheNames cacheName, ICacheEventsListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentException(Resource.ListenerCannotBeNull);
            }

            List<ICacheEventsListener> listeners;

            // An unknown cache name or an unregistered listener is ignored without error.
            if (m_Listeners.TryGetValue(cacheName, out listeners))
            {
                if(listeners.Contains(listener))
                {
                    // List.Remove drops only the first match, so a listener registered twice stays
                    // registered once after one call.
                    listeners.Remove(listener);
                }
            }
        }
        
        #region Private methods

        /// <summary>
        /// Subscribes the Item Removed events of the cache
        /// </summary>
        private void cache_ItemRemoved(object sender, CacheRemovedEventArgs<GetReferencesResultCacheItem> e)
        {
            List<ICacheEventsListener> listeners;

            // All four handlers report only to listeners of GetReferencesCache, whatever cache
            // raised the event.
            if (m_Listeners.TryGetValue(FrameworkCacheNames.GetReferencesResultCache, out listeners))
            {
                foreach (ICacheEventsListener listener in listeners)
                {
                    listener.OnItemRemoved(e.CacheyKey);
                }
            }
        }

        /// <summary>
        /// Subscribes the Item fetched events of the cache
        /// </summary>
        private void cache_ItemFetched(object sender, CacheEventArgs<GetReferencesResultCacheItem> e)
        {
            List<ICacheEventsListener> listeners;

            if (m_Listeners.TryGetValue(FrameworkCacheNames.GetReferencesResultCache, out listeners))
            {
                foreach (ICacheEventsListener listener in listeners)
                {
                    // The metadata is rebuilt for every listener, so each one gets its own object
                    // and serialization runs once per listener.
                    var metadata = e.Data.CopyToMetadata(e.CacheyKey);
                    metadata.LastCacheAction = CacheActions.Fetch;

                    listener.OnItemFetched(metadata);
                }
            }
        }

        /// <summary>
        /// Subscribes the Item Added events of the cache
        /// </summary>
        private void cache_ItemAdded(object sender, CacheEventArgs<GetReferencesResultCacheItem> e)
        {
            List<ICacheEventsListener> listeners;

            if (m_Listeners.TryGetValue(FrameworkCacheNames.GetReferencesResultCache, out listeners))
            {
                foreach (ICacheEventsListener listener in listeners)
                {
                    var metadata = e.Data.CopyToMetadata(e.CacheyKey);
                    metadata.LastCacheAction = CacheActions.Add;

                    listener.OnItemAdded(metadata);
                }
            }
        }

        /// <summary>
        /// Subscibes the Cache Cleared event of the cache
        /// </summary>
        private void cache_CacheCleared(object sender, EventArgs e)
        {
            List<ICacheEventsListener> listeners;

            if (m_Listeners.TryGetValue(FrameworkCacheNames.GetReferencesResultCache, out listeners))
            {
                foreach (ICacheEventsListener listener in listeners)
                {
                    // Listeners receive the fixed name GetReferencesCache rather than a value
                    // taken from the sender.
                    listener.OnCacheCleared(FrameworkCacheNames.GetReferencesResultCache);
                }
            }
        }

        #endregion Private methods
    }

    internal static class Extensions
    {
        /// <summary>
        /// Returns the size of the object in bytes
        /// </summary>
        public static long Size(this object item)
        {
            // Size is the length of the BinaryFormatter output, not the memory the object
            // occupies; the type must be serializable or Serialize throws.
            using (System.IO.Stream s = new System.IO.MemoryStream())
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(s, item);
                return s.Length;
            }
        }

        /// <summary>
        /// Copys the values of source ref file object to the destination metadata object
        /// </summary>
        public static CacheItemMetaData CopyToMetadata(this GetReferencesResultCacheItem source, String cacheKey)
        {
            // ItemSize measures the whole cache item and DataSize only its Data, so ItemSize
            // includes DataSize plus the wrapper's own fields.
            return new CacheItemMetaData
            {
                CacheKey = cacheKey,
                DataType = source.GetType().Name,
                CreatedTime = source.CreatedTime,
                FileName = source.Data.FileName,
                RawCacheKey = source.RawCacheKey,
                ItemSize = source.Size(),
                DataSize = source.Data.Size()
            };
        }
    }
}
