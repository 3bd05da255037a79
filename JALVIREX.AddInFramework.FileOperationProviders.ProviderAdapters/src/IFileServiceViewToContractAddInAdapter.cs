using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using JALVIREX.AddInFramework.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
[GeneratedCode("PipelineBuilder", "1.0.0.0")]
[AddInAdapter()]
public class IFileServiceViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileService _view;
    
    public IFileServiceViewToContractAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileService view)
    {
        this._view = view;
    }

    public virtual void SetProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, IListContract<string> values)
    {
        try
        {
            _view.SetProperties(ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList<string>(values));
        }
        catch (Exception ex)
        {
            throw new PipelineException("Pipeline Exception", ex);
        }
    }
    
    public virtual void UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, IListContract<string> values)
    {
        try
        {
            _view.UpdateProperties(ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList<string>(values));
        }
        catch (Exception ex)
        {
            throw new PipelineException("Pipeline Exception", ex);
        }
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileService GetSourceView()
    {
        return this._view;
    }
}

}
