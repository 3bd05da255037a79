/*
 * The per-property update outcome: not processed, updated, failed, or no update needed.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    public enum FileState
    {
        NotProcessed,
        Updated,
        Failed,
        NoUpdateNeeded
    }
}
