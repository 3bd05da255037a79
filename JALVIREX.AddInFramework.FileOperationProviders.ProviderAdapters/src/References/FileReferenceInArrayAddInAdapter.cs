/*
 * Converts arrays of FileReferenceIn between contract and view form element by element, using
 * FileReferenceInAddInAdapter for each item. The service adapters use it for the references
 * argument of UpdateReferences. Length and order are kept, and null stays null.
 */
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class FileReferenceInArrayAddInAdapter
  {
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn[] contract)
    {
      // A null array maps to null, and an empty array maps to a new empty array. No elements are
      // touched in either case.
      if (contract == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn[contract.Length];
      for (int i = 0; i < contract.Length; i++)
      {
         // Input element i becomes output element i. For example, inputs [a, b] give [a', b'],
         // each rebuilt from its RefId, Path and ProviderId.
         result[i] = FileReferenceInAddInAdapter.ContractToViewAdapter(contract[i]);
      }
      return result;
    }
    
    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn[] view)
    {
      if (view == null)
      {
        return null;
      }
      JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn[] result = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn[view.Length];
      for (int i = 0; i < view.Length; i++)
      {
         // This is the reverse direction, with the same index-for-index mapping.
         result[i] = FileReferenceInAddInAdapter.ViewToContractAdapter(view[i]);
      }
      return result;
    }
  }
}
