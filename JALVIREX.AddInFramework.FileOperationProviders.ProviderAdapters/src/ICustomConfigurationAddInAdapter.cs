using JALVIREX.AddInFramework.Common;
using System;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using System.Runtime.Remoting;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ICustomConfigurationAddInAdapter
    {
        internal static view.ICustomConfiguration ContractToViewAdapter(cnt.ICustomConfiguration contract)
        {
            if ((object.ReferenceEquals(contract, null) == true))
            {
                return null;
            }
            if (((RemotingServices.IsObjectOutOfAppDomain(contract) == false)
                        && object.ReferenceEquals(contract.GetType(), typeof(ICustomConfigurationViewToContractAddInAdapter))))
            {
                return ((ICustomConfigurationViewToContractAddInAdapter)(contract)).GetSourceView();
            }
            else
            {
                return new ICustomConfigurationContractToViewAddInAdapter(contract);
            }
        }

        internal static cnt.ICustomConfiguration ViewToContractAdapter(view.ICustomConfiguration view)
        {
            if ((object.ReferenceEquals(view, null) == true))
            {
                return null;
            }
            if (object.ReferenceEquals(view.GetType(), typeof(ICustomConfigurationContractToViewAddInAdapter)))
            {
                return ((ICustomConfigurationContractToViewAddInAdapter)(view)).GetSourceContract();
            }
            else
            {
                return new ICustomConfigurationViewToContractAddInAdapter(view);
            }
        }
    }

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ICustomConfigurationContractToViewAddInAdapter : view.ICustomConfiguration
    {
        private cnt.ICustomConfiguration _contract;
        private ContractHandle _handle;

        public ICustomConfigurationContractToViewAddInAdapter(cnt.ICustomConfiguration contract)
        {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }

        public string ProviderCustomConfigurationFilePath
        {
            get
            {
                return this._contract.ProviderCustomConfigurationFilePath;
            }
        }

        internal cnt.ICustomConfiguration GetSourceContract()
        {
            return this._contract;
        }
    }

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    [AddInAdapter()]
    public class ICustomConfigurationViewToContractAddInAdapter : ContractBase, cnt.ICustomConfiguration
    {
        private view.ICustomConfiguration _view;

        public ICustomConfigurationViewToContractAddInAdapter(view.ICustomConfiguration view)
        {
            this._view = view;
        }

        public string ProviderCustomConfigurationFilePath
        {
            get
            {
                try
                {
                    return this._view.ProviderCustomConfigurationFilePath;
                }
                catch (Exception ex)
                {
                    throw new PipelineException("Pipeline Exception", ex);
                }
            }
        }

        internal view.ICustomConfiguration GetSourceView()
        {
            return this._view;
        }
    }
}
