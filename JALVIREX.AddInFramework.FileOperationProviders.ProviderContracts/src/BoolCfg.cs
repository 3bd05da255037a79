using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	/// <summary>
	/// Configuration values are kept in structs, so each read of a BoolCfg property hands out a
	/// copy. Serializable lets instances be passed by value across an isolation boundary.
	/// default(BoolCfg) has null Options and false for Value, ReadOnly and Default.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct BoolCfg
	{
		private IListContract<bool> _options;

		private bool _value;

		private bool _readOnly;

		private bool _default;

		public BoolCfg(IListContract<bool> options, bool value, bool readOnly, bool @default)
		{
			this._options = options;
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public IListContract<bool> Options
		{
			get
			{
				return this._options;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public bool Default
		{
			get
			{
				return this._default;
			}
		}

		public bool Value
		{
			get
			{
				return this._value;
			}
		}



	}
}
