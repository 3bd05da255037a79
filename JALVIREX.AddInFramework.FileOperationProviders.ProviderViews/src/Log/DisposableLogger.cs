using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log
{
    /// <summary>
    ///     A disposable logger that ensures dispose is called
    /// </summary>
    public sealed class DisposableLogger : IDisposable
    {
        #region Member Variables

        private readonly ILogger _logger;

        private readonly Guid _messageId;

        #endregion

        #region Constructors

        /// <summary>
        ///     Create a disposable logger
        /// </summary>
        /// <param name="logger">The logger</param>
        /// <param name="message">The message to log</param>
        /// <param name="properties">The properties to record with the log message</param>
        /// <param name="memberName">The member name doing the logging </param>
        /// <param name="filePath">The file where the member is found</param>
        /// <param name="lineNumber">The line number where the logging takes place</param>
        public DisposableLogger( ILogger logger, 
			string message, 
			IDictionary<string, object> properties = null, 
			[CallerMemberName]string memberName = "", 
            [CallerFilePath]string filePath = "",
            [CallerLineNumber]int lineNumber = 0)
            : this( logger, null, null, message, properties, memberName, filePath, lineNumber )
        {
        }

        /// <summary>
        ///     Create a disposable logger
        /// </summary>
        /// <param name="logger">The logger</param>
        /// <param name="category">A category to group the message with</param>
        /// <param name="subCategory">A subcategory to group the message with</param>
        /// <param name="message">The message to log</param>
        /// <param name="properties">The properties to record with the log message</param>
        /// <param name="memberName">The member name doing the logging </param>
        /// <param name="filePath">The file where the member is found</param>
        /// <param name="lineNumber">The line number where the logging takes place</param>
        public DisposableLogger( ILogger logger, 
			string category, 
            string subCategory, 
			string message, 
			IDictionary<string, object> properties, 
			[CallerMemberName]string memberName = "", 
            [CallerFilePath]string filePath = "",
            [CallerLineNumber]int lineNumber = 0)
        {
            // Guard against null logger
            if( logger == null)
            {
                // No logger so just return, there is nothing we can do
                _logger = new NullLogger();
                // With no logger the message id stays Guid.Empty and nothing is begun, so Dispose
                // only calls the no-op NullLogger.
                return;
            }

            _logger = logger;

		    // The begin entry is always logged at Information level with priority 1 and allows
		    // child messages; the returned id links it to the end entry written in Dispose.
		    _messageId = _logger.LogMessageBegin(category, subCategory, message, TraceEventType.Information, 1, null,
		        properties, true, memberName, filePath, lineNumber);
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        ///     Disposes of the logger and closes of the operation
        /// </summary>
        public void Dispose()
        {
            // Dispose passes only the id, so the end entry keeps the original message, type and
            // properties. Calling Dispose twice ends the same id twice.
            _logger?.LogMessageEnd(_messageId, null, null, null, null);
        }

		#endregion
	}
}
