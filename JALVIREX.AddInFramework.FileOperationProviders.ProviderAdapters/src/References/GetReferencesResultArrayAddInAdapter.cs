/*
 * Maps arrays of GetReferences results between contract and view form. Each element is converted
 * with GetReferencesResultAddInAdapter, which in turn converts that result's nested reference and
 * property arrays. Length and order are kept, and a null array stays null.
 */
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class GetReferencesResultArrayAddInAdapter
  {
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult[] contract)
    {
      // Null in gives null out. An empty array gives a new empty array.
      if (contract == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult[contract.Length];
      for (int i = 0; i < contract.Length; i++)
      {
         // Each element is rebuilt as a new result object, including its nested arrays, and stored
         // at the same index i.
         result[i] = GetReferencesResultAddInAdapter.ContractToViewAdapter(contract[i]);
      }
      return result;
    }
    
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult[] view)
    {
      if (view == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult[view.Length];
      for (int i = 0; i < view.Length; i++)
      {
         // This is the same element-by-element conversion toward the contract side.
         result[i] = GetReferencesResultAddInAdapter.ViewToContractAdapter(view[i]);
      }
      return result;
    }
  }
}
