/*
 * Translates the outcome of a GetReferences call between contract and view form. The reference
 * array and the property-result array go through their array adapters. The Exception object and
 * the IsCacheable flag are handed over as they are.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class GetReferencesResultAddInAdapter
  {
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult contract)
    {
      // A null References array stays null, because FileReferenceArrayAddInAdapter returns null
      // for null input.
      return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult(FileReferenceArrayAddInAdapter.ContractToViewAdapter(contract.References), ProviderPropertyResultArrayAddInAdapter.ContractToViewAdapter(contract.ResultProperties), contract.Exception, contract.IsCacheable);
    }

    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult view)
    {
      // The constructor arguments keep the same order as the other direction: references, result
      // properties, exception, cacheable flag.
      return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult(FileReferenceArrayAddInAdapter.ViewToContractAdapter(view.References), ProviderPropertyResultArrayAddInAdapter.ViewToContractAdapter(view.ResultProperties), view.Exception, view.IsCacheable);
    }
  }
}
