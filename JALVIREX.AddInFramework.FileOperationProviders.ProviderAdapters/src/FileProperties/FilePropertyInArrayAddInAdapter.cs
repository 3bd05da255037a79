using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyInArrayAddInAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyIn[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyIn[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyIn[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                viewCollection[i] = FilePropertyInAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return viewCollection;
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyIn[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contractCollection[i] = FilePropertyInAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return contractCollection;
        }
    }
}
