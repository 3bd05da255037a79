using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class StringsCfgArrayAddInAdapter
    {
        public static V.StringsCfg[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.StringsCfg[] newArray = new V.StringsCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.StringsCfgAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg[] ViewToContractAdapter(V.StringsCfg[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.StringsCfgAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
