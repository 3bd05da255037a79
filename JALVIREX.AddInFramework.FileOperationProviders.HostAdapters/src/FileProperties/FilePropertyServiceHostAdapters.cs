using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.AddInFramework.FileOperationProviders.HostAdapters;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.AddIn;
using System.AddIn.Contract;
using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class FilePropertyInHostAdapter
	{
		public static FilePropertyIn ContractToViewAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn contract )
		{
			return new FilePropertyIn(contract.PropId, contract.PropSetId, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.DataTypeEnumHostAdapter.ContractToViewAdapter(contract.PropertyDataType), contract.Value);
		}
		
		public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn ViewToContractAdapter( FilePropertyIn view )
		{
			return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn(view.PropId, view.PropSetId, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.DataTypeEnumHostAdapter.ViewToContractAdapter(view.PropertyDataType), view.Value);
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class GetFilePropertiesResultArrayHostAdapter
	{
		public static GetFilePropertiesResult[] ContractToViewAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult[] contract )
		{
			if ((contract == null))
			{
				return null;
			}
			GetFilePropertiesResult[] viewCollection = new GetFilePropertiesResult[contract.Length];
			for (int i = 0; (i < contract.Length); i = (i + 1))
			{
				viewCollection[i] = JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.GetFilePropertiesResultHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return viewCollection;
		}
		
		public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult[] ViewToContractAdapter( GetFilePropertiesResult[] view )
		{
			if ((view == null))
			{
				return null;
			}
			JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult[view.Length];
			for (int i = 0; (i < view.Length); i = (i + 1))
			{
				contractCollection[i] = JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.GetFilePropertiesResultHostAdapter.ViewToContractAdapter(view[i]);
			}
			return contractCollection;
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class GetFilePropertiesResultHostAdapter
	{
		public static GetFilePropertiesResult ContractToViewAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult contract )
		{
			return new GetFilePropertiesResult(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyArrayHostAdapter.ContractToViewAdapter(contract.FileProperties), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyResultArrayHostAdapter.ContractToViewAdapter(contract.ResultProperties), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProcessedStatusHostAdapter.ContractToViewAdapter(contract.ProcessedStatus), contract.Exception);
		}
		
		public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult ViewToContractAdapter( GetFilePropertiesResult view )
		{
			return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyArrayHostAdapter.ViewToContractAdapter(view.FileProperties), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyResultArrayHostAdapter.ViewToContractAdapter(view.ResultProperties), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProcessedStatusHostAdapter.ViewToContractAdapter(view.ProcessedStatus), view.Exception);
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceConfigurationContractToViewHostAdapter : IFilePropertyServiceConfiguration
	{
		
		private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration _contract;
		
		private ContractHandle _handle;
		
		public IFilePropertyServiceConfigurationContractToViewHostAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration contract )
		{
			this._contract = contract;
			this._handle = new ContractHandle(contract);
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg SupportCustomConfiguration
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.BoolCfgHostAdapter.ContractToViewAdapter(this._contract.SupportCustomConfiguration);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg Enabled
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.EnabledStatusCfgHostAdapter.ContractToViewAdapter(this._contract.Enabled);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg CacheEnabled
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.BoolCfgHostAdapter.ContractToViewAdapter(this._contract.CacheEnabled);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg ThreadSafe
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.BoolCfgHostAdapter.ContractToViewAdapter(this._contract.ThreadSafe);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg SupportedExtensions
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.StringsCfgHostAdapter.ContractToViewAdapter(this._contract.SupportedExtensions);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg UnsupportedExtensions
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.StringsCfgHostAdapter.ContractToViewAdapter(this._contract.UnsupportedExtensions);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg Priority
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.IntegerCfgHostAdapter.ContractToViewAdapter(this._contract.Priority);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] Properties()
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ContractToViewAdapter(this._contract.Properties());
		}
		
		internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration GetSourceContract()
		{
			return _contract;
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceConfigurationHostAdapter
	{
		
		internal static IFilePropertyServiceConfiguration ContractToViewAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration contract )
		{
			if ((contract == null))
			{
				return null;
			}
			else
			{
				if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
							&& contract.GetType().Equals(typeof(IFilePropertyServiceConfigurationViewToContractHostAdapter))))
				{
					return ((IFilePropertyServiceConfigurationViewToContractHostAdapter)(contract)).GetSourceView();
				}
				else
				{
					return new IFilePropertyServiceConfigurationContractToViewHostAdapter(contract);
				}
			}
		}
		
		internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration ViewToContractAdapter( IFilePropertyServiceConfiguration view )
		{
			if ((view == null))
			{
				return null;
			}
			else
			{
				if (view.GetType().Equals(typeof(IFilePropertyServiceConfigurationContractToViewHostAdapter)))
				{
					return ((IFilePropertyServiceConfigurationContractToViewHostAdapter)(view)).GetSourceContract();
				}
				else
				{
					return new IFilePropertyServiceConfigurationViewToContractHostAdapter(view);
				}
			}
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceConfigurationViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration
	{
		
		private IFilePropertyServiceConfiguration _view;
		
		public IFilePropertyServiceConfigurationViewToContractHostAdapter( IFilePropertyServiceConfiguration view )
		{
			this._view = view;
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg SupportCustomConfiguration
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.BoolCfgHostAdapter.ViewToContractAdapter(this._view.SupportCustomConfiguration);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg Enabled
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.EnabledStatusCfgHostAdapter.ViewToContractAdapter(this._view.Enabled);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg CacheEnabled
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.BoolCfgHostAdapter.ViewToContractAdapter(this._view.CacheEnabled);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ThreadSafe
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.BoolCfgHostAdapter.ViewToContractAdapter(this._view.ThreadSafe);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg SupportedExtensions
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.StringsCfgHostAdapter.ViewToContractAdapter(this._view.SupportedExtensions);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg UnsupportedExtensions
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.StringsCfgHostAdapter.ViewToContractAdapter(this._view.UnsupportedExtensions);
			}
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg Priority
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.IntegerCfgHostAdapter.ViewToContractAdapter(this._view.Priority);
			}
		}
		
		public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] Properties()
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ViewToContractAdapter(this._view.Properties());
		}
		
		internal IFilePropertyServiceConfiguration GetSourceView()
		{
			return _view;
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceContractToViewHostAdapter : IFilePropertyService
	{
		
		private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService _contract;
		
		private ContractHandle _handle;
		
		public IFilePropertyServiceContractToViewHostAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService contract )
		{
			this._contract = contract;
			this._handle = new ContractHandle(contract);
		}
		
		public bool SupportsUpdate
		{
			get
			{
				return this._contract.SupportsUpdate;
			}
		}
		
		public void Initialize( JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceCustomConfiguration customConfig )
		{
			this._contract.Initialize(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceCustomConfigurationHostAdapter.ViewToContractAdapter(customConfig));
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceCustomConfiguration GetCustomConfiguration()
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceCustomConfigurationHostAdapter.ContractToViewAdapter(this._contract.GetCustomConfiguration());
		}
		
		public void UpdateCustomConfiguration( JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceCustomConfiguration customConfig )
		{
			this._contract.UpdateCustomConfiguration(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceCustomConfigurationHostAdapter.ViewToContractAdapter(customConfig));
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.GetFilePropertiesResult GetFileProperties( JALVIREX.AddInFramework.FileOperationProviders.HostViews.SourceFile file, System.Collections.Generic.IDictionary<string, string> properties )
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.GetFilePropertiesResultHostAdapter.ContractToViewAdapter(this._contract.GetFileProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.SourceFileHostAdapter.ViewToContractAdapter(file), properties));
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult UpdateFileProperties( JALVIREX.AddInFramework.FileOperationProviders.HostViews.SourceFile file, JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyIn[] fileProperties, System.Collections.Generic.IDictionary<string, string> properties )
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.UpdateFilePropertiesResultHostAdapter.ContractToViewAdapter(this._contract.UpdateFileProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.SourceFileHostAdapter.ViewToContractAdapter(file), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyInArrayHostAdapter.ViewToContractAdapter(fileProperties), properties));
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult GetFilePropertyDefinition( string propId, string propSetId, JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum dataType )
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyDefinitionResultHostAdapter.ContractToViewAdapter(this._contract.GetFilePropertyDefinition(propId, propSetId, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.DataTypeEnumHostAdapter.ViewToContractAdapter(dataType)));
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FilePropertyDefinitionResult CreateCustomPropertyDefinition( string displayName, JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.DataTypeEnum dataType )
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyDefinitionResultHostAdapter.ContractToViewAdapter(this._contract.CreateCustomPropertyDefinition(displayName, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.DataTypeEnumHostAdapter.ViewToContractAdapter(dataType)));
		}
		
		public void SetProperties( JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] properties, System.Collections.Generic.IList<string> values )
		{
			((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService)(this._contract)).SetProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract(values));
		}
		
		public void UpdateProperties( JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] properties, System.Collections.Generic.IList<string> values )
		{
			((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService)(this._contract)).UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract(values));
		}
		
		internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService GetSourceContract()
		{
			return _contract;
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceCustomConfigurationContractToViewHostAdapter : IFilePropertyServiceCustomConfiguration
	{
		
		private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration _contract;
		
		private ContractHandle _handle;
		
		public IFilePropertyServiceCustomConfigurationContractToViewHostAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration contract )
		{
			this._contract = contract;
			this._handle = new ContractHandle(contract);
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg BlockPropertyConfiguration
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.BlockPropertyCfgHostAdapter.ContractToViewAdapter(this._contract.BlockPropertyConfiguration);
			}
			set
			{
				this._contract.BlockPropertyConfiguration = JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.BlockPropertyCfgHostAdapter.ViewToContractAdapter(value);
			}
		}
		
		public string ProviderCustomConfigurationFilePath
		{
			get
			{
				return this._contract.ProviderCustomConfigurationFilePath;
			}
		}
		
		internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration GetSourceContract()
		{
			return _contract;
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceCustomConfigurationHostAdapter
	{
		
		internal static IFilePropertyServiceCustomConfiguration ContractToViewAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration contract )
		{
			if ((contract == null))
			{
				return null;
			}
			else
			{
				if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
							&& contract.GetType().Equals(typeof(IFilePropertyServiceCustomConfigurationViewToContractHostAdapter))))
				{
					return ((IFilePropertyServiceCustomConfigurationViewToContractHostAdapter)(contract)).GetSourceView();
				}
				else
				{
					return new IFilePropertyServiceCustomConfigurationContractToViewHostAdapter(contract);
				}
			}
		}
		
		internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration ViewToContractAdapter( IFilePropertyServiceCustomConfiguration view )
		{
			if ((view == null))
			{
				return null;
			}
			else
			{
				if (view.GetType().Equals(typeof(IFilePropertyServiceCustomConfigurationContractToViewHostAdapter)))
				{
					return ((IFilePropertyServiceCustomConfigurationContractToViewHostAdapter)(view)).GetSourceContract();
				}
				else
				{
					return new IFilePropertyServiceCustomConfigurationViewToContractHostAdapter(view);
				}
			}
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceCustomConfigurationViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration
	{
		
		private IFilePropertyServiceCustomConfiguration _view;
		
		public IFilePropertyServiceCustomConfigurationViewToContractHostAdapter( IFilePropertyServiceCustomConfiguration view )
		{
			this._view = view;
		}
		
		public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.BlockPropertyCfg BlockPropertyConfiguration
		{
			get
			{
				return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.BlockPropertyCfgHostAdapter.ViewToContractAdapter(this._view.BlockPropertyConfiguration);
			}
			set
			{
				this._view.BlockPropertyConfiguration = JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.BlockPropertyCfgHostAdapter.ContractToViewAdapter(value);
			}
		}
		
		public string ProviderCustomConfigurationFilePath
		{
			get
			{
				return this._view.ProviderCustomConfigurationFilePath;
			}
		}
		
		internal IFilePropertyServiceCustomConfiguration GetSourceView()
		{
			return _view;
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceHostAdapter
	{
		
		internal static IFilePropertyService ContractToViewAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService contract )
		{
			if ((contract == null))
			{
				return null;
			}
			else
			{
				if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
							&& contract.GetType().Equals(typeof(IFilePropertyServiceViewToContractHostAdapter))))
				{
					return ((IFilePropertyServiceViewToContractHostAdapter)(contract)).GetSourceView();
				}
				else
				{
					return new IFilePropertyServiceContractToViewHostAdapter(contract);
				}
			}
		}
		
		internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService ViewToContractAdapter( IFilePropertyService view )
		{
			if ((view == null))
			{
				return null;
			}
			else
			{
				if (view.GetType().Equals(typeof(IFilePropertyServiceContractToViewHostAdapter)))
				{
					return ((IFilePropertyServiceContractToViewHostAdapter)(view)).GetSourceContract();
				}
				else
				{
					return new IFilePropertyServiceViewToContractHostAdapter(view);
				}
			}
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class IFilePropertyServiceViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService
	{
		
		private IFilePropertyService _view;
		
		public IFilePropertyServiceViewToContractHostAdapter( IFilePropertyService view )
		{
			this._view = view;
		}
		
		public bool SupportsUpdate
		{
			get
			{
				return this._view.SupportsUpdate;
			}
		}
		
		public virtual void Initialize( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration customConfig )
		{
			this._view.Initialize(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceCustomConfigurationHostAdapter.ContractToViewAdapter(customConfig));
		}
		
		public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration GetCustomConfiguration()
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceCustomConfigurationHostAdapter.ViewToContractAdapter(this._view.GetCustomConfiguration());
		}
		
		public virtual void UpdateCustomConfiguration( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceCustomConfiguration customConfig )
		{
			this._view.UpdateCustomConfiguration(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.IFilePropertyServiceCustomConfigurationHostAdapter.ContractToViewAdapter(customConfig));
		}
		
		public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.GetFilePropertiesResult GetFileProperties( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.SourceFile file, System.Collections.Generic.IDictionary<string, string> properties )
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.GetFilePropertiesResultHostAdapter.ViewToContractAdapter(this._view.GetFileProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.SourceFileHostAdapter.ContractToViewAdapter(file), properties));
		}
		
		public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult UpdateFileProperties( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.SourceFile file, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn[] fileProperties, System.Collections.Generic.IDictionary<string, string> properties )
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.UpdateFilePropertiesResultHostAdapter.ViewToContractAdapter(this._view.UpdateFileProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.SourceFileHostAdapter.ContractToViewAdapter(file), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyInArrayHostAdapter.ContractToViewAdapter(fileProperties), properties));
		}
		
		public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult GetFilePropertyDefinition( string propId, string propSetId, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum dataType )
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyDefinitionResultHostAdapter.ViewToContractAdapter(this._view.GetFilePropertyDefinition(propId, propSetId, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.DataTypeEnumHostAdapter.ContractToViewAdapter(dataType)));
		}
		
		public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyDefinitionResult CreateCustomPropertyDefinition( string displayName, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum dataType )
		{
			return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyDefinitionResultHostAdapter.ViewToContractAdapter(this._view.CreateCustomPropertyDefinition(displayName, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.DataTypeEnumHostAdapter.ContractToViewAdapter(dataType)));
		}
		
		public virtual void SetProperties( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, System.AddIn.Contract.IListContract<string> values )
		{
			this._view.SetProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList(values));
		}
		
		public virtual void UpdateProperties( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, System.AddIn.Contract.IListContract<string> values )
		{
			this._view.UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList(values));
		}
		
		internal IFilePropertyService GetSourceView()
		{
			return _view;
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class ReadWriteEnumArrayHostAdapter
	{
		public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ReadWriteEnum[] ContractToViewAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ReadWriteEnum[] contract )
		{
			if ((contract == null))
			{
				return null;
			}
			JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ReadWriteEnum[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ReadWriteEnum[contract.Length];
			for (int i = 0; (i < contract.Length); i = (i + 1))
			{
				viewCollection[i] = JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.ReadWriteEnumHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return viewCollection;
		}
		
		public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ReadWriteEnum[] ViewToContractAdapter( JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ReadWriteEnum[] view )
		{
			if ((view == null))
			{
				return null;
			}
			JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ReadWriteEnum[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ReadWriteEnum[view.Length];
			for (int i = 0; (i < view.Length); i = (i + 1))
			{
				contractCollection[i] = JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.ReadWriteEnumHostAdapter.ViewToContractAdapter(view[i]);
			}
			return contractCollection;
		}
	}
	
	[GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public class ReadWriteEnumHostAdapter
	{
		internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ReadWriteEnum ContractToViewAdapter( JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ReadWriteEnum contract )
		{
			return ((JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ReadWriteEnum)(contract));
		}
		
		internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ReadWriteEnum ViewToContractAdapter( JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.ReadWriteEnum view )
		{
			return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ReadWriteEnum)(view));
		}
	}
}
