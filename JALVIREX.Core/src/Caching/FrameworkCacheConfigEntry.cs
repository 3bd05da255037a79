/*
 * Binds each cache's settings in the configuration section to typed properties. Every getter reads
 * its attribute through the ConfigurationElement indexer, which yields the DefaultValue when the
 * attribute is absent, and the collection keys entries by their required name.
 */
namespace JALVIREX.Core.Caching
{
    using System;
    using System.Configuration;

    /// <summary>
    /// One cache's settings in the frameworkCacheSettings configuration section.
    /// </summary>
    public class FrameworkCacheConfigEntry : ConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        /// <summary>
        /// An entry without an expiration attribute uses sliding expiry.
        /// </summary>
        [ConfigurationProperty("expiration", DefaultValue = ExpirationType.Sliding)]
        public ExpirationType Expiration
        {
            get { return (ExpirationType)this["expiration"]; }
        }

        /// <summary>
        /// The default is given as text because attribute arguments cannot be TimeSpan values; the
        /// configuration system converts "01:00:00" to one hour.
        /// </summary>
        [ConfigurationProperty("expirationTime", DefaultValue = "01:00:00")]
        public TimeSpan ExpirationTime
        {
            get { return (TimeSpan)this["expirationTime"]; }
        }

        [ConfigurationProperty("pollingInterval", DefaultValue = "00:01:00")]
        public TimeSpan PollingInterval
        {
            get { return (TimeSpan)this["pollingInterval"]; }
        }

        [ConfigurationProperty("physicalMemoryLimitPer", DefaultValue = 10)]
        public int PhysicalMemoryLimitPer
        {
            get { return (int)this["physicalMemoryLimitPer"]; }
        }

        [ConfigurationProperty("totalMemoryLimitMB", DefaultValue = 100)]
        public int TotalMemoryLimitMB
        {
            get { return (int)this["totalMemoryLimitMB"]; }
        }
    }

    /// <summary>
    /// The cacheConfigurations element: one entry per cache.
    /// </summary>
    [ConfigurationCollection(typeof(FrameworkCacheConfigEntry))]
    public class FrameworkCacheConfigCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new FrameworkCacheConfigEntry();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Returning Name makes it the collection key, so entries are found by cache name
            // rather than position.
            return ((FrameworkCacheConfigEntry)element).Name;
        }
    }
}
