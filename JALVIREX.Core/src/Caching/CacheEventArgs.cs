using System;

namespace JALVIREX.Core.Caching {
    /// <summary>
    /// Custom event argument class for cache events
    /// </summary>
    internal class CacheEventArgs<T> : EventArgs {
        /// <summary>
        /// Arguments carrying a cache key and its data for cache events.
        /// </summary>
        public string CacheyKey { get; private set; }
        public T Data { get; private set; }

        public CacheEventArgs(string cacheyKey, T data) {
            CacheyKey = cacheyKey;
            Data = data;
        }
    } 
}
