using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IntegerCfgArrayAddInAdapter
    {
        public static V.IntegerCfg[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.IntegerCfg[] newArray = new V.IntegerCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.IntegerCfgAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg[] ViewToContractAdapter(V.IntegerCfg[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.IntegerCfgAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
