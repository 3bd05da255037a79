/*
 * Holds the namespace names of the other four pipeline segments (host views, host adapters,
 * provider adapters and provider views) as compile-time constants visible only inside this
 * assembly.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    internal static class ContractConstants
    {
        public const string HostViewNamespace = "JALVIREX.AddInFramework.FileOperationProviders.HostViews";
        public const string HostAdapterNamespace = "JALVIREX.AddInFramework.FileOperationProviders.HostAdapters";
        public const string ProviderAdapterNamespace = "JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters";
        public const string ProviderViewNamespace = "JALVIREX.AddInFramework.FileOperationProviders.ProviderViews";
    }
}
