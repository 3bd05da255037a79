using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using System.Runtime.Remoting;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class IInitializationContextAddInAdapter
{
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IInitializationContext ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext contract)
    {
        if ((contract == null))
        {
            return null;
        }
        else if ((RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                    && (contract.GetType().Equals(typeof(IInitializationContextViewToContractAddInAdapter)) == true))
        {
            return ((IInitializationContextViewToContractAddInAdapter)(contract)).GetSourceView();
        }
        else
        {
            return new IInitializationContextContractToViewAddInAdapter(contract);
        }
    }
    
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IInitializationContext view)
    {
        if ((view == null))
        {
            return null;
        }
        else if (view.GetType().Equals(typeof(IInitializationContextContractToViewAddInAdapter)) == true)
        {
            return ((IInitializationContextContractToViewAddInAdapter)(view)).GetSourceContract();
        }
        else
        {
            return new IInitializationContextViewToContractAddInAdapter(view);
        }
    }
}

}
