using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
	/// <summary>
	/// Class to contain data returned from GetProperty & GetProperties.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct GetFilePropertiesResult
	{
		/// <summary>
		/// Private property.
		/// </summary>
    	private FileProperty[] _fileProperties;

		/// <summary>
		/// Private property.
		/// </summary>
		private ProviderPropertyResult[] _resultProperties;

		/// <summary>
		/// Private property.
		/// </summary>
		private ProcessedStatus _processedStatus;

		/// <summary>
		/// Private property.
		/// </summary>
		private Exception _exception;

		/// <summary>
		/// Constructor for the GetFilePropertiesResult class.
		/// </summary>
		/// <param name="fileProperties"></param>
		/// <param name="resultProperties"></param>
		/// <param name="processedStatus"></param>
		/// <param name="exception"></param>
		public GetFilePropertiesResult(FileProperty[] fileProperties, ProviderPropertyResult[] resultProperties, ProcessedStatus processedStatus, Exception exception)
		{
			_fileProperties = fileProperties;

			_resultProperties = resultProperties;

			_processedStatus = processedStatus;

			_exception = exception;

		}

		/// <summary>
		/// Gets the ResultProperties value.
		/// </summary>
		/// <returns></returns>
		public ProviderPropertyResult[] ResultProperties
		{
			get
			{
				return _resultProperties;
			}
		}

		/// <summary>
		/// Gets the FileProperties value.
		/// </summary>
		/// <returns></returns>
		public FileProperty[] FileProperties
		{
			get
			{
				return _fileProperties;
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
