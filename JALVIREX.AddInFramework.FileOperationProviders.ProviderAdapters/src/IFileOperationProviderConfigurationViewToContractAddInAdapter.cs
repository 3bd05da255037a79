using System;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using JALVIREX.AddInFramework.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
[AddInAdapter()]
public class IFileOperationProviderConfigurationViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProviderConfiguration
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileOperationProviderConfiguration _view;
    
    public IFileOperationProviderConfigurationViewToContractAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileOperationProviderConfiguration view)
    {
        this._view = view;
    }
    
    public System.Guid UniqueId
    {
        get
        {
            try
            {
                return _view.UniqueId;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public string DisplayName
    {
        get
        {
            try
            {
                return _view.DisplayName;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public byte[] Icon
    {
        get
        {
            try
            {
                return _view.Icon;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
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
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg Instances
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.IntegerCfgAddInAdapter.ViewToContractAdapter(_view.Instances);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg Processes
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeCfgAddInAdapter.ViewToContractAdapter(_view.Processes);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg LoadOnDemand
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.BoolCfgAddInAdapter.ViewToContractAdapter(_view.LoadOnDemand);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg UnloadAfterMinutesOfInactivity
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.IntegerCfgAddInAdapter.ViewToContractAdapter(_view.UnloadAfterMinutesOfInactivity);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ShowAboutInfo
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.BoolCfgAddInAdapter.ViewToContractAdapter(_view.ShowAboutInfo);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public string Version
    {
        get
        {
            try
            {
                return _view.Version;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public byte[] BrandLogo
    {
        get
        {
            try
            {
                return _view.BrandLogo;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public string ReleaseInfo
    {
        get
        {
            try
            {
                return _view.ReleaseInfo;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public string Copyright
    {
        get
        {
            try
            {
                return _view.Copyright;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public string LicenseInfoSource
    {
        get
        {
            try
            {
                return _view.LicenseInfoSource;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public string Credits
    {
        get
        {
            try
            {
                return _view.Credits;
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References.IFileReferenceServiceConfigurationAddInAdapter.ViewToContractAdapter(_view.FileReferenceServiceConfiguration);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties.IFilePropertyServiceConfigurationAddInAdapter.ViewToContractAdapter(_view.FilePropertyServiceConfiguration);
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
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileOperationProviderConfiguration GetSourceView()
    {
        return this._view;
    }
}

}
