/*
 * Holds a ProcessesType setting: the choices offered, the current value, a read-only flag and a
 * default. No member writes the fields after the constructor, so a different value needs a new
 * instance.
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
	public struct ProcessesTypeCfg
	{
		/// <summary>
		/// Only the list reference is stored, so every copy of this struct shares the same options
		/// list.
		/// </summary>
		private IListContract<ProcessesType> _options;

		private ProcessesType _value;

		private bool _readOnly;

		private ProcessesType _default;

		public ProcessesTypeCfg(IListContract<ProcessesType> options, ProcessesType value, bool readOnly, ProcessesType @default)
		{
			this._options = options;
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public IListContract<ProcessesType> Options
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

		public ProcessesType Default
		{
			get
			{
				return this._default;
			}
		}

		public ProcessesType Value
		{
			get
			{
				return this._value;
			}
		}



	}
}
