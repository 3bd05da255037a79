using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// The <see cref="ProviderPropertyResult"/> struct is used when providers fill result properties.
    /// </summary>
    [Serializable]
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public struct ProviderPropertyResult
	{
        private string _name;
        private string _value;
        private bool _isGlobal;
        private TraceEventType? _status;
        private string _statusMessage;

        /// <summary>
        /// Initializes an instance of the <see cref="ProviderPropertyResult"/> struct.
        /// </summary>
        /// <param name="name">Name of the result property.</param>
        /// <param name="value">Value of the result property.</param>
        /// <param name="isGlobal">Determines if the result property is global.</param>
        /// <param name="status">Status of the property value's health <see cref="System.Diagnostics.TraceEventType"/></param>
        /// <param name="statusMessage">Message providing additional information about the property and its status</param>
        public ProviderPropertyResult(string name, string value, bool isGlobal, TraceEventType? status, string statusMessage)
        {
            this._name = name;
            this._value = value;
            this._isGlobal = isGlobal;
            this._status = status;
            this._statusMessage = statusMessage;
        }

        /// <summary>
        /// Gets the name of the result property.
        /// </summary>
        /// <value>
        /// The name of the result property.
        /// </value>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Gets the value of the result property.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// Gets a boolean value that indicates whether the result property is a global.
        /// </summary>
        /// <value>
        /// True if the result property is a global; otherwise, false.
        /// </value>
        public bool IsGlobal
        {
            get
            {
                {
                    return _isGlobal;
                }
            }
        }

        /// <summary>
        /// Gets the status of the property value's health.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public TraceEventType? Status
        {
            get
            {
                return _status;
            }
        }

        /// <summary>
        /// Gets the message providing additional information about the property and its status
        /// </summary>
        /// <value>
        /// A value that provides addition information. Can be null.
        /// </value>
        public string StatusMessage
        {
            get
            {
                return _statusMessage;
            }
        }
    }
}
