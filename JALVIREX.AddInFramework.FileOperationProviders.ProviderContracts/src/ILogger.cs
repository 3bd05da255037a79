/*
 * A logging contract for single messages and for begin/end pairs; LogMessageBegin returns a Guid
 * that LogMessageEnd takes back to close that entry. The caller's member name, file path and line
 * number are passed as ordinary arguments rather than filled in by attributes, and IsEnabled lets
 * callers skip building messages.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Diagnostics;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    [AddInContract()]
    public interface ILogger : IContract
    {
        bool IsEnabled { get; }

        void LogMessage(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string, object> properties, string memberName, string sourceFilePath, int sourceLineNumber);

        Guid LogMessageBegin(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string, object> properties, bool allowChildMessages, string memberName, string sourceFilePath, int sourceLineNumber);

        void LogMessageEnd(Guid id, string message, TraceEventType? eventType, DateTime? endTimeUtc, IDictionary<string, object> properties);
    }
}
