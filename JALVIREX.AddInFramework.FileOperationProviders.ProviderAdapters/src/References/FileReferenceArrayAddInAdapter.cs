/*
 * Converts whole arrays of file references between contract and view form by running the
 * single-reference adapter over each element. Both directions keep the length and order, and a
 * null array comes back as null rather than empty.
 */
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class FileReferenceArrayAddInAdapter
  {
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReference[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReference[] contract)
    {
      // Null comes back as null, so callers can tell an absent array from an empty one. An empty
      // array yields a new empty array.
      if (contract == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReference[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReference[contract.Length];
      for (int i = 0; i < contract.Length; i++)
      {
         // The converted element i always lands at index i. For example, a 3-element input gives a
         // 3-element output in the same order.
         result[i] = FileReferenceAddInAdapter.ContractToViewAdapter(contract[i]);
      }
      return result;
    }
    
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReference[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReference[] view)
    {
      if (view == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReference[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReference[view.Length];
      for (int i = 0; i < view.Length; i++)
      {
         // This is the same per-element conversion in the other direction, through
         // FileReferenceAddInAdapter.ViewToContractAdapter.
         result[i] = FileReferenceAddInAdapter.ViewToContractAdapter(view[i]);
      }
      return result;
    }
  }
}
