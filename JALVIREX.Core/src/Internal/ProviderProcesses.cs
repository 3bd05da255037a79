namespace JALVIREX.Core.Internal
{
    /// <summary>
    /// How a provider's instances are spread over add-in processes, read from the provider's
    /// Processes setting: one process shared by all of them, or one per instance (service).
    /// </summary>
    internal enum ProviderProcesses
    {
        OnePerProvider = 0,
        OnePerService = 1
    }
}
