using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyArrayAddInAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                viewCollection[i] = FilePropertyAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return viewCollection;
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contractCollection[i] = FilePropertyAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return contractCollection;
        }
    }
}
