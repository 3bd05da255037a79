/*
 * Supplies file property reads and writes to the add-in framework by forwarding them to the shared
 * FilePropertyService singleton. Reads are tagged with this provider's id and the inherited
 * FilePropertyConfiguration. A successful read also caches the thumbnail bytes taken from the
 * returned properties, and GetThumbnailPropertyValueFromFile hands back that cache, so a thumbnail
 * exists only after GetFileProperties has run.
 */
namespace JALVIREX.AddIns.FileOperationProviders.SolidWorks
{
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
    using JALVIREX.Addins.FileServices.SolidWorks;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;

    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
    using JALVIREX.SDK.Common;

    /// <summary>
    /// Implemetation of file property provider.
    /// </summary>
    public class FilePropertyProvider : FilePropertyServiceBase
    {
        /// <summary>
        /// Thumbnail from the latest read; null until a read succeeds with properties.
        /// </summary>
        byte[] m_thumbnailBytes;

        public override string ProviderId
        {
            get
            {
                return Identity.ProviderIdString;
            }
        }

        public override bool SupportsFilePropertiesUpdates
        {
            get
            {
                return true;
            }
        }

        public override GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            var result = FilePropertyService.Instance.GetProperties(file, propertyManagerInstance, FilePropertyConfiguration, ProviderId);
            // Cleared before the checks so a failed or empty read never leaves the previous file's
            // thumbnail behind.
            m_thumbnailBytes = null;
            if (null == result.Exception)
            {
                if (null != result.FileProperties)
                {
                    m_thumbnailBytes = FilePropertyUtilily.GetFileThumbnailBytes(result.FileProperties);
                }
            }
            return result;
        }

        public override UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return FilePropertyService.Instance.UpdateProperties(file, fileProperties, this, propertyManagerInstance, FilePropertyConfiguration);
        }


        ///<summary>
        /// Returns the thumbnail of the passed document.
        /// </summary>	
        protected override byte[] GetThumbnailPropertyValueFromFile(string fileName)
        {
            // fileName is not consulted; the value reflects whichever file GetFileProperties last
            // read.
            return m_thumbnailBytes;

        }
    }
}
