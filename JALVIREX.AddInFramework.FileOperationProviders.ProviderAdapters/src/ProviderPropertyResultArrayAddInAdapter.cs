using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProviderPropertyResultArrayAddInAdapter
    {
        public static V.ProviderPropertyResult[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderPropertyResult[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.ProviderPropertyResult[] newArray = new V.ProviderPropertyResult[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProviderPropertyResultAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderPropertyResult[] ViewToContractAdapter(V.ProviderPropertyResult[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderPropertyResult[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderPropertyResult[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProviderPropertyResultAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
