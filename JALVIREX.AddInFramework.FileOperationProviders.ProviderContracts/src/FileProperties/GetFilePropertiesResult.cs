/*
 * The serializable result of reading a file's properties: the properties found,
 * per-provider-property results, an overall ProcessedStatus and an optional exception. Only the
 * constructor sets its members.
 */
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    [Serializable]
    public struct GetFilePropertiesResult
    {
        /// <summary>
        /// The array references are stored as given, so null stays null and the caller's array
        /// instance is shared.
        /// </summary>
        public GetFilePropertiesResult(FileProperty[] fileProperties,
                                        ProviderPropertyResult[] resultProperties,
                                        ProcessedStatus processedStatus,
                                        Exception exception)
        {
            FileProperties = fileProperties;
            ResultProperties = resultProperties;
            ProcessedStatus = processedStatus;
            Exception = exception;
        }

        public ProviderPropertyResult[] ResultProperties { get; private set; }

        public FileProperty[] FileProperties { get; private set; }

        public ProcessedStatus ProcessedStatus { get; private set; }

        public Exception Exception { get; private set; }
    }

}
