namespace JALVIREX.AddIns.FileOperationProviders.IFilter
{
    using System;

    using ProviderFilePropertyResult = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.GetFilePropertiesResult;
    using ProviderPropertyUpdateResult = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdateFilePropertiesResult;
    using ProviderFileProperty = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty;
    using ProviderPropertyManagerInstance = JALVIREX.SDK.Common.ProviderPropertyManagerInstance;
    using ProviderSourceFile = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.SourceFile;

    using JALVIREX.Addins.FileServices.IFilter;

    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

    /// <summary>
    /// Represents the service responsible for file properties got from file.
    /// </summary>
    public class FilePropertyService : FilePropertyServiceBase
    {
        /// <summary>
        /// The m_thumbnail bytes.
        /// </summary>
        private byte[] m_thumbnailBytes = null;

        /// <summary>
        /// Gets a value indicating whether file service supports updates of file properties.
        /// </summary>
        public override bool SupportsFilePropertiesUpdates
        {
            // Hosts should not call UpdateFileProperties; it always reports failure.
            get { return false; }
        }

        /// <summary>
        /// Gets the provider id.
        /// </summary>
        public override string ProviderId
        {
            get { return Identity.ProviderIdString; }
        }

        #region IFileOperationProvider.IFilePropertyService 
        /// <summary>
        /// Reads the File Properties.
        /// </summary>
        /// <param name="file">File</param>
        /// <param name="propertyManagerInstance">Property</param>
        public override ProviderFilePropertyResult GetFileProperties(
            ProviderSourceFile file,
            ProviderPropertyManagerInstance propertyManagerInstance)
        {
            ProviderFilePropertyResult result = new ProviderFilePropertyResult();
            // Cleared before any work so a thumbnail from the previous file is never returned for
            // this one, even when this call fails.
            m_thumbnailBytes = null;

            // ProcessFile currently always returns true, so the extraction service is always
            // called; the hook exists for filtering files out.
            if (this.ProcessFile(file, propertyManagerInstance) == true)
            {
                this.PrepareProperties(propertyManagerInstance);
                // The fully qualified name is required because this class shares the name
                // FilePropertyService with the extraction service's singleton.
                result = JALVIREX.Addins.FileServices.IFilter.FilePropertyService.Instance.GetFileProperties(
                    file, 
                    propertyManagerInstance, 
                    base.FilePropertyConfiguration,
                    ProviderId);

                // The thumbnail is cached only on success; on an exception or missing properties
                // it stays null.
                if (result.Exception == null && result.FileProperties != null)
                {
                    // Cached here because GetThumbnailPropertyValueFromFile only receives a file
                    // name and cannot reach this result.
                    m_thumbnailBytes = FilePropertyUtilily.GetFileThumbnailBytes(result.FileProperties);
                }
            }

            // When ProcessFile returns false, an empty result is returned and no properties are
            // read.
            return result;
        }

        /// <summary>
        /// Updates properties.
        /// </summary>
        /// <param name="file">File for update properties.</param>
        /// <param name="fileProperties">File Properties of File</param>
        /// <param name="propertyManagerInstance">Property</param>
        public override ProviderPropertyUpdateResult UpdateFileProperties(
            ProviderSourceFile file,
            ProviderFileProperty[] fileProperties,
            ProviderPropertyManagerInstance propertyManagerInstance)
        {
            // No file is touched; the result is always Unsuccessful and carries a
            // NotSupportedException naming the provider.
            ProviderPropertyUpdateResult result = new ProviderPropertyUpdateResult(
                null,
                null,
                ProcessedStatus.ProcessedWithErrors,
                 new System.NotSupportedException(
                    string.Format(Resource.UpdatePropertiesNotSupported, Identity.ProviderName)));

            return result;
        }

        #endregion

        /// <summary>
        /// Gets thumbnail property value from file. This step is needed for setup thumbnail path.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>Thumbnail property value.</returns>
        protected override byte[] GetThumbnailPropertyValueFromFile(string fileName)
        {
            // Returns whatever the last GetFileProperties call cached, ignoring fileName, so it
            // depends on being called after GetFileProperties for the same file and is not safe
            // across concurrent calls on one instance.
            return m_thumbnailBytes;
        }

        /// <summary>
        /// Prepare properties.
        /// </summary>
        /// <param name="propertyManagerInstance">Property</param>
        private void PrepareProperties(ProviderPropertyManagerInstance propertyManagerInstance)
        {
        }

        /// <summary>
        /// Handles file process.
        /// </summary>
        /// <param name="file">File</param>
        /// <param name="propertyManagerInstance">Property</param>
        private bool ProcessFile(
            ProviderSourceFile file,
            ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return true;
        }
    }
}
