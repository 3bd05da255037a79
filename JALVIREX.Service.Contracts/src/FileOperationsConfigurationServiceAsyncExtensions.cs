using System.Threading.Tasks;

namespace JALVIREX.Service.Contracts
{
    /// <summary>
    /// The task-based forms of the configuration operations of the configuration service contract:
    /// each runs the synchronous operation on the thread pool.
    /// </summary>
    public static class FileOperationsConfigurationServiceAsyncExtensions
    {
        public static Task<ProviderConfig[]> GetAllProvidersAsync(this IFileOperationsConfigurationService service)
        {
            return Task.Run(() => service.GetAllProviders());
        }

        public static Task<bool> UpdateProviderAsync(this IFileOperationsConfigurationService service, ProviderConfig providerCfg)
        {
            return Task.Run(() => service.UpdateProvider(providerCfg));
        }
    }
}
