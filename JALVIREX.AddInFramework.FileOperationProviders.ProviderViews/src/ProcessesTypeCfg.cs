using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
	/// <summary>
	/// A structure to hold the value of a configuration setting.
	/// </summary>
	[Serializable]
	[GeneratedCode("PipelineBuilder", "1.0.0.0")]
	public struct ProcessesTypeCfg
	{
		private IList<ProcessesType> _options;
		private ProcessesType _value;
		private bool _readOnly;
		private ProcessesType _default;

		/// <summary>
		/// Initializes an instance of the ProcessesTypeCfg struct.
		/// </summary>
		/// <param name="options">Valid values for the configuration setting.</param>
		/// <param name="value">Initial value of the configuration setting.</param>
		/// <param name="readOnly">Whether the configuration setting is read-only.</param>
		/// <param name="default">Default value of the configuration setting.</param>
		public ProcessesTypeCfg(IList<ProcessesType> options, ProcessesType value, bool readOnly, ProcessesType @default)
		{
			_options = options;
			_value = value;
			_readOnly = readOnly;
			_default = @default;
		}

		/// <summary>
		/// Gets the options for the configuration setting.
		/// </summary>
		/// <value>The configuration setting's options.</value>
		public IList<ProcessesType> Options { get { return _options; } }

		/// <summary>
		/// Gets whether the configuration setting is read-only.
		/// </summary>
		/// <value>True if the configuration setting is read-only, false if it can be changed.</value>
		public bool ReadOnly { get { return _readOnly; } }

		/// <summary>
		/// Gets the default value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's default value.</value>
		public ProcessesType Default { get { return _default; } }

		/// <summary>
		/// Gets the value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's value.</value>
		public ProcessesType Value { get { return _value; } }
	}
}
