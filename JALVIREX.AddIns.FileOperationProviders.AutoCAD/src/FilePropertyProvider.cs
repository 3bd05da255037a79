/*
 * Reads and writes drawing file properties by forwarding to a FilePropertyService fetched per
 * property manager instance. Before each read or write, the file type is checked, and formats it
 * cannot handle are skipped. A read also caches the thumbnail bytes from its result.
 * GetThumbnailPropertyValueFromFile later returns those bytes, so the thumbnail always belongs to
 * the most recent read, whatever file name is asked for.
 */
using System;

using JALVIREX.Addins.FileServices.AutoCAD;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.SDK.Common;

using ExceptionServices = Common.ManagedUtils.SecurityException;

namespace JALVIREX.AddIns.FileOperationProviders.AutoCAD
{
    internal class FilePropertyProvider : FilePropertyServiceBaseExtended
    {
        /// <summary>
        /// Set only by GetFileProperties and read by GetThumbnailPropertyValueFromFile, so calls
        /// from the same instance share it.
        /// </summary>
        private byte[] m_thumbnailBytes;

        public override bool SupportsFilePropertiesUpdates => true;
        public override bool SupportsBlockProperty => true;

        public override string ProviderId => Identity.ProviderIdString;

        /// <summary>
        /// Only InvalidFormat and ObjectArx are refused; every other type goes on to the service.
        /// </summary>
        private bool IsUnSupportedDwgFileType(DwgFileType fileType)
        {
            switch (fileType)
            {
                case DwgFileType.InvalidFormat:
                case DwgFileType.ObjectArx:
                    return true;
            }

            return false;
        }

        public override GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            var filePropertyService = FilePropertyService.GetInstance(propertyManagerInstance);

            DwgFileType dwgFileType;

            try
            {
                dwgFileType = filePropertyService.GetDwgFileType(file.FileName);
            }
            catch (ExceptionServices exceptionServices)
            {
                return new GetFilePropertiesResult(new FileProperty[]{}, new ProviderPropertyResult[] {}, ProcessedStatus.Error,
                    new Exception(exceptionServices.Message));
            }

            if (IsUnSupportedDwgFileType(dwgFileType))
            {
                // Skip with empty arrays and no exception, so the file is left untouched rather
                // than failed.
                return new GetFilePropertiesResult(new FileProperty[]{}, new ProviderPropertyResult[] {}, ProcessedStatus.Skip, null);
            }

            GetFilePropertiesResult result = filePropertyService.GetFileProperties(file, FilePropertyConfiguration,
                BlockFilterCfgMgr, ProviderId);
            // Cleared before the check, so a failed read leaves no thumbnail instead of the
            // previous file's.
            m_thumbnailBytes = null;
            if (result.Exception == null && result.FileProperties != null)
            {
                m_thumbnailBytes = FilePropertyUtilily.GetFileThumbnailBytes(result.FileProperties);
            }

            return result;
        }

        public override UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties,
            ProviderPropertyManagerInstance propertyManagerInstance)
        {
            var filePropertyService = FilePropertyService.GetInstance(propertyManagerInstance);

            // Unlike GetFileProperties, an exception while detecting the type is not caught here.
            var dwgFileType = filePropertyService.GetDwgFileType(file.FileName);
            if (IsUnSupportedDwgFileType(dwgFileType))
            {
                return new UpdateFilePropertiesResult(new UpdatedFileProperty[] { }, new ProviderPropertyResult[] { }, ProcessedStatus.Skip, null);
            }

            return filePropertyService.UpdateFileProperties(file, fileProperties, FilePropertyConfiguration,
                BlockFilterCfgMgr, ProviderId);
        }

        protected override byte[] GetThumbnailPropertyValueFromFile(string fileName)
        {
            // Ignores fileName and returns the bytes cached by the last GetFileProperties call, or
            // null.
            return m_thumbnailBytes;
        }
    }
}
