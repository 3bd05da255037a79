using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References
{
	/// <summary>
	/// This is the input form of a reference for UpdateReferences. ProviderId is nullable, so a
	/// reference may name no provider.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct FileReferenceIn
	{
		private string _refId;

		private string _path;

		private Nullable<Guid>  _providerId;

		public FileReferenceIn(string refId, string path, Nullable<Guid>  providerId)
		{
			this._refId = refId;
			this._path = path;
			this._providerId = providerId;
		}

		public string RefId
		{
			get
			{
				return this._refId;
			}
		}

		public string Path
		{
			get
			{
				return this._path;
			}
		}

		public Nullable<Guid>  ProviderId
		{
			get
			{
				return this._providerId;
			}
		}



	}
}
