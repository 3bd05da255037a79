// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.LoggingSettings
// (Enterprise Library 6): reads the "loggingConfiguration" section (listeners, formatters,
// logFilters, categorySources, specialSources) and builds the LogWriter from it. Supported
// types: FlatFileTraceListener or any System.Diagnostics.TraceListener with a default
// constructor; TextFormatter; LogEnabledFilter and PriorityFilter.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    /// Enterprise Library's LoggingSettings is a section read by the .NET configuration system;
    /// this stub wraps raw XML and ignores the section's own attributes, such as tracingEnabled,
    /// defaultCategory and logWarningsWhenNoCategoriesMatch.
    /// </summary>
    public class LoggingSettings
    {
        public const string SectionName = "loggingConfiguration";

        private readonly XmlElement m_section;

        public LoggingSettings(XmlElement section)
        {
            m_section = section;
        }

        public LogWriter BuildLogWriter()
        {
            Dictionary<string, ILogFormatter> formatters = new Dictionary<string, ILogFormatter>();
            foreach (XmlElement add in Adds(m_section["formatters"]))
            {
                // Types are matched only by how their name ends, without loading them or checking
                // their namespace, so any name ending in TextFormatter counts.
                if (TypeName(add).EndsWith("TextFormatter"))
                    formatters[add.GetAttribute("name")] = new TextFormatter(add.GetAttribute("template"));
                else
                    throw new ConfigurationErrorsException("Unsupported formatter type: " + add.GetAttribute("type"));
            }

            Dictionary<string, TraceListener> listeners = new Dictionary<string, TraceListener>();
            foreach (XmlElement add in Adds(m_section["listeners"]))
            {
                string name = add.GetAttribute("name");
                ILogFormatter formatter = null;
                string formatterName = add.GetAttribute("formatter");
                if (formatterName.Length > 0 && !formatters.TryGetValue(formatterName, out formatter))
                    throw new ConfigurationErrorsException("Unknown formatter: " + formatterName);

                TraceListener listener;
                if (TypeName(add).EndsWith("FlatFileTraceListener"))
                    listener = new FlatFileTraceListener(add.GetAttribute("fileName"), add.GetAttribute("header"), add.GetAttribute("footer"), formatter);
                else
                {
                    Type type = Type.GetType(add.GetAttribute("type"), true);
                    listener = (TraceListener)Activator.CreateInstance(type);
                }
                listener.Name = name;
                listeners[name] = listener;
            }

            List<ILogFilter> filters = new List<ILogFilter>();
            foreach (XmlElement add in Adds(m_section["logFilters"]))
            {
                string type = TypeName(add);
                if (type.EndsWith("LogEnabledFilter"))
                    filters.Add(new LogEnabledFilter(!string.Equals(add.GetAttribute("enabled"), "false", StringComparison.OrdinalIgnoreCase)));
                else if (type.EndsWith("PriorityFilter"))
                    filters.Add(new PriorityFilter(Int(add, "minimumPriority", int.MinValue), Int(add, "maximumPriority", int.MaxValue)));
                else
                    throw new ConfigurationErrorsException("Unsupported filter type: " + add.GetAttribute("type"));
            }

            Dictionary<string, LogSource> sources = new Dictionary<string, LogSource>();
            foreach (XmlElement add in Adds(m_section["categorySources"]))
            {
                LogSource source = Source(add, listeners);
                sources[source.Name] = source;
            }

            XmlElement special = m_section["specialSources"];
            return new LogWriter(filters, sources,
                                 special == null ? null : Source(special["allEvents"], listeners),
                                 special == null ? null : Source(special["notProcessed"], listeners),
                                 special == null ? null : Source(special["errors"], listeners));
        }

        private static LogSource Source(XmlElement element, IDictionary<string, TraceListener> listeners)
        {
            if (element == null)
                return null;
            List<TraceListener> used = new List<TraceListener>();
            foreach (XmlElement add in Adds(element["listeners"]))
            {
                TraceListener listener;
                if (!listeners.TryGetValue(add.GetAttribute("name"), out listener))
                    throw new ConfigurationErrorsException("Unknown listener: " + add.GetAttribute("name"));
                used.Add(listener);
            }
            string level = element.GetAttribute("switchValue");
            return new LogSource(element.GetAttribute("name"), used, level.Length == 0 ? SourceLevels.All : (SourceLevels)Enum.Parse(typeof(SourceLevels), level, true));
        }

        private static IEnumerable<XmlElement> Adds(XmlElement parent)
        {
            if (parent == null)
                yield break;
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == "add")
                    yield return element;
            }
        }

        /// <summary>The type's full name, without its assembly.</summary>
        private static string TypeName(XmlElement add)
        {
            return add.GetAttribute("type").Split(',')[0].Trim();
        }

        private static int Int(XmlElement element, string attribute, int defaultValue)
        {
            string value = element.GetAttribute(attribute);
            return value.Length == 0 ? defaultValue : int.Parse(value);
        }
    }
}
