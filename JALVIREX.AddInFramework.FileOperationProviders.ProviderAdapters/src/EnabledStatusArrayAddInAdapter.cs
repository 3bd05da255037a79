using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.CodeDom.Compiler;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class EnabledStatusArrayAddInAdapter
    {
        public static view.EnabledStatus[] ContractToViewAdapter(cnt.EnabledStatus[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus[] result = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                result[i] = EnabledStatusAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return result;
        }

        public static cnt.EnabledStatus[] ViewToContractAdapter(view.EnabledStatus[] view)
        {
            if ((view == null))
            {
                return null;
            }
            cnt.EnabledStatus[] result = new cnt.EnabledStatus[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                result[i] = EnabledStatusAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return result;
        }
    }
}
