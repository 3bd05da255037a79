/*
 * The top-level provider contract: it exposes the reference and property services and an
 * Initialize method that receives a logger, custom configuration and configuration service.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    [AddInContract]
    public interface IFileOperationProvider : IContract
    {
        IFileReferenceService FileReferenceService { get; }

        IFilePropertyService FilePropertyService { get; }

        void Initialize(IInitializationContext initContext);
    }
}
