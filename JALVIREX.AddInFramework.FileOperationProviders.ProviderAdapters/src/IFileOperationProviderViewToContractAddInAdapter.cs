using System;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using JALVIREX.AddInFramework.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
[AddInAdapter()]
public class IFileOperationProviderViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileOperationProvider _view;
    
    public IFileOperationProviderViewToContractAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileOperationProvider view)
    {
        this._view = view;
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService FileReferenceService
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References.IFileReferenceServiceAddInAdapter.ViewToContractAdapter(_view.FileReferenceService);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService FilePropertyService
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties.IFilePropertyServiceAddInAdapter.ViewToContractAdapter(_view.FilePropertyService);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public virtual void Initialize(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext initContext)
    {
        try
        {
            _view.Initialize(IInitializationContextAddInAdapter.ContractToViewAdapter(initContext));
        }
        catch (Exception ex)
        {
            throw new PipelineException("Pipeline Exception", ex);
        }
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileOperationProvider GetSourceView()
    {
        return this._view;
    }
}

}
