/*
 * Decides how a reference service object crosses the pipeline. It either unwraps an adapter made
 * earlier in the opposite direction or wraps the object in a new adapter. Unwrapping stops a round
 * trip from stacking adapter on adapter.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class IFileReferenceServiceAddInAdapter
  {

    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService contract)
    {
      if (contract == null)
      {
        return null;
      }
      // The unwrap applies only to an object in this AppDomain whose exact type is the
      // view-to-contract adapter. A remoting proxy or a subclass falls through and gets a fresh
      // wrapper.
      if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IFileReferenceServiceViewToContractAddInAdapter)))
      {
        return ((IFileReferenceServiceViewToContractAddInAdapter)contract).GetSourceView();
      }
      else
      {
        return new IFileReferenceServiceContractToViewAddInAdapter(contract);
      }
    }
    
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService view)
    {
      if (view == null)
      {
        return null;
      }
      // Views are local objects, so only the exact type is checked before the original contract is
      // handed back.
      if (view.GetType().Equals(typeof(IFileReferenceServiceContractToViewAddInAdapter)))
      {
        return ((IFileReferenceServiceContractToViewAddInAdapter)view).GetSourceContract();
      }
      else
      {
        return new IFileReferenceServiceViewToContractAddInAdapter(view);
      }
    }
  }
}
