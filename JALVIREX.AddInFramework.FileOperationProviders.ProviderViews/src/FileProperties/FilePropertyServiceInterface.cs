using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
	/// <summary>
	/// Configuration for the <see cref="IFilePropertyService"/> 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public interface IFilePropertyServiceConfiguration
	{
		BoolCfg SupportCustomConfiguration
		{
			get;
		}

		EnabledStatusCfg Enabled
		{
			get;
		}

		BoolCfg CacheEnabled
		{
			get;
		}

		BoolCfg ThreadSafe
		{
			get;
		}

		StringsCfg SupportedExtensions
		{
			get;
		}

		StringsCfg UnsupportedExtensions
		{
			get;
		}

		IntegerCfg Priority
		{
			get;
		}

		/// <summary>
		/// Access to the properties on this service
		/// </summary>
		ProviderProperty[] Properties();
	}

	/// <summary>
	/// File property service for a file operation provider - see section on Vault services
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public interface IFilePropertyService
	{
		/// <summary>
		/// Get the custom configuration for the provider - see section on UI extensions
		/// </summary>
		IFilePropertyServiceCustomConfiguration GetCustomConfiguration();

		void UpdateCustomConfiguration(IFilePropertyServiceCustomConfiguration customConfig);

		FilePropertyDefinitionResult GetFilePropertyDefinition(string propId, string propSetId, DataTypeEnum dataType);

		FilePropertyDefinitionResult CreateCustomPropertyDefinition(string displayName, DataTypeEnum dataType);

		/// <summary>
		/// If false then getting properties will fail for some unknown reason
		/// </summary>
		bool SupportsUpdate
		{
			get;
		}

		GetFilePropertiesResult GetFileProperties(SourceFile @file, IDictionary<string, string> properties);

		UpdateFilePropertiesResult UpdateFileProperties(SourceFile @file, FilePropertyIn[] fileProperties, IDictionary<string, string> properties);

		void Initialize(IFilePropertyServiceCustomConfiguration customConfig);

		void SetProperties(ProviderProperty[] properties, IList<string> values);

		void UpdateProperties(ProviderProperty[] properties, IList<string> values);
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public interface IFilePropertyServiceCustomConfiguration
	{
		BlockPropertyCfg BlockPropertyConfiguration
		{
			get;
			set;
		}

		string ProviderCustomConfigurationFilePath
		{
			get;
		}
	}
}
