// Stand-in for IFilterWrapper, the native wrapper over the Windows search filters (IFilter) that
// read the properties of a file. No filter host exists here: the stand-in plays the filter for
// files that start with the line "IFILTER", whose following lines "propSetId<TAB>propId<TAB>type
// <TAB>value" are the properties the filter reports (type: Bool, Numeric, String, DateTime).
// Other files have no filter, and a file that cannot be read is reported as an access error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Common.ManagedUtils.PropertyUtil;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace IFilterWrapper
{
    public class IFilterWrapper
    {
        private const int None = 0;
        private const int IFilterNotFound = 1;
        private const int ObjectCorruptError = 2;
        private const int ObjectAccessError = 3;

        /// <summary>
        /// Returns the properties the filter reads, with the filter's status in result.
        /// </summary>
        public FilePropertyData[] GetFileProperties(string fileName, out int result)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch (IOException)
            {
                result = ObjectAccessError;
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                result = ObjectAccessError;
                return null;
            }
            if (lines.Length == 0 || lines[0] != "IFILTER")
            {
                result = IFilterNotFound;
                return null;
            }
            var properties = new List<FilePropertyData>();
            for (int i = 1; i < lines.Length; i++)
            {
                var parts = lines[i].Split('\t');
                DataTypeEnum type;
                if (parts.Length != 4 || !Enum.TryParse(parts[2], out type))
                {
                    result = ObjectCorruptError;
                    return null;
                }
                properties.Add(new FilePropertyData(parts[0], parts[1], null, type, Parse(type, parts[3])));
            }
            result = None;
            return properties.ToArray();
        }

        private static object Parse(DataTypeEnum type, string text)
        {
            switch (type)
            {
                case DataTypeEnum.Bool: return bool.Parse(text);
                case DataTypeEnum.Numeric: return double.Parse(text, CultureInfo.InvariantCulture);
                case DataTypeEnum.DateTime: return DateTime.Parse(text, CultureInfo.InvariantCulture);
                default: return text;
            }
        }
    }
}
