/*
 * Lets view-side code call a reference service that is reachable only through its contract. Each
 * call converts its arguments from view to contract form, invokes the contract, and converts any
 * result back. The ContractHandle from the constructor keeps the contract alive for this adapter's
 * lifetime. The properties dictionaries are forwarded without adaptation.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class IFileReferenceServiceContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService 
  {
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService _contract;
    /// <summary>
    /// The handle is stored only so that its lifetime token on the contract lasts as long as this
    /// adapter.
    /// </summary>
    private ContractHandle _handle;
 
    public IFileReferenceServiceContractToViewAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService contract)
    {
      _contract = contract;
      _handle = new ContractHandle(contract);
    }

    public bool SupportsUpdate
    {
      get
      {
        // This is a direct pass-through with no conversion, because the value is a plain bool.
        return _contract.SupportsUpdate;
      }
    }
    

    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult GetReferences(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.SourceFile file, System.Collections.Generic.IDictionary<string,string> properties)
    {
      // The source file goes out through SourceFileAddInAdapter and the dictionary is forwarded as
      // it is. The returned result is rebuilt in view form, including its reference and
      // property-result arrays.
      return GetReferencesResultAddInAdapter.ContractToViewAdapter(_contract.GetReferences(SourceFileAddInAdapter.ViewToContractAdapter(file), properties));
    }
   

    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult UpdateReferences(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.SourceFile file, JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn []references, System.Collections.Generic.IDictionary<string,string> properties)
    {
      // The references array is converted element by element, so a null array reaches the contract
      // as null. The returned result comes back with its updated references and property results
      // in view form.
      return UpdateReferencesResultAddInAdapter.ContractToViewAdapter(_contract.UpdateReferences(SourceFileAddInAdapter.ViewToContractAdapter(file), FileReferenceInArrayAddInAdapter.ViewToContractAdapter(references), properties));
    }
   
    public void SetProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] properties, System.Collections.Generic.IList<string> values)
    {
      // The values are adapted with ToIListContract so the list can cross the boundary, and the
      // property array goes through the array adapter.
      _contract.SetProperties(ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract<System.String>(values));
      return;
    }
   
    public void UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] properties, System.Collections.Generic.IList<string> values)
    {
      // UpdateProperties converts its arguments in the same way as SetProperties and hands them to
      // the contract's UpdateProperties.
      _contract.UpdateProperties(ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract<System.String>(values));
      return;
    }
   

    /// <summary>
    /// This lets IFileReferenceServiceAddInAdapter hand back the original contract when this
    /// adapter is passed the other way.
    /// </summary>
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService GetSourceContract()
    {
      return _contract;
    }
  }
}
