using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References
{
	/// <summary>
	/// Configuration for the <see cref="IFileReferenceService"/> 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public interface IFileReferenceServiceConfiguration
	{
		StringsCfg FilteredExtensions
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
	/// File attributes service for a file operation provider
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
	public interface IFileReferenceService
	{
		/// <summary>
		/// If false then getting references will fail for some unknown reason
		/// </summary>
		bool SupportsUpdate
		{
			get;
		}

		GetReferencesResult GetReferences(SourceFile @file, IDictionary<string, string> properties);

		UpdateReferencesResult UpdateReferences(SourceFile @file, FileReferenceIn[] references, IDictionary<string, string> properties);

		void SetProperties(ProviderProperty[] properties, IList<string> values);

		void UpdateProperties(ProviderProperty[] properties, IList<string> values);
	}
}
