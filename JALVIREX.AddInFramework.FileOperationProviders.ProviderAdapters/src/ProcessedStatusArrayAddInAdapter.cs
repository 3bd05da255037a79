using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProcessedStatusArrayAddInAdapter
    {
        public static V.ProcessedStatus[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.ProcessedStatus[] newArray = new V.ProcessedStatus[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessedStatusAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus[] ViewToContractAdapter(V.ProcessedStatus[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessedStatusAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
