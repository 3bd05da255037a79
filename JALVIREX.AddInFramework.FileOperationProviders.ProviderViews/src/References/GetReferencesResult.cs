using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References
{
	/// <summary>
	/// Class to contain data returned from GetReferences.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct GetReferencesResult
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private FileReference[] _references;

		/// <summary>
		/// Private property.
		/// </summary>
		private ProviderPropertyResult[] _resultProperties;

		/// <summary>
		/// Private property.
		/// </summary>
		private Exception _exception;

		/// <summary>
		/// Private property.
		/// </summary>
		private bool _isCacheable;

		/// <summary>
		/// Constructor for the GetReferencesResult class.
		/// </summary>
		/// <param name="references"></param>
		/// <param name="resultProperties"></param>
		/// <param name="exception"></param>
		/// <param name="isCacheable"></param>
		public GetReferencesResult( FileReference[] references, ProviderPropertyResult[] resultProperties, Exception exception,
			bool isCacheable )
		{
			_references = references;

			_resultProperties = resultProperties;

			_exception = exception;

			_isCacheable = isCacheable;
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
		/// Gets the References value.
		/// </summary>
		/// <returns></returns>
		public FileReference[] References
		{
			get
			{
				return _references;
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
		/// Gets the IsCacheable value.
		/// </summary>
		/// <returns></returns>
		public bool IsCacheable
		{
			get
			{
				return _isCacheable;
			}
		}
	}
}
