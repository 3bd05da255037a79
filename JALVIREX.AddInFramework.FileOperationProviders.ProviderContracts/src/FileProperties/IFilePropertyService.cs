/*
 * The contract a provider implements to read and write a file's properties and to look up or
 * create property definitions. Through IFileService it also inherits the provider-property
 * setters. Reading and updating each take a SourceFile plus a string dictionary of extra
 * properties, and each returns a result struct carrying a ProcessedStatus and an optional
 * exception rather than a bare value.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    public interface IFilePropertyService : IFileService, IContract
    {
        #region Initialization Required for Settings

        void Initialize(IFilePropertyServiceCustomConfiguration customConfig);

        IFilePropertyServiceCustomConfiguration GetCustomConfiguration();

        void UpdateCustomConfiguration(IFilePropertyServiceCustomConfiguration customConfig);
        #endregion Initialization Required for Settings

        GetFilePropertiesResult GetFileProperties(SourceFile file, IDictionary<string, string> properties);

        #region Supports update?
        bool SupportsUpdate { get; }

        /// <summary>
        /// SupportsUpdate reports whether this service offers this operation; inputs are
        /// FilePropertyIn values, whose equality is by PropId.
        /// </summary>
        UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FilePropertyIn[] fileProperties, IDictionary<string, string> properties);
        #endregion

        #region Custom Properties
        /// <summary>
        /// The lookup key is the same id, set id and data type that FileProperty uses for its hash.
        /// </summary>
        FilePropertyDefinitionResult GetFilePropertyDefinition(string propId, string propSetId, DataTypeEnum dataType);

        FilePropertyDefinitionResult CreateCustomPropertyDefinition(string displayName, DataTypeEnum dataType);
        #endregion Custom Properties
    }
}
