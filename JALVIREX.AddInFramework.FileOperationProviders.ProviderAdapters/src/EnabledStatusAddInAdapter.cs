using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.CodeDom.Compiler;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class EnabledStatusAddInAdapter
    {
        internal static view.EnabledStatus ContractToViewAdapter(cnt.EnabledStatus contract)
        {
            return ((global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus)(contract));
        }

        internal static cnt.EnabledStatus ViewToContractAdapter(view.EnabledStatus view)
        {
            return ((global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus)(view));
        }
    }
}
