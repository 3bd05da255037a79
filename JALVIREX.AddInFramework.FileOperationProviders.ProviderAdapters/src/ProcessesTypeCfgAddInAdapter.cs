using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using P = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProcessesTypeCfgAddInAdapter
    {
        public static V.ProcessesTypeCfg ContractToViewAdapter(P.ProcessesTypeCfg contract)
        {
            return new V.ProcessesTypeCfg(CollectionAdapters.ToIList<P.ProcessesType, V.ProcessesType>(contract.Options, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ContractToViewAdapter, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ViewToContractAdapter), JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ContractToViewAdapter(contract.Value), contract.ReadOnly, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ContractToViewAdapter(contract.Default));
        }
        public static P.ProcessesTypeCfg ViewToContractAdapter(V.ProcessesTypeCfg view)
        {
            return new P.ProcessesTypeCfg(CollectionAdapters.ToIListContract<V.ProcessesType, P.ProcessesType>(view.Options, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ViewToContractAdapter, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ContractToViewAdapter), JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ViewToContractAdapter(view.Value), view.ReadOnly, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ViewToContractAdapter(view.Default));
        }
    }
}
