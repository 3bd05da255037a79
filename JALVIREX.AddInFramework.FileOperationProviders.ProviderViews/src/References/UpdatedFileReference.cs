using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References
{
	/// <summary>
	/// Class to contain UpdatedFileReference data.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct UpdatedFileReference
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private FileReference _reference;

		/// <summary>
		/// Private property.
		/// </summary>
		private FileState _status;

		/// <summary>
		/// Private property.
		/// </summary>
		private string _description;

		/// <summary>
		/// Private property.
		/// </summary>
		private Exception _exception;

		/// <summary>
		/// Constructor for the UpdatedFileReference class.
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="status"></param>
		/// <param name="description"></param>
		/// <param name="exception"></param>
		public UpdatedFileReference( FileReference reference, FileState status, string description = null, Exception exception = null )
		{
			_reference = reference;

			_status = status;

			_description = description;

			_exception = exception;
		}

		/// <summary>
		/// Gets the Reference value.
		/// </summary>
		/// <returns></returns>
		public FileReference Reference
		{
			get
			{
				return _reference;
			}
		}

		/// <summary>
		/// Gets the Status value.
		/// </summary>
		/// <returns></returns>
		public FileState Status
		{
			get
			{
				return _status;
			}
		}

		/// <summary>
		/// Gets the Description value.
		/// </summary>
		/// <returns></returns>
		public string Description
		{
			get
			{
				return _description;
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
