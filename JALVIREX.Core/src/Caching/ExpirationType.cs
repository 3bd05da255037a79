namespace JALVIREX.Core.Caching
{
    /// <summary>
    /// Expiration mode of a cache item.
    /// </summary>
    public enum ExpirationType
    {
        /// <summary>
        /// The item expires after a fixed time span.
        /// </summary>
        Absolute = 0,

        /// <summary>
        /// The expiry is extended each time the item is accessed.
        /// </summary>
        Sliding = 1,
    }
}
