/*
 * Passes file-property operations between the contract types and Core.FileProperties. Each
 * operation has two overloads. One takes a FilePropsCurrencyConverter that maps the core result
 * back to contract types; the shorter one builds a new FilePropsCurrencyConverter and calls the
 * first. Inputs are mapped into the core types before the call, and data-type values are converted
 * by direct cast.
 */
using JALVIREX.Core.Configuration.Currencies;
using JALVIREX.Core.Extensions.CurrencyConverters;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Core.Extensions.Services
{
    public class FilePropertiesService : ServiceBase
    {
        public GetFilePropertiesResult GetFileProperties(string fileName, IDictionary<string, string> properties, FilePropsCurrencyConverter filePropsCurncyCnvrtr)
        {
            JALVIREX.Core.FileProperties.GetFilePropertiesResult filePropertiesResult;
            filePropertiesResult = Core.FileProperties.GetFileProperties(fileName, properties);

            // The core result goes to the converter without a null check, so handling a null
            // result is left to ToGetFilePropertiesResult.
            return filePropsCurncyCnvrtr.ToGetFilePropertiesResult(filePropertiesResult);
        }

        public GetFilePropertiesResult GetFileProperties(string fileName, IDictionary<string, string> properties)
        {
            return GetFileProperties(fileName, properties, new FilePropsCurrencyConverter());
        }

        public UpdateFilePropertiesResult UpdateFileProperties(string fileName, FilePropertyIn[] filePropertiesToBeUpdated,
            IDictionary<string, string> properties, FilePropsCurrencyConverter filePropsCurncyCnvrtr)
        {
            var updateFileProperties = new List<JALVIREX.Core.FileProperties.FilePropertyIn>();
            // Each contract FilePropertyIn becomes a core FilePropertyIn with the same ids and
            // value. A null array throws in foreach; an empty one is passed on as an empty array.
            foreach (var file in filePropertiesToBeUpdated)
            {
                updateFileProperties.Add(new JALVIREX.Core.FileProperties.FilePropertyIn(file.PropId, file.PropSetId, (JALVIREX.Core.FileProperties.DataTypeEnum)file.PropertyDataType, file.Value));
            }
            var updateResult = Core.FileProperties.UpdateFileProperties(fileName, updateFileProperties.ToArray(), properties);
            // A null core result is returned as null rather than converted.
            if (updateResult == null)
            {
                return null;
            }
            return filePropsCurncyCnvrtr.ToUpdateFilePropertiesResult(updateResult);
        }

        public UpdateFilePropertiesResult UpdateFileProperties(string fileName, FilePropertyIn[] filePropertiesToBeUpdated,IDictionary<string, string> properties)
        {
            return UpdateFileProperties(fileName,filePropertiesToBeUpdated, properties, new FilePropsCurrencyConverter());
        }

        public FilePropertiesConfig[] UpdateFilePropertySupported(string fileName)
        {
            // Uses the static CurrencyConverter, not the converter passed to the other methods. A
            // null or empty sequence gives an empty array.
            IEnumerable<FilePropertiesCfg> propertyCfgs = Core.FileProperties.UpdateSupported(fileName);
            if (propertyCfgs == null || !propertyCfgs.Any())
            {
                return new List<FilePropertiesConfig>().ToArray();
            }
            return propertyCfgs.Select(item => CurrencyConverter.ToFilePropertiesConfig(item)).ToArray();
        }

        public FilePropertyDefinitionResult GetFilePropertyDefinition(string fileName, string propId, string propSetId, DataTypeEnum dataType
                    , FilePropsCurrencyConverter filePropsCurncyCnvrtr)
        {
            // The DataTypeEnum argument is cast to the core DataTypeEnum, so both types must keep
            // the same underlying values.
            JALVIREX.Core.FileProperties.FilePropertyDefinitionResult filePropDefinitionResult =
                Core.FileProperties.GetFilePropertyDefinition(fileName, propId, propSetId, (JALVIREX.Core.FileProperties.DataTypeEnum)dataType);
            return filePropsCurncyCnvrtr.ToFilePropertyDefinitionResult(filePropDefinitionResult);
        }

        public FilePropertyDefinitionResult GetFilePropertyDefinition(string fileName, string propId, string propSetId, DataTypeEnum dataType)
        {
            return GetFilePropertyDefinition(fileName, propId, propSetId, dataType, new FilePropsCurrencyConverter());
        }

        public FilePropertyDefinitionResult CreateCustomPropertyDefinition(string fileName, string displayName, DataTypeEnum dataType
            , FilePropsCurrencyConverter filePropsCurncyCnvrtr)
        {
            // Follows the same steps as GetFilePropertyDefinition: the core call creates the
            // definition from displayName and the data type, and the converter maps the result.
            JALVIREX.Core.FileProperties.FilePropertyDefinitionResult filePropDefinitionResult
                = Core.FileProperties.CreateCustomPropertyDefinition(fileName, displayName, (JALVIREX.Core.FileProperties.DataTypeEnum)dataType);
            return filePropsCurncyCnvrtr.ToFilePropertyDefinitionResult(filePropDefinitionResult);
        }

        public FilePropertyDefinitionResult CreateCustomPropertyDefinition(string fileName, string displayName, DataTypeEnum dataType)
        {
            return CreateCustomPropertyDefinition(fileName, displayName, dataType, new FilePropsCurrencyConverter());
        }
    }

}
