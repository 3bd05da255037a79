using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
	/// <summary>
	/// Class to contain data returned from GetProperty & GetProperties.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct FilePropertyDefinitionResult
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private FileProperty _filePropertyDefinition;

		/// <summary>
		/// Private property.
		/// </summary>
		private bool _success;

		/// <summary>
		/// Private property.
		/// </summary>
		private Exception _exception;

		/// <summary>
		/// Constructor for the FilePropertyDefinitionResult class.
		/// </summary>
		/// <param name="filePropertyDefinition"></param>
		/// <param name="success"></param>
		/// <param name="exception"></param>
		public FilePropertyDefinitionResult( FileProperty filePropertyDefinition, bool success, Exception exception )
		{
			_filePropertyDefinition = filePropertyDefinition;

			_success = success;

			_exception = exception;

		}

		/// <summary>
		/// Gets the Success value.
		/// </summary>
		/// <returns></returns>
		public bool Success
		{
			get
			{
				return _success;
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

		/// <summary>
		/// Gets the FilePropertyDefinition value.
		/// </summary>
		/// <returns></returns>
		public FileProperty FilePropertyDefinition
		{
			get
			{
				return _filePropertyDefinition;
			}
		}
	}
}
