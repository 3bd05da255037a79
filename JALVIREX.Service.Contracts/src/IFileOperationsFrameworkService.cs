using System.ServiceModel;
using System.ServiceModel.Activation;
using Autodesk.Common.Windows;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;
using System;

namespace JALVIREX.Service.Contracts
{
    #region IFileOperationsFrameworkService

    //
    // <summary>
    // The File Operations framework service contract that defines operations support
    // by the File Operations framework WCF web service.
    // </summary>
    //
    [ServiceContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public interface IFileOperationsFrameworkService
    {
        /// <summary>
        /// Disable the cache
        /// </summary>
        ///<returns>
        [OperationContract(Action = "DisableCache", ReplyAction = "DisableCache")]
        [FaultContract(typeof(ServiceException))]
        void DisableCache();

        /// <summary>
        /// Enable the cache
        /// </summary>
        ///<returns>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        void EnableCache();

        /// <summary>
        /// Is the Cache Enabled
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        bool IsCacheEnabled();

        /// <summary>
        /// Clear the Cache
        /// </summary>
        ///<returns>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        void ClearCache(FrameworkCacheNames cacheName);


        /// <summary>
        /// GetAllItems from the cache
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        IEnumerable<CacheItemMetaData> GetAllItems(FrameworkCacheNames cacheName);

        /// <summary>
        /// Gets the properties of the cache
        /// </summary>
        /// <param name="cacheName">Name of the cache</param>
        /// <returns>CachePropertiesModel</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        CachePropertiesModel GetCacheProperties(FrameworkCacheNames cacheName);

        /// <summary>
        /// save the properties to the cache
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="cacheName"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        void SaveCacheProperties(CachePropertiesModel properties, FrameworkCacheNames cacheName);

        /// <summary>
        /// Removes specific item from cache
        /// </summary>
        /// <param name="cacheKey"></param>
        /// <param name="cacheName "></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        bool RemoveItem(FrameworkCacheNames cacheName, string cacheKey);
    }
    #endregion
}
