/*
 * Reference-service configuration: the common file-service settings plus a FilteredExtensions
 * string list.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References
{
    public interface IFileReferenceServiceConfiguration : IFileServiceConfiguration
    {
        StringsCfg FilteredExtensions { get; }
    }
}
