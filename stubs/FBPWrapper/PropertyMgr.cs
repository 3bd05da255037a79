// Stand-in for the native property-set wrapper FBPWrapper (PropertyMgr), which reads and writes the
// property sets of the Inventor host's documents. The host's file format is not rebuilt: a document
// is the small XML file of stubs/FileReferenceManager, and its properties are child elements
//   <PropertySet Id="{guid}"><Property Id="5" Name="Title" Type="String" Value="Bracket" /></PropertySet>
// Writing saves the document in place.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common.ManagedUtils.PropertyUtil;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace FBPWrapper
{
    public enum OpenFileResult
    {
        OpenFileResult_Successful,
        OpenFileResult_OldFormat,
        OpenFileResult_AccessViolation,
        OpenFileResult_PermissionDenied,
        OpenFileResult_CorruptedFile,
    }

    public class PropertyMgr
    {
        private XDocument m_document;
        private string m_fileName;
        private bool m_readWrite;

        /// <summary>True for a .dwg file that is one of the host's documents.</summary>
        public bool IsInventorDWGFile(string fileName)
        {
            return string.Equals(Path.GetExtension(fileName), ".dwg", StringComparison.OrdinalIgnoreCase) && Load(fileName) != null;
        }

        public OpenFileResult OpenFile(string fileName, bool readWrite)
        {
            if (!File.Exists(fileName))
                return OpenFileResult.OpenFileResult_AccessViolation;
            if (readWrite && new FileInfo(fileName).IsReadOnly)
                return OpenFileResult.OpenFileResult_PermissionDenied;
            m_document = Load(fileName);
            if (m_document == null)
                return OpenFileResult.OpenFileResult_CorruptedFile;
            m_fileName = fileName;
            m_readWrite = readWrite;
            return OpenFileResult.OpenFileResult_Successful;
        }

        public string[] GetPropertySetIds()
        {
            return m_document.Root.Elements("PropertySet").Select(s => (string)s.Attribute("Id")).ToArray();
        }

        /// <summary>The set's properties; null when the document has no such set.</summary>
        public FilePropertyData[] GetFilePropertiesFromPropertySet(string propertySetId)
        {
            XElement set = FindSet(propertySetId);
            if (set == null)
                return null;
            return set.Elements("Property").Select(p =>
            {
                DataTypeEnum type;
                Enum.TryParse((string)p.Attribute("Type"), true, out type);
                return new FilePropertyData(propertySetId, (string)p.Attribute("Id"), (string)p.Attribute("Name"), type, ToValue((string)p.Attribute("Value"), type));
            }).ToArray();
        }

        /// <summary>
        /// Writes one property and saves the document. An existing property is found by id or name;
        /// a missing one is added only when the type need not be kept (forceType false), and an
        /// existing one keeps its type when forceType is true.
        /// </summary>
        public bool WriteBack(FilePropertyData data, bool forceType)
        {
            if (m_document == null || !m_readWrite)
                return false;
            XElement set = FindSet(data.m_PropertySetID);
            XElement property = set?.Elements("Property").FirstOrDefault(p => (string)p.Attribute("Id") == data.m_PropertyID || (string)p.Attribute("Name") == data.m_PropertyName);
            if (property == null)
            {
                if (forceType)
                    return false;
                if (set == null)
                    m_document.Root.Add(set = new XElement("PropertySet", new XAttribute("Id", data.m_PropertySetID)));
                set.Add(property = new XElement("Property", new XAttribute("Id", data.m_PropertyID ?? data.m_PropertyName), new XAttribute("Name", data.m_PropertyName ?? data.m_PropertyID)));
            }
            if (!forceType || property.Attribute("Type") == null)
                property.SetAttributeValue("Type", TypeNames[(int)data.m_DataType]);
            property.SetAttributeValue("Value", Convert.ToString(data.m_PropertyValue, CultureInfo.InvariantCulture) ?? string.Empty);
            m_document.Save(m_fileName);
            return true;
        }

        public void Close()
        {
            m_document = null;
            m_fileName = null;
        }

        private XElement FindSet(string propertySetId)
        {
            return m_document.Root.Elements("PropertySet").FirstOrDefault(s => string.Equals((string)s.Attribute("Id"), propertySetId, StringComparison.OrdinalIgnoreCase));
        }

        private static XDocument Load(string fileName)
        {
            try
            {
                XDocument document = XDocument.Load(fileName);
                return document.Root.Name == "Document" ? document : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary> A type's first name (the enumeration gives some values other names too). </summary>
        private static readonly string[] TypeNames = { "Bool", "Numeric", "String", "DateTime", "Image" };

        private static object ToValue(string text, DataTypeEnum type)
        {
            switch (type)
            {
                case DataTypeEnum.Bool:
                    return bool.Parse(text);
                case DataTypeEnum.Numeric:
                    return double.Parse(text, CultureInfo.InvariantCulture);
                case DataTypeEnum.DateTime:
                    return DateTime.Parse(text, CultureInfo.InvariantCulture);
                default:
                    return text;
            }
        }
    }
}
