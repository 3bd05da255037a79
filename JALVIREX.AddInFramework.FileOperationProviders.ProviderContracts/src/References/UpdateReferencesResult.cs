/*
 * Holds the outcome of a reference update as an immutable value. The constructor stores the
 * updated references, the result properties and an exception, and the getters return them as
 * given.
 */
using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References
{
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct UpdateReferencesResult
	{
		private UpdatedFileReference[] _updatedReferences;

		private ProviderPropertyResult[] _resultProperties;

		private Exception _exception;

		public UpdateReferencesResult(UpdatedFileReference[] updatedReferences, ProviderPropertyResult[] resultProperties, Exception exception)
		{
			this._updatedReferences = updatedReferences;
			this._resultProperties = resultProperties;
			this._exception = exception;
		}

		/// <summary>
		/// Returns the stored array itself, so changing its elements shows through every copy of
		/// this struct.
		/// </summary>
		public UpdatedFileReference[] UpdatedReferences
		{
			get
			{
				return this._updatedReferences;
			}
		}

		public ProviderPropertyResult[] ResultProperties
		{
			get
			{
				return this._resultProperties;
			}
		}

		/// <summary>
		/// No check ties this to the arrays; both can be set at once.
		/// </summary>
		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}

	}
}
