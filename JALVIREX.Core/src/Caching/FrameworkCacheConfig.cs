namespace JALVIREX.Core.Caching
{
    using System;

    /// <summary>
    /// Configuration class for Cache System.
    /// </summary>
    internal class FrameworkCacheConfig
    {
        /// <summary>
        /// Gets the name of the cache configuration.
        /// </summary>
        /// <value>
        /// The cache name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the expiration of the item in cache.
        /// It has two mode
        ///     Absolute expiry - Sets cache item expired after a specific time span.
        ///     Sliding expiry - Extends the expiry of the cache using the specified expiration time.
        /// </summary>
        /// <value>
        /// The expiration.
        /// </value>
        public ExpirationType Expiration { get; private set; }

        /// <summary>
        /// Gets the expiration time of the item in cache. <see cref="Expiration"/>
        /// </summary>
        /// <value>
        /// The expiration time.
        /// </value>
        public TimeSpan ExpirationTime { get; private set; }

        /// <summary>
        /// Gets the polling interval time.
        /// It helps to poll the cache memory to verify the memory limits of cache.
        /// </summary>
        /// <value>
        /// The polling interval.
        /// </value>
        public TimeSpan PollingInterval { get; private set; }

        /// <summary>
        /// Gets the actual polling interval as string format.
        /// </summary>
        /// <value>
        /// The polling interval.
        /// </value>
        public string PollingIntervalStr { get { return this.PollingInterval.ToString(); } }

        /// <summary>
        /// Gets the physical memory limit percentage (%).
        /// </summary>
        /// <value>
        /// The physical memory limit percentage.
        /// </value>
        public int PhysicalMemoryLimitPer { get; private set; }

        /// <summary>
        /// Gets the actual physical memory limit as string format.
        /// </summary>
        /// <value>
        /// The physical memory limit percentage.
        /// </value>
        public string PhysicalMemoryLimitPerStr { get { return this.PhysicalMemoryLimitPer.ToString(); } }

        /// <summary>
        /// Gets or sets the total memory limit MB.
        /// </summary>
        /// <value>
        /// The total memory limit MB.
        /// </value>
        public Int32 TotalMemoryLimitMB { get; set; }

        /// <summary>
        /// Gets the total memory limit in MB as string
        /// </summary>
        public string TotalMemoryLimitMBStr { get { return this.TotalMemoryLimitMB.ToString(); } }

        /// <summary>
        /// Prevents a default instance of the <see cref="FrameworkCacheConfig"/> class from being created.
        /// </summary>
        private FrameworkCacheConfig()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkCacheConfig"/> class.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public FrameworkCacheConfig(FrameworkCacheConfigEntry entry)
        {
            // The entry is read without a null check, so a null entry throws
            // NullReferenceException here.
            Name = entry.Name;
            Expiration = entry.Expiration;
            ExpirationTime = entry.ExpirationTime;
            PollingInterval = entry.PollingInterval;
            // The entry's percentage is copied as is; the 0 to 100 check only runs in
            // SetPhysicalMemoryLimitPer.
            PhysicalMemoryLimitPer = entry.PhysicalMemoryLimitPer;
            TotalMemoryLimitMB = entry.TotalMemoryLimitMB;
        }

        /// <summary>
        /// Gets the default configuration for cache.
        /// </summary>
        /// <returns>default cache configuration.</returns>
        public static FrameworkCacheConfig GetDefaultConfig()
        {
            // Defaults are a one hour sliding expiry, a one minute polling interval, a 10 percent
            // physical memory limit and a 100 MB total limit.
            return new FrameworkCacheConfig()
            {
                Name = "Default",
                Expiration = ExpirationType.Sliding,
                ExpirationTime = new TimeSpan(01, 00, 00),
                PollingInterval = new TimeSpan(00, 01, 00),
                PhysicalMemoryLimitPer = 10,
                TotalMemoryLimitMB = 100
            };
        }

        /// <summary>
        /// Sets the expiration of the cache.
        /// </summary>
        /// <param name="type">The type.</param>
        public void SetExpiration(ExpirationType type)
        {
            Expiration = type;
        }

        /// <summary>
        /// Sets the expiration time.
        /// </summary>
        /// <param name="timespan">The timespan.</param>
        public void SetExpirationTime(System.TimeSpan timespan)
        {
            ExpirationTime = timespan;
        }

        /// <summary>
        /// Sets the polling interval.
        /// </summary>
        /// <param name="interval">The interval.</param>
        public void SetPollingInterval(System.TimeSpan interval)
        {
            PollingInterval = interval;
        }

        /// <summary>
        /// Sets the physical memory limit in percentage.
        /// </summary>
        /// <param name="limitInPercentage">The limit in percentage.</param>
        /// <exception cref="System.ArgumentException">The exception thrown if percentage value is not correct.</exception>
        public void SetPhysicalMemoryLimitPer(int limitInPercentage)
        {
            // Both 0 and 100 are accepted; anything outside that range throws and leaves the
            // previous value in place.
            if (limitInPercentage < 0 || limitInPercentage > 100)
            {
                throw new ArgumentException(Resource.CachePhysicalMemoryLimitException);
            }

            PhysicalMemoryLimitPer = limitInPercentage;
        }

        /// <summary>
        /// Sets the total memory limit in MB.
        /// </summary>
        /// <param name="limitInMegabytes">The limit in megabytes.</param>
        public void SetTotalMemoryLimitMB(Int32 limitInMegabytes)
        {
            // This setter has no range check, so zero or negative values are stored as given.
            TotalMemoryLimitMB = limitInMegabytes;
        }
    }
}
