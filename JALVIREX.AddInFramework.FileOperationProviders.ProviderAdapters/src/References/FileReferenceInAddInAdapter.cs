/*
 * Rebuilds a referenced-file input record on the other side of the pipeline from its three fields,
 * RefId, Path and ProviderId, in either direction.
 */
using System.AddIn;
using System.AddIn.Contract;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class FileReferenceInAddInAdapter
  {

    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn contract)
    {
      // Each field goes straight into the target type's constructor, in the order RefId, Path,
      // ProviderId, with no conversion.
      return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn(contract.RefId, contract.Path, contract.ProviderId);
    }

    public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn view)
    {
      return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn (view.RefId, view.Path, view.ProviderId);
    }
  }
}
