using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.CodeDom.Compiler;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class BoolCfgArrayAddInAdapter
    {
        public static view.BoolCfg[] ContractToViewAdapter(cnt.BoolCfg[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg[] result = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                result[i] = BoolCfgAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return result;
        }

        public static cnt.BoolCfg[] ViewToContractAdapter(view.BoolCfg[] view)
        {
            if ((view == null))
            {
                return null;
            }
            cnt.BoolCfg[] result = new cnt.BoolCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                result[i] = BoolCfgAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return result;
        }
    }
}
