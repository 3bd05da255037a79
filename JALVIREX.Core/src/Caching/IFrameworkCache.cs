namespace JALVIREX.Core.Caching
{
    /// <summary>
    /// Generic cache abstraction used across the common code base.
    /// </summary>
    /// <typeparam name="T">Represent data stored in cached format</typeparam>
    internal interface IFrameworkCache<T>
    {
        /// <summary>
        /// Gets the cached item.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <returns>the respective cahed item</returns> 
        T GetItem(string cacheKey);

        /// <summary>
        /// Reset the cache with new item.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="item">The item to cache</param>
        /// <returns>indicates whether the set operation is succeeded or not</returns>
        bool SetItem(string cacheKey, T item);

        /// <summary>
        /// Tries to get the item from cache.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="item">if it return true then the out param item return respective item.</param>
        /// <returns>indicates whether the item was found</returns>
        bool TryGetItem(string cacheKey, out T item);

        /// <summary>
        /// Remove Item from cache.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <returns></returns>
        bool RemoveItem(string cacheKey);

        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();
    }
}
