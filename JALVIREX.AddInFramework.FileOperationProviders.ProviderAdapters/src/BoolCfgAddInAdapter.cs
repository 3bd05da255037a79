using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class BoolCfgAddInAdapter
    {
        public static view.BoolCfg ContractToViewAdapter(cnt.BoolCfg contract)
        {
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg result = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg(CollectionAdapters.ToIList<bool>(contract.Options), contract.Value, contract.ReadOnly, contract.Default);
            return result;
        }

        public static cnt.BoolCfg ViewToContractAdapter(view.BoolCfg view)
        {
            cnt.BoolCfg result = new cnt.BoolCfg(CollectionAdapters.ToIListContract<bool>(view.Options), view.Value, view.ReadOnly, view.Default);
            return result;
        }
    }
}
