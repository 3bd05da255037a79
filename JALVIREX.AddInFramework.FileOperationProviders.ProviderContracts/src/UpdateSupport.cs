/*
 * An enum version of a False/True flag for update support.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    public enum UpdateSupport
    {
        False,
        True
    }
}
