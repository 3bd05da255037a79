namespace JALVIREX.Core.Configuration
{
    /// <summary>
    /// Creates the configuration object using factory pattern method.
    /// </summary>
    internal static class ConfigurationFactory
    {
        /// <summary>
        /// Each call creates a new Configuration bound to the given manager.
        /// </summary>
        internal static IConfiguration GetRegisteredConfigurationInstance(JALVIREX.Core.Internal.CoreOperationManager coreOperationManager)
        {
            return new Configuration(coreOperationManager);
        }
    }
}
