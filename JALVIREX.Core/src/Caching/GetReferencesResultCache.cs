namespace JALVIREX.Core.Caching
{
    using System;

    /// <summary>
    /// Singleton type for File References Cache
    /// </summary>
    internal class GetReferencesResultCache : FrameworkCache<GetReferencesResultCacheItem>
    {
        /// <summary>
        /// Cache Type : File References Cache
        /// </summary>
        /// <value>The type of my cache.</value>
        private static FrameworkCacheTypes myCacheType = FrameworkCacheTypes.FileReferencesCache;

        #region Singleton part

        /// <summary>
        /// The cache name comes from the enum name, here "FileReferencesCache".
        /// </summary>
        private GetReferencesResultCache()
            : base(myCacheType.ToString())
        {
        }

        private static readonly Lazy<GetReferencesResultCache> _lazy = new Lazy<GetReferencesResultCache>(() => new GetReferencesResultCache());

        /// <summary>
        /// Returns GetReferencesResultCache singleton instance.
        /// </summary>
        public static GetReferencesResultCache Instance
        {
            get
            {
                return _lazy.Value;
            }
        }
        #endregion

        /// <summary>
        /// Performs overall cleaning up operation.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Gets the cache configuration, for item data and data items depends on each item rather than global cache items.
        /// </summary>
        /// <returns>Cache configuration</returns>
        public override FrameworkCacheConfig GetCacheConfiguration()
        {
            // A configured entry for this cache type takes priority; without one, the base class
            // default is used.
            FrameworkCacheConfig cfg = FrameworkCacheConfigManager.Instance.GetConfiguration(myCacheType);
            if (cfg == null)
            {
                return base.GetCacheConfiguration();
            }
            else
            {
                return cfg;
            }
        }
    }
}
