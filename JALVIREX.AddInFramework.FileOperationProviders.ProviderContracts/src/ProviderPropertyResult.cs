/*
 * Reports the outcome for one property: a name, a value held as a string, a global flag, and an
 * optional status level with a message. No member writes the fields after the constructor.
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
	public struct ProviderPropertyResult
	{
		private string _name;

		private string _value;

		private bool _isGlobal;

		/// <summary>
		/// Nullable, so null is distinct from every TraceEventType level such as Error or Warning;
		/// check HasValue before reading the level.
		/// </summary>
		private TraceEventType? _status;

		private string _statusMessage;

		public ProviderPropertyResult(string name, string value, bool isGlobal, TraceEventType? status, string statusMessage)
		{
			this._name = name;
			this._value = value;
			this._isGlobal = isGlobal;
			this._status = status;
			this._statusMessage = statusMessage;
		}

		public string Name
		{
			get
			{
				return this._name;
			}
		}

		public string Value
		{
			get
			{
				return this._value;
			}
		}

		public bool IsGlobal
		{
			get
			{
				return this._isGlobal;
			}
		}

		public TraceEventType? Status
		{
			get
			{
				return this._status;
			}
		}

		public string StatusMessage
		{
			get
			{
				return this._statusMessage;
			}
		}



	}
}
