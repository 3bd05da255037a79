/*
 * Implements the WCF file-operations contract. The service behavior makes one instance serve every
 * client call, and allows those calls to run at the same time. Each public method converts the
 * client's Property array to a case-insensitive dictionary where needed. It then passes the call
 * to one of four facades, or to ServiceBase for cancellation, through Execute. Execute lets a
 * fault already built pass through unchanged, and turns any other exception into a FaultException
 * of ServiceException that carries the exception's message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JALVIREX.Core.Extensions.Services;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Service.Initializer
{
    /// <summary>
    /// The WCF service of the file-operation system: each operation runs on the started core
    /// through the core's service facade; a failure reaches the client as a
    /// <see cref="ServiceException"/> fault.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FileOperationsService : IFileOperationsService
    {
        /// <summary>
        /// With a single instance and multiple concurrency, these four facades are created once and
        /// shared by every concurrent call.
        /// </summary>
        private readonly FileReferencesService m_references = new FileReferencesService();
        private readonly FilePropertiesService m_properties = new FilePropertiesService();
        private readonly ConfigurationService m_configuration = new ConfigurationService();
        private readonly JalvirexFrameworkService m_framework = new JalvirexFrameworkService();

        /// <summary>
        /// Wraps every operation, so the client receives a fault instead of a broken channel; for
        /// example, an InvalidOperationException("x") reaches the client as
        /// FaultException&lt;ServiceException&gt; with reason "x".
        /// </summary>
        private static T Execute<T>(Func<T> operation)
        {
            try
            {
                return operation();
            }
            catch (FaultException)
            {
                // FaultException<T> derives from FaultException, so typed faults are rethrown here
                // unchanged, with their stack trace intact.
                throw;
            }
            catch (Exception ex)
            {
                // Only the message crosses the wire; the exception's type, stack and inner
                // exceptions stay on the server.
                throw new FaultException<ServiceException>(new ServiceException(ex.Message), ex.Message);
            }
        }

        /// <summary>
        /// Adapts a void operation to the generic overload by returning a value that is then
        /// discarded.
        /// </summary>
        private static void Execute(Action operation)
        {
            Execute(() => { operation(); return true; });
        }

        /// <summary>
        /// A null array gives an empty dictionary, and so do entries with a null name. For a
        /// duplicate name, the later value wins while the first key's casing stays; for example,
        /// [Mode=a, MODE=b] yields one entry, "Mode" with value "b".
        /// </summary>
        private static IDictionary<string, string> ToDictionary(Property[] properties)
        {
            var dictionary = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            if (properties != null)
            {
                // The null-conditional skips null entries as well as entries with no name.
                foreach (var property in properties.Where(p => p?.Name != null))
                {
                    dictionary[property.Name] = property.Value;
                }
            }
            return dictionary;
        }

        public GetReferencesResults GetFileReferences(string file, Property[] properties, OperationCancellationToken cancellationToken, bool goDeep)
        {
            // ToDictionary runs inside the lambda, so any error it raises is turned into a fault
            // like the operation's own errors.
            return Execute(() => m_references.GetFileReferences(file, ToDictionary(properties), cancellationToken, goDeep));
        }

        public FileReferencesConfig[] UpdateFileReferenceSupported(string file)
        {
            return Execute(() => m_references.UpdateFileReferenceSupported(file));
        }

        public UpdateReferencesResult UpdateFileReferences(string file, FileReferenceIn[] referencesToBeUpdated, Property[] properties)
        {
            return Execute(() => m_references.UpdateFileReferences(file, referencesToBeUpdated, ToDictionary(properties)));
        }

        public GetFilePropertiesResult GetFileProperties(string file, Property[] properties)
        {
            return Execute(() => m_properties.GetFileProperties(file, ToDictionary(properties)));
        }

        public FilePropertiesConfig[] UpdateFilePropertySupported(string file)
        {
            return Execute(() => m_properties.UpdateFilePropertySupported(file));
        }

        public UpdateFilePropertiesResult UpdateFileProperties(string file, FilePropertyIn[] propertiesToBeUpdated, Property[] properties)
        {
            return Execute(() => m_properties.UpdateFileProperties(file, propertiesToBeUpdated, ToDictionary(properties)));
        }

        public FilePropertyDefinitionResult GetFilePropertyDefinition(string file, string propId, string propSetId, DataTypeEnum dataType)
        {
            return Execute(() => m_properties.GetFilePropertyDefinition(file, propId, propSetId, dataType));
        }

        public FilePropertyDefinitionResult CreateCustomPropertyDefinition(string file, string displayName, DataTypeEnum dataType)
        {
            return Execute(() => m_properties.CreateCustomPropertyDefinition(file, displayName, dataType));
        }

        public ProviderPropertyConfig GetProviderPropertyById(byte[] id)
        {
            return Execute(() => m_configuration.GetProviderPropertyById(id));
        }

        public ProviderPropertyConfig[] GetAllProviderProperties()
        {
            return Execute(() => m_configuration.GetAllProviderProperties());
        }

        public ProviderPropertyConfig[] GetProviderProperties(ProviderPropertyOptions option)
        {
            return Execute(() => m_configuration.GetProviderProperties(option));
        }

        public bool UpdateProviderPropertyValue(byte[] propertyId, string value)
        {
            return Execute(() => m_configuration.UpdateProviderPropertyValue(propertyId, value));
        }

        public ProviderConfig[] GetAllProviders()
        {
            return Execute(() => m_configuration.GetAllProviders());
        }

        public ProviderConfig GetProvidersById(byte[] id)
        {
            return Execute(() => m_configuration.GetProvidersById(id));
        }

        public bool UpdateProvider(ProviderConfig providerCfg)
        {
            return Execute(() => m_configuration.UpdateProvider(providerCfg));
        }

        public string GetServerLogPath()
        {
            return Execute(() => m_configuration.GetServerLogPath());
        }

        public string GetServerConfigurationFile()
        {
            return Execute(() => m_configuration.GetServerConfigurationFile());
        }

        public string GetJalvirexVersion()
        {
            return Execute(() => m_configuration.GetJalvirexVersion());
        }

        public void DisableCache()
        {
            // Uses the void overload, so a failure to change the cache setting still reaches the
            // client as a fault.
            Execute(() => m_framework.DisableCache());
        }

        public void EnableCache()
        {
            Execute(() => m_framework.EnableCache());
        }

        public bool IsCacheEnabled()
        {
            return Execute(() => m_framework.IsCacheEnabled());
        }

        public void ClearCache(FrameworkCacheNames cacheName)
        {
            Execute(() => m_framework.ClearCache(cacheName));
        }

        public IEnumerable<CacheItemMetaData> GetAllItems(FrameworkCacheNames cacheName)
        {
            // ToList runs the enumeration inside Execute; a lazy sequence would run only during
            // serialization, after the try block, and its errors would escape the fault
            // conversion.
            return Execute(() => m_framework.GetAllItems(cacheName).ToList());
        }

        public CachePropertiesModel GetCacheProperties(FrameworkCacheNames cacheName)
        {
            return Execute(() => m_framework.GetCacheProperties(cacheName));
        }

        public void SaveCacheProperties(CachePropertiesModel properties, FrameworkCacheNames cacheName)
        {
            Execute(() => m_framework.SaveCacheProperties(properties, cacheName));
        }

        public bool RemoveItem(FrameworkCacheNames cacheName, string cacheKey)
        {
            return Execute(() => m_framework.RemoveItem(cacheName, cacheKey));
        }

        public OperationCancellationResult CancelOperation(OperationCancellationToken token)
        {
            // Cancellation goes through the static ServiceBase rather than one of the four
            // facades, so it needs no facade instance.
            return Execute(() => ServiceBase.CancelOperation(token));
        }
    }
}
