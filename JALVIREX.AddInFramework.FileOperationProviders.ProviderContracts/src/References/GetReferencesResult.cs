/*
 * Carries one reference lookup's outcome as an immutable value. The constructor stores the found
 * references, the result properties, an exception and the cacheable flag, and the getters read
 * them back unchanged.
 */
using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References
{
	/// <summary>
	/// Because the struct is Serializable, its four private fields form the serialized shape, so
	/// renaming or adding a field changes it.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct GetReferencesResult
	{
		private FileReference[] _references;

		private ProviderPropertyResult[] _resultProperties;

		private Exception _exception;

		private bool _isCacheable;

		public GetReferencesResult(FileReference[] references, ProviderPropertyResult[] resultProperties, Exception exception, bool isCacheable)
		{
			this._references = references;
			this._resultProperties = resultProperties;
			this._exception = exception;
			this._isCacheable = isCacheable;
		}

		public ProviderPropertyResult[] ResultProperties
		{
			get
			{
				return this._resultProperties;
			}
		}

		public FileReference[] References
		{
			get
			{
				return this._references;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}

		/// <summary>
		/// A default instance reads false here and null from the other three getters.
		/// </summary>
		public bool IsCacheable
		{
			get
			{
				return this._isCacheable;
			}
		}



	}
}
