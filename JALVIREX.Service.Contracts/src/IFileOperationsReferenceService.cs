using System.ServiceModel;
using System.ServiceModel.Activation;
using Autodesk.Common.Windows;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Service.Contracts
{
    #region IFileOperationsReferenceService

    //
    // <summary>
    // The File Operations reference service contract that defines operations support
    // by the File Operations reference WCF web service.
    // </summary>
    //
    [ServiceContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public interface IFileOperationsReferenceService
    {
        /// <summary>
        /// Get file references.
        /// </summary>
        /// <returns>
        /// Status of the operation and out properties / Error entity object if the operation fails 
        /// </returns>
        [OperationContract(Action = "GetFileReferences", ReplyAction = "GetFileReferences")]
        [FaultContract(typeof(ServiceException))]
        GetReferencesResults GetFileReferences(string file, Property[] properties, OperationCancellationToken cancellationToken, bool goDeep);
        
        /// <summary>
        /// Determines which references of the file can be updated.
        /// </summary>
        /// <returns>
        /// Status of the operation and out properties / Error entity object if the operation fails 
        /// </returns>
        [OperationContract(Action = "UpdateFileReferenceSupported", ReplyAction = "UpdateFileReferenceSupported")]
        [FaultContract(typeof(ServiceException))]
       FileReferencesConfig[] UpdateFileReferenceSupported(string file);

        /// <summary>
        /// Update file references.
        /// </summary>
        /// <returns>
        /// Status of the operation and out properties / Error entity object if the operation fails 
        /// </returns>
        [OperationContract(Action = "UpdateFileReferences", ReplyAction = "UpdateFileReferences")]
        [FaultContract(typeof(ServiceException))]
        UpdateReferencesResult UpdateFileReferences(string file, FileReferenceIn[] referencesToBeUpdated, Property[] properties);
    }
    #endregion
}
