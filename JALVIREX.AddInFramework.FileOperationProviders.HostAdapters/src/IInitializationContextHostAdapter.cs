namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.AddIn;


    using System.AddIn.Pipeline;

    [HostAdapter]
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IInitializationContextContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.IInitializationContext
    {
        JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext _contract;
        System.AddIn.Pipeline.ContractHandle _handle;
        static IInitializationContextContractToViewHostAdapter() 
        {
        }

        public IInitializationContextContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle((System.AddIn.Contract.IContract) contract);
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger Logger
        {
            get
            {
                return ILoggerHostAdapter.ContractToViewAdapter(this._contract.Logger);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration CustomConfiguration
        {
            get
            {
                return ICustomConfigurationHostAdapter.ContractToViewAdapter(this._contract.CustomConfiguration);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService ConfigurationService
        {
            get
            {
                return IConfigurationServiceHostAdapter.ContractToViewAdapter(this._contract.ConfigurationService);
            }
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext GetSourceContract()
        {
            return this._contract;
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IInitializationContextHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IInitializationContext ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(IInitializationContextViewToContractHostAdapter))))
            {
                return ((IInitializationContextViewToContractHostAdapter)contract).GetSourceView();
            }
            return new IInitializationContextContractToViewHostAdapter(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IInitializationContext view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IInitializationContextContractToViewHostAdapter)))
            {
                return ((IInitializationContextContractToViewHostAdapter)view).GetSourceContract();
            }
            return new IInitializationContextViewToContractHostAdapter(view);
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IInitializationContextViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext
    {
        JALVIREX.AddInFramework.FileOperationProviders.HostViews.IInitializationContext _view;

        public IInitializationContextViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IInitializationContext view)
        {
            _view = view;
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger Logger
        {
            get
            {
                return ILoggerHostAdapter.ViewToContractAdapter(this._view.Logger);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ICustomConfiguration CustomConfiguration
        {
            get
            {
                return ICustomConfigurationHostAdapter.ViewToContractAdapter(this._view.CustomConfiguration);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IConfigurationService ConfigurationService
        {
            get
            {
                return IConfigurationServiceHostAdapter.ViewToContractAdapter(this._view.ConfigurationService);
            }
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.IInitializationContext GetSourceView()
        {
            return this._view;
        }
    }
}
