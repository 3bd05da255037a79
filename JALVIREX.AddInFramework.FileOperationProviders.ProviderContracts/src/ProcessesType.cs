/*
 * Two process modes, Single and PerInstance.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	public enum ProcessesType
	{
		Single,
		PerInstance
	}
}
