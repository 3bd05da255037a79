/*
 * Presents a configuration contract as the view interface that the add-in side codes against.
 * Every property read and every Properties call go to the contract at that moment and convert the
 * answer with the matching settings adapter, so nothing is cached here. The ContractHandle taken
 * in the constructor holds a lifetime token on the contract for as long as this adapter lives.
 * GetSourceContract lets the static adapter unwrap it again.
 */
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class IFileReferenceServiceConfigurationContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceServiceConfiguration 
  {
    /// <summary>
    /// This is the wrapped contract, and every view member forwards to it.
    /// </summary>
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration _contract;
    /// <summary>
    /// Nothing reads this field, but holding the handle keeps the lifetime token on the contract
    /// tied to this adapter. Dropping the field would let the handle be finalized and the token
    /// revoked while the adapter is still in use.
    /// </summary>
    private ContractHandle _handle;
 
    public IFileReferenceServiceConfigurationContractToViewAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration contract)
    {
      _contract = contract;
      // The handle is created from the same contract stored above, so the token covers exactly the
      // object that later calls go to.
      _handle = new ContractHandle(contract);
    }

    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.StringsCfg FilteredExtensions
    {
      get
      {
        // Each read is a fresh call on the contract followed by a fresh conversion. Two reads can
        // therefore differ if the contract's value changes in between.
        return StringsCfgAddInAdapter.ContractToViewAdapter(_contract.FilteredExtensions);
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatusCfg Enabled
    {
      get
      {
        return EnabledStatusCfgAddInAdapter.ContractToViewAdapter(_contract.Enabled);
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg CacheEnabled
    {
      get
      {
        return BoolCfgAddInAdapter.ContractToViewAdapter(_contract.CacheEnabled);
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg ThreadSafe
    {
      get
      {
        return BoolCfgAddInAdapter.ContractToViewAdapter(_contract.ThreadSafe);
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.StringsCfg SupportedExtensions
    {
      get
      {
        return StringsCfgAddInAdapter.ContractToViewAdapter(_contract.SupportedExtensions);
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.StringsCfg UnsupportedExtensions
    {
      get
      {
        return StringsCfgAddInAdapter.ContractToViewAdapter(_contract.UnsupportedExtensions);
      }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IntegerCfg Priority
    {
      get
      {
        // Priority follows the same pattern, going through IntegerCfgAddInAdapter.
        return IntegerCfgAddInAdapter.ContractToViewAdapter(_contract.Priority);
      }
    }
    

    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty []Properties()
    {
      // Like the properties, this calls the contract on every use and converts the returned array
      // with the array adapter.
      return ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(_contract.Properties());
    }
   

    /// <summary>
    /// IFileReferenceServiceConfigurationAddInAdapter calls this to return the original contract
    /// instead of wrapping this adapter a second time.
    /// </summary>
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration GetSourceContract()
    {
      return _contract;
    }
  }
}
