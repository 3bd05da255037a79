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
	public struct BoolCfg
	{
		private IList<bool> _options;
		private bool _value;
		private bool _readOnly;
		private bool _default;

		/// <summary>
		/// Initializes an instance of the BoolCfg struct.
		/// </summary>
		/// <param name="options">Valid values for the configuration setting.</param>
		/// <param name="value">Initial value of the configuration setting.</param>
		/// <param name="readOnly">Whether the configuration setting is read-only.</param>
		/// <param name="default">Default value of the configuration setting.</param>
		public BoolCfg(IList<bool> options, bool value, bool readOnly, bool @default)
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
		public IList<bool> Options { get { return _options; } }

		/// <summary>
		/// Gets whether the configuration setting is read-only.
		/// </summary>
		/// <value>True if the configuration setting is read-only, false if it can be changed.</value>
		public bool ReadOnly { get { return _readOnly; } }

		/// <summary>
		/// Gets the default value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's default value.</value>
		public bool Default { get { return _default; } }

		/// <summary>
		/// Gets the value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's value.</value>
		public bool Value { get { return _value; } }
	}
}
