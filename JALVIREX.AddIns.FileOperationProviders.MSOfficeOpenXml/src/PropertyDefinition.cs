using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using System;
using System.Text.RegularExpressions;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    /// <summary>
    /// Describes one document property: the set it lives in, its id within that set, its native
    /// type, and the SQL type and category derived from the native type.
    /// </summary>
    public class PropertyDefinition
    {
        string m_PropertySetId;
        string m_PropertyId;
        /// <summary>
        /// An Office Open XML variant type name such as "vt:lpwstr".
        /// </summary>
        string m_NativeDbType;  //The Native PropertyDataType used by the file formats
        string m_SqlDbType;     //THe common ANSI SQL type
        /// <summary>
        /// Never assigned, so this stays empty.
        /// </summary>
        string m_DisplayName = string.Empty;
        DataTypeEnum m_DataType;

        private object m_Value;

        /// <summary>
        /// sqlDbType and dataType are always replaced from nativeDbType, so any values passed in
        /// have no effect.
        /// </summary>
        public PropertyDefinition(string propertySetId, string propertyId, string nativeDbType, string sqlDbType = "", DataTypeEnum dataType = DataTypeEnum.StringType)
        {
            // Only an upper-case GUID wrapped in braces passes; lower-case hex or a GUID without
            // braces is rejected. A null set id makes IsMatch throw ArgumentNullException.
            Regex GuidField = new Regex(@"\A\{[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{12}\}\z");

            if (!GuidField.IsMatch(propertySetId))
            {
                throw new Exception(Resource.InvalidPropertySetId);
            }
            // Ids are kept as strings so both numeric ids and names such as "Hyperlinkbase" fit.
            if (string.IsNullOrWhiteSpace(propertyId))
            {
                throw new Exception(string.Format(Resource.InvalidId, "PropertyId"));
            }

            // This runs before any field is set, so an unknown native type throws without leaving
            // a partly built object.
            GetDataTypes(nativeDbType, out sqlDbType, out dataType);

            m_PropertySetId = propertySetId;
            m_PropertyId = propertyId;
            m_NativeDbType = nativeDbType;
            m_SqlDbType = sqlDbType;
            m_DataType = dataType;
        }

        public string PropertySetId
        {
            get
            {
                return m_PropertySetId;
            }
        }

        public string PropertyId
        {
            get
            {
                return m_PropertyId;
            }
        }

        public string NativeDbType
        {
            get
            {
                return m_NativeDbType;
            }
        }

        public string SqlDbType
        {
            get
            {
                return m_SqlDbType;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_DisplayName;
            }
        }

        public DataTypeEnum DataType
        {
            get
            {
                return m_DataType;
            }
        }

        public object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }

        /// <summary>
        /// Matching on the native name is exact and case sensitive. An unlisted name keeps the
        /// empty SQL type, and the lookup below then throws.
        /// </summary>
        void GetDataTypes(string nativeDbType, out string sqlDbType, out DataTypeEnum dataType)
        {
            //https://msdn.microsoft.com/en-us/library/ms131716.aspx
            sqlDbType = string.Empty;
            switch (nativeDbType)
            {
            case "vt:blob":
                // Length-prefixed binary data.
                sqlDbType = "image";
                break;

            case "vt:i1":
                // A 1-byte signed integer.
                sqlDbType = "tinyint";
                break;

            // Unsigned types share their signed counterpart's SQL name, so large values may not
            // fit. For example, a ui1 value of 200 maps to tinyint, and a ui4 of 3,000,000,000
            // exceeds int.
            case "vt:ui1":
                // A 1-byte unsigned integer.
                sqlDbType = "tinyint";
                break;

            case "vt:i2":
                // A 2-byte signed integer.
                sqlDbType = "smallint";
                break;

            case "vt:ui2":
                // A 2-byte unsigned integer.
                sqlDbType = "smallint";
                break;

            case "vt:i4":
                // A 4-byte signed integer.
                sqlDbType = "int";
                break;
            case "vt:int":
                // A 4-byte signed integer.
                sqlDbType = "int";
                break;
            case "vt:ui4":
                // A 4-byte unsigned integer.
                sqlDbType = "int";
                break;
            case "vt:uint":
                // A 4-byte unsigned integer.
                sqlDbType = "int";
                break;
            case "vt:i8":
                // An 8-byte signed integer.
                sqlDbType = "bigint";
                break;

            case "vt:ui8":
                // An 8-byte unsigned integer.
                sqlDbType = "bigint";
                break;

            case "vt:r4":
                // A 4-byte, single precision, floating point number.
                sqlDbType = "real";
                break;


            // The SQL name is "float(53)", not "float", so it resolves through its own dictionary
            // entry.
            case "vt:r8":
                // An 8-byte, double precision, floating point number.
                sqlDbType = "float(53)";
                break;

            case "vt:lpstr":
                // A null-terminated string in the [ASCII] code page.
                sqlDbType = "nvarchar";
                break;

            case "vt:lpwstr":
                // WCHAR string. A pointer to (WCHAR) null-terminated Unicode string.
                sqlDbType = "nvarchar";
                break;

            case "vt:bstr":
                // WCHAR string. A pointer to a (WCHAR) null-terminated Unicode string.
                sqlDbType = "nvarchar";
                break;

            // vt:date also maps here, even though the note below describes only FILETIME.
            case "vt:filetime":
            case "vt:date":
                // FILETIME. 64-bit value representing the number of 100-nanosecond intervals  since January 1, 1601. Byte order is normal for a FILETIME.
                sqlDbType = "datetime";
                break;

            case "vt:bool":
                // VARIANT_BOOL. A 16-bit logical Boolean type. Zero is equal to FALSE, and -1 is equal to TRUE.
                sqlDbType = "bit";
                break;

            // Currency maps to a double, so a stored value of 12345 read as 1.2345 becomes
            // floating point.
            case "vt:cy":
                //CURRENCY. A currency value, an 8-byte signed integer scaled by 10,000.
                sqlDbType = "float(53)";
                break;

            case "vt:clsid":
                // A 16-byte GUID.
                sqlDbType = "uniqueidentifier";
                break;

            case "vt:cf":
                // Length-prefixed binary data.  
                sqlDbType = "image";
                break;
            }

            // The SQL name resolves to a category through the shared dictionary, for example "int"
            // to NumberType and "nvarchar" to StringType. That dictionary is case sensitive, so
            // the names above must stay lower-case.
            if (!FilePropertyManager.PropertyDataTypeDictionary.TryGetValue(sqlDbType, out dataType))
            {
                throw new Exception(string.Format(Resource.PropertyDataTypeDefNotFound,sqlDbType));
            }
            
        }

        


    }
}
