// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging.LogWriter (Enterprise Library 6):
// runs the filters, then hands an entry to the listeners of its categories.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogWriter : IDisposable
    {
        private readonly object m_sync = new object();
        private readonly IList<ILogFilter> m_filters;
        private readonly LogSource m_allEvents;
        private readonly LogSource m_notProcessed;
        private readonly LogSource m_errors;

        public LogWriter(IEnumerable<ILogFilter> filters, IDictionary<string, LogSource> traceSources, LogSource allEventsTraceSource, LogSource notProcessedTraceSource, LogSource errorsTraceSource)
        {
            m_filters = new List<ILogFilter>(filters);
            TraceSources = traceSources;
            m_allEvents = allEventsTraceSource;
            m_notProcessed = notProcessedTraceSource;
            m_errors = errorsTraceSource;
        }

        public IDictionary<string, LogSource> TraceSources { get; private set; }

        public bool IsLoggingEnabled()
        {
            foreach (ILogFilter filter in m_filters)
            {
                LogEnabledFilter enabled = filter as LogEnabledFilter;
                if (enabled != null)
                    return enabled.Enabled;
            }
            return true;
        }

        public bool ShouldLog(LogEntry log)
        {
            foreach (ILogFilter filter in m_filters)
            {
                if (!filter.Filter(log))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Enterprise Library's LogWriter also has Write overloads that take a message and its
        /// fields; this stub takes only a LogEntry.
        /// </summary>
        public void Write(LogEntry log)
        {
            if (!ShouldLog(log))
                return;

            lock (m_sync)
            {
                // A listener shared by several sources gets the entry once.
                HashSet<TraceListener> done = new HashSet<TraceListener>();
                bool processed = false;
                foreach (string category in log.Categories)
                {
                    LogSource source;
                    if (TraceSources.TryGetValue(category, out source))
                    {
                        processed = true;
                        Trace(source, log, done);
                    }
                }
                // When no category matches, Enterprise Library can also log a warning to the
                // errors source if logWarningsWhenNoCategoriesMatch is set; this stub only routes
                // the entry to the notProcessed source.
                if (!processed && m_notProcessed != null)
                    Trace(m_notProcessed, log, done);
                if (m_allEvents != null)
                    Trace(m_allEvents, log, done);
            }
        }

        private void Trace(LogSource source, LogEntry log, HashSet<TraceListener> done)
        {
            if (((int)source.Level & (int)log.Severity) == 0)
                return;

            foreach (TraceListener listener in source.Listeners)
            {
                if (!done.Add(listener))
                    continue;
                try
                {
                    listener.TraceData(new TraceEventCache(), source.Name, log.Severity, log.EventId, log);
                    listener.Flush();
                }
                catch (Exception ex)
                {
                    ReportError(ex, log);
                }
            }
        }

        private void ReportError(Exception ex, LogEntry log)
        {
            if (m_errors == null)
                return;
            LogEntry error = new LogEntry("Failure while writing a log entry: " + ex + Environment.NewLine + log, string.Empty, -1, 6352, TraceEventType.Error, "Logging error", null);
            foreach (TraceListener listener in m_errors.Listeners)
            {
                try { listener.TraceData(new TraceEventCache(), m_errors.Name, TraceEventType.Error, error.EventId, error); listener.Flush(); }
                catch { }
            }
        }

        public void Dispose()
        {
            HashSet<TraceListener> all = new HashSet<TraceListener>();
            foreach (LogSource source in TraceSources.Values)
                all.UnionWith(source.Listeners);
            foreach (LogSource source in new[] { m_allEvents, m_notProcessed, m_errors })
                if (source != null)
                    all.UnionWith(source.Listeners);
            foreach (TraceListener listener in all)
                listener.Dispose();
        }
    }
}
