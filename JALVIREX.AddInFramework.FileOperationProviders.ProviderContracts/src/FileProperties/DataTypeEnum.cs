/*
 * Names the five data types a file property can declare.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
	public enum DataTypeEnum
	{
		Bool,
		Numeric,
		String,
		DateTime,
		Image
	}
}
