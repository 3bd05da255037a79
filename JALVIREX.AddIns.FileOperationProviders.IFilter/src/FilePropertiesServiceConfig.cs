namespace JALVIREX.AddIns.FileOperationProviders.IFilter
{
    using JALVIREX.Addins.FileServices.IFilter;

    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;

    /// <summary>
    /// Configures the File Properties Service.
    /// </summary>
    public class FilePropertiesServiceConfig : FilePropertyServiceConfigurationBase,
        IFilePropertyServiceConfiguration
    {
        /// <summary>
        /// Gets file property service configuration.
        /// </summary>
        /// <returns>Property configuration.</returns>
        protected override FilePropertyServiceConfig GetFilePropertyServiceConfiguration()
        {
            // Reads the property service section of the shared static provider configuration, so
            // changes there affect every instance.
            return IFilterProviderConfiguration.Configuration.FilePropertyService;
        }

        /// <summary>
        /// Gets provider property.
        /// </summary>
        /// <returns>Provider property.</returns>
        protected override ProviderProperty[] GetProviderProperties()
        {
            // The property list comes from the extraction service library rather than being
            // defined here.
            return FilePropertiesProviderProperties.Array;
        }
    }
}
