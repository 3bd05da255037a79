using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProcessesTypeAddInAdapter
    {
        internal static V.ProcessesType ContractToViewAdapter(ProcessesType contract)
        {
            return (V.ProcessesType)(contract);
        }
        internal static ProcessesType ViewToContractAdapter(V.ProcessesType view)
        {
            return (ProcessesType)(view);
        }
    }
}
