using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class EnabledStatusCfgAddInAdapter
    {
        public static view.EnabledStatusCfg ContractToViewAdapter(cnt.EnabledStatusCfg contract)
        {
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatusCfg result = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatusCfg(CollectionAdapters.ToIList<global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus, global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus>(contract.Options, new global::System.Converter<global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus, global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus>(EnabledStatusAddInAdapter.ContractToViewAdapter), new global::System.Converter<global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus, global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus>(EnabledStatusAddInAdapter.ViewToContractAdapter)), EnabledStatusAddInAdapter.ContractToViewAdapter(contract.Value), contract.ReadOnly, EnabledStatusAddInAdapter.ContractToViewAdapter(contract.Default));
            return result;
        }

        public static cnt.EnabledStatusCfg ViewToContractAdapter(view.EnabledStatusCfg view)
        {
            cnt.EnabledStatusCfg result = new cnt.EnabledStatusCfg(CollectionAdapters.ToIListContract<global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus, global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus>(view.Options, new global::System.Converter<global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus, global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus>(EnabledStatusAddInAdapter.ViewToContractAdapter), new global::System.Converter<global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus, global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatus>(EnabledStatusAddInAdapter.ContractToViewAdapter)), EnabledStatusAddInAdapter.ViewToContractAdapter(view.Value), view.ReadOnly, EnabledStatusAddInAdapter.ViewToContractAdapter(view.Default));
            return result;
        }
    }
}
