namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References
{
    using System.AddIn.Pipeline;
    using System.Collections.Generic;
    using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileReferenceServiceContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceService
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService _contract;
        
        private ContractHandle _handle;
        
        static IFileReferenceServiceContractToViewHostAdapter()
        {
        }
        
        public IFileReferenceServiceContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService contract)
        {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }
        
        public bool SupportsUpdate
        {
            get
            {
                return this._contract.SupportsUpdate;
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.GetReferencesResult GetReferences(JALVIREX.AddInFramework.FileOperationProviders.HostViews.SourceFile file, System.Collections.Generic.IDictionary<string, string> properties)
        {
            return GetReferencesResultHostAdapter.ContractToViewAdapter(this._contract.GetReferences(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.SourceFileHostAdapter.ViewToContractAdapter(file), properties));
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdateReferencesResult UpdateReferences(JALVIREX.AddInFramework.FileOperationProviders.HostViews.SourceFile file, JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.FileReferenceIn[] references, System.Collections.Generic.IDictionary<string, string> properties)
        {
            return UpdateReferencesResultHostAdapter.ContractToViewAdapter(this._contract.UpdateReferences(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.SourceFileHostAdapter.ViewToContractAdapter(file), FileReferenceInArrayHostAdapter.ViewToContractAdapter(references), properties));
        }
        
        public void SetProperties(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] properties, System.Collections.Generic.IList<string> values)
        {
            ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService)(this._contract)).SetProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract<string>(values));
        }
        
        public void UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] properties, System.Collections.Generic.IList<string> values)
        {
            ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService)(this._contract)).UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract<string>(values));
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService GetSourceContract()
        {
            return this._contract;
        }
    }
}
