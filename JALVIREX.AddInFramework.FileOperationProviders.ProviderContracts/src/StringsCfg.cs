using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	/// <summary>
	/// Unlike the other *Cfg structs, this has no Options list. Value and Default are whole lists,
	/// and either may be null, including in default(StringsCfg).
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct StringsCfg
	{
		private IListContract<string> _value;
		private bool _readOnly;

		private IListContract<string> _default;

		public StringsCfg(IListContract<string> value, bool readOnly, IListContract<string> @default)
		{
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public IListContract<string> Default
		{
			get
			{
				return this._default;
			}
		}

		public IListContract<string> Value
		{
			get
			{
				return this._value;
			}
		}



	}
}
