/*
 * A read-only description of a provider for the host. It covers identity, about-box data,
 * enabling, instance count, process mode, on-demand loading and idle unloading, the provider
 * properties, and the configurations of its reference and property services.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	[AddInContract()]
	public interface IFileOperationProviderConfiguration : IContract
	{
		Guid UniqueId { get; }
		string DisplayName { get; }
		/// <summary>
		/// Icon and BrandLogo are raw byte arrays, so they cross the add-in boundary as plain data.
		/// </summary>
		byte[] Icon { get; }
		EnabledStatusCfg Enabled { get; }
		IntegerCfg Instances { get; }
		ProcessesTypeCfg Processes { get; }
		BoolCfg LoadOnDemand { get; }
		IntegerCfg UnloadAfterMinutesOfInactivity { get; }
		BoolCfg ShowAboutInfo { get; }
		string Version { get; }
		byte[] BrandLogo { get; }
		string ReleaseInfo { get; }
		string Copyright { get; }
		string LicenseInfoSource { get; }
		string Credits { get; }
		ProviderProperty[] Properties();

		IFileReferenceServiceConfiguration FileReferenceServiceConfiguration { get; }
		IFilePropertyServiceConfiguration FilePropertyServiceConfiguration { get; }
	}
}
