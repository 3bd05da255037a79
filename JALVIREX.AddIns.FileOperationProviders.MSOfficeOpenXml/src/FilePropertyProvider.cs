/*
 * Exposes this add-in's file-property service by passing every call to one FilePropertyManager
 * held for the life of the provider. Reads first set the manager to cover core, extended, custom
 * and file properties. Updates and thumbnail reads go straight to the same manager.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{

	public class FilePropertyProvider : FilePropertyServiceBase
	{
		private FilePropertyManager m_FilePropManager = new FilePropertyManager();

		public override string ProviderId
		{
			get
			{
				return "{AB50FB9E-5E1E-41B4-9E3E-FF172465BF1A}";
			}
		}

		public override bool SupportsFilePropertiesUpdates
		{
			get { return true; }
		}

		public override GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
		{
			// These options are set on the shared manager before every read, and the OR-ed flags
			// let one read cover all four property groups.
			m_FilePropManager.SetPropertyTypeOptions(
				OfficeOpenXmlPropertyType.CoreProperty |
				OfficeOpenXmlPropertyType.ExtendedProperty |
				OfficeOpenXmlPropertyType.CustomProperty |
				OfficeOpenXmlPropertyType.FileProperty);
			// Wraps the manager's collection as an array, with no provider-level properties, a
			// Processed status and null for the final argument.
			return new GetFilePropertiesResult(
				m_FilePropManager.GetFileProperties(file, FilePropertyConfiguration, ProviderId).ToArray(),
				new ProviderPropertyResult[] { },
                ProcessedStatus.Processed, null);
		}

		public override UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance)
		{
			return m_FilePropManager.UpdateFileProperties(file, fileProperties, this);
		}

        protected override byte[] GetThumbnailPropertyValueFromFile(string fileName)
        {
            return m_FilePropManager.GetThumbnailData(fileName);
        }
    }
}
