namespace JALVIREX.Core.Caching
{
    /// <summary>
    /// Provides cache instances by the type of the cached item.
    /// </summary>
    internal interface ICacheInstanceProvider
    {
        /// <summary>
        /// Gets the cache instance for the given item type.
        /// </summary>
        /// <typeparam name="T">Type of the cached item.</typeparam>
        /// <returns>Cache instance</returns>
        IFrameworkCache<T> GetInstance<T>();
    }
}
