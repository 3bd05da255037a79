using System;

namespace JALVIREX.Core.Caching {
    /// <summary>
    /// Custom event argument class for cache removed events
    /// </summary>
    internal class CacheRemovedEventArgs<T> : EventArgs {
        /// <summary>
        /// Arguments carrying the key of a removed cache entry and the reason as text.
        /// </summary>
        public string CacheyKey { get; private set; }
        public string RemovedReason { get; private set; }

        public CacheRemovedEventArgs(string cacheyKey, string removedReason) {
            CacheyKey = cacheyKey;
            RemovedReason = removedReason;
        }
    }
}
