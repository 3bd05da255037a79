using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProcessesTypeCfgArrayAddInAdapter
    {
        public static V.ProcessesTypeCfg[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.ProcessesTypeCfg[] newArray = new V.ProcessesTypeCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeCfgAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg[] ViewToContractAdapter(V.ProcessesTypeCfg[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeCfgAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
