using System.CodeDom.Compiler;
using System;
using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References
{
	/// <summary>
	/// Class to contain FileReference data.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct FileReference
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private string _refId;

		/// <summary>
		/// Private property.
		/// </summary>
		private string _path;


		/// <summary>
		/// Private property.
		/// </summary>
		private string _storedPath;

		/// <summary>
		/// Private property.
		/// </summary>
		private UpdateSupport _updateSupportType;

		/// <summary>
		/// Private property.
		/// </summary>
		private IDictionary<string, string> _metadata;

		/// <summary>
		/// Constructor for the FileReference class.
		/// </summary>
		/// <param name="refId"></param>
		/// <param name="path"></param>
		/// <param name="storedPath"></param>
		/// <param name="updateSupportType"></param>
		/// <param name="metadata"></param>
		public FileReference( string refId, string path, string storedPath, UpdateSupport updateSupportType, IDictionary<string, string> metadata = null )
		{
			_refId = refId;

			_path = path;

			_storedPath = storedPath;

			_updateSupportType = updateSupportType;

			_metadata = metadata;
		}

		/// <summary>
		/// Gets the RefId value.
		/// </summary>
		/// <returns></returns>
		public string RefId
		{
			get
			{
				return _refId;
			}
		}

		/// <summary>
		/// Gets the Path value.
		/// </summary>
		/// <returns></returns>
		public string Path
		{
			get
			{
				return _path;
			}
		}

		/// <summary>
		/// Gets the StoredPath value.
		/// </summary>
		/// <returns></returns>
		public string StoredPath
		{
			get
			{
				return _storedPath;
			}
		}

		/// <summary>
		/// Gets the Metadata value.
		/// </summary>
		/// <returns></returns>
		public IDictionary<string, string> Metadata
		{
			get
			{
				return _metadata;
			}
		}

		/// <summary>
		/// Gets the UpdateSupportType value.
		/// </summary>
		/// <returns></returns>
		public UpdateSupport UpdateSupportType
		{
			get
			{
				return _updateSupportType;
			}
			set
			{
				_updateSupportType = value;
			}
		}
	}
}
