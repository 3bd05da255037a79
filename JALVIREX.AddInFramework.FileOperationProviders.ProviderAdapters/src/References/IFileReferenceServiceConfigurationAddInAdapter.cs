/*
 * Converts a reference-service configuration object between view and contract form without piling
 * up wrappers. In each direction it returns null for null. It unwraps an adapter that already
 * wraps the other side, and otherwise builds a new adapter around the object.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class IFileReferenceServiceConfigurationAddInAdapter
  {

    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceServiceConfiguration ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration contract)
    {
      if (contract == null)
      {
        return null;
      }
      // RemotingServices.IsObjectOutOfAppDomain is true for a proxy to another AppDomain, and such
      // a proxy cannot be cast to the local adapter type. The unwrap is therefore tried only for
      // local objects of exactly that type.
      if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IFileReferenceServiceConfigurationViewToContractAddInAdapter)))
      {
        return ((IFileReferenceServiceConfigurationViewToContractAddInAdapter)contract).GetSourceView();
      }
      else
      {
        return new IFileReferenceServiceConfigurationContractToViewAddInAdapter(contract);
      }
    }
    
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceServiceConfiguration view)
    {
      if (view == null)
      {
        return null;
      }
      // A view that is exactly the contract-to-view adapter yields its wrapped contract. For
      // example, a configuration that went contract to view to contract ends up as the original
      // contract object.
      if (view.GetType().Equals(typeof(IFileReferenceServiceConfigurationContractToViewAddInAdapter)))
      {
        return ((IFileReferenceServiceConfigurationContractToViewAddInAdapter)view).GetSourceContract();
      }
      else
      {
        return new IFileReferenceServiceConfigurationViewToContractAddInAdapter(view);
      }
    }
  }
}
