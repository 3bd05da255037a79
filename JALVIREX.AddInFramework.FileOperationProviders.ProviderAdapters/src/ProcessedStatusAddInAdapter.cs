using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProcessedStatusAddInAdapter
    {
        internal static V.ProcessedStatus ContractToViewAdapter(ProcessedStatus contract)
        {
            return (V.ProcessedStatus)(contract);
        }
        internal static ProcessedStatus ViewToContractAdapter(V.ProcessedStatus view)
        {
            return (ProcessedStatus)(view);
        }
    }
}
