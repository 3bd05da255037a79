namespace JALVIREX.Core.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using JALVIREX.Core.Configuration.Currencies;

    /// <summary>
    /// Access to the provider configuration store.
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// Gets the configuration file.
        /// </summary>
        string File { get; }

        /// <summary>
        /// Gets a provider property by its identifier.
        /// </summary>
        /// <param name="id">The property identifier.</param>
        /// <returns>the provider property</returns>
        Task<ProviderPropertyCfg> GetProviderPropertyById(Guid id);

        /// <summary>
        /// Gets all provider properties.
        /// </summary>
        /// <returns>the provider properties</returns>
        Task<IEnumerable<ProviderPropertyCfg>> GetAllProviderProperties();

        /// <summary>
        /// Gets the provider properties matching the given options.
        /// </summary>
        /// <param name="option">The property options.</param>
        /// <returns>the provider properties</returns>
        Task<IEnumerable<ProviderPropertyCfg>> GetProviderProperties(PropertyOptions option);

        /// <summary>
        /// Updates the value of a provider property.
        /// </summary>
        /// <param name="propertyId">The property identifier.</param>
        /// <param name="value">The new value.</param>
        /// <returns>indicates whether the update succeeded</returns>
        Task<bool> UpdateProviderPropertyValue(Guid propertyId, string value);

        /// <summary>
        /// Gets all providers.
        /// </summary>
        /// <returns>the providers</returns>
        Task<IEnumerable<ProviderCfg>> GetAllProviders();

        /// <summary>
        /// Gets a provider by its identifier.
        /// </summary>
        /// <param name="id">The provider identifier.</param>
        /// <returns>the provider</returns>
        Task<ProviderCfg> GetProvidersById(Guid id);

        /// <summary>
        /// Updates a provider.
        /// </summary>
        /// <param name="providerCfg">The provider configuration.</param>
        /// <returns>indicates whether the update succeeded</returns>
        Task<bool> UpdateProvider(ProviderCfg providerCfg);

        /// <summary>
        /// Gets the JALVIREX version.
        /// </summary>
        /// <returns>the version</returns>
        Task<string> GetJalvirexVersion();
    }
}
