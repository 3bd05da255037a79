using System;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using JALVIREX.AddInFramework.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
[AddInAdapter()]
public class IFileServiceConfigurationViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileServiceConfiguration _view;
    
    public IFileServiceConfigurationViewToContractAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileServiceConfiguration view)
    {
        this._view = view;
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg Enabled
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.EnabledStatusCfgAddInAdapter.ViewToContractAdapter(_view.Enabled);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg CacheEnabled
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.BoolCfgAddInAdapter.ViewToContractAdapter(_view.CacheEnabled);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ThreadSafe
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.BoolCfgAddInAdapter.ViewToContractAdapter(_view.ThreadSafe);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg SupportedExtensions
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.StringsCfgAddInAdapter.ViewToContractAdapter(_view.SupportedExtensions);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg UnsupportedExtensions
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.StringsCfgAddInAdapter.ViewToContractAdapter(_view.UnsupportedExtensions);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg Priority
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.IntegerCfgAddInAdapter.ViewToContractAdapter(_view.Priority);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] Properties()
    {
        try
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(_view.Properties());
        }
        catch (Exception ex)
        {
            throw new PipelineException("Pipeline Exception", ex);
        }
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileServiceConfiguration GetSourceView()
    {
        return this._view;
    }
}

}
