using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProviderPropertyArrayAddInAdapter
    {
        public static V.ProviderProperty[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.ProviderProperty[] newArray = new V.ProviderProperty[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProviderPropertyAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] ViewToContractAdapter(V.ProviderProperty[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProviderPropertyAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
