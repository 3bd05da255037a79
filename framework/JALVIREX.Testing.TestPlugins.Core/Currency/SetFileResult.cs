using System.Collections.Generic;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Testing.TestPlugins.Core.Currency
{
    /// <summary>What a plug-in's run on a file gives back to the host.</summary>
    public class SetFileResult
    {
        public SetFileResult(ResultStatus status, OperTimingInfo timingInfo, string errorMessage, IDictionary<string, ProviderPropertyResult> resultProperties)
        {
            Status = status;
            TimingInfo = timingInfo;
            ErrorMessage = errorMessage;
            ResultProperties = resultProperties;
        }

        public ResultStatus Status { get; private set; }

        public OperTimingInfo TimingInfo { get; private set; }

        public string ErrorMessage { get; private set; }

        public IDictionary<string, ProviderPropertyResult> ResultProperties { get; private set; }
    }
}
