/*
 * Exposes a view-side configuration object through the contract interface so it can be handed
 * across the isolation boundary. It derives from ContractBase, which supplies the contract
 * lifetime handling. Each member reads the view and converts the result with the matching settings
 * adapter. Any exception from the view or from a conversion is wrapped in a PipelineException
 * whose inner exception is the original, so callers on the other side see one exception type.
 * GetSourceView lets the static adapter recover the view on a round trip.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class IFileReferenceServiceConfigurationViewToContractAddInAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration
  {
    /// <summary>
    /// This is the wrapped view, and every contract member forwards to it.
    /// </summary>
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceServiceConfiguration _view;
 
    public IFileReferenceServiceConfigurationViewToContractAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceServiceConfiguration view)
    {
      _view = view;
    }

    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg FilteredExtensions
    {
      get
      {
        // The try covers both the view's getter and the conversion, so a failure in either one
        // surfaces as a PipelineException.
        try
        {
          return StringsCfgAddInAdapter.ViewToContractAdapter(_view.FilteredExtensions);
        }
        catch (Exception e)
        {
          // The message is the fixed text "Pipeline Exception", and the actual cause is carried in
          // InnerException.
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg Enabled
    {
      get
      {
        try
        {
          return EnabledStatusCfgAddInAdapter.ViewToContractAdapter(_view.Enabled);
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg CacheEnabled
    {
      get
      {
        try
        {
          return BoolCfgAddInAdapter.ViewToContractAdapter(_view.CacheEnabled);
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ThreadSafe
    {
      get
      {
        try
        {
          // ThreadSafe is read from the view on each call, the same as CacheEnabled.
          return BoolCfgAddInAdapter.ViewToContractAdapter(_view.ThreadSafe);
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg SupportedExtensions
    {
      get
      {
        try
        {
          return StringsCfgAddInAdapter.ViewToContractAdapter(_view.SupportedExtensions);
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg UnsupportedExtensions
    {
      get
      {
        try
        {
          return StringsCfgAddInAdapter.ViewToContractAdapter(_view.UnsupportedExtensions);
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg Priority
    {
      get
      {
        try
        {
          // Priority follows the same pattern as the other getters: read, convert, and wrap any
          // failure.
          return IntegerCfgAddInAdapter.ViewToContractAdapter(_view.Priority);
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
      }
    }
    

    /// <summary>
    /// Unlike the properties, this method is virtual, so a derived adapter can override it. The
    /// same exception wrapping applies.
    /// </summary>
    public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty []Properties()
    {
        try
        {
          return ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(_view.Properties()) ;
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
    }
   

    /// <summary>
    /// IFileReferenceServiceConfigurationAddInAdapter uses this when the adapter comes back inside
    /// the same AppDomain. The caller then gets the original view instead of a contract-to-view
    /// wrapper around this object.
    /// </summary>
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceServiceConfiguration GetSourceView()
    {
      return _view;
    }
  }
}
