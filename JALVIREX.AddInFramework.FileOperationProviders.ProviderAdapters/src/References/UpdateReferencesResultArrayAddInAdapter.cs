/*
 * Maps arrays of UpdateReferences results between contract and view form by converting each
 * element with UpdateReferencesResultAddInAdapter. Length and order are kept, and a null array
 * stays null.
 */
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class UpdateReferencesResultArrayAddInAdapter
  {
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult[] contract)
    {
      // Null in gives null out. An empty array gives a new empty array without calling the element
      // adapter.
      if (contract == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult[contract.Length];
      for (int i = 0; i < contract.Length; i++)
      {
         // Element i is rebuilt together with its nested updated-reference and property-result
         // arrays, then stored at index i. For example, two results give a 2-element array in the
         // same order.
         result[i] = UpdateReferencesResultAddInAdapter.ContractToViewAdapter(contract[i]);
      }
      return result;
    }
    
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult[] view)
    {
      if (view == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult[view.Length];
      for (int i = 0; i < view.Length; i++)
      {
         // This is the reverse direction with the same index-for-index mapping.
         result[i] = UpdateReferencesResultAddInAdapter.ViewToContractAdapter(view[i]);
      }
      return result;
    }
  }
}
