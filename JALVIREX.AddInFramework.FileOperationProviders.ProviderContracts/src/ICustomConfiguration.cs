/*
 * The base pipeline contract for provider custom configuration, exposing only its configuration
 * file path.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	[AddInContract()]
	public interface ICustomConfiguration : IContract
	{
		string ProviderCustomConfigurationFilePath { get; }
	}
}
