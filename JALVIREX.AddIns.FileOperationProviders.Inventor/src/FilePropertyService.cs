/*
 * Reads and updates file properties by forwarding each call to the shared Inventor file-services
 * property service that GetInstance returns for the given property manager instance, passing this
 * provider's id, property configuration and block filter. A successful GetFileProperties also
 * caches thumbnail bytes taken from the returned properties. GetThumbnailPropertyValueFromFile
 * serves that cache, so a thumbnail lookup reflects only the most recent read on this instance.
 */
using JALVIREX.AddIns.FileServices.Inventor;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.SDK.Common;
using System.Configuration;

namespace JALVIREX.AddIns.FileOperationProviders.Inventor
{
    public class FilePropertyService : FilePropertyServiceBaseExtended
    {
        public override string ProviderId => Identity.ProviderIdString;

        public override bool SupportsFilePropertiesUpdates => true;

        public override bool SupportsBlockProperty => true;

        /// <summary>
        /// Thumbnail from the last GetFileProperties call; null when that call reported an
        /// exception or returned no properties.
        /// </summary>
        private byte[] m_thumbnailBytes;

        /// <summary>
        /// Runs once, before the class is first used, so the directory named by the
        /// FilePropertyService.FbpAcioDirectory app setting is added to the path before any
        /// GetInstance call.
        /// </summary>
        static FilePropertyService() => JALVIREX.AddIns.FileServices.Inventor.FilePropertyService
            .AddDependentDirectoryToEnvironmentPath(ConfigurationManager.AppSettings["FilePropertyService.FbpAcioDirectory"]
                , false);

        public override GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            var aReturn = JALVIREX.AddIns.FileServices.Inventor.FilePropertyService.GetInstance(propertyManagerInstance).GetFileProperties(file, FilePropertyConfiguration, ProviderId, BlockFilterCfgMgr);
            // Cleared first so that a failed or empty read does not leave the previous file's
            // thumbnail behind.
            m_thumbnailBytes = null;
            if (aReturn.Exception == null)
            {
                if (aReturn.FileProperties != null)
                    m_thumbnailBytes = FilePropertyUtilily.GetFileThumbnailBytes(aReturn.FileProperties);
            }
            return aReturn;
        }

        public override UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return JALVIREX.AddIns.FileServices.Inventor.FilePropertyService.GetInstance(propertyManagerInstance).UpdateFileProperties(file, fileProperties, FilePropertyConfiguration, ProviderId, BlockFilterCfgMgr);
        }

        /// <summary>
        /// The fileName argument is not consulted, so this must follow the GetFileProperties call
        /// for the same file.
        /// </summary>
        protected override byte[] GetThumbnailPropertyValueFromFile(string fileName) => m_thumbnailBytes;
    }
}
