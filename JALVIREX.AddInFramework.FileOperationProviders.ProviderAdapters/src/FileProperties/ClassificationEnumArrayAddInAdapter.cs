using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ClassificationEnumArrayAddInAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ClassificationEnum[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ClassificationEnum[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ClassificationEnum[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                viewCollection[i] = ClassificationEnumAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return viewCollection;
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ClassificationEnum[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contractCollection[i] = ClassificationEnumAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return contractCollection;
        }
    }
}
