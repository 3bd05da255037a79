using JALVIREX.Service.Contracts;
using JALVIREX.WcfClient.SDK;
using System.Collections.Generic;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    /// Api class for handling WCF calls to JALVIREX
    /// </summary>
    public class JalvirexConfigurationWcfServiceApi : JalvirexWcfServiceApiBase, IJalvirexConfigurationApi
    {
        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jalvirexServiceClient"></param>
        public JalvirexConfigurationWcfServiceApi(JALVIREX.WcfClient.SDK.JALVIREXServiceClient jalvirexServiceClient)
        {
            // The caller supplies and owns the client.
            this.m_jalvirexServiceClient = jalvirexServiceClient;
        }

        /// <summary>
        /// Gets the specific provider property by id
        /// </summary>
        /// <param name="id">Property Id</param>
        /// <returns>The provider property or NULL if no provider property found with the given id</returns>
        public ProviderPropertyConfig GetProviderPropertyById(byte[] id)
        {
            // Null is returned both when no property has this id and when the call does not
            // complete.
            ProviderPropertyConfig retService = null;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsConfigurationService)srvClient.ConfigurationService).GetProviderPropertyById(id);
                    return;
                }
            );

            return retService;
        }

        /// <summary>
        /// Gets all the configured provider properties
        /// </summary>
        /// <returns>List of provider properties</returns>
        public IEnumerable<ProviderPropertyConfig> GetAllProviderProperties()
        {
            // Unlike the core implementation, this null result is returned unchanged to the
            // caller.
            ProviderPropertyConfig[] retService = null;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsConfigurationService)srvClient.ConfigurationService).GetAllProviderProperties();
                    return;
                }
            );

            return retService;
        }

        /// <summary>
        /// Gets the properties specified against the specified option
        /// </summary>
        /// <param name="option"></param>
        /// 
        ///  <returns></returns>
        public IEnumerable<ProviderPropertyConfig> GetProviderProperties(ProviderPropertyOptions option)
        {
            ProviderPropertyConfig[] retService = null;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsConfigurationService)srvClient.ConfigurationService).GetProviderProperties(option);
                    return;
                }
            );

            return retService;
        }

        /// <summary>
        /// Updates the Provider Property with the new value
        /// </summary>
        /// <param name="propertyId">The Id of the property</param>
        /// <param name="value">The new value</param>
        /// <returns>Whether the operation was successful or not</returns>
        public bool UpdateProviderPropertyValue(byte[] propertyId, string value)
        {
            // Defaults to false, so a call that does not complete reads the same as a failed
            // update.
            bool retService = false;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsConfigurationService)srvClient.ConfigurationService).UpdateProviderPropertyValue(propertyId, value);
                    return;
                }
            );

            return retService;
        }

        /// <summary>
        /// Gets list of all the configured providers
        /// </summary>
        /// <returns>List of providers</returns>
        public IEnumerable<ProviderConfig> GetAllProviders()
        {
            ProviderConfig[] retService = null;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsConfigurationService)srvClient.ConfigurationService).GetAllProviders();
                    return;
                }
            );

            return retService;
        }


        /// <summary>
        /// Gets the providers by id
        /// </summary>
        /// <param name="id">Id of the provider</param>
        /// <returns>Returns the provider object or NULL if no provider is found with the given id</returns>
        public ProviderConfig GetProvidersById(byte[] id)
        {
            // Null is returned either when no provider is found or when the remote call does not
            // complete.
            ProviderConfig retService = null;

            var result = ExecuteMethod(
               srvClient =>
               {
                   retService = ((IFileOperationsConfigurationService)srvClient.ConfigurationService).GetProvidersById(id);
                   return;
               }
            );
            return retService;
        }

        /// <summary>
        /// Updates the settings specified against the given provider id
        /// </summary>
        /// <param name="providerCfg"></param>
        /// <returns>True if the provider is updated else False</returns>
        public bool UpdateProvider(ProviderConfig providerCfg)
        {
            // Defaults to false when the call does not complete.
            bool retService = false;

            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsConfigurationService)srvClient.ConfigurationService).UpdateProvider(providerCfg);
                    return;
                }
            );
            return retService;
        }

        /// <summary>
        /// Gets the version of the Jalvirex binaries loaded
        /// </summary>
        /// <returns></returns>
        public string GetJalvirexVersion()
        {
            // Starts as an empty string rather than null, so a call that does not complete returns
            // "".
            string retService = string.Empty;
            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsConfigurationService)srvClient.ConfigurationService).GetJalvirexVersion();
                    return;
                }
            );
            return retService;
        }
        #endregion
    }
}
