/*
 * Property-service configuration: the common file-service settings plus a BoolCfg saying whether
 * custom configuration is supported.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    public interface IFilePropertyServiceConfiguration : IFileServiceConfiguration
    {
        #region Custom Property Configuration
        BoolCfg SupportCustomConfiguration { get; }
        #endregion Custom Property Configuration
    }
}
