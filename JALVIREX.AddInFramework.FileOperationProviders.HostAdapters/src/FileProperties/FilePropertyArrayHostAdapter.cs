namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FileProperty[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FileProperty[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FileProperty[contract.Length];
            for (int index = 0; (index < contract.Length); index = (index + 1))
            {
                view[index] = FilePropertyHostAdapter.ContractToViewAdapter(contract[index]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FileProperty[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty[view.Length];
            for (int index = 0; (index < view.Length); index = (index + 1))
            {
                contract[index] = FilePropertyHostAdapter.ViewToContractAdapter(view[index]);
            }
            return contract;
        }
    }
}
