/*
 * A contract for reading, updating and defining the properties of a file given by its path. Reads
 * and updates take a dictionary of provider properties, and UpdateSupported returns
 * FilePropertiesCfg entries for the file. Definitions are found by property ID, property set ID
 * and data type, or created as custom ones from a display name.
 */
using System.Collections.Generic;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.Core.Configuration;
using JALVIREX.Core.Configuration.Currencies;
using JALVIREX.Core.Internal;
using JALVIREX.Core.OperationProperties;

namespace JALVIREX.Core.FileProperties {
  public interface IFilePropertyService {
    GetFilePropertiesResult GetFileProperties(string file, IDictionary<string, string> providerProperties);
    IEnumerable<FilePropertiesCfg> UpdateSupported(string file);
    UpdateFilePropertiesResult UpdateFileProperties(string file, FilePropertyIn[] fileProperties, IDictionary<string, string> providerProperties);
    FilePropertyDefinitionResult GetFilePropertyDefinition(string file, string propId, string propSetId, DataTypeEnum dataType);
    FilePropertyDefinitionResult CreateCustomPropertyDefinition(string file, string displayName, DataTypeEnum dataType);
  }
}
