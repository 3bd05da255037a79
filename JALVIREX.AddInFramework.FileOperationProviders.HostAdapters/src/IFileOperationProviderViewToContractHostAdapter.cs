namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.AddIn;


    using System.AddIn.Pipeline;

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileOperationProviderViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider
    {
        JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProvider _view;

        public IFileOperationProviderViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProvider view)
        {
            _view = view;
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService FileReferenceService
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.IFileReferenceServiceHostAdapter.ViewToContractAdapter(this._view.FileReferenceService);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService FilePropertyService
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceHostAdapter.ViewToContractAdapter(this._view.FilePropertyService);
            }
        }

        public virtual void Initialize(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext initContext)
        {
            _view.Initialize(IInitializationContextHostAdapter.ContractToViewAdapter(initContext));
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProvider GetSourceView()
        {
            return this._view;
        }

    }
}
