/*
 * Holds the property-set GUID strings that BOM code compares with property-set internal names. It
 * also holds a plain record for one property: its set, its name, a display name and a value.
 */
namespace Connectivity.Services.BOM.Inventor
{
    /// <summary>
    /// The BOM row code turns these strings into Guid values before comparing, so their letter case
    /// does not affect a match.
    /// </summary>
    public class PropertySetIds
    {
        public const string FMTID_SummaryInformation_RegGUID = "F29F85E0-4FF9-1068-AB91-08002B27B3D9"; // Windows System-defined property
        public const string FMTID_DocumentSummaryInformation_RegGUID = "D5CDD502-2E9C-101B-9397-08002B2CF9AE"; // Windows System-defined property
        public const string FMTID_DesignTrackingProperties_RegGUID = "32853F0F-3444-11d1-9E93-0060B03C1CA6";
        public const string FMTID_UserDefinedProperties_RegGUID = "D5CDD505-2E9C-101B-9397-08002B2CF9AE"; // Windows System-defined property
        public const string FMTID_ContentLibraryComponentProperties_RegGUID = "B9600981-DEE8-4547-8D7C-E525B3A1727A";
        /// <summary>
        /// Has the same text as FMTID_UserDefinedProperties_RegGUID, so a check against either
        /// constant matches the same property sets.
        /// </summary>
        public const string FMTID_InstantProperties_RegGUID = "D5CDD505-2E9C-101B-9397-08002B2CF9AE";
    }

    /// <summary>
    /// Settable holder for one property. BOMRowData fills it with the instance-properties set id
    /// and uses the property name as the display name. The value is stored as an untyped object
    /// without conversion.
    /// </summary>
    public class ComponentDefinitionInfo
    {
        public ComponentDefinitionInfo(PropertySetIdEnum propertySetId, string propertyIdName, string propertyDisplayName, object propertyValue)
        {
            m_propertySetId = propertySetId;
            m_propertyIdName = propertyIdName;
            m_propertyDisplayName = propertyDisplayName;
            m_propertyValue = propertyValue;

        }

        #region private member

        private PropertySetIdEnum m_propertySetId;

        private string m_propertyIdName;

        private string m_propertyDisplayName;

        private object m_propertyValue;

        #endregion

        #region Public properties

        public PropertySetIdEnum PropertySetId
        {
            get
            {
                return m_propertySetId;
            }
            set
            {
                m_propertySetId = value;
            }
        }

        public string PropertyIdName
        {
            get
            {
                return m_propertyIdName;
            }
            set
            {
                m_propertyIdName = value;
            }
        }

        public string PropertyDisplayName
        {
            get
            {
                return m_propertyDisplayName;
            }
            set
            {
                m_propertyDisplayName = value;
            }
        }

        public object PropertyValue
        {
            get
            {
                return m_propertyValue;
            }
            set
            {
                m_propertyValue = value;
            }
        }

        #endregion
    }
}
