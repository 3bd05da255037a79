// Stand-in for the native drawing-engine wrapper DBXEngineWrapper: reads and writes a drawing's
// properties (PROP lines) and reads the attributes of its filtered blocks (BLOCK lines, reported in
// the filter's property set) in the plain form described in DrawingFile.cs. For an Inventor drawing
// (the Inventor stand-in's XML document) the drawing holds no block attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.ManagedUtils.PropertyUtil;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace DBXEngineWrapper
{
    public class FilePropertyManager
    {
        public enum DwgFileType
        {
            Unrecognized = 0,
            Acad = 1,
            AcadSynergy = 2,
            Ace = 3,
            Inventor = 4,
            Acm = 5,
            Mdt = 6,
            Civil3d = 7,
            InvalidFormat = 8,
            ObjectArx = 9,
        }

        [Flags]
        public enum FilePropertiesSet
        {
            All = 0,
            JALVIREX_SUMMARY_INFORMATION = 1,
            JALVIREX_DOC_SUMMARY_INFORMATION = 2,
            JALVIREX_USER_DEFINED_PROP = 4,
        }

        /// <summary>The drawing's origin (its TYPE line); a file that is no drawing is InvalidFormat.</summary>
        public static DwgFileType GetFileType(string fileName)
        {
            if (DrawingFile.IsInventorDocument(fileName))
                return DwgFileType.Inventor;
            string type = DrawingFile.Load(fileName).Value("TYPE");
            DwgFileType result;
            if (type == null)
                return DwgFileType.Acad;
            return Enum.TryParse(type, true, out result) ? result : DwgFileType.InvalidFormat;
        }

        public static FilePropertyData[] GetFileProperties(string fileName, BlockFilter[] blockFilters)
        {
            return GetFileProperties(fileName, blockFilters, FilePropertiesSet.All);
        }

        public static FilePropertyData[] GetFileProperties(string fileName, BlockFilter[] blockFilters, FilePropertiesSet propertySets)
        {
            if (DrawingFile.IsInventorDocument(fileName))
                return new FilePropertyData[0];
            var drawing = DrawingFile.Load(fileName);
            var properties = new List<FilePropertyData>();
            foreach (var line in drawing.Records("PROP").Where(l => l.Length > 4))
            {
                DataTypeEnum type;
                Enum.TryParse(line[3], true, out type);
                properties.Add(new FilePropertyData(line[1], line[2], line[2], type, ToValue(line[4], type)));
            }
            foreach (var line in drawing.Records("BLOCK").Where(l => l.Length > 3))
            {
                var filter = (blockFilters ?? new BlockFilter[0]).FirstOrDefault(f => string.Equals(f.BlockName, line[1], StringComparison.OrdinalIgnoreCase));
                if (filter != null)
                    properties.Add(new FilePropertyData(filter.GUID, line[2], line[2], DataTypeEnum.String, line[3]));
            }
            return properties.ToArray();
        }

        public static UpdatedFileProperty[] UpdateFileProperties(string fileName, FilePropertyData[] properties, BlockFilter[] blockFilters)
        {
            return UpdateFileProperties(fileName, properties, blockFilters, FilePropertiesSet.All);
        }

        /// <summary>
        /// Writes each property into its PROP line (added when missing) and saves the drawing. Block
        /// attributes are read-only and never come here.
        /// </summary>
        public static UpdatedFileProperty[] UpdateFileProperties(string fileName, FilePropertyData[] properties, BlockFilter[] blockFilters, FilePropertiesSet propertySets)
        {
            var results = new List<UpdatedFileProperty>();
            if (DrawingFile.IsInventorDocument(fileName))
            {
                // An Inventor drawing's own properties are written through its property sets.
                return properties.Select(p => new UpdatedFileProperty(p.m_PropertySetID, p.m_PropertyID, p.m_DataType, FileState.NoUpdateNeeded, null, p.m_PropertyValue)).ToArray();
            }
            var drawing = DrawingFile.Load(fileName);
            foreach (var property in properties)
            {
                string value = Convert.ToString(property.m_PropertyValue, CultureInfo.InvariantCulture) ?? string.Empty;
                var line = drawing.Records("PROP").FirstOrDefault(l => l.Length > 4 && string.Equals(l[1], property.m_PropertySetID, StringComparison.OrdinalIgnoreCase) && l[2] == property.m_PropertyID);
                if (line == null)
                    drawing.Lines.Add(new[] { "PROP", property.m_PropertySetID, property.m_PropertyID, property.m_DataType.ToString(), value });
                else
                    line[4] = value;
                results.Add(new UpdatedFileProperty(property.m_PropertySetID, property.m_PropertyID, property.m_DataType, FileState.Updated, null, property.m_PropertyValue));
            }
            drawing.Save(fileName);
            return results.ToArray();
        }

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
                case DataTypeEnum.Image:
                    return Convert.FromBase64String(text);
                default:
                    return text;
            }
        }
    }

    /// <summary>The outcome of one property update: the written value and its state.</summary>
    public class UpdatedFileProperty
    {
        private readonly string m_propSetId;
        private readonly string m_propId;
        private readonly DataTypeEnum m_dataType;
        private readonly FileState m_status;
        private readonly string m_message;
        private readonly object m_data;

        public UpdatedFileProperty(string propSetId, string propId, DataTypeEnum dataType, FileState status, string message, object data)
        {
            m_propSetId = propSetId;
            m_propId = propId;
            m_dataType = dataType;
            m_status = status;
            m_message = message;
            m_data = data;
        }

        public string GetPropSetId() => m_propSetId;
        public string GetPropId() => m_propId;
        public DataTypeEnum GetDataType() => m_dataType;
        public FileState GetStatus() => m_status;
        public string GetMessage() => m_message;
        public object GetData() => m_data;
    }

    /// <summary>The update states the wrapper reports for a property.</summary>
    public static class PropertyUpdateStatus
    {
        public const FileState UpdateFailed = FileState.Failed;
    }
}
