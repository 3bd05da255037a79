namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdateReferencesResultHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdateReferencesResult ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdateReferencesResult(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.UpdatedFileReferenceArrayHostAdapter.ContractToViewAdapter(contract.UpdatedReferences), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyResultArrayHostAdapter.ContractToViewAdapter(contract.ResultProperties), contract.Exception);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdateReferencesResult view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.UpdatedFileReferenceArrayHostAdapter.ViewToContractAdapter(view.UpdatedReferences), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyResultArrayHostAdapter.ViewToContractAdapter(view.ResultProperties), view.Exception);
        }
    }
}
