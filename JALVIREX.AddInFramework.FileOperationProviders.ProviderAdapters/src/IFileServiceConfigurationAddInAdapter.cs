using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using System.Runtime.Remoting;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class IFileServiceConfigurationAddInAdapter
{
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileServiceConfiguration ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration contract)
    {
        if ((contract == null))
        {
            return null;
        }
        else if ((RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                    && (contract.GetType().Equals(typeof(IFileServiceConfigurationViewToContractAddInAdapter)) == true))
        {
            return ((IFileServiceConfigurationViewToContractAddInAdapter)(contract)).GetSourceView();
        }
        else
        {
            return new IFileServiceConfigurationContractToViewAddInAdapter(contract);
        }
    }
    
    internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileServiceConfiguration view)
    {
        if ((view == null))
        {
            return null;
        }
        else if (view.GetType().Equals(typeof(IFileServiceConfigurationContractToViewAddInAdapter)) == true)
        {
            return ((IFileServiceConfigurationContractToViewAddInAdapter)(view)).GetSourceContract();
        }
        else
        {
            return new IFileServiceConfigurationViewToContractAddInAdapter(view);
        }
    }
}

}
