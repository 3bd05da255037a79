using System;
using System.Collections.Generic;

namespace Autodesk.Common.Logging
{
    /// <summary>
    /// A structured logger: a severity, tags, custom properties and a message template with its values.
    /// </summary>
    public interface ILogger
    {
        void Log(LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, params object[] propertyValues);

        void Log(LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, Exception exception, string messageTemplate, params object[] propertyValues);
    }
}
