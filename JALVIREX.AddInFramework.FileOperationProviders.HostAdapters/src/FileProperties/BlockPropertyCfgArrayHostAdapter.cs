namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class BlockPropertyCfgArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg[contract.Length];
            for (int index = 0; (index < contract.Length); index = (index + 1))
            {
                view[index] = BlockPropertyCfgHostAdapter.ContractToViewAdapter(contract[index]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg[view.Length];
            for (int index = 0; (index < view.Length); index = (index + 1))
            {
                contract[index] = BlockPropertyCfgHostAdapter.ViewToContractAdapter(view[index]);
            }
            return contract;
        }
    }
}
