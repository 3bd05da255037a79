using System;
using JALVIREX.Core.Internal;

namespace JALVIREX.Core
{
    /// <summary>
    /// A provider's service call failed; the inner exception is the provider's own error.
    /// </summary>
    [Serializable]
    public class ProviderException : Exception
    {
        internal ProviderException(FileOperationProvider provider, Type serviceType, string message, Exception innerException)
            : base(message, innerException)
        {
            ProviderName = provider?.DisplayName;
            ServiceType = serviceType?.FullName;
        }

        /// <summary>The display name of the provider that failed.</summary>
        public string ProviderName { get; private set; }

        /// <summary>The service interface that was called.</summary>
        public string ServiceType { get; private set; }
    }
}
