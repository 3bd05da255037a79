namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdateReferencesResultArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdateReferencesResult[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdateReferencesResult[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdateReferencesResult[contract.Length];
            for (int index = 0; (index < contract.Length); index = (index + 1))
            {
                view[index] = UpdateReferencesResultHostAdapter.ContractToViewAdapter(contract[index]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdateReferencesResult[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult[view.Length];
            for (int index = 0; (index < view.Length); index = (index + 1))
            {
                contract[index] = UpdateReferencesResultHostAdapter.ViewToContractAdapter(view[index]);
            }
            return contract;
        }
    }
}
