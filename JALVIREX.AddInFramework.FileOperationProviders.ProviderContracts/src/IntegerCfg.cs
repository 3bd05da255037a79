/*
 * Holds an integer setting: bounds, current value, a read-only flag and a default. No member
 * writes the fields after the constructor, and default(IntegerCfg) is all zeros with ReadOnly
 * false, so Minimum, Maximum and Value are all 0.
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
	public struct IntegerCfg
	{
		private int _minimum;

		private int _maximum;

		private int _value;

		private bool _readOnly;

		private int _default;

		/// <summary>
		/// All five arguments are stored as given and none is compared, so a value of 12 with
		/// bounds 0 and 10 stays 12.
		/// </summary>
		public IntegerCfg(int minimum, int maximum, int value, bool readOnly, int @default)
		{
			this._minimum = minimum;
			this._maximum = maximum;
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public int Minimum
		{
			get
			{
				return this._minimum;
			}
		}

		public int Maximum
		{
			get
			{
				return this._maximum;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public int Default
		{
			get
			{
				return this._default;
			}
		}

		public int Value
		{
			get
			{
				return this._value;
			}
		}



	}
}
