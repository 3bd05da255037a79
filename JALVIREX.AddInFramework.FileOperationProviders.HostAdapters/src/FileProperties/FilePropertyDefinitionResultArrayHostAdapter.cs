namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyDefinitionResultArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult[contract.Length];
            for (int index = 0; (index < contract.Length); index = (index + 1))
            {
                view[index] = FilePropertyDefinitionResultHostAdapter.ContractToViewAdapter(contract[index]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult[view.Length];
            for (int index = 0; (index < view.Length); index = (index + 1))
            {
                contract[index] = FilePropertyDefinitionResultHostAdapter.ViewToContractAdapter(view[index]);
            }
            return contract;
        }
    }
}
