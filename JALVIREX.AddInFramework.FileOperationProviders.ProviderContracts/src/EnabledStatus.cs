/*
 * A three-valued enabled setting: False, True, and a separate Never.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    public enum EnabledStatus
    {
        False,
        True,
        Never
    }
}
