namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ClassificationEnumHostAdapter
    {
        
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ClassificationEnum ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum contract)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ClassificationEnum)(contract));
        }
        
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ClassificationEnum view)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum)(view));
        }
    }
}
