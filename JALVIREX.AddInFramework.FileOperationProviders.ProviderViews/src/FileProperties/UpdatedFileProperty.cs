using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
	/// <summary>
	/// Class to contain UpdatedFileProperty data.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct UpdatedFileProperty
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private FileProperty _property;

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
		/// Constructor for the UpdatedFileProperty class.
		/// </summary>
		/// <param name="property"></param>
		/// <param name="status"></param>
		/// <param name="description"></param>
		/// <param name="exception"></param>
		public UpdatedFileProperty( FileProperty property, FileState status, string description, Exception exception )
		{
			_property = property;

			_status = status;

			_description = description;

			_exception = exception;
		}

		/// <summary>
		/// Gets the Property value.
		/// </summary>
		/// <returns></returns>
		public FileProperty Property
		{
			get
			{
				return _property;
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
