namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class DataTypeEnumArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum[contract.Length];
            for (int index = 0; (index < contract.Length); index = (index + 1))
            {
                view[index] = DataTypeEnumHostAdapter.ContractToViewAdapter(contract[index]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum[view.Length];
            for (int index = 0; (index < view.Length); index = (index + 1))
            {
                contract[index] = DataTypeEnumHostAdapter.ViewToContractAdapter(view[index]);
            }
            return contract;
        }
    }
}
