/*
 * Custom property-service configuration: the inherited file path plus a settable block-property
 * setting.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    public interface IFilePropertyServiceCustomConfiguration : ICustomConfiguration
    {
        BlockPropertyCfg BlockPropertyConfiguration { get; set; }
    }
}
