using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
	/// <summary>
	/// Success and Exception are separate fields, so both must be checked. In
	/// default(FilePropertyDefinitionResult), Success is false and Exception is null.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct FilePropertyDefinitionResult
	{
		private FileProperty _filePropertyDefinition;

		private bool _success;

		private Exception _exception;

		public FilePropertyDefinitionResult(FileProperty filePropertyDefinition, bool success, Exception exception)
		{
			this._filePropertyDefinition = filePropertyDefinition;
			this._success = success;
			this._exception = exception;
		}

		public bool Success
		{
			get
			{
				return this._success;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}

		public FileProperty FilePropertyDefinition
		{
			get
			{
				return this._filePropertyDefinition;
			}
		}
	}
}
