using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.Logger;
using JALVIREX.Logger.Logging;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using LoggerLogging = JALVIREX.Logger.Logging;


namespace JALVIREX.Core.Logging
{
    /// <summary>
    /// Internal logging service used to log core service messages.
    /// </summary>
    internal sealed class CoreLogger : ILogger
    {
        #region Constructors

        /// <summary>
        /// Constructor that takes in the core logger category and subcategory.
        /// </summary>
        /// <param name="callingCategory">
        /// The calling logger category, which will be set if the call has originated in
        /// a peer framework.
        /// </param>
        /// <param name="category">
        /// The category logging category.
        /// </param>
        /// <param name="subcategory">
        /// The subcategory specific to the service.
        /// </param>
        public CoreLogger(Category callingCategory,
            Category category, string subcategory)
        {
            // callingCategory is used only when the caller's properties contain a "Framework" key
            // and no explicit category is given.
            _callingCategoryEnum = callingCategory;
            _categoryEnum = category;
            _subcategory = subcategory;
        }

        #endregion Constructors

        #region Implememted interface members

        /// <summary>
        /// Flag that indicates if logging is enabled or not.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                // Enablement is read from the shared rolling log each time it is checked, so it
                // follows configuration changes. This cast throws if the shared instance is not a
                // RollingLogTraceListener.
                return ((RollingLogTraceListener)JalvirexRollingLog.Instance).RollingLogConfiguration.Enabled;
            }
        }

        #endregion Implememted interface members

        #region Local Fields

        /// <summary>
        /// The calling logger category, which will be set if the call has originated in
        /// a peer framework.
        /// </summary>
        private readonly Category _callingCategoryEnum;

        /// <summary>
        /// The jalvirex logging category.
        /// </summary>
        private readonly Category _categoryEnum;

        /// <summary>
        /// The jalvirex logging subcategory.
        /// </summary>
        private readonly string _subcategory;

        /// <summary>
        /// A dictionary of initiated LogMessage objects to support start/stop.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, LogMessageBeginAndEnd> _loggedMessages =
            new ConcurrentDictionary<Guid, LogMessageBeginAndEnd>();

        #endregion Local Fields

        #region Public methods

        /// <summary>
        /// Log a message.
        /// </summary>
        /// <param name="category">The category log message.</param>
        /// <param name="subCategory">The subcategory of the log message.</param>
        /// <param name="message">The actual log message.</param>
        /// <param name="eventType">The Trace event type for the message</param>
        /// <param name="priorityId">The priority identifier.</param>
        /// <param name="startTimeUtc">The method start time in UTC time.This spans the duration of the logged method and be used throughout the nested chain of method calls.</param>
        /// <param name="properties">Dictionary of properties to log.</param>
        /// <param name="memberName">Name of the current member.</param>
        /// <param name="sourceFilePath">Source path of the file.</param>
        /// <param name="sourceLineNumber">Line number of the member being called.</param>
        public void LogMessage(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string, object> properties, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            // When logging is disabled the method returns before category resolution, so nothing
            // is computed for a dropped message.
            if (!IsEnabled)
            {
                return;
            }

            // priorityId and startTimeUtc are accepted to satisfy ILogger but are not passed to
            // the rolling log.
            string loggingCategory;
            string loggingSubCategory;
            GetStandardLogInformation(category, subCategory, properties, out loggingCategory, out loggingSubCategory);

            JalvirexRollingLog.Instance.LogMessage(message, loggingCategory, loggingSubCategory, (EventType)eventType, properties, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Begins a logged message.
        /// </summary>
        /// <param name="category">The category log message.</param>
        /// <param name="subCategory">The subcategory of the log message.</param>
        /// <param name="message">The actual log message.</param>
        /// <param name="eventType">The Trace event type for the message</param>
        /// <param name="priorityId">The priority identifier.</param>
        /// <param name="startTimeUtc">The method start time in UTC time.</param>
        /// <param name="properties">Dictionary of properties to log.</param>
        /// <param name="allowChildMessages">True to allow (non-filterd) child messages.</param>
        /// <param name="memberName">Name of the current member.</param>
        /// <param name="sourceFilePath">Source path of the file.</param>
        /// <param name="sourceLineNumber">Line number of the member being called.</param>
        /// <returns>A Guid identifier for a LogMessageBeginAndEnd.</returns>
        public Guid LogMessageBegin(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string, object> properties, bool allowChildMessages, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            // When disabled this returns Guid.Empty, so an id handed back to LogMessageEnd may be
            // empty.
            if (!IsEnabled)
            {
                return Guid.Empty;
            }

            string loggingCategory;
            string loggingSubCategory;
            GetStandardLogInformation(category, subCategory, properties, out loggingCategory, out loggingSubCategory);

            // Only the Id of the begin record is returned. The _loggedMessages dictionary is not
            // filled here.
            return JalvirexRollingLog.Instance.LogMessageBegin(message, loggingCategory, loggingSubCategory, (EventType)eventType, properties, memberName, sourceFilePath, sourceLineNumber).Id;
        }

        /// <summary>
        /// End a logged message.
        /// </summary>
        /// <param name="id">A Guid identifier for a LogMessageBeginAndEnd.</param>
        /// <param name="message">The final output message.</param>
        /// <param name="eventType">The end event type.</param>
        /// <param name="endTimeUtc">The method end time in UTC time.</param>
        /// <param name="properties">Dictionary of properties to log.</param>
        public void LogMessageEnd(Guid id, string message, TraceEventType? eventType, DateTime? endTimeUtc, IDictionary<string, object> properties)
        {
            // eventType.Value throws InvalidOperationException when the caller passes null. The id
            // argument is not forwarded; null is passed in its place.
            JalvirexRollingLog.Instance.LogMessageEnd(null, message, new LoggerLogging.EventType?((LoggerLogging.EventType)eventType.Value), properties, endTimeUtc);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Look at the properties collection returned by the MAF, which includes the LoggingCategory if
        /// originating from a peer framework.  Log flags are not the same across frameworks, so if defined,
        /// use that as the logging category.  Otherwise this is an internal API call and use the internally
        /// defined category and subcategory settings.
        /// </summary>
        /// <param name="category">
        /// The category log message.
        /// </param>
        /// <param name="subCategory">
        /// The subcategory of the log message.
        /// </param>
        /// <param name="properties">
        /// Dictionary of properties to log.
        /// </param>
        /// <param name="loggingCategory">
        /// Out parameter for the category to use in the log message.
        /// </param>
        /// <param name="loggingSubCategory">
        /// Out parameter for the subCategory to use in the log message.
        /// </param>
        private void GetStandardLogInformation(string category, string subCategory, IDictionary<string, object> properties, out string loggingCategory, out string loggingSubCategory)
        {
            //Handle category, check if empty, if so use the default value, if the property bag value is set, use the calling category instead.
            loggingCategory = category;
            // An explicit category always wins. The service and calling categories apply only when
            // the category is null, empty or whitespace.
            if (string.IsNullOrWhiteSpace(loggingCategory))
            {
                loggingCategory = _categoryEnum.ToString();
                // The "Framework" key marks a call that came from a peer framework. Only the key's
                // presence is checked, not its value.
                if (properties != null && properties.ContainsKey("Framework"))
                {
                    loggingCategory = _callingCategoryEnum.ToString();
                }
            }

            //Handle subcategory, check if empty, if so use the default value
            loggingSubCategory = subCategory;
            // The subcategory fallback ignores the property bag and always uses this logger's own
            // subcategory.
            if (string.IsNullOrWhiteSpace(loggingSubCategory))
            {
                loggingSubCategory = _subcategory;
            }
        }

        #endregion Private methods
    }
}
