using System;
using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
	/// <summary>
	/// A structure to hold the value of a configuration setting.
	/// </summary>
	[Serializable]
	[GeneratedCode("PipelineBuilder", "1.0.0.0")]
	public struct IntegerCfg
	{
		private int _minimum;
		private int _maximum;
		private int _value;
		private bool _readOnly;
		private int _default;

		/// <summary>
		/// Initializes an instance of the IntegerCfg struct.
		/// </summary>
		/// <param name="minimum">Minimum value of the configuration setting.</param>
		/// <param name="maximum">Maximum value of the configuration setting.</param>
		/// <param name="value">Initial value of the configuration setting.</param>
		/// <param name="readOnly">Whether the configuration setting is read-only.</param>
		/// <param name="default">Default value of the configuration setting.</param>
		public IntegerCfg(int minimum, int maximum, int value, bool readOnly, int @default)
		{
			_minimum = minimum;
			_maximum = maximum;
			_value = value;
			_readOnly = readOnly;
			_default = @default;
		}

		/// <summary>
		/// Gets the minimum value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's minimum value.</value>
		public int Minimum { get { return _minimum; } }

		/// <summary>
		/// Gets the maximum value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's maximum value.</value>
		public int Maximum { get { return _maximum; } }

		/// <summary>
		/// Gets whether the configuration setting is read-only.
		/// </summary>
		/// <value>True if the configuration setting is read-only, false if it can be changed.</value>
		public bool ReadOnly { get { return _readOnly; } }

		/// <summary>
		/// Gets the default value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's default value.</value>
		public int Default { get { return _default; } }

		/// <summary>
		/// Gets the value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's value.</value>
		public int Value { get { return _value; } }
	}
}
