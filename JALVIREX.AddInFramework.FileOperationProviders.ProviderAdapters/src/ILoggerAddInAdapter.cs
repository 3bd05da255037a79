using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using System.Runtime.Remoting;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class ILoggerAddInAdapter
{
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ILogger ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger contract)
    {
        if ((contract == null))
        {
            return null;
        }
        else if ((RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                    && (contract.GetType().Equals(typeof(ILoggerViewToContractAddInAdapter)) == true))
        {
            return ((ILoggerViewToContractAddInAdapter)(contract)).GetSourceView();
        }
        else
        {
            return new ILoggerContractToViewAddInAdapter(contract);
        }
    }
    
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ILogger view)
    {
        if ((view == null))
        {
            return null;
        }
        else if (view.GetType().Equals(typeof(ILoggerContractToViewAddInAdapter)) == true)
        {
            return ((ILoggerContractToViewAddInAdapter)(view)).GetSourceContract();
        }
        else
        {
            return new ILoggerViewToContractAddInAdapter(view);
        }
    }
}

}
