using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyDefinitionResultAddInAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyDefinitionResult ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyDefinitionResult(FilePropertyAddInAdapter.ContractToViewAdapter(contract.FilePropertyDefinition), contract.Success, contract.Exception);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyDefinitionResult view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult(FilePropertyAddInAdapter.ViewToContractAdapter(view.FilePropertyDefinition), view.Success, view.Exception);
        }
    }
}
