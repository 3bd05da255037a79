using System;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The transmittal-report providers of the send-to and pack-and-go commands, registered by the
    /// command's full type name.
    /// </summary>
    public interface ITransmittalReportService
    {
        void Register(string serviceName, Type providerType);

        /// <summary> A new provider for the named command, or null when none is registered. </summary>
        ITransmittalReportProvider GetProvider(string serviceName);
    }
}
