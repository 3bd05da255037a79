namespace JALVIREX.Core.Caching
{
    using System.Configuration;

    /// <summary>
    /// This is general settings class that holds generic settings for JALVIREX Cache.
    /// </summary>
    public class GeneralSettings : ConfigurationElement
    {
        /// <summary>
        /// Gets a value indicating whether [cache enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [cache enabled]; otherwise, <c>false</c>.
        /// </value>
        [ConfigurationProperty("enableCache")]
        public bool CacheEnabled
        {
            // The value is cast straight to bool, so the configuration system must supply a
            // boolean for "enableCache".
            get { return (bool)this["enableCache"]; }
        }
    }

    /// <summary>
    /// Jalvirex Cache Config Section holds all the cache specific configuration 
    /// which we are using it across all Jalvirex Components.
    /// </summary>
    public class FrameworkCacheConfigSection : ConfigurationSection
    {
        /// <summary>
        /// Gets the cache configurations.
        /// </summary>
        /// <value>
        /// The cache configurations.
        /// </value>
        [ConfigurationProperty("cacheConfigurations")]
        public FrameworkCacheConfigCollection FrameworkCacheConfigs
        {
            // The collection of per-cache entries; each entry carries the name, expiry and memory
            // limits for one cache.
            get { return (FrameworkCacheConfigCollection)this["cacheConfigurations"]; }
        }

        /// <summary>
        /// Gets the general settings.
        /// </summary>
        [ConfigurationProperty("generalSettings")]
        public GeneralSettings GeneralSettings
        {
            // Returns the element that holds the global enable switch.
            get { return (GeneralSettings)this["generalSettings"]; }
        }
    }
}
