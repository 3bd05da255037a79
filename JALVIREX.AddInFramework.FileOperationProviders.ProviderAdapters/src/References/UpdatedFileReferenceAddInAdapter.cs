/*
 * Converts one updated-reference entry, the per-reference outcome held in an
 * UpdateReferencesResult, between contract and view form. The reference and its status are
 * converted by their own adapters, while the description string and the exception pass straight
 * through.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class UpdatedFileReferenceAddInAdapter
  {

    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference contract)
    {
      // Status goes through FileStateAddInAdapter, and Description and Exception are handed over
      // as the same values.
      return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference(FileReferenceAddInAdapter.ContractToViewAdapter(contract.Reference), FileStateAddInAdapter.ContractToViewAdapter(contract.Status), contract.Description, contract.Exception);
    }

    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference view)
    {
      // This mirrors the line above toward the contract side, keeping the order reference, status,
      // description, exception.
      return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference(FileReferenceAddInAdapter.ViewToContractAdapter(view.Reference), FileStateAddInAdapter.ViewToContractAdapter(view.Status), view.Description, view.Exception);
    }
  }
}
