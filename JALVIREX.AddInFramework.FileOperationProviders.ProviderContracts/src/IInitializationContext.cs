/*
 * The context handed to IFileOperationProvider.Initialize: a logger, the provider's custom
 * configuration, and the configuration service.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	[AddInContract()]
	public interface IInitializationContext : IContract
	{
        ILogger Logger { get; }

        ICustomConfiguration CustomConfiguration { get; }

		IConfigurationService ConfigurationService { get; }
	}
}
