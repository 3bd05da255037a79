/*
 * Static helpers for file properties: they map a property's declared data type to a .NET type, log
 * a failed property definition along with the property's IDs, and pull image bytes out of a
 * property array. The methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
    public static class FilePropertyUtilily
    {
        /// <summary>
        /// Values with no case fall through to typeof(object), and Numeric maps to float, so a
        /// Numeric property yields System.Single.
        /// </summary>
        public static Type ConvertPropertyDataTypeToSystemType(FileProperties.DataTypeEnum dataType)
        {
            Type typeOfObj = typeof(object);
            switch (dataType)
            {
                case FileProperties.DataTypeEnum.String:
                    typeOfObj = typeof(String);
                    break;
                case FileProperties.DataTypeEnum.Numeric:
                    typeOfObj = typeof(float);
                    break;
                case FileProperties.DataTypeEnum.DateTime:
                    typeOfObj = typeof(DateTime);
                    break;
                case FileProperties.DataTypeEnum.Bool:
                    typeOfObj = typeof(bool);
                    break;
                case FileProperties.DataTypeEnum.Image:
                    typeOfObj = typeof(byte[]);
                    break;
                default:
                    break;
            }

            return typeOfObj;
        }

        public static void HandleFilePropertyDefinitionResultException(Exception ex, FileProperties.FileProperty fileProp)
        {
            if (ex == null)
            {
                return;
            }

            string msg = $"{ex}\nProperty ID: {fileProp.PropId}, Property Set ID: {fileProp.PropSetId}, Data Type: {fileProp.PropertyDataType}";

            // FilePropertyDefinitionException is left unlogged, and a null ex returns before
            // fileProp is ever read.
            if(!(ex is FilePropertyDefinitionException))
            {
                Log.Logging.LogError(msg);
            }
        }

        public static byte[] GetFileThumbnailBytes(FileProperties.FileProperty[] fileProps)
        {
            // Matches need exact, case-sensitive string equality on both IDs plus the Image data
            // type, and fileProps itself must not be null.
            IEnumerable<FileProperties.FileProperty> thumbs = fileProps.Where(x => (x.PropId == "17" 
                    && x.PropSetId == "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}" && x.PropertyDataType == FileProperties.DataTypeEnum.Image));

            if (thumbs == null || !thumbs.Any())
            {
                return null;
            }

            // When several properties match, the first wins, and the result is null if its Value
            // is not a byte array.
            return thumbs.FirstOrDefault().Value as byte[];
        }
    }
}
