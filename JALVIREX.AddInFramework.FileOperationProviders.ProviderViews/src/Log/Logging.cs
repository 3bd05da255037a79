using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log
{
    /// <summary>
    /// Static access point for writing log messages through the current logger.
    /// </summary>
    public static class Logging
    {
        #region Member Variables, Properties & Methods

        /// <summary>
        /// Category used for every performance scope, with the calling member name as its
        /// subcategory.
        /// </summary>
        private const string Performance = "Performance";

        /// <summary>
        ///	    Create a static instance of a logger, this will provide this logger to all classes that do not have a logger
        /// </summary>
        public static ILogger Logger { get; set; }

        /// <summary>
        /// Name of the CAD application JALVIREX plugin.
        /// </summary>
        public static String ProviderName { get; set; }

        /// <summary>
        /// Get if the logger is currently enabled
        /// </summary>
        public static bool Enabled => Logger.IsEnabled;

        /// <summary>
        /// Initializes static members of <see cref="Logging"/> class.
        /// </summary>
        static Logging()
        {
            // A NullLogger is set at start so that logging calls made before a real logger is
            // assigned do nothing and do not throw.
            Logger = new NullLogger();
        }

        /// <summary>
        /// Create a disposable logger.
        /// </summary>
        /// <param name="message">A free format description (not localized used for debugging).</param>
        /// <param name="properties">A dictionary of property names & values that are to be written to the log, if available.</param>
		/// <param name="memberName">The member to log</param>
		/// <param name="filePath">File path for the log file</param>
		/// <param name="lineNumber">Line that the message is to be logged on</param>
		/// <returns></returns>
		public static DisposableLogger LogMessage([Localizable(false)]string message, IDictionary<string, object> properties = null,
			[CallerMemberName]string memberName = "", [CallerFilePath]string filePath = "",
			[CallerLineNumber]int lineNumber = 0)
        {
			// The current Logger is captured when the scope is created, so replacing Logger later
			// does not affect open scopes.
			return new DisposableLogger(Logger, message, properties, memberName, filePath, lineNumber);
        }

		/// <summary>
		/// Create a disposable logger.
		/// </summary>
		/// <param name="message">A free format description (not localized used for debugging).</param>
		/// <param name="properties">A dictionary of property names & values that are to be written to the log, if available.</param>
		/// <param name="memberName">The member to log</param>
		/// <param name="filePath">File path for the log file</param>
		/// <param name="lineNumber">Line that the message is to be logged on</param>
		public static DisposableLogger LogPerformance([Localizable(false)]string message = "",
            IDictionary<string, object> properties = null,
			[CallerMemberName]string memberName = "", [CallerFilePath]string filePath = "",
			[CallerLineNumber]int lineNumber = 0)
        {
        	// The caller's member name serves both as the subcategory and as the member name, so
        	// an empty message still gives each performance entry a grouping key.
        	return new DisposableLogger(Logger, Performance, memberName, message, properties, memberName, filePath, lineNumber);
        }

		/// <summary>
		/// Log a message to the message logger.
		/// </summary>
		/// <param name="message">A free format description (not localized used for debugging).</param>
		/// <param name="properties">A dictionary of property names & values that are to be written to the log, if available.</param>
		/// <param name="memberName">The member to log</param>
		/// <param name="filePath">File path for the log file</param>
		/// <param name="lineNumber">Line that the message is to be logged on</param>
		/// <returns></returns>
		public static void LogInfo([Localizable(false)]string message, IDictionary<string, object> properties = null,
			[CallerMemberName]string memberName = "", [CallerFilePath]string filePath = "", [CallerLineNumber]int lineNumber = 0)
		{
			// Priority 1 and no start time are fixed for the simple helpers; LogMessage gives full
			// control over these.
			Logger.LogMessage(null, null, message, TraceEventType.Information, 1, null, properties, memberName, filePath, lineNumber);
		}

		/// <summary>
		/// Log a warning to the message logger.
		/// </summary>
		/// <param name="message">A free format description (not localized used for debugging).</param>
		/// <param name="properties">A dictionary of property names & values that are to be written to the log, if available.</param>
		/// <param name="memberName">The member to log</param>
		/// <param name="filePath">File path for the log file</param>
		/// <param name="lineNumber">Line that the message is to be logged on</param>
		/// <returns></returns>
		public static void LogWarning([Localizable(false)]string message, IDictionary<string, object> properties = null,
			[CallerMemberName]string memberName = "", [CallerFilePath]string filePath = "", [CallerLineNumber]int lineNumber = 0)
		{
			Logger.LogMessage(null, null, message, TraceEventType.Warning, 1, null, properties, memberName, filePath, lineNumber);
		}

		/// <summary>
		/// Log a error to the message logger.
		/// </summary>
		/// <param name="message">A free format description (not localized used for debugging).</param>
		/// <param name="properties">A dictionary of property names & values that are to be written to the log, if available.</param>
		/// <param name="memberName">The member to log</param>
		/// <param name="filePath">File path for the log file</param>
		/// <param name="lineNumber">Line that the message is to be logged on</param>
		/// <returns></returns>
		public static void LogError([Localizable(false)]string message, IDictionary<string, object> properties = null,
			[CallerMemberName]string memberName = "", [CallerFilePath]string filePath = "", [CallerLineNumber]int lineNumber = 0)
		{
			// LogError does not check Logger for null; setting Logger to null makes this and every
			// other helper throw.
			Logger.LogMessage(null, null, message, TraceEventType.Error, 1, null, properties, memberName, filePath, lineNumber);
		}

		/// <summary>
		/// Log a exception
		/// </summary>
		/// <param name="ex"></param>
		/// <param name="properties"></param>
		/// <param name="memberName">The member to log</param>
		/// <param name="filePath">File path for the log file</param>
		/// <param name="lineNumber">Line that the message is to be logged on</param>
		public static void LogException(Exception ex,
			IDictionary<string, object> properties = null, 
			[CallerMemberName]string memberName = "", [CallerFilePath]string filePath = "",
			[CallerLineNumber]int lineNumber = 0)
		{
			// A null exception is rejected because both its message and its text form are needed
			// below.
			if (ex == null)
				throw new ArgumentNullException(nameof(ex));

			// include the exception string version to the message, if not already included.
			var newProps = properties == null? new Dictionary<string, object>() : new Dictionary<string,object>(properties);
			newProps?.Add("Exception", ex.ToString());
			
			// The log message is the exception's short Message, while the full text form,
			// including the stack, goes in the properties.
			Logger.LogMessage(null, null, ex.Message, TraceEventType.Error, 1, null, newProps, memberName, filePath, lineNumber);
		}

		/// <summary>
		/// Log a message
		/// </summary>
		/// <param name="category"></param>
		/// <param name="subCategory"></param>
		/// <param name="message"></param>
		/// <param name="eventType"></param>
		/// <param name="priorityId"></param>
		/// <param name="startTimeUtc"></param>
		/// <param name="properties"></param>
		/// <param name="memberName">The member to log</param>
		/// <param name="filePath">File path for the log file</param>
		/// <param name="lineNumber">Line that the message is to be logged on</param>
		public static void LogMessage(
			[Localizable(false)]string category, 
			[Localizable(false)] string subCategory,
			[Localizable(false)]string message, 
			TraceEventType eventType,
			int priorityId,
			DateTime? startTimeUtc,
			IDictionary<string, object> properties = null,
			[CallerMemberName]string memberName = "", [CallerFilePath]string filePath = "",
			[CallerLineNumber]int lineNumber = 0)
		{
			// Passes every field straight to the current logger.
			Logger.LogMessage(category, subCategory, message, eventType, priorityId, startTimeUtc, properties, memberName, filePath, lineNumber);
		}

		#endregion
    }
}
