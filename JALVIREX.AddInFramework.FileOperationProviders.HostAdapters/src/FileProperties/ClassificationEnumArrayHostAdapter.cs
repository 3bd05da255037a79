namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ClassificationEnumArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ClassificationEnum[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ClassificationEnum[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ClassificationEnum[contract.Length];
            for (int index = 0; (index < contract.Length); index = (index + 1))
            {
                view[index] = ClassificationEnumHostAdapter.ContractToViewAdapter(contract[index]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ClassificationEnum[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum[view.Length];
            for (int index = 0; (index < view.Length); index = (index + 1))
            {
                contract[index] = ClassificationEnumHostAdapter.ViewToContractAdapter(view[index]);
            }
            return contract;
        }
    }
}
