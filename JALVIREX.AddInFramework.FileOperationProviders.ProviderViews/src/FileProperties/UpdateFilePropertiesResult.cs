using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
	/// <summary>
	/// Class to contain data returned from UpdateProperties.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct UpdateFilePropertiesResult
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private UpdatedFileProperty[] _updatedFileProperties;

		/// <summary>
		/// Private property.
		/// </summary>
		private ProviderPropertyResult[] _providerPropertyResults;

		/// <summary>
		/// Private property.
		/// </summary>
		private ProcessedStatus _processedStatus;

		/// <summary>
		/// Private property.
		/// </summary>
		private Exception _exception;

		/// <summary>
		/// Constructor for the UpdateFilePropertiesResult class.
		/// </summary>
		/// <param name="updatedFileProperties"></param>
		/// <param name="providerPropertyResults"></param>
		/// <param name="processedStatus"></param>
		/// <param name="exception"></param>
		public UpdateFilePropertiesResult( UpdatedFileProperty[] updatedFileProperties, ProviderPropertyResult[] providerPropertyResults, 
			ProcessedStatus processedStatus, Exception exception )
		{
			_updatedFileProperties = updatedFileProperties;

			_providerPropertyResults = providerPropertyResults;

			_processedStatus = processedStatus;

			_exception = exception;

		}

		/// <summary>
		/// Gets the UpdatedFileProperties value.
		/// </summary>
		/// <returns></returns>
		public UpdatedFileProperty[] UpdatedFileProperties
		{
			get
			{
				return _updatedFileProperties;
			}
		}

		/// <summary>
		/// Gets the ProviderPropertyResults value.
		/// </summary>
		/// <returns></returns>
		public ProviderPropertyResult[] ProviderPropertyResults
		{
			get
			{
				return _providerPropertyResults;
			}
		}

		/// <summary>
		/// Gets the ProcessedStatus value.
		/// </summary>
		/// <returns></returns>
		public ProcessedStatus ProcessedStatus
		{
			get
			{
				return _processedStatus;
			}
		}

		/// <summary>
		/// Gets the Exception value.
		/// </summary>
		/// <returns></returns>
		public Exception Exception
		{
			get
			{
				return _exception;
			}
		}
	}
}
