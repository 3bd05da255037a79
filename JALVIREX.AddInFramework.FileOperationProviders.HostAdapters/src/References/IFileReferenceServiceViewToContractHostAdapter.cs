namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References
{
    using System.AddIn.Contract;
    using System.AddIn.Pipeline;
    using System.Collections.Generic;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileReferenceServiceViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceService _view;
        
        public IFileReferenceServiceViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceService view)
        {
            this._view = view;
        }
        
        public bool SupportsUpdate
        {
            get
            {
                return this._view.SupportsUpdate;
            }
        }

        public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult GetReferences(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.SourceFile file, System.Collections.Generic.IDictionary<string, string> properties)
        {
            return GetReferencesResultHostAdapter.ViewToContractAdapter(this._view.GetReferences(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.SourceFileHostAdapter.ContractToViewAdapter(file), properties));
        }
        
        public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult UpdateReferences(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.SourceFile file, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn[] references, System.Collections.Generic.IDictionary<string, string> properties)
        {
            return UpdateReferencesResultHostAdapter.ViewToContractAdapter(this._view.UpdateReferences(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.SourceFileHostAdapter.ContractToViewAdapter(file), FileReferenceInArrayHostAdapter.ContractToViewAdapter(references), properties));
        }
        
        public virtual void SetProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, System.AddIn.Contract.IListContract<string> values)
        {
            this._view.SetProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList<string>(values));
        }
        
        public virtual void UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, System.AddIn.Contract.IListContract<string> values)
        {
            this._view.UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList<string>(values));
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceService GetSourceView()
        {
            return this._view;
        }
    }
}
