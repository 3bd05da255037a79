/*
 * Holds a provider's custom configuration file path behind ICustomConfiguration; the constructor
 * stores it as given, with no checks, and only this class can reassign it.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace JALVIREX.Core.Internal
{
    internal class CustomConfiguration : ICustomConfiguration
    {
        public CustomConfiguration(string providerCustomCfgFileLocation)
        {
            this.ProviderCustomConfigurationFilePath = providerCustomCfgFileLocation;
        }

        public string ProviderCustomConfigurationFilePath { get; private set; }
    }
}
