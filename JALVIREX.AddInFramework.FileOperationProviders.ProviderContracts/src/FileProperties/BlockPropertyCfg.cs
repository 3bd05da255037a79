using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
	/// <summary>
	/// BlockFilterNames has a setter, but this is a struct. Changing it on a copy, such as one read
	/// from IFilePropertyServiceCustomConfiguration.BlockPropertyConfiguration, leaves the stored
	/// value unchanged until the copy is assigned back.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct BlockPropertyCfg
	{
		private bool _supportsBlockProperty;

		private IListContract<string> _blockFilterNames;

		public BlockPropertyCfg(bool supportsBlockProperty, IListContract<string> blockFilterNames)
		{
			this._supportsBlockProperty = supportsBlockProperty;
			this._blockFilterNames = blockFilterNames;
		}

		public bool SupportsBlockProperty
		{
			get
			{
				return this._supportsBlockProperty;
			}
		}

		public IListContract<string> BlockFilterNames
		{
			get
			{
				return this._blockFilterNames;
			}

			set
			{
				this._blockFilterNames = value;
			}
		}



	}
}
