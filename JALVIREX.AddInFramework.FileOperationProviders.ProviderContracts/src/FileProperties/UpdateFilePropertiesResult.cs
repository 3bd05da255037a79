/*
 * The serializable result of updating a file's properties: a per-property outcome,
 * per-provider-property results, an overall ProcessedStatus and an optional exception. Only the
 * constructor sets its members.
 */
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    [Serializable]
    public struct UpdateFilePropertiesResult
    {
        /// <summary>
        /// The parameters list updated properties before provider results; the assignments run in
        /// the other order, but each value goes to its matching property.
        /// </summary>
        public UpdateFilePropertiesResult(UpdatedFileProperty[] updatedFileProperties,
                                          ProviderPropertyResult[] providerPropertyResults,
                                          ProcessedStatus processedStatus,
                                          Exception exception)
        {
            ProviderPropertyResults = providerPropertyResults;
            UpdatedFileProperties = updatedFileProperties;
            ProcessedStatus = processedStatus;
            Exception = exception;
        }

        public UpdatedFileProperty[] UpdatedFileProperties { get; private set; }

        public ProviderPropertyResult[] ProviderPropertyResults { get; private set; }

        public ProcessedStatus ProcessedStatus { get; private set; }

        public Exception Exception { get; private set; }
    }
}
