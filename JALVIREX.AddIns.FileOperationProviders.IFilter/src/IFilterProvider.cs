namespace JALVIREX.AddIns.FileOperationProviders.IFilter
{
    using System;
    using System.AddIn;
    using System.AddIn.Pipeline;

    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

    /// <summary>
    /// Composite object for JALVIREX.
    /// </summary>
    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.DescriptionProvider, Publisher = Identity.Publisher)]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class IFilterProvider : FileOperationProviderBase, IFileOperationProvider
    {
        /// <summary>
        /// File Property Service
        /// </summary>
        private readonly FilePropertyService _filePropService = new FilePropertyService();

        /// <summary>
        /// Initializes the <see cref="IFilterProvider"/> class.
        /// Prepares static properties.
        /// </summary>
        public IFilterProvider()
        {
            // Must run before any culture-dependent resources are read by this add-in.
            AssemblyCultureSingleton.Initialize(null, null);
        }

        /// <summary>
        /// Gets File Reference Service
        /// </summary>
        public override IFileReferenceService FileReferenceService
        {
            // This provider offers no file reference service; callers must handle null.
            get { return null; }
        }

        /// <summary>
        /// Gets File Property Service
        /// </summary>
        public override IFilePropertyService FilePropertyService
        {
            // The same FilePropertyService instance is returned each time, so its cached thumbnail
            // is shared by all callers of this provider.
            get { return _filePropService; }
        }

        #region IFileOperationProvider Members

        /// <summary>
        /// Get Provider configuration.
        /// </summary>
        /// <returns>Provider configuration.</returns>
        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            // A new configuration object per call, though all of them share the static
            // Configuration.
            return new IFilterProviderConfiguration();
        }
        #endregion
    }
}
