using JALVIREX.Core.Extensions.Services;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    /// Thin in-process wrapper: every call builds a fresh FilePropertiesService and forwards its
    /// arguments unchanged.
    /// </summary>
    public class JalvirexFilePropertyCoreApi : IJalvirexFilePropertyApi
    {
        public FilePropertyDefinitionResult CreateCustomPropertyDefinition(string file, string displayName, DataTypeEnum dataType)
        {
            // Creates a new user-defined property definition for the file with the given display
            // name and data type.
            return new FilePropertiesService().CreateCustomPropertyDefinition(file, displayName, dataType);
        }

        /// <summary>
        /// Gets the properties for the specified path
        /// </summary>
        /// <param name="file">file path   for which properties are requested</param>
        /// <param name="properties">properties with key and value</param>
        /// <returns></returns>
        public GetFilePropertiesResult GetFileProperties(string file, IDictionary<string, string> properties)
        {
            return new FilePropertiesService().GetFileProperties(file, properties);
        }


        /// <summary>
        /// Get users property definition
        /// </summary>
        /// <param name="file"></param>
        /// <param name="propId"></param>
        /// <param name="propSetId"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public FilePropertyDefinitionResult GetFilePropertyDefinition(string file, string propId, string propSetId, DataTypeEnum dataType)
        {
            // The definition is identified by the pair propId and propSetId together with the
            // expected data type.
            return new FilePropertiesService().GetFilePropertyDefinition(file, propId, propSetId, dataType);
        }

        /// <summary>
        /// Gets or set the properties for the specified file.
        /// </summary>
        /// <param name="file">File path for which properties to be updated</param>
        /// <param name="filePropertiesToBeUpdated">References list to be updated</param>
        /// <param name="properties">Properties used to update the file properties</param>
        /// <returns>The result of operation containing the list of files that has encountered any error while updating the references along with success or failure of the operation.</returns>
        public UpdateFilePropertiesResult UpdateFileProperties(string file, IEnumerable<FilePropertyIn> filePropertiesToBeUpdated, IDictionary<string, string> properties)
        {
            // ToArray enumerates the caller's sequence exactly once before the call; a null
            // sequence throws ArgumentNullException here, before the service is reached.
            return new FilePropertiesService().UpdateFileProperties(file, filePropertiesToBeUpdated.ToArray(), properties);
           
        }

        /// <summary>
        /// Gets all the providers that support update properties
        /// </summary>
        /// <returns>List of providers</returns>
        public IEnumerable<FilePropertiesConfig> UpdateFilePropertySupported(string file)
        {
            // The result lists the property providers able to update this particular file.
            return new FilePropertiesService().UpdateFilePropertySupported(file);
        }
    }
}
