/*
 * Builds a WCF proxy for the file operations service and exposes each contract operation as a thin
 * pass-through to the underlying channel. CreateInstance is the factory: it asks the configuration
 * managers for a binding and an endpoint URI, constructs the proxy, and raises the per-operation
 * timeout to the largest value the channel accepts. The reference, property and configuration
 * properties return this same object typed as narrower interfaces, so all of them share one
 * channel and one communication state. Disposal closes a healthy proxy, and aborts one that is
 * faulted or whose Close fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using JALVIREX.Service.Config;
using JALVIREX.Service.Contracts;
using JALVIREX.Common.Utils;

namespace JALVIREX.WcfClient.SDK
{
    /// <summary>
    /// Both ClientBase and this class implement IDisposable, so the explicit Dispose below replaces
    /// the base implementation for callers that go through IDisposable, including using blocks.
    /// </summary>
    public class FileOperationsServiceClient : ClientBase<IFileOperationsService>, IFileOperationsService, IDisposable
    {
        /// <summary>
        /// Create instance of this FileOperationService Client
        /// </summary>
        /// <returns></returns>
        public static FileOperationsServiceClient CreateInstance()
        {
            // The binding and the address are resolved separately: the binding comes from the
            // client settings, and the endpoint URI comes from the service configuration chosen by
            // instance id.
            var clientBinding = WcfClientConfigManager.Instance.GetBinding();

            var jalvirexInstanceId = ApplicationState.Instance.JALVIREXInstanceId;
            // A null, empty or whitespace-only instance id becomes string.Empty before the lookup,
            // so an id of "   " picks the same configuration as having no id at all.
            var serverConfig = WcfServiceConfigManager.Instance.GetServiceConfiguration(string.IsNullOrWhiteSpace(jalvirexInstanceId) ? string.Empty : jalvirexInstanceId);
            var endpointAddress = WcfClientConfigManager.Instance.GetServiceEndpointUri(serverConfig);
            var instance = new FileOperationsServiceClient(clientBinding, new EndpointAddress(endpointAddress));

            // https://docs.microsoft.com/en-us/dotnet/framework/wcf/extending/how-to-configure-timeout-settings-on-a-wcf-client

            var innerChannel = instance.Channel as IContextChannel;
            // Reading Channel creates the inner channel on first access. If that channel is not an
            // IContextChannel, OperationTimeout keeps the value derived from the binding. When the
            // cast works, Int32.MaxValue milliseconds is 2,147,483,647 ms, about 24.8 days.
            if (innerChannel != null)
            {
                // The longest limit a socket takes (milliseconds in an Int32; Mono's TCP channel
                // turns TimeSpan.MaxValue into a negative one), so long operations are not cut off.
                innerChannel.OperationTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
            }

            return instance;
        }

        /// <summary>
        /// The parameterless and configuration-name constructors let WCF read the binding and
        /// address from the application configuration file instead of the managers that
        /// CreateInstance uses. They leave OperationTimeout unchanged.
        /// </summary>
        public FileOperationsServiceClient() : base()
        {

        }

        public FileOperationsServiceClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {

        }

        public FileOperationsServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {

        }

        public FileOperationsServiceClient(string endpointConfigurationName,
                                            System.ServiceModel.EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {

        }

        /// <summary>
        /// CreateInstance uses this constructor. The caller supplies both the binding and the
        /// address, so no endpoint section in the configuration file is involved.
        /// </summary>
        public FileOperationsServiceClient(System.ServiceModel.Channels.Binding binding,
                                            System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {

        }

        /// <summary>
        /// These three properties return this instance, so code holding FileReferenceService and
        /// code holding ConfigurationService drive the same channel. A fault raised through one is
        /// seen by all of them.
        /// </summary>
        public IFileOperationsReferenceService FileReferenceService
        {
            get { return this; }
        }

        public IFileOperationsPropertyService FilePropertyService
        {
            get { return this; }
        }

        public IFileOperationsConfigurationService ConfigurationService
        {
            get { return this; }
        }

        #region IFileOperationsConfigurationService

        /// <summary>
        /// Each operation below passes its arguments unchanged to Channel and returns its result.
        /// Service faults and transport errors surface as exceptions from the call. A transport
        /// failure can leave the proxy Faulted, and later calls on it then fail until a new proxy
        /// is created.
        /// </summary>
        public ProviderPropertyConfig GetProviderPropertyById(byte[] id)
        {
            return this.Channel.GetProviderPropertyById(id);
        }

        /// <summary>
        /// Async variants return the channel's Task directly, with no await or continuation added
        /// here.
        /// </summary>
        public Task<ProviderPropertyConfig> GetProviderPropertyByIdAsync(byte[] id)
        {
            return this.Channel.GetProviderPropertyByIdAsync(id);
        }

        public ProviderPropertyConfig[] GetAllProviderProperties()
        {
            return this.Channel.GetAllProviderProperties();
        }

        public Task<ProviderPropertyConfig[]> GetAllProviderPropertiesAsync()
        {
            return this.Channel.GetAllProviderPropertiesAsync();
        }

        public ProviderPropertyConfig[] GetProviderProperties(ProviderPropertyOptions option)
        {
            return this.Channel.GetProviderProperties(option);
        }

        public Task<ProviderPropertyConfig[]> GetProviderPropertiesAsync(ProviderPropertyOptions option)
        {
            return this.Channel.GetProviderPropertiesAsync(option);
        }

        public bool UpdateProviderPropertyValue(byte[] propertyId, string value)
        {
            return this.Channel.UpdateProviderPropertyValue(propertyId, value);
        }

        public Task<bool> UpdateProviderPropertyValueAsync(byte[] propertyId, string value)
        {
            return this.Channel.UpdateProviderPropertyValueAsync(propertyId, value);
        }

        public ProviderConfig[] GetAllProviders()
        {
            return this.Channel.GetAllProviders();
        }

        public Task<ProviderConfig[]> GetAllProvidersAsync()
        {
            return this.Channel.GetAllProvidersAsync();
        }

        public ProviderConfig GetProvidersById(byte[] id)
        {
            return this.Channel.GetProvidersById(id);
        }

        public Task<ProviderConfig> GetProvidersByIdAsync(byte[] id)
        {
            return this.Channel.GetProvidersByIdAsync(id);
        }

        public bool UpdateProvider(ProviderConfig providerCfg)
        {
            return this.Channel.UpdateProvider(providerCfg);
        }

        public Task<bool> UpdateProviderAsync(ProviderConfig providerCfg)
        {
            return this.Channel.UpdateProviderAsync(providerCfg);
        }

        /// <summary>
        /// These three getters have no async counterparts in this client.
        /// </summary>
        public string GetServerLogPath()
        {
            return this.Channel.GetServerLogPath();
        }

        public string GetServerConfigurationFile()
        {
            return this.Channel.GetServerConfigurationFile();
        }

        public string GetJalvirexVersion()
        {
            return this.Channel.GetJalvirexVersion();
        }

        #endregion

        #region IFileOperationsFrameworkService

        /// <summary>
        /// The cache calls keep no local state. IsCacheEnabled asks the service every time instead
        /// of remembering the last EnableCache or DisableCache made through this proxy.
        /// </summary>
        public void DisableCache()
        {
            this.Channel.DisableCache();
        }

        public void EnableCache()
        {
            this.Channel.EnableCache();
        }

        public bool IsCacheEnabled()
        {
            return this.Channel.IsCacheEnabled();
        }

        public void ClearCache(FrameworkCacheNames cacheName)
        {
            this.Channel.ClearCache(cacheName);
        }

        public IEnumerable<CacheItemMetaData> GetAllItems(FrameworkCacheNames cacheName)
        {
            return this.Channel.GetAllItems(cacheName);
        }

        public CachePropertiesModel GetCacheProperties(FrameworkCacheNames cacheName)
        {
            return this.Channel.GetCacheProperties(cacheName);
        }

        public void SaveCacheProperties(CachePropertiesModel properties, FrameworkCacheNames cacheName)
        {
            this.Channel.SaveCacheProperties(properties, cacheName);
        }

        public bool RemoveItem(FrameworkCacheNames cacheName, string cacheKey)
        {
            return this.Channel.RemoveItem(cacheName, cacheKey);
        }

        #endregion

        #region IFileOperationsPropertyService

        public GetFilePropertiesResult GetFileProperties(string file, Property[] properties)
        {
            return this.Channel.GetFileProperties(file, properties);
        }

        public Task<GetFilePropertiesResult> GetFilePropertiesAsync(string file, Property[] properties)
        {
            return this.Channel.GetFilePropertiesAsync(file, properties);
        }

        public FilePropertiesConfig[] UpdateFilePropertySupported(string file)
        {
            return this.Channel.UpdateFilePropertySupported(file);
        }

        public Task<FilePropertiesConfig[]> UpdateFilePropertySupportedAsync(string file)
        {
            return this.Channel.UpdateFilePropertySupportedAsync(file);
        }

        public UpdateFilePropertiesResult UpdateFileProperties(string file, FilePropertyIn[] propertiesToBeUpdated, Property[] properties)
        {
            return this.Channel.UpdateFileProperties(file, propertiesToBeUpdated, properties);
        }

        public Task<UpdateFilePropertiesResult> UpdateFilePropertiesAsync(string file, FilePropertyIn[] propertiesToBeUpdated, Property[] properties)
        {
            return this.Channel.UpdateFilePropertiesAsync(file, propertiesToBeUpdated, properties);
        }

        public FilePropertyDefinitionResult GetFilePropertyDefinition(string file, string propId, string propSetId, DataTypeEnum dataType)
        {
            return this.Channel.GetFilePropertyDefinition(file, propId, propSetId, dataType);
        }

        public Task<FilePropertyDefinitionResult> GetFilePropertyDefinitionAsync(string file, string propId, string propSetId, DataTypeEnum dataType)
        {
            return this.Channel.GetFilePropertyDefinitionAsync(file, propId, propSetId, dataType);
        }

        public FilePropertyDefinitionResult CreateCustomPropertyDefinition(string file, string displayName, DataTypeEnum dataType)
        {
            return this.Channel.CreateCustomPropertyDefinition(file, displayName, dataType);
        }

        public Task<FilePropertyDefinitionResult> CreateCustomPropertyDefinitionAsync(string file, string displayName, DataTypeEnum dataType)
        {
            return this.Channel.CreateCustomPropertyDefinitionAsync(file, displayName, dataType);
        }

        #endregion

        #region IFileOperationsReferenceService

        /// <summary>
        /// The cancellation token is forwarded with the request. CancelOperation below takes a
        /// token of the same type.
        /// </summary>
        public GetReferencesResults GetFileReferences(string file, Property[] properties, OperationCancellationToken cancellationToken, bool goDeep)
        {
            return this.Channel.GetFileReferences(file, properties, cancellationToken, goDeep);
        }

        public Task<GetReferencesResults> GetFileReferencesAsync(string file, Property[] properties, OperationCancellationToken cancellationToken, bool goDeep)
        {
            return this.Channel.GetFileReferencesAsync(file, properties, cancellationToken, goDeep);
        }

        public FileReferencesConfig[] UpdateFileReferenceSupported(string file)
        {
            return this.Channel.UpdateFileReferenceSupported(file);
        }

        public Task<FileReferencesConfig[]> UpdateFileReferenceSupportedAsync(string file)
        {
            return this.Channel.UpdateFileReferenceSupportedAsync(file);
        }

        public UpdateReferencesResult UpdateFileReferences(string file, FileReferenceIn[] referencesToBeUpdated, Property[] properties)
        {
            return this.Channel.UpdateFileReferences(file, referencesToBeUpdated, properties);
        }

        public Task<UpdateReferencesResult> UpdateFileReferencesAsync(string file, FileReferenceIn[] referencesToBeUpdated, Property[] properties)
        {
            return this.Channel.UpdateFileReferencesAsync(file, referencesToBeUpdated, properties);
        }

        #endregion

        #region IFileOperationsService

        public OperationCancellationResult CancelOperation(OperationCancellationToken token)
        {
            return this.Channel.CancelOperation(token);
        }

        public Task<OperationCancellationResult> CancelOperationAsync(OperationCancellationToken token)
        {
            return this.Channel.CancelOperationAsync(token);
        }

        #endregion        
                
        #region IDisposable

        /// <summary>
        /// Disposal goes through Dispose(true). SuppressFinalize then keeps the finalizer from
        /// running for a proxy that has already been disposed.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer calls Dispose(false), which returns at once, so finalization never closes
        /// or aborts the channel.
        /// </summary>
        ~FileOperationsServiceClient()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // On the finalizer path no communication objects are touched, because they may already
            // have been finalized themselves.
            if (!disposing)
            {
                return;
            }

            // Traced by state: Closed means nothing happens. Created or Opened means Close is
            // attempted, and clean becomes true only if it succeeds. Faulted means Close is
            // skipped and Abort runs in the finally block.
            bool clean = State == CommunicationState.Closed;

            try
            {
                if (!clean && State != CommunicationState.Faulted)
                {
                    // If Close throws, clean stays false, so the finally block aborts the channel.
                    // The exception still reaches the caller because there is no catch.
                    Close();
                    clean = true;
                }
            }
            finally
            {
                // Abort tears the channel down without the graceful close exchange, which is the
                // only way to release a faulted channel.
                if (!clean)
                {
                    Abort();
                }
            }
        }
        #endregion
    }
}
