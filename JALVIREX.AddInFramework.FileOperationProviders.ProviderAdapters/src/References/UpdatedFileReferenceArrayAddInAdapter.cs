/*
 * Converts arrays of updated-reference entries between contract and view form, one element at a
 * time through UpdatedFileReferenceAddInAdapter. UpdateReferencesResultAddInAdapter uses it for
 * its UpdatedReferences array. Length and order are kept, and null stays null.
 */
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class UpdatedFileReferenceArrayAddInAdapter
  {
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference[] contract)
    {
      // Null returns null, so an absent list of updated references stays absent instead of
      // becoming empty.
      if (contract == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference[contract.Length];
      for (int i = 0; i < contract.Length; i++)
      {
         // Entry i of the input becomes entry i of the output, with its reference and status
         // converted. For example, [r1, r2] yields [r1', r2'].
         result[i] = UpdatedFileReferenceAddInAdapter.ContractToViewAdapter(contract[i]);
      }
      return result;
    }
    
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference[] view)
    {
      if (view == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference[view.Length];
      for (int i = 0; i < view.Length; i++)
      {
         // This is the same per-element conversion toward the contract side.
         result[i] = UpdatedFileReferenceAddInAdapter.ViewToContractAdapter(view[i]);
      }
      return result;
    }
  }
}
