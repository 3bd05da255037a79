namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    using System.AddIn.Pipeline;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class BlockPropertyCfgHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg(contract.SupportsBlockProperty, CollectionAdapters.ToIList<string>(contract.BlockFilterNames));
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg(view.SupportsBlockProperty, CollectionAdapters.ToIListContract<string>(view.BlockFilterNames));
        }
    }
}
