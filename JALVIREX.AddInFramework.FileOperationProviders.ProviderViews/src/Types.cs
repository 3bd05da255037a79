using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
	/// <summary>
	/// Properties for an <see cref="IFileOperationProviderConfiguration"/>
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	[AddInBase()]
	public interface IFileOperationProviderConfiguration
	{
		/// <summary>
		/// The UniqueId for the <see cref="IFileOperationProvider"/>
		/// </summary>
		System.Guid UniqueId
		{
			get;
		}

		/// <summary>
		/// The display name for the <see cref="IFileOperationProvider"/>
		/// </summary>
		string DisplayName
		{
			get;
		}

		/// <summary>
		/// The icon for the <see cref="IFileOperationProvider"/>
		/// </summary>
		byte[] Icon
		{
			get;
		}

		/// <summary>
		/// The <see cref="IFileOperationProvider"/> can be disabled based on configured status
		/// </summary>
		EnabledStatusCfg Enabled
		{
			get;
		}

		/// <summary>
		/// The number of provider instances
		/// </summary>
		IntegerCfg Instances
		{
			get;
		}

		/// <summary>
		/// The providers can cache provider data for efficiency if needed
		/// </summary>
		ProcessesTypeCfg Processes
		{
			get;
		}

		/// <summary>
		/// Load the provider on demand
		/// </summary>
		BoolCfg LoadOnDemand
		{
			get;
		}

		/// <summary>
		/// Providers are unloaded after this time period of inactivity
		/// </summary>
		IntegerCfg UnloadAfterMinutesOfInactivity
		{
			get;
		}

		/// <summary>
		/// Show the about info for the providers
		/// </summary>
		BoolCfg ShowAboutInfo
		{
			get;
		}

		/// <summary>
		/// The version of the provider
		/// </summary>
		string Version
		{
			get;
		}

		/// <summary>
		/// The brand logo for the <see cref="IFileOperationProvider"/> - shown in about info
		/// </summary>
		byte[] BrandLogo
		{
			get;
		}

		/// <summary>
		/// The release info for the provider
		/// </summary>
		string ReleaseInfo
		{
			get;
		}

		/// <summary>
		/// The copyright info for the provider
		/// </summary>
		string Copyright
		{
			get;
		}

		/// <summary>
		/// The license info source for the provider - URL
		/// </summary>
		string LicenseInfoSource
		{
			get;
		}

		/// <summary>
		/// The credit info for the provider
		/// </summary>
		string Credits
		{
			get;
		}

		/// <summary>
		/// The <see cref="IFileReferenceServiceConfiguration"/> for the provider
		/// </summary>
		JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
		{
			get;
		}

		/// <summary>
		/// The <see cref="IFilePropertyServiceConfiguration"/> for the provider
		/// </summary>
		JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
		{
			get;
		}

		/// <summary>
		/// Access to the properties on this service
		/// </summary>
		ProviderProperty[] Properties();
	}

	/// <summary>
	/// This is the root interface to the providers
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	[AddInBase()]
	public interface IFileOperationProvider
	{
		/// <summary>
		/// The <see cref="IFileReferenceService"/>
		/// </summary>
		JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService FileReferenceService
		{
			get;
		}

		/// <summary>
		/// The <see cref="IFilePropertyService"/>
		/// </summary>
		JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyService FilePropertyService
		{
			get;
		}

		/// <summary>
		/// Provider instances are initialized after creation
		/// </summary>
		/// <param name="initContext">Context object to initialize the instance with</param>
		void Initialize(IInitializationContext initContext);
	}

	/// <summary>
	/// Common operations of a file service
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	[AddInBase()]
	public interface IFileService
	{
		void SetProperties(ProviderProperty[] properties, IList<string> values);

		void UpdateProperties(ProviderProperty[] properties, IList<string> values);
	}

	/// <summary>
	/// Common configuration of a file service
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	[AddInBase()]
	public interface IFileServiceConfiguration
	{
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
 /// Enumeration of processed state for a source Vault file
 /// </summary>
 [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public enum ProcessedStatus
	{
		/// <summary>
		/// The file is NOT being proceed yet
		/// </summary>
		NotProcessed,

		/// <summary>
		/// The file has been processed with errors
		/// </summary>
		ProcessedWithErrors,

		/// <summary>
		/// The file has been processed
		/// </summary>
		Processed,
		Succeed = Processed,
		Successful = Processed,
		Failed = ProcessedWithErrors,
		Error = ProcessedWithErrors,
		// Not this provider's file: the host's NA, after which it tries the next provider.
		Unprocessed = 3,
		Skip = Unprocessed,
	}

	/// <summary>
	/// The type of processes data is for
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public enum ProcessesType
	{
		/// <summary>
		/// The data is for a single process - wrapper, client, jobprocessor, designexplorer or skyscraper
		/// </summary>
		Single,

		/// <summary>
		/// The data is for a process type - wrapper, client, jobprocessor, designexplorer or skyscraper
		/// </summary>
		PerInstance,
	}

	/// <summary>
	/// Dataitem description type
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public enum PropertyDataType
	{
		/// <summary>
		/// Boolean data item
		/// </summary>
		Bool,

		/// <summary>
		/// Integer data item
		/// </summary>
		Integer,

		/// <summary>
		/// String data item
		/// </summary>
		String,

		/// <summary>
		/// The name providers use for <see cref="Bool"/>.
		/// </summary>
		Boolean = Bool,
	}

	/// <summary>
	/// Defines if a <see cref="IFileOperationProvider"/> supports updating
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public enum UpdateSupport
	{
		/// <summary>
		/// The <see cref="IFilePropertyService"/> does not support updating properties
		/// </summary>
		False,

		/// <summary>
		/// The <see cref="IFilePropertyService"/> supports updating properties
		/// </summary>
		True,
		None = False,
		Full = True,
		SupportSynergyUpdate = True,
	}

	/// <summary>
	/// File usage state for a file reference
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public enum FileState
	{
		/// <summary>
		/// The file was not updated but nothing needed to be changed
		/// </summary>
		NotProcessed,

		/// <summary>
		/// The file usage has been updated
		/// </summary>
		Updated,

		/// <summary>
		/// Update failed
		/// </summary>
		Failed,

		/// <summary>
		/// The file usage did not need any updating
		/// </summary>
		NoUpdateNeeded,
		Success = Updated,
		Ignored = NoUpdateNeeded,
		Unknown = NotProcessed,
		NotImplemented = 4,
		UnchangedEquivalentPath = NoUpdateNeeded,
		Okay = Updated,
		NotOkay = Failed,
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public enum EnabledStatus
	{
		False,

		True,

		Never,
	}

 /// <summary>
 /// A context object for initializing the provider
 /// </summary>
 [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	[AddInBase()]
	public interface IInitializationContext
	{
		/// <summary>
		/// A logging service - this logger will log only when the provider framework 
		/// log level is increased
		/// </summary>
		ILogger Logger
		{
			get;
		}

		/// <summary>
		/// Custom configuration for the provider
		/// </summary>
		ICustomConfiguration CustomConfiguration
		{
			get;	
		}

		IConfigurationService ConfigurationService
		{
			get;
		}
	}

	/// <summary>
	/// A logger service for loggin - 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	[AddInBase()]
	public interface ILogger
	{
		/// <summary>
		/// Returns true is logging is enabled
		/// </summary>
		bool IsEnabled
		{
			get;
		}

		/// <summary>
		/// Message must be logged immediately
		/// </summary>
		void LogMessage(
								 string category,
								 string subCategory,
								 string message,
								 System.Diagnostics.TraceEventType eventType,
								 int priorityId,
								 System.Nullable<System.DateTime> startTimeUtc,
								 System.Collections.Generic.IDictionary<string, object> properties,
								 string memberName,
								 string sourceFilePath,
								 int sourceLineNumber);

		/// <summary>
		/// Logs a message and conditionally allows child messages to be logged
		/// </summary>
		System.Guid LogMessageBegin(
						 string category,
						 string subCategory,
						 string message,
						 System.Diagnostics.TraceEventType eventType,
						 int priorityId,
						 System.Nullable<System.DateTime> startTimeUtc,
						 System.Collections.Generic.IDictionary<string, object> properties,
						 bool allowChildMessages,
						 string memberName,
						 string sourceFilePath,
						 int sourceLineNumber);

		/// <summary>
		/// Logs end of a message
		/// </summary>
		void LogMessageEnd(
						 System.Guid id,
						 string message,
						 System.Nullable<System.Diagnostics.TraceEventType> eventType,
						 System.Nullable<System.DateTime> endTimeUtc,
						 System.Collections.Generic.IDictionary<string, object> properties);
	}

	/// <summary>
	/// Configuration service to provider provider access to its configuration
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	[AddInBase()]
	public interface IConfigurationService
	{
		JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(System.Guid providerId);
	}

	/// <summary>
	/// Custom configuration for a provider
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	[AddInBase()]
	public interface ICustomConfiguration
	{
		string ProviderCustomConfigurationFilePath
		{
			get;
		}

	}
}
