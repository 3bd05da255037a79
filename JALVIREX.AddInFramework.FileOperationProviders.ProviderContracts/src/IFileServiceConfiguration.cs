/*
 * Settings common to both file services: enabling, caching, thread safety, supported and
 * unsupported extension lists, priority, and the service's provider properties.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	[AddInContract()]
	public interface IFileServiceConfiguration : IContract
	{
		EnabledStatusCfg Enabled { get; }
		BoolCfg CacheEnabled { get; }
		BoolCfg ThreadSafe { get; }
		StringsCfg SupportedExtensions { get; }
		StringsCfg UnsupportedExtensions { get; }
		IntegerCfg Priority { get; }
		ProviderProperty[] Properties();
	}
}
