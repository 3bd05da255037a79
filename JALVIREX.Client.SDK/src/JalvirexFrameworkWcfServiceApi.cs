using JALVIREX.Service.Contracts;
using System.Collections.Generic;
using System.ServiceModel;
using JALVIREX.WcfClient.SDK;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    /// WCF API implemetation of JalvirexFramework APIs
    /// </summary>
    public class JalvirexFrameworkWcfServiceApi : JalvirexWcfServiceApiBase, IJalvirexFrameworkApi
    {
        /// <summary>
        /// The client is supplied and owned by the caller.
        /// </summary>
        public JalvirexFrameworkWcfServiceApi(JALVIREXServiceClient jalvirexServiceClient)
        {
            this.m_jalvirexServiceClient = jalvirexServiceClient;
        }
        /// <summary>
        /// Disables the cache which means we do not want to get any cached file references and properties. 
        /// </summary>
        public void DisableCache()
        {
            // This method has no return value, so nothing reports whether the call succeeded.
            var result = ExecuteMethod(
                srvClient =>
                {
                    ((IFileOperationsFrameworkService)srvClient.FileOperationService).DisableCache();
                    return;
                }
            );
        }

        /// <summary>
        /// Enables the cache which means we want to get file references and properties from cache. 
        /// </summary>
        public void EnableCache()
        {
            // Like DisableCache, any result from ExecuteMethod is discarded.
            var result = ExecuteMethod(
                srvClient =>
                {
                    ((IFileOperationsFrameworkService)srvClient.FileOperationService).EnableCache();
                    return;
                }
            );
        }

        /// <summary>
        /// Clears the cache of the specified JALVIREX framework cache. 
        /// </summary>
        public void ClearCache(FrameworkCacheNames cacheName)
        {
            // Only the named cache is cleared on the service side.
            var result = ExecuteMethod(
                srvClient =>
                {
                    ((IFileOperationsFrameworkService)srvClient.FileOperationService).ClearCache(cacheName);
                    return;
                }
            );
        }

        /// <summary>
        ///  CacheEnabled property determines whether we want to use cache
        /// </summary>
        /// <returns>true if cache is enabled</returns>
        public bool IsCacheEnabled()
        {
            // Defaults to false, so a call that does not complete reads as "cache disabled".
            bool isCacheEnabled = false;

            var result = ExecuteMethod(
                srvClient =>
                {
                    isCacheEnabled = ((IFileOperationsFrameworkService)srvClient.FileOperationService).IsCacheEnabled();
                    return;
                }
            );
            return isCacheEnabled;
        }

        /// <summary>
        /// Gets all the items in the cache.
        /// </summary>
        /// <param name="cacheName">The framework cache.</param>
        public IEnumerable<CacheItemMetaData> GetAllItems(FrameworkCacheNames cacheName)
        {
            // Stays null if the call does not complete.
            IEnumerable<CacheItemMetaData> retValue = null;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retValue = ((IFileOperationsFrameworkService)srvClient.FileOperationService).GetAllItems(cacheName);
                    return;
                }
            );
            return retValue;
        }

        /// <summary>
        /// Gets the cache properties of the framework cache.
        /// </summary>
        /// <param name="cacheName">The framework cache.</param>
        public CachePropertiesModel GetCacheProperties(FrameworkCacheNames cacheName)
        {
            // Null is returned when no properties come back.
            CachePropertiesModel retValue = null;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retValue = ((IFileOperationsFrameworkService)srvClient.FileOperationService).GetCacheProperties(cacheName);
                    return;
                }
            );
            return retValue;
        }

        /// <summary>
        /// Saves the cache properties of the framework cache.
        /// </summary>
        /// <param name="cacheName">The framework cache.</param>
        public void SaveCacheProperties(CachePropertiesModel properties, FrameworkCacheNames cacheName)
        {
            // The return value of ExecuteMethod is ignored, so the caller gets no sign of whether
            // the save succeeded.
            var result = ExecuteMethod(
                srvClient =>
                {
                    ((IFileOperationsFrameworkService)srvClient.FileOperationService).SaveCacheProperties(properties, cacheName);
                    return;
                }
            );
        }

        /// <summary>
        /// Removed the item form the cache.
        /// </summary>
        /// <param name="cacheName">The framework cache name.</param>
        /// <param name="cacheKey">The cache key.</param>
        public bool RemoveItem(FrameworkCacheNames cacheName, string cacheKey)
        {
            // Defaults to false, so a call that does not complete reads as "not removed".
            bool retValue = false;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retValue = ((IFileOperationsFrameworkService)srvClient.FileOperationService).RemoveItem(cacheName, cacheKey);
                    return;
                }
            );
            return retValue;
        }
    }
}
