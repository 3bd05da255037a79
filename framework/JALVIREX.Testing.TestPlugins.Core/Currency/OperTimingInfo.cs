using System;

namespace JALVIREX.Testing.TestPlugins.Core.Currency
{
    /// <summary>Times of one operation: in the manager, in the providers and over the service (null: not measured).</summary>
    public class OperTimingInfo
    {
        public TimeSpan? TotalMgrExecutionTime { get; set; }

        public TimeSpan? TotalProviderExecutionTime { get; set; }

        public TimeSpan? TotalServiceExecutionTime { get; set; }
    }
}
