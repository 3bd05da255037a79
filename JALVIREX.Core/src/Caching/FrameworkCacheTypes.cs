namespace JALVIREX.Core.Caching
{
    /// <summary>
    /// Types of framework caches.
    /// </summary>
    public enum FrameworkCacheTypes
    {
        /// <summary>
        /// File References Cache
        /// </summary>
        FileReferencesCache = 0,
    }
}
