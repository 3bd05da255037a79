using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.CodeDom.Compiler;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class EnabledStatusCfgArrayAddInAdapter
    {
        public static view.EnabledStatusCfg[] ContractToViewAdapter(cnt.EnabledStatusCfg[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatusCfg[] result = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatusCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                result[i] = EnabledStatusCfgAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return result;
        }

        public static cnt.EnabledStatusCfg[] ViewToContractAdapter(view.EnabledStatusCfg[] view)
        {
            if ((view == null))
            {
                return null;
            }
            cnt.EnabledStatusCfg[] result = new cnt.EnabledStatusCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                result[i] = EnabledStatusCfgAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return result;
        }
    }
}
