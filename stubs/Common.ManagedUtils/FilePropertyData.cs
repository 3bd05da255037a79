// Stand-in for the native helper library Common.ManagedUtils (PropertyUtil.FilePropertyData): one
// property of a file as the native property readers hand it over.
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace Common.ManagedUtils.PropertyUtil
{
    public class FilePropertyData
    {
        public string m_PropertySetID;
        public string m_PropertyID;
        public string m_PropertyName;
        public DataTypeEnum m_DataType;
        public object m_PropertyValue;

        public FilePropertyData(string propertySetId, string propertyId, string propertyName, DataTypeEnum dataType, object propertyValue)
        {
            m_PropertySetID = propertySetId;
            m_PropertyID = propertyId;
            m_PropertyName = propertyName;
            m_DataType = dataType;
            m_PropertyValue = propertyValue;
        }
    }
}
