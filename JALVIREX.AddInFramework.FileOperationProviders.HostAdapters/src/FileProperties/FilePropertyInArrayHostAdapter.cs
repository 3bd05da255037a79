namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyInArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyIn[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyIn[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyIn[contract.Length];
            for (int index = 0; (index < contract.Length); index = (index + 1))
            {
                view[index] = FilePropertyInHostAdapter.ContractToViewAdapter(contract[index]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyIn[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[view.Length];
            for (int index = 0; (index < view.Length); index = (index + 1))
            {
                contract[index] = FilePropertyInHostAdapter.ViewToContractAdapter(view[index]);
            }
            return contract;
        }
    }
}
