using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyDefinitionResultArrayAddInAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyDefinitionResult[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyDefinitionResult[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyDefinitionResult[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                viewCollection[i] = FilePropertyDefinitionResultAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return viewCollection;
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyDefinitionResult[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contractCollection[i] = FilePropertyDefinitionResultAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return contractCollection;
        }
    }
}
