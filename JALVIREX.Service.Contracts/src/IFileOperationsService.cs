using System.ServiceModel;
using System.ServiceModel.Activation;
using Autodesk.Common.Windows;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Service.Contracts
{
    #region IFileOperationsService

	//
	// <summary>
	// The File Operations service contract that defines operations support
	// by the File Operations WCF web service.
	// </summary>
	//
	[ServiceContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
	public interface IFileOperationsService : IFileOperationsReferenceService, IFileOperationsPropertyService, IFileOperationsConfigurationService, IFileOperationsFrameworkService
    {
        /// <summary>
        /// Cancel a file operation
        /// </summary>
        /// <param name="token">Operation ID</param>
        /// <returns>
        /// OperationCancellationResult: 
        /// StatusCode.Completed: if the cancellation token existed and handled.
        /// StatusCode.Cancelled: if the cancellation was done successfully
        /// StatusCode.Failed: if the cancellation failed
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        OperationCancellationResult CancelOperation(OperationCancellationToken token);
   	}
	#endregion
}
