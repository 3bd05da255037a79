/*
 * Translates a block-property setting between contract form and view form in both directions. The
 * flag passes through unchanged, and the filter-name list is adapted with the System.AddIn
 * collection adapters.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class BlockPropertyCfgAddInAdapter
  {

     public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.BlockPropertyCfg ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg contract)
    {
       // The contract carries the names as an IListContract, which ToIList turns into the
       // IList<string> that the view constructor takes.
       return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.BlockPropertyCfg(contract.SupportsBlockProperty, CollectionAdapters.ToIList<System.String>(contract.BlockFilterNames));
    }

     public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.BlockPropertyCfg view)
    {
       // This reverses the step above: ToIListContract turns the view's list back into contract
       // form.
       return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg(view.SupportsBlockProperty, CollectionAdapters.ToIListContract<System.String>(view.BlockFilterNames));
    }
  }
}
