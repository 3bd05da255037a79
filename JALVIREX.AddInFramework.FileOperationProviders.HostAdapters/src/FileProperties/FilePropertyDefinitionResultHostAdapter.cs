namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyDefinitionResultHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyHostAdapter.ContractToViewAdapter(contract.FilePropertyDefinition), contract.Success, contract.Exception);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyHostAdapter.ViewToContractAdapter(view.FilePropertyDefinition), view.Success, view.Exception);
        }
    }
}
