namespace JALVIREX.Core.Caching
{
    using System;
    using System.Collections.Concurrent;

    /// <summary>
    /// Singleton class for cache instance provider. if any lazy loading operation required then used this.
    /// </summary>
    internal class MemoryCacheHoard
    {
        #region Singleton part
        private ConcurrentDictionary<Type, object> m_CacheMap;

        private MemoryCacheHoard()
        {
            this.m_CacheMap = new ConcurrentDictionary<Type, object>();
        }

        private static readonly Lazy<MemoryCacheHoard> _lazy = new Lazy<MemoryCacheHoard>(() => new MemoryCacheHoard());

        /// <summary>
        /// Returns MemoryCacheHoard singleton instance.
        /// </summary>
        public static MemoryCacheHoard Instance
        {
            get
            {
                return _lazy.Value;
            }
        }
        #endregion

        /// <summary>
        /// Cache Instance provider.
        /// </summary>
        public ICacheInstanceProvider CacheInstanceProvider { get; set; }

        /// <summary>
        /// Gets the cache.
        /// </summary>
        /// <typeparam name="T">Type of the class to get cache.</typeparam>
        /// <returns>cache instance</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when the cache or provider instance not found.</exception>
        public IFrameworkCache<T> GetCache<T>()
        {
            // GetOrAdd may call the factory more than once under contention, but each call returns
            // the same singleton cache.
            dynamic cache = this.m_CacheMap.GetOrAdd(typeof(T), t =>
            {
                IFrameworkCache<T> instance = this.CreateCacheInstance<T>();
                if (instance == null)
                {
                    // Throwing inside the factory means nothing is stored, so a later call tries
                    // again.
                    throw new InvalidOperationException(Resource.NullCacheInstanceCreatedException);
                }

                return instance;
            });
            return (IFrameworkCache<T>)cache;
        }

        /// <summary>
        /// Creates the cache instance.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>cache instance</returns>
        /// <exception cref="System.InvalidOperationException">thrown when the CacheInstanceProvider null</exception>
        private IFrameworkCache<T> CreateCacheInstance<T>()
        {
            // The provider is set during FrameworkCacheManager initialization; before that, any
            // call to GetCache throws.
            if (CacheInstanceProvider == null)
                throw new InvalidOperationException(Resource.FailedToFindCacheInstanceProviderException);

            return CacheInstanceProvider.GetInstance<T>();
        }
    }
}
