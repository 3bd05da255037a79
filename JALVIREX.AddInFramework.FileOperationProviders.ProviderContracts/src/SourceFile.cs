using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	/// <summary>
	/// The file is passed as a struct around its name. default(SourceFile) has a null FileName.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct SourceFile
	{
		private string _fileName;

		public SourceFile(string fileName)
		{
			this._fileName = fileName;
		}

		public string FileName
		{
			get
			{
				return this._fileName;
			}
		}



	}
}
