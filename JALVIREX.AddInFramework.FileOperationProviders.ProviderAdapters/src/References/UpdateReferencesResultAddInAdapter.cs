/*
 * Translates the outcome of an UpdateReferences call between contract and view form. The
 * updated-reference array and the property-result array go through their array adapters, and the
 * Exception is passed along unchanged.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class UpdateReferencesResultAddInAdapter
  {
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult contract)
    {
      // Unlike GetReferencesResult, this result has no cacheable flag. Each updated reference is
      // rebuilt with its status and description by UpdatedFileReferenceAddInAdapter.
      return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult(UpdatedFileReferenceArrayAddInAdapter.ContractToViewAdapter(contract.UpdatedReferences), ProviderPropertyResultArrayAddInAdapter.ContractToViewAdapter(contract.ResultProperties), contract.Exception);
    }

    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult view)
    {
      // This uses the same three arguments in the same order, converted toward the contract side.
      return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult(UpdatedFileReferenceArrayAddInAdapter.ViewToContractAdapter(view.UpdatedReferences), ProviderPropertyResultArrayAddInAdapter.ViewToContractAdapter(view.ResultProperties), view.Exception);
    }
  }
}
