/*
 * Classifies a file property as None, Standard or Custom.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    public enum ClassificationEnum
    {
        None,
        Standard,
        Custom
    }
}
