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
	public struct StringsCfg
	{
		private IList<string> _value;
		private bool _readOnly;
		private IList<string> _default;

		/// <summary>
		/// Initializes an instance of the StringsCfg struct.
		/// </summary>
		/// <param name="value">Initial value of the configuration setting.</param>
		/// <param name="readOnly">Whether the configuration setting is read-only.</param>
		/// <param name="default">Default value of the configuration setting.</param>
		public StringsCfg(IList<string> value, bool readOnly, IList<string> @default)
		{
			_value = value;
			_readOnly = readOnly;
			_default = @default;
		}

		/// <summary>
		/// Gets whether the configuration setting is read-only.
		/// </summary>
		/// <value>True if the configuration setting is read-only, false if it can be changed.</value>
		public bool ReadOnly { get { return _readOnly; } }

		/// <summary>
		/// Gets the default value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's default value.</value>
		public IList<string> Default { get { return _default; } }

		/// <summary>
		/// Gets the value of the configuration setting.
		/// </summary>
		/// <value>The configuration setting's value.</value>
		public IList<string> Value { get { return _value; } }
	}
}
