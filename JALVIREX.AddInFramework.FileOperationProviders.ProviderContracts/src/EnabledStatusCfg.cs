/*
 * Holds an EnabledStatus setting: the choices offered, the current value, a read-only flag and a
 * default. No member writes the fields after the constructor, and default(EnabledStatusCfg) has
 * null Options and ReadOnly false.
 */
using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct EnabledStatusCfg
	{
		private IListContract<EnabledStatus> _options;

		private EnabledStatus _value;

		private bool _readOnly;

		private EnabledStatus _default;

		/// <summary>
		/// Value and default are stored as given; nothing checks that either one appears in
		/// options, and options may be null.
		/// </summary>
		public EnabledStatusCfg(IListContract<EnabledStatus> options, EnabledStatus value, bool readOnly, EnabledStatus @default)
		{
			this._options = options;
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public IListContract<EnabledStatus> Options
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

		public EnabledStatus Default
		{
			get
			{
				return this._default;
			}
		}

		public EnabledStatus Value
		{
			get
			{
				return this._value;
			}
		}



	}
}
