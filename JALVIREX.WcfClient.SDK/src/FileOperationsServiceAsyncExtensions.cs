/*
 * Gives any IFileOperationsService a task-returning form of each operation by running the
 * synchronous call on a thread-pool thread with Task.Run. Arguments pass through unchanged, and
 * the call's return value becomes the task's result. An exception thrown by the call is stored in
 * the task and surfaces when the task is awaited. The caller's thread does not block, but a pool
 * thread is held for the whole call.
 */
using System.Threading.Tasks;
using JALVIREX.Service.Contracts;

namespace JALVIREX.WcfClient.SDK
{
    /// <summary>
    /// The task-based forms of the service operations that <see cref="FileOperationsServiceClient"/> calls on its
    /// channel: each runs the synchronous operation on the thread pool.
    /// </summary>
    public static class FileOperationsServiceAsyncExtensions
    {
        /// <summary>
        /// When the static type is FileOperationsServiceClient, which declares instance methods
        /// with these names and parameters, C# binds to those instead of these extensions.
        /// </summary>
        public static Task<ProviderPropertyConfig> GetProviderPropertyByIdAsync(this IFileOperationsService service, byte[] id)
        {
            // The lambda captures service and id, so the call reads them when the pool thread
            // runs, and changes made to the id array before then are seen by the call.
            return Task.Run(() => service.GetProviderPropertyById(id));
        }

        public static Task<ProviderPropertyConfig[]> GetAllProviderPropertiesAsync(this IFileOperationsService service)
        {
            return Task.Run(() => service.GetAllProviderProperties());
        }

        public static Task<ProviderPropertyConfig[]> GetProviderPropertiesAsync(this IFileOperationsService service, ProviderPropertyOptions option)
        {
            return Task.Run(() => service.GetProviderProperties(option));
        }

        /// <summary>
        /// A service result of false still completes the task normally; only a thrown exception
        /// faults it.
        /// </summary>
        public static Task<bool> UpdateProviderPropertyValueAsync(this IFileOperationsService service, byte[] propertyId, string value)
        {
            return Task.Run(() => service.UpdateProviderPropertyValue(propertyId, value));
        }

        public static Task<ProviderConfig[]> GetAllProvidersAsync(this IFileOperationsService service)
        {
            return Task.Run(() => service.GetAllProviders());
        }

        public static Task<ProviderConfig> GetProvidersByIdAsync(this IFileOperationsService service, byte[] id)
        {
            return Task.Run(() => service.GetProvidersById(id));
        }

        public static Task<bool> UpdateProviderAsync(this IFileOperationsService service, ProviderConfig providerCfg)
        {
            return Task.Run(() => service.UpdateProvider(providerCfg));
        }

        public static Task<GetFilePropertiesResult> GetFilePropertiesAsync(this IFileOperationsService service, string file, Property[] properties)
        {
            return Task.Run(() => service.GetFileProperties(file, properties));
        }

        public static Task<FilePropertiesConfig[]> UpdateFilePropertySupportedAsync(this IFileOperationsService service, string file)
        {
            return Task.Run(() => service.UpdateFilePropertySupported(file));
        }

        public static Task<UpdateFilePropertiesResult> UpdateFilePropertiesAsync(this IFileOperationsService service, string file, FilePropertyIn[] propertiesToBeUpdated, Property[] properties)
        {
            return Task.Run(() => service.UpdateFileProperties(file, propertiesToBeUpdated, properties));
        }

        public static Task<FilePropertyDefinitionResult> GetFilePropertyDefinitionAsync(this IFileOperationsService service, string file, string propId, string propSetId, DataTypeEnum dataType)
        {
            return Task.Run(() => service.GetFilePropertyDefinition(file, propId, propSetId, dataType));
        }

        public static Task<FilePropertyDefinitionResult> CreateCustomPropertyDefinitionAsync(this IFileOperationsService service, string file, string displayName, DataTypeEnum dataType)
        {
            return Task.Run(() => service.CreateCustomPropertyDefinition(file, displayName, dataType));
        }

        public static Task<GetReferencesResults> GetFileReferencesAsync(this IFileOperationsService service, string file, Property[] properties, OperationCancellationToken cancellationToken, bool goDeep)
        {
            // The token goes to the service as given; the lambda never checks it itself, so
            // cancelling depends on the service receiving a CancelOperation call with a matching
            // token.
            return Task.Run(() => service.GetFileReferences(file, properties, cancellationToken, goDeep));
        }

        public static Task<FileReferencesConfig[]> UpdateFileReferenceSupportedAsync(this IFileOperationsService service, string file)
        {
            return Task.Run(() => service.UpdateFileReferenceSupported(file));
        }

        public static Task<UpdateReferencesResult> UpdateFileReferencesAsync(this IFileOperationsService service, string file, FileReferenceIn[] referencesToBeUpdated, Property[] properties)
        {
            return Task.Run(() => service.UpdateFileReferences(file, referencesToBeUpdated, properties));
        }

        public static Task<OperationCancellationResult> CancelOperationAsync(this IFileOperationsService service, OperationCancellationToken token)
        {
            // This call runs on its own pool thread, so it can be issued while a
            // GetFileReferencesAsync task is still running.
            return Task.Run(() => service.CancelOperation(token));
        }
    }
}
