namespace JALVIREX.Core.Caching
{
    using System;

    /// <summary>
    /// Instance Provider for Frameowrk cache
    /// </summary>
    internal class FrameworkCacheInstanceProvider : ICacheInstanceProvider
    {
        /// <summary>
        /// According to cache type returns instance
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>Cache instance</returns>
        /// <exception cref="System.InvalidOperationException">thrown when cache not found</exception>
        public IFrameworkCache<T> GetInstance<T>()
        {
            // Only the file references item type is supported; any other T throws.
            if (typeof(T).Equals(typeof(GetReferencesResultCacheItem)))
            {
                // The "as" cast gives null if the types do not match, and GetCache then throws for
                // a null instance.
                return GetReferencesResultCache.Instance as IFrameworkCache<T>;
            }
            throw new InvalidOperationException(Resource.FailedToResolveCacheTypeException);
        }
    }
}
