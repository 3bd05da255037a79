using JALVIREX.Core.Extensions.Services;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    /// Each method creates a new ConfigurationService per call, so this class holds no state of its
    /// own and every call reaches the core directly.
    /// </summary>
    public class JalvirexConfigurationCoreApi : IJalvirexConfigurationApi
    {
        /// <summary>
        /// Gets the dictionary. Key --> property Name, Value --> property Value
        /// </summary>
        /// <returns></returns>
        private IDictionary<string, string> GetAllProviderPropertiesDictionary()
        {
            // A null result from the service is treated as "no properties" instead of an error.
            var enumerable = GetAllProviderProperties();

            // ToDictionary throws if two properties share a Name, and also throws if any Name is
            // null; an empty dictionary is returned when the service gives null.
            return enumerable == null ? new Dictionary<string, string>() : enumerable.ToDictionary(x => x.Name, x => x.Value);
        }

        /// <summary>
        /// Gets the specific provider property by id
        /// </summary>
        /// <param name="id">Property Id</param>
        /// <returns>The provider property or NULL if no provider property found with the given id</returns>
        public ProviderPropertyConfig GetProviderPropertyById(byte[] id)
        {
            // Returns null when no property has the given id, per the contract documented above.
            return new ConfigurationService().GetProviderPropertyById(id);
        }
        /// <summary>
        /// Gets all the configured provider properties
        /// </summary>
        /// <returns>List of provider properties</returns>
        public IEnumerable<ProviderPropertyConfig> GetAllProviderProperties()
        {
            return new ConfigurationService().GetAllProviderProperties();
        }

        /// <summary>
        /// Gets the properties specified against the option
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        public IEnumerable<ProviderPropertyConfig> GetProviderProperties(ProviderPropertyOptions option)
        {
            return new ConfigurationService().GetProviderProperties(option);
        }

        /// <summary>
        /// Updates the Provider Property with the new value
        /// </summary>
        /// <param name="propertyId">The Id of the property</param>
        /// <param name="value">The new value</param>
        /// <returns>Whether the operation was successful or not</returns>
        public bool UpdateProviderPropertyValue(byte[] propertyId, string value)
        {
            // The boolean result comes straight from the service; false means the update did not
            // take.
            return new ConfigurationService().UpdateProviderPropertyValue(propertyId, value);
        }

        /// <summary>
        /// Gets list of all the configured providers
        /// </summary>
        /// <returns>List of providers</returns>
        public IEnumerable<ProviderConfig> GetAllProviders()
        {
            return new ConfigurationService().GetAllProviders();
        }

        /// <summary>
        /// Gets the providers by id
        /// </summary>
        /// <param name="id">Id of the provider</param>
        /// <returns>Returns the provider object or NULL if no provider is found with the given id</returns>
        public ProviderConfig GetProvidersById(byte[] id)
        {
            return new ConfigurationService().GetProvidersById(id);
        }

        /// <summary>
        /// Updates the settings specified against the given provider id
        /// </summary>
        /// <param name="providerCfg"></param>
        /// <returns>True if the provider is updated else False</returns>
        public bool UpdateProvider(ProviderConfig providerCfg)
        {
            // A false result means the provider was not updated, and no exception is raised for
            // that case.
            return new ConfigurationService().UpdateProvider(providerCfg);
        }

        /// <summary>
        /// Gets the version of the Jalvirex binaries loaded
        /// </summary>
        /// <returns></returns>
        public string GetJalvirexVersion()
        {
            // Reports the version of the loaded core binaries, not of this SDK assembly.
            return new ConfigurationService().GetJalvirexVersion();
        }
    }
}
