using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class GetFilePropertiesResultAddInAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.GetFilePropertiesResult ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.GetFilePropertiesResult(FilePropertyArrayAddInAdapter.ContractToViewAdapter(contract.FileProperties), ProviderPropertyResultArrayAddInAdapter.ContractToViewAdapter(contract.ResultProperties), ProcessedStatusAddInAdapter.ContractToViewAdapter(contract.ProcessedStatus), contract.Exception);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.GetFilePropertiesResult view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult(FilePropertyArrayAddInAdapter.ViewToContractAdapter(view.FileProperties), ProviderPropertyResultArrayAddInAdapter.ViewToContractAdapter(view.ResultProperties), ProcessedStatusAddInAdapter.ViewToContractAdapter(view.ProcessedStatus), view.Exception);
        }
    }
}
