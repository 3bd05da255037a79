using System.Collections.Generic;
using JALVIREX.Service.Contracts;
using JALVIREX.Testing.TestPlugins.Core.Currency;

namespace JALVIREX.Testing.TestPlugins.Core
{
    /// <summary>
    /// What the test harness offers its plug-ins: the provider properties to send with each call,
    /// and where a plug-in reports its progress, timings, result properties and the next operation
    /// it asks for.
    /// </summary>
    public interface IPluginHost
    {
        /// <summary>The provider property values (by name) that go with each service call.</summary>
        IDictionary<string, string> GetProviderProperties();

        /// <summary>Asks the host to run the named operation (plug-in) on the file.</summary>
        void NotifyOperationChanged(string operationName, string fileName);

        void NotifyOperationStatus(OperationStatus status, string message = null);

        void UpdateElapsedTime(OperTimingInfo timingInfo);

        void UpdateProviderResultProperties(IDictionary<string, ProviderPropertyResult> resultProperties);
    }
}
