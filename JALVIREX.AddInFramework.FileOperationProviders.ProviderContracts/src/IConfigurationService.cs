/*
 * The pipeline contract through which a provider fetches the reference-service configuration of
 * another provider, identified by its Guid.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    [AddInContract()]
    public interface IConfigurationService : IContract
    {
        IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(Guid providerId);
    }
}
