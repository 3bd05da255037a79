#pragma warning disable 1591

namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System;
    using System.AddIn.Pipeline;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class BoolCfgArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                view[i] = BoolCfgHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contract[i] = BoolCfgHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class BoolCfgHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg(CollectionAdapters.ToIList<bool>(contract.Options), contract.Value, contract.ReadOnly, contract.Default);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg(CollectionAdapters.ToIListContract<bool>(view.Options), view.Value, view.ReadOnly, view.Default);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class EnabledStatusArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                view[i] = EnabledStatusHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contract[i] = EnabledStatusHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class EnabledStatusCfgArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                view[i] = EnabledStatusCfgHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contract[i] = EnabledStatusCfgHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class EnabledStatusCfgHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg(CollectionAdapters.ToIList<JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus, JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus>(contract.Options, new Converter<JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus, JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus>(EnabledStatusHostAdapter.ContractToViewAdapter), new Converter<JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus>(EnabledStatusHostAdapter.ViewToContractAdapter)), EnabledStatusHostAdapter.ContractToViewAdapter(contract.Value), contract.ReadOnly, EnabledStatusHostAdapter.ContractToViewAdapter(contract.Default));
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg(CollectionAdapters.ToIListContract<JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus>(view.Options, new Converter<JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus>(EnabledStatusHostAdapter.ViewToContractAdapter), new Converter<JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus, JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus>(EnabledStatusHostAdapter.ContractToViewAdapter)), EnabledStatusHostAdapter.ViewToContractAdapter(view.Value), view.ReadOnly, EnabledStatusHostAdapter.ViewToContractAdapter(view.Default));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class EnabledStatusHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus contract)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus)(contract));
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus view)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatus)(view));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FileStateArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileState[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileState[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileState[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileState[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                view[i] = FileStateHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileState[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileState[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileState[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileState[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contract[i] = FileStateHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FileStateHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileState ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileState contract)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileState)(contract));
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileState ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileState view)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileState)(view));
        }
    }
    
    [System.AddIn.Pipeline.HostAdapterAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IConfigurationServiceContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IConfigurationService _contract;
        
        private ContractHandle _handle;
        
        static IConfigurationServiceContractToViewHostAdapter()
        {
        }
        
        public IConfigurationServiceContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IConfigurationService contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(System.Guid providerId)
        {
            return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.IFileReferenceServiceConfigurationHostAdapter.ContractToViewAdapter(_contract.GetFileRefServiceConfiguration(providerId));
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IConfigurationService GetSourceContract()
        {
            return _contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IConfigurationServiceHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IConfigurationService contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(IConfigurationServiceViewToContractHostAdapter))))
            {
                return ((IConfigurationServiceViewToContractHostAdapter)(contract)).GetSourceView();
            }
            return new IConfigurationServiceContractToViewHostAdapter(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IConfigurationService ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IConfigurationServiceContractToViewHostAdapter)))
            {
                return ((IConfigurationServiceContractToViewHostAdapter)(view)).GetSourceContract();
            }
            return new IConfigurationServiceViewToContractHostAdapter(view);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IConfigurationServiceViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IConfigurationService
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService _view;
        
        public IConfigurationServiceViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService view)
        {
            _view = view;
        }
        
        public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(System.Guid providerId)
        {
            return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.IFileReferenceServiceConfigurationHostAdapter.ViewToContractAdapter(_view.GetFileRefServiceConfiguration(providerId));
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService GetSourceView()
        {
            return _view;
        }
    }
    
    [System.AddIn.Pipeline.HostAdapterAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ICustomConfigurationContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ICustomConfiguration _contract;
        
        private ContractHandle _handle;
        
        static ICustomConfigurationContractToViewHostAdapter()
        {
        }
        
        public ICustomConfigurationContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ICustomConfiguration contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }
        
        public string ProviderCustomConfigurationFilePath
        {
            get
            {
                return _contract.ProviderCustomConfigurationFilePath;
            }
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ICustomConfiguration GetSourceContract()
        {
            return _contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ICustomConfigurationHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ICustomConfiguration contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(ICustomConfigurationViewToContractHostAdapter))))
            {
                return ((ICustomConfigurationViewToContractHostAdapter)(contract)).GetSourceView();
            }
            return new ICustomConfigurationContractToViewHostAdapter(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ICustomConfiguration ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(ICustomConfigurationContractToViewHostAdapter)))
            {
                return ((ICustomConfigurationContractToViewHostAdapter)(view)).GetSourceContract();
            }
            return new ICustomConfigurationViewToContractHostAdapter(view);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ICustomConfigurationViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ICustomConfiguration
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration _view;
        
        public ICustomConfigurationViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration view)
        {
            _view = view;
        }

        public string ProviderCustomConfigurationFilePath
        {
            get
            {
                return _view.ProviderCustomConfigurationFilePath;
            }
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration GetSourceView()
        {
            return _view;
        }
    }
    
    [System.AddIn.Pipeline.HostAdapterAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileOperationProviderConfigurationContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProviderConfiguration
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProviderConfiguration _contract;
        
        private ContractHandle _handle;
        
        static IFileOperationProviderConfigurationContractToViewHostAdapter()
        {
        }
        
        public IFileOperationProviderConfigurationContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProviderConfiguration contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }
        
        public System.Guid UniqueId
        {
            get
            {
                return _contract.UniqueId;
            }
        }
        
        public string DisplayName
        {
            get
            {
                return _contract.DisplayName;
            }
        }
        
        public byte[] Icon
        {
            get
            {
                return _contract.Icon;
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg Enabled
        {
            get
            {
                return EnabledStatusCfgHostAdapter.ContractToViewAdapter(_contract.Enabled);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg Instances
        {
            get
            {
                return IntegerCfgHostAdapter.ContractToViewAdapter(_contract.Instances);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesTypeCfg Processes
        {
            get
            {
                return ProcessesTypeCfgHostAdapter.ContractToViewAdapter(_contract.Processes);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg LoadOnDemand
        {
            get
            {
                return BoolCfgHostAdapter.ContractToViewAdapter(_contract.LoadOnDemand);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg UnloadAfterMinutesOfInactivity
        {
            get
            {
                return IntegerCfgHostAdapter.ContractToViewAdapter(_contract.UnloadAfterMinutesOfInactivity);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg ShowAboutInfo
        {
            get
            {
                return BoolCfgHostAdapter.ContractToViewAdapter(_contract.ShowAboutInfo);
            }
        }
        
        public string Version
        {
            get
            {
                return _contract.Version;
            }
        }
        
        public byte[] BrandLogo
        {
            get
            {
                return _contract.BrandLogo;
            }
        }
        
        public string ReleaseInfo
        {
            get
            {
                return _contract.ReleaseInfo;
            }
        }
        
        public string Copyright
        {
            get
            {
                return _contract.Copyright;
            }
        }
        
        public string LicenseInfoSource
        {
            get
            {
                return _contract.LicenseInfoSource;
            }
        }
        
        public string Credits
        {
            get
            {
                return _contract.Credits;
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.IFileReferenceServiceConfigurationHostAdapter.ContractToViewAdapter(_contract.FileReferenceServiceConfiguration);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceConfigurationHostAdapter.ContractToViewAdapter(_contract.FilePropertyServiceConfiguration);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] Properties()
        {
            return ProviderPropertyArrayHostAdapter.ContractToViewAdapter(_contract.Properties());
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProviderConfiguration GetSourceContract()
        {
            return _contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileOperationProviderConfigurationHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProviderConfiguration ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProviderConfiguration contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(IFileOperationProviderConfigurationViewToContractHostAdapter))))
            {
                return ((IFileOperationProviderConfigurationViewToContractHostAdapter)(contract)).GetSourceView();
            }
            return new IFileOperationProviderConfigurationContractToViewHostAdapter(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProviderConfiguration ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProviderConfiguration view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IFileOperationProviderConfigurationContractToViewHostAdapter)))
            {
                return ((IFileOperationProviderConfigurationContractToViewHostAdapter)(view)).GetSourceContract();
            }
            return new IFileOperationProviderConfigurationViewToContractHostAdapter(view);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileOperationProviderConfigurationViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProviderConfiguration
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProviderConfiguration _view;
        
        public IFileOperationProviderConfigurationViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProviderConfiguration view)
        {
            _view = view;
        }
        
        public System.Guid UniqueId
        {
            get
            {
                return _view.UniqueId;
            }
        }
        
        public string DisplayName
        {
            get
            {
                return _view.DisplayName;
            }
        }
        
        public byte[] Icon
        {
            get
            {
                return _view.Icon;
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg Enabled
        {
            get
            {
                return EnabledStatusCfgHostAdapter.ViewToContractAdapter(_view.Enabled);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg Instances
        {
            get
            {
                return IntegerCfgHostAdapter.ViewToContractAdapter(_view.Instances);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg Processes
        {
            get
            {
                return ProcessesTypeCfgHostAdapter.ViewToContractAdapter(_view.Processes);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg LoadOnDemand
        {
            get
            {
                return BoolCfgHostAdapter.ViewToContractAdapter(_view.LoadOnDemand);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg UnloadAfterMinutesOfInactivity
        {
            get
            {
                return IntegerCfgHostAdapter.ViewToContractAdapter(_view.UnloadAfterMinutesOfInactivity);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ShowAboutInfo
        {
            get
            {
                return BoolCfgHostAdapter.ViewToContractAdapter(_view.ShowAboutInfo);
            }
        }
        
        public string Version
        {
            get
            {
                return _view.Version;
            }
        }
        
        public byte[] BrandLogo
        {
            get
            {
                return _view.BrandLogo;
            }
        }
        
        public string ReleaseInfo
        {
            get
            {
                return _view.ReleaseInfo;
            }
        }
        
        public string Copyright
        {
            get
            {
                return _view.Copyright;
            }
        }
        
        public string LicenseInfoSource
        {
            get
            {
                return _view.LicenseInfoSource;
            }
        }
        
        public string Credits
        {
            get
            {
                return _view.Credits;
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.IFileReferenceServiceConfigurationHostAdapter.ViewToContractAdapter(_view.FileReferenceServiceConfiguration);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceConfigurationHostAdapter.ViewToContractAdapter(_view.FilePropertyServiceConfiguration);
            }
        }
        
        public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] Properties()
        {
            return ProviderPropertyArrayHostAdapter.ViewToContractAdapter(_view.Properties());
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProviderConfiguration GetSourceView()
        {
            return _view;
        }
    }
    
    [System.AddIn.Pipeline.HostAdapterAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileOperationProviderContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProvider
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider _contract;
        
        private ContractHandle _handle;
        
        static IFileOperationProviderContractToViewHostAdapter()
        {
        }
        
        public IFileOperationProviderContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceService FileReferenceService
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.IFileReferenceServiceHostAdapter.ContractToViewAdapter(_contract.FileReferenceService);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.IFilePropertyService FilePropertyService
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceHostAdapter.ContractToViewAdapter(_contract.FilePropertyService);
            }
        }
        
        public void Initialize(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IInitializationContext initContext)
        {
            _contract.Initialize(IInitializationContextHostAdapter.ViewToContractAdapter(initContext));
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider GetSourceContract()
        {
            return _contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileOperationProviderHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProvider ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(IFileOperationProviderViewToContractHostAdapter))))
            {
                return ((IFileOperationProviderViewToContractHostAdapter)(contract)).GetSourceView();
            }
            return new IFileOperationProviderContractToViewHostAdapter(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileOperationProvider view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IFileOperationProviderContractToViewHostAdapter)))
            {
                return ((IFileOperationProviderContractToViewHostAdapter)(view)).GetSourceContract();
            }
            return new IFileOperationProviderViewToContractHostAdapter(view);
        }
    }
}

#pragma warning restore 1591
