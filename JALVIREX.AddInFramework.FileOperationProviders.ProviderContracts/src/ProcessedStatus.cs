/*
 * The overall outcome of a get or update call, including an NA value.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    public enum ProcessedStatus
    {
        NotProcessed,
        ProcessedWithErrors,
        Processed,
        NA
    }
}
