/*
 * Describes one reference after an update as an immutable value. The constructor stores the
 * reference, its state, a description and an exception, and the getters hand each back unchanged.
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
	public struct UpdatedFileReference
	{
		private FileReference _reference;
		private FileState _status;
		private string _description;

		private Exception _exception;

		public UpdatedFileReference(FileReference reference, FileState status, string description, Exception exception)
		{
			this._reference = reference;
			this._status = status;
			this._description = description;
			this._exception = exception;
		}

		public FileReference Reference
		{
			get
			{
				return this._reference;
			}
		}

		/// <summary>
		/// For a default instance this is the default of FileState.
		/// </summary>
		public FileState Status
		{
			get
			{
				return this._status;
			}
		}

		/// <summary>
		/// This may be null, because the constructor stores it without any check.
		/// </summary>
		public string Description
		{
			get
			{
				return this._description;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}



	}
}
