using System.ServiceModel;
using System.ServiceModel.Activation;
using Autodesk.Common.Windows;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Service.Contracts
{
    #region IFileOperationsPropertyService

    //
    // <summary>
    // The File Operations property service contract that defines operations support
    // by the File Operations property WCF web service.
    // </summary>
    //
    [ServiceContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public interface IFileOperationsPropertyService
    {
        /// <summary>
        /// Get file properties.
        /// </summary>
        /// <returns>
        /// Status of the operation and out properties / Error entity object if the operation fails 
        /// </returns>
        [OperationContract(Action = "GetFileProperties", ReplyAction = "GetFileProperties")]
        [FaultContract(typeof(ServiceException))]
        GetFilePropertiesResult GetFileProperties(string file, Property[] properties);

        /// <summary>
        /// Determines which properties of the file can be updated.
        /// </summary>
        /// <returns>
        /// Status of the operation and out properties / Error entity object if the operation fails 
        /// </returns>
        [OperationContract(Action = "UpdateFilePropertySupported", ReplyAction = "UpdateFilePropertySupported")]
        [FaultContract(typeof(ServiceException))]
        FilePropertiesConfig[] UpdateFilePropertySupported(string file);

        /// <summary>
        /// Update file properties.
        /// </summary>
        /// <returns>
        /// Status of the operation and out properties / Error entity object if the operation fails 
        /// </returns>
        [OperationContract(Action = "UpdateFileProperties", ReplyAction = "UpdateFileProperties")]
        [FaultContract(typeof(ServiceException))]
        UpdateFilePropertiesResult UpdateFileProperties(string file, FilePropertyIn[] propertiesToBeUpdated, Property[] properties);

        /// <summary>
        /// Gets the file property definition de.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="propId">The property identifier.</param>
        /// <param name="propSetId">The property set identifier.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        [OperationContract(Action = "GetFilePropertyDefinition", ReplyAction = "GetFilePropertyDefinition")]
        [FaultContract(typeof(ServiceException))]
        FilePropertyDefinitionResult GetFilePropertyDefinition(string file, string propId, string propSetId, DataTypeEnum dataType);

        /// <summary>
        /// Create a custom property from the file properties.
        /// </summary>
        /// <param name="file">File path and name</param>
        /// <param name="displayName">Custom property display name</param>
        /// <param name="dataType">Property data type</param>
        /// <returns>
        /// Status of the operation and out properties / Error entity object if the operation fails 
        /// </returns>
        [OperationContract(Action = "CreateCustomPropertyDefinition", ReplyAction = "CreateCustomPropertyDefinition")]
        [FaultContract(typeof(ServiceException))]
        FilePropertyDefinitionResult CreateCustomPropertyDefinition(string file, string displayName, DataTypeEnum dataType);
    }
    #endregion
}
