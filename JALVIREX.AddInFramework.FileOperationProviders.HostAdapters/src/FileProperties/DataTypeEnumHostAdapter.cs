namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class DataTypeEnumHostAdapter
    {
        
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum contract)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum)(contract));
        }
        
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum view)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum)(view));
        }
    }
}
