/*
 * Defines the client-side contract for a WCF-hosted service: a root interface that owns
 * initialization and cancellation, and four sub-interfaces for file references, file properties,
 * provider configuration and cache management. Callers reach the sub-interfaces through the root's
 * properties. In JalvirexWcfServiceApi those properties stay null until the task returned by
 * InitializeAsync completes, so callers must await it first.
 */
using System.Collections.Generic;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Initializer;
using System.Threading.Tasks;

namespace JALVIREX.Client.SDK
{
    /// <summary>
    /// Abstraction for exposing File Operation functionality from Windows Service via WCF.
    /// </summary>
    public interface IJalvirexApi
    {
        /// <summary>
        /// In the shown implementation this and the three properties below return fields that
        /// InitializeServiceAsync assigns, so they read null before initialization finishes.
        /// </summary>
        IJalvirexFileReferenceApi FileReferenceApi { get; }
        IJalvirexFilePropertyApi FilePropertyApi { get; }
        IJalvirexConfigurationApi ConfigurationApi { get; }
        IJalvirexFrameworkApi FrameworkApi { get; }
        /// <summary>
        /// The implementation throws ArgumentNullException on null settings and keeps them for a
        /// later StartJalvirexService call. It returns a task that creates the client and every
        /// sub-API wrapper on a worker thread.
        /// </summary>
        Task InitializeAsync(CoreInitSettings coreInitSettings);
        /// <summary>
        /// The implementation sends the token through ExecuteMethod to the service's file operation
        /// endpoint. Fault and communication errors surface as a thrown Exception rather than as a
        /// result.
        /// </summary>
        OperationCancellationResult CancelOperation(OperationCancellationToken token);
    }

    /// <summary>
    /// Abstraction for exposing File Reference functionality from Windows Service via WCF.
    /// </summary>
    public interface IJalvirexFileReferenceApi
    {
        /// <summary>
        /// The token has the same type that CancelOperation on the root interface accepts.
        /// </summary>
        GetReferencesResults GetReferences(string file, IDictionary<string, string> properties,
            OperationCancellationToken cancellationToken, bool goDeep);

        UpdateReferencesResult UpdateReferences(string file, IEnumerable<FileReferenceIn> referencesToBeUpdated,
            IDictionary<string, string> properties);

        IEnumerable<FileReferencesConfig> UpdateReferenceSupported(string file);
    }

    /// <summary>
    /// Abstraction for exposing File Property functionality from Windows Service via WCF.
    /// </summary>
    public interface IJalvirexFilePropertyApi
    {
        GetFilePropertiesResult GetFileProperties(string file, IDictionary<string, string> properties);

        UpdateFilePropertiesResult UpdateFileProperties(string file,
            IEnumerable<FilePropertyIn> filePropertiesToBeUpdated, IDictionary<string, string> properties);

        IEnumerable<FilePropertiesConfig> UpdateFilePropertySupported(string file);

        FilePropertyDefinitionResult GetFilePropertyDefinition(string file, string propId, string propSetId,
            DataTypeEnum dataType);
        FilePropertyDefinitionResult CreateCustomPropertyDefinition(string file,  string displayName, DataTypeEnum dataType);
    }

    /// <summary>
    /// Abstraction for exposing Configuration functionality from Windows Service via WCF.
    /// </summary>
    public interface IJalvirexConfigurationApi
    {
        ProviderPropertyConfig GetProviderPropertyById(byte[] id);
        IEnumerable<ProviderPropertyConfig> GetAllProviderProperties();
        IEnumerable<ProviderPropertyConfig> GetProviderProperties(ProviderPropertyOptions option);
        bool UpdateProviderPropertyValue(byte[] propertyId, string value);
        IEnumerable<ProviderConfig> GetAllProviders();
        ProviderConfig GetProvidersById(byte[] id);
        bool UpdateProvider(ProviderConfig providerCfg);
        string GetJalvirexVersion();
    }

    /// <summary>
    /// Abstraction for exposing Cache functionality from Windows Service via WCF.
    /// </summary>
    public interface IJalvirexFrameworkApi
    {
        /// <summary>
        /// The cache methods below select the target cache by FrameworkCacheNames, so clearing or
        /// reading one cache leaves the others alone.
        /// </summary>
        void DisableCache();
        void EnableCache();
        bool IsCacheEnabled();
        void ClearCache(FrameworkCacheNames cacheName);
        IEnumerable<CacheItemMetaData> GetAllItems(FrameworkCacheNames cacheName);
        CachePropertiesModel GetCacheProperties(FrameworkCacheNames cacheName);
        void SaveCacheProperties(CachePropertiesModel properties, FrameworkCacheNames cacheName);
        bool RemoveItem(FrameworkCacheNames cacheName, string cacheKey);
    }
}
