using System.ServiceModel;
using System.ServiceModel.Activation;
using Autodesk.Common.Windows;
using JALVIREX.Service.Contracts.Configuration;
using System;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Service.Contracts
{
    #region IFileOperationsConfigurationService

    //
    // <summary>
    // The File Operations configuration service contract that defines operations support
    // by the File Operations configuration WCF web service.
    // </summary>
    //
    [ServiceContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public interface IFileOperationsConfigurationService
    {
        /// <summary>
        /// Gets the a provider property associated with the selected provider base on property id
        ///  supported provider.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "GetProviderPropertyById", ReplyAction = "GetProviderPropertyById")]
        [FaultContract(typeof(ServiceException))]
        ProviderPropertyConfig GetProviderPropertyById(byte[] id);

        /// <summary>
        /// Gets the providers property associated with the each of the installed and
        /// supported provider.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "GetAllProviderProperties", ReplyAction = "GetAllProviderProperties")]
        [FaultContract(typeof(ServiceException))]
        ProviderPropertyConfig[] GetAllProviderProperties();

        /// <summary>
        /// Gets the providers property associated with the each of the installed and
        /// supported provider.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "GetProviderProperties", ReplyAction = "GetProviderProperties")]
        [FaultContract(typeof(ServiceException))]
        ProviderPropertyConfig[] GetProviderProperties(ProviderPropertyOptions option);

        /// <summary>
        /// Updates a specific provider property value
        /// </summary>
        /// <param name="propertyId"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [OperationContract(Action = "UpdateProviderPropertyValue", ReplyAction = "UpdateProviderPropertyValue")]
        [FaultContract(typeof(ServiceException))]
        bool UpdateProviderPropertyValue(byte[] propertyId, string value);

        /// <summary>
        /// Gets all the installed and supported providers.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "GetAllProviders", ReplyAction = "GetAllProviders")]
        [FaultContract(typeof(ServiceException))]
        ProviderConfig[] GetAllProviders();

        /// <summary>
        /// Gets a specific installed and supported provider.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "GetProvidersById", ReplyAction = "GetProvidersById")]
        [FaultContract(typeof(ServiceException))]
        ProviderConfig GetProvidersById(byte[] id);

        /// <summary>
        /// Updates the specified provider settings
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "UpdateProvider", ReplyAction = "UpdateProvider")]
        [FaultContract(typeof(ServiceException))]
        bool UpdateProvider(ProviderConfig providerCfg);

        /// <summary>
        /// Gets the server log path
        /// </summary>
        ///<returns>
        [OperationContract(Action = "GetServerLogPath", ReplyAction = "GetServerLogPath")]
        [FaultContract(typeof(ServiceException))]
        string GetServerLogPath();

        /// <summary>
        /// Gets the server configuration file.
        /// </summary>
        ///<returns>
        [OperationContract(Action = "GetServerConfigurationFile", ReplyAction = "GetServerConfigurationFile")]
        [FaultContract(typeof(ServiceException))]
        string GetServerConfigurationFile();

        /// <summary>
        /// Gets the JALVIREX version
        /// </summary>
        ///<returns>
        [OperationContract(Action = "GetJalvirexVersion", ReplyAction = "GetJalvirexVersion")]
        [FaultContract(typeof(ServiceException))]
        string GetJalvirexVersion();
    }
    #endregion
}
