using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References
{
	/// <summary>
	/// Class to contain data returned from UpdateReferences.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct UpdateReferencesResult
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private UpdatedFileReference[] _updatedReferences;

		/// <summary>
		/// Private property.
		/// </summary>
		private ProviderPropertyResult[] _resultProperties;

		/// <summary>
		/// Private property.
		/// </summary>
		private Exception _exception;

		/// <summary>
		/// Constructor for the UpdateReferencesResult class.
		/// </summary>
		/// <param name="updatedReferences"></param>
		/// <param name="resultProperties"></param>
		/// <param name="exception"></param>
		public UpdateReferencesResult( UpdatedFileReference[] updatedReferences, ProviderPropertyResult[] resultProperties,
			Exception exception )
		{
			_updatedReferences = updatedReferences;

			_resultProperties = resultProperties;

			_exception = exception;
		}

		/// <summary>
		/// Gets the UpdatedReferences value.
		/// </summary>
		/// <returns></returns>
		public UpdatedFileReference[] UpdatedReferences
		{
			get
			{
				return _updatedReferences;
			}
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
