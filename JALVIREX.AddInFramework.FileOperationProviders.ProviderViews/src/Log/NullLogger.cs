using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log
{
    /// <summary>
    ///     Null implementation of ILogger interface
    /// </summary>
    /// <seealso cref="JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log.ILogger" />
    public class NullLogger : ILogger
    {
        /// <summary>
        ///     Indicates whether this instance is enabled.
        /// </summary>
        /// <returns></returns>
        /// <value> <c>true</c> if this instance is enabled; otherwise, <c>false</c>. </value>
        public bool IsEnabled => false;

        /// <summary>
        ///     Logs the main message.
        /// </summary>
        /// <param name="category"> The category. </param>
        /// <param name="subCategory"> The sub category. </param>
        /// <param name="message"> The message. </param>
        /// <param name="eventType"> The log entry severity / type. </param>
        /// <param name="priorityId"> The priority identifier. </param>
        /// <param name="startTimeUtc"> The start time UTC. </param>
        /// <param name="properties"> The properties. </param>
        /// <param name="memberName"> The member name logging this message. </param>
        /// <param name="sourceFilePath"> The source file path. </param>
        /// <param name="sourceLineNumber"> The source line number. </param>
        public void LogMessage(string category,
            string subCategory,
            string message,
            TraceEventType eventType,
            int priorityId,
            DateTime? startTimeUtc,
            IDictionary<string, object> properties,
            string memberName,
            string sourceFilePath,
            int sourceLineNumber)
        {
        }

        /// <summary>
        ///     Logs the beginning of an operation.
        /// </summary>
        /// <param name="category"> The category. </param>
        /// <param name="subCategory"> The sub category. </param>
        /// <param name="message"> The message. </param>
        /// <param name="eventType"> The log entry severity / type. </param>
        /// <param name="priorityId"> The priority ids for the log message. </param>
        /// <param name="startTimeUtc"> The start time UTC. </param>
        /// <param name="properties"> The properties. </param>
        /// <param name="allowChildMessages">
        /// Boolean value that indicates whether the chain of child
        ///     messages is closed.
        /// </param>
        /// <param name="memberName"> Name of the member. </param>
        /// <param name="sourceFilePath"> The source file path. </param>
        /// <param name="sourceLineNumber"> The source line number. </param>
        /// <returns> Log Entry Id. </returns>
        public Guid LogMessageBegin(string category,
            string subCategory,
            string message,
            TraceEventType eventType,
            int priorityId,
            DateTime? startTimeUtc,
            IDictionary<string, object> properties,
            bool allowChildMessages,
            string memberName,
            string sourceFilePath,
            int sourceLineNumber)
        {
            // No entry is created, so Guid.Empty is returned; LogMessageEnd here ignores any id it
            // gets.
            return Guid.Empty;
        }

        /// <summary>
        ///     Logs the end of an operation.
        /// </summary>
        /// <param name="id"> The identifier. </param>
        /// <param name="message"> The message to override the original message. </param>
        /// <param name="eventType"> The event type to override. </param>
        /// <param name="endTimeUtc"> The end time UTC to override. </param>
        /// <param name="properties"> The properties to overwrite. </param>
        public void LogMessageEnd(Guid id,
            string message,
            TraceEventType? eventType,
            DateTime? endTimeUtc,
            IDictionary<string, object> properties)
        {
        }
    }
}
