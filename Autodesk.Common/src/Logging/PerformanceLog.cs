using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Autodesk.Common.Logging
{
    /// <summary>
    /// This class applies duration information to the log message.
    /// As an option, this class can be used as a <see cref="IDisposable"/> construct.
    /// </summary>
    public class PerformanceLog : IPerformanceLog, IDisposable
    {
        private readonly LogType _logType;
        private readonly IEnumerable<string> _tags;
        /// <summary>
        /// Instance list shared by both log entries. The group id and the Duration entry are
        /// appended to it.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _customProperties = new List<KeyValuePair<string, string>>();
        private readonly string _messageTemplate;
        private readonly object[] _propertyValues;
        private readonly ILogger _logger;
        private readonly Stopwatch _stopWatch = new Stopwatch();
        /// <summary>
        /// One id per instance, so the start entry and the final entry can be matched up.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceLog"/> class.
        /// </summary>
        /// <param name="logger">The <see cref="ILogger"/> to utilize for inner logging.</param>
        /// <param name="logType">The <see cref="LogType"/> to utilize.</param>
        /// <param name="tags">The required tags to include for the logging methods.</param>
        /// <param name="customProperties">The custom properties to include in the log messages.</param>
        /// <param name="messageTemplate">The log message template to utilize.</param>
        /// <param name="propertyValues">Optional arguments to the log messages.</param>
        public PerformanceLog(ILogger logger, LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, params object[] propertyValues)
        {
            // A null logger is not checked here; it throws at the first Log call below.
            _logger = logger;
            _logType = logType;
            _tags = tags;
            _messageTemplate = messageTemplate;
            _propertyValues = propertyValues;

            if (customProperties != null)
            {
                _customProperties.AddRange(customProperties);
            }

            // Uses the "" format, which is the same as "D": 32 hex digits with hyphens.
            _customProperties.Add(new KeyValuePair<string, string>("PerformanceGroupId", _id.ToString("", CultureInfo.InvariantCulture)));

            // Log the initial message of the performance log
            _logger.Log(_logType, _tags, _customProperties, _messageTemplate, _propertyValues);

            // Timing starts only at this point.
            _stopWatch.Start();
        }

        /// <summary>
        /// This property returns the elapsed time between when this instance was constructed
        /// and when this property is retrieved.
        /// </summary>
        protected TimeSpan ElapsedTime
        {
            get
            {
                return _stopWatch.Elapsed;
            }
        }

        /// <summary>
        /// This method is called during <see cref="Dispose(bool)"/>. It calls the logger.Log(...)
        /// method with the provided parameters. Subclasses might want to override this method to
        /// change the behavior when outputting the final log entry. Subclasses should be
        /// careful and avoid allocating new objects or causing other undo overhead.
        /// </summary>
        /// <param name="customProperties"></param>
        /// <param name="messageTemplate"></param>
        /// <param name="propertyValues"></param>
        protected virtual void LogFinalResult(IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, object[] propertyValues)
        {
            // Receives the instance list itself, which by now includes Duration.
            _logger.Log(_logType, _tags, customProperties, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Allows the user to add additional custom properties to the performance log.
        /// </summary>
        /// <param name="customProperties">The custom properties to include in the log message.</param>
        public void AddCustomProperties(IEnumerable<KeyValuePair<string, string>> customProperties)
        {
            if (customProperties != null)
            {
                // Properties added after construction appear only in the final entry.
                _customProperties.AddRange(customProperties);
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Overridden for the derived class to perform cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The stopwatch is stopped before formatting, so Duration covers construction to
                // Dispose. It is culture-formatted, for example 0:00:01.5.
                _stopWatch.Stop();

                // Calling Dispose twice adds a second Duration entry and logs the final entry
                // again.
                _customProperties.Add(new KeyValuePair<string, string>("Duration", ElapsedTime.ToString("g", CultureInfo.CurrentCulture)));

                LogFinalResult(_customProperties, _messageTemplate, _propertyValues);
            }
        }
    }
}
