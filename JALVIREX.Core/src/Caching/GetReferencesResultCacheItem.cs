namespace JALVIREX.Core.Caching
{
    using JALVIREX.Core.FileReferences;
    using System;

    /// <summary>
    /// Cache item specific for File References.
    /// </summary>
    [Serializable]
    internal class GetReferencesResultCacheItem
    {
        /// <summary>
        /// File References provider result.
        /// </summary>
        /// <value>The references.</value>
        public GetReferencesResult Data { get; private set; }

        /// <summary>
        /// Gets the attached created time (used in testing)
        /// </summary>
        /// <value>The created time.</value>
        public DateTime CreatedTime { get; private set; }

        /// <summary>
        /// How the key was built from the source file and the tokens provider returned 
        /// This is useful for debugging, tracing and testing (since key format is opaque outside)
        /// </summary>
        /// <value>The raw a key that was built from the tokens.</value>
        public string RawCacheKey { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetReferencesResultCacheItem"/> class.
        /// </summary>
        /// <param name="rawCacheKey">Raw key from GetReferences results.</param>
        /// <param name="data">The Get References result.</param>
        public GetReferencesResultCacheItem(string rawCacheKey, GetReferencesResult data)
            : this(rawCacheKey, data, DateTime.Now)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetReferencesResultCacheItem"/> class.
        /// </summary>
        /// <param name="rawCacheKey">The raw cache key.</param>
        /// <param name="data">The Get Refereces result.</param>
        /// <param name="createdTime">The created time.</param>
        public GetReferencesResultCacheItem(string rawCacheKey, GetReferencesResult data, DateTime createdTime)
        {
            // A key that is empty or only whitespace is rejected with ArgumentNullException as
            // well as null.
            if (string.IsNullOrWhiteSpace(rawCacheKey))
            {
                throw new ArgumentNullException("rawCacheKey");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            Data = data;
            // The one-argument constructor stamps local time, DateTime.Now.
            CreatedTime = createdTime;
            RawCacheKey = rawCacheKey;
        }
    }
}
