namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.AddIn;


    using System.AddIn.Pipeline;

    [HostAdapter]
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileServiceConfigurationContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileServiceConfiguration
    {
        JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration _contract;
        System.AddIn.Pipeline.ContractHandle _handle;
        static IFileServiceConfigurationContractToViewHostAdapter() 
        {
        }

        public IFileServiceConfigurationContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle((System.AddIn.Contract.IContract) contract);
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg Enabled
        {
            get
            {
                return EnabledStatusCfgHostAdapter.ContractToViewAdapter(this._contract.Enabled);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg CacheEnabled
        {
            get
            {
                return BoolCfgHostAdapter.ContractToViewAdapter(this._contract.CacheEnabled);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg ThreadSafe
        {
            get
            {
                return BoolCfgHostAdapter.ContractToViewAdapter(this._contract.ThreadSafe);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg SupportedExtensions
        {
            get
            {
                return StringsCfgHostAdapter.ContractToViewAdapter(this._contract.SupportedExtensions);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg UnsupportedExtensions
        {
            get
            {
                return StringsCfgHostAdapter.ContractToViewAdapter(this._contract.UnsupportedExtensions);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg Priority
        {
            get
            {
                return IntegerCfgHostAdapter.ContractToViewAdapter(this._contract.Priority);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] Properties()
        {
            return ProviderPropertyArrayHostAdapter.ContractToViewAdapter(this._contract.Properties());
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration GetSourceContract()
        {
            return this._contract;
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileServiceConfigurationHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileServiceConfiguration ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(IFileServiceConfigurationViewToContractHostAdapter))))
            {
                return ((IFileServiceConfigurationViewToContractHostAdapter)contract).GetSourceView();
            }
            return new IFileServiceConfigurationContractToViewHostAdapter(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileServiceConfiguration view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IFileServiceConfigurationContractToViewHostAdapter)))
            {
                return ((IFileServiceConfigurationContractToViewHostAdapter)view).GetSourceContract();
            }
            return new IFileServiceConfigurationViewToContractHostAdapter(view);
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileServiceConfigurationViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration
    {
        JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileServiceConfiguration _view;

        public IFileServiceConfigurationViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileServiceConfiguration view)
        {
            _view = view;
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg Enabled
        {
            get
            {
                return EnabledStatusCfgHostAdapter.ViewToContractAdapter(this._view.Enabled);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg CacheEnabled
        {
            get
            {
                return BoolCfgHostAdapter.ViewToContractAdapter(this._view.CacheEnabled);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ThreadSafe
        {
            get
            {
                return BoolCfgHostAdapter.ViewToContractAdapter(this._view.ThreadSafe);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg SupportedExtensions
        {
            get
            {
                return StringsCfgHostAdapter.ViewToContractAdapter(this._view.SupportedExtensions);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg UnsupportedExtensions
        {
            get
            {
                return StringsCfgHostAdapter.ViewToContractAdapter(this._view.UnsupportedExtensions);
            }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg Priority
        {
            get
            {
                return IntegerCfgHostAdapter.ViewToContractAdapter(this._view.Priority);
            }
        }

        public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] Properties()
        {
            return ProviderPropertyArrayHostAdapter.ViewToContractAdapter(this._view.Properties());
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileServiceConfiguration GetSourceView()
        {
            return this._view;
        }
    }
}
