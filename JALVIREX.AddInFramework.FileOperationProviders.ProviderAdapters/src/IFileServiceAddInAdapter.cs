using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using System.Runtime.Remoting;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class IFileServiceAddInAdapter
{
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileService ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService contract)
    {
        if ((contract == null))
        {
            return null;
        }
        else if ((RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                    && (contract.GetType().Equals(typeof(IFileServiceViewToContractAddInAdapter)) == true))
        {
            return ((IFileServiceViewToContractAddInAdapter)(contract)).GetSourceView();
        }
        else
        {
            return new IFileServiceContractToViewAddInAdapter(contract);
        }
    }
    
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileService view)
    {
        if ((view == null))
        {
            return null;
        }
        else if (view.GetType().Equals(typeof(IFileServiceContractToViewAddInAdapter)) == true)
        {
            return ((IFileServiceContractToViewAddInAdapter)(view)).GetSourceContract();
        }
        else
        {
            return new IFileServiceViewToContractAddInAdapter(view);
        }
    }
}

}
