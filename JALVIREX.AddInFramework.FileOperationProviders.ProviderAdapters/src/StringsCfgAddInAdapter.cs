using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using P = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class StringsCfgAddInAdapter
    {
        public static V.StringsCfg ContractToViewAdapter(P.StringsCfg contract)
        {
            return new V.StringsCfg(CollectionAdapters.ToIList<string>(contract.Value), contract.ReadOnly, CollectionAdapters.ToIList<string>(contract.Default));
        }
        public static P.StringsCfg ViewToContractAdapter(V.StringsCfg view)
        {
            return new P.StringsCfg(CollectionAdapters.ToIListContract<string>(view.Value), view.ReadOnly, CollectionAdapters.ToIListContract<string>(view.Default));
        }
    }
}
