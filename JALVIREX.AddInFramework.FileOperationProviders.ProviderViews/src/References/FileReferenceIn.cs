using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References
{
	/// <summary>
	/// Input class to be used when a reference needs to be updated.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct FileReferenceIn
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
		private Guid? _providerId;

		/// <summary>
		/// Constructor for the FileReferenceIn class.
		/// </summary>
		/// <param name="refId"></param>
		/// <param name="path"></param>
		/// <param name="providerId"></param>
		public FileReferenceIn( string refId, string path, Guid? providerId )
		{
			_refId = refId;

			_path = path;

			_providerId = providerId;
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
		/// Gets the ProviderId value.
		/// </summary>
		/// <returns></returns>
		public Guid? ProviderId
		{
			get
			{
				return _providerId;
			}
		}
	}
}
