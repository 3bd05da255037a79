using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.References;
using System;

namespace JALVIREX.Core.Configuration
{
    /// <summary>
    /// This service is used to retrieve configuration for registered FOP Services from within FOP AddIns.
    /// </summary>
    internal class ConfigurationService : IConfigurationService
    {
        /// <summary>
        /// Blocks on the asynchronous lookup and converts the provider's reference settings into
        /// the contract form.
        /// </summary>
        public IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(Guid providerId)
        {
            return MAFCurrencyConverters.ToMAFCfg(FileOperationManager.Instance.Configuration.GetProvidersById(providerId).Result.References);
        }
    }
}
